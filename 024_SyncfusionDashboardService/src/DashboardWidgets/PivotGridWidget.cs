/*
 * Builds the cell data a pivot grid widget shows. It takes the widget's relational report, cuts it
 * down to the row levels one request needs, fetches and cleans the filtered source table, lets
 * ServerPivotingEngine pivot it, and returns the cells and report layout as JSON strings in a
 * dictionary. GetData is the entry point. A first load goes through GetPivotGridDataOnDemand,
 * which runs GetPivotVirtualData with the "initializeGrid" action; drill-down requests pass the
 * action and client state from ControlDrilldownSettings straight to GetPivotVirtualData. Each
 * action swaps the report in the current dashboard's report list for a trimmed clone and hands its
 * row filters to the data processor through PivotVirtualLoadingSettings, keyed by report name.
 * Expanded nodes are rebuilt level by level by GetExpandedData and GenerateExpandedNodeJSON.
 */
#define CODE_ANALYSIS

namespace Syncfusion.DashboardService.DashboardWidgets
{
    #region Namespace

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using Newtonsoft.Json;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Base.Filter;
    using Syncfusion.Dashboard.Base.Report;
    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.Dashboard.Base.Serialization.Widgets;
    using Syncfusion.Dashboard.Base.Serialization.Widgets.ComboBox;
    using Syncfusion.Dashboard.Base.Serialization.Widgets.DatePicker;
    using Syncfusion.Dashboard.Base.Serialization.Widgets.ListBox;
    using Syncfusion.Dashboard.Base.Serialization.Widgets.RangeControl;
    using Syncfusion.DashboardService;
    using Syncfusion.DashboardService.Model;
    using Syncfusion.DashboardService.Properties;

    #endregion

    /// <summary>
    /// Pivot grid widget
    /// </summary>
    public class PivotGridWidget : IFactory
    {      
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the PivotGridWidget class
        /// </summary>
        public PivotGridWidget()
        {
            // Both settings objects are created here so GetData can read
            // ControlDrilldownSettings.IsDrilldown without a null check. DashboardItem and
            // DashboardDataProcessor are never set here and must be assigned by the caller before
            // GetData runs.
            this.ControlDrilldownSettings = new ControlDrilldownSettings();
            this.VirtualScrollingSettings = new ControlVirtualScrollingSettings();
        }

        #endregion

        #region Interface

        #region IFactory Implementation

        /// <summary>
        /// Gets or sets Serialization dashboard item.
        /// </summary>
        public DashboardItem DashboardItem { get; set; }

        /// <summary>
        /// Gets or sets FilterPanelComboBox.
        /// </summary>
        public FilterPanelComboBox FilterPanelComboBox { get; set; }

        /// <summary>
        /// Gets or sets FilterPanelCheckBox.
        /// </summary>
        public FilterPanelCheckBox FilterPanelCheckBox { get; set; }

        /// <summary>
        /// Gets or sets FilterPanelDatePicker.
        /// </summary>
        public FilterPanelDatePicker FilterPanelDatePicker { get; set; }

        /// <summary>
        /// Gets or sets FilterPanelSlider.
        /// </summary>
        public FilterPanelSlider FilterPanelSlider { get; set; }

        /// <summary>
        /// Gets or sets FilterPanelListBox.
        /// </summary>
        public FilterPanelListbox FilterPanelListBox { get; set; }

        /// <summary>
        /// Gets or sets Virtual scrolling settings
        /// </summary>
        public ControlVirtualScrollingSettings VirtualScrollingSettings { get; set; }

        /// <summary>
        /// Gets or sets Control Drill-Down settings
        /// </summary>
        public ControlDrilldownSettings ControlDrilldownSettings { get; set; }

