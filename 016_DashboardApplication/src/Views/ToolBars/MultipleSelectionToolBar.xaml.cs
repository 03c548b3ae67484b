using System.Windows.Controls;

namespace DashboardApplication.Views.ToolBars
{
    /// <summary>
    /// The tool bar of several selected widgets: make them all masters, or have them all ignore
    /// master filters.
    /// </summary>
    public partial class MultipleSelectionToolBar : UserControl
    {
        public MultipleSelectionToolBar()
        {
            this.InitializeComponent();
        }
    }
}
