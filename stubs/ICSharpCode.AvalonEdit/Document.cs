// Stand-in for AvalonEdit's document model (AvalonEdit is not served on any registry): the text of
// an editor, its segments and a service container. Written from the designer's calls.
using System;
using System.ComponentModel.Design;

namespace ICSharpCode.AvalonEdit.Document
{
    /// <summary>A range of a document.</summary>
    public interface ISegment
    {
        int Offset { get; }

        int Length { get; }

        int EndOffset { get; }
    }

    /// <summary>A range of a document, as the designer makes it: offset, length and end offset.</summary>
    public class Segment : ISegment
    {
        public Segment(int offset, int length, int endOffset)
        {
            this.Offset = offset;
            this.Length = length;
            this.EndOffset = endOffset;
        }

        public int Offset { get; private set; }

        public int Length { get; private set; }

        public int EndOffset { get; private set; }
    }

    /// <summary>The text of an editor.</summary>
    public sealed class TextDocument
    {
        private readonly ServiceContainer serviceContainer = new ServiceContainer();

        private string text = string.Empty;

        public TextDocument()
        {
            this.serviceContainer.AddService(typeof(TextDocument), this);
            this.serviceContainer.AddService(typeof(IServiceContainer), this.serviceContainer);
        }

        public event EventHandler TextChanged;

        public string Text
        {
            get
            {
                return this.text;
            }

            set
            {
                string newText = value ?? string.Empty;
                if (newText == this.text)
                {
                    return;
                }

                this.text = newText;
                EventHandler handler = this.TextChanged;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        public int TextLength
        {
            get { return this.text.Length; }
        }

        /// <summary>Services of the document; holds an IServiceContainer to add more.</summary>
        public IServiceProvider ServiceProvider
        {
            get { return this.serviceContainer; }
        }

        public void Replace(ISegment segment, string replacement)
        {
            this.Replace(segment.Offset, segment.Length, replacement);
        }

        public void Replace(int offset, int length, string replacement)
        {
            if (offset < 0 || length < 0 || offset + length > this.text.Length)
            {
                throw new ArgumentOutOfRangeException("offset", "The range lies outside the document.");
            }

            this.Text = this.text.Substring(0, offset) + (replacement ?? string.Empty) + this.text.Substring(offset + length);
        }
    }
}
