using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Table;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Data.Json;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.XlsIO;

namespace Syncfusion.Dashboard.Base.DataExtracter
{
    /// <summary>
    /// Copies the rows of a table of a data source (a file, a web response, a storage or a server
    /// reached through ODBC) into a table of the same name in a SQLite file under the designer's
    /// TempDB folder: the extract the data source is then queried from. Each method returns the
    /// connection string of that file.
    /// </summary>
    public static class SQLiteExtracter
    {
        /// <summary>The end of the connection strings of the designer's SQLite files.</summary>
        public const string ConnectionStringOptions = ";Version=3;New=False;Compress=True;";

        /// <summary>Returns a new name for an extract file.</summary>
        public static string GenerateDBName()
        {
            return "DashboardData" + Guid.NewGuid().ToString("N");
        }

        /// <summary>Returns the connection string of the extract file named (a new name when none is) in the folder.</summary>
        public static string GetInternalSqliteConnectionString(string fileName, string folder)
        {
            return "Data Source=" + folder + (string.IsNullOrEmpty(fileName) ? GenerateDBName() : fileName) + ".db" + ConnectionStringOptions;
        }

        /// <summary>Copies the rows of a CSV or text file (its path, or its "FilePath = path" connection string).</summary>
        public static string CSVToSQLite(string path, SchemaInfo schema, string dbName, char separator, string folder)
        {
            return Write(Csv(File.ReadAllText(Data.Helpers.SchemaNodes.FilePath(path)), separator == '\0' ? ',' : separator), schema, GetInternalSqliteConnectionString(dbName, folder));
        }

        /// <summary>Copies the CSV text a web data source answered with.</summary>
        public static string WebCSVToSQLite(string csv, SchemaInfo schema, string dbName, string folder)
        {
            return Write(Csv(csv ?? string.Empty, ','), schema, GetInternalSqliteConnectionString(dbName, folder));
        }

        /// <summary>Copies the table of a Primavera XER file (tab-separated: %T names a table, %F its fields, %R a row).</summary>
        public static string XERToSQLite(string path, SchemaInfo schema, string dbName, string folder)
        {
            var data = new DataTable { Locale = System.Globalization.CultureInfo.InvariantCulture };
            string current = null;
            foreach (var fields in File.ReadAllLines(Data.Helpers.SchemaNodes.FilePath(path)).Select(l => l.Split('\t')))
            {
                switch (fields[0])
                {
                    case "%T":
                        current = fields.Length > 1 ? fields[1] : null;
                        break;
                    case "%F":
                        if (current == TableName(schema))
                        {
                            fields.Skip(1).ToList().ForEach(f => data.Columns.Add(f));
                        }

                        break;
                    case "%R":
                        if (current == TableName(schema))
                        {
                            data.Rows.Add(fields.Skip(1).Take(data.Columns.Count).Cast<object>().ToArray());
                        }

                        break;
                }
            }

            return Write(data, schema, GetInternalSqliteConnectionString(dbName, folder));
        }

        /// <summary>Copies the JSON table of the data source (the one of the table's name, else the first).</summary>
        public static string JsonToSQLite(SchemaInfo schema, string dbName, JsonDataInfo jsonDataInfo, string folder)
        {
            var tables = jsonDataInfo?.ResultantJsonTables ?? new System.Collections.ObjectModel.ObservableCollection<DataTable>();
            var data = tables.FirstOrDefault(t => t.TableName == TableName(schema)) ?? tables.FirstOrDefault() ?? new DataTable();
            return Write(data, schema, GetInternalSqliteConnectionString(dbName, folder));
        }

        /// <summary>Copies the worksheet of the table's name (its first row holds the column names).</summary>
        public static string ExcelToSQLite(string path, SchemaInfo schema, string dbName, IWorkbook workbook, bool isLoadAllData, string folder)
        {
            var sheet = workbook.Worksheets.Cast<IWorksheet>().FirstOrDefault(s => s.Name == TableName(schema)) ?? workbook.Worksheets[0];
            var range = sheet.UsedRange;
            var data = range.LastRow < 1 || range.LastColumn < 1 ? new DataTable() : sheet.ExportDataTable(1, 1, range.LastRow, range.LastColumn, ExcelExportDataTableOptions.ColumnNames);
            return Write(data, schema, GetInternalSqliteConnectionString(dbName, folder));
        }

        /// <summary>Copies the table of a Microsoft Access database reached through ODBC.</summary>
        public static string AccessToSQLite(string connectionString, SchemaInfo schema, string dbName, bool isLoadAllData, OdbcDbmsType odbcDbmsType, string folder)
        {
            return Write(Odbc(connectionString, "SELECT * FROM [" + TableName(schema).Replace("]", "]]") + "]"), schema, GetInternalSqliteConnectionString(dbName, folder));
        }

        /// <summary>Copies the table of a server reached through any ODBC driver.</summary>
        public static string OdbcAnsiSqlExtractor(string connectionString, SchemaInfo schema, string dbName, string folder)
        {
            var sqliteConnectionString = GetInternalSqliteConnectionString(dbName, folder);
            DataExtractEngine.MoveDataFromOdbcAnsiSqlToSqlite(schema, connectionString, sqliteConnectionString);
            return sqliteConnectionString;
        }

