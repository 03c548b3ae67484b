using System;
using MySql.Data.MySqlClient;
using Npgsql;
using Syncfusion.Dashboard.Base.Data;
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
            }
        }
    }
}
