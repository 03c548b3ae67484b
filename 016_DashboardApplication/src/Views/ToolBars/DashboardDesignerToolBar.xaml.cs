using System.Windows.Controls;
using DashboardApplication.ViewModel.ToolBars;

namespace DashboardApplication.Views.ToolBars
{
    /// <summary>The tool bar of the selected dashboard, on its view model.</summary>
    public partial class DashboardDesignerToolBar : UserControl
    {
        public DashboardDesignerToolBar()
        {
            this.InitializeComponent();
            this.DataContext = this.ViewModel = new DashboardDesignerToolBarViewModel();
        }

        public DashboardDesignerToolBarViewModel ViewModel { get; private set; }

        /// <summary>The Run button previews the dashboard of this tool bar.</summary>
        private void RunButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.ViewModel.DashboardDesigner.RunButtonClick(sender, e);
        }
    }
}
