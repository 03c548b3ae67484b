/*
 * Builds the JSON payloads a date picker needs, both as a dashboard widget (GetData) and as a
 * filter panel item (GetFilterPanelData). Both paths follow the same order. First,
 * GetDatePickerDataOnDemand resolves the report, decides whether the first column holds relative
 * dates and optionally fetches the column's values. Next, the impersonation user is set, the
 * display date format is chosen, and GetRelativeRanges turns each relative date item into a start
 * and end pair. Finally, configuration and available values are serialized. The private IsRelative
 * flag carries state between these steps, so they must run in that order on the same instance.
 */
#region Namespace

using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Syncfusion.DashboardService.Model;
using Syncfusion.Dashboard.Base.Data;
using DateTimeFormat = Syncfusion.Dashboard.Base.Data.DateTimeFormat;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.Widgets.ComboBox;
using Syncfusion.Dashboard.Base.Serialization.Widgets.ListBox;
using Syncfusion.Dashboard.Base.Serialization.Widgets.RangeControl;
using Syncfusion.Dashboard.Base.Serialization.Widgets.DatePicker;
using System.Runtime.Serialization;
using System.ComponentModel;
using Syncfusion.DashboardService.ResourceHandler;
using Syncfusion.DashboardService.Properties;

#endregion Namespace

namespace Syncfusion.DashboardService.DashboardWidgets
{
    public class DatePickerWidget : IFactory
    {
        /// <summary>
        /// Initialized to an empty map but replaced in the constructor by the service's own
        /// dictionary, so lookups here see whatever the service holds. Keys are data source names
        /// and values are impersonation user names.
        /// </summary>
        internal Dictionary<string, string> ImpersonationMapping = new Dictionary<string, string>();
        public DatePickerWidget(DashboardService dashboardService)
        {
            // Virtual scrolling is switched on for every instance before any caller can set
            // properties.
            VirtualScrollingSettings = new ControlVirtualScrollingSettings();
            VirtualScrollingSettings.IsVirtualScrolling = true;
            ResourceWrapper = dashboardService._resourceWrapper;
            ImpersonationMapping = dashboardService.ImpersonationMapping;

        }

        #region PropertyDeclaration

        public DashboardItem DashboardItem { get; set; }
        private DashboardResourceWrapper ResourceWrapper { get; set; }
        public FilterPanelComboBox FilterPanelComboBox { get; set; }
        public FilterPanelCheckBox FilterPanelCheckBox { get; set; }
        public FilterPanelSlider FilterPanelSlider { get; set; }
        public FilterPanelListbox FilterPanelListBox { get; set; }
        public FilterPanelDatePicker FilterPanelDatePicker { get; set; }
        public ControlVirtualScrollingSettings VirtualScrollingSettings { get; set; }
        public ControlDrilldownSettings ControlDrilldownSettings { get; set; }
        public DashboardDataProcessor DashboardDataProcessor { get; set; }
        /// <summary>
        /// When true, both payload methods send only the widget id as configuration, plus the
        /// available values, and leave out layout details and selected values.
        /// </summary>
        public bool IsLoad { get; set; }
        public AllowFilterSettings AllowFilterSettings { get; set; }
        /// <summary>
        /// Reset to false and recomputed by GetDatePickerDataOnDemand, set true again by
        /// GetRelativeRanges under the same condition, then passed to DatePickerGlobalFilter.
        /// </summary>
        private bool IsRelative { get; set; }
        #endregion PropertyDeclaration

        /// <summary>
        /// used to serialized hte json object for datepicker widget.
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, object> GetData()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            DatePickerItem datePickerItem = this.DashboardItem as DatePickerItem;
            RelationalReport currentReport;
            DataTable dataTable;
            // Must run first, because it assigns currentReport and dataTable and resets
            // IsRelative. It may replace dict with a not-configured result.
            dict = this.GetDatePickerDataOnDemand(DashboardItem, ref dict, out currentReport, out dataTable);
            // A not-configured widget gets no config or values; it returns early, before
            // GetRelativeRanges, which indexes ColumnElements[0].
            if (dict.ContainsKey("NotConfigured"))
                return dict;
            // With the Other retrieval type, the user name comes from the mapping for the current
            // data source name. An unmapped source clears it to null, so a value from an earlier
            // data source does not carry over.
            if (this.DashboardDataProcessor.DataEngine.PublishSettings.CredentialRetrievalType == Dashboard.Base.Data.CredentialRetrievalType.Other)
            {
                this.DashboardDataProcessor.DataEngine.PublishSettings.ImpersonateUserName = ImpersonationMapping.ContainsKey(this.DashboardDataProcessor.DataEngine.DataSourceName) ? ImpersonationMapping[this.DashboardDataProcessor.DataEngine.DataSourceName] : null;
            }

