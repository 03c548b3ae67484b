namespace Syncfusion.DashboardDesigner.Security.Model
{
    /// <summary>
    /// The answer to an update. A failure carries both a status code and a message.
    /// </summary>
    public class ApiResponse
    {
        public bool Status { get; set; }

        public string StatusCode { get; set; }

        public string Message { get; set; }
    }
}
