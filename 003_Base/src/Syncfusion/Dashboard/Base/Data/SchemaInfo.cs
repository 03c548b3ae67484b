using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Serialization;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Serialization;

namespace Syncfusion.Dashboard.Base.Data
{
    /// <summary>
    /// One column of a widget's report: which data source column it reads, its role, how it is
    /// summarised, sorted, formatted and filtered.
    /// </summary>
    public class SchemaInfo
    {
        public SchemaInfo()
        {
            this.FormatProperties = new MeasureFormat();
            this.RelativeDateItems = new List<RelativeDateInfo>();
            this.AdvancedDateTimeFormatSettings = new AdvancedCustomDateTimeFormat();
            this.SchemaInfoCollection = new List<SchemaInfo>();
            this.Expression = new ExpressionColumn();
            // A field is summed unless it is told otherwise (SummaryType numbers None first).
            this.SummaryType = SummaryType.Sum;
        }

        /// <summary>Gets or sets the key that ties a KPI column to its source column.</summary>
        public string Key { get; set; }

        /// <summary>Gets or sets the name the column is queried and returned under.</summary>
        public string UniqueColumnName { get; set; }

        /// <summary>Gets or sets the column name in the data source (the expression for calculated columns).</summary>
        public string ColumnName { get; set; }

        public string Caption { get; set; }

        public string DataType { get; set; }

        public string ActualDataType { get; set; }

        public string DataSourceName { get; set; }

        public string TopMeasureName { get; set; }

        /// <summary>Gets or sets the summary a pivot calculation is computed with.</summary>
        [XmlIgnore]
        public SummaryBase Summary { get; set; }

        /// <summary>Gets or sets whether a filter on the column keeps (rather than drops) its values.</summary>
        public bool IsInclude { get; set; }

        public bool IsSelectAllForAllowFilter { get; set; }

        /// <summary>Gets or sets the columns a custom axis item is made of.</summary>
        public List<SchemaInfo> CustomElements { get; set; }

        public FieldType ColumnType { get; set; }

        public FieldType CustomColumnType { get; set; }

        public AxisType AxisType { get; set; }

        public SortDirection SortDirection { get; set; }

        public SummaryType SummaryType { get; set; }

        public DateTimeFormat DateTimeFormat { get; set; }

        public DataValueFormat Format { get; set; }

        public MeasureFormat FormatProperties { get; set; }

        public NullValueDisplayMode NullValue { get; set; }

        public bool IsAggregation { get; set; }

        public bool IsExpression { get; set; }

        public bool IsKpiSchema { get; set; }

        public bool IsMeasureFilter { get; set; }

        public bool IsCustomDateApplied { get; set; }

        public bool IsCustomSortApplied { get; set; }

        public bool IsRelativeDateFilterApplied { get; set; }

        public bool IsFiscalYearStartChanged { get; set; }

        public string FiscalYearStart { get; set; }

        /// <summary>Gets or sets what the designer keeps of the database object the column comes from.</summary>
        public string ObjectInfo { get; set; }

        public FiscalFormat FiscalYearFormat { get; set; }

        public KpiInformation KpiInfo { get; set; }

        public FilterColumn FilterInfo { get; set; }

        public FilterColumn GridAllowFilterInfo { get; set; }

        public List<RelativeDateInfo> RelativeDateItems { get; set; }

        public AdvancedCustomDateTimeFormat AdvancedDateTimeFormatSettings { get; set; }

        /// <summary>Gets or sets the table of the data source the column is in.</summary>
        public string TableName { get; set; }

        /// <summary>Gets or sets the column a weighted average is weighted by.</summary>
        public SchemaInfo WeightColumn { get; set; }

        /// <summary>Gets or sets the columns, when this entry describes a table of a data source.</summary>
        public List<SchemaInfo> SchemaInfoCollection { get; set; }

        /// <summary>Gets or sets the node above this one in a data source's schema tree (schema, tables/views folder, table).</summary>
        [XmlIgnore]
        public SchemaInfo Parent { get; set; }

        public string ParentKey { get; set; }

        /// <summary>Gets or sets the kind of node this entry is in a data source's schema tree.</summary>
        public Serialization.NodeType TreeNodeType { get; set; }

        public bool IsSelected { get; set; }

        public bool IsDataTypeChanged { get; set; }

