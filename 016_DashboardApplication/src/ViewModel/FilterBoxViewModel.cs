/*
 * Backs a filter box for one column (SchemaNode) of a dashboard widget. Assigning DataEngine
 * starts a background load that fills ItemSource with the column's values, or MinDate and MaxDate
 * for a column with a DateAndTime or TimeAndDate format, and then pre-ticks values from the
 * field's saved FilterInfo or from the rows in Table. That load reads SchemaNode, Table and
 * DashboardReport, so they need to be set before DataEngine. The FilterInfo getter turns the
 * current ticks, include mode and date bounds into a FilterColumn through the Filters helper,
 * folding the null and blank sentinel rows into flags. Separate measure, summary and date-format
 * lists drive the Top N and condition choices, and two commands raise FilterExecuted and
 * TopLevelCompleted.
 */
namespace DashboardApplication.ViewModel
{
    #region Using Namespace
    using DashboardApplication.DataConnection.ViewModel;
    using DashboardApplication.Helpers;
    using DashboardApplication.Localization;
    using DashboardApplication.Modules.SchemaDesigner;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Base.Filter;
    using Syncfusion.Dashboard.Base.Report;
    using Syncfusion.Dashboard.Base.Serialization.DataSources;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Input;
    #endregion

    /// <summary>
    /// One instance holds the state of a single column's filter: its value list and ticks,
    /// exact-date bounds, and Top N and condition choices. HasValidFilter is recomputed by
    /// SetEnableOrDisableOkButton whenever HasCondition, IsTopFilter, IsCheckAll or
    /// HasValidExactDateFilter is set.
    /// </summary>
    public class FilterBoxViewModel : ViewModelBase
    {
        #region Private Members

        /// <summary>
        /// This variable holds the collection of Aggregated Expressions.
        /// </summary>
        private ObservableCollection<SummaryType> _aggregationExpressionSummary = new ObservableCollection<SummaryType>() 
        { 
            (SummaryType)10 
        };

        /// <summary>
        /// This variable holds the collection of column elements.
        /// </summary>
        private ObservableCollection<Syncfusion.Dashboard.Base.Data.SchemaInfo> _columnElements = new ObservableCollection<Syncfusion.Dashboard.Base.Data.SchemaInfo>();

        /// <summary>
        /// This variable holds the collection of condition summaries displayed on the combo box.
        /// </summary>
        private ObservableCollection<SummaryType> _conditionSummaries;

        private RelationalControlType _controlType;

        private string _customText;

        /// <summary>
        /// Engine through which the value lists and min/max dates are queried. It is only assigned
        /// through the DataEngine setter, which also starts loading.
        /// </summary>
        private Syncfusion.Dashboard.Base.Engine.RelationalEngine _dataEngine;

        /// <summary>
        /// This variable holds the collection of Dimension Summaries.
        /// </summary>
        private ObservableCollection<SummaryType> _dimensionSummary = new ObservableCollection<SummaryType>()
        {
             (SummaryType)7, 
             (SummaryType)8
        };

        /// <summary>
        /// Read for ActiveReport.IsRawData, which forces the summary selections to None, and for
        /// ActiveReport.EnableTreeViewFilter, which makes every value count as ticked.
        /// </summary>
        private DashboardReport _dashboardReport;

        /// <summary>
        /// Cleared after each FilterCommand run that has a FilterExecuted subscriber.
        /// </summary>
        private bool _enableButton;

        /// <summary>
        /// Set at the start and end of GenerateFilterCollection, and also cleared by the DataEngine
        /// continuation when loading throws.
        /// </summary>
        private bool _showLoadingIndicator;

        /// <summary>
        /// The constructor sets this to true.
        /// </summary>
        private bool _enableConditionAndTopNFilter;

        /// <summary>
        /// Upper bound of the exact-date range. It is clamped into MinDate..MaxDate when a saved
        /// filter is restored, and widened to the end of its second or day when FilterInfo is read.
        /// </summary>
        private DateTime _endDate;

        /// <summary>
        /// Chooses which of StartDate and EndDate the exact-date filter uses. It is restored from
        /// the saved DateFilterInfo.ExactDateFilterType.
        /// </summary>
        private Syncfusion.Dashboard.Base.Filter.DateFilterType _exactDateFilterOperation;

        /// <summary>
        /// Counts toward HasValidFilter only while IsExactDateSchema is true.
        /// </summary>
        private bool _hasValidExactDateFilter;

        /// <summary>
        /// Written through HasValidFilter by SetEnableOrDisableOkButton.
        /// </summary>
        private bool _hasValidFilter;

        /// <summary>
        /// SetSelectedItems uses true when every value counts as ticked, null when a saved filter
        /// restores some ticks, and false otherwise. SetEnableOrDisableOkButton treats only null as
        /// a valid list filter.
        /// </summary>
        private bool? _isCheckAll;

        private bool _isConditionApplied;

        private bool _isExactDateSchema;

        /// <summary>
        /// Defaults to include mode. FilterInfo uses this flag to decide whether a ticked null or
        /// blank row sets or clears the HasNull and HasEmpty flags.
        /// </summary>
        private bool _isInclude = true;

        /// <summary>
        /// When true, exact-date bounds keep their hour, minute and second. When false, FilterInfo
        /// stretches them to whole days.
        /// </summary>
        private bool _isShowtime;

        /// <summary>
        /// Mirrors whether DataEngine is an Olap connection. The DataEngine setter writes this
        /// field directly, so no IsSsasConnection notification is raised then.
        /// </summary>
        private bool _isSsasConnetion;

        private bool _isTopFilter;

        private bool _isCustomSort;

        private bool _isVisibleShowtimeCheckBox;

        /// <summary>
        /// Values listed in the box, one per row of the server query, sorted ascending. The null
        /// and blank sentinels stand in for DBNull and empty cells.
        /// </summary>
        private List<string> _itemSource;

        /// <summary>
        /// Maps a raw value to its custom-format display text. It is filled only while loading a
        /// column with IsCustomDateApplied, and FilterInfo hands it to the date filter.
        /// </summary>
        private Dictionary<string, string> _displayValueForCustomDate;

        private int _maxCount;

        /// <summary>
        /// Largest date in the column as returned by the server, or today's date when the server
        /// returns null or empty. A restored EndDate is kept at or below it.
        /// </summary>
        private DateTime _maxDate;

        /// <summary>
        /// This variable holds the collection of Measure Summaries.
        /// </summary>
        private ObservableCollection<SummaryType> _measureSummary = new ObservableCollection<SummaryType>()
        {
           (SummaryType)1, 
           (SummaryType)7, 
           (SummaryType)8, 
           (SummaryType)3, 
           (SummaryType)4, 
           (SummaryType)2, 
           (SummaryType)5, 
           (SummaryType)6, 
           (SummaryType)0 
            
        };

        /// <summary>
        /// Backs both SelectedCondition and SelectedConditionMeasure, so writing either one also
        /// changes the value read from the other.
        /// </summary>
        private string _measureCondition;

        /// <summary>
        /// Choices for the Top N and condition measure pickers. The collection created in the
        /// constructor is the one that carries the CollectionChanged handler.
        /// </summary>
        private ObservableCollection<Measures> _measures;

        /// <summary>
        /// Smallest date in the column, or today's date for a null or empty result. A restored
        /// StartDate is kept at or above it.
        /// </summary>
        private DateTime _minDate;

        private ObservableCollection<NullValueDisplayMode> _nullValueCustomizations;

        private NullValueDisplayMode _nullValueFormat;

        private string _secondValue;

        /// <summary>
        /// Positions in ItemSource of the ticked values, kept alongside SelectedItemsToFilter.
        /// FilterCommandExecuted rebuilds them from SelectedKeyPairs.
        /// </summary>
        private List<int> _selectedIndexes;

        /// <summary>
        /// Ticked values, as text matching ItemSource entries. The sentinels are included until
        /// FilterInfo strips them.
        /// </summary>
        private List<string> _selectedItemsToFilter;

        /// <summary>
        /// Copy of ItemSource in the same order, made by SetSelectedItems. FilterCommandExecuted
        /// maps ticked values back to positions through it.
        /// </summary>
        private List<string> _selectedKeyPairs;

        /// <summary>
        /// Starts as an empty placeholder rather than null. This lets Measures_CollectionChanged
        /// read UniqueColumnName, and lets the non-null check in the Measures setter pass.
        /// </summary>
        private Measures _selectedMeasureForCondition = new Measures();

        /// <summary>
        /// Same placeholder role as the condition measure above, for the Top N picker.
        /// </summary>
        private Measures _selectedMeasureForTop = new Measures();

        private SummaryType _selectedSummaryForCondition;

        private SummaryType _selectedSummaryForTop;

        private string _selectedValue;

        private bool _showOthersGroup;

        /// <summary>
        /// Lower bound of the exact-date range, clamped and rounded in the same way as EndDate.
        /// </summary>
        private DateTime _startDate;

        private ObservableCollection<SummaryType> _summaries;

        private string _mode = "Top";

        private List<string> _datetimeformat;

        private string _selectedDateTimeFormatForTop;

        /// <summary>
        /// Stands for an empty cell in ItemSource and in the tick lists. FilterInfo turns it into
        /// the HasEmpty flag and removes it before the helper sees the lists.
        /// </summary>
        private const string _emptyString = "(blank)\x7f";

        /// <summary>
        /// Stands for a DBNull cell in the same way and becomes HasNull. The Table scan in
        /// SetSelectedItems also maps cells whose text is (Null) to it.
        /// </summary>
        private const string _nullString = "(null)\x7f";

        /// <summary>
        /// This variable holds the dictionary of Column Name and its SummaryType.
        /// </summary>
        private Dictionary<string, FieldType> _summarydictionary = new Dictionary<string, FieldType>();

