using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Globalization;
using System.Linq;
using Microsoft.Data.Sqlite;
using Syncfusion.ThriftHive.Base;

namespace Syncfusion.Dashboard.Base.Data
{
    /// <summary>
    /// Runs schema and data queries on a data source's connection and returns their rows.
    /// </summary>
    public class ClientDataProvider
    {
        /// <summary>Runs the query on the connection (opened if it is closed) and returns its rows.</summary>
        public static DataTable GetSchemaTable(string query, DbConnection connection)
        {
            return Fill(query, connection, null);
        }

        /// <summary>
        /// Returns the Hive client's connection of the designer's Hive connection string:
        /// server,port,kind (0 is HiveServer1),database[,user,password].
        /// </summary>
        public static HqlConnection HiveConnection(string connectionString)
        {
            var hive = connectionString.Split(',');
            var port = Convert.ToInt32(hive[1], CultureInfo.InvariantCulture);
            var server = Convert.ToInt32(hive[2], CultureInfo.InvariantCulture) == 0 ? HiveServer.HiveServer1 : HiveServer.HiveServer2;
            return hive.Length > 5 && !string.IsNullOrEmpty(hive[4]) ? new HqlConnection(hive[0], port, server, hive[4], hive[5]) : new HqlConnection(hive[0], port, server);
        }

        /// <summary>Runs a HiveQL query on the Hive connection (opened if needed) and returns all its rows.</summary>
        public static DataTable GetHiveSchemas(string query, HqlConnection connection)
        {
            connection.Open();
            var reader = new HqlCommand(query, connection).ExecuteReader();
            reader.FetchSize = 1000;
            var result = reader.FetchResult();
            var table = new DataTable { Locale = CultureInfo.InvariantCulture };
            foreach (var column in result.Columns)
            {
                table.Columns.Add(column.Contains(".") ? column.Substring(column.LastIndexOf('.') + 1) : column, typeof(object));
            }

            while (true)
            {
                foreach (var record in result)
                {
                    table.Rows.Add(Enumerable.Range(0, table.Columns.Count).Select(i => i < record.Count ? record[i] : null).ToArray());
                }

                if (!reader.HasRows)
                {
                    return table;
                }

                result = reader.FetchResult();
            }
        }

