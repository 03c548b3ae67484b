/*
 * Produces the client payload for a combo box filter, either a dashboard combo box (GetData) or a
 * filter-panel combo box (GetFilterPanelData). Each entry point finds the relational report by the
 * item's report name and takes that report's first column element as the schema. The item's
 * RowSpan then decides the data path: GetFilterComboBoxDataOnDemand and
 * GetArrangedFilterComboBoxData, or the data processor's list box loader. The result gets
 * serialized "ConfigInfo" and "DynamicData" entries. While building the rows, default selections
 * are turned into SelectedFilterValue entries on the item and in the processor's shared
 * CorrectedFilterData list, so DashboardDataProcessor must be set before any call.
 */
namespace Syncfusion.DashboardService.DashboardWidgets
{
    #region AcceptedNamespacesForResolversAttributes

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Linq;
    using System.ServiceModel;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Base.Filter;
    using Syncfusion.Dashboard.Base.Report;
    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.Dashboard.Base.Serialization.Widgets.ComboBox;
    using Syncfusion.Dashboard.Base.Serialization.Widgets.DatePicker;
    using Syncfusion.Dashboard.Base.Serialization.Widgets.ListBox;
    using Syncfusion.Dashboard.Base.Serialization.Widgets.RangeControl;
    using Syncfusion.DashboardService;
    using Syncfusion.DashboardService.Model;
    using Syncfusion.DashboardService.Properties;

    #endregion AcceptedNamespacesForResolversAttributes

    /// <summary>
    /// Combo box widget
    /// </summary>
    public class FilterComboBoxWidget : IFactory
    {
        /// <summary>
        /// Initializes a new instance of the FilterComboBoxWidget class
        /// </summary>
        public FilterComboBoxWidget()
        {
            // The defaults ask for pages of 100 items covering positions 1 to 100 with virtual
            // scrolling on. GetFilterComboBoxDataOnDemand takes the paged path only when
            // IsFromVirtualScrolling is also set.
            this.VirtualScrollingSettings = new ControlVirtualScrollingSettings();
            this.VirtualScrollingSettings.CountPerPage = 100;
            this.VirtualScrollingSettings.Start = 1;
            this.VirtualScrollingSettings.End = 100;
            this.VirtualScrollingSettings.IsVirtualScrolling = true;
        }
        
        /// <summary>
        /// Gets or sets dashboard item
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
        /// Gets or sets document's settings of virtual scrolling.
        /// </summary>
        public ControlVirtualScrollingSettings VirtualScrollingSettings { get; set; }

        /// <summary>
        /// Gets or sets document's settings based on control.
        /// </summary>
        public ControlDrilldownSettings ControlDrilldownSettings { get; set; }

