using System.Collections.Generic;
using System.Linq;
using Syncfusion.Dashboard.Base.Data;

namespace DashboardApplication.Serialization
{
    /// <summary>
    /// The class is responsible for 
    /// saving or loading the dashboard structure.
    /// </summary>
    internal partial class DashboardSerializer
    {
        /// <summary>
        /// The tables of a data source's schema tree, gathered by GetSchemaInfoCollection while a
        /// data source is saved.
        /// </summary>
        private List<SchemaInfo> tempSchemaInfoCollection;

        /// <summary>
        /// Walks a schema tree (schema, tables or views folder, table) down to the entries that hold
        /// the columns, and adds each of them once to tempSchemaInfoCollection.
        /// </summary>
        private void GetSchemaInfoCollection(SchemaInfo schemaInfo)
        {
            if (schemaInfo == null)
            {
                return;
            }

            if (schemaInfo.SchemaInfoCollection != null && schemaInfo.SchemaInfoCollection.Any(child => child.SchemaInfoCollection != null && child.SchemaInfoCollection.Count > 0))
            {
                schemaInfo.SchemaInfoCollection.ForEach(this.GetSchemaInfoCollection);
            }
            else if (!this.tempSchemaInfoCollection.Contains(schemaInfo))
            {
                this.tempSchemaInfoCollection.Add(schemaInfo);
            }
        }
    }
}
