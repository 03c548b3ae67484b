using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Syncfusion.Dashboard.Base.Filter;

namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// A widget as the dashboard file holds it.
    /// </summary>
    public class Report
    {
        public Report()
        {
            this.RelationalReport = new RelationalReportSettings();
        }

        public DashboardItem DashboardItem { get; set; }

        /// <summary>Gets or sets the widget's report, its columns in their package form.</summary>
        public RelationalReportSettings RelationalReport { get; set; }
    }

    /// <summary>
    /// A filter that a widget's selection passes on: the column it filters and its values.
    /// </summary>
    public class SelectedFilterValue
    {
        public string Name { get; set; }

        public string ReportName { get; set; }

        public string UniqueColumnName { get; set; }

        public bool IsStdDateTime { get; set; }

        public int PointIndex { get; set; }

        public int SeriesIndex { get; set; }

        public DimensionFilter DimensionFilterInfo { get; set; }

        public MeasureFilters MeasureFilterInfo { get; set; }

        public DateFilter DateFilterInfo { get; set; }

        public SelectedFilterValue Clone()
        {
            var copy = (SelectedFilterValue)this.MemberwiseClone();
            copy.DimensionFilterInfo = this.DimensionFilterInfo?.Clone() as DimensionFilter;
            copy.MeasureFilterInfo = this.MeasureFilterInfo?.Clone() as MeasureFilters;
            copy.DateFilterInfo = this.DateFilterInfo?.Clone() as DateFilter;
            return copy;
        }

        public string Value { get; set; }
    }

    /// <summary>What a link of a widget opens.</summary>
    public enum LinkType
    {
        Dashboard,
        Report,
        Url,
        ReportPath,
        DashboardLink,
        UrlLink,
        Tab,
        URL = Url
    }

    /// <summary>Where a grid's link is taken from.</summary>
    public enum UrlLinkType
    {
        Column,
        ColumnLink,
        CellUrl,
        ViewUrl,
        Default,
        BasedOnColumn,
        GridUrl
    }

    /// <summary>
    /// The links of a widget: the dashboard or report it opens, the grid column URLs and the
    /// widgets it filters.
    /// </summary>
    public class DashboardLink
    {
        public DashboardLink()
        {
            this.ColumnUrlDetailsList = new List<GridColumnUrlDetails>();
            this.MasterWidgetCollection = new List<MasterWidgetDetail>();
        }

        public LinkType LinkType { get; set; }

        public bool IsReportLinked { get; set; }

        public bool HasErrors { get; set; }

        public string ReportDisplayName { get; set; }

        public string ReportUniqueName { get; set; }

        public string ReportUrlPath { get; set; }

        public UrlLinkType GridUrlType { get; set; }

        public List<GridColumnUrlDetails> ColumnUrlDetailsList { get; set; }

        public List<MasterWidgetDetail> MasterWidgetCollection { get; set; }

        public List<string> PassingParameters { get; set; } = new List<string>();
    }

    /// <summary>The URL a grid column links to.</summary>
    public class GridColumnUrlDetails
    {
        public string UniqueColumnName { get; set; }

        public string CaptionName { get; set; }

        public string UrlLink { get; set; }

        public bool HasErrors { get; set; }

        public string ColumnName { get; set; }

        /// <summary>Returns a copy of the GridColumnUrlDetails.</summary>
        public GridColumnUrlDetails Clone()
        {
            return (GridColumnUrlDetails)this.MemberwiseClone();
        }
    }

    /// <summary>A widget filtered by a master widget, and the columns that bind them.</summary>
    public class MasterWidgetDetail
    {
        public MasterWidgetDetail()
        {
            this.BindingDetails = new List<BindingDetail>();
        }

        public string TargetControlName { get; set; }

        public List<BindingDetail> BindingDetails { get; set; }

        /// <summary>Returns a copy of the MasterWidgetDetail.</summary>
        public MasterWidgetDetail Clone()
        {
            return (MasterWidgetDetail)this.MemberwiseClone();
        }
    }

    /// <summary>A column of the master widget bound to a column of the target widget.</summary>
    public class BindingDetail
    {
        public Source SourceDetail { get; set; }

        public Target TargetDetail { get; set; }
    }

    /// <summary>The column of the master widget a binding takes its value from.</summary>
    public class Source : ColumnDetails
    {
    }

    /// <summary>The column of the linked widget a binding sets.</summary>
    public class Target : ColumnDetails
    {
    }

    /// <summary>A column named in a setting: its unique name, caption, role and the widget it is in.</summary>
    public class ColumnDetails
    {
        public string UniqueColumnName { get; set; }

        public string Caption { get; set; }

        public string ColumnType { get; set; }

        public string ControlName { get; set; }

        public string Alias { get; set; }
    }

    /// <summary>The filter actions a master widget applies.</summary>
    public class MasterSlaveFilterAction
    {
        public MasterSlaveFilterAction()
        {
            this.FilterActions = new List<FilterAction>();
        }

        public string MasterControlName { get; set; }

        public List<FilterAction> FilterActions { get; set; }
    }

    /// <summary>The filters one action applies.</summary>
    public class FilterAction
    {
        public FilterAction()
        {
            this.FilterCases = new List<FilterShell>();
            this.Slaves = new List<string>();
        }

        /// <summary>Gets or sets the names of the widgets the action filters.</summary>
        public List<string> Slaves { get; set; }

        public List<FilterShell> FilterCases { get; set; }

        /// <summary>Gets or sets the name the action is listed under.</summary>
        public string FilterActionName { get; set; }

        /// <summary>Gets or sets whether the user edited the cases, so a change of scheme asks before rebuilding them.</summary>
        public bool IsFilterCasesCustomized { get; set; }

        /// <summary>Gets or sets whether the user chose the filtered widgets.</summary>
        public bool IsSlavesCustomized { get; set; }

        /// <summary>Gets or sets which of the master's rows the cases are made from.</summary>
        public FilterActionScheme FilterScheme { get; set; }
    }

    /// <summary>The legend text a chart shows for a series.</summary>
    public class CustomLegend : System.ComponentModel.INotifyPropertyChanged
    {
        private string name;

        private string displayName;

        private string customName;

        private bool? isEdited;

        /// <summary>Tells the chart that a legend text has changed.</summary>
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

        public string CustomName
        {
            get { return this.customName; }
            set { this.customName = value; this.OnPropertyChanged(nameof(CustomName)); }
        }

        public bool? IsEdited
        {
            get { return this.isEdited; }
            set { this.isEdited = value; this.OnPropertyChanged(nameof(IsEdited)); }
        }

        private void OnPropertyChanged(string name)
        {
            this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(name));
        }

        /// <summary>Returns a copy of the CustomLegend.</summary>
        public CustomLegend Clone()
        {
            return (CustomLegend)this.MemberwiseClone();
        }
    }

    /// <summary>The display name given to a column in a widget.</summary>
    public class ColumnDisplayName
    {
        public string UniqueColumnName { get; set; }

        public string DisplayName { get; set; }

        public bool IsEdited { get; set; }

        public string Caption { get; set; }

        /// <summary>Gets or sets the name the column has in its data source.</summary>
        public string Alias { get; set; }

        /// <summary>Gets or sets the key of the pivot grid field the column is.</summary>
        public string ColumnKey { get; set; }

        /// <summary>Returns a copy of the ColumnDisplayName.</summary>
        public ColumnDisplayName Clone()
        {
            return (ColumnDisplayName)this.MemberwiseClone();
        }
    }

    /// <summary>A column and the header it is shown under.</summary>
    public class HeaderAliasPair
    {
        public string UniqueColumnName { get; set; }

        public string HeaderAlias { get; set; }

        public string Alias { get; set; }

        public string ColumnType { get; set; }

        /// <summary>Returns a copy of the HeaderAliasPair.</summary>
        public HeaderAliasPair Clone()
        {
            return (HeaderAliasPair)this.MemberwiseClone();
        }
    }

    /// <summary>The title of a widget.</summary>
    public class LabelSettings
    {
        /// <summary>Gets or sets how the widget's title and subtitle are aligned.</summary>
        public LabelHorizontalAlignment LabelAlignment { get; set; }

        public string Description { get; set; }

        public double ContentPaddingBottom { get; set; }

        public double ContentPaddingLeft { get; set; }

        public double ContentPaddingRight { get; set; }

        public double ContentPaddingTop { get; set; }

        public double ControlPaddingBottom { get; set; }

        public double ControlPaddingLeft { get; set; }

        public double ControlPaddingRight { get; set; }

        public double ControlPaddingTop { get; set; }

        public double CornerRadius { get; set; }

        public bool EnableComment { get; set; }

        public bool EnableCsvExport { get; set; }

        /// <summary>Gets or sets whether the widget offers this (a package of an earlier version that has no value offers it).</summary>
        public bool? EnableExcelExport { get; set; }

        public bool EnableImageExport { get; set; }

        /// <summary>Gets or sets whether the widget offers this (a package of an earlier version that has no value offers it).</summary>
        public bool? EnablePdfExport { get; set; }

        public double HeaderHeight { get; set; }

        public string HeaderLabelBackground { get; set; }

        public string HeaderLabelForeground { get; set; }

        public string HeaderText { get; set; }

        public bool IsBold { get; set; }

        public bool IsItalic { get; set; }

        public bool ShowBorder { get; set; }

        public bool ShowDescription { get; set; }

        public bool ShowDrillThroughIcon { get; set; }

        public bool ShowHeader { get; set; }

        public bool ShowLinkIcon { get; set; }

        public bool ShowMaximize { get; set; }

        public string SubTitle { get; set; }

        /// <summary>Gets or sets whether the widget offers this (a package of an earlier version that has no value offers it).</summary>
        public bool? ViewData { get; set; }
    }

    /// <summary>A data-bound parameter in a label's text.</summary>
    public class LabelParameterInfo
    {
        public string DataSource { get; set; }

        public string ParameterText { get; set; }
    }

    /// <summary>
    /// The label parameters of a dashboard: one per placeholder ("{{:column}}") that a title or
    /// label names, with the data source it reads.
    /// </summary>
    public class LabelParameterCollection : List<LabelParameterInfo>
    {
        /// <summary>Adds the placeholders that the designer found in its widgets' titles, data source by data source.</summary>
        public void AddRange(IEnumerable<ParameterColumn> parameterColumns)
        {
            foreach (var parameterColumn in parameterColumns ?? Enumerable.Empty<ParameterColumn>())
            {
                foreach (var column in parameterColumn.Columns ?? new List<ParameterColumnItem>())
                {
                    this.Add(new LabelParameterInfo { DataSource = parameterColumn.DataSource, ParameterText = column.MatchText });
                }
            }
        }
    }

    /// <summary>The members of a pivot row field that are expanded.</summary>
    public class ExpandedNodeInfo
    {
        public ExpandedNodeInfo()
        {
            this.Values = new List<string>();
        }

        public string Column { get; set; }

        public List<string> Values { get; set; }
    }

    /// <summary>The selection an initial filter holds.</summary>
    public class ItemSelection
    {
        public ItemSelection()
        {
            this.SelectedItems = new List<string>();
        }

        public List<string> SelectedItems { get; set; }

        public string ColumnName { get; set; }

        public string FilterType { get; set; }

        public bool IsStdDateTime { get; set; }

        public int PointIndex { get; set; }

        public int SeriesIndex { get; set; }

        /// <summary>Gets or sets the name of the selected item (a series, a shape, a grid row's key).</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the index of the selected row of a grid.</summary>
        public int RowIndex { get; set; }
    }

    /// <summary>How a conditional format colours a cell.</summary>
    public enum ConditionalFormatType
    {
        Default,
        ColorSaturation,
        ColorBar,
        Image
    }

    /// <summary>Which colouring a conditional format uses.</summary>
    public enum ColorType
    {
        None,
        SolidColor,
        GradientColor,
        NoGradations,
        GradedColor
    }

    /// <summary>
    /// The conditional formatting of one grid column: rules, a data bar or a KPI template.
    /// </summary>
    public class ConditionalFormatSettings
    {
        public ColumnDetails MappingColumnDetails { get; set; }

        public ConditionalFormat ConditionalFormats { get; set; }

        public BarColumnSettings GridBar { get; set; }

        public ColumnTemplateSettings GridTemplateColumn { get; set; }

        /// <summary>Gets or sets the column whose values set the saturation of the column's cells.</summary>
        public ColumnDetails ColorSaturationColumn { get; set; }

        /// <summary>Returns a copy of the ConditionalFormatSettings.</summary>
        public ConditionalFormatSettings Clone()
        {
            return (ConditionalFormatSettings)this.MemberwiseClone();
        }
    }

    /// <summary>The rules of a conditional format.</summary>
    public class ConditionalFormat
    {
        public ConditionalFormat()
        {
            this.ColumnConditionalFormats = new ObservableCollection<ColumnConditionalFormat>();
        }

        public ObservableCollection<ColumnConditionalFormat> ColumnConditionalFormats { get; set; }

        /// <summary>Returns a copy of the ConditionalFormat.</summary>
        public ConditionalFormat Clone()
        {
            return (ConditionalFormat)this.MemberwiseClone();
        }
    }

    /// <summary>One conditional format rule and the formatting it applies.</summary>
    public class ColumnConditionalFormat
    {
        public string Name { get; set; }

        public string ColumnName { get; set; }

        public ColumnDetails TargetMeasureColumnDetails { get; set; }

        public ConditionalFormatType FormatType { get; set; }

        public ConditionalSummaryType SummaryType { get; set; }

        public ColorType ColorStyle { get; set; }

        public double Value { get; set; }

        public double EndValue { get; set; }

        public string Text { get; set; }

        public bool IsCaseSensitive { get; set; }

        public string BackgroundColor { get; set; }

        public string TextColor { get; set; }

        public string MappingColor { get; set; }

        public string GradLightColor { get; set; }

        public string GradDarkColor { get; set; }

        public bool IsBold { get; set; }

        public bool IsItalic { get; set; }

        public bool IsUnderline { get; set; }

        public bool IsStrikethrough { get; set; }

        public string DisplayExpression { get; set; }

        public double MaximumValue { get; set; }

        public double MinimumValue { get; set; }

        /// <summary>Returns a copy of the ColumnConditionalFormat.</summary>
        public ColumnConditionalFormat Clone()
        {
            return (ColumnConditionalFormat)this.MemberwiseClone();
        }
    }

    /// <summary>The data bar a grid column draws.</summary>
    public class BarColumnSettings
    {
        public ColumnDetails BarColumnDetails { get; set; }

        public double MaximumValue { get; set; }

        public double MinimumValue { get; set; }
    }

    /// <summary>A KPI template column of a grid: actual against target.</summary>
    public class ColumnTemplateSettings
    {
        public ColumnDetails ActualColumnDetails { get; set; }

        public ColumnDetails TargetColumnDetails { get; set; }

        /// <summary>Gets or sets what the KPI template column shows of the actual and target values.</summary>
        public DeltaCalculationType DeltaExpression { get; set; }

        public bool SetBackground { get; set; }

        public Data.MeasureFormat FormatProperties { get; set; }

        public bool IsMeasureFilter { get; set; }

        public MeasureFilters MeasureFilterInfo { get; set; }
    }

    /// <summary>The settings of one dashboard in a package.</summary>
    public class Settings
    {
        public Settings()
        {
            this.ParameterColumns = new LabelParameterCollection();
        }

        public string DashboardName { get; set; }

        public LabelParameterCollection ParameterColumns { get; set; }

        public double BackgroundImageOpacity { get; set; }

        public string DesignerBackground { get; set; }

        public System.Guid Id { get; set; }

        public List<MasterSlaveFilterAction> MasterSlaveFilterActions { get; set; } = new List<MasterSlaveFilterAction>();

        /// <summary>Gets or sets the dashboard's title and description, with the parameters they name.</summary>
        public DashboardItemHeaderSettings TitleProperties { get; set; } = new DashboardItemHeaderSettings();

        /// <summary>Gets or sets the exports and the global filter setting of the dashboard.</summary>
        public Syncfusion.Dashboard.Serialization.Serialization.Dashboard.DashboardSettingProperties DashboardProperties { get; set; } = new Syncfusion.Dashboard.Serialization.Serialization.Dashboard.DashboardSettingProperties();

        /// <summary>Gets or sets the automatic refresh of the dashboard (packages of older versions).</summary>
        public AutoRefreshSetting RefreshSetting { get; set; }

        /// <summary>Gets or sets what the package's items were last published with.</summary>
        public PublishProperties PublishProperties { get; set; } = new PublishProperties();
    }

    /// <summary>The title of a dashboard: its text, its description, the parameters they name and whether viewers may comment.</summary>
    public class DashboardItemHeaderSettings
    {
        public string Title { get; set; }

        public string Description { get; set; }

        public bool EnableComment { get; set; } = true;

        public List<ParameterColumn> LabelParameters { get; set; } = new List<ParameterColumn>();
    }

    /// <summary>The stops of a gauge scale's ranges: the low range ends at NeutralStart, the high one begins at NeutralEnd.</summary>
    public class RangeStopsSettings
    {
        public double Minimum { get; set; }

        public double NeutralStart { get; set; }

        public double NeutralEnd { get; set; }

        public double Maximum { get; set; }
    }

    /// <summary>A frame a gauge can be drawn in: the name shown in the designer and the name the page knows it by.</summary>
    public class FrameType
    {
        public string DisplayName { get; set; }

        public string CustomName { get; set; }
    }

    /// <summary>The properties of a gauge that every gauge shares.</summary>
    public class CommonGaugeProperties
    {
        public CommonGaugeProperties()
        {
            this.RangeStops = new RangeStopsSettings();
            this.PercentageRangeStops = new RangeStopsSettings();
        }

        public string ReportName { get; set; }

        public string GaugeType { get; set; }

        public string ValueDirection { get; set; }

        public RangeStopsSettings RangeStops { get; set; }

        public RangeStopsSettings PercentageRangeStops { get; set; }
    }

    /// <summary>The values one gauge shows.</summary>
    public class CommonGaugeValue
    {
        public string Title { get; set; }

        public double ActualValue { get; set; }

        public double TargetValue { get; set; }

        public bool HasTarget { get; set; }

        public double Value { get; set; }

        public double RangeStartValue { get; set; }

        public double RangeEndValue { get; set; }
    }

}
