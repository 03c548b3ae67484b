using DashboardApplication.Localization;
using System.Windows;

namespace DashboardApplication.ChildWindows.Model
{
    /// <summary>
    /// Represents the model for confirming a file name.
    /// </summary>
    /// <seealso cref="DashboardApplication.ViewModel.ViewModelBase" />
    public class ConfirmFileNameModel : DashboardApplication.ViewModel.ViewModelBase
    {
        #region Private Variables

        string _fileValue;

        string _fileUploadMode;

        string _renameText;

        /// <summary>
        /// Starts collapsed so the rename box stays hidden until the rename upload mode is chosen.
        /// </summary>
        Visibility _renameBoxvisiblity = Visibility.Collapsed;

        string _filename;

        string _fileDatasourceName;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfirmFileNameModel" /> class.
        /// </summary>
        public ConfirmFileNameModel()
        {

        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the file value.
        /// </summary>
        /// <value>
        /// The file value.
        /// </value>
        public string FileValue
        {
            get
            {
                return _fileValue;
            }
            set
            {
                _fileValue = value;
                OnPropertyChanged("FileValue");
            }
        }

        /// <summary>
        /// Gets or sets the file upload mode.
        /// </summary>
        /// <value>
        /// The file upload mode.
        /// </value>
        public string FileUploadMode
        {
            get
            {
                return _fileUploadMode;
            }
            set
            {
                _fileUploadMode = value;
                // The mode is compared with the localized resource string, so the value assigned
                // must come from the same ResourceWrapper text in the current culture or the
                // rename box never shows.
                if (FileUploadMode == ResourceWrapper.FileEntityRenameFile)
                {
                    // Clearing RenameText each time rename mode is chosen drops any name typed
                    // earlier, so a reselected rename starts empty.
                    RenameText = string.Empty;
                    RenameBoxvisiblity = Visibility.Visible;
                }
                else
                {
                    RenameBoxvisiblity = Visibility.Collapsed;
                }
                // Visibility is updated before the mode notification, so listeners reacting to
                // FileUploadMode already see the matching box state.
                OnPropertyChanged("FileUploadMode");
            }
        }

        /// <summary>
        /// Gets or sets the rename boxvisiblity.
        /// </summary>
        /// <value>
        /// The rename boxvisiblity.
        /// </value>
        public Visibility RenameBoxvisiblity
        {
            get
            {
                return _renameBoxvisiblity;
            }
            set
            {
                _renameBoxvisiblity = value;
                OnPropertyChanged("RenameBoxvisiblity");
            }
        }

        /// <summary>
        /// Gets or sets the rename text.
        /// </summary>
        /// <value>
        /// The rename text.
        /// </value>
        public string RenameText
        {
            get
            {
                return _renameText;
            }
            set
            {
                _renameText = value;
                OnPropertyChanged("RenameText");
            }
        }


        /// <summary>
        /// Gets or sets the name of the file.
        /// </summary>
        /// <value>
        /// The name of the file.
        /// </value>
        public string FileName
        {
            get
            {
                return _filename;
            }
            set
            {
                // FileName and FileDatasourceName raise no change notification, so bindings to
                // them do not refresh after the value changes.
                _filename = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the file datasource.
        /// </summary>
        /// <value>
        /// The name of the file datasource.
        /// </value>
        public string FileDatasourceName
        {
            get
            {
                return _fileDatasourceName;
            }
            set
            {
                _fileDatasourceName = value;
            }
        }

        #endregion
    }
}
