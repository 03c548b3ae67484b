using System.Windows.Controls;
using DashboardApplication.ViewModel.ToolBars;

namespace DashboardApplication.Views.ToolBars
{
    /// <summary>The tool bar of the selected card, on its view model.</summary>
    public partial class EjCardToolBar : UserControl
    {
        public EjCardToolBar()
        {
            this.InitializeComponent();
            this.DataContext = this.ViewModel = new EjCardToolBarViewModel();
        }

        public EjCardToolBarViewModel ViewModel { get; private set; }
    }
}
