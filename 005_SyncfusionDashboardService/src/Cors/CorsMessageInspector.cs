/*
 * Adds CORS handling to WCF dispatch. AfterReceiveRequest marks requests that carry a non-empty
 * Origin header and, for an OPTIONS preflight, prepares an empty reply; its return value comes
 * back to BeforeSendReply as the correlation state. BeforeSendReply swaps in that empty reply,
 * makes sure the reply has an HTTP response property, and sets the CORS headers.
 */
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.Web.Hosting;
using System.Net;

namespace Syncfusion.DashboardService.Cors
{
	public class CorsMessageInspector : IDispatchMessageInspector
	{
		public object AfterReceiveRequest(ref Message request, System.ServiceModel.IClientChannel channel,
			System.ServiceModel.InstanceContext instanceContext)
		{
			StateMessage state = null;

			HttpRequestMessageProperty httpReq = null;
			if (request.Properties.ContainsKey(HttpRequestMessageProperty.Name))
			{
				httpReq = request.Properties[HttpRequestMessageProperty.Name] as HttpRequestMessageProperty;
			}

			if (httpReq != null && !string.IsNullOrEmpty(httpReq.Headers["Origin"]))
			{
				state = new StateMessage();
				// Example: OPTIONS with an Origin header gets an empty, actionless reply; a GET
				// with Origin gets a state whose Message stays null, so its normal reply is sent.
				if (httpReq.Method == "OPTIONS")
				{
					state.Message = Message.CreateMessage(request.Version, null);
				}
				request.Properties.Add("CrossOriginResourceSharingState", state);
			}

			return state;
		}

		public void BeforeSendReply(ref Message reply, object correlationState)
		{
			StateMessage state = correlationState as StateMessage;
			if (state != null && state.Message != null)
			{
				reply = state.Message;
			}

			HttpResponseMessageProperty httpResp = null;
			if (reply.Properties.ContainsKey(HttpResponseMessageProperty.Name))
			{
				httpResp = reply.Properties[HttpResponseMessageProperty.Name] as HttpResponseMessageProperty;
			}

			if (httpResp == null)
			{
				httpResp = new HttpResponseMessageProperty();
				if (reply.IsFault)
				{
					httpResp.StatusCode = HttpStatusCode.InternalServerError;
				}
				reply.Properties.Add(HttpResponseMessageProperty.Name, httpResp);
			}

			// Set only outside an ASP.NET-hosted environment, for every request, including those
			// without an Origin header.
			if (!HostingEnvironment.IsHosted)
			{
				httpResp.Headers.Set("Access-Control-Allow-Origin", "*");
			}

			if (state != null && state.Message != null)
			{
				httpResp.Headers.Set("Access-Control-Allow-Methods", "POST, GET");
				httpResp.Headers.Set("Access-Control-Allow-Headers",
					"Content-Type, Accept, Authorization, Origin, x-requested-with, dataserviceversion, maxdataserviceversion, X-Sync-Header");
				httpResp.Headers.Set("Access-Control-Max-Age", "1728000");
			}
		}
	}
}
