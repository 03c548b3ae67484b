// Stand-in for the maker's ChromelessWindow and GroupViewItem (assembly Syncfusion.Tools.Controls): a
// window that draws its own title bar, and an item of the tool box list whose drag carries the item.
// The maker's controls are renderers and cannot be had: a plain window with the standard frame and a
// plain content control let the wizard's dialog and the designer's tool box drop compile and run.
using System.Windows;
using System.Windows.Controls;

namespace Syncfusion.Windows.Tools.Controls
{
    public class ChromelessWindow : Window
    {
    }

    /// <summary>An item of a group view (a tool box list); a drop reads the widget from its Name.</summary>
    public class GroupViewItem : ContentControl
    {
    }
}
