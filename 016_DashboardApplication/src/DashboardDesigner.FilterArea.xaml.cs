/*
 * Builds the filter-area widgets of a dashboard report, either new from a schema field or from a
 * saved filter item being loaded. GetFilterItem turns an item type and schema info into a
 * FilterItemSerializer, reusing the display name and id of filterArea.PreviousControlInfo when one
 * is set. It then hands that item to AddControlToFilterArea, which creates the matching
 * DashboardEj control, attaches the data engine and report, and registers it on the report canvas
 * under its name. AddControlToFilterAreaDeserialize does the same for a stored FilterItem, copying
 * its saved settings and selections. For items whose widget version compares at or below a fixed
 * version string, it re-reads the selections through VersionCompatibility and, for date pickers,
 * rewrites stored date text into the client format, with CompareWidgetVersion supplying that
 * ordering.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using DashboardApplication.DashboardControls;
using DashboardApplication.Modules.Controls;
using DashboardApplication.Modules.SchemaDesigner;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.Dashboard;
using Syncfusion.Dashboard.Base.Serialization.Widgets.ComboBox;
using Syncfusion.Dashboard.Base.Serialization.Widgets.DatePicker;
using Syncfusion.Dashboard.Base.Serialization.Widgets.ListBox;
using Syncfusion.Dashboard.Base.Serialization.Widgets.RangeControl;
namespace DashboardApplication
{
    /// <summary>
    /// Interaction logic for DashboardDesigner.xaml
    /// </summary>
    public partial class DashboardDesigner
    {
        /// <summary>
        /// Builds the serializable description of a new filter widget and, as a side effect,
        /// creates the live control and adds it to currentDashboardReport. Each case follows the
        /// same two-way pattern and differs only in the name constant and WidgetType. The
        /// dataEngine argument is used only by being passed on to AddControlToFilterArea. The
        /// returned item carries the same Name and Id as the control registered on the canvas, so a
        /// caller can match the two.
        /// </summary>
        internal FilterItemSerializer GetFilterItem(ItemType type, SchemaInfo schemaInfo, RelationalEngine dataEngine, DashboardReport currentDashboardReport, DashboardFilterArea filterArea)
        {
            // This first instance is never returned: every case, including default, assigns a new
            // FilterItemSerializer before the return.
            var filterItem = new FilterItemSerializer();
            // Stays empty only until the switch runs, because every branch fills it from
            // GetDashboardItemName.
            string filterItemName = string.Empty;
            switch (type)
            {
                case ItemType.FilterComboBox:
                    // GetDashboardItemName is given the control-type constant and yields the name
                    // used both for the item and as the canvas key in AddControlCanvas.
                    filterItemName = GetDashboardItemName(ControlTypeConstants.EjFilterCombo);
                    // When PreviousControlInfo is set, the new widget takes over the earlier
                    // control's DisplayName and Id, so references keyed on that Id keep resolving.
                    // Only the generated Name is fresh. The DatasourceName always comes from the
                    // schema.
                    if (filterArea.PreviousControlInfo != null)
                    {
                        filterItem = new FilterItemSerializer
                                        {
                                            Name = filterItemName,
                                            DisplayName = filterArea.PreviousControlInfo.DisplayName,
                                            Id = filterArea.PreviousControlInfo.Id,
                                            WidgetType = ItemType.FilterComboBox,
                                            DatasourceName = schemaInfo.DataSourceName
                                        };
                    }
                    else
                    {
                        // With no previous control, the schema caption becomes the display name
                        // and a fresh Guid gives the widget its own identity.
                        filterItem = new FilterItemSerializer
                                        {
                                            Name = filterItemName,
                                            DisplayName = schemaInfo.Caption,
                                            Id = Guid.NewGuid(),
                                            WidgetType = ItemType.FilterComboBox,
                                            DatasourceName = schemaInfo.DataSourceName
                                        };
                    }
                    // Registers the control immediately, so by the time the item is returned, the
                    // report canvas already holds a matching widget.
                    AddControlToFilterArea(filterItem, dataEngine, currentDashboardReport);
                    break;
                // Same pattern as the combo box case, only with the range-slider name constant and
                // WidgetType.
                case ItemType.RangeSlider:
                    filterItemName = GetDashboardItemName(ControlTypeConstants.EjRangeSlider);
                    if (filterArea.PreviousControlInfo != null)
                    {
                        filterItem = new FilterItemSerializer
                                        {
                                            Name = filterItemName,
                                            DisplayName = filterArea.PreviousControlInfo.DisplayName,
                                            Id = filterArea.PreviousControlInfo.Id,
                                            WidgetType = ItemType.RangeSlider,
                                            DatasourceName = schemaInfo.DataSourceName
                                        };
                    }
                    else
                    {
                        filterItem = new FilterItemSerializer
                                        {
                                            Name = filterItemName,
                                            DisplayName = schemaInfo.Caption,
                                            Id = Guid.NewGuid(),
                                            WidgetType = ItemType.RangeSlider,
                                            DatasourceName = schemaInfo.DataSourceName
                                        };
                    }
                    AddControlToFilterArea(filterItem, dataEngine, currentDashboardReport);
                    break;
                // Same pattern, only with the date-picker name constant and WidgetType.
                case ItemType.DatePicker:
                    filterItemName = GetDashboardItemName(ControlTypeConstants.EjDatePicker);
                    if (filterArea.PreviousControlInfo != null)
                    {
                        filterItem = new FilterItemSerializer
                                        {
                                            Name = filterItemName,
                                            DisplayName = filterArea.PreviousControlInfo.DisplayName,
                                            Id = filterArea.PreviousControlInfo.Id,
                                            WidgetType = ItemType.DatePicker,
                                            DatasourceName = schemaInfo.DataSourceName
                                        };
                    }
                    else
                    {
                        filterItem = new FilterItemSerializer
                                        {
                                            Name = filterItemName,
                                            DisplayName = schemaInfo.Caption,
                                            Id = Guid.NewGuid(),
                                            WidgetType = ItemType.DatePicker,
                                            DatasourceName = schemaInfo.DataSourceName
                                        };
                    }
                    AddControlToFilterArea(filterItem, dataEngine, currentDashboardReport);
                    break;
                // Same pattern, only with the check-box name constant and WidgetType.
                case ItemType.CheckBox:
                    filterItemName = GetDashboardItemName(ControlTypeConstants.EjCheckBox);
                    if (filterArea.PreviousControlInfo != null)
                    {
                        filterItem = new FilterItemSerializer
                                        {
                                            Name = filterItemName,
                                            DisplayName = filterArea.PreviousControlInfo.DisplayName,
                                            Id = filterArea.PreviousControlInfo.Id,
                                            WidgetType = ItemType.CheckBox,
                                            DatasourceName = schemaInfo.DataSourceName
                                        };
                    }
                    else
                    {
                        filterItem = new FilterItemSerializer
                                        {
                                            Name = filterItemName,
                                            DisplayName = schemaInfo.Caption,
                                            Id = Guid.NewGuid(),
                                            WidgetType = ItemType.CheckBox,
                                            DatasourceName = schemaInfo.DataSourceName
                                        };
                    }
                    AddControlToFilterArea(filterItem, dataEngine, currentDashboardReport);
                    break;
                // Same pattern, only with the list-box name constant and WidgetType.
                case ItemType.ListBox:
                    filterItemName = GetDashboardItemName(ControlTypeConstants.EjListBox);
                    if (filterArea.PreviousControlInfo != null)
                    {
                        filterItem = new FilterItemSerializer
                                        {
                                            Name = filterItemName,
                                            DisplayName = filterArea.PreviousControlInfo.DisplayName,
                                            Id = filterArea.PreviousControlInfo.Id,
                                            WidgetType = ItemType.ListBox,
                                            DatasourceName = schemaInfo.DataSourceName
                                        };
                    }
                    else
                    {
                        filterItem = new FilterItemSerializer
                                        {
                                            Name = filterItemName,
                                            DisplayName = schemaInfo.Caption,
                                            Id = Guid.NewGuid(),
                                            WidgetType = ItemType.ListBox,
                                            DatasourceName = schemaInfo.DataSourceName
                                        };
                    }
                    AddControlToFilterArea(filterItem, dataEngine, currentDashboardReport);
                    break;
                // Any ItemType not listed above falls back to a filter combo box. The name
                // constant and the WidgetType are both set to FilterComboBox, so
                // AddControlToFilterArea will build a combo box.
                default:
                    filterItemName = GetDashboardItemName(ControlTypeConstants.EjFilterCombo);
                    if (filterArea.PreviousControlInfo != null)
                    {

                        filterItem = new FilterItemSerializer
                                        {
                                            Name = filterItemName,
                                            DisplayName = filterArea.PreviousControlInfo.DisplayName,
                                            Id = filterArea.PreviousControlInfo.Id,
                                            WidgetType = ItemType.FilterComboBox,
                                            DatasourceName = schemaInfo.DataSourceName
                                        };
                    }
                    else
                    {
                        filterItem = new FilterItemSerializer
                                        {
                                            Name = filterItemName,
                                            DisplayName = schemaInfo.Caption,
                                            Id = Guid.NewGuid(),
                                            WidgetType = ItemType.FilterComboBox,
                                            DatasourceName = schemaInfo.DataSourceName
                                        };
                    }
                    AddControlToFilterArea(filterItem, dataEngine, currentDashboardReport);
                    break;
            }
            // Returns the item created by whichever branch ran. Control creation has already
            // happened inside that branch.
            return filterItem;
        }

        /// <summary>
        /// The body reads no instance members, so the analyzer rule asking for a static method is
        /// suppressed and the method stays an instance member.
        /// </summary>
        [SuppressMessage("Microsoft.Performance",
        "CA1822:MarkMembersAsStatic")]
        public void AddControlToFilterArea(FilterItemSerializer filterItem, RelationalEngine dataEngine, DashboardReport currentDashboardReport)
        {
            // A report whose DashboardDisplayName is null or empty is treated as the global filter
            // area. For example, a report named "Sales" gives false, while an empty name gives
            // true.
            bool isInGlobalFilterArea = string.IsNullOrEmpty(currentDashboardReport.DashboardDisplayName);
            // Dispatch is on filterItem.WidgetType. There is no default branch, so any other type
            // creates nothing and leaves the report unchanged.
            switch (filterItem.WidgetType)
            {
                case ItemType.FilterComboBox:
                    // Tag mirrors Name, ControlType is the enum member's text, and IsInFilterArea
                    // is always true for controls built here. Selection settings are left at the
                    // control's own defaults because a new item has none.
                    DashboardEjFilterComboBox filterComboBox = new DashboardEjFilterComboBox
                                                {
                                                    Name = filterItem.Name,
                                                    Tag = filterItem.Name,
                                                    DisplayName = filterItem.DisplayName,
                                                    Id = filterItem.Id,
                                                    ControlType = RelationalControlType.FilterComboBox.ToString(),
                                                    IsInFilterArea = true,
                                                    IsInGlobalFilterArea = isInGlobalFilterArea,

                                                };
                    // In the global filter area, a new control ignores master filters. Outside it,
                    // IgnoreMasterFilter is left as the control initializes it. Each of the five
                    // cases repeats this rule.
                    if (filterComboBox.IsInGlobalFilterArea)
                    {
                        filterComboBox.IgnoreMasterFilter = true;
                    }
                    // The engine and report are assigned after construction and before
                    // registration, so the control is fully configured when it reaches the canvas.
                    filterComboBox.DataEngine = dataEngine;
                    filterComboBox.CurrentDashboardReport = currentDashboardReport;

                    // Registers the control on the report under its Name. That Name came from
                    // GetDashboardItemName when called through GetFilterItem.
                    currentDashboardReport.AddControlCanvas(filterComboBox.Name, filterComboBox);
                    break;

                case ItemType.RangeSlider:
                    // Range slider built with the same identity fields and the same global-area
                    // rule as the combo box. Slider type is not set here.
                    DashboardEjRangeSlider rangeSlider = new DashboardEjRangeSlider
                                                {
                                                    Name = filterItem.Name,
                                                    Tag = filterItem.Name,
                                                    DisplayName = filterItem.DisplayName,
                                                    Id = filterItem.Id,
                                                    ControlType = RelationalControlType.RangeSlider.ToString(),
                                                    IsInFilterArea = true,
                                                    IsInGlobalFilterArea = isInGlobalFilterArea

                                                };
                    if (rangeSlider.IsInGlobalFilterArea)
                    {
                        rangeSlider.IgnoreMasterFilter = true;
                    }
                    rangeSlider.DataEngine = dataEngine;
                    rangeSlider.CurrentDashboardReport = currentDashboardReport;


                    currentDashboardReport.AddControlCanvas(rangeSlider.Name, rangeSlider);
                    break;
                case ItemType.DatePicker:
                    // Date picker with the same identity fields and the same global-area rule.
                    // Date-range options keep the control's defaults.
                    DashboardEjDatePicker datePicker = new DashboardEjDatePicker
                                            {
                                                Name = filterItem.Name,
                                                Tag = filterItem.Name,
                                                DisplayName = filterItem.DisplayName,
                                                Id = filterItem.Id,
                                                ControlType = RelationalControlType.DatePicker.ToString(),
                                                IsInFilterArea = true,
                                                IsInGlobalFilterArea = isInGlobalFilterArea

                                            };
                    if (datePicker.IsInGlobalFilterArea)
                    {
                        datePicker.IgnoreMasterFilter = true;
                    }
                    datePicker.DataEngine = dataEngine;
                    datePicker.CurrentDashboardReport = currentDashboardReport;

                    currentDashboardReport.AddControlCanvas(datePicker.Name, datePicker);
                    break;
                case ItemType.CheckBox:
                    // Check box with the same identity fields and the same global-area rule.
                    DashboardEjCheckBox checkBox = new DashboardEjCheckBox
                                        {
                                            Name = filterItem.Name,
                                            Tag = filterItem.Name,
                                            DisplayName = filterItem.DisplayName,
                                            Id = filterItem.Id,
                                            ControlType = RelationalControlType.CheckBox.ToString(),
                                            IsInFilterArea = true,
                                            IsInGlobalFilterArea = isInGlobalFilterArea

                                        };
                    if (checkBox.IsInGlobalFilterArea)
                    {
                        checkBox.IgnoreMasterFilter = true;
                    }
                    checkBox.DataEngine = dataEngine;
                    checkBox.CurrentDashboardReport = currentDashboardReport;

                    currentDashboardReport.AddControlCanvas(checkBox.Name, checkBox);
                    break;
                case ItemType.ListBox:
                    // List box with the same identity fields and the same global-area rule.
                    DashboardEjListBox listBox = new DashboardEjListBox
                                            {
                                                Name = filterItem.Name,
                                                Tag = filterItem.Name,
                                                DisplayName = filterItem.DisplayName,
                                                Id = filterItem.Id,
                                                ControlType = RelationalControlType.ListBox.ToString(),
                                                IsInFilterArea = true,
                                                IsInGlobalFilterArea = isInGlobalFilterArea

                                            };
                    if (listBox.IsInGlobalFilterArea)
                    {
                        listBox.IgnoreMasterFilter = true;
                    }
                    listBox.DataEngine = dataEngine;
                    listBox.CurrentDashboardReport = currentDashboardReport;
                    currentDashboardReport.AddControlCanvas(listBox.Name, listBox);
                    break;
            }
        }


        /// <summary>
        /// Recreates a filter-area control from a saved FilterItem. Unlike AddControlToFilterArea,
        /// IgnoreMasterFilter, IsMasterFilter and IsInGlobalFilterArea are taken from the stored
        /// item instead of being derived from the report's display name. As in that method, types
        /// outside the five handled cases add nothing.
        /// </summary>
        [SuppressMessage("Microsoft.Performance",
        "CA1822:MarkMembersAsStatic")]
        public void AddControlToFilterAreaDeserialize(FilterItem filterItem, RelationalEngine dataEngine, DashboardReport currentDashboardReport)
        {
            // An item with no stored Version, or an empty one, is treated as having this version.
            // It therefore always satisfies the at-or-below comparison used later.
            string widgetVersion = "2.3.0.32";
            if (!string.IsNullOrEmpty(filterItem.Version))
            {
                // A non-empty stored Version replaces the default and decides whether the
                // selection migration below runs.
                widgetVersion = filterItem.Version;
            }
            // Threshold for migration: items whose version compares less than or equal to this
            // string have their selected values re-read through VersionCompatibility.
            string splitedWidgetVersion = "2.3.0.32";
            switch (filterItem.WidgetType)
            {
                case ItemType.FilterComboBox:
                    // The stored item is cast to its concrete panel type to reach the
                    // widget-specific settings. Every case reads members of the cast result.
                    var filterCombobox = filterItem as FilterPanelComboBox;
                    // Copies the combo box's saved selection behaviour (multiple selection, first
                    // item by default, default indices) and its filter relations, together with
                    // the selected filter values.
                    DashboardEjFilterComboBox filterComboBox = new DashboardEjFilterComboBox
                                                {
                                                    Name = filterItem.Name,
                                                    Tag = filterItem.Name,
                                                    DisplayName = filterItem.DisplayName,
                                                    Id = filterItem.Id,
                                                    ControlType = RelationalControlType.FilterComboBox.ToString(),
                                                    IsInFilterArea = true,
                                                    EnableMultipleSelection = filterCombobox.EnableMultipleSelection,
                                                    SelectFirstItemByDefault = filterCombobox.SelectFirstItemByDefault,
                                                    DefaultSelectedIndices = filterCombobox.DefaultSelectedIndices,
                                                    IgnoreMasterFilter = filterCombobox.IgnoreMasterFilter,
                                                    IsMasterFilter = filterCombobox.IsMasterFilter,
                                                    SelectedFilterInfo = filterCombobox.SelectedFilterValues,
                                                    IsInGlobalFilterArea = filterCombobox.IsInGlobalFilterPanel

                                                };

                    filterComboBox.DataEngine = dataEngine;
                    filterComboBox.CurrentDashboardReport = currentDashboardReport;

                    currentDashboardReport.AddControlCanvas(filterComboBox.Name, filterComboBox);
                    break;

                case ItemType.RangeSlider:
                    // Range slider: the saved RangeType text drives both the slider type and the
                    // IsRangeType flag.
                    var filterSlider = filterItem as FilterPanelSlider;
                    // Enum.Parse is case-sensitive here and throws ArgumentException if RangeType
                    // is not a SlideType member name. IsRangeType is true only when the parsed
                    // value is SlideType.range.
                    DashboardEjRangeSlider rangeSlider = new DashboardEjRangeSlider
                                                {
                                                    Name = filterItem.Name,
                                                    Tag = filterItem.Name,
                                                    DisplayName = filterItem.DisplayName,
                                                    Id = filterItem.Id,
                                                    ControlType = RelationalControlType.RangeSlider.ToString(),
                                                    IsInFilterArea = true,
                                                    SliderType = (Syncfusion.Dashboard.JavaScript.SlideType)Enum.Parse(
                                                                 typeof(Syncfusion.Dashboard.JavaScript.SlideType),
                                                                 filterSlider.Properties.RangeType),
                                                    IsRangeType = (Syncfusion.Dashboard.JavaScript.SlideType)Enum.Parse(
                                                                  typeof(Syncfusion.Dashboard.JavaScript.SlideType),
                                                                  filterSlider.Properties.RangeType) ==
                                                                  Syncfusion.Dashboard.JavaScript.SlideType.range,

                                                    IsMasterFilter = filterSlider.IsMasterFilter,
                                                    IgnoreMasterFilter = filterSlider.IgnoreMasterFilter,
                                                    SelectedFilterInfo = filterSlider.SelectedFilterValues,
                                                    IsInGlobalFilterArea = filterSlider.IsInGlobalFilterPanel

                                                };
                    rangeSlider.DataEngine = dataEngine;
                    rangeSlider.CurrentDashboardReport = currentDashboardReport;
                    // Migration for sliders needs three things: the item's ReportName must resolve
                    // in the report collection, that report must have at least one column element,
                    // and the widget version must compare at or below the threshold. For example,
                    // a stored version that compares lower than the threshold with a resolvable
                    // report and one column migrates, while a newer version keeps its stored
                    // selections.
                    if (rangeSlider.CurrentDashboardReport.Reports.FindReportByName(filterItem.ReportName) != null && rangeSlider.CurrentDashboardReport.Reports[
                                         filterItem.ReportName].ColumnElements.FirstOrDefault() != null && CompareWidgetVersion(widgetVersion, splitedWidgetVersion) <= 0)
                    {
                        // Clears the control's SelectedFilterInfo and refills it with the values
                        // VersionCompatibility derives from the item.
                        List<SelectedFilterValue> vers = VersionCompatibility.DeserializeSelectedFilterValues(filterItem);
                        rangeSlider.SelectedFilterInfo.Clear();
                        rangeSlider.SelectedFilterInfo.AddRange(vers);
                    }


                    // Registers the slider only after any migration, so the canvas receives the
                    // final selection list.
                    currentDashboardReport.AddControlCanvas(rangeSlider.Name, rangeSlider);
                    break;
                case ItemType.DatePicker:
                    // Date picker: besides copying settings, this case may rewrite stored date
                    // strings into the format the client control expects.
                    var filterDatePicker = filterItem as FilterPanelDatePicker;
                    // The stored ShowRangeView setting maps onto EnableDateRange.
                    // HighlightAvailableDates, ShowCustomDatePicker and LimitDates are copied
                    // under their own names.
                    DashboardEjDatePicker datePicker = new DashboardEjDatePicker
                                        {
                                            Name = filterItem.Name,
                                            Tag = filterItem.Name,
                                            DisplayName = filterItem.DisplayName,
                                            Id = filterItem.Id,
                                            ControlType = RelationalControlType.DatePicker.ToString(),
                                            IsInFilterArea = true,
                                            IsInGlobalFilterArea = filterDatePicker.IsInGlobalFilterPanel,
                                            IsMasterFilter = filterDatePicker.IsMasterFilter,
                                            IgnoreMasterFilter = filterDatePicker.IgnoreMasterFilter,
                                            HighlightAvailableDates = filterDatePicker.HighlightAvailableDates,
                                            ShowCustomDatePicker = filterDatePicker.ShowCustomDatePicker,
                                            LimitDates = filterDatePicker.LimitDates,
                                            EnableDateRange = filterDatePicker.ShowRangeView,
                                            SelectedFilterInfo = filterDatePicker.SelectedFilterValues
                                        };
                    if (widgetVersion != null)
                    {
                        // Unlike the slider, date pickers migrate on the version check alone,
                        // without looking up the report.
                        if (CompareWidgetVersion(widgetVersion, splitedWidgetVersion) <= 0)
                        {
                            List<SelectedFilterValue> vers = VersionCompatibility.DeserializeSelectedFilterValues(filterItem);
                            datePicker.SelectedFilterInfo.Clear();
                            datePicker.SelectedFilterInfo.AddRange(vers);
                        }
                        // Date normalization runs only when the item has stored values and the
                        // control's list is non-empty afterwards. All the inspection below looks
                        // at the first stored value only.
                        if (filterDatePicker.SelectedFilterValues != null && datePicker.SelectedFilterInfo.Count != 0)
                        {
                            // Runs for every non-STD format, and for STD only when the value holds
                            // two dates. A single STD date is left untouched.
                            if (filterDatePicker.SelectedFilterValues[0].DateFilterInfo.DateFormat != Syncfusion.Dashboard.Base.Data.DateTimeFormat.STD ||
                                (filterDatePicker.SelectedFilterValues[0].DateFilterInfo.DateFormat == Syncfusion.Dashboard.Base.Data.DateTimeFormat.STD &&
                                filterDatePicker.SelectedFilterValues[0].DateFilterInfo.DateFilterList.Count == 2))
                            {
                                DateTime outDate;
                                // Checks whether the first date already matches the current
                                // culture's short date pattern. That pattern is parsed with the
                                // invariant culture's format provider. If the match succeeds, no
                                // date is rewritten.
                                bool isConverted = DateTime.TryParseExact(filterDatePicker.SelectedFilterValues[0].DateFilterInfo.DateFilterList[0],
                                                     CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern,
                                                     CultureInfo.InvariantCulture,
                                                     DateTimeStyles.None, out outDate);
                                // Chooses the target text format: "yyyyMMdd" when the first column
                                // has a custom date applied and the format is YYYYMMDD,
                                // "dd/MM/yyyy" for DMY, "MM/dd/yyyy" for MDY, and otherwise the
                                // current culture's short date pattern. For example, under DMY a
                                // stored "yyyy-MM-dd HH:mm:ss" value is rewritten in
                                // day/month/year order.
                                string clientFormat = filterDatePicker.RelationalReport.ColumnElements[0].IsCustomDateApplied
                                    && filterDatePicker.SelectedFilterValues[0].DateFilterInfo.DateFormat == Syncfusion.Dashboard.Base.Data.DateTimeFormat.YYYYMMDD
                                                              ? "yyyyMMdd"
                                                              : filterDatePicker.SelectedFilterValues[0].DateFilterInfo.DateFormat == Syncfusion.Dashboard.Base.Data.DateTimeFormat.DMY
                                                              ? "dd/MM/yyyy"
                                                              : filterDatePicker.SelectedFilterValues[0].DateFilterInfo.DateFormat == Syncfusion.Dashboard.Base.Data.DateTimeFormat.MDY ? "MM/dd/yyyy"
                                                              : CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
                                // Only values that did not parse in the short date pattern are
                                // candidates for rewriting from the "yyyy-MM-dd HH:mm:ss" form.
                                if (!isConverted)
                                {
                                    // A single date and a two-date range are handled. Lists of any
                                    // other length stay as stored.
                                    if (filterDatePicker.SelectedFilterValues[0].DateFilterInfo.DateFilterList.Count == 1)
                                    {
                                        if (DateTime.TryParseExact(filterDatePicker.SelectedFilterValues[0].DateFilterInfo.DateFilterList[0], "yyyy-MM-dd HH:mm:ss",
                                            CultureInfo.InvariantCulture,
                                            DateTimeStyles.None, out outDate))
                                        {
                                            // Overwrites the entry in the stored item's list with
                                            // the same instant formatted in clientFormat. An entry
                                            // that is not in "yyyy-MM-dd HH:mm:ss" form keeps its
                                            // text.
                                            filterDatePicker.SelectedFilterValues[0].DateFilterInfo.DateFilterList[0] = DateTime.ParseExact(
                                        filterDatePicker.SelectedFilterValues[0].DateFilterInfo.DateFilterList[0],
                                        "yyyy-MM-dd HH:mm:ss",
                                        CultureInfo.InvariantCulture,
                                        DateTimeStyles.None).ToString(clientFormat, CultureInfo.InvariantCulture);
                                        }


                                    }
                                    else if (filterDatePicker.SelectedFilterValues[0].DateFilterInfo.DateFilterList.Count == 2)
                                    {
                                        // For a range, each bound is tested and converted on its
                                        // own, so one bound can be rewritten while the other stays
                                        // as stored.
                                        if (DateTime.TryParseExact(filterDatePicker.SelectedFilterValues[0].DateFilterInfo.DateFilterList[0],
                                            "yyyy-MM-dd HH:mm:ss",
                                            CultureInfo.InvariantCulture,
                                            DateTimeStyles.None, out outDate))
                                        {
                                            filterDatePicker.SelectedFilterValues[0].DateFilterInfo.DateFilterList[0] = DateTime.ParseExact(
                                            filterDatePicker.SelectedFilterValues[0].DateFilterInfo.DateFilterList[0],
                                            "yyyy-MM-dd HH:mm:ss",
                                            CultureInfo.InvariantCulture,
                                            DateTimeStyles.None).ToString(clientFormat, CultureInfo.InvariantCulture);
                                        }
                                        // Second bound of the range, handled the same way as the
                                        // first.
                                        if (DateTime.TryParseExact(
                                            filterDatePicker.SelectedFilterValues[0].DateFilterInfo.DateFilterList[1], "yyyy-MM-dd HH:mm:ss",
                                            CultureInfo.InvariantCulture,
                                            DateTimeStyles.None, out outDate))
                                        {
                                            filterDatePicker.SelectedFilterValues[0].DateFilterInfo.DateFilterList[1] = DateTime.ParseExact(
                                            filterDatePicker.SelectedFilterValues[0].DateFilterInfo.DateFilterList[1],
                                            "yyyy-MM-dd HH:mm:ss",
                                            CultureInfo.InvariantCulture,
                                            DateTimeStyles.None).ToString(clientFormat, CultureInfo.InvariantCulture);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Engine and report are attached after all selection handling, just before the
                    // picker goes onto the canvas.
                    datePicker.DataEngine = dataEngine;
                    datePicker.CurrentDashboardReport = currentDashboardReport;

                    currentDashboardReport.AddControlCanvas(datePicker.Name, datePicker);
                    break;
                case ItemType.CheckBox:
                    // Check box: radio-button mode and the select-all option come from the stored
                    // Properties.
                    var filterCheckbox = filterItem as FilterPanelCheckBox;

                    // ShowAsRadioButton and ShowSelectAll are copied along with the master-filter
                    // flags and the selected values. No version migration applies to this type.
                    DashboardEjCheckBox checkBox = new DashboardEjCheckBox
                                        {
                                            Name = filterItem.Name,
                                            Tag = filterItem.Name,
                                            DisplayName = filterItem.DisplayName,
                                            Id = filterItem.Id,
                                            ControlType = RelationalControlType.CheckBox.ToString(),
                                            IsInFilterArea = true,
                                            IsInGlobalFilterArea = filterCheckbox.IsInGlobalFilterPanel,
                                            ShowAsRadioButton = filterCheckbox.Properties.ShowAsRadioButton,
                                            ShowSelectAll = filterCheckbox.Properties.ShowSelectAll,
                                            IsMasterFilter = filterCheckbox.IsMasterFilter,
                                            IgnoreMasterFilter = filterCheckbox.IgnoreMasterFilter,
                                            SelectedFilterInfo = filterCheckbox.SelectedFilterValues

                                        };
                    checkBox.DataEngine = dataEngine;
                    checkBox.CurrentDashboardReport = currentDashboardReport;

                    currentDashboardReport.AddControlCanvas(checkBox.Name, checkBox);
                    break;
                case ItemType.ListBox:
                    // List box: multiple selection is represented on the control by showing check
                    // boxes.
                    var filterListBox = filterItem as FilterPanelListbox;
                    // ShowCheckBox takes its value from Properties.EnableMultipleSelection. No
                    // version migration applies to this type.
                    DashboardEjListBox listBox = new DashboardEjListBox
                                            {
                                                Name = filterItem.Name,
                                                Tag = filterItem.Name,
                                                DisplayName = filterItem.DisplayName,
                                                Id = filterItem.Id,
                                                ControlType = RelationalControlType.ListBox.ToString(),
                                                IsInFilterArea = true,
                                                IsInGlobalFilterArea = filterListBox.IsInGlobalFilterPanel,
                                                ShowCheckBox = filterListBox.Properties.EnableMultipleSelection,
                                                IsMasterFilter = filterListBox.IsMasterFilter,
                                                IgnoreMasterFilter = filterListBox.IgnoreMasterFilter,
                                                SelectedFilterInfo = filterListBox.SelectedFilterValues
                                            };
                    listBox.DataEngine = dataEngine;
                    listBox.CurrentDashboardReport = currentDashboardReport;
                    currentDashboardReport.AddControlCanvas(listBox.Name, listBox);
                    break;
            }
        }

        /// <summary>
        /// Orders two version strings, returning a negative, zero or positive value like CompareTo.
        /// </summary>
        private static int CompareWidgetVersion(string first, string second)
        {
            Version firstVersion;
            Version secondVersion;
            if (Version.TryParse(first, out firstVersion) && Version.TryParse(second, out secondVersion))
            {
                return firstVersion.CompareTo(secondVersion);
            }
            return first.CompareTo(second);
        }
    }
}
