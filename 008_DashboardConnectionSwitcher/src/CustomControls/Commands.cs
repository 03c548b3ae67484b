namespace DashboardConnectionSwitcher.CustomControls
{
    using System.Windows.Input;

    /// <summary>
    /// Commands of the custom window's template buttons.
    /// </summary>
    public static class Commands
    {
        /// <summary>
        /// Closes the window given as the command parameter.
        /// </summary>
        public static readonly RoutedUICommand CloseUserControl = new RoutedUICommand("Close", "CloseUserControl", typeof(Commands));
    }
}
