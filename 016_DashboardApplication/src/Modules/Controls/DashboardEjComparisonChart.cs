/*
 * Turns the data engine's report into a comparison chart shown in an embedded browser page.
 * DataEngineActiveColumnsChanged ignores events that are not for this widget's report, then sets
 * which chart options apply from the counts of row elements, column elements and calculations,
 * rebinds the new table and keeps Measures in line with the column elements. GetComparisonChart
 * reads ItemsSource and makes one series for each measure, taking its type from
 * CustomComparisonTypes through GetComparisonChartSeries, and wraps the serialized chart in an
 * HTML string. Loaded and SizeChanged call Refresh, and Dispose removes those handlers and the
 * widget's report.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web.Script.Serialization;
using System.Windows;
using System.Windows.Data;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.JavaScript.DataVisualization;
using Syncfusion.Dashboard.JavaScript.DataVisualization.Models;
using Syncfusion.Dashboard.JavaScript.Shared.Serializer;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.Modules.Controls.Themes;

namespace DashboardApplication.Modules.Controls
{
    /// <summary>
    /// The comparison (combo) chart: each measure of the report is a series of its own type
    /// (column, line, area…), drawn over the categories of the first dimension.
    /// </summary>
    public class DashboardEjComparisonChart : DashboardEjCommonChart
    {
        /// <summary>
        /// Loaded and SizeChanged are hooked here and unhooked in Dispose, so any handler added
        /// here needs removing there too. The collections start empty, not null, so ResetProperties
        /// can call Clear and GetComparisonChart can read Count without null checks.
        /// </summary>
        public DashboardEjComparisonChart()
        {
            this.DefaultStyleKey = typeof(DashboardEjComparisonChart);
            this.Loaded += this.DashboardEjComparisonChart_Loaded;
            this.SizeChanged += this.DashboardEjComparisonChart_SizeChanged;
            this.SeriesColorPalette = new ObservableCollection<SeriesColor>();
            this.CustomLegends = new ObservableCollection<CustomLegend>();
            this.CustomComparisonTypes = new ObservableCollection<CustomChartType>();
            this.ControlType = ControlTypeConstants.EjComparisonChart;
        }

        /// <summary>
        /// Most reference values, such as the palette, legends, sorting measures, trend lines and
        /// actions, are assigned as they are, so the clone and the source share those objects.
        /// CustomComparisonTypes gets a new collection holding the same items, and DashboardLinks
        /// goes through its own Clone.
        /// </summary>
        public override IDashboardItem Clone()
        {
            var clone = new DashboardEjComparisonChart
            {
                DataEngine = this.DataEngine,
                CurrentDashboardReport = this.CurrentDashboardReport,
                IsMasterFilter = this.IsMasterFilter,
                IgnoreMasterFilter = this.IgnoreMasterFilter,
                ShowAdornmentInfo = this.ShowAdornmentInfo,
                ShowLegend = this.ShowLegend,
                PrimaryAxisCustomText = this.PrimaryAxisCustomText,
                SecondaryAxisCustomText = this.SecondaryAxisCustomText,
                ChartType = this.ChartType,
                ShowVerticalLine = this.ShowVerticalLine,
                ShowHorizontalLine = this.ShowHorizontalLine,
                ChartVisualization = this.ChartVisualization,
                IsAdornmentCustomText = this.IsAdornmentCustomText,
                AdornmentCustomText = this.AdornmentCustomText,
                ShowXAxisTitle = this.ShowXAxisTitle,
                ShowYAxis = this.ShowYAxis,
                SecondaryYAxisCustomText = this.SecondaryYAxisCustomText,
                ShowSecondaryYAxis = this.ShowSecondaryYAxis,
                ShowSecondaryYAxisTitle = this.ShowSecondaryYAxisTitle,
                PrimaryAxisFormat = this.PrimaryAxisFormat,
                SecondaryAxisFormat = this.SecondaryAxisFormat,
                PrimaryAxisFormatProperties = this.PrimaryAxisFormatProperties,
                SecondaryAxisFormatProperties = this.SecondaryAxisFormatProperties,
                SeriesColorPalette = this.SeriesColorPalette,
                UseDefaultPalette = this.UseDefaultPalette,
                CustomLegends = this.CustomLegends,
                IsCustomLegend = this.IsCustomLegend,
                CustomComparisonTypes = new ObservableCollection<CustomChartType>(this.CustomComparisonTypes),
                SortingSelectedIndex = this.SortingSelectedIndex,
                SortType = this.SortType,
                SortingMeasure = this.SortingMeasure,
                SortingMeasures = this.SortingMeasures,
                SortingDimensionName = this.SortingDimensionName,
                PrimaryAxisRange = this.PrimaryAxisRange,
                SecondaryAxisRange = this.SecondaryAxisRange,
                IsCrossDataSourceFilter = this.IsCrossDataSourceFilter,
                EnableDrilldown = this.EnableDrilldown,
                EnableTreeViewFilter = this.EnableTreeViewFilter,
                IsResponsive = this.IsResponsive,
                IsLinked = this.IsLinked,
                DashboardLinkContent = this.DashboardLinkContent,
                DashboardLinks = this.DashboardLinks.Clone() as DashboardLink,
                SelectedFilterInfo = this.SelectedFilterInfo,
                ActionCollection = this.ActionCollection,
                TrendLines = this.TrendLines
            };
            // The master widget list and the URL details that DashboardLinks.Clone produced are
            // replaced with clones of each item, so editing them on the clone leaves the source's
            // lists as they are.
            clone.DashboardLinks.MasterWidgetCollection = this.DashboardLinks.MasterWidgetCollection.Select(master => master.Clone() as MasterWidgetDetail).ToList();
            clone.DashboardLinks.ColumnUrlDetailsList = new ObservableCollection<GridColumnUrlDetails>(this.DashboardLinks.ColumnUrlDetailsList.Select(detail => detail.Clone() as GridColumnUrlDetails));
            return clone;
        }

        /// <summary>
        /// Custom legends are kept but get their display names back. Most flags go to false, but
        /// EnableTreeViewFilter goes back to true.
        /// </summary>
        public override void ResetProperties()
        {
            // IsReset stays true through every step below, Reset() included, and is set back to
            // false only as the last step.
            this.IsReset = true;
            this.SortingMeasure = null;
            this.SortType = BarChartSortType.None;
            if (this.CustomLegends != null)
            {
                foreach (var customLegend in this.CustomLegends)
                {
                    customLegend.CustomName = customLegend.DisplayName;
                    customLegend.IsEdited = false;
                }
            }

            // With no entries, GetComparisonChartSeries falls back to Column for every measure.
            this.CustomComparisonTypes.Clear();
            this.ResetChartSeriesColor();
            this.IsMasterFilter = false;
            this.IsCustomLegend = false;
            this.IgnoreMasterFilter = false;
            this.EnableDrilldown = false;
            this.EnableTreeViewFilter = true;
            this.Reset();
            this.IsReset = false;
        }

        public override void DataEngineActiveColumnsChanged(object sender, EngineChangedEventArgs args)
        {
            // Only changes of this widget's own report, or of a data source it blends, concern it.
            var dashboardReport = sender as DashboardReport;
            // dataSources stays empty when there is no data engine, so the blending test below is
            // skipped and only Tag and report name decide.
            var dataSources = new List<string>();
            if (this.DataEngine != null && dashboardReport != null && dashboardReport.ActiveReport != null)
            {
                dataSources = DataDesignViewModel.GetBlendingDataSourcesAndSchemas(dashboardReport.ActiveReport).Item1;
            }

            if (args != null && dashboardReport != null && dashboardReport.ActiveReport != null)
            {
                // Example: with Tag "Sales", a report named "Sales" from source "A" and blend list
                // ["A","B"] passes; a report from source "C" returns here. A null Tag also returns
                // here, which the Tag.ToString call further down relies on. Null args or a null
                // report skip this test and still reach the base call.
                if (this.Tag == null
                    || (dataSources.Count > 0 && !dataSources.Contains(dashboardReport.ActiveReport.DataSourceName))
                    || dashboardReport.ActiveReport.ReportName != this.Tag.ToString())
                {
                    return;
                }
            }

            // The base handler runs even for null args or a null report; the method then stops
            // before touching Tag or the report.
            base.DataEngineActiveColumnsChanged(sender, args);
            if (args == null || dashboardReport == null || dashboardReport.ActiveReport == null || this.DataEngine == null)
            {
                return;
            }

            this.ShowWidgetInfo = false;
            var report = this.CurrentDashboardReport.Reports.FindReportByName(this.Tag.ToString());
            if (report == null)
            {
                return;
            }

            // Column elements are the measures and row elements the dimensions. Example: one
            // dimension and two measures give configured true, sort by measure false (a dimension
            // is present), header true, plot axis true, category true, and drill down false, which
            // needs at least two row elements.
            this.IsControlConfigured = report.ColumnElements.Count > 0 || report.RowElements.Count > 0 || report.Calculations.Count > 0;
            this.IsSortMeasureEnable = report.ColumnElements.Count > 0 && report.RowElements.Count == 0;
            this.ShowChartHeader = report.ColumnElements.Count > 0 && (report.RowElements.Count > 0 || report.Calculations.Count > 0);
            // This step can only switch master filtering off when the header is hidden; it never
            // turns it on.
            this.IsMasterFilter = this.ShowChartHeader && this.IsMasterFilter;
            this.IsPlotAxisEnable = report.ColumnElements.Count > 0;
            this.IsCategoryEnable = report.RowElements.Count != 0 && report.ColumnElements.Count > 0;
            this.IsDrilldownVisible = report.RowElements.Count > 1 && report.ColumnElements.Count > 0;
            // Only fields that are not values become CurrentSchemaInfo, so dropping a measure
            // keeps the last dimension recorded.
            if (args.AddedSchemaInfo != null && args.AddedSchemaInfo.AxisType != AxisType.Value)
            {
                this.CurrentSchemaInfo = args.AddedSchemaInfo;
            }

            var dataTable = args.ItemsSource as DataTable;
            report.ActiveControlTable = dataTable;
            this.DataBindArgument(dataTable, report, true);
            // Measures is rebuilt only when its count differs from the number of column elements,
            // and the loop adds only columns whose unique name is not yet listed. Example:
            // Measures [A, B] and columns [A, C] have equal counts, so nothing is rebuilt and C is
            // appended, giving [A, B, C].
            if (this.Measures == null || this.Measures.Count != report.ColumnElements.Count)
            {
                this.Measures = new ObservableCollection<HeaderAliasPair>();
            }

            foreach (var item in report.ColumnElements.Where(item => this.Measures.All(i => i.UniqueColumnName != item.UniqueColumnName)))
            {
                // Example: caption "Sales" with summary type Sum gives the alias "Sales (Sum)".
                this.Measures.Add(new HeaderAliasPair
                {
                    Alias = item.Caption + " (" + item.SummaryType + ")",
                    UniqueColumnName = item.UniqueColumnName
                });
            }
        }

        /// <summary>
        /// Whether the measure's column holds a zero or negative value, which some series types
        /// cannot draw.
        /// </summary>
        internal bool GetIsNegativeOrZeroValueResult(DataTable table, string uniqueColumnName)
        {
            // A missing table, an empty name or an absent column give false instead of throwing.
            if (table == null || string.IsNullOrEmpty(uniqueColumnName) || !table.Columns.Contains(uniqueColumnName))
            {
                return false;
            }

            double value;
            // Each cell is turned into an invariant-culture string and parsed with
            // NumberStyles.Any. DBNull and cells that do not parse are skipped, and the first
            // value at or below zero ends the scan. Example: cells "5", DBNull, "abc", "-2" give
            // true at "-2".
            return table.Rows.Cast<DataRow>().Any(row => row[uniqueColumnName] != DBNull.Value
                && double.TryParse(Convert.ToString(row[uniqueColumnName], CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out value)
                && value <= 0);
        }

        /// <summary>
        /// A series of the chart for a measure, drawn as the type chosen for that measure.
        /// </summary>
        internal Series GetComparisonChartSeries(string seriesName, string columnName, ChartProperties ejChart)
        {
            // Without passed properties, a fresh set is built with the same GetChartProperties(0,
            // false) call that GetComparisonChart uses.
            var chart = ejChart ?? this.GetChartProperties(0, false);
            var series = this.GetChartSeries(seriesName, columnName, string.Empty, string.Empty, string.Empty, chart);
            // The lookup key is the series name, which GetComparisonChart passes as the measure
            // caption, so two measures with the same caption share one type. Enum.TryParse ignores
            // case; a missing entry or a name that is no SeriesType member gives Column.
            var comparisonType = this.CustomComparisonTypes.FirstOrDefault(i => i.Key == seriesName);
            SeriesType seriesType;
            series.Type = comparisonType != null && Enum.TryParse(comparisonType.ChartType, true, out seriesType) ? seriesType : SeriesType.Column;
            return series;
        }

        /// <summary>
        /// The page body of the chart: one series a measure over the first dimension's values.
        /// </summary>
        internal string GetComparisonChart()
        {
            var ejChart = this.GetChartProperties(0, false);
            // Width and height are set only once the control has been measured, each 5 less than
            // the control; for example, ActualHeight 300 gives "295".
            if (this.ActualHeight > 0)
            {
                ejChart.Size.Height = Convert.ToString(this.ActualHeight - 5, CultureInfo.InvariantCulture);
            }

            if (this.ActualWidth > 0)
            {
                ejChart.Size.Width = Convert.ToString(this.ActualWidth - 5, CultureInfo.InvariantCulture);
            }

            // Point clicks call the page's "chartonclick" only when the chart is a master filter;
            // otherwise no click handler is set.
            ejChart.PointRegionClick = this.IsMasterFilter ? "chartonclick" : null;
            var palette = (this.Theme == ControlTheme.Light ? LightTheme.Palette : DarkTheme.Palette).ToList();
            if (!this.UseDefaultPalette && this.SeriesColorPalette.Count > 0)
            {
                // Custom colours replace the theme palette only when the default palette is off
                // and at least one colour is set. A 9-character colour loses its characters 1 and
                // 2, so "#FF336699" becomes "#336699"; other lengths pass unchanged.
                palette = this.SeriesColorPalette.Select(i => i.CustomColor.Length == 9 ? i.CustomColor.Remove(1, 2) : i.CustomColor).ToList();
            }

            ejChart.Palette = palette;
            RelationalReport report = null;
            // Without a data engine, data or dashboard report, report stays null and the else
            // branch draws the initial chart.
            if (this.DataEngine != null && this.ItemsSource != null && this.CurrentDashboardReport != null)
            {
                report = this.CurrentDashboardReport.Reports.FindReportByName(Convert.ToString(this.Tag, CultureInfo.InvariantCulture));
            }

            if (report != null && report.ColumnElements.Count > 0)
            {
                // Only the first row element gives the categories; any others play no part in the
                // points.
                var category = report.RowElements.Count > 0 ? report.RowElements[0].UniqueColumnName : null;
                // A measure whose column is absent from ItemsSource gets no series.
                foreach (var measure in report.ColumnElements.Where(i => this.ItemsSource.Columns.Contains(i.UniqueColumnName)))
                {
                    var series = this.GetComparisonChartSeries(measure.Caption, measure.UniqueColumnName, ejChart);
                    foreach (DataRow row in this.ItemsSource.Rows)
                    {
                        double y;
                        // The parse result is ignored, so a null or unparseable cell becomes a
                        // point with Y 0.
                        double.TryParse(Convert.ToString(row[measure.UniqueColumnName], CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out y);
                        // X falls back to the measure caption when there is no category or its
                        // column is absent. Text is the formatted value, plus a space and the
                        // custom text when data labels and custom text are both on.
                        series.Points.Add(new Points
                        {
                            X = category != null && this.ItemsSource.Columns.Contains(category) ? Convert.ToString(row[category], CultureInfo.InvariantCulture) : measure.Caption,
                            Y = y,
                            Text = this.GetFormattedTextForBasicChart(y, measure) + (this.ShowAdornmentInfo && this.IsAdornmentCustomText ? " " + this.AdornmentCustomText : string.Empty)
                        });
                    }

                    ejChart.Series.Add(series);
                }
            }
            else
            {
                this.GetInitialChart(ejChart, this);
            }

            // The widget info shows when there is no series or no series has any point.
            this.ShowWidgetInfo = ejChart.Series.Count == 0 || ejChart.Series.All(i => i.Points.Count == 0);
            var content = new StringBuilder();
            // Body colour and window.theme follow the light or dark theme. zoomFactor is
            // ScalingFactorY divided by 100, and the chart goes to the page as a one-item JSON
            // list.
            content.Append("<body class='e-dashboardviewer' style=\"overflow: hidden; background-color:" + (this.Theme == ControlTheme.Light ? "#FFFFFF" : "#3A3A3A") + ";\">");
            content.Append("<div align=\"center\" class=\"e-dbrd-control\" id=\"container0\"/>");
            content.Append("<script type=\"text/javascript\" language=\"javascript\">");
            content.Append("$(function () {window.isProportion=false;window.zoomFactor=" + (this.ScalingFactorY / 100).ToString(CultureInfo.InvariantCulture)
                + ";window.chartData=" + new SerializeObject().SerializeToJson(new List<ChartProperties> { ejChart })
                + ";NeedResponsiveness();window.theme='" + (this.Theme == ControlTheme.Light ? "#F9F9F9" : "#333333") + "';});");
            // The bool is lower-cased so the script gets the JavaScript literals true or false.
            content.Append("PropertyInjector('Responsive'," + this.IsInControlDesign.ToString().ToLowerInvariant() + ");");
            content.Append("\n var isCustomLegend=" + new JavaScriptSerializer().Serialize(this.IsCustomLegend) + ";");
            content.Append("</script></body>");
            return content.ToString();
        }

        /// <summary>
        /// ItemsSource is disposed, and the report named by Tag removed, only when a dashboard
        /// report is set. Unhooking ActiveColumnsChanged stops further rebinding after disposal.
        /// </summary>
        public override void Dispose()
        {
            this.Loaded -= this.DashboardEjComparisonChart_Loaded;
            this.SizeChanged -= this.DashboardEjComparisonChart_SizeChanged;
            if (this.CurrentDashboardReport != null)
            {
                if (this.ItemsSource != null)
                {
                    this.ItemsSource.Dispose();
                    this.ItemsSource = null;
                }

                var report = this.CurrentDashboardReport.Reports.FindReportByName(Convert.ToString(this.Tag, CultureInfo.InvariantCulture));
                if (report != null)
                {
                    this.CurrentDashboardReport.Reports.Remove(report);
                }

                this.CurrentDashboardReport.ActiveColumnsChanged -= this.DataEngineActiveColumnsChanged;
            }

            BindingOperations.ClearAllBindings(this);
            base.Dispose();
        }

        /// <summary>
        /// Redraws only when AutoFit is on or a drill down was just applied; the drill-down flag is
        /// cleared after that redraw, so only the first resize after a drill down triggers it.
        /// </summary>
        private void DashboardEjComparisonChart_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (this.AutoFit || this.HasDrillDownApplied)
            {
                this.Refresh();
                this.HasDrillDownApplied = false;
            }
        }

        /// <summary>
        /// The browser takes input only in control design, and the chart is drawn on load only when
        /// the browser is not yet initialized.
        /// </summary>
        private void DashboardEjComparisonChart_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.WebBrowser != null)
            {
                this.WebBrowser.IsEnabled = this.IsInControlDesign;
                if (!this.WebBrowser.IsBrowserInitialized)
                {
                    this.Refresh();
                }
            }
        }
    }
}
