/*
 * Builds a three-row sales table and pivots Region rows against Product columns with a summed
 * Amount. It then sorts by a calculated column and checks the grid cell by cell, including the
 * grand totals and the padding row and column the engine appends.
 */
using System.Data;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Xunit;

namespace Base.Tests.Core
{
    public class ServerPivotingEngineTests
    {
        [Fact]
        public void PivotsRowsByColumnsWithGrandTotalsAndSortsByValue()
        {
            var table = new DataTable();
            table.Columns.Add("Region");
            table.Columns.Add("Product");
            table.Columns.Add("Amount", typeof(double));
            table.Rows.Add("East", "Pen", 10.0);
            table.Rows.Add("East", "Ink", 5.0);
            table.Rows.Add("West", "Pen", 7.0);
            var amount = new SchemaInfo { UniqueColumnName = "Amount", Caption = "Amount", ColumnType = FieldType.Measure, SummaryType = SummaryType.Sum, Format = DataValueFormat.NoFormat };
            var engine = new ServerPivotingEngine { ItemsSource = table };
            engine.Rows.Add(new SchemaInfo { UniqueColumnName = "Region", Caption = "Region" });
            engine.Columns.Add(new SchemaInfo { UniqueColumnName = "Product", Caption = "Product" });
            engine.Measures.Add(amount);

            engine.Populate();
            // The first argument 3 is the Grand Total column's index in the header row. There East
            // totals 10 + 5 = 15 and West 7, and the engine's indexer below expects West at row 1
            // while PivotValues[1] still reads East.
            engine.SortByCalculation(3, false, SortDirection.Ascending, 0);

            // Header row, East, West, Grand Total, an empty row; columns Region, Ink, Pen, Grand Total, an empty one.
            Assert.Equal(5, engine.PivotValues.Count);
            Assert.Equal(new[] { "Region", "Ink", "Pen", "Grand Total", null }, engine.PivotValues[0].ConvertAll(c => c.FormattedText).ToArray());
            Assert.Equal(new[] { "East", "5", "10", "15", null }, engine.PivotValues[1].ConvertAll(c => c.FormattedText).ToArray());
            // Grand totals add up per column: Ink 5, Pen 10 + 7 = 17, and overall 15 + 7 = 22.
            Assert.Equal(new[] { "Grand Total", "5", "17", "22", null }, engine.PivotValues[3].ConvertAll(c => c.FormattedText).ToArray());
            Assert.Null(engine.PivotValues[4][0].FormattedText);
            Assert.True(engine.PivotValues[3, 0].CellType.HasFlag(PivotCellTypes.GrandTotal));
            Assert.Equal("West", engine[1, 0].FormattedText);
        }
    }
}
