/*
 * Web service host factory that, just before each created host opens, adds a CorsSupportBehavior
 * to every endpoint using WebHttpBinding; endpoints with other bindings get no CORS handling.
 */
using System.ServiceModel;
using System.ServiceModel.Activation;
using System;
using System.Linq;
using System.ServiceModel.Description;

namespace Syncfusion.DashboardService.Cors
{
    public class CorsWebServiceHostFactory : WebServiceHostFactory
    {
        protected override ServiceHost CreateServiceHost(Type serviceType, Uri[] baseAddresses)
        {
            var host = base.CreateServiceHost(serviceType, baseAddresses);
            host.Opening += Host_Opening;
            return host;
        }

        private void Host_Opening(object sender, EventArgs e)
        {
            ServiceHost selectedHost = (sender as ServiceHost);

            // Added during Opening, before dispatch behaviors are applied, so each added behavior
            // still gets its ApplyDispatchBehavior call.
            foreach (ServiceEndpoint endPoint in selectedHost.Description.Endpoints.Where(se => se.Binding is System.ServiceModel.WebHttpBinding))
                endPoint.Behaviors.Add(new CorsSupportBehavior());
        }
    }
}
