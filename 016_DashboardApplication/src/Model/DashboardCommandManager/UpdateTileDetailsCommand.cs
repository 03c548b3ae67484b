using System.Windows;
using System.Windows.Controls;
using DashboardApplication.DesignLayout;
using Syncfusion.Windows.Shared;

namespace DashboardApplication.Model.DashboardCommandManager
{
    /// <summary>
    /// Command to update tile secification(row,rowspan,column ,columnspan)
    /// </summary>
    internal class UpdateTileDetailsCommand : DashboardCommandBase, IDashboardCommand
    {       
        /// <summary>
        /// Column
        /// </summary>
        int _column;

        /// <summary>
        /// ColumnSpan
        /// </summary>
        int _columnSpan;

        /// <summary>
        /// OldRow
        /// </summary>
        int _oldRow;

        /// <summary>
        /// OldColumn
        /// </summary>
        int _oldColumn;

        /// <summary>
        /// OldRowSpan
        /// </summary>
        int _oldRowSpan;

        /// <summary>
        /// OldColumnSpan
        /// </summary>
        int _oldColumnSpan;

        /// <summary>
        /// Row
        /// </summary>
        public int _row;

        /// <summary>
        /// RowSpan
        /// </summary>
        public int _rowSpan;

        /// <summary>
        /// Name
        /// </summary>
        private string _name;

        /// <summary>
        /// Designcanvas
        /// </summary>
        private GridCanvas _designCanvas;

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateTileDetailsCommand" /> class with uielement,row,rowspan,column,columnspan and canvas member
        /// </summary>
        /// <param name="uiElement">The ui Element.</param>
        /// <param name="row">The row.</param>
        /// <param name="column">The column.</param>
        /// <param name="columnSpan">The column span.</param>
        /// <param name="rowSpan">The row span.</param>        
        internal UpdateTileDetailsCommand(FrameworkElement uiElement, int row, int column, int columnSpan, int rowSpan, GridCanvas designCanvas)
        {
            // The new row and span are public, so Redo can read them to grow the grid. For
            // example, row 5 with rowSpan 3 needs at least 8 rows.
            _row = row;
            _column = column;
            _columnSpan = columnSpan;
            _rowSpan = rowSpan;
            _designCanvas = designCanvas;
            // All four old values are read at construction, so the command must exist before the
            // tile is moved or resized.
            _oldRow = Grid.GetRow(uiElement);
            _oldColumn = Grid.GetColumn(uiElement);
            _oldRowSpan = Grid.GetRowSpan(uiElement);
            _oldColumnSpan = Grid.GetColumnSpan(uiElement);
            _name = uiElement.Name;
        }

        /// <summary>
        /// Update the tile details when the command executed
        /// </summary>
        public void Execute()
        {
            // The argument order is row, column, rowSpan, columnSpan. This differs from the
            // constructor, which takes columnSpan before rowSpan.
            _designCanvas.UpdateTileDetails(_row, _column, _rowSpan, _columnSpan, _name);
        }       

        /// <summary>
        /// Set the tile details when undo occurred 
        /// </summary>
        public void Undo()
        {
            // Undo reapplies the captured values through the same canvas method, so the tile is
            // found by name in the same way.
            _designCanvas.UpdateTileDetails(_oldRow, _oldColumn, _oldRowSpan, _oldColumnSpan, _name);
        }  
    }
}
