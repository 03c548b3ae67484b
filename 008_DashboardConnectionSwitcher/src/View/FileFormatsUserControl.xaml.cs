/*
 * Gives the file-formats view its own view model, built with a new connection data provider and
 * dialog service, replacing any inherited data context.
 */
namespace DashboardConnectionSwitcher.View {
    public partial class FileFormatsUserControl : System.Windows.Controls.UserControl {

        public FileFormatsUserControl() {
            InitializeComponent();
            this.DataContext = new DashboardConnectionSwitcher.ViewModel.FileFormatsViewModel(new DashboardConnectionSwitcher.DataProvider.ConnectionDataProvider(), new DashboardConnectionSwitcher.DataProvider.DialogService());
        }
    }
}
