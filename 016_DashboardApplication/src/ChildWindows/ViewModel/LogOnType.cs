namespace DashboardApplication.ChildWindows.ViewModel
{
    /// <summary>
    /// Why the log-on dialog is shown: a user log-on, a log-on before publishing or importing, or a
    /// dashboard server connection for the server explorer.
    /// </summary>
    public enum LogOnType
    {
        UserLogOn,
        Publish,
        Import,
        DashboardServer
    }
}
