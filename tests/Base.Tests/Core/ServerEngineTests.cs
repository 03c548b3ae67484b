using System;
using System.Collections.Generic;
using MySql.Data.MySqlClient;
using Npgsql;
using Syncfusion.Dashboard.Base.Data;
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
