/*
 * Checks that expressions in the expression editor's formula language run in the database and give
 * the expected values on SQLite, PostgreSQL and MySQL. Engines writes the same sales table into
 * each database and yields one engine per database. Field and AssertValues turn an expression into
 * database SQL through ExpressionStringGeneration. Each test then reads the engine's rows back and
 * compares them with values worked out by hand. The SQLite file is owned by the test instance, and
 * Dispose removes it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using MySql.Data.MySqlClient;
using Npgsql;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Xunit;

namespace Base.Tests.Core
{
    /// <summary>
    /// The expression editor's functions in a calculated field made as the calculated field window makes it
    /// (its SQL by ExpressionStringGeneration), used by a grid widget beside Region, its rows asked of the
    /// engine on SQLite, PostgreSQL and MariaDB: the text, number, date and logical functions' value on the
    /// one West row (Pen, 7, 2021-03-10, a Wednesday, no Rep's, Region), the running, table and user functions' on each region.
    /// </summary>
    public class CalculatedFieldFunctionTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test writes its own SQLite file,
        /// and parallel tests never share one.
        /// </summary>
        private readonly string file = Path.Combine(Path.GetTempPath(), "functions-" + Guid.NewGuid().ToString("N") + ".db");

        public void Dispose()
        {
            // Pooled SQLite connections keep the file open, and File.Delete would fail on it while
            // they do.
            SqliteConnection.ClearAllPools();
            File.Delete(this.file);
        }

        [Fact]
        public void TextFunctionsGiveTheirValues()
        {
            // CHAR([Amount] * 10) is CHAR(70), which is "F". STARTSWITH([Amount], 7) checks the
            // number as text. The literal 'Day(1) ' checks that parentheses inside a string are
            // not taken as a function call.
            this.AssertValues(new Dictionary<string, object>
            {
                { "CHAR(65)", "A" }, { "CHAR([Amount] * 10)", "F" }, { "CONCAT([Region], '-', [Product])", "West-Pen" }, { "CONTAINS([Region], 'es')", true }, { "STARTSWITH([Region], 'es')", false },
                { "ENDSWITH([Region], 'st')", true }, { "STARTSWITH([Amount], 7)", true }, { "LEFT([Region], 2)", "We" }, { "RIGHT([Region], 3)", "est" }, { "LEN([Product])", 3.0 }, { "CONCAT('Day(1) ', [Region])", "Day(1) West" }
            });
        }

        [Fact]
        public void NumberFunctionsGiveTheirValues()
        {
            // LOG is the natural log: ln 7 ≈ 1.945910149, and LOG(EXP(2)) comes back to 2 within
            // the 1e-6 tolerance.
            this.AssertValues(new Dictionary<string, object> { { "LOG([Amount])", 1.945910149 }, { "LOG(EXP(2))", 2.0 } });
        }

        [Fact]
        public void DateFunctionsGiveTheirValues()
        {
            // March 10, 2021 is day 31 + 28 + 10 = 69 of a non-leap year. DATESUB(10) crosses into
            // February 28. Weekday 4 counts Sunday as 1, so it is Wednesday.
            this.AssertValues(new Dictionary<string, object>
            {
                { "YEAR([OrderDate])", 2021.0 }, { "MONTH([OrderDate])", 3.0 }, { "DAY([OrderDate])", 10.0 }, { "HOUR([OrderDate])", 0.0 }, { "MINUTE([OrderDate])", 0.0 },
                { "DATEPART(quarter, [OrderDate])", 1.0 }, { "DATEPART(weekday, [OrderDate])", 4.0 }, { "DATENAME(\"month\", [OrderDate])", "March" },
                { "DATENAME(\"weekday\", [OrderDate])", "Wednesday" }, { "DATENAME(\"dayofyear\", [OrderDate])", "69" }, { "DATEADD(5, [OrderDate])", new DateTime(2021, 3, 15) },
                { "DATESUB(10, [OrderDate])", new DateTime(2021, 2, 28) }, { "DAYDIFF([OrderDate], DATEADD(30, [OrderDate]))", 30.0 }, { "TODAY()", DateTime.Today },
                { "DAYDIFF([OrderDate], NOW())", (double)(DateTime.Today - new DateTime(2021, 3, 10)).Days }
            });
        }

        [Fact]
        public void LogicalFunctionsGiveTheirValues()
        {
            // The Rep's, Region column is added empty after the table is filled, so it is null on
            // West. Its apostrophe and comma check that the column name is quoted.
            this.AssertValues(new Dictionary<string, object>
            {
                { "ISNULL([Product])", false }, { "ISNOTNULL([Product])", true }, { "IFNULL(NULL, [Region])", "West" }, { "IF(ISNULL([Product]), 'none', [Product])", "Pen" }, { "IFNULL([Rep's, Region], 'none')", "none" }
            });
        }


        /// <summary>
        /// Regions sorted descending (West 7, South 1, North 5, East 15): running summaries of the
        /// sums, the row's number and its share of TOTAL (28) by hand.
        /// </summary>
        [Fact]
        public void RunningAndTableFunctionsGoOverTheWidgetsRowsInItsOrder()
        {
            // Builds nine expressions: RUNNINGSUM through RUNNINGSTDEV of SUM([Amount]), then
            // INDEX() and the row's percent of TOTAL. Column Fi holds expression i.
            var functions = new[] { "SUM", "AVG", "COUNT", "MAX", "MIN", "VAR", "STDEV" }.Select(f => "RUNNING" + f + "(SUM([Amount]))").Concat(new[] { "INDEX()", "SUM([Amount]) * 100 / TOTAL(SUM([Amount]))" }).ToList();
            foreach (var engine in this.Engines())
            using (engine)
            {
                var report = new RelationalReport { RowElements = { SalesData.Region() } };
                report.ColumnElements.AddRange(functions.Select((f, i) => Field(engine, "F" + i, f)));
                // A DBNull value is written as "-". A running sample VAR or STDEV over the single
                // West value has no result, which is why the first row shows "- -".
                var rows = ((DataTable)engine.NotifyOnActiveColumnsChanged(report).ItemsSource).Rows.Cast<DataRow>()
                    .Select(r => r["Region"] + " " + string.Join(" ", functions.Select((f, i) => r["F" + i] is DBNull ? "-" : Math.Round(Convert.ToDouble(r["F" + i], CultureInfo.InvariantCulture), 2).ToString(CultureInfo.InvariantCulture))));
                // Running values in the order West 7, South 1, North 5, East 15. VAR of {7, 1} is
                // 18. VAR of {7, 1, 5} is (7.11 + 11.11 + 0.44) / 2 = 9.33. West's share is 7 *
                // 100 / 28 = 25.
                Assert.Equal(new[] { "West 7 7 1 7 7 - - 1 25", "South 8 4 2 7 1 18 4.24 2 3.57", "North 13 4.33 3 7 1 9.33 3.06 3 17.86", "East 28 7 4 15 1 34.67 5.89 4 53.57" }, rows);

                // Sorted by Product alone, each product's regions are shown and run in Region's order.
                var region = SalesData.Region();
                // Region's own sort is cleared, so the ascending Product sort sets the row order.
                region.SortDirection = SortDirection.None;
                var running = new RelationalReport { RowElements = { region, new SchemaInfo { UniqueColumnName = "Product", ColumnName = "Product", Caption = "Product", DataType = "String", ColumnType = FieldType.Dimension, SortDirection = SortDirection.Ascending } } };
                running.ColumnElements.Add(Field(engine, "R", "RUNNINGSUM(SUM([Amount]))"));
                // Each row adds to the previous one across products. Pad South 7.5 minus Ink North
                // 6.5 gives South's Pad amount, 1. The last value, Pen West 28, equals the table's
                // TOTAL.
                Assert.Equal(new[] { "Ink East 4.5", "Ink North 6.5", "Pad South 7.5", "Pen East 18", "Pen North 21", "Pen West 28" }, ((DataTable)engine.NotifyOnActiveColumnsChanged(running).ItemsSource).Rows.Cast<DataRow>()
                    .Select(r => r["Product"] + " " + r["Region"] + " " + Convert.ToDouble(r["R"], CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            }
        }

        /// <summary>
        /// User filters, the editor's hint form among them, compare with the user the designer hands
        /// the engine: East's rows are the user name's, South's the full name's, West's the e-mail's.
        /// </summary>
        [Fact]
        public void UserFunctionsCompareWithTheSignedInUser()
        {
            foreach (var engine in this.Engines())
            using (engine)
            {
                // Each user property is set to a different region name, so each filter is true on
                // exactly one region.
                engine.User = new CurrentUser { UserName = "East", FullName = "South", Email = "West" };
                var report = new RelationalReport { ColumnElements = { SalesData.Amount(SummaryType.Sum) } };
                // The three user expressions become grouping fields U0, U1 and U2, so each region
                // becomes one row of three flags plus its summed Amount.
                report.RowElements.AddRange(new[] { "CURRENTUSER()=[Region]", "[Region] = FULLNAME()", "EMAIL() = [Region]" }.Select((f, i) => Field(engine, "U" + i, f)));
                var rows = ((DataTable)engine.NotifyOnActiveColumnsChanged(report).ItemsSource).Rows.Cast<DataRow>().Select(r => r["U0"] + " " + r["U1"] + " " + r["U2"] + " " + r["Amount"]);
                // The rows are sorted ordinally before the compare, because the query sets no row
                // order. North matches no user and gives all False with 5.
                Assert.Equal(new[] { "False False False 5", "False False True 7", "False True False 1", "True False False 15" }, rows.OrderBy(r => r));
            }
        }

        /// <summary>A calculated field as the editor's window keeps it: a summary (its SQL written by ExpressionStringGeneration), or a user filter as its validator leaves it.</summary>
        private static SchemaInfo Field(RelationalEngine engine, string name, string expression)
        {
            // Keys come from RelationalEngine.GetKey for the engine's own connection type, so the
            // generated SQL quotes Region and Amount the way that database expects.
            var columns = new[] { "Region", "Amount" }.Select(c => new SchemaInfo { ColumnName = c, UniqueColumnName = c, Caption = c, Key = RelationalEngine.GetKey(engine.ConnectionType, OdbcDbmsType.None, "FunctionSales", c, null) }).ToList();
            // Starts as an aggregated Double measure summed by SUM. Only user-filter expressions
            // are turned into dimensions below.
            var field = new SchemaInfo { ColumnName = name, UniqueColumnName = name, Caption = name, IsExpression = true, IsAggregation = true, DataType = "Double", ColumnType = FieldType.Measure, SummaryType = SummaryType.Sum };
            field.Expression.FormattedExpression = new ExpressionStringGeneration(engine.ConnectionType, OdbcDbmsType.None).MultipleTableExpressionFormat(new List<SchemaInfo>(), expression, true, columns);
            // The substring tests also catch CURRENTUSER() and FULLNAME(), because those names end
            // in USER() and NAME().
            if (expression.Contains("USER()") || expression.Contains("NAME()") || expression.Contains("EMAIL()"))
            {
                // An empty string from the validator means the expression passed. The static
                // ReturnExpression and FunctionType are read right after this call, so these lines
                // must stay in this order.
                Assert.Equal(string.Empty, ExpressionStringGeneration.IsValidServerExpression(expression, columns));
                field.Expression.IsUserFilter = true;
                field.Expression.UserFormattedExpression = ExpressionStringGeneration.ReturnExpression;
                field.Expression.UserFunctionType = ExpressionStringGeneration.FunctionType;
                field.IsAggregation = false;
                field.ColumnType = FieldType.Dimension;
            }

            return field;
        }

        /// <summary>Writes the sales table as FunctionSales into each database, and returns an engine reading it from each.</summary>
        private IEnumerable<RelationalEngine> Engines()
        {
            // Server connection strings come from ServerEngineTests.Setting, given a setting name
            // and a local default.
            var postgreSql = ServerEngineTests.Setting("DASHBOARD_POSTGRES", "Host=localhost;Username=dashboard;Password=dashboard;Database=dashboard");
            var mySql = ServerEngineTests.Setting("DASHBOARD_MYSQL", "Server=localhost;User Id=dashboard;Password=dashboard;Database=dashboard;SslMode=none");
            // This is an iterator, so the tables are written only when a caller starts to
            // enumerate it. Each test's foreach writes them again.
            using (var connection = new SqliteConnection("Data Source=" + this.file))
            {
                connection.Open();
                SalesData.Fill(connection, "FunctionSales", "Region TEXT, Product TEXT, Amount REAL, OrderDate TEXT");
                new SqliteCommand("ALTER TABLE FunctionSales ADD COLUMN \"Rep's, Region\" TEXT", connection).ExecuteNonQuery();
            }

            using (var connection = new NpgsqlConnection(postgreSql))
            {
                connection.Open();
                // PostgreSQL folds unquoted names to lower case. Quoting the table and column
                // names keeps the mixed case that the engine's queries use.
                SalesData.Fill(connection, "\"FunctionSales\"", "\"Region\" TEXT, \"Product\" TEXT, \"Amount\" DOUBLE PRECISION, \"OrderDate\" TIMESTAMP");
                new NpgsqlCommand("ALTER TABLE \"FunctionSales\" ADD COLUMN \"Rep's, Region\" TEXT", connection).ExecuteNonQuery();
            }

            using (var connection = new MySqlConnection(mySql))
            {
                connection.Open();
                SalesData.Fill(connection, "FunctionSales", "Region VARCHAR(20), Product VARCHAR(20), Amount DOUBLE, OrderDate DATETIME");
                new MySqlCommand("ALTER TABLE FunctionSales ADD COLUMN `Rep's, Region` TEXT", connection).ExecuteNonQuery();
            }

            // The dictionary is enumerated in insertion order, so engines come back as SQLite,
            // PostgreSQL, MySQL. The caller disposes each one with using.
            foreach (var source in new Dictionary<ConnectionProviderType, string> { { ConnectionProviderType.SQLite, "Data Source=" + this.file }, { ConnectionProviderType.PostgreSQL, postgreSql }, { ConnectionProviderType.MySql, mySql } })
            {
                var engine = SalesData.Engine(source.Key, source.Value);
                engine.TableName = "FunctionSales";
                yield return engine;
            }
        }

        /// <summary>Asks each function's field of the engine of each database, and compares the West row's value with the hand value.</summary>
        private void AssertValues(Dictionary<string, object> expected)
        {
            // Field SQL is generated against these five columns without keys, so the names appear
            // as the user typed them, including Rep's, Region.
            var columns = new[] { "Region", "Product", "Amount", "OrderDate", "Rep's, Region" }.Select(c => new SchemaInfo { TableName = "FunctionSales", ColumnName = c, Caption = c, UniqueColumnName = c }).ToList();
            foreach (var engine in this.Engines())
            {
                using (engine)
                {
                    foreach (var function in expected)
                    {
                        var sql = new ExpressionStringGeneration(engine.ConnectionType, OdbcDbmsType.None).MultipleTableExpressionFormat(new List<SchemaInfo>(), function.Key, true, columns);
                        // The field is a String dimension, not a measure, so the query groups by
                        // Region and by the field's value instead of summing it.
                        var field = new SchemaInfo { UniqueColumnName = "Field", ColumnName = "Field", Caption = "Field", DataType = "String", ColumnType = FieldType.Dimension, IsExpression = true, Expression = new ExpressionColumn { DisplayText = function.Key, FormattedExpression = sql } };
                        var rows = engine.GetDataFromMainSource(new RelationalReport(), new List<SchemaInfo> { SalesData.Region(), field }, null).Rows.Cast<DataRow>();
                        // Single requires that West produces exactly one row. That holds because
                        // the expression's value on West's one sales row is a single value.
                        var got = rows.Single(r => (string)r["Region"] == "West")["Field"];
                        var label = engine.ConnectionType + " " + function.Key + " = " + got;
                        // The comparison depends on the expected type: DateTime and bool compare
                        // exactly, a double within 1e-6, and anything else as invariant text. The
                        // label names the database and the expression when the check fails.
                        Assert.True(function.Value is DateTime ? Convert.ToDateTime(got, CultureInfo.InvariantCulture) == (DateTime)function.Value
                            : function.Value is bool ? Convert.ToBoolean(got, CultureInfo.InvariantCulture) == (bool)function.Value
                            : function.Value is double ? Math.Abs(Convert.ToDouble(got, CultureInfo.InvariantCulture) - (double)function.Value) < 1e-6
                            : Equals(Convert.ToString(got, CultureInfo.InvariantCulture), function.Value), label);
                    }
                }
            }
        }
    }
}
