using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using DashboardApplication.ChildWindows.Views;
using DashboardApplication.Modules.Controls;
using DashboardApplication.ViewModel;

namespace DashboardApplication.ChildWindows.ViewModel
{
    /// <summary>
    /// The refresh settings window: the refresh settings of each open dashboard, kept by the
    /// main window, and the one being edited.
    /// </summary>
    public class ScheduleSettingViewModel : ViewModelBase
    {
        private RefreshSettingsInformation activeRefreshSettings;
        private RefreshSettingsInformation selectedrefreshSettings;
        private bool isClose;

        public ScheduleSettingViewModel()
        {
            var mainWindow = Application.Current.MainWindow as MainWindow;
            if (mainWindow != null)
            {
                if (mainWindow.DashboardRefreshSettings == null)
                {
                    mainWindow.DashboardRefreshSettings = new ObservableCollection<RefreshSettingsInformation>();
                }

                // A dashboard that has no refresh settings yet gets them, with its data widgets.
                foreach (var designer in mainWindow.DashboardDesignerCollection.Where(i => i.CurrentDashboardReport != null))
                {
                    var report = designer.CurrentDashboardReport;
                    if (mainWindow.DashboardRefreshSettings.All(i => i.ID != report.Id))
                    {
                        var settings = new RefreshSettingsInformation(report.DashboardDisplayName) { ID = report.Id, Name = report.DashboardName };
                        foreach (var control in mainWindow.GetDashboardControls(designer))
                        {
                            var dataControl = control.Value as DashboardDataControl;
                            if (dataControl != null)
                            {
                                settings.Widgets.Add(new WidgetDetails(dataControl.ControlType, MainWindow.GetSubControlType(control.Value), dataControl.DisplayName, false, dataControl.Name, dataControl.Id) { IsTimerButtonVisible = true });
                            }
                        }

                        mainWindow.DashboardRefreshSettings.Add(settings);
                    }
                }

                this.RefreshSettings = mainWindow.DashboardRefreshSettings;
            }
            else
            {
                this.RefreshSettings = new ObservableCollection<RefreshSettingsInformation>();
            }

            this.SelectedrefreshSettings = this.ActiveRefreshSettings = this.RefreshSettings.FirstOrDefault() ?? new RefreshSettingsInformation();
        }

        /// <summary>
        /// The refresh settings of the open dashboards.
        /// </summary>
        public ObservableCollection<RefreshSettingsInformation> RefreshSettings { get; private set; }

        /// <summary>
        /// The dashboard selected in the window's list.
        /// </summary>
        public RefreshSettingsInformation SelectedrefreshSettings
        {
            get { return this.selectedrefreshSettings; }
            set { this.selectedrefreshSettings = value; this.OnPropertyChanged("SelectedrefreshSettings"); }
        }

        /// <summary>
        /// The refresh settings being edited.
        /// </summary>
        public RefreshSettingsInformation ActiveRefreshSettings
        {
            get { return this.activeRefreshSettings; }
            set { this.activeRefreshSettings = value; this.OnPropertyChanged("ActiveRefreshSettings"); }
        }

        /// <summary>
        /// Set to close the window.
        /// </summary>
        public bool IsClose
        {
            get { return this.isClose; }
            set { this.isClose = value; this.OnPropertyChanged("IsClose"); }
        }

        /// <summary>
        /// Shows the settings of the newly selected dashboard.
        /// </summary>
        public void OnRefreshSettingSelectionChange()
        {
            this.OnPropertyChanged("ActiveRefreshSettings");
        }

        /// <summary>
        /// Opens the timer window for the selected widget, or the dashboard.
        /// </summary>
        public void TimerHandler(object parameter)
        {
            var timerWindow = new TimerWindow(this) { Owner = Application.Current.MainWindow };
            timerWindow.ShowDialog();
            this.OnPropertyChanged("ActiveRefreshSettings");
        }
    }
}
