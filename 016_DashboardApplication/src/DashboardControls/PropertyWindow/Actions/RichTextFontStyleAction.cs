/*
 * Turns italics on or off for the selected text from the view model's IsItalic flag. When nothing
 * is selected, it passes the window to DashboardLabel.ApplyPropertiesToRichTextBox instead. It
 * returns at once while DisableEvents is set.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Interactivity;
using DashboardApplication.DashboardControls.PropertyWindow.Views;
using DashboardApplication.Modules.Controls;

namespace DashboardApplication.DashboardControls.PropertyWindow.Actions
{
    /// <summary>
    /// Defines the <see cref="RichTextFontStyleAction" />
    /// </summary>
    public class RichTextFontStyleAction : TargetedTriggerAction<LabelEditWindow>
    {
        /// <summary>
        /// The Invoke
        /// </summary>
        /// <param name="parameter">The parameter<see cref="Object"/></param>
        protected override void Invoke(object parameter)
        {
            if (this.Target.ViewModel.DisableEvents)
                return;
            TextSelection selection = this.Target.TextItem.Selection;
            if (selection.IsEmpty)
            {
                DashboardLabel.ApplyPropertiesToRichTextBox(this.Target);
            }
            else
            {
                TextRange range = new TextRange(selection.Start, selection.End);
                // The read value only steers the branch and is never applied itself. Any case
                // other than a non-null value with IsItalic true yields Normal, so oblique text in
                // the range also becomes upright.
                object fontstyle = selection.GetPropertyValue(TextElement.FontStyleProperty);
                if (fontstyle != null && this.Target.ViewModel.IsItalic)
                    fontstyle = FontStyles.Italic;
                else
                    fontstyle = FontStyles.Normal;
                range.ApplyPropertyValue(TextElement.FontStyleProperty, fontstyle);
            }
            this.Target.TextItem.Focus();
        }
    }
}
