/*
 * Commits the filter-name row when a click reaches the filter configuration window. Outside rename
 * mode it validates the typed name and creates a new filter, unless focus is on the discard
 * button. In rename mode it applies the rename only once IsInitialFocus is true; otherwise the
 * click just sets that flag. IsEdit, EditingText and IsInitialFocus are shared with the
 * double-click and edit actions that open rename mode.
 */
using DashboardApplication.Views;
using System.Windows.Interactivity;
using System.Windows.Input;
using System.Windows.Controls;
using System.Linq;
using DashboardApplication.DesignerLogManager;
using DashboardApplication.Localization;

namespace DashboardApplication.Actions
{
    public class ClickFilterAction : TargetedTriggerAction<FilterActionWindow>
    {
        protected override void Invoke(object parameter)
        {

            if (!Target.ViewModel.IsEdit)
            {
                EventLogger.LogEvent("Filter profile is saved  in the filter configuration window", EventLogger.Module.MainWindow);
                // When focus is on the discard button, the typed name is left for the discard
                // action and no filter is created.
                var item = Keyboard.FocusedElement as Button;  
                if (item == null || item.Name != "discardButton")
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
                  
                    // Names are compared after trimming. More than one match, or a single match
                    // that is not the selected entry, means the name is taken. Example: with names
                    // "A" and " A" and the second selected, both match, so it is rejected.
                    var existingfiltername = Target.ViewModel.FilterNames.Where(i => i.DisplayName.Trim() == Target.ViewModel.SelectedFilterName.DisplayName.Trim()).ToList();
                    if (existingfiltername.Count > 1 || selectedindex != Target.ViewModel.FilterNames.IndexOf(existingfiltername.First()))
                    {
                        Target.ViewModel.ErrorText = ResourceWrapper.UserControlsMasterFilterActionFilterNewFilterExist;
                        return;
                    }

                    Target.ViewModel.CreateNewFilter(Target.ViewModel.SelectedFilterName.DisplayName);
                    Target.ViewModel.SelectedFilterName.IsInEditMode = false;
                }
                
                
          }

            // After a double-click IsInitialFocus is false, so the first click only sets it
            // (below) and the next click commits the rename.
            if (Target.ViewModel.IsEdit && Target.ViewModel.IsInitialFocus)
            {
                // EditingText holds the name from before editing, so EditFilterName is called only
                // when the trimmed text actually changed.
                if (Target.ViewModel.SelectedFilterName.DisplayName.Trim() != Target.ViewModel.EditingText.Trim())
                Target.ViewModel.EditFilterName(Target.ViewModel.SelectedFilterName.DisplayName, Target.ViewModel.EditingText);
                Target.ViewModel.IsEdit = false;
                Target.ViewModel.EditingText = "";
                Target.ViewModel.SelectedFilterName.IsInEditMode = false;
                return;
            }
            if (!Target.ViewModel.IsInitialFocus)
            Target.ViewModel.IsInitialFocus = true;

        }
    }
}
