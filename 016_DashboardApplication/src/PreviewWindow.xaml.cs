using System.Windows;

namespace DashboardApplication
{
    /// <summary>
    /// The window in which the designer previews its dashboards: the preview page the dashboard
    /// viewer serves, in the embedded browser (windowBrowser) whose address the designer sets.
    /// </summary>
    public partial class PreviewWindow : Window
    {
        public PreviewWindow()
        {
            this.InitializeComponent();
            this.Owner = Application.Current.MainWindow;
            this.Closed += (sender, e) => this.windowBrowser.Dispose();
        }
    }
}
