// Stand-in for the maker's Word writer (Syncfusion.DocIO.DLS): the document model part 018 calls,
// written to a .docx file by DocumentFormat.OpenXml.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Syncfusion.DocIO.DLS
{
    public enum HorizontalAlignment { Left, Center, Right, Justify }

    public class WordDocument
    {
        public WordDocument()
        {
            // A new document here already holds one section with one empty paragraph, while
            // Syncfusion's WordDocument starts with no sections until EnsureMinimal or AddSection
            // is called.
            Sections = new List<WSection> { new WSection(this) };
        }

        public List<WSection> Sections { get; private set; }
        public WSection LastSection { get { return Sections[Sections.Count - 1]; } }

        /// <summary>Writes the document as a .docx file.</summary>
        public void Save(string fileName)
        {
            // Only paragraphs and their text ranges are written, and only alignment, left indent,
            // font name, size and color carry over, so bold or italic set on the Font is lost;
            // Syncfusion's Save keeps all of the document's formatting.
            using (WordprocessingDocument package = WordprocessingDocument.Create(fileName, WordprocessingDocumentType.Document))
            {
                var body = new W.Body();
                foreach (WParagraph paragraph in Sections.SelectMany(s => s.Paragraphs))
                {
                    var properties = new W.ParagraphProperties(
                        new W.Justification { Val = paragraph.ParagraphFormat.HorizontalAlignment == HorizontalAlignment.Center ? W.JustificationValues.Center : paragraph.ParagraphFormat.HorizontalAlignment == HorizontalAlignment.Right ? W.JustificationValues.Right : paragraph.ParagraphFormat.HorizontalAlignment == HorizontalAlignment.Justify ? W.JustificationValues.Both : W.JustificationValues.Left },
                        new W.Indentation { Left = ((int)(paragraph.ParagraphFormat.LeftIndent * 20)).ToString() });
                    var p = new W.Paragraph(properties);
                    foreach (WTextRange text in paragraph.Items)
                    {
                        var run = new W.Run(new W.RunProperties(
                            new W.RunFonts { Ascii = text.CharacterFormat.Font.Name, HighAnsi = text.CharacterFormat.Font.Name },
                            new W.Color { Val = (text.CharacterFormat.TextColor.ToArgb() & 0xFFFFFF).ToString("X6") },
                            new W.FontSize { Val = ((int)(text.CharacterFormat.Font.SizeInPoints * 2)).ToString() }),
                            new W.Text(text.Text) { Space = SpaceProcessingModeValues.Preserve });
                        p.Append(run);
                    }
                    body.Append(p);
                }
                package.AddMainDocumentPart().Document = new W.Document(body);
            }
        }
    }

    public class WSection
    {
        public WSection(WordDocument document)
        {
            Body = new WTextBody();
            Body.ChildEntities.Add(new WParagraph(document));
        }

        public WTextBody Body { get; private set; }
        public List<WParagraph> Paragraphs { get { return Body.ChildEntities; } }
    }

    public class WTextBody
    {
        public List<WParagraph> ChildEntities { get; private set; } = new List<WParagraph>();
    }

    public class WParagraph
    {
        public WParagraph(WordDocument document)
        {
            Document = document;
        }

        public WordDocument Document { get; private set; }
        public WParagraphFormat ParagraphFormat { get; private set; } = new WParagraphFormat();
        public List<WTextRange> Items { get; private set; } = new List<WTextRange>();

        public WTextRange AppendText(string text)
        {
            var range = new WTextRange(this) { Text = text };
            Items.Add(range);
            return range;
        }
    }

    public class WParagraphFormat
    {
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public float LeftIndent { get; set; }
    }

    public class WTextRange
    {
        public WTextRange(WParagraph owner)
        {
            OwnerParagraph = owner;
        }

        public string Text { get; set; }
        public WParagraph OwnerParagraph { get; private set; }
        public WCharacterFormat CharacterFormat { get; private set; } = new WCharacterFormat();
    }

    public class WCharacterFormat
    {
        public Color TextColor { get; set; } = Color.Black;
        public Font Font { get; set; } = new Font("Times New Roman", 12f);
    }
}
