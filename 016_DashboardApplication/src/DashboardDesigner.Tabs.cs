using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using DashboardApplication.CustomControls;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.Modules.Controls;
using Syncfusion.Dashboard.Base.Data;

namespace DashboardApplication
{
    public partial class DashboardDesigner : UserControl
    {
        /// <summary>The designer itself, as code that walks the open dashboards refers to it.</summary>
        internal DashboardDesigner Designer
        {
            get { return this; }
        }

        /// <summary>Closes the design tab of a widget.</summary>
        internal void RemoveTabItem(DesignerTabItem tabItem)
        {
            tabItem.Dispose();
            this.MainWindow.DesignerTab.Items.Remove(tabItem);
        }

        /// <summary>
        /// Closes the design tabs of this dashboard's widgets, as the dashboard closes; when the
        /// whole designer is cleared, the data source tabs close with them, as their data sources
        /// are disposed.
        /// </summary>
        internal void ClearDesignerTab(bool withDataSourceTabs = false)
        {
            foreach (var tabItem in this.MainWindow.DesignerTab.Items.OfType<DesignerTabItem>().Where(i => this.TabbedControls.ContainsKey(i.Name) || (withDataSourceTabs && i.ContentType == DesignerTabItemType.DataSource)).ToList())
            {
                this.RemoveTabItem(tabItem);
            }

            this.TabbedControls.Clear();
        }

        /// <summary>
        /// True when the blended data sources do not share one connection (or one of them is an
        /// OLAP cube), so each widget on them is refreshed on its own.
        /// </summary>
        internal static bool ConnectionStringDiffered(List<string> dataSourceNames)
        {
            var connections = dataSourceNames.Where(name => DataSourceWizardViewModel.RdbDictionary.ContainsKey(name))
                .Select(name => DataSourceWizardViewModel.RdbDictionary[name]).ToList();
            return connections.Any(i => i.DataEngine != null && i.DataEngine.ConnectionType == ConnectionProviderType.SSAS)
                || connections.Select(i => i.ConnectionString).Distinct().Count() > 1;
        }

        /// <summary>Refreshes every widget of the dashboard that takes data from the data source.</summary>
        internal void RefreshWidgetForBlending(string dataSourceName)
        {
            foreach (var widget in this.CurrentDashboardReport.AddedControls.Values.OfType<DashboardDataControl>()
                .Where(i => i.DataEngine != null && i.DataEngine.DataSourceName == dataSourceName).ToList())
            {
                this.NotifyActiveColumnChanged(widget.DataEngine, this.CurrentDashboardReport, null, WidgetNotificationType.DeferToInstant);
            }
        }
    }
}
