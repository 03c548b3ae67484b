// Stand-in for AvalonEdit's editor controls (AvalonEdit is not served on any registry), written from
// the designer's calls: the text area is a TextBox kept in step with its TextDocument, and the editor
// hosts it in a ScrollViewer. Highlighting rules are kept but not drawn.
using System;
using System.Windows.Controls;
using System.Windows.Input;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Highlighting;
using ICSharpCode.AvalonEdit.Rendering;

namespace ICSharpCode.AvalonEdit.Editing
{
    /// <summary>The editing surface: text input, caret and selection over a document.</summary>
    public class TextArea : TextBox
    {
        private TextDocument document;

        private bool updating;

        public TextArea()
        {
            this.AcceptsReturn = true;
            this.TextWrapping = System.Windows.TextWrapping.Wrap;
            this.Caret = new Caret(this);
            this.TextView = new TextView();
            this.Document = new TextDocument();
            this.TextChanged += (sender, args) =>
            {
                if (!this.updating)
                {
                    this.updating = true;
                    this.document.Text = this.Text;
                    this.updating = false;
                }
            };
            this.PreviewTextInput += (sender, args) =>
            {
                TextCompositionEventHandler handler = this.TextEntering;
                if (handler != null)
                {
                    handler(this, args);
                }
            };
            this.AddHandler(TextInputEvent, new TextCompositionEventHandler((sender, args) =>
            {
                TextCompositionEventHandler handler = this.TextEntered;
                if (handler != null)
                {
                    handler(this, args);
                }
            }), true);
        }

        public event TextCompositionEventHandler TextEntering;

        public event TextCompositionEventHandler TextEntered;

        public Caret Caret { get; private set; }

        public TextView TextView { get; private set; }

        public TextDocument Document
        {
            get
            {
                return this.document;
            }

            set
            {
                if (this.document != null)
                {
                    this.document.TextChanged -= this.OnDocumentTextChanged;
                }

                // In this stub null gives a new empty document, while AvalonEdit's text area takes
                // null and is then left with no document.
                this.document = value ?? new TextDocument();
                this.document.TextChanged += this.OnDocumentTextChanged;
                this.OnDocumentTextChanged(this, EventArgs.Empty);
            }
        }

        private void OnDocumentTextChanged(object sender, EventArgs args)
        {
            if (!this.updating)
            {
                this.updating = true;
                int caret = this.CaretIndex;
                this.Text = this.document.Text;
                this.CaretIndex = Math.Min(caret, this.document.TextLength);
                this.updating = false;
            }
        }
    }

    /// <summary>The caret of a text area.</summary>
    public sealed class Caret
    {
        private readonly TextArea textArea;

        internal Caret(TextArea textArea)
        {
            this.textArea = textArea;
        }

        public int Offset
        {
            get { return this.textArea.CaretIndex; }
            set { this.textArea.CaretIndex = Math.Max(0, Math.Min(value, this.textArea.Document.TextLength)); }
        }

        /// <summary>Line and column of the caret, both counted from 1.</summary>
        public TextViewPosition Position
        {
            get
            {
                // The TextBox counts wrapped rows as lines, and this text area wraps, so Line here
                // is a screen row and Column is counted from that row's start, unlike AvalonEdit,
                // whose caret position names document lines; this property also has no setter,
                // where AvalonEdit's has one.
                int line = this.textArea.GetLineIndexFromCharacterIndex(this.Offset);
                int lineStart = line < 0 ? 0 : this.textArea.GetCharacterIndexFromLineIndex(line);
                return new TextViewPosition(Math.Max(line, 0) + 1, this.Offset - Math.Max(lineStart, 0) + 1);
            }
        }

        public void BringCaretToView()
        {
            int line = this.textArea.GetLineIndexFromCharacterIndex(this.Offset);
            if (line >= 0)
            {
                this.textArea.ScrollToLine(line);
            }
        }
    }
}

namespace ICSharpCode.AvalonEdit
{
    using ICSharpCode.AvalonEdit.Editing;

    /// <summary>A line and column of the text view, both counted from 1.</summary>
    public struct TextViewPosition
    {
        public TextViewPosition(int line, int column)
            : this()
        {
            this.Line = line;
            this.Column = column;
        }

        public int Line { get; set; }

        public int Column { get; set; }
    }

    /// <summary>The editor: a text area in a scroll viewer.</summary>
    public class TextEditor : ContentControl
    {
        public TextEditor()
        {
            this.TextArea = new TextArea();
            this.Content = new ScrollViewer { Content = this.TextArea, HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled };
        }

        public TextArea TextArea { get; private set; }

        public TextDocument Document
        {
            get { return this.TextArea.Document; }
            set { this.TextArea.Document = value; }
        }

        public string Text
        {
            get { return this.TextArea.Document.Text; }
            set { this.TextArea.Document.Text = value; }
        }

        public int CaretOffset
        {
            get { return this.TextArea.Caret.Offset; }
            set { this.TextArea.Caret.Offset = value; }
        }

        public IHighlightingDefinition SyntaxHighlighting { get; set; }
    }
}
