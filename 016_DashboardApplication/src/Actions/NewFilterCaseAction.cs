/*
 * Adds a new filter case to the filter action window, refusing with an error while another case is
 * being edited or created. The new case starts in edit mode and gets its own copies of the view
 * model's source columns, target columns and target data sources. Each selection defaults to the
 * first entry. The case is then appended to FilterCases and selected in the list.
 */
using DashboardApplication.Localization;
using DashboardApplication.Views;
using System.Linq;
using System.Windows.Interactivity;
using Syncfusion.Dashboard.Base.Serialization;
namespace DashboardApplication.Actions
{

    /// <summary>
    /// Invoked while Add filter case button is pressed.
    /// </summary>
    public class NewFilterCaseAction : TargetedTriggerAction<FilterActionWindow>
    {
        protected override void Invoke(object parameter)
        {


            Target.ViewModel.ErrorText = null;
            if (Target.ViewModel.IsFilterCaseEditOrNew())
            {
                Target.ViewModel.ErrorText = ResourceWrapper.UserControlsMasterFilterActionFilterErrorAlreadyEditing;
            }
            else
            {
                var filterShell = new FilterShell { IsEdit = true };
                // Marks the view model as creating a new case before the shell is added.
                Target.ViewModel.IsNewFilterCreate = true;
                // Each list is copied only when it is present and non-empty; otherwise that list
                // and its selection are left unset on the shell.
                if (Target.ViewModel.SourceColumns != null && Target.ViewModel.SourceColumns.Count != 0)
                {
                    filterShell.SourceColumns = new System.Collections.ObjectModel.ObservableCollection<ColumnAliasPair>(Target.ViewModel.SourceColumns);
                    filterShell.SourceColumn = Target.ViewModel.SourceColumns.FirstOrDefault();
                }
                if (Target.ViewModel.TargetColumns != null && Target.ViewModel.TargetColumns.Count != 0)
                {
                    filterShell.TargetColumns = new System.Collections.ObjectModel.ObservableCollection<ColumnAliasPair>(Target.ViewModel.TargetColumns);
                    filterShell.TargetColumn = Target.ViewModel.TargetColumns.FirstOrDefault();
                }
                if (Target.ViewModel.TargetDataSources != null && Target.ViewModel.TargetDataSources.Count != 0)
                {
                    filterShell.TargetDataSources = new System.Collections.ObjectModel.ObservableCollection<string>(Target.ViewModel.TargetDataSources);
                    filterShell.TargetDataSource = Target.ViewModel.TargetDataSources.FirstOrDefault();
                }
                Target.ViewModel.FilterCases.Add(filterShell);
                // Selecting the shell after adding it makes the list show it as the current case.
                Target.filterCases.SelectedItem = filterShell;
            }

        }
    }
}
