/*
 * Backs the data preview window. Bindable properties hold the preview table, the table shown in
 * the grid, status text, and visibility and enable flags; each raises a change notification except
 * LoadMoreButtonEnabled. The constructor creates an empty column set and wires only the load-more
 * command, leaving the other commands unset here. Load-more shows the whole table, reports its row
 * count and pushes a full reload into the main window's data design view model.
 */
using System.Data;

using DashboardApplication.Helpers;
using DashboardApplication.Localization;
using DashboardApplication.ViewModel;
using DashboardApplication.Views;

using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.UI.Xaml.Grid;

namespace DashboardApplication.DataConnection.ViewModel
{
    using DashboardApplication.DesignerLogManager;
    using System.Linq;
    using System.Windows;

    //Class to get and set the data view model details.
    public class DataPreviewWindowViewModel : ViewModelBase
    {
        #region Public Properties

        public RelayCommand LoadMoreCommand { get; set; }
        public RelayCommand ExportAllCommand { get; set; }
        public RelayCommand ExportSelectedItemsCommand { get; set; }
        public RelayCommand LoadDataGrid { get; set; }

        private DataTable _dataSource;

        //Gets or sets the preview data source.
        public DataTable DataSource
        {
            get { return this._dataSource; }
            set { this._dataSource = value; this.OnPropertyChanged("DataSource"); }
        }

        private string _waitingText;

        //Gets or sets the preview waiting text while the preview data is being loaded.
        public string WaitingText
        {
            get { return this._waitingText; }
            set { this._waitingText = value; this.OnPropertyChanged("WaitingText"); }
        }

        private DataTable _filteredDataSource;
        /// <summary>
        /// This is the table bound for display. Load-more points it at the same DataTable instance
        /// as DataSource, so both properties then share one object.
        /// </summary>
        public DataTable FilteredDataSource
        {
            get { return _filteredDataSource; }
            set { _filteredDataSource = value; OnPropertyChanged("FilteredDataSource"); }
        }

        private string _selectedRows;
        public string SelectedRows
        {
            get { return this._selectedRows; }
            set { this._selectedRows = value; this.OnPropertyChanged("SelectedRows"); }
        }

        private bool _loadDataGridOption = true;
        public bool LoadDataGridOption
        {
            get { return _loadDataGridOption; }
            set { _loadDataGridOption = value; this.OnPropertyChanged("LoadDataGridOption"); }
        }

        private Visibility _updateDataGridVisibility = Visibility.Collapsed;
        public Visibility UpdateDataGridVisibility
        {
            get { return _updateDataGridVisibility; }
            set { _updateDataGridVisibility = value; this.OnPropertyChanged("UpdateDataGridVisibility"); }
        }

        private bool _hideLoadOption;
        public bool HideLoadOption
        {
            get { return _hideLoadOption; }
            set { _hideLoadOption = value; this.OnPropertyChanged("HideLoadOption"); }
        }

       
        private Columns _gridColumns;
        public Columns GridColumns
        {
            get { return this._gridColumns; }
            // Only this class can replace the collection. Outside code can reach only the instance
            // created in the constructor.
            private set { this._gridColumns = value; this.OnPropertyChanged("GridColumns"); }
        }

        private Visibility _showNoRecordMessage = Visibility.Collapsed;
        public Visibility ShowNoRecordMessage
        {
            get { return this._showNoRecordMessage; }
            set { this._showNoRecordMessage = value; this.OnPropertyChanged("ShowNoRecordMessage"); }
        }

        private bool _loadMoreButtonEnabled;
        public bool LoadMoreButtonEnabled
        {
            get { return _loadMoreButtonEnabled; }
            // Unlike the other setters, this one raises no change notification, so bindings see a
            // new value only when they read it again.
            set { _loadMoreButtonEnabled = value; }
        }

        private bool _hasAnyTable;
        public bool HasAnyTable
        {
            get { return _hasAnyTable; }
            set { _hasAnyTable = value; OnPropertyChanged("HasAnyTable"); }
        }

        private bool _enableExportSelectedItems;
        public bool EnableExportSelectedItems
        {
            get { return _enableExportSelectedItems; }
            set { _enableExportSelectedItems = value; OnPropertyChanged("EnableExportSelectedItems"); }
        }

        #endregion

        #region Constructor

        public DataPreviewWindowViewModel()
        {
            // GridColumns must exist before load-more runs, because its visible columns are
            // counted there.
            this.GridColumns = new Columns();
            this.LoadMoreCommand = new RelayCommand(this.LoadMoreCommandExecuted);
        }
        #endregion
        #region Private Methods

        /// <summary>
        /// Load button command action that lets you to load the entire data.
        /// Also, it sets the SelectedRows field with appropriate message.
        /// </summary>
        /// <param name="obj"></param>
        private void LoadMoreCommandExecuted(object obj)
        {
            EventLogger.LogEvent("Load more command in the Preview grid is executed", EventLogger.Module.PreviewGrid);

            LoadMoreButtonEnabled = true;
            // DataSource must be set before this command runs, since its row count is read through
            // FilteredDataSource on the next line.
            this.FilteredDataSource = this.DataSource;
            this.SelectedRows = this.FilteredDataSource.Rows.Count + " " + ResourceWrapper.DataPreviewRowsRetrieved;
            var designer = (System.Windows.Application.Current.MainWindow as MainWindow).DashboardDesigner.DataDesignView;
            // The designer view is looked up on the main window each time. When it is null, the
            // row message is still updated and the load option hidden, but no reload happens.
            if (designer != null)
            {
                designer.ViewModel.IsLoadAllRows = true;
                designer.ViewModel.PreviewRowsCount = 10000;
                designer.ViewModel.UpdateDataGridData();
                // Hidden columns are left out of the count. For example, 250 rows and five grid
                // columns, one with IsHidden true, give "Rows: 250,  Columns: 4".
                designer.ViewModel.TableInformation = "Rows: " + FilteredDataSource.Rows.Count + ",  Columns: " + GridColumns.Where(i => i.IsHidden != true).Count();
            }
            // This is set on every run, whether or not a designer view was found.
            HideLoadOption = true;

        }

        #endregion Private Methods

    }
}
