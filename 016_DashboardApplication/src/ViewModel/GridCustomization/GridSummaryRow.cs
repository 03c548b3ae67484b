using System;
using System.Collections.ObjectModel;
using DashboardApplication.Model.GridCustomization;
using Syncfusion.Dashboard.Base.Data;


namespace DashboardApplication.ViewModel.GridCustomization
{
    /// <summary>
    /// Class to save and edit group summary row
    /// </summary>
    public class GridSummaryRow : ViewModelBase, ICloneable
    {
        private string _uniqueColumnName;
        private string _displayName;
        private SchemaInfo _columnSchema;
        ObservableCollection<GridSummaryRowEditorModel> gridSummaryRowInfos;
        private GridSummaryRowEditorModel _selectedSummaryRowInfo;

        /// <summary>
        /// Selected summary row info
        /// </summary>
        public GridSummaryRowEditorModel SelectedSummaryRowInfo
        {
            get { return _selectedSummaryRowInfo; }
            set
            {
                _selectedSummaryRowInfo = value;
                OnPropertyChanged("SelectedSummaryRowInfo");
            }
        }

        /// <summary>
        /// Gets or sets the column name to assign the summary.
        /// </summary>
        /// <value>UniqueColumnName</value>
        public string UniqueColumnName
        {
            get { return _uniqueColumnName; }
            set
            {
                _uniqueColumnName = value;
                OnPropertyChanged("UniqueColumnName");
            }
        }

        /// <summary>
        /// Gets or sets the coumn display name to assign the summary.
        /// </summary>
        /// <value>DisplayName</value>
        public string DisplayName
        {
            get { return _displayName; }
            set
            {
                _displayName = value;
                OnPropertyChanged("DisplayName");
            }
        }

        /// <summary>
        /// Gets or sets the Schema information of the column
        /// </summary>
        /// <value>ColumnSchema</value>
        public SchemaInfo ColumnSchema
        {
            get { return _columnSchema; }
            set
            {
                _columnSchema = value;
                OnPropertyChanged("ColumnSchema");
            }
        }

        public ObservableCollection<GridSummaryRowEditorModel> GridSummaryRowInfos
        {
            get { return gridSummaryRowInfos; }
            set
            {
                gridSummaryRowInfos = value;
                OnPropertyChanged("GridSummaryRowInfos");
            }
        }

        /// <summary>
        /// Creates a shallow copy of this summary row
        /// </summary>
        public object Clone()
        {
            // Shallow copy: the schema, the selected info and the GridSummaryRowInfos collection
            // are shared with the source, so adding or removing entries in a clone also changes
            // the original.
            return new GridSummaryRow
            {
                ColumnSchema = ColumnSchema,
                DisplayName = DisplayName,
                UniqueColumnName = UniqueColumnName,
                SelectedSummaryRowInfo = SelectedSummaryRowInfo,
                GridSummaryRowInfos = GridSummaryRowInfos
            };
        }
    }
}
