// Stand-in for the maker's PDF writer (Syncfusion.Pdf): the members part 018 calls, handing on to
// PdfSharpCore, which measures the text and writes the .pdf file.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using PdfSharpCore.Drawing;
using PdfSharpCore.Fonts;
using Syncfusion.Pdf.Graphics;

namespace Syncfusion.Pdf
{
    public class PdfDocument
    {
        private readonly PdfSharpCore.Pdf.PdfDocument document = new PdfSharpCore.Pdf.PdfDocument();

        public PdfDocument()
        {
            Pages = new PdfPageCollection(document);
        }

        public PdfPageCollection Pages { get; private set; }

        public void Save(string fileName)
        {
            document.Save(fileName);
        }
    }

    public class PdfPageCollection
    {
        private readonly PdfSharpCore.Pdf.PdfDocument document;
        private readonly List<PdfPage> pages = new List<PdfPage>();

        internal PdfPageCollection(PdfSharpCore.Pdf.PdfDocument document)
        {
            this.document = document;
        }

        public int Count { get { return pages.Count; } }
        public PdfPage this[int index] { get { return pages[index]; } }

        public PdfPage Add()
        {
            var page = new PdfPage(document.AddPage());
            pages.Add(page);
            return page;
        }
    }

    public class PdfPage
    {
        private readonly PdfSharpCore.Pdf.PdfPage page;
        private PdfGraphics graphics;

        internal PdfPage(PdfSharpCore.Pdf.PdfPage page)
        {
            this.page = page;
        }

        public PdfGraphics Graphics { get { return graphics ?? (graphics = new PdfGraphics(XGraphics.FromPdfPage(page))); } }

        /// <summary>
        /// Returns the whole page size, and drawing starts at the page's corner; Syncfusion's
        /// GetClientSize subtracts the page margins, and its graphics start inside them.
        /// </summary>
        public SizeF GetClientSize()
        {
            return new SizeF((float)page.Width.Point, (float)page.Height.Point);
        }
    }
}

namespace Syncfusion.Pdf.Graphics
{
    public class PdfGraphics
    {
        private readonly XGraphics graphics;

        internal PdfGraphics(XGraphics graphics)
        {
            this.graphics = graphics;
        }

        public void DrawString(string text, PdfFont font, PdfBrush brush, PointF point)
        {
            graphics.DrawString(text ?? "", font.Font, new XSolidBrush(XColor.FromArgb(brush.Color.ToArgb())), new XPoint(point.X, point.Y), XStringFormats.TopLeft);
        }
    }

    public class PdfBrush
    {
        public PdfBrush(Color color)
        {
            Color = color;
        }

        public Color Color { get; private set; }
    }

    public static class PdfBrushes
    {
        public static PdfBrush Black { get { return new PdfBrush(Color.Black); } }
        public static PdfBrush DarkBlue { get { return new PdfBrush(Color.DarkBlue); } }
    }

    public abstract class PdfFont
    {
        internal XFont Font { get; set; }

        public SizeF MeasureString(string text)
        {
            using (XGraphics measure = XGraphics.CreateMeasureContext(new XSize(2000, 2000), XGraphicsUnit.Point, XPageDirection.Downwards))
            {
                XSize size = measure.MeasureString(text ?? "", Font);
                return new SizeF((float)size.Width, (float)size.Height);
            }
        }
    }

    public class PdfTrueTypeFont : PdfFont
    {
        /// <summary>
        /// The unicode argument is ignored and only the Bold style of the font is kept, so italic
        /// or underlined text comes out regular; Syncfusion's PdfTrueTypeFont keeps the font's
        /// style.
        /// </summary>
        public PdfTrueTypeFont(Font font, bool unicode)
        {
            if (!(GlobalFontSettings.FontResolver is SystemFontResolver))
                GlobalFontSettings.FontResolver = new SystemFontResolver();
            Font = new XFont(font.Name, font.SizeInPoints, font.Bold ? XFontStyle.Bold : XFontStyle.Regular);
        }
    }

    /// <summary>Takes the font of that name from the machine's font folders, or else DejaVu Sans.</summary>
    internal class SystemFontResolver : IFontResolver
    {
        private static readonly string[] folders = { "/usr/share/fonts", Environment.GetFolderPath(Environment.SpecialFolder.Fonts) };

        public string DefaultFontName { get { return "DejaVu Sans"; } }

        public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
        {
            string name = familyName.Replace(" ", "") + (isBold ? "-Bold" : "");
            string file = Fonts().FirstOrDefault(f => Path.GetFileNameWithoutExtension(f).Equals(name, StringComparison.OrdinalIgnoreCase))
                ?? Fonts().FirstOrDefault(f => Path.GetFileNameWithoutExtension(f).Equals("DejaVuSans" + (isBold ? "-Bold" : ""), StringComparison.OrdinalIgnoreCase))
                ?? Fonts().First();
            return new FontResolverInfo(file);
        }

        public byte[] GetFont(string faceName)
        {
            return File.ReadAllBytes(faceName);
        }

        private static IEnumerable<string> Fonts()
        {
            return folders.Where(d => !string.IsNullOrEmpty(d) && Directory.Exists(d))
                .SelectMany(d => Directory.EnumerateFiles(d, "*.ttf", SearchOption.AllDirectories));
        }
    }
}
