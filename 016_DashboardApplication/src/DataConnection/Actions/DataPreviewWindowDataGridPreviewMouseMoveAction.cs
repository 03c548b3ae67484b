/*
 * Sets whether the target's selected rows can be exported. A BackgroundWorker with no work handler
 * is started only for its completion event, which then queues a check at background dispatcher
 * priority that at least one grid row is selected.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Interactivity;
using System.Windows.Threading;
using DashboardApplication.DataConnection.Views;

namespace DashboardApplication.DataConnection.Actions
{
    public class DataPreviewWindowDataGridPreviewMouseMoveAction : TargetedTriggerAction<DataPreviewUC>
    {
        protected override void Invoke(object parameter)
        {
            BackgroundWorker bw = new BackgroundWorker();
            bw.RunWorkerCompleted += (obj, args) =>
            {
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
                {
                    Target.EnableExportSelectedItems = Target.gridDataControl.SelectedItems.Count >= 1 ? true : false;

                }));
            };
            bw.RunWorkerAsync(this);
        }
    }
}
