using System.Windows.Controls;
using DashboardApplication.ViewModel.ToolBars;

namespace DashboardApplication.Views.ToolBars
{
    /// <summary>The tool bar of the selected date picker, on its view model.</summary>
    public partial class EjDatePickerToolBar : UserControl
    {
        public EjDatePickerToolBar()
        {
            this.InitializeComponent();
            this.DataContext = this.ViewModel = new EjDatePickerToolBarViewModel();
        }

        public EjDatePickerToolBarViewModel ViewModel { get; private set; }
    }
}
