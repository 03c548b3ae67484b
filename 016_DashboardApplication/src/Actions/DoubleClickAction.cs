/*
 * Puts the selected filter name into rename mode on double-click, refusing while a filter case or
 * another filter name is being edited. The current name is stored in EditingText so it can be
 * restored or compared later. IsInitialFocus is set to false, so the click action will not commit
 * the rename on the next click, only on the one after it.
 */
using DashboardApplication.Views;
using System.Windows.Interactivity;
using DashboardApplication.Localization;

namespace DashboardApplication.Actions
{
    public class DoubleClickAction : TargetedTriggerAction<FilterActionWindow>
    {
        protected override void Invoke(object parameter)
        {
            Target.ViewModel.ErrorText = null;
            if (Target.ViewModel.IsFilterCaseEditOrNew())
            {
                Target.ViewModel.ErrorText = ResourceWrapper.UserControlsMasterFilterActionFilterErrorCommit;
                return;
            }
            if (!Target.ViewModel.IsFilterNameInEditMode())
            {
                Target.ViewModel.CrearFitlerCaseEditMode();
                Target.ViewModel.IsEdit = true;
                Target.ViewModel.EditingText = Target.ViewModel.SelectedFilterName.DisplayName;
                Target.ViewModel.SelectedFilterName.IsInEditMode = true;
                Target.ViewModel.IsInitialFocus = false;
                
            }
            else
                Target.ViewModel.ErrorText = ResourceWrapper.UserControlsMasterFilterActionFilterErrorAlreadyEditing;
        }
    }
}
