/*
 * Handles the add-master command of the filter configuration window. It refuses while a filter
 * case or filter name is being edited, asks the view model to compute the masters that can still
 * be added, and opens a modal child window listing them. When that child window closes, its result
 * decides whether the selected controls become masters. In both outcomes the first filter name is
 * selected again if the list has any.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Interactivity;
using DashboardApplication.Views;
using DashboardApplication.DataConnection.Views;
using DashboardApplication.DesignerLogManager;
using DashboardApplication.Localization;

namespace DashboardApplication.Actions
{
    public class AddNewMasterAction : TargetedTriggerAction<FilterActionWindow>
    {
        protected override void Invoke(object parameter)
        {
            // Clears any earlier message so only the outcome of this attempt is shown.
            Target.ViewModel.ErrorText = null;
            EventLogger.LogEvent("Add New master is selected in the Filter configuration window",EventLogger.Module.MainWindow);
            // Adding a master is blocked while a filter case or a filter name is open for editing,
            // and the user is told to commit first.
            if (Target.ViewModel.IsFilterCaseEditOrNew() || Target.ViewModel.IsFilterNameInEditMode())
            {
                Target.ViewModel.ErrorText = ResourceWrapper.UserControlsMasterFilterActionFilterErrorCommit;
                return;
            }

            // Fills PendingMasters, which the check below and the child window both read.
            Target.ViewModel.GeneratePendingMasters();
            
            if (Target.ViewModel.PendingMasters == null || Target.ViewModel.PendingMasters.Count == 0)
            {
                // An empty control collection means there are no masters at all; otherwise every
                // candidate is already a master, so a different message is shown.
                Target.ViewModel.ErrorText = Target.ViewModel.ControlPropertiesCollection.Count == 0 ? ResourceWrapper.UserControlsMasterFilterActionFilterErrorNoMasters : ResourceWrapper.UserControlsMasterFilterActionFilterErrorNoMoreMasters;
                return;
            }

            // The child window gets this window as BaseWindow so the Closed handler can reach it,
            // shares the same PendingMasters collection, and is owned by this window.
            FilterActionAddMasterWindow childWindow = new FilterActionAddMasterWindow { BaseWindow = Target, ViewModel = { PendingMasters = Target.ViewModel.PendingMasters }, Owner = Target };
            // Subscribed before ShowDialog because ShowDialog blocks until the child window
            // closes.
            childWindow.Closed += childWindow_Closed;
            childWindow.ShowDialog();
        }

       void childWindow_Closed(object sender, System.EventArgs e)
        {
            var childWindow = (FilterActionAddMasterWindow)sender;
            EventLogger.LogEvent("Add masters window is closed", EventLogger.Module.MainWindow);
            var baseWindow = childWindow.BaseWindow;
            if (sender == null)
                return;
            // When IsAddMasterCollection is set on the child's view model, the selected controls
            // are made masters and the master list is shown with its first entry selected.
            if (childWindow.ViewModel.IsAddMasterCollection)
            {
                baseWindow.ViewModel.SetSelectedControlsAsMaster();
                baseWindow.ViewModel.ErrorText = null;
                baseWindow.masterCollection.SelectedIndex = 0;
                baseWindow.masterCollection.Visibility = Visibility.Visible;
                // Index 0 is selected only when the filter-name list is bound and not empty.
                if (baseWindow.filterNameList.ItemsSource != null &&    ((ObservableCollection<DashboardApplication.ViewModel.FilterNameModel>)baseWindow.filterNameList.ItemsSource).Count != 0)
                    baseWindow.filterNameList.SelectedIndex = 0;
                
                  
            }
            else
            {
                if (baseWindow.filterNameList.ItemsSource != null && ((ObservableCollection<DashboardApplication.ViewModel.FilterNameModel>)baseWindow.filterNameList.ItemsSource).Count != 0)
                    baseWindow.filterNameList.SelectedIndex = 0;
                
            }

        }
    }
}
