/*
 * PivotEngine builds a pivot table in two stages that share its fields. PopulatePivotTable reads
 * each record of DataSourceList and drops the ones Filters reject. It turns each remaining record
 * into row, column and combined keys and folds its calculation values into SummaryBase objects
 * held in three sorted BinaryLists. DoCalculationTable then finds each values-area cell's combined
 * key in tableKeysCalcValues by binary search. The Cover methods type the header cells of the
 * pivotValues grid, fill empty cells inside a merged block with an "x" placeholder and a
 * ParentCell, and record blocks in CoveredRanges through the OkToAddRange overlap test. The
 * ReArrange methods find their targets by the exact TotalCell type combinations those Cover
 * methods assign, then move the cells and rewrite their ranges.
 */
#region Using directives
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using System.Globalization;
#endregion

namespace Syncfusion.XlsIO.Implementation.PivotAnalysis
{
    /// <summary>    
    /// Class PivotEngine
    /// </summary>
    public partial class PivotEngine : INotifyPropertyChanged
    {
        #region Methods
        /// <summary>
        /// Covers the column header ranges that need to be merged in a column header cell.
        /// </summary>
        public void CoverColumnHeaders()
        {
            // Reused for each merged block; the range just built also decides the start cell's
            // type right after it.
            CoveredCellRange CCRange = null;
            int j;
            int i;
            // Header rows are walked with a 1-based i from 1 to PivotColumns.Count, so row i - 1
            // is the 0-based header row; the same bound ends the vertical scan below.
            int columnCount1 = PivotColumns.Count + 1;
            for (i = 1; i < columnCount1; i++)
            {
                j = PivotRows.Count;
                // l is the 1-based column where the current run of equal header text starts, first
                // the column just past the PivotRows.Count row header columns; j starts one
                // further, so j - 2 is the run's start cell and j - 1 the next cell to compare.
                int l = j = j + 1;
                for (j = j + 1; j <= ColumnCount; j++)
                {
                    if (i >= columnCount1)
                        break;

                    int currentRow = i - 1;
                    int currentColumn = j - 2;

                    string curText = pivotValues[i - 1, j - 2].UniqueText as string;

                    // Extends the run while the next cell is empty or repeats the start text,
                    // marking each as a column header. Example: with one row field and cells 1 to
                    // 4 of the row holding "A", null, null, "B", the run covers columns 1 to 3 and
                    // ends with j = 5, so j - 2 = 3. The j < ColumnCount bound keeps a run from
                    // reaching past column ColumnCount - 2.
                    while (j < ColumnCount && (pivotValues[i - 1, j - 1].UniqueText == null || pivotValues[i - 1, j - 1].UniqueText.Equals(curText)))
                    {
                        //Mark column headers
                        pivotValues[i - 1, j - 1].CellType = PivotCellType.HeaderCell | PivotCellType.ColumnHeaderCell;
                        j++;
                    }


                    int k;
                    // Walks down column l - 1 below the start cell over empty cells, marking them
                    // as headers; after the decrement k is the last 1-based row of the vertical
                    // span, or i itself when the cell below has text.
                    for (k = i + 1; k < columnCount1 && pivotValues[k - 1, l - 1].UniqueText == null; k++)
                        pivotValues[k - 1, l - 1].CellType = PivotCellType.HeaderCell | PivotCellType.ColumnHeaderCell;
                    k--;

                    // A block is merged when the run is wider than one column or taller than one
                    // row.
                    if (j - 1 > l || k > i)
                    {
                        //Mark Dummy Cells
                        for (int m = i; m <= Math.Min(columnCount1, k); m++)
                        {
                            // Empty cells inside the block get the placeholder "x" and point back
                            // at the run's start cell; later checks compare against "x" to tell
                            // filler from a real header.
                            for (int n = l; n <= j - 1; n++)
                            {
                                if (pivotValues[m - 1, n - 1].UniqueText == null)
                                {
                                    pivotValues[m - 1, n - 1].Value = 'x';
                                    pivotValues[m - 1, n - 1].UniqueText = "x";
                                    pivotValues[m - 1, n - 1].CellType = PivotCellType.HeaderCell | PivotCellType.ColumnHeaderCell;
                                    pivotValues[m - 1, n - 1].ParentCell = pivotValues[currentRow, currentColumn];
                                }
                            }
                        }

                        //Add Cell Ranges
                        if (pivotValues[i - 1, l - 1].Key != null)
                        {
                            // Arguments are top, left, bottom, right, so the block spans header
                            // rows i - 1 to the vertical span's end and columns l - 1 to j - 2.
                            // The start cell keeps this range even when OkToAddRange keeps it out
                            // of CoveredRanges.
                            CCRange = new CoveredCellRange(i - 1, l - 1, Math.Min(columnCount1, k) - 1, j - 2);
                            if (OkToAddRange(CCRange))
                            {
                                CoveredRanges.Add(CCRange);
                            }
                            pivotValues[i - 1, l - 1].CellRange = CCRange;
                            // On the last header row with calculation headers shown, a block whose
                            // bottom cell in its first column holds real text becomes a
                            // calculation header; otherwise a block one row tall is an expander
                            // and a taller one is a total.
                            pivotValues[i - 1, l - 1].CellType = PivotCellType.ColumnHeaderCell |
                                                                 ((i == columnCount1 - 1 && IsCalculationHeaderVisible && !pivotValues[k - 1, l - 1].UniqueText.ToString().Equals("x")) ? PivotCellType.CalculationHeaderCell : (CCRange.Bottom - CCRange.Top == 0)? PivotCellType.ExpanderCell : PivotCellType.TotalCell);
                        }
                    }
                    else
                    {
                        // Single-cell run: the condition holds on every header row above the last
                        // one, since its second test implies the first.
                        if ((i < (columnCount1 - 1)) || ((i < (columnCount1 - 2)) && IsCalculationHeaderVisible))
                        {
                            // With no vertical span k equals i, so this inspects the start cell
                            // itself: text without the delimiter that is not a placeholder gets
                            // its own one-cell range, and continue skips the plain header marking
                            // below.
                            if ((pivotValues[k - 1, l - 1] != null) && (pivotValues[k - 1, l - 1].UniqueText != null) && ((pivotValues[k - 1, l - 1].UniqueText.ToString().IndexOf(delimiter) == -1) && !(pivotValues[k-1, l-1].UniqueText.ToString().Equals("x"))))
                            {
                                CCRange = new CoveredCellRange(i - 1, l - 1, i - 1, l - 1);
                                if (OkToAddRange(CCRange))
                                {
                                    CoveredRanges.Add(CCRange);
                                }
                                pivotValues[i - 1, l - 1].CellRange = CCRange;
                                pivotValues[i - 1, l - 1].CellType = PivotCellType.ColumnHeaderCell |
                                                                     ((i == columnCount1 - 1 && IsCalculationHeaderVisible) ? PivotCellType.CalculationHeaderCell : (CCRange.Bottom - CCRange.Top == 0)? PivotCellType.ExpanderCell : PivotCellType.TotalCell);
                                l = j;
                                continue;
                            }
                        }
                        // Mark column headers with style
                        pivotValues[i - 1, l - 1].CellType = PivotCellType.HeaderCell | PivotCellType.ColumnHeaderCell;
                    }
                    // The next run starts at the cell that broke this one.
                    l = j;
                }
            }

            // The row just below the column header rows, index PivotColumns.Count, holds
            // calculation names when calculation headers are visible.
            if (IsCalculationHeaderVisible)
            {
                var colType = 0;
                var index = columnCount1 - 1;
                for (var m = PivotRows.Count + 1; m < ColumnCount; m++)
                {
                    if (pivotValues[index, m - 1].CellType == PivotCellType.ValueCell)
                    {
                        pivotValues[index, m - 1].CellType = PivotCellType.CalculationHeaderCell | PivotCellType.ColumnHeaderCell;
                    }
                    // For each column IsSummaryColumn reports, the PivotCalculations.Count cells
                    // starting there are marked as totals; inside this block
                    // IsCalculationHeaderVisible is true, so the ternary always takes its header
                    // form.
                    if (IsSummaryColumn(m - 1, ref colType))
                    {
                        for (var n = 0; n < PivotCalculations.Count; n++)
                        {
                            pivotValues[index, m - 1 + n].CellType = IsCalculationHeaderVisible ? PivotCellType.TotalCell | PivotCellType.HeaderCell | PivotCellType.ColumnHeaderCell : PivotCellType.TotalCell | PivotCellType.ColumnHeaderCell;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Coveres the grand total ranges.
        /// </summary>
        public void CoverGrandTotalRanges()
        {
            // Nothing is covered without grand totals or without any calculation.
            if (ShowGrandTotals && PivotCalculations.Count > 0)
            {
                int x = 0; int y = 0; int totalCount = 0;
                x = 0;
                // Rows spanned by the row grand-total label: one when calculations run as columns,
                // else one per calculation and at least one. Example: three calculations as rows
                // give 3.
                int tableHeaderOffset = ShowCalculationsAsColumns ? 1 : Math.Max(1, PivotCalculations.Count);
                y = 0;
                totalCount = this.PivotRows.Count;
                // The label ends one row above the last row: with RowCount 10 and offset 3, x = 6
                // and the range covers rows 6 to 8 across every row header column. With no row
                // fields the right edge is -1, so OkToAddRange rejects the range, though the cell
                // still receives it.
                x = RowCount - tableHeaderOffset - 1;
                if (this.RowCount > 0)
                {
                    var range = new CoveredCellRange(x, y, x + tableHeaderOffset - 1, y + totalCount - 1);
                    if (OkToAddRange(range))
                    {
                        CoveredRanges.Add(range);
                    }
                    pivotValues[x, y].CellRange = range;
                    pivotValues[x, y].CellType = PivotCellType.RowHeaderCell | PivotCellType.GrandTotalCell;
                    // When calculations are listed as rows, the column right after the row headers
                    // names them, so those cells in the grand-total rows become calculation
                    // headers; the bound check keeps the index inside the grid.
                    if (!ShowCalculationsAsColumns && IsCalculationHeaderVisible && y + totalCount < this.pivotValues.GetLength(1))
                    {
                        for (var i = 0; i < tableHeaderOffset; i++)
                        {
                            this.pivotValues[x + i, y + totalCount].CellType = PivotCellType.CalculationHeaderCell | PivotCellType.RowHeaderCell | PivotCellType.GrandTotalCell;
                        }
                    }
                }
                if (this.ColumnCount > 0)
                {
                    // Columns spanned by the column grand-total label: one per calculation when
                    // they run as columns, else one. Example: ColumnCount 12 with two calculations
                    // as columns gives y = 9 and columns 9 to 10 over all column header rows.
                    totalCount = this.ShowCalculationsAsColumns ? Math.Max(1, this.PivotCalculations.Count) : 1;
                    x = 0;
                    y = this.ColumnCount - totalCount - 1;
                    tableHeaderOffset = PivotColumns.Count;
                    var range = new CoveredCellRange(x, y, x + tableHeaderOffset - 1, y + totalCount - 1);
                    if (OkToAddRange(range))
                    {
                        CoveredRanges.Add(range);
                    }
                    pivotValues[x, y].CellRange = range;
                    pivotValues[x, y].CellType = PivotCellType.ColumnHeaderCell | PivotCellType.GrandTotalCell;
                    // With calculations as columns, the row below the column headers names each
                    // calculation in the grand-total columns.
                    if (ShowCalculationsAsColumns && IsCalculationHeaderVisible && x + tableHeaderOffset < pivotValues.GetLength(0))
                    {
                        for (var i = 0; i < totalCount; i++)
                        {
                            pivotValues[x + tableHeaderOffset, y + i].CellType = PivotCellType.CalculationHeaderCell | PivotCellType.ColumnHeaderCell | PivotCellType.GrandTotalCell;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Checks a candidate against the ranges already in CoveredRanges.
        /// </summary>
        private bool OkToAddRange(CoveredCellRange range)
        {
            return OkToAddRange(range, CoveredRanges);
        }
        private bool OkToAddRange(CoveredCellRange range,List<CoveredCellRange> ranges )
        {
            var isOk = true;
            // Any negative edge, which arises when a range spans zero fields, rejects the range
            // outright; an empty list accepts any non-negative range.
            if (range.Left >= 0 && range.Right >= 0 && range.Top >= 0 && range.Bottom >= 0)
            {
                foreach (var r in ranges)
                {
                    // For each existing range whose bounds intersect the candidate, the candidate
                    // is rejected only if its top-left or its bottom-right corner lies inside that
                    // range. Example: an existing range over rows and columns 2 to 3 and a
                    // candidate over 0 to 5 intersect, yet neither corner lies inside, so the
                    // candidate is accepted.
                    if (range.Left <= r.Right && range.Right >= r.Left && range.Top <= r.Bottom && range.Bottom >= r.Top)
                    {
                        if (range.Left >= r.Left && range.Left <= r.Right && range.Top >= r.Top && range.Top <= r.Bottom)
                        {
                            isOk = false;
                            break;
                        }
                        if (range.Right >= r.Left && range.Right <= r.Right && range.Bottom >= r.Top && range.Bottom <= r.Bottom)
                        {
                            isOk = false;
                            break;
                        }
                    }
                }
            }
            else
                isOk = false;
            return isOk;
        }
        /// <summary>
        /// Covers the row header ranges that need to be covered in a row header cell.
        /// </summary>
        public void CoverRowHeaders()
        {
            // Without row fields there are no row header columns to cover.
            if (PivotRows.Count == 0) return;

            // Cover top left of table
            int columnCount = PivotRows.Count;
            // Rows above the data: one per column field plus the calculation header row when
            // shown.
            int rowCount = PivotColumns.Count + (IsCalculationHeaderVisible ? 1 : 0);

            // The top-left block spans all header rows and all row header columns and is added
            // without the overlap test.
            var range = new CoveredCellRange(0, 0, rowCount - 1, columnCount - 1);
            if (rowCount >= 1 && this.pivotValues != null)
            {
                pivotValues[0, 0].CellRange = range;
                pivotValues[0, 0].CellType = PivotCellType.TopLeftCell;
                CoveredRanges.Add(range);
            }

            
                int j; int i;
                // Mirrors CoverColumnHeaders with rows and columns swapped: i is a 1-based row
                // header column from 1 to PivotRows.Count - 1, and c is the 1-based row where the
                // current run starts, first the row below the header rows. The last row header
                // column is left to the pass at the end.
                int l = j = rowCount;
                int rowCount1 = PivotRows.Count;
                for (i = 1; i < rowCount1; i++)
                {
                    j = l;
                    int c = j = j + 1;
                    for (j = j + 1; j <= RowCount; j++)
                    {
                        if (i >= rowCount1)
                            break;
                        int currentRow = j - 2;
                        int currentColumn = i - 1;

                        string prevText = pivotValues[j - 2, i - 1].UniqueText as string;

                        // Extends the run down the column while the next row is empty or repeats
                        // the start text; unlike the column pass, these cells are not retyped
                        // here.
                        while (j < RowCount && (pivotValues[j - 1, i - 1].UniqueText == null || pivotValues[j - 1, i - 1].UniqueText.Equals(prevText)))
                        {
                            j++;
                        }


                        int k;
                        // Walks right along the start row over empty cells; after the decrement k
                        // is the last 1-based column of the horizontal span, at most
                        // PivotRows.Count.
                        for (k = i + 1; k <= rowCount1 && pivotValues[c - 1, k - 1].UniqueText == null; k++)
                            ;
                        k--;
                        if (j - 1 > c || k > i)
                        {
                            //Mark Dummy Cells
                            for (int m = c; m <= j - 1; m++)
                            {
                                for (int n = i; n <= Math.Min(rowCount1, k); n++)
                                {
                                    // Empty cells in the block get the "x" placeholder and a
                                    // ParentCell pointing at the run's start cell, but keep their
                                    // type.
                                    if (pivotValues[m - 1, n - 1].UniqueText == null)
                                    {
                                        pivotValues[m - 1, n - 1].Value = 'x';
                                        pivotValues[m - 1, n - 1].UniqueText = "x";
                                        pivotValues[m - 1, n - 1].ParentCell = pivotValues[currentRow, currentColumn];
                                    }
                                }
                            }
                            // Add Cell Ranges
                            range = new CoveredCellRange(c - 1, i - 1, j - 2, Math.Min(k, rowCount1) - 1);
                            // The range spans rows c - 1 to j - 2 and columns i - 1 to the
                            // horizontal span's end; the start cell receives it even if
                            // OkToAddRange refuses it.
                            if (OkToAddRange(range))
                            {
                                CoveredRanges.Add(range);
                            }
                            pivotValues[c - 1, i - 1].CellRange = range;
                            // A block taller than one row is an expander and one that is only wide
                            // is a total, so, as in the column pass, a span along the data axis
                            // marks an expander.
                            pivotValues[c - 1, i - 1].CellType = PivotCellType.RowHeaderCell
                                                                 |((range.Bottom - range.Top) != 0 ? PivotCellType.ExpanderCell : PivotCellType.TotalCell);
                        }
                        else if (PivotCalculations.Count > 0 && (pivotValues[j-1,i - 1] != null) && (pivotValues[j - 1, i - 1].UniqueText != null) && (pivotValues[j-1,i-1].UniqueText.ToString().IndexOf(delimiter) > -1) && !(pivotValues[j-1,i-1].UniqueText.ToString().Equals("x")))
                        {
                            // Reached for a one-cell run when calculations exist and the cell in
                            // the following row, index j - 1, holds delimited text that is not a
                            // placeholder; the start cell then gets a one-cell range as an
                            // expander.
                            range = new CoveredCellRange(c - 1, i - 1, c - 1, i - 1);
                            if (OkToAddRange(range))
                            {
                                CoveredRanges.Add(range);
                            }
                            pivotValues[c - 1, i - 1].CellRange = range;
                            pivotValues[c - 1, i - 1].CellType = PivotCellType.RowHeaderCell | PivotCellType.ExpanderCell;
                        }
                        else
                        {
                            // Any other single cell is a plain row header.
                            pivotValues[c - 1, i - 1].CellType = PivotCellType.HeaderCell | PivotCellType.RowHeaderCell;
                        }
                        c = j;
                    }
                }
                // Final pass over the last row header column, rows rowCount - 1 through RowCount -
                // 2: cells still flagged as values become row headers.
                if (rowCount > 0)
                {
                    j = rowCount;
                    for (; j < RowCount; j++)
                    {
                        if ((pivotValues[j - 1, rowCount1 - 1].CellType & PivotCellType.ValueCell) != 0)
                            pivotValues[j - 1, rowCount1 - 1].CellType = PivotCellType.HeaderCell | PivotCellType.RowHeaderCell;
                    }
                }
           
        }

        /// <summary>
        /// Re - Arranges the column grouping cells to the below level of the corresponding cells under them.
        /// </summary>
        public void ReArrangePivotValuesForColumn()
        {
            int start;
            List<PivotCellInfo> derivedColumns = new List<PivotCellInfo>();
            List<int> derivedColIndx = new List<int>();
            // Works header row by header row, except the last column field's row, moving each
            // total header's calculation cells to the insertion column start.
            for (int j = 0; j < PivotColumns.Count - 1; j++)
            {

                for (int i = 0; i < PivotValues[j].Count; i++)
                {
                    // Records the column of the last calculation under each total header: a total
                    // at column 5 with three calculations records 7.
                    if (PivotValues[j, i] != null && PivotValues[j, i].CellType == (PivotCellType.ColumnHeaderCell | PivotCellType.TotalCell))
                    {
                        int val = PivotCalculations.Count - 1;
                        derivedColIndx.Add(i + val);
                    }
                }
                for (int j1 = j; j1 < PivotValues.Count; j1++)
                {
                    // Insertion column for this row: past the row header columns plus j groups of
                    // calculation cells, or 1 plus those groups when there are no row fields.
                    // Example: two row fields, j = 1 and three calculations give 5.
                    start = PivotRows.Count > 0 ? PivotRows.Count + j * PivotCalculations.Count : 1 + j * PivotCalculations.Count;
                    for (int i1 = 0; i1 < PivotValues[j1].Count; i1++)
                    {
                        for (int d = 0; d < derivedColIndx.Count; d++)
                        {
                            if (derivedColIndx[d] == i1)
                            {
                                int k;
                                // The loop runs once per calculation without using pc. Each pass
                                // moves the cell at i1 to start and shifts start to i1 - 1 right.
                                // After n passes the n cells ending at i1 sit from start onward in
                                // their old order: with a, b at i1 - 1 and i1, b moves first, a
                                // then sits at i1 and moves, leaving a, b.
                                foreach (var pc in PivotCalculations)
                                {
                                    if (PivotValues[j1, i1] != null)
                                    {
                                        derivedColumns.Add(PivotValues[j1, i1]);
                                       
                                        PivotValues[j1].RemoveAt(i1);
                                        PivotValues[j1].Insert(start, derivedColumns[0]);

                                        // Ranges in the shifted stretch are rewritten. The moved
                                        // cell's range now ends at start + PivotCalculations.Count
                                        // - 1 and begins at start when row fields exist, and its
                                        // total type becomes expander. The old entry is removed
                                        // and the new one inserted one position earlier.
                                        for (int m = start; m <= i1; m++)
                                        {
                                            if ((pivotValues[j1, m].CellRange != null) && (pivotValues[j1,m].CellRange == derivedColumns[0].CellRange))
                                            {
                                                k = CoveredRanges.IndexOf(derivedColumns[0].CellRange);
                                                PivotValues[j1, m].CellRange = new CoveredCellRange(derivedColumns[0].CellRange.Top, PivotRows.Count > 0 ? start : derivedColumns[0].CellRange.Left, derivedColumns[0].CellRange.Bottom, start + PivotCalculations.Count - 1);
                                                if (PivotValues[j1, m].CellType == (PivotCellType.ColumnHeaderCell | PivotCellType.TotalCell))
                                                {
                                                    PivotValues[j1, m].CellType = PivotCellType.ColumnHeaderCell | PivotCellType.ExpanderCell;
                                                }
                                                CoveredRanges.RemoveAt(k);
                                                CoveredRanges.Insert(k-1, PivotValues[j1, m].CellRange);
                                            }
                                            else if (pivotValues[j1, m].CellRange != null)
                                            {
                                                // Every other range in the stretch moves one column
                                                // right and replaces its old entry at the same
                                                // position in CoveredRanges; an expander there
                                                // becomes a plain header.
                                                k = CoveredRanges.IndexOf(PivotValues[j1, m].CellRange);
                                                PivotValues[j1, m].CellRange = new CoveredCellRange(PivotValues[j1, m].CellRange.Top, PivotValues[j1, m].CellRange.Left + 1, PivotValues[j1, m].CellRange.Bottom, PivotValues[j1, m].CellRange.Right + 1);
                                                if (PivotValues[j1, m].CellType == (PivotCellType.ColumnHeaderCell | PivotCellType.ExpanderCell))
                                                {
                                                    PivotValues[j1, m].CellType = PivotCellType.ColumnHeaderCell | PivotCellType.HeaderCell;
                                                }
                                                CoveredRanges.RemoveAt(k);
                                                CoveredRanges.Insert(k,PivotValues[j1, m].CellRange);
                                            }
                                        }

                                        // Cleared so index 0 is always the cell moved in the
                                        // current pass.
                                        derivedColumns.Clear();
                                    }
                                }
                                // The next insertion point follows the moved block: one past i1 on
                                // the first header row; on lower rows j groups of calculation
                                // cells plus one are added when the next cell in row j has no
                                // range.
                                if (j > 0)
                                {
                                    start = i1 + (PivotValues[j, i1 + 1].CellRange == null ? j * PivotCalculations.Count + 1 : 1);
                                }
                                else
                                {
                                    start = i1 + 1;
                                }
                            }
                        }
                    }
                }
                // Totals found on this header row apply only to it.
                derivedColIndx.Clear();
            }
        }
        /// <summary>
        /// Re - Arranges the row grouping cells to the below level of the corresponding cells under them.
        /// </summary>
        public void ReArrangePivotValuesForRows()
        {
            // Base row for the moves, from the column fields and calculations. Example: two column
            // fields and one calculation give 1; no column fields and one calculation give 0.
            var start = PivotCalculations.Count > 1 ? PivotColumns.Count : PivotColumns.Count >= 1 ? PivotColumns.Count - 1 : PivotColumns.Count;
            PivotCellInfos derivedColumns = new PivotCellInfos();
            // Moves happen only with two or more row fields.
            if (PivotRows.Count >= 2)
            {
                int indxOrg;
                for (int i = 0; i < PivotRows.Count; i++)
                {
                    // start rises by one per row field column, and end keeps it so each column's
                    // scan begins from its own base; with base 1, column 0 starts at 2 and column
                    // 1 at 3.
                    start++;
                    int end = start;
                    for (int j = 0; j < PivotValues.Count; j++)
                    {
                        // Matches row header cells typed exactly as totals; derivedColumns then
                        // holds that whole row as entry 0.
                        if (PivotValues[j, i] != null && PivotValues[j, i].CellType == (PivotCellType.RowHeaderCell | PivotCellType.TotalCell))
                        {
                            derivedColumns.Add(PivotValues[j]);
                            for (int k = i; k >= 0; k--)
                            {
                                // Cells at or left of the total that have neither range nor text
                                // become headers, copying the text at row start of the column to
                                // the left.
                                if (derivedColumns[0, k].CellRange == null && derivedColumns[0, k].FormattedText == null)
                                {
                                    derivedColumns[0, k].CellType = PivotCellType.RowHeaderCell | PivotCellType.HeaderCell;
                                    derivedColumns[0, k].FormattedText = PivotValues[start, i - 1].FormattedText;
                                }
                            }
                            // The total cell's range is collapsed to the single row start over its
                            // old columns, and its old entry is dropped from CoveredRanges; it is
                            // re-added below.
                            indxOrg = CoveredRanges.IndexOf(derivedColumns[0, i].CellRange);
                            derivedColumns[0, i].CellRange = new CoveredCellRange(start, derivedColumns[0, i].CellRange.Left, start, derivedColumns[0, i].CellRange.Right);
                            CoveredRanges.RemoveAt(indxOrg);
                            derivedColumns[0, i].CellType = PivotCellType.RowHeaderCell | PivotCellType.ExpanderCell;

                            // The row moves to index start, pushing the rows from start onward
                            // down by one.
                            PivotValues.RemoveAt(j);
                            PivotValues.Insert(start, derivedColumns[0]);
                            // The range of the cell now below it is looked up before it shifts
                            // down by i + 1 rows; the shifted range replaces it in place with the
                            // collapsed total range inserted ahead of it, or both are appended
                            // when it was not listed.
                            indxOrg = CoveredRanges.IndexOf(PivotValues[start + 1, i].CellRange);
                            if (PivotValues[start + 1, i].CellRange != null)
                            {
                                PivotValues[start + 1, i].CellRange = new CoveredCellRange(PivotValues[start + 1, i].CellRange.Top + i + 1, PivotValues[start + 1, i].CellRange.Left, PivotValues[start + 1, i].CellRange.Bottom + i + 1, PivotValues[start + 1, i].CellRange.Right);
                            }

                            if (indxOrg != -1)
                            {
                                CoveredRanges.RemoveAt(indxOrg);
                                CoveredRanges.Insert(indxOrg, PivotValues[start + 1, i].CellRange);
                                // add the range for the blank cell covered with a merged cell in the end.
                                CoveredRanges.Insert(indxOrg, derivedColumns[0, i].CellRange);
                            }
                            else
                            {
                                CoveredRanges.Add(PivotValues[start + 1, i].CellRange);
                                CoveredRanges.Add(derivedColumns[0, i].CellRange);
                            }
                            PivotValues[start + 1, i].CellType = PivotCellType.RowHeaderCell | PivotCellType.HeaderCell;

                            derivedColumns.Clear();

                            // val counts the rows the next search start skips. For an inner column
                            // whose row j - i is a summary row but not a grand total, exactly one
                            // loop runs. Without column fields and with at most one calculation,
                            // it counts consecutive summary rows from j - i. Otherwise it counts
                            // summary rows among the next PivotRows.Count rows, stopping at the
                            // first non-summary row.
                            int val = 1;
                            if (i > 0)
                            {
                                if (IsRowSummary(j - i) && !IsGrandTotalCell(j - i,0))
                                {
                                    if ((PivotCalculations.Count == 0 && PivotColumns.Count == 0) || (PivotColumns.Count == 0 && PivotCalculations.Count <= 1))
                                    {
                                        for (int k = j - i; k < PivotValues.Count; k++)
                                        {
                                            if (!IsRowSummary(k) || IsGrandTotalCell(j - i, 0))
                                            {
                                                break;
                                            }
                                            val++;
                                        }
                                    }
                                    if ((PivotColumns.Count > 0 || PivotCalculations.Count > 1))
                                    {
                                        for (int k = j - i + 1; k <= j - i + pivotRows.Count; k++)
                                        {
                                            if (!IsRowSummary(k) || IsGrandTotalCell(j - i, 0))
                                            {
                                                break;
                                            }
                                            val++;
                                        }
                                    }
                                }
                                // Example: j = 8 with val = 3 resumes matching at row 11.
                                start = j + val;
                            }
                            else
                            { 
                                start = j + 1;
                            }
                        }
                    }
                    // Restores the column's base before the next column adds one.
                    start = end;
                }
               
            }
        }

        /// <summary>
        /// Gets a value indicating whether [ok to popluate].
        /// </summary>
        /// <value><c>true</c> if [ok to popluate]; otherwise, <c>false</c>.</value>
        private bool okToPopulate
        {
            // True when computations are not locked and a data source is set.
            get
            {
                return !lockComputations && DataSourceList != null;
            }
        }
       
        private void PopulatePivotTable()
        {
            // Cleared on each pass; set again only when filtering leaves no records.
            emptyPivot = false;
            PropertyDescriptor[] columnPds;
            PropertyDescriptor[] rowPds;
            PropertyDescriptor[] calcPds;
            IComparer[] columnComparers;
            IComparer[] rowComparers;
            List<IComparable> colKeys;
            List<IComparable> rowKeys;
            List<IComparable> tableKeys;
            List<object> calcValues;
            SummaryBase columnSummaryBase;
            bool isFilterAppliedEntireRow;
            KeysCalculationValues column;
            IEnumerable dataSource;
            bool useFilters; bool filterAppliedOnAllRecords;
            // Null row or column field values become this single-space key, and blank1 or blank2
            // records that the current record produced a blank key.
            string blankValue = " ";
            string filter = "";
            bool isBinded = false;
            #region Reading stored properties for actions

            // Keys and summaries are rebuilt only with a data source; the unique counts at the end
            // run either way, on whatever key lists exist.
            if (DataSourceList != null)
            {
                // Fresh sorted lists: column keys, row keys, and the table key made of row keys
                // followed by column keys.
                columnKeysCalcValues = new BinaryList();
                rowKeysCalcValues = new BinaryList();
                tableKeysCalcValues = new BinaryList();

                columnPds = ProcessList(PivotColumns);
                rowPds = ProcessList(PivotRows);
                // One descriptor per calculation; a null descriptor makes the whole record that
                // calculation's input.
                calcPds = GetCalcValuesPDs();
                columnComparers = GetComparers(PivotColumns);
                rowComparers = GetComparers(PivotRows);

                #endregion
                #region Table insertion
				isFilterAppliedEntireRow = true;
                column = null;


                dataSource = DataSourceList;
                VisibleRecords = new List<object>();
                useFilters = Filters.Count > 0;
                filterAppliedOnAllRecords = Filters.Count > 0;
                // A DataView does its own filtering. A new view over the same table gets the
                // existing RowFilter ANDed with every filter expression; with filter "A > 1" and
                // filters f1 and f2 it becomes "(A > 1) AND ((f1) AND (f2))". The per-record
                // filter loop is then switched off, and an empty view marks the pivot empty.
                if ((DataSourceList is DataView))
                {
                    filter = (DataSourceList as DataView).RowFilter;
                    dataSource = new DataView((DataSourceList as DataView).Table);
                    isBinded = true;
                    if (useFilters)
                    {
                        string filterExpressions = "";

                        foreach (var f in Filters)
                        {
                            if (filterExpressions.Length > 0)
                                filterExpressions += " AND (" + f.Expression + ")";
                            else
                                filterExpressions = "(" + f.Expression + ")";
                        }
                        (dataSource as DataView).RowFilter = filter.Length == 0 ? filterExpressions : string.Format("({0}) AND ({1})", filter, filterExpressions);
                        useFilters = false;
                        filterAppliedOnAllRecords = (dataSource as DataView).Count == 0;
                    }

                }
                PropertyInfo[] pInfo = null;
                // Progress: once count passes percent, populationStatus becomes 0.95 * count /
                // totalCount and percent catches up, so after the first 100 records it updates on
                // each one. Non-list sources assume 1000 records and grow the estimate by 1000
                // when it is reached. Example: record 200 of a 400-item IList gives 0.475.
                int percent = 100;
                int count = 0;
                int totalCount = 1000;
                if ((dataSource is IList))
                {
                    totalCount = (dataSource as IList).Count;
                }
                foreach (object item in dataSource)
                {
                    bool blank1 = false;
                    bool blank2 = false;

                    if ((this.NotPopulated != false) && (count > percent))
                    {
                        if (count >= totalCount)
                        {
                            totalCount += 1000;
                        }
                        populationStatus = 0.95 * count / totalCount;
                        percent = count;
                    }
                    count = count + 1;

                    pInfo = item.GetType().GetProperties();
                    if (useFilters)
                    {
                        isFilterAppliedEntireRow = true;
                        foreach (var exp in Filters)
                        {

                            // Before a filter is evaluated, the writable property named like the
                            // filter is trimmed when its text has leading or trailing spaces. The
                            // trimmed value is written back onto the record as Int32, Int64,
                            // Double, Single or Decimal, following the value's type name.
                            if (pInfo != null && pInfo.Count() > 0)
                            {
                                foreach (PropertyInfo p in pInfo)
                                {
                                    if (p.CanWrite && p.Name.Equals(exp.Name))
                                    {
                                        if (p.GetValue(item, null) != null)
                                        {
                                            string t = p.GetValue(item, null).GetType().Name;
                                            string val = p.GetValue(item, null).ToString();
                                            if (val.StartsWith(" ") || val.EndsWith(" "))
                                            {
                                                string str = p.GetValue(item, null).ToString().Trim();
                                                if (t.Contains("Int32"))
                                                    p.SetValue(item, Convert.ToInt32(str), null);
                                                if (t.Contains("Int64"))
                                                    p.SetValue(item, Convert.ToInt64(str), null);
                                                if (t.Contains("Double"))
                                                    p.SetValue(item, Convert.ToDouble(str), null);
                                                if (t.Contains("Single") || t.Contains("float"))
                                                    p.SetValue(item, Convert.ToSingle(str), null);
                                                if (t.Contains("Decimal"))
                                                    p.SetValue(item, Convert.ToDecimal(str), null);
                                                break;
                                            }
                                            break;
                                        }
                                    }
                                }
                            }
                            {
                                // The filter result counts only when it is a bool; any other
                                // result keeps the previous verdict, which starts true for each
                                // record. The first false ends the loop and skips the record.
                                object val = null;
                                if (loadInBackground)
                                    val = exp.ComputedValue(item, true, this);
                                else
                                    val = exp.ComputedValue(item);

                                if (val is bool)
                                    isFilterAppliedEntireRow = (bool)val;
                            }

                            if (!isFilterAppliedEntireRow)
                                break;
                        }
                        if (!isFilterAppliedEntireRow)
                            continue;
                        else
                        {
                            if (isFilterAppliedEntireRow)
                                VisibleRecords.Add(item);
                        }

                        // One record passing is enough to keep the pivot from being empty.
                        filterAppliedOnAllRecords = false;
                    }
                    else
                        VisibleRecords.Add(item); 
                    colKeys = new List<IComparable>();
                    rowKeys = new List<IComparable>();
                    tableKeys = new List<IComparable>();
                    calcValues = new List<object>();

                    // Reflection is tried first except for DataRowView records; when it yields
                    // null, the value is read through the descriptor.
                    foreach (PropertyDescriptor pd in calcPds)
                    {
                        if (pd == null)
                        {
                            calcValues.Add(item);
                        }
                        else
                        {
                            object val = null;
                            if (!(item is DataRowView))
                                val = GetReflectedValue(item, pd.Name);
                            if (val == null)
                                val = pd.GetValue(item);
                            calcValues.Add(val);
                        }
                    }
                    #region Constructing row keys

                    // Each row key is formatted with the field's Format through a "{0:format}"
                    // pattern under the current UI culture, or else turned into a string with
                    // ToString; format "N2" on 3.5 gives "3.50" under en-US.
                    for (int j = 0; j < PivotRows.Count; j++)
                    {
                        IComparable key = null;
                        if (rowPds[j] != null)
                        {
                            if (!(item is DataRowView))
                                key = GetReflectedValue(item, rowPds[j].Name) as IComparable;
                            if (key == null)
                                key = rowPds[j] != null ? rowPds[j].GetValue(item) as IComparable : null;
                        }
                        if (key != null)
                        {
                            if (PivotRows[j].Format != null && PivotRows[j].Format.Length > 0)
                            {
                                string str = "{0:" + PivotRows[j].Format + "}";
                                key = string.Format(CultureInfo.CurrentUICulture, str, key);
                            }
                            else
                                key = key.ToString();
                        }
                        else
                        {
                            key = blankValue;
                            blank1 = true;
                        }

                        // Row keys also open the table key, which the column keys then extend.
                        rowKeys.Add(key);
                        tableKeys.Add(key);
                    }
                    #endregion

                    #region Constructing column keys

                    // Column keys are built the same way and appended to the table key after the
                    // row keys.
                    for (int i = 0; i < PivotColumns.Count; i++)
                    {
                        IComparable key = null;
                        if (columnPds[i] != null)
                        {
                            if (!(item is DataRowView))
                                key = GetReflectedValue(item, columnPds[i].Name) as IComparable;
                            if (key == null)
                                key = columnPds[i] != null ? columnPds[i].GetValue(item) as IComparable : null;
                        }
                        if (key != null)
                        {
                            if (PivotColumns[i].Format != null && PivotColumns[i].Format.Length > 0)
                            {
                                string str = "{0:" + PivotColumns[i].Format + "}";
                                key = string.Format(CultureInfo.CurrentUICulture, str, key);
                            }
                            else
                                key = key.ToString();
                        }
                        else
                        {
                            key = blankValue;
                            blank2 = true;
                        }

                        colKeys.Add(key);
                        tableKeys.Add(key);
                    }
                    #endregion
                    #region Table adding

                    int index;
                    var blankAddedForColumn = blank2;
                    // A negative result from AddIfUnique is taken as a new entry. It gets one
                    // fresh summary per calculation, each combined with this record's value, and
                    // index is reused as the position in calcValues. Otherwise index points at the
                    // existing entry, whose summaries absorb the values.
                    if ((index = columnKeysCalcValues.AddIfUnique(column = new KeysCalculationValues { Keys = colKeys, Comparers = columnComparers }, blankAddedForColumn)) < 0)
                    {
                        index = 0;
                        column.Values = new List<SummaryBase>();

                        foreach (PivotComputationInfo pci in PivotCalculations)
                        {
                            columnSummaryBase = pci.Summary.GetInstance();
                            columnSummaryBase.ShowNullAsBlank = ShowNullAsBlank;
                            columnSummaryBase.Combine(calcValues[index++]);
                            column.Values.Add(columnSummaryBase);
                        }
                    }
                    else
                    {
                        column = columnKeysCalcValues[index] as KeysCalculationValues;
                        for (int i = 0; i < PivotCalculations.Count; i++)
                        {
                            if (column != null && column.Values[i] != null)
                            {
                                column.Values[i].ShowNullAsBlank = ShowNullAsBlank;
                                column.Values[i].Combine(calcValues[i]);
                            }
                        }
                    }
                    // Same accumulation for the row key list; column is reused as the current
                    // entry.
                    var blankAddedForRowDim = blank1;
                    if ((index = rowKeysCalcValues.AddIfUnique(column = new KeysCalculationValues { Keys = rowKeys, Comparers = rowComparers }, blankAddedForRowDim)) < 0)
                    {
                        index = 0;
                        column.Values = new List<SummaryBase>();

                        foreach (PivotComputationInfo pci in PivotCalculations)
                        {
                            columnSummaryBase = pci.Summary.GetInstance();
                            columnSummaryBase.ShowNullAsBlank = ShowNullAsBlank;
                            columnSummaryBase.Combine(calcValues[index++]);
                            column.Values.Add(columnSummaryBase);
                        }
                    }
                    else
                    {
                        column = rowKeysCalcValues[index] as KeysCalculationValues;
                        for (int i = 0; i < PivotCalculations.Count; i++)
                        {
                            if (column != null && column.Values != null)
                            {
                                column.Values[i].ShowNullAsBlank = ShowNullAsBlank;
                                column.Values[i].Combine(calcValues[i]);
                            }
                        }
                    }

                    // The table entry is added without comparers or a blank flag; it is left in
                    // column, so it is the entry that receives the raw record.
                    if ((index = tableKeysCalcValues.AddIfUnique(column = new KeysCalculationValues { Keys = tableKeys })) < 0)
                    {
                        index = 0;
                        column.Values = new List<SummaryBase>();

                        foreach (PivotComputationInfo pci in PivotCalculations)
                        {
                            columnSummaryBase = pci.Summary.GetInstance();
                            columnSummaryBase.ShowNullAsBlank = ShowNullAsBlank;
                            columnSummaryBase.Combine(calcValues[index++]);
                            column.Values.Add(columnSummaryBase);
                        }
                    }
                    else
                    {
                        column = tableKeysCalcValues[index] as KeysCalculationValues;
                        for (int i = 0; i < PivotCalculations.Count; i++)
                        {
                            if (column != null && column.Values != null)
                            {
                                column.Values[i].ShowNullAsBlank = ShowNullAsBlank;
                                column.Values[i].Combine(calcValues[i]);
                            }
                        }
                    }
                    if (CacheRawValues)
                        column.RawValues.Add(item);
                    #endregion
                }

                // No record survived filtering: the grid becomes a single top-left cell showing
                // EmptyPivotString, and the return skips restoring the row filter and the unique
                // counts.
                if (filterAppliedOnAllRecords)//no elements in the list
                {
                    rowCount = 1;
                    emptyPivot = true;
                    columnCount = 1;
                    pivotValues = new PivotCellInfos(1, 1);
                    pivotValues[0, 0] = new PivotCellInfo();

                    pivotValues[0, 0].CellType = PivotCellType.TopLeftCell;
                    pivotValues[0, 0].Value = EmptyPivotString;
                    pivotValues[0, 0].FormattedText = EmptyPivotString;
                    return;
                }
                // Puts the saved filter text back on the iterated view.
                if (isBinded)
                    (dataSource as DataView).RowFilter = filter;
                #endregion
            }
            DoUniqueValuesCount(PivotColumns, columnKeysCalcValues, 1);
            DoUniqueValuesCount(PivotRows, rowKeysCalcValues, 1);
            // Marks population complete unless NotPopulated is false.
            if (this.NotPopulated != false)
            {
                populationStatus = 1;
            }

        }

        /// <summary>
        /// The property table is built once, from the first non-null component's type, and cached
        /// in lookUp; later calls reuse it for any component. A name missing from the table yields
        /// null, and the callers then read the value through the descriptor.
        /// </summary>
        internal object GetReflectedValue(object component, string property)
        {
            object returnValue = null;
            PropertyInfo pI = null;

            if (lookUp == null && component != null)
            {
                var pInfo = component.GetType().GetProperties();

                lookUp = new Dictionary<string, PropertyInfo>();
                foreach (var p in pInfo)
                {
                    lookUp.Add(p.Name, p);
                }
            }

            if (lookUp != null && lookUp.TryGetValue(property, out pI))
                returnValue = pI.GetValue(component, null);

            return returnValue;
        }
        #endregion
        /// <summary>
        /// Populates the calculations.
        /// </summary>
        private void DoCalculationTable()
        {
            // Without calculations there is nothing to place.
            if (PivotCalculations.Count == 0) return;
            int valueRowCount = valuesArea.GetLength(0);
            int valueColumnCount = valuesArea.GetLength(1);
            for (int i = 0; i < valueRowCount; i++)
            {
                // Columns advance in groups of PivotCalculations.Count, one group per row and
                // column key pair. GetKeyAt builds that pair's combined key, shifted by rowOffSet
                // and colOffSet, for a binary search in the sorted table list.
                for (int j = 0; j < valueColumnCount; j += PivotCalculations.Count)
                {
                    int index = tableKeysCalcValues.BinarySearch(new KeysCalculationValues { Keys = GetKeyAt(i + rowOffSet, j + colOffSet) });
                    // Found: the cell group takes the accumulated summaries in calculation order.
                    if (index > -1)
                    {
                        for (int k = 0; k < PivotCalculations.Count; k++)
                        {
                            valuesArea[i, j + k] = (tableKeysCalcValues[index] as KeysCalculationValues).Values[k];
                            valuesArea[i, j + k].ShowNullAsBlank = ShowNullAsBlank;
                        }
                    }
                    else
                    {
                        // Missing key: a fresh summary is made per calculation. It is stored
                        // combined with the null default when blanks are not shown, and combined
                        // with the default when one is set. With ShowNullAsBlank on and no
                        // default, the slot is not assigned, though count still advances.
                        int count = 0;
                        SummaryBase summary;
                        foreach (PivotComputationInfo pi in PivotCalculations)
                        {
                            summary = pi.Summary.GetInstance();
                            summary.ShowNullAsBlank = ShowNullAsBlank;
                            if (!ShowNullAsBlank && pi.DefaultValue == null)
                            {
                                summary.Combine(pi.DefaultValue);
                                valuesArea[i, j + count] = summary;
                                
                            }
                            else if (pi.DefaultValue != null)
                            {
                                summary.Combine(pi.DefaultValue);
                                valuesArea[i, j + count] = summary;
                            }

                            count++;
                        }
                    }

                }
            }
            // Totals are computed now unless they are left to on-demand calculation.
            if (!this.EnableOnDemandCalculations)
                this.ProcessTotals3();
        }
    }
}
