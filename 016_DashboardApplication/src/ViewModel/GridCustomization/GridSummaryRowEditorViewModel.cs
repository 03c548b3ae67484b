#region Using Directives
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using DashboardApplication.Helpers;
using DashboardApplication.Model.GridCustomization;
using DashboardApplication.Modules.Controls;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
#endregion

namespace DashboardApplication.ViewModel.GridCustomization
{
    /// <summary>
    /// ViewModel of the summary row editor: the summaries each column of a grid widget shows
    /// below its rows, edited on copies and written to the widget and its report on Apply.
    /// </summary>
    public class GridSummaryRowEditorViewModel : ViewModelBase
    {
        /// <summary> Ej grid control </summary>
        private DashboardEjGrid Grid;
        private bool _closeWindow;
        private GridSummaryRow _selectedSummaryRow;
        private ColumnDisplayName _selectedColumn;

        public GridSummaryRowEditorViewModel(DashboardEjGrid EjGrid)
        {
            this.Grid = EjGrid;
            this.GridSummaryRows = new ObservableCollection<GridSummaryRow>();
            this.CloneSummaryRowsFromEjGrid();
            this.AddCommand = new RelayCommand(this.AddSummaryRowInfo);
            this.DeleteCommand = new RelayCommand(this.DeleteSummaryRowInfo);
            this.ApplyCommand = new RelayCommand(this.SaveSummaryRows);
        }

        #region Properties
        /// <summary>
        /// Gets or sets whether the window should be closed.
        /// </summary>
        public bool CloseWindow
        {
            get { return this._closeWindow; }
            set
            {
                this._closeWindow = value;
                this.OnPropertyChanged("CloseWindow");
            }
        }

        /// <summary>The columns of the grid, the list the summaries are chosen for.</summary>
        public ObservableCollection<ColumnDisplayName> DisplayNames
        {
            get { return this.Grid.DisplayNames; }
        }

        /// <summary>The column chosen in the list of columns.</summary>
        public ColumnDisplayName SelectedColumn
        {
            get { return this._selectedColumn; }
            set
            {
                this._selectedColumn = value;
                this.OnPropertyChanged("SelectedColumn");
            }
        }

        /// <summary>The columns that have summaries, each with its summaries.</summary>
        public ObservableCollection<GridSummaryRow> GridSummaryRows { get; set; }

        /// <summary>The summaries of the chosen column, or null when it has none.</summary>
        public GridSummaryRow SelectedSummaryRow
        {
            get { return this._selectedSummaryRow; }
            set
            {
                this._selectedSummaryRow = value;
                this.OnPropertyChanged("SelectedSummaryRow");
            }
        }

        public RelayCommand AddCommand { get; set; }
        public RelayCommand DeleteCommand { get; set; }
        public RelayCommand ApplyCommand { get; set; }
        #endregion

        /// <summary>
        /// The expression an aggregated expression column's summary computes: the summary type
        /// applied to the column's grouped values, named by its key.
        /// </summary>
        public string GetFormattedExpressionForAggregatedExpression(SummaryType summaryType, string key)
        {
            string column = "[" + key + "]";
            switch (summaryType)
            {
                case SummaryType.Avg:
                    return "AVG(" + column + ")";
                case SummaryType.Min:
                    return "MIN(" + column + ")";
                case SummaryType.Max:
                    return "MAX(" + column + ")";
                case SummaryType.Count:
                    return "COUNT(" + column + ")";
                case SummaryType.CountDistinct:
                    return "COUNT(DISTINCT " + column + ")";
                default:
                    return "SUM(" + column + ")";
            }
        }

        private RelationalReport Report
        {
            get { return this.Grid.CurrentDashboardReport.ActiveReport; }
        }

        private void CloneSummaryRowsFromEjGrid()
        {
            // Each stored summary becomes an editable copy with a copy of its schema, so the
            // changes reach the widget only through Apply and are lost on cancel.
            List<SchemaInfo> columns = this.Report.ColumnElements.Concat(this.Report.RowElements).Concat(this.Report.KpiElements).ToList();
            foreach (SummaryRow summaryRow in this.Grid.SummaryRows)
            {
                SchemaInfo column = columns.FirstOrDefault(i => i.UniqueColumnName == summaryRow.UniqueColumnName);
                if (column == null)
                {
                    continue;
                }

                GridSummaryRow row = this.NewSummaryRow(column);
                foreach (SummaryRowInfo info in summaryRow.SummaryRowInfos)
                {
                    SchemaInfo schema = this.Report.SummaryElements.FirstOrDefault(i => i.UniqueColumnName == info.UniqueColumnName);
                    row.GridSummaryRowInfos.Add(new GridSummaryRowEditorModel
                    {
                        SummaryRowSchema = schema != null ? schema.Clone() : this.NewSummarySchema(column),
                        UniqueColumnName = info.UniqueColumnName,
                        SelectedSummaryType = info.SummaryType,
                        DisplayName = info.DisplayName,
                        IsDisplayNameEdited = info.IsDisplayNameEdited,
                        ShowValue = info.ShowValue,
                        Color = info.Color
                    });
                }

                row.SelectedSummaryRowInfo = row.GridSummaryRowInfos.FirstOrDefault();
                this.GridSummaryRows.Add(row);
            }

            this.SelectedColumn = this.DisplayNames.FirstOrDefault();
            this.SelectedSummaryRow = this.SelectedColumn == null ? null : this.GridSummaryRows.FirstOrDefault(i => i.UniqueColumnName == this.SelectedColumn.UniqueColumnName);
        }

