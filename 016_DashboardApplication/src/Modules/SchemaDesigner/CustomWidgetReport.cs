/*
 * Holds a relational data engine, a dashboard report and a Guid key as three independently
 * settable properties, with no validation.
 */
using Syncfusion.Dashboard.Base.Engine;
using System;

namespace DashboardApplication.Modules.SchemaDesigner
{
    public class CustomWidgetReport
    {
        public RelationalEngine DataEngine { get; set; }

        public DashboardReport CurrentDashboardReport { get; set; }

        public Guid CustomWidgetKey { get; set; }
    }
}
