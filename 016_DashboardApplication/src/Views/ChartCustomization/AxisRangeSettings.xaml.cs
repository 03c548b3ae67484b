/*
 * Shows a modal dialog for axis range settings. The constructor binds an
 * AxisRangeSettingsViewModel, built from the main window's event aggregator and the caller's
 * parameter, and subscribes to AxisRangeEvents so that publishing that event closes the window.
 * Typed text reaching TextBox_PreviewTextInput is filtered through IsValidInput. Dispose removes
 * the subscription from the shared aggregator.
 */
using System;
using System.Linq;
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
    /// Interaction logic for AxisRangeSettings.xaml
    /// </summary>
    public partial class AxisRangeSettings : DDModalWindow, IDisposable
    {
        #region private variables

        private IEventAggregator eventAggregator;

        #endregion

        #region Properties

        /// <summary>
        /// Token returned by Subscribe in the constructor, which Dispose hands back to Unsubscribe.
        /// </summary>
        SubscriptionToken CustomAxisExecutionSubscription { get; set; }

        #endregion


        #region Constructor
        public AxisRangeSettings(MainWindowViewModel mainWindowViewModel, object parameter)
        {
            this.InitializeComponent();
            eventAggregator = mainWindowViewModel.EventAggregator;
            DataContext = ViewModel = new AxisRangeSettingsViewModel(eventAggregator, parameter);
            eventAggregator = mainWindowViewModel.EventAggregator;
            CustomAxisExecutionSubscription = eventAggregator.GetEvent<AxisRangeEvents>().Subscribe((i) => ViewModel_ConditionExecuted(this.ViewModel, i));
        }
        #endregion

        #region ViewModel
        private AxisRangeSettingsViewModel viewModel;

        public AxisRangeSettingsViewModel ViewModel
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
        void ViewModel_ConditionExecuted(object sender, AxisRangeEventArgs args)
        {
            // The arguments are ignored, so every AxisRangeEvents publish closes each instance
            // still subscribed.
            this.Close();
        }

        /// <summary>
        /// True only when every character is a digit, '-' or '.'. Order is not checked, so "12.5"
        /// and "--." pass but "1e3" fails on 'e'. An empty string gives true because All over no
        /// elements is true.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public bool IsValidInput(string s)
        {
            return s.ToCharArray().All(i => Char.IsDigit(i) || i == '-' || i == '.');
        }

        #region Private method

        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Handled set to true discards the typed text, so only accepted characters reach the
            // text box.
            e.Handled = !IsValidInput(e.Text);
        }
        #endregion
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // The public Dispose always passes true, so this branch runs on each call to it.
            if (disposing)
            {
                eventAggregator.GetEvent<AxisRangeEvents>().Unsubscribe(CustomAxisExecutionSubscription);
            }
        }
    }
}