        private GridSummaryRow NewSummaryRow(SchemaInfo column)
        {
            return new GridSummaryRow
            {
                ColumnSchema = column,
                UniqueColumnName = column.UniqueColumnName,
                DisplayName = column.Caption,
                GridSummaryRowInfos = new ObservableCollection<GridSummaryRowEditorModel>()
            };
        }

        /// <summary>
        /// A summary of the column as it is first added: an Auto summary (the column's own
        /// summary type) of a measure, a count of a dimension, named after the column with a
        /// suffix that keeps it apart from the column's other summaries.
        /// </summary>
        private SchemaInfo NewSummarySchema(SchemaInfo column)
        {
            SchemaInfo schema = column.Clone();
            bool isMeasure = column.ColumnType == FieldType.Measure || column.ColumnType == FieldType.CalculatedMeasure || column.IsKpiSchema || column.SummaryType == SummaryType.Custom;
            schema.UniqueColumnName = column.UniqueColumnName + "_Summary" + System.Guid.NewGuid().ToString("N");
            schema.Key = column.Key;
            schema.IsSelectFromGroupedData = !isMeasure;
            schema.SummaryType = isMeasure ? SummaryType.Sum : SummaryType.Count;
            schema.Caption = isMeasure ? column.SummaryType.ToString() : SummaryType.Count.ToString();
            return schema;
        }

        private void AddSummaryRowInfo(object obj)
        {
            if (this.SelectedColumn == null)
            {
                return;
            }

            SchemaInfo column = this.Report.ColumnElements.Concat(this.Report.RowElements).Concat(this.Report.KpiElements).FirstOrDefault(i => i.UniqueColumnName == this.SelectedColumn.UniqueColumnName);
            if (column == null)
            {
                return;
            }

            GridSummaryRow row = this.GridSummaryRows.FirstOrDefault(i => i.UniqueColumnName == column.UniqueColumnName);
            if (row == null)
            {
                row = this.NewSummaryRow(column);
                this.GridSummaryRows.Add(row);
            }

            SchemaInfo schema = this.NewSummarySchema(column);
            bool isMeasure = !schema.IsSelectFromGroupedData;
            GridSummaryRowEditorModel info = new GridSummaryRowEditorModel
            {
                SummaryRowSchema = schema,
                UniqueColumnName = schema.UniqueColumnName,
                SelectedSummaryType = isMeasure ? "Auto" : "Count",
                DisplayName = schema.Caption,
                ShowValue = true
            };
            row.GridSummaryRowInfos.Add(info);
            this.SelectedSummaryRow = row;
            row.SelectedSummaryRowInfo = info;
        }

        private void DeleteSummaryRowInfo(object obj)
        {
            if (this.SelectedSummaryRow == null || this.SelectedSummaryRow.SelectedSummaryRowInfo == null)
            {
                return;
            }

            GridSummaryRow row = this.SelectedSummaryRow;
            row.GridSummaryRowInfos.Remove(row.SelectedSummaryRowInfo);
            row.SelectedSummaryRowInfo = row.GridSummaryRowInfos.FirstOrDefault();
            if (row.GridSummaryRowInfos.Count == 0)
            {
                this.GridSummaryRows.Remove(row);
                this.SelectedSummaryRow = null;
            }
        }

        private void SaveSummaryRows(object obj)
        {
            // The widget's summaries and the report's summary columns are rebuilt from the
            // edited copies, in their order; summaries left without a column are dropped.
            this.Grid.SummaryRows.Clear();
            this.Report.SummaryElements.Clear();
            foreach (GridSummaryRow row in this.GridSummaryRows.Where(i => i.GridSummaryRowInfos.Count > 0))
            {
                SummaryRow summaryRow = new SummaryRow { UniqueColumnName = row.UniqueColumnName };
                foreach (GridSummaryRowEditorModel info in row.GridSummaryRowInfos)
                {
                    summaryRow.SummaryRowInfos.Add(new SummaryRowInfo
                    {
                        SummaryType = info.SelectedSummaryType,
                        DisplayName = info.DisplayName,
                        IsDisplayNameEdited = info.IsDisplayNameEdited,
                        UniqueColumnName = info.UniqueColumnName,
                        ShowValue = info.ShowValue,
                        Color = info.Color
                    });
                    this.Report.SummaryElements.Add(info.SummaryRowSchema);
                }

                this.Grid.SummaryRows.Add(summaryRow);
            }

            // Raising CloseWindow first lets the bound view close; the widget then fetches its
            // summary values again and redraws.
            this.CloseWindow = true;
            MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
            if (mainWindow != null && mainWindow.DashboardDesigner != null)
            {
                mainWindow.DashboardDesigner.NotifyActiveColumnChanged(this.Grid.DataEngine, this.Grid.CurrentDashboardReport, null, DashboardDesigner.WidgetNotificationType.DeferToInstant);
            }
        }
    }
}
