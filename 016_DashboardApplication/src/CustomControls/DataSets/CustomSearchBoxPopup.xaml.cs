using System.Windows.Controls;

namespace DashboardApplication.CustomControls.DataSets
{
    /// <summary>
    /// The search options shown in a popup below a search box: whether the text is looked for in
    /// table or in column names, and whether a name begins with, contains or ends with it. The
    /// owner reads the radio buttons; the popup keeps the last choice while it is reused.
    /// </summary>
    public partial class CustomSearchBoxPopup : UserControl
    {
        public CustomSearchBoxPopup()
        {
            this.InitializeComponent();
        }
    }
}