        /// <summary>
        /// Gets or sets document's data processor.
        /// </summary>
        public DashboardDataProcessor DashboardDataProcessor { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this is reload.
        /// </summary>
        public bool IsLoad { get; set; }

        /// <summary>
        /// Gets or sets AllowFilterSettings.
        /// </summary>
        public AllowFilterSettings AllowFilterSettings { get; set; }

        /// <summary>
        /// Gets the client object data.
        /// </summary>
        /// <returns>Widget data</returns>
        public Dictionary<string, object> GetData()
        { 
            // DashboardItem must hold a ComboBoxItem, because controlObj's members are read
            // directly further down.
            var dic = new Dictionary<string, object>();
            var controlObj = this.DashboardItem as ComboBoxItem;
            // These empty objects are the fallbacks used when there is no data engine or when the
            // report lookup finds nothing, so later code has an object to read from.
            var schema = new SchemaInfo();
            var currentReport = new RelationalReport();
            string columnName = string.Empty;
            string rowName = string.Empty;
            List<SelectedFilterValue> selectedFilterValues = null;
            // The report, schema and names are resolved only when a data engine exists; otherwise
            // the empty defaults above stay in place.
            if (this.DashboardDataProcessor.DataEngine != null)
            {
                // With the null-coalescing fallback, currentReport is never null after this line;
                // at worst it is the empty report created above.
                currentReport = this.DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(controlObj.ReportName) ?? currentReport;
                // Normalizes the item's name through VersionCompatibility and writes it to the
                // item and the report, so later lookups by controlObj.ReportName match the
                // report's name.
                this.UpdateReportName(currentReport);
                if (currentReport != null)
                {
                    this.DashboardDataProcessor.UpdateServerDateTimeFormat(currentReport.ColumnElements);
                }

                // The first column element is the combo box's field. The column name is
                // upper-cased with spaces removed, so "Order Date" becomes "ORDERDATE".
                schema = currentReport != null && currentReport.ColumnElements.Count > 0 ? currentReport.ColumnElements[0] : schema;
                columnName = (schema != null && schema.UniqueColumnName != null) ? schema.UniqueColumnName.ToUpperInvariant().Replace(" ", string.Empty) : string.Empty;
                // Unlike columnName, rowName is upper-cased but keeps its spaces, so "Ship City"
                // becomes "SHIP CITY".
                rowName = (currentReport != null && currentReport.RowElements.Count > 0) ? currentReport.RowElements[0].UniqueColumnName.ToUpperInvariant() : string.Empty;
            }

            List<SchemaInfo> filterColumns;
            // Without SettingsWithTitle no data is loaded: dic stays empty and gets only the
            // ConfigInfo and DynamicData entries below.
            if (this.DashboardDataProcessor.XmlDashboardsPackageObject.SettingsWithTitle != null && currentReport != null)
            {
                string version = this.DashboardDataProcessor.XmlDashboardsPackageObject.SettingsWithTitle.Version;
                const string PreviousVersionRowSpan = "2.3.0.32";
                if ((DashboardDataProcessor.CompareVersions(version, PreviousVersionRowSpan) <= 0) ? controlObj.RowSpan <= 1 : controlObj.RowSpan <= 2)
                {
                    // The combo box path may replace dic entirely with a not-configured result, or
                    // add a "Data" entry to it.
                    dic = this.GetFilterComboBoxDataOnDemand(controlObj, dic, currentReport, schema, columnName);
                }
                else
                {
                    // The report is looked up again here, with the same fallback as above.
                    currentReport = this.DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(controlObj.ReportName) ?? currentReport;
                    // The schema and column name are refreshed only when the report has column
                    // elements; otherwise the earlier values are kept.
                    if (currentReport.ColumnElements.Count > 0)
                    {
                        schema = currentReport.ColumnElements[0];
                        columnName = schema.UniqueColumnName.ToUpperInvariant().Replace(" ", string.Empty);
                    }

                    // The dictionary returned by the processor's list box loader becomes the
                    // result.
                    dic = this.DashboardDataProcessor.GetListBoxDataOnDemand(controlObj.EnableMultipleSelection, controlObj, dic, schema, currentReport);
                }
            }

            // Row elements come first, then column elements. Only the count is used, as
            // ColumnCount: one row field plus one column field gives 2.
            filterColumns = currentReport.RowElements.Count == 0 ? currentReport.ColumnElements : currentReport.RowElements.Concat(currentReport.ColumnElements).ToList();

            if (controlObj.SelectedFilterValues != null && controlObj.SelectedFilterValues.Count != 0)
            {
                // Each stored selection's column name is normalized in place the same way as
                // columnName ("Order Date" to "ORDERDATE"), so it matches the TableName sent to
                // the client. This changes the item's own list.
                for (int i = 0; i < controlObj.SelectedFilterValues.Count; i++)
                {
                    controlObj.SelectedFilterValues[i].UniqueColumnName = controlObj.SelectedFilterValues[i].UniqueColumnName.ToUpperInvariant().Replace(" ", string.Empty);
                }

                // The item's own list, not a copy, is reformatted to the server date and time
                // formats and then serialized as DynamicData.
                selectedFilterValues = controlObj.SelectedFilterValues;
                DashboardDataProcessor.SetCurrentCultureStandardDateFormat(selectedFilterValues, this.DashboardDataProcessor.ServerDateFormat, this.DashboardDataProcessor.ServerTimeFormat);
            }

            // On load the client only needs the report name; otherwise the full layout and field
            // configuration is sent.
            if (this.IsLoad)
            {
                dic.Add("ConfigInfo", this.DashboardDataProcessor.Serializer.Serialize(new { ReportName = controlObj.ReportName }));
            }
            else
            {
                // For a DateTime field the axis key is the upper-cased column name with spaces and
                // parentheses removed, so "Year(Order Date)" becomes "YEARORDERDATE".
                // IsDoubleHeight is true only for RowSpan 3 or more. IsDateTimePicker marks
                // relative date fields.
                dic.Add("ConfigInfo", this.DashboardDataProcessor.Serializer.Serialize(new
                {
                    XAxisDataType = schema.DataType == "DateTime" ? schema.UniqueColumnName.ToUpperInvariant().Replace(" ", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty) : null,
                    YAxisDataType = (currentReport.RowElements.Count > 0 && currentReport.RowElements[0].DataType == "DateTime") ? currentReport.RowElements[0].UniqueColumnName.ToUpperInvariant().Replace(" ", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty) : null,
                    ColumnCount = filterColumns.Count,
                    Row = controlObj.Row,
                    Col = controlObj.Column,
                    HeightInPixel = DashboardDataProcessor.GetPageNumber(controlObj.Row),
                    PageName = controlObj.ReportName,
                    EnableMultipleSelection = controlObj.EnableMultipleSelection,
                    SelectFirstItemByDefault = controlObj.SelectFirstItemByDefault,
                    ShowHeader = controlObj.ShowHeader,
                    Caption = schema.Caption,
                    TableName = columnName,
                    YAxisName = (currentReport.RowElements.Count > 0 ? rowName : null),
                    IsDoubleHeight = controlObj.RowSpan > 2,
                    IsMasterFilter = controlObj.IsMasterFilter,
                    IsDateTimePicker = schema.DateTimeFormat == DateTimeFormat.Relative,
                    IsLinked = controlObj.IsLinked,
                    ControlLinkData = DashboardDataProcessor.GetControlLinkData(controlObj.IsLinked, controlObj.DashboardLinks, currentReport.ColumnElements)
                }));
            }

            // selectedFilterValue is null when the item has no stored selections.
            dic.Add("DynamicData", this.DashboardDataProcessor.Serializer.Serialize(new
            {
                selectedFilterValue = selectedFilterValues
            }));
            return dic;
        }

        /// <summary>
        /// Gets the client object data.
        /// </summary>
        /// <returns>Widget data</returns>
        public Dictionary<string, object> GetFilterPanelData()
        {
            // Follows the same flow as GetData, but for FilterPanelComboBox. It has no version
            // rule and no name normalization, and it adds a Layout entry, PageSize and TotalCount.
            var dic = new Dictionary<string, object>();
            var controlObj = FilterPanelComboBox;
            var schema = new SchemaInfo();
            var currentReport = new RelationalReport();
            string columnName = string.Empty;
            List<SelectedFilterValue> selectedFilterValues = null;
            // The row is overwritten with the item's index in the filter panel before anything
            // else, so Layout and ConfigInfo report the panel position.
            controlObj.Row = this.DashboardDataProcessor.GetFilterPanelItemIndex(controlObj.ReportName);
            if (this.DashboardDataProcessor.DataEngine != null)
            {
                // As in GetData, the fallback makes currentReport non-null from here on.
                currentReport = this.DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(controlObj.ReportName) ?? currentReport;
                if (currentReport != null)
                {
                    this.DashboardDataProcessor.UpdateServerDateTimeFormat(currentReport.ColumnElements);
                }

                // The first column element is the field. Its name is upper-cased with spaces
                // removed for TableName.
                schema = currentReport != null && currentReport.ColumnElements.Count > 0 ? currentReport.ColumnElements[0] : schema;
                columnName = (schema != null && schema.UniqueColumnName != null) ? schema.UniqueColumnName.ToUpperInvariant().Replace(" ", string.Empty) : string.Empty;
            }

            // The threshold here is fixed at RowSpan 1, and unlike GetData no SettingsWithTitle
            // check gates loading.
            if (controlObj.RowSpan <= 1)
            {
                dic = this.GetFilterComboBoxDataOnDemand(controlObj, dic, currentReport, schema, columnName);
            }
            else
            {
                // On the list box path the report is looked up again with the same fallback.
                currentReport = this.DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(controlObj.ReportName) ?? currentReport;
                if (currentReport.ColumnElements.Count > 0)
                {
                    schema = currentReport.ColumnElements[0];
                    columnName = schema.UniqueColumnName.ToUpperInvariant().Replace(" ", string.Empty);
                }

                // The processor's list box loader replaces dic with its own dictionary.
                dic = this.DashboardDataProcessor.GetListBoxDataOnDemand(controlObj.EnableMultipleSelection, controlObj, dic, schema, currentReport);
            }

            // Only the count of these columns is sent, as ColumnCount.
            List<SchemaInfo> filterColumns = currentReport.RowElements.Count == 0 ? currentReport.ColumnElements : currentReport.RowElements.Concat(currentReport.ColumnElements).ToList();

            //// To update string date as default value as std DateTime format type
            if (controlObj.SelectedFilterValues != null && controlObj.SelectedFilterValues.Count != 0)
            {
                // Unlike GetData, the selections' UniqueColumnName values are not normalized
                // before being reformatted to server date and time formats.
                selectedFilterValues = controlObj.SelectedFilterValues;
                DashboardDataProcessor.SetCurrentCultureStandardDateFormat(selectedFilterValues, this.DashboardDataProcessor.ServerDateFormat, this.DashboardDataProcessor.ServerTimeFormat);
            }

            // Layout carries position, spans, name, master-filter flag, the Id as a string, report
            // name and display name, using the panel row set above.
            dic.Add("Layout", this.DashboardDataProcessor.Serializer.Serialize(new LayoutInformation(controlObj.Row, controlObj.Column, controlObj.ColumnSpan, controlObj.RowSpan, controlObj.Name, controlObj.IsMasterFilter, controlObj.Id.ToString(), controlObj.ReportName, controlObj.DisplayName)));
            if (this.IsLoad)
            {
                // The cast to FilterItem supplies VisibleItemCount as the client page size, both
                // on load and on full configuration.
                dic.Add("ConfigInfo", this.DashboardDataProcessor.Serializer.Serialize(new
                {
                    ReportName = controlObj.ReportName,
                    PageSize = ((FilterItem)controlObj).VisibleItemCount
                }));
            }
            else
            {

                // YAxisName here is the first row field upper-cased with spaces removed, unlike
                // GetData, which keeps the spaces.
                dic.Add("ConfigInfo", this.DashboardDataProcessor.Serializer.Serialize(new
                {
                    XAxisDataType = schema.DataType == "DateTime" ? schema.UniqueColumnName.ToUpperInvariant().Replace(" ", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty) : null,
                    YAxisDataType = ((currentReport.RowElements.Count > 0) && (currentReport.RowElements[0].DataType == "DateTime")) ? currentReport.RowElements[0].UniqueColumnName.ToUpperInvariant().Replace(" ", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty) : null,
                    ColumnCount = filterColumns.Count,
                    YAxisName = (currentReport.RowElements.Count > 0 ? currentReport.RowElements[0].UniqueColumnName.ToUpperInvariant().Replace(" ", string.Empty) : null),
                    Row = controlObj.Row,
                    Col = controlObj.Column,
                    PageName = controlObj.ReportName,
                    EnableMultipleSelection = controlObj.EnableMultipleSelection,
                    SelectFirstItemByDefault = controlObj.SelectFirstItemByDefault,
                    ShowHeader = controlObj.ShowHeader,
                    Caption = schema.Caption,
                    TableName = columnName,
                    IsDoubleHeight = controlObj.RowSpan > 2,
                    IsMasterFilter = controlObj.IsMasterFilter,
                    IsDateTimePicker = schema.DateTimeFormat == DateTimeFormat.Relative,
                    IsLinked = controlObj.IsLinked,
                    PageSize = ((FilterItem)controlObj).VisibleItemCount,
                    ControlLinkData = DashboardDataProcessor.GetControlLinkData(controlObj.IsLinked, controlObj.DashboardLinks, currentReport.ColumnElements)
                }));

            }

            // TotalCount is read from the data processor's VirtualScrollingSettings, not from this
            // widget's own VirtualScrollingSettings.
            dic.Add("DynamicData", this.DashboardDataProcessor.Serializer.Serialize(new
            {
                selectedFilterValue = selectedFilterValues,
                TotalCount = this.DashboardDataProcessor.VirtualScrollingSettings.TotalCount
            }));
            return dic;
        }

        /// <summary>
        /// Get data bound to filterpanel combobox.
        /// </summary>
        /// <param name="currentReport">Relational report info.</param>
        /// <param name="schema">Schema info.</param>
        /// <param name="columnName">Column name.</param>
        /// <param name="controlObj">Dash board item.</param>
        /// <param name="isFromVirtualScrolling">Is from virtualscrolling.</param>
        /// <param name="allowFilterData">Allow filter data.</param>
        /// <param name="isContain">Is Consisted</param>
        /// <param name="selectedItems">Selected Items</param>
        /// <param name="hasNull">Has Null</param>
        /// <param name="hasEmpty">Has Empty</param>
        /// <returns>Ordered Data</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.Convert.ToInt32(System.String)")]
        internal List<object> GetArrangedFilterComboBoxData(RelationalReport currentReport, SchemaInfo schema, string columnName, DashboardItem controlObj, bool isFromVirtualScrolling, List<AllowFilterData> allowFilterData, bool isContain, List<string> selectedItems, bool hasNull, bool hasEmpty)
        {
            // dataSource1 collects first-column values. dataSource collects second-column values
            // when the report has row elements. dataSource2 collects them when it has none and the
            // table has more than one column.
            var resultData = new List<object>();
            var dataSource = new List<object>();
            var dataSource1 = new List<object>();
            var dataSource2 = new List<object>();
            var filterColumns = new List<SchemaInfo>();
            var displayMemberValues = new List<string>();
            var valueMemberValues = new List<string>();
            var data = new List<SelectedFilterValue>();
            // The report is looked up again by name and may be null. It is used for building
            // filter info, while currentReport decides row handling.
            var report = this.DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(controlObj.ReportName);
            // currentItem is null when DashboardItem is not a ComboBoxItem, for example on the
            // filter-panel path, so only the cBox branch below runs.
            var currentItem = (this.DashboardItem as ComboBoxItem);
            // Default selection applies unless DefaultSelectedControls has an entry for this
            // report. If several entries match, the last one's IsFirstItemByDefault wins.
            bool defaultSelectionRequired = true;
            if (this.DashboardDataProcessor.DefaultSelectedControls != null)
            {
                for (int i = 0; i < this.DashboardDataProcessor.DefaultSelectedControls.Count; i++)
                {
                    if (this.DashboardDataProcessor.DefaultSelectedControls[i].ReportName == controlObj.ReportName)
                    {
                        defaultSelectionRequired = this.DashboardDataProcessor.DefaultSelectedControls[i].IsFirstItemByDefault;
                    }
                }
            }

            // Relative date fields list their fixed RelativeDateItems instead of querying the data
            // engine.
            if (schema.DataType == "DateTime" && schema.DateTimeFormat == DateTimeFormat.Relative)
            {
                if (schema.RelativeDateItems != null)
                {
                    // Default selection needs four things: the processor is not clearing,
                    // SelectFirstItemByDefault is set, indices are present, and no
                    // DefaultSelectedControls entry turns it off.
                    if (!this.DashboardDataProcessor.IsClear && controlObj.SelectFirstItemByDefault && controlObj.DefaultSelectedIndices != null && defaultSelectionRequired)
                    {
                        // On this path DefaultSelectedIndices is parsed as one integer, so "2"
                        // selects the third relative item. A value such as "0,1" makes
                        // Convert.ToInt32 throw FormatException.
                        int selectedIndex = Convert.ToInt32(controlObj.DefaultSelectedIndices);
                        displayMemberValues.Add(schema.RelativeDateItems[selectedIndex].DisplayText);
                        // Only display values are collected here, so FilterValueUpdate builds
                        // filter info for the column element alone.
                        this.FilterValueUpdate(report, displayMemberValues, valueMemberValues, controlObj);
                    }
                    else if (this.DashboardDataProcessor.IsClear)
                    {
                        // Clearing empties the selections on whichever of the two item kinds is
                        // present.
                        if (currentItem != null)
                        {
                            currentItem.SelectedFilterValues.Clear();
                        }

                        if (this.FilterPanelComboBox != null)
                        {
                            this.FilterPanelComboBox.SelectedFilterValues.Clear();
                        }
                    }

                    // Each relative item's DisplayText fills value, displayMember, valueMember and
                    // IsChecked. These entries carry no rowName.
                    schema.RelativeDateItems.ForEach(item =>
                    {
                        resultData.Add(new { value = item.DisplayText, displayMember = item.DisplayText, valueMember = item.DisplayText, tableName = columnName, data = new { IsChecked = item.DisplayText } });
                    });
                    // The total count equals the number of relative items, for example 5 items
                    // gives 5.
                    this.VirtualScrollingSettings.TotalCount = resultData.Count;
                }
            }
            else
            {
                // The processor returns the filtered table and, through the out parameter, the
                // columns it holds. Paging and search arguments pass straight through.
                DataTable result = this.DashboardDataProcessor.GetProcessedCheckBoxDDLData(controlObj, out filterColumns, isFromVirtualScrolling, allowFilterData, isContain, selectedItems, hasNull, hasEmpty);
                FilterPanelComboBox cBox = this.FilterPanelComboBox;
                string rowName;
                if (currentItem != null)
                {
                    if (!this.DashboardDataProcessor.IsClear && controlObj.SelectFirstItemByDefault && controlObj.DefaultSelectedIndices != null && defaultSelectionRequired)
                    {
                        string[] index = null;
                        string[] defaultSelectedIndices = null;
                        int lastIndex = 0;
                        // With multiple selection, indices are comma-separated and may contain
                        // ranges: "0-2,5" selects rows 0, 1, 2 and 5. A range's upper end may
                        // exceed the table; those rows are skipped.
                        if (currentItem.EnableMultipleSelection)
                        {
                            defaultSelectedIndices = controlObj.DefaultSelectedIndices.Split(',');
                            for (int i = 0; i < defaultSelectedIndices.Length; i++)
                            {
                                index = defaultSelectedIndices[i].Split('-');
                                if (index.Length >= 2)
                                {
                                    int firstIndex = Convert.ToInt32(index[0]);
                                    lastIndex = Convert.ToInt32(index[1]);
                                    for (int j = firstIndex; j <= lastIndex; j++)
                                    {
                                        if (result.Rows.Count > j)
                                        {
                                            GetDefaultselectedValue(currentReport, displayMemberValues, valueMemberValues, result, controlObj, j);
                                        }
                                    }
                                }
                                else
                                {
                                    // Single indices go straight to GetDefaultselectedValue, which
                                    // skips indices at or beyond the row count.
                                    GetDefaultselectedValue(currentReport, displayMemberValues, valueMemberValues, result, controlObj, Convert.ToInt32(defaultSelectedIndices[i]));
                                }
                            }
                        }
                        else
                        {
                            // Single selection still splits on commas, so "1,3" collects both rows
                            // when they exist.
                            foreach (string selectedIndex in controlObj.DefaultSelectedIndices.Split(','))
                            {
                                int idx = Convert.ToInt32(selectedIndex);
                                if (result.Rows.Count > idx)
                                {
                                    GetDefaultselectedValue(currentReport, displayMemberValues, valueMemberValues, result, controlObj, idx);
                                }
                            }
                        }

                        // Nothing is recorded when no default index hit a row.
                        if (displayMemberValues.Count > 0)
                        {
                            if (report.ColumnElements.Count > 0)
                            {
                                // Column-element filter info is built from the display values.
                                // When the report has no column element, data stays empty.
                                data = GetFilterInfo(displayMemberValues, report.ColumnElements[0], controlObj);
                            }

                            if (report.RowElements.Count > 0 && report.ColumnElements.Count > 0)
                            {
                                // The row field's filter info is built from the second-column
                                // values and appended after the column entry.
                                data.AddRange(GetFilterInfo(valueMemberValues, report.RowElements[0], controlObj));
                            }

                            // A master filter replaces every earlier CorrectedFilterData entry
                            // for this report before adding the new entries.
                            if (controlObj.IsMasterFilter)
                            {
                                this.DashboardDataProcessor.CorrectedFilterData.RemoveAll(i => i.ReportName == report.ReportName);
                                this.DashboardDataProcessor.CorrectedFilterData.AddRange(data);
                            }
                            // The entries are appended to the item's selections without clearing
                            // them first. A non-master item leaves CorrectedFilterData untouched
                            // here, unlike FilterValueUpdate.
                            currentItem.SelectedFilterValues.AddRange(data);
                        }
                    }
                    else if (this.DashboardDataProcessor.IsClear)
                    {
                        currentItem.SelectedFilterValues.Clear();
                    }
                }

                // The panel branch reuses displayMemberValues and valueMemberValues as left by the
                // branch above; they are not reset between the two branches.
                if (cBox != null)
                {
                    if (!this.DashboardDataProcessor.IsClear && controlObj.SelectFirstItemByDefault && controlObj.DefaultSelectedIndices != null && defaultSelectionRequired)
                    {
                        string[] index = null;
                        string[] defaultSelectedIndices = null;
                        int lastIndex = 0;
                        if (cBox.EnableMultipleSelection)
                        {
                            defaultSelectedIndices = controlObj.DefaultSelectedIndices.Split(',');
                            for (int i = 0; i < defaultSelectedIndices.Length; i++)
                            {
                                index = defaultSelectedIndices[i].Split('-');
                                if (index.Length >= 2)
                                {
                                    int firstIndex = Convert.ToInt32(index[0]);
                                    lastIndex = Convert.ToInt32(index[1]);
                                    for (int j = firstIndex; j <= lastIndex; j++)
                                    {
                                        if (result.Rows.Count > j)
                                        {
                                            GetDefaultselectedValue(currentReport, displayMemberValues, valueMemberValues, result, controlObj, j);
                                        }
                                    }
                                }
                                else
                                {
                                    GetDefaultselectedValue(currentReport, displayMemberValues, valueMemberValues, result, controlObj, Convert.ToInt32(defaultSelectedIndices[i]));
                                }
                            }
                        }
                        else
                        {
                            foreach (string selectedIndex in controlObj.DefaultSelectedIndices.Split(','))
                            {
                                int idx = Convert.ToInt32(selectedIndex);
                                if (result.Rows.Count > idx)
                                {
                                    GetDefaultselectedValue(currentReport, displayMemberValues, valueMemberValues, result, controlObj, idx);
                                }
                            }
                        }

                        // For the panel item, FilterValueUpdate replaces this report's
                        // CorrectedFilterData entries whether or not it is a master filter.
                        this.FilterValueUpdate(report, displayMemberValues, valueMemberValues, controlObj);
                    }
                    else if (this.DashboardDataProcessor.IsClear)
                    {
                        cBox.SelectedFilterValues.Clear();
                    }
                }

                //// To update custom date format values for combobox
                if (report != null && report.ColumnElements.Count > 0 && report.ColumnElements[0].IsCustomDateApplied)
                {
                    // When the report's first column uses a custom date format, the table values
                    // are replaced with the formatted ones before conversion.
                    result = RelationalEngine.AdvancedCustomDateFormatValues(result, filterColumns);
                }

                // columnName is recomputed from the returned columns, overriding the parameter, so
                // filterColumns must have at least one entry.
                columnName = filterColumns[0].UniqueColumnName.ToUpperInvariant().Replace(" ", string.Empty);
                rowName = string.Empty;
                if (currentReport.RowElements.Count > 0)
                {
                    rowName = currentReport.RowElements[0].UniqueColumnName.ToUpperInvariant().Replace(" ", string.Empty);
                }

                if (result.Rows.Count != 0)
                {
                    // Each row is split into the lists above. DBNull becomes "(Null)" and an empty
                    // or whitespace value becomes "(Blanks)", the same placeholders
                    // GetDefaultselectedValue uses.
                    IEnumerator enumerator = result.Rows.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        var dr = enumerator.Current as DataRow;
                        if (currentReport.ColumnElements.Count > 0)
                        {
                            object obj = dr.ItemArray[0];
                            if (obj is DBNull)
                            {
                                dataSource1.Add("(Null)");
                            }
                            else if (string.IsNullOrWhiteSpace(obj.ToString()))
                            {
                                dataSource1.Add("(Blanks)");
                            }
                            else
                            {
                                dataSource1.Add(obj.ToString());
                            }

                            // The second column counts as a value column only when the table has
                            // more than one column and the report has no row element.
                            if (result.Columns.Count > 1 && currentReport.RowElements.Count == 0)
                            {
                                object obj1 = dr.ItemArray[1];
                                if (obj1 is DBNull)
                                {
                                    dataSource2.Add("(Null)");
                                }
                                else if (string.IsNullOrWhiteSpace(obj1.ToString()))
                                {
                                    dataSource2.Add("(Blanks)");
                                }
                                else
                                {
                                    dataSource2.Add(obj1.ToString());
                                }
                            }
                        }

                        // With a row element, the second column always holds that field's value.
                        if (currentReport.RowElements.Count > 0)
                        {
                            object obj1 = dr.ItemArray[1];
                            if (obj1 is DBNull)
                            {
                                dataSource.Add("(Null)");
                            }
                            else if (string.IsNullOrWhiteSpace(obj1.ToString()))
                            {
                                dataSource.Add("(Blanks)");
                            }
                            else
                            {
                                dataSource.Add(obj1.ToString());
                            }
                        }
                    }

                    // With a row field, value is the first column and both members are the second.
                    // The row ["USA", "Seattle"] gives value "USA" and displayMember "Seattle",
                    // plus rowName.
                    if ((dataSource1 != null) && (dataSource != null) && (dataSource1.Count > 0) && (dataSource.Count > 0))
                    {
                        for (int i = 0; i < dataSource1.Count; i++)
                        {
                            resultData.Add(new { value = dataSource1[i].ToString(), displayMember = dataSource[i].ToString(), valueMember = dataSource[i].ToString(), tableName = columnName, rowName = rowName, data = new { IsChecked = dataSource1[i].ToString() } });
                        }
                    }
                    else if (dataSource2 != null && dataSource2.Count > 0)
                    {
                        // With two columns and no row field, value is the second column and both
                        // members are the first. The row ["Seattle", 42] gives value "42" and
                        // displayMember "Seattle".
                        for (int i = 0; i < dataSource1.Count; i++)
                        {
                            resultData.Add(new { value = dataSource2[i].ToString(), displayMember = dataSource1[i].ToString(), valueMember = dataSource1[i].ToString(), tableName = columnName, data = new { IsChecked = dataSource1[i].ToString() } });
                        }
                    }
                    else
                    {
                        // With a single column, the one value fills value, displayMember,
                        // valueMember and IsChecked.
                        for (int i = 0; i < dataSource1.Count; i++)
                        {
                            resultData.Add(new { value = dataSource1[i].ToString(), displayMember = dataSource1[i].ToString(), valueMember = dataSource1[i].ToString(), tableName = columnName, data = new { IsChecked = dataSource1[i].ToString() } });
                        }
                    }
                }
            }

            // An empty table gives an empty list. For relative dates the list holds one entry per
            // relative item.
            return resultData;
        }