        /// <summary>
        /// Backs IsTopNDateFormat. Writing this field directly skips the IsTopNDateFormat
        /// notification.
        /// </summary>
        public bool _isChecked;

        private int _topCount = 5;

        /// <summary>
        /// Thirteen format names offered for Top N on a column whose ActualDataType is date.
        /// </summary>
        public List<string> TopNDateFormats = new List<string>()
        {
           ResourceWrapper.RelationalSplitButtonHeaderTextExactDateTime,
           ResourceWrapper.RelationalSplitButtonHeaderTextDateFormat,
           ResourceWrapper.RelationalSplitButtonHeaderTextYear,
           ResourceWrapper.RelationalSplitButtonHeaderTextQuarter,
           ResourceWrapper.RelationalSplitButtonHeaderTextMonth,
           ResourceWrapper.RelationalSplitButtonHeaderTextMonthYear,
           ResourceWrapper.RelationalSplitButtonHeaderTextWeekYear,
           ResourceWrapper.RelationalSplitButtonHeaderTextQuarterYear,
           ResourceWrapper.RelationalSplitButtonHeaderTextDayMonthYear,
           ResourceWrapper.RelationalSplitButtonHeaderTextMonthDayYear,
           ResourceWrapper.RelationalSplitButtonHeaderTextDayOfWeek,
           ResourceWrapper.RelationalSplitButtonHeaderTextWeekOfYear,
           ResourceWrapper.RelationalSplitButtonHeaderTextDay
        };

        /// <summary>
        /// The thirteen date names plus four time names. This list is offered when ActualDataType
        /// is DateTime, datetime, datetime2 or datetimeoffset.
        /// </summary>
        public List<string> TopNDateTimeFormats = new List<string>()
        {
           ResourceWrapper.RelationalSplitButtonHeaderTextExactDateTime,
           ResourceWrapper.RelationalSplitButtonHeaderTextDateFormat,
           ResourceWrapper.RelationalSplitButtonHeaderTextYear,
           ResourceWrapper.RelationalSplitButtonHeaderTextQuarter,
           ResourceWrapper.RelationalSplitButtonHeaderTextMonth,
           ResourceWrapper.RelationalSplitButtonHeaderTextMonthYear,
           ResourceWrapper.RelationalSplitButtonHeaderTextWeekYear,
           ResourceWrapper.RelationalSplitButtonHeaderTextQuarterYear,
           ResourceWrapper.RelationalSplitButtonHeaderTextDayMonthYear,
           ResourceWrapper.RelationalSplitButtonHeaderTextMonthDayYear,
           ResourceWrapper.RelationalSplitButtonHeaderTextDayOfWeek,
           ResourceWrapper.RelationalSplitButtonHeaderTextWeekOfYear,
           ResourceWrapper.RelationalSplitButtonHeaderTextDay,
           ResourceWrapper.RelationalSplitButtonHeaderTextHourMore,
           ResourceWrapper.RelationalSplitButtonHeaderTextMinutes,
           ResourceWrapper.RelationalSplitButtonHeaderTextSeconds,
           ResourceWrapper.RelationalSplitButtonHeaderTextTime24Hours
        };

        /// <summary>
        /// The four time names alone. They are offered for Date or Time field types whose
        /// ActualDataType matches neither list above.
        /// </summary>
        public List<string> TopNTimeFormats = new List<string>()
        {
           ResourceWrapper.RelationalSplitButtonHeaderTextHourMore,
           ResourceWrapper.RelationalSplitButtonHeaderTextMinutes,
           ResourceWrapper.RelationalSplitButtonHeaderTextSeconds,
           ResourceWrapper.RelationalSplitButtonHeaderTextTime24Hours
        };

        /// <summary>
        /// StartIndex and EndIndex are passed unchanged as the last two arguments of
        /// GetDataFromMainSource when the value list is loaded.
        /// </summary>
        public int StartIndex = 1;

        public int EndIndex = 2000;

        #endregion

        #region Event

        /// <summary>
        /// The Filter Box Event handler.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">The FieldCustomizationEventArgs.</param>
        internal delegate void FilterBoxEventHandler(object sender, FieldCustomizationEventArgs e);

        /// <summary>
        /// The TopN Event handler.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">The FieldCustomizationEventArgs.</param>
        internal delegate void TopLevelEventHandler(object sender, FieldCustomizationEventArgs e);

        /// <summary>
        /// The Event that occurs when the Filter Box is applied.
        /// </summary>
        internal event FilterBoxEventHandler FilterExecuted;

        /// <summary>
        /// The Event that occurs when the TopN command is executed.
        /// </summary>
        internal event TopLevelEventHandler TopLevelCompleted;

        /// <summary>
        /// Gets the Collection of Aggregated Expressions.
        /// </summary>
        public ObservableCollection<SummaryType> AggregationExpressionSummary
        {
            get
            {
                return this._aggregationExpressionSummary;
            }
        }

        /// <summary>
        /// Gets the Collection of Columns.
        /// </summary>
        public ObservableCollection<Syncfusion.Dashboard.Base.Data.SchemaInfo> ColumnElements
        {
            get
            {
                return this._columnElements;
            }
        }

        /// <summary>
        /// Gets or sets the ConditionSummaries that gets assigned to the combo box.
        /// </summary>
        public ObservableCollection<SummaryType> ConditionSummaries
        {
            get
            {
                return this._conditionSummaries;
            }

            // A non-empty list also sets the condition summary to its first entry through the
            // field, so no SelectedSummaryForCondition notification comes from here. The
            // SelectedMeasureForCondition setter then sets it again through the property.
            private set
            {
                this._conditionSummaries = value;

                if (this._conditionSummaries != null && this._conditionSummaries.Count > 0)
                {
                    _selectedSummaryForCondition = this._conditionSummaries[0];
                }

                this.OnPropertyChanged("ConditionSummaries");
            }
        }

        /// <summary>
        /// Gets or sets the DateTimeFormat that gets assigned to the combo box.
        /// </summary>
        public List<string> DateTimeFormats
        {
            get
            {
                return this._datetimeformat;
            }

            // Writes the first format straight into the field. A null or empty list leaves the
            // previous selection in place.
            set
            {
                this._datetimeformat = value;

                if (this._datetimeformat != null && this._datetimeformat.Count > 0)
                {
                    _selectedDateTimeFormatForTop = this._datetimeformat[0];
                }

                // The name announced here is DateTimeFormat. The DateTimeFormats notification
                // comes from the SelectedMeasureForTop setter after it assigns this property.
                this.OnPropertyChanged("DateTimeFormat");
            }
        }

        /// <summary>
        /// Gets or Sets the flag representing the control type from displaying datetime filters.
        /// </summary>
        public RelationalControlType ControlType
        {
            get
            {
                return _controlType;
            }

            set
            {
                _controlType = value;
                OnPropertyChanged("ControlType");
            }
        }

        public string CustomText
        {
            get
            {
                return this._customText;
            }

            set
            {
                this._customText = value;
                OnPropertyChanged("CustomText");
            }
        }

        /// <summary>
        /// Gets or sets the specified DataEngine.
        /// </summary>
        /// <value>The Data Engine</value>
        public RelationalEngine DataEngine
        {
            get
            {
                return this._dataEngine;
            }

            set
            {
                this._dataEngine = value;

                // Captured once here. SetExactDateFilterInfo uses the flag to decide whether the
                // min and max column names get suffixes.
                _isSsasConnetion = (DataEngine.ConnectionType == Syncfusion.Dashboard.Base.Data.ConnectionProviderType.Olap);

                // && binds tighter than ||, so this test reads: Olap, or Cube without extract
                // mode. In either case SummaryType.None is taken out of this instance's measure
                // list. Remove does nothing when the entry is already gone, so assigning the
                // engine a second time changes nothing here.
                if (DataEngine.ConnectionType == Syncfusion.Dashboard.Base.Data.ConnectionProviderType.Olap ||
                    DataEngine.ConnectionType == Syncfusion.Dashboard.Base.Data.ConnectionProviderType.Cube && !DataEngine.IsExtractMode)
                {
                    _measureSummary.Remove(SummaryType.None);
                }

                // Decided before the background task starts, because GenerateFilterCollection
                // branches on it. It is true only for a DateAndTime or TimeAndDate column, which
                // loads a min/max range instead of a value list.
                this.IsExactDateSchema = value != null && this.SchemaNode != null && (this.SchemaNode.DateTimeFormat == Syncfusion.Dashboard.Base.Data.DateTimeFormat.DateAndTime || this.SchemaNode.DateTimeFormat == Syncfusion.Dashboard.Base.Data.DateTimeFormat.TimeAndDate);

                // Loading runs on a thread-pool thread and the setter returns at once. ItemSource,
                // MinDate and the other results therefore arrive later through property
                // notifications raised from that thread. The continuation runs only when the task
                // faults; it clears the indicator and writes the exception to debug output.
                Task.Run(() => GenerateFilterCollection()).ContinueWith(t =>
                {
                    ShowLoadingIndicator = false;
                    System.Diagnostics.Debug.WriteLine(t.Exception);
                }, TaskContinuationOptions.OnlyOnFaulted);
            }
        }

        /// <summary>
        /// Gets or sets the DashboardReport computed for this instance.
        /// </summary>
        /// <value>The Dashboard Report.</value>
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
        /// Gets the Collection of Dimension Summaries.
        /// </summary>
        public ObservableCollection<SummaryType> DimensionSummary
        {
            get
            {
                return this._dimensionSummary;
            }
        }

        public bool EnableButton
        {
            get
            {
                return _enableButton;
            }

            set
            {
                _enableButton = value;
                OnPropertyChanged("EnableButton");
            }
        }

