using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;

namespace Syncfusion.DashboardService.Authorization
{
    /// <summary>
    /// Runs the service authorization manager on each request where the host itself does not
    /// (Mono), with the operation the request asks for (HttpOperationName, which the manager
    /// exempts GetAccessToken by) chosen first. A refused request reaches its operation with no
    /// arguments, so no job runs, and is answered with 401.
    /// </summary>
    internal class AuthorizationMessageInspector : IDispatchMessageInspector, IParameterInspector
    {
        private const string RefusedProperty = "DashboardAccessRefused";

        private const string OperationNameProperty = "HttpOperationName";

        private static readonly object Refused = new object();

        private readonly ServiceAuthorizationManager manager;

        private readonly DispatchRuntime runtime;

        public AuthorizationMessageInspector(ServiceAuthorizationManager manager, DispatchRuntime runtime)
        {
            this.manager = manager;
            this.runtime = runtime;
        }

        public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
        {
            if (!request.Properties.ContainsKey(OperationNameProperty) && this.runtime.OperationSelector != null)
            {
                // The selector marks the message with what it matched; the marks go, so the
                // dispatcher selects again as before.
                var marks = new HashSet<string>(request.Properties.Keys);
                string operation = this.runtime.OperationSelector.SelectOperation(ref request);
                foreach (string mark in request.Properties.Keys.Where(key => !marks.Contains(key)).ToList())
                {
                    request.Properties.Remove(mark);
                }

                request.Properties[OperationNameProperty] = operation;
            }

            if (this.manager.CheckAccess(OperationContext.Current))
            {
                return null;
            }

            request.Properties[RefusedProperty] = true;
            return Refused;
        }

        public void BeforeSendReply(ref Message reply, object correlationState)
        {
            if (correlationState == Refused)
            {
                reply = Message.CreateMessage(reply.Version, null);
                reply.Properties[HttpResponseMessageProperty.Name] = new HttpResponseMessageProperty { StatusCode = HttpStatusCode.Unauthorized, SuppressEntityBody = true };
            }
        }

        public object BeforeCall(string operationName, object[] inputs)
        {
            if (OperationContext.Current.IncomingMessageProperties.ContainsKey(RefusedProperty))
            {
                Array.Clear(inputs, 0, inputs.Length);
            }

            return null;
        }

        public void AfterCall(string operationName, object[] outputs, object returnValue, object correlationState)
        {
        }
    }
}
