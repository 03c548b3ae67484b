namespace Syncfusion.DashboardDesigner.Security.Model
{
    /// <summary>
    /// The single sign-on settings that the dashboard server answers with.
    /// </summary>
    public class SSOSettingsResponse
    {
        public bool IsEnabled { get; set; }
    }
}
