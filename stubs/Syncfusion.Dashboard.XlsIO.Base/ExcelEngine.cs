// Stand-in for the maker's Excel engine (ExcelEngine, IApplication, IWorkbook, IWorksheet, IRange),
// which cannot be had: the members the designer calls, handing on to ClosedXML, which reads and
// writes .xlsx workbooks. ClosedXML writes no Excel 97-2003 (.xls) file and opens no encrypted
// workbook: those calls fail with NotSupportedException, which the designer's callers report.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using ClosedXML.Excel;

namespace Syncfusion.XlsIO
{
    /// <summary>The file format of a workbook.</summary>
    public enum ExcelVersion
    {
        Excel97to2003,
        Excel2007,
        Excel2010,
        Excel2013,
        Excel2016
    }

    /// <summary>How much of a file is parsed on opening.</summary>
    public enum ExcelParseOptions
    {
        Default,
        ParseExcelStructureOnly,
        SkipStyles,
        DoNotParseCharts
    }

    /// <summary>The kind of file to open.</summary>
    public enum ExcelOpenType
    {
        Automatic,
        CSV,
        BIFF,
        SpreadsheetML,
        SpreadsheetML2007,
        SpreadsheetML2010
    }

    /// <summary>Whether a worksheet is shown.</summary>
    public enum WorksheetVisibility
    {
        Visible,
        Hidden,
        StrongHidden
    }

    /// <summary>The engine: holds the application that opens and creates workbooks.</summary>
    public sealed class ExcelEngine : IDisposable
    {
        private readonly ExcelApplication application = new ExcelApplication();

        public IApplication Excel
        {
            get { return this.application; }
        }

        public void Dispose()
        {
            this.application.CloseAll();
        }
    }

    public interface IApplication
    {
        IWorkbooks Workbooks { get; }
    }

    public interface IWorkbooks
    {
        IWorkbook Create(int sheetsQuantity);

        IWorkbook Open(string fileName);

        IWorkbook Open(string fileName, ExcelParseOptions options, bool isReadOnly, string password, ExcelOpenType openType);
    }

    public interface IWorkbook
    {
        IWorksheets Worksheets { get; }

        ExcelVersion Version { get; set; }

        void SaveAs(Stream stream);

        void Close();
    }

    public interface IWorksheets : IEnumerable
    {
        int Count { get; }

        IWorksheet this[int index] { get; }
    }

    public interface IWorksheet
    {
        string Name { get; set; }

        WorksheetVisibility Visibility { get; }

        IRange UsedRange { get; }

        bool UsedRangeIncludesFormatting { get; set; }

        IRange[] Columns { get; }

        int ImportDataTable(DataTable dataTable, bool isFieldNameShown, int firstRow, int firstColumn);

        int ImportDataTable(DataTable dataTable, bool isFieldNameShown, int firstRow, int firstColumn, bool preserveTypes);

        DataTable ExportDataTable(int firstRow, int firstColumn, int maxRows, int maxColumns, ExcelExportDataTableOptions options);
    }

    public interface IFont
    {
        double Size { get; set; }

        string FontName { get; set; }
    }

    public interface IStyle
    {
        IFont Font { get; }
    }

    public interface IRange
    {
        int LastRow { get; }

        int LastColumn { get; }

        string DisplayText { get; }

        double Number { get; set; }

        /// <summary>The number format of the range's cells, such as "0.00".</summary>
        string NumberFormat { get; set; }

        IStyle CellStyle { get; }
    }

    internal sealed class ExcelApplication : IApplication, IWorkbooks
    {
        private readonly List<Workbook> workbooks = new List<Workbook>();

        public IWorkbooks Workbooks
        {
            get { return this; }
        }

        public IWorkbook Create(int sheetsQuantity)
        {
            XLWorkbook book = new XLWorkbook();
            for (int i = 1; i <= sheetsQuantity; i++)
            {
                book.AddWorksheet("Sheet" + i);
            }

            return this.Add(new Workbook(book, ExcelVersion.Excel2013));
        }

        public IWorkbook Open(string fileName)
        {
            return this.Open(fileName, ExcelParseOptions.Default, false, null, ExcelOpenType.Automatic);
        }

