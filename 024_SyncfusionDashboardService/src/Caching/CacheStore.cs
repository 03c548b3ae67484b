using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Serialization;

namespace Syncfusion.DashboardService.Caching
{
    /// <summary>
    /// Value cached per dashboard. The dictionary and list are kept by reference, so later changes
    /// by the caller show through, and either may be null.
    /// </summary>
    public class CacheStore
    {
        private readonly Dictionary<string, RelationalEngine> _dataManagerList;
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        private readonly List<MasterSlaveFilterAction> _masterSlaveFilterActions;

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public CacheStore(Dictionary<string, RelationalEngine> dataManagerList, List<MasterSlaveFilterAction> masterSlaveFilterActions)
        {
            _dataManagerList = dataManagerList;
            _masterSlaveFilterActions = masterSlaveFilterActions;
        }

        /// <summary>
        /// To hold the Dictionary of DataManagers with the Wiget Name as ID
        /// </summary>
        public Dictionary<string, RelationalEngine> DataManagerList
        {
            get { return _dataManagerList; }
        }

        /// <summary>
        /// To hold the Collection of Evaluted MasterSlave Action as Collection
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<MasterSlaveFilterAction> MasterSlaveFilterActions
        {
            get { return _masterSlaveFilterActions; }
        }
    }
    #region SqliteConncetion
    /// <summary>
    /// to hold the sqlite connection in dictionary
    /// </summary>
    public class SqliteConnectionModel
    {
        /// <summary>
        /// Values are connection strings. When the entry leaves the cache,
        /// CacheManager.OnObjectRemove deletes the file named between "data Source=" and the first
        /// ';' of each one.
        /// </summary>
        private Dictionary<string, string> _connections;

        /// <summary>
        /// dashboard modified date
        /// </summary>
        public string ModifiedDate { get; set; }

        /// <summary>
        /// dictionary of sqlite connection
        /// </summary>
        public Dictionary<string, string> Connections
        {
            get
            {
                return _connections;
            }
        }

        /// <summary>
        /// Connections starts empty and has no setter, so callers fill this same dictionary.
        /// ModifiedDate stays null until set.
        /// </summary>
        public SqliteConnectionModel()
        {
            ModifiedDate = null;
            _connections = new Dictionary<string, string>();
        }
    }
    #endregion

    #region Authentication

    /// <summary>
    /// To hold the Authenatication Details in Cache.
    /// </summary>
    public class AuthenticationStore
    {
        /// <summary>
        /// Taken by reference from the constructor. It may be null and has no setter.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        private readonly List<DataSourceConnectionStringMap> _settings;

        /// <summary>
        /// Collection of mapped data source name and connection string
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public AuthenticationStore(string dashboard, string dashboardName, List<DataSourceConnectionStringMap> settings)
        {
            Dashboard = dashboard;
            DashboardName = dashboardName;
            _settings = settings;
        }

        /// <summary>
        /// To Specify the Dashboard Xml.
        /// </summary>
        public string Dashboard { get; set; }

        /// <summary>
        /// to hold the Dashboard Name to Identify the Dashboard
        /// </summary>
        public string DashboardName { get; set; }

        /// <summary>
        /// To Specify the Collection of Dashboard Data source names mapped with connection strings
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<DataSourceConnectionStringMap> Settings
        {
            get
            {
                return _settings;
            }
        }
    }

    /// <summary>
    /// To map the Data source name with Connection string
    /// </summary>
    public class DataSourceConnectionStringMap
    {
        /// <summary>
        /// To Specify the Name of DataSource
        /// </summary>
        public string DataSource { get; set; }

        /// <summary>
        /// To Specify the Connection String.
        /// </summary>
        public string ConnectionString { get; set; }
    }

    #region Authentication User Information

    /// <summary>
    /// To Hold the User Information into Cache.
    /// </summary>
    public class UserInformationStore
    {
        /// <summary>
        /// To Hold the User Name.
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// To Hold the Checking wheter User is from AD are Not.
        /// </summary>
        public bool IsAd { get; set; }

        /// <summary>
        /// To Hold the Full Name Of the User
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        /// To Hold the Email Address of the Authenticated User
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// To Hold the AD User Name.
        /// </summary>
        public string ADUserName { get; set; }
    }

    #endregion

    #region
    /// <summary>
    /// Schema entries for one data source. The list is kept by reference and may be null, and
    /// CacheManager stores these under keys shared with user details.
    /// </summary>
    public class SchemaCollectionStore
    {
        private List<SchemaInfo> _schemaInfoCollection;
        /// <remarks>
        /// This is used in AD authentication to get 
        /// the schema collection of data source for per user
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public SchemaCollectionStore(string dataSourceName, List<SchemaInfo> schemaInfoCollection)
        {
            DataSourceName = dataSourceName;
            _schemaInfoCollection = schemaInfoCollection;
        }

        /// <summary>
        /// Data source name
        /// </summary>
        public string DataSourceName { get; set; }

        /// <summary>
        /// Schema info collection
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public List<SchemaInfo> SchemaInfoCollection
        {
            get { return _schemaInfoCollection; }
        }
    }
    #endregion
    #endregion
}
