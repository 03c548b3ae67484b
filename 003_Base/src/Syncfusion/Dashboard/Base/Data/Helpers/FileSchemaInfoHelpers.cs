using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.XlsIO;

namespace Syncfusion.Dashboard.Base.Data.Helpers
{
    /// <summary>
    /// Reads the table of a CSV (or text) file: its columns from the header row, each typed as all
    /// its values read (whole number, number, date, else text).
    /// </summary>
    public class CsvSchemaInfoHelper
    {
        private readonly string filePath;

        public CsvSchemaInfoHelper(string filePath)
        {
            this.filePath = filePath;
            this.SeparatorSymbol = ',';
        }

        public char SeparatorSymbol { get; set; }

        public List<SchemaInfo> GetTableColumnInfo()
        {
            var separator = this.SeparatorSymbol == '\0' ? ',' : this.SeparatorSymbol;
            return new List<SchemaInfo> { Table(Path.GetFileNameWithoutExtension(this.filePath), File.ReadAllText(this.filePath), separator) };
        }

        /// <summary>Reads the table of CSV text that a web data source returned.</summary>
        public static List<SchemaInfo> GetTableColumnInfoForWebInterface(string data, string tableName)
        {
            return new List<SchemaInfo> { Table(tableName, data, ',') };
        }

        /// <summary>Types each column of the rows (a header row first) as all its values read.</summary>
        internal static DataTable Typed(IList<string[]> rows)
        {
            var table = new DataTable { Locale = CultureInfo.InvariantCulture };
            if (rows.Count == 0)
            {
                return table;
            }

            for (int i = 0; i < rows[0].Length; i++)
            {
                var values = rows.Skip(1).Select(r => i < r.Length ? r[i] : string.Empty).Where(v => v.Length > 0).ToList();
                long integer;
                double real;
                DateTime date;
                var type = values.Count == 0 ? typeof(string)
                    : values.All(v => long.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out integer)) ? typeof(long)
                    : values.All(v => double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out real)) ? typeof(double)
                    : values.All(v => DateTime.TryParse(v, CultureInfo.InvariantCulture, DateTimeStyles.None, out date)) ? typeof(DateTime) : typeof(string);
                table.Columns.Add(rows[0][i], type);
            }

            return table;
        }

        private static SchemaInfo Table(string name, string text, char separator)
        {
            var rows = CsvReader.Parse(text, separator).Where(r => r.Length > 1 || (r.Length == 1 && r[0].Length > 0)).ToList();
            return SchemaNodes.Table(name, Typed(rows));
        }
    }

    /// <summary>
    /// Reads the tables of a Primavera XER export: each %T line starts a table, its %F line names
    /// the columns and its %R lines hold the rows (fields separated by tabs).
    /// </summary>
    public class XERSchemaInfoHelper
    {
        private readonly string filePath;

        public XERSchemaInfoHelper(string filePath)
        {
            this.filePath = filePath;
        }

        public List<SchemaInfo> GetXERTableColumnInfo()
        {
            var tables = new List<SchemaInfo>();
            string name = null;
            List<string[]> rows = null;
            foreach (var line in File.ReadLines(this.filePath).Concat(new[] { "%T" }))
            {
                var fields = line.TrimEnd('\r').Split('\t');
                if (fields[0] == "%T" || fields[0] == "%E")
                {
                    if (name != null && rows.Count > 0)
                    {
                        tables.Add(SchemaNodes.Table(name, CsvSchemaInfoHelper.Typed(rows)));
                    }

                    name = fields.Length > 1 ? fields[1] : null;
                    rows = new List<string[]>();
                }
                else if ((fields[0] == "%F" || fields[0] == "%R") && rows != null)
                {
                    rows.Add(fields.Skip(1).ToArray());
                }
            }

            return tables;
        }
    }

    /// <summary>
    /// Reads the tables of an Excel workbook: one a worksheet, its columns from the first row of
    /// the used range, typed as their values read. A workbook that opens only with a password
    /// asks for it through <see cref="PasswordRequired"/>.
    /// </summary>
    public class ExcelSchemaInfoHelper : IDisposable
    {
        private readonly string filePath;

        public ExcelSchemaInfoHelper(string connectionString, bool isConnectionStatusInfoEnabled)
        {
            this.filePath = SchemaNodes.FilePath(connectionString);
            this.ListOfSchema = new List<SchemaInfo>();
        }

        public event EventHandler<ExcelPasswordEventArgs> PasswordRequired;

        public string PasswordString { get; set; }

        public ExcelEngine ExcelEngine { get; private set; }

        public IWorkbook Workbook { get; private set; }

        public List<SchemaInfo> ListOfSchema { get; private set; }

        public void PopulateSchemas()
        {
            this.ExcelEngine = new ExcelEngine();
            try
            {
                this.Workbook = this.ExcelEngine.Excel.Workbooks.Open(this.filePath, ExcelParseOptions.Default, true, this.PasswordString, ExcelOpenType.Automatic);
            }
            catch (Exception) when (string.IsNullOrEmpty(this.PasswordString) && this.PasswordRequired != null)
            {
                var args = new ExcelPasswordEventArgs();
                this.PasswordRequired(this, args);
                this.PasswordString = args.NewPassword;
                this.Workbook = this.ExcelEngine.Excel.Workbooks.Open(this.filePath, ExcelParseOptions.Default, true, this.PasswordString, ExcelOpenType.Automatic);
            }

            this.ListOfSchema = new List<SchemaInfo>();
            foreach (IWorksheet sheet in this.Workbook.Worksheets)
            {
                var range = sheet.UsedRange;
                var data = range.LastRow < 1 || range.LastColumn < 1 ? new DataTable() : sheet.ExportDataTable(1, 1, range.LastRow, range.LastColumn, ExcelExportDataTableOptions.ColumnNames);
                var rows = new List<string[]> { data.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray() };
                rows.AddRange(data.Rows.Cast<DataRow>().Select(r => r.ItemArray.Select(v => Convert.ToString(v, CultureInfo.InvariantCulture)).ToArray()));
                this.ListOfSchema.Add(SchemaNodes.Table(sheet.Name, CsvSchemaInfoHelper.Typed(rows)));
            }
        }

        public void Dispose()
        {
            this.ExcelEngine?.Dispose();
        }
    }

    /// <summary>The password the user gives for an encrypted workbook.</summary>
    public class ExcelPasswordEventArgs : EventArgs
    {
        public string NewPassword { get; set; }
    }
}
