/*
 * Applies the border part of a built-in pivot table style to a pivot layout grid that has already
 * been built, by writing line styles and RGB colors into each cell's XF.Borders. One method
 * switches on the chosen style. Each case walks rows 0 through layout.maxRowCount and columns 0
 * through layout.maxColumnCount inclusive, reads the PivotTablePartStyle flags stored on each
 * cell, and sets its top, bottom, left or right edges. Most cases find the last row carrying the
 * HeaderRow flag and draw a rule under it; others outline the whole grid, rule column subheadings,
 * or frame subtotal columns. The part flags must be assigned to the layout cells before this runs,
 * because they are only read here. A null style, or a style with no case, leaves every border
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Syncfusion.XlsIO.Implementation.PivotTables
{
    public partial class PivotTableStyleRenderer
    {
        #region Methods

        #region Internal Methods

        /// <summary>
        /// Writes the borders for one built-in style into layout in place and returns nothing.
        /// Cells are reached through the two-index indexer layout[i, j]. maxRowCount and
        /// maxColumnCount are used as inclusive last indexes, so a grid of 3 rows and 4 columns is
        /// expected to report 2 and 3. When two writes hit the same edge, the later one wins. That
        /// is why several cases draw general edges first and the header or row-0 edges last.
        /// </summary>
        internal void DrawPivotBorder(PivotTableLayout layout, PivotBuiltInStyles? buildInStyles)
        {
            // Gate used only by the Medium8 to Medium21 cases. While it stays true,
            // SubtotalColumn1 cells receive a top edge. It turns false at the end of the first row
            // in which such a top edge was drawn, so only that first row gets the top rule.
            bool flag = true;
            // Set once any SubtotalColumn1 cell has received its top edge. The row loops of
            // Medium8 to Medium21 check it after finishing each row in order to switch flag off.
            // It is never reset during a call, so it records whether the first qualifying row has
            // been passed.
            bool validBorders = false;
            // Column indexes in which a SubtotalColumn1 cell has been seen; only Medium8 to
            // Medium14 read it. The scan goes row by row, so a column enters the list on the first
            // row where the flag appears. Every later cell in that column, in the same row and in
            // the rows below, is then framed. The index is added again for each qualifying row, so
            // duplicates pile up, but Contains still gives the right answer.
            List<int> validColumns = new List<int>();
            // The parameter is a nullable enum. A null value, or any style without a case below,
            // matches nothing, so the method ends without touching any border.
            switch (buildInStyles)
            {
                // PivotStyleLight1 draws only two thin horizontal rules in (128, 128, 128): one
                // along the top of row 0 and one under the last header row. Light2 to Light7
                // repeat this pattern and change only the color.
                case PivotBuiltInStyles.PivotStyleLight1:
                    {
                        // Greatest header row index found so far. It starts at 0, so a layout with
                        // no HeaderRow-flagged cell still gets its lower rule, under row 0.
                        int headerRow = 0;
                        // Full scan of the grid that keeps the largest row index holding at least
                        // one HeaderRow cell. Example: header flags in rows 0 and 1 and data from
                        // row 2 on leave headerRow at 1.
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            for (int j = 0; j <= layout.maxColumnCount; j++)
                            {
                                // Bitwise test on the part flags. A cell may carry several parts
                                // at once, so comparing for equality would miss combined values.
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                    if (i > headerRow)
                                        headerRow = i;
                            }
                        }
                        // Second pass across every column. It runs after the scan so that
                        // headerRow is final before any bottom edge is written.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // The top edge of every cell in row 0 forms the upper rule of the
                            // table.
                            layout[0, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                            layout[0, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(128, 128, 128);
                            // The bottom edge of the last header row closes off the header block.
                            // When headerRow is still 0, row 0 receives both the top rule and the
                            // bottom rule.
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(128, 128, 128);
                        }

                    }
                    break;
                // PivotStyleLight2 uses the same two-rule layout as Light1, in (79, 129, 189).
                case PivotBuiltInStyles.PivotStyleLight2:
                    {
                        // Declared inside the case braces, so each case has its own headerRow and
                        // the name can be reused in every case.
                        int headerRow = 0;
                        // Keeps the greatest row index that has a HeaderRow flag. Because of the i
                        // > headerRow test, a lower header row always replaces one above it.
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            for (int j = 0; j <= layout.maxColumnCount; j++)
                            {
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                    if (i > headerRow)
                                        headerRow = i;
                            }
                        }
                        // Writes both rules column by column, so each rule spans the full width
                        // from column 0 to maxColumnCount.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // Row 0 top edge, thin, in (79, 129, 189).
                            layout[0, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                            layout[0, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(79, 129, 189);
                            // Header bottom rule in the same color. With header rows 0 to 2 it
                            // lands on row 2.
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(79, 129, 189);
                        }

                    }
                    break;
                // PivotStyleLight3 draws the two thin rules of Light1 in (192, 80, 77).
                case PivotBuiltInStyles.PivotStyleLight3:
                    {
                        // Starts at row 0, which is also the fallback row for the lower rule when
                        // no cell is flagged as header.
                        int headerRow = 0;
                        // Header search over the whole grid. Only the row index matters, not which
                        // column held the flag.
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            for (int j = 0; j <= layout.maxColumnCount; j++)
                            {
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                    if (i > headerRow)
                                        headerRow = i;
                            }
                        }
                        // Drawing pass, run once the header search has finished.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // Upper table rule on row 0 in (192, 80, 77).
                            layout[0, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                            layout[0, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(192, 80, 77);
                            // Lower header rule. Example: if only row 0 is flagged as header, row
                            // 0 gets both the top rule and this bottom rule.
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(192, 80, 77);
                        }
                    }
                    break;
                // PivotStyleLight4 is the two-rule Light1 pattern in (155, 187, 89).
                case PivotBuiltInStyles.PivotStyleLight4:
                    {
                        // Fallback of 0 covers layouts without any header cell.
                        int headerRow = 0;
                        // Searches every cell for the last header row. A layout whose header flags
                        // sit in rows 0 to 3 yields 3.
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            for (int j = 0; j <= layout.maxColumnCount; j++)
                            {
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                    if (i > headerRow)
                                        headerRow = i;
                            }
                        }
                        // Applies the rules across all columns up to and including maxColumnCount.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // Top rule of the table, on row 0.
                            layout[0, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                            layout[0, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(155, 187, 89);
                            // Rule under the header block, in the same (155, 187, 89).
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(155, 187, 89);
                        }
                    }
                    break;
                // PivotStyleLight5 is the two-rule Light1 pattern in (128, 100, 162).
                case PivotBuiltInStyles.PivotStyleLight5:
                    {
                        // Row 0 is used when no HeaderRow flag is present.
                        int headerRow = 0;
                        // Locates the greatest HeaderRow row by scanning the full grid.
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            for (int j = 0; j <= layout.maxColumnCount; j++)
                            {
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                    if (i > headerRow)
                                        headerRow = i;
                            }
                        }
                        // Second loop, after the search, so the lower rule goes to the final
                        // header row only.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // Top rule on row 0 in (128, 100, 162).
                            layout[0, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                            layout[0, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(128, 100, 162);
                            // Bottom rule on headerRow in (128, 100, 162).
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(128, 100, 162);
                        }
                    }
                    break;
                // PivotStyleLight6 is the two-rule Light1 pattern in (75, 172, 198).
                case PivotBuiltInStyles.PivotStyleLight6:
                    {
                        // Fallback header row of 0.
                        int headerRow = 0;
                        // Finds the greatest HeaderRow row over all cells.
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            for (int j = 0; j <= layout.maxColumnCount; j++)
                            {
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                    if (i > headerRow)
                                        headerRow = i;
                            }
                        }
                        // Draws the rules over every column once headerRow is known.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // Row 0 top edge in (75, 172, 198).
                            layout[0, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                            layout[0, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(75, 172, 198);
                            // headerRow bottom edge in (75, 172, 198).
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(75, 172, 198);
                        }

                    }
                    break;
                // PivotStyleLight7 is the two-rule Light1 pattern in (247, 150, 70).
                case PivotBuiltInStyles.PivotStyleLight7:
                    {
                        // Fallback header row of 0.
                        int headerRow = 0;
                        // Header search across the whole grid.
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            for (int j = 0; j <= layout.maxColumnCount; j++)
                            {
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                    if (i > headerRow)
                                        headerRow = i;
                            }
                        }
                        // Final drawing loop over all columns.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // Upper rule on row 0 in (247, 150, 70).
                            layout[0, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                            layout[0, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(247, 150, 70);
                            // Rule under the last header row in (247, 150, 70).
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(247, 150, 70);
                        }
                    }
                    break;
                // PivotStyleLight8 combines several edges in (128, 128, 128): a thick top rule, a
                // medium rule under the header, and medium side edges on the header and grand
                // total rows. It also draws thin bottom lines in (166, 166, 166) under the last
                // row of each ColumnSubHeading1 run. Light9 to Light14 repeat this structure with
                // their own colors.
                case PivotBuiltInStyles.PivotStyleLight8:
                    {
                        // Grows during the single pass below, so inside that loop it holds the
                        // greatest header row reached so far, not the final one.
                        int headerRow = 0;
                        // One pass does the header search and the per-cell edges together. Edges
                        // that depend on headerRow are written relative to the value at that
                        // moment.
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            for (int j = 0; j <= layout.maxColumnCount; j++)
                            {
                                // Header cells are handled first in each iteration, so the running
                                // headerRow is up to date before the side-edge step later in the
                                // same iteration.
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                {
                                    // Raises headerRow to the current row when this row is lower
                                    // than any header seen so far.
                                    if (i > headerRow)
                                        headerRow = i;
                                    // Clears the bottom edge of every header cell, so no line is
                                    // drawn between stacked header rows. The color is still
                                    // assigned, but with line style None no line shows. The loop
                                    // after this pass puts back a bottom edge on the last header
                                    // row only.
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.None;
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(128, 128, 128);
                                }
                                // Grand total row cells get a medium edge only at the outer sides:
                                // left on column 0 and right on the last column.
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.GrandTotalRow) != 0)
                                {
                                    if (j == 0)
                                    {
                                        // Medium left edge closing the grand total row at column
                                        // 0.
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Medium;
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(128, 128, 128);
                                    }
                                    if (j == layout.maxColumnCount)
                                    {
                                        // Medium right edge closing the grand total row at the
                                        // last column.
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Medium;
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(128, 128, 128);
                                    }
                                }
                                // Runs for every cell, not only header cells. At the last column
                                // it gives the current headerRow a medium right edge; at column 0
                                // it gives a medium left edge. Because headerRow grows during the
                                // pass, each header row in turn gets these side edges, and after
                                // the headers the final header row is rewritten. Example: headers
                                // in rows 0 and 1 give both rows side edges. With a single column
                                // only the right edge is set, because of the else.
                                if (j == layout.maxColumnCount)
                                {
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Medium;
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(128, 128, 128);
                                }
                                else if (j == 0)
                                {
                                    // Left side edge for the current headerRow, written when the
                                    // scan is at column 0.
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Medium;
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(128, 128, 128);
                                }
                                // Gives a thin bottom line to a ColumnSubHeading1 cell whose cell
                                // directly below is not ColumnSubHeading1, that is, the last row
                                // of a run of such cells. The line is skipped if the cell is also
                                // in any of the three subtotal columns. Example: ColumnSubHeading1
                                // in rows 3 and 4 of a column, and not in row 5, marks only row 4.
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.ColumnSubHeading1) != 0 && (layout[i + 1, j].PivotTablePartStyle & PivotTableParts.ColumnSubHeading1) == 0 && (layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn1) == 0 && (layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn2) == 0 && (layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn3) == 0)
                                {
                                    // The subheading line uses (166, 166, 166), lighter than the
                                    // (128, 128, 128) frame.
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(166, 166, 166);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                                }
                            }
                        }

                        // Runs after the pass, so its edges override anything written there. In
                        // particular, the header bottom set to None above is replaced on the last
                        // header row only.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // Thick top rule on row 0. It overrides any top edge the pass may have
                            // left there.
                            layout[0, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thick;
                            layout[0, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(128, 128, 128);
                            // Medium rule under the final headerRow, now that the search is
                            // complete.
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Medium;
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(128, 128, 128);
                        }
                    }
                    break;
                // PivotStyleLight9 has the Light8 structure in (79, 129, 189). Its subheading
                // lines use (220, 230, 241).
                case PivotBuiltInStyles.PivotStyleLight9:
                    {
                        // Running greatest header row, starting at 0.
                        int headerRow = 0;
                        // Combined pass: header search, header bottom clearing, grand total and
                        // header side edges, and subheading lines.
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            for (int j = 0; j <= layout.maxColumnCount; j++)
                            {
                                // HeaderRow flag test for the current cell.
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                {
                                    // Header rows only move headerRow downward.
                                    if (i > headerRow)
                                        headerRow = i;
                                    // Removes the line under each header cell. The color (79, 129,
                                    // 189) is stored even though no line is drawn.
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.None;
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(79, 129, 189);
                                }
                                // Outer side edges for grand total cells, medium in (79, 129,
                                // 189).
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.GrandTotalRow) != 0)
                                {
                                    // Column 0 grand total cell gets the left edge.
                                    if (j == 0)
                                    {
                                        // Left edge of the grand total row.
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Medium;
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(79, 129, 189);
                                    }
                                    // Last-column grand total cell gets the right edge.
                                    if (j == layout.maxColumnCount)
                                    {
                                        // Right edge of the grand total row.
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Medium;
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(79, 129, 189);
                                    }
                                }
                                // Side edges of the header row reached so far. They are rewritten
                                // on every row of the scan, so the final header row keeps them.
                                if (j == layout.maxColumnCount)
                                {
                                    // Right edge on headerRow at the last column.
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Medium;
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(79, 129, 189);
                                }
                                else if (j == 0)
                                {
                                    // Left edge on headerRow at column 0.
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Medium;
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(79, 129, 189);
                                }

                                // Same end-of-run test as in Light8: this cell is
                                // ColumnSubHeading1, the cell below is not, and no subtotal column
                                // flag is set.
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.ColumnSubHeading1) != 0 && (layout[i + 1, j].PivotTablePartStyle & PivotTableParts.ColumnSubHeading1) == 0 && (layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn1) == 0 && (layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn2) == 0 && (layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn3) == 0)
                                {
                                    // Thin line in (220, 230, 241) under the run.
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(220, 230, 241);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                                }
                            }
                        }

                        // Post-pass rules that take precedence over the pass.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // Thick top rule on row 0 in (79, 129, 189).
                            layout[0, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thick;
                            layout[0, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(79, 129, 189);
                            // Medium rule under the last header row. It replaces the None bottom
                            // written during the pass.
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Medium;
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(79, 129, 189);
                        }
                    }
                    break;
                // PivotStyleLight10 has the Light8 structure in (192, 80, 77), with subheading
                // lines in (242, 220, 219).
                case PivotBuiltInStyles.PivotStyleLight10:
                    {
                        // Running header row index, starting at 0.
                        int headerRow = 0;
                        // Single pass; headerRow may still rise while edges are being written.
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            for (int j = 0; j <= layout.maxColumnCount; j++)
                            {
                                // Header cells have their bottom edge removed below.
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                {
                                    if (i > headerRow)
                                        headerRow = i;
                                    // No line between header rows; the last one is restored after
                                    // the pass.
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.None;
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(192, 80, 77);
                                }
                                // Grand total row cells at column 0 and the last column get medium
                                // side edges in (192, 80, 77).
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.GrandTotalRow) != 0)
                                {
                                    if (j == 0)
                                    {
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Medium;
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(192, 80, 77);
                                    }
                                    if (j == layout.maxColumnCount)
                                    {
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Medium;
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(192, 80, 77);
                                    }
                                }
                                // Side edges for the header row found so far, on the last column
                                // and on column 0.
                                if (j == layout.maxColumnCount)
                                {
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Medium;
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(192, 80, 77);
                                }
                                else if (j == 0)
                                {
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Medium;
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(192, 80, 77);
                                }

                                // Marks only the lowest cell of each ColumnSubHeading1 run that
                                // lies outside subtotal columns 1 to 3.
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.ColumnSubHeading1) != 0 && (layout[i + 1, j].PivotTablePartStyle & PivotTableParts.ColumnSubHeading1) == 0 && (layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn1) == 0 && (layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn2) == 0 && (layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn3) == 0)
                                {
                                    // Line color (242, 220, 219) for the subheading run.
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(242, 220, 219);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                                }
                            }
                        }

                        // Final rules, written after every per-cell edge.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // Thick table top in (192, 80, 77).
                            layout[0, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thick;
                            layout[0, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(192, 80, 77);
                            // Medium header bottom in (192, 80, 77).
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Medium;
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(192, 80, 77);
                        }
                    }
                    break;
                // PivotStyleLight11 has the Light8 structure in (155, 187, 89), with subheading
                // lines in (235, 241, 222).
                case PivotBuiltInStyles.PivotStyleLight11:
                    {
                        // Running header row index, starting at 0.
                        int headerRow = 0;
                        // Single combined pass over the grid.
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            for (int j = 0; j <= layout.maxColumnCount; j++)
                            {
                                // Header cells are found and cleared in this branch.
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                {
                                    if (i > headerRow)
                                        headerRow = i;
                                    // Bottom line of the header cell removed; only the last header
                                    // row's bottom comes back later.
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.None;
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(155, 187, 89);
                                }
                                // Grand total row: medium edges on the two outer columns.
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.GrandTotalRow) != 0)
                                {
                                    if (j == 0)
                                    {
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Medium;
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(155, 187, 89);
                                    }
                                    if (j == layout.maxColumnCount)
                                    {
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Medium;
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(155, 187, 89);
                                    }
                                }
                                // Header side edges, written relative to the current headerRow.
                                if (j == layout.maxColumnCount)
                                {
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Medium;
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(155, 187, 89);
                                }
                                else if (j == 0)
                                {
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Medium;
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(155, 187, 89);
                                }

                                // End of a ColumnSubHeading1 run outside the subtotal columns.
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.ColumnSubHeading1) != 0 && (layout[i + 1, j].PivotTablePartStyle & PivotTableParts.ColumnSubHeading1) == 0 && (layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn1) == 0 && (layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn2) == 0 && (layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn3) == 0)
                                {
                                    // Subheading line color (235, 241, 222).
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(235, 241, 222);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                                }
                            }
                        }

                        // Drawn last so these edges override the pass.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // Thick top on row 0.
                            layout[0, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thick;
                            layout[0, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(155, 187, 89);
                            // Medium bottom on the last header row.
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Medium;
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(155, 187, 89);
                        }
                    }
                    break;
                // PivotStyleLight12 has the Light8 structure in (128, 100, 162), with subheading
                // lines in (228, 223, 236).
                case PivotBuiltInStyles.PivotStyleLight12:
                    {
                        // Running header row index, starting at 0.
                        int headerRow = 0;
                        // One pass over rows and columns.
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            for (int j = 0; j <= layout.maxColumnCount; j++)
                            {
                                // Header branch: update headerRow and clear the bottom edge.
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                {
                                    if (i > headerRow)
                                        headerRow = i;
                                    // Clears the inner header lines.
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.None;
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(128, 100, 162);
                                }
                                // Grand total side edges at the outer columns.
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.GrandTotalRow) != 0)
                                {
                                    if (j == 0)
                                    {
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Medium;
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(128, 100, 162);
                                    }
                                    if (j == layout.maxColumnCount)
                                    {
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Medium;
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(128, 100, 162);
                                    }
                                }
                                // Header side edges on the last and first columns.
                                if (j == layout.maxColumnCount)
                                {
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Medium;
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(128, 100, 162);
                                }
                                else if (j == 0)
                                {
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Medium;
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(128, 100, 162);
                                }

                                // Lowest cell of a ColumnSubHeading1 run that is not in a subtotal
                                // column.
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.ColumnSubHeading1) != 0 && (layout[i + 1, j].PivotTablePartStyle & PivotTableParts.ColumnSubHeading1) == 0 && (layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn1) == 0 && (layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn2) == 0 && (layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn3) == 0)
                                {
                                    // Line color (228, 223, 236).
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(228, 223, 236);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                                }
                            }
                        }

                        // Post-pass rules.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // Thick top on row 0 in (128, 100, 162).
                            layout[0, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thick;
                            layout[0, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(128, 100, 162);
                            // Medium rule under the header block.
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Medium;
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(128, 100, 162);
                        }
                    }
                    break;
                // PivotStyleLight13 has the Light8 structure in (75, 172, 198), with subheading
                // lines in (218, 238, 243).
                case PivotBuiltInStyles.PivotStyleLight13:
                    {
                        // Running header row index, starting at 0.
                        int headerRow = 0;
                        // Combined pass.
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            for (int j = 0; j <= layout.maxColumnCount; j++)
                            {
                                // Header detection for the current cell.
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                {
                                    if (i > headerRow)
                                        headerRow = i;
                                    // Removes the line under this header cell.
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.None;
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(75, 172, 198);
                                }
                                // Grand total side edges at columns 0 and maxColumnCount.
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.GrandTotalRow) != 0)
                                {
                                    if (j == 0)
                                    {
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Medium;
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(75, 172, 198);
                                    }
                                    if (j == layout.maxColumnCount)
                                    {
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Medium;
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(75, 172, 198);
                                    }
                                }
                                // Side edges of the header row found so far.
                                if (j == layout.maxColumnCount)
                                {
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Medium;
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(75, 172, 198);
                                }
                                else if (j == 0)
                                {
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Medium;
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(75, 172, 198);
                                }

                                // End-of-run test for ColumnSubHeading1 cells, with subtotal
                                // columns excluded.
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.ColumnSubHeading1) != 0 && (layout[i + 1, j].PivotTablePartStyle & PivotTableParts.ColumnSubHeading1) == 0 && (layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn1) == 0 && (layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn2) == 0 && (layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn3) == 0)
                                {
                                    // Line color (218, 238, 243).
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(218, 238, 243);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                                }
                            }
                        }

                        // Rules written after the pass.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // Thick top on row 0.
                            layout[0, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thick;
                            layout[0, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(75, 172, 198);
                            // Medium header bottom that restores the line cleared during the pass.
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Medium;
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(75, 172, 198);
                        }
                    }
                    break;
                // PivotStyleLight14 has the Light8 structure in (247, 150, 70), with subheading
                // lines in (253, 233, 217).
                case PivotBuiltInStyles.PivotStyleLight14:
                    {
                        // Running header row index, starting at 0.
                        int headerRow = 0;
                        // Combined pass over the grid.
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            for (int j = 0; j <= layout.maxColumnCount; j++)
                            {
                                // Header branch.
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                {
                                    if (i > headerRow)
                                        headerRow = i;
                                    // Inner header bottom lines removed.
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.None;
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(247, 150, 70);
                                }
                                // Medium side edges on the grand total row.
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.GrandTotalRow) != 0)
                                {
                                    if (j == 0)
                                    {
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Medium;
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(247, 150, 70);
                                    }
                                    if (j == layout.maxColumnCount)
                                    {
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Medium;
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(247, 150, 70);
                                    }
                                }
                                // Header side edges on the outer columns.
                                if (j == layout.maxColumnCount)
                                {
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Medium;
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(247, 150, 70);
                                }
                                else if (j == 0)
                                {
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Medium;
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(247, 150, 70);
                                }

                                // Thin line under the last cell of each ColumnSubHeading1 run
                                // outside the subtotal columns.
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.ColumnSubHeading1) != 0 && (layout[i + 1, j].PivotTablePartStyle & PivotTableParts.ColumnSubHeading1) == 0 && (layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn1) == 0 && (layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn2) == 0 && (layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn3) == 0)
                                {
                                    // Line color (253, 233, 217).
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(253, 233, 217);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                                }
                            }
                        }

                        // Final rules.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // Thick top on row 0 in (247, 150, 70).
                            layout[0, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thick;
                            layout[0, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(247, 150, 70);
                            // Medium bottom under the last header row in (247, 150, 70).
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Medium;
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(247, 150, 70);
                        }
                    }
                    break;
                // PivotStyleLight15 draws only a thin rule under the last header row, in (166,
                // 166, 166), with no top rule. Light16 to Light21 do the same in their own colors.
                case PivotBuiltInStyles.PivotStyleLight15:
                    {
                        // Falls back to row 0 when no header is flagged.
                        int headerRow = 0;
                        // Header search over the whole grid.
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            for (int j = 0; j <= layout.maxColumnCount; j++)
                            {
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                    if (i > headerRow)
                                        headerRow = i;
                            }
                        }
                        // Single rule across all columns.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // Thin bottom on headerRow in (166, 166, 166).
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(166, 166, 166);
                        }
                    }
                    break;
                // PivotStyleLight16 draws a thin header rule in (149, 179, 215).
                case PivotBuiltInStyles.PivotStyleLight16:
                    {
                        // Falls back to row 0 when no header is flagged.
                        int headerRow = 0;
                        // Header search, row by row.
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            // This scan bounds each row by its own cell count, layout[i].Count -
                            // 1, rather than by maxColumnCount. The drawing loop below still runs
                            // to maxColumnCount.
                            for (int j = 0; j <= layout[i].Count - 1; j++)
                            {
                                // The row index is kept only if it is greater than the current
                                // headerRow.
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                {
                                    if (i > headerRow)
                                        headerRow = i;
                                }
                            }
                        }
                        // Rule across every column up to maxColumnCount.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // Thin bottom on headerRow in (149, 179, 215).
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(149, 179, 215);
                        }
                    }
                    break;
                // PivotStyleLight17: a thin header rule in (218, 150, 148).
                case PivotBuiltInStyles.PivotStyleLight17:
                    {
                        // Falls back to row 0 when no header is flagged.
                        int headerRow = 0;
                        // Finds the last header row.
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            for (int j = 0; j <= layout.maxColumnCount; j++)
                            {
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                    if (i > headerRow)
                                        headerRow = i;
                            }
                        }
                        // Draws the rule once the search is done.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // Thin header bottom in (218, 150, 148).
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(218, 150, 148);
                        }
                    }
                    break;
                // PivotStyleLight18: a thin header rule in (196, 215, 155).
                case PivotBuiltInStyles.PivotStyleLight18:
                    {
                        // Falls back to row 0 when no header is flagged.
                        int headerRow = 0;
                        // Finds the last header row.
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            for (int j = 0; j <= layout.maxColumnCount; j++)
                            {
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                    if (i > headerRow)
                                        headerRow = i;
                            }
                        }
                        // Draws the rule over all columns.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // Thin header bottom in (196, 215, 155).
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(196, 215, 155);
                        }
                    }
                    break;
                // PivotStyleLight19: a thin header rule in (177, 160, 199).
                case PivotBuiltInStyles.PivotStyleLight19:
                    {
                        // Falls back to row 0 when no header is flagged.
                        int headerRow = 0;
                        // Finds the last header row.
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            for (int j = 0; j <= layout.maxColumnCount; j++)
                            {
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                    if (i > headerRow)
                                        headerRow = i;
                            }
                        }
                        // Draws the rule over all columns.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // Thin header bottom in (177, 160, 199).
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(177, 160, 199);
                        }
                    }
                    break;
                // PivotStyleLight20: a thin header rule in (146, 205, 220).
                case PivotBuiltInStyles.PivotStyleLight20:
                    {
                        // Falls back to row 0 when no header is flagged.
                        int headerRow = 0;
                        // Finds the last header row.
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            for (int j = 0; j <= layout.maxColumnCount; j++)
                            {
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                    if (i > headerRow)
                                        headerRow = i;
                            }
                        }
                        // Draws the rule over all columns.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // Thin header bottom in (146, 205, 220).
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(146, 205, 220);
                        }
                    }
                    break;
                // PivotStyleLight21: a thin header rule in (250, 191, 143).
                case PivotBuiltInStyles.PivotStyleLight21:
                    {
                        // Falls back to row 0 when no header is flagged.
                        int headerRow = 0;
                        // Finds the last header row.
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            for (int j = 0; j <= layout.maxColumnCount; j++)
                            {
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                    if (i > headerRow)
                                        headerRow = i;
                            }
                        }
                        // Draws the rule over all columns.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // Thin header bottom in (250, 191, 143).
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(250, 191, 143);
                        }
                    }
                    break;
                // PivotStyleLight22 draws a thin outline around the whole grid plus a thin rule
                // under the last header row, all in (128, 128, 128). Light23 to Light28 repeat
                // this pattern in their own colors.
                case PivotBuiltInStyles.PivotStyleLight22:
                    {
                        // Running header row index. Only the loop after the pass depends on its
                        // final value.
                        int headerRow = 0;
                        // One pass both finds headerRow and draws the outline. The outline depends
                        // only on a cell's position, so the running headerRow has no effect here.
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            for (int j = 0; j <= layout.maxColumnCount; j++)
                            {
                                // Header search inside the outline pass.
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                    if (i > headerRow)
                                        headerRow = i;
                                // Left edge for every cell in column 0. A cell can take several
                                // outline edges: the corner (0, 0) gets both left and top.
                                if (j == 0)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(128, 128, 128);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Thin;
                                }
                                // Right edge for every cell in the last column. With a single
                                // column, column 0 gets both left and right.
                                if (j == layout.maxColumnCount)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(128, 128, 128);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Thin;
                                }
                                // Top edge on row 0.
                                if (i == 0)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(128, 128, 128);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                                }
                                // Bottom edge on the last row. With a single row, row 0 gets both
                                // top and bottom.
                                if (i == layout.maxRowCount)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(128, 128, 128);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                                }
                            }
                        }

                        // Header rule after the outline. If the last header row is also the last
                        // grid row, it rewrites the same bottom edge.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // Thin header bottom in (128, 128, 128).
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(128, 128, 128);
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                        }
                    }
                    break;
                // PivotStyleLight23: the Light22 outline and header rule in (79, 129, 189).
                case PivotBuiltInStyles.PivotStyleLight23:
                    {
                        // Running header row index, starting at 0.
                        int headerRow = 0;
                        // Combined header search and outline pass.
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            for (int j = 0; j <= layout.maxColumnCount; j++)
                            {
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                    if (i > headerRow)
                                        headerRow = i;
                                // Outline, left side.
                                if (j == 0)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(79, 129, 189);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Thin;
                                }
                                // Outline, right side.
                                if (j == layout.maxColumnCount)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(79, 129, 189);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Thin;
                                }
                                // Outline, top.
                                if (i == 0)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(79, 129, 189);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                                }
                                // Outline, bottom.
                                if (i == layout.maxRowCount)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(79, 129, 189);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                                }
                            }
                        }

                        // Header rule once headerRow is final.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // Thin bottom under the last header row.
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(79, 129, 189);
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                        }
                    }
                    break;
                // PivotStyleLight24: the Light22 outline and header rule in (192, 80, 77).
                case PivotBuiltInStyles.PivotStyleLight24:
                    {
                        // Running header row index, starting at 0.
                        int headerRow = 0;
                        // Combined search and outline pass.
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            for (int j = 0; j <= layout.maxColumnCount; j++)
                            {
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                    if (i > headerRow)
                                        headerRow = i;
                                // Left outline on column 0.
                                if (j == 0)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(192, 80, 77);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Thin;
                                }
                                // Right outline on the last column.
                                if (j == layout.maxColumnCount)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(192, 80, 77);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Thin;
                                }
                                // Top outline on row 0.
                                if (i == 0)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(192, 80, 77);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                                }
                                // Bottom outline on the last row.
                                if (i == layout.maxRowCount)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(192, 80, 77);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                                }
                            }
                        }

                        // Header rule after the pass.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // Thin header bottom in (192, 80, 77).
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(192, 80, 77);
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                        }
                    }
                    break;
                // PivotStyleLight25: the Light22 outline and header rule in (155, 187, 89).
                case PivotBuiltInStyles.PivotStyleLight25:
                    {
                        // Running header row index, starting at 0.
                        int headerRow = 0;
                        // Combined search and outline pass.
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            for (int j = 0; j <= layout.maxColumnCount; j++)
                            {
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                    if (i > headerRow)
                                        headerRow = i;
                                // Left outline.
                                if (j == 0)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(155, 187, 89);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Thin;
                                }
                                // Right outline.
                                if (j == layout.maxColumnCount)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(155, 187, 89);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Thin;
                                }
                                // Top outline.
                                if (i == 0)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(155, 187, 89);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                                }
                                // Bottom outline.
                                if (i == layout.maxRowCount)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(155, 187, 89);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                                }
                            }
                        }

                        // Header rule after the pass.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // Thin header bottom in (155, 187, 89).
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(155, 187, 89);
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                        }
                    }
                    break;
                // PivotStyleLight26: the Light22 outline and header rule in (128, 100, 162).
                case PivotBuiltInStyles.PivotStyleLight26:
                    {
                        // Running header row index, starting at 0.
                        int headerRow = 0;
                        // Combined search and outline pass.
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            for (int j = 0; j <= layout.maxColumnCount; j++)
                            {
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                    if (i > headerRow)
                                        headerRow = i;
                                // Left outline.
                                if (j == 0)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(128, 100, 162);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Thin;
                                }
                                // Right outline.
                                if (j == layout.maxColumnCount)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(128, 100, 162);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Thin;
                                }
                                // Top outline.
                                if (i == 0)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(128, 100, 162);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                                }
                                // Bottom outline.
                                if (i == layout.maxRowCount)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(128, 100, 162);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                                }
                            }
                        }

                        // Header rule after the pass.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // Thin header bottom in (128, 100, 162).
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(128, 100, 162);
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                        }
                    }
                    break;
                // PivotStyleLight27: the Light22 outline and header rule in (75, 172, 198).
                case PivotBuiltInStyles.PivotStyleLight27:
                    {
                        // Running header row index, starting at 0.
                        int headerRow = 0;
                        // Combined search and outline pass.
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            for (int j = 0; j <= layout.maxColumnCount; j++)
                            {
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                    if (i > headerRow)
                                        headerRow = i;
                                // Left outline.
                                if (j == 0)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(75, 172, 198);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Thin;
                                }
                                // Right outline.
                                if (j == layout.maxColumnCount)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(75, 172, 198);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Thin;
                                }
                                // Top outline.
                                if (i == 0)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(75, 172, 198);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                                }
                                // Bottom outline.
                                if (i == layout.maxRowCount)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(75, 172, 198);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                                }
                            }
                        }

                        // Header rule after the pass.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // Thin header bottom in (75, 172, 198).
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(75, 172, 198);
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                        }
                    }
                    break;
                // PivotStyleLight28: the Light22 outline and header rule in (247, 150, 70).
                case PivotBuiltInStyles.PivotStyleLight28:
                    {
                        // Running header row index, starting at 0.
                        int headerRow = 0;
                        // Combined search and outline pass.
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            for (int j = 0; j <= layout.maxColumnCount; j++)
                            {
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                    if (i > headerRow)
                                        headerRow = i;
                                // Left outline.
                                if (j == 0)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(247, 150, 70);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Thin;
                                }
                                // Right outline.
                                if (j == layout.maxColumnCount)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(247, 150, 70);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Thin;
                                }
                                // Top outline.
                                if (i == 0)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(247, 150, 70);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                                }
                                // Bottom outline.
                                if (i == layout.maxRowCount)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(247, 150, 70);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                                }
                            }
                        }

                        // Header rule after the pass.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // Thin header bottom in (247, 150, 70).
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(247, 150, 70);
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                        }
                    }
                    break;
                // PivotStyleMedium1 only draws thin bottom lines in (217, 217, 217). They go under
                // ColumnSubHeading1 cells that are not in subtotal columns 2 or 3 and not in the
                // last column. Unlike Light8, the cell below is not checked, so every such cell
                // gets a line, and SubtotalColumn1 is not excluded. Medium2 to Medium7 differ only
                // in color.
                case PivotBuiltInStyles.PivotStyleMedium1:
                    // Columns outside, rows inside. Each cell is decided only from its own flags
                    // and column, so the traversal order does not change the result.
                    for (int j = 0; j <= layout.maxColumnCount; j++)
                    {
                        // Every row of the current column.
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            // Example with maxColumnCount 4: a ColumnSubHeading1 cell in column 2
                            // qualifies, but the same cell in column 4 does not.
                            if ((layout[i, j].PivotTablePartStyle & PivotTableParts.ColumnSubHeading1) != 0 && (layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn2) == 0 && (layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn3) == 0 && j != layout.maxColumnCount)
                            {
                                // The color is assigned before the line style in these cases. Each
                                // edge is a separate write on the same border.
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(217, 217, 217);
                                // Thin line under the qualifying cell.
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                            }
                        }
                    }
                    break;
                // PivotStyleMedium2: the Medium1 subheading lines in (184, 204, 228).
                case PivotBuiltInStyles.PivotStyleMedium2:
                    // Column-major scan, as in Medium1.
                    for (int j = 0; j <= layout.maxColumnCount; j++)
                    {
                        // All rows of the column.
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            // ColumnSubHeading1 cell, outside subtotal columns 2 and 3, not in the
                            // last column.
                            if ((layout[i, j].PivotTablePartStyle & PivotTableParts.ColumnSubHeading1) != 0 && (layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn2) == 0 && (layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn3) == 0 && j != layout.maxColumnCount)
                            {
                                // Line color (184, 204, 228).
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(184, 204, 228);
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                            }
                        }
                    }
                    break;
                // PivotStyleMedium3: the Medium1 subheading lines in (230, 184, 183).
                case PivotBuiltInStyles.PivotStyleMedium3:
                    // Column-major scan.
                    for (int j = 0; j <= layout.maxColumnCount; j++)
                    {
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            // Same qualifying test as Medium1.
                            if ((layout[i, j].PivotTablePartStyle & PivotTableParts.ColumnSubHeading1) != 0 && (layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn2) == 0 && (layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn3) == 0 && j != layout.maxColumnCount)
                            {
                                // Line color (230, 184, 183).
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(230, 184, 183);
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                            }
                        }
                    }
                    break;
                // PivotStyleMedium4: the Medium1 subheading lines in (216, 228, 188).
                case PivotBuiltInStyles.PivotStyleMedium4:
                    // Column-major scan.
                    for (int j = 0; j <= layout.maxColumnCount; j++)
                    {
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            // Same qualifying test as Medium1.
                            if ((layout[i, j].PivotTablePartStyle & PivotTableParts.ColumnSubHeading1) != 0 && (layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn2) == 0 && (layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn3) == 0 && j != layout.maxColumnCount)
                            {
                                // Line color (216, 228, 188).
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(216, 228, 188);
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                            }
                        }
                    }
                    break;
                // PivotStyleMedium5: the Medium1 subheading lines in (204, 192, 218).
                case PivotBuiltInStyles.PivotStyleMedium5:
                    // Column-major scan.
                    for (int j = 0; j <= layout.maxColumnCount; j++)
                    {
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            // Same qualifying test as Medium1.
                            if ((layout[i, j].PivotTablePartStyle & PivotTableParts.ColumnSubHeading1) != 0 && (layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn2) == 0 && (layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn3) == 0 && j != layout.maxColumnCount)
                            {
                                // Line color (204, 192, 218).
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(204, 192, 218);
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                            }
                        }
                    }
                    break;
                // PivotStyleMedium6: the Medium1 subheading lines in (183, 222, 232).
                case PivotBuiltInStyles.PivotStyleMedium6:
                    // Column-major scan.
                    for (int j = 0; j <= layout.maxColumnCount; j++)
                    {
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            // Same qualifying test as Medium1.
                            if ((layout[i, j].PivotTablePartStyle & PivotTableParts.ColumnSubHeading1) != 0 && (layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn2) == 0 && (layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn3) == 0 && j != layout.maxColumnCount)
                            {
                                // Line color (183, 222, 232).
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(183, 222, 232);
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                            }
                        }
                    }
                    break;
                // PivotStyleMedium7: the Medium1 subheading lines in (252, 213, 180).
                case PivotBuiltInStyles.PivotStyleMedium7:
                    // Column-major scan.
                    for (int j = 0; j <= layout.maxColumnCount; j++)
                    {
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            // Same qualifying test as Medium1.
                            if ((layout[i, j].PivotTablePartStyle & PivotTableParts.ColumnSubHeading1) != 0 && (layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn2) == 0 && (layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn3) == 0 && j != layout.maxColumnCount)
                            {
                                // Line color (252, 213, 180).
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(252, 213, 180);
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                            }
                        }
                    }
                    break;
                // PivotStyleMedium8 frames subtotal columns. The first row containing
                // SubtotalColumn1 cells gets a thin top edge on those cells. Every SubtotalColumn1
                // cell, and every later cell in the same columns, gets side edges in (191, 191,
                // 191). Row 0 gets a medium top rule in (0, 0, 0). It uses flag, validBorders and
                // validColumns, which start fresh on each call.
                case PivotBuiltInStyles.PivotStyleMedium8:
                    // Must run row by row from the top. validColumns and flag depend on which rows
                    // have already been seen.
                    for (int i = 0; i <= layout.maxRowCount; i++)
                    {
                        // Left to right within the row. A column added at this cell affects the
                        // Contains check for this same cell.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // SubtotalColumn1 cell: record its column and give it thin side edges.
                            if ((layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn1) != 0)
                            {
                                // Records the column. From here on, the Contains check below
                                // frames this column in every remaining row.
                                validColumns.Add(j);
                                // Only while no earlier row has produced a top edge.
                                if (flag)
                                {
                                    // Thin top edge in (191, 191, 191) that opens the subtotal
                                    // column.
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(191, 191, 191);
                                    // Marks that this row drew a top edge, so the gate closes
                                    // after the row.
                                    validBorders = true;
                                }
                                // Thin right edge. The Contains block below writes it again.
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Thin;
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(191, 191, 191);
                                // Thin left edge. It is replaced by a medium one below, because
                                // this cell's column is now in validColumns.
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(191, 191, 191);
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Thin;
                            }
                            // Written after the subtotal top edge, so on row 0 a SubtotalColumn1
                            // cell ends up with the medium (0, 0, 0) top, not the thin one.
                            if (i == 0)
                            {
                                // Medium top rule across row 0 in (0, 0, 0).
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(0, 0, 0);
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Medium;
                            }
                            // Also true for the current cell if its column was just added, so its
                            // side edges are rewritten here. Example: SubtotalColumn1 first
                            // appears at (2, 3). Cells (2, 3), (3, 3) and so on down to
                            // maxRowCount get these edges, while (0, 3) and (1, 3) keep theirs.
                            if (validColumns.Contains(j))
                            {

                                // Thin right edge on every cell of a tracked column.
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Thin;
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(191, 191, 191);
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(191, 191, 191);
                                // The left edge becomes medium for tracked columns in Medium8. It
                                // overrides the thin left edge set above.
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Medium;
                            }
                        }
                        // Checked once per row, after all its columns. Any top edge drawn in this
                        // row closes the gate. In the example above, row 3's SubtotalColumn1 cells
                        // get side edges but no top edge.
                        if (validBorders == true)
                            flag = false;
                    }
                    break;
                // PivotStyleMedium9: the Medium8 subtotal framing in (184, 204, 228), with the
                // row-0 rule in (54, 96, 146).
                case PivotBuiltInStyles.PivotStyleMedium9:
                    // Top-to-bottom row order, needed for the flag gate and column tracking.
                    for (int i = 0; i <= layout.maxRowCount; i++)
                    {
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // SubtotalColumn1 cell found.
                            if ((layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn1) != 0)
                            {
                                // Column tracked for all remaining rows.
                                validColumns.Add(j);
                                // Top edge only in the first row that contains subtotal cells.
                                if (flag)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(184, 204, 228);
                                    // Closes the gate at the end of this row.
                                    validBorders = true;
                                }
                                // Thin side edges on the subtotal cell.
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Thin;
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(184, 204, 228);
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(184, 204, 228);
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Thin;
                            }
                            // Row 0 rule, written after the subtotal top so it wins on row 0.
                            if (i == 0)
                            {
                                // Row 0 top in (54, 96, 146), medium.
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(54, 96, 146);
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Medium;
                            }
                            // Cells in tracked columns, including the current one, get side edges
                            // again.
                            if (validColumns.Contains(j))
                            {

                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Thin;
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(184, 204, 228);
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(184, 204, 228);
                                // Medium left edge for tracked columns, as in Medium8.
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Medium;
                            }
                        }
                        // Turns flag off after the first row that drew a subtotal top edge.
                        if (validBorders == true)
                            flag = false;
                    }
                    break;
                // PivotStyleMedium10: subtotal framing in (230, 184, 183), row-0 rule in (150, 54,
                // 52). Unlike Medium8 and Medium9, tracked columns keep a thin left edge.
                case PivotBuiltInStyles.PivotStyleMedium10:
                    // Row order matters for the flag gate and validColumns.
                    for (int i = 0; i <= layout.maxRowCount; i++)
                    {
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // SubtotalColumn1 cell found.
                            if ((layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn1) != 0)
                            {
                                // Column added to the tracked list.
                                validColumns.Add(j);
                                // Top edge only for the first subtotal row.
                                if (flag)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(230, 184, 183);
                                    validBorders = true;
                                }
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Thin;
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(230, 184, 183);
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(230, 184, 183);
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Thin;
                            }
                            // Row 0 rule, applied after the subtotal top edge.
                            if (i == 0)
                            {
                                // Medium top in (150, 54, 52).
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(150, 54, 52);
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Medium;
                            }
                            // Side edges for every cell in a tracked column.
                            if (validColumns.Contains(j))
                            {

                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Thin;
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(230, 184, 183);
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(230, 184, 183);
                                // Left edge stays thin in this style.
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Thin;
                            }
                        }
                        // Gate closes after the first row with a subtotal top.
                        if (validBorders == true)
                            flag = false;
                    }
                    break;
                // PivotStyleMedium11: subtotal framing in (216, 228, 188), row-0 rule in (118,
                // 147, 60), thin left edges on tracked columns.
                case PivotBuiltInStyles.PivotStyleMedium11:
                    // Row-by-row scan, top first.
                    for (int i = 0; i <= layout.maxRowCount; i++)
                    {
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // SubtotalColumn1 cell found.
                            if ((layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn1) != 0)
                            {
                                // Column tracked from this row down.
                                validColumns.Add(j);
                                if (flag)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(216, 228, 188);
                                    validBorders = true;
                                }
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Thin;
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(216, 228, 188);
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(216, 228, 188);
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Thin;
                            }
                            // Row 0 rule after the subtotal top edge.
                            if (i == 0)
                            {
                                // Medium top in (118, 147, 60).
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(118, 147, 60);
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Medium;
                            }
                            // Tracked columns get side edges.
                            if (validColumns.Contains(j))
                            {

                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Thin;
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(216, 228, 188);
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(216, 228, 188);
                                // Thin left edge.
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Thin;
                            }
                        }
                        // Gate closes after the first qualifying row.
                        if (validBorders == true)
                            flag = false;
                    }
                    break;
                // PivotStyleMedium12: subtotal framing in (204, 192, 218), row-0 rule in (96, 73,
                // 122), thin left edges on tracked columns.
                case PivotBuiltInStyles.PivotStyleMedium12:
                    // Row-by-row scan, top first.
                    for (int i = 0; i <= layout.maxRowCount; i++)
                    {
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // SubtotalColumn1 cell found.
                            if ((layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn1) != 0)
                            {
                                // Column tracked from this row down.
                                validColumns.Add(j);
                                if (flag)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(204, 192, 218);
                                    validBorders = true;
                                }
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Thin;
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(204, 192, 218);
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(204, 192, 218);
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Thin;
                            }
                            // Row 0 rule after the subtotal top edge.
                            if (i == 0)
                            {
                                // Medium top in (96, 73, 122).
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(96, 73, 122);
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Medium;
                            }
                            // Tracked columns get side edges.
                            if (validColumns.Contains(j))
                            {

                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Thin;
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(204, 192, 218);
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(204, 192, 218);
                                // Thin left edge.
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Thin;
                            }
                        }
                        // Gate closes after the first qualifying row.
                        if (validBorders == true)
                            flag = false;
                    }
                    break;
                // PivotStyleMedium13: subtotal framing in (183, 222, 232), row-0 rule in (49, 134,
                // 155), thin left edges on tracked columns.
                case PivotBuiltInStyles.PivotStyleMedium13:
                    // Row-by-row scan, top first.
                    for (int i = 0; i <= layout.maxRowCount; i++)
                    {
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // SubtotalColumn1 cell found.
                            if ((layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn1) != 0)
                            {
                                // Column tracked from this row down.
                                validColumns.Add(j);
                                if (flag)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(183, 222, 232);
                                    validBorders = true;
                                }
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Thin;
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(183, 222, 232);
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(183, 222, 232);
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Thin;
                            }
                            // Row 0 rule after the subtotal top edge.
                            if (i == 0)
                            {
                                // Medium top in (49, 134, 155).
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(49, 134, 155);
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Medium;
                            }
                            // Tracked columns get side edges.
                            if (validColumns.Contains(j))
                            {

                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Thin;
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(183, 222, 232);
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(183, 222, 232);
                                // Thin left edge.
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Thin;
                            }
                        }
                        // Gate closes after the first qualifying row.
                        if (validBorders == true)
                            flag = false;
                    }
                    break;
                // PivotStyleMedium14: subtotal framing in (252, 213, 180), row-0 rule in (226,
                // 107, 10), thin left edges on tracked columns.
                case PivotBuiltInStyles.PivotStyleMedium14:
                    // Row-by-row scan, top first.
                    for (int i = 0; i <= layout.maxRowCount; i++)
                    {
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // SubtotalColumn1 cell found.
                            if ((layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn1) != 0)
                            {
                                // Column tracked from this row down.
                                validColumns.Add(j);
                                if (flag)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(252, 213, 180);
                                    validBorders = true;
                                }
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Thin;
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(252, 213, 180);
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(252, 213, 180);
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Thin;
                            }
                            // Row 0 rule after the subtotal top edge.
                            if (i == 0)
                            {
                                // Medium top in (226, 107, 10).
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(226, 107, 10);
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Medium;
                            }
                            // Tracked columns get side edges.
                            if (validColumns.Contains(j))
                            {

                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Thin;
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(252, 213, 180);
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(252, 213, 180);
                                // Thin left edge.
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Thin;
                            }
                        }
                        // Gate closes after the first qualifying row.
                        if (validBorders == true)
                            flag = false;
                    }
                    break;
                // PivotStyleMedium15 is a reduced form with edges in (165, 165, 165). Every
                // SubtotalColumn1 cell gets thin side edges, and those in the first row holding
                // any get a thin top edge. There is no row-0 rule and no column tracking, so cells
                // in those columns without the flag stay as they are. Medium16 to Medium21 are the
                // same, with the same color.
                case PivotBuiltInStyles.PivotStyleMedium15:
                    // Row order still matters for the flag gate.
                    for (int i = 0; i <= layout.maxRowCount; i++)
                    {
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // Only SubtotalColumn1 cells are touched in this style.
                            if ((layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn1) != 0)
                            {
                                // Top edge only while no earlier row has drawn one.
                                if (flag)
                                {
                                    // Thin top in (165, 165, 165).
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(165, 165, 165);
                                    // Closes the gate once this row is finished.
                                    validBorders = true;
                                }
                                // Thin side edges on every SubtotalColumn1 cell, in every row.
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Thin;
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(165, 165, 165);
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(165, 165, 165);
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Thin;
                            }

                        }
                        // Example: subtotal cells first in row 2 get top and side edges. Those in
                        // rows 3 and below get side edges only.
                        if (validBorders == true)
                            flag = false;
                    }
                    break;
                // PivotStyleMedium16: same as Medium15.
                case PivotBuiltInStyles.PivotStyleMedium16:
                    // Row-by-row scan for the flag gate.
                    for (int i = 0; i <= layout.maxRowCount; i++)
                    {
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // SubtotalColumn1 cells only.
                            if ((layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn1) != 0)
                            {
                                // Top edge only in the first qualifying row.
                                if (flag)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(165, 165, 165);
                                    validBorders = true;
                                }
                                // Thin side edges in (165, 165, 165).
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Thin;
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(165, 165, 165);
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(165, 165, 165);
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Thin;
                            }

                        }
                        // Gate closes after the first qualifying row.
                        if (validBorders == true)
                            flag = false;
                    }
                    break;
                // PivotStyleMedium17: same as Medium15.
                case PivotBuiltInStyles.PivotStyleMedium17:
                    // Row-by-row scan for the flag gate.
                    for (int i = 0; i <= layout.maxRowCount; i++)
                    {
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // SubtotalColumn1 cells only.
                            if ((layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn1) != 0)
                            {
                                // Top edge only in the first qualifying row.
                                if (flag)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(165, 165, 165);
                                    validBorders = true;
                                }
                                // Thin side edges in (165, 165, 165).
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Thin;
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(165, 165, 165);
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(165, 165, 165);
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Thin;
                            }

                        }
                        // Gate closes after the first qualifying row.
                        if (validBorders == true)
                            flag = false;
                    }
                    break;
                // PivotStyleMedium18: same as Medium15.
                case PivotBuiltInStyles.PivotStyleMedium18:
                    // Row-by-row scan for the flag gate.
                    for (int i = 0; i <= layout.maxRowCount; i++)
                    {
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // SubtotalColumn1 cells only.
                            if ((layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn1) != 0)
                            {
                                // Top edge only in the first qualifying row.
                                if (flag)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(165, 165, 165);
                                    validBorders = true;
                                }
                                // Thin side edges in (165, 165, 165).
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Thin;
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(165, 165, 165);
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(165, 165, 165);
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Thin;
                            }

                        }
                        // Gate closes after the first qualifying row.
                        if (validBorders == true)
                            flag = false;
                    }
                    break;
                // PivotStyleMedium19: same as Medium15.
                case PivotBuiltInStyles.PivotStyleMedium19:
                    // Row-by-row scan for the flag gate.
                    for (int i = 0; i <= layout.maxRowCount; i++)
                    {
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // SubtotalColumn1 cells only.
                            if ((layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn1) != 0)
                            {
                                // Top edge only in the first qualifying row.
                                if (flag)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(165, 165, 165);
                                    validBorders = true;
                                }
                                // Thin side edges in (165, 165, 165).
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Thin;
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(165, 165, 165);
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(165, 165, 165);
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Thin;
                            }

                        }
                        // Gate closes after the first qualifying row.
                        if (validBorders == true)
                            flag = false;
                    }
                    break;
                // PivotStyleMedium20: same as Medium15.
                case PivotBuiltInStyles.PivotStyleMedium20:
                    // Row-by-row scan for the flag gate.
                    for (int i = 0; i <= layout.maxRowCount; i++)
                    {
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // SubtotalColumn1 cells only.
                            if ((layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn1) != 0)
                            {
                                // Top edge only in the first qualifying row.
                                if (flag)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(165, 165, 165);
                                    validBorders = true;
                                }
                                // Thin side edges in (165, 165, 165).
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Thin;
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(165, 165, 165);
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(165, 165, 165);
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Thin;
                            }

                        }
                        // Gate closes after the first qualifying row.
                        if (validBorders == true)
                            flag = false;
                    }
                    break;
                // PivotStyleMedium21: same as Medium15.
                case PivotBuiltInStyles.PivotStyleMedium21:
                    // Row-by-row scan for the flag gate.
                    for (int i = 0; i <= layout.maxRowCount; i++)
                    {
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // SubtotalColumn1 cells only.
                            if ((layout[i, j].PivotTablePartStyle & PivotTableParts.SubtotalColumn1) != 0)
                            {
                                // Top edge only in the first qualifying row.
                                if (flag)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(165, 165, 165);
                                    validBorders = true;
                                }
                                // Thin side edges in (165, 165, 165).
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Thin;
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(165, 165, 165);
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(165, 165, 165);
                                layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Thin;
                            }

                        }
                        // Gate closes after the first qualifying row.
                        if (validBorders == true)
                            flag = false;
                    }
                    break;
                // PivotStyleMedium22 draws only a thin rule in (255, 255, 255) under the last
                // header row. Medium23 to Medium28 are identical.
                case PivotBuiltInStyles.PivotStyleMedium22:
                    {
                        // Falls back to row 0 when no header is flagged.
                        int headerRow = 0;
                        // Header search over the whole grid.
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            for (int j = 0; j <= layout.maxColumnCount; j++)
                            {
                                // Only a row greater than the current headerRow replaces it.
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                    if (i > headerRow)
                                        headerRow = i;
                            }
                        }
                        // Rule across every column.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // Thin line under the header block.
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                            // Color (255, 255, 255).
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(255, 255, 255);
                        }

                    }
                    break;
                // PivotStyleMedium23: same header rule as Medium22.
                case PivotBuiltInStyles.PivotStyleMedium23:
                    {
                        // Falls back to row 0 when no header is flagged.
                        int headerRow = 0;
                        // Header search.
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            for (int j = 0; j <= layout.maxColumnCount; j++)
                            {
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                    if (i > headerRow)
                                        headerRow = i;
                            }
                        }
                        // Rule across every column.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // Thin bottom in (255, 255, 255) on headerRow.
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(255, 255, 255);
                        }
                    }
                    break;
                // PivotStyleMedium24: same header rule as Medium22.
                case PivotBuiltInStyles.PivotStyleMedium24:
                    {
                        // Falls back to row 0 when no header is flagged.
                        int headerRow = 0;
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            for (int j = 0; j <= layout.maxColumnCount; j++)
                            {
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                    if (i > headerRow)
                                        headerRow = i;
                            }
                        }
                        // Rule across every column once the search is done.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // Thin bottom in (255, 255, 255).
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(255, 255, 255);
                        }
                    }
                    break;
                // PivotStyleMedium25: same header rule as Medium22.
                case PivotBuiltInStyles.PivotStyleMedium25:
                    {
                        // Falls back to row 0 when no header is flagged.
                        int headerRow = 0;
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            for (int j = 0; j <= layout.maxColumnCount; j++)
                            {
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                    if (i > headerRow)
                                        headerRow = i;
                            }
                        }
                        // Rule across every column.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // Thin bottom in (255, 255, 255).
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(255, 255, 255);
                        }
                    }
                    break;
                // PivotStyleMedium26: same header rule as Medium22.
                case PivotBuiltInStyles.PivotStyleMedium26:
                    {
                        // Falls back to row 0 when no header is flagged.
                        int headerRow = 0;
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            for (int j = 0; j <= layout.maxColumnCount; j++)
                            {
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                    if (i > headerRow)
                                        headerRow = i;
                            }
                        }
                        // Rule across every column.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // Thin bottom in (255, 255, 255).
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(255, 255, 255);
                        }
                    }
                    break;
                // PivotStyleMedium27: same header rule as Medium22.
                case PivotBuiltInStyles.PivotStyleMedium27:
                    {
                        // Falls back to row 0 when no header is flagged.
                        int headerRow = 0;
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            for (int j = 0; j <= layout.maxColumnCount; j++)
                            {
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                    if (i > headerRow)
                                        headerRow = i;
                            }
                        }
                        // Rule across every column.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // Thin bottom in (255, 255, 255).
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(255, 255, 255);
                        }
                    }
                    break;
                // PivotStyleMedium28: same header rule as Medium22.
                case PivotBuiltInStyles.PivotStyleMedium28:
                    {
                        // Falls back to row 0 when no header is flagged.
                        int headerRow = 0;
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            for (int j = 0; j <= layout.maxColumnCount; j++)
                            {
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                    if (i > headerRow)
                                        headerRow = i;
                            }
                        }
                        // Rule across every column.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // Thin bottom in (255, 255, 255).
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(255, 255, 255);
                        }
                    }
                    break;
                // PivotStyleDark8 draws a medium outline in (128, 128, 128) around the whole grid
                // and clears the lines under header cells. It adds medium top edges in (191, 191,
                // 191) to non-empty ColumnSubHeading2 or ColumnSubHeading3 cells, then restores
                // the row-0 rule. Dark9 to Dark14 differ only in the subheading color.
                case PivotBuiltInStyles.PivotStyleDark8:
                    {
                        // Running header row index, used for the header side edges during the
                        // pass.
                        int headerRow = 0;
                        // Single pass: header clearing, outline, grand total and header side
                        // edges, and subheading lines.
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            for (int j = 0; j <= layout.maxColumnCount; j++)
                            {
                                // Header branch.
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                {
                                    if (i > headerRow)
                                        headerRow = i;
                                    // Unlike Light8, only the line style is cleared, and no later
                                    // step restores a header bottom. The exception is the last
                                    // grid row: the outline step below writes its bottom back in
                                    // the same iteration. Example: a one-row layout flagged as
                                    // header keeps a medium bottom edge.
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.None;
                                }
                                // Medium left outline on column 0.
                                if (j == 0)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(128, 128, 128);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Medium;
                                }
                                // Medium right outline on the last column.
                                if (j == layout.maxColumnCount)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(128, 128, 128);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Medium;
                                }
                                // Medium top outline on row 0.
                                if (i == 0)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(128, 128, 128);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Medium;
                                }
                                // Medium bottom outline on the last row. It runs after the header
                                // clearing in the same iteration.
                                if (i == layout.maxRowCount)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(128, 128, 128);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Medium;
                                }
                                // Grand total side edges. They write the same values the outline
                                // has just written at columns 0 and maxColumnCount, so they leave
                                // the result as it is in this style.
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.GrandTotalRow) != 0)
                                {
                                    if (j == 0)
                                    {
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Medium;
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(128, 128, 128);
                                    }
                                    if (j == layout.maxColumnCount)
                                    {
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Medium;
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(128, 128, 128);
                                    }
                                }
                                // Header side edges for the current headerRow. In this style they
                                // match the outline edges already on those columns.
                                if (j == layout.maxColumnCount)
                                {
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Medium;
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(128, 128, 128);
                                }
                                else if (j == 0)
                                {
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Medium;
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(128, 128, 128);
                                }

                                // ColumnSubHeading2 or ColumnSubHeading3 cells with a non-empty
                                // Value get a medium top edge, so only cells that carry a label
                                // start a new line.
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.ColumnSubHeading2) != 0 || (layout[i, j].PivotTablePartStyle & PivotTableParts.ColumnSubHeading3) != 0)
                                {
                                    // Empty subheading cells are skipped.
                                    if (layout[i, j].Value != "")
                                    {
                                        // Subheading top color (191, 191, 191).
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(191, 191, 191);
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Medium;
                                    }
                                }
                            }
                        }

                        // Final pass that restores row 0's top rule. A subheading cell in row 0
                        // would have changed it to the lighter color.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // Medium top rule on row 0 in (128, 128, 128).
                            layout[0, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Medium;
                            layout[0, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(128, 128, 128);
                        }
                    }
                    break;
                // PivotStyleDark9: the Dark8 layout, with subheading tops in (220, 230, 241).
                case PivotBuiltInStyles.PivotStyleDark9:
                    {
                        // Running header row index, starting at 0.
                        int headerRow = 0;
                        // Single combined pass.
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            for (int j = 0; j <= layout.maxColumnCount; j++)
                            {
                                // Header cells lose their bottom line.
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                {
                                    if (i > headerRow)
                                        headerRow = i;
                                    // Line style None removes the bottom edge; nothing restores it
                                    // outside the last grid row.
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.None;
                                }
                                // Outline edges on the four sides, each chosen by position alone.
                                if (j == 0)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(128, 128, 128);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Medium;
                                }
                                if (j == layout.maxColumnCount)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(128, 128, 128);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Medium;
                                }
                                if (i == 0)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(128, 128, 128);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Medium;
                                }
                                // Bottom outline on the last row, written after any header
                                // clearing in this iteration.
                                if (i == layout.maxRowCount)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(128, 128, 128);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Medium;
                                }
                                // Grand total side edges, the same values as the outline.
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.GrandTotalRow) != 0)
                                {
                                    if (j == 0)
                                    {
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Medium;
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(128, 128, 128);
                                    }
                                    if (j == layout.maxColumnCount)
                                    {
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Medium;
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(128, 128, 128);
                                    }
                                }
                                // Side edges on the current headerRow.
                                if (j == layout.maxColumnCount)
                                {
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Medium;
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(128, 128, 128);
                                }
                                else if (j == 0)
                                {
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Medium;
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(128, 128, 128);
                                }

                                // Non-empty ColumnSubHeading2 or ColumnSubHeading3 cells get a
                                // medium top edge.
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.ColumnSubHeading2) != 0 || (layout[i, j].PivotTablePartStyle & PivotTableParts.ColumnSubHeading3) != 0)
                                {
                                    // Cells whose Value is the empty string are skipped.
                                    if (layout[i, j].Value != "")
                                    {
                                        // Subheading top color (220, 230, 241).
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(220, 230, 241);
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Medium;
                                    }
                                }
                            }
                        }

                        // Restores the (128, 128, 128) top rule on row 0 over any subheading top
                        // there.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // Medium top on row 0.
                            layout[0, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Medium;
                            layout[0, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(128, 128, 128);
                        }
                    }
                    break;
                // PivotStyleDark10: the Dark8 layout, with subheading tops in (242, 220, 219).
                case PivotBuiltInStyles.PivotStyleDark10:
                    {
                        // Running header row index, starting at 0.
                        int headerRow = 0;
                        // Single combined pass.
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            for (int j = 0; j <= layout.maxColumnCount; j++)
                            {
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                {
                                    if (i > headerRow)
                                        headerRow = i;
                                    // Clears the bottom edge of each header cell.
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.None;
                                }
                                // Left outline on column 0.
                                if (j == 0)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(128, 128, 128);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Medium;
                                }
                                if (j == layout.maxColumnCount)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(128, 128, 128);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Medium;
                                }
                                if (i == 0)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(128, 128, 128);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Medium;
                                }
                                // Bottom outline on the last row.
                                if (i == layout.maxRowCount)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(128, 128, 128);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Medium;
                                }
                                // Grand total side edges, the same values as the outline.
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.GrandTotalRow) != 0)
                                {
                                    if (j == 0)
                                    {
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Medium;
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(128, 128, 128);
                                    }
                                    if (j == layout.maxColumnCount)
                                    {
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Medium;
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(128, 128, 128);
                                    }
                                }
                                // Header side edges for the current headerRow.
                                if (j == layout.maxColumnCount)
                                {
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Medium;
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(128, 128, 128);
                                }
                                else if (j == 0)
                                {
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Medium;
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(128, 128, 128);
                                }

                                // Subheading rows 2 and 3 get a top line on labeled cells.
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.ColumnSubHeading2) != 0 || (layout[i, j].PivotTablePartStyle & PivotTableParts.ColumnSubHeading3) != 0)
                                {
                                    // Empty-valued cells are skipped.
                                    if (layout[i, j].Value != "")
                                    {
                                        // Subheading top color (242, 220, 219).
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(242, 220, 219);
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Medium;
                                    }
                                }
                            }
                        }

                        // Row 0 top rule restored after the pass.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            layout[0, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Medium;
                            layout[0, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(128, 128, 128);
                        }
                    }
                    break;
                // PivotStyleDark11: the Dark8 layout, with subheading tops in (235, 242, 222).
                case PivotBuiltInStyles.PivotStyleDark11:
                    {
                        // Running header row index, starting at 0.
                        int headerRow = 0;
                        // Single combined pass.
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            for (int j = 0; j <= layout.maxColumnCount; j++)
                            {
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                {
                                    if (i > headerRow)
                                        headerRow = i;
                                    // Clears the bottom edge of each header cell.
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.None;
                                }
                                // Left outline on column 0.
                                if (j == 0)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(128, 128, 128);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Medium;
                                }
                                if (j == layout.maxColumnCount)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(128, 128, 128);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Medium;
                                }
                                if (i == 0)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(128, 128, 128);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Medium;
                                }
                                // Bottom outline on the last row.
                                if (i == layout.maxRowCount)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(128, 128, 128);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Medium;
                                }
                                // Grand total side edges, the same values as the outline.
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.GrandTotalRow) != 0)
                                {
                                    if (j == 0)
                                    {
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Medium;
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(128, 128, 128);
                                    }
                                    if (j == layout.maxColumnCount)
                                    {
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Medium;
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(128, 128, 128);
                                    }
                                }
                                // Header side edges for the current headerRow.
                                if (j == layout.maxColumnCount)
                                {
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Medium;
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(128, 128, 128);
                                }
                                else if (j == 0)
                                {
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Medium;
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(128, 128, 128);
                                }

                                // Subheading rows 2 and 3 get a top line on labeled cells.
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.ColumnSubHeading2) != 0 || (layout[i, j].PivotTablePartStyle & PivotTableParts.ColumnSubHeading3) != 0)
                                {
                                    // Empty-valued cells are skipped.
                                    if (layout[i, j].Value != "")
                                    {
                                        // Subheading top color (235, 242, 222).
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(235, 242, 222);
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Medium;
                                    }
                                }
                            }
                        }

                        // Row 0 top rule restored after the pass.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            layout[0, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Medium;
                            layout[0, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(128, 128, 128);
                        }
                    }
                    break;
                // PivotStyleDark12: the Dark8 layout, with subheading tops in (228, 223, 236).
                case PivotBuiltInStyles.PivotStyleDark12:
                    {
                        // Running header row index, starting at 0.
                        int headerRow = 0;
                        // Single combined pass.
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            for (int j = 0; j <= layout.maxColumnCount; j++)
                            {
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                {
                                    if (i > headerRow)
                                        headerRow = i;
                                    // Clears the bottom edge of each header cell.
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.None;
                                }
                                if (j == 0)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(128, 128, 128);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Medium;
                                }
                                if (j == layout.maxColumnCount)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(128, 128, 128);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Medium;
                                }
                                if (i == 0)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(128, 128, 128);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Medium;
                                }
                                // Bottom outline on the last row.
                                if (i == layout.maxRowCount)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(128, 128, 128);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Medium;
                                }
                                // Grand total side edges, the same values as the outline.
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.GrandTotalRow) != 0)
                                {
                                    if (j == 0)
                                    {
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Medium;
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(128, 128, 128);
                                    }
                                    if (j == layout.maxColumnCount)
                                    {
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Medium;
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(128, 128, 128);
                                    }
                                }
                                // Header side edges for the current headerRow.
                                if (j == layout.maxColumnCount)
                                {
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Medium;
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(128, 128, 128);
                                }
                                else if (j == 0)
                                {
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Medium;
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(128, 128, 128);
                                }

                                // Subheading rows 2 and 3 get a top line on labeled cells.
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.ColumnSubHeading2) != 0 || (layout[i, j].PivotTablePartStyle & PivotTableParts.ColumnSubHeading3) != 0)
                                {
                                    if (layout[i, j].Value != "")
                                    {
                                        // Subheading top color (228, 223, 236).
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(228, 223, 236);
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Medium;
                                    }
                                }
                            }
                        }

                        // Row 0 top rule restored after the pass.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            layout[0, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Medium;
                            layout[0, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(128, 128, 128);
                        }
                    }
                    break;
                // PivotStyleDark13: the Dark8 layout, with subheading tops in (218, 238, 243).
                case PivotBuiltInStyles.PivotStyleDark13:
                    {
                        // Running header row index, starting at 0.
                        int headerRow = 0;
                        // Single combined pass.
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            for (int j = 0; j <= layout.maxColumnCount; j++)
                            {
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                {
                                    if (i > headerRow)
                                        headerRow = i;
                                    // Clears the bottom edge of each header cell.
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.None;
                                }
                                if (j == 0)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(128, 128, 128);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Medium;
                                }
                                if (j == layout.maxColumnCount)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(128, 128, 128);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Medium;
                                }
                                if (i == 0)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(128, 128, 128);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Medium;
                                }
                                // Bottom outline on the last row.
                                if (i == layout.maxRowCount)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(128, 128, 128);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Medium;
                                }
                                // Grand total side edges, the same values as the outline.
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.GrandTotalRow) != 0)
                                {
                                    if (j == 0)
                                    {
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Medium;
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(128, 128, 128);
                                    }
                                    if (j == layout.maxColumnCount)
                                    {
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Medium;
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(128, 128, 128);
                                    }
                                }
                                // Header side edges for the current headerRow.
                                if (j == layout.maxColumnCount)
                                {
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Medium;
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(128, 128, 128);
                                }
                                else if (j == 0)
                                {
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Medium;
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(128, 128, 128);
                                }

                                // Subheading rows 2 and 3 get a top line on labeled cells.
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.ColumnSubHeading2) != 0 || (layout[i, j].PivotTablePartStyle & PivotTableParts.ColumnSubHeading3) != 0)
                                {
                                    if (layout[i, j].Value != "")
                                    {
                                        // Subheading top color (218, 238, 243).
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(218, 238, 243);
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Medium;
                                    }
                                }
                            }
                        }

                        // Row 0 top rule restored after the pass.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            layout[0, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Medium;
                            layout[0, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(128, 128, 128);
                        }
                    }
                    break;
                // PivotStyleDark14: the Dark8 layout, with subheading tops in (253, 233, 217).
                case PivotBuiltInStyles.PivotStyleDark14:
                    {
                        // Running header row index, starting at 0.
                        int headerRow = 0;
                        // Single combined pass.
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            for (int j = 0; j <= layout.maxColumnCount; j++)
                            {
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                {
                                    if (i > headerRow)
                                        headerRow = i;
                                    // Clears the bottom edge of each header cell.
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.None;
                                }
                                if (j == 0)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(128, 128, 128);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Medium;
                                }
                                if (j == layout.maxColumnCount)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(128, 128, 128);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Medium;
                                }
                                if (i == 0)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(128, 128, 128);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Medium;
                                }
                                // Bottom outline on the last row.
                                if (i == layout.maxRowCount)
                                {
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(128, 128, 128);
                                    layout[i, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Medium;
                                }
                                // Grand total side edges, the same values as the outline.
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.GrandTotalRow) != 0)
                                {
                                    if (j == 0)
                                    {
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Medium;
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(128, 128, 128);
                                    }
                                    if (j == layout.maxColumnCount)
                                    {
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Medium;
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(128, 128, 128);
                                    }
                                }
                                // Header side edges for the current headerRow.
                                if (j == layout.maxColumnCount)
                                {
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Medium;
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeRight].ColorRGB = Color.FromArgb(128, 128, 128);
                                }
                                else if (j == 0)
                                {
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Medium;
                                    layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB = Color.FromArgb(128, 128, 128);
                                }

                                // Subheading rows 2 and 3 get a top line on labeled cells.
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.ColumnSubHeading2) != 0 || (layout[i, j].PivotTablePartStyle & PivotTableParts.ColumnSubHeading3) != 0)
                                {
                                    if (layout[i, j].Value != "")
                                    {
                                        // Subheading top color (253, 233, 217).
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(253, 233, 217);
                                        layout[i, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Medium;
                                    }
                                }
                            }
                        }

                        // Row 0 top rule restored after the pass.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            layout[0, j].XF.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Medium;
                            layout[0, j].XF.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(128, 128, 128);
                        }
                    }
                    break;
                // PivotStyleDark22 draws only a medium rule in (255, 255, 255) under the last
                // header row. Dark23 to Dark28 are identical, and the only difference from
                // Medium22 is the medium line weight.
                case PivotBuiltInStyles.PivotStyleDark22:
                    {
                        // Falls back to row 0 when no header is flagged.
                        int headerRow = 0;
                        // Header search over the whole grid.
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            for (int j = 0; j <= layout.maxColumnCount; j++)
                            {
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                    if (i > headerRow)
                                        headerRow = i;
                            }
                        }
                        // Rule across every column once headerRow is final.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // Color (255, 255, 255).
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(255, 255, 255);
                            // Medium line weight.
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Medium;
                        }
                    }
                    break;
                // PivotStyleDark23: same header rule as Dark22.
                case PivotBuiltInStyles.PivotStyleDark23:
                    {
                        // Falls back to row 0 when no header is flagged.
                        int headerRow = 0;
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            for (int j = 0; j <= layout.maxColumnCount; j++)
                            {
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                    if (i > headerRow)
                                        headerRow = i;
                            }
                        }
                        // Rule across every column.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // Medium bottom in (255, 255, 255) on headerRow.
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(255, 255, 255);
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Medium;
                        }
                    }
                    break;
                // PivotStyleDark24: same header rule as Dark22.
                case PivotBuiltInStyles.PivotStyleDark24:
                    {
                        // Falls back to row 0 when no header is flagged.
                        int headerRow = 0;
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            for (int j = 0; j <= layout.maxColumnCount; j++)
                            {
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                    if (i > headerRow)
                                        headerRow = i;
                            }
                        }
                        // Rule across every column.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // Medium bottom in (255, 255, 255).
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(255, 255, 255);
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Medium;
                        }
                    }
                    break;
                // PivotStyleDark25: same header rule as Dark22.
                case PivotBuiltInStyles.PivotStyleDark25:
                    {
                        // Falls back to row 0 when no header is flagged.
                        int headerRow = 0;
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            for (int j = 0; j <= layout.maxColumnCount; j++)
                            {
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                    if (i > headerRow)
                                        headerRow = i;
                            }
                        }
                        // Rule across every column.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // Medium bottom in (255, 255, 255).
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(255, 255, 255);
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Medium;
                        }
                    }
                    break;
                // PivotStyleDark26: same header rule as Dark22.
                case PivotBuiltInStyles.PivotStyleDark26:
                    {
                        // Falls back to row 0 when no header is flagged.
                        int headerRow = 0;
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            for (int j = 0; j <= layout.maxColumnCount; j++)
                            {
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                    if (i > headerRow)
                                        headerRow = i;
                            }
                        }
                        // Rule across every column.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // Medium bottom in (255, 255, 255).
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(255, 255, 255);
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Medium;
                        }
                    }
                    break;
                // PivotStyleDark27: same header rule as Dark22.
                case PivotBuiltInStyles.PivotStyleDark27:
                    {
                        // Falls back to row 0 when no header is flagged.
                        int headerRow = 0;
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            for (int j = 0; j <= layout.maxColumnCount; j++)
                            {
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                    if (i > headerRow)
                                        headerRow = i;
                            }
                        }
                        // Rule across every column.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // Medium bottom in (255, 255, 255).
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(255, 255, 255);
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Medium;
                        }
                    }
                    break;
                // PivotStyleDark28: same header rule as Dark22.
                case PivotBuiltInStyles.PivotStyleDark28:
                    {
                        // Falls back to row 0 when no header is flagged.
                        int headerRow = 0;
                        for (int i = 0; i <= layout.maxRowCount; i++)
                        {
                            for (int j = 0; j <= layout.maxColumnCount; j++)
                            {
                                if ((layout[i, j].PivotTablePartStyle & PivotTableParts.HeaderRow) != 0)
                                    if (i > headerRow)
                                        headerRow = i;
                            }
                        }
                        // Rule across every column.
                        for (int j = 0; j <= layout.maxColumnCount; j++)
                        {
                            // Medium bottom in (255, 255, 255).
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(255, 255, 255);
                            layout[headerRow, j].XF.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Medium;
                        }
                    }
                    break;
            }
        }
        #endregion

        #endregion
    }
}
