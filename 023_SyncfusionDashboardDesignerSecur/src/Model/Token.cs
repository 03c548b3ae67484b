using Newtonsoft.Json;

namespace Syncfusion.DashboardDesigner.Security.Model
{
    /// <summary>
    /// The answer of the dashboard server's token end point: the bearer token and the log-on result.
    /// </summary>
    public class Token
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        /// <summary>
        /// "True" when the server accepted the credentials.
        /// </summary>
        public string LoginResult { get; set; }

        /// <summary>
        /// The server's reason for a refused log-on, such as "Invalid password".
        /// </summary>
        public string LoginStatusInfo { get; set; }
    }
}
