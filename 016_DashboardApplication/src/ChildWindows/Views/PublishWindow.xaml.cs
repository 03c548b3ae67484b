namespace DashboardApplication.ChildWindows.Views
{
    #region Using NameSpaces

    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using DashboardApplication.ChildWindows.ViewModel;
    using DashboardApplication.DesignerLogManager;
    using DashboardApplication.Views.DataConnection;
    using Syncfusion.DashboardDesigner.Security.Model;
    using EventLogger = DashboardApplication.DesignerLogManager.EventLogger;
    using DashboardApplication.CustomControls;
    using System.Diagnostics.CodeAnalysis;using DashboardApplication.Localization;

    #endregion

    /// <summary>
    /// Interaction logic for the PublishWindow.xaml
    /// </summary>
    public partial class PublishWindow : DDModalWindow
    {
        #region Class Members

        /// <summary>
        /// IsCloseProperty - The Dependency Property of the Publish Window
        /// </summary>
        public static readonly DependencyProperty IsCloseProperty = DependencyProperty.Register(
           "IsClose", 
           typeof(bool), 
           typeof(PublishWindow), 
           new PropertyMetadata(false, (obj, args) =>
                                            {
                                                // Only a change to true closes the window; a change
                                                // back to false has no effect, and a window that has
                                                // closed is not reopened.
                                                if ((bool)args.NewValue)
                                                {
                                                    (obj as PublishWindow).Close();
                                                }
                                            }));

        /// <summary>
        /// The view model instance of the publish window
        /// </summary>
        private PublishViewModel publish;
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets - PublishViewModel is a property that gets or sets the view model instance at runtime
        /// </summary>
        public PublishViewModel PublishViewModel 
        {
            get
            {
                return this.publish;
            }
            set
            {
                this.publish = value;
            }
        }
     
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the PublishWindow class
        /// </summary>
        /// <param name="publishType">Type of the publish.</param>
        public PublishWindow(PublishType publishType)
        {
            this.InitializeComponent();
            // The view model must exist before the binding below, because the binding uses it as
            // its source. It is also the DataContext, so the XAML bindings resolve against the
            // same instance.
            this.DataContext = this.PublishViewModel = new PublishViewModel(publishType);
            if (this.PublishViewModel.PublishType == PublishType.Widget)
            {
                // Only widget publishing swaps the header text; every other publish type keeps the
                // header set in XAML.
                this.DatasourceHeader.Text=ResourceWrapper.PublishHeaderTextWidgetName;
            }
            //// Closes the Publish window when the IsClose values is true
            ////  otherwise dont close the window

            this.SetBinding(PublishWindow.IsCloseProperty, new Binding("IsClose") { Source = this.PublishViewModel, Mode = BindingMode.TwoWay });
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// Opens the authentication settings of the data sources being published: how the
        /// server is to get each one's credentials.
        /// </summary>
        private void AuthenticationSettingsButton_Click(object sender, RoutedEventArgs e)
        {
            new AuthenticationWindow(this.PublishViewModel.PublishType).ShowDialog();
        }

        /// <summary>
        /// IsClose property of the class PublishWindow.xaml
        /// </summary>
        public bool IsClose
        {
            get
            {
                return (bool)this.GetValue(PublishWindow.IsCloseProperty);
            }

            set
            {
                this.SetValue(PublishWindow.IsCloseProperty, value);
            }
        }

        /// <summary>
        /// Hands the SQL Server password of the target server to the shown publish model.
        /// </summary>
        private void SqlPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
            this.PublishViewModel.PublishModel.SqlPassword = this.SqlPassword.Password;
        }

        /// <summary>
        /// Hands the Spark panel's password to the shown publish model, as the SQL Server panel's is.
        /// </summary>
        private void SparkPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
            this.PublishViewModel.PublishModel.SparkPassword = this.SparkPassword.Password;
        }

        /// <summary>
        /// Textbox_Text_Changed
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Routed Event arguments</param>
        private void PART_EditableTextBox_TextChanged_1(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            // The handler is wired to the editable text box inside the combo box template, so
            // typed text is copied to the combo box's Text as each key is entered. It relies on
            // the sender being a TextBox; any other sender makes the cast null and throws here.
            this.cmbDatabase.Text = textBox.Text;
        }
        #endregion
    }
}
