using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Syncfusion.Dashboard.Base.Serialization;

namespace Syncfusion.Dashboard.Base.Data.Helpers
{
    /// <summary>
    /// Lists the schemas of a database server's data source (SQL Server, PostgreSQL, MySQL, and
    /// the ODBC kinds): one node a schema, whose tables and views are read when the user opens it.
    /// </summary>
    public class SchemaInfoHelper : IDisposable
    {
        private readonly string connectionString;

        private readonly ConnectionProviderType connectionType;

        private readonly OdbcDbmsType odbcDbmsType;

        public SchemaInfoHelper(string connectionString, ConnectionProviderType connectionType, OdbcDbmsType odbcDbmsType, bool isConnectionStatusInfoEnabled, object owner)
        {
            this.connectionString = connectionString;
            this.connectionType = connectionType;
            this.odbcDbmsType = odbcDbmsType;
            this.ListOfSchema = new List<SchemaInfo>();
        }

        /// <summary>A helper that names the tables of a data source of the given kind (it reads no connection).</summary>
        public SchemaInfoHelper(ConnectionProviderType connectionType, OdbcDbmsType odbcDbmsType, object owner)
            : this(null, connectionType, odbcDbmsType, false, owner)
        {
        }

        /// <summary>Occurs when the schemas of the database are about to be read.</summary>
        public event EventHandler SchemaInfoFetching;

        /// <summary>Occurs when the tables of the database and their columns are about to be read.</summary>
        public event EventHandler TablesColumnsInfoFetching;

        /// <summary>Occurs when the views of the database and their columns are about to be read.</summary>
        public event EventHandler ViewsColumnsInfoFetching;

        /// <summary>Occurs when the primary and foreign keys of the tables are about to be read.</summary>
        public event EventHandler TableKeysInfoFetching;

        public List<SchemaInfo> ListOfSchema { get; private set; }

        /// <summary>
        /// Returns the names the catalog knows the tables by (schema.table, as their keys give
        /// them, without the quotes around each part), as the foreign keys between them are asked for.
        /// </summary>
        public List<string> GetSelectedTableName(IEnumerable<SchemaInfo> tables)
        {
            return (tables ?? Enumerable.Empty<SchemaInfo>()).Where(t => t != null)
                .Select(t => string.Join(".", (string.IsNullOrEmpty(t.Key) ? t.TableName ?? t.ColumnName : t.Key).Split('.').Select(part => part.Trim('[', ']', '"', '`'))))
                .ToList();
        }

        public void PopulateSchemas()
        {
            this.SchemaInfoFetching?.Invoke(this, EventArgs.Empty);
            DataTable names;
            switch (this.connectionType == ConnectionProviderType.Odbc ? this.odbcDbmsType : this.connectionType == ConnectionProviderType.Hive ? OdbcDbmsType.Hive : OdbcDbmsType.None)
            {
                case OdbcDbmsType.MySql:
                case OdbcDbmsType.Hive:
                case OdbcDbmsType.MsAccess:
                    names = new SchemaProvider(this.connectionString, this.connectionType, this.odbcDbmsType).GetDatabases();
                    break;
                case OdbcDbmsType.Oracle:
                    names = this.Query("SELECT DISTINCT OWNER FROM ALL_TABLES ORDER BY OWNER");
                    break;
                default:
                    names = this.Query(this.connectionType == ConnectionProviderType.PostgreSQL
                        ? "SELECT schema_name FROM information_schema.schemata WHERE schema_name NOT LIKE 'pg\\_%' AND schema_name <> 'information_schema' ORDER BY schema_name"
                        : "SELECT DISTINCT TABLE_SCHEMA FROM INFORMATION_SCHEMA.TABLES ORDER BY TABLE_SCHEMA");
                    break;
            }

            this.ListOfSchema = names.Rows.Cast<DataRow>().Select(row => Convert.ToString(row[0]))
                .Select(name => new SchemaInfo { ColumnName = name, Caption = name, UniqueColumnName = name, Key = name, TreeNodeType = Serialization.NodeType.ParentNode, SchemaInfoCollection = new List<SchemaInfo>() })
                .ToList();
        }

        public void Dispose()
        {
        }

        private DataTable Query(string sql)
        {
            using (var connection = ClientDataProvider.CreateConnection(this.connectionString, this.connectionType))
            {
                return ClientDataProvider.Fill(sql, connection, null);
            }
        }
    }

    /// <summary>The schema nodes of a file's or a service's tables.</summary>
    internal static class SchemaNodes
    {
        /// <summary>A table node holding a node for each column of <paramref name="data"/>, typed as its values read.</summary>
        internal static SchemaInfo Table(string name, DataTable data)
        {
            var table = new SchemaInfo { ColumnName = name, Caption = name, UniqueColumnName = name, Key = name, TableName = name, TreeNodeType = Serialization.NodeType.Tables, SchemaInfoCollection = new List<SchemaInfo>() };
            foreach (DataColumn column in data.Columns)
            {
                var type = ManagedType.GetManagedType(column.DataType.Name).Name;
                table.SchemaInfoCollection.Add(new SchemaInfo
                {
                    ColumnName = column.ColumnName,
                    Caption = column.ColumnName,
                    UniqueColumnName = name + "_" + column.ColumnName,
                    TableName = name,
                    Key = "\"" + name + "\".\"" + column.ColumnName + "\"",
                    ParentKey = table.Key,
                    DataType = type,
                    DefaultDataType = type,
                    Parent = table,
                    TreeNodeType = Serialization.NodeType.Column
                });
            }

            return table;
        }

        /// <summary>The file path of a "FilePath = path" connection string (or of a plain path).</summary>
        internal static string FilePath(string connectionString)
        {
            return (connectionString ?? string.Empty).Replace("FilePath = ", string.Empty).Split(';')[0].Trim();
        }
    }
}
