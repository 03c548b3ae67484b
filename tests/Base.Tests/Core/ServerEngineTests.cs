using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Globalization;
using System.Linq;
using MySql.Data.MySqlClient;
using Npgsql;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Helpers;
using Syncfusion.Dashboard.Base.DataExtracter;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Xunit;

namespace Base.Tests.Core
{
    /// <summary>
    /// The engine's query against the PostgreSQL and MariaDB servers that .ci/run starts (user,
    /// password and database "dashboard"); DASHBOARD_POSTGRES and DASHBOARD_MYSQL point elsewhere.
    /// </summary>
    public class ServerEngineTests
    {
        internal static string Setting(string name, string fallback)
        {
            var value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }

        [Fact]
        public void PostgreSqlGivesSummarisedFilteredSortedRows()
        {
            var connectionString = Setting("DASHBOARD_POSTGRES", "Host=localhost;Username=dashboard;Password=dashboard;Database=dashboard");
            using (var connection = new NpgsqlConnection(connectionString))
            {
                connection.Open();
                SalesData.Fill(connection, "\"Sales\"", "\"Region\" TEXT, \"Product\" TEXT, \"Amount\" DOUBLE PRECISION, \"OrderDate\" TIMESTAMP");
            }

            using (var engine = SalesData.Engine(ConnectionProviderType.PostgreSQL, connectionString))
            {
                SalesData.AssertSummaryByRegion(engine);

                // Years a date filter drops (PostgreSQL compares no timestamp with the empty text): 2021's regions stay.
                var years = new FilterColumn { ColumnInfo = new SchemaInfo { ColumnName = "OrderDate", DataType = "DateTime" }, DateFilterInfo = new DateFilter { Action = FilterColumnAction.Exclude, DateFormat = DateTimeFormat.Year, DateFilterList = { "2020" } } };
                Assert.Equal(3, engine.GetDataFromMainSource(new RelationalReport(), new List<SchemaInfo> { SalesData.Region(), SalesData.Amount(SummaryType.Sum) }, new List<FilterColumn> { years }).Rows.Count);

                // Members of a number column (a master's selection on it), given as text, which PostgreSQL compares with no number: 10.5 and 4.5 keep East.
                var amounts = new FilterColumn { ColumnInfo = new SchemaInfo { ColumnName = "Amount", DataType = "Double" }, DimensionFilterInfo = new DimensionFilter { Conditions = TextFilterOption.Is_In, Text = { "10.5", "4.5" } } };
                Assert.Equal(1, engine.GetDataFromMainSource(new RelationalReport(), new List<SchemaInfo> { SalesData.Region(), SalesData.Amount(SummaryType.Sum) }, new List<FilterColumn> { amounts }).Rows.Count);

                // The region of the highest variance of its amounts (East 18, North 0.5): West and South, of one order each, have none.
                var region = SalesData.Region();
                region.IsTop = true;
                region.TopCount = 1;
                region.TopMeasureName = "Amount";
                region.TopNSummaryType = SummaryType.Variance;
                Assert.Equal("East", engine.GetDataFromMainSource(new RelationalReport(), new List<SchemaInfo> { region, SalesData.Amount(SummaryType.Sum) }).Rows.Cast<System.Data.DataRow>().Single()["Region"]);

                // A blank region whose Max ties East's (10.5) is kept, first by name as on SQLite and MariaDB (PostgreSQL sorts NULL last).
                using (var connection = new NpgsqlConnection(connectionString))
                {
                    connection.Open();
                    new NpgsqlCommand("INSERT INTO \"Sales\" (\"Region\", \"Amount\") VALUES (NULL, 10.5)", connection).ExecuteNonQuery();
                }

                region.TopNSummaryType = SummaryType.Max;
                Assert.Equal(DBNull.Value, engine.GetDataFromMainSource(new RelationalReport(), new List<SchemaInfo> { region, SalesData.Amount(SummaryType.Sum) }).Rows.Cast<System.Data.DataRow>().Single()["Region"]);

                // Blank regions 10.5 (above) and 3 (no product), 9 (Pen), 30 (Ink), and South's blank product 5: a Filter window list row of "(null)" alone
                // keeps the blank regions, with Include off all but them; Top 2 of "product Pen, Pad, (null); And not region East, West"
                // keeps the blank region (not in the And not row's values): blank 22.5, South 6 (not North 3); the preview's rows alike.
                using (var connection = new NpgsqlConnection(connectionString))
                {
                    connection.Open();
                    new NpgsqlCommand("INSERT INTO \"Sales\" (\"Region\", \"Product\", \"Amount\") VALUES (NULL, 'Pen', 9), (NULL, NULL, 3), (NULL, 'Ink', 30), ('South', NULL, 5)", connection).ExecuteNonQuery();
                }

                Func<SchemaInfo, TextFilterOption, bool, OperatorType, string[], FilterColumn> row = (column, condition, hasNull, join, values) =>
                    new FilterColumn { ColumnInfo = column, HasNull = hasNull, SelectedOperator = join, IsSelectedItemsSerialized = true, DimensionFilterInfo = new DimensionFilter { Conditions = condition, Text = values.ToList() } };
                Func<SchemaInfo, FilterColumn[], string> shown = (dimension, rows) => string.Join(" ", engine.GetDataFromMainSource(new RelationalReport(), new List<SchemaInfo> { dimension, SalesData.Amount(SummaryType.Sum) }, engine.InitialFilterList = rows.ToList())
                    .Rows.Cast<System.Data.DataRow>().Select(r => r["Region"] + "=" + Convert.ToString(r["Amount"], CultureInfo.InvariantCulture)).OrderBy(r => r));
                Assert.Equal("=52.5", shown(SalesData.Region(), new[] { row(SalesData.Region(), TextFilterOption.Is_In, true, OperatorType.None, new string[0]) }));
                Assert.Equal("East=15 North=5 South=6 West=7", shown(SalesData.Region(), new[] { row(SalesData.Region(), TextFilterOption.Is_Not_In, false, OperatorType.None, new string[0]) }));
                var notEastWest = new[] { row(new SchemaInfo { UniqueColumnName = "Product", ColumnName = "Product", DataType = "String" }, TextFilterOption.Is_In, true, OperatorType.None, new[] { "Pen", "Pad" }), row(SalesData.Region(), TextFilterOption.Is_In, false, OperatorType.LogicalGreater, new[] { "East", "West" }) };
                region.TopCount = 2;
                region.TopNSummaryType = SummaryType.Sum;
                Assert.Equal("=22.5 South=6", shown(region, notEastWest));
                Func<FilterColumn[], int> preview = rows => new SchemaProvider(connectionString, ConnectionProviderType.PostgreSQL).ExecuteQuery(
                    new Syncfusion.Dashboard.Base.Data.Helpers.PostgreSqlQueryHelper().GenerateQueryFromParent(new List<SchemaInfo> { new SchemaInfo { ColumnName = "Sales", UniqueColumnName = "Sales" } }, rows.ToList(), null)).Rows.Count;
                Assert.Equal(6, preview(notEastWest));
                Assert.Equal(7, preview(new[] { row(SalesData.Region(), TextFilterOption.Is_Not_In, false, OperatorType.None, new string[0]) }));

                // Every value ticked, the row kept for its Top N, is written alike but not as ticked items: every region, the blank one too.
                var all = row(SalesData.Region(), TextFilterOption.Is_Not_In, false, OperatorType.None, new string[0]);
                all.IsSelectedItemsSerialized = false;
                Assert.Equal("=52.5 East=15 North=5 South=6 West=7", shown(SalesData.Region(), new[] { all }));
                Assert.Equal(11, preview(new[] { all }));

                // A date list row of "(null)" alone (by year) keeps the undated rows, blank 52.5 and South 5, with Include off all but them; the preview's 5 rows alike.
                Func<FilterColumnAction, bool, FilterColumn> nullDates = (action, hasNull) => new FilterColumn { ColumnInfo = new SchemaInfo { ColumnName = "OrderDate", DataType = "DateTime" }, HasNull = hasNull,
                    IsSelectedItemsSerialized = true, DateFilterInfo = new DateFilter { Action = action, DateFormat = DateTimeFormat.Year, DateFilterType = InitialDateType.InitialFilter } };
                Assert.Equal("=52.5 South=5", shown(SalesData.Region(), new[] { nullDates(FilterColumnAction.In, true) }));
                Assert.Equal("East=15 North=5 South=1 West=7", shown(SalesData.Region(), new[] { nullDates(FilterColumnAction.Not_In, false) }));
                Assert.Equal(5, preview(new[] { nullDates(FilterColumnAction.In, true) }));

                // The preview of a list row on a number column (amounts 10.5 and 4.5, given as text) gives the widget's rows: East's two and the blank 10.5.
                Assert.Equal(3, preview(new[] { row(new SchemaInfo { ColumnName = "Amount", DataType = "Double" }, TextFilterOption.Is_In, false, OperatorType.None, new[] { "10.5", "4.5" }) }));

                // Paid: East true, North false, the others blank. "Product Pen; And not Paid True" keeps the blank flags with North: West 7, blank 9, North 3.
                using (var connection = new NpgsqlConnection(connectionString))
                {
                    connection.Open();
                    new NpgsqlCommand("ALTER TABLE \"Sales\" ADD \"Paid\" BOOLEAN; UPDATE \"Sales\" SET \"Paid\" = \"Region\" = 'East' WHERE \"Region\" IN ('East', 'North')", connection).ExecuteNonQuery();
                }

                var notPaid = new[] { row(new SchemaInfo { UniqueColumnName = "Product", ColumnName = "Product", DataType = "String" }, TextFilterOption.Is_In, false, OperatorType.None, new[] { "Pen" }),
                    new FilterColumn { ColumnInfo = new SchemaInfo { ColumnName = "Paid", DataType = "Boolean" }, SelectedOperator = OperatorType.LogicalGreater, DimensionFilterInfo = new DimensionFilter { IsBoolean = true, SelectedBoolValues = { "True" } } } };
                Assert.Equal("=9 North=3 West=7", shown(SalesData.Region(), notPaid));
                Assert.Equal(3, preview(notPaid));

                // A row's own Top N (IsTop, TopProperties) keeps the members of its column it ranks: every region ticked, Top 2 by Sum(Amount), blank 52.5 and
                // East 15; "And not" its Bottom 2 (North 5, South 6) beside product Pen, Pad keeps the blank region's Pen 9; a row of OrderDate's months, Top 2 by
                // OrderDate's year, keeps 2021's first two months (West 7, North 3, not South's June); the preview's rows alike.
                Func<FilterColumn, int, string, SummaryType, FilterRange, FilterColumn> top = (r, count, column, summary, mode) =>
                {
                    r.IsTop = true;
                    r.TopProperties = new TopNFilterProperties { NoOfRecords = count, TopMeasureName = column, SummaryType = summary, Mode = mode };
                    return r;
                };
                Func<OperatorType, FilterColumn> regions = join => new FilterColumn { ColumnInfo = SalesData.Region(), SelectedOperator = join, DimensionFilterInfo = new DimensionFilter { Conditions = TextFilterOption.Is_Not_In } };
                var top2 = new[] { top(regions(OperatorType.None), 2, "Amount", SummaryType.Sum, FilterRange.Top) };
                Assert.Equal("=52.5 East=15", shown(SalesData.Region(), top2));
                Assert.Equal(6, preview(top2));
                var notBottom2 = new[] { row(new SchemaInfo { UniqueColumnName = "Product", ColumnName = "Product", DataType = "String" }, TextFilterOption.Is_In, false, OperatorType.None, new[] { "Pen", "Pad" }), top(regions(OperatorType.LogicalGreater), 2, "Amount", SummaryType.Sum, FilterRange.Bottom) };
                Assert.Equal("=9 East=10.5 West=7", shown(SalesData.Region(), notBottom2));
                Assert.Equal(3, preview(notBottom2));
                var orderDate = new SchemaInfo { UniqueColumnName = "OrderDate", ColumnName = "OrderDate", DataType = "DateTime" };
                engine.OriginalSchemaInfoCollection.Add(new SchemaInfo { ColumnName = "Sales", UniqueColumnName = "Sales", SchemaInfoCollection = new List<SchemaInfo> { orderDate } });
                var months = top(new FilterColumn { ColumnInfo = orderDate, DateFilterInfo = new DateFilter { Action = FilterColumnAction.In, DateFormat = DateTimeFormat.MonthYear, DateFilterType = InitialDateType.InitialFilter } }, 2, "OrderDate", SummaryType.None, FilterRange.Top);
                months.TopProperties.IsTopNDateFormat = true;
                months.TopProperties.TopNDateFormat = DateTimeFormat.Year;
                Assert.Equal("North=3 West=7", shown(SalesData.Region(), new[] { months }));

                // Empty regions 4 (Pad) and 2 (Pen): a Filter window list row of "(blank)" alone (written as no values with HasEmpty) keeps them,
                // with Include off (HasNull, no HasEmpty) all but them; "(null)" and "(blank)" ticked keeps both, the preview's 6 rows too.
                using (var connection = new NpgsqlConnection(connectionString))
                {
                    connection.Open();
                    new NpgsqlCommand("INSERT INTO \"Sales\" (\"Region\", \"Product\", \"Amount\") VALUES ('', 'Pad', 4), ('', 'Pen', 2)", connection).ExecuteNonQuery();
                }

                Func<TextFilterOption, bool, bool, FilterColumn[]> blanks = (condition, hasNull, hasEmpty) => new[] { new FilterColumn { ColumnInfo = SalesData.Region(), HasNull = hasNull, HasEmpty = hasEmpty, IsSelectedItemsSerialized = true, DimensionFilterInfo = new DimensionFilter { Conditions = condition } } };
                Assert.Equal("=6", shown(SalesData.Region(), blanks(TextFilterOption.Is_In, false, true)));
                Assert.Equal(2, preview(blanks(TextFilterOption.Is_In, false, true)));
                Assert.Equal("=52.5 East=15 North=5 South=6 West=7", shown(SalesData.Region(), blanks(TextFilterOption.Is_Not_In, true, false)));
                Assert.Equal(11, preview(blanks(TextFilterOption.Is_Not_In, true, false)));
                Assert.Equal(6, preview(blanks(TextFilterOption.Is_In, true, true)));

                // Npgsql lists Paid's true True and Tiny's 0.00001 1E-05 (PostgreSQL's texts true, 1e-05): each keeps its rows, the preview's too;
                // so does Tiny's product text 1E-05 of a Product the designer made Double (its column still text).
                using (var connection = new NpgsqlConnection(connectionString))
                {
                    connection.Open();
                    new NpgsqlCommand("INSERT INTO \"Sales\" (\"Region\", \"Product\", \"Amount\") VALUES ('Tiny', '1E-05', 0.00001)", connection).ExecuteNonQuery();
                }

                var paid = row(new SchemaInfo { ColumnName = "Paid", DataType = "Boolean" }, TextFilterOption.Is_In, false, OperatorType.None, new[] { "True" });
                var tiny = row(new SchemaInfo { ColumnName = "Amount", DataType = "Double" }, TextFilterOption.Is_In, false, OperatorType.None, new[] { "1E-05" });
                var typed = row(new SchemaInfo { ColumnName = "Product", DataType = "Double", IsDataTypeChanged = true }, TextFilterOption.Is_In, false, OperatorType.None, new[] { "1E-05" });
                Assert.Equal("East=15", shown(SalesData.Region(), new[] { paid }));
                Assert.Equal("Tiny=1E-05", shown(SalesData.Region(), new[] { tiny }));
                Assert.Equal("Tiny=1E-05", shown(SalesData.Region(), new[] { typed }));
                Assert.Equal(2, preview(new[] { paid }));
                Assert.Equal(1, preview(new[] { tiny }));
                Assert.Equal(1, preview(new[] { typed }));
            }
        }

