using System.Windows.Controls;
using DashboardApplication.ViewModel.ToolBars;

namespace DashboardApplication.Views.ToolBars
{
    /// <summary>The tool bar of the selected tree map, on its view model.</summary>
    public partial class TreeMapToolBar : UserControl
    {
        public TreeMapToolBar()
        {
            this.InitializeComponent();
            this.DataContext = this.ViewModel = new TreeMapToolBarViewModel();
        }

        public TreeMapToolBarViewModel ViewModel { get; private set; }
    }
}
