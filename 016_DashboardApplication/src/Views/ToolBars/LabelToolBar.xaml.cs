using System.Windows.Controls;
using DashboardApplication.ViewModel.ToolBars;

namespace DashboardApplication.Views.ToolBars
{
    /// <summary>The tool bar of a selected label: Edit opens the label editor.</summary>
    public partial class LabelToolBar : UserControl
    {
        public LabelToolBar()
        {
            this.InitializeComponent();
            this.DataContext = this.ViewModel = new LabelToolBarViewModel();
        }

        public LabelToolBarViewModel ViewModel { get; private set; }
    }
}