        /// <summary>A Date list parameter's dates (yyyy-MM-dd) compare with a date column of PostgreSQL, which refuses date = text.</summary>
        [Fact]
        public void DateListParametersDatesAreBoundAsDatesOnPostgreSql()
        {
            using (var connection = new NpgsqlConnection(Setting("DASHBOARD_POSTGRES", "Host=localhost;Username=dashboard;Password=dashboard;Database=dashboard")))
            using (var command = connection.CreateCommand())
            {
                connection.Open();
                command.CommandText = "CREATE TEMP TABLE days (day DATE, amount INT); INSERT INTO days VALUES ('2024-01-05', 10), ('2024-01-06', 20), ('2024-02-01', 100);";
                command.ExecuteNonQuery();
                command.CommandText = "SELECT SUM(amount) FROM days WHERE day IN (@{{:Days}})";
                var days = new DashboardParameter { ParameterName = "Days", DataType = DashboardParameterDataType.Date, Mode = ParameterMode.List, DefaultValueCollection = { "2024-01-05", "2024-01-06" } };

                RelationalEngine.ExecuteDashboardParameterCommandparamter(command, new List<DashboardParameter> { days }, ConnectionProviderType.PostgreSQL);
                Assert.Equal(30L, command.ExecuteScalar());
            }
        }

