using System.Windows.Controls;

namespace DashboardApplication.Views.UserControls
{
    /// <summary>
    /// The label a field shows under the mouse while it is dragged from the data sets: its
    /// caption, from the field it is bound to.
    /// </summary>
    public partial class DataSetDragLabelUC : UserControl
    {
        public DataSetDragLabelUC()
        {
            this.InitializeComponent();
        }
    }
}