        public bool EnableConditionAndTopNFilter
        {
            get
            {
                return this._enableConditionAndTopNFilter;
            }

            set
            {
                this._enableConditionAndTopNFilter = value;
                this.OnPropertyChanged("EnableConditionAndTopNFilter");
            }
        }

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

        public Syncfusion.Dashboard.Base.Filter.DateFilterType ExactDateFilterOperation
        {
            get
            {
                return this._exactDateFilterOperation;
            }

            set
            {
                this._exactDateFilterOperation = value;
                this.OnPropertyChanged("ExactDateFilterOperation");
            }
        }

        public bool ShowLoadingIndicator
        {
            get
            {
                return this._showLoadingIndicator;
            }

            set
            {
                this._showLoadingIndicator = value;
                this.OnPropertyChanged("ShowLoadingIndicator");
            }
        }

        public RelayCommand FilterCommand { get; set; }

        /// <summary>
        /// Gets the setting to be applied for Filter.
        /// </summary>
        /// <returns>Return the FilterColumn.</returns>
        public Syncfusion.Dashboard.Base.Filter.FilterColumn FilterInfo
        {
            // Builds a fresh FilterDataSource on every read, but each read also changes state.
            // Sentinels are stripped from the tick lists, IsSelectedItemsSerialized becomes true,
            // and exact-date bounds are rounded, so read it once per apply. It returns null for an
            // exact-date filter whose range still covers the whole loaded span.
            get
            {
                var filterInfo = new FilterDataSource()
                {
                    SelectedSchema = SchemaNode,
                };

                if (this.ItemSource != null)
                {
                    // In include mode HasNull follows the tick on the null sentinel; in exclude
                    // mode it is inverted. Ticked with IsInclude true gives true, ticked with
                    // IsInclude false gives false, and unticked with IsInclude false gives true.
                    if (ItemSource.Contains(_nullString))
                    {
                        filterInfo.HasNull = SelectedItemsToFilter.Contains(_nullString) ? this.IsInclude : !this.IsInclude;
                        // List<int>.Remove removes the first element equal to the sentinel's
                        // position, not the element at that position. SelectedIndexes and
                        // SelectedItemsToFilter must be non-null here whenever ItemSource holds a
                        // sentinel.
                        SelectedIndexes.Remove(this.ItemSource.IndexOf(_nullString));
                        SelectedItemsToFilter.Remove(_nullString);
                        // Marks that the tick list was changed here. The flag is passed on with
                        // the other settings at the end of the dimension path.
                        IsSelectedItemsSerialized = true;
                    }

                    // The blank sentinel gets the same treatment and produces HasEmpty.
                    if (ItemSource.Contains(_emptyString))
                    {
                        filterInfo.HasEmpty = SelectedItemsToFilter.Contains(_emptyString) ? IsInclude : !IsInclude;
                        SelectedIndexes.Remove(this.ItemSource.IndexOf(_emptyString));
                        SelectedItemsToFilter.Remove(_emptyString);
                        IsSelectedItemsSerialized = true;
                    }
                }

                // The helper is given the engine's connection type, so DataEngine must be set
                // before this getter runs.
                var filterHelper = new Filters() { ConnectionType = DataEngine.ConnectionType };

                // Only these four exact, case-sensitive DataType strings take the date path. Every
                // other type builds a dimension filter further down.
                if (SchemaNode.DataType == "DateTime" || SchemaNode.DataType == "datetime" || SchemaNode.DataType == "date" || SchemaNode.DataType == "datetimeoffset")
                {
                    // A date column whose format is neither DateAndTime nor TimeAndDate is
                    // filtered by its list of formatted values, like a dimension, with the
                    // custom-format display map alongside.
                    if (SchemaNode.DateTimeFormat != Syncfusion.Dashboard.Base.Data.DateTimeFormat.DateAndTime && SchemaNode.DateTimeFormat != Syncfusion.Dashboard.Base.Data.DateTimeFormat.TimeAndDate)
                    {
                        filterInfo.DateFilter.ItemsDate = ItemSource;
                        filterInfo.DateFilter.IsIncludeDate = IsInclude;
                        filterInfo.DateFilter.SelectedDateFilterValues = SelectedItemsToFilter;
                        filterInfo.DateFilter.DispalyValueForCustomDateFormat = DisplayValueForCustomDate;
                        filterInfo.DateFilter.SelectedIndexesDate = SelectedIndexes;
                        // The condition is the literal text Include or Exclude, not a resource
                        // string.
                        filterInfo.DateFilter.SelectedConditionDate = IsInclude == true ? "Include" : "Exclude";
                    }
                    else
                    {
                        // A bound left at the edge of the loaded span filters nothing on that
                        // side, so an untouched range returns null and no filter column is made.
                        // For example, BetDate with StartDate equal to MinDate and EndDate equal
                        // to MaxDate returns null; moving either bound inward builds a filter.
                        // Other operations skip these checks.
                        switch (ExactDateFilterOperation)
                        {
                            case DateFilterType.BetDate:

                                if (StartDate == MinDate && EndDate == MaxDate)
                                {
                                    return null;
                                }

                                break;

                            case DateFilterType.GreaterThanEqualDate:

                                if (StartDate == MinDate)
                                {
                                    return null;
                                }

                                break;

                            case DateFilterType.LessThanEqualDate:

                                if (EndDate == MaxDate)
                                {
                                    return null;
                                }

                                break;
                        }

                        // For types other than date, the bounds are widened to whole units. With
                        // IsShowtime, a start of 14:30:15.250 becomes 14:30:15.000 and an end of
                        // 09:10:05.100 becomes 09:10:05.998. Without it, the start becomes
                        // midnight and the end 23:59:59.998 of its day. These writes go through
                        // the properties, so the box shows the rounded values.
                        if (!SchemaNode.ActualDataType.Equals("date"))
                        {
                            if (IsShowtime)
                            {
                                StartDate = new DateTime(this.StartDate.Year, this.StartDate.Month, this.StartDate.Day, this.StartDate.Hour, this.StartDate.Minute, this.StartDate.Second, 0);
                                EndDate = new DateTime(this.EndDate.Year, this.EndDate.Month, this.EndDate.Day, this.EndDate.Hour, this.EndDate.Minute, this.EndDate.Second, 998);
                            }
                            else
                            {
                                StartDate = new DateTime(this.StartDate.Year, this.StartDate.Month, this.StartDate.Day, 0, 0, 0, 0);
                                EndDate = new DateTime(this.EndDate.Year, this.EndDate.Month, this.EndDate.Day, 23, 59, 59, 998);
                            }
                        }

                        filterInfo.DateFilter.StartDate = StartDate;
                        filterInfo.DateFilter.EndDate = EndDate;
                        filterInfo.DateFilter.IsShowtime = IsShowtime;
                        filterInfo.DateFilter.ExactDateFilterOperation = ExactDateFilterOperation;
                    }

                    // The second argument is true only for the DateAndTime and TimeAndDate
                    // formats, matching the branch taken above.
                    return filterHelper.CreateDateFilterColumn(filterInfo, SchemaNode.DateTimeFormat == Syncfusion.Dashboard.Base.Data.DateTimeFormat.DateAndTime || SchemaNode.DateTimeFormat == Syncfusion.Dashboard.Base.Data.DateTimeFormat.TimeAndDate, true, true);
                }

                // In the dimension path, SelectedDimensionCondition is always the inclusion
                // resource text. The actual include or exclude choice travels in
                // IsIncludeDimension.
                filterInfo.DimensionFilter.ItemsDimension = ItemSource;
                filterInfo.DimensionFilter.SelectedDimensionValues = SelectedItemsToFilter;
                filterInfo.DimensionFilter.SelectedIndexes = SelectedIndexes;
                filterInfo.DimensionFilter.SelectedDimensionCondition = ResourceWrapper.UserControlMultipleSelectionComboBoxInclusion;
                filterInfo.DimensionFilter.IsIncludeDimension = IsInclude;
                // Whether all, some or none are ticked, as a Filter window's row hands it: the helper
                // then lists the values the filter leaves out (UnSelectedItems).
                filterInfo.DimensionFilter.IsCheckAllDimensions = IsCheckAll;
                // These are the lists created in the constructor. PrevSelectedItems holds the
                // saved values that SetSelectedItems did not find in ItemSource.
                filterInfo.UnSelectedItems = UnSelectedItems;
                filterInfo.IsSelectedItemsSerialized = IsSelectedItemsSerialized;
                filterInfo.PrevSelectedItems = PrevSelectedItems;

                return filterHelper.CreateDimensionFilterColumn(filterInfo, true);
            }
        }

        public bool HasCondition
        {
            get
            {
                return _isConditionApplied;
            }

            // This setter, and those of HasValidExactDateFilter, IsCheckAll and IsTopFilter, store
            // the value first and then recompute HasValidFilter, so the recomputation sees the new
            // value.
            set
            {
                _isConditionApplied = value;
                SetEnableOrDisableOkButton();
                OnPropertyChanged("HasCondition");
            }
        }

        public bool HasValidExactDateFilter
        {
            get
            {
                return _hasValidExactDateFilter;
            }

            set
            {
                _hasValidExactDateFilter = value;
                SetEnableOrDisableOkButton();
                OnPropertyChanged("HasValidExactDateFilter");
            }
        }

        public bool HasValidFilter
        {
            get
            {
                return this._hasValidFilter;
            }

            set
            {
                _hasValidFilter = value;
                // The box's OK is enabled by it.
                OnPropertyChanged("HasValidFilter");
            }
        }

