using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Syncfusion.Dashboard.Json.Base.Schema
{
    /// <summary>
    /// A table read from JSON: the array of records at <see cref="RecordPath"/> and the fields
    /// chosen as its columns.
    /// </summary>
    public class JsonTableInfo
    {
        public JsonTableInfo()
        {
            this.SelectedJsonSchemas = new ObservableCollection<JsonSchemaInfo>();
        }

        public string TableName { get; set; }

        /// <summary>Gets or sets the JSON path of the records (empty for a root array).</summary>
        public string RecordPath { get; set; }

        public ObservableCollection<JsonSchemaInfo> SelectedJsonSchemas { get; set; }

        /// <summary>Returns a copy of the table with its own list of chosen fields.</summary>
        public JsonTableInfo Clone()
        {
            var copy = (JsonTableInfo)this.MemberwiseClone();
            copy.SelectedJsonSchemas = new ObservableCollection<JsonSchemaInfo>(this.SelectedJsonSchemas);
            return copy;
        }
    }

    /// <summary>
    /// A field of the records of a JSON table: its path within a record (nested names joined with
    /// dots) and the .NET type its values read as.
    /// </summary>
    public class JsonSchemaInfo
    {
        public string Name { get; set; }

        public string DataType { get; set; }

        public ObservableCollection<Syncfusion.Dashboard.Json.Base.Schema.JsonSchemaInfo> ChildSchemas { get; set; } = new ObservableCollection<Syncfusion.Dashboard.Json.Base.Schema.JsonSchemaInfo>();

        public bool HasChild { get; set; }

        public int InnerArrayCount { get; set; }

        public bool IsAnonymousSchema { get; set; }

        public string SchemaName { get; set; }

        /// <summary>Gets or sets whether the field holds objects, arrays or plain values.</summary>
        public JsonCustomSchemaType SchemaType { get; set; }

        /// <summary>Gets or sets what the items of an array field are.</summary>
        public JsonCustomSchemaType FiniteArraySchemaType { get; set; }

        /// <summary>Gets or sets the kind of the field's plain values.</summary>
        public JsonCustomValueType ValueType { get; set; }
    }

    /// <summary>The shape of a JSON field.</summary>
    public enum JsonCustomSchemaType
    {
        Null,
        Object,
        Array,
        Value
    }

    /// <summary>The kind of a JSON field's plain values.</summary>
    public enum JsonCustomValueType
    {
        Null,
        String,
        Number,
        Bool,
        Date,
        DateTime,
        Bytes,
        Guid,
        URI
    }
}
