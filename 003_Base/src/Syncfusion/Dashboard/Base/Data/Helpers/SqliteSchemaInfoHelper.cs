/*
 * Builds table nodes for a SQLite database. PopulateSchema asks a SchemaProvider for the table
 * names and then the view names, and reads each one's declared column types. It turns each
 * declared type into a .NET type by SQLite's affinity rules and hands a row-less DataTable of
 * those columns to SchemaNodes.Table, which types each column node through ManagedType.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Syncfusion.Dashboard.Base.Data.Helpers
{
    /// <summary>
    /// Lists the tables and views of a SQLite database with their columns.
    /// </summary>
    public class SqliteSchemaInfoHelper
    {
        private readonly string connectionString;

        public SqliteSchemaInfoHelper(string connectionString, bool isConnectionStatusInfoEnabled)
            : this(connectionString, isConnectionStatusInfoEnabled, null)
        {
        }

        public SqliteSchemaInfoHelper(string connectionString, bool isConnectionStatusInfoEnabled, object owner)
        {
            this.connectionString = connectionString;
            this.ListOfSchema = new List<SchemaInfo>();
        }

        public List<SchemaInfo> ListOfSchema { get; private set; }

        public void PopulateSchema()
        {
            var provider = new SchemaProvider(this.connectionString, ConnectionProviderType.SQLite, OdbcDbmsType.None);
            var names = provider.GetTables(null).Rows.Cast<DataRow>().Concat(provider.GetViews(null).Rows.Cast<DataRow>()).Select(row => Convert.ToString(row["TABLE_NAME"]));
            // A fresh list is made on each call, so calling PopulateSchema again replaces the
            // nodes instead of adding to them.
            this.ListOfSchema = new List<SchemaInfo>();
            foreach (var name in names)
            {
                // The table holds no rows; only its column names and types reach
                // SchemaNodes.Table.
                var table = new DataTable();
                foreach (DataRow column in provider.GetTableColumns(null, name).Rows)
                {
                    table.Columns.Add(Convert.ToString(column["COLUMN_NAME"]), Affinity(Convert.ToString(column["DATA_TYPE"])));
                }

                this.ListOfSchema.Add(SchemaNodes.Table(name, table));
            }
        }

        /// <summary>The type SQLite stores a declared column type as (its type affinity); dates are read as dates.</summary>
        private static Type Affinity(string declaredType)
        {
            var type = declaredType.ToUpperInvariant();
            // The checks run in this order and the first match wins, so "BIGINT" gives long, and
            // "POINT" also gives long because it contains INT.
            if (type.Contains("INT"))
            {
                return typeof(long);
            }

            if (type.Contains("CHAR") || type.Contains("CLOB") || type.Contains("TEXT"))
            {
                return typeof(string);
            }

            if (type.Contains("REAL") || type.Contains("FLOA") || type.Contains("DOUB"))
            {
                return typeof(double);
            }

            // For example, "DATETIME" gives DateTime, an empty declared type gives string, and
            // "DECIMAL(10,2)" falls through to ManagedType, which gives decimal.
            return type.Contains("DATE") || type.Contains("TIME") ? typeof(DateTime) : type.Length == 0 ? typeof(string) : ManagedType.GetManagedType(declaredType);
        }
    }
}
