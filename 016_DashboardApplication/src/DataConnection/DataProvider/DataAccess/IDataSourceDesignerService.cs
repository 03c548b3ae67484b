namespace DashboardApplication.DataConnection.DataProvider.DataAccess
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Data.Common;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Filter;
    using Syncfusion.Dashboard.Base.Serialization;

    /// <summary>
    /// Runs the data design view's preview query against its connection.
    /// </summary>
    public interface IDataSourceDesignerService
    {
        /// <summary>
        /// Returns the preview rows of the selected tables and the query that produced them.
        /// </summary>
        Tuple<DataTable, string> ExecuteTableQuery(List<SchemaInfo> tempSchemaInfoCollection, List<FilterColumn> filterColumn, ConnectionOption connectionOption, string connectionString, object queryHelper, ObservableCollection<QueryParameters> queryParameters, ConnectionProviderType connectionProviderType, OdbcDbmsType odbcDbmsType, int previewRowsCount, bool isQueryMode, string generatedQueryText, string tempConnectionString, DbConnection dbConnection, List<TableRelation> tableRelation, bool isExtractMode, List<DashboardParameter> DashboardParameters);
    }
}
