/*
 * Commits the selected filter case. New cases go through AddNewFilterCase and existing ones
 * through EditFilterCase, and both return -2 for an empty case and -1 for one already present.
 * Only on success are the temporary source column, target data source and target column cloned
 * into the committed fields, after which the case leaves edit mode.
 */
using System.Windows.Interactivity;
using DashboardApplication.Views;
using DashboardApplication.Localization;

namespace DashboardApplication.Actions
{
    public class FilterCaseSaveAction : TargetedTriggerAction<FilterActionWindow>
    {
        protected override void Invoke(object parameter)
        {
            Target.ViewModel.ErrorText = null;
            if (Target.ViewModel.SelectedFilterName == null&&Target.filterCases.SelectedItem==null)
                return;
            // IsNewFilterCreate tells whether the selected case was just added and has not been
            // stored yet.
            if (Target.ViewModel.IsNewFilterCreate)
            {

                int result = Target.ViewModel.AddNewFilterCase(Target.filterCases.SelectedItem as Syncfusion.Dashboard.Base.Serialization.FilterShell,Target.ViewModel.SelectedFilterName.DisplayName);
                // On -2 or -1 the method returns early, so the case stays in edit mode with its
                // temporary values and the user can correct it and save again.
                if (result == -2)
                {
                    Target.ViewModel.ErrorText = ResourceWrapper.UserControlsMasterFilterActionFilterErrorCannotBeEmpty;
                    return;
                }
                    
                else if (result == -1)
                {
                    Target.ViewModel.ErrorText = ResourceWrapper.UserControlsMasterFilterActionFilterErrorAlreadyPresent;
                    return;
                }
                    
            }
            else
            {
                int result = Target.ViewModel.EditFilterCase(Target.filterCases.SelectedItem as Syncfusion.Dashboard.Base.Serialization.FilterShell,Target.ViewModel.SelectedFilterName.DisplayName, Target.filterCases.SelectedIndex);
                if (result == -2)
                {
                    Target.ViewModel.ErrorText = ResourceWrapper.UserControlsMasterFilterActionFilterErrorCannotBeEmpty;
                    return;
                }

                else if (result == -1)
                {
                    Target.ViewModel.ErrorText = ResourceWrapper.UserControlsMasterFilterActionFilterErrorAlreadyPresent;
                    return;
                }
            }
            // The edited values live in the Temp properties until this point and reach the
            // committed properties only after validation has passed.
            Syncfusion.Dashboard.Base.Serialization.FilterShell filterShell = (Syncfusion.Dashboard.Base.Serialization.FilterShell)Target.filterCases.SelectedItem;
            filterShell.SourceColumn = (Syncfusion.Dashboard.Base.Serialization.ColumnAliasPair)filterShell.TempSourceColumn.Clone();
            filterShell.TargetDataSource = (string)filterShell.TempTargetDataSource.Clone();
            filterShell.TargetColumn = (Syncfusion.Dashboard.Base.Serialization.ColumnAliasPair)filterShell.TempTargetColumn.Clone();
            // Clearing IsNewFilterCreate makes the next save of this case take the edit path.
            Target.ViewModel.IsNewFilterCreate = false;
            Target.ViewModel.ErrorText = null;
            ((Syncfusion.Dashboard.Base.Serialization.FilterShell)Target.filterCases.SelectedValue).IsEdit = false;
        }
    }
}
