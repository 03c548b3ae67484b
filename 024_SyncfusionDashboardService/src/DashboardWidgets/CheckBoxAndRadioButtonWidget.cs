/*
 * Builds the item list and client settings for a single-column checkbox or radio-button filter,
 * either as a dashboard widget or as a filter-panel item. GetData works from DashboardItem and
 * GetFilterPanelData from FilterPanelCheckBox; both read the first column of the item's report and
 * turn it into display and actual text pairs. For a year-formatted DateTime column these come from
 * the column's relative date items; for any other column they come from the processor's table.
 * Header entries ("Select All" or "All") are only added on the first virtual-scrolling page.
 * IsLoad decides whether the settings are a bare id or the full layout and selection.
 * UpdateOldReports separately moves older selected values into SelectedFilterValues.
 */
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.Widgets.ComboBox;
using Syncfusion.Dashboard.Base.Serialization.Widgets.DatePicker;
using Syncfusion.Dashboard.Base.Serialization.Widgets.ListBox;
using Syncfusion.Dashboard.Base.Serialization.Widgets.RangeControl;
using Syncfusion.DashboardService.Model;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Linq;
using Newtonsoft.Json;
using Syncfusion.Dashboard.Base;
using Syncfusion.DashboardService.Properties;

namespace Syncfusion.DashboardService.DashboardWidgets
{
    /// <summary>
    /// It consists of the widget methods and properties of checkbox as well as radio button.
    /// </summary>
    public class CheckBoxAndRadioButtonWidget : IFactory
    {
        /// <summary>
        /// Starts on the first page of 100 entries, covering positions 1 through 100, with virtual
        /// scrolling on. Both data methods test Start == 1 to decide whether header entries belong
        /// in the page, so a caller that moves Start past 1 stops them being added.
        /// </summary>
        public CheckBoxAndRadioButtonWidget()
        {
            VirtualScrollingSettings = new ControlVirtualScrollingSettings();
            VirtualScrollingSettings.CountPerPage = 100;
            VirtualScrollingSettings.Start = 1;
            VirtualScrollingSettings.End = 100;
            VirtualScrollingSettings.IsVirtualScrolling = true;
        }

        /// <summary>
        /// Gets or sets the dashboard item.
        /// </summary>
        /// <value>
        /// Dashboard item is the common property for both dashboard control and filter panel item.
        /// </value>
        public DashboardItem DashboardItem { get; set; }

        /// <summary>
        /// Gets or sets combobox.
        /// </summary>
        /// <value>
        /// FilterPanelComboBox is the instance of combobox available in filter panel.
        /// </value>
        public FilterPanelComboBox FilterPanelComboBox { get; set; }

        /// <summary>
        /// Gets or sets checkbox.
        /// </summary>
        /// <value>
        /// FilterPanelCheckbox is the instance of checkbox available in filter panel.
        /// </value>
        public FilterPanelCheckBox FilterPanelCheckBox { get; set; }

        /// <summary>
        /// Gets or sets datepicker.
        /// </summary>
        /// <value>
        /// FilterPanelDatePicker is the instance of date picker available in date picker.
        /// </value>
        public FilterPanelDatePicker FilterPanelDatePicker { get; set; }

        /// <summary>
        /// Gets or sets slider.
        /// </summary>
        /// <value>
        /// FilterPanelSlider is the instance of slider available in filter panel.
        /// </value>
        public FilterPanelSlider FilterPanelSlider { get; set; }

        /// <summary>
        /// Gets or sets listbox.
        /// </summary>
        /// <value>
        /// FilterPanelListbox is the instance of list box available in list box.
        /// </value>
        public FilterPanelListbox FilterPanelListBox { get; set; }

        /// <summary>
        /// Gets or sets control virtual scrolling settings for checkboxlist and radiobuttonlist widgets.
        /// </summary>
        /// <value>
        /// Control virtual scrolling settings is the instance of virtual scrolling settings for viewing the controls.
        /// </value>
        public ControlVirtualScrollingSettings VirtualScrollingSettings { get; set; }

        /// <summary>
        /// Gets or sets control drilldown settings for checkboxlist and radiobuttonlist widgets
        /// </summary>
        /// <value>
        /// Control drilldown settings get the column name and the selected value for widget drilldown
        /// </value>
        public ControlDrilldownSettings ControlDrilldownSettings { get; set; }
        
