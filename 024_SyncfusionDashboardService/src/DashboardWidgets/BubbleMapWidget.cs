/*
 * Builds the bubble map payload for one dashboard item. GetData finds the report named by the
 * item, fetches its result table through DashboardDataProcessor, drops rows with a null
 * first-column value and sorts by that column. It then passes the table, the map shape data and
 * the merged schema list to GetBubbleMapSerializeData, which fills ConfigInfo, Data and
 * DynamicData JSON strings. GetData reads DashboardItem, DashboardDataProcessor and IsLoad, so
 * these must be assigned before it is called. UpdateOldReports moves values from
 * Properties.SelectedValues into SelectedFilterValues, and GetFilterPanelData returns null.
 */
using Newtonsoft.Json;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Globalization;
using Syncfusion.Dashboard.Base.Serialization.Widgets.ComboBox;
using Syncfusion.Dashboard.Base.Serialization.Widgets.DatePicker;
using Syncfusion.Dashboard.Base.Serialization.Widgets.ListBox;
using Syncfusion.Dashboard.Base.Serialization.Widgets.RangeControl;

using Syncfusion.DashboardService.Model;

namespace Syncfusion.DashboardService.DashboardWidgets
{
    public class BubbleMapWidget : IFactory
    {
        #region Constructor

        /// <summary>
        /// Sets virtual scrolling to a first page of 100 items (Start 1, End 100) and copies the
        /// service's report location; the remaining properties are left for the caller to assign.
        /// </summary>
        public BubbleMapWidget(DashboardService dashboardService)
        {
            VirtualScrollingSettings = new ControlVirtualScrollingSettings();
            VirtualScrollingSettings.CountPerPage = 100;
            VirtualScrollingSettings.Start = 1;
            VirtualScrollingSettings.End = 100;
            // ReportLocation is only passed to GetMapData when the map shape data is loaded.
            ReportLocation = dashboardService._reportLocation;
        }

        #endregion

        #region Properties
        public DashboardItem DashboardItem { get; set; }
        public FilterPanelComboBox FilterPanelComboBox { get; set; }
        public FilterPanelCheckBox FilterPanelCheckBox { get; set; }
        public FilterPanelDatePicker FilterPanelDatePicker { get; set; }
        public FilterPanelListbox FilterPanelListBox { get; set; }
        public FilterPanelSlider FilterPanelSlider { get; set; }
        public ControlVirtualScrollingSettings VirtualScrollingSettings { get; set; }
        public ControlDrilldownSettings ControlDrilldownSettings { get; set; }
        public DashboardDataProcessor DashboardDataProcessor { get; set; }
        /// <summary>
        /// When true, GetBubbleMapSerializeData fills only the Id of the map settings and leaves
        /// every other setting unassigned.
        /// </summary>
        public bool IsLoad { get; set; }
        public AllowFilterSettings AllowFilterSettings { get; set; }
        private string ReportLocation { get; set; }
        #endregion

        #region Interface Methods

