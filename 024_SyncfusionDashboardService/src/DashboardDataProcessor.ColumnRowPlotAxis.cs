/*
 * Turns query result tables into chart data points, axis titles and legend labels, and fetches
 * paged or unpaged data for grid and card widgets. The two chart-data methods turn each
 * DataRowView of the table's default view into an anonymous point object, reading category, value
 * and bubble size by position from the formatFields list. The two axis methods fill shared
 * instance state (axis maximum column names, axis titles, IsAllPrimary and IsAllSecondary) and
 * call CustomizeLegendForRowAndColumnElements, which rewrites the chart's custom legend entries as
 * it matches them. ApplyFilter and GetProcessedControlData wrap ApplyFilterServerMode, and
 * ControlVirtualSettings chooses between a full fetch and a Start to End window. Defining
 * CODE_ANALYSIS keeps the SuppressMessage attributes below in the compiled output, because that
 * attribute is conditional on this symbol.
 */
#define CODE_ANALYSIS

#region Imports

using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web.Hosting;
using System.Web.Script.Serialization;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.DashboardService.Model;
using Syncfusion.DashboardService.ResourceHandler;
using System.Diagnostics.CodeAnalysis;

#endregion

namespace Syncfusion.DashboardService
{
    /// <summary>
    /// Contains the Method to serialize and deserialize the Dashboard object from which the hierarchical structure 
    /// of the dashboard is obtained and associated information can be found.
    /// </summary>
    public partial class DashboardDataProcessor : IDisposable
    {
        /// <summary>
        /// This method is used to get Chart Control data for all ColumnElements and RowElement ChartTypes
        /// </summary>
        /// <param name="table">This TableName from Dashboard Engine</param>
        /// <param name="stackSeriesValues">This contains the stacked series values</param>
        /// <param name="formatFields">This contains FormatField Columnname value</param>
        /// <param name="column">This contains the value column</param>
        /// <param name="bubble">This contains Bubble Columnname value</param>
        /// <param name="dataEngine">Dashboard Engine</param>
        /// <returns>List of Data Point</returns>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public IEnumerable<object> GetChartForRowColSeriesData(
            DataTable table,
            Dictionary<string, object> stackSeriesValues,
            List<FormatSettings> formatFields,
            SchemaInfo column,
            SchemaInfo bubble,
            RelationalEngine dataEngine)
        {
            // Adds up the absolute value of Columnseralize over every value-column cell, with null
            // or DBNull cells counted as 0, and passes the sum to ApplyChartDataLabel as its
            // total. formatFields[0] is the category field and formatFields[1] is the value field,
            // so the list needs at least two entries.
            var total = table.AsEnumerable().Sum(x => Math.Abs(Columnseralize(x[formatFields[1].ColumnName] != DBNull.Value && x[formatFields[1].ColumnName] != null ? Convert.ToDouble(x[formatFields[1].ColumnName], CultureInfo.InvariantCulture) : 0d)));
            // The Select is lazy, so rows are read from table.DefaultView, with its sort and row
            // filter, only when the caller enumerates the result. Any change made to the table
            // before that point shows up in the points.
            return table.DefaultView.OfType<DataRowView>().Select(row =>
                    {
                        // This is the key passed to TotalValue for stacked percentage labels. NaN
                        // becomes the integer 0, DBNull or null becomes "(Null)", an empty string
                        // becomes "(Blanks)", and DateTime, date and Boolean fields become
                        // strings; any other type stays as the raw cell object. The category field
                        // below differs by using "0" and always producing a string.
                        object categoryValue = row.Row[formatFields[0].ColumnName].Equals(Double.NaN) ? 0 : row.Row[formatFields[0].ColumnName] is DBNull || row.Row[formatFields[0].ColumnName] == null ? "(Null)" :
                        row.Row[formatFields[0].ColumnName].ToString().Length == 0 ? "(Blanks)" : (formatFields[0].DataType == "DateTime" || formatFields[0].DataType == "date" || formatFields[0].DataType == "Boolean") ? row.Row[formatFields[0].ColumnName].ToString() : row.Row[formatFields[0].ColumnName];
                        // With a bubble column, size comes from formatFields[2], so the list then
                        // needs three entries; without one, size repeats the plotted value. Null
                        // or DBNull gives 0 either way.
                        double size = bubble != null ? row.Row[formatFields[2].ColumnName] != DBNull.Value && row.Row[formatFields[2].ColumnName] != null ? Convert.ToDouble(row.Row[formatFields[2].ColumnName], CultureInfo.InvariantCulture) : 0 : row.Row[formatFields[1].ColumnName] != DBNull.Value && row.Row[formatFields[1].ColumnName] != null ? Convert.ToDouble(row.Row[formatFields[1].ColumnName],  CultureInfo.InvariantCulture) : 0; //// chart size as per value
                        // text has two paths. When stacked series values exist and the value
                        // field's FormatProp is Percentage, TotalValue works the label out from
                        // the stacked totals for this category. Otherwise ApplyChartDataLabel
                        // formats it in "Percentage" or "Value" mode, depending on the value
                        // field's FormatType.
                        return new
                        {
                            category = row.Row[formatFields[0].ColumnName].Equals(Double.NaN) ? "0" : row.Row[formatFields[0].ColumnName] is DBNull || row.Row[formatFields[0].ColumnName] == null ? "(Null)" :
                            row.Row[formatFields[0].ColumnName].ToString().Length == 0 ? "(Blanks)" : (formatFields[0].DataType == "DateTime" || formatFields[0].DataType == "date" || formatFields[0].DataType == "Boolean") ? row.Row[formatFields[0].ColumnName].ToString() : row.Row[formatFields[0].ColumnName].ToString(),
                            value = row.Row[formatFields[1].ColumnName] != DBNull.Value && row.Row[formatFields[1].ColumnName] != null ? Convert.ToDouble(row.Row[formatFields[1].ColumnName],
                            CultureInfo.InvariantCulture) : 0d,
                            text = Convert.ToString(stackSeriesValues.Count > 0 && formatFields[1].FormatProp.FormatType == DataValueFormat.Percentage ?
                                TotalValue(stackSeriesValues, categoryValue, row.Row[formatFields[1].ColumnName] != DBNull.Value && row.Row[formatFields[1].ColumnName] != null ? Convert.ToDouble(row.Row[formatFields[1].ColumnName], CultureInfo.InvariantCulture) : 0, column.FormatProperties.DecimalPoints) :
                                this.ApplyChartDataLabel(row.Row[formatFields[0].ColumnName], row.Row[formatFields[1].ColumnName] != DBNull.Value && row.Row[formatFields[1].ColumnName] != null ? Convert.ToDouble(row.Row[formatFields[1].ColumnName], CultureInfo.InvariantCulture) : 0, formatFields[1].FormatType == DataValueFormat.Percentage ? "Percentage" : "Value", total, formatFields, false, null), CultureInfo.CurrentCulture),
                            size,
                            toolTipFormula = GetAggregationText(column, dataEngine.ConnectionType) + column.Caption,
                            bubbleToolTipFormula = bubble != null ? GetAggregationText(bubble, dataEngine.ConnectionType) + bubble.Caption + " : " + Syncfusion.Dashboard.Base.Engine.FormattingEngine.GetFormattedText(size, bubble) : null,
                            columnName = column.UniqueColumnName
                        };
                    });
        }
        /// <summary>
        /// This Method will calculate the default axis detail for Chart Control based on its Column and Row Elements detail
        /// </summary>
        /// <param name="chartControl">Chart Control Detail</param>
        /// <param name="resultTable">Data Table</param>
        /// <param name="dataEngine">Dashboard Engine</param>
        /// <param name="currentReport">Current report</param>
        public void DefaultPlotAxisFromColumnRowElements(ChartItem chartControl, DataTable resultTable, RelationalEngine dataEngine, RelationalReport currentReport)
        {
            // maxval holds the largest secondary-axis maximum seen so far. maxvalsec holds the
            // maximum of the current secondary column and keeps its previous value when that
            // column has only null cells.
            double maxval = 0, maxvalsec = 0;
            this.SecondaryAxisMaximumValueColumnName = string.Empty;
            this.PrimaryAxisMaximumValueColumnName = string.Empty;
            this.IsAllSecondary = false;
            // True when the report has no primary-axis elements or no secondary-axis elements, so
            // all value columns sit on one axis. It is also true for an empty ColumnElements list.
            this.IsAllPrimary = currentReport.ColumnElements.Count(i => i.AxisType.Equals(AxisType.PrimaryAxis)) == 0 || currentReport.ColumnElements.Count(i => i.AxisType.Equals(AxisType.SecondaryAxis)) == 0;
            foreach (SchemaInfo item in currentReport.ColumnElements)
            {
                if (item.AxisType.Equals(AxisType.SecondaryAxis))
                {
                    // Taking Max of an empty sequence of doubles would throw
                    // InvalidOperationException, so the maximum is only computed when at least one
                    // non-null cell exists.
                    if (resultTable.Rows.Cast<DataRow>().Where(m => m[item.UniqueColumnName] != DBNull.Value && m[item.UniqueColumnName] != null).ToList().Count > 0)
                    {
                        maxvalsec = resultTable.Rows.Cast<DataRow>().Where(m => m[item.UniqueColumnName] != DBNull.Value && m[item.UniqueColumnName] != null)
                            .Max(m => Convert.ToDouble(m[item.UniqueColumnName], CultureInfo.InvariantCulture));
                    }

                    // The secondary axis is named after the column with the largest maximum, and a
                    // later column wins a tie because of >=. Example: secondary columns A (max 50)
                    // then B (max 30): A sets maxval to 50, B's 30 fails the test, and A's label
                    // stays.
                    if (maxvalsec >= maxval)
                    {
                        // Uses the custom legend text only when custom legends are enabled and
                        // legends are shown. The default label is the aggregation text, then the
                        // caption, then UniqueStringMarker, then "_", then the unique column name.
                        SecondaryAxisMaximumValueColumnName = chartControl.Properties.IsCustomLegend && chartControl.Properties.ShowLegends
                                                                  ? this.CustomizeLegendForRowAndColumnElements(
                                                                      chartControl, item, dataEngine)
                                                                  : GetAggregationText(item, dataEngine.ConnectionType) + item.Caption + DashboardConstants.UniqueStringMarker + "_" + item.UniqueColumnName;
                        // CustomizeLegendForRowAndColumnElements returns an empty string when no
                        // legend entry matches this column, so that case falls back to the default
                        // label.
                        SecondaryAxisMaximumValueColumnName = SecondaryAxisMaximumValueColumnName.Length == 0 ? GetAggregationText(item, dataEngine.ConnectionType) + item.Caption + DashboardConstants.UniqueStringMarker + "_" + item.UniqueColumnName : SecondaryAxisMaximumValueColumnName;
                        maxval = maxvalsec;
                    }
                }
                else
                {
                    // Primary-axis elements are not compared by value here, so each one overwrites
                    // the name and the last primary element in ColumnElements wins.
                    PrimaryAxisMaximumValueColumnName = chartControl.Properties.IsCustomLegend && chartControl.Properties.ShowLegends
                                                            ? this.CustomizeLegendForRowAndColumnElements(
                                                                chartControl, item, dataEngine)
                                                            : GetAggregationText(item, dataEngine.ConnectionType) + item.Caption + DashboardConstants.UniqueStringMarker + "_" + item.UniqueColumnName;
                    PrimaryAxisMaximumValueColumnName = PrimaryAxisMaximumValueColumnName.Length == 0 ? GetAggregationText(item, dataEngine.ConnectionType) + item.Caption + DashboardConstants.UniqueStringMarker + "_" + item.UniqueColumnName : PrimaryAxisMaximumValueColumnName;
                }
            }

            // An axis with more than one element gets the generic title "Values". An axis with one
            // element is titled with its label, including the UniqueStringMarker suffix. An axis
            // with none gets the empty name.
            SecondaryAxisTitle = currentReport.ColumnElements.Count(i => i.AxisType.Equals(AxisType.SecondaryAxis)) > 1 ? "Values" : SecondaryAxisMaximumValueColumnName;

            PrimaryAxisTitle = currentReport.ColumnElements.Count(i => i.AxisType.Equals(AxisType.PrimaryAxis)) > 1 ? "Values" : PrimaryAxisMaximumValueColumnName;
            
        }
        /// <summary>
        /// This Method will calculate the default axis detail for Chart Control based on its Column and Row Elements detail
        /// </summary>
        /// <param name="chartControl">Chart Control Detail</param>
        /// <param name="resultTable">Data Table</param>
        /// <param name="dataEngine">Dashboard Engine</param>
        public void PlotAxisFromColumnRowElements(ChartItem chartControl, DataTable resultTable, RelationalEngine dataEngine)
        {
            // maxval and maxvalsec track the secondary-axis columns. primaryAxisMaximumValue holds
            // the current primary column's maximum, and secondaryAxisMaximumValue holds the
            // largest primary maximum seen so far.
            double maxval = 0, maxvalsec = 0;
            double primaryAxisMaximumValue = 0, secondaryAxisMaximumValue = 0;
            this.SecondaryAxisMaximumValueColumnName = string.Empty;
            this.PrimaryAxisMaximumValueColumnName = string.Empty;
            string maxValuePrimaryColumnName = string.Empty;
            string maxValueSecondaryColumnName = string.Empty;
            // Loads the report by the chart's ReportName and keeps only the columns whose
            // report-level AxisType is PrimaryAxis. The axis each of these is actually drawn on is
            // then read from the plotAxisDetails map.
            var report = this.XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(chartControl.ReportName);
            var plotAxisColumnDetails = report.ColumnElements.FindAll(i => i.AxisType == AxisType.PrimaryAxis);
            Dictionary<string, string> plotAxisDetails = new Dictionary<string, string>();
            // The map's values are compared against "PrimaryAxis" and "SecondaryAxis", and its
            // keys may be either captions or unique column names.
            plotAxisDetails = GetPlotAxisColumnsDetails(chartControl, report);
            // Both flags are false when the map is null. For an empty map, All returns true, so
            // both become true.
            this.IsAllSecondary = plotAxisDetails != null ? plotAxisDetails.Values.All(i => i.Equals("SecondaryAxis")) : false;
            this.IsAllPrimary = plotAxisDetails != null ? plotAxisDetails.Values.All(i => i.Equals("PrimaryAxis")) : false;
            // Re-keys map entries stored under a column's caption so they are stored under its
            // UniqueColumnName, unless that key already exists. The loop runs over a ToDictionary
            // copy because removing and adding keys while enumerating the live dictionary throws
            // InvalidOperationException.
            foreach (SchemaInfo item in plotAxisColumnDetails)
            {
                foreach (KeyValuePair<string, string> i in plotAxisDetails.ToDictionary(i => i.Key, i => i.Value))
                {
                    if (i.Key == item.Caption)
                    {
                        if (plotAxisDetails.Keys.All(i1 => !i1.Equals(item.UniqueColumnName)))
                        {
                            // Remove then Add keeps the axis value but moves it to the new key. If
                            // two columns share a caption, only the first one finds the caption
                            // key still present.
                            plotAxisDetails.Remove(i.Key);
                            plotAxisDetails.Add(item.UniqueColumnName, i.Value);
                        } 
                    } 
                }
            }
            foreach (SchemaInfo item in plotAxisColumnDetails)
            {
                // A column counts as secondary only when the re-keyed map marks its unique name
                // "SecondaryAxis". Columns missing from the map take the primary branch.
                if (plotAxisDetails != null && plotAxisDetails.ContainsKey(item.UniqueColumnName) && plotAxisDetails[item.UniqueColumnName].Equals("SecondaryAxis"))
                {
                    if (resultTable.Rows.Cast<DataRow>().Where(m => m[item.UniqueColumnName] != DBNull.Value && m[item.UniqueColumnName] != null).ToList().Count > 0)
                    {
                        maxvalsec = resultTable.Rows.Cast<DataRow>().Where(m => m[item.UniqueColumnName] != DBNull.Value && m[item.UniqueColumnName] != null)
                            .Max(m => Convert.ToDouble(m[item.UniqueColumnName], CultureInfo.InvariantCulture));
                    }

                    // Same largest-maximum rule as in DefaultPlotAxisFromColumnRowElements, with
                    // ties going to the later column.
                    if (maxvalsec >= maxval)
                    {
                        SecondaryAxisMaximumValueColumnName = chartControl.Properties.ShowLegends && chartControl.Properties.IsCustomLegend
                                                                  ? this.CustomizeLegendForRowAndColumnElements(
                                                                      chartControl, item, dataEngine)
                                                                  : GetAggregationText(item, dataEngine.ConnectionType) + item.Caption + DashboardConstants.UniqueStringMarker + "_" + item.UniqueColumnName;
                        SecondaryAxisMaximumValueColumnName = SecondaryAxisMaximumValueColumnName.Length == 0 ? GetAggregationText(item, dataEngine.ConnectionType) + item.Caption + DashboardConstants.UniqueStringMarker + "_" + item.UniqueColumnName : SecondaryAxisMaximumValueColumnName;
                        // Unlike the legend-style name above, this keeps only the aggregation text
                        // and caption, with no marker suffix. It is used for the axis title.
                        maxValueSecondaryColumnName =
                            GetAggregationText(item, dataEngine.ConnectionType) + item.Caption;
                        maxval = maxvalsec;
                    }
                }
                else
                {
                    if (resultTable.Rows.Cast<DataRow>().Where(m => m[item.UniqueColumnName] != DBNull.Value && m[item.UniqueColumnName] != null).ToList().Count > 0)
                    {
                        primaryAxisMaximumValue = resultTable.Rows.Cast<DataRow>().Where(m => m[item.UniqueColumnName] != DBNull.Value && m[item.UniqueColumnName] != null)
                            .Max(m => Convert.ToDouble(m[item.UniqueColumnName], CultureInfo.InvariantCulture));
                    }

                    // Primary columns are chosen by largest maximum here, comparing against
                    // secondaryAxisMaximumValue, which holds the best primary value found so far.
                    // Example: primary maxima 10 then 40 make the second column win; 40 then 10
                    // keep the first.
                    if (primaryAxisMaximumValue >= secondaryAxisMaximumValue)
                    {

                        PrimaryAxisMaximumValueColumnName = chartControl.Properties.ShowLegends && chartControl.Properties.IsCustomLegend
                                                                ? this.CustomizeLegendForRowAndColumnElements(
                                                                    chartControl, item, dataEngine)
                                                                : GetAggregationText(item, dataEngine.ConnectionType)
                                                                  + item.Caption + DashboardConstants.UniqueStringMarker + "_" +
                                                                  item.UniqueColumnName;
                        PrimaryAxisMaximumValueColumnName = PrimaryAxisMaximumValueColumnName.Length == 0 ? GetAggregationText(item, dataEngine.ConnectionType) + item.Caption + DashboardConstants.UniqueStringMarker + "_" + item.UniqueColumnName : PrimaryAxisMaximumValueColumnName;
                        maxValuePrimaryColumnName =
                            GetAggregationText(item, dataEngine.ConnectionType) + item.Caption;
                        secondaryAxisMaximumValue = primaryAxisMaximumValue;
                    }
                }
            }
            // Titles are only written when both axes received a column. Otherwise
            // SecondaryAxisTitle and PrimaryAxisTitle keep whatever values they held before this
            // call.
            if ((this.SecondaryAxisMaximumValueColumnName.Length != 0) && (this.PrimaryAxisMaximumValueColumnName.Length != 0))
            {
                // As in the default method, an axis with more than one map entry is titled
                // "Values"; otherwise it uses the plain aggregation text and caption of the chosen
                // column.
                SecondaryAxisTitle = plotAxisDetails.Count(i => i.Value.Equals("SecondaryAxis")) > 1 ? "Values" : maxValueSecondaryColumnName;
                PrimaryAxisTitle = plotAxisDetails.Count(i => i.Value.Equals("PrimaryAxis")) > 1 ? "Values" : maxValuePrimaryColumnName;
            }
        }
        /// <summary>
        /// This Method is used to customize ChartControl Legend
        /// </summary>
        /// <param name="chartControl">Chart Control Detail</param>
        /// <param name="column">Column name</param>
        /// <param name="dataEngine">Dashboard Engine</param>
        public string CustomizeLegendForRowAndColumnElements(ChartItem chartControl, SchemaInfo column, RelationalEngine dataEngine)
        {
            // Reset on every call, so the returned text reflects only this column. An empty result
            // tells the callers to use their default label.
            this.CustomLegendText = string.Empty;
            // When several legend entries match the column, the last match sets the text.
            foreach (CustomLegend item in chartControl.Properties.CustomLegends)
            {
                // columnName is the default display text (aggregation text plus caption).
                // uniquecolumn is the marker suffix that makes the label unique per column.
                string columnName = GetAggregationText(column, dataEngine.ConnectionType) + column.Caption;
                string uniquecolumn = DashboardConstants.UniqueStringMarker + "_" + column.UniqueColumnName;
                // Migrates an entry keyed by display text to one keyed by UniqueColumnName,
                // keeping the old text in DisplayName. This mutates the chart's legend collection,
                // so later calls match the entry directly by unique name. A DisplayName that is
                // already set prevents a second migration.
                if (item.Name == columnName && item.DisplayName == null)
                {
                   item.DisplayName = item.Name; //keep the original name as display name
                   item.Name = column.UniqueColumnName;
                }
                if (item.Name == column.UniqueColumnName)
                {
                    // An empty custom name, or one equal to the generated form "SummaryType of
                    // Caption", counts as not customised, and the default text is used.
                    if (string.IsNullOrEmpty(item.CustomName))
                    {
                        this.CustomLegendText = columnName + uniquecolumn;
                    }
                    else if (item.CustomName == Convert.ToString(column.SummaryType) + " of " + column.Caption)
                    {
                        this.CustomLegendText = columnName + uniquecolumn;
                    }
                    else
                    {
                        // A real custom name still carries the unique-column suffix, so two
                        // columns given the same custom name still produce distinct labels.
                        this.CustomLegendText = item.CustomName + uniquecolumn;
                    }
                }
            }

            return this.CustomLegendText;
        }
        /// <summary>
        /// This method is used to control virtual scrolling and to create data table object for grid and card item.
        /// </summary>
        /// <param name="engine">This contains the Dashboard Engine Connection value</param>
        /// <param name="report">This contains the Dashboard Engine CurrentReport value</param>
        /// <param name="filterColumns">This contains the dashboard filters detail</param>
        /// <param name="schemas">This contains the Selected SchemaDetail from Grid Item object</param>
        /// <param name="userName">Login user name</param>
        /// <returns>Returns the Pagination and Non-Paginated DataTable object for Grid and Card item.</returns>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public DataTable ControlVirtualSettings(RelationalEngine engine, RelationalReport report, List<FilterColumn> filterColumns, List<SchemaInfo> schemas, string userName)
        {
            DataTable resultTable = new DataTable { Locale = CultureInfo.InvariantCulture };
            // With per-user credential retrieval, the data source is queried as the user mapped to
            // this data source name. ImpersonateUserName is set to null when there is no mapping.
            if (engine.PublishSettings.CredentialRetrievalType == CredentialRetrievalType.Multiple)
            {
                engine.PublishSettings.ImpersonateUserName = this.ImpersonationMapping.ContainsKey(engine.DataSourceName) ? this.ImpersonationMapping[engine.DataSourceName] : null;
            }
            ControlVirtualScrollingSettings virtualSettings = this.VirtualScrollingSettings;
            // Only reports whose name starts with "Grid" before the first underscore refresh
            // TotalCount from a count query. Other reports keep the TotalCount already stored in
            // the settings.
            if (report.ReportName.Split('_')[0] == "Grid")
            {
                virtualSettings.TotalCount = Convert.ToInt32(engine.GetCountFromMainSource(report, schemas, filterColumns, userName), CultureInfo.InvariantCulture);
            }
            // Paging is decided afresh when scrolling is not yet active or when the call comes
            // from an auto refresh. Otherwise the caller's current Start and End window is used
            // unchanged.
            if (!virtualSettings.IsVirtualScrolling || virtualSettings.IsFromAutoRefresh)
            {
                // Example: TotalCount 250 and CountPerPage 100 turn paging on. TotalCount 80 with
                // the same page size turns it off, and all rows are fetched.
                virtualSettings.IsVirtualScrolling = virtualSettings.TotalCount > virtualSettings.CountPerPage;
                if (virtualSettings.IsVirtualScrolling && !virtualSettings.IsFromAutoRefresh)
                {
                    // A new paged view starts at row 1 and ends at CountPerPage, or at 100 when
                    // CountPerPage is 0. An auto refresh keeps its existing Start and End so the
                    // visible page is reloaded.
                    virtualSettings.Start = 1;
                    virtualSettings.End = virtualSettings.CountPerPage != 0 ? virtualSettings.CountPerPage : 100;
                }
            }
            // Without paging the whole filtered result is loaded. With paging only rows Start
            // through End are requested from the engine.
            if (!virtualSettings.IsVirtualScrolling)
            {
                resultTable = engine.GetDataFromMainSource(report, schemas, filterColumns);
            }
            else
            {
                resultTable = engine.GetDataFromMainSource(report, schemas, filterColumns, virtualSettings.Start, virtualSettings.End);
            }

            return resultTable;
        }
        /// <summary>
        /// Gets the not configured state of a widget along with its position.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>Dictionary{System.StringSystem.Object}.</returns>
        public Dictionary<string, object> SetWidgetNotConfigured(DashboardItem item)
        {
            // The position value is the row, column and page number (from GetPageNumber on the
            // item's row) passed through this.Serializer. The client receives it as one serialized
            // value next to the NotConfigured flag.
            return new Dictionary<string, object> { { "NotConfigured", true }, { "position", this.Serializer.Serialize(new { row = item.Row, column = item.Column, page = GetPageNumber(item.Row) }) } };
        }