        /// <summary>
        /// Only the password and the file extension are looked at. The parse options, the read-only
        /// flag and the open type are ignored, so a file opened as ExcelOpenType.CSV is still read
        /// as an .xlsx package, where the library's engine reads it as CSV text.
        /// </summary>
        public IWorkbook Open(string fileName, ExcelParseOptions options, bool isReadOnly, string password, ExcelOpenType openType)
        {
            // Any non-empty password is refused, even for a workbook that is not encrypted; the
            // library's engine uses the password to open encrypted files.
            if (!string.IsNullOrEmpty(password))
            {
                throw new NotSupportedException("Encrypted workbooks cannot be opened.");
            }

            string extension = Path.GetExtension(fileName) ?? string.Empty;
            // The test goes by extension alone, so an Excel 97-2003 file with another extension
            // reaches ClosedXML. The library's engine reads .xls workbooks.
            if (extension.Equals(".xls", StringComparison.OrdinalIgnoreCase))
            {
                throw new NotSupportedException("Excel 97-2003 (.xls) workbooks cannot be opened; save the file as .xlsx.");
            }

            using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                return this.Add(new Workbook(new XLWorkbook(stream), ExcelVersion.Excel2013));
            }
        }

        internal void CloseAll()
        {
            foreach (Workbook book in this.workbooks.ToList())
            {
                book.Close();
            }

            this.workbooks.Clear();
        }

