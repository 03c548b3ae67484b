/*
 * Runs the HqlConnection, HqlCommand and HqlDataReader client against local Hive hosts over
 * loopback TCP. It covers paged reads with typed values, culture-independent parsing of text rows,
 * SASL login and schema listing. It also covers the exceptions raised for a bad login, a closed
 * port, a failing query and a protocol mismatch. Most tests share the HiveServers fixture, so
 * tables they create stay for the rest of the class and each test uses its own table names.
 */
using System;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using HiveStandIn;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Helpers;
using Syncfusion.ThriftHive.Base;
using Xunit;

namespace Base.Tests.Hive
{
    /// <summary>
    /// Two Hive server stand-ins on free loopback ports: one without login (HiveServer1 and
    /// HiveServer2), one whose HiveServer2 asks for SASL PLAIN.
    /// </summary>
    public class HiveServers : IDisposable
    {
        public readonly HiveHost Open = new HiveHost(":memory:", null, null);
        public readonly HiveHost Secured = new HiveHost(":memory:", "hive", "secret");
        public readonly int HiveServerPort;
        public readonly int HiveServer2Port;
        public readonly int SecuredPort;

        public HiveServers()
        {
            // Port 0 is passed and the returned value is kept as the port the tests connect to, so
            // no fixed port is needed.
            HiveServerPort = Open.StartHiveServer(0);
            HiveServer2Port = Open.StartHiveServer2(0);
            SecuredPort = Secured.StartHiveServer2(0);
        }

        public void Dispose()
        {
            Open.Dispose();
            Secured.Dispose();
        }
    }

    /// <summary>
    /// xUnit builds one HiveServers for all tests of this class and disposes it after the last one,
    /// so every test here talks to the same running hosts.
    /// </summary>
    public class HiveClientTests : IClassFixture<HiveServers>
    {
        private readonly HiveServers servers;

        public HiveClientTests(HiveServers servers)
        {
            this.servers = servers;
        }

        private static void CreateSales(HqlConnection connection, string table)
        {
            new HqlCommand("CREATE TABLE " + table + " (region STRING, units INT, price DOUBLE)", connection).ExecuteNonQuery();
            new HqlCommand("INSERT INTO TABLE " + table + " VALUES ('north', 3, 2.5), ('south', 5, 1.25), ('west', 7, 4.0)", connection).ExecuteNonQuery();
        }

        [Theory]
        [InlineData(HiveServer.HiveServer1)]
        [InlineData(HiveServer.HiveServer2)]
        public void QueryRowsArePagedWithTheirSchemaTypes(HiveServer kind)
        {
            // Only HiveServer.HiveServer selects the first protocol's port; any other kind
            // connects to the HiveServer2 port.
            int port = kind == HiveServer.HiveServer ? servers.HiveServerPort : servers.HiveServer2Port;
            var connection = new HqlConnection("127.0.0.1", port, kind);
            connection.Open();
            // The kind's name is appended so each theory case creates its own table on the shared
            // host instead of repeating a CREATE TABLE for an existing name.
            string table = "sales_" + kind;
            CreateSales(connection, table);

            HqlDataReader reader = new HqlCommand("SELECT region, units, price FROM " + table + " ORDER BY units", connection).ExecuteReader();
            // With three rows ordered by units (3, 5, 7) and a page of 2, the first fetch returns
            // north and south and leaves HasRows true. The second fetch returns only west and sets
            // HasRows false.
            reader.FetchSize = 2;
            HiveResultSet first = reader.FetchResult();
            Assert.True(reader.HasRows);
            HiveResultSet second = reader.FetchResult();
            Assert.False(reader.HasRows);
            connection.Close();

            Assert.Equal(new[] { "region", "units", "price" }, first.Columns);
            Assert.Equal(2, first.Count);
            Assert.Equal("north", first[0][0]);
            // Values come back typed by the column schema: units is compared with the int 3, not
            // the text "3".
            Assert.Equal(3, first[0][1]);
            Assert.Equal(1.25, first[1][2]);
            Assert.Single(second);
            Assert.Equal("west", second[0][0]);
            Assert.Equal(7, second[0][1]);
        }

        [Fact]
        public void HiveServerTextRowsKeepTheirNullsAndFractionsUnderACommaCulture()
        {
            var connection = new HqlConnection("127.0.0.1", servers.HiveServerPort, HiveServer.HiveServer);
            connection.Open();
            new HqlCommand("CREATE TABLE sparse (region STRING, units INT, price DOUBLE)", connection).ExecuteNonQuery();
            new HqlCommand("INSERT INTO TABLE sparse VALUES ('north', NULL, 2.5)", connection).ExecuteNonQuery();
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // In de-DE the comma is the decimal separator, so 2.5 only comes back intact if the
            // text row is parsed without the thread culture. Units stays null for the NULL
            // inserted above.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                HiveResultSet rows = new HqlCommand("SELECT region, units, price FROM sparse", connection).ExecuteReader().FetchResult();

                Assert.Single(rows);
                Assert.Null(rows[0][1]);
                Assert.Equal(2.5, rows[0][2]);
            }
            finally
            {
                // Restored in finally so a failed assertion doesn't leave the German culture on
                // the thread for later tests.
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
                connection.Close();
            }
        }

