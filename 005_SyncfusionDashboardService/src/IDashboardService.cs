/*
 * Declares the REST endpoints of the service. Three carry data jobs with the same
 * DashboardServiceArguments: a JSON POST answered with a wrapped ServiceResponse, a GET whose
 * query value holds the arguments as JSON and returns a raw stream, and a JSON POST that returns a
 * raw stream.
 */
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Web;
using Syncfusion.DashboardService.Base;
using Syncfusion.DashboardService.Base.Model;

namespace Syncfusion.DashboardService
{
    /// <summary>
    /// The REST contract of the dashboard service. Every data request carries its job in
    /// <c>methodName</c>; the hosts and the designer probe <c>&lt;url&gt;/IsServiceExists</c>.
    /// </summary>
    [ServiceContract]
    public interface IDashboardService
    {
        /// <summary>
        /// Bare body style means the JSON body is the arguments object itself, not wrapped in a
        /// member named after the parameter.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "ProcessRequestForPost", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        DashboardServiceBase.ServiceResponse ProcessRequestForPost(DashboardServiceArguments arguments);

        /// <summary>
        /// The arguments value is JSON, so it must be URL-encoded in the query string.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "ProcessRequestForGet?arguments={arguments}")]
        Stream ProcessRequestForGet(string arguments);

        /// <summary>
        /// No response format is set because a Stream return is written to the body as it is.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "ProcessRequestForGetStream", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        Stream ProcessRequestForGetStream(DashboardServiceArguments arguments);

        /// <summary>
        /// The string answer is serialized as a JSON string, so clients see it in quotes.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "IsServiceExists", ResponseFormat = WebMessageFormat.Json)]
        string IsServiceExists();

        [OperationContract]
        [WebGet(UriTemplate = "Version", ResponseFormat = WebMessageFormat.Json)]
        string Version();

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "GetAccessToken", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        string GetAccessToken(DashboardServiceSecurityArguments arguments);
    }
}
