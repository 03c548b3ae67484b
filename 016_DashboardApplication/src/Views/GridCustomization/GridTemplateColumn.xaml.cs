/*
 * Shows a modal dialog for grid template column settings. The constructor binds a
 * GridTemplateColumnViewModel built from the main window's event aggregator and subscribes to
 * GridTemplateColumnExecution, whose publish closes the window. Dispose unsubscribes through the
 * stored token.
 */
using System;
using System.Windows;
using DashboardApplication.CustomControls;
using DashboardApplication.ViewModel;
using DashboardApplication.ViewModel.GridCustomization;
using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace DashboardApplication.Views.GridCustomization
{
    /// <summary>
    /// Interaction logic for GridTemplateColumn.xaml
    /// </summary>
    public partial class GridTemplateColumn : DDModalWindow, IDisposable
    {

        #region private variables

        private GridTemplateColumnViewModel _viewModel;
        private IEventAggregator eventAggregator;

        #endregion

        #region Properties

        /// <summary>
        /// Token from Subscribe, kept so Dispose can remove this window's handler.
        /// </summary>
        SubscriptionToken gridTemplateSubscription { get; set; }

        #endregion


        #region public constructor
        public GridTemplateColumn(MainWindowViewModel mainViewModel)
        {
            InitializeComponent();
            eventAggregator = mainViewModel.EventAggregator;
            DataContext = ViewModel = new GridTemplateColumnViewModel(eventAggregator);
            eventAggregator.GetEvent<GridTemplateColumnExecution>().Unsubscribe(gridTemplateSubscription);
            // The lambda reads the _viewModel field when the event fires, and that field holds the
            // instance assigned through ViewModel just above.
            gridTemplateSubscription = eventAggregator.GetEvent<GridTemplateColumnExecution>().Subscribe((i) => viewModel_ConditionExecuted(_viewModel, i));
        }
        #endregion

        #region ViewModel

        public GridTemplateColumnViewModel ViewModel
        {

            get { return _viewModel; }
            set { _viewModel = value; }

        }
        #endregion
        /// <summary>
        /// viewModel_ConditionExecuted
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        void viewModel_ConditionExecuted(object sender, GridTemplateColumnEventArgs args)
        {
            // The arguments are not read, so any publish closes each subscribed instance.
            this.Close();
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool v)
        {
            // The flag is not checked, so every Dispose call detaches the handler.
            eventAggregator.GetEvent<GridTemplateColumnExecution>().Unsubscribe(gridTemplateSubscription);
        }
    }
}
