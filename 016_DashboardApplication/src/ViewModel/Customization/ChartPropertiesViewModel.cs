/*
 * Backs the chart property panel. Each command opens a modal settings dialog for trend lines,
 * custom legends, measure sorting, plot axes, axis label format or axis range, fills it from the
 * bound EjChart, and writes the user's choices back to that chart. The usual sequence is: fill the
 * dialog's view model from EjChart, release the earlier subscription held in a token field,
 * subscribe a handler to that dialog's event, then call ShowDialog and Dispose. Each handler first
 * unsubscribes its own token. It copies the dialog's values into EjChart only when the event args
 * report IsCreated. State shared between opening a dialog and applying it lives in fields:
 * isEdited and SelectedTrendLineItem for trend lines, and _isPrimaryAxis for axis formatting.
 */
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.Dashboard.Base.Data;
using DashboardApplication.DesignLayout;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.JavaScript.DataVisualization;
using DashboardApplication.Modules.Controls;
using DashboardApplication.Modules.Controls.Themes;
using DashboardApplication.DesignerLogManager;
using DashboardApplication.Helpers;
using DashboardApplication.Views.ChartCustomization;
using DashboardApplication.ViewModel.ChartCustomization;
using Newtonsoft.Json;
using DashboardApplication.ViewModel.GridCustomization;
using DashboardApplication.Views.GridCustomization;
using DashboardApplication.Localization;

namespace DashboardApplication.ViewModel.Customization
{
    /// <summary>
    /// Provides the functionalities of the chart properties
    /// </summary>
    public class ChartPropertiesViewModel : ViewModelBase
    {
        #region Private Declaration
        /// <summary>
        /// hold the value for edit the trendline
        /// </summary>
        private bool isEdited;

        /// <summary>
        /// Contains the value of controls conatiner
        /// </summary>
        private DashboardControlsContainer _controlsContainer;

        /// <summary>
        /// Contains the value of EJ chart
        /// </summary>
        private DashboardEjChart _ejChart;

        /// <summary>
        /// default Axis
        /// </summary>
        private bool _isPrimaryAxis;

        /// <summary>
        /// selected trend line
        /// </summary>
        private TrendLine _selectedTrendLine;

        /// <summary>
        /// Event aggregator
        /// </summary>
        IEventAggregator _eventAggregator;

        /// <summary>
        /// Used to hold the plot axis for chart
        /// </summary>
        public SubscriptionToken PlotAxisTokenForChart;

        /// <summary>
        /// Gets represent the visibility of hierarchy button.
        /// </summary>
        private Visibility _hierarchyVisibility;

        /// <summary>
        /// Gets or sets represents the custom Legend.
        /// </summary>
        SubscriptionToken CustomLegendToken { get; set; }

        /// <summary>
        /// Gets or sets represents custom axis
        /// </summary>
        SubscriptionToken CustomAxisToken { get; set; }

        /// <summary>
        /// Represents main window
        /// </summary>
        MainWindow _mainWindow = Application.Current.MainWindow as MainWindow;

        /// <summary>
        /// Gets or sets represents the trendline
        /// </summary>
        SubscriptionToken TrendLineExecutionSubscription { get; set; }

        /// <summary>
        /// Gets or sets represents the measure format
        /// </summary>
        SubscriptionToken MeasureFormatExecutionSubscription { get; set; }

        /// <summary>
        /// Gets or sets represents the grid measure based sorting
        /// </summary>
        SubscriptionToken GridSortingSubscription { get; set; }
        #endregion

        #region Public Presentation Methods
        /// <summary>
        /// Delegate command declaration
        /// </summary>
        /// <param name="eventAggregator">event aggregator</param>
        public ChartPropertiesViewModel(IEventAggregator eventAggregator)
        {
            // Keeps the aggregator that every dialog round trip subscribes through, and binds each
            // command to one private handler. The commands do nothing else, so all chart changes
            // pass through those handlers.
            this._eventAggregator = eventAggregator;
            this.AdornmentClickCommand = new RelayCommand(ShowAdornment);
            this.SortingCommand = new RelayCommand(MeasureSorting);
            this.AddTrendLineCommand = new RelayCommand(AddTrendLines);
            this.CustomLegendCommand = new RelayCommand(CustomLegendSetting);
            this.AxisCommand = new RelayCommand(PlotAxisSetting);
            this.CustomAxisRangeCommand = new RelayCommand(CustomAxisRange);
        }

        /// <summary>
        /// Property declaration for hierarchy visibility
        /// </summary>
        public Visibility HierarchyVisibility
        {
            get { return this._hierarchyVisibility; }
            // The setter raises PropertyChanged on every assignment, even when the new value
            // equals the old one.
            set { this._hierarchyVisibility = value; this.OnPropertyChanged("HierarchyVisibility"); }
        }

        /// <summary>
        /// Gets or sets the add trend line command
        /// </summary>
        public RelayCommand AddTrendLineCommand { get; set; }

        /// <summary>
        /// To access the chart click event
        /// </summary>
        public RelayCommand AdornmentClickCommand { get; set; }

        /// <summary>
        /// Represents axis range
        /// </summary>
        public RelayCommand CustomAxisRangeCommand { get; set; }

        /// <summary>
        /// Gets or sets represents the plot axis.
        /// </summary>
        public RelayCommand AxisCommand { get; set; }

