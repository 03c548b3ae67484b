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
using Syncfusion.Dashboard.Base.Serialization;
using Xunit;

namespace DashboardDesigner.Tests
{
    /// <summary>
    /// A row of the data source's Filter window (InitialFilterUC) as its value list leaves it, and
    /// the filter its OK writes for it (Filters.CreateDimensionFilterColumn, CreateDateFilterColumn, CreateMeasureFilterColumn).
    /// </summary>
    public class InitialFilterWindowTests
    {
        /// <summary>The sales of three products on days of 2023 to 2025, some organic.</summary>
        private const string DatedSales = "CREATE TABLE sales (product TEXT, amount REAL, sold DATE, organic BOOLEAN); INSERT INTO sales VALUES ('Fig', 12, '2023-02-11', 1), ('Fig', 8.25, '2024-06-30', NULL),"
            + " ('Kiwi', 3.5, '2024-01-01', 0), ('Kiwi', 14, '2025-12-31', 1), ('Mango', 21, '2025-03-03', NULL), ('Mango', 2.5, '2024-04-04', 0)";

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

            // Nothing ticked, on a list with no (null) item (a number column's 0, 1, 2): no values, kept (Is_In) or dropped, as a row
            // whose list has a (null) item writes it, which keeps every row.
            row = ListRow("qty", new List<string> { "0", "1", "2" }, new List<string>(), include);
            row.DimensionFilter.IsCheckAllDimensions = false;
            written = Write(new Filters(), "CreateDimensionFilterColumn", row, false);
            Assert.Equal(include ? TextFilterOption.Is_In : TextFilterOption.Is_Not_In, written.DimensionFilterInfo.Conditions);
            Assert.Empty(written.DimensionFilterInfo.Text);

            // Some ticked though IsCheckAll is false (a widget's Filter box ticks the values its table shows so): written as above,
            // the values it leaves out, which the box's and window's restore read as the unticked ones (include) or the ticked ones.
            row = ListRow("qty", new List<string> { "0", "1", "2" }, new List<string> { "1", "2" }, include);
            row.DimensionFilter.IsCheckAllDimensions = false;
            written = Write(new Filters(), "CreateDimensionFilterColumn", row, true);
            Assert.Equal(TextFilterOption.Is_Not_In, written.DimensionFilterInfo.Conditions);
            Assert.Equal(include ? new[] { "0" } : new[] { "1", "2" }, written.DimensionFilterInfo.Text);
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
            OnSalesFile(DatedSales, (column, widget, preview) =>
            {
                // A row on the date column by year, 2024 ticked of its three years (the list keeps it); a row on the boolean column, False unticked.
                var date = new FilterDataSource { SelectedSchemaItem = column("sold") };
                date.DateFilter.SelectedDateFormat = ResourceWrapper.RelationalSplitButtonHeaderTextYear;
                date.DateFilter.ItemsDate = new List<string> { "2023", "2024", "2025" };
                date.DateFilter.SelectedDateFilterValues = new List<string> { "2024" };
                date.DateFilter.SelectedIndexesDate = new List<int> { 1 };
                var boolean = new FilterDataSource { SelectedSchemaItem = column("organic") };
                boolean.BooleanFilter.HasFalse = false;
                var filters = new Filters();
                var byYear = new List<FilterColumn> { Write(filters, "CreateDateFilterColumn", date, false, true, false) };
                var notFalse = new List<FilterColumn> { Write(filters, "CreateDimensionFilterColumn", boolean, false) };

                Assert.Equal("Fig=8.25 Kiwi=3.5 Mango=2.5", widget(byYear));
                Assert.Equal("2.5 3.5 8.25", preview(byYear));
                Assert.Equal("Fig=20.25 Kiwi=14 Mango=21", widget(notFalse));
                Assert.Equal("12 14 21 8.25", preview(notFalse));

                // A product row's Top 1, its date box ticked on the date column, then ranked by the Min of amount (its date box hidden):
                // Fig (8.25; Kiwi 3.5, Mango 2.5), not by the date box's MAX(amount) nor the summary box's first item, Sum (Mango).
                var product = ListRow("product", new List<string> { "Fig", "Kiwi", "Mango" }, new List<string> { "Fig", "Kiwi", "Mango" }, true);
                product.DimensionFilter.IsTopEnabled = true;
                product.TopFilter.TopMode = "Top";
                product.TopFilter.NumberOfRecords = 1;
                product.TopFilter.SelectedTopNSchema = column("sold");
                product.TopFilter.IsTopNDateFormat = true;
                product.TopFilter.SelectedTopNSchema = column("amount");
                product.TopFilter.SelectedTopSummary = SummaryType.Min;
                Assert.Equal("Fig=20.25", widget(new List<FilterColumn> { Write(filters, "CreateDimensionFilterColumn", product, false) }));
            });
        }

