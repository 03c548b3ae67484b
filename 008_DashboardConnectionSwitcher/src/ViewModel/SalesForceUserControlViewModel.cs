using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Data.Connection;
using DashboardConnectionSwitcher.DataProvider;
using DashboardConnectionSwitcher.Helper;

namespace DashboardConnectionSwitcher.ViewModel
{
    /// <summary>
    /// Sales Force User Control View Model in order to get Sales Force connection string
    /// </summary>
    public class SalesForceUserControlViewModel : ViewModelBase, IConnectionViewModel
    {
        private ConnectionParameter model;
        private string connectionString;
        private bool isCursorLoaded = true;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="SalesForceUserControlViewModel" /> class.
        /// </summary>
        public SalesForceUserControlViewModel(IConnectionProvider connectionProvider)
        {
            this.ConnectionProvider = connectionProvider;
            this.Model = new ConnectionParameter();
        }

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
                this.model = value;
                this.OnPropertyChanged("Model");
            }
        }

        /// <summary>
        /// Gets or sets Sales Force Connection string.
        /// </summary>        
        public string ConnectionString
        {
            get
            {
                // Every read rebuilds the string from Model and assigns it, raising
                // PropertyChanged each time.
                this.GetDataConnectionString();
                return this.connectionString;
            }

            set
            {
                this.connectionString = value;
                this.OnPropertyChanged("ConnectionString");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is Cursor Loaded.
        /// </summary>
        public bool IsCursorLoaded
        {
            get
            {
                return this.isCursorLoaded;
            }

            set
            {
                this.isCursorLoaded = value;
                this.OnPropertyChanged("IsCursorLoaded");
            }
        }

        /// <summary>
        /// Gets or sets the connection provider.
        /// </summary>        
        public IConnectionProvider ConnectionProvider { get; set; }

        /// <summary>
        /// Gets SalesForce connection string
        /// </summary> 
        public void GetDataConnectionString()
        {
            Syncfusion.Dashboard.Base.Data.ConnectionParameters dataConnectionParameter = MainWindowViewModel
                                 .GetConnectionParameters(this.Model);
            Syncfusion.Dashboard.Base.ConnectionStringGenerator connectionStringGenerator = new ConnectionStringGenerator();
            // Salesforce strings use the CRest provider type; no database is involved, so the
            // database and cube members do nothing.
            this.ConnectionString = connectionStringGenerator.GetConnectionString(dataConnectionParameter, ConnectionProviderType.CRest, OdbcDbmsType.Unknown);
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
        public void GetDataConnectionServerNames()
        {
        }

        /// <summary>
        /// Not used for this connection type.
        /// </summary>
        public void GetCube()
        {
        }

        /// <summary>
        /// Reset the Model.
        /// </summary>
        internal void ResetViewModel()
        {
            // Only the fields this screen uses are cleared; other Model values are left as they
            // are.
            this.Model.UserName = string.Empty;
            this.Model.Password = string.Empty;
            this.Model.Url = string.Empty;
        }
    }
}
