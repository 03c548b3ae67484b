using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Serialization.Serialization.DataSources;

namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// A data source of a dashboard: its name and how to connect to it.
    /// </summary>
    public class DataSource
    {
        public DataSource()
        {
            this.Id = Guid.NewGuid();
            this.ConnectionProperties = new ConnectionSettings();
            this.TreeViewSchemaInfo = new List<Table>();
        }

        public Guid Id { get; set; }

        public string Name { get; set; }

        /// <summary>Gets or sets what kind of source this is in the package.</summary>
        public ConnectionType DatabaseType { get; set; }

        public ConnectionSettings ConnectionProperties { get; set; }

        /// <summary>Gets or sets the connection string the data source was first designed with.</summary>
        public string TempConnectionString { get; set; }

        /// <summary>Gets or sets the tables of the source as the designer's tree shows them, with their chosen fields.</summary>
        public List<Table> TreeViewSchemaInfo { get; set; }

        public bool CanWrite { get; set; }

        public List<DashboardParameter> DashboardParameters { get; set; } = new List<DashboardParameter>();

        public string Description { get; set; }

        public List<FilterColumnSettings> InitialFilters { get; set; } = new List<FilterColumnSettings>();

        public bool IsAlreadyChecked { get; set; }

        public bool IsDipMode { get; set; }

        public bool IsEncrypted { get; set; }

        public Engine.PublishSettings PublishSettings { get; set; }

        public Data.ConnectionProviderType TempConnectionType { get; set; }

        public Data.OdbcDbmsType TempOdbcDbmsServerType { get; set; }

        public string Version { get; set; }

        public ObservableCollection<Syncfusion.Dashboard.Json.Base.Schema.JsonTableInfo> JsonTableInfoCollection { get; set; }

        /// <summary>Gets or sets the live source the data source was extracted from.</summary>
        public LiveConnectionSettings LiveConnectionProperties { get; set; }

        /// <summary>Returns a copy of the data source with its own connection settings.</summary>
        public DataSource Clone()
        {
            var copy = (DataSource)this.MemberwiseClone();
            copy.ConnectionProperties = (ConnectionSettings)this.ConnectionProperties?.MemberwiseCopy();
            copy.TreeViewSchemaInfo = this.TreeViewSchemaInfo?.ToList();
            return copy;
        }

        /// <summary>Gets or sets the joins between the tables of the data source.</summary>
        public List<TableRelation> TableRelationshipInformation { get; set; } = new List<TableRelation>();

        /// <summary>Gets or sets the joins with the other data sources widgets blend it with.</summary>
        public List<MultiDataSourceJoinRelation> MultiDataSourceJoinRelations { get; set; } = new List<MultiDataSourceJoinRelation>();

        /// <summary>Gets or sets the filters the data source applies for the signed-in user.</summary>
        public List<UserFilter> UserFilters { get; set; } = new List<UserFilter>();
    }

    /// <summary>
    /// The data sources of a package, in order.
    /// </summary>
    public class DataSourceCollection : List<DataSource>
    {
    }

    /// <summary>
    /// How a data source is reached: provider, connection string and the parameters it was made
    /// from, and the table, query or stored procedure its rows come from.
    /// </summary>
    public class ConnectionSettings
    {
        public ConnectionSettings()
        {
            this.SchemaDetails = new List<SchemaInfo>();
            this.QueryParameters = new ObservableCollection<QueryParameters>();
            this.DashboardParameters = new List<DashboardParameter>();
        }

        public ConnectionProviderType ConnectionType { get; set; }

        public OdbcDbmsType OdbcDbmsServerType { get; set; }

        /// <summary>Gets or sets what the ODBC server of the data source was found to support (its row limit keywords).</summary>
        public Data.OdbcAnsiSql.OdbcServerSupportedKeywords OdbcServerSupportedKeywords { get; set; }

        public string ConnectionString { get; set; }

        /// <summary>Gets or sets whether <see cref="ConnectionString"/> is stored encrypted.</summary>
        public bool IsEncrypted { get; set; }

        /// <summary>Gets or sets what the connection string was made from.</summary>
        public ConnectionParameters ConnectionParameters { get; set; }

        public string TableName { get; set; }

        public bool IsQueryMode { get; set; }

        public string QueryText { get; set; }

        public ConnectionOption ConnectionOption { get; set; }

        public string StoredProcedureName { get; set; }

        public string StoredProcedureCaption { get; set; }

        /// <summary>Gets or sets the parameters of the query or stored procedure.</summary>
        public ObservableCollection<QueryParameters> QueryParameters { get; set; }

        /// <summary>Gets or sets the dashboard parameters the query's parameters may take their values from.</summary>
        public List<DashboardParameter> DashboardParameters { get; set; }

        /// <summary>Gets or sets the tables of the source, each holding its columns.</summary>
        public List<SchemaInfo> SchemaDetails { get; set; }

        /// <summary>Gets or sets whether the rows are read from an extracted copy of the source.</summary>
        public bool IsExtractMode { get; set; }

        public string ExtractedDataFilePath { get; set; }

        public string InternalConnectionString { get; set; }

        public bool IsInternalEncrypted { get; set; }

        public bool IsLoadAllData { get; set; }

        public ConnectOption ConnectOption { get; set; }

        public string CubeName { get; set; }

        internal object MemberwiseCopy()
        {
            return this.MemberwiseClone();
        }

        /// <summary>Gets or sets the reports of the widgets that read the data source, as the package stores them.</summary>
        public List<RelationalReportSettings> RelationalReports { get; set; } = new List<RelationalReportSettings>();
    }

    /// <summary>
    /// A table of a data source as the designer's tree shows it.
    /// </summary>
    public class Table
    {
        public Table()
        {
            this.Fields = new List<FieldInfo>();
        }

        public string Caption { get; set; }

        /// <summary>Gets or sets the table's name in the source.</summary>
        public string Header { get; set; }

        /// <summary>Gets or sets the Oracle schema (owner) the table is in.</summary>
        public string OracleSchemaName { get; set; }

        public List<FieldInfo> Fields { get; set; }

        public Data.ExpressionColumn Expression { get; set; }

        public string ExtractKey { get; set; }

        public bool IsExpression { get; set; }

        public string Key { get; set; }

        public double LocationX { get; set; }

        public double LocationY { get; set; }

        public string Name { get; set; }

        public NodeType NodeType { get; set; }

        public string PrimaryKeyColumn { get; set; }

        public string Sector { get; set; }

        public string TableKey { get; set; }

        public string UniqueColumnName { get; set; }

        public string SchemaName { get; set; }

        /// <summary>Gets or sets the kind of the table in lower case: table, view or storedprocedure (the names of <see cref="TableTypes"/>).</summary>
        public string Type { get; set; }

        /// <summary>Gets or sets what the source told about the table (as <see cref="SchemaInfo.ObjectInfo"/>).</summary>
        public string ObjectInfo { get; set; }

        /// <summary>Gets or sets the columns a cube's table was read with (not saved; their extended properties name a measure's group).</summary>
        [System.Xml.Serialization.XmlIgnore]
        public List<System.Data.DataColumn> Columns { get; set; } = new List<System.Data.DataColumn>();
    }

    /// <summary>
    /// A column of a data source's table as the designer keeps it: its caption, chosen type and
    /// whether it is selected.
    /// </summary>
    public class FieldInfo
    {
        public string ColumnName { get; set; }

        public string Caption { get; set; }

        public string DataType { get; set; }

        public string DefaultDataType { get; set; }

        public bool IsSelected { get; set; }

        public bool IsDataTypeChanged { get; set; }

        public bool IsExpression { get; set; }

        public bool IsFiscalYearStartChanged { get; set; }

        public string FiscalYearStart { get; set; }

        /// <summary>Gets or sets what the designer keeps of the database object the column comes from.</summary>
        public string ObjectInfo { get; set; }

        public Data.FiscalFormat FiscalYearFormat { get; set; }

        /// <summary>Gets or sets the table the column is in.</summary>
        public FieldInfo Parent { get; set; }

        public string ActualDataType { get; set; }

        public Data.AdvancedCustomDateTimeFormat AdvancedDateTimeFormatSettings { get; set; }

        public Data.AxisType AxisType { get; set; }

        public Data.FieldType ColumnType { get; set; }

        public Data.FieldType CustomColumnType { get; set; }

        public string DataSourceName { get; set; }

        public Data.DateTimeFormat DateTimeFormat { get; set; }

        public List<FieldInfo> FieldInfoCollection { get; set; } = new List<FieldInfo>();

        public string FieldName { get; set; }

        public List<string> FilterValues { get; set; } = new List<string>();

        public Data.DataValueFormat Format { get; set; }

        public Data.MeasureFormat FormatProperties { get; set; }

        public bool IsAggregation { get; set; }

        public bool IsCustomDateApplied { get; set; }

        public bool IsCustomSortApplied { get; set; }

        public bool IsForeignKey { get; set; }

        public bool IsInclude { get; set; }

        public bool IsKpiSchema { get; set; }

        public bool IsMeasureFilter { get; set; }

        public bool IsPrimaryKey { get; set; }

        public bool IsRelativeDateFilterApplied { get; set; }

        public bool IsSelectAllForAllowFilter { get; set; }

        public string Key { get; set; }

        public Data.KpiInformation KpiInfo { get; set; }

        public Data.NullValueDisplayMode NullValue { get; set; }

        public string ParentKey { get; set; }

        public string PrimaryKeyColumn { get; set; }

        public List<Filter.RelativeDateInfo> RelativeDateItems { get; set; } = new List<Filter.RelativeDateInfo>();

        public bool Selected { get; set; }

        public Data.SortDirection SortDirection { get; set; }

        public string SummaryType { get; set; }

        public string TableName { get; set; }

        public string TopMeasureName { get; set; }

        public NodeType TreeNodeType { get; set; }

        public string Type { get; set; }

        public string UniqueColumnName { get; set; }

        public FieldInfo WeightColumn { get; set; }

        public string ConditionMeasureName { get; set; }

        public Engine.SummaryType ConditionSummaryType { get; set; }

        public string CustomText { get; set; }

        public string DefaultMeasure { get; set; }

        public bool HasCondition { get; set; }

        public bool IsBin { get; set; }

        public bool IsFilter { get; set; }

        public bool IsSelectFromGroupedData { get; set; }

        public bool IsTop { get; set; }

        public Filter.NumberFilterOption MeasureConditions { get; set; }

        public string MeasureValue { get; set; }

        public bool ShowGrandTotal { get; set; }

        public bool ShowOtherGroup { get; set; }

        public string SortMeasureName { get; set; }

        public string SortingOrder { get; set; }

        public int TopCount { get; set; }

        public Engine.SummaryType TopNSummaryType { get; set; }

        public List<double> Values { get; set; } = new List<double>();

        public bool IsTopNDateFormat { get; set; }

        public Data.DateTimeFormat TopNDateFormat { get; set; }

        public bool IsAllowDbNull { get; set; }

        public string DefaultHierarchyName { get; set; }

        public string DefaultLevelName { get; set; }

        public int LevelDepth { get; set; }

        public Data.DisplayFormat DisplaySeries { get; set; }

        public Data.CustomDate CustomDate { get; set; }

        public ExpressionColumn Expression { get; set; }

        public FilterColumnSettings FilterFieldInfo { get; set; }

        public SortColumnSettings SortFieldInfo { get; set; }

        public DisplayCustomDateTimeFormat FilterInformation { get; set; }

        public bool SchemaFromCustomWidget { get; set; }

        public string FilterExpression { get; set; }

        public Data.Common.BinProperties BinProperties { get; set; }

        /// <summary>
        /// The column as the engines read it, in the data source <paramref name="dataSourceName"/>
        /// unless it names its own: the members both forms hold are copied, the summary is parsed,
        /// the table is the stored parent's and the stored filter becomes the column's filter.
        /// </summary>
        public SchemaInfo ToSchemaInfo(string dataSourceName)
        {
            var schema = Copy(this, new SchemaInfo());
            Engine.SummaryType summaryType;
            if (System.Enum.TryParse(this.SummaryType, out summaryType))
            {
                schema.SummaryType = summaryType;
            }

            schema.DataSourceName = string.IsNullOrEmpty(this.DataSourceName) ? dataSourceName : this.DataSourceName;
            schema.TableName = string.IsNullOrEmpty(this.TableName) && this.Parent != null ? this.Parent.ColumnName : this.TableName;
            schema.WeightColumn = this.WeightColumn?.ToSchemaInfo(dataSourceName);
            if (this.FilterFieldInfo != null)
            {
                schema.FilterInfo = Copy(this.FilterFieldInfo, new Filter.FilterColumn());
                schema.FilterInfo.ColumnInfo = schema;
            }

            return schema;
        }

        /// <summary>Copies the public members that <paramref name="target"/> has under the same name and type.</summary>
        private static T Copy<T>(object source, T target)
        {
            foreach (var property in source.GetType().GetProperties())
            {
                var targetProperty = typeof(T).GetProperty(property.Name);
                if (targetProperty != null && targetProperty.CanWrite && targetProperty.PropertyType == property.PropertyType && property.GetIndexParameters().Length == 0)
                {
                    targetProperty.SetValue(target, property.GetValue(source));
                }
            }

            return target;
        }
    }

    /// <summary>
    /// The kind of source a data source of a package is: the package's data source list, a
    /// relational database, or the server-side kinds a published data source is switched between.
    /// </summary>
    public enum ConnectionType
    {
        DATABASESOURCE,
        Rdb,
        SqlServer,
        Hive,
        Odbc
    }

    /// <summary>
    /// The kind of a node in a data source's schema tree.
    /// </summary>
    public enum NodeType
    {
        None,
        DimensionFolder,
        Tables,
        Views,
        TableColumns,
        Column,
        Table,
        Group,
        TableColumn,
        View,
        Schema,
        StoredProcedure,
        Root,
        Expression,
        Measure,
        ParameterFolder,
        DynamicParameter,
        Cube,
        CustomQueryTable,
        SSASKpi,
        Item,
        Query,
        Category,
        Measures,
        Folder,
        TableCollection,
        TextGroup,
        LeafNode,
        Field,
        ColumnInfo,
        MeasureGroup,
        HierarchyNode,
        Dimension,
        Hierarchy,
        Level,
        Database,
        BinProperty,
        NoNode,
        Datestart,
        FunctionParameterHeader,
        ParameterMereger,
        RelationalTable,
        ParentNode,
        CalcColumn,
        NamedExpression,
        ConnectionGroup,
        AllColumn,
        TableHeader,
        DatabaseNode,
        ActiveTable,
        ItemNode,
        ColumnType,
        Columns,
        Stored_Procedures = StoredProcedure,
        StoreProcedure = StoredProcedure,
        TABLE = Table,
        VIEW = View,
        TABLECOLUMN = TableColumn,
        TABLES = Tables,
        QUERY = Query,
        DataBase = Database
    }

    /// <summary>When a data source connects: as the dashboard loads, or from the designer's data sources.</summary>
    public enum ConnectOption
    {
        OnLoad,
        DictionaryBased
    }

    /// <summary>The live source a published, extracted data source stands for.</summary>
    public class LiveConnectionSettings
    {
        public string LiveConnectionString { get; set; }

        public ConnectionProviderType LiveConnectionType { get; set; }

        public string LiveTableName { get; set; }

        public bool IsPublish { get; set; }
    }
}
