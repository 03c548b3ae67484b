using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using Syncfusion.Dashboard.Base.Serialization.Widgets;
using Syncfusion.Dashboard.Base.Serialization.Widgets.ComboBox;
using Syncfusion.Dashboard.Base.Serialization.Widgets.DatePicker;
using Syncfusion.Dashboard.Base.Serialization.Widgets.ListBox;
using Syncfusion.Dashboard.Base.Serialization.Widgets.RangeControl;

namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// The kind of a widget.
    /// </summary>
    public enum ItemType
    {
        Chart,
        CartesianChart,
        StackedChart,
        stackedColumnChart,
        waterfallChart,
        PolarChart,
        Pie,
        Funnel,
        Grid,
        PivotGrid,
        KPI,
        Gauge,
        Map,
        Label,
        Image,
        DateCustom,
        CheckBoxDDL,
        ComboBox,
        ListBox,
        RangeSlider,
        RangeNavigator,
        TreeMapControl,
        FilterComboBox,
        CheckBox,
        DatePicker,
        File,
        ComboBoxWidget,
        DashboardEjFilterComboBox,
        DashboardMultiSelectionFilterButton,
        BubbleMap,
        ChoroplethMap,
        ProportionChart,
        TreeMap,
        Card,
        CustomWidget,
        FilterDatePicker,
        DashboardSingleSelectionFilterButton,
        CheckBoxWidget,
        DatePickerWidget,
        Report,
        DataSource,
        Widget,
        DashboardEjDatePicker,
        FilterCheckBox,
        FilterListBox,
        NonEJ2DChart,
        GridControl,
        EJGauge,
        FilterLabel,
        DateControl,
        ImageItem,
        LabelTextBlock,
        Custom,
        ListBoxWidget,
        RangeNavigatorFilter,
        DashboardEjRangeSlider,
        DataControlCheckBox,
        SingleView,
        EJ2DChart,
        ComparisonChart
    }

    /// <summary>
    /// A widget placed on a dashboard: where it sits, the report and data source it shows, the
    /// filters it holds and passes on, and its links.
    /// </summary>
    [XmlInclude(typeof(ChartItem))]
    [XmlInclude(typeof(ProportionChartItem))]
    [XmlInclude(typeof(ComparisonChartItem))]
    [XmlInclude(typeof(GridItem))]
    [XmlInclude(typeof(PivotGridItem))]
    [XmlInclude(typeof(CardItem))]
    [XmlInclude(typeof(GaugeItem))]
    [XmlInclude(typeof(BubbleMapItem))]
    [XmlInclude(typeof(ChoroplethMapItem))]
    [XmlInclude(typeof(TreeMapItem))]
    [XmlInclude(typeof(LabelItem))]
    [XmlInclude(typeof(ImageItem))]
    [XmlInclude(typeof(DatePickerItem))]
    [XmlInclude(typeof(RangeSliderItem))]
    [XmlInclude(typeof(RangeNavigatorItem))]
    [XmlInclude(typeof(ListBoxItem))]
    [XmlInclude(typeof(CheckBoxItem))]
    [XmlInclude(typeof(ComboBoxItem))]
    [XmlInclude(typeof(FilterPanelCheckBox))]
    [XmlInclude(typeof(FilterPanelComboBox))]
    [XmlInclude(typeof(FilterPanelDatePicker))]
    [XmlInclude(typeof(FilterPanelListbox))]
    [XmlInclude(typeof(FilterPanelSlider))]
    [XmlInclude(typeof(CustomWidgetItem))]
    public abstract class DashboardItem
    {
        protected DashboardItem()
        {
            this.Id = Guid.NewGuid();
            this.SelectedFilterValues = new List<SelectedFilterValue>();
            this.ActionSettings = new List<ActionSetting>();
            this.DashboardLinks = new DashboardLink();
        }

        public Guid Id { get; set; }

        public string Name { get; set; }

        public string DisplayName { get; set; }

        public string ReportName { get; set; }

        public string DataSource { get; set; }

        public string Version { get; set; }

        public ItemType WidgetType { get; set; }

        public int Row { get; set; }

        public int Column { get; set; }

        public int RowSpan { get; set; }

        public int ColumnSpan { get; set; }

        /// <summary>Gets or sets where a bookmarked widget stood on the canvas (null outside bookmarks).</summary>
        public DashboardItemSettings Position { get; set; }

        public bool Responsive { get; set; }

        public LabelSettings Label { get; set; }

        public bool IsMasterFilter { get; set; }

        public bool IsLinked { get; set; }

        public bool IsCrossDataSourceFilter { get; set; }

        public bool SelectFirstItemByDefault { get; set; }

        /// <summary>Gets or sets the indices, comma separated, of the items selected at start.</summary>
        public string DefaultSelectedIndices { get; set; }

        public DashboardLink DashboardLinks { get; set; }

        public List<ActionSetting> ActionSettings { get; set; }

        /// <summary>Gets or sets the filters the widget's selection passes to other widgets.</summary>
        public List<SelectedFilterValue> SelectedFilterValues { get; set; }

        /// <summary>Gets or sets the widget's own id.</summary>
        public Guid WidgetGuid { get; set; }

        /// <summary>Gets or sets the name of a custom widget's kind; with the widget's id it names its folder.</summary>
        public string WidgetName { get; set; }

        /// <summary>Gets or sets the name that tells the widget apart among the reports of every dashboard.</summary>
        public string UniqueReportName { get; set; }

        public string UniqueDataSourceName { get; set; }

        /// <summary>Gets or sets the data sources the widget reads (more than one when it blends them).</summary>
        public List<string> UniqueDataSourceNames { get; set; } = new List<string>();

        /// <summary>Gets or sets whether master widgets' selections leave this widget unfiltered.</summary>
        public bool IgnoreMasterFilter { get; set; }

        /// <summary>Gets or sets whether the widget has the columns it needs to show data.</summary>
        public bool IsControlConfigured { get; set; }

        /// <summary>Gets or sets whether the widget is kept in the package but not placed on the canvas.</summary>
        public bool IsNotInCanvas { get; set; }

        public bool IsSharedWidget { get; set; }

        public bool EnableTreeViewFilter { get; set; }
    }

    /// <summary>
    /// A widget of a dashboard's filter panel.
    /// </summary>
    public abstract class FilterItem : DashboardItem
    {
        public int VisibleItemCount { get; set; }

        /// <summary>Gets or sets the filter's report, its columns in their package form.</summary>
        public RelationalReportSettings RelationalReport { get; set; }

        public bool IsInFilterPanel { get; set; }

        public bool IsInGlobalFilterPanel { get; set; }

        public string DatasourceName { get; set; }
    }

    /// <summary>
    /// Settings every widget's properties share: the values the user selected in it.
    /// </summary>
    public class ItemSettings
    {
        public ItemSettings()
        {
            this.SelectedValues = new List<string>();
        }

        public List<string> SelectedValues { get; set; }
    }

    /// <summary>A chart widget.</summary>
    public class ChartItem : DashboardItem
    {
        public ChartItem()
        {
            this.WidgetType = ItemType.Chart;
            this.Properties = new ChartItemSettings();
        }

        public ChartItemSettings Properties { get; set; }
    }

    /// <summary>A pie, doughnut or funnel chart widget.</summary>
    public class ProportionChartItem : ChartItem
    {
    }

    /// <summary>A chart widget comparing measures.</summary>
    public class ComparisonChartItem : ChartItem
    {
    }

    /// <summary>The properties of a chart widget.</summary>
    public class ChartItemSettings : ItemSettings
    {
        public ChartItemSettings()
        {
            this.CustomLegends = new List<CustomLegend>();
            this.SeriesCustomLegends = new List<CustomLegend>();
            this.CustomComparisonTypes = new List<CustomChartType>();
            this.PlotAxisColumn = new List<string>();
            this.PlotAxisTypes = new List<string>();
            this.PrimaryAxisFormatProperties = new Data.MeasureFormat();
            this.SecondaryAxisFormatProperties = new Data.MeasureFormat();
            this.ShowLegends = this.ShowHeader = this.ShowPrimaryXAxis = this.ShowPrimaryYAxis = true;
        }

        public string ChartType { get; set; }

        public string ChartDataLabel { get; set; }

        public string SortType { get; set; }

        public HeaderAliasPair SortedMeasure { get; set; }

        public bool ShowHeader { get; set; }

        public bool ShowLegends { get; set; }

        public bool IsCustomLegend { get; set; }

        public bool IsGroupCustomLegend { get; set; }

        public List<CustomLegend> CustomLegends { get; set; }

        public List<CustomLegend> SeriesCustomLegends { get; set; }

        public List<CustomChartType> CustomComparisonTypes { get; set; }

        public bool AllowDrilldown { get; set; }

        public bool IsBasicChartType { get; set; }

        public bool IsAdornmentCustomText { get; set; }

        public string AdornmentCustomText { get; set; }

        public string XCustomText { get; set; }

        public string YCustomText { get; set; }

        public string SecondaryYAxisCustomText { get; set; }

        public bool ShowPrimaryXAxis { get; set; }

        public bool ShowPrimaryYAxis { get; set; }

        public bool ShowSecondaryYAxis { get; set; }

        public bool ShowSecondaryAxisGridLine { get; set; }

        public List<string> PlotAxisColumn { get; set; }

        public List<string> PlotAxisTypes { get; set; }

        public Data.DataValueFormat PrimaryAxisFormat { get; set; }

        public Data.MeasureFormat PrimaryAxisFormatProperties { get; set; }

        public Data.DataValueFormat SecondaryAxisFormat { get; set; }

        public Data.MeasureFormat SecondaryAxisFormatProperties { get; set; }

        public string PercentageFormat { get; set; }

        public double DoughnutSize { get; set; }

        public double PieDoughnutCoefficient { get; set; }

        public string AbbreviatedString { get; set; }

        public bool ChartVisualization { get; set; }

        public string CustomLegendSeriesFormat { get; set; }

        public string DefaultSecondaryYAxisCustomText { get; set; }

        public string DefaultXCustomText { get; set; }

        public string DefaultYCustomText { get; set; }

        public bool EnableAnimation { get; set; }

        public List<CustomLegend> GroupCustomLegends { get; set; } = new List<CustomLegend>();

        public bool HasAdornmentInfo { get; set; }

        public bool IsGeneralCustomLegend { get; set; }

        public bool IsPrimaryCustomText { get; set; }

        public bool IsSecondaryCustomText { get; set; }

        public bool IsSecondaryYAxisCustomText { get; set; }

        public bool PrimaryAxisLabelTrim { get; set; }

        public bool ShowAdornmentInfo { get; set; }

        public bool ShowAngleValues { get; set; }

        public bool ShowSecondaryYAxisTitle { get; set; }

        public bool ShowSegmentWiseLabel { get; set; }

        public HeaderAliasPair SortedDimension { get; set; }

        public List<HeaderAliasPair> SortingMeasures { get; set; } = new List<HeaderAliasPair>();

        public int SortingSelectedIndex { get; set; }

        public bool UseDefaultPalette { get; set; }

        public List<SeriesColor> SeriesColorPalette { get; set; } = new List<SeriesColor>();

        public bool EnableTreeViewFilter { get; set; }

        public bool ShowHorizontalLine { get; set; }

        public bool ShowMarker { get; set; }

        public bool ShowVerticalLine { get; set; }

        public string LegendPosition { get; set; }

        public string LabelOverflowMode { get; set; }

        public AxisLabelRotation AngleValue { get; set; }

        public AxisLabelRotation ValueLabelAngle { get; set; }

        public bool? ShowPrimaryXAxisTitle { get; set; }

        public bool? ShowPrimaryYAxisTitle { get; set; }

        public AxisRange PrimaryAxisRange { get; set; }

        public AxisRange SecondaryAxisRange { get; set; }

        public WidgetFontSettings DataLabelFontSettings { get; set; }

        public WidgetFontSettings PrimaryAxisFontSettings { get; set; }

        public WidgetFontSettings SecondaryAxisFontSettings { get; set; }

        public WidgetFontSettings XAxisFontSettings { get; set; }

        public List<TrendLine> TrendLines { get; set; } = new List<TrendLine>();
    }

    /// <summary>
    /// The place of a widget on the canvas in percent of the canvas's size (so that it can be put
    /// back on a canvas of another size), with the size of the canvas's tiles it was measured on.
    /// </summary>
    public class DashboardItemSettings
    {
        public double Height { get; set; }

        public double Width { get; set; }

        public double Left { get; set; }

        public double Top { get; set; }

        public double TileHeight { get; set; }

        public double TileWidth { get; set; }
    }

    /// <summary>The chart type a measure of a comparison chart is drawn with.</summary>
    public class CustomChartType : System.ComponentModel.INotifyPropertyChanged
    {
        private string key;

        private string chartType;

        /// <summary>Tells the chart that a series has another chart type.</summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public string Key
        {
            get { return this.key; }
            set { this.key = value; this.OnPropertyChanged(nameof(Key)); }
        }

        public string ChartType
        {
            get { return this.chartType; }
            set { this.chartType = value; this.OnPropertyChanged(nameof(ChartType)); }
        }

        private void OnPropertyChanged(string name)
        {
            this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(name));
        }
    }

    /// <summary>A grid widget.</summary>
    public class GridItem : DashboardItem
    {
        public GridItem()
        {
            this.WidgetType = ItemType.Grid;
            this.Properties = new GridItemSettings();
        }

        public GridItemSettings Properties { get; set; }
    }

    /// <summary>The properties of a grid widget.</summary>
    public class GridItemSettings : ItemSettings
    {
        public GridItemSettings()
        {
            this.ConditionalFormatValues = new List<ConditionalFormatSettings>();
            this.DisplayNames = new List<ColumnDisplayName>();
            this.SelectedRows = new List<string>();
            this.SortType = "User";
        }

        public bool AllowPaging { get; set; }

        public bool AllowSorting { get; set; }

        public bool AllowFiltering { get; set; }

        public bool AllowMultipleSelection { get; set; }

        public bool IsFitToWidth { get; set; }

        public bool ShowHorizontalLine { get; set; }

        public bool ShowVerticalLine { get; set; }

        /// <summary>Gets or sets the name of a BarChartSortType value.</summary>
        public string SortType { get; set; }

        public HeaderAliasPair MeasureName { get; set; }

        public List<string> SelectedRows { get; set; }

        public List<ColumnDisplayName> DisplayNames { get; set; }

        /// <summary>Gets or sets the summary rows of the grid's columns.</summary>
        public List<SummaryRow> SummaryRows { get; set; }

        public List<ConditionalFormatSettings> ConditionalFormatValues { get; set; }

        public bool AllowTextWrap { get; set; }

        public List<string> ConditionalFormatKeys { get; set; } = new List<string>();

        public bool FitToPage { get; set; }

        public bool ShowRowSummary { get; set; }

        public double Height { get; set; }

        public double Width { get; set; }

        public bool EnableTreeViewFilter { get; set; }

        public List<Widgets.Grid.ColumnAlignment> ColumnAlignments { get; set; } = new List<Widgets.Grid.ColumnAlignment>();
    }

    /// <summary>A pivot grid widget.</summary>
    public class PivotGridItem : DashboardItem
    {
        public PivotGridItem()
        {
            this.WidgetType = ItemType.PivotGrid;
            this.DisplayNames = new List<ColumnDisplayName>();
            this.ExpandedNodeValues = new List<ExpandedNodeInfo>();
            this.SelectedValues = new List<string>();
            this.EnableRowGrandTotal = this.EnableColumnGrandTotal = true;
        }

        public List<ColumnDisplayName> DisplayNames { get; set; }

        public List<ExpandedNodeInfo> ExpandedNodeValues { get; set; }

        public List<string> SelectedValues { get; set; }

        public bool EnableRowGrandTotal { get; set; }

        public bool EnableColumnGrandTotal { get; set; }

        public bool EnableFrozenHeaders { get; set; }

        public bool EnableGroupingBar { get; set; }

        public bool EnableMeasureSorting { get; set; }

        public bool EnableStatePersistence { get; set; }
    }

    /// <summary>A card (KPI) widget.</summary>
    public class CardItem : DashboardItem
    {
        public CardItem()
        {
            this.WidgetType = ItemType.KPI;
            this.Properties = new CardItemSettings();
        }

        public CardItemSettings Properties { get; set; }
    }

    /// <summary>The properties of a card widget.</summary>
    public class CardItemSettings : ItemSettings
    {
        public CardItemSettings()
        {
            this.SparklineSettings = new SparklineSettings();
            this.CustomRangeSettings = new CustomRangeSettings();
            this.CardBGProperties = new CardItemsSettings();
            this.SubtitleText = string.Empty;
            this.ShowHeader = this.ShowPrimaryValue = this.ShowActualValue = true;
        }

        public string HeaderText { get; set; }

        /// <summary>Gets or sets whether the user chose the card's date format (so that it is kept when the column changes).</summary>
        public bool IsUserSet { get; set; }

        public string VariationTextFontSize { get; set; }

        public string VariationValueForeground { get; set; }

        public bool ShowHeader { get; set; }

        public bool ShowCustomHeader { get; set; }

        public string HeaderForeground { get; set; }

        public string HeaderTextFontSize { get; set; }

        public string HeaderTextAlignment { get; set; }

        public bool ShowSubtitle { get; set; }

        public string SubtitleText { get; set; }

        public string SubtitleForeground { get; set; }

        public string SubtitleTextFontSize { get; set; }

        public bool ShowActualValue { get; set; }

        public string ActualValuePrefix { get; set; }

        public string ActualValueForeground { get; set; }

        public string ActualValueTextFontSize { get; set; }

        public string ActualValueTextAlignment { get; set; }

        public string TargetValuePrefix { get; set; }

        public TargetValueType TargetValueType { get; set; }

        public bool ShowPrimaryValue { get; set; }

        public string PrimaryValueAlignment { get; set; }

        public bool ShowSecondaryValue { get; set; }

        public string SecondaryValueAlignment { get; set; }

        public string AdditionalValueAlignment { get; set; }

        public bool ShowIndicator { get; set; }

        public bool ShowIndicatorOnly { get; set; }

        public bool HigherValueGood { get; set; }

        public string VariationType { get; set; }

        public bool UniformFontSize { get; set; }

        public bool EnableCompactView { get; set; }

        public string ArrangementType { get; set; }

        public int CardArrangementCount { get; set; }

        public bool IsApplied { get; set; }

        public bool IsCustomRange { get; set; }

        public CustomRangeSettings CustomRangeSettings { get; set; }

        public CardItemsSettings CardBGProperties { get; set; }

        public SparklineSettings SparklineSettings { get; set; }
    }

    /// <summary>How a card's target value is given.</summary>
    public enum TargetValueType
    {
        Absolute,
        Percentage,
        Variance
    }

    /// <summary>The custom ranges of a card.</summary>
    public class CustomRangeSettings
    {
        public CustomRangeSettings()
        {
            this.CardRangeSettings = new ObservableCollection<CardRangeSettings>();
        }

        public ObservableCollection<CardRangeSettings> CardRangeSettings { get; set; }

        public RangeType RangeType { get; set; }
    }

    /// <summary>The summaries a grid shows under one of its columns.</summary>
    public class SummaryRow : ICloneable
    {
        public string UniqueColumnName { get; set; }

        public List<SummaryRowInfo> SummaryRowInfos { get; set; } = new List<SummaryRowInfo>();

        /// <summary>Returns a copy of the row with copies of its summaries.</summary>
        public object Clone()
        {
            var copy = (SummaryRow)this.MemberwiseClone();
            copy.SummaryRowInfos = this.SummaryRowInfos?.ConvertAll(i => i.Clone());
            return copy;
        }
    }

    /// <summary>One summary of a grid's summary row: its type, the value it names and how it shows.</summary>
    public class SummaryRowInfo
    {
        public string SummaryType { get; set; }

        public string DisplayName { get; set; }

        public bool IsDisplayNameEdited { get; set; }

        public string UniqueColumnName { get; set; }

        public bool ShowValue { get; set; }

        public string Color { get; set; }

        /// <summary>Returns a copy of the summary.</summary>
        public SummaryRowInfo Clone()
        {
            return (SummaryRowInfo)this.MemberwiseClone();
        }
    }

    /// <summary>One custom range of a card and the icon it shows.</summary>
    public class CardRangeSettings
    {
        public double StartValue { get; set; }

        public double EndValue { get; set; }

        public string RangeIcon { get; set; }

        public bool IsChecked { get; set; }

        public string Color { get; set; }

        public bool IsEnabled { get; set; }

        public string RangeBackGroundColor { get; set; }

        public string RangeColor { get; set; }

        public double RangeConditionValue { get; set; }

        public double RangeFrom { get; set; }

        public string RangeLabel { get; set; }

        public double RangeTo { get; set; }

        public Conditions RangeCondition { get; set; }

        public RangeValueType RangeValueType { get; set; }

        /// <summary>Returns a copy of the CardRangeSettings.</summary>
        public CardRangeSettings Clone()
        {
            return (CardRangeSettings)this.MemberwiseClone();
        }
    }

    /// <summary>The background of a card: a colour or an image.</summary>
    public class CardItemsSettings
    {
        public string PropertyType { get; set; }

        public string ImageSource { get; set; }

        public string Opacity { get; set; }
    }

    /// <summary>The sparkline a card draws.</summary>
    public class SparklineSettings
    {
        public string SparklineName { get; set; }

        public string Type { get; set; }

        public bool ShowMarker { get; set; }

        public string HighValueColor { get; set; }

        public string LowValueColor { get; set; }

        public double Opacity { get; set; }

        [XmlIgnore]
        public List<object> Data { get; set; }
    }

    /// <summary>A gauge widget.</summary>
    public class GaugeItem : DashboardItem
    {
        public GaugeItem()
        {
            this.WidgetType = ItemType.Gauge;
            this.Properties = new GaugeItemSettings();
        }

        public GaugeItemSettings Properties { get; set; }
    }

    /// <summary>The properties of a gauge widget.</summary>
    public class GaugeItemSettings : ItemSettings
    {
        public GaugeItemSettings()
        {
            this.CustomRange = new GaugeCustomRange();
        }

        public GaugeCustomRange CustomRange { get; set; }

        public string CurrencyFormat { get; set; }

        public string CustomHeaderText { get; set; }

        public string CustomLabelText { get; set; }

        public string FrameType { get; set; }

        /// <summary>The frame the designer's frame list had selected.</summary>
        public FrameType SelectedFrameType { get; set; }

        public RangeStopsSettings RangeStops { get; set; }

        public RangeStopsSettings PercentageRangeStops { get; set; }

        public bool HasGoalValue { get; set; }

        public bool HasSeriesField { get; set; }

        public string LabelFormat { get; set; }

        public string MultipleGaugeDesign { get; set; }

        public int MultipleGaugeDesignCount { get; set; }

        public string RangeColor { get; set; }

        public bool ShowCustomLabel { get; set; }

        public bool ShowHeaderText { get; set; }

        public bool ShowLabel { get; set; }

        public string ValueDirection { get; set; }

        public string LabelPosition { get; set; }
    }

    /// <summary>The scale range of a gauge: fixed values or bound to columns.</summary>
    public class GaugeCustomRange
    {
        public bool IsCustomMin { get; set; }

        public bool IsCustomMax { get; set; }

        public double Minimum { get; set; }

        public double Maximum { get; set; }

        public bool IsColumnBind { get; set; }

        public bool IsMinimumColumnBinding { get; set; }

        public bool IsMaximumColumnBinding { get; set; }
    }

    /// <summary>The properties map widgets share.</summary>
    public class MapItemSettings : ItemSettings
    {
        public MapItemSettings()
        {
            this.AlternateFields = new List<string>();
            this.SelectedFilterValues = new List<SelectedFilterValue>();
        }

        /// <summary>Gets or sets the filters the map's selected shapes or bubbles pass on.</summary>
        public List<SelectedFilterValue> SelectedFilterValues { get; set; }

        public string Field { get; set; }

        public List<string> AlternateFields { get; set; }

        /// <summary>Gets or sets whether the map draws a shape file of the user rather than a built-in shape.</summary>
        public bool IsCustomShape { get; set; }

        /// <summary>Gets or sets the built-in shape (a JsonShapes file of the service).</summary>
        public string Shape { get; set; }

        /// <summary>Gets or sets the path of the user's shape file under the package's resources.</summary>
        public string ShapePath { get; set; }

        public string MapItemPath { get; set; }

        public string DataLabelPath { get; set; }

        public bool ShowDataLabel { get; set; }

        public bool ShowMapItems { get; set; }

        public bool NavigatorEnabled { get; set; }

        public string SelectionMode { get; set; }

        public string ShapeFillColor { get; set; }

        public string ShapeFillStroke { get; set; }
    }

    /// <summary>A bubble map widget.</summary>
    public class BubbleMapItem : DashboardItem
    {
        public BubbleMapItem()
        {
            this.WidgetType = ItemType.Map;
            this.Properties = new BubbleMapItemSettings();
        }

        /// <summary>Gets or sets whether the custom shape file travels in the package.</summary>
        public bool IsInPackage { get; set; }

        public BubbleMapItemSettings Properties { get; set; }
    }

    /// <summary>The properties of a bubble map widget.</summary>
    public class BubbleMapItemSettings : MapItemSettings
    {
        public string BubbleColor { get; set; }

        public string Orientation { get; set; }
    }

    /// <summary>A choropleth map widget.</summary>
    public class ChoroplethMapItem : DashboardItem
    {
        public ChoroplethMapItem()
        {
            this.WidgetType = ItemType.Map;
            this.Properties = new ChoroplethMapItemSettings();
        }

        /// <summary>Gets or sets whether the custom shape file travels in the package.</summary>
        public bool IsInPackage { get; set; }

        public ChoroplethMapItemSettings Properties { get; set; }
    }

    /// <summary>The properties of a choropleth map widget.</summary>
    public class ChoroplethMapItemSettings : MapItemSettings
    {
        public ChoroplethMapItemSettings()
        {
            this.CustomRanges = new List<double>();
            this.CustomRangeColors = new List<string>();
        }

        public bool? IsPaletteColor { get; set; }

        public string ColorScale { get; set; }

        public string MinColor { get; set; }

        public string MaxColor { get; set; }

        public List<double> CustomRanges { get; set; }

        public List<string> CustomRangeColors { get; set; }

        public bool ShowLegend { get; set; }

        public string LegendMode { get; set; }

        public string LegendPosition { get; set; }

        public string LabelPosition { get; set; }

        public bool DockOnMap { get; set; }

        public bool EnableLegend { get; set; }

        public bool EnableTreeViewFilter { get; set; }

        public string MidColor { get; set; }

        public string Orientation { get; set; }
    }

    /// <summary>A tree map widget.</summary>
    public class TreeMapItem : DashboardItem
    {
        public TreeMapItem()
        {
            this.WidgetType = ItemType.TreeMap;
            this.Properties = new TreeMapItemSettings();
        }

        public TreeMapItemSettings Properties { get; set; }
    }

    /// <summary>The properties of a tree map widget: its color range, legend, labels and drill down.</summary>
    public class TreeMapItemSettings : ItemSettings
    {
        public bool IsCustomRange { get; set; }

        public string MinColor { get; set; }

        public string MidColor { get; set; }

        public string MaxColor { get; set; }

        public string SaturatedColor { get; set; }

        public bool AllowDrilldown { get; set; }

        public bool ShowLegend { get; set; }

        public bool LoadOnDemand { get; set; }

        public string LegendPosition { get; set; }

        public string LabelPosition { get; set; }

        public bool EnableTreeViewFilter { get; set; }
    }

    /// <summary>A text widget.</summary>
    public class LabelItem : DashboardItem
    {
        public LabelItem()
        {
            this.WidgetType = ItemType.Label;
            this.FormatText = new FormattedText();
        }

        public FormattedText FormatText { get; set; }

        public string HighlightedColor { get; set; }

        public string VerticalTextAlignment { get; set; }

        public bool IsTitle { get; set; }
    }

    /// <summary>Rich text: paragraphs of runs.</summary>
    public class FormattedText
    {
        public FormattedText()
        {
            this.RichTextParagraphs = new List<Paragraph>();
        }

        public List<Paragraph> RichTextParagraphs { get; set; }
    }

    /// <summary>A paragraph of rich text.</summary>
    public class Paragraph
    {
        public Paragraph()
        {
            this.Runs = new List<RichTextRun>();
        }

        public List<RichTextRun> Runs { get; set; }

        public string TextAlignment { get; set; }
    }

    /// <summary>A piece of text with one formatting.</summary>
    public class RichTextRun
    {
        public string Text { get; set; }

        public string BackgroundColor { get; set; }

        public bool Bold { get; set; }

        public string FontFamily { get; set; }

        public double FontSize { get; set; }

        public string ForegroundColor { get; set; }

        public bool IsHyperlink { get; set; }

        public bool Italic { get; set; }

        public bool Underline { get; set; }

        /// <summary>Gets or sets the link of a run that is a hyperlink.</summary>
        public RichTextHyperlinkModel HyperlinkData { get; set; }
    }

    /// <summary>The link of a text widget's run: the text shown, the address, where it opens, and its color and underline.</summary>
    public class RichTextHyperlinkModel
    {
        public string Alias { get; set; }

        public string NavigateUrl { get; set; }

        public string Target { get; set; }

        public string Color { get; set; }

        public bool IsUnderlined { get; set; }
    }

    /// <summary>An image widget.</summary>
    public class ImageItem : DashboardItem
    {
        public ImageItem()
        {
            this.WidgetType = ItemType.Image;
        }

        public string ImagePath { get; set; }

        public bool IsURL { get; set; }

        public string URLPattern { get; set; }

        public bool BindDataIsChecked { get; set; }

        public string Stretch { get; set; }

        public string ImageName { get; set; }

        public bool IsInPackage { get; set; }
    }

    /// <summary>A date picker widget.</summary>
    public class DatePickerItem : DashboardItem
    {
        public DatePickerItem()
        {
            this.WidgetType = ItemType.DateCustom;
        }

        public string DateValues { get; set; }

        public bool HighlightAvailableDates { get; set; }

        public bool LimitDates { get; set; }

        public bool ShowCustomDatePicker { get; set; }

        public bool ShowRangeView { get; set; }
    }

    /// <summary>A range slider widget.</summary>
    public class RangeSliderItem : DashboardItem
    {
        public RangeSliderItem()
        {
            this.WidgetType = ItemType.RangeSlider;
            this.Properties = new RangeSliderItemSettings();
        }

        public RangeSliderItemSettings Properties { get; set; }
    }

    /// <summary>The properties of a range slider widget.</summary>
    public class RangeSliderItemSettings : ItemSettings
    {
        public RangeSliderItemSettings()
        {
            this.SelectedRanges = new List<string>();
            this.RangeType = "Range";
            this.Orientation = "Horizontal";
        }

        public string Orientation { get; set; }

        public string RangeType { get; set; }

        public List<string> SelectedRanges { get; set; }

        public string End { get; set; }

        public string StartValue { get; set; }
    }

    /// <summary>A range navigator widget.</summary>
    public class RangeNavigatorItem : DashboardItem
    {
        public RangeNavigatorItem()
        {
            this.WidgetType = ItemType.RangeNavigator;
            this.SelectedRangeValues = new List<string>();
        }

        public string SeriesType { get; set; }

        public string NavigatorIntervalType { get; set; }

        public bool IsToolTipVisible { get; set; }

        public string ViewRangeStart { get; set; }

        public string ViewRangeEnd { get; set; }

        public List<string> SelectedRangeValues { get; set; }

        public bool IsLabelVisible { get; set; }
    }

    /// <summary>What the designer's range navigator filters by: its date column's caption, and whether it filters other widgets.</summary>
    public class RangeNavigatorSettings
    {
        public bool IsMasterFilter { get; set; }

        public string FieldName { get; set; }
    }

    /// <summary>A list box widget.</summary>
    public class ListBoxItem : DashboardItem
    {
        public ListBoxItem()
        {
            this.WidgetType = ItemType.ListBox;
            this.Properties = new ListBoxItemProperties();
        }

        public ListBoxItemProperties Properties { get; set; }
    }

    /// <summary>The properties of a list box widget: multiple selection, and the items selected in it.</summary>
    public class ListBoxItemProperties
    {
        public bool EnableMultipleSelection { get; set; }

        public List<ItemSelection> SelectedValues { get; set; } = new List<ItemSelection>();
    }

    /// <summary>A check box (or radio button) list widget.</summary>
    public class CheckBoxItem : DashboardItem
    {
        public CheckBoxItem()
        {
            this.WidgetType = ItemType.CheckBoxDDL;
            this.Properties = new CheckBoxSettings();
        }

        public CheckBoxSettings Properties { get; set; }
    }

    /// <summary>The properties of a check box widget.</summary>
    public class CheckBoxSettings : ItemSettings
    {
        public bool ShowSelectAll { get; set; }

        public bool ShowAsRadioButton { get; set; }
    }

    /// <summary>A combo box widget.</summary>
    public class ComboBoxItem : DashboardItem
    {
        public ComboBoxItem()
        {
            this.WidgetType = ItemType.ComboBox;
            this.SelectedValues = new List<ItemSelection>();
        }

        public bool EnableMultipleSelection { get; set; }

        public bool ShowHeader { get; set; }

        /// <summary>Gets or sets the items selected in the combo box.</summary>
        public List<ItemSelection> SelectedValues { get; set; }

        public List<string> ChildList { get; set; } = new List<string>();
    }

    /// <summary>
    /// A custom widget (one loaded from a .sycw package) placed on a dashboard.
    /// </summary>
    public class CustomWidgetItem : DashboardItem
    {
        public CustomWidgetItem()
        {
            this.WidgetType = ItemType.Custom;
            this.Properties = new CustomWidgetItemSettings();
        }

        public CustomWidgetItemSettings Properties { get; set; }
    }

    /// <summary>The properties of a custom widget: the values of the properties its kind declares.</summary>
    public class CustomWidgetItemSettings : ItemSettings
    {
        public CustomWidgetItemSettings()
        {
            this.CustomProperties = new ObservableCollection<CustomProperty>();
        }

        public ObservableCollection<CustomProperty> CustomProperties { get; set; }
    }
}
