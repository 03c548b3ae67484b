/*
 * Backs the property panel of the selected comparison chart: each of its five commands opens a
 * modal dialog (trend lines, axis label format, custom legend, measure sorting, axis range) seeded
 * from the chart's current settings. Before showing a dialog, the command drops the previous token
 * for that dialog's Prism event and subscribes a lambda that captures the new dialog's view model.
 * Each handler unsubscribes itself first, and only when the event args report IsCreated does it
 * copy the dialog's values onto EjComparisonChart and then either refresh the chart or notify the
 * designer. EjComparisonChart must be set before any command runs, and the fields _isPrimaryAxis,
 * isEdited and SelectedTrendLineItem carry the target axis or trend line from the opening call to
 * its handler.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using DashboardApplication.DesignLayout;
using DashboardApplication.Helpers;
using DashboardApplication.Localization;
using DashboardApplication.Modules.Controls;
using DashboardApplication.Modules.Controls.Themes;
using DashboardApplication.Views.ChartCustomization;
using DashboardApplication.Views.GridCustomization;
using Prism.Events;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Serialization;
using DashboardApplication.ViewModel.ChartCustomization;
using DashboardApplication.ViewModel.GridCustomization;
namespace DashboardApplication.ViewModel.Customization
{
    public class ComparisonChartPropertiesViewModel : ViewModelBase
    {
        #region Variables
        /// <summary>
        /// To Unsubscribe the CustomLegendToken
        /// </summary>
        SubscriptionToken customLegendToken { get; set; }
        /// <summary>
        /// Token of the live axis-range subscription, replaced each time CustomAxisRange opens a
        /// dialog and cleared by its handler.
        /// </summary>
        SubscriptionToken CustomAxisToken { get; set; }
        DashboardControlsContainer _controlsContainer;
        DashboardEjComparisonChart _ejChart;
        /// <summary>
        /// Token of the live trend-line subscription; AddTrendLines replaces it and the delete path
        /// and the trend-line handler unsubscribe it.
        /// </summary>
        SubscriptionToken TrendLineExecutionSubscription { get; set; }
        /// <summary>
        /// One token serves both axes, so opening the format dialog for either axis cancels any
        /// pending handler for the other.
        /// </summary>
        SubscriptionToken MeasureFormatExecutionSubscription { get; set; }
        /// <summary>
        /// Set by AxisFormatSettings and read later by ViewModel_MeasureFormatChanged, because the
        /// format event arguments do not say which axis the dialog was opened for.
        /// </summary>
        bool _isPrimaryAxis;
        /// <summary>
        /// Token of the live sorting subscription, replaced by MeasureSorting and cleared by the
        /// sorting handler.
        /// </summary>
        SubscriptionToken GridSortingSubscription { get; set; }
        /// <summary>
        /// Trend line that the delete and edit paths of AddTrendLines act on, and that the
        /// trend-line handler removes when replacing an edited line.
        /// </summary>
        TrendLine _selectedTrendLine;
        /// <summary>
        /// Instance of MainWindowViewModel which gives associated collections and data
        /// </summary>
        MainWindowViewModel mainWindowViewModel = (Application.Current.MainWindow as MainWindow).ViewModel;
        /// <summary>
        /// Instance of PRISM event aggregator
        /// </summary>
        private IEventAggregator _eventAggregator;

        /// <summary>
        /// Backing field of HierarchyVisibility; nothing in this class reads it except the property
        /// getter.
        /// </summary>
        private Visibility _hierarchyVisibility;
        #endregion
        #region PublicMethods
        /// <summary>
        /// Initializes a new instance of the <see cref="ComparisonChartPropertiesViewModel"/> class.
        /// </summary>
        /// <param name="eventAggregator">The event aggregator.</param>
        public ComparisonChartPropertiesViewModel(IEventAggregator eventAggregator)
        {
            // All five commands depend on this aggregator, since every dialog result arrives
            // through one of its events.
            this._eventAggregator = eventAggregator;
            // The command parameter reaches each method as an object and is compared through
            // ToString, so callers must pass a non-null value carrying the expected text.
            SortingCommand = new RelayCommand(MeasureSorting);
            AddTrendLineCommand = new RelayCommand(AddTrendLines);
            CustomLegendCommand = new RelayCommand(CustomLegendSetting);
            AxisFormattingCommand = new RelayCommand(AxisFormatSettings);
            CustomAxisRangeCommand = new RelayCommand(CustomAxisRange);
        }
        #endregion
        #region Properties
        ///<summary>
        /// Gets or sets Visibility value for hiearchy.
        /// </summary>
        public Visibility HierarchyVisibility
        {
            get
            {
                return _hierarchyVisibility;
            }
            set
            {
                _hierarchyVisibility = value;
                OnPropertyChanged("HierarchyVisibility");
            }
        }
        /// <summary>
        /// command for Addtrendline
        /// </summary>
        public RelayCommand AddTrendLineCommand { get; set; }
        /// <summary>
        /// command for Axis Formatting
        /// </summary>
        public RelayCommand AxisFormattingCommand { get; set; }
        /// <summary>
        /// command for custome Axis range
        /// </summary>
        public RelayCommand CustomAxisRangeCommand { get; set; }
        ///<summary>
        /// Gets or sets the control container.Value encapsulating all the properties of the control inside it.
        /// </summary>
        public DashboardControlsContainer ControlsContainer
        {
            get
            {
                return _controlsContainer;
            }
            set
            {
                _controlsContainer = value;
                OnPropertyChanged("ControlsContainer");
            }
        }
        ///<summary>
        ///Command for CustomLegend
        ///</summary>
        public RelayCommand CustomLegendCommand { get; set; }
        ///<summary>
        /// Gets or sets the DashboardEjComparisonChart that is currently selected.
        /// </summary>
        public DashboardEjComparisonChart EjComparisonChart
        {
            get
            {
                return _ejChart;
            }
            set
            {
                _ejChart = value;
                OnPropertyChanged("EjComparisonChart");
            }
        }

        /// <summary>
        /// Unlike the other properties, the setter raises no change notification, so a binding is
        /// not told when code assigns it.
        /// </summary>
        public TrendLine SelectedTrendLineItem
        {
            get { return _selectedTrendLine; }
            set
            {
                _selectedTrendLine = value;
            }
        }
        /// <summary>
        /// command for Sorting
        /// </summary>
        public RelayCommand SortingCommand { get; set; }
        #endregion
        #region PrivateMethods
        /// <summary>
        /// Method to add trendlines for ejchart
        /// </summary>
        /// <param name="parameter"></param>
        bool isEdited;
        /// <summary>
        /// The parameter text picks the mode: "DeleteTrendLine" removes the selected line at once,
        /// "EditTrendLine" opens the dialog preloaded from SelectedTrendLineItem, and any other
        /// text opens it to add a new line.
        /// </summary>
        private void AddTrendLines(object parameter)
        {
            TrendLines _addTrendline = new TrendLines(mainWindowViewModel);

            if (_addTrendline != null)
            {
                // Reset on every call so that the trend-line handler adds rather than replaces
                // unless this call goes on to take the edit branch.
                this.isEdited = false;
                if (parameter.ToString() == "DeleteTrendLine")
                {
                    // Deletion opens no dialog; it removes the selected line, drops any pending
                    // trend-line handler and redraws the chart.
                    EjComparisonChart.TrendLines.Remove(SelectedTrendLineItem);
                    _eventAggregator.GetEvent<ChartCustomization.TrendLineConditionExecution>().Unsubscribe(TrendLineExecutionSubscription);
                    EjComparisonChart.Refresh();
                }
                else
                {
                    // A fresh series list is built for each dialog, so columns added or removed
                    // since the last opening are reflected.
                    _addTrendline.ViewModel.SeriesName = new ObservableCollection<ColumnNames>();
                    // The palette follows the chart theme and is copied into a list so it can be
                    // indexed by column position.
                    List<string> _comparisonColor =
                        (EjComparisonChart.Theme == ControlTheme.Light ? LightTheme.Palette : DarkTheme.Palette).ToList();
                    // The series list is filled only when a data engine and an active report
                    // exist; otherwise the dialog opens with an empty list and none of the add
                    // defaults below are set.
                    if (EjComparisonChart.DataEngine != null && EjComparisonChart.CurrentDashboardReport.ActiveReport != null)
                    {
                        foreach (SchemaInfo item in EjComparisonChart.CurrentDashboardReport.ActiveReport.ColumnElements)
                        {
                            // DisplayName is a summary prefix (from "AGG" for aggregations, else
                            // the summary type) followed by the caption, with no prefix for
                            // DB2AndBigInsightsHive connections. With the default palette, the
                            // colour index is the column position modulo the palette size, so
                            // column index 6 with a 5-colour palette takes entry 1. Insert(1,
                            // "FF") then places "FF" right after the first character, turning
                            // "#RRGGBB" into "#FFRRGGBB". Otherwise the colour is taken from the
                            // first custom palette entry whose DisplayName contains the caption.
                            _addTrendline.ViewModel.SeriesName.Add(new ChartCustomization.ColumnNames
                            {
                                UniqueColumnName = item.UniqueColumnName,
                                DisplayName = (EjComparisonChart.DataEngine.ConnectionType == ConnectionProviderType.DB2AndBigInsightsHive ?
                                "" : DashboardEjCommonChart.GetSummaryString(item.IsAggregation
                                    ? "AGG"
                                    : item.SummaryType.ToString())) + item.Caption,
                                Color = EjComparisonChart.UseDefaultPalette ? _comparisonColor[
                                EjComparisonChart.CurrentDashboardReport.ActiveReport.ColumnElements.IndexOf(item) % _comparisonColor.Count].Insert(1, "FF")
                                : EjComparisonChart.SeriesColorPalette.FirstOrDefault(i => i.DisplayName.Contains(item.Caption)).CustomColor,
                                IsNegativeOrZero = EjComparisonChart.GetIsNegativeOrZeroValueResult(EjComparisonChart.CurrentDashboardReport.ActiveReport.ActiveControlTable ?? EjComparisonChart.ItemsSource,
                                            item.UniqueColumnName)
                            });
                        }
                        #region TrendLine Edit and Add From ViewModel property
                        // Add defaults point at the first series. The name is the current
                        // SelectedLineType followed by the series name in parentheses, so type X
                        // on series "Sales" gives "X(Sales)".
                        if (_addTrendline.ViewModel.SeriesName != null && _addTrendline.ViewModel.SeriesName.Count > 0)
                        {
                            _addTrendline.ViewModel.IsEdit = false;
                            _addTrendline.ViewModel.SelectedColumnName = _addTrendline.ViewModel.SeriesName.First();
                            _addTrendline.ViewModel.CustomName =
                             _addTrendline.ViewModel.SelectedLineType + "(" + _addTrendline.ViewModel.SeriesName.First().DisplayName + ")";
                            // With a custom palette, this lookup needs an exact DisplayName match,
                            // whereas the series colours above match on Contains.
                            _addTrendline.ViewModel.SelectedLineColor = EjComparisonChart.UseDefaultPalette ? _addTrendline.ViewModel.SelectedColumnName.Color :
                                EjComparisonChart.SeriesColorPalette.FirstOrDefault(i => i.DisplayName == _addTrendline.ViewModel.SeriesName.First().DisplayName).CustomColor;
                        }
                        #endregion
                    }
                    // The edit branch runs after the add defaults and overwrites them with the
                    // selected line's stored values.
                    if (parameter.ToString() == "EditTrendLine")
                    {
                        this.isEdited = true;
                        _addTrendline.ViewModel.IsEdit = true;
                        // The column selection moves only if a series has the same unique name as
                        // the edited line; otherwise the first series set above stays selected.
                        if (_addTrendline.ViewModel.SeriesName.Any(i => i.UniqueColumnName == SelectedTrendLineItem.UniqueName))
                        {
                            _addTrendline.ViewModel.SelectedColumnName = _addTrendline.ViewModel.SeriesName.FirstOrDefault(i => i.UniqueColumnName == SelectedTrendLineItem.UniqueName);
                        }
                        #region TrendLineEdit
                        // An empty custom name falls back to the trend line's Name.
                        _addTrendline.ViewModel.CustomName = string.IsNullOrEmpty(SelectedTrendLineItem.CustomName) ?
                            SelectedTrendLineItem.Name : SelectedTrendLineItem.CustomName;
                        _addTrendline.ViewModel.SelectedLineColor = SelectedTrendLineItem.LineColor;
                        _addTrendline.ViewModel.SelectedLineType = SelectedTrendLineItem.LineType;
                        _addTrendline.ViewModel.LineStyle = SelectedTrendLineItem.LineStyle;
                        _addTrendline.ViewModel.Order = SelectedTrendLineItem.Order;
                        #endregion
                    }
                    // Dropping the old token before subscribing keeps exactly one live handler,
                    // bound to this dialog's view model rather than to one from an earlier
                    // opening.
                    _eventAggregator.GetEvent<TrendLineConditionExecution>().Unsubscribe(TrendLineExecutionSubscription);
                    this.TrendLineExecutionSubscription = _eventAggregator.GetEvent<TrendLineConditionExecution>().Subscribe((i) =>
                    {
                        this.ViewModel_ConditionExecuted(_addTrendline.ViewModel, i);
                    });
                    // ShowDialog is modal, so Dispose runs only after the user closes the dialog.
                    _addTrendline.ShowDialog();
                    _addTrendline.Dispose();
                }
            }
        }

        /// <summary>
        /// Only the text "PrimaryYaxis" selects the primary axis; any other parameter formats the
        /// secondary axis.
        /// </summary>
        private void AxisFormatSettings(object sender)
        {
            if (sender.ToString().Equals("PrimaryYaxis"))
            {
                // Remembered for ViewModel_MeasureFormatChanged, which applies the result to the
                // axis chosen here.
                _isPrimaryAxis = true;
                ChangeMeasureFormatUC changeMeasureFormat = new ChangeMeasureFormatUC(mainWindowViewModel);
                changeMeasureFormat.Title = ResourceWrapper.ChartPropertiesAxisLabelFormattingText;
                changeMeasureFormat.ViewModel.MeasureFormat = EjComparisonChart.PrimaryAxisFormat;
                changeMeasureFormat.ViewModel.MeasureUnit = EjComparisonChart.PrimaryAxisFormatProperties.Unit;
                changeMeasureFormat.ViewModel.Precision = EjComparisonChart.PrimaryAxisFormatProperties.DecimalPoints;
                // The prefix and suffix fields are hidden because axis labels are formatted only
                // by type, unit, precision and culture.
                changeMeasureFormat.ViewModel.PrefixSuffixVisibility = Visibility.Collapsed;
                // The chart stores the culture as a name string, which CreateSpecificCulture turns
                // back into a CultureInfo for the dialog.
                changeMeasureFormat.ViewModel.SelectedCulture = CultureInfo.CreateSpecificCulture(EjComparisonChart.PrimaryAxisFormatProperties.Culture);
                _eventAggregator.GetEvent<MeasureFormatChangeExecution>().Unsubscribe(MeasureFormatExecutionSubscription);
                this.MeasureFormatExecutionSubscription = _eventAggregator.GetEvent<MeasureFormatChangeExecution>().Subscribe((i) =>
                {
                    this.ViewModel_MeasureFormatChanged(changeMeasureFormat.ViewModel, i);
                });
                changeMeasureFormat.ShowDialog();
                changeMeasureFormat.Dispose();
            }
            else
            {
                _isPrimaryAxis = false;
                ChangeMeasureFormatUC changeMeasureFormat = new ChangeMeasureFormatUC(mainWindowViewModel);
                changeMeasureFormat.Title = ResourceWrapper.ChartPropertiesAxisLabelFormattingText;
                changeMeasureFormat.ViewModel.MeasureFormat = EjComparisonChart.SecondaryAxisFormat;
                // For a DateTime secondary axis, the chart's stored unit is reset to Actual and
                // the dialog's MeasureUnit is left unseeded; the primary branch always seeds the
                // unit.
                if (changeMeasureFormat.ViewModel.MeasureFormat == DataValueFormat.DateTime)
                {
                    EjComparisonChart.SecondaryAxisFormatProperties.Unit = NumberFormat.Actual;
                }
                else
                {
                    changeMeasureFormat.ViewModel.MeasureUnit = EjComparisonChart.SecondaryAxisFormatProperties.Unit;
                }
                changeMeasureFormat.ViewModel.Precision = EjComparisonChart.SecondaryAxisFormatProperties.DecimalPoints;
                changeMeasureFormat.ViewModel.PrefixSuffixVisibility = Visibility.Collapsed;
                changeMeasureFormat.ViewModel.SelectedCulture = CultureInfo.CreateSpecificCulture(EjComparisonChart.SecondaryAxisFormatProperties.Culture);
                // This is the same shared token as the primary branch, so the latest opening for
                // either axis owns the handler.
                _eventAggregator.GetEvent<MeasureFormatChangeExecution>().Unsubscribe(MeasureFormatExecutionSubscription);
                this.MeasureFormatExecutionSubscription = _eventAggregator.GetEvent<MeasureFormatChangeExecution>().Subscribe((i) =>
                {
                    this.ViewModel_MeasureFormatChanged(changeMeasureFormat.ViewModel, i);
                });
                changeMeasureFormat.ShowDialog();
                changeMeasureFormat.Dispose();
            }
        }


        /// <summary>
        /// Method to CustomLegend Settings
        /// </summary>
        /// <param name="sender"></param>
        private void CustomLegendSetting(object sender)
        {
            // Legends are cloned into the dialog, so edits there leave the chart untouched until
            // the handler assigns the edited collection back.
            CustomLegendSettings _customLegend = new CustomLegendSettings(mainWindowViewModel);
            _customLegend.ViewModel.IsGeneralCustomLegend = EjComparisonChart.IsGeneralCustomLegend;
            // OK is enabled from the start, so the current legends can be confirmed without
            // changes.
            _customLegend.ViewModel.IsOkButtonEnable = true;
            _customLegend.ViewModel.ChartColumnName = new ObservableCollection<CustomLegend>(EjComparisonChart.CustomLegends.Select(i => (CustomLegend)i.Clone()).ToList());
            _eventAggregator.GetEvent<ChartCustomization.CustomLegendEvents>().Unsubscribe(customLegendToken);
            this.customLegendToken = _eventAggregator.GetEvent<ChartCustomization.CustomLegendEvents>().Subscribe((i) =>
            {
                this.ViewModel_ConditionExecuted(_customLegend.ViewModel, i);
            });
            _customLegend.ShowDialog();
            _customLegend.Dispose();
        }
        /// <summary>
        /// Method to Measure based sorting
        /// </summary>
        /// <param name="sender"></param>
        private void MeasureSorting(object sender)
        {
            EjGridMeasureBasedSortSettings _measureSorting = new EjGridMeasureBasedSortSettings(mainWindowViewModel);
            // The measure and dimension collections are handed over as the chart's own instances,
            // while the selected index, measure, sort type and dimension are copied as values.
            _measureSorting.ViewModel.MeasureCollection = EjComparisonChart.Measures;
            _measureSorting.ViewModel.SelectedMeasureIndex = EjComparisonChart.SortingSelectedIndex;
            _measureSorting.ViewModel.SelectedMeasure = EjComparisonChart.SortingMeasure;
            _measureSorting.ViewModel.SelectedSortType = EjComparisonChart.SortType;
            _measureSorting.ViewModel.SelectedDimension = EjComparisonChart.SortingDimensionName;
            _measureSorting.ViewModel.DimensionCollection = EjComparisonChart.DimensionList;
            _eventAggregator.GetEvent<GridSortingExecution>().Unsubscribe(GridSortingSubscription);
            this.GridSortingSubscription = _eventAggregator.GetEvent<GridSortingExecution>().Subscribe((i) =>
            {
                this.ViewModel_ConditionExecuted(_measureSorting.ViewModel, i);
            });
            _measureSorting.ShowDialog();
            _measureSorting.Dispose();
        }
        /// <summary>
        /// Method for Axis Range
        /// </summary>
        /// <param name="sender"></param>
        private void CustomAxisRange(object sender)
        {
            // The sender ("PrimaryAxis" or "SecondaryAxis") is passed to the dialog and later to
            // the handler, which uses it to pick the axis.
            AxisRangeSettings customAxisSetting = new AxisRangeSettings(mainWindowViewModel, sender);
            if (EjComparisonChart.PrimaryAxisRange != null && sender.ToString() == "PrimaryAxis")
            {
                customAxisSetting.ViewModel.MaxValue = EjComparisonChart.PrimaryAxisRange.MaxValue;
                customAxisSetting.ViewModel.MinValue = EjComparisonChart.PrimaryAxisRange.MinValue;
                customAxisSetting.ViewModel.Interval = EjComparisonChart.PrimaryAxisRange.Interval;
            }
            // Fields are seeded only when that axis already has a range; a chart without one opens
            // the dialog with the view model's own defaults.
            if (EjComparisonChart.SecondaryAxisRange != null && sender.ToString() == "SecondaryAxis")
            {
                customAxisSetting.ViewModel.MaxValue = EjComparisonChart.SecondaryAxisRange.MaxValue;
                customAxisSetting.ViewModel.MinValue = EjComparisonChart.SecondaryAxisRange.MinValue;
                customAxisSetting.ViewModel.Interval = EjComparisonChart.SecondaryAxisRange.Interval;
            }
            // Old token removed first, so only the handler for this dialog and this axis stays
            // live.
            _eventAggregator.GetEvent<AxisRangeEvents>().Unsubscribe(CustomAxisToken);
            this.CustomAxisToken = _eventAggregator.GetEvent<AxisRangeEvents>().Subscribe((i) =>
            {
                this.ViewModel_ConditionExecuted(customAxisSetting.ViewModel, i, sender);
            });
            customAxisSetting.ShowDialog();
            customAxisSetting.Dispose();
        }

        /// <summary>
        /// unsubscribe the events of addcustomlegend
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        void ViewModel_ConditionExecuted(object sender, CustomLegendEventArgs args)
        {
            // Unsubscribing at entry makes the handler run at most once per dialog, whether the
            // dialog confirmed or cancelled.
            _eventAggregator.GetEvent<ChartCustomization.CustomLegendEvents>().Unsubscribe(customLegendToken);
            if (args.IsCreated)
            {
                CustomLegendSettingsViewModel viewModel = sender as CustomLegendSettingsViewModel;
                // The chart takes the dialog's collection, which holds the clones made when the
                // dialog opened, and custom legends are switched on.
                EjComparisonChart.IsCustomLegend = true;
                EjComparisonChart.CustomLegends = viewModel.ChartColumnName;
                EjComparisonChart.Refresh();
            }
        }
        /// <summary>
        /// unsubscribe the events of addtrendline
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        void ViewModel_ConditionExecuted(object sender, TrendLineEventArgs args)
        {
            _eventAggregator.GetEvent<ChartCustomization.TrendLineConditionExecution>().Unsubscribe(TrendLineExecutionSubscription);
            if (args.IsCreated)
            {
                TrendLinesViewModel _viewModel = sender as TrendLinesViewModel;
                // An edit is applied as remove-then-add, so the edited line moves to the end of
                // the chart's TrendLines collection.
                if (this.isEdited)
                {
                    EjComparisonChart.TrendLines.Remove(this.SelectedTrendLineItem);
                }
                EjComparisonChart.TrendLines.Add(_viewModel.CurrentTrendLine);
                EjComparisonChart.Refresh();
            }
        }
        /// <summary>
        /// Method to Unsubscribe the events of Sorting
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        void ViewModel_ConditionExecuted(object sender, GridSortingEventArgs args)
        {
            _eventAggregator.GetEvent<GridSortingExecution>().Unsubscribe(GridSortingSubscription);
            if (args.IsCreated)
            {
                EjGridSortingSettingsViewModel viewModel = sender as EjGridSortingSettingsViewModel;
                // Sorting by measure resets the sort direction of every row element in the active
                // report to None before the new settings are stored.
                if (viewModel.SelectedSortType == BarChartSortType.ByMeasure)
                {
                    if (EjComparisonChart.CurrentDashboardReport != null && EjComparisonChart.CurrentDashboardReport.ActiveReport != null
                        && EjComparisonChart.CurrentDashboardReport.ActiveReport.RowElements != null)
                    {
                        if (EjComparisonChart.CurrentDashboardReport.ActiveReport.RowElements.Count > 0)
                        {
                            EjComparisonChart.CurrentDashboardReport.ActiveReport.RowElements.ForEach(i => i.SortDirection = SortDirection.None);
                        }
                    }
                }
                // The four sort settings are copied for every sort type, not only ByMeasure.
                EjComparisonChart.SortingMeasure = viewModel.SelectedMeasure;
                EjComparisonChart.SortingSelectedIndex = viewModel.SelectedMeasureIndex;
                EjComparisonChart.SortingDimensionName = viewModel.SelectedDimension;
                EjComparisonChart.SortType = viewModel.SelectedSortType;
                EjComparisonChart.Refresh();
            }
        }
        /// <summary>
        /// Method to Unsubscribe the events of measureformat
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ViewModel_MeasureFormatChanged(object sender, FieldCustomizationEventArgs e)
        {
            _eventAggregator.GetEvent<MeasureFormatChangeExecution>().Unsubscribe(MeasureFormatExecutionSubscription);

            // The as cast yields null for an unexpected sender, and then the chart is left
            // unchanged.
            ChangeMeasureFormatViewModel viewModel = sender as ChangeMeasureFormatViewModel;

            if (e.IsCreated && viewModel != null)
            {
                MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
                if (_isPrimaryAxis)
                {
                    EjComparisonChart.PrimaryAxisFormat = viewModel.MeasureFormat;
                    EjComparisonChart.PrimaryAxisFormatProperties.FormatType = viewModel.MeasureFormat;
                    // DateTime formats ignore the chosen unit and always store Actual.
                    if (viewModel.MeasureFormat == DataValueFormat.DateTime)
                    {
                        EjComparisonChart.PrimaryAxisFormatProperties.Unit = NumberFormat.Actual;
                    }
                    else
                    {
                        EjComparisonChart.PrimaryAxisFormatProperties.Unit = viewModel.MeasureUnit;
                    }
                    EjComparisonChart.PrimaryAxisFormatProperties.DecimalPoints = viewModel.Precision;
                    // The culture is stored back as its name, matching how AxisFormatSettings
                    // rebuilds it with CreateSpecificCulture.
                    EjComparisonChart.PrimaryAxisFormatProperties.Culture = viewModel.SelectedCulture.Name;
                }
                else
                {
                    EjComparisonChart.SecondaryAxisFormat = viewModel.MeasureFormat;
                    EjComparisonChart.SecondaryAxisFormatProperties.FormatType = viewModel.MeasureFormat;
                    if (viewModel.MeasureFormat == DataValueFormat.DateTime)
                    {
                        EjComparisonChart.SecondaryAxisFormatProperties.Unit = NumberFormat.Actual;
                    }
                    else
                    {
                        EjComparisonChart.SecondaryAxisFormatProperties.Unit = viewModel.MeasureUnit;
                    }
                    EjComparisonChart.SecondaryAxisFormatProperties.DecimalPoints = viewModel.Precision;
                    EjComparisonChart.SecondaryAxisFormatProperties.Culture = viewModel.SelectedCulture.Name;
                }
                // This path calls no Refresh; instead the designer, when present, is notified
                // through NotifyActiveColumnChanged with the chart's data engine and report.
                if (mainWindow.DashboardDesigner != null)
                {
                    mainWindow.DashboardDesigner.NotifyActiveColumnChanged(EjComparisonChart.DataEngine, EjComparisonChart.CurrentDashboardReport, null);
                }
            }
        }

        /// <summary>
        /// Method to unsubscribe the events of Axisrange
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        void ViewModel_ConditionExecuted(object sender, DashboardApplication.ViewModel.ChartCustomization.AxisRangeEventArgs args, object parameter)
        {
            _eventAggregator.GetEvent<AxisRangeEvents>().Unsubscribe(CustomAxisToken);
            if (args.IsCreated)
            {
                AxisRangeSettingsViewModel viewmodel = sender as AxisRangeSettingsViewModel;
                if (parameter.ToString() == "PrimaryAxis")
                {
                    // All three fields empty clears the range to null. If any one is filled, a new
                    // AxisRange receives all three strings, so Min "0" with empty Max and Interval
                    // stores MinValue "0" and two empty strings.
                    if (string.IsNullOrEmpty(viewmodel.MinValue) && string.IsNullOrEmpty(viewmodel.MaxValue) && string.IsNullOrEmpty(viewmodel.Interval))
                    {
                        EjComparisonChart.PrimaryAxisRange = null;
                    }
                    else
                    {
                        EjComparisonChart.PrimaryAxisRange = new AxisRange();
                        EjComparisonChart.PrimaryAxisRange.MaxValue = viewmodel.MaxValue;
                        EjComparisonChart.PrimaryAxisRange.MinValue = viewmodel.MinValue;
                        EjComparisonChart.PrimaryAxisRange.Interval = viewmodel.Interval;
                    }
                }
                else if (parameter.ToString() == "SecondaryAxis")
                {
                    if (string.IsNullOrEmpty(viewmodel.MinValue) && string.IsNullOrEmpty(viewmodel.MaxValue) && string.IsNullOrEmpty(viewmodel.Interval))
                    {
                        EjComparisonChart.SecondaryAxisRange = null;
                    }
                    else
                    {
                        EjComparisonChart.SecondaryAxisRange = new AxisRange();
                        EjComparisonChart.SecondaryAxisRange.MaxValue = viewmodel.MaxValue;
                        EjComparisonChart.SecondaryAxisRange.MinValue = viewmodel.MinValue;
                        EjComparisonChart.SecondaryAxisRange.Interval = viewmodel.Interval;
                    }
                }
                // The chart is redrawn for any confirmed dialog, even when the parameter matched
                // neither axis name and nothing changed.
                EjComparisonChart.Refresh();
            }
        }
        #endregion
    }
}