            // A server-supplied format wins; otherwise the current culture's short date pattern is
            // used, for example "M/d/yyyy" under en-US. Every date sent to the client below is
            // rendered in this format.
            string systemFormat = !string.IsNullOrEmpty(this.DashboardDataProcessor.ServerDateFormat) ? this.DashboardDataProcessor.ServerDateFormat : CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
            var relativeDateRanges = GetRelativeRanges(currentReport, systemFormat);

            DatePickerPropSettings datePickerPropSettings = new DatePickerPropSettings();

            if (!IsLoad)
            {
                datePickerPropSettings.Id = datePickerItem.ReportName;
                datePickerPropSettings.Row = datePickerItem.Row;
                datePickerPropSettings.Page = Syncfusion.DashboardService.DashboardDataProcessor.GetPageNumber(datePickerItem.Row);
                datePickerPropSettings.Column = datePickerItem.Column;
                datePickerPropSettings.IsRangeDate = datePickerItem.ShowRangeView;
                // The first column's unique name is trimmed, upper-cased and stripped of spaces,
                // so "Order Date" becomes "ORDERDATE". With no columns the name is empty.
                datePickerPropSettings.ColumnName = currentReport.ColumnElements.Count != 0 ? Regex.Replace(currentReport.ColumnElements.First().UniqueColumnName.Trim().ToUpperInvariant().Replace(" ", string.Empty), @"^a-zA-Z0-9_#+", string.Empty) : string.Empty;
                datePickerPropSettings.IsMasterFilter = datePickerItem.IsMasterFilter;
                datePickerPropSettings.Highlight = datePickerItem.HighlightAvailableDates;
                datePickerPropSettings.LimitDate = datePickerItem.LimitDates;
                datePickerPropSettings.ShowCustom = datePickerItem.ShowCustomDatePicker;
                datePickerPropSettings.DateFormat = systemFormat;
                // Ranges is serialized to its own JSON string, so ConfigInfo carries it as a
                // nested string, not as an object.
                datePickerPropSettings.Ranges = JsonConvert.SerializeObject(relativeDateRanges);
                // Null properties are dropped, which keeps the payload small, especially in the
                // IsLoad branch, where only Id is set.
                dict.Add("ConfigInfo", JsonConvert.SerializeObject(datePickerPropSettings, Formatting.None,
                    new JsonSerializerSettings
                    {
                        NullValueHandling = NullValueHandling.Ignore
                    }));
                // Available values come from DatePickerGlobalFilter using the table fetched on
                // demand. That table is null unless highlighting is on or the connection is OLAP,
                // and IsRelative decides how dates are read.
                dict.Add("DynamicData", DashboardDataProcessor.Serializer.Serialize(new
                {
                    SelectedValues = datePickerItem.SelectedFilterValues,
                    AvailableValues = DashboardDataProcessor.DatePickerGlobalFilter(
                        dataTable,
                        currentReport.ColumnElements,
                        IsRelative,
                        this.DashboardDataProcessor.DataEngine,
                        datePickerItem.HighlightAvailableDates, this.DashboardDataProcessor.GetFilterColumnsRevamp(this.DashboardDataProcessor.DataEngine,
         datePickerItem.ReportName, false, false), datePickerItem.ReportName)

                })
                    );
            }
            else
            {
                // On load only the id is needed to match the payload to the existing widget on the
                // client.
                datePickerPropSettings.Id = datePickerItem.ReportName;
                dict.Add("ConfigInfo", JsonConvert.SerializeObject(datePickerPropSettings, Formatting.None,
                    new JsonSerializerSettings
                    {
                        NullValueHandling = NullValueHandling.Ignore
                    }));
                dict.Add("DynamicData", DashboardDataProcessor.Serializer.Serialize(new
                {
                    AvailableValues = DashboardDataProcessor.DatePickerGlobalFilter(
                         dataTable,
                         currentReport.ColumnElements,
                        IsRelative,
                         this.DashboardDataProcessor.DataEngine,
                         datePickerItem.HighlightAvailableDates, this.DashboardDataProcessor.GetFilterColumnsRevamp(this.DashboardDataProcessor.DataEngine,
         datePickerItem.ReportName, false, false), datePickerItem.ReportName)
                })
                    );
            }