        [Theory]
        [InlineData(DateFilterType.StartToEnd, "2024-01-01", "2024-12-31", "Fig=8.25 Kiwi=3.5 Mango=2.5", "2.5 3.5 8.25")]
        [InlineData(DateFilterType.StartToOtherDate, "2024-06-30", "2024-12-31", "Fig=8.25 Kiwi=14 Mango=21", "14 21 8.25")]
        [InlineData(DateFilterType.OtherDateToEnd, "2024-01-01", "2024-01-01", "Fig=12 Kiwi=3.5", "12 3.5")]
        public void ExactDateRangeAfterAndBeforeKeepTheirDaysInTheWidgetAndThePreview(DateFilterType operation, string start, string end, string sums, string amounts)
        {
            OnSalesFile(DatedSales, (column, widget, preview) =>
            {
                // A row on "Exact date" (the format its list maps the entry to), the range as the exact date box writes it
                // and the OK bounds its days; after keeps its start only, before its end only.
                var row = new FilterDataSource { SelectedSchemaItem = column("sold") };
                row.DateFilter.SelectedDateFormat = ResourceWrapper.RelationalSplitButtonHeaderTextExactDate;
                row.SelectedSchema.DateTimeFormat = Filters.GetDateFormatFromLocalizedString(row.DateFilter.SelectedDateFormat);
                row.DateFilter.ExactDateFilterOperation = operation;
                row.DateFilter.StartDate = DateTime.Parse(start, CultureInfo.InvariantCulture);
                row.DateFilter.EndDate = DateTime.Parse(end, CultureInfo.InvariantCulture).AddDays(1).AddMilliseconds(-2);
                var exact = new List<FilterColumn> { Write(new Filters(), "CreateDateFilterColumn", row, row.SelectedSchema.DateTimeFormat == DateTimeFormat.Exact, true, false) };

                Assert.Equal(sums, widget(exact));
                Assert.Equal(amounts, preview(exact));
            });
        }

        [Fact]
        public void RelativeDatesOfARowAreCountedInTheirUnitFromTheAnchorDate()
        {
            OnSalesFile(DatedSales, (column, widget, preview) =>
            {
                // The last 2 years before 2026-02-01, as the OK writes a relative date row (CreateRelativeDateColumn): 2024 and 2025.
                var lastTwoYears = new FilterColumn { ColumnInfo = column("sold") };
                lastTwoYears.RelativeDateFilter = new RelativeDateFilter { Instance = DateInstance.Last, Range = 2, UseAnchorDate = true, AnchorDate = new DateTime(2026, 2, 1).ToString("o", CultureInfo.InvariantCulture), RelativeDateFormatType = RelativeDateFormat.Year };
                lastTwoYears.DateFilterInfo.DateFilterType = InitialDateType.RelativeDate;

                Assert.Equal("Fig=8.25 Kiwi=17.5 Mango=23.5", widget(new List<FilterColumn> { lastTwoYears }));
                Assert.Equal("14 2.5 21 3.5 8.25", preview(new List<FilterColumn> { lastTwoYears }));
            });
        }

