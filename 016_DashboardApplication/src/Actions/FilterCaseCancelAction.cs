/*
 * Cancels editing of the selected filter case. A case that was just created is removed and the
 * selection returns to the first case. An existing case only leaves edit mode.
 */
using System.Windows.Interactivity;
using DashboardApplication.Views;

namespace DashboardApplication.Actions
{
    public class FilterCaseCancelAction : TargetedTriggerAction<FilterActionWindow>
    {
        protected override void Invoke(object parameter)
        {
            Target.ViewModel.ErrorText = null;
            // There is nothing to cancel when neither a filter name nor a case is selected.
            if (Target.ViewModel.SelectedFilterName == null&&Target.filterCases.SelectedItem==null)
                return;
            if (Target.ViewModel.IsNewFilterCreate)
            {
                Target.ViewModel.FilterCases.Remove(Target.filterCases.SelectedValue as Syncfusion.Dashboard.Base.Serialization.FilterShell);
                Target.ViewModel.IsNewFilterCreate = false;
                Target.filterCases.SelectedIndex = 0;
            }
            else if (Target.filterCases.SelectedValue != null)
            {
                ((Syncfusion.Dashboard.Base.Serialization.FilterShell)Target.filterCases.SelectedValue).IsEdit = false;
            }

        }
    }
}
