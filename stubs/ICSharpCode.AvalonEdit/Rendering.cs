// Stand-in for AvalonEdit's text view (AvalonEdit is not served on any registry). Drawing is a
// renderer's work, so this is a plain stand-in written from the designer's calls: it keeps the line
// transformers and background renderers that the designer adds, and lays out no visual lines.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media;
using System.Windows.Media.TextFormatting;

namespace ICSharpCode.AvalonEdit.Rendering
{
    /// <summary>Draws behind the text.</summary>
    public interface IBackgroundRenderer
    {
    }

    /// <summary>Changes how the elements of a visual line look.</summary>
    public interface IVisualLineTransformer
    {
    }

    /// <summary>A line of the document as laid out on screen.</summary>
    public class VisualLine
    {
        private readonly List<TextLine> textLines = new List<TextLine>();

        public ReadOnlyCollection<TextLine> TextLines
        {
            get { return this.textLines.AsReadOnly(); }
        }
    }

    /// <summary>Text-run properties of a visual line element.</summary>
    public class VisualLineElementTextRunProperties
    {
        public Brush ForegroundBrush { get; private set; }

        public Brush BackgroundBrush { get; private set; }

        public void SetForegroundBrush(Brush brush)
        {
            this.ForegroundBrush = brush;
        }

        public void SetBackgroundBrush(Brush brush)
        {
            this.BackgroundBrush = brush;
        }
    }

    /// <summary>A piece of a visual line.</summary>
    public class VisualLineElement
    {
        public VisualLineElement()
        {
            this.TextRunProperties = new VisualLineElementTextRunProperties();
        }

        public VisualLineElementTextRunProperties TextRunProperties { get; private set; }
    }

    /// <summary>A transformer that colours parts of document lines.</summary>
    public abstract class DocumentColorizingTransformer : IVisualLineTransformer
    {
        protected abstract void ColorizeLine(ICSharpCode.AvalonEdit.Document.DocumentLine line);

        /// <summary>Applies action to the elements between the two document offsets.</summary>
        protected void ChangeLinePart(int startOffset, int endOffset, Action<VisualLineElement> action)
        {
        }
    }

    /// <summary>The view of an editor's text.</summary>
    public class TextView
    {
        private readonly List<VisualLine> visualLines = new List<VisualLine>();

        public TextView()
        {
            this.LineTransformers = new ObservableCollection<IVisualLineTransformer>();
            this.BackgroundRenderers = new ObservableCollection<IBackgroundRenderer>();
        }

        public IList<IVisualLineTransformer> LineTransformers { get; private set; }

        public IList<IBackgroundRenderer> BackgroundRenderers { get; private set; }

        /// <summary>The lines laid out on screen: none, since this stand-in draws nothing.</summary>
        public ReadOnlyCollection<VisualLine> VisualLines
        {
            get { return this.visualLines.AsReadOnly(); }
        }
    }
}

namespace ICSharpCode.AvalonEdit.Document
{
    /// <summary>A line of the document.</summary>
    public sealed class DocumentLine : ISegment
    {
        public DocumentLine(int lineNumber, int offset, int length)
        {
            this.LineNumber = lineNumber;
            this.Offset = offset;
            this.Length = length;
        }

        public int LineNumber { get; private set; }

        public int Offset { get; private set; }

        public int Length { get; private set; }

        public int EndOffset
        {
            get { return this.Offset + this.Length; }
        }
    }
}
