using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.Localization;
using DashboardApplication.ViewModel;
using Microsoft.Data.Sqlite;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Data.Helpers;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Report;
using Xunit;

namespace DashboardDesigner.Tests
{
    /// <summary>
    /// A row of the data source's Filter window (InitialFilterUC) as its value list leaves it, and
    /// the filter its OK writes for it (Filters.CreateDimensionFilterColumn, CreateDateFilterColumn, CreateMeasureFilterColumn).
    /// </summary>
    public class InitialFilterWindowTests
    {
        [Theory]
        [InlineData(true, new[] { "Apple", "Quince" })]
        [InlineData(false, new[] { "Pear", "Plum" })]
        public void TickedValuesOfAListAreWrittenAsTheValuesTheFilterLeavesOut(bool include, string[] leftOut)
        {
            // Four values, Pear and Plum ticked; the list keeps (include) or drops the ticked ones.
            var row = ListRow("product", new List<string> { "Apple", "Pear", "Plum", "Quince" }, new List<string> { "Pear", "Plum" }, include);

            var written = Write(new Filters(), "CreateDimensionFilterColumn", row, false);

            Assert.Equal(TextFilterOption.Is_Not_In, written.DimensionFilterInfo.Conditions);
            Assert.Equal(leftOut, written.DimensionFilterInfo.Text);
        }

        [Theory]
        [InlineData(true, TextFilterOption.Is_In)]
        [InlineData(false, TextFilterOption.Is_Not_In)]
        public void SevenOrMoreTickedValuesOfAListAreWrittenAsTheUntickedOnes(bool include, TextFilterOption condition)
        {
            // Nine values, all but C ticked: the list (IsExcept) holds C, which Is_In drops and Is_Not_In keeps (the restore ticks the others).
            var items = new List<string> { "A", "B", "C", "D", "E", "F", "G", "H", "I" };
            var row = ListRow("code", items, items.Where(item => item != "C").ToList(), include);

            var written = Write(new Filters(), "CreateDimensionFilterColumn", row, false);

            Assert.True(written.IsExcept);
            Assert.Equal(condition, written.DimensionFilterInfo.Conditions);
            Assert.Equal(new[] { "C" }, written.DimensionFilterInfo.Text);
        }

        [Theory]
        [InlineData(3, NumberFilterOption.Greater_Than, new[] { 40.0 })]
        [InlineData(7, NumberFilterOption.Is_Not_Between, new[] { 10.0, 40.0 })]
        public void MeasureRowIsWrittenWithItsConditionsPlaceAndBothValuesOfARange(int place, NumberFilterOption condition, double[] values)
        {
            // A measure row's condition as either box leaves it (its place, which the restore reads, and its text), and its value boxes.
            var row = new FilterDataSource { SelectedSchemaItem = new SchemaInfo { ColumnName = "amount", UniqueColumnName = "sales_amount", DataType = "Double", ColumnType = FieldType.Measure } };
            row.MeasureFilter.SelectedMeasureConditionIndex = place;
            row.MeasureFilter.SelectedMeasureCondition = row.MeasureFilter.MeasureConditions[place];
            row.MeasureFilter.FilterValue = values.First();
            row.MeasureFilter.FilterValue2 = values.Last();

            var written = Write(null, "CreateMeasureFilterColumn", row);

            Assert.Equal(place, written.MeasureFilterInfo.SelectedIndex);
            Assert.Equal(condition, written.MeasureFilterInfo.Conditions);
            Assert.Equal(values, written.MeasureFilterInfo.Values);
        }