            // The dictionary holds the "Data" entry added during on-demand fetching, plus
            // ConfigInfo and DynamicData.
            return dict;
        }

        /// <summary>
        ///   Used for filter panel json
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, object> GetFilterPanelData()
        {
            var dictionary = new Dictionary<string, object>();
            // Unlike GetData, this path reads the filter panel item set on the
            // FilterPanelDatePicker property rather than DashboardItem.
            FilterPanelDatePicker datePickerItem = this.FilterPanelDatePicker;
            // The row is recomputed from the item's position in the filter panel before it is used
            // in Layout and ConfigInfo, so stored row values are overwritten.
            datePickerItem.Row = this.DashboardDataProcessor.GetFilterPanelItemIndex(datePickerItem.ReportName);

            RelationalReport currentReport;
            DataTable dataTable;

            dictionary = this.GetDatePickerDataOnDemand(datePickerItem, ref dictionary, out currentReport, out dataTable);
            if (dictionary.ContainsKey("NotConfigured"))
                return dictionary;
            // Same impersonation rule as in GetData: mapped user name for the data source, or null
            // when it is unmapped.
            if (this.DashboardDataProcessor.DataEngine.PublishSettings.CredentialRetrievalType == Dashboard.Base.Data.CredentialRetrievalType.Other)
                this.DashboardDataProcessor.DataEngine.PublishSettings.ImpersonateUserName = ImpersonationMapping.ContainsKey(this.DashboardDataProcessor.DataEngine.DataSourceName) ? ImpersonationMapping[this.DashboardDataProcessor.DataEngine.DataSourceName] : null;

            string systemFormat = !string.IsNullOrEmpty(this.DashboardDataProcessor.ServerDateFormat) ? this.DashboardDataProcessor.ServerDateFormat : CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
            var relativeDateRanges = GetRelativeRanges(currentReport, systemFormat);
            // Layout is added in both the load and non-load cases, unlike ConfigInfo, whose
            // content depends on IsLoad.
            dictionary.Add("Layout", this.DashboardDataProcessor.Serializer.Serialize(new LayoutInformation(datePickerItem.Row, datePickerItem.Column, datePickerItem.ColumnSpan, datePickerItem.RowSpan, datePickerItem.Name, datePickerItem.IsMasterFilter, datePickerItem.Id.ToString(), datePickerItem.ReportName, datePickerItem.DisplayName)));
            if (!IsLoad)
            {
                // Filter panel configuration also carries link state. GetControlLinkData receives
                // the item's links and the report columns.
                dictionary.Add("ConfigInfo", this.DashboardDataProcessor.Serializer.Serialize(new
                {
                    Row = datePickerItem.Row,
                    Column = datePickerItem.Column,
                    id = datePickerItem.ReportName,
                    range = datePickerItem.ShowRangeView,
                    ColumnName = currentReport.ColumnElements.Count != 0 ? Regex.Replace(currentReport.ColumnElements.First().UniqueColumnName.Trim().ToUpperInvariant().Replace(" ", string.Empty), @"^a-zA-Z0-9_#+", string.Empty) : string.Empty,
                    IsLinked = datePickerItem.IsLinked,
                    IsMasterFilter = datePickerItem.IsMasterFilter,
                    Ranges = JsonConvert.SerializeObject(relativeDateRanges),
                    LinkDetails = Syncfusion.DashboardService.DashboardDataProcessor.GetControlLinkData(datePickerItem.IsLinked, datePickerItem.DashboardLinks, currentReport.ColumnElements),
                    Highlight = datePickerItem.HighlightAvailableDates,
                    LimitDate = datePickerItem.LimitDates,
                    ShowCustom = datePickerItem.ShowCustomDatePicker,
                    DateFormat = systemFormat
                })

                     );
                dictionary.Add("DynamicData", DashboardDataProcessor.Serializer.Serialize(new
                {
                    SelectedValues = datePickerItem.SelectedFilterValues,
                    AvailableValues = DashboardDataProcessor.DatePickerGlobalFilter(dataTable,
                        currentReport.ColumnElements,
                        IsRelative,
                        this.DashboardDataProcessor.DataEngine,
                        datePickerItem.HighlightAvailableDates, this.DashboardDataProcessor.GetFilterColumnsRevamp(this.DashboardDataProcessor.DataEngine,
         datePickerItem.ReportName, false, false), datePickerItem.ReportName)
                })
                     );
            }
            else
            {
                // On load the configuration shrinks to the id alone.
                dictionary.Add("ConfigInfo", this.DashboardDataProcessor.Serializer.Serialize(new
                {
                    id = datePickerItem.ReportName
                })
                     );
                dictionary.Add("DynamicData", DashboardDataProcessor.Serializer.Serialize(new
                {
                    AvailableValues = DashboardDataProcessor.DatePickerGlobalFilter(dataTable,
                        currentReport.ColumnElements,
                        IsRelative,
                         this.DashboardDataProcessor.DataEngine,
                        datePickerItem.HighlightAvailableDates, this.DashboardDataProcessor.GetFilterColumnsRevamp(this.DashboardDataProcessor.DataEngine,
         datePickerItem.ReportName, false, false), datePickerItem.ReportName)
                })
                     );
            }
            return dictionary;

        }

