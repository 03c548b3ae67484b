/*
 * Runs RelationalEngine and ServerDataProvider against a SQLite file of the shared sales data,
 * which the constructor creates in the temp folder and Dispose deletes. One test gets a changed
 * widget's minimal rows through NotifyOnActiveColumnsChanged. The other builds the earliest and
 * latest date query that the date filter pop-up sends to the server-mode provider, under the data
 * source's own exclude filter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Report;
using Xunit;

namespace Base.Tests.Core
{
    public class EngineServerModeTests : IDisposable
    {
        private readonly string path = Path.Combine(Path.GetTempPath(), "server-mode-" + Guid.NewGuid().ToString("N") + ".db");

        private readonly string connectionString;

        public EngineServerModeTests()
        {
            // Builds the sales database at the per-instance path and keeps the connection string
            // it returns.
            this.connectionString = SalesData.SqliteFile(this.path);
        }

        public void Dispose()
        {
            // Clears pooled connections first so none keeps the file open when it is deleted.
            SqliteConnection.ClearAllPools();
            File.Delete(this.path);
        }

        /// <summary>
        /// A widget whose columns changed gets the first rows of its report (its minimal data) in
        /// the engine's answer, which the designer hands to the widget.
        /// </summary>
        [Fact]
        public void ChangedWidgetGetsItsFirstRowsInTheEngineAnswer()
        {
            var report = new RelationalReport { ReportName = "Chart_1" };
            report.RowElements.Add(SalesData.Region());
            report.ColumnElements.Add(SalesData.Amount(SummaryType.Sum));
            using (var engine = SalesData.Engine(ConnectionProviderType.SQLite, this.connectionString))
            {
                // StartIndex 1 and EndIndex 2 ask for a slice of the report's rows; the answer
                // holds the two rows asserted, in the engine's order.
                var args = engine.NotifyOnActiveColumnsChanged(report, report.RowElements[0], new MinimalDataSetting { IsMinimalData = true, StartIndex = 1, EndIndex = 2 });

                // Each row becomes Region=Amount, formatted invariantly.
                var rows = ((DataTable)args.ItemsSource).Rows.Cast<DataRow>().Select(r => r["Region"] + "=" + Convert.ToDouble(r["Amount"], CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
                Assert.Equal(new[] { "West=7", "South=1" }, rows);
                Assert.Equal("Chart_1", args.CurrentReportName);
            }
        }

        /// <summary>
        /// The date filter pop-up asks the server-mode provider for the earliest and latest date of
        /// a column (two clones of it summarised as MinDateTime and MaxDateTime), over the rows the
        /// data source's own filter leaves.
        /// </summary>
        [Fact]
        public void DateFilterPopupGetsTheRangeOfTheFilteredRows()
        {
            // A table node whose SchemaInfoCollection holds the real columns; each column names it
            // as its Parent.
            var table = new SchemaInfo { ColumnName = "Sales", UniqueColumnName = "Sales" };
            var orderDate = new SchemaInfo { ColumnName = "OrderDate", UniqueColumnName = "OrderDate", TableName = "Sales", DataType = "DateTime", Parent = table };
            var region = new SchemaInfo { ColumnName = "Region", UniqueColumnName = "Region", TableName = "Sales", DataType = "String", Parent = table };
            table.SchemaInfoCollection = new List<SchemaInfo> { region, orderDate };
            // Two clones of the same date column, summarised as measures; the suffixed unique
            // names keep their result columns apart.
            var first = orderDate.Clone();
            var last = orderDate.Clone();
            first.SummaryType = SummaryType.MinDateTime;
            last.SummaryType = SummaryType.MaxDateTime;
            first.CustomColumnType = last.CustomColumnType = FieldType.Measure;
            first.UniqueColumnName += "_Minimum";
            last.UniqueColumnName += "_Maximum";
            var parameters = new ServerDataProviderParameters { IsSelectQueryForServerModeFilterPopup = true };
            // The original schema gives the provider the table to query, while
            // SchemaInfoCollection lists only the two summarised columns.
            parameters.OriginalSchemaInfoCollection.Add(table);
            parameters.SchemaInfoCollection.AddRange(new[] { first, last });
            // Excludes South, so the range covers only the remaining regions' dates.
            parameters.InitialFilterList.Add(new FilterColumn { ColumnInfo = region, DimensionFilterInfo = new DimensionFilter { Conditions = TextFilterOption.Exclude, Text = new List<string> { "South" } } });
            var provider = new ServerDataProvider(this.connectionString, ConnectionProviderType.SQLite, OdbcDbmsType.Other);

            var range = provider.GetTable(parameters);

            Assert.Equal(1, range.Rows.Count);
            // Column 0 holds the minimum and column 1 the maximum; only the first ten characters,
            // the date, are compared, whatever time form the provider returns.
            Assert.Equal("2020-01-15", Convert.ToString(range.Rows[0][0], CultureInfo.InvariantCulture).Substring(0, 10));
            Assert.Equal("2021-05-05", Convert.ToString(range.Rows[0][1], CultureInfo.InvariantCulture).Substring(0, 10));
            // MIN( in the generated SQL shows the range is computed by the database.
            Assert.Contains("MIN(", provider.GeneratedQueryText);
        }
    }
}