        [Fact]
        public async Task SaslLoginRunsAQueryAndFetchesAsync()
        {
            var connection = new HqlConnection("127.0.0.1", servers.SecuredPort, HiveServer.HiveServer2, "hive", "secret");
            connection.Open();
            CreateSales(connection, "sales_secured");

            // The filter units > 4 keeps south (5) and west (7). A fetch size of 10 exceeds the
            // two rows, so one fetch drains the result and HasRows ends false.
            HqlDataReader reader = await new HqlCommand("SELECT region, units FROM sales_secured WHERE units > 4 ORDER BY units", connection).ExecuteReaderAsync();
            reader.FetchSize = 10;
            HiveRecord[] rows = (await reader.FetchResultAsEnumerableAsync()).ToArray();
            connection.Close();

            Assert.Equal(new object[] { "south", "west" }, rows.Select(r => r[0]));
            Assert.Equal(new object[] { 5, 7 }, rows.Select(r => r[1]));
            Assert.False(reader.HasRows);
        }

        [Theory]
        [InlineData(HiveServer.HiveServer1)]
        [InlineData(HiveServer.HiveServer2)]
        public void SchemaReadingListsEveryTableAndColumnOfTheQuotedNames(HiveServer kind)
        {
            // A private host keeps the table listing to the two tables created here, unaffected by
            // tables other tests add to the shared fixture hosts.
            using (var host = new HiveHost(":memory:", null, null))
            {
                int port = kind == HiveServer.HiveServer ? host.StartHiveServer(0) : host.StartHiveServer2(0);
                var connection = new HqlConnection("127.0.0.1", port, kind);
                connection.Open();
                CreateSales(connection, "sales");
                // Backticks let the Hive name contain spaces. The later column query passes the
                // name unquoted and still expects the column a b.
                new HqlCommand("CREATE TABLE `odd name` (`a b` STRING)", connection).ExecuteNonQuery();

                DataTable tables = ClientDataProvider.GetHiveSchemas(HiveQueryHelper.TableQuery("127.0.0.1," + port + ",1,main"), connection);
                DataTable columns = ClientDataProvider.GetHiveSchemasAsync(HiveQueryHelper.AllTableColumnsQuery("main.sales"), connection);
                DataTable odd = ClientDataProvider.GetHiveSchemas(HiveQueryHelper.AllTableColumnsQuery("odd name"), connection);
                connection.Close();

                Assert.Equal(new object[] { "odd name", "sales" }, tables.Rows.Cast<DataRow>().Select(r => r["tab_name"]));
                Assert.Equal(new object[] { "region", "units", "price" }, columns.Rows.Cast<DataRow>().Select(r => r["col_name"]));
                Assert.Equal(new object[] { "STRING", "INT", "DOUBLE" }, columns.Rows.Cast<DataRow>().Select(r => r["data_type"]));
                Assert.Equal("a b", odd.Rows.Cast<DataRow>().Single()["col_name"]);
            }
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            var connection = new HqlConnection("127.0.0.1", servers.SecuredPort, HiveServer.HiveServer2, "hive", "wrong");
            // The secured host was started with the password secret, so Open fails at login rather
            // than at the first query.
            var ex = Assert.Throws<HqlConnectionException>(() => connection.Open());
            Assert.Contains("Error validating the login", ex.Message);
        }

        [Theory]
        [InlineData(HiveServer.HiveServer1)]
        [InlineData(HiveServer.HiveServer2)]
        public void ClosedPortEndsInConnectionException(HiveServer kind)
        {
            // Binding to port 0 and then stopping the listener yields a loopback port with nothing
            // listening on it, so Open meets a refused connection.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var connection = new HqlConnection("127.0.0.1", port, kind);
            Assert.Throws<HqlConnectionException>(() => connection.Open());
        }

        [Theory]
        [InlineData(HiveServer.HiveServer1)]
        [InlineData(HiveServer.HiveServer2)]
        public void FailingQueryEndsInHqlExceptionWithTheServersMessage(HiveServer kind)
        {
            int port = kind == HiveServer.HiveServer ? servers.HiveServerPort : servers.HiveServer2Port;
            var connection = new HqlConnection("127.0.0.1", port, kind);
            connection.Open();
            var ex = Assert.Throws<HqlException>(() => new HqlCommand("SELECT * FROM missing_table", connection).ExecuteReader());
            Assert.Contains("missing_table", ex.Message);
        }

        [Fact]
        public void HiveServer2ClientOnAHiveServer1PortIsToldToSwitch()
        {
            // A HiveServer2 client is pointed at the port serving the first protocol, and Open
            // fails with a message suggesting the other kind.
            var connection = new HqlConnection("127.0.0.1", servers.HiveServerPort, HiveServer.HiveServer2);
            var ex = Assert.Throws<HqlException>(() => connection.Open());
            Assert.Equal("Could not execute the query in HiveServer2, try using HiveServer", ex.Message);
        }
    }
}
