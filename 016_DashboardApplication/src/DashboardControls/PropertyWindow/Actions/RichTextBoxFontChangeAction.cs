/*
 * Applies the font family chosen in the edit window's view model to the selected text. When the
 * selection is empty, it passes the window to DashboardLabel.ApplyPropertiesToRichTextBox instead.
 * The DisableEvents guard stops it from acting while selection-driven updates are filling the view
 * model.
 */
using System.Windows.Documents;
using System.Windows.Interactivity;
using System.Windows.Media;
using DashboardApplication.DashboardControls.PropertyWindow.Views;
using DashboardApplication.Modules.Controls;

namespace DashboardApplication.DashboardControls.PropertyWindow.Actions
{
    /// <summary>
    /// Defines the <see cref="RichTextBoxFontChangeAction" />
    /// </summary>
    public class RichTextBoxFontChangeAction : TargetedTriggerAction<LabelEditWindow>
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
                // The value read from the selection only decides the branch: whenever it is
                // non-null, it is replaced by a new FontFamily built from SelectedFont, for
                // example "Roboto".
                object fontfamily = selection.GetPropertyValue(TextElement.FontFamilyProperty);
                if (fontfamily != null)
                    fontfamily = new FontFamily(this.Target.ViewModel.SelectedFont);

                range.ApplyPropertyValue(TextElement.FontFamilyProperty, fontfamily);
            }
            this.Target.TextItem.Focus();
        }
    }
}
