using System.Windows;
using System.Windows.Controls;
using DashboardConnectionSwitcher.DataProvider;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Serialization;
using Syncfusion.Dashboard.Base.Data;

namespace DashboardConnectionSwitcher.ViewModel
{
    /// <summary>
    /// View model for AzureTable
    /// </summary>
    public class AzureTableStorageViewModel : ViewModelBase, IConnectionViewModel
    {
        #region Fields

        /// <summary>
        /// Holds the model values
        /// </summary>
        private ConnectionParameter model;

        /// <summary>
        /// Holds the connection string
        /// </summary>
        private string connectionString;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the AzureTableStorageViewModel class.
        /// </summary>
        /// <param name="connectionProvider">Instance of <see cref="IConnectionProvider"/></param>
        public AzureTableStorageViewModel(IConnectionProvider connectionProvider)
        {
            // Assinging active provider to this.
            this.ConnectionProvider = connectionProvider;

            // Initializing Model.
            this.Model = new ConnectionParameter();
        }
        #endregion Constructor

        #region Methods

        /// <summary>
        /// Gets the Azure Table Storage connection string
        /// </summary>
        public void GetDataConnectionString()
        {
            // Turns the current Model values into the parameter set the generator expects, so a
            // reset or edited Model is picked up on the next read.
            var ConnectionParameters = MainWindowViewModel.GetConnectionParameters(this.Model);

            ConnectionStringGenerator ConnStringGenerator = new ConnectionStringGenerator();
            // Assigning through the property raises the change notification; the getter then
            // returns the value stored here.
            this.AzureTableStorageConnectionString = ConnStringGenerator.GetConnectionString(ConnectionParameters, ConnectionProviderType.AzureTables, OdbcDbmsType.MSAccess);
        }

        /// <summary>
        /// Not used for this connection type.
        /// </summary>
        public void GetDataConnectionServerNames()
        {
        }

        /// <summary>
        /// Not used for this connection type.
        /// </summary>
        public void GetDataConnectionDatabases()
        {
        }

        /// <summary>
        /// Not used for this connection type.
        /// </summary>
        public void GetCube()
        {
        }

        #endregion Methods

        #region Internal Methods

        /// <summary>
        /// Reset the values in the view model
        /// </summary>
        internal void ResetViewModel()
        {
            // Clears the credentials in place rather than replacing Model, so no "Model" change
            // notification is raised.
            this.Model.AccountKey = string.Empty;
            this.Model.AccountName = string.Empty;
        }

        #endregion Internal Methods

        #region Properties

        /// <summary>
        /// Gets or sets the Model
        /// </summary>
        public ConnectionParameter Model
        {
            get 
            {
                return this.model;
            }

            set
            {
                // Replacing the whole Model notifies bindings so they rebind to the new instance's
                // fields.
                this.model = value;
                this.OnPropertyChanged("Model");
            }
        }

        /// <summary> 
        /// Gets or sets the connection provider
        /// </summary>
        public IConnectionProvider ConnectionProvider { get; set; }


        /// <summary>
        /// Gets or sets the Azure Table Storage connection string
        /// </summary>
        public string AzureTableStorageConnectionString
        {
            get
            {
                // Every read rebuilds the string from the current Model, so edits to the account
                // name or key show up without any explicit refresh.
                this.GetDataConnectionString();
                return this.connectionString;
            }

            set
            {
                if (this.connectionString == value)
                {
                    return;
                }

                this.connectionString = value;
                // The notification is raised under the property's own name, so bindings to this
                // property refresh when the value changes.
                this.OnPropertyChanged("AzureTableStorageConnectionString");
            }
        }

        #endregion Properties
    }
}
