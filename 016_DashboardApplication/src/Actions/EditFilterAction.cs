/*
 * Opens rename mode for the selected filter name from the edit command, with the same checks as
 * the double-click action, plus debug logging. Unlike the double-click path it sets IsInitialFocus
 * to true, so the next click already commits the rename.
 */
using System.Windows.Interactivity;
using DashboardApplication.Views;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.Localization;
using DashboardApplication.DesignerLogManager;

namespace DashboardApplication.Actions
{
    public class EditFilterAction : TargetedTriggerAction<FilterActionWindow>
    {
        protected override void Invoke(object parameter)
        {
            // The selected name is added to the logger's parameters only when debug logging is
            // enabled.
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                if (Target.ViewModel.SelectedFilterName.DisplayName != null)
                    EventLogger.ParameterDictionary.Add("Master control",Target.ViewModel.SelectedFilterName.DisplayName);
                EventLogger.LogEvent("Edit filter profile is selected in the filter configuration window" ,EventLogger.Module.MainWindow);
            }
            Target.ViewModel.ErrorText = null;
            if (Target.ViewModel.IsFilterCaseEditOrNew())
            {
                Target.ViewModel.ErrorText = ResourceWrapper.UserControlsMasterFilterActionFilterErrorCommit;
                return;
            }
            // Only one filter name may be in edit mode at a time. EditingText keeps the original
            // name for discarding and for the changed-name check on save.
            if (!Target.ViewModel.IsFilterNameInEditMode())
            {
                Target.ViewModel.CrearFitlerCaseEditMode();
                Target.ViewModel.IsEdit = true;
                Target.ViewModel.EditingText = Target.ViewModel.SelectedFilterName.DisplayName;
                Target.ViewModel.SelectedFilterName.IsInEditMode = true;
                Target.ViewModel.IsInitialFocus = true;
            }
            else
                Target.ViewModel.ErrorText = ResourceWrapper.UserControlsMasterFilterActionFilterErrorAlreadyEditing;
        }
    }
}
