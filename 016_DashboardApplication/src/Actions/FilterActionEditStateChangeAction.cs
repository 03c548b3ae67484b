/*
 * Handles Enter and Escape while a filter profile name is being typed in the filter action window.
 * Enter checks the name for emptiness and duplicates; on failure it sets ErrorText and marks the
 * sender handled. Otherwise it either renames the profile under edit or creates a new profile.
 * Escape restores the old name of a profile under edit, or drops a profile that was never
 * committed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Interactivity;
using DashboardApplication.Views;
using DashboardApplication.CustomControls;
using DashboardApplication.ViewModel;
using System.Windows.Input;
using DashboardApplication.Localization;

namespace DashboardApplication.Actions
{
    //Invoked when user change its filter profile.
    class FilterActionEditStateChangeAction : TargetedTriggerAction<FilterActionWindow>
    {
        protected override void Invoke(object parameter)
        {
            // A direct cast is used, so a parameter of another type throws before the null test.
            var args = (StateChangedEventArgs)parameter;
            if (args != null)
            {
                if (args.PressedKey == Key.Return)
                {
                    Target.ViewModel.ErrorText = null;
                    if (Target.ViewModel.SelectedFilterName == null)
                        return;
                    if (string.IsNullOrWhiteSpace(args.Text))
                    {
                        Target.ViewModel.ErrorText = ResourceWrapper.UserControlsMasterFilterActionFilterNewFilterEmpty;
                        args.Sender.IsHandled = true;
                        return;
                    }
                    var tempIndex = Target.ViewModel.FilterNames.IndexOf(Target.ViewModel.SelectedFilterName);
                    var filteredList = Target.ViewModel.FilterNames.Where(i => i.DisplayName.Trim() == args.Text.Trim()).ToList();
                    // The name is rejected when more than one profile has that trimmed display
                    // name, or when the single match is not the selected profile. For example,
                    // with profiles A, B and B selected at index 1, typing "A" matches A at index
                    // 0, and 0 != 1 rejects it.
                    if (filteredList.Count > 1 || tempIndex != Target.ViewModel.FilterNames.IndexOf(filteredList.First()))
                    {
                        Target.ViewModel.ErrorText = ResourceWrapper.UserControlsMasterFilterActionFilterNewFilterExist;
                        args.Sender.IsHandled = true;
                        return;
                    }
                    if (Target.ViewModel.IsEdit)
                    {
                        // EditFilterName runs only when the trimmed text differs from the name
                        // saved at edit start, so re-entering the same name just leaves edit mode.
                        if (args.Text.Trim() != Target.ViewModel.EditingText.Trim())
                            Target.ViewModel.EditFilterName(args.Text, Target.ViewModel.EditingText);
                        Target.ViewModel.IsEdit = false;
                        Target.ViewModel.EditingText = "";
                        Target.ViewModel.SelectedFilterName.IsInEditMode = false;

                    }
                    else
                    {
                        // When not in edit mode, the selected entry is a new profile, and the
                        // typed text becomes its name.
                        Target.ViewModel.CreateNewFilter(args.Text);
                        Target.ViewModel.SelectedFilterName.IsInEditMode = false;
                    }
                }
                else if (args.PressedKey == Key.Escape)
                {
                    Target.ViewModel.ErrorText = null;
                    if (Target.ViewModel.SelectedFilterName == null)
                        return;
                    if (Target.ViewModel.IsEdit)
                    {
                        // EditingText holds the name from before editing, so Escape writes it back
                        // to the display name.
                        Target.ViewModel.SelectedFilterName.DisplayName = Target.ViewModel.EditingText;
                        Target.ViewModel.SelectedFilterName.IsInEditMode = Target.ViewModel.IsEdit = false;
                        Target.ViewModel.EditingText = "";
                    }
                    else
                    {
                        // An uncommitted new profile is removed outright, and the list selection
                        // moves to the first entry.
                        Target.ViewModel.FilterNames.Remove(Target.ViewModel.SelectedFilterName);
                        Target.filterNameList.SelectedIndex = 0;
                    }
                }
            }
        }
    }
}