        /// <summary>
        /// Returns the columns (ColumnName, DataType...) that the query's result has, without
        /// reading its rows.
        /// </summary>
        public static DataTable GetSchemaTableFromSchemaQuery(string query, string connectionString, ConnectionProviderType connectionType)
        {
            using (var connection = CreateConnection(connectionString, connectionType))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = query;
                    Base.Helpers.QueryBuilder.BindParameters(command);
                    using (var reader = command.ExecuteReader(CommandBehavior.SchemaOnly))
                    {
                        return reader.GetSchemaTable();
                    }
                }
            }
        }

        /// <summary>Runs the query on the connection (opened if it is closed) and returns its rows.</summary>
        public DataTable GetSchemaColumnUsingAdapter(string query, DbConnection connection)
        {
            return Fill(query, connection, null);
        }

        /// <summary>Opens a connection of the provider (ODBC for both ODBC kinds).</summary>
        internal static DbConnection CreateConnection(string connectionString, ConnectionProviderType connectionType)
        {
            switch (connectionType)
            {
                case ConnectionProviderType.SqlServer:
                case ConnectionProviderType.AZURE:
                    return new System.Data.SqlClient.SqlConnection(connectionString);
                case ConnectionProviderType.PostgreSQL:
                    return new Npgsql.NpgsqlConnection(connectionString);
                case ConnectionProviderType.MySql:
                    return new MySql.Data.MySqlClient.MySqlConnection(connectionString);
                case ConnectionProviderType.SQLite:
                    var sqlite = new SqliteConnection(SqliteConnectionString(connectionString));
                    Engine.RelationalEngine.RegisterFunctions(sqlite);
                    return sqlite;
                case ConnectionProviderType.Odbc:
                case ConnectionProviderType.OdbcAnsiSqlExternalData:
                    return new OdbcConnection(connectionString);
                default:
                    throw new NotSupportedException("No database connection is made for " + connectionType + " data sources.");
            }
        }

        /// <summary>
        /// Keeps the keywords of a SQLite connection string that the SQLite client knows; the
        /// designer's strings also carry Version, New and Compress.
        /// </summary>
        internal static string SqliteConnectionString(string connectionString)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            var known = new SqliteConnectionStringBuilder();
            foreach (string key in builder.Keys)
            {
                if (known.ContainsKey(key))
                {
                    known[key] = builder[key];
                }
            }

            return known.ConnectionString;
        }

        /// <summary>Runs the query with the named parameters (and the values of the written queries it holds) on the connection and returns its rows.</summary>
        internal static DataTable Fill(string query, DbConnection connection, IEnumerable<KeyValuePair<string, object>> parameters)
        {
            if (connection.State != ConnectionState.Open)
            {
                connection.Open();
            }

            using (var command = connection.CreateCommand())
            {
                command.CommandText = query;
                foreach (var parameter in parameters ?? Enumerable.Empty<KeyValuePair<string, object>>())
                {
                    var dbParameter = command.CreateParameter();
                    dbParameter.ParameterName = parameter.Key;
                    dbParameter.Value = parameter.Value ?? DBNull.Value;
                    command.Parameters.Add(dbParameter);
                }

                Base.Helpers.QueryBuilder.BindParameters(command);
                using (var reader = command.ExecuteReader())
                {
                    var table = new DataTable { Locale = CultureInfo.InvariantCulture };
                    new ReaderAdapter().Fill(table, reader);
                    return table;
                }
            }
        }

        /// <summary>
        /// Reads a collection (Tables, Views, Columns) of an ODBC driver's catalog, restricted as
        /// GetSchema restricts it. Mono's ODBC client has no catalog collections (its GetSchema
        /// throws ArgumentNullException): there the same columns (TABLE_SCHEM, TABLE_NAME,
        /// COLUMN_NAME, TYPE_NAME) are read from the database's INFORMATION_SCHEMA.
        /// </summary>
        internal static DataTable OdbcCatalog(DbConnection connection, string collection, string[] restrictions)
        {
            try
            {
                return restrictions == null ? connection.GetSchema(collection) : connection.GetSchema(collection, restrictions);
            }
            catch (ArgumentNullException)
            {
                var table = restrictions != null && restrictions.Length > 2 ? restrictions[2] : null;
                var sql = collection == "Columns"
                    ? "SELECT TABLE_SCHEMA AS TABLE_SCHEM, TABLE_NAME, COLUMN_NAME, DATA_TYPE AS TYPE_NAME FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = ? ORDER BY ORDINAL_POSITION"
                    : "SELECT TABLE_SCHEMA AS TABLE_SCHEM, TABLE_NAME FROM INFORMATION_SCHEMA." + (collection == "Views" ? "VIEWS WHERE" : "TABLES WHERE TABLE_TYPE = 'BASE TABLE' AND")
                        + " TABLE_SCHEMA NOT IN ('information_schema', 'pg_catalog', 'INFORMATION_SCHEMA') ORDER BY TABLE_SCHEMA, TABLE_NAME";
                return Fill(sql, connection, collection == "Columns" ? new[] { new KeyValuePair<string, object>("@p0", table) } : null);
            }
        }

        /// <summary>
        /// Fills a table with every row of a reader, as a data adapter fills one: the reader's
        /// columns and no key (DataTable.Load takes the reader's key, and merges or refuses the
        /// rows of a join that repeat the key of its "one" side).
        /// </summary>
        private sealed class ReaderAdapter : DbDataAdapter
        {
            internal void Fill(DataTable table, IDataReader reader)
            {
                this.Fill(new[] { table }, reader, 0, 0);
            }
        }

        /// <summary>
        /// Gives each place the query names the dashboard parameter (as @{{:name}}) a parameter
        /// id of its own (@ and the parameter's id and the place's number) and returns the query
        /// with the ids in those places; <paramref name="parameterIds"/> lists the ids in order.
        /// </summary>
        public static string ReplaceParameterNameWithParameterID(string query, out List<string> parameterIds, Serialization.DashboardParameter parameter)
        {
            var ids = new List<string>();
            parameterIds = ids;
            if (string.IsNullOrEmpty(query) || parameter == null)
            {
                return query;
            }

            return System.Text.RegularExpressions.Regex.Replace(query, "@\\{\\{:(.*?)\\}\\}", match =>
            {
                if (!string.Equals(match.Groups[1].Value, parameter.ParameterName, StringComparison.OrdinalIgnoreCase))
                {
                    return match.Value;
                }

                var id = "@P" + parameter.ParameterID.Replace("-", string.Empty) + "_" + ids.Count.ToString(CultureInfo.InvariantCulture);
                ids.Add(id);
                return id;
            });
        }

        /// <summary>
        /// Returns the value the dashboard parameter gives its command parameter: its default
        /// value (else its first listed value) for a single value; for a multiple selection, the
        /// SQL list of its default values (of all its listed values when all are selected), each
        /// text value quoted with its quotes doubled.
        /// </summary>
        public static object ReplaceParameterIDWithParameterValues(Serialization.DashboardParameter parameter, DbParameter commandParameter, ConnectionProviderType connectionType)
        {
            var listed = (parameter.DisplayValueMember ?? new List<Serialization.DashboardParameters.DisplayValueMember>()).Select(i => i.ValueMember).ToList();
            if (parameter.Mode != Serialization.ParameterMode.SelectAll && parameter.Mode != Serialization.ParameterMode.MultiSelect)
            {
                return (object)(!string.IsNullOrEmpty(parameter.DefaultValue) ? parameter.DefaultValue : listed.FirstOrDefault()) ?? DBNull.Value;
            }

            var values = parameter.Mode == Serialization.ParameterMode.SelectAll || parameter.IsAllItemsSelected ? listed
                : parameter.DefaultValueCollection != null && parameter.DefaultValueCollection.Count > 0 ? parameter.DefaultValueCollection
                : new List<string> { parameter.DefaultValue };
            var number = parameter.DataType == Serialization.DashboardParameterDataType.Number || parameter.DataType == Serialization.DashboardParameterDataType.Integer;
            return SqlValueList(values, string.Empty, number ? string.Empty : "'");
        }

        /// <summary>
        /// Writes the values as a SQL list: each after <paramref name="prefix"/> between
        /// <paramref name="quote"/>s (a quote inside a value doubled; with no quote, the value as a
        /// number), separated by commas.
        /// </summary>
        internal static string SqlValueList(IEnumerable<string> values, string prefix, string quote)
        {
            return string.Join(", ", values.Select(v => prefix + quote + (string.IsNullOrEmpty(quote) ? Convert.ToDouble(v, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture) : (v ?? string.Empty).Replace(quote, quote + quote)) + quote));
        }

        /// <summary>Runs a HiveQL query on the Hive connection (opened if needed) and returns its rows, as the designer reads a Hive source's tables.</summary>
        public static DataTable GetHiveSchemasAsync(string query, HqlConnection connection)
        {
            return GetHiveSchemas(query, connection);
        }
    }
}
