/*
 * Checks how tables and columns are listed and joined, against a PostgreSQL server, a MariaDB
 * server through ODBC, an Excel workbook, an XER text file and SQLite. Each source is given a
 * calls table and a berths table. The server tests read the tree's schema, table and column nodes.
 * The file tests copy both tables into one SQLite extract and join them there. Each test instance
 * gets its own temp folder, which the constructor creates and Dispose deletes, and every
 * file-based test writes its sources and extracts into it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using Npgsql;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Data.Helpers;
using Syncfusion.Dashboard.Base.DataExtracter;
using Syncfusion.Dashboard.Base.Helpers;
using Syncfusion.Dashboard.Base.Serialization;
using Xunit;

namespace Base.Tests.Core
{
    /// <summary>
    /// The core calls of the designer's data design view: a server's tables listed on connect and
    /// a chosen table's columns read, and a second sheet or XER table joined in the extract.
    /// </summary>
    public class DataDesignViewTests : IDisposable
    {
        /// <summary>
        /// The GUID in "N" form keeps parallel test instances apart, and the trailing separator
        /// lets the path be passed as a folder prefix to the extractors.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "design-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        public DataDesignViewTests()
        {
            Directory.CreateDirectory(this.folder);
        }

        public void Dispose()
        {
            // Pooled SQLite connections can keep port.db and the extract files open, and then the
            // recursive delete below could fail.
            SqliteConnection.ClearAllPools();
            Directory.Delete(this.folder, true);
        }

        [Fact]
        public void ServerSchemaListsItsTablesOnConnectAndAChosenTableItsColumns()
        {
            // The DASHBOARD_POSTGRES variable wins when set and non-empty; otherwise the local CI
            // server is used.
            var connectionString = ServerEngineTests.Setting("DASHBOARD_POSTGRES", "Host=localhost;Username=dashboard;Password=dashboard;Database=dashboard");
            using (var connection = new NpgsqlConnection(connectionString))
            using (var command = connection.CreateCommand())
            {
                connection.Open();
                // Dropping with CASCADE first lets a rerun start from an empty schema, whatever an
                // earlier run left behind.
                command.CommandText = "DROP SCHEMA IF EXISTS design_view CASCADE; CREATE SCHEMA design_view;"
                    + "CREATE TABLE design_view.calls (berth_id integer, tons numeric); CREATE TABLE design_view.berths (berth_id integer, name text);"
                    + "CREATE PROCEDURE design_view.touch() LANGUAGE sql AS $$ SELECT 1 $$;";
                command.ExecuteNonQuery();
            }

            // The wizard's Connect gives the schemas alone; the design view's fill (ListSchemaObjects) adds their folders and tables.
            var helper = new SchemaInfoHelper(connectionString, ConnectionProviderType.PostgreSQL, OdbcDbmsType.None, true, null);
            // Only the schema nodes are filled here, so the design_view node's children stay empty
            // until its tables are read below.
            helper.PopulateSchemas();
            var schema = helper.ListOfSchema.Single(s => s.ColumnName == "design_view");
            Assert.Empty(schema.SchemaInfoCollection);
            // A parent node: the design view lists its tables, and places a database's only table, under such nodes.
            Assert.Equal(NodeType.ParentNode, schema.TreeNodeType);
            var provider = new SchemaProvider(connectionString, ConnectionProviderType.PostgreSQL);
            Assert.False(provider.IsStoredProcedureAvailable());
            // A Tables folder node is built under the schema, and GenerateTableInfo is given the
            // schema's name through its Parent.
            var tables = new SchemaInfo { Caption = "Tables", ColumnName = "Tables", UniqueColumnName = "Tables", Key = "Tables", Parent = schema };
            SchemaInfo.GenerateTableInfo(provider.GetTables(tables.Parent.ColumnName), tables, NodeType.Table, ConnectionProviderType.PostgreSQL, OdbcDbmsType.None, new List<SchemaInfo>());
            // The names are sorted because the server's listing order is not asserted.
            Assert.Equal(new[] { "berths", "calls" }, tables.SchemaInfoCollection.Select(t => t.Caption).OrderBy(n => n));

            // A table chosen in the tree or dropped on the canvas reads its columns under its schema.
            var calls = tables.SchemaInfoCollection.Single(t => t.ColumnName == "calls");
            // The table's grandparent is the schema (table, then Tables folder, then schema), so
            // the columns are read by schema and table name.
            SchemaInfo.GenerateTableColumnInfo(provider.GetTableColumns(calls.Parent.Parent.ColumnName, calls.ColumnName), calls, NodeType.TableColumn, ConnectionProviderType.PostgreSQL, OdbcDbmsType.None, new List<SchemaInfo>());
            // PostgreSQL's integer maps to Int32 and numeric maps to Decimal, in the columns'
            // declared order.
            Assert.Equal(new[] { "berth_id:Int32", "tons:Decimal" }, calls.SchemaInfoCollection.Select(c => c.ColumnName + ":" + c.DataType));
        }

        /// <summary>
        /// An ODBC MySQL source whose connection names no database (a DSN without one): the view lists each database
        /// of the account, and the reload of a saved table (GenerateSourceSchemaInfoCollection) finds it under its database.
        /// </summary>
        [Fact]
        public void OdbcMySqlTableIsFoundUnderItsDatabaseWhenTheConnectionNamesNone()
        {
            // The parameters set no Database, so the connection has no default database.
            var connectionString = new ConnectionStringGenerator().GetConnectionString(new ConnectionParameters { OdbcDriverName = "MariaDB Unicode", ServerName = "localhost", PortNumber = "3306", UserName = "dashboard", Password = "dashboard" }, ConnectionProviderType.Odbc, OdbcDbmsType.MySql);
            using (var connection = new OdbcConnection(connectionString))
            {
                connection.Open();
                // Because the connection names no database, each statement qualifies the table
                // with the dashboard database.
                new OdbcCommand("DROP TABLE IF EXISTS dashboard.design_berths", connection).ExecuteNonQuery();
                new OdbcCommand("CREATE TABLE dashboard.design_berths (id INTEGER, name VARCHAR(20))", connection).ExecuteNonQuery();
                // The folder's parent carries the database name, as a database node of the tree
                // would.
                var tables = new SchemaInfo { ColumnName = "Tables", Parent = new SchemaInfo { ColumnName = "dashboard" } };
                SchemaInfo.GenerateTableInfo(ClientDataProvider.GetSchemaTable(MySqlQueryHelper.GetSelectedTable("design_berths"), connection), tables, NodeType.Tables, ConnectionProviderType.Odbc, OdbcDbmsType.MySql, new List<SchemaInfo>());
                // The found table's key is qualified by its database, which is how a saved table
                // is matched on reload.
                Assert.Contains("dashboard.design_berths", tables.SchemaInfoCollection.Select(t => t.Key));
            }
        }

        [Fact]
        public void SecondExcelSheetAndXerTableJoinTheFirstInTheExtract()
        {
            var xlsx = Path.Combine(this.folder, "port.xlsx");
            using (var book = new ClosedXML.Excel.XLWorkbook())
            {
                var calls = book.Worksheets.Add("calls");
                // Each sheet has a header row and then data rows; berth 1 has two calls (10 and 5)
                // and berth 2 has one (7).
                calls.Cell(1, 1).InsertData(new[] { new object[] { "berth", "tons" }, new object[] { 1, 10 }, new object[] { 1, 5 }, new object[] { 2, 7 } });
                var berths = book.Worksheets.Add("berths");
                berths.Cell(1, 1).InsertData(new[] { new object[] { "id", "name" }, new object[] { 1, "North" }, new object[] { 2, "South" } });
                book.SaveAs(xlsx);
            }

            var xer = Path.Combine(this.folder, "port.xer");
            // XER lines are tab-separated: %T starts a table, %F lists its fields, each %R is a
            // row, and %E ends the file. The data matches the two sheets.
            File.WriteAllText(xer, "ERMHDR\t1\n%T\tcalls\n%F\tberth\ttons\n%R\t1\t10\n%R\t1\t5\n%R\t2\t7\n%T\tberths\n%F\tid\tname\n%R\t1\tNorth\n%R\t2\tSouth\n%E\n");

            // The helper stays open for the whole block because its Workbook is handed to every
            // sheet copy.
            using (var workbook = new ExcelSchemaInfoHelper("FilePath = " + xlsx, false))
            {
                workbook.PopulateSchemas();
                this.AssertJoinedInTheExtract(workbook.ListOfSchema, table => SQLiteExtracter.ExcelToSQLite("FilePath = " + xlsx, table, "xlsx", workbook.Workbook, true, this.folder));
            }

            // An XER copy needs only the file path, so no helper is kept open.
            this.AssertJoinedInTheExtract(new XERSchemaInfoHelper(xer).GetXERTableColumnInfo(), table => SQLiteExtracter.XERToSQLite("FilePath = " + xer, table, "xer", this.folder));
        }

        [Fact]
        public void SqliteForeignKeyJoinsTheSecondTableWithoutTheJoinEditor()
        {
            var connectionString = "Data Source=" + Path.Combine(this.folder, "port.db");
            using (var connection = new SqliteConnection(connectionString))
            {
                connection.Open();
                // The REFERENCES clause declares the only foreign key, from calls.berth to
                // berths.id.
                new SqliteCommand("CREATE TABLE berths (id INTEGER PRIMARY KEY, name TEXT); CREATE TABLE calls (berth INTEGER REFERENCES berths(id), tons REAL);", connection).ExecuteNonQuery();
            }

            // A drop of the second table selects the relations of its key and matches their columns to the tables' nodes by key.
            var helper = new SqliteSchemaInfoHelper(connectionString, true);
            helper.PopulateSchema();
            var relations = new SchemaProvider(connectionString, ConnectionProviderType.SQLite).GetTableRelations(new SchemaInfoHelper(ConnectionProviderType.SQLite, OdbcDbmsType.None, null).GetSelectedTableName(helper.ListOfSchema));
            // This maps each column node's key to its unique name, such as berths_id. ToDictionary
            // throws if two nodes share a key.
            var columns = helper.ListOfSchema.SelectMany(t => t.SchemaInfoCollection).ToDictionary(c => c.Key, c => c.UniqueColumnName);
            // The DataTable filter keeps the relations that touch calls. Their condition columns
            // are node keys, which the map turns into "berths_id = calls_berth".
            Assert.Equal(new[] { "berths_id = calls_berth" }, relations.Select("RightTable = 'calls' or LeftTable = 'calls'").Select(r => columns[r.Field<string>("LeftTableCondition")] + " = " + columns[r.Field<string>("RightTableCondition")]));
        }

        /// <summary>Copies each table into one extract, reads the relations there as the design view does for a File source, and sums the joined rows.</summary>
        private void AssertJoinedInTheExtract(List<SchemaInfo> tables, Func<SchemaInfo, string> copy)
        {
            Assert.Equal(new[] { "berths", "calls" }, tables.Select(t => t.ColumnName).OrderBy(n => n));
            // ToList runs every copy before Last is taken, and the last copy's returned path is
            // the extract the join is then run on.
            var extract = tables.Select(copy).ToList().Last();
            var provider = new SchemaProvider(extract, ConnectionProviderType.SQLite);
            provider.GetSchemas();
            // Copied sheets and XER tables carry no foreign keys, so no relation is found and the
            // query below joins them by hand.
            Assert.Empty(provider.GetTableRelations(new SchemaInfoHelper(ConnectionProviderType.File, OdbcDbmsType.None, null).GetSelectedTableName(tables)).Rows);
            var rows = provider.ExecuteQuery("SELECT b.name, SUM(c.tons) FROM calls c JOIN berths b ON b.id = c.berth GROUP BY b.name ORDER BY b.name");
            // Berth 1 is North with 10 + 5 = 15, and berth 2 is South with 7. The invariant
            // culture keeps the sums' text the same on every machine.
            Assert.Equal(new[] { "North:15", "South:7" }, rows.Rows.Cast<DataRow>().Select(r => r[0] + ":" + Convert.ToString(r[1], CultureInfo.InvariantCulture)));
        }
    }
}