        /// <summary>
        /// Returns the not-configured result when the item has no data source, or when its report
        /// lacks either column or row elements. Otherwise the dictionary holds the three JSON
        /// strings built by GetBubbleMapSerializeData.
        /// </summary>
        public Dictionary<string, object> GetData()
        {
            var dict = new Dictionary<string, object>();
            var mapcontrol = DashboardItem as BubbleMapItem;

            if (mapcontrol != null && mapcontrol.DataSource == null)
                    return DashboardDataProcessor.SetWidgetNotConfigured(mapcontrol);

            var report = DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(mapcontrol.ReportName);

            if (report.ColumnElements.Count == 0 || report.RowElements.Count == 0)
            {
                // With a shared data source, an incomplete report is reported as a ServerException
                // instead of the not-configured placeholder.
                if (DashboardDataProcessor.HasSharedDataSource)
                    throw new ServerException(Properties.Resources.ServerError);
                return DashboardDataProcessor.SetWidgetNotConfigured(mapcontrol);
            }

            // Column elements come first, then row elements, with duplicates removed. This list
            // drives the date-time columns, the formatting entries, the link data and the table
            // serialization.
            var schemaInfos = report.ColumnElements.Concat(report.RowElements).Distinct().ToList();
            DataTable resultTable = new DataTable();

            resultTable = DashboardDataProcessor.GetMapTable(resultTable, DashboardDataProcessor.DataEngine,
                                                          report, mapcontrol, true);
            // An invariant locale keeps the DataView's filter, sort and string comparisons
            // independent of the server culture.
            resultTable.Locale = CultureInfo.InvariantCulture;

            string mapDataInfo = string.Empty;
            mapDataInfo = DashboardDataProcessor.GetMapData(mapDataInfo, mapcontrol, ReportLocation, DashboardDataProcessor.IsMultipleDashboard);


            string mapcolumnelement = null;

            // Always true at this point, because an empty ColumnElements already returned above,
            // so mapcolumnelement is set before it is used in the filter.
            if (report.ColumnElements.Count > 0)
            {
                mapcolumnelement = report.ColumnElements[0].UniqueColumnName;
            }

            // min stays 0 and max becomes the last row index, so after the ascending sort they
            // point at the smallest and largest values. gradient is never changed here and reaches
            // IsGradient as false.
            int min = 0;
            int max = 0;
            bool gradient = false;

            if (resultTable.Rows.Count > 0)
            {
                // Only the row filter uses the escaped name; the sort expression below brackets
                // the raw name.
                var removeEsciaName = SsasUtility.AppendEscapeCharacter(mapcolumnelement);
                resultTable.DefaultView.RowFilter = "[" + removeEsciaName + "] IS NOT NULL OR [" + removeEsciaName + "] = ''";
                resultTable.DefaultView.Sort = "[" + mapcolumnelement + "] ASC";

                // ToTable copies the filtered, sorted view into a new table, so row indexes follow
                // the sort. For example, 5 remaining rows give max = 4.
                resultTable = resultTable.DefaultView.ToTable();
                max = resultTable.Rows.Count - 1;
            }

            // mapData is returned as the same dictionary instance that was passed in as dict.
            GetBubbleMapSerializeData(dict, out var mapData, mapcontrol, resultTable, mapcolumnelement, min, max, DashboardDataProcessor.DataEngine, gradient, schemaInfos, mapDataInfo, IsLoad);
            
            return mapData;
        }

        /// <summary>
        /// Acts only when SelectedFilterValues is null or empty and Properties.SelectedValues has
        /// entries. In that case the list is created if needed and filled with the values
        /// VersionCompatibility derives from the item and the report.
        /// </summary>
        public void UpdateOldReports(RelationalReport report, object dashboardItem)
        {
            var mapItem = dashboardItem as BubbleMapItem;
            if (mapItem.SelectedFilterValues == null || mapItem.SelectedFilterValues.Count == 0)
            {
                if (mapItem.Properties.SelectedValues != null && mapItem.Properties.SelectedValues.Count > 0)
                {
                    if (mapItem.SelectedFilterValues == null)
                        mapItem.SelectedFilterValues = new List<SelectedFilterValue>();
                    mapItem.SelectedFilterValues.Clear();
                    mapItem.SelectedFilterValues.AddRange(VersionCompatibility.UpdateSelectedFilterValues(mapItem, report));
                }
            }
        }

        public Dictionary<string, object> GetFilterPanelData()
        {
            // This widget always returns null here.
            return null;
        }

        #endregion
        #region Private Methods    