        /// <summary>
        /// Gets or sets Dashboard data processor
        /// </summary>
        public DashboardDataProcessor DashboardDataProcessor { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether it is loaded
        /// </summary>
        public bool IsLoad { get; set; }

        /// <summary>
        /// Gets or sets Report location
        /// </summary>
        public string ReportLocation { get; set; }
        
        /// <summary>
        /// Gets or sets Modified time
        /// </summary>
        public string ModifiedTime { get; set; }

        /// <summary>
        /// Gets or sets the allow filter settings
        /// </summary>
        public AllowFilterSettings AllowFilterSettings { get; set; }

        /// <summary>
        /// Populates the pivot report widget.
        /// </summary>
        /// <param name="report">Report data</param>
        /// <returns>The pivot report</returns>
        public static PivotReport PopulateReport(string report)
        {
            // Everything before the first '<' is dropped before the XML is deserialised, so
            // leading characters such as two spaces in "  <PivotReport…" (Remove(0, 2)) do not
            // reach the deserialiser. A string with no '<' gives IndexOf -1, and string.Remove
            // throws for a negative count.
            return CommonSerialization.DeserializeObject<PivotReport>(report.Remove(0, report.IndexOf('<')));
        }

        /// <summary>
        /// Retrieves data result to display the widget when interact with legend panel widget and top N filter panel widget
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Reviewed.")]
        public Dictionary<string, object> GetData()
        {
            // Starts empty. The non-drill-down branch passes it by ref and then overwrites it with
            // the dictionary GetPivotGridDataOnDemand returns.
            Dictionary<string, object> result = new Dictionary<string, object>();
            // The as-cast yields null for any other widget type, and the members read from it
            // below would then throw.
            PivotGridItem pivotGridControl = this.DashboardItem as PivotGridItem;
            // A drill-down request carries the action name and the client's serialised report,
            // sort, filter and cell state in ControlDrilldownSettings; all of it is forwarded
            // unchanged.
            if (this.ControlDrilldownSettings.IsDrilldown)
            {
                try
                {
                    // Argument order must match GetPivotVirtualData's signature exactly: action,
                    // widget, report XML, sorted headers, header tag, member path, cell position,
                    // filter string, then the three value-sort values.
                    return this.GetPivotVirtualData(this.ControlDrilldownSettings.Action, this.ControlDrilldownSettings.ControlProperties, this.ControlDrilldownSettings.CurrentReport, this.ControlDrilldownSettings.SortedHeaders, this.ControlDrilldownSettings.HeaderTag, this.ControlDrilldownSettings.MemberInfo, this.ControlDrilldownSettings.CellPosition, this.ControlDrilldownSettings.FilterParameters, this.ControlDrilldownSettings.ValueSortIndex, this.ControlDrilldownSettings.ValueSortDirection, this.ControlDrilldownSettings.ValueSortHeaderInfo);
                }
                catch (Exception ex)
                {
                    // Any exception becomes a well-formed empty response so the client can still
                    // lay the grid out. It holds an empty "[]" record list, an empty report, a
                    // resource error text, and a ConfigInfo with the row and column hint limits,
                    // the page number, the report name (falling back to the widget Name when
                    // ReportName is empty) and the exception message.
                    return new Dictionary<string, object>() { { "JSONRecords", "[]" }, { "PivotReports", string.Empty }, { "Error", Resources.Errorcontrolexception }, { "ConfigInfo", this.DashboardDataProcessor.Serializer.Serialize(new { RowHintLimit = this.ControlDrilldownSettings.ControlProperties.Row, ColumnHintLimit = this.ControlDrilldownSettings.ControlProperties.Column, PageNo = DashboardDataProcessor.GetPageNumber(this.ControlDrilldownSettings.ControlProperties.Row), ReportName = !string.IsNullOrEmpty(this.ControlDrilldownSettings.ControlProperties.ReportName) ? this.ControlDrilldownSettings.ControlProperties.ReportName : this.ControlDrilldownSettings.ControlProperties.Name, ErrorMessage = ex.Message }) } };
                }
            }
            else
            {
                RelationalReport currentReport;
                List<SchemaInfo> gridSchemaInfos;
                // Both out values are set on every path. elements starts as an empty list before
                // the not-configured check, so the DateFields query below never sees null.
                // currentReport, however, stays null in that case.
                result = this.GetPivotGridDataOnDemand(this.DashboardItem, ref result, pivotGridControl, out currentReport, out gridSchemaInfos);

                // A full configuration goes out only when IsLoad is false. A load request gets
                // just the report name.
                if (!this.IsLoad)
                {
                    // DateFields holds each DateTime field's unique name, upper-cased invariantly
                    // and stripped of spaces and both parentheses: "Order Date (Year)" becomes
                    // "ORDER DATE (YEAR)", then "ORDERDATE(YEAR)", then "ORDERDATEYEAR".
                    // IsUrlTemplate is true only for a linked widget whose links use cell or view
                    // URLs.
                    result.Add("ConfigInfo", JsonConvert.SerializeObject(new
                    {
                        DateFields = gridSchemaInfos.Where(i => i.DataType == "DateTime").Select(j => j.UniqueColumnName.ToUpperInvariant().Replace(" ", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty)).ToList(),
                        ReportName = pivotGridControl.ReportName,
                        RowHintLimit = pivotGridControl.Row,
                        ColumnHintLimit = pivotGridControl.Column,
                        PageNo = DashboardDataProcessor.GetPageNumber(pivotGridControl.Row),
                        IsMasterFilter = pivotGridControl.IsMasterFilter,
                        IsUrlTemplate = pivotGridControl.IsLinked && pivotGridControl.DashboardLinks != null && (pivotGridControl.DashboardLinks.GridUrlType == UrlLinkType.CellUrl || pivotGridControl.DashboardLinks.GridUrlType == UrlLinkType.ViewUrl),
                        IsLinked = DashboardDataProcessor.GetControlLinkData(pivotGridControl.IsLinked, pivotGridControl.DashboardLinks, gridSchemaInfos),
                        IsRowGrandTotal = pivotGridControl.EnableRowGrandTotal,
                        IsColumnGrandTotal = pivotGridControl.EnableColumnGrandTotal,
                        ShowGroupingBar = pivotGridControl.EnableGroupingBar,
                        FrozenHeaders = pivotGridControl.EnableFrozenHeaders,
                        EnableMeasureSorting = pivotGridControl.EnableMeasureSorting,
                        ExpandedData = pivotGridControl.ExpandedNodeValues,
                        EnableStatePersistence = pivotGridControl.EnableStatePersistence,
                        ActionSettingInfo = this.DashboardDataProcessor.SetActionSettingValue(false),
                    }));
                }
                else
                {
                    result.Add("ConfigInfo", JsonConvert.SerializeObject(new { ReportName = pivotGridControl.ReportName }));
                }

                // The serialised pivot report is wrapped together with the selected filter values
                // under "DynamicData". When the pivot produced no rows there is no "PivotReport"
                // entry, and an empty string is sent in its place.
                result.Add("DynamicData", this.DashboardDataProcessor.Serializer.Serialize(new { PivotReport = result.ContainsKey("PivotReport") ? result["PivotReport"] : string.Empty, SelectedFilterValues = pivotGridControl.SelectedFilterValues }));                
                if (result.ContainsKey("PivotReport"))
                {
                    // The raw entry is dropped so the report travels only inside DynamicData and
                    // not twice.
                    result.Remove("PivotReport");
                }

                return result;
            }
        }
        
        /// <summary>
        /// Update report information for old dashboards
        /// </summary>
        /// <param name="report">Current report</param>
        /// <param name="dashboardItem">Dashboard item</param>
        public void UpdateOldReports(RelationalReport report, object dashboardItem)
        {
            // Converts an older widget's SelectedValues into SelectedFilterValues. It does so only
            // when the new list is missing or empty and the old one has entries; otherwise the
            // widget is left untouched.
            PivotGridItem control = dashboardItem as PivotGridItem;
            if (control.SelectedFilterValues == null || control.SelectedFilterValues.Count == 0)
            {
                if (control.SelectedValues != null && control.SelectedValues.Count > 0)
                {
                    // The list is created if absent and cleared before AddRange, so afterwards it
                    // holds exactly the converted values.
                    control.SelectedFilterValues = control.SelectedFilterValues ?? new List<SelectedFilterValue>();
                    control.SelectedFilterValues.Clear();
                    control.SelectedFilterValues.AddRange(VersionCompatibility.UpdateSelectedFilterValues(control, report));
                }
            }
        }

        /// <summary>
        /// Returns no filter panel data, as the pivot grid widget has none.
        /// </summary>
        public Dictionary<string, object> GetFilterPanelData()
        {
            // Callers get null rather than an empty dictionary and have to test for it.
            return null;
        }

        /// <summary>
        /// Retrieves the pivot data.
        /// </summary>
        /// <param name="action">action performed on the control</param>
        /// <param name="controlObj">Widget settings</param>
        /// <param name="currentReportData">Current report information</param>
        /// <param name="sortedHeaders">Sorted Header Names</param>
        /// <param name="headerInfo">Header info</param>
        /// <param name="memberInfo">Member info</param>
        /// <param name="cellPosition">Cell position</param>
        /// <param name="filterParams">Applied filter</param>
        /// <param name="valueSortIndex">index of value sorted</param>
        /// <param name="valueSortDirection">value sorted direction</param>
        /// <param name="valueSortHeaderInfo">value sorted header info</param>
        /// <returns>
        /// Returns the pivot report information
        /// </returns>
        [SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals", Justification = "Reviewed")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Params", Justification = "Reviewed")]
        public Dictionary<string, object> GetPivotVirtualData(string action, DashboardItem controlObj, string currentReportData, string sortedHeaders, string headerInfo, string memberInfo, string cellPosition, string filterParams, string valueSortIndex, string valueSortDirection, string valueSortHeaderInfo)
        {
            // Each action below fills this with its own keys: "Data" and "ExpandedData" for
            // initializeGrid, "JsonRecords" for drill, sort and filter, "EditorTreeInfo" for
            // fetchMembers, and "PivotReport" for all but fetchMembers.
            Dictionary<string, object> result = new Dictionary<string, object>();
            PivotGridItem pivotGridControl = controlObj as PivotGridItem;
            RelationalEngine dataEngine = this.DashboardDataProcessor.DataEngine;
            Dictionary<string, object> expandedData = null;
            // The report is looked up by name in the current dashboard. The branches below replace
            // it in that list with a trimmed clone under the same name, so later name lookups in
            // the same request see the clone.
            var currentReport = this.DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(Convert.ToString(pivotGridControl.ReportName, CultureInfo.InvariantCulture));
            RelationalReport expandedNodeReport = null, gridReport = null;
            // columnHeaderCount stays 0 unless a drill-down carries value-sort header info; it
            // then becomes the row offset used for sorting and for reading cells.
            int pivotRowCount = 0, pivotColCount = 0, columnHeaderCount = 0;
            List<SchemaInfo> elements;
            // rowDrillExceed marks the returned level as the last row level, so its headers are
            // not expandable. isRowExpandable is passed to GenerateJSONData as isFirstLevel and
            // decides whether header rows are kept.
            bool rowDrillExceed = false, isRowExpandable = true;
            int drilledRowIndex = 0;
            {
                // With one row field the first level is also the last: rows [Region] give true,
                // while [Region, City] give false.
                rowDrillExceed = currentReport.RowElements.Count == 1;
                // Fields are ordered rows, then ColumnElements, then Calculations. The
                // initializeGrid mapping below shows that ColumnElements are the measures
                // (PivotCalculations) and Calculations are the pivot's column fields
                // (PivotColumns).
                IEnumerable<SchemaInfo> reportInfo = currentReport.RowElements.Concat(currentReport.ColumnElements.Concat(currentReport.Calculations));
                elements = reportInfo.ToList();

                this.DashboardDataProcessor.UpdateServerDateTimeFormat(elements);

                foreach (SchemaInfo schemaInfo in elements)
                {
                    // A URL text is resolved only for a linked widget whose link type is CellUrl
                    // and whose link check passes for this field. When IsLinked is false the
                    // conditional yields false and the URL stays empty.
                    string url = (controlObj.IsLinked ? DashboardDataProcessor.CheckLinkPossibility(schemaInfo, controlObj.DashboardLinks, controlObj.ReportName) : controlObj.IsLinked) && controlObj.DashboardLinks.GridUrlType == UrlLinkType.CellUrl ? DashboardDataProcessor.GetColumnUrlLinkText(schemaInfo, elements, controlObj.DashboardLinks, elements) : string.Empty;
                    if (!string.IsNullOrEmpty(url))
                    {
                        // The resolved URL is written onto the link entry matching both caption
                        // and unique name, where GetSerializeItem later reads it back for
                        // IsValueLinked and UrlLink.
                        controlObj.DashboardLinks.ColumnUrlDetailsList.FirstOrDefault(i => i.CaptionName == schemaInfo.Caption && i.UniqueColumnName == schemaInfo.UniqueColumnName).UrlLink = url;
                    }
                }

                // The client's report XML keeps its filters and sort state between requests.
                // Without it, a new empty report is used.
                PivotReport pivotReport = !string.IsNullOrEmpty(currentReportData) ? PopulateReport(currentReportData) : new PivotReport();
                if (action == "initializeGrid")
                {                   
                    #region Initialize Grid
                    // Builds the client report from the stored one. FieldHeader uses the edited
                    // display name only when this field has a display name and some display name
                    // is marked edited; otherwise it uses the caption. SortingOrder is "Default"
                    // for custom-sorted fields and the enum name, such as "Descending", otherwise.
                    currentReport.ColumnElements.ForEach(i =>
                    {
                        pivotReport.PivotCalculations.Add(new PivotItem
                        {
                            FieldHeader = pivotGridControl.DisplayNames.Any(k => k.UniqueColumnName == i.UniqueColumnName) && pivotGridControl.DisplayNames.Any(k => k.IsEdited) ? pivotGridControl.DisplayNames.First(k => k.UniqueColumnName == i.UniqueColumnName).DisplayName : i.Caption,
                            FieldMappingName = i.UniqueColumnName,
                            Summary = i.Summary,
                            SummaryType = i.SummaryType,
                            SortingOrder = i.IsCustomSortApplied ? "Default" : Convert.ToString(i.SortDirection, CultureInfo.InvariantCulture),
                        });
                    });

                    currentReport.RowElements.ForEach(i =>
                    {
                        pivotReport.PivotRows.Add(new PivotItem
                        {
                            FieldHeader = pivotGridControl.DisplayNames.Any(k => k.UniqueColumnName == i.UniqueColumnName) && pivotGridControl.DisplayNames.Any(k => k.IsEdited) ? pivotGridControl.DisplayNames.First(k => k.UniqueColumnName == i.UniqueColumnName).DisplayName : i.Caption,
                            FieldMappingName = i.UniqueColumnName,
                            Summary = i.Summary,
                            SummaryType = i.SummaryType,
                            SortingOrder = i.IsCustomSortApplied ? "Default" : Convert.ToString(i.SortDirection, CultureInfo.InvariantCulture),
                        });
                    });

                    currentReport.Calculations.ForEach(i =>
                    {
                        pivotReport.PivotColumns.Add(new PivotItem
                        {
                            FieldHeader = pivotGridControl.DisplayNames.Any(k => k.UniqueColumnName == i.UniqueColumnName) && pivotGridControl.DisplayNames.Any(k => k.IsEdited) ? pivotGridControl.DisplayNames.First(k => k.UniqueColumnName == i.UniqueColumnName).DisplayName : i.Caption,
                            FieldMappingName = i.UniqueColumnName,
                            Summary = i.Summary,
                            SummaryType = i.SummaryType,
                            SortingOrder = i.IsCustomSortApplied ? "Default" : Convert.ToString(i.SortDirection, CultureInfo.InvariantCulture),
                        });
                    });

                    // A full clone keeps every row level. GenerateExpandedNodeJSON needs the
                    // deeper levels, which the trimmed grid report below no longer has.
                    expandedNodeReport = currentReport.Clone() as RelationalReport;
                    // A dashboard update uses the expanded nodes the client sent; otherwise the
                    // nodes saved on the widget are used.
                    List<ExpandedNodeInfo> expandedMembers = this.DashboardDataProcessor.IsUpdateDashboard ? this.ControlDrilldownSettings.ExpandedMembers : pivotGridControl.ExpandedNodeValues;
                    // GetExpandedData has to run on the untrimmed report, because it returns
                    // nothing when there is only one row level.
                    expandedData = this.GetExpandedData(controlObj, expandedMembers, currentReport);
                    // The grid report keeps all measures and column fields but only the first row
                    // level. Deeper levels are fetched one at a time by drillDownGrid or through
                    // expanded-node data.
                    gridReport = currentReport.Clone() as RelationalReport;
                    gridReport.ColumnElements.Clear();
                    gridReport.RowElements.Clear();
                    gridReport.Calculations.Clear();
                    gridReport.ColumnElements.AddRange(currentReport.ColumnElements);
                    if (currentReport.RowElements.Any())
                    {
                        gridReport.RowElements.Add(currentReport.RowElements[0]);
                    }

                    gridReport.Calculations.AddRange(currentReport.Calculations);
                    // The data queries below receive only the report name, so the trimmed clone
                    // takes the original's place in the dashboard's report list.
                    this.DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.Remove(currentReport);
                    this.DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.Add(gridReport);
                    currentReport = gridReport;
                    // elements is rebuilt so the fetch, null handling and date formatting below
                    // cover only the fields the clone kept.
                    elements = currentReport.RowElements.Concat(currentReport.ColumnElements.Concat(currentReport.Calculations)).ToList();               
                    #endregion
                }
                else if (action == "sorting" || action == "valueSorting")
                {
                    #region A-to-Z Z-to-A Sorting and Value sorting
                    // Fields named in the "##"-separated list become Descending and all others
                    // Ascending. This is applied to the column fields and row fields of the full
                    // report before it is trimmed.
                    this.SortPivotItems(sortedHeaders, currentReport.Calculations);
                    this.SortPivotItems(sortedHeaders, currentReport.RowElements);
                    // The new direction is copied onto the client report item matched by mapping
                    // name plus either caption or display name. Measures get the raw
                    // valueSortDirection string instead of an enum name.
                    currentReport.Calculations.ForEach(i =>
                        pivotReport.PivotColumns.FirstOrDefault(j => (j.FieldHeader == i.Caption || pivotGridControl.DisplayNames.FirstOrDefault(k => k.UniqueColumnName == i.UniqueColumnName).DisplayName == j.FieldHeader) && j.FieldMappingName == i.UniqueColumnName).SortingOrder = Convert.ToString(i.SortDirection, CultureInfo.InvariantCulture));
                    currentReport.RowElements.ForEach(i =>
                         pivotReport.PivotRows.FirstOrDefault(j => (j.FieldHeader == i.Caption || pivotGridControl.DisplayNames.FirstOrDefault(k => k.UniqueColumnName == i.UniqueColumnName).DisplayName == j.FieldHeader) && j.FieldMappingName == i.UniqueColumnName).SortingOrder = Convert.ToString(i.SortDirection, CultureInfo.InvariantCulture));
                    currentReport.ColumnElements.ForEach(i =>
                        pivotReport.PivotCalculations.FirstOrDefault(j => (j.FieldHeader == i.Caption || pivotGridControl.DisplayNames.FirstOrDefault(k => k.UniqueColumnName == i.UniqueColumnName).DisplayName == j.FieldHeader) && j.FieldMappingName == i.UniqueColumnName).SortingOrder = valueSortDirection);
                    // Expanded data is gathered before the filters are stored, because
                    // GetExpandedData removes this report's PivotVirtualLoadingSettings entry on
                    // every pass of its loop.
                    expandedData = this.GetExpandedData(controlObj, this.ControlDrilldownSettings.ExpandedMembers, currentReport);
                    if (pivotReport.Filters.Any())
                    {
                        List<FilterColumn> filters = new List<FilterColumn>();
                        for (int i = 0; i < pivotReport.Filters.Count; i++)
                        {
                            // Each filter Expression is a "##"-joined value list with empty parts
                            // dropped: "East##West##" gives ["East", "West"].
                            string[] filterResult = pivotReport.Filters[i].Expression.Split(new[] { "##" }, StringSplitOptions.RemoveEmptyEntries);
                            SchemaInfo schemaInfo = elements.FirstOrDefault(item => item.UniqueColumnName == pivotReport.Filters[i].DimensionName);
                            // Client filters on fields that are not in the report are skipped
                            // rather than queried.
                            if (schemaInfo != null)
                            {
                                filters.Add(GetFilterItem(filterResult.ToList(), schemaInfo, false));
                            }
                        }

                        // The query for this report then reads these FilterColumns by report name.
                        this.DashboardDataProcessor.PivotVirtualLoadingSettings.Add(currentReport.ReportName, filters);
                    }

                    // Same trimming as initializeGrid: keep the untrimmed clone for expanded
                    // nodes, then query with only the first row level.
                    gridReport = currentReport.Clone() as RelationalReport;
                    expandedNodeReport = currentReport.Clone() as RelationalReport;
                    gridReport.ColumnElements.Clear();
                    gridReport.RowElements.Clear();
                    gridReport.Calculations.Clear();
                    gridReport.ColumnElements.AddRange(currentReport.ColumnElements);
                    if (currentReport.RowElements.Any())
                    {
                        gridReport.RowElements.Add(currentReport.RowElements[0]);
                    }

                    gridReport.Calculations.AddRange(currentReport.Calculations);
                    this.DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.Remove(currentReport);
                    this.DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.Add(gridReport);
                    currentReport = gridReport;
                    elements = currentReport.RowElements.Concat(currentReport.ColumnElements.Concat(currentReport.Calculations)).ToList();
                    #endregion
                }
                else if (action == "filtering")
                {
                    #region Filtering
                    // Applies the client's filter string to the report's Filters: it adds, updates
                    // or removes one FilterExpression.
                    OnFiltering(pivotReport, filterParams);
                    if (pivotReport.Filters.Any())
                    {
                        List<FilterColumn> filters = new List<FilterColumn>();
                        // Expanded data is computed only when some filter remains, and before the
                        // filters are stored, for the same removal reason as in sorting.
                        expandedData = this.GetExpandedData(controlObj, this.ControlDrilldownSettings.ExpandedMembers, currentReport);
                        for (int i = 0; i < pivotReport.Filters.Count; i++)
                        {
                            string[] filterResult = pivotReport.Filters[i].Expression.Split(new[] { "##" }, StringSplitOptions.RemoveEmptyEntries);
                            SchemaInfo schemaInfo = elements.FirstOrDefault(item => item.UniqueColumnName == pivotReport.Filters[i].DimensionName);
                            if (schemaInfo != null)
                            {
                                filters.Add(GetFilterItem(filterResult.ToList(), schemaInfo, false));
                            }
                        }

                        this.DashboardDataProcessor.PivotVirtualLoadingSettings.Add(currentReport.ReportName, filters);
                    }

                    gridReport = currentReport.Clone() as RelationalReport;
                    expandedNodeReport = currentReport.Clone() as RelationalReport;
                    gridReport.ColumnElements.Clear();
                    gridReport.RowElements.Clear();
                    gridReport.Calculations.Clear();
                    gridReport.ColumnElements.AddRange(currentReport.ColumnElements);
                    if (currentReport.RowElements.Any())
                    {
                        gridReport.RowElements.Add(currentReport.RowElements[0]);
                    }

                    gridReport.Calculations.AddRange(currentReport.Calculations);
                    this.DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.Remove(currentReport);
                    this.DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.Add(gridReport);
                    currentReport = gridReport;
                    elements = currentReport.RowElements.Concat(currentReport.ColumnElements.Concat(currentReport.Calculations)).ToList();
                    #endregion
                }
                else if (action == "fetchMembers")
                {
                    #region Fetch Members
                    // Fetching a field's members queries a report whose only row field is the one
                    // named by headerInfo, with all measures and column fields kept.
                    SchemaInfo rowSchema = elements.FirstOrDefault(i => i.UniqueColumnName == headerInfo);
                    RelationalReport fetchMemberReport = currentReport.Clone() as RelationalReport;
                    fetchMemberReport.ColumnElements.Clear();
                    fetchMemberReport.RowElements.Clear();
                    fetchMemberReport.Calculations.Clear();
                    fetchMemberReport.ColumnElements.AddRange(currentReport.ColumnElements);
                    fetchMemberReport.RowElements.Add(rowSchema);
                    fetchMemberReport.Calculations.AddRange(currentReport.Calculations);
                    this.DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.Remove(currentReport);
                    this.DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.Add(fetchMemberReport);
                    currentReport = fetchMemberReport;
                    elements = currentReport.RowElements.Concat(currentReport.ColumnElements.Concat(currentReport.Calculations)).ToList();
                    #endregion
                }
                else if (action == "drillDownGrid")
                {
                    #region Drill Down
                    // cellPosition is "row,column" and its first number is the row level of the
                    // clicked header: "1,7" gives drilledRowIndex 1.
                    drilledRowIndex = Convert.ToInt32(cellPosition.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries)[0], CultureInfo.InvariantCulture);
                    // memberInfo is the clicked header's path from the top level, joined by "|~|":
                    // "Asia|~|India" gives one equality filter on RowElements[0] and one on
                    // RowElements[1].
                    string[] cellMemberInfo = memberInfo.Split(new[] { "|~|" }, StringSplitOptions.RemoveEmptyEntries);
                    List<FilterColumn> filters = new List<FilterColumn>();
                    for (int i = 0; i < cellMemberInfo.Length; i++)
                    {
                        string filter = cellMemberInfo[i];
                        // The i-th path value filters the i-th row level, so the path may not have
                        // more parts than the report has row fields.
                        SchemaInfo col = currentReport.RowElements[i];
                        filters.Add(GetFilterItem(new List<string> { filter }, col, false));
                    }

                    if (pivotReport.Filters.Any())
                    {
                        for (int i = 0; i < pivotReport.Filters.Count; i++)
                        {
                            string[] filterResult = pivotReport.Filters[i].Expression.Split(new[] { "##" }, StringSplitOptions.RemoveEmptyEntries);
                            // Unlike sorting and filtering, a client filter here must match both
                            // caption and unique name.
                            SchemaInfo schemaInfo = elements.FirstOrDefault(item => item.Caption == pivotReport.Filters[i].DimensionHeader && item.UniqueColumnName == pivotReport.Filters[i].DimensionName);
                            if (schemaInfo != null)
                            {
                                filters.Add(GetFilterItem(filterResult.ToList(), schemaInfo, false));
                            }
                        }                       
                    }

                    // The path filters are stored even when the client report has no filters of
                    // its own.
                    this.DashboardDataProcessor.PivotVirtualLoadingSettings.Add(currentReport.ReportName, filters);
                    // The child level is the last one when it is the final row field: with 3 row
                    // fields and drilledRowIndex 1, 3 == 1 + 2 is true.
                    rowDrillExceed = currentReport.RowElements.Count == drilledRowIndex + 2;
                    // The returned rows are merged under an existing grid, so GenerateJSONData is
                    // told to strip header and total rows.
                    isRowExpandable = false;
                    RelationalReport drillDownReport = currentReport.Clone() as RelationalReport;
                    drillDownReport.ColumnElements.Clear();
                    drillDownReport.RowElements.Clear();
                    drillDownReport.Calculations.Clear();
                    drillDownReport.ColumnElements.AddRange(currentReport.ColumnElements);
                    // Only the level just below the clicked one is queried, so drilledRowIndex + 1
                    // must be a valid row index.
                    drillDownReport.RowElements.Add(currentReport.RowElements[drilledRowIndex + 1]);
                    drillDownReport.Calculations.AddRange(currentReport.Calculations);
                    this.DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.Remove(currentReport);
                    this.DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.Add(drillDownReport);
                    currentReport = drillDownReport;
                    elements = currentReport.RowElements.Concat(currentReport.ColumnElements.Concat(currentReport.Calculations)).ToList();
                    #endregion
                }

                // Fetches the filtered source table for the report named on the widget and applies
                // the default sort unless a field uses a custom sort.
                DataTable resultTable = this.GetProcessedPivotGridControlData(elements, dataEngine, controlObj);

                // Empty and null values in value fields are written as "(Blanks)" and "(Null)".
                // This lets them show as members and match the filter labels GetFilterItem
                // understands.
                resultTable = GetNullandEmptyCustomizedData(resultTable, elements);

                if (elements.Any(i => i.IsCustomDateApplied))
                {
                    resultTable = RelationalEngine.AdvancedCustomDateFormatValues(resultTable, elements);
                }

                // An empty source gives "Data" of "[]" and no "PivotReport" entry; GetData
                // substitutes an empty string for the latter.
                if (resultTable.Rows.Count > 0)
                {
                    ServerPivotingEngine pivotEngine = new ServerPivotingEngine
                    {
                        ItemsSource = resultTable,
                        ShowSingleCalculationHeader = false,
                        IsFromDesigner = false,
                        // The totals are summarised from the source's rows by the engine, as the pivot's rows are.
                        Totals = fields => this.SummarisedTable(dataEngine, controlObj.ReportName, fields.Concat(currentReport.ColumnElements).ToList()),
                    };

                    // The engine's rows and columns are the report's own SchemaInfo objects, so
                    // SortPivotItems on currentReport.RowElements below also changes the engine's
                    // rows before Populate.
                    pivotEngine.Measures.Clear();
                    pivotEngine.Rows.Clear();
                    pivotEngine.Rows.AddRange(currentReport.RowElements);
                    pivotEngine.Columns.Clear();
                    pivotEngine.Columns.AddRange(currentReport.Calculations);

                    // Measures are cloned so a caption change never reaches the report. A display
                    // name equal to the default form, e.g. "Sum of Sales" for SummaryType Sum and
                    // caption Sales, is replaced by the aggregation text plus the caption; any
                    // other display name is used as the caption.
                    currentReport.ColumnElements.ForEach(schema =>
                    {
                        SchemaInfo clonedSchema = schema.Clone() as SchemaInfo;
                        if (pivotGridControl.DisplayNames != null)
                        {
                            var displayName = pivotGridControl.DisplayNames.FirstOrDefault(i => i.UniqueColumnName == schema.UniqueColumnName);
                            if (displayName != null)
                            {
                                if (clonedSchema.SummaryType + " of " + clonedSchema.Caption == displayName.DisplayName)
                                {
                                    clonedSchema.Caption = DashboardDataProcessor.GetAggregationText(schema, dataEngine.ConnectionType) + clonedSchema.Caption;
                                }
                                else
                                {
                                    clonedSchema.Caption = displayName.DisplayName;
                                }
                            }
                        }

                        pivotEngine.Measures.Add(clonedSchema);
                    });

                    // A single measure header row is shown when measure sorting is on, or when the
                    // report has exactly one measure and no row or column fields.
                    if (pivotGridControl.EnableMeasureSorting || (currentReport.ColumnElements.Count == 1 && currentReport.RowElements.Count == 0 && currentReport.Calculations.Count == 0))
                    {
                        pivotEngine.ShowSingleCalculationHeader = true;
                    }

                    // Counts are taken before Populate and sent in the serialised report.
                    pivotRowCount = pivotEngine.Rows.Count;
                    pivotColCount = pivotEngine.Columns.Count;
                    if (action == "initializeGrid")
                    {
                        pivotEngine.Populate();
                        // The first load keeps all header rows (isRowExpandable is still true) and
                        // reads cells directly, with no value-sort offset.
                        result.Add("Data", this.GenerateJSONData(pivotEngine, isRowExpandable, rowDrillExceed, pivotEngine.Columns.Count, pivotEngine.Measures.Count, false, columnHeaderCount));                      
                        // Expanded-node JSON is keyed by node path and built from the untrimmed
                        // report, so the client can restore nodes that were open.
                        result.Add("ExpandedData", this.GenerateExpandedNodeJSON(pivotGridControl.DisplayNames, this.DashboardDataProcessor.IsUpdateDashboard ? this.ControlDrilldownSettings.ExpandedMembers : pivotGridControl.ExpandedNodeValues, expandedData, currentReport, expandedNodeReport, columnHeaderCount, valueSortHeaderInfo, valueSortIndex, valueSortDirection));
                    }
                    else if (action == "drillDownGrid")
                    {
                        // Collects the row fields that the client report marks Descending, joined
                        // as "Country##City##". Reapplying them puts the child level in the same
                        // order as the parent grid.
                        IEnumerable<SchemaInfo> sorted = pivotEngine.Rows.Where(i => pivotReport.PivotRows.Any(j => j.FieldHeader == i.Caption && j.FieldMappingName == i.UniqueColumnName && j.SortingOrder == "Descending"));
                        string preSortHeaders = string.Empty;
                        bool isValueSorted = false;
                        foreach (SchemaInfo schemaInfo in sorted)
                        {
                            preSortHeaders = preSortHeaders + schemaInfo.Caption + "##";
                        }

                        this.SortPivotItems(preSortHeaders, currentReport.RowElements);
                        pivotEngine.Populate();
                        // A value sort on the parent grid is repeated on the child rows so they
                        // line up with it.
                        if (!string.IsNullOrEmpty(valueSortHeaderInfo))
                        {
                            #region Value Sort the Pivot
                            isValueSorted = true;
                            // Column field count plus one is used as the header offset, both when
                            // sorting and when GenerateJSONData reads cells.
                            columnHeaderCount = pivotEngine.Columns.Count + 1;
                            string valueSortedIndex = valueSortIndex;
                            // With several column fields, the header text is cut at its first
                            // "Total" and the word put back: "2019 Total|x" becomes "2019 Total".
                            // A single-character string is then turned into a space, and the cell
                            // in the engine's first row whose formatted text equals the result
                            // gives the sort index.
                            if (currentReport.Calculations.Count > 1)
                            {
                                var valueColumn = valueSortHeaderInfo.Split(new[] { "Total" }, StringSplitOptions.RemoveEmptyEntries)[0] + "Total";
                                valueColumn = valueColumn.Replace(new string('\x83', 1), " ");
                                PivotCellInfo cell = pivotEngine.PivotValues[0].FirstOrDefault(i => i.FormattedText == valueColumn);
                                int indexOf = pivotEngine.PivotValues[0].IndexOf(cell);
                                valueSortedIndex = indexOf.ToString();
                            }

                            this.ApplyValueSorting(valueSortedIndex, valueSortDirection, columnHeaderCount, pivotEngine);
                            #endregion
                        }

                       result.Add("JsonRecords", this.GenerateJSONData(pivotEngine, isRowExpandable, rowDrillExceed, pivotEngine.Columns.Count, pivotEngine.Measures.Count, isValueSorted, columnHeaderCount));
                    }
                    else if (action == "sorting" || action == "filtering" || action == "valueSorting")
                    {
                        // The conditional binds looser than ||, so a field qualifies when its
                        // caption matches a client item or it has any display name, and only then
                        // is that item's mapping name compared and its order checked for
                        // "Descending".
                        IEnumerable<SchemaInfo> sorted = pivotEngine.Rows.Concat(pivotEngine.Columns).Where(i => pivotReport.PivotRows.Concat(pivotReport.PivotColumns).Any(j => j.FieldHeader == i.Caption || pivotGridControl.DisplayNames.Find(k => k.UniqueColumnName == i.UniqueColumnName) != null ? (j.FieldMappingName == i.UniqueColumnName ? j.SortingOrder == "Descending" : false) : false));
                        string preSortHeaders = string.Empty;
                        foreach (SchemaInfo schemaInfo in sorted)
                        {
                            preSortHeaders = preSortHeaders + schemaInfo.Caption + "##";
                        }

                        // Only the sorting action reapplies these directions. Filtering and value
                        // sorting keep the directions set on the report.
                        if (action == "sorting")
                        {
                            this.SortPivotItems(preSortHeaders, currentReport.RowElements);
                            this.SortPivotItems(preSortHeaders, currentReport.Calculations);
                        }

                        pivotEngine.Populate();
                        if (action == "valueSorting")
                        {
                            // The value sort here uses an offset of 0, since columnHeaderCount was
                            // not changed for this action.
                            this.ApplyValueSorting(valueSortIndex, valueSortDirection, columnHeaderCount, pivotEngine);
                        }

                        // isMeasureSort is true with offset 0, so cells are read through the
                        // sorted engine's indexer instead of the raw value collection.
                        result.Add("JsonRecords", this.GenerateJSONData(pivotEngine, isRowExpandable, rowDrillExceed, pivotEngine.Columns.Count, pivotEngine.Measures.Count, true, 0));
                        // Expanded nodes are rebuilt only when the widget persists its state;
                        // otherwise null is sent.
                        result.Add("ExpandedData", pivotGridControl.EnableStatePersistence ? this.GenerateExpandedNodeJSON(pivotGridControl.DisplayNames, this.ControlDrilldownSettings.ExpandedMembers, expandedData, currentReport, expandedNodeReport, columnHeaderCount, valueSortHeaderInfo, valueSortIndex, valueSortDirection) : null);
                    }
                    else if (action == "fetchMembers")
                    {
                        FilterItemsCollection filterItems = this.OnFetchMembers(sortedHeaders, headerInfo, resultTable, pivotEngine, pivotReport);
                        // Each member becomes a tree node. Its key has spaces turned into
                        // underscores and the list index appended: "New York" at index 3 becomes
                        // "New_York_3".
                        result.Add("EditorTreeInfo", this.DashboardDataProcessor.Serializer.Serialize(filterItems.Select(m => m).Select((m, index) => new
                        {
                            Key = m.Key.Replace(" ", "_") + "_" + index,
                            Content = m.Key,
                            IsChecked = m.IsSelected,
                        }).ToList()));
                    }

                    if (action != "fetchMembers")
                    {
                        // The layout is sent for every action but fetchMembers; GetData later
                        // moves it into DynamicData on the first load.
                        result.Add("PivotReport", this.GetSerializedPivotReport(pivotReport, pivotEngine.ItemProperties, action, pivotRowCount, pivotColCount, controlObj.DashboardLinks));
                    }
                }
                else
                {
                    result.Add("Data", "[]");
                }
            }

