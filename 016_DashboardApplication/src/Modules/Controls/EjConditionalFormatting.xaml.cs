/*
 * Builds a modal window for conditional formatting. The constructor fills the SingleColor list
 * with two localized header texts, creates the view model that becomes the DataContext, and
 * subscribes to the ConditionalFormattingExecution event on the main window's event aggregator.
 * When that event is published, the handler closes the window. Dispose removes the subscription
 * through the saved token.
 */
using System;
using System.Collections.Generic;
using DashboardApplication.CustomControls;
using DashboardApplication.ViewModel;
using DashboardApplication.Localization;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using System.Linq.Expressions;
using DashboardApplication.ViewModel.GridCustomization;
using System.Windows.Controls;
using Prism.Events;
using DashboardApplication.Helpers;
using System.Reflection;

namespace DashboardApplication.Modules.Controls
{
    /// <summary>
    /// Interaction logic for EjConditionalFormatting.xaml
    /// </summary>
    public partial class EjConditionalFormatting : DDModalWindow, IDisposable
    {
        #region Fields
        private EjConditionalFormattingViewModel _viewModel;
        /// <summary>
        /// Taken from the main window's view model and also handed to this window's view model, so
        /// all three share one aggregator.
        /// </summary>
        private IEventAggregator EventAggregator;
        #endregion

        #region public Property

        /// <summary>
        /// Token returned by Subscribe; Dispose passes it back to Unsubscribe to detach the close
        /// handler.
        /// </summary>
        SubscriptionToken ConditionalFormattingSubscription { get; set; }

        /// <summary>
        /// Creates the conditional formatting window
        /// </summary>
        /// <param name="mainWindowViewModel"></param>
        public EjConditionalFormatting(MainWindowViewModel mainWindowViewModel)
        {
            InitializeComponent();
            EventAggregator = mainWindowViewModel.EventAggregator;
            List<string> style = new List<string>();
            style.Add(ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextSingleColor);
            style.Add(ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextGradientColor);
            DataContext = ViewModel = new EjConditionalFormattingViewModel(EventAggregator);
            EventAggregator.GetEvent<ConditionalFormattingExecution>().Unsubscribe(ConditionalFormattingSubscription);
            // Any publish of this event closes the window; the view model is passed as sender, and
            // the handler ignores both sender and arguments.
            ConditionalFormattingSubscription = EventAggregator.GetEvent<ConditionalFormattingExecution>().Subscribe(i => { viewModel_ConditionExecuted(ViewModel, i); });

            // The two entries are the single-color and gradient-color header texts, in that order.
            SingleColor.ItemsSource = style;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Static, so one value is shared by every instance of this window.
        /// </summary>
        public static String SummaryElement { get; set; }

        /// <summary>
        /// View model of the window
        /// </summary>
        public EjConditionalFormattingViewModel ViewModel
        {
            get { return _viewModel; }
            set { _viewModel = value; }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// view Model Condition Executed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        void viewModel_ConditionExecuted(object sender, ConditionFormattingEventArgs args)
        {
            this.Close();
        }

        #endregion

        #region Dispose
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        void Dispose(bool _disposed)
        {
            EventAggregator.GetEvent<ConditionalFormattingExecution>().Unsubscribe(ConditionalFormattingSubscription);
        }
        #endregion Dispose
    }
}