        /// <summary>
        /// Adds exactly three keys to dict; Dictionary.Add throws on duplicate keys, so dict must
        /// not already contain them. GetData meets this by passing a new dictionary on each call.
        /// </summary>
        private void GetBubbleMapSerializeData(Dictionary<string, object> dict, out Dictionary<string, object> mapData, BubbleMapItem mapControl, DataTable resultTable, string mapcolumnelement, int min, int max, RelationalEngine dataEngine, bool gradient, List<SchemaInfo> schemaInfos, string mapDataInfo, bool isLoad)
        {
            var report = DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(mapControl.ReportName);

            // With no filter values, the item's own list (possibly null) is what DynamicData
            // sends.
            var selectedFilterValues = mapControl.SelectedFilterValues;
            if (mapControl.SelectedFilterValues != null && mapControl.SelectedFilterValues.Count > 0)
            {
                // Works on clones, so the stored filter values keep their original date format;
                // the converted clones are what DynamicData sends.
                selectedFilterValues = mapControl.SelectedFilterValues.Select(i => i.Clone() as SelectedFilterValue).ToList();
                DashboardDataProcessor.SetCurrentCultureStandardDateFormat(selectedFilterValues, DashboardDataProcessor.ServerDateFormat, DashboardDataProcessor.ServerTimeFormat);
            }

            var mapPropSettings = new MapPropSettings();
            mapPropSettings.Id = mapControl.ReportName;
            if (!isLoad)
            {
                // Each name is upper-cased and stripped of spaces and parentheses, for example
                // "Order Date (Year)" becomes "ORDERDATEYEAR". Only schema entries typed
                // "DateTime" or "date" are included.
                mapPropSettings.DateTimeColumns = schemaInfos.Where(i => i.DataType == "DateTime" || i.DataType == "date").Select(j => j.UniqueColumnName.ToUpperInvariant().Replace(" ", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty)).ToList();
                // Same stripping, but case is kept: "Sum (Sales)" becomes "SumSales".
                mapPropSettings.MeasureColumns = report.ColumnElements.Select(j => j.UniqueColumnName.Replace(" ", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty)).ToList();
                mapPropSettings.FillStroke = mapControl.Properties.ShapeFillStroke;
                mapPropSettings.Row = mapControl.Row;
                mapPropSettings.Column = mapControl.Column;
                mapPropSettings.Page = DashboardDataProcessor.GetPageNumber(mapControl.Row);
                // The first alternate field takes precedence; Field is used only when there are no
                // alternate fields.
                mapPropSettings.ShapePropertyPath = mapControl.Properties.AlternateFields.Count == 0 ? Convert.ToString(mapControl.Properties.Field) : Convert.ToString(mapControl.Properties.AlternateFields[0]);
                mapPropSettings.AlternatePropertyPath = DashboardDataProcessor.GetMapColumns(mapControl.Properties.Field, mapControl.Properties.AlternateFields);
                // BubbleSize picks the same column as Columnsecond: column 0 for non-SSAS
                // connections and column 1 for SSAS, prefixed with "M". Concatenating a DataColumn
                // yields its name. With one column or none it is an empty string.
                mapPropSettings.BubbleSettings = new
                {
                    BubbleColor = mapControl.Properties.BubbleColor,
                    BubbleSize = resultTable.Columns.Count > 1 ? dataEngine.ConnectionType != ConnectionProviderType.SSAS ? "M" + resultTable.Columns[0] : "M" + resultTable.Columns[1].ColumnName.Trim().Replace(" ", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty) : string.Empty,
                };
                mapPropSettings.ShapeFill = mapControl.Properties.ShapeFillColor;
                mapPropSettings.NavigatorEnabled = mapControl.Properties.NavigatorEnabled;

                // The column choice is swapped by connection type. For non-SSAS with columns
                // "Sales" and "Country", Columnfirst is "MCountry" and Columnsecond is "MSales".
                // The SSAS branch also trims the name and strips spaces and parentheses.
                mapPropSettings.Columnfirst = resultTable.Columns.Count > 1 ? dataEngine.ConnectionType != ConnectionProviderType.SSAS ? "M" + resultTable.Columns[1].ColumnName : "M" + resultTable.Columns[0].ColumnName.Trim().Replace(" ", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty) : null;
                // The first row element's caption is used whenever any row element exists, which
                // GetData already requires. The column-name fallbacks follow the same SSAS swap as
                // above.
                mapPropSettings.ColumnFirstAlias = report.RowElements.Count != 0 ? report.RowElements[0].Caption : resultTable.Columns.Count > 1 ? dataEngine.ConnectionType != ConnectionProviderType.SSAS ? resultTable.Columns[1].ColumnName : resultTable.Columns[0].ColumnName : null;
                mapPropSettings.Columnsecond = resultTable.Columns.Count > 1 ? dataEngine.ConnectionType != ConnectionProviderType.SSAS ? "M" + resultTable.Columns[0].ColumnName : "M" + resultTable.Columns[1].ColumnName.Trim().Replace(" ", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty) : null;
                // The caption is prefixed with the aggregation text for the first column element
                // and the connection type.
                mapPropSettings.ColumnSecondAlias = report.ColumnElements.Count != 0 ? DashboardDataProcessor.GetAggregationText(report.ColumnElements[0], dataEngine.ConnectionType) + report.ColumnElements[0].Caption : dataEngine.ConnectionType != ConnectionProviderType.SSAS ? resultTable.Columns[0].ColumnName : resultTable.Columns[1].ColumnName;
                mapPropSettings.ShapeStroke = mapControl.Properties.ShapeFillStroke;
                // Min is the rounded first-column value of the smallest row, and Max is the
                // largest value plus 10, then rounded. For example, values 3.4 to 57.6 give Min 3
                // and Max 68. Both are 0 when the table is empty.
                mapPropSettings.Min = !string.IsNullOrEmpty(mapcolumnelement) && resultTable.Rows.Count > 0
                                      ? Math.Round(Convert.ToDouble((resultTable.Rows[min])[mapcolumnelement], CultureInfo.InvariantCulture))
                                      : 0;
                mapPropSettings.Max = !string.IsNullOrEmpty(mapcolumnelement) && resultTable.Rows.Count > 0
                                      ? Math.Round(Convert.ToDouble((resultTable.Rows[max])[mapcolumnelement], CultureInfo.InvariantCulture) + 10)
                                      : 0;
                mapPropSettings.DrillDownEnabled = false;
                mapPropSettings.IsMasterFilter = mapControl.IsMasterFilter;
                mapPropSettings.IsGradient = gradient;
                mapPropSettings.ShowItemValue = mapControl.Properties.ShowMapItems;
                // SelectionMode is upper-cased with the invariant culture before it is sent.
                mapPropSettings.SelectionMode = mapControl.Properties.SelectionMode.ToUpperInvariant();
                mapPropSettings.MapItemFormat = mapControl.Properties.MapItemPath;
                mapPropSettings.IsLinked = mapControl.IsLinked;
                mapPropSettings.ControlLinkData = DashboardDataProcessor.GetControlLinkData(mapControl.IsLinked, mapControl.DashboardLinks, schemaInfos);
                // This is a deferred LINQ query, evaluated only when ConfigInfo is serialized
                // below. Unit falls back to the NumberFormat default when FormatProperties is
                // null.
                mapPropSettings.ColumnFormatting = schemaInfos.Select(element => new
                {
                    element.UniqueColumnName,
                    Format = DashboardDataProcessor.GetStringFormat(element.Format, element.FormatProperties),
                    Unit = element.FormatProperties != null ? element.FormatProperties.Unit : default(NumberFormat),
                    Culture = DashboardDataProcessor.GetCustomCulture(element.Format, element.FormatProperties).ToString(),
                    FormatType = Enum.GetName(typeof(DataValueFormat), element.Format),
                    NegativeValueFormat = element.FormatProperties.NegativeValueFormat.ToString(),
                    element.FormatProperties.GroupSeparator,
                    element.FormatProperties.DecimalSeparator,
                    element.FormatProperties.Prefix,
                    element.FormatProperties.Suffix
                });
                mapPropSettings.MapInput = mapDataInfo;
                mapPropSettings.ShowDataLabel = mapControl.Properties.ShowDataLabel;
                mapPropSettings.DataLabelPath = mapControl.Properties.DataLabelPath;
                mapPropSettings.ActionSetting = DashboardDataProcessor.SetActionSettingValue(false);
            }
            

            // NullValueHandling.Ignore drops null settings from ConfigInfo, so on load the JSON
            // holds the Id and the non-nullable defaults.
            dict.Add("ConfigInfo", JsonConvert.SerializeObject(mapPropSettings, Formatting.None, new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore }));
            dict.Add("Data", DashboardDataProcessor.Serializer.Serialize((object)DashboardDataProcessor.SerializeMapTable(resultTable, schemaInfos.ToList())));
            // The filter values are wrapped under the name "dynamicdata".
            dict.Add("DynamicData", DashboardDataProcessor.Serializer.Serialize((object)new { dynamicdata = selectedFilterValues }));
            mapData = dict;
        }

        #endregion
    }
}
