using System;
using DashboardApplication.CustomControls;
using DashboardApplication.ViewModel;
using DashboardApplication.ViewModel.FieldCustomization;
using Prism.Events;

namespace DashboardApplication.Views.UserControls
{
    /// <summary>
    /// The range filter of a date field of a range navigator: a range, or a start or end only.
    /// The view model publishes the choice, which closes the window.
    /// </summary>
    public partial class RangeNavigatorFilter : DDModalWindow, IDisposable
    {
        private readonly IEventAggregator eventAggregator;

        private readonly SubscriptionToken filterExecutionSubscription;

        public RangeNavigatorFilter(MainWindowViewModel mainWindowViewModel)
        {
            this.InitializeComponent();
            this.eventAggregator = mainWindowViewModel.EventAggregator;
            this.DataContext = this.ViewModel = new RangeNavigatorFilterViewModel(this.eventAggregator);
            this.filterExecutionSubscription = this.eventAggregator.GetEvent<FieldCustomizationExecution>().Subscribe(i => this.Close());
        }

        public RangeNavigatorFilterViewModel ViewModel { get; private set; }

        public void Dispose()
        {
            this.eventAggregator.GetEvent<FieldCustomizationExecution>().Unsubscribe(this.filterExecutionSubscription);
            GC.SuppressFinalize(this);
        }
    }
}
