using System;
using System.Data;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.DataExtracter;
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

        private readonly string folder = Path.Combine(Path.GetTempPath(), "hive-extract-" + Guid.NewGuid().ToString("N"));

        public HiveExtractTests(HiveServers servers)
        {
            this.servers = servers;
            Directory.CreateDirectory(this.folder);
        }

        public void Dispose()
        {
            SqliteConnection.ClearAllPools();
            Directory.Delete(this.folder, true);
        }

        [Fact]
        public void HiveTableIsCopiedWithAllItsRowsThroughTheSignedInClient()
        {
            var connection = new HqlConnection("127.0.0.1", servers.SecuredPort, HiveServer.HiveServer2, "hive", "secret");
            connection.Open();
            new HqlCommand("CREATE TABLE sales_extract (region STRING, units INT)", connection).ExecuteNonQuery();
            new HqlCommand("INSERT INTO TABLE sales_extract VALUES " + string.Join(", ", Enumerable.Range(1, 1500).Select(i => "('r" + (i % 3) + "', " + i + ")")), connection).ExecuteNonQuery();
            connection.Close();

            // The designer's Hive connection string: server,port,kind (1: HiveServer2),database,user,password.
            var extract = SQLiteExtracter.HiveToSQLite("127.0.0.1," + servers.SecuredPort + ",1,default,hive,secret", new SchemaInfo { ColumnName = "sales_extract" }, "hive", this.folder + Path.DirectorySeparatorChar);

            var rows = new SchemaProvider(extract, ConnectionProviderType.SQLite).ExecuteQuery("SELECT region, COUNT(*), SUM(units) FROM sales_extract GROUP BY region ORDER BY region");
            Assert.Equal(new[] { "r0:500:375750", "r1:500:374750", "r2:500:375250" }, rows.Rows.Cast<DataRow>().Select(r => string.Join(":", r.ItemArray)));
        }
    }
}
