using System.Windows.Controls;
using DashboardApplication.ViewModel.ToolBars;

namespace DashboardApplication.Views.ToolBars
{
    /// <summary>The tool bar of the selected combo box filter, on its view model.</summary>
    public partial class GlobalFilterToolBar : UserControl
    {
        public GlobalFilterToolBar()
        {
            this.InitializeComponent();
            this.DataContext = this.ViewModel = new GlobalFilterToolBarViewModel();
        }

        public GlobalFilterToolBarViewModel ViewModel { get; private set; }
    }
}