        /// <summary>
        /// To get and set the value of controls container
        /// </summary>
        public DashboardControlsContainer ControlsContainer
        {
            get { return _controlsContainer; }
            // Like the other setters here, this notifies on every assignment without comparing
            // values.
            set { _controlsContainer = value; OnPropertyChanged("ControlsContainer"); }
        }

        /// <summary>
        /// To access the custom legend click event
        /// </summary>
        public RelayCommand CustomLegendCommand { get; set; }

        /// <summary>
        /// To get and set the value of EJ Chart
        /// </summary>
        public DashboardEjChart EjChart
        {
            // Every command and every apply handler reads and writes this chart. It must be
            // assigned before any command executes, since none of them checks it for null.
            get { return _ejChart; }
            set { _ejChart = value; OnPropertyChanged("EjChart"); }
        }

        /// <summary>
        /// Gets or sets the trendline item
        /// </summary>
        public TrendLine SelectedTrendLineItem
        {
            // Set by the view to the trend line the user picked. AddTrendLines reads it for delete
            // and edit, and the trend line handler removes it when an edit is applied. Unlike the
            // other properties, assigning it raises no PropertyChanged.
            get { return this._selectedTrendLine; }
            set { this._selectedTrendLine = value; }
        }

        /// <summary>
        /// Gets or sets the sorting command
        /// </summary>
        public RelayCommand SortingCommand { get; set; }
        #endregion

        #region Private methods
        /// <summary>
        /// Executes to add the trend line
        /// </summary>
        /// <param name="parameter">parameter</param>
        private void AddTrendLines(object parameter)
        {
            // A new dialog is built on each call. The parameter's string picks the mode:
            // "DeleteTrendLine" removes the selected line without showing the dialog,
            // "EditTrendLine" seeds it from SelectedTrendLineItem, and any other value opens it
            // for a new line.
            var _addTrendline = new TrendLines(_mainWindow.ViewModel);
            EventLogger.LogEvent("Add or edit trend lines is clicked", EventLogger.Module.WidgetProperty);
            if (_addTrendline != null)
            {
                // Reset before the mode checks, so a delete or a new-line session never inherits
                // edit mode from an earlier edit. The apply handler reads this flag to decide
                // whether the old line must be removed.
                isEdited = false;
                if (parameter.ToString() == "DeleteTrendLine")
                {
                    this.EjChart.TrendLines.Remove(SelectedTrendLineItem);
                    // A delete releases any pending trend line subscription and refreshes the
                    // chart. No dialog is shown.
                    _eventAggregator.GetEvent<TrendLineConditionExecution>().Unsubscribe(TrendLineExecutionSubscription);
                    this.EjChart.Refresh();
                    return;
                }
                // The series list is rebuilt from the active report's columns on every call, so it
                // follows the current data. It stays empty when there is no data engine or no
                // active report.
                _addTrendline.ViewModel.SeriesName = new ObservableCollection<ColumnNames>();

                if (this.EjChart.DataEngine != null && this.EjChart.CurrentDashboardReport.ActiveReport != null)
                {
                    foreach (SchemaInfo item in EjChart.CurrentDashboardReport.ActiveReport.ColumnElements)
                    {
                        // The light theme uses LightTheme.Palette; any other theme uses
                        // DarkTheme.Palette.
                        List<string> ColorPalette = (EjChart.Theme == ControlTheme.Light
                       ? LightTheme.Palette
                       : DarkTheme.Palette).ToList<string>();
                        // For Excel connections the display name is the caption alone; otherwise
                        // it is prefixed with the summary text, which uses "AGG" for aggregated
                        // columns. With the default palette the colour is chosen by column
                        // position modulo the palette size, so with 5 colours the 7th column
                        // (index 6) takes colour 1, and "FF" inserted at index 1 places an opaque
                        // alpha after the leading character. With a custom palette the first entry
                        // whose display name contains the caption is used, and the
                        // default colour when none matches.
                        _addTrendline.ViewModel.SeriesName.Add(new ColumnNames() { UniqueColumnName = item.UniqueColumnName, DisplayName = (EjChart.DataEngine.ConnectionType == ConnectionProviderType.Excel ? string.Empty : DashboardEjCommonChart.GetSummaryString(item.IsAggregation ? "AGG" : item.SummaryType.ToString())) + item.Caption, Color = (this.EjChart.UseDefaultPalette ? null : this.EjChart.SeriesColorPalette.FirstOrDefault(i => i.DisplayName.Contains(item.Caption))?.CustomColor) ?? ColorPalette[EjChart.CurrentDashboardReport.ActiveReport.ColumnElements.IndexOf(item) % ColorPalette.Count].Insert(1, "FF"), IsNegativeOrZero = EjChart.GetIsNegativeOrZeroValueResult(EjChart.CurrentDashboardReport.ActiveReport.ActiveControlTable, item.UniqueColumnName) });
                    }

                    // With at least one series, the dialog defaults to the first column. The
                    // custom name wraps that column's display name in the line type, so a line
                    // type T and a display name D give "T(D)".
                    if (_addTrendline.ViewModel.SeriesName != null && _addTrendline.ViewModel.SeriesName.Count > 0)
                    {
                        _addTrendline.ViewModel.IsEdit = false;
                        _addTrendline.ViewModel.SelectedColumnName = _addTrendline.ViewModel.SeriesName.First();
                        _addTrendline.ViewModel.CustomName = _addTrendline.ViewModel.SelectedLineType + "(" + 
                            _addTrendline.ViewModel.SeriesName.First().DisplayName + ")";
                        // Under the default palette the line takes the column's colour. With a
                        // custom palette it takes the entry whose display name equals the first
                        // series name exactly, unlike the Contains match above, and falls back to
                        // the column colour when no entry matches.
                        _addTrendline.ViewModel.SelectedLineColor =
                            this.EjChart.UseDefaultPalette ? _addTrendline.ViewModel.SelectedColumnName.Color : this.EjChart.SeriesColorPalette.FirstOrDefault(i => i.DisplayName == _addTrendline.ViewModel.SeriesName.First().DisplayName)?.CustomColor ?? _addTrendline.ViewModel.SelectedColumnName.Color;
                    }
                }

                // The edit branch runs after the defaults, so its values override them.
                if (parameter.ToString() == "EditTrendLine")
                {
                    isEdited = true;
                    _addTrendline.ViewModel.IsEdit = true;
                    // The column is reselected only if the trend line's UniqueName is still among
                    // the series; otherwise the default first column stays selected. With an empty
                    // series list the selection stays unset.
                    if (_addTrendline.ViewModel.SeriesName.Any(i => i.UniqueColumnName == SelectedTrendLineItem.UniqueName))
                    {
                        _addTrendline.ViewModel.SelectedColumnName = _addTrendline.ViewModel.SeriesName.FirstOrDefault(i => i.UniqueColumnName == SelectedTrendLineItem.UniqueName);
                    }
                    // An empty or null CustomName falls back to the line's Name, so the dialog
                    // always shows some label.
                    _addTrendline.ViewModel.CustomName = string.IsNullOrEmpty(SelectedTrendLineItem.CustomName) ? SelectedTrendLineItem.Name : SelectedTrendLineItem.CustomName;
                    _addTrendline.ViewModel.SelectedLineColor = SelectedTrendLineItem.LineColor;
                    _addTrendline.ViewModel.SelectedLineType = SelectedTrendLineItem.LineType;
                    _addTrendline.ViewModel.LineStyle = SelectedTrendLineItem.LineStyle;
                    _addTrendline.ViewModel.Order = SelectedTrendLineItem.Order;
                }
                // The previous token is released first so only this session's handler remains. The
                // lambda captures this dialog instance, so the handler reads values from the
                // dialog just shown.
                _eventAggregator.GetEvent<TrendLineConditionExecution>().Unsubscribe(TrendLineExecutionSubscription);
                TrendLineExecutionSubscription = _eventAggregator.GetEvent<TrendLineConditionExecution>().Subscribe((i) => { ViewModel_ConditionExecuted(_addTrendline.ViewModel, i); });
                // ShowDialog blocks until the dialog closes. The handler applies changes whenever
                // the dialog publishes TrendLineConditionExecution, and the dialog is disposed
                // once it closes.
                _addTrendline.ShowDialog();
                _addTrendline.Dispose();
            }
        }

