using System.Windows.Media;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Rendering;

namespace DashboardApplication.DataConnection.ViewModel
{
    /// <summary>
    /// Highlights a matching bracket pair of the calculated field expression: the characters at
    /// StartOffset and EndOffset get a background.
    /// </summary>
    public class OffsetColorizer : DocumentColorizingTransformer
    {
        public OffsetColorizer(int startOffset, int endOffset)
        {
            this.StartOffset = startOffset;
            this.EndOffset = endOffset;
        }

        public int StartOffset { get; private set; }

        public int EndOffset { get; private set; }

        protected override void ColorizeLine(DocumentLine line)
        {
            foreach (int offset in new[] { this.StartOffset, this.EndOffset })
            {
                if (offset >= line.Offset && offset < line.EndOffset)
                {
                    this.ChangeLinePart(offset, offset + 1, element => element.TextRunProperties.SetBackgroundBrush(Brushes.LightGray));
                }
            }
        }
    }
}
