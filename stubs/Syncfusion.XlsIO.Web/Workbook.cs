// Stand-in for the maker's Excel writer (Syncfusion.XlsIO): the members part 018 calls, handing
// on to ClosedXML, which writes the .xlsx file.
using System.Collections.Generic;
using System.Linq;
using ClosedXML.Excel;

namespace Syncfusion.XlsIO
{
    public enum ExcelVAlign { VAlignTop, VAlignCenter, VAlignBottom }
    public enum ExcelHAlign { HAlignGeneral, HAlignLeft, HAlignCenter, HAlignRight }
    public enum ExcelKnownColors { Black, Blue, Red, White }

    public interface IWorkbook
    {
        IWorksheets Worksheets { get; }
        void SaveAs(string fileName);
    }

    public interface IWorksheets
    {
        IWorksheet this[int index] { get; }
    }

    public interface IWorksheet
    {
        IRanges Range { get; }
        void InsertRow(int rowIndex, int rowCount);
    }

    public interface IRanges
    {
        IRange this[int row, int column] { get; }
        IRange this[string address] { get; }
    }

    public interface IRange
    {
        string Text { get; set; }
        string AddressLocal { get; }
        ExcelVAlign VerticalAlignment { get; set; }
        ExcelHAlign HorizontalAlignment { get; set; }
        IStyle CellStyle { get; }
    }

    public interface IStyle
    {
        IFont Font { get; }
    }

    public interface IFont
    {
        string FontName { get; set; }
        bool Bold { get; set; }
        ExcelKnownColors Color { get; set; }
        double Size { get; set; }
    }

    /// <summary>A workbook of one or more worksheets, kept in a ClosedXML workbook.</summary>
    public class Workbook : IWorkbook, IWorksheets
    {
        private readonly XLWorkbook workbook = new XLWorkbook();

        public Workbook(int sheetCount = 1)
        {
            for (int i = 1; i <= sheetCount; i++)
                workbook.AddWorksheet("Sheet" + i);
        }

        public IWorksheets Worksheets { get { return this; } }

        public IWorksheet this[int index] { get { return new Worksheet(workbook.Worksheet(index + 1)); } }

        public void SaveAs(string fileName)
        {
            workbook.SaveAs(fileName);
        }

        private class Worksheet : IWorksheet, IRanges
        {
            private readonly IXLWorksheet sheet;

            public Worksheet(IXLWorksheet sheet)
            {
                this.sheet = sheet;
            }

            public IRanges Range { get { return this; } }
            public IRange this[int row, int column] { get { return new Range(sheet.Cell(row, column)); } }
            public IRange this[string address] { get { return new Range(sheet.Cell(address)); } }

            public void InsertRow(int rowIndex, int rowCount)
            {
                sheet.Row(rowIndex).InsertRowsAbove(rowCount);
            }
        }

        private class Range : IRange, IStyle, IFont
        {
            private readonly IXLCell cell;

            public Range(IXLCell cell)
            {
                this.cell = cell;
            }

            public string Text { get { return cell.GetString(); } set { cell.Value = value; } }
            public string AddressLocal { get { return cell.Address.ToString(); } }

            public ExcelVAlign VerticalAlignment
            {
                get { return cell.Style.Alignment.Vertical == XLAlignmentVerticalValues.Center ? ExcelVAlign.VAlignCenter : cell.Style.Alignment.Vertical == XLAlignmentVerticalValues.Top ? ExcelVAlign.VAlignTop : ExcelVAlign.VAlignBottom; }
                set { cell.Style.Alignment.Vertical = value == ExcelVAlign.VAlignCenter ? XLAlignmentVerticalValues.Center : value == ExcelVAlign.VAlignTop ? XLAlignmentVerticalValues.Top : XLAlignmentVerticalValues.Bottom; }
            }

            public ExcelHAlign HorizontalAlignment
            {
                get { return (ExcelHAlign)new[] { XLAlignmentHorizontalValues.General, XLAlignmentHorizontalValues.Left, XLAlignmentHorizontalValues.Center, XLAlignmentHorizontalValues.Right }.ToList().IndexOf(cell.Style.Alignment.Horizontal); }
                set { cell.Style.Alignment.Horizontal = new[] { XLAlignmentHorizontalValues.General, XLAlignmentHorizontalValues.Left, XLAlignmentHorizontalValues.Center, XLAlignmentHorizontalValues.Right }[(int)value]; }
            }

            public IStyle CellStyle { get { return this; } }
            public IFont Font { get { return this; } }
            public string FontName { get { return cell.Style.Font.FontName; } set { cell.Style.Font.FontName = value; } }
            public bool Bold { get { return cell.Style.Font.Bold; } set { cell.Style.Font.Bold = value; } }
            public double Size { get { return cell.Style.Font.FontSize; } set { cell.Style.Font.FontSize = value; } }
            private static readonly Dictionary<ExcelKnownColors, XLColor> colors = new Dictionary<ExcelKnownColors, XLColor>
            {
                { ExcelKnownColors.Black, XLColor.Black }, { ExcelKnownColors.Blue, XLColor.Blue }, { ExcelKnownColors.Red, XLColor.Red }, { ExcelKnownColors.White, XLColor.White }
            };
            public ExcelKnownColors Color
            {
                // Only these four colors are mapped, so a font color not among them reads back as
                // Black, where XlsIO reports the cell's own font color.
                get { return colors.FirstOrDefault(c => c.Value == cell.Style.Font.FontColor).Key; }
                set { cell.Style.Font.FontColor = colors[value]; }
            }
        }
    }
}