        [Fact]
        public void MariaDbGivesSummarisedFilteredSortedRows()
        {
            var connectionString = Setting("DASHBOARD_MYSQL", "Server=localhost;User Id=dashboard;Password=dashboard;Database=dashboard;SslMode=none");
            using (var connection = new MySqlConnection(connectionString))
            {
                connection.Open();
                SalesData.Fill(connection, "Sales", "Region VARCHAR(20), Product VARCHAR(20), Amount DOUBLE, OrderDate DATETIME");
                new MySqlCommand("INSERT INTO Sales (Region, Amount) VALUES ('West', 13)", connection).ExecuteNonQuery();
            }

            using (var engine = SalesData.Engine(ConnectionProviderType.MySql, connectionString))
            {
                SalesData.AssertSummaryByRegion(engine);
            }

            // The same rows through the wizard's ODBC (MySQL) connection, the designer's one way to MariaDB.
            using (var engine = SalesData.Engine(ConnectionProviderType.Odbc, "Driver={MariaDB Unicode};Server=localhost;Database=dashboard;Uid=dashboard;Pwd=dashboard"))
            {
                engine.OdbcDbmsServerType = OdbcDbmsType.MySql;
                SalesData.AssertSummaryByRegion(engine);

                // Filter window rows North, Or a sum above 12, on a widget's cells of region × product: North's and West's blank product 13,
                // and under region's Top 1 by Sum, which ranks the regions over those cells, blank ones too: West 13 (not East, whose 15 is in no cell; not North 5).
                var region = SalesData.Region();
                var amount = SalesData.Amount(SummaryType.Sum);
                var product = new SchemaInfo { UniqueColumnName = "Product", ColumnName = "Product", DataType = "String" };
                engine.InitialFilterList = new List<FilterColumn>
                {
                    new FilterColumn { ColumnInfo = region, DimensionFilterInfo = new DimensionFilter { Conditions = TextFilterOption.Is_In, Text = { "North" } } },
                    new FilterColumn { ColumnInfo = amount, SelectedOperator = OperatorType.LogicalEquals, MeasureFilterInfo = new MeasureFilters { Conditions = NumberFilterOption.Greater_Than, Values = { 12 } } },
                };
                Func<string> cells = () => string.Join(" ", engine.GetDataFromMainSource(new RelationalReport(), new List<SchemaInfo> { region, product, amount }, engine.InitialFilterList)
                    .Rows.Cast<System.Data.DataRow>().Select(r => r["Region"] + "/" + r["Product"] + "=" + Convert.ToString(r["Amount"], CultureInfo.InvariantCulture)).OrderBy(c => c));
                Assert.Equal("North/Ink=2 North/Pen=3 West/=13", cells());
                region.IsTop = true;
                region.TopCount = 1;
                region.TopMeasureName = "Amount";
                Assert.Equal("West/=13", cells());

                // Product's Top 1 over those cells is its blank member (13; Pen 3, Ink 2).
                region.IsTop = false;
                product.IsTop = true;
                product.TopCount = 1;
                product.TopMeasureName = "Amount";
                Assert.Equal("West/=13", cells());

                // A number's 0 is no empty text, as MariaDB reads it (0 <> '' is false): amount's Filter window list row of "(null)" alone with
                // Include off (no HasEmpty, amount has no "(blank)") keeps region Nil's one order of 0, through ODBC and MySql.Data alike.
                using (var connection = new MySqlConnection(connectionString))
                {
                    connection.Open();
                    new MySqlCommand("INSERT INTO Sales (Region, Amount) VALUES ('Nil', 0)", connection).ExecuteNonQuery();
                }

                var notNull = new FilterColumn { ColumnInfo = new SchemaInfo { ColumnName = "Amount", DataType = "Double" }, IsSelectedItemsSerialized = true, DimensionFilterInfo = new DimensionFilter { Conditions = TextFilterOption.Is_Not_In } };
                using (var mySql = SalesData.Engine(ConnectionProviderType.MySql, connectionString))
                {
                    foreach (var server in new[] { engine, mySql })
                    {
                        Assert.Equal("East=15 Nil=0 North=5 South=1 West=20", string.Join(" ", server.GetDataFromMainSource(new RelationalReport(), new List<SchemaInfo> { SalesData.Region(), SalesData.Amount(SummaryType.Sum) }, server.InitialFilterList = new List<FilterColumn> { notNull })
                            .Rows.Cast<System.Data.DataRow>().Select(r => r["Region"] + "=" + Convert.ToString(r["Amount"], CultureInfo.InvariantCulture)).OrderBy(r => r)));
                    }

                    // MariaDB reads a text that is no number as 0: a chart drilled at amount's "(Null)" point (its label beside HasNull) keeps Void's blank
                    // amount, not Nil's 0; a list row of paid (BOOLEAN: East true, North false), which MySql.Data lists True and False, ticked True keeps
                    // East; Tiny's 0.00001, listed 1E-05 (the server's text 0.00001), keeps Tiny; through ODBC and MySql.Data, their previews alike.
                    using (var connection = new MySqlConnection(connectionString))
                    {
                        connection.Open();
                        new MySqlCommand("INSERT INTO Sales (Region, Amount) VALUES ('Void', NULL), ('Tiny', 0.00001); ALTER TABLE Sales ADD Paid BOOLEAN; UPDATE Sales SET Paid = Region = 'East' WHERE Region IN ('East', 'North')", connection).ExecuteNonQuery();
                    }

                    var drilled = new FilterColumn { ColumnInfo = new SchemaInfo { ColumnName = "Amount", DataType = "Double" }, HasNull = true, DimensionFilterInfo = new DimensionFilter { Conditions = TextFilterOption.Is_In, Text = { "(Null)" } } };
                    var paid = new FilterColumn { ColumnInfo = new SchemaInfo { ColumnName = "Paid", DataType = "Byte" }, DimensionFilterInfo = new DimensionFilter { Conditions = TextFilterOption.Is_In, Text = { "True" } } };
                    var tiny = new FilterColumn { ColumnInfo = new SchemaInfo { ColumnName = "Amount", DataType = "Double" }, DimensionFilterInfo = new DimensionFilter { Conditions = TextFilterOption.Is_In, Text = { "1E-05" } } };
                    foreach (var server in new[] { engine, mySql })
                    {
                        Func<FilterColumn, string> shown = filter => string.Join(" ", server.GetDataFromMainSource(new RelationalReport(), new List<SchemaInfo> { SalesData.Region(), SalesData.Amount(SummaryType.Sum) }, server.InitialFilterList = new List<FilterColumn> { filter })
                            .Rows.Cast<System.Data.DataRow>().Select(r => r["Region"] + "=" + Convert.ToString(r["Amount"], CultureInfo.InvariantCulture)));
                        Func<FilterColumn, string> preview = filter => string.Join(" ", new SchemaProvider(server.ConnectionString, server.ConnectionType, server.OdbcDbmsServerType).ExecuteQuery(new MySqlQueryHelper { MySqlQueryBuilder = { ConnectionType = server.ConnectionType, OdbcDbmsServerType = server.OdbcDbmsServerType } }
                            .GetQueryFromParent(new List<SchemaInfo> { new SchemaInfo { ColumnName = "Sales", UniqueColumnName = "Sales" } }, new List<FilterColumn> { filter }, null)).Rows.Cast<System.Data.DataRow>().Select(r => r["Region"] + "=" + Convert.ToString(r["Amount"], CultureInfo.InvariantCulture)).OrderBy(r => r));
                        Assert.Equal("Void=", shown(drilled));
                        Assert.Equal("East=15", shown(paid));
                        Assert.Equal("Void=", preview(drilled));
                        Assert.Equal("East=10.5 East=4.5", preview(paid));
                        Assert.Equal("Tiny=1E-05", shown(tiny));
                        Assert.Equal("Tiny=1E-05", preview(tiny));
                    }
                }
            }
        }

