[assembly: System.Windows.ThemeInfo(System.Windows.ResourceDictionaryLocation.None, System.Windows.ResourceDictionaryLocation.SourceAssembly)]

namespace DashboardConnectionSwitcher
{
    /// <summary>
    /// The switcher's start: opens MainWindow. Themes/Generic.xaml holds the default styles of the
    /// custom window and control.
    /// </summary>
    public partial class App : System.Windows.Application
    {
    }
}
