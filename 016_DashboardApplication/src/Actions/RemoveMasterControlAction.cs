/*
 * Removes the current master control from the filter action window, but only when no filter case
 * or profile name is being edited. RemoveMasterControl returns a code. A result of -1 means no
 * master was chosen and shows an error. Any other result shows the profile list and remove button
 * and clears the error. Unless the code is -1, -2 or -3, the first master is selected afterwards,
 * and the first profile too if any exist.
 */
using DashboardApplication.Views;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Interactivity;
using DashboardApplication.CustomControls;
using DashboardApplication.Localization;

namespace DashboardApplication.Actions
{
    public class RemoveMasterControlAction : TargetedTriggerAction<FilterActionWindow>
    {
        protected override void Invoke(object parameter)
        {
            if (Target.ViewModel.IsFilterCaseEditOrNew() || Target.ViewModel.IsFilterNameInEditMode())
            {
                Target.ViewModel.ErrorText = ResourceWrapper.UserControlsMasterFilterActionFilterErrorCommit;
                return;
            }
            var result=Target.ViewModel.RemoveMasterControl();
            if (result == -1)
            {
                Target.ViewModel.ErrorText = ResourceWrapper.UserControlsMasterFilterActionFilterChooseMaster;
            }
            else
            {
                Target.filterNameList.Visibility = Visibility.Visible;
                Target.removeFilter.Visibility = Visibility.Visible;
                Target.ViewModel.ErrorText = null;
            }
            // This runs for every result and hides the master list once it is empty.
            if (Target.ViewModel.MasterCollectionList.Count == 0)
            {
                Target.masterCollection.Visibility = Visibility.Collapsed;
            }
            if (result != -1 && result != -2&&result!=-3)
            {
                Target.masterCollection.SelectedIndex = 0;
                // ItemsSource is cast to an ObservableCollection of FilterNameModel, so a source
                // of another type throws here.
                if (Target.filterNameList.ItemsSource != null && ((ObservableCollection<ViewModel.FilterNameModel>)(Target.filterNameList.ItemsSource)).Count != 0)
                {
                    Target.filterNameList.SelectedIndex = 0;
                }

            }
        }
    }
}
