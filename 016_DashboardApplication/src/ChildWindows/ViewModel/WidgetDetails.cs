/*
 * Holds one widget's entry in a dashboard's refresh settings so a view can bind to it. The
 * identity values (control types, report name, ID) are set once by a constructor and then read
 * only, except DisplayName. The five notifying properties (IsSelected, IsTimerVisible,
 * IsTimerButtonVisible, TimerString, TimerSettings) raise PropertyChanged with their own names
 * through OnPropertyChanged, so bound checkboxes, timer buttons and schedule text follow changes
 * made in code.
 */
using System;
using System.ComponentModel;

namespace DashboardApplication.ChildWindows.ViewModel
{
    /// <summary>
    /// A widget in the refresh settings of a dashboard: whether it refreshes, and its own timer
    /// when the dashboard refreshes widget by widget.
    /// </summary>
    public class WidgetDetails : INotifyPropertyChanged
    {
        private bool isSelected;
        private bool isTimerVisible;
        private bool isTimerButtonVisible;
        private string timerString;
        private TimeSettings timerSettings;

        /// <summary>
        /// Chains to the full constructor with a new TimeSettings, so a widget without its own
        /// schedule still gets a settings object whose Weeks list already exists.
        /// </summary>
        public WidgetDetails(string controlType, string subControlType, string displayName, bool isSelected, string reportName, Guid id)
            : this(controlType, subControlType, displayName, isSelected, reportName, id, new TimeSettings())
        {
        }

        public WidgetDetails(string controlType, string subControlType, string displayName, bool isSelected, string reportName, Guid id, TimeSettings timerSettings)
        {
            this.ControlType = controlType;
            this.SubControlType = subControlType;
            this.DisplayName = displayName;
            // Writes the field rather than IsSelected, so building the object raises no
            // PropertyChanged.
            this.isSelected = isSelected;
            this.ReportName = reportName;
            this.ID = id;
            // Keeps the caller's TimeSettings reference, so edits made through another holder of
            // the same object show up here.
            this.timerSettings = timerSettings;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string ControlType { get; private set; }

        public string SubControlType { get; private set; }

        public string DisplayName { get; set; }

        /// <summary>
        /// Name of the widget's report.
        /// </summary>
        public string ReportName { get; private set; }

        public Guid ID { get; private set; }

        /// <summary>
        /// A plain auto-property: unlike the properties below it, setting it raises no
        /// PropertyChanged, so a bound view does not see later changes.
        /// </summary>
        public string SelectedHourMode { get; set; }

        /// <summary>
        /// Set when the widget refreshes.
        /// </summary>
        public bool IsSelected
        {
            get { return this.isSelected; }
            set { this.isSelected = value; this.OnPropertyChanged("IsSelected"); }
        }

        public bool IsTimerVisible
        {
            get { return this.isTimerVisible; }
            set { this.isTimerVisible = value; this.OnPropertyChanged("IsTimerVisible"); }
        }

        public bool IsTimerButtonVisible
        {
            get { return this.isTimerButtonVisible; }
            set { this.isTimerButtonVisible = value; this.OnPropertyChanged("IsTimerButtonVisible"); }
        }

        /// <summary>
        /// The widget's schedule as the user reads it.
        /// </summary>
        public string TimerString
        {
            get { return this.timerString; }
            set { this.timerString = value; this.OnPropertyChanged("TimerString"); }
        }

        public TimeSettings TimerSettings
        {
            get { return this.timerSettings; }
            set { this.timerSettings = value; this.OnPropertyChanged("TimerSettings"); }
        }

        /// <summary>
        /// Raises the event only when someone has subscribed. The name passed must match the
        /// property name exactly, or bindings to that property will not refresh.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
