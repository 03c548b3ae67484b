/*
 * Holds string details for one table column: schema, table, column name, data type, key and unique
 * column name, with no logic of its own.
 */
#region namespaces
#endregion
#pragma warning disable 1591

namespace DashboardApplication
{
    public class TableInfo
    {
        public string SchemaName { get; set; }

        public string TableName { get; set; }

        public string DataType { get; set; }

        public string ColumnName { get; set; }

        public string Key { get; set; }

        public string UniqueColumnName { get; set; }
    }
}
