/*
 * Turns the report that a widget's Tag names into an ejChart configuration, serializes it to JSON
 * and wraps it in an HTML page whose jQuery script draws the chart. DataEngineActiveColumnsChanged
 * runs on each column change: it aligns PlotAxisColumns with the plot measures, serializes number
 * formats, sets the flags the designer panels read and rebinds data. GetBasicChart later reads
 * those fields and builds series in one of four layouts, chosen by whether the report has row
 * elements, calculations, both or neither, handing two of them to ChartCalculationCount and
 * ChartRowCount. ResetProperties, Clone and Dispose restore, copy and release that shared state.
 */
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.JavaScript.DataVisualization;
using Syncfusion.Dashboard.JavaScript.DataVisualization.Models;
using Syncfusion.Dashboard.JavaScript.Shared;
using Syncfusion.Dashboard.JavaScript.Shared.Serializer;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Web.Script.Serialization;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using Syncfusion.Dashboard.Base;
using System.Collections;
using System.Text;
using DashboardApplication.Localization;
using System.Windows.Media;
using DashboardApplication.Modules.Controls.Themes;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Report;
using System.Diagnostics.CodeAnalysis;
using DashboardApplication.DataConnection.ViewModel;
using Syncfusion.Dashboard.Base.Data.Common;
using System.Threading;
using DashboardApplication.DataConnection;

namespace DashboardApplication.Modules.Controls
{
    /// <summary>
    /// Chart widget whose visible content is the HTML string returned by GetBasicChart. Nearly all
    /// the state it reads and writes, such as axis titles, custom texts, legend and trend-line
    /// collections, the serialized format strings and PlotAxisColumns, is inherited rather than
    /// declared here. The methods below therefore talk to each other mostly through those inherited
    /// properties, so the order in which they run matters.
    /// </summary>
    public class DashboardEjChart : DashboardEjCommonChart
    {
        #region Public Methods

        /// <summary>
        /// Creating clone of DashboardEjChart control
        /// </summary>
        public override IDashboardItem Clone()
        {
            // Copies every setting into a new instance through property setters. Only
            // PlotAxisColumns is rebuilt here as a new dictionary via ToDictionary, and only
            // DashboardLinks goes through Clone; all other collection-valued properties
            // (TrendLines, CustomLegends, SortingMeasures, ActionCollection and so on) are handed
            // the source's own instances. DataEngine and CurrentDashboardReport are passed along
            // so the clone binds to the same engine and report, while ItemsSource is not copied.
            DashboardEjChart clonedChart = new DashboardEjChart
            {
                DataEngine = this.DataEngine,
                CurrentDashboardReport = this.CurrentDashboardReport,
                EnableAnimation = this.EnableAnimation,
                IsMasterFilter = this.IsMasterFilter,
                IgnoreMasterFilter = this.IgnoreMasterFilter,
                ShowAdornmentInfo = this.ShowAdornmentInfo,
                ShowLegend = this.ShowLegend,
                IsGeneralCustomLegend = this.IsGeneralCustomLegend,
                IsGroupCustomLegend = this.IsGroupCustomLegend,
                LegendPosition = this.LegendPosition,
                IsPrimaryCustomText = this.IsPrimaryCustomText,
                IsSecondaryCustomText = this.IsSecondaryCustomText,
                PrimaryAxisCustomText = this.PrimaryAxisCustomText,
                SecondaryAxisCustomText = this.SecondaryAxisCustomText,
                ChartType = this.ChartType,
                ShowVerticalLine = this.ShowVerticalLine,
                ShowHorizontalLine = this.ShowHorizontalLine,
                ChartVisualization = this.ChartVisualization,
                IsAdornmentCustomText = this.IsAdornmentCustomText,
                AdornmentCustomText = this.AdornmentCustomText,
                ShowXAxis = this.ShowXAxis,
                ShowYAxis = this.ShowYAxis,
                ShowHeader = this.ShowHeader,
                AxisLabelIntersectAction = this.AxisLabelIntersectAction,
                ShowSegmentWiseLabel = this.ShowSegmentWiseLabel,
                SeriesColorPalette = this.SeriesColorPalette,
                UseDefaultPalette = this.UseDefaultPalette,
                IsBasicChartType = this.IsBasicChartType,
                SortingSelectedIndex = this.SortingSelectedIndex,
                SortType = this.SortType,
                IsCrossDataSourceFilter = this.IsCrossDataSourceFilter,
                IsShowSecondaryAxis = this.IsShowSecondaryAxis,
                ShowSecondaryAxisGridLine = this.ShowSecondaryAxisGridLine,
                IsSecondaryYAxisCustomText = this.IsSecondaryYAxisCustomText,
                SecondaryYAxisCustomText = this.SecondaryYAxisCustomText,
                PrimaryAxisTitle = this.PrimaryAxisTitle,
                SecondaryAxisTitle = this.SecondaryAxisTitle,
                SecondaryYAxisTitle = this.SecondaryYAxisTitle,
                DefaultPrimaryAxisTitle = this.DefaultPrimaryAxisTitle,
                DefaultSecondaryAxisTitle = this.DefaultSecondaryAxisTitle,
                DefaultSecondaryYAxisTitle = this.DefaultSecondaryYAxisTitle,
                ShowSecondaryYAxis = this.ShowSecondaryYAxis,
                EnableDrilldown = this.EnableDrilldown,
                IsPrimaryAxisModeEnabled = this.IsPrimaryAxisModeEnabled,
                IsSecondaryAxisModeEnabled = this.IsSecondaryAxisModeEnabled,
                IsSecondaryYAxisModeEnabled = this.IsSecondaryYAxisModeEnabled,
                PlotAxisColumns = this.PlotAxisColumns.ToDictionary(i => i.Key, i => i.Value),
                EnableTreeViewFilter = this.EnableTreeViewFilter,
                TrendLines = this.TrendLines,
                CustomLegends = this.CustomLegends,
                SeriesCustomLegends = this.SeriesCustomLegends,
                GroupCustomLegends = this.GroupCustomLegends,
                IsCustomLegend = this.IsCustomLegend,
                SortingMeasure = this.SortingMeasure,
                SortingDimensionName = this.SortingDimensionName,
                SortingMeasures = this.SortingMeasures,
                ShowMarker = this.ShowMarker,
                PrimaryAxisLabelTrim = this.PrimaryAxisLabelTrim,
                LabelRotationValue = this.LabelRotationValue,
                IsLinked = this.IsLinked,
                DashboardLinkContent = this.DashboardLinkContent,
                PrimaryAxisFormat = this.PrimaryAxisFormat,
                SecondaryAxisFormat = this.SecondaryAxisFormat,
                SelectedFilterInfo = this.SelectedFilterInfo,
                PrimaryAxisFormatProperties = this.PrimaryAxisFormatProperties,
                SecondaryAxisFormatProperties = this.SecondaryAxisFormatProperties,
                DashboardLinks = this.DashboardLinks.Clone() as DashboardLink,
                ValueLabelRotation = this.ValueLabelRotation,
                ActionCollection = this.ActionCollection,
                PrimaryAxisRange = this.PrimaryAxisRange,
                SecondaryAxisRange = this.SecondaryAxisRange,
                DataLabelFontSize = this.DataLabelFontSize,
                CategoryAxisLabelFontSize = this.CategoryAxisLabelFontSize,
                PrimaryValueAxisLabelFontSize = this.PrimaryValueAxisLabelFontSize,
                SecondaryValueAxisLabelFontSize = this.SecondaryValueAxisLabelFontSize
            };
            // The DashboardLinks clone from the initializer runs first; its URL detail list is
            // then replaced by a list of element-wise clones built here, so each
            // GridColumnUrlDetails item in the copy is its own object.
            var columnUrlList = new ObservableCollection<GridColumnUrlDetails>();
            foreach (var item in DashboardLinks.ColumnUrlDetailsList)
            {
                columnUrlList.Add(item.Clone() as GridColumnUrlDetails);
            }
            // Master widget details get the same treatment: each MasterWidgetDetail is cloned and
            // the resulting list is assigned to the copy's DashboardLinks, after the initializer
            // has already created that DashboardLinks.
            var masterWidgetDetailList = DashboardLinks.MasterWidgetCollection.Select(master => master.Clone() as MasterWidgetDetail).ToList();
            clonedChart.DashboardLinks.MasterWidgetCollection = masterWidgetDetailList;
            clonedChart.DashboardLinks.ColumnUrlDetailsList = columnUrlList;

            // The returned object carries no data of its own yet; it is filled when it receives
            // column notifications or a refresh.
            return clonedChart;
        }

