/*
 * Ends editing of an EditableTextItem on Return without touching its text, and on Escape ends
 * editing and puts OldText back.
 */
using System.Windows;
using System.Windows.Input;

namespace DashboardApplication.CustomControls.Actions
{
    public class EditableTextItemEditLabelPreviewKeyDownAction : System.Windows.Interactivity.TargetedTriggerAction<EditableTextItem>
    {

        protected override void Invoke(object parameter)
        {
            KeyEventArgs e = parameter as KeyEventArgs;
            if (e.Key == Key.Return)
            {
                this.Target.IsInEditing = false;
            }
            else if (e.Key == Key.Escape)
            {
                this.Target.IsInEditing = false;

                // OldText goes into EditLabel, Label and Text alike so no part keeps the cancelled
                // edit.
                this.Target.EditLabel.Text = this.Target.OldText;
                this.Target.Label.Text = this.Target.OldText;
                this.Target.Text = this.Target.OldText;

            }
        }
    }
}