        [Fact]
        public void RowsJoinedByTheirOperatorsFilterTheWidgetAndThePreviewAlike()
        {
            OnSalesFile("CREATE TABLE sales (product TEXT, region TEXT, amount REAL); INSERT INTO sales VALUES ('Apple', 'East', 10), ('Apple', 'West', 4),"
                + " ('Pear', 'East', 43.5), ('Pear', 'North', 6), ('Plum', 'West', 2.5), ('Fig', 'North', 9)", (column, widget, preview) =>
            {
                // A row whose list keeps one ticked value, its operator box at And (the first row's, hidden: None), Or, And not or Or not,
                // which the box's LogicalOperatorIntoIndexConverter writes as LogicalAnd, LogicalEquals, LogicalGreater, LogicalGreaterOrEqual.
                Func<string, string, OperatorType, FilterColumn> keeps = (name, value, operatorType) =>
                {
                    var row = ListRow(name, name == "product" ? new List<string> { "Apple", "Fig", "Pear", "Plum" } : new List<string> { "East", "North", "West" }, new List<string> { value }, true);
                    row.SelectedOperatorType = operatorType;
                    return Write(new Filters(), "CreateDimensionFilterColumn", row, false);
                };

                // Apple, then East by the second row's operator (Apple East 10 and West 4; East: Pear 43.5).
                Func<OperatorType, string> appleThenEast = operatorType => widget(new List<FilterColumn> { keeps("product", "Apple", OperatorType.None), keeps("region", "East", operatorType) });
                Assert.Equal("Apple=10", appleThenEast(OperatorType.LogicalAnd));
                Assert.Equal("Apple=14 Pear=43.5", appleThenEast(OperatorType.LogicalEquals));
                Assert.Equal("Apple=4", appleThenEast(OperatorType.LogicalGreater));
                Assert.Equal("Apple=14 Fig=9 Pear=6 Plum=2.5", appleThenEast(OperatorType.LogicalGreaterOrEqual));

                // Apple Or East And Pear, read as SQL reads it (AND first): Apple 10 and 4, Pear East 43.5, in the widget and the preview.
                var threeRows = new List<FilterColumn> { keeps("product", "Apple", OperatorType.None), keeps("region", "East", OperatorType.LogicalEquals), keeps("product", "Pear", OperatorType.LogicalAnd) };
                Assert.Equal("Apple=14 Pear=43.5", widget(threeRows));
                Assert.Equal("10 4 43.5", preview(threeRows));

                // East, And not a sum above 12: the measure row comes first in the widget's HAVING and keeps its NOT (Apple 10, not Pear 43.5).
                var aboveTwelve = new FilterDataSource { SelectedSchemaItem = column("amount"), SelectedOperatorType = OperatorType.LogicalGreater };
                aboveTwelve.MeasureFilter.SelectedMeasureCondition = ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesGreaterThan;
                aboveTwelve.MeasureFilter.FilterValue = 12;
                Assert.Equal("Apple=10", widget(new List<FilterColumn> { keeps("region", "East", OperatorType.None), Write(null, "CreateMeasureFilterColumn", aboveTwelve) }));

                // Fig, Or a sum above 12: a product is kept when it is Fig or its sum is above 12 (Plum 2.5 is neither).
                aboveTwelve.SelectedOperatorType = OperatorType.LogicalEquals;
                Assert.Equal("Apple=14 Fig=9 Pear=49.5", widget(new List<FilterColumn> { keeps("product", "Fig", OperatorType.None), Write(null, "CreateMeasureFilterColumn", aboveTwelve) }));

                // The product's Bottom 2 by Sum of amount ranks the products these rows keep (Fig 9, Apple 14; not Plum 2.5), and its
                // Top 2 under Fig, Or not a sum above 12 ranks Fig and Plum (not Pear and Apple, which the rows drop).
                var product = column("product");
                product.IsTop = true;
                product.SortingOrder = "Bottom";
                product.TopCount = 2;
                product.TopMeasureName = column("amount").UniqueColumnName;
                product.TopNSummaryType = SummaryType.Sum;
                Assert.Equal("Apple=14 Fig=9", widget(new List<FilterColumn> { keeps("product", "Fig", OperatorType.None), Write(null, "CreateMeasureFilterColumn", aboveTwelve) }));
                product.SortingOrder = "Top";
                aboveTwelve.SelectedOperatorType = OperatorType.LogicalGreaterOrEqual;
                Assert.Equal("Fig=9 Plum=2.5", widget(new List<FilterColumn> { keeps("product", "Fig", OperatorType.None), Write(null, "CreateMeasureFilterColumn", aboveTwelve) }));

                // A sum above 12 as the one row keeps Apple 14 and Pear 49.5, which its Bottom 2 ranks (not Plum and Fig, which the row drops).
                product.SortingOrder = "Bottom";
                aboveTwelve.SelectedOperatorType = OperatorType.None;
                Assert.Equal("Apple=14 Pear=49.5", widget(new List<FilterColumn> { Write(null, "CreateMeasureFilterColumn", aboveTwelve) }));
            });
        }

        /// <summary>
        /// Runs a test on a SQLite file holding the sales table the SQL writes (with a product and an amount column), read as the
        /// designer reads it: the test gets its columns by name, and the rows that filters keep in the designer's widget of the
        /// products and their sums of amount (the engine's initial filters) and in the data design view's preview (the amounts).
        /// </summary>
        private static void OnSalesFile(string sql, Action<Func<string, SchemaInfo>, Func<List<FilterColumn>, string>, Func<List<FilterColumn>, string>> test)
        {
            var file = Path.Combine(Path.GetTempPath(), "initial-filter-" + Guid.NewGuid().ToString("N") + ".db");
            var connectionString = "Data Source=" + file;
            try
            {
                using (var connection = new SqliteConnection(connectionString))
                {
                    connection.Open();
                    new SqliteCommand(sql, connection).ExecuteNonQuery();
                }

                var helper = new SqliteSchemaInfoHelper(connectionString, true);
                helper.PopulateSchema();
                Func<string, SchemaInfo> column = name => helper.ListOfSchema.Single().SchemaInfoCollection.Single(c => c.ColumnName == name);
                var amount = column("amount");
                amount.ColumnType = FieldType.Measure;
                amount.SummaryType = SummaryType.Sum;
                var report = new RelationalReport { ReportName = "Grid_1" };
                report.RowElements.Add(column("product"));
                report.ColumnElements.Add(amount);
                using (var engine = new RelationalEngine { ConnectionString = connectionString, ConnectionType = ConnectionProviderType.SQLite, TableName = "sales" })
                {
                    Func<List<FilterColumn>, string> widget = filters =>
                    {
                        engine.InitialFilterList = filters;
                        return string.Join(" ", ((DataTable)engine.NotifyOnActiveColumnsChanged(report).ItemsSource).Rows.Cast<DataRow>().Select(r => r[0] + "=" + Convert.ToString(r[1], CultureInfo.InvariantCulture)).OrderBy(r => r));
                    };
                    test(column, widget, filters => string.Join(" ", new SchemaProvider(connectionString, ConnectionProviderType.SQLite).ExecuteQuery(new SqliteQueryHelper(connectionString)
                        .GetQueryFromParent(helper.ListOfSchema, filters, new List<TableRelation>())).Rows.Cast<DataRow>().Select(r => Convert.ToString(r[amount.UniqueColumnName], CultureInfo.InvariantCulture)).OrderBy(r => r)));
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
