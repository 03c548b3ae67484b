using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;
using DashboardApplication.Helpers;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.DashboardDesigner.Security.Model;

namespace DashboardApplication.ViewModel
{
    /// <summary>
    /// Raised when the user filter dialog is confirmed.
    /// </summary>
    public class UserFilterDialogEventArgs : EventArgs
    {
    }

    /// <summary>
    /// View model of the user filter dialog: the users or groups to copy a mapping from, the
    /// users of a group, or the user filters to import or export.
    /// </summary>
    public class UserFilterWindowDialogViewModel : ViewModelBase
    {
        private DialogMenu dialogMenuType;
        private bool isSelected;
        private bool isClose;
        private string windowTitle;

        public UserFilterWindowDialogViewModel()
        {
            OkCommand = new RelayCommand(OkCommandExecuted);
            CancelCommand = new RelayCommand(i => IsClose = true);
            SelectedUserFilterList = new ObservableCollection<UserFilterInformation>();
            ImportSelectedUserFilterList = new List<UserFilter>();
            XmlElementObj = new List<UserFilter>();
        }

        /// <summary>Raised by OK, before the dialog closes.</summary>
        public event EventHandler<UserFilterDialogEventArgs> ConditionExecuted;

        public ICommand OkCommand { get; set; }

        public ICommand CancelCommand { get; set; }

        public DialogMenu DialogMenuType
        {
            get { return dialogMenuType; }
            set { dialogMenuType = value; OnPropertyChanged("DialogMenuType"); }
        }

        public string WindowTitle
        {
            get { return windowTitle; }
            set { windowTitle = value; OnPropertyChanged("WindowTitle"); }
        }

        /// <summary>Whether something is chosen, which enables OK.</summary>
        public bool IsSelected
        {
            get { return isSelected; }
            set { isSelected = value; OnPropertyChanged("IsSelected"); }
        }

        public bool IsClose
        {
            get { return isClose; }
            set { isClose = value; OnPropertyChanged("IsClose"); }
        }

        /// <summary>The mapped users and groups whose mapping can be copied.</summary>
        public ListCollectionView UserGroupListForCopy { get; set; }

        public ServerInformation SelectedUserOrGroupForCopy { get; set; }

        /// <summary>The checked users and groups, set by OK.</summary>
        public List<ServerInformation> SelectedCopyList { get; private set; }

        /// <summary>True to add the copied values to a mapping, false to replace it.</summary>
        public bool IsMergeClicked { get; set; }

        public List<ApiUserDetail> UsersInGroup { get; set; }

        /// <summary>The filters of the window, to choose the ones to export.</summary>
        public ObservableCollection<UserFilterInformation> UserFilters { get; set; }

        public ObservableCollection<UserFilterInformation> SelectedUserFilterList { get; set; }

        /// <summary>The filters of the file being imported.</summary>
        public List<UserFilter> XmlElementObj { get; set; }

        public List<UserFilter> ImportSelectedUserFilterList { get; set; }

        private void OkCommandExecuted(object parameter)
        {
            if (UserGroupListForCopy != null)
            {
                SelectedCopyList = UserGroupListForCopy.OfType<ServerInformation>().Where(i => i.IsSelected).ToList();
                if (SelectedCopyList.Count == 0 && SelectedUserOrGroupForCopy != null)
                    SelectedCopyList.Add(SelectedUserOrGroupForCopy);
            }

            if (ConditionExecuted != null)
                ConditionExecuted(this, new UserFilterDialogEventArgs());
            IsClose = true;
        }
    }
}