        /// <summary>
        /// Publish in target server mode: a table of a PostgreSQL data source, as the designer's tree holds it, is
        /// moved into MariaDB through the publish window's ODBC target under its name plus a time stamp, found there
        /// as the serializer reads the target (DashboardSerializer.GetSchemaInfoList), and summed there by the engine
        /// of the published package.
        /// </summary>
        [Fact]
        public void TableMovedToAnOdbcTargetServerIsFoundAndSummedThere()
        {
            var connectionString = Setting("DASHBOARD_POSTGRES", "Host=localhost;Username=dashboard;Password=dashboard;Database=dashboard");
            using (var connection = new NpgsqlConnection(connectionString))
            {
                connection.Open();
                SalesData.Fill(connection, "\"MovedSales\"", "\"Region\" TEXT, \"Product\" TEXT, \"Amount\" NUMERIC(8,2), \"OrderDate\" TIMESTAMP");
            }

            var provider = new SchemaProvider(connectionString, ConnectionProviderType.PostgreSQL);
            var tables = new SchemaInfo { ColumnName = "Tables", Parent = new SchemaInfo { ColumnName = "public" } };
            SchemaInfo.GenerateTableInfo(provider.GetTables("public"), tables, NodeType.Table, ConnectionProviderType.PostgreSQL, OdbcDbmsType.None, new List<SchemaInfo>());
            var table = tables.SchemaInfoCollection.Single(t => t.ColumnName == "MovedSales");
            SchemaInfo.GenerateTableColumnInfo(provider.GetTableColumns("public", "MovedSales"), table, NodeType.TableColumn, ConnectionProviderType.PostgreSQL, OdbcDbmsType.None, new List<SchemaInfo>());
            var source = SalesData.Engine(ConnectionProviderType.PostgreSQL, connectionString);
            source.OriginalSchemaInfoCollection.Add(table);

            var target = new ConnectionStringGenerator().GetConnectionString(new ConnectionParameters { OdbcDriverName = "MariaDB Unicode", ServerName = "localhost", PortNumber = "3306", UserName = "dashboard", Password = "dashboard", Database = "dashboard" }, ConnectionProviderType.Odbc, OdbcDbmsType.MySql);
            var moved = table.UniqueColumnName + DateTime.UtcNow.ToString("yyyyMMddHHmmssfff", CultureInfo.InvariantCulture);
            using (var connection = new OdbcConnection(target))
            {
                connection.Open();
                DataExtractEngine.MoveDataToServer(source, table, connection, ConnectionProviderType.Odbc, OdbcDbmsType.MySql, moved, c => c.DataType == typeof(string) ? "VARCHAR(1024)" : c.DataType == typeof(DateTime) ? "DATE" : "FLOAT");
                var listed = ClientDataProvider.GetSchemaTable(MySqlQueryHelper.GetSelectedTable(moved), connection);
                var found = new SchemaInfo { ColumnName = "Tables", Parent = new SchemaInfo { UniqueColumnName = listed.Rows[0].ItemArray[0] as string } };
                SchemaInfo.GenerateTableInfos(listed, found, NodeType.Tables, ConnectionProviderType.Odbc, OdbcDbmsType.MySql, new List<SchemaInfo>(), true, table.UniqueColumnName);
                var movedTable = found.SchemaInfoCollection.Single(t => t.Caption.ToLower() == moved.ToLower());
                SchemaInfo.GenerateTableColumnInfo(new SchemaProvider(target, ConnectionProviderType.Odbc, OdbcDbmsType.MySql).GetTableColumns(movedTable.Parent.Parent.UniqueColumnName, moved), movedTable, NodeType.Columns, ConnectionProviderType.Odbc, OdbcDbmsType.MySql, new List<SchemaInfo>());
                Assert.Equal(table.SchemaInfoCollection.Select(c => c.ColumnName), movedTable.SchemaInfoCollection.Select(c => c.ColumnName));
                using (var engine = SalesData.Engine(ConnectionProviderType.Odbc, target))
                {
                    engine.OdbcDbmsServerType = OdbcDbmsType.MySql;
                    engine.TableName = moved;
                    SalesData.AssertSummaryByRegion(engine);
                }

                new OdbcCommand("DROP TABLE `" + moved + "`", connection).ExecuteNonQuery();
            }
        }
    }
}
