using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using System.Windows.Controls;

namespace DashboardApplication
{
    public partial class DashboardDesigner : UserControl
    {
        /// <summary>
        /// Refreshes the widgets of the report after a change that dropped no column.
        /// </summary>
        public void NotifyActiveColumnChanged(RelationalEngine dataEngine, DashboardReport currentDashboardReport)
        {
            this.NotifyActiveColumnChanged(dataEngine, currentDashboardReport, null);
        }

        /// <summary>
        /// Refreshes the widgets of the report at once; a non-null schema info is the column that
        /// was dropped or removed.
        /// </summary>
        public void NotifyActiveColumnChanged(RelationalEngine dataEngine, DashboardReport currentDashboardReport, SchemaInfo schemaInfo)
        {
            this.NotifyActiveColumnChanged(dataEngine, currentDashboardReport, schemaInfo, true);
        }

        /// <summary>
        /// Refreshes the widgets of the report as the notification type says: a deferred change
        /// only marks the report while deferred update is on, and the next instant change, or
        /// a change from deferred to instant, fetches the data and clears the mark.
        /// </summary>
        public void NotifyActiveColumnChanged(RelationalEngine dataEngine, DashboardReport currentDashboardReport, SchemaInfo schemaInfo, WidgetNotificationType notificationType)
        {
            if (notificationType == WidgetNotificationType.Defer && this.MainWindow != null && this.MainWindow.EnableDeferUpdate)
            {
                currentDashboardReport.IsWidgetDataFetchingDeferred = true;
                return;
            }

            currentDashboardReport.IsWidgetDataFetchingDeferred = false;
            this.NotifyActiveColumnChanged(dataEngine, currentDashboardReport, schemaInfo, true);
        }
    }
}
