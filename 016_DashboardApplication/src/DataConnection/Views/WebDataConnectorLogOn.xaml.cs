/*
 * A sign-in view that creates its own view model as data context and keeps it in step with the
 * form. Changing the authentication combo passes the selected index to the view model and shows
 * the matching credential panel. Each password edit copies the typed text into the view model.
 */
namespace DashboardApplication.DataConnection.Views
{
    using DashboardApplication.ViewModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for WebDataConnectorLogOn.xaml
    /// </summary>
    public partial class WebDataConnectorLogOn : UserControl
    {
        #region properties

        public WebDataConnectorViewModel ViewModel { get; set; }
        

                #region contructor
                /// <summary>
                /// Initializes a new instance of the <see cref="WebDataConnectorLogOn"/> class.
                /// </summary>
        public WebDataConnectorLogOn()
        {
            this.InitializeComponent();
            // One instance serves as both DataContext and ViewModel, so the handlers below act on
            // the object the ViewModel property exposes.
            DataContext = this.ViewModel = new WebDataConnectorViewModel();
        }

        #endregion contructor
        #endregion

        /// <summary>
        /// Shows the sign-in fields of the chosen authentication and tells the connection.
        /// </summary>
        private void AuthenticationTypeCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var viewModel = DataContext as WebDataConnectorViewModel;
            int index = ((ComboBox)sender).SelectedIndex;
            if (viewModel != null)
                viewModel.AuthenticationTypeValueSelection(index);
            // If the event is raised before the named panels exist, the view model is still told
            // and visibility is left alone.
            if (BasicPanel == null)
                return;
            // Index 0 shows Basic, 1 Azure and 2 OAuth; any other index, such as -1 with nothing
            // selected, collapses all three.
            BasicPanel.Visibility = index == 0 ? Visibility.Visible : Visibility.Collapsed;
            AzurePanel.Visibility = index == 1 ? Visibility.Visible : Visibility.Collapsed;
            OAuthPanel.Visibility = index == 2 ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// PasswordBox.Password cannot be data-bound in WPF, so the text is pushed into the view
        /// model on each change.
        /// </summary>
        private void BasicPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as WebDataConnectorViewModel;
            if (viewModel != null)
                viewModel.Password = ((PasswordBox)sender).Password;
        }
    }
}
