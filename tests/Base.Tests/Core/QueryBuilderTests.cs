/*
 * Checks that the preview query over two joined tables carries its filter value as a parameter
 * rather than in its text, and that the rows still come out filtered. A second test checks how the
 * query builder turns the named placeholders it hands out into positional markers on an ODBC
 * command, and in what order their values end up. Table builds the schema nodes by hand, with
 * column keys from the relational engine, so no schema helper is involved.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Data.Helpers;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Serialization.DataSources;
using Xunit;

namespace Base.Tests.Core
{
    /// <summary>
    /// The designer's preview of a data source designed in tables: two joined tables kept by an
    /// initial filter, its value sent as a parameter of the query and never written into it; the
    /// executor that runs the text finds the value by the name the text holds.
    /// </summary>
    public class QueryBuilderTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own file, which Dispose
        /// removes.
        /// </summary>
        private readonly string file = Path.Combine(Path.GetTempPath(), "preview-" + Guid.NewGuid().ToString("N") + ".db");

        public void Dispose()
        {
            // Pooled connections can hold the file open, so the pools are cleared before the
            // delete.
            SqliteConnection.ClearAllPools();
            File.Delete(this.file);
        }

        [Fact]
        public void PreviewOfJoinedTablesTakesTheInitialFilterValueAsAParameter()
        {
            var connectionString = "Data Source=" + this.file;
            using (var connection = new SqliteConnection(connectionString))
            {
                connection.Open();
                // Orders 1 and 3 are in region 1, East. The doubled quote stores one apostrophe in
                // the other region's name.
                new SqliteCommand("CREATE TABLE Orders (Id INTEGER, RegionId INTEGER, Amount REAL); CREATE TABLE Regions (Id INTEGER, Name TEXT);"
                    + "INSERT INTO Orders VALUES (1, 1, 10), (2, 2, 20), (3, 1, 30); INSERT INTO Regions VALUES (1, 'East'), (2, 'West O''Hara');", connection).ExecuteNonQuery();
            }

            var orders = Table("Orders", "Id", "RegionId", "Amount");
            var regions = Table("Regions", "Id", "Name");
            var relation = new TableRelation { LeftTableUniqueColumnName = "Orders", RightTableUniqueColumnName = "Regions", JoinRelation = "Inner Join" };
            relation.RelationshipConditions.Add(new RelationshipCondtion { LeftUniqueColumnName = "Orders.RegionId", RightUniqueColumnName = "Regions.Id", Condition = "=" });
            // SchemaInfoCollection[1] is Name, the second column given to Table.
            var filter = new FilterColumn { ColumnInfo = regions.SchemaInfoCollection[1], DimensionFilterInfo = new DimensionFilter { Conditions = TextFilterOption.Include, Text = new List<string> { "East" } } };

            // As the designer's preview runs it: the text wrapped to its first rows, run by the schema provider.
            var helper = new SqliteQueryHelper(connectionString);
            // The table list starts with Regions while the relation puts Orders on the left; the
            // join comes from the relation, not from the list order.
            var query = SqliteQueryHelper.SelectTopQuery(helper.GetQueryFromParent(new List<SchemaInfo> { regions, orders }, new List<FilterColumn> { filter }, new List<TableRelation> { relation }), 100);

            // The filter value must not appear anywhere in the query text.
            Assert.DoesNotContain("East", query);
            var rows = new SchemaProvider(connectionString, ConnectionProviderType.SQLite, OdbcDbmsType.None).ExecuteQuery(query);

            // Only orders 1 and 3 are East: two rows, with amounts 10 + 30 = 40.
            Assert.Equal(2, rows.Rows.Count);
            // Result columns are named by the Table.Column unique names.
            Assert.All(rows.Rows.Cast<DataRow>(), row => Assert.Equal("East", row["Regions.Name"]));
            Assert.Equal(40.0, rows.Rows.Cast<DataRow>().Sum(row => Convert.ToDouble(row["Orders.Amount"])));
        }

        [Fact]
        public void AnOdbcCommandTakesTheValuesByPlaceInTheOrderItsTextNamesThem()
        {
            var builder = new Syncfusion.Dashboard.Base.Helpers.QueryBuilder("\"", "\"");
            // AddParameter keeps each value and returns the placeholder to put in the text; the
            // second placeholder is written before the first.
            var first = builder.AddParameter("East");
            var second = builder.AddParameter(5);
            var command = new System.Data.Odbc.OdbcCommand("SELECT * FROM (SELECT * FROM T WHERE A = ? AND \"B?\" > " + second + " AND C <> '@x?') S WHERE D = " + first);
            // This value belongs to the plain ? that comes first in the text.
            command.Parameters.AddWithValue("@user", "given");

            Syncfusion.Dashboard.Base.Helpers.QueryBuilder.BindParameters(command);

            // Each placeholder becomes ?. The ? inside the quoted identifier and the one inside
            // the string literal are left as they are.
            Assert.Equal("SELECT * FROM (SELECT * FROM T WHERE A = ? AND \"B?\" > ? AND C <> '@x?') S WHERE D = ?", command.CommandText);
            // Values follow the order of the markers in the text: the given value, then 5, then
            // East, even though East was added first.
            Assert.Equal(new object[] { "given", 5, "East" }, command.Parameters.Cast<System.Data.Odbc.OdbcParameter>().Select(p => p.Value).ToArray());
        }

        private static SchemaInfo Table(string name, params string[] columns)
        {
            // The table's key is its quoted name. Its columns get Table.Column unique names, which
            // the relation and the result columns use.
            var table = new SchemaInfo { ColumnName = name, Caption = name, UniqueColumnName = name, TableName = name, Key = "\"" + name + "\"", SchemaInfoCollection = new List<SchemaInfo>() };
            foreach (var column in columns)
            {
                table.SchemaInfoCollection.Add(new SchemaInfo { ColumnName = column, Caption = column, UniqueColumnName = name + "." + column, TableName = name, Key = RelationalEngineKey(name, column), Parent = table, IsSelected = true });
            }

            return table;
        }

        private static string RelationalEngineKey(string table, string column)
        {
            // The engine's SQLite key for this table and column, as the query builder expects to
            // find it.
            return Syncfusion.Dashboard.Base.Engine.RelationalEngine.GetKey(ConnectionProviderType.SQLite, OdbcDbmsType.None, table, column, null);
        }
    }
}
