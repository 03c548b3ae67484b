using System;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;

namespace Syncfusion.DashboardService.Authorization
{
    /// <summary>
    /// Runs the service authorization manager on each request where the host itself does not
    /// (Mono). A refused request reaches its operation with no arguments, so no job runs, and is
    /// answered with 401.
    /// </summary>
    internal class AuthorizationMessageInspector : IDispatchMessageInspector, IParameterInspector
    {
        private const string RefusedProperty = "DashboardAccessRefused";

        private static readonly object Refused = new object();

        private readonly ServiceAuthorizationManager manager;

        public AuthorizationMessageInspector(ServiceAuthorizationManager manager)
        {
            this.manager = manager;
        }

        public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
        {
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
