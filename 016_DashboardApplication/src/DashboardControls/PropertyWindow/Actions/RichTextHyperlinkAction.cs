/*
 * Opens the insert-hyperlink dialog for the target label editor's rich text box and applies its
 * result. In edit mode the hyperlink under the selection is found, and the URL and target stored
 * in its TargetName are loaded into the dialog. In insert mode the selected text is proposed as
 * the URL. When the dialog closes with IsSave set, the handler restyles the remembered hyperlink
 * or wraps the selection in a new one, then packs text, URL, target, foreground color and
 * underline flag into TargetName.
 */
using DashboardApplication.DashboardControls.PropertyWindow.Views;
using DashboardApplication.Views.UserControls;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Interactivity;


namespace DashboardApplication.DashboardControls.PropertyWindow.Actions
{
    /// <summary>
    /// Event handlers for insert hyperlink.
    /// </summary>
    internal class RichTextHyperlinkAction : TargetedTriggerAction<LabelEditWindow>
    {
        #region dependency Properties

        /// <summary>
        /// IsEdit defaults to false, so the action inserts a new link unless the binding sets it to
        /// true.
        /// </summary>
        public static readonly DependencyProperty IsEditProperty = DependencyProperty.Register("IsEdit", typeof(bool), typeof(RichTextHyperlinkAction), new PropertyMetadata(false));

        public bool IsEdit
        {
            get
            {
                return (bool)GetValue(IsEditProperty);
            }

            set
            {
                SetValue(IsEditProperty, value);
            }
        }
        #endregion

        /// <summary>
        /// Set in Invoke only in edit mode, and it may be null when no link is found.
        /// hyperLinkWindow_Closed reads it and falls back to the paragraph's first hyperlink when
        /// it is null.
        /// </summary>
        private Hyperlink editHyperlink;

        /// <summary>
        /// Invokes the hyperlink window.
        /// </summary>
        /// <param name="parameter">param.</param>
        protected override void Invoke(object parameter)
        {
            InsertHyperlinkWindow hyperLinkWindow = new InsertHyperlinkWindow();
            if (this.IsEdit)
            {
                if (this.Target.ViewModel.DisableEvents)
                {
                    return;
                }

                // A caret-only selection finds the link as the parent of the inline holding the
                // caret. A range selection uses the hyperlink it overlaps in its starting paragraph,
                // else that paragraph's first hyperlink.
                TextSelection selection = this.Target.TextItem.Selection;
                Hyperlink hyperLink = null;
                if (selection.IsEmpty)
                {
                    Inline inline = selection.Start.Parent as Inline;
                    if (inline != null)
                    {
                        hyperLink = inline.Parent as Hyperlink;
                    }
                }
                else
                {
                    hyperLink = LabelEditWindow.FindSelectedHyperlink(selection);
                }

                // Stored even when null, which replaces any link remembered from an earlier edit
                // invocation.
                this.editHyperlink = hyperLink;
                if (hyperLink != null && !string.IsNullOrEmpty(hyperLink.TargetName))
                {
                    // TargetName holds fields split by this separator character, in the order the
                    // close handler writes them: selected text, URL, target, foreground color and
                    // underline flag. Index 1 is therefore the URL and index 2 the target.
                    string[] hyperLinkFile = hyperLink.TargetName.Split(new char[] { '\x7F' });
                    if (!string.IsNullOrEmpty(hyperLinkFile[1]))
                    {
                        hyperLinkWindow.ViewModel.Url = hyperLinkFile[1];
                    }

                    if (!string.IsNullOrEmpty(hyperLinkFile[2]))
                    {
                        hyperLinkWindow.ViewModel.SelectedTarget = hyperLinkFile[2];
                    }
                }
            }
            else
            {
                hyperLinkWindow.ViewModel.Url = this.Target.TextItem.Selection.Text;
            }

            // The result is applied in the Closed handler rather than after ShowDialog returns.
            // The handler runs whenever the dialog closes and checks IsSave itself.
            hyperLinkWindow.Closed += new EventHandler(hyperLinkWindow_Closed);
            hyperLinkWindow.ShowDialog();
        }

