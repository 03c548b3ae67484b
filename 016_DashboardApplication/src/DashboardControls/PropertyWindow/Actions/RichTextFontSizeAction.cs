/*
 * Applies the view model's TextFontSize to the selected text. When nothing is selected, it passes
 * the window to DashboardLabel.ApplyPropertiesToRichTextBox instead. It does nothing while
 * DisableEvents is set.
 */
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Interactivity;
using DashboardApplication.DashboardControls.PropertyWindow.Views;
using DashboardApplication.Modules.Controls;

namespace DashboardApplication.DashboardControls.PropertyWindow.Actions
{
    /// <summary>
    /// Defines the <see cref="RichTextFontSizeAction" />
    /// </summary>
    public class RichTextFontSizeAction : TargetedTriggerAction<LabelEditWindow>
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
                // Unlike the other formatting actions, nothing is read from the selection first: a
                // mixed selection of 10 and 14 point text becomes uniformly the TextFontSize
                // value, which is 12 by default.
                range.ApplyPropertyValue(TextElement.FontSizeProperty, this.Target.ViewModel.TextFontSize);
            }
            this.Target.TextItem.Focus();
        }
    }
}
