/*
 * Backs the initial filter window. It turns saved FilterColumn objects into editable
 * FilterDataSource rows and, on accept, turns the rows back into FilterColumn objects stored as
 * the data design's initial filters. Setting DataDesignViewModel starts the load: it gathers the
 * filterable columns into ColumnSchemaInformation, rebuilds one row per saved filter through the
 * per-type Set...Fields methods, and refreshes the row-level option flags. The add, delete, accept
 * and cancel commands edit FilterDataSourceList, keep the first row without a logical operator,
 * recompute which options and whether the accept button are enabled, and request closing through
 * CloseWindow. Null and blank entries travel in item lists as two sentinel strings; saving splits
 * them out into HasNull and HasEmpty flags, and loading puts them back.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DashboardApplication.CustomControls;
using DashboardApplication.DataConnection.Views;
using DashboardApplication.DesignerLogManager;
using DashboardApplication.Helpers;
using DashboardApplication.Localization;
using DashboardApplication.ViewModel;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.DataSources;
using Newtonsoft.Json;

namespace DashboardApplication.DataConnection.ViewModel
{
    /// <summary>
    /// Filter Window View model class 
    /// </summary>
    public class FilterWindowViewModel : ViewModelBase
    {
        #region Private Members

        /// <summary>
        /// Null until a command runs. Accept sets it to true and cancel sets it to false, and each
        /// change raises a notification through the property.
        /// </summary>
        private bool? _closeWindow;

        /// <summary>
        /// Read directly by GetInitialFilterList, GetColumnSchemaList and AddFilter. It must be
        /// assigned through the property setter, which also runs the whole load.
        /// </summary>
        private DataDesignViewModel _dataDesignViewModel;

        /// <summary>
        /// Backing field for the accept button's enabled state. It is written by the
        /// DataDesignViewModel setter and by SetValueForIsValidFilter.
        /// </summary>
        private bool _enableAcceptButton;

        /// <summary>
        /// The rows shown in the window. GetInitialFilterList appends to this field's current
        /// instance directly, while add and delete go through the property.
        /// </summary>
        private ObservableCollection<FilterDataSource> _filterDataSourceList;

        /// <summary>
        /// Plain flag with no change notification. The DataDesignViewModel setter and
        /// SetEnableOrDisableApplyButton read it to decide whether the accept button may be enabled
        /// at all.
        /// </summary>
        private bool _isOpened;

        #endregion                                                                             

        #region Public Properties
        /// <summary>
        /// Must be true before DataDesignViewModel is assigned if loaded filters are to enable the
        /// accept button, because the setter reads it only at that moment.
        /// </summary>
        public bool IsOpened
        {
            get { return _isOpened; } 
            set { _isOpened = value; }
        }

        /// <summary>
        /// GetInitialFilterList points it at each rebuilt row in turn, so after a load it holds the
        /// last saved filter's row.
        /// </summary>
        public FilterDataSource SelectedFilterDataSource
        {
            get; 
            set;
        }

        /// <summary>
        /// Filterable columns gathered by GetColumnSchemaList. Each row's SchemaList and its Top N
        /// measure choices refer to this same collection, and the load methods look columns up in
        /// it by UniqueColumnName.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields")]
        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
        public readonly Collection<SchemaInfo> ColumnSchemaInformation = new Collection<SchemaInfo>();


        /// <summary>
        /// Sentinel item text for blank values in dimension item lists. CreateInitialFilter moves
        /// it out of the selection into HasEmpty, and CheckStringForIncludeExclude restores it from
        /// HasEmpty.
        /// </summary>
        private readonly string _emptyString = "(blank)" + (char)127;

        /// <summary>
        /// Sentinel item text for null values. It moves between the selection and the HasNull flags
        /// the same way the blank sentinel does, for both dimension and date lists.
        /// </summary>
        private readonly string _nullString = "(null)" + (char)127;
        #endregion

        #region Constructor
        /// <summary>
        /// Creates an empty row list and wires the four commands, with the accept command running
        /// CreateInitialFilter. No rows or columns exist until DataDesignViewModel is set.
        /// </summary>
        public FilterWindowViewModel()
        {
            // Goes through the property so the change notification fires.
            FilterDataSourceList = new ObservableCollection<FilterDataSource>();
            AddFilterCommand = new RelayCommand(AddFilter);
            DeleteFilterCommand = new RelayCommand(DeleteFilter);
            AcceptCommand = new RelayCommand(CreateInitialFilter);
            CancelCommand = new RelayCommand(Cancel);
        }

        #endregion

        #region public Properties
        /// <summary>
        /// Replacing the collection raises a change notification. GetInitialFilterList, however,
        /// adds to whichever instance the backing field holds at that time.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public ObservableCollection<FilterDataSource> FilterDataSourceList
        {
            get
            {
                return _filterDataSourceList;
            }
            set
            {
                _filterDataSourceList = value;
                OnPropertyChanged("FilterDataSourceList");
            }
        }

        /// <summary>
        /// Assigning a view model loads everything the window shows. Assigning null only raises the
        /// notification and leaves earlier rows and columns in place.
        /// </summary>
        public DataDesignViewModel DataDesignViewModel
        {
            get
            {
                return _dataDesignViewModel;
            }
            set
            {
                _dataDesignViewModel = value;
                if (_dataDesignViewModel != null)
                {
                    // Runs first because saved filters are matched against ColumnSchemaInformation
                    // while their rows are rebuilt.
                    GetColumnSchemaList();
                    if (_dataDesignViewModel.InitialFilterList != null)
                    {
                        // Rebuilds one row per saved FilterColumn into FilterDataSourceList,
                        // keeping the saved order.
                        GetInitialFilterList();
                    }
                    if (FilterDataSourceList.Count > 0)
                    {
                        // The first row has no preceding row to join, so its logical operator
                        // selector is hidden.
                        FilterDataSourceList.First().HideOperandType = true;
                        // The flags that depend on the whole row list are computed only after
                        // every row exists.
                        SetEnableOrDisableLogicalOperatorOption();
                        SetShowOrHideTopNOption();
                        // A window that already has saved filters opens with accept enabled. When
                        // IsOpened is false here, the button keeps its previous state.
                        if (IsOpened)
                        {
                            EnableAcceptButton = true;
                        }
                    }
                }
                OnPropertyChanged("DataDesignViewModel");
            }
        }

        /// <summary>
        /// Bound enabled state of the accept button. SetValueForIsValidFilter recomputes it from
        /// the rows after each add or delete.
        /// </summary>
        public bool EnableAcceptButton
        {
            get
            {
                return _enableAcceptButton;
            }
            set
            {
                _enableAcceptButton = value;
                OnPropertyChanged("EnableAcceptButton");
            }
        }

        /// <summary>
        /// Three-state close request: true after accepting, false after cancelling, null before
        /// either.
        /// </summary>
        public bool? CloseWindow
        {
            get
            {
                return _closeWindow;
            }
            set
            {
                _closeWindow = value;
                OnPropertyChanged("CloseWindow");
            }
        }

        /// <summary>
        /// Commands bound by the window. The constructor assigns each one a RelayCommand over the
        /// matching private method.
        /// </summary>
        public ICommand AddFilterCommand { get; set; }
        public ICommand DeleteFilterCommand { get; set; }
        public ICommand AcceptCommand { get; set; }
        public ICommand CancelCommand { get; set; }

        #endregion

        #region Commands
        /// <summary>
        /// Creates the initial filter.
        /// </summary>
        /// <param name="param">The parameter.</param>
        private void CreateInitialFilter(object param)
        {
            // Do not allow top N filter in raw data mode.
            if (DataDesignViewModel.RelationalConnectionProperties != null)
            {
                // Raw data reports reject any row with Top N on, whether it is a dimension, date
                // or boolean row. The alert is shown and the method returns, so nothing is saved
                // and the window stays open.
                if ((DataDesignViewModel.RelationalConnectionProperties.Reports.Any(report => report.IsRawData)) && (FilterDataSourceList.Any(filters => filters.DimensionFilter.IsTopEnabled || filters.DateFilter.IsTopEnabledDate || filters.BooleanFilter.IsTopEnabledBoolean)))
                {
                    AlertBox.Show(ResourceWrapper.AlertMessageforInitialfilterinRawDataMode, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                    return;
                }
            }

            // A non-empty existing list means saved filters are being edited rather than created
            // for the first time. Only the log message differs between the two cases.
            if (DataDesignViewModel.InitialFilterList != null && DataDesignViewModel.InitialFilterList.Count > 0)
            {
                EventLogger.LogEvent("Initial filter(s) updated", EventLogger.Module.InitialFilterWindow);
            }
            else
            {
                EventLogger.LogEvent("Initial filter(s) created", EventLogger.Module.InitialFilterWindow);
            }

            // Rows become FilterColumn objects in list order. A row may add one column or none, so
            // the saved list can be shorter than the row list.
            var filters = new Filters();
            var columnList = new List<FilterColumn>();
            filters.ConnectionType = DataDesignViewModel.ConnectionType;
            foreach (var filterDataSource in FilterDataSourceList)
            {
                // Measure rows always produce a column. Dimension and custom rows branch on data
                // type: date rows, boolean rows, inclusion-list rows and other text conditions
                // each have their own checks. A break inside these checks leaves this outer switch
                // without adding anything for that row.
                switch (filterDataSource.SelectedSchema.ColumnType)
                {
                    case FieldType.Measure:
                        // Measure columns are built by a static helper on Filters and then logged.
                        var filterColumn = Filters.CreateMeasureFilterColumn(filterDataSource);
                        columnList.Add(filterColumn);
                        LogInitialFilters(filterColumn);
                        break;
                    case FieldType.Dimension:
                    case FieldType.Custom:
                        // Both the "DateTime" and the "date" data types take the date path.
                        if (filterDataSource.SelectedSchema.DataType == "DateTime" || filterDataSource.SelectedSchema.DataType == "date")
                        {
                            // Passed to CreateDateFilterColumn. It stays false for exact rows that
                            // cover the full range and for list rows with every item checked.
                            bool isExclude = false;

                            // Date filter having relative date filter options
                            if (filterDataSource.SelectedSchema.DateTimeFormat == DateTimeFormat.Relative || filterDataSource.SelectedSchema.DateTimeFormat == DateTimeFormat.Exact)
                            {

                                // Until, until now, next, last, calender filter column is created and Return from there
                                if (filterDataSource.DateFilter.RelativeDateData != null)
                                {
                                    // A relative date setting produces its own column kind. The
                                    // break that follows exits the column-type switch, so the
                                    // exact and list handling below is skipped.
                                    var relativeDateColumn = Filters.CreateRelativeDateColumn(filterDataSource);
                                    columnList.Add(relativeDateColumn);
                                    LogInitialFilters(relativeDateColumn);
                                    break;
                                }
                                // An exact-date row counts as select-all when its chosen bounds
                                // reach the column's own limits. For example, StartToOtherDate
                                // with StartDate equal to MinDate covers everything up to the end,
                                // so no column is needed unless Top N is on.
                                if (filterDataSource.SelectedSchema.DateTimeFormat == DateTimeFormat.Exact)
                                {
                                    // Starts false and becomes true only when the chosen
                                    // operation's bounds reach the data limits.
                                    bool isSelectAll = false;
                                    // Any other operation value leaves isSelectAll false, so the
                                    // row is treated as narrowed.
                                    switch (filterDataSource.DateFilter.ExactDateFilterOperation)
                                    {
                                        case DateFilterType.StartToEnd:
                                            if (filterDataSource.DateFilter.StartDate == filterDataSource.DateFilter.MinDate
                                                && filterDataSource.DateFilter.EndDate == filterDataSource.DateFilter.MaxDate)
                                            {
                                                isSelectAll = true;
                                            }
                                            break;
                                        case DateFilterType.StartToOtherDate:
                                            if (filterDataSource.DateFilter.StartDate == filterDataSource.DateFilter.MinDate)
                                            {
                                                isSelectAll = true;
                                            }
                                            break;
                                        case DateFilterType.OtherDateToEnd:
                                            if (filterDataSource.DateFilter.EndDate == filterDataSource.DateFilter.MaxDate)
                                            {
                                                isSelectAll = true;
                                            }
                                            break;
                                    }
                                    // True whenever the range narrows the data.
                                    isExclude = !isSelectAll;

                                    // This break exits the column-type switch: a full range
                                    // without Top N adds no column.
                                    if (isSelectAll && !filterDataSource.DateFilter.IsTopEnabledDate)
                                        break;

                                    // Set to true on every exact-date row that gets this far,
                                    // whether narrowed or kept only for Top N.
                                    filterDataSource.SelectedSchema.IsSelectAllForAllowFilter = true;

                                    // Normalize the time part when the column is not a plain date column
                                    if (!isSelectAll && !filterDataSource.SelectedSchema.ActualDataType.Equals("date"))
                                    {
                                        // With time shown, the bounds keep their seconds and only
                                        // the milliseconds change: a start of 14:30:12.345 becomes
                                        // 14:30:12.000, and an end of 18:00:05.250 becomes
                                        // 18:00:05.998. The new values are written back into the
                                        // row's DateFilter.
                                        if (filterDataSource.DateFilter.IsShowtime)
                                        {
                                            filterDataSource.DateFilter.StartDate = new DateTime(filterDataSource.DateFilter.StartDate.Year, filterDataSource.DateFilter.StartDate.Month, filterDataSource.DateFilter.StartDate.Day, filterDataSource.DateFilter.StartDate.Hour, filterDataSource.DateFilter.StartDate.Minute, filterDataSource.DateFilter.StartDate.Second, 0);
                                            filterDataSource.DateFilter.EndDate = new DateTime(filterDataSource.DateFilter.EndDate.Year, filterDataSource.DateFilter.EndDate.Month, filterDataSource.DateFilter.EndDate.Day, filterDataSource.DateFilter.EndDate.Hour, filterDataSource.DateFilter.EndDate.Minute, filterDataSource.DateFilter.EndDate.Second, 998);
                                        }
                                        else
                                        {
                                            // Without time, the range widens to whole days, from
                                            // 00:00:00.000 on the start day to 23:59:59.998 on the
                                            // end day.
                                            filterDataSource.DateFilter.StartDate = new DateTime(filterDataSource.DateFilter.StartDate.Year, filterDataSource.DateFilter.StartDate.Month, filterDataSource.DateFilter.StartDate.Day, 0, 0, 0, 0);
                                            filterDataSource.DateFilter.EndDate = new DateTime(filterDataSource.DateFilter.EndDate.Year, filterDataSource.DateFilter.EndDate.Month, filterDataSource.DateFilter.EndDate.Day, 23, 59, 59, 998);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Non-exact, non-relative date rows use a checked item list.
                                // IsCheckAllDate is a nullable bool, and any value other than true
                                // means some items are unchecked.
                                isExclude = filterDataSource.DateFilter.IsCheckAllDate != true;
                                // An all-checked list without Top N adds no column, because this
                                // break exits the column-type switch.
                                if (filterDataSource.DateFilter.IsCheckAllDate == true && !filterDataSource.DateFilter.IsTopEnabledDate)
                                    break;
                                filterDataSource.SelectedSchema.IsSelectAllForAllowFilter = filterDataSource.DateFilter.IsCheckAllDate == true;
                                filterDataSource.SelectedSchema.IsInclude = filterDataSource.DateFilter.IsIncludeDate;
                                // The null sentinel is turned into HasNull so that the saved
                                // values hold only real dates.
                                if (filterDataSource.DateFilter.IsCheckAllDate != true && filterDataSource.DateFilter.ItemsDate != null && filterDataSource.DateFilter.ItemsDate.Contains(_nullString))
                                {
                                    // HasNull says whether null rows pass. A checked null in
                                    // include mode gives true and a checked null in exclude mode
                                    // gives false; an unchecked null gives the opposite of each.
                                    // SetDateFields reverses this mapping on load.
                                    filterDataSource.HasNull = filterDataSource.DateFilter.SelectedDateFilterValues.Contains(_nullString) ? filterDataSource.DateFilter.IsIncludeDate : !filterDataSource.DateFilter.IsIncludeDate;
                                    // Remove receives the sentinel's position in ItemsDate, so
                                    // that position number is dropped from the selected indexes
                                    // before the sentinel text is removed from the values.
                                    filterDataSource.DateFilter.SelectedIndexesDate.Remove(filterDataSource.DateFilter.ItemsDate.IndexOf(_nullString));
                                    filterDataSource.DateFilter.SelectedDateFilterValues.Remove(_nullString);
                                    // The selected items are now stored directly; the load methods
                                    // read this back as IsSelectedItemsSerialized.
                                    filterDataSource.IsSelectedItemsSerialized = true;
                                }
                            }
                            // The second argument tells the builder whether this is an exact-date
                            // column. Date columns built here are not passed to LogInitialFilters.
                            FilterColumn dateFilterColumn = filters.CreateDateFilterColumn(filterDataSource, filterDataSource.SelectedSchema.DateTimeFormat == DateTimeFormat.Exact, isExclude, false);
                            columnList.Add(dateFilterColumn);
                            break;
                        }
                        else if (filterDataSource.SelectedSchema.DataType == "Boolean")
                        {
                            //Don't create an initial filter for unchanged boolean filtertype and top properties.
                            if ((!filterDataSource.BooleanFilter.IsTopEnabledBoolean && filterDataSource.BooleanFilter.IsSelectAll != null) || (filterDataSource.BooleanFilter.IsTopEnabledBoolean && filterDataSource.BooleanFilter.IsSelectAll == false))
                            {
                                break;
                            }
                            // A kept boolean row continues to the shared
                            // CreateDimensionFilterColumn call below.
                            filterDataSource.SelectedSchema.IsSelectAllForAllowFilter = filterDataSource.BooleanFilter.IsSelectAll == true;
                        }
                        else if (filterDataSource.DimensionFilter.SelectedDimensionCondition == ResourceWrapper.UserControlMultipleSelectionComboBoxInclusion) 
                        {
                            //Don't create an initial filter for unchanged dimension filtertype and top properties.
                            if ((!filterDataSource.DimensionFilter.IsTopEnabled && filterDataSource.DimensionFilter.IsCheckAllDimensions != null && filterDataSource.DimensionFilter.IsCheckAllDimensions == true))
                                break;
                            // Reached only by inclusion-list rows that are narrowed or have Top N
                            // on, because an all-checked list without Top N left the switch just
                            // above. Rows with any other condition, such as starts-with, skip this
                            // block and go straight to the column builder.
                            filterDataSource.SelectedSchema.IsSelectAllForAllowFilter = filterDataSource.DimensionFilter.IsCheckAllDimensions == true;
                           // IsCheckAllDimensions is null when some items are checked; null and
                           // false both mean a partial selection.
                           if (filterDataSource.DimensionFilter.IsCheckAllDimensions == null || filterDataSource.DimensionFilter.IsCheckAllDimensions == false)
                            {
                                // The local named exclude holds IsIncludeDimension, so it is true
                                // in include mode.
                                bool exclude = filterDataSource.DimensionFilter.IsIncludeDimension;
                                filterDataSource.SelectedSchema.IsInclude = exclude;
                                if (filterDataSource.DimensionFilter.ItemsDimension != null)
                                {
                                    // As with dates, the null and blank sentinels become HasNull
                                    // and HasEmpty and leave the selection. In include mode a
                                    // checked blank gives HasEmpty true; in exclude mode a checked
                                    // blank gives false.
                                    if (filterDataSource.DimensionFilter.ItemsDimension.Contains(_nullString))
                                    {
                                        filterDataSource.HasNull = filterDataSource.DimensionFilter.SelectedDimensionValues.Contains(_nullString) ? exclude : !exclude;
                                        // The sentinel's position in ItemsDimension is the value
                                        // removed from SelectedIndexes.
                                        filterDataSource.DimensionFilter.SelectedIndexes.Remove(filterDataSource.DimensionFilter.ItemsDimension.IndexOf(_nullString));
                                        filterDataSource.DimensionFilter.SelectedDimensionValues.Remove(_nullString);
                                        filterDataSource.IsSelectedItemsSerialized = true;
                                    }
                                    // Checked separately from the null sentinel, so one row may
                                    // set both flags.
                                    if (filterDataSource.DimensionFilter.ItemsDimension.Contains(_emptyString))
                                    {
                                        filterDataSource.HasEmpty = filterDataSource.DimensionFilter.SelectedDimensionValues.Contains(_emptyString) ? exclude : !exclude;
                                        filterDataSource.DimensionFilter.SelectedIndexes.Remove(filterDataSource.DimensionFilter.ItemsDimension.IndexOf(_emptyString));
                                        filterDataSource.DimensionFilter.SelectedDimensionValues.Remove(_emptyString);
                                        filterDataSource.IsSelectedItemsSerialized = true;
                                    }
                                }
                            }
                            else
                            {
                                // With every item checked and Top N on, the selection lists are
                                // emptied so the column carries no value list.
                                filterDataSource.DimensionFilter.SelectedIndexes.Clear();
                                filterDataSource.DimensionFilter.SelectedDimensionValues.Clear();
                            }
                        }
                        // Shared by dimension, custom, boolean and inclusion-list rows that were
                        // not skipped. The same filters instance is reused for every row.
                        FilterColumn dimensionFilter = filters.CreateDimensionFilterColumn(filterDataSource, false);
                        columnList.Add(dimensionFilter);
                        LogInitialFilters(dimensionFilter);
                        break;
                }
            }           
            // The same list instance goes to the design view model and to every table schema view,
            // so a later change made through one is visible through the others.
            DataDesignViewModel.InitialFilterList = columnList;
            if (DataDesignViewModel.TableSchemaViews != null)
            {
                foreach (TableSchemaView tableSchemaView in DataDesignViewModel.TableSchemaViews)
                {
                    tableSchemaView.InitialFilterList = columnList;
                }
            }
            // Closing is requested only after the filters are stored.
            CloseWindow = true;            
        }

        /// <summary>
        /// Logs the initial filters into the Log.
        /// </summary>
        /// <param name="filterColumn">The filter column.</param>
        private static void LogInitialFilters(FilterColumn filterColumn)
        {
            // Each property of the column is added as a named entry to the logger's parameter
            // dictionary, and all of them are written together as one debug event at the end.
            // Nested filter info objects are serialized to JSON, and reference loops are ignored
            // for the date, dimension and custom-format parts.
            EventLogger.ParameterDictionary.Add("Column Name",filterColumn.ColumnInfo.ColumnName);
            if (filterColumn.DateFilterInfo != null)
                EventLogger.ParameterDictionary.Add("Date Filter Info Serialized", JsonConvert.SerializeObject(filterColumn.DateFilterInfo, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }));
            if(filterColumn.DimensionFilterInfo != null)
                EventLogger.ParameterDictionary.Add("DimensionFilterInfo Serialized", JsonConvert.SerializeObject(filterColumn.DimensionFilterInfo, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }));
            if (filterColumn.DisplayValueForCustomDateFormat!=null)
                EventLogger.ParameterDictionary.Add("DisplayValueForCustomDateFormat", JsonConvert.SerializeObject(filterColumn.DisplayValueForCustomDateFormat, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }));
            // Optional parts are logged only when present. The flags, the sequence values and the
            // Top N properties are logged every time.
            if (filterColumn.EndSequence != null)
                EventLogger.ParameterDictionary.Add("EndSequence", filterColumn.EndSequence);
            if (filterColumn.ExceptedValues != null)
                EventLogger.ParameterDictionary.Add("Exceptedvalues", JsonConvert.SerializeObject(filterColumn.ExceptedValues));
            EventLogger.ParameterDictionary.Add("Has Empty", filterColumn.HasEmpty.ToString());
            EventLogger.ParameterDictionary.Add("Has Null", filterColumn.HasNull.ToString());
            EventLogger.ParameterDictionary.Add("Is Except", filterColumn.IsExcept.ToString());
            EventLogger.ParameterDictionary.Add("Is MultiSequence", filterColumn.IsMultipleSequence.ToString());
            EventLogger.ParameterDictionary.Add("Is Sequence", filterColumn.IsSequence.ToString());
            EventLogger.ParameterDictionary.Add("IsTop", filterColumn.IsTop.ToString());
            EventLogger.ParameterDictionary.Add("Is URL parameter", filterColumn.IsUrlParameterFilter.ToString());
            if (filterColumn.MeasureFilterInfo != null)
                EventLogger.ParameterDictionary.Add("MesaureFilterInfo Serialized", JsonConvert.SerializeObject(filterColumn.MeasureFilterInfo));
            EventLogger.ParameterDictionary.Add("Multiple Squence List", JsonConvert.SerializeObject(filterColumn.MultipleSequenceList));
            if (filterColumn.RelativeDateFilter != null)
                EventLogger.ParameterDictionary.Add("Relative date filter", JsonConvert.SerializeObject(filterColumn.RelativeDateFilter));
            EventLogger.ParameterDictionary.Add("Selected Index", filterColumn.SelectedIndex.ToString());
            if (filterColumn.SelectedIndexes != null)
                EventLogger.ParameterDictionary.Add("Selected Indexes", JsonConvert.SerializeObject(filterColumn.SelectedIndexes));
            EventLogger.ParameterDictionary.Add("Selected Operator", filterColumn.SelectedOperator.ToString());
            EventLogger.ParameterDictionary.Add("Start Sequence", filterColumn.StartSequence);
            EventLogger.ParameterDictionary.Add("Top properties", JsonConvert.SerializeObject(filterColumn.TopProperties));
            EventLogger.LogEvent("Initial paramter details", EventLogger.Module.InitialFilterWindow, EventLogger.LogLevel.Debug);
        }

        /// <summary>
        /// Cancels this instance.
        /// </summary>
        /// <param name="param">The parameter.</param>
        private void Cancel(object param)
        {
            // Cancelling keeps all row edits out of InitialFilterList; only CloseWindow changes.
            EventLogger.LogEvent("Initial filter window closed", EventLogger.Module.InitialFilterWindow);
            CloseWindow = false;
        }

        /// <summary>
        /// Rebuilds the rows in saved order. Each row starts as a saved filter that points at the
        /// shared column list, finds its selected column by UniqueColumnName (null if none
        /// matches), and takes the saved ColumnInfo object itself as SelectedSchema. A per-type
        /// method then copies the saved settings in.
        /// </summary>
        private void GetInitialFilterList()
        {
            foreach (var filterCol in _dataDesignViewModel.InitialFilterList)
            {
                FilterDataSource fd = new FilterDataSource
                {
                    IsSavedFilter = true,
                    SchemaList = ColumnSchemaInformation,
                    DataDesignViewModel = _dataDesignViewModel,
                    SelectedSchemaItem = ColumnSchemaInformation.FirstOrDefault(schemaInfo => schemaInfo.UniqueColumnName == filterCol.ColumnInfo.UniqueColumnName),
                    SelectedSchema = filterCol.ColumnInfo,
                    TopFilter =
                    {
                        SelectedTopNSchema = ColumnSchemaInformation.Count > 0 ? ColumnSchemaInformation[0] : null,
                    },
                    IsSelectedItemsSerialized = filterCol.IsSelectedItemsSerialized
                };
                // Points at each row before its type-specific load runs.
                SelectedFilterDataSource = fd;
                // Uses the same type dispatch as CreateInitialFilter: "DateTime" and "date" take
                // the date path, other non-boolean dimensions the dimension path, and booleans the
                // boolean path.
                switch (fd.SelectedSchema.ColumnType)
                {
                    case FieldType.Measure:
                        _filterDataSourceList.Add(SetMeasureFields(filterCol, fd));
                        break;
                    case FieldType.Dimension:
                    case FieldType.Custom:
                        if (fd.SelectedSchema.DataType == "DateTime" || fd.SelectedSchema.DataType == "date")
                        {
                            _filterDataSourceList.Add(SetDateFields(filterCol, fd));
                        }
                        else if (fd.SelectedSchema.DataType != "Boolean")
                        {
                            FilterDataSource filter = SetDimensionFields(filterCol, fd);
                            // SetDimensionFields returns the row it was given, and this check
                            // guards the add.
                            if (filter != null)
                                _filterDataSourceList.Add(filter);
                        }
                        else
                        {
                            _filterDataSourceList.Add(SetBooleanField(filterCol, fd));
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Copies the saved measure condition into the row. The item list comes from the saved
        /// Source when it has entries. An empty Source is refilled through an InitialFilterUC bound
        /// to the same design view model, and a null Source leaves ItemsMeasure unset.
        /// </summary>
        private FilterDataSource SetMeasureFields(FilterColumn filterCol, FilterDataSource ds)
        {
            ds.MeasureFilter.SelectedMeasureConditionIndex = filterCol.MeasureFilterInfo.SelectedIndex;
            ds.MeasureFilter.IsNullPresent = filterCol.MeasureFilterInfo.IsNullPresent;
            ds.MeasureFilter.HasNull = filterCol.HasNull;
            ds.SelectedOperatorType = filterCol.SelectedOperator;
            if (filterCol.Source != null && filterCol.Source.Count > 0)
                ds.MeasureFilter.ItemsMeasure = filterCol.Source;
            else
            {
                var initialFilterUC = new InitialFilterUC { DataDesignViewModel = DataDesignViewModel };
                if (filterCol.Source != null)
                {
                    filterCol.Source.Clear();
                    // The summary type is cleared on the saved ColumnInfo itself before the items
                    // are fetched.
                    filterCol.ColumnInfo.SummaryType = SummaryType.None;
                    filterCol.Source.AddRange(initialFilterUC.MultiSelectionComboBoxDataBind(filterCol.ColumnInfo, this));
                    ds.MeasureFilter.ItemsMeasure = filterCol.Source;
                }
            }
            // Each condition maps to its localized label. Single-value conditions read Values[0],
            // and the between conditions read Values[0] and Values[1] as the two bounds. An
            // unknown condition leaves the label and the values unset.
            switch (filterCol.MeasureFilterInfo.Conditions)
            {
                case NumberFilterOption.Equals:
                    ds.MeasureFilter.SelectedMeasureCondition = ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesEquals;
                    ds.MeasureFilter.FilterValue = filterCol.MeasureFilterInfo.Values[0];
                    break;
                case NumberFilterOption.NotEquals:
                // Both saved spellings of not-equal load to the same label.
                case NumberFilterOption.Not_Equal_To:
                    ds.MeasureFilter.SelectedMeasureCondition = ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesNotEquals;
                    ds.MeasureFilter.FilterValue = filterCol.MeasureFilterInfo.Values[0];
                    break;
                case NumberFilterOption.LessThan:
                    ds.MeasureFilter.SelectedMeasureCondition = ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesLessThan;
                    ds.MeasureFilter.FilterValue = filterCol.MeasureFilterInfo.Values[0];
                    break;
                case NumberFilterOption.GreaterThan:
                    ds.MeasureFilter.SelectedMeasureCondition = ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesGreaterThan;
                    ds.MeasureFilter.FilterValue = filterCol.MeasureFilterInfo.Values[0];
                    break;
                case NumberFilterOption.LessThanOrEqual:
                    ds.MeasureFilter.SelectedMeasureCondition = ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesLessThanOrEqual;
                    ds.MeasureFilter.FilterValue = filterCol.MeasureFilterInfo.Values[0];
                    break;
                case NumberFilterOption.GreaterThanOrEqual:
                    ds.MeasureFilter.SelectedMeasureCondition = ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesGreaterThanOrEqual;
                    ds.MeasureFilter.FilterValue = filterCol.MeasureFilterInfo.Values[0];
                    break;
                case NumberFilterOption.InRange:
                // InRange and Is_Between load as one between condition, and the not-in-range pair
                // below loads the same way.
                case NumberFilterOption.Is_Between:
                    ds.MeasureFilter.SelectedMeasureCondition = ResourceWrapper.UserControlMultipleSelectionComboBoxIsBetween;
                    ds.MeasureFilter.FilterValue = filterCol.MeasureFilterInfo.Values[0];
                    ds.MeasureFilter.FilterValue2 = filterCol.MeasureFilterInfo.Values[1];
                    break;
                case NumberFilterOption.NotInRange:
                case NumberFilterOption.Is_Not_Between:
                    ds.MeasureFilter.SelectedMeasureCondition = ResourceWrapper.UserControlMultipleSelectionComboBoxIsNotBetween;
                    ds.MeasureFilter.FilterValue = filterCol.MeasureFilterInfo.Values[0];
                    ds.MeasureFilter.FilterValue2 = filterCol.MeasureFilterInfo.Values[1];
                    break;
                default:
                    break;
            }
            return ds;
        }

        /// <summary>
        /// SetDateFields calls this when a saved date filter has a RelativeDateFilter. It fills the
        /// row's relative date view model and then, for a Top N column, the Top N settings.
        /// </summary>
        public FilterDataSource SetRelativeDateFields(FilterColumn column, FilterDataSource ds)
        {                      
            // The anchor date is stored as an invariant-culture string. LastCount keeps the saved
            // range only for the counted instances (the dialog's Last, Next N, Past and Upcoming,
            // and the "last N" ones) and is 1 for every other instance. For example, LastNWeeks
            // with range 4 gives LastCount 4, and Next gives 1.
            ds.DateFilter.RelativeDateData = new RelativeDateFilterViewModel
            {
                AnchorDate = DateTime.Parse(column.RelativeDateFilter.AnchorDate,CultureInfo.InvariantCulture),
                Instance = column.RelativeDateFilter.Instance,
                UseAnchorDate = column.RelativeDateFilter.UseAnchorDate,
                LastCount = RelativeDateFilterViewModel.IsCounted(column.RelativeDateFilter.Instance) || column.RelativeDateFilter.Instance == DateInstance.LastNDays || column.RelativeDateFilter.Instance == DateInstance.LastNWeeks || column.RelativeDateFilter.Instance == DateInstance.LastNMonths || column.RelativeDateFilter.Instance == DateInstance.LastNYears ? column.RelativeDateFilter.Range : 1
            };
            // The date type is applied through the view model's own method once the object exists.
            ds.DateFilter.RelativeDateData.SetSelectedDateType(column.RelativeDateFilter.RelativeDateFormatType);
            // SetDateFields copies the Top N settings again afterwards through IsTopEnabledDate,
            // so a Top N relative column receives the same values twice.
            ds.BooleanFilter.IsTopEnabledBoolean = column.IsTop;
            if (ds.BooleanFilter.IsTopEnabledBoolean)
            {
                OperationForTopProperties(column, ds);
            }
            return ds;
        }

        /// <summary>
        /// Restores which of true, false and null were chosen, from the saved SelectedBoolValues
        /// strings "True", "False" and "Null". With no saved values, the three flags keep whatever
        /// the row already held.
        /// </summary>
        internal FilterDataSource SetBooleanField(FilterColumn filterCol, FilterDataSource ds)
        {
            ds.SelectedOperatorType = filterCol.SelectedOperator;

            // Checks if the selected bool values in the object is not null and updates the bools to the filter data source.
            if (filterCol.DimensionFilterInfo.SelectedBoolValues != null && filterCol.DimensionFilterInfo.SelectedBoolValues.Count > 0)
            {
                ds.BooleanFilter.HasNull = filterCol.DimensionFilterInfo.SelectedBoolValues.Contains("Null");
                ds.BooleanFilter.HasTrue = filterCol.DimensionFilterInfo.SelectedBoolValues.Contains("True");
                ds.BooleanFilter.HasFalse = filterCol.DimensionFilterInfo.SelectedBoolValues.Contains("False");
            }

            // Top N settings are copied only for Top N columns.
            ds.BooleanFilter.IsTopEnabledBoolean = filterCol.IsTop;
            if (ds.BooleanFilter.IsTopEnabledBoolean)
            {
                OperationForTopProperties(filterCol, ds);
            }
            return ds;
        }

        /// <summary>
        /// Rebuilds a text dimension row. Items come from Source or are refetched as on the measure
        /// path. The saved condition then decides between a checked-list selection and a single
        /// text value.
        /// </summary>
        public FilterDataSource SetDimensionFields(FilterColumn filterCol, FilterDataSource ds)
        {
            ds.DimensionFilter.SelectedDimensionConditionIndex = filterCol.DimensionFilterInfo.SelectedIndex;
            ds.SelectedOperatorType = filterCol.SelectedOperator;

            if (filterCol.Source != null && filterCol.Source.Count > 0)
                ds.DimensionFilter.ItemsDimension = filterCol.Source;
            else
            {
                var initialFilterUC = new InitialFilterUC { DataDesignViewModel = DataDesignViewModel };
                if (filterCol.Source != null)
                {
                    filterCol.Source.Clear();
                    filterCol.Source.AddRange(initialFilterUC.MultiSelectionComboBoxDataBind(filterCol.ColumnInfo, this));
                    ds.DimensionFilter.ItemsDimension = filterCol.Source;
                }
            }
            // The include and exclude cases each accept two saved spellings. Both list cases set
            // the same inclusion-list label and differ only in IsIncludeDimension.
            switch (filterCol.DimensionFilterInfo.Conditions)
            {
                case TextFilterOption.Inclusion:
                case TextFilterOption.Is_In:
                    // The selection is cleared first because CheckStringForIncludeExclude adds
                    // sentinels to it.
                    ds.DimensionFilter.SelectedIndexes.Clear();
                    ds.DimensionFilter.SelectedDimensionValues.Clear();
                    ds.DimensionFilter.IsIncludeDimension = true;
                    ds.DimensionFilter.SelectedDimensionCondition = ResourceWrapper.UserControlMultipleSelectionComboBoxInclusion;
                    // Called after IsIncludeDimension is set, because its result depends on the
                    // mode.
                    CheckStringForIncludeExclude(filterCol, ds);
                    if (ds.SelectedSchema.DataType == "Boolean")
                    {
                        // A boolean column keeps only the first saved text as its selected value.
                        ds.DimensionFilter.SelectedBoolean = filterCol.DimensionFilterInfo.Text.FirstOrDefault();
                    }
                    else
                    {
                        // PrevSelectedItems first receives every saved value. Values found among
                        // the current items are removed from it below, so it ends with saved
                        // values the data no longer contains.
                        ds.PrevSelectedItems.AddRange(filterCol.DimensionFilterInfo.Text);
                        // With no saved values, no sentinel added and no Top N, the row loads as
                        // all checked, unless PrevSelectedItems already held values. The method
                        // then returns before the Top N handling.
                        if (ds.DimensionFilter.SelectedDimensionValues.Count == 0 && filterCol.DimensionFilterInfo.Text.Count == 0 && !filterCol.IsTop)
                        {
                            ds.DimensionFilter.SelectedDimensionValues.AddRange(ds.PrevSelectedItems);
                            ds.DimensionFilter.IsCheckAllDimensions =
                                ds.DimensionFilter.SelectedDimensionValues.Count == 0 ? true : (bool?)null;
                            return ds;
                        }
                        foreach (var item in filterCol.DimensionFilterInfo.Text)
                        {
                            // Serialized selections are copied one by one. Otherwise the saved
                            // Text is the unchosen part, and the selection becomes Source minus
                            // Text, added once before the loop breaks. For example, Source A, B,
                            // C, D with Text B gives A, C, D.
                            if (filterCol.IsSelectedItemsSerialized)
                            {
                                ds.DimensionFilter.SelectedDimensionValues.Add(item);
                            }
                            else
                            {
                                // This initial filter value is exclude
                                ds.DimensionFilter.SelectedDimensionValues.AddRange(filterCol.Source.Except(filterCol.DimensionFilterInfo.Text));
                                if (filterCol.IsExcept)
                                {
                                    break;
                                }
                                // The complement flips the meaning, so the row excludes unless the
                                // column is IsExcept. The saved FilterColumn, which the engine
                                // still filters by, keeps its condition.
                                ds.DimensionFilter.IsIncludeDimension = false;
                                break;
                            }    
                        }
                        // Each selected value gets its position in ItemsDimension, and a value
                        // missing from the items adds -1. Values that are present are dropped from
                        // PrevSelectedItems.
                        foreach (var item in ds.DimensionFilter.SelectedDimensionValues)
                        {
                            if (ds.DimensionFilter.ItemsDimension != null)
                                ds.DimensionFilter.SelectedIndexes.Add(ds.DimensionFilter.ItemsDimension.IndexOf(item));
                            if (ds.DimensionFilter.ItemsDimension != null && ds.DimensionFilter.ItemsDimension.Contains(item))
                                ds.PrevSelectedItems.Remove(item);
                        }
                    }
                    // The tri-state check-all is true when nothing is selected and null otherwise;
                    // this path never sets it to false.
                    ds.DimensionFilter.IsCheckAllDimensions = ds.DimensionFilter.SelectedDimensionValues.Count == 0 ? true : (bool?)null;
                    break;
                case TextFilterOption.Exclusion:
                case TextFilterOption.Is_Not_In:
                    ds.DimensionFilter.SelectedIndexes.Clear();
                    ds.DimensionFilter.SelectedDimensionValues.Clear();
                    // Exclude mode is set before the sentinels are restored, so the null and blank
                    // mapping runs the excluded way.
                    ds.DimensionFilter.IsIncludeDimension = false;
                    ds.DimensionFilter.SelectedDimensionCondition = ResourceWrapper.UserControlMultipleSelectionComboBoxInclusion;
                    CheckStringForIncludeExclude(filterCol, ds);                    
                    ds.PrevSelectedItems.AddRange(filterCol.DimensionFilterInfo.Text);                    
                    // Saved values that are no longer among the items are removed from the
                    // FilterColumn's own Text list, after being copied to PrevSelectedItems.
                    filterCol.DimensionFilterInfo.Text.RemoveAll(item => ds.DimensionFilter.ItemsDimension.IndexOf(item) == -1);
                    if (ds.DimensionFilter.SelectedDimensionValues.Count == 0 && filterCol.DimensionFilterInfo.Text.Count == 0 &&
                        !filterCol.IsTop)
                    {
                        ds.DimensionFilter.SelectedDimensionValues.AddRange(ds.PrevSelectedItems);
                        ds.DimensionFilter.IsCheckAllDimensions =
                            ds.DimensionFilter.SelectedDimensionValues.Count == 0 ? true : (bool?) null;
                        return ds;
                    }
                    foreach (var item in filterCol.DimensionFilterInfo.Text)
                    {
                        if (filterCol.IsSelectedItemsSerialized)
                        {
                            ds.DimensionFilter.SelectedDimensionValues.Add(item);
                        }
                        else
                        {
                            // As in the include case, an unserialized selection is the complement
                            // of the saved Text. Unless the column is IsExcept, the mode then
                            // flips, here to include.
                            ds.DimensionFilter.SelectedDimensionValues.AddRange(filterCol.Source.Except(filterCol.DimensionFilterInfo.Text));
                            if (filterCol.IsExcept)
                            {
                                break;
                            }
                            ds.DimensionFilter.IsIncludeDimension = true;
                            break;
                        }
                    }
                    foreach (var item in ds.DimensionFilter.SelectedDimensionValues)
                    {
                        if (ds.DimensionFilter.ItemsDimension != null)
                            ds.DimensionFilter.SelectedIndexes.Add(ds.DimensionFilter.ItemsDimension.IndexOf(item));
                        if (ds.DimensionFilter.ItemsDimension != null && ds.DimensionFilter.ItemsDimension.Contains(item))
                            ds.PrevSelectedItems.Remove(item);
                    }
                    ds.DimensionFilter.IsCheckAllDimensions = ds.DimensionFilter.SelectedDimensionValues.Count == 0 ? true : (bool?) null;
                    break;
                // Text conditions load the first saved text as the filter value and leave the
                // selection lists as they were.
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
                case TextFilterOption.NotContains:
                    ds.DimensionFilter.SelectedDimensionCondition = ResourceWrapper.UserControlMultipleSelectionComboBoxNotContains;
                    ds.DimensionFilter.FilterValue = filterCol.DimensionFilterInfo.Text[0];
                    break;
                default:
                    break;
            }
            // Top N is restored last for every condition. The early returns above happen only when
            // Top N is off.
            ds.DimensionFilter.IsTopEnabled = filterCol.IsTop;
            if (ds.DimensionFilter.IsTopEnabled)
            {
                OperationForTopProperties(filterCol, ds);
            }
            return ds;
        }

        /// <summary>
        /// Copies saved Top N settings into the row's TopFilter. The measure is found by matching
        /// UniqueColumnName against TopMeasureName in ColumnSchemaInformation and is null if
        /// nothing matches. The date format is stored as its localized label.
        /// </summary>
        private void OperationForTopProperties(FilterColumn filterCol, FilterDataSource ds)
        {
            TopNFilterProperties topProb = filterCol.TopProperties;
            ds.TopFilter.NumberOfRecords = topProb.NoOfRecords;
            // The mode is stored on the row as its enum name string.
            ds.TopFilter.TopMode = topProb.Mode.ToString();
            ds.TopFilter.SelectedTopNSchema =
                ColumnSchemaInformation.FirstOrDefault(schemaInfo => schemaInfo.UniqueColumnName == topProb.TopMeasureName);
            ds.TopFilter.SelectedTopSummary = topProb.SummaryType;

            ds.TopFilter.IsTopNDateFormat = topProb.IsTopNDateFormat;
            ds.TopFilter.SelectedTopNDateFormat = Filters.GetLocalizedStringFromDateFormat(topProb.TopNDateFormat);

            ds.TopFilter.SelectedTopModeIndex = topProb.TopModeIndex;
            ds.TopFilter.SelectedTopSummaryIndex = topProb.TopSummaryIndex;
        }

        /// <summary>
        /// Reverses the save-time mapping. A sentinel is checked when include mode meets a true
        /// flag or exclude mode meets a false flag: in exclude mode with HasNull false, the null
        /// item is checked, so nulls stay excluded. Nothing happens when ItemsDimension is null or
        /// lacks the sentinel.
        /// </summary>
        public void CheckStringForIncludeExclude(FilterColumn filterCol, FilterDataSource ds)
        {
            if (ds.DimensionFilter.ItemsDimension != null)
            {
                // Check if (null) is selected in the filter
                if (ds.DimensionFilter.ItemsDimension.Contains(_nullString))
                {
                    if ((ds.DimensionFilter.IsIncludeDimension && filterCol.HasNull) ||
                         (!ds.DimensionFilter.IsIncludeDimension && !filterCol.HasNull))
                    {
                        ds.DimensionFilter.SelectedDimensionValues.Add(_nullString);
                    }
                }
                // Check if (blank) is selected in the filter
                if (ds.DimensionFilter.ItemsDimension.Contains(_emptyString))
                {
                    if ((ds.DimensionFilter.IsIncludeDimension && filterCol.HasEmpty) ||
                        (!ds.DimensionFilter.IsIncludeDimension && !filterCol.HasEmpty))
                    {
                        ds.DimensionFilter.SelectedDimensionValues.Add(_emptyString);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the date fields.
        /// </summary>
        /// <param name="filterCol">The filter col.</param>
        /// <param name="ds">The ds.</param>
        internal FilterDataSource SetDateFields(FilterColumn filterCol, FilterDataSource ds)
        {
            // The saved date format is written onto SelectedSchema, which GetInitialFilterList set
            // to the saved ColumnInfo, so the saved column's own format changes too. Relative,
            // exact and list dates then each load differently.
            ds.SelectedOperatorType = filterCol.SelectedOperator;
            ds.SelectedSchema.DateTimeFormat = filterCol.DateFilterInfo.DateFormat;
            if (filterCol.RelativeDateFilter != null)
            {
                ds.DateFilter.SelectedDateFormatIndex = filterCol.DateFilterInfo.SelectedIndex;
                ds = SetRelativeDateFields(filterCol, ds);
            }
            else
            {
                ds.DateFilter.SelectedDateFormatIndex = filterCol.DateFilterInfo.SelectedIndex;
                // Exactness is read from ColumnInfo.DateTimeFormat, which was just set from
                // DateFilterInfo.DateFormat through the shared SelectedSchema object.
                if (filterCol.ColumnInfo.DateTimeFormat == DateTimeFormat.Exact)
                {
                    SetExactDateFilterInfo(filterCol, ds);
                }
                else
                {
                    // List dates take their items the same way as dimensions: the saved Source if
                    // it has entries, otherwise refetched into the emptied Source.
                    if (filterCol.Source != null && filterCol.Source.Count > 0)
                        ds.DateFilter.ItemsDate = filterCol.Source;
                    else
                    {
                        var initialFilterUC = new InitialFilterUC { DataDesignViewModel = DataDesignViewModel };
                        if (filterCol.Source != null)
                        {
                            filterCol.Source.Clear();
                            filterCol.Source.AddRange(initialFilterUC.MultiSelectionComboBoxDataBind(filterCol.ColumnInfo, this));
                            ds.DateFilter.ItemsDate = filterCol.Source;
                        }
                    }
                    // A column saved with select-all keeps the row's default selection; the
                    // selection is restored only when that flag is false.
                    if (filterCol.ColumnInfo.IsSelectAllForAllowFilter == false)
                    {
                        switch (filterCol.DateFilterInfo.Action)
                        {
                            case FilterColumnAction.Include:
                            case FilterColumnAction.In:
                                ds.DateFilter.SelectedIndexesDate.Clear();
                                ds.DateFilter.SelectedDateFilterValues.Clear();
                                // In include mode the null item is checked when HasNull is true.
                                // The exclude case below checks it when HasNull is false, the
                                // reverse of the save step.
                                if (ds.DateFilter.ItemsDate != null && ds.DateFilter.ItemsDate.Contains(_nullString) &&
                                    (filterCol.HasNull))
                                {
                                    ds.DateFilter.SelectedDateFilterValues.Add(_nullString);
                                }
                                // Serialized lists are copied item by item. Otherwise the
                                // selection is the complement of DateFilterList within Source,
                                // added once.
                                foreach (var item in filterCol.DateFilterInfo.DateFilterList)
                                {
                                    if (filterCol.IsSelectedItemsSerialized)
                                    {
                                        ds.DateFilter.SelectedDateFilterValues.Add(item);
                                    }
                                    else
                                    {
                                        ds.DateFilter.SelectedDateFilterValues.AddRange(filterCol.Source.Except(filterCol.DateFilterInfo.DateFilterList));
                                        break;
                                    }
                                }
                                // Positions come from ItemsDate, and a value not found there gives
                                // -1.
                                foreach (var item in ds.DateFilter.SelectedDateFilterValues)
                                {
                                    if (ds.DateFilter.ItemsDate != null)
                                        ds.DateFilter.SelectedIndexesDate.Add(ds.DateFilter.ItemsDate.IndexOf(item));
                                }
                                ds.DateFilter.IsIncludeDate = true;
                                // True when nothing was selected, null otherwise.
                                ds.DateFilter.IsCheckAllDate =
                                    ds.DateFilter.SelectedDateFilterValues.Count == 0 ? true : (bool?)null;
                                break;
                            case FilterColumnAction.Exclude:
                            case FilterColumnAction.Not_In:
                                ds.DateFilter.SelectedIndexesDate.Clear();
                                ds.DateFilter.SelectedDateFilterValues.Clear();
                                if (ds.DateFilter.ItemsDate != null && ds.DateFilter.ItemsDate.Contains(_nullString) &&
                                    (!filterCol.HasNull))
                                {
                                    ds.DateFilter.SelectedDateFilterValues.Add(_nullString);
                                }
                                foreach (var item in filterCol.DateFilterInfo.DateFilterList)
                                {
                                    if (filterCol.IsSelectedItemsSerialized)
                                    {
                                        ds.DateFilter.SelectedDateFilterValues.Add(item);
                                    }
                                    else
                                    {
                                        ds.DateFilter.SelectedDateFilterValues.AddRange(
                                            filterCol.Source.Except(filterCol.DateFilterInfo.DateFilterList));
                                        break;
                                    }
                                }
                                foreach (var item in ds.DateFilter.SelectedDateFilterValues)
                                {
                                    if (ds.DateFilter.ItemsDate != null)
                                        ds.DateFilter.SelectedIndexesDate.Add(ds.DateFilter.ItemsDate.IndexOf(item));
                                }
                                ds.DateFilter.IsIncludeDate = false;
                                ds.DateFilter.IsCheckAllDate =
                                    ds.DateFilter.SelectedDateFilterValues.Count == 0 ? true : (bool?)null;
                                break;
                        }
                    }
                }
            }
            // Top N is restored for every date kind, relative ones included.
            ds.DateFilter.IsTopEnabledDate = filterCol.IsTop;
            if (ds.DateFilter.IsTopEnabledDate)
            {
                OperationForTopProperties(filterCol, ds);
            }
            return ds;
        }
        
        /// <summary>
        /// Sets the exact date filter information.
        /// </summary>
        /// <param name="filterCol">The filter col.</param>
        /// <param name="ds">The ds.</param>
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        private void SetExactDateFilterInfo(FilterColumn filterCol, FilterDataSource ds)
        {
            // This check is to hide the checkbox with text Show Time.
            DataDesignViewModel dataDesignViewModel = DataDesignViewModel;
            // Show Time is hidden for columns whose actual type is "date", in any letter case.
            ds.DateFilter.IsVisibleShowtimeCheckBox = !filterCol.ColumnInfo.ActualDataType.ToUpperInvariant().Equals("date".ToUpperInvariant());
               
            // Get the dates from engine for exact date range.
            DataTable dataTable;
            // The engine's internal connection string is used when it is set.
            string connectionString = dataDesignViewModel.DataEngine.InternalConnectionString == null
                ? dataDesignViewModel.ConnectionString
                : dataDesignViewModel.DataEngine.InternalConnectionString;

            // Server mode
            if (dataDesignViewModel.DataEngine.ServerModeDataProvider == null)
            {
                // The provider is created once and kept on the data engine, so later calls reuse
                // it along with the settings it was created with.
                dataDesignViewModel.DataEngine.ServerModeDataProvider = new ServerDataProvider(connectionString, dataDesignViewModel.ConnectionType, dataDesignViewModel.OdbcDbmsServerType) { OdbcServerSupportedKeywords = dataDesignViewModel.OdbcServerSupportedKeywords };
            }
                
            #region Get Min and Max date for Start and End date filter

            var selectSchemaInfoCollection = new List<SchemaInfo>();
            // Two clones of the column are queried as Min and Max measures. The single row
            // returned holds the earliest value in column 0 and the latest in column 1. The clones
            // keep the real column's schema untouched, and are named apart by their summary type
            // (as the row's own query, InitialFilterUC.SetExacteDateInfo, names them), since the
            // engine keeps one column per unique name.
            var schemaInfo1 = (filterCol.ColumnInfo.Clone()) as SchemaInfo;
            var schemaInfo2 = (filterCol.ColumnInfo.Clone()) as SchemaInfo;
            if (schemaInfo1 != null)
                schemaInfo1.SummaryType = SummaryType.Min;
            if (schemaInfo2 != null)
                schemaInfo2.SummaryType = SummaryType.Max;
            if (schemaInfo1 != null)
                schemaInfo1.CustomColumnType = FieldType.Measure;
            if (schemaInfo2 != null)
                schemaInfo2.CustomColumnType = FieldType.Measure;
            // The summary suffix keeps the two clones apart. For example, a column named OrderDate
            // is queried as OrderDate_Min and OrderDate_Max.
            if (schemaInfo1 != null)
                schemaInfo1.UniqueColumnName = schemaInfo1.UniqueColumnName + "_" + schemaInfo1.SummaryType;
            if (schemaInfo2 != null)
                schemaInfo2.UniqueColumnName = schemaInfo2.UniqueColumnName + "_" + schemaInfo2.SummaryType;
            selectSchemaInfoCollection.Add(schemaInfo1);
            selectSchemaInfoCollection.Add(schemaInfo2);
            // The query reuses the engine's connection, query mode, query text, temporary table,
            // parameters, relations and original schema, but selects only the two aggregate
            // columns.
            var serverDataProviderParameters = new ServerDataProviderParameters
            {
                ConnectionString = connectionString,
                IsSelectQueryForServerModeFilterPopup = true,
                IsQueryMode = dataDesignViewModel.DataEngine.IsQueryMode,
                QueryText = dataDesignViewModel.DataEngine.QueryText,
                TemporaryTableName = dataDesignViewModel.DataEngine.TemporaryTableName,
                Connection = dataDesignViewModel.DataEngine.ConnectionOption,
                DatabaseConnection = dataDesignViewModel.DataEngine.DatabaseConnection,
                ConnectionOption = dataDesignViewModel.DataEngine.ConnectionOption
            };
            // The parameter lists are cleared before copying so that they hold exactly the
            // engine's current values.
            serverDataProviderParameters.QueryParameters.Clear();
            foreach (var item in dataDesignViewModel.DataEngine.Parameters)
            {
                serverDataProviderParameters.QueryParameters.Add(item);
            }
            serverDataProviderParameters.DashboardParameters.Clear();
            foreach (var item in dataDesignViewModel.DataEngine.DashboardParameters)
            {
                serverDataProviderParameters.DashboardParameters.Add(item);
            }
            serverDataProviderParameters.OriginalSchemaInfoCollection.AddRange(dataDesignViewModel.DataEngine.OriginalSchemaInfoCollection);
            serverDataProviderParameters.TableRelations.AddRange(dataDesignViewModel.DataEngine.TableRelations);
            serverDataProviderParameters.SchemaInfoCollection.AddRange(selectSchemaInfoCollection);
            // A null table leaves MinDate, MaxDate and both bounds unchanged.
            dataTable = dataDesignViewModel.DataEngine.ServerModeDataProvider.GetTable(serverDataProviderParameters);

            #endregion

            if (dataTable != null)
            {
                // Only the first row is read. A null, DBNull or empty value becomes today's date
                // at midnight, so an all-null column gives today for both limits. Values are
                // parsed from their invariant-culture text.
                ds.DateFilter.MinDate = dataTable.AsEnumerable().Select(i =>
                {
                    if (i[0] == null || i[0] == DBNull.Value || String.IsNullOrEmpty(Convert.ToString(i[0], CultureInfo.InvariantCulture)))
                        return DateTime.Now.Date;
                    return DateTime.Parse(Convert.ToString(i[0], CultureInfo.InvariantCulture),CultureInfo.InvariantCulture);
                }).First(); 
                ds.DateFilter.MaxDate = dataTable.AsEnumerable().Select(i =>
                {
                    if (i[1] == null || i[1] == DBNull.Value || String.IsNullOrEmpty(Convert.ToString(i[1], CultureInfo.InvariantCulture)))
                        return DateTime.Now.Date;
                    return DateTime.Parse(Convert.ToString(i[1], CultureInfo.InvariantCulture),CultureInfo.InvariantCulture);
                }).First();                
                // Saved bounds are restored only when the saved info marks an exact date;
                // otherwise the row covers the full range.
                if (filterCol.DateFilterInfo != null && filterCol.DateFilterInfo.IsExactDate)
                {
                    // Saved exact dates are fixed-format strings, for example "2021-03-05
                    // 14:30:00.000", written with the invariant culture and parsed with it.
                    const string format = "yyyy-MM-dd HH:mm:ss.fff";
                    ds.DateFilter.IsShowtime = filterCol.DateFilterInfo.IsShowtime;
                    ds.DateFilter.ExactDateFilterOperation = filterCol.DateFilterInfo.ExactDateFilterType;
                    // Only the bound the operation keeps is parsed. The other side is pinned to
                    // the data's own limit, so StartToOtherDate ends at MaxDate and OtherDateToEnd
                    // starts at MinDate.
                    switch (ds.DateFilter.ExactDateFilterOperation)
                    {
                        case DateFilterType.StartToEnd:
                            ds.DateFilter.StartDate = DateTime.ParseExact(filterCol.DateFilterInfo.StartDate, format, CultureInfo.InvariantCulture);
                            ds.DateFilter.EndDate = DateTime.ParseExact(filterCol.DateFilterInfo.EndDate, format, CultureInfo.InvariantCulture);
                            break;
                        case DateFilterType.StartToOtherDate:
                            ds.DateFilter.StartDate = DateTime.ParseExact(filterCol.DateFilterInfo.StartDate, format, CultureInfo.InvariantCulture);
                            ds.DateFilter.EndDate = ds.DateFilter.MaxDate;
                            break;
                        case DateFilterType.OtherDateToEnd:
                            ds.DateFilter.StartDate = ds.DateFilter.MinDate;
                            ds.DateFilter.EndDate = DateTime.ParseExact(filterCol.DateFilterInfo.EndDate, format, CultureInfo.InvariantCulture);
                            break;
                    }
                    // A bound outside the current data is reset to a limit: the start to MinDate,
                    // the end to MaxDate. With data from day 10 to day 20, a saved start of day 5
                    // or day 25 becomes day 10, and a saved end of day 25 becomes day 20.
                    ds.DateFilter.StartDate = ds.DateFilter.MinDate <= ds.DateFilter.StartDate && ds.DateFilter.StartDate <= ds.DateFilter.MaxDate ? ds.DateFilter.StartDate : ds.DateFilter.MinDate;
                    ds.DateFilter.EndDate = ds.DateFilter.MinDate <= ds.DateFilter.EndDate && ds.DateFilter.EndDate <= ds.DateFilter.MaxDate ? ds.DateFilter.EndDate : ds.DateFilter.MaxDate;
                }
                else
                {
                    // Without saved exact bounds, the range covers all the data, which
                    // CreateInitialFilter later treats as select-all.
                    ds.DateFilter.StartDate = ds.DateFilter.MinDate;
                    ds.DateFilter.EndDate = ds.DateFilter.MaxDate;
                }   
            }
        }

        /// <summary>
        /// Appends to ColumnSchemaInformation from every schema collection, in order. It takes
        /// selected non-expression columns whose type is not "Byte[]", and expression columns whose
        /// Expression is a user filter.
        /// </summary>
        private void GetColumnSchemaList()
        {
            _dataDesignViewModel.SchemaInfoCollectionDetails.ForEach(item =>
            {
                // The assignment inside the condition runs for selected columns and writes
                // IsSelected back, so a selected "Byte[]" column is set to unselected on its
                // source schema and is left out.
                foreach (var items in item.SchemaInfoCollection.Where(i => (i.IsSelected && ((i.IsSelected = i.DataType != "Byte[]") && !i.IsExpression) || ((i.IsExpression) && (i.Expression != null) && (i.Expression.IsUserFilter)))).Select(i => i))
                {
                    ColumnSchemaInformation.Add(items);
                }
            });
        }
        
        /// <summary>
        /// Adds the filter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public void AddFilter(object parameter)
        {
            // New rows point at the shared column list and default to the first column, both for
            // their selection and for Top N.
            EventLogger.LogEvent("Add button is selected in the initial filter window",EventLogger.Module.InitialFilterWindow);
            var ds = new FilterDataSource
            {
                SchemaList = ColumnSchemaInformation,
                SelectedSchemaItem = ColumnSchemaInformation.Count > 0 ? ColumnSchemaInformation[0] : null,
                DataDesignViewModel = _dataDesignViewModel,
                TopFilter =
                {
                    SelectedTopNSchema = ColumnSchemaInformation.Count > 0 ? ColumnSchemaInformation[0] : null
                }
            };
            // Picks the first column that no row uses yet. With no rows, All is true for every
            // column, so the first column wins; a row without a SelectedSchema makes every test
            // fail, which also leaves the first column. For example, columns A, B and C with rows
            // on A and C give B.
            var unusedSchemaInfo = ColumnSchemaInformation.FirstOrDefault(schemaInfo => FilterDataSourceList.All(filter => ((filter.SelectedSchema != null) && (filter.SelectedSchema.UniqueColumnName != schemaInfo.UniqueColumnName))));
            if (unusedSchemaInfo != null)
            {
                ds.SelectedSchemaItem = unusedSchemaInfo;
            }
            FilterDataSourceList.Add(ds);                
            if (FilterDataSourceList.Count > 0)
            {
                // The first row never joins a previous row, so its operator is reset to None and
                // hidden.
                FilterDataSourceList.First().SelectedOperatorType = OperatorType.None;
                FilterDataSourceList.First().HideOperandType = true;                
            }
            // The three refreshes run in this order: Top N visibility, logical operator
            // availability, then accept button validity.
            SetShowOrHideTopNOption();
            SetEnableOrDisableLogicalOperatorOption();
            SetEnableOrDisableApplyButton();
        }

        /// <summary>
        /// Deletes the filter.
        /// </summary>
        /// <param name="param">The parameter.</param>
        private void DeleteFilter(object param)
        {
            EventLogger.LogEvent("Remove filter is selected in the Initial filter window",EventLogger.Module.InitialFilterWindow);
            // The parameter is the row to remove; anything that is not a FilterDataSource is
            // ignored.
            var filter = param as FilterDataSource;
            if (filter != null)
            {
                // After removal, the new first row loses its operator and all three flag refreshes
                // run.
                FilterDataSourceList.Remove(filter);
                if (FilterDataSourceList.Count > 0)
                {
                    FilterDataSourceList.First().SelectedOperatorType = OperatorType.None;
                    FilterDataSourceList.First().HideOperandType = true;                    
                }
                SetShowOrHideTopNOption();                
                SetEnableOrDisableLogicalOperatorOption();                
                SetEnableOrDisableApplyButton();
            }

        }

        /// <summary>
        /// Sets the enable or disable logical operator option.
        /// </summary>
        public void SetEnableOrDisableLogicalOperatorOption()
        {
            // With two or more rows, Top N on any dimension row disables logical operators on
            // every row; otherwise all rows are enabled. Only "DateTime" rows are judged by the
            // date Top N flag and only "Boolean" rows by the boolean one; every other dimension
            // row is judged by its DimensionFilter.
            if (FilterDataSourceList != null)
            {
                if (FilterDataSourceList.Count > 1)
                {
                    if (FilterDataSourceList.Any(filter => filter.SelectedSchema != null && filter.SelectedSchema.ColumnType == FieldType.Dimension &&
                        (filter.SelectedSchema.DataType == "DateTime" && filter.DateFilter != null ? filter.DateFilter.IsTopEnabledDate
                        : filter.SelectedSchema.DataType == "Boolean" && filter.BooleanFilter != null ? filter.BooleanFilter.IsTopEnabledBoolean
                        : filter.DimensionFilter != null && filter.DimensionFilter.IsTopEnabled)))
                    {
                        foreach (var filter in FilterDataSourceList)
                        {
                            filter.IsEnableLogicalOperator = false;
                        }
                        return;
                    }
                }
                // Reached with a single row, or when no dimension row uses Top N.
                foreach (var filter in FilterDataSourceList)
                {
                    filter.IsEnableLogicalOperator = true;
                }                
            }
        }

        /// <summary>
        /// Sets the show or hide top n option.
        /// </summary>
        public void SetShowOrHideTopNOption()
        {
            // Top N stays available unless there are two or more rows and some visible row has a
            // logical operator chosen; then it is hidden on every row. Together with the rule
            // above, Top N blocks operators and operators block Top N.
            if (FilterDataSourceList != null)
            {
                if (FilterDataSourceList.Count > 1)
                {
                    if (FilterDataSourceList.Any(filter => !filter.HideOperandType && filter.SelectedOperatorType != OperatorType.None))
                    {
                        foreach (var filter in FilterDataSourceList)
                        {
                            filter.IsShowTopN = false;
                        }
                        return;
                    }
                }
                foreach (var filter in FilterDataSourceList)
                {
                    filter.IsShowTopN = true;
                }
            }
        }

        public void SetEnableOrDisableApplyButton()
        {
            // Outside an opened window the button stays disabled. Inside one, validation starts
            // from true and any single failing row turns it off.
            if (IsOpened)
            {
                SetValueForIsValidFilter(true);
            }
            else
            {
                EnableAcceptButton = false;
            }
        }

        private void SetValueForIsValidFilter(bool isValidFilter)
        {
            // A row fails when it has no column, or when saving it would produce no filter; the
            // checks match the skip rules in CreateInitialFilter. For example, an exact-date row
            // spanning MinDate to MaxDate without Top N disables accept.
            foreach (var filter in FilterDataSourceList)
            {
                if (filter.SelectedSchema == null)
                {
                    isValidFilter = false;
                    break;
                }
                if (filter.SelectedSchema.ColumnType == FieldType.Dimension)
                {
                    // Only "DateTime" rows are checked here. Rows whose format is relative dates
                    // match neither branch below and pass.
                    if (filter.SelectedSchema.DataType == "DateTime")
                    {
                        // List-based date rows fail when every item is checked and Top N is off.
                        if (filter.DateFilter.SelectedDateFormat != ResourceWrapper.RelationalSplitButtonHeaderTextExactDate && filter.DateFilter.SelectedDateFormat != ResourceWrapper.InitialFilterUserControlDimensionConditionItemRelativeDates)
                        {
                            if (filter.DateFilter.IsCheckAllDate == true && !filter.DateFilter.IsTopEnabledDate)
                            {
                                isValidFilter = false;
                                break;
                            }
                        }
                        else if (filter.DateFilter.SelectedDateFormat == ResourceWrapper.RelationalSplitButtonHeaderTextExactDate)
                        {
                            // Exact rows fail when their range reaches the data limits for the
                            // chosen operation and Top N is off.
                            bool exit = false;
                            switch (filter.DateFilter.ExactDateFilterOperation)
                            {
                                case DateFilterType.StartToEnd:
                                    if (filter.DateFilter.StartDate == filter.DateFilter.MinDate
                                        && filter.DateFilter.EndDate == filter.DateFilter.MaxDate)
                                    {
                                        exit = true;
                                    }
                                    break;
                                case DateFilterType.StartToOtherDate:
                                    if (filter.DateFilter.StartDate == filter.DateFilter.MinDate)
                                    {
                                        exit = true;
                                    }
                                    break;
                                case DateFilterType.OtherDateToEnd:
                                    if (filter.DateFilter.EndDate == filter.DateFilter.MaxDate)
                                    {
                                        exit = true;
                                    }
                                    break;
                            }
                            if (exit && !filter.DateFilter.IsTopEnabledDate)
                            {
                                isValidFilter = false;
                                break;
                            }
                        }
                    }
                    else if (filter.SelectedSchema.DataType == "Boolean")
                    {
                        // The same keep test used for boolean rows when saving.
                        if (((!filter.BooleanFilter.IsTopEnabledBoolean && filter.BooleanFilter.IsSelectAll != null) || (filter.BooleanFilter.IsTopEnabledBoolean && filter.BooleanFilter.IsSelectAll == false)))
                        {
                            isValidFilter = false;
                            break;
                        }
                    }
                    else
                    {
                        // Only inclusion-list rows are checked; other text conditions always pass.
                        if (filter.DimensionFilter.SelectedDimensionCondition == ResourceWrapper
                            .UserControlMultipleSelectionComboBoxInclusion)
                        {
                            if (!filter.DimensionFilter.IsTopEnabled && filter.DimensionFilter.IsCheckAllDimensions == true)
                            {
                                isValidFilter = false;
                                break;
                            }
                        }
                    }
                }
                if (FilterDataSourceList.Count <= 0)
                {
                    isValidFilter = false;
                }                
            }
            // Written once after the loop, which stops at the first failing row.
            EnableAcceptButton = isValidFilter;
        }
        #endregion
    }
}