        /// <summary>
        /// Every data access, serialization, resource lookup and not-configured result in this
        /// class goes through this processor, so it must be set before GetData or
        /// GetFilterPanelData is called.
        /// </summary>
        public DashboardDataProcessor DashboardDataProcessor { get; set; }

        /// <summary>
        /// Gets or sets the boolean value is a load.
        /// </summary>
        /// <value>
        /// True indicates that it's a load else filter apply.
        /// </value>
        public bool IsLoad { get; set; }

        /// <summary>
        /// Gets or sets a value for AllowFilterSettings
        /// </summary>
        public AllowFilterSettings AllowFilterSettings { get; set; }

        #region Checkbox and Radio button Data

        /// <summary>
        /// It is used to populate the checkbox as well as radio button items.
        /// </summary>
        /// <returns> collection of combobox items.</returns>
        public Dictionary<string, object> GetData()
        {
            // Stays empty and is returned as-is when DashboardItem is not a CheckBoxItem, because
            // both later blocks are skipped.
            Dictionary<string, object> data = new Dictionary<string, object>();
            CheckBoxItem dashboardItem = this.DashboardItem as CheckBoxItem;

            // An item without a data source gets the processor's not-configured result instead of
            // data.
            if (dashboardItem != null && dashboardItem.DataSource == null)
            {                
                return DashboardDataProcessor.SetWidgetNotConfigured(DashboardItem);
            }

            if (dashboardItem != null)
            {
                // Only the first entry of the report's ColumnElements is used below, so a report
                // with several columns still yields one list.
                RelationalReport report = DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(dashboardItem.ReportName);
                List<SchemaInfo> schemaInfo = new List<SchemaInfo>();
                List<object> items = new List<object>();
                string columnName = string.Empty;
                var checkBoxItem = this.DashboardItem as CheckBoxItem;
                if (report.ColumnElements.Count > 0)
                {
                    this.DashboardDataProcessor.UpdateServerDateTimeFormat(report.ColumnElements);
                    SchemaInfo info = report.ColumnElements[0];
                    // Upper-cases the name and removes spaces, so "Order Date" becomes
                    // "ORDERDATE"; the value is sent back as ColumnName when the call is not a
                    // load.
                    columnName = info.UniqueColumnName.ToUpperInvariant().Replace(" ", string.Empty);
                    List<SelectedFilterValue> SelectedFilterValues = null;

                    // Year-formatted DateTime columns take their entries from RelativeDateItems
                    // and do not query the table. If RelativeDateItems is null, the list stays
                    // empty.
                    if (info.DataType == "DateTime" && info.DateTimeFormat == DateTimeFormat.Year)
                    {
                        if (info.RelativeDateItems != null)
                        {
                            // Checkbox mode gets a "(Select All)" entry only when there are at
                            // least two relative items, ShowSelectAll is on and this is the first
                            // page.
                            if (info.RelativeDateItems.Count > 1 && !(this.DashboardItem as CheckBoxItem).Properties.ShowAsRadioButton && (this.DashboardItem as CheckBoxItem).Properties.ShowSelectAll && this.VirtualScrollingSettings.Start == 1)
                            {
                                items.Add(new
                                {
                                    DisplayText = "(Select All)",
                                    ActualText = "(Select All)"
                                });
                            }

                            // Radio mode uses "All" instead. Unlike the checkbox case, this test
                            // does not check the item count.
                            if ((this.DashboardItem as CheckBoxItem).Properties.ShowAsRadioButton && (this.DashboardItem as CheckBoxItem).Properties.ShowSelectAll && this.VirtualScrollingSettings.Start == 1)
                            {
                                items.Add(new
                                {
                                    DisplayText = "All",
                                    ActualText = "All"
                                });
                            }

                            // Each relative item supplies the same text for both fields, because
                            // there is no separate underlying value.
                            info.RelativeDateItems.ForEach(item =>
                            {
                                items.Add(new
                                {
                                    DisplayText = item.DisplayText,
                                    ActualText = item.DisplayText,
                                });
                            });
                            // The total includes any header entry. For example, three relative
                            // items plus "(Select All)" give a TotalCount of 4. The table branch
                            // below does not set TotalCount here.
                            this.VirtualScrollingSettings.TotalCount = items.Count;
                        }
                    }
                    else
                    {
                        // The schema of the processed data comes back through the out parameter.
                        // It replaces the empty list created above and is checked for custom date
                        // formatting.
                        DataTable originalData = this.DashboardDataProcessor.GetProcessedCheckBoxDDLData(this.DashboardItem, out schemaInfo);
                        if (schemaInfo.Any(i => i.IsCustomDateApplied))
                        {
                            // If any column has a custom date applied, the table is replaced by
                            // its reformatted values before the rows are read.
                            originalData = RelationalEngine.AdvancedCustomDateFormatValues(originalData, schemaInfo);
                        }

                        if (originalData.Rows.Count != 0)
                        {
                            // The header here is the localized "SelectAll" resource. It needs more
                            // than one row, checkbox mode, ShowSelectAll and the first page.
                            if (originalData.Rows.Count > 1 && !checkBoxItem.Properties.ShowAsRadioButton && checkBoxItem.Properties.ShowSelectAll && this.VirtualScrollingSettings.Start == 1)
                            {
                                items.Add(new
                                {
                                    DisplayText = this.DashboardDataProcessor.ResourceWrapper.ResourceWrapper("SelectAll"),
                                    ActualText = this.DashboardDataProcessor.ResourceWrapper.ResourceWrapper("SelectAll")
                                });
                            }

                            // Radio mode gets the localized "All" entry under the same row-count
                            // and page conditions.
                            if (checkBoxItem.Properties.ShowAsRadioButton && checkBoxItem.Properties.ShowSelectAll && originalData.Rows.Count > 1 && this.VirtualScrollingSettings.Start == 1)
                            {
                                items.Add(new
                                {
                                    DisplayText = this.DashboardDataProcessor.ResourceWrapper.ResourceWrapper("All"),
                                    ActualText = this.DashboardDataProcessor.ResourceWrapper.ResourceWrapper("All")
                                });
                            }

                            // A flag is kept across rows so that a later blank value knows whether
                            // a null entry came before it.
                            IEnumerator enumerator = originalData.Rows.GetEnumerator();
                            bool isNullColumnNameAvailable = false;

                            while (enumerator.MoveNext())
                            {
                                DataRow orow = enumerator.Current as DataRow;
                                // The first column holds the value used for filtering. A second
                                // column, when present, supplies only the display text (see
                                // below).
                                var columnValue = orow.ItemArray[0];

                                // Database nulls are appended as "(Null)" in the order they occur
                                // and set the flag used for blank placement.
                                if (columnValue is DBNull)
                                {
                                    items.Add(new
                                    {
                                        DisplayText = "(Null)",
                                        ActualText = "(Null)",
                                    });

                                    isNullColumnNameAvailable = true;
                                }
                                else if (string.IsNullOrWhiteSpace(columnValue.ToString()))
                                {
                                    // Blank or whitespace values are moved towards the top of the
                                    // list only when there are several rows. A single blank row is
                                    // just appended.
                                    if (originalData.Rows.Count > 1)
                                    {
                                        // The index skips the header when one was added and skips
                                        // one more place once a null was seen. For example, with
                                        // rows [DBNull, "", "A"], ShowSelectAll on and Start 1,
                                        // the list is [Select All, (Null)] and "(Blanks)" goes in
                                        // at index 2.
                                        items.Insert(
                                            isNullColumnNameAvailable ?
                                            checkBoxItem.Properties.ShowSelectAll && this.VirtualScrollingSettings.Start == 1 ? 2 : 1 :
                                            checkBoxItem.Properties.ShowSelectAll && this.VirtualScrollingSettings.Start == 1 ? 1 : 0,
                                           new
                                           {
                                               DisplayText = "(Blanks)",
                                               ActualText = "(Blanks)",
                                           });
                                    }
                                    else
                                    {
                                        items.Add(new
                                        {
                                            DisplayText = "(Blanks)",
                                            ActualText = "(Blanks)",
                                        });
                                    }
                                }
                                else
                                {
                                    // ActualText is always the first column's text. DisplayText
                                    // uses the second column when the table has more than one
                                    // column, otherwise the same value.
                                    items.Add(new
                                    {
                                        DisplayText = originalData.Columns.Count > 1 ? orow.ItemArray[1].ToString() : columnValue.ToString(),
                                        ActualText = columnValue.ToString()
                                    });
                                }
                            }
                        }
                    }

                    // SelectedFilterValues starts as null, so DynamicText is null when the item
                    // has no selections.
                    SelectedFilterValues = null;
                    if (checkBoxItem.SelectedFilterValues != null && checkBoxItem.SelectedFilterValues.Count != 0)
                    {
                        // A new list is built from the Clone() results, and the date-format call
                        // below is given that list rather than the item's own list.
                        SelectedFilterValues = checkBoxItem.SelectedFilterValues.Select(i => i.Clone() as SelectedFilterValue).ToList();
                        // Selected values are converted using the server's date and time formats
                        // held by the processor.
                        DashboardDataProcessor.SetCurrentCultureStandardDateFormat(SelectedFilterValues, this.DashboardDataProcessor.ServerDateFormat, this.DashboardDataProcessor.ServerTimeFormat);
                    }

                    // Items are anonymous objects, so the serialized JSON carries DisplayText and
                    // ActualText properties.
                    data.Add("Data", this.DashboardDataProcessor.Serializer.Serialize(items));

                    CheckboxPropSettings CheckboxpropSettings = new CheckboxPropSettings();

                    // On load only the report name is sent as configuration, and DynamicData is an
                    // empty object. Later calls send full placement, column and mode settings plus
                    // the current selections.
                    if (IsLoad)
                    {
                        CheckboxpropSettings.Id = DashboardItem.ReportName;
                        // NullValueHandling.Ignore omits properties left null, so unset settings
                        // do not appear in the JSON.
                        data.Add("ConfigInfo", JsonConvert.SerializeObject(CheckboxpropSettings, Formatting.None, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore }));
                        data.Add("DynamicData", this.DashboardDataProcessor.Serializer.Serialize(new
                        {
                        }));
                    }
                    else
                    {
                        CheckboxpropSettings.Id = dashboardItem.ReportName;
                        // The page is derived from the item's row by the processor.
                        CheckboxpropSettings.Page = DashboardDataProcessor.GetPageNumber(dashboardItem.Row);
                        // Only DateTime columns get a value. Spaces and parentheses are removed
                        // after upper-casing, so "Year(Order Date)" becomes "YEARORDERDATE". Other
                        // types leave it null, and it is then dropped from the JSON.
                        CheckboxpropSettings.DateTimeColumns = info.DataType == "DateTime" ? info.UniqueColumnName.ToUpperInvariant().Replace(" ", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty) : null;
                        CheckboxpropSettings.Row = dashboardItem.Row;
                        CheckboxpropSettings.Column = dashboardItem.Column;
                        CheckboxpropSettings.ColumnName = columnName;
                        CheckboxpropSettings.ShowAsRadioButton = checkBoxItem.Properties.ShowAsRadioButton;
                        CheckboxpropSettings.IsMasterFilter = dashboardItem.IsMasterFilter;
                        CheckboxpropSettings.ShowAll = checkBoxItem.Properties.ShowSelectAll;

                        // The same null-ignoring JSON settings as the load branch apply, so one
                        // settings type serves both cases.
                        data.Add("ConfigInfo", JsonConvert.SerializeObject(CheckboxpropSettings, Formatting.None, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore }));
                        data.Add("DynamicData", this.DashboardDataProcessor.Serializer.Serialize(new
                        {
                            DynamicText = SelectedFilterValues
                        }));
                    }
                }
                else
                {
                    // With no columns in the report, a shared data source is treated as a server
                    // error and throws. Otherwise the item is reported as not configured.
                    if (DashboardDataProcessor.HasSharedDataSource)
                        throw new ServerException();
                    
                    return DashboardDataProcessor.SetWidgetNotConfigured(dashboardItem); 
                }
            }