        /// <summary>
        /// Method used to apply distinct filter
        /// </summary>
        /// <param name="engine">Dashboard engine</param>
        /// <param name="reportName">Report Name</param>
        /// <param name="drilled">Bool value is drilled chart</param>
        /// <param name="useDefaultProperties">Bool value to use Default Properties</param>
        /// <param name="isParametersColumn">Bool value is parameters column</param>
        /// <param name="isDefault">Bool value is default report</param>
        /// <param name="parametersSchema">Cloned Parameter Schema collection</param>
        /// <returns>Datatable</returns>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Unable to change all the references")]
        public DataView ApplyFilter(
            RelationalEngine engine, string reportName, bool drilled, bool useDefaultProperties, bool isParametersColumn = false, List<SchemaInfo> parametersSchema = null, bool isDefault = false)
        {
            // Exceptions are not swallowed. The catch stores a localized data-source error message
            // in informativeErrorMessage, and the bare throw rethrows the original exception with
            // its stack trace intact.
            try
            {
                // useDefaultProperties is passed by ref to ApplyFilterServerMode, but it is this
                // method's own copy. Any change the callee makes is not seen by ApplyFilter's
                // caller.
                return this.ApplyFilterServerMode(engine, reportName, drilled, ref useDefaultProperties, isParametersColumn, parametersSchema, isDefault);
            }
            catch
            {
                this.informativeErrorMessage = this.ResourceWrapper.ResourceWrapper("DataSource_Related_Exceptions");
                throw;
            }
        }


