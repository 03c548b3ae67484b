using System.Windows.Controls;
using DashboardApplication.ViewModel.ToolBars;

namespace DashboardApplication.Views.ToolBars
{
    /// <summary>The tool bar of the selected comparison chart, on its view model.</summary>
    public partial class EjComparisonChartToolBar : UserControl
    {
        public EjComparisonChartToolBar()
        {
            this.InitializeComponent();
            this.DataContext = this.ViewModel = new EjComparisonChartToolBarViewModel();
        }

        public EjComparisonChartToolBarViewModel ViewModel { get; private set; }
    }
}