        /// <summary>Copies the entities of an Azure storage table (PartitionKey, RowKey, Timestamp and their properties).</summary>
        public static string AzureTableToSQLite(SchemaInfo schema, string dbName, string connectionString, bool isLoadAllData, string folder)
        {
            var table = CloudStorageAccount.Parse(connectionString).CreateCloudTableClient().GetTableReference(TableName(schema));
            var data = new DataTable { Locale = System.Globalization.CultureInfo.InvariantCulture };
            data.Columns.Add("PartitionKey");
            data.Columns.Add("RowKey");
            data.Columns.Add("Timestamp", typeof(DateTime));
            foreach (var entity in table.ExecuteQuery(new TableQuery<DynamicTableEntity>()))
            {
                foreach (var property in entity.Properties.Where(p => !data.Columns.Contains(p.Key)))
                {
                    data.Columns.Add(property.Key, typeof(object));
                }

                var row = data.NewRow();
                row["PartitionKey"] = entity.PartitionKey;
                row["RowKey"] = entity.RowKey;
                row["Timestamp"] = entity.Timestamp.UtcDateTime;
                foreach (var property in entity.Properties)
                {
                    row[property.Key] = property.Value.PropertyAsObject ?? DBNull.Value;
                }

                data.Rows.Add(row);
            }

            return Write(data, schema, GetInternalSqliteConnectionString(dbName, folder));
        }

        /// <summary>Copies the records of a Salesforce object (its selected fields, all when none is) through the signed-in session.</summary>
        public static string SalesForceToSQLite(string connectionString, SchemaInfo schema, string dbName, bool isLoadAllData, OdbcDbmsType odbcDbmsType, string folder)
        {
            var provider = new SchemaProvider(connectionString, ConnectionProviderType.SalesForce, odbcDbmsType) { SelectedSchema = schema };
            DataTable data = null;
            foreach (var page in provider.GetSalesForceData(Data.Helpers.SalesForceQueryHelper.GetQueryFromParent(schema)))
            {
                var rows = Csv(page, ',');
                if (data == null)
                {
                    data = rows;
                }
                else
                {
                    data.Merge(rows, false, MissingSchemaAction.Add);
                }
            }

            return Write(data ?? new DataTable(), schema, GetInternalSqliteConnectionString(dbName, folder));
        }

        /// <summary>
        /// Copies the table of a Hive server through the Hive client; the connection string is the
        /// designer's server,port,kind,database,user,password (kind 0 is HiveServer1).
        /// </summary>
        public static string HiveToSQLite(string connectionString, SchemaInfo schema, string dbName, string folder)
        {
            var connection = ClientDataProvider.HiveConnection(connectionString);
            DataTable data;
            try
            {
                // The table lies in the database the connection string names, whose tables the design view lists.
                var database = Helpers.HiveQueryHelper.DatabaseName(connectionString);
                data = ClientDataProvider.GetHiveSchemas("SELECT * FROM " + (string.IsNullOrEmpty(database) ? string.Empty : Helpers.HiveQueryHelper.Quote(database) + ".") + Helpers.HiveQueryHelper.Quote(TableName(schema)), connection);
            }
            finally
            {
                connection.Close();
            }

            return Write(data, schema, GetInternalSqliteConnectionString(dbName, folder));
        }

        internal static string TableName(SchemaInfo schema)
        {
            return string.IsNullOrEmpty(schema.TableName) ? schema.ColumnName : schema.TableName;
        }

        internal static DataTable Odbc(string connectionString, string query)
        {
            using (var connection = new OdbcConnection(connectionString))
            {
                return ClientDataProvider.Fill(query, connection, null);
            }
        }

        /// <summary>
        /// Writes the rows into the table of the schema's name in the SQLite file (made anew),
        /// each column typed as the schema's column of that name reads (INTEGER, REAL, else TEXT).
        /// </summary>
        internal static string Write(DataTable data, SchemaInfo schema, string sqliteConnectionString)
        {
            using (var connection = ClientDataProvider.CreateConnection(sqliteConnectionString, ConnectionProviderType.SQLite))
            {
                connection.Open();
                Execute(connection, null, "DROP TABLE IF EXISTS " + Quote(TableName(schema)));
                Insert(data, connection, TableName(schema), Quote, c => Affinity(c, schema));
            }

            return sqliteConnectionString;
        }

