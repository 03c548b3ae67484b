/*
 * Backs the property panel of a grid widget. It exposes the KPI columns of the grid's report and
 * opens modal dialogs to add, edit, delete, format and filter those KPI columns, and to edit
 * template columns, sorting, text alignment and summary rows. Each dialog launcher first drops any
 * earlier subscription, then subscribes a lambda to a Prism event, keeping the token in a
 * property. The lambda captures the new dialog's view model and passes it to a handler. The
 * launcher then shows the dialog modally and disposes it. Most handlers unsubscribe first, then
 * write the dialog's result into the report or grid and refresh it. They then tell the designer
 * that the active columns changed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using DashboardApplication.Helpers;
using DashboardApplication.Modules.Controls;
using Newtonsoft.Json;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Data.Common;
using DashboardApplication.Views.GridCustomization;
using DashboardApplication.Views.Customization;
using System.Windows.Controls;
using DashboardApplication.ViewModel.GridCustomization;
using DashboardApplication.Views.UserControls;
using DashboardApplication.DesignLayout;
using DashboardApplication.DesignerLogManager;
using Prism.Events;
using DashboardApplication;

namespace DashboardApplication.ViewModel.Customization
{
    /// <summary>
    /// Bindable view model. The grid it works on is supplied through the EjGrid property, and every
    /// command handler reads that grid, so EjGrid must be set before any command runs.
    /// </summary>
    public class EjGridPropertiesViewModel: ViewModelBase
    {
        /// <summary>
        /// Field initializers run once, at construction. Outside a running WPF application both
        /// fields stay null, and every dialog below is built with that captured main window view
        /// model.
        /// </summary>
        MainWindowViewModel mainWindowViewModel = Application.Current != null ? ((MainWindow)Application.Current.MainWindow).ViewModel : null;
        /// <summary>
        /// Holds the main window only when it really is a MainWindow. Unlike the handlers,
        /// DeleteKpiElements null-checks this before notifying the designer.
        /// </summary>
        MainWindow mainWindow = Application.Current != null && Application.Current.MainWindow is MainWindow ? (Application.Current.MainWindow as MainWindow) : null;

        #region PrivateFields
        private DashboardControlsContainer _controlsContainer;        
        private DashboardEjGrid _ejGrid;
        private ObservableCollection<SchemaInfo> _kpiElements;
        private KpiColumn _seletedKpiItem;
        private SchemaInfo _seletedKpiSchemaItem;
        private IEventAggregator _eventAggregator;
        private Visibility _hierarchyVisibility;
        private Visibility _enableGroupingVisibility;
        #endregion

        #region EventTokens
        /// <summary>
        /// Each token below records the latest subscription for one event, so that the next launch
        /// or the handler itself can remove exactly that subscription.
        /// </summary>
        public MeasureFilterViewModel measureFilterViewModel { get; set; }
        SubscriptionToken measureFilterToken { get; set; }
        SubscriptionToken GridTemplateColumnSubscription { get; set; }
        SubscriptionToken MeasureFormatExecutionSubscription { get; set; }
        SubscriptionToken GridDeltaSubscription { get; set; }
        SubscriptionToken GridSortingSubscription { get; set; }
        SubscriptionToken resetToken { get; set; }
        #endregion

        #region ConstructorDeclaration
        /// <summary>
        /// Only builds commands here; no grid is bound yet. SetKpiColumnElements first runs when
        /// EjGrid is assigned.
        /// </summary>
        public EjGridPropertiesViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            KpiFormatChangeCommand = new RelayCommand(ChangeKpiFormat);
            KpiFilterCommand = new RelayCommand(KpiMeasureFilter);
            TemplateCommand = new RelayCommand(GridTemplateColumn);
            SortingCommand = new RelayCommand(MeasureSorting);
            KpiAddCommand = new RelayCommand(AddKpiElements);
            TextAlignmentCommand = new RelayCommand(GridTextAlignemnt);
            KpiEditCommand = new RelayCommand(EditKpiElements);
            KpiDeleteCommand = new RelayCommand(DeleteKpiElements);
            SummaryRowsCustomizeCommand = new RelayCommand(CustomizeSummaryRowElements);
        }
        #endregion

        #region PublicPrpoerties
        /// <summary>
        /// Opens the summary row editor on the current grid. Logging parameters are only staged,
        /// and LogEvent only called, when debug logging is enabled.
        /// </summary>
        private void CustomizeSummaryRowElements(object sender)
        {
            // ParameterDictionary is filled before LogEvent in this call, which is the order used
            // for every logged action in this class.
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                EventLogger.ParameterDictionary.Add("Widget name", EjGrid.DisplayName);
                EventLogger.LogEvent("Customize summary rows button is clicked", EventLogger.Module.GridSummaryRowEditor);
            }
            GridSummaryRowEditor gridsummaryrow = new GridSummaryRowEditor(EjGrid);
            gridsummaryrow.ShowDialog();
        }


        /// <summary>
        /// Hands the grid itself to the alignment dialog. No event subscription is made, so any
        /// changes are applied by the dialog, not by a handler here.
        /// </summary>
        private void GridTextAlignemnt(object obj)
        {
            GridColumnTextAlignment gridcoltxtalign = new GridColumnTextAlignment(EjGrid);
            gridcoltxtalign.ShowDialog();
        }

        /// <summary>
        /// Visibility flags for panel sections, raised to the view on every set, even when the
        /// value is unchanged.
        /// </summary>
        public Visibility HierarchyVisibility
        {
            get { return _hierarchyVisibility; }
            set
            {
                _hierarchyVisibility = value;
                this.OnPropertyChanged("HierarchyVisibility");
            }
        }


        public Visibility EnableGroupingVisibility
        {
            get { return _enableGroupingVisibility; }
            set
            {
                _enableGroupingVisibility = value;
                this.OnPropertyChanged("EnableGroupingVisibility");
            }
        }

        public DashboardControlsContainer ControlsContainer
        {
            get { return _controlsContainer; }
            set
            {
                _controlsContainer = value;
                OnPropertyChanged("ControlsContainer");
            }
        }

        /// <summary>
        /// Setting the grid reloads KpiElements before PropertyChanged is raised, so bindings that
        /// react to "EjGrid" already see the new grid's KPI list.
        /// </summary>
        public DashboardEjGrid EjGrid
        {
            get { return _ejGrid; }
            set
            {
                _ejGrid = value;
                // If the grid has no data engine or its report is not found, KpiElements keeps
                // whatever list the previous grid left in it.
                SetKpiColumnElements();
                OnPropertyChanged("EjGrid");
            }
        }        

        public RelayCommand KpiAddCommand { get; set; }
        public RelayCommand KpiDeleteCommand { get; set; }
        public RelayCommand SummaryRowsCustomizeCommand { get; set; }
        public RelayCommand KpiEditCommand { get; set; }
        /// <summary>
        /// The setter is private. The list normally holds the same collection object as the
        /// report's KpiElements, so Add and Remove on the report show up in the bound list without
        /// reassignment.
        /// </summary>
        public ObservableCollection<SchemaInfo> KpiElements
        {
            get { return _kpiElements; }
            private set
            {
                _kpiElements = value;
                OnPropertyChanged("KpiElements");
            }
        }

        public RelayCommand KpiFilterCommand { get; set; }
        public RelayCommand KpiFormatChangeCommand { get; set; }
        /// <summary>
        /// Unlike the other properties, this setter raises no change notification.
        /// </summary>
        public KpiColumn SelectedKpiItem
        {
            get { return _seletedKpiItem; }
            set
            {
                _seletedKpiItem = value;
            }
        }
        /// <summary>
        /// The KPI row chosen in the panel. Format, filter, edit and delete all act on this item,
        /// and the edit handler later removes it from the report by reference.
        /// </summary>
        public SchemaInfo SelectedKpiSchemaItem 
        {
            get { return _seletedKpiSchemaItem; }
            set 
            {
                _seletedKpiSchemaItem = value;
                this.OnPropertyChanged("SelectedKpiSchemaItem");
            }
        }
        public RelayCommand SortingCommand { get; set; }
        public RelayCommand TextAlignmentCommand { get; set; }
        public RelayCommand TemplateCommand { get; set; } 
        #endregion

        #region PublicMethods
        /// <summary>
        /// Opens the KPI column dialog in create mode. The dialog is given the report whose name
        /// equals the grid's Tag string, and ViewModel_ConditionExecuted appends the result to that
        /// report.
        /// </summary>
        private void AddKpiElements(object sender)
        {
            EjGridDelta _deltakpi = new EjGridDelta(mainWindowViewModel);
            if (_deltakpi != null)
            {
                EventLogger.LogEvent("Add KPI columns is clicked", EventLogger.Module.WidgetProperty);
                // ConnectionType and GridReport are set before the selections, so the dialog can
                // build GridColumnCollection from the report.
                _deltakpi.ViewModel.ConnectionType = EjGrid.DataEngine.ConnectionType; 
                _deltakpi.ViewModel.GridReport = EjGrid.CurrentDashboardReport.Reports.FindReportByName(EjGrid.Tag.ToString());
                // When the report offers columns, the actual and target columns both default to
                // the first one. For example, with columns [Sales, Target], both start as Sales
                // until the user changes one.
                if (_deltakpi.ViewModel.GridColumnCollection != null && _deltakpi.ViewModel.GridColumnCollection.Count > 0)
                {
                    _deltakpi.ViewModel.SelectedActualColumn = _deltakpi.ViewModel.GridColumnCollection.First();
                    _deltakpi.ViewModel.SelectedTargetColumn = _deltakpi.ViewModel.GridColumnCollection.First();
                }
                // Removes any subscription left by an earlier add or edit dialog, so that one
                // publication of the event reaches only the dialog now opening.
                _eventAggregator.GetEvent<GridDeltaExecution>().Unsubscribe(GridDeltaSubscription);
                GridDeltaSubscription = _eventAggregator.GetEvent<GridDeltaExecution>().Subscribe(i =>
                {
                    // The lambda captures this dialog's view model and passes it as sender. The
                    // GridDeltaEventArgs payload picks the delta overload of
                    // ViewModel_ConditionExecuted.
                    ViewModel_ConditionExecuted(_deltakpi.ViewModel, i);
                });
                // ShowDialog blocks until the dialog closes, so the handler runs while the dialog
                // is still open, before Dispose.
                _deltakpi.ShowDialog();
                _deltakpi.Dispose();
            }
        }

        /// <summary>
        /// Opens the number format dialog for the selected KPI column and copies its current
        /// settings in. Nothing happens when no KPI row is selected.
        /// </summary>
        private void ChangeKpiFormat(object sender)
        {
            // The null check covers only the selected item. FormatProperties, its separators,
            // Culture and KpiInfo are read below without checks, so they must all be present.
            if (_seletedKpiSchemaItem != null)
            {
                if (EventLogger.EventLog.IsDebugEnabled)
                {
                    if (_seletedKpiSchemaItem.KpiInfo != null)
                    {
                        EventLogger.ParameterDictionary.Add("Display Name", _seletedKpiSchemaItem.KpiInfo.DisplayName);
                        EventLogger.ParameterDictionary.Add("Display expression", _seletedKpiSchemaItem.KpiInfo.DisplayExpression);
                    }
                    EventLogger.LogEvent("KPI column formatting is selected", EventLogger.Module.WidgetProperty);
                }
                ChangeMeasureFormatUC measureFormat = new ChangeMeasureFormatUC(mainWindowViewModel);
                // Negative format and prefix/suffix options are hidden for KPI columns, and
                // ViewModel_MeasureFormatChanged never reads them back.
                measureFormat.ViewModel.NegativeFormatVisibility = Visibility.Collapsed;
                measureFormat.ViewModel.PrefixSuffixVisibility = Visibility.Collapsed;
                measureFormat.ViewModel.MeasureFormat = SelectedKpiSchemaItem.FormatProperties.FormatType;
                measureFormat.ViewModel.MeasureUnit = SelectedKpiSchemaItem.FormatProperties.Unit;
                measureFormat.ViewModel.Precision = SelectedKpiSchemaItem.FormatProperties.DecimalPoints;
                // Culture is stored as a name string and turned back into a CultureInfo here. The
                // handler stores SelectedCulture.Name, so the values round-trip, for example
                // "de-DE" to a German culture and back to "de-DE".
                measureFormat.ViewModel.SelectedCulture = CultureInfo.CreateSpecificCulture(SelectedKpiSchemaItem.FormatProperties.Culture);
                // The comparison flag is off while DecimalSymbol is assigned and on again before
                // GroupingSymbol is assigned. Keep these four assignments in this order.
                measureFormat.ViewModel.EnableDecimalGroupingComaprision = false;
                measureFormat.ViewModel.DecimalSymbol = SelectedKpiSchemaItem.FormatProperties.DecimalSeparator.AliasValue;
                measureFormat.ViewModel.EnableDecimalGroupingComaprision = true;
                measureFormat.ViewModel.GroupingSymbol = SelectedKpiSchemaItem.FormatProperties.GroupSeparator.AliasValue;
                // Replaces any earlier format subscription. ViewModel_MeasureFormatChanged
                // unsubscribes this token again when it runs.
                _eventAggregator.GetEvent<MeasureFormatChangeExecution>().Unsubscribe(MeasureFormatExecutionSubscription);
                MeasureFormatExecutionSubscription = _eventAggregator.GetEvent<MeasureFormatChangeExecution>().Subscribe(i =>
                {
                    ViewModel_MeasureFormatChanged(measureFormat.ViewModel, i);
                });
                // IsFromKpiFormat is set only for Variation and VariationPercent KPIs. Other
                // calculation types leave the flag at the dialog's default.
                if (SelectedKpiSchemaItem.KpiInfo.KpiCalculationType == DeltaCalculationType.VariationPercent || SelectedKpiSchemaItem.KpiInfo.KpiCalculationType == DeltaCalculationType.Variation)
                {
                    measureFormat.ViewModel.IsFromKpiFormat = true;
                }
                // The format handler writes into SelectedKpiSchemaItem, so the selection has to
                // stay the same while this dialog is open.
                measureFormat.ShowDialog();
                measureFormat.Dispose();
            }
        }

        /// <summary>
        /// Removes the selected KPI column from the report named by the grid's Tag. Because
        /// KpiElements shares that collection, the panel list loses the row as well.
        /// </summary>
        private void DeleteKpiElements(object sender)
        {
            RelationalReport activeReport = this.EjGrid.CurrentDashboardReport.Reports.FindReportByName(this.EjGrid.Tag.ToString());
            EjGridDelta deltakpi = new EjGridDelta(mainWindowViewModel);
            if (deltakpi != null)
            {
                if (EventLogger.EventLog.IsDebugEnabled)
                {
                    EventLogger.ParameterDictionary.Add("Delta mapping name", Convert.ToString(SelectedKpiSchemaItem.KpiInfo.MappingName));
                    EventLogger.ParameterDictionary.Add("Display Expression", Convert.ToString(SelectedKpiSchemaItem.KpiInfo.DisplayExpression));
                    EventLogger.ParameterDictionary.Add("Display Name", Convert.ToString(SelectedKpiSchemaItem.KpiInfo.DisplayName));
                    EventLogger.ParameterDictionary.Add("Selected Column Type", Convert.ToString(SelectedKpiSchemaItem.KpiInfo.ColumnType));
                    EventLogger.ParameterDictionary.Add("Selected Indication", Convert.ToString(SelectedKpiSchemaItem.KpiInfo.Indication));
                    EventLogger.ParameterDictionary.Add("Set Background", Convert.ToString(SelectedKpiSchemaItem.KpiInfo.SetBackground));
                    EventLogger.LogEvent("Delete KPI column is deleted", EventLogger.Module.WidgetProperty);
                }
                // The report's list is changed directly, and no dialog is shown. The grid is
                // refreshed right after, so the removed column disappears at once.
                activeReport.KpiElements.Remove(SelectedKpiSchemaItem);
                // Drops any pending delta subscription, so a later publication of that event
                // cannot add a column to this grid.
                _eventAggregator.GetEvent<GridDeltaExecution>().Unsubscribe(GridDeltaSubscription);
                this.EjGrid.Refresh();
                // This is the only place in the class that null-checks the main window and
                // designer before notifying about changed columns.
                if (this.mainWindow != null && this.mainWindow.DashboardDesigner != null)
                {
                    this.mainWindow.DashboardDesigner.NotifyActiveColumnChanged(this.EjGrid.DataEngine, this.EjGrid.CurrentDashboardReport, null);
                }
            }
        }

        /// <summary>
        /// Opens the KPI column dialog in edit mode, filled from the selected KPI. The edit handler
        /// then swaps the old schema item for the dialog's result.
        /// </summary>
        private void EditKpiElements(object sender)
        {
            EjGridDelta deltaedit = new EjGridDelta(mainWindowViewModel);
            if (deltaedit != null)
            {
                if (EventLogger.EventLog.IsDebugEnabled)
                {
                    EventLogger.ParameterDictionary.Add("Connection Type", Convert.ToString(EjGrid.DataEngine.ConnectionType));
                    EventLogger.ParameterDictionary.Add("Delta mapping name", Convert.ToString(SelectedKpiSchemaItem.KpiInfo.MappingName));
                    EventLogger.ParameterDictionary.Add("Display Expression", Convert.ToString(SelectedKpiSchemaItem.KpiInfo.DisplayExpression));
                    EventLogger.ParameterDictionary.Add("Display Name", Convert.ToString(SelectedKpiSchemaItem.KpiInfo.DisplayName));
                    EventLogger.ParameterDictionary.Add("Selected Column Type", Convert.ToString(SelectedKpiSchemaItem.KpiInfo.ColumnType));
                    EventLogger.ParameterDictionary.Add("Selected Indication", Convert.ToString(SelectedKpiSchemaItem.KpiInfo.Indication));
                    EventLogger.ParameterDictionary.Add("Selected Value Type", Convert.ToString(SelectedKpiSchemaItem.KpiInfo.KpiCalculationType));
                    EventLogger.ParameterDictionary.Add("Set Background", Convert.ToString(SelectedKpiSchemaItem.KpiInfo.SetBackground));
                    EventLogger.LogEvent("Edit KPI column is selected", EventLogger.Module.WidgetProperty);
                }
                deltaedit.ViewModel.GridReport = EjGrid.CurrentDashboardReport.Reports.FindReportByName(EjGrid.Tag.ToString());
                deltaedit.ViewModel.ConnectionType = EjGrid.DataEngine.ConnectionType;
                deltaedit.ViewModel.IsToEdit = true;
                // Columns are matched by unique name. FirstOrDefault leaves the selection null
                // when the stored actual or target column no longer exists in the report.
                deltaedit.ViewModel.SelectedActualColumn = deltaedit.ViewModel.GridColumnCollection.FirstOrDefault(i => i.UniqueColumnName == SelectedKpiSchemaItem.KpiInfo.ActualColumn.UniqueColumName);
                deltaedit.ViewModel.SelectedTargetColumn = deltaedit.ViewModel.GridColumnCollection.FirstOrDefault(i => i.UniqueColumnName == SelectedKpiSchemaItem.KpiInfo.TargetColumn.UniqueColumName);
                deltaedit.ViewModel.SelectedValueType = SelectedKpiSchemaItem.KpiInfo.KpiCalculationType;
                deltaedit.ViewModel.SelectedIndication = SelectedKpiSchemaItem.KpiInfo.Indication;
                deltaedit.ViewModel.SelectedColumnType = SelectedKpiSchemaItem.KpiInfo.ColumnType;
                deltaedit.ViewModel.SetBackground = SelectedKpiSchemaItem.KpiInfo.SetBackground;
                deltaedit.ViewModel.DisplayName = SelectedKpiSchemaItem.KpiInfo.DisplayName; 
                deltaedit.ViewModel.DisplayExpression = SelectedKpiSchemaItem.KpiInfo.DisplayExpression;
                deltaedit.ViewModel.FormatProperties = SelectedKpiSchemaItem.FormatProperties;
                // Measure filter state goes to the dialog so the filter survives the edit. The
                // filter details themselves are only passed when IsMeasureFilter is true.
                deltaedit.ViewModel.IsMeasureFilter= SelectedKpiSchemaItem.IsMeasureFilter;
                deltaedit.ViewModel.EditDeltaName = SelectedKpiSchemaItem.UniqueColumnName;
                // Sender is the command parameter. Only when it is the properties window does the
                // dialog receive the grid's display names; otherwise that collection is left
                // unset.
                EjGridPropertiesWindow configwin = sender as EjGridPropertiesWindow;
                if (configwin != null)
                {
                    deltaedit.ViewModel.GridEditColumnCollection = configwin.ViewModel.EjGrid.DisplayNames;
                }
                if (SelectedKpiSchemaItem.IsMeasureFilter)
                {
                    deltaedit.ViewModel.MeasureFilterInfo = SelectedKpiSchemaItem.FilterInfo.MeasureFilterInfo;
                }
                // Reuses the same token as the add flow. Unsubscribing first keeps an earlier add
                // subscription from also firing for this edit.
                _eventAggregator.GetEvent<GridDeltaExecution>().Unsubscribe(GridDeltaSubscription);
                GridDeltaSubscription = _eventAggregator.GetEvent<GridDeltaExecution>().Subscribe(i =>
                {
                    ViewModel_EditConditionExecuted(deltaedit.ViewModel, i);
                });
                deltaedit.ShowDialog();
                deltaedit.Dispose();
            }
        }

        /// <summary>
        /// Opens the template column dialog, but only if the grid has a data engine and its report
        /// can be found by Tag. Otherwise the command does nothing.
        /// </summary>
        private void GridTemplateColumn(object sender)
        {
            if (EjGrid.DataEngine != null && EjGrid.CurrentDashboardReport.Reports.FindReportByName(EjGrid.Tag.ToString()) != null)
            {
                if (EventLogger.EventLog.IsDebugEnabled)
                {
                    EventLogger.ParameterDictionary.Add("Widget display name", EjGrid.DisplayName);
                    EventLogger.LogEvent("Template column window is opened", EventLogger.Module.WidgetProperty);
                }
                GridTemplateColumn template = new GridTemplateColumn(mainWindowViewModel);
                template.ViewModel.ConnectionType = EjGrid.DataEngine.ConnectionType;
                // The dialog receives the grid's current template collection. On success the
                // handler assigns the dialog's OriginalTemplateCollection back to
                // EjGrid.TemplateColumns.
                template.ViewModel.OriginalTemplateCollection = EjGrid.TemplateColumns;
                template.ViewModel.GridReport = EjGrid.CurrentDashboardReport.Reports.FindReportByName(EjGrid.Tag.ToString());
                template.ViewModel.GridItemSourceTable = EjGrid.ItemsSource;
                // Template results come through a separate event and token from KPI results, so a
                // template dialog and a KPI dialog do not cancel each other's subscriptions.
                _eventAggregator.GetEvent<GridTemplateColumnExecution>().Unsubscribe(GridTemplateColumnSubscription);
                GridTemplateColumnSubscription = _eventAggregator.GetEvent<GridTemplateColumnExecution>().Subscribe(i =>
                {
                    ViewModel_ConditionExecuted(template.ViewModel, i);
                });
                template.ShowDialog();
                template.Dispose();
            }
        }

        /// <summary>
        /// Opens the measure filter dialog for the selected KPI column. Two subscriptions are made:
        /// one for applying the filter and one for the Reset button, which clears the dialog's
        /// values.
        /// </summary>
        private void KpiMeasureFilter(object sender)
        {
            if (_seletedKpiSchemaItem != null)
            {
                if (EventLogger.EventLog.IsDebugEnabled)
                {
                    if (SelectedKpiSchemaItem.KpiInfo != null)
                    {
                        EventLogger.ParameterDictionary.Add("KPI Info", JsonConvert.SerializeObject(SelectedKpiSchemaItem.KpiInfo, Newtonsoft.Json.Formatting.None, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }));
                    }
                    EventLogger.LogEvent("KPI measure filter window is opened", EventLogger.Module.WidgetProperty);
                }
                MeasureFilter filterMeasure = new MeasureFilter(mainWindowViewModel);
                // Defaults mean "equals, no value". They are overwritten below when the KPI
                // already carries a filter.
                filterMeasure.ViewModel.SelectedConditionMeasure = "=";
                filterMeasure.ViewModel.SelectedValue = null;
                filterMeasure.fieldName.Text = SelectedKpiSchemaItem.KpiInfo.DisplayName;
                // Each open replaces the previous apply and reset subscriptions. The apply handler
                // unsubscribes its own token only on the applied path.
                _eventAggregator.GetEvent<MeasureFilterExecutedEvents>().Unsubscribe(measureFilterToken);
                measureFilterToken = _eventAggregator.GetEvent<MeasureFilterExecutedEvents>().Subscribe(i =>
                {
                    ViewModel_MeasureFilterExecuted(filterMeasure.ViewModel, i);
                });
                _eventAggregator.GetEvent<ResetButtonClickEvents>().Unsubscribe(resetToken);
                resetToken = _eventAggregator.GetEvent<ResetButtonClickEvents>().Subscribe(i =>
                {
                    ViewModel_ResetButtonClick(filterMeasure.ViewModel, i);
                });

                // Pre-fills the dialog from an existing filter. The condition enum goes through
                // GetMeasureConditionString, and values are formatted with the invariant culture
                // to match how ViewModel_MeasureFilterExecuted parses them.
                if (SelectedKpiSchemaItem.IsMeasureFilter && SelectedKpiSchemaItem.FilterInfo.MeasureFilterInfo != null)
                {
                    filterMeasure.ViewModel.SelectedConditionMeasure = mainWindowViewModel.GetMeasureConditionString(SelectedKpiSchemaItem.FilterInfo.MeasureFilterInfo.Conditions);
                    // Expects at least one stored value whenever a filter exists. The apply
                    // handler always stores one, and two for Between.
                    filterMeasure.ViewModel.SelectedValue = SelectedKpiSchemaItem.FilterInfo.MeasureFilterInfo.Values[0].ToString(CultureInfo.InvariantCulture);
                    // A second value appears only for two-bound conditions. For example, Between
                    // 10 and 20 is stored as Values [10, 20] and fills both boxes.
                    if (SelectedKpiSchemaItem.FilterInfo.MeasureFilterInfo.Values.Count > 1)
                    {
                        filterMeasure.ViewModel.SelectedValue2 = SelectedKpiSchemaItem.FilterInfo.MeasureFilterInfo.Values[1].ToString(CultureInfo.InvariantCulture);
                    }
                    // Reset becomes available only when a filter already exists.
                    filterMeasure.ViewModel.ResetEnabled = true;
                }
                filterMeasure.ShowDialog();
                filterMeasure.Dispose();
            }
        }

        /// <summary>
        /// Opens the measure-based sort dialog with the grid's measures, dimensions and current
        /// sort choice. Unlike most launchers it logs without checking the debug level.
        /// </summary>
        private void MeasureSorting(object sender)
        {
            EjGridMeasureBasedSortSettings measureSorting = new EjGridMeasureBasedSortSettings(mainWindowViewModel);
            EventLogger.LogEvent("grid measure sorting window is opened", EventLogger.Module.WidgetProperty);
            // The dialog gets the grid's own lists, so the chosen measure and dimension are names
            // taken from them.
            measureSorting.ViewModel.MeasureCollection = EjGrid.SortedColumnList;
            measureSorting.ViewModel.DimensionCollection = EjGrid.DimensionList;
            measureSorting.ViewModel.SelectedMeasure = EjGrid.GridSortingMeasureName;
            measureSorting.ViewModel.SelectedDimension = EjGrid.GridSortingDimensionName;
            measureSorting.ViewModel.SelectedSortType = EjGrid.SortType;
            // Replaces any earlier sort subscription. The GridSortingEventArgs payload picks the
            // sorting overload of ViewModel_ConditionExecuted.
            _eventAggregator.GetEvent<GridSortingExecution>().Unsubscribe(GridSortingSubscription);
            GridSortingSubscription = _eventAggregator.GetEvent<GridSortingExecution>().Subscribe(i =>
            {
                ViewModel_ConditionExecuted(measureSorting.ViewModel, i);
            });
            measureSorting.ShowDialog();
            measureSorting.Dispose();
        }
        #endregion

        #region PrivateMethods
        /// <summary>
        /// Points KpiElements at the KPI collection of the report whose name equals the grid's Tag
        /// string. It needs a grid with a data engine, and Tag must be non-null.
        /// </summary>
        private void SetKpiColumnElements()
        {
            if (EjGrid != null && EjGrid.DataEngine != null)
            {
                RelationalReport activeReport = EjGrid.CurrentDashboardReport.Reports.FindReportByName(EjGrid.Tag.ToString());
                if (activeReport != null)
                {
                    // The report's collection object is exposed as is, so later Add and Remove
                    // calls on activeReport.KpiElements elsewhere in this class reach the UI.
                    KpiElements = activeReport.KpiElements;
                }
            }
        }

        #region EventHandler
        /// <summary>
        /// Applies the template column dialog's result. It unsubscribes first, so one publication
        /// is handled only once, even when the dialog was cancelled.
        /// </summary>
        private void ViewModel_ConditionExecuted(object sender, GridTemplateColumnEventArgs args)
        {
            // Sender is the view model captured by the lambda in GridTemplateColumn, not the
            // object that published the event.
            _eventAggregator.GetEvent<GridTemplateColumnExecution>().Unsubscribe(GridTemplateColumnSubscription);
            MainWindow mw = Application.Current.MainWindow as MainWindow;
            var viewModel = sender as GridTemplateColumnViewModel;
            if (args.IsCreated && viewModel != null)
            {
                if (EventLogger.EventLog.IsDebugEnabled)
                {
                    if (viewModel.SelectedColumn != null)
                    {
                        EventLogger.ParameterDictionary.Add("Selected Column", viewModel.SelectedColumn.Alias);
                    }
                    if (viewModel.GridColumnCollection != null && viewModel.GridColumnCollection.Count > 0)
                    {
                        EventLogger.ParameterDictionary.Add("GridColumn Settings", JsonConvert.SerializeObject(viewModel.GridColumnCollection, Newtonsoft.Json.Formatting.None, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }));
                    }
                    EventLogger.LogEvent("Template column changes are applied in the Grid", EventLogger.Module.WidgetProperty);
                }
                // Changes apply only when args.IsCreated is true. The designer is then notified so
                // other panels see the new column set.
                EjGrid.TemplateColumns = viewModel.OriginalTemplateCollection;
                if (mw.DashboardDesigner != null)
                {
                    mw.DashboardDesigner.NotifyActiveColumnChanged(EjGrid.DataEngine, EjGrid.CurrentDashboardReport, null);
                }
            }
        }

        /// <summary>
        /// Applies the sort dialog's result to the grid. The unsubscribe comes first, so cancel and
        /// apply both end this subscription.
        /// </summary>
        private void ViewModel_ConditionExecuted(object sender, GridSortingEventArgs args)
        {
            _eventAggregator.GetEvent<GridSortingExecution>().Unsubscribe(GridSortingSubscription);
            if (args.IsCreated)
            {
                EjGridSortingSettingsViewModel viewModel = sender as EjGridSortingSettingsViewModel;
                // For a non-Custom sort type, column elements that carry a custom sort are reset
                // to no sort and no sorting info, so the measure-based sort set below is the one
                // that applies.
                if (viewModel.SelectedSortType != BarChartSortType.Custom && EjGrid.CurrentDashboardReport != null && EjGrid.CurrentDashboardReport.ActiveReport != null &&
                    EjGrid.CurrentDashboardReport.ActiveReport.RowElements != null)
                {
                    EjGrid.CurrentDashboardReport.ActiveReport.ColumnElements.ForEach(i => 
                    {
                        if (i.IsCustomSortApplied)
                        {
                            i.IsCustomSortApplied = false;
                            i.SortingInfo = null;
                            i.SortDirection = SortDirection.None;
                        }
                    });
                }
                if (EventLogger.EventLog.IsDebugEnabled)
                {
                    if (viewModel != null)
                    {
                        EventLogger.ParameterDictionary.Add("Measure sorting", JsonConvert.SerializeObject(viewModel, Newtonsoft.Json.Formatting.None, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }));
                    }
                    EventLogger.LogEvent("Measure sorting settings are applied in Grid widget", EventLogger.Module.WidgetProperty);
                }
                // A non-Custom sort stores measure, dimension and type. For example, choosing
                // Sales by Region sets those two names plus the type before the refresh.
                if (viewModel.SelectedSortType != BarChartSortType.Custom)
                {
                    EjGrid.GridSortingMeasureName = viewModel.SelectedMeasure;
                    EjGrid.GridSortingDimensionName = viewModel.SelectedDimension;
                    EjGrid.SortType = viewModel.SelectedSortType;
                    EjGrid.Refresh();
                }
                else
                {
                    // A Custom sort clears the measure name but leaves the stored dimension name
                    // unchanged.
                    EjGrid.SortType = viewModel.SelectedSortType;
                    EjGrid.GridSortingMeasureName = null;
                    EjGrid.Refresh();
                }
            }
        }

        /// <summary>
        /// Appends the KPI column built by the add dialog to the grid's report. The report is
        /// looked up again by Tag on each call.
        /// </summary>
        private void ViewModel_ConditionExecuted(object sender, GridDeltaEventArgs args)
        {
            _eventAggregator.GetEvent<GridDeltaExecution>().Unsubscribe(GridDeltaSubscription);
            MainWindow mw = Application.Current.MainWindow as MainWindow;
            // Lookup and cast happen before the IsCreated check. The report is used only on the
            // success path, so a cancelled dialog changes nothing.
            Syncfusion.Dashboard.Base.Report.RelationalReport activeReport = this.EjGrid.CurrentDashboardReport.Reports.FindReportByName(this.EjGrid.Tag.ToString());
            EjGridDeltaViewModel viewModel = sender as EjGridDeltaViewModel;
            if (args.IsCreated && viewModel != null)
            {
                if (EventLogger.EventLog.IsDebugEnabled)
                {
                    EventLogger.ParameterDictionary.Add("Connection Type", Convert.ToString(viewModel.ConnectionType));
                    EventLogger.ParameterDictionary.Add("Delta mapping name", Convert.ToString(viewModel.DeltaMappingName));
                    EventLogger.ParameterDictionary.Add("Display Expression", Convert.ToString(viewModel.DisplayExpression));
                    EventLogger.ParameterDictionary.Add("Display Name", Convert.ToString(viewModel.DisplayName));
                    EventLogger.ParameterDictionary.Add("Selected Column Type", Convert.ToString(viewModel.SelectedColumnType));
                    EventLogger.ParameterDictionary.Add("Selected Indication", Convert.ToString(viewModel.SelectedIndication));
                    EventLogger.ParameterDictionary.Add("Selected Value Type", Convert.ToString(viewModel.SelectedValueType));
                    EventLogger.ParameterDictionary.Add("Set Background", Convert.ToString(viewModel.SetBackground));
                    EventLogger.LogEvent("KPI column changes are applied", EventLogger.Module.WidgetProperty);
                }
                // A new KpiSchema is appended at the end of the report's KPI list, so a new column
                // follows the existing ones.
                activeReport.KpiElements.Add(viewModel.KpiSchema);
                // Reassigns the same collection so that KpiElements raises PropertyChanged even
                // though the object has not changed.
                this.KpiElements = activeReport.KpiElements;
                this.EjGrid.Refresh();
                if (mw.DashboardDesigner != null)
                {
                    mw.DashboardDesigner.NotifyActiveColumnChanged(this.EjGrid.DataEngine, this.EjGrid.CurrentDashboardReport, null);
                }
            }
        }

        /// <summary>
        /// Completes an edit. It removes the KPI item that was selected when the edit began and
        /// appends the dialog's new schema in its place.
        /// </summary>
        private void ViewModel_EditConditionExecuted(object sender, GridDeltaEventArgs args)
        {
            _eventAggregator.GetEvent<GridDeltaExecution>().Unsubscribe(GridDeltaSubscription);
            MainWindow mw = Application.Current.MainWindow as MainWindow;
            Syncfusion.Dashboard.Base.Report.RelationalReport activeReport = this.EjGrid.CurrentDashboardReport.Reports.FindReportByName(this.EjGrid.Tag.ToString());
            EjGridDeltaViewModel viewModel = sender as EjGridDeltaViewModel;
            if (args.IsCreated && viewModel != null)
            {
                // Removal is by reference to the current selection. If the selection changed while
                // the dialog was open, a different item would be removed.
                activeReport.KpiElements.Remove(this._seletedKpiSchemaItem);
                // The edited column goes to the end of the list, so editing changes its position.
                // For example, editing the first of three KPIs makes it the third.
                activeReport.KpiElements.Add(viewModel.KpiSchema);
                this.EjGrid.Refresh();
                if (mw.DashboardDesigner != null)
                {
                    mw.DashboardDesigner.NotifyActiveColumnChanged(this.EjGrid.DataEngine, this.EjGrid.CurrentDashboardReport, null);
                }
            }
        }

        /// <summary>
        /// Turns the filter dialog's values into a fresh FilterColumn on the selected KPI. Any
        /// earlier filter object is replaced, not merged, and the dialog is closed on both paths.
        /// </summary>
        private void ViewModel_MeasureFilterExecuted(object sender, MeasureCustomizationEventArgs e)
        {
            MeasureFilterViewModel measurefilterviewmodel = (MeasureFilterViewModel)sender;
            if (e.IsCreated)
            {
                measurefilterviewmodel.ResetEnabled = true;
                // IsMeasureFilter is true unless Reset was clicked. After a reset it is true only
                // if a value was entered again. Example: reset, then Apply with an empty box gives
                // false.
                SelectedKpiSchemaItem.IsMeasureFilter = !measurefilterviewmodel.IsResetClicked ? true : !string.IsNullOrEmpty(measurefilterviewmodel.SelectedValue) ? true : false;
                // A new FilterColumn and MeasureFilters are built on each apply, so no condition
                // or value from an earlier filter is carried over.
                SelectedKpiSchemaItem.FilterInfo = new Syncfusion.Dashboard.Base.Filter.FilterColumn();
                SelectedKpiSchemaItem.FilterInfo.MeasureFilterInfo = new Syncfusion.Dashboard.Base.Filter.MeasureFilters();
                SelectedKpiSchemaItem.FilterInfo.MeasureFilterInfo.Values.Clear();
                SelectedKpiSchemaItem.FilterInfo.MeasureFilterInfo.Conditions = mainWindowViewModel.GetMeasureCondition(measurefilterviewmodel.SelectedConditionMeasure);
                SelectedKpiSchemaItem.FilterInfo.MeasureFilterInfo.Values.Add(Convert.ToDouble(measurefilterviewmodel.SelectedValue, CultureInfo.InvariantCulture));
                // Only Between stores a second bound. Every other condition keeps a single value.
                if (SelectedKpiSchemaItem.FilterInfo.MeasureFilterInfo.Conditions == Syncfusion.Dashboard.Base.Filter.NumberFilterOption.Between)
                {
                    SelectedKpiSchemaItem.FilterInfo.MeasureFilterInfo.Values.Add(Convert.ToDouble(measurefilterviewmodel.SelectedValue2, CultureInfo.InvariantCulture));
                }
                (Application.Current.MainWindow as MainWindow).DashboardDesigner.NotifyActiveColumnChanged(_ejGrid.DataEngine, _ejGrid.CurrentDashboardReport, null);
                // The apply subscription is removed only on this path. The cancel branch only
                // closes the window.
                _eventAggregator.GetEvent<MeasureFilterExecutedEvents>().Unsubscribe(measureFilterToken);
                if (EventLogger.EventLog.IsDebugEnabled)
                {
                    if (SelectedKpiSchemaItem.FilterInfo.MeasureFilterInfo != null)
                    {
                        EventLogger.ParameterDictionary.Add("Measure filter info", JsonConvert.SerializeObject(SelectedKpiSchemaItem.FilterInfo.MeasureFilterInfo, Newtonsoft.Json.Formatting.None, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }));
                    }
                    EventLogger.LogEvent("KPI mesaure filter applied", EventLogger.Module.WidgetProperty);
                }
                // Setting CloseWindow tells the dialog's view model to close itself. The handler
                // does not call Close directly.
                measurefilterviewmodel.CloseWindow = true;
            }
            else
            {
                measurefilterviewmodel.CloseWindow = true;
            }
        }

        /// <summary>
        /// Copies the format dialog's choices back into the selected KPI's FormatProperties and
        /// refreshes the grid. It unsubscribes first, so cancel also ends the subscription.
        /// </summary>
        private void ViewModel_MeasureFormatChanged(object sender, FieldCustomizationEventArgs e)
        {
            _eventAggregator.GetEvent<MeasureFormatChangeExecution>().Unsubscribe(MeasureFormatExecutionSubscription);
            ChangeMeasureFormatViewModel measureformat = sender as ChangeMeasureFormatViewModel;
            if (measureformat != null && e.IsCreated)
            {
                EventLogger.LogEvent("Measure format settings are applied in the grid widget KPI column", EventLogger.Module.WidgetProperty);
                SelectedKpiSchemaItem.FormatProperties.FormatType = measureformat.MeasureFormat;
                SelectedKpiSchemaItem.FormatProperties.Unit = measureformat.MeasureUnit;
                SelectedKpiSchemaItem.FormatProperties.DecimalPoints = measureformat.Precision;
                // The culture is stored by Name, which is the form ChangeKpiFormat feeds to
                // CreateSpecificCulture when the dialog reopens.
                SelectedKpiSchemaItem.FormatProperties.Culture = measureformat.SelectedCulture.Name;
                // Separators are rebuilt as new objects. CurrentValue is kept from the old
                // separator and only AliasValue takes the symbol chosen in the dialog.
                SelectedKpiSchemaItem.FormatProperties.DecimalSeparator = new Syncfusion.Dashboard.Base.Data.Separators() { CurrentValue = SelectedKpiSchemaItem.FormatProperties.DecimalSeparator.CurrentValue, AliasValue = measureformat.DecimalSymbol };
                SelectedKpiSchemaItem.FormatProperties.GroupSeparator = new Syncfusion.Dashboard.Base.Data.Separators() { CurrentValue = SelectedKpiSchemaItem.FormatProperties.GroupSeparator.CurrentValue, AliasValue = measureformat.GroupingSymbol };
                _ejGrid.Refresh();
            }
        }

        /// <summary>
        /// Runs when the filter dialog's Reset is clicked. It returns the dialog to "equals, no
        /// values", disables Reset, and sets IsResetClicked, which ViewModel_MeasureFilterExecuted
        /// reads when it decides IsMeasureFilter.
        /// </summary>
        private void ViewModel_ResetButtonClick(object sender, MeasureCustomizationEventArgs e)
        {
            (sender as MeasureFilterViewModel).ResetEnabled = false;
            (sender as MeasureFilterViewModel).IsResetClicked = true;
            (sender as MeasureFilterViewModel).SelectedValue = null;
            (sender as MeasureFilterViewModel).SelectedValue2 = null;
            (sender as MeasureFilterViewModel).SelectedConditionMeasure = "=";
        }
        #endregion
        #endregion
    }
}
