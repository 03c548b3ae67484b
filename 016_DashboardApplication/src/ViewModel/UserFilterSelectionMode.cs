namespace DashboardApplication.ViewModel
{
    /// <summary>
    /// How the users of a user filter are selected; the designer names no mode yet.
    /// </summary>
    public enum UserFilterSelectionMode
    {
    }
}
