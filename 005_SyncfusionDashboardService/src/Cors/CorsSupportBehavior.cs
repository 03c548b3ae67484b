/*
 * Endpoint behavior that adds a CorsMessageInspector to each endpoint it is applied to, then
 * applies this assembly's service behavior attributes found on the service type.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace Syncfusion.DashboardService.Cors
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    public sealed class CorsSupportBehavior : Attribute, IEndpointBehavior
    {
        #region IEndpointBehavior Members

        public void AddBindingParameters(ServiceEndpoint endpoint, System.ServiceModel.Channels.BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            // Added before the service behaviors below are applied, so on this endpoint the CORS
            // inspector comes ahead of any inspector they add.
            endpointDispatcher.DispatchRuntime.MessageInspectors.Add(new CorsMessageInspector());

            // Mono applies no service behavior given as an attribute of the service class, so the
            // endpoint applies this assembly's own (the error handler and the authorization).
            ServiceHostBase host = endpointDispatcher.ChannelDispatcher.Host;
            foreach (IServiceBehavior behavior in host.Description.ServiceType.GetCustomAttributes(typeof(IServiceBehavior), true))
            {
                // The type check against the description's behaviors adds and applies each such
                // attribute only once, even when several endpoints carry this behavior; the
                // assembly check leaves out the framework's own service attributes.
                if (behavior.GetType().Assembly == typeof(CorsSupportBehavior).Assembly && !host.Description.Behaviors.Contains(behavior.GetType()))
                {
                    host.Description.Behaviors.Add(behavior);
                    behavior.ApplyDispatchBehavior(host.Description, host);
                }
            }
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }

        #endregion
    }
}
