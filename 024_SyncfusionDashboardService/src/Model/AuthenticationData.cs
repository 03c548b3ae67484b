/*
 * Holds credentials for one data source. Serializers that honor IgnoreDataMember leave out
 * Password.
 */
using System.Runtime.Serialization;

namespace Syncfusion.DashboardService.Model
{
    public class AuthenticationData
    {
        public string DataSourceName { get; set; }
        public string UserName { get; set; }

        [IgnoreDataMember]
        public string Password { get; set; }

        public bool IsInvalid { get; set; }
    }
}
