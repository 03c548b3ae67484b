using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using DashboardApplication.Helpers;
using DashboardApplication.ViewModel;

namespace DashboardApplication.DataConnection.ViewModel
{
    /// <summary>
    /// ViewModel class for Filter Action master item
    /// </summary>
    public class FilterActionAddMasterViewModel : ViewModelBase
    {
        #region Fields 

        bool _closeAddMasterWindow;

        ObservableCollection<PendingMaster> _pendingMasters;

        Visibility _showError = Visibility.Collapsed;

        #endregion

        #region Constructor

        /// <summary>
        /// Initialize the new instance for <see cref="FilterActionAddMasterViewModel"/> class
        /// </summary>
        public FilterActionAddMasterViewModel()
        {
            //Commands 
            this.AddMasterCommand = new RelayCommand(AddMasterWindowClose);
            this.CancelAddMasterCommand = new RelayCommand(AddMasterWindowClose);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the AddMasterCommand command
        /// </summary>
        public RelayCommand AddMasterCommand { get; set; }

        /// <summary>
        /// Gets or sets the CancelAddMasterCommand command
        /// </summary>
        public RelayCommand CancelAddMasterCommand { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to close the window
        /// </summary>
        public bool CloseAddMasterWindow
        {
            get { return _closeAddMasterWindow; }
            set
            {
                _closeAddMasterWindow = value;
                OnPropertyChanged("CloseAddMasterWindow");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to add/edit the selected item.
        /// </summary>
        public bool IsAddMasterCollection { get; set; }

        /// <summary>
        /// Gets or sets a collection of the pending master.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public ObservableCollection<PendingMaster> PendingMasters
        {
            get { return _pendingMasters; }
            set
            {
                _pendingMasters = value;
                OnPropertyChanged("PendingMasters");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to show error.
        /// </summary>
        public Visibility ShowError
        {
            get { return _showError; }
            set
            {
                _showError = value;
                OnPropertyChanged("ShowError");
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// To close the add master window.
        /// </summary>
        /// <param name="sender">Represents the argument specified by command</param>
        public void AddMasterWindowClose(object sender)
        {
            // Add and cancel share this handler, and only the command parameter "Add" marks the
            // result as an add. A parameter that is not a string throws on the cast.
            IsAddMasterCollection = (string)sender == "Add";
            // An add with nothing selected shows the error and leaves the window open.
            // PendingMasters must be set before an add, or Any throws.
            if (IsAddMasterCollection && !PendingMasters.Any(i => i.IsSelected)) { ShowError = Visibility.Visible; return; }
            // A cancel always closes, with no selection check.
            CloseAddMasterWindow = true;
        }

        #endregion
    }
}
