/*
 * Builds the right-click menu for a schema field button and assigns it to the button's
 * ContextMenu. The choice of items depends on the hosting widget's control type, the filter panel
 * type, whether the data engine connects to SSAS, the field's data type and the custom widget
 * state. A common block adds sorting and filtering items. A DateTime block adds relative-date,
 * grouping and display items and then returns early, and later branches build their own menus for
 * range navigators, date pickers and range sliders. Clicks are handled by the class's
 * menuItem_Click handler, except relative-date entries, which use relativeDateMenuItem_Click.
 */
#region DllImports
using DashboardApplication.DashboardControls;
using DashboardApplication.Modules.Controls;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Serialization;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
#endregion
namespace DashboardApplication.Modules.SchemaDesigner
{
    public partial class RelationalSplitButton : Button
    {

        #region Private Methods

        /// <summary>
        /// Reads both the schemaInfo argument (IsFilter, AxisType, ActualDataType, DataType) and
        /// the SchemaInfoNode member when picking items. Paths through the DateTime block assign
        /// the menu and return. Every other path falls through to the single assignment at the end,
        /// so a host that matches no block still gets a menu, an empty one, rather than keeping
        /// whatever menu it had.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals")]
        private void GetDimensionSetting(Syncfusion.Dashboard.Base.Data.SchemaInfo schemaInfo, Button button)
        {
            // This menu stays empty for hosts that skip the common block, and it is the one
            // assigned when no later branch adds anything.
            ContextMenu contextMenu = new ContextMenu();
            // dataFieldType starts as a non-null default instance. For a custom widget it becomes
            // the first data field whose DisplayName equals Host.CustomAxisType, or null when none
            // matches. The custom-widget checks below test it for null and read its Max to tell
            // whether the field slot takes exactly one field.
            DataFields dataFieldType = new DataFields();
            if (this.Host.CustomWidgetKey != Guid.Empty)
            {
                // Looks the widget up by Host.CustomWidgetKey in the CustomWidgets collection of
                // the application's main window, cast to MainWindow.
                dataFieldType = (Application.Current.MainWindow as MainWindow).CustomWidgets[Host.CustomWidgetKey].DataFields.FirstOrDefault((i => i.DisplayName == this.Host.CustomAxisType));
            }
            // Hosts that get the common sort and filter items. Because && binds tighter than ||,
            // FilterArea qualifies only with a combo box or selection-button panel, and Card only
            // when the field's axis is Measure or Indicator. Range navigators, range sliders and
            // date pickers never enter and keep the empty menu.
            if ((this.Host.ControlType == RelationalControlType.Grid) || (this.Host.ControlType == RelationalControlType.TreeMap)
        || (this.Host.ControlType == RelationalControlType.TagCloud) || (this.Host.ControlType == RelationalControlType.Grid) ||
        (this.Host.ControlType == RelationalControlType.PivotGrid) || (this.Host.ControlType == RelationalControlType.FilterComboBox) ||
        (this.Host.ControlType == RelationalControlType.FilterArea) && (FilterPanelType == ItemType.DashboardEjFilterComboBox ||
        FilterPanelType == ItemType.DashboardMultiSelectionFilterButton || FilterPanelType == ItemType.DashboardSingleSelectionFilterButton) ||
        (this.Host.ControlType == RelationalControlType.Gauge) || (this.Host.ControlType == RelationalControlType.Chart) || (this.Host.ControlType == RelationalControlType.ComparisonChart)
        || (this.Host.ControlType == RelationalControlType.LinearGauge) || (this.Host.ControlType == RelationalControlType.BulletGraph) || (this.Host.ControlType == RelationalControlType.ProportionChart)
        || (this.Host.ControlType == RelationalControlType.Card) && (schemaInfo.AxisType == Syncfusion.Dashboard.Base.Data.AxisType.Measure || schemaInfo.AxisType == Syncfusion.Dashboard.Base.Data.AxisType.Indicator)
        || (this.Host.ControlType == RelationalControlType.BubbleMap) || (this.Host.ControlType == RelationalControlType.ChoroplethMap) || (this.Host.ControlType == RelationalControlType.CheckBox)
        || (this.Host.ControlType == RelationalControlType.ListBox) || (this.Host.ControlType == RelationalControlType.CustomWidget))
            {
                contextMenu = new ContextMenu();
                MenuItem sortAscending = null;

                // Sorting is offered to every host in this block except maps, tree maps and tag
                // clouds, and the one variable is reused for all three sort items. Proportion
                // charts get ascending and descending but no Custom Sort.
                if ((this.Host.ControlType != RelationalControlType.BubbleMap) && (this.Host.ControlType != RelationalControlType.ChoroplethMap) &&
                    (this.Host.ControlType != RelationalControlType.TreeMap) && (this.Host.ControlType != RelationalControlType.TagCloud))
                {
                    sortAscending = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextSortAscending };
                    sortAscending.Click += this.menuItem_Click;
                    contextMenu.Items.Add(sortAscending);

                    sortAscending = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextSortDescending };
                    sortAscending.Click += this.menuItem_Click;
                    contextMenu.Items.Add(sortAscending);

                    if (this.Host.ControlType != RelationalControlType.ProportionChart)
                    {
                        sortAscending = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextCustomSort };
                        sortAscending.Click += this.menuItem_Click;
                        contextMenu.Items.Add(sortAscending);
                    }
                }

