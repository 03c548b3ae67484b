/*
 * Refreshes the edit window's view model when the selection moves, so the toolbar state matches
 * the text under the caret. DisableEvents is raised for the whole update and lowered at the end,
 * which makes the other actions return early instead of reapplying formatting as these values
 * change. Hyperlink, underline and background state come from the elements at the selection start
 * and at the caret.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Interactivity;
using DashboardApplication.DashboardControls.PropertyWindow.Views;
using System.Linq;

namespace DashboardApplication.DashboardControls.PropertyWindow.Actions
{
    /// <summary>
    /// Defines the <see cref="RichTextBoxSelectionChangedAction" />
    /// </summary>
    internal class RichTextBoxSelectionChangedAction : TargetedTriggerAction<LabelEditWindow>
    {
        /// <summary>
        /// The Invoke
        /// </summary>
        /// <param name="parameter">The parameter<see cref="object"/></param>
        protected override void Invoke(object parameter)
        {
            if (this.Target.ViewModel.DisableEvents)
                return;

            this.Target.ViewModel.DisableEvents = true;
            RichTextBox textBox = (RichTextBox)((RoutedEventArgs)parameter).Source;
            // Assigning Selection also runs the view model's SetSelectedItemProps, unless
            // DisableSelectionPropertySet is set. That method reads alignment, font, weight,
            // style, underline, size and colors from the selection.
            this.Target.ViewModel.Selection = textBox.Selection;
            this.Target.ViewModel.IsHyperlinkSelected = false;

            // The start is an Inline when it lies inside a run, and that inline's ElementStart
            // parent is a Hyperlink only when the run sits directly inside a hyperlink.
            Inline inline = textBox.Selection.Start.Parent as Inline;
            if (inline != null)
                this.Target.ViewModel.IsHyperlinkSelected = inline.ElementStart.Parent is Hyperlink;

            string renderedText = textBox.Selection.Text;

            TextPointer cursorPos = this.Target.TextItem.CaretPosition;
            if (textBox.Selection.IsEmpty)
            {
                renderedText = cursorPos.GetTextInRun(LogicalDirection.Forward);
                renderedText = cursorPos.GetTextInRun(LogicalDirection.Backward) + renderedText;
            }

            Paragraph paragraph = textBox.Selection.Start.Parent as Paragraph;
            if (paragraph != null && !this.Target.ViewModel.IsHyperlinkSelected)
            {
                this.Target.ViewModel.IsHyperlinkSelected = paragraph.Inlines.FirstOrDefault(i => i is Hyperlink) != null;
            }

            // A block or inline qualifies only when its content starts strictly before and ends
            // strictly after the caret, so a caret exactly on an edge finds nothing and leaves
            // underline and background unchanged. When a background is found missing, it is
            // reported as "#FFf9f9f9".
            paragraph = this.Target.TextItem.Document.Blocks.FirstOrDefault(x => x.ContentStart.CompareTo(cursorPos) == -1 && x.ContentEnd.CompareTo(cursorPos) == 1) as Paragraph;
            if (paragraph != null)
            {
                Inline inlineStyle = paragraph.Inlines.FirstOrDefault(x => x.ContentStart.CompareTo(cursorPos) == -1 && x.ContentEnd.CompareTo(cursorPos) == 1);
                if (inlineStyle != null)
                {
                    TextDecorationCollection decoration = (inline != null) ? inline.TextDecorations : inlineStyle.TextDecorations;
                    this.Target.ViewModel.IsUnderscore = decoration != DependencyProperty.UnsetValue && decoration != null && decoration.Contains(TextDecorations.Underline[0]);
                    this.Target.ViewModel.BackgroundColor = (inline != null) ? inline.Background != null ? inline.Background.ToString() : "#FFf9f9f9" : inlineStyle.Background != null ? inlineStyle.Background.ToString() : "#FFf9f9f9";
                }
            }

            this.Target.ViewModel.DisableEvents = false;
        }
    }
}
