/*
 * Saves the filter name being typed. It rejects empty names and names that match another entry
 * after trimming, then either applies a rename or creates a new filter. It does the same work as
 * the click action but without the discard-button and initial-focus checks.
 */
using System.Linq;
using System.Windows.Interactivity;
using DashboardApplication.Views;
using DashboardApplication.Localization;

namespace DashboardApplication.Actions
{
    public class FilterNameSaveAction : TargetedTriggerAction<FilterActionWindow>
    {
        protected override void Invoke(object parameter)
        {
            Target.ViewModel.ErrorText = null;
            if (Target.ViewModel.SelectedFilterName == null)
                return;
            if (string.IsNullOrWhiteSpace(Target.ViewModel.SelectedFilterName.DisplayName))
            {
                Target.ViewModel.ErrorText = ResourceWrapper.UserControlsMasterFilterActionFilterNewFilterEmpty;
                return;
            }
            int selectedindex = Target.ViewModel.FilterNames.IndexOf(Target.ViewModel.SelectedFilterName);

            var existingfiltername = Target.ViewModel.FilterNames.Where(i => i.DisplayName.Trim() == Target.ViewModel.SelectedFilterName.DisplayName.Trim()).ToList();
            // The selected entry always matches itself, so First finds an item. A second match, or
            // a first match that is a different entry, means the name is taken. Example: "Sales"
            // is rejected when "Sales " already exists.
            if (existingfiltername.Count > 1 || selectedindex != Target.ViewModel.FilterNames.IndexOf(existingfiltername.First()))
            {
                Target.ViewModel.ErrorText = ResourceWrapper.UserControlsMasterFilterActionFilterNewFilterExist;
                return;
            }

            if (Target.ViewModel.IsEdit)
            {
                // EditingText is the name from before editing, so an unchanged name (ignoring
                // surrounding spaces) skips EditFilterName.
                if (Target.ViewModel.SelectedFilterName.DisplayName.Trim() != Target.ViewModel.EditingText.Trim())
                    Target.ViewModel.EditFilterName(Target.ViewModel.SelectedFilterName.DisplayName, Target.ViewModel.EditingText);
                Target.ViewModel.IsEdit = false;
                Target.ViewModel.EditingText = "";
                Target.ViewModel.SelectedFilterName.IsInEditMode = false;
                return;
            }
            Target.ViewModel.CreateNewFilter(Target.ViewModel.SelectedFilterName.DisplayName);
            Target.ViewModel.SelectedFilterName.IsInEditMode = false;
        }
    }
}
