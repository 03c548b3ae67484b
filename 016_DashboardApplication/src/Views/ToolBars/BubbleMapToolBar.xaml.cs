using System.Windows.Controls;
using DashboardApplication.ViewModel.ToolBars;

namespace DashboardApplication.Views.ToolBars
{
    /// <summary>The tool bar of the selected map: its shape, and the shape properties it shows.</summary>
    public partial class BubbleMapToolBar : UserControl
    {
        public BubbleMapToolBar()
        {
            this.InitializeComponent();
            this.DataContext = this.ViewModel = new BubbleMapToolBarViewModel();
        }

        public BubbleMapToolBarViewModel ViewModel { get; private set; }

        private void shapeData_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.ViewModel.ShapeDataSelectionChangedCommand.Execute(this.shapeData.SelectedItem);
        }
    }
}
