using System.Windows.Controls;
using DashboardApplication.ViewModel.ToolBars;

namespace DashboardApplication.Views.ToolBars
{
    /// <summary>The tool bar of the selected list box filter, on its view model.</summary>
    public partial class ListBoxToolBar : UserControl
    {
        public ListBoxToolBar()
        {
            this.InitializeComponent();
            this.DataContext = this.ViewModel = new ListBoxToolBarViewModel();
        }

        public ListBoxToolBarViewModel ViewModel { get; private set; }
    }
}
