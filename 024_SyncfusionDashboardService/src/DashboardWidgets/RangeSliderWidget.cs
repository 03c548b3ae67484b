/*
 * Builds the serialized payloads a client needs to draw a range slider filter, either as a
 * dashboard widget (GetData) or as an item inside a filter panel (GetFilterPanelData). Both
 * methods find the report bound to the item and set the impersonated user for Windows
 * authentication from the mapping taken in the constructor. They then read the minimum and maximum
 * of the report's first column through the data engine and format them as integers, years or
 * dates. The result is a dictionary of "Data", "ConfigInfo" and "DynamicData" entries, plus
 * "Layout" for the panel, and IsLoad picks a short first-load configuration or the full one.
 * UpdateOldReports moves legacy selected ranges into SelectedFilterValues.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Syncfusion.DashboardService;
using Syncfusion.DashboardService.DashboardWidgets;
using Syncfusion.Dashboard;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Newtonsoft.Json;
using System.Globalization;
using Syncfusion.DashboardService.Properties;
using Syncfusion.Dashboard.Base.Serialization.Widgets.RangeControl;
using Syncfusion.DashboardService.Model;
using Syncfusion.Dashboard.Base.Serialization.Widgets.ListBox;
using Syncfusion.Dashboard.Base.Serialization.Widgets.ComboBox;
using Syncfusion.Dashboard.Base.Serialization.Widgets.DatePicker;

namespace Syncfusion.DashboardService.DashboardWidgets
{
    /// <summary>
    /// Represents the range slider widget.
    /// </summary>
    public class RangeSliderWidget : IFactory
    {
        /// <summary>
        /// Contains impersonation UserName(Windows OR Database) mapped with data source names.
        /// </summary>
        internal Dictionary<string, string> ImpersonationMapping = new Dictionary<string, string>();
        /// <summary>
        /// Sets up virtual scrolling for a first page of 100 entries and takes the service's
        /// impersonation dictionary, replacing the empty one from the field initializer; being a
        /// reference type, later changes made through the service are seen here too.
        /// </summary>
        public RangeSliderWidget(DashboardService dashboardService)
        {
            // Start 1 and End 100 cover exactly one page of CountPerPage entries.
            VirtualScrollingSettings = new Model.ControlVirtualScrollingSettings();
            VirtualScrollingSettings.CountPerPage = 100;
            VirtualScrollingSettings.Start = 1;
            VirtualScrollingSettings.End = 100;
            ImpersonationMapping = dashboardService.ImpersonationMapping;
        }
        /// <summary>
        /// GetData casts this with "as" to RangeSliderItem and reads it at once, so it must be set
        /// to a RangeSliderItem before that call.
        /// </summary>
        public DashboardItem DashboardItem { get; set; }

        /// <summary>
        /// Represents the settings for Range Slider.
        /// </summary>
        public FilterPanelSlider FilterPanelSlider { get; set; }

        /// <summary>
        /// Represents the settings for ComboBox .
        /// </summary>
        public Syncfusion.Dashboard.Base.Serialization.Widgets.ComboBox.FilterPanelComboBox FilterPanelComboBox { get; set; }

        /// <summary>
        /// Represents the settings for CheckBoxTree  .
        /// </summary>
        public Syncfusion.Dashboard.Base.Serialization.Widgets.ComboBox.FilterPanelCheckBox FilterPanelCheckBox { get; set; }
        /// <summary>
        /// Represents the settings for Datepicker.
        /// </summary>
        public FilterPanelDatePicker FilterPanelDatePicker { get; set; }


        /// <summary>
        /// Represents the settings for ListBox.
        /// </summary>
        public Syncfusion.Dashboard.Base.Serialization.Widgets.ListBox.FilterPanelListbox FilterPanelListBox { get; set; }
        public Model.ControlVirtualScrollingSettings VirtualScrollingSettings { get; set; }
        public Model.ControlDrilldownSettings ControlDrilldownSettings { get; set; }
        /// <summary>
        /// Supplies the dashboard package, data engine, filter helpers, serializer and format
        /// helpers used by both data methods; it must be set before either is called.
        /// </summary>
        public DashboardDataProcessor DashboardDataProcessor { get; set; }

        /// <summary>
        /// To check whether widget is loaded for the first time or not.
        /// </summary>
        public bool IsLoad { get; set; }

        /// <summary>
        /// Represents the AllowFilter settings
        /// </summary>
        public Model.AllowFilterSettings AllowFilterSettings { get; set; }

        /// <summary>
        /// Gets the required properties for a range slider needed to view it in client browser.
        /// </summary>
        /// <returns>Returns the required properties for requested widget.</returns>
        public Dictionary<string, object> GetData()
        {
            Dictionary<string, object> widgetDictionary = new Dictionary<string, object>();
            string minValue = string.Empty;
            string maxValue = string.Empty;
            // Fallback minimum: when both bounds come out equal for a non-date column, the minimum
            // is replaced by this zero.
            int mNum = 0;

            // Any other item type gives null here, and the DataSource check below then throws.
            RangeSliderItem slider = DashboardItem as RangeSliderItem;
            // With no data source the processor's not-configured payload is returned and the data
            // engine is never queried.
            if (slider.DataSource == null)
            {
                return DashboardDataProcessor.SetWidgetNotConfigured(slider);
            }
            
            // The impersonated user is written onto the engine's shared PublishSettings, so it is
            // set per call: the mapped name for the current data source, or null when that source
            // has no entry, which clears any earlier value.
            if(DashboardDataProcessor.DataEngine.PublishSettings.CredentialRetrievalType == CredentialRetrievalType.WindowsAuthentication)
            {
                DashboardDataProcessor.DataEngine.PublishSettings.ImpersonateUserName = ImpersonationMapping.ContainsKey(DashboardDataProcessor.DataEngine.DataSourceName) ? ImpersonationMapping[DashboardDataProcessor.DataEngine.DataSourceName] : null;
            }
            RelationalReport viewReport = DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(slider.ReportName);
            // A report without columns cannot give bounds: with a shared data source this is
            // raised as a server error, otherwise the widget is reported as not configured.
            if (viewReport.ColumnElements.Count == 0)
            {
                if (DashboardDataProcessor.HasSharedDataSource)
                    throw new ServerException();

                return DashboardDataProcessor.SetWidgetNotConfigured(slider);
            }

            // True only for DateTime or "date" columns grouped by day (YYYYMMDD); year-grouped
            // columns take their own branch below.
            bool isDate = (viewReport.ColumnElements[0].DataType.Equals("DateTime") || viewReport.ColumnElements[0].DataType == "date") && viewReport.ColumnElements[0].DateTimeFormat == DateTimeFormat.YYYYMMDD;


            bool applyFilter = true; // To apply default filter value to table
            // The report's filter columns are passed to GetMaxMinValues below together with the
            // column, so the bounds are read with those filters.
            List<FilterColumn> filterColumns = DashboardDataProcessor.GetFilterColumnsRevamp(DashboardDataProcessor.DataEngine, slider.ReportName, false, false);
            // Never empty here, because a report without columns has already returned or thrown.
            string column = viewReport.ColumnElements.Count > 0 ? viewReport.ColumnElements[0].UniqueColumnName : string.Empty;
            bool isSSAS = DashboardDataProcessor.DataEngine.ConnectionType == ConnectionProviderType.ADOMD;
            // The measure type is set on a clone rather than on the report's own column element,
            // so later reads of ColumnElements[0] still see its real column type.
            SchemaInfo cloneColumnInfo = viewReport.ColumnElements[0].Clone() as SchemaInfo;
          cloneColumnInfo.CustomColumnType = FieldType.Measure;
            DataTable FilteredTable = new DataTable();

            // For relational sources row 0 of this table is read as the minimum in cell 0 and the
            // maximum in cell 1.
            FilteredTable = DashboardDataProcessor.DataEngine.GetMaxMinValues(cloneColumnInfo, filterColumns, true, viewReport);
            FilteredTable.Locale = CultureInfo.InvariantCulture;
            
            // For an ADOMD connection the min/max table is replaced by the filtered rows
            // themselves, and isDate is recomputed so that only quarter-grouped (YYYYQQ) date
            // columns count as dates.
            if (isSSAS)
            {
                FilteredTable = DashboardDataProcessor.ApplyFilter(DashboardDataProcessor.DataEngine,slider.ReportName, false, applyFilter,false,null,false).Table;
                isDate = (viewReport.ColumnElements[0].DataType.Equals("DateTime") || viewReport.ColumnElements[0].DataType == "date") && viewReport.ColumnElements[0].DateTimeFormat == DateTimeFormat.YYYYQQ;
            }
            // With no rows both bounds stay empty, and the equal-bounds step below keeps them
            // empty.
            if (FilteredTable.Rows.Count > 0)
            {
                if (!isDate && viewReport.ColumnElements[0].DateTimeFormat != DateTimeFormat.YYYY)
                {
                    if (!isSSAS)
                    {
                        // An empty cell (DBNull prints as "") gives an empty bound; otherwise
                        // Convert.ToInt64 rounds to the nearest integer, ties to even, so 12.7
                        // becomes "13" and 2.5 becomes "2".
                        minValue = !string.IsNullOrEmpty(FilteredTable.Rows[0].ItemArray[0].ToString()) ? Convert.ToString(Convert.ToInt64(FilteredTable.Rows[0].ItemArray[0], CultureInfo.InvariantCulture), CultureInfo.InvariantCulture) : string.Empty;
                        maxValue = !string.IsNullOrEmpty(FilteredTable.Rows[0].ItemArray[1].ToString()) ? Convert.ToString(Convert.ToInt64(FilteredTable.Rows[0].ItemArray[1], CultureInfo.InvariantCulture), CultureInfo.InvariantCulture) : string.Empty;
                    }
                    else
                    {
                        // Scans every row's first column for the smallest and largest values; if
                        // they are equal the minimum becomes "0", so rows all holding 5 give "0"
                        // and "5".
                        long minNumericValue = FilteredTable.AsEnumerable().Min(r => Convert.ToInt64(r.Field<object>(FilteredTable.Columns[0].ColumnName), CultureInfo.InvariantCulture));
                        long maxNumericValue = FilteredTable.AsEnumerable().Max(r => Convert.ToInt64(r.Field<object>(FilteredTable.Columns[0].ColumnName), CultureInfo.InvariantCulture));
                        minValue = minNumericValue == maxNumericValue ? Convert.ToString(0, CultureInfo.InvariantCulture) : Convert.ToString(minNumericValue, CultureInfo.InvariantCulture);
                        maxValue = Convert.ToString(maxNumericValue, CultureInfo.InvariantCulture);
                    }
                }
                else if (viewReport.ColumnElements[0].DateTimeFormat == DateTimeFormat.YYYY)
                {
                    // Only relational sources are read for year-grouped columns; for ADOMD both
                    // bounds stay empty here.
                    if (!isSSAS)
                    {
                        // Only the Year part of each date bound is kept, printed as an invariant
                        // integer.
                        minValue = !string.IsNullOrEmpty(FilteredTable.Rows[0].ItemArray[0].ToString()) ? Convert.ToString(Convert.ToDateTime(FilteredTable.Rows[0].ItemArray[0], CultureInfo.InvariantCulture).Year, CultureInfo.InvariantCulture) : string.Empty;
                        maxValue = !string.IsNullOrEmpty(FilteredTable.Rows[0].ItemArray[1].ToString()) ? Convert.ToString(Convert.ToDateTime(FilteredTable.Rows[0].ItemArray[1], CultureInfo.InvariantCulture).Year, CultureInfo.InvariantCulture) : string.Empty;
                    }
                }
                else
                {
                    if (!isSSAS)
                    {
                        // Dates are printed with the server date format when set, else the current
                        // culture's short date pattern; formatting with the invariant culture
                        // means a "/" in the pattern prints as "/".
                        string format = !string.IsNullOrEmpty(DashboardDataProcessor.ServerDateFormat) ? DashboardDataProcessor.ServerDateFormat : CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
                        minValue = !string.IsNullOrEmpty(FilteredTable.Rows[0].ItemArray[0].ToString()) ? Convert.ToDateTime(FilteredTable.Rows[0].ItemArray[0], CultureInfo.InvariantCulture).ToString(format, CultureInfo.InvariantCulture) : string.Empty;
                        maxValue = !string.IsNullOrEmpty(FilteredTable.Rows[0].ItemArray[1].ToString()) ? Convert.ToDateTime(FilteredTable.Rows[0].ItemArray[1], CultureInfo.InvariantCulture).ToString(format, CultureInfo.InvariantCulture) : string.Empty;
                    }
                    else
                    {
                        // ADOMD dates are scanned over all rows and printed as current-culture
                        // short dates, not with the server format.
                        DateTime minNumericValue = FilteredTable.AsEnumerable().Min(r => Convert.ToDateTime(r.Field<object>(FilteredTable.Columns[0].ColumnName), CultureInfo.InvariantCulture));
                        DateTime maxNumericValue = FilteredTable.AsEnumerable().Max(r => Convert.ToDateTime(r.Field<object>(FilteredTable.Columns[0].ColumnName), CultureInfo.InvariantCulture));
                        minValue = minNumericValue.ToShortDateString();
                        maxValue = maxNumericValue.ToShortDateString();
                    }
                }
            }
            // Equal bounds, e.g. both "42" for a relational numeric column, become min "0" and max
            // "42" re-read from the raw max cell; date bounds keep the minimum, while a year
            // column's minimum becomes "0"; both ADOMD arms behave alike and equal empty strings
            // stay empty.
            if (minValue == maxValue)
            {
                minValue = !string.IsNullOrEmpty(minValue) ? (!isSSAS ? (isDate ? minValue : Convert.ToString(mNum, CultureInfo.InvariantCulture)) : (isDate ? minValue : Convert.ToString(mNum, CultureInfo.InvariantCulture))) : string.Empty;
                maxValue = !string.IsNullOrEmpty(maxValue) ? (!isSSAS ? (isDate || viewReport.ColumnElements[0].DateTimeFormat == DateTimeFormat.YYYY ? maxValue : Convert.ToString(FilteredTable.Rows[0].ItemArray[1], CultureInfo.InvariantCulture)) : maxValue) : string.Empty;
            }
            // "Data" carries only the two bounds, serialized by the processor's serializer.
            widgetDictionary.Add("Data", DashboardDataProcessor.Serializer.Serialize(new { MinValue = minValue, MaxValue = maxValue }));
            var config = new RangeSliderPropSettings();

            // On first load the configuration carries just the Id; NullValueHandling.Ignore drops
            // every null member from the JSON.
            if (IsLoad)
            {
                config.Id = slider.ReportName;
                widgetDictionary.Add("ConfigInfo", JsonConvert.SerializeObject(config, Newtonsoft.Json.Formatting.None, new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore,
                }));
            }
            else
            {
                // Set only for date columns: the unique column name upper-cased with spaces and
                // parentheses removed, so "Sale Date (Month)" becomes "SALEDATEMONTH"; other
                // columns leave it null and it is dropped from the JSON.
                config.DateTimeColumns = viewReport.ColumnElements[0].DataType == "DateTime" || viewReport.ColumnElements[0].DataType == "date" ? viewReport.ColumnElements[0].UniqueColumnName.ToUpperInvariant().Replace(" ", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty) : null;
                // The page is derived from the slider's row through the processor.
                config.Page = DashboardDataProcessor.GetPageNumber(slider.Row);
                config.SliderType = slider.Properties.RangeType.ToUpperInvariant();
                // A given orientation is upper-cased, while the default is the lower-case
                // "horizontal".
                config.Orientation = !string.IsNullOrEmpty(slider.Properties.Orientation) ? slider.Properties.Orientation.ToUpperInvariant() : "horizontal";
                config.Row = slider.Row;
                config.Column = slider.Column;
                config.Id = slider.ReportName;
                // Upper-cased, trimmed and stripped of spaces but keeping parentheses, so "Unit
                // Price (Sum)" becomes "UNITPRICE(SUM)".
                config.ColumnName = (column.ToUpperInvariant().Trim()).Replace(" ", string.Empty);
                config.IsDate = isDate;
                config.IsMasterFilter = slider.IsMasterFilter;
                // Same fallback as the relational date bounds: server date format, else the
                // current culture's short date pattern.
                config.Dateformat = !string.IsNullOrEmpty(DashboardDataProcessor.ServerDateFormat) ? DashboardDataProcessor.ServerDateFormat : CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
                // Number formatting details are sent only for measure columns, including decimal
                // and group separators; other columns send null, which the serializer drops.
                config.FormattedColumn = viewReport.ColumnElements[0].ColumnType == FieldType.Measure ?

                new
                {
                    FormatType = Convert.ToString(viewReport.ColumnElements[0].FormatProperties.FormatType, CultureInfo.InvariantCulture),
                    Unit = viewReport.ColumnElements[0].FormatProperties.Unit,
                    StringFormat = DashboardDataProcessor.GetStringFormat(viewReport.ColumnElements[0].Format, viewReport.ColumnElements[0].FormatProperties),
                    CustomCultureInfo = Convert.ToString(DashboardDataProcessor.GetCustomCulture(viewReport.ColumnElements[0].Format, viewReport.ColumnElements[0].FormatProperties), CultureInfo.InvariantCulture),
                    Negative = Convert.ToString(viewReport.ColumnElements[0].FormatProperties.NegativeValueFormat, CultureInfo.InvariantCulture),
                    DecimalSeparator = viewReport.ColumnElements[0].FormatProperties.DecimalSeparator,
                    GroupSeparator = viewReport.ColumnElements[0].FormatProperties.GroupSeparator,
                    Prefix = viewReport.ColumnElements[0].FormatProperties.Prefix,
                    Suffix = viewReport.ColumnElements[0].FormatProperties.Suffix
                } : null;

                widgetDictionary.Add("ConfigInfo", JsonConvert.SerializeObject(config, Newtonsoft.Json.Formatting.None, new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore,
                }));
            }
            // "DynamicData" repeats the bounds together with the slider's saved selection so the
            // client can restore the chosen range.
            widgetDictionary.Add("DynamicData", DashboardDataProcessor.Serializer.Serialize(new { MinValue = minValue, MaxValue = maxValue, SelectedFilterValues = slider.SelectedFilterValues }));
            return widgetDictionary;
        }

        /// <summary>
        /// Gets the required properties for a filter panel range slider needed to view it in client browser.
        /// </summary>
        /// <returns>Returns the required properties for requested widget.</returns>
        public Dictionary<string, object> GetFilterPanelData()
        {
            // Same flow as GetData but for FilterPanelSlider, and the result also carries a
            // "Layout" entry.
            Dictionary<string, object> widgetDictionary = new Dictionary<string, object>();
            string minValue = string.Empty;
            string maxValue = string.Empty;
            int mNum = 0;
            FilterPanelSlider filterPanelItem = FilterPanelSlider;
            // Row is replaced by the item's index in the filter panel, found by report name,
            // before any check, so Layout and ConfigInfo both carry that index.
            FilterPanelSlider.Row = DashboardDataProcessor.GetFilterPanelItemIndex(FilterPanelSlider.ReportName);
            if (filterPanelItem.DataSource == null)
            {
                return DashboardDataProcessor.SetWidgetNotConfigured(filterPanelItem);
            }
            // Unlike GetData, the column check here comes before impersonation, and the server
            // error below carries a message from the resources.
            RelationalReport viewReport = DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(filterPanelItem.ReportName);
            if (viewReport.ColumnElements.Count == 0)
            {
                if (DashboardDataProcessor.HasSharedDataSource)
                    throw new ServerException(Properties.Resources.ServerError);

                return DashboardDataProcessor.SetWidgetNotConfigured(filterPanelItem);
            }
            if (DashboardDataProcessor.DataEngine.PublishSettings.CredentialRetrievalType == CredentialRetrievalType.WindowsAuthentication)
            {
                DashboardDataProcessor.DataEngine.PublishSettings.ImpersonateUserName = ImpersonationMapping.ContainsKey(DashboardDataProcessor.DataEngine.DataSourceName) ? ImpersonationMapping[DashboardDataProcessor.DataEngine.DataSourceName] : null;
            }


            bool isDate = (viewReport.ColumnElements[0].DataType.Equals("DateTime") || viewReport.ColumnElements[0].DataType == "date") && viewReport.ColumnElements[0].DateTimeFormat == DateTimeFormat.YYYYMMDD;


            bool applyFilter = true; // To apply default filter value to table
            // Here FilteredTable decides whether any bounds are read and supplies the ADOMD
            // bounds, while relational bounds come from MinmaxTable below.
            DataTable FilteredTable = DashboardDataProcessor.ApplyFilter(DashboardDataProcessor.DataEngine, filterPanelItem.ReportName, false, applyFilter, false, null, false).Table;
            List<FilterColumn> filterColumns = DashboardDataProcessor.GetFilterColumnsRevamp(DashboardDataProcessor.DataEngine, filterPanelItem.ReportName, false, false);
            string column = viewReport.ColumnElements.Count > 0 ? viewReport.ColumnElements[0].UniqueColumnName : string.Empty;
            bool isSSAS = DashboardDataProcessor.DataEngine.ConnectionType == ConnectionProviderType.ADOMD;

            SchemaInfo cloneColumnInfo = viewReport.ColumnElements[0].Clone() as SchemaInfo;
            cloneColumnInfo.CustomColumnType = FieldType.Measure;
            DataTable MinmaxTable = new DataTable();

            // Row 0 of this table is read as minimum in cell 0 and maximum in cell 1 for
            // relational sources.
            MinmaxTable = DashboardDataProcessor.DataEngine.GetMaxMinValues(cloneColumnInfo, filterColumns, true, viewReport);
            MinmaxTable.Locale = CultureInfo.InvariantCulture;

            // For ADOMD only quarter-grouped date columns count as dates, as in GetData.
            if(isSSAS)
            {
                isDate = (viewReport.ColumnElements[0].DataType.Equals("DateTime") || viewReport.ColumnElements[0].DataType == "date") && viewReport.ColumnElements[0].DateTimeFormat == DateTimeFormat.YYYYQQ;
            }
            if (FilteredTable.Rows.Count > 0)
            {
                if (!isDate && viewReport.ColumnElements[0].DateTimeFormat != DateTimeFormat.YYYY)
                {
                    if (isSSAS == false)
                    {
                        // Same rounding as GetData: 12.7 gives "13", and an empty cell gives an
                        // empty bound.
                        minValue = !string.IsNullOrEmpty(MinmaxTable.Rows[0].ItemArray[0].ToString()) ? Convert.ToString(Convert.ToInt64(MinmaxTable.Rows[0].ItemArray[0], CultureInfo.InvariantCulture), CultureInfo.InvariantCulture) : string.Empty;
                        maxValue = !string.IsNullOrEmpty(MinmaxTable.Rows[0].ItemArray[1].ToString()) ? Convert.ToString(Convert.ToInt64(MinmaxTable.Rows[0].ItemArray[1], CultureInfo.InvariantCulture), CultureInfo.InvariantCulture) : string.Empty;
                    }
                    else
                    {
                        // ADOMD bounds come from scanning every filtered row; equal values turn
                        // the minimum into "0".
                        long minNumericValue = FilteredTable.AsEnumerable().Min(r => Convert.ToInt64(r.Field<object>(FilteredTable.Columns[0].ColumnName), CultureInfo.InvariantCulture));
                        long maxNumericValue = FilteredTable.AsEnumerable().Max(r => Convert.ToInt64(r.Field<object>(FilteredTable.Columns[0].ColumnName), CultureInfo.InvariantCulture));
                        minValue = minNumericValue == maxNumericValue ? Convert.ToString(0, CultureInfo.InvariantCulture) : Convert.ToString(minNumericValue, CultureInfo.InvariantCulture);
                        maxValue = Convert.ToString(maxNumericValue, CultureInfo.InvariantCulture);
                    }
                }
                else if (viewReport.ColumnElements[0].DateTimeFormat == DateTimeFormat.YYYY)
                {
                    // Year bounds are read only for relational sources; ADOMD leaves both empty.
                    if (isSSAS == false)
                    {
                        minValue = !string.IsNullOrEmpty(MinmaxTable.Rows[0].ItemArray[0].ToString()) ? Convert.ToString(Convert.ToDateTime(MinmaxTable.Rows[0].ItemArray[0], CultureInfo.InvariantCulture).Year, CultureInfo.InvariantCulture) : string.Empty;
                        maxValue = !string.IsNullOrEmpty(MinmaxTable.Rows[0].ItemArray[1].ToString()) ? Convert.ToString(Convert.ToDateTime(MinmaxTable.Rows[0].ItemArray[1], CultureInfo.InvariantCulture).Year, CultureInfo.InvariantCulture) : string.Empty;
                    }
                }
                else
                {
                    if (isSSAS == false)
                    {
                        // Relational dates here use ToShortDateString in the current culture, not
                        // ServerDateFormat as GetData does. An empty cell gives an empty string.
                        minValue = !string.IsNullOrEmpty(MinmaxTable.Rows[0].ItemArray[0].ToString()) ? Convert.ToDateTime(MinmaxTable.Rows[0].ItemArray[0], CultureInfo.InvariantCulture).ToShortDateString() : string.Empty;
                        maxValue = !string.IsNullOrEmpty(MinmaxTable.Rows[0].ItemArray[1].ToString()) ? Convert.ToDateTime(MinmaxTable.Rows[0].ItemArray[1], CultureInfo.InvariantCulture).ToShortDateString() : string.Empty;
                    }
                    else
                    {
                        // ADOMD date bounds are the earliest and latest values over all filtered
                        // rows, printed as current-culture short dates.
                        DateTime minNumericValue = FilteredTable.AsEnumerable().Min(r => Convert.ToDateTime(r.Field<object>(FilteredTable.Columns[0].ColumnName), CultureInfo.InvariantCulture));
                        DateTime maxNumericValue = FilteredTable.AsEnumerable().Max(r => Convert.ToDateTime(r.Field<object>(FilteredTable.Columns[0].ColumnName), CultureInfo.InvariantCulture));
                        minValue = minNumericValue.ToShortDateString();
                        maxValue = maxNumericValue.ToShortDateString();
                    }
                }
            }
            // Equal non-date bounds such as "7" and "7" become "0" and "7"; date bounds and empty
            // bounds keep their values.
            if (minValue == maxValue)
            {
                minValue = !string.IsNullOrEmpty(minValue) ? (!isSSAS ? (isDate ? minValue : Convert.ToString(mNum, CultureInfo.InvariantCulture)) : (isDate ? minValue : Convert.ToString(mNum, CultureInfo.InvariantCulture))) : string.Empty;
                // Only the minimum is reset; the maximum keeps the value read above.
            }
            widgetDictionary.Add("Data", DashboardDataProcessor.Serializer.Serialize(new { MinValue = minValue, MaxValue = maxValue }));

            // Layout sends the panel position and span, name, master-filter flag, Id as text,
            // report name and display name, with Row being the panel index set at the start.
            widgetDictionary.Add("Layout", DashboardDataProcessor.Serializer.Serialize(
                                                                    new LayoutInformation(  FilterPanelSlider.Row,
                                                                                            FilterPanelSlider.Column,
                                                                                            FilterPanelSlider.ColumnSpan,
                                                                                            FilterPanelSlider.RowSpan,
                                                                                            FilterPanelSlider.Name,
                                                                                            FilterPanelSlider.IsMasterFilter,
                                                                                            FilterPanelSlider.Id.ToString(),
                                                                                            FilterPanelSlider.ReportName,FilterPanelSlider.DisplayName)));
            // First load sends only slider type, orientation and Id, serialized by the processor's
            // serializer rather than JsonConvert.
            if (IsLoad)
            {
                widgetDictionary.Add("ConfigInfo", DashboardDataProcessor.Serializer.Serialize(new { SliderType = filterPanelItem.Properties.RangeType.ToUpperInvariant(), Orientation = !string.IsNullOrEmpty(filterPanelItem.Properties.Orientation) ? filterPanelItem.Properties.Orientation.ToUpperInvariant() : "horizontal", Id = filterPanelItem.ReportName }));
            }
            else
            {
                // The full panel configuration adds link data from GetControlLinkData and the
                // IsLinked flag, sends no page number, and its number formatting omits the
                // separators sent by GetData.
                widgetDictionary.Add("ConfigInfo", DashboardDataProcessor.Serializer.Serialize(new
                {
                    DateTimeColumns = viewReport.ColumnElements[0].DataType == "DateTime" || viewReport.ColumnElements[0].DataType == "date" ? viewReport.ColumnElements[0].UniqueColumnName.ToUpperInvariant().Replace(" ", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty) : null,
                    SliderType = filterPanelItem.Properties.RangeType.ToUpperInvariant(),
                    Orientation = !string.IsNullOrEmpty(filterPanelItem.Properties.Orientation) ? filterPanelItem.Properties.Orientation.ToUpperInvariant() : "horizontal",
                    Row = filterPanelItem.Row,
                    Column = filterPanelItem.Column,
                    Id = filterPanelItem.ReportName,
                    ColumnName = (column.ToUpperInvariant().Trim()).Replace(" ", string.Empty),
                    IsLinked = filterPanelItem.IsLinked,
                    IsMasterFilter = filterPanelItem.IsMasterFilter,
                    DashboardLinkModel = DashboardDataProcessor.GetControlLinkData(filterPanelItem.IsLinked, filterPanelItem.DashboardLinks, viewReport.ColumnElements),
                    FormattedColumn = viewReport.ColumnElements[0].ColumnType == FieldType.Measure ?

                                        new
                                        {
                                            FormatType = Convert.ToString(viewReport.ColumnElements[0].FormatProperties.FormatType,CultureInfo.InvariantCulture),
                                            Unit = viewReport.ColumnElements[0].FormatProperties.Unit,
                                            StringFormat = DashboardDataProcessor.GetStringFormat(viewReport.ColumnElements[0].Format, viewReport.ColumnElements[0].FormatProperties),
                                            CustomCultureInfo = Convert.ToString(DashboardDataProcessor.GetCustomCulture(viewReport.ColumnElements[0].Format, viewReport.ColumnElements[0].FormatProperties),CultureInfo.InvariantCulture),
                                            Negative = Convert.ToString(viewReport.ColumnElements[0].FormatProperties.NegativeValueFormat,CultureInfo.InvariantCulture),
                                            Prefix = viewReport.ColumnElements[0].FormatProperties.Prefix,
                                            Suffix = viewReport.ColumnElements[0].FormatProperties.Suffix
                                        } : null,
                    IsDate = isDate,
                    Dateformat = !string.IsNullOrEmpty(DashboardDataProcessor.ServerDateFormat) ? DashboardDataProcessor.ServerDateFormat : CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern
                }));
            }
            // As in GetData, the bounds go out again with the panel item's saved selection.
            widgetDictionary.Add("DynamicData", DashboardDataProcessor.Serializer.Serialize(new { MinValue = minValue, MaxValue = maxValue, SelectedFilterValues = filterPanelItem.SelectedFilterValues }));
            return widgetDictionary;
        }
        /// <summary>
        /// Moves legacy SelectedRanges into SelectedFilterValues, but only when the item has no
        /// selected filter values yet, so existing selections are never overwritten.
        /// </summary>
        public void UpdateOldReports(Syncfusion.Dashboard.Base.Report.RelationalReport report, object dashboardItem)
        {
            RangeSliderItem widgetItem = dashboardItem as RangeSliderItem;
            if (widgetItem.SelectedFilterValues == null || widgetItem.SelectedFilterValues.Count == 0)
            {
                if (null != widgetItem.Properties.SelectedRanges && widgetItem.Properties.SelectedRanges.Count != 0)
                {

                    // Creates the list when null; Clear then empties it before the converted
                    // ranges from VersionCompatibility are added.
                    widgetItem.SelectedFilterValues = widgetItem.SelectedFilterValues ?? new List<SelectedFilterValue>();
                    widgetItem.SelectedFilterValues.Clear();
                    widgetItem.SelectedFilterValues.AddRange(VersionCompatibility.UpdateSelectedFilterValues(widgetItem, report));

                    // When the report's first column is grouped by day, only the first converted
                    // value is flagged as a standard date time.
                    if (widgetItem.SelectedFilterValues.Count > 0)
                    {
                        if (report.ColumnElements[0].DateTimeFormat == DateTimeFormat.YYYYMMDD)
                            widgetItem.SelectedFilterValues[0].IsStdDateTime = true;
                    }
                }
            }
        }

    }
}
