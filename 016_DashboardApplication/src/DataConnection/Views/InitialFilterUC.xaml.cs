/*
 * Drives one row of a filter editor: choosing a column shows the measure, dimension, date or
 * boolean panel that fits its column type and data type, and fills the dimension and date value
 * lists from the data engine. Distinct values are loaded on cancellable background workers that
 * call MultiSelectionComboBoxDataBind, which refills the engine's schema list and queries it under
 * a static lock shared with SetExacteDateInfo. Each row's first cell becomes a string, with marker
 * strings for blank and null cells. The date operation combo sets the schema's DateTimeFormat and
 * keeps relative date settings aside while another format is chosen. Most change handlers end in
 * SetEnableOrDisableApplyButton, which reaches the parent FilterWindow's view model only while the
 * data source is not a saved filter.
 */
namespace DashboardApplication.DataConnection.Views
{
    #region Using Namespace

    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Engine;
    using DashboardApplication.DataConnection.Helpers;
    using DashboardApplication.DataConnection.ViewModel;
    using DashboardApplication.DesignLayout;
    using DashboardApplication.Localization;
    using DashboardApplication.ViewModel;
    using DashboardApplication.Views;
    using Syncfusion.Dashboard.Base.Filter;
    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.Dashboard.Base.Serialization.DataSources;
    using System.ComponentModel;

    #endregion

    public partial class InitialFilterUC : UserControl
    {
        /// <summary>
        /// Worker that loads distinct values for a DateTime column into listCheckedDate;
        /// BindDateDimensionValues cancels, aborts and disposes a busy one before it starts a
        /// replacement.
        /// </summary>
        private CancelSupportedBackgroundWorker _dateDimensionBgWorker;
        /// <summary>
        /// Worker that loads distinct values for other dimension columns (not DateTime, not
        /// Boolean) into listCheckedDimesions1; it is replaced the same way as the date worker.
        /// </summary>
        private CancelSupportedBackgroundWorker _stringDimensionBgWorker;
        /// <summary>
        /// Copy of the data source's relative date settings, taken when the user moves to another
        /// date format. It is put back when Relative Dates is chosen again, and stays null until
        /// the first copy is taken.
        /// </summary>
        private RelativeDateFilterViewModel _tempFilter;
        /// <summary>
        /// Static, so every instance shares it: it serializes the clear-and-refill of the engine's
        /// OriginalSchemaInfoCollection plus the query in MultiSelectionComboBoxDataBind against
        /// the copy of that list in SetExacteDateInfo.
        /// </summary>
        private static readonly object _engineSchemaLock = new object();

        /// <summary>
        /// Localized date operations for columns whose ActualDataType is "date" in any letter case;
        /// it also feeds cmbTopColumnDateFormat. The last entry is Relative Dates, whose text
        /// cmbDateOperations_SelectionChanged compares against.
        /// </summary>
        internal List<string> DateFormats = new List<string>
                                                {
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
                                                    ResourceWrapper.RelationalSplitButtonHeaderTextExactDate,
                                                    ResourceWrapper.InitialFilterUserControlDimensionConditionItemRelativeDates
                                                };

        /// <summary>
        /// Date operations for DateTime columns whose ActualDataType is neither "time" nor "date".
        /// Compared with DateFormats it adds the hour, minute, second and 24-hour time entries.
        /// </summary>
        internal List<string> DateTimeFormatSource = new List<string>
        {
            ResourceWrapper.RelationalSplitButtonHeaderTextYear,
            ResourceWrapper.RelationalSplitButtonHeaderTextQuarter,
            ResourceWrapper.RelationalSplitButtonHeaderTextMonth,
            ResourceWrapper.RelationalSplitButtonHeaderTextMonthYear,
            ResourceWrapper.RelationalSplitButtonHeaderTextWeekYear,
            ResourceWrapper.RelationalSplitButtonHeaderTextQuarterYear,
            ResourceWrapper.RelationalSplitButtonHeaderTextDayMonthYear,
            ResourceWrapper.RelationalSplitButtonHeaderTextMonthDayYear,
            ResourceWrapper.RelationalSplitButtonHeaderTextDateHour,
            ResourceWrapper.RelationalSplitButtonHeaderTextDayOfWeek,
            ResourceWrapper.RelationalSplitButtonHeaderTextWeekOfYear,
            ResourceWrapper.RelationalSplitButtonHeaderTextDay,
            ResourceWrapper.RelationalSplitButtonHeaderTextHourMore,
            ResourceWrapper.RelationalSplitButtonHeaderTextMinutes,
            ResourceWrapper.RelationalSplitButtonHeaderTextSeconds,
            ResourceWrapper.RelationalSplitButtonHeaderTextTime24Hours,
            ResourceWrapper.RelationalSplitButtonHeaderTextExactDate,
            ResourceWrapper.InitialFilterUserControlDimensionConditionItemRelativeDates
        };

