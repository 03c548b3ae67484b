using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DashboardApplication.CustomControls;
using DashboardApplication.Localization;

namespace DashboardApplication
{
    public partial class DashboardDesigner : UserControl
    {
        /// <summary>
        /// Renders the widgets of a partly loaded dashboard that lie in the rows between the rows
        /// shown before (prevCanvasRowCount) and the rows to show now (TempCanvasRowCount), from
        /// the layout and package that were opened; on the UI thread, as workers call it.
        /// </summary>
        internal void RenderingWidgets(DashboardDesigner designer)
        {
            var layout = designer.MainWindow.dashboardLayout;
            var parameters = designer.MainWindow.serializableParameter;
            if (layout == null || parameters == null)
            {
                return;
            }

            var dashboardItems = layout.Layout.Where(i => i.Row >= designer.prevCanvasRowCount && i.Row < designer.TempCanvasRowCount).ToList();
            Application.Current.Dispatcher.Invoke(new Action(() => designer.DeserializeLayout(dashboardItems, parameters, false, false, false, true)));
        }

        /// <summary>
        /// Deletes the data source selected in the data sources list, after the delete alert when
        /// it is on, with its data source tab (or its name alone when no tab is open).
        /// </summary>
        internal void DeleteDataSource()
        {
            var dataSourceContainer = this.MainWindow.DesignerTab.DataSourceContainer;
            if (dataSourceContainer == null || dataSourceContainer.AddedDataSourceList.SelectedItem == null)
            {
                return;
            }

            string selectedDataSource = Convert.ToString(dataSourceContainer.AddedDataSourceList.SelectedItem, CultureInfo.InvariantCulture);
            MessageBoxResult result = MessageBoxResult.Yes;
            if (this.MainWindow.ShowDeleteAlert)
            {
                result = AlertBox.Show(ResourceWrapper.CustomDeleteBoxAlertMessageConfirmation + " " + selectedDataSource + " ?",
                    MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.None, MessageBoxOptions.None);
            }

            if (result == MessageBoxResult.Yes)
            {
                this.RemoveDataSource(this.MainWindow.DesignerTab.Items.OfType<DesignerTabItem>().FirstOrDefault(i => i.ContentType == DesignerTabItemType.DataSource
                    && selectedDataSource.Equals(Convert.ToString(i.Header, CultureInfo.InvariantCulture))) ?? new DesignerTabItem { Header = selectedDataSource });
            }
        }
    }
}
