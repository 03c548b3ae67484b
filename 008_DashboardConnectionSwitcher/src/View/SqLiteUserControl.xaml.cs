/*
 * Only loads the view's markup; no data context or behavior is added here.
 */
namespace DashboardConnectionSwitcher.View {
    public partial class SqLiteUserControl : System.Windows.Controls.UserControl {

        public SqLiteUserControl() {
            InitializeComponent();
        }
    }
}
