/*
 * Runs a modal rich-text editor for a DashboardLabel. The label's FlowDocument is copied into the
 * TextItem editor as XAML; toolbar handlers, color pickers and Ctrl+Shift shortcuts then format
 * the selection, and when the view model raises IsClose after a save, the edited document and
 * styling are copied back to the label. Formatting handlers do nothing while
 * ViewModel.DisableEvents is true; the label constructor sets it and the Loaded handler clears it,
 * so values pushed during setup don't rewrite the text. Hyperlinks keep their state in TargetName
 * as five fields joined by the '\x7f' character: original text, URL, target, foreground color and
 * underline flag, which the insert, edit and remove paths write or parse.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

using DashboardApplication.ViewModel;
using DashboardApplication.Views.UserControls;
using DashboardApplication.DashboardControls.PropertyWindow.ViewModel;
using DashboardApplication.Modules;
using DashboardApplication.Modules.Controls;
using DashboardApplication.CustomControls;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Media.Media3D;
using System.Globalization;
using System.Windows.Threading;

namespace DashboardApplication.DashboardControls.PropertyWindow.Views
{
    /// <summary>
    /// Interaction logic for LabelEditWindow.xaml
    /// </summary>
    public partial class LabelEditWindow : DDModalWindow
    {
        /// <summary>
        /// Label whose document is loaded in the constructor and written back on a saved close;
        /// when null, nothing is loaded and closing only closes the window.
        /// </summary>
        public DashboardLabel ParentLabelControl { get; set; }
        /// <summary>
        /// When true, the hyperlink dialog is seeded from and writes to the selected existing
        /// hyperlink instead of wrapping the selection in a new one.
        /// </summary>
        public static readonly DependencyProperty IsEditProperty = DependencyProperty.Register("IsEdit", typeof(System.Boolean), typeof(LabelEditWindow), new PropertyMetadata(false));
        public bool IsEdit
        {
            get { return (bool)GetValue(IsEditProperty); }
            set { SetValue(IsEditProperty, value); }
        }

        /// <summary>
        /// Created in each constructor and also set as DataContext, so XAML bindings and this
        /// code-behind share one instance.
        /// </summary>
        public EditLabelViewModel ViewModel { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="LabelEditWindow"/> class.
        /// </summary>
        public LabelEditWindow()
        {
            this.InitializeComponent();
            // This constructor leaves DisableEvents at the view model's default and loads no text,
            // so the editor starts with whatever document the XAML defines.
            this.DataContext = this.ViewModel = new EditLabelViewModel();
            this.ViewModel.PropertyChanged += this.ViewModel_PropertyChanged;
            this.Loaded += this.LabelEditWindow_Loaded;
        }

        public LabelEditWindow(DashboardLabel labelControl)
        {
            this.InitializeComponent();
            this.DataContext = this.ViewModel = new EditLabelViewModel();
            this.ParentLabelControl = labelControl;
            // Blocks the formatting handlers until LabelEditWindow_Loaded clears the flag, so
            // binding updates raised while the window is built don't apply to the text.
            this.ViewModel.DisableEvents = true;
            if (this.ParentLabelControl != null && this.ParentLabelControl.Part_DisplayText != null)
            {
                // A label without a document gets an empty FlowDocument first, so the TextRange
                // below always has a start and end to save.
                this.ParentLabelControl.Document = this.ParentLabelControl.Document ?? new FlowDocument();
                TextRange textRange = new TextRange(this.ParentLabelControl.Document.ContentStart, this.ParentLabelControl.Document.ContentEnd);
                using (MemoryStream ms = new MemoryStream())
                {
                    // The content is copied by saving it as XAML and loading that into the
                    // editor's own document, so the editor works on a separate copy and the label
                    // is untouched until a save.
                    textRange.Save(ms, DataFormats.Xaml);
                    TextRange trNew = new TextRange(this.TextItem.Document.ContentStart, this.TextItem.Document.ContentEnd);
                    trNew.Load(new MemoryStream(Encoding.Default.GetBytes(Encoding.Default.GetString(ms.ToArray()))), DataFormats.Xaml);
                    this.TextItem.CaretPosition = this.TextItem.Document.ContentEnd;
                }
            }
            // The handler is attached after loading, so nothing raised while the text was being
            // copied reaches ViewModel_PropertyChanged.
            this.ViewModel.PropertyChanged += this.ViewModel_PropertyChanged;
            this.Loaded += this.LabelEditWindow_Loaded;
        }

        /// <summary>
        /// Color-picker callback: the new value is turned into a string with ToString and handed to
        /// ChangeFontBackgroundColor, which parses it back with BrushConverter.
        /// </summary>
        public void BackgroundColorPickerColorChanged(DependencyPropertyChangedEventArgs e)
        {
            string colorValue = e.NewValue.ToString();
            this.ChangeFontBackgroundColor(colorValue);
        }

        /// <summary>
        /// Changes the font background color.
        /// </summary>
        /// <param name="newColor">The new color.</param>
        public void ChangeFontBackgroundColor(string newColor)
        {
            // With no selection the shared DashboardLabel.ApplyPropertiesToRichTextBox helper is
            // run for the whole window instead; with a selection only that range gets the brush.
            if (this.TextItem == null || this.ViewModel.DisableEvents) return;
            TextSelection selection = this.TextItem.Selection;
            if (selection.IsEmpty)
            {
                DashboardLabel.ApplyPropertiesToRichTextBox(this);
                return;
            }
            TextRange textRange = new TextRange(selection.Start, selection.End);
            textRange.ApplyPropertyValue(TextElement.BackgroundProperty, new BrushConverter().ConvertFromString(newColor));
        }

        /// <summary>
        /// Changes the font foreground color.
        /// </summary>
        /// <param name="newColor">The new color.</param>
        public void ChangeFontForegroundColor(string newColor)
        {
            // Same flow as the background case but sets TextElement.ForegroundProperty; nothing
            // runs while the editor is missing or DisableEvents is set.
            if (this.TextItem == null || this.ViewModel.DisableEvents) return;
            TextSelection selection = this.TextItem.Selection;
            if (selection.IsEmpty)
            {
                DashboardLabel.ApplyPropertiesToRichTextBox(this);
                return;
            }
            TextRange textRange = new TextRange(selection.Start, selection.End);
            textRange.ApplyPropertyValue(TextElement.ForegroundProperty,new BrushConverter().ConvertFromString(newColor));
        }

        /// <summary>
        /// Changes the color of the font highlight.
        /// </summary>
        /// <param name="newColor">The new color.</param>
        public void ChangeHighlightColor(string newColor)
        {
            // Unlike the font colors this has no DisableEvents check and never touches the
            // selection: the color is stored on the view model and the whole editor is restyled
            // through the shared helper.
            this.ViewModel.HighlightColor = newColor;
            DashboardLabel.ApplyPropertiesToRichTextBox(this);
        }

        public void ForegroundColorPickerColorChanged(DependencyPropertyChangedEventArgs e)
        {
            string colorValue = e.NewValue.ToString();
            this.ChangeFontForegroundColor(colorValue);
        }

        public void HighlightColorPickerColorChanged(DependencyPropertyChangedEventArgs e)
        {
            string colorValue = e.NewValue.ToString();
            this.ChangeHighlightColor(colorValue);
        }

        /// <summary>
        /// Opens the hyperlink dialog. In edit mode its URL and target come from the TargetName of
        /// the hyperlink under the caret, or the hyperlink overlapping the selection when text is selected.
        /// </summary>
        public void HyperlinkOpen()
        {
            // The dialog is built before the edit checks, so in edit mode with DisableEvents set
            // it is discarded without being shown.
            var hyperlink = new InsertHyperlinkWindow();
            if (IsEdit)
            {
                if (this.ViewModel.DisableEvents)
                {
                    return;
                }
                var selection = TextItem.Selection;
                Hyperlink hyper = null;
                if (selection.IsEmpty)
                {
                    // With only a caret, the hyperlink is found as the parent of the inline
                    // holding the caret, so a caret directly inside a hyperlink's run finds it;
                    // any deeper nesting does not.
                    var inline = selection.Start.Parent as Inline;
                    if (inline != null)
                    {
                        hyper = inline.Parent as Hyperlink;
                    }
                }
                else
                {
                    // The hyperlink overlapping the selection in the start paragraph is used,
                    // falling back to the paragraph's first hyperlink.
                    hyper = FindSelectedHyperlink(selection);
                }
                if (hyper != null)
                {
                    if (!string.IsNullOrEmpty(hyper.TargetName))
                    {
                        // Fields follow the layout written in hyperLinkWindow_Closed: [1] is the
                        // URL and [2] the target, and the dialog keeps its defaults for either one
                        // that is empty.
                        var val = hyper.TargetName.Split('\x7f');
                        if (!string.IsNullOrEmpty(val[1]))
                        {
                            hyperlink.ViewModel.Url = val[1];
                        }
                        if (!string.IsNullOrEmpty(val[2]))
                        {
                            hyperlink.ViewModel.SelectedTarget = val[2];
                        }
                    }
                }
                else
                {
                    // In edit mode with no hyperlink found, the dialog is seeded the same way as
                    // for a new link: the selected text becomes the proposed URL.
                    hyperlink.ViewModel.Url = this.TextItem.Selection.Text;
                }
            }
            else
            {
                hyperlink.ViewModel.Url = this.TextItem.Selection.Text;
            }
            // The Closed handler is attached before ShowDialog, so it runs as the modal dialog
            // closes and then ShowDialog returns.
            hyperlink.Closed += this.hyperLinkWindow_Closed;
            hyperlink.ShowDialog();
        }

        /// <summary>
        /// Removes the hyperlink.
        /// </summary>
        public void RemoveHyperlink()
        {
            // Replaces the hyperlink under the caret or overlapping the selection with one plain
            // Run; nothing happens while events are disabled or when no hyperlink is found.
            if (this.ViewModel.DisableEvents)
            {
                return;
            }

            TextSelection selection = this.TextItem.Selection;
            Hyperlink hyper = null;

            if (selection.IsEmpty)
            {
                var inline = selection.Start.Parent as Inline;
                if (inline != null)
                {
                    hyper = inline.Parent as Hyperlink;
                }
            }
            else
            {
                // Only a hyperlink that overlaps the selection is removed.
                hyper = FindOverlappingHyperlink(selection);
            }

            if (hyper != null)
            {
                // The run starts empty and only gets text from field [0], the text captured when
                // the link was made, so later edits to the link's own content are not carried
                // over, and a TargetName without five fields leaves the run with no text.
                var run = new Run("");

                if (!string.IsNullOrEmpty(hyper.TargetName))
                {
                    var val = hyper.TargetName.Split('\x7f');
                    // Five fields is the layout hyperLinkWindow_Closed writes; [3] is the stored
                    // foreground color and [4] the underline flag as "True" or "False".
                    if (val.Length == 5)
                    {
                        run.Text = val[0];
                    }
                    if (val.Length == 5 && !string.IsNullOrEmpty(val[3]))
                    {
                        run.Foreground = (SolidColorBrush)new BrushConverter().ConvertFromString(val[3]);
                    }
                    if (val.Length == 5 && !string.IsNullOrEmpty(val[4]))
                    {
                        run.TextDecorations = val[4] == "True"
                            ? new TextDecorationCollection(TextDecorations.Underline)
                            : new TextDecorationCollection();
                    }
                }

                // Font settings are copied from the hyperlink itself rather than from the view
                // model, so the plain text keeps the size, style, weight and family the link
                // showed.
                run.FontSize = hyper.FontSize;
                run.FontStyle = hyper.FontStyle;
                run.TextDecorations = new TextDecorationCollection();
                run.FontWeight = hyper.FontWeight;
                run.FontFamily = hyper.FontFamily;
                // Inserting before removing keeps the run at the hyperlink's position; this
                // assumes the hyperlink is a direct inline of the selection's start paragraph,
                // which is how both lookups find it.
                selection.Start.Paragraph.Inlines.InsertBefore(hyper, run);
                selection.Start.Paragraph.Inlines.Remove(hyper);
                // The background is copied only after the swap, from the hyperlink that is now out
                // of the paragraph.
                run.Background = hyper.Background;
                // Moving the caret to the old selection end keeps the caret past the replaced
                // text.
                this.TextItem.CaretPosition = selection.End;
            }
        }

        private void FontSizeSelector_ValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Applies ViewModel.TextFontSize to the selection, or runs the shared helper when
            // nothing is selected; focus then goes back to the editor so typing continues there.
            if (this.TextItem == null || this.ViewModel.DisableEvents) return;
            TextSelection selection = this.TextItem.Selection;
            if (selection.IsEmpty)
            {
                DashboardLabel.ApplyPropertiesToRichTextBox(this);
            }
            else
            {
                TextRange textRange = new TextRange(selection.Start, selection.End);
                textRange.ApplyPropertyValue(TextElement.FontSizeProperty, this.ViewModel.TextFontSize);
            }
            this.TextItem.Focus();
        }

        /// <summary>
        /// Hypers the link window_ closed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void hyperLinkWindow_Closed(object sender, EventArgs e)
        {
            // Nothing is changed unless the dialog's view model reports a save; cancelling leaves
            // the text untouched.
            var hyperLinkWindow = (InsertHyperlinkWindow)sender;
            if (hyperLinkWindow.ViewModel.IsSave)
            {
                var selection = this.TextItem.Selection;
                var textRange = new TextRange(selection.Start, selection.End);
                var text = selection.Text;
                try
                {
                    Hyperlink hyper;
                    // A new link wraps exactly the selected range; in edit mode the link
                    // overlapping the selection is reused, else the start paragraph's first link,
                    // and when there is none the failure is caught and logged below.
                    if (!IsEdit)
                    {
                        hyper = new Hyperlink(textRange.Start, textRange.End);
                        hyper.Foreground = null;
                    }
                    else
                    {
                        hyper = FindSelectedHyperlink(selection);
                    }
                    // TargetName packs five fields split by '\x7f'; with the separator written as
                    // |, selecting "Docs" with URL u, target t, no foreground color and no
                    // underscore gives "Docs|u|t||False".
                    hyper.TargetName = string.Format(
                        CultureInfo.InvariantCulture,
                        "{0}{3}{1}{3}{2}{3}{4}{3}{5}",
                        text,
                        hyperLinkWindow.ViewModel.Url,
                        hyperLinkWindow.ViewModel.SelectedTarget,
                        '\x7f',
                        string.IsNullOrEmpty(this.ViewModel.ForegroundColor)
                            ? string.Empty
                            : this.ViewModel.ForegroundColor,
                        this.ViewModel.IsUnderscore.ToString());
                    // Font size, italic, weight and family are taken from the view model, so the
                    // link takes on the editor's current settings rather than those of the text it
                    // wraps.
                    hyper.FontSize = this.ViewModel.TextFontSize;
                    hyper.FontStyle = this.ViewModel.IsItalic ? FontStyles.Italic : FontStyles.Normal;
                    hyper.TextDecorations = new TextDecorationCollection(TextDecorations.Underline);
                    hyper.FontWeight = this.ViewModel.IsBold ? FontWeights.Bold : FontWeights.Normal;
                    hyper.FontFamily = new System.Windows.Media.FontFamily(this.ViewModel.SelectedFont);
                    if (!string.IsNullOrEmpty(this.ViewModel.BackgroundColor))
                    {
                        hyper.Background = (SolidColorBrush)new BrushConverter().ConvertFromString(this.ViewModel.BackgroundColor);
                    }
                    // The link's foreground is always a fixed color, whatever foreground the view
                    // model holds; that color is kept only in TargetName field [3].
                    hyper.Foreground = (SolidColorBrush)new BrushConverter().ConvertFromString("#FF0563C1");
                    this.TextItem.CaretPosition = selection.End;
                    //// changes done here to preserve the background color when hyperlink is created.
                    if (hyper.Parent is Paragraph)
                    {
                        (hyper.Parent as Paragraph).Background = (SolidColorBrush)new BrushConverter().ConvertFromString(this.ViewModel.HighlightColor);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception thrown while building or styling the link is written to
                    // ExceptionLog, and changes already made to the document stay in place.
                    ExceptionLog.WriteExceptionLog(ex);
                }
            }
        }

        /// <summary>
        /// The hyperlink in the selection's start paragraph that the selection overlaps, else null.
        /// </summary>
        internal static Hyperlink FindOverlappingHyperlink(TextSelection selection)
        {
            // A hyperlink counts when its content starts before the selection end and ends after
            // the selection start; both tests are strict, so a link that only touches an edge is
            // skipped, and only direct inlines of the start paragraph are searched.
            return selection.Start.Paragraph.Inlines.OfType<Hyperlink>().FirstOrDefault(h => h.ContentStart.CompareTo(selection.End) < 0 && h.ContentEnd.CompareTo(selection.Start) > 0);
        }

        /// <summary>
        /// The hyperlink the selection overlaps, else the first hyperlink of its start paragraph.
        /// </summary>
        internal static Hyperlink FindSelectedHyperlink(TextSelection selection)
        {
            // Falls back to the first hyperlink in the start paragraph even when it lies outside
            // the selection, and returns null when the paragraph has none.
            return FindOverlappingHyperlink(selection) ?? selection.Start.Paragraph.Inlines.OfType<Hyperlink>().FirstOrDefault();
        }

        private void LabelEditWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // From here on the formatting handlers are live; the caret is put at the end and the
            // view model gets the editor's live TextSelection object.
            this.ViewModel.DisableEvents = false;
            if (this.TextItem != null)
            {
                this.TextItem.Focus();
                this.TextItem.CaretPosition = this.TextItem.Document.ContentEnd;
                this.ViewModel.Selection = this.TextItem.Selection;
            }
        }

        private void TextItem_KeyDown(object sender, KeyEventArgs e)
        {
            // The mask test needs both Ctrl and Shift held and ignores other modifiers, so
            // Ctrl+Shift+Alt+key also matches.
            if ((Keyboard.Modifiers & (ModifierKeys.Control | ModifierKeys.Shift)) == (ModifierKeys.Control | ModifierKeys.Shift))
            {
                switch (e.Key)
                {
                    case Key.F:
                        // Ctrl+Shift+F moves keyboard focus to the font list and marks the key
                        // handled.
                        Keyboard.Focus(this.FontNames);
                        e.Handled = true;
                        break;
                    case Key.H:
                        // Ctrl+Shift+H needs a non-empty selection; edit mode is chosen by whether
                        // the HyperLinkEdit button is visible, so the shortcut follows the
                        // toolbar's state.
                        if (this.TextItem == null || this.ViewModel.DisableEvents || this.TextItem.Selection.IsEmpty)
                        {
                            break;
                        }
                        this.IsEdit = this.HyperLinkEdit.Visibility == Visibility.Visible;
                        this.HyperlinkOpen();
                        e.Handled = true;
                        break;
                    case Key.Q:
                        // Ctrl+Shift+Q removes a link only while the HyperLinkRemove button is
                        // visible, and is otherwise left unhandled.
                        if (this.HyperLinkRemove.Visibility == Visibility.Visible)
                        {
                            this.RemoveHyperlink();
                            e.Handled = true;
                        }
                        break;
                    case Key.A:
                        // Ctrl+Shift+A, C and B open the foreground, background and highlight
                        // pickers on their palette view with the grid and ColorEdit1 hidden; these
                        // keys are not marked handled.
                        this.ForeGroundColorPicker.colorpicker.IsOpen = true;
                        this.ForeGroundColorPicker.colorpicker.Placement = System.Windows.Controls.Primitives.PlacementMode.Right;
                        this.ForeGroundColorPicker.paletteGrid.Visibility = Visibility.Collapsed;
                        this.ForeGroundColorPicker.ColorEdit1.Visibility = Visibility.Collapsed;
                        this.ForeGroundColorPicker.pickerPalette.Visibility = Visibility.Visible;
                        this.ForeGroundColorPicker.advancebtn.Visibility = Visibility.Visible;
                        Keyboard.Focus(this.ForeGroundColorPicker.pickerPalette);
                        break;
                    case Key.C:
                        this.BackGroundColorPicker.colorpicker.IsOpen = true;
                        this.BackGroundColorPicker.colorpicker.Placement = System.Windows.Controls.Primitives.PlacementMode.Right;
                        this.BackGroundColorPicker.paletteGrid.Visibility = Visibility.Collapsed;
                        this.BackGroundColorPicker.ColorEdit1.Visibility = Visibility.Collapsed;
                        this.BackGroundColorPicker.pickerPalette.Visibility = Visibility.Visible;
                        this.BackGroundColorPicker.advancebtn.Visibility = Visibility.Visible;
                        Keyboard.Focus(this.BackGroundColorPicker.pickerPalette);
                        break;
                    case Key.B:
                        this.HighlightColorPicker.colorpicker.IsOpen = true;
                        this.HighlightColorPicker.colorpicker.Placement = System.Windows.Controls.Primitives.PlacementMode.Right;
                        this.HighlightColorPicker.paletteGrid.Visibility = Visibility.Collapsed;
                        this.HighlightColorPicker.ColorEdit1.Visibility = Visibility.Collapsed;
                        this.HighlightColorPicker.pickerPalette.Visibility = Visibility.Visible;
                        this.HighlightColorPicker.advancebtn.Visibility = Visibility.Visible;
                        Keyboard.Focus(this.HighlightColorPicker.pickerPalette);
                        break;
                    case Key.F2:
                        // Ctrl+Shift+F2 lowers the size by 1 only while it is above 8, so 9 goes
                        // to 8 and 8 stays 8; with no selection the size is left alone and only
                        // the shared helper runs.
                        if (this.TextItem == null || this.ViewModel.DisableEvents) return;
                        TextSelection selection = this.TextItem.Selection;
                        if (selection.IsEmpty)
                        {
                            DashboardLabel.ApplyPropertiesToRichTextBox(this);
                        }
                        else
                        {
                            if (this.ViewModel.TextFontSize > 8)
                            {
                                this.ViewModel.TextFontSize = this.ViewModel.TextFontSize - 1;
                            }
                            TextRange textRange = new TextRange(selection.Start, selection.End);
                            textRange.ApplyPropertyValue(TextElement.FontSizeProperty, this.ViewModel.TextFontSize);
                        }
                        this.TextItem.Focus();
                        e.Handled = true;
                        break;
                    case Key.F3:
                        if (this.TextItem == null || this.ViewModel.DisableEvents) return;
                        TextSelection textSelection = this.TextItem.Selection;
                        if (textSelection.IsEmpty)
                        {
                            DashboardLabel.ApplyPropertiesToRichTextBox(this);
                        }
                        else
                        {
                            // Ctrl+Shift+F3 is the mirror case with a ceiling of 100: 99 becomes
                            // 100 and 100 stays 100.
                            if (this.ViewModel.TextFontSize < 100)
                            {
                                this.ViewModel.TextFontSize = this.ViewModel.TextFontSize + 1;
                            }
                            TextRange textRange = new TextRange(textSelection.Start, textSelection.End);
                            textRange.ApplyPropertyValue(TextElement.FontSizeProperty, this.ViewModel.TextFontSize);
                        }
                        this.TextItem.Focus();
                        e.Handled = true;
                        break;
                    case Key.W:
                        // Ctrl+Shift+W cycles Top, Center, Bottom, back to Top; any other
                        // alignment, such as Stretch, matches no case and the key is left
                        // unhandled.
                        switch (this.ViewModel.VerticalTextAlignment)
                        {
                            case System.Windows.VerticalAlignment.Top:
                                this.ViewModel.VerticalTextAlignment = System.Windows.VerticalAlignment.Center;
                                DashboardLabel.ApplyPropertiesToRichTextBox(this);
                                e.Handled = true;
                                break;
                            case System.Windows.VerticalAlignment.Center:
                                this.ViewModel.VerticalTextAlignment = System.Windows.VerticalAlignment.Bottom;
                                DashboardLabel.ApplyPropertiesToRichTextBox(this);
                                e.Handled = true;
                                break;
                            case System.Windows.VerticalAlignment.Bottom:
                                this.ViewModel.VerticalTextAlignment = System.Windows.VerticalAlignment.Top;
                                DashboardLabel.ApplyPropertiesToRichTextBox(this);
                                e.Handled = true;
                                break;
                        }
                        break;
                }
            }
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // The view model raising IsClose ends the dialog; the label is updated only when
                // IsSave is true and a label was given, and the window closes either way.
                case "IsClose":
                    if (this.ViewModel.IsSave && this.ParentLabelControl != null)
                    {
                        TextRange range = new TextRange(TextItem.Document.ContentStart, TextItem.Document.ContentEnd);
                        // The label's Document is set to the editor's own FlowDocument object,
                        // while Part_DisplayText gets a separate copy loaded from XAML further
                        // down.
                        ParentLabelControl.Document = this.TextItem.Document;
                        ParentLabelControl.HighlightColor = this.ViewModel.HighlightColor;
                        ParentLabelControl.VerticalTextAlignment = this.ViewModel.VerticalTextAlignment.ToString();
                        // The editor's background is copied to the display text, its border and
                        // the label's MainGrid, so all three show one color.
                        ParentLabelControl.Part_DisplayText.Background = this.TextItem.Background;
                        ParentLabelControl.Part_DisplayText.VerticalAlignment = this.TextItem.VerticalAlignment;
                        this.ParentLabelControl.MainGrid.Background = this.TextItem.Background;
                        // The label counts as configured only when the editor holds some text.
                        this.ParentLabelControl.IsControlConfigured = !range.IsEmpty;
                        this.ParentLabelControl.Part_DisplayText.BorderBrush = this.TextItem.Background;
                        using (MemoryStream ms = new MemoryStream())
                        {
                            range.Save(ms, DataFormats.Xaml);
                            ParentLabelControl.Part_DisplayText.Document = new FlowDocument();
                            // On the fresh, empty document the selection spans the whole content,
                            // so loading into it fills Part_DisplayText with the saved XAML.
                            TextRange trNew = new TextRange(ParentLabelControl.Part_DisplayText.Selection.Start, ParentLabelControl.Part_DisplayText.Selection.End);
                            trNew.Load(new MemoryStream(Encoding.Default.GetBytes(Encoding.Default.GetString(ms.ToArray()))), DataFormats.Xaml);
                        }
                    }
                    this.Close();
                    break;
            }
        }
    }
}
