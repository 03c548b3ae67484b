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
    /// The expression editor's text, number, date and logical functions in a calculated field made as the
    /// calculated field window makes it (its SQL by ExpressionStringGeneration), used by a grid widget beside
    /// Region, its rows asked of the engine: the value on the one West row (Pen, 7, 2021-03-10, a Wednesday, no Rep's, Region)
    /// on SQLite, PostgreSQL and MariaDB.
    /// </summary>
    public class CalculatedFieldFunctionTests : IDisposable
    {
        private readonly string file = Path.Combine(Path.GetTempPath(), "functions-" + Guid.NewGuid().ToString("N") + ".db");

        public void Dispose()
        {
            SqliteConnection.ClearAllPools();
            File.Delete(this.file);
        }

        [Fact]
        public void TextFunctionsGiveTheirValues()
        {
            this.AssertValues(new Dictionary<string, object>
            {
                { "CHAR(65)", "A" }, { "CONCAT([Region], '-', [Product])", "West-Pen" }, { "CONTAINS([Region], 'es')", true }, { "STARTSWITH([Region], 'es')", false },
                { "ENDSWITH([Region], 'st')", true }, { "STARTSWITH([Amount], 7)", true }, { "LEFT([Region], 2)", "We" }, { "RIGHT([Region], 3)", "est" }, { "LEN([Product])", 3.0 }, { "CONCAT('Day(1) ', [Region])", "Day(1) West" }
            });
        }

        [Fact]
        public void NumberFunctionsGiveTheirValues()
        {
            this.AssertValues(new Dictionary<string, object> { { "LOG([Amount])", 1.945910149 }, { "LOG(EXP(2))", 2.0 } });
        }

        [Fact]
        public void DateFunctionsGiveTheirValues()
        {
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
            this.AssertValues(new Dictionary<string, object>
            {
                { "ISNULL([Product])", false }, { "ISNOTNULL([Product])", true }, { "IFNULL(NULL, [Region])", "West" }, { "IF(ISNULL([Product]), 'none', [Product])", "Pen" }, { "IFNULL([Rep's, Region], 'none')", "none" }
            });
        }


        /// <summary>Asks each function's field of the engine of each database, and compares the West row's value with the hand value.</summary>
        private void AssertValues(Dictionary<string, object> expected)
        {
            var postgreSql = ServerEngineTests.Setting("DASHBOARD_POSTGRES", "Host=localhost;Username=dashboard;Password=dashboard;Database=dashboard");
            var mySql = ServerEngineTests.Setting("DASHBOARD_MYSQL", "Server=localhost;User Id=dashboard;Password=dashboard;Database=dashboard;SslMode=none");
            using (var connection = new SqliteConnection("Data Source=" + this.file))
            {
                connection.Open();
                SalesData.Fill(connection, "FunctionSales", "Region TEXT, Product TEXT, Amount REAL, OrderDate TEXT");
                new SqliteCommand("ALTER TABLE FunctionSales ADD COLUMN \"Rep's, Region\" TEXT", connection).ExecuteNonQuery();
            }

            using (var connection = new NpgsqlConnection(postgreSql))
            {
                connection.Open();
                SalesData.Fill(connection, "\"FunctionSales\"", "\"Region\" TEXT, \"Product\" TEXT, \"Amount\" DOUBLE PRECISION, \"OrderDate\" TIMESTAMP");
                new NpgsqlCommand("ALTER TABLE \"FunctionSales\" ADD COLUMN \"Rep's, Region\" TEXT", connection).ExecuteNonQuery();
            }

            using (var connection = new MySqlConnection(mySql))
            {
                connection.Open();
                SalesData.Fill(connection, "FunctionSales", "Region VARCHAR(20), Product VARCHAR(20), Amount DOUBLE, OrderDate DATETIME");
                new MySqlCommand("ALTER TABLE FunctionSales ADD COLUMN `Rep's, Region` TEXT", connection).ExecuteNonQuery();
            }

            foreach (var source in new Dictionary<ConnectionProviderType, string> { { ConnectionProviderType.SQLite, "Data Source=" + this.file }, { ConnectionProviderType.PostgreSQL, postgreSql }, { ConnectionProviderType.MySql, mySql } })
            {
                var columns = new[] { "Region", "Product", "Amount", "OrderDate", "Rep's, Region" }.Select(c => new SchemaInfo { TableName = "FunctionSales", ColumnName = c, Caption = c, UniqueColumnName = c }).ToList();
                using (var engine = SalesData.Engine(source.Key, source.Value))
                {
                    engine.TableName = "FunctionSales";
                    foreach (var function in expected)
                    {
                        var sql = new ExpressionStringGeneration(source.Key, OdbcDbmsType.None).MultipleTableExpressionFormat(new List<SchemaInfo>(), function.Key, true, columns);
                        var field = new SchemaInfo { UniqueColumnName = "Field", ColumnName = "Field", Caption = "Field", DataType = "String", ColumnType = FieldType.Dimension, IsExpression = true, Expression = new ExpressionColumn { DisplayText = function.Key, FormattedExpression = sql } };
                        var rows = engine.GetDataFromMainSource(new RelationalReport(), new List<SchemaInfo> { SalesData.Region(), field }, null).Rows.Cast<DataRow>();
                        var got = rows.Single(r => (string)r["Region"] == "West")["Field"];
                        var label = source.Key + " " + function.Key + " = " + got;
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