        /// <summary>
        /// Makes the table on the open connection, each column of the rows named as <paramref name="quote"/>
        /// writes it and typed as <paramref name="columnType"/> gives it, and inserts the rows, their values
        /// bound as parameters (<c>?</c> in order over ODBC).
        /// </summary>
        internal static void Insert(DataTable data, System.Data.Common.DbConnection connection, string tableName, Func<string, string> quote, Func<DataColumn, string> columnType)
        {
            var columns = data.Columns.Cast<DataColumn>().ToList();
            var quoted = columns.Select(c => quote(c.ColumnName)).ToList();
            using (var transaction = connection.BeginTransaction())
            {
                Execute(connection, transaction, "CREATE TABLE " + quote(tableName) + " (" + string.Join(", ", columns.Select((c, i) => quoted[i] + " " + columnType(c))) + ")");
                using (var insert = connection.CreateCommand())
                {
                    insert.Transaction = transaction;
                    insert.CommandText = "INSERT INTO " + quote(tableName) + " (" + string.Join(", ", quoted) + ") VALUES (" + string.Join(", ", columns.Select((c, i) => connection is OdbcConnection ? "?" : "@p" + i)) + ")";
                    var parameters = columns.Select((c, i) =>
                    {
                        var parameter = insert.CreateParameter();
                        parameter.ParameterName = "@p" + i;
                        insert.Parameters.Add(parameter);
                        return parameter;
                    }).ToList();
                    foreach (DataRow row in data.Rows)
                    {
                        for (int i = 0; i < columns.Count; i++)
                        {
                            var value = row[i];
                            parameters[i].Value = value is string && ((string)value).Length == 0 ? DBNull.Value : value ?? DBNull.Value;
                        }

                        insert.ExecuteNonQuery();
                    }
                }

                transaction.Commit();
            }
        }

        private static void Execute(System.Data.Common.DbConnection connection, System.Data.Common.DbTransaction transaction, string sql)
        {
            using (var command = connection.CreateCommand())
            {
                command.Transaction = transaction;
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }

        private static string Affinity(DataColumn column, SchemaInfo schema)
        {
            var field = schema.SchemaInfoCollection?.FirstOrDefault(c => c.ColumnName == column.ColumnName);
            var type = field != null && !string.IsNullOrEmpty(field.DataType) ? ManagedType.GetManagedType(field.DataType) : column.DataType;
            return type == typeof(int) || type == typeof(long) || type == typeof(short) || type == typeof(byte) || type == typeof(bool) ? "INTEGER"
                : type == typeof(double) || type == typeof(float) || type == typeof(decimal) ? "REAL" : "TEXT";
        }

        private static string Quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>Reads CSV text into a table whose columns its first row names.</summary>
        private static DataTable Csv(string text, char separator)
        {
            var rows = Engine.CsvReader.Parse(text, separator);
            var data = new DataTable { Locale = System.Globalization.CultureInfo.InvariantCulture };
            if (rows.Count == 0)
            {
                return data;
            }

            foreach (var name in rows[0])
            {
                data.Columns.Add(data.Columns.Contains(name) ? name + "_" + data.Columns.Count : name);
            }

            foreach (var row in rows.Skip(1).Where(r => r.Length > 1 || (r.Length == 1 && r[0].Length > 0)))
            {
                data.Rows.Add(row.Take(data.Columns.Count).Cast<object>().ToArray());
            }

            return data;
        }
    }

    /// <summary>Moves the rows of data sources into their extracts, or into a database server.</summary>
    public static class DataExtractEngine
    {
        /// <summary>Copies the table of a server reached through any ODBC driver into the SQLite file of the connection string.</summary>
        public static void MoveDataFromOdbcAnsiSqlToSqlite(SchemaInfo schema, string odbcConnectionString, string sqliteConnectionString)
        {
            var data = SQLiteExtracter.Odbc(odbcConnectionString, "SELECT * FROM \"" + SQLiteExtracter.TableName(schema).Replace("\"", "\"\"") + "\"");
            SQLiteExtracter.Write(data, schema, sqliteConnectionString);
        }

        /// <summary>
        /// Copies a table of a data source into a new table of the given name on the open connection of a
        /// database server, where the designer's publish moves it: each column under its name in the data
        /// source, quoted as the server's provider quotes names and typed as <paramref name="columnType"/> gives it.
        /// </summary>
        public static void MoveDataToServer(RelationalEngine source, SchemaInfo table, System.Data.Common.DbConnection target, ConnectionProviderType targetType, OdbcDbmsType targetOdbcType, string targetTable, Func<DataColumn, string> columnType)
        {
            SQLiteExtracter.Insert(ReadTable(source, table), target, targetTable, name => RelationalEngine.GetKey(targetType, targetOdbcType, null, name, null), columnType);
        }

        /// <summary>Returns the rows of a table of a data source as its engine reads them (none filtered), each column under its name in the data source.</summary>
        public static DataTable ReadTable(RelationalEngine source, SchemaInfo table)
        {
            var engine = (RelationalEngine)source.Clone();
            engine.TableName = table.Key;
            engine.TableRelations = new List<TableRelation>();
            engine.InitialFilterList = new List<Filter.FilterColumn>();
            var columns = table.SchemaInfoCollection.Where(c => !c.IsExpression).ToList();
            var data = engine.GetRawDataForWidgetsFromMainsource(columns, null, true, null, -1, -1, null, false);
            columns.ForEach(c => data.Columns[c.UniqueColumnName].ColumnName = c.ColumnName);
            return data;
        }
    }
}