        /// <summary>
        /// To reset the chart properties to default
        /// </summary>
        public override void ResetProperties()
        {
            // IsReset stays true for the whole reset and is cleared only after Reset() runs, so
            // code reacting to the many property changes below can tell they come from a reset
            // rather than from the user.
            IsReset = true;
            IsAdornmentCustomText = false;
            PrimaryAxisTitle = string.Empty;
            SecondaryAxisTitle = string.Empty;
            AdornmentCustomText = string.Empty;
            PrimaryAxisCustomText = string.Empty;
            SecondaryAxisCustomText = string.Empty;
            DefaultPrimaryAxisTitle = string.Empty;
            DefaultSecondaryAxisTitle = string.Empty;
            DefaultSecondaryYAxisTitle = string.Empty;
            // Axis title visibility is a nullable bool; GetBasicChart casts
            // ShowSecondaryYAxisTitle to bool, so these title flags are expected to hold a value
            // rather than null.
            ShowXAxisTitle = new Nullable<bool>(true);
            ShowYAxisTitle = new Nullable<bool>(true);
            // Font sizes are kept as strings and passed straight into the chart's font settings: 9
            // for data labels and 10 for the category and both value axes.
            DataLabelFontSize = "9";
            CategoryAxisLabelFontSize = "10";
            PrimaryValueAxisLabelFontSize = "10";
            SecondaryValueAxisLabelFontSize = "10";
            LegendPosition = LegendDockPosition.Bottom;
            // Each custom legend list is restored the same way: the custom name goes back to the
            // display name and IsEdited is cleared. A null list is skipped, so the method also
            // works when a collection was never created or was nulled by Dispose.
            if (CustomLegends != null)
            {
                foreach (var legend in CustomLegends)
                {
                    legend.CustomName = legend.DisplayName;
                    legend.IsEdited = false;
                }
            }
            if (GroupCustomLegends != null)
            {
                foreach (var legend in GroupCustomLegends)
                {
                    legend.CustomName = legend.DisplayName;
                    legend.IsEdited = false;
                }
            }
            if (SeriesCustomLegends != null)
            {
                foreach (var legend in SeriesCustomLegends)
                {
                    legend.CustomName = legend.DisplayName;
                    legend.IsEdited = false;
                }
            }
            // The custom legend title format returns to the default text from the localized
            // resources.
            CustomLegendSeriesFormat = ResourceWrapper.CustomLegendSettingsTitleDefaultFormat;
            // Every measure keeps its key but is moved back to the primary axis. Example:
            // {"A":"SecondaryAxis","B":"PrimaryAxis"} becomes
            // {"A":"PrimaryAxis","B":"PrimaryAxis"}. The new values are gathered in a separate
            // dictionary because changing values of PlotAxisColumns while enumerating it would
            // throw.
            if (PlotAxisColumns != null)
            {
                var tempHash = new Dictionary<string, string>();
                foreach (var qw in PlotAxisColumns)
                {
                    tempHash.Add(qw.Key, "PrimaryAxis");
                }
                PlotAxisColumns.Clear();
                PlotAxisColumns = tempHash;
            }

            // Stacked value labels and series colours are reset by helpers before the plain flags
            // below are set.
            ResetStackedSeriesValueLabel();
            ResetChartSeriesColor();
            // Category-axis labels default to a 90-degree rotation when they overlap, sorting
            // falls back to descending with no sorting measure, and master filtering, animation,
            // custom legends and drilldown are all switched off.
            AxisLabelIntersectAction = PrimaryXAxisLabelIntersectAction.Rotate90;
            SortingMeasure = null;
            SortType = BarChartSortType.Descending;
            IsMasterFilter = false;
            IgnoreMasterFilter = false;
            EnableAnimation = false;
            IsCustomLegend = false;
            EnableDrilldown = false;
            ShowLegend = true;
            ShowAdornmentInfo = false;
            ShowXAxis = true;
            // Label trimming follows ShowXAxis, which was set to true on the line above, so
            // trimming ends up on.
            PrimaryAxisLabelTrim = ShowXAxis;
            LabelRotationValue = ChartType == SeriesType.Bar || ChartType == SeriesType.StackingBar ? AxisLabelRotation.LabelRotation270 : AxisLabelRotation.LabelRotation270;
            ValueLabelRotation = AxisLabelRotation.LabelRotation270;
            ShowYAxis = true;
            // The tree-view filter is turned on and any trend lines are removed; a null TrendLines
            // collection is left as it is.
            EnableTreeViewFilter = true;
            if (TrendLines != null)
            {
                TrendLines.Clear();
            }
            // Markers are switched on only for column, spline area, spline, line and stacking area
            // charts; for every other chart type ShowMarker keeps whatever value it had.
            switch (this.ChartType)
            {
                case SeriesType.Column:
                case SeriesType.SplineArea:
                case SeriesType.Spline:
                case SeriesType.Line:
                case SeriesType.StackingArea:
                    ShowMarker = true;
                    break;
                default:
                    break;
            }
            // Grid line defaults depend on the chart type: column, spline area and stacking area
            // show both lines, the listed bar-like, line, area, scatter, bubble and stacked types
            // show only vertical lines, and any type not listed keeps its current grid line
            // settings.
            switch (this.ChartType)
            {
                case SeriesType.Column:
                case SeriesType.SplineArea:
                case SeriesType.StackingArea:
                    ShowHorizontalLine = true;
                    ShowVerticalLine = true;
                    break;
                case SeriesType.Bar:
                case SeriesType.Spline:
                case SeriesType.Line:
                case SeriesType.Area:
                case SeriesType.Scatter:
                case SeriesType.Bubble:
                case SeriesType.StackingColumn:
                case SeriesType.StackingBar:
                    ShowHorizontalLine = false;
                    ShowVerticalLine = true;
                    break;
            }

            // Both axis number formats return to no format with fresh MeasureFormat objects, which
            // DataEngineActiveColumnsChanged later reads to build the serialized axis formats.
            PrimaryAxisFormat = DataValueFormat.None;
            SecondaryAxisFormat = DataValueFormat.None;
            PrimaryAxisFormatProperties = new MeasureFormat();
            SecondaryAxisFormatProperties = new MeasureFormat();
            // The designer is told the active columns changed only when the engine, main window,
            // designer and report are all present; the null column argument presumably clears any
            // column selection, and nothing is notified when any piece is missing.
            if (DataEngine != null && _mainWindow != null && _mainWindow.DashboardDesigner != null && CurrentDashboardReport != null)
            {
                _mainWindow.DashboardDesigner.NotifyActiveColumnChanged(DataEngine, CurrentDashboardReport, null);
            }
            // Reset() runs while IsReset is still true; only afterwards is the flag cleared and
            // the widget refreshed, so the refresh sees the final default state.
            Reset();
            IsReset = false;
            Refresh();
        }

        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Reacts to a change of the engine's active columns. After filtering out notifications for
        /// other reports, it reconciles PlotAxisColumns with the report's plot measures, serializes
        /// three sets of number formats as JSON, recomputes the configuration flags used by the
        /// designer, rebinds data through DataBindArgument and rebuilds the AxisColumns, Measures
        /// and DimensionList collections. GetBasicChart relies on the fields set here, so it must
        /// run before the chart is rendered for new columns.
        /// </summary>
        public override void DataEngineActiveColumnsChanged(object sender, EngineChangedEventArgs args)
        {
            // The sender is expected to be the DashboardReport; blendingSourceNames stays an empty
            // list when no engine is attached, so the blending check below is then skipped.
            var productInfo = sender as DashboardReport;
            var blendingSourceNames = new List<string>();
            if (DataEngine != null)
                blendingSourceNames = DataDesignViewModel.GetBlendingDataSourcesAndSchemas(productInfo.ActiveReport).Item1;
            // The notification is ignored when this widget has no Tag, when the report uses
            // blended sources and the active report's data source is not among them, or when the
            // active report's name is not this widget's Tag. Example: with Tag "Report2" and an
            // active report named "Report1", the method returns here and no state changes.
            if (args != null && productInfo != null && ((Tag == null) || (blendingSourceNames.Count > 0 && !blendingSourceNames.Contains(productInfo.ActiveReport.DataSourceName)) || (Tag != null && productInfo.ActiveReport.ReportName != Tag.ToString())))
            {
                return;
            }
            // The base handler runs only for notifications that passed the filter above, and
            // before the local flags are recomputed.
            base.DataEngineActiveColumnsChanged(sender, args);
            // Adornment calculation is requested again, data weightage is not ignored, and the
            // list of selected values is emptied for the new column set.
            AdornmentCalculation = true;
            IgnoreDataWeightAge = false;
            _selectedValues = new List<string>();
            if (args != null && productInfo != null && DataEngine != null)
            {
                ShowWidgetInfo = false;
                // The report is looked up by the widget's Tag; plot-axis column elements are the
                // measures drawn as series.
                RelationalReport report = productInfo.Reports[Tag.ToString()];
                List<SchemaInfo> columnElement = report.ColumnElements.FindAll(i => i.AxisType == AxisType.PlotAxis);
                if (columnElement.Count > 0)
                {
                    // chartSchemaElement collects the unique names of the current plot measures so
                    // stale PlotAxisColumns entries can be removed afterwards.
                    var chartSchemaElement = new List<string>();
                    foreach (var item in columnElement)
                    {
                        // An entry keyed by the measure's caption is re-keyed to its unique column
                        // name, keeping its axis. Example: {"Sales":"SecondaryAxis"} with a
                        // measure captioned "Sales" and unique name "[Sales]" becomes
                        // {"[Sales]":"SecondaryAxis"}. The query runs over a ToDictionary copy, so
                        // removing and adding on PlotAxisColumns inside the loop does not break
                        // the enumeration.
                        var newKeys = from i in PlotAxisColumns.ToDictionary(i => i.Key, i => i.Value) where i.Key == item.Caption select i;
                        foreach (var key in newKeys)
                        {
                            // Re-keying happens only if the unique name is not yet a key, which
                            // prevents Add from throwing on a duplicate key.
                            if (PlotAxisColumns.Keys.All(i => !i.Equals(item.UniqueColumnName)))
                            {
                                PlotAxisColumns.Remove(key.Key);
                                PlotAxisColumns.Add(item.UniqueColumnName, key.Value);
                            }
                        }
                        // Any measure still without an entry is placed on the primary axis by
                        // default.
                        if (PlotAxisColumns.Count == 0 || PlotAxisColumns.Keys.All(i => !i.Equals(item.UniqueColumnName)))
                        {
                            PlotAxisColumns.Add(item.UniqueColumnName, "PrimaryAxis");
                        }
                        chartSchemaElement.Add(item.UniqueColumnName);
                    }
                    if (PlotAxisColumns.Count > 0)
                    {
                        // Keys that no longer belong to a plot measure are removed. The list is
                        // materialized with ToList first so PlotAxisColumns is not modified while
                        // the query over it is still being enumerated.
                        var plotAsixesToRemove = (from plotAxisColumns in PlotAxisColumns where !chartSchemaElement.Contains(plotAxisColumns.Key) select plotAxisColumns.Key).ToList();
                        for (var removeIndex = plotAsixesToRemove.Count - 1; removeIndex >= 0; removeIndex--)
                        {
                            PlotAxisColumns.Remove(plotAsixesToRemove[removeIndex]);
                        }
                    }
                    var javaScriptSerializer = new JavaScriptSerializer();

                    // Every measure without format properties gets a default format, so none is
                    // read as null.
                    foreach (var formatElement in columnElement)
                    {
                        if (formatElement.FormatProperties == null)
                        {
                            formatElement.FormatProperties = new MeasureFormat();
                        }
                    }

                    // The primary axis format is serialized as a one-element JSON array built from
                    // PrimaryAxisFormat and its properties; GetBasicChart later emits it as the
                    // script variable primaryaxisformat. Decimal points are written with the
                    // invariant culture.
                    ChartColumnFormats = new List<EjChartColumnFormat>();
                    var chartFormatter = new EjChartColumnFormat
                    {
                        StringFormat = PrimaryAxisFormat.ToString(),
                        Culture = PrimaryAxisFormatProperties.Culture,
                        DecimalPoints = PrimaryAxisFormatProperties.DecimalPoints.ToString(CultureInfo.InvariantCulture),
                        Unit = PrimaryAxisFormatProperties.Unit.ToString(),
                        Format =
                            GetStringFormat(PrimaryAxisFormat,
                                PrimaryAxisFormatProperties),
                        NegativeValueFormat =
                            PrimaryAxisFormatProperties.NegativeValueFormat.ToString(),
                        DecimalSeparator = PrimaryAxisFormatProperties.DecimalSeparator,
                        GroupSeparator = PrimaryAxisFormatProperties.GroupSeparator,
                        Prefix = PrimaryAxisFormatProperties.Prefix,
                        Suffix = PrimaryAxisFormatProperties.Suffix
                    };
                    ChartColumnFormats.Add(chartFormatter);
                    if (ChartColumnFormats.Count > 0)
                    {
                        // The Count check always passes right after the Add, so PrimaryAxisFormats
                        // is always rewritten here.
                        PrimaryAxisFormats = javaScriptSerializer.Serialize(ChartColumnFormats);
                    }


                    // ChartColumnFormats is replaced with a new list before each of the three
                    // serializations so each JSON array contains only its own entries.
                    ChartColumnFormats = new List<EjChartColumnFormat>();
                    var chartSecondaryFormatter = new EjChartColumnFormat
                    {
                        StringFormat = SecondaryAxisFormat.ToString(),
                        Culture = SecondaryAxisFormatProperties.Culture,
                        DecimalPoints = SecondaryAxisFormatProperties.DecimalPoints.ToString(CultureInfo.InvariantCulture),
                        Unit = SecondaryAxisFormatProperties.Unit.ToString(),
                        Format =
                            GetStringFormat(SecondaryAxisFormat,
                                SecondaryAxisFormatProperties),
                        NegativeValueFormat =
                            SecondaryAxisFormatProperties.NegativeValueFormat.ToString(),
                        DecimalSeparator = SecondaryAxisFormatProperties.DecimalSeparator,
                        GroupSeparator = SecondaryAxisFormatProperties.GroupSeparator,
                        Prefix = SecondaryAxisFormatProperties.Prefix,
                        Suffix = SecondaryAxisFormatProperties.Suffix
                    };
                    ChartColumnFormats.Add(chartSecondaryFormatter);

                    if (ChartColumnFormats.Count > 0)
                    {
                        SecondaryAxisFormats = javaScriptSerializer.Serialize(ChartColumnFormats);
                    }

                    // One format entry per plot measure, in the order of columnElement; the
                    // resulting array becomes the script variable columnformats. The loop above
                    // guarantees FormatProperties is non-null for each element used here.
                    ChartColumnFormats = new List<EjChartColumnFormat>();
                    foreach (var element in columnElement)
                    {
                        var chartFormatters = new EjChartColumnFormat
                        {
                            StringFormat = element.Format.ToString(),
                            Culture = element.FormatProperties.Culture,
                            DecimalPoints = element.FormatProperties.DecimalPoints.ToString(CultureInfo.InvariantCulture),
                            Unit = element.FormatProperties.Unit.ToString(),
                            Format =
                                GetStringFormat(element.Format, element.FormatProperties),
                            NegativeValueFormat = element.FormatProperties.NegativeValueFormat.ToString(),
                            DecimalSeparator = element.FormatProperties.DecimalSeparator,
                            GroupSeparator = element.FormatProperties.GroupSeparator,
                            Prefix = element.FormatProperties.Prefix,
                            Suffix = element.FormatProperties.Suffix
                        };
                        ChartColumnFormats.Add(chartFormatters);
                    }

                    if (ChartColumnFormats.Count > 0)
                    {
                        ColumnFormats = javaScriptSerializer.Serialize(ChartColumnFormats);
                    }

                }

                // A newly added column that is not a measure becomes the current schema info; a
                // newly added measure clears it, but only when the report has row elements. In
                // every other case the previous CurrentSchemaInfo is kept.
                if (args.AddedSchemaInfo != null && args.AddedSchemaInfo.AxisType != AxisType.PlotAxis)
                {
                    CurrentSchemaInfo = args.AddedSchemaInfo;
                }
                else if (args.AddedSchemaInfo != null && (args.AddedSchemaInfo.AxisType == AxisType.PlotAxis && report.RowElements.Count > 0))
                {
                    CurrentSchemaInfo = null;
                }

                // Custom legends for series are possible only with at least one measure and at
                // least one calculation; whether row elements exist does not change the result.
                IsCustomLegendEnableInSeriesBasicChart = (columnElement.Count > 0 && report.RowElements.Count == 0 &&
                                                          report.Calculations.Count > 0 && this != null) ||
                                                         (columnElement.Count > 0 && report.RowElements.Count > 0 &&
                                                          report.Calculations.Count > 0 && this != null);

                // Group legends survive only when they are possible and were already chosen;
                // otherwise general legends are used. Example:
                // IsCustomLegendEnableInSeriesBasicChart false and IsGroupCustomLegend true gives
                // IsGeneralCustomLegend true and IsGroupCustomLegend false.
                IsGeneralCustomLegend = !(IsCustomLegendEnableInSeriesBasicChart && IsGroupCustomLegend);
                IsGroupCustomLegend = !IsGeneralCustomLegend;
                IsSortMeasureEnable = (columnElement.Count > 0 && report.RowElements.Count == 0 && !(report.Calculations.Count < 0));
                // These flags drive which designer options are shown: configured when anything is
                // bound, multiple measures when there are two or more measures or any calculation,
                // drilldown only with two or more row elements plus a measure, and a category only
                // with both rows and measures.
                IsControlConfigured = (columnElement.Count > 0 || report.RowElements.Count > 0 || report.Calculations.Count > 0);
                IsPlotAxisEnable = (columnElement.Count > 0);
                IsMultipleMeasure = columnElement.Count > 1 || report.Calculations.Count > 0;
                IsDrilldownVisible = report.RowElements.Count > 1 && columnElement.Count > 0;
                IsCategoryEnable = (report.RowElements.Count != 0) && columnElement.Count > 0;
                ShowChartHeader = (columnElement.Count > 0 && (report.RowElements.Count > 0 || report.Calculations.Count > 0));
                // The chart header is shown only with measures plus rows or calculations; when it
                // is hidden the widget stops acting as a master filter.
                IsMasterFilter = ShowChartHeader ? IsMasterFilter : ShowChartHeader;
                // Stacking mode applies to the three stacking types, and only with measures and no
                // calculations.
                IsStackingChart = (ChartType == SeriesType.StackingArea || ChartType == SeriesType.StackingBar || ChartType == SeriesType.StackingColumn) && columnElement.Count > 0 && report.Calculations.Count == 0;

                // Trend-line availability is recalculated from the same notification and report.
                EnableTrendLine(args, report);

                var relativeFilter = new List<RelativeDateFilter>();
                // get the collection of filtercolumn based on RelativeDateTimeFilter for assigning related filter info
                relativeFilter.AddRange(report.RowElements.Where(i => (i.IsRelativeDateFilterApplied) && (i.RelativeDateItems != null && i.RelativeDateItems.Count != 0)).Select(j => j.RelativeDateItems.First().Filter).ToList());
                relativeFilter.AddRange(report.Calculations.Where(i => (i.IsRelativeDateFilterApplied) && (i.RelativeDateItems != null && i.RelativeDateItems.Count != 0)).Select(j => j.RelativeDateItems.First().Filter).ToList());


                // Stored high-data markers are kept only while their source still exists: the
                // column marker needs row elements and the series marker needs calculations,
                // otherwise each is cleared.
                ColumnWithHighData = report.RowElements.Count > 0 ? ColumnWithHighData : string.Empty;
                SeriesWithHighData = report.Calculations.Count > 0 ? SeriesWithHighData : string.Empty;
                // The engine's table is stored on the report as its active control table before
                // binding.
                report.ActiveControlTable = args.ItemsSource as DataTable;

                // Alerts are ignored when the current column is a non-top DateTime column, or when
                // the added column is not a top column and is already one of the report's row
                // elements or calculations.
                IgnoreAlert = (CurrentSchemaInfo != null && CurrentSchemaInfo.DataType == "DateTime" && !CurrentSchemaInfo.IsTop) || ((args.AddedSchemaInfo != null) && !args.AddedSchemaInfo.IsTop && (report.RowElements.Any(i => i.UniqueColumnName == args.AddedSchemaInfo.UniqueColumnName) || report.Calculations.Any(i => i.UniqueColumnName == args.AddedSchemaInfo.UniqueColumnName)));
                // With at most one row element the incoming table is bound directly. With more,
                // data is fetched again using only the plot measures, the first row element and
                // the calculations, so the chart receives data grouped by the first level only.
                // The last argument to DataBindArgument is true only if the added column is a
                // calculation.
                if (report.RowElements.Count <= 1)
                {
                    DataBindArgument(args.ItemsSource as DataTable, report, true);
                }
                else
                {
                    var charfilterColums = new List<SchemaInfo>();
                    charfilterColums.AddRange(columnElement);
                    charfilterColums.Add(report.RowElements[0]);
                    charfilterColums.AddRange(report.Calculations);
                    DataBindArgument(DataEngine.GetDataFromMainSource(report, charfilterColums, null, 1, 200, default(CancellationToken)), report, (args.AddedSchemaInfo != null) && (report.Calculations.Any(cal => cal.UniqueColumnName == args.AddedSchemaInfo.UniqueColumnName)));
                }
                // Both collections are rebuilt from scratch on every notification, so the fills
                // below always start from empty lists.
                AxisColumns = new ObservableCollection<AxisColumn>();
                Measures = new ObservableCollection<HeaderAliasPair>();
                #region update columns table to intellipanel

                if (AxisColumns.Count == 0)
                    foreach (SchemaInfo item in columnElement)
                    {
                        AxisColumns.Add(new AxisColumn
                        {
                            UniqueName = item.UniqueColumnName,
                            DisplayName = DataEngine.ConnectionType == ConnectionProviderType.OracleOledb ? item.Caption : (item.IsAggregation ? GetSummaryString("AGG") : GetSummaryString(item.SummaryType.ToString())) + item.Caption,
                        });
                    }

                // Stacking charts get an extra "All" entry in the measure list; for other charts
                // any "All" entry is removed.
                if (Measures.Count == 0 && IsStackingChart)
                {
                    Measures.Add(new HeaderAliasPair { UniqueColumnName = "All", Alias = "All" });
                }
                else if (!IsStackingChart)
                {
                    if (Measures.Any(i => i.UniqueColumnName == "All"))
                    {
                        Measures.Remove(Measures.First(i => i.UniqueColumnName == "All"));
                    }
                }
                // Each plot measure not already listed is added once, with an alias such as "Sales
                // (Sum)" built from caption and summary type; Oracle OLE DB connections use the
                // caption alone.
                foreach (SchemaInfo item in columnElement.Where(item => Measures.All(i => i.UniqueColumnName != item.UniqueColumnName)))
                {
                    Measures.Add(new HeaderAliasPair
                    {
                        Alias = item.Caption + ((DataEngine.ConnectionType == ConnectionProviderType.OracleOledb) ? "" : (" (" + item.SummaryType + ")")),
                        UniqueColumnName = item.UniqueColumnName
                    });
                }
                // Only for Oracle OLE DB connections, row elements and calculations are appended
                // to DimensionList, skipping unique names already present; the list is not cleared
                // first, so earlier entries remain.
                if (DataEngine.ConnectionType == ConnectionProviderType.OracleOledb)
                {
                    foreach (SchemaInfo item in report.RowElements.Where(item => DimensionList.All(i => i.UniqueColumnName != item.UniqueColumnName)))
                    {
                        DimensionList.Add(new HeaderAliasPair
                        {
                            Alias = item.Caption,
                            UniqueColumnName = item.UniqueColumnName
                        });
                    }
                    foreach (SchemaInfo item in report.Calculations.Where(item => DimensionList.All(i => i.UniqueColumnName != item.UniqueColumnName)))
                    {
                        DimensionList.Add(new HeaderAliasPair
                        {
                            Alias = item.Caption,
                            UniqueColumnName = item.UniqueColumnName
                        });
                    }
                }
                #endregion
            }
            // PreviousState is cleared at the end of every call, including the ignored ones that
            // reach this line.
            PreviousState = string.Empty;
        }

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// Prepares a report whose first row element and first calculation act as the measures. The
        /// column type changes are made on the caller's report itself, before cloning, so they
        /// persist on it: every Measure column element becomes Value, and the first row element and
        /// first calculation become Measure.
        /// </summary>
        private static RelationalReport GetRelationalReport(RelationalReport report)
        {
            foreach (var column in report.ColumnElements)
            {
                if (column.ColumnType == FieldType.Measure)
                {
                    column.ColumnType = FieldType.Value;
                }
            }
            if (report.RowElements.Count > 0)
            {
                report.RowElements[0].ColumnType = FieldType.Measure;
            }
            if (report.Calculations.Count > 0)
            {
                report.Calculations[0].ColumnType = FieldType.Measure;
            }
            // Only the clone is trimmed: when it has both column elements and row elements, all
            // but the first row element are dropped, so the returned report has at most one row
            // level.
            var tempReport = (RelationalReport)report.Clone();
            if (tempReport.ColumnElements.Count > 0 && tempReport.RowElements.Count > 0)
            {
                SchemaInfo tempRow = tempReport.RowElements[0];
                tempReport.RowElements.Clear();
                tempReport.RowElements.Add(tempRow);
            }

            return tempReport;
        }

