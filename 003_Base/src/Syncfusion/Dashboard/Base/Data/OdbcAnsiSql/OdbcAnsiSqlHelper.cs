using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using Syncfusion.Dashboard.Base.Data.Helpers;
using Syncfusion.Dashboard.Base.Serialization;

namespace Syncfusion.Dashboard.Base.Data.OdbcAnsiSql
{
    /// <summary>
    /// Reads the structure of a data source reached through any ODBC driver, from the driver's
    /// catalog: its schemas, each with a Tables and a Views folder of tables; the columns of a
    /// table are read when asked for.
    /// </summary>
    public class OdbcAnsiSqlHelper
    {
        private readonly string connectionString;

        public OdbcAnsiSqlHelper(string connectionString)
            : this(connectionString, false, null)
        {
        }

        public OdbcAnsiSqlHelper(string connectionString, bool isConnectionStatusInfoEnabled)
            : this(connectionString, isConnectionStatusInfoEnabled, null)
        {
        }

        /// <summary>A helper whose queries use the keywords the server supports (an extract file's source among them).</summary>
        public OdbcAnsiSqlHelper(string connectionString, OdbcServerSupportedKeywords odbcServerSupportedKeywords)
            : this(connectionString, false, null)
        {
            this.QueryBuilder.OdbcServerSupportedKeywords = odbcServerSupportedKeywords;
        }

        public OdbcAnsiSqlHelper(string connectionString, bool isConnectionStatusInfoEnabled, object owner)
        {
            this.connectionString = connectionString;
            this.ListOfSchema = new List<SchemaInfo>();
            this.QueryBuilder = new OdbcAnsiSqlQueryBuilder(connectionString);
        }

        public List<SchemaInfo> ListOfSchema { get; private set; }

        /// <summary>Gets the builder that writes and runs the data source's queries.</summary>
        public OdbcAnsiSqlQueryBuilder QueryBuilder { get; private set; }

        /// <summary>
        /// Returns the SELECT of the chosen columns of the joined tables, kept by the initial
        /// filters (values in the builder's parameters), limited to <paramref name="count"/> rows when one is given.
        /// </summary>
        public string GetSelectQueryForDatasourcePreview(List<SchemaInfo> schemaInfoCollection, List<TableRelation> relations, List<Filter.FilterColumn> filters, int count = 0)
        {
            var query = this.QueryBuilder.GetQueryFromParent(schemaInfoCollection, filters, relations);
            return count > 0 ? this.QueryBuilder.SelectTopQuery(query, count) : query;
        }

        /// <summary>Returns the tables (or the views) of the source by the names they are listed by, read from the driver's catalog once.</summary>
        public List<OdbcAnsiSqlSchemaInfo> SetData(SchemaProvider schemaProvider, bool isRefresh, bool isTable)
        {
            if (isRefresh || this.ListOfSchema.Count == 0)
            {
                this.PopulateSchema();
            }

            var folder = isTable ? "Tables" : "Views";
            return this.ListOfSchema.SelectMany(s => s.SchemaInfoCollection.Where(f => f.ColumnName == folder).SelectMany(f => f.SchemaInfoCollection))
                .Select(t => new OdbcAnsiSqlSchemaInfo { ColumnName = t.ColumnName, TableName = t.TableName, Caption = t.Caption, UniqueColumnName = t.UniqueColumnName, Key = t.Key, CustomName = t.ColumnName, TreeNodeType = t.TreeNodeType })
                .ToList();
        }

        public void PopulateSchema()
        {
            var schemas = new Dictionary<string, SchemaInfo>();
            using (var connection = new OdbcConnection(this.connectionString))
            {
                connection.Open();
                foreach (var folder in new[] { "Tables", "Views" })
                {
                    foreach (DataRow row in ClientDataProvider.OdbcCatalog(connection, folder, null).Rows)
                    {
                        var schemaName = Convert.ToString(row["TABLE_SCHEM"]);
                        schemaName = string.IsNullOrEmpty(schemaName) ? connection.Database : schemaName;
                        SchemaInfo schema;
                        if (!schemas.TryGetValue(schemaName, out schema))
                        {
                            schema = new SchemaInfo { ColumnName = schemaName, Caption = schemaName, UniqueColumnName = schemaName, Key = schemaName, SchemaInfoCollection = new List<SchemaInfo>() };
                            schema.SchemaInfoCollection.Add(new SchemaInfo { ColumnName = "Tables", Caption = "Tables", UniqueColumnName = "Tables", Key = "Tables", Parent = schema, SchemaInfoCollection = new List<SchemaInfo>() });
                            schema.SchemaInfoCollection.Add(new SchemaInfo { ColumnName = "Views", Caption = "Views", UniqueColumnName = "Views", Key = "Views", Parent = schema, SchemaInfoCollection = new List<SchemaInfo>() });
                            schemas.Add(schemaName, schema);
                        }

                        var parent = schema.SchemaInfoCollection.First(f => f.ColumnName == folder);
                        var name = Convert.ToString(row["TABLE_NAME"]);
                        parent.SchemaInfoCollection.Add(new SchemaInfo
                        {
                            ColumnName = name,
                            Caption = name,
                            UniqueColumnName = name,
                            TableName = name,
                            Key = "\"" + name + "\"",
                            Parent = parent,
                            TreeNodeType = folder == "Tables" ? Serialization.NodeType.Tables : Serialization.NodeType.Views,
                            SchemaInfoCollection = new List<SchemaInfo>()
                        });
                    }
                }
            }

            this.ListOfSchema = schemas.Values.ToList();
        }

        /// <summary>Fills the table's columns from the driver's catalog.</summary>
        public void UpdateColumnInfo(SchemaInfo table, string connectionString)
        {
            using (var connection = new OdbcConnection(connectionString ?? this.connectionString))
            {
                connection.Open();
                var columns = ClientDataProvider.OdbcCatalog(connection, "Columns", new[] { null, null, table.ColumnName, null });
                var data = new DataTable();
                foreach (DataRow row in columns.Rows)
                {
                    data.Columns.Add(Convert.ToString(row["COLUMN_NAME"]), ManagedType.GetManagedType(Convert.ToString(row["TYPE_NAME"])));
                }

                var filled = SchemaNodes.Table(table.ColumnName, data);
                filled.SchemaInfoCollection.ForEach(column => column.Parent = table);
                table.SchemaInfoCollection = filled.SchemaInfoCollection;
            }
        }

        /// <summary>Returns the result of a query as a table node whose columns are the query's columns (no rows are read).</summary>
        public SchemaInfo GetTableSchema(string query)
        {
            using (var connection = new OdbcConnection(this.connectionString))
            {
                connection.Open();
                using (var command = new OdbcCommand(query, connection))
                using (var reader = Base.Helpers.QueryBuilder.BindParameters(command).ExecuteReader(CommandBehavior.SchemaOnly))
                {
                    var data = new DataTable();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        data.Columns.Add(reader.GetName(i), reader.GetFieldType(i) ?? typeof(string));
                    }

                    return SchemaNodes.Table("Query", data);
                }
            }
        }
    }
}
