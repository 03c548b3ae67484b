using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Linq;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Serialization.Serialization.DataSources;

namespace Syncfusion.Dashboard.Base.Data
{
    /// <summary>
    /// What one <see cref="ServerDataProvider.GetTable"/> query asks of a data source: the columns
    /// to return (<see cref="SchemaInfoCollection"/>, summarised by their summary types), the
    /// tables of the source and their joins, the filters, the query or temporary table rows come
    /// from, the parameters of the query, and the rows wanted.
    /// </summary>
    public class ServerDataProviderParameters
    {
        public ServerDataProviderParameters()
        {
            this.SchemaInfoCollection = new List<SchemaInfo>();
            this.OriginalSchemaInfoCollection = new List<SchemaInfo>();
            this.TableRelations = new List<TableRelation>();
            this.InitialFilterList = new List<FilterColumn>();
            this.ViewerFilterList = new List<FilterColumn>();
            this.QueryParameters = new ObservableCollection<QueryParameters>();
            this.DashboardParameters = new List<DashboardParameter>();
            this.UserFilterList = new List<UserFilter>();
        }

        /// <summary>Gets or sets the columns the query returns, each under its unique name.</summary>
        public List<SchemaInfo> SchemaInfoCollection { get; set; }

        /// <summary>Gets or sets the tables of the data source, each with its columns.</summary>
        public List<SchemaInfo> OriginalSchemaInfoCollection { get; set; }

        /// <summary>Gets or sets the joins between the tables of the data source.</summary>
        public List<TableRelation> TableRelations { get; set; }

        /// <summary>Gets or sets the filters of the data source.</summary>
        public List<FilterColumn> InitialFilterList { get; set; }

        /// <summary>Gets or sets the filters the dashboard's viewer applies on top of the data source's.</summary>
        public List<FilterColumn> ViewerFilterList { get; set; }

        /// <summary>Gets or sets the parameters of the source's query or stored procedure.</summary>
        public ObservableCollection<QueryParameters> QueryParameters { get; set; }

        /// <summary>Gets or sets the dashboard parameters the query's parameters take their values from.</summary>
        public List<DashboardParameter> DashboardParameters { get; set; }

        /// <summary>Gets or sets the user filters of the data source.</summary>
        public List<UserFilter> UserFilterList { get; set; }

        /// <summary>Gets or sets the filter parameters of the dashboard's address.</summary>
        public string FilterParameters { get; set; }

        /// <summary>Gets or sets the connection string the query runs on (the provider's own when empty).</summary>
        public string ConnectionString { get; set; }

        public ConnectionOption ConnectionOption { get; set; }

        /// <summary>Gets or sets how the source is connected; the same setting as <see cref="ConnectionOption"/>.</summary>
        public ConnectionOption Connection
        {
            get { return this.ConnectionOption; }
            set { this.ConnectionOption = value; }
        }

        /// <summary>Gets or sets the open connection the temporary table of a stored procedure lives on.</summary>
        public DbConnection DatabaseConnection { get; set; }

        /// <summary>Gets or sets the temporary table a stored procedure's rows were put in.</summary>
        public string TemporaryTableName { get; set; }

        /// <summary>Gets or sets whether rows come from <see cref="QueryText"/> rather than from the tables.</summary>
        public bool IsQueryMode { get; set; }

        public string QueryText { get; set; }

        /// <summary>Gets or sets whether the query lists a column's values for a filter pop-up.</summary>
        public bool IsSelectQueryForServerModeFilterPopup { get; set; }

        /// <summary>Gets or sets whether the query lists the values of a dynamic dashboard parameter.</summary>
        public bool IsDynamicParameter { get; set; }

        /// <summary>Gets or sets the column a dynamic parameter shows.</summary>
        public SchemaInfo DisplayMember { get; set; }

        /// <summary>Gets or sets the column a dynamic parameter takes its value from.</summary>
        public SchemaInfo ValueMember { get; set; }

        /// <summary>Gets or sets whether the rows are returned as they stand, nothing grouped or summarised.</summary>
        public bool IsRawDataFetching { get; set; }

        /// <summary>Gets or sets the first row returned (counted from 1); 0 returns every row.</summary>
        public int StartRowNumber { get; set; }

        /// <summary>Gets or sets the last row returned.</summary>
        public int EndRowNumber { get; set; }

        /// <summary>Gets or sets the paging of a date column's values (none when null).</summary>
        public object DatePagingInfo { get; set; }

        /// <summary>Gets or sets whether the query blends the data sources of <see cref="RelationalEngines"/>.</summary>
        public bool IsBlending { get; set; }

        /// <summary>Gets or sets the engines of the data sources a blended query joins, the first one the root.</summary>
        public List<RelationalEngine> RelationalEngines { get; set; }

        /// <summary>Gets or sets, for each blended data source after the first, the joins that tie it to those before it.</summary>
        public Dictionary<string, List<MultiDataSourceJoinRelation>> MultipleDataRelationships { get; set; }

        /// <summary>
        /// Returns a copy whose lists are its own, so that a caller can change the columns of the
        /// copy while the parameters it came from stay as they are.
        /// </summary>
        public ServerDataProviderParameters Clone()
        {
            var copy = (ServerDataProviderParameters)this.MemberwiseClone();
            copy.SchemaInfoCollection = this.SchemaInfoCollection.ToList();
            copy.OriginalSchemaInfoCollection = this.OriginalSchemaInfoCollection.ToList();
            copy.TableRelations = this.TableRelations.ToList();
            copy.InitialFilterList = this.InitialFilterList.ToList();
            copy.ViewerFilterList = this.ViewerFilterList.ToList();
            copy.QueryParameters = new ObservableCollection<QueryParameters>(this.QueryParameters);
            copy.DashboardParameters = this.DashboardParameters.ToList();
            copy.UserFilterList = this.UserFilterList.ToList();
            copy.RelationalEngines = this.RelationalEngines?.ToList();
            return copy;
        }
    }
}
