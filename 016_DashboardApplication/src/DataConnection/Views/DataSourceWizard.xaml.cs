using System.Windows;
using System.Windows.Controls;
using DashboardApplication.DataConnection.Model;
using DashboardApplication.DataConnection.ViewModel;

namespace DashboardApplication.DataConnection.Views
{
    /// <summary>
    /// The data source wizard: the name and type of a new or edited data source and the
    /// connection details of that type. It closes when its view model sets IsClose.
    /// </summary>
    public partial class DataSourceWizard
    {
        public static readonly DependencyProperty IsCloseProperty =
            DependencyProperty.Register("IsClose", typeof(bool), typeof(DataSourceWizard), new PropertyMetadata(false, (obj, args) =>
            {
                if ((bool)args.NewValue)
                {
                    (obj as DataSourceWizard).Close();
                }
            }));

        public DataSourceWizard()
        {
            this.InitializeComponent();
            this.SsasPanel.txtPassword.PasswordChanged += (sender, e) =>
            {
                var viewModel = this.DataContext as DataSourceWizardViewModel;
                if (viewModel != null)
                {
                    viewModel.SsasViewModel.Model.Password = this.SsasPanel.txtPassword.Password;
                }
            };
        }

        public bool IsClose
        {
            get { return (bool)this.GetValue(IsCloseProperty); }
            set { this.SetValue(IsCloseProperty, value); }
        }

        /// <summary>
        /// A chosen type switches the wizard to that type's connection; the type an edited
        /// source opens with is only shown (the list selects it, and its view's current item,
        /// before the window is loaded), so its connection stays filled in.
        /// </summary>
        private void ConnectionTypeList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var viewModel = this.DataContext as DataSourceWizardViewModel;
            if (viewModel != null && viewModel.ConnectionTypeSelectionCommand != null && !(viewModel.IsInEditingMode && !this.IsLoaded))
            {
                viewModel.ConnectionTypeSelectionCommand.Execute(this.ConnectionTypeList.SelectedIndex);
            }
        }

        /// <summary>
        /// A password box cannot be bound, so each hands its password to the connection model
        /// it shows.
        /// </summary>
        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            var passwordBox = (PasswordBox)sender;
            var model = passwordBox.DataContext as ConnectionParameter;
            if (model != null)
            {
                model.Password = passwordBox.Password;
            }
        }
    }
}
