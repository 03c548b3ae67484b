/*
 * Builds connection strings and lists the servers, databases and cubes that a connection dialog
 * offers for each connection provider type. TestConnectionStringWithoutDataBaseName turns a
 * ConnectionParameter into a server-only string, resolving host names to IPv4 through
 * IsInternetProtocolVersion4 and DoGetHostAddresses. GetDataProviderDatabases and
 * GetDataProviderServerNames query the source and strip system entries. They store the result in
 * the Databases or ServerNames property and return that same collection, so each property keeps
 * the last list fetched. GetCube opens an ADOMD.NET connection and reads cube names without
 * touching that shared state.
 */
namespace DashboardConnectionSwitcher.DataProvider
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Data.Sql;
    using System.Globalization;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;

    using Microsoft.AnalysisServices;

    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Data.Connection;
    using Syncfusion.Dashboard.Common;

    /// <summary>
    /// Connection data provider.
    /// </summary>
    public class ConnectionDataProvider : IConnectionProvider
    {
        /// <summary>
        /// Backing field of Databases.
        /// </summary>
        private ObservableCollection<string> databases;

        /// <summary>
        /// Backing field of ServerNames.
        /// </summary>
        private ObservableCollection<string> serverNames;
      
        /// <summary>
        /// Database Connection Type Instence
        /// </summary>
        private ConnectionProviderType connectionType;

        /// <summary>
        /// Gets the databases.
        /// </summary>
        /// <value>
        /// The databases.
        /// </value>
        public ObservableCollection<string> Databases
        {
            get
            {
                return this.databases;
            }

            private set
            {
                this.databases = value;
            }
        }

        /// <summary>
        /// Gets the server names.
        /// </summary>
        /// <value>
        /// The server names.
        /// </value>
        public ObservableCollection<string> ServerNames
        {
            get
            {
                return this.serverNames;
            }

            private set
            {
                this.serverNames = value;
            }
        }

        /// <summary>
        /// Gets or sets the Databse connection Type
        /// </summary>
        public ConnectionProviderType ConnectionType { get => connectionType; set => connectionType = value; }
        internal ConnectionModel.FileTypeInfo FileType { get; set; }

        public static bool IsInternetProtocolVersion4(string value)
        {
            IPAddress ipAddress;

            if (IPAddress.TryParse(value, out ipAddress))
            {
                return ipAddress.AddressFamily == AddressFamily.InterNetwork;
            }

            return false;
        }


        /// <summary>
        /// Test the connection without database.
        /// </summary>
        /// <param name="connectionParameter">The connection parameter.</param>
        /// <returns>Return connection string</returns>
        public string TestConnectionStringWithoutDataBaseName(ConnectionParameter connectionParameter)
        {
            string strConnectionString;

            try
            {
                // The literal "localhost" is never IPv4 text, so this branch always resolves it
                // through DNS and, unlike the branch below, builds the string even when no IPv4
                // address comes back, leaving Server empty.
                if (connectionParameter.ServerName == "localhost")
                {
                    strConnectionString = string.Format(
                        CultureInfo.InvariantCulture,
                        "Server = {0}; User ID = {1}; Password={2};Port={3}; Pooling = false;",
                        IsInternetProtocolVersion4(connectionParameter.ServerName) ? connectionParameter.ServerName : DoGetHostAddresses(connectionParameter.ServerName),
                        connectionParameter.UserName,
                        connectionParameter.Password,
                        connectionParameter.PortNumber);
                    return strConnectionString;
                }
               
                   // An IP literal is used as given; any other name goes through DNS and is
                   // replaced by its first IPv4 address.
                   string stServerIp= IsInternetProtocolVersion4(connectionParameter.ServerName) ? connectionParameter.ServerName : DoGetHostAddresses(connectionParameter.ServerName);
                // An empty value means DNS returned no IPv4 address, and the caller then receives
                // an empty string instead of a connection string.
                if (string.IsNullOrEmpty(stServerIp))
                {
                    return string.Empty;
                }

               strConnectionString = string.Format(
                    CultureInfo.InvariantCulture,
                    "Server = {0}; User ID = {1}; Password={2};Port={3}; Pooling = false;",
                    stServerIp,
                    connectionParameter.UserName,
                    connectionParameter.Password,
                    connectionParameter.PortNumber);
                return strConnectionString;

            }
            catch (Exception ex)
            {
                // Any failure, such as a host name DNS cannot resolve, returns the exception text
                // in place of a connection string, so callers receive a string rather than an
                // exception.
                return ex.Message;
            }
        }

        /// <summary>
        /// get all the db names 
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="connectionProviderType">Type of the conneciton.</param>
        /// <param name="odbcDbmsType">Type of the odbc dbms.</param>
        /// <returns> Return the database</returns>
        public ObservableCollection<string> GetDataProviderDatabases(string connectionString, ConnectionProviderType connectionProviderType, OdbcDbmsType odbcDbmsType)
        {
            // Database systems
            if (connectionProviderType == ConnectionProviderType.SQL)
            {
                // Each matching branch replaces Databases with a new collection. When none
                // matches, for example ODBC with a DBMS type other than the four handled below,
                // the method returns the list an earlier call left, which is null before the first
                // fetch.
                this.Databases = new ObservableCollection<string>();
                // SchemaProvider returns a table, and the first cell of each row is read as one
                // database name.
                DataTable sqlServerDatabase = new SchemaProvider(connectionString, connectionProviderType, odbcDbmsType).GetDatabases();

                // System databases are dropped by exact, case-sensitive match, so a row named
                // "Master" would stay in the list.
                List<string> tempdbs = new List<string> { "master", "model", "msdb", "tempdb" };

                // Convert.ToString turns a DBNull cell into an empty string, so such a row is
                // added as "".
                foreach (var i in sqlServerDatabase.Rows.Cast<DataRow>().Select(dataRow => Convert.ToString(dataRow.ItemArray[0], CultureInfo.InvariantCulture)).ToList().Where(i => !tempdbs.Contains(i.ToString(CultureInfo.InvariantCulture))))
                {
                    this.Databases.Add(i);
                }
            }

            if (connectionProviderType == ConnectionProviderType.ODBC)
            {
                if (odbcDbmsType == OdbcDbmsType.Microsoft_SQL)
                {
                    this.Databases = new ObservableCollection<string>();
                    DataTable odbcSQLDatabase = new SchemaProvider(
                        connectionString, ConnectionProviderType.ODBC, OdbcDbmsType.Microsoft_SQL).GetDatabases();

                    List<string> tempdbs = new List<string> { "master", "model", "msdb", "tempdb" };

                    foreach (var i in odbcSQLDatabase.Rows.Cast<DataRow>().Select(dataRow => Convert.ToString(dataRow.ItemArray[0], CultureInfo.InvariantCulture)).ToList().Where(i => !tempdbs.Contains(i.ToString(CultureInfo.InvariantCulture))))
                    {
                        this.Databases.Add(i);
                    }
                }
                else if (odbcDbmsType == OdbcDbmsType.MySql)
                {
                    this.Databases = new ObservableCollection<string>();
                    DataTable odbcMysqlDatabase = new SchemaProvider(
                        connectionString, ConnectionProviderType.ODBC, OdbcDbmsType.MySql).GetDatabases();

                    // The listed MySQL built-in and sample schemas are removed by the same
                    // exact-match rule.
                    List<string> tempDataBases = new List<string> { "sakila", "information_schema", "mysql", "world", "test", "performance_schema" };

                    foreach (var i in odbcMysqlDatabase.Rows.Cast<DataRow>().Select(dataRow => Convert.ToString(dataRow.ItemArray[0], CultureInfo.InvariantCulture)).ToList().Where(i => !tempDataBases.Contains(i.ToString(CultureInfo.InvariantCulture))))
                    {
                        this.Databases.Add(i);
                    }
                }
                else if (odbcDbmsType == OdbcDbmsType.Oracle)
                {
                    this.Databases = new ObservableCollection<string>();
                    DataTable odbcOracleDatabase = new SchemaProvider(
                        connectionString, ConnectionProviderType.ODBC, OdbcDbmsType.Oracle).GetDatabases();

                    // These upper-case Oracle names are removed by exact match, so a row spelled
                    // in a different case passes through.
                    List<string> tempdbs = new List<string> { "ANONYMOUS", "APEX_040000", "APEX_PUBLIC_USER", "CTXSYS", "FLOWS_FILES", "HR", "MDSYS", "OUTLN", "SYS", "SYSTEM", "XDB", "XS$NULL" };

                    foreach (var i in odbcOracleDatabase.Rows.Cast<DataRow>().Select(dataRow => Convert.ToString(dataRow.ItemArray[0], CultureInfo.InvariantCulture)).ToList().Where(i => !tempdbs.Contains(i.ToString(CultureInfo.InvariantCulture))))
                    {
                        this.Databases.Add(i);
                    }
                }
                else if (odbcDbmsType == OdbcDbmsType.HiveHiveServer2)
                {
                    this.Databases = new ObservableCollection<string>();
                    DataTable odbcDatabase = new SchemaProvider(
                        connectionString, ConnectionProviderType.ODBC, OdbcDbmsType.HiveHiveServer2).GetDatabases();

                    // Hive rows are added as they come, with no filtering.
                    foreach (var i in odbcDatabase.Rows.Cast<DataRow>().Select(dataRow => Convert.ToString(dataRow.ItemArray[0], CultureInfo.InvariantCulture)).ToList())
                    {
                        this.Databases.Add(i);
                    }
                }
            }

            if (connectionProviderType == ConnectionProviderType.POSTGRESQL)
            {
                this.Databases = new ObservableCollection<string>();
                DataTable odbcSQLDatabase = new SchemaProvider(
                    connectionString, connectionProviderType, odbcDbmsType).GetDatabases();

                // template0 and template1 are the PostgreSQL template databases and are hidden
                // from the list.
                List<string> tempdbs = new List<string> { "template0", "template1" };

                foreach (var i in odbcSQLDatabase.Rows.Cast<DataRow>().Select(dataRow => Convert.ToString(dataRow.ItemArray[0], CultureInfo.InvariantCulture)).ToList().Where(i => !tempdbs.Contains(i.ToString())))
                {
                    this.Databases.Add(i);
                }
            }

            // For AS View
            if (connectionProviderType == ConnectionProviderType.MSSQLSERVERAS)
            {
                // Analysis Services databases come from an AMO Server connected with the same
                // connection string rather than from SchemaProvider; each entry is the ToString
                // text of a Database object.
                this.Databases = new ObservableCollection<string>();
                Server server = new Server();
                server.Connect(connectionString);
                foreach (Database database in server.Databases)
                {
                    this.Databases.Add(database.ToString());
                }
            }

            if (connectionProviderType == ConnectionProviderType.File)
            {
                this.Databases = new ObservableCollection<string>();
                DataTable odbcSQLDatabase = new SchemaProvider(connectionString, connectionProviderType, odbcDbmsType).GetDatabases();
                // File sources are listed without filtering.
                foreach (var i in odbcSQLDatabase.Rows.Cast<DataRow>().Select(dataRow => Convert.ToString(dataRow.ItemArray[0], CultureInfo.InvariantCulture)).ToList())
                {
                    this.Databases.Add(i);
                }
            }

            // Returns the instance now stored in Databases. A later fetch assigns a new collection
            // rather than clearing this one, so a caller holding this list does not see later
            // results.
            return this.Databases;
        }

        /// <summary>
        /// Gets the SQL server names.
        /// </summary>
        /// <returns>
        /// An array of SQL server names.
        /// </returns>
        public ObservableCollection<string> GetDataProviderServerNames(ConnectionProviderType connectionType, OdbcDbmsType odbcDbmsType)
        {
            // Placeholder table that both branches below replace with the enumerator result.
            var dataSources = new DataTable();

            // Database systems
            if (connectionType == ConnectionProviderType.SQL)
            {
                // Only this case and ODBC with Microsoft SQL replace ServerNames; any other
                // combination returns the previous collection, which is null before the first
                // fetch.
                this.ServerNames = new ObservableCollection<string>();
                // SqlDataSourceEnumerator searches the network for SQL Server instances and
                // returns a table with ServerName, InstanceName, IsClustered and Version columns.
                dataSources = SqlDataSourceEnumerator.Instance.GetDataSources();

                // If no row names this machine, one is appended so the local server is still
                // offered; All is true on an empty table, so the machine is also added when the
                // search finds nothing.
                if (dataSources.AsEnumerable().All(row => Environment.MachineName != row.Field<string>("ServerName")))
                {
                    // The four values line up with the enumerator's four columns, in that order.
                    dataSources.Rows.Add(new object[] { Environment.MachineName, string.Empty, string.Empty, Environment.Version });
                }

                var dataView = dataSources.DefaultView;
                // Sorting the DefaultView and calling ToTable yields a new table ordered by server
                // name, with the appended row among the others.
                dataView.Sort = "ServerName asc";
                dataSources = dataView.ToTable();

                foreach (DataRow dr in dataSources.Rows)
                {
                    var strServerName = Convert.ToString(dr[dataSources.Columns["ServerName"]], CultureInfo.InvariantCulture);
                    var strInstanceName = Convert.ToString(dr[dataSources.Columns["InstanceName"]], CultureInfo.InvariantCulture);

                    // A row with an instance name becomes server\instance, so SRV01 with
                    // SQLEXPRESS gives "SRV01\SQLEXPRESS"; a blank instance leaves just the server
                    // name.
                    this.ServerNames.Add(string.IsNullOrEmpty(strInstanceName) ? strServerName : string.Format(CultureInfo.InvariantCulture, "{0}\\{1}", strServerName, strInstanceName));
                }
            }

            // MS SQL ODBC provider
            if (connectionType == ConnectionProviderType.ODBC && odbcDbmsType == OdbcDbmsType.Microsoft_SQL)
            {
                this.ServerNames = new ObservableCollection<string>();
                // Same enumeration, local-machine fallback, sorting and formatting as the SQL
                // branch above.
                dataSources = SqlDataSourceEnumerator.Instance.GetDataSources();

                if (dataSources.AsEnumerable().All(row => Environment.MachineName != row.Field<string>("ServerName")))
                {
                    dataSources.Rows.Add(new object[] { Environment.MachineName, string.Empty, string.Empty, Environment.Version });
                }

                var dataView = dataSources.DefaultView;
                dataView.Sort = "ServerName asc";
                dataSources = dataView.ToTable();

                foreach (DataRow dr in dataSources.Rows)
                {
                    var strServerName = Convert.ToString(dr[dataSources.Columns["ServerName"]], CultureInfo.InvariantCulture);
                    var strInstanceName = Convert.ToString(dr[dataSources.Columns["InstanceName"]], CultureInfo.InvariantCulture);

                    this.ServerNames.Add(string.IsNullOrEmpty(strInstanceName) ? strServerName : string.Format(CultureInfo.InvariantCulture, "{0}\\{1}", strServerName, strInstanceName));
                }
            }

            return this.ServerNames;
        }

        /// <summary>
        /// Gets the cube names of the Analysis Services database that the connection string names.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="connectionProviderType">The type of the connection.</param>
        /// <returns>The cube names.</returns>
        public ObservableCollection<string> GetCube(string connectionString, ConnectionProviderType connectionProviderType)
        {
            // A fresh list on each call; unlike the other fetches, this one does not touch
            // Databases or ServerNames.
            var cubes = new ObservableCollection<string>();
            // The using block closes and disposes the connection once the names are copied, even
            // if the loop throws.
            using (var adomdConnection = new Microsoft.AnalysisServices.AdomdClient.AdomdConnection(connectionString))
            {
                adomdConnection.Open();
                // Only entries whose Type is CubeType.Cube are kept, so other kinds of entries in
                // the Cubes collection, such as dimensions, are skipped.
                foreach (var cube in adomdConnection.Cubes.Cast<Microsoft.AnalysisServices.AdomdClient.CubeDef>().Where(i => i.Type == Microsoft.AnalysisServices.AdomdClient.CubeType.Cube))
                {
                    cubes.Add(cube.Name);
                }
            }

            return cubes;
        }

        /// <summary>
        /// Returns the text of the first IPv4 address DNS gives for the name, or an empty string
        /// when DNS returns only IPv6 addresses or none; a name DNS cannot resolve throws instead.
        /// </summary>
        private static string DoGetHostAddresses(string hostName)
        {
            // The loop returns on its first element, so it acts as a first-or-default over the
            // IPv4-filtered addresses.
            foreach (IPAddress address in Dns.GetHostAddresses(hostName).Where(ip => ip.AddressFamily == AddressFamily.InterNetwork))
            {
                return address.ToString();
            }

            return string.Empty;
        }

    }
}
