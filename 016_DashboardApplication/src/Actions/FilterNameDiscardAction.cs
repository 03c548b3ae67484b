/*
 * Discards the filter-name change. In rename mode it restores the name saved in EditingText and
 * leaves edit mode. Otherwise it removes the selected entry from FilterNames and selects the first
 * name.
 */
using System.Windows.Interactivity;
using DashboardApplication.Views;

namespace DashboardApplication.Actions
{
    public class FilterNameDiscardAction : TargetedTriggerAction<FilterActionWindow>
    {
        protected override void Invoke(object parameter)
        {
            Target.ViewModel.ErrorText = null;
            if (Target.ViewModel.SelectedFilterName == null)
                return;

            if (Target.ViewModel.IsEdit)
            {
                Target.ViewModel.SelectedFilterName.DisplayName = Target.ViewModel.EditingText;
                Target.ViewModel.SelectedFilterName.IsInEditMode = Target.ViewModel.IsEdit = false;
                Target.ViewModel.EditingText = "";
                return;
            }
            Target.ViewModel.FilterNames.Remove(Target.ViewModel.SelectedFilterName);
            Target.filterNameList.SelectedIndex = 0;
        }
    }
}
