using System.Windows.Controls;
using DashboardApplication.ViewModel.ToolBars;

namespace DashboardApplication.Views.ToolBars
{
    /// <summary>The tool bar of the selected range slider, on its view model.</summary>
    public partial class EjRangeSliderToolBar : UserControl
    {
        public EjRangeSliderToolBar()
        {
            this.InitializeComponent();
            this.DataContext = this.ViewModel = new RangeSliderToolBarViewModel();
        }

        public RangeSliderToolBarViewModel ViewModel { get; private set; }
    }
}
