using System.Collections.Generic;
using System;
using System.Collections.ObjectModel;
using Syncfusion.Dashboard.Base.Data.RestApi;

namespace Syncfusion.Dashboard.Base.Data
{
    /// <summary>
    /// What a user enters to connect to a data source (server, database, credentials, file, web
    /// service and OAuth details), from which <see cref="ConnectionStringGenerator"/> writes the
    /// connection string. A data source keeps it beside its connection string.
    /// </summary>
    public class ConnectionParameters
    {
        public ConnectionParameters()
        {
            this.Headers = new ObservableCollection<NameValuePair>();
            this.ParametersQueryList = new ObservableCollection<NameValuePair>();
        }

        public string ServerName { get; set; }

        public string ServiceName { get; set; }

        /// <summary>Gets or sets the kind of server (for Hive: 0 Hive server 2, 1 Spark; for SSAS: the source type).</summary>
        public int ServerType { get; set; }

        public int SourceType { get; set; }

        public string Database { get; set; }

        public string PortNumber { get; set; }

        /// <summary>Gets or sets how to sign in: 0 Windows (trusted), 1 user name and password; for web sources the web authentication kind.</summary>
        public int AuthenticationType { get; set; }

        public bool IsTrustedConnection { get; set; }

        /// <summary>
        /// Gets or sets the kind of file a file data source reads, known by its name (Excel,
        /// TextFile, MsAccess, Csv, Xml, Json) whichever list of file kinds the caller keeps.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Enum FileType { get; set; }

        public bool IsSecuredLogin { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        /// <summary>Gets or sets whether the server, user, password and cloud fields are stored encrypted.</summary>
        public bool IsEncrypted { get; set; }

        public string DriverName { get; set; }

        public string OdbcDriverName { get; set; }

        public bool IsDnsConnection { get; set; }

        public string DsnName { get; set; }

        public DsnType DsnType { get; set; }

        public string FilePath { get; set; }

        /// <summary>Gets or sets the address a web data source's content is read from.</summary>
        public string DataFilesLocation { get; set; }

        /// <summary>Gets or sets the credentials the requests of a web data source carry.</summary>
        public WebDataParams CredentialParams { get; set; }

        public char Separator { get; set; }

        public bool IsLocal { get; set; }

        public bool IsCloud { get; set; }

        public string CloudType { get; set; }

        public string CloudLink { get; set; }

        public string CloudUserName { get; set; }

        public string CloudPassword { get; set; }

        public string ServerFileName { get; set; }

        public string ServerFileExtension { get; set; }

        public Guid ItemId { get; set; }

        public string CubePath { get; set; }

        public string AccountName { get; set; }

        public string AccountKey { get; set; }

        public string Url { get; set; }

        public string AzureAccessKey { get; set; }

        public WebResourceTypes WebResourcesTypes { get; set; }

        public string ClientID { get; set; }

        public string ClientSecret { get; set; }

        public string OAuthRedirectURL { get; set; }

        public string AuthorizationUrl { get; set; }

        public string AccessTokenUrl { get; set; }

        public AuthorizationFlow GrantType { get; set; }

        public string OAuthUserName { get; set; }

        public string OAuthPassword { get; set; }

        public string AccessToken { get; set; }

        public string RefreshToken { get; set; }

        public string ScreenName { get; set; }

        public string TokenName { get; set; }

        public bool IsAccessToken { get; set; }

        public bool IsRegisteredApp { get; set; }

        public bool IsChecked { get; set; }

        public RequestType RequestType { get; set; }

        public AcceptType AcceptType { get; set; }

        public bool IsParameterQuery { get; set; }

        /// <summary>Gets or sets the raw body a POST request sends.</summary>
        public string RawValue { get; set; }

        public ObservableCollection<NameValuePair> Headers { get; set; }

        public ObservableCollection<NameValuePair> ParametersQueryList { get; set; }

        public bool IsParameterized { get; set; }
    }

    /// <summary>
    /// A parameter of a data source's query or stored procedure, and the value it is run with.
    /// </summary>
    public class QueryParameters
    {
        public string Name { get; set; }

        /// <summary>Gets or sets the SQL type of the parameter (int, varchar, datetime...).</summary>
        public string DataType { get; set; }

        public string Value { get; set; }

        public bool PassNullValue { get; set; }

        /// <summary>Gets or sets whether the value comes from the dashboard parameter named <see cref="DashboardParameter"/>.</summary>
        public bool IsDashboardParameter { get; set; }

        public string DashboardParameter { get; set; }

        public Serialization.CurrentUserType CurrentUserValue { get; set; }

        public string DefaultValue { get; set; }

        public ObservableCollection<string> DynamicQueryParameters { get; set; }

        public bool HasDefaultValue { get; set; }

        public bool HasOutputParameter { get; set; }

        public bool IsDefaultValue { get; set; }

        public short MaxLength { get; set; }

        public ObservableCollection<string> ParameterType { get; set; }

        public string ParameterValue { get; set; }

        public string SelectedParameter { get; set; }

        public int SelectedParameterIndex { get; set; }

        public string SelectedValueType { get; set; }

        /// <summary>Gets or sets the value of a date parameter.</summary>
        public System.DateTime DateTime { get; set; }
    }

    /// <summary>
    /// The stored procedure a data source's parameters belong to.
    /// </summary>
    public class ParameterInfo
    {
        public List<QueryParameters> ParameterCollection { get; set; } = new List<QueryParameters>();

        public string StoredProcedureCaption { get; set; }

        public string StoredProcedureName { get; set; }
    }
}