            // Reached with a filled dictionary after the settings are added, or empty when
            // DashboardItem was not a CheckBoxItem.
            return data;
        }

        #endregion Checkbox and Radio button Data

        #region Filter Panel Checkbox and Radio button Data

        /// <summary>
        /// It is used to populate the checkbox as well as radio button items.
        /// </summary>
        /// <returns> collection of combobox items.</returns>
        public Dictionary<string, object> GetFilterPanelData()
        {
            Dictionary<string, object> data = new Dictionary<string, object>();
            // The filter panel version reads FilterPanelCheckBox and ignores DashboardItem.
            FilterPanelCheckBox dashboardItem = FilterPanelCheckBox;

            if (dashboardItem != null)
            {
                // Row is overwritten with the item's index in the filter panel before the
                // data-source check. The item therefore carries that index even when the
                // not-configured result is returned.
                dashboardItem.Row = this.DashboardDataProcessor.GetFilterPanelItemIndex(dashboardItem.ReportName);
            }

            // Same not-configured result as the widget path, when no data source is bound.
            if (dashboardItem != null && dashboardItem.DataSource == null)
            {
                return DashboardDataProcessor.SetWidgetNotConfigured(dashboardItem);
            }

            if (dashboardItem != null)
            {
                RelationalReport report = DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(dashboardItem.ReportName);
                List<SchemaInfo> schemaInfo = new List<SchemaInfo>();
                List<object> items = new List<object>();
                string columnName = string.Empty;
                // As in GetData, only the first column element drives the list, and an empty
                // column list leads to the shared-source check at the end.
                if (report.ColumnElements.Count > 0)
                {
                    this.DashboardDataProcessor.UpdateServerDateTimeFormat(report.ColumnElements);
                    SchemaInfo info = report.ColumnElements[0];
                    columnName = info.UniqueColumnName.ToUpperInvariant().Replace(" ", string.Empty);
                    List<SelectedFilterValue> SelectedFilterValues = null;

                    // Year-formatted DateTime columns again take their entries from
                    // RelativeDateItems rather than the processed table.
                    if (info.DataType == "DateTime" && info.DateTimeFormat == DateTimeFormat.Year)
                    {
                        if (info.RelativeDateItems != null)
                        {
                            if (info.RelativeDateItems.Count > 1 && !dashboardItem.Properties.ShowAsRadioButton && dashboardItem.Properties.ShowSelectAll && this.VirtualScrollingSettings.Start == 1)
                            {
                                // In this branch the entries are plain strings, not
                                // DisplayText/ActualText objects, so the serialized Data is an
                                // array of strings.
                                items.Add("(Select All)");
                            }

                            if (dashboardItem.Properties.ShowAsRadioButton && dashboardItem.Properties.ShowSelectAll && this.VirtualScrollingSettings.Start == 1)
                            {
                                items.Add("All");
                            }

                            info.RelativeDateItems.ForEach(item =>
                            {
                                items.Add(item.DisplayText);
                            });
                            // TotalCount counts header entries too. For example, two relative
                            // items with "All" in radio mode give 3.
                            this.VirtualScrollingSettings.TotalCount = items.Count;
                        }
                    }
                    else
                    {
                        // The processed table for the filter-panel item is fetched the same way as
                        // for the widget, with the schema returned through the out parameter.
                        DataTable originalData = this.DashboardDataProcessor.GetProcessedCheckBoxDDLData(dashboardItem, out schemaInfo);
                        if (schemaInfo.Any(i => i.IsCustomDateApplied))
                        {
                            originalData = RelationalEngine.AdvancedCustomDateFormatValues(originalData, schemaInfo);
                        }

                        if (originalData.Rows.Count != 0)
                        {
                            // The header rules match the widget path: more than one row,
                            // ShowSelectAll, the right mode and the first page.
                            if (originalData.Rows.Count > 1 && !dashboardItem.Properties.ShowAsRadioButton && dashboardItem.Properties.ShowSelectAll && this.VirtualScrollingSettings.Start == 1)
                            {
                                items.Add(new
                                {
                                    DisplayText = this.DashboardDataProcessor.ResourceWrapper.ResourceWrapper("SelectAll"),
                                    ActualText = this.DashboardDataProcessor.ResourceWrapper.ResourceWrapper("SelectAll")
                                });
                            }

                            if (dashboardItem.Properties.ShowAsRadioButton && dashboardItem.Properties.ShowSelectAll && originalData.Rows.Count > 1 && this.VirtualScrollingSettings.Start == 1)
                            {
                                items.Add(new
                                {
                                    DisplayText = this.DashboardDataProcessor.ResourceWrapper.ResourceWrapper("All"),
                                    ActualText = this.DashboardDataProcessor.ResourceWrapper.ResourceWrapper("All")
                                });
                            }

                            IEnumerator enumerator = originalData.Rows.GetEnumerator();
                            bool isNullColumnNameAvailable = false;

                            while (enumerator.MoveNext())
                            {
                                DataRow orow = enumerator.Current as DataRow;
                                var columnValue = orow.ItemArray[0];

                                // Unlike the widget path, a null value here is moved towards the
                                // top when there are several rows, instead of being appended in
                                // row order.
                                if (columnValue is DBNull)
                                {
                                    if (originalData.Rows.Count > 1)
                                    {
                                        // Index 1 places "(Null)" just after the header on the
                                        // first page with ShowSelectAll on. Otherwise index 0 puts
                                        // it first.
                                        items.Insert(
                                            dashboardItem.Properties.ShowSelectAll && this.VirtualScrollingSettings.Start == 1 ? 1 : 0,
                                            new
                                            {
                                                DisplayText = "(Null)",
                                                ActualText = "(Null)",
                                            });
                                    }
                                    else
                                    {
                                        items.Add(new
                                        {
                                            DisplayText = "(Null)",
                                            ActualText = "(Null)",
                                        });
                                    }

                                    isNullColumnNameAvailable = true;
                                }
                                else if (string.IsNullOrWhiteSpace(columnValue.ToString()))
                                {
                                    // A single-row table just appends its blank entry. Only
                                    // multi-row tables reorder it.
                                    if (originalData.Rows.Count > 1)
                                    {
                                        // Tracing rows [DBNull, "", "A"] with ShowSelectAll on and
                                        // Start 1 gives [Select All], then [Select All, (Null)]
                                        // after the null insert at 1, then [Select All, (Null),
                                        // (Blanks)] after the blank insert at 2, and finally "A"
                                        // is appended.
                                        items.Insert(
                                            isNullColumnNameAvailable ?
                                            dashboardItem.Properties.ShowSelectAll && this.VirtualScrollingSettings.Start == 1 ? 2 : 1 :
                                            dashboardItem.Properties.ShowSelectAll && this.VirtualScrollingSettings.Start == 1 ? 1 : 0,
                                           new
                                           {
                                               DisplayText = "(Blanks)",
                                               ActualText = "(Blanks)",
                                           });
                                    }
                                    else
                                    {
                                        items.Add(new
                                        {
                                            DisplayText = "(Blanks)",
                                            ActualText = "(Blanks)",
                                        });
                                    }
                                }
                                else
                                {
                                    // The display text comes from the second column when there is
                                    // one. The actual text is always the first column's value.
                                    items.Add(new
                                    {
                                        DisplayText = originalData.Columns.Count > 1 ? orow.ItemArray[1].ToString() : columnValue.ToString(),
                                        ActualText = columnValue.ToString()
                                    });
                                }
                            }
                        }
                    }

                    // Selections are handled as in the widget path: null when there are none,
                    // otherwise rebuilt from Clone() and reformatted to the server date and time
                    // formats.
                    SelectedFilterValues = null;
                    if (dashboardItem.SelectedFilterValues != null && dashboardItem.SelectedFilterValues.Count != 0)
                    {
                        SelectedFilterValues = dashboardItem.SelectedFilterValues.Select(i => i.Clone() as SelectedFilterValue).ToList();
                        DashboardDataProcessor.SetCurrentCultureStandardDateFormat(SelectedFilterValues, this.DashboardDataProcessor.ServerDateFormat, this.DashboardDataProcessor.ServerTimeFormat);
                    }

                    // Only the filter-panel result carries Layout. It is built from the row index
                    // assigned above, the column, the spans, the names and the master-filter flag.
                    data.Add("Layout", this.DashboardDataProcessor.Serializer.Serialize(new LayoutInformation(dashboardItem.Row, dashboardItem.Column, dashboardItem.ColumnSpan, dashboardItem.RowSpan, dashboardItem.Name, dashboardItem.IsMasterFilter, dashboardItem.Id.ToString(), dashboardItem.ReportName, dashboardItem.DisplayName)));

                    data.Add("Data", this.DashboardDataProcessor.Serializer.Serialize(items));

                    // As in the widget path, a load sends reduced settings and an empty
                    // DynamicData object. A later request adds placement, column names, link data
                    // and the current selections.
                    if (IsLoad)
                    {
                        // These settings go through the processor's serializer rather than
                        // JsonConvert, and FilterType is the fixed value 3 in both branches.
                        data.Add("ConfigInfo", this.DashboardDataProcessor.Serializer.Serialize(new
                        {
                            ID = dashboardItem.ReportName,
                            ShowAsRadioButton = dashboardItem.Properties.ShowAsRadioButton,
                            IsLinked = dashboardItem.IsLinked,
                            IsMasterFilter = dashboardItem.IsMasterFilter,
                            ShowAll = dashboardItem.Properties.ShowSelectAll,
                            FilterType = 3,
                        }));
                        data.Add("DynamicData", this.DashboardDataProcessor.Serializer.Serialize(new
                        {
                        }));
                    }
                    else
                    {
                        // DateTimeColumns uses the same upper-case, space- and
                        // parenthesis-stripping rule as the widget path. DashboardLink is resolved
                        // by the processor from the link flag, the item's links and the report
                        // columns.
                        data.Add("ConfigInfo", this.DashboardDataProcessor.Serializer.Serialize(new
                        {
                            DateTimeColumns = info.DataType == "DateTime" ? info.UniqueColumnName.ToUpperInvariant().Replace(" ", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty) : null,
                            Row = dashboardItem.Row,
                            Column = dashboardItem.Column,
                            ID = dashboardItem.ReportName,
                            ColumnName = columnName,
                            ShowAsRadioButton = dashboardItem.Properties.ShowAsRadioButton,
                            IsLinked = dashboardItem.IsLinked,
                            IsMasterFilter = dashboardItem.IsMasterFilter,
                            ShowAll = dashboardItem.Properties.ShowSelectAll,
                            FilterType = 3,
                            DashboardLink = DashboardDataProcessor.GetControlLinkData(dashboardItem.IsLinked, dashboardItem.DashboardLinks, report.ColumnElements)
                        }));
                        data.Add("DynamicData", this.DashboardDataProcessor.Serializer.Serialize(new
                        {
                            DynamicText = SelectedFilterValues
                        }));
                    }
                }
                else
                {
                    // Same shared-source rule as the widget path, but the exception carries the
                    // resource message.
                    if (DashboardDataProcessor.HasSharedDataSource)
                        throw new ServerException(Resources.ServerError);
                    
                    return DashboardDataProcessor.SetWidgetNotConfigured(dashboardItem); 
                }
            }

            // Returns the filled dictionary, or an empty one when FilterPanelCheckBox is null.
            return data;
        }

        #endregion Filter Panel Checkbox and Radio button Data

        /// <summary>
        /// Carries selections stored in Properties.SelectedValues into SelectedFilterValues. The
        /// dynamic argument is cast with as, so a non-CheckBoxItem argument becomes null and the
        /// first member access throws NullReferenceException.
        /// </summary>
        public void UpdateOldReports(RelationalReport report, dynamic dashboardItem)
        {
            var checkboxItem = dashboardItem as CheckBoxItem;

            // An item that already has filter values is left untouched, so calling this again does
            // not overwrite newer selections.
            if (checkboxItem.SelectedFilterValues == null || checkboxItem.SelectedFilterValues.Count == 0)
            {
                // Nothing is done when there are no older selected values to convert.
                if (checkboxItem.Properties.SelectedValues != null && checkboxItem.Properties.SelectedValues.Count != 0)
                {
                    // The list is cleared and refilled, or created first when SelectedFilterValues
                    // is null.
                    if (checkboxItem.SelectedFilterValues == null)
                        checkboxItem.SelectedFilterValues = new List<SelectedFilterValue>();
                    else
                        checkboxItem.SelectedFilterValues.Clear();
                    // The converted values are built by VersionCompatibility from the item and the
                    // report.
                    checkboxItem.SelectedFilterValues.AddRange(VersionCompatibility.UpdateSelectedFilterValues(checkboxItem, report));
                }
            }
        }
    }
}
