/*
 * Pairs an index with an array of bar order values.
 */
namespace Syncfusion.Windows.Tools.Controls
{
    public class ResetTabInfo
    {
        public int Index { get; set; }

        public int[] BarOrder { get; set; }
    }
}
