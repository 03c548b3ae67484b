using System.Windows.Controls;
using DashboardApplication.ViewModel.ToolBars;

namespace DashboardApplication.Views.ToolBars
{
    /// <summary>The tool bar of the selected grid, on its view model.</summary>
    public partial class EjGridToolBar : UserControl
    {
        public EjGridToolBar()
        {
            this.InitializeComponent();
            this.DataContext = this.ViewModel = new EjGridToolBarViewModel();
        }

        public EjGridToolBarViewModel ViewModel { get; private set; }
    }
}
