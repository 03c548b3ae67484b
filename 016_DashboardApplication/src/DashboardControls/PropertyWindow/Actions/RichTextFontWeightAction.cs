/*
 * Turns bold on or off for the selected text from the view model's IsBold flag. When nothing is
 * selected, it passes the window to DashboardLabel.ApplyPropertiesToRichTextBox instead. It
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
    /// Defines the <see cref="RichTextFontWeightAction" />
    /// </summary>
    public class RichTextFontWeightAction : TargetedTriggerAction<LabelEditWindow>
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
                // The read value only steers the branch and is never applied itself. The result is
                // exactly Bold or Normal, so semibold or black text becomes Normal when IsBold is
                // false and Bold when it is true.
                object fontWeight = selection.GetPropertyValue(TextElement.FontWeightProperty);
                if (fontWeight != null && this.Target.ViewModel.IsBold)
                    fontWeight = FontWeights.Bold;
                else
                    fontWeight = FontWeights.Normal;
                range.ApplyPropertyValue(TextElement.FontWeightProperty, fontWeight);
            }
            this.Target.TextItem.Focus();
        }
    }
}
