/*
 * Builds a modal window for multiple conditional formatting. The constructor creates the view
 * model, sets it as the DataContext, and subscribes to MultipleConditionalFormattingExecution on
 * the main window's event aggregator. When that event is published, the window closes. The
 * subscription token is kept privately, and only Dispose passes it to Unsubscribe to detach the
 * handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.AnalysisServices.AdomdClient;
using System.Data.Common;
using DashboardApplication.ViewModel;
using System.Reflection;
using DashboardApplication.CustomControls;
using DashboardApplication.ViewModel.GridCustomization;
using Prism.Events;
using Syncfusion.UI.Xaml.Grid.Converter;
using DashboardApplication.Localization;

namespace DashboardApplication.Modules.Controls
{
    /// <summary>
    /// Interaction logic for MultipleConditionFormatting.xaml
    /// </summary>
    public partial class MultipleConditionalFormat : DDModalWindow, IDisposable
    {
        /// <summary>
        /// Holds the token from the constructor's Subscribe call; only Dispose reads it.
        /// </summary>
        private SubscriptionToken multipleConditionalFormattingSubscription { get; set; }

        private MultipleConditionalFormatViewModel _multipleConditionalFormatViewModel;
        private IEventAggregator EventAggregator;

        public MultipleConditionalFormat(MainWindowViewModel mainWindowViewModel)
        {
            InitializeComponent();
            EventAggregator = mainWindowViewModel.EventAggregator;
            DataContext = MultipleConditionalFormatViewModel = new MultipleConditionalFormatViewModel(EventAggregator);
            EventAggregator.GetEvent<MultipleConditionalFormattingExecution>().Unsubscribe(multipleConditionalFormattingSubscription);
            // The view model is passed as sender, but the handler uses neither sender nor
            // arguments, so any publish closes the window.
            multipleConditionalFormattingSubscription = EventAggregator.GetEvent<MultipleConditionalFormattingExecution>().Subscribe(i => { viewModel_ConditionExecuted(MultipleConditionalFormatViewModel, i); });
        }

        #region Public Properties
        public MultipleConditionalFormatViewModel MultipleConditionalFormatViewModel
        {
            get { return _multipleConditionalFormatViewModel; }
            set { _multipleConditionalFormatViewModel = value; }
        }
        #endregion
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        void Dispose(bool v)
        {
            EventAggregator.GetEvent<MultipleConditionalFormattingExecution>().Unsubscribe(multipleConditionalFormattingSubscription);
        }

        /// <summary>
        /// Runs on each publish of MultipleConditionalFormattingExecution while the subscription is
        /// in place.
        /// </summary>
        void viewModel_ConditionExecuted(object sender, MultipleConditionFormattingEventArgs args)
        {
            this.Close();
        }
    }
}
