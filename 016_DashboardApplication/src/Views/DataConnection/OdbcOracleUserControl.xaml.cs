namespace DashboardApplication.Views.DataConnection
{
    using System.Windows;
    using System.Windows.Controls;
    using DashboardApplication.DataConnection.Model;

    /// <summary>
    /// The Oracle fields of an ODBC connection; the password box hands its text to the view model.
    /// </summary>
    public partial class OdbcOracleUserControl : UserControl
    {
        public OdbcOracleUserControl()
        {
            this.InitializeComponent();
        }

        private void Password_Changed(object sender, RoutedEventArgs e)
        {
            var connection = this.DataContext as ConnectionParameter;
            if (connection != null)
            {
                connection.Password = ((PasswordBox)sender).Password;
            }
        }
    }
}
