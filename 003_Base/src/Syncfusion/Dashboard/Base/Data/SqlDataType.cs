using System;

namespace Syncfusion.Dashboard.Base.Data
{
    /// <summary>
    /// The .NET type a column reads as, from the type name its source reports: the mapping of
    /// <see cref="ManagedType"/>, under the name the designer uses.
    /// </summary>
    public static class SqlDataType
    {
        public static Type GetManagedType(string typeName)
        {
            return ManagedType.GetManagedType(typeName);
        }

        /// <summary>
        /// Returns the column text cast to the numeric type given (so that a summary of it keeps
        /// its decimals), or as it stands when the column is not a number.
        /// </summary>
        internal static string CastNumber(SchemaInfo schema, string column, string numericType)
        {
            var type = ManagedType.GetManagedType(schema?.DataType);
            var number = type == typeof(byte) || type == typeof(short) || type == typeof(int) || type == typeof(long) || type == typeof(float) || type == typeof(double) || type == typeof(decimal);
            return number ? "CAST(" + column + " AS " + numericType + ")" : column;
        }
    }

    /// <summary>The cast a SQL Server column takes before it is summarised.</summary>
    public static class MicrosoftSqlType
    {
        public static string GetCastingColumnForAggregation(SchemaInfo schema, string column)
        {
            return SqlDataType.CastNumber(schema, column, "decimal(38,6)");
        }
    }

    /// <summary>The cast a MySQL column takes before it is summarised.</summary>
    public static class MySqlType
    {
        public static string GetCastingColumnForAggregation(SchemaInfo schema, string column)
        {
            return SqlDataType.CastNumber(schema, column, "DECIMAL(38,6)");
        }
    }

    /// <summary>The cast a PostgreSQL column (or a MySQL one, read through ODBC) takes before it is summarised.</summary>
    public static class PostgreSqlType
    {
        public static string GetCastingColumnForAggregation(SchemaInfo schema, string column)
        {
            return SqlDataType.CastNumber(schema, column, "decimal(38,6)");
        }
    }

    /// <summary>The cast a SQLite column takes before it is summarised.</summary>
    public static class SqliteType
    {
        public static string GetCastingColumnForAggregation(SchemaInfo schema, string column)
        {
            return SqlDataType.CastNumber(schema, column, "REAL");
        }
    }
}
