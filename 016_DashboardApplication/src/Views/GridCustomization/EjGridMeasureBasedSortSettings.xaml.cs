/*
 * Shows a modal dialog for measure-based grid sorting. The constructor binds an
 * EjGridSortingSettingsViewModel and subscribes to GridSortingExecution, whose publish closes the
 * window. It then shows or hides a dimension row depending on the main window's connection
 * provider. Dispose unsubscribes using the stored token.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using DashboardApplication.CustomControls;
using DashboardApplication.ViewModel;
using DashboardApplication.ViewModel.GridCustomization;
using Prism.Events;

namespace DashboardApplication.Views.GridCustomization
{
    /// <summary>
    /// Interaction logic for EjGridMeasureBasedSortSettings.xaml
    /// </summary>
    public partial class EjGridMeasureBasedSortSettings : DDModalWindow, IDisposable
    {
        #region private variables

        private EjGridSortingSettingsViewModel viewModel;
        private IEventAggregator EventAggregator;

        #endregion

        #region Properties

        /// <summary>
        /// Holds the token from Subscribe so Dispose can remove exactly this window's handler.
        /// </summary>
        SubscriptionToken MeasureBasedSortingToken { get; set; }

        #endregion


        #region public constructor

        public EjGridMeasureBasedSortSettings(MainWindowViewModel mainWindowViewModel)
        {
            this.InitializeComponent();
            EventAggregator = mainWindowViewModel.EventAggregator;
            DataContext = ViewModel = new EjGridSortingSettingsViewModel(EventAggregator);
            EventAggregator.GetEvent<GridSortingExecution>().Unsubscribe(MeasureBasedSortingToken);
            MeasureBasedSortingToken = EventAggregator.GetEvent<GridSortingExecution>().Subscribe((i) => ViewModel_ConditionExecuted(ViewModel, i));
            // Application.Current.MainWindow must be a MainWindow here. For any other type the
            // as-cast gives null and reading ViewModel throws.
            var mainWindow = Application.Current.MainWindow as MainWindow;
            // Only the Spotfire provider shows the dimension selector. The row gets 40 units of
            // height when shown and 0 otherwise, so collapsing the grid also frees its space in
            // the layout.
            if (mainWindow.ViewModel.ConnectionProviderType == Syncfusion.Dashboard.Base.Data.ConnectionProviderType.Spotfire)
            {
                this.dimensionGrid.Visibility = Visibility.Visible;
                this.dimensionRow.Height = new GridLength(40);
            }
            else
            {
                this.dimensionGrid.Visibility = Visibility.Collapsed;
                this.dimensionRow.Height = new GridLength(0);
            }
        }
        #endregion

        #region ViewModel

        public EjGridSortingSettingsViewModel ViewModel
        {
            get { return viewModel; }
            set { viewModel = value; }
        }
        #endregion

        /// <summary>
        /// ViewModel_ConditionExecuted
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        void ViewModel_ConditionExecuted(object sender, GridSortingEventArgs args)
        {
            // The arguments are not read, so any GridSortingExecution publish closes each
            // subscribed instance.
            this.Close();
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool v)
        {
            // The flag is not checked, so every call to Dispose detaches the handler.
            EventAggregator.GetEvent<GridSortingExecution>().Unsubscribe(MeasureBasedSortingToken);
        }
    }
}
