/*
 * WCF service entry point whose operations each build a fresh DashboardServiceBase and return its
 * result, so this class holds no instance state across calls. With per-call instancing, multiple
 * concurrency and no synchronization context, calls may run in parallel on any thread. The
 * attributes attach the error handler, allow ASP.NET compatibility mode and install the custom
 * authorization of ServiceAuthorizationBehaviorAttribute.
 */
using System;
using System.IO;
using Syncfusion.DashboardService.Base.FaultHandlers;
using System.Web.Script.Serialization;
using System.ServiceModel;
using System.ServiceModel.Activation;
using Syncfusion.DashboardService.Base;
using Syncfusion.DashboardService.Base.Model;
using Syncfusion.DashboardService.Cors;
using Syncfusion.DashboardService.Authorization;
using System.Runtime.CompilerServices;

namespace Syncfusion.DashboardService
{
    [ErrorHandlerBehaviorAttribute]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple,
        UseSynchronizationContext = false)]
    [ServiceAuthorizationBehavior]
    public partial class DashboardService : IDashboardService
    {
        public DashboardServiceBase.ServiceResponse ProcessRequestForPost(DashboardServiceArguments arguments)
        {            
            return new DashboardServiceBase()
                .GetServiceResponse(arguments);
        }
        /// <summary>
        /// The GET form takes its arguments as one string and passes it to the string overload of
        /// GetServiceResponse, which returns a Stream directly.
        /// </summary>
        public Stream ProcessRequestForGet(string arguments)
        {
            return new DashboardServiceBase()
                .GetServiceResponse(arguments);
        }

        /// <summary>
        /// To process the stream request
        /// </summary>
        /// <param name="arguments"> Service arguments</param>
        /// <returns> Stream response </returns>
        public Stream ProcessRequestForGetStream(DashboardServiceArguments arguments)
        {
            // Uses the same overload as the POST operation but returns only the ResponseStream of
            // its ServiceResponse.
            return new DashboardServiceBase().GetServiceResponse(arguments).ResponseStream;
        }

        public string IsServiceExists()
        {
            return new DashboardServiceBase()
                .IsServiceExists();
        }

        public string Version()
        {
            return new DashboardServiceBase().Version();
        }

        public string GetAccessToken(DashboardServiceSecurityArguments  arguments)
        {
            return new DashboardServiceBase()
                .GetAccessToken(arguments);
        }
    }
}
