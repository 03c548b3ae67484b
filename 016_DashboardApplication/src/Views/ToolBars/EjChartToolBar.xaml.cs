using System.Windows.Controls;
using DashboardApplication.ViewModel.ToolBars;

namespace DashboardApplication.Views.ToolBars
{
    /// <summary>The tool bar of the selected chart, on its view model.</summary>
    public partial class EjChartToolBar : UserControl
    {
        public EjChartToolBar()
        {
            this.InitializeComponent();
            this.DataContext = this.ViewModel = new EjChartToolBarViewModel();
        }

        public EjChartToolBarViewModel ViewModel { get; private set; }
    }
}
