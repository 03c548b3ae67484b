/*
 * Exports the grid's selected rows to an Excel file, styles exported cells, clears the designer
 * between connections, releases resources, and forwards table queries to the designer service.
 * ExportSelectedItems copies the selected rows into a schema-only clone of the grid's DataTable.
 * It then starts a BackgroundWorker that hands the whole fill-and-save job back to the UI
 * dispatcher at idle priority. Its completion handler offers to open the saved file, then closes
 * the workbook and disposes the engine. Reset and Dispose both clear _selectedTables and
 * TableSchemaViews, and Dispose also unsubscribes the event aggregator tokens and drops every
 * command reference.
 */
namespace DashboardApplication.DataConnection.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Threading;
    using CustomControls;
    using CustomControls.AlertWindows;
    using DashboardApplication.DataConnection.DataProvider.DataAccess;
    using DashboardApplication.ViewModel;
    using DataConnection.Views;
    using DesignerLogManager;
    using Helpers;
    using Localization;
    using Microsoft.Win32;
    using Prism.Events;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Base.Filter;
    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.Dashboard.Base.Serialization.DataSources;
    using Syncfusion.UI.Xaml.Grid;
    using Syncfusion.UI.Xaml.Grid.Converter;
    using Syncfusion.XlsIO;

    /// <summary>
    /// ViewModelForDataDessign
    /// </summary>
    public partial class DataDesignViewModel : ViewModelBase, IDataDesignViewModel, IDisposable
    {
        /// <summary>
        /// Represents the list that contains the invalid relationship conditions
        /// </summary>
        internal static List<RelationshipCondtion> invalidRelation = new List<RelationshipCondtion>();

        /// <summary>
        /// ContentAssistSource
        /// </summary>
        public static readonly DependencyProperty ContentAssistSourceProperty = DependencyProperty.Register("ContentAssistSource", typeof(List<string>), typeof(DataDesignViewModel), new UIPropertyMetadata(new List<string>()));

        /// <summary>Gets or sets the ContentAssistSource dependency property.</summary>
        public List<string> ContentAssistSource
        {
            // Until a value is set, every instance returns the same default list, which is created
            // once at registration, so adding to it through one view model shows up in all of
            // them.
            get { return (List<string>)this.GetValue(ContentAssistSourceProperty); }
            set { this.SetValue(ContentAssistSourceProperty, value); }
        }

        /// <summary>
        /// ContentAssistTriggersProperty
        /// </summary>
        public static readonly DependencyProperty ContentAssistTriggersProperty = DependencyProperty.Register("ContentAssistTriggers", typeof(List<char>), typeof(DataDesignViewModel), new UIPropertyMetadata(new List<char>()));

        /// <summary>Gets or sets the ContentAssistTriggers dependency property.</summary>
        public List<char> ContentAssistTriggers
        {
            // The default trigger list is likewise one instance shared by every view model that
            // never sets this property.
            get { return (List<char>)this.GetValue(ContentAssistTriggersProperty); }
            set { this.SetValue(ContentAssistTriggersProperty, value); }
        }

        /// <summary>
        /// Function to export selected items.
        /// </summary>
        /// <param name="parameter">Represents the parameter</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void ExportSelectedItems(object parameter)
        {
            // The command parameter must be the grid itself; anything else returns before any
            // logging or Excel work.
            SfDataGrid grid = parameter as SfDataGrid;
            if (grid == null)
            {
                return;
            }

            // This logs before the save dialog, so an export the user cancels is still recorded.
            EventLogger.ParameterDictionary.Add("Selected Rows Count", grid.SelectedItems.Count.ToString());
            EventLogger.LogEvent("Selected items are exported to excel", EventLogger.Module.PreviewGrid);
            ExcelEngine excelEngine = new ExcelEngine();
            IApplication application = excelEngine.Excel;
            // The workbook is created with one worksheet, and the rows are written to that first
            // sheet.
            IWorkbook newbookWorkbook = application.Workbooks.Create(1);
            IWorksheet work = newbookWorkbook.Worksheets[0];
            // FilterIndex is one-based, so 2 preselects the .xlsx entry.
            SaveFileDialog openDialog = new SaveFileDialog { FilterIndex = 2, Filter = "Excel 97 to 2003 Files(*.xls)|*.xls|Excel 2007 to 2013 Files(*.xlsx)|*.xlsx" };
            if (openDialog.ShowDialog() == true)
            {
                // Index 1 saves in 97-2003 format; any other index saves as Excel 2013.
                newbookWorkbook.Version = openDialog.FilterIndex == 1 ? ExcelVersion.Excel97to2003 : ExcelVersion.Excel2013;
            }
            else
            {
                return;
            }

            // This assumes ItemsSource is a DataTable, and another source type throws an
            // InvalidCastException here, outside the try block.
            DataTable data = (DataTable)grid.ItemsSource;
            // Clone copies only the columns and constraints, so the loop below supplies exactly
            // the selected rows, in selection order.
            DataTable clonedTable = data.Clone();
            for (int i = 0; i < grid.SelectedItems.Count; i++)
            {
                DataRow dataRow = ((DataRowView)grid.SelectedItems.ElementAt(i)).Row;
                // Passing true loads each row as Unchanged; if the clone has a primary key, a row
                // with a matching key updates the existing row instead of adding a new one.
                clonedTable.LoadDataRow(dataRow.ItemArray, true);
            }

            try
            {
                BackgroundWorker worker = new BackgroundWorker();
                AlertBox alertBox = new AlertBox
                {
                    IsBusy = true,
                    WaitingText = ResourceWrapper.WaitingIndicatorSubtitleExport,
                    WaitingHeaderText = ResourceWrapper.WaitingIndicatorSubtitleExport,
                    AbortButton = { Visibility = Visibility.Collapsed }
                };

                // DoWork runs on a pool thread, but Invoke synchronously runs the whole job on the
                // UI thread once it is idle. The worker thread only waits, which keeps the busy
                // AlertBox able to show first.
                worker.DoWork += (obj, args) =>
                {
                    Application.Current.Dispatcher.Invoke(
                        DispatcherPriority.ApplicationIdle,
                        new Action(() =>
                        {
                            // UpdateTableData's result replaces the clone, and that result is what
                            // gets written to the sheet.
                            clonedTable = UpdateTableData(clonedTable);
                            // The arguments put the column names in the first row, start the data
                            // at cell A1, and keep the column types.
                            work.ImportDataTable(clonedTable, true, 1, 1, true);
                            try
                            {
                                // OpenFile opens the file the user picked for writing, so an
                                // existing file is overwritten by the save.
                                using (System.IO.Stream stream = openDialog.OpenFile())
                                {
                                    newbookWorkbook.SaveAs(stream);
                                }
                            }
                            catch (Exception exp)
                            {
                                ExceptionLog.WriteExceptionLog(exp);
                                this.iAlertBoxService.Show(exp.Message, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                // Setting Cancel here makes args.Cancelled true in the completion
                                // handler, which skips the prompt to open the file.
                                args.Cancel = true;
                                return;
                            }
                        }));
                };

                // The worker was created on the UI thread, so this handler runs there and can show
                // dialogs.
                worker.RunWorkerCompleted += (obj, args) =>
                {
                    alertBox.IsBusy = false;
                    this.Window.EnableLightBoxEffect = true;
                    if (!args.Cancelled)
                    {
                        if (!string.IsNullOrEmpty(openDialog.FileName))
                        {
                            // The open prompt appears only after a successful save with a
                            // non-empty file name.
                            if (this.iAlertBoxService.Show(ResourceWrapper.DataPreviewViewWorkbook, MessageBoxButton.YesNo, MessageBoxImage.Asterisk) == MessageBoxResult.Yes)
                            {
                                // Process.Start with a file path opens it in the application
                                // associated with its extension.
                                System.Diagnostics.Process.Start(openDialog.FileName);
                            }
                        }
                    }

                    this.Window.EnableLightBoxEffect = false;
                    // Cleanup runs whether or not the save succeeded, and only after the work has
                    // finished, because DoWork still uses both objects.
                    newbookWorkbook.Close();
                    excelEngine.Dispose();
                };

                worker.RunWorkerAsync(Application.Current.MainWindow);
            }
            catch (Exception ex)
            {
                // This catch covers only setting up and starting the worker; a failure during the
                // save is handled inside DoWork.
                ExceptionLog.WriteExceptionLog(ex);
                this.iAlertBoxService.Show(ex.Message, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }

            // This runs right after the worker starts, not when the export finishes.
            this.Window.EnableLightBoxEffect = false;
        }

        /// <summary>
        /// Handles the event When cell is been exported in grid
        /// </summary>
        /// <param name="sender">Represents the sender</param>
        /// <param name="e">Represents the GridCellExcelExportingEventArgs </param>
        private static void CellExportingHandler(object sender, GridCellExcelExportingEventArgs e)
        {
            // Every exported cell gets Segoe UI at size 12, whatever its column.
            e.Range.CellStyle.Font.Size = 12;
            e.Range.CellStyle.Font.FontName = "Segoe UI";
            switch (e.ColumnName)
            {
                case "UnitPrice":
                case "UnitsInStock":
                    double cellValue;
                    // TryParse uses the current culture. For example, "12.5" becomes the number
                    // 12.5 and is stored as numeric, while text that does not parse falls through
                    // to the grid's default export.
                    if (double.TryParse(e.CellValue.ToString(), out cellValue))
                    {
                        e.Range.Number = cellValue;
                        // Handled stops the grid from writing the value a second time as its own
                        // default.
                        e.Handled = true;
                    }

                    break;
            }
        }

        /// <summary>
        /// Method which has to be called for Exporting process.
        /// </summary>
        /// <param name="sender">sender instance</param>
        /// <param name="e">Arguments instance</param>
        private static void ExportingHandler(object sender, GridExcelExportingEventArgs e)
        {
            // Only header cells get the colored background, dark red text and bold; the font
            // settings below apply to every cell type.
            if (e.CellType == ExportCellType.HeaderCell)
            {
                e.CellStyle.BackGroundBrush = new SolidColorBrush(Colors.LightSteelBlue);
                e.CellStyle.ForeGroundBrush = new SolidColorBrush(Colors.DarkRed);
                e.CellStyle.FontInfo.Bold = true;
            }

            e.CellStyle.FontInfo.Size = 12;
            e.CellStyle.FontInfo.FontName = "Segoe UI";
        }

        /// <summary>
        /// Reset Function
        /// </summary>
        public void Reset()
        {
            this.IsConnectionEdited = false;
            // The timer is stopped only if it exists and is running, so a Reset before any error
            // display is harmless.
            if (this._errorTimer != null && this._errorTimer.Enabled)
            {
                this._errorTimer.Stop();
            }

            this.HasAnyTable = false;
            // HasRelatedTable is cleared only in query mode; in other modes it keeps its value.
            if (this.IsQueryMode)
            {
                this.HasRelatedTable = false;
            }

            this.EnableExportSelectedItems = false;
            this.EnableFinish = false;

            // Set to null when refreshing the database.
            this.SelectedColumn = null;

            if (this._selectedTables != null)
            {
                this._selectedTables.Clear();
            }

            // File connections skip the schema-tree reset entirely, so their tree items keep their
            // parents and states.
            if (this.ConnectionOption != ConnectionOption.File && this.SchemaInfoCollectionDetails != null)
            {
                this.SchemaInfoCollectionDetails.ForEach(i =>
                {
                    // The item whose key matches ExpressionKey keeps its parent and column state
                    // but is still refreshed and reported as removed.
                    if (!i.Key.Equals(this.ExpressionKey))
                    {
                        i.Parent = null;
                        // Each column's IsSelected and DataType is assigned its own value; nothing
                        // changes, but any setter logic runs again.
                        i.SchemaInfoCollection.ForEach(j => { j.IsSelected = j.IsSelected; j.DataType = j.DataType; });
                    }

                    // Refresh the tree-view.
                    bool isExpanded = i.IsExpanded;
                    // Collapsing and then expanding forces the tree node to rebuild, and the saved
                    // value puts the user's original expansion back.
                    i.IsExpanded = false;
                    i.IsExpanded = true;
                    i.IsExpanded = isExpanded;
                    
                    // The removal event is raised for every schema item, the expression item
                    // included.
                    this.OnItemRemoved(new SelectedTableEvents { SchemaInfo = i });
                });
            }

            this.TableSchemaViews.Clear();
            // Clearing the preview source empties the data preview along with the table views.
            this.DataPreviewViewModel.DataSource = null;
        }

        /// <summary>
        /// Dispose data view model
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            // SuppressFinalize keeps the runtime from finalizing this object after Dispose has
            // already released its resources.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose object
        /// </summary>
        /// <param name="disposing">Represents the dispose value</param>
        private void Dispose(bool disposing)
        {
            // With disposing false nothing is released; only the public Dispose passes true.
            if (disposing)
            {
                // Dispose the base objects.
                base.Dispose();

                // UnSubscribe the events
                this.IEventAggregator.GetEvent<ExpressionAddedEvents>().Unsubscribe(this.ExpressionAddSubscription);
                // Each subscription is removed by the token stored when it was made, so the
                // aggregator no longer calls into this disposed instance.
                this.IEventAggregator.GetEvent<ExpressionDeletedEvents>().Unsubscribe(this.ExpressionDeleteSubscription);
                this.IEventAggregator.GetEvent<ExpressionEditedEvents>().Unsubscribe(this.ExpressionEditSubscription);
                this.IEventAggregator.GetEvent<PubSubDataConnectionEvent>().Unsubscribe(this.DataConnectionToken);

                if (this.DataTableRelations != null)
                {
                    this.DataTableRelations.Dispose();
                    // Setting the reference to null after disposing means the null check skips it
                    // on a second Dispose call.
                    this.DataTableRelations = null;
                }

                if (this.mainWindowViewModel != null && this.mainWindowViewModel.EditedDataSourceNames != null)
                {
                    this.mainWindowViewModel.EditedDataSourceNames.Clear();
                    // The shared main-window list is emptied and dropped, so the main window sees
                    // no edited data source names afterwards.
                    this.mainWindowViewModel.EditedDataSourceNames = null;
                }

                if (this._selectedTables != null)
                {
                    this._selectedTables.Clear();
                    this._selectedTables = null;
                }

                if (this.SourceSchemaInformation != null)
                {
                    this.SourceSchemaInformation.Clear();
                }

                // For file connections the connection and schema provider are left undisposed; the
                // connection reference is kept even when it is disposed.
                if (this.DbConnection != null && this.DataEngine.ConnectionOption != ConnectionOption.File)
                {
                    this.DbConnection.Dispose();
                }

                if (this.SchemaProvider != null && this.DataEngine.ConnectionOption != ConnectionOption.File)
                {
                    this.SchemaProvider.Dispose();
                    this.SchemaProvider = null;
                }

                // Setting the commands to null drops the view model's references to them.
                this.FinishCommand = null;
                this.CancelCommand = null;
                this.DropCommand = null;
                this.RefreshCommand = null;
                this.EditConnectionCommand = null;
                this.EditJsonSchemaCommand = null;
                this.ServerModeCommand = null;
                this.AddFilterCommand = null;
                this.ExportAllCommand = null;
                this.LoadDataGrid = null;
                this.ExportSelectedItemsCommand = null;
                this.OpenExpressionEditorCommand = null;
                this.OpenTableRelationEditorCommand = null;
                this.SelectedColumn = null;
                if (this.TableSchemaViews != null)
                {
                    // The handler is removed before Clear, so clearing does not call back into
                    // this view model.
                    this.TableSchemaViews.CollectionChanged -= this.TableSchemaViews_CollectionChanged;
                    this.TableSchemaViews.Clear();
                    this.TableSchemaViews = null;
                }

                if (this.JoinEditor != null)
                {
                    // Unhooking Closed keeps the join editor window from holding a reference back
                    // to this view model.
                    this.JoinEditor.Closed -= this.JoinEditor_Closed;
                    this.JoinEditor = null;
                }

                // Dispose the data source wizard view model
                if (this.DataSourceWizardViewModel != null)
                {
                    this.DataSourceWizardViewModel.Dispose();
                    this.DataSourceWizardViewModel = null;
                }

                // Dispose the work book
                if (this.Workbook != null)
                {
                    // The workbook is closed before the engine that created it is disposed.
                    this.Workbook.Close();
                }

                // Dispose the excel engine.
                if (this.ExcelEngine != null)
                {
                    this.ExcelEngine.Dispose();
                }

                // Dispose the data preview window
                if (this.DataPreviewViewModel != null)
                {
                    // The preview view model is disposed last and then set to null, after the
                    // resources above have been released.
                    this.DataPreviewViewModel.Dispose();
                    this.DataPreviewViewModel = null;
                }
            }
        }

        /// <summary>
        /// Execute Table query
        /// </summary>
        /// <param name="populate">Represents the populate</param>
        /// <param name="filterColumn">Represents the Filter column</param>
        /// <param name="generatedQueryText">Represents the generated Query Text</param>
        /// <param name="tempConnectionString">Represents the temp connectionString</param>
        /// <param name="queryHelper">Represents the queryHelper</param>
        /// <returns> Returns Data Table</returns>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public Tuple<DataTable, string> ExecuteTableQuery(List<SchemaInfo> populate, List<FilterColumn> filterColumn, string generatedQueryText, string tempConnectionString, object queryHelper)
        {
            // The caller's schema, filters, query text and temporary connection string are
            // combined with this view model's engine, connection, relation and preview-row
            // settings, and the existing DbConnection is reused.
            var returnData = this.DataSourceDesignerService.ExecuteTableQuery(populate, filterColumn, this.DataEngine.ConnectionOption, this.ConnectionString, queryHelper, this.DataEngine.Parameters, this.ConnectionType, this.OdbcDbmsServerType, this.PreviewRowsCount, this.DataEngine.IsQueryMode, generatedQueryText, tempConnectionString, this.DbConnection, this.DataEngine.TableRelations, this.IsExtractMode, this.DataEngine.DashboardParameters);
            string log = returnData.Item2;
            // The service result is returned as a new tuple of the table and its log text, with
            // both items unchanged.
            return Tuple.Create(returnData.Item1, log);
        }
    }
}
