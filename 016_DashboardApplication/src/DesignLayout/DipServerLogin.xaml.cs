#region References
using DashboardApplication.CustomControls;
using DashboardApplication.DesignLayout.ViewModel;
using DashboardApplication.DesignerLogManager;
using System;
using System.Windows;
using System.Windows.Controls;
#endregion

namespace DashboardApplication.DesignLayout
{
    /// <summary>
    /// Login for DIP Account 
    /// </summary>
    public partial class DipServerLogin : DDModalWindow
    {
        /// <summary>
        /// To check whehter isClose or not
        /// </summary>
        public static readonly DependencyProperty IsCloseProperty = DependencyProperty.Register("IsClose", typeof(bool), typeof(DipServerLogin),
                 new PropertyMetadata(false, (obj, args) =>
                 {
                     // Only a change to true closes the window. Resetting the value to false has
                     // no effect.
                     if ((bool)args.NewValue)
                     {
                         var view = obj as DipServerLogin;
                         view.Close();
                     }
                 }));

        /// <summary>
        /// Datacontext for login
        /// </summary>
        public DipServerViewModel ViewModel { get; set; }
        
        /// <summary>
        /// Initialize a new instance for <see cref="DipServerLogin"/>
        /// </summary>
        public DipServerLogin()
        {
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                EventLogger.LogEvent("DIP Server Login class is initiialized", EventLogger.Module.ServerExplorer);
            }
            this.InitializeComponent();
            // This handler is attached after InitializeComponent, so the XAML handler for the same
            // event runs first. It only ever sees a user-driven change, by which time ViewModel is
            // set.
            this.cmbAuthType.SelectionChanged += this.cmbAuthType_SelectionChanged;
            // The view model must exist before the next statement, because it is the binding
            // source for IsClose.
            this.DataContext = this.ViewModel = new DipServerViewModel();
            // The binding is two-way, so the view model can close the dialog by setting its own
            // IsClose to true.
            this.SetBinding(DipServerLogin.IsCloseProperty, new System.Windows.Data.Binding("IsClose")
            {
                Source = this.ViewModel,
                Mode = System.Windows.Data.BindingMode.TwoWay
            });
        }

        /// <summary>
        /// Get and set Get Access Token Clicked
        /// </summary>
        public bool isGetDataClicked { get; set; }

        /// <summary>
        /// AUthentication changed in Combo
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Selection Changed Argument</param>
        private void cmbAuthType_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                // This logs the raw index cast to the enum, so the logged name matches the chosen
                // item only when the enum order matches the item order.
                EventLogger.ParameterDictionary.Add("Selected authentication type is:", Convert.ToString((DIPAuthenticationType)this.cmbAuthType.SelectedIndex));
                EventLogger.LogEvent("Authentication type in the DIP server login changed ", EventLogger.Module.ServerExplorer);
            }
            // These indexes follow the order of the ComboBoxItems in the XAML, where 0 is basic
            // and 1 is none. Reordering the items changes the mapping. Any other index, such as -1
            // when nothing is selected, leaves the view model unchanged.
            if (this.cmbAuthType.SelectedIndex == 0)
            {
                this.ViewModel.AuthenticationType = DIPAuthenticationType.HttpBasic;
            }
            else if (this.cmbAuthType.SelectedIndex == 1)
            {
                this.ViewModel.AuthenticationType = DIPAuthenticationType.NoAuthentication;
            }
        }

        /// <summary>
        /// Get and set IsCloseProperty
        /// </summary>
        public bool IsClose
        {
            get
            {
                return (bool)(GetValue(IsCloseProperty));
            }
            set 
            {
                SetValue(IsCloseProperty, value);
            }
        }

        /// <summary>
        /// Enables or disables the credential fields for the selected authentication
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Selection Changed Argument</param>
        /// <summary>
        /// The password box cannot be bound, so its text reaches the view model here.
        /// </summary>
        private void Password_PasswordChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            this.ViewModel.Password = this.password.Password;
        }

        private void cmbAuthType_SelectionChanged_1(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            var Combo = (sender as System.Windows.Controls.ComboBox);
            var str = (Combo.SelectedItem as System.Windows.Controls.ComboBoxItem).Content;
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                EventLogger.ParameterDictionary.Add("Selected authentication type is:", str.ToString());
                EventLogger.LogEvent("Authentication type in the DIP server login changed ", EventLogger.Module.ServerExplorer);
            }
            // The strings must match the ComboBoxItem Content text exactly. The null checks cover
            // selection events raised while the XAML is still loading, because the fields are
            // declared after the combo box.
            if (str.ToString() == "Basic HTTP Authentication" && username != null && password != null)
            {
                username.IsEnabled = true;
                password.IsEnabled = true;
            }
            else if (str.ToString() == "No Authentication" && username != null && password != null)
            {
                username.IsEnabled = false;
                password.IsEnabled = false;
            }
        }
    }
}
