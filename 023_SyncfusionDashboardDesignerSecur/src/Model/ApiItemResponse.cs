namespace Syncfusion.DashboardDesigner.Security.Model
{
    /// <summary>
    /// The answer to publishing or updating a dashboard item.
    /// </summary>
    public class ApiItemResponse : ApiResponse
    {
    }
}
