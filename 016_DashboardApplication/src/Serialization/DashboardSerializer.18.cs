namespace DashboardApplication.Serialization
{
    /// <summary>
    /// The class is responsible for 
    /// saving or loading the dashboard structure.
    /// </summary>
    internal partial class DashboardSerializer
    {
    }
}
