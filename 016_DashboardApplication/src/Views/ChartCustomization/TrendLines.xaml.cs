using System;
using DashboardApplication.CustomControls;
using DashboardApplication.ViewModel;
using DashboardApplication.ViewModel.ChartCustomization;
using Prism.Events;

namespace DashboardApplication.Views.ChartCustomization
{
    /// <summary>
    /// The trend line dialog of the chart properties: the series, line type and order, style,
    /// color and legend text of a trend line.
    /// </summary>
    public partial class TrendLines : DDModalWindow, IDisposable
    {
        private readonly IEventAggregator eventAggregator;

        public TrendLines(MainWindowViewModel mainWindowViewModel)
        {
            this.InitializeComponent();
            this.eventAggregator = mainWindowViewModel.EventAggregator;
            this.DataContext = this.ViewModel = new TrendLinesViewModel(this.eventAggregator);
            // OK with a name, or Cancel, publishes the condition; either closes the dialog.
            this.ConditionExecutionSubscription = this.eventAggregator.GetEvent<TrendLineConditionExecution>().Subscribe(i => this.Close());
        }

        public TrendLinesViewModel ViewModel { get; private set; }

        private SubscriptionToken ConditionExecutionSubscription { get; set; }

        public void Dispose()
        {
            this.eventAggregator.GetEvent<TrendLineConditionExecution>().Unsubscribe(this.ConditionExecutionSubscription);
            GC.SuppressFinalize(this);
        }
    }
}
