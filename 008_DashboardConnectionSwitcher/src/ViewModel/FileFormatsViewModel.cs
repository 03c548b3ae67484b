/*
 * Backs a form for picking a data file and building its connection string from a
 * `ConnectionParameter` model. `FileBrowse` sets the open-file dialog's filter from
 * `DataProvider.FileType`, then writes the chosen path and a default delimiter into the model:
 * comma, or tab for `.xer` files. The separator combo box index (`SeparatorType`) becomes a
 * delimiter character in `Model.Separator` only when `SeparatorTypeChanged` runs or a file is
 * browsed. Each read of `FileConnectionString` rebuilds the string from the current model.
 * `ResetViewModel` clears the path, password, cloud type and file selections, and restores the
 * comma delimiter.
 */
using DashboardConnectionSwitcher.DataProvider;
using DashboardConnectionSwitcher.Helper;
using DashboardConnectionSwitcher.Model;
using Microsoft.Win32;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using static Syncfusion.Dashboard.Base.Data.Connection.ConnectionModel;
using System.Collections.Generic;
using System.IO;
using System.Collections.ObjectModel;
using System;

namespace DashboardConnectionSwitcher.ViewModel
{
    public class FileFormatsViewModel : ViewModelBase, IConnectionViewModel
    {
        /// <summary>
        /// Starts true. `FileBrowse` sets it back to true for every picked file and to false only
        /// when the file's extension is exactly `.xer`.
        /// </summary>
        private bool _isXer = true;
        #region Constructor
        /// <summary>
        /// `Model` must be created first because the constructor later sets `Model.IsLocal`, and
        /// `GenerateComboBoxItems` must run so the combo box has four entries matching
        /// `SeparatorType` indices 0 to 3.
        /// </summary>
        public FileFormatsViewModel(IConnectionProvider connectionProvider, IDialogService openFileDialogService)
        {
            Model = new ConnectionParameter();
            this.DataProvider = new ConnectionDataProvider();
            this.ConnectionProvider = connectionProvider;
            this.dialogService = openFileDialogService;
            this.FileBrowseCommand = new RelayCommand(new Action<object>(FileBrowse));
            this.GenerateComboBoxItems();
            this.SeparatorType = 0;
            this.Model.IsLocal = true;
            this.SeparatorTypeSelectionCommand = new RelayCommand(new Action<object>(SeparatorTypeChanged));
            this.ServerFileName = new ObservableCollection<string>();
        }

        public bool IsXer
        {
          get
          {
            return this._isXer;
          }
          set
          {
            this._isXer = value;
            this.OnPropertyChanged("IsXer");
          }
        }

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
        /// While `Model.IsLocal` is true, which the constructor sets, any assigned value is
        /// discarded and replaced with `Model.SelectedFile`, so the property follows the model
        /// rather than the caller.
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
                if (this.Model.IsLocal)
                {
                    this.selectedFile = this.Model.SelectedFile;
                }

