/*
 * Groups four strings, the token, machine key, item path and view id, with no logic.
 */
using System.Xml.Serialization;

namespace Syncfusion.DashboardService.Model
{
    public class TokenRequest
    {
        public string Token { get; set; }

        public string MachineKey { get; set; }

        public string ItemPath { get; set; }

        public string ViewId { get; set; }
    }
}
