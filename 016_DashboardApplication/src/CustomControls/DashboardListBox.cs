using System.Windows.Controls;

namespace DashboardApplication.CustomControls
{
    /// <summary>
    /// The designer's list box (the data design view lists its dashboard parameters in one): a
    /// plain list box under the designer's name.
    /// </summary>
    public class DashboardListBox : ListBox
    {
    }
}
