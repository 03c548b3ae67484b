using System.Windows.Input;

namespace Syncfusion.DashboardService.Configuration.Commands
{
    /// <summary>
    /// Holds window commands
    /// </summary>
    internal static class ConfigurationCommands
    {
        #region Fields

        /// <summary>
        /// Each field stays null until its property is first read. After that it holds the one
        /// instance every later read returns.
        /// </summary>
        private static RoutedUICommand closeUserControl;
        private static RoutedUICommand saveConfiguration;
        private static RoutedUICommand cancelClick;
        private static RoutedUICommand minimizeWindow;
        private static RoutedUICommand restoreWindow;
        private static RoutedUICommand maximizeWindow;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the close user control.
        /// </summary>
        /// <value>
        /// The close user control.
        /// </value>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1303:Donotpassliteralsaslocalizedparameters", Justification = "reviewed")]
        public static RoutedUICommand CloseUserControl
        {
            get
            {
                // The first read creates the command and later reads reuse it. WPF matches a
                // CommandBinding to a routed command by instance, so handlers bound to this
                // property only fire for this same object. The name and text are the same literal;
                // a control that shows the command's text displays it unlocalized.
                closeUserControl = closeUserControl ?? new RoutedUICommand("CloseUserControl", "CloseUserControl", typeof(ConfigurationCommands));
                return closeUserControl;
            }
        }

        /// <summary>
        /// Gets the save configuration.
        /// </summary>
        /// <value>
        /// The save configuration.
        /// </value>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1303:Donotpassliteralsaslocalizedparameters", Justification = "reviewed")]
        public static RoutedUICommand SaveConfiguration
        {
            get
            {
                // The same rule holds here. A save handler registered against a separately created
                // command with the same name would never be invoked.
                saveConfiguration = saveConfiguration ?? new RoutedUICommand("SaveConfiguration", "SaveConfiguration", typeof(ConfigurationCommands));
                return saveConfiguration;
            }
        }

        /// <summary>
        /// Gets the cancel click.
        /// </summary>
        /// <value>
        /// The cancel click.
        /// </value>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1303:Donotpassliteralsaslocalizedparameters", Justification = "reviewed")]
        public static RoutedUICommand CancelClick
        {
            get
            {
                // The owner type ConfigurationCommands is passed for the same reason as in the
                // other properties: it identifies where the command is declared.
                cancelClick = cancelClick ?? new RoutedUICommand("CancelClick", "CancelClick", typeof(ConfigurationCommands));
                return cancelClick;
            }
        }

        /// <summary>
        /// Gets the minimize window command instance.
        /// </summary>
        /// <value>The minimize window command instance.</value>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1303:Donotpassliteralsaslocalizedparameters", Justification = "reviewed")]
        public static RoutedUICommand MinimizeWindow
        {
            get
            {
                // The minimize, restore and maximize commands are separate instances. Each needs
                // its own binding even though they act on the same window.
                minimizeWindow = minimizeWindow ?? new RoutedUICommand("MinimizeWindow", "MinimizeWindow", typeof(ConfigurationCommands));
                return minimizeWindow;
            }
        }

        /// <summary>
        /// Gets the restore window command instance.
        /// </summary>
        /// <value>The restore window command instance.</value>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1303:Donotpassliteralsaslocalizedparameters", Justification = "reviewed")]
        public static RoutedUICommand RestoreWindow
        {
            get
            {
                // The instance is created lazily here as well, so the command exists only once
                // something reads this property.
                restoreWindow = restoreWindow ?? new RoutedUICommand("RestoreWindow", "RestoreWindow", typeof(ConfigurationCommands));
                return restoreWindow;
            }
        }

        /// <summary>
        /// Gets the maximize window command instance.
        /// </summary>
        /// <value>The maximize window command instance.</value>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1303:Donotpassliteralsaslocalizedparameters", Justification = "reviewed")]
        public static RoutedUICommand MaximizeWindow
        {
            get
            {
                // The last of the lazily created window commands follows the same pattern, and its
                // single instance must be reused for bindings to match.
                maximizeWindow = maximizeWindow ?? new RoutedUICommand("MaximizeWindow", "MaximizeWindow", typeof(ConfigurationCommands));
                return maximizeWindow;
            }
        }
        #endregion
    }
}
