namespace DashboardApplication.Views.DataConnection
{
    using System.Windows;
    using System.Windows.Controls;
    using DashboardApplication.DataConnection.Model;

    /// <summary>
    /// The MySQL fields of an ODBC connection; the password box hands its text to the view model.
    /// </summary>
    public partial class OdbcMySqlUserControl : UserControl
    {
        public OdbcMySqlUserControl()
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
