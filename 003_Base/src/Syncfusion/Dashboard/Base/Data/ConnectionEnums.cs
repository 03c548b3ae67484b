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
        HiveHiveServer2 = Hive
    }

    /// <summary>
    /// Whether a data source reads a table or view, or the rows a stored procedure returns.
    /// </summary>
    public enum ConnectionOption
    {
        Default,
        StoredProcedure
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
        Dropbox
    }

    /// <summary>
    /// The OAuth 2.0 grant a web data source obtains its access token with.
    /// </summary>
    public enum AuthorizationFlow
    {
        AuthorizationCode,
        Implicit,
        Password,
        ClientCredentials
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
}
