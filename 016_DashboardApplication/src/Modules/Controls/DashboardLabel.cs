/*
 * Builds a read-only rich-text widget for the dashboard canvas, and copies a label editor's
 * label-wide formatting onto that editor's whole text. The constructor puts a non-interactive
 * RichTextBox inside MainGrid. A template built in code then shows that grid through a
 * ContentPresenter, inside a Border that takes the control's own border brush and thickness. The
 * Document property keeps whatever is assigned to it, but always hands the box a real
 * FlowDocument. Clone copies the text through a XamlPackage round trip, so the copy gets its own
 * document, and then copies the box and grid settings that are not stored as properties.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DashboardApplication.DashboardControls.PropertyWindow.Views;

namespace DashboardApplication.Modules.Controls
{
    /// <summary>
    /// The text widget: rich text that the label editor writes, shown read-only on the canvas.
    /// </summary>
    public class DashboardLabel : DashboardControl
    {
        /// <summary>
        /// Defaults to true, so every label starts as new; OnApplyTemplate is the only code here
        /// that sets it back to false.
        /// </summary>
        public static readonly DependencyProperty IsNewDashboardLabelProperty = DependencyProperty.Register("IsNewDashboardLabel", typeof(bool), typeof(DashboardLabel),
            new PropertyMetadata(true));

        /// <summary>
        /// Keeps exactly what was assigned to Document, so it can be null even while the display
        /// box holds an empty document.
        /// </summary>
        private FlowDocument document;

        public DashboardLabel()
        {
            // Hit testing and focus are off, so mouse input and keyboard focus pass by the box;
            // IsReadOnly keeps its text from being edited in place.
            this.Part_DisplayText = new RichTextBox
            {
                IsReadOnly = true,
                IsHitTestVisible = false,
                BorderThickness = new Thickness(0),
                Background = Brushes.Transparent,
                Focusable = false
            };
            // The template's ContentPresenter reads MainGrid through a plain property binding, so
            // the grid and its text box are created here, before any template can be applied.
            this.MainGrid = new Grid();
            this.MainGrid.Children.Add(this.Part_DisplayText);
            // Starts with an empty document, so Document is not null after construction unless it
            // is later set to null.
            this.Document = new FlowDocument();
            // Stores the enum name "Top", the same string form that VerticalTextAlignment holds
            // for "Center" and "Bottom".
            this.VerticalTextAlignment = VerticalAlignment.Top.ToString();
            this.Template = new ControlTemplate(typeof(DashboardLabel)) { VisualTree = CreateTemplateRoot() };
        }

        internal delegate void ApplyTemplateCompleteEventHandler(object sender, EventArgs args);

        /// <summary>
        /// Raised from OnApplyTemplate; having at least one handler is what lets
        /// IsNewDashboardLabel turn false.
        /// </summary>
        internal event ApplyTemplateCompleteEventHandler ApplyTemplateCompleted;

        public bool IsNewDashboardLabel
        {
            get { return (bool)GetValue(IsNewDashboardLabelProperty); }
            set { SetValue(IsNewDashboardLabelProperty, value); }
        }

        /// <summary>
        /// The grid that holds the text.
        /// </summary>
        public Grid MainGrid { get; private set; }

        /// <summary>
        /// The box that shows the text.
        /// </summary>
        public RichTextBox Part_DisplayText { get; private set; }

        /// <summary>
        /// The text of the label.
        /// </summary>
        public FlowDocument Document
        {
            get
            {
                return this.document;
            }

            set
            {
                this.document = value;
                // The box never gets null: a null value becomes a new empty FlowDocument, while
                // the backing field keeps the null.
                this.Part_DisplayText.Document = value ?? new FlowDocument();
            }
        }

        /// <summary>
        /// Highlight colour of the text, as "#AARRGGBB".
        /// </summary>
        public string HighlightColor { get; set; }

        /// <summary>
        /// Vertical alignment of the text: "Top", "Center" or "Bottom".
        /// </summary>
        public string VerticalTextAlignment { get; set; }

        /// <summary>
        /// Set when the label is the title of the dashboard.
        /// </summary>
        public bool IsTitle { get; set; }

        /// <summary>
        /// Applies the editor's label-wide settings (font, size, style, colours, alignments) to
        /// the whole text of the label editor.
        /// </summary>
        public static void ApplyPropertiesToRichTextBox(LabelEditWindow window)
        {
            // Does nothing unless the window, its text box and its view model are all present.
            if (window == null || window.TextItem == null || window.ViewModel == null)
            {
                return;
            }

            var viewModel = window.ViewModel;
            var textBox = window.TextItem;
            // One range spans the whole editor document, so every setting below overwrites per-run
            // formatting across all of the text.
            var range = new TextRange(textBox.Document.ContentStart, textBox.Document.ContentEnd);
            var brushConverter = new BrushConverter();
            if (!string.IsNullOrEmpty(viewModel.SelectedFont))
            {
                range.ApplyPropertyValue(TextElement.FontFamilyProperty, new FontFamily(viewModel.SelectedFont));
            }

            // A size of zero or less leaves the existing sizes as they are.
            if (viewModel.TextFontSize > 0)
            {
                range.ApplyPropertyValue(TextElement.FontSizeProperty, viewModel.TextFontSize);
            }

            // Bold, italic and underline are always written, so a false flag clears that style
            // from all of the text; an empty TextDecorationCollection removes underlines.
            range.ApplyPropertyValue(TextElement.FontWeightProperty, viewModel.IsBold ? FontWeights.Bold : FontWeights.Normal);
            range.ApplyPropertyValue(TextElement.FontStyleProperty, viewModel.IsItalic ? FontStyles.Italic : FontStyles.Normal);
            range.ApplyPropertyValue(Inline.TextDecorationsProperty, viewModel.IsUnderscore ? TextDecorations.Underline : new TextDecorationCollection());
            if (!string.IsNullOrEmpty(viewModel.ForegroundColor))
            {
                // Null or empty colour strings are skipped, and BrushConverter throws on a string
                // it cannot parse.
                range.ApplyPropertyValue(TextElement.ForegroundProperty, brushConverter.ConvertFromString(viewModel.ForegroundColor));
            }

            if (!string.IsNullOrEmpty(viewModel.HighlightColor))
            {
                range.ApplyPropertyValue(TextElement.BackgroundProperty, brushConverter.ConvertFromString(viewModel.HighlightColor));
            }

            if (!string.IsNullOrEmpty(viewModel.BackgroundColor))
            {
                // The background goes on the text box itself rather than on the range, so it fills
                // the whole box and not just behind the characters.
                textBox.Background = (Brush)brushConverter.ConvertFromString(viewModel.BackgroundColor);
            }

            // Text alignment applies to every paragraph in the range; vertical alignment places
            // the whole box within its container.
            range.ApplyPropertyValue(Paragraph.TextAlignmentProperty, viewModel.TextAlignment);
            textBox.VerticalAlignment = viewModel.VerticalTextAlignment;
        }

        public override IDashboardItem Clone()
        {
            // Document goes through CopyDocument, because a FlowDocument can be the document of
            // only one RichTextBox, so the clone needs text of its own.
            var label = new DashboardLabel
            {
                DisplayName = this.DisplayName,
                IsControlConfigured = this.IsControlConfigured,
                IgnoreMasterFilter = this.IgnoreMasterFilter,
                HighlightColor = this.HighlightColor,
                VerticalTextAlignment = this.VerticalTextAlignment,
                IsTitle = this.IsTitle,
                Document = CopyDocument(this.Document)
            };
            // These values live on the inner box and grid, not in properties, so they are copied
            // separately; the brushes are shared by reference, not duplicated.
            label.Part_DisplayText.Background = this.Part_DisplayText.Background;
            label.Part_DisplayText.VerticalAlignment = this.Part_DisplayText.VerticalAlignment;
            label.MainGrid.Background = this.MainGrid.Background;
            return label;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The flag is cleared only once a handler has seen the new label.
            if (this.ApplyTemplateCompleted != null)
            {
                this.ApplyTemplateCompleted(this, EventArgs.Empty);
                this.IsNewDashboardLabel = false;
            }
        }

        public override void Dispose()
        {
            // The label stays usable: clearing a widget disposes it and then writes new text.
            this.ApplyTemplateCompleted = null;
            // Setting null releases the label's document and gives the display box a fresh empty
            // one.
            this.Document = null;
            base.Dispose();
        }

        private static FlowDocument CopyDocument(FlowDocument source)
        {
            if (source == null)
            {
                // A null source gives an empty document, so a clone always has a document to show.
                return new FlowDocument();
            }

            var copy = new FlowDocument();
            var from = new TextRange(source.ContentStart, source.ContentEnd);
            using (var stream = new MemoryStream())
            {
                // XamlPackage keeps the formatting along with the text; the stream must be rewound
                // before Load, or Load would start reading at the end and find nothing.
                from.Save(stream, DataFormats.XamlPackage);
                stream.Position = 0;
                new TextRange(copy.ContentStart, copy.ContentEnd).Load(stream, DataFormats.XamlPackage);
            }

            return copy;
        }

        private static FrameworkElementFactory CreateTemplateRoot()
        {
            var border = new FrameworkElementFactory(typeof(Border));
            // Template bindings let the control's own BorderBrush and BorderThickness draw the
            // frame around the text.
            border.SetValue(Border.BorderBrushProperty, new TemplateBindingExtension(BorderBrushProperty));
            border.SetValue(Border.BorderThicknessProperty, new TemplateBindingExtension(BorderThicknessProperty));
            var content = new FrameworkElementFactory(typeof(ContentPresenter));
            // RelativeSource TemplatedParent points the binding at the DashboardLabel, so the
            // presenter shows that label's MainGrid.
            content.SetBinding(ContentPresenter.ContentProperty, new System.Windows.Data.Binding("MainGrid") { RelativeSource = System.Windows.Data.RelativeSource.TemplatedParent });
            border.AppendChild(content);
            return border;
        }
    }
}
