/*
 * Holds account state shared between windows: the stored accounts, the current user, the account
 * being edited, and two flags describing an edit in progress. Change notifications are raised for
 * the collection, both users and the remember flag, but not for the edit flags or the command.
 */
using System.Security.Cryptography;
using System.Windows;
using Syncfusion.DashboardDesigner.Security;
using DashboardApplication.Helpers;
using DashboardApplication.ViewModel;
using System.Collections.ObjectModel;
using Syncfusion.DashboardDesigner.Security.Model;

namespace DashboardApplication.ChildWindows.ViewModel
{
    public class UserInformationViewModel : ViewModelBase
    {
        #region Variables

        private bool isRememberUserDetails;
        private UserInformation _currentUser;
        private UserInformation _previousUser;
        private ObservableCollection<UserInformation> _userDetails;

        #endregion

        #region Constructor

        /// <summary>
        /// Starts with an empty list and a blank account, so CurrentUser is non-null until
        /// something assigns null.
        /// </summary>
        public UserInformationViewModel()
        {
            UserDetails = new ObservableCollection<UserInformation>();
            CurrentUser = new UserInformation();
        }
        #endregion

        #region Properties

        public UserInformation CurrentUser
        {
            get
            {
                return _currentUser;
            }
            set
            {
                _currentUser = value;
                OnPropertyChanged("CurrentUser");
            }
        }

        /// <summary>
        /// Set by the manage-accounts edit command when the edited account matches the signed-in
        /// user or, with no one signed in, any stored account. Neither flag raises PropertyChanged.
        /// </summary>
        public bool IsCurrentUserEdit { get; set; }
        /// <summary>
        /// True only while the edit log-on window is showing.
        /// </summary>
        public bool IsInEditUserInfo { get; set; }

        public bool IsRememberUserDetails
        {
            get
            {
                return isRememberUserDetails;
            }
            set
            {
                isRememberUserDetails = value;
                OnPropertyChanged("IsRememberUserDetails");
            }
        }

        /// <summary>
        /// The account picked for editing in the manage-accounts dialog.
        /// </summary>
        public UserInformation PreviousUser
        {
            get
            {
                return _previousUser;
            }
            set
            {
                _previousUser = value;
                OnPropertyChanged("PreviousUser");
            }
        }

        public RelayCommand SwitchUserAccountCommand
        {
            get;
            set;
        }

        public ObservableCollection<UserInformation> UserDetails
        {
            get
            {
                return _userDetails;
            }
            // Only this assembly can replace the collection; the manage-accounts dialog reads and
            // replaces this same instance.
            internal set
            {
                _userDetails = value;
                OnPropertyChanged("UserDetails");
            }
        }

        #endregion
    }
}