        /// <summary>
        /// Can be set from outside, but MultiSelectionComboBoxDataBind and the two Bind methods
        /// overwrite it whenever Tag holds a DataDesignViewModel.
        /// </summary>
        public static readonly DependencyProperty DataDesignViewModelProperty = DependencyProperty.Register("DataDesignViewModel", typeof(DataDesignViewModel), typeof(InitialFilterUC), new PropertyMetadata(null));

        /// <summary>
        /// Bound two-way to the data source's HideOperandType when the control loads.
        /// </summary>
        public static readonly DependencyProperty HideOperandTypeProperty = DependencyProperty.Register("HideOperandType", typeof(bool), typeof(InitialFilterUC), new PropertyMetadata(false));

        /// <summary>
        /// Operations for columns whose ActualDataType is exactly "time"; the list has no Relative
        /// Dates entry.
        /// </summary>
        internal List<string> TimeFormatSource = new List<string>
        {
            ResourceWrapper.RelationalSplitButtonHeaderTextHourMore,
            ResourceWrapper.RelationalSplitButtonHeaderTextMinutes,
            ResourceWrapper.RelationalSplitButtonHeaderTextSeconds,
            ResourceWrapper.RelationalSplitButtonHeaderTextExactTime
        };

        /// <summary>
        /// Shown in place of a non-null cell whose text is empty. The appended control character
        /// makes the marker differ from a real cell whose text is "(blank)".
        /// </summary>
        private readonly string _emptyString = "(blank)" + "\u007f";

        /// <summary>
        /// Shown in place of a DBNull cell; the measure branch of cmbColumns_SelectionChanged looks
        /// for it in ItemsMeasure.
        /// </summary>
        private readonly string _nullString = "(null)" + "\u007f";

        /// <summary>
        /// The column combo is filled through XAML, while the top-column date format combo gets its
        /// list here; the Loaded handler finishes setup once DataContext is available.
        /// </summary>
        public InitialFilterUC()
        {
            InitializeComponent();
            cmbTopColumnDateFormat.ItemsSource = DateFormats;
            Loaded += InitialFilterUC_Loaded;
        }

        /// <summary>
        /// Gets or sets the Data Design ViewModel.
        /// </summary>
        public DataDesignViewModel DataDesignViewModel
        {
            get
            {
                return (DataDesignViewModel)GetValue(DataDesignViewModelProperty);
            }

            set
            {
                SetValue(DataDesignViewModelProperty, value);
            }
        }

        /// <summary>
        /// These lists are only declared here and not filled in this code.
        /// </summary>
        internal List<string> DateOperations { get; set; }

        internal List<string> DimensionOperations { get; set; }

        internal Dictionary<string, object> DimensionOperationsDiction { get; set; }

        internal bool HideOperandType
        {
            get { return (bool)GetValue(HideOperandTypeProperty); }
            set { SetValue(HideOperandTypeProperty, value); }
        }

        internal List<string> MeasureOperations { get; set; }

        /// <summary>
        /// Comes from Clone of the chosen combo item rather than the item itself, so later changes
        /// to DateTimeFormat or SummaryType are made on that object.
        /// </summary>
        internal SchemaInfo SelectedSchema { get; set; }

        /// <summary>
        /// Opens the relative date dialog, seeded from the current RelativeDateData when it exists.
        /// Refresh runs after the five values are copied so the dialog updates its display from
        /// them. The result is saved only in window_Closing, and only when Apply was clicked.
        /// </summary>
        public void RelativeDateCustomizationClick(object sender, RoutedEventArgs e)
        {
            var relativeDateFilterWindow = new RelativeDateFilterWindow();
            if ((DataContext as FilterDataSource).DateFilter.RelativeDateData != null)
            {
                RelativeDateFilterViewModel dateData = (DataContext as FilterDataSource).DateFilter.RelativeDateData;

                relativeDateFilterWindow.ViewModel.UseAnchorDate = dateData.UseAnchorDate;
                relativeDateFilterWindow.ViewModel.SelectedDateType = dateData.SelectedDateType;
                relativeDateFilterWindow.ViewModel.Instance = dateData.Instance;
                relativeDateFilterWindow.ViewModel.AnchorDate = dateData.AnchorDate;
                relativeDateFilterWindow.ViewModel.LastCount = dateData.LastCount;
                relativeDateFilterWindow.ViewModel.Refresh();
            }

            // Removing the handler before adding it keeps a single subscription.
            relativeDateFilterWindow.Closing -= window_Closing;
            relativeDateFilterWindow.Closing += window_Closing;
            relativeDateFilterWindow.ShowDialog();
        }

