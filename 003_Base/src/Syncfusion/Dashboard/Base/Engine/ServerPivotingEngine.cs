using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using Syncfusion.Dashboard.Base.Data;

namespace Syncfusion.Dashboard.Base.Engine
{
    /// <summary>
    /// The rows and columns a pivot cell spans.
    /// </summary>
    public class CoveredCellRange
    {
        public CoveredCellRange(int top, int left, int bottom, int right)
        {
            this.Top = top;
            this.Left = left;
            this.Bottom = bottom;
            this.Right = right;
        }

        public int Top { get; private set; }

        public int Left { get; private set; }

        public int Bottom { get; private set; }

        public int Right { get; private set; }
    }

    /// <summary>
    /// One cell of a pivot table.
    /// </summary>
    public class PivotCellInfo
    {
        public PivotCellTypes CellType { get; set; }

        public string FormattedText { get; set; }

        public object DisplayValue { get; set; }

        public object Value { get; set; }

        public string RowHeader { get; set; }

        public string ColumnHeader { get; set; }

        public string UniqueText { get; set; }

        public string Tag { get; set; }

        public CoveredCellRange CellRange { get; set; }
    }

    /// <summary>
    /// The cells of a pivot table, row by row.
    /// </summary>
    public class PivotCellInfoCollection : List<List<PivotCellInfo>>
    {
        public PivotCellInfo this[int row, int column]
        {
            get { return row < this.Count && column < this[row].Count ? this[row][column] : null; }
        }
    }

    /// <summary>
    /// Pivots the rows of a table: one row per combination of the row fields, one column per
    /// combination of the column fields and measure, each cell the measure summarised over the
    /// rows of that combination, with a grand total row and grand total columns. Like the pivot
    /// engine its readers were written for, the table ends in one empty row and each row in one
    /// empty cell, after the grand totals.
    /// </summary>
    public class ServerPivotingEngine
    {
        private List<int> rowOrder;

        private int headerRowCount;

        public ServerPivotingEngine()
        {
            this.Rows = new List<SchemaInfo>();
            this.Columns = new List<SchemaInfo>();
            this.Measures = new List<SchemaInfo>();
        }

        public DataTable ItemsSource { get; set; }

        public List<SchemaInfo> Rows { get; private set; }

        public List<SchemaInfo> Columns { get; private set; }

        public List<SchemaInfo> Measures { get; private set; }

        public bool ShowSingleCalculationHeader { get; set; }

        public bool IsFromDesigner { get; set; }

        public PivotCellInfoCollection PivotValues { get; private set; }

        /// <summary>
        /// Gets or sets where totals come from, when <see cref="ItemsSource"/> holds rows already summarised by the row
        /// and column fields: given the fields a total is grouped by (none for the grand total), the source's rows
        /// summarised by them. Each cell is then the value of its one row, as a count, average or distinct count of
        /// summarised rows is not that of the rows they summarise.
        /// </summary>
        public Func<List<SchemaInfo>, DataTable> Totals { get; set; }

        /// <summary>Gets the properties of the source rows, one per column of the table.</summary>
        public PropertyDescriptorCollection ItemProperties
        {
            get { return this.ItemsSource == null ? null : ((ITypedList)this.ItemsSource.DefaultView).GetItemProperties(null); }
        }

        /// <summary>Gets the cell at the row and column, in the order the last value sort left the rows.</summary>
        public PivotCellInfo this[int row, int column]
        {
            get
            {
                if (this.PivotValues == null || row < 0 || row >= this.PivotValues.Count)
                {
                    return null;
                }

                var actualRow = this.rowOrder != null && row < this.rowOrder.Count ? this.rowOrder[row] : row;
                return this.PivotValues[actualRow, column];
            }
        }

