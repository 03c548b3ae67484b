/*
 * Drives the proportion chart customization window, opening modal dialogs for custom legends and
 * measure-based sorting and writing their results back to the wrapped chart. Each command fills a
 * dialog's view model from EjProportionChart, subscribes a one-shot handler on a Prism event
 * through the stored aggregator, then shows and disposes the dialog. The matching
 * ViewModel_ConditionExecuted overload unsubscribes itself and, only when the event reports
 * IsCreated, copies the confirmed values onto the chart and calls Refresh. The two subscription
 * tokens are the state shared between the opening and handling methods.
 */
using DashboardApplication.DesignLayout;
using DashboardApplication.Helpers;
using DashboardApplication.Modules.Controls;
using DashboardApplication.ViewModel.ChartCustomization;
using DashboardApplication.ViewModel.GridCustomization;
using DashboardApplication.Views.ChartCustomization;
using DashboardApplication.Views.GridCustomization;
using Prism.Events;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Serialization;
using System.Collections.ObjectModel;
using System.Linq;
using DashboardApplication.CustomControls;
using DashboardApplication.Localization;
using System.Windows;

namespace DashboardApplication.ViewModel.Customization
{
    /// <summary>
    /// Class for ProportionChart properties customization window view model
    /// </summary>
    public class ProportionChartPropertiesViewModel : ViewModelBase
    {
        /// <summary>
        /// Backing object for ControlsContainer
        /// </summary>
        private DashboardControlsContainer _controlsContainer;
        /// <summary>
        /// Gets or sets ControlsContainer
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

        /// <summary>
        /// Gets or sets CustomLegend Subscribe event for custom legend customization window
        /// </summary>
        private SubscriptionToken customLegendToken { get; set; }

        /// <summary>
        /// Gets or sets CustomLegend RelayCommand
        /// </summary>
        public RelayCommand CustomLegendCommand { get; set; }

        /// <summary>
        /// Backing object for the event aggregator
        /// </summary>
        private IEventAggregator _eventAggregator;

        /// <summary>
        /// Gets or sets GridSortingSubscription event for GridSorting customization window
        /// </summary>
        private SubscriptionToken GridSortingSubscription { get; set; }

        /// <summary>
        /// Gets or sets Sorting RelayCommand
        /// </summary>
        public RelayCommand SortingCommand { get; set; }

        /// <summary>
        /// Read when the instance is built, so Application.Current.MainWindow must already be a
        /// MainWindow by then; both dialogs are created with this view model.
        /// </summary>
        MainWindowViewModel mainWindowViewModel = (Application.Current.MainWindow as MainWindow).ViewModel;
        /// <summary>
        /// Stores the aggregator used for both dialogs' completion events and wires each command to
        /// its dialog-opening method.
        /// </summary>
        public ProportionChartPropertiesViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            SortingCommand = new RelayCommand(MeasureSorting);
            CustomLegendCommand = new RelayCommand(CustomLegendSetting);
        }
        /// <summary>
        /// Backing object for EjProportionChart
        /// </summary>
        private DashboardEjProportionChart _ejProportionChart;
        /// <summary>
        /// Gets or sets EjProportionChart
        /// </summary>
        public DashboardEjProportionChart EjProportionChart
        {
            get
            {
                return _ejProportionChart;
            }
            set
            {
                _ejProportionChart = value;
                OnPropertyChanged("EjProportionChart");
            }
        }

