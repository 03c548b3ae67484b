using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.JavaScript.DataVisualization;

namespace DashboardApplication.Modules.Controls
{
    /// <summary>
    /// The properties of the charts that their dependency properties register and the chart
    /// code reads, and the chart's working state.
    /// </summary>
    public partial class DashboardEjCommonChart
    {
        public int SeriesColorIndex
        {
            get { return (int)this.GetValue(SeriesColorIndexProperty); }
            set { this.SetValue(SeriesColorIndexProperty, value); }
        }

        public bool IsPlotAxisEnable
        {
            get { return (bool)this.GetValue(IsPlotAxisEnableProperty); }
            set { this.SetValue(IsPlotAxisEnableProperty, value); }
        }

        public ObservableCollection<AxisColumn> AxisColumns
        {
            get { return (ObservableCollection<AxisColumn>)this.GetValue(AxisColumnsProperty); }
            set { this.SetValue(AxisColumnsProperty, value); }
        }

        public bool IsReportLinked
        {
            get { return (bool)this.GetValue(IsReportLinkedProperty); }
            set { this.SetValue(IsReportLinkedProperty, value); }
        }

        public bool IsResponsive
        {
            get { return (bool)this.GetValue(IsResponsiveProperty); }
            set { this.SetValue(IsResponsiveProperty, value); }
        }

        public string CustomLegendSeriesFormat
        {
            get { return (string)this.GetValue(CustomLegendSeriesFormatProperty); }
            set { this.SetValue(CustomLegendSeriesFormatProperty, value); }
        }

        public ObservableCollection<HeaderAliasPair> SortingMeasures
        {
            get { return (ObservableCollection<HeaderAliasPair>)this.GetValue(SortingMeasuresProperty); }
            set { this.SetValue(SortingMeasuresProperty, value); }
        }

        public bool IsCategoryEnable
        {
            get { return (bool)this.GetValue(IsCategoryEnableProperty); }
            set { this.SetValue(IsCategoryEnableProperty, value); }
        }

        public bool IsDrilldownVisible
        {
            get { return (bool)this.GetValue(IsDrilldownVisibleProperty); }
            set { this.SetValue(IsDrilldownVisibleProperty, value); }
        }

        public bool IsCrossDataSourceFilter
        {
            get { return (bool)this.GetValue(IsCrossDataSourceFilterProperty); }
            set { this.SetValue(IsCrossDataSourceFilterProperty, value); }
        }

        public bool IgnoreGlobalFilter
        {
            get { return (bool)this.GetValue(IgnoreGlobalFilterProperty); }
            set { this.SetValue(IgnoreGlobalFilterProperty, value); }
        }

        public bool ShowSecondaryYAxisTitle
        {
            get { return (bool)this.GetValue(ShowSecondaryYAxisTitleProperty); }
            set { this.SetValue(ShowSecondaryYAxisTitleProperty, value); }
        }

        public bool PrimaryAxisLabelTrim
        {
            get { return (bool)this.GetValue(PrimaryAxisLabelTrimInfoProperty); }
            set { this.SetValue(PrimaryAxisLabelTrimInfoProperty, value); }
        }

        public bool ShowChartHeader
        {
            get { return (bool)this.GetValue(ShowChartHeaderProperty); }
            set { this.SetValue(ShowChartHeaderProperty, value); }
        }

        public bool ChartVisualization
        {
            get { return (bool)this.GetValue(ChartVisualizationProperty); }
            set { this.SetValue(ChartVisualizationProperty, value); }
        }

        public bool ShowLabelAngleValue
        {
            get { return (bool)this.GetValue(ShowLabelAngleValueProperty); }
            set { this.SetValue(ShowLabelAngleValueProperty, value); }
        }

        public bool IsPrimaryCustomText
        {
            get { return (bool)this.GetValue(IsPrimaryCustomTextProperty); }
            set { this.SetValue(IsPrimaryCustomTextProperty, value); }
        }

        public bool IsSecondaryCustomText
        {
            get { return (bool)this.GetValue(IsSecondaryCustomTextProperty); }
            set { this.SetValue(IsSecondaryCustomTextProperty, value); }
        }

