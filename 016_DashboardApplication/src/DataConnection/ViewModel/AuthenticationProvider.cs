namespace DashboardApplication.DataConnection.ViewModel
{
    /// <summary>
    /// The sign-in numbers a connection's AuthenticationType holds: Windows or SQL login for a
    /// database, OAuth for a web resource.
    /// </summary>
    public static class AuthenticationProvider
    {
        public const int WindowsAuthentication = 0;

        public const int SqlAuthentication = 1;

        public const int OAuth = 3;
    }
}
