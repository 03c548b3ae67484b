/*
 * Backs the error report window by holding the dashboard error reports shown to the user and
 * recording whether the window was closed by Apply or by Cancel. Both commands expect the window
 * itself as their command parameter, set the flags and then close it, so code that opens the
 * window can read IsApply and IsCancel once it has closed. Every property raises a change
 * notification when set.
 */
namespace DashboardConnectionSwitcher.ChildWindows.ViewModels
{
    #region Using Namespaces

    using DashboardConnectionSwitcher.ChildWindows.Models;
    using DashboardConnectionSwitcher.ChildWindows.Views;
    using DashboardConnectionSwitcher.Helper;
    using DashboardConnectionSwitcher.ViewModel;
    using System.Collections.ObjectModel;

    #endregion

    public class ErrorReporViewModel : ViewModelBase
    {
        #region Fields

        private ObservableCollection<ErrorDashboardReport> errorReportList;

        private bool isCancel;

        private bool isApply;

        #endregion


        #region Constructor

        public ErrorReporViewModel()
        {
            // Starts with an empty collection so bindings never see null before any reports are
            // added.
            this.ErrorReports = new ObservableCollection<ErrorDashboardReport>();
            this.ApplyCommand = new RelayCommand(this.ApplyCommandExecute);
            this.CancelCommand = new RelayCommand(this.CancelCommandExecuted);
        }

        #endregion

        #region Properties

        public RelayCommand CancelCommand
        {
            get;
            set;
        }

        public RelayCommand ApplyCommand
        {
            get;
            set;
        }

        public ObservableCollection<ErrorDashboardReport> ErrorReports
        {
            get
            {
                return this.errorReportList;
            }

            set
            {
                this.errorReportList = value;
                this.OnPropertyChanged("ErrorReports");
            }
        }

        public bool IsCancel
        {
            get
            {
                return this.isCancel;
            }

            set
            {
                this.isCancel = value;
                this.OnPropertyChanged("IsCancel");
            }
        }

        public bool IsApply
        {
            get
            {
                return this.isApply;
            }

            set
            {
                this.isApply = value;
                this.OnPropertyChanged("IsApply");
            }
        }

        #endregion

        #region Command Executed

        /// <summary>
        /// Sets the flags before closing, so anything that reacts to the close already sees the
        /// final values; a parameter that is not an ErrorReportWindow, including null, makes the
        /// command do nothing.
        /// </summary>
        private void ApplyCommandExecute(object obj)
        {
            var errorReportWindow = obj as ErrorReportWindow;
            if (errorReportWindow != null)
            {
                this.IsApply = true;
                this.IsCancel = false;
                errorReportWindow.Close();
            }
        }

        private void CancelCommandExecuted(object obj)
        {
            var errorReportWindow = obj as ErrorReportWindow;
            if (errorReportWindow != null)
            {
                // Cancel leaves IsApply as it was, unlike Apply, which also clears IsCancel.
                this.IsCancel = true;
                errorReportWindow.Close();
            }
        }

        #endregion
    }
}
