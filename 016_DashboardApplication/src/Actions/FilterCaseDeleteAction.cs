/*
 * Deletes the selected filter case from both the view model's stored cases for the selected filter
 * name and the list bound to the cases control. It then selects the first remaining case.
 */
using System.Collections.ObjectModel;
using System.Windows.Interactivity;
using DashboardApplication.Localization;
using DashboardApplication.Views;

namespace DashboardApplication.Actions
{
    public class FilterCaseDeleteAction : TargetedTriggerAction<FilterActionWindow>
    {
        protected override void Invoke(object parameter)
        {
            Target.ViewModel.ErrorText = null;
            if (Target.ViewModel.SelectedFilterName == null || Target.filterCases.SelectedItem == null)
                return;
            ((Syncfusion.Dashboard.Base.Serialization.FilterShell)Target.filterCases.SelectedItem).IsEdit = false;
            // Uses SelectedIndex, so it must run before the item leaves the bound list and the
            // selection moves.
            Target.ViewModel.RemoveFilterCase(Target.filterCases.SelectedIndex, Target.ViewModel.SelectedFilterName.DisplayName);
            ((ObservableCollection<Syncfusion.Dashboard.Base.Serialization.FilterShell>)Target.filterCases.ItemsSource).Remove(Target.filterCases.SelectedItem as Syncfusion.Dashboard.Base.Serialization.FilterShell);
            Target.filterCases.SelectedIndex = 0;
        }
    }
}
