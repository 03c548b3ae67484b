/*
 * Blocks typing into the editor outside query mode: Backspace, Delete and every key pressed
 * without modifiers are marked handled, while chords such as Ctrl+C or Ctrl+A pass through. The
 * Delete clause's modifier tests always hold, because a Delete key is never C or A.
 */
using DashboardApplication.DataConnection.Views;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace DashboardApplication.DataConnection.Actions
{
    public class EditControlKeyDownAction : TargetedTriggerAction<DataDesignView>
    {
        protected override void Invoke(object parameter)
        {
            KeyEventArgs e = parameter as KeyEventArgs;
            if (Target.ViewModel != null && !this.Target.ViewModel.IsQueryMode && e != null)
            {
                if (e.Key == Key.Back || (e.Key == Key.Delete && (Keyboard.Modifiers != ModifierKeys.Control || e.Key != Key.C) && 
                    (Keyboard.Modifiers != ModifierKeys.Control || e.Key != Key.A)))
                {
                    e.Handled = true;
                }
                if (Keyboard.Modifiers == ModifierKeys.None)
                {
                    e.Handled = true;
                }
            }
        }
    }
}
