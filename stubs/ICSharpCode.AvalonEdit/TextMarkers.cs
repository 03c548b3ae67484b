// Stand-in for the text-marker service that goes with AvalonEdit (SharpDevelop's add-in; not served on
// any registry), in the form the designer calls it. Written from those calls: it keeps the markers
// created over document ranges and removes those a predicate picks. Drawing them is a renderer's
// work, left out.
using System;
using System.Collections.Generic;
using System.Windows.Media;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Rendering;
using ICSharpCode.SharpDevelop.Editor;

namespace ICSharpCode.SharpDevelop.Editor
{
    /// <summary>How a marker is drawn.</summary>
    [Flags]
    public enum TextMarkerTypes
    {
        None = 0x0000,
        SquigglyUnderline = 0x001,
        NormalUnderline = 0x002,
        DottedUnderline = 0x004
    }

    /// <summary>Creates and removes the markers of a document.</summary>
    public interface ITextMarkerService
    {
        IEnumerable<ICSharpCode.AvalonEdit.AddIn.TextMarker> TextMarkers { get; }

        ICSharpCode.AvalonEdit.AddIn.TextMarker Create(int startOffset, int length);

        void RemoveAll(Predicate<ICSharpCode.AvalonEdit.AddIn.TextMarker> predicate);
    }
}

namespace ICSharpCode.AvalonEdit.AddIn
{
    /// <summary>A marker over a range of the document.</summary>
    public sealed class TextMarker : ISegment
    {
        internal TextMarker(int startOffset, int length)
        {
            this.Offset = startOffset;
            this.Length = length;
            this.MarkerColor = Colors.Red;
        }

        public int Offset { get; private set; }

        public int Length { get; private set; }

        public int EndOffset
        {
            get { return this.Offset + this.Length; }
        }

        public TextMarkerTypes MarkerTypes { get; set; }

        public Color MarkerColor { get; set; }
    }

    /// <summary>The markers of one document.</summary>
    public sealed class TextMarkerService : ITextMarkerService, IBackgroundRenderer, IVisualLineTransformer
    {
        private readonly TextDocument document;

        private readonly List<TextMarker> markers = new List<TextMarker>();

        public TextMarkerService(TextDocument document)
        {
            if (document == null)
            {
                throw new ArgumentNullException("document");
            }

            this.document = document;
        }

        public IEnumerable<TextMarker> TextMarkers
        {
            get { return this.markers; }
        }

        public TextMarker Create(int startOffset, int length)
        {
            if (startOffset < 0 || length < 0 || startOffset + length > this.document.TextLength)
            {
                throw new ArgumentOutOfRangeException("startOffset", "The marker lies outside the document.");
            }

            TextMarker marker = new TextMarker(startOffset, length);
            this.markers.Add(marker);
            return marker;
        }

        public void RemoveAll(Predicate<TextMarker> predicate)
        {
            this.markers.RemoveAll(predicate);
        }
    }
}