        /// <summary>
        /// EventHandler for hyperlink window close.
        /// </summary>
        /// <param name="sender">sender param.</param>
        /// <param name="e">e param.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void hyperLinkWindow_Closed(object sender, EventArgs e)
        {
            var settings = (InsertHyperlinkWindow)sender;
            if (settings.ViewModel.IsSave)
            {
                TextSelection selection = this.Target.TextItem.Selection;
                var range = new TextRange(selection.Start, selection.End);
                var selectedText = selection.Text;

                try
                {
                    // Edit mode restyles the hyperlink found when the dialog opened, else the first
                    // hyperlink in the paragraph at the selection start. Insert mode wraps the
                    // selected range in a new Hyperlink.
                    var hyperlink = this.IsEdit ? (this.editHyperlink ?? selection.Start.Paragraph.Inlines.FirstOrDefault(i => i is Hyperlink) as Hyperlink) : new Hyperlink(range.Start, range.End);

                    // A new hyperlink starts with no foreground of its own, and the fixed link
                    // color is assigned further down in both modes.
                    if (!this.IsEdit)
                    {
                        hyperlink.Foreground = null;
                    }

                    string foregroundColor = string.Empty;
                    if (!string.IsNullOrEmpty(this.Target.ViewModel.ForegroundColor))
                    {
                       foregroundColor = this.Target.ViewModel.ForegroundColor;
                    }

                    // Placeholders 0 to 5 are text, URL, target, separator, foreground color and
                    // underline flag. Example: text Docs, URL site, target _blank, no foreground
                    // color and IsUnderscore false give 'Docs', 'site', '_blank', '' and 'False'
                    // joined by the separator, which Invoke later splits back.
                    hyperlink.TargetName = string.Format(
                        CultureInfo.InvariantCulture,
                        "{0}{3}{1}{3}{2}{3}{4}{3}{5}",
                        selectedText.Replace("{", " ").Replace("{", " "),
                        settings.ViewModel.Url,
                        settings.ViewModel.SelectedTarget,
                        '\x7F',
                        foregroundColor,
                        this.Target.ViewModel.IsUnderscore.ToString());

                    hyperlink.FontSize = this.Target.ViewModel.TextFontSize;
                    hyperlink.FontStyle = this.Target.ViewModel.IsItalic ? FontStyles.Italic : FontStyles.Normal;
                    // The underline decoration is set unconditionally here, while IsUnderscore is
                    // only stored in TargetName above.
                    hyperlink.TextDecorations = new TextDecorationCollection(TextDecorations.Underline);
                    hyperlink.FontWeight = this.Target.ViewModel.IsBold ? FontWeights.Bold : FontWeights.Normal;
                    hyperlink.FontFamily = new FontFamily(this.Target.ViewModel.SelectedFont);

                    if (!string.IsNullOrEmpty(this.Target.ViewModel.BackgroundColor))
                    {
                        // Background is set only when a color string is present, so an empty
                        // setting keeps the current background.
                        hyperlink.Background = (SolidColorBrush)new BrushConverter().ConvertFromString(this.Target.ViewModel.BackgroundColor);
                    }

                    hyperlink.Foreground = (SolidColorBrush)new BrushConverter().ConvertFromString("#FF0563C1");

                    this.Target.TextItem.CaretPosition = selection.End;
                    // The highlight color goes on the whole containing paragraph, and only when
                    // the link sits directly in a Paragraph rather than inside another inline.
                    if (hyperlink.Parent is Paragraph)
                    {
                        (hyperlink.Parent as Paragraph).Background = (SolidColorBrush)new BrushConverter().ConvertFromString(this.Target.ViewModel.HighlightColor);
                    }
                }
                catch (Exception exp)
                {
                    // An exception while building or styling the link is logged. The text box is
                    // left in whatever state the failed step reached.
                    ExceptionLog.WriteExceptionLog(exp, null, "hyperLinkWindow_Closed", @"D:\Work\Release_4.1\Source\Dashboard\dashboard-designer\src\DashboardControls\PropertyWindow\Actions\LabelEditWindowAction.cs", 487); 
                }
            }
        }
    }
}
