using System.Windows.Input;
using DashboardApplication.Helpers;

namespace DashboardApplication.ViewModel
{
    /// <summary>
    /// View model of the window asked when an imported dashboard brings a global filter while one
    /// exists: keep the existing filter, take the imported one, keep both, or remove both.
    /// </summary>
    public class ImportGlobalFilterViewModel : ViewModelBase
    {
        private bool isClose;

        public ImportGlobalFilterViewModel()
        {
            IsUseExisting = true;
            OkCommand = new RelayCommand(i => IsClose = true);
            CancelCommand = new RelayCommand(CancelCommandExecute);
        }

        public ICommand OkCommand { get; set; }

        public ICommand CancelCommand { get; set; }

        public bool IsUseExisting { get; set; }

        public bool IsUseImported { get; set; }

        public bool IsUseBoth { get; set; }

        public bool IsRemoveBoth { get; set; }

        /// <summary>True when the import was cancelled, so the dashboard is not imported.</summary>
        public bool IsCancel { get; set; }

        public bool IsClose
        {
            get { return isClose; }
            set { isClose = value; OnPropertyChanged("IsClose"); }
        }

        public void CancelCommandExecute(object parameter)
        {
            IsCancel = true;
            IsClose = true;
        }
    }
}