        /// <summary>Gets or sets the data type the source reports, before the user changes it.</summary>
        public string DefaultDataType { get; set; }

        /// <summary>
        /// Adds to <paramref name="parent"/> (a Tables or Views folder) a node for each table of
        /// <paramref name="table"/> (rows of TABLE_SCHEMA and TABLE_NAME, or of table names only)
        /// that lies in the parent's schema. Tables named in <paramref name="selectedTables"/> are selected.
        /// </summary>
        public static void GenerateTableInfo(DataTable table, SchemaInfo parent, Serialization.NodeType nodeType, ConnectionProviderType connectionType, OdbcDbmsType odbcDbmsType, List<SchemaInfo> selectedTables)
        {
            var schemaColumn = ColumnOf(table, -1, "TABLE_SCHEMA", "TABLE_SCHEM", "OWNER", "database");
            var nameColumn = ColumnOf(table, table.Columns.Count - 1, "TABLE_NAME", "tab_name", "tableName", "name");
            var schema = parent.Parent?.ColumnName;
            parent.SchemaInfoCollection = parent.SchemaInfoCollection ?? new List<SchemaInfo>();
            foreach (DataRow row in table.Rows)
            {
                if (schemaColumn != null && !string.IsNullOrEmpty(schema) && !string.Equals(Convert.ToString(row[schemaColumn]), schema, StringComparison.Ordinal))
                {
                    continue;
                }

                var name = Convert.ToString(row[nameColumn]);
                parent.SchemaInfoCollection.Add(new SchemaInfo
                {
                    ColumnName = name,
                    Caption = name,
                    UniqueColumnName = name,
                    TableName = name,
                    Key = string.IsNullOrEmpty(schema) ? name : schema + "." + name,
                    ParentKey = parent.Key,
                    Parent = parent,
                    TreeNodeType = nodeType,
                    IsSelected = selectedTables != null && selectedTables.Any(t => t.ColumnName == name),
                    SchemaInfoCollection = new List<SchemaInfo>()
                });
            }
        }

        /// <summary>
        /// Adds to <paramref name="parent"/> a node for each table of <paramref name="table"/>, as
        /// <see cref="GenerateTableInfo"/> does; when <paramref name="keepUniqueColumnName"/> is set
        /// each node takes <paramref name="uniqueColumnName"/> as its unique name, so that a table
        /// read under its name on another server stands for the data source's table of that name.
        /// </summary>
        public static void GenerateTableInfos(DataTable table, SchemaInfo parent, Serialization.NodeType nodeType, ConnectionProviderType connectionType, OdbcDbmsType odbcDbmsType, List<SchemaInfo> selectedTables, bool keepUniqueColumnName, string uniqueColumnName)
        {
            var first = parent.SchemaInfoCollection?.Count ?? 0;
            GenerateTableInfo(table, parent, nodeType, connectionType, odbcDbmsType, selectedTables);
            if (keepUniqueColumnName && !string.IsNullOrEmpty(uniqueColumnName))
            {
                parent.SchemaInfoCollection.Skip(first).ToList().ForEach(node => node.UniqueColumnName = uniqueColumnName);
            }
        }

        /// <summary>
        /// Adds to <paramref name="parent"/> (a Stored Procedures folder) a node for each stored
        /// procedure of <paramref name="table"/> (rows of ROUTINE_SCHEMA and ROUTINE_NAME) that lies
        /// in the parent's schema.
        /// </summary>
        public static void GenerateStoredProcedureInfo(DataTable table, SchemaInfo parent, Serialization.NodeType nodeType, ConnectionProviderType connectionType, OdbcDbmsType odbcDbmsType)
        {
            var procedures = new DataTable { Locale = System.Globalization.CultureInfo.InvariantCulture };
            procedures.Columns.Add("TABLE_SCHEMA");
            procedures.Columns.Add("TABLE_NAME");
            foreach (DataRow row in table.Rows)
            {
                procedures.Rows.Add(row[ColumnOf(table, 0, "ROUTINE_SCHEMA", "SPECIFIC_SCHEMA")], row[ColumnOf(table, table.Columns.Count - 1, "ROUTINE_NAME", "SPECIFIC_NAME")]);
            }

            GenerateTableInfo(procedures, parent, nodeType, connectionType, odbcDbmsType, null);
        }

