using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using DashboardApplication.ChildWindows.ViewModel;
using DashboardApplication.CustomControls;
using System.Windows.Markup;
using Syncfusion.DashboardDesigner.Security.Model;

namespace DashboardApplication.ChildWindows.Views
{
    /// <summary>
    /// Interaction logic for Login.xaml
    /// </summary>
    public partial class LogOn : DDModalWindow 
    {
        #region ViewModel

        LogOnViewModel _logOnViewModel;
        public LogOnViewModel LogOnViewModel
        {
            get { return _logOnViewModel; }
            set { _logOnViewModel = value; }
        }
        #endregion

        #region ctor
        public LogOn(LogOnType logOn, Syncfusion.DashboardDesigner.Security.Model.PublishType publishType)
        {
            InitializeComponent();

            //Load the ViewModel
            this.DataContext = LogOnViewModel = new LogOnViewModel(logOn, publishType);

            // Set the binding to the ViewModel's status property.
            // Note: Defining the bindings in the code-behind since the binding in XAML is not very flexible with how
            // to create Source property and the OneWayToSource complicates the binding defintion in XAML.
            this.SetBinding(IsCloseProperty, new System.Windows.Data.Binding("IsClose") { Source = LogOnViewModel, Mode = System.Windows.Data.BindingMode.TwoWay });
            // Remember-user-details is forced on every time the window opens, overriding any value
            // the view model held.
            LogOnViewModel.IsRememberUserDetails = true;
        }

        /// <summary>
        /// Initializes the instance of logon window
        /// </summary>
        /// <param name="logOnViewModel">Identifies the logon viewmodel</param>
        public LogOn(LogOnViewModel logOnViewModel)
        {
            InitializeComponent();
            // The caller's view model is used as is; LogOnViewModel stays null for windows built
            // this way.
            this.DataContext = logOnViewModel;
            this.SetBinding(IsCloseProperty, new System.Windows.Data.Binding("IsClose") { Source = logOnViewModel, Mode = System.Windows.Data.BindingMode.TwoWay });
            logOnViewModel.IsRememberUserDetails = true;
        }
        #endregion
       
        #region properties

        /// <summary>
        /// Indicates whether the user is logged in
        /// </summary>
        public static readonly DependencyProperty IsCloseProperty = DependencyProperty.Register(
            "IsClose", typeof(bool), typeof(LogOn), new PropertyMetadata(false,
            (obj, args) =>
            {
                // Only a change to true closes the window; the view model sets it when sign-in
                // completes.
                if ((bool)args.NewValue)
                    (obj as LogOn).Close();
            })
        );

        /// <summary>
        /// Gets or Sets the IsClose property. This dependency property 
        /// indicates whether the user is logged in.
        /// </summary>
        public bool IsClose
        {
            get { return (bool)GetValue(IsCloseProperty); }
            set { SetValue(IsCloseProperty, value); }
        }

        /// <summary>
        /// A password box cannot be bound: its text reaches the view model's Password here, which
        /// the log-on commands read.
        /// </summary>
        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            var viewModel = this.DataContext as LogOnViewModel;
            if (viewModel != null)
            {
                viewModel.Password = ((System.Windows.Controls.PasswordBox)sender).Password;
            }
        }
        #endregion  
    }
}
