/*
 * Builds the data and settings a client needs to draw a range navigator widget. GetData casts
 * DashboardItem, so DashboardItem and DashboardDataProcessor must be set before it is called.
 * GetData checks that the widget has a data source and a report with row and column elements. It
 * gets the filtered table from DashboardDataProcessor, drops rows whose first row element is null,
 * and serializes one series per column element together with ConfigInfo and DynamicData.
 * UpdateOldReports moves older SelectedRangeValues into SelectedFilterValues, and
 * GetFilterPanelData returns null.
 */
using Syncfusion.DashboardService.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Data;
using System.Data;
using System.Globalization;
using Newtonsoft.Json;
using Syncfusion.DashboardService.Properties;
using Syncfusion.Dashboard.Base.Serialization.Widgets.ComboBox;
using Syncfusion.Dashboard.Base.Serialization.Widgets.DatePicker;
using Syncfusion.Dashboard.Base.Serialization.Widgets.ListBox;
using Syncfusion.Dashboard.Base.Serialization.Widgets.RangeControl;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace Syncfusion.DashboardService.DashboardWidgets
{
   public class RangeNavigatorWidget : IFactory
   {
       /// <summary>
       /// Sets the virtual scrolling window to pages of 100 rows, covering rows 1 to 100; GetData
       /// does not read these settings.
       /// </summary>
       public RangeNavigatorWidget()
       {
           VirtualScrollingSettings = new ControlVirtualScrollingSettings();
           VirtualScrollingSettings.CountPerPage = 100;
           VirtualScrollingSettings.Start = 1;
           VirtualScrollingSettings.End = 100;
       }

       public DashboardItem DashboardItem { get; set; }
       public FilterPanelComboBox FilterPanelComboBox { get; set; }
       public FilterPanelCheckBox FilterPanelCheckBox { get; set; }
       public FilterPanelDatePicker FilterPanelDatePicker { get; set; }
        public FilterPanelSlider FilterPanelSlider { get; set; }
        public FilterPanelListbox FilterPanelListBox { get; set; }

        /// <summary>
        /// Virtual Scrolling settings
        /// </summary>
        public ControlVirtualScrollingSettings VirtualScrollingSettings { get; set; }

        //Added for drilldown
        public ControlDrilldownSettings ControlDrilldownSettings { get; set; }

        public DashboardDataProcessor DashboardDataProcessor { get; set; }
        // Added IsLoad popert  for load dashboard time 
        public bool IsLoad { get; set; }

        //Set filter settings
        public AllowFilterSettings AllowFilterSettings { get; set; }

        public Dictionary<string, object> GetData()
        {
            Dictionary<string, object> widgetData = new Dictionary<string, object>();
            // The as cast yields null for any other item type, and the next line would then throw
            // a NullReferenceException.
            RangeNavigatorItem rangeNavigatorItem = DashboardItem as RangeNavigatorItem;
            if (rangeNavigatorItem.DataSource == null)
            {
                return DashboardDataProcessor.SetWidgetNotConfigured(rangeNavigatorItem);
            }
            RelationalReport report = DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(rangeNavigatorItem.ReportName);
            // The first row element gives the x axis and each column element gives a value series,
            // so at least one of each is required.
            if (report.ColumnElements.Count == 0 || report.RowElements.Count == 0)
            {
                // With a shared data source, a report that lacks these elements raises a
                // ServerException instead of returning the not-configured result.
                if (DashboardDataProcessor.HasSharedDataSource)
                    throw new ServerException(Resources.ServerError);
                else
                    return DashboardDataProcessor.SetWidgetNotConfigured(rangeNavigatorItem);
            }
            // Row elements come first, then column elements; Distinct drops repeated entries so
            // each column gets one format.
            List<SchemaInfo> schemaInfoList = report.RowElements.Concat(report.ColumnElements).Distinct().ToList<SchemaInfo>();
            bool isReport = true;
            DataTable dataTable = DashboardDataProcessor.ApplyFilter(DashboardDataProcessor.DataEngine, rangeNavigatorItem.ReportName, false, isReport, false, null, false).Table;
            // Only the first row element is used as the x axis; any other row elements are ignored
            // here.
            String columnName1 = report.RowElements[0].UniqueColumnName;

            //Added to avoid empty serialization of rangenavigator.
            columnName1 = SsasUtility.AppendEscapeCharacter(columnName1);
            DataView view = new DataView(dataTable);
            view.RowFilter = "[" + columnName1 + "] Is Not Null";
            columnName1 = SsasUtility.RemoveEscapeCharacter(columnName1);
            // ToTable copies only the rows that pass the filter, so every later step sees a table
            // without null x values.
            dataTable = view.ToTable();
            dataTable.AcceptChanges();

            // When a selection exists, the first two entries of its first date filter become the
            // view range start and end, so that list must hold at least two items.
            if (rangeNavigatorItem.SelectedFilterValues != null && rangeNavigatorItem.SelectedFilterValues.Count > 0)
            {
                rangeNavigatorItem.ViewRangeStart = rangeNavigatorItem.SelectedFilterValues[0].DateFilterInfo.DateFilterList[0];
                rangeNavigatorItem.ViewRangeEnd = rangeNavigatorItem.SelectedFilterValues[0].DateFilterInfo.DateFilterList[1];
            }

            //Data
            List<object> dataList = new List<object>();
            // A single column element produces one series that formats every schema column from
            // the same table.
            if (report.ColumnElements.Count == 1)
            {
                var format = schemaInfoList.Select(element => new FormatSettings
                {
                    ColumnName = element.UniqueColumnName,
                    FormatType = element.Format,
                    FormatProp = element.FormatProperties,
                    DataType = element.DataType,
                    ColumnType = element.ColumnType,
                    DateFormat = element.DateTimeFormat
                }).ToList();

                // Removing every bracket and wrapping the text in one pair flattens the rows into
                // a single array, for example [[a,b],[c,d]] becomes [a,b,c,d].
                dataList.Add("[" + DashboardDataProcessor.Serializer.Serialize(DashboardDataProcessor.SerializeRangeNavigatorTable(dataTable, format)).Replace("[", string.Empty).Replace("]", string.Empty) + "]");
            }
            else
            {
                // Several column elements produce one series each, and each series pairs the first
                // row element with that column.
                List<FormatSettings> format = new List<FormatSettings>();
                SchemaInfo rowSchemaInfo = report.RowElements[0];
                foreach (SchemaInfo schemaInfo in report.ColumnElements)                               {
                    // The list is reused, so it is cleared to hold only the current pair of
                    // formats for each series.
                    format.Clear();
                    format.Add(new FormatSettings
                    {
                        ColumnName = rowSchemaInfo.UniqueColumnName,
                        FormatProp = rowSchemaInfo.FormatProperties,
                        FormatType = rowSchemaInfo.Format,
                        DataType = rowSchemaInfo.DataType,
                        ColumnType = rowSchemaInfo.ColumnType,
                        DateFormat = rowSchemaInfo.DateTimeFormat
                    });
                    format.Add(new FormatSettings
                    {
                        ColumnName = schemaInfo.UniqueColumnName,
                        FormatType = schemaInfo.Format,
                        FormatProp = schemaInfo.FormatProperties,
                        ColumnType = schemaInfo.ColumnType,
                        DataType = schemaInfo.DataType,
                        DateFormat = schemaInfo.DateTimeFormat
                    });
                    // Projects the value column first and the row column second, and keeps
                    // duplicate rows because distinct is false.
                    DataTable dt = dataTable.DefaultView.ToTable(false, schemaInfo.UniqueColumnName, report.RowElements[0].UniqueColumnName);
                    dataList.Add("[" + DashboardDataProcessor.Serializer.Serialize(DashboardDataProcessor.SerializeRangeNavigatorTable(dt, format)).Replace("[", string.Empty).Replace("]", string.Empty) + "]");
                }
            }
             // Data is a JSON array whose items are the JSON strings built above, one per series.
             widgetData.Add("Data", DashboardDataProcessor.Serializer.Serialize(dataList));

            //ConfigInfo
            RangeNavigatorPropSettings rangeNavigatorPropSettings = new RangeNavigatorPropSettings();
            // At load time only the Id and the current view range are sent, and the layout and
            // axis settings are left out.
            if (IsLoad)
            {
                rangeNavigatorPropSettings.Id = rangeNavigatorItem.ReportName;
                widgetData.Add("ConfigInfo", JsonConvert.SerializeObject(rangeNavigatorPropSettings, Formatting.None, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore }));
                widgetData.Add("DynamicData", DashboardDataProcessor.Serializer.Serialize(new { Start = rangeNavigatorItem.ViewRangeStart, End = rangeNavigatorItem.ViewRangeEnd }));
            }
            else
            {
                rangeNavigatorPropSettings.Id = rangeNavigatorItem.ReportName;
                rangeNavigatorPropSettings.Page = DashboardDataProcessor.GetPageNumber(rangeNavigatorItem.Row);
                rangeNavigatorPropSettings.Row = rangeNavigatorItem.Row;
                rangeNavigatorPropSettings.Column = rangeNavigatorItem.Column;
                rangeNavigatorPropSettings.LabelFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
                // The axis titles come from the filtered table's column order; with several series
                // the y title is the fixed text Values.
                rangeNavigatorPropSettings.xTitle = dataTable.Columns[0].ToString();
                rangeNavigatorPropSettings.yTitle = report.ColumnElements.Count == 1 ? dataTable.Columns[1].ToString() : "Values";
                rangeNavigatorPropSettings.Type = rangeNavigatorItem.SeriesType;
                // A Seconds interval is sent as months, and every other interval type passes
                // through unchanged.
                rangeNavigatorPropSettings.IntervalType = rangeNavigatorItem.NavigatorIntervalType == "Seconds" ? "months" : rangeNavigatorItem.NavigatorIntervalType;
                rangeNavigatorPropSettings.IsToolTipVisible = rangeNavigatorItem.IsToolTipVisible;
                rangeNavigatorPropSettings.IsMasterFilter = rangeNavigatorItem.IsMasterFilter;
                // Trims the name, upper-cases it, and strips spaces and every character other than
                // letters, digits, _ and #, so Order Date (Month) becomes ORDERDATEMONTH.
                rangeNavigatorPropSettings.ColumnName = report.RowElements.Count != 0 ? Regex.Replace(report.RowElements.First<SchemaInfo>().UniqueColumnName.Trim().ToUpperInvariant().Replace(" ", string.Empty), @"[^a-zA-Z0-9_#]+", string.Empty) : String.Empty;
                // Null properties are left out of the JSON, so settings that were never set are
                // not sent.
                widgetData.Add("ConfigInfo", JsonConvert.SerializeObject(rangeNavigatorPropSettings, Formatting.None, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore }));
                // Sends the current selected filter values, which may be null when nothing is
                // selected.
                widgetData.Add("DynamicData", DashboardDataProcessor.Serializer.Serialize(new { SelectedRangeValues = rangeNavigatorItem.SelectedFilterValues }));
            }

            return widgetData;
        }
        /// <summary>
        /// Update the old report for backward compatibility
        /// </summary>
        /// <param name="report"></param>
        /// <param name="dashboardItem"></param>
        /// <returns></returns>
        public void UpdateOldReports(Syncfusion.Dashboard.Base.Report.RelationalReport report, object dashboardItem)
        {
            // Conversion runs only when SelectedFilterValues is null or empty and old
            // SelectedRangeValues exist; otherwise the item is left unchanged.
            RangeNavigatorItem rangeNavigatorItem = dashboardItem as RangeNavigatorItem;
            //Filterpanel settings for range navigator
            //Filter settings for maximum and minimum
            if (rangeNavigatorItem.SelectedFilterValues == null || rangeNavigatorItem.SelectedFilterValues.Count == 0)
            {
                if (rangeNavigatorItem.SelectedRangeValues != null && rangeNavigatorItem.SelectedRangeValues.Count != 0)
                {
                    // The outer check is also true when the list is null, so it is created here
                    // before Clear and AddRange.
                    rangeNavigatorItem.SelectedFilterValues = rangeNavigatorItem.SelectedFilterValues ?? new List<SelectedFilterValue>();
                    rangeNavigatorItem.SelectedFilterValues.Clear();
                    rangeNavigatorItem.SelectedFilterValues.AddRange(VersionCompatibility.UpdateSelectedFilterValues(rangeNavigatorItem, report));
                }
            }
        }

        /// <summary>
        /// Get filter panel data
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, object> GetFilterPanelData()
        {
            //No filter panel settings for Range navigator widget
            return null;
        }

    }

}
