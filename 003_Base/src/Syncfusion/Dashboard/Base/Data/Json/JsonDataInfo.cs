using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using Syncfusion.Dashboard.Base.Data.Helpers;
using Syncfusion.Dashboard.Json.Base.Schema;

namespace Syncfusion.Dashboard.Base.Data.Json
{
    /// <summary>
    /// The tables a JSON data source reads: their descriptions and their rows.
    /// </summary>
    public class JsonDataInfo
    {
        public JsonDataInfo()
        {
            this.JsonTableInfoCollection = new ObservableCollection<JsonTableInfo>();
            this.ResultantJsonTables = new ObservableCollection<DataTable>();
        }

        public ObservableCollection<JsonTableInfo> JsonTableInfoCollection { get; set; }

        public ObservableCollection<DataTable> ResultantJsonTables { get; set; }

        /// <summary>Returns a table node, with its columns, for each table.</summary>
        public static List<SchemaInfo> GetTableSchemaInfoCollection(IEnumerable<DataTable> tables)
        {
            return tables.Select(table => SchemaNodes.Table(table.TableName, table)).ToList();
        }

        /// <summary>Returns a copy with copies of the table descriptions and the same rows.</summary>
        public JsonDataInfo Clone()
        {
            return new JsonDataInfo
            {
                JsonTableInfoCollection = new ObservableCollection<JsonTableInfo>(this.JsonTableInfoCollection.Select(t => t.Clone())),
                ResultantJsonTables = new ObservableCollection<DataTable>(this.ResultantJsonTables)
            };
        }
    }
}
