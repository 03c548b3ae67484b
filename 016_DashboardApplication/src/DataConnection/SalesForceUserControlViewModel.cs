/*
 * View model for the Salesforce connection form: it keeps user name, password and URL in a
 * ConnectionParameter model and rebuilds a Salesforce connection string from them each time the
 * string is read. The database, server-name and cube operations of IConnectionViewModel throw
 * NotSupportedException.
 */
using System;
using System.Threading.Tasks;
using DashboardApplication.DataConnection.DataProvider;
using DashboardApplication.DataConnection.Model;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using DashboardApplication.Localization;
using DashboardApplication.ViewModel;
using Syncfusion.Dashboard.Base.Data.Helpers;

namespace DashboardApplication.DataConnection
{
    public class SalesForceUserControlViewModel : ViewModelBase, IConnectionViewModel
    {
        #region Fields

        private ConnectionParameter _model;
        /// <summary>
        /// Starts true; only stored and announced here.
        /// </summary>
        private bool _isCursorLoaded = true;
        private string _connectionString;

        #endregion Fields

        #region Public Properties

        public ConnectionParameter Model
        {
            get { return _model; }
            set 
            {
                _model = value;
                OnPropertyChanged("Model");
            }
        }

        /// <summary>
        /// Each read rebuilds the string from Model first, so it always matches the current fields,
        /// and the rebuild goes through the setter, raising a change notification on every read.
        /// </summary>
        public string ConnectionString
        {
            get 
            {
                GetDataConnectionString();
                return _connectionString;
            }
            set 
            {
                _connectionString = value;
                OnPropertyChanged("ConnectionString");
            }
        }

        public bool IsCursorLoaded 
        {
            get { return _isCursorLoaded; }
            set
            {
                _isCursorLoaded = value;
                OnPropertyChanged("IsCursorLoaded");
            } 
        }

        public IConnectionProvider ConnectionProvider { get; set; }
        #endregion Public Properties

        #region Constructor
        public SalesForceUserControlViewModel(IConnectionProvider connectionProvider)
        {
            ConnectionProvider = connectionProvider;
            Model = new ConnectionParameter();
        }
        #endregion Constructor

        /// <summary>
        /// Clears the three fields on the existing Model instead of replacing it, so bindings to
        /// Model stay attached.
        /// </summary>
        internal void ResetViewModel()
        {
            Model.UserName = string.Empty;
            Model.Password = string.Empty;
            Model.Url = string.Empty;
        }

        #region IConnectionViewModel Members

        /// <summary>
        /// Converts the model to generator parameters, asks for a SalesForce string with
        /// OdbcDbmsType.Unknown, and stores it through the setter; the ConnectionString getter
        /// calls this method.
        /// </summary>
        public void GetDataConnectionString()
        {
            var connectionParams= MainWindowViewModel.GetConnectionParameters(Model);
            ConnectionStringGenerator connectionStringGenerator = new ConnectionStringGenerator();
            ConnectionString = connectionStringGenerator.GetConnectionString(connectionParams, ConnectionProviderType.SalesForce, OdbcDbmsType.Unknown);

        }

        /// <summary>
        /// Throws NotSupportedException, so callers must not use this for this view model.
        /// </summary>
        public Task GetDataConnectionDatabases()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Throws NotSupportedException for any call.
        /// </summary>
        public void GetDataConnectionServerNames()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Throws NotSupportedException for any call.
        /// </summary>
        public void GetCube()
        {
            throw new NotSupportedException();
        }

        #endregion IConnectionViewModel Members
    }
}
