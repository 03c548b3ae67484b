/*
 * Strips all formatting from the entire label document, not just the selection, then moves the
 * caret to the document end and refocuses the text box. It does nothing while the view model's
 * DisableEvents flag is set.
 */
using System.Windows.Documents;
using System.Windows.Interactivity;
using DashboardApplication.DashboardControls.PropertyWindow.Views;

namespace DashboardApplication.DashboardControls.PropertyWindow.Actions
{
    /// <summary>
    /// Defines the <see cref="RichTextBoxClearPropAction" />
    /// </summary>
    public class RichTextBoxClearPropAction : TargetedTriggerAction<LabelEditWindow>
    {
        /// <summary>
        /// The Invoke
        /// </summary>
        /// <param name="parameter">The parameter<see cref="Object"/></param>
        protected override void Invoke(object parameter)
        {
            if (this.Target.ViewModel.DisableEvents)
                return;
            TextRange range = new TextRange(this.Target.TextItem.Document.ContentStart, this.Target.TextItem.Document.ContentEnd);
            // ClearAllProperties resets the values set locally on the text elements, including
            // those applied by the other formatting actions.
            range.ClearAllProperties();
            this.Target.TextItem.CaretPosition = this.Target.TextItem.Document.ContentEnd;
            this.Target.TextItem.Focus();
        }
    }
}
