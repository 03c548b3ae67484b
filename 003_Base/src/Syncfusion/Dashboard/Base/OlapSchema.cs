using System.Collections.Generic;
using System.Linq;
using Syncfusion.Dashboard.Base.Data;

namespace Syncfusion.Dashboard.Base
{
    /// <summary>
    /// Finds columns among the tables of a data source.
    /// </summary>
    public static class OlapSchema
    {
        /// <summary>Returns the column with the unique name (or, failing that, the caption) among the tables' columns, or null.</summary>
        public static SchemaInfo GetSchemaInfo(string caption, string uniqueColumnName, List<SchemaInfo> tables)
        {
            if (tables == null)
            {
                return null;
            }

            var columns = tables.SelectMany(t => t.SchemaInfoCollection ?? new List<SchemaInfo>()).ToList();
            return columns.FirstOrDefault(c => c.UniqueColumnName == uniqueColumnName) ?? columns.FirstOrDefault(c => c.Caption == caption);
        }
    }
}
