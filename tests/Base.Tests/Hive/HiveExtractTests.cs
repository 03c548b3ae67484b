/*
 * Copies Hive tables from the secured fixture host into SQLite extract files with
 * SQLiteExtracter.HiveToSQLite, then reads them back through SchemaProvider queries and a
 * dashboard engine. The first test checks a 1,500-row copy through grouped sums. The second
 * follows the designer's path of listing databases, tables and columns, extracting the chosen
 * table and feeding it to widgets. Each test instance writes its extracts to its own temporary
 * folder, which Dispose removes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using Base.Tests.Core;
using Microsoft.Data.Sqlite;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Data.Helpers;
using Syncfusion.Dashboard.Base.DataExtracter;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Helpers;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.ThriftHive.Base;
using Xunit;

namespace Base.Tests.Hive
{
    /// <summary>
    /// A Hive data source of the designer is copied into its SQLite extract through the Hive client,
    /// and a widget's query reads the rows there.
    /// </summary>
    public class HiveExtractTests : IClassFixture<HiveServers>, IDisposable
    {
        private readonly HiveServers servers;

        /// <summary>
        /// xUnit makes a new class instance per test, so each test gets a fresh GUID-named folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "hive-extract-" + Guid.NewGuid().ToString("N"));

        public HiveExtractTests(HiveServers servers)
        {
            this.servers = servers;
            Directory.CreateDirectory(this.folder);
        }

        public void Dispose()
        {
            // Pooled SQLite connections can keep extract files open, which can make the recursive
            // delete fail, so the pools are emptied first.
            SqliteConnection.ClearAllPools();
            Directory.Delete(this.folder, true);
        }

        [Fact]
        public void HiveTableIsCopiedWithAllItsRowsThroughTheSignedInClient()
        {
            var connection = new HqlConnection("127.0.0.1", servers.SecuredPort, HiveServer.HiveServer2, "hive", "secret");
            connection.Open();
            new HqlCommand("CREATE TABLE sales_extract (region STRING, units INT)", connection).ExecuteNonQuery();
            // Rows 1 to 1500 go in one INSERT with region r(i % 3), giving each region 500 rows.
            new HqlCommand("INSERT INTO TABLE sales_extract VALUES " + string.Join(", ", Enumerable.Range(1, 1500).Select(i => "('r" + (i % 3) + "', " + i + ")")), connection).ExecuteNonQuery();
            connection.Close();

            // The designer's Hive connection string: server,port,kind (1: HiveServer2),database (the stand-in's is main),user,password.
            var extract = SQLiteExtracter.HiveToSQLite("127.0.0.1," + servers.SecuredPort + ",1,main,hive,secret", new SchemaInfo { ColumnName = "sales_extract" }, "hive", this.folder + Path.DirectorySeparatorChar);

            // The value HiveToSQLite returns serves as the SQLite connection string. For r0 the
            // units are 3, 6, …, 1500, summing to 3 × 125250 = 375750. The units of r1 are 2 lower
            // per row (1000 less, 374750), and those of r2 are 1 lower (500 less, 375250).
            var rows = new SchemaProvider(extract, ConnectionProviderType.SQLite).ExecuteQuery("SELECT region, COUNT(*), SUM(units) FROM sales_extract GROUP BY region ORDER BY region");
            Assert.Equal(new[] { "r0:500:375750", "r1:500:374750", "r2:500:375250" }, rows.Rows.Cast<DataRow>().Select(r => string.Join(":", r.ItemArray)));
        }

        [Fact]
        public void HiveTableChosenInTheDesignViewIsReadByItsWidgetsFromTheExtract()
        {
            // The stand-in's database is its SQLite file's "main".
            var connectionString = "127.0.0.1," + servers.SecuredPort + ",1,main,hive,secret";
            var connection = new HqlConnection("127.0.0.1", servers.SecuredPort, HiveServer.HiveServer2, "hive", "secret");
            connection.Open();
            new HqlCommand("CREATE TABLE sales_widget (Region STRING, Product STRING, Amount DOUBLE, OrderDate STRING)", connection).ExecuteNonQuery();
            // InvariantCulture keeps the Amount literal's decimal point a dot whatever the thread
            // culture, so the HQL values parse as numbers.
            new HqlCommand("INSERT INTO TABLE sales_widget VALUES " + string.Join(", ", SalesData.Rows.Select(r => string.Format(CultureInfo.InvariantCulture, "('{0}', '{1}', {2}, '{3}')", r))), connection).ExecuteNonQuery();

            // The wizard's Connect lists the databases; the design view reads a database's tables and the chosen table's columns.
            var databases = new SchemaInfoHelper(connectionString, ConnectionProviderType.Hive, OdbcDbmsType.None, true, null);
            // Lists the databases for the connection string; the tables node below is placed under
            // the one named main.
            databases.PopulateSchemas();
            var tables = new SchemaInfo { ColumnName = "Tables", Parent = databases.ListOfSchema.Single(d => d.ColumnName == "main") };
            // Fills the tables node's SchemaInfoCollection from the server's table listing, read
            // over the connection still open here.
            SchemaInfo.GenerateTableInfo(ClientDataProvider.GetHiveSchemas(HiveQueryHelper.TableQuery(connectionString), connection), tables, NodeType.Tables, ConnectionProviderType.Hive, OdbcDbmsType.None, null);
            connection.Close();
            var table = tables.SchemaInfoCollection.Single(t => t.ColumnName == "sales_widget");
            // The database holds no views, only the table created above.
            Assert.Empty(new SchemaProvider(connectionString, ConnectionProviderType.Hive, OdbcDbmsType.None).GetViews("main").Rows);
            SchemaInfo.GenerateTableColumnInfo(new SchemaProvider(connectionString, ConnectionProviderType.Hive, OdbcDbmsType.None).GetTableColumns("main", "sales_widget"), table, NodeType.TableColumn, ConnectionProviderType.Hive, OdbcDbmsType.None, null);

            // The extract step (GenerateSqliteDatabase) copies it and names the table by the extract's name
            // (its key named the database too), so the preview's SQLite query and the engine read the extract.
            var extract = SQLiteExtracter.HiveToSQLite(connectionString, table, "hive-widget", this.folder + Path.DirectorySeparatorChar);
            table.Key = table.TableName;
            // Every column is marked selected before the query is built from the table node, and
            // the extract is expected to return six rows for it.
            table.SchemaInfoCollection.ForEach(c => c.IsSelected = true);
            Assert.Equal(6, new SchemaProvider(extract, ConnectionProviderType.SQLite).ExecuteQuery(new SqliteQueryHelper(extract).GetQueryFromParent(new List<SchemaInfo> { table }, null, null)).Rows.Count);
            using (var engine = SalesData.Engine(ConnectionProviderType.Hive, connectionString))
            {
                // The engine keeps the Hive provider type, but its internal connection string
                // points at the extract file, together with the table name and schema node.
                engine.InternalConnectionString = extract;
                engine.TableName = table.TableName;
                engine.OriginalSchemaInfoCollection.Add(table);
                SalesData.AssertSummaryByRegion(engine);

                // A range slider's restricted fetch goes through the server-mode provider of the source's type.
                engine.ServerModeDataProvider = new ServerDataProvider(connectionString, ConnectionProviderType.Hive, OdbcDbmsType.None);
                var report = new RelationalReport();
                report.RowElements.Add(SalesData.Region());
                var regions = engine.NotifyOnActiveColumnsChanged(report, null, new MinimalDataSetting { RestrictDataFetch = true }).ItemsSource as DataTable;
                // The restricted fetch is expected to return one row per region, in this order.
                Assert.Equal(new[] { "West", "South", "North", "East" }, regions.Rows.Cast<DataRow>().Select(r => r["Region"]));
            }
        }
    }
}
