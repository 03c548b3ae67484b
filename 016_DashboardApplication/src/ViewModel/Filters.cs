/*
 * Turns the filter dialog's view-model state (a FilterDataSource) into FilterColumn objects for
 * measure conditions, relative dates, allowed or exact dates, and dimension lists or text matches.
 * Localized labels from ResourceWrapper are matched by string equality to pick DateTimeFormat,
 * NumberFilterOption and TextFilterOption values, and two static helpers map date formats from
 * label to enum and back. The date and dimension builders share the null and blank marker strings
 * and the GetSequenceList grouping of selected indices, and each builder hands the column to
 * SetTopProperties when it finds Top N enabled. ConnectionType has to be set before an exact date
 * filter is built, because it picks the stored date text format. Some builders also write defaults
 * back into the FilterDataSource they read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DashboardApplication.Localization;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Serialization;
using SummaryType = Syncfusion.Dashboard.Base.Engine.SummaryType;

namespace DashboardApplication.ViewModel
{
    using DashboardApplication.DataConnection.ViewModel;

    /// <summary>
    ///     Creates an filter column based on view model data
    /// </summary>
    public class Filters
    {
        /// <summary>
        ///     Variable to find the data source type
        /// </summary>
        internal ConnectionProviderType ConnectionType;

        /// <summary>
        ///     Variable holding the representation of empty value in filter window
        /// </summary>
        private readonly string _emptyString = "(blank)\u007F";

        /// <summary>
        ///     Variable holding the representation of null in filter window
        /// </summary>
        private readonly string _nullString = "(null)\u007F";

        /// <summary>
        ///     Gets the DateFormat from localized format.
        /// </summary>
        /// <param name="selectedDateFormat">The selected date format.</param>
        /// <returns>
        ///     DateTimeFormat selected
        /// </returns>
        public static DateTimeFormat GetDateFormatFromLocalizedString(string selectedDateFormat)
        {
            // Any text that matches no known option, including null, yields NONE. The exact-date
            // and relative-date entries both map to Exact, which the Filter window's row reads
            // for either (relative dates by their RelativeDateData).
            var dateFormat = DateTimeFormat.NONE;

            // Each branch compares with ordinal == against the text ResourceWrapper returns at the
            // time of the call, so a label with different casing or spelling falls through to
            // NONE. The first branch that matches decides the result.
            if (selectedDateFormat == ResourceWrapper.RelationalSplitButtonHeaderTextYear)
            {
                dateFormat = DateTimeFormat.YEAR;
            }
            else if (selectedDateFormat == ResourceWrapper.RelationalSplitButtonHeaderTextQuarter)
            {
                dateFormat = DateTimeFormat.QUARTER;
            }
            else if (selectedDateFormat == ResourceWrapper.RelationalSplitButtonHeaderTextMonth)
            {
                dateFormat = DateTimeFormat.MONTH;
            }
            else if (selectedDateFormat == ResourceWrapper.RelationalSplitButtonHeaderTextMonthYear)
            {
                dateFormat = DateTimeFormat.MONTHYEAR;
            }
            else if (selectedDateFormat == ResourceWrapper.RelationalSplitButtonHeaderTextQuarterYear)
            {
                dateFormat = DateTimeFormat.QUARTERYEAR;
            }
            else if (selectedDateFormat == ResourceWrapper.RelationalSplitButtonHeaderTextDayMonthYear)
            {
                dateFormat = DateTimeFormat.DAYMONTHYEAR;
            }
            else if (selectedDateFormat == ResourceWrapper.RelationalSplitButtonHeaderTextMonthDayYear)
            {
                dateFormat = DateTimeFormat.MONTHDAYYEAR;
            }
            else if (selectedDateFormat == ResourceWrapper.RelationalSplitButtonHeaderTextDateHour)
            {
                dateFormat = DateTimeFormat.DATEHOUR;
            }
            else if (selectedDateFormat == ResourceWrapper.RelationalSplitButtonHeaderTextDayOfWeek)
            {
                dateFormat = DateTimeFormat.DAYOFWEEK;
            }
            else if (selectedDateFormat == ResourceWrapper.RelationalSplitButtonHeaderTextDayOfYear)
            {
                dateFormat = DateTimeFormat.DAYOFYEAR;
            }
            else if (selectedDateFormat == ResourceWrapper.RelationalSplitButtonHeaderTextWeekOfYear)
            {
                dateFormat = DateTimeFormat.WEEKOFYEAR;
            }
            else if (selectedDateFormat == ResourceWrapper.RelationalSplitButtonHeaderTextDay)
            {
                dateFormat = DateTimeFormat.DAY;
            }
            else if (selectedDateFormat == ResourceWrapper.RelationalSplitButtonHeaderTextHourMore)
            {
                // The longer hour label is the one mapped to HOUR here, and
                // GetLocalizedStringFromDateFormat gives that same label back for HOUR.
                dateFormat = DateTimeFormat.HOUR;
            }
            else if (selectedDateFormat == ResourceWrapper.RelationalSplitButtonHeaderTextMinutes)
            {
                dateFormat = DateTimeFormat.MINUTES;
            }
            else if (selectedDateFormat == ResourceWrapper.RelationalSplitButtonHeaderTextSeconds)
            {
                dateFormat = DateTimeFormat.SECONDS;
            }
            else if (selectedDateFormat == ResourceWrapper.RelationalSplitButtonHeaderTextExactTime)
            {
                // EXACTTIME is a separate result from Exact, which only the exact-date and
                // relative-date labels further down produce.
                dateFormat = DateTimeFormat.EXACTTIME;
            }
            else if (selectedDateFormat == ResourceWrapper.RelationalSplitButtonHeaderTextWeekYear)
            {
                dateFormat = DateTimeFormat.WEEKYEAR;
            }
            else if (selectedDateFormat == ResourceWrapper.RelationalSplitButtonHeaderTextTime24Hours)
            {
                dateFormat = DateTimeFormat.TIME24HRS;
            }
            else if (selectedDateFormat == ResourceWrapper.RelationalSplitButtonHeaderTextExactDate ||
                     selectedDateFormat == ResourceWrapper.InitialFilterUserControlDimensionConditionItemRelativeDates)
            {
                dateFormat = DateTimeFormat.Exact;
            }
            else if (selectedDateFormat == ResourceWrapper.RelationalSplitButtonHeaderTextDateFormat)
            {
                dateFormat = DateTimeFormat.DATEFORMAT;
            }

            // Example: the Month-Year label gives MONTHYEAR, while an empty string or null matches
            // no branch and gives NONE.
            return dateFormat;
        }

        /// <summary>
        /// Gets the Localized format from datetime format
        /// </summary>
        /// <param name="selectedDateFormat">Localied format returned</param>
        /// <returns>Returns date format </returns>
        public static string GetLocalizedStringFromDateFormat(DateTimeFormat selectedDateFormat)
        {
            // Any format that no branch below lists keeps this exact date-time label as the
            // result.
            string dateFormat = ResourceWrapper.RelationalSplitButtonHeaderTextExactDateTime;

            // The branches cover sixteen formats. DAYMONTHYEAR, MONTHDAYYEAR, EXACTTIME, Exact,
            // NONE and any other value keep the default label set above.
            if (selectedDateFormat == DateTimeFormat.YEAR)
            {
                dateFormat = ResourceWrapper.RelationalSplitButtonHeaderTextYear;
            }
            else if (selectedDateFormat == DateTimeFormat.QUARTER)
            {
                dateFormat = ResourceWrapper.RelationalSplitButtonHeaderTextQuarter;
            }
            else if (selectedDateFormat == DateTimeFormat.MONTH)
            {
                dateFormat = ResourceWrapper.RelationalSplitButtonHeaderTextMonth;
            }
            else if (selectedDateFormat == DateTimeFormat.MONTHYEAR)
            {
                dateFormat = ResourceWrapper.RelationalSplitButtonHeaderTextMonthYear;
            }
            else if (selectedDateFormat == DateTimeFormat.QUARTERYEAR)
            {
                dateFormat = ResourceWrapper.RelationalSplitButtonHeaderTextQuarterYear;
            }
            else if (selectedDateFormat == DateTimeFormat.DATEHOUR)
            {
                dateFormat = ResourceWrapper.RelationalSplitButtonHeaderTextDateHour;
            }
            else if (selectedDateFormat == DateTimeFormat.DATEFORMAT)
            {
                dateFormat = ResourceWrapper.RelationalSplitButtonHeaderTextDateFormat;
            }
            else if (selectedDateFormat == DateTimeFormat.DAYOFWEEK)
            {
                dateFormat = ResourceWrapper.RelationalSplitButtonHeaderTextDayOfWeek;
            }
            else if (selectedDateFormat == DateTimeFormat.DAYOFYEAR)
            {
                dateFormat = ResourceWrapper.RelationalSplitButtonHeaderTextDayOfYear;
            }
            else if (selectedDateFormat == DateTimeFormat.WEEKOFYEAR)
            {
                dateFormat = ResourceWrapper.RelationalSplitButtonHeaderTextWeekOfYear;
            }
            else if (selectedDateFormat == DateTimeFormat.DAY)
            {
                dateFormat = ResourceWrapper.RelationalSplitButtonHeaderTextDay;
            }
            else if (selectedDateFormat == DateTimeFormat.HOUR)
            {
                dateFormat = ResourceWrapper.RelationalSplitButtonHeaderTextHourMore;
            }
            else if (selectedDateFormat == DateTimeFormat.MINUTES)
            {
                dateFormat = ResourceWrapper.RelationalSplitButtonHeaderTextMinutes;
            }
            else if (selectedDateFormat == DateTimeFormat.SECONDS)
            {
                dateFormat = ResourceWrapper.RelationalSplitButtonHeaderTextSeconds;
            }
            else if (selectedDateFormat == DateTimeFormat.WEEKYEAR)
            {
                dateFormat = ResourceWrapper.RelationalSplitButtonHeaderTextWeekYear;
            }
            else if (selectedDateFormat == DateTimeFormat.TIME24HRS)
            {
                dateFormat = ResourceWrapper.RelationalSplitButtonHeaderTextTime24Hours;
            }

            // For the sixteen listed formats, passing this result back to
            // GetDateFormatFromLocalizedString returns the same format. The default exact
            // date-time label is not among the labels that method compares, so it maps to NONE
            // unless its text happens to equal one of them.
            return dateFormat;
        }

        /// <summary>
        ///     Creates a filter column of measure type based on view model data
        /// </summary>
        /// <param name="filters">Collection  of schema</param>
        /// <returns>
        ///     Returns filtercolumn object
        /// </returns>
        internal static FilterColumn CreateMeasureFilterColumn(FilterDataSource filters)
        {
            // The column copies schema, operator and HasNull from the source. Only the condition
            // index and the null-presence flag come across from the measure part of the dialog.
            var viewModelFilter = new FilterColumn
            {
                ColumnInfo = filters.SelectedSchema,
                SelectedOperator = filters.SelectedOperatorType,
                HasNull = filters.MeasureFilter.HasNull,
                MeasureFilterInfo =
                    new MeasureFilters
                    {
                        SelectedIndex = filters.MeasureFilter.SelectedMeasureConditionIndex,
                        IsNullPresent = filters.MeasureFilter.IsNullPresent
                    }
            };
            // Values is emptied so that it ends up holding only the one or two bounds added below
            // for the chosen condition.
            viewModelFilter.MeasureFilterInfo.Values.Clear();
            // A missing first value is written back into the source view model as 0.0, so the
            // dialog will show 0 after this call. The conversions below therefore never see a null
            // first bound.
            if (!filters.MeasureFilter.FilterValue.HasValue)
            {
                filters.MeasureFilter.FilterValue = 0.0;
            }

            // The condition is chosen by comparing the localized label text. A label that matches
            // none of the eight branches leaves Conditions at its default and Values empty.
            if (filters.MeasureFilter.SelectedMeasureCondition ==
                ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesEquals)
            {
                viewModelFilter.MeasureFilterInfo.Conditions = NumberFilterOption.Equal_To;
                viewModelFilter.MeasureFilterInfo.Values.Add(
                    Convert.ToDouble(filters.MeasureFilter.FilterValue, CultureInfo.InvariantCulture));
            }
            else if (filters.MeasureFilter.SelectedMeasureCondition ==
                     ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesNotEquals)
            {
                viewModelFilter.MeasureFilterInfo.Conditions = NumberFilterOption.Not_Equal_To;
                viewModelFilter.MeasureFilterInfo.Values.Add(
                    Convert.ToDouble(filters.MeasureFilter.FilterValue, CultureInfo.InvariantCulture));
            }
            else if (filters.MeasureFilter.SelectedMeasureCondition ==
                     ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesLessThan)
            {
                viewModelFilter.MeasureFilterInfo.Conditions = NumberFilterOption.Less_Than;
                viewModelFilter.MeasureFilterInfo.Values.Add(
                    Convert.ToDouble(filters.MeasureFilter.FilterValue, CultureInfo.InvariantCulture));
            }
            else if (filters.MeasureFilter.SelectedMeasureCondition ==
                     ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesGreaterThan)
            {
                viewModelFilter.MeasureFilterInfo.Conditions = NumberFilterOption.Greater_Than;
                viewModelFilter.MeasureFilterInfo.Values.Add(
                    Convert.ToDouble(filters.MeasureFilter.FilterValue, CultureInfo.InvariantCulture));
            }
            else if (filters.MeasureFilter.SelectedMeasureCondition ==
                     ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesLessThanOrEqual)
            {
                viewModelFilter.MeasureFilterInfo.Conditions = NumberFilterOption.Less_Than_Or_Equal;
                viewModelFilter.MeasureFilterInfo.Values.Add(
                    Convert.ToDouble(filters.MeasureFilter.FilterValue, CultureInfo.InvariantCulture));
            }
            else if (filters.MeasureFilter.SelectedMeasureCondition ==
                     ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesGreaterThanOrEqual
                )
            {
                viewModelFilter.MeasureFilterInfo.Conditions = NumberFilterOption.Greater_Than_Or_Equal;
                viewModelFilter.MeasureFilterInfo.Values.Add(
                    Convert.ToDouble(filters.MeasureFilter.FilterValue, CultureInfo.InvariantCulture));
            }
            else if (filters.MeasureFilter.SelectedMeasureCondition ==
                     ResourceWrapper.UserControlMultipleSelectionComboBoxIsBetween)
            {
                // The two range conditions store both bounds in order, first FilterValue and then
                // FilterValue2. For example, Is Between 10 and 20 gives Values [10, 20], and no
                // check is made that the first bound is the smaller one.
                viewModelFilter.MeasureFilterInfo.Conditions = NumberFilterOption.Is_Between;
                viewModelFilter.MeasureFilterInfo.Values.Add(
                    Convert.ToDouble(filters.MeasureFilter.FilterValue, CultureInfo.InvariantCulture));
                viewModelFilter.MeasureFilterInfo.Values.Add(
                    Convert.ToDouble(filters.MeasureFilter.FilterValue2, CultureInfo.InvariantCulture));
            }
            else if (filters.MeasureFilter.SelectedMeasureCondition ==
                     ResourceWrapper.UserControlMultipleSelectionComboBoxIsNotBetween)
            {
                viewModelFilter.MeasureFilterInfo.Conditions = NumberFilterOption.Is_Not_Between;
                viewModelFilter.MeasureFilterInfo.Values.Add(
                    Convert.ToDouble(filters.MeasureFilter.FilterValue, CultureInfo.InvariantCulture));
                viewModelFilter.MeasureFilterInfo.Values.Add(
                    Convert.ToDouble(filters.MeasureFilter.FilterValue2, CultureInfo.InvariantCulture));
            }
            // The column is returned even when no condition matched, with no values in it.
            return viewModelFilter;
        }

        /// <summary>
        ///     Creates a filter column of relative date type based on view model data
        /// </summary>
        /// <param name="filterDataSource">Collection  of schema</param>
        /// <returns>Returns filtercolumn object</returns>
        internal static FilterColumn CreateRelativeDateColumn(FilterDataSource filterDataSource)
        {
            // Builds a relative date filter. The anchor date uses the "o" round-trip format so it
            // reads back the same under any culture. The dialog's counted periods (Last, Next N,
            // Past, Upcoming) and the date range ones keep its count; every other one counts 1.
            var returnObject = new FilterColumn
            {
                SelectedOperator = filterDataSource.SelectedOperatorType,
                ColumnInfo = filterDataSource.SelectedSchema,
                HasNull = filterDataSource.HasNull,
                RelativeDateFilter =
                    new RelativeDateFilter
                    {
                        UniqueColumnName = filterDataSource.SelectedSchema.UniqueColumnName,
                        AnchorDate =
                            filterDataSource.DateFilter.RelativeDateData.AnchorDate.ToString("o", CultureInfo.InvariantCulture),
                        Instance = filterDataSource.DateFilter.RelativeDateData.Instance,
                        Range =
                            RelativeDateFilterViewModel.IsCounted(filterDataSource.DateFilter.RelativeDateData.Instance)
                            || filterDataSource.DateFilter.RelativeDateData.Instance ==
                            DateInstance.DateRangeForPast
                            || filterDataSource.DateFilter.RelativeDateData.Instance ==
                            DateInstance.DateRangeYtd || filterDataSource.DateFilter.RelativeDateData.Instance ==
                            DateInstance.DateRangeForThis
                            || filterDataSource.DateFilter.RelativeDateData.Instance ==
                            DateInstance.DateRangeForNext
                                ? filterDataSource.DateFilter.RelativeDateData.LastCount
                                : 1,
                        UseAnchorDate = filterDataSource.DateFilter.RelativeDateData.UseAnchorDate,
                        RelativeDateFormatType = filterDataSource.DateFilter.RelativeDateData.RelativeDateFormat
                    },
                DateFilterInfo =
                    new DateFilter
                    {
                        SelectedIndex = filterDataSource.DateFilter.SelectedDateFormatIndex,
                        DateFilterType = InitialDateType.RelativeDate
                    }
            };
            // Top N is read from the date part of the dialog, not from the relative date data.
            returnObject.IsTop = filterDataSource.DateFilter.IsTopEnabledDate;

            // TopFilter is read only when Top is enabled, so its contents do not matter for a
            // column without Top N.
            if (returnObject.IsTop)
            {
                // SetTopProperties attaches a new TopNFilterProperties to this column. It can
                // throw if TopMode is not a FilterRange name.
                SetTopProperties(filterDataSource.TopFilter, returnObject);
            }

            // The result carries both RelativeDateFilter and a DateFilter whose type is
            // RelativeDate; the DateFilter gets no date list or format from this method.
            return returnObject;
        }

        /// <summary>
        ///     Creates a filter column of dimension type based on view model data
        /// </summary>
        /// <param name="filterDataSource">Collection of schema</param>
        /// <param name="isAllowOrExactDateFilter">filter type</param>
        /// <param name="isExactDate">exact date filter</param>
        /// <param name="isFromControlFilter">flag</param>
        /// <returns>Returns Created filter column for date</returns>
        internal FilterColumn CreateDateFilterColumn(FilterDataSource filterDataSource, bool isExactDate, bool isAllowOrExactDateFilter, bool isFromControlFilter)
        {
            // DateFormat comes straight from the schema when the filter comes from a control.
            // Otherwise it is parsed from the selected localized label, where an unknown label
            // gives NONE.
            var viewModelFilter = new FilterColumn
            {
                SelectedOperator = filterDataSource.SelectedOperatorType,
                ColumnInfo = filterDataSource.SelectedSchema,
                HasNull = filterDataSource.HasNull,
                DisplayValueForCustomDateFormat = filterDataSource.DateFilter.DispalyValueForCustomDateFormat,
                DateFilterInfo = new DateFilter
                {
                    SelectedIndex = filterDataSource.DateFilter.SelectedDateFormatIndex,
                    DateFormat =
                            isFromControlFilter
                               ? filterDataSource.SelectedSchema.DateTimeFormat
                               : GetDateFormatFromLocalizedString(filterDataSource.DateFilter.SelectedDateFormat)
                },
                IsSelectedItemsSerialized = filterDataSource.IsSelectedItemsSerialized
            };

            // The list starts empty, so whichever setter runs below is the only source of its
            // entries.
            viewModelFilter.DateFilterInfo.DateFilterList.Clear();

            // When the flag is false, neither setter runs, and the column carries only its format,
            // index and optional Top N settings.
            if (isAllowOrExactDateFilter)
            {
                // isExactDate only decides between the two setters; it has no effect unless
                // isAllowOrExactDateFilter is true.
                if (isExactDate)
                {
                    this.SetExactDateInfo(filterDataSource, viewModelFilter);
                }
                else
                {
                    // This setter reads this._nullString and this._emptyString, which is why this
                    // method is an instance method.
                    this.SetAllowDateFilterInfo(filterDataSource, viewModelFilter);
                }
            }

            // Top N is applied after the date setters, so it never depends on which of them ran.
            viewModelFilter.IsTop = filterDataSource.DateFilter.IsTopEnabledDate;
            if (viewModelFilter.IsTop)
            {
                SetTopProperties(filterDataSource.TopFilter, viewModelFilter);
            }
            return viewModelFilter;
        }

        /// <summary>
        /// Sets the sequence of the item
        /// </summary>
        /// <param name="itemsCollection">source</param>
        /// <param name="selectedIndices">selectedIndices</param>
        /// <returns>values of the sequence</returns>
        private static List<FilterSequence> GetSequenceList(List<string> itemsCollection, List<int> selectedIndices)
        {
            // A null list, null indices or an empty selection gives null rather than an empty
            // list; the callers check for null before reading the result.
            if (itemsCollection != null && selectedIndices != null && selectedIndices.Count > 0)
            {
                // Indices are sorted ascending into a new list, so the caller's list keeps its
                // order and the run detection below sees positions in order.
                selectedIndices = selectedIndices.OrderBy(seletecdIndex => seletecdIndex).ToList();
                // start marks the first index of the current run of consecutive selections, index
                // the last one matched so far, and temp the next selected entry to look for.
                int start = selectedIndices[0];
                int temp = 0;

                var sequences = new List<FilterSequence>();
                var multipleValues = new List<string>();
                FilterSequence sequenceInstance;
                var index = 0;

                // Walks every position from 0 up to the largest selected index. A matched position
                // extends the current run, and the first unselected position after a run closes
                // it. Later gap positions match no branch, because index then lies below the new
                // start.
                for (int i = 0; i < selectedIndices.Last() + 1; i++)
                {
                    if (selectedIndices[temp] == i)
                    {
                        index = selectedIndices[temp];
                        temp++;
                    }
                    else if (index > start && index - start > 1)
                    {
                        // A run of three or more consecutive items becomes a range that stores
                        // only its first and last item.
                        sequenceInstance = new FilterSequence { StartValue = itemsCollection[start], EndValue = itemsCollection[index] };
                        sequences.Add(sequenceInstance);
                        // The next run begins at the next selected index, which is still waiting
                        // at selectedIndices[temp].
                        start = selectedIndices[temp];
                    }
                    else if (index > start && index - start == 1)
                    {
                        // A run of exactly two items is stored as two single values rather than as
                        // a range.
                        multipleValues.Add(itemsCollection[start]);
                        multipleValues.Add(itemsCollection[index]);
                        start = selectedIndices[temp];
                    }
                    else if (index == start)
                    {
                        // A lone selected item also goes into the list of single values.
                        multipleValues.Add(itemsCollection[start]);
                        start = selectedIndices[temp];
                    }
                }

                // The last run never meets a gap inside the loop, so it is closed here by the same
                // three cases.
                if (index - start > 1)
                {
                    // If index equals the item count, the item before it is used as the end value
                    // instead.
                    sequenceInstance = new FilterSequence
                                           {
                                               StartValue = itemsCollection[start],
                                               EndValue =
                                                   itemsCollection[itemsCollection.Count == index ? index - 1 : index]
                                           };
                    sequences.Add(sequenceInstance);
                }
                else if (index > start && index - start == 1)
                {
                    multipleValues.Add(itemsCollection[start]);
                    multipleValues.Add(itemsCollection[index]);
                }
                else if (index == start)
                {
                    multipleValues.Add(itemsCollection[start]);
                }

                // All runs of one or two items end up together in one trailing FilterSequence, in
                // ascending order, after all the ranges.
                if (multipleValues.Count > 0)
                {
                    sequenceInstance = new FilterSequence();
                    sequenceInstance.AddedValues.AddRange(multipleValues);
                    sequences.Add(sequenceInstance);
                }

                // Example: items A to H with indices [0,1,2,4,5,7] give a range A to C, then one
                // sequence whose AddedValues are E, F and H.
                return sequences;
            }

            return null;
        }

        /// <summary>
        /// Set the Top properties
        /// </summary>
        /// <param name="filterDataSource">filter source</param>
        /// <param name="filterData">filtered data</param>
        private static void SetTopProperties(TopFilterInfo filterDataSource, FilterColumn filterData)
        {
            // A new properties object is built on every call and replaces any TopProperties the
            // column had before.
            var topNFilterProperties = new TopNFilterProperties();

            int result;
            // The record count goes through invariant text and int.TryParse, so text that is not a
            // whole number within int range, for example 2.5, becomes 0 records.
            if (!int.TryParse(filterDataSource.NumberOfRecords.ToString(CultureInfo.InvariantCulture), out result))
            {
                result = 0;
            }

            topNFilterProperties.NoOfRecords = result;
            // Enum.Parse is case-sensitive and throws when TopMode is null or is not a FilterRange
            // name or number, so bad mode text stops the whole filter build.
            topNFilterProperties.Mode = (FilterRange)Enum.Parse(typeof(FilterRange), filterDataSource.TopMode);
            // SelectedTopNSchema has to be set, because its unique column name is read here
            // without a null check.
            topNFilterProperties.TopMeasureName = filterDataSource.SelectedTopNSchema.UniqueColumnName;
            // When Top N ranks by date format, the summary type is forced to None and the selected
            // summary is ignored.
            if (filterDataSource.IsTopNDateFormat)
            {
                topNFilterProperties.SummaryType = SummaryType.None;
            }
            else
            {
                topNFilterProperties.SummaryType = filterDataSource.SelectedTopSummary;
            }

            topNFilterProperties.IsTopNDateFormat = filterDataSource.IsTopNDateFormat;
            // The date format is parsed from its label even when IsTopNDateFormat is false; an
            // unmatched label gives NONE.
            topNFilterProperties.TopNDateFormat = GetDateFormatFromLocalizedString(filterDataSource.SelectedTopNDateFormat);
            topNFilterProperties.TopModeIndex = filterDataSource.SelectedTopModeIndex;
            topNFilterProperties.TopSummaryIndex = filterDataSource.SelectedTopSummaryIndex;
            // The properties are attached only after all fields are set.
            filterData.TopProperties = topNFilterProperties;
        }

        /// <summary>
        /// Sets the date filter properties
        /// </summary>
        /// <param name="filterDataSource">source</param>
        /// <param name="filterData">filter</param>
        private void SetAllowDateFilterInfo(FilterDataSource filterDataSource, FilterColumn filterData)
        {
            // IsIncludeDate picks whether the list below is applied as In or Not_In.
            filterData.DateFilterInfo.Action = filterDataSource.DateFilter.IsIncludeDate
                                                   ? FilterColumnAction.In
                                                   : FilterColumnAction.Not_In;
            // Indices and source items are copied into the column's own lists after clearing them,
            // so running this again does not duplicate entries.
            filterData.SelectedIndexes.Clear();
            filterData.SelectedIndexes.AddRange(filterDataSource.DateFilter.SelectedIndexesDate);
            filterData.DateFilterInfo.DateFilterType = InitialDateType.InitialFilter;
            filterData.Source.Clear();
            filterData.Source.AddRange(filterDataSource.DateFilter.ItemsDate);
            filterData.DisplayValueForCustomDateFormat = filterData.DisplayValueForCustomDateFormat;

            // The count leaves out the null marker when it is present; the blank marker is still
            // counted on this date path.
            int itemsSource = filterDataSource.DateFilter.ItemsDate != null ? filterDataSource.DateFilter.ItemsDate.Count : 0;
            // Example: 20 items including the null marker count as 19.
            itemsSource = filterDataSource.DateFilter.ItemsDate != null && itemsSource != 0 && filterDataSource.DateFilter.ItemsDate.Contains(this._nullString) ? itemsSource - 1 : itemsSource;

            // With more than six selections, IsSequence is true only when the indices, in their
            // given order, step up by one from the first. [3..9] passes, while [3,5,6,...] or an
            // unsorted list does not. With six or fewer, IsSequence is left as it was.
            if (filterDataSource.DateFilter.SelectedIndexesDate.Count > 6)
            {
                filterData.IsSequence =
                    filterDataSource.DateFilter.SelectedIndexesDate.SequenceEqual(
                        Enumerable.Range(
                            filterDataSource.DateFilter.SelectedIndexesDate[0],
                            filterDataSource.DateFilter.SelectedIndexesDate.Count));
            }

            // A contiguous run is stored as only its first and last source values.
            if (filterData.IsSequence)
            {
                filterData.StartSequence = filterData.Source[filterDataSource.DateFilter.SelectedIndexesDate[0]];
                filterData.EndSequence = filterData.Source[filterDataSource.DateFilter.SelectedIndexesDate.Last()];
            }
            else if (itemsSource - filterDataSource.DateFilter.SelectedIndexesDate.Count < 7 && itemsSource != filterDataSource.DateFilter.SelectedIndexesDate.Count)
            {
                // This branch is taken when fewer than seven items are left unselected but at
                // least one is. Example: 19 countable items with 15 ticked out of order gives 4
                // excepted values.
                filterData.ExceptedValues.Clear();
                // IndexOf finds the first copy of a value, so duplicate item texts share that
                // copy's selection state. The null and blank markers are never listed as excepted.
                filterData.ExceptedValues.AddRange(filterData.Source.Where(i => !filterDataSource.DateFilter.SelectedIndexesDate.Contains(filterData.Source.IndexOf(i)) && i != this._nullString && i != this._emptyString).Select(i => i).ToList());
                filterData.IsExcept = true;
            }
            else
            {
                // In the remaining cases the selection is grouped into ranges and single values.
                // The result is stored only when GetSequenceList returned something.
                var sequenceCollection = GetSequenceList(filterDataSource.DateFilter.ItemsDate, filterDataSource.DateFilter.SelectedIndexesDate);
                if ((sequenceCollection != null && sequenceCollection.Count > 1)
                    || ((sequenceCollection != null && sequenceCollection.Count == 1) && sequenceCollection[0].AddedValues != null))
                {
                    filterData.IsMultipleSequence = true;
                    filterData.MultipleSequenceList.Clear();
                    filterData.MultipleSequenceList.AddRange(sequenceCollection);
                }
            }

            // With a serialized selection the list holds the selected values. Otherwise it holds
            // the source values that are not selected, and Except also drops duplicate texts.
            if (filterDataSource.IsSelectedItemsSerialized)
            {
                filterData.DateFilterInfo.DateFilterList.AddRange(
                    filterDataSource.DateFilter.SelectedDateFilterValues);
            }
            else
            {
                filterData.DateFilterInfo.DateFilterList.AddRange(
                    filterData.Source.Except(filterDataSource.DateFilter.SelectedDateFilterValues));
            }

            // Previously selected items are appended after the list is built. Each one is checked
            // against the list as it grows, so a value that appears twice in PrevSelectedItems is
            // added once.
            if (filterDataSource.PrevSelectedItems.Count > 0)
            {
                foreach (var item in from item in filterDataSource.PrevSelectedItems
                                     where !filterData.DateFilterInfo.DateFilterList.Contains(item)
                                     select item)
                {
                    filterData.DateFilterInfo.DateFilterList.Add(item);
                }
            }
        }

        /// <summary>
        /// Sets teh exact date properties
        /// </summary>
        /// <param name="filterDataSource">source</param>
        /// <param name="filterData">filter</param>
        private void SetExactDateInfo(FilterDataSource filterDataSource, FilterColumn filterData)
        {
            // These flags mark the column as an exact date filter regardless of which operation is
            // chosen.
            filterData.DateFilterInfo.IsExactDate = true;
            filterData.DateFilterInfo.DateFilterType = InitialDateType.ExactDate;
            filterData.DateFilterInfo.IsShowtime = filterDataSource.DateFilter.IsShowtime;
            filterData.DateFilterInfo.ExactDateFilterType = filterDataSource.DateFilter.ExactDateFilterOperation;
            // MongoDB connections get dates with whole seconds and every other provider gets
            // milliseconds. ConnectionType must be set first, or its default value decides the
            // format.
            var dateFormat = this.ConnectionType != ConnectionProviderType.MongoDB
                                 ? "yyyy-MM-dd HH:mm:ss.fff"
                                 : "yyyy-MM-dd HH:mm:ss";
            // Between stores both ends, After stores only the start, and Before stores only the
            // end, under their names and the exact date box's (StartToEnd, StartToOtherDate,
            // OtherDateToEnd). Any other operation stores no dates.
            switch (filterDataSource.DateFilter.ExactDateFilterOperation)
            {
                case DateFilterType.Between:
                case DateFilterType.StartToEnd:
                    // The invariant culture with HH fixes 24-hour time and the separators,
                    // whatever the current culture is.
                    filterData.DateFilterInfo.StartDate =
                        filterDataSource.DateFilter.StartDate.ToString(dateFormat, CultureInfo.InvariantCulture);
                    filterData.DateFilterInfo.EndDate =
                        filterDataSource.DateFilter.EndDate.ToString(dateFormat, CultureInfo.InvariantCulture);
                    break;
                case DateFilterType.After:
                case DateFilterType.StartToOtherDate:
                    filterData.DateFilterInfo.StartDate =
                        filterDataSource.DateFilter.StartDate.ToString(dateFormat, CultureInfo.InvariantCulture);
                    break;
                case DateFilterType.Before:
                case DateFilterType.OtherDateToEnd:
                    filterData.DateFilterInfo.EndDate =
                        filterDataSource.DateFilter.EndDate.ToString(dateFormat, CultureInfo.InvariantCulture);
                    break;
            }
        }

        /// <summary>
        /// Creates a dimension filter column
        /// </summary>
        /// <param name="filterDataSource">filter source</param>
        /// <param name="isCreateFilterServerMode">server filter flag</param>
        /// <returns>dimension filter</returns>
        internal FilterColumn CreateDimensionFilterColumn(FilterDataSource filterDataSource, bool isCreateFilterServerMode)
        {
            // The Boolean shortcut is taken only for client-side filtering with a BooleanFilter
            // present. A Boolean column in server mode, or one without a BooleanFilter, takes the
            // general path below.
            if (filterDataSource.SelectedSchema.DataType == "Boolean" && !isCreateFilterServerMode
                                                                                 && filterDataSource.BooleanFilter != null)
            {
                 // The Boolean column sets no HasNull, HasEmpty or SelectedIndex; the ticked
                 // states travel only in SelectedBoolValues.
                 var viewModelFilter = new FilterColumn
                {
                    ColumnInfo = filterDataSource.SelectedSchema,
                    SelectedOperator = filterDataSource.SelectedOperatorType,
                    DimensionFilterInfo = new DimensionFilter { IsBoolean = true }
                };

                viewModelFilter.DimensionFilterInfo.SelectedBoolValues.Clear();
                // IsSelectAll is a nullable bool. Only true means everything is ticked and leaves
                // the value list empty.
                var isSelectedAllItems = filterDataSource.BooleanFilter.IsSelectAll;
                // The ticked states are added in the fixed order Null, True, False; for example,
                // HasTrue and HasNull give ["Null", "True"].
                if (isSelectedAllItems == false || isSelectedAllItems == null)
                {
                    if (filterDataSource.BooleanFilter.HasNull)
                    {
                        viewModelFilter.DimensionFilterInfo.SelectedBoolValues.Add("Null");
                    }

                    if (filterDataSource.BooleanFilter.HasTrue)
                    {
                        viewModelFilter.DimensionFilterInfo.SelectedBoolValues.Add("True");
                    }

                    if (filterDataSource.BooleanFilter.HasFalse)
                    {
                        viewModelFilter.DimensionFilterInfo.SelectedBoolValues.Add("False");
                    }
                }

                // Top N is read from the Boolean part of the dialog on this path.
                viewModelFilter.IsTop = filterDataSource.BooleanFilter.IsTopEnabledBoolean;

                if (viewModelFilter.IsTop)
                {
                    SetTopProperties(filterDataSource.TopFilter, viewModelFilter);
                }

                return viewModelFilter;
            }
            else
            {
                // The general path copies null and blank flags, the condition index and the
                // serialization flag for every condition type.
                var viewModelFilter = new FilterColumn
                {
                    ColumnInfo = filterDataSource.SelectedSchema,
                    HasNull = filterDataSource.HasNull,
                    HasEmpty = filterDataSource.HasEmpty,
                    DimensionFilterInfo =
                        new DimensionFilter
                        {
                            SelectedIndex =
                                filterDataSource.DimensionFilter.SelectedDimensionConditionIndex
                        },
                    SelectedOperator = filterDataSource.SelectedOperatorType,
                    IsSelectedItemsSerialized = filterDataSource.IsSelectedItemsSerialized
                };


                // Text starts empty so that only the branches below decide what it holds.
                viewModelFilter.DimensionFilterInfo.Text.Clear();
                // Null lists are replaced in the source itself, so the view model keeps the empty
                // lists after this call and later code can use them without null checks.
                if (filterDataSource.DimensionFilter.SelectedIndexes == null)
                {
                    filterDataSource.DimensionFilter.SelectedIndexes = new List<int>();
                }

                if (filterDataSource.DimensionFilter.ItemsDimension == null)
                {
                    filterDataSource.DimensionFilter.ItemsDimension = new List<string>();
                }

                // A Filter window's row and a widget's Filter box know their ticked values: the values
                // the filter lists are the unticked ones; with fewer than 7 ticked, written as the values
                // Is_Not_In leaves out, the ticked ones when the row or box excludes.
                if (filterDataSource.DimensionFilter.IsCheckAllDimensions != true)
                {
                    // Example: items A to J with B and C ticked and including gives A and D to J.
                    // With excluding and fewer than seven ticked it gives B and C. When all are
                    // checked, UnSelectedItems keeps whatever value it already had.
                    filterDataSource.UnSelectedItems = filterDataSource.DimensionFilter.ItemsDimension.Where(
                        i => filterDataSource.DimensionFilter.SelectedDimensionValues.Contains(i) != (filterDataSource.DimensionFilter.IsIncludeDimension || filterDataSource.DimensionFilter.SelectedIndexes.Count >= 7)
                        && i != this._nullString && i != this._emptyString).ToList();
                }

                // The indices and items are appended without clearing, on top of whatever the new
                // column starts with.
                viewModelFilter.SelectedIndexes.AddRange(filterDataSource.DimensionFilter.SelectedIndexes);
                viewModelFilter.Source.AddRange(filterDataSource.DimensionFilter.ItemsDimension);

                // itemsCount counts the real values only, with each marker that is present taken
                // off. For example, twelve items including both the null and the blank marker
                // count as ten.
                var itemsCount = filterDataSource.DimensionFilter.ItemsDimension != null
                                     ? filterDataSource.DimensionFilter.ItemsDimension.Count
                                     : 0;
                if (itemsCount != 0)
                {
                    itemsCount = filterDataSource.DimensionFilter.ItemsDimension != null
                                  && filterDataSource.DimensionFilter.ItemsDimension.Contains(
                                      this._nullString)
                                     ? itemsCount - 1
                                     : itemsCount;
                    itemsCount = filterDataSource.DimensionFilter.ItemsDimension != null
                                  && filterDataSource.DimensionFilter.ItemsDimension.Contains(
                                      this._emptyString)
                                     ? itemsCount - 1
                                     : itemsCount;
                }

                // An empty string stands in for a missing text, so the text-match conditions below
                // add "" rather than null.
                if (filterDataSource.DimensionFilter.FilterValue == null)
                {
                    filterDataSource.DimensionFilter.FilterValue = string.Empty;
                }

                // Fewer than seven selections are stored directly. When the selection is not
                // serialized, the unselected items are stored as a Not In list; a row of nothing
                // ticked lists none, as where its list has a (null) item (every row).
                if (filterDataSource.DimensionFilter.SelectedIndexes.Count < 7 && !viewModelFilter.IsSequence)
                {
                    // A serialized selection, or an explicit selection of nothing, is written as
                    // the ticked values themselves.
                    if (filterDataSource.IsSelectedItemsSerialized || (filterDataSource.DimensionFilter.IsCheckAllDimensions == false && filterDataSource.DimensionFilter.SelectedDimensionValues.Count == 0))
                    {
                        viewModelFilter.DimensionFilterInfo.Text.AddRange(
                            filterDataSource.DimensionFilter.SelectedDimensionValues);
                    }
                    else
                    {
                        // Otherwise the unticked values are written with Is_Not_In, matching how
                        // UnSelectedItems was built above for each include or exclude setting.
                        viewModelFilter.DimensionFilterInfo.Text.AddRange(filterDataSource.UnSelectedItems);
                        viewModelFilter.DimensionFilterInfo.Conditions =
                            TextFilterOption.Is_Not_In;
                        // Clearing the flag on the source sends the Inclusion branch below into
                        // its exclusion arm, so Is_Not_In is kept rather than being replaced by
                        // Is_In.
                        filterDataSource.DimensionFilter.IsIncludeDimension = false;
                    }
                }
                else if (filterDataSource.DimensionFilter.ItemsDimension != null
                         && itemsCount != filterDataSource.DimensionFilter.SelectedIndexes.Count)
                {
                    // With seven or more ticked and not every countable item ticked, the unticked
                    // items are stored as excepted values. Unlike the date path, there is no limit
                    // on how many that may be.
                    viewModelFilter.ExceptedValues.Clear();
                    // The position of each item is found with IndexOf, and the null and blank
                    // markers are kept out of the except list.
                    viewModelFilter.ExceptedValues.AddRange(
                        filterDataSource.DimensionFilter.ItemsDimension.Where(
                            i =>
                            !filterDataSource.DimensionFilter.SelectedIndexes.Contains(
                                filterDataSource.DimensionFilter.ItemsDimension.IndexOf(i))
                            && i != this._nullString && i != this._emptyString).Select(i => i).ToList());
                    viewModelFilter.IsExcept = true;
                }
                else
                {
                    // This branch is reached when seven or more are ticked and the count equals
                    // itemsCount. The indices are then grouped, so eight items all ticked form one
                    // range from the first item to the eighth.
                    var sequenceCollection = GetSequenceList(
                        filterDataSource.DimensionFilter.ItemsDimension,
                        filterDataSource.DimensionFilter.SelectedIndexes);
                    // The grouping is stored only when GetSequenceList returned something, and
                    // then it replaces any list the column held.
                    if ((sequenceCollection != null && sequenceCollection.Count > 1)
                        || ((sequenceCollection != null && sequenceCollection.Count == 1)
                            && sequenceCollection[0].AddedValues != null))
                    {
                        viewModelFilter.IsMultipleSequence = true;
                        viewModelFilter.MultipleSequenceList.Clear();
                        viewModelFilter.MultipleSequenceList.AddRange(sequenceCollection);
                    }
                }

                // Only the Inclusion condition uses the ticked lists; the four text-match
                // conditions below replace Text with the typed value.
                if (filterDataSource.DimensionFilter.SelectedDimensionCondition
                    == ResourceWrapper.UserControlMultipleSelectionComboBoxInclusion)
                {
                    // IsIncludeDimension may already have been cleared above for small
                    // unserialized selections, which leads here to the Not_In arm.
                    if (filterDataSource.DimensionFilter.IsIncludeDimension)
                    {
                        viewModelFilter.DimensionFilterInfo.Conditions = TextFilterOption.Is_In;
                        // A Boolean column on this path adds the single chosen Boolean text
                        // instead of any list.
                        if (filterDataSource.SelectedSchema.DataType == "Boolean"
                            && filterDataSource.DimensionFilter.SelectedBoolean != null)
                        {
                            viewModelFilter.DimensionFilterInfo.Text.Add(
                                filterDataSource.DimensionFilter.SelectedBoolean);
                        }
                        else if (viewModelFilter.IsSequence || viewModelFilter.IsExcept || viewModelFilter.IsMultipleSequence)
                        {
                            // For range or except encodings, a serialized selection adds the
                            // ticked values and an unserialized one adds the unticked values.
                            if (filterDataSource.IsSelectedItemsSerialized)
                            {
                                viewModelFilter.DimensionFilterInfo.Text.AddRange(
                                    filterDataSource.DimensionFilter.SelectedDimensionValues);
                            }
                            else
                            {
                                // The unticked list flips the condition to Is_Not_In, except when
                                // the column already uses ExceptedValues, where Is_In is kept.
                                viewModelFilter.DimensionFilterInfo.Text.AddRange(
                                    filterDataSource.UnSelectedItems);
                                if (!viewModelFilter.IsExcept)
                                {
                                    viewModelFilter.DimensionFilterInfo.Conditions =
                                        TextFilterOption.Is_Not_In;
                                }
                            }
                        }

                        // Previously selected items are appended only when they are missing, so
                        // Text stays free of duplicates from that list.
                        if (filterDataSource.PrevSelectedItems.Count > 0)
                        {
                            foreach (var item in from item in filterDataSource.PrevSelectedItems
                                                 where !viewModelFilter.DimensionFilterInfo.Text.Contains(item)
                                                 select item)
                            {
                                viewModelFilter.DimensionFilterInfo.Text.Add(item);
                            }
                        }
                    }
                    else
                    {
                        // The exclusion arm mirrors the inclusion arm with the conditions swapped.
                        viewModelFilter.DimensionFilterInfo.Conditions = TextFilterOption.Is_Not_In;
                        if (filterDataSource.SelectedSchema.DataType == "Boolean"
                            && filterDataSource.DimensionFilter.SelectedBoolean != null)
                        {
                            viewModelFilter.DimensionFilterInfo.Text.Add(
                                filterDataSource.DimensionFilter.SelectedBoolean);
                        }
                        else if (viewModelFilter.IsSequence || viewModelFilter.IsExcept || viewModelFilter.IsMultipleSequence)
                        {
                            if (filterDataSource.IsSelectedItemsSerialized)
                            {
                                viewModelFilter.DimensionFilterInfo.Text.AddRange(
                                    filterDataSource.DimensionFilter.SelectedDimensionValues);
                            }
                            else
                            {
                                viewModelFilter.DimensionFilterInfo.Text.AddRange(
                                    filterDataSource.UnSelectedItems);
                                // Unticked values under exclusion turn the condition into Is_In
                                // unless the column already uses ExceptedValues.
                                if (!viewModelFilter.IsExcept)
                                {
                                    viewModelFilter.DimensionFilterInfo.Conditions = TextFilterOption.Is_In;
                                }
                            }
                        }

                        // As in the inclusion arm, previous selections are added only when they
                        // are not already in Text.
                        if (filterDataSource.PrevSelectedItems.Count > 0)
                        {
                            foreach (var item in from item in filterDataSource.PrevSelectedItems
                                                 where !viewModelFilter.DimensionFilterInfo.Text.Contains(item)
                                                 select item)
                            {
                                viewModelFilter.DimensionFilterInfo.Text.Add(item);
                            }
                        }
                    }
                }
                else if (filterDataSource.DimensionFilter.SelectedDimensionCondition
                         == ResourceWrapper.UserControlMultipleSelectionComboBoxStartsWith)
                {
                    // Each text match keeps exactly one entry, the typed FilterValue. For example,
                    // Starts_With with "Ab" gives Text ["Ab"]; a condition that matches no branch
                    // keeps the lists built above.
                    viewModelFilter.DimensionFilterInfo.Conditions = TextFilterOption.Starts_With;
                    // Clearing here drops any ticked or unticked values added earlier in this
                    // method.
                    viewModelFilter.DimensionFilterInfo.Text.Clear();
                    viewModelFilter.DimensionFilterInfo.Text.Add(filterDataSource.DimensionFilter.FilterValue);
                }
                else if (filterDataSource.DimensionFilter.SelectedDimensionCondition
                         == ResourceWrapper.UserControlMultipleSelectionComboBoxEndsWith)
                {
                    viewModelFilter.DimensionFilterInfo.Conditions = TextFilterOption.Ends_With;
                    viewModelFilter.DimensionFilterInfo.Text.Clear();
                    viewModelFilter.DimensionFilterInfo.Text.Add(filterDataSource.DimensionFilter.FilterValue);
                }
                else if (filterDataSource.DimensionFilter.SelectedDimensionCondition
                         == ResourceWrapper.UserControlMultipleSelectionComboBoxContains)
                {
                    viewModelFilter.DimensionFilterInfo.Conditions = TextFilterOption.Contains;
                    viewModelFilter.DimensionFilterInfo.Text.Clear();
                    viewModelFilter.DimensionFilterInfo.Text.Add(filterDataSource.DimensionFilter.FilterValue);
                }
                else if (filterDataSource.DimensionFilter.SelectedDimensionCondition
                         == ResourceWrapper.UserControlMultipleSelectionComboBoxNotContains)
                {
                    viewModelFilter.DimensionFilterInfo.Conditions = TextFilterOption.Not_Contains;
                    viewModelFilter.DimensionFilterInfo.Text.Clear();
                    viewModelFilter.DimensionFilterInfo.Text.Add(filterDataSource.DimensionFilter.FilterValue);
                }

                // Top N is read from the dimension part of the dialog and applied after all
                // conditions are set.
                viewModelFilter.IsTop = filterDataSource.DimensionFilter.IsTopEnabled;
                if (viewModelFilter.IsTop)
                {
                    SetTopProperties(filterDataSource.TopFilter, viewModelFilter);
                }

                // The column is returned with the flags and lists that match whichever encoding
                // branch above was taken.
                return viewModelFilter;
            }
        }
    }
}
