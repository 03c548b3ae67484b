namespace Syncfusion.Dashboard.Base.Data
{
    /// <summary>
    /// The database an ODBC data source reaches. Several spellings of one kind stand as aliases.
    /// </summary>
    public enum OdbcDbmsType
    {
        None,
        Sql,
        MySql,
        Oracle,
        MsAccess,
        Hive,
        Excel,
        AdoNet,
        Sqlite,
        Custom,
        OracleDb,
        PostgreSQL,
        Other,
        File,
        DB2,
        Sybase,
        Spark,
        Impala,
        CosmosDB,
        Jet,
        Hadoop,
        Drill,
        Teradata,
        AnsiSql,
        General,
        Odbc,
        OleDb,
        OdbcLocalServer,
        ApamaDs,
        ExcelWithPSUOW,
        MYSQLENTERPRISE,
        QuickBooks,
        Exasol,
        OpenEdge,
        Webopedia,
        Native,
        Salesforce,
        Databricks,
        SparkHive,
        FireBird,
        ApacheSpark,
        ElasticSearch,
        Kognitio,
        Netezza,
        SyncfusionSqLite,
        SparkSql,
        JavaDBExtract,
        AmazonAthena,
        ALL = None,
        Unknown = None,
        SQL = Sql,
        MsSql = Sql,
        MicrosoftSqlServer = Sql,
        Microsoft_SQL = Sql,
        SqlServer = Sql,
        MySQL = MySql,
        MSAccess = MsAccess,
        ODBCHive = Hive,
        HiveHiveServer2 = Hive,
        SQLite = Sqlite,
        SQLServer = Sql,
        MsSQL = Sql,
        UnKnown = None,
        SQLSERVER = Sql,
        MSSQL = Sql,
        Postgre = PostgreSQL,
        PgSql = PostgreSQL,
        HiveThrift = Hive,
        Access = MsAccess,
        none = None,
        HIVE = Hive,
        MSSql = Sql,
        MSSQLServer = Sql,
        MicrosoftAccess = MsAccess,
        MYSQL = MySql,
        POSTGRESQL = PostgreSQL,
        MicrosoftAccessDatabase = MsAccess,
        HadoopHive = Hive,
        sqlserver = Sql,
        SQLiteDB = Sqlite,
        Msql = Sql,
        Db2 = DB2,
        PostgreSql = PostgreSQL,
        Notset = None,
        PostGreSQL = PostgreSQL
    }

    /// <summary>
    /// Whether a data source reads a table or view, or the rows a stored procedure returns.
    /// </summary>
    public enum ConnectionOption
    {
        Default,
        StoredProcedure,
        TemporaryDataSource,
        Extract,
        Local,
        Query,
        File,
        Code,
        FromConnecionString,
        SqlQuery,
        Catalog,
        TableOrView,
        QueryMode,
        Sample,
        Online,
        DataQuery,
        TableSelect,
        TableConnection,
        Temporary,
        Database,
        QueryBuilder,
        TableMode,
        LiveConnection,
        FunctionBased,
        ExecuteSP = StoredProcedure,
        StoreProcedure = StoredProcedure,
        SqlProcedure = StoredProcedure
    }

    /// <summary>
    /// Where an ODBC data source name is registered: for the user or for the whole system.
    /// </summary>
    public enum DsnType
    {
        User,
        System
    }

    /// <summary>
    /// The web services a web data source signs in to with OAuth, or a custom OAuth service.
    /// </summary>
    public enum WebResourceTypes
    {
        CustomOAuth,
        Facebook,
        Twitter,
        GitHub,
        Google,
        Instagram,
        LinkedIn,
        Yahoo,
        Dropbox,
        MailChimp,
        Shopify,
        Custom
    }

    /// <summary>
    /// The OAuth 2.0 grant a web data source obtains its access token with.
    /// </summary>
    public enum AuthorizationFlow
    {
        AuthorizationCode,
        Implicit,
        Password,
        ClientCredentials,
        ClientCredential
    }

    /// <summary>
    /// The HTTP method of a web data source's request.
    /// </summary>
    public enum RequestType
    {
        GET,
        POST
    }

    /// <summary>
    /// The content a web data source asks for.
    /// </summary>
    public enum AcceptType
    {
        JSON
    }

    /// <summary>The connection kinds whose data sources the designer refreshes each in its own way.</summary>
    public static class Constants
    {
        public static class ConnectionType
        {
            public const ConnectionProviderType Excel = ConnectionProviderType.Excel;

            public const ConnectionProviderType Odbc = ConnectionProviderType.Odbc;

            /// <summary>A relational database data source.</summary>
            public const ConnectionProviderType Rdb = ConnectionProviderType.Relational;

            /// <summary>An Azure table storage data source.</summary>
            public const ConnectionProviderType Azure = ConnectionProviderType.AzureTableStorage;
        }
    }
}
