namespace DashboardApplication.Views.DataConnection
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// SsasUserControl
    /// </summary>
    public partial class SsasUserControl : System.Windows.Controls.UserControl
    {
        public SsasUserControl()
        {
            InitializeComponent();
            this.cmbSourceType.SelectionChanged += new SelectionChangedEventHandler(this.cmbSourceType_SelectionChanged);
            this.cmbAuthentication.SelectionChanged += new SelectionChangedEventHandler(this.cmbAuthentication_SelectionChanged);
            this.browseColumnDef.Width = new GridLength(0d);
            this.tbServerName.Text = "Server name";
            this.txtUserName.IsEnabled = false;
            this.txtPassword.IsEnabled = false;
        }

        private void cmbAuthentication_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.cmbAuthentication.SelectedIndex == 0)
            {
                this.txtUserName.Text = string.Empty;
                this.txtPassword.Clear();
                this.txtPassword.IsEnabled = false;
                this.txtUserName.IsEnabled = false;
                return;
            }
            this.txtUserName.Text = string.Empty;
            this.txtPassword.Clear();
            this.txtPassword.IsEnabled = true;
            this.txtUserName.IsEnabled = true;
        }

        private void cmbSourceType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.cmbSourceType.SelectedIndex == 0)
            {
                this.browseColumnDef.Width = new GridLength(0d);
                this.tbServerName.Text = "Server name";
                this.cmbAuthentication.IsEnabled = true;
                this.txtDatabase.IsEnabled = true;
                this.txtCubePath.Text = string.Empty;
                return;
            }
            this.browseColumnDef.Width = new GridLength(0.25, GridUnitType.Star);
            this.tbServerName.Text = "Cube file path";
            this.cmbAuthentication.IsEnabled = false;
            this.txtDatabase.IsEnabled = false;
            this.txtCubePath.Text = string.Empty;
        }
    }
}