        #endregion Private Methods

        /// <summary>
        /// Events are hooked and every collection the widget enumerates is created up front, so
        /// ResetProperties, GetBasicChart and Dispose find non-null collections on a fresh
        /// instance. Only CustomComparisonTypes gets a change handler here.
        /// </summary>
        public DashboardEjChart()
        {
            Loaded += DashboardEjChart_Loaded;
            SizeChanged += DashboardEjChart_SizeChanged;
            CustomLegends = new ObservableCollection<CustomLegend>();
            SeriesCustomLegends = new ObservableCollection<CustomLegend>();
            GroupCustomLegends = new ObservableCollection<CustomLegend>();
            CustomComparisonTypes = new ObservableCollection<CustomChartType>();
            SeriesColorPalette = new ObservableCollection<SeriesColor>();
            TrendLines = new ObservableCollection<TrendLine>();
            CustomComparisonTypes.CollectionChanged += CustomComparisonTypes_CollectionChanged;
            ControlType = ControlTypeConstants.EjChart;
        }

        /// <summary>
        /// Any resize shows the loading indicator; when AutoFit is on or drilldown was applied, the
        /// drilldown flag is cleared.
        /// </summary>
        private void DashboardEjChart_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            ShowLoadingIndicator = true;
            if (AutoFit || HasDrillDownApplied)
                HasDrillDownApplied = false;
        }

        /// <summary>
        /// The embedded browser accepts input only while the widget is in control design mode, and
        /// a refresh is started on load if the browser has not been initialized yet.
        /// </summary>
        private void DashboardEjChart_Loaded(object sender, RoutedEventArgs e)
        {
            WebBrowser.IsEnabled = IsInControlDesign;
            if (!WebBrowser.IsBrowserInitialized)
                Refresh();
        }

