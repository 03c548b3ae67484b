using System.Runtime.Serialization;

namespace Syncfusion.DashboardService.Base.Model
{
    /// <summary>
    /// The JSON body of GetAccessToken: the token is bound to the domain that asks for it.
    /// </summary>
    [DataContract(Namespace = "")]
    public class DashboardServiceSecurityArguments
    {
        [DataMember(Name = "methodName")]
        public string MethodName { get; set; }

        /// <summary>The Origin that later requests with the token come from; empty for any.</summary>
        [DataMember(Name = "domainName")]
        public string DomainName { get; set; }
    }
}
