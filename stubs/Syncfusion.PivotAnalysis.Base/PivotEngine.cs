// Stand-in for the maker's pivot engine (Syncfusion.PivotAnalysis.Base): written from the calls of
// part 018, it pivots the rows it is given by its row, column and value fields and summary types.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Syncfusion.PivotAnalysis.Base
{
    /// <summary>How a value field is summarized.</summary>
    public enum SummaryType { DoubleTotalSum, IntTotalSum, DecimalTotalSum, Count, DoubleAverage, DoubleMaximum, DoubleMinimum }

    /// <summary>Whether a value field is summarized from the rows or computed by a formula.</summary>
    public enum CalculationType { NoFormat, Formula }

    /// <summary>What a cell of the pivot table is; header and total kinds combine.</summary>
    [Flags]
    public enum PivotCellType
    {
        ValueCell = 1,
        HeaderCell = 2,
        TotalCell = 4,
        RowHeaderCell = 8,
        ColumnHeaderCell = 16,
        CalculationHeaderCell = 32,
        ExpanderCell = 64,
        TopLeftCell = 128
    }

    /// <summary>
    /// The type of a cell under the two names its readers give it. The chart and the gauge name
    /// the header cells by the table's axes: a row member is a RowHeaderCell (HeaderCell under one
    /// row field, ExpanderCell heading its group under several), a row total RowHeaderCell and
    /// TotalCell, the heading of a total column ColumnHeaderCell. The tree map, whose tiles are the
    /// row members, names them the other way round: a row member is a ColumnHeaderCell (TopLeftCell
    /// under one row field, HeaderCell heading its group), a row total ColumnHeaderCell and
    /// TotalCell, the heading of a total column RowHeaderCell. A type equals both its names.
    /// </summary>
    public struct PivotCellTypeNames
    {
        private readonly PivotCellType type, treeMapName;

        public PivotCellTypeNames(PivotCellType type, PivotCellType treeMapName)
        {
            this.type = type;
            this.treeMapName = treeMapName;
        }

        public static implicit operator PivotCellTypeNames(PivotCellType type) { return new PivotCellTypeNames(type, type); }
        public static bool operator ==(PivotCellTypeNames x, PivotCellTypeNames y) { return x.type == y.type || x.type == y.treeMapName || x.treeMapName == y.type; }
        public static bool operator !=(PivotCellTypeNames x, PivotCellTypeNames y) { return !(x == y); }
        public override bool Equals(object other) { return other is PivotCellTypeNames && this == (PivotCellTypeNames)other; }
        public override int GetHashCode() { return 0; }
    }

    /// <summary>A field placed on the rows or the columns.</summary>
    [Serializable]
    public class PivotItem
    {
        public string FieldMappingName { get; set; }
        public string FieldHeader { get; set; }
        public string FieldCaption { get; set; }
        public string TotalHeader { get; set; }
        public string Format { get; set; }
        public bool ShowSubTotal { get; set; } = true;
        public bool AllowRunTimeGroupByField { get; set; } = true;
        public bool EnableHyperlinks { get; set; }
    }

    /// <summary>A value field and how it is summarized.</summary>
    [Serializable]
    public class PivotComputationInfo
    {
        public string FieldName { get; set; }
        public string FieldHeader { get; set; }
        public string FieldCaption { get; set; }
        public string CalculationName { get; set; }
        public string Format { get; set; } = "";
        public SummaryType SummaryType { get; set; }
        public string Summary { get; set; }
        public CalculationType CalculationType { get; set; }
        public string Description { get; set; }
        public string Formula { get; set; }
        public bool AllowRunTimeGroupByField { get; set; } = true;
    }

    /// <summary>A filter on a field (DimensionName): Expression lists the values kept ("A,B"), or none.</summary>
    [Serializable]
    public class FilterExpression
    {
        public FilterExpression()
        {
        }

        /// <summary>A filter on the field of that name, shown under its header.</summary>
        public FilterExpression(string dimensionName, string dimensionHeader, string expression)
        {
            Name = dimensionName;
            DimensionName = dimensionName;
            DimensionHeader = dimensionHeader;
            Expression = expression;
        }

        public string Name { get; set; }
        public string DimensionName { get; set; }
        public string DimensionHeader { get; set; }
        public string Expression { get; set; }
    }

    /// <summary>The rows and columns a cell spans.</summary>
    public class CoveredCellRange
    {
        public int Top { get; set; }
        public int Left { get; set; }
        public int Bottom { get; set; }
        public int Right { get; set; }
    }

    /// <summary>One cell of the pivot table.</summary>
    public class PivotCellInfo
    {
        public object Value { get; set; }
        public string FormattedText { get; set; }
        public PivotCellTypeNames CellType { get; set; }
        /// <summary>The row or column member the cell belongs to.</summary>
        public string Key { get; set; }
        /// <summary>The members of the cell's row, one after another.</summary>
        public string UniqueText { get; set; }
        public CoveredCellRange CellRange { get; set; }
    }

    /// <summary>The cells of the pivot table, a list a table row.</summary>
    public class PivotCellInfos : List<List<PivotCellInfo>>
    {
    }

    /// <summary>Named kinds of cell.</summary>
    public static class CellStyleInfo
    {
        /// <summary>The heading of a value field over its column of totals.</summary>
        public const PivotCellType CalculationTopHeading = PivotCellType.ColumnHeaderCell | PivotCellType.CalculationHeaderCell;
    }

    /// <summary>
    /// Pivots DataSource (an IEnumerable of objects or a DataTable/DataView) into PivotValues, a
    /// list of table rows: first one header row a column field (and one for the value names
    /// when there is more than one, when ShowSingleCalculationHeader asks for it or when there is
    /// no column field), then a row a row member with subtotal rows when there is
    /// more than one row field, then the grand total row; in each row first one cell a row
    /// field, then the value cells, the grand total columns last.
    /// </summary>
    public class PivotEngine
    {
        private const string KeySeparator = "\u0001";

        public object DataSource { get; set; }
        public List<PivotItem> PivotRows { get; set; } = new List<PivotItem>();
        public List<PivotItem> PivotColumns { get; set; } = new List<PivotItem>();
        public List<PivotComputationInfo> PivotCalculations { get; set; } = new List<PivotComputationInfo>();
        public List<FilterExpression> Filters { get; set; } = new List<FilterExpression>();
        public bool ShowSingleCalculationHeader { get; set; }
        public PivotCellInfos PivotValues { get; private set; } = new PivotCellInfos();

        /// <summary>Computes PivotValues from DataSource.</summary>
        public void Populate()
        {
            List<object> records = Records().Where(Keep).ToList();
            int rowFields = PivotRows.Count, columnFields = PivotColumns.Count, values = PivotCalculations.Count;
            // The value names head their columns when there is more than one value, when the caller
            // asks for the heading of a single one (ShowSingleCalculationHeader), or when no column
            // field heads the table.
            int headerRows = columnFields + (values > 1 || (values == 1 && (ShowSingleCalculationHeader || columnFields == 0)) ? 1 : 0);

            List<string[]> columnKeys = records.Select(r => PivotColumns.Select(f => Text(r, f.FieldMappingName)).ToArray())
                .Distinct(new KeyComparer()).OrderBy(k => k, new KeyOrder()).ToList();
            List<string[]> rowKeys = records.Select(r => PivotRows.Select(f => Text(r, f.FieldMappingName)).ToArray())
                .Distinct(new KeyComparer()).OrderBy(k => k, new KeyOrder()).ToList();

            // Table columns: a column key and value, a subtotal of the outer column field when
            // there is more than one, and the grand total.
            var columns = new List<Line>();
            foreach (var group in columnKeys.GroupBy(k => columnFields > 1 ? k[0] : string.Join(KeySeparator, k)))
            {
                foreach (string[] key in group)
                    columns.Add(new Line { Key = key, Depth = columnFields });
                if (columnFields > 1)
                    columns.Add(new Line { Key = new[] { group.Key }, Depth = 1, Total = true });
            }
            columns.Add(new Line { Key = new string[0], Depth = 0, Total = true });

            var rows = new List<Line>();
            foreach (var group in rowKeys.GroupBy(k => rowFields > 1 ? k[0] : string.Join(KeySeparator, k)))
            {
                foreach (string[] key in group)
                    rows.Add(new Line { Key = key, Depth = rowFields });
                if (rowFields > 1)
                    rows.Add(new Line { Key = new[] { group.Key }, Depth = 1, Total = true });
            }
            rows.Add(new Line { Key = new string[0], Depth = 0, Total = true });

            PivotValues = new PivotCellInfos();

            // Header rows.
            for (int h = 0; h < headerRows; h++)
            {
                var row = new List<PivotCellInfo>();
                for (int c = 0; c < rowFields; c++)
                    row.Add(new PivotCellInfo { Value = "", CellType = PivotCellType.TopLeftCell });
                int index = rowFields;
                foreach (Line column in columns)
                {
                    for (int v = 0; v < Math.Max(values, 1); v++, index++)
                    {
                        var cell = new PivotCellInfo { Key = string.Join(KeySeparator, column.Key), UniqueText = string.Join(".", column.Key) };
                        if (h < columnFields)
                        {
                            if (column.Total && h >= column.Depth)
                            {
                                cell.Value = h == column.Depth ? (column.Depth == 0 ? "Grand Total" : column.Key[0] + " Total") : "";
                                cell.CellType = new PivotCellTypeNames(PivotCellType.ColumnHeaderCell | PivotCellType.TotalCell, PivotCellType.RowHeaderCell | PivotCellType.TotalCell);
                            }
                            else
                            {
                                cell.Value = column.Key[h];
                                cell.CellType = PivotCellType.ColumnHeaderCell | PivotCellType.HeaderCell;
                            }
                            cell.CellRange = new CoveredCellRange { Top = h, Bottom = h, Left = index - v, Right = index - v + Math.Max(values, 1) - 1 };
                        }
                        else
                        {
                            cell.Value = PivotCalculations[v].FieldHeader ?? PivotCalculations[v].FieldName;
                            cell.CellType = column.Total ? new PivotCellTypeNames(PivotCellType.ColumnHeaderCell | PivotCellType.CalculationHeaderCell, PivotCellType.RowHeaderCell | PivotCellType.CalculationHeaderCell) : PivotCellType.CalculationHeaderCell;
                        }
                        row.Add(cell);
                    }
                }
                PivotValues.Add(row);
            }

            // Value rows.
            for (int r = 0; r < rows.Count; r++)
            {
                Line line = rows[r];
                var row = new List<PivotCellInfo>();
                string rowKey = string.Join(KeySeparator, line.Key);
                for (int c = 0; c < rowFields; c++)
                {
                    var cell = new PivotCellInfo { Key = line.Key.Length > 0 ? line.Key[0] : rowKey };
                    if (line.Total)
                    {
                        cell.Value = c == 0 ? (line.Depth == 0 ? "Grand Total" : line.Key[0] + " Total") : "";
                        cell.CellType = new PivotCellTypeNames(PivotCellType.RowHeaderCell | PivotCellType.TotalCell, PivotCellType.ColumnHeaderCell | PivotCellType.TotalCell);
                    }
                    else
                    {
                        bool first = r == 0 || rows[r - 1].Total || rows[r - 1].Key[0] != line.Key[0];
                        cell.Value = c == 0 && rowFields > 1 && !first ? "" : line.Key[c];
                        cell.CellType = c == 0 && rowFields > 1 ? (first ? new PivotCellTypeNames(PivotCellType.RowHeaderCell | PivotCellType.ExpanderCell, PivotCellType.ColumnHeaderCell | PivotCellType.HeaderCell) : PivotCellType.RowHeaderCell)
                            : new PivotCellTypeNames(PivotCellType.RowHeaderCell | PivotCellType.HeaderCell, PivotCellType.ColumnHeaderCell | PivotCellType.TopLeftCell);
                    }
                    cell.CellRange = new CoveredCellRange { Top = headerRows + r, Bottom = headerRows + r + (c == 0 && rowFields > 1 && !line.Total ? GroupSize(rows, r) - 1 : 0), Left = c, Right = c };
                    row.Add(cell);
                }
                List<object> rowRecords = records.Where(rec => Matches(rec, PivotRows, line.Key)).ToList();
                foreach (Line column in columns)
                {
                    List<object> cellRecords = rowRecords.Where(rec => Matches(rec, PivotColumns, column.Key)).ToList();
                    for (int v = 0; v < Math.Max(values, 1); v++)
                    {
                        object value = values == 0 ? cellRecords.Count : Summarize(cellRecords, PivotCalculations[v]);
                        row.Add(new PivotCellInfo
                        {
                            Value = value,
                            FormattedText = values == 0 || string.IsNullOrEmpty(PivotCalculations[v].Format) ? Convert.ToString(value, CultureInfo.InvariantCulture) : string.Format("{0:" + PivotCalculations[v].Format + "}", value),
                            CellType = line.Total || column.Total ? PivotCellType.ValueCell | PivotCellType.TotalCell : PivotCellType.ValueCell,
                            Key = rowKey,
                            UniqueText = string.Join(".", line.Key.Concat(column.Key))
                        });
                    }
                }
                PivotValues.Add(row);
            }
        }

        private static int GroupSize(List<Line> rows, int start)
        {
            int size = 1;
            while (start + size < rows.Count && !rows[start + size].Total && rows[start + size].Key[0] == rows[start].Key[0])
                size++;
            return size;
        }

        private IEnumerable<object> Records()
        {
            if (DataSource == null)
                return Enumerable.Empty<object>();
            if (DataSource is IListSource)
                return ((IListSource)DataSource).GetList().Cast<object>();
            if (DataSource is IEnumerable && !(DataSource is string))
                return ((IEnumerable)DataSource).Cast<object>();
            return new[] { DataSource };
        }

        private bool Keep(object record)
        {
            foreach (FilterExpression filter in Filters)
            {
                if (string.IsNullOrEmpty(filter.Expression))
                    continue;
                string field = filter.DimensionName ?? filter.Name;
                if (!filter.Expression.Split(',').Select(s => s.Trim()).Contains(Text(record, field)))
                    return false;
            }
            return true;
        }

        private static bool Matches(object record, List<PivotItem> fields, string[] key)
        {
            for (int i = 0; i < key.Length; i++)
                if (Text(record, fields[i].FieldMappingName) != key[i])
                    return false;
            return true;
        }

        private static object Summarize(List<object> records, PivotComputationInfo info)
        {
            IEnumerable<object> raw = records.Select(r => Field(r, info.FieldName)).Where(v => v != null && v != DBNull.Value);
            switch (info.SummaryType)
            {
                case SummaryType.Count:
                    return raw.Count();
                case SummaryType.IntTotalSum:
                    return raw.Sum(v => Convert.ToInt32(v, CultureInfo.InvariantCulture));
                case SummaryType.DecimalTotalSum:
                    return raw.Sum(v => Convert.ToDecimal(v, CultureInfo.InvariantCulture));
                case SummaryType.DoubleAverage:
                    return raw.Any() ? raw.Average(v => Convert.ToDouble(v, CultureInfo.InvariantCulture)) : 0d;
                case SummaryType.DoubleMaximum:
                    return raw.Any() ? raw.Max(v => Convert.ToDouble(v, CultureInfo.InvariantCulture)) : 0d;
                case SummaryType.DoubleMinimum:
                    return raw.Any() ? raw.Min(v => Convert.ToDouble(v, CultureInfo.InvariantCulture)) : 0d;
                default:
                    return raw.Sum(v => Convert.ToDouble(v, CultureInfo.InvariantCulture));
            }
        }

        private static string Text(object record, string field)
        {
            return Convert.ToString(Field(record, field), CultureInfo.InvariantCulture) ?? "";
        }

        private static object Field(object record, string field)
        {
            if (record is System.Data.DataRowView)
                return ((System.Data.DataRowView)record)[field];
            if (record is IDictionary)
                return ((IDictionary)record)[field];
            PropertyDescriptor property = TypeDescriptor.GetProperties(record).Find(field, true);
            return property == null ? null : property.GetValue(record);
        }

        private class Line
        {
            public string[] Key;
            public int Depth;
            public bool Total;
        }

        private class KeyComparer : IEqualityComparer<string[]>
        {
            public bool Equals(string[] x, string[] y) { return x.SequenceEqual(y); }
            public int GetHashCode(string[] key) { return string.Join(KeySeparator, key).GetHashCode(); }
        }

        private class KeyOrder : IComparer<string[]>
        {
            public int Compare(string[] x, string[] y)
            {
                for (int i = 0; i < Math.Min(x.Length, y.Length); i++)
                {
                    int c = string.CompareOrdinal(x[i], y[i]);
                    if (c != 0)
                        return c;
                }
                return x.Length - y.Length;
            }
        }
    }
}

namespace Syncfusion.PivotAnalysis.Base
{
    /// <summary>A member of a filter's list, known by its key.</summary>
    [Serializable]
    public class FilterItemElement
    {
        public string Key { get; set; }
    }
}