        /// <summary>
        /// Builds the complete HTML page for the chart. It starts from GetChartProperties, sizes
        /// the chart from the control size, creates series from the report named by Tag in one of
        /// four layouts, applies axis titles and ranges, serializes everything with SerializeObject
        /// and appends script globals for legends, formats and dimensions. It returns null when
        /// serialization yields an empty string. It also rewrites several properties (axis titles,
        /// custom texts, IsShowSecondaryAxis, SeriesColorIndex), so calling it has side effects.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals")]
        internal string GetBasicChart()
        {
            // The backups are replaced with empty collections on every call; they receive the live
            // collections only in the data design branch below.
            var ejChart = GetChartProperties(0, true);

            _selectedValues = new List<string>();
            var chartDimensions = new List<string>();
            SeriesColorPalatteBackup = new ObservableCollection<SeriesColor>();
            CustomLegendBackup = new ObservableCollection<CustomLegend>();
            InSeriesCustomLegendBackupForBasicChart = new ObservableCollection<CustomLegend>();
            InGroupCustomLegendBackupForBasicChart = new ObservableCollection<CustomLegend>();
            CustomChartTypesBackup = new ObservableCollection<CustomChartType>();
            if (this.ActualHeight > 0)
            {
                // Width and height are the actual size minus 5, divided by 100 and multiplied by
                // the scaling factor, formatted with the invariant culture. Example: ActualHeight
                // 405 with ScalingFactorY 1 gives (405 - 5) / 100 * 1 = "4". A size of 0 leaves
                // the value from GetChartProperties.
                ejChart.Size.Height = Convert.ToString(((this.ActualHeight - 5) / 100) * ScalingFactorY, CultureInfo.InvariantCulture);
            }
            if (this.ActualWidth > 0)
            {
                ejChart.Size.Width = Convert.ToString(((this.ActualWidth - 5) / 100) * ScalingFactorX, CultureInfo.InvariantCulture);
            }
            ejChart.Margin = new Margin { Bottom = -5, Left = 5, Top = -5 };
            // Clicking a point calls the script function chartonclick only when the widget is a
            // master filter; the drilldown branches below may switch it to onclick.
            ejChart.PointRegionClick = IsMasterFilter ? "chartonclick" : null;
            IsShowSecondaryAxis = false;
            bool isSecondaryAxis = false;
            var report = new RelationalReport();
            // Series are built only when an engine and data exist and the Tag names a found
            // report; otherwise report stays an empty RelationalReport and the chart is serialized
            // without series.
            if (DataEngine != null && ItemsSource != null)
            {
                var foundReport = CurrentDashboardReport.Reports.FindReportByName(Convert.ToString(Tag, CultureInfo.InvariantCulture));
                if (foundReport != null)
                {
                    report = foundReport;

                    List<SchemaInfo> columnElement =
                    report.ColumnElements.FindAll(i => i.AxisType == AxisType.PlotAxis);
                    List<SchemaInfo> bubbleElement =
                        report.ColumnElements.FindAll(i => i.AxisType == AxisType.BubbleAxis);
                    // In data design mode the live legend, trend-line, comparison-type and palette
                    // collections are moved into the backup fields and replaced by new empty ones,
                    // with their change handlers attached again, so the design view builds from
                    // empty collections while the originals are kept. The selection indexes are
                    // reset to the first entry.
                    if (IsDataDesign)
                    {
                        CustomLegendBackup = CustomLegends;
                        InSeriesCustomLegendBackupForBasicChart = SeriesCustomLegends;
                        InGroupCustomLegendBackupForBasicChart = GroupCustomLegends;
                        CustomChartTypesBackup = CustomComparisonTypes;
                        TrendLineBackup = TrendLines;
                        TrendLines = new ObservableCollection<TrendLine>();
                        CustomLegends = new ObservableCollection<CustomLegend>();
                        SeriesCustomLegends = new ObservableCollection<CustomLegend>();
                        GroupCustomLegends = new ObservableCollection<CustomLegend>();
                        CustomComparisonTypes = new ObservableCollection<CustomChartType>();
                        CustomComparisonTypes.CollectionChanged += CustomComparisonTypes_CollectionChanged;
                        CustomLegends.CollectionChanged += CustomLegends_CollectionChanged;
                        SeriesCustomLegends.CollectionChanged += SeriesCustomLegends_CollectionChanged;
                        GroupCustomLegends.CollectionChanged += GroupCustomLegends_CollectionChanged;
                        TrendLines.CollectionChanged += TrendLines_CollectionChanged;
                        SeriesColorPalatteBackup = SeriesColorPalette;
                        SeriesColorPalette = new ObservableCollection<SeriesColor>();
                        SeriesColorPalette.CollectionChanged += SeriesColorPalette_CollectionChanged;
                        CustomLegendSelectedIndex = 0;
                        TrendLineSeriesSelectedIndex = 0;
                    }

                    // chartDimensions holds the unique names of all row elements and calculations;
                    // it is emitted at the end as window.chartDimension.
                    report.RowElements.ForEach(i => chartDimensions.Add(i.UniqueColumnName));
                    report.Calculations.ForEach(i => chartDimensions.Add(i.UniqueColumnName));
                    // Without measures all secondary axis titles and custom texts are cleared.
                    if (columnElement.Count == 0)
                    {
                        SecondaryAxisCustomText = string.Empty;
                        SecondaryAxisTitle = string.Empty;
                        SecondaryYAxisCustomText = string.Empty;
                        SecondaryYAxisTitle = string.Empty;
                    }
                    if (columnElement.Count > 0)
                    {
                        // Series are drawn side by side for every type except the stacked and 100%
                        // stacked variants, which must stack on top of each other.
                        ejChart.SideBySideSeriesPlacement = ChartType != SeriesType.StackingArea
                                                            && ChartType != SeriesType.StackingArea100
                                                            && ChartType != SeriesType.StackingBar
                                                            && ChartType != SeriesType.StackingBar100
                                                            && ChartType != SeriesType.StackingColumn
                                                            && ChartType != SeriesType.StackingColumn100;
                        // The plain value label format is set only for types that are not 100%
                        // stacked.
                        if (ChartType != SeriesType.StackingColumn100 && ChartType != SeriesType.StackingBar100 && ChartType != SeriesType.StackingArea100)
                        {
                            ejChart.PrimaryYAxis.LabelFormat = "{value}";
                        }
                        // columnType maps each measure's unique name to its display title, built
                        // like the AxisColumns names. Bubble measures are added to the same map;
                        // two measures sharing a unique name would make ToDictionary or Add throw.
                        var columnType = columnElement.ToDictionary(column => column.UniqueColumnName, column => DataEngine.ConnectionType != ConnectionProviderType.OracleOledb ? (column.IsAggregation ? GetSummaryString("AGG") : GetSummaryString(column.SummaryType.ToString())) + column.Caption : column.Caption);
                        if (bubbleElement != null)
                            foreach (var column in bubbleElement.ToDictionary(column => column.UniqueColumnName, column => DataEngine.ConnectionType != ConnectionProviderType.OracleOledb ? (column.IsAggregation ? GetSummaryString("AGG") : GetSummaryString(column.SummaryType.ToString())) + column.Caption : column.Caption))
                            {
                                columnType.Add(column.Key, column.Value);
                            }

                        Title ejChartPrimaryAxisTitle = ejChart.PrimaryYAxis.Title;
                        // The value axis title is the secondary custom text when set; otherwise
                        // the single measure's prefixed caption, or the generic values text when
                        // there are several measures.
                        ejChartPrimaryAxisTitle.Text =
                            !string.IsNullOrEmpty(SecondaryAxisCustomText)
                                ? SecondaryAxisCustomText
                                : (columnElement.Count <= 1
                                    ? (DataEngine.ConnectionType != ConnectionProviderType.OracleOledb
                                        ? (columnElement[0].IsAggregation
                                            ? GetSummaryString("AGG")
                                            : GetSummaryString(columnElement[0].SummaryType.ToString())) +
                                          columnElement[0].Caption
                                        : columnElement[0].Caption)
                                    : ResourceWrapper.LegendTextValues);

                        // SecondaryAxisTitle keeps the computed value-axis title without
                        // considering custom text; the default-title sync after the branches
                        // compares against it.
                        SecondaryAxisTitle = (columnElement.Count <= 1
                            ? (DataEngine.ConnectionType != ConnectionProviderType.OracleOledb
                                ? (columnElement[0].IsAggregation
                                    ? GetSummaryString("AGG")
                                    : GetSummaryString(columnElement[0].SummaryType.ToString())) +
                                  columnElement[0].Caption
                                : columnElement[0].Caption)
                            : ResourceWrapper.LegendTextValues);
                        // Layout choice: rows with calculations go to ChartCalculationCount, rows
                        // alone give one series per measure with the first row element on the x
                        // axis, calculations alone go to ChartRowCount, and neither gives one
                        // series per measure on a single category.
                        if (report.RowElements.Count > 0)
                        {
                            string argumentField = report.RowElements[0].Caption;
                            string argumentColumn = report.RowElements[0].UniqueColumnName;
                            if (report.Calculations.Count > 0)
                            {
                                ChartCalculationCount(report, ejChart, argumentField, columnType, argumentColumn);
                            }
                            else
                            {
                                ejChart.PrimaryXAxis.Title.Text = argumentField;
                                if (ItemsSource.Rows.Count > 0)
                                {
                                    PlotAxisSettingsForColumnAndRows(report, ItemsSource, columnType);
                                }
                                PrimaryAxisTitle = argumentField;
                                ejChart.PrimaryXAxis.Title.Text = PrimaryAxisCustomText;
                                // count is the measure's position in columnElement; it pairs the
                                // measure with the bubble measure at the same position and decides
                                // which tooltip format is used.
                                int count = 0;
                                foreach (var item in columnElement)
                                {
                                    var seriesElement = columnType.First(j => j.Key == item.UniqueColumnName);
                                    Series ejSeries = GetChartSeries(seriesElement.Value, item.UniqueColumnName, string.Empty,
                                        string.Empty, string.Empty, ejChart);
                                    GetChartTrendLine(item.UniqueColumnName, seriesElement.Value, ejSeries);
                                    var plotColumnDict = PlotAxisColumns.First(k => k.Key == item.UniqueColumnName);
                                    // A measure's axis comes from PlotAxisColumns; First throws if
                                    // the measure has no entry, which
                                    // DataEngineActiveColumnsChanged prevents by adding one for
                                    // each plot measure. Series are bound to a named axis only
                                    // when both y axes are shown and measures are split between
                                    // the two axes.
                                    isSecondaryAxis = plotColumnDict.Value.Equals("SecondaryAxis");
                                    if (ShowYAxis && ShowSecondaryYAxis && !IsAllSecondary && !IsAllPrimary)
                                    {
                                        ejSeries.YAxisName = isSecondaryAxis ? SecondaryMaxPointYAxisName : PrimaryMaxPointYAxisName;
                                    }
                                    // The sorted table is requested again for every measure, and
                                    // drilldown clicks are enabled only when drilldown is on and
                                    // there are at least two row elements.
                                    DataTable dtSequence = GetSortingMeasureChartTable(ItemsSource);
                                    if (EnableDrilldown && report.RowElements.Count > 1)
                                    {
                                        ejChart.PointRegionClick = "onclick";
                                    }
                                    // The n-th plot measure takes its bubble size from the n-th
                                    // bubble measure; measures beyond the bubble count get no
                                    // bubble partner.
                                    var bubbleItem = count < bubbleElement.Count ? bubbleElement[count] : null;
                                    foreach (DataRow dr in dtSequence.Rows)
                                    {
                                        double tempResult = 0;
                                        // For 100% stacked types the row total is the sum of
                                        // absolute values of every numeric cell except the
                                        // argument column; text, DateTime and TimeSpan cells are
                                        // skipped. Example: cells 30, -10 and 80 give a total of
                                        // 120.
                                        if (ChartType == SeriesType.StackingColumn100 || ChartType == SeriesType.StackingBar100 || ChartType == SeriesType.StackingArea100)
                                        {
                                            for (int j = 0; j < dr.ItemArray.Length; j++)
                                            {
                                                if (dtSequence.Columns.Count > j && (!string.Equals(dtSequence.Columns[j].ColumnName, argumentColumn) && dr[j].GetType() != typeof(string) && dr[j].GetType() != typeof(DateTime) && dr[j].GetType() != typeof(TimeSpan)))
                                                {
                                                    tempResult += (dr[j] != DBNull.Value && dr[j] != null) ? Math.Abs(Convert.ToDouble(dr[j], CultureInfo.InvariantCulture)) : 0;
                                                }


                                            }
                                        }
                                        // A zero total becomes 1 so the percentage division below
                                        // never divides by zero; an all-zero row then shows 0%.
                                        if (tempResult == 0)
                                        {
                                            tempResult = 1;
                                        }
                                        var point = new Points
                                        {
                                        };
                                        // X labels read "(Null)" for null cells and "(Blanks)" for
                                        // empty strings; otherwise the text is used with double
                                        // quotes turned into single quotes.
                                        point.X = dr[argumentColumn] is DBNull || dr[argumentColumn] == null ? "(Null)"
                                           : String.IsNullOrEmpty(Convert.ToString(dr[argumentColumn], CultureInfo.InvariantCulture)) ? "(Blanks)"
                                           : Convert.ToString(dr[argumentColumn], CultureInfo.InvariantCulture).Replace('"', '\'');

                                        double tempYVal = 0.0;
                                        // Y is parsed with the invariant culture allowing
                                        // thousands separators; if parsing fails, TryParse leaves
                                        // tempYVal at 0, so non-numeric text plots as 0, as do
                                        // null cells. Example: a string cell "1,234.5" yields
                                        // 1234.5.
                                        point.Y = dr[item.UniqueColumnName] != DBNull.Value && dr[item.UniqueColumnName] != null ? double.TryParse(Convert.ToString(dr[item.UniqueColumnName], CultureInfo.InvariantCulture), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out tempYVal) ? Convert.ToDouble(dr[item.UniqueColumnName], CultureInfo.InvariantCulture) : tempYVal : 0;

                                        // With a 100% stacked type and a percentage format, the
                                        // label is value / row total * 100 with the measure's
                                        // decimal places plus "%". Example: 30 of 120 with 1
                                        // decimal gives "25.0%". Otherwise
                                        // GetFormattedTextForBasicChart formats the raw value.
                                        // Custom adornment text is appended in both cases when
                                        // enabled.
                                        point.Text = (ChartType == SeriesType.StackingArea100 || ChartType == SeriesType.StackingColumn100 || ChartType == SeriesType.StackingBar100) && item.FormatProperties.FormatType == DataValueFormat.Percentage
                                                        ? (dr[item.UniqueColumnName] == DBNull.Value
                                                            ? string.Empty
                                                            : (Convert.ToDouble(dr[item.UniqueColumnName] ?? 0) / tempResult * 100).ToString("N" + item.FormatProperties.DecimalPoints, CultureInfo.InvariantCulture) + "%" + (ShowAdornmentInfo && IsAdornmentCustomText ? " " + AdornmentCustomText : string.Empty))
                                                        : (GetFormattedTextForBasicChart(
                                                                    (dr[item.UniqueColumnName] != DBNull.Value && dr[item.UniqueColumnName] != null ? double.TryParse(Convert.ToString(dr[item.UniqueColumnName], CultureInfo.InvariantCulture), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out tempYVal) ? Convert.ToDouble(dr[item.UniqueColumnName], CultureInfo.InvariantCulture) : tempYVal : 0),
                                                                        item) +
                                                          (ShowAdornmentInfo && IsAdornmentCustomText
                                                              ? " " + AdornmentCustomText
                                                              : string.Empty));
                                        // Bubble points take their size from the paired bubble
                                        // measure, and the label gets the formatted size appended
                                        // after the U+007F character; without a partner the y
                                        // value is used as the size and the label is left as is.
                                        if (ChartType == SeriesType.Bubble && bubbleItem != null)
                                        {
                                            double tempSizeVal = 0.0;
                                            point.Size = dr[bubbleItem.UniqueColumnName] != DBNull.Value && dr[bubbleItem.UniqueColumnName] != null ? double.TryParse(Convert.ToString(dr[bubbleItem.UniqueColumnName], CultureInfo.InvariantCulture), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out tempSizeVal) ? Convert.ToDouble(dr[bubbleItem.UniqueColumnName], CultureInfo.InvariantCulture) : tempSizeVal : 0;
                                            point.Text = point.Text + "\u007F" + GetFormattedTextForBasicChart(dr[bubbleItem.UniqueColumnName] != DBNull.Value && dr[bubbleItem.UniqueColumnName] != null ? double.TryParse(Convert.ToString(dr[bubbleItem.UniqueColumnName], CultureInfo.InvariantCulture), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out tempSizeVal) ? Convert.ToDouble(dr[bubbleItem.UniqueColumnName], CultureInfo.InvariantCulture) : tempSizeVal : 0, bubbleItem);
                                        }
                                        else if (ChartType == SeriesType.Bubble && bubbleItem == null)
                                        {
                                            point.Size = dr[item.UniqueColumnName] != DBNull.Value && dr[item.UniqueColumnName] != null ? double.TryParse(Convert.ToString(dr[item.UniqueColumnName], CultureInfo.InvariantCulture), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out tempYVal) ? Convert.ToDouble(dr[item.UniqueColumnName], CultureInfo.InvariantCulture) : tempYVal : 0;

                                        }
                                        ejSeries.Points.Add(point);

                                    }
                                    // Tooltip formats use the chart's #point.x# and #point.text#
                                    // placeholders; when a bubble partner exists, the <yValue> and
                                    // <bubbleValue> tokens are written instead and left for the
                                    // page script.
                                    ejSeries.Tooltip.Format = count < bubbleElement.Count
                                        ? argumentField + " : #point.x#<br/>" + seriesElement.Value + " : <yValue><br/>" +
                                          columnType.First(j => j.Key == bubbleElement[count].UniqueColumnName).Value + " : <bubbleValue>"
                                        : argumentField + " : #point.x#<br/>" + seriesElement.Value + " : #point.text#";
                                    ejChart.Series.Add(ejSeries);
                                    count++;
                                }
                                // Set the Secondary Axis
                                if (!string.IsNullOrEmpty(SecondaryMaxPointYAxisName) &&
                                    !string.IsNullOrEmpty(PrimaryMaxPointYAxisName))
                                {
                                    // A separate secondary axis is added only when both axis names
                                    // are set. Each axis title is the single measure's name, or
                                    // the generic values text when more than one measure shares
                                    // that axis, and a custom secondary y text overrides it.
                                    IsShowSecondaryAxis = true;
                                    string secondarytitle = PlotAxisColumns.Values.Count(i => i.Equals("SecondaryAxis")) > 1
                                        ? ResourceWrapper.LegendTextValues
                                        : SecondaryMaxPointYAxisName;
                                    string primarytitle = PlotAxisColumns.Values.Count(i => i.Equals("PrimaryAxis")) > 1
                                        ? ResourceWrapper.LegendTextValues
                                        : PrimaryMaxPointYAxisName;
                                    // The opposed axis takes its visibility, grid lines and font
                                    // size from the widget settings; its title visibility casts
                                    // ShowSecondaryYAxisTitle, which must hold a value. Bar and
                                    // stacking bar basic charts orient both value axes
                                    // horizontally.
                                    ejChart.Axes.Add(new Axis
                                    {

                                        Visible = ShowSecondaryYAxis,
                                        Font =
                                        {
                                            FontFamily = ResourceWrapper.ChartDefaultFontFamily,
                                            FontSize=SecondaryValueAxisLabelFontSize,
                                            Color = "#636363"
                                        },
                                        OpposedPosition = true,
                                        Orientation = (ChartType == SeriesType.StackingBar || ChartType == SeriesType.Bar) && IsBasicChartType ? "Horizontal" : "Vertical",
                                        Title =
                                        {
                                            Visible = (bool)ShowSecondaryYAxisTitle,
                                            EnableTrim = true,
                                            Text =
                                                !string.IsNullOrEmpty(SecondaryYAxisCustomText)
                                                    ? SecondaryYAxisCustomText
                                                    : secondarytitle,
                                            Font =
                                            {
                                                FontSize = "10",
                                                Color = "#636363"
                                            }
                                        },
                                        Name = SecondaryMaxPointYAxisName,
                                        MajorGridLines =
                                        {
                                            Visible = ShowSecondaryAxisGridLine,
                                            Color = "#dfdfdf"
                                        },
                                        AxisLine =
                                        {
                                            Color = "#bdbdbd"
                                        },
                                        Range = SetSecondaryAxisRange()
                                    });
                                    // The primary value axis is named so series can bind to it,
                                    // and the two computed titles are stored in
                                    // SecondaryYAxisTitle and SecondaryAxisTitle for the
                                    // default-title sync below.
                                    ejChart.PrimaryYAxis.Name = PrimaryMaxPointYAxisName;
                                    ejChart.PrimaryYAxis.Title.Text = primarytitle;
                                    ejChart.PrimaryYAxis.Orientation = (ChartType == SeriesType.StackingBar || ChartType == SeriesType.Bar) && IsBasicChartType ? "Horizontal" : "Vertical";
                                    SecondaryYAxisTitle = secondarytitle;
                                    SecondaryAxisTitle = primarytitle;
                                }
                                else if (IsAllSecondary && !IsAllPrimary)
                                {
                                    // When every measure is on the secondary axis, no extra axis
                                    // is added; the primary value axis is drawn on the opposite
                                    // side instead.
                                    ejChart.PrimaryYAxis.OpposedPosition = true;
                                }

                                if (string.IsNullOrEmpty(SecondaryMaxPointYAxisName) && !IsShowSecondaryAxis)
                                {
                                    // Without a secondary axis its stored range is discarded.
                                    SecondaryAxisRange = null;
                                }
                            }
                        }
                        else if (report.Calculations.Count > 0)
                        {
                            // With calculations but no row elements, the first calculation's
                            // caption becomes the computed x title and ChartRowCount builds the
                            // series from the sorted table, but only when that table has rows.
                            string seriesField = report.Calculations[0].UniqueColumnName;
                            ejChart.PrimaryXAxis.Title.Text = report.Calculations[0].Caption;
                            PrimaryAxisTitle = report.Calculations[0].Caption;
                            ejChart.PrimaryXAxis.Title.Text = PrimaryAxisCustomText;
                            DataTable tempDt = GetSortingMeasureChartTable(ItemsSource);
                            string secondaryAxisTitle = string.Empty;
                            string primaryAxisTitle = string.Empty;
                            if (tempDt.Rows.Count > 0)
                            {
                                // The two empty title strings are passed by value, so values
                                // ChartRowCount assigns to its own parameters do not come back
                                // here; the titles it needs are stored on the properties instead.
                                ChartRowCount(report, seriesField, columnType, tempDt, secondaryAxisTitle, primaryAxisTitle, ejChart);
                            }
                        }
                        else
                        {
                            // With only measures the x title is empty unless custom text exists;
                            // PrimaryAxisTitle is cleared only when there is no custom text.
                            ejChart.PrimaryXAxis.Title.Text = "";
                            if (string.IsNullOrEmpty(PrimaryAxisCustomText))
                            {
                                PrimaryAxisTitle = "";
                            }
                            else
                            {
                                ejChart.PrimaryXAxis.Title.Text = PrimaryAxisCustomText;
                            }
                            if (ItemsSource.Rows.Count > 0)
                            {
                                PlotAxisSettingsForColumnAndRows(report, ItemsSource, columnType);
                            }
                            int count = 0;
                            foreach (var item in columnElement)
                            {
                                var seriesElement = columnType.First(j => j.Key == item.UniqueColumnName);
                                Series ejSeries = GetChartSeries(seriesElement.Value, item.UniqueColumnName, string.Empty,
                                    string.Empty, string.Empty, ejChart);
                                var plotColumnDict = PlotAxisColumns.First(k => k.Key == item.UniqueColumnName);
                                isSecondaryAxis = plotColumnDict.Value.Equals("SecondaryAxis");
                                if (ShowYAxis && ShowSecondaryYAxis && !IsAllSecondary && !IsAllPrimary)
                                {
                                    ejSeries.YAxisName = isSecondaryAxis ? SecondaryMaxPointYAxisName : PrimaryMaxPointYAxisName;
                                }
                                DataTable dtSequence = GetSortingMeasureChartTable(ItemsSource);
                                // Points are added only when the sorted table has rows; an empty
                                // table leaves the series empty but it is still added to the
                                // chart.
                                if (dtSequence.Rows.Count > 0)
                                {
                                    var bubbleItem = count < bubbleElement.Count ? bubbleElement[count] : null;
                                    foreach (DataRow dr in dtSequence.Rows)
                                    {
                                        double tempResult = 0;
                                        // Here the 100% stacked total adds the absolute value of
                                        // every non-text cell in the row, since no argument column
                                        // exists in this layout.
                                        if (ChartType == SeriesType.StackingColumn100 || ChartType == SeriesType.StackingBar100 || ChartType == SeriesType.StackingArea100)
                                        {
                                            for (int j = 0; j < dr.ItemArray.Length; j++)
                                            {
                                                if (dr[j].GetType() != typeof(string))
                                                {
                                                    tempResult += (dr[j] != DBNull.Value && dr[j] != null) ? Math.Abs(Convert.ToDouble(dr[j], CultureInfo.InvariantCulture)) : 0;
                                                }
                                            }
                                        }
                                        if (tempResult == 0)
                                        {
                                            tempResult = 1;
                                        }
                                        // Every point shares the single category name from
                                        // resources, so each measure becomes one bar or point at
                                        // the same x position. Y is converted directly with the
                                        // invariant culture; null cells give 0.
                                        var point = new Points
                                        {
                                            X = ResourceWrapper.ChartXAxisNameOnlyColumnElements,
                                            Y = dr[item.UniqueColumnName] != DBNull.Value && dr[item.UniqueColumnName] != null ? Convert.ToDouble(dr[item.UniqueColumnName], CultureInfo.InvariantCulture) : 0,
                                        };
                                        point.Text = (ChartType == SeriesType.StackingArea100 || ChartType == SeriesType.StackingColumn100 || ChartType == SeriesType.StackingBar100) && item.FormatProperties.FormatType == DataValueFormat.Percentage
                                                        ? (dr[item.UniqueColumnName] == DBNull.Value ? string.Empty : (Convert.ToDouble(dr[item.UniqueColumnName]) / tempResult * 100).ToString("N" + item.FormatProperties.DecimalPoints, CultureInfo.InvariantCulture) + "%" + (ShowAdornmentInfo && IsAdornmentCustomText ? " " + AdornmentCustomText : string.Empty))
                                                        : (GetFormattedTextForBasicChart(
                                                                    (dr[item.UniqueColumnName] != DBNull.Value && dr[item.UniqueColumnName] != null ? Convert.ToDouble(dr[item.UniqueColumnName], CultureInfo.InvariantCulture) : 0),
                                                                        item) +
                                                          (ShowAdornmentInfo && IsAdornmentCustomText
                                                              ? " " + AdornmentCustomText
                                                              : string.Empty));
                                        if (ChartType == SeriesType.Bubble && bubbleItem != null)
                                        {
                                            point.Size = dr[bubbleItem.UniqueColumnName] != DBNull.Value && dr[bubbleItem.UniqueColumnName] != null ? Convert.ToDouble(dr[bubbleItem.UniqueColumnName], CultureInfo.InvariantCulture) : 0;
                                            point.Text = point.Text + "\u007F" + GetFormattedTextForBasicChart(dr[bubbleItem.UniqueColumnName] != DBNull.Value && dr[bubbleItem.UniqueColumnName] != null ? Convert.ToDouble(dr[bubbleItem.UniqueColumnName], CultureInfo.InvariantCulture) : 0, bubbleItem);
                                        }
                                        else if (ChartType == SeriesType.Bubble && bubbleItem == null)
                                        {
                                            point.Size = dr[item.UniqueColumnName] != DBNull.Value && dr[item.UniqueColumnName] != null ? Convert.ToDouble(dr[item.UniqueColumnName], CultureInfo.InvariantCulture) : 0;
                                        }
                                        ejSeries.Points.Add(point);
                                    }
                                }
                                // Scatter markers are drawn borderless at half opacity.
                                if (ChartType == SeriesType.Scatter)
                                {
                                    ejSeries.Marker.Border.Width = 0;
                                    ejSeries.Marker.Opacity = 0.5;
                                }

                                // Tooltips here have no x part because there is only one category.
                                ejSeries.Tooltip.Format = count < bubbleElement.Count
                                    ? seriesElement.Value + " : <yValue><br/>" + columnType.First(j => j.Key == bubbleElement[count].UniqueColumnName).Value + " : <bubbleValue>"
                                    : seriesElement.Value + " : #point.text#";

                                ejChart.Series.Add(ejSeries);
                                count++;
                            }
                            // Set the Secondary Axis
                            if (!string.IsNullOrEmpty(SecondaryMaxPointYAxisName) &&
                                !string.IsNullOrEmpty(PrimaryMaxPointYAxisName))
                            {
                                // Same secondary axis setup as in the rows-only layout: the axis
                                // is added only when both axis names are set, and titles fall back
                                // to the generic values text when several measures share an axis.
                                IsShowSecondaryAxis = true;
                                string secondarytitle = PlotAxisColumns.Values.Count(i => i.Equals("SecondaryAxis")) > 1
                                    ? ResourceWrapper.LegendTextValues
                                    : SecondaryMaxPointYAxisName;
                                string primarytitle = PlotAxisColumns.Values.Count(i => i.Equals("PrimaryAxis")) > 1
                                    ? ResourceWrapper.LegendTextValues
                                    : PrimaryMaxPointYAxisName;
                                ejChart.Axes.Add(new Axis
                                {

                                    Visible = ShowSecondaryYAxis,
                                    Font =
                                    {
                                        FontFamily = ResourceWrapper.ChartDefaultFontFamily,
                                        FontSize=SecondaryValueAxisLabelFontSize,
                                        Color = "#636363"
                                    },
                                    OpposedPosition = true,
                                    Orientation = (ChartType == SeriesType.StackingBar || ChartType == SeriesType.Bar) && IsBasicChartType ? "Horizontal" : "Vertical",
                                    Title =
                                    {
                                        Visible = (bool)ShowSecondaryYAxisTitle,
                                        EnableTrim = true,
                                        Text =
                                            !string.IsNullOrEmpty(SecondaryYAxisCustomText)
                                                ? SecondaryYAxisCustomText
                                                : secondarytitle,
                                        Font =
                                        {
                                            FontSize = "10",
                                            Color = "#636363"
                                        }
                                    },
                                    Name = SecondaryMaxPointYAxisName,
                                    MajorGridLines =
                                    {
                                        Visible = ShowSecondaryAxisGridLine,
                                        Color = "#dfdfdf"
                                    },
                                    AxisLine =
                                    {
                                        Color = "#bdbdbd"
                                    },
                                    Range = SetSecondaryAxisRange()
                                });
                                ejChart.PrimaryYAxis.Name = PrimaryMaxPointYAxisName;
                                ejChart.PrimaryYAxis.Title.Text = primarytitle;
                                ejChart.PrimaryYAxis.Orientation = (ChartType == SeriesType.StackingBar || ChartType == SeriesType.Bar) && IsBasicChartType ? "Horizontal" : "Vertical";
                                SecondaryYAxisTitle = secondarytitle;
                                SecondaryAxisTitle = primarytitle;
                            }
                            else if (IsAllSecondary && !IsAllPrimary)
                            {
                                ejChart.PrimaryYAxis.OpposedPosition = true;
                            }

                            if (string.IsNullOrEmpty(SecondaryMaxPointYAxisName) && !IsShowSecondaryAxis)
                            {
                                SecondaryAxisRange = null;
                            }
                        }
                        // SeriesColorIndex records how many palette colours exist after the series
                        // were built.
                        SeriesColorIndex = SeriesColorPalette.Count;

                    }
                    else
                    {
                        // With no measures every custom collection is emptied; in data design mode
                        // these are the new collections created above, so the backed-up originals
                        // are not touched.
                        TrendLines.Clear();
                        CustomLegends.Clear();
                        SeriesCustomLegends.Clear();
                        GroupCustomLegends.Clear();
                        CustomComparisonTypes.Clear();
                        SeriesColorPalette.Clear();
                    }
                }
            }
            // The default x title follows the computed one. If the default is empty, the custom
            // text is empty, or the default differs from PrimaryAxisTitle, and a non-empty title
            // exists with row elements, both default and custom text take the title. Example:
            // default and custom "Region" with a new title "Country" both become "Country".
            if (string.IsNullOrEmpty(DefaultPrimaryAxisTitle) ||
                string.IsNullOrEmpty(PrimaryAxisCustomText) || DefaultPrimaryAxisTitle != PrimaryAxisTitle)
            {
                if (!string.IsNullOrEmpty(PrimaryAxisTitle) && report.RowElements.Count != 0)
                {
                    DefaultPrimaryAxisTitle = PrimaryAxisTitle;
                    PrimaryAxisCustomText = DefaultPrimaryAxisTitle;
                }
            }
            // The same sync is done for the value axis and the secondary y axis, gated on the
            // report having column elements rather than rows.
            if (string.IsNullOrEmpty(DefaultSecondaryAxisTitle) ||
                string.IsNullOrEmpty(SecondaryAxisCustomText) || DefaultSecondaryAxisTitle != SecondaryAxisTitle)
            {
                if (!string.IsNullOrEmpty(SecondaryAxisTitle) && report.ColumnElements.Count != 0)
                {
                    DefaultSecondaryAxisTitle = SecondaryAxisTitle;
                    SecondaryAxisCustomText = DefaultSecondaryAxisTitle;
                }
            }
            if (string.IsNullOrEmpty(DefaultSecondaryYAxisTitle) ||
                string.IsNullOrEmpty(SecondaryYAxisCustomText) || DefaultSecondaryYAxisTitle != SecondaryYAxisTitle)
            {
                if (!string.IsNullOrEmpty(SecondaryYAxisTitle) && report.ColumnElements.Count != 0)
                {
                    DefaultSecondaryYAxisTitle = SecondaryYAxisTitle;
                    SecondaryYAxisCustomText = DefaultSecondaryYAxisTitle;
                }
            }
            int seriesLength = 0;
            ejChart.Series.ForEach(item => seriesLength += item.Points.Count);
            // With drilldown on, the x custom text always takes the computed title so it follows
            // the current drill level.
            if (EnableDrilldown)
            {
                PrimaryAxisCustomText = PrimaryAxisTitle;
            }
            // The final titles always come from the custom texts, overriding the titles set while
            // building series.
            ejChart.PrimaryXAxis.Title.Text = PrimaryAxisCustomText;
            ejChart.PrimaryYAxis.Title.Text = SecondaryAxisCustomText;

            // Axes[0] is the secondary axis added above; its title is overwritten with the
            // secondary y custom text and given the default font family.
            if (ejChart.Axes.Count > 0)
            {
                ejChart.Axes[0].Title.Text = SecondaryYAxisCustomText;
                ejChart.Axes[0].Title.Font.FontFamily = ResourceWrapper.ChartDefaultFontFamily;
            }
            // Bubble charts use the page's tooltipforBubblechart and
            // dataLabelTextCustomizeforBubble functions, which receive the labels and tooltips
            // that carry the U+007F joined bubble values.
            if (ChartType == SeriesType.Bubble)
            {
                ejChart.ToolTipInitialize = "tooltipforBubblechart";
                ejChart.DisplayTextRendering = "dataLabelTextCustomizeforBubble";
            }

            // Manual value-axis range values are stored as strings; empty ones are skipped, the
            // others are converted with the current culture, so a non-numeric value throws a
            // FormatException.
            if (PrimaryAxisRange != null)
            {
                if (!string.IsNullOrEmpty(PrimaryAxisRange.MaxValue))
                {
                    ejChart.PrimaryYAxis.Range.Max = Convert.ToDouble(PrimaryAxisRange.MaxValue);
                }
                if (!string.IsNullOrEmpty(PrimaryAxisRange.MinValue))
                {
                    ejChart.PrimaryYAxis.Range.Min = Convert.ToDouble(PrimaryAxisRange.MinValue);
                }
                if (!string.IsNullOrEmpty(PrimaryAxisRange.Interval))
                {
                    ejChart.PrimaryYAxis.Range.Interval = Convert.ToDouble(PrimaryAxisRange.Interval);
                }
            }
            var serializer = new SerializeObject();
            var javaScriptSerializer = new JavaScriptSerializer();
            // The common series type is set only for basic chart types, and no load handler is
            // sent to the page.
            if (IsBasicChartType)
                ejChart.CommonSeriesOptions.Type = ChartType;
            ejChart.Load = null;
            // Bubble and stacking charts with no series at all are given an initial chart
            // configuration by GetInitialChart before serialization.
            if (ChartType == SeriesType.Bubble || ChartType == SeriesType.StackingColumn || ChartType == SeriesType.StackingArea || ChartType == SeriesType.StackingBar || ChartType == SeriesType.StackingColumn100 || ChartType == SeriesType.StackingBar100 || ChartType == SeriesType.StackingArea100)
            {
                if (ejChart.Series.Count == 0)
                    GetInitialChart(ejChart, this);
            }
            string serializedString = serializer.SerializeToJson(ejChart);
            if (!string.IsNullOrEmpty(serializedString))
            {
                string ejChartConfiguration;
                CultureInfo currentCulture = CultureInfo.CurrentCulture;
                ejChartConfiguration = serializedString;
                string binddatascript = string.Empty;
                // With no series the chart script is still emitted, and the widget info message is
                // shown only if the report has plot measures.
                if (ejChart.Series.Count == 0)
                {
                    // report is never null here because it starts as a new RelationalReport and
                    // is replaced only by a report that FindReportByName actually found.
                    List<SchemaInfo> columnElement = report.ColumnElements.FindAll(i => i.AxisType == AxisType.PlotAxis);
                    // The report null test is always true here, since report is never null at this
                    // point.
                    ShowWidgetInfo = report != null && columnElement != null && columnElement.Count > 0;
                    // The script resizes #container to the window on every resize and creates the
                    // chart through setTimeout with 0 delay, so creation waits until the current
                    // script has finished.
                    binddatascript = " $(function () { $(window).resize(function(e){ $(\"#container\").css({ \"width\": window.innerWidth, \"height\": window.innerHeight });}); setTimeout(function(e){ $(\"#container\").ejChart(" + ejChartConfiguration + ");}, 0) });";
                }
                else
                {
                    // The chart script is written when any series has points. A series with no
                    // points only turns on the widget info; if no series has points,
                    // binddatascript stays empty and no chart is created.
                    for (int i = 0; i < ejChart.Series.Count; i++)
                    {
                        if (ejChart.Series[i].Points.Count == 0)
                        {
                            binddatascript = binddatascript ?? "";
                            ShowWidgetInfo = true;
                        }
                        else
                        {
                            binddatascript = " $(function () {  $(window).resize(function(e){$(\"#container\").css({ \"width\": window.innerWidth, \"height\": window.innerHeight });});setTimeout(function(e){ $(\"#container\").ejChart(" + ejChartConfiguration + ") }, 0);});";
                        }
                    }
                }
                var sb = new StringBuilder();
                // The page body hides overflow, and the container's background is white for the
                // light theme and dark grey otherwise.
                sb.Append("<body class='e-dashboardviewer' style=\"overflow: hidden\">");
                sb.Append("<div style=\"font-family:Roboto;visibility:hidden;font-size:0.5px\">chart</div>");
                sb.Append("<div  align=\"center\"  class=\"e-dbrd-control\" style=\"background:" +
                          (Theme == ControlTheme.Light ? "#FFFFFF" : "#3A3A3A") + " ;align=\"center\";\" id=\"container\"/>");
                sb.Append("<script type=\"text/javascript\" language=\"javascript\">");
                if (!string.IsNullOrEmpty(binddatascript))
                {
                    sb.Append(binddatascript);
                }
                // Legend collections and flags are serialized with JavaScriptSerializer and become
                // page globals the script reads when drawing legends.
                string serializeLegendCollection = javaScriptSerializer.Serialize(CustomLegends);
                sb.Append("\n var SeriesLegendCollection= " + javaScriptSerializer.Serialize(SeriesCustomLegends) + ";");
                sb.Append("\n var GroupLegendCollection= " + javaScriptSerializer.Serialize(GroupCustomLegends) + ";");
                sb.Append("\n var cusomLegendCollection=" + serializeLegendCollection + ";");
                sb.Append("\n var IsGeneralCustomLegend=" + javaScriptSerializer.Serialize(IsGeneralCustomLegend) + ";");
                sb.Append("\n var IsGroupCustomLegend=" + javaScriptSerializer.Serialize(IsGroupCustomLegend) + ";");
                sb.Append("\n var isCustomLegend=" + javaScriptSerializer.Serialize(IsCustomLegend) + ";");
                sb.Append("\n var CustomLegendSeriesFormat=" + javaScriptSerializer.Serialize(CustomLegendSeriesFormat) + ";");
                // Without custom adornment text the global is a single space; otherwise it holds
                // the JSON-encoded text, with null written as an empty string.
                if (IsAdornmentCustomText)
                {
                    sb.Append("\n var AdornmentCustomText= " + javaScriptSerializer.Serialize(AdornmentCustomText ?? string.Empty) + ";");
                }
                else
                {
                    sb.Append("\n var AdornmentCustomText= ' ';");
                }
                // A non-empty format value is inserted as a JSON array literal; an empty one is
                // written as a quoted empty string, so each format variable is always defined.
                if (!string.IsNullOrEmpty(PrimaryAxisFormats))
                {
                    sb.Append("\n var primaryaxisformat=" + PrimaryAxisFormats + "; \n var abbstring='" + AbbreviatedString + "';");
                }
                else
                {
                    sb.Append("\n var primaryaxisformat='" + PrimaryAxisFormats + "'; \n var abbstring='" + AbbreviatedString + "';");
                }
                if (!string.IsNullOrEmpty(SecondaryAxisFormats))
                {
                    sb.Append("\n var secondaryaxisformat=" + SecondaryAxisFormats + ";");
                }
                else
                {
                    sb.Append("\n var secondaryaxisformat='" + SecondaryAxisFormats + "'; ");
                }
                if (!string.IsNullOrEmpty(ColumnFormats))
                {
                    sb.Append("\n var columnformats=" + ColumnFormats + ";");
                }
                else
                {
                    sb.Append("\n var columnformats='" + ColumnFormats + "'; ");
                }
                // window.chartDimension lists the row and calculation unique names, and
                // window.formatCulture is the current culture name, for example "en-US".
                sb.Append("window.chartDimension=" + serializer.SerializeToJson(chartDimensions) + ";window.formatCulture = '" + currentCulture.Name + "';");
                sb.Append("</script>");
                sb.Append("</body>");
                return sb.ToString();
            }
            // Null is returned only when serialization produced an empty string.
            return null;
        }