        /// <summary>Builds <see cref="PivotValues"/> from the source rows.</summary>
        public void Populate()
        {
            this.rowOrder = null;
            var table = this.ItemsSource;
            var values = new PivotCellInfoCollection();
            if (table == null)
            {
                this.PivotValues = values;
                return;
            }

            var rows = table.Rows.Cast<DataRow>().ToList();
            var rowFields = this.Rows.Where(f => table.Columns.Contains(f.UniqueColumnName)).ToList();
            var columnFields = this.Columns.Where(f => table.Columns.Contains(f.UniqueColumnName)).ToList();
            var measures = this.Measures.Where(f => table.Columns.Contains(f.UniqueColumnName)).ToList();
            var rowKeys = Keys(rows, rowFields);
            var columnKeys = Keys(rows, columnFields);
            var measureHeader = columnFields.Count > 0 && (measures.Count > 1 || this.ShowSingleCalculationHeader);
            this.headerRowCount = Math.Max(1, columnFields.Count) + (measureHeader ? 1 : 0);
            var rowHeaderCount = Math.Max(1, rowFields.Count);
            var measureCount = Math.Max(1, measures.Count);

            // Without column fields the measures' own columns are already their grand totals.
            var totalMeasures = columnFields.Count > 0 ? measures.DefaultIfEmpty().ToList() : new List<SchemaInfo>();

            // Header rows: one per column field, then the measure captions.
            for (int level = 0; level < this.headerRowCount; level++)
            {
                var line = new List<PivotCellInfo>();
                for (int i = 0; i < rowHeaderCount; i++)
                {
                    var caption = level == this.headerRowCount - 1 && i < rowFields.Count ? rowFields[i].Caption : string.Empty;
                    line.Add(new PivotCellInfo { CellType = PivotCellTypes.ColumnHeader, FormattedText = caption, UniqueText = caption });
                }

                foreach (var key in columnKeys)
                {
                    foreach (var measure in measures.DefaultIfEmpty())
                    {
                        string text;
                        if (level < columnFields.Count)
                        {
                            text = key[level];
                        }
                        else
                        {
                            text = measure?.Caption ?? string.Empty;
                        }

                        line.Add(new PivotCellInfo { CellType = level < columnFields.Count ? PivotCellTypes.ColumnHeader : PivotCellTypes.ColumnHeader | PivotCellTypes.Calculation, FormattedText = text, UniqueText = string.Join(".", key.Take(Math.Min(level + 1, key.Length))), ColumnHeader = string.Join(".", key) });
                    }
                }

                foreach (var measure in totalMeasures)
                {
                    var text = level == 0 ? "Grand Total" : level == this.headerRowCount - 1 && measureHeader ? measure?.Caption ?? string.Empty : string.Empty;
                    line.Add(new PivotCellInfo { CellType = PivotCellTypes.ColumnHeader | PivotCellTypes.GrandTotal, FormattedText = text, UniqueText = text });
                }

                values.Add(line);
            }

            Func<List<SchemaInfo>, List<DataRow>> totals = fields => this.Totals == null ? rows : this.Totals(fields).Rows.Cast<DataRow>().ToList();
            // The totals by the row fields (the grand total columns) and the grand total are read only where there are column fields.
            var columnTotals = totals(columnFields);
            List<DataRow> rowTotals = columnFields.Count > 0 ? totals(rowFields) : null, grandTotals = columnFields.Count > 0 ? totals(new List<SchemaInfo>()) : null;

            // Body rows, then the grand total row.
            foreach (var key in rowKeys.Concat(new[] { (string[])null }))
            {
                var grand = key == null;
                var group = grand ? columnTotals : rows.Where(r => Matches(r, rowFields, key)).ToList();
                var line = new List<PivotCellInfo>();
                for (int i = 0; i < rowHeaderCount; i++)
                {
                    var text = grand ? (i == 0 ? "Grand Total" : string.Empty) : (i < key.Length ? key[i] : string.Empty);
                    line.Add(new PivotCellInfo
                    {
                        CellType = grand ? PivotCellTypes.RowHeader | PivotCellTypes.GrandTotal : PivotCellTypes.RowHeader,
                        FormattedText = text,
                        UniqueText = grand ? text : string.Join(".", key.Take(i + 1)),
                        RowHeader = grand ? text : string.Join(".", key)
                    });
                }

                foreach (var columnKey in columnKeys)
                {
                    var cellRows = group.Where(r => Matches(r, columnFields, columnKey)).ToList();
                    foreach (var measure in measures)
                    {
                        line.Add(this.ValueCell(cellRows, measure, grand ? PivotCellTypes.Value | PivotCellTypes.GrandTotal : PivotCellTypes.Value, key, columnKey));
                    }
                }

                foreach (var measure in totalMeasures.Where(measure => measure != null))
                {
                    line.Add(this.ValueCell(grand ? grandTotals : rowTotals.Where(r => Matches(r, rowFields, key)).ToList(), measure, PivotCellTypes.Value | PivotCellTypes.GrandTotal, key, null));
                }

                values.Add(line);
            }

            values.ForEach(line => line.Add(new PivotCellInfo()));
            values.Add(values[0].Select(cell => new PivotCellInfo()).ToList());
            this.PivotValues = values;
        }

