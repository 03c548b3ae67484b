namespace Syncfusion.DashboardDesigner.Security.Model
{
    /// <summary>
    /// A group of the dashboard server.
    /// </summary>
    public class GroupResponse
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
