namespace DashboardConnectionSwitcher.View
{
    using System.Windows.Controls;

    /// <summary>
    /// The connection page of the main window; its DataContext is the window's switcher view model.
    /// </summary>
    public partial class ConnectionSwitcherUserControl : UserControl
    {
        public ConnectionSwitcherUserControl()
        {
            this.InitializeComponent();
        }
    }
}
