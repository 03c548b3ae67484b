// Stand-in for the maker's ChromelessWindow (assembly Syncfusion.Tools.Controls), a window that
// draws its own title bar. The maker's controls are renderers and cannot be had: this plain
// window lets the wizard's dialog compile and run with the standard window frame.
using System.Windows;

namespace Syncfusion.Windows.Tools.Controls
{
    public class ChromelessWindow : Window
    {
    }
}
