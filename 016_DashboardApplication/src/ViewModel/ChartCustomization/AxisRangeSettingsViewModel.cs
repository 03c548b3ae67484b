using DashboardApplication.Helpers;
using Prism.Events;

namespace DashboardApplication.ViewModel.ChartCustomization
{
    /// <summary>
    /// View model of the axis range dialog: the minimum, maximum and interval of one chart axis,
    /// kept as the text the user typed. OK and Cancel publish AxisRangeEvents, which the chart
    /// property view models apply and the dialog closes on.
    /// </summary>
    public class AxisRangeSettingsViewModel : ViewModelBase
    {
        private readonly IEventAggregator _eventAggregator;

        private string _minValue;

        private string _maxValue;

        private string _interval;

        /// <summary>
        /// Initializes the view model for the axis named by parameter ("PrimaryAxis" or
        /// "SecondaryAxis"); the callers keep the axis name themselves.
        /// </summary>
        public AxisRangeSettingsViewModel(IEventAggregator eventAggregator, object parameter)
        {
            _eventAggregator = eventAggregator;
            // OK and Cancel share the command; the command parameter says which button fired.
            this.ClickCommand = new RelayCommand(this.OkClick);
        }

        public RelayCommand ClickCommand { get; private set; }

        public string MinValue
        {
            get { return _minValue; }
            set { _minValue = value; OnPropertyChanged("MinValue"); }
        }

        public string MaxValue
        {
            get { return _maxValue; }
            set { _maxValue = value; OnPropertyChanged("MaxValue"); }
        }

        public string Interval
        {
            get { return _interval; }
            set { _interval = value; OnPropertyChanged("Interval"); }
        }

        private void OkClick(object sender)
        {
            _eventAggregator.GetEvent<AxisRangeEvents>().Publish(new AxisRangeEventArgs
            {
                IsCreated = sender != null && sender.Equals("OK")
            });
        }
    }

    /// <summary>
    /// Payload of AxisRangeEvents. IsCreated is true only when OK closed the dialog.
    /// </summary>
    public class AxisRangeEventArgs : System.EventArgs
    {
        public bool IsCreated { get; set; }
    }

    /// <summary>
    /// Raised when the axis range dialog is closed with OK or Cancel.
    /// </summary>
    public class AxisRangeEvents : PubSubEvent<AxisRangeEventArgs>
    {
    }
}