        /// <summary>
        /// Runs before the chosen column's panel is shown, so only one of the four panels is
        /// visible, and the three top-N counts start again from 0.
        /// </summary>
        internal void CollapseUi()
        {
            gridMeasure.Visibility = Visibility.Collapsed;
            gridDimension.Visibility = Visibility.Collapsed;
            gridDate.Visibility = Visibility.Collapsed;
            gridBoolean.Visibility = Visibility.Collapsed;
            DateTopButton.Value = 0;
            DimensionTopButton.Value = 0;
            BooleanTopButton.Value = 0;
        }

        /// <summary>
        /// Takes the view model from Tag when Tag holds one, then hands off to the overload that
        /// does the work.
        /// </summary>
        internal List<string> MultiSelectionComboBoxDataBind(SchemaInfo selectedSchema, FilterWindowViewModel FilterWindowVM)
        {
            if (Tag is DataDesignViewModel)
            {
                DataDesignViewModel = Tag as DataDesignViewModel;
            }

            return MultiSelectionComboBoxDataBind(selectedSchema, DataDesignViewModel, FilterWindowVM);
        }

        /// <summary>
        /// Returns the distinct values of one column as strings, or an empty list when there is no
        /// view model or when the engine failure was reported through the alert. DimensionFilter
        /// supplies the paging range for most columns, DateFilter for DateTime ones.
        /// </summary>
        internal List<string> MultiSelectionComboBoxDataBind(SchemaInfo selectedSchema, DataDesignViewModel dataDesignViewModel, FilterWindowViewModel FilterWindowVM)
        {
            if (dataDesignViewModel != null)
            {
                var isAsParentBind = true;
                // For DateTime columns an Exact format is queried as Date. After the query, a
                // DateTime schema whose format is Date is set to Exact, so a schema that came in
                // as Date also leaves as Exact. BindDateDimensionValues passes a clone, which
                // keeps these changes off SelectedSchema.
                if (selectedSchema.DataType == "DateTime")
                {
                    isAsParentBind = false;
                    if (selectedSchema.DateTimeFormat == DateTimeFormat.Exact)
                    {
                        selectedSchema.DateTimeFormat = DateTimeFormat.Date;
                    }
                }

                DataTable tempDataTable = null;

                var schemaInfo = new List<SchemaInfo> { selectedSchema };
                // The engine's schema list is cleared and refilled from the view model before
                // every query. That replaces what any earlier call left there, and these calls may
                // now run on a worker thread, so the refill and the query hold a lock; the alert
                // below waits on the UI thread, so it runs outside the lock.
                try
                {
                    // Both indices are read before the lock. For a new filter
                    // cmbColumns_SelectionChanged sets them to 1 and 2000, so the first load asks
                    // for rows 1 through 2000.
                    var startIndex = isAsParentBind
                                         ? FilterWindowVM.SelectedFilterDataSource.DimensionFilter.StartIndex
                                         : FilterWindowVM.SelectedFilterDataSource.DateFilter.StartIndex;
                    var endIndex = isAsParentBind
                                       ? FilterWindowVM.SelectedFilterDataSource.DimensionFilter.EndIndex
                                       : FilterWindowVM.SelectedFilterDataSource.DateFilter.EndIndex;
                    lock (_engineSchemaLock)
                    {
                        dataDesignViewModel.DataEngine.OdbcServerSupportedKeywords = dataDesignViewModel.OdbcServerSupportedKeywords;
                        dataDesignViewModel.DataEngine.OriginalSchemaInfoCollection.Clear();
                        dataDesignViewModel.DataEngine.OriginalSchemaInfoCollection.AddRange(dataDesignViewModel.OriginalSchemaCollection);
                        tempDataTable = dataDesignViewModel.DataEngine.GetDataWithoutAnyFilters(schemaInfo, startIndex, endIndex);
                    }
                }
                catch (Exception)
                {
                    // On any failure the view model decides whether the unsupported-features alert
                    // applies. If it returns true the user sees an empty list; otherwise the
                    // exception is rethrown, and a worker's completed handler sees it in Error and
                    // only hides the loading indicator.
                    if (dataDesignViewModel.ShowOdbcAnsiSqlExceptionAlertForInitialFilter(dataDesignViewModel.DataEngine.ServerModeDataProvider.UnsupportedFeatures))
                    {
                        return new List<string>();
                    }

                    throw;
                }

                if (selectedSchema.DateTimeFormat == DateTimeFormat.Date)
                {
                    if (selectedSchema.DataType == "DateTime" || selectedSchema.DataType == "DateTime")
                    {
                        selectedSchema.DateTimeFormat = DateTimeFormat.Exact;
                    }
                }

                return GetItemSourceAsString(selectedSchema, tempDataTable);
            }

            return new List<string>();
        }