        /// <summary>
        /// Method to set secondary axis range 
        /// </summary>
        /// <returns></returns>
        private Range SetSecondaryAxisRange()
        {
            // Builds the secondary axis range from SecondaryAxisRange: each of max, min and
            // interval is set only when its string is non-empty and is converted with the current
            // culture. A null SecondaryAxisRange returns a Range with nothing set.
            Range range = new Range();
            if (SecondaryAxisRange != null)
            {
                if (!string.IsNullOrEmpty(SecondaryAxisRange.MaxValue))
                {
                    range.Max = Convert.ToDouble(SecondaryAxisRange.MaxValue);
                }
                if (!string.IsNullOrEmpty(SecondaryAxisRange.MinValue))
                {
                    range.Min = Convert.ToDouble(SecondaryAxisRange.MinValue);
                }
                if (!string.IsNullOrEmpty(SecondaryAxisRange.Interval))
                {
                    range.Interval = Convert.ToDouble(SecondaryAxisRange.Interval);
                }
            }
            return range;
        }

        private void ChartRowCount(RelationalReport report, string seriesField, Dictionary<string, string> summaryString, DataTable tempDt, string secondaryAxisTitle, string primaryAxisTitle, ChartProperties ejChart)
        {

            // Plot axis assignments for this layout are prepared first, and both measure lists are
            // re-read from the report.
            PlotAxisSettingsForColumnsAndCalculations(report, ItemsSource, seriesField, summaryString);
            bool isSecondaryAxis;
            Dictionary<string, double> dict = new Dictionary<string, double>();
            List<SchemaInfo> columnElement =
                report.ColumnElements.FindAll(i => i.AxisType == AxisType.PlotAxis);
            List<SchemaInfo> bubbleElement =
                report.ColumnElements.FindAll(i => i.AxisType == AxisType.BubbleAxis);
            // For 100% stacked types each measure's total is the sum of absolute values over all
            // rows of ItemsSource, with null cells as 0 and 0 totals replaced by 1; the map is
            // keyed by measure unique name and passed to TotalValue.
            if (ChartType == SeriesType.StackingColumn100 || ChartType == SeriesType.StackingBar100 || ChartType == SeriesType.StackingArea100)
            {
                foreach (var item in columnElement)
                {
                    double totalValue = 0;
                    foreach (double id in ItemsSource.AsEnumerable().Select(i => i[item.UniqueColumnName] is DBNull || i[item.UniqueColumnName] == null ? 0 : Convert.ToDouble(i[item.UniqueColumnName])).ToList())
                    {
                        totalValue += Math.Abs(id);
                    }
                    if (totalValue == 0)
                    {
                        totalValue = 1;
                    }
                    dict.Add(item.UniqueColumnName, totalValue);
                }
            }
            foreach (DataRow dr in tempDt.Rows)
            {
                // count resets for each row, so bubble pairing again follows the measure's
                // position in columnElement.
                int count = 0;
                foreach (var item in columnElement)
                {
                    var columnElementInfo = summaryString.First(i => i.Key == item.UniqueColumnName);
                    string seriesname = columnElementInfo.Key;
                    string seriesTitle = columnElementInfo.Value;
                    // The calculation value labels the series: "(Null)" for null, "(Blanks)" for
                    // empty text. The display name appends the measure title after U+007F in
                    // brackets, and the series id appends the unique column name the same way.
                    string argField = columnElement.Count > 0 ? dr[seriesField] is DBNull || dr[seriesField] == null ? "(Null)" : string.IsNullOrEmpty(Convert.ToString(dr[seriesField], CultureInfo.InvariantCulture)) ? "(Blanks)" : Convert.ToString(dr[seriesField], CultureInfo.InvariantCulture) : dr[seriesField] is DBNull || dr[seriesField] == null ? "(Null)" : string.IsNullOrEmpty(Convert.ToString(dr[seriesField], CultureInfo.InvariantCulture)) ? "(Blanks)" : Convert.ToString(dr[seriesField], CultureInfo.InvariantCulture);
                    string seriesFieldName = columnElement.Count > 0 ? (dr[seriesField] is DBNull || dr[seriesField] == null ? "(Null)" : string.IsNullOrEmpty(Convert.ToString(dr[seriesField], CultureInfo.InvariantCulture)) ? "(Blanks)" : Convert.ToString(dr[seriesField], CultureInfo.InvariantCulture)) + "\u007F(" + columnElementInfo.Value + ")" : dr[seriesField] is DBNull || dr[seriesField] == null ? "(Null)" : string.IsNullOrEmpty(Convert.ToString(dr[seriesField], CultureInfo.InvariantCulture)) ? "(Blanks)" : Convert.ToString(dr[seriesField], CultureInfo.InvariantCulture);
                    string seriesnamewithField = columnElement.Count > 0 ? (dr[seriesField] is DBNull || dr[seriesField] == null ? "(Null)" : string.IsNullOrEmpty(Convert.ToString(dr[seriesField], CultureInfo.InvariantCulture)) ? "(Blanks)" : Convert.ToString(dr[seriesField], CultureInfo.InvariantCulture)) + "\u007F(" + columnElementInfo.Key + ")" : dr[seriesField] is DBNull || dr[seriesField] == null ? "(Null)" : string.IsNullOrEmpty(Convert.ToString(dr[seriesField], CultureInfo.InvariantCulture)) ? "(Blanks)" : Convert.ToString(dr[seriesField], CultureInfo.InvariantCulture);
                    Series ejSeries = GetChartSeries(seriesFieldName, seriesnamewithField, argField, seriesname, seriesTitle, ejChart);
                    isSecondaryAxis = PlotAxisColumns.First(k => k.Key == item.UniqueColumnName).Value.Equals("SecondaryAxis");
                    if (ShowYAxis && ShowSecondaryYAxis && !IsAllSecondary && !IsAllPrimary)
                    {
                        ejSeries.YAxisName = isSecondaryAxis ? SecondaryMaxPointYAxisName : PrimaryMaxPointYAxisName;
                        // Titles are captured only when series bind to named axes: a series whose
                        // display name equals the secondary axis name sets the secondary title,
                        // and every other series overwrites the primary title.
                        if (SecondaryMaxPointYAxisName.Equals(seriesFieldName))
                        {
                            secondaryAxisTitle = columnElementInfo.Value;
                        }
                        else
                        {
                            primaryAxisTitle = columnElementInfo.Value;
                        }
                    }
                    var bubbleItem = count < bubbleElement.Count ? bubbleElement[count] : null;
                    string columnName = item.UniqueColumnName;

                    // The point's x is the measure caption with double quotes replaced; for 100%
                    // stacked percentage formats the label comes from TotalValue using the
                    // per-measure totals, otherwise from GetFormattedTextForBasicChart with
                    // optional adornment text.
                    Points point = new Points
                    {
                        X = item.Caption.Replace('"', '\''),
                        Y = dr[item.UniqueColumnName] != DBNull.Value && dr[item.UniqueColumnName] != null ? Convert.ToDouble(dr[item.UniqueColumnName], CultureInfo.InvariantCulture) : 0,
                        Text = (ChartType == SeriesType.StackingArea100 || ChartType == SeriesType.StackingColumn100 || ChartType == SeriesType.StackingBar100) && item.FormatProperties.FormatType == DataValueFormat.Percentage ? DashboardEjCommonChart.TotalValue(dict, columnName, (dr[item.UniqueColumnName] != DBNull.Value && dr[item.UniqueColumnName] != null ? Convert.ToDouble(dr[item.UniqueColumnName], CultureInfo.InvariantCulture) : 0), item.FormatProperties.DecimalPoints) : (GetFormattedTextForBasicChart(
                                                                    (dr[item.UniqueColumnName] != DBNull.Value && dr[item.UniqueColumnName] != null ? Convert.ToDouble(dr[item.UniqueColumnName], CultureInfo.InvariantCulture) : 0),
                                                                        item) +
                                                          (ShowAdornmentInfo && IsAdornmentCustomText
                                                              ? " " + AdornmentCustomText
                                                              : string.Empty))
                    };
                    // Bubble sizes use the paired bubble measure when one exists, with its
                    // formatted value appended after U+007F; otherwise the y value.
                    if (ChartType == SeriesType.Bubble)
                    {
                        if (bubbleItem != null)
                        {
                            point.Size = dr[bubbleItem.UniqueColumnName] != DBNull.Value && dr[bubbleItem.UniqueColumnName] != null ? Convert.ToDouble(dr[bubbleItem.UniqueColumnName], CultureInfo.InvariantCulture) : 0;
                            point.Text = point.Text + "\u007F" + GetFormattedTextForBasicChart(dr[bubbleItem.UniqueColumnName] != DBNull.Value && dr[bubbleItem.UniqueColumnName] != null ? Convert.ToDouble(dr[bubbleItem.UniqueColumnName], CultureInfo.InvariantCulture) : 0, bubbleItem);
                        }
                        else
                        {
                            point.Size = dr[item.UniqueColumnName] != DBNull.Value && dr[item.UniqueColumnName] != null ? Convert.ToDouble(dr[item.UniqueColumnName], CultureInfo.InvariantCulture) : 0;
                        }
                    }
                    ejSeries.Points.Add(point);
                    // The tooltip names the first calculation and this row's value, then the
                    // measure; with a bubble partner it uses the <yValue> and <bubbleValue>
                    // tokens.
                    ejSeries.Tooltip.Format = count < bubbleElement.Count
                                                  ? report.Calculations[0].Caption + " : " + (dr[seriesField] is DBNull || dr[seriesField] == null ? "(Null)" : string.IsNullOrEmpty(Convert.ToString(dr[seriesField], CultureInfo.InvariantCulture)) ? "(Blanks)" : Convert.ToString(dr[seriesField], CultureInfo.InvariantCulture))
                                                  + "<br/>" + columnElementInfo.Value + " : <yValue><br/>" +
                                                  summaryString.First(j => j.Key == bubbleElement[count].UniqueColumnName).Value + " : <bubbleValue>"
                                                  : report.Calculations[0].Caption + " : " + (dr[seriesField] is DBNull || dr[seriesField] == null ? "(Null)" : string.IsNullOrEmpty(Convert.ToString(dr[seriesField], CultureInfo.InvariantCulture)) ? "(Blanks)" : Convert.ToString(dr[seriesField], CultureInfo.InvariantCulture))
                                                  + "<br/>" + columnElementInfo.Value + " : #point.text#";
                    ejChart.Series.Add(ejSeries);
                    count++;
                }
            }
            // The secondary axis setup matches GetBasicChart, except that titles come from the
            // series captured above and no range is applied to the added axis.
            if (!string.IsNullOrEmpty(SecondaryMaxPointYAxisName) &&
                !string.IsNullOrEmpty(PrimaryMaxPointYAxisName))
            {
                IsShowSecondaryAxis = true;
                secondaryAxisTitle = PlotAxisColumns.Values.Count(i => i.Equals("SecondaryAxis")) > 1
                    ? ResourceWrapper.LegendTextValues
                    : secondaryAxisTitle;
                primaryAxisTitle = PlotAxisColumns.Values.Count(i => i.Equals("PrimaryAxis")) > 1
                    ? ResourceWrapper.LegendTextValues
                    : primaryAxisTitle;
                ejChart.Axes.Add(new Axis
                {

                    Visible = ShowSecondaryYAxis,
                    Font =
                    {
                        FontFamily = ResourceWrapper.ChartDefaultFontFamily,
                        FontSize=SecondaryValueAxisLabelFontSize,
                        Color = "#636363"
                    },
                    OpposedPosition = true,
                    Orientation = (ChartType == SeriesType.StackingBar || ChartType == SeriesType.Bar) && IsBasicChartType ? "Horizontal" : "Vertical",
                    Title =
                    {
                        Visible = (bool)ShowSecondaryYAxisTitle,
                        EnableTrim = true,
                        Text =
                            !string.IsNullOrEmpty(SecondaryYAxisCustomText)
                                ? SecondaryYAxisCustomText
                                : secondaryAxisTitle,
                        Font =
                        {
                            FontSize = "10",
                            Color = "#636363"
                        }
                    },
                    Name = SecondaryMaxPointYAxisName,
                    MajorGridLines =
                    {
                        Visible = ShowSecondaryAxisGridLine,
                        Color = "#dfdfdf"
                    },
                    AxisLine =
                    {
                        Color = "#bdbdbd"
                    }
                });
                ejChart.PrimaryYAxis.Name = PrimaryMaxPointYAxisName;
                ejChart.PrimaryYAxis.Title.Text = primaryAxisTitle;
                ejChart.PrimaryYAxis.Orientation = (ChartType == SeriesType.StackingBar || ChartType == SeriesType.Bar) && IsBasicChartType ? "Horizontal" : "Vertical";
                SecondaryYAxisTitle = secondaryAxisTitle;
                SecondaryAxisTitle = primaryAxisTitle;
            }
            else if (IsAllSecondary && !IsAllPrimary)
            {
                ejChart.PrimaryYAxis.OpposedPosition = true;
            }
        }

