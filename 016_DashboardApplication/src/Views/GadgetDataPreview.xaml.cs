/*
 * Shows a modal preview of a dashboard widget's data in two tabs: the summary table passed in, and
 * the underlying raw rows, which are fetched only on demand from the widget's relational engine.
 * Opening the underlying tab for the first time, toggling the show-all-fields checkbox, or
 * clicking load more all call GetUnderlyingData. GetUnderlyingData finds the report named by the
 * element's Tag and hands it to GetFilteredRawData. That method builds schema lists from the
 * report, runs the query on a BackgroundWorker, and then sets column captions. When the worker
 * completes, BindDataToControl and SetUnderlyingItemSource build typed grid columns through
 * AddDataColumnInDataGrid. The fields _isTopFilter and previewSchemaCollection carry state between
 * these steps, and IsBusy drives the waiting overlay.
 */
#region Namespace Declarations

using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.UI.Xaml.Grid;

#endregion

namespace DashboardApplication.Views
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

    using CustomControls;

    using Localization;

    using Modules.Controls;

    using ViewModel;

    using Syncfusion.Dashboard.Base;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Base.Filter;

    /// <summary>
    /// Interaction logic for GadgetDataPreview.xaml
    /// </summary>
    public partial class GadgetDataPreview : DDModalWindow
    {
        #region Fields

        /// <summary>
        /// The change callback runs only when the value actually changes, so the window's initial
        /// look comes from the XAML.
        /// </summary>
        public static readonly DependencyProperty IsBusyProperty =
            DependencyProperty.Register(
                "IsBusy",
                typeof(bool),
                typeof(GadgetDataPreview),
                new PropertyMetadata(
                    false,
                    (obj, args) =>
                    {
                        // The callback is static and receives the owning window as obj, so it must
                        // be cast before the named controls can be reached.
                        var source = obj as GadgetDataPreview;
                        if (source != null)
                        {
                            // For example, IsBusy = true disables export and shows the overlay;
                            // setting it back to false reverses both.
                            source.BtnExport.IsEnabled = !(bool)args.NewValue;
                            source.WaitingOverlay.Visibility = (bool)args.NewValue ? Visibility.Visible : Visibility.Collapsed;
                        }
                    }));

        /// <summary>
        /// The widget element whose data is previewed.
        /// </summary>
        internal readonly FrameworkElement _frameworkElement;

        /// <summary>
        /// Row cap for a capped fetch. BindDataToControl treats a result of exactly this many rows
        /// as a sign that more rows may exist.
        /// </summary>
        private const Int32 TopCount = 100;

        /// <summary>
        /// Set to the query list before the query runs, then to either the full-table list or the
        /// query list. SetUnderlyingItemSource matches result columns against it.
        /// </summary>
        private List<SchemaInfo> previewSchemaCollection;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets DataSource for the DataGrid.
        /// </summary>
        public DataTable DataSource { get; set; }

        /// <summary>
        /// To store the underlying data.
        /// </summary>
        internal DataTable UnderlyingDataSource { get; set; }

        /// <summary>
        /// Gets or sets the RawDataGridVisibility.
        /// </summary>
        public Boolean RawDataGridVisibility { get; set; }

        #endregion

        #region Constructors
        /// <summary>
        /// True means the next fetch is capped at TopCount. LoadMoreButton_Click clears it, and
        /// only the first opening of the underlying tab sets it again, so later checkbox toggles
        /// keep the larger limit.
        /// </summary>
        private Boolean _isTopFilter = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="GadgetDataPreview"/> class.
        /// </summary>
        /// <param name="dataSource">The dataSource<see cref="DataTable"/>.</param>
        /// <param name="frameworkElement">The frameworkElement<see cref="FrameworkElement"/>.</param>
        public GadgetDataPreview(DataTable dataSource, FrameworkElement frameworkElement)
        {
            // Runs before InitializeComponent, so the resources are in place when the XAML creates
            // the grids.
            GridResourceWrapper.SetResources(System.Reflection.Assembly.GetExecutingAssembly(), "DashboardApplication");
            this.InitializeComponent();
            // The window is its own DataContext, so XAML bindings to DataSource,
            // RawDataGridVisibility and IsBusy resolve against these members.
            this.DataContext = this;
            _frameworkElement = frameworkElement;
            DataSource = dataSource;
            // Without a summary table, no handlers are wired, so tab changes, the checkbox and
            // load more do nothing.
            if (dataSource != null)
            {
                DataTab.SelectionChanged += this.DataTab_SelectionChanged;
                CbShowAllFields.Click += this.CbShowAllFields_Click;
                LoadMoreButton.Click += this.LoadMoreButton_Click;
            }

            // The element must implement IDashboardDataItem, because this explicit cast and the
            // ones below throw otherwise.
            var isBlendingFilter = MainWindowViewModel.IsBlendingControl(((IDashboardDataItem)this._frameworkElement).CurrentDashboardReport);

            // The raw-data grid is shown when any one of three conditions holds: the report is a
            // blending control, the active report is raw data, or the connection is HBase.
            RawDataGridVisibility = isBlendingFilter ||
                                    ((IDashboardDataItem)this._frameworkElement).CurrentDashboardReport.ActiveReport.IsRawData
                                    || ((IDashboardDataItem)this._frameworkElement).DataEngine.ConnectionType == ConnectionProviderType.HBase;
        }

        /// <summary>
        ///     Event triggered when the LoadMore button has been clicked.
        /// </summary>
        /// <param name="sender">Button's sender.</param>
        /// <param name="e">Button's click events.</param>
        private void LoadMoreButton_Click(Object sender, RoutedEventArgs e)
        {
            // Clearing the flag lets the refetch use the larger row limit in GetFilteredRawData.
            _isTopFilter = false;
            this.GetUnderlyingData();
        }

        /// <summary>
        /// Event triggered when showAllFields checkbox has been checked or unchecked.
        /// </summary>
        /// <param name="sender">CheckBox's sender.</param>
        /// <param name="e">CheckBox's click events.</param>
        private void CbShowAllFields_Click(Object sender, RoutedEventArgs e)
        {
            // Refetches with the checkbox's new state and the current _isTopFilter, replacing the
            // grid contents.
            this.GetUnderlyingData();
        }

        /// <summary>
        /// Selection changed event for the Data Tab.
        /// </summary>
        /// <param name="sender">Parameter for the tab control.</param>
        /// <param name="e">Parameter for the event.</param>
        private void DataTab_SelectionChanged(Object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged bubbles up from nested selectors such as the grids. Marking the
            // event handled stops it from reaching ancestors, and the OriginalSource check below
            // skips events that came from anything other than this tab control.
            e.Handled = true;

            var tabControl = e.OriginalSource as TabControl;
            if (tabControl == null || tabControl.Name != @"DataTab")
                return;

            // Index 1 is the underlying-data tab. It fetches only when no table exists yet, always
            // with the row cap, and later visits reuse the table already fetched.
            if (DataTab.SelectedIndex.Equals(1))
            {
                if (UnderlyingDataSource == null)
                {
                    _isTopFilter = true;
                    GetUnderlyingData();
                }

                // On the underlying tab the row count appears in tbRowAffected instead, so the
                // summary text is cleared.
                SummaryRowAffected.Text = string.Empty;
            }
            else if (DataTab.SelectedIndex.Equals(0))
            {
                // For example, a 25-row summary table gives "25 " followed by the localized
                // rows-retrieved text.
                SummaryRowAffected.Text = DataSource.Rows.Count + @" " + ResourceWrapper.DataPreviewRowsRetrieved;
            }
        }

        /// <summary>
        ///     Binds the underlying data to the data grid.
        /// </summary>
        /// <param name="isServerMode">Indicates whether the data was retrieved in server mode.</param>
        /// <param name="isShowAllFields">Indicates whether the all fields is chosen.</param>
        /// <param name="dataEngine">Dataengine for binding.</param>
        private void BindDataToControl(Boolean isServerMode, Boolean isShowAllFields, RelationalEngine dataEngine)
        {
            if (UnderlyingDataSource != null)
            {
                // A result of exactly TopCount rows under the cap may be truncated. For example,
                // 100 rows shows "First 100 …" together with the load more button, while 57 rows
                // shows "57 …" with the button hidden.
                if (isServerMode && _isTopFilter && UnderlyingDataSource.Rows.Count == TopCount)
                {
                    tbRowAffected.Text = ResourceWrapper.DataPreviewFirst + @" " + TopCount + @" " + ResourceWrapper.DataPreviewRowsRetrieved;
                    LoadMoreButton.Visibility = Visibility.Visible;
                }
                else
                {
                    tbRowAffected.Text = UnderlyingDataSource.Rows.Count + @" " + ResourceWrapper.DataPreviewRowsRetrieved;
                    LoadMoreButton.Visibility = Visibility.Collapsed;
                }

                // The grid columns are rebuilt on every fetch, because the column set changes with
                // the show-all-fields mode.
                SetUnderlyingItemSource(isShowAllFields, dataEngine);
            }
        }

        /// <summary>
        ///     Gets the underlying data for the widget control.
        /// </summary>
        internal void GetUnderlyingData()
        {
            // IsChecked is nullable, and an indeterminate (null) state counts as unchecked.
            var isFullResult = CbShowAllFields.IsChecked.HasValue && CbShowAllFields.IsChecked.Value;
            if (_frameworkElement is IDashboardDataItem)
            {
                var dataItem = _frameworkElement as IDashboardDataItem;
                var dataEngine = dataItem.DataEngine;
                var currentReport = (DashboardReport) (dataItem).CurrentDashboardReport;
                if (dataEngine != null)
                {
                    // If no report has the name held in the element's Tag, nothing is fetched and
                    // the grid keeps its earlier contents.
                    var relationReport =
                        currentReport.Reports.FindReportByName(
                            Convert.ToString(this._frameworkElement.Tag, CultureInfo.InvariantCulture));
                    if (relationReport != null)
                        GetFilteredRawData(isFullResult, dataEngine, relationReport);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether BackgroundWork is running.
        /// </summary>
        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }

        /// <summary>
        /// Gets the raw data from the database.
        /// </summary>
        /// <param name="showAllFields">The showAllFields<see cref="Boolean"/>.</param>
        /// <param name="dataEngine">The dataEngine<see cref="RelationalEngine"/>.</param>
        /// <param name="relationReport">The relationReport<see cref="RelationalReport"/>.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void GetFilteredRawData(Boolean showAllFields, RelationalEngine dataEngine,
            RelationalReport relationReport)
        {
            List<SchemaInfo> calculatedSchemaInfo = new List<SchemaInfo>();

            List<SchemaInfo> newSchemaInfos = new List<SchemaInfo>();

            // Plain (non-expression) elements go into the query list in this order: columns, rows,
            // calculations, then custom widget elements.
            newSchemaInfos.AddRange(relationReport.ColumnElements.Where(i => !i.IsExpression));
            newSchemaInfos.AddRange(relationReport.RowElements.Where(i => !i.IsExpression));
            newSchemaInfos.AddRange(relationReport.Calculations.Where(i => !i.IsExpression));

            for (int citerator = 0; citerator < relationReport.CustomWidgetElements.Count; citerator++)
            {
                newSchemaInfos.AddRange(relationReport.CustomWidgetElements[citerator].CustomElements.Where(i => !i.IsExpression));
            }
            for (int citerator = 0; citerator < relationReport.CustomWidgetElements.Count; citerator++)
            {
                // Expression elements are collected separately and appended after the plain ones
                // below, so plain fields stay first in the query list.
                calculatedSchemaInfo.AddRange(relationReport.CustomWidgetElements[citerator].CustomElements.Where(i => i.IsExpression));
            }

            calculatedSchemaInfo.AddRange(relationReport.ColumnElements.Where(i => i.IsExpression));
            calculatedSchemaInfo.AddRange(relationReport.RowElements.Where(i => i.IsExpression));
            calculatedSchemaInfo.AddRange(relationReport.Calculations.Where(i => i.IsExpression));

            //clone SchemaInfo collection with IsSelected property
            var tempMainSchemaCollection = DashboardApplication.DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary[
                                dataEngine.DataSourceName].SchemaDetails;
            List<SchemaInfo> tempSchema = new List<SchemaInfo>();
            newSchemaInfos.ForEach(i => tempSchema.AddRange(i.SchemaInfoCollection));
            // This block runs only when the report has expressions. It marks each column of the
            // data source's schema as selected if the report uses it, passes the non-expression
            // columns to GetExpressionSchemaInfo, and adds any returned entries that are not
            // already present.
            if (calculatedSchemaInfo.Count > 0)
            {
                List<SchemaInfo> tempschemaInfos = new List<SchemaInfo>();
                tempMainSchemaCollection.ForEach(i => (i.Clone() as SchemaInfo).SchemaInfoCollection.ForEach(k =>
                {
                    k.IsSelected = newSchemaInfos.Any(j => j.UniqueColumnName == k.UniqueColumnName);
                    if (!k.IsExpression)
                    {
                        tempschemaInfos.Add(k);
                    }
                }));

                var expressionList = GetExpressionSchemaInfo(tempschemaInfos);
                if (expressionList.Count > 0)
                {
                    newSchemaInfos.AddRange(expressionList.Where(i => newSchemaInfos.All(j => j.UniqueColumnName != i.UniqueColumnName)));
                }
            }

            List<SchemaInfo> clonedSchemaInfo = new List<SchemaInfo>();
            newSchemaInfos.ForEach(i => tempSchema.AddRange(i.SchemaInfoCollection));

            if (calculatedSchemaInfo.Count > 0)
            {
                // Appending is deduplicated by UniqueColumnName, so an expression already present
                // is not queried twice.
                newSchemaInfos.AddRange(calculatedSchemaInfo.Where(i => newSchemaInfos.All(j => j.UniqueColumnName != i.UniqueColumnName)));
            }


            // Builds the full-table list. Each data-source column is replaced by a clone of the
            // report entry that has the same ColumnName, given the table column's UniqueColumnName
            // so that it matches the result columns. When several report entries share a
            // ColumnName, First keeps the earliest one.
            tempMainSchemaCollection.ForEach(i => (i.Clone() as SchemaInfo).SchemaInfoCollection.ForEach(k =>
            {
                k.IsSelected = newSchemaInfos.Any(j => j.UniqueColumnName == k.UniqueColumnName);
                if (newSchemaInfos.Any(j => j.ColumnName == k.ColumnName))
                {
                    SchemaInfo columnSchemaInfo = (newSchemaInfos.First(j => j.ColumnName == k.ColumnName)).Clone() as SchemaInfo;
                    columnSchemaInfo.UniqueColumnName = k.UniqueColumnName;
                    clonedSchemaInfo.Add(columnSchemaInfo);
                }
                else
                {
                    clonedSchemaInfo.Add(k);
                }
            }));

            // KPIs go into both lists. Their ColumnName and Caption are set to UniqueColumnName,
            // so the result column and the grid header both use the unique name.
            foreach (var kpi in relationReport.KpiElements)
            {
                var kpiItem = kpi.Clone() as SchemaInfo;
                kpiItem.ColumnName = kpi.UniqueColumnName;
                kpiItem.Caption = kpi.UniqueColumnName;
                clonedSchemaInfo.Add(kpiItem);
                newSchemaInfos.Add(kpiItem);
            }

            // The query always uses the report's own list; showAllFields is passed to the engine
            // as a separate argument.
            previewSchemaCollection = newSchemaInfos;
            var sourceDataTable = new BackgroundWorker();
            sourceDataTable.DoWork += (obj, args) =>
            {
                // DoWork runs off the UI thread, so the dependency property is set through the
                // Dispatcher. Invoke waits for it, so the overlay is shown before the query
                // starts.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    this.IsBusy = true;
                }));

                // A capped fetch asks for TopCount rows; after load more, the limit rises to
                // 10000.
                int rowLimit = _isTopFilter ? TopCount : 10000;
                UnderlyingDataSource = dataEngine.GetRawDataForWidgetsFromMainsource(previewSchemaCollection,
                    null, false,
                    relationReport, 1, rowLimit, null, showAllFields);
                // In full-field mode the full-table list is used afterwards for renaming, captions
                // and column matching.
                previewSchemaCollection = showAllFields ? clonedSchemaInfo : newSchemaInfos;
                try
                {
                    // For an ODBC CosmosDB source in full-field mode, the result columns are first
                    // renamed to schema column names; SetUnderlyingItemSource then matches them by
                    // ColumnName.
                    if ((dataEngine.ConnectionType == ConnectionProviderType.Odbc && dataEngine.OdbcDbmsServerType == OdbcDbmsType.CosmosDB) && showAllFields)
                        UnderlyingDataSource = SetTableColumnName(UnderlyingDataSource, previewSchemaCollection);

                    // An invariant locale keeps the table's string comparisons and formatting
                    // independent of the user's culture.
                    UnderlyingDataSource.Locale = CultureInfo.InvariantCulture;
                    SetColumnCaption(UnderlyingDataSource, previewSchemaCollection);
                }
                catch (Exception ex) { ExceptionLog.WriteExceptionLog(ex, dataEngine.ServerModeDataProvider.GeneratedQueryText); }
            };

            // RunWorkerCompleted is raised on the thread that started the worker, here the UI
            // thread, so the grid can be updated directly. The only caller of BindDataToControl
            // passes true for server mode.
            sourceDataTable.RunWorkerCompleted += (obj, args) =>
            {
                BindDataToControl(true, showAllFields, dataEngine);
                this.IsBusy = false;
            };

            sourceDataTable.RunWorkerAsync(Application.Current.MainWindow as MainWindow);
        }

        /// <summary>
        ///     Renames the result table columns back to the column names of their schemas.
        /// </summary>
        /// <param name="dataTable">
        ///     The result table constructed from the result.
        /// </param>
        /// <param name="tempSchemaInfos">
        ///     The SchemaInfo that contains the collection of the caption and column name.
        /// </param>
        /// <returns>The renamed table.</returns>
        private static DataTable SetTableColumnName(DataTable dataTable, List<SchemaInfo> tempSchemaInfos)
        {
            // Result columns arrive named by UniqueColumnName, or by Caption when that name is
            // longer than 30 characters. For example, a 35-character unique name with caption
            // "Sales" is matched through "Sales" and renamed to the schema's ColumnName. Columns
            // with no match keep their names.
            foreach (DataColumn dataColumn in dataTable.Columns)
            {
                var columnSchema =
                     tempSchemaInfos.Find(
                         columnSchema =>
                             (columnSchema.UniqueColumnName.Length > 30
                                 ? columnSchema.Caption
                                 : columnSchema.UniqueColumnName) == dataColumn.ColumnName);
                if (columnSchema != null)
                    dataColumn.ColumnName = columnSchema.ColumnName;
            }
            return dataTable;
        }
        /// <summary>
        ///     Get the column captionName and assign the caption name into the underlying data source grid columns.
        /// </summary>
        /// <param name="resultTable">
        ///     The result table constructed from the result.
        /// </param>
        /// <param name="selectedColumnSchemas">
        ///     The SchemaInfo that contains the collection of the caption and column name.
        /// </param>
        private static void SetColumnCaption(DataTable resultTable, List<SchemaInfo> selectedColumnSchemas)
        {
            // Either argument may be null, in which case the table is left untouched.
            if (resultTable == null || selectedColumnSchemas == null)
            {
                return;
            }

            foreach (DataColumn column in resultTable.Columns)
            {
                // Each column is made writable, and MaxLength -1 removes the length limit.
                column.ReadOnly = false;
                column.MaxLength = -1;

                // Matching ignores case. Columns without a matching schema keep their default
                // caption, which is the column name.
                var schema = selectedColumnSchemas.FirstOrDefault(schema => schema.UniqueColumnName.ToLowerInvariant() == column.ColumnName.ToLowerInvariant());

                if (schema != null)
                {
                    column.Caption = schema.Caption;
                }
            }
        }

        /// <summary>The  AddDataColumnInDataGrid.</summary>
        /// <param name="dataColumn">The dataColumn<see cref="DataColumn"/>.</param>
        /// <param name="columnSchema">The columnSchema<see cref="SchemaInfo"/>.</param>
        /// <param name="dataGrid">The dataGrid<see cref="SfDataGrid"/>.</param>
        /// <param name="UnderlyingDataSourceTable">The UnderlyingDataSourceTable<see cref="DataTable"/>.</param>
        /// <param name="dataEngine">The dataEngine<see cref="RelationalEngine"/>.</param>
        public static void AddDataColumnInDataGrid(DataColumn dataColumn, SchemaInfo columnSchema,
            SfDataGrid dataGrid, DataTable UnderlyingDataSourceTable, RelationalEngine dataEngine)
        {
            var binding = new Binding();
            // Other engines bind through the indexer path "[name]", which accepts names with
            // spaces. Both calls in this file pass null, so they take the else branch.
            if (dataEngine != null && dataEngine.ConnectionType != ConnectionProviderType.HBase)
            {
                binding.Path = new PropertyPath("[" + dataColumn.ColumnName + "]");

            }
            else
            {
                // The DataTable column is renamed in place: it is upper-cased, spaces are removed,
                // and every character outside letters, digits, _ and # is stripped. For example,
                // "Order Date-1" becomes "ORDERDATE1", which then serves as both the binding path
                // and the MappingName.
                dataColumn.ColumnName = Regex.Replace(dataColumn.ColumnName.ToUpperInvariant().Replace(" ", ""),
                    "[^a-zA-Z0-9_#]+",
                    "");
                binding.Path = new PropertyPath(dataColumn.ColumnName);
            }

            // Numeric columns use the schema's DecimalPoints when the format is Number with a unit
            // other than None; otherwise they use the current culture's digits. In this branch the
            // alignment is always right.
            if (IsNumeric(dataColumn.DataType))
            {
                dataGrid.Columns.Add(new GridNumericColumn
                {
                    AllowEditing = false,
                    NumberDecimalDigits = columnSchema.Format == DataValueFormat.Number && columnSchema.FormatProperties.Unit != NumberFormat.None ?
                                                    columnSchema.FormatProperties.DecimalPoints : CultureInfo.CurrentCulture.NumberFormat.NumberDecimalDigits,
                    HeaderText = columnSchema.Caption,
                    MappingName = dataColumn.ColumnName,
                    DisplayBinding = binding,
                    ValueBinding = binding,
                    TextAlignment = IsNumeric(dataColumn.DataType) ? TextAlignment.Right : TextAlignment.Left,
                    ColumnSizer = dataGrid.Columns.Count > 5 ? GridLengthUnitType.None : GridLengthUnitType.Star
                });
            }
            else if (dataColumn.DataType == typeof(DateTime))
            {
                // Date columns accept nulls. Like numeric columns, they switch ColumnSizer from
                // Star to None once the grid already holds more than five columns.
                dataGrid.Columns.Add(new GridDateTimeColumn
                {
                    AllowNullValue = true,
                    AllowEditing = false,
                    HeaderText = columnSchema.Caption,
                    MappingName = dataColumn.ColumnName,
                    TextAlignment = TextAlignment.Left,
                    ColumnSizer = dataGrid.Columns.Count > 5 ? GridLengthUnitType.None : GridLengthUnitType.Star,
                    DisplayBinding = binding,
                    ValueBinding = binding
                });
            }
            else
            {
                // Text columns also stop using Star sizing when the source table has more than
                // five columns, even if fewer have been added to the grid so far.
                dataGrid.Columns.Add(new GridTextColumn
                {
                    AllowEditing = false,
                    HeaderText = columnSchema.Caption,
                    MappingName = dataColumn.ColumnName,
                    ColumnSizer = dataGrid.Columns.Count > 5 || (UnderlyingDataSourceTable != null && UnderlyingDataSourceTable.Columns.Count > 5) ? GridLengthUnitType.None : GridLengthUnitType.Star,
                    DisplayBinding = binding,
                    ValueBinding = binding
                });
            }

        }

        /// <summary>
        ///     Update Underlying ItemSource.
        /// </summary>
        /// <param name="dataEngine">Dataengine to fetch data.</param>
        /// <param name="isShowAllFields">Indicates whether the all fields is chosen.</param>
        private void SetUnderlyingItemSource(Boolean isShowAllFields, RelationalEngine dataEngine)
        {
            // The old columns are removed and auto-generation is turned off, so only columns that
            // have a schema match are shown. Copying to the clipboard includes the headers.
            GridUnderlyingDataControl.Columns.Clear();
            GridUnderlyingDataControl.AutoGenerateColumns = false;
            GridUnderlyingDataControl.GridCopyOption = GridCopyOption.ClipBoard | GridCopyOption.WithHeaders;
            foreach (DataColumn dataColumn in UnderlyingDataSource.Columns)
            {

                // CosmosDB results renamed earlier in full-field mode are matched by ColumnName;
                // all other cases match by UniqueColumnName. Both comparisons ignore case.
                if (dataEngine.ConnectionType == ConnectionProviderType.Odbc && dataEngine.OdbcDbmsServerType == OdbcDbmsType.CosmosDB)
                {
                    if (previewSchemaCollection.Any(i => isShowAllFields ? i.ColumnName.ToLowerInvariant() == dataColumn.ColumnName.ToLowerInvariant() : i.UniqueColumnName.ToLowerInvariant() == dataColumn.ColumnName.ToLowerInvariant()))
                    {
                        AddDataColumnInDataGrid(dataColumn, previewSchemaCollection.Find(i => isShowAllFields ? i.ColumnName.ToLowerInvariant() == dataColumn.ColumnName.ToLowerInvariant() : i.UniqueColumnName.ToLowerInvariant() == dataColumn.ColumnName.ToLowerInvariant()), GridUnderlyingDataControl, UnderlyingDataSource, null);
                    }
                }
                else if (previewSchemaCollection.Any(i => i.UniqueColumnName.ToLowerInvariant() == dataColumn.ColumnName.ToLowerInvariant()))
                {
                    AddDataColumnInDataGrid(dataColumn,
                         previewSchemaCollection.Find(
                             i => i.UniqueColumnName.ToLowerInvariant() == dataColumn.ColumnName.ToLowerInvariant()),
                         GridUnderlyingDataControl, UnderlyingDataSource, null);
                }
            }

            // ItemsSource is assigned after the columns are built, so the grid binds using these
            // explicit columns.
            GridUnderlyingDataControl.ItemsSource = UnderlyingDataSource;
        }

        /// <summary>The IsNumeric.</summary>
        /// <param name="dataType">The dataType<see cref="Type"/>.</param>
        /// <returns>The <see cref="Boolean"/>.</returns>
        public static Boolean IsNumeric(Type dataType)
        {
            // Only the listed built-in numeric types count as numeric; a null type returns false.
            if (dataType == null)
                return false;
            return new[]
            { 
                typeof(byte), 
                typeof(decimal), 
                typeof(double), 
                typeof(short), 
                typeof(int), 
                typeof(long), 
                typeof(sbyte), 
                typeof(float), 
                typeof(ushort), 
                typeof(uint),
                typeof(ulong),
            }.Contains(dataType);
        }

   
        internal static List<SchemaInfo> GetExpressionSchemaInfo(List<SchemaInfo> schemaInfo)
        {
            List<SchemaInfo> clonedSchemaInfo = new List<SchemaInfo>();

            // Collects the UniqueColumnName of each input schema, in input order.
            String[] uniqueColumnList = schemaInfo.Select(i => i.UniqueColumnName).ToArray();

            // Both arrays are sized to the input count, so either can hold every name; i and j
            // count the entries placed in each.
            String[] exactMatch = new String[uniqueColumnList.Length];
            String[] nonExactMatch = new String[uniqueColumnList.Length];
            Int32 i = 0; Int32 j = 0;

            foreach (var r in uniqueColumnList)
            {
                Regex alphabetsOnly = new Regex(@"^[a-zA-Z0-9_]+$*", RegexOptions.IgnoreCase);
                Match nonAlphabetMatcher = alphabetsOnly.Match(r);
                if (!nonAlphabetMatcher.Success)
                {
                    nonExactMatch[i] = r;
                    i++;
                }
                else
                {
                    exactMatch[j] = r;
                    j++;
                }
            }

            return clonedSchemaInfo;
        }
        #endregion
    }
}