        /// <summary>
        /// Reads only the first column of each row, in row order, and keeps duplicates. Example:
        /// cells "East", "" and DBNull give "East", the blank marker and the null marker.
        /// </summary>
        internal List<string> GetItemSourceAsString(SchemaInfo selectedSchema, DataTable tempDataTable)
        {
            return tempDataTable.Rows.Cast<DataRow>().Select(i => (!(i.ItemArray[0] is DBNull) ? (string.IsNullOrEmpty(i.ItemArray[0].ToString()) ? _emptyString : i.ItemArray[0].ToString()) : _nullString)).ToList();
        }

        /// <summary>
        /// Replaces any running date worker, turns on the loading indicator and starts a new query
        /// with the control, the view model and the FilterWindow's view model packed into the
        /// argument list. The DoWork lambda takes its inputs from that list. Nothing in the control
        /// is touched there apart from reading SelectedSchema.
        /// </summary>
        private void BindDateDimensionValues()
        {
            if (_dateDimensionBgWorker != null)
            {
                if (_dateDimensionBgWorker.IsBusy)
                {
                    _dateDimensionBgWorker.CancelAsync();
                    _dateDimensionBgWorker.Abort();
                    _dateDimensionBgWorker.Dispose();
                }
                _dateDimensionBgWorker = null;
            }

            listCheckedDate.ShowLoadingIndicator = true;
            if (Tag is DataDesignViewModel)
            {
                DataDesignViewModel = Tag as DataDesignViewModel;
            }

            // Resolved on the UI thread before the worker starts; if the control is not inside a
            // FilterWindow, reading its ViewModel below throws.
            FilterWindow filterWindow = this.FindParent<FilterWindow>();
            _dateDimensionBgWorker = new CancelSupportedBackgroundWorker { WorkerSupportsCancellation = true };
            _dateDimensionBgWorker.DoWork += (obj, args) =>
                {
                    List<object> arg = args.Argument as List<object>;
                    InitialFilterUC initialFilterUc = arg[0] as InitialFilterUC;

                    DataDesignViewModel dataDesignViewModel = arg[1] as DataDesignViewModel;
                    FilterWindowViewModel windowViewModel = arg[2] as FilterWindowViewModel;
                    // A clone, because MultiSelectionComboBoxDataBind changes DateTimeFormat on
                    // the schema it gets.
                    SchemaInfo schemaInfo = initialFilterUc.SelectedSchema.Clone() as SchemaInfo;
                    args.Result = initialFilterUc.MultiSelectionComboBoxDataBind(schemaInfo, dataDesignViewModel, windowViewModel);
                };

            // BackgroundWorker raises this on the thread that called RunWorkerAsync, which here is
            // the UI thread. A cancelled run leaves the list and indicator alone; the worker that
            // replaced it turns the indicator off when it finishes.
            _dateDimensionBgWorker.RunWorkerCompleted += (obj, args) =>
                {
                    if (args.Cancelled)
                    {
                        return;
                    }
                    if (args.Error != null)
                    {
                        listCheckedDate.ShowLoadingIndicator = false;
                        return;
                    }
                    // Every loaded value starts checked, in include mode, with no third state.
                    listCheckedDate.ItemsSource = args.Result as List<string>;
                    listCheckedDate.IsThreeStateEnabled = false;
                    listCheckedDate.IsCheckAll = true;
                    listCheckedDate.IsIncludeItems = true;
                    listCheckedDate.ShowLoadingIndicator = false;
                };
            _dateDimensionBgWorker.RunWorkerAsync(new List<object> { this, DataDesignViewModel, filterWindow.ViewModel });
        }

