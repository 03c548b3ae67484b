/*
 * Drives a date filter dialog for one dashboard column. Once SchemaNode is set, assigning
 * DataEngine queries the column's values and prepares one of two selections. Discrete values such
 * as years, quarters or month names become start and end pick lists. Exact and day-month-year
 * columns become a date window bounded by the column's oldest and newest values. The three check
 * flags choose Range, From or Till, RangeStart rebuilds the end choices, any filter already stored
 * on the schema node is read back into the selection, and FilterInformation turns the current
 * selection into a FilterColumn. SchemaNode must be assigned before DataEngine, and
 * DashboardReport too for day-month-year columns, because the engine setter reads them at once.
 */
namespace DashboardApplication.ViewModel.FieldCustomization
{
    #region Usings
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using DashboardApplication.Helpers;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Base.Filter;
    using Syncfusion.Dashboard.Base.Report;
    using System.Linq;
    using Syncfusion.Dashboard.Base;
    using System.Diagnostics.CodeAnalysis;
    using Prism.Events;
    using System.Globalization;
    #endregion

    /// <summary>
    /// Contains the Range navigator filter view model
    /// </summary>
    public class RangeNavigatorFilterViewModel : ViewModelBase
    {
        #region Private members
        /// <summary>
        /// Contains relational engine instance
        /// </summary>
        private RelationalEngine _dataEngine;

        /// <summary>
        /// Contains the dashboard report object.
        /// </summary>
        private DashboardReport _dashboardReport;

        /// <summary>
        /// Contains the Date format string
        /// </summary>
        private string _dateFormat;

        /// <summary>
        /// Contains end date
        /// </summary>
        private DateTime _endDate;

        /// <summary>
        /// Contains end item source collection
        /// </summary>
        private Collection<string> _endItemSource;

        /// <summary>
        /// Contains the selected date filter type
        /// </summary>
        private DateFilterType _filterType;

        /// <summary>
        /// Contains is day month year schema or not
        /// </summary>
        private bool _isDayMonthYearSchema;

        /// <summary>
        /// Contains is exact date schema or not
        /// </summary>
        private bool _isExactDateSchema;

        /// <summary>
        /// Contains is from checked or not
        /// </summary>
        private bool _isFromChecked;

        /// <summary>
        /// Contains is range checked or not
        /// </summary>
        private bool _isRangeChecked;

        /// <summary>
        /// Contains is till checked or not
        /// </summary>
        private bool _isTillChecked;

        /// <summary>
        /// Contains maximum date
        /// </summary>
        private DateTime _maxDate;

        /// <summary>
        /// Contains minimum date
        /// </summary>
        private DateTime _minDate;

        /// <summary>
        /// Contains original item collection
        /// </summary>
        private Collection<string> _originalItemSourceCollection;

        /// <summary>
        /// Contains range end value
        /// </summary>
        private string _rangeEnd;

        /// <summary>
        /// Contains range start value
        /// </summary>
        private string _rangeStart;

        /// <summary>
        /// Contains selected schema node
        /// </summary>
        private SchemaInfo _schemaNode;

        /// <summary>
        /// Contains to show or hide calender
        /// </summary>
        private bool _showCalendar;

        /// <summary>
        /// Contains start date
        /// </summary>
        private DateTime _startDate;

        /// <summary>
        /// Contains starting value collection
        /// </summary>
        private Collection<string> _startItemSource;

        /// <summary>
        /// Event Publisher instance
        /// </summary>
        private IEventAggregator _eventAggregator;
        #endregion

        /// <summary>
        /// Initializes a new instance of the RangeNavigatorFilterViewModel class.
        /// </summary>
        /// <param name="eventAggregator">Instance of EvenAggregator.</param>
        public RangeNavigatorFilterViewModel(IEventAggregator eventAggregator)
        {
            // Kept only for FilterCommandExecuted, which publishes the dialog result through it
            // when the filter command runs.
            this._eventAggregator = eventAggregator;
            this.FilterCommand = new RelayCommand(this.FilterCommandExecuted);
            // EndItemSource begins empty and is only filled once RangeStart is set and
            // ChangeEndItemSource runs, so a bound end list has a collection from the start.
            this.EndItemSource = new Collection<string>();
            // Range is the default filter type, because the IsRangeChecked setter also sets
            // FilterType to Range when given true.
            this.IsRangeChecked = true;
        }

        #region Public Properties

        /// <summary>
        /// Gets or sets the relational engine instance
        /// </summary>
        public RelationalEngine DataEngine
        {
            get
            {
                return this._dataEngine;
            }

            set
            {
                this._dataEngine = value;
                // Setting the engine runs GenerateFilterCollection, which reads SchemaNode and the
                // exact-date and day-month-year flags, so SchemaNode must already be set.
                // Assigning the same engine again repeats the data query and rebuilds every list.
                this.GenerateFilterCollection();
            }
        }

