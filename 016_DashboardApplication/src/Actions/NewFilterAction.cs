/*
 * Starts a new filter profile unless a filter case or filter name is already being edited. It
 * appends an empty filter name in edit mode and selects it, so the user can type the name and
 * commit it with the save or click action.
 */
using System.Windows.Interactivity;
using DashboardApplication.Views;
using DashboardApplication.ViewModel;
using DashboardApplication.Localization;
using DashboardApplication.DesignerLogManager;

namespace DashboardApplication.Actions
{
    public class NewFilterAction : TargetedTriggerAction<FilterActionWindow>
    {
        protected override void Invoke(object parameter)
        {
            EventLogger.LogEvent("Add filter profile is selected in the filter configuration window",EventLogger.Module.MainWindow);
            Target.ViewModel.ErrorText = null;
            if (Target.ViewModel.IsFilterCaseEditOrNew())
            {
                Target.ViewModel.ErrorText = ResourceWrapper.UserControlsMasterFilterActionFilterErrorCommit;
                return;
            }
            if (!Target.ViewModel.IsFilterNameInEditMode())
            {
                Target.ViewModel.CrearFitlerCaseEditMode();
                // Starts with an empty DisplayName; saving it before a name is typed is rejected
                // as empty by the save and click actions.
                FilterNameModel filterName = new FilterNameModel() { IsInEditMode = true, DisplayName = "" };
                Target.ViewModel.FilterNames.Add(filterName);
                Target.ViewModel.SelectedFilterName = filterName;
            }
            else
                Target.ViewModel.ErrorText = ResourceWrapper.UserControlsMasterFilterActionFilterErrorAlreadyEditing;
        }
    }
}
