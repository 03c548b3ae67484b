namespace Syncfusion.Dashboard.Base.Data
{
    /// <summary>
    /// The credentials each request of a web data (REST API) connector carries: its key, the
    /// address it signs in at, the user's e-mail, the address of the content, the kind of file the
    /// content is, and the kind of data source it makes.
    /// </summary>
    public class WebDataParams
    {
        public string ApiKey { get; set; }

        public string AuthorizationUrl { get; set; }

        public string Email { get; set; }

        public string Url { get; set; }

        public string FileType { get; set; }

        public ConnectionProviderType ConnectionType { get; set; }
    }
}
