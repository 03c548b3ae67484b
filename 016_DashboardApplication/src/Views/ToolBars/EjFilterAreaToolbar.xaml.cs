using System.Windows.Controls;
using DashboardApplication.DashboardControls.PropertyWindow.ViewModel;

namespace DashboardApplication.Views.ToolBars
{
    /// <summary>The tool bar of the selected filter panel, on its view model.</summary>
    public partial class EjFilterAreaToolbar : UserControl
    {
        public EjFilterAreaToolbar()
        {
            this.InitializeComponent();
            this.DataContext = this.ViewModel = new EjFilterAreaPropertiesViewModel();
        }

        public EjFilterAreaPropertiesViewModel ViewModel { get; private set; }
    }
}
