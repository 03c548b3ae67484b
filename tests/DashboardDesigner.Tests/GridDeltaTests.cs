/*
 * Builds a six-row SQLite sales table in a temporary file and a grid report of region with
 * Sum(actual) and Sum(target), then runs the Delta dialog's OK to make a delta column, which the
 * test adds to the report's KPIs. A RelationalEngine over that data source then answers three
 * queries in turn: the grid rows sorted by the delta, a summary of the delta over every row, and
 * the grid again once a measure filter is set on the delta. The sort and the filter are set on the
 * same SchemaInfo object the report holds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using DashboardApplication.ViewModel.GridCustomization;
using Microsoft.Data.Sqlite;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Xunit;

namespace DashboardDesigner.Tests
{
    /// <summary>
    /// A grid's delta (KPI) column as its Delta dialog (EjGridDeltaViewModel) makes it, queried as the designer queries
    /// the grid (NotifyOnActiveColumnsChanged) and its summary row (GetSelectedNumericSchemaValues).
    /// </summary>
    public class GridDeltaTests
    {
        [Fact]
        public void DeltaColumnOfTheDeltaDialogIsTheDeltaOfItsSummariesSortedFilteredAndTotalled()
        {
            // A new GUID name gives each run its own database file.
            var file = Path.Combine(Path.GetTempPath(), "grid-delta-" + Guid.NewGuid().ToString("N") + ".db");
            using (var connection = new SqliteConnection("Data Source=" + file))
            using (var command = new SqliteCommand("CREATE TABLE sales (region TEXT, actual INTEGER, target INTEGER); INSERT INTO sales VALUES ('Alpha', 40, 30), ('Alpha', 20, 10), ('Beta', 15, 30), ('Beta', 5, 10), ('Gamma', 25, 25), ('Omega', 7, 0)", connection))
            {
                // The table is created and its connection closed before the engine opens the same
                // file.
                connection.Open();
                command.ExecuteNonQuery();
            }

            var dataSource = new DataSource { Name = "Sales" };
            dataSource.ConnectionProperties.ConnectionType = ConnectionProviderType.SQLite;
            dataSource.ConnectionProperties.ConnectionString = "Data Source=" + file;
            dataSource.ConnectionProperties.TableName = "sales";
            var report = new RelationalReport { ReportName = "Grid_1" };
            report.RowElements.Add(new SchemaInfo { UniqueColumnName = "region", ColumnName = "region", Caption = "region", DataType = "String", ColumnType = FieldType.Dimension });
            foreach (var column in new[] { "actual", "target" })
            {
                // These unique names, Sum(actual) and Sum(target), are the ones the dialog's
                // actual and target columns name below.
                report.ColumnElements.Add(new SchemaInfo { UniqueColumnName = "Sum(" + column + ")", ColumnName = column, Caption = column, DataType = "Int64", ColumnType = FieldType.Measure, CustomColumnType = FieldType.Measure, SummaryType = SummaryType.Sum });
            }

            // The Delta dialog's OK: actual / target x 100 (AP).
            var dialog = new EjGridDeltaViewModel(new Prism.Events.EventAggregator()) { GridReport = report, SelectedValueType = DeltaCalculationType.AP };
            // The dialog's columns are given by unique name only, so these must match the report's
            // column elements.
            dialog.SelectedActualColumn = new HeaderAliasPair { UniqueColumnName = "Sum(actual)" };
            dialog.SelectedTargetColumn = new HeaderAliasPair { UniqueColumnName = "Sum(target)" };
            dialog.GridDeltaCommand.Execute("OK");
            // KpiSchema holds the column the OK made, and the engine only queries it once it is in
            // KpiElements.
            SchemaInfo delta = dialog.KpiSchema;
            report.KpiElements.Add(delta);
            delta.SortDirection = SortDirection.Descending;

            using (var engine = new RelationalEngine(dataSource))
            {
                Func<DataTable, IEnumerable<string>> rows = table => table.Rows.Cast<DataRow>().Select(row => row["region"] + " " + Convert.ToString(row[delta.UniqueColumnName], CultureInfo.InvariantCulture));
                // Per region: Alpha is 60 / 40 x 100 = 150, Gamma 25 / 25 = 100 and Beta 20 / 40 =
                // 50. Omega's target sums to 0, so its delta comes back empty and sorts last.
                Assert.Equal(new[] { "Alpha 150", "Gamma 100", "Beta 50", "Omega " }, rows((DataTable)engine.NotifyOnActiveColumnsChanged(report, null, new MinimalDataSetting()).ItemsSource));

                // The summary row of the delta (GridSummaryRowEditorViewModel: a copy of the column), over every row: 112 / 105 x 100.
                var summary = delta.Clone();
                // The copy gets its own unique name, so its result column can be read apart from
                // the delta's.
                summary.UniqueColumnName = delta.UniqueColumnName + "_Summary";
                var total = engine.GetSelectedNumericSchemaValues(new List<SchemaInfo> { summary }, report.ColumnElements.Concat(report.RowElements).Concat(report.KpiElements).ToList(), null, report);
                // The total is the delta of the summed columns, not the mean of the row deltas,
                // which would be 100.
                Assert.Equal(106.667, Math.Round(Convert.ToDouble(total.Rows[0][summary.UniqueColumnName], CultureInfo.InvariantCulture), 3));

                // The KPI's measure filter box (EjGridPropertiesViewModel.ViewModel_MeasureFilterExecuted): greater than 60.
                delta.IsMeasureFilter = true;
                delta.FilterInfo = new FilterColumn { MeasureFilterInfo = new MeasureFilters { Conditions = NumberFilterOption.GreaterThan, Values = new List<double> { 60 } } };
                // Only Alpha 150 and Gamma 100 are above 60. Beta's 50 and Omega's empty delta
                // drop out.
                Assert.Equal(new[] { "Alpha 150", "Gamma 100" }, rows((DataTable)engine.NotifyOnActiveColumnsChanged(report, null, new MinimalDataSetting()).ItemsSource));
            }

            File.Delete(file);
        }
    }
}
