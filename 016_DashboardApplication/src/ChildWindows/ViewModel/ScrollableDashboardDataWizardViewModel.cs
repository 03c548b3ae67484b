#region Using Namespace Directives

using DashboardApplication.Helpers;
using System.Windows;
using System.Windows.Controls;
using DashboardApplication.DesignLayout;
using DashboardApplication.ViewModel;

#endregion

namespace DashboardApplication.ChildWindows.ViewModel
{
    /// <summary>
    /// Class ScrollableDashboardDataWizardViewModel
    /// </summary>
    /// <seealso cref="DashboardApplication.ViewModel.ViewModelBase" />
    public class ScrollableDashboardDataWizardViewModel : ViewModelBase
    {
        #region Private Variables

        /// <summary>
        /// The _is close
        /// </summary>
        private bool _isClose;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ScrollableDashboardDataWizardViewModel" /> class.
        /// </summary>
        public ScrollableDashboardDataWizardViewModel()
        {
            // The command parameter is ignored; executing the command only raises IsClose, so the
            // view is expected to watch that property and close itself.
            CloseCommand = new RelayCommand(CloseCommandExecuted);
        }
        #endregion

        #region Commands

        /// <summary>
        /// Gets or sets the close command.
        /// </summary>
        /// <value>The close command.</value>
        public RelayCommand CloseCommand { get; set; }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether this instance is close.
        /// </summary>
        /// <value><c>true</c> if this instance is close; otherwise, <c>false</c>.</value>
        public bool IsClose
        {
            get
            {
                return _isClose;
            }
            set
            {
                // IsClose notifies on every assignment, including setting the same value again, so
                // listeners must tolerate repeated true notifications.
                _isClose = value;
                OnPropertyChanged("IsClose");
            }
        }

        #endregion

        #region Command Execution

        /// <summary>
        /// Closes the command executed.
        /// </summary>
        /// <param name="obj">The object.</param>
        private void CloseCommandExecuted(object obj)
        {
            // Once set, nothing in this class resets IsClose to false, so a reused instance stays
            // in the closed state.
            IsClose = true;
        }
        #endregion
    }
}