        /// <summary>
        /// Updates Filter Value
        /// </summary>
        /// <param name="report">Report to be created with setting</param>
        /// <param name="displayMembers">Display members info</param>
        /// <param name="valueMembers">Value members info</param>
        /// <param name="obj">Dash board item</param>
        private void FilterValueUpdate(RelationalReport report, List<string> displayMembers, List<string> valueMembers, DashboardItem obj)
        {
            // Nothing happens when the report is null. Otherwise display values map to the column
            // element and value-member values map to the row element, each only when that list is
            // non-empty.
            var data = new List<SelectedFilterValue>();
            if (report != null)
            {
                if (report.ColumnElements.Count > 0 && displayMembers.Count > 0)
                {
                    data.AddRange(GetFilterInfo(displayMembers, report.ColumnElements[0], obj));
                }

                if (report.RowElements.Count > 0 && valueMembers.Count > 0)
                {
                    data.AddRange(GetFilterInfo(valueMembers, report.RowElements[0], obj));
                }

                // Every earlier entry for this report is replaced.
                this.DashboardDataProcessor.CorrectedFilterData.RemoveAll(i => i.ReportName == report.ReportName);
                this.DashboardDataProcessor.CorrectedFilterData.AddRange(data);
                // The entries are appended to the item's existing selections without clearing
                // them.
                obj.SelectedFilterValues.AddRange(data);
            }
        }