        /// <summary>
        /// Gets or set the dashboard report object.
        /// </summary>
        public DashboardReport DashboardReport
        {
            get
            {
                return this._dashboardReport;
            }

            set
            {
                this._dashboardReport = value;
            }
        }

        /// <summary>
        /// Gets or sets the date format string
        /// </summary>
        public string DateFormat
        {
            get
            {
                return this._dateFormat;
            }

            set
            {
                this._dateFormat = value;
            }
        }

        /// <summary>
        /// Gets or sets the end date
        /// </summary>
        public DateTime EndDate
        {
            get
            {
                return this._endDate;
            }

            set
            {
                this._endDate = value;
                this.OnPropertyChanged("EndDate");
            }
        }

        /// <summary>
        /// Gets or sets the end value item collection
        /// </summary>
        public Collection<string> EndItemSource
        {
            get
            {
                return this._endItemSource;
            }

            set
            {
                // The whole collection is replaced rather than edited, so one change notification
                // tells bindings to reread the list.
                this._endItemSource = value;
                this.OnPropertyChanged("EndItemSource");
            }
        }

        /// <summary>
        /// Gets or sets the filter command
        /// </summary>
        public RelayCommand FilterCommand { get; set; }

        /// <summary>
        /// Gets the filter information
        /// </summary>
        public FilterColumn FilterInformation
        {
            get
            {
                // Each read builds a new FilterColumn from the current selection, and it also sets
                // IsFilter on SchemaNode, so reading this property changes the schema node.
                FilterColumn filterColumn = new FilterColumn();
                this.SchemaNode.IsFilter = true;
                filterColumn.ColumnInfo = this.SchemaNode;
                filterColumn.DateFilterInfo = new DateFilter();
                filterColumn.DateFilterInfo.DateFormat = this.SchemaNode.DateTimeFormat;
                // Discrete-value columns are filtered by an explicit list of chosen values, while
                // exact-date columns are filtered by start and end date strings.
                if (!this.IsExactDateSchema)
                {
                    List<string> list = new List<string>();
                    switch (this.FilterType)
                    {
                        case DateFilterType.Range:
                            //// Generate list for range
                            int startindex = this.OriginalItemSourceCollection.IndexOf(this.RangeStart);
                            int endindex = this.OriginalItemSourceCollection.IndexOf(this.RangeEnd);

                            // A start value missing from the list gives index -1 and an empty
                            // list. A missing end value also gives -1, so the loop adds nothing.
                            if (startindex >= 0)
                            {
                                for (int i = startindex; i <= endindex; i++)
                                {
                                    list.Add(OriginalItemSourceCollection[i]);
                                }
                            }

                            break;
                        case DateFilterType.From:
                            //// Generate list for from date
                            int startindexTilldate = this.OriginalItemSourceCollection.IndexOf(this.RangeStart);
                            int lastindexfromDate = this.OriginalItemSourceCollection.Count - 1;

                            if (startindexTilldate >= 0)
                            {
                                for (int i = startindexTilldate; i <= lastindexfromDate; i++)
                                {
                                    list.Add(this.OriginalItemSourceCollection[i]);
                                }
                            }

                            break;
                        case DateFilterType.Till:
                            //// Generate list for till date
                            int lastindextilldate = this.OriginalItemSourceCollection.IndexOf(this.RangeEnd);
                            for (int i = 0; i <= lastindextilldate; i++)
                            {
                                list.Add(this.OriginalItemSourceCollection[i]);
                            }

                            break;
                    }

                    // The list goes with the Update action and the chosen type. The target list is
                    // cleared first, so it holds only this selection.
                    filterColumn.DateFilterInfo.Action = FilterColumnAction.Update;
                    filterColumn.DateFilterInfo.ExactDateFilterType = this.FilterType;
                    filterColumn.DateFilterInfo.DateFilterList.Clear();
                    filterColumn.DateFilterInfo.DateFilterList.AddRange(list);
                }
                else
                {
                    // Exact-date filters carry dates rather than a value list, and the time part
                    // is not shown.
                    filterColumn.DateFilterInfo.IsExactDate = true;
                    filterColumn.DateFilterInfo.IsShowtime = false;
                    filterColumn.DateFilterInfo.DateFilterType = InitialDateType.DateTime;
                    filterColumn.DateFilterInfo.ExactDateFilterType = this.FilterType;
                    //// Set format for Exact Date
                    string dateformat = this.DataEngine.ConnectionType == ConnectionProviderType.SqliteDb ? "yyyy-MM-dd HH:mm:ss" : "yyyy-MM-dd HH:mm:ss.fff";
                    switch (this.FilterType)
                    {
                        case DateFilterType.Range:
                            filterColumn.DateFilterInfo.StartDate = this.StartDate.ToString(dateformat, CultureInfo.InvariantCulture);
                            filterColumn.DateFilterInfo.EndDate = this.EndDate.ToString(dateformat, CultureInfo.InvariantCulture);
                            break;
                        // From sets only the start string and Till only the end string, leaving
                        // the other as the DateFilter object has it.
                        case DateFilterType.From:
                            filterColumn.DateFilterInfo.StartDate = this.StartDate.ToString(dateformat, CultureInfo.InvariantCulture);
                            break;
                        case DateFilterType.Till:
                            filterColumn.DateFilterInfo.EndDate = this.EndDate.ToString(dateformat, CultureInfo.InvariantCulture);
                            break;
                    }
                }

                return filterColumn;
            }
        }

