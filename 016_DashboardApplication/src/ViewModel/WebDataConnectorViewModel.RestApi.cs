namespace DashboardApplication.ViewModel
{
    using System.Linq;
    using System.Windows;
    using Syncfusion.Dashboard.Base.Data.RestApi;

    /// <summary>
    /// The REST API connector of the web data connection: the service it reads, where its
    /// metadata lies and the key and e-mail address its requests are signed with.
    /// </summary>
    public partial class WebDataConnectorViewModel
    {
        /// <summary>The header that carries the API key of a connector's requests.</summary>
        private const string ApiKeyHeader = "x-api-key";

        /// <summary>The header that carries the e-mail address of a connector's requests.</summary>
        private const string EmailHeader = "x-api-email";

        private string apiKey;
        private string email;
        private string urlContentText;
        private string serviceDisplayName;
        private RestApiConnectorType selectedRestApiConnectorType = new RestApiConnectorType();

        /// <summary>The API key of the connector's service.</summary>
        public string ApiKey
        {
            get { return this.apiKey; }
            set { this.apiKey = value; this.OnPropertyChanged("ApiKey"); }
        }

        /// <summary>The e-mail address the key is registered to.</summary>
        public string Email
        {
            get { return this.email; }
            set { this.email = value; this.OnPropertyChanged("Email"); }
        }

        /// <summary>The address of the connector's data; its metadata file lies beside it.</summary>
        public string UrlContentText
        {
            get { return this.urlContentText; }
            set { this.urlContentText = value; this.OnPropertyChanged("UrlContentText"); }
        }

        /// <summary>The name of the data source the connector adds.</summary>
        public string ServiceDisplayName
        {
            get { return this.serviceDisplayName; }
            set { this.serviceDisplayName = value; this.OnPropertyChanged("ServiceDisplayName"); }
        }

        /// <summary>The kind of connector chosen.</summary>
        public RestApiConnectorType SelectedRestApiConnectorType
        {
            get { return this.selectedRestApiConnectorType; }
            set { this.selectedRestApiConnectorType = value; this.OnPropertyChanged("SelectedRestApiConnectorType"); }
        }

        /// <summary>
        /// Keeps the connector's address as the connection's address and its key and e-mail
        /// address among the headers that each request of the connection sends.
        /// </summary>
        public void SaveRestApiConnectionParameters()
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                this.Rest = this.UrlContentText;
                this.SetHeader(ApiKeyHeader, this.ApiKey);
                this.SetHeader(EmailHeader, this.Email);
            });
        }

        private void SetHeader(string name, string value)
        {
            NameValuePair header = this.Headers.FirstOrDefault(item => item.ParameterName == name);
            if (header == null)
            {
                this.Headers.Add(new NameValuePair { ParameterName = name, ParameterValue = value });
            }
            else
            {
                header.ParameterValue = value;
            }
        }
    }

    /// <summary>
    /// A kind of REST API connector: its name and the extension of its metadata file; without
    /// one the metadata file is the address with ".fdx" added.
    /// </summary>
    public class RestApiConnectorType
    {
        public string Name { get; set; }

        public string MetadataFileExtensions { get; set; }
    }
}
