/*
 * A WPF control that builds an initial filter on one column of an SSAS-backed data source. When it
 * loads with a FilterDataSource as DataContext, it binds HideOperandType two-way to that source,
 * shows the column name and fills the date-operation combo. For text or date columns it then
 * starts a BackgroundWorker that asks the server for the column's values and fills the checked
 * list with formatted strings. The date-operation handler switches the source between exact and
 * relative date filtering, keeping relative settings in _tempFilter so they can be restored. Most
 * handlers end by asking the host SsasInitialFilterWindow to re-check its Apply button, which is
 * skipped while the source is flagged as a saved filter.
 */
namespace DashboardApplication.DataConnection.Views
{
    #region References

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Data.Common;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;

    using DashboardApplication.DataConnection.ViewModel;
    using DashboardApplication.DesignLayout;
    using DashboardApplication.Localization;
    using DashboardApplication.ViewModel;
    using DashboardApplication.Views;

    using Syncfusion.Dashboard.Base;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Base.Filter;
    using Syncfusion.Dashboard.Base.Serialization.DataSources;	
	using System.Diagnostics.CodeAnalysis;

    #endregion

    #region SsasInitialFilterUserControl
#pragma warning disable 1591
        

    /// <summary>
    /// Represents initial filter user control for Ssas data source.
    /// </summary>
    public partial class SsasInitialFilterUserControl : UserControl
    {
        #region Fields

        /// <summary>
        /// Hide operand type property
        /// </summary>
        public static readonly DependencyProperty HideOperandTypeProperty =
              DependencyProperty.Register("HideOperandType", typeof(bool), typeof(SsasInitialFilterUserControl), new PropertyMetadata(false));

        /// <summary>
        /// Data design view model property
        /// </summary>
        public static readonly DependencyProperty DataDesignViewModelProperty =
            DependencyProperty.Register(
                "DataDesignViewModel", typeof(DataDesignViewModel), typeof(SsasInitialFilterUserControl), new PropertyMetadata(null));

        /// <summary>
        /// Temporary filter
        /// </summary>
        private RelativeDateFilterViewModel _tempFilter;

        /// <summary>
        /// Constant string for empty
        /// </summary>
        private readonly string _emptyString = "(blank)" + '\x007F';

        /// <summary>
        /// Constant string for null
        /// </summary>
        private readonly string _nullString = "(null)" + '\x007F';

        #endregion

        #region SsasInitialFilterUserControl