        public bool? IsCheckAll
        {
            get
            {
                return _isCheckAll;
            }

            set
            {
                this._isCheckAll = value;
                this.SetEnableOrDisableOkButton();
                this.OnPropertyChanged("IsCheckAll");
            }
        }

        /// <summary>
        /// Setting this alone does not recompute HasValidFilter. Its effect there shows at the next
        /// change to one of the four flags that do recompute it.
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

        public bool IsInclude
        {
            get
            {
                return _isInclude;
            }

            set
            {
                this._isInclude = value;
                this.OnPropertyChanged("IsInclude");
            }
        }

        public bool IsShowtime
        {
            get
            {
                return _isShowtime;
            }

            set
            {
                _isShowtime = value;
                OnPropertyChanged("IsShowtime");
            }
        }

        public bool IsSsasConnection
        {
            get
            {
                return this._isSsasConnetion;
            }

            set
            {
                this._isSsasConnetion = value;
                this.OnPropertyChanged("IsSsasConnection");
            }
        }

        public bool IsTopFilter
        {
            get
            {
                return _isTopFilter;
            }

            set
            {
                _isTopFilter = value;
                SetEnableOrDisableOkButton();
                OnPropertyChanged("IsTopFilter");
            }
        }

        /// <summary>
        /// The setter raises no notification.
        /// </summary>
        public bool IsCustomSort
        {
            get
            {
                return _isCustomSort;
            }

            set
            {
                _isCustomSort = value;
            }
        }

        public bool IsTopNDateFormat
        {
            get
            {
                return _isChecked;
            }

            set
            {
                _isChecked = value;
                OnPropertyChanged("IsTopNDateFormat");
            }
        }

        public bool IsVisibleShowtimeCheckBox
        {
            get
            {
                return _isVisibleShowtimeCheckBox;
            }

            set
            {
                _isVisibleShowtimeCheckBox = value;
                OnPropertyChanged("IsVisibleShowtimeCheckBox");
            }
        }

        /// <summary>
        /// Gets or sets the ItemSource that gets assigned to the list box.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<string> ItemSource
        {
            get
            {
                return _itemSource;
            }

            set
            {
                _itemSource = value;
                OnPropertyChanged("ItemSource");
            }
        }

        /// <summary>
        /// The setter replaces the map without raising a notification. The constructor supplies an
        /// empty map.
        /// </summary>
        public Dictionary<string, string> DisplayValueForCustomDate
        {
            get
            {
                return this._displayValueForCustomDate;
            }

            set
            {
                _displayValueForCustomDate = value;
            }
        }

        /// <summary>
        /// Gets or Sets the maximum count.
        /// </summary>
        public int MaxCount
        {
            get
            {
                return _maxCount;
            }

            set
            {
                this._maxCount = value;
                this.OnPropertyChanged("MaxCount");
            }
        }

        public DateTime MaxDate
        {
            get
            {
                return _maxDate;
            }

            set
            {
                _maxDate = value;
                OnPropertyChanged("MaxDate");
            }
        }

        /// <summary>
        /// Gets or sets the Measures that gets assigned to the combo box.
        /// </summary>
        public ObservableCollection<Measures> Measures
        {
            get
            {
                return this._measures;
            }

            // Points both pickers at the first measure by writing the fields directly, so the
            // summary and format lists are not recomputed as the SelectedMeasureFor* setters would
            // do. The CollectionChanged handler stays on the collection given in the constructor,
            // so a collection assigned later does not trigger Measures_CollectionChanged.
            internal set
            {
                _measures = value;

                if (_selectedMeasureForTop != null && _measures.Count > 0)
                {
                    _selectedMeasureForTop = _measures[0];
                }

                if (_selectedMeasureForCondition != null && _measures.Count > 0)
                {
                    _selectedMeasureForCondition = _measures[0];
                }

                this.OnPropertyChanged("Measures");
            }
        }

        /// <summary>
        /// Gets the Collection of Measure Summaries.
        /// </summary>
        public ObservableCollection<SummaryType> MeasureSummary
        {
            get
            {
                return this._measureSummary;
            }
        }

        public DateTime MinDate
        {
            get
            {
                return _minDate;
            }

            set
            {
                _minDate = value;
                OnPropertyChanged("MinDate");
            }
        }

        public string Mode
        {
            get
            {
                return _mode;
            }

            set
            {
                _mode = value;
                OnPropertyChanged("Mode");
            }
        }

        /// <summary>
        /// Gets or sets the NullValueCustomization that gets assigned to the combo box.
        /// </summary>
        public ObservableCollection<NullValueDisplayMode> NullValueCustomization
        {
            get
            {
                return this._nullValueCustomizations;
            }

            internal set
            {
                this._nullValueCustomizations = value;
                this.OnPropertyChanged("NullValueCustomization");
            }
        }

        public NullValueDisplayMode NullValueFormat
        {
            get
            {
                return this._nullValueFormat;
            }
            set
            {
                this._nullValueFormat = value;
                this.OnPropertyChanged("NullValueFormat");
            }
        }

        /// <summary>
        /// The column being filtered. The DataEngine setter and the loading it starts both read it,
        /// so assign it first.
        /// </summary>
        public Syncfusion.Dashboard.Base.Data.SchemaInfo SchemaNode { get; set; }

        public string SecondValue
        {
            get
            {
                return _secondValue;
            }

            set
            {
                _secondValue = value;
                OnPropertyChanged("SecondValue");
            }
        }

        public string SelectedCondition
        {
            get
            {
                return this._measureCondition;
            }

            set
            {
                this._measureCondition = value;
                this.OnPropertyChanged("SelectedCondition");
            }
        }