        public bool IsSecondaryYAxisCustomText
        {
            get { return (bool)this.GetValue(IsSecondaryYAxisCustomTextProperty); }
            set { this.SetValue(IsSecondaryYAxisCustomTextProperty, value); }
        }

        public int SortingSelectedIndex
        {
            get { return (int)this.GetValue(SortingSelectedIndexProperty); }
            set { this.SetValue(SortingSelectedIndexProperty, value); }
        }

        public int CustomLegendSelectedIndex
        {
            get { return (int)this.GetValue(CustomLegendSelectedIndexProperty); }
            set { this.SetValue(CustomLegendSelectedIndexProperty, value); }
        }

        public int TrendLineSeriesSelectedIndex
        {
            get { return (int)this.GetValue(TrendLineSeriesSelectedIndexProperty); }
            set { this.SetValue(TrendLineSeriesSelectedIndexProperty, value); }
        }

        public int TrendLineTypeSelectedIndex
        {
            get { return (int)this.GetValue(TrendLineTypeSelectedIndexProperty); }
            set { this.SetValue(TrendLineTypeSelectedIndexProperty, value); }
        }

        public string PrimaryAxisCustomText
        {
            get { return (string)this.GetValue(PrimaryAxisCustomTextProperty); }
            set { this.SetValue(PrimaryAxisCustomTextProperty, value); }
        }

        public string DefaultPrimaryAxisTitle
        {
            get { return (string)this.GetValue(DefaultPrimaryAxisTitleProperty); }
            set { this.SetValue(DefaultPrimaryAxisTitleProperty, value); }
        }

        public string DefaultSecondaryAxisTitle
        {
            get { return (string)this.GetValue(DefaultSecondaryAxisTitleProperty); }
            set { this.SetValue(DefaultSecondaryAxisTitleProperty, value); }
        }

        public string DefaultSecondaryYAxisTitle
        {
            get { return (string)this.GetValue(DefaultSecondaryYAxisTitleProperty); }
            set { this.SetValue(DefaultSecondaryYAxisTitleProperty, value); }
        }

        public string PrimaryAxisTitle
        {
            get { return (string)this.GetValue(PrimaryAxisTitleProperty); }
            set { this.SetValue(PrimaryAxisTitleProperty, value); }
        }

        public string SecondaryAxisTitle
        {
            get { return (string)this.GetValue(SecondaryAxisTitleProperty); }
            set { this.SetValue(SecondaryAxisTitleProperty, value); }
        }

        public string SecondaryYAxisTitle
        {
            get { return (string)this.GetValue(SecondaryYAxisTitleProperty); }
            set { this.SetValue(SecondaryYAxisTitleProperty, value); }
        }

        public HeaderAliasPair SortingDimensionName
        {
            get { return (HeaderAliasPair)this.GetValue(SortingDimensionNameProperty); }
            set { this.SetValue(SortingDimensionNameProperty, value); }
        }

        public bool IsCustomLegend
        {
            get { return (bool)this.GetValue(IsCustomLegendProperty); }
            set { this.SetValue(IsCustomLegendProperty, value); }
        }

        public bool EnableTreeViewFilter
        {
            get { return (bool)this.GetValue(EnableTreeViewFilterProperty); }
            set { this.SetValue(EnableTreeViewFilterProperty, value); }
        }

        public bool EnableMarker
        {
            get { return (bool)this.GetValue(EnableMarkerProperty); }
            set { this.SetValue(EnableMarkerProperty, value); }
        }

        public bool IsCustomLegendEnableInSeriesBasicChart
        {
            get { return (bool)this.GetValue(IsCustomLegendEnableInSeriesBasicChartProperty); }
            set { this.SetValue(IsCustomLegendEnableInSeriesBasicChartProperty, value); }
        }

        /// <summary>
        /// Data of the chart's report, as the engine last returned it.
        /// </summary>
        public DataTable ItemsSource { get; set; }

        /// <summary>
        /// Data that the chart was last bound to.
        /// </summary>
        public DataTable DataBackUp { get; set; }

        /// <summary>
        /// The dimension last dropped on the chart.
        /// </summary>
        public SchemaInfo CurrentSchemaInfo { get; set; }

        /// <summary>
        /// Range of the primary value axis, null for automatic.
        /// </summary>
        public AxisRange PrimaryAxisRange { get; set; }

