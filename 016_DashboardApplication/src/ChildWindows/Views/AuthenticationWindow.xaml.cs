namespace DashboardApplication.ChildWindows.Views
{
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Data;
    using DashboardApplication.ChildWindows.ViewModel;
    using DashboardApplication.CustomControls;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.DashboardDesigner.Security.Model;

    /// <summary>
    /// Interaction logic for AuthenticationWindow.xaml: how the server is to get the credentials
    /// of each data source that is published (embedded, asked of the user, or the user's own
    /// Windows identity).
    /// </summary>
    public partial class AuthenticationWindow : DDModalWindow
    {
        /// <summary>
        /// IsCloseProperty - closes the window once its view model sets IsClose.
        /// </summary>
        public static readonly DependencyProperty IsCloseProperty = DependencyProperty.Register(
            "IsClose",
            typeof(bool),
            typeof(AuthenticationWindow),
            new PropertyMetadata(false, (obj, args) =>
            {
                if ((bool)args.NewValue)
                {
                    (obj as AuthenticationWindow).Close();
                }
            }));

        /// <summary>
        /// Initializes a new instance of the AuthenticationWindow class for the data sources of
        /// what is published.
        /// </summary>
        public AuthenticationWindow(PublishType publishType)
        {
            this.InitializeComponent();
            this.DataContext = this.ViewModel = new AuthenticationSettingsViewModel(publishType);
            this.ViewModel.PropertyChanged += this.ViewModel_PropertyChanged;
            this.ShowCredentialRetrievalType();
            this.SetBinding(AuthenticationWindow.IsCloseProperty, new Binding("IsClose") { Source = this.ViewModel, Mode = BindingMode.TwoWay });
        }

        /// <summary>The view model of the window.</summary>
        public AuthenticationSettingsViewModel ViewModel { get; set; }

        /// <summary>Whether the window is to close.</summary>
        public bool IsClose
        {
            get { return (bool)this.GetValue(AuthenticationWindow.IsCloseProperty); }
            set { this.SetValue(AuthenticationWindow.IsCloseProperty, value); }
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "AuthenticationType")
            {
                this.ShowCredentialRetrievalType();
            }
        }

        /// <summary>Checks the choice that the selected data source has.</summary>
        private void ShowCredentialRetrievalType()
        {
            this.Embedded.IsChecked = this.ViewModel.AuthenticationType == CredentialRetrievalType.Credential;
            this.Prompt.IsChecked = this.ViewModel.AuthenticationType == CredentialRetrievalType.PromptUser;
            this.Impersonate.IsChecked = this.ViewModel.AuthenticationType == CredentialRetrievalType.Impersonation;
        }
    }
}
