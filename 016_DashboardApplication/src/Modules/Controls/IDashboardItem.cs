/*
 * Base item contract: disposable, change-notifying, with a dirty flag and self-cloning.
 */
using System;
using System.ComponentModel;

namespace DashboardApplication.Modules.Controls
{
  public interface IDashboardItem : IDisposable, INotifyPropertyChanged
  {
    bool IsDirty { get; set; }
    IDashboardItem Clone();
  }
}
