/*
 * Builds the payload a choropleth map widget sends to its client, plus a helper that moves older
 * saved selections into the current filter list. GetData looks up the widget's report and loads
 * its rows through DashboardDataProcessor. It then builds one of two colour schemes: one colour
 * per distinct value of the first calculation, or numeric ranges taken from custom bounds or a
 * two-colour palette. Finally it hands everything to GetChoroplethMapSeralizeData, which
 * serialises configuration, rows and filter or colour data into one dictionary. DashboardItem and
 * DashboardDataProcessor must be assigned before GetData is called, since both are read without a
 * null check.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Syncfusion.DashboardService.Model;
using Syncfusion.DashboardService.Properties;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.Widgets.ComboBox;
using Syncfusion.Dashboard.Base.Serialization.Widgets.DatePicker;
using Syncfusion.Dashboard.Base.Serialization.Widgets.RangeControl;
using Syncfusion.Dashboard.Base.Serialization.Widgets.ListBox;
using Newtonsoft.Json;

namespace Syncfusion.DashboardService.DashboardWidgets
{
    /// <summary>
    /// The ChoroplethMap Widgets handles data retrieval data and JSON serialization for the map
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Choropleth", Justification = "Reviewed.")]
    public class ChoroplethMapWidget : IFactory
    {
        /// <summary>
        ///  Initializes a new instance of the <see cref="ChoroplethMapWidget" /> class.
        /// </summary>
        /// <param name="dashboardService">The service method</param>
        public ChoroplethMapWidget(DashboardService dashboardService)
        {
            // Paging defaults are fixed here: 100 items per page, covering positions 1 through
            // 100. Callers may replace them through the public setter before any data is
            // requested.
            this.VirtualScrollingSettings = new ControlVirtualScrollingSettings();
            this.VirtualScrollingSettings.CountPerPage = 100;
            this.VirtualScrollingSettings.Start = 1;
            this.VirtualScrollingSettings.End = 100;
            // The report location is copied once from the service at construction. It is later
            // passed to GetMapData to load the map input.
            this.ReportLocation = dashboardService._reportLocation;
        }

        /// <summary>
        /// Gets or sets the DashboardItem property for current widget
        /// </summary>
        public DashboardItem DashboardItem { get; set; }

        /// <summary>
        /// Gets or sets FilterPanelComboBox for current widget
        /// </summary>
        public FilterPanelComboBox FilterPanelComboBox { get; set; }

        /// <summary>
        /// Gets or sets FilterPanelCheckBox for current widget
        /// </summary>
        public FilterPanelCheckBox FilterPanelCheckBox { get; set; }

        /// <summary>
        /// Gets or sets FilterPanelDatePicker for current widget
        /// </summary>
        public FilterPanelDatePicker FilterPanelDatePicker { get; set; }

        /// <summary>
        /// Gets or sets FilterPanelSlider for current widget
        /// </summary>
        public FilterPanelSlider FilterPanelSlider { get; set; }

        /// <summary>
        /// Gets or sets FilterPanelListBox for current widget
        /// </summary>
        public FilterPanelListbox FilterPanelListBox { get; set; }

        /// <summary>
        /// Gets or sets VirtualScrollingSettings for current widget
        /// </summary>
        public ControlVirtualScrollingSettings VirtualScrollingSettings { get; set; }

        /// <summary>
        /// Gets or sets ControlDrilldownSettings for current widget
        /// </summary>
        public ControlDrilldownSettings ControlDrilldownSettings { get; set; }

        /// <summary>
        /// Gets or sets DashboardDataProcessor for current widget
        /// </summary>
        public DashboardDataProcessor DashboardDataProcessor { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the dashboard is loaded
        /// </summary>
        public bool IsLoad { get; set; }

        /// <summary>
        /// Gets or sets allow filter settings
        /// </summary>
        public AllowFilterSettings AllowFilterSettings { get; set; }

        /// <summary>
        /// Gets or sets reportLocation
        /// </summary>
        private string ReportLocation { get; set; }

        /// <summary>
        /// Method to get data for choroplethmap
        /// </summary>
        /// <returns>Returns the Result</returns>
        public Dictionary<string, object> GetData()
        {
            // This dictionary is handed to GetChoroplethMapSeralizeData, which fills it and
            // returns it through its out parameter.
            var dic = new Dictionary<string, object>();
            var mapControl = this.DashboardItem as ChoroplethMapItem;
            if (mapControl != null && mapControl.DataSource == null)
            {
                // A map item with no data source gets the processor's not-configured result, and
                // no report lookup is made.
                return this.DashboardDataProcessor.SetWidgetNotConfigured(mapControl);
            }

            var currentReport = this.DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(mapControl.ReportName);
            // A report with no column elements or no row elements cannot drive the map. The code
            // below depends on ColumnElements[0] and RowElements[0] existing, so this check must
            // stay ahead of them.
            if (currentReport.ColumnElements.Count == 0 || currentReport.RowElements.Count == 0)
            {
                if (this.DashboardDataProcessor.HasSharedDataSource)
                {
                    // With a shared data source, an empty report is reported as a server error
                    // rather than as an unconfigured widget.
                    throw new ServerException(Resources.ServerError);
                }

                return this.DashboardDataProcessor.SetWidgetNotConfigured(mapControl);
            }

            // Columns come first, then rows, then calculations, with duplicates removed. Later
            // code relies on this order: the first entry's Prefix and Suffix are used for the
            // legend labels.
            var schemaInfos = currentReport.ColumnElements.Concat(currentReport.RowElements).Concat(currentReport.Calculations).Distinct().ToList();

            this.DashboardDataProcessor.UpdateServerDateTimeFormat(schemaInfos);

            DataTable resultTable = new DataTable();

            // GetMapTable is given a fresh empty table, the processor's data engine, the report
            // and the map item. Its returned table replaces the local one.
            resultTable = this.DashboardDataProcessor.GetMapTable(resultTable, this.DashboardDataProcessor.DataEngine, currentReport, mapControl, false);

            if (currentReport.Calculations.Any(i => i.IsCustomDateApplied))
            {
                // Custom date formats are applied only when at least one calculation asks for
                // them. The result replaces the whole table.
                resultTable = RelationalEngine.AdvancedCustomDateFormatValues(resultTable, currentReport.Calculations);
            }

            // DataTable.Locale controls string comparison in the Sort and RowFilter expressions
            // used below, so it must be set before those steps.
            resultTable.Locale = System.Globalization.CultureInfo.InstalledUICulture;

            string mapDatas = string.Empty;
            // The map input string starts empty and is replaced by whatever GetMapData returns for
            // this item and report location.
            mapDatas = DashboardDataProcessor.GetMapData(mapDatas, mapControl, this.ReportLocation, this.DashboardDataProcessor.IsMultipleDashboard);
            string mapcolumnelement = null;
            if (currentReport.ColumnElements.Count > 0)
            {
                // This is always set here, because the earlier check guarantees at least one
                // column element. It is the measure column used for sorting, min/max and range
                // bounds.
                mapcolumnelement = currentReport.ColumnElements[0].UniqueColumnName;
            }

            int min = 0;
            int max = 0;
            var rangeAndColor = new List<RangeColorMapping>();
            bool gradient = false;
            double minColumnValue = 0;
            double maxColumnValue = 0;
            string legendlabelleft = string.Empty;
            string legendlabelright = string.Empty;
            System.Globalization.CultureInfo culture = null;
            var equalColors = new List<EqualColorMapping>();

            if (resultTable.Rows.Count > 0)
            {
                // Equal-colour mode applies only when no palette choice exists and the report has
                // a calculation to colour by.
                if (mapControl.Properties.IsPaletteColor == null && currentReport.Calculations.Count > 0)
                {
                    // Fifteen fixed colours that are handed out in order to distinct calculation
                    // values.
                    var columnValues = new string[] { "#77A7FB", "#E57368", "#FBCB43", "#34B67A", "#F1AB68", "#6CC2D9", "#195962", "#E18878", "#1AA27D", "#BFAAC7", string.Format(CultureInfo.InvariantCulture, "#89695e"), string.Format(CultureInfo.InvariantCulture, "#a5c77f"), string.Format(CultureInfo.InvariantCulture, "#f48fb1"), string.Format(CultureInfo.InvariantCulture, "#90caf9"), string.Format(CultureInfo.InvariantCulture, "#cc4452") };

                    var calciName = currentReport.Calculations[0].UniqueColumnName;
                    var columnName = currentReport.RowElements[0].UniqueColumnName;
                    // The whole table is first sorted ascending by the measure column and
                    // materialised. The distinct calculation values below are taken from this full
                    // sorted table, before any rows are dropped.
                    resultTable.DefaultView.Sort = "[" + mapcolumnelement + "] ASC";
                    resultTable = resultTable.DefaultView.ToTable();
                    var dt22 = resultTable.DefaultView.ToTable(true, new[] { calciName });
                    var rows = new List<DataRow>();
                    var rowFilterColumnName = SsasUtility.AppendEscapeCharacter(columnName);
                    // Each distinct value of the first row element (one region) is reduced to a
                    // single row: the one with the highest measure. For example, rows (A,5),
                    // (A,9), (B,3) become (A,9), (B,3).
                    resultTable.AsEnumerable().Select(i => i[columnName])
                                        .Distinct().ToList().ForEach(item =>
                                        {
                                            // Single quotes in the value are doubled so the
                                            // RowFilter literal stays well formed. For example,
                                            // O'Neil becomes O''Neil.
                                            resultTable.DefaultView.RowFilter = "[" + rowFilterColumnName + "]='" + item.ToString().Replace("'", "''") + "'";
                                            var row = resultTable.DefaultView.ToTable().AsEnumerable().OrderByDescending(j => j[currentReport.ColumnElements[0].UniqueColumnName]).FirstOrDefault();
                                            if (row != null)
                                            {
                                                rows.Add(row);
                                            }
                                        });
                    if (rows.Any())
                    {
                        // The table is replaced only when at least one row survived. Otherwise the
                        // sorted table is kept unchanged.
                        resultTable = rows.CopyToDataTable<DataRow>();
                    }

                    int m = 0;
                    // Colours are assigned cyclically. With 17 distinct values, the 16th and 17th
                    // wrap back to the first and second entries, because m resets after index 14.
                    for (int i = 0; i < dt22.Rows.Count; i++)
                    {
                        if (m == 15)
                        {
                            m = 0;
                        }

                        // Each distinct calculation value uses its own text as both the match
                        // value and the legend label.
                        equalColors.Add(new EqualColorMapping { Color = columnValues[m++], Value = dt22.Rows[i][calciName].ToString(), LegendLabel = dt22.Rows[i][calciName].ToString() });
                    }
                }

                if (mapControl.Properties.IsPaletteColor != null)
                {
                    // min stays 0 and max becomes the last row index. GetChoroplethMapSeralizeData
                    // reads the measure at these two row positions for its Min and Max. When no
                    // palette choice exists, max stays 0, so both read row 0.
                    max = resultTable.Rows.Count - 1;
                    string strFormat = FormattingEngine.GetLegendStringFormat(currentReport.ColumnElements[0].Format, currentReport.ColumnElements[0].FormatProperties);
                    // Min and Max are taken over the raw cell objects and then converted with the
                    // invariant culture. The measure column must therefore hold values convertible
                    // to double.
                    minColumnValue = Convert.ToDouble(resultTable.AsEnumerable().Min(i => i[mapcolumnelement]), CultureInfo.InvariantCulture);
                    maxColumnValue = Convert.ToDouble(resultTable.AsEnumerable().Max(i => i[mapcolumnelement]), CultureInfo.InvariantCulture);

                    // Both bounds are rounded to the measure's configured decimal places before
                    // use as legend text and range limits. For example, 7.126 with two decimals
                    // becomes 7.13.
                    minColumnValue = Math.Round(minColumnValue, currentReport.ColumnElements[0].FormatProperties.DecimalPoints);
                    maxColumnValue = Math.Round(maxColumnValue, currentReport.ColumnElements[0].FormatProperties.DecimalPoints);

                    // The culture passed here is always null in this method. Formatting relies on
                    // strFormat and FormattingEngine.NumberFormat.
                    legendlabelleft = FormattingEngine.LegendLabelFormat(minColumnValue, strFormat, culture, FormattingEngine.NumberFormat);
                    legendlabelright = FormattingEngine.LegendLabelFormat(maxColumnValue, strFormat, culture, FormattingEngine.NumberFormat);
                }

                if (mapControl.Properties.IsPaletteColor != null)
                {
                    // false means custom ranges: the boundaries split the min..max span and
                    // colours come from CustomRangeColors.
                    if (!mapControl.Properties.IsPaletteColor.Value && !string.IsNullOrEmpty(mapcolumnelement) && resultTable.Rows.Count > 0)
                    {
                        gradient = true;

                        List<double> ranges = null;

                        // The stored custom ranges are reused only when their last boundary equals
                        // the current maximum. Otherwise new evenly spaced boundaries are computed
                        // from ColorScale, with the upper end raised by 1.
                        if (maxColumnValue != mapControl.Properties.CustomRanges[mapControl.Properties.CustomRanges.Count - 1])
                        {
                            ranges = CalculateColorRanges(mapControl.Properties.ColorScale, minColumnValue, maxColumnValue + 1);
                        }
                        else
                        {
                            ranges = mapControl.Properties.CustomRanges;
                        }

                        for (int itemNo = 0; itemNo < ranges.Count; itemNo++)
                        {
                            // Ranges are chained end to end: the first starts at the minimum, each
                            // later one starts where the previous ended, and the last ends at
                            // maximum + 1. For example, min 0, max 8 and three-scale boundaries 2,
                            // 5, 10 give [0,2), [2,5), [5,9]. CustomRangeColors needs at least one
                            // entry per boundary.
                            rangeAndColor.Add(new RangeColorMapping(itemNo == 0 ? minColumnValue : ranges[itemNo - 1],
                                itemNo == ranges.Count - 1 ? maxColumnValue + 1 : ranges[itemNo], mapControl.Properties.CustomRangeColors[itemNo], null, null));
                        }
                    }
                    else if (mapControl.Properties.IsPaletteColor.Value)
                    {
                        gradient = true;
                        // For a colour stored as #AARRGGBB, Substring(3) drops the '#' and the
                        // first pair, and '#' is re-added, giving #RRGGBB.
                        var Lists = new List<string> { "#" + mapControl.Properties.MinColor.Substring(3), "#" + mapControl.Properties.MaxColor.Substring(3) };
                        // Palette mode yields a single range spanning min to max + 1. Its label is
                        // "left - right", and the min/max colour pair drives the gradient.
                        rangeAndColor.Add(new RangeColorMapping(minColumnValue, maxColumnValue + 1, "#" + mapControl.Properties.MaxColor.Substring(3), legendlabelleft + " - " + legendlabelright, Lists));
                    }
                }
            }

            // All computed pieces are passed by value. The filled dictionary comes back through
            // the out parameter and is returned unchanged.
            this.GetChoroplethMapSeralizeData(dic, out Dictionary<string, object> mapData, mapControl, resultTable, mapcolumnelement, min, max, this.DashboardDataProcessor.DataEngine, gradient, legendlabelleft, legendlabelright, schemaInfos, mapDatas, rangeAndColor, equalColors, this.IsLoad);

            return mapData;
        }

        /// <summary>
        /// Update old reports to latest version
        /// </summary>
        /// <param name="report">report</param>
        /// <param name="dashboardItem">dashboardItem</param>
        public void UpdateOldReports(RelationalReport report, object dashboardItem)
        {
            // The item is cast without a check, so a non-map dashboardItem would fail on the next
            // line.
            var mapControl = dashboardItem as ChoroplethMapItem;
            // Selections are migrated only when the item has no current filter values. Existing
            // SelectedFilterValues are never overwritten.
            if (mapControl.SelectedFilterValues == null || mapControl.SelectedFilterValues.Count == 0)
            {
                if (mapControl.Properties.SelectedValues != null && mapControl.Properties.SelectedValues.Count > 0)
                {
                    if (mapControl.SelectedFilterValues == null)
                    {
                        mapControl.SelectedFilterValues = new List<SelectedFilterValue>();
                    }

                    mapControl.SelectedFilterValues.Clear();
                    // VersionCompatibility converts the legacy Properties.SelectedValues against
                    // the report, and the list is refilled with its result.
                    mapControl.SelectedFilterValues.AddRange(VersionCompatibility.UpdateSelectedFilterValues(mapControl, report));
                }
            }
        }

        /// <summary>
        /// Method to get filterpanel data for choroplethmap
        /// </summary>
        /// <returns>Returns the Result</returns>
        public Dictionary<string, object> GetFilterPanelData()
        {
            // This widget exposes no filter-panel data, so callers always get null.
            return null;
        }

        /// <summary>
        /// Method to get mapcolor
        /// </summary>
        /// <param name="range">Range</param>
        /// <param name="equal">Equal</param>
        /// <returns>Returns Mapcolor</returns>
        private static object GetMapColorMapping(List<RangeColorMapping> range, List<EqualColorMapping> equal)
        {
            object mapcolorMapping = null;
            // Range mappings win over equal mappings. When both lists are empty the result is
            // null, which JsonConvert serialises as the text null.
            if (range.Count > 0)
            {
                mapcolorMapping = new { Range = range };
            }
            else if (equal.Count > 0)
            {
                mapcolorMapping = new { Equal = equal };
            }

            return mapcolorMapping;
        }

        /// <summary>
        /// Method GetChoroplethMapSeralizeData
        /// </summary>
        /// <param name="dict">dict</param>
        /// <param name="mapData">mapData</param>
        /// <param name="mapControl">mapControl</param>
        /// <param name="resultTable">resultTable</param>
        /// <param name="mapcolumnelement">mapcolumnelement</param>
        /// <param name="min">min</param>
        /// <param name="max">max</param>
        /// <param name="dataEngine">dataEngine</param>
        /// <param name="gradient">gradient</param>
        /// <param name="legendlabelleft">legendlabelleft</param>
        /// <param name="legendlabelright">legendlabelright</param>
        /// <param name="schemaInfos">schemaInfos</param>
        /// <param name="mapDatas">mapDatas</param>
        /// <param name="rangeAndColor">rangeAndColor</param>
        /// <param name="equalColors">equal colors</param>
        /// <param name="isLoad">is dashboard loaded?</param>
        private void GetChoroplethMapSeralizeData(Dictionary<string, object> dict, out Dictionary<string, object> mapData, ChoroplethMapItem mapControl, DataTable resultTable, string mapcolumnelement, int min, int max, RelationalEngine dataEngine, bool gradient, string legendlabelleft, string legendlabelright, List<SchemaInfo> schemaInfos, string mapDatas, List<RangeColorMapping> rangeAndColor, List<EqualColorMapping> equalColors, bool isLoad)
        {
            // The report is looked up again by the item's name, so this method reads the same
            // report GetData used.
            var currentReport = this.DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(mapControl.ReportName);
            string columnName = string.Empty;

            List<SelectedFilterValue> filterInfo = mapControl.SelectedFilterValues;
            if (mapControl.SelectedFilterValues != null && mapControl.SelectedFilterValues.Count > 0)
            {
                // Filter values are cloned so the date-format conversion below does not change the
                // values stored on the item; the converted clones are what DynamicData sends. The
                // column name is taken from the first filter only and upper-cased.
                filterInfo = mapControl.SelectedFilterValues.Select(i => i.Clone() as SelectedFilterValue).ToList();

                DashboardDataProcessor.SetCurrentCultureStandardDateFormat(filterInfo, this.DashboardDataProcessor.ServerDateFormat, this.DashboardDataProcessor.ServerTimeFormat);

                columnName = filterInfo[0].UniqueColumnName.ToString().ToUpperInvariant();
            }

            // This LINQ query is deferred. It runs when MapPropSettings is serialised, and again
            // for each FirstOrDefault in the DynamicData step. FormatProperties is dereferenced
            // directly for NegativePattern and the separators, so every schema entry needs one.
            var columnFormatData = schemaInfos.Select(element => new
            {
                element.UniqueColumnName,
                FormatCode = this.DashboardDataProcessor.GetStringFormat(element.Format, element.FormatProperties),
                Unit = element.FormatProperties != null ? element.FormatProperties.Unit : default(NumberFormat),
                Culture = DashboardDataProcessor.GetCustomCulture(element.Format, element.FormatProperties).ToString(),
                FormatStyle = Enum.GetName(typeof(DataValueFormat), element.Format),
                NegativePattern = element.FormatProperties.NegativeValueFormat.ToString(),
                element.FormatProperties.GroupSeparator,
                element.FormatProperties.DecimalSeparator,
                element.FormatProperties.Prefix,
                element.FormatProperties.Suffix
            });

            var mapChart = new MapPropSettings();
            mapChart.Id = mapControl.ReportName;

            // On load only the Id is set. NullValueHandling.Ignore below then omits the null
            // reference-typed settings, so the client receives a minimal configuration.
            if (!isLoad)
            {
                // Names are upper-cased with spaces and parentheses removed. For example, "Order
                // Date (Year)" becomes "ORDERDATEYEAR". Measure names get the same stripping but
                // keep their case.
                mapChart.DateTimeColumns = schemaInfos.Where(i => i.DataType == "DateTime" || i.DataType == "date").Select(j => j.UniqueColumnName.ToUpperInvariant().Replace(" ", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty)).ToList();
                mapChart.MeasureColumns = currentReport.ColumnElements.Select(j => j.UniqueColumnName.Replace(" ", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty)).ToList();
                mapChart.FillStroke = mapControl.Properties.ShapeFillStroke;
                mapChart.Row = mapControl.Row;
                mapChart.ColumnName = columnName;
                mapChart.Column = mapControl.Column;

                mapChart.Page = DashboardDataProcessor.GetPageNumber(mapControl.Row);

                mapChart.ShowLegend = mapControl.Properties.ShowLegend;
                // The first alternate field, when any exist, takes precedence over Field as the
                // shape property path.
                mapChart.ShapePropertyPath = mapControl.Properties.AlternateFields.Count == 0 ? Convert.ToString(mapControl.Properties.Field) : Convert.ToString(mapControl.Properties.AlternateFields[0]);
                mapChart.AlternatePropertyPath = DashboardDataProcessor.GetMapColumns(mapControl.Properties.Field, mapControl.Properties.AlternateFields);
                // Equal-colour mode (no palette choice) positions the legend from LabelPosition.
                // Range and palette modes use LegendPosition.
                mapChart.LegendPosition = mapControl.Properties.IsPaletteColor == null ? mapControl.Properties.LabelPosition.ToUpperInvariant() : mapControl.Properties.LegendPosition.ToUpperInvariant();
                mapChart.NavigatorEnabled = mapControl.Properties.NavigatorEnabled;
                mapChart.DockOnMap = mapControl.Properties.DockOnMap;
                mapChart.ShapeFill = mapControl.Properties.ShapeFillColor;
                // Client column keys carry an "M" prefix. For non-CloudDirectQuery connections the
                // first key comes from table column 1 and the second from column 0.
                // CloudDirectQuery uses columns 0 and 1 in order, with spaces and parentheses
                // stripped.
                mapChart.Columnfirst = dataEngine.ConnectionType != ConnectionProviderType.CloudDirectQuery ? string.Format(CultureInfo.InvariantCulture, "M{0}", resultTable.Columns[1]) : "M" + resultTable.Columns[0].ColumnName.Trim().Replace(" ", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty);
                mapChart.Columnsecond = resultTable.Columns.Count > 1 ? dataEngine.ConnectionType != ConnectionProviderType.CloudDirectQuery ? "M" + resultTable.Columns[0].ColumnName : "M" + resultTable.Columns[1].ColumnName.Trim().Replace(" ", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty) : null;
                mapChart.Columnthird = resultTable.Columns.Count > 2 ? dataEngine.ConnectionType != ConnectionProviderType.CloudDirectQuery ? string.Format(CultureInfo.InvariantCulture, "M{0}", resultTable.Columns[2]) : "M" + resultTable.Columns[2].ColumnName.Trim().Replace(" ", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty) : null;
                mapChart.Columnfourth = resultTable.Columns.Count > 3 ? dataEngine.ConnectionType != ConnectionProviderType.CloudDirectQuery ? string.Format(CultureInfo.InvariantCulture, "M{0}", resultTable.Columns[3]) : "M" + resultTable.Columns[3].ColumnName.Trim().Replace(" ", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty) : null;
                // Captions from the report take precedence. Table column names are used only when
                // the matching report element list is empty.
                mapChart.ColumnFirstAlias = currentReport.RowElements.Count != 0 ? currentReport.RowElements[0].Caption : resultTable.Columns.Count > 1 ? dataEngine.ConnectionType != ConnectionProviderType.CloudDirectQuery ? resultTable.Columns[1].ColumnName : resultTable.Columns[0].ColumnName : null;
                mapChart.ColumnSecondAlias = currentReport.ColumnElements.Count != 0 ? DashboardDataProcessor.GetAggregationText(currentReport.ColumnElements[0], dataEngine.ConnectionType) + currentReport.ColumnElements[0].Caption : dataEngine.ConnectionType != ConnectionProviderType.CloudDirectQuery ? resultTable.Columns[0].ColumnName : resultTable.Columns[1].ColumnName;
                mapChart.ColumnThirdAlias = currentReport.Calculations.Count != 0 ? currentReport.Calculations[0].Caption : resultTable.Columns.Count > 2 ? dataEngine.ConnectionType != ConnectionProviderType.CloudDirectQuery ? "M" + resultTable.Columns[2].ColumnName : "M" + resultTable.Columns[2].ColumnName : null;
                mapChart.ColumnfourthAlias = currentReport.Calculations.Count != 0 ? currentReport.Calculations[0].Caption : resultTable.Columns.Count > 3 ? dataEngine.ConnectionType != ConnectionProviderType.CloudDirectQuery ? "M" + resultTable.Columns[3].ColumnName : "M" + resultTable.Columns[3].ColumnName : null;
                mapChart.ShapeStroke = mapControl.Properties.ShapeFillStroke;
                // Min is the rounded measure at row min. Max is the measure at row max plus 10,
                // then rounded. Both are 0 when the table is empty.
                mapChart.Min = !string.IsNullOrEmpty(mapcolumnelement) && resultTable.Rows.Count > 0 ? Math.Round(Convert.ToDouble(resultTable.Rows[min][mapcolumnelement], CultureInfo.InvariantCulture)) : 0;
                mapChart.Max = !string.IsNullOrEmpty(mapcolumnelement) && resultTable.Rows.Count > 0 ? Math.Round(Convert.ToDouble(resultTable.Rows[max][mapcolumnelement], CultureInfo.InvariantCulture) + 10) : 0;
                // The colour path points at the first calculation's column, using the same "M"
                // prefix and name cleaning as the column keys. It is empty when no calculation
                // exists.
                mapChart.ColorPath = currentReport.Calculations.Count > 0 ? dataEngine.ConnectionType != ConnectionProviderType.CloudDirectQuery ? "M" + currentReport.Calculations[0].UniqueColumnName : "M" + currentReport.Calculations[0].UniqueColumnName.Trim().Replace(" ", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty) : string.Empty;
                mapChart.SetColorForValue = mapControl.Properties.IsPaletteColor == null;
                mapChart.DrillDownEnabled = false;
                mapChart.IsMasterFilter = mapControl.IsMasterFilter;
                mapChart.IsGradient = gradient;
                mapChart.ShowItemValue = mapControl.Properties.ShowMapItems;
                mapChart.SelectionMode = mapControl.Properties.SelectionMode.ToUpperInvariant();
                mapChart.LegendMode = mapControl.Properties.LegendMode.ToUpperInvariant();
                // Custom-range mode is reported only when the palette flag is present and false,
                // matching the branch that builds chained ranges in GetData.
                mapChart.CustomRange = mapControl.Properties.IsPaletteColor != null && !mapControl.Properties.IsPaletteColor.Value;
                mapChart.MapItemFormat = mapControl.Properties.MapItemPath;
                mapChart.LegendTitle = currentReport.ColumnElements[0].Caption.ToString();
                mapChart.IsLinked = mapControl.IsLinked;
                mapChart.ControlLinkData = DashboardDataProcessor.GetControlLinkData(mapControl.IsLinked, mapControl.DashboardLinks, schemaInfos);
                mapChart.ColumnFormatting = columnFormatData;
                mapChart.MapInput = mapDatas;
                mapChart.ShowDataLabel = mapControl.Properties.ShowDataLabel;
                mapChart.DataLabelPath = mapControl.Properties.DataLabelPath;
                mapChart.ActionSetting = this.DashboardDataProcessor.SetActionSettingValue(false);
            }

            // Three keys are added: ConfigInfo, Data and DynamicData. Dictionary.Add throws on a
            // duplicate key, so the incoming dictionary must not already contain them; GetData
            // always passes a new one.
            dict.Add("ConfigInfo", JsonConvert.SerializeObject(mapChart, Formatting.None, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore }));

            dict.Add("Data", this.DashboardDataProcessor.Serializer.Serialize(this.DashboardDataProcessor.SerializeMapTable(resultTable, schemaInfos.ToList())));

            // The legend labels are wrapped in the Prefix and Suffix of the first schema entry,
            // which is the measure column. filterInfo holds the date-converted clones when
            // selections exist and the item's own list otherwise.
            dict.Add("DynamicData", this.DashboardDataProcessor.Serializer.Serialize(new { SelectedFilterValues = filterInfo, MapColorMapping = JsonConvert.SerializeObject(GetMapColorMapping(rangeAndColor, equalColors)), Legendlabeleft = columnFormatData.FirstOrDefault().Prefix + legendlabelleft + columnFormatData.FirstOrDefault().Suffix, Legendlabeleright = columnFormatData.FirstOrDefault().Prefix + legendlabelright + columnFormatData.FirstOrDefault().Suffix }));

            mapData = dict;
        }

        /// <summary>
        /// Method to calculate ranges between min and max values
        /// </summary>
        /// <param name="scaleColor">Scale color</param>
        /// <param name="minValue">Min value</param>
        /// <param name="maxValue">Max value</param>
        /// <returns>Returns the range Collection</returns>
        private static List<double> CalculateColorRanges(string scaleColor, double minValue, double maxValue)
        {
            double range = 0;
            var colorRangeCollection = new List<double>();

            // Enum.Parse throws for a name not defined on ScaleBarColor. A defined value without a
            // case below yields an empty list, which leaves GetData with no range mappings.
            switch ((ScaleBarColor)Enum.Parse(typeof(ScaleBarColor), scaleColor))
            {
                case ScaleBarColor.ThreeScaleColor:

                    // The step is computed from the original minimum. A zero minimum is then moved
                    // to -1 before the boundaries are added, so every inner boundary shifts down
                    // by one. For example, min 0, max 9 gives step 3 and boundaries 2, 5, 10.
                    range = (maxValue - minValue) / 3;
                    minValue = minValue == 0 ? -1 : minValue;
                    colorRangeCollection.Add(minValue + range);
                    colorRangeCollection.Add(minValue + (2 * range));
                    // The last boundary is always maxValue + 1. GetData already passes its maximum
                    // plus 1, so this ends two above the rounded data maximum.
                    colorRangeCollection.Add(maxValue + 1);
                    break;
                case ScaleBarColor.FiveScaleColor:
                    // Same scheme as the three-scale case with five equal steps. For example, min
                    // 10, max 60 gives step 10 and boundaries 20, 30, 40, 50, 61.
                    range = (maxValue - minValue) / 5;
                    minValue = minValue == 0 ? -1 : minValue;
                    colorRangeCollection.Add(minValue + range);
                    colorRangeCollection.Add(minValue + (2 * range));
                    colorRangeCollection.Add(minValue + (3 * range));
                    colorRangeCollection.Add(minValue + (4 * range));
                    colorRangeCollection.Add(maxValue + 1);
                    break;
                case ScaleBarColor.SevenScaleColor:

                    // Seven equal steps between the bounds, with the same zero-to-minus-one shift
                    // and a final boundary at maxValue + 1.
                    range = (maxValue - minValue) / 7;
                    minValue = minValue == 0 ? -1 : minValue;
                    colorRangeCollection.Add(minValue + range);
                    colorRangeCollection.Add(minValue + (2 * range));
                    colorRangeCollection.Add(minValue + (3 * range));
                    colorRangeCollection.Add(minValue + (4 * range));
                    colorRangeCollection.Add(minValue + (5 * range));
                    colorRangeCollection.Add(minValue + (6 * range));
                    colorRangeCollection.Add(maxValue + 1);
                    break;
                case ScaleBarColor.NineScaleColor:

                    // Nine equal steps between the bounds. This returns nine boundaries, so
                    // CustomRangeColors needs nine colours for GetData's loop.
                    range = (maxValue - minValue) / 9;
                    minValue = minValue == 0 ? -1 : minValue;
                    colorRangeCollection.Add(minValue + range);
                    colorRangeCollection.Add(minValue + (2 * range));
                    colorRangeCollection.Add(minValue + (3 * range));
                    colorRangeCollection.Add(minValue + (4 * range));
                    colorRangeCollection.Add(minValue + (5 * range));
                    colorRangeCollection.Add(minValue + (6 * range));
                    colorRangeCollection.Add(minValue + (7 * range));
                    colorRangeCollection.Add(minValue + (8 * range));
                    colorRangeCollection.Add(maxValue + 1);
                    break;
            }

            // The list holds only upper boundaries. GetData supplies the lower bound of each range
            // from the previous entry, or from the minimum for the first.
            return colorRangeCollection;
        }
    }
}