            return result;
        }

        private Dictionary<string, object> GenerateExpandedNodeJSON(List<ColumnDisplayName> pivotGridColumnNames, List<ExpandedNodeInfo> expandedMembers, Dictionary<string, object> expandedData, RelationalReport currentReport, RelationalReport expandedNodeReport, int columnHeaderCount, string valueSortHeader, string valueSortIndex, string valueSortDirection)
        {
            // Returns null when nothing is expanded or GetExpandedData gathered no tables;
            // otherwise the result maps each expanded path to its child rows' JSON.
            if (expandedData != null && expandedMembers != null && expandedData.Count > 0)
            {
                Dictionary<string, object> expandedNodeJSONData = new Dictionary<string, object>();
                List<string> expandedColumns = new List<string>();
                bool isValueSorted = false;
                // Depth counts the expanded members found in the full report's row fields, so they
                // must arrive top level first. With rows [Region, Country, City] and members
                // Region then Country, the first pivots Country at depth 1 and the second pivots
                // City at depth 2.
                int actualDepth = 0;
                for (int i = 0; i < expandedMembers.Count; i++)
                {
                    if (expandedNodeReport.RowElements.Any(column => column.UniqueColumnName == expandedMembers[i].Column))
                    {
                        actualDepth++;
                        // expandedColumns accumulates the path columns down to this level. They
                        // are used both to filter the prefetched table and to drop those columns
                        // from it.
                        expandedColumns.Add(expandedMembers[i].Column);
                        for (int j = 0; j < expandedMembers[i].Values.Count(); j++)
                        {
                            ServerPivotingEngine PivotEngine = new ServerPivotingEngine
                            {
                                ItemsSource = this.GetExpandedNodeTable(expandedData[expandedMembers[i].Column] as DataTable, expandedMembers[i].Values[j], expandedColumns),
                                ShowSingleCalculationHeader = (this.DashboardItem as PivotGridItem).EnableMeasureSorting,
                                IsFromDesigner = false,
                                Totals = this.ExpandedNodeTotals(expandedNodeReport, currentReport, expandedMembers[i].Values[j], expandedColumns)
                            };

                            PivotEngine.Measures.Clear();
                            PivotEngine.Rows.Clear();
                            // Only the level under the node is pivoted: row field index
                            // actualDepth of the full report.
                            PivotEngine.Rows.AddRange(expandedNodeReport.RowElements.GetRange(actualDepth, 1));
                            PivotEngine.Columns.Clear();
                            PivotEngine.Columns.AddRange(currentReport.Calculations);
                            // Same caption rule as the main grid, so node measures carry the same
                            // headers as the parent grid.
                            currentReport.ColumnElements.ForEach(schema =>
                            {
                                SchemaInfo clonedSchema = schema.Clone() as SchemaInfo;
                                if (pivotGridColumnNames != null)
                                {
                                    var displayName = pivotGridColumnNames.FirstOrDefault(name => name.UniqueColumnName == schema.UniqueColumnName);
                                    if (displayName != null)
                                    {
                                        if (clonedSchema.SummaryType + " of " + clonedSchema.Caption == displayName.DisplayName)
                                        {
                                            clonedSchema.Caption = DashboardDataProcessor.GetAggregationText(schema, this.DashboardDataProcessor.DataEngine.ConnectionType) + clonedSchema.Caption;
                                        }
                                        else
                                        {
                                            clonedSchema.Caption = displayName.DisplayName;
                                        }
                                    }
                                }

                                PivotEngine.Measures.Add(clonedSchema);
                            });

                            PivotEngine.Populate();
                            // Value sorting is repeated per node with the same header-text lookup
                            // and offset as the drill-down branch.
                            if (!string.IsNullOrEmpty(valueSortHeader))
                            {
                                #region Apply Value Sorting
                                isValueSorted = true;
                                columnHeaderCount = PivotEngine.Columns.Count + 1;
                                string valueSortedIndex = valueSortIndex;
                                if (currentReport.Calculations.Count > 1)
                                {
                                    var valueColumn = valueSortHeader.Split(new[] { "Total" }, StringSplitOptions.RemoveEmptyEntries)[0] + "Total";
                                    valueColumn = valueColumn.Replace(new string('\x83', 1), " ");
                                    PivotCellInfo cell = PivotEngine.PivotValues[0].FirstOrDefault(value => value.FormattedText == valueColumn);
                                    int indexOf = PivotEngine.PivotValues[0].IndexOf(cell);
                                    valueSortedIndex = indexOf.ToString();
                                }

                                this.ApplyValueSorting(valueSortedIndex, valueSortDirection, columnHeaderCount, PivotEngine);
                                #endregion
                            }

                            // isFirstLevel false strips header and total rows. The node is
                            // last-level when depth equals the last row index, e.g. depth 2 of 3
                            // row fields.
                            expandedNodeJSONData.Add(expandedMembers[i].Values[j], this.GenerateJSONData(PivotEngine, false, actualDepth == expandedNodeReport.RowElements.Count - 1, PivotEngine.Columns.Count, PivotEngine.Measures.Count, isValueSorted, columnHeaderCount));
                        }
                    }
                }

                return expandedNodeJSONData;
            }

            return null;
        }

