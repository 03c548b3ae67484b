/*
 * Finds the source records that lie behind one cell of the computed pivot grid. GetRawItemsFor
 * either reads cached lists through GetCachedRawValues, or sorts the cell into a value,
 * subtotal-row, subtotal-column or grand-total case by its cell type and position. It then gathers
 * records from neighbouring value cells by calling GetRawItemsForEach for each of them.
 * GetRawItemsForEach keeps source records whose formatted row and column field values match the
 * cell's key values and that pass Filters, while GetRawItemsList applies only Filters to the whole
 * source. GetPropertyDescriptorCollection supplies the property accessors both use, and the
 * isForRawItem flag is raised while the uncached search runs.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Xml.Serialization;
using Syncfusion.XlsIO.Implementation.Collections;
using Syncfusion.XlsIO.Implementation;

namespace Syncfusion.XlsIO.Implementation.PivotAnalysis
{
    /// <summary>
    /// Represents an instance that creates and analyzes pivot table from a data source.
    /// </summary>
    public partial class PivotEngine : INotifyPropertyChanged
    {
        #region Methods

        /// <summary>
        /// Returns the raw items for a row and column cell.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="col">The col.</param>
        /// <returns></returns>
        public List<object> GetRawItemsFor(int row, int col)
        {
            // With caching on, the positional search below is skipped entirely; GetCachedRawValues
            // answers instead and stores what it finds on the grid cell.
            if (CacheRawValues)
                return GetCachedRawValues(row, col);

            // The flag stays raised for the duration of the lookup and is lowered as the branches
            // below return their lists.
            isForRawItem = true;
            List<object> rawItem = new List<object>();
            // Both counts are clamped to at least 1 so that the grand-total column thresholds
            // computed further down still give a usable bound when there are no calculations or no
            // row fields.
            int calculationCount = PivotCalculations.Count > 0 ? PivotCalculations.Count : 1;
            int rowCount1 = PivotRows.Count > 0 ? PivotRows.Count : 1;
            string rowName = "";
            string colName = "";
            int i1 = 0;
            int j1 = 0;
            // colCount1 is the number of header rows above the data: one per column field, plus
            // one when a calculation header row is shown (several calculations, or one with
            // ShowSingleCalculationHeader). With 2 column fields and 3 calculations it is 3; with
            // 2 fields and 1 calculation without header it is 2. It bounds the upward row scans
            // and the column-name search.
            int colCount1 = (PivotCalculations.Count > 1 || (PivotCalculations.Count == 1 && ShowSingleCalculationHeader)) ? (PivotColumns.Count + 1) : (PivotColumns.Count);
            PropertyDescriptorCollection pdc = null;
            {
                // Group labels are only needed for summary cells, for calculations laid out as
                // rows, with no row fields, or for a single calculation without column fields;
                // other cells skip straight to the value-cell checks.
                if (IsRowSummary(row) || (IsSummaryColumn(col)) || !ShowCalculationsAsColumns || PivotRows.Count == 0 || (PivotCalculations.Count == 1 && PivotColumns.Count == 0))
                {
                    // With calculations as columns, the row label is the first formatted header
                    // text found left to right along the cell's row; i1 keeps the header column it
                    // came from, which later scans use to detect leaving the group.
                    if (ShowCalculationsAsColumns)
                    {
                        int i;
                        for (i = 0; i < PivotRows.Count; i++)
                        {
                            if (((this[row, i] != null) && (this[row, i].FormattedText != null)))
                            {
                                rowName = this[row, i].FormattedText;
                                i1 = i;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // With calculations as rows, one group spans PivotCalculations.Count rows,
                        // so up to that many rows are checked from the cell upward, each scanned
                        // right to left across the row-header columns. For row 10 and 3
                        // calculations, rows 10, 9 and 8 are tried.
                        int m;
                        int n;
                        for (m = row; m > row - PivotCalculations.Count; m--)
                        {
                            for (n = PivotRows.Count - 1; n >= 0; n--)
                            {
                                if (((this[m, n] != null) && (this[m, n].FormattedText != null)))
                                {
                                    rowName = this[m, n].FormattedText;
                                    i1 = n;
                                    break;
                                }
                            }
                            // The inner break only leaves the column loop; a found label must also
                            // end the row loop.
                            if (rowName != "")
                            {
                                break;
                            }
                        }
                    }

                    int j;
                    // The column label is the first UniqueText in the header rows above the cell,
                    // passing over cells whose text is "x"; j1 keeps the header row it was found
                    // in.
                    for (j = 0; j < colCount1; j++)
                    {
                        if (((this[j, col] != null) && (this[j, col].UniqueText != null)) && (this[j, col].UniqueText != "x"))
                        {
                            colName = this[j, col].UniqueText;
                            j1 = j;
                            break;
                        }
                    }
                }
                // For calculations laid out as rows the overload is called with the coordinates
                // swapped, col first and row second, together with the labels and their header
                // positions.
                if (!ShowCalculationsAsColumns)
                {
                    return GetRawItemsFor(col, row, rowName, colName, i1, j1);
                }
                // Without row fields the remaining checks and lookups use the column index shifted
                // one to the left.
                if (PivotRows.Count == 0)
                {
                    col = col - 1;
                    // An ordinary value cell maps directly to its own records.
                    if (!IsRowSummary(row) && !IsSummaryColumn(col) && !IsGrandTotalCell(row, col))
                        rawItem = GetRawItemsForEach(row, col);
                    else if (IsSummaryColumn(col) && !IsGrandTotalCell(row, col))
                    {
                        int r;
                        // index is the position of the calculation whose field name equals the
                        // header text one row up at the cell's original column; subtracting it
                        // from col lands on the first column of that calculation block. With one
                        // calculation the offset is 0.
                        int index = pivotCalculations.Count > 1 ? pivotCalculations.IndexOf(this.PivotCalculations
                                                                       .Where(x => x.FieldName == this[row - 1, col + 1].FormattedText)
                                                                       .FirstOrDefault()) : 0;
                        // The increment subtracts Count - 1 and then 1, so each step moves a whole
                        // calculation block left; with 3 calculations from column 8 the loop
                        // visits 8, 5, 2. It stops at the first block whose header in row j1 is
                        // not part of colName.
                        for (r = col - index; r >= 0; r = r - this.PivotCalculations.Count + 1, r--)
                        {
                            if (r != col && this[j1, r] != null && this[j1, r].FormattedText != null && colName != null && !colName.Contains(this[j1, r].FormattedText))
                            {
                                break;
                            }
                            // Records are fetched for the column one left of each matching value
                            // cell (or value grand-total cell when there are no row fields).
                            if (this[row, r] != null && this[row, r].CellType == PivotCellType.ValueCell || PivotRows.Count == 0 && (this[row, r].CellType == (PivotCellType.ValueCell | PivotCellType.GrandTotalCell)))
                            {
                                foreach (object r1 in GetRawItemsForEach(row, r - 1))
                                {
                                    rawItem.Add(r1);
                                }
                            }
                        }
                    }
                    else
                    {
                        // The remaining case is a grand total, which takes every source record
                        // that passes the filters. A DataView source is read through a new
                        // DataView over its table; otherwise DataSource is used when it is an
                        // IList, falling back to DataSourceList.
                        IList data = dataSource is DataView ? (IList)(new DataView(((DataView)DataSourceList).Table)) :
                            this.DataSource is IList ? this.DataSource as IList : DataSourceList as IList;
                        pdc = GetPropertyDescriptorCollection(data);
                        rawItem = GetRawItemsList(data, pdc);
                    }
                    isForRawItem = false;
                    return rawItem;
                }
                // A plain value cell, when calculations exist, maps directly to its own records.
                if (this.PivotCalculations.Count > 0 && (this[row, col]) != null && (this[row, col]).CellType == PivotCellType.ValueCell)
                {
                    rawItem = GetRawItemsForEach(row, col);
                    isForRawItem = false;
                    return rawItem;
                }
                // Grand-total rows are recognised by the type of their first cell, by a value
                // total cell when there is a single row field, or by IsGrandTotalCell.
                if (this.PivotCalculations.Count > 0 && (this[row, 0] != null &&
                    (this[row, 0].CellType == (PivotCellType.RowHeaderCell | PivotCellType.GrandTotalCell) || this[row, 0].CellType == (PivotCellType.HeaderCell | PivotCellType.RowHeaderCell | PivotCellType.GrandTotalCell) ||
                    (PivotRows.Count == 1 && this[row, col] != null && this[row, col].CellType == (PivotCellType.ValueCell | PivotCellType.TotalCell))) || IsGrandTotalCell(row, col)))
                {
                    // The whole filtered source is returned only when the column is a grand-total
                    // column too (or there are no column fields, or one row field) and the row is
                    // the second-to-last grid row.
                    if (((PivotColumns.Count > 0) ? this[0, col] != null && (this[0, col].CellType == (PivotCellType.ColumnHeaderCell | PivotCellType.GrandTotalCell) || this[0, col].CellType == (PivotCellType.HeaderCell | PivotCellType.ColumnHeaderCell | PivotCellType.GrandTotalCell))
                        : (PivotColumns.Count == 0 || PivotRows.Count == 1)) && row == RowCount - 2)
                    {
                        // Only columns in the trailing grand-total block qualify. With ColumnCount
                        // 12, 3 calculations and 2 row fields the bound is 12 - 5 = 7; with a
                        // single row field one more is subtracted, 12 - 5 = 7 for 3 calculations
                        // giving 3 + 1 + 1.
                        if (col > ColumnCount - ((rowCount1 > 1) ? calculationCount + rowCount1 : (calculationCount + rowCount1 + 1)))
                        {
                            IList data = dataSource is DataView ? (IList)(new DataView(((DataView)DataSourceList).Table)) :
                              this.DataSource is IList ? this.DataSource as IList : DataSourceList as IList;
                            pdc = GetPropertyDescriptorCollection(data);
                            rawItem = GetRawItemsList(data, pdc);
                            isForRawItem = false;
                            return rawItem;
                        }
                    }
                }
                // Subtotal rows, and the layout with no column fields and a single calculation,
                // collect records from value cells above them.
                if (IsRowSummary(row) && this.PivotCalculations.Count > 0 || (PivotColumns.Count == 0 && PivotCalculations.Count == 1))
                {
                    // In a plain column the scan goes upward, stopping once the header in column
                    // i1 is no longer part of rowName; the second condition lets a value total
                    // cell that is also a grand total use this path.
                    if ((!IsSummaryColumn(col) && !IsGrandTotalCell(row, col)) 
                        || (!IsSummaryColumn(col) && IsGrandTotalCell(row, col) && this[row, col].CellType == (PivotCellType.ValueCell | PivotCellType.TotalCell)))
                    {
                        int r;
                        // colCount1 keeps the scan out of the column header rows.
                        for (r = row; r >= colCount1; r--)
                        {
                            if (r != row && this[r, i1] != null && this[r, i1].FormattedText != null && rowName != null && !rowName.Contains(this[r, i1].FormattedText))
                            {
                                break;
                            }
                            if (this[r, col] != null && this[r, col].CellType == PivotCellType.ValueCell)
                            {
                                foreach (object r1 in GetRawItemsForEach(r, col))
                                {
                                    rawItem.Add(r1);
                                }
                            }
                        }
                    }
                    else if (IsGrandTotalCell(row, col) && !IsSummaryColumn(col))
                    {
                        // A grand-total row in a plain column takes every value cell above it,
                        // with no group boundary check.
                        int r;
                        for (r = row; r >= colCount1; r--)
                        {
                            if (this[r, col] != null && this[r, col].CellType == PivotCellType.ValueCell)
                            {
                                foreach (object r1 in GetRawItemsForEach(r, col))
                                {
                                    rawItem.Add(r1);
                                }
                            }
                        }

                    }
                    else if (IsSummaryColumn(col) && !IsGrandTotalCell(row, col))
                    {
                        // A subtotal row in a summary column scans two ways: rows upward within
                        // the rowName group, and within each row, columns leftward one calculation
                        // block at a time within the colName group.
                        int j;
                        for (j = row - 1; j >= colCount1; j--)
                        {
                            if (j != row && this[j, i1] != null && this[j, i1].FormattedText != null && rowName != null && !rowName.Contains(this[j, i1].FormattedText))
                            {
                                break;
                            }
                            // Starting col - Count columns left puts r on the same calculation in
                            // the previous column group. With 2 calculations and col 9, r visits
                            // 7, 5, 3 while it stays at or above the first data column.
                            int r = col - PivotCalculations.Count;
                            while (r >= (PivotRows.Count > 0 ? PivotRows.Count : 1))
                            {
                                if (r != col && this[j1, r] != null && this[j1, r].FormattedText != null && colName != null && !colName.Contains(this[j1, r].FormattedText))
                                {
                                    break;
                                }
                                if (this[j, r] != null && this[j, r].CellType == PivotCellType.ValueCell)
                                {
                                    foreach (object r1 in GetRawItemsForEach(j, r))
                                    {
                                        rawItem.Add(r1);
                                    }
                                }
                                // Together the two statements step left by exactly
                                // PivotCalculations.Count columns.
                                r = r - this.PivotCalculations.Count + 1;
                                r--;
                            }
                        }
                    }
                    else if (IsSummaryColumn(col) && IsGrandTotalCell(row, col))
                    {
                        // The same threshold as before picks out cells in the trailing grand-total
                        // block.
                        if (col > ColumnCount - (rowCount1 > 1 ? calculationCount + rowCount1 : (calculationCount + rowCount1 + 1)))
                        {
                            int j;
                            for (j = row - 1; j >= colCount1; j--)
                            {
                                // Here the upward scan also stops at the first header in the group
                                // whose cell type name includes "Total", so it ends at the nearest
                                // total row above.
                                if (j != row && this[j, i1] != null && this[j, i1].FormattedText != null && rowName != null)
                                {
                                    if (!rowName.Contains(this[j, i1].FormattedText))
                                    {
                                        break;
                                    }
                                    else if (rowName.Contains(this[j, i1].FormattedText))
                                    {
                                        PivotCellType cellType = this[j, i1].CellType;
                                        if ((cellType.ToString()).Contains("Total"))
                                            break;
                                    }
                                }
                                // Every calculation block to the left contributes; there is no
                                // colName boundary in this branch.
                                int r = col - PivotCalculations.Count;
                                while (r >= (PivotRows.Count > 0 ? PivotRows.Count : 1))
                                {
                                    if (this[j, r] != null && this[j, r].CellType == PivotCellType.ValueCell)
                                    {
                                        foreach (object r1 in GetRawItemsForEach(j, r))
                                        {
                                            rawItem.Add(r1);
                                        }
                                    }
                                    r = r - this.PivotCalculations.Count + 1;
                                    r--;
                                }
                            }
                        }
                        else
                        {
                            // Other grand-total summary cells take all rows down to the headers,
                            // with the columns bounded by the colName group.
                            int j;
                            for (j = row - 1; j >= colCount1; j--)
                            {
                                int r = col - PivotCalculations.Count;
                                while (r >= (PivotRows.Count > 0 ? PivotRows.Count : 1))
                                {
                                    if (r != col && this[j1, r] != null && this[j1, r].FormattedText != null && colName != null && !colName.Contains(this[j1, r].FormattedText))
                                    {
                                        break;
                                    }
                                    if (this[j, r] != null && this[j, r].CellType == PivotCellType.ValueCell)
                                    {
                                        foreach (object r1 in GetRawItemsForEach(j, r))
                                        {
                                            rawItem.Add(r1);
                                        }
                                    }
                                    r = r - this.PivotCalculations.Count + 1;
                                    r--;
                                }
                            }
                        }
                    }
                    isForRawItem = false;
                    return rawItem;
                }
                else if (IsSummaryColumn(col) && this.PivotCalculations.Count > 0)
                {
                    // A summary column in an ordinary row walks leftward across calculation blocks
                    // of the same row; the colName boundary is ignored when the cell is a grand
                    // total.
                    int r;
                    r = col - this.PivotCalculations.Count;
                    while (r >= (PivotRows.Count > 0 ? PivotRows.Count : 1))
                    {
                        if (r != col && this[j1, r] != null && this[j1, r].FormattedText != null && colName != null && !colName.Contains(this[j1, r].FormattedText) && !IsGrandTotalCell(row, col))
                        {
                            break;
                        }
                        if (this[row, r] != null && this[row, r].CellType == PivotCellType.ValueCell || PivotRows.Count == 0 && (this[row, r].CellType == (PivotCellType.ValueCell | PivotCellType.GrandTotalCell)))
                        {
                            foreach (object r1 in GetRawItemsForEach(row, r))
                            {
                                rawItem.Add(r1);
                            }
                        }
                        r = r - this.PivotCalculations.Count + 1;
                        r--;
                    }
                    isForRawItem = false;
                    return rawItem;
                }
                // A cell that matches none of the cases gives an empty list.
                return rawItem;
            }
        }

        /// <summary>
        /// Receives coordinates swapped by the caller, so row holds the grid column and col the
        /// grid row; this[col, 0] is the first header of the cell's grid row. The labels and their
        /// header positions (row1 header column, col1 header row) come from the caller.
        /// </summary>
        List<object> GetRawItemsFor(int row, int col, string _rowName, string _colName, int row1, int col1)
        {
            List<object> rawItem = new List<object>();
            PropertyDescriptorCollection pdc = null;

            // i is the first data column in swapped terms: the row-field count plus one when a
            // calculation header is shown, or 1 without row fields. With 2 row fields and 3
            // calculations it is 3.
            int i = (PivotRows.Count > 0) ? (PivotRows.Count + ((PivotCalculations.Count > 1) ? 1 : (showSingleCalculationHeader ? 1 : 0))) : 1;
            // A cell that is a summary both ways and whose row and column headers are both
            // grand-total types covers the whole filtered source.
            if (IsSummaryColumn(col) && IsRowSummary(row) && IsGrandTotalCell(row, col))
            {
                PivotCellType celltype = this[col, 0].CellType;
                if ((celltype.ToString()).Contains("Grand"))
                {
                    celltype = this[0, row].CellType;
                    if ((celltype.ToString()).Contains("Grand"))
                    {
                        IList data = dataSource is DataView ? (IList)(new DataView(((DataView)DataSourceList).Table)) :
                              this.DataSource is IList ? this.DataSource as IList : DataSourceList as IList;
                        pdc = GetPropertyDescriptorCollection(data);
                        rawItem = GetRawItemsList(data, pdc);
                        isForRawItem = false;
                        return rawItem;
                    }
                }
            }
            // Without column fields the grid row index is shifted up by one before classification.
            if (PivotColumns.Count == 0)
            {

                col = col - 1;
                if (!IsSummaryColumn(col) && !IsRowSummary(row) && !IsGrandTotalCell(row, col))
                    rawItem = GetRawItemsForEach(row, col);
                else if (IsSummaryColumn(col))
                {
                    int r = col;
                    // The loop's r-- plus the assignment inside step up one calculation block per
                    // pass. With several calculations the group check runs before reading records;
                    // with one it runs after the step, against the next row to visit.
                    for (r = col; r >= this.PivotColumns.Count; r--)
                    {
                        if ((PivotCalculations.Count > 1 && r != col && this[r, row1] != null && this[r, row1].FormattedText != null && _rowName != null && _rowName != "" && !_rowName.Contains(this[r, row1].FormattedText)) && !IsGrandTotalCell(row, col))
                        {
                            break;
                        }
                        foreach (object r1 in GetRawItemsForEach(row, r))
                        {
                            rawItem.Add(r1);
                        }
                        r = r - this.PivotCalculations.Count + 1;
                        if (PivotCalculations.Count == 1 && r != col && this[r, row1] != null && this[r, row1].FormattedText != null && _rowName != null && _rowName != "" && !_rowName.Contains(this[r, row1].FormattedText) && !IsGrandTotalCell(row, col))
                        {
                            break;
                        }
                    }
                }
                isForRawItem = false;
                return rawItem;
            }
            // A summary in this position means the cell's grid row is a subtotal or total row.
            if (IsSummaryColumn(col))
            {
                if (!IsRowSummary(row) && !IsGrandTotalCell(row, col))
                {
                    // Rows are visited upward block by block, stopping when the row header in
                    // column row1 leaves _rowName.
                    for (int r = col; r >= this.PivotColumns.Count; r = r - this.PivotCalculations.Count + 1, r--)
                    {
                        if ((r != col && this[r, row1] != null && this[r, row1].FormattedText != null && _rowName != "" && _rowName != null && !_rowName.Contains(this[r, row1].FormattedText)))
                        {
                            break;
                        }
                        foreach (object r1 in GetRawItemsForEach(row, r))
                        {
                            rawItem.Add(r1);
                        }
                    }
                }
                else if (!IsRowSummary(row) && IsGrandTotalCell(row, col))
                {
                    // A grand total takes every block up to the top, with no group check.
                    for (int r = col; r >= this.PivotColumns.Count; r = r - this.PivotCalculations.Count + 1, r--)
                    {
                        foreach (object r1 in GetRawItemsForEach(row, r))
                        {
                            rawItem.Add(r1);
                        }
                    }
                }
                else if (IsRowSummary(row))
                {
                    // For each row block upward, the inner loop walks grid columns leftward to i.
                    // Both loops stop at their group boundaries, but cells of type ValueCell |
                    // GrandTotalCell are allowed to cross them.
                    for (int r = col; r >= this.PivotColumns.Count; r = r - this.PivotCalculations.Count + 1, r--)
                    {
                        if ((r != col && this[r, row1] != null && this[r, row1].FormattedText != null && _rowName != null && _rowName != "" && !_rowName.Contains(this[r, row1].FormattedText)) && (!IsGrandTotalCell(row, col) || (IsGrandTotalCell(row, r) && this[r, row].CellType == (PivotCellType.ValueCell | PivotCellType.GrandTotalCell))))
                        {
                            break;
                        }
                        for (int j = row; j >= i; j--)
                        {
                            if ((j != row && this[col1, j] != null && this[col1, j].FormattedText != null && _colName != null && _colName != "" && !_colName.Contains(this[col1, j].FormattedText)) && this[r, row].CellType != (PivotCellType.ValueCell | PivotCellType.GrandTotalCell))
                            {
                                break;
                            }
                            foreach (object r1 in GetRawItemsForEach(j, r))
                            {
                                rawItem.Add(r1);
                            }
                        }
                    }
                }
                isForRawItem = false;
                return rawItem;
            }
            // A summary in the grid-column direction alone walks columns leftward to i within the
            // _colName group, unless the cell is a grand total.
            if (IsRowSummary(row))
            {
                for (int j = row; j >= i; j--)
                {
                    if ((j != row && this[col1, j] != null && this[col1, j].FormattedText != null && _colName != null && _colName != "" && !_colName.Contains(this[col1, j].FormattedText)) && !IsGrandTotalCell(row, col))
                    {
                        break;
                    }
                    foreach (object r1 in GetRawItemsForEach(j, col))
                    {
                        rawItem.Add(r1);
                    }
                }
                isForRawItem = false;
                return rawItem;
            }
            // An ordinary cell maps directly to its own records.
            rawItem = GetRawItemsForEach(row, col);
            isForRawItem = false;
            return rawItem;
        }

        /// <summary>
        /// Keeps each item that passes every filter; with no filters every item is kept. For a
        /// DataRowView a filter passes when fe.Expression contains the field's value as text, while
        /// other items use ComputedValue. A non-bool result leaves the previous verdict unchanged.
        /// </summary>
        private List<object> GetRawItemsList(IList data, PropertyDescriptorCollection pdc)
        {
            List<object> rawItem = new List<object>();
            foreach (object obj in data)
            {
                bool filtred = true;
                foreach (FilterExpression fe in Filters)
                {
                    object o = null;
                    o = (obj is DataRowView) ? fe.Expression.Contains(pdc[fe.Name].GetValue(obj).ToString()) : fe.ComputedValue(obj);
                    if (o is bool)
                        filtred = (bool)o;
                    if (!filtred)
                        break;
                }
                if (filtred)
                {
                    rawItem.Add(obj);
                }
            }
            return rawItem;
        }

        /// <summary>
        /// Reuses the list stored on the cell, except for summary rows or columns while groups on
        /// that axis are hidden. Otherwise it tries the precomputed key table, and if that misses
        /// but the cell has a value, unions the records of the value cells the summary covers.
        /// </summary>
        private List<object> GetCachedRawValues(int row, int col)
        {
            List<object> valuesAt = null;

            if (!IsRowSummaryWhileOnDemand(row) || HiddenPivotRowGroups.Count <= 0)
            {
                if (!IsSummaryColumnWhileOnDemand(col) || HiddenPivotColumnGroups.Count <= 0)
                    valuesAt = this[row, col].RawValues;
            }

            if (valuesAt == null)
            {
                // BinarySearch returns a negative index when the key is absent, so only index > -1
                // counts as found; it relies on tableKeysCalcValues being sorted in
                // KeysCalculationValues order.
                int index = tableKeysCalcValues.BinarySearch(new KeysCalculationValues()
                {
                    Keys = GetKeyAt(row, col, true),
                });

                if (index > -1)
                {
                    valuesAt = ((KeysCalculationValues)tableKeysCalcValues[index]).RawValues;
                }
                else if (pivotValues[row, col].Value != null)
                {
                    #region ProcessRawValues
                    // A HashSet keeps a record that is reached through several constituent cells
                    // from being added twice.
                    HashSet<object> rawItem = new HashSet<object>();
                    // minColIndex is the first data column: the row-field count, plus one when
                    // calculations are laid out as rows.
                    int minColIndex = ShowCalculationsAsColumns ? this.PivotRows.Count : this.PivotRows.Count + 1;

                    valuesAt = new List<object>();
                    
                    bool isRowSummary = IsRowSummaryWhileOnDemand(row);
                    bool isSummaryCol = IsSummaryColumnWhileOnDemand(col);

                    int step, dataSourceColIndex, summaryCellType;
                    bool isGrandTotal;
                    bool isRowHeader;

                    if (isRowSummary && !isSummaryCol)
                    {
                        // step is the calculation count, at least 1; with calculations as rows
                        // each group spans step rows.
                        step = Math.Max(1,PivotCalculations.Count);

                        int rowIndex = row;
                        if (showCalculationsAsColumns)
                            rowIndex--;
                        else
                        {
                            // Moves up to the first row of the calculation block. With colOffSet
                            // 2, step 3 and row 10, the loop stops at 8 because (8 - 2) % 3 == 0.
                            for (; (rowIndex - this.colOffSet) % step != 0 && rowIndex > this.colOffSet; rowIndex--)
                            { }
                        }

                        // Finds the deepest row-field header column that labels this row, skipping
                        // cells with no CellRange or with text "x".
                        dataSourceColIndex = this.PivotRows.Count - 1;
                        summaryCellType = 0;

                        if (showCalculationsAsColumns)
                        {
                            for (; dataSourceColIndex > 0 && (this[row, dataSourceColIndex].CellRange == null || this[row, dataSourceColIndex].UniqueText == "x"); dataSourceColIndex--) ;
                        }
                        else
                        {
                           // summaryCellType is the row's position inside its calculation block;
                           // with 2 column fields, 3 calculations and row 10 it is (10 - 2) % 3 =
                           // 2, so the label is read from row 8.
                           summaryCellType = (row - PivotColumns.Count) % PivotCalculations.Count;
                            for (; dataSourceColIndex > 0 && (this[(row - summaryCellType), dataSourceColIndex].CellRange == null || this[(row - summaryCellType), dataSourceColIndex].UniqueText == "x"); dataSourceColIndex--) ;
                        }
                        
                        // A grand total keeps the loop running past group headers, which a plain
                        // subtotal stops at.
                        isGrandTotal = (this[row, dataSourceColIndex].CellType & PivotCellType.GrandTotalCell) != 0;
                        isRowHeader = false;

                        // The loop runs while rowIndex stays below the header rows (plus the
                        // calculation header row when shown) and the label cell exists and no
                        // expander header has been passed, or unconditionally for a grand total.
                        for (; (rowIndex >= this.PivotColumns.Count + (showCalculationsAsColumns && this.IsCalculationHeaderVisible ? 1 : 0)) && ((this[rowIndex, dataSourceColIndex] != null && !isRowHeader) || isGrandTotal); )
                        {
                            // Rows inside hidden row groups are stepped over without contributing.
                            if (this.HiddenPivotRowGroups.Values.Any(x => x.Any<HiddenGroup>(n => rowIndex >= n.From && rowIndex <= n.To)))
                            {
                                if (showCalculationsAsColumns)
                                    rowIndex--;
                                else
                                    rowIndex -= step;
                                continue;
                            }

                            // An expander cell marks the group's own header; it is still
                            // processed, but the next loop test then ends the scan.
                            isRowHeader = (this[rowIndex, dataSourceColIndex].CellType & PivotCellType.ExpanderCell) != 0;

                            if (this[rowIndex, col].CellType == PivotCellType.ValueCell)
                            {
                                // Because caching is on, this re-enters GetCachedRawValues for
                                // each covered value cell, which also fills their caches.
                                List<object> pivotCellInfos = (this.GetRawItemsFor(rowIndex, col));
                                if (pivotCellInfos != null)
                                    foreach (object obj in pivotCellInfos)
                                    {
                                        rawItem.Add(obj);
                                    }
                            }
                            
                            if (showCalculationsAsColumns)
                                rowIndex--;
                            else
                                rowIndex -= step;
                        }

                        valuesAt.AddRange(rawItem);
                    }
                    else if (!isRowSummary && isSummaryCol)
                    {
                        step = Math.Max(1, PivotCalculations.Count);
                        int leftMostCol;
                        // With calculations as columns, moves left to the block's first column,
                        // measured from colOffSet.
                        for (leftMostCol = col; showCalculationsAsColumns && (leftMostCol - this.colOffSet) % step != 0 && leftMostCol > this.colOffSet; ) leftMostCol--;

                        dataSourceColIndex = this.PivotColumns.Count - 1;
                        // Finds the deepest column-field header row that labels that column,
                        // skipping empty or "x" cells.
                        for (; dataSourceColIndex > 0 && (this[dataSourceColIndex, leftMostCol].CellRange == null || this[dataSourceColIndex, leftMostCol].UniqueText == "x"); dataSourceColIndex--) ;

                        // Skips back one whole block so the walk starts at the previous column
                        // group.
                        if (showCalculationsAsColumns)
                            leftMostCol -= step;

                        PivotCellInfo info = null;
                        isGrandTotal = (this[dataSourceColIndex, col].CellType & PivotCellType.GrandTotalCell) != 0;
                        isRowHeader = false;

                        // info is set to the header cell in the condition itself; passing an
                        // expander header ends the walk unless the cell is a grand total.
                        for (; (leftMostCol >= minColIndex) && ((info = this[dataSourceColIndex, leftMostCol]) != null && !isRowHeader || isGrandTotal); )
                        {
                            if (this.HiddenPivotColumnGroups.Values.Any<List<HiddenGroup>>(x => x.Any<HiddenGroup>(n => leftMostCol >= n.From && leftMostCol <= n.To)))
                            {
                                if (showCalculationsAsColumns)
                                    leftMostCol -= step;
                                else
                                    leftMostCol--;
                                continue;
                            }
                            isRowHeader = (info.CellType & PivotCellType.ExpanderCell) != 0;
                            // info now switches from the header cell to the data cell in the
                            // cell's own row.
                            info = this[row, leftMostCol];

                            if (info.CellType == PivotCellType.ValueCell)
                            {
                                List<object> pivotCellInfos = this.GetRawItemsFor(row, leftMostCol);
                                if (pivotCellInfos != null)
                                    foreach (object obj in pivotCellInfos)
                                    {
                                        rawItem.Add(obj);
                                    }
                            }
                            if (showCalculationsAsColumns)
                                leftMostCol -= step;
                            else
                                leftMostCol--;
                        }
                        valuesAt.AddRange(rawItem);
                    }
                    else
                    {
                        step = Math.Max(1, PivotCalculations.Count);
                        int leftMostCol;
                        // Block alignment here is measured from minColIndex rather than colOffSet.
                        for (leftMostCol = col; showCalculationsAsColumns && (leftMostCol - minColIndex) % step != 0 && leftMostCol > minColIndex; ) leftMostCol--;

                        dataSourceColIndex = this.PivotColumns.Count - 1;
                        for (; dataSourceColIndex > 0 && (this[dataSourceColIndex, leftMostCol].CellRange == null || this[dataSourceColIndex, leftMostCol].UniqueText == "x"); dataSourceColIndex--) ;

                        if (showCalculationsAsColumns)
                            leftMostCol -= step;
                        else
                            leftMostCol--;

                        PivotCellInfo info = null;
                        isGrandTotal = (this[dataSourceColIndex, col].CellType & PivotCellType.GrandTotalCell) != 0;
                        isRowHeader = false;

                        for (; (leftMostCol >= minColIndex) && ((info = this[dataSourceColIndex, leftMostCol]) != null && !isRowHeader || isGrandTotal); )
                        {
                            if (this.HiddenPivotColumnGroups.Values.Any<List<HiddenGroup>>(x => x.Any<HiddenGroup>(n => leftMostCol >= n.From && leftMostCol <= n.To)))
                            {
                                if (showCalculationsAsColumns)
                                    leftMostCol -= step;
                                else
                                    leftMostCol--;
                                continue;
                            }
                            isRowHeader = (info.CellType & PivotCellType.ExpanderCell) != 0;
                            info = this[row, leftMostCol];

                            bool shouldConsider = false;
                            // For each candidate column, searches upward for the nearest value
                            // cell. If the cell's row is not hidden, leftMostCol moves left until
                            // this row holds a value, and that column's records are gathered.
                            for (int offset = 0; offset < row; offset++)
                            {
                                if ((row - offset) < 0)
                                    continue;

                                info = this[row - offset, leftMostCol];

                                if (info != null && info.CellType == PivotCellType.ValueCell)
                                {

                                    if (!this.HiddenPivotRowGroups.Values.Any<List<HiddenGroup>>(x => x.Any<HiddenGroup>(n => row >= n.From && row <= n.To)))
                                    {
                                        while (leftMostCol > this.PivotRows.Count + 1 && this.pivotValues[row, leftMostCol].Value == null)
                                        {
                                            leftMostCol--;
                                            while (leftMostCol > this.PivotRows.Count + 1 && this.pivotValues[row - offset, leftMostCol].CellType != PivotCellType.ValueCell)
                                                leftMostCol--;
                                        }
                                        shouldConsider = true;
                                        break;
                                    }
                                }
                            }

                            if (shouldConsider)
                            {
                                List<object> pivotCellInfos = (this.GetRawItemsFor(row, leftMostCol));
                                if (pivotCellInfos != null)
                                    foreach (object obj in pivotCellInfos)
                                    {
                                        rawItem.Add(obj);
                                    }
                            }

                            if (showCalculationsAsColumns)
                                leftMostCol -= step;
                            else
                                leftMostCol--;
                        }
                        
                        valuesAt.AddRange(rawItem);
                    }
                    #endregion
                }

                // The result is stored on the cell, where the first check reads it back on later
                // calls.
                this[row, col].RawValues = valuesAt;
            }
            return valuesAt;
        }

        /// <override/>
        public List<object> GetRawItemsForEach(int row, int col)
        {
            // With at most one calculation and no column fields, rows after the first are shifted
            // up by one before the key lookup.
            if (PivotCalculations.Count <= 1 && row > 0 && PivotColumns.Count == 0)
                row--;
            List<object> rawItem = new List<object>();
            List<int> rowCollection = new List<int>();
            List<List<IComparable>> pivotValuesCollection = new List<List<IComparable>>();
            string rowName = "";
            IList dataList;
            // For a total row (its header text contains "Total") in a layout with calculations as
            // columns plus row and column fields, key values are gathered for every covered row
            // rather than for the total row itself.
            if (ShowCalculationsAsColumns && row >= 0 && this.PivotRows.Count != 0 && this.PivotColumns.Count != 0 && rowHeaders[row, 0] != null && rowHeaders[row, 0].ToString().Contains("Total"))
            {
                for (int i = this.PivotColumns.Count + 1; i < row; i++)
                {
                    int j = this.PivotRows.Count - 1;
                    PivotCellInfo info = this[i, j];
                    if (info.ParentCell != null && info.ParentCell.ToString().Contains("Total"))
                    {
                        // A row is included when its last-level header's ParentCell text contains
                        // "Total" and the total's label contains the row's key, or when the label
                        // contains "Grand" and the row has a second-level header; i - 1 is stored.
                        if (rowHeaders[row, 0].ToString().Contains(this[i, 0].Key.ToString()) || rowHeaders[row, 0].ToString().Contains("Grand") && rowHeaders[i, 1] != null)
                        {
                            rowCollection.Add(i - 1);
                        }
                    }
                }
                rowCollection.ForEach(rowIndex => pivotValuesCollection.Add(GetRowColumnPivotValuesAt(rowIndex, col, out rowName)));
            }
            else
            {
                List<IComparable> pivotValues = GetRowColumnPivotValuesAt(row, col, out rowName);
                pivotValuesCollection.Add(pivotValues);
            }
            dataList = dataSource is DataView ? (IList)(new DataView(((DataView)DataSourceList).Table)) :
                this.DataSource is IList ? this.DataSource as IList : DataSourceList as IList;
            foreach (List<IComparable> pValues in pivotValuesCollection)
            {
                if (dataList != null)
                {

                    object o = null;
                    // Descriptors come from the current data list and are resolved once per key
                    // list.
                    PropertyDescriptorCollection props = GetPropertyDescriptorCollection(dataList);
                    foreach (object obj in dataList)
                    {
                        bool processed = true;
                        int i = 0;
                        // Each row field's value is formatted through "{0:Format}" or ToString. A
                        // record is rejected when a non-null value is absent from the key list at
                        // any position, or a null value meets a non-null key at position i; an
                        // empty key list accepts every record.
                        foreach (Syncfusion.XlsIO.Implementation.PivotAnalysis.PivotItem item in PivotRows)
                        {
                            o = props[item.FieldMappingName].GetValue(obj);
                            if (o != null)
                            {
                                if (item.Format != null && item.Format.Length > 0)
                                    o = string.Format("{0:" + item.Format + "}", o);
                                else
                                    o = o.ToString();
                            }
                            if (pValues.Count > 0)
                            {
                                if ((o != null && !pValues.ToArray().Contains(o)) || (o == null && pValues[i] != null))
                                {

                                    processed = false;
                                    break;
                                }
                            }
                            i++;
                        }
                        if (processed)
                        {
                            foreach (Syncfusion.XlsIO.Implementation.PivotAnalysis.PivotItem item in PivotColumns)
                            {
                                o = props[item.FieldMappingName].GetValue(obj);
                                if (o != null)
                                {
                                    if (item.Format != null && item.Format.Length > 0)
                                        o = string.Format("{0:" + item.Format + "}", o);
                                    else
                                        o = o.ToString();
                                }
                                // Column fields continue the same index i after the row fields, so
                                // keys hold row values then column values. Fields past the end of
                                // the key list are not checked: with 2 row fields, 1 column field
                                // and 2 keys, the column field is never tested.
                                if (pValues.Count > 0 && pValues.Count > i)
                                {
                                    if ((o != null && !pValues.ToArray().Contains(o)) || (o == null && pValues[i] != null))
                                    {
                                        processed = false;
                                        break;
                                    }
                                }
                                i++;
                            }
                        }
                        if (processed)
                        {
                            // Filters are applied exactly as in GetRawItemsList.
                            bool filtred = true;
                            foreach (FilterExpression fe in Filters)
                            {
                                object ob = null;
                                ob = (obj is DataRowView) ? fe.Expression.Contains(props[fe.Name].GetValue(obj).ToString()) : fe.ComputedValue(obj);
                                if (ob is bool)
                                    filtred = (bool)ob;
                                if (!filtred)
                                    break;
                            }
                            if (filtred)
                            {
                                rawItem.Add(obj);
                            }
                        }
                    }
                }
            }
            return rawItem;
        }

        /// <summary>
        /// An ITypedList such as a DataView supplies its own item properties. Otherwise the first
        /// item's descriptors, custom or by reflection on its runtime type, are used for every
        /// item. An empty list that isn't an ITypedList yields null, and the loops that use it then
        /// have no items to visit.
        /// </summary>
        PropertyDescriptorCollection GetPropertyDescriptorCollection(IList data)
        {
            // Find value property descriptors from cube type definition
            PropertyDescriptorCollection properties = null;
            if (data is ITypedList)
            {
                properties = ((ITypedList)data).GetItemProperties(null);
            }
            else  if (data.Count > 0)
            {
                object data0 = data[0];
                if (data0 is ICustomTypeDescriptor)
                {
                    properties = ((ICustomTypeDescriptor)data0).GetProperties();
                }
                else
                {
                    properties = TypeDescriptor.GetProperties(data0.GetType());
                }
            }
            return properties;
        }

        /// <summary>
        /// Removes the allowed field.
        /// </summary>
        /// <param name="fi">The fi.</param>
        public void RemoveAllowedField(FieldInfo fi)
        {
            // The schema-changed event is raised only when the field was actually removed;
            // otherwise an ArgumentException names the field.
            if (AllowedFields.Remove(fi))
                RaisePivotSchemaChangedEvent(new PivotSchemaChangedArgs());
            else
                throw new ArgumentException(string.Format("{0} not in collection.", fi.Name));
        }

        #endregion
    }
}