        /// <summary>
        /// Range of the secondary value axis, null for automatic.
        /// </summary>
        public AxisRange SecondaryAxisRange { get; set; }

        /// <summary>
        /// Abbreviation of large values on the axes.
        /// </summary>
        public string AbbreviatedString { get; set; }

        /// <summary>
        /// Formats of the primary axis measures, as JSON for the page.
        /// </summary>
        public string PrimaryAxisFormats { get; set; }

        /// <summary>
        /// Formats of the secondary axis measures, as JSON for the page.
        /// </summary>
        public string SecondaryAxisFormats { get; set; }

        /// <summary>
        /// Formats of the measures, as JSON for the page.
        /// </summary>
        public string ColumnFormats { get; set; }

        /// <summary>
        /// Formats of the measures.
        /// </summary>
        public List<EjChartColumnFormat> ChartColumnFormats { get; set; }

        /// <summary>
        /// Name of the primary value axis of the series.
        /// </summary>
        public string PrimaryMaxPointYAxisName { get; set; }

        /// <summary>
        /// Name of the secondary value axis of the series.
        /// </summary>
        public string SecondaryMaxPointYAxisName { get; set; }

        /// <summary>
        /// Dimension whose values were cut to the top ones.
        /// </summary>
        public string ColumnWithHighData { get; set; }

        /// <summary>
        /// Series column whose values were cut to the top ones.
        /// </summary>
        public string SeriesWithHighData { get; set; }

        /// <summary>
        /// Culture of a measure formatted as a currency of its own.
        /// </summary>
        public string MultipleCurrency { get; set; }

        /// <summary>
        /// Set while the data label settings are edited.
        /// </summary>
        public bool isInDataLabel { get; set; }

        /// <summary>
        /// Set when every measure is on the primary axis.
        /// </summary>
        public bool IsAllPrimary { get; set; }

        /// <summary>
        /// Set when every measure is on the secondary axis.
        /// </summary>
        public bool IsAllSecondary { get; set; }

        /// <summary>
        /// Set when the chart redraws itself on resizing.
        /// </summary>
        public bool AutoFit { get; set; }

        /// <summary>
        /// Set after a drill down, so the next resize redraws the chart.
        /// </summary>
        public bool HasDrillDownApplied { get; set; }

        /// <summary>
        /// Set when the data labels must be recomputed.
        /// </summary>
        public bool AdornmentCalculation { get; set; }

        /// <summary>
        /// Set for stacked series with measures and no series column.
        /// </summary>
        public bool IsStackingChart { get; set; }

        /// <summary>
        /// Set when the chart can be sorted by a measure.
        /// </summary>
        public bool IsSortMeasureEnable { get; set; }

        /// <summary>
        /// Set while the chart is shown in the data design view.
        /// </summary>
        public bool IsDataDesign { get; set; }

        /// <summary>
        /// Set when the user chose to show all values of a large dimension.
        /// </summary>
        public bool IgnoreDataWeightAge { get; set; }

        /// <summary>
        /// Set when no large data alert is to be shown.
        /// </summary>
        public bool IgnoreAlert { get; set; }

        /// <summary>
        /// Custom legends kept while the data design changes them.
        /// </summary>
        public ObservableCollection<CustomLegend> CustomLegendBackup { get; set; }

        /// <summary>
        /// Series custom legends kept while the data design changes them.
        /// </summary>
        public ObservableCollection<CustomLegend> InSeriesCustomLegendBackupForBasicChart { get; set; }

        /// <summary>
        /// Group custom legends kept while the data design changes them.
        /// </summary>
        public ObservableCollection<CustomLegend> InGroupCustomLegendBackupForBasicChart { get; set; }

        /// <summary>
        /// Series colours kept while the data design changes them.
        /// </summary>
        public ObservableCollection<SeriesColor> SeriesColorPalatteBackup { get; set; }

        /// <summary>
        /// Series types of the measures kept while the data design changes them.
        /// </summary>
        public ObservableCollection<CustomChartType> CustomChartTypesBackup { get; set; }

        /// <summary>
        /// Trend lines kept while the data design changes them.
        /// </summary>
        public ObservableCollection<TrendLine> TrendLineBackup { get; set; }
    }
}
