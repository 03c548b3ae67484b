/*
 * Runs the relational engine against small sales data written into a per-test temporary folder,
 * mostly as SQLite files but also as a CSV file and an Excel extract, and checks the summarised
 * rows it returns. Most cases take an engine from SalesData, describe the columns as SchemaInfo
 * nodes and the filters as FilterColumn objects, then call GetDataFromMainSource or
 * NotifyOnActiveColumnsChanged. JoinedShop builds a saved data source of two joined tables for the
 * cases about joins. The expected numbers follow from the sales amounts the assertions imply: East
 * 10.5 and 4.5, West 7, North 3 and 2, South 1. The last cases call the engine's static helpers
 * directly.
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
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Serialization.Serialization.DataSources;
using Xunit;

namespace Base.Tests.Core
{
    /// <summary>
    /// xUnit builds one instance per test, so each test writes into its own folder, and Dispose
    /// deletes it with everything in it.
    /// </summary>
    public class RelationalEngineTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "engine-" + Guid.NewGuid().ToString("N"));

        public RelationalEngineTests()
        {
            Directory.CreateDirectory(this.folder);
        }

        public void Dispose()
        {
            Directory.Delete(this.folder, true);
        }

        [Fact]
        public void SqliteFileGivesSummarisedFilteredSortedRows()
        {
            // AssertSummaryByRegion holds the expectations shared with the CSV case, so both
            // sources must give the same rows.
            using (var engine = SalesData.Engine(ConnectionProviderType.SQLite, this.SqliteFile()))
            {
                SalesData.AssertSummaryByRegion(engine);
            }
        }

        [Fact]
        public void CsvFileGivesSummarisedFilteredSortedRows()
        {
            var path = Path.Combine(this.folder, "Sales.csv");
            // The same sales rows written as CSV, read through the CSV provider below.
            SalesData.WriteCsv(path);
            using (var engine = SalesData.Engine(ConnectionProviderType.Csv, "FilePath=" + path))
            {
                SalesData.AssertSummaryByRegion(engine);
            }
        }

        [Fact]
        public void DatesGroupByTheirFormatAndFilterByRange()
        {
            using (var engine = SalesData.Engine(ConnectionProviderType.SQLite, this.SqliteFile()))
            {
                // OrderDate is grouped by its Year format under the unique name OrderYear, which
                // becomes the result column the assertion reads; the ascending sort puts the
                // earlier year first.
                var year = new SchemaInfo { UniqueColumnName = "OrderYear", ColumnName = "OrderDate", DataType = "DateTime", ColumnType = FieldType.Dimension, DateTimeFormat = DateTimeFormat.Year, SortDirection = SortDirection.Ascending };
                // Amount summarised as Count, so each year shows how many of its orders fall
                // inside the range.
                var count = SalesData.Amount(SummaryType.Count);
                var range = new FilterColumn
                {
                    ColumnInfo = new SchemaInfo { UniqueColumnName = "OrderDate", ColumnName = "OrderDate", DataType = "DateTime" },
                    DateFilterInfo = new DateFilter { Action = FilterColumnAction.Range, StartDate = "2020-02-01 00:00:00", EndDate = "2021-04-30 00:00:00" }
                };

                var table = engine.GetDataFromMainSource(new RelationalReport(), new List<SchemaInfo> { year, count }, new List<FilterColumn> { range });

                // Only orders inside the range are counted: one in the first year, two in the
                // next.
                Assert.Equal(new[] { "2020:1", "2021:2" }, table.Rows.Cast<DataRow>().Select(r => r["OrderYear"] + ":" + r["Amount"]).ToArray());
            }
        }

        [Fact]
        public void DateRangeOverDatesKeptAsDateOnlyTextKeepsTheStartDay()
        {
            var connectionString = "Data Source=" + Path.Combine(this.folder, "dates.db");
            using (var connection = new SqliteConnection(connectionString))
            {
                connection.Open();
                // Dates are kept as date-only text. Amount 1 is on the start day, 2 inside the
                // range, 4 on the end day and 8 on the day before the start.
                new SqliteCommand("CREATE TABLE Sales (Amount REAL, OrderDate TEXT); INSERT INTO Sales VALUES (1, '2024-01-05'), (2, '2024-01-10'), (4, '2024-01-20'), (8, '2024-01-04');", connection).ExecuteNonQuery();
            }

            using (var engine = SalesData.Engine(ConnectionProviderType.SQLite, connectionString))
            {
                // The range as the designer writes it for SQLite sources.
                var range = new FilterColumn { ColumnInfo = new SchemaInfo { UniqueColumnName = "OrderDate", ColumnName = "OrderDate", DataType = "DateTime" }, DateFilterInfo = new DateFilter { Action = FilterColumnAction.Range, StartDate = "2024-01-05 00:00:00", EndDate = "2024-01-20 00:00:00" } };
                var table = engine.GetDataFromMainSource(new RelationalReport(), new List<SchemaInfo> { SalesData.Amount(SummaryType.Sum) }, new List<FilterColumn> { range });

                // 1 + 2 + 4 = 7: the start and end days stay in and the 8 of the day before is
                // left out, even though both bounds carry a time of day.
                Assert.Equal(7.0, Convert.ToDouble(table.Rows[0]["Amount"], CultureInfo.InvariantCulture));
            }
        }

        [Fact]
        public void DateRangeOverAnExcelExtractKeepsItsDatedRowsAndFormattedNumbers()
        {
            // Date cells and amounts shown as "#,##0.00", copied into the extract as the design view copies a sheet.
            var xlsx = Path.Combine(this.folder, "Sales.xlsx");
            using (var book = new ClosedXML.Excel.XLWorkbook())
            {
                var sheet = book.Worksheets.Add("Sales");
                // The header row, then each sales row's amount and its date, parsed to a DateTime
                // so that the cell holds a date.
                sheet.Cell(1, 1).InsertData(new[] { new object[] { "Amount", "OrderDate" } }.Concat(SalesData.Rows.Select(r => new object[] { r[2], DateTime.Parse((string)r[3], CultureInfo.InvariantCulture) })));
                sheet.Column(1).Style.NumberFormat.Format = "#,##0.00";
                book.SaveAs(xlsx);
            }

            using (var workbook = new Syncfusion.Dashboard.Base.Data.Helpers.ExcelSchemaInfoHelper("FilePath = " + xlsx, false))
            using (var engine = SalesData.Engine(ConnectionProviderType.File, "FilePath = " + xlsx))
            {
                workbook.PopulateSchemas();
                var table = workbook.ListOfSchema.Single();
                // Despite the number format, amounts are read as Double and date cells as
                // DateTime.
                Assert.Equal(new[] { "Double", "DateTime" }, table.SchemaInfoCollection.Select(c => c.DataType));
                // The sheet is copied into a SQLite extract in the test folder, and the engine is
                // pointed at the connection string returned for it. The folder is passed with a
                // trailing separator.
                engine.InternalConnectionString = Syncfusion.Dashboard.Base.DataExtracter.SQLiteExtracter.ExcelToSQLite("FilePath = " + xlsx, table, "xlsx", workbook.Workbook, true, this.folder + Path.DirectorySeparatorChar);
                var range = new FilterColumn { ColumnInfo = new SchemaInfo { UniqueColumnName = "OrderDate", ColumnName = "OrderDate", DataType = "DateTime" }, DateFilterInfo = new DateFilter { Action = FilterColumnAction.Range, StartDate = "2020-02-01 00:00:00", EndDate = "2021-04-20 00:00:00" } };
                var rows = engine.GetDataFromMainSource(new RelationalReport(), new List<SchemaInfo> { SalesData.Amount(SummaryType.Sum) }, new List<FilterColumn> { range });

                // Only the rows dated inside the range add up, giving 14.5.
                Assert.Equal(14.5, Convert.ToDouble(rows.Rows[0]["Amount"], CultureInfo.InvariantCulture));
            }
        }

        [Fact]
        public void WeightedAverageIsWeighedByTheColumnItsWindowSet()
        {
            var connectionString = "Data Source=" + Path.Combine(this.folder, "weights.db");
            using (var connection = new SqliteConnection(connectionString))
            {
                connection.Open();
                new SqliteCommand("CREATE TABLE Sales (Region TEXT, Amount REAL, Weight INTEGER); INSERT INTO Sales VALUES ('North', 40, 3), ('North', 60, 1), ('South', 10, 2);", connection).ExecuteNonQuery();
            }

            using (var engine = SalesData.Engine(ConnectionProviderType.SQLite, connectionString))
            {
                var amount = SalesData.Amount(SummaryType.WeightedAverage);
                // The weight column makes each amount count as many times as its weight. South's
                // single row of 10 keeps its own value.
                amount.WeightColumn = new SchemaInfo { UniqueColumnName = "Weight", ColumnName = "Weight", DataType = "Int32", ColumnType = FieldType.Measure };
                var table = engine.GetDataFromMainSource(new RelationalReport(), new List<SchemaInfo> { SalesData.Region(), amount }, null);

                // North (40 × 3 + 60 × 1) / 4 = 45, not the average 50.
                Assert.Equal(new[] { "South:10", "North:45" }, table.Rows.Cast<DataRow>().Select(r => r["Region"] + ":" + r["Amount"]));
            }
        }

        [Fact]
        public void BinColumnGroupsRowsIntoItsBins()
        {
            using (var engine = SalesData.Engine(ConnectionProviderType.SQLite, this.SqliteFile()))
            {
                // As the Create bin window writes a bin of Amount, size 10 (SqlBinDataProvider.GenerateBinKey), placed as a row.
                var bin = new SchemaInfo { UniqueColumnName = "Amount Bins", ColumnName = "Amount Bins", Caption = "Amount Bins", DataType = "String", ColumnType = FieldType.Measure, IsBin = true, Key = "FLOOR(\"Sales\".\"Amount\"/10)*10", SortDirection = SortDirection.Ascending };
                // IsBin with a Key expression makes the engine group by the bin value that
                // FLOOR(Amount / 10) * 10 gives each row; the ascending sort lists the lower bin
                // first.
                var table = engine.GetDataFromMainSource(new RelationalReport(), new List<SchemaInfo> { bin, SalesData.Amount(SummaryType.Count) }, null);

                // Five amounts are under 10 and fall in bin 0; 10.5 falls in bin 10.
                Assert.Equal(new[] { "0:5", "10:1" }, table.Rows.Cast<DataRow>().Select(r => r["Amount Bins"] + ":" + r["Amount"]));

                // The bin's own filter keeps the bins under 3 (by 2: 0 and 2, the 2 of two rows), not the groups whose bins add up under 3.
                bin.Key = "FLOOR(\"Sales\".\"Amount\"/2)*2";
                // The measure filter compares the bin value, not the row count. With size 2 the
                // bins are 0, 2, 4, 6 and 10, and only 0 and 2 are under 3.
                var filter = new FilterColumn { ColumnInfo = bin, MeasureFilterInfo = new MeasureFilters { Conditions = NumberFilterOption.LessThan, Values = new List<double> { 3 } } };
                table = engine.GetDataFromMainSource(new RelationalReport(), new List<SchemaInfo> { bin, SalesData.Amount(SummaryType.Count) }, new List<FilterColumn> { filter });
                // Bin 0 holds the 1; bin 2 holds the 3 and the 2.
                Assert.Equal(new[] { "0:1", "2:2" }, table.Rows.Cast<DataRow>().Select(r => r["Amount Bins"] + ":" + r["Amount"]));
            }
        }

        [Fact]
        public void MeasureFiltersApplyToSummariesAndPagesCutTheRows()
        {
            using (var engine = SalesData.Engine(ConnectionProviderType.SQLite, this.SqliteFile()))
            {
                var region = SalesData.Region();
                var amount = SalesData.Amount(SummaryType.Sum);
                // A sum greater than 4 drops only South, whose single order is 1.
                var measureFilter = new FilterColumn { ColumnInfo = amount, MeasureFilterInfo = new MeasureFilters { Conditions = NumberFilterOption.GreaterThan, Values = new List<double> { 4 } } };
                var schemas = new List<SchemaInfo> { region, amount };

                var filtered = engine.GetDataFromMainSource(new RelationalReport(), schemas, new List<FilterColumn> { measureFilter });
                // The two trailing numbers ask for a page of the result instead of all of it; here
                // the page holds two regions.
                var page = engine.GetDataFromMainSource(new RelationalReport(), schemas, null, 2, 3);

                Assert.Equal(new[] { "West", "North", "East" }, filtered.Rows.Cast<DataRow>().Select(r => (string)r["Region"]).ToArray());
                Assert.Equal(new[] { "South", "North" }, page.Rows.Cast<DataRow>().Select(r => (string)r["Region"]).ToArray());
            }
        }

        /// <summary>A region's Top 1 by its count of orders (East and North 2) keeps the first region of the tie by name, alike in every database.</summary>
        [Fact]
        public void TopNOfMembersThatTieKeepsTheFirstByName()
        {
            using (var engine = SalesData.Engine(ConnectionProviderType.SQLite, this.SqliteFile()))
            {
                var region = SalesData.Region();
                region.IsTop = true;
                region.SortingOrder = "Top";
                region.TopCount = 1;
                region.TopMeasureName = "Amount";
                // Regions are ranked by the Count of Amount, and East and North tie with two
                // orders each.
                region.TopNSummaryType = SummaryType.Count;
                var table = engine.GetDataFromMainSource(new RelationalReport(), new List<SchemaInfo> { region, SalesData.Amount(SummaryType.Sum) });
                // Single: the tie keeps exactly one region, the first by name.
                Assert.Equal("East", (string)table.Rows.Cast<DataRow>().Single()["Region"]);
            }

            // A Filter window row's Top 1 by Standard deviation of Amount (East 4.24, North 0.71; West and South, of one order each, have none)
            // keeps East in the widget, and East's two orders in the data design view's SQLite preview.
            var connectionString = this.SqliteFile();
            // Is_Not_In with no members listed, plus top N properties that keep the one region
            // with the highest standard deviation of Amount: East's 10.5 and 4.5 give 4.24, and
            // North's 3 and 2 give 0.71.
            var row = new FilterColumn { ColumnInfo = SalesData.Region(), IsTop = true, DimensionFilterInfo = new DimensionFilter { Conditions = TextFilterOption.Is_Not_In },
                TopProperties = new TopNFilterProperties { NoOfRecords = 1, TopMeasureName = "Amount", SummaryType = SummaryType.StandardDeviation, Mode = FilterRange.Top } };
            using (var engine = SalesData.Engine(ConnectionProviderType.SQLite, connectionString))
            {
                // InitialFilterList is assigned inside the call, so the same list is both the
                // engine's initial filters and the filters passed in. East sums to 10.5 + 4.5 =
                // 15.
                Assert.Equal("East=15", string.Join(" ", engine.GetDataFromMainSource(new RelationalReport(), new List<SchemaInfo> { SalesData.Region(), SalesData.Amount(SummaryType.Sum) }, engine.InitialFilterList = new List<FilterColumn> { row })
                    .Rows.Cast<DataRow>().Select(r => r["Region"] + "=" + Convert.ToString(r["Amount"], CultureInfo.InvariantCulture))));
            }

            // The preview query gets only the Sales table node and the same filter row; it runs
            // unsummarised, wrapped to 100 rows.
            var preview = new SchemaProvider(connectionString, ConnectionProviderType.SQLite).ExecuteQuery(Syncfusion.Dashboard.Base.Data.Helpers.SqliteQueryHelper.SelectTopQuery(
                new Syncfusion.Dashboard.Base.Data.Helpers.SqliteQueryHelper(connectionString).GetQueryFromParent(new List<SchemaInfo> { new SchemaInfo { ColumnName = "Sales", UniqueColumnName = "Sales" } }, new List<FilterColumn> { row }, null), 100));
            // East's two orders, one row each.
            Assert.Equal("East East", string.Join(" ", preview.Rows.Cast<DataRow>().Select(r => r["Region"])));
        }

        [Fact]
        public void FilterValuesTravelAsParameters()
        {
            using (var engine = SalesData.Engine(ConnectionProviderType.SQLite, this.SqliteFile()))
            {
                var region = SalesData.Region();
                // A value holding quotes and an OR. Compared as one whole string, it equals no
                // region.
                var filter = new FilterColumn { ColumnInfo = region, DimensionFilterInfo = new DimensionFilter { Conditions = TextFilterOption.Include, Text = new List<string> { "East' OR '1'='1" } } };

                var table = engine.GetDataFromMainSource(new RelationalReport(), new List<SchemaInfo> { region, SalesData.Amount(SummaryType.Sum) }, new List<FilterColumn> { filter });

                Assert.Equal(0, table.Rows.Count);
            }
        }

        [Fact]
        public void NullAndEmptyValuesPassOnlyWhenTheFilterSaysSo()
        {
            var connectionString = this.SqliteFile();
            using (var connection = new SqliteConnection(connectionString))
            {
                connection.Open();
                var command = connection.CreateCommand();
                // Two extra rows, one with a null region and one with an empty region.
                command.CommandText = "INSERT INTO Sales VALUES (NULL, 'Pen', 100, NULL), ('', 'Pen', 200, NULL)";
                command.ExecuteNonQuery();
            }

            using (var engine = SalesData.Engine(ConnectionProviderType.SQLite, connectionString))
            {
                var region = SalesData.Region();
                var schemas = new List<SchemaInfo> { region, SalesData.Amount(SummaryType.Sum) };
                // Sums by region under an East filter with the given condition and flags, then
                // lists the regions found. A DBNull shows as null and every other value is quoted,
                // so an empty region shows as ''.
                Func<TextFilterOption, bool, bool, string> regions = (condition, hasNull, hasEmpty) => string.Join(",", engine.GetDataFromMainSource(new RelationalReport(), schemas, new List<FilterColumn>
                {
                    new FilterColumn { ColumnInfo = region, HasNull = hasNull, HasEmpty = hasEmpty, DimensionFilterInfo = new DimensionFilter { Conditions = condition, Text = new List<string> { "East" } } }
                }).Rows.Cast<DataRow>().Select(r => r["Region"] == DBNull.Value ? "null" : "'" + r["Region"] + "'"));

                // Include with HasNull gives East plus the null row; the empty row stays out.
                Assert.Equal("'East',null", regions(TextFilterOption.Include, true, false));
                // Exclude keeps every region but East, and HasEmpty adds back only the empty row.
                Assert.Equal("'West','South','North',''", regions(TextFilterOption.Exclude, false, true));
                // With neither flag set, both the null row and the empty row are dropped.
                Assert.Equal("'West','South','North'", regions(TextFilterOption.Exclude, false, false));
                Assert.Equal("'West','South','North',null", regions(TextFilterOption.Exclude, true, false));
            }
        }

        [Fact]
        public void MembersOfACalculatedFieldOfNumbersKeepTheirRowsOnSqliteAndACsvExtract()
        {
            var path = Path.Combine(this.folder, "Sales.csv");
            SalesData.WriteCsv(path);
            // The same assertions run on a SQLite engine and a CSV engine; the using inside the
            // loop disposes each one.
            foreach (var engine in new[] { SalesData.Engine(ConnectionProviderType.SQLite, this.SqliteFile()), SalesData.Engine(ConnectionProviderType.Csv, "FilePath=" + path) })
            {
                using (engine)
                {
                    // Region and Amount keyed the way each engine's provider names the Sales
                    // columns, for the expression formatter to resolve [Region] and [Amount].
                    var columns = new[] { "Region", "Amount" }.Select(c => new SchemaInfo { ColumnName = c, UniqueColumnName = c, Caption = c, Key = RelationalEngine.GetKey(engine.ConnectionType, OdbcDbmsType.None, "Sales", c, null) }).ToList();
                    Func<string, string, TextFilterOption, string, string> regions = (expression, type, condition, members) =>
                    {
                        // A calculated dimension whose data type the caller chooses. Its formatted
                        // expression is what the engine evaluates, and the filter is matched
                        // against it.
                        var field = new SchemaInfo { UniqueColumnName = "Field", ColumnName = "Field", DataType = type, ColumnType = FieldType.Dimension, IsExpression = true };
                        field.Expression.FormattedExpression = new ExpressionStringGeneration(engine.ConnectionType, OdbcDbmsType.None).MultipleTableExpressionFormat(new List<SchemaInfo>(), expression, true, columns);
                        // Members arrive space-separated, as the Filter box lists them.
                        var filter = new FilterColumn { ColumnInfo = field, DimensionFilterInfo = new DimensionFilter { Conditions = condition, Text = members.Split(' ').ToList() } };
                        return string.Join(" ", engine.GetDataFromMainSource(new RelationalReport(), new List<SchemaInfo> { SalesData.Region(), SalesData.Amount(SummaryType.Sum) }, new List<FilterColumn> { filter }).Rows.Cast<DataRow>().Select(r => r["Region"] + "=" + r["Amount"]));
                    };

                    // Members as the Filter box lists them: [Amount] / 2 is 3.5 on West's 7 and 1 on North's 2, LEN([Region]) 5 on North and South.
                    Assert.Equal("West=7 North=2", regions("[Amount] / 2", "Double", TextFilterOption.Include, "3.5 1"));
                    // Excluding 3.5 and 1 drops West's 7 and North's 2, leaving South 1, North 3
                    // and East 15.
                    Assert.Equal("South=1 North=3 East=15", regions("[Amount] / 2", "Double", TextFilterOption.Exclude, "3.5 1"));
                    // LEN is 5 only for North and South; North's 3 + 2 gives 5.
                    Assert.Equal("South=1 North=5", regions("LEN([Region])", "Int64", TextFilterOption.Include, "5"));

                    // The designer types a field by its first row: one whole there (a NUMERIC column's 3 * 2) may give West's 3.5.
                    Assert.Equal("West=7", regions("[Amount] / 2", "Int64", TextFilterOption.Include, "3.5"));
                }
            }
        }

        [Fact]
        public void MinAndMaxOfAColumnAndOfItsSummaries()
        {
            using (var engine = SalesData.Engine(ConnectionProviderType.SQLite, this.SqliteFile()))
            {
                var amount = SalesData.Amount(SummaryType.Sum);
                // Min and max of the raw amounts: 1 and 10.5.
                var minMax = engine.GetMaxMinValues(amount, null, false, new RelationalReport());
                // Min and max of the per-region sums, returned under Max_Amount and Min_Amount:
                // East's 15 and South's 1.
                var summaries = engine.GetMaxMinValuesFromAggregatedMeasure(new RelationalReport(), new List<SchemaInfo> { SalesData.Region(), amount }, null, new List<string> { "Amount" }, null);

                Assert.Equal(new object[] { 1.0, 10.5 }, minMax.Rows[0].ItemArray.Select(v => (object)Convert.ToDouble(v, CultureInfo.InvariantCulture)).ToArray());
                Assert.Equal(15.0, summaries["Max_Amount"]);
                Assert.Equal(1.0, summaries["Min_Amount"]);
            }
        }

        [Fact]
        public void EncryptedConnectionStringIsDecryptedBeforeConnecting()
        {
            var dataSource = new Syncfusion.Dashboard.Base.Serialization.DataSource { Name = "Sales" };
            dataSource.ConnectionProperties.ConnectionType = ConnectionProviderType.SQLite;
            // The string is stored encrypted with IsEncrypted set, so the engine has to decrypt it
            // before it can open the file.
            dataSource.ConnectionProperties.ConnectionString = new Syncfusion.Server.Base.Encryption.TokenCryptography().Encrypt(this.SqliteFile());
            dataSource.ConnectionProperties.IsEncrypted = true;
            dataSource.ConnectionProperties.TableName = "Sales";
            using (var encrypted = new RelationalEngine(dataSource))
            {
                SalesData.AssertSummaryByRegion(encrypted);
            }
        }

        [Fact]
        public void SourceSavedWithItsFirstTableAndItsJoinIsReadJoined()
        {
            // Store 1: 100.25 + 12 = 112.25; store 2: 50.5 + 20 = 70.5; store 3: 7.75.
            var dataSource = this.JoinedShop("INSERT INTO orders VALUES (1, 100.25), (2, 50.5), (2, 20), (3, 7.75), (1, 12); INSERT INTO stores VALUES (1, 'East'), (2, 'North'), (3, 'West');");
            using (var engine = new RelationalEngine(dataSource))
            {
                // SchemaDetails[1] is stores and [0] is orders, in the order JoinedShop adds them:
                // the region, then the summed amount.
                var rows = engine.GetDataFromMainSource(new RelationalReport(), new List<SchemaInfo> { dataSource.ConnectionProperties.SchemaDetails[1].SchemaInfoCollection[1], dataSource.ConnectionProperties.SchemaDetails[0].SchemaInfoCollection[1] });
                // Sorted before the comparison because the engine's row order is not part of what
                // is checked.
                Assert.Equal(new[] { "East 112.25", "North 70.5", "West 7.75" }, rows.Rows.Cast<DataRow>().Select(r => r[0] + " " + Convert.ToString(r[1], CultureInfo.InvariantCulture)).OrderBy(r => r));
            }
        }

        [Fact]
        public void FilterConditionsUnderEachNameTheDesignerWritesFilterAWidgetOfAJoinedSource()
        {
            // Amount by region: East 15, West 10, North 6, South 21.
            var dataSource = this.JoinedShop("INSERT INTO orders VALUES (1, 10), (1, 5), (2, 10), (3, 4), (3, 2), (4, 20), (4, 1); INSERT INTO stores VALUES (1, 'East'), (2, 'West'), (3, 'North'), (4, 'South');");
            var region = dataSource.ConnectionProperties.SchemaDetails[1].SchemaInfoCollection[1];
            var amount = dataSource.ConnectionProperties.SchemaDetails[0].SchemaInfoCollection[1];
            var report = new RelationalReport { ReportName = "Grid_1" };
            report.RowElements.Add(region);
            report.ColumnElements.Add(amount);
            using (var engine = new RelationalEngine(dataSource))
            {
                // The data source's filter as the designer's engine takes it (its initial filters), the widget's rows as the designer asks for them.
                Func<FilterColumn, string> rows = filter =>
                {
                    // The initial filter list is replaced before each query, so no filter carries
                    // over to the next one.
                    engine.InitialFilterList = new List<FilterColumn> { filter };
                    // The widget's ItemsSource is the DataTable of region and summed amount.
                    var table = (DataTable)engine.NotifyOnActiveColumnsChanged(report).ItemsSource;
                    return string.Join(" ", table.Rows.Cast<DataRow>().Select(r => r[0] + "=" + Convert.ToString(r[1], CultureInfo.InvariantCulture)).OrderBy(r => r));
                };
                Func<NumberFilterOption, double[], string> measure = (condition, values) => rows(new FilterColumn { ColumnInfo = amount, MeasureFilterInfo = new MeasureFilters { Conditions = condition, Values = values.ToList() } });
                Func<TextFilterOption, string> dimension = condition => rows(new FilterColumn { ColumnInfo = region, DimensionFilterInfo = new DimensionFilter { Conditions = condition, Text = new List<string> { "East", "West" } } });

                // The names of the Filter window (Filters.cs, FilterWindowViewModel.cs) and of a value's measure filter box (MainWindowViewModel.Expressions.cs).
                Assert.Equal("West=10", measure(NumberFilterOption.Equal_To, new double[] { 10 }));
                // Not equal to 10 drops only West.
                Assert.Equal("East=15 North=6 South=21", measure(NumberFilterOption.Not_Equal_To, new double[] { 10 }));
                Assert.Equal("North=6", measure(NumberFilterOption.Less_Than, new double[] { 10 }));
                Assert.Equal("East=15 South=21", measure(NumberFilterOption.Greater_Than, new double[] { 10 }));
                // Both names of each comparison give the same rows. At 10, less than or equal
                // keeps West as well as North.
                Assert.All(new[] { NumberFilterOption.Less_Than_Or_Equal, NumberFilterOption.LessThanEqualTo }, condition => Assert.Equal("North=6 West=10", measure(condition, new double[] { 10 })));
                Assert.All(new[] { NumberFilterOption.Greater_Than_Or_Equal, NumberFilterOption.GreaterThanEqualTo }, condition => Assert.Equal("East=15 South=21", measure(condition, new double[] { 15 })));
                // Between 6 and 15 includes both ends: North at 6 and East at 15.
                Assert.All(new[] { NumberFilterOption.Is_Between, NumberFilterOption.InRange }, condition => Assert.Equal("East=15 North=6 West=10", measure(condition, new double[] { 6, 15 })));
                // Outside 6 to 15, only South's 21 is left.
                Assert.All(new[] { NumberFilterOption.Is_Not_Between, NumberFilterOption.NotInRange }, condition => Assert.Equal("South=21", measure(condition, new double[] { 6, 15 })));
                Assert.All(new[] { TextFilterOption.Is_In, TextFilterOption.Inclusion }, condition => Assert.Equal("East=15 West=10", dimension(condition)));
                // On a list of members, Not_Contains drops East and West just as the two exclusion
                // names do.
                Assert.All(new[] { TextFilterOption.Is_Not_In, TextFilterOption.Exclusion, TextFilterOption.Not_Contains }, condition => Assert.Equal("North=6 South=21", dimension(condition)));

                // The Filter window's list of 7 or more ticked values holds the unticked ones (IsExcept): Is_In drops them and
                // Is_Not_In keeps them, in the widget and in the data design view's preview (the orders of North and South: 4 rows).
                Func<TextFilterOption, FilterColumn> unticked = condition => new FilterColumn { ColumnInfo = region, IsExcept = true, DimensionFilterInfo = new DimensionFilter { Conditions = condition, Text = new List<string> { "East", "West" } } };
                // IsExcept flips the list: under Is_In, the listed East and West are the ones
                // dropped.
                Assert.Equal("North=6 South=21", rows(unticked(TextFilterOption.Is_In)));
                Assert.Equal("East=15 West=10", rows(unticked(TextFilterOption.Is_Not_In)));
                var connectionString = dataSource.ConnectionProperties.ConnectionString;
                // The preview of the whole source under the same filter returns the raw orders of
                // North and South, 4, 2, 20 and 1, so four rows.
                Assert.Equal(4, new SchemaProvider(connectionString, ConnectionProviderType.SQLite).ExecuteQuery(new Syncfusion.Dashboard.Base.Data.Helpers.SqliteQueryHelper(connectionString)
                    .GetQueryFromParent(dataSource.ConnectionProperties.SchemaDetails, new List<FilterColumn> { unticked(TextFilterOption.Is_In) }, dataSource.TableRelationshipInformation)).Rows.Count);
            }
        }

        /// <summary>
        /// Orders (store_id, amount) joined to their stores (store_id, region), <paramref name="rows"/> inserted, as the designer
        /// saves two joined tables of a SQLite file: the first one named as the source's table, the join beside them.
        /// </summary>
        private DataSource JoinedShop(string rows)
        {
            // The file is in the test's own folder, so it goes away with that folder.
            var connectionString = "Data Source=" + Path.Combine(this.folder, "shop.db");
            using (var connection = new SqliteConnection(connectionString))
            {
                connection.Open();
                new SqliteCommand("CREATE TABLE orders (store_id INTEGER, amount REAL); CREATE TABLE stores (store_id INTEGER, region TEXT);" + rows, connection).ExecuteNonQuery();
            }

            // The schema helper reads the tables back, so the nodes carry the keys and unique
            // names the engine expects.
            var helper = new Syncfusion.Dashboard.Base.Data.Helpers.SqliteSchemaInfoHelper(connectionString, true);
            helper.PopulateSchema();
            var orders = helper.ListOfSchema.Single(t => t.ColumnName == "orders");
            var stores = helper.ListOfSchema.Single(t => t.ColumnName == "stores");
            var dataSource = new DataSource { Name = "Shop" };
            dataSource.ConnectionProperties.ConnectionType = ConnectionProviderType.SQLite;
            dataSource.ConnectionProperties.ConnectionString = connectionString;
            // The source's table is orders, named by its key.
            dataSource.ConnectionProperties.TableName = orders.Key;
            // Order matters: tests reach orders as SchemaDetails[0] and stores as
            // SchemaDetails[1].
            dataSource.ConnectionProperties.SchemaDetails.AddRange(new[] { orders, stores });
            var join = new TableRelation { LeftTableUniqueColumnName = orders.UniqueColumnName, RightTableUniqueColumnName = stores.UniqueColumnName, JoinRelation = "Inner Join" };
            // Column 0 of both tables is store_id, so the join is orders.store_id =
            // stores.store_id.
            join.RelationshipConditions.Add(new Syncfusion.Dashboard.Base.Serialization.DataSources.RelationshipCondtion { LeftUniqueColumnName = orders.SchemaInfoCollection[0].UniqueColumnName, RightUniqueColumnName = stores.SchemaInfoCollection[0].UniqueColumnName, Condition = "=" });
            dataSource.TableRelationshipInformation.Add(join);
            // Column 1 of orders is amount, made a summed measure so the engine adds it up per
            // region.
            var amount = orders.SchemaInfoCollection[1];
            amount.ColumnType = FieldType.Measure;
            amount.SummaryType = SummaryType.Sum;
            return dataSource;
        }

        [Fact]
        public void UnsupportedProviderIsRefused()
        {
            using (var engine = SalesData.Engine(ConnectionProviderType.SSAS, "Data Source=cube"))
            {
                // The engine is built for a provider type it does not read; asking it for data
                // throws NotSupportedException.
                Assert.Throws<NotSupportedException>(() => engine.GetDataFromMainSource(new RelationalReport(), new List<SchemaInfo> { SalesData.Region() }));
            }
        }

        private string SqliteFile()
        {
            // Every call returns the same sales.db in the test's folder.
            return SalesData.SqliteFile(Path.Combine(this.folder, "sales.db"));
        }

        [Fact]
        public void ClonedEngineIsEditedWithoutChangingTheEngineItCameFrom()
        {
            var dataSource = new DataSource { Name = "Sales" };
            dataSource.ConnectionProperties.TableName = "Sales";
            dataSource.ConnectionProperties.SchemaDetails.Add(new SchemaInfo { ColumnName = "Sales", SchemaInfoCollection = new List<SchemaInfo> { new SchemaInfo { ColumnName = "Amount", Caption = "Amount" } } });
            var engine = new RelationalEngine(dataSource);

            // As the designer edits the expressions of every data source on copies of their engines.
            var copy = (RelationalEngine)engine.Clone();
            // Changing the nested caption checks that the copy has its own schema nodes rather
            // than sharing the original's.
            copy.TableName = "Orders";
            copy.OriginalSchemaInfoCollection[0].SchemaInfoCollection[0].Caption = "Total";

            Assert.Equal("Sales", engine.TableName);
            Assert.Equal("Amount", engine.OriginalSchemaInfoCollection[0].SchemaInfoCollection[0].Caption);
            Assert.Equal("Orders", copy.TableName);
        }

        [Fact]
        public void MeasureFilterOfAValuesFilterMenuNarrowsTheWidgetAtDesignTime()
        {
            using (var engine = SalesData.Engine(ConnectionProviderType.SQLite, this.SqliteFile()))
            {
                // As the filter menu and its AddMeasureFilterCommand leave the value's column: marked, its measure filter in a FilterColumn naming no column.
                var amount = SalesData.Amount(SummaryType.Sum);
                // The filter names no column: IsMeasureFilter and FilterInfo on the value itself
                // carry it, and the engine applies it to that value's sum.
                amount.IsMeasureFilter = true;
                amount.FilterInfo = new FilterColumn { MeasureFilterInfo = new MeasureFilters { Conditions = NumberFilterOption.GreaterThan, Values = new List<double> { 4 } } };
                var report = new RelationalReport { ReportName = "Chart_1" };
                report.RowElements.Add(SalesData.Region());
                report.ColumnElements.Add(amount);

                var rows = (DataTable)engine.NotifyOnActiveColumnsChanged(report, null, new MinimalDataSetting()).ItemsSource;

                // South, with a sum of 1, fails the greater-than-4 filter.
                Assert.Equal(new[] { "West", "North", "East" }, rows.Rows.Cast<DataRow>().Select(r => (string)r["Region"]));
            }
        }

        [Fact]
        public void CardWithASparklineGetsTheValueOfAllItsRows()
        {
            using (var engine = SalesData.Engine(ConnectionProviderType.SQLite, this.SqliteFile()))
            {
                // A card of Sum(Amount) with Region in its Sparkline box, as the data panel stamps them: 10.5 + 4.5 + 7 + 3 + 2 + 1.
                var region = SalesData.Region();
                // Region goes to the card's sparkline, which must not split the card's single
                // value into one row per region.
                region.AxisType = AxisType.SparklineTooltip;
                var report = new RelationalReport { ReportName = "Card_1", ColumnElements = { SalesData.Amount(SummaryType.Sum), region } };
                // One row: 28, the sum of all six orders.
                Assert.Equal(new[] { "28" }, ((DataTable)engine.NotifyOnActiveColumnsChanged(report).ItemsSource).Rows.Cast<DataRow>().Select(r => Convert.ToString(r[0], CultureInfo.InvariantCulture)));
            }
        }

        [Fact]
        public void MeasureFilterOptionsBecomeTheComparisonsOfADataViewFilter()
        {
            // Some options map to a phrase and others to an operator; IsEqualTo and Not_Equal_To
            // give their symbols.
            Assert.Equal("Is not between", RelationalEngine.GetSelectedCondition(NumberFilterOption.Is_Not_Between));
            Assert.Equal(">=", RelationalEngine.GetSelectedCondition(NumberFilterOption.GreaterThanOrEqualTo));
            Assert.Equal("<>", RelationalEngine.GetSelectedCondition(NumberFilterOption.Not_Equal_To));
            Assert.Equal("=", RelationalEngine.GetSelectedCondition(NumberFilterOption.IsEqualTo));
        }

        [Fact]
        public void RelativeDatesCountWholePeriodsFromTheAnchorDate()
        {
            var filtration = new RelativeDateFiltration();
            // Anchored in mid-month, the last 2 months are the two whole months before the
            // anchor's month, without that month itself.
            var lastTwoMonths = new RelativeDateFilter { Instance = DateInstance.Last, Range = 2, UseAnchorDate = true, AnchorDate = "2024-05-15" };
            // Next 1 quarter is the whole quarter after the one that holds the anchor.
            var nextQuarter = new RelativeDateFilter { Instance = DateInstance.Next, Range = 1, UseAnchorDate = true, AnchorDate = "2024-05-15" };

            var months = filtration.FilterRelativeDateByMonth(lastTwoMonths, ConnectionProviderType.SQLite);
            var quarter = filtration.FilterRelativeDateByQuarter(nextQuarter, ConnectionProviderType.Csv);

            // SQLite bounds carry milliseconds and end at .999; CSV bounds stop at whole seconds.
            Assert.Equal("2024-03-01 00:00:00.000", months.Start);
            Assert.Equal("2024-04-30 23:59:59.999", months.End);
            Assert.Equal("2024-07-01 00:00:00", quarter.Start);
            Assert.Equal("2024-09-30 23:59:59", quarter.End);
        }

        [Fact]
        public void DashboardParametersAQueryNamesAreBoundAsParameters()
        {
            using (var connection = new SqliteConnection("Data Source=:memory:"))
            using (var command = connection.CreateCommand())
            {
                connection.Open();
                command.CommandText = "CREATE TABLE Sales (Region TEXT); INSERT INTO Sales VALUES ('East'), ('West'), ('East');";
                command.ExecuteNonQuery();
                // A dashboard-parameter placeholder; binding turns it into a command parameter
                // that carries the value.
                command.CommandText = "SELECT COUNT(*) FROM Sales WHERE Region = @{{:region}}";
                var region = new DashboardParameter { ParameterName = "Region", DefaultValue = "East' OR '1'='1" };

                // Bound as a value, the quoted default is one string that equals no region, so the
                // count is 0.
                RelationalEngine.ExecuteDashboardParameterCommandparamter(command, new List<DashboardParameter> { region }, ConnectionProviderType.SQLite);
                Assert.Equal(0L, command.ExecuteScalar());

                region.DefaultValue = "East";
                // Clearing the parameters keeps the first run's binding off the command.
                command.Parameters.Clear();
                command.CommandText = "SELECT COUNT(*) FROM Sales WHERE Region = @{{:Region}}";
                RelationalEngine.ExecuteDashboardParameterCommandparamter(command, new List<DashboardParameter> { region }, ConnectionProviderType.SQLite);
                // East appears twice.
                Assert.Equal(2L, command.ExecuteScalar());
            }
        }

        [Fact]
        public void AListParametersDefaultValuesAreEachBound()
        {
            using (var connection = new SqliteConnection("Data Source=:memory:"))
            using (var command = connection.CreateCommand())
            {
                connection.Open();
                command.CommandText = "CREATE TABLE Sales (Region TEXT); INSERT INTO Sales VALUES ('East'), ('West'), ('North'), ('East');";
                command.ExecuteNonQuery();
                command.CommandText = "SELECT COUNT(*) FROM Sales WHERE Region IN (@{{:Regions}})";
                var regions = new DashboardParameter { ParameterName = "Regions", Mode = ParameterMode.List, DefaultValueCollection = { "East", "North" } };

                // Each default value of the list parameter is bound separately inside IN: East
                // twice and North once make 3.
                RelationalEngine.ExecuteDashboardParameterCommandparamter(command, new List<DashboardParameter> { regions }, ConnectionProviderType.SQLite);
                Assert.Equal(3L, command.ExecuteScalar());
            }
        }

        [Fact]
        public void BlendedDataSourcesAreOrderedAlongTheirJoins()
        {
            var joins = new List<MultiDataSourceJoinRelation>
            {
                new MultiDataSourceJoinRelation { LeftDataSource = "Orders", RightDataSource = "Customers" },
                new MultiDataSourceJoinRelation { LeftDataSource = "Items", RightDataSource = "Orders" }
            };

            // Orders follows Customers, which it joins; Items follows Orders; Stock has no join
            // and comes last.
            var order = RelationalEngine.GetDatasourceOrder(new List<string> { "Customers", "Items", "Stock", "Orders" }, joins);
            // For each source, the joins that attach it to the sources before it in the order.
            var required = RelationalEngine.GetRequiredRelationship(order, joins);

            Assert.Equal(new[] { "Customers", "Orders", "Items", "Stock" }, order);
            Assert.Single(required["Items"]);
            // Stock joins nothing, so it needs no relation.
            Assert.Empty(required["Stock"]);
        }
    }
}