        /// <summary>
        /// The totals of an expanded node's child level: the source's rows under the node's path summarised by the engine by
        /// the path and the given fields, as the main level's totals are.
        /// </summary>
        private Func<List<SchemaInfo>, DataTable> ExpandedNodeTotals(RelationalReport expandedNodeReport, RelationalReport currentReport, string path, List<string> expandedColumns)
        {
            // Returns a delegate the engine calls with the fields to total by; nothing is queried
            // until then.
            return fields =>
            {
                // Empty parts are kept so each value stays at the same position as its column in
                // expandedColumns.
                string[] values = path.Split(new[] { "|~|" }, StringSplitOptions.None);
                // Path columns are resolved against the full report, because the trimmed grid
                // report lacks the deeper levels.
                List<SchemaInfo> pathFields = expandedColumns.Select(column => expandedNodeReport.RowElements.Find(row => row.UniqueColumnName == column)).ToList();
                List<FilterColumn> filters;
                // Any filter list already stored for the report is kept aside so the node's own
                // filters can be added for this query only.
                this.DashboardDataProcessor.PivotVirtualLoadingSettings.TryGetValue(currentReport.ReportName, out filters);
                // Adds one equality filter per path value to the existing filters, using the
                // indexer so an existing entry is replaced rather than duplicated.
                this.DashboardDataProcessor.PivotVirtualLoadingSettings[currentReport.ReportName] = (filters ?? new List<FilterColumn>()).Concat(pathFields.Select((field, k) => GetFilterItem(new List<string> { values[k] }, field, false))).ToList();
                try
                {
                    // Totals are grouped by path, requested fields and measures, then restricted
                    // to the path. The path columns are dropped so the table matches the node's
                    // child rows.
                    return this.GetExpandedNodeTable(this.SummarisedTable(this.DashboardDataProcessor.DataEngine, currentReport.ReportName, pathFields.Concat(fields).Concat(currentReport.ColumnElements).ToList()), path, expandedColumns);
                }
                finally
                {
                    // Runs even if the query throws: the entry is removed and the earlier list put
                    // back only if there was one, leaving the dictionary as it was before.
                    this.DashboardDataProcessor.PivotVirtualLoadingSettings.Remove(currentReport.ReportName);
                    if (filters != null)
                    {
                        this.DashboardDataProcessor.PivotVirtualLoadingSettings.Add(currentReport.ReportName, filters);
                    }
                }
            };
        }

