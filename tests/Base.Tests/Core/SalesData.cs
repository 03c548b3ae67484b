/*
 * Builds one six-row sales table, writes it into a database table or a CSV file, and checks that
 * an engine over that table gives the expected per-region sums. `Fill` and `SqliteFile` create and
 * load the table, and `WriteCsv` writes the same rows as text. `Engine` points a
 * `RelationalEngine` at the table named "Sales". `AssertSummaryByRegion` then builds the report
 * with `Region` and `Amount` and checks both the rows and the count.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Xunit;

namespace Base.Tests.Core
{
    /// <summary>
    /// One small sales table, written to each kind of source, and the query every provider test runs.
    /// </summary>
    internal static class SalesData
    {
        /// <summary>
        /// Each row holds Region, Product, Amount and OrderDate in that order, which must match the
        /// column list given to `Fill` and the CSV header.
        /// </summary>
        internal static readonly object[][] Rows =
        {
            new object[] { "East", "Pen", 10.5, "2020-01-15 00:00:00" },
            new object[] { "East", "Ink", 4.5, "2020-02-01 00:00:00" },
            new object[] { "West", "Pen", 7.0, "2021-03-10 00:00:00" },
            new object[] { "North", "Pen", 3.0, "2021-04-20 00:00:00" },
            new object[] { "North", "Ink", 2.0, "2021-05-05 00:00:00" },
            new object[] { "South", "Pad", 1.0, "2021-06-30 00:00:00" }
        };

        /// <summary>
        /// The table and column texts are joined into the SQL unquoted, so the caller supplies any
        /// quoting its server needs, such as PostgreSQL's quoted identifiers.
        /// </summary>
        internal static void Fill(DbConnection connection, string table, string columns)
        {
            using (var command = connection.CreateCommand())
            {
                // Dropping the table first lets a shared server database be refilled on each run
                // with exactly these six rows.
                command.CommandText = "DROP TABLE IF EXISTS " + table;
                command.ExecuteNonQuery();
                command.CommandText = "CREATE TABLE " + table + " (" + columns + ")";
                command.ExecuteNonQuery();
            }

            foreach (var row in Rows)
            {
                using (var command = connection.CreateCommand())
                {
                    // Each row gets its own command, with parameters `@v0` to `@v3` that match the
                    // loop's names.
                    command.CommandText = "INSERT INTO " + table + " VALUES (@v0, @v1, @v2, @v3)";
                    for (int i = 0; i < row.Length; i++)
                    {
                        var parameter = command.CreateParameter();
                        parameter.ParameterName = "@v" + i;
                        // OrderDate goes in as a `DateTime` for typed date columns, but stays text
                        // for SQLite, whose table declares it TEXT.
                        parameter.Value = i == 3 && !(connection is Microsoft.Data.Sqlite.SqliteConnection) ? DateTime.Parse((string)row[i], CultureInfo.InvariantCulture) : row[i];
                        command.Parameters.Add(parameter);
                    }

                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>Writes the table into the SQLite file at <paramref name="path"/>; gives its connection string.</summary>
        internal static string SqliteFile(string path)
        {
            var connectionString = "Data Source=" + path;
            using (var connection = new Microsoft.Data.Sqlite.SqliteConnection(connectionString))
            {
                connection.Open();
                // Amount is REAL and OrderDate is TEXT here, so the dates keep their written form.
                Fill(connection, "Sales", "Region TEXT, Product TEXT, Amount REAL, OrderDate TEXT");
            }

            return connectionString;
        }

        internal static void WriteCsv(string path)
        {
            var lines = new List<string> { "Region,Product,Amount,OrderDate" };
            // Product is quoted and the numbers are formatted invariantly, so 10.5 is never
            // written as "10,5".
            lines.AddRange(Rows.Select(r => string.Format(CultureInfo.InvariantCulture, "{0},\"{1}\",{2},{3}", r[0], r[1], r[2], r[3])));
            File.WriteAllLines(path, lines);
        }

        internal static RelationalEngine Engine(ConnectionProviderType provider, string connectionString)
        {
            var dataSource = new DataSource { Name = "Sales" };
            dataSource.ConnectionProperties.ConnectionType = provider;
            dataSource.ConnectionProperties.ConnectionString = connectionString;
            // The table name is "Sales" to match the table that `Fill` creates in the tests.
            dataSource.ConnectionProperties.TableName = "Sales";
            return new RelationalEngine(dataSource);
        }

        internal static SchemaInfo Region()
        {
            // The descending sort on Region sets the order of the rows that the assertion checks.
            return new SchemaInfo { UniqueColumnName = "Region", ColumnName = "Region", Caption = "Region", DataType = "String", ColumnType = FieldType.Dimension, SortDirection = SortDirection.Descending };
        }

        internal static SchemaInfo Amount(SummaryType summaryType)
        {
            return new SchemaInfo { UniqueColumnName = "Amount", ColumnName = "Amount", Caption = "Amount", DataType = "Double", ColumnType = FieldType.Measure, SummaryType = summaryType };
        }

        /// <summary>
        /// Sum of Amount by Region, regions sorted descending, West excluded: the rows every
        /// provider must give back.
        /// </summary>
        internal static void AssertSummaryByRegion(RelationalEngine engine)
        {
            var region = Region();
            var amount = Amount(SummaryType.Sum);
            var report = new RelationalReport { ReportName = "SalesByRegion" };
            report.RowElements.Add(region);
            report.ColumnElements.Add(amount);
            // Excluding West leaves East, North and South.
            var filters = new List<FilterColumn>
            {
                new FilterColumn { ColumnInfo = region, DimensionFilterInfo = new DimensionFilter { Conditions = TextFilterOption.Exclude, Text = new List<string> { "West" } } }
            };

            var table = engine.GetDataFromMainSource(report, new List<SchemaInfo> { region, amount }, filters);

            // Converting through `double` makes a provider's decimal or double print alike, for
            // example East 10.5 + 4.5 gives "15".
            var rows = table.Rows.Cast<DataRow>().Select(r => r["Region"] + "=" + Convert.ToDouble(r["Amount"], CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)).ToList();
            // The sums are South 1, North 3 + 2 = 5 and East 15, listed by region name descending.
            Assert.Equal(new[] { "South=1", "North=5", "East=15" }, rows);
            // The count uses the same report and filters, so it gives the three groups left after
            // West is excluded.
            Assert.Equal(3, Convert.ToInt32(engine.GetCountFromMainSource(report, new List<SchemaInfo> { region, amount }, filters), CultureInfo.InvariantCulture));
        }
    }
}