        /// <summary>
        /// Event to occur when axis formatting button is clicked
        /// </summary>
        /// <param name="sender">Button object</param>
        /// <param name="e">event arg's</param>
        private void axisFormatting_Click(object sender, RoutedEventArgs e)
        {
            // Attached in PlotAxisSetting to the plot axis dialog's formatting button. The
            // button's CommandParameter carries that dialog. A checked primary radio edits the
            // primary axis format, and every other case edits the secondary. _isPrimaryAxis
            // records the choice so ViewModel_MeasureFormatChanged writes back to the same axis.
            var parent = (sender as Button).CommandParameter as PlotAxisSettings;
            EventLogger.LogEvent("Axis Formatting window is opened", EventLogger.Module.WidgetProperty);
            if (parent != null)
            {
                if (parent.PrimaryRadio.IsChecked.Value)
                {
                    this._isPrimaryAxis = true;
                    var changeMeasureFormat = new ChangeMeasureFormatUC(_mainWindow.ViewModel);
                    changeMeasureFormat.Title = ResourceWrapper.ChartPropertiesAxisLabelFormattingText;
                    changeMeasureFormat.ViewModel.MeasureFormat = this.EjChart.PrimaryAxisFormat;
                    changeMeasureFormat.ViewModel.MeasureUnit = this.EjChart.PrimaryAxisFormatProperties.Unit;
                    changeMeasureFormat.ViewModel.Precision = this.EjChart.PrimaryAxisFormatProperties.DecimalPoints;
                    // CreateSpecificCulture turns the stored culture name into a CultureInfo for
                    // the dialog. The apply handler stores the Name back, so the two stay in step.
                    changeMeasureFormat.ViewModel.SelectedCulture = CultureInfo.CreateSpecificCulture(this.EjChart.PrimaryAxisFormatProperties.Culture);
                    // The flag is cleared before the decimal symbol is assigned and set again
                    // before the grouping symbol. Keep this order if more fields are seeded,
                    // because the view model sees the flag's state at each assignment.
                    changeMeasureFormat.ViewModel.EnableDecimalGroupingComaprision = false;
                    changeMeasureFormat.ViewModel.DecimalSymbol = this.EjChart.PrimaryAxisFormatProperties.DecimalSeparator.AliasValue;
                    changeMeasureFormat.ViewModel.EnableDecimalGroupingComaprision = true;
                    changeMeasureFormat.ViewModel.GroupingSymbol = this.EjChart.PrimaryAxisFormatProperties.GroupSeparator.AliasValue;
                    _eventAggregator.GetEvent<MeasureFormatChangeExecution>().Unsubscribe(MeasureFormatExecutionSubscription);
                    MeasureFormatExecutionSubscription = _eventAggregator.GetEvent<MeasureFormatChangeExecution>().Subscribe((i)
                         => { ViewModel_MeasureFormatChanged(changeMeasureFormat.ViewModel, i); });
                    // Prefix and suffix are hidden; the apply handler copies only format, unit,
                    // precision, culture and the two separators.
                    changeMeasureFormat.ViewModel.PrefixSuffixVisibility = Visibility.Collapsed;
                    changeMeasureFormat.ShowDialog();
                    changeMeasureFormat.Dispose();
                    // Returning here stops the secondary block below from also running for a
                    // primary axis.
                    return;
                }
            }
            {
                // Reached when the secondary radio is chosen, and also when the CommandParameter
                // is not a PlotAxisSettings.
                this._isPrimaryAxis = false;
                var changeMeasureFormat = new ChangeMeasureFormatUC(_mainWindow.ViewModel);
                changeMeasureFormat.Title = ResourceWrapper.ChartPropertiesAxisLabelFormattingText;
                changeMeasureFormat.ViewModel.MeasureFormat = this.EjChart.SecondaryAxisFormat;
                // Unlike the primary path, a currency format forces the stored secondary unit to
                // Absolute before the dialog opens, and the dialog's MeasureUnit is then left
                // unset.
                if (changeMeasureFormat.ViewModel.MeasureFormat == DataValueFormat.Currency)
                {
                    this.EjChart.SecondaryAxisFormatProperties.Unit = NumberFormat.Absolute;
                }
                else
                {
                    changeMeasureFormat.ViewModel.MeasureUnit = this.EjChart.SecondaryAxisFormatProperties.Unit;
                }
                changeMeasureFormat.ViewModel.Precision = this.EjChart.SecondaryAxisFormatProperties.DecimalPoints;
                changeMeasureFormat.ViewModel.PrefixSuffixVisibility = Visibility.Collapsed;
                changeMeasureFormat.ViewModel.SelectedCulture = CultureInfo.CreateSpecificCulture(this.EjChart.SecondaryAxisFormatProperties.Culture);
                changeMeasureFormat.ViewModel.EnableDecimalGroupingComaprision = false;
                changeMeasureFormat.ViewModel.DecimalSymbol = this.EjChart.SecondaryAxisFormatProperties.DecimalSeparator.AliasValue;
                changeMeasureFormat.ViewModel.EnableDecimalGroupingComaprision = true;
                changeMeasureFormat.ViewModel.GroupingSymbol = this.EjChart.SecondaryAxisFormatProperties.GroupSeparator.AliasValue;
                // Same round trip as the primary branch. The handler reads _isPrimaryAxis, which
                // is now false, and updates the secondary properties.
                _eventAggregator.GetEvent<MeasureFormatChangeExecution>().Unsubscribe(MeasureFormatExecutionSubscription);
                MeasureFormatExecutionSubscription = _eventAggregator.GetEvent<MeasureFormatChangeExecution>().Subscribe((i)
                         => { ViewModel_MeasureFormatChanged(changeMeasureFormat.ViewModel, i); });
                changeMeasureFormat.ShowDialog();
                changeMeasureFormat.Dispose();
            }
        }