        /// <summary>
        /// Update member values
        /// </summary>
        /// <param name="currentReport">Relational report info</param>
        /// <param name="displayMemberValues">Display member info</param>
        /// <param name="valueMemberValues">Value member info</param>
        /// <param name="resultTable">Result table info</param>
        /// <param name="controlObj">DashBoard item info</param>
        /// <param name="index">Count value</param>
        private static void GetDefaultselectedValue(RelationalReport currentReport, List<string> displayMemberValues, List<string> valueMemberValues, DataTable resultTable, DashboardItem controlObj, int index)
        {
            // Indices at or beyond the row count add nothing, so callers can pass out-of-range
            // defaults without a check.
            if (resultTable.Rows.Count > 0 && resultTable.Rows.Count > index)
            {
                // The placeholders match the ones used when the rows are listed, so a
                // default-selected "(Null)" matches the row shown to the client.
                object obj = resultTable.Rows[index].ItemArray[0];
                if (obj is DBNull)
                {
                    displayMemberValues.Add("(Null)");
                }
                else if (string.IsNullOrWhiteSpace(obj.ToString()))
                {
                    displayMemberValues.Add("(Blanks)");
                }
                else
                {
                    displayMemberValues.Add(obj.ToString());
                }

                // A second value is read only when the report has a row element, which keeps
                // valueMemberValues aligned with the row field.
                if (currentReport.RowElements.Count > 0)
                {
                    object obj1 = resultTable.Rows[index].ItemArray[1];
                    if (obj1 is DBNull)
                    {
                        valueMemberValues.Add("(Null)");
                    }
                    else if (string.IsNullOrWhiteSpace(obj1.ToString()))
                    {
                         valueMemberValues.Add("(Blanks)");
                    }
                    else
                    {
                        valueMemberValues.Add(obj1.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Update report for old versions
        /// </summary>
        /// <param name="report">Relational report info</param>
        /// <param name="dashboardItem">Dash board object info</param>
        public void UpdateOldReports(RelationalReport report, object dashboardItem)
        {
            // dashboardItem must be a ComboBoxItem, because its members are read directly.
            var currentItem = (dashboardItem as ComboBoxItem);
            // Older items stored SelectedValues. They are converted only when no
            // SelectedFilterValues exist yet.
            if (currentItem.SelectedFilterValues == null || currentItem.SelectedFilterValues.Count == 0)
            {
                if (currentItem.SelectedValues != null && currentItem.SelectedValues.Count > 0)
                {
                    // A null list is created first, then cleared and filled with the values
                    // converted from SelectedValues for the given report.
                    currentItem.SelectedFilterValues = currentItem.SelectedFilterValues ?? new List<SelectedFilterValue>();
                    currentItem.SelectedFilterValues.Clear();
                    currentItem.SelectedFilterValues.AddRange(VersionCompatibility.UpdateSelectedFilterValues(currentItem, report));
                }
            }
        }

        /// <summary>
        /// Gets filter info.
        /// </summary>
        /// <param name="selectedItems">Selected items info</param>
        /// <param name="schemaInfos">Schema info</param>
        /// <param name="controlObj">DashbBoard item info</param>
        /// <returns>Selected Filter value list</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.Convert.ToDouble(System.Object)", Justification = "This is not a format related.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "list contains schema information")]
        public List<SelectedFilterValue> GetFilterInfo(List<string> selectedItems, SchemaInfo schemaInfos, DashboardItem controlObj)
        {
            // The result holds one entry, or none when the schema is null. PointIndex and
            // SeriesIndex are always 0.
            List<SelectedFilterValue> data = new List<SelectedFilterValue>();
            if (schemaInfos != null)
            {
                var selectedFilterValue = new SelectedFilterValue
                {
                    UniqueColumnName = schemaInfos.UniqueColumnName,
                    ReportName = controlObj.ReportName,
                    PointIndex = 0,
                    SeriesIndex = 0,
                    Name = string.Empty
                };

                // For DateTime fields the distinct values go to both the display list and the
                // filter list. With Standard format only the filter list is converted through
                // GetDateTimeFormat, skipping null and "(Null)"; the display list keeps the
                // original text.
                if (schemaInfos.DataType == "DateTime")
                {
                    selectedFilterValue.DateFilterInfo = new DateFilter();
                    selectedFilterValue.DateFilterInfo.DisplayDateFilterList.AddRange(selectedItems.Distinct().ToList());
                    selectedFilterValue.DateFilterInfo.DateFilterList.AddRange(selectedItems.Distinct().ToList());
                    selectedFilterValue.IsStdDateTime = (schemaInfos.DateTimeFormat == DateTimeFormat.Standard);
                    selectedFilterValue.DateFilterInfo.DateFormat = schemaInfos.DateTimeFormat;
                    for (int j = 0; j < selectedFilterValue.DateFilterInfo.DateFilterList.Count; j++)
                    {
                        if (selectedFilterValue.DateFilterInfo.DateFilterList[j] != null && selectedFilterValue.DateFilterInfo.DateFilterList[j] != "(Null)")
                        {
                            selectedFilterValue.DateFilterInfo.DateFilterList[j] = selectedFilterValue.DateFilterInfo.DateFormat == DateTimeFormat.Standard ? DashboardDataProcessor.GetDateTimeFormat(selectedFilterValue.DateFilterInfo.DateFilterList[j]) : selectedFilterValue.DateFilterInfo.DateFilterList[j];
                        }
                    }
                }
                else if (schemaInfos.CustomColumnType == FieldType.Measure)
                {
                    selectedFilterValue.MeasureFilterInfo = new MeasureFilters();
                    selectedFilterValue.MeasureFilterInfo.Values.AddRange(new List<double>());
                    foreach (string item in selectedItems.Distinct())
                    {
                        double value;
                        if (double.TryParse(item, NumberStyles.Any, CultureInfo.CurrentCulture, out value))
                        {
                            selectedFilterValue.MeasureFilterInfo.Values.Add(value);
                        }
                    }

                    selectedFilterValue.MeasureFilterInfo.Conditions = NumberFilterOption.Equals;
                }
                else
                {
                    // Dimension filters keep every item, including duplicates, and use the
                    // Contains condition.
                    selectedFilterValue.DimensionFilterInfo = new DimensionFilter();
                    selectedFilterValue.DimensionFilterInfo.Text.AddRange(selectedItems);
                    selectedFilterValue.DimensionFilterInfo.Conditions = TextFilterOption.Contains;
                }

                data.Add(selectedFilterValue);
            }

            return data;
        }

        /// <summary>
        /// Get filter combobox data on demand.
        /// </summary>
        /// <param name="controlObj">DashBoard item info</param>
        /// <param name="dic">Generic collection info</param>
        /// <param name="currentReport">Relational report info</param>
        /// <param name="schema">Schema info</param>
        /// <param name="columnName">Column name info</param>
        /// <returns>Filter comboBox on demand</returns>
        private Dictionary<string, object> GetFilterComboBoxDataOnDemand(DashboardItem controlObj, Dictionary<string, object> dic, RelationalReport currentReport, SchemaInfo schema, string columnName)
        {
            // A null DataSource replaces the caller's dictionary with the processor's
            // not-configured result.
            if (controlObj.DataSource == null)
            {
                return this.DashboardDataProcessor.SetWidgetNotConfigured(controlObj);
            }

            // A report with no column fields throws ServerException when the data source is
            // shared; otherwise it returns the not-configured result.
            if (currentReport.ColumnElements.Count == 0)
            {
                if (this.DashboardDataProcessor.HasSharedDataSource)
                {
                    throw new ServerException(Resources.ServerError);
                }

                return this.DashboardDataProcessor.SetWidgetNotConfigured(controlObj);
            }

            // Because && binds tighter than ||, the paged path runs either when all three
            // virtual-scrolling checks hold, or when AllowFilterSettings is present and asks for
            // rearranged or filtered data.
            if (this.VirtualScrollingSettings != null && this.VirtualScrollingSettings.IsVirtualScrolling && this.VirtualScrollingSettings.IsFromVirtualScrolling
                || this.AllowFilterSettings != null && (this.AllowFilterSettings.IsFromRearrangeData || this.AllowFilterSettings.AllowFilterData != null))
            {
                // The paged path wraps the items with the total count, formatted as a
                // current-culture string, in ComboBoxData and serializes it with Json.NET.
                // IsAllowFiltering is passed on as isContain.
                dic.Add(
                "Data",
                Newtonsoft.Json.JsonConvert.SerializeObject(new ComboBoxData(Convert.ToString(this.VirtualScrollingSettings.TotalCount, System.Globalization.CultureInfo.CurrentCulture),
                    this.GetArrangedFilterComboBoxData(currentReport, schema, columnName, controlObj, true, this.AllowFilterSettings.AllowFilterData, this.VirtualScrollingSettings.IsAllowFiltering, this.AllowFilterSettings.SelectedItems, this.AllowFilterSettings.HasNull, this.AllowFilterSettings.HasEmpty))));
            }
            else
            {
                // The unpaged path serializes the plain item list with the processor's serializer,
                // with no total count and no search arguments.
                dic.Add("Data", this.DashboardDataProcessor.Serializer.Serialize(this.GetArrangedFilterComboBoxData(currentReport, schema, columnName, controlObj, false, null, false, null, false, false)));
            }

            return dic;
        }

        /// <summary>
        /// UpdateReportName.
        /// </summary>
        /// <param name="report"> Relational report info</param>
        public void UpdateReportName(RelationalReport report)
        {
            // DashboardItem must be a ComboBoxItem, and report must not be null. The normalized
            // name is written to the item's Name and ReportName and to the report, keeping all
            // three equal.
            var controlObj = this.DashboardItem as ComboBoxItem;
            var reportName = VersionCompatibility.UpdateControlName(controlObj.Name);
            controlObj.Name = reportName;
            controlObj.ReportName = reportName;
            report.ReportName = reportName;
        }
    }
}
