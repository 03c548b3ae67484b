/*
 * Builds the filter columns that decide which rows a dashboard widget (identified by its report
 * name) shows. It starts from the engine's initial filters and the widget's own dimension column
 * filters. It then walks the corrected filter data, where each entry is one master widget's
 * current selection. A selection is forwarded only when the widget is one of that master's slaves
 * (or parameter columns are requested) and one of the master's schema columns matches the
 * selection's column name. Date selections are rewritten into the slave's date format, a relative
 * range or a start/end range; measure and dimension selections are copied across. DateCustomWidget
 * turns compact date keys into display text for date custom widgets.
 */
#define CODE_ANALYSIS

namespace Syncfusion.DashboardService
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Base.Filter;
    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.DashboardService.Model;

    /// <summary>
    /// Represents the class for processing the dashboard data
    /// </summary>
    public partial class DashboardDataProcessor : IDisposable
    {
        /// <summary>
        /// Gets filter columns.
        /// </summary>
        /// <param name="engine">Relational engine containing the filter column</param> 
        /// <param name="reportName">Name of the report</param>
        /// <param name="drilled">Indicates whether drill report is applied.</param>
        /// <param name="isParametersColumn">Filter parameter column.</param>
        /// <returns>List of columns</returns>
        [SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals", Justification = "Need to consider later")]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public List<FilterColumn> GetFilterColumnsRevamp(RelationalEngine engine, string reportName, bool drilled = false, bool isParametersColumn = false)
        {
            // The result keeps insertion order: engine filters, then the widget's own column
            // filters, then one entry per forwarded master selection, in the order of
            // CorrectedFilterData.
            List<FilterColumn> filterColumns = new List<FilterColumn>();

            // A widget's rows pass the data source's initial filters first, then its dimension columns' own filters (a field's
            // Filter box), as the designer's widgets do (RelationalEngine.WidgetFilters; a value's measure filter the engine adds itself).
            filterColumns.AddRange(engine.InitialFilterList);
            // A report that is not found gives null, and a null report or null GridSchemaInfo adds
            // no columns instead of failing.
            var widgetReport = this.XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(reportName);
            filterColumns.AddRange((widgetReport?.GridSchemaInfo ?? new List<SchemaInfo>()).Where(column => column?.FilterInfo != null && !column.IsMeasure).Select(column => column.FilterInfo));

            // Holds the columns of every table in the source as one flat list, so that a schema
            // column can later be matched by Key whatever table it belongs to.
            List<SchemaInfo> originalAllColumnsInaDataSoruce = new List<SchemaInfo>();

            if (engine != null && engine.OriginalSchemaInfoCollection != null)
            {
                // Each table contributes its SchemaInfoCollection; tables are appended in
                // collection order.
                engine.OriginalSchemaInfoCollection.ForEach(table => originalAllColumnsInaDataSoruce.AddRange(table.SchemaInfoCollection));
            }

            Dictionary<string, List<FilterShell>> filterShells;

            // Both dictionaries are keyed by master report name: masterSchema gives the schema
            // columns a master exposes to this widget, and filterShells gives the shells used to
            // rename that master's selected values before they are checked.
            Dictionary<string, List<SchemaInfo>> masterSchema = this.GetSlaveSchemasForMaster(reportName, engine.DataSourceName, out filterShells, isParametersColumn);

            // With no corrected filter data, only the engine and widget filters are returned.
            if (this.CorrectedFilterData.Count > 0)
            {
                int index = 0;

                // Each entry is handled on its own, and index is advanced at the end of every
                // pass, so an entry that fails any check is simply skipped.
                while (index < this.CorrectedFilterData.Count)
                {
                    // Only entries that name their master widget can be forwarded; the rest are
                    // ignored.
                    if (this.CorrectedFilterData[index].ReportName != null)
                    {
                        /////We need to Pass the column list which contains master filter value
                        MasterFilterValueWrapper[] renamedColumnListMaster = new MasterFilterValueWrapper[1];

                        // The three blocks below share one wrapper slot and each replaces it, so
                        // measure values win over date values, which win over dimension values. If
                        // none of them has values, the slot stays null.
                        if (this.CorrectedFilterData[index].DimensionFilterInfo != null && this.CorrectedFilterData[index].DimensionFilterInfo.Text.Count > 0)
                        {
                            // One item per selected text, each pairing the selection's unique
                            // column name with one value; three selected texts give a three-item
                            // wrapper.
                            renamedColumnListMaster[0] = new MasterFilterValueWrapper(new MasterFiltersValues[this.CorrectedFilterData[index].DimensionFilterInfo.Text.Count]);
                            for (int index5 = 0; index5 < this.CorrectedFilterData[index].DimensionFilterInfo.Text.Count; index5++)
                            {
                                renamedColumnListMaster[0].Items[index5] = new MasterFiltersValues();
                                renamedColumnListMaster[0].Items[index5].Column = this.CorrectedFilterData[index].UniqueColumnName;
                                renamedColumnListMaster[0].Items[index5].Value = this.CorrectedFilterData[index].DimensionFilterInfo.Text[index5];
                            }
                        }

                        if (this.CorrectedFilterData[index].DateFilterInfo != null && this.CorrectedFilterData[index].DateFilterInfo.DateFilterList.Count > 0)
                        {
                            // Date values are passed on as the strings held in DateFilterList,
                            // unchanged at this stage.
                            renamedColumnListMaster[0] = new MasterFilterValueWrapper(new MasterFiltersValues[this.CorrectedFilterData[index].DateFilterInfo.DateFilterList.Count]);
                            for (int index5 = 0; index5 < this.CorrectedFilterData[index].DateFilterInfo.DateFilterList.Count; index5++)
                            {
                                renamedColumnListMaster[0].Items[index5] = new MasterFiltersValues();
                                renamedColumnListMaster[0].Items[index5].Column = this.CorrectedFilterData[index].UniqueColumnName;
                                renamedColumnListMaster[0].Items[index5].Value = this.CorrectedFilterData[index].DateFilterInfo.DateFilterList[index5];
                            }
                        }

                        if (this.CorrectedFilterData[index].MeasureFilterInfo != null && this.CorrectedFilterData[index].MeasureFilterInfo.Values.Count > 0)
                        {
                            // Measure values are written with the invariant culture, so a value
                            // such as 1234.5 becomes "1234.5" on every server culture.
                            renamedColumnListMaster[0] = new MasterFilterValueWrapper(new MasterFiltersValues[this.CorrectedFilterData[index].MeasureFilterInfo.Values.Count]);
                            for (int index5 = 0; index5 < this.CorrectedFilterData[index].MeasureFilterInfo.Values.Count; index5++)
                            {
                                renamedColumnListMaster[0].Items[index5] = new MasterFiltersValues();
                                renamedColumnListMaster[0].Items[index5].Column = this.CorrectedFilterData[index].UniqueColumnName;
                                renamedColumnListMaster[0].Items[index5].Value = Convert.ToString(this.CorrectedFilterData[index].MeasureFilterInfo.Values[index5],CultureInfo.InvariantCulture);
                            }
                        }

                        /////We are getting list param contains all items
                        MasterFilterValueWrapper[] allFilteringColumns = UpdateColumneNamesForMaster(renamedColumnListMaster, filterShells.ContainsKey(this.CorrectedFilterData[index].ReportName) ? filterShells[this.CorrectedFilterData[index].ReportName] : new List<FilterShell>());

                        // Takes the slave list of the first relation whose master is this entry's
                        // report; it is null when the master has no relation.
                        var slaves = MasterSlaveRelationData.Where(item => item.Master == this.CorrectedFilterData[index].ReportName).Select(slave => slave.Slaves).FirstOrDefault();

                        // A selection is forwarded only if every wrapper returned after renaming
                        // still has items.
                        if (allFilteringColumns.All(x => x.HasItems()))
                        {
                            ///// apply master changes depended only to it's own slaves

                            if ((slaves != null && slaves.Contains(reportName)) || isParametersColumn)
                            {
                                // The master must appear in masterSchema and must not be this
                                // widget itself; a drilled request passes this check either way.
                                if ((masterSchema.Keys.FirstOrDefault(r => r.Equals(this.CorrectedFilterData[index].ReportName.ToString())) != null && !this.CorrectedFilterData[index].ReportName.Equals(reportName)) || drilled)
                                {
                                    // The master's schema columns go through
                                    // UpdateServerDateTimeFormat before they are matched and
                                    // copied below.
                                    this.UpdateServerDateTimeFormat(masterSchema[this.CorrectedFilterData[index].ReportName]);

                                    // Only the first column that matches is used: the break after
                                    // the Add ends this loop, so each master selection adds at
                                    // most one filter.
                                    foreach (var schemaInfo in masterSchema[this.CorrectedFilterData[index].ReportName])
                                    {
                                        // Names are compared after upper-casing and removing
                                        // spaces, parentheses and every character outside letters,
                                        // digits, underscore and #. For example "Order Date
                                        // (Year)" and "orderdate-year" both reduce to
                                        // "ORDERDATEYEAR" and match.
                                        if (Regex.Replace(schemaInfo.UniqueColumnName.ToUpperInvariant().Replace(" ", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty), "[^a-zA-Z0-9_#]+", string.Empty) == Regex.Replace(this.CorrectedFilterData[index].UniqueColumnName.ToUpperInvariant().Replace(" ", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty), "[^a-zA-Z0-9_#]+", string.Empty))
                                        {
                                            FilterColumn filter = new FilterColumn();

                                            // For non-CSV sources the column comes from the data
                                            // source's original columns, cloned; First needs a
                                            // column with the same Key to exist.
                                            if (engine.ConnectionType != ConnectionProviderType.Csv)
                                            {
                                                filter.ColumnInfo = originalAllColumnsInaDataSoruce.First(selectItem => selectItem.Key == schemaInfo.Key).Clone() as SchemaInfo;
                                            }
                                            else
                                            {
                                                // For CSV sources the slave's own schema column is
                                                // cloned instead.
                                                filter.ColumnInfo = schemaInfo.Clone() as SchemaInfo;
                                            }

                                            // The clone keeps the source's column details but
                                            // takes over the widget's name, custom type, fiscal
                                            // year settings and date formatting, so the filter
                                            // reads like the widget's own column.
                                            filter.ColumnInfo.UniqueColumnName = schemaInfo.UniqueColumnName;
                                            filter.ColumnInfo.CustomColumnType = schemaInfo.CustomColumnType;
                                            filter.ColumnInfo.FiscalYearFormat = schemaInfo.FiscalYearFormat;
                                            filter.ColumnInfo.IsFiscalYearStartChanged = schemaInfo.IsFiscalYearStartChanged;
                                            filter.ColumnInfo.FiscalYearStart = schemaInfo.FiscalYearStart;
                                            filter.ColumnInfo.DateTimeFormat = schemaInfo.DateTimeFormat;
                                            filter.ColumnInfo.IsCustomDateApplied = schemaInfo.IsCustomDateApplied;
                                            filter.ColumnInfo.AdvancedDateTimeFormatSettings = schemaInfo.AdvancedDateTimeFormatSettings;

                                            ///// Updating the RelativeDateFilter when master value changed
                                            filter.ColumnInfo.IsRelativeDateFilterApplied = schemaInfo.IsRelativeDateFilterApplied;

                                            // Clearing before AddRange makes the clone's relative
                                            // date items exactly those of the widget's column,
                                            // without any items left over from the clone.
                                            filter.ColumnInfo.RelativeDateItems.Clear();

                                            filter.ColumnInfo.RelativeDateItems.AddRange(schemaInfo.RelativeDateItems);

                                            // Include is decided by the selection that has values:
                                            // for dimension texts the condition must be "Include";
                                            // for dates the action must be "Include" or "Range";
                                            // otherwise, as for measures, it is true.
                                            bool isInclude = (this.CorrectedFilterData[index].DimensionFilterInfo != null && this.CorrectedFilterData[index].DimensionFilterInfo.Text.Count > 0) ? this.CorrectedFilterData[index].DimensionFilterInfo.Conditions.ToString() == "Include" : (this.CorrectedFilterData[index].DateFilterInfo != null && this.CorrectedFilterData[index].DateFilterInfo.DateFilterList.Count > 0) ? (this.CorrectedFilterData[index].DateFilterInfo.Action.ToString() == "Include" || this.CorrectedFilterData[index].DateFilterInfo.Action.ToString() == "Range") : true;

                                            SetNullOrEmptyFilter(allFilteringColumns, schemaInfo, isInclude, filter);

                                            #region Convert the slave report's date filter value to standard date timeformat

                                            // This test comes before the measure test, so a
                                            // DateTime column always takes the date path, even if
                                            // it is flagged as a measure.
                                            if (schemaInfo.DataType == "DateTime")
                                            {
                                                // The rest of the date work happens on the copy
                                                // returned by Clone, not on the entry's own
                                                // DateFilterInfo. The copy keeps only real dates: a
                                                // list such as one date, "(Null)" and null is
                                                // reduced to the single date.
                                                DateFilter tempFilter = this.CorrectedFilterData[index].DateFilterInfo.Clone() as DateFilter;
                                                List<string> tempList = new List<string>();
                                                foreach (string date in tempFilter.DateFilterList)
                                                {
                                                    if (date != null && date != "(Null)")
                                                    {
                                                        tempList.Add(date);
                                                    }
                                                }

                                                tempFilter.DateFilterList = tempList;

                                                // From here on every change goes to
                                                // filter.DateFilterInfo, which is this filtered
                                                // copy.
                                                filter.DateFilterInfo = tempFilter;

                                                /////Set the RelativeDate column format to update the below SchemaInfo.DateTimeFormat to Relatedate to it's own Datefilter.DateFormat value
                                                if (!this.CorrectedFilterData[index].ReportName.Contains("RangeNavigator"))
                                                {
                                                    // A RangeNavigator master keeps its own date format;
                                                    // every other master's values are read in the slave
                                                    // column's format.
                                                    filter.DateFilterInfo.DateFormat = schemaInfo.DateTimeFormat;
                                                }

                                                /////Retrieve the RelativeDate column format date to standard date format
                                                if (filter.DateFilterInfo.DateFormat == DateTimeFormat.RelativeDate && filter.DateFilterInfo.DateFilterList.Count > 0)
                                                {
                                                    // The first selected value is looked up by display
                                                    // text among the column's relative date items;
                                                    // filterSchema is null when no item has that text.
                                                    RelativeDateInfo filterSchema = schemaInfo.RelativeDateItems.FirstOrDefault(j => filter.DateFilterInfo.DateFilterList[0].Equals(j.DisplayText));

                                                    DateRange filterInfo = new DateRange();

                                                    // A DatePicker master always ends up with an Exact
                                                    // filter, whether or not its value could be turned
                                                    // into a range.
                                                    if (this.CorrectedFilterData[index].ReportName.Contains("DatePicker"))
                                                    {
                                                        // Only a single, non-custom relative item is
                                                        // converted; its computed start and end replace the
                                                        // list, in that order, so the list ends with two
                                                        // entries.
                                                        if (filterSchema != null && !filterSchema.IsCustomRange && filter.DateFilterInfo.DateFilterList.Count == 1)
                                                        {
                                                            filterInfo = new RelativeDateFiltration().GetRelativeFilterRange(filterSchema.Filter, this.DataEngine.ConnectionType);

                                                            filter.DateFilterInfo.DateFilterList.Clear();
                                                            filter.DateFilterInfo.DateFilterList.Add(this.SetCurrentCultureForStdDate(filterInfo.Start));

                                                            filter.DateFilterInfo.DateFilterList.Add(this.SetCurrentCultureForStdDate(filterInfo.End));
                                                        }

                                                        filter.DateFilterInfo.DateFilterType = InitialDateType.Exact;
                                                    }
                                                    else
                                                    {
                                                        // A custom-range relative item selected in a
                                                        // ListBox, CheckBox, RadioButton or ComboBox master
                                                        // becomes a fixed Exact range instead of a relative
                                                        // filter.
                                                        if (filterSchema != null && filterSchema.IsCustomRange && schemaInfo.DateTimeFormat == DateTimeFormat.RelativeDate)
                                                        {
                                                            if (this.CorrectedFilterData[index].ReportName.Contains("ListBox") || this.CorrectedFilterData[index].ReportName.Contains("CheckBox") || this.CorrectedFilterData[index].ReportName.Contains("RadioButton") || this.CorrectedFilterData[index].ReportName.Contains("ComboBox"))
                                                            {
                                                                filter.DateFilterInfo.DateFilterList.Clear();

                                                                // The item's start and end are parsed with the
                                                                // invariant culture.
                                                                DateTime start = Convert.ToDateTime(filterSchema.Filter.StartDate,CultureInfo.InvariantCulture);
                                                                DateTime end = Convert.ToDateTime(filterSchema.Filter.EndDate,CultureInfo.InvariantCulture);

                                                                // Non-CSV sources get millisecond precision; CSV
                                                                // sources get whole seconds only, such as
                                                                // "yyyy-MM-dd HH:mm:ss".
                                                                filter.DateFilterInfo.StartDate = this.DataEngine.ConnectionType != ConnectionProviderType.Csv ? start.ToString("yyyy-MM-dd HH:mm:ss.fff",CultureInfo.InvariantCulture) : start.ToString("yyyy-MM-dd HH:mm:ss",CultureInfo.InvariantCulture);

                                                                filter.DateFilterInfo.EndDate = this.DataEngine.ConnectionType != ConnectionProviderType.Csv ? end.ToString("yyyy-MM-dd HH:mm:ss.fff",CultureInfo.InvariantCulture) : end.ToString("yyyy-MM-dd HH:mm:ss",CultureInfo.InvariantCulture);

                                                                filter.SelectedOperator = OperatorType.Range;

                                                                filter.RelativeDateFilter = filterSchema.Filter;

                                                                filter.DateFilterInfo.DateFilterType = InitialDateType.Exact;

                                                                // Jumps past the relative-filter setup below, so
                                                                // this filter keeps OperatorType.Range with an Exact
                                                                // type and its explicit start and end.
                                                                goto Relationaldatecheck;
                                                            }
                                                        }

                                                        // Every other relative selection becomes a Relative
                                                        // range that relies on RelativeDateFilter, which
                                                        // stays null when no item matched.
                                                        filter.SelectedOperator = OperatorType.Range; 
 
                                                        filter.RelativeDateFilter = filterSchema != null ? filterSchema.Filter : null;

                                                        filter.DateFilterInfo.DateFilterType = InitialDateType.Relative;

                                                        // The list is emptied, so the Range case of the
                                                        // switch below sets no start or end for relative
                                                        // filters.
                                                        filter.DateFilterInfo.DateFilterList.Clear();
                                                    }
                                                }

                                                // Both the custom-range jump and the normal flow
                                                // continue here for every DateTime column.
                                                Relationaldatecheck:

                                                ///// This code is execute when the slavedata has the datecustom widget 
                                                Report dashboardsPackage = this.XmlDashboardsPackageObject.CurrentDashboard.Widgets.FirstOrDefault(k => k.DashboardItem.ReportName == this.CorrectedFilterData[index].ReportName);

                                                if (dashboardsPackage != null && dashboardsPackage.DashboardItem.WidgetType == ItemType.DateCustom)
                                                {
                                                    // A date custom master's compact date keys are
                                                    // turned into display strings before the action is
                                                    // applied.
                                                    filter.DateFilterInfo.DateFilterList = DateCustomWidget(filter.DateFilterInfo.DateFilterList, filter.DateFilterInfo.DateFormat);
                                                }

                                                ///// Update the datefilter value from corrected data into datefilter value format
                                                if (this.CorrectedFilterData[index].ReportName.Contains("Grid") && !this.CorrectedFilterData[index].ReportName.Contains("PivotGrid") && dashboardsPackage != null && dashboardsPackage.DashboardItem.WidgetType != ItemType.DateCustom)
                                                {
                                                    // For a Grid master (not a PivotGrid, and not a date
                                                    // custom widget), non-standard formats go through
                                                    // ApplyDateFormat; standard values are converted
                                                    // from their JavaScript form.
                                                    if (filter.DateFilterInfo.DateFormat != DateTimeFormat.StandardDateTime)
                                                    {
                                                        filter.DateFilterInfo.DateFilterList = ApplyDateFormat(filter.DateFilterInfo.DateFilterList, filter.DateFilterInfo.DateFormat, filter.ColumnInfo.IsCustomDateApplied);
                                                    }
                                                    else
                                                    {
                                                        filter.DateFilterInfo.DateFilterList = GetStandardDateTimeFromJavaScriptStandardDateTime(filter.DateFilterInfo.DateFilterList);
                                                    }
                                                }

                                                // Only Include, Exclude and Range change the values.
                                                // Other actions leave the list as it stands, and
                                                // relative or custom-range filters reach this point
                                                // with an empty list.
                                                switch (filter.DateFilterInfo.Action)
                                                {
                                                    case FilterColumnAction.Exclude:
                                                    case FilterColumnAction.Include:
                                                        // Each real entry is rewritten in place through
                                                        // GetDateTimeFormat when the format is
                                                        // StandardDateTime; other formats are kept as they
                                                        // are.
                                                        for (int index3 = 0; index3 < filter.DateFilterInfo.DateFilterList.Count; index3++)
                                                        {
                                                            if (filter.DateFilterInfo.DateFilterList[index3] != null && filter.DateFilterInfo.DateFilterList[index3] != "(Null)")
                                                            {
                                                                filter.DateFilterInfo.DateFilterList[index3] = filter.DateFilterInfo.DateFormat == DateTimeFormat.StandardDateTime ? GetDateTimeFormat(filter.DateFilterInfo.DateFilterList[index3]) : filter.DateFilterInfo.DateFilterList[index3];
                                                            }
                                                            else
                                                            {
                                                                // A null or "(Null)" entry left at this point marks
                                                                // the filter as matching nulls and switches the
                                                                // column to include mode.
                                                                filter.HasNull = true;
                                                                filter.ColumnInfo.IsInclude = true;
                                                            }
                                                        }

                                                        break;

                                                    case FilterColumnAction.Range:

                                                        // An empty list, as left by relative and
                                                        // custom-range filters, skips the range conversion
                                                        // entirely.
                                                        if (filter.DateFilterInfo.DateFilterList.Count > 0)
                                                        {
                                                            // SelectedDateList is created only when missing, so
                                                            // any existing entries are kept and the from-to
                                                            // values are added after them.
                                                            filter.DateFilterInfo.SelectedDateList = filter.DateFilterInfo.SelectedDateList == null ? new List<string>() : filter.DateFilterInfo.SelectedDateList;

                                                            // Columns whose actual type is not "date" get start
                                                            // and end times covering the whole day; a "date"
                                                            // column, or one with no actual type, uses the date
                                                            // alone.
                                                            string resultStartDatetime = (filter.ColumnInfo.ActualDataType != null && filter.ColumnInfo.ActualDataType.ToUpperInvariant() != "date".ToUpperInvariant()) ? "yyyy-MM-dd 00:00:00.000" : "yyyy-MM-dd";

                                                            // The end bound stops at 23:59:59.998 of the last
                                                            // day, so it never reaches the next day's midnight.
                                                            string resultEndDatetime = (filter.ColumnInfo.ActualDataType != null && filter.ColumnInfo.ActualDataType.ToUpperInvariant() != "date".ToUpperInvariant()) ? "yyyy-MM-dd 23:59:59.998" : "yyyy-MM-dd";
                                                            
                                                            // CSV sources always use whole-second day bounds,
                                                            // whatever the column's actual type.
                                                            if (engine.ConnectionType == ConnectionProviderType.Csv)
                                                            {
                                                                resultStartDatetime = "yyyy-MM-dd 00:00:00";
                                                                resultEndDatetime = "yyyy-MM-dd 23:59:59";
                                                            }

                                                            // An Exact range takes its start from the first list
                                                            // entry and its end from the last; with a single
                                                            // entry, both come from the same date and the range
                                                            // covers that one day.
                                                            if (filter.DateFilterInfo.DateFilterType == InitialDateType.Exact)
                                                            {
                                                                filter.DateFilterInfo.ExactDateFilterType = DateFilterType.None;

                                                                if (this.CorrectedFilterData[index].ReportName.Contains("RangeNavigator"))
                                                                {
                                                                    // RangeNavigator values are converted through their
                                                                    // own helper, using the day-bound patterns chosen
                                                                    // above.
                                                                    filter.DateFilterInfo.StartDate = GetStdDateForRangeNavigator(filter.DateFilterInfo.DateFilterList.First(), resultStartDatetime);
                                                                    filter.DateFilterInfo.EndDate = GetStdDateForRangeNavigator(filter.DateFilterInfo.DateFilterList.Last(), resultEndDatetime);
                                                                }
                                                                else if (dashboardsPackage != null && dashboardsPackage.DashboardItem.WidgetType == ItemType.DateCustom)
                                                                {
                                                                    // Date custom values were already formatted above,
                                                                    // so they are used directly, or passed through
                                                                    // GetDateTimeFormat when the format is
                                                                    // StandardDateTime.
                                                                    filter.DateFilterInfo.StartDate = filter.DateFilterInfo.DateFormat == DateTimeFormat.StandardDateTime ? GetDateTimeFormat(filter.DateFilterInfo.DateFilterList.First()) : filter.DateFilterInfo.DateFilterList.First();

                                                                    filter.DateFilterInfo.EndDate = filter.DateFilterInfo.DateFormat == DateTimeFormat.StandardDateTime ? GetDateTimeFormat(filter.DateFilterInfo.DateFilterList.Last()) : filter.DateFilterInfo.DateFilterList.Last();
                                                                }
                                                                else
                                                                {
                                                                    // All other masters turn the first and last entries
                                                                    // into start and end strings with the chosen day
                                                                    // bounds.
                                                                    filter.DateFilterInfo.StartDate = this.GetStdDateForRange(filter.DateFilterInfo.DateFilterList.First(), resultStartDatetime);
                                                                    filter.DateFilterInfo.EndDate = this.GetStdDateForRange(filter.DateFilterInfo.DateFilterList.Last(), resultEndDatetime);
                                                                }
                                                            }
                                                            else if (filter.DateFilterInfo.DateFilterType == InitialDateType.FromToDateTime)
                                                            {
                                                                // For from-to ranges the first and last selections
                                                                // are also kept in SelectedDateList;
                                                                // DateWithNameOfDay values are first converted to
                                                                // server dates.
                                                                filter.DateFilterInfo.SelectedDateList.Add(filter.DateFilterInfo.DateFormat == DateTimeFormat.DateWithNameOfDay ? this.GetServerDateForSingle(filter.DateFilterInfo.DateFilterList.First()) : filter.DateFilterInfo.DateFilterList.First());

                                                                filter.DateFilterInfo.SelectedDateList.Add(filter.DateFilterInfo.DateFormat == DateTimeFormat.DateWithNameOfDay ? this.GetServerDateForSingle(filter.DateFilterInfo.DateFilterList.Last()) : filter.DateFilterInfo.DateFilterList.Last());

                                                                // The engine keeps the rows from the first date's start to the last date's end, as for an exact range.
                                                                filter.DateFilterInfo.StartDate = this.GetStdDateForRange(filter.DateFilterInfo.DateFilterList.First(), resultStartDatetime);
                                                                filter.DateFilterInfo.EndDate = this.GetStdDateForRange(filter.DateFilterInfo.DateFilterList.Last(), resultEndDatetime);
                                                            }

                                                            // The list is cleared once it has been turned into
                                                            // StartDate/EndDate (and, from-to, SelectedDateList), so the
                                                            // Range filter relies only on StartDate/EndDate.
                                                            filter.DateFilterInfo.DateFilterList.Clear();
                                                        }

                                                        break;
                                                }
                                            }

                                            #endregion

                                            #region Convert the slave report's measure filter value to standard measurevalue

                                            // A measure column takes the master's measure selection; members the master selected keep the
                                            // rows as on a dimension, also on a number column of another source (a measure in its tree).
                                            else if (schemaInfo.IsMeasure && this.CorrectedFilterData[index].MeasureFilterInfo != null && schemaInfo.CustomColumnType != FieldType.DimensionText && schemaInfo.CustomColumnType != FieldType.CalculatedText)
                                            {
                                                filter.MeasureFilterInfo = this.CorrectedFilterData[index].MeasureFilterInfo;
                                                for (int index4 = 0; index4 < filter.MeasureFilterInfo.Values.Count; index4++)
                                                {
                                                    filter.MeasureFilterInfo.Values[index4] = filter.MeasureFilterInfo.Values[index4];
                                                }
                                            }

                                            #endregion

                                            #region Convert the slave report's dimension filter value to standard dimension value

                                            else
                                            {
                                                // Every other column, including a measure column
                                                // when the master sent no measure selection, takes
                                                // the master's dimension filter as it stands.
                                                filter.DimensionFilterInfo = this.CorrectedFilterData[index].DimensionFilterInfo;
                                            }

                                            #endregion

                                            // The filter is added once per forwarded selection,
                                            // after the date, measure or dimension branch has
                                            // filled it.
                                            filterColumns.Add(filter);

                                            // The break stops at the first matching column, so a
                                            // master selection never adds more than one filter.
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    index++;
                }
            }

            // The list is returned even when nothing was forwarded; in that case it holds only the
            // engine and widget filters.
            return filterColumns;
        }

        /// <summary>
        /// Method to format the filter values for the date custom widget
        /// </summary>
        /// <param name="dateFilterList">date filter List</param>
        /// <param name="dateFormat">data format</param>
        /// <returns>String of date and slected format</returns>
        public static List<string> DateCustomWidget(List<string> dateFilterList, DateTimeFormat dateFormat)
        {
            // A new list is built and returned; a null input gives an empty list rather than null.
            List<string> dates = new List<string>();

            if (dateFilterList != null)
            {
                foreach (string date in dateFilterList)
                {
                    // Each entry must match the compact pattern of the chosen format, because
                    // ParseExact throws a FormatException on any mismatch.
                    switch (dateFormat)
                    {
                        case DateTimeFormat.Month:
                            // A two-digit month key becomes an invariant three-letter name, so
                            // "03" becomes "Mar".
                            DateTime month = DateTime.ParseExact(date, "MM", CultureInfo.InvariantCulture);
                            dates.Add(month.ToString("MMM", CultureInfo.InvariantCulture));
                            break;
                        case DateTimeFormat.DateWithNameOfDay:
                            DateTime result = DateTime.ParseExact(date, "yyyyMMdd", CultureInfo.InvariantCulture);
                            // Unlike the other cases, this one uses the current culture's short
                            // date pattern, so the result differs from server to server.
                            dates.Add(result.ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern));
                            break;
                        case DateTimeFormat.MonthAndYear:
                            // Year and month keys become month name and year, so "202403" becomes
                            // "Mar 2024".
                            DateTime monthYear = DateTime.ParseExact(date, "yyyyMM", CultureInfo.InvariantCulture);
                            dates.Add(monthYear.ToString("MMM yyyy", CultureInfo.InvariantCulture));
                            break;
                        case DateTimeFormat.DateTime:
                            // Hourly keys such as "2024031514" become "15/03/2024 14".
                            DateTime dateTime = DateTime.ParseExact(date, "yyyyMMddHH", CultureInfo.InvariantCulture);
                            dates.Add(dateTime.ToString("dd/MM/yyyy HH", CultureInfo.InvariantCulture));
                            break;
                        case DateTimeFormat.Date:
                            // Date keeps day first ("15/03/2024"), while DateValue below puts
                            // month first ("03/15/2024").
                            DateTime dateTime1 = DateTime.ParseExact(date, "yyyyMMdd", CultureInfo.InvariantCulture);
                            dates.Add(dateTime1.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture));
                            break;
                        case DateTimeFormat.DateValue:
                            DateTime dateTime2 = DateTime.ParseExact(date, "yyyyMMdd", CultureInfo.InvariantCulture);
                            dates.Add(dateTime2.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture));
                            break;
                        case DateTimeFormat.QuarterWithoutDate:
                            // The key is read as an integer and passed to
                            // DateTimeUtility.GetDayName.
                            int quarter = int.Parse(date);
                            dates.Add(DateTimeUtility.GetDayName(quarter));
                            break;
                        case DateTimeFormat.YearWithIntervals:
                            // The key is read as an integer quarter and shown with
                            // ServerModeQuarterName.
                            int quarterYear = int.Parse(date);
                            dates.Add(DateTimeUtility.ServerModeQuarterName(quarterYear));
                            break;
                        case DateTimeFormat.YearWithQuarter:
                            // The first four characters are the year, and the rest, once every
                            // occurrence of that year is removed, is the quarter number; "20243"
                            // becomes the name of quarter 3, a space and "2024".
                            string year = date.Substring(0, 4);
                            int quarterNumber = int.Parse(date.Replace(year, ""));
                            dates.Add(DateTimeUtility.ServerModeQuarterName(quarterNumber) + " " + year);
                            break;
                        case DateTimeFormat.WeekAndYear:
                            // Week keys split the same way, so "202412" becomes "Week 12 2024".
                            string weekYear = date.Substring(0, 4);
                            string weekMonth = date.Replace(weekYear, "");
                            dates.Add("Week " + weekMonth + " " + weekYear);
                            break;
                        default:
                            // Any other format passes its entries through unchanged.
                            dates.Add(date);
                            break;
                    }
                }
            }

            // The result has one entry per input entry, in input order.
            return dates;
        }

    }
}