        /// <summary>
        /// Orders the body rows (from <paramref name="firstRow"/>, or the first row after the
        /// headers, up to the grand total row and the empty row after it) by the value in the column.
        /// </summary>
        public void SortByCalculation(int columnIndex, bool ignoreCase, SortDirection direction, int firstRow)
        {
            if (this.PivotValues == null)
            {
                return;
            }

            var start = Math.Max(this.headerRowCount, firstRow);
            var last = this.PivotValues.Count - 2;
            var body = Enumerable.Range(start, Math.Max(0, last - start)).ToList();
            Func<int, double> value = row =>
            {
                var cell = this.PivotValues[row, columnIndex];
                double number;
                return cell != null && cell.Value != null && double.TryParse(Convert.ToString(cell.Value, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out number) ? number : double.MinValue;
            };
            var sorted = direction == SortDirection.Descending ? body.OrderByDescending(value).ToList() : body.OrderBy(value).ToList();
            this.rowOrder = Enumerable.Range(0, start).Concat(sorted).Concat(Enumerable.Range(last, this.PivotValues.Count - last)).ToList();
        }

        private PivotCellInfo ValueCell(List<DataRow> rows, SchemaInfo measure, PivotCellTypes type, string[] rowKey, string[] columnKey)
        {
            var values = rows.Select(r => r[measure.UniqueColumnName]).Where(v => v != DBNull.Value && v != null).ToList();
            var value = values.Count == 0 ? null : this.Totals != null ? Convert.ToDouble(values[0], CultureInfo.InvariantCulture) : SummaryEngine.Summarise(measure.SummaryType, values);
            return new PivotCellInfo
            {
                CellType = type,
                Value = value,
                FormattedText = value.HasValue ? FormattingEngine.GetFormattedText(value.Value, measure) : string.Empty,
                RowHeader = rowKey == null ? "Grand Total" : string.Join(".", rowKey),
                ColumnHeader = columnKey == null ? "Grand Total" : string.Join(".", columnKey),
                UniqueText = measure.UniqueColumnName,
                Tag = measure.UniqueColumnName
            };
        }

        private static List<string[]> Keys(List<DataRow> rows, List<SchemaInfo> fields)
        {
            if (fields.Count == 0)
            {
                return new List<string[]> { new string[0] };
            }

            IEnumerable<string[]> keys = rows.Select(r => fields.Select(f => Text(r[f.UniqueColumnName])).ToArray())
                .GroupBy(k => string.Join("\u0001", k)).Select(g => g.First());
            IOrderedEnumerable<string[]> ordered = null;
            for (int i = 0; i < fields.Count; i++)
            {
                var index = i;
                var descending = fields[i].SortDirection == SortDirection.Descending;
                Func<string[], string> selector = k => k[index];
                var comparer = StringComparer.Create(CultureInfo.CurrentCulture, true);
                ordered = ordered == null
                    ? (descending ? keys.OrderByDescending(selector, comparer) : keys.OrderBy(selector, comparer))
                    : (descending ? ordered.ThenByDescending(selector, comparer) : ordered.ThenBy(selector, comparer));
            }

            return ordered.ToList();
        }

        private static bool Matches(DataRow row, List<SchemaInfo> fields, string[] key)
        {
            for (int i = 0; i < fields.Count; i++)
            {
                if (Text(row[fields[i].UniqueColumnName]) != key[i])
                {
                    return false;
                }
            }

            return true;
        }

        private static string Text(object value)
        {
            return value == null || value == DBNull.Value ? "(Null)" : Convert.ToString(value, CultureInfo.CurrentCulture);
        }
    }

    /// <summary>
    /// A user as the user service lists them.
    /// </summary>
    public class UserDetailResponse
    {
        public string UserName { get; set; }

        public string Email { get; set; }

        public string DisplayName { get; set; }
    }
}