        /// <summary>
        /// Show custom legend setting while user click custom legend option
        /// </summary>
        /// <param name="sender">custom legend object</param>

        private void CustomLegendSetting(object sender)
        {
            EventLogger.LogEvent("Custom Legends settings window is opened", EventLogger.Module.WidgetProperty);
            // The dialog starts from the chart's current legend flags and series format.
            var _customLegend = new CustomLegendSettings(_mainWindow.ViewModel);
            _customLegend.ViewModel.IsEnableCustomLegendInSeries = EjChart.IsCustomLegendEnableInSeriesBasicChart;
            _customLegend.ViewModel.IsGeneralCustomLegend = EjChart.IsGeneralCustomLegend;
            _customLegend.ViewModel.IsGroupCustomLegend = EjChart.IsGroupCustomLegend;
            _customLegend.ViewModel.CustomLegendFormat = EjChart.CustomLegendSeriesFormat;
            _customLegend.ViewModel.IsOkButtonEnable = true;
            // Each legend is passed through Clone into new collections. The chart's lists are
            // replaced only when the apply handler runs with IsCreated, and a cancel leaves them
            // as they were.
            _customLegend.ViewModel.ChartColumnName = new ObservableCollection<CustomLegend>(EjChart.CustomLegends.Select(i => (CustomLegend)i.Clone()).ToList());
            _customLegend.ViewModel.ChartSeriesColumnName = new ObservableCollection<CustomLegend>(EjChart.SeriesCustomLegends.Select(i => (CustomLegend)i.Clone()).ToList());
            _customLegend.ViewModel.ChartGroupColumnName = new ObservableCollection<CustomLegend>(EjChart.GroupCustomLegends.Select(i => (CustomLegend)i.Clone()).ToList());
            // Releases the earlier legend subscription so one apply event reaches only this
            // dialog's handler.
            _eventAggregator.GetEvent<CustomLegendEvents>().Unsubscribe(CustomLegendToken);
            CustomLegendToken = _eventAggregator.GetEvent<CustomLegendEvents>().Subscribe((i) => { ViewModel_ConditionExecuted(_customLegend.ViewModel, i); });
            _customLegend.ShowDialog();
            _customLegend.Dispose();
        }

