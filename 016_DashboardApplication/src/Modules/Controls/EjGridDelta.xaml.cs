/*
 * Builds a modal window for grid delta settings. The constructor creates the view model, makes it
 * the DataContext, and subscribes to the GridDeltaExecution event on the main window's event
 * aggregator. Publishing that event closes the window, and Dispose unsubscribes using the saved
 * token.
 */
using System;
using DashboardApplication.CustomControls;
using DashboardApplication.Localization;
using DashboardApplication.ViewModel;
using DashboardApplication.ViewModel.GridCustomization;
using Prism.Events;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using System.Linq.Expressions;
using System.Windows.Controls;
using DashboardApplication.Helpers;
using System.Reflection;

namespace DashboardApplication.Modules.Controls
{
    /// <summary>
    /// Interaction logic for EjGridDelta.xaml
    /// </summary>
    public partial class EjGridDelta : DDModalWindow, IDisposable
    {
        private EjGridDeltaViewModel viewModel;
        public IEventAggregator EventAggregator;
        /// <summary>
        /// Set only by the constructor's Subscribe call and used by Dispose to detach the handler.
        /// </summary>
        public SubscriptionToken GridDeltaSubscription { get; set; }
        /// <summary>
        /// Creates the grid delta window
        /// </summary>
        /// <param name="mainWindowViewModel"></param>
        public EjGridDelta(MainWindowViewModel mainWindowViewModel)
        {
            InitializeComponent();
            EventAggregator = mainWindowViewModel.EventAggregator;
            DataContext = ViewModel = new EjGridDeltaViewModel(EventAggregator);
            // Unlike the conditional formatting window, no Unsubscribe call comes before this; the
            // handler closes the window whatever the event arguments hold.
            GridDeltaSubscription = EventAggregator.GetEvent<GridDeltaExecution>().Subscribe(i => { ViewModel_ConditionExecuted(ViewModel, i); });
        }
        #region Public Properties
        public EjGridDeltaViewModel ViewModel
        {
            get { return viewModel; }
            set { viewModel = value;}
        }
        #endregion
        private void ViewModel_ConditionExecuted(object sender, GridDeltaEventArgs args)
        {
            this.Close();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Removes the close handler from GridDeltaExecution; until then, each publish of that
        /// event calls Close on this window.
        /// </summary>
        private void Dispose(bool v)
        {
            EventAggregator.GetEvent<GridDeltaExecution>().Unsubscribe(GridDeltaSubscription);
        }
    }
}
