/*
 * Builds the serialized payloads for a list box filter widget, either a dashboard list box item or
 * a filter panel list box, as a dictionary of named JSON strings. GetData and GetFilterPanelData
 * both call GetListBoxDataOnDemand. That helper finds the item's report, updates server date
 * formats and adds a "Data" entry built by GetArrangedListBoxData from the table
 * GetProcessedListBoxData filters with distinct enabled. During a virtual scrolling request the
 * two entry methods return right after that entry; otherwise they add "ConfigInfo" and
 * "DynamicData" entries, and the panel path also adds "Layout". Both entry methods need
 * DashboardDataProcessor set first, and UpdateOldReports separately moves selections from older
 * saved items into SelectedFilterValues.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.Widgets.RangeControl;
using Syncfusion.Dashboard.Base.Serialization.Widgets.ComboBox;
using Syncfusion.Dashboard.Base.Serialization.Widgets.DatePicker;
using Syncfusion.Dashboard.Base.Serialization.Widgets.ListBox;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.DashboardService.Model;
using Syncfusion.DashboardService.Properties;
using System.Data;
using System.Diagnostics.CodeAnalysis;


namespace Syncfusion.DashboardService.DashboardWidgets
{
    /// <summary>
    /// Represents the ListBoxWidget class
    /// </summary>
    public class ListBoxWidget : IFactory
    {
        #region properties
       
        /// <summary>
        /// Item read by GetData, which casts it to ListBoxItem, so GetData expects an item of that
        /// type.
        /// </summary>
        public DashboardItem DashboardItem { get; set; }

        public FilterPanelComboBox FilterPanelComboBox { get; set; }

        public FilterPanelCheckBox FilterPanelCheckBox { get; set; }

        public FilterPanelDatePicker FilterPanelDatePicker { get; set; }

        public FilterPanelSlider FilterPanelSlider { get; set; }

        /// <summary>
        /// Filter panel item read by GetFilterPanelData; its Row is overwritten on each call with
        /// the processor's panel index for its report.
        /// </summary>
        public FilterPanelListbox FilterPanelListBox { get; set; }

        /// <summary>
        /// Paging window for the list; when IsFromVirtualScrolling is set, both entry methods
        /// return only the "Data" entry.
        /// </summary>
        public ControlVirtualScrollingSettings VirtualScrollingSettings { get; set; }

        public ControlDrilldownSettings ControlDrilldownSettings { get; set; }

        /// <summary>
        /// Supplies report lookup, serializer, filtering, resource text and date formats, and must
        /// be set before GetData or GetFilterPanelData is called.
        /// </summary>
        public DashboardDataProcessor DashboardDataProcessor { get; set; }

        /// <summary>
        /// When true, ConfigInfo holds only identifying fields and saved selections are not read,
        /// so DynamicData carries an empty filterValue list.
        /// </summary>
        public bool IsLoad { get; set; }

        public AllowFilterSettings AllowFilterSettings { get; set; }
        #endregion

        #region ctor
        public ListBoxWidget()
        {
            // Starts with a first window of items 1 to 100, one page of 100, with virtual
            // scrolling enabled.
            this.VirtualScrollingSettings = new ControlVirtualScrollingSettings();
            this.VirtualScrollingSettings.CountPerPage = 100;
            this.VirtualScrollingSettings.Start = 1;
            this.VirtualScrollingSettings.End = 100;
            this.VirtualScrollingSettings.IsVirtualScrolling = true;
        }
        #endregion
        /// <summary>
        /// Provides the list box data.
        /// </summary>
        /// <returns>Return the dictionary list box data.</returns>
        public Dictionary<string, object> GetData()
        {
            Dictionary<string, object> dictionaryData = new Dictionary<string, object>();
            ListBoxItem controlObj = this.DashboardItem as ListBoxItem;
            // A virtual scrolling request needs only the next batch of items, so the "Data" entry
            // is returned without config or filter entries and the out values are discarded.
            if (this.VirtualScrollingSettings != null && this.VirtualScrollingSettings.IsFromVirtualScrolling)
            {
                RelationalReport report1;
                SchemaInfo schema1;
                string columnName1;
                return GetListBoxDataOnDemand(
                    controlObj.Properties.EnableMultipleSelection,
                    controlObj,
                    dictionaryData,
                    out report1,
                    out schema1,
                    out columnName1);
            }

            RelationalReport currentReport;
            string columnName;
            SchemaInfo schema;
            string hiddenColumnName = string.Empty;
            // Fills the "Data" entry and yields the report, its first column element and that
            // column's normalized name for the config built below.
            dictionaryData = GetListBoxDataOnDemand(
                controlObj.Properties.EnableMultipleSelection,
                controlObj,
                dictionaryData,
                out currentReport,
                out schema,
                out columnName);

            // Row elements come before column elements, so a report with one row and one column
            // element gives a count of 2, which is sent as Fieldscount.
            List<SchemaInfo> currentReportColumn = (currentReport.RowElements.Count == 0
                                                        ? currentReport.ColumnElements
                                                        : currentReport.RowElements.Concat(
                                                            currentReport.ColumnElements)).ToList();
            // A report with no column elements ends in the else branch, which returns the
            // not-configured result instead of the dictionary holding "Data".
            if (currentReport.ColumnElements.Count != 0)
            {
                // Normalized by upper-casing and removing spaces, so "Order Date" becomes
                // "ORDERDATE".
                columnName = schema.UniqueColumnName.ToUpperInvariant().Replace(" ", string.Empty);
                // The first row element is the hidden column whose value is paired with each
                // visible item.
                hiddenColumnName = currentReport != null && currentReport.RowElements.Count > 0
                                       ?
                                           currentReport.RowElements[0].UniqueColumnName.ToUpperInvariant()
                                       : string.Empty;
                List<SelectedFilterValue> filterValue = new List<SelectedFilterValue>();
                ComboboxPropSettings configModelInfo = new ComboboxPropSettings();
                // Load requests send only the report name as Id, and filterValue stays empty.
                if (this.IsLoad)
                {
                    configModelInfo.Id = controlObj.ReportName;
                    dictionaryData.Add("ConfigInfo", JsonConvert.SerializeObject(configModelInfo, Formatting.None, new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore }));
                }
                else
                {
                    // Saved selections are converted to the server's date and time formats before
                    // being serialized.
                    if (controlObj.SelectedFilterValues != null && controlObj.SelectedFilterValues.Count != 0)
                    {
                        filterValue = controlObj.SelectedFilterValues;
                        DashboardDataProcessor.SetCurrentCultureStandardDateFormat(filterValue, this.DashboardDataProcessor.ServerDateFormat, this.DashboardDataProcessor.ServerTimeFormat);
                    }

                    configModelInfo.Id = controlObj.ReportName;
                    configModelInfo.Page = DashboardDataProcessor.GetPageNumber(controlObj.Row);
                    // Date columns also drop parentheses, so "Year (Order Date)" becomes
                    // "YEARORDERDATE"; non-date columns get null, which the serializer settings
                    // leave out of the JSON.
                    configModelInfo.DateTimeColumn = schema.DataType == "DateTime"
                                             ? schema.UniqueColumnName.ToUpperInvariant().Replace(" ", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty) : null;
                    configModelInfo.HiddenDateTimeColumns =
                        currentReport.RowElements.Count > 0 && currentReport.RowElements[0].DataType == "DateTime"
                            ? currentReport.RowElements[0].UniqueColumnName.ToUpperInvariant().Replace(" ", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty)
                            : null;
                    configModelInfo.Fieldscount = currentReportColumn.Count;
                    configModelInfo.Row = controlObj.Row;
                    configModelInfo.Column = controlObj.Column;
                    configModelInfo.MultiSelect = controlObj.Properties.EnableMultipleSelection;
                    // Uses the spaces-only normalization of columnName, without removing
                    // parentheses.
                    configModelInfo.ColumnName = currentReport.ColumnElements[0].UniqueColumnName.ToUpperInvariant().Replace(" ", string.Empty);
                    configModelInfo.HiddenColumnName = currentReport.RowElements.Count > 0 ? hiddenColumnName : null;
                    configModelInfo.IsMasterFilter = controlObj.IsMasterFilter;
                    dictionaryData.Add("ConfigInfo", JsonConvert.SerializeObject(configModelInfo, Formatting.None, new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore }));
                }

                // The anonymous object wraps the list, so the JSON has one property named
                // filterValue.
                dictionaryData.Add("DynamicData", this.DashboardDataProcessor.Serializer.Serialize(new { filterValue }));
                               
            }
            else
            {
                return this.DashboardDataProcessor.SetWidgetNotConfigured(controlObj);
            }

            return dictionaryData;
        }

        /// <summary>
        /// Provides the filter panel list box data.
        /// </summary>
        /// <returns>Return the filter panel list box data.</returns>
        public Dictionary<string, object> GetFilterPanelData()
        {
            Dictionary<string, object> dictionaryData = new Dictionary<string, object>();
            FilterPanelListbox controlObj = this.FilterPanelListBox;
            // The Row is replaced with the item's filter panel index before any data is built, so
            // Layout and ConfigInfo below report that index.
            controlObj.Row = this.DashboardDataProcessor.GetFilterPanelItemIndex(controlObj.ReportName);

            RelationalReport currentReport;
            SchemaInfo schema;
            string columnName;
            // As in GetData, a virtual scrolling request gets only the next batch in the "Data"
            // entry.
            if (this.VirtualScrollingSettings != null && this.VirtualScrollingSettings.IsFromVirtualScrolling)
            {
                return GetListBoxDataOnDemand(
                    controlObj.Properties.EnableMultipleSelection,
                    controlObj,
                    dictionaryData,
                    out currentReport,
                    out schema,
                    out columnName);
            }

            dictionaryData = GetListBoxDataOnDemand(
                controlObj.Properties.EnableMultipleSelection,
                controlObj,
                dictionaryData,
                out currentReport,
                out schema,
                out columnName);
            List<SchemaInfo> currentReportColumn = (currentReport.RowElements.Count == 0
                                                        ? currentReport.ColumnElements
                                                        : currentReport.RowElements.Concat(
                                                            currentReport.ColumnElements)).ToList();
            // Added before the column check, so it is lost when the else branch returns the
            // not-configured result.
            dictionaryData.Add(
                "Layout",
                this.DashboardDataProcessor.Serializer.Serialize(
                    new LayoutInformation(
                        controlObj.Row,
                        controlObj.Column,
                        controlObj.ColumnSpan,
                        controlObj.RowSpan,
                        controlObj.Name,
                        controlObj.IsMasterFilter,
                        controlObj.Id.ToString(),
                        controlObj.ReportName,
                        controlObj.DisplayName)));

            if (currentReport.ColumnElements.Count != 0)
            {
                columnName = schema.UniqueColumnName.ToUpperInvariant().Replace(" ", string.Empty);
                List<SelectedFilterValue> filterValue = new List<SelectedFilterValue>();
                // On load, ConfigInfo holds only position, report name and visible item count.
                if (this.IsLoad)
                {
                    dictionaryData.Add("ConfigInfo", this.DashboardDataProcessor.Serializer.Serialize(new { controlObj.Row, controlObj.Column, controlObj.ReportName, controlObj.VisibleItemCount }));
                }
                else
                {
                    if (controlObj.SelectedFilterValues != null && controlObj.SelectedFilterValues.Count != 0)
                    {
                        filterValue = controlObj.SelectedFilterValues;
                        DashboardDataProcessor.SetCurrentCultureStandardDateFormat(filterValue, this.DashboardDataProcessor.ServerDateFormat, this.DashboardDataProcessor.ServerTimeFormat);
                    }

                    // Unlike GetData, this ConfigInfo is an anonymous object written by the
                    // processor's serializer, adds linked state, visible item count and link data
                    // from the column elements, and normalizes date column names with parentheses
                    // removed.
                    dictionaryData.Add(
                        "ConfigInfo",
                        this.DashboardDataProcessor.Serializer.Serialize(
                            new
                            {
                                DateTimeColumn =
                                    schema.DataType == "DateTime"
                                        ? schema.UniqueColumnName.ToUpperInvariant().Replace(
                                            " ",
                                            string.Empty).Replace("(", string.Empty).Replace(")", string.Empty)
                                        : null,
                                HiddenDateTimeColumns =
                                    currentReport.RowElements.Count > 0 &&
                                    currentReport.RowElements[0].DataType == "DateTime"
                                        ? currentReport.RowElements[0].UniqueColumnName.ToUpperInvariant().Replace(
                                            " ",
                                            string.Empty).Replace("(", string.Empty).Replace(")", string.Empty)
                                        : null,
                                Fieldscount = currentReportColumn.Count,
                                HiddenColumnName =
                                    currentReport.RowElements.Count > 0
                                        ? currentReport.RowElements[0].UniqueColumnName.ToUpperInvariant().Replace(
                                            " ",
                                            string.Empty)
                                        : null,
                                controlObj.Row,
                                controlObj.Column,
                                controlObj.ReportName,
                                ColumnName = columnName,
                                MultiSelect = controlObj.Properties.EnableMultipleSelection,
                                controlObj.IsMasterFilter,
                                controlObj.IsLinked,
                                controlObj.VisibleItemCount,
                                Links = DashboardDataProcessor.GetControlLinkData(controlObj.IsLinked, controlObj.DashboardLinks, currentReport.ColumnElements)
                            }));
                }

                // TotalCount is read from the processor's own VirtualScrollingSettings rather than
                // this widget's.
                dictionaryData.Add("DynamicData", this.DashboardDataProcessor.Serializer.Serialize(new { filterValue = filterValue, TotalCount = this.DashboardDataProcessor.VirtualScrollingSettings.TotalCount }));
            }
            else
            {
                return this.DashboardDataProcessor.SetWidgetNotConfigured(controlObj);
            }

            return dictionaryData;
        }

        /// <summary>
        /// Carries selections of older saved list boxes: when SelectedFilterValues is null or empty
        /// and Properties.SelectedValues has entries, the values converted by VersionCompatibility
        /// fill SelectedFilterValues; otherwise nothing changes. The item is expected to be a
        /// ListBoxItem.
        /// </summary>
        public void UpdateOldReports(RelationalReport report, object dashboardItem)
        {
            ListBoxItem controlObj = dashboardItem as ListBoxItem;
            if (controlObj.SelectedFilterValues == null || (controlObj.SelectedFilterValues.Count == 0))
            {
                if (controlObj.Properties.SelectedValues != null && controlObj.Properties.SelectedValues.Count > 0)
                {
                    // Creates the list when it is null so AddRange has a target.
                    controlObj.SelectedFilterValues = controlObj.SelectedFilterValues ?? new List<SelectedFilterValue>();
                    controlObj.SelectedFilterValues.Clear();
                    controlObj.SelectedFilterValues.AddRange(
                        VersionCompatibility.UpdateSelectedFilterValues(controlObj, report));
                }
            }
        }

        /// <summary>
        /// To Get Arranged ListBox Data on demand In Load
        /// </summary>
        /// <param name="currentReport">relational reports</param>
        /// <param name="schema">Schema element</param>
        /// <param name="multipleSelect">to find multiselect</param>
        /// <param name="controlObj">listbox control item object</param>
        /// <returns>list of arranged data</returns>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public List<object> GetArrangedListBoxData(RelationalReport currentReport, List<SchemaInfo> schema, bool multipleSelect, DashboardItem controlObj, bool isFromVirtualScrolling)
        {
            // Result items are anonymous objects with label, value and key, plus field and
            // sometimes commonvalue, that the caller serializes into the "Data" entry.
            List<object> arrangedData = new List<object>();

            List<object> rowFieldArray = new List<object>();
            List<object> colFieldArray = new List<object>();
            List<object> colFieldArrayForNonPivot = new List<object>();
            // schema lists row elements before column elements, so schema[0] is the first row
            // element if there is one, else the first column element; with a relative date format
            // the items are the relative date display texts and no data is queried.
            if (schema[0].DataType == "DateTime" && schema[0].DateTimeFormat == DateTimeFormat.Relative)
            {
                if (schema[0].RelativeDateItems != null)
                {
                    schema[0].RelativeDateItems.ForEach(item => arrangedData.Add(new { label = item.DisplayText, value = item.DisplayText, key = item.DisplayText }));
                }
            }
            else
            {
                // The loop below reads index 0 as the column element's value and index 1 as either
                // the row element's value or, without row elements, a second display value.
                DataTable resultTable = GetProcessedListBoxData(controlObj);
                string columnName = currentReport.ColumnElements[0].UniqueColumnName.ToUpperInvariant().Replace(" ", string.Empty);
                string expandByData = string.Empty;
                if (currentReport.RowElements.Count > 0)
                {
                    expandByData = currentReport.RowElements[0].UniqueColumnName.ToUpperInvariant().Replace(" ", string.Empty);
                }

                // Custom datetime must be appied for result table.
                if (schema.Any(i => i.IsCustomDateApplied))
                {
                    resultTable = RelationalEngine.AdvancedCustomDateFormatValues(resultTable, schema);
                }

                if (resultTable.Rows.Count != 0)
                {
                    // The "All" entry is added only for multi-select lists with more than one row
                    // and only outside virtual scrolling, so a batch fetched later does not repeat
                    // it.
                    if ((resultTable.Rows.Count > 1) && multipleSelect && !isFromVirtualScrolling)
                    {
                        arrangedData.Add(
                            new
                            {
                                label = this.DashboardDataProcessor.ResourceWrapper.ResourceWrapper("All"),
                                value = this.DashboardDataProcessor.ResourceWrapper.ResourceWrapper("All"),
                                key = this.DashboardDataProcessor.ResourceWrapper.ResourceWrapper("All")
                            });
                    }

                    foreach (DataRow dataRow in resultTable.Rows)
                    {
                        if (currentReport.ColumnElements.Count > 0)
                        {
                            var value = dataRow.ItemArray[0];
                            // DBNull is shown as "(Null)" and empty or whitespace text as
                            // "(Blanks)"; the other two lists use the same mapping.
                            if (value is DBNull)
                            {
                                rowFieldArray.Add("(Null)");
                            }
                            else if (string.IsNullOrWhiteSpace(value.ToString()))
                            {
                                rowFieldArray.Add("(Blanks)");
                            }
                            else
                            {
                                rowFieldArray.Add(value.ToString());
                            }

                            // This list is filled in the same iterations as rowFieldArray, so both
                            // have equal length when it is used below.
                            if (resultTable.Columns.Count > 1 && currentReport.RowElements.Count == 0)
                            {
                                var filteredValue = dataRow.ItemArray[1];
                                if (filteredValue is DBNull)
                                {
                                    colFieldArrayForNonPivot.Add("(Null)");
                                }
                                else if (string.IsNullOrWhiteSpace(filteredValue.ToString()))
                                {
                                    colFieldArrayForNonPivot.Add("(Blanks)");
                                }
                                else
                                {
                                    colFieldArrayForNonPivot.Add(filteredValue.ToString());
                                }
                            }
                        }

                        // With row elements, one entry is added per table row, matching
                        // rowFieldArray because ColumnElements is non-empty on this path.
                        if (currentReport.RowElements.Count > 0)
                        {
                            var value = dataRow.ItemArray[1];
                            if (value is DBNull)
                            {
                                colFieldArray.Add("(Null)");
                            }
                            else if (string.IsNullOrWhiteSpace(value.ToString()))
                            {
                                colFieldArray.Add("(Blanks)");
                            }
                            else
                            {
                                colFieldArray.Add(value.ToString());
                            }
                        }
                    }

                    // With a row element, the label is the column value while value and key are
                    // the hidden row value: a table row ("Laptop", 101) gives label "Laptop",
                    // value and key "101", and commonvalue holds the row element's normalized
                    // name.
                    if (rowFieldArray != null && colFieldArray != null && !(rowFieldArray.Count <= 0) && colFieldArray.Count > 0)
                    {
                        for (int columns = 0; columns < rowFieldArray.Count; columns++)
                        {
                            arrangedData.Add(
                                new
                                {
                                    label = rowFieldArray[columns].ToString(),
                                    value = colFieldArray[columns].ToString(),
                                    key = colFieldArray[columns].ToString(),
                                    field = columnName,
                                    commonvalue = expandByData
                                });
                        }
                    }
                    else if (colFieldArrayForNonPivot != null && colFieldArrayForNonPivot.Count > 0)
                    {
                        // Without row elements but with a second table column, the roles swap: a
                        // table row ("101", "Laptop") gives label "Laptop" and value and key
                        // "101".
                        for (int columns = 0; columns < rowFieldArray.Count; columns++)
                        {
                            arrangedData.Add(
                                new
                                {
                                    label = colFieldArrayForNonPivot[columns].ToString(),
                                    value = rowFieldArray[columns].ToString(),
                                    key = rowFieldArray[columns].ToString(),
                                    field = columnName
                                });
                        }
                    }
                    else
                    {
                        // A single-column table uses the same text for label, value and key.
                        for (int columns = 0; columns < rowFieldArray.Count; columns++)
                        {
                            arrangedData.Add(
                                new
                                {
                                    label = rowFieldArray[columns].ToString(),
                                    value = rowFieldArray[columns].ToString(),
                                    key = rowFieldArray[columns].ToString(),
                                    field = columnName
                                });
                        }
                    }
                }
            }

            return arrangedData;
        }

        private Dictionary<string, object> GetListBoxDataOnDemand(bool multipleSelect, DashboardItem controlObj, Dictionary<string, object> dictionary, out RelationalReport currentReport, out SchemaInfo schema, out string columnName)
        {
            // Out values are set first so callers have definite values on the early returns, where
            // schema and report are new instances and columnName is empty.
            schema = new SchemaInfo();
            currentReport = new RelationalReport();
            columnName = string.Empty;

            // An item without a data source gets the processor's not-configured dictionary instead
            // of the one passed in.
            if (controlObj.DataSource == null)
            {
                return this.DashboardDataProcessor.SetWidgetNotConfigured(controlObj);
            }

            currentReport =
                this.DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(
                    controlObj.ReportName);

            // A report with no column elements is treated as a server error when the data source
            // is shared, and otherwise as not configured.
            if (currentReport.ColumnElements.Count == 0)
            {
                if (this.DashboardDataProcessor.HasSharedDataSource)
                {
                    throw new ServerException(Resources.ServerError);
                }

                return this.DashboardDataProcessor.SetWidgetNotConfigured(controlObj);
            }

            List<SchemaInfo> currentReportColumn = (currentReport.RowElements.Count == 0
                                                        ? currentReport.ColumnElements
                                                        : currentReport.RowElements.Concat(
                                                            currentReport.ColumnElements)).ToList();
            if (currentReport != null)
            {
                // Date and time formats are updated for every row and column element before the
                // data is built.
                this.DashboardDataProcessor.UpdateServerDateTimeFormat(currentReportColumn);
            }

            // Only the first column element drives the list, and its name is upper-cased with
            // spaces removed.
            schema = currentReport.ColumnElements[0];
            columnName = schema.UniqueColumnName.ToUpperInvariant().Replace(" ", string.Empty);
            // The flag passed on decides whether GetArrangedListBoxData may add the "All" entry.
            if (this.VirtualScrollingSettings != null && this.VirtualScrollingSettings.IsFromVirtualScrolling)
            {
                dictionary.Add(
                "Data",
                this.DashboardDataProcessor.Serializer.Serialize(
                    this.GetArrangedListBoxData(currentReport, currentReportColumn, multipleSelect, controlObj, true)));
            }
            else
            {
                dictionary.Add(
                   "Data",
                   this.DashboardDataProcessor.Serializer.Serialize(
                       this.GetArrangedListBoxData(currentReport, currentReportColumn, multipleSelect, controlObj, false)));
            }

            return dictionary;
        }

        private DataTable GetProcessedListBoxData(DashboardItem controlObj)
        {
            // Looks the report up again by name and takes its column elements.
            List<SchemaInfo> schemaElement =
                this.DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(
                    controlObj.ReportName).ColumnElements;
            if (schemaElement.Count != 0)
            {
                // Marks the report's first column element as a Pivot field before the filter runs.
                schemaElement[0].ColumnType = FieldType.Pivot;
            }

            const bool EnableDistinct = true;
            // Descending sorts on the column elements are reset to None before the query, changing
            // the report's own elements; other sort directions are kept.
            foreach (SchemaInfo schemaInfoElement in schemaElement)
            {
                if (schemaInfoElement.SortDirection == SortDirection.Descending)
                {
                    schemaInfoElement.SortDirection = SortDirection.None;
                }
            }

            // Runs the processor's filter over its data engine for this report with the distinct
            // flag set to true and returns the resulting table.
            return this.DashboardDataProcessor.ApplyFilter(
                this.DashboardDataProcessor.DataEngine, controlObj.ReportName, false, EnableDistinct).Table;
        }
    }
}
