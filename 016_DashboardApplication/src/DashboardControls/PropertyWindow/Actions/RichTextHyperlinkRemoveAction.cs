using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Interactivity;
using System.Windows.Media;
using DashboardApplication.DashboardControls.PropertyWindow.Views;

namespace DashboardApplication.DashboardControls.PropertyWindow.Actions
{
    /// <summary>
    /// Defines the <see cref="RichTextHyperlinkRemoveAction" />
    /// </summary>
    public class RichTextHyperlinkRemoveAction : TargetedTriggerAction<LabelEditWindow>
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
            Hyperlink hyperLink = null;
            // With a caret only, the hyperlink is found only when the caret's run sits directly
            // inside it. With a selection, the first hyperlink in the starting paragraph that
            // overlaps the selection is used.
            if (selection.IsEmpty)
            {
                Inline inline = selection.Start.Parent as Inline;
                if (inline != null)
                    hyperLink = inline.Parent as Hyperlink;
            }
            else
            {
                hyperLink = LabelEditWindow.FindOverlappingHyperlink(selection);
            }

            if (hyperLink != null)
            {
                Run run = new Run("");
                // TargetName holds five fields separated by the DEL character. Field 0 is the
                // text, field 3 is the colour and field 4 is the underline flag.
                if (!string.IsNullOrEmpty(hyperLink.TargetName))
                {
                    string[] textlabel = hyperLink.TargetName.Split(new char[] { '\u007F' });
                    if (textlabel.Length == 5)
                        run.Text = textlabel[0];
                    // Fields 3 and 4 are read only when the split gave five parts.
                    if (textlabel.Length == 5 && !string.IsNullOrEmpty(textlabel[3]))
                        run.Foreground = (SolidColorBrush)new BrushConverter().ConvertFromString(textlabel[3]);
                    if (textlabel.Length == 5 && !string.IsNullOrEmpty(textlabel[4]))
                        run.TextDecorations = (textlabel[4] == "True") ? new TextDecorationCollection(TextDecorations.Underline) : new TextDecorationCollection();
                }
                run.FontSize = hyperLink.FontSize;
                run.FontStyle = hyperLink.FontStyle;
                // Any decoration taken from TargetName above is overwritten, so the plain run is
                // never underlined.
                run.TextDecorations = new TextDecorationCollection();
                run.FontWeight = hyperLink.FontWeight;
                run.FontFamily = hyperLink.FontFamily;
                // The run is inserted before the hyperlink is removed, so the hyperlink can still
                // serve as the position anchor.
                selection.Start.Paragraph.Inlines.InsertBefore(hyperLink, run);
                selection.Start.Paragraph.Inlines.Remove(hyperLink);
                run.Background = hyperLink.Background;
                this.Target.TextItem.CaretPosition = selection.End;
            }
        }
    }
}
