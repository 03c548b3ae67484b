/*
 * Deletes the selected filter profile from the filter action window. It logs the request, removes
 * every filter case of that profile, deletes the filter by name, drops the profile from the list
 * and selects the first entry.
 */
using DashboardApplication.Views;
using System.Windows.Interactivity;
using DashboardApplication.DesignerLogManager;

namespace DashboardApplication.Actions
{
    /// <summary>
    /// Invoked while Remove filter button is pressed.
    /// </summary>
    public class RemoveFilterAction : TargetedTriggerAction<FilterActionWindow>
    {
        protected override void Invoke(object parameter)
        {

            if (Target.ViewModel.SelectedFilterName != null && Target.ViewModel.SelectedFilterName.DisplayName != null)
                EventLogger.ParameterDictionary.Add("Master control", Target.ViewModel.SelectedFilterName.DisplayName);
            EventLogger.LogEvent("Delete filter profile is selected in the filter configuration window", EventLogger.Module.MainWindow);
            Target.ViewModel.ErrorText = null;
            if (Target.ViewModel.SelectedFilterName != null)
            {
                // Cases are removed before the profile itself, while its display name is still
                // reachable through SelectedFilterName.
                Target.ViewModel.RemoveAllFilterCases(Target.ViewModel.SelectedFilterName.DisplayName, true);
                Target.ViewModel.DeleteFilter(Target.ViewModel.SelectedFilterName.DisplayName);
                Target.ViewModel.FilterNames.Remove(Target.ViewModel.SelectedFilterName);
                Target.filterNameList.SelectedIndex = 0;
            }

        }
    }
}