        /// <summary>
        /// Gets or sets the selected date filter type
        /// </summary>
        public DateFilterType FilterType
        {
            get
            {
                return this._filterType;
            }

            set
            {
                // No change notification is raised here. The type is normally set through the
                // three check flags, which notify for themselves.
                this._filterType = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is day month year schema
        /// </summary>
        public bool IsDayMonthYearSchema
        {
            get
            {
                return this._isDayMonthYearSchema;
            }

            set
            {
                this._isDayMonthYearSchema = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is exact date schema
        /// </summary>
        public bool IsExactDateSchema
        {
            get
            {
                return this._isExactDateSchema;
            }

            set
            {
                this._isExactDateSchema = value;
                this.OnPropertyChanged("IsExactDateSchema");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is from checked
        /// </summary>
        public bool IsFromChecked
        {
            get
            {
                return this._isFromChecked;
            }

            set
            {
                this._isFromChecked = value;
                // Only true changes FilterType. Clearing a flag neither changes the type nor
                // clears the other flags, so callers set all three flags explicitly.
                if (value)
                {
                    this.FilterType = DateFilterType.From;
                }

                this.OnPropertyChanged("IsFromChecked");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is range checked
        /// </summary>
        public bool IsRangeChecked
        {
            get
            {
                return this._isRangeChecked;
            }

            set
            {
                this._isRangeChecked = value;
                if (value)
                {
                    this.FilterType = DateFilterType.Range;
                }

                this.OnPropertyChanged("IsRangeChecked");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is till checked
        /// </summary>
        public bool IsTillChecked
        {
            get
            {
                return this._isTillChecked;
            }

            set
            {
                this._isTillChecked = value;
                if (value)
                {
                    this.FilterType = DateFilterType.Till;
                    // For discrete-value columns, choosing Till resets RangeStart to the first
                    // value. Through ChangeEndItemSource that offers every value as an end choice
                    // and moves RangeEnd to the last one. StartItemSource must hold at least one
                    // value here, because First throws on an empty collection.
                    if (!this.IsDayMonthYearSchema && !this.IsExactDateSchema)
                    {
                        this.RangeStart = this.StartItemSource.First();
                    }
                }

                this.OnPropertyChanged("IsTillChecked");
            }
        }

        /// <summary>
        /// Gets or sets the maximum date
        /// </summary>
        public DateTime MaxDate
        {
            get
            {
                return this._maxDate;
            }

            set
            {
                this._maxDate = value;
                this.OnPropertyChanged("MaxDate");
            }
        }

        /// <summary>
        /// Gets or sets the minimum date
        /// </summary>
        public DateTime MinDate
        {
            get
            {
                return this._minDate;
            }

            set
            {
                this._minDate = value;
                this.OnPropertyChanged("MinDate");
            }
        }

        /// <summary>
        /// Gets or sets the range end value
        /// </summary>
        public string RangeEnd
        {
            get
            {
                return this._rangeEnd;
            }

            set
            {
                this._rangeEnd = value;
                this.OnPropertyChanged("RangeEnd");
            }
        }

        /// <summary>
        /// Gets or sets the range start
        /// </summary>
        public string RangeStart
        {
            get
            {
                return this._rangeStart;
            }

            set
            {
                this._rangeStart = value;
                // A new start rebuilds the end choices and resets RangeEnd, so RangeStart must be
                // set before RangeEnd or the end value is overwritten.
                this.ChangeEndItemSource();
                this.OnPropertyChanged("RangeStart");
            }
        }

        /// <summary>
        /// Gets or sets the selected schema node
        /// </summary>
        public SchemaInfo SchemaNode
        {
            get
            {
                return this._schemaNode;
            }

            set
            {
                this._schemaNode = value;
                // A null node leaves every flag and format as it was.
                if (this._schemaNode != null)
                {
                    // ExactDate, DayMonthYear, MMddyyyyTHmmssfff and ddMMyyyyTHmmssfffZ all count
                    // as exact-date columns. Day-month-year covers only DayMonthYear and
                    // MMddyyyyTHmmssfff, so those two set both flags.
                    this.IsExactDateSchema = this._schemaNode.DateTimeFormat == DateTimeFormat.ExactDate
                        || this._schemaNode.DateTimeFormat == DateTimeFormat.DayMonthYear
                        || this._schemaNode.DateTimeFormat == DateTimeFormat.MMddyyyyTHmmssfff
                        || this._schemaNode.DateTimeFormat == DateTimeFormat.ddMMyyyyTHmmssfffZ;
                    this.IsDayMonthYearSchema = this._schemaNode.DateTimeFormat == DateTimeFormat.DayMonthYear
                        || this._schemaNode.DateTimeFormat == DateTimeFormat.MMddyyyyTHmmssfff;
                    // MMddyyyyTHmmssfff reads month first and every other format reads day first.
                    // GetStartAndEndDate parses stored list values with this pattern.
                    this.DateFormat = this._schemaNode.DateTimeFormat == DateTimeFormat.MMddyyyyTHmmssfff ? "MM/dd/yyyy" : "dd/MM/yyyy";
                    // Every day-month-year schema is also an exact-date schema, so the calendar is
                    // shown exactly when IsExactDateSchema is true.
                    this.ShowCalendar = this.IsExactDateSchema || this.IsDayMonthYearSchema;
                }
            }
        }

        /// <summary>
        /// Gets or sets the value to show or hide calendar
        /// </summary>
        public bool ShowCalendar
        {
            get
            {
                return this._showCalendar;
            }

            set
            {
                this._showCalendar = value;
            }
        }

        /// <summary>
        /// Gets or sets the start date
        /// </summary>
        public DateTime StartDate
        {
            get
            {
                return this._startDate;
            }

            set
            {
                this._startDate = value;
                this.OnPropertyChanged("StartDate");
            }
        }

        /// <summary>
        /// Gets or sets the starting value item collection
        /// </summary>
        public Collection<string> StartItemSource
        {
            get
            {
                return this._startItemSource;
            }

            set
            {
                this._startItemSource = value;
                this.OnPropertyChanged("StartItemSource");
            }
        }

        /// <summary>
        /// Gets or sets the data table
        /// </summary>
        public DataTable Table { get; set; }

        /// <summary>
        /// Gets or sets the OriginalItemSourceCollection property
        /// </summary>
        public Collection<string> OriginalItemSourceCollection
            {
                get
                {
                    return this._originalItemSourceCollection;
                }

                set
                {
                    this._originalItemSourceCollection = value;
                    this.OnPropertyChanged("OriginalItemSourceCollection");
                }
            }
        #endregion

        #region Public Methods

        /// <summary>
        /// Sets the selected item while changes has been done in filter info.
        /// </summary>
        public void SetSelectedItem()
        {
            // A stored selection is restored only when the schema node holds a non-empty date
            // value list. Otherwise the start falls back to the first available value.
            if (this.SchemaNode.FilterInfo != null && this.SchemaNode.FilterInfo.DateFilterInfo != null && this.SchemaNode.FilterInfo.DateFilterInfo.DateFilterList != null && this.SchemaNode.FilterInfo.DateFilterInfo.DateFilterList.Count > 0)
            {
                switch (this.SchemaNode.FilterInfo.DateFilterInfo.ExactDateFilterType)
                {
                    case DateFilterType.Range:
                        // All three flags are set in each case because their setters do not clear
                        // one another. RangeStart is assigned before RangeEnd because setting
                        // RangeStart resets RangeEnd through ChangeEndItemSource.
                        this.IsRangeChecked = true;
                        this.IsFromChecked = false;
                        this.IsTillChecked = false;
                        this.RangeStart = this.SchemaNode.FilterInfo.DateFilterInfo.DateFilterList.First();
                        this.RangeEnd = this.SchemaNode.FilterInfo.DateFilterInfo.DateFilterList.Last();
                        break;
                    case DateFilterType.From:
                        this.IsRangeChecked = false;
                        this.IsFromChecked = true;
                        this.IsTillChecked = false;
                        // For From, the last stored value becomes RangeEnd, and a From list ends
                        // with the column's last value.
                        this.RangeStart = this.SchemaNode.FilterInfo.DateFilterInfo.DateFilterList.First();
                        this.RangeEnd = this.SchemaNode.FilterInfo.DateFilterInfo.DateFilterList.Last();
                        break;
                    case DateFilterType.Till:
                        this.IsRangeChecked = false;
                        this.IsFromChecked = false;
                        this.IsTillChecked = true;
                        // Setting IsTillChecked to true has already moved RangeStart to the first
                        // value for discrete columns. This assignment sets it to the stored first
                        // entry, which in a Till list is that same first value.
                        this.RangeStart = this.SchemaNode.FilterInfo.DateFilterInfo.DateFilterList.First();
                        this.RangeEnd = this.SchemaNode.FilterInfo.DateFilterInfo.DateFilterList.Last();
                        break;
                }
            }
            else if (this.StartItemSource != null && this.StartItemSource.Count > 0)
            {
                // With no stored filter, the start defaults to the first value and
                // ChangeEndItemSource moves the end to the last value, so the whole range is
                // selected.
                this.RangeStart = this.StartItemSource.First();
            }
        }

        #region Private Methods
        /// <summary>
        /// Changes the item source for end value.
        /// </summary>
        private void ChangeEndItemSource()
        {
            // RangeEnd is cleared first so an old end never outlives a new start. It stays null
            // when no end choices are built.
            Collection<string> itemSource = new Collection<string>();
            this.RangeEnd = null;
            // SchemaNode must be non-null, because every RangeStart assignment reaches this
            // switch.
            switch (this.SchemaNode.DateTimeFormat)
            {
                // For these discrete formats, the end choices are the start value and everything
                // after it in StartItemSource. For example, [Q1, Q2, Q3, Q4] with start Q2 gives
                // [Q2, Q3, Q4] and RangeEnd Q4. Every other format leaves the end list empty and
                // RangeEnd null.
                case DateTimeFormat.Year:
                case DateTimeFormat.Quarter:
                case DateTimeFormat.Quarteryear:
                case DateTimeFormat.MonthName:
                case DateTimeFormat.HedaerMonthyear:
                    int startindex = this.StartItemSource.IndexOf(this.RangeStart);
                    if (startindex >= 0)
                    {
                        for (int i = startindex; i < this.StartItemSource.Count; i++)
                        {
                            itemSource.Add(this.StartItemSource[i]);
                        }
                    }

                    break;
                case DateTimeFormat.DayMonthYear:
                    break;
                case DateTimeFormat.AcoreHebrewDate:
                    break;
                case DateTimeFormat.MMddyyyyTHmmssfff:
                    break;
            }

            this.EndItemSource = itemSource;
            if (this.EndItemSource.Count > 0)
            {
                this.RangeEnd = this.EndItemSource.Last();
            }
        }

        /// <summary>
        /// Invokes when filterCommand executed.
        /// </summary>
        /// <param name="param">Instance of command parameter.</param>
        private void FilterCommandExecuted(object param)
        {
            // IsCreated is true only when the command parameter equals "Ok", compared
            // case-sensitively for strings. A null or any other parameter is reported as not
            // created.
            this._eventAggregator.GetEvent<FieldCustomizationExecution>().Publish(new FieldCustomizationEventArgs() { IsCreated = param != null && param.Equals("Ok") });
        }

        /// <summary>
        /// Generates the filter collection.
        /// </summary>
        private void GenerateFilterCollection()
        {
            // Discrete columns get a value list. Exact-date and day-month-year columns get a min
            // and max date window instead.
            if (!this.IsExactDateSchema && !this.IsDayMonthYearSchema)
            {
                this.StartItemSource = this.GetItemSourceForServerMode();
                // Both properties refer to one collection instance, so the positions
                // FilterInformation looks up are the positions of the values offered as start
                // choices.
                this.OriginalItemSourceCollection = this.StartItemSource;
                this.SetSelectedItem();
            }
            else
            {
                this.SetExactDateFilterInfo();
            }
        }

        /// <summary>
        /// Gets the item source for server mode.
        /// </summary>
        /// <returns>Returns item source</returns>
        private Collection<string> GetItemSourceForServerMode()
        {
            Collection<string> dimensionValues = new Collection<string>();
            // Without a schema node, an engine or its server-mode provider, an empty collection is
            // returned and the pick lists become empty.
            if (this.SchemaNode != null && this.DataEngine != null && this.DataEngine.ServerModeDataProvider != null)
            {
                // The ascending sort is set on the clone rather than on SchemaNode itself. Index
                // ranges in FilterInformation and ChangeEndItemSource only match value ranges when
                // the values arrive in that order.
                SchemaInfo selectedSchemaInfo = this.SchemaNode.Clone() as SchemaInfo;
                selectedSchemaInfo.SortDirection = SortDirection.Ascending;
                List<SchemaInfo> columnSchemaInfo = new List<SchemaInfo>() { selectedSchemaInfo };
                // Only this one column is requested from the main source.
                DataTable tempDataTable = this.DataEngine.GetDataFromMainSource(null, columnSchemaInfo);
                return this.GetDimensionValues(tempDataTable, selectedSchemaInfo, dimensionValues);
            }

            return dimensionValues;
        }

        /// <summary>
        /// Gets the dimension values.
        /// </summary>
        /// <param name="tempDataTable">Instance of temporary data table.</param>
        /// <param name="selectedSchemaInfo">Instance of selected schema info</param>
        /// <param name="dimensionValues">Exact date values</param>
        /// <returns>Returns GetDimensionValues</returns>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private Collection<string> GetDimensionValues(DataTable tempDataTable, SchemaInfo selectedSchemaInfo, Collection<string> dimensionValues)
        {
            // A null table returns the passed collection unchanged.
            if (tempDataTable != null)
            {
                // The count of skipped values is kept across the loop. After 1000 null, empty or
                // "0" values have been met, reading stops, and any later rows are not added even
                // if they hold valid values.
                int nullValuecount = 0;
                switch (selectedSchemaInfo.DateTimeFormat)
                {
                    case DateTimeFormat.Year:
                        foreach (DataRow tempRow in tempDataTable.AsEnumerable())
                        {
                            if (nullValuecount >= 1000)
                            {
                                break;
                            }

                            // A value is kept only when it is not DBNull and its invariant text is
                            // neither empty nor "0". For example, a year of 0 is skipped and adds
                            // one to the count.
                            if (!(tempRow[0] is DBNull) && !string.IsNullOrEmpty(Convert.ToString(tempRow[0], CultureInfo.InvariantCulture)) && Convert.ToString(tempRow[0], CultureInfo.InvariantCulture) != "0")
                            {
                                dimensionValues.Add(Convert.ToString(tempRow[0], CultureInfo.InvariantCulture));
                            }
                            else
                            {
                                nullValuecount = nullValuecount + 1;
                            }
                        }

                        return dimensionValues;
                    // The Quarter, day-month-year and default branches repeat the same skip rule
                    // and the same 1000 limit.
                    case DateTimeFormat.Quarter:
                        foreach (DataRow tempRow in tempDataTable.AsEnumerable())
                        {
                            if (nullValuecount >= 1000)
                            {
                                break;
                            }

                            if (!(tempRow[0] is DBNull) && !string.IsNullOrEmpty(Convert.ToString(tempRow[0], CultureInfo.InvariantCulture)) && Convert.ToString(tempRow[0], CultureInfo.InvariantCulture) != "0")
                            {
                                dimensionValues.Add(Convert.ToString(tempRow[0], CultureInfo.InvariantCulture));
                            }
                            else
                            {
                                nullValuecount = nullValuecount + 1;
                            }
                        }

                        return dimensionValues;
                    case DateTimeFormat.DayMonthYear:
                    case DateTimeFormat.MMddyyyyTHmmssfff:
                        foreach (DataRow tempRow in tempDataTable.AsEnumerable())
                        {
                            if (nullValuecount >= 1000)
                            {
                                break;
                            }

                            if (!(tempRow[0] is DBNull) && !string.IsNullOrEmpty(Convert.ToString(tempRow[0], CultureInfo.InvariantCulture)) && Convert.ToString(tempRow[0], CultureInfo.InvariantCulture) != "0")
                            {
                                dimensionValues.Add(Convert.ToString(tempRow[0], CultureInfo.InvariantCulture));
                            }
                            else
                            {
                                nullValuecount = nullValuecount + 1;
                            }
                        }

                        return dimensionValues;
                    default:
                        foreach (DataRow tempRow in tempDataTable.AsEnumerable())
                        {
                            if (nullValuecount >= 1000)
                            {
                                break;
                            }

                            if (!(tempRow[0] is DBNull) && !string.IsNullOrEmpty(Convert.ToString(tempRow[0], CultureInfo.InvariantCulture)) && Convert.ToString(tempRow[0], CultureInfo.InvariantCulture) != "0")
                            {
                                // This branch stores tempRow[0].ToString(), which uses the current
                                // culture, while the test above uses invariant text.
                                dimensionValues.Add(tempRow[0].ToString());
                            }
                            else
                            {
                                nullValuecount = nullValuecount + 1;
                            }
                        }

                        return dimensionValues;
                }
            }

            return dimensionValues;
        }

        /// <summary>
        /// Sets the exact date filter.
        /// </summary>
        private void SetExactDateFilterInfo()
        {
            // Without a schema node or an engine, MinDate, MaxDate, StartDate and EndDate keep
            // their current values.
            if (this.SchemaNode != null && this.DataEngine != null)
            {
                List<SchemaInfo> columnSchemaInfo = new List<SchemaInfo>();
                SchemaInfo tempSchemaNode = this.SchemaNode.Clone() as SchemaInfo;
                // The clone is queried at exact-date granularity whatever the column's own format
                // is, so the table holds full date values to take the minimum and maximum from.
                tempSchemaNode.DateTimeFormat = DateTimeFormat.ExactDate;
                columnSchemaInfo.Add(tempSchemaNode);
                // The custom date flag is switched off on the clone only, before the query.
                if (tempSchemaNode.IsCustomDateApplied)//// If Boolean equals to True, set it to False
                {
                    tempSchemaNode.IsCustomDateApplied = false;
                }

                DataTable tempTable = this.DataEngine.GetDataFromMainSource(null, columnSchemaInfo);
                // FilterDetails clears columnSchemaInfo when it finishes.
                this.FilterDetails(tempTable, columnSchemaInfo);
            }
        }

        /// <summary>
        /// Filters the details.
        /// </summary>
        /// <param name="tempTable">Instance of Data table</param>
        /// <param name="schemaInfos">SchemaInfos for the filter</param>
        private void FilterDetails(DataTable tempTable, List<SchemaInfo> schemaInfos)
        {
            if (tempTable != null)
            {
                DataView filteredDt = new DataView(tempTable);
                string schemaname = this.SchemaNode.UniqueColumnName;
                // The column name is escaped for a DataView filter expression before it is put in
                // brackets. The filter keeps rows whose value in that column is not null.
                schemaname = Syncfusion.Dashboard.Base.SsasUtility.AppendEscapeCharacter(schemaname);
                filteredDt.RowFilter = "[" + schemaname + "] IS NOT NULL OR [" + schemaname + "] = ''";
                schemaname = Syncfusion.Dashboard.Base.SsasUtility.RemoveEscapeCharacter(schemaname);
                tempTable = filteredDt.ToTable();
                // AcceptChanges marks the copied rows as unchanged.
                tempTable.AcceptChanges();
                if (tempTable != null)
                {
                    // Max and Min compare the raw column objects, and the results pass through
                    // invariant text to DateTime.Parse. If no row has a value, Max and Min of the
                    // object sequence return null, Convert.ToString turns that into an empty
                    // string, and the previous MinDate and MaxDate are kept.
                    string max = Convert.ToString(tempTable.Rows.Cast<DataRow>().Where(i => i != null && i[this.SchemaNode.UniqueColumnName] != null && !i[this.SchemaNode.UniqueColumnName].Equals(DBNull.Value)).Select(i => i[this.SchemaNode.UniqueColumnName]).Max(), CultureInfo.InvariantCulture);
                    string min = Convert.ToString(tempTable.Rows.Cast<DataRow>().Where(i => i != null && i[this.SchemaNode.UniqueColumnName] != null && !i[this.SchemaNode.UniqueColumnName].Equals(DBNull.Value)).Select(i => i[this.SchemaNode.UniqueColumnName]).Min(), CultureInfo.InvariantCulture);
                    this.MinDate = string.IsNullOrEmpty(min) ? this.MinDate : DateTime.Parse(min, CultureInfo.InvariantCulture);
                    this.MaxDate = string.IsNullOrEmpty(max) ? this.MaxDate : DateTime.Parse(max, CultureInfo.InvariantCulture);
                    if (this.IsDayMonthYearSchema)
                    {
                        Collection<string> itemSourceCollection = new Collection<string>();
                        // For day-month-year columns, when the active report is not the filter
                        // layout, the value list is read by querying every row and column element
                        // of the active report. Otherwise the single exact-date column list is
                        // queried. DashboardReport must be set before DataEngine for this path.
                        if (this.DashboardReport.ActiveReport.ReportName != this.DashboardReport.FilterLayout.FilterName)
                        {
                            List<SchemaInfo> allElements = this.DashboardReport.ActiveReport.RowElements.Concat(this.DashboardReport.ActiveReport.ColumnElements).ToList();
                            tempTable = this.DataEngine.GetDataFromMainSource(null, allElements);
                        }
                        else
                        {
                            tempTable = this.DataEngine.GetDataFromMainSource(null, schemaInfos);
                        }

                        // The column is read by its UniqueColumnName, so the queried table must
                        // contain a column of that name.
                        this.ItemSourceForDayMonthYearSchema(tempTable, itemSourceCollection);
                    }
                }

                // The dates are set even when the table has no rows. The schema list owned by
                // SetExactDateFilterInfo is then cleared.
                this.GetStartAndEndDate();
                schemaInfos.Clear();
            }
        }

        /// <summary>
        /// Generates the item source for day month year schema.
        /// </summary>
        /// <param name="tempTable">Temp data table</param>
        /// <param name="itemSource">Instance of item source.</param>
        private void ItemSourceForDayMonthYearSchema(DataTable tempTable, Collection<string> itemSource)
        {
            // Values are kept in table order and duplicates stay in the list. Null, DBNull and
            // empty values are dropped, and the rest are stored as invariant text.
            foreach (object t in tempTable.AsEnumerable().Select(r => r.Field<object>(this.SchemaNode.UniqueColumnName)).ToList())
            {
                if (!(t is DBNull) && t != null && !string.IsNullOrEmpty(Convert.ToString(t, CultureInfo.InvariantCulture)))
                {
                    itemSource.Add(Convert.ToString(t, CultureInfo.InvariantCulture));
                }
            }

            // On this path only OriginalItemSourceCollection is replaced, and StartItemSource is
            // left as it was.
            this.OriginalItemSourceCollection = itemSource;
        }

        /// <summary>
        /// Gets the start and end date.
        /// </summary>
        private void GetStartAndEndDate()
        {
            // A stored exact-date or day-month-year filter is read back into the date window. In
            // every other case the whole window from MinDate to MaxDate is selected.
            if (this.SchemaNode.FilterInfo != null && this.SchemaNode.FilterInfo.DateFilterInfo != null)
            {
                if (this.SchemaNode.FilterInfo.DateFilterInfo.IsExactDate || this.SchemaNode.FilterInfo.DateFilterInfo.DateFormat == DateTimeFormat.DayMonthYear || this.SchemaNode.FilterInfo.DateFilterInfo.DateFormat == DateTimeFormat.MMddyyyyTHmmssfff)
                {
                    // This is the same format choice FilterInformation uses to write these
                    // strings. ParseExact throws FormatException when a stored string does not
                    // match it exactly.
                    string dateFormat = this.DataEngine.ConnectionType == ConnectionProviderType.SqliteDb ? "yyyy-MM-dd HH:mm:ss" : "yyyy-MM-dd HH:mm:ss.fff";
                    this.FilterType = this.SchemaNode.FilterInfo.DateFilterInfo.ExactDateFilterType;
                    // Exact-date filters store start and end strings. Day-month-year filters store
                    // a value list whose first and last entries are parsed with DateFormat.
                    if (this.SchemaNode.FilterInfo.DateFilterInfo.IsExactDate)
                    {
                        switch (this.FilterType)
                        {
                            case DateFilterType.Range:
                                this.StartDate = DateTime.ParseExact(this.SchemaNode.FilterInfo.DateFilterInfo.StartDate, dateFormat, CultureInfo.InvariantCulture);
                                this.EndDate = DateTime.ParseExact(this.SchemaNode.FilterInfo.DateFilterInfo.EndDate, dateFormat, CultureInfo.InvariantCulture);
                                this.IsRangeChecked = true;
                                this.IsFromChecked = false;
                                this.IsTillChecked = false;
                                break;
                            case DateFilterType.From:
                                this.StartDate = DateTime.ParseExact(this.SchemaNode.FilterInfo.DateFilterInfo.StartDate, dateFormat, CultureInfo.InvariantCulture);
                                // From leaves the end at the newest date in the column, and Till
                                // starts from the oldest.
                                this.EndDate = this.MaxDate;
                                this.IsRangeChecked = false;
                                this.IsFromChecked = true;
                                this.IsTillChecked = false;
                                break;
                            case DateFilterType.Till:
                                this.StartDate = this.MinDate;
                                this.EndDate = DateTime.ParseExact(this.SchemaNode.FilterInfo.DateFilterInfo.EndDate, dateFormat, CultureInfo.InvariantCulture);
                                this.IsRangeChecked = false;
                                this.IsFromChecked = false;
                                this.IsTillChecked = true;
                                break;
                        }
                    }
                    else
                    {
                        // An empty stored list leaves StartDate and EndDate as they are before the
                        // clamping below.
                        if (this.SchemaNode.FilterInfo.DateFilterInfo.DateFilterList.Count > 0)
                        {
                            string startValue = this.SchemaNode.FilterInfo.DateFilterInfo.DateFilterList.First();
                            string endValue = this.SchemaNode.FilterInfo.DateFilterInfo.DateFilterList.Last();
                            this.FilterType = this.SchemaNode.FilterInfo.DateFilterInfo.ExactDateFilterType;
                            switch (this.FilterType)
                            {
                                case DateFilterType.Range:
                                    // DateFormat decides the meaning of a value. For example,
                                    // "05/03/2021" is 5 March with dd/MM/yyyy and 3 May with
                                    // MM/dd/yyyy.
                                    this.StartDate = DateTime.ParseExact(startValue, this.DateFormat, CultureInfo.InvariantCulture);
                                    this.EndDate = DateTime.ParseExact(endValue, this.DateFormat, CultureInfo.InvariantCulture);
                                    this.IsRangeChecked = true;
                                    this.IsFromChecked = false;
                                    this.IsTillChecked = false;
                                    break;
                                case DateFilterType.From:
                                    this.StartDate = DateTime.ParseExact(startValue, this.DateFormat, CultureInfo.InvariantCulture);
                                    this.EndDate = this.MaxDate;
                                    this.IsRangeChecked = false;
                                    this.IsFromChecked = true;
                                    this.IsTillChecked = false;
                                    break;
                                case DateFilterType.Till:
                                    this.StartDate = this.MinDate;
                                    this.EndDate = DateTime.ParseExact(endValue, this.DateFormat, CultureInfo.InvariantCulture);
                                    this.IsRangeChecked = false;
                                    this.IsFromChecked = false;
                                    this.IsTillChecked = true;
                                    break;
                            }
                        }
                    }

                    // Both dates are clamped into the window from MinDate to MaxDate, and a date
                    // outside it falls to the nearer bound. For example, with a window from
                    // 2020-01-01 to 2020-12-31, a stored start of 2019-06-01 becomes 2020-01-01,
                    // while an end of 2020-06-30 is kept.
                    this.StartDate = this.MinDate <= this.StartDate && this.StartDate <= this.MaxDate ? this.StartDate : this.MinDate;
                    this.EndDate = this.MinDate <= this.EndDate && this.EndDate <= this.MaxDate ? this.EndDate : this.MaxDate;
                    return;
                }
            }

            // With no stored exact-date or day-month-year filter, the whole window between the
            // oldest and newest dates is selected.
            this.StartDate = this.MinDate;
            this.EndDate = this.MaxDate;
        }

        #endregion
        #endregion
    }

    /// <summary>
    /// Represents class for field cutomization execution
    /// </summary>
    public class FieldCustomizationExecution : Prism.Events.PubSubEvent<FieldCustomizationEventArgs>
    {
    }
}
