/*
 * Plain data shapes for server and process information. Processes and DipServer map JSON keys onto
 * properties through JsonProperty names, so a processDetails array deserializes into a list of
 * process groups, each carrying its connections. ServerExplorerCollection holds one server entry's
 * address, credentials and authentication choices.
 */
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace DashboardApplication.DesignLayout.ViewModel
{
    public class Processes
    {
        /// <summary>
        /// The JSON key names here must match the payload exactly, because JsonProperty overrides
        /// the C# property name during both serialization and deserialization.
        /// </summary>
        [JsonProperty(PropertyName = "processGroupId")]
        public string ProcessGroupId { get; set; }

        [JsonProperty(PropertyName = "processGroupName")]
        public string ProcessGroupName { get; set; }

        [JsonProperty(PropertyName = "connections")]
        public List<Connection> Connections { get; set; }
    }

    public class DipServer
    {
        /// <summary>
        /// Each element of the processDetails array becomes one Processes instance.
        /// </summary>
        [JsonProperty(PropertyName = "processDetails")]
        public List<Processes> ProcessDetails { get; set; }
    }

    public class ServerExplorerCollection
    {
        public string ServerName { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string RestAPI { get; set; }
        public bool IsEncrypted { get; set; }
        public ServerExplorerType Type { get; set; }
        public bool IsWindowsAuthentication { get; set; }
        public DIPAuthenticationType AuthenticationType { get; set; }

        /// <summary>
        /// Clone ServerExplorerCollection
        /// </summary>
        /// <returns>Copy of ServerExplorerCollection</returns>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ServerExplorerCollection Clone()
        {
            // Builds a new instance by assigning property values one by one, so a property added
            // to the class is copied only if it is also added to this initializer.
            return new ServerExplorerCollection() { ServerName = ServerName, UserName = UserName, Password = Password, RestAPI = RestAPI, Type = Type, IsWindowsAuthentication = IsWindowsAuthentication, AuthenticationType = AuthenticationType };
        }
    }
}