        /// <summary>
        /// This method binds data base on measure selected
        /// </summary>
        /// <param name="report">This report contains tag</param>
        /// <param name="ejChart">This contains series count</param>
        /// <param name="argumentField">This contains argument</param>
        private void ChartCalculationCount(RelationalReport report, ChartProperties ejChart, string argumentField, Dictionary<string, string> summaryString, string argumentColumn)
        {
            // Builds series for reports with both row elements and calculations: one series per
            // distinct value of the first calculation and per measure, with points from the rows
            // of that value and x taken from the first row element. Calculation values run in sort
            // order, and up to 201 of them are drawn.
            string seriesField = report.Calculations[0].UniqueColumnName;
            ejChart.PrimaryXAxis.Title.Text = argumentField;
            PrimaryAxisTitle = argumentField;
            ejChart.PrimaryXAxis.Title.Text = PrimaryAxisCustomText;
            List<SchemaInfo> columnElement =
                report.ColumnElements.FindAll(i => i.AxisType == AxisType.PlotAxis);
            List<SchemaInfo> bubbleElement =
                report.ColumnElements.FindAll(i => i.AxisType == AxisType.BubbleAxis);
            bool isSecondaryAxis;
            // tempDt is the sorted table; its DefaultView row filter is reused for each
            // calculation value, so it is overwritten on every pass.
            DataTable tempDt = GetSortingMeasureChartTable(ItemsSource);
            if (EnableDrilldown && report.RowElements.Count > 1)
            {
                ejChart.PointRegionClick = "onclick";
            }
            string secondaryAxisTitle = string.Empty;
            string primaryAxisTitle = string.Empty;
            // distinctResults are the argument column values; the tuple gives the ordered
            // calculation values and, in Item2, the value that marks the null group: a calculation
            // value equal to it is labeled "(Null)" and filtered with "is Null".
            IEnumerable<string> distinctResults = GetDistinctValuesForColumn(report, ItemsSource, 0);
            Tuple<IEnumerable<string>, string> distinctValuesForSorting = GetDistinctValuesForSorting(report, seriesField);
            string nullString = distinctValuesForSorting.Item2;
            var orderedColumnList = distinctValuesForSorting.Item1;
            // A custom sort order on the first calculation replaces the ordering with its
            // reordered list. A manual order uses the last cell of each ItemsSource row, with
            // duplicates removed while keeping first appearance. Example: last cells B, A, B, C
            // give B, A, C.
            if (report.Calculations.Count > 0 && report.Calculations[0].IsCustomSortApplied && report.Calculations[0].SortingInfo != null && report.Calculations[0].SortingInfo.CustomSortOrder == CustomSortOrder.Custom)
            {
                orderedColumnList = report.Calculations[0].SortingInfo.ReorderedListItems;
            }
            else if (report.Calculations.Count > 0 && report.Calculations[0].IsCustomSortApplied && report.Calculations[0].SortingInfo != null && report.Calculations[0].SortingInfo.CustomSortOrder == CustomSortOrder.Manual)
            {
                var collectionList = new List<string>();
                for (var index = 0; index < ItemsSource.Rows.Count; index++)
                {
                    var lastIndex = ItemsSource.Rows[index].ItemArray.Length - 1;
                    var seriesValue = ItemsSource.Rows[index].ItemArray[lastIndex].ToString();
                    collectionList.Add(seriesValue);
                }
                orderedColumnList = collectionList.Distinct().ToList();
            }
            // Row totals for 100% stacked types are collected per argument value before any series
            // is built.
            var stackedSeriesValue = new Dictionary<string, double>();
            GetStackedSeriesValue(report, distinctResults, tempDt, nullString, stackedSeriesValue);
            if (tempDt.Rows.Count > 0)
            {
                PlotAxisSettingsForColumnsRowsAndCalculations(report, tempDt, seriesField, summaryString);
                int count = 0;
                foreach (var series in orderedColumnList)
                {
                    // count counts calculation values; values 0 through 200 are processed, so at
                    // most 201 are drawn and the rest are dropped.
                    if (count > 200)
                    {
                        break;
                    }
                    // The filter escapes "]" in the column name and doubles single quotes in the
                    // value. Example: value O'Hara on column Name gives [Name] = 'O''Hara'. The
                    // null group is filtered with "is Null" instead.
                    var seriesFilter = series != null
                                           ? "[" + seriesField.Replace("]", "\\]") + "] = '" +
                                             series.Replace("'", "''") + "'"
                                           : (string.IsNullOrEmpty(series)
                                                  ? "[" + seriesField.Replace("]", "\\]") + "]=''"
                                                  : "Isnull(" + seriesField.Replace("]", "\\]") + ",'') = ''");
                    tempDt.DefaultView.RowFilter = series != nullString
                                                       ? seriesFilter
                                                       : "[" + seriesField.Replace("]", "\\]") + "] is Null";
                    // ToTable copies only the filtered rows, and the calculation column is then
                    // removed from the copy so it no longer appears among the row's cells.
                    DataTable dtSequenceSeries = tempDt.DefaultView.ToTable();
                    dtSequenceSeries.Columns.Remove(seriesField);
                    for (int i = 0; i < columnElement.Count; i++)
                    {
                        var columnElementInfo = summaryString.First(j => j.Key == columnElement[i].UniqueColumnName);
                        string seriesname = columnElementInfo.Key;
                        string seriesTitle = columnElementInfo.Value;
                        // Series labels follow the ChartRowCount pattern: the calculation value
                        // (or "(Null)" / "(Blanks)") followed by U+007F and the measure title or
                        // unique name in brackets.
                        string argField = columnElement.Count > 0 ? series == nullString ? "(Null)" : string.IsNullOrEmpty(series) ? "(Blanks)" : series : series == nullString ? "(Null)" : string.IsNullOrEmpty(series) ? "(Blanks)" : series;
                        string seriesFieldName = columnElement.Count > 0 ? (series == nullString ? "(Null)" : string.IsNullOrEmpty(series) ? "(Blanks)" : series) + "\u007F(" + columnElementInfo.Value + ")" : series == nullString ? "(Null)" : string.IsNullOrEmpty(series) ? "(Blanks)" : series;
                        string seriesnamewithField = columnElement.Count > 0 ? (series == nullString ? "(Null)" : string.IsNullOrEmpty(series) ? "(Blanks)" : series) + "\u007F(" + columnElement[i].UniqueColumnName + ")" : series == nullString ? "(Null)" : string.IsNullOrEmpty(series) ? "(Blanks)" : series;
                        Series ejSeries = GetChartSeries(seriesFieldName, seriesnamewithField, argField, seriesname, seriesTitle, ejChart);
                        // Axis binding and title capture work as in ChartRowCount, keyed by the
                        // measure's PlotAxisColumns entry.
                        isSecondaryAxis = PlotAxisColumns.First(k => k.Key == columnElement[i].UniqueColumnName).Value.Equals("SecondaryAxis");
                        if (ShowYAxis && ShowSecondaryYAxis && !IsAllSecondary && !IsAllPrimary)
                        {
                            ejSeries.YAxisName = isSecondaryAxis ? SecondaryMaxPointYAxisName : PrimaryMaxPointYAxisName;
                            if (SecondaryMaxPointYAxisName.Equals(seriesFieldName))
                            {
                                secondaryAxisTitle = columnElementInfo.Value;
                            }
                            else
                            {
                                primaryAxisTitle = columnElementInfo.Value;
                            }
                        }
                        int dtSequenceSeriesCount = dtSequenceSeries.Rows.Count;
                        int distinctResultsCount = distinctResults.Count();
                        // For the first calculation value and the first measure only, when
                        // descending sorting is on and this value has fewer rows than there are
                        // argument values, a hidden NaN point is added first for every argument
                        // value, so the first series lists every category.
                        if (count == 0 && i == 0 && dtSequenceSeriesCount < distinctResultsCount &&
                            SortType == BarChartSortType.Descending)
                        {
                            foreach (var value in distinctResults)
                            {

                                // Missing, null-marker or empty argument values all show as
                                // "(Null)" on these hidden points.
                                var emptyPoint = new Points
                                {
                                    X =
                                        value == null ||
                                        value == nullString ||
                                        string.IsNullOrEmpty(value)
                                            ? "(Null)"
                                            : value,
                                    Y = double.NaN,
                                    Text = string.Empty,
                                    Visible = false
                                };
                                ejSeries.Points.Add(emptyPoint);
                            }
                        }
                        // Bubble pairing here uses the measure index i: measure i takes its size
                        // from bubble measure i.
                        var bubbleItem = i < bubbleElement.Count ? bubbleElement[i] : null;
                        foreach (DataRow dr in dtSequenceSeries.Rows)
                        {
                            string argFieldName = dr[argumentColumn] is DBNull || dr[argumentColumn] == null ? "(Null)"
                            : String.IsNullOrEmpty(Convert.ToString(dr[argumentColumn], CultureInfo.InvariantCulture)) ? "(Blanks)" : Convert.ToString(dr[argumentColumn], CultureInfo.InvariantCulture).Replace('"', '\'');
                            // temp_y_value is the raw measure value, with null cells as 0, passed
                            // to TotalValue together with the row's argument label to get the 100%
                            // stacked percentage.
                            double temp_y_value = dr[columnElement[i].UniqueColumnName] != DBNull.Value
                                       && dr[columnElement[i].UniqueColumnName] != null
                                           ? Convert.ToDouble(
                                               dr[columnElement[i].UniqueColumnName],
                                               CultureInfo.InvariantCulture)
                                           : 0;
                            if (SortType != BarChartSortType.NoSorting)
                            {

                                // X uses the row's first-row-element value, with "(Null)" and
                                // "(Blanks)" for null and empty cells and double quotes replaced;
                                // the label is a TotalValue percentage for 100% stacked percentage
                                // formats, otherwise the formatted value, with optional adornment
                                // text either way.
                                var point = new Points
                                {

                                    X = dr[argumentColumn] is DBNull || dr[argumentColumn] == null ? "(Null)"
                                       : String.IsNullOrEmpty(Convert.ToString(dr[argumentColumn], CultureInfo.InvariantCulture)) ? "(Blanks)" : Convert.ToString(dr[argumentColumn], CultureInfo.InvariantCulture).Replace('"', '\''),
                                    Y = dr[columnElement[i].UniqueColumnName] != DBNull.Value
                                        && dr[columnElement[i].UniqueColumnName] != null
                                            ? Convert.ToDouble(
                                                dr[columnElement[i].UniqueColumnName],
                                                CultureInfo.InvariantCulture)
                                            : 0,
                                    Text = (ChartType == SeriesType.StackingArea100 || ChartType == SeriesType.StackingColumn100
                                            || ChartType == SeriesType.StackingBar100) && columnElement[i].FormatProperties.FormatType == DataValueFormat.Percentage ?
                                            (DashboardEjCommonChart.TotalValue(stackedSeriesValue, argFieldName, temp_y_value, columnElement[i].FormatProperties.DecimalPoints) + (ShowAdornmentInfo && IsAdornmentCustomText ? (" " + AdornmentCustomText) : string.Empty)) : (GetFormattedTextForBasicChart(
                                                            (dr[columnElement[i].UniqueColumnName] != DBNull.Value && dr[columnElement[i].UniqueColumnName] != null ? Convert.ToDouble(dr[columnElement[i].UniqueColumnName], CultureInfo.InvariantCulture) : 0),
                                                                columnElement[i]) +
                                                  (ShowAdornmentInfo && IsAdornmentCustomText
                                                      ? " " + AdornmentCustomText
                                                      : string.Empty))
                                };
                                // Bubble sizes come from the paired bubble measure, whose
                                // formatted value is appended to the label after U+007F; without a
                                // partner the y value is the size.
                                if (ChartType == SeriesType.Bubble)
                                {
                                    if (bubbleItem != null)
                                    {
                                        point.Size = dr[bubbleItem.UniqueColumnName] != DBNull.Value && dr[bubbleItem.UniqueColumnName] != null ? Convert.ToDouble(dr[bubbleItem.UniqueColumnName], CultureInfo.InvariantCulture) : 0;
                                        point.Text = point.Text + "\u007F" + GetFormattedTextForBasicChart(dr[bubbleItem.UniqueColumnName] != DBNull.Value && dr[bubbleItem.UniqueColumnName] != null ? Convert.ToDouble(dr[bubbleItem.UniqueColumnName], CultureInfo.InvariantCulture) : 0, bubbleItem);
                                    }
                                    else
                                    {
                                        point.Size = dr[columnElement[i].UniqueColumnName] != DBNull.Value && dr[columnElement[i].UniqueColumnName] != null ? Convert.ToDouble(dr[columnElement[i].UniqueColumnName], CultureInfo.InvariantCulture) : 0;
                                    }
                                }
                                ejSeries.Points.Add(point);
                            }
                            else
                            {
                                var point = new Points
                                {
                                    X =
                                    dr[argumentColumn] is DBNull || dr[argumentColumn] == null
                                       ? "(Null)"
                                       : String.IsNullOrEmpty(Convert.ToString(dr[argumentColumn], CultureInfo.InvariantCulture))
                                            ? "(Blanks)"
                                            : Convert.ToString(dr[argumentColumn], CultureInfo.InvariantCulture).Replace('"', '\''),
                                    Y = dr[columnElement[i].UniqueColumnName] != DBNull.Value
                                        && dr[columnElement[i].UniqueColumnName] != null
                                            ? Convert.ToDouble(
                                                dr[columnElement[i].UniqueColumnName],
                                                CultureInfo.InvariantCulture)
                                            : 0,
                                    Text =
                                    (ChartType == SeriesType.StackingArea100 || ChartType == SeriesType.StackingColumn100 || ChartType == SeriesType.StackingBar100) && columnElement[i].FormatProperties.FormatType == DataValueFormat.Percentage
                                ? (DashboardEjCommonChart.TotalValue(stackedSeriesValue, argFieldName, temp_y_value, columnElement[i].FormatProperties.DecimalPoints) + (ShowAdornmentInfo && IsAdornmentCustomText ? " " + AdornmentCustomText : string.Empty)) :
                                         (GetFormattedTextForBasicChart(
                                                (dr[columnElement[i].UniqueColumnName] != DBNull.Value && dr[columnElement[i].UniqueColumnName] != null ? Convert.ToDouble(dr[columnElement[i].UniqueColumnName], CultureInfo.InvariantCulture) : 0),
                                                    columnElement[i]) +
                                      (ShowAdornmentInfo && IsAdornmentCustomText
                                          ? " " + AdornmentCustomText
                                          : string.Empty))
                                };
                                if (ChartType == SeriesType.Bubble)
                                {
                                    if (bubbleItem != null)
                                    {
                                        point.Size = dr[bubbleItem.UniqueColumnName] != DBNull.Value && dr[bubbleItem.UniqueColumnName] != null ? Convert.ToDouble(dr[bubbleItem.UniqueColumnName], CultureInfo.InvariantCulture) : 0;
                                        point.Text = point.Text + "\u007F" + GetFormattedTextForBasicChart(dr[bubbleItem.UniqueColumnName] != DBNull.Value && dr[bubbleItem.UniqueColumnName] != null ? Convert.ToDouble(dr[bubbleItem.UniqueColumnName], CultureInfo.InvariantCulture) : 0, bubbleItem);
                                    }
                                    else
                                    {
                                        point.Size = dr[columnElement[i].UniqueColumnName] != DBNull.Value && dr[columnElement[i].UniqueColumnName] != null ? Convert.ToDouble(dr[columnElement[i].UniqueColumnName], CultureInfo.InvariantCulture) : 0;
                                    }
                                }
                                ejSeries.Points.Add(point);
                            }
                            // The tooltip lists the calculation caption and value, the argument
                            // name with #point.x#, and the measure with #point.text#, or the
                            // bubble tokens when a partner exists. It is set once per row, but
                            // every row writes the same text.
                            ejSeries.Tooltip.Format = i < bubbleElement.Count
                                                          ? report.Calculations[0].Caption + " : "
                                                          + (series == nullString ? "(Null)" : string.IsNullOrEmpty(series) ? "(Blanks)" : series)
                                                          + "<br/>" + argumentField + " : #point.x#<br/>" + columnElementInfo.Value + " : <yValue><br/>" +
                                                          summaryString.First(j => j.Key == bubbleElement[i].UniqueColumnName).Value + " : <bubbleValue>"
                                                          : report.Calculations[0].Caption + " : "
                                                          + (series == nullString ? "(Null)" : string.IsNullOrEmpty(series) ? "(Blanks)" : series)
                                                          + "<br/>" + argumentField + " : #point.x#<br/>" + columnElementInfo.Value + " : #point.text#";
                        }
                        // A series is added only when it has points, so a measure with no rows for
                        // this calculation value produces no empty series.
                        if (ejSeries.Points.Count > 0)
                        {
                            ejChart.Series.Add(ejSeries);
                        }
                    }
                    count++;
                }
                // The secondary axis setup matches ChartRowCount's: titles come from the captured
                // series or the generic values text, and no range is applied to the added axis.
                if (!string.IsNullOrEmpty(SecondaryMaxPointYAxisName) &&
                    !string.IsNullOrEmpty(PrimaryMaxPointYAxisName))
                {
                    IsShowSecondaryAxis = true;
                    secondaryAxisTitle = PlotAxisColumns.Values.Count(i => i.Equals("SecondaryAxis")) > 1
                        ? ResourceWrapper.LegendTextValues
                        : secondaryAxisTitle;
                    primaryAxisTitle = PlotAxisColumns.Values.Count(i => i.Equals("PrimaryAxis")) > 1
                        ? ResourceWrapper.LegendTextValues
                        : primaryAxisTitle;
                    ejChart.Axes.Add(new Axis
                    {

                        Visible = ShowSecondaryYAxis,
                        Font =
                        {
                            FontFamily = ResourceWrapper.ChartDefaultFontFamily,
                            FontSize=SecondaryValueAxisLabelFontSize,
                            Color = "#636363"
                        },
                        OpposedPosition = true,
                        Orientation = (ChartType == SeriesType.StackingBar || ChartType == SeriesType.Bar) && IsBasicChartType ? "Horizontal" : "Vertical",
                        Title =
                        {
                            Visible = (bool)ShowSecondaryYAxisTitle,
                            EnableTrim = true,
                            Text =
                                !string.IsNullOrEmpty(SecondaryYAxisCustomText)
                                    ? SecondaryYAxisCustomText
                                    : secondaryAxisTitle,
                            Font =
                            {
                                FontSize = "10",
                                Color = "#636363"
                            }
                        },
                        Name = SecondaryMaxPointYAxisName,
                        MajorGridLines =
                        {
                            Visible = ShowSecondaryAxisGridLine,
                            Color = "#dfdfdf"
                        },
                        AxisLine =
                        {
                            Color = "#bdbdbd"
                        }
                    });
                    ejChart.PrimaryYAxis.Name = PrimaryMaxPointYAxisName;
                    ejChart.PrimaryYAxis.Title.Text = primaryAxisTitle;
                    ejChart.PrimaryYAxis.Orientation = (ChartType == SeriesType.StackingBar || ChartType == SeriesType.Bar) && IsBasicChartType ? "Horizontal" : "Vertical"; 
                    
                    SecondaryYAxisTitle = secondaryAxisTitle;
                    SecondaryAxisTitle = primaryAxisTitle;
                }
                else if (IsAllSecondary && !IsAllPrimary)
                {
                    ejChart.PrimaryYAxis.OpposedPosition = true;
                }
            }
            else
            {
                // When the sorted table is empty, a single empty series is added with a null chart
                // argument so the chart still has a series.
                Series ejSeries = GetChartSeries(string.Empty, string.Empty, string.Empty, string.Empty,
                    string.Empty, null);
                ejChart.Series.Add(ejSeries);
            }
        }

