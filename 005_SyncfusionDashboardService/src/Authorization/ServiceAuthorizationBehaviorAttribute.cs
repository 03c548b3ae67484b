/*
 * Installs custom authorization on a WCF service host when dispatch is applied. It replaces the
 * host's external authorization policies with a single AuthorizationPolicy and sets the principal
 * mode to Custom, so the principal that policy places in the evaluation context becomes the
 * operation's principal. When the host's authorization manager is a DashboardAuthorizationManager,
 * it also attaches an AuthorizationMessageInspector to each endpoint, both as a message inspector
 * and as a parameter inspector of the endpoint's operations.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.IdentityModel.Policy;
using Syncfusion.DashboardService.Base;
namespace Syncfusion.DashboardService.Authorization
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAuthorizationBehaviorAttribute : Attribute, IServiceBehavior
    {
        #region IServiceBehavior Members 

        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {

        }

        /// <summary>
        /// Any external policies set earlier on the host are replaced by this one-item read-only
        /// list, not merged with it.
        /// </summary>
        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            // create output custom Policy
            var externalPolicies = new List<IAuthorizationPolicy>();
           
                var channelPolicy = new AuthorizationPolicy();
                externalPolicies.Add(channelPolicy);
           

            // insert custom Policy to serviceHost
            serviceHostBase.Authorization.ExternalAuthorizationPolicies = externalPolicies.AsReadOnly();

            // switch the service authorization behavior to the custom principal mode
            ServiceAuthorizationBehavior serviceBehavior = serviceDescription.Behaviors.Find<ServiceAuthorizationBehavior>();

            // A host whose description holds no ServiceAuthorizationBehavior cannot take the
            // custom principal mode, so applying this attribute then fails with
            // NotSupportedException.
            if (serviceBehavior != null)
            {
                serviceBehavior.PrincipalPermissionMode = PrincipalPermissionMode.Custom;
            }
            else
            {
                throw new NotSupportedException();
            }

            // Mono's dispatcher never calls the service authorization manager, so each request is
            // handed to it from a message inspector, which every host calls.
            if (serviceHostBase.Authorization.ServiceAuthorizationManager is DashboardAuthorizationManager)
            {
                foreach (ChannelDispatcherBase channelDispatcherBase in serviceHostBase.ChannelDispatchers)
                {
                    // Dispatchers of other types expose no endpoint list here and are skipped.
                    var channelDispatcher = channelDispatcherBase as ChannelDispatcher;
                    if (channelDispatcher == null)
                    {
                        continue;
                    }

                    foreach (EndpointDispatcher endpointDispatcher in channelDispatcher.Endpoints)
                    {
                        // One inspector is created per endpoint and shared by all of that
                        // endpoint's operations; it is given the host's authorization manager and
                        // the endpoint's dispatch runtime.
                        var inspector = new AuthorizationMessageInspector(serviceHostBase.Authorization.ServiceAuthorizationManager, endpointDispatcher.DispatchRuntime);
                        endpointDispatcher.DispatchRuntime.MessageInspectors.Add(inspector);
                        foreach (DispatchOperation operation in endpointDispatcher.DispatchRuntime.Operations)
                        {
                            operation.ParameterInspectors.Add(inspector);
                        }
                    }
                }
            }
        }

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {

        }

        #endregion
    }
}