        /// <summary>
        /// Same flow as BindDateDimensionValues for plain dimension columns. SelectedSchema is
        /// passed without cloning because this path only runs for columns that are not DateTime,
        /// and MultiSelectionComboBoxDataBind changes only DateTime schemas.
        /// </summary>
        private void BindDimensionValues()
        {
            if (_stringDimensionBgWorker != null)
            {
                if (_stringDimensionBgWorker.IsBusy)
                {
                    _stringDimensionBgWorker.CancelAsync();
                    _stringDimensionBgWorker.Abort();
                    _stringDimensionBgWorker.Dispose();
                }
                _stringDimensionBgWorker = null;
            }

            listCheckedDimesions1.ShowLoadingIndicator = true;
            if (Tag is DataDesignViewModel)
            {
                DataDesignViewModel = Tag as DataDesignViewModel;
            }

            FilterWindow filterWindow = this.FindParent<FilterWindow>();
            _stringDimensionBgWorker = new CancelSupportedBackgroundWorker { WorkerSupportsCancellation = true };
            _stringDimensionBgWorker.DoWork += (obj, args) =>
                {
                    List<object> arg = args.Argument as List<object>;
                    InitialFilterUC initialFilterUc = arg[0] as InitialFilterUC;

                    DataDesignViewModel dataDesignViewModel = arg[1] as DataDesignViewModel;
                    FilterWindowViewModel windowViewModel = arg[2] as FilterWindowViewModel;

                    args.Result = initialFilterUc.MultiSelectionComboBoxDataBind(initialFilterUc.SelectedSchema, dataDesignViewModel, windowViewModel);
                };

            _stringDimensionBgWorker.RunWorkerCompleted += (obj, args) =>
                {
                    if (args.Cancelled)
                    {
                        return;
                    }
                    if (args.Error != null)
                    {
                        listCheckedDimesions1.ShowLoadingIndicator = false;
                        return;
                    }
                    listCheckedDimesions1.ItemsSource = args.Result as List<string>;
                    listCheckedDimesions1.IsThreeStateEnabled = false;
                    listCheckedDimesions1.IsCheckAll = true;
                    listCheckedDimesions1.IsIncludeItems = true;
                    listCheckedDimesions1.ShowLoadingIndicator = false;
                };

            _stringDimensionBgWorker.RunWorkerAsync(new List<object>() { this, DataDesignViewModel, filterWindow.ViewModel });
        }

        private void booleanFieldFilter_Click(object sender, RoutedEventArgs e)
        {
            SetEnableOrDisableApplyButton();
        }

        /// <summary>
        /// Handles a column choice. It clones the schema, collapses all panels and shows the one
        /// that matches the column, and for a new filter also sets defaults and starts loading
        /// values. Every path ends by re-evaluating the Apply button.
        /// </summary>
        private void cmbColumns_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var comboBox = (ComboBox)sender;
            // Before the template parts exist or when the selection is cleared, only the Apply
            // state is refreshed.
            if (gridMeasure == null || gridDimension == null || comboBox.SelectedItem == null)
            {
                SetEnableOrDisableApplyButton();
                e.Handled = true;
                return;
            }

            SelectedSchema = ((SchemaInfo)comboBox.SelectedItem).Clone() as SchemaInfo;
            CollapseUi();
            FilterWindow window = this.FindParent<FilterWindow>();
            var dataSource = DataContext is FilterDataSource ? DataContext as FilterDataSource : null;
            // True only for an open parent window with an unsaved data source; only then are
            // defaults such as Sum and the 1–2000 paging range applied and values loaded.
            var visibleWindow = window != null && window.ViewModel.IsOpened && dataSource != null && !dataSource.IsSavedFilter;
            // Stored before any load starts, because MultiSelectionComboBoxDataBind reads the
            // paging range from this data source.
            window.ViewModel.SelectedFilterDataSource = dataSource;
            if (SelectedSchema != null)
            {
                switch (SelectedSchema.ColumnType)
                {
                    case FieldType.Measure:
                        {
                            gridMeasure.Visibility = Visibility.Visible;
                            cmbMeasureOperations.SelectedIndex = 0;
                            var measureFilterInfo = (DataContext as FilterDataSource).MeasureFilter;
                            if (visibleWindow)
                            {
                                SelectedSchema.SummaryType = SummaryType.Sum;
                            }

                            // For a new filter, IsNullPresent is cleared when the measure items
                            // hold no null marker.
                            if (measureFilterInfo.ItemsMeasure.Any(i => i.Equals(_nullString)))
                            {
                                gridVisible.Visibility = Visibility.Visible;
                            }
                            else
                            {
                                gridVisible.Visibility = Visibility.Visible;
                                if (visibleWindow)
                                {
                                    measureFilterInfo.IsNullPresent = false;
                                }
                            }
                        }

                        break;
                    case FieldType.DateDimension:
                    case FieldType.Dimension:
                        switch (SelectedSchema.DataType)
                        {
                            // ActualDataType picks the format and the operation list: "time"
                            // (exact case) gives Time and TimeFormatSource; "date" in any case
                            // gives DateTime and DateFormats; any other value, such as
                            // "datetime2", gives DateTime and DateTimeFormatSource. The show-time
                            // box is hidden only for date columns.
                            case "DateTime":
                                gridDate.Visibility = Visibility.Visible;
                                SelectedSchema.DateTimeFormat = SelectedSchema.ActualDataType == "time" ? DateTimeFormat.Time : DateTimeFormat.DateTime;
                                cmbDateOperations.ItemsSource = SelectedSchema.ActualDataType == "time" ? TimeFormatSource : SelectedSchema.ActualDataType.ToUpperInvariant() == "date".ToUpperInvariant() ? DateFormats : DateTimeFormatSource;
                                exactDateFilter.IsVisibleShowtimeCheckBox = !SelectedSchema.ActualDataType.ToUpperInvariant().Equals("date".ToUpperInvariant());
                                // Changing the selection can raise
                                // cmbDateOperations_SelectionChanged, which sets DateTimeFormat
                                // from the first entry and may start a load. The load started
                                // below replaces any that is still running.
                                cmbDateOperations.SelectedIndex = 0;
                                if (visibleWindow)
                                {
                                    window.ViewModel.SelectedFilterDataSource.DateFilter.StartIndex = 1;
                                    window.ViewModel.SelectedFilterDataSource.DateFilter.EndIndex = 2000;
                                    BindDateDimensionValues();
                                }

                                break;
                            case "Boolean":
                                gridBoolean.Visibility = Visibility.Visible;
                                break;
                            default:
                                if (visibleWindow)
                                {
                                    window.ViewModel.SelectedFilterDataSource.DimensionFilter.StartIndex = 1;
                                    window.ViewModel.SelectedFilterDataSource.DimensionFilter.EndIndex = 2000;
                                    BindDimensionValues();
                                }

                                gridDimension.Visibility = Visibility.Visible;
                                break;
                        }

                        // Runs for the date, boolean and plain dimension cases alike, resetting
                        // the dimension operation and the placeholder text of the value list.
                        cmbDimensionOperations.SelectedIndex = 0;
                        listCheckedDimesions1.Text = ResourceWrapper.DashboardComboBoxSingleSelectionText;
                        break;
                }
            }