        /// <summary>
        /// Method to Measure Sorting
        /// </summary>
        /// <param name="sender">Measure name</param>
        private void MeasureSorting(object sender)
        {
            EventLogger.LogEvent("Sorting window is opened", EventLogger.Module.WidgetProperty);
            // Seeds the sort dialog with the chart's measures and dimensions and with the sort
            // choices stored by the last apply.
            EjGridMeasureBasedSortSettings _measureSorting = new EjGridMeasureBasedSortSettings(_mainWindow.ViewModel);
            _measureSorting.ViewModel.MeasureCollection = EjChart.Measures;
            _measureSorting.ViewModel.SelectedMeasureIndex = EjChart.SortingSelectedIndex;
            _measureSorting.ViewModel.SelectedMeasure = EjChart.SortingMeasure;
            _measureSorting.ViewModel.SelectedSortType = EjChart.SortType;
            _measureSorting.ViewModel.DimensionCollection = EjChart.DimensionList;
            _measureSorting.ViewModel.SelectedDimension = EjChart.SortingDimensionName;
            // The grid's sorting dialog and its GridSortingExecution event are reused for chart
            // measure sorting. The earlier token is released first so only this session's handler
            // acts.
            _eventAggregator.GetEvent<GridSortingExecution>().Unsubscribe(GridSortingSubscription);
            GridSortingSubscription = _eventAggregator.GetEvent<GridSortingExecution>().Subscribe((i)
                     => { ViewModel_ConditionExecuted(_measureSorting.ViewModel, i); });
            _measureSorting.ShowDialog();
            _measureSorting.Dispose();
        }

        /// <summary>
        /// Method to Plot Axis Setting
        /// </summary>
        /// <param name="sender">sender</param>
        private void PlotAxisSetting(object sender)
        {
            EventLogger.LogEvent("Plot LAxis window is opened", EventLogger.Module.WidgetProperty);
            // AxisColumns supplies the axis choices the dialog offers.
            PlotAxisSettings _plotAxis = new PlotAxisSettings(_mainWindow.ViewModel);
            _plotAxis.ViewModel.ColumnAxis = EjChart.AxisColumns;
            // The dialog gets a new dictionary with the same keys and values. That dictionary
            // replaces the chart's mapping on apply, and on cancel the chart's mapping is copied
            // back into the dialog.
            var CloneAxisColumns = EjChart.PlotAxisColumns.Select(x => x).ToDictionary(x => x.Key, x => x.Value);
            _plotAxis.ViewModel.PlotAxisColumns = CloneAxisColumns;
            // Hooks the dialog's formatting button to axisFormatting_Click, which opens the
            // measure format dialog on top of this one.
            _plotAxis.axisFormatting.Click += new RoutedEventHandler(axisFormatting_Click);
            // When the dialog has no selected column, the first axis column is chosen. First
            // throws when AxisColumns is empty.
            if (_plotAxis.ViewModel.SelectedColumnName == null)
            {
                _plotAxis.ViewModel.SelectedColumnName = EjChart.AxisColumns.First();
            }

            // Stacked bar, 100% stacked bar and pie charts disable axis formatting; every other
            // chart type enables it.
            if (this.EjChart.ChartType == SeriesType.StackedBar || this.EjChart.ChartType == SeriesType.StackedBarHundredPercentage || this.EjChart.ChartType == SeriesType.Pie)
            {
                _plotAxis.ViewModel.DisableAxisFormat = true;
            }
            else
            {
                _plotAxis.ViewModel.DisableAxisFormat = false;
            }
            // The token is kept in the public field and released by the plot axis handler when it
            // runs.
            PlotAxisTokenForChart = _eventAggregator.GetEvent<ConditionExecutedEvents>().Subscribe((i) =>
            {
                ViewModel_ConditionExecuted(_plotAxis.ViewModel, i);
            });
            _plotAxis.ShowDialog();
            _plotAxis.Dispose();
        }

        /// <summary>
        /// Method to open and custom axis settings window
        /// </summary>
        /// <param name="sender">sender</param>
        private void CustomAxisRange(object sender)
        {
            // The parameter's string, "PrimaryAxis" or "SecondaryAxis", selects the axis.
            // Parameter logging runs only when debug logging is on.
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                EventLogger.ParameterDictionary.Add("Axis Type(Primary/Secondary)", sender.ToString());
                EventLogger.ParameterDictionary.Add("Maximum value", Convert.ToString(EjChart.PrimaryAxisRange != null ? EjChart.PrimaryAxisRange.MaxValue : null));
                EventLogger.ParameterDictionary.Add("Interval value", Convert.ToString(EjChart.PrimaryAxisRange != null ? EjChart.PrimaryAxisRange.Interval : null));
                EventLogger.ParameterDictionary.Add("Minmum value", Convert.ToString(EjChart.PrimaryAxisRange != null ? EjChart.PrimaryAxisRange.MinValue : null));
                EventLogger.LogEvent("Axis Range settings window is opened", EventLogger.Module.WidgetProperty);
            }
            // The dialog is seeded from the matching stored range. When that range is null, or the
            // parameter names neither axis, the dialog's fields keep their initial values.
            var customAxisSetting = new AxisRangeSettings(_mainWindow.ViewModel, sender);
            if (EjChart.PrimaryAxisRange != null && sender.ToString() == "PrimaryAxis")
            {
                customAxisSetting.ViewModel.MaxValue = EjChart.PrimaryAxisRange.MaxValue;
                customAxisSetting.ViewModel.MinValue = EjChart.PrimaryAxisRange.MinValue;
                customAxisSetting.ViewModel.Interval = EjChart.PrimaryAxisRange.Interval;
            }
            if (EjChart.SecondaryAxisRange != null && sender.ToString() == "SecondaryAxis")
            {
                customAxisSetting.ViewModel.MaxValue = EjChart.SecondaryAxisRange.MaxValue;
                customAxisSetting.ViewModel.MinValue = EjChart.SecondaryAxisRange.MinValue;
                customAxisSetting.ViewModel.Interval = EjChart.SecondaryAxisRange.Interval;
            }
            _eventAggregator.GetEvent<AxisRangeEvents>().Unsubscribe(CustomAxisToken);
            // The lambda passes the axis parameter on, so the apply handler writes to the same
            // axis that was opened.
            CustomAxisToken = _eventAggregator.GetEvent<AxisRangeEvents>().Subscribe((i) =>
                 {
                     ViewModel_ConditionExecuted(customAxisSetting.ViewModel, i, sender);
                 });
            customAxisSetting.ShowDialog();
            customAxisSetting.Dispose();
        }

