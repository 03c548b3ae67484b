/*
 * Checks how a data source's structure is read and how its rows reach a query. SQLite and
 * PostgreSQL tables are listed with typed columns. CSV, Excel and JSON files are copied into
 * SQLite extracts. JSON records are flattened into columns. Each test builds its source inside a
 * temporary folder owned by the instance, or in a PostgreSQL schema it recreates first. It then
 * reads that source through the schema helpers and checks names, types and rows. Dispose clears
 * the SQLite pools before deleting the folder, so no open handle blocks the delete.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using Npgsql;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Data.Helpers;
using Syncfusion.Dashboard.Base.Data.Json;
using Syncfusion.Dashboard.Base.DataExtracter;
using Syncfusion.Dashboard.Base.Helpers;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Json.Base;
using Xunit;

namespace Base.Tests.Core
{
    /// <summary>
    /// Reading a data source's structure when a connection is chosen or switched: the tables and
    /// typed columns of a SQLite file, a PostgreSQL schema and JSON records.
    /// </summary>
    public class ConnectionSchemaTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "schema-" + Guid.NewGuid().ToString("N"));

        public ConnectionSchemaTests()
        {
            Directory.CreateDirectory(this.folder);
        }

        public void Dispose()
        {
            SqliteConnection.ClearAllPools();
            Directory.Delete(this.folder, true);
        }

        [Fact]
        public void SqliteFileListsTablesWithTypedColumnsAndOpensWithTheDesignersConnectionString()
        {
            var path = Path.Combine(this.folder, "sales.db");
            // Using the designer's generated string to create the file also checks that
            // Microsoft.Data.Sqlite accepts it.
            var generated = new ConnectionStringGenerator().GetConnectionString(new ConnectionParameters { FilePath = path }, ConnectionProviderType.SQLite, OdbcDbmsType.None);
            using (var connection = new SqliteConnection(generated))
            using (var command = connection.CreateCommand())
            {
                connection.Open();
                command.CommandText = "CREATE TABLE Orders (Id INTEGER, Region TEXT, Amount REAL); INSERT INTO Orders VALUES (1, 'East', 2.5);";
                command.ExecuteNonQuery();
            }

            // The designer's strings carry keywords of another SQLite client.
            var helper = new SqliteSchemaInfoHelper("Data Source=" + path + ";Version=3;New=False;Compress=True;", true);
            helper.PopulateSchema();

            var table = helper.ListOfSchema.Single();
            Assert.Equal("Orders", table.ColumnName);
            // INTEGER, TEXT and REAL are expected to map to Int64, String and Double.
            Assert.Equal(new[] { "Id:Int64", "Region:String", "Amount:Double" }, table.SchemaInfoCollection.Select(c => c.ColumnName + ":" + c.DataType));
            // Assert.Same checks reference identity: every column must point back to this very
            // table object.
            Assert.All(table.SchemaInfoCollection, c => Assert.Same(table, c.Parent));
        }

        [Fact]
        public void FileChosenInTheWizardIsReadByItsPathAndItsRowsCopiedIntoTheExtract()
        {
            var path = Path.Combine(this.folder, "orders.csv");
            File.WriteAllText(path, "Region,Amount\nEast,2.5\nWest,4\n");

            // The wizard asks for the file's connection string as OLE DB and reads the file by its path.
            var connectionString = new ConnectionStringGenerator().GetConnectionString(new ConnectionParameters { FilePath = path }, ConnectionProviderType.OleDb, OdbcDbmsType.None);
            // Cuts the path out of the connection string's first ;-separated part, which looks
            // like "FilePath = path".
            var filePath = connectionString.Split(';')[0].Replace("FilePath = ", string.Empty).Trim();
            var table = new CsvSchemaInfoHelper(filePath).GetTableColumnInfo().Single();
            var extract = SQLiteExtracter.CSVToSQLite(filePath, table, "orders", ',', this.folder + Path.DirectorySeparatorChar);

            // The values 2.5 and 4 make the CSV's Amount column Double, while Region stays String.
            Assert.Equal(new[] { "Region:String", "Amount:Double" }, table.SchemaInfoCollection.Select(c => c.ColumnName + ":" + c.DataType));
            var rows = new SchemaProvider(extract, ConnectionProviderType.SQLite).ExecuteQuery("SELECT Region, SUM(Amount) FROM orders GROUP BY Region ORDER BY Region");
            // The extract's connection string is opened as SQLite, and the sum is written in
            // invariant culture so that 2.5 keeps its point.
            Assert.Equal(new[] { "East:2.5", "West:4" }, rows.Rows.Cast<DataRow>().Select(r => r[0] + ":" + Convert.ToString(r[1], System.Globalization.CultureInfo.InvariantCulture)));
        }

        [Fact]
        public void CsvExcelAndJsonFilesReachTheWidgetQueryThroughTheDesignersExtract()
        {
            // The invariant locale keeps number formatting the same in the Excel sheet and the
            // JSON written from this table.
            var rows = new DataTable("Sales") { Locale = CultureInfo.InvariantCulture };
            rows.Columns.Add("Region");
            rows.Columns.Add("Product");
            rows.Columns.Add("Amount", typeof(double));
            rows.Columns.Add("OrderDate");
            SalesData.Rows.ToList().ForEach(r => rows.Rows.Add(r));
            var csv = Path.Combine(this.folder, "Sales.csv");
            SalesData.WriteCsv(csv);
            var xlsx = Path.Combine(this.folder, "Sales.xlsx");
            using (var book = new ClosedXML.Excel.XLWorkbook())
            {
                book.Worksheets.Add(rows, "Sales");
                book.SaveAs(xlsx);
            }

            var json = Path.Combine(this.folder, "Sales.json");
            // Newtonsoft.Json writes a DataTable as an array of row objects, which the JSON reader
            // below treats as records.
            File.WriteAllText(json, Newtonsoft.Json.JsonConvert.SerializeObject(rows));

            // Each file is read as the wizard's Connect reads it and copied as the design view's
            // extract step copies a File source (by its extension), its connection string "FilePath = path".
            var csvTable = new CsvSchemaInfoHelper(csv).GetTableColumnInfo().Single();
            // Each entry maps a file's path to a pair: its table schema and the connection string
            // of the SQLite extract made from it.
            var extracts = new Dictionary<string, KeyValuePair<SchemaInfo, string>>
            {
                { csv, new KeyValuePair<SchemaInfo, string>(csvTable, SQLiteExtracter.CSVToSQLite("FilePath = " + csv, csvTable, "csv", '\0', this.folder + Path.DirectorySeparatorChar)) }
            };
            using (var workbook = new ExcelSchemaInfoHelper("FilePath = " + xlsx, false))
            {
                workbook.PopulateSchemas();
                var sheet = workbook.ListOfSchema.Single();
                // The extract reads from workbook.Workbook, so it has to run inside the using,
                // before the helper is disposed.
                extracts[xlsx] = new KeyValuePair<SchemaInfo, string>(sheet, SQLiteExtracter.ExcelToSQLite("FilePath = " + xlsx, sheet, "xlsx", workbook.Workbook, true, this.folder + Path.DirectorySeparatorChar));
            }

            var details = JsonDataProvider.GetJsonConnectionDetails(true, null, json);
            var jsonData = new JsonDataInfo();
            jsonData.JsonTableInfoCollection.Add(JsonDataProvider.GetJsonSourceTableWithAllSchemaInfos(details));
            // The JSON pipeline runs in order: connection details, the source table with all its
            // fields, the resulting tables, and finally their schema.
            jsonData.ResultantJsonTables = JsonDataProvider.GetJsonTables(details, jsonData.JsonTableInfoCollection);
            var jsonTable = JsonDataInfo.GetTableSchemaInfoCollection(jsonData.ResultantJsonTables).Single();
            extracts[json] = new KeyValuePair<SchemaInfo, string>(jsonTable, SQLiteExtracter.JsonToSQLite(jsonTable, "json", jsonData, this.folder + Path.DirectorySeparatorChar));

            foreach (var extract in extracts)
            {
                // The widget's engine keeps the wizard's type for every file and reads the extract's table.
                using (var engine = SalesData.Engine(ConnectionProviderType.File, "FilePath = " + extract.Key))
                {
                    // The engine is created with the File type and the file's own string, then
                    // pointed at the extract. This is how the widget queries a file source.
                    engine.InternalConnectionString = extract.Value.Value;
                    engine.TableName = extract.Value.Key.TableName;
                    SalesData.AssertSummaryByRegion(engine);
                }
            }
        }

        [Fact]
        public void PostgreSqlReconnectFindsTheTablesOfTheSchemaWithTheirColumns()
        {
            var connectionString = ServerEngineTests.Setting("DASHBOARD_POSTGRES", "Host=localhost;Username=dashboard;Password=dashboard;Database=dashboard");
            using (var connection = new NpgsqlConnection(connectionString))
            using (var command = connection.CreateCommand())
            {
                connection.Open();
                // Both schemas hold a table named orders with different columns. Only id and
                // region in the result show that switcher_a's table was read, not switcher_b's.
                command.CommandText = "DROP SCHEMA IF EXISTS switcher_a CASCADE; DROP SCHEMA IF EXISTS switcher_b CASCADE; CREATE SCHEMA switcher_a; CREATE SCHEMA switcher_b;"
                    + "CREATE TABLE switcher_a.orders (id integer, region text); CREATE TABLE switcher_b.orders (code text);";
                command.ExecuteNonQuery();
            }

            var schemas = new SchemaInfoHelper(connectionString, ConnectionProviderType.PostgreSQL, OdbcDbmsType.None, true, null);
            schemas.PopulateSchemas();
            var schema = schemas.ListOfSchema.Single(s => s.ColumnName == "switcher_a");
            // A Tables node is built under the chosen schema, because GenerateTableInfo adds the
            // found tables into this node's collection.
            var tables = new SchemaInfo { ColumnName = "Tables", Parent = schema, SchemaInfoCollection = new List<SchemaInfo>() };

            // As the switcher rebuilds a data source's tables on the new server.
            using (var connection = new NpgsqlConnection(connectionString))
            {
                var names = new List<string> { "orders" };
                SchemaInfo.GenerateTableInfo(ClientDataProvider.GetSchemaTable(PostgreSqlQueryHelper.GetTables(names), connection), tables, NodeType.Tables, ConnectionProviderType.PostgreSQL, OdbcDbmsType.None, null);
                var columns = new ClientDataProvider().GetSchemaColumnUsingAdapter(PostgreSqlQueryHelper.GetReconnectedTableQuery("switcher_a", names), connection);
                // Every table found gets its columns from the single reconnected-table query.
                tables.SchemaInfoCollection.ForEach(t => SchemaInfo.GenerateTableColumnInfo(columns, t, NodeType.TableColumns, ConnectionProviderType.PostgreSQL, OdbcDbmsType.None, null));
            }

            var orders = tables.SchemaInfoCollection.Single();
            Assert.Equal("orders", orders.ColumnName);
            Assert.Equal(new[] { "id:Int32", "region:String" }, orders.SchemaInfoCollection.Select(c => c.ColumnName + ":" + c.DataType));
            // Column keys are the quoted table and column names joined by a dot.
            Assert.Equal("\"orders\".\"id\"", orders.SchemaInfoCollection[0].Key);
        }

        [Fact]
        public void JsonRecordsBecomeATableOfTheirFlattenedFields()
        {
            // Only the items array's records become rows, with the nested customer.name flattened
            // into a dotted column. The top-level count does not appear among the columns.
            var json = "{\"count\": 2, \"items\": [{\"id\": 1, \"price\": 2, \"customer\": {\"name\": \"Ann\"}}, {\"id\": 2, \"price\": 3.5, \"customer\": {\"name\": null}}]}";
            var details = JsonDataProvider.GetJsonConnectionDetails(false, json, "https://example.org/api/orders.json");
            var table = JsonDataProvider.GetJsonSourceTableWithAllSchemaInfos(details);
            var rows = JsonDataProvider.GetJsonTables(details, new System.Collections.ObjectModel.ObservableCollection<Syncfusion.Dashboard.Json.Base.Schema.JsonTableInfo> { table });

            var schema = JsonDataInfo.GetTableSchemaInfoCollection(rows).Single();
            // The table name matches the URL's last segment, orders.json, without its dot.
            Assert.Equal("ordersjson", schema.ColumnName);
            // Whole numbers give Int64 and a mix of 2 and 3.5 gives Double, while the JSON value
            // types below stay Number.
            Assert.Equal(new[] { "id:Int64", "price:Double", "customer.name:String" }, schema.SchemaInfoCollection.Select(c => c.ColumnName + ":" + c.DataType));
            Assert.Equal(new[] { "Number", "Number", "String" }, table.SelectedJsonSchemas.Select(s => s.ValueType.ToString()));
            Assert.Equal(3.5, rows[0].Rows[1]["price"]);
            // The null name in the second record becomes DBNull in the table.
            Assert.Equal(DBNull.Value, rows[0].Rows[1]["customer.name"]);
        }
    }
}
