namespace DashboardConnectionSwitcher.Alertbox
{
    using System.Windows;

    /// <summary>
    /// Password prompt for protected workbooks; the switcher's view model handles its buttons.
    /// </summary>
    public partial class ExcelPasswordBox : Window
    {
        public ExcelPasswordBox()
        {
            this.InitializeComponent();
            this.Owner = Application.Current.MainWindow;
        }
    }
}
