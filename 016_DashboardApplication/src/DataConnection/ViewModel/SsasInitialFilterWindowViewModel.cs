/*
 * Backs a dialog where the user builds the initial filters of a data design, translating between
 * saved FilterColumn objects and editable FilterDataSource entries. Setting DataDesignViewModel
 * gathers the column schemas and rebuilds one entry per saved column through SetDateFields,
 * SetDimensionFields or SetBooleanField. AddFilter and DeleteFilter change the entry list, then
 * reset the first entry's operator and recompute Top N visibility, logical-operator availability
 * and the accept button, in that order. The apply command runs CreateInitialFilter, which turns
 * the entries back into FilterColumn objects, skipping those that select everything, and stores
 * the list on the DataDesignViewModel and its table views before setting IsClose. IsOpened must
 * already be true for the accept button to be enabled at all, and defining CODE_ANALYSIS keeps the
 * SuppressMessage attribute, which is conditional on that symbol, in the build.
 */
#define CODE_ANALYSIS

namespace DashboardApplication.DataConnection.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using DashboardApplication.CustomControls;
    using DashboardApplication.DataConnection.Views;
    using DashboardApplication.Helpers;
    using DashboardApplication.Localization;
    using DashboardApplication.ViewModel;
    using Syncfusion.Dashboard.Base;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Base.Filter;
    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.Dashboard.Base.Serialization.DataSources;

    /// <summary>
    /// SsasInitialFilter window View Model.
    /// </summary>
    public class SsasInitialFilterWindowViewModel : ViewModelBase
    {
        #region private

        /// <summary>
        /// Backing field for DataDesignViewModel. Assigning through the property, not this field,
        /// is what loads the columns and saved filters.
        /// </summary>
        private DataDesignViewModel _dataDesignViewModel;

        /// <summary>
        /// Backing field for EnableAcceptButton, normally recomputed by
        /// SetEnableOrDisableApplyButton and forced true by the DataDesignViewModel setter when
        /// saved filters load into an opened dialog.
        /// </summary>
        private bool _enableAcceptButton;

        /// <summary>
        /// Editable filter entries shown in the dialog. The first entry has its operator reset to
        /// None and hidden whenever the list changes through AddFilter or DeleteFilter.
        /// </summary>
        private ObservableCollection<FilterDataSource> _filterDataSourceList;

        /// <summary>
        /// Backing field for IsClose. Both the close command and a finished apply set it to true.
        /// </summary>
        private bool _isClose;

        /// <summary>
        /// Backing field for IsOpened. It raises no change notification and gates whether the
        /// accept button can ever be enabled.
        /// </summary>
        private bool _isOpened;

        /// <summary>
        /// Backing field for ItemSource, the selected dimension columns taken from the main window
        /// in the constructor.
        /// </summary>
        private Collection<SchemaInfo> _itemSource;

        /// <summary>
        /// Columns offered by every entry, shared by reference as each FilterDataSource's
        /// SchemaList and used to resolve top-N measures by unique name. GetColumnSchemaList
        /// appends to it on each non-null DataDesignViewModel assignment and nothing here clears
        /// it.
        /// </summary>
        private readonly Collection<SchemaInfo> _columnSchemaInfos = new Collection<SchemaInfo>();

        /// <summary>
        /// Marker entry compared against the dimension item list for blank values. It is turned
        /// into FilterDataSource.HasEmpty on apply and put back into the selection from HasEmpty
        /// when saved filters are loaded.
        /// </summary>
        private readonly string _emptyString = "(blank)\u007F";

        /// <summary>
        /// Marker entry compared against date and dimension item lists for null values. It is
        /// turned into HasNull on apply and restored into the selection from HasNull when saved
        /// filters are loaded.
        /// </summary>
        private readonly string _nullString = "(null)\u007F";

        /// <summary>
        /// The application's main window; it is null when Application.Current.MainWindow is not a
        /// MainWindow, which makes the constructor skip filling ItemSource.
        /// </summary>
        private MainWindow mainWindow { get; set; }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="SsasInitialFilterWindowViewModel" /> class.
        /// </summary>
        public SsasInitialFilterWindowViewModel()
        {
            // Commands are bound to private handlers; Delete receives the entry to remove as its
            // command parameter.
            this.CloseCommand = new RelayCommand(this.CloseCommandExecuted);
            this.ApplyCommand = new RelayCommand(this.CreateInitialFilter);
            this.DeleteCommand = new RelayCommand(this.DeleteFilter);
            // The entry list must exist before DataDesignViewModel is assigned, because that
            // setter reads its Count and adds to it.
            this.FilterDataSourceList = new ObservableCollection<FilterDataSource>();
            // The as-cast yields null rather than throwing when the main window has another type.
            this.mainWindow = Application.Current.MainWindow as MainWindow;
            this.ItemSource = new Collection<SchemaInfo>();
            if (this.mainWindow != null)
            {
                // Fetching the schema collection of the dimension items to be used in the create filter column
                var schemaCollection = this.mainWindow.DashboardDesigner.DataDesignView.ViewModel.SchemaInfoCollectionDetails[0].
                    SchemaInfoCollection.Where(i => i.ColumnType == FieldType.Dimension && i.IsSelected);

                // Only the first element of SchemaInfoCollectionDetails is read, and only
                // dimension columns with IsSelected set are kept. The Where query is lazy, so it
                // is evaluated here in the loop.
                foreach (var schema in schemaCollection)
                {
                    this.ItemSource.Add(schema);
                }
            }
        }


        /// <summary>
        /// Gets or sets the command that applies the initial filters.
        /// </summary>
        public RelayCommand ApplyCommand { get; set; }

        /// <summary>
        /// Gets or sets the command that closes the window.
        /// </summary>
        public RelayCommand CloseCommand { get; set; }

        /// <summary>
        /// Gets or sets the data design view model.
        /// </summary>
        public DataDesignViewModel DataDesignViewModel
        {
            // Returns the field as stored; reading it triggers no loading.
            get { return this._dataDesignViewModel; }

            set
            {
                // The field is set before the helper calls below because they read it directly.
                this._dataDesignViewModel = value;
                if (this._dataDesignViewModel != null)
                {
                    // Columns must be gathered first, since GetInitialFilterList looks up saved
                    // columns and top-N measures in _columnSchemaInfos.
                    this.GetColumnSchemaList();
                    // With no saved list, no entries are rebuilt and the dialog starts with
                    // whatever is already in FilterDataSourceList.
                    if (this._dataDesignViewModel.InitialFilterList != null)
                    {
                        this.GetInitialFilterList();
                    }

                    // The follow-up only runs when at least one entry exists, whether rebuilt from
                    // saved filters or added earlier.
                    if (this.FilterDataSourceList.Count > 0)
                    {
                        // The leading entry has nothing before it to join with, so its operator
                        // selector is hidden.
                        this.FilterDataSourceList.First().HideOperandType = true;

                        // Logical operators are disabled for every entry when any dimension entry
                        // uses top N and there are two or more entries.
                        this.SetEnableOrDisableLogicalOperatorOption();

                        // Top N is hidden for every entry when two or more entries exist and some
                        // entry shows a non-None operator.
                        this.SetShowOrHideTopNOption();

                        // Saved filters count as applicable, so the button is switched on directly
                        // instead of being validated through SetEnableOrDisableApplyButton; this
                        // only happens if IsOpened was set before this assignment.
                        if (this.IsOpened)
                        {
                            this.EnableAcceptButton = true;
                        }
                    }
                }

                // Raised after all loading so listeners see the fully populated entries.
                this.OnPropertyChanged("DataDesignViewModel");
            }
        }

        /// <summary>
        /// Command that removes the FilterDataSource passed as its parameter; it is bound to
        /// DeleteFilter in the constructor.
        /// </summary>
        public RelayCommand DeleteCommand { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether enable accept button
        /// </summary>
        public bool EnableAcceptButton
        {
            get
            {
                return this._enableAcceptButton;
            }

            set
            {
                // The notification is raised on every assignment, even when the value does not
                // change.
                this._enableAcceptButton = value;
                this.OnPropertyChanged("EnableAcceptButton");
            }
        }

        /// <summary>
        /// Gets the filter data source list.
        /// </summary>
        public ObservableCollection<FilterDataSource> FilterDataSourceList
        {
            get
            {
                // The same collection instance is kept for the lifetime of the view model; callers
                // mutate it in place.
                return this._filterDataSourceList;
            }

            private set
            {
                // Only the constructor replaces the list; GetInitialFilterList adds through the
                // backing field, which still raises the collection's own change events.
                this._filterDataSourceList = value;
                this.OnPropertyChanged("FilterDataSourceList");
            }
        }

        /// <summary>
        /// Gets or Sets the isClose property
        /// If the property is true, then the filter dialog box will get
        /// closed. 
        /// </summary>
        public bool IsClose
        {
            get { return this._isClose; }

            set
            {
                // A bound view can react to the change notification; nothing here resets the flag
                // to false.
                this._isClose = value;
                this.OnPropertyChanged("IsClose");
            }
        }

        /// <summary>
        /// Gets or Sets the isOpened property
        /// This property will set the status of window opened as true.
        /// </summary>
        public bool IsOpened
        {
            get { return this._isOpened; }

            // No change notification is raised, so bindings will not see updates made after the
            // view reads it.
            set { this._isOpened = value; }
        }

        /// <summary>
        /// Gets the column schema collection.
        /// </summary>
        public Collection<SchemaInfo> ItemSource
        {
            get { return this._itemSource; }

            // Only the constructor assigns the collection; afterwards items are added into it.
            private set { this._itemSource = value; this.OnPropertyChanged("ItemSource"); }
        }

        /// <summary>
        /// Copies a saved relative-date definition into the entry's DateFilter and returns the same
        /// entry. The anchor date is parsed with the invariant culture, so the saved string must be
        /// in an invariant-readable format. LastCount takes the saved Range only for Last and
        /// LastPeriodic instances and is 1 otherwise: Instance Last with Range 3 gives 3, any other
        /// instance with Range 3 gives 1. The caller checks that RelativeDateFilter is not null
        /// before calling.
        /// </summary>
        public static FilterDataSource SetRelativeDateFields(FilterColumn column, FilterDataSource ds)
        {
            ds.DateFilter.RelativeDateData = new RelativeDateFilterViewModel
            {
                AnchorDate = DateTime.Parse(column.RelativeDateFilter.AnchorDate, CultureInfo.InvariantCulture),
                Instance = column.RelativeDateFilter.Instance,
                UseAnchorDate = column.RelativeDateFilter.UseAnchorDate,
                LastCount = (column.RelativeDateFilter.Instance == DateInstance.Last || column.RelativeDateFilter.Instance == DateInstance.LastPeriodic)
                ? column.RelativeDateFilter.Range : 1,
            };

            // The date type is applied through a method on the new object, so it can only be set
            // after the initializer has created it.
            ds.DateFilter.RelativeDateData.SetSelectedDateType(column.RelativeDateFilter.RelativeDateFormatType);
            return ds;
        }

        /// <summary>
        /// This method helps to add filter to the collection
        /// </summary>
        /// <param name="schema">schema info which needs to be added as filter</param>
        public void AddFilter(SchemaInfo schema)
        {
            // New entries share the column list and start with the first column as their top-N
            // measure, or none when the list is empty.
            FilterDataSource filterDataSource = new FilterDataSource()
            {
                SchemaList = this._columnSchemaInfos,
                SelectedSchemaItem = schema,
                DataDesignViewModel = this._dataDesignViewModel,
                TopFilter = { SelectedTopNSchema = this._columnSchemaInfos.Count > 0 ? this._columnSchemaInfos[0] : null }
            };

            // The entry is appended at the end, so the existing first entry stays first.
            this.FilterDataSourceList.Add(filterDataSource);
            if (this.FilterDataSourceList.Count > 0)
            {
                // The first entry is reset every time, so an operator chosen on an entry that
                // becomes first is discarded.
                this.FilterDataSourceList.First().SelectedOperatorType = OperatorType.None;
                this.FilterDataSourceList.First().HideOperandType = true;
            }

            // Top N visibility is computed first because it depends on operator choices; logical
            // operator availability then depends on top-N flags, and the accept button is checked
            // last against the final state.
            this.SetShowOrHideTopNOption();

            this.SetEnableOrDisableLogicalOperatorOption();

            this.SetEnableOrDisableApplyButton();
        }

        /// <summary>
        /// Rebuilds a Boolean entry from a saved column and returns the same entry. Selection flags
        /// come from the literal strings Null, True and False in SelectedBoolValues; when that list
        /// is null or empty the three flags keep their current values.
        /// </summary>
        public FilterDataSource SetBooleanField(FilterColumn filterCol, FilterDataSource ds)
        {
            ds.SelectedOperatorType = filterCol.SelectedOperator;
            if (filterCol.DimensionFilterInfo.SelectedBoolValues != null && filterCol.DimensionFilterInfo.SelectedBoolValues.Count > 0)
            {
                ds.BooleanFilter.HasNull = filterCol.DimensionFilterInfo.SelectedBoolValues.Contains("Null");
                ds.BooleanFilter.HasTrue = filterCol.DimensionFilterInfo.SelectedBoolValues.Contains("True");
                ds.BooleanFilter.HasFalse = filterCol.DimensionFilterInfo.SelectedBoolValues.Contains("False");
            }

            // The top-N flag is copied whether or not the top properties below are used.
            ds.BooleanFilter.IsTopEnabledBoolean = filterCol.IsTop;

            if (ds.BooleanFilter.IsTopEnabledBoolean)
            {
                // Top settings are copied only when top N was saved. The measure is found by
                // matching UniqueColumnName against TopMeasureName and is null when no column
                // matches.
                var topProb = filterCol.TopProperties;
                ds.TopFilter.NumberOfRecords = topProb.NoOfRecords;
                ds.TopFilter.TopMode = topProb.Mode.ToString();
                ds.TopFilter.SelectedTopNSchema =
                    this._columnSchemaInfos.FirstOrDefault(
                        (SchemaInfo schemaInfo) => schemaInfo.UniqueColumnName == topProb.TopMeasureName);
                ds.TopFilter.SelectedTopSummary = topProb.SummaryType;
                ds.TopFilter.SelectedTopModeIndex = topProb.TopModeIndex;
                ds.TopFilter.SelectedTopSummaryIndex = topProb.TopSummaryIndex;
            }

            return ds;
        }

        /// <summary>
        /// This method helps decide if the apply button has to be enabled or disabled based on the new selection
        /// </summary>
        public void SetEnableOrDisableApplyButton()
        {
            // Decides whether Apply is allowed. A closed dialog always disables it. Otherwise it
            // starts enabled and the first entry that fails a check disables it and stops the
            // scan.
            if (this.IsOpened)
            {
                bool isEnabled = true;
                if (this.DataDesignViewModel != null)
                {
                    // With no saved filters and no entries there is nothing to apply. When saved
                    // filters exist, an empty entry list keeps the button enabled, so applying
                    // stores an empty filter list.
                    if (this.DataDesignViewModel.InitialFilterList == null || this.DataDesignViewModel.InitialFilterList.Count == 0)
                    {
                        if (this.FilterDataSourceList == null || this.FilterDataSourceList.Count == 0)
                        {
                            isEnabled = false;
                        }
                    }
                }

                // Each entry is checked in order; the first failing entry decides the result.
                foreach (FilterDataSource filterDataSource in this.FilterDataSourceList)
                {
                    // An entry without a chosen column cannot be applied.
                    if (filterDataSource.SelectedSchema == null)
                    {
                        isEnabled = false;
                        break;
                    }

                    // Only dimension columns are validated here; entries of other column types
                    // pass unchecked.
                    if (filterDataSource.SelectedSchema.ColumnType == FieldType.Dimension)
                    {
                        // Every path through this DateTime branch ends in continue or break, so
                        // the Boolean and dimension checks below only see non-DateTime columns.
                        if (filterDataSource.SelectedSchema.DataType == "DateTime")
                        {
                            // The format is compared against localized resource strings. Anything
                            // other than exact or relative dates is a value-list date filter,
                            // which is rejected when every date is checked and top N is off,
                            // because it would filter nothing.
                            if (filterDataSource.DateFilter.SelectedDateFormat != ResourceWrapper.RelationalSplitButtonHeaderTextExactDate &&
                                filterDataSource.DateFilter.SelectedDateFormat != ResourceWrapper.InitialFilterUserControlDimensionConditionItemRelativeDates)
                            {
                                if (filterDataSource.DateFilter.IsCheckAllDate == true && !filterDataSource.DateFilter.IsTopEnabledDate)
                                {
                                    isEnabled = false;
                                    break;
                                }

                                continue;
                            }
                            else
                            {
                                // Relative dates are always accepted here.
                                if (filterDataSource.DateFilter.SelectedDateFormat != ResourceWrapper.RelationalSplitButtonHeaderTextExactDate)
                                {
                                    continue;
                                }

                                // An exact-date entry is "original" when its range still reaches
                                // the data bounds for the chosen operation.
                                var isDateFilterIsOriginal = false;

                                switch (filterDataSource.DateFilter.ExactDateFilterOperation)
                                {
                                    // Between is original when StartDate equals MinDate and
                                    // EndDate equals MaxDate, for example when both were filled
                                    // from the data's minimum and maximum and left unchanged.
                                    case DateFilterType.Between:
                                        if (filterDataSource.DateFilter.StartDate == filterDataSource.DateFilter.MinDate && filterDataSource.DateFilter.EndDate == filterDataSource.DateFilter.MaxDate)
                                        {
                                            isDateFilterIsOriginal = true;
                                        }

                                        break;
                                    // LessThanEqual counts as original when StartDate is still
                                    // MinDate, matching how SetExactDateFilterInfo pins StartDate
                                    // for this operation.
                                    case DateFilterType.LessThanEqual:
                                        if (filterDataSource.DateFilter.StartDate == filterDataSource.DateFilter.MinDate)
                                        {
                                            isDateFilterIsOriginal = true;
                                        }

                                        break;
                                    // GreaterThanEqual counts as original when EndDate is still
                                    // MaxDate. Any other operation leaves the flag false, so the
                                    // entry is accepted.
                                    case DateFilterType.GreaterThanEqual:
                                        if (filterDataSource.DateFilter.EndDate == filterDataSource.DateFilter.MaxDate)
                                        {
                                            isDateFilterIsOriginal = true;
                                        }

                                        break;
                                }

                                // A changed range, or an unchanged one with top N on, is
                                // acceptable; only an unchanged range without top N disables the
                                // button.
                                if (!isDateFilterIsOriginal || filterDataSource.DateFilter.IsTopEnabledDate)
                                {
                                    continue;
                                }

                                isEnabled = false;
                                break;
                            }
                        }

                        if (filterDataSource.SelectedSchema.DataType == "Boolean")
                        {
                            // Rejected when top N is off and IsSelectAll has any value, or when
                            // top N is on and IsSelectAll is false. The same condition makes
                            // CreateInitialFilter skip the entry.
                            if (!filterDataSource.BooleanFilter.IsTopEnabledBoolean && filterDataSource.BooleanFilter.IsSelectAll != null ||
                                filterDataSource.BooleanFilter.IsTopEnabledBoolean && filterDataSource.BooleanFilter.IsSelectAll == false)
                            {
                                isEnabled = false;
                                break;
                            }
                        }
                        else
                        {
                            // An inclusion filter with every value checked and no top N is
                            // rejected only when it is the sole entry. With two entries such an
                            // entry passes here and is simply skipped by CreateInitialFilter.
                            if (filterDataSource.DimensionFilter.SelectedDimensionCondition == ResourceWrapper.UserControlMultipleSelectionComboBoxInclusion &&
                            !filterDataSource.DimensionFilter.IsTopEnabled && filterDataSource.DimensionFilter.IsCheckAllDimensions == true &&
                             this.FilterDataSourceList.Count == 1)
                            {
                                isEnabled = false;
                                break;
                            }
                        }
                    }
                }

                // Written once after the scan so listeners get a single notification with the
                // final result.
                this.EnableAcceptButton = isEnabled;
            }
            else
            {
                // A dialog that has not been marked opened never enables Apply.
                this.EnableAcceptButton = false;
            }
        }

        /// <summary>
        /// Method to enable or disable "or" option of logical operator
        /// </summary>
        public void SetEnableOrDisableLogicalOperatorOption()
        {
            // Top N and logical operators exclude each other across entries. With two or more
            // entries, a top-N flag on any dimension entry disables the operator for all of them;
            // otherwise all are enabled.
            if (this.FilterDataSourceList != null)
            {
                if (this.FilterDataSourceList.Count > 1)
                {
                    // The top flag is read from the part that matches the column type: DateFilter
                    // for DateTime, BooleanFilter for Boolean, DimensionFilter otherwise. When the
                    // matching part is null, the check falls through to the next case.
                    if (this.FilterDataSourceList.Any(filter =>
                        (filter.SelectedSchema != null && filter.SelectedSchema.ColumnType == FieldType.Dimension) &&
                         ((filter.SelectedSchema.DataType == "DateTime" && filter.DateFilter != null) ? filter.DateFilter.IsTopEnabledDate :
                           (filter.SelectedSchema.DataType == "Boolean" && filter.BooleanFilter != null) ? filter.BooleanFilter.IsTopEnabledBoolean :
                           (filter.DimensionFilter != null && filter.DimensionFilter.IsTopEnabled))))
                    {
                        foreach (var filterDataSource in this.FilterDataSourceList)
                        {
                            filterDataSource.IsEnableLogicalOperator = false;
                        }
                    }
                    else
                    {
                        foreach (var filterDataSource in this.FilterDataSourceList)
                        {
                            filterDataSource.IsEnableLogicalOperator = true;
                        }
                    }
                }
                else
                {
                    // With zero or one entry there is no conflict, so operators stay enabled.
                    foreach (var filterDataSource in this.FilterDataSourceList)
                    {
                        filterDataSource.IsEnableLogicalOperator = true;
                    }
                }
            }
        }

        /// <summary>
        /// Method to set or show "top N" option
        /// </summary>
        public void SetShowOrHideTopNOption()
        {
            // Mirror of the logical-operator rule. With two or more entries, any entry that shows
            // its operator and has chosen something other than None hides top N on every entry.
            if (this.FilterDataSourceList != null)
            {
                if (this.FilterDataSourceList.Count > 1)
                {
                    // The first entry is excluded through HideOperandType, so its stale operator
                    // value does not count.
                    if (this.FilterDataSourceList.Any(filter => !filter.HideOperandType && filter.SelectedOperatorType != OperatorType.None))
                    {
                        foreach (var filterDataSource in this.FilterDataSourceList)
                        {
                            filterDataSource.IsShowTopN = false;
                        }
                    }
                    else
                    {
                        foreach (var filterDataSource in this.FilterDataSourceList)
                        {
                            filterDataSource.IsShowTopN = true;
                        }
                    }
                }
                else
                {
                    // A single entry can always offer top N.
                    foreach (var filterDataSource in this.FilterDataSourceList)
                    {
                        filterDataSource.IsShowTopN = true;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds a date entry from a saved column and returns the same entry. Relative dates go
        /// to SetRelativeDateFields, exact dates to SetExactDateFilterInfo, and other formats
        /// restore a value-list selection; top N settings are copied last in every case.
        /// </summary>
        internal FilterDataSource SetDateFields(FilterColumn filterCol, FilterDataSource ds)
        {
            ds.SelectedOperatorType = filterCol.SelectedOperator;

            // The saved date format is written onto the entry's selected column, and
            // CreateInitialFilter later uses it to choose the relative, exact or value-list path.
            ds.SelectedSchema.DateTimeFormat = filterCol.DateFilterInfo.DateFormat;
            if (filterCol.RelativeDateFilter != null)
            {
                // The format index is set before the relative data, in both branches, so the
                // DateFilter knows its format before the detailed fields arrive.
                ds.DateFilter.SelectedDateFormatIndex = filterCol.DateFilterInfo.SelectedIndex;
                ds = SetRelativeDateFields(filterCol, ds);
            }
            else
            {
                ds.DateFilter.SelectedDateFormatIndex = filterCol.DateFilterInfo.SelectedIndex;

                if (filterCol.ColumnInfo.DateTimeFormat == DateTimeFormat.ExactDate)
                {
                    // Exact dates need the column's minimum and maximum, which
                    // SetExactDateFilterInfo fetches from the data source.
                    this.SetExactDateFilterInfo(filterCol, ds);
                }
                else
                {
                    // A saved non-empty Source is reused as the item list. Otherwise the values
                    // are fetched through a new SsasInitialFilterUserControl and stored into
                    // Source in place, so filterCol.Source and ItemsDate end up as the same list
                    // instance.
                    if (filterCol.Source != null && filterCol.Source.Count != 0)
                    {
                        ds.DateFilter.ItemsDate = filterCol.Source;
                    }
                    else
                    {
                        var initialFilterUserControl = new SsasInitialFilterUserControl { DataDesignViewModel = this.DataDesignViewModel };
                        filterCol.Source = filterCol.Source ?? new List<string>();
                        filterCol.Source.Clear();
                        filterCol.Source.AddRange(initialFilterUserControl.MultiSelectionComboBoxDataBind(filterCol.ColumnInfo));
                        ds.DateFilter.ItemsDate = filterCol.Source;
                    }

                    // Columns saved as select-all keep whatever selection the DateFilter already
                    // has.
                    if (!filterCol.ColumnInfo.IsSelectAllForAllowFilter)
                    {
                        switch (filterCol.DateFilterInfo.Action)
                        {
                            case FilterColumnAction.Include:
                                // Any previous selection is cleared so the restore starts empty.
                                ds.DateFilter.SelectedIndexesDate.Clear();
                                ds.DateFilter.SelectedDateFilterValues.Clear();

                                // In include mode the null marker is selected when nulls were
                                // included.
                                if (ds.DateFilter.ItemsDate != null && ds.DateFilter.ItemsDate.Contains(this._nullString) && filterCol.HasNull)
                                {
                                    ds.DateFilter.SelectedDateFilterValues.Add(this._nullString);
                                }

                                // Serialized items are the selected values themselves. Otherwise
                                // the saved list is treated as the unselected values and the
                                // selection becomes every Source item not in it: Source [a, b, c]
                                // with saved [b] gives a and c. An empty saved list adds nothing
                                // in either mode.
                                foreach (var dateVal in filterCol.DateFilterInfo.DateFilterList)
                                {
                                    if (filterCol.IsSelectedItemsSerialized)
                                    {
                                        ds.DateFilter.SelectedDateFilterValues.Add(dateVal);
                                    }
                                    else
                                    {
                                        ds.DateFilter.SelectedDateFilterValues.AddRange(filterCol.Source.Except(filterCol.DateFilterInfo.DateFilterList));
                                        break;
                                    }
                                }

                                // Indexes are derived from the values; a value missing from
                                // ItemsDate gets index -1.
                                foreach (var value in ds.DateFilter.SelectedDateFilterValues)
                                {
                                    if (ds.DateFilter.ItemsDate != null)
                                    {
                                        ds.DateFilter.SelectedIndexesDate.Add(ds.DateFilter.ItemsDate.IndexOf(value));
                                    }
                                }

                                ds.DateFilter.IsIncludeDate = true;
                                // Nothing selected is shown as all checked (true); any selection
                                // leaves the tri-state null.
                                ds.DateFilter.IsCheckAllDate = ds.DateFilter.SelectedDateFilterValues.Count != 0 ? null : (bool?)true;

                                break;

                            case FilterColumnAction.Exclude:
                                ds.DateFilter.SelectedIndexesDate.Clear();
                                ds.DateFilter.SelectedDateFilterValues.Clear();

                                // In exclude mode the null marker is selected when nulls were not
                                // kept, the inverse of the include case.
                                if (ds.DateFilter.ItemsDate != null && ds.DateFilter.ItemsDate.Contains(this._nullString) && !filterCol.HasNull)
                                {
                                    ds.DateFilter.SelectedDateFilterValues.Add(this._nullString);
                                }

                                // Same serialized and complement handling as the include branch;
                                // Except also drops duplicate values.
                                foreach (var dateVal in filterCol.DateFilterInfo.DateFilterList)
                                {
                                    if (filterCol.IsSelectedItemsSerialized)
                                    {
                                        ds.DateFilter.SelectedDateFilterValues.Add(dateVal);
                                    }
                                    else
                                    {
                                        ds.DateFilter.SelectedDateFilterValues.AddRange(filterCol.Source.Except(filterCol.DateFilterInfo.DateFilterList));
                                        break;
                                    }
                                }

                                foreach (var value in ds.DateFilter.SelectedDateFilterValues)
                                {
                                    if (ds.DateFilter.ItemsDate != null)
                                    {
                                        ds.DateFilter.SelectedIndexesDate.Add(ds.DateFilter.ItemsDate.IndexOf(value));
                                    }
                                }

                                // Marks the selection as excluded values, which
                                // CreateInitialFilter copies to SelectedSchema.IsInclude.
                                ds.DateFilter.IsIncludeDate = false;
                                ds.DateFilter.IsCheckAllDate = ds.DateFilter.SelectedDateFilterValues.Count != 0 ? null : (bool?)true;

                                break;
                        }
                    }
                }
            }

            // The top-N flag is copied for every date format, including relative and exact dates.
            ds.DateFilter.IsTopEnabledDate = filterCol.IsTop;

            if (ds.DateFilter.IsTopEnabledDate)
            {
                // The top measure is matched by unique name against the shared column list and is
                // null when absent.
                var topProb = filterCol.TopProperties;
                ds.TopFilter.NumberOfRecords = topProb.NoOfRecords;
                ds.TopFilter.TopMode = topProb.Mode.ToString();
                ds.TopFilter.SelectedTopNSchema = this._columnSchemaInfos.FirstOrDefault(
                    (SchemaInfo schemaInfo) => schemaInfo.UniqueColumnName == topProb.TopMeasureName);

                ds.TopFilter.SelectedTopSummary = topProb.SummaryType;
                ds.TopFilter.SelectedTopModeIndex = topProb.TopModeIndex;
                ds.TopFilter.SelectedTopSummaryIndex = topProb.TopSummaryIndex;
            }

            return ds;
        }

        /// <summary>
        /// Rebuilds a text-dimension entry from a saved column. It returns the same entry, or null
        /// when an include or exclude filter has nothing left to select and no top N, in which case
        /// the caller drops it.
        /// </summary>
        internal FilterDataSource SetDimensionFields(FilterColumn filterCol, FilterDataSource ds)
        {
            ds.DimensionFilter.SelectedDimensionConditionIndex = filterCol.DimensionFilterInfo.SelectedIndex;

            ds.SelectedOperatorType = filterCol.SelectedOperator;
            // This enum name is a placeholder; each case below overwrites it with the matching
            // localized resource string that the UI and CreateInitialFilter compare against.
            ds.DimensionFilter.SelectedDimensionCondition = filterCol.DimensionFilterInfo.Conditions.ToString();

            // Saved values are reused when present. Otherwise they are fetched from the data
            // source and written into filterCol.Source in place, so the entry and the saved column
            // share one list.
            if (filterCol.Source.Count != 0)
            {
                ds.DimensionFilter.ItemsDimension = filterCol.Source;
            }
            else
            {
                var initialFilterUserControl = new SsasInitialFilterUserControl { DataDesignViewModel = this.DataDesignViewModel };
                filterCol.Source.Clear();
                filterCol.Source.AddRange(initialFilterUserControl.MultiSelectionComboBoxDataBind(filterCol.ColumnInfo));
                ds.DimensionFilter.ItemsDimension = filterCol.Source;
            }

            switch (filterCol.DimensionFilterInfo.Conditions)
            {
                case TextFilterOption.Include:
                    // The previous selection is cleared so values are not doubled when the entry
                    // is rebuilt.
                    ds.DimensionFilter.SelectedIndexes.Clear();
                    ds.DimensionFilter.SelectedDimensionValues.Clear();
                    ds.DimensionFilter.IsIncludeDimension = true;
                    // Include and Exclude both use the inclusion condition; IsIncludeDimension is
                    // what separates them.
                    ds.DimensionFilter.SelectedDimensionCondition = ResourceWrapper.UserControlMultipleSelectionComboBoxInclusion;
                    if (ds.DimensionFilter.ItemsDimension != null)
                    {
                        // The null and blank markers are selected when the saved column included
                        // those values.
                        if (ds.DimensionFilter.ItemsDimension.Contains(this._nullString) && filterCol.HasNull)
                        {
                            ds.DimensionFilter.SelectedDimensionValues.Add(this._nullString);
                        }

                        if (ds.DimensionFilter.ItemsDimension.Contains(this._emptyString) && filterCol.HasEmpty)
                        {
                            ds.DimensionFilter.SelectedDimensionValues.Add(this._emptyString);
                        }
                    }

                    if (ds.SelectedSchema.DataType == "Boolean")
                    {
                        // Boolean columns keep only the first saved text as their selected value.
                        ds.DimensionFilter.SelectedBoolean = filterCol.DimensionFilterInfo.Text.FirstOrDefault();
                    }
                    else
                    {
                        // Saved values that no longer appear in the item list are removed from the
                        // saved column itself.
                        filterCol.DimensionFilterInfo.Text.RemoveAll(item => ds.DimensionFilter.ItemsDimension.IndexOf(item) == -1);

                        // With no markers, no remaining values and no top N there is nothing to
                        // filter, so null tells GetInitialFilterList to drop this column.
                        if (ds.DimensionFilter.SelectedDimensionValues.Count == 0 &&
                            (filterCol.DimensionFilterInfo.Text.Count == 0 && !filterCol.IsTop))
                        {
                            return null;
                        }

                        // Serialized items are added as they are; otherwise the saved texts are
                        // treated as the unselected values and the selection becomes the rest of
                        // Source.
                        foreach (var dimensionVal in filterCol.DimensionFilterInfo.Text)
                        {
                            if (filterCol.IsSelectedItemsSerialized)
                            {
                                ds.DimensionFilter.SelectedDimensionValues.Add(dimensionVal);
                            }
                            else
                            {
                                ds.DimensionFilter.SelectedDimensionValues.AddRange(filterCol.Source.Except(filterCol.DimensionFilterInfo.Text));
                                break;
                            }
                        }

                        // Indexes follow the values' positions in ItemsDimension.
                        foreach (var value in ds.DimensionFilter.SelectedDimensionValues)
                        {
                            if (ds.DimensionFilter.ItemsDimension != null)
                            {
                                ds.DimensionFilter.SelectedIndexes.Add(ds.DimensionFilter.ItemsDimension.IndexOf(value));
                            }
                        }
                    }

                    // Nothing selected is shown as all checked; any selection leaves the tri-state
                    // null.
                    ds.DimensionFilter.IsCheckAllDimensions = ds.DimensionFilter.SelectedDimensionValues.Count != 0 ? null : (bool?)true;
                    break;
                case TextFilterOption.Exclude:
                    ds.DimensionFilter.SelectedIndexes.Clear();
                    ds.DimensionFilter.SelectedDimensionValues.Clear();
                    ds.DimensionFilter.IsIncludeDimension = false;
                    // Exclude shares the inclusion condition string; IsIncludeDimension false is
                    // what marks it as excluded.
                    ds.DimensionFilter.SelectedDimensionCondition = ResourceWrapper.UserControlMultipleSelectionComboBoxInclusion;

                    if (ds.DimensionFilter.ItemsDimension != null)
                    {
                        // Markers are selected when the saved column did not keep nulls or blanks,
                        // the reverse of the include case.
                        if (ds.DimensionFilter.ItemsDimension.Contains(this._nullString) && !filterCol.HasNull)
                        {
                            ds.DimensionFilter.SelectedDimensionValues.Add(this._nullString);
                        }

                        if (ds.DimensionFilter.ItemsDimension.Contains(this._emptyString) && !filterCol.HasEmpty)
                        {
                            ds.DimensionFilter.SelectedDimensionValues.Add(this._emptyString);
                        }
                    }

                    // Values missing from the current items are pruned from the saved column
                    // before the empty check.
                    filterCol.DimensionFilterInfo.Text.RemoveAll(item => ds.DimensionFilter.ItemsDimension.IndexOf(item) == -1);

                    // An exclusion with nothing selected and no top N is dropped, just as an empty
                    // inclusion is.
                    if (ds.DimensionFilter.SelectedDimensionValues.Count == 0 &&
                        (filterCol.DimensionFilterInfo.Text.Count == 0 && !filterCol.IsTop))
                    {
                        return null;
                    }

                    foreach (var dimensionVal in filterCol.DimensionFilterInfo.Text)
                    {
                        if (filterCol.IsSelectedItemsSerialized)
                        {
                            ds.DimensionFilter.SelectedDimensionValues.Add(dimensionVal);
                        }
                        else
                        {
                            ds.DimensionFilter.SelectedDimensionValues.AddRange(filterCol.Source.Except(filterCol.DimensionFilterInfo.Text));
                            break;
                        }
                    }

                    foreach (var value in ds.DimensionFilter.SelectedDimensionValues)
                    {
                        if (ds.DimensionFilter.ItemsDimension != null)
                        {
                            ds.DimensionFilter.SelectedIndexes.Add(ds.DimensionFilter.ItemsDimension.IndexOf(value));
                        }
                    }

                    // Nothing selected is shown as all checked; any selection leaves the tri-state
                    // null.
                    ds.DimensionFilter.IsCheckAllDimensions = ds.DimensionFilter.SelectedDimensionValues.Count != 0 ? null : (bool?)true;
                    break;
                // The text conditions restore only the first saved text as the typed filter value
                // and keep no list selection.
                case TextFilterOption.StartsWith:
                    ds.DimensionFilter.SelectedDimensionCondition = ResourceWrapper.UserControlMultipleSelectionComboBoxStartsWith;
                    ds.DimensionFilter.FilterValue = filterCol.DimensionFilterInfo.Text[0];
                    break;
                case TextFilterOption.EndsWith:
                    ds.DimensionFilter.SelectedDimensionCondition = ResourceWrapper.UserControlMultipleSelectionComboBoxEndsWith;
                    ds.DimensionFilter.FilterValue = filterCol.DimensionFilterInfo.Text[0];
                    break;
                case TextFilterOption.Contains:
                    ds.DimensionFilter.SelectedDimensionCondition = ResourceWrapper.UserControlMultipleSelectionComboBoxContains;
                    ds.DimensionFilter.FilterValue = filterCol.DimensionFilterInfo.Text[0];
                    break;
                case TextFilterOption.DoesNotContains:
                    ds.DimensionFilter.SelectedDimensionCondition = ResourceWrapper.UserControlMultipleSelectionComboBoxNotContains;
                    ds.DimensionFilter.FilterValue = filterCol.DimensionFilterInfo.Text[0];
                    break;
            }

            // The top-N flag is restored for every condition, including the text-match ones.
            ds.DimensionFilter.IsTopEnabled = filterCol.IsTop;

            if (ds.DimensionFilter.IsTopEnabled)
            {
                // Top settings are copied only when top N was saved; the measure is matched by
                // unique name.
                var topProb = filterCol.TopProperties;
                ds.TopFilter.NumberOfRecords = topProb.NoOfRecords;
                ds.TopFilter.TopMode = topProb.Mode.ToString();
                ds.TopFilter.SelectedTopNSchema = this._columnSchemaInfos.FirstOrDefault(
                    (SchemaInfo schemaInfo) => schemaInfo.UniqueColumnName == topProb.TopMeasureName);

                ds.TopFilter.SelectedTopSummary = topProb.SummaryType;
                ds.TopFilter.SelectedTopModeIndex = topProb.TopModeIndex;
                ds.TopFilter.SelectedTopSummaryIndex = topProb.TopSummaryIndex;
            }

            return ds;
        }

        /// <summary>
        ///  Closes the filter window
        /// </summary>
        private void CloseCommandExecuted(object obj)
        {
            // Only raises IsClose; entries and saved filters are left unchanged.
            this.IsClose = true;
        }

        /// <summary>
        ///  To create initial filter and add to the DataDesignViewModel
        /// </summary>
        private void CreateInitialFilter(object param)
        {
            // Converts every entry into a FilterColumn, replaces the saved filter list with the
            // result and closes the dialog. Entries whose column type is neither Dimension nor
            // CalculatedField, and entries that would select everything, are left out.
            Filters filters = new Filters();
            var filterColumnCollection = new List<FilterColumn>();
            filters.ConnectionType = this.DataDesignViewModel.ConnectionType;
            foreach (var filterDataSource in this.FilterDataSourceList)
            {
                // SelectedSchema is dereferenced for every entry; SetEnableOrDisableApplyButton
                // disables Apply for entries without it.
                var filterType = filterDataSource.SelectedSchema.ColumnType;
                if (filterType == FieldType.Dimension || filterType == FieldType.CalculatedField)
                {
                    // Both the DateTime data type and the literal "date" data type take the date
                    // path.
                    if (filterDataSource.SelectedSchema.DataType == "DateTime" || filterDataSource.SelectedSchema.DataType == "date")
                    {
                        // Passed on to CreateDateFilterColumn; it stays false for relative dates
                        // that fall through without RelativeDateData.
                        bool isSelectAllForDateFilter = false;
                        if (filterDataSource.SelectedSchema.DateTimeFormat != DateTimeFormat.ExactDate &&
                            filterDataSource.SelectedSchema.DateTimeFormat != DateTimeFormat.RelativeDate)
                        {
                            // For value-list dates the flag is true when not every date is
                            // checked.
                            isSelectAllForDateFilter = filterDataSource.DateFilter.IsCheckAllDate != true;
                            // An all-checked list without top N filters nothing and is left out.
                            if (filterDataSource.DateFilter.IsCheckAllDate == true && !filterDataSource.DateFilter.IsTopEnabledDate)
                            {
                                continue;
                            }

                            filterDataSource.SelectedSchema.IsSelectAllForAllowFilter = filterDataSource.DateFilter.IsCheckAllDate == true;
                            filterDataSource.SelectedSchema.IsInclude = filterDataSource.DateFilter.IsIncludeDate;

                            // The null marker is turned into HasNull and then removed from the
                            // selection so it is not stored as a literal value. A ticked marker
                            // takes the include flag: ticked in include mode gives HasNull true,
                            // and unticked in exclude mode also gives HasNull true.
                            if (filterDataSource.DateFilter.IsCheckAllDate != true && filterDataSource.DateFilter.ItemsDate != null && filterDataSource.DateFilter.ItemsDate.Contains(this._nullString))
                            {
                                filterDataSource.HasNull = filterDataSource.DateFilter.SelectedDateFilterValues.Contains(this._nullString)
                                    ? filterDataSource.DateFilter.IsIncludeDate
                                    : !filterDataSource.DateFilter.IsIncludeDate;

                                filterDataSource.DateFilter.SelectedIndexesDate.Remove(filterDataSource.DateFilter.ItemsDate.IndexOf(this._nullString));
                                filterDataSource.DateFilter.SelectedDateFilterValues.Remove(this._nullString);
                            }
                        }
                        else
                        {
                            // A relative-date entry is turned into its own column type and skips
                            // the shared date handling below.
                            if (filterDataSource.DateFilter.RelativeDateData != null)
                            {
                                filterColumnCollection.Add(Filters.CreateRelativeDateColumn(filterDataSource));
                                continue;
                            }
                            else
                            {
                                if (filterDataSource.SelectedSchema.DateTimeFormat == DateTimeFormat.ExactDate)
                                {
                                    // Same "original range" test as SetEnableOrDisableApplyButton:
                                    // an unchanged range means no filtering.
                                    var isDateFilterIsOriginal = false;

                                    switch (filterDataSource.DateFilter.ExactDateFilterOperation)
                                    {
                                        case DateFilterType.Between:
                                            if (filterDataSource.DateFilter.StartDate == filterDataSource.DateFilter.MinDate &&
                                                filterDataSource.DateFilter.EndDate == filterDataSource.DateFilter.MaxDate)
                                            {
                                                isDateFilterIsOriginal = true;
                                            }

                                            break;
                                        case DateFilterType.LessThanEqual:
                                            if (filterDataSource.DateFilter.StartDate == filterDataSource.DateFilter.MinDate)
                                            {
                                                isDateFilterIsOriginal = true;
                                            }

                                            break;
                                        case DateFilterType.GreaterThanEqual:
                                            if (filterDataSource.DateFilter.EndDate == filterDataSource.DateFilter.MaxDate)
                                            {
                                                isDateFilterIsOriginal = true;
                                            }

                                            break;
                                    }

                                    // A changed range is recorded through the select-all argument
                                    // passed below.
                                    isSelectAllForDateFilter = !isDateFilterIsOriginal;

                                    // An unchanged range with top N off is left out.
                                    if (isDateFilterIsOriginal && !filterDataSource.DateFilter.IsTopEnabledDate)
                                    {
                                        continue;
                                    }

                                    // Exact dates are always marked select-all for the column; the
                                    // range itself carries the filter.
                                    filterDataSource.SelectedSchema.IsSelectAllForAllowFilter = true;

                                    if (!isDateFilterIsOriginal)
                                    {
                                        // Only values whose ActualDataType is not exactly "date"
                                        // have their bounds normalized, and only when the range
                                        // was changed.
                                        if (!filterDataSource.SelectedSchema.ActualDataType.Equals("date"))
                                        {
                                            if (filterDataSource.DateFilter.IsShowtime)
                                            {
                                                // With time shown, milliseconds are trimmed to 0 at
                                                // the start and set to 998 at the end, keeping the
                                                // chosen seconds.
                                                filterDataSource.DateFilter.StartDate = new DateTime(filterDataSource.DateFilter.StartDate.Year, filterDataSource.DateFilter.StartDate.Month, filterDataSource.DateFilter.StartDate.Day, filterDataSource.DateFilter.StartDate.Hour, filterDataSource.DateFilter.StartDate.Minute, filterDataSource.DateFilter.StartDate.Second, 0);
                                                filterDataSource.DateFilter.EndDate = new DateTime(filterDataSource.DateFilter.EndDate.Year, filterDataSource.DateFilter.EndDate.Month, filterDataSource.DateFilter.EndDate.Day, filterDataSource.DateFilter.EndDate.Hour, filterDataSource.DateFilter.EndDate.Minute, filterDataSource.DateFilter.EndDate.Second, 998);
                                            }
                                            else
                                            {
                                                // Without time, the range covers whole days: a start
                                                // on day D becomes D 00:00:00.000 and an end on day
                                                // D becomes D 23:59:59.998. The adjusted values are
                                                // written back onto the entry.
                                                filterDataSource.DateFilter.StartDate = new DateTime(filterDataSource.DateFilter.StartDate.Year, filterDataSource.DateFilter.StartDate.Month, filterDataSource.DateFilter.StartDate.Day, 0, 0, 0, 0);
                                                filterDataSource.DateFilter.EndDate = new DateTime(filterDataSource.DateFilter.EndDate.Year, filterDataSource.DateFilter.EndDate.Month, filterDataSource.DateFilter.EndDate.Day, 23, 59, 59, 998);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // The second argument flags exact dates so the column is built from the
                        // start and end dates rather than a value list.
                        filterColumnCollection.Add(filters.CreateDateFilterColumn(
                            filterDataSource,
                            filterDataSource.SelectedSchema.DateTimeFormat == DateTimeFormat.ExactDate,
                            isSelectAllForDateFilter,
                            false));
                    }
                    else
                    {
                        if (filterDataSource.SelectedSchema.DataType == "Boolean")
                        {
                            // Same rule as the accept button: with top N off any IsSelectAll value
                            // skips the entry, and with top N on a false value does.
                            if (filterDataSource.BooleanFilter.IsTopEnabledBoolean == false && filterDataSource.BooleanFilter.IsSelectAll != null ||
                                filterDataSource.BooleanFilter.IsTopEnabledBoolean == true && filterDataSource.BooleanFilter.IsSelectAll == false)
                            {
                                continue;
                            }

                            // Select-all is recorded only when IsSelectAll is true, which can
                            // happen only with top N on.
                            filterDataSource.SelectedSchema.IsSelectAllForAllowFilter = filterDataSource.BooleanFilter.IsSelectAll == true;
                        }
                        else
                        {
                            // Only inclusion-condition entries need selection cleanup; StartsWith,
                            // EndsWith, Contains and DoesNotContains entries go straight to
                            // CreateDimensionFilterColumn.
                            if (filterDataSource.DimensionFilter.SelectedDimensionCondition == ResourceWrapper.UserControlMultipleSelectionComboBoxInclusion)
                            {
                                // An all-checked list without top N filters nothing and is left
                                // out.
                                if (filterDataSource.DimensionFilter.IsTopEnabled == false && filterDataSource.DimensionFilter.IsCheckAllDimensions == true)
                                {
                                    continue;
                                }

                                filterDataSource.SelectedSchema.IsSelectAllForAllowFilter = filterDataSource.DimensionFilter.IsCheckAllDimensions == true;

                                if (filterDataSource.DimensionFilter.IsCheckAllDimensions != true)
                                {
                                    // The include or exclude mode is copied to the column before
                                    // the markers are translated.
                                    var isInclude = filterDataSource.DimensionFilter.IsIncludeDimension;
                                    filterDataSource.SelectedSchema.IsInclude = isInclude;

                                    if (filterDataSource.DimensionFilter.ItemsDimension != null)
                                    {
                                        // The null marker becomes HasNull: ticked means the
                                        // include flag, unticked means its opposite. The marker is
                                        // then removed from the indexes and the values.
                                        if (filterDataSource.DimensionFilter.ItemsDimension.Contains(this._nullString))
                                        {
                                            filterDataSource.HasNull = filterDataSource.DimensionFilter.SelectedDimensionValues.Contains(this._nullString) ? isInclude : !isInclude;

                                            filterDataSource.DimensionFilter.SelectedIndexes.Remove(filterDataSource.DimensionFilter.ItemsDimension.IndexOf(this._nullString));
                                            filterDataSource.DimensionFilter.SelectedDimensionValues.Remove(this._nullString);
                                        }

                                        // The blank marker becomes HasEmpty by the same rule and
                                        // is removed the same way.
                                        if (filterDataSource.DimensionFilter.ItemsDimension.Contains(this._emptyString))
                                        {
                                            filterDataSource.HasEmpty = filterDataSource.DimensionFilter.SelectedDimensionValues.Contains(this._emptyString) ? isInclude : !isInclude;

                                            filterDataSource.DimensionFilter.SelectedIndexes.Remove(filterDataSource.DimensionFilter.ItemsDimension.IndexOf(this._emptyString));
                                            filterDataSource.DimensionFilter.SelectedDimensionValues.Remove(this._emptyString);
                                        }
                                    }
                                }
                                else
                                {
                                    // With every value checked, the selection is cleared, since
                                    // the column is marked select-all.
                                    filterDataSource.DimensionFilter.SelectedIndexes.Clear();
                                    filterDataSource.DimensionFilter.SelectedDimensionValues.Clear();
                                }
                            }
                        }

                        // The dimension column is built from the cleaned-up entry.
                        filterColumnCollection.Add(filters.CreateDimensionFilterColumn(filterDataSource, false));
                    }
                }
            }

            // The same list instance is handed to the data design and to every table schema view,
            // so all of them share one list.
            this.DataDesignViewModel.InitialFilterList = filterColumnCollection;
            if (this.DataDesignViewModel.TableSchemaViews != null)
            {
                foreach (TableSchemaView tableSchemaView in this.DataDesignViewModel.TableSchemaViews)
                {
                    tableSchemaView.InitialFilterList = filterColumnCollection;
                }
            }

            // The dialog closes only after the filters are stored.
            this.IsClose = true;
        }

        /// <summary>
        /// To delete a filter column from filter collection
        /// </summary>
        private void DeleteFilter(object param)
        {
            // Parameters that are not a FilterDataSource are ignored.
            var filterDataSource = param as FilterDataSource;
            if (filterDataSource != null)
            {
                this.FilterDataSourceList.Remove(filterDataSource);

                // The entry that becomes first loses its operator, just as in AddFilter.
                if (this.FilterDataSourceList.Count > 0)
                {
                    this.FilterDataSourceList.First().SelectedOperatorType = OperatorType.None;
                    this.FilterDataSourceList.First().HideOperandType = true;
                }

                // Same recompute order as AddFilter: Top N visibility, then logical operators,
                // then the accept button.
                this.SetShowOrHideTopNOption();

                this.SetEnableOrDisableLogicalOperatorOption();

                this.SetEnableOrDisableApplyButton();
            }
        }

        /// <summary>
        /// Fill the schemaInfo with the columns collection that needs to be displayed in filter dialog box
        /// </summary>
        private void GetColumnSchemaList()
        {
            // Get schema collection details from designerView
            this._dataDesignViewModel.SchemaInfoCollectionDetails.ForEach(item =>
            {
                // Every element of SchemaInfoCollectionDetails is scanned, unlike the constructor,
                // which reads only the first. A column qualifies when it is selected, or when it
                // is an expression whose Expression marks a user filter; && binds before ||.
                var items = item.SchemaInfoCollection.Where(i => i.IsSelected || i.IsExpression && i.Expression != null && i.Expression.IsUserFilter).Select(i => i);

                foreach (var schema in items)
                {
                    this._columnSchemaInfos.Add(schema);
                }
            });
        }

        private void GetInitialFilterList()
        {
            // Each saved FilterColumn becomes an entry marked IsSavedFilter. Columns of other
            // types, and dimension columns that SetDimensionFields rejects, produce no entry.
            foreach (FilterColumn filterCol in this._dataDesignViewModel.InitialFilterList)
            {
                // The initializer first resolves the column by unique name and defaults the top-N
                // measure to the first column or none.
                var filterDataSource = new FilterDataSource()
                {
                    IsSavedFilter = true,
                    SchemaList = this._columnSchemaInfos,
                    DataDesignViewModel = this._dataDesignViewModel,
                    SelectedSchemaItem = this._columnSchemaInfos.FirstOrDefault(
                        (SchemaInfo schemaInfo) => schemaInfo.UniqueColumnName == filterCol.ColumnInfo.UniqueColumnName),
                    SelectedSchema = filterCol.ColumnInfo,
                    TopFilter = { SelectedTopNSchema = this._columnSchemaInfos.Count > 0 ? this._columnSchemaInfos[0] : null }
                };

                // The schema item is then replaced by OlapSchema's lookup on caption and unique
                // name, overriding the initializer's match.
                filterDataSource.SelectedSchemaItem = OlapSchema.GetSchemaInfo(filterCol.ColumnInfo.Caption, filterCol.ColumnInfo.UniqueColumnName, this._columnSchemaInfos);

                var filterType = filterDataSource.SelectedSchema.ColumnType;

                if (filterType == FieldType.Dimension || filterType == FieldType.CalculatedField)
                {
                    // Dispatch follows CreateInitialFilter: "DateTime" and "date" go to the date
                    // path, everything except Boolean to the text-dimension path, and Boolean to
                    // SetBooleanField.
                    if (filterDataSource.SelectedSchema.DataType == "DateTime" || filterDataSource.SelectedSchema.DataType == "date")
                    {
                        this._filterDataSourceList.Add(this.SetDateFields(filterCol, filterDataSource));
                    }
                    else if (filterDataSource.SelectedSchema.DataType != "Boolean")
                    {
                        var resultFilterDimensionDataSource = this.SetDimensionFields(filterCol, filterDataSource);
                        if (resultFilterDimensionDataSource != null)
                        {
                            // A null result means the saved selection no longer matches any item,
                            // so the column is dropped.
                            this._filterDataSourceList.Add(resultFilterDimensionDataSource);
                        }
                    }
                    else
                    {
                        this._filterDataSourceList.Add(this.SetBooleanField(filterCol, filterDataSource));
                    }
                }
            }
        }

        /// <summary>
        /// Filling the exact date fields
        /// </summary>
        /// <param name="filterCol">filterCol column info</param>
        /// <param name="ds">data source column fields info</param>
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        private void SetExactDateFilterInfo(FilterColumn filterCol, FilterDataSource ds)
        {
            // Finds the column's minimum and maximum dates, then restores the saved exact range
            // inside them. The SuppressMessage attribute on this method is compiled in only
            // because CODE_ANALYSIS is defined at the top.
            var dataDesignViewModel = this.DataDesignViewModel;

            // The time checkbox is hidden for columns whose actual type is "date", compared
            // without regard to case.
            ds.DateFilter.IsVisibleShowtimeCheckBox = !filterCol.ColumnInfo.ActualDataType.ToUpperInvariant().Equals("date".ToUpperInvariant());

            DataTable dt;
            // Every connection type except Excel, CSV and WebPage asks a server data provider. The
            // provider is created on first use and stored on the DataEngine for later calls.
            if (dataDesignViewModel.ConnectionType != ConnectionProviderType.Excel &&
                dataDesignViewModel.ConnectionType != ConnectionProviderType.CSV &&
                dataDesignViewModel.ConnectionType != ConnectionProviderType.WebPage)
            {
                if (dataDesignViewModel.DataEngine.ServerModeDataProvider == null)
                {
                    dataDesignViewModel.DataEngine.ServerModeDataProvider = new ServerDataProvider(dataDesignViewModel.ConnectionString, dataDesignViewModel.ConnectionType, dataDesignViewModel.OdbcDbmsServerType) { OdbcServerSupportedKeywords = dataDesignViewModel.OdbcServerSupportedKeywords };
                }

                var schemaInfoCollection = new List<SchemaInfo>();
                // Two clones of the column are turned into Min and Max measures, so the returned
                // table holds the minimum in column 0 and the maximum in column 1. Cloning keeps
                // the saved column itself unchanged.
                var column = filterCol.ColumnInfo.Clone() as SchemaInfo;
                var column2 = filterCol.ColumnInfo.Clone() as SchemaInfo;
                column.SummaryType = SummaryType.Min;
                column2.SummaryType = SummaryType.Max;
                column.CustomColumnType = FieldType.Measure;
                column2.CustomColumnType = FieldType.Measure;

                schemaInfoCollection.Add(column);
                schemaInfoCollection.Add(column2);

                // The request copies the engine's query mode, query text, temporary table and
                // connection settings.
                var spdp = new ServerDataProviderParameters
                {
                    IsSelectQueryForServerModeFilterPopup = true,
                    IsQueryMode = dataDesignViewModel.DataEngine.IsQueryMode,
                    QueryText = dataDesignViewModel.DataEngine.QueryText,
                    TemporaryTableName = dataDesignViewModel.DataEngine.TemporaryTableName,
                    Connection = dataDesignViewModel.DataEngine.ConnectionOption,
                    DatabaseConnection = dataDesignViewModel.DataEngine.DatabaseConnection,
                    ConnectionOption = dataDesignViewModel.DataEngine.ConnectionOption
                };

                // The parameter lists are cleared and refilled from the engine, so only the
                // engine's current parameters are sent.
                spdp.QueryParameters.Clear();
                foreach (var item in dataDesignViewModel.DataEngine.Parameters)
                {
                    spdp.QueryParameters.Add(item);
                }

                spdp.DashboardParameters.Clear();
                foreach (var item in dataDesignViewModel.DataEngine.DashboardParameters)
                {
                    spdp.DashboardParameters.Add(item);
                }

                spdp.OriginalSchemaInfoCollection.AddRange(dataDesignViewModel.DataEngine.OriginalSchemaInfoCollection);
                spdp.TableRelations.AddRange(dataDesignViewModel.DataEngine.TableRelations);
                // Only the two min and max clones are requested.
                spdp.SchemaInfoCollection.AddRange(schemaInfoCollection);

                dt = dataDesignViewModel.DataEngine.ServerModeDataProvider.GetTable(spdp);
            }
            else
            {
                // Excel, CSV and WebPage data is fetched through the engine and summarized for
                // this single column locally; the min and max are then read by column name below.
                var summaryEngine = new SummaryEngine();
                summaryEngine.SchemaInfoCollection.Clear();
                summaryEngine.SchemaInfoCollection.Add(filterCol.ColumnInfo);
                dt = summaryEngine.GetSummarizedData(dataDesignViewModel.DataEngine.GetData(dataDesignViewModel.DataEngine.InternalConnectionString, dataDesignViewModel.ConnectionType, summaryEngine.SchemaInfoCollection, dataDesignViewModel.SelectedTables), dataDesignViewModel.ConnectionType, dataDesignViewModel.DataEngine.IsQueryMode);
            }

            if (dt != null)
            {
                // Server providers other than the ODBC variants and Microsoft Access read min and
                // max from columns 0 and 1 of the first row, with null or DBNull replaced by
                // today's date. Other sources scan every row for the column's values and take
                // their Min and Max.
                if (dataDesignViewModel.ConnectionType != ConnectionProviderType.Excel &&
                    dataDesignViewModel.ConnectionType != ConnectionProviderType.CSV &&
                    dataDesignViewModel.ConnectionType != ConnectionProviderType.WebPage &&
                    dataDesignViewModel.ConnectionType != ConnectionProviderType.ODBCAccess &&
                    dataDesignViewModel.ConnectionType != ConnectionProviderType.ODBC
                    && dataDesignViewModel.OdbcDbmsServerType != OdbcDbmsType.MicrosoftAccessDatabase)
                {
                    ds.DateFilter.MinDate = dt.AsEnumerable().Select(i => i[0] == null || i[0] == DBNull.Value ? DateTime.Now.Date : (DateTime)i[0]).First();
                    ds.DateFilter.MaxDate = dt.AsEnumerable().Select(i => i[1] == null || i[1] == DBNull.Value ? DateTime.Now.Date : (DateTime)i[1]).First();
                }
                else
                {
                    // Null and DBNull values are skipped and the objects are compared before being
                    // converted with the invariant culture.
                    ds.DateFilter.MinDate = Convert.ToDateTime(dt.Rows.Cast<DataRow>().Where(i => i != null && i[filterCol.ColumnInfo.UniqueColumnName] != null && i[filterCol.ColumnInfo.UniqueColumnName] != DBNull.Value).Select(i => i[filterCol.ColumnInfo.UniqueColumnName]).Min(), CultureInfo.InvariantCulture);
                    ds.DateFilter.MaxDate = Convert.ToDateTime(dt.Rows.Cast<DataRow>().Where(i => i != null && i[filterCol.ColumnInfo.UniqueColumnName] != null && i[filterCol.ColumnInfo.UniqueColumnName] != DBNull.Value).Select(i => i[filterCol.ColumnInfo.UniqueColumnName]).Max(), CultureInfo.InvariantCulture);
                }

                // Saved exact-date bounds use the fixed "yyyy-MM-dd HH:mm:ss" pattern and are
                // parsed with the invariant culture, so any other text throws.
                if (filterCol.DateFilterInfo != null && filterCol.DateFilterInfo.IsExactDate)
                {
                    const string Fmt = "yyyy-MM-dd HH:mm:ss";
                    ds.DateFilter.IsShowtime = filterCol.DateFilterInfo.IsShowtime;
                    ds.DateFilter.ExactDateFilterOperation = filterCol.DateFilterInfo.ExactDateFilterType;
                    switch (ds.DateFilter.ExactDateFilterOperation)
                    {
                        case DateFilterType.Between:
                            ds.DateFilter.StartDate = DateTime.ParseExact(filterCol.DateFilterInfo.StartDate, Fmt, CultureInfo.InvariantCulture);
                            ds.DateFilter.EndDate = DateTime.ParseExact(filterCol.DateFilterInfo.EndDate, Fmt, CultureInfo.InvariantCulture);
                            break;
                        // LessThanEqual keeps the saved start and pins the end to the data
                        // maximum; GreaterThanEqual does the reverse. These pinned sides are the
                        // ones the "original range" checks compare.
                        case DateFilterType.LessThanEqual:
                            ds.DateFilter.StartDate = DateTime.ParseExact(filterCol.DateFilterInfo.StartDate, Fmt, CultureInfo.InvariantCulture);
                            ds.DateFilter.EndDate = ds.DateFilter.MaxDate;
                            break;
                        case DateFilterType.GreaterThanEqual:
                            ds.DateFilter.StartDate = ds.DateFilter.MinDate;
                            ds.DateFilter.EndDate = DateTime.ParseExact(filterCol.DateFilterInfo.EndDate, Fmt, CultureInfo.InvariantCulture);
                            break;
                    }

                    // Saved bounds outside the current data range are reset: an out-of-range start
                    // becomes MinDate and an out-of-range end becomes MaxDate. A saved start later
                    // than MaxDate therefore also becomes MinDate.
                    ds.DateFilter.StartDate = ds.DateFilter.MinDate <= ds.DateFilter.StartDate && ds.DateFilter.StartDate <= ds.DateFilter.MaxDate ? ds.DateFilter.StartDate : ds.DateFilter.MinDate;
                    ds.DateFilter.EndDate = ds.DateFilter.MinDate <= ds.DateFilter.EndDate && ds.DateFilter.EndDate <= ds.DateFilter.MaxDate ? ds.DateFilter.EndDate : ds.DateFilter.MaxDate;
                }
                else
                {
                    // Without saved exact-date info the range spans all the data, which the apply
                    // checks treat as unchanged.
                    ds.DateFilter.StartDate = ds.DateFilter.MinDate;
                    ds.DateFilter.EndDate = ds.DateFilter.MaxDate;
                }
            }
        }
    }
}
