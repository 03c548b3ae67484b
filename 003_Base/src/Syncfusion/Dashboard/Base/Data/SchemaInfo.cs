using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Filter;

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
            this.AdvancedDateTimeFormatSettings = new AdvancedDateTimeFormatSettings();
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

        public string FiscalYearFormat { get; set; }

        public KpiInformation KpiInfo { get; set; }

        public FilterColumn FilterInfo { get; set; }

        public FilterColumn GridAllowFilterInfo { get; set; }

        public List<RelativeDateInfo> RelativeDateItems { get; set; }

        public AdvancedDateTimeFormatSettings AdvancedDateTimeFormatSettings { get; set; }

        /// <summary>Gets or sets the table of the data source the column is in.</summary>
        public string TableName { get; set; }

        /// <summary>Gets or sets the column a weighted average is weighted by.</summary>
        public SchemaInfo WeightColumn { get; set; }

        /// <summary>Gets or sets the columns, when this entry describes a table of a data source.</summary>
        public List<SchemaInfo> SchemaInfoCollection { get; set; }

        /// <summary>Gets whether the column is summarised (a measure or a calculated measure).</summary>
        [XmlIgnore]
        public bool IsMeasure
        {
            get { return this.ColumnType == FieldType.Measure || this.ColumnType == FieldType.CalculatedMeasure || this.CustomColumnType == FieldType.Measure; }
        }

        public SchemaInfo Clone()
        {
            var copy = (SchemaInfo)this.MemberwiseClone();
            copy.FormatProperties = this.FormatProperties?.Clone();
            copy.FilterInfo = this.FilterInfo?.Clone() as FilterColumn;
            copy.GridAllowFilterInfo = this.GridAllowFilterInfo?.Clone() as FilterColumn;
            copy.RelativeDateItems = this.RelativeDateItems?.ToList();
            copy.SchemaInfoCollection = this.SchemaInfoCollection?.Select(i => i.Clone()).ToList();
            return copy;
        }
    }

    /// <summary>
    /// The custom display of a date column.
    /// </summary>
    public class AdvancedDateTimeFormatSettings
    {
        public AdvancedDateTimeFormatSettings()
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
    }

    /// <summary>
    /// One side (actual or target) of a KPI column.
    /// </summary>
    public class KpiColumnInfo
    {
        public string Key { get; set; }

        public string UniqueColumName { get; set; }

        public SummaryType SummaryType { get; set; }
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

        public string KpiCalculationType { get; set; }

        public string Indication { get; set; }

        public bool SetBackground { get; set; }

        public double MaximumValue { get; set; }

        public double MinimumValue { get; set; }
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