        /// <summary>
        /// The source's rows summarised by the engine by the given fields under the pivot's filters, their empty values and
        /// custom dates written as the pivot's rows are.
        /// </summary>
        private DataTable SummarisedTable(RelationalEngine dataEngine, string reportName, List<SchemaInfo> fields)
        {
            // The order matters: filter and group first, then write null and empty labels, then
            // format custom dates. The totals then carry the same member texts as the pivot's own
            // rows.
            return RelationalEngine.AdvancedCustomDateFormatValues(GetNullandEmptyCustomizedData(this.DashboardDataProcessor.ApplyFilter(dataEngine, reportName, false, true, false, fields, false).Table, fields), fields);
        }

        private Dictionary<string, object> GetExpandedData(DashboardItem controlObj, List<ExpandedNodeInfo> expandedMembers, RelationalReport currentReport)
        {
            Dictionary<string, object> expandedData = new Dictionary<string, object>();
            // Nodes are gathered only when there are expanded members and more than one row level;
            // otherwise an empty dictionary is returned.
            if (expandedMembers != null && expandedMembers.Count > 0 && currentReport.RowElements.Count > 1)
            {
                List<FilterColumn> filters = new List<FilterColumn>();
                // The row and column fields are the base fields; each expanded column is appended
                // again as its level is reached.
                List<SchemaInfo> elements = currentReport.RowElements.Concat(currentReport.Calculations).ToList();
                List<string> filterNodes = null;
                for (int i = 0; i < expandedMembers.Count; i++)
                {
                    if (currentReport.RowElements.Any(k => k.UniqueColumnName == expandedMembers[i].Column))
                    {
                        elements.Add(currentReport.RowElements.Find(column => column.UniqueColumnName == expandedMembers[i].Column));
                        // Only the last path segment is kept: "Asia|~|India" becomes "India". It
                        // filters this level's column, while the filters added for earlier levels
                        // already narrow the parents.
                        filterNodes = new List<string>(expandedMembers[i].Values);
                        for (int j = 0; j < filterNodes.Count; j++)
                        {
                            filterNodes[j] = filterNodes[j].Split(new[] { "|~|" }, StringSplitOptions.None).Last();
                        }

                        // filters is not reset between members, so each deeper fetch is also
                        // limited by every shallower expanded level.
                        filters.Add(GetFilterItem(filterNodes, currentReport.RowElements.Find(k => k.UniqueColumnName == expandedMembers[i].Column), false));
                        // Stores the cumulative filters under the report name for the fetch below,
                        // replacing any entry already there.
                        if (this.DashboardDataProcessor.PivotVirtualLoadingSettings.ContainsKey(currentReport.ReportName))
                        {
                            this.DashboardDataProcessor.PivotVirtualLoadingSettings[currentReport.ReportName] = filters;
                        }
                        else
                        {
                            this.DashboardDataProcessor.PivotVirtualLoadingSettings.Add(currentReport.ReportName, filters);
                        }

                        // Fetches source rows under those filters; the elements list affects only
                        // sorting and the null and date handling below.
                        DataTable resultTable = this.GetProcessedPivotGridControlData(elements, this.DashboardDataProcessor.DataEngine, controlObj);

                        resultTable = GetNullandEmptyCustomizedData(resultTable, elements);
                        if (elements.Any(j => j.IsCustomDateApplied))
                        {
                            resultTable = RelationalEngine.AdvancedCustomDateFormatValues(resultTable, elements);
                        }

                        if (resultTable != null)
                        {
                            // Each table is keyed by its column's unique name, which
                            // GenerateExpandedNodeJSON uses to look it up.
                            expandedData.Add(expandedMembers[i].Column, resultTable);                        
                        }
                    }

                    // The entry is removed on every pass, matched or not, so no expanded-node
                    // filters are left for later queries.
                    this.DashboardDataProcessor.PivotVirtualLoadingSettings.Remove(currentReport.ReportName);
                }
            }

            return expandedData;
        }

        private void ApplyValueSorting(string sortedIndex, string sortDirection, int rowDrillIndex, ServerPivotingEngine pivotEngine)
        {
            if (!string.IsNullOrEmpty(sortedIndex))
            {
                // The index must fit in Int16. Direction is Descending only for the exact
                // lowercase "descending"; any other text sorts ascending.
                int index = Convert.ToInt16(sortedIndex);
                pivotEngine.SortByCalculation(index, false, sortDirection == "descending" ? SortDirection.Descending : SortDirection.Ascending, rowDrillIndex);
            }
        }

        private DataTable GetExpandedNodeTable(DataTable table, string expandedNodeValues, List<string> expandedColumns)
        {
            // Path values are split with empty parts kept, so the k-th value pairs with the k-th
            // expanded column.
            string[] values = expandedNodeValues.Split(new[] { "|~|" }, StringSplitOptions.None);
            DataView view = new DataView(table);
            int count = 0;
            string rowFilter = string.Empty;
            foreach (string item in expandedColumns)
            {
                // Builds a DataView filter clause such as [Region] = 'Asia'. Backslash and ']' in
                // the column name are escaped with a backslash, and single quotes in the value are
                // doubled: O'Brien becomes 'O''Brien'.
                string condition = "[" + item.Replace("\\", "\\\\").Replace("]", "\\]") + "] = '" + values[count].Replace("'", "''") + "'";
                if (!string.IsNullOrEmpty(rowFilter))
                {
                    rowFilter = rowFilter + " AND " + condition;
                }
                else
                {
                    rowFilter = condition;
                }

                count++;
            }
            
            // Clauses are joined with AND, e.g. [Region] = 'Asia' AND [Country] = 'India', so only
            // rows under the whole path remain.
            view.RowFilter = rowFilter;
            DataTable outputTable = view.ToTable();
            foreach (string column in expandedColumns)
            {
                // The path columns are removed from the copied table, leaving only the child level
                // and measures for the engine.
                outputTable.Columns.Remove(column);
            }

            return outputTable;
        }

        private void SortPivotItems(string sortedHeaders, List<SchemaInfo> items)
        {
            // Headers are split on "##" with empty parts kept: "City##" gives ["City", ""]. A null
            // or empty list sets every item Ascending.
            string[] sortHeaders = !string.IsNullOrEmpty(sortedHeaders) ? sortedHeaders.Split(new[] { "##" }, StringSplitOptions.None) : null;
            for (int i = 0; i < items.Count; i++)
            {
                // Display names come from the widget's DashboardItem, which must be a
                // PivotGridItem with a non-null DisplayNames list.
                ColumnDisplayName getItem = (this.DashboardItem as PivotGridItem).DisplayNames.FirstOrDefault(j => j.UniqueColumnName == items[i].UniqueColumnName);
                if (sortHeaders != null)
                {
                    // An item becomes Descending when its caption or its display name appears
                    // exactly in the list; otherwise it is Ascending.
                    if (sortHeaders.Contains(items[i].Caption) || (getItem != null && sortHeaders.Contains(getItem.DisplayName)))
                    {
                        items[i].SortDirection = SortDirection.Descending;
                    }
                    else
                    {
                        items[i].SortDirection = SortDirection.Ascending;
                    }
                }
                else
                {
                    items[i].SortDirection = SortDirection.Ascending;
                }
            }
        }

        private static void SortPivotValues(string sortHeader, List<SchemaInfo> items, string sortDirection)
        {
            for (int i = 0; i < items.Count; i++)
            {
                // Matching here is substring-based on the whole header text, and items that do not
                // match keep their direction.
                if (!string.IsNullOrEmpty(sortHeader) && sortHeader.Contains(items[i].Caption))
                {
                    items[i].SortDirection = (sortDirection == "descending") ? SortDirection.Descending : SortDirection.Ascending;
                }
            }
        }

