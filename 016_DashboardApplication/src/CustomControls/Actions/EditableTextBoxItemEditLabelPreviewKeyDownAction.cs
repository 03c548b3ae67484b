/*
 * Ends editing of an EditableTextBoxItem on Return, and on Escape also restores OldText; the
 * target's IsHandled flag, when set, suppresses either key.
 */
using System.Windows;
using System.Windows.Input;

namespace DashboardApplication.CustomControls.Actions
{
    public class EditableTextBoxItemEditLabelPreviewKeyDownAction : System.Windows.Interactivity.TargetedTriggerAction<EditableTextBoxItem>
    {

        protected override void Invoke(object parameter)
        {
            KeyEventArgs e = parameter as KeyEventArgs;
            if (e.Key == Key.Return)
            {
                if (!this.Target.IsHandled)
                    this.Target.IsInEditing = false;
            }
            else if (e.Key == Key.Escape)
            {
                if (this.Target.IsHandled)
                    return;

                this.Target.IsInEditing = false;
                this.Target.Text = this.Target.OldText;
            }
            // Reached for every key except an Escape that found IsHandled set, which keeps the
            // flag set.
            this.Target.IsHandled = false;
        }
    }
}
