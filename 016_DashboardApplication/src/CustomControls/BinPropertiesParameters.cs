using System.Collections.Generic;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Serialization.DataSources;
namespace DashboardApplication.CustomControls
{
    /// <summary>
    /// This object holds BinProperties view parameters including Connection Provider , Connection String, Schema Info, and Filter validation, which will be passed to the BinPropertiesViewModel
    /// </summary>
    public class BinPropertiesParameters
    {
        public ConnectionProviderType ConnectionProviderType { get; set; }

        public string ConnectionString { get; set; }

        /// <summary>
        /// Each entry is a table whose SchemaInfoCollection holds its columns.
        /// </summary>
        public List<SchemaInfo> SchemaInfoConnection { get; set; }

        public List<FilterColumn> InitialFilterList { get; set; }

        public List<TableRelation> TableRelation { get; set; }

        /// <summary>
        /// Callers may leave this unset; the loading code never reads it.
        /// </summary>
        public SchemaInfo SelectedColumn { get; set; }

        public string DataSourceName { get; set; }
    }
}
