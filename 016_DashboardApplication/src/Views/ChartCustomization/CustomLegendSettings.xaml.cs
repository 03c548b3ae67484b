/*
 * Shows a modal dialog for custom legend settings. The constructor binds a
 * CustomLegendSettingsViewModel built from the main window's event aggregator and subscribes to
 * CustomLegendEvents, whose publish closes the window. The legend scroller gets its own
 * mouse-wheel handling. Dispose removes the subscription through the stored token.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DashboardApplication.CustomControls;
using DashboardApplication.ViewModel;
using DashboardApplication.ViewModel.ChartCustomization;
using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace DashboardApplication.Views.ChartCustomization
{
    /// <summary>
    /// Interaction logic for CustomLegendSettings.xaml
    /// </summary>
    public partial class CustomLegendSettings : DDModalWindow, IDisposable
    {

        #region private variables

        private IEventAggregator eventAggregator;

        #endregion

        #region Properties

        /// <summary>
        /// Token from the constructor's Subscribe call, used by Dispose to detach the handler.
        /// </summary>
        SubscriptionToken CustomLegendExecutionSubscription { get; set; }

        #endregion


        #region Constructor

        public CustomLegendSettings(MainWindowViewModel mainWindowViewModel)
        {
            this.InitializeComponent();
            eventAggregator = mainWindowViewModel.EventAggregator;
            DataContext = ViewModel = new CustomLegendSettingsViewModel(eventAggregator);
            eventAggregator = mainWindowViewModel.EventAggregator;
            CustomLegendExecutionSubscription = eventAggregator.GetEvent<CustomLegendEvents>().Subscribe((i) => ViewModel_ConditionExecuted(this.ViewModel, i));
        }
        #endregion

        #region ViewModel
        private CustomLegendSettingsViewModel viewModel;
        public CustomLegendSettingsViewModel ViewModel
        {
            get { return viewModel; }
            set { viewModel = value; }
        }
        #endregion

        /// <summary>
        /// ChartLegend_PreviewMouseWheel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChartLegend_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            var scrollViewer = (ScrollViewer)sender;
            // Delta is positive when the wheel turns away from the user. For example, a Delta of
            // 120 at offset 300 moves to 180, which scrolls up. The sender must be a ScrollViewer,
            // or the cast throws.
            scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - e.Delta);
            // Marking the event handled stops the wheel from also scrolling an enclosing element.
            e.Handled = true;
        }

        /// <summary>
        /// ViewModel_ConditionExecuted
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        void ViewModel_ConditionExecuted(object sender, CustomLegendEventArgs args)
        {
            // Any CustomLegendEvents publish closes each subscribed instance, whatever the
            // arguments carry.
            this.Close();
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Runs only when disposing is true, which the public Dispose always passes.
                eventAggregator.GetEvent<CustomLegendEvents>().Unsubscribe(CustomLegendExecutionSubscription);
            }
        }
    }
}
