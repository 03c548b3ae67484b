using System.Collections.Generic;
using System.Linq;
using Syncfusion.Dashboard.Base.Data;

namespace Syncfusion.Dashboard.Base.DataExtracter
{
    /// <summary>A node of a data source's schema that stands for tables joined together: its children are those tables.</summary>
    public class RelationSchemaInfo : SchemaInfo
    {
        /// <summary>Points the relation at the tables of the same unique names in the collection (the tables an extract engine now holds).</summary>
        public void Replace(List<SchemaInfo> schemaInfoCollection)
        {
            this.SchemaInfoCollection = (this.SchemaInfoCollection ?? new List<SchemaInfo>())
                .Select(table => (schemaInfoCollection ?? new List<SchemaInfo>()).FirstOrDefault(s => s != this && s.UniqueColumnName == table.UniqueColumnName) ?? table).ToList();
        }
    }
}
