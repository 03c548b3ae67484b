/*
 * Turns the filter panel of a dashboard report into serializable filter items and appends them to
 * the shared filterLayout field. It goes through each column of the report named after the filter
 * and finds the existing filter item for that column. When no item exists and deferred update is
 * on, it builds one from the active report. It then finds the live widget by the item's name and
 * copies its settings and selections into a matching FilterPanel* object. For each item it sets
 * the shared Report field and calls WrapReports, then reads Report.RelationalReport back into the
 * item.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;

using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.Dashboard;
using System.Security.Cryptography;
using System.Security.Principal;
using Syncfusion.DashboardDesigner.Security;
using DashboardApplication.ChildWindows.Model;

namespace DashboardApplication.Serialization
{
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Report;
    using Syncfusion.Dashboard.Base.Serialization.Widgets.RangeControl;
    using Syncfusion.Windows.Shared;
    using DashboardApplication.Serialization;
    using DashboardApplication.ViewModel;
    using DashboardApplication.DataConnection.ViewModel;
    using DashboardApplication.Modules.Controls;
    using Syncfusion.Dashboard.Base.Serialization.Widgets.ComboBox;
    using Syncfusion.Dashboard.Base.Serialization.Widgets.ListBox;
    using System.Globalization;
    using Syncfusion.Dashboard.Base.Serialization.Widgets.DatePicker;
    using DashboardApplication.Modules;
    using Syncfusion.Dashboard.Serialization;
    using Newtonsoft.Json.Linq;
    using Newtonsoft.Json;
    using DashboardApplication.DashboardControls;


    /// <summary>
    /// Represents the DashboardSerializer class, that performs the serialization and deserialization actions.
    /// </summary>
    internal partial class DashboardSerializer 
    {
        /// <summary>
        /// To wrap filter items.
        /// </summary>
        /// <param name="dashboardReport">Contains the instance of <see cref="DashboardReport"/></param>
        /// <param name="fromPublish">Contains the bool value</param>
        /// <param name="isBookMark">Contains the bool value</param>
        /// <param name="publishServerModel">Contains the instance of servermodel</param>
        [SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals")]
        internal void WrapFilterItem(DashboardReport dashboardReport, bool fromPublish, bool isBookMark, List<PublishServerModel> publishServerModel)
        {
            // Runs only when a report with a design panel is given. FilterLayout, Reports,
            // WidgetCollection and ActiveReport are read below without further null checks.
            if (dashboardReport != null && dashboardReport.DesignPanel != null)
            {
                // Copies the filter's identity into the shared filterLayout field, which collects
                // the serialized items in the loop below.
                filterLayout.FilterId = dashboardReport.FilterLayout.FilterId;
                filterLayout.FilterName = dashboardReport.FilterLayout.FilterName;
                filterLayout.Description = dashboardReport.FilterLayout.Description;
                // The columns to serialize come from the report whose name equals the filter name.
                // When no such report exists, nothing more is added to filterLayout.
                RelationalReport filterReport = dashboardReport.Reports.FindReportByName(filterLayout.FilterName);
                if (filterReport != null)
                {
                    // Items are added to filterLayout.FilterItems in the order of these columns,
                    // at most one per column.
                    foreach (SchemaInfo element in filterReport.ColumnElements)
                    {
                        // Building a missing item needs mainWindow and its DashboardDesigner. This
                        // flag makes sure mainWindow is present and deferred update is enabled
                        // before that path is taken.
                        bool needtoSetPropertes = mainWindow != null && mainWindow.EnableDeferUpdate && dashboardReport != null;
                        // Matches an existing item by comparing the first column of its relational
                        // report with this column's unique name. This assumes every existing item
                        // has at least one column element.
                        FilterItemSerializer finalElement = dashboardReport.FilterLayout.FilterItems.FirstOrDefault(i => (i.RelationalReport.ColumnElements[0].UniqueColumnName == element.UniqueColumnName));
                        // When no item matches and deferred update is off, finalElement stays null
                        // and the column is skipped at the check below.
                        if (finalElement == null && needtoSetPropertes)
                        {
                            finalElement = new FilterItemSerializer();
                            RelationalReport relationalReport = new RelationalReport();
                            // Collects every column of the active report whose data source and
                            // unique column name both match this column. ReportName is set inside
                            // the loop, so it stays unset when nothing matches.
                            foreach (SchemaInfo info in dashboardReport.ActiveReport.ColumnElements.Where(i => i.DataSourceName == element.DataSourceName && i.UniqueColumnName == element.UniqueColumnName))
                            {
                                relationalReport.ColumnElements.Add(info);
                                relationalReport.ReportName = dashboardReport.ActiveReport.ReportName;
                            }
                            // Data source name and column count are set even when no column
                            // matched, so the new report always carries them.
                            relationalReport.DataSourceName = element.DataSourceName;
                            relationalReport.ReportColumnCount = dashboardReport.ActiveReport.ReportColumnCount;
                            // Finds the widget whose Name equals the filter name. If none exists,
                            // the bare FilterItemSerializer created above is used unchanged.
                            FrameworkElement element1 = dashboardReport.WidgetCollection.Values.FirstOrDefault(i => (i.Name == dashboardReport.FilterLayout.FilterName));
                            // A fresh engine is the fallback. It is replaced only when the found
                            // widget really is a DashboardFilterArea.
                            RelationalEngine dataEngine = new RelationalEngine();
                            if (element1 != null)
                            {
                                // If the widget is not a filter area, filterArea is null and is
                                // passed to GetFilterItem as null, together with the fresh engine.
                                DashboardFilterArea filterArea = element1 as DashboardFilterArea;
                                if (filterArea != null)
                                {
                                    dataEngine = filterArea.DataEngine;
                                }
                                    
                                // Replaces the empty item created above with one built by the
                                // designer. The widget type is chosen from the column's data type,
                                // which decides which branch below handles it.
                                finalElement = mainWindow.DashboardDesigner.GetFilterItem(mainWindow.DashboardDesigner.GetFilterWidgetTypeBasedOnDataType(element), element,dataEngine,dashboardReport,filterArea);
                            }
                            // Whichever item was produced, it receives the relational report built
                            // from the active report's matching columns.
                            finalElement.RelationalReport = relationalReport;
                            // The active report name set in the loop is overwritten with the
                            // item's Name. This keeps it aligned with ReportName = widget.Name in
                            // the serialized items below.
                            finalElement.RelationalReport.ReportName = finalElement.Name;
                        }
                        // Each branch below looks up a widget by Name and casts it with 'as'. When
                        // no entry matches, FirstOrDefault returns a default pair whose Value is
                        // null. When the widget type differs, the cast gives null. In either case
                        // no item is added for that column.
                        if (finalElement != null)
                        {
                            // Range slider branch. The selected range is copied to the item, and
                            // date bounds are normalized to an invariant timestamp text.
                            if (finalElement.WidgetType == ItemType.RangeSlider)
                            {
                                //// Filter on EjRange Slider
                                DashboardEjRangeSlider widget = dashboardReport.WidgetCollection.FirstOrDefault(i => i.Value.Name == finalElement.Name).Value as DashboardEjRangeSlider; if (widget != null)
                                {
                                    //// staring the filter row
                                    FilterPanelSlider ejRangesliderItem = new FilterPanelSlider()
                                    {
                                        WidgetType = ItemType.RangeSlider,
                                        Name = widget.Name,
                                        Id = widget.Id,
                                        ReportName = widget.Name,
                                        DisplayName = finalElement.DisplayName,
                                        IsControlConfigured = widget.IsControlConfigured,
                                        IgnoreMasterFilter = widget.IgnoreMasterFilter,
                                        IsInFilterPanel = widget.IsInFilterArea,
                                        IsMasterFilter = widget.IsMasterFilter,
                                        IsInGlobalFilterPanel = widget.IsInGlobalFilterArea,
                                        Properties = new RangeSliderItemSettings()
                                        {
                                            StartValue = widget.Start,
                                            End = widget.End,
                                            RangeType = widget.SliderType.ToString(),
                                            Orientation = widget.SliderOrientation.ToString()
                                        }
                                    };

                                    // For the slider, the selection is copied whenever it is
                                    // non-empty, regardless of the data source dictionary. The
                                    // combo box, check box and list box branches copy it only
                                    // inside the data source block.
                                    if (widget.SelectedFilterInfo != null && widget.SelectedFilterInfo.Count > 0)
                                    {
                                        // Conversion writes into these cloned values. The widget's
                                        // SelectedFilterInfo is only read here.
                                        List<SelectedFilterValue> selectedValues = new List<SelectedFilterValue>();
                                        widget.SelectedFilterInfo.ForEach(selectedValue =>
                                        {
                                            selectedValues.Add(selectedValue.Clone() as SelectedFilterValue);
                                        });
                                        // Only the first selected value is converted. Both
                                        // DateFilterList[0] and DateFilterList[1] are read, so
                                        // that list must hold at least two entries.
                                        if (widget.IsDate)
                                        {
                                            // ParseExact accepts either an ISO-style yyyy-MM-dd
                                            // value or one in the current culture's short date
                                            // pattern. Text matching neither throws a
                                            // FormatException.
                                            string[] dateFormats = new string[] { "yyyy-MM-dd", CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern };
                                            // An empty or null bound is left as it is, so an
                                            // open-ended range keeps its missing side.
                                            if (!string.IsNullOrEmpty(selectedValues[0].DateFilterInfo.DateFilterList[0]))
                                            {
                                                // A value parsed without a time part is written back
                                                // as yyyy-MM-dd HH:mm:ss with a zero time, formatted
                                                // with the invariant culture.
                                                selectedValues[0].DateFilterInfo.DateFilterList[0] = DateTime.ParseExact(selectedValues[0].DateFilterInfo.DateFilterList[0], dateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                                            }
                                            if (!string.IsNullOrEmpty(selectedValues[0].DateFilterInfo.DateFilterList[1]))
                                            {
                                                selectedValues[0].DateFilterInfo.DateFilterList[1] = DateTime.ParseExact(selectedValues[0].DateFilterInfo.DateFilterList[1], dateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                                            }
                                        }
                                        // Clears any selection already on the new item before
                                        // adding, so the item holds exactly the widget's
                                        // selection.
                                        ejRangesliderItem.SelectedFilterValues.Clear();
                                        if (selectedValues != null) { ejRangesliderItem.SelectedFilterValues.AddRange(selectedValues); }
                                    }

                                    // Data source fields are filled only when the dictionary has
                                    // entries and the widget has an engine. Otherwise they stay at
                                    // their defaults.
                                    if (DataSourceWizardViewModel.RdbDictionary.Count != 0 && widget.DataEngine != null)
                                    {
                                        ejRangesliderItem.DataSource = widget.DataEngine.DataSourceName;
                                        ejRangesliderItem.DatasourceName = widget.DataEngine.DataSourceName;
                                        // The unique name is "DataSource_" followed by the
                                        // dictionary entry's DataSourceId, so an id of 7 gives
                                        // "DataSource_7". The entry is looked up by the engine's
                                        // data source name.
                                        ejRangesliderItem.UniqueDataSourceName = "DataSource_" + DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(ejRangesliderItem.DataSource)).Value.DataSourceId;
                                    }
                                    //// ending the filter row
                                    Report = new Report();
                                    // The item is attached to the freshly created Report before
                                    // WrapReports runs. Report is shared state that each branch
                                    // overwrites.
                                    Report.DashboardItem = ejRangesliderItem;
                                    // WrapReports works from the item's relational report and the
                                    // publish and bookmark flags passed into this method.
                                    WrapReports(finalElement.RelationalReport, fromPublish, isBookMark, publishServerModel);
                                    // The item's relational report is read back from the shared
                                    // Report after WrapReports, so this must follow that call.
                                    ejRangesliderItem.RelationalReport = Report.RelationalReport;
                                    // The item is appended only after its relational report is
                                    // set.
                                    filterLayout.FilterItems.Add(ejRangesliderItem);
                                }
                            }
                            else if (finalElement.WidgetType == ItemType.ComboBox)
                            {
                                //// Filter on EjFilterComboBox
                                DashboardEjFilterComboBox widget = dashboardReport.WidgetCollection.FirstOrDefault(i => i.Value.Name == finalElement.Name).Value as DashboardEjFilterComboBox;
                                // Combo box branch. It carries selection mode, default indices and
                                // selected values. Filter selections are added only inside the
                                // data source block below.
                                if (widget != null)
                                {
                                    //// staring the filter row
                                    FilterPanelComboBox ejComboItem = new FilterPanelComboBox()
                                    {
                                        WidgetType = ItemType.ComboBox,
                                        Name = widget.Name,
                                        Id = widget.Id,
                                        ReportName = widget.Name,
                                        EnableMultipleSelection = widget.EnableMultipleSelection,
                                        SelectFirstItemByDefault = widget.SelectFirstItemByDefault,
                                        DefaultSelectedIndices = widget.DefaultSelectedIndices,
                                        SelectedValues = widget.SelectedValues != null ? widget.SelectedValues : null,
                                        IsMasterFilter =widget.IsMasterFilter,
                                        IgnoreMasterFilter=widget.IgnoreMasterFilter,
                                        IsInFilterPanel=widget.IsInFilterArea,
                                        DisplayName=finalElement.DisplayName,
                                        IsControlConfigured=widget.IsControlConfigured,
                                        IsInGlobalFilterPanel=widget.IsInGlobalFilterArea
                                    };
                                    // Same data source rule as the slider: this runs only with a
                                    // non-empty dictionary and an engine on the widget.
                                    if (DataSourceWizardViewModel.RdbDictionary.Count != 0 && widget.DataEngine != null)
                                    {
                                        ejComboItem.DataSource = widget.DataEngine.DataSourceName;
                                        ejComboItem.DatasourceName = widget.DataEngine.DataSourceName;
                                        ejComboItem.UniqueDataSourceName = "DataSource_" + DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(ejComboItem.DataSource)).Value.DataSourceId;
                                        // Combo box selections are added as the widget's own
                                        // entries, with no cloning or date conversion.
                                        if (widget.SelectedFilterInfo != null && widget.SelectedFilterInfo.Count > 0)
                                        {
                                            ejComboItem.SelectedFilterValues.Clear();
                                            ejComboItem.SelectedFilterValues.AddRange(widget.SelectedFilterInfo);
                                        }
                                    }
                                    Report = new Report();
                                    Report.DashboardItem = ejComboItem;
                                    // Same order as the other branches: Report is set and given
                                    // the item, WrapReports runs, and then Report.RelationalReport
                                    // is read back.
                                    WrapReports(finalElement.RelationalReport, fromPublish, isBookMark, publishServerModel);
                                    ejComboItem.RelationalReport = Report.RelationalReport;
                                    filterLayout.FilterItems.Add(ejComboItem);
                                    //// ending the filter row
                                }
                            }
                            else if (finalElement.WidgetType == ItemType.DatePicker)
                            {
                                //// Filter on EjDatePicker
                                DashboardEjDatePicker widget = dashboardReport.WidgetCollection.FirstOrDefault(i => i.Value.Name == finalElement.Name).Value as DashboardEjDatePicker;
                                // Date picker branch. Selected dates are converted from the
                                // widget's display format to the invariant yyyy-MM-dd HH:mm:ss
                                // text.
                                if (widget != null)
                                {
                                    //// staring the filter row
                                    FilterPanelDatePicker ejDatePickerItem = new FilterPanelDatePicker()
                                    {
                                        WidgetType = ItemType.DatePicker,
                                        Name = widget.Name,
                                        Id = widget.Id,
                                        ReportName = widget.Name,
                                        ShowRangeView = widget.EnableDateRange,
                                        DisplayName=finalElement.DisplayName,
                                        IsControlConfigured=widget.IsControlConfigured,
                                        IsMasterFilter=widget.IsMasterFilter,
                                        IgnoreMasterFilter=widget.IgnoreMasterFilter,                                        
                                    };
                                    ejDatePickerItem.IsInFilterPanel = widget.IsInFilterArea;                                    
                                    ejDatePickerItem.HighlightAvailableDates = widget.HighlightAvailableDates;
                                    ejDatePickerItem.LimitDates = widget.LimitDates;
                                    ejDatePickerItem.ShowCustomDatePicker = widget.ShowCustomDatePicker;
                                    ejDatePickerItem.IsInGlobalFilterPanel = widget.IsInGlobalFilterArea;

                                    // As for the slider, the selection is copied whenever it is
                                    // non-empty, independent of the data source dictionary.
                                    if (widget.SelectedFilterInfo != null && widget.SelectedFilterInfo.Count > 0)
                                    {
                                        // Picks the parse format in this order. yyyyMMdd is used
                                        // when the item's first column has a custom YYYYMMDD
                                        // format. Otherwise dd/MM/yyyy is used for DDMMYYYY and
                                        // MM/dd/yyyy for MMDDYYYY. Any other format falls back to
                                        // the current culture's short date pattern.
                                        string dateFormat = finalElement.RelationalReport.ColumnElements[0].IsCustomDateApplied && finalElement.RelationalReport.ColumnElements[0].DateTimeFormat == DateTimeFormat.YYYYMMDD ? "yyyyMMdd" :
                                       (widget.SelectedFilterInfo[0].DateFilterInfo.DateFormat == DateTimeFormat.DDMMYYYY ? "dd/MM/yyyy" : widget.SelectedFilterInfo[0].DateFilterInfo.DateFormat == DateTimeFormat.MMDDYYYY ? "MM/dd/yyyy" :

                                       CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern);
                                        // Every selected value is cloned, but only the first one's
                                        // dates are converted below. The originals are read from
                                        // widget.SelectedFilterInfo.
                                        List<SelectedFilterValue> selectedValues = (widget.SelectedFilterInfo.Select(i => i.Clone() as SelectedFilterValue)).ToList();
                                        // Conversion is skipped for a Custom format unless it
                                        // holds exactly two entries. A non-Custom format is
                                        // converted with one or two entries. Any other count
                                        // leaves the cloned text as it is.
                                        if (widget.SelectedFilterInfo[0].DateFilterInfo.DateFormat != DateTimeFormat.Custom || (widget.SelectedFilterInfo[0].DateFilterInfo.DateFormat == DateTimeFormat.Custom && widget.SelectedFilterInfo[0].DateFilterInfo.DateFilterList.Count == 2))
                                        {
                                            // A single entry converts one date. For example, with
                                            // DDMMYYYY a dd/MM/yyyy string becomes yyyy-MM-dd text
                                            // with a 00:00:00 time. Text that does not fit
                                            // dateFormat throws a FormatException.
                                            if (widget.SelectedFilterInfo[0].DateFilterInfo.DateFilterList.Count == 1)
                                            {
                                                selectedValues[0].DateFilterInfo.DateFilterList[0] = DateTime.ParseExact(widget.SelectedFilterInfo[0].DateFilterInfo.DateFilterList[0], dateFormat,
                                                     CultureInfo.InvariantCulture, DateTimeStyles.None).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);

                                            }
                                            else if (widget.SelectedFilterInfo[0].DateFilterInfo.DateFilterList.Count == 2)
                                            {
                                                // Two entries are treated as the start and end of a
                                                // range and are converted with the same format.
                                                selectedValues[0].DateFilterInfo.DateFilterList[0] = DateTime.ParseExact(widget.SelectedFilterInfo[0].DateFilterInfo.DateFilterList[0], dateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                                                selectedValues[0].DateFilterInfo.DateFilterList[1] = DateTime.ParseExact(widget.SelectedFilterInfo[0].DateFilterInfo.DateFilterList[1], dateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                                            }
                                        }
                                        // The item ends up with the cloned values, including any
                                        // that were converted.
                                        ejDatePickerItem.SelectedFilterValues.Clear();
                                        ejDatePickerItem.SelectedFilterValues.AddRange(selectedValues);
                                    }
                                    // Data source fields follow the same rule and unique-name form
                                    // as in the other branches.
                                    if (DataSourceWizardViewModel.RdbDictionary.Count != 0 && widget.DataEngine != null)
                                    {
                                        ejDatePickerItem.DataSource = widget.DataEngine.DataSourceName;
                                        ejDatePickerItem.DatasourceName = widget.DataEngine.DataSourceName;
                                        ejDatePickerItem.UniqueDataSourceName = "DataSource_" + DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(ejDatePickerItem.DataSource)).Value.DataSourceId;
                                    }
                                    // The date picker item is attached to a new Report before
                                    // WrapReports, and its relational report is read back after
                                    // the call.
                                    Report = new Report();
                                    Report.DashboardItem = ejDatePickerItem;
                                    WrapReports(finalElement.RelationalReport, fromPublish, isBookMark, publishServerModel);
                                    ejDatePickerItem.RelationalReport = Report.RelationalReport;
                                    filterLayout.FilterItems.Add(ejDatePickerItem);
                                    //// ending the filter row
                                }

                            }
                            else if (finalElement.WidgetType == ItemType.CheckBox)
                            {
                                //// filters on EjCheckBox
                                DashboardEjCheckBox widget = dashboardReport.WidgetCollection.FirstOrDefault(i => i.Value.Name == finalElement.Name).Value as DashboardEjCheckBox;
                                // Check box branch. It carries the radio-button and select-all
                                // settings. Selections are added only inside the data source
                                // block.
                                if (widget != null)
                                {
                                    //// staring the filter row
                                    FilterPanelCheckBox ejCheckBoxItem = new FilterPanelCheckBox()
                                    {
                                        WidgetType = ItemType.CheckBox,
                                        Name = widget.Name,
                                        Id = widget.Id,
                                        ReportName = widget.Name,
                                        IgnoreMasterFilter = widget.IgnoreMasterFilter,
                                        IsMasterFilter = widget.IsMasterFilter,
                                        DisplayName=finalElement.DisplayName,
                                        IsInFilterPanel=widget.IsInFilterArea,
                                        IsControlConfigured = widget.IsControlConfigured,
                                        IsInGlobalFilterPanel=widget.IsInGlobalFilterArea,
                                        Properties = new CheckBoxSettings() { ShowAsRadioButton = widget.ShowAsRadioButton, ShowSelectAll = widget.ShowSelectAll }
                                    };
                                    // Without dictionary entries or an engine, neither the data
                                    // source fields nor the selections are set for the check box.
                                    if (DataSourceWizardViewModel.RdbDictionary.Count != 0 && widget.DataEngine != null)
                                    {
                                        ejCheckBoxItem.DataSource = widget.DataEngine.DataSourceName;
                                        ejCheckBoxItem.DatasourceName = widget.DataEngine.DataSourceName;
                                        ejCheckBoxItem.UniqueDataSourceName = "DataSource_" + DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(ejCheckBoxItem.DataSource)).Value.DataSourceId;
                                        // The widget's selection entries are added directly,
                                        // without cloning.
                                        if (widget.SelectedFilterInfo != null && widget.SelectedFilterInfo.Count > 0)
                                        {
                                            ejCheckBoxItem.SelectedFilterValues.Clear();
                                            ejCheckBoxItem.SelectedFilterValues.AddRange(widget.SelectedFilterInfo);
                                        }
                                    }
                                    // Same Report set, wrap and read-back order as the other
                                    // filter kinds.
                                    Report = new Report();
                                    Report.DashboardItem = ejCheckBoxItem;
                                    WrapReports(finalElement.RelationalReport, fromPublish, isBookMark, publishServerModel);
                                    ejCheckBoxItem.RelationalReport = Report.RelationalReport;
                                    filterLayout.FilterItems.Add(ejCheckBoxItem);
                                    //// ending the filter row
                                }
                            }
                            else if (finalElement.WidgetType == ItemType.ListBox)
                            {
                                //// filter on EjListBox
                                DashboardEjListBox widget = dashboardReport.WidgetCollection.FirstOrDefault(i => i.Value.Name == finalElement.Name).Value as DashboardEjListBox;
                                // List box branch. VisibleItemCount is raised to at least 3, so a
                                // stored 2 becomes 3 and 5 stays 5. The multiple-selection setting
                                // comes from the widget's ShowCheckBox.
                                if (widget != null)
                                {
                                    //// staring the filter row
                                    FilterPanelListbox ejListBoxItem = new FilterPanelListbox()
                                    {
                                        WidgetType = ItemType.ListBox,
                                        Name = widget.Name,
                                        Id = widget.Id,
                                        ReportName = widget.Name,
                                        IsMasterFilter=widget.IsMasterFilter,
                                        IgnoreMasterFilter=widget.IgnoreMasterFilter,
                                        DisplayName=finalElement.DisplayName,
                                        IsInFilterPanel=widget.IsInFilterArea,
                                        IsControlConfigured=widget.IsControlConfigured,
                                        IsInGlobalFilterPanel = widget.IsInGlobalFilterArea,
                                        VisibleItemCount = finalElement.VisibleItemCount < 3 ? 3 : finalElement.VisibleItemCount,
                                        Properties = new ListBoxItemProperties() { EnableMultipleSelection = widget.ShowCheckBox, SelectedValues = widget.SelectedValues != null ? widget.SelectedValues : null }
                                    };
                                    // Unlike the other branches, only DataSource is set here.
                                    // DatasourceName is not assigned for the list box.
                                    if (DataSourceWizardViewModel.RdbDictionary.Count != 0 && widget.DataEngine != null)
                                    {
                                        ejListBoxItem.DataSource = widget.DataEngine.DataSourceName;
                                        ejListBoxItem.UniqueDataSourceName = "DataSource_" + DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(ejListBoxItem.DataSource)).Value.DataSourceId;
                                        // Selections are added only when the data source block
                                        // runs, as with the combo box and check box.
                                        if (widget.SelectedFilterInfo != null && widget.SelectedFilterInfo.Count > 0)
                                        {
                                            ejListBoxItem.SelectedFilterValues.Clear();
                                            ejListBoxItem.SelectedFilterValues.AddRange(widget.SelectedFilterInfo);
                                        }
                                    }
                                    Report.DashboardItem = ejListBoxItem;
                                    // The item is attached to a new Report before WrapReports, as
                                    // in the other branches.
                                    Report = new Report();
                                    Report.DashboardItem = ejListBoxItem;
                                    // The list box item's relational report is read back from the
                                    // shared Report after this call.
                                    WrapReports(finalElement.RelationalReport, fromPublish, isBookMark, publishServerModel);
                                    ejListBoxItem.RelationalReport = Report.RelationalReport;
                                    // The list box item is the last kind handled. A WidgetType
                                    // outside these five adds nothing for the column.
                                    filterLayout.FilterItems.Add(ejListBoxItem);
                                    //// ending the filter row
                                }
                            }
                        }
                    }
                }
            }
        }
    }      
}
