/*
 * Maps a type name reported by a data source to the .NET type its values read as. The name is
 * trimmed, lower-cased and cut at any '(' before an exact match against known SQL and .NET
 * spellings, and anything unknown reads as string.
 */
using System;

namespace Syncfusion.Dashboard.Base.Data
{
    /// <summary>
    /// The .NET type a column of a data source reads as, from the type name its source reports
    /// (a SQL type such as varchar or bigint, or a .NET type name such as Int32).
    /// </summary>
    public static class ManagedType
    {
        public static Type GetManagedType(string typeName)
        {
            // A null name becomes empty and so falls through to string.
            var name = (typeName ?? string.Empty).Trim().ToLowerInvariant();
            var bracket = name.IndexOf('(');
            // Drops the length or precision, so "varchar(50)" becomes "varchar" (string) and
            // "timestamp(3) with time zone" becomes "timestamp" (DateTime); a name that starts
            // with '(' is left whole.
            if (bracket > 0)
            {
                name = name.Substring(0, bracket).Trim();
            }

            switch (name)
            {
                case "bit":
                case "bool":
                case "boolean":
                    return typeof(bool);
                case "tinyint":
                case "byte":
                    return typeof(byte);
                case "smallint":
                case "int16":
                case "short":
                    return typeof(short);
                case "int":
                case "int32":
                case "integer":
                case "int4":
                case "mediumint":
                case "serial":
                    return typeof(int);
                case "bigint":
                case "int64":
                case "long":
                case "int8":
                case "bigserial":
                    return typeof(long);
                case "real":
                case "float4":
                case "single":
                    return typeof(float);
                // "float" gives double, while "real" and "float4" give float.
                case "float":
                case "float8":
                case "double":
                case "double precision":
                    return typeof(double);
                case "decimal":
                case "numeric":
                case "money":
                case "smallmoney":
                case "number":
                    return typeof(decimal);
                case "date":
                case "datetime":
                case "datetime2":
                case "smalldatetime":
                case "timestamp":
                // Zone-aware kinds also map to DateTime, so the type itself carries no offset.
                case "timestamp without time zone":
                case "timestamp with time zone":
                case "datetimeoffset":
                    return typeof(DateTime);
                // "time" is a time of day, so it reads as TimeSpan rather than DateTime.
                case "time":
                case "timespan":
                    return typeof(TimeSpan);
                case "uniqueidentifier":
                case "uuid":
                case "guid":
                    return typeof(Guid);
                case "binary":
                case "varbinary":
                case "image":
                case "blob":
                case "bytea":
                case "byte[]":
                    return typeof(byte[]);
                // Any name not listed, such as "nvarchar", "text" or "json", reads as string.
                default:
                    return typeof(string);
            }
        }
    }
}