        /// <summary>
        /// Adds to <paramref name="parent"/> (a table) a node for each of its columns in
        /// <paramref name="table"/> (rows of COLUMN_NAME and DATA_TYPE, with TABLE_NAME when the rows
        /// hold the columns of several tables, and TABLE_SCHEMA when of several schemas). The data type is the .NET type the source type reads as.
        /// </summary>
        public static void GenerateTableColumnInfo(DataTable table, SchemaInfo parent, Serialization.NodeType nodeType, ConnectionProviderType connectionType, OdbcDbmsType odbcDbmsType, List<SchemaInfo> selectedTables)
        {
            var tableColumn = ColumnOf(table, -1, "TABLE_NAME");
            var schemaColumn = ColumnOf(table, -1, "TABLE_SCHEMA", "OWNER");
            var schema = parent.Parent?.Parent?.ColumnName;
            var nameColumn = ColumnOf(table, 0, "COLUMN_NAME", "col_name", "ColumnName");
            var typeColumn = ColumnOf(table, 1, "DATA_TYPE", "data_type", "TYPE_NAME", "DataType");
            parent.SchemaInfoCollection = parent.SchemaInfoCollection ?? new List<SchemaInfo>();
            foreach (DataRow row in table.Rows)
            {
                if ((tableColumn != null && !string.Equals(Convert.ToString(row[tableColumn]), parent.ColumnName, StringComparison.Ordinal))
                    || (schemaColumn != null && !string.IsNullOrEmpty(schema) && !string.Equals(Convert.ToString(row[schemaColumn]), schema, StringComparison.Ordinal)))
                {
                    continue;
                }

                var name = Convert.ToString(row[nameColumn]);
                var type = typeColumn == null ? typeof(string).Name : ManagedType.GetManagedType(Convert.ToString(row[typeColumn])).Name;
                parent.SchemaInfoCollection.Add(new SchemaInfo
                {
                    ColumnName = name,
                    Caption = name,
                    UniqueColumnName = (parent.UniqueColumnName ?? parent.ColumnName) + "_" + name,
                    TableName = parent.ColumnName,
                    DataType = type,
                    DefaultDataType = type,
                    Key = RelationalEngine.GetKey(connectionType, odbcDbmsType, parent.ColumnName, name, null),
                    ParentKey = parent.Key,
                    Parent = parent,
                    TreeNodeType = Serialization.NodeType.Column,
                    IsSelected = parent.IsSelected
                });
            }
        }

        /// <summary>Gets the name of the entry (a schema's, table's or column's name).</summary>
        public override string ToString()
        {
            return this.ColumnName;
        }

        private static DataColumn ColumnOf(DataTable table, int fallback, params string[] names)
        {
            foreach (var name in names)
            {
                if (table.Columns.Contains(name))
                {
                    return table.Columns[name];
                }
            }

            return fallback >= 0 && fallback < table.Columns.Count ? table.Columns[fallback] : null;
        }

        /// <summary>Gets whether the column is summarised (a measure, a calculated measure, a calculated column that summarises rows itself, or a grid's KPI column: the delta of its actual and target summaries).</summary>
        [XmlIgnore]
        public bool IsMeasure
        {
            get { return this.ColumnType == FieldType.Measure || this.ColumnType == FieldType.CalculatedMeasure || this.CustomColumnType == FieldType.Measure || (this.IsExpression && this.IsAggregation) || (this.IsKpiSchema && this.KpiInfo != null); }
        }

        public SchemaInfo Clone()
        {
            var copy = (SchemaInfo)this.MemberwiseClone();
            copy.FormatProperties = this.FormatProperties?.Clone();
            copy.FilterInfo = this.FilterInfo?.Clone() as FilterColumn;
            copy.GridAllowFilterInfo = this.GridAllowFilterInfo?.Clone() as FilterColumn;
            copy.Expression = this.Expression?.Clone() as ExpressionColumn;
            copy.RelativeDateItems = this.RelativeDateItems?.ToList();
            copy.SchemaInfoCollection = this.SchemaInfoCollection?.Select(i => i.Clone()).ToList();
            return copy;
        }

        public string ColumnDetails { get; set; }

        public string ConditionMeasureName { get; set; }

        public Engine.SummaryType ConditionSummaryType { get; set; }

        public string ConnectionString { get; set; }

        public string CustomText { get; set; }