        /// <summary>
        /// Upgrades saved date picker items: if no selected filter values exist but legacy
        /// DateValues do, the selection is rebuilt from them for the given report. Items that are
        /// not DatePickerItem, or that already have selections, are left untouched.
        /// </summary>
        public void UpdateOldReports(RelationalReport report, object dashboardItem)
        {
            var datePickerItem = dashboardItem as DatePickerItem;
            if (datePickerItem != null)
            {
                if (datePickerItem.SelectedFilterValues == null || datePickerItem.SelectedFilterValues.Count == 0)
                {
                    if (datePickerItem.DateValues != null)
                    {
                        // The list is created only when it is null, then cleared, so the rebuilt
                        // values fully replace any empty list that was there.
                        datePickerItem.SelectedFilterValues = datePickerItem.SelectedFilterValues ?? new List<SelectedFilterValue>();
                        datePickerItem.SelectedFilterValues.Clear();
                        datePickerItem.SelectedFilterValues.AddRange(VersionCompatibility.UpdateSelectedFilterValues(datePickerItem, report));
                    }
                }
            }
        }

        /// <summary>
        /// used to return the Date Picker values for SSAS
        /// </summary>
        /// <param name="table">datatable which has values</param>
        /// <returns>return the list of date values</returns>
        private List<string> SerializeDatePickerDataSSAS(DataTable table)
        {
            // Same format choice as the payload methods, so OLAP dates match the ranges and
            // configuration sent to the client.
            string sysFormat = !string.IsNullOrEmpty(this.DashboardDataProcessor.ServerDateFormat) ? this.DashboardDataProcessor.ServerDateFormat : CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
            string columnName = table.Columns[0].ColumnName;
            // Rows whose first-column cell is DBNull or an empty string are skipped. The remaining
            // cells are cast directly to DateTime, so this path expects a DateTime column.
            return table.AsEnumerable().Where(j => j[columnName] != DBNull.Value && !string.IsNullOrEmpty(Convert.ToString(j[columnName], CultureInfo.InvariantCulture)))
                .Select(i => ((DateTime)i[columnName]).ToString(sysFormat, CultureInfo.InvariantCulture)).ToList();
        }

