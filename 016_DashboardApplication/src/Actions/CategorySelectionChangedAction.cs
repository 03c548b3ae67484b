/*
 * Rebuilds the server explorer's dashboard list when a category is picked. It finds the explorer
 * from the event, reads the selected category, refills SelectedDashboards from the full Dashboards
 * list, refreshes the grid view, and then moves the grid selection into the new list.
 */
using DashboardApplication.DataConnection.Views;
using System.Windows;
using System.Windows.Interactivity;
using System.Linq;
using System.Windows.Controls;
using DashboardApplication.DesignLayout;
using Syncfusion.DashboardDesigner.Security.Model;
using System.ComponentModel;

namespace DashboardApplication.Actions
{
    internal class CategorySelectionChangedAction : TargetedTriggerAction<DashboardServerExplorer>
    {
        protected override void Invoke(object parameter)
        {
            SelectionChangedEventArgs args = parameter as SelectionChangedEventArgs;
            // For a selection change the explorer is found by walking up from the ListBox. For any
            // other routed event, the source itself must be the explorer.
            DashboardServerExplorer dashboardServerExplorer = args != null ? ResizingAdorner.FindParent<DashboardServerExplorer>(args.OriginalSource as ListBox) : ((RoutedEventArgs)parameter).OriginalSource as DashboardServerExplorer;
            // With no category selected the name is the empty string. That falls through to the
            // last branch, which keeps only dashboards whose CategoryName is empty.
            var CategoryName = dashboardServerExplorer.listofDashboards.SelectedItem != null ? (dashboardServerExplorer.listofDashboards.SelectedItem as DashboardApplication.DataConnection.ViewModel.ItemDetails).Categories : string.Empty;
            // Cleared before each refill so the list never mixes entries from the previous
            // category.
            dashboardServerExplorer.ViewModel.SelectedDashboards.Clear();
            // "All" is the only branch that filters on CanDownload; the favourite and category
            // branches add dashboards regardless of it.
            if (CategoryName.Equals("All"))
            { 
                foreach (var item in dashboardServerExplorer.ViewModel.Dashboards.Where(i => i.CanDownload))
                {
                    dashboardServerExplorer.ViewModel.SelectedDashboards.Add(item);
                }
              }
            else if (CategoryName == Localization.ResourceWrapper.FavoriteDashboardText)
                {
                    dashboardServerExplorer.ViewModel.SelectedDashboards.AddRange(dashboardServerExplorer.ViewModel.Dashboards.FindAll(i => i.IsFavorite));
                }
                else
                {
                    dashboardServerExplorer.ViewModel.SelectedDashboards.AddRange(dashboardServerExplorer.ViewModel.Dashboards.FindAll(i => i.CategoryName == CategoryName));
                }

            (dashboardServerExplorer.GridUnderlyingDataControl.View as ICollectionView).Refresh();
            // After the refresh, the first row is selected when the new list has entries but the
            // grid has no selection.
            if (dashboardServerExplorer.ViewModel.SelectedDashboards.Count > 0 && dashboardServerExplorer.GridUnderlyingDataControl.SelectedIndex == -1)
            {
                dashboardServerExplorer.GridUnderlyingDataControl.SelectedIndex = 0;
            }
            // A selected row whose category differs from the chosen name is replaced by the first
            // entry, or by null if the list is empty. For "All" and the favourites label, a row is
            // reset unless its own category has that exact name.
            if (dashboardServerExplorer.GridUnderlyingDataControl.SelectedItem != null && (dashboardServerExplorer.GridUnderlyingDataControl.SelectedItem as ApiItemDetail).CategoryName != CategoryName)
            {
                dashboardServerExplorer.GridUnderlyingDataControl.SelectedItem = dashboardServerExplorer.ViewModel.SelectedDashboards.FirstOrDefault();
            }

        }

    }
}
