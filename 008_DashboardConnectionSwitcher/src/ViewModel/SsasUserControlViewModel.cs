using DashboardConnectionSwitcher.Alertbox;
using DashboardConnectionSwitcher.DataProvider;
using DashboardConnectionSwitcher.Helper;
using Microsoft.Win32;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace DashboardConnectionSwitcher.ViewModel
{
    /// <summary>
    /// Class used to perform SSAS operation with user controls.
    /// </summary>
    public class SsasUserControlViewModel : ViewModelBase, IConnectionViewModel
    {
        #region Fields
        /// <summary>
        /// Contains the database.
        /// </summary>
        private ObservableCollection<string> databases;

        /// <summary>
        /// Contains the Server names collection.
        /// </summary>
        private ObservableCollection<string> serverNames;

        /// <summary>
        /// Contains the cube.
        /// </summary>
        private ObservableCollection<string> cubes;

        /// <summary>
        /// Contains the model.
        /// </summary>
        private ConnectionParameter model;

        /// <summary>
        /// Contain the ssas connection string.
        /// </summary>
        private string connectionString;

        /// <summary>
        /// Variable used to manage the server name's loading.
        /// </summary>
        private bool isServerNamesLoaded = true;
        #endregion

        #region Ctor
        /// <summary>
        /// Initializes a new instance of the <see cref="SsasUserControlViewModel"/> class.
        /// </summary>
        public SsasUserControlViewModel(IConnectionProvider connectionProvider)
        {
            // There is no server-list command here. The server name or cube file is typed in or
            // picked through the file browser.
            this.ConnectionProvider = connectionProvider;
            this.Model = new ConnectionParameter();
            this.GetDatabaseCommand = new RelayCommand(this.GetDatabases);
            this.FileBrowseCommand = new RelayCommand(this.FileBrowse);
            this.GetCubeCommand = new RelayCommand(this.GetCube);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the Databases.
        /// </summary>
        public ObservableCollection<string> Databases
        {
            get
            {
                return this.databases;
            }

            private set
            {
                this.databases = value;
                this.OnPropertyChanged("Databases");
            }
        }

        /// <summary>
        /// Gets the server names collection.
        /// </summary>
        public ObservableCollection<string> ServerNames
        {
            // No setter exists and nothing in this class assigns the field, so it stays null.
            get
            {
                return this.serverNames;
            }
        }

        /// <summary>
        /// Gets server cubes.
        /// </summary>
        public ObservableCollection<string> Cubes
        {
            get
            {
                return this.cubes;
            }

            private set
            {
                this.cubes = value;
                this.OnPropertyChanged("Cubes");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is server names loaded].
        /// </summary>
        /// <value><c>true</c> if [is server names loaded]; otherwise, <c>false</c>.</value>
        public bool IsServerNamesLoaded
        {
            get
            {
                return isServerNamesLoaded;
            }
            set
            {
                isServerNamesLoaded = value;
                OnPropertyChanged("IsServerNamesLoaded");
            }
        }

        /// <summary>
        /// Gets or sets the model.
        /// </summary>
        public ConnectionParameter Model
        {
            get
            {
                return this.model;
            }

            set
            {
                this.model = value;
                this.OnPropertyChanged("Model");
            }
        }

        /// <summary>
        /// Gets or sets the Ssas connection string.
        /// </summary>
        public string SsasConnectionString
        {
            get
            {
                // Each read rebuilds the string from Model and raises a change notification. Any
                // value assigned earlier is replaced on the next read.
                GetDataConnectionString();
                return this.connectionString;
            }

            set
            {
                this.connectionString = value;
                this.OnPropertyChanged("SsasConnectionString");
            }
        }

        /// <summary>
        /// Gets or sets the get database command to perform Sql Properties operation.
        /// </summary>
        /// <value>The get database command.</value>
        public RelayCommand GetDatabaseCommand { get; set; }

        /// <summary>
        /// Gets or sets the file browse command.
        /// </summary>
        /// <value>The file browse command.</value>
        public RelayCommand FileBrowseCommand { get; set; }

        /// <summary>
        /// Gets or sets the get cube command.
        /// </summary>
        /// <value>The get cube command.</value>
        public RelayCommand GetCubeCommand { get; set; }


        /// <summary>
        /// Gets or sets the connection provider.
        /// </summary>
        private IConnectionProvider ConnectionProvider
        {
            get;
            set;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Gets the data connection string.
        /// </summary>
        public void GetDataConnectionString()
        {
            // The parameters come from MainWindowViewModel here, not from the SQL view model's
            // copy method.
            ConnectionParameters parameters = MainWindowViewModel.GetConnectionParameters(this.Model);
            ConnectionStringGenerator generator = new ConnectionStringGenerator();
            this.SsasConnectionString = generator.GetConnectionString(parameters, ConnectionProviderType.SSAS, OdbcDbmsType.ALL);
        }

        /// <summary>
        /// Gets the data connection databases.
        /// </summary>
        public void GetDataConnectionDatabases()
        {
            // The flag is cleared around the lookup and restored when it ends, even when the
            // provider throws.
            IsServerNamesLoaded = false;
            try
            {
                Databases = this.ConnectionProvider.GetDataProviderDatabases(this.SsasConnectionString, ConnectionProviderType.SSAS, OdbcDbmsType.ALL);
            }
            finally
            {
                IsServerNamesLoaded = true;
            }

            // An empty list has two possible causes, so the message covers both and lets the user
            // type the name. A null result shows nothing.
            if (Databases != null && Databases.Count == 0)
            {
                AlertBox.Show("Either read permission is restricted for the user or there is no database found in the server. If read permission is restricted, type the database name manually.", MessageBoxButton.OKCancel, MessageBoxImage.Information, MessageBoxResult.OK, MessageBoxOptions.None);
            }
        }

        /// <summary>
        /// Gets the data connection server names.
        /// </summary>
        public void GetDataConnectionServerNames()
        {
        }

        /// <summary>
        /// Gets the cube.
        /// </summary>
        public void GetCube()
        {
            // Same loading-flag pattern as the database lookup, and the provider receives a
            // freshly built string.
            IsServerNamesLoaded = false;
            try
            {
                this.Cubes = this.ConnectionProvider.GetCube(this.SsasConnectionString, ConnectionProviderType.SSAS);
            }
            finally
            {
                IsServerNamesLoaded = true;
            }
        }

        /// <summary>
        /// Resets the view model.
        /// </summary>
        internal void ResetViewModel()
        {
            // SourceType 0 is the server source, so the form goes back to server mode with every
            // field blank.
            this.Model.AuthenticationType = 0;
            this.Model.CubeName = string.Empty;
            this.Model.CubePath = string.Empty;
            this.Model.Database = string.Empty;
            this.Model.Password = string.Empty;
            this.Model.SourceType = 0;
            this.Model.UserName = string.Empty;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Files the browse.
        /// </summary>
        /// <param name="command">The command.</param>
        private void FileBrowse(object command)
        {
            // Cleared before the dialog opens, so the previous cube choice is dropped even if the
            // user cancels. CubePath is replaced only when a file is chosen.
            this.Model.CubeName = string.Empty;
            OpenFileDialog fileDialog = new OpenFileDialog() { AddExtension = true, DefaultExt = "cub", Filter = "Cube (.cub)|*.cub" };
            // ShowDialog returns a nullable bool, and only true counts as a chosen file.
            if (fileDialog.ShowDialog().Value)
            {
                this.Model.CubePath = fileDialog.FileName;
            }
        }

        /// <summary>
        /// Gets the cube.
        /// </summary>
        /// <param name="command">The command.</param>
        private void GetCube(object command)
        {
            // The old list is replaced first, so a stale cube list never survives a failed check
            // below.
            this.Cubes = new ObservableCollection<string>();
            // CubePath holds the server name when SourceType is 0 and the cube file path
            // otherwise, hence the two messages.
            if (string.IsNullOrEmpty(this.Model.CubePath))
            {
                AlertBox.Show(this.Model.SourceType == 0 ? "Server Name should not be empty" : "Cube Path Empty", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK, MessageBoxOptions.None);
                return;
            }

            // Only a server source needs a database. A cube file is opened without one.
            if (string.IsNullOrEmpty(this.Model.Database) && this.Model.SourceType == 0)
            {
                AlertBox.Show("Database name required.", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK, MessageBoxOptions.None);
                return;
            }
            // The getter rebuilds the string on its next read, so GetCube still receives a value
            // built from the current Model.
            this.SsasConnectionString = string.Empty;
            // Every exception caught below becomes an alert showing its message.
            try
            {
                this.GetCube();
            }
            catch (ArgumentNullException exception)
            {
                AlertBox.Show(exception.Message, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
            }
            catch (InvalidCastException exception)
            {
                AlertBox.Show(exception.Message, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
            }
            catch (Exception exception)
            {
                AlertBox.Show(exception.Message, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
            }
        }

        /// <summary>
        /// Gets the databases.
        /// </summary>
        /// <param name="command">The command.</param>
        private void GetDatabases(object command)
        {
            try
            {
                // Get data connection databases
                this.GetDataConnectionDatabases();
            }
            catch
            {
                // Every failure gets this one message, whatever its cause, and the exception
                // details are not shown.
                AlertBox.Show("There is a problem in connecting the server.", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
            }
        }
        #endregion
    }
}
