// Stand-in for the maker's code editor control (EditControl), which cannot be had. An editor is a renderer:
// this is a plain multi-line text box (Text, SelectedText, AcceptsReturn, SelectionChanged come from TextBox)
// and draws no syntax highlighting.
using System.Windows.Controls;

namespace Syncfusion.Windows.Edit
{
    /// <summary>A plain text editor.</summary>
    public class EditControl : TextBox
    {
    }
}