        private FilterItemsCollection OnFetchMembers(string sortedHeaders, string headerInfo, DataTable resultTable, ServerPivotingEngine pivotEngine, PivotReport pivotReport)
        {
            FilterItemsCollection filterResults = new FilterItemsCollection();
            // Directions are applied to the engine's rows and columns before the member list is
            // built, so date comparers read the right SortDirection.
            this.SortPivotItems(sortedHeaders, pivotEngine.Columns);
            this.SortPivotItems(sortedHeaders, pivotEngine.Rows);
            // The item may come from rows, columns, calculations or filters. Only a PivotItem
            // produces members; any other result returns an empty collection.
            object tempTag = GetSchemaPivotItem(pivotReport, headerInfo);
            if (tempTag is PivotItem)
            {
                SchemaInfo schemaInfo = pivotEngine.Rows.Concat(pivotEngine.Columns).FirstOrDefault(i => i.UniqueColumnName == (tempTag as PivotItem).FieldMappingName);
                PropertyDescriptor propertyDescriptor = pivotEngine.ItemProperties != null ? pivotEngine.ItemProperties[(tempTag as PivotItem).FieldMappingName] : null;
                string format = (tempTag as PivotItem).Format == null || (tempTag as PivotItem).Format.Length == 0 ? null : (tempTag as PivotItem).Format;
                // Unique members of the field are collected from the query table.
                filterResults = GetFilterItem(propertyDescriptor, resultTable, schemaInfo.IsCustomSortApplied);
                if (format != null && (tempTag as PivotItem).FieldHeader != null && (tempTag as PivotItem).FieldHeader.Length > 0)
                {
                    // The collection is renamed to the field header only when the item has both a
                    // format and a header.
                    filterResults.SetName((tempTag as PivotItem).FieldHeader);
                }

                // Non-date fields are reordered only when the item is sorted Descending. Date
                // types are always reordered with a comparer chosen from the field's date format.
                if (schemaInfo.DataType != "DateTime" && schemaInfo.DataType != "date" && schemaInfo.DataType != "Date" && schemaInfo.DataType != "datetime2" && schemaInfo.DataType != "datetime" && schemaInfo.DataType != "datetimeoffset" && schemaInfo.DataType != "DBDate")
                {
                    if ((tempTag as PivotItem).SortingOrder == "Descending")
                    {
                        // The first member is held out of the sort and put back at the front.
                        FilterItemElement element = filterResults[0];
                        filterResults.RemoveAt(0);
                        filterResults.Sort(new PivotFilterElementComparer(new ReverseOrderComparer()));
                        filterResults.Insert(0, element);
                    }
                }
                else
                {
                    FilterItemElement element = filterResults[0];
                    filterResults.RemoveAt(0);
                    filterResults.Sort(new PivotFilterElementComparer(GetDateTimeComparer(schemaInfo)));
                    filterResults.Insert(0, element);
                }

                // When the report already filters this field, every member not in the filter's
                // value list is unchecked; "(All)" is never unchecked.
                if (propertyDescriptor != null && !string.IsNullOrEmpty(propertyDescriptor.Name) && GetFilterStatus(pivotReport, propertyDescriptor.Name))
                {
                    FilterExpression filter = new FilterExpression();
                    // The loop does not stop at a match, so the last matching filter wins.
                    foreach (FilterExpression temp in pivotReport.Filters)
                    {
                        if (temp.Name == propertyDescriptor.Name || temp.DimensionName == propertyDescriptor.Name || temp.DimensionHeader == propertyDescriptor.Name)
                        {
                            filter = temp;
                        }
                    }

                    string[] filterValues = filter.Expression.Split(new[] { "##" }, StringSplitOptions.RemoveEmptyEntries);

                    foreach (FilterItemElement element in filterResults)
                    {
                        // Apostrophes are removed from the member before the comparison: member
                        // "O'Hare" is checked against "OHare".
                        var key = element.Key.Contains("'") ? element.Key.Replace("'", string.Empty) : element.Key;
                        if (element.Key != "(All)" && !filterValues.Contains(key))
                        {
                            element.IsSelected = false;
                        }
                    }
                }
            }

            return filterResults;
        }

        private static object GetSchemaPivotItem(PivotReport pivotReport, string fieldName)
        {
            // Lookup order is column fields, row fields, measures, then filters. The return type
            // is object because a filter gives a FilterExpression and not a PivotItem.
            if (pivotReport.PivotColumns.Where(p => p.FieldMappingName == fieldName).FirstOrDefault() != null)
            {
                return pivotReport.PivotColumns.Where(p => p.FieldMappingName == fieldName).FirstOrDefault();
            }
            else if (pivotReport.PivotRows.Where(p => p.FieldMappingName == fieldName).FirstOrDefault() != null)
            {
                return pivotReport.PivotRows.Where(p => p.FieldMappingName == fieldName).FirstOrDefault();
            }
            else if (pivotReport.PivotCalculations.Where(p => p.FieldMappingName == fieldName).FirstOrDefault() != null)
            {
                return pivotReport.PivotCalculations.Where(p => p.FieldMappingName == fieldName).FirstOrDefault();
            }
            else if (pivotReport.Filters.Where(p => p.Name == fieldName || p.DimensionName == fieldName).FirstOrDefault() != null)
            {
                return pivotReport.Filters.Where(p => p.Name == fieldName || p.DimensionName == fieldName).FirstOrDefault();
            }

            return null;
        }

