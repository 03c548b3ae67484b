using DashboardApplication.Helpers;
using DashboardApplication.ViewModel;

namespace DashboardApplication.ChildWindows.ViewModel
{
    /// <summary>
    /// View model of the first-run wizard that offers to create a data source: IsClose closes
    /// the wizard and IsDoNotAskChecked is its "do not ask again" choice.
    /// </summary>
    public class InitialWizardViewModel : ViewModelBase
    {
        private bool _isClose;

        private bool _isDoNotAskChecked;

        public InitialWizardViewModel()
        {
            this.CloseCommand = new RelayCommand(parameter => this.IsClose = true);
        }

        public RelayCommand CloseCommand { get; set; }

        public bool IsClose
        {
            get { return _isClose; }
            set { _isClose = value; OnPropertyChanged("IsClose"); }
        }

        public bool IsDoNotAskChecked
        {
            get { return _isDoNotAskChecked; }
            set { _isDoNotAskChecked = value; OnPropertyChanged("IsDoNotAskChecked"); }
        }
    }
}
