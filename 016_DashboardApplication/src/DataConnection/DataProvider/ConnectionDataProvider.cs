/*
 * Builds test connection strings and fills the server, database and cube lists that the data
 * connection screens show, for several provider types. The test-string method turns the server
 * name into an IPv4 address, through DNS when it is not already an IPv4 literal, and formats a
 * server, user, password and port string. Argument and socket failures raise an alert dialog and
 * return a fallback string instead of throwing. Database listing awaits a schema query for each
 * provider type, reads the first column of each row and drops a fixed set of system names for each
 * engine, while Analysis Services connects a server object instead. Each listing method stores a
 * new collection in its backing property for the cases it handles and returns that property, so an
 * unhandled case returns whatever an earlier call left there, which is null on a fresh instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Sql;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Microsoft.AnalysisServices;
using Microsoft.AnalysisServices.AdomdClient;
using Syncfusion.Dashboard.Base.Data;
using System.Globalization;

namespace DashboardApplication.DataConnection.DataProvider
{
    using CustomControls.AlertWindows;
    using Localization;
    using DataConnection.Model;
    using DashboardApplication.ViewModel.DataConnection;
    using System.Windows;
    using Syncfusion.Dashboard.Serialization;
    using Syncfusion.Dashboard.Base;
    using System.Windows.Controls;

    /// <summary>
    /// Handles the connection dataProvider
    /// </summary>
    public class ConnectionDataProvider : IConnectionProvider
    {
        #region Properties

        /// <summary>
        /// Null until GetDataProviderDatabases handles a provider case; each handled case assigns a
        /// new collection rather than clearing this one, so a caller holding an earlier reference
        /// does not see later items.
        /// </summary>
        private ObservableCollection<string> databases;
        /// <summary>
        /// Gets the databases.
        /// </summary>
        /// <value>The databases.</value>
        public ObservableCollection<string> Databases
        {
            get
            {
                return this.databases;
            }

            private set
            {
                databases = value;
            }
        }

        /// <summary>
        /// Builds the connection string without database name
        /// </summary>
        /// <param name="connectionParameter">connection Parameter</param>
        /// <returns>string</returns>
        public string TestConnectionStringWithoutDataBaseName(ConnectionParameter connectionParameter)
        {
            // Both branches can reach DoGetHostAddresses, whose DNS lookup throws SocketException
            // for a name it cannot resolve and argument exceptions for bad input; the catches
            // below turn these into return strings.
            try
            {
                // The match is exact and case-sensitive, so "LocalHost" takes the else branch;
                // "localhost" is not an IPv4 literal, so it is resolved through DNS, and this
                // branch formats the result without the empty check used below.
                if (connectionParameter.ServerName == "localhost")
                {
                    return string.Format(CultureInfo.InvariantCulture, "Server = {0}; User ID = {1}; Password={2};Port={3}; Pooling = false;", IsInternetProtocolVersion4(connectionParameter.ServerName) ? connectionParameter.ServerName : DoGetHostAddresses(connectionParameter.ServerName), connectionParameter.UserName, connectionParameter.Password, connectionParameter.PortNumber);
                }
                else
                {
                    //Retrieve IP address from Host name
                    string iPAddress = IsInternetProtocolVersion4(connectionParameter.ServerName) ? connectionParameter.ServerName : DoGetHostAddresses(connectionParameter.ServerName);
                    // Empty means the lookup found no IPv4 address, for example a host with only
                    // IPv6 records; the caller then gets an empty string rather than a string with
                    // a blank Server part.
                    if (string.IsNullOrEmpty(iPAddress))
                        return string.Empty;

                    return string.Format(CultureInfo.InvariantCulture, "Server = {0}; User ID = {1}; Password={2};Port={3}; Pooling = false;", iPAddress, connectionParameter.UserName, connectionParameter.Password, connectionParameter.PortNumber);
                }

            }
            catch (ArgumentNullException argumentNullException)
            {
                // A new dialog service is created for each failure and kept in the shared field;
                // the empty return matches what the caller gets for an unresolved host.
                alertBoxService = new AlertBoxDialogService();
                alertBoxService.Show(argumentNullException.Message, ResourceWrapper.DataConnectionHeaderTextDashboard, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                return string.Empty;
            }
            catch (ArgumentOutOfRangeException argumentException)
            {
                // This catch has to stay above the ArgumentException catch, because
                // ArgumentOutOfRangeException derives from ArgumentException and C# rejects a
                // derived catch placed after its base.
                alertBoxService = new AlertBoxDialogService();
                alertBoxService.Show(argumentException.Message, ResourceWrapper.DataConnectionHeaderTextDashboard, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                return string.Empty;
            }
            catch (ArgumentException argumentException)
            {
                alertBoxService = new AlertBoxDialogService();
                alertBoxService.Show(argumentException.Message, ResourceWrapper.DataConnectionHeaderTextDashboard, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                return string.Empty;
            }
            catch (SocketException socketException)
            {
                alertBoxService = new AlertBoxDialogService();
                alertBoxService.Show(socketException.Message, ResourceWrapper.DataConnectionHeaderTextDashboard, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                // Unlike the other dialog catches, this returns the localized no-such-host text
                // rather than an empty string, so an emptiness check alone will not tell it apart
                // from a connection string.
                return ResourceWrapper.NoSuchHostIsKnown;
            }
            catch (Exception exception)
            {
                // Any other exception is logged and its message is returned in place of a
                // connection string, with no dialog shown.
                exception.WriteExceptionLog();
                return exception.Message;
            }
        }
        #endregion
        #region Private Properties
        /// <summary>
        /// Only assigned and used inside the catch blocks of the test-string method.
        /// </summary>
        private IAlertBoxService alertBoxService;
        /// <summary>
        /// Null until GetDataProviderServerNames handles a SqlServer case or an ODBC case with MS
        /// SQL Server.
        /// </summary>
        private ObservableCollection<string> serverNames;
        #endregion
        /// <summary>
        /// connection provider
        /// </summary>
        private ConnectionProviderType connectionType;

        /// <summary>
        /// Gets or sets the type of the connection.
        /// </summary>
        /// <value>
        /// The type of the connection.
        /// </value>
        public Syncfusion.Dashboard.Base.Data.ConnectionProviderType ConnectionType
        {
            // Plain backing field; the listing methods in this class take the provider type as a
            // parameter and do not read this property.
            get
            {
                return connectionType;
            }
            set
            {
                connectionType = value;
            }
        }

        /// <summary>
        /// Gets ServerNames
        /// </summary>
        public ObservableCollection<string> ServerNames
        {
            get
            {
                return serverNames;
            }
            private set
            {
                serverNames = value;
            }
        }

        /// <summary>
        /// Gets or sets FileType
        /// </summary>
        internal FileTypeInfo FileType { get; set; }

        #region IsInternetProtocolVersion4
        /// <summary>
        /// Method to determine if a string is a valid IP address
        /// </summary>
        /// <param name="value">host name or ip address string to check</param>
        /// <returns>true if the value points to an Internet 
        /// Protocol version 4 (IPV4) address, otherwise false</returns>
        public static bool IsInternetProtocolVersion4(string value)
        {
            IPAddress ipAddress;
            if (IPAddress.TryParse(value, out ipAddress) && ipAddress.AddressFamily == AddressFamily.InterNetwork)
                return true;
            return false;
        }
        #endregion
        #region DoGetHostAddresses

        /// <summary>
        /// Returns the first IPv4 address that DNS reports for the host, or an empty string if
        /// there is none; DNS exceptions are not caught here and reach the caller's catch blocks.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private string DoGetHostAddresses(string hostName)
        {
            // The loop returns on its first pass, so it works as "first IPv4 address in DNS order,
            // or nothing".
            foreach (IPAddress hostAddress in Dns.GetHostAddresses(hostName).Where(ip => ip.AddressFamily == AddressFamily.InterNetwork))
                return hostAddress.ToString();
            return string.Empty;
        }

        #endregion

        #region GetDataProviderDatabases

        /// <summary>
        /// Gets the data base collection
        /// </summary>
        /// <param name="connectionString">Connection string to the database</param>
        /// <param name="connectionProviderType">Connection provider type</param>
        /// <param name="odbcDbmsType">ODBC DBMS type</param>
        /// <returns>
        /// returns the list
        /// </returns>
        public async Task<ObservableCollection<string>> GetDataProviderDatabases(string connectionString, ConnectionProviderType connectionProviderType, OdbcDbmsType odbcDbmsType)
        {
            List<string> tempdbs;
            // OleDb, and any provider type without a case here, leaves Databases unchanged, so the
            // final return gives the previous collection or null.
            switch (connectionProviderType)
            {
                case ConnectionProviderType.OleDb:
                    break;
                case ConnectionProviderType.SqlServer:
                    Databases = new ObservableCollection<string>();
                    // The first column of each returned row is taken as a database name;
                    // Convert.ToString turns DBNull into an empty string, so a null value shows up
                    // as an empty entry rather than throwing.
                    DataTable dataBaseTable = await new SchemaProvider(connectionString, connectionProviderType, odbcDbmsType).GetDatabasesAsync();

                    // System databases are hidden from the list; Contains is an exact,
                    // case-sensitive match, so "Master" would still be listed.
                    tempdbs = new List<string> { "master", "model", "msdb", "tempdb" };
                    // ToList materializes every name before filtering, and ToString on a string
                    // returns that same string, so the filter compares the names unchanged.
                    foreach (string dataBaseName in dataBaseTable.Rows.Cast<DataRow>().Select(dataRow => Convert.ToString(dataRow.ItemArray[0], CultureInfo.InvariantCulture)).ToList().Where(i => !tempdbs.Contains(i.ToString(CultureInfo.InvariantCulture))))
                    {
                        this.Databases.Add(dataBaseName);
                    }
                    break;
                case ConnectionProviderType.Odbc:
                    // The ODBC case branches again on the DBMS type; any DBMS type not listed
                    // below leaves Databases unchanged before the break.
                    if (odbcDbmsType == OdbcDbmsType.MSSQLServer)
                    {
                        Databases = new ObservableCollection<string>();
                        DataTable odbcDataBaseTable = await new SchemaProvider(connectionString, ConnectionProviderType.Odbc, odbcDbmsType).GetDatabasesAsync();

                        tempdbs = new List<string> { "master", "model", "msdb", "tempdb" };
                        foreach (string odbcDataBaseName in odbcDataBaseTable.Rows.Cast<DataRow>().Select(dataRow => Convert.ToString(dataRow.ItemArray[0], CultureInfo.InvariantCulture)).ToList().Where(i => !tempdbs.Contains(i.ToString(CultureInfo.InvariantCulture))))
                        {
                            this.Databases.Add(odbcDataBaseName);
                        }
                    }
                    else if (odbcDbmsType == OdbcDbmsType.MySQL)
                    {
                        Databases = new ObservableCollection<string>();

                        DataTable mysqlDataBaseTable = await new SchemaProvider(connectionString, ConnectionProviderType.Odbc, odbcDbmsType).GetDatabasesAsync();

                        // Names in this list are excluded from the MySQL picker; it holds sample
                        // schemas as well as server schemas, and a match has to be exact.
                        List<string> tempDataBases = new List<string> { "sakila", "information_schema", "mysql", "world", "test", "performance_schema" };
                        foreach (
                            string dataBaseName in
                                mysqlDataBaseTable.Rows.Cast<DataRow>()
                                    .Select(dataRow => Convert.ToString(dataRow.ItemArray[0], CultureInfo.InvariantCulture))
                                    .ToList()
                                    .Where(i => !tempDataBases.Contains(i.ToString(CultureInfo.InvariantCulture))))
                        {
                            this.Databases.Add(dataBaseName);
                        }
                    }
                    else if (odbcDbmsType == OdbcDbmsType.Oracle)
                    {
                        Databases = new ObservableCollection<string>();
                        DataTable mysqlDataBaseTable = await new SchemaProvider(connectionString, ConnectionProviderType.Odbc, odbcDbmsType).GetDatabasesAsync();

                        // The Oracle query returns schema or account names, and rows matching
                        // these built-in names are dropped by exact, upper-case comparison.
                        tempdbs = new List<string>
                                      {
                                          "ANONYMOUS",
                                          "APEX_040000",
                                          "APEX_PUBLIC_USER",
                                          "CTXSYS",
                                          "FLOWS_FILES",
                                          "HR",
                                          "MDSYS",
                                          "OUTLN",
                                          "SYS",
                                          "SYSTEM",
                                          "XDB",
                                          "XS$NULL"
                                      };
                        foreach (string dataBaseName in mysqlDataBaseTable.Rows.Cast<DataRow>().Select(dataRow => Convert.ToString(dataRow.ItemArray[0], CultureInfo.InvariantCulture)).ToList().Where(i => !tempdbs.Contains(i.ToString(CultureInfo.InvariantCulture))))
                        {
                            this.Databases.Add(dataBaseName);
                        }
                    }

                    else if (odbcDbmsType == OdbcDbmsType.PostgreSQL)
                    {
                        Databases = new ObservableCollection<string>();
                        DataTable mysqlDataBaseTable = await new SchemaProvider(connectionString, ConnectionProviderType.Odbc, odbcDbmsType).GetDatabasesAsync();
                        // PostgreSQL over ODBC applies no exclusion list, so every returned name
                        // is listed, including template databases that the Redshift case filters
                        // out.
                        foreach (string dataBaseName in mysqlDataBaseTable.Rows.Cast<DataRow>().Select(dataRow => Convert.ToString(dataRow.ItemArray[0], CultureInfo.InvariantCulture)).ToList())
                        {
                            this.Databases.Add(dataBaseName);
                        }
                    }


                    break;
                case ConnectionProviderType.AmazonRedshift:
                    Databases = new ObservableCollection<string>();
                    DataTable redshiftDataTable = await new SchemaProvider(connectionString, connectionProviderType, odbcDbmsType).GetDatabasesAsync();

                    // Only the two template databases are excluded for Redshift; here ToString is
                    // called without a culture, which has the same result on a string.
                    tempdbs = new List<string> { "template0", "template1" };
                    foreach (string dataBaseName in redshiftDataTable.Rows.Cast<DataRow>().Select(dataRow => Convert.ToString(dataRow.ItemArray[0], CultureInfo.InvariantCulture)).ToList().Where(i => !tempdbs.Contains(i.ToString())))
                    {
                        this.Databases.Add(dataBaseName);
                    }
                    break;
                case ConnectionProviderType.AnalysisServices:
                    // Server.Connect blocks, so it runs on a thread-pool task and is awaited to
                    // keep the caller's thread free; an exception from Connect surfaces at the
                    // await.
                    this.Databases = new ObservableCollection<string>();
                    // Create server object.
                    var olapServer = new Server();
                    //// Open server.
                    await Task.Run(() => olapServer.Connect(connectionString));
                    // Each Analysis Services database adds its ToString text, in the order the
                    // server's collection enumerates them.
                    foreach (var database in olapServer.Databases)
                    {
                        this.Databases.Add(database.ToString());
                    }
                    break;
                case ConnectionProviderType.PostgreSQL:
                    Databases = new ObservableCollection<string>();
                    DataTable dataTable = await new SchemaProvider(connectionString, connectionProviderType, odbcDbmsType).GetDatabasesAsync();
                    foreach (String dataBaseName in dataTable.Rows.Cast<DataRow>().Select(dataRow => Convert.ToString(dataRow.ItemArray[0], CultureInfo.InvariantCulture)).ToList())
                    {
                        this.Databases.Add(dataBaseName);
                    }
                    break;
            }
            // Returns the same instance stored in the property, so changes a caller makes to it
            // also change Databases.
            return this.Databases;
        }

        #endregion

        #region GetDataProviderServerNames

        /// <summary>
        /// Gets the server name collection
        /// </summary>
        /// <param name="connectionType">connection provider type</param>
        /// <param name="odbcDbmsType">ODBC DBMS type</param>
        /// <returns>
        /// returns the list
        /// </returns>
        [SuppressMessage("Microsoft.Globalization", "CA1306:SetLocaleForDataTypes")]
        public ObservableCollection<string> GetDataProviderServerNames(ConnectionProviderType connectionType, OdbcDbmsType odbcDbmsType)
        {
            // These initial objects are replaced in the SqlServer branches before they are read;
            // other provider types fall through and return ServerNames as it was.
            DataTable itemsDataSource = new DataTable();
            DataView dataView = new DataView();

            switch (connectionType)
            {
                case ConnectionProviderType.SqlServer:
                    ServerNames = new ObservableCollection<string>();
                    // The enumerator searches the network for SQL Server instances and blocks
                    // until it finishes; its table has ServerName, InstanceName, IsClustered and
                    // Version columns in that order.
                    itemsDataSource = SqlDataSourceEnumerator.Instance.GetDataSources();
                    // All is true on an empty table, so the local machine is added when no server
                    // was found; the four values fill the four columns in order, and the
                    // comparison is case-sensitive.
                    if (itemsDataSource.AsEnumerable().All(row => Environment.MachineName != row.Field<string>("ServerName")))
                    {
                        itemsDataSource.Rows.Add(Environment.MachineName, "", "", Environment.Version);
                    }
                    dataView = itemsDataSource.DefaultView;
                    // Setting Sort on the default view and copying it with ToTable gives a new
                    // sorted table, which is why the loop reads from the reassigned variable and
                    // names come out in ascending order.
                    dataView.Sort = "ServerName asc";
                    itemsDataSource = dataView.ToTable();
                    foreach (DataRow item in itemsDataSource.Rows)
                    {
                        string serverName = Convert.ToString(item[itemsDataSource.Columns["ServerName"]], CultureInfo.InvariantCulture);
                        string instanceName = Convert.ToString(item[itemsDataSource.Columns["InstanceName"]], CultureInfo.InvariantCulture);
                        // Example: ServerName "DB01" with InstanceName "SQLEXPRESS" gives
                        // "DB01\SQLEXPRESS"; an empty instance gives just "DB01".
                        this.ServerNames.Add(string.IsNullOrEmpty(instanceName) ? serverName : String.Format(CultureInfo.InvariantCulture, "{0}\\{1}", serverName, instanceName));
                    }
                    break;

                case ConnectionProviderType.Odbc:
                    // Same steps as the SqlServer case, used only when the ODBC source is MS SQL
                    // Server; any other DBMS type leaves ServerNames unchanged.
                    if (odbcDbmsType == OdbcDbmsType.MSSQLServer)
                    {
                        ServerNames = new ObservableCollection<string>();
                        itemsDataSource = SqlDataSourceEnumerator.Instance.GetDataSources();
                        if (itemsDataSource.AsEnumerable().All(row => Environment.MachineName != row.Field<string>("ServerName")))
                        {
                            itemsDataSource.Rows.Add(Environment.MachineName, "", "", Environment.Version);
                        }
                        dataView = itemsDataSource.DefaultView;
                        dataView.Sort = "ServerName asc";
                        itemsDataSource = dataView.ToTable();
                        foreach (DataRow item in itemsDataSource.Rows)
                        {
                            string serverName = Convert.ToString(item[itemsDataSource.Columns["ServerName"]], CultureInfo.InvariantCulture);
                            string instanceName = Convert.ToString(item[itemsDataSource.Columns["InstanceName"]], CultureInfo.InvariantCulture);
                            this.ServerNames.Add(string.IsNullOrEmpty(instanceName) ? serverName : String.Format(CultureInfo.InvariantCulture, "{0}\\{1}", serverName, instanceName));
                        }
                    }
                    break;
            }
            return ServerNames;
        }
        #endregion

        #region GetCube

        /// <summary>
        /// Gets the cube collection
        /// </summary>
        /// <param name="connectionString">Connection string to the database</param>
        /// <param name="connectionProviderType">connection provider type</param>
        /// <returns>
        /// returns the list
        /// </returns>
        [SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times")]
        public ObservableCollection<string> GetCube(string connectionString, ConnectionProviderType connectionProviderType)
        {
            // Cubes gets a new collection on every call; the provider-type parameter is not read,
            // and an exception from Open propagates to the caller after the using block disposes
            // the connection.
            Cubes = new ObservableCollection<string>();
            using (var adomdConnection = new AdomdConnection(connectionString))
            {
                adomdConnection.Open();
                // Filtering on CubeType.Cube leaves out the other CubeDef entries the connection
                // reports, such as dimension cubes.
                foreach (CubeDef cube in adomdConnection.Cubes.Cast<CubeDef>().Where(i => i.Type == CubeType.Cube))
                {
                    Cubes.Add(cube.Name);
                }
                // The connection is closed explicitly, and leaving the using block then disposes
                // it again, which is the case the CA2202 suppression on this method covers.
                adomdConnection.Close();
            }
            return Cubes;
        }

        #endregion

        #region Properties.
        /// <summary>
        /// Null until GetCube runs; each call replaces it rather than adding to it.
        /// </summary>
        private ObservableCollection<string> _cubes;

        /// <summary>
        /// Gets Cubes
        /// </summary>
        public ObservableCollection<string> Cubes
        {
            get
            {
                return this._cubes;
            }

            private set
            {
                _cubes = value;
            }
        }
        #endregion
    }
}