                if ((this.Host.ControlType != RelationalControlType.BubbleMap) || (this.Host.ControlType != RelationalControlType.ChoroplethMap))
                {
                    // The menu is fresh at this point, so a separator follows only when sort items
                    // were added. Example: a Chart gets Sort Ascending, Sort Descending, Custom
                    // Sort and then the separator, while a TreeMap gets none and starts with Allow
                    // Filtering.
                    if (contextMenu.Items.Count > 0)
                    {
                        contextMenu.Items.Add(this.GetSeparatorMenuItem());
                    }
                }

                // Show All Records shows only while the field has a filter. It is added after Allow
                // Filtering, so it stays the last item in the menu. The relative-date insertions below
                // rely on that position.
                var menuItem = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextShowAllRecords, Visibility = schemaInfo.IsFilter ? Visibility.Visible : Visibility.Collapsed };
                // Continuing the Chart example, these two adds bring the menu to six entries, with
                // Show All Records at index 5, collapsed unless schemaInfo.IsFilter is set.
                var menuItem1 = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextAllowFiltering };
                menuItem1.Click += this.menuItem_Click;
                contextMenu.Items.Add(menuItem1);
                menuItem.Click += this.menuItem_Click;
                contextMenu.Items.Add(menuItem);

                // SSAS connections only: filter-style hosts get a Default Measure item, preceded
                // by a separator whenever the menu already holds items.
                if (this.Host.DataEngine.ConnectionType == ConnectionProviderType.SSAS)
                {
                    if (this.Host.ControlType == RelationalControlType.FilterComboBox || this.Host.ControlType == RelationalControlType.FilterArea ||
                        Host.ControlType == RelationalControlType.RangeSlider || Host.ControlType == RelationalControlType.RangeNavigator ||
                        Host.ControlType == RelationalControlType.DatePicker || this.Host.ControlType == RelationalControlType.CheckBox || this.Host.ControlType == RelationalControlType.ListBox)
                    {
                        if (contextMenu.Items.Count > 0)
                        {
                            contextMenu.Items.Add(this.GetSeparatorMenuItem());
                        }

                        var defaultItem = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonDefaultMeasure };
                        defaultItem.Click += this.menuItem_Click;
                        contextMenu.Items.Add(defaultItem);
                    }
                }


                // Also SSAS only: a Relative Date item for date fields on filter-style hosts.
                // DataType is matched with Contains here, so any type name holding DateTime
                // qualifies, while the blocks below require an exact DateTime match.
                if (this.Host.DataEngine.ConnectionType == ConnectionProviderType.SSAS)
                {
                    if ((this.Host.ControlType == RelationalControlType.FilterComboBox)
                        || (this.Host.ControlType == RelationalControlType.FilterArea)
                        && (FilterPanelType == ItemType.DashboardEjFilterComboBox || FilterPanelType == ItemType.DashboardMultiSelectionFilterButton || FilterPanelType == ItemType.DashboardEjDatePicker)
                        || ((this.Host.ControlType == RelationalControlType.ListBox) || (this.Host.ControlType == RelationalControlType.DatePicker)))
                    {
                        if (SchemaInfoNode.DataType.Contains("DateTime"))
                        {
                            MenuItem dateTimePeriod = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextRelativeDate };
                            // Relative-date entries route to relativeDateMenuItem_Click rather
                            // than menuItem_Click, here and in every later branch.
                            dateTimePeriod.Click += this.relativeDateMenuItem_Click;
                            if (this.Host.ControlType != RelationalControlType.FilterComboBox || Host.ControlType != RelationalControlType.ListBox)
                            {
                                // The item is added only when the host's axis isn't Measure;
                                // otherwise it is built and dropped.
                                if (this.Host.AxisType != AxisElementType.Measure)
                                {
                                    contextMenu.Items.Add(dateTimePeriod);
                                }
                            }
                        }
                    }
                }
            }

            if (this.Host.ControlType == RelationalControlType.Grid || this.Host.ControlType == RelationalControlType.PivotGrid || this.Host.ControlType == RelationalControlType.TagCloud ||
                this.Host.ControlType == RelationalControlType.ProportionChart || this.Host.ControlType == RelationalControlType.Chart || Host.ControlType == RelationalControlType.ComparisonChart || this.Host.ControlType == RelationalControlType.Gauge ||
                this.Host.ControlType == RelationalControlType.BulletGraph || this.Host.ControlType == RelationalControlType.BubbleMap || this.Host.ControlType == RelationalControlType.ChoroplethMap ||
                this.Host.ControlType == RelationalControlType.LinearGauge || this.Host.ControlType == RelationalControlType.Card || this.Host.ControlType == RelationalControlType.TreeMap
                || (this.Host.ControlType == RelationalControlType.FilterComboBox) || (this.Host.ControlType == RelationalControlType.CustomWidget)
                || ((this.Host.ControlType == RelationalControlType.FilterArea) && (FilterPanelType == ItemType.DashboardEjFilterComboBox || FilterPanelType == ItemType.DashboardMultiSelectionFilterButton ||
                FilterPanelType == ItemType.DashboardSingleSelectionFilterButton))
                || ((this.Host.ControlType == RelationalControlType.CheckBox) || (this.Host.ControlType == RelationalControlType.ListBox)))
            {
                // Applies only to fields whose DataType is exactly DateTime and whose
                // ActualDataType is known and isn't time. Both paths inside end by assigning the
                // menu and returning, so the later branches and the final assignment are skipped
                // for these fields.
                if ((SchemaInfoNode.DataType != null) && SchemaInfoNode.DataType.Equals("DateTime") && SchemaInfoNode.ActualDataType != null && SchemaInfoNode.ActualDataType != "time")
                {
                    // newPlaceEnable decides whether Relative Date and Clear Relative Date are
                    // appended after the exact-date items. For non-custom-widget reports,
                    // samePlaceEnable decides whether that appended Relative Date is enabled.
                    // Hosts missing from the switch, such as TagCloud, BulletGraph, BubbleMap,
                    // LinearGauge and FilterArea, leave both false.
                    bool samePlaceEnable = false;
                    bool newPlaceEnable = false;
                    switch (this.Host.ControlType)
                    {
                        // Selection controls always get the appended items. Relative Date is
                        // enabled only when the control takes a single value: a combo box without
                        // multiple selection, check boxes shown as radio buttons, or a list box
                        // without check boxes. Each cast assumes ControlName holds that control
                        // type.
                        case RelationalControlType.FilterComboBox:
                            newPlaceEnable = true;
                            samePlaceEnable = !((DashboardEjFilterComboBox)this.Host.ControlName).EnableMultipleSelection;
                            break;
                        case RelationalControlType.CheckBox:
                            newPlaceEnable = true;
                            samePlaceEnable = ((DashboardEjCheckBox)this.Host.ControlName).ShowAsRadioButton;
                            break;
                        case RelationalControlType.ListBox:
                            newPlaceEnable = true;
                            samePlaceEnable = !((DashboardEjListBox)this.Host.ControlName).ShowCheckBox;
                            break;
                        case RelationalControlType.PivotGrid:
                        case RelationalControlType.Card:
                        case RelationalControlType.Grid:
                        case RelationalControlType.Chart:
                        case RelationalControlType.ComparisonChart:
                        case RelationalControlType.ProportionChart:
                        case RelationalControlType.Gauge:
                        case RelationalControlType.TreeMap:
                        case RelationalControlType.ChoroplethMap:
                        case RelationalControlType.CustomWidget:
                            // Display hosts get a Relative Date Filter inserted at Count - 1, just
                            // ahead of the last entry. Example: a non-custom Chart with six
                            // entries inserts at index 5, before Show All Records, leaving seven
                            // entries.
                            var relativeDateFilter = new MenuItem();
                            // In a custom widget report, one element whose data field has Max
                            // equal to 1 sets both flags, so the appended Relative Date is used
                            // instead of this inserted one. Several elements, or one element whose
                            // field has Max above 1, get the inserted Relative Date Filter. One
                            // element with a null dataFieldType gets neither.
                            if (this.Host.CurrentDashboardReprt.ActiveReport.IsCustomWidget)
                            {
                                newPlaceEnable = this.Host.CurrentDashboardReprt.ActiveReport.CustomWidgetElements.Count == 1 && dataFieldType != null && dataFieldType.Max == 1;
                                   samePlaceEnable = this.Host.CurrentDashboardReprt.ActiveReport.CustomWidgetElements.Count == 1 && dataFieldType != null && dataFieldType.Max == 1;
                                   if ((this.Host.CurrentDashboardReprt.ActiveReport.CustomWidgetElements.Count == 1 && dataFieldType != null && dataFieldType.Max > 1) ||
                                   (this.Host.CurrentDashboardReprt.ActiveReport.CustomWidgetElements.Count > 1 ))
                                {
                                    relativeDateFilter.Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextRelativeDateFilter;
                                    relativeDateFilter.Click += this.relativeDateMenuItem_Click;
                                    contextMenu.Items.Insert(contextMenu.Items.Count - 1, relativeDateFilter);
                                }
                            }
                            else
                            {
                                relativeDateFilter.Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextRelativeDateFilter;
                                relativeDateFilter.Click += this.relativeDateMenuItem_Click;
                                contextMenu.Items.Insert(contextMenu.Items.Count - 1, relativeDateFilter);
                            }
                            break;
                    }

                    // A separator follows whenever anything precedes it, dividing the filter items
                    // from the date items.
                    if (contextMenu.Items.Count > 0)
                    {
                        contextMenu.Items.Add(this.GetSeparatorMenuItem());
                    }
                    // SSAS fields stop after that separator: no exact-date, grouping or More items
                    // are added, and the menu ends with the separator.
                    if (this.Host.DataEngine.ConnectionType == ConnectionProviderType.SSAS)
                    {
                        button.ContextMenu = contextMenu;
                        return;
                    }
                    MenuItem menuItem;
                    // Exact Date Time is skipped for pure date columns, compared
                    // case-insensitively; Exact Date is always added.
                    if (schemaInfo.ActualDataType.ToLowerInvariant() != "date")
                    {
                        menuItem = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextExactDateTime };
                        menuItem.Click += this.menuItem_Click;
                        contextMenu.Items.Add(menuItem);
                    }
                    menuItem = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextExactDate };
                    menuItem.Click += this.menuItem_Click;
                    contextMenu.Items.Add(menuItem);

                    if (this.Host.ControlType != RelationalControlType.FilterComboBox || this.Host.ControlType != RelationalControlType.ListBox || this.Host.ControlType == RelationalControlType.CustomWidget)
                    {
                        // Nothing relative-date related is appended when the host's axis is
                        // Measure.
                        if (this.Host.AxisType != AxisElementType.Measure)
                        {
                            // A non-custom multi-select combo box has newPlaceEnable true but
                            // samePlaceEnable false, so Relative Date appears disabled while Clear
                            // Relative Date stays enabled. In a custom widget report, Relative
                            // Date is added, enabled, only in the single-element Max-equals-1
                            // case, yet Clear Relative Date is still added.
                            if (newPlaceEnable)
                            {
                                menuItem = new MenuItem();
                                if(this.Host.CurrentDashboardReprt.ActiveReport.IsCustomWidget)
                                {
                                    if (this.Host.CurrentDashboardReprt.ActiveReport.CustomWidgetElements.Count == 1 && dataFieldType != null && dataFieldType.Max == 1)
                                    {
                                        menuItem.Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextRelativeDate;
                                        menuItem.IsEnabled = true;
                                        menuItem.Click += this.relativeDateMenuItem_Click;
                                        contextMenu.Items.Add(menuItem);
                                    }
                                }
                                else
                                {
                                    menuItem.Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextRelativeDate;
                                    menuItem.IsEnabled = samePlaceEnable;
                                    menuItem.Click += this.relativeDateMenuItem_Click;
                                    contextMenu.Items.Add(menuItem);
                                }

                                var filterItem = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextClearRelativeDate };
                                filterItem.Click += this.menuItem_Click;
                                contextMenu.Items.Add(filterItem);
                            }
                        }
                    }

                    // Year, Quarter, Month and Day groupings follow, for every non-SSAS field that
                    // reaches this block.
                    menuItem = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextYear };
                    menuItem.Click += this.menuItem_Click;
                    contextMenu.Items.Add(menuItem);
                    menuItem = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextQuarter };
                    menuItem.Click += this.menuItem_Click;
                    contextMenu.Items.Add(menuItem);
                    menuItem = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextMonth };
                    menuItem.Click += this.menuItem_Click;
                    contextMenu.Items.Add(menuItem);
                    menuItem = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextDay };
                    menuItem.Click += this.menuItem_Click;
                    contextMenu.Items.Add(menuItem);

                    // The More submenu gathers the remaining groupings. For a full date-time
                    // column it ends with 15 entries: four time levels, a separator, three
                    // period-of-year items, a separator, Date Hour, Day Of Week, Week Of Year, a
                    // separator and the two day-month orders. For a date column, 8 entries remain.
                    var more = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextMore };
                    MenuItem item;
                    if (schemaInfo.ActualDataType.ToLowerInvariant() != "date")
                    {
                        item = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextTime24Hours };
                        item.Click += this.menuItem_Click;
                        more.Items.Add(item);

                        item = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextHourMore };
                        item.Click += this.menuItem_Click;
                        more.Items.Add(item);

                        item = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextMinutes };
                        item.Click += this.menuItem_Click;
                        more.Items.Add(item);

                        item = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextSeconds };
                        item.Click += this.menuItem_Click;
                        more.Items.Add(item);

                        more.Items.Add(this.GetSeparatorMenuItem());
                    }

                    item = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextQuarterYear };
                    item.Click += this.menuItem_Click;
                    more.Items.Add(item);

                    item = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextMonthYear };
                    item.Click += this.menuItem_Click;
                    more.Items.Add(item);

                    item = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextWeekYear };
                    item.Click += this.menuItem_Click;
                    more.Items.Add(item);

                    // This comparison is case-sensitive, unlike the two above, so only an exact
                    // lowercase date skips the Date Hour item and its separator.
                    if (schemaInfo.ActualDataType != "date")
                    {
                        item = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextDateHour };
                        item.Click += this.menuItem_Click;
                        more.Items.Add(this.GetSeparatorMenuItem());
                        more.Items.Add(item);
                    }

                    item = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextDayOfWeek };
                    item.Click += this.menuItem_Click;
                    more.Items.Add(item);

                    item = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextWeekOfYear };
                    item.Click += this.menuItem_Click;
                    more.Items.Add(item);

                    more.Items.Add(this.GetSeparatorMenuItem());
                    item = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextDayMonthYear };
                    item.Click += this.menuItem_Click;
                    more.Items.Add(item);

                    item = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextMonthDayYear };
                    item.Click += this.menuItem_Click;
                    more.Items.Add(item);

                    more.Click += this.menuItem_Click;
                    contextMenu.Items.Add(more);
                    // A separator and Advanced Display Options close the menu. It is then assigned
                    // and the method returns, bypassing the remaining branches.
                    contextMenu.Items.Add(this.GetSeparatorMenuItem());

                    menuItem = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextAdvancedDisplayOptions };
                    menuItem.Click += this.menuItem_Click;
                    contextMenu.Items.Add(menuItem);

                    button.ContextMenu = contextMenu;
                    return;
                }
            }

            if (this.Host.ControlType == RelationalControlType.Grid || this.Host.ControlType == RelationalControlType.PivotGrid || this.Host.ControlType == RelationalControlType.TagCloud ||
                this.Host.ControlType == RelationalControlType.ProportionChart || this.Host.ControlType == RelationalControlType.Chart || Host.ControlType == RelationalControlType.ComparisonChart || this.Host.ControlType == RelationalControlType.Gauge ||
                this.Host.ControlType == RelationalControlType.BulletGraph || this.Host.ControlType == RelationalControlType.BubbleMap || this.Host.ControlType == RelationalControlType.ChoroplethMap ||
                this.Host.ControlType == RelationalControlType.LinearGauge || this.Host.ControlType == RelationalControlType.Card || this.Host.ControlType == RelationalControlType.TreeMap
                || (this.Host.ControlType == RelationalControlType.FilterComboBox) || (this.Host.ControlType == RelationalControlType.CustomWidget)
                || ((this.Host.ControlType == RelationalControlType.FilterArea) && (FilterPanelType == ItemType.DashboardEjFilterComboBox || FilterPanelType == ItemType.DashboardMultiSelectionFilterButton ||
                FilterPanelType == ItemType.DashboardSingleSelectionFilterButton))
                || ((this.Host.ControlType == RelationalControlType.CheckBox) || (this.Host.ControlType == RelationalControlType.ListBox)))
            {
                if ((SchemaInfoNode.DataType != null) && SchemaInfoNode.DataType.Equals("DateTime") && SchemaInfoNode.ActualDataType != null && SchemaInfoNode.ActualDataType != "time")
                {
                    if (contextMenu.Items.Count > 0)
                    {
                        contextMenu.Items.Add(this.GetSeparatorMenuItem());
                    }
                    var menuItem = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextExactTime };
                    menuItem.Click += this.menuItem_Click;
                    contextMenu.Items.Add(menuItem);

                    menuItem = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextHourMore };
                    menuItem.Click += this.menuItem_Click;
                    contextMenu.Items.Add(menuItem);

                    menuItem = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextMinutes };
                    menuItem.Click += this.menuItem_Click;
                    contextMenu.Items.Add(menuItem);

                    menuItem = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextSeconds };
                    menuItem.Click += this.menuItem_Click;
                    contextMenu.Items.Add(menuItem);

                    button.ContextMenu = contextMenu;
                    return;
                }
            }

            // Range navigators on DateTime fields match none of the earlier blocks, so they start
            // from the empty menu. Both connection types share Allow Filtering, Relative Date
            // Filter, an always-visible Show All Records, a separator and Exact Date Time. A range
            // navigator on any other field matches no branch below and ends with an empty menu.
            if (this.Host.ControlType == RelationalControlType.RangeNavigator && (SchemaInfoNode.DataType != null) && SchemaInfoNode.DataType.Equals("DateTime"))
            {
                // SSAS stops at the shared four items and one separator.
                if (this.Host.DataEngine.ConnectionType == ConnectionProviderType.SSAS)
                {
                    var filterItem = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextAllowFiltering };
                    filterItem.Click += this.menuItem_Click;
                    contextMenu.Items.Add(filterItem);

                    var relativeDateFilter = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextRelativeDateFilter };
                    relativeDateFilter.Click += this.relativeDateMenuItem_Click;
                    contextMenu.Items.Add(relativeDateFilter);

                    var menuItem = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextShowAllRecords };
                    menuItem.Click += this.menuItem_Click;
                    contextMenu.Items.Add(menuItem);
                    contextMenu.Items.Add(this.GetSeparatorMenuItem());

                    var advancedItem = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextExactDateTime };
                    advancedItem.Click += this.menuItem_Click;
                    contextMenu.Items.Add(advancedItem);
                }
                else
                {
                    // Non-SSAS builds the same five shared entries, then six period groupings, a
                    // separator and Advanced Display Options, 13 entries in all.
                    var filterItem = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextAllowFiltering };
                    filterItem.Click += this.menuItem_Click;
                    contextMenu.Items.Add(filterItem);

                    var relativeDateFilter = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextRelativeDateFilter };
                    relativeDateFilter.Click += this.relativeDateMenuItem_Click;
                    contextMenu.Items.Add(relativeDateFilter);

                    var menuItem = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextShowAllRecords };
                    menuItem.Click += this.menuItem_Click;
                    contextMenu.Items.Add(menuItem);
                    contextMenu.Items.Add(this.GetSeparatorMenuItem());

                    var advancedItem = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextExactDateTime };
                    advancedItem.Click += this.menuItem_Click;
                    contextMenu.Items.Add(advancedItem);

                    advancedItem = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextYear };
                    advancedItem.Click += this.menuItem_Click;
                    contextMenu.Items.Add(advancedItem);

                    advancedItem = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextQuarterYear };
                    advancedItem.Click += this.menuItem_Click;
                    contextMenu.Items.Add(advancedItem);

                    advancedItem = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextMonthYear };
                    advancedItem.Click += this.menuItem_Click;
                    contextMenu.Items.Add(advancedItem);

                    advancedItem = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextWeekYear };
                    advancedItem.Click += this.menuItem_Click;
                    contextMenu.Items.Add(advancedItem);

                    advancedItem = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextDayMonthYear };
                    advancedItem.Click += this.menuItem_Click;
                    contextMenu.Items.Add(advancedItem);

                    advancedItem = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextMonthDayYear };
                    advancedItem.Click += this.menuItem_Click;
                    contextMenu.Items.Add(advancedItem);

                    contextMenu.Items.Add(this.GetSeparatorMenuItem());

                    advancedItem = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextAdvancedDisplayOptions };
                    advancedItem.Click += this.menuItem_Click;
                    advancedItem.IsEnabled = true;
                    contextMenu.Items.Add(advancedItem);
                }
            }
            else if (this.Host.ControlType == RelationalControlType.DatePicker || (this.Host.ControlType == RelationalControlType.FilterArea && FilterPanelType == ItemType.DashboardEjDatePicker && (schemaInfo.DataType != null) && SchemaInfoNode.DataType.Equals("DateTime")))
            {
                var indexItem = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextAllowFiltering };
                indexItem.Click += this.menuItem_Click;
                contextMenu.Items.Add(indexItem);

                var relativeDateFilter = new MenuItem();
                // In a custom widget report, Relative Date appears only for a single element whose
                // data field has Max equal to 1. Otherwise it is always added, enabled from the
                // control's EnableDateRange, with ControlName cast to the date picker or the
                // filter area by control type.
                if (this.Host.CurrentDashboardReprt.ActiveReport.IsCustomWidget)
                {
                    if (this.Host.CurrentDashboardReprt.ActiveReport.CustomWidgetElements.Count == 1 && dataFieldType != null && dataFieldType.Max == 1)
                    {
                        relativeDateFilter.Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextRelativeDate;
                        relativeDateFilter.IsEnabled = true;
                        relativeDateFilter.Click += this.relativeDateMenuItem_Click;
                        contextMenu.Items.Add(relativeDateFilter);
                    }
                }
                else
                {
                    relativeDateFilter.Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextRelativeDate;
                    relativeDateFilter.IsEnabled = (this.Host.ControlType == RelationalControlType.DatePicker ? ((DashboardEjDatePicker)this.Host.ControlName).EnableDateRange : ((DashboardFilterArea)this.Host.ControlName).EnableDateRange);
                    relativeDateFilter.Click += this.relativeDateMenuItem_Click;
                    contextMenu.Items.Add(relativeDateFilter);
                }

                // Show All Records and Clear Relative Date are added whatever the report type,
                // followed by three exact-date formats.
                var menuItem = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextShowAllRecords };
                menuItem.Click += this.menuItem_Click;
                contextMenu.Items.Add(menuItem);

                var filterItem = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextClearRelativeDate };
                filterItem.Click += this.menuItem_Click;
                contextMenu.Items.Add(filterItem);

                MenuItem dateTimePeriod = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextExactDate };
                dateTimePeriod.Click += this.menuItem_Click;
                contextMenu.Items.Add(dateTimePeriod);

                dateTimePeriod = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextDayMonthYear };
                dateTimePeriod.Click += this.menuItem_Click;
                contextMenu.Items.Add(dateTimePeriod);

                dateTimePeriod = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextMonthDayYear };
                dateTimePeriod.Click += this.menuItem_Click;
                contextMenu.Items.Add(dateTimePeriod);

                MenuItem advanceDisplayOption = new MenuItem() { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextAdvancedDisplayOptions };
                // Advanced Display Options is disabled for the ShortDate, FormatCYYYYMMDD and
                // UniversalSortableDateTime formats; the ternary just negates that test.
                advanceDisplayOption.IsEnabled = SchemaInfoNode.DateTimeFormat == DateTimeFormat.ShortDate || SchemaInfoNode.DateTimeFormat == DateTimeFormat.FormatCYYYYMMDD || SchemaInfoNode.DateTimeFormat == DateTimeFormat.UniversalSortableDateTime ? false : true;
                advanceDisplayOption.Click += this.menuItem_Click;
                contextMenu.Items.Add(advanceDisplayOption);
            }
            else if (this.Host.ControlType == RelationalControlType.RangeSlider || (this.Host.ControlType == RelationalControlType.FilterArea && FilterPanelType == ItemType.DashboardEjRangeSlider))
            {
                if (SchemaInfoNode.DataType.Equals("DateTime") || SchemaInfoNode.DataType == "date")
                {
                    if (this.Host.DataEngine.ConnectionType != ConnectionProviderType.SSAS)
                    {
                        var menuItem = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextYear };
                        menuItem.Click += this.menuItem_Click;
                        contextMenu.Items.Add(menuItem);

                        menuItem = new MenuItem { Header = DashboardApplication.Localization.ResourceWrapper.RelationalSplitButtonHeaderTextExactDate };
                        menuItem.Click += this.menuItem_Click;
                        contextMenu.Items.Add(menuItem);
                    }
                }
            }

            // Reached by every path that doesn't return from the DateTime block, including hosts
            // that matched nothing and so get an empty menu.
            button.ContextMenu = contextMenu;
        }
        #endregion
    }
}
