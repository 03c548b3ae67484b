using System.Collections.Generic;
using System.Linq;
using Syncfusion.Dashboard.Base.Data;

namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// The filter of a column as a dashboard package stores it.
    /// </summary>
    public class FilterColumnSettings
    {
        public FieldInfo ColumnInfo { get; set; }

        public Filter.DateFilter DateFilterInfo { get; set; }

        public Filter.DimensionFilter DimensionFilterInfo { get; set; }

        public bool HasEmpty { get; set; }

        public bool HasNull { get; set; }

        public bool IsMultipleSequence { get; set; }

        public Filter.MeasureFilters MeasureFilterInfo { get; set; }

        public Filter.RelativeDateFilter RelativeDateFilter { get; set; }

        public OperatorType SelectedOperator { get; set; }

        public string EndSequence { get; set; }

        public List<string> ExceptedValues { get; set; } = new List<string>();

        public bool IsExcept { get; set; }

        public bool IsSelectedItemsSerialized { get; set; }

        public bool IsSequence { get; set; }

        public bool IsTop { get; set; }

        public List<Filter.FilterSequence> MultipleSequence { get; set; } = new List<Filter.FilterSequence>();

        public List<int> SelectedIndexes { get; set; } = new List<int>();

        public string StartSequence { get; set; }

        public int SelectedIndex { get; set; }

        public Filter.TopNFilterProperties TopProperties { get; set; }

        /// <summary>
        /// An initial filter of a data source from the settings that the serializer stored for it,
        /// on the column of the schema that its stored column stands for (else on the stored column).
        /// </summary>
        public static Filter.FilterColumn GetInitialFilter(FilterColumnSettings filterSettings, List<SchemaInfo> schemaInfos)
        {
            Filter.FilterColumn filterColumn = new Filter.FilterColumn()
            {
                SelectedIndex = filterSettings.SelectedIndex,
                ColumnInfo = OlapSchema.GetSchemaInfo(filterSettings.ColumnInfo, schemaInfos) ?? filterSettings.ColumnInfo?.ToSchemaInfo(null),
                RelativeDateFilter = filterSettings.RelativeDateFilter,
                HasNull = filterSettings.HasNull,
                HasEmpty = filterSettings.HasEmpty,
                IsTop = filterSettings.IsTop,
                StartSequence = filterSettings.StartSequence,
                EndSequence = filterSettings.EndSequence,
                IsSequence = filterSettings.IsSequence,
                IsExcept = filterSettings.IsExcept,
                IsMultipleSequence = filterSettings.IsMultipleSequence,
                SelectedOperator = filterSettings.SelectedOperator,
                IsSelectedItemsSerialized = filterSettings.IsSelectedItemsSerialized,
                MeasureFilterInfo = filterSettings.MeasureFilterInfo,
                DimensionFilterInfo = filterSettings.DimensionFilterInfo,
                DateFilterInfo = filterSettings.DateFilterInfo,
                TopProperties = filterSettings.TopProperties
            };
            filterColumn.MultipleSequenceList.AddRange(filterSettings.MultipleSequence);
            filterColumn.ExceptedValues.AddRange(filterSettings.ExceptedValues);
            return filterColumn;
        }
    }

    /// <summary>
    /// The custom sort of a column as a dashboard package stores it.
    /// </summary>
    public class SortColumnSettings
    {
        public FieldInfo ColumnInfo { get; set; }

        public string FieldMeasureName { get; set; }

        public List<string> ReorderedListItems { get; set; } = new List<string>();

        public CustomSortOrder CustomSortOrder { get; set; }

        public int MaxReorderedIndex { get; set; }

        public Engine.SummaryType FieldSummaryType { get; set; }

        public Data.SortDirection SortDirection { get; set; }
    }

    /// <summary>
    /// The texts a filter shows for the values of a date column in a custom format.
    /// </summary>
    public class DisplayCustomDateTimeFormat
    {
        public List<DisplayCustomDateTimeFormat> DisplayValueForCustomDateFormat { get; set; } = new List<DisplayCustomDateTimeFormat>();

        public string Key { get; set; }

        public string Value { get; set; }
    }

    /// <summary>
    /// A column's custom sort: by another column or measure, or in an order the user chose.
    /// </summary>
    public class CustomSorting
    {
        public Data.SchemaInfo ColumnInfo { get; set; }

        public string FieldMeasureName { get; set; }

        public List<string> ReorderedListItems { get; set; } = new List<string>();

        public CustomSortOrder CustomSortOrder { get; set; }

        public int MaxReorderedIndex { get; set; }

        public Engine.SummaryType FieldSummaryType { get; set; }

        public Data.SortDirection CustomSortDirection { get; set; }
    }

    /// <summary>
    /// How a column's values are ordered in a custom sort: as the user arranged them, or by a rule.
    /// </summary>
    public enum CustomSortOrder
    {
        Manual,
        Custom
    }

    /// <summary>
    /// A column of a filter's target data source, as the filter action window lists it, with the
    /// columns under it; a <see cref="FilterShell"/> keeps the chosen one.
    /// </summary>
    public class ColumnAliasPair : FilterShellColumn
    {
        public List<ColumnAliasPair> Children { get; set; }
    }

    /// <summary>
    /// The color a chart series is drawn with.
    /// </summary>
    public class SeriesColor : System.ComponentModel.INotifyPropertyChanged
    {
        private string name;

        private string displayName;

        private string customColor;

        private bool isEdited;

        /// <summary>Tells the chart that a series color has changed.</summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public string Name
        {
            get { return this.name; }
            set { this.name = value; this.OnPropertyChanged(nameof(Name)); }
        }

        public string DisplayName
        {
            get { return this.displayName; }
            set { this.displayName = value; this.OnPropertyChanged(nameof(DisplayName)); }
        }

        public string CustomColor
        {
            get { return this.customColor; }
            set { this.customColor = value; this.OnPropertyChanged(nameof(CustomColor)); }
        }

        public bool IsEdited
        {
            get { return this.isEdited; }
            set { this.isEdited = value; this.OnPropertyChanged(nameof(IsEdited)); }
        }

        private void OnPropertyChanged(string name)
        {
            this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(name));
        }
    }

    /// <summary>
    /// A field of a data source as a widget lists it.
    /// </summary>
    public class DataFields
    {
        public string DisplayName { get; set; }

        public int Max { get; set; }

        public char Min { get; set; }

        public char Name { get; set; }

        public Data.FieldType ValueType { get; set; }

        /// <summary>Gets or sets whether the widget works without a column in this field.</summary>
        public bool Optional { get; set; }
    }

    /// <summary>The range a chart axis shows: its bounds and interval.</summary>
    public class AxisRange
    {
        public string MinValue { get; set; }

        public string MaxValue { get; set; }

        public string Interval { get; set; }
    }

    /// <summary>The font of a part of a widget (labels, axes, data labels).</summary>
    public class WidgetFontSettings
    {
        public string FontSize { get; set; }
    }

    /// <summary>A trend line drawn over a chart series.</summary>
    public class TrendLine : System.ComponentModel.INotifyPropertyChanged
    {
        private string name;

        private string customName;

        private string uniqueName;

        private string lineColor;

        private string lineType;

        private string lineStyle;

        private int order;

        private bool lineVisible;

        /// <summary>Tells the chart that the trend line has changed.</summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public string Name
        {
            get { return this.name; }
            set { this.name = value; this.OnPropertyChanged(nameof(Name)); }
        }

        public string CustomName
        {
            get { return this.customName; }
            set { this.customName = value; this.OnPropertyChanged(nameof(CustomName)); }
        }

        public string UniqueName
        {
            get { return this.uniqueName; }
            set { this.uniqueName = value; this.OnPropertyChanged(nameof(UniqueName)); }
        }

        public string LineColor
        {
            get { return this.lineColor; }
            set { this.lineColor = value; this.OnPropertyChanged(nameof(LineColor)); }
        }

        public string LineType
        {
            get { return this.lineType; }
            set { this.lineType = value; this.OnPropertyChanged(nameof(LineType)); }
        }

        public string LineStyle
        {
            get { return this.lineStyle; }
            set { this.lineStyle = value; this.OnPropertyChanged(nameof(LineStyle)); }
        }

        public int Order
        {
            get { return this.order; }
            set { this.order = value; this.OnPropertyChanged(nameof(Order)); }
        }

        public bool LineVisible
        {
            get { return this.lineVisible; }
            set { this.lineVisible = value; this.OnPropertyChanged(nameof(LineVisible)); }
        }

        private void OnPropertyChanged(string name)
        {
            this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(name));
        }
    }

    /// <summary>
    /// The report of a widget as a data source of the package stores it: its columns in their
    /// package form (<see cref="FieldInfo"/>).
    /// </summary>
    public class RelationalReportSettings
    {
        public List<FieldInfo> Calculations { get; set; } = new List<FieldInfo>();

        public List<FieldInfo> ColumnElements { get; set; } = new List<FieldInfo>();

        public bool EnableTreeViewFilter { get; set; }

        public List<FieldInfo> FilterElements { get; set; } = new List<FieldInfo>();

        public bool IsRawData { get; set; }

        public List<FieldInfo> KpiElements { get; set; } = new List<FieldInfo>();

        public List<string> Listeners { get; set; } = new List<string>();

        /// <summary>Gets or sets the measure filters of the widget, one per measure caption.</summary>
        public List<Filter.RangeSettings> MeasureFilterForControl { get; set; } = new List<Filter.RangeSettings>();

        public int ReportColumnCount { get; set; }

        public string ReportName { get; set; }

        public List<FieldInfo> RowElements { get; set; } = new List<FieldInfo>();

        public List<FieldInfo> TopNFilterElements { get; set; } = new List<FieldInfo>();

        public List<FieldInfo> SummaryElements { get; set; } = new List<FieldInfo>();

        public bool IsBlendingWidget { get; set; }

        /// <summary>Gets or sets the data fields of a custom widget with the columns placed in each.</summary>
        public List<CustomElements> CustomWidgetElements { get; set; } = new List<CustomElements>();

        /// <summary>
        /// The report as the designer loads it from a package: <see cref="ToRelationalReport"/>,
        /// its data source named by the data source it is loaded into.
        /// </summary>
        public static implicit operator Base.Report.RelationalReport(RelationalReportSettings settings)
        {
            return settings?.ToRelationalReport(null);
        }

        /// <summary>
        /// The report as the engines query it: each stored column made a <see cref="SchemaInfo"/>
        /// of the data source <paramref name="dataSourceName"/>.
        /// </summary>
        public Base.Report.RelationalReport ToRelationalReport(string dataSourceName)
        {
            System.Func<List<FieldInfo>, List<SchemaInfo>> columns = fields => (fields ?? new List<FieldInfo>()).Select(f => f.ToSchemaInfo(dataSourceName)).ToList();
            var report = new Base.Report.RelationalReport
            {
                ReportName = this.ReportName,
                DataSourceName = dataSourceName,
                ColumnElements = columns(this.ColumnElements),
                RowElements = columns(this.RowElements),
                Calculations = columns(this.Calculations),
                KpiElements = new System.Collections.ObjectModel.ObservableCollection<SchemaInfo>(columns(this.KpiElements)),
                FilterElements = columns(this.FilterElements),
                SummaryElements = columns(this.SummaryElements),
                TopNFilterElements = columns(this.TopNFilterElements),
                EnableTreeViewFilter = this.EnableTreeViewFilter,
                IsRawData = this.IsRawData,
                IsBlendingWidget = this.IsBlendingWidget,
                ReportColumnCount = this.ReportColumnCount
            };
            report.CustomWidgetElements = (this.CustomWidgetElements ?? new List<CustomElements>()).Select(e => (SchemaInfo)new CustomWidgetElements { ColumnName = e.ElementName, UniqueColumnName = e.ElementName, ElementName = e.ElementName, CustomElements = columns(e.CustomElement) }).ToList();
            report.Listeners.AddRange(this.Listeners ?? new List<string>());
            report.MeasureFilterForControl.AddRange(this.MeasureFilterForControl ?? new List<Filter.RangeSettings>());
            return report;
        }
    }

    /// <summary>
    /// A widget of a dashboard's filter panel as the designer holds it: a dashboard item (its
    /// name, kind, master filter settings…) with the data source and report of its column.
    /// </summary>
    public class FilterItemSerializer : DashboardItem
    {
        public string DatasourceName { get; set; }

        public Base.Report.RelationalReport RelationalReport { get; set; }

        public int VisibleItemCount { get; set; }
    }

    /// <summary>
    /// A value a widget's header or card text shows in place of a placeholder (such as
    /// {{:UpdatedTime}}): which column or measure, summarised and formatted how.
    /// </summary>
    public class ParameterColumnItem
    {
        public string ColumnName { get; set; }

        public Data.FieldType ColumnType { get; set; }

        public Data.DateTimeFormat DateFormat { get; set; }

        public string MatchText { get; set; }

        public Engine.SummaryType MeasureSummaryType { get; set; }

        public ParameterColumnItem Clone()
        {
            return (ParameterColumnItem)this.MemberwiseClone();
        }
    }

    /// <summary>
    /// The placeholders a widget's header text holds, with the values they stand for.
    /// </summary>
    public class ParameterColumn
    {
        public List<ParameterColumnItem> Columns { get; set; } = new List<ParameterColumnItem>();

        public string DataSource { get; set; }

        public string UniqueDataSourceName { get; set; }

        /// <summary>Returns a copy of the placeholders with their own list of values.</summary>
        public ParameterColumn Clone()
        {
            var copy = (ParameterColumn)this.MemberwiseClone();
            copy.Columns = this.Columns?.Select(c => c.Clone()).ToList();
            return copy;
        }
    }

    /// <summary>
    /// A custom widget's definition, as its package (.sycw) describes it.
    /// </summary>
    public class CustomWidgetProperties
    {
        public string Category { get; set; }

        public List<DataFields> DataFields { get; set; } = new List<DataFields>();

        public string Description { get; set; }

        public string DisplayName { get; set; }

        public string EditedCategoryName { get; set; }

        public string EditedDisplayName { get; set; }

        public System.Guid Guid { get; set; }

        public bool IsChecked { get; set; }

        public bool IsEditMode { get; set; }

        public string ProgramDataCustomWidgets { get; set; }

        public string SrcFile { get; set; }

        public string WidgetName { get; set; }

        /// <summary>Gets or sets whether the widget offers the master filter options, and their defaults.</summary>
        public CustomWidgetFilterSettings FilterSettings { get; set; }

        /// <summary>Gets or sets how the widget links to URLs.</summary>
        public CustomWidgetLinkSettings LinkSettings { get; set; }

        /// <summary>Gets or sets the groups of properties the widget exposes to the designer.</summary>
        public List<Functionalities> Functionalities { get; set; }
    }

    /// <summary>A group of the properties a custom widget exposes.</summary>
    public class Functionalities
    {
        public List<Property> Properties { get; set; } = new List<Property>();
    }

    /// <summary>
    /// A property a custom widget's definition declares: the control the designer edits it with
    /// (checkbox, textbox, combobox, updown…), its default value and the limits or choices of that control.
    /// </summary>
    public class Property
    {
        public string Name { get; set; }

        public string ControlType { get; set; }

        public object DefaultValue { get; set; }

        public string WaterMark { get; set; }

        public bool EnableMultiSelection { get; set; }

        public List<string> ListItems { get; set; } = new List<string>();

        public double Min { get; set; }

        public double Max { get; set; }

        public int DecimalCount { get; set; }
    }

    /// <summary>The master filter options a custom widget offers.</summary>
    public class CustomWidgetFilterSettings
    {
        public CustomWidgetFilterOption MasterFilter { get; set; } = new CustomWidgetFilterOption();

        public CustomWidgetFilterOption IgnoreMasterFilter { get; set; } = new CustomWidgetFilterOption();
    }

    /// <summary>One filter option of a custom widget: whether the designer shows it and its default.</summary>
    public class CustomWidgetFilterOption
    {
        public bool Visible { get; set; }

        public bool DefaultValue { get; set; }
    }

    /// <summary>The URL linking a custom widget offers.</summary>
    public class CustomWidgetLinkSettings
    {
        public bool EnableTabularUrlLinking { get; set; }
    }

    /// <summary>
    /// A property a custom widget exposes to the designer.
    /// </summary>
    public class CustomProperty
    {
        public string PropertyName { get; set; }

        public object PropertyValue { get; set; }

        public CustomProperty Clone()
        {
            return (CustomProperty)this.MemberwiseClone();
        }
    }

    /// <summary>
    /// A data field of a custom widget and the columns placed in it, as the package stores them.
    /// </summary>
    public class CustomElements
    {
        public List<FieldInfo> CustomElement { get; set; } = new List<FieldInfo>();

        public string ElementName { get; set; }
    }

    /// <summary>
    /// A data field of a custom widget (its <see cref="Data.SchemaInfo.ElementName"/>) and the
    /// columns placed in it (its <see cref="Data.SchemaInfo.CustomElements"/>): an entry of a
    /// report's custom widget elements.
    /// </summary>
    public class CustomWidgetElements : Data.SchemaInfo
    {
        public CustomWidgetElements()
        {
            this.CustomElements = new List<Data.SchemaInfo>();
        }
    }
}