        [Fact]
        public void DateByYearAndBooleanRowsKeepTheirTickedValuesInTheWidgetAndThePreview()
        {
            var file = Path.Combine(Path.GetTempPath(), "initial-filter-" + Guid.NewGuid().ToString("N") + ".db");
            var connectionString = "Data Source=" + file;
            try
            {
                using (var connection = new SqliteConnection(connectionString))
                {
                    connection.Open();
                    new SqliteCommand("CREATE TABLE sales (product TEXT, amount REAL, sold DATE, organic BOOLEAN); INSERT INTO sales VALUES ('Fig', 12, '2023-02-11', 1), ('Fig', 8.25, '2024-06-30', NULL),"
                        + " ('Kiwi', 3.5, '2024-01-01', 0), ('Kiwi', 14, '2025-12-31', 1), ('Mango', 21, '2025-03-03', NULL), ('Mango', 2.5, '2024-04-04', 0)", connection).ExecuteNonQuery();
                }

                var helper = new SqliteSchemaInfoHelper(connectionString, true);
                helper.PopulateSchema();
                Func<string, SchemaInfo> column = name => helper.ListOfSchema.Single().SchemaInfoCollection.Single(c => c.ColumnName == name);

                // A row on the date column by year, 2024 ticked of its three years (the list keeps it); a row on the boolean column, False unticked.
                var date = new FilterDataSource { SelectedSchemaItem = column("sold") };
                date.DateFilter.SelectedDateFormat = ResourceWrapper.RelationalSplitButtonHeaderTextYear;
                date.DateFilter.ItemsDate = new List<string> { "2023", "2024", "2025" };
                date.DateFilter.SelectedDateFilterValues = new List<string> { "2024" };
                date.DateFilter.SelectedIndexesDate = new List<int> { 1 };
                var boolean = new FilterDataSource { SelectedSchemaItem = column("organic") };
                boolean.BooleanFilter.HasFalse = false;
                var filters = new Filters();
                var byYear = Write(filters, "CreateDateFilterColumn", date, false, true, false);
                var notFalse = Write(filters, "CreateDimensionFilterColumn", boolean, false);

                var amount = column("amount");
                amount.ColumnType = FieldType.Measure;
                amount.SummaryType = SummaryType.Sum;
                var report = new RelationalReport { ReportName = "Grid_1" };
                report.RowElements.Add(column("product"));
                report.ColumnElements.Add(amount);
                using (var engine = new RelationalEngine { ConnectionString = connectionString, ConnectionType = ConnectionProviderType.SQLite, TableName = "sales" })
                {
                    // The designer's widget (its engine's initial filters) and the data design view's preview of the source.
                    Func<FilterColumn, string> widget = filter =>
                    {
                        engine.InitialFilterList = new List<FilterColumn> { filter };
                        return string.Join(" ", ((DataTable)engine.NotifyOnActiveColumnsChanged(report).ItemsSource).Rows.Cast<DataRow>().Select(r => r[0] + "=" + Convert.ToString(r[1], CultureInfo.InvariantCulture)).OrderBy(r => r));
                    };
                    Func<FilterColumn, string> preview = filter => string.Join(" ", new SchemaProvider(connectionString, ConnectionProviderType.SQLite).ExecuteQuery(new SqliteQueryHelper(connectionString)
                        .GetQueryFromParent(helper.ListOfSchema, new List<FilterColumn> { filter }, new List<TableRelation>())).Rows.Cast<DataRow>().Select(r => Convert.ToString(r[amount.UniqueColumnName], CultureInfo.InvariantCulture)).OrderBy(r => r));

                    Assert.Equal("Fig=8.25 Kiwi=3.5 Mango=2.5", widget(byYear));
                    Assert.Equal("2.5 3.5 8.25", preview(byYear));
                    Assert.Equal("Fig=20.25 Kiwi=14 Mango=21", widget(notFalse));
                    Assert.Equal("12 14 21 8.25", preview(notFalse));
                }
            }
            finally
            {
                SqliteConnection.ClearAllPools();
                File.Delete(file);
            }
        }

        /// <summary>A row on a text column whose value list holds the items, the ticked ones checked; the list keeps (include) or drops them.</summary>
        private static FilterDataSource ListRow(string column, List<string> items, List<string> ticked, bool include)
        {
            var row = new FilterDataSource { SelectedSchemaItem = new SchemaInfo { ColumnName = column, UniqueColumnName = "sales_" + column, DataType = "String" } };
            row.DimensionFilter.ItemsDimension = items;
            row.DimensionFilter.SelectedDimensionValues = ticked;
            row.DimensionFilter.SelectedIndexes = ticked.Select(item => items.IndexOf(item)).ToList();
            row.DimensionFilter.IsCheckAllDimensions = null;
            row.DimensionFilter.IsIncludeDimension = include;
            return row;
        }

        /// <summary>The filter the OK writes for a row, by the Filters method it calls.</summary>
        private static FilterColumn Write(Filters filters, string method, params object[] arguments)
        {
            return (FilterColumn)typeof(Filters).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).Invoke(filters, arguments);
        }
    }
}
