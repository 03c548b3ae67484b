/*
 * Switches the SSAS connection form between a server-name layout and a cube-file layout as the
 * source-type selection changes, and turns the credential boxes on or off as the authentication
 * selection changes. Source-type index 0 hides the browse column and enables authentication and
 * database entry; any other index shows the browse column and disables both. The constructor sets
 * the same browse width, label and disabled credential boxes as the index-0 branches before any
 * selection event fires.
 */
using System.Windows.Controls;

namespace DashboardConnectionSwitcher.View
{
    /// <summary>
    /// Interaction logic for SsasUserControl.xaml
    /// </summary>
    public partial class SsasUserControl : UserControl
    {
        public SsasUserControl()
        {
            InitializeComponent();
            // Handlers are attached after InitializeComponent, because the named controls exist
            // only once it has run.
            this.cmbSourceType.SelectionChanged += CmbSourceType_SelectionChanged;
            this.cmbAuthentication.SelectionChanged += CmbAuthentication_SelectionChanged;
            this.browseColumnDef.Width = new System.Windows.GridLength(0);
            this.tbServerName.Text = "Server name";
            this.txtUserName.IsEnabled = false;
            this.txtPassword.IsEnabled = false;
        }

        private void CmbAuthentication_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Both branches clear the user name and password, so entered credentials never carry
            // over to the other authentication mode.
            if (this.cmbAuthentication.SelectedIndex == 0)
            {
                this.txtUserName.Text = string.Empty;
                this.txtPassword.Clear();
                this.txtPassword.IsEnabled = false;
                this.txtUserName.IsEnabled = false;
            }
            else
            {
                this.txtUserName.Text = string.Empty;
                this.txtPassword.Clear();
                this.txtPassword.IsEnabled = true;
                this.txtUserName.IsEnabled = true;
            }
        }

        private void CmbSourceType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.cmbSourceType.SelectedIndex == 0)
            {
                this.browseColumnDef.Width = new System.Windows.GridLength(0);
                this.tbServerName.Text = "Server name";
                this.cmbAuthentication.IsEnabled = true;
                this.txtDatabase.IsEnabled = true;
                this.txtCubePath.Text = string.Empty;

            }
            else
            {
                // A star width of 0.25 gives the browse column a share of leftover width relative
                // to the grid's other star columns.
                this.browseColumnDef.Width = new System.Windows.GridLength(.25, System.Windows.GridUnitType.Star);
                this.tbServerName.Text = "Cube file path";
                this.cmbAuthentication.IsEnabled = false;
                this.txtDatabase.IsEnabled = false;
                this.txtCubePath.Text = string.Empty;

            }
        }
    }
}
