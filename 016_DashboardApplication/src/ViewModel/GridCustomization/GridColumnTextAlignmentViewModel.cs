/*
 * Lets a user edit the header and text alignment of each column of a grid widget. The constructor
 * copies the grid's ColumnAlignments into new editable models that hold one boolean flag per
 * alignment, then selects the first one. SaveColumnAlignments rebuilds the grid's list from those
 * models, raises CloseWindow and refreshes the grid. Edits touch only the copies until save, so
 * closing without saving leaves the grid's alignments unchanged.
 */
#region Using Directives
using DashboardApplication.Helpers;
using DashboardApplication.Model.GridCustomzation;
using Syncfusion.Dashboard.Base.Serialization.Widgets.Grid;
using System.Collections.Generic;
using System.Linq;
using DashboardApplication.Modules.Controls;
#endregion

namespace DashboardApplication.ViewModel.GridCustomization
{
    /// <summary>
    /// ViewModel to visualize all column of an grid widget
    /// </summary>
    public class GridColumnTextAlignmentViewModel : ViewModelBase
    {
        /// <summary> Ej grid control </summary>
        private DashboardEjGrid Grid;
        private bool _closeWindow;

        #region Properties
        /// <summary>
        /// Gets or sets whether the window should be closed.
        /// </summary>
        public bool CloseWindow
        {
            get
            {
                return this._closeWindow;
            }
            set
            {
                this._closeWindow = value;
                // The name passed must match the property name, or bound views will not see the
                // change.
                this.OnPropertyChanged("CloseWindow");
            }
        }
        public RelayCommand SaveCommand { get; set; }
        public RelayCommand SelectedItemChangedCommand { get; set; }
        #endregion

        public GridColumnTextAlignmentViewModel(DashboardEjGrid EjGrid)
        {
            this.Grid = EjGrid;
            this.GridColumns = new List<GridColumnTextAlignmentModel>();
            // GridColumns must exist before cloning, because the clone adds to it.
            this.CloneGridColumnsFromEjGrid();
            // This is null when the grid has no column alignments.
            this.SelectedColumn = GridColumns.FirstOrDefault();
            SaveCommand = new RelayCommand(this.SaveColumnAlignments);
            SelectedItemChangedCommand = new RelayCommand(this.Column_SelectionChanged);
        }

        #region EVENTS
        private void Column_SelectionChanged(object obj)
        {
            // A null argument, or one that is not a column model, is ignored and the current
            // selection is kept.
            if (obj != null)
            {
                GridColumnTextAlignmentModel propertyItem = obj as GridColumnTextAlignmentModel;
                if (propertyItem != null)
                {
                    SelectedColumn = new GridColumnTextAlignmentModel();
                    SelectedColumn = propertyItem;
                }
            }
        }
        #endregion

        private void SaveColumnAlignments(object obj)
        {
            // Clearing first means the grid ends with exactly one entry per edited model, in list
            // order, with no duplicates from the old list.
            Grid.ColumnAlignments.Clear();
            foreach (GridColumnTextAlignmentModel item in GridColumns)
            {
                // Center is checked first, then Left, and anything else becomes Right. For
                // example, if both the header center and left flags are false, the header is Right
                // whatever IsHeaderRightAligned holds.
                ColumnAlignment columnAlign = new ColumnAlignment()
                {
                    Caption  = item.Caption,
                    UniqueColumnName = item.UniqueColumnName,
                    HeaderAlign = item.IsHeaderCenterAligned ? ColumnAlignment.Alignment.Center
                                : item.IsHeaderLeftAligned ? ColumnAlignment.Alignment.Left : ColumnAlignment.Alignment.Right,
                    TextAlign = item.IsTextCenterAligned ? ColumnAlignment.Alignment.Center
                                : item.IsTextLeftAligned ? ColumnAlignment.Alignment.Left : ColumnAlignment.Alignment.Right,
                };
                Grid.ColumnAlignments.Add(columnAlign);
            }
            // The property-change notification goes out before the grid is redrawn with the new
            // alignments.
            CloseWindow = true;
            Grid.Refresh();
        }

        private void CloneGridColumnsFromEjGrid()
        {
            foreach (var item in Grid.ColumnAlignments)
            {
                // Each trio of flags mirrors one enum value. An alignment other than Center, Left
                // or Right leaves all three flags false, and saving turns that into Right.
                GridColumnTextAlignmentModel columnAlign = new GridColumnTextAlignmentModel()
                {
                    Caption = item.Caption,
                    UniqueColumnName = item.UniqueColumnName,
                    IsHeaderCenterAligned = item.HeaderAlign == ColumnAlignment.Alignment.Center,
                    IsHeaderLeftAligned = item.HeaderAlign == ColumnAlignment.Alignment.Left,
                    IsHeaderRightAligned = item.HeaderAlign == ColumnAlignment.Alignment.Right,
                    IsTextCenterAligned = item.TextAlign == ColumnAlignment.Alignment.Center,
                    IsTextLeftAligned = item.TextAlign == ColumnAlignment.Alignment.Left,
                    IsTextRightAligned = item.TextAlign == ColumnAlignment.Alignment.Right,
                };
                GridColumns.Add(columnAlign);
            }
        }


        #region PROPERTIES
        /// <summary>
        /// Gets or sets grid columns
        /// </summary>
        public List<GridColumnTextAlignmentModel> GridColumns
        {
            get
            {
                return gridColumns;
            }
            set
            {
                gridColumns = value;
                OnPropertyChanged("GridColumns");
            }
        }
        List<GridColumnTextAlignmentModel> gridColumns;

        /// <summary>
        /// Gets or sets the selected column.
        /// </summary>
        public GridColumnTextAlignmentModel SelectedColumn
        {
            get
            {
                return selectedColumn;
            }
            set
            {
                selectedColumn = value;
                OnPropertyChanged("SelectedColumn");
            }
        }
        GridColumnTextAlignmentModel selectedColumn;
        #endregion
    }
}
