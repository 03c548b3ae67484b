/*
 * Contract for a data-bound dashboard item that carries command information, its report, a
 * relational data engine, master-filter flags and a custom widget key, and can clear filters or
 * reset.
 */
using DashboardApplication.Model.DashboardCommandManager;
using System;
using System.Windows;
using System.Windows.Controls;

namespace DashboardApplication.Modules.Controls
{
  public interface IDashboardDataItem
  {
    DashboardCommandManagerInformation Command { get; set; }
    DashboardReport CurrentDashboardReport { get; set; }
    Syncfusion.Dashboard.Base.Engine.RelationalEngine DataEngine { get; set; }

    bool IgnoreMasterFilter { get; set; }
    bool IsMasterFilter { get; set; }
    bool IsNotInCanvas { get; set; }
    Guid CustomWidgetKey { get; set; }

    void ClearFilter();
    void ResetProperties();
  }
}
