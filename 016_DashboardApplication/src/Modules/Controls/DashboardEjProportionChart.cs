/*
 * Renders a pie or doughnut proportion widget from the bound report's measures, row dimensions and
 * calculation fields. It turns them into one or more chart definitions and wraps those, serialized
 * as JSON, in an HTML page with inline script for an embedded browser. When the report's active
 * columns change, DataEngineActiveColumnsChanged refreshes formats, flags, measure lists and the
 * bound table. GetProportionChart then reads that state, has GetProportionChartElementCount or
 * ChartCalculation build the sub-charts, and rebuilds CustomLegends through
 * ProportionChartCategoryEnable. In data design the previous legends are held in
 * CustomLegendBackup so that renamed legends carry over, while Clone, ResetProperties and Dispose
 * copy, restore or release this shared state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Web.Script.Serialization;

using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.JavaScript.DataVisualization;
using Syncfusion.Dashboard.JavaScript.DataVisualization.Models;
using Syncfusion.Dashboard.JavaScript.Shared.Serializer;
using DashboardApplication.Modules.Controls.Themes;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.Views;
using DashboardApplication.DesignLayout;

namespace DashboardApplication.Modules.Controls
{
    /// <summary>
    /// Represents the Proportion Chart.
    /// </summary>
    public class DashboardEjProportionChart : DashboardEjCommonChart, IDisposable
    {
        /// <summary>
        /// Clones Dashboard Proportion Chart.
        /// </summary>
        /// <returns>An object.</returns>
        public override IDashboardItem Clone()
        {
            // The copy takes the data engine, report and all appearance, sorting, filter and link
            // settings from this chart. Only DashboardLinks is cloned as an object, and its two
            // detail lists are replaced below with per-item clones, so the copy holds its own
            // detail items.
            DashboardEjProportionChart cloneObject = new DashboardEjProportionChart
            {
                DataEngine = this.DataEngine,
                CurrentDashboardReport = this.CurrentDashboardReport,
                EnableAnimation = this.EnableAnimation,
                IsMasterFilter = this.IsMasterFilter,
                IgnoreMasterFilter = this.IgnoreMasterFilter,
                PieChartLabel = this.PieChartLabel,
                ShowAdornment = this.ShowAdornment,
                ShowLegendForProportionChart = this.ShowLegendForProportionChart,
                LegendPosition = this.LegendPosition,
                ChartVisualization = this.ChartVisualization,
                IsAdornmentCustomText = this.IsAdornmentCustomText,
                AdornmentCustomText = this.AdornmentCustomText,
                ShowHeader = this.ShowHeader,
                ChartType = this.ChartType,
                SeriesColorPalette = this.SeriesColorPalette,
                UseDefaultPalette = this.UseDefaultPalette,
                SortingSelectedIndex = this.SortingSelectedIndex,
                SortType = this.SortType,
                IsCrossDataSourceFilter = this.IsCrossDataSourceFilter,
                PieDoughnutCoefficient = this.PieDoughnutCoefficient,
                DoughnutSize = this.DoughnutSize,
                EnableDrilldown = this.EnableDrilldown,
                EnableTreeViewFilter = this.EnableTreeViewFilter,
                CustomLegends = this.CustomLegends,
                IsCustomLegend = this.IsCustomLegend,
                SortingMeasure = this.SortingMeasure,
                SortingMeasures = this.SortingMeasures,
                IsLinked = this.IsLinked,
                DashboardLinkContent = this.DashboardLinkContent,
                DashboardLinks = this.DashboardLinks.Clone() as DashboardLink,
                SelectedFilterInfo = this.SelectedFilterInfo,
                ActionCollection = this.ActionCollection,
                DataLabelFontSize = this.DataLabelFontSize
            };

            // Each column URL detail is cloned one by one into a new collection, which then
            // replaces the list on the cloned DashboardLinks object.
            var urlDetailsCollection = new ObservableCollection<GridColumnUrlDetails>();
            foreach (var columnUrlDetail in this.DashboardLinks.ColumnUrlDetailsList)
            {
                urlDetailsCollection.Add(columnUrlDetail.Clone() as GridColumnUrlDetails);
            }
            // Master widget details are likewise cloned per item. Both assignments below overwrite
            // whatever lists the cloned DashboardLinks object carried.
            var masterWidget = DashboardLinks.MasterWidgetCollection.Select(master => master.Clone() as MasterWidgetDetail).ToList();
            cloneObject.DashboardLinks.MasterWidgetCollection = masterWidget;
            cloneObject.DashboardLinks.ColumnUrlDetailsList = urlDetailsCollection;
            return cloneObject;
        }

        /// <summary>
        /// Resets the appearance and behavior property of Proportion Chart.
        /// </summary>
        public override void ResetProperties()
        {
            // IsReset stays true from here until the final step, so it reads true while every
            // property below is assigned and while Reset runs. It is lowered only at the end of
            // the method.
            IsReset = true;
            // The label format goes back to plain values, sorting by measure is cleared, and the
            // data label font size returns to the string "9".
            PieChartLabel = DataLabelFormat.Value;
            SortingMeasure = null;
            SortType = BarChartSortType.None;
            DataLabelFontSize = "9";
            // Every custom legend gets its name restored to its DisplayName and is marked
            // unedited; a null collection is skipped.
            if (CustomLegends != null)
            {
                foreach (var customLegend in CustomLegends)
                {
                    customLegend.CustomName = customLegend.DisplayName;
                    customLegend.IsEdited = false;
                }
            }

            // Series colors are reset before the flags. After this block adornments are shown with
            // no custom text, and master filtering, custom legends, drill-down, animation and the
            // legend are off, while tree view filtering is on.
            this.ResetChartSeriesColor();
            this.IsAdornmentCustomText = false;
            this.AdornmentCustomText = string.Empty;
            this.IsMasterFilter = false;
            this.IsCustomLegend = false;
            this.IgnoreMasterFilter = false;
            this.EnableAnimation = false;
            this.EnableDrilldown = false;
            this.EnableTreeViewFilter = true;
            this.ShowLegendForProportionChart = false;
            this.ShowAdornment = true;
            this.Reset();
            this.IsReset = false;
        }

        /// <summary>
        /// Occurs when the data engine columns are changed.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="args">Engine changed event args.</param>
        public override void DataEngineActiveColumnsChanged(object sender, EngineChangedEventArgs args)
        {
            // The sender is read as the DashboardReport that raised the event; its ActiveReport is
            // the report whose columns changed.
            var eventArgs = sender as DashboardReport;
            var controlDesigner = ResizingAdorner.FindParent<ControlDesigner>(this);

            // The blending source list stays empty when there is no data engine, and then the data
            // source test below cannot reject the event.
            var dataSources = new List<string>();
            if (DataEngine != null)
            {
                dataSources = DataDesignViewModel.GetBlendingDataSourcesAndSchemas(eventArgs.ActiveReport).Item1;
            }

            if (args != null && eventArgs.ActiveReport != null)
            {
                // The change is ignored when this chart has no Tag, when blended sources exist but
                // none is the changed report's source, or when the changed report's name differs
                // from the Tag. For example, a chart tagged "Report2" returns here for a change to
                // "Report1". When args or ActiveReport is null, none of these checks run.
                if ((this.Tag == null) || 
                    ((dataSources.Count > 0) && !dataSources.Contains(eventArgs.ActiveReport.DataSourceName)) ||
                    ((this.Tag != null) && (eventArgs.ActiveReport.ReportName != this.Tag.ToString())))
                {
                    return;
                }
            }

            // The base handler runs before any chart-specific state below is updated, and the
            // selected values are discarded on every accepted change.
            base.DataEngineActiveColumnsChanged(sender, args);
            this.AdornmentCalculation = true;
            this.IgnoreDataWeightAge = false;
            this._selectedValues = new List<string>();
            if (args != null && eventArgs.ActiveReport != null)
            {
                if (DataEngine != null)
                {
                    this.ShowWidgetInfo = false;
                    // The report is looked up by the Tag; reaching this point with non-null args
                    // and ActiveReport means the Tag check above has already passed.
                    var report = this.CurrentDashboardReport.Reports[this.Tag.ToString()];

                    if (report.ColumnElements.Count > 0)
                    {
                        var columnInfo = new List<string>();
                        foreach (var columnElement in report.ColumnElements)
                        {
                            columnInfo.Add(columnElement.Caption);
                        }

                        // Only the first measure's format is used. A missing format object is
                        // created with defaults so that the reads below have a value.
                        if (report.ColumnElements[0].FormatProperties == null)
                        {
                            report.ColumnElements[0].FormatProperties = new MeasureFormat();
                        }
                        // The format list is rebuilt with a single entry and serialized with
                        // JavaScriptSerializer into PrimaryAxisFormats. GetProportionChart later
                        // writes that text verbatim into the page as the columnformat script
                        // variable.
                        this.ChartColumnFormats = new List<EjChartColumnFormat>();
                        var value = new EjChartColumnFormat
                        {
                            StringFormat = report.ColumnElements[0].FormatProperties.FormatType.ToString(),
                            Culture = report.ColumnElements[0].FormatProperties.Culture.ToString(),
                            DecimalSeparator = report.ColumnElements[0].FormatProperties.DecimalSeparator,
                            GroupSeparator = report.ColumnElements[0].FormatProperties.GroupSeparator,
                            DecimalPoints = report.ColumnElements[0].FormatProperties.DecimalPoints.ToString(CultureInfo.InvariantCulture),
                            Unit = report.ColumnElements[0].FormatProperties.Unit.ToString(),
                            Format = this.GetStringFormat(report.ColumnElements[0].Format, report.ColumnElements[0].FormatProperties)
                        };
                        this.ChartColumnFormats.Add(value);
                        if (this.ChartColumnFormats.Count > 0)
                        {
                            var serialize = new JavaScriptSerializer();
                            this.PrimaryAxisFormats = serialize.Serialize(this.ChartColumnFormats);
                        }
                    }

                    // A non-value field that was added becomes the current schema. When a value
                    // field is added and row dimensions exist, the current schema is cleared
                    // instead. When nothing was added, the schema is left unchanged.
                    if ((args.AddedSchemaInfo != null) && (args.AddedSchemaInfo.AxisType != AxisType.Value))
                    {
                        this.CurrentSchemaInfo = args.AddedSchemaInfo;
                    }
                    else if ((args.AddedSchemaInfo != null) && (args.AddedSchemaInfo.AxisType == AxisType.Value))
                    {
                        if ((report != null) && ((report.RowElements.Count > 0)))
                        {
                            this.CurrentSchemaInfo = null;
                        }
                    }

                     if (report != null)
                    {
                        // These flags depend only on the counts of measures (ColumnElements), row
                        // dimensions (RowElements) and calculation fields. For example, one
                        // measure with one row and no calculations gives configured, plot axis and
                        // category enabled, and chart header shown, with sorting by measure off.
                        // Master filtering survives only while the header is shown.
                        this.IsControlConfigured = report.ColumnElements.Count > 0 ||
                            report.RowElements.Count > 0 || report.Calculations.Count > 0;
                        this.IsSortMeasureEnable = report.ColumnElements.Count > 0 && report.RowElements.Count == 0 && !(report.Calculations.Count < 0);
                        this.ShowChartHeader = report.ColumnElements.Count > 0 && (report.RowElements.Count > 0 || report.Calculations.Count > 0);
                        this.IsMasterFilter = this.ShowChartHeader && this.IsMasterFilter;
                        this.IsPlotAxisEnable = report.ColumnElements.Count > 0;
                        this.IsCategoryEnable = report.RowElements.Count != 0 && report.ColumnElements.Count > 0;
                        this.IsGeneralCustomLegend = true;
                        var checkDate = new List<SchemaInfo>();
                        var dateFilter = new List<RelativeDateFilter>();

                        // For each row and calculation field that has relative date filtering
                        // applied and at least one relative date item, the filter of its first
                        // item is collected.
                        dateFilter.AddRange((from i in report.RowElements
                                             where i.IsRelativeDateFilterApplied &&
                                                   i.RelativeDateItems != null &&
                                                   i.RelativeDateItems.Count != 0
                                             select (from j in i.RelativeDateItems select j.Filter).First()).ToList());

                        dateFilter.AddRange((from i in report.Calculations
                                             where i.IsRelativeDateFilterApplied &&
                                                   i.RelativeDateItems != null &&
                                                   i.RelativeDateItems.Count != 0
                                             select (from j in i.RelativeDateItems select j.Filter).First()).ToList());

                        // The event's items are read as a DataTable and stored on the report as
                        // its active control table, whatever the number of rows.
                        var dataTable = args.ItemsSource as DataTable;
                        report.ActiveControlTable = dataTable;
                        // With zero or one row dimension the event's table is bound directly. With
                        // two or more, data is fetched again from the main source using all
                        // measures, only the first row dimension and all calculations, so only
                        // that first dimension shapes the points.
                        if (report.RowElements.Count <= 1)
                        {
                            this.DataBindArgument(dataTable, report, true);
                        }
                        else
                        {
                            checkDate.AddRange(report.ColumnElements);
                            checkDate.Add(report.RowElements[0]);
                            checkDate.AddRange(report.Calculations);
                            this.DataBindArgument(this.DataEngine.GetDataFromMainSource(report, checkDate), report, false);
                        }

                        // The measure list is recreated only when its size no longer matches the
                        // measure count. Otherwise existing entries and their order are kept, and
                        // only missing unique names are appended.
                        if (this.Measures == null || this.Measures.Count != report.ColumnElements.Count)
                        {
                            this.Measures = new ObservableCollection<HeaderAliasPair>();
                        }

                        this.IsDrilldownVisible = report.RowElements.Count > 1 && report.ColumnElements.Count > 0;

                        foreach (var item in report.ColumnElements.Where(item => this.Measures.All(i => i.UniqueColumnName != item.UniqueColumnName)))
                        {
                            // For example, caption "Sales" with a summary type that prints as Sum
                            // gives the alias "Sales (Sum)". Azure connections use the bare
                            // caption.
                            this.Measures.Add(new HeaderAliasPair
                            {
                                Alias = item.Caption + (DataEngine.ConnectionType == ConnectionProviderType.Azure ? "" : " (" + item.SummaryType + ")"),
                                UniqueColumnName = item.UniqueColumnName
                            });
                        }

                        // For Azure connections, row and calculation fields not already listed are
                        // appended to DimensionList by unique name; no entries are removed here.
                        if (this.DataEngine.ConnectionType == ConnectionProviderType.Azure)
                        {
                            foreach (var item in report.RowElements.Where(item => this.DimensionList.All(i => i.UniqueColumnName != item.UniqueColumnName)))
                            {
                                this.DimensionList.Add(new HeaderAliasPair
                                {
                                    Alias = item.Caption,
                                    UniqueColumnName = item.UniqueColumnName
                                });
                            }

                            foreach (var item in report.Calculations.Where(item => this.DimensionList.All(i => i.UniqueColumnName != item.UniqueColumnName)))
                            {
                                this.DimensionList.Add(new HeaderAliasPair
                                {
                                    Alias = item.Caption,
                                    UniqueColumnName = item.UniqueColumnName
                                });
                            }
                        }
                    }
                    // The high-data column name is kept only while row dimensions exist, and the
                    // high-data series name only while calculation fields exist; otherwise each is
                    // emptied.
                    this.ColumnWithHighData = report.RowElements.Count > 0 ? this.ColumnWithHighData : string.Empty;
                    this.SeriesWithHighData = report.Calculations.Count > 0 ? this.SeriesWithHighData : string.Empty;
                }
            }
        }

        /// <summary>
        /// Gets relational report.
        /// </summary>
        /// <param name="report">Relational report.</param>
        /// <returns>An object.</returns>
        private static RelationalReport GetRelationalReport(RelationalReport report)
        {
            // The passed report is changed before cloning: temporary measures become aggregates,
            // and the first row dimension and first calculation field become temporary. The
            // original and the clone therefore both carry the new column types.
            foreach (var item in report.ColumnElements)
            {
                if (item.ColumnType == FieldType.Temporary)
                {
                    item.ColumnType = FieldType.Aggregate;
                }
            }

            if (report.RowElements.Count > 0)
            {
                report.RowElements[0].ColumnType = FieldType.Temporary;
            }

            if (report.Calculations.Count > 0)
            {
                report.Calculations[0].ColumnType = FieldType.Temporary;
            }

            var cloneReport = (RelationalReport)report.Clone();

            // The clone keeps only its first row dimension when it has measures; when there are no
            // measures, all row dimensions are kept.
            if (cloneReport.ColumnElements.Count > 0 && cloneReport.RowElements.Count > 0)
            {
                var rows = cloneReport.RowElements[0];
                cloneReport.RowElements.Clear();
                cloneReport.RowElements.Add(rows);
            }
            return cloneReport;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DashboardEjProportionChart"/> class.
        /// </summary>
        public DashboardEjProportionChart()
        {
            // Both handlers subscribed here are removed in Dispose. The two collections start
            // empty so GetProportionChart can read their counts, and an empty SeriesColorPalette
            // is filled from the theme palette on first render.
            this.DefaultStyleKey = typeof(DashboardEjProportionChart);
            this.Loaded += this.DashboardEjProportionChart_Loaded;
            this.SizeChanged += this.DashboardEjProportionChart_SizeChanged;
            this.SeriesColorPalette = new ObservableCollection<SeriesColor>();
            this.CustomLegends = new ObservableCollection<CustomLegend>();
            this.ControlType = ControlTypeConstants.EjProportionChart;
        }

        /// <summary>
        /// Occurs when the proportion chart size is changed.
        /// </summary>
        /// <param name="sender">The event target.</param>
        /// <param name="e">Size changed event args.</param>
        private void DashboardEjProportionChart_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // A resize refreshes the chart whenever AutoFit is on, or once after a drill-down. The
            // drill-down flag is then cleared, so later resizes refresh only under AutoFit.
            if (this.AutoFit || HasDrillDownApplied)
            {
                this.Refresh();
                HasDrillDownApplied = false;
            }
        }

        /// <summary>
        /// Occurs when the proportion chart is loaded.
        /// </summary>
        /// <param name="sender">The event target.</param>
        /// <param name="e">Routed event args.</param>
        private void DashboardEjProportionChart_Loaded(object sender, RoutedEventArgs e)
        {
            // The browser takes input only in control design mode. The chart is rendered on load
            // only if the browser has not been initialized yet.
            this.WebBrowser.IsEnabled = this.IsInControlDesign;
            if (!this.WebBrowser.IsBrowserInitialized)
            {
                this.Refresh();
            }
        }
        
        /// <summary>
        /// Gets the html content for charts in Proportion Chart.
        /// </summary>
        /// <returns>An object.</returns>
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "height"), SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "width"), SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "fitScreenSize"), SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals")]
        internal string GetProportionChart()
        {
            // The base chart definition built here is serialized only when no sub-charts are
            // produced, in the fallback branch at the end.
            ChartProperties ejChart = this.GetChartProperties(0, false);
            bool isEmptyHeader = false;
            bool isEmptyRowHader = false;
            bool isEmptyColHader = false;
            bool isEmptyRowColHader = false;
            string sortedSchemaUniqueName = string.Empty;
            string sortedCalculationUniqueName = string.Empty;
            bool isRowSchemaDateField = false;
            bool isCalculationSchemaDateField = false;
            // The selected values and the legend backup are reset on each render. Outside data
            // design the backup stays empty, so ProportionChartCategoryEnable only adds legends
            // that are missing from CustomLegends.
            this._selectedValues = new List<string>();
            this.CustomLegendBackup = new ObservableCollection<CustomLegend>();
            List<string> chartDimension = new List<string>();
            // The size is the control's actual size less 5, written with the invariant culture;
            // for example, 300.5 becomes "295.5". A zero size leaves the default set by
            // GetChartProperties.
            if (this.ActualHeight > 0)
            {
                ejChart.Size.Height = Convert.ToString(this.ActualHeight - 5, CultureInfo.InvariantCulture);
            }

            if (this.ActualWidth > 0)
            {
                ejChart.Size.Width = Convert.ToString(this.ActualWidth - 5, CultureInfo.InvariantCulture);
            }

            // In data design the current legends move into the backup and a fresh collection is
            // started, which ProportionChartCategoryEnable refills while carrying names over from
            // the backup. The new collection needs its own CollectionChanged handler.
            if (this.IsDataDesign)
            {
                this.CustomLegendBackup = this.CustomLegends;
                this.CustomLegends = new ObservableCollection<CustomLegend>();
                this.CustomLegends.CollectionChanged += this.CustomLegends_CollectionChanged;
                this.SeriesColorPalette.CollectionChanged += this.SeriesColorPalette_CollectionChanged;
                this.CustomLegendSelectedIndex = 0;
            }

            var serializeObject = new SerializeObject();
            var serializer = new JavaScriptSerializer();
            // Point clicks call the chartonclick script function only when this chart acts as a
            // master filter.
            ejChart.PointRegionClick = this.IsMasterFilter ? "chartonclick" : null;
            var multipleChart = new List<ChartProperties>();
            var summaryString = new Dictionary<string, string>();
            RelationalReport reportDetail = null;

            // Building charts needs the data engine, the bound table and the dashboard report.
            // Without any of them multipleChart stays empty and the fallback page is produced.
            if (this.DataEngine != null && this.ItemsSource != null && this.CurrentDashboardReport != null)
            {
                reportDetail = this.CurrentDashboardReport.Reports.FindReportByName(Convert.ToString(this.Tag, CultureInfo.InvariantCulture));
                if (reportDetail != null)
                {
                    // For a report with measures, exactly one of these four tooltip flags is true,
                    // chosen by whether row dimensions and calculation fields are present. With no
                    // measures all four are false. They reach the page as the Tooltip script
                    // variables.
                    isEmptyHeader = reportDetail.RowElements.Count == 0 && reportDetail.Calculations.Count == 0 && reportDetail.ColumnElements.Count != 0;
                    isEmptyRowHader = reportDetail.RowElements.Count != 0 && reportDetail.ColumnElements.Count != 0 && reportDetail.Calculations.Count == 0;
                    isEmptyColHader = reportDetail.Calculations.Count != 0 && reportDetail.ColumnElements.Count != 0 && reportDetail.RowElements.Count == 0;
                    isEmptyRowColHader = reportDetail.RowElements.Count != 0 && reportDetail.ColumnElements.Count != 0 && reportDetail.Calculations.Count != 0;
                    // A field counts as a date field when the bound table has its column and that
                    // column holds DateTime or DateTimeOffset values; otherwise the flag stays
                    // false.
                    isRowSchemaDateField = reportDetail.RowElements.Count != 0 && this.ItemsSource.Columns.Contains(reportDetail.RowElements[0].UniqueColumnName)
                        ? this.ItemsSource.Columns[reportDetail.RowElements[0].UniqueColumnName].DataType == typeof(DateTime) || this.ItemsSource.Columns[reportDetail.RowElements[0].UniqueColumnName].DataType == typeof(DateTimeOffset) : isRowSchemaDateField;
                    isCalculationSchemaDateField = reportDetail.Calculations.Count != 0 && this.ItemsSource.Columns.Contains(reportDetail.Calculations[0].UniqueColumnName)
                        ? this.ItemsSource.Columns[reportDetail.Calculations[0].UniqueColumnName].DataType == typeof(DateTime) || this.ItemsSource.Columns[reportDetail.Calculations[0].UniqueColumnName].DataType == typeof(DateTimeOffset) : isCalculationSchemaDateField;
                    // These hold the captions of the first row dimension and the first calculation
                    // field, or empty strings when there is none.
                    sortedSchemaUniqueName = reportDetail.RowElements.Count != 0 ? reportDetail.RowElements[0].Caption : "";
                    sortedCalculationUniqueName = reportDetail.Calculations.Count != 0 ? reportDetail.Calculations[0].Caption : "";
                    // chartDimension lists the unique names of all row dimensions, followed by
                    // those of all calculation fields, and is emitted as window.chartDimension.
                    reportDetail.RowElements.ForEach(i => chartDimension.Add(i.UniqueColumnName));
                    reportDetail.Calculations.ForEach(i => chartDimension.Add(i.UniqueColumnName));
                    if (reportDetail.ColumnElements.Count > 0)
                    {
                        // The theme palette is copied into a new list, so it can be cleared and
                        // refilled below without touching the theme.
                        var colorPalatte = (this.Theme == ControlTheme.Light ? LightTheme.Palette : DarkTheme.Palette).ToList();

                        // When no series colors exist yet, one entry is created per theme color,
                        // with "FF" inserted after the first character: "#1A2B3C" becomes
                        // "#FF1A2B3C". Otherwise the palette is rebuilt from the stored colors,
                        // and nine-character values lose those two characters again, so
                        // "#FF1A2B3C" returns to "#1A2B3C".
                        if (this.SeriesColorPalette.Count == 0)
                        {
                            for (int k = 0; k < colorPalatte.Count; k++)
                            {
                                this.SeriesColorPalette.Add(new SeriesColor
                                {
                                    Name = "",
                                    DisplayName = "Color" + (k + 1),
                                    IsEdited = false,
                                    CustomColor = colorPalatte[k].Insert(1, "FF"),
                                });
                            }
                        }
                        else
                        {
                            colorPalatte.Clear();
                            foreach (var serieseColor in this.SeriesColorPalette)
                            {
                                colorPalatte.Add(serieseColor.CustomColor.Length == 9 ? serieseColor.CustomColor.Remove(1, 2) : serieseColor.CustomColor);
                            }
                        }

                        // Sub-charts are appended to multipleChart. The returned dictionary maps
                        // each measure's unique name to its display label and is used below for
                        // legend entries.
                        summaryString = this.GetProportionChartElementCount(summaryString, reportDetail, multipleChart, ejChart, colorPalatte);
                    }
                    else
                    {
                        // With no measures, legends and series colors are emptied, so the next
                        // render that has measures starts from the theme palette.
                        this.CustomLegends.Clear();
                        this.SeriesColorPalette.Clear();
                    }
                }
            }

            string chartString = string.Empty;
            // Legend candidates come from every point. In category mode they are the X values
            // themselves, repeats included; otherwise they form a map from each X to its measure
            // label. Outside category mode there are no row dimensions, so each X is a measure
            // unique name that summaryString contains.
            var isDisabled = new List<string>();
            var unique = new Dictionary<string, string>();
            foreach (var item in multipleChart)
            {
                foreach (var series in item.Series)
                {
                    if (this.IsCategoryEnable)
                    {
                        isDisabled.AddRange(from t in series.Points select t.X);
                    }
                    else
                    {
                        // The filter skips X values already mapped, so unique.Add never meets a
                        // duplicate key.
                        foreach (var p in series.Points.Where(p => !unique.Any(c => c.Key == p.X && c.Value == summaryString.First(i => i.Key == p.X).Value)))
                        {
                            unique.Add(p.X, summaryString.First(i => i.Key == p.X).Value);
                        }
                    }
                }
            }

            // CustomLegends is rebuilt from the collected values before it is serialized into the
            // page below.
            this.ProportionChartCategoryEnable(isDisabled, unique);

            var isCurrentCulture = CultureInfo.CurrentCulture;
            if (System.Windows.Application.Current.MainWindow != null && (((MainWindow)System.Windows.Application.Current.MainWindow).DashboardDesigner.DesignCanvas != null))
            {
                var currentZoomvalue = ((MainWindow)System.Windows.Application.Current.MainWindow).DashboardDesigner.DesignCanvas.FitToScreenTransform;
            }

            // With sub-charts, the page passes all chart definitions to page-side functions
            // through window variables. Without them, a single ejChart is created directly on a
            // container.
            if (multipleChart.Count > 0)
            {
                var content = new System.Text.StringBuilder();
                // The body gets hidden overflow and a white background when the report is found.
                // Without a data engine or dashboard report, a plain body tag is used.
                if (this.DataEngine != null && this.CurrentDashboardReport != null)
                {
                    reportDetail = this.CurrentDashboardReport.Reports.FindReportByName(Convert.ToString(this.Tag, CultureInfo.InvariantCulture));
                    if (reportDetail != null)
                    {
                        content.Append("<body class='e-dashboardviewer' style=\"overflow: hidden; background-color:#FFFFFF;\">");
                    }
                }
                else
                {
                    content.Append("<body class='e-dashboardviewer'>");
                }

                var dimensionalChart = multipleChart.FirstOrDefault(i => i.Series.Count == multipleChart.Max(j => j.Series.Count));
                int seriesLength = 0;
                if (dimensionalChart != null)
                {
                    dimensionalChart.Series.ForEach(item => seriesLength += item.Points.Count);
                }

                // indexCollection receives the index of each sub-chart that has a series whose
                // points all have Y equal to zero, and is sent as window.noDataIndexes. A series
                // with no points sets ShowWidgetInfo instead. For example, sub-charts with points
                // {5, 0} and {0, 0} give [1].
                var indexCollection = new List<int>();
                for (int z = 0; z < multipleChart.Count; z++)
                {
                    var chartItem = multipleChart[z];

                    // Each sub-chart gets the named tooltip and legend script callbacks, data
                    // labels shown according to ShowAdornment, automatic label placement and the
                    // selected series type.
                    chartItem.ToolTipInitialize = "TooltipforProportionchart";
                    chartItem.LegendItemRendering = "LegendItemRenderingForPropotionChart";
                    chartItem.CommonSeriesOptions.Marker.DataLabel.Visible = this.ShowAdornment;
                    chartItem.CommonSeriesOptions.LabelPosition = ChartLabelPosition.Auto;
                    chartItem.CommonSeriesOptions.Type = this.ChartType;

                    for (int i = 0; i < chartItem.Series.Count; i++)
                    {
                        if (chartItem.Series[i].Points.Count == 0)
                        {
                            this.ShowWidgetInfo = true;
                        }
                        else
                        {
                            int dataLabelItems = 0;
                            foreach (var item in chartItem.Series[i].Points)
                            {
                                if (item.Y == 0)
                                {
                                    dataLabelItems++;
                                }
                            }

                            if (chartItem.Series[i].Points.Count == dataLabelItems)
                            {
                                indexCollection.Add(z);
                            }
                        }
                    }
                }
                // The startup script sets the window flags, no-data indexes and chart data before
                // calling NeedResponsiveness. It then refreshes the ejScroller on #wrapper if one
                // exists, and sets a theme color that differs between light and dark themes.
                chartString = "$(function () {window.isProportion=true;window.showLegend=" + this.ShowLegendForProportionChart.ToString().ToLowerInvariant() + ";window.zoomFactor=" + this.ScalingFactorY / 100 + " ;window.noDataIndexes=" + serializer.Serialize(indexCollection) + ";window.chartData=" + serializeObject.SerializeToJson(multipleChart) + ";NeedResponsiveness();if($('#wrapper').data('ejScroller')){$('#wrapper').data('ejScroller').refresh();}window.theme='" + (this.Theme == ControlTheme.Light ? "#F9F9F9" : "#333333") + "';});";
                content.Append("<div style=\"font-family:Roboto;visibility:hidden;font-size:0.5px\">chart</div>");
                // The sub-chart container has the id container0 and a background that depends on
                // the theme.
                content.Append("<div  align=\"center\" class=\"e-dbrd-control\" style=\"background:" + (this.Theme == ControlTheme.Light ? "#FFFFFF" : "#3A3A3A") + "" + ";align=\"center\";\" id=\"container0\"/>");
                content.Append("<script type=\"text/javascript\" language=\"javascript\">");
                if (!string.IsNullOrEmpty(chartString))
                {
                    content.Append(chartString);
                }

                content.Append("PropertyInjector('Responsive'," + this.IsInControlDesign.ToString().ToLowerInvariant() + ");");
                // These flags are serialized with JavaScriptSerializer, so they appear as true or
                // false literals in the script.
                string allCustomLegend = new JavaScriptSerializer().Serialize(this.CustomLegends);
                content.Append("\n var isCustomLegend=" + new JavaScriptSerializer().Serialize(this.IsCustomLegend) + ";");
                content.Append("\n var isCategoryEnable=" + new JavaScriptSerializer().Serialize(this.IsCategoryEnable) + ";");
                content.Append("\n var TooltipForColumns =" + new JavaScriptSerializer().Serialize(isEmptyHeader) + ";");
                content.Append("\n var TooltipForRowColumns= " + new JavaScriptSerializer().Serialize(isEmptyRowHader) + ";");
                content.Append("\n var TooltipForRowCalc=" + new JavaScriptSerializer().Serialize(isEmptyColHader) + ";");
                content.Append("\n var TooltipForRowColCalc=" + new JavaScriptSerializer().Serialize(isEmptyRowColHader) + ";");
                content.Append("\n var ShowValueAndPercentage=" + new JavaScriptSerializer().Serialize(this.PieChartLabel == DataLabelFormat.ValueAndPercentage) + ";");
                // The caption is serialized to JSON and that JSON text is serialized again, so
                // window.Argument holds the JSON text as a string literal rather than the plain
                // caption.
                content.Append("window.Argument=" + serializer.Serialize(serializeObject.SerializeToJson(sortedSchemaUniqueName)) + ";");
                // These booleans are concatenated with ToString inside quotes, so the script
                // receives the strings 'True' or 'False', not boolean values.
                content.Append("window.isArgumentDateField='" + isRowSchemaDateField + "';");
                content.Append("window.isSeriesDateField='" + isCalculationSchemaDateField + "';");
                content.Append("\n var Seriesname=" + serializer.Serialize(sortedCalculationUniqueName ?? string.Empty) + ";");
                content.Append("\n var cusomLegendCollection=" + allCustomLegend + ";");
                //// Adornment Custom Text
                if (this.IsAdornmentCustomText)
                {
                    // Custom text is sent only when enabled, serialized as a quoted string;
                    // otherwise a string holding one space is sent.
                    content.Append("\n var AdornmentCustomText= " + serializer.Serialize(this.AdornmentCustomText ?? string.Empty) + ";");
                }
                else
                {
                    content.Append("\n var AdornmentCustomText= ' ';");
                }

                //// Adornment Formats
                if (!string.IsNullOrEmpty(this.PrimaryAxisFormats))
                {
                    // A non-empty PrimaryAxisFormats is already JSON and is written as an array
                    // literal. When it is null or empty, it is written as a quoted empty string
                    // instead.
                    content.Append("\n var columnformat=" + this.PrimaryAxisFormats + "; \n var abbstring='" + this.AbbreviatedString + "';");
                }
                else
                {
                    content.Append("\n var columnformat='" + this.PrimaryAxisFormats + "'; \n var abbstring='" + this.AbbreviatedString + "';");
                }

                // The name of the current culture is sent to the page as formatCulture, alongside
                // the dimension list.
                content.Append("window.chartDimension=" + serializeObject.SerializeToJson(chartDimension) + ";window.formatCulture = '" + isCurrentCulture.Name + "';");
                content.Append("</script>");
                content.Append("</body>");
                return content.ToString();
            }
            else
            {
                // When the report has no measures, the placeholder chart from GetInitialChart is
                // used; when it has measures, only the series type is set. Without a data engine
                // or dashboard report, the placeholder is used only if the base chart has no
                // series, and no report lookup happens when the Tag is null.
                serializeObject = new SerializeObject();
                if (this.DataEngine != null && this.CurrentDashboardReport != null)
                {
                    if (this.Tag != null)
                    {
                        reportDetail = this.CurrentDashboardReport.Reports.FindReportByName(Convert.ToString(this.Tag, CultureInfo.InvariantCulture));
                        if (reportDetail!= null && reportDetail.ColumnElements.Count == 0)
                        {
                            GetInitialChart(ejChart, this);
                        }
                        else
                        {
                            ejChart.CommonSeriesOptions.Type = this.ChartType;
                        }
                    }
                }
                else
                {
                    if (ejChart.Series.Count == 0)
                    {
                        GetInitialChart(ejChart, this);
                    }
                }

                // The single chart shows "x : y" tooltips and uses the legend rendering callback
                // only when custom legends are on. Its Load handler is cleared before
                // serialization.
                ejChart.CommonSeriesOptions.Tooltip.Format = "#point.x# : #point.y#";
                if (IsCustomLegend)
                {
                    ejChart.LegendItemRendering = "LegendItemRenderingForPropotionChart";
                }
                ejChart.CommonSeriesOptions.Type = this.ChartType;
                ejChart.Load = null;
                string json = serializeObject.SerializeToJson(ejChart);
                if (!string.IsNullOrEmpty(json))
                {
                    // The init script resizes #container to the window on each resize and creates
                    // the ejChart after a zero-delay timeout. It is produced when the chart has no
                    // series or when at least one series has points. If every series is empty, no
                    // init script is emitted.
                    if (ejChart.Series.Count == 0)
                    {
                        chartString = " $(function () { $(window).resize(function(e){$(\"#container\").css({ \"width\": window.innerWidth, \"height\": window.innerHeight });});setTimeout(function(e){ $(\"#container\").ejChart(" + json + ");}, 0) });";
                    }
                    else
                    {
                        for (int i = 0; i < ejChart.Series.Count; i++)
                        {
                            if (ejChart.Series[i].Points.Count != 0)
                            {
                                chartString = " $(function () { $(window).resize(function(e){$(\"#container\").css({ \"width\": window.innerWidth, \"height\": window.innerHeight });});setTimeout(function(e){ $(\"#container\").ejChart(" + json + ");}, 0) });";
                            }
                        }
                    }

                    var content = new System.Text.StringBuilder();
                    content.Append("<body class='e-dashboardviewer' style=\"overflow: hidden; background-color:#FFFFFF;\">");
                    content.Append("<div style=\"font-family:Roboto;visibility:hidden;font-size:0.5px\">chart</div>");
                    content.Append("<div class=\"e-dbrd-control\" style=\"text-align:center; " + "background:" + (this.Theme == ControlTheme.Light ? "#FFFFFF" : "#3A3A3A") + " ;width: 100%;height: 100%;overflow: hidden; overflow-y:hidden;\" id=\"container\"/>");
                    content.Append("<script type=\"text/javascript\" language=\"javascript\">");
                    string allCustomLegend = serializer.Serialize(this.CustomLegends);
                    // Unlike the multi-chart page, the legend collection is written only when
                    // custom legends are enabled.
                    if (this.IsCustomLegend)
                    {
                        content.Append("\n var cusomLegendCollection=" + allCustomLegend + ";");
                    }

                    //// Adornment Custom Text
                    if (this.IsAdornmentCustomText)
                    {
                        content.Append("\n var AdornmentCustomText= " + serializer.Serialize(this.AdornmentCustomText ?? string.Empty) + ";");
                    }
                    else
                    {
                        content.Append("\n var AdornmentCustomText= ' ';");
                    }

                    //// Adornment Formats
                    if (!string.IsNullOrEmpty(this.PrimaryAxisFormats))
                    {
                        content.Append("\n var columnformat=" + this.PrimaryAxisFormats + "; \n var abbstring='" + this.AbbreviatedString + "';");
                    }
                    else
                    {
                        content.Append("\n var columnformat='" + this.PrimaryAxisFormats + "'; \n var abbstring='" + this.AbbreviatedString + "';");
                    }

                    if (!string.IsNullOrEmpty(chartString))
                    {
                        content.Append(chartString);
                    }
                    // chartDimension holds entries here only if the report was found in the data
                    // branch above; otherwise an empty list is sent.
                    content.Append("window.chartDimension=" + serializeObject.SerializeToJson(chartDimension) + ";window.formatCulture = '" + isCurrentCulture.Name + "';");
                    content.Append("</script>");
                    content.Append("</script>");
                    content.Append("</body>");
                    return content.ToString();
                }

                // A null or empty JSON serialization gives null instead of a page.
                return null;
            }
        }

        /// <summary>
        /// Gets the proportion chart element count.
        /// </summary>
        /// <param name="summaryString">The summary string.</param>
        /// <param name="report">The report instance.</param>
        /// <param name="multipleChart">The multiple chart.</param>
        /// <param name="ejChart">The ej chart.</param>
        /// <param name="colorPalatte">The color palatte.</param>
        /// <returns>Return proportion chart element count</returns>
        [SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals")]
        private Dictionary<string, string> GetProportionChartElementCount(Dictionary<string, string> summaryString, RelationalReport report, List<ChartProperties> multipleChart, ChartProperties ejChart, List<string> colorPalatte)
        {
            // Each measure gets a label: its caption for Azure connections, otherwise the result
            // of GetSummaryString (for its summary type, or "AGG" for aggregated measures)
            // followed by the caption. The incoming dictionary is replaced, so only the returned
            // one carries these labels. ToDictionary throws if two measures share a unique name.
            summaryString = report.ColumnElements.ToDictionary(column => column.UniqueColumnName, column => this.DataEngine.ConnectionType == ConnectionProviderType.Azure ? column.Caption : GetSummaryString(column.IsAggregation ? "AGG" : column.SummaryType.ToString()) + column.Caption);
            string sortedMeasureName = string.Empty;
            string sortingUniqueColumnName = string.Empty;
            // With row dimensions, points come from rows, grouped either per calculation value or
            // per measure. With only calculation fields, ChartCalculation builds one chart per
            // data row. With measures only, a single chart gets one point per measure.
            if (report.RowElements.Count > 0)
            {
                sortingUniqueColumnName = report.RowElements[0].UniqueColumnName;
                sortedMeasureName = report.RowElements[0].Caption;
                if (report.Calculations.Count > 0)
                {
                    string schemauniquename = report.Calculations[0].UniqueColumnName;
                    // Each distinct value of the first calculation field gets its own sub-chart.
                    // Item2 is compared with each value, and a match switches the row filter to an
                    // is Null test.
                    Tuple<IEnumerable<string>, string> sortedValues = this.GetDistinctValuesForSorting(report, schemauniquename);
                    string isNullValue = sortedValues.Item2;
                    IEnumerable<string> distinctValue = sortedValues.Item1;

                    foreach (var column in report.ColumnElements)
                    {
                        var valueField = column;
                        var sortingHeader = summaryString.First(i => i.Key == valueField.UniqueColumnName);
                        // An empty bound table gives one empty sub-chart per measure instead of
                        // the per-value charts.
                        if (this.ItemsSource.Rows.Count > 0)
                        {
                            int count = 0;
                            foreach (var item in distinctValue)
                            {
                                bool isEnabled = false;
                                // A sub-chart is drawn as selected when the Name of the first
                                // selected filter, read as a number, equals the index this
                                // sub-chart will take in multipleChart.
                                isEnabled = this.SelectedFilterInfo != null && this.SelectedFilterInfo.Count > 0 && Convert.ToDouble(this.SelectedFilterInfo[0].Name) == multipleChart.Count;
                                // Each measure gets at most 201 sub-charts, because count runs
                                // from 0 to 200 before the break at 201.
                                if (count > 200)
                                {
                                    break;
                                }

                                var subChart = this.GetChartProperties(0, isEnabled);
                                subChart.Palette = !this.UseDefaultPalette ? colorPalatte : subChart.Palette;
                                subChart.PointRegionClick = this.IsMasterFilter ? "chartonclick" : null;
                                // With drill-down on and more than one row dimension, point clicks
                                // call onclick instead of chartonclick.
                                if (this.EnableDrilldown && report.RowElements.Count > 1)
                                {
                                    subChart.PointRegionClick = "onclick";
                                }

                                if (this.ActualHeight > 0)
                                {
                                    subChart.Size.Height = Convert.ToString(this.ActualHeight - 5, CultureInfo.InvariantCulture);
                                }

                                if (this.ActualWidth > 0)
                                {
                                    subChart.Size.Width = Convert.ToString(this.ActualWidth - 5, CultureInfo.InvariantCulture);
                                }

                                subChart.Title.Font.FontFamily = "Roboto";
                                subChart.Title.Font.FontSize = "12";
                                // The title is the calculation value, with the measure label in
                                // brackets when there are several measures; for example, value
                                // East with label L gives "East(L)".
                                subChart.Title.Text = item + (report.ColumnElements.Count > 1 ? "(" + sortingHeader.Value + ")" : string.Empty);
                                // Column names have ] escaped as \] and values have single quotes
                                // doubled, so value O'Neil on column Region gives [Region] =
                                // 'O''Neil'.
                                string filter = item != null ? "[" + schemauniquename.Replace("]", @"\]") + "] = '" + item.Replace("'", "''") + "'" : string.IsNullOrEmpty(item) ? "[" + schemauniquename.Replace("]", @"\]") + "]=''" : "Isnull(" + schemauniquename.Replace("]", @"\]") + ",'') = ''";

                                // The filter stays on the table's DefaultView after this loop.
                                // ToTable copies only the filtered rows, and the calculation
                                // column is then dropped from that copy. Rows and Copy, used
                                // elsewhere in this class, ignore the view.
                                this.ItemsSource.DefaultView.RowFilter = item != isNullValue ? filter : "[" + schemauniquename.Replace("]", @"\]") + "] is Null";
                                var cloneTable = this.ItemsSource.DefaultView.ToTable();
                                cloneTable.Columns.Remove(schemauniquename);

                                // The series name joins the value and the bracketed measure label
                                // with the character of code 127 between them.
                                var dashboardSeries = this.GetChartSeries(string.Empty, item + "" + (char)127 + "(" + sortingHeader.Value + ")", string.Empty, string.Empty, string.Empty, subChart);
                                var sortingTable = cloneTable.Copy();
                                // The copy is sorted by GetSortingMeasureChartTable before points
                                // are taken, so the point limit below keeps the first rows in
                                // sorted order.
                                sortingTable = this.GetSortingMeasureChartTable(sortingTable);
                                cloneTable = sortingTable;
                                // The total is the sum of absolute measure values, with nulls
                                // counted as zero; for 30, -10 and 60 it is 100. It is passed to
                                // GetFormattedText together with each point's own value.
                                var totalSum = cloneTable.AsEnumerable().Cast<DataRow>().Sum(i => Math.Abs(i[valueField.UniqueColumnName] != DBNull.Value && i[valueField.UniqueColumnName] != null ? Convert.ToDouble(i[valueField.UniqueColumnName], CultureInfo.InvariantCulture) : 0));
                                // At most 61 rows become points, because the loop stops once i
                                // exceeds 60.
                                for (int i = 0; i < cloneTable.Rows.Count; i++)
                                {
                                    if (i > 60)
                                    {
                                        break;
                                    }
                                    // X is "(Null)" for null, "(Blanks)" for an empty string, and
                                    // otherwise the text with double quotes turned into single
                                    // quotes. Text uses the same label without that replacement,
                                    // plus the custom text when adornments and custom text are
                                    // both on. A null measure value gives a Y of 0.
                                    var dashboardPoints = new Points
                                    {
                                        X = cloneTable.Rows[i][sortingUniqueColumnName] is DBNull || cloneTable.Rows[i][sortingUniqueColumnName] == null ? "(Null)" : string.IsNullOrEmpty(Convert.ToString(cloneTable.Rows[i][sortingUniqueColumnName], CultureInfo.InvariantCulture)) ? "(Blanks)" : Convert.ToString(cloneTable.Rows[i][sortingUniqueColumnName], CultureInfo.InvariantCulture).Replace('"', '\''),
                                        Y = cloneTable.Rows[i][valueField.UniqueColumnName] != DBNull.Value && cloneTable.Rows[i][valueField.UniqueColumnName] != null ? Convert.ToDouble(cloneTable.Rows[i][valueField.UniqueColumnName], CultureInfo.InvariantCulture) : 0,
                                        Text = this.GetFormattedText(cloneTable.Rows[i][sortingUniqueColumnName] is DBNull || cloneTable.Rows[i][sortingUniqueColumnName] == null ? "(Null)" : string.IsNullOrEmpty(Convert.ToString(cloneTable.Rows[i][sortingUniqueColumnName], CultureInfo.InvariantCulture)) ? "(Blanks)" : Convert.ToString(cloneTable.Rows[i][sortingUniqueColumnName], CultureInfo.InvariantCulture), cloneTable.Rows[i][valueField.UniqueColumnName] != DBNull.Value && cloneTable.Rows[i][valueField.UniqueColumnName] != null ? Convert.ToDouble(cloneTable.Rows[i][valueField.UniqueColumnName], CultureInfo.InvariantCulture) : 0, Convert.ToDouble(totalSum, CultureInfo.InvariantCulture), valueField) + (this.ShowAdornment && IsAdornmentCustomText ? " " + AdornmentCustomText : string.Empty),
                                    };

                                    dashboardSeries.Points.Add(dashboardPoints);
                                }

                                // Slices explode only for pie or doughnut types, and only when
                                // drill-down applies across several row dimensions or the chart is
                                // a master filter.
                                dashboardSeries.Explode = (this.ChartType == SeriesType.Doughnut || this.ChartType == SeriesType.Pie) && ((this.EnableDrilldown && report.RowElements.Count > 1) || this.IsMasterFilter);
                                subChart.Series.Add(dashboardSeries);
                                multipleChart.Add(subChart);
                                count++;
                            }
                        }
                        else
                        {
                            var subChart = this.GetChartProperties(0, false);
                            subChart.Palette = !this.UseDefaultPalette ? colorPalatte : subChart.Palette;

                            var dashboardSeries = this.GetChartSeries(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, subChart);
                            subChart.Series.Add(dashboardSeries);

                            multipleChart.Add(subChart);
                        }
                    }
                }
                else
                {
                    // Without calculation fields, the first row caption becomes the base chart's X
                    // axis title, and each measure gets its own chart built from all rows.
                    ejChart.PrimaryXAxis.Title.Text = sortedMeasureName;
                    int seriesItemCount = 0;
                    foreach (var column in report.ColumnElements)
                    {
                        int selectedValue = 0;
                        var item = column;
                        bool isEnabled = false;
                        // seriesItemCount is the index of the current measure, so the selected
                        // filter number picks which measure chart is drawn as selected.
                        if (this.SelectedFilterInfo != null && this.SelectedFilterInfo.Count > 0)
                        {
                            isEnabled = this.SelectedFilterInfo != null && this.SelectedFilterInfo.Count > 0 && Convert.ToDouble(this.SelectedFilterInfo[0].Name) == seriesItemCount;
                        }

                        var itemChart = this.GetChartProperties(0, isEnabled);
                        itemChart.Palette = !this.UseDefaultPalette ? colorPalatte : itemChart.Palette;
                        seriesItemCount++;
                        itemChart.PointRegionClick = this.IsMasterFilter ? "chartonclick" : null;

                        var sortingHeader = summaryString.First(i => i.Key == item.UniqueColumnName);

                        if (this.EnableDrilldown && report.RowElements.Count > 1)
                        {
                            itemChart.PointRegionClick = "onclick";
                        }

                        if (this.ActualHeight > 0)
                        {
                            itemChart.Size.Height = Convert.ToString(this.ActualHeight - 5, CultureInfo.InvariantCulture);
                        }

                        if (this.ActualWidth > 0)
                        {
                            itemChart.Size.Width = Convert.ToString(this.ActualWidth - 5, CultureInfo.InvariantCulture);
                        }

                        // Titles are set only when there are several measures, each with its own
                        // chart.
                        if (report.ColumnElements.Count > 1)
                        {
                            itemChart.Title.Font.FontFamily = "Roboto";
                            itemChart.Title.Font.FontSize = "12";
                            itemChart.Title.Text = sortingHeader.Value;
                        }

                        var dashboardSeries = this.GetChartSeries(sortingHeader.Value, sortingHeader.Value, string.Empty, string.Empty, string.Empty, itemChart);
                        // Each measure chart reads a fresh copy of the whole table, which is then
                        // sorted, so the bound table itself is not reordered here.
                        var cloneTable = this.ItemsSource.Copy();
                        cloneTable = this.GetSortingMeasureChartTable(cloneTable);
                        var totalSum = cloneTable.AsEnumerable().Cast<DataRow>().Sum(i => Math.Abs(i[item.UniqueColumnName] != DBNull.Value && i[item.UniqueColumnName] != null ? Convert.ToDouble(i[item.UniqueColumnName], CultureInfo.InvariantCulture) : 0));
                        for (int i = 0; i < cloneTable.Rows.Count; i++)
                        {
                            if (i > 60)
                            {
                                break;
                            }

                            dashboardSeries.Points.Add(new Points
                            {
                                X = cloneTable.Rows[i][sortingUniqueColumnName] is DBNull || cloneTable.Rows[i][sortingUniqueColumnName] == null ? "(Null)" : string.IsNullOrEmpty(Convert.ToString(cloneTable.Rows[i][sortingUniqueColumnName], CultureInfo.InvariantCulture)) ? "(Blanks)" : Convert.ToString(cloneTable.Rows[i][sortingUniqueColumnName], CultureInfo.InvariantCulture).Replace('"', '\''),
                                Y = cloneTable.Rows[i][item.UniqueColumnName] != DBNull.Value && cloneTable.Rows[i][item.UniqueColumnName] != null ? Convert.ToDouble(cloneTable.Rows[i][item.UniqueColumnName], CultureInfo.InvariantCulture) : 0,
                                Text = this.GetFormattedText(cloneTable.Rows[i][sortingUniqueColumnName] is DBNull || cloneTable.Rows[i][sortingUniqueColumnName] == null ? "(Null)" : string.IsNullOrEmpty(Convert.ToString(cloneTable.Rows[i][sortingUniqueColumnName], CultureInfo.InvariantCulture)) ? "(Blanks)" : Convert.ToString(cloneTable.Rows[i][sortingUniqueColumnName], CultureInfo.InvariantCulture), cloneTable.Rows[i][item.UniqueColumnName] != DBNull.Value && cloneTable.Rows[i][item.UniqueColumnName] != null ? Convert.ToDouble(cloneTable.Rows[i][item.UniqueColumnName], CultureInfo.InvariantCulture) : 0, Convert.ToDouble(totalSum, CultureInfo.InvariantCulture), item) + (this.ShowAdornment && IsAdornmentCustomText ? " " + AdornmentCustomText : string.Empty),
                            });
                        }

                        dashboardSeries.Explode = (this.ChartType == SeriesType.Doughnut || this.ChartType == SeriesType.Pie) && ((this.EnableDrilldown && report.RowElements.Count > 1) || this.IsMasterFilter);
                        itemChart.Series.Add(dashboardSeries);
                        itemChart.PrimaryXAxis.ValueType = AxisValueType.Category;
                        multipleChart.Add(itemChart);
                    }
                }
            }
            else if (report.Calculations.Count > 0)
            {
                this.ChartCalculation(report, summaryString, multipleChart, colorPalatte);
            }
            else
            {
                // With measures only, one chart gets one point per measure, taken from the first
                // data row, and its tooltips show the point text.
                var measureChart = this.GetChartProperties(0, false);
                measureChart.Palette = !this.UseDefaultPalette ? colorPalatte : measureChart.Palette;
                measureChart.PointRegionClick = this.IsMasterFilter ? "chartonclick" : null;

                if (this.ActualHeight > 0)
                {
                    measureChart.Size.Height = Convert.ToString(this.ActualHeight - 5, CultureInfo.InvariantCulture);
                }

                if (this.ActualWidth > 0)
                {
                    measureChart.Size.Width = Convert.ToString(this.ActualWidth - 5, CultureInfo.InvariantCulture);
                }

                measureChart.CommonSeriesOptions.Tooltip.Format = "#point.text#";
                var dashboardSeries = this.GetChartSeries(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, measureChart);
                DataTable tempTable = new DataTable();
                tempTable.Columns.Add("Columns");
                tempTable.Columns.Add("Values", typeof(double));
                // The helper table pairs the i-th column of the bound table with the i-th value of
                // its first row, so the bound table's first columns must be the measures in
                // ColumnElements order. Nothing is added when the table has no rows.
                for (int i = 0; i < report.ColumnElements.Count && this.ItemsSource.Rows.Count > 0; i++)
                {
                    DataRow tempRow = tempTable.NewRow();
                    tempRow["Columns"] = this.ItemsSource.Columns[i];
                    tempRow["Values"] = this.ItemsSource.Rows[0].ItemArray[i];
                    tempTable.Rows.Add(tempRow);
                }

                tempTable.Locale = CultureInfo.InvariantCulture;
                double totalSum = 0;
                if (this.ItemsSource.Rows.Count > 0)
                {
                    var dataRow = this.ItemsSource.Rows[0];
                    // The total adds the absolute first-row values of the measures found in the
                    // table; nulls and missing columns count as zero.
                    totalSum += report.ColumnElements.Sum(valueField => Math.Abs(dataRow.Table.Columns.Contains(valueField.UniqueColumnName) && dataRow[valueField.UniqueColumnName] != DBNull.Value && dataRow[valueField.UniqueColumnName] != null ? Convert.ToDouble(dataRow[valueField.UniqueColumnName], CultureInfo.InvariantCulture) : 0));
                }

                for (int i = 0; i < tempTable.Rows.Count; i++)
                {
                    // The stored column text is matched back to a measure by unique name, and
                    // First throws if nothing matches. Each point's X is that unique name, which
                    // later keys the legend map.
                    var schema = report.ColumnElements.First(j => j.UniqueColumnName.Equals(tempTable.Rows[i]["Columns"]));
                    var sortingHeader = summaryString.First(k => k.Key == schema.UniqueColumnName);
                    // The limit check comes after the two lookups, so a 62nd row is still looked
                    // up before the loop stops.
                    if (i > 60)
                    {
                        break;
                    }

                    dashboardSeries.Points.Add(new Points
                    {
                        X = sortingHeader.Key,
                        Y = tempTable.Rows[i]["Values"] != DBNull.Value && tempTable.Rows[i]["Values"] != null ? Convert.ToDouble(tempTable.Rows[i]["Values"], CultureInfo.InvariantCulture) : 0,
                        Text = this.GetFormattedText(tempTable.Rows[i]["Columns"] is DBNull || tempTable.Rows[i]["Columns"] == null ? "(Null)" : string.IsNullOrEmpty(Convert.ToString(tempTable.Rows[i]["Columns"], CultureInfo.InvariantCulture)) ? "(Blanks)" : Convert.ToString(tempTable.Rows[i]["Columns"], CultureInfo.InvariantCulture), tempTable.Rows[i]["Values"] != DBNull.Value && tempTable.Rows[i]["Values"] != null ? Convert.ToDouble(tempTable.Rows[i]["Values"], CultureInfo.InvariantCulture) : 0, Convert.ToDouble(totalSum, CultureInfo.InvariantCulture), schema) + (this.ShowAdornment && IsAdornmentCustomText ? " " + AdornmentCustomText : string.Empty),
                    });
                    // Without row dimensions, explosion depends only on master filtering.
                    dashboardSeries.Explode = (this.ChartType == SeriesType.Doughnut || this.ChartType == SeriesType.Pie) && this.IsMasterFilter;
                }

                measureChart.Series.Add(dashboardSeries);
                multipleChart.Add(measureChart);
            }

            return summaryString;
        }

        /// <summary>
        /// Enables the proportion chart category.
        /// </summary>
        /// <param name="initialcollectionpoints">The initial collection points.</param>
        /// <param name="customlegendValues">The custom legend values.</param>
        private void ProportionChartCategoryEnable(List<string> initialcollectionpoints, Dictionary<string, string> customlegendValues)
        {
            // In category mode legends are keyed by DisplayName, which holds the point value.
            // Otherwise they are keyed by Name, the measure unique name, with DisplayName holding
            // the measure label.
            if (this.IsCategoryEnable)
            {
                if (initialcollectionpoints != null)
                {
                    // For each distinct value, an entry is added only if none with that
                    // DisplayName exists yet. Both inner branches break right after adding, so the
                    // outcome is normally decided at the first backup item: a matching item is
                    // copied directly; otherwise the matching backup entry is looked up by value.
                    foreach (var items in initialcollectionpoints.Distinct().ToList())
                    {
                        if (this.CustomLegendBackup.Count > 0)
                        {
                            foreach (var item in this.CustomLegendBackup)
                            {
                                if (items == item.DisplayName)
                                {
                                    if (this.CustomLegends.All(i => i.DisplayName != item.DisplayName))
                                    {
                                        // An empty custom name falls back to the display name, and
                                        // a null IsEdited becomes true when the display and custom
                                        // names differ.
                                        this.CustomLegends.Add(new CustomLegend
                                        {
                                            DisplayName = item.DisplayName,
                                            CustomName = string.IsNullOrEmpty(item.CustomName) ? item.DisplayName : item.CustomName,
                                            IsEdited = item.IsEdited == null ? (item.DisplayName != item.CustomName) : item.IsEdited,
                                        });
                                        break;
                                    }
                                }
                                else
                                {
                                    if (this.CustomLegends.All(i => i.DisplayName != items))
                                    {
                                        var matchingData = this.CustomLegendBackup.FirstOrDefault(j => j.DisplayName == items);
                                        // A backup entry's custom name is kept when the entry is
                                        // marked edited or has no edit flag. IsEdited is true when
                                        // such an entry is marked edited, or when it is not marked
                                        // unedited and its custom name differs from its display
                                        // name. Without a backup entry the value itself is used
                                        // and IsEdited is false.
                                        this.CustomLegends.Add(new CustomLegend
                                        {
                                            DisplayName = items,
                                            CustomName = this.CustomLegendBackup.Any(j => j.DisplayName == items && (j.IsEdited == true || !j.IsEdited.HasValue)) ? this.CustomLegendBackup.FirstOrDefault(j => j.DisplayName == items).CustomName : items,
                                            IsEdited = matchingData != null && (this.CustomLegendBackup.Any(j => j.DisplayName == items && j.IsEdited == true) || !(this.CustomLegendBackup.Any(j => j.DisplayName == items && j.IsEdited == false)) && this.CustomLegendBackup.First(j => j.DisplayName == items).DisplayName != this.CustomLegendBackup.First(j => j.DisplayName == items).CustomName),
                                        });
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Without a backup, each new value gets a legend whose custom name is
                            // its own text.
                            if (this.CustomLegends.All(i => i.DisplayName != items))
                            {
                                this.CustomLegends.Add(new CustomLegend
                                {
                                    DisplayName = items,
                                    CustomName = items,
                                    IsEdited = false
                                });
                            }
                        }
                    }
                }
            }
            else
            {
                // A backup in which no entry has a Name holds category-mode legends and is
                // discarded.
                if (this.CustomLegendBackup != null && this.CustomLegendBackup.All(i => string.IsNullOrEmpty(i.Name)))
                {
                    this.CustomLegendBackup.Clear();
                }

                if (customlegendValues != null)
                {
                    foreach (var items in customlegendValues)
                    {
                        if (this.CustomLegendBackup.Count > 0)
                        {
                            // A backup entry whose Name equals a label and whose DisplayName is
                            // null is updated in place: its Name becomes the measure unique name
                            // and its DisplayName the label, so the loop below can match it.
                            var backupItem = this.CustomLegendBackup.FirstOrDefault(a => a.Name == items.Value && a.DisplayName == null);
                            if (backupItem != null)
                            {
                                backupItem.Name = items.Key;
                                backupItem.DisplayName = items.Value;
                            }

                            // A backup entry matching on both Name and DisplayName is copied.
                            // Otherwise a legend for the measure is added if missing, taking the
                            // backup's custom name looked up by Name. When the measure already has
                            // a legend but its label has changed, that legend's DisplayName is
                            // updated, with double quotes replaced.
                            foreach (var item in this.CustomLegendBackup)
                            {
                                if (items.Key == item.Name && item.DisplayName == items.Value)
                                {
                                    if (!this.CustomLegends.Any(key => key.Name == items.Key && key.DisplayName == items.Value))
                                    {
                                        this.CustomLegends.Add(new CustomLegend
                                        {
                                            Name = item.Name,
                                            DisplayName = item.DisplayName,
                                            CustomName = item.CustomName,
                                            IsEdited = item.IsEdited == null ? (item.DisplayName != item.CustomName) : item.IsEdited,
                                        });
                                        break;
                                    }
                                }
                                else
                                {
                                    if (!this.CustomLegends.Any(k => k.Name == items.Key))
                                    {
                                        var matchingData = this.CustomLegendBackup.FirstOrDefault(j => j.Name == items.Key);
                                        this.CustomLegends.Add(new CustomLegend
                                        {
                                            Name = items.Key,
                                            DisplayName = items.Value.Replace('"', '\''),
                                            CustomName = this.CustomLegendBackup.Any(j => j.Name == items.Key && (j.IsEdited == true || !j.IsEdited.HasValue)) ? this.CustomLegendBackup.First(j => j.Name == items.Key).CustomName : items.Value.Replace('"', '\''),
                                            IsEdited = matchingData != null && (this.CustomLegendBackup.Any(j => j.Name == items.Key && j.IsEdited == true) || !(this.CustomLegendBackup.Any(j => j.Name == items.Key && j.IsEdited == false)) && this.CustomLegendBackup.First(j => j.Name == items.Key).DisplayName != this.CustomLegendBackup.First(j => j.Name == items.Key).CustomName)
                                        });
                                        break;
                                    }
                                    else if (items.Key == item.Name && items.Value != item.DisplayName && (this.CustomLegends.Any(key => key.Name == items.Key && key.DisplayName == items.Value) == false))
                                    {
                                        this.CustomLegends.First(l => l.Name == items.Key).DisplayName = items.Value.Replace('"', '\'');
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Without a backup, each measure label becomes a new unedited legend
                            // unless one with the same Name and DisplayName already exists.
                            if (!this.CustomLegends.Any(key => key.Name == items.Key && key.DisplayName == items.Value))
                            {
                                this.CustomLegends.Add(new CustomLegend
                                {
                                    Name = items.Key,
                                    CustomName = items.Value,
                                    DisplayName = items.Value,
                                    IsEdited = false,
                                });
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Proportions the chart calculations.
        /// </summary>
        /// <param name="report">The report instance.</param>
        /// <param name="summaryString">The summary string.</param>
        /// <param name="multipleChart">The multiple chart.</param>
        /// <param name="colorPalatte">The color palatte.</param>
        private void ChartCalculation(RelationalReport report, Dictionary<string, string> summaryString, List<ChartProperties> multipleChart, List<string> colorPalatte)
        {
            string schemauniquename;
            // Each data row gets one sub-chart, named after the first calculation field's value in
            // that row, with one point per measure.
            schemauniquename = report.Calculations[0].UniqueColumnName;
            if (this.ItemsSource.Rows.Count > 0)
            {
                for (int k = 0; k < this.ItemsSource.Rows.Count; k++)
                {
                    bool isEnabled;
                    isEnabled = false;
                    // Rows past index 60 are skipped, so at most 61 sub-charts are built.
                    if (k > 60)
                    {
                        break;
                    }
                    if (this.SelectedFilterInfo != null && this.SelectedFilterInfo.Count > 0)
                    {
                        // The selected filter number is compared with the row index, so that row's
                        // chart is drawn as selected.
                        isEnabled = this.SelectedFilterInfo != null && this.SelectedFilterInfo.Count > 0 && Convert.ToDouble(this.SelectedFilterInfo[0].Name) == k;
                    }

                    var subChart = this.GetChartProperties(0, isEnabled);
                    subChart.Palette = !this.UseDefaultPalette ? colorPalatte : subChart.Palette;

                    subChart.PointRegionClick = this.IsMasterFilter ? "chartonclick" : null;
                    if (this.ActualHeight > 0)
                    {
                        subChart.Size.Height = Convert.ToString(this.ActualHeight - 5, CultureInfo.InvariantCulture);
                    }

                    if (this.ActualWidth > 0)
                    {
                        subChart.Size.Width = Convert.ToString(this.ActualWidth - 5, CultureInfo.InvariantCulture);
                    }
                    subChart.PrimaryXAxis.Title.Text = schemauniquename;
                    var item = "";
                    string sortedElement;
                    // The series name is "(Null)", "(Blanks)", or the value followed by the
                    // character of code 127.
                    if (!(this.ItemsSource.Rows[k][schemauniquename] is DBNull) && this.ItemsSource.Rows[k][schemauniquename] != null)
                    {
                        if (!string.IsNullOrEmpty(Convert.ToString(this.ItemsSource.Rows[k][schemauniquename], CultureInfo.InvariantCulture)))
                        {
                            sortedElement = Convert.ToString(this.ItemsSource.Rows[k][schemauniquename], CultureInfo.InvariantCulture) + "" + (char)127;
                        }
                        else
                        {
                            sortedElement = "(Blanks)";
                        }
                    }
                    else
                    {
                        sortedElement = "(Null)";
                    }

                    var dashboardSeries = this.GetChartSeries(item, sortedElement, string.Empty, string.Empty, string.Empty, subChart);
                    // The total is the row's sum of absolute measure values, with nulls counted as
                    // zero; for example, measures 40 and -60 give 100.
                    var totalSum = report.ColumnElements.Sum(valueField => Math.Abs(this.ItemsSource.Rows[k][valueField.UniqueColumnName] != DBNull.Value && this.ItemsSource.Rows[k][valueField.UniqueColumnName] != null ? Convert.ToDouble(this.ItemsSource.Rows[k][valueField.UniqueColumnName], CultureInfo.InvariantCulture) : 0));

                    foreach (var valueField in report.ColumnElements)
                    {
                        var sortingHeader = summaryString.First(i => i.Key == valueField.UniqueColumnName);
                        subChart.Title.Font.FontFamily = "Roboto";
                        subChart.Title.Font.FontSize = "12";
                        // The title is rewritten with the same row label for each measure, so its
                        // value does not change within a row.
                        subChart.Title.Text = this.ItemsSource.Rows[k][schemauniquename] is DBNull || this.ItemsSource.Rows[k][schemauniquename] == null ? "(Null)" : string.IsNullOrEmpty(Convert.ToString(this.ItemsSource.Rows[k][schemauniquename], CultureInfo.InvariantCulture)) ? "(Blanks)" : Convert.ToString(this.ItemsSource.Rows[k][schemauniquename], CultureInfo.InvariantCulture);

                        // X is the measure unique name, matching the legend keys used outside
                        // category mode; Text is formatted from the measure caption.
                        dashboardSeries.Points.Add(new Points
                        {
                            X = sortingHeader.Key,
                            Y = this.ItemsSource.Rows[k][valueField.UniqueColumnName] != DBNull.Value && this.ItemsSource.Rows[k][valueField.UniqueColumnName] != null ? Convert.ToDouble(this.ItemsSource.Rows[k][valueField.UniqueColumnName], CultureInfo.InvariantCulture) : 0,
                            Text = this.GetFormattedText(valueField.Caption, this.ItemsSource.Rows[k][valueField.UniqueColumnName] != DBNull.Value && this.ItemsSource.Rows[k][valueField.UniqueColumnName] != null ? Convert.ToDouble(this.ItemsSource.Rows[k][valueField.UniqueColumnName], CultureInfo.InvariantCulture) : 0, totalSum, valueField) + (this.ShowAdornment && IsAdornmentCustomText ? " " + AdornmentCustomText : string.Empty),
                        });
                        dashboardSeries.Explode = (this.ChartType == SeriesType.Doughnut || this.ChartType == SeriesType.Pie) && this.IsMasterFilter;
                    }

                    subChart.Series.Add(dashboardSeries);
                    multipleChart.Add(subChart);
                }
            }
            else
            {
                // An empty table gives a single chart with one empty series.
                var dashboardSeries = this.GetChartSeries(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null);
                var subChart = this.GetChartProperties(0, false);
                subChart.Palette = !this.UseDefaultPalette ? colorPalatte : subChart.Palette;

                subChart.Series.Add(dashboardSeries);

                multipleChart.Add(subChart);
            }
        }

        /// <summary>
        /// Disposes proportion chart.
        /// </summary>
        public sealed override void Dispose()
        {
            // Disposal runs the private overload, skips finalization, and then forces a blocking
            // collection of every generation.
            Dispose(true);

            GC.SuppressFinalize(this);

            GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced);
        }

        /// <summary>
        /// Disposes the proportion chart unmanaged resources.
        /// </summary>
        /// <param name="disposing">True if disposing otherwise false.</param>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The base control is disposed first. Only when a dashboard report is set, the
                // bound table is disposed and released, this chart's report is removed by Tag, and
                // the column-change handler is unsubscribed so the chart gets no further updates.
                base.Dispose();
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
                    this.DataEngine = null;
                }

                // The load and resize handlers attached in the constructor are removed, and all
                // bindings on this control are cleared.
                this.Loaded -= this.DashboardEjProportionChart_Loaded;
                this.SizeChanged -= this.DashboardEjProportionChart_SizeChanged;
                BindingOperations.ClearAllBindings(this);
            }
        }
    }
}
