/*
 * Parses JSON from a file or from text, finds the array of records in it and flattens each record
 * into fields named by their dotted path. GetJsonSourceTableWithAllSchemaInfos turns those fields
 * into a table description with a type inferred per field, and GetJsonTables reads rows back using
 * such a description. Both go through Records and Flatten, so the field names in a stored schema
 * match the ones rows are read by. Each public reader parses the JSON again on every call.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Syncfusion.Dashboard.Json.Base.Connection;
using Syncfusion.Dashboard.Json.Base.Schema;

namespace Syncfusion.Dashboard.Json.Base
{
    /// <summary>
    /// Reads tables from JSON: the records are the root array, or the first array of objects
    /// below the root object, or the root object itself; their fields (nested objects flattened
    /// into dotted names) are the columns.
    /// </summary>
    public static class JsonDataProvider
    {
        public static JsonConnectionDetails GetJsonConnectionDetails(bool isJsonFile, string jsonString, string path)
        {
            // IsJsonFile is assigned before Path because Path's setter stores the value in the
            // file details or the web details depending on it; JsonString always goes to the web
            // details.
            return new JsonConnectionDetails { IsJsonFile = isJsonFile, JsonString = jsonString, Path = path };
        }

        /// <summary>Parses the JSON (of the file, or the text); invalid JSON throws.</summary>
        public static JToken GetValidJsonObject(JsonConnectionDetails details)
        {
            return JToken.Parse(details.IsJsonFile ? File.ReadAllText(details.Path) : details.JsonString);
        }

        /// <summary>Returns the table of the JSON's records with every field they hold.</summary>
        public static JsonTableInfo GetJsonSourceTableWithAllSchemaInfos(JsonConnectionDetails details)
        {
            var root = GetValidJsonObject(details);
            // Records' key becomes RecordPath; for a root array, or a root object that is itself
            // the only record, it is the root's empty path.
            var records = Records(root);
            var table = new JsonTableInfo { TableName = TableName(details), RecordPath = records.Key };
            var types = new Dictionary<string, Type>();
            foreach (var record in records.Value)
            {
                foreach (var field in Flatten(record))
                {
                    var type = TypeOf(field.Value);
                    Type known;
                    // The first value seen fixes the field's ValueType, and its type is recorded
                    // even when it is null (a JSON null).
                    if (!types.TryGetValue(field.Key, out known))
                    {
                        types.Add(field.Key, type);
                        table.SelectedJsonSchemas.Add(new JsonSchemaInfo { Name = field.Key, SchemaName = field.Key, SchemaType = JsonCustomSchemaType.Value, ValueType = ValueTypeOf(field.Value) });
                    }
                    else if (known != type && type != null)
                    {
                        // Later values widen the type. A null known type takes the new one, long
                        // and double merge to double, and any other mismatch becomes string. For
                        // example, 3 then 2.5 gives double, and 3 then "x" gives string. Null
                        // values never change a type.
                        types[field.Key] = known == null ? type : (IsNumber(known) && IsNumber(type) ? typeof(double) : typeof(string));
                    }
                }
            }

            foreach (var schema in table.SelectedJsonSchemas)
            {
                // A field whose values were all null is typed as string. Type.Name gives names
                // such as "Int64" or "Double", which GetJsonTables resolves again with the
                // "System." prefix.
                schema.DataType = (types[schema.Name] ?? typeof(string)).Name;
            }

            return table;
        }

        /// <summary>Returns the rows of each table under its chosen fields.</summary>
        public static ObservableCollection<DataTable> GetJsonTables(JsonConnectionDetails details, ObservableCollection<JsonTableInfo> tables)
        {
            var root = GetValidJsonObject(details);
            var result = new ObservableCollection<DataTable>();
            foreach (var info in tables)
            {
                var data = new DataTable(info.TableName) { Locale = CultureInfo.InvariantCulture };
                foreach (var schema in info.SelectedJsonSchemas)
                {
                    // A DataType that does not resolve as "System." plus its name makes a string
                    // column.
                    data.Columns.Add(schema.Name, Type.GetType("System." + schema.DataType) ?? typeof(string));
                }

                // With an empty RecordPath the records are found again from the root; otherwise
                // the stored path is selected and its array's items are the records.
                var records = string.IsNullOrEmpty(info.RecordPath) ? Records(root).Value : Records(root.SelectToken(info.RecordPath)).Value;
                foreach (var record in records)
                {
                    var fields = Flatten(record).ToDictionary(f => f.Key, f => f.Value);
                    var row = data.NewRow();
                    foreach (DataColumn column in data.Columns)
                    {
                        JValue value;
                        // A field the record lacks, or a JSON null, gives DBNull. Other values are
                        // converted to the column's type with the invariant culture, so a long 3
                        // in a Double column becomes 3.0.
                        row[column] = fields.TryGetValue(column.ColumnName, out value) && value.Value != null ? Convert.ChangeType(value.Value, column.DataType, CultureInfo.InvariantCulture) : DBNull.Value;
                    }

                    data.Rows.Add(row);
                }

                result.Add(data);
            }

            return result;
        }

        private static KeyValuePair<string, List<JToken>> Records(JToken root)
        {
            if (root is JArray)
            {
                // Every item of a root array is a record, whether it is an object or not.
                return new KeyValuePair<string, List<JToken>>(root.Path, root.Children().ToList());
            }

            // The first array in document order holding at least one object is chosen. In
            // {"meta":{},"items":[{...}]} that is "items".
            var array = ((root as JContainer)?.Descendants() ?? Enumerable.Empty<JToken>()).OfType<JArray>().FirstOrDefault(a => a.Children().Any(c => c is JObject));
            // With no such array, the root itself is the single record.
            return array != null ? new KeyValuePair<string, List<JToken>>(array.Path, array.Children().ToList()) : new KeyValuePair<string, List<JToken>>(root.Path, new List<JToken> { root });
        }

        private static IEnumerable<KeyValuePair<string, JValue>> Flatten(JToken record)
        {
            if (!(record is JObject))
            {
                // A record that is not an object is one field named "Value"; a nested array
                // becomes its JSON text.
                yield return new KeyValuePair<string, JValue>("Value", record as JValue ?? new JValue(record.ToString()));
                yield break;
            }

            // Values lying inside an array within the record are skipped, so arrays never become
            // columns.
            foreach (var value in ((JObject)record).Descendants().OfType<JValue>().Where(v => !v.Ancestors().TakeWhile(a => a != record).Any(a => a is JArray)))
            {
                // The record's path is cut off the value's path. Record "items[0]" and value
                // "items[0].address.city" give "address.city", and "items[0]['first name']" gives
                // "first name".
                yield return new KeyValuePair<string, JValue>(value.Path.Substring(record.Path.Length).TrimStart('.').Replace("['", string.Empty).Replace("']", string.Empty), value);
            }
        }

        private static Type TypeOf(JValue value)
        {
            switch (value.Type)
            {
                case JTokenType.Integer:
                    return typeof(long);
                case JTokenType.Float:
                    return typeof(double);
                case JTokenType.Boolean:
                    return typeof(bool);
                case JTokenType.Date:
                    return typeof(DateTime);
                case JTokenType.Null:
                case JTokenType.Undefined:
                    // Null means unknown, so the merge in GetJsonSourceTableWithAllSchemaInfos
                    // waits for a non-null value.
                    return null;
                default:
                    return typeof(string);
            }
        }

        private static JsonCustomValueType ValueTypeOf(JValue value)
        {
            switch (value.Type)
            {
                case JTokenType.Integer:
                case JTokenType.Float:
                    return JsonCustomValueType.Number;
                case JTokenType.Boolean:
                    return JsonCustomValueType.Bool;
                case JTokenType.Date:
                    // A date whose time of day is exactly midnight is reported as Date, and any
                    // other as DateTime.
                    return value.Value is DateTime && ((DateTime)value.Value).TimeOfDay == TimeSpan.Zero ? JsonCustomValueType.Date : JsonCustomValueType.DateTime;
                case JTokenType.Bytes:
                    return JsonCustomValueType.Bytes;
                case JTokenType.Guid:
                    return JsonCustomValueType.Guid;
                case JTokenType.Uri:
                    return JsonCustomValueType.URI;
                case JTokenType.Null:
                case JTokenType.Undefined:
                    return JsonCustomValueType.Null;
                default:
                    return JsonCustomValueType.String;
            }
        }

        private static bool IsNumber(Type type)
        {
            return type == typeof(long) || type == typeof(double);
        }

        private static string TableName(JsonConnectionDetails details)
        {
            var path = details.Path ?? string.Empty;
            Uri uri;
            var name = details.IsJsonFile ? System.IO.Path.GetFileNameWithoutExtension(path)
                : Uri.TryCreate(path, UriKind.Absolute, out uri) ? uri.Segments.Last().Trim('/') : path;
            // Dots are removed, so "sales.v2" becomes "salesv2"; an empty name becomes
            // "JsonTable".
            return string.IsNullOrEmpty(name) ? "JsonTable" : name.Replace(".", string.Empty);
        }

        /// <summary>
        /// Brings each table's chosen fields up to date with the JSON as it is now: fields that are
        /// gone are dropped, the others take the type their values now read as.
        /// </summary>
        public static void RefreshJsonSchemaInformation(JsonConnectionDetails details, ObservableCollection<JsonTableInfo> tables)
        {
            // Names are unique here because the inference adds each field only once.
            var current = GetJsonSourceTableWithAllSchemaInfos(details).SelectedJsonSchemas.ToDictionary(s => s.Name);
            foreach (var table in tables)
            {
                // Every table is checked against the one field set inferred from the JSON,
                // whatever its RecordPath. Kept fields are replaced by the freshly inferred
                // entries, and the order of the table's own list is kept.
                table.SelectedJsonSchemas = new ObservableCollection<JsonSchemaInfo>(table.SelectedJsonSchemas.Where(s => current.ContainsKey(s.Name)).Select(s => current[s.Name]));
            }
        }
    }
}
