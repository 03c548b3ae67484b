using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using DashboardApplication.ViewModel.FieldCustomization;
using Microsoft.Data.Sqlite;
using Prism.Events;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Data.Helpers;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Report;
using Xunit;

namespace DashboardDesigner.Tests
{
    /// <summary>
    /// The Weighted average window (WeightedAverageViewModel) as a value's menu fills it (RelationalSplitButton.GetWeightedAverage:
    /// the field, then the engine, which lists the measures of its data source's schema), and the weight its OK sets, in the designer's widget.
    /// </summary>
    public class WeightedAverageWindowTests
    {
        [Fact]
        public void WeightedAverageWindowOffersTheSourcesOtherMeasuresAsWeights()
        {
            var file = Path.Combine(Path.GetTempPath(), "weighted-" + Guid.NewGuid().ToString("N") + ".db");
            var connectionString = "Data Source=" + file;
            try
            {
                using (var connection = new SqliteConnection(connectionString))
                {
                    connection.Open();
                    new SqliteCommand("CREATE TABLE sales (region TEXT, amount REAL, qty INTEGER); INSERT INTO sales VALUES ('North', 10, 3), ('North', 40, 1), ('South', 20, 1), ('South', 30, 1); CREATE TABLE targets (region TEXT, amount REAL)", connection).ExecuteNonQuery();
                }

                var helper = new SqliteSchemaInfoHelper(connectionString, true);
                helper.PopulateSchema();
                var columns = helper.ListOfSchema.Single(t => t.ColumnName == "sales").SchemaInfoCollection;
                helper.ListOfSchema.SelectMany(t => t.SchemaInfoCollection).ToList().ForEach(c => { c.IsSelected = true; c.ColumnType = c.ColumnName == "region" ? FieldType.Dimension : FieldType.Measure; });

                // amount dropped in the grid's Columns box, renamed by the box, summarised by its weighted average.
                var amount = columns[1].Clone();
                amount.UniqueColumnName = "Grid_Column_2";
                amount.SummaryType = SummaryType.WeightedAverage;
                var report = new RelationalReport { ReportName = "Grid_1" };
                report.RowElements.Add(columns[0]);
                report.ColumnElements.Add(amount);
                using (var engine = new RelationalEngine { ConnectionString = connectionString, ConnectionType = ConnectionProviderType.SQLite, TableName = "sales" })
                {
                    var window = new WeightedAverageViewModel(new EventAggregator()) { SchemaNode = amount };
                    // Its DataEngine lists the measures of the source's schema (DataSourceWizardViewModel.RdbDictionary, whose WPF type
                    // does not load under Mono) with GenerateMeasure.
                    typeof(WeightedAverageViewModel).GetMethod("GenerateMeasure", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window, new object[] { helper.ListOfSchema });

                    // qty (the first, so preselected) and the joined table's amount are offered: sales' amount is the field being averaged.
                    Assert.Equal(new[] { "sales_qty", "targets_amount" }, window.Measures.Select(f => f.Measure.UniqueColumnName));
                    amount.WeightColumn = window.WeightSchema;

                    // North (10 × 3 + 40 × 1) / 4 = 17.5 (by amount itself: 34), South (20 + 30) / 2 = 25.
                    var rows = ((DataTable)engine.NotifyOnActiveColumnsChanged(report).ItemsSource).Rows.Cast<DataRow>();
                    Assert.Equal("North=17.5 South=25", string.Join(" ", rows.Select(r => r[0] + "=" + Convert.ToString(r[1], CultureInfo.InvariantCulture)).OrderBy(r => r)));
                }
            }
            finally
            {
                SqliteConnection.ClearAllPools();
                File.Delete(file);
            }
        }
    }
}