        public Serialization.DashboardParameter DashboardParameters { get; set; }

        public string DefaultMeasure { get; set; }

        public string Dimension { get; set; }

        public string DisplayName { get; set; }

        public string ElementName { get; set; }

        /// <summary>
        /// Tells whether this role of a custom widget keeps <paramref name="column"/> of the given
        /// custom type as a field of its own: the column is one of the role's fields and stands in
        /// it under a unique column name made for the role (not its actual column name), so it is
        /// not the same field as one another role takes.
        /// </summary>
        public bool CheckForUniqueColumnName(SchemaInfo column, FieldType customColumnType)
        {
            return column != null && this.CustomElements != null && this.CustomElements.Contains(column)
                && column.CustomColumnType == customColumnType
                && !string.Equals(column.UniqueColumnName, column.ActualColumnName, StringComparison.Ordinal);
        }

        public bool Expand { get; set; }

        /// <summary>Gets or sets the kind of a table node (table, view or storedprocedure), as its saved table says.</summary>
        public string Type { get; set; }

        /// <summary>
        /// Gets or sets the indent the designer's table tree gives the node (a WPF Thickness, held
        /// as an object so that the core loads where WPF is not).
        /// </summary>
        [XmlIgnore]
        [Newtonsoft.Json.JsonIgnore]
        public object Margin { get; set; }

        /// <summary>Gets or sets the icon the designer's table tree shows for the node.</summary>
        [XmlIgnore]
        [Newtonsoft.Json.JsonIgnore]
        public Uri Source { get; set; }

        public string FilterExpression { get; set; }

        public List<string> FilterValues { get; set; } = new List<string>();

        public string Folders { get; set; }

        public bool HasCondition { get; set; }

        public string Header { get; set; }

        public string HierarchyUniqueName { get; set; }

        public bool IsBin { get; set; }

        public bool IsContinous { get; set; }

        public bool IsEnabled { get; set; }

        public bool IsExpanded { get; set; }

        public bool IsFilter { get; set; }

        public bool IsForeignKey { get; set; }

        public bool IsPartiallyGenerated { get; set; }

        public bool IsPrimaryKey { get; set; }

        public bool IsRemovedFromSource { get; set; }

        public bool IsSelectFromGroupedData { get; set; }

        public bool IsTop { get; set; }

        public Filter.NumberFilterOption MeasureConditions { get; set; }

        public string MeasureValue { get; set; }

        public string PareantFolders { get; set; }

        public bool SchemaFromCustomWidget { get; set; }

        public bool ShowGrandTotal { get; set; }

        public bool ShowOtherGroup { get; set; }

        public string SortMeasureName { get; set; }

        public string SortingOrder { get; set; }

        public int TopCount { get; set; }

        public Engine.SummaryType TopNSummaryType { get; set; }

        public List<double> Values { get; set; } = new List<double>();

        public string PrimaryKeyColumn { get; set; }

        public bool IsTopNDateFormat { get; set; }

        public DateTimeFormat TopNDateFormat { get; set; }

        public bool IsAllowDbNull { get; set; }

        public string DefaultHierarchyName { get; set; }

        public string DefaultLevelName { get; set; }

        public int LevelDepth { get; set; }

        public DisplayFormat DisplaySeries { get; set; }

        public CustomDate CustomDate { get; set; }

        public string WysiwgFunction { get; set; }

        public string ActualColumnName { get; set; }

        public string ExtractKey { get; set; }

        public string ParentCalcFieldFormattedExpression { get; set; }

        public ExpressionColumn Expression { get; set; }

        public Serialization.CustomSorting SortingInfo { get; set; }

        /// <summary>Returns a copy of the entry that shares its lists and children.</summary>
        public SchemaInfo ShallowCopy()
        {
            return (SchemaInfo)this.MemberwiseClone();
        }

        /// <summary>Makes the columns of <paramref name="table"/> (a query's result) the children of this entry, typed as they read.</summary>
        public void SetColumns(DataTable table)
        {
            this.SchemaInfoCollection = table.Columns.Cast<DataColumn>().Select(column => new SchemaInfo
            {
                ColumnName = column.ColumnName,
                Caption = column.ColumnName,
                UniqueColumnName = column.ColumnName,
                TableName = this.ColumnName,
                Key = "\"" + this.ColumnName + "\".\"" + column.ColumnName + "\"",
                ParentKey = this.Key,
                DataType = ManagedType.GetManagedType(column.DataType.Name).Name,
                DefaultDataType = ManagedType.GetManagedType(column.DataType.Name).Name,
                Parent = this,
                TreeNodeType = Serialization.NodeType.Column,
                IsSelected = true
            }).ToList();
        }