        /// <summary>
        /// Method used to Get Processed Data for Control items (Chart, Pivot, Card, Grid)
        /// </summary>
        /// <param name="dataEngine">Dashboard Data Engine</param>
        /// <param name="control">Dashboard control</param>
        /// <returns>Datatable</returns>
        public DataTable GetProcessedControlData(RelationalEngine dataEngine, DashboardItem control)
        {
            // Non-drilled, non-parameter, non-default filtering is applied. The method returns the
            // DataView's underlying Table, so the view's own row filter and sort order are not
            // carried into the returned DataTable.
            bool useDefaultProperties = true;
            return this.ApplyFilter(dataEngine, control.ReportName, false, useDefaultProperties, false, null, false).Table;
        }
        /// <summary>
        /// This Method is used to get Drilled Chart Control data
        /// </summary>
        /// <param name="table">This TableName from Dashboard Engine</param>
        /// <param name="stackedSeriesValues">This contains the stacked series values</param>
        /// <param name="formatFields">This contains FormatField Columnname value</param>
        /// <param name="chartType">This contains ChartType value</param>
        /// <param name="dataLabel">This contains DataLabel value</param>
        /// <param name="filter">This contains the drilled filter value</param>
        /// <param name="column">This contains the value column</param>
        /// <param name="dataEngine">Dashboard Engine</param>
        /// <returns>List of datapoint</returns>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public IEnumerable<object> GetDrilledChartData(DataTable table, Dictionary<string, object> stackedSeriesValues, List<FormatSettings> formatFields, string chartType,
            string dataLabel, object filter, SchemaInfo column, RelationalEngine dataEngine)
        {
            // Same absolute-value total as in GetChartForRowColSeriesData; it is passed to
            // ApplyChartDataLabel when building the data labels.
            var total = table.AsEnumerable().Sum(x => Math.Abs(Columnseralize(x[formatFields[1].ColumnName] != DBNull.Value && x[formatFields[1].ColumnName] != null ? Convert.ToDouble(x[formatFields[1].ColumnName], CultureInfo.InvariantCulture) : 0d)));
            // ApplyChartDataLabel receives only the category and value format settings, even when
            // formatFields holds more entries.
            List<FormatSettings> columns = new[]
                                          {
                                              formatFields[0],
                                              formatFields[1]
                                          }.ToList();

            // Accumulation charts get points with category, y, text and name, and are capped at
            // the first 60 rows of the default view by Take(60). The other chart types return
            // every row.
            if (IsAccumulationChart(chartType))
            {
                // Here text always goes through ApplyChartDataLabel with the caller's dataLabel
                // mode and the flag set to true. The stacked-percentage TotalValue path is not
                // used for accumulation charts.
                return table.DefaultView.OfType<DataRowView>().Select(row => new
                   {
                       category = row.Row[formatFields[0].ColumnName].Equals(Double.NaN) ? "0" : row.Row[formatFields[0].ColumnName] is DBNull || row.Row[formatFields[0].ColumnName] == null ? "(Null)" :
                       row.Row[formatFields[0].ColumnName].ToString().Length == 0 ? "(Blanks)" : (formatFields[0].DataType == "DateTime" || formatFields[0].DataType == "date" || formatFields[0].DataType == "Boolean") ? row.Row[formatFields[0].ColumnName].ToString() : row.Row[formatFields[0].ColumnName].ToString(),
                       y = Convert.ToDouble(row.Row[formatFields[1].ColumnName] != DBNull.Value && row.Row[formatFields[1].ColumnName] != null ? Convert.ToDouble(row.Row[formatFields[1].ColumnName], CultureInfo.InvariantCulture) : 0d, CultureInfo.InvariantCulture),
                       text = Convert.ToString(this.ApplyChartDataLabel(row.Row[formatFields[0].ColumnName], row.Row[formatFields[1].ColumnName] != DBNull.Value && row.Row[formatFields[1].ColumnName] != null ? Convert.ToDouble(row.Row[formatFields[1].ColumnName], CultureInfo.InvariantCulture) : 0d, dataLabel, total, columns, true, null), CultureInfo.CurrentCulture),
                       name = string.Concat(filter == null ? GetAggregationText(column, dataEngine.ConnectionType) + column.Caption : filter + DashboardConstants.UniqueStringMarker +"(" + GetAggregationText(column, dataEngine.ConnectionType) + column.Caption + ")")
                   }).Take(60);
            }

            // Non-accumulation charts use x and y in place of category. They also repeat the value
            // as value and add columnName, and they keep the stacked-percentage label path.
            return table.DefaultView.OfType<DataRowView>().Select(row =>
               {
                   // Same category key rules as in GetChartForRowColSeriesData: NaN becomes 0,
                   // null becomes "(Null)", empty becomes "(Blanks)", and date or Boolean fields
                   // become strings. The key is used only for the TotalValue lookup.
                   object categoryValue = row.Row[formatFields[0].ColumnName].Equals(Double.NaN) ? 0 : row.Row[formatFields[0].ColumnName] is DBNull || row.Row[formatFields[0].ColumnName] == null ? "(Null)" :
                  row.Row[formatFields[0].ColumnName].ToString().Length == 0 ? "(Blanks)" : (formatFields[0].DataType == "DateTime" || formatFields[0].DataType == "date" || formatFields[0].DataType == "Boolean") ? row.Row[formatFields[0].ColumnName].ToString() : row.Row[formatFields[0].ColumnName];
                   return new
                   {
                       x = row.Row[formatFields[0].ColumnName].Equals(Double.NaN) ? "0" : row.Row[formatFields[0].ColumnName] is DBNull || row.Row[formatFields[0].ColumnName] == null ? "(Null)" :
                      row.Row[formatFields[0].ColumnName].ToString().Length == 0 ? "(Blanks)" : (formatFields[0].DataType == "DateTime" || formatFields[0].DataType == "date" || formatFields[0].DataType == "Boolean") ? row.Row[formatFields[0].ColumnName].ToString() : row.Row[formatFields[0].ColumnName].ToString(),
                       y = Convert.ToDouble(row.Row[formatFields[1].ColumnName] != DBNull.Value && row.Row[formatFields[1].ColumnName] != null ? Convert.ToDouble(row.Row[formatFields[1].ColumnName], CultureInfo.InvariantCulture) : 0d,
                       CultureInfo.InvariantCulture),
                       text = Convert.ToString(stackedSeriesValues.Count > 0 && formatFields[1].FormatProp.FormatType == DataValueFormat.Percentage ? TotalValue(stackedSeriesValues, categoryValue, row.Row[formatFields[1].ColumnName] != DBNull.Value && row.Row[formatFields[1].ColumnName] != null ? Convert.ToDouble(row.Row[formatFields[1].ColumnName], CultureInfo.InvariantCulture) : 0d, column.FormatProperties.DecimalPoints) : this.ApplyChartDataLabel(row.Row[formatFields[1].ColumnName], row.Row[formatFields[1].ColumnName] != DBNull.Value && row.Row[formatFields[1].ColumnName] != null ? Convert.ToDouble(row.Row[formatFields[1].ColumnName], CultureInfo.InvariantCulture) : 0d, formatFields[0].FormatType == DataValueFormat.Percentage ? "Percentage" : "Value", total, columns, false, null), CultureInfo.CurrentCulture),
                       value = row.Row[formatFields[1].ColumnName] != DBNull.Value && row.Row[formatFields[1].ColumnName] != null ? Convert.ToDouble(row.Row[formatFields[1].ColumnName], CultureInfo.InvariantCulture) : 0d,
                       name = string.Concat(filter == null ? GetAggregationText(column, dataEngine.ConnectionType) + column.Caption :  filter + DashboardConstants.UniqueStringMarker +"(" + GetAggregationText(column, dataEngine.ConnectionType) + column.Caption + ")"),
                       columnName = column.UniqueColumnName
                   };
               });
        }
    }
}
