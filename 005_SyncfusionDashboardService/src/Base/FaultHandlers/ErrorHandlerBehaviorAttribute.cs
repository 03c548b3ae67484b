/*
 * Hooks into WCF as a service behavior: when the host applies dispatch behaviors, the attribute
 * adds itself as error handler to each channel dispatcher, so exceptions that escape an operation
 * reach HandleError and ProvideFault. HandleError logs them through the service's shared logger,
 * and ProvideFault replaces the fault with a ServiceResponse in JSON and HTTP status 500.
 * GetServiceResponse catches its own processing errors, so this path sees those it does not, such
 * as malformed JSON in the GET arguments.
 */
using System;
using System.Collections.ObjectModel;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Web;

namespace Syncfusion.DashboardService.Base.FaultHandlers
{
    /// <summary>
    /// Logs every error that leaves an operation and answers it as a JSON fault with status 500.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ErrorHandlerBehaviorAttribute : Attribute, IServiceBehavior, IErrorHandler
    {
        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            foreach (ChannelDispatcherBase dispatcherBase in serviceHostBase.ChannelDispatchers)
            {
                // ChannelDispatchers holds ChannelDispatcherBase items, and only a
                // ChannelDispatcher has ErrorHandlers, so other kinds are skipped.
                var dispatcher = dispatcherBase as ChannelDispatcher;
                if (dispatcher != null)
                {
                    dispatcher.ErrorHandlers.Add(this);
                }
            }
        }

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
        }

        public bool HandleError(Exception error)
        {
            DashboardServiceBase.ErrorLogger(error);
            // Returning true marks the error as handled, so WCF keeps the session and instance
            // context instead of aborting them.
            return true;
        }

        public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
            var response = new DashboardServiceBase.ServiceResponse { Status = false, Message = error.Message };
            // The body is the ServiceResponse as JSON with Status false and the message;
            // ResponseStream is IgnoreDataMember and stays out.
            fault = Message.CreateMessage(version, string.Empty, response, new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(DashboardServiceBase.ServiceResponse)));
            // Without this property the web encoder would write the fault body as XML.
            fault.Properties.Add(WebBodyFormatMessageProperty.Name, new WebBodyFormatMessageProperty(WebContentFormat.Json));
            var httpResponse = new HttpResponseMessageProperty { StatusCode = HttpStatusCode.InternalServerError };
            httpResponse.Headers[HttpResponseHeader.ContentType] = "application/json";
            fault.Properties.Add(HttpResponseMessageProperty.Name, httpResponse);
        }
    }
}