        /// <summary>
        /// Walks the table's default view and reads the field through the property descriptor,
        /// which must be non-null whenever the table has rows.
        /// </summary>
        private static FilterItemsCollection GetFilterItem(PropertyDescriptor propertyDescriptor, DataTable resultantTable, bool isCustomSort)
        {
            FilterItemsCollection filterResults = new FilterItemsCollection();
            DataView view = resultantTable.DefaultView;
            string key = string.Empty;
            foreach (object item in view)
            {
                filterResults.FilterProperty = propertyDescriptor;
                // A null or DBNull value becomes "(Null)" and an empty text "(Blanks)". Any other
                // value is converted with the invariant culture, so members match the labels
                // GetNullandEmptyCustomizedData writes.
                if (propertyDescriptor.GetValue(item) != null && !(propertyDescriptor.GetValue(item) is DBNull))
                {
                    if (!string.IsNullOrEmpty(Convert.ToString(propertyDescriptor.GetValue(item), CultureInfo.InvariantCulture)))
                    {
                        key = Convert.ToString(propertyDescriptor.GetValue(item), CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        key = "(Blanks)";
                    }
                }
                else
                {
                    key = "(Null)";
                }

                // AddIfUnique keeps one entry per key and receives the custom sort flag.
                filterResults.AddIfUnique(new FilterItemElement() { Key = key }, isCustomSort);
            }

            if (filterResults != null)
            {
                // Reverses the collection unless its first key is "(All)".
                if (filterResults.Count > 0 && filterResults[0].Key != "(All)")
                {
                    filterResults.Reverse();
                }
            }

            return filterResults;
        }

        private static IComparer GetDateTimeComparer(SchemaInfo schemaInfo)
        {
            IComparer comparer = null;
            // Picks a comparer for the field's date format, carrying its sort direction. Both
            // day-month-year and month-day-year reuse the reverse order comparer, and formats not
            // listed leave the comparer null.
            switch (schemaInfo.DateTimeFormat)
            {
                case Dashboard.Base.Data.DateTimeFormat.Date:
                case Dashboard.Base.Data.DateTimeFormat.Timestamp:
                    comparer = new DateTimeComparer(schemaInfo.SortDirection);
                    break;
                case Dashboard.Base.Data.DateTimeFormat.DateMonthYear:
                    comparer = new SortDirectionComparer(new ReverseOrderComparer(), schemaInfo.SortDirection);
                    break;
                case Dashboard.Base.Data.DateTimeFormat.MonthDayYear:
                    comparer = new SortDirectionComparer(new ReverseOrderComparer(), schemaInfo.SortDirection);
                    break;
                case Dashboard.Base.Data.DateTimeFormat.Month:
                    comparer = new MonthComparer(schemaInfo.SortDirection);
                    break;
                case Dashboard.Base.Data.DateTimeFormat.Weekday:
                    comparer = new DayComparer(schemaInfo.SortDirection);
                    break;
                case Dashboard.Base.Data.DateTimeFormat.MonthYear:
                    comparer = new MonthYearComparer(schemaInfo.SortDirection);
                    break;
                case Dashboard.Base.Data.DateTimeFormat.QuarterYear:
                    comparer = new QuarterYearComparer(schemaInfo.SortDirection);
                    break;
                case Dashboard.Base.Data.DateTimeFormat.MonthDayYearhyphenWith24Hrs:
                    comparer = new MonthDayYearComparer(schemaInfo.SortDirection);
                    break;
                case Dashboard.Base.Data.DateTimeFormat.DayMonthYear:
                    comparer = new DayMonthYearComparer(schemaInfo.SortDirection);
                    break;
                case Dashboard.Base.Data.DateTimeFormat.DateHour:
                    comparer = new DateHourComparer(schemaInfo.SortDirection);
                    break;
                case Dashboard.Base.Data.DateTimeFormat.DayOfWeek:
                    comparer = new DayOfWeekComparer(schemaInfo.SortDirection);
                    break;
                case Dashboard.Base.Data.DateTimeFormat.Day:
                    comparer = new DayComparer(schemaInfo.SortDirection);
                    break;
                case Dashboard.Base.Data.DateTimeFormat.WeekYear:
                    comparer = new WeekYearComparer(schemaInfo.SortDirection);
                    break;
            }

            return comparer;
        }

        private static bool GetFilterStatus(PivotReport pivotReport, string fieldproperty)
        {
            // True when any filter names the field by Name, DimensionHeader or DimensionName.
            if (pivotReport.Filters.Select(m => m).Where(m => m.Name == fieldproperty || m.DimensionHeader == fieldproperty || m.DimensionName == fieldproperty).LastOrDefault() == null)
            {
                return false;
            }

            return true;
        }

        private static object GetSerializeItem(List<PivotItem> list, DashboardLink linkDetails)
        {
            // linkDetails is read for every item, so the widget must have a DashboardLinks object.
            // An item is linked only if its unique name and caption match an entry with a
            // non-empty URL, and that URL is then sent.
            return list.Select(m => m).Select(m => new
            {
                ActualHeader = m.FieldHeader,
                MappingName = m.FieldMappingName,
                Header = m.FieldHeader,
                SortOrder = m.SortingOrder,
                IsValueLinked = linkDetails.ColumnUrlDetailsList.Any(n => n.UniqueColumnName == m.FieldMappingName && n.CaptionName == m.FieldHeader && !string.IsNullOrEmpty(n.UrlLink)),
                UrlLink = linkDetails.ColumnUrlDetailsList.Any(n => n.UniqueColumnName == m.FieldMappingName && n.CaptionName == m.FieldHeader && !string.IsNullOrEmpty(n.UrlLink)) ? linkDetails.ColumnUrlDetailsList.FirstOrDefault(n => n.UniqueColumnName == m.FieldMappingName && n.CaptionName == m.FieldHeader && !string.IsNullOrEmpty(n.UrlLink)).UrlLink : null,
            });
        }

        private static string GetPivotTableFieldHeader(PivotReport pivotReport, string fieldName)
        {
            // Header lookup order is column fields, row fields, measures. A field in none of them
            // keeps its mapping name as header.
            if (pivotReport.PivotColumns.Where(p => p.FieldMappingName == fieldName).FirstOrDefault() != null)
            {
                return pivotReport.PivotColumns.Where(p => p.FieldMappingName == fieldName).FirstOrDefault().FieldHeader;
            }
            else if (pivotReport.PivotRows.Where(p => p.FieldMappingName == fieldName).FirstOrDefault() != null)
            {
                return pivotReport.PivotRows.Where(p => p.FieldMappingName == fieldName).FirstOrDefault().FieldHeader;
            }
            else if (pivotReport.PivotCalculations.Where(p => p.FieldMappingName == fieldName).FirstOrDefault() != null)
            {
                return pivotReport.PivotCalculations.Where(p => p.FieldMappingName == fieldName).FirstOrDefault().FieldHeader;
            }
            else
            {
                return fieldName;
            }
        }

        private static string GetPivotTableFormat(string fieldName, Type fieldType, PivotReport report)
        {
            // Format lookup checks measures first, then rows, then columns. A field outside the
            // report gets "#.##" for int, float, double and decimal, and null otherwise.
            if (report.PivotCalculations.Where(p => p.FieldMappingName == fieldName).FirstOrDefault() != null)
            {
                return report.PivotCalculations.Where(p => p.FieldMappingName == fieldName).FirstOrDefault().Format;
            }
            else if (report.PivotRows.Where(p => p.FieldMappingName == fieldName).FirstOrDefault() != null)
            {
                return report.PivotRows.Where(p => p.FieldMappingName == fieldName).FirstOrDefault().Format;
            }
            else if (report.PivotColumns.Where(p => p.FieldMappingName == fieldName).FirstOrDefault() != null)
            {
                return report.PivotColumns.Where(p => p.FieldMappingName == fieldName).FirstOrDefault().Format;
            }
            else if (fieldType == typeof(int) || fieldType == typeof(float) || fieldType == typeof(double) || fieldType == typeof(decimal))
            {
                return "#.##";
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// True when the field is a measure, row field, column field, or the DimensionName of a
        /// filter; checks stop at the first hit.
        /// </summary>
        private static bool GetPivotTableFieldIsSelected(string fieldName, PivotReport pivotReport)
        {
            bool result = false;
            if (!result)
            {
                result = pivotReport.PivotCalculations.Where(p => p.FieldMappingName == fieldName).FirstOrDefault() != null;
            }

            if (!result)
            {
                result = pivotReport.PivotRows.Where(p => p.FieldMappingName == fieldName).FirstOrDefault() != null;
            }

            if (!result)
            {
                result = pivotReport.PivotColumns.Where(p => p.FieldMappingName == fieldName).FirstOrDefault() != null;
            }

            if (!result)
            {
                result = pivotReport.Filters.Where(f => f.DimensionName == fieldName).FirstOrDefault() != null;
            }

            return result;
        }

        private static Syncfusion.Dashboard.Base.Engine.SummaryType GetPivotTableSummaryType(Type type)
        {
            // int, decimal, double and float default to Sum; every other type to Count. This is
            // used only when the field is not a measure of the report.
            if (type == typeof(int))
            {
                return Syncfusion.Dashboard.Base.Engine.SummaryType.Sum;
            }
            else if (type == typeof(decimal))
            {
                return Syncfusion.Dashboard.Base.Engine.SummaryType.Sum;
            }
            else if (type == typeof(double) || type == typeof(float))
            {
                return Syncfusion.Dashboard.Base.Engine.SummaryType.Sum;
            }
            else
            {
                return Syncfusion.Dashboard.Base.Engine.SummaryType.Count;
            }
        }

        private static string GetPivotTableFieldTotalHeader(string fieldName)
        {
            // Returns the name unchanged and is used for MappingName.
            return fieldName;
        }

        private static object GetSerializeItem(List<PivotItem> list)
        {
            // Same shape as the linked overload without URL fields; it is used for measures.
            return list.Select(m => m).Select(m => new
            {
                ActualHeader = m.FieldHeader,
                MappingName = m.FieldMappingName,
                Header = m.FieldHeader,
                SortOrder = m.SortingOrder,
            });
        }

        private static object GetSerializeItem(List<FilterExpression> list)
        {
            // A filter whose Name is empty uses its DimensionHeader as the unique name.
            return list.Select(m => m).Select(m => new
            {
                FieldMappingName = m.Name,
                FieldHeader = m.DimensionHeader,
                UniqueName = string.IsNullOrEmpty(m.Name) ? m.DimensionHeader : m.Name,
            });
        }

        private static DataTable GetNullandEmptyCustomizedData(DataTable table, List<SchemaInfo> gridSchemaInfos)
        {
            foreach (SchemaInfo colname in gridSchemaInfos)
            {
                // Only Value-type fields that are not DateTime or Boolean are relabelled, so date
                // and boolean columns keep their nulls.
                if (colname.ColumnType == FieldType.Value && colname.DataType != "DateTime" && colname.DataType != "Boolean")
                {
                    ((from row in table.AsEnumerable() where row[colname.UniqueColumnName] is DBNull || string.IsNullOrEmpty(Convert.ToString(row[colname.UniqueColumnName], CultureInfo.InvariantCulture)) select row).ToList()).ForEach(row => row[colname.UniqueColumnName] = row[colname.UniqueColumnName] is DBNull ? "(Null)" : string.IsNullOrEmpty(Convert.ToString(row[colname.UniqueColumnName], CultureInfo.InvariantCulture)) ? "(Blanks)" : row[colname.UniqueColumnName]);
                }
            }

            return table;
        }

        /// <summary>
        /// filterParams splits on "FILTERED" into a field part and an optional value part. The
        /// field part splits on "::", and its second piece is the field's mapping name: "a::Region"
        /// followed by "FILTERED" and "East##West" targets Region with expression "East##West".
        /// </summary>
        private static void OnFiltering(PivotReport pivotReport, string filterParams)
        {
            string[] filterParameters = filterParams.Split(new[] { "FILTERED" }, StringSplitOptions.RemoveEmptyEntries);
            string[] fieldProps = filterParameters[0].Split(new[] { "::" }, StringSplitOptions.RemoveEmptyEntries);
            // A filter is added for a field that has none only if the field is a column, row or
            // measure in the report.
            if (!GetFilterStatus(pivotReport, fieldProps[1]))
            {
                PivotItem pivotItem = GetPivotItem(pivotReport, fieldProps[1]);
                if (pivotItem != null)
                {
                    pivotReport.Filters.Add(new FilterExpression { DimensionName = pivotItem.FieldMappingName, DimensionHeader = pivotItem.FieldHeader });
                }
            }

            // The filter is then located by DimensionName, so one with that name must exist here.
            int index = pivotReport.Filters.IndexOf(pivotReport.Filters.FirstOrDefault(item => item.DimensionName == fieldProps[1]));
            // A value part replaces the filter's expression. No value part means the filter was
            // cleared, and it is removed.
            if (filterParameters.Length > 1)
            {
                pivotReport.Filters[index].Expression = filterParameters[1];
            }
            else
            {
                pivotReport.Filters.RemoveAt(index);
            }
        }

        private static FilterColumn GetFilterItem(List<string> drilledCellValues, SchemaInfo drilledRowSchema, bool isExclude)
        {
            FilterColumn filter = new FilterColumn();
            // ColumnInfo is a clone, so setting IsInclude below never changes the report's field.
            filter.ColumnInfo = drilledRowSchema.Clone() as SchemaInfo;
            // DateTime fields get a date filter; every other type gets an Equals or NotEquals text
            // filter.
            if (drilledRowSchema.DataType == "DateTime")
            {
                filter.DateFilterInfo = new DateFilter();
                filter.DateFilterInfo.Action = isExclude ? FilterColumnAction.Exclude : FilterColumnAction.Filter;
                filter.DateFilterInfo.DateFormat = drilledRowSchema.DateTimeFormat;
                filter.DateFilterInfo.DateFilterList.Clear();
                drilledCellValues.ForEach(drilledCellValue =>
                {
                    if (drilledCellValue != null && drilledCellValue != "(Null)")
                    {
                        // Values of the plain Date format are parsed through GetDateTimeFormat;
                        // other date formats are matched as their formatted text.
                        filter.DateFilterInfo.DateFilterList.Add(filter.DateFilterInfo.DateFormat == Dashboard.Base.Data.DateTimeFormat.Date ? DashboardDataProcessor.GetDateTimeFormat(drilledCellValue) : drilledCellValue);
                    }
                    else
                    {
                        // A null or "(Null)" value is not added to the list. The filter is told to
                        // include nulls instead.
                        filter.HasNull = true;
                        filter.ColumnInfo.IsInclude = true;
                    }
                });
            }
            else
            {
                filter.DimensionFilterInfo = new DimensionFilter();
                filter.DimensionFilterInfo.Conditions = isExclude ? TextFilterOption.NotEquals : TextFilterOption.Equals;
                filter.DimensionFilterInfo.Text.Clear();
                drilledCellValues.ForEach(drilledCellValue =>
                {
                    // Real values are matched as text. "(Null)" or null sets HasNull, "(Blanks)"
                    // or an empty string sets HasEmpty, and both set IsInclude.
                    if (!string.IsNullOrEmpty(drilledCellValue) && drilledCellValue != "(Null)" && drilledCellValue != "(Blanks)")
                    {
                        filter.DimensionFilterInfo.Text.Add(drilledCellValue);
                    }
                    else
                    {
                        if (drilledCellValue == null || drilledCellValue == "(Null)")
                        {
                            filter.HasNull = true;
                        }
                        else
                        {
                            filter.HasEmpty = true;
                        }

                        filter.ColumnInfo.IsInclude = true;
                    }
                });
            }

            return filter;
        }

        private static PivotItem GetPivotItem(PivotReport pivotReport, string fieldName)
        {
            // Same lookup order as GetSchemaPivotItem, without the filter step, so only a
            // PivotItem or null comes back.
            if (pivotReport.PivotColumns.Where(p => p.FieldMappingName == fieldName).FirstOrDefault() != null)
            {
                return pivotReport.PivotColumns.Where(p => p.FieldMappingName == fieldName).FirstOrDefault();
            }
            else if (pivotReport.PivotRows.Where(p => p.FieldMappingName == fieldName).FirstOrDefault() != null)
            {
                return pivotReport.PivotRows.Where(p => p.FieldMappingName == fieldName).FirstOrDefault();
            }
            else if (pivotReport.PivotCalculations.Where(p => p.FieldMappingName == fieldName).FirstOrDefault() != null)
            {
                return pivotReport.PivotCalculations.Where(p => p.FieldMappingName == fieldName).FirstOrDefault();
            }

            return null;
        }

        private static string GetCSS(PivotCellTypes cellType, bool isLastLevel)
        {
            // Flags are tested on the enum's text, so a combined value whose text names several
            // flags matches each of them.
            string cellTypeText = Convert.ToString(cellType, CultureInfo.InvariantCulture);
            bool isValue = cellTypeText.Contains(Convert.ToString(PivotCellTypes.Value, CultureInfo.InvariantCulture));
            bool isSummary = cellTypeText.Contains(Convert.ToString(PivotCellTypes.Summary, CultureInfo.InvariantCulture));
            bool isGrandTotal = cellTypeText.Contains(Convert.ToString(PivotCellTypes.GrandTotal, CultureInfo.InvariantCulture));
            bool isCalculation = cellTypeText.Contains(Convert.ToString(PivotCellTypes.Calculation, CultureInfo.InvariantCulture));

            // Precedence: value with summary, then value alone ("value" only on the last level),
            // then summary or grand total (with "calc" for calculations), then row header, then
            // column header, else "none".
            if (isValue && isSummary)
            {
                return "summary value";
            }

            if (isValue)
            {
                return isLastLevel ? "value" : "summary value";
            }

            if (isSummary || isGrandTotal)
            {
                if (isCalculation)
                {
                    return isGrandTotal ? "summary calc gtot" : "summary calc";
                }

                return isGrandTotal ? "summary gtot" : "summary";
            }

            if (cellTypeText.Contains(Convert.ToString(PivotCellTypes.RowHeader, CultureInfo.InvariantCulture)))
            {
                return isCalculation ? "rowheader calc" : "rowheader";
            }

            if (cellTypeText.Contains(Convert.ToString(PivotCellTypes.ColumnHeader, CultureInfo.InvariantCulture)))
            {
                return isCalculation ? "colheader calc" : "colheader";
            }

            return "none";
        }

        private static int GetExpandableState(PivotCellTypes cellType)
        {
            // Returns 1 when the cell type's text contains Expanded and 0 otherwise;
            // GenerateJSONData sends this as IsExpandable.
            if (Convert.ToString(cellType, CultureInfo.InvariantCulture).Contains(Convert.ToString(PivotCellTypes.Expanded, CultureInfo.InvariantCulture)))
            {
                return 1;
            }

            return 0;
        }

        private Dictionary<string, object> GetPivotGridDataOnDemand(DashboardItem controlObj, ref Dictionary<string, object> dict, PivotGridItem pivotGridControl, out RelationalReport currentReport, out List<SchemaInfo> elements)
        {
            currentReport = null;
            elements = new List<SchemaInfo>();
            // A widget with no data source, or a processor with no data engine, gets the
            // not-configured response.
            if (pivotGridControl.DataSource == null || this.DashboardDataProcessor.DataEngine == null)
            {
                return this.DashboardDataProcessor.SetWidgetNotConfigured(controlObj);
            }

            currentReport = this.DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(Convert.ToString(pivotGridControl.ReportName, CultureInfo.InvariantCulture));
            elements = currentReport.RowElements.Concat(currentReport.ColumnElements.Concat(currentReport.Calculations)).ToList();
            // A report with no fields at all is not configured. With a shared data source an
            // exception is thrown instead, which GetData does not catch on this path.
            if (currentReport.ColumnElements.Count == 0 && currentReport.RowElements.Count == 0 && currentReport.Calculations.Count == 0)
            {
                if (this.DashboardDataProcessor.HasSharedDataSource)
                {
                    throw new ServerException(Resources.ServerError);
                }

                return this.DashboardDataProcessor.SetWidgetNotConfigured(controlObj);
            }

            // All client-state arguments are null, so the report is built from scratch and no
            // client filters or sorts apply.
            dict = this.GetPivotVirtualData("initializeGrid", controlObj, null, null, null, null, null, null, null, null, null);
            return dict;
        }

        private DataTable GetProcessedPivotGridControlData(List<SchemaInfo> elements, RelationalEngine dataEngine, DashboardItem control)
        {
            bool isResult = true;
            // No field list is passed, so the query covers the report stored under the widget's
            // report name.
            DataTable resultTable = this.DashboardDataProcessor.ApplyFilter(dataEngine, control.ReportName, false, isResult, false, null, false).Table;
            // The default sort is applied only when no field has a custom sort; otherwise the
            // table keeps the order the query returned.
            if (!elements.Any(i => i.IsCustomSortApplied))
            {
                return DashboardDataProcessor.ApplyDefaultSort(resultTable, elements);
            }

            return resultTable;
        }

        private string GenerateJSONData(ServerPivotingEngine pivotEnigine, bool isFirstLevel, bool isLastLevel, int pivotColumnCount, int measureCount, bool isMeasureSort, int rowdrilledIndex)
        {
            List<List<object>> resultTable = new List<List<object>>();
            Syncfusion.Dashboard.Base.Engine.PivotCellInfoCollection pivotTable = pivotEnigine.PivotValues;
            if (pivotTable != null)
            {
                // Child levels drop header rows: the last row, the first row, one more for each
                // column field beyond the first, and one more for the measure row when there are
                // several measures or measure sorting is on. With 2 column fields and 2 measures
                // that is the last row plus 3 top rows.
                if (!isFirstLevel)
                {
                    int count = pivotTable.Count;
                    pivotTable.RemoveAt(count - 1);
                    pivotTable.RemoveAt(0);
                    for (int count1 = 1; count1 < pivotColumnCount; count1++)
                    {
                        pivotTable.RemoveAt(0);
                    }

                    if (pivotColumnCount > 0)
                    {
                        if (measureCount > 1 || (this.DashboardItem as PivotGridItem).EnableMeasureSorting)
                        {
                            pivotTable.RemoveAt(0);
                        }
                    }
                }

                // The last row and the last column of what remains are never emitted.
                for (int row = 0; row < pivotTable.Count - 1; row++)
                {
                    for (int col = 0; col < pivotTable[row].Count - 1; col++)
                    {
                        if (row == 0)
                        {
                            // The output is column-major: one list per column, filled while the
                            // first row is read, then flattened column by column.
                            resultTable.Add(new List<object>());
                        }

                        resultTable[col].Add(new object());

                        // When value-sorted, cells are read through the engine's indexer, shifted
                        // down by rowdrilledIndex rows, instead of from the trimmed collection.
                        Syncfusion.Dashboard.Base.Engine.PivotCellInfo cell = isMeasureSort && row != pivotTable.Count - 1 ? pivotEnigine[row + rowdrilledIndex, col] : pivotTable[row, col];
                        // Non-grand-total row headers are "rowheader" with IsExpandable 0 on the
                        // last level, and "summary" with 2 otherwise. Spans are |Top-2-Bottom+1|,
                        // so Top 3 and Bottom 3 give 1 and Bottom 4 gives 2. UniqueText appends
                        // the range as "::top::right::bottom::left".
                        resultTable[col][row] = new
                        {
                            Index = col + "," + row,
                            RowHeader = cell != null ? cell.RowHeader : string.Empty,
                            ColumnHeader = cell != null ? cell.ColumnHeader : string.Empty,
                            CSS = cell != null ? Convert.ToString(cell.CellType, CultureInfo.InvariantCulture).Contains(Convert.ToString(PivotCellTypes.RowHeader, CultureInfo.InvariantCulture)) && !Convert.ToString(cell.CellType, CultureInfo.InvariantCulture).Contains(Convert.ToString(PivotCellTypes.GrandTotal, CultureInfo.InvariantCulture)) ? isLastLevel ? "rowheader" : "summary" : GetCSS(cell.CellType, isLastLevel) : "value",
                            Value = cell == null ? string.Empty : cell.DisplayValue == null ? cell.FormattedText == null ? string.Empty : cell.FormattedText : cell.DisplayValue,
                            FormattedText = cell != null && cell.FormattedText != null ? cell.FormattedText : string.Empty,
                            IsExpandable = cell != null ? Convert.ToString(cell.CellType, CultureInfo.InvariantCulture).Contains(Convert.ToString(PivotCellTypes.RowHeader, CultureInfo.InvariantCulture)) && !Convert.ToString(cell.CellType, CultureInfo.InvariantCulture).Contains(Convert.ToString(PivotCellTypes.GrandTotal, CultureInfo.InvariantCulture)) ? isLastLevel ? 0 : 2 : GetExpandableState(cell.CellType) : 0,
                            VerticalOverlap = cell != null && cell.CellRange != null ? (Math.Abs((cell.CellRange.Top - 2) - cell.CellRange.Bottom + 1)) : 1,
                            HorzontalOverlap = cell != null && cell.CellRange != null ? (Math.Abs((cell.CellRange.Left - 2) - cell.CellRange.Right + 1)) : 1,
                            UniqueText = cell != null && cell.CellRange != null ? cell.UniqueText + "::" + cell.CellRange.Top + "::" + cell.CellRange.Right + "::" + cell.CellRange.Bottom + "::" + cell.CellRange.Left : cell != null ? cell.UniqueText : string.Empty,
                            SpanType = "None",
                            Tag = cell != null ? cell.Tag : string.Empty,
                            IsExpanded = cell != null ? (Convert.ToString(cell.CellType, CultureInfo.InvariantCulture).Contains(Convert.ToString(PivotCellTypes.RowHeader, CultureInfo.InvariantCulture)) && !Convert.ToString(cell.CellType, CultureInfo.InvariantCulture).Contains(Convert.ToString(PivotCellTypes.GrandTotal, CultureInfo.InvariantCulture)) ? isLastLevel ? 0 : 2 : Convert.ToString(cell.CellType, CultureInfo.InvariantCulture).Contains(Convert.ToString(PivotCellTypes.Expanded, CultureInfo.InvariantCulture)) ? 1 : 0) : 0,
                        };
                    }
                }
            }

            return this.DashboardDataProcessor.Serializer.Serialize(resultTable.SelectMany(m => m).ToList());
        }

        private string GetSerializedPivotReport(PivotReport pivotReport, PropertyDescriptorCollection itemProperties, string action, int rowCount, int colCount, DashboardLink linkDetails)
        {
            Dictionary<string, object> itemValues = new Dictionary<string, object>();
            // The report goes out as XML next to its field list, the "Pivot" model tag and the row
            // and column counts taken before Populate.
            itemValues.Add("Report", CommonSerialization.SerializeObject<PivotReport>(pivotReport));
            itemValues.Add("ItemsProperties", this.SerializeItemProperties(itemProperties, pivotReport));
            itemValues.Add("DataModel", "Pivot");
            itemValues.Add("Rows", rowCount);
            itemValues.Add("Columns", colCount);
            // The row, column, measure and filter layouts are added only for the action names
            // listed here.
            if (action == "initializeGrid" || action == "drillDownGrid" || action == "nodeStateModified" || action == "nodeDropped" || action == "filtering" || action == "sorting" || action == "deferUpdate" || action == "nodeDroppedDeferUpdate" || action == "nodeStateModifiedDeferUpdate" || action == "valueSorting")
            {
                itemValues.Add("PivotRows", GetSerializeItem(pivotReport.PivotRows, linkDetails));
                itemValues.Add("PivotColumns", GetSerializeItem(pivotReport.PivotColumns, linkDetails));
                itemValues.Add("PivotCalculations", GetSerializeItem(pivotReport.PivotCalculations));
                itemValues.Add("Filters", GetSerializeItem(pivotReport.Filters));
            }
           
            return this.DashboardDataProcessor.Serializer.Serialize(itemValues);
        }

        private string SerializeItemProperties(PropertyDescriptorCollection itemProperties, PivotReport report)
        {
            List<dynamic> res = new List<dynamic>();
            // One entry is produced for each property the engine exposes. Summary and SummaryType
            // come from a matching measure, and otherwise the type default from
            // GetPivotTableSummaryType is used.
            foreach (PropertyDescriptor pd in itemProperties)
            {
                PivotItem pivotItems = report.PivotCalculations.Where(p => p.FieldMappingName == pd.Name).FirstOrDefault();
                // Type is "PivotItem" for string fields and "PivotComputationInfo" for all others.
                // Visible is always true and UrlLink always empty here.
                res.Add(new
                {
                    ActualHeader = GetPivotTableFieldHeader(report, pd.Name),
                    MappingName = GetPivotTableFieldTotalHeader(pd.Name),
                    Header = GetPivotTableFieldHeader(report, pd.Name),
                    Summary = pivotItems != null ? pivotItems.Summary : null,
                    IsSelected = GetPivotTableFieldIsSelected(pd.Name, report),
                    SummaryType = pivotItems != null ? pivotItems.SummaryType : GetPivotTableSummaryType(pd.PropertyType),
                    Format = GetPivotTableFormat(pd.Name, pd.PropertyType, report),
                    Visible = true,
                    Type = pd.PropertyType.Name == "String" ? "PivotItem" : "PivotComputationInfo",
                    UrlLink = string.Empty,
                });
            }

            return this.DashboardDataProcessor.Serializer.Serialize(res);
        }

        #endregion

        #endregion
    }
}
