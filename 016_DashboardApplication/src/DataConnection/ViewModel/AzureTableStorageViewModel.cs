using DashboardApplication.DataConnection.DataProvider;
using DashboardApplication.DataConnection.Model;
using DashboardApplication.ViewModel;
using System.Data;
using System.Threading.Tasks;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using System;
using DataTable = System.Data.DataTable;

namespace DashboardApplication.DataConnection.ViewModel
{
    /// <summary>
    /// Specifies the join mode of tables.
    /// </summary>
    public sealed class JoinConditionMode
    {
        internal const string InnerJoin = "Inner Join";
        internal const string LeftOuterJoin = "Left Outer Join";
    }

    /// <summary>
    /// Represents viewmodel class for Azure Table Storage
    /// </summary>
    public class AzureTableStorageViewModel : ViewModelBase, IConnectionViewModel
    {
        /// <summary>
        /// Holds the instance of IConnectionProvider,which provides the collection for databases ,cubes and tables.
        /// </summary>
        public IConnectionProvider ConnectionProvider;
        private ConnectionParameter _model;
        private string _connectionString;

        /// <summary>
        /// Gets or sets the connection parameters.
        /// </summary>
        /// <value>The model.</value>
        public ConnectionParameter Model
        {
            get { return _model; }
            set { _model = value; OnPropertyChanged("Model"); }
        }

        /// <summary>
        /// Gets or sets the connection string
        /// </summary>
        /// <value>Connection String</value>
        public string AzureTableStorageConnectionString
        {
            get
            {
                // Every read rebuilds the string from Model, so a value assigned through the
                // setter is replaced on the next read, and each read also raises a change
                // notification.
                GetDataConnectionString();
                return _connectionString;
            }

            set
            {
                _connectionString = value;
                // Listeners are notified under the name "ConnectionString", not this property's
                // own name, so bindings must watch that name.
                OnPropertyChanged("ConnectionString");
            }
        }

        /// <summary>
        /// Intializes a new instance of the <see cref="AzureTableStorageViewModel" /> class.
        /// </summary>
        public AzureTableStorageViewModel(IConnectionProvider connectionProvider)
        {
            ConnectionProvider = connectionProvider;
            // Model must be set here, because the connection string getter builds from it and
            // would have nothing to read otherwise.
            Model = new ConnectionParameter();
        }

        /// <summary>
        /// To generate a connection string.
        /// </summary>
        public void GetDataConnectionString()
        {
            ConnectionParameters connectionStrings = MainWindowViewModel.GetConnectionParameters(Model);
            ConnectionStringGenerator connectionStringGenerator = new ConnectionStringGenerator();
            // Storing through the property setter rather than the field is what raises the change
            // notification after each rebuild.
            AzureTableStorageConnectionString = connectionStringGenerator.GetConnectionString(connectionStrings, ConnectionProviderType.AzureTableStorage, OdbcDbmsType.Native);
        }

        /// <summary>
        /// This interface is not used in this module.
        /// </summary>
        public void GetDataConnectionServerNames()
        {
            // This provider has no server list, so callers must not invoke this method.
            throw new NotImplementedException();
        }

        /// <summary>
        /// This interface is not used in this module.
        /// </summary>
        public Task GetDataConnectionDatabases()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// This interface is not used in this module.
        /// </summary>
        public void GetCube()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// To set connection parameters to empty.
        /// </summary>
        internal void ResetViewModel()
        {
            // Only the key and name are cleared. The same Model instance is kept, so no "Model"
            // change notification is raised.
            Model.AccountKey = string.Empty;
            Model.AccountName = string.Empty;
        }
    }
}
