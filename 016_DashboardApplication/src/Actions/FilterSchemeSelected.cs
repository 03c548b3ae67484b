/*
 * Regenerates the filter cases of the selected filter name when the filter scheme changes.
 * Switching to MasterRowSchema while the cases are customized first asks the user. Answering No
 * sets the scheme to MasterAllRowSchema instead and leaves the cases as they are.
 */
using DashboardApplication.Views;
using System.Windows.Interactivity;
using Syncfusion.Dashboard.Base.Filter;
using DashboardApplication.CustomControls;
using System.Windows;
using DashboardApplication.Localization;

namespace DashboardApplication.Actions
{
    public class FilterSchemeSelected : TargetedTriggerAction<FilterActionWindow>
    {
        protected override void Invoke(object parameter)
        {
            Target.ViewModel.ErrorText = null;
            if (Target.ViewModel.SelectedFilterName == null)
                return;
            if (Target.ViewModel.FilterScheme == FilterActionScheme.MasterRowSchema)
            {
                if (Target.ViewModel.IsFilterCasesCustomized(Target.ViewModel.SelectedFilterName.DisplayName))
                {
                    if ( AlertBox.ShowQuestion(ResourceWrapper.UserControlsMasterFilterActionFilterWarningFilterSchemeSwitch) == MessageBoxResult.No)
                        Target.ViewModel.FilterScheme = FilterActionScheme.MasterAllRowSchema;
                    else
                    {
                        // Any answer other than No regenerates the cases for the selected filter
                        // name.
                        Target.ViewModel.GenerateFilterCasesForFilter(Target.ViewModel.SelectedFilterName.DisplayName, true);
                    }
                }
                else
                {
                    Target.ViewModel.GenerateFilterCasesForFilter(Target.ViewModel.SelectedFilterName.DisplayName, true);
                }
            }
            else
            {
                Target.ViewModel.GenerateFilterCasesForFilter(Target.ViewModel.SelectedFilterName.DisplayName, true);
            }
        }
    }
}