        /// <summary>
        /// For 100% stacked types, fills dict with one total per argument value: the absolute
        /// values of every column element, bubble measures included, summed over the rows of that
        /// value. A zero total becomes 1. For other chart types dict stays empty.
        /// </summary>
        private void GetStackedSeriesValue(RelationalReport report, IEnumerable<string> colValues, DataTable tempDt, string nullString, Dictionary<string, double> dict)
        {
            if (ChartType == SeriesType.StackingColumn100 || ChartType == SeriesType.StackingBar100 || ChartType == SeriesType.StackingArea100)
            {
                // The first row element is the argument column, so a report with no row elements
                // would fail on this index; the caller reaches this method only from the
                // rows-with-calculations layout.
                string argCol = report.RowElements[0].UniqueColumnName;
                foreach (string item in colValues)
                {

                    // Rows are filtered by argument value the same way ChartCalculationCount
                    // filters by calculation value, and the filter stays on tempDt.DefaultView
                    // after the method returns.
                    string filterSeries = item != null ? "[" + argCol.Replace("]", "\\]") + "] = '" + item.Replace("'", "''") + "'" : (string.IsNullOrEmpty(item) ? "[" + argCol.Replace("]", "\\]") + "]=''" : "Isnull(" + argCol.Replace("]", "\\]") + ",'') = ''");
                    tempDt.DefaultView.RowFilter = item != nullString ? filterSeries : "[" + argCol.Replace("]", "\\]") + "] is Null";
                    DataTable dtSequenceSeries = tempDt.DefaultView.ToTable();
                    dtSequenceSeries.Columns.Remove(argCol);
                    double totalValue = 0;
                    // Example: an argument value "East" with rows (10, -5) and (20, 0) across two
                    // measures gives a total of 35.
                    for (int j = 0; j < report.ColumnElements.Count; j++)
                    {
                        foreach (DataRow dr in dtSequenceSeries.Rows)
                        {
                            double temp_y_value = dr[report.ColumnElements[j].UniqueColumnName] != DBNull.Value
                                                      && dr[report.ColumnElements[j].UniqueColumnName] != null
                                                          ? Convert.ToDouble(
                                                              dr[report.ColumnElements[j].UniqueColumnName],
                                                              CultureInfo.InvariantCulture)
                                                          : 0;
                            totalValue += Math.Abs(temp_y_value);
                        }

                    }
                    if (totalValue == 0)
                    {
                        totalValue = 1;
                    }
                    // The argument value is the key, so each value in colValues must be distinct
                    // or Add throws.
                    dict.Add(item, totalValue);
                }


            }
        }
        /// <summary>
        /// Dispose unmanaged resources
        /// </summary>