        /// <summary>
        /// Backing object for HierarchyVisibility
        /// </summary>
        private System.Windows.Visibility _hierarchyVisibility;
        /// <summary>
        /// Gets or sets HierarchyVisibility
        /// </summary>
        public System.Windows.Visibility HierarchyVisibility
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
        /// Perform the CustomLegendSettingsWindow execution and customization
        /// </summary>
        /// <param name="sender">Indicates the command parameter</param>
        private void CustomLegendSetting(object sender)
        {
            var _customLegend = new CustomLegendSettings(mainWindowViewModel);
            _customLegend.ViewModel.IsGeneralCustomLegend = this.EjProportionChart.IsGeneralCustomLegend;
            _customLegend.ViewModel.IsOkButtonEnable = true;
            // Legends are cloned into a new collection, so edits made in the dialog stay off the
            // chart until a created event hands the collection back.
            _customLegend.ViewModel.ChartColumnName = new ObservableCollection<CustomLegend>(EjProportionChart.CustomLegends
                .Select(i => (CustomLegend)i.Clone()).ToList());
            // Removing the previous token first keeps repeated openings from stacking handlers
            // that would each fire on one event.
            _eventAggregator.GetEvent<CustomLegendEvents>().Unsubscribe(customLegendToken);
            customLegendToken = _eventAggregator.GetEvent<CustomLegendEvents>().Subscribe(i =>
            {
                // The lambda captures this dialog's view model, from which the handler reads the
                // edited legends.
                ViewModel_ConditionExecuted(_customLegend.ViewModel, i);
            });

            // ShowDialog blocks until the dialog closes, and the dialog is disposed right after;
            // if no event arrived, the subscription stays until the next opening removes it.
            _customLegend.ShowDialog();
            _customLegend.Dispose();
        }

        private void MeasureSorting(object sender)
        {
            var _measureSorting = new EjGridMeasureBasedSortSettings(mainWindowViewModel);
            // The dialog starts from the chart's current sort settings and its measure and
            // dimension lists.
            _measureSorting.ViewModel.MeasureCollection = this.EjProportionChart.Measures;
            _measureSorting.ViewModel.SelectedMeasureIndex = EjProportionChart.SortingSelectedIndex;
            _measureSorting.ViewModel.SelectedMeasure = EjProportionChart.SortingMeasure;
            _measureSorting.ViewModel.SelectedSortType = EjProportionChart.SortType;
            _measureSorting.ViewModel.SelectedDimension = EjProportionChart.SortingDimensionName;
            _measureSorting.ViewModel.DimensionCollection = EjProportionChart.DimensionList;
            _eventAggregator.GetEvent<GridSortingExecution>().Unsubscribe(GridSortingSubscription);
            GridSortingSubscription = _eventAggregator.GetEvent<GridSortingExecution>().Subscribe(i =>
            {
                ViewModel_ConditionExecuted(_measureSorting.ViewModel, i);
            });

            _measureSorting.ShowDialog();
            _measureSorting.Dispose();
        }

        /// <summary>
        /// Event executes when assigns configured custom legend
        /// </summary>
        /// <param name="sender">Indicates the CustomLegendSettingsViewModel</param>
        /// <param name="args">Indicates the CustomLegendEventArgs</param>
        private void ViewModel_ConditionExecuted(object sender, CustomLegendEventArgs args)
        {
            // Unsubscribing first makes this handler run at most once per opened dialog, whether
            // or not the legend was created.
            _eventAggregator.GetEvent<CustomLegendEvents>().Unsubscribe(customLegendToken);
            if (args.IsCreated)
            {
                var viewModel = sender as CustomLegendSettingsViewModel;

                this.EjProportionChart.IsCustomLegend = true;
                // The dialog's collection, holding the clones edited there, replaces the chart's
                // legends, and the custom legend flag is switched on before the redraw.
                this.EjProportionChart.CustomLegends = viewModel.ChartColumnName;
                this.EjProportionChart.Refresh();
            }
        }

        private void ViewModel_ConditionExecuted(object sender, GridSortingEventArgs args)
        {
            // Same one-shot pattern as the legend handler; a cancelled dialog leaves the chart's
            // sorting untouched.
            _eventAggregator.GetEvent<GridSortingExecution>().Unsubscribe(GridSortingSubscription);
            if (args.IsCreated)
            {
                var viewModel = sender as EjGridSortingSettingsViewModel;
                // Only the selected measure, its index, the sort type and the dimension name are
                // copied back; the measure and dimension lists are not.
                EjProportionChart.SortingMeasure = viewModel.SelectedMeasure;
                EjProportionChart.SortingSelectedIndex = viewModel.SelectedMeasureIndex;
                EjProportionChart.SortType = viewModel.SelectedSortType;
                EjProportionChart.SortingDimensionName = viewModel.SelectedDimension;
                EjProportionChart.Refresh();
            }
        }
    }
}