        /// <summary>Gets or sets the bins of a binned column.</summary>
        public Common.BinProperties BinProperties { get; set; }
    }

    /// <summary>
    /// Which of a column's values a widget shows: all of them, the top N, by measure, or by row and column.
    /// </summary>
    public enum DisplayFormat
    {
        All,
        TopN,
        Measure,
        RowAndColumn,
        Custom,

        /// <summary>The column's values, as a Top N filter leaves them when the measure it ranked by is removed.</summary>
        values
    }

    /// <summary>
    /// A custom date format the user wrote for a date column.
    /// </summary>
    public class CustomDate
    {
        public string CustomDateFormat { get; set; }

        /// <summary>Gets or sets the sample of the chosen custom format the window shows.</summary>
        public string SelectedCustomTypeDisplayTextInfo { get; set; }
    }

    /// <summary>
    /// The custom display of a date column.
    /// </summary>
    public class AdvancedCustomDateTimeFormat
    {
        public AdvancedCustomDateTimeFormat()
        {
            this.DisplayFormat = new CustomDateTimeDisplayFormat();
        }

        public CustomDateTimeDisplayMode ModeType { get; set; }

        public CustomDateTimeDisplayFormat DisplayFormat { get; set; }
    }

    /// <summary>
    /// The chosen long date and long date-time display formats.
    /// </summary>
    public class CustomDateTimeDisplayFormat
    {
        public DateCustomDisplayFormat DateDisplayFormats { get; set; }

        public DateTimeCustomDisplayFormat DateTimeDisplayFormats { get; set; }

        /// <summary>Gets or sets a .NET date format written by the user.</summary>
        public string CustomizeDisplayFormat { get; set; }

        public YearCustomDisplayFormat YearDisplayFormats { get; set; }

        public MonthCustomDisplayFormat MonthDisplayFormats { get; set; }

        public HourCustomDisplayFormat HourDisplayFormats { get; set; }

        public DayOfWeekCustomDisplayFormat DayOfWeekDisplayFormats { get; set; }

        public DateHourCustomDisplayFormat DateHourDisplayFormats { get; set; }

        public MonthYearCustomDisplayFormat MonthYearDisplayFormats { get; set; }
    }

    /// <summary>
    /// One side (actual or target) of a KPI column.
    /// </summary>
    public class KpiColumnInfo
    {
        public string Key { get; set; }

        public string UniqueColumName { get; set; }

        public SummaryType SummaryType { get; set; }

        public bool IsExpression { get; set; }
    }

    /// <summary>
    /// A KPI (delta) column computed from an actual and a target column.
    /// </summary>
    public class KpiInformation
    {
        public KpiInformation()
        {
        }

        public KpiInformation(KpiColumnInfo actualColumn, KpiColumnInfo targetColumn)
        {
            this.ActualColumn = actualColumn;
            this.TargetColumn = targetColumn;
        }

        public KpiColumnInfo ActualColumn { get; set; }

        public KpiColumnInfo TargetColumn { get; set; }

        public DeltaColumnType ColumnType { get; set; }

        /// <summary>Gets or sets the name of the KPI's column in the widget's rows.</summary>
        public string MappingName { get; set; }

        /// <summary>Gets or sets what the KPI column shows of the actual and target values.</summary>
        public Serialization.DeltaCalculationType KpiCalculationType { get; set; }

        /// <summary>Gets or sets whether a greater or a lower value is good.</summary>
        public Serialization.RangeIndicator Indication { get; set; }

        public bool SetBackground { get; set; }

        public double MaximumValue { get; set; }

        public double MinimumValue { get; set; }

        public string DisplayExpression { get; set; }

        public string DisplayName { get; set; }
    }

    /// <summary>
    /// Thrown when the server cannot produce a widget's data.
    /// </summary>
    [System.Serializable]
    public class ServerException : System.Exception
    {
        public ServerException()
        {
        }

        public ServerException(string message) : base(message)
        {
        }
    }
}
