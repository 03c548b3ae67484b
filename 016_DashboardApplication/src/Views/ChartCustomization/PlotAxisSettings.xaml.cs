using System;
using DashboardApplication.CustomControls;
using DashboardApplication.ViewModel;
using DashboardApplication.ViewModel.ChartCustomization;
using Prism.Events;

namespace DashboardApplication.Views.ChartCustomization
{
    /// <summary>
    /// The plot axis dialog of a chart: each column on the primary or the secondary axis.
    /// </summary>
    public partial class PlotAxisSettings : DDModalWindow, IDisposable
    {
        private readonly IEventAggregator eventAggregator;

        private readonly SubscriptionToken conditionExecutedSubscription;

        public PlotAxisSettings(MainWindowViewModel mainWindowViewModel)
        {
            this.InitializeComponent();
            eventAggregator = mainWindowViewModel.EventAggregator;
            DataContext = ViewModel = new PlotAxisViewModel(eventAggregator);
            // OK and Cancel publish ConditionExecutedEvents; either closes the dialog.
            conditionExecutedSubscription = eventAggregator.GetEvent<ConditionExecutedEvents>().Subscribe(i => this.Close());
        }

        public PlotAxisViewModel ViewModel { get; set; }

        public void Dispose()
        {
            eventAggregator.GetEvent<ConditionExecutedEvents>().Unsubscribe(conditionExecutedSubscription);
            GC.SuppressFinalize(this);
        }
    }
}
