/*
 * Builds two small tables, calls and berths, in three databases and checks that the designer's
 * preview of their inner join on berth_id keeps every call: five rows and 150 tons. The SQLite
 * case also applies a date range on the arrival column and expects the three calls inside it,
 * counting the one on the first day of the range. Each case loads the schema the way its own
 * helper does. It hands the table nodes to Join to get the relation, runs the query built from
 * them, and passes the result to AssertRows, which finds the tons column by the ending of its
 * name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Data.Helpers;
using Syncfusion.Dashboard.Base.Data.OdbcAnsiSql;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Helpers;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.DataSources;
using Xunit;

namespace Base.Tests.Core
{
    /// <summary>
    /// The designer's preview of two tables that share a column name (calls and berths, joined by
    /// berth_id; a berth has several calls), read as the designer reads a SQLite file, MariaDB through
    /// the wizard's ODBC (MySQL) connection string and PostgreSQL through ODBC (ANSI SQL), on the
    /// servers .ci/run starts (user, password and database "dashboard" on localhost).
    /// </summary>
    public class JoinedPreviewTests
    {
        /// <summary>
        /// {0} is a table-name prefix: empty for SQLite, odbc_ on the servers. Every call's berth
        /// exists in berths, so the inner join loses no call, and berth 1, with three calls, has
        /// its row repeated three times.
        /// </summary>
        private const string Tables = "CREATE TABLE {0}calls (call_id INT, berth_id INT, arrived DATE, tons REAL); CREATE TABLE {0}berths (berth_id INT PRIMARY KEY, name VARCHAR(20));"
            + "INSERT INTO {0}calls VALUES (1, 1, '2024-01-05', 10), (2, 1, '2024-01-10', 20), (3, 2, '2024-01-20', 30), (4, 1, '2024-02-01', 40), (5, 3, '2024-01-04', 50);"
            + "INSERT INTO {0}berths VALUES (1, 'North'), (2, 'South'), (3, 'East');";

        [Fact]
        public void SqliteJoinKeepsEveryCallAndItsDateRangeKeepsTheStartDay()
        {
            // A fresh file name per run keeps runs from sharing a database; the finally block
            // removes the file.
            var file = Path.Combine(Path.GetTempPath(), "joined-" + Guid.NewGuid().ToString("N") + ".db");
            // The schema helper, query helper and provider get this longer form, while the setup
            // connection below gets only the Data Source part.
            var connectionString = "Data Source=" + file + ";Version=3;New=False;Compress=True;";
            try
            {
                using (var connection = new SqliteConnection("Data Source=" + file))
                {
                    connection.Open();
                    new SqliteCommand(string.Format(Tables, string.Empty), connection).ExecuteNonQuery();
                }

                var helper = new SqliteSchemaInfoHelper(connectionString, true);
                helper.PopulateSchema();
                // Table nodes keep the table name in ColumnName; Single throws if calls is missing
                // or listed twice.
                var calls = helper.ListOfSchema.Single(t => t.ColumnName == "calls");
                // The range ends just before midnight of its last day, so a call on that day is
                // still inside it.
                var range = new FilterColumn { ColumnInfo = calls.SchemaInfoCollection.Single(c => c.ColumnName == "arrived"), DateFilterInfo = new DateFilter { Action = FilterColumnAction.Range, StartDate = "2024-01-05 00:00:00.000", EndDate = "2024-01-20 23:59:59.998" } };
                // Each call builds a new query from every table node, the given filters and the
                // join, wraps it to its first 100 rows and runs it on a new provider.
                Func<List<FilterColumn>, DataTable> preview = filters => new SchemaProvider(connectionString, ConnectionProviderType.SQLite).ExecuteQuery(
                    SqliteQueryHelper.SelectTopQuery(new SqliteQueryHelper(connectionString).GetQueryFromParent(helper.ListOfSchema, filters, Join(helper.ListOfSchema, string.Empty)), 100));

                // Unfiltered: all five calls, 10 + 20 + 30 + 40 + 50 = 150 tons.
                AssertRows(preview(new List<FilterColumn>()), 5, 150);
                // In range: calls 1, 2 and 3, so 10 + 20 + 30 = 60. Call 1 lies on the start day
                // as date-only text and still counts; call 5, the day before, and call 4, after
                // the end, drop out.
                AssertRows(preview(new List<FilterColumn> { range }), 3, 60);
            }
            finally
            {
                // Pooled connections can keep the file open, so the pools are cleared before the
                // delete.
                SqliteConnection.ClearAllPools();
                File.Delete(file);
            }
        }

        [Fact]
        public void MariaDbThroughTheWizardsOdbcConnectionListsItsTablesAndJoinsThem()
        {
            using (var connection = new MySql.Data.MySqlClient.MySqlConnection("Server=localhost;User Id=dashboard;Password=dashboard;Database=dashboard;SslMode=none"))
            {
                connection.Open();
                // The tables are dropped before they are created, so a rerun on the same server
                // starts again from the same five calls.
                new MySql.Data.MySqlClient.MySqlCommand("DROP TABLE IF EXISTS odbc_calls, odbc_berths;" + string.Format(Tables, "odbc_"), connection).ExecuteNonQuery();
            }

            // The driver the wizard lists for its ODBC MySQL item, and the connection string it builds.
            Assert.Equal(OdbcDbmsType.MySql, new OdbcDriver().GetDbmsType("MariaDB Unicode"));
            // Everything after this uses the generated ODBC string, not the direct connection
            // above.
            var connectionString = new ConnectionStringGenerator().GetConnectionString(new ConnectionParameters { OdbcDriverName = "MariaDB Unicode", ServerName = "localhost", PortNumber = "3306", UserName = "dashboard", Password = "dashboard", Database = "dashboard" }, ConnectionProviderType.Odbc, OdbcDbmsType.MySql);
            var helper = new SchemaInfoHelper(connectionString, ConnectionProviderType.Odbc, OdbcDbmsType.MySql, true, null);
            helper.PopulateSchemas();
            // The database node, found by name, becomes the Parent of a hand-made Tables folder,
            // which GenerateTableInfo fills with one node per table.
            var folder = new SchemaInfo { ColumnName = "Tables", Parent = helper.ListOfSchema.Single(s => s.ColumnName == "dashboard"), SchemaInfoCollection = new List<SchemaInfo>() };
            var provider = new SchemaProvider(connectionString, ConnectionProviderType.Odbc, OdbcDbmsType.MySql);
            SchemaInfo.GenerateTableInfo(provider.GetTables("dashboard"), folder, NodeType.Table, ConnectionProviderType.Odbc, OdbcDbmsType.MySql, null);
            // The database may hold other tables, so only the prefixed pair is kept; Join then
            // looks them up under their prefixed names.
            var tables = folder.SchemaInfoCollection.Where(t => t.ColumnName.StartsWith("odbc_", StringComparison.Ordinal)).ToList();
            // Columns are loaded per table because the join condition and AssertRows both need
            // them.
            tables.ForEach(t => SchemaInfo.GenerateTableColumnInfo(provider.GetTableColumns("dashboard", t.ColumnName), t, NodeType.TableColumn, ConnectionProviderType.Odbc, OdbcDbmsType.MySql, null));

            AssertRows(provider.ExecuteQuery(new MySqlQueryHelper().GetQueryFromParent(tables, null, Join(tables, "odbc_"))), 5, 150);
        }

        [Fact]
        public void PostgreSqlThroughOdbcAnsiSqlIsToldApartFromPervasiveListsItsTablesAndJoinsThem()
        {
            using (var connection = new Npgsql.NpgsqlConnection("Host=localhost;Username=dashboard;Password=dashboard;Database=dashboard"))
            {
                connection.Open();
                new Npgsql.NpgsqlCommand("DROP TABLE IF EXISTS odbc_calls, odbc_berths;" + string.Format(Tables, "odbc_"), connection).ExecuteNonQuery();
            }

            // As the wizard's ODBC (ANSI SQL) panel writes it: the chosen driver, then the attributes typed beside it.
            var connectionString = new System.Data.Odbc.OdbcConnectionStringBuilder("Driver={PostgreSQL Unicode};" + "Server=localhost;Port=5432;Database=dashboard;Uid=dashboard;Pwd=dashboard").ConnectionString;
            var helper = new OdbcAnsiSqlHelper(connectionString, true, null);
            // The helper works out the database kind from the driver named in the connection
            // string.
            Assert.Equal(OdbcAnsiDriverType.PostgreSql, helper.QueryBuilder.GetOdbcAnsiDriverType());
            helper.PopulateSchema();
            // Only the prefixed table nodes are kept, cast to SchemaInfo for Join and
            // UpdateColumnInfo.
            var tables = helper.SetData(null, false, true).Where(t => t.ColumnName.StartsWith("odbc_", StringComparison.Ordinal)).Cast<SchemaInfo>().ToList();
            tables.ForEach(t => helper.UpdateColumnInfo(t, connectionString));

            var query = helper.GetSelectQueryForDatasourcePreview(tables, Join(tables, "odbc_"), null, 100);
            AssertRows(helper.QueryBuilder.ExecuteReaderQueryAsync(query, null, connectionString, ConnectionProviderType.OdbcAnsiSql), 5, 150);
        }

        /// <summary>The join the designer makes of calls and berths: its condition names the columns by their unique names.</summary>
        private static List<TableRelation> Join(List<SchemaInfo> tables, string prefix)
        {
            // Single throws if a table is missing or found twice, so a wrong prefix fails here
            // rather than in the query.
            var calls = tables.Single(t => t.ColumnName == prefix + "calls");
            var berths = tables.Single(t => t.ColumnName == prefix + "berths");
            var relation = new TableRelation { LeftTableUniqueColumnName = calls.UniqueColumnName, RightTableUniqueColumnName = berths.UniqueColumnName, JoinRelation = "Inner Join" };
            // Both tables have a berth_id column, so the condition names each by its unique name
            // to keep the two apart.
            relation.RelationshipConditions.Add(new RelationshipCondtion { LeftUniqueColumnName = calls.SchemaInfoCollection.Single(c => c.ColumnName == "berth_id").UniqueColumnName, RightUniqueColumnName = berths.SchemaInfoCollection.Single(c => c.ColumnName == "berth_id").UniqueColumnName, Condition = "=" });
            return new List<TableRelation> { relation };
        }

        private static void AssertRows(DataTable rows, int count, double tons)
        {
            Assert.Equal(count, rows.Rows.Count);
            Assert.Equal(tons, rows.Rows.Cast<DataRow>().Sum(r => Convert.ToDouble(r[rows.Columns.Cast<DataColumn>().Single(c => c.ColumnName.EndsWith("calls_tons", StringComparison.Ordinal)).Ordinal])));
        }
    }
}