                this.OnPropertyChanged("SelectedFile");
            }
        }

        /// <summary>
        /// Index into `SeparatorCollection`: 0 Comma, 1 Semicolon, 2 Space, 3 Tab. Setting it only
        /// raises a notification; `Model.Separator` changes in `SeparatorTypeChanged` or
        /// `FileBrowse`.
        /// </summary>
        public int SeparatorType
        {
            get
            {
                return this.separatorType;
            }
            set
            {
                this.separatorType = value;
                this.OnPropertyChanged("SeparatorType");
            }
        }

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
        /// The getter calls `GetDataConnectionString`, which assigns back through this setter, so
        /// every read regenerates the string and also raises a `FileConnectionString` change
        /// notification.
        /// </summary>
        public string FileConnectionString
        {
            get
            {
                GetDataConnectionString();
                return connectionString;
            }
            set
            {
                connectionString = value;
                OnPropertyChanged("FileConnectionString");
            }
        }

        /// <summary>
        /// Same pattern as `SelectedFile`: with `Model.IsLocal` true, the stored value is taken
        /// from `Model.SelectedType` instead of the assigned value.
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
                if (this.Model.IsLocal)
                {
                    this.selectedCloudType = this.Model.SelectedType;
                }

                OnPropertyChanged("SelectedCloudType");
            }
        }

        public bool IsTxt
        {
            get
            {
                return this.isTxt;
            }
            set
            {
                this.isTxt = value;
                this.OnPropertyChanged("IsTxt");
            }
        }

        public bool IsCsv
        {
            get
            {
                return this.isCsv;
            }
            set
            {
                this.isCsv = value;
                this.OnPropertyChanged("IsCsv");
            }
        }
        #endregion
        #region Interface members
        public IConnectionProvider ConnectionProvider { get; set; }
        public ConnectionDataProvider DataProvider { get; set; }
        public RelayCommand SeparatorTypeSelectionCommand { get; set; }
        public List<SeparatorComboItem> SeparatorCollection { get; set; }
        #endregion
        public RelayCommand FileBrowseCommand { get; set; }
        private string selectedCloudType;
        private ConnectionParameter model;
        private string connectionString;
        private IDialogService dialogService;
        private bool isTxt;
        private bool isCsv;
        private bool isServerConnected;
        private ObservableCollection<string> serverFileName;
        private string selectedFile;
        private int separatorType;
        #region Methods
        public void GetDataConnectionServerNames()
        {
            
        }

        public void GetDataConnectionDatabases()
        {
         
        }
        /// <summary>
        /// Converts the model through `MainWindowViewModel.GetConnectionParameters`, then asks the
        /// generator for a string using the Json provider type and the Excel DBMS type.
        /// </summary>
        public void GetDataConnectionString()
        {
            var connectionParameters = MainWindowViewModel.GetConnectionParameters(Model);
            var p = new ConnectionStringGenerator();
            this.FileConnectionString = p.GetConnectionString(connectionParameters, ConnectionProviderType.Json, Syncfusion.Dashboard.Base.Data.OdbcDbmsType.Excel);
        }

        public void GetCube()
        {
          
        }

        /// <summary>
        /// Relies on `ServerFileName` being non-null, which the constructor guarantees. Credentials
        /// other than the password, and `Model.IsLocal`, are left as they are.
        /// </summary>
        internal void ResetViewModel()
        {
            this.Model.FilePath = string.Empty;
            this.Model.Password = string.Empty;
            this.Model.CloudType = string.Empty;
            ServerFileName.Clear();
            // Because `Model.IsLocal` is normally true, this assignment stores the current
            // `Model.SelectedFile` rather than the empty string.
            SelectedFile = string.Empty;
            this.Model.SelectedFile = string.Empty;
            this.Model.Separator = ',';
            SeparatorType = 0;
        }
        /// <summary>
        /// Reads `SeparatorType`, not the command parameter. For example, index 1 sets `';'`, and
        /// any index outside 0 to 3 leaves `Model.Separator` unchanged.
        /// </summary>
        internal void SeparatorTypeChanged(object parameter)
        {
            switch (this.SeparatorType)
            {
                case 0:
                    this.Model.Separator = ',';
                    break;

                case 1:
                    this.Model.Separator = ';';
                    break;

                case 2:
                    this.Model.Separator = ' ';
                    break;

                case 3:
                    this.Model.Separator = '\t';
                    break;
            }
        }
        /// <summary>
        /// The order of the `Add` calls defines the indices that `SeparatorTypeChanged` and
        /// `FileBrowse` use, so reordering them would map the combo box text to the wrong
        /// delimiter.
        /// </summary>
        private void GenerateComboBoxItems()
        {
            List<SeparatorComboItem> SeparatorTypeCollection = new List<SeparatorComboItem>();
            SeparatorTypeCollection.Add(new SeparatorComboItem() { SeparatorText = "Comma" });
            SeparatorTypeCollection.Add(new SeparatorComboItem() { SeparatorText = "Semicolon" });
            SeparatorTypeCollection.Add(new SeparatorComboItem() { SeparatorText = "Space" });
            SeparatorTypeCollection.Add(new SeparatorComboItem() { SeparatorText = "Tab" });
            this.SeparatorCollection = SeparatorTypeCollection;
        }
        private void FileBrowse(object command)
        {
            // `FileTypeInfo` values not listed here get no filter or extension assignment before
            // the dialog is shown.
            switch (this.DataProvider.FileType)
            {
                case FileTypeInfo.Excel:
                    this.dialogService.DefaultExt = "xls";
                    this.dialogService.Filter = "Excel Files|*.xls;*.xlsx;*.xlsm";
                    break;

                case FileTypeInfo.XML:
                    this.dialogService.Filter = "XML Files (*.xml)|*.xml";
                    this.dialogService.FilterIndex = 0;
                    this.dialogService.DefaultExt = "xml";
                    break;

                case FileTypeInfo.CSV:
                    this.dialogService.DefaultExt = "xls";
                    this.dialogService.Filter = "CSV files (*.csv)|*.csv|" + "TSV files (*.tsv)|*.tsv";
                    break;

                case FileTypeInfo.Access:
                    this.dialogService.Filter = "Files(*.mdb, *.accdb)|*.mdb;*.accdb";
                    break;

                case FileTypeInfo.JSON:
                    this.dialogService.Filter = "Files(*.json, *.JSON)|*.json;*.JSON";
                    break;

                case FileTypeInfo.XER:
                    this.dialogService.DefaultExt = "xls";
                    this.dialogService.Filter = "Text Documents (*.txt,*.xer)|*.txt;*.xer";
                    break;
            }

            // Only an explicit true result is acted on; a null or false result (cancel) leaves the
            // model and separator untouched.
            bool? result = dialogService.ShowDialog();
            if (result.HasValue && (bool)result)
            {
                string path = dialogService.FileName;
                this.Model.FilePath = path;
                // `Path.GetExtension` returns the extension with its leading dot, and the
                // comparison below is case-sensitive, so `"report.XER"` takes the comma defaults.
                string ext = Path.GetExtension(path);
                // Defaults applied to every picked file are `IsXer` true, comma and index 0; a
                // `.xer` file then overrides them with tab, index 3 and `IsXer` false.
                IsXer = true;
                this.Model.Separator = ',';
                SeparatorType = 0;
                if (ext == ".xer")
                {
                  this.Model.Separator = '\t';
                  SeparatorType = 3;
                  IsXer =false;
                }

                // A newly chosen file always starts without a password.
                this.Model.Password = string.Empty;
            }
        }
      #endregion  
    }
}