        /// <summary>
        /// Show Adornment information in chart
        /// </summary>
        /// <param name="commandParameter">Param of command</param>
        private void ShowAdornment(object commandParameter)
        {
            // Copies ShowAdornmentInfo into HasAdornmentInfo; the command parameter is not used.
            EjChart.HasAdornmentInfo = EjChart.ShowAdornmentInfo;
        }

        /// <summary>
        /// Event for ConditionExecuted ViewModel
        /// </summary>
        /// <param name="sender">custom legend object</param>
        /// <param name="args">custom legend event object</param>
        void ViewModel_ConditionExecuted(object sender, CustomLegendEventArgs args)
        {
            // Unsubscribes before anything else, so this handler acts once per dialog session even
            // if the event is published again.
            _eventAggregator.GetEvent<CustomLegendEvents>().Unsubscribe(CustomLegendToken);
            if (args.IsCreated)
            {
                CustomLegendSettingsViewModel viewModel = (sender as CustomLegendSettingsViewModel);
                // An empty format keeps the chart's existing series format instead of clearing it.
                if (!string.IsNullOrEmpty(viewModel.CustomLegendFormat))
                    this.EjChart.CustomLegendSeriesFormat = viewModel.CustomLegendFormat;
                // IsCustomLegend is set true on every apply, even when both the general and the
                // group flags are false.
                EjChart.IsCustomLegend = true;
                this.EjChart.IsGeneralCustomLegend = viewModel.IsGeneralCustomLegend;
                this.EjChart.IsGroupCustomLegend = viewModel.IsGroupCustomLegend;
                // Lists are replaced only for an enabled kind. The general flag swaps in the
                // column legends, and the group flag swaps in both the series and the group
                // legends. A disabled kind keeps the chart's previous list.
                this.EjChart.CustomLegends = viewModel.IsGeneralCustomLegend ? viewModel.ChartColumnName : this.EjChart.CustomLegends;
                this.EjChart.SeriesCustomLegends = viewModel.IsGroupCustomLegend ? viewModel.ChartSeriesColumnName : this.EjChart.SeriesCustomLegends;
                this.EjChart.GroupCustomLegends = viewModel.IsGroupCustomLegend ? viewModel.ChartGroupColumnName : this.EjChart.GroupCustomLegends;

                // Only non-empty legend lists are serialized. Reference loops are ignored so
                // cyclic object graphs do not stop serialization.
                if (EventLogger.EventLog.IsDebugEnabled)
                {
                    EventLogger.ParameterDictionary.Add("IsCustomLegend", this.EjChart.IsCustomLegend.ToString());
                    EventLogger.ParameterDictionary.Add("IsGeneralCustomLegend", this.EjChart.IsGeneralCustomLegend.ToString());
                    if (this.EjChart.CustomLegends != null && this.EjChart.CustomLegends.Count > 0)
                        EventLogger.ParameterDictionary.Add("CustomLegends", JsonConvert.SerializeObject(this.EjChart.CustomLegends, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }));
                    if (this.EjChart.GroupCustomLegends != null && this.EjChart.GroupCustomLegends.Count > 0)
                        EventLogger.ParameterDictionary.Add("GroupCustomLegends", JsonConvert.SerializeObject(this.EjChart.GroupCustomLegends, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }));
                    if (this.EjChart.SeriesCustomLegends != null && this.EjChart.SeriesCustomLegends.Count > 0)
                        EventLogger.ParameterDictionary.Add("SeriesCustomLegends", JsonConvert.SerializeObject(this.EjChart.SeriesCustomLegends, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }));
                    EventLogger.LogEvent("Custom Legends settings window is applied", EventLogger.Module.WidgetProperty);
                }
                this.EjChart.Refresh();
            }
        }

        /// <summary>
        /// Event for ConditionExecuted ViewModel
        /// </summary>
        /// <param name="sender">Grid measure sorting object</param>
        /// <param name="args">Grid event measure sorting object</param>
        void ViewModel_ConditionExecuted(object sender, GridSortingEventArgs args)
        {
            _eventAggregator.GetEvent<GridSortingExecution>().Unsubscribe(GridSortingSubscription);
            EjGridSortingSettingsViewModel viewModel = sender as EjGridSortingSettingsViewModel;
            if (args.IsCreated)
            {
                // A Custom sort type resets SortDirection to None on every row element and every
                // calculation of the active report. Other sort types leave those directions
                // untouched.
                if (viewModel.SelectedSortType == BarChartSortType.Custom && this.EjChart.CurrentDashboardReport != null && this.EjChart.CurrentDashboardReport.ActiveReport != null)
                {
                    if (this.EjChart.CurrentDashboardReport.ActiveReport.RowElements != null && this.EjChart.CurrentDashboardReport.ActiveReport.RowElements.Count > 0)
                    {
                        this.EjChart.CurrentDashboardReport.ActiveReport.RowElements.ForEach(i => { i.SortDirection = SortDirection.None; });
                    }
                }
                if (viewModel.SelectedSortType == BarChartSortType.Custom && this.EjChart.CurrentDashboardReport != null && this.EjChart.CurrentDashboardReport.ActiveReport != null)
                {
                    if (this.EjChart.CurrentDashboardReport.ActiveReport.Calculations != null && this.EjChart.CurrentDashboardReport.ActiveReport.Calculations.Count > 0)
                    {
                        this.EjChart.CurrentDashboardReport.ActiveReport.Calculations.ForEach(i => { i.SortDirection = SortDirection.None; });
                    }
                }
                // These four values are what MeasureSorting reads back to seed the dialog the next
                // time it opens.
                this.EjChart.SortingMeasure = viewModel.SelectedMeasure;
                this.EjChart.SortingSelectedIndex = viewModel.SelectedMeasureIndex;
                this.EjChart.SortingDimensionName = viewModel.SelectedDimension;
                this.EjChart.SortType = viewModel.SelectedSortType;
                if (EventLogger.EventLog.IsDebugEnabled)
                {
                    EventLogger.ParameterDictionary.Add("Sort Settings View Model", JsonConvert.SerializeObject(viewModel, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }));
                    EventLogger.LogEvent("Sort settings are applied", EventLogger.Module.WidgetProperty);
                }
                this.EjChart.Refresh();
            }
        }

        /// <summary>
        /// Event for ConditionExecuted ViewModel
        /// </summary>
        /// <param name="sender">Plot axis object</param>
        /// <param name="args">Plot axis event object</param>
        void ViewModel_ConditionExecuted(object sender, PlotAxisEventArgs args)
        {
            _eventAggregator.GetEvent<ConditionExecutedEvents>().Unsubscribe(PlotAxisTokenForChart);
            // The direct cast throws InvalidCastException for a sender of another type; a null
            // sender skips the rest.
            PlotAxisViewModel viewModel = (PlotAxisViewModel)sender;
            if (viewModel != null)
            {
                // Logging happens before the IsCreated check, so it runs for both apply and
                // cancel.
                if (EventLogger.EventLog.IsDebugEnabled)
                {
                    EventLogger.ParameterDictionary.Add("PlotAxisViewModel", JsonConvert.SerializeObject(viewModel, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }));
                    EventLogger.LogEvent("Plot axis settings are applied", EventLogger.Module.WidgetProperty);
                }
                // An apply stores the dialog's dictionary on the chart and, when a designer
                // exists, reports the active columns as changed. A cancel copies the chart's
                // mapping back into the dialog's view model, discarding its edits.
                if (args.IsCreated)
                {
                    this.EjChart.PlotAxisColumns = viewModel.PlotAxisColumns;
                    if (_mainWindow.DashboardDesigner != null)
                        _mainWindow.DashboardDesigner.NotifyActiveColumnChanged(this.EjChart.DataEngine, this.EjChart.CurrentDashboardReport, null);
                }
                else
                    viewModel.PlotAxisColumns = this.EjChart.PlotAxisColumns;
            }
        }

        /// <summary>
        /// Event for ConditionExecuted ViewModel
        /// </summary>
        /// <param name="sender">trend line object</param>
        /// <param name="args">trend line event object</param>
        void ViewModel_ConditionExecuted(object sender, TrendLineEventArgs args)
        {
            _eventAggregator.GetEvent<TrendLineConditionExecution>().Unsubscribe(TrendLineExecutionSubscription);
            if (args.IsCreated)
            {
                TrendLinesViewModel viewModel = sender as TrendLinesViewModel;
                // In edit mode the original line is removed before the dialog's CurrentTrendLine
                // is added, so an edit replaces the line rather than duplicating it. Without
                // isEdited the line is simply added.
                if (isEdited)
                {
                    this.EjChart.TrendLines.Remove(SelectedTrendLineItem);
                }
                this.EjChart.TrendLines.Add(viewModel.CurrentTrendLine);
                if (EventLogger.EventLog.IsDebugEnabled)
                {
                    EventLogger.ParameterDictionary.Add("Sort Settings View Model", JsonConvert.SerializeObject(viewModel, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }));
                    EventLogger.LogEvent("Trend line  settings are applied", EventLogger.Module.WidgetProperty);
                }
                this.EjChart.Refresh();
            }
        }


        /// <summary>
        /// applies the change in measure format
        /// </summary>
        /// <param name="sender">measure format view model</param>
        /// <param name="e">measure format change event</param>
        private void ViewModel_MeasureFormatChanged(object sender, FieldCustomizationEventArgs e)
        {
            _eventAggregator.GetEvent<MeasureFormatChangeExecution>().Unsubscribe(MeasureFormatExecutionSubscription);
            ChangeMeasureFormatViewModel chartPlot = sender as ChangeMeasureFormatViewModel;
            // Logging runs before the IsCreated check, so a cancelled dialog is logged as well.
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                EventLogger.ParameterDictionary.Add("Change Measure Format View Model", JsonConvert.SerializeObject(chartPlot, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }));
                EventLogger.LogEvent("Measure format settings settings are applied", EventLogger.Module.WidgetProperty);
            }
            // Only an apply with a ChangeMeasureFormatViewModel sender changes the chart.
            // _isPrimaryAxis, set when the dialog opened, chooses the axis.
            if (e.IsCreated && chartPlot != null)
            {
                if (this._isPrimaryAxis)
                {
                    this.EjChart.PrimaryAxisFormat = chartPlot.MeasureFormat;
                    this.EjChart.PrimaryAxisFormatProperties.FormatType = chartPlot.MeasureFormat;
                    // A currency format always stores the unit Absolute, whatever unit the dialog
                    // holds.
                    if (chartPlot.MeasureFormat == DataValueFormat.Currency)
                    {
                        this.EjChart.PrimaryAxisFormatProperties.Unit = NumberFormat.Absolute;
                    }
                    else
                    {
                        this.EjChart.PrimaryAxisFormatProperties.Unit = chartPlot.MeasureUnit;
                    }
                    this.EjChart.PrimaryAxisFormatProperties.DecimalPoints = chartPlot.Precision;
                    // The culture is stored by name; axisFormatting_Click turns it back into a
                    // CultureInfo the next time the dialog opens.
                    this.EjChart.PrimaryAxisFormatProperties.Culture = chartPlot.SelectedCulture.Name;
                    this.EjChart.PrimaryAxisFormatProperties.DecimalSeparator.AliasValue = chartPlot.DecimalSymbol;
                    this.EjChart.PrimaryAxisFormatProperties.GroupSeparator.AliasValue = chartPlot.GroupingSymbol;
                }
                else
                {
                    this.EjChart.SecondaryAxisFormat = chartPlot.MeasureFormat;
                    this.EjChart.SecondaryAxisFormatProperties.FormatType = chartPlot.MeasureFormat;
                    if (chartPlot.MeasureFormat == DataValueFormat.Currency)
                    {
                        this.EjChart.SecondaryAxisFormatProperties.Unit = NumberFormat.Absolute;
                    }
                    else
                    {
                        this.EjChart.SecondaryAxisFormatProperties.Unit = chartPlot.MeasureUnit;
                    }
                    this.EjChart.SecondaryAxisFormatProperties.DecimalPoints = chartPlot.Precision;
                    this.EjChart.SecondaryAxisFormatProperties.Culture = chartPlot.SelectedCulture.Name;
                    this.EjChart.SecondaryAxisFormatProperties.DecimalSeparator.AliasValue = chartPlot.DecimalSymbol;
                    this.EjChart.SecondaryAxisFormatProperties.GroupSeparator.AliasValue = chartPlot.GroupingSymbol;
                }
            }
        }
        
        /// <summary>
        /// Event for ConditionExecuted ViewModel
        /// </summary>
        /// <param name="sender">axis range settings object</param>
        /// <param name="args">axis range event arguments object</param>
        void ViewModel_ConditionExecuted(object sender, AxisRangeEventArgs args, object parameter)
        {
            // Releases the token first, so one dialog session applies at most once.
            _eventAggregator.GetEvent<AxisRangeEvents>().Unsubscribe(CustomAxisToken);
            if (args.IsCreated)
            {
                AxisRangeSettingsViewModel axisRange = sender as AxisRangeSettingsViewModel;
                // The parameter is the string passed when the dialog opened. A value naming
                // neither axis changes nothing, but the chart is still refreshed.
                if (parameter.ToString() == "PrimaryAxis")
                {
                    // All three fields empty sets the stored range to null, and CustomAxisRange
                    // then opens with unseeded fields. If any field has text, a new AxisRange
                    // keeps all three values as entered, empty ones included. For example,
                    // MinValue "0" with an empty MaxValue and Interval stores a range with only
                    // MinValue set.
                    if (string.IsNullOrEmpty(axisRange.MinValue) && string.IsNullOrEmpty(axisRange.MaxValue) && string.IsNullOrEmpty(axisRange.Interval))
                    {
                        EjChart.PrimaryAxisRange = null;
                    }
                    else
                    {
                        EjChart.PrimaryAxisRange = new AxisRange();
                        EjChart.PrimaryAxisRange.MaxValue = axisRange.MaxValue;
                        EjChart.PrimaryAxisRange.MinValue = axisRange.MinValue;
                        EjChart.PrimaryAxisRange.Interval = axisRange.Interval;
                    }
                }
                else if (parameter.ToString() == "SecondaryAxis")
                {
                    // Same rule as the primary axis, applied to SecondaryAxisRange.
                    if (string.IsNullOrEmpty(axisRange.MinValue) && string.IsNullOrEmpty(axisRange.MaxValue) && string.IsNullOrEmpty(axisRange.Interval))
                    {
                        EjChart.SecondaryAxisRange = null;
                    }
                    else
                    {
                        EjChart.SecondaryAxisRange = new AxisRange();
                        EjChart.SecondaryAxisRange.MaxValue = axisRange.MaxValue;
                        EjChart.SecondaryAxisRange.MinValue = axisRange.MinValue;
                        EjChart.SecondaryAxisRange.Interval = axisRange.Interval;
                    }
                }
                // The refresh runs for every apply, including one whose parameter named neither
                // axis.
                this.EjChart.Refresh();
            }
        }
        #endregion
    }
}
