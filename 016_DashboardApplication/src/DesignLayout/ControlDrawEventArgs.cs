/*
 * Event data for drawing a control on a grid: the starting point, the initial mouse position, and
 * the target row, column and their spans.
 */
namespace DashboardApplication.DesignLayout
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    public class ControlDrawEventArgs : EventArgs
    {
        public Point StartingPosition { get; set; }

        public int RowSpan { get; set; }

        public int ColumnSpan { get; set; }
        public int Row { get; set; }
        public int Column { get; set; }
        public Point InitialMousePosition { get; set; }
    }
}
