using System.Windows.Controls;
using DashboardApplication.ViewModel.ToolBars;

namespace DashboardApplication.Views.ToolBars
{
    /// <summary>The tool bar of the selected pivot grid, on its view model.</summary>
    public partial class PivotGridToolBar : UserControl
    {
        public PivotGridToolBar()
        {
            this.InitializeComponent();
            this.DataContext = this.ViewModel = new PivotGridToolBarViewModel();
        }

        public PivotGridToolBarViewModel ViewModel { get; private set; }
    }
}