        public string SelectedConditionMeasure
        {
            get
            {
                return this._measureCondition;
            }

            set
            {
                this._measureCondition = value;
                this.OnPropertyChanged("SelectedConditionMeasure");
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<int> SelectedIndexes
        {
            get
            {
                return this._selectedIndexes;
            }

            set
            {
                this._selectedIndexes = value;
                this.OnPropertyChanged("SelectedIndexes");
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<string> SelectedItemsToFilter
        {
            get
            {
                return this._selectedItemsToFilter;
            }

            set
            {
                this._selectedItemsToFilter = value;
                this.OnPropertyChanged("SelectedItemsToFilter");
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        private List<string> SelectedKeyPairs
        {
            get
            {
                return this._selectedKeyPairs;
            }

            set
            {
                this._selectedKeyPairs = value;
                this.OnPropertyChanged("SelectedKeyPairs");
            }
        }

        /// <summary>
        /// Gets or sets the SelectedMeasure For Condition that gets assigned to the combo box.
        /// </summary>
        public Measures SelectedMeasureForCondition
        {
            get
            {
                return this._selectedMeasureForCondition;
            }

            set
            {
                this._selectedMeasureForCondition = value;
                this.OnPropertyChanged("SelectedMeasureForCondition");

                // Summaries are recomputed only when the measure's UniqueColumnName is a key of
                // SummaryDictionary. This class reads that dictionary but adds nothing to it;
                // otherwise only the measure itself changes.
                if (this.SummaryDictionary != null && this._selectedMeasureForCondition != null && this.SummaryDictionary.ContainsKey(this._selectedMeasureForCondition.UniqueColumnName))
                {
                    switch (this.SummaryDictionary[this.SelectedMeasureForCondition.UniqueColumnName])
                    {
                        // Measures and calculated measures get the one-entry
                        // aggregation-expression list when IsAggregationExpression is set, and the
                        // nine-entry measure list otherwise. Any other field type gets the
                        // two-entry dimension list.
                        case FieldType.Measure:
                        case FieldType.CalculatedMeasure:

                            ConditionSummaries = _selectedMeasureForCondition.IsAggregationExpression
                                ? this.AggregationExpressionSummary
                                : this.MeasureSummary;

                            break;

                        default:
                            ConditionSummaries = this.DimensionSummary;
                            break;
                    }
                   
                    // The first summary is chosen only when a report is attached and its active
                    // report is not raw data; otherwise None is chosen. For example, a measure on
                    // a raw-data report has MeasureSummary listed but None selected.
                    if (ConditionSummaries != null && ConditionSummaries.Count > 0 && DashboardReport != null && !DashboardReport.ActiveReport.IsRawData)
                    {
                        SelectedSummaryForCondition = ConditionSummaries[0];
                    }
                    else
                    {
                        SelectedSummaryForCondition = SummaryType.None;
                    }

                    this.OnPropertyChanged("ConditionSummaries");
                }
            }
        }

        /// <summary>
        /// Gets or sets the SelectedMeasure For Top that gets assigned to the combo box.
        /// </summary>
        public Measures SelectedMeasureForTop
        {
            get
            {
                return this._selectedMeasureForTop;
            }

            set
            {
                this._selectedMeasureForTop = value;
                this.OnPropertyChanged("SelectedMeasureForTop");

                // Same list choice as the condition picker, applied to Summaries and
                // SelectedSummaryForTop.
                if (this.SummaryDictionary != null && this._selectedMeasureForTop != null && this.SummaryDictionary.ContainsKey(this._selectedMeasureForTop.UniqueColumnName))
                {
                    switch (this.SummaryDictionary[this.SelectedMeasureForTop.UniqueColumnName])
                    {
                        case FieldType.Measure:
                        case FieldType.CalculatedMeasure:
                            Summaries = (_selectedMeasureForTop.IsAggregationExpression
                                ? this.AggregationExpressionSummary
                                : this.MeasureSummary);
                            break;
                        default:
                            Summaries = this.DimensionSummary;
                            break;
                    }
                    
                    if (Summaries != null && Summaries.Count > 0 && DashboardReport != null && !DashboardReport.ActiveReport.IsRawData)
                    {
                        SelectedSummaryForTop = Summaries[0];
                    }
                    else
                    {
                        SelectedSummaryForTop = SummaryType.None;
                    }

                    this.OnPropertyChanged("Summaries");

                    // The date format list follows the field type and ActualDataType. Date or Time
                    // fields typed DateTime, datetime2, datetimeoffset or datetime get the
                    // seventeen-entry list, date gets thirteen, and any other type gets the four
                    // time formats. Other field types set the list to null.
                    switch (this.SummaryDictionary[this.SelectedMeasureForTop.UniqueColumnName])
                    {
                        case FieldType.Date:
                        case FieldType.Time:

                            if (_selectedMeasureForTop.ActualDataType == "DateTime" || this._selectedMeasureForTop.ActualDataType == "datetime2" || this._selectedMeasureForTop.ActualDataType == "datetimeoffset" || this._selectedMeasureForTop.ActualDataType == "datetime")
                            {
                                DateTimeFormats = this.TopNDateTimeFormats;
                            }
                            else if (_selectedMeasureForTop.ActualDataType == "date")
                            {
                                DateTimeFormats = this.TopNDateFormats;
                            }
                            else
                            {
                                DateTimeFormats = this.TopNTimeFormats;
                            }

                            break;

                        default:
                            DateTimeFormats = null;
                            break;
                    }

                    // Selecting through the property raises its notification. With a null list,
                    // the previous SelectedDateTimeFormatForTop stays.
                    if (this.DateTimeFormats != null && this.DateTimeFormats.Count > 0)
                    {
                        SelectedDateTimeFormatForTop = this.DateTimeFormats[0];
                    }

                    OnPropertyChanged("DateTimeFormats");
                }
            }
        }

        public SummaryType SelectedSummaryForCondition
        {
            get
            {
                return _selectedSummaryForCondition;
            }

            set
            {
                _selectedSummaryForCondition = value;
                OnPropertyChanged("SelectedSummaryForCondition");
            }
        }

        /// <summary>
        /// Gets or sets the Summary that gets assigned to the combo box.
        /// </summary>
        public SummaryType SelectedSummaryForTop
        {
            get
            {
                return this._selectedSummaryForTop;
            }

            set
            {
                this._selectedSummaryForTop = value;
                this.OnPropertyChanged("SelectedSummaryForTop");
            }
        }

        /// <summary>
        /// Gets or sets the SelectedDateTimeFormat that gets assigned to the combo box.
        /// </summary>
        public string SelectedDateTimeFormatForTop
        {
            get
            {
                return this._selectedDateTimeFormatForTop;
            }

            set
            {
                this._selectedDateTimeFormatForTop = value;
                this.OnPropertyChanged("SelectedDateTimeFormatForTop");
            }
        }

        public string SelectedValue
        {
            get
            {
                return _selectedValue;
            }

            set
            {
                _selectedValue = value;
                OnPropertyChanged("SelectedValue");
            }
        }

        public bool ShowOthersGroup
        {
            get
            {
                return _showOthersGroup;
            }

            set
            {
                _showOthersGroup = value;
                OnPropertyChanged("ShowOthersGroup");
            }
        }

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
        /// Gets or sets the Summaries the are applicable for the selected Measure.
        /// </summary>
        public ObservableCollection<SummaryType> Summaries
        {
            get
            {
                return this._summaries;
            }

            // Same first-entry rule as ConditionSummaries, applied to the Top N summary field
            // without a SelectedSummaryForTop notification.
            internal set
            {
                this._summaries = value;

                if (_summaries != null && _summaries.Count > 0)
                {
                    _selectedSummaryForTop = _summaries[0];
                }

                this.OnPropertyChanged("Summaries");
            }
        }

        /// <summary>
        /// Gets the dictionary containing Unique columns and its summary type.
        /// </summary>
        public Dictionary<string, FieldType> SummaryDictionary
        {
            get
            {
                return this._summarydictionary;
            }
        }

        /// <summary>
        /// Rows currently shown for the widget. When the field is not a filter, SetSelectedItems
        /// ticks the values found in this table's SchemaNode.UniqueColumnName column.
        /// </summary>
        public DataTable Table { get; set; }

        public int TopCount
        {
            get
            {
                return _topCount;
            }

            set
            {
                this._topCount = value;
                this.OnPropertyChanged("TopCount");
            }
        }

        public ICommand TopLevelCommand { get; set; }
        /// <summary>
        /// Copied from the saved filter by SetSelectedItems, and set to true by FilterInfo when it
        /// strips a sentinel. It decides whether saved values are read as the ticked list itself or
        /// through their complement.
        /// </summary>
        public bool IsSelectedItemsSerialized { get; set; }
        public List<string> PrevSelectedItems { get; set; }
        public List<string> UnSelectedItems { get; set; }
        #endregion
        public FilterBoxViewModel()
        {
            FilterCommand = new RelayCommand(this.FilterCommandExecuted);
            // NullValueCustomization and Measures go through their internal setters. The Measures
            // setter sees an empty collection, so no measure is selected yet.
            NullValueCustomization = new ObservableCollection<NullValueDisplayMode>()
            {
                NullValueDisplayMode.ShowFieldText,
                NullValueDisplayMode.ShowMessage,
                NullValueDisplayMode.ShowZero,
                NullValueDisplayMode.Omit
            };
            Measures = new ObservableCollection<Measures>();
            Summaries = new ObservableCollection<SummaryType>();
            // Subscribed after assignment, so the handler sits on this collection only. Adding the
            // first measure then fills in the placeholder Top N and condition measures.
            Measures.CollectionChanged += this.Measures_CollectionChanged;
            TopLevelCommand = new RelayCommand(this.TopLevelCommandExecuted);
            EnableConditionAndTopNFilter = true;
            // These collections exist from the start because loading and SetSelectedItems add to
            // them without checking for null.
            DisplayValueForCustomDate = new Dictionary<string, string>();
            PrevSelectedItems = new List<string>();
            UnSelectedItems = new List<string>();
        }

        private void FilterCommandExecuted(object param)
        {
            // With no FilterExecuted subscriber the command does nothing at all, and EnableButton
            // keeps its value.
            if (FilterExecuted != null)
            {
                // Rebuilds SelectedIndexes from the ticked values, in SelectedKeyPairs order. With
                // SelectedKeyPairs [A, B, C] and ticks [C, A], the result is [0, 2]. IndexOf finds
                // the first match, so a repeated value always maps to its first position.
                // SelectedIndexes must already exist, because it is cleared rather than replaced.
                if (SelectedItemsToFilter != null && SelectedKeyPairs != null)
                {
                    SelectedIndexes.Clear();
                    foreach (var index in SelectedKeyPairs.Where(i => SelectedItemsToFilter.Contains(i)).Select(i => SelectedKeyPairs.IndexOf(i)).ToList())
                    {
                        SelectedIndexes.Add(index);
                    }
                }

                // IsCreated is true only when the parameter equals the string OK, compared
                // ordinally and case-sensitively. Any other value, including null, reports false.
                FilterExecuted(this, new FieldCustomizationEventArgs() { IsCreated = param != null && param.Equals("OK") });
                // Cleared only after every handler has returned.
                EnableButton = false;
            }
        }

        private void GenerateFilterCollection()
        {
            // The indicator is cleared at the end on the same worker thread. An exception during
            // loading is observed by the continuation in DataEngine, which clears it.
            ShowLoadingIndicator = true;
            // IsExactDateSchema was fixed by the DataEngine setter before this task started, so
            // the branch matches the column as it was at that assignment.
            if (IsExactDateSchema == false)
            {
                //for getting all unique values from server while opening filter window.
                this.ItemSource = this.GetItemSourceForServerMode();

                //for getting the values to select from server while opening filter window.
                SetSelectedItems();
            }
            else
            {
                //This function process the minimum and maximum date and convert that strings to required date format.
                this.SetExactDateFilterInfo();
            }
            ShowLoadingIndicator = false;
        }

        /// <summary>
        /// Gets the ItemSource of the selected column from the server.
        /// </summary>
        /// <returns>Returns the ItemSource.</returns>
        internal List<string> GetItemSourceForServerMode()
        {
            // Starts empty and stays empty when the column, the engine or its server-mode provider
            // is missing.
            List<string> dimensionValues = new List<string>();
            if (this.SchemaNode != null && this.DataEngine != null && this.DataEngine.ServerModeDataProvider != null)
            {
                // The query runs on a clone, so setting the ascending sort leaves SchemaNode
                // itself unchanged. A clone that is not a SchemaInfo leaves the list empty.
                var selectedSchemaInfo = this.SchemaNode.Clone() as SchemaInfo;

                //The above statement is used to clone the selected node info.
                if (selectedSchemaInfo != null)
                {
                    selectedSchemaInfo.SortDirection = SortDirection.Ascending;

                    var schemaCollection = new List<SchemaInfo>()
                    {
                        selectedSchemaInfo
                    };

                    //This function get all the values of a column based on the filter.
                    var tempDataTable = this.DataEngine.GetDataFromMainSource(null, schemaCollection, true, this.StartIndex, this.EndIndex);

                    // The passed list is the fresh empty one, so the result holds only this
                    // query's values.
                    dimensionValues = GetItemsSourceAsDimensionValues(dimensionValues, tempDataTable, selectedSchemaInfo);
                }
            }

            return dimensionValues;
        }

        /// <summary>
        /// generate ItemSource for Filter UI as dimensionValues.
        /// </summary>
        /// <param name="dimensionValues">Take dimensionValues as params.</param>
        /// <param name="tempDataTable">Take tempDataTable as params..</param>
        /// <returns>Returns ItemSource for Filter.</returns>
        internal List<string> GetItemsSourceAsDimensionValues(List<string> dimensionValues, DataTable tempDataTable, SchemaInfo selectedSchemaInfo)
        {
            // A null table returns the passed list unchanged. The custom-date path returns a new
            // list of its own and ignores the passed one; the plain path appends to the passed
            // list and returns that same instance.
            if (tempDataTable != null)
            {
                if (selectedSchemaInfo.IsCustomDateApplied)
                {
                    return GetFilteredItemSourceForAdvancedDateTimeFormat(selectedSchemaInfo, tempDataTable);
                }
                else
                {
                    // Only the first column of each row is read. A real value is added as text, a
                    // DBNull as the null sentinel, and an empty string as the blank sentinel.
                    foreach (DataRow item in tempDataTable.AsEnumerable())
                    {
                        if (!(item[0] is DBNull) && !string.IsNullOrEmpty(item[0].ToString()))
                        {
                            // On Sql connections, TrimEnd with an empty array strips trailing
                            // white space, so a padded value such as "abc  " is listed as abc. A
                            // value made only of spaces passes the empty test first and is then
                            // listed as an empty string, not as the blank sentinel.
                            dimensionValues.Add(DataEngine.ConnectionType == Syncfusion.Dashboard.Base.Data.ConnectionProviderType.Sql ? item[0].ToString().TrimEnd(new char[0]) : item[0].ToString());
                        }
                        else if (item[0] is System.DBNull)
                        {
                            dimensionValues.Add(_nullString);
                        }
                        else
                        {
                            dimensionValues.Add(_emptyString);
                        }
                    }
                    
                    return dimensionValues;
                }
            }
            else
            {
                return dimensionValues;
            }
        }

        /// <summary>
        /// Formats the column through RelationalEngine.AdvancedCustomDateFormatValues and lists the
        /// formatted text. It also records each raw value's display text in
        /// DisplayValueForCustomDate for the date filter.
        /// </summary>
        private List<string> GetFilteredItemSourceForAdvancedDateTimeFormat(SchemaInfo selectedSchemaInfo, DataTable tempDataTable)
        {
            var schemaCollection = new List<SchemaInfo>();
            List<string> dimensionValues = new List<string>();

            schemaCollection.Add(selectedSchemaInfo);

            //This function get all the values of a column based on the filter.
            DataTable table = RelationalEngine.AdvancedCustomDateFormatValues(tempDataTable, schemaCollection);

            // The formatted column is named after the source column, so a column OrderDate is
            // looked up as OrderDate_DisplayValue.
            string displayValue = selectedSchemaInfo.UniqueColumnName + "_" + "DisplayValue";

            // The display column is preferred. When only the raw column exists, its values serve
            // as their own display text; when neither exists, the list comes back empty.
            if (table.Columns.Contains(displayValue))
            {
                foreach (DataRow item in table.AsEnumerable())
                {
                    if (!(item[displayValue] is DBNull) && !string.IsNullOrEmpty(item[displayValue].ToString()))
                    {
                        dimensionValues.Add(DataEngine.ConnectionType == Syncfusion.Dashboard.Base.Data.ConnectionProviderType.Sql ? item[displayValue].ToString().TrimEnd(new char[0]) : item[displayValue].ToString());

                        // Keys are raw values, trimmed the same way on Sql, and the first display
                        // text seen for a key is kept. A later row with the same raw value is
                        // added to the list but not to the map.
                        if (!DisplayValueForCustomDate.ContainsKey(DataEngine.ConnectionType == Syncfusion.Dashboard.Base.Data.ConnectionProviderType.Sql ? item[selectedSchemaInfo.UniqueColumnName].ToString().TrimEnd(new char[0]) : item[selectedSchemaInfo.UniqueColumnName].ToString()))
                        {
                            DisplayValueForCustomDate.Add(
                                                     DataEngine.ConnectionType == Syncfusion.Dashboard.Base.Data.ConnectionProviderType.Sql ? item[selectedSchemaInfo.UniqueColumnName].ToString().TrimEnd(new char[0]) : item[selectedSchemaInfo.UniqueColumnName].ToString(),
                                                     DataEngine.ConnectionType == Syncfusion.Dashboard.Base.Data.ConnectionProviderType.Sql ? item[displayValue].ToString().TrimEnd(new char[0]) : item[displayValue].ToString());
                        }
                    }
                    else if (item[displayValue] is System.DBNull)
                    {
                        dimensionValues.Add(_nullString);

                        // For null and blank rows the key is the column's UniqueColumnName rather
                        // than a value. Whichever of the two sentinels is met first is the only
                        // one recorded.
                        if (!DisplayValueForCustomDate.ContainsKey(selectedSchemaInfo.UniqueColumnName))
                        {
                            DisplayValueForCustomDate.Add(selectedSchemaInfo.UniqueColumnName, _nullString);
                        }
                    }
                    else
                    {
                        dimensionValues.Add(_emptyString);

                        if (!DisplayValueForCustomDate.ContainsKey(selectedSchemaInfo.UniqueColumnName))
                        {
                            DisplayValueForCustomDate.Add(selectedSchemaInfo.UniqueColumnName, _emptyString);
                        }
                    }
                }
            }
            else if (table.Columns.Contains(selectedSchemaInfo.UniqueColumnName))
            {
                // In the raw-column path each value maps to itself, with the same Sql trimming on
                // both key and display text.
                foreach (DataRow item in table.AsEnumerable())
                {
                    if (!(item[selectedSchemaInfo.UniqueColumnName] is DBNull) && !string.IsNullOrEmpty(item[selectedSchemaInfo.UniqueColumnName].ToString()))
                    {
                        dimensionValues.Add(DataEngine.ConnectionType == Syncfusion.Dashboard.Base.Data.ConnectionProviderType.Sql ? item[selectedSchemaInfo.UniqueColumnName].ToString().TrimEnd(new char[0]) : item[selectedSchemaInfo.UniqueColumnName].ToString());

                        // The mapping is recorded for real values only, so null and blank rows
                        // fall through to the else chain below.
                        if (!DisplayValueForCustomDate.ContainsKey(DataEngine.ConnectionType == Syncfusion.Dashboard.Base.Data.ConnectionProviderType.Sql ? item[selectedSchemaInfo.UniqueColumnName].ToString().TrimEnd(new char[0]) : item[selectedSchemaInfo.UniqueColumnName].ToString()))
                        {
                            DisplayValueForCustomDate.Add(DataEngine.ConnectionType == Syncfusion.Dashboard.Base.Data.ConnectionProviderType.Sql ? item[selectedSchemaInfo.UniqueColumnName].ToString().TrimEnd(new char[0]) : item[selectedSchemaInfo.UniqueColumnName].ToString(), 
                                    DataEngine.ConnectionType == Syncfusion.Dashboard.Base.Data.ConnectionProviderType.Sql ? item[selectedSchemaInfo.UniqueColumnName].ToString().TrimEnd(new char[0]) : item[selectedSchemaInfo.UniqueColumnName].ToString());
                        }
                    }
                    else if (item[selectedSchemaInfo.UniqueColumnName] is System.DBNull)
                    {
                        dimensionValues.Add(_nullString);

                        if (!DisplayValueForCustomDate.ContainsKey(selectedSchemaInfo.UniqueColumnName))
                        {
                            DisplayValueForCustomDate.Add(selectedSchemaInfo.UniqueColumnName, _nullString);
                        }
                    }
                    else
                    {
                        dimensionValues.Add(_emptyString);

                        if (!DisplayValueForCustomDate.ContainsKey(selectedSchemaInfo.UniqueColumnName))
                        {
                            DisplayValueForCustomDate.Add(selectedSchemaInfo.UniqueColumnName, _emptyString);
                        }
                    }
                }
            }

            return dimensionValues;
        }

        /// <summary>
        /// Fills in the placeholder Top N and condition measures when the measure collection
        /// changes, but only while their UniqueColumnName is still empty and at least one measure
        /// exists. Values are written onto the existing objects rather than through the
        /// SelectedMeasureFor* setters, so no summary or format lists are rebuilt.
        /// </summary>
        private void Measures_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(this._selectedMeasureForTop.UniqueColumnName) && _measures.Count > 0)
            {
                // The first column element takes precedence over the first measure; its
                // aggregation flag is IsExpression and IsAggregation together. With no column
                // elements, the first measure's own flag and name are copied. Once a name is set,
                // later collection changes leave the measure alone.
                this.SelectedMeasureForTop.IsAggregationExpression = this.ColumnElements.Count > 0
                                                                    ? ((ColumnElements[0].IsExpression) && (ColumnElements[0].IsAggregation))
                                                                    : _measures[0].IsAggregationExpression;

                this.SelectedMeasureForTop.UniqueColumnName = this.ColumnElements.Count > 0
                                                                   ? this.ColumnElements[0].UniqueColumnName
                                                                   : this._measures[0].UniqueColumnName;
            }

            if (string.IsNullOrEmpty(this._selectedMeasureForCondition.UniqueColumnName) && _measures.Count > 0)
            {
                this.SelectedMeasureForCondition.IsAggregationExpression = this.ColumnElements.Count > 0
                                                                    ? ((ColumnElements[0].IsExpression) && (ColumnElements[0].IsAggregation))
                                                                    : _measures[0].IsAggregationExpression;

                this.SelectedMeasureForCondition.UniqueColumnName = this.ColumnElements.Count > 0
                                                                   ? this.ColumnElements[0].UniqueColumnName
                                                                   : this._measures[0].UniqueColumnName;
            }
        }

        /// <summary>
        /// HasValidFilter is true when a condition or Top N filter is on. Otherwise, exact-date
        /// columns rely on HasValidExactDateFilter and list columns rely on IsCheckAll being null.
        /// For example, a list column with no condition, no Top N and IsCheckAll true gives false,
        /// while IsCheckAll null gives true.
        /// </summary>
        private void SetEnableOrDisableOkButton()
        {
            HasValidFilter = (HasCondition || IsTopFilter || (this.IsExactDateSchema ? this.HasValidExactDateFilter : !this.IsCheckAll.HasValue));
        }

        /// <summary>
        /// Queries the column's smallest and largest values in one server call and sets MinDate and
        /// MaxDate from them. It then restores StartDate, EndDate, IsShowtime and the operation
        /// from a saved exact-date filter, or spans the full range when there is none.
        /// </summary>
        private void SetExactDateFilterInfo()
        {
            if (SchemaNode != null && this.DataEngine != null)
            {
                var exactDateSchema = new List<SchemaInfo>();

                //The below statements are used to clone the selected node info.
                var minColumn = SchemaNode.Clone() as SchemaInfo;
                var maxColumn = SchemaNode.Clone() as SchemaInfo;

                if (minColumn != null && maxColumn != null)
                {
                    // Both clones become aggregated calculated measures, one Min and one Max. The
                    // result is read with the minimum in column 0 and the maximum in column 1.
                    minColumn.SummaryType = SummaryType.Min;
                    maxColumn.SummaryType = SummaryType.Max;
                    minColumn.CustomColumnType = FieldType.CalculatedMeasure;
                    maxColumn.CustomColumnType = FieldType.CalculatedMeasure;
                    minColumn.IsAggregation = true;
                    maxColumn.IsAggregation = true;
                    if (!_isSsasConnetion)
                    {
                        // Outside Olap the clones get suffixes, so a column OrderDate is queried
                        // as OrderDate0 and OrderDate1 and the two names stay distinct.
                        minColumn.UniqueColumnName = minColumn.UniqueColumnName + "0";
                        maxColumn.UniqueColumnName = maxColumn.UniqueColumnName + "1";
                    }

                    exactDateSchema.Add(minColumn);
                    exactDateSchema.Add(maxColumn);
                }

                // Pattern used to parse saved bounds; Olap bounds carry no milliseconds.
                // ParseExact requires an exact match, so a saved value of a different shape
                // throws, and that exception ends the load through the DataEngine continuation.
                string exactDateFormat = DataEngine.ConnectionType == Syncfusion.Dashboard.Base.Data.ConnectionProviderType.Olap ? "yyyy-MM-dd HH:mm:ss" : "yyyy-MM-dd HH:mm:ss.fff";

                // The show-time checkbox appears only when the actual type is not date and the
                // format is not TimeAndDate.
                this.IsVisibleShowtimeCheckBox = !SchemaNode.ActualDataType.Equals("date") && (SchemaNode.DateTimeFormat != Syncfusion.Dashboard.Base.Data.DateTimeFormat.TimeAndDate);

                // InternalConnectionString is used when set, and ConnectionString otherwise. The
                // remaining settings copy the engine's query mode, query text, temporary table and
                // connection objects.
                var serverParameters = new ServerDataProviderParameters()
                    {
                        ConnectionString = this.DataEngine.InternalConnectionString == null ? this.DataEngine.ConnectionString : DataEngine.InternalConnectionString,
                        IsSelectQueryForServerModeFilterPopup = true,
                        IsQueryMode = this.DataEngine.IsQueryMode,
                        QueryText = this.DataEngine.QueryText,
                        TemporaryTableName = this.DataEngine.TemporaryTableName,
                        Connection = DataEngine.ConnectionOption,
                        DatabaseConnection = DataEngine.DatabaseConnection
                    };
                // The query's columns are the two clones alone. The engine's original schema,
                // relations, initial filters and both parameter sets are copied over as they
                // stand.
                serverParameters.SchemaInfoCollection.AddRange(exactDateSchema);
                serverParameters.OriginalSchemaInfoCollection.AddRange(this.DataEngine.OriginalSchemaInfoCollection);
                serverParameters.TableRelations.AddRange(this.DataEngine.TableRelations);
                serverParameters.InitialFilterList.AddRange(DataEngine.InitialFilterList);
                serverParameters.QueryParameters.Clear();

                foreach (var param in this.DataEngine.Parameters)
                {
                    serverParameters.QueryParameters.Add(param);
                }

                serverParameters.DashboardParameters.Clear();

                foreach (var param in DataEngine.DashboardParameters)
                {
                    serverParameters.DashboardParameters.Add(param);
                }

                var resultData = DataEngine.ServerModeDataProvider.GetTable(serverParameters);

                // With a null result, MinDate and MaxDate keep their previous values.
                if (resultData != null)
                {
                    // Only the first row is read, and First throws on an empty table, which also
                    // ends the load through the continuation. A null or empty cell becomes today's
                    // date at midnight; other text is parsed with the invariant culture.
                    MinDate = resultData.AsEnumerable().Select(i =>
                    {
                        if (i[0] == null || i[0] == System.DBNull.Value || string.IsNullOrEmpty(System.Convert.ToString(i[0], System.Globalization.CultureInfo.InvariantCulture)))
                        {
                            return DateTime.Now.Date;
                        }
                        else
                        {
                           return DateTime.Parse(i[0].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                        }
                    }).First();
                    MaxDate = resultData.AsEnumerable().Select(i =>
                    {
                        if (i[1] == null || i[1] == System.DBNull.Value || string.IsNullOrEmpty(System.Convert.ToString(i[1], System.Globalization.CultureInfo.InvariantCulture)))
                        {
                            return DateTime.Now.Date;
                        }
                        else
                        {
                            return DateTime.Parse(i[1].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                        }
                    }).First();
                }

                // Only a saved filter flagged IsExactDate is restored. One-sided operations take
                // the missing bound from the loaded span: GreaterThanEqualDate fills EndDate with
                // MaxDate, and LessThanEqualDate fills StartDate with MinDate.
                if (SchemaNode.FilterInfo != null && SchemaNode.FilterInfo.DateFilterInfo != null && SchemaNode.FilterInfo.DateFilterInfo.IsExactDate)
                {
                    this.IsShowtime = SchemaNode.FilterInfo.DateFilterInfo.IsShowtime;
                    this.ExactDateFilterOperation = SchemaNode.FilterInfo.DateFilterInfo.ExactDateFilterType;
                    switch (ExactDateFilterOperation)
                    {
                        case Syncfusion.Dashboard.Base.Filter.DateFilterType.BetDate:
                            // Saved bounds are parsed with a fixed pattern and the invariant
                            // culture, so separators and calendar do not depend on the user.
                            StartDate = DateTime.ParseExact(SchemaNode.FilterInfo.DateFilterInfo.StartDate, exactDateFormat, System.Globalization.CultureInfo.InvariantCulture);
                            EndDate = DateTime.ParseExact(SchemaNode.FilterInfo.DateFilterInfo.EndDate, exactDateFormat, System.Globalization.CultureInfo.InvariantCulture);
                            break;
                        case Syncfusion.Dashboard.Base.Filter.DateFilterType.GreaterThanEqualDate:
                            StartDate = DateTime.ParseExact(SchemaNode.FilterInfo.DateFilterInfo.StartDate, exactDateFormat, System.Globalization.CultureInfo.InvariantCulture);
                            EndDate = MaxDate;
                            break;
                        case Syncfusion.Dashboard.Base.Filter.DateFilterType.LessThanEqualDate:
                            StartDate = MinDate;
                            EndDate = DateTime.ParseExact(SchemaNode.FilterInfo.DateFilterInfo.EndDate, exactDateFormat, System.Globalization.CultureInfo.InvariantCulture);
                            break;
                    }

                    // Bounds outside the current span are reset: a start outside MinDate..MaxDate
                    // becomes MinDate, and an end outside it becomes MaxDate. For example, if the
                    // data now begins after the saved start, the start moves to MinDate; a start
                    // later than MaxDate also moves to MinDate.
                    StartDate = MinDate <= StartDate && StartDate <= MaxDate ? StartDate : MinDate;
                    EndDate = MinDate <= EndDate && EndDate <= MaxDate ? EndDate : MaxDate;
                }
                else
                {
                    // Without a saved exact filter the range covers the whole span. FilterInfo
                    // treats that as no filter for the BetDate operation.
                    this.StartDate = this.MinDate;
                    this.EndDate = this.MaxDate;
                }

                exactDateSchema.Clear();
            }
        }

        /// <summary>
        /// Sets the SelectedItems that gets checked by user.
        /// </summary>
        internal void SetSelectedItems()
        {
            // Nothing is ticked before ItemSource is loaded.
            if (this.ItemSource == null)
            {
                return;
            }

            // A field marked IsFilter restores its ticks from the saved FilterInfo. Any other
            // field ticks the values present in Table.
            if (this.SchemaNode.IsFilter)
            {
                // Select-all only sets IsCheckAll; the tick and index lists keep whatever they
                // held.
                if (this.SchemaNode.IsSelectAllForAllowFilter)
                {
                    this.IsCheckAll = true;
                }
                else
                {
                    // Fresh lists for this pass. SelectedItemsToFilter is replaced at the end by
                    // the list built here.
                    this.SelectedItemsToFilter = new List<string>();
                    var filterSelectedItemsToFilter = new List<string>();
                    this.SelectedIndexes = new List<int>();

                    this.SelectedKeyPairs = new List<string>();

                    if (this.SchemaNode.FilterInfo != null)
                    {
                        // The mode the OK kept on the field (the menu's handler, and Save, write it as IsInclude):
                        // its filter writes Is_Not_In for both modes when fewer than 7 values are ticked.
                        this.IsInclude = this.SchemaNode.IsInclude;
                        // Sentinels are looked for only at the front: null at index 0, and blank
                        // at index 0 or 1. For ItemSource [null sentinel, blank sentinel, A] that
                        // gives 0 and 1. A sentinel further back is not pre-ticked here.
                        int emptyStringIndex = -1, nullStringIndex = -1;

                        if (this.ItemSource.Count > 0)
                        {
                            if (this.ItemSource[0].Equals(_nullString))
                            {
                                nullStringIndex = 0;
                            }

                            if (this.ItemSource[0].Equals(_emptyString))
                            {
                                emptyStringIndex = 0;
                            }
                            else if (this.ItemSource.Count > 1 && this.ItemSource[1].Equals(_emptyString))
                            {
                                emptyStringIndex = 1;
                            }
                        }

                        //matching nullstring to the collection if it is null and only at 0th index.
                        if (nullStringIndex > -1)
                        {
                            // This reverses how FilterInfo derived HasNull, so a tick survives a
                            // save and reload. In exclude mode a ticked null was saved with
                            // HasNull false, and !IsInclude && !HasNull ticks it again.
                            if (this.IsInclude && this.SchemaNode.FilterInfo.HasNull || !this.IsInclude && !this.SchemaNode.FilterInfo.HasNull)
                            {
                                filterSelectedItemsToFilter.Add(this.ItemSource[nullStringIndex]);
                            }
                        }

                        //matching empty string to the collection if it is null and only at 0th index.
                        if (emptyStringIndex > -1)
                        {
                            // The blank sentinel follows the same rule with HasEmpty.
                            if (this.IsInclude && this.SchemaNode.FilterInfo.HasEmpty || !this.IsInclude && !this.SchemaNode.FilterInfo.HasEmpty)
                            {
                                filterSelectedItemsToFilter.Add(this.ItemSource[emptyStringIndex]);
                            }
                        }
                    }

                    this.IsSelectedItemsSerialized = this.SchemaNode.FilterInfo.IsSelectedItemsSerialized;

                    if (this.SchemaNode.FilterInfo.DimensionFilterInfo != null)
                    {
                        // Saved values are appended to PrevSelectedItems, which keeps its earlier
                        // contents. The loop over ItemSource below removes the values still
                        // listed, leaving the saved values that the current list lacks.
                        PrevSelectedItems.AddRange(SchemaNode.FilterInfo.DimensionFilterInfo.Text);
                        foreach (var item in this.SchemaNode.FilterInfo.DimensionFilterInfo.Text)
                        {
                            // Example of the complement rule below: with ItemSource [A, B, C],
                            // saved text [B] and IsExcept false, include mode ticks A and C, while
                            // exclude mode ticks B alone.
                            if (this.IsSelectedItemsSerialized)
                            {
                                // Serialized lists are the ticked values themselves. They are
                                // taken one by one, even if ItemSource no longer holds them.
                                filterSelectedItemsToFilter.Add(item);
                            }
                            else
                            {
                                // If the saved list is not serialized, it holds the unticked values, or the
                                // ticked ones when the box excluded fewer than 7 (the OK's UnSelectedItems), so
                                // the checked set is its complement in ItemSource or the list itself. The
                                // break stops the values being added once per saved item.
                                filterSelectedItemsToFilter.AddRange(this.ItemSource.Where(i => this.SchemaNode.FilterInfo.DimensionFilterInfo.Text.Contains(i) != (this.IsInclude || this.SchemaNode.FilterInfo.IsExcept)));
                                break;
                            }
                        }
                    }
                    else if (this.SchemaNode.FilterInfo.DateFilterInfo != null)
                    {
                        PrevSelectedItems.AddRange(SchemaNode.FilterInfo.DateFilterInfo.DateFilterList);
                        foreach (var item in this.SchemaNode.FilterInfo.DateFilterInfo.DateFilterList)
                        {
                            if (this.IsSelectedItemsSerialized)
                            {
                                filterSelectedItemsToFilter.Add(item);
                            }
                            else
                            {
                                // The date list is always read through its complement here,
                                // whatever the include mode. With ItemSource [Q1, Q2, Q3] and
                                // saved [Q2], Q1 and Q3 are ticked; Except also drops repeats.
                                filterSelectedItemsToFilter.AddRange(this.ItemSource.Except(this.SchemaNode.FilterInfo.DateFilterInfo.DateFilterList));
                                break;
                            }
                        }
                    }

                    // SelectedKeyPairs becomes a copy of ItemSource, in order, so that
                    // FilterCommandExecuted can map ticks to positions.
                    foreach (var item in this.ItemSource)
                    {
                        SelectedKeyPairs.Add(item);

                        if (PrevSelectedItems.Contains(item))
                        {
                            PrevSelectedItems.Remove(item);
                        }
                    }

                    this.SelectedItemsToFilter = filterSelectedItemsToFilter;
                    // Set after the tick list so that HasValidFilter sees it. Any restored tick
                    // gives null, which counts as a valid filter; no ticks give false.
                    this.IsCheckAll = this.SelectedItemsToFilter.Count != 0 ? null : (bool?)false;
                }
            }
            else
            {
                // Without an engine the connection type cannot be checked, so nothing is ticked.
                if (this.DataEngine == null)
                {
                    return;
                }

                // With the tree-view filter on, everything counts as ticked and the lists are left
                // as they were.
                if (DashboardReport != null && DashboardReport.ActiveReport != null && DashboardReport.ActiveReport.EnableTreeViewFilter)
                {
                    this.IsCheckAll = true;
                }
                else
                {
                    string columnName = this.SchemaNode.UniqueColumnName;
                    var tempSelectedItemsToFilter = new List<string>();

                    // Each row's cell is mapped to the text ItemSource uses. DBNull or the text
                    // (Null) becomes the null sentinel, empty or (Blanks) becomes the blank
                    // sentinel, and Distinct leaves one entry per value.
                    if (DataEngine.ConnectionType != Syncfusion.Dashboard.Base.Data.ConnectionProviderType.Olap)
                    {
                        //keep 3 conditions for checking null, blank and values for identifying null and empty values even though case found at the bottom level.
                        Table.AsEnumerable().Select(r =>
                        {
                            //This condition is added for identifying null value
                            if (r[columnName] is System.DBNull || r[columnName].ToString() == "(Null)")
                            {
                                return _nullString;
                            }
                            else if (string.IsNullOrEmpty(r[columnName].ToString()) || r[columnName].ToString() == "(Blanks)")
                            {
                                //This condition is added for identifying empty value
                                return _emptyString;
                            }
                            else
                            {
                                if (DataEngine.ConnectionType == Syncfusion.Dashboard.Base.Data.ConnectionProviderType.Sql)
                                {
                                    // SQL values are matched to ItemSource case-insensitively
                                    // after trimming, so the checked text is the ItemSource
                                    // spelling. A value with no match keeps its trimmed text.
                                    return ItemSource.FirstOrDefault(item => item.Equals(r[columnName].ToString().TrimEnd(new char[0]), StringComparison.OrdinalIgnoreCase)) ?? r[columnName].ToString().TrimEnd(new char[0]);
                                }
                                else
                                {
                                    return r[columnName].ToString();
                                }
                            }
                        }).Distinct().ToList().ForEach(i =>
                        {
                            tempSelectedItemsToFilter.Add(i);
                        });
                    }
                    else
                    {
                        // The Olap path maps cells the same way, but without Sql trimming or
                        // matching. It has no Distinct, so repeats are kept and the count below
                        // includes them.
                        Table.AsEnumerable().Select(r =>
                        {
                            //This condition is added for identifying null value
                            if (!(r[columnName] is System.DBNull) && r[columnName].ToString() != "(Null)")
                            {
                                if (!string.IsNullOrEmpty(r[columnName].ToString()) && r[columnName].ToString() != "(Blanks)")
                                {
                                    return r[columnName].ToString();
                                }
                                else
                                {
                                    return _emptyString;
                                }
                            }
                            else
                            {
                                return _nullString;
                            }
                        }).ToList().ForEach(i =>
                        {
                            tempSelectedItemsToFilter.Add(i);
                        });
                    }

                    // Fewer values than ItemSource means only part of the list is shown. With five
                    // listed values and three found, IsCheckAll becomes false and three positions
                    // are stored. A found value absent from ItemSource gets position -1 from
                    // IndexOf.
                    if (tempSelectedItemsToFilter.Count < this.ItemSource.Count)
                    {
                        this.IsCheckAll = false;

                        this.SelectedItemsToFilter = tempSelectedItemsToFilter;

                        if (this.SelectedItemsToFilter != null)
                        {
                            SelectedIndexes = new List<int>();

                            foreach (var item in this.SelectedItemsToFilter)
                            {
                                SelectedIndexes.Add(this.ItemSource.IndexOf(item));
                            }
                        }
                        else
                        {
                            this.SelectedItemsToFilter = new List<string>();
                            this.SelectedIndexes = new List<int>();
                        }
                    }
                    else
                    {
                        // As many values as ItemSource, or more, means everything counts as
                        // ticked: the lists are emptied and IsCheckAll becomes true.
                        this.SelectedItemsToFilter = new List<string>();
                        this.SelectedIndexes = new List<int>();
                        this.IsCheckAll = true;
                    }
                }
            }
        }

        /// <summary>
        /// The TopN Command Executed Event.
        /// </summary>
        /// <param name="parameter">Filter action completed status</param>
        private void TopLevelCommandExecuted(object parameter)
        {
            // Nothing happens without a TopLevelCompleted subscriber. IsCreated is true only for
            // the string True; a boxed bool true does not equal that string, so it reports false.
            if (TopLevelCompleted != null)
            {
                TopLevelCompleted(this, new FieldCustomizationEventArgs() { IsCreated = parameter != null && parameter.Equals("True") });
            }
        }
    }
}