        /// <summary>
        /// Initializes a new instance of the SsasInitialFilterUserControl class.
        /// </summary>
        public SsasInitialFilterUserControl()
        {
            // InitializeComponent creates the named parts, such as listCheckedDimesions1 and
            // cmbDateOperations, that the handlers use. Setup that depends on the DataContext
            // waits for InitialFilterUC_Loaded.
            this.InitializeComponent();
            this.Loaded += this.InitialFilterUC_Loaded;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the data design view model.
        /// </summary>
        public DataDesignViewModel DataDesignViewModel
        {
            // Backed by a dependency property. MultiSelectionComboBoxDataBind and
            // BindDimensionValues overwrite it whenever Tag holds a DataDesignViewModel.
            get { return (DataDesignViewModel)GetValue(DataDesignViewModelProperty); }
            set { SetValue(DataDesignViewModelProperty, value); }
        }

        /// <summary>
        /// Gets or sets the date operations
        /// </summary>
        internal List<string> DateOperations { get; set; }

        /// <summary>
        /// Gets or sets the dimension operations
        /// </summary>
        internal List<string> DimensionOperations { get; set; }

        /// <summary>
        /// Gets or sets the dimension operations diction
        /// </summary>
        internal Dictionary<string, object> DimensionOperationsDiction { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether hide operand type
        /// </summary>
        internal bool HideOperandType
        {
            // InitialFilterUC_Loaded binds this property TwoWay to the FilterDataSource, so a set
            // here is written back to the source once that binding exists.
            get { return (bool)GetValue(HideOperandTypeProperty); }
            set { SetValue(HideOperandTypeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the measure operations
        /// </summary>
        internal List<string> MeasureOperations { get; set; }

        /// <summary>
        /// Gets or sets the selected schema
        /// </summary>
        internal SchemaInfo SelectedSchema { get; set; }
		
        #endregion

        #region Methods

        /// <summary>
        /// make exact date type set on relative date customization click.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        public void RelativeDateCustomizationClick(object sender, RoutedEventArgs e)
        {
            // Opens a modal dialog for relative-date settings. The dialog's own ViewModel is
            // filled field by field from the stored data, so dialog edits reach the
            // FilterDataSource only through window_Closing.
            RelativeDateFilterWindow window = new RelativeDateFilterWindow();
            // With no stored relative data the dialog opens with its own defaults.
            if ((this.DataContext as FilterDataSource).DateFilter.RelativeDateData != null)
            {
                var tempCloneObject = (this.DataContext as FilterDataSource).DateFilter.RelativeDateData;
                window.ViewModel.UseAnchorDate = tempCloneObject.UseAnchorDate;
                window.ViewModel.SelectedDateType = tempCloneObject.SelectedDateType;
                window.ViewModel.Instance = tempCloneObject.Instance;
                window.ViewModel.AnchorDate = tempCloneObject.AnchorDate;
                window.ViewModel.LastCount = tempCloneObject.LastCount;
                // Refresh is called once, after all five values have been copied.
                window.ViewModel.Refresh();
            }
            // Unsubscribing first keeps window_Closing attached to this dialog at most once.
            window.Closing -= this.window_Closing;
            window.Closing += this.window_Closing;
            // ShowDialog blocks until the dialog closes, so window_Closing has already run by the
            // time this method returns.
            window.ShowDialog();
        }

        /// <summary>
        /// Collapse all the controls in the initial filter window.
        /// </summary>
        internal void CollapseUi()
        {
            // Only the dimension grid is hidden; other parts keep their visibility.
            gridDimension.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Datatable extension
        /// </summary>
        /// <param name="selectedSchema">selected schema</param>
        /// <returns>this.data table extension which created in this function</returns>
        internal List<string> MultiSelectionComboBoxDataBind(SchemaInfo selectedSchema)
        {
            // A DataDesignViewModel in Tag takes precedence and replaces the dependency property
            // value before the work is delegated.
            if (this.Tag is DataDesignViewModel)
            {
                this.DataDesignViewModel = this.Tag as DataDesignViewModel;
            }

            return this.MultiSelectionComboBoxDataBind(selectedSchema, this.DataDesignViewModel);
        }

        /// <summary>
        /// Datatable extension
        /// </summary>
        /// <param name="selectedSchema">selected schema</param>
        /// <param name="dataDesignViewModel">data design view model</param>
        /// <returns>this.data table extension which created in this function</returns>
        internal List<string> MultiSelectionComboBoxDataBind(SchemaInfo selectedSchema, DataDesignViewModel dataDesignViewModel)
        {
            // BindDimensionValues calls this overload on a worker thread. It reads only its
            // arguments and the two marker fields, not dependency properties. With a null view
            // model it returns an empty list.
            if (dataDesignViewModel != null)
            {
                // A DateTime column whose format is None is switched to Day for the query. The
                // check below sets it back to None afterwards. A DateTime column that arrives
                // already set to Day also leaves with None.
                if (selectedSchema.DataType == "DateTime" || selectedSchema.DataType == "DateTime")
                {
                    if (selectedSchema.DateTimeFormat.Equals(Syncfusion.Dashboard.Base.Data.DateTimeFormat.None))
                    {
                        selectedSchema.DateTimeFormat = Syncfusion.Dashboard.Base.Data.DateTimeFormat.Day;
                    }
                }

                DataTable tableResult = null;
                // Only the selected column is queried, and every projection below reads the first
                // item of each row.
                List<SchemaInfo> selectedSchemaInfo = new List<SchemaInfo> { selectedSchema };

                // The cube name comes from the relational connection's cube engine when there is
                // one. Otherwise it is the first schema entry's ColumnName, or an empty string if
                // there are no entries.
                string cubeName = dataDesignViewModel.RelationalConnectionProperties != null
                                      ? dataDesignViewModel.RelationalConnectionProperties.DataEngine.CubeEngine.CubeName
                                      : dataDesignViewModel.SchemaInfoCollectionDetails.Count != 0
                                            ? dataDesignViewModel.SchemaInfoCollectionDetails[0].ColumnName
                                            : string.Empty;

                // A new provider replaces the engine's provider on every call. SetExacteDateInfo
                // therefore usually finds one already in place and reuses it.
                dataDesignViewModel.DataEngine.ServerModeDataProvider = new ServerDataProvider(
                    dataDesignViewModel.ConnectionString,
                    dataDesignViewModel.ConnectionType,
                    dataDesignViewModel.OdbcDbmsServerType,
                    dataDesignViewModel.DataEngine.User,
                    cubeName);

                ServerDataProviderParameters parameters = new ServerDataProviderParameters
                {
                    ConnectionString = dataDesignViewModel.DataEngine.ConnectionString,
                    ConnectionOption = dataDesignViewModel.DataEngine.ConnectionOption,
                    DatabaseConnection = dataDesignViewModel.DataEngine.DatabaseConnection,
                    TemporaryTableName = dataDesignViewModel.DataEngine.TemporaryTableName,
                    QueryText = dataDesignViewModel.DataEngine.QueryText,
                    IsQueryMode = dataDesignViewModel.DataEngine.IsQueryMode
                };

                // Cleared first so the request carries exactly the engine's query parameters.
                parameters.QueryParameters.Clear();
                foreach (QueryParameters queryParameters in dataDesignViewModel.DataEngine.Parameters)
                {
                    parameters.QueryParameters.Add(queryParameters);
                }

                // The viewer filter list is emptied, so no viewer filters are sent with this value
                // query.
                parameters.ViewerFilterList.Clear();
                parameters.OriginalSchemaInfoCollection.AddRange(dataDesignViewModel.DataEngine.OriginalSchemaInfoCollection);
                parameters.TableRelations.AddRange(dataDesignViewModel.DataEngine.TableRelations);
                parameters.SchemaInfoCollection.AddRange(selectedSchemaInfo);

                // The whole request runs synchronously. In BindDimensionValues any exception here
                // reaches RunWorkerCompleted as args.Error.
                tableResult = dataDesignViewModel.DataEngine.ServerModeDataProvider.GetTable(parameters);

                // Restores the None format set aside above, so a DateTime column that was None
                // before the call is None again and falls to the default branch.
                if (selectedSchema.DateTimeFormat.Equals(Syncfusion.Dashboard.Base.Data.DateTimeFormat.Day))
                {
                    if (selectedSchema.DataType == "DateTime" || selectedSchema.DataType == "DateTime")
                    {
                        selectedSchema.DateTimeFormat = Syncfusion.Dashboard.Base.Data.DateTimeFormat.None;
                    }
                }

                // Each row becomes one display string in row order. DBNull becomes the null
                // marker, and in most branches so does the text "0".
                switch (selectedSchema.DateTimeFormat)
                {
                    case Syncfusion.Dashboard.Base.Data.DateTimeFormat.MonthAndYear:
                        // A plain month number is passed to GetMonthName; for example, a value of
                        // 3 becomes GetMonthName(3).
                        return tableResult.Rows.Cast<DataRow>().Select(
                            i =>
                            {
                                if (!(i.ItemArray[0] is DBNull) && !i.ItemArray[0].ToString().Equals("0"))
                                {
                                    return string.IsNullOrEmpty(i.ItemArray[0].ToString())
                                               ? _nullString
                                               : DateTimeUtility.GetMonthName(
                                                   Convert.ToInt32(
                                                       i.ItemArray[0], System.Globalization.CultureInfo.InvariantCulture));
                                }

                                return _nullString;
                            }).ToList();

                    case Syncfusion.Dashboard.Base.Data.DateTimeFormat.YearMonthDay:
                        // The integer value is passed to DateTimeUtility.GetDayName.
                        return tableResult.Rows.Cast<DataRow>().Select(
                            i =>
                            {
                                if (!(i.ItemArray[0] is DBNull) && !i.ItemArray[0].ToString().Equals("0"))
                                {
                                    return string.IsNullOrEmpty(i.ItemArray[0].ToString())
                                               ? _nullString
                                               : DateTimeUtility.GetDayName(
                                                   Convert.ToInt32(
                                                       i.ItemArray[0], System.Globalization.CultureInfo.InvariantCulture));
                                }

                                return _nullString;
                            }).ToList();

                    case Syncfusion.Dashboard.Base.Data.DateTimeFormat.Month:
                        // The value is expected as yyyyMM text. For example, "202403" takes "03"
                        // to get month 3 and appends " 2024". Text shorter than six characters
                        // throws in Substring.
                        return tableResult.Rows.Cast<DataRow>().Select(
                            i =>
                            {
                                if (!(i.ItemArray[0] is DBNull) && !i.ItemArray[0].ToString().Equals("0"))
                                {
                                    return string.IsNullOrEmpty(i.ItemArray[0].ToString())
                                               ? _nullString
                                               : DateTimeUtility.GetMonthName(
                                                   Convert.ToInt32(
                                                       i.ItemArray[0].ToString().Substring(4, 2), System.Globalization.CultureInfo.InvariantCulture))
                                                 + " "
                                                 + i.ItemArray[0].ToString().Substring(0, 4);
                                }

                                return _nullString;
                            }).ToList();

                    case Syncfusion.Dashboard.Base.Data.DateTimeFormat.Quarter:
                        // The value is expected as a year followed by one quarter digit. For
                        // example, "20242" passes 2 to ServerModeQuarterName and appends " 2024".
                        return tableResult.Rows.Cast<DataRow>().Select(
                            i =>
                            {
                                if (!(i.ItemArray[0] is DBNull) && !i.ItemArray[0].ToString().Equals("0"))
                                {
                                    return string.IsNullOrEmpty(i.ItemArray[0].ToString())
                                               ? _nullString
                                               : DateTimeUtility.ServerModeQuarterName(
                                                   Convert.ToInt32(
                                                       i.ItemArray[0].ToString().Substring(4, 1), System.Globalization.CultureInfo.InvariantCulture))
                                                 + " "
                                                 + i.ItemArray[0].ToString().Substring(0, 4);
                                }

                                return _nullString;
                            }).ToList();

                    case Syncfusion.Dashboard.Base.Data.DateTimeFormat.Date:
                        // Turns yyyy/MM/dd into day-first text; for example, "2024/03/15" becomes
                        // "15/03/2024". "0" is not filtered here, and any text in another shape
                        // makes ParseExact throw.
                        return tableResult.Rows.Cast<DataRow>().Select(
                            i =>
                            {
                                if (!(i.ItemArray[0] is DBNull))
                                {
                                    return string.IsNullOrEmpty(i.ItemArray[0].ToString())
                                               ? _nullString
                                               : DateTime.ParseExact(
                                                   i.ItemArray[0].ToString(), "yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture).
                                               ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                }

                                return _nullString;
                            }).ToList();

                    case Syncfusion.Dashboard.Base.Data.DateTimeFormat.DateUSFormat:
                        // Same input shape as Date but output month first; for example,
                        // "2024/03/15" becomes "03/15/2024".
                        return tableResult.Rows.Cast<DataRow>().Select(
                            i =>
                            {
                                if (!(i.ItemArray[0] is DBNull))
                                {
                                    return string.IsNullOrEmpty(i.ItemArray[0].ToString())
                                               ? _nullString
                                               : DateTime.ParseExact(
                                                   i.ItemArray[0].ToString(), "yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture).
                                               ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                }

                                return _nullString;
                            }).ToList();

                    case Syncfusion.Dashboard.Base.Data.DateTimeFormat.Hours:
                        // Turns yyyyMMddHH into day-first text with the hour; for example,
                        // "2024031514" becomes "15/03/2024 14".
                        return tableResult.Rows.Cast<DataRow>().Select(
                            i =>
                            {
                                if (!(i.ItemArray[0] is DBNull))
                                {
                                    return string.IsNullOrEmpty(i.ItemArray[0].ToString())
                                               ? _nullString
                                               : DateTime.ParseExact(
                                                   i.ItemArray[0].ToString(), "yyyyMMddHH", System.Globalization.CultureInfo.InvariantCulture).
                                               ToString("dd/MM/yyyy HH", System.Globalization.CultureInfo.InvariantCulture);
                                }

                                return _nullString;
                            }).ToList();

                    case Syncfusion.Dashboard.Base.Data.DateTimeFormat.Week:
                        // The value is read as year then two-digit week; for example, "202411"
                        // becomes "Week 11 2024".
                        return tableResult.Rows.Cast<DataRow>().Select(
                            i =>
                            {
                                if (!(i.ItemArray[0] is DBNull) && !i.ItemArray[0].ToString().Equals("0"))
                                {
                                    return string.IsNullOrEmpty(i.ItemArray[0].ToString())
                                               ? _nullString
                                               : "Week " + i.ItemArray[0].ToString().Substring(4, 2) + " "
                                               + i.ItemArray[0].ToString().Substring(0, 4);
                                }

                                return _nullString;
                            }).ToList();

                    default:
                        // Raw values are kept as text. An empty string becomes the blank marker
                        // and DBNull becomes the null marker; for example, "North" stays "North".
                        return tableResult.Rows.Cast<DataRow>().Select(
                            i =>
                            {
                                if (!(i.ItemArray[0] is DBNull))
                                {
                                    return string.IsNullOrEmpty(i.ItemArray[0].ToString())
                                               ? _emptyString
                                               : i.ItemArray[0].ToString();
                                }

                                return _nullString;
                            }).ToList();
                }
            }

            // Reached only when no view model was available.
            return new List<string>();
        }

        /// <summary>
        /// Binding the dimension values to dropped schema values.
        /// </summary>
        /// <param name="sender">an event arg</param>
        private void BindDimensionValues(object sender)
        {
            // The loading indicator is hidden again in RunWorkerCompleted on both the error and
            // success paths.
            this.listCheckedDimesions1.ShowLoadingIndicator = true;
            // Resolved here on the UI thread so the worker receives the view model as a plain
            // argument.
            if (this.Tag is DataDesignViewModel)
            {
                this.DataDesignViewModel = this.Tag as DataDesignViewModel;
            }

            BackgroundWorker worker = new BackgroundWorker();
            // DoWork runs on a thread-pool thread. It gets the control and the view model from the
            // argument list and reads only the CLR property SelectedSchema from the control.
            worker.DoWork += (obj, args) =>
            {
                List<object> arg = args.Argument as List<object>;
                SsasInitialFilterUserControl initialFilterUserControl = arg[0] as SsasInitialFilterUserControl;
                DataDesignViewModel dataDesignViewModel = arg[1] as DataDesignViewModel;
                args.Result = initialFilterUserControl.MultiSelectionComboBoxDataBind(initialFilterUserControl.SelectedSchema, dataDesignViewModel);
            };

            // RunWorkerCompleted runs on the thread that started the worker, here the UI thread,
            // so it can update the list control.
            worker.RunWorkerCompleted += (obj, args) =>
            {
                // On failure the list keeps its previous items, and only the indicator is turned
                // off.
                if (args.Error != null)
                {
                    this.listCheckedDimesions1.ShowLoadingIndicator = false;
                    return;
                }

                // Prior choices come from the source's DimensionFilter. Without a DimensionFilter
                // nothing is preselected and IsCheckAll is left unchanged.
                List<string> selectedValues = new List<string>();
                if ((sender as FilterDataSource).DimensionFilter != null)
                {
                    selectedValues.AddRange((sender as FilterDataSource).DimensionFilter.SelectedDimensionValues);
                    this.listCheckedDimesions1.IsCheckAll = (sender as FilterDataSource).DimensionFilter.IsCheckAllDimensions;
                }

                // The items are assigned before the selection.
                this.listCheckedDimesions1.ItemsSource = args.Result as List<string>;
                this.listCheckedDimesions1.SelectedItems = selectedValues;
                this.listCheckedDimesions1.IsThreeStateEnabled = false;
                this.listCheckedDimesions1.ShowLoadingIndicator = false;
            };
            // The control itself and the view model travel as list items in this order, matching
            // the indexes read in DoWork.
            worker.RunWorkerAsync(
                new List<object>
                {
                    this,
                    this.DataDesignViewModel
                });
        }

        /// <summary>
        /// Boolean field filter
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void booleanFieldFilter_Click(object sender, RoutedEventArgs e)
        {
            // Any change to the boolean filter only re-checks the Apply button.
            this.SetEnableOrDisableApplyButton();
        }

        /// <summary>
        /// show or hide optional conditions based on the dimension value
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">mouse wheel arg</param>
        private void cmbDateOperations_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            ////need to disable mousewheel action,that is crashing the window on selection changed
            ////while some cases in content presenter we are getting null reference exception 
            var comboBox = sender as ComboBox;
            // The wheel is swallowed only while the drop-down is closed, so an open list still
            // scrolls.
            if (comboBox != null)
            {
                if (!comboBox.IsDropDownOpen)
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// set the selected date operation
        /// </summary>
        /// <param name="sender">a sender</param>
        /// <param name="e">an arg</param>
        private void cmbDateOperations_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only DateTime or date columns get format and relative-date handling; for any
            // selection the Apply button is still re-checked below.
            if (this.SelectedSchema != null && this.cmbDateOperations.SelectedItem != null)
            {
                if (this.SelectedSchema.DataType == "DateTime" || this.SelectedSchema.DataType == "date")
                {
                    // The localized item text is mapped back to a DateTimeFormat stored on the
                    // column schema.
                    this.SelectedSchema.DateTimeFormat = DashboardApplication.ViewModel.Filters.GetDateFormatFromLocalizedString(this.cmbDateOperations.SelectedItem.ToString());
                    ////if not exact date
                    if (this.SelectedSchema.DateTimeFormat != DateTimeFormat.Exact)
                    {
                        ResizingAdorner.FindParent<FilterWindow>(this);
                        {
                            {
                                // The current relative settings are cloned into _tempFilter before
                                // being cleared, so a later relative choice can restore them.
                                if ((this.DataContext as FilterDataSource).DateFilter.RelativeDateData != null)
                                {
                                    this._tempFilter =
                                        (RelativeDateFilterViewModel)
                                        (this.DataContext as FilterDataSource).DateFilter.RelativeDateData.Clone();
                                }

                                (this.DataContext as FilterDataSource).DateFilter.RelativeDateData = null;
                            }
                        }
                    }
                    else if (this.cmbDateOperations.SelectedItem.ToString()
                             == ResourceWrapper.InitialFilterUserControlDimensionConditionItemRelativeDates)
                    {
                        // This branch runs when the format is Exact and the text is the
                        // relative-dates item. Existing data is replaced by its clone, which
                        // _tempFilter then shares. Otherwise the stashed _tempFilter, possibly
                        // null, is put back.
                        if ((this.DataContext as FilterDataSource).DateFilter.RelativeDateData != null)
                        {
                            this._tempFilter =
                                (RelativeDateFilterViewModel)
                                (this.DataContext as FilterDataSource).DateFilter.RelativeDateData.Clone();
                            (this.DataContext as FilterDataSource).DateFilter.RelativeDateData = this._tempFilter;
                        }
                        else
                        {
                            (this.DataContext as FilterDataSource).DateFilter.RelativeDateData = this._tempFilter;
                        }
                    }
                    else if (this.cmbDateOperations.SelectedItem.ToString()
                             != ResourceWrapper.InitialFilterUserControlDimensionConditionItemRelativeDates
                             && this.SelectedSchema.DateTimeFormat == DateTimeFormat.Exact
                             && !(this.DataContext as FilterDataSource).IsSavedFilter)
                    {
                        // The exact-date branch is skipped for a saved filter. In that case no min
                        // and max query is made and the relative data is left as it is.
                        this.SetExacteDateInfo();
                        if ((this.DataContext as FilterDataSource).DateFilter.RelativeDateData != null)
                        {
                            this._tempFilter =
                                (RelativeDateFilterViewModel)
                                (this.DataContext as FilterDataSource).DateFilter.RelativeDateData.Clone();
                        }

                        (this.DataContext as FilterDataSource).DateFilter.RelativeDateData = null;
                    }

                    (this.DataContext as FilterDataSource).SelectedSchema = this.SelectedSchema;
                }
            }

            // Marking the event handled stops SelectionChanged from bubbling to ancestor
            // selectors.
            this.SetEnableOrDisableApplyButton();
            e.Handled = true;
        }

        /// <summary>
        /// enable or disable apply button on measure operation changes.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arg</param>
        private void cmbMeasureOperations_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A measure operation change only re-checks the Apply button.
            this.SetEnableOrDisableApplyButton();
        }

        /// <summary>
        /// re arrange the filter user control in new stack based on the plane view
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">arg</param>
        private void DesignViewToggle_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // This handler talks to a host FilterWindow, not an SsasInitialFilterWindow. Outside
            // such a window, or for a saved filter, it does nothing.
            var window = ResizingAdorner.FindParent<FilterWindow>(this);
            if (window != null && this.DataContext is FilterDataSource && !(this.DataContext as FilterDataSource).IsSavedFilter)
            {
                window.ViewModel.SetEnableOrDisableLogicalOperatorOption();
                window.ViewModel.SetEnableOrDisableApplyButton();
            }
        }

        /// <summary>
        /// Dimension top button click event to apply or update read filter
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arg</param>
        private void DimensionTopButton_Click(object sender, RoutedEventArgs e)
        {
            // The top button only re-checks the Apply button.
            this.SetEnableOrDisableApplyButton();
        }

        /// <summary>
        /// show or hide optional conditions based for dimension
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">text changed arg</param>
        private void DimensionVal_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Each keystroke in the dimension value re-checks the Apply button.
            this.SetEnableOrDisableApplyButton();
        }

        /// <summary>
        /// user control loaded event to collapse all the controls
        /// </summary>
        /// <param name="sender">a sender</param>
        /// <param name="e">an arg</param>
        private void InitialFilterUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again when the control re-enters the visual tree. Each time, this
            // setup reruns, including the server query for values.
            if (this.DataContext is FilterDataSource)
            {
                // The two localized choices, exact date and relative dates, are what the
                // date-operation combo offers.
                var dateOptions = new List<string>()
				{
					ResourceWrapper.RelationalSplitButtonHeaderTextExactDate,
					ResourceWrapper.InitialFilterUserControlDimensionConditionItemRelativeDates                                  
				};

                // TwoWay with PropertyChanged keeps HideOperandType and the source in step on
                // every change.
                this.SetBinding(
                    HideOperandTypeProperty,
                    new Binding("HideOperandType")
                        {
                            Source = this.DataContext,
                            Mode = BindingMode.TwoWay,
                            UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
                        });

                FilterDataSource dataSource = this.DataContext as FilterDataSource;
                this.HideOperandType = dataSource.HideOperandType;
                // Shows the column's unique name in the dropped-schema box.
                this.droppedSchema.Text = dataSource != null ? dataSource.SelectedSchema.UniqueColumnName : string.Empty;
                // LoadInclusionFields runs while IsSavedFilter still has its incoming value. A
                // saved filter therefore starts no value query and leaves the Apply button
                // untouched during load.
                this.LoadInclusionFields(dataSource);
                this.cmbDateOperations.ItemsSource = dateOptions;
                // Cleared after loading so later user changes update the Apply button.
                dataSource.IsSavedFilter = false;
            }
        }

        /// <summary>
        /// To load the Inclusion fields
        /// </summary>
        /// <param name="sender">a sender</param>
        private void LoadInclusionFields(object sender)
        {
            // Reads SelectedSchemaItem, not SelectedSchema; with no item only the Apply button is
            // re-checked.
            SchemaInfo schema = (sender as FilterDataSource).SelectedSchemaItem;

            if (schema != null)
            {
                this.SelectedSchema = schema;
                // The value query runs only inside an SsasInitialFilterWindow and not for a saved
                // filter.
                bool isWorkerEnable = ResizingAdorner.FindParent<SsasInitialFilterWindow>(this) != null && this.DataContext is FilterDataSource && !(this.DataContext as FilterDataSource).IsSavedFilter;
                if (this.SelectedSchema != null)
                {
                    var columnType = this.SelectedSchema.ColumnType;
                    // The empty Text case falls through, so text and date columns share one
                    // branch; other column types load no values.
                    switch (columnType)
                    {
                        case FieldType.Text:

                        case FieldType.Date:

                            if (isWorkerEnable)
                            {
                                this.BindDimensionValues(sender);
                            }
                            
                            // Placeholder text is set only when the list shows nothing.
                            if (string.IsNullOrEmpty(this.listCheckedDimesions1.Text))
                            {
                                this.listCheckedDimesions1.Text = ResourceWrapper.DashboardComboBoxSingleSelectionText;
                            }

                            break;
                    }
                }
            }

            this.SetEnableOrDisableApplyButton();
        }

        /// <summary>
        /// Logical operator selection changed event to set top n options and apply button
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arg</param>
        private void LogicalOperator_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Uses the host FilterWindow's view model to update the top-N option visibility first,
            // then the Apply button.
            var window = ResizingAdorner.FindParent<FilterWindow>(this);

            if (window != null && this.DataContext is FilterDataSource && !(this.DataContext as FilterDataSource).IsSavedFilter)
            {
                window.ViewModel.SetShowOrHideTopNOption();
                window.ViewModel.SetEnableOrDisableApplyButton();
            }

            e.Handled = true;
        }

        /// <summary>
        /// Measure value changed
        /// </summary>
        /// <param name="e">event arg</param>
        private void measureValue_ValueChanged(DependencyPropertyChangedEventArgs e)
        {
            // A change whose old value is null, such as the first value set, does not re-check the
            // button.
            if (e.OldValue != null)
            {
                this.SetEnableOrDisableApplyButton();
            }
        }

        /// <summary>
        /// Method to enable/disable the apply button.
        /// </summary>
        private void SetEnableOrDisableApplyButton()
        {
            // This is a no-op when the control is not inside an SsasInitialFilterWindow, the
            // DataContext is not a FilterDataSource, or the filter is flagged as saved.
            SsasInitialFilterWindow window = ResizingAdorner.FindParent<SsasInitialFilterWindow>(this);
            if (window != null && this.DataContext is FilterDataSource && !(this.DataContext as FilterDataSource).IsSavedFilter)
            {
                window.SsasViewModel.SetEnableOrDisableApplyButton();
            }
        }

        /// <summary>
        /// assign start date and end date for exact date option
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        private void SetExacteDateInfo()
        {
            // Relies on DataDesignViewModel already being set, for example from Tag in
            // BindDimensionValues.
            DataDesignViewModel ddvm = this.DataDesignViewModel;

            // The show-time checkbox is hidden only when the actual data type is "date" in any
            // case. For example, "DATE" hides it and "datetime" shows it.
            this.exactDateFilter.IsVisibleShowtimeCheckBox =
                !this.SelectedSchema.ActualDataType.ToUpperInvariant().Equals("date".ToUpperInvariant());
            this.exactDateFilter.FilterType = DateFilterType.Between;

            // A provider is created only when none exists. MultiSelectionComboBoxDataBind usually
            // has already installed one.
            if (ddvm.DataEngine.ServerModeDataProvider == null)
            {
                ddvm.DataEngine.ServerModeDataProvider = new ServerDataProvider(ddvm.ConnectionString, ddvm.ConnectionType, ddvm.OdbcDbmsServerType)
                {
                    OdbcServerSupportedKeywords =
                        ddvm.OdbcServerSupportedKeywords
                };
            }

            List<SchemaInfo> exactDateSchemaInfo = new List<SchemaInfo>();

            // Two clones of the column carry MinDateTime and MaxDateTime summaries, so one query
            // returns the minimum in column 0 and the maximum in column 1.
            SchemaInfo minschemainfo = this.SelectedSchema.Clone() as SchemaInfo;
            SchemaInfo maxschemainfo = this.SelectedSchema.Clone() as SchemaInfo;
            minschemainfo.SummaryType = SummaryType.MinDateTime;
            maxschemainfo.SummaryType = SummaryType.MaxDateTime;
            minschemainfo.CustomColumnType = FieldType.Number;
            maxschemainfo.CustomColumnType = FieldType.Number;
            
            exactDateSchemaInfo.Add(minschemainfo);
            exactDateSchemaInfo.Add(maxschemainfo);

            // The request is flagged as a filter-popup select and copies the engine's query, temp
            // table and connection settings.
            ServerDataProviderParameters parameters = new ServerDataProviderParameters
            {
                IsSelectQueryForServerModeFilterPopup = true,
                IsQueryMode = ddvm.DataEngine.IsQueryMode,
                QueryText = ddvm.DataEngine.QueryText,
                TemporaryTableName = ddvm.DataEngine.TemporaryTableName,
                Connection = ddvm.DataEngine.ConnectionOption,
                DatabaseConnection = ddvm.DataEngine.DatabaseConnection,
                ConnectionOption = ddvm.DataEngine.ConnectionOption,
            };

            foreach (QueryParameters queryParameters in ddvm.DataEngine.Parameters)
            {
                parameters.QueryParameters.Add(queryParameters);
            }

            parameters.OriginalSchemaInfoCollection.AddRange(ddvm.DataEngine.OriginalSchemaInfoCollection);
            parameters.TableRelations.AddRange(ddvm.DataEngine.TableRelations);
            parameters.SchemaInfoCollection.AddRange(exactDateSchemaInfo);

            // The query runs synchronously on the calling thread, which here is the UI thread.
            DataTable tableResult = ddvm.DataEngine.ServerModeDataProvider.GetTable(parameters);

            // A null table leaves the exact-date filter unchanged.
            if (tableResult != null)
            {
                // Only the first row is used. An empty table makes First throw, and a null or
                // DBNull value falls back to today's date.
                this.exactDateFilter.MinFilterDateTime = tableResult.AsEnumerable().Select(
                    i =>
                    {
                        if (i[0] == null || i[0] == DBNull.Value)
                        {
                            return DateTime.Now.Date;
                        }

                        // The value is turned into invariant-culture text and parsed back with the
                        // invariant culture.
                        return DateTime.Parse(Convert.ToString(i[0], System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                    }).First();

                this.exactDateFilter.MaxFilterDateTime = tableResult.AsEnumerable().Select(
                    i =>
                    {
                        if (i[1] == null || i[1] == DBNull.Value)
                        {
                            return DateTime.Now.Date;
                        }

                        return DateTime.Parse(Convert.ToString(i[1], System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
                    }).First();

                // The selected range starts as the column's full min-to-max span.
                this.exactDateFilter.StartDate = this.exactDateFilter.MinFilterDateTime;
                this.exactDateFilter.EndDate = this.exactDateFilter.MaxFilterDateTime;
            }
        }

        /// <summary>
        /// Top n count value changed
        /// </summary>
        /// <param name="e">event arg</param>
        private void TopNCount_ValueChanged(DependencyPropertyChangedEventArgs e)
        {
            // Like the measure value, the first assignment from null is ignored.
            if (e.OldValue != null)
            {
                this.SetEnableOrDisableApplyButton();
            }
        }

        /// <summary>
        /// Top filter properties selection changed
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arg</param>
        private void TopProperties_Changed(object sender, SelectionChangedEventArgs e)
        {
            // Any top-filter property change re-checks the Apply button.
            this.SetEnableOrDisableApplyButton();
        }

        /// <summary>
        /// to gat the window object and select filter type as exact date
        /// </summary>
        /// <param name="sender">a sender</param>
        /// <param name="e">an arg</param>
        private void window_Closing(object sender, CancelEventArgs e)
        {
            // The closing is never cancelled here. Without an apply click the stored relative data
            // stays as it was.
            RelativeDateFilterWindow window = (RelativeDateFilterWindow)sender;
            if (window.ViewModel.IsApplyClick)
            {
                (this.DataContext as FilterDataSource).DateFilter.RelativeDateData =
                    (RelativeDateFilterViewModel)window.ViewModel.Clone();
                // The source receives a clone of the dialog's view model, so later dialog changes
                // do not reach it.
                this.SetEnableOrDisableApplyButton();
            }
        }
        #endregion
    }
    #pragma warning restore 1591
    #endregion
}
