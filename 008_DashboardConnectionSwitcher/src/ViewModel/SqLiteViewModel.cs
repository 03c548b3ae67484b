/*
 * Keeps a SQLite file location in a ConnectionParameter model and builds a connection string from
 * it. The file is chosen locally through a .db file dialog or, for cloud sources, resolved from
 * the model's parameters and cached in Model.FilePath. While the model is local, the
 * SelectedCloudType and SelectedFile setters discard the assigned value and mirror the model
 * instead.
 */
using Microsoft.Win32;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Data.Connection;
using DashboardConnectionSwitcher.DataProvider;
using DashboardConnectionSwitcher.Helper;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace DashboardConnectionSwitcher.ViewModel
{
    /// <summary>
    /// SqLite View Model in order to get SQl Light connection string.
    /// </summary>
    public class SqLiteViewModel : ViewModelBase
    {
        private ConnectionParameter model;
        private bool isServerConnected;
        private ObservableCollection<string> serverFileName;
        private string selectedCloudType;
        private string selectedFile;

        /// <summary>
        /// Initializes a new instance of the <see cref="SqLiteViewModel" /> class.
        /// </summary>        
        public SqLiteViewModel()
        {
            // The model is created before IsLocal is set on it. The file list starts empty rather
            // than null so that ResetViewModel can clear it.
            this.Model = new ConnectionParameter();
            FileBrowseCommand = new RelayCommand(FileBrowse);
            this.Model.IsLocal = true;
            this.ServerFileName = new ObservableCollection<string>();
        }

        /// <summary>
        /// Gets or sets the Connection parameter Model
        /// </summary>
        public ConnectionParameter Model
        {
            get
            {
                return model;
            }

            set
            {
                model = value;
                OnPropertyChanged("Model");
            }
        }

        /// <summary>
        /// Gets or sets the command for file browse.
        /// </summary>        
        public RelayCommand FileBrowseCommand { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsServerConnected
        /// </summary>        
        public bool IsServerConnected
        {
            get
            {
                return this.isServerConnected;
            }

            set
            {
                this.isServerConnected = value;
                this.OnPropertyChanged("IsServerConnected");
            }
        }

        /// <summary>
        /// Gets or sets selected Cloud Type.
        /// </summary>  
        public string SelectedCloudType
        {
            get
            {
                return this.selectedCloudType;
            }

            set
            {
                this.selectedCloudType = value;
                // In local mode the assigned value is replaced by Model.SelectedType; the
                // notification is raised either way.
                if (this.Model.IsLocal)
                {
                    this.selectedCloudType = this.Model.SelectedType;
                }

                this.OnPropertyChanged("SelectedCloudType");
            }
        }

        /// <summary>
        /// Gets or sets ServerFileName.
        /// </summary>
        public ObservableCollection<string> ServerFileName
        {
            get
            {
                return this.serverFileName;
            }

            set
            {
                this.serverFileName = value;
                this.OnPropertyChanged("ServerFileName");
            }
        }

        /// <summary>
        /// Gets or sets the selected file for SQl Light 
        /// </summary> 
        public string SelectedFile
        {
            get
            {
                return this.selectedFile;
            }

            set
            {
                this.selectedFile = value;

                // The same rule applies here: in local mode Model.SelectedFile wins over whatever
                // value was assigned.
                if (this.Model.IsLocal)
                {
                    this.selectedFile = this.Model.SelectedFile;
                }

                this.OnPropertyChanged("SelectedFile");
            }
        }

        /// <summary>
        /// Gets the connection string.
        /// </summary> 
        internal string ConnectionString
        {
            get
            {
                if (this.Model != null)
                {
                    // A cloud model without a path has its path resolved here. The result is
                    // stored, so later reads skip the lookup.
                    if (this.Model.IsCloud && string.IsNullOrEmpty(this.Model.FilePath))
                    {
                        Syncfusion.Dashboard.Base.Data.ConnectionParameters dataConnectionParameter = MainWindowViewModel
                                             .GetConnectionParameters(this.Model);
                        this.Model.FilePath = ConnectionModel.GetFilePathForCloudData(dataConnectionParameter);
                    }

                    // If there is still no path, because no local file was chosen or the cloud
                    // lookup returned nothing, there is no connection string.
                    if (string.IsNullOrEmpty(this.Model.FilePath))
                    {
                        return string.Empty;
                    }
                }

                // Example: FilePath "sample.db" gives "Data
                // Source=sample.db;Version=3;New=False;Compress=True;". The model's password is
                // not included.
                var connectionString = "Data Source=" + this.Model.FilePath + ";Version=3;New=False;Compress=True;";
                return connectionString;
            }
        }

        /// <summary>
        /// Reset the Model.
        /// </summary>
        internal void ResetViewModel()
        {
            this.Model.FilePath = string.Empty;
            this.Model.Password = string.Empty;
            // These go through the setters, so in local mode they take the model's current values
            // rather than staying empty.
            this.SelectedCloudType = string.Empty;
            this.ServerFileName.Clear();
            this.SelectedFile = string.Empty;
            this.Model.SelectedFile = string.Empty;
        }

        /// <summary>
        /// FileBrowse the specified .db file
        /// </summary>
        /// <param name="sender">The sender.</param>
        private void FileBrowse(object sender)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog() { AddExtension = true };
            openFileDialog.Filter = "SQLite Databases (*.db)|*.db;";
            bool? result = openFileDialog.ShowDialog();
            // ShowDialog yields false or null when nothing is confirmed. Only a confirmed choice
            // changes the model.
            if (result.HasValue && result.Value)
            {
                string selectedfileName = openFileDialog.FileName;
                this.Model.FilePath = selectedfileName;
                // The password is cleared so that a password entered for a previously chosen file
                // does not stay on the model.
                this.Model.Password = string.Empty;
            }
        }
    }
}
