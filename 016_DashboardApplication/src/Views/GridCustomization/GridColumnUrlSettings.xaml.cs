/*
 * Shows a modal dialog for a grid column's URL settings. The constructor binds a
 * GridColumnUrlSettingsViewModel built from the main window's event aggregator and subscribes to
 * GridUrlExecution so that a publish closes the window. Dispose unsubscribes using the stored
 * token.
 */
using System;
using System.Windows;
using DashboardApplication.CustomControls;
using DashboardApplication.ViewModel;
using DashboardApplication.ViewModel.GridCustomization;
using System.Diagnostics.CodeAnalysis;
using Prism.Events;
using Newtonsoft.Json;

namespace DashboardApplication.Views.GridCustomization
{
    /// <summary>
    /// Interaction logic for GridColumnUrlSettings.xaml
    /// </summary>
    public partial class GridColumnUrlSettings : DDModalWindow, IDisposable
    {

        #region private variables

        private GridColumnUrlSettingsViewModel _viewModel;
        private IEventAggregator EventAggregator;

        #endregion

        #region Properties

        /// <summary>
        /// Token from the constructor's Subscribe, passed back to Unsubscribe by Dispose.
        /// </summary>
        SubscriptionToken GridUrlSubscription { get; set; }

        #endregion


        #region public constructor

        public GridColumnUrlSettings(MainWindowViewModel mainWindowViewModel)
        {
            this.InitializeComponent();
            EventAggregator = mainWindowViewModel.EventAggregator;
            DataContext = ViewModel = new GridColumnUrlSettingsViewModel(EventAggregator);
            EventAggregator.GetEvent<GridUrlExecution>().Unsubscribe(GridUrlSubscription);
            GridUrlSubscription = EventAggregator.GetEvent<GridUrlExecution>().Subscribe((i) => VieweModel_GridUrlExecuted(ViewModel, i));
        }
        #endregion

        #region ViewModel

        public GridColumnUrlSettingsViewModel ViewModel
        {
            get { return _viewModel; }
            set { _viewModel = value; }
        }
        #endregion

        /// <summary>
        /// VieweModel_GridUrlExecuted
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        void VieweModel_GridUrlExecuted(object sender, GridUrlEventArgs args)
        {
            // The arguments are ignored, so every GridUrlExecution publish closes each subscribed
            // instance.
            this.Close();
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool v)
        {
            // Runs whatever the flag, so each Dispose call removes the subscription.
            EventAggregator.GetEvent<GridUrlExecution>().Unsubscribe(GridUrlSubscription);
        }
    }
}
