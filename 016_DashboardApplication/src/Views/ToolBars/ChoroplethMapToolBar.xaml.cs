using System.Windows.Controls;
using DashboardApplication.ViewModel.ToolBars;

namespace DashboardApplication.Views.ToolBars
{
    /// <summary>The tool bar of the selected map: its shape, and the shape properties it shows.</summary>
    public partial class ChoroplethMapToolBar : UserControl
    {
        public ChoroplethMapToolBar()
        {
            this.InitializeComponent();
            this.DataContext = this.ViewModel = new ChoroplethMapToolBarViewModel();
        }

        public ChoroplethMapToolBarViewModel ViewModel { get; private set; }

        private void shapeData_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.ViewModel.ShapeDataSelectionChangedCommand.Execute(this.shapeData.SelectedItem);
        }
    }
}
