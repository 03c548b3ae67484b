namespace DashboardApplication.ChildWindows.ViewModel
{
    #region Namespace

    #region using Namespace

    using DashboardApplication.ChildWindows.Model;
    using DashboardApplication.DataConnection.ViewModel;
    using DashboardApplication.Helpers;
    using DashboardApplication.Localization;
    using DashboardApplication.ViewModel;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Input;
    using System.Windows.Controls;

    #endregion

    #endregion

    /// <summary>
    /// Confirm File Name View Model.
    /// </summary>
    public class ConfirmFileNameViewModel : ViewModelBase
    {
        /// <summary>
        /// Holds the files shown for publishing; each entry has a name, an upload mode and, when
        /// renamed, a new name.
        /// </summary>
        private ConfirmFileNameModel _confirmFileModel;
        private List<ConfirmFileNameModel> _confirmFileList;
        private bool _isClose;
        private bool _isUpdate;

        #region Properties

        /// <summary>
        /// Gets or sets the Update Command.
        /// </summary>
        /// <value>The Update Command.</value>
        public RelayCommand UpdateCommand { get; set; }

        /// <summary>
        /// Gets or sets the Close Command.
        /// </summary>
        /// <value>The Close Command.</value>
        public RelayCommand CloseCommand { get; set; }

        /// <summary>
        /// Gets or sets the Confirm File Name Model.
        /// </summary>
        /// <value>The Confirm File Name Model.</value>
        public ConfirmFileNameModel ConfirmFileModel
        {
            get
            {
                return this._confirmFileModel;
            }

            set
            {
                this._confirmFileModel = value;
                this.OnPropertyChanged("ConfirmFileModel");
            }
        }

        /// <summary>
        /// Gets or sets the Confirm File Name Model List.
        /// </summary>
        /// <value>The Confirm File Name Model List.</value>
        public List<ConfirmFileNameModel> ConfirmFileList
        {
            get
            {
                return this._confirmFileList;
            }

            set
            {
                this._confirmFileList = value;
                this.OnPropertyChanged("ConfirmFileList");
            }
        }

        /// <summary>
        /// Gets or sets the Is Close Property.
        /// </summary>
        /// <value>The Is Close Property.</value>
        public bool IsClose
        {
            get
            {
                return this._isClose;
            }

            set
            {
                this._isClose = value;
                this.OnPropertyChanged("IsClose");
            }
        }

        /// <summary>
        /// Gets or sets the Is Update Property.
        /// </summary>
        /// <value>The Is Update Property.</value>
        public bool IsUpdate
        {
            get
            {
                return this._isUpdate;
            }

            set
            {
                this._isUpdate = value;
                this.OnPropertyChanged("IsUpdate");
            }
        }

        /// <summary>
        /// Publishing is allowed until a rename entry is found to be empty or unchanged.
        /// </summary>
        private bool _publishButtonEnable = true;
        
        public bool PublishButtonEnable
        {
            get
            {
                return this._publishButtonEnable;
            }

            set
            {
                this._publishButtonEnable = value;
                this.OnPropertyChanged("PublishButtonEnable");
            }
        }

        #endregion

        #region Constructor
        public ConfirmFileNameViewModel()
        {
            this.UpdateCommand = new RelayCommand(this.UpdateCommandExecuted);
            this.CloseCommand = new RelayCommand(this.CloseCommandExecuted);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// IsUpdate tells the caller the user confirmed; IsClose closes the dialog in both
        /// commands.
        /// </summary>
        private void UpdateCommandExecuted(object obj)
        {
            this.IsUpdate = true;
            this.IsClose = true;
        }

        private void CloseCommandExecuted(object obj)
        {
            this.IsUpdate = false;
            this.IsClose = true;
        }

        /// <summary>
        /// Text box text changed event executed
        /// </summary>
        /// <param name="sender">Control calling the event handler</param>
        /// <param name="e">event parameter</param>
        public void RenameFileExistEvent(object sender, ExecutedRoutedEventArgs e)
        {
            ConfirmFileNameModel model = e.Parameter as ConfirmFileNameModel;
            var filename = (e.OriginalSource as TextBox).Text.ToString();
            // The typed name must be non-empty and differ from the original ignoring case, so
            // "Report" renamed to "report" still disables Publish.
            if (string.IsNullOrEmpty(filename) || (!string.IsNullOrEmpty(filename) && (filename.ToLower() == model.FileName.ToLower())))
            {
                this.PublishButtonEnable = false;
                return;
            }
            else
            {
                // Passing the edited box is not enough: every other entry in rename mode is
                // checked again below, and any empty or unchanged name disables Publish.
                this.PublishButtonEnable = true;
            }
            foreach (var renameModelText in this.ConfirmFileList.Where(i => i.FileUploadMode == ResourceWrapper.FileEntityRenameFile))
            {
                if (string.IsNullOrEmpty(renameModelText.RenameText) || renameModelText.RenameText.ToLower().Equals(renameModelText.FileName.ToLower()))
                {
                    this.PublishButtonEnable = false;
                }
            }
        }

        /// <summary>
        /// Combo box selection changed event executed
        /// </summary>
        /// <param name="sender">Control calling the event handler</param>
        /// <param name="e">event parameter</param>
        public void RenameFileSelectionChangedEvent(object sender, ExecutedRoutedEventArgs e)
        {
            // Choosing a mode other than rename re-enables Publish only if every remaining rename
            // entry has a valid new name.
            if ((e.OriginalSource as ComboBoxItem).Content.ToString() != ResourceWrapper.FileEntityRenameFile)
            {
                this.PublishButtonEnable = true;
                foreach (var renameModelText in this.ConfirmFileList.Where(i => i.FileUploadMode == ResourceWrapper.FileEntityRenameFile))
                {
                    if (string.IsNullOrEmpty(renameModelText.RenameText) || renameModelText.RenameText.ToLower().Equals(renameModelText.FileName.ToLower()))
                    {
                        this.PublishButtonEnable = false;
                    }
                }
            }
            else
            {
                // Choosing rename disables Publish until a new name is typed, since the text box
                // check re-enables it.
                this.PublishButtonEnable = false;
            }
        }

        #endregion
    }
}