        /// <summary>
        /// used to return the Date Picker values.
        /// </summary>
        /// <param name="table">datatable which has values</param>
        /// <returns>return the list of date values</returns>
        private List<string> SerializeDatePickerData(DataTable table, bool isRelative)
        {
            // Records whether the first column is typed as DateTime, which lets relative-date
            // values skip string parsing.
            bool isDateTime;
            string sysFormat = !string.IsNullOrEmpty(this.DashboardDataProcessor.ServerDateFormat) ? this.DashboardDataProcessor.ServerDateFormat : CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
            string columnName = string.Empty;
            // A table without columns leaves the column name empty and the DateTime flag false.
            if (table.Columns.Count == 0)
            {
                isDateTime = false;
                columnName = string.Empty;
            }
            else
            {
                isDateTime = table.Columns[0].DataType == typeof(DateTime);
                columnName = table.Columns[0].ColumnName;
            }
            // Null and empty cells are dropped. Non-relative values must be strings in
            // day/month/year order ("dd/MM/yyyy"), which are reparsed into sysFormat; under
            // "M/d/yyyy" that swaps day and month. Relative values are cast when the column is
            // DateTime, otherwise parsed with the invariant culture.
            return table.AsEnumerable().Where(j => j[columnName] != DBNull.Value && !string.IsNullOrEmpty(Convert.ToString(j[columnName], CultureInfo.InvariantCulture)))
                .Select(i => isRelative == false ? (DateTime.ParseExact(Convert.ToString(i[columnName], CultureInfo.InvariantCulture), "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None)).ToString(sysFormat, CultureInfo.InvariantCulture) :
                    (isDateTime ? (DateTime)i[columnName] : DateTime.Parse(Convert.ToString(i[columnName], CultureInfo.InvariantCulture), CultureInfo.InvariantCulture)).ToString(sysFormat, CultureInfo.InvariantCulture)).ToList();


        }

        /// <summary>
        /// Resolves the report by name, rejects unconfigured widgets and sets IsRelative. When
        /// needed, it also runs the report's filter query and stores the serialized date list under
        /// "Data". The fetched table and report are returned through out parameters for the
        /// caller's later serialization.
        /// </summary>
        private Dictionary<string, object> GetDatePickerDataOnDemand(DashboardItem controlObj, ref Dictionary<string, object> dict, out RelationalReport currentReport, out DataTable resultTable)
        {
            currentReport = new RelationalReport();
            IsRelative = false;
            // Highlighting is read from whichever item type was passed: a dashboard date picker or
            // a filter panel date picker.
            bool highlight = (controlObj as DatePickerItem) != null ? (controlObj as DatePickerItem).HighlightAvailableDates : (controlObj as FilterPanelDatePicker).HighlightAvailableDates;
            resultTable = null;
            currentReport = this.DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(controlObj.ReportName);

            // With no data source name or no data engine, the result of SetWidgetNotConfigured
            // replaces dict.
            if (string.IsNullOrEmpty(controlObj.DataSource) || this.DashboardDataProcessor.DataEngine == null)
            {
                return this.DashboardDataProcessor.SetWidgetNotConfigured(controlObj);
            }
            // A report without columns is an error when the data source is shared, and only a
            // not-configured widget otherwise.
            if (currentReport.ColumnElements.Count == 0)
            {
                if (this.DashboardDataProcessor.HasSharedDataSource)
                {
                    throw new ServerException(Resources.ServerError);
                }
                return this.DashboardDataProcessor.SetWidgetNotConfigured(controlObj);
            }
            bool initialLoad = true;
            // Relative mode requires the first column's format to be RelativeDate and at least one
            // relative date item.
            IsRelative = currentReport.ColumnElements[0].DateTimeFormat == DateTimeFormat.RelativeDate && currentReport.ColumnElements[0].RelativeDateItems != null && currentReport.ColumnElements[0].RelativeDateItems.Count != 0;

            // The query runs only when highlighting is on or the connection is OLAP. Otherwise
            // resultTable stays null and no data is fetched.
            resultTable = highlight || this.DashboardDataProcessor.DataEngine.ConnectionType == ConnectionProviderType.OLAP ? this.DashboardDataProcessor.ApplyFilter(this.DashboardDataProcessor.DataEngine, controlObj.ReportName, false, initialLoad, false, null, false).Table : null;

            if (this.DashboardDataProcessor.DataEngine.ConnectionType == ConnectionProviderType.OLAP)
            {
                // OLAP always serializes the fetched dates, whatever the highlight setting, using
                // the direct DateTime cast.
                dict.Add("Data", DashboardDataProcessor.Serializer.Serialize(SerializeDatePickerDataSSAS(resultTable)));
            }
            else
            {
                // For other connections "Data" is null when highlighting is off, since no table
                // was fetched.
                dict.Add("Data", highlight ? this.DashboardDataProcessor.Serializer.Serialize(SerializeDatePickerData(resultTable, IsRelative)) : null);
            }
            return dict;
        }

        /// <summary>
        /// Maps each relative date item's display text to a two-element list, start then end, both
        /// in sysFormat. The result is empty unless the first column is a relative date column with
        /// at least one item.
        /// </summary>
        private RelativeDateRange<string, List<string>> GetRelativeRanges(RelationalReport currentReport, string sysFormat)
        {
            List<RelativeDateInfo> relativeDateFilter = currentReport.ColumnElements[0].RelativeDateItems;
            var relativeDateRanges = new RelativeDateRange<string, List<string>>();
            if (currentReport.ColumnElements[0].DateTimeFormat == DateTimeFormat.RelativeDate && relativeDateFilter != null && relativeDateFilter.Count != 0)
            {
                this.IsRelative = true;
                RelativeDateFiltration relativeDateFiltration = new RelativeDateFiltration();
                foreach (var item in relativeDateFilter)
                {
                    DateRange result = new DateRange();
                    if (item.IsCustomRange)
                    {
                        // Custom ranges hold explicit bounds, converted with the invariant
                        // culture. Non-OLAP output keeps milliseconds; OLAP output stops at
                        // seconds.
                        DateTime startDate = Convert.ToDateTime(item.Filter.StartDate, CultureInfo.InvariantCulture);
                        DateTime endDate = Convert.ToDateTime(item.Filter.EndDate, CultureInfo.InvariantCulture);
                        result = new DateRange { Start = this.DashboardDataProcessor.DataEngine.ConnectionType != ConnectionProviderType.OLAP ? startDate.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) : startDate.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), End = this.DashboardDataProcessor.DataEngine.ConnectionType != ConnectionProviderType.OLAP ? endDate.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) : endDate.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) };
                    }
                    else
                    {
                        // Built-in relative filters have their bounds computed for the current
                        // connection type.
                        result = relativeDateFiltration.GetRelativeFilterRange(item.Filter, this.DashboardDataProcessor.DataEngine.ConnectionType);
                    }

                    if (result != null)
                    {
                        // OLAP bounds are reformatted to include milliseconds, so every branch
                        // ends in "yyyy-MM-dd HH:mm:ss.fff", the exact pattern ParseExact expects
                        // below.
                        if (this.DashboardDataProcessor.DataEngine.ConnectionType == ConnectionProviderType.OLAP)
                        {
                            DateTime start = Convert.ToDateTime(result.Start, CultureInfo.InvariantCulture);
                            result.Start = start.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);

                            DateTime end = Convert.ToDateTime(result.End, CultureInfo.InvariantCulture);
                            result.End = end.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                        }

                        // When display texts repeat, the first item's range is kept and later ones
                        // are ignored, because Add throws on a duplicate key.
                        if (!relativeDateRanges.ContainsKey(item.DisplayText))
                        {
                            // For example, a start of "2020-01-05 00:00:00.000" with sysFormat
                            // "M/d/yyyy" becomes "1/5/2020".
                            relativeDateRanges.Add(item.DisplayText, new List<string>() { DateTime.ParseExact(result.Start, "yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture, DateTimeStyles.None).ToString(sysFormat, CultureInfo.InvariantCulture), DateTime.ParseExact(result.End, "yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture, DateTimeStyles.None).ToString(sysFormat, CultureInfo.InvariantCulture) });
                        }
                    }
                }
            }
            return relativeDateRanges;
        }

        /// <summary>
        /// A thin dictionary wrapper. Through ISerializable, each entry is written as a named value
        /// whose name is the key's ToString().
        /// </summary>
        [Serializable]
        [TypeConverter(typeof(KeyValuePairConverter))]
        public class RelativeDateRange<TKey, TValue> : ISerializable
        {
            private Dictionary<TKey, TValue> dictionary = new Dictionary<TKey, TValue>();
            public RelativeDateRange()
            {
            }
            protected RelativeDateRange(SerializationInfo info, StreamingContext context)
            {
            }
            /// <summary>
            /// Reading a missing key throws KeyNotFoundException. Setting a key adds it or replaces
            /// its value.
            /// </summary>
            public TValue this[TKey index]
            {
                get { return dictionary[index]; }
                set { dictionary[index] = value; }
            }
            /// <summary>
            /// Entries are written in the wrapped dictionary's enumeration order, one serialization
            /// value per key.
            /// </summary>
            public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                foreach (var key in dictionary.Keys)
                {
                    info.AddValue(key.ToString(), dictionary[key]);
                }
            }
            /// <summary>
            /// Throws on a duplicate key, which is why callers check ContainsKey first.
            /// </summary>
            public void Add(TKey key, TValue value)
            {
                dictionary.Add(key, value);
            }
            public bool ContainsKey(TKey key)
            {
                return dictionary.ContainsKey(key);
            }
        }

    }
}