        public sealed override void Dispose()
        {
            // Managed cleanup runs through Dispose(true), and the finalizer is suppressed
            // afterwards.
            Dispose(true);
            GC.SuppressFinalize(this);
            //Mitigation 146491 : Memory leak -> Published Grid not getting reused 
            //Explicitly calling GC.Collect to remove referenced objects from memory which are still in queue.
            GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced);
        }

        /// <summary>
        /// Release Managed resources by clearing all the registered events from dashboard chart.
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
            // Only the disposing path does work: the data table is disposed and released, the base
            // class cleans up, and the handlers added in the constructor are removed.
            if (disposing)
            {
                // ItemsSource is set to null after disposal, so later code that checks it for null
                // skips the table.
                if (ItemsSource != null)
                {
                    ItemsSource.Dispose();
                    ItemsSource = null;
                }
                // Each custom collection is emptied and set to null; only CustomComparisonTypes
                // also has its change handler removed, matching the handler attached in the
                // constructor.
                base.Dispose();
                Loaded -= DashboardEjChart_Loaded;
                SizeChanged -= DashboardEjChart_SizeChanged;
                if (TrendLines != null)
                    TrendLines.Clear();
                TrendLines = null;
                if (CustomLegends != null)
                    CustomLegends.Clear();
                CustomLegends = null;
                if (SeriesCustomLegends != null)
                    SeriesCustomLegends.Clear();
                SeriesCustomLegends = null;
                if (GroupCustomLegends != null)
                    GroupCustomLegends.Clear();
                GroupCustomLegends = null;
                if (CustomComparisonTypes != null)
                {
                    CustomComparisonTypes.CollectionChanged -= CustomComparisonTypes_CollectionChanged;
                    CustomComparisonTypes.Clear();
                }
                CustomComparisonTypes = null;


                // All WPF bindings on the control are cleared last, after the collections are
                // emptied.
                BindingOperations.ClearAllBindings(this);
            }
        }
    }
}
