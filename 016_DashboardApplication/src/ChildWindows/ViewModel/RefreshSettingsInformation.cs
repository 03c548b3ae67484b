using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace DashboardApplication.ChildWindows.ViewModel
{
    /// <summary>
    /// The refresh settings of one dashboard: whether and how it refreshes (the whole dashboard
    /// on one timer, or widget by widget), live data, row counts and its widgets.
    /// </summary>
    public class RefreshSettingsInformation : INotifyPropertyChanged
    {
        private bool isAutoRefresh;
        private bool isDashboardBasis;
        private bool isWidgetBasis;
        private bool isLiveData;
        private bool isRowCount;
        private string timerString;
        private WidgetDetails selectedWidget;
        private ObservableCollection<WidgetDetails> widgets;

        public RefreshSettingsInformation()
        {
            this.TimeSettings = new TimeSettings();
            this.widgets = new ObservableCollection<WidgetDetails>();
        }

        public RefreshSettingsInformation(string dashboardName)
            : this()
        {
            this.DashboardName = dashboardName;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Name of the dashboard that the user sees.
        /// </summary>
        public string DashboardName { get; set; }

        /// <summary>
        /// Name of the dashboard in the package.
        /// </summary>
        public string Name { get; set; }

        public Guid ID { get; set; }

        /// <summary>
        /// The dashboard's timer, when the whole dashboard refreshes at once.
        /// </summary>
        public TimeSettings TimeSettings { get; set; }

        public bool IsAutoRefresh
        {
            get { return this.isAutoRefresh; }
            set { this.isAutoRefresh = value; this.OnPropertyChanged("IsAutoRefresh"); }
        }

        public bool IsDashboardBasis
        {
            get { return this.isDashboardBasis; }
            set { this.isDashboardBasis = value; this.OnPropertyChanged("IsDashboardBasis"); }
        }

        public bool IsWidgetBasis
        {
            get { return this.isWidgetBasis; }
            set { this.isWidgetBasis = value; this.OnPropertyChanged("IsWidgetBasis"); }
        }

        /// <summary>
        /// Set when the viewer fetches the data live rather than from its cache.
        /// </summary>
        public bool IsLiveData
        {
            get { return this.isLiveData; }
            set { this.isLiveData = value; this.OnPropertyChanged("IsLiveData"); }
        }

        /// <summary>
        /// Set when the viewer traces the row counts of the queries.
        /// </summary>
        public bool IsRowCount
        {
            get { return this.isRowCount; }
            set { this.isRowCount = value; this.OnPropertyChanged("IsRowCount"); }
        }

        public bool IsWidgetSortedOrder { get; set; }

        /// <summary>
        /// The dashboard's schedule as the user reads it.
        /// </summary>
        public string TimerString
        {
            get { return this.timerString; }
            set { this.timerString = value; this.OnPropertyChanged("TimerString"); }
        }

        public ObservableCollection<WidgetDetails> Widgets
        {
            get { return this.widgets; }
            set { this.widgets = value; this.OnPropertyChanged("Widgets"); }
        }

        /// <summary>
        /// The widget whose timer is edited.
        /// </summary>
        public WidgetDetails SelectedWidget
        {
            get { return this.selectedWidget; }
            set { this.selectedWidget = value; this.OnPropertyChanged("SelectedWidget"); }
        }

        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
