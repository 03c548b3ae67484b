using System.Windows.Controls;
using DashboardApplication.ViewModel.ToolBars;

namespace DashboardApplication.Views.ToolBars
{
    /// <summary>The tool bar of the selected check box filter, on its view model.</summary>
    public partial class CheckBoxToolBar : UserControl
    {
        public CheckBoxToolBar()
        {
            this.InitializeComponent();
            this.DataContext = this.ViewModel = new CheckBoxToolBarViewModel();
        }

        public CheckBoxToolBarViewModel ViewModel { get; private set; }
    }
}
