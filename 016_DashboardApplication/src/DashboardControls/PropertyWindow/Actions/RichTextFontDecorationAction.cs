/*
 * Sets or clears underlining on the selected text from the view model's IsUnderscore flag. When
 * nothing is selected, it passes the window to DashboardLabel.ApplyPropertiesToRichTextBox
 * instead. It returns at once while DisableEvents is set.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Interactivity;
using DashboardApplication.DashboardControls.PropertyWindow.Views;
using DashboardApplication.Modules.Controls;

namespace DashboardApplication.DashboardControls.PropertyWindow.Actions
{
    /// <summary>
    /// Defines the <see cref="RichTextFontDecorationAction" />
    /// </summary>
    public class RichTextFontDecorationAction : TargetedTriggerAction<LabelEditWindow>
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
                // When IsUnderscore is false or the read value is null, an empty collection is
                // applied, which also removes any other decoration on the range, such as a
                // strikethrough.
                object textDecoration = selection.GetPropertyValue(Inline.TextDecorationsProperty);
                if (textDecoration != null && this.Target.ViewModel.IsUnderscore)
                    textDecoration = TextDecorations.Underline;
                else
                    textDecoration = new TextDecorationCollection();

                range.ApplyPropertyValue(Inline.TextDecorationsProperty, textDecoration);
            }
            // Focus goes back to the text box so typing continues after the toolbar click.
            this.Target.TextItem.Focus();
        }
    }
}
