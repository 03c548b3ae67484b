namespace DashboardApplication.DataConnection.ViewModel
{
    /// <summary>
    /// The sign-ins of the web data connection, as its AuthenticationType number holds them.
    /// </summary>
    public enum AuthenticationTypes
    {
        AzureAccessKey = 2,
        OAuth = 3
    }
}
