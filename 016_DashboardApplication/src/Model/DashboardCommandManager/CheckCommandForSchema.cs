/*
 * Toggles whether a field is selected in the data design and mirrors that on the preview grid
 * column. Execute sets IsSelected to the given value and Undo sets its opposite; both then call
 * UpdateGridColumns. UpdateGridColumns finds the grid column by the field's UniqueColumnName,
 * copies the caption into its header, hides it when the field is unselected, and asks the view
 * model to recompute grid visibility.
 */
using DashboardApplication.DataConnection.ViewModel;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.UI.Xaml.Grid;

namespace DashboardApplication.Model.DashboardCommandManager
{
    public class CheckCommandForSchema : DashboardCommandBase, IDashboardCommand
    {
        private SchemaInfo _schema { get; set; }

        private bool _isSelected;
        private DataDesignViewModel ViewModel { get; set; }

        public CheckCommandForSchema(DataDesignViewModel dataDesignViewModel, SchemaInfo schema, bool isSelected)
        {
            _schema = schema;
            _isSelected = isSelected;
            ViewModel = dataDesignViewModel;
        }

        public void Execute()
        {
            _schema.IsSelected = _isSelected;
            UpdateGridColumns(_schema);
        }

        public void Undo()
        {
            // Undo assumes the field held the opposite selection before Execute ran.
            _schema.IsSelected = !_isSelected;
            UpdateGridColumns(_schema);            
        }

        /// <summary>
        /// Nothing happens while the grid has no columns; if no column matches the name, the header
        /// update is skipped but visibility is still recomputed.
        /// </summary>
        private void UpdateGridColumns(SchemaInfo _schemaInfo)
        {
            
            if (ViewModel.DataPreviewViewModel.GridColumns.Count > 0)
            {
                if (ViewModel.DataPreviewViewModel.GridColumns[_schemaInfo.UniqueColumnName] != null)
                {
                    ViewModel.DataPreviewViewModel.GridColumns[_schemaInfo.UniqueColumnName].HeaderText = _schemaInfo.Caption;
                    ViewModel.DataPreviewViewModel.GridColumns[_schemaInfo.UniqueColumnName].IsHidden = !_schemaInfo.IsSelected;
                }
                ViewModel.SetGridVisibility();
            }
        }
    }
}
