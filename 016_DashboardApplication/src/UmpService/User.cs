using System.Runtime.Serialization;

namespace DashboardUmpService.Model
{
    /// <summary>
    /// A user as the user management service's GetUserList hands it back (its data contract).
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DashboardUmpService.Model")]
    public class User
    {
    }
}