        private Workbook Add(Workbook book)
        {
            this.workbooks.Add(book);
            return book;
        }
    }

    internal sealed class Workbook : IWorkbook, IWorksheets
    {
        private readonly XLWorkbook book;

        public Workbook(XLWorkbook book, ExcelVersion version)
        {
            this.book = book;
            this.Version = version;
        }

        public IWorksheets Worksheets
        {
            get { return this; }
        }

        public ExcelVersion Version { get; set; }

        public int Count
        {
            get { return this.book.Worksheets.Count; }
        }

        public IWorksheet this[int index]
        {
            // Each lookup wraps the sheet in a new Worksheet whose UsedRangeIncludesFormatting
            // starts as true. A value set through one returned worksheet is therefore lost on the
            // next lookup, unlike the library's worksheet objects, which keep it.
            get { return new Worksheet(this.book.Worksheet(index + 1)); }
        }

        public IEnumerator GetEnumerator()
        {
            return this.book.Worksheets.Select(sheet => new Worksheet(sheet)).GetEnumerator();
        }

        public void SaveAs(Stream stream)
        {
            if (this.Version == ExcelVersion.Excel97to2003)
            {
                throw new NotSupportedException("Excel 97-2003 (.xls) files cannot be written; choose .xlsx.");
            }

            this.book.SaveAs(stream);
        }

        public void Close()
        {
            this.book.Dispose();
        }
    }

    internal sealed class Worksheet : IWorksheet
    {
        private readonly IXLWorksheet sheet;

        public Worksheet(IXLWorksheet sheet)
        {
            this.sheet = sheet;
            this.UsedRangeIncludesFormatting = true;
        }

        public string Name
        {
            get { return this.sheet.Name; }
            set { this.sheet.Name = value; }
        }

        public WorksheetVisibility Visibility
        {
            get
            {
                switch (this.sheet.Visibility)
                {
                    case XLWorksheetVisibility.Hidden:
                        return WorksheetVisibility.Hidden;
                    case XLWorksheetVisibility.VeryHidden:
                        return WorksheetVisibility.StrongHidden;
                    default:
                        return WorksheetVisibility.Visible;
                }
            }
        }

        public bool UsedRangeIncludesFormatting { get; set; }

        public IRange UsedRange
        {
            get
            {
                IXLRange used = this.sheet.RangeUsed(this.UsedRangeIncludesFormatting ? XLCellsUsedOptions.All : XLCellsUsedOptions.Contents);
                return new Range(used ?? this.sheet.Range(1, 1, 1, 1));
            }
        }

        /// <summary>Each column of the used range, from row 1 to the last used row.</summary>
        public IRange[] Columns
        {
            get
            {
                IRange used = this.UsedRange;
                return Enumerable.Range(1, used.LastColumn)
                    .Select(column => (IRange)new Range(this.sheet.Range(1, column, Math.Max(1, used.LastRow), column)))
                    .ToArray();
            }
        }

        public int ImportDataTable(DataTable dataTable, bool isFieldNameShown, int firstRow, int firstColumn)
        {
            return this.ImportDataTable(dataTable, isFieldNameShown, firstRow, firstColumn, false);
        }

        /// <summary>Writes the table from the given cell, the column names first when asked; returns the rows written.</summary>
        public int ImportDataTable(DataTable dataTable, bool isFieldNameShown, int firstRow, int firstColumn, bool preserveTypes)
        {
            int row = firstRow;
            if (isFieldNameShown)
            {
                for (int c = 0; c < dataTable.Columns.Count; c++)
                {
                    this.sheet.Cell(row, firstColumn + c).Value = dataTable.Columns[c].ColumnName;
                }

                row++;
            }

            foreach (DataRow dataRow in dataTable.Rows)
            {
                for (int c = 0; c < dataTable.Columns.Count; c++)
                {
                    object value = dataRow[c];
                    IXLCell cell = this.sheet.Cell(row, firstColumn + c);
                    if (value == null || value == DBNull.Value)
                    {
                        cell.Value = Blank.Value;
                    }
                    else if (preserveTypes || value is string)
                    {
                        cell.Value = value is byte[] ? BitConverter.ToString((byte[])value) : XLCellValue.FromObject(value);
                    }
                    else
                    {
                        cell.Value = XLCellValue.FromObject(value, System.Globalization.CultureInfo.CurrentCulture);
                    }
                }

                row++;
            }

            return dataTable.Rows.Count;
        }

        /// <summary>Reads maxRows rows and maxColumns columns from the given cell into a table.</summary>
        public DataTable ExportDataTable(int firstRow, int firstColumn, int maxRows, int maxColumns, ExcelExportDataTableOptions options)
        {
            DataTable table = new DataTable(this.sheet.Name);
            bool columnNames = (options & ExcelExportDataTableOptions.ColumnNames) != 0;
            bool detectTypes = (options & ExcelExportDataTableOptions.DetectColumnTypes) != 0;
            int dataRow = columnNames ? firstRow + 1 : firstRow;
            int lastRow = firstRow + maxRows - 1;
            for (int c = 0; c < maxColumns; c++)
            {
                IXLCell header = this.sheet.Cell(firstRow, firstColumn + c);
                string name = columnNames ? header.GetFormattedString() : "Column" + (c + 1);
                if (string.IsNullOrEmpty(name) || table.Columns.Contains(name))
                {
                    name = "Column" + (c + 1);
                }

                Type type = typeof(string);
                if (detectTypes && dataRow <= lastRow)
                {
                    XLCellValue first = this.sheet.Cell(dataRow, firstColumn + c).Value;
                    type = first.IsNumber ? typeof(double) : first.IsDateTime ? typeof(DateTime) : first.IsBoolean ? typeof(bool) : typeof(string);
                }

                table.Columns.Add(name, type);
            }

            for (int r = dataRow; r <= lastRow; r++)
            {
                DataRow newRow = table.NewRow();
                for (int c = 0; c < maxColumns; c++)
                {
                    XLCellValue value = this.sheet.Cell(r, firstColumn + c).Value;
                    Type type = table.Columns[c].DataType;
                    if (value.IsBlank)
                    {
                        newRow[c] = DBNull.Value;
                    }
                    else if (type == typeof(double) && value.IsNumber)
                    {
                        newRow[c] = value.GetNumber();
                    }
                    else if (type == typeof(DateTime) && value.IsDateTime)
                    {
                        newRow[c] = value.GetDateTime();
                    }
                    else if (type == typeof(bool) && value.IsBoolean)
                    {
                        newRow[c] = value.GetBoolean();
                    }
                    else if (type == typeof(string))
                    {
                        // A number or date keeps its value, not its format ("1,010.00", "1/5/2024"), as text its
                        // readers parse and SQLite's datetime() reads.
                        newRow[c] = value.IsNumber ? value.GetNumber().ToString("R", System.Globalization.CultureInfo.InvariantCulture)
                            : value.IsDateTime ? value.GetDateTime().ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture)
                            : this.sheet.Cell(r, firstColumn + c).GetFormattedString();
                    }
                    else
                    {
                        newRow[c] = DBNull.Value;
                    }
                }

                table.Rows.Add(newRow);
            }

            return table;
        }
    }

    internal sealed class Range : IRange, IStyle, IFont
    {
        private readonly IXLRange range;

        public Range(IXLRange range)
        {
            this.range = range;
        }

        public int LastRow
        {
            get { return this.range.RangeAddress.LastAddress.RowNumber; }
        }

        public int LastColumn
        {
            get { return this.range.RangeAddress.LastAddress.ColumnNumber; }
        }

        /// <summary>The shown text of the range's first cell.</summary>
        public string DisplayText
        {
            get { return this.range.FirstCell().GetFormattedString(); }
        }

        public double Number
        {
            get
            {
                XLCellValue value = this.range.FirstCell().Value;
                return value.IsNumber ? value.GetNumber() : double.NaN;
            }

            set
            {
                this.range.Value = value;
            }
        }

        public string NumberFormat
        {
            get { return this.range.Style.NumberFormat.Format; }
            set { this.range.Style.NumberFormat.Format = value; }
        }

        public IStyle CellStyle
        {
            get { return this; }
        }

        IFont IStyle.Font
        {
            get { return this; }
        }

        double IFont.Size
        {
            get { return this.range.Style.Font.FontSize; }
            set { this.range.Style.Font.FontSize = value; }
        }

        string IFont.FontName
        {
            get { return this.range.Style.Font.FontName; }
            set { this.range.Style.Font.FontName = value; }
        }
    }
}