            SetEnableOrDisableApplyButton();
            e.Handled = true;
        }

        /// <summary>
        /// Stops the mouse wheel from changing the operation while the drop-down is closed.
        /// </summary>
        private void cmbDateOperations_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            var comboBox = sender as ComboBox;
            if (comboBox != null && !comboBox.IsDropDownOpen)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Maps the chosen localized operation to a DateTimeFormat on SelectedSchema, then stores
        /// the schema on the data source. Both the Relative Dates entry and Exact Date lead to the
        /// Exact format, and their text tells them apart.
        /// </summary>
        private void cmbDateOperations_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SelectedSchema != null && cmbDateOperations.SelectedItem != null)
            {
                if (SelectedSchema.DataType == "DateTime" || SelectedSchema.DataType == "date")
                {
                    SelectedSchema.DateTimeFormat = Filters.GetDateFormatFromLocalizedString(cmbDateOperations.SelectedItem.ToString());
                    // Any non-exact format reloads the value list for a new filter. It also moves
                    // the relative date settings into _tempFilter and clears them, so only the
                    // chosen format applies.
                    if (SelectedSchema.DateTimeFormat != DateTimeFormat.Exact)
                    {
                        FilterWindow window = this.FindParent<FilterWindow>();
                        if (window != null && window.ViewModel.IsOpened && DataContext is FilterDataSource && !(DataContext as FilterDataSource).IsSavedFilter)
                        {
                            BindDateDimensionValues();
                        }

                        if ((DataContext as FilterDataSource).DateFilter.RelativeDateData != null)
                        {
                            // Cloned so that later changes to the data source's settings leave the
                            // copy as it is; choosing Relative Dates again puts this copy back, or
                            // null if none was taken.
                            _tempFilter = (RelativeDateFilterViewModel)(DataContext as FilterDataSource).DateFilter.RelativeDateData.Clone();
                        }

                        (DataContext as FilterDataSource).DateFilter.RelativeDateData = null;
                    }
                    else if (cmbDateOperations.SelectedItem.ToString() == ResourceWrapper.InitialFilterUserControlDimensionConditionItemRelativeDates)
                    {
                        (DataContext as FilterDataSource).DateFilter.RelativeDateData = _tempFilter;
                    }
                    else if (cmbDateOperations.SelectedItem.ToString() != ResourceWrapper.InitialFilterUserControlDimensionConditionItemRelativeDates && SelectedSchema.DateTimeFormat == DateTimeFormat.Exact)
                    {
                        // Exact Date fills the date range filter from the column's minimum and
                        // maximum, then sets aside and clears the relative settings in the same
                        // way as the non-exact branch.
                        SetExacteDateInfo();
                        if ((DataContext as FilterDataSource).DateFilter.RelativeDateData != null)
                        {
                            _tempFilter = (RelativeDateFilterViewModel)(DataContext as FilterDataSource).DateFilter.RelativeDateData.Clone();
                        }
                        (DataContext as FilterDataSource).DateFilter.RelativeDateData = null;
                    }

                    (DataContext as FilterDataSource).SelectedSchema = SelectedSchema;
                }
            }

            SetEnableOrDisableApplyButton();
            e.Handled = true;
        }

        private void cmbDimensionOperations_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetEnableOrDisableApplyButton();
            e.Handled = true;
        }

        private void cmbMeasureOperations_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetEnableOrDisableApplyButton();
        }

        /// <summary>
        /// Recomputes the logical operator options and the Apply state, but only for an unsaved
        /// filter inside a FilterWindow.
        /// </summary>
        private void DesignViewToggle_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            FilterWindow window = this.FindParent<FilterWindow>();
            if (window != null && DataContext is FilterDataSource && !(DataContext as FilterDataSource).IsSavedFilter)
            {
                window.ViewModel.SetEnableOrDisableLogicalOperatorOption();
                window.ViewModel.SetEnableOrDisableApplyButton();
            }
        }

        private void DimensionTopButton_Click(object sender, RoutedEventArgs e)
        {
            SetEnableOrDisableApplyButton();
        }

        private void DimensionVal_TextChanged(object sender, TextChangedEventArgs e)
        {
            SetEnableOrDisableApplyButton();
        }

        /// <summary>
        /// Marks the data source as unsaved, so the handlers that check IsSavedFilter go on to
        /// update the parent window. The binding is created and the current value copied once, when
        /// DataContext is in place.
        /// </summary>
        private void InitialFilterUC_Loaded(object sender, RoutedEventArgs e)
        {
            if (DataContext is FilterDataSource)
            {
                (DataContext as FilterDataSource).IsSavedFilter = false;
            }

            this.SetBinding(HideOperandTypeProperty, new Binding("HideOperandType") { Source = DataContext, Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            HideOperandType = (DataContext as FilterDataSource).HideOperandType;
        }

        /// <summary>
        /// Recomputes whether the top-N option is shown and whether Apply is enabled, but only for
        /// an unsaved filter.
        /// </summary>
        private void LogicalOperator_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            FilterWindow window = this.FindParent<FilterWindow>();
            if (window != null && DataContext is FilterDataSource && !(DataContext as FilterDataSource).IsSavedFilter)
            {
                window.ViewModel.SetShowOrHideTopNOption();
                window.ViewModel.SetEnableOrDisableApplyButton();
            }

            e.Handled = true;
        }

        /// <summary>
        /// OldValue is null on the first assignment, so the initial value does not re-evaluate
        /// Apply; later changes do.
        /// </summary>
        private void measureValue_ValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue != null)
            {
                SetEnableOrDisableApplyButton();
            }
        }

        /// <summary>
        /// The single route to the parent window's Apply check. Nothing happens outside a
        /// FilterWindow or for a saved filter.
        /// </summary>
        private void SetEnableOrDisableApplyButton()
        {
            FilterWindow window = this.FindParent<FilterWindow>();
            if (window != null && DataContext is FilterDataSource && !(DataContext as FilterDataSource).IsSavedFilter)
            {
                window.ViewModel.SetEnableOrDisableApplyButton();
            }
        }

        /// <summary>
        /// Queries the column's minimum and maximum to set the range the exact date filter allows
        /// and its start and end dates. It runs synchronously on the caller's thread, and it
        /// creates a server data provider from the connection settings if the engine has none.
        /// </summary>
        private void SetExacteDateInfo()
        {
            DataDesignViewModel dataDesignViewModel = DataDesignViewModel;
            exactDateFilter.IsVisibleShowtimeCheckBox = !SelectedSchema.ActualDataType.ToUpperInvariant().Equals("date".ToUpperInvariant());
            exactDateFilter.FilterType = DateFilterType.RangeFilters;
            if (dataDesignViewModel.DataEngine.ServerModeDataProvider == null)
            {
                dataDesignViewModel.DataEngine.ServerModeDataProvider = new ServerDataProvider(dataDesignViewModel.ConnectionString, dataDesignViewModel.ConnectionType, dataDesignViewModel.OdbcDbmsServerType) { OdbcServerSupportedKeywords = dataDesignViewModel.OdbcServerSupportedKeywords };
            }

            var schemaInfoCollection = new List<SchemaInfo>();
            // Two clones turned into measures with Minimum and Maximum summaries. Their unique
            // names get "_" plus the summary type appended, so the two result columns have
            // different names.
            var newSchemaInfo1 = SelectedSchema.Clone() as SchemaInfo;
            var newSchemaInfo2 = SelectedSchema.Clone() as SchemaInfo;
            newSchemaInfo1.SummaryType = SummaryType.Minimum;
            newSchemaInfo2.SummaryType = SummaryType.Maximum;
            newSchemaInfo1.CustomColumnType = FieldType.Measure;
            newSchemaInfo2.CustomColumnType = FieldType.Measure;
            newSchemaInfo1.UniqueColumnName = newSchemaInfo1.UniqueColumnName + "_" + newSchemaInfo1.SummaryType;
            newSchemaInfo2.UniqueColumnName = newSchemaInfo2.UniqueColumnName + "_" + newSchemaInfo2.SummaryType;
            schemaInfoCollection.Add(newSchemaInfo1);
            schemaInfoCollection.Add(newSchemaInfo2);

            // The request copies the engine's query mode, query text, temporary table name,
            // connections, parameters, dashboard parameters, relations and schemas, so the server
            // query sees the same setup as the engine.
            var serverModeParams = new ServerDataProviderParameters
            {
                IsSelectQueryForServerModeFilterPopup = true,
                IsQueryMode = dataDesignViewModel.DataEngine.IsQueryMode,
                QueryText = dataDesignViewModel.DataEngine.QueryText,
                TemporaryTableName = dataDesignViewModel.DataEngine.TemporaryTableName,
                Connection = dataDesignViewModel.DataEngine.ConnectionOption,
                DatabaseConnection =
                    dataDesignViewModel.DataEngine.DatabaseConnection,
                ConnectionOption = dataDesignViewModel.DataEngine.ConnectionOption
            };
            serverModeParams.QueryParameters.Clear();
            foreach (QueryParameters param in dataDesignViewModel.DataEngine.Parameters)
            {
                serverModeParams.QueryParameters.Add(param);
            }
            serverModeParams.DashboardParameters.Clear();
            foreach (DashboardParameter dashboardParameter in dataDesignViewModel.DataEngine.DashboardParameters)
            {
                serverModeParams.DashboardParameters.Add(dashboardParameter);
            }
            // Locked because a value-loading worker may be clearing and refilling this list at the
            // same moment.
            lock (_engineSchemaLock)
            {
                serverModeParams.OriginalSchemaInfoCollection.AddRange(dataDesignViewModel.DataEngine.OriginalSchemaInfoCollection);
            }
            serverModeParams.TableRelations.AddRange(dataDesignViewModel.DataEngine.TableRelations);
            serverModeParams.SchemaInfoCollection.AddRange(schemaInfoCollection);
            DataTable table = dataDesignViewModel.DataEngine.ServerModeDataProvider.GetTable(serverModeParams);

            if (table != null)
            {
                // Column 0 holds the minimum and column 1 the maximum, matching the order the
                // schemas were added in. A null value falls back to today's date. Values are
                // written and parsed with the invariant culture, and First throws on a table with
                // no rows.
                exactDateFilter.MinFilterDateTime = table.AsEnumerable().Select(i =>
                    {
                        if (i[0] == null || i[0] == DBNull.Value)
                        {
                            return DateTime.Now.Date;
                        }
                        return DateTime.Parse(Convert.ToString(i[0], CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                    }).First();
                exactDateFilter.MaxFilterDateTime = table.AsEnumerable().Select(i =>
                    {
                        if (i[1] == null || i[1] == DBNull.Value)
                        {
                            return DateTime.Now.Date;
                        }
                        return DateTime.Parse(Convert.ToString(i[1], CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                    }).First();
                exactDateFilter.StartDate = exactDateFilter.MinFilterDateTime;
                exactDateFilter.EndDate = exactDateFilter.MaxFilterDateTime;
            }
        }

        /// <summary>
        /// As with the measure value, the first assignment, whose OldValue is null, is ignored.
        /// </summary>
        private void TopNCount_ValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue != null)
            {
                SetEnableOrDisableApplyButton();
            }
        }

        private void TopProperties_Changed(object sender, SelectionChangedEventArgs e)
        {
            SetEnableOrDisableApplyButton();
        }

        /// <summary>
        /// Picking another top measure unchecks the condition checkbox before the Apply state is
        /// checked again.
        /// </summary>
        private void TopMeasures_Changed(object sender, SelectionChangedEventArgs e)
        {
            EnableCondition.IsChecked = false;
            SetEnableOrDisableApplyButton();
        }

        /// <summary>
        /// Only an Apply click saves anything. A clone of the dialog's view model is stored rather
        /// than the view model itself, and the Apply button is re-evaluated for the new settings.
        /// </summary>
        private void window_Closing(object sender, CancelEventArgs e)
        {
            var relativeDateFilterWindow = (RelativeDateFilterWindow)sender;
            if (relativeDateFilterWindow.ViewModel.IsApplyClick)
            {
                ((FilterDataSource)(DataContext)).DateFilter.RelativeDateData = (RelativeDateFilterViewModel)relativeDateFilterWindow.ViewModel.Clone();
                SetEnableOrDisableApplyButton();
            }
        }

        private void CheckboxEnableCondition_Click(object sender, RoutedEventArgs e)
        {
            SetEnableOrDisableApplyButton();
        }

        /// <summary>
        /// The nearest element of the given type that holds this filter row.
        /// </summary>
        private T FindParent<T>() where T : DependencyObject
        {
            return ResizingAdorner.FindParent<T>(this);
        }
    }
}
