#region Using section
using DashboardApplication.CustomControls;
using DashboardApplication.DesignerLogManager;
using DashboardApplication.Localization;
using DashboardApplication.ViewModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
#endregion
namespace DashboardApplication.Views
{
    /// <summary>
    /// Interaction logic for PreviewSettingsWindow.xaml
    /// </summary>
    public partial class PreviewSettingsWindow : DDModalWindow
    {
        private PreviewSettingsWindowViewModel _viewModel;
        /// <summary>
        /// Initializes a new instance of the <see cref="PreviewSettingsWindow"/> class.
        /// </summary>
        public PreviewSettingsWindow()
        {
            this.InitializeComponent();
            // The view model must exist before the bindings below, because they read its commands
            // and handlers.
            this.ViewModel = new PreviewSettingsWindowViewModel();           
            this.DataContext = this.ViewModel;
            // The command bindings belong to this window only, so each window handles the
            // commands raised by its own buttons.
            this.CommandBindings.Add(new CommandBinding(this.ViewModel.CancelButton, this.ViewModel.CancelClick));
            this.CommandBindings.Add(new CommandBinding(this.ViewModel.OkButton, this.ViewModel.OkClick));
        }

        /// <summary>
        /// Gets or Sets the viewmodel
        /// </summary>
        public PreviewSettingsWindowViewModel ViewModel
        {
            get { return _viewModel; }
            set { _viewModel = value; }
        }
    }   
}
