using System.Windows.Controls;
using DashboardApplication.ViewModel.ToolBars;

namespace DashboardApplication.Views.ToolBars
{
    /// <summary>The tool bar of the selected custom widget, on its view model.</summary>
    public partial class CustomWidgetToolBar : UserControl
    {
        public CustomWidgetToolBar()
        {
            this.InitializeComponent();
            this.DataContext = this.ViewModel = new CustomWidgetToolBarViewModel();
        }

        public CustomWidgetToolBarViewModel ViewModel { get; private set; }
    }
}
