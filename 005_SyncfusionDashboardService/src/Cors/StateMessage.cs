/*
 * Correlation state for CorsMessageInspector; a non-null Message marks a preflight reply.
 */
using System.ServiceModel.Channels;
namespace Syncfusion.DashboardService.Cors
{
	internal class StateMessage
	{
		public Message Message;
	}
}
