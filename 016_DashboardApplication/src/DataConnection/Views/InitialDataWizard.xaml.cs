using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using DashboardApplication.DataConnection.ViewModel;

namespace DashboardApplication.DataConnection.Views
{
    /// <summary>
    /// The initial data wizard that the data source panel shows in its adorner; closing or
    /// importing hides the adorner.
    /// </summary>
    public partial class InitialDataWizard : UserControl
    {
        public InitialDataWizard()
        {
            this.InitializeComponent();
            this.DataContext = this.ViewModel = new InitialDataWizardViewModel();
            this.ViewModel.PropertyChanged += this.ViewModel_PropertyChanged;
        }

        public InitialDataWizardViewModel ViewModel { get; private set; }

        /// <summary>
        /// The wizard's own content, whose create button the main window focuses.
        /// </summary>
        internal InitialDataWizard InitialDataWizardUC
        {
            get { return this; }
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsClose" && this.ViewModel.IsClose)
            {
                var mainWindow = Application.Current.MainWindow as MainWindow;
                var container = mainWindow != null && mainWindow.DesignerTab != null && mainWindow.DesignerTab.ControlsContainer != null ? mainWindow.DesignerTab.ControlsContainer.DataSourceContainer : null;
                if (container != null && container.ToolTipAdorner != null)
                {
                    container.ToolTipAdorner.Hide();
                }

                this.ViewModel.IsClose = false;
            }
        }
    }
}
