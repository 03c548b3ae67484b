using System.Linq;
using System.Windows.Controls;
using DashboardApplication.CustomControls;

namespace DashboardApplication
{
    public partial class DashboardDesigner : UserControl
    {
        /// <summary>The designer tab that shows this dashboard's design panel.</summary>
        internal DesignerTabItem DesignPanelItem
        {
            get { return this.MainWindow.DesignerTab.Items.OfType<DesignerTabItem>().FirstOrDefault(i => i.Content != null && i.Content == this.DesignPanel); }
        }
    }
}
