/*
 * Copies data from file, JSON, REST, web page, CSV, Spark and XML-extract sources into a local
 * SQLite database, queries that database, and fills the data preview grid with the result.
 * GenerateSqliteDatabase resolves the table to copy through GetSelectedTableSchama and hands it to
 * the main window view model's MoveToSQLite. It then records the resulting connection string on
 * the DataEngine, and ExecuteSqliteData later queries through that same stored string.
 * SetDataGridItems turns a result table into grid columns whose captions and visibility come from
 * the schema collections, and SetGridVisibility summarises what is shown. Other members build
 * sp_executesql text, show progress text for Spark and CSV events, and manage the Prism
 * subscription used while a JSON schema is edited.
 */
using DashboardApplication.ViewModel;
using Prism.Events;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Data.Json;
using Syncfusion.Dashboard.Base.DataExtracter;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Shared;
using Syncfusion.XlsIO;
using System;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Text;
using System.Reflection;
using System.Windows.Data;
using Syncfusion.Server.Base.Encryption;
using DashboardApplication.DesignerLogManager;
using System.Xml.Linq;
using Syncfusion.Dashboard.Serialization;
namespace DashboardApplication.DataConnection.ViewModel
{
    public partial class DataDesignViewModel : ViewModelBase, IDataDesignViewModel, IDisposable
    {
        /// <summary>
        /// Copies the chosen source tables into a local SQLite database and returns its connection
        /// string. Only files (the wizard's File type: Excel, CSV, text, XER, JSON, copied as their
        /// extension reads), JSON, web data (REST), web page, CSV, Spark (Hive), ODBC on a Spark server and XML in
        /// extract mode take this path; for any other type the method returns an empty string and
        /// changes nothing.
        /// </summary>
        private string GenerateSqliteDatabase(CustomControls.AlertBox waitingBox)
        {
            // Stays empty when the connection type is not an extract type, or when no branch below
            // produces a string, as on a refresh where every entry is an expression; the caller
            // then receives an empty string.
            string liteConnectionString = string.Empty;

            if (this.ConnectionType == ConnectionProviderType.File || this.ConnectionType == ConnectionProviderType.JSON || this.ConnectionType == ConnectionProviderType.REST || this.ConnectionType == ConnectionProviderType.Webpage || this.ConnectionType == ConnectionProviderType.CSV || this.ConnectionType == ConnectionProviderType.Spark || ((this.ConnectionType == ConnectionProviderType.ODBC && OdbcDbmsServerType == OdbcDbmsType.Spark) || (this.ConnectionType == ConnectionProviderType.Xml && this.IsExtractMode)))
            {
                // Dispatcher.Invoke blocks until the UI thread has hidden the abort button and
                // marked the wait box busy, so abort is no longer offered once copying starts.
                System.Windows.Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                {
                    waitingBox.AbortButton.Visibility = System.Windows.Visibility.Collapsed;
                    waitingBox.IsBusy = true;
                }));
                // A generated database name is kept on the view model and reused on later calls,
                // so repeated extracts target the same database name.
                this.SqliteDBName = this.SqliteDBName ?? SQLiteExtracter.GenerateDBName();
                // The main window view model receives the same connection type, extract flag and
                // ODBC server type before MoveToSQLite is called on it.
                this.mainWindowViewModel.ConnectionProviderType = this.ConnectionType;
                this.mainWindowViewModel.IsExtractMode = this.IsExtractMode;
                this.mainWindowViewModel.OdbcDbmsServerType = this.OdbcDbmsServerType;
                var selectedSchema = this.GetSelectedTableSchama();
                // With nothing usable selected in the tree, a source holding exactly one table
                // still has that table to copy; with two or more, selectedSchema stays null and
                // the non-refresh path copies nothing.
                if (selectedSchema == null && this.SourceSchemaInformation.Count == 1)
                {
                    selectedSchema = this.SourceSchemaInformation.FirstOrDefault();
                }
                // A refresh re-copies every entry of SchemaInfoCollectionDetails, not only the
                // selected table; the returned string is the one from the last non-expression
                // entry.
                if (this.IsRefresh && this.SourceSchemaInformation.Count > 0)
                {
                    for (var i = 0; i < this.SchemaInfoCollectionDetails.Count; i++)
                    {
                        if (!this.SchemaInfoCollectionDetails[i].IsExpression)
                        {
                            this.SqliteDBName = this.SqliteDBName ?? SQLiteExtracter.GenerateDBName();
                            // The file path from ConnectionParameters is the source only when the
                            // engine type is not CSV, XML or ODBC and the wizard type is not
                            // Spark; those types pass the connection string instead. IsRefresh is
                            // always true inside this branch, so that part of the test repeats the
                            // branch condition.
                            liteConnectionString = this.mainWindowViewModel.MoveToSQLite(this.IsRefresh && this.ConnectionParameters != null && this.DataEngine.ConnectionType != ConnectionProviderType.CSV && this.DataEngine.ConnectionType != ConnectionProviderType.Xml &&
                                this.DataEngine.ConnectionType != ConnectionProviderType.ODBC && this.ConnectionType != ConnectionProviderType.Spark ?
                                this.ConnectionParameters.FilePath : this.ConnectionString, this.Workbook, this.SchemaInfoCollectionDetails[i],
                                this.ConnectionType, this.SqliteDBName, this.DataEngine.JsonDataInfo, this.DataEngine.WebResourceInformation != null ? this.DataEngine.WebResourceInformation.IsCsvContent : false, this.DataEngine.WebResourceInformation != null ? this.DataEngine.WebResourceInformation.CsvString : null,
                                this.IsLoadAllData, (this.ConnectionParameters.Separator));
                        }
                        // Drops initial filters whose column no longer exists in any table after
                        // the refresh; the pruning runs again on every pass of the outer loop.
                        if (this.InitialFilterList != null)
                        {
                            // Iterating a copy lets filters be removed from InitialFilterList
                            // without modifying the list being enumerated, which would make
                            // List.ForEach throw.
                            List<FilterColumn> initialFilterlist = new List<FilterColumn>();
                            this.InitialFilterList.ForEach(j =>
                            {
                                initialFilterlist.Add(j);
                            });
                            initialFilterlist.ForEach(filter =>
                            {
                                // checkTable becomes 1 if any column of any table has the filter's
                                // column name, or if the filter's top-N measure equals a table's
                                // UniqueColumnName; a filter on Region survives while any table
                                // still has a Region column.
                                var checkTable = 0;
                                this.SchemaInfoCollectionDetails.ForEach(j =>
                                {
                                    j.SchemaInfoCollection.ForEach(k =>
                                    {
                                        if (k.ColumnName == filter.ColumnInfo.ColumnName)
                                        {
                                            checkTable = 1;
                                        }
                                        else if (filter.TopProperties != null && filter.TopProperties.TopMeasureName == j.UniqueColumnName)
                                        {
                                            checkTable = 1;
                                        }
                                    });
                                });
                                if (checkTable == 0)
                                {
                                    this.InitialFilterList.Remove(filter);
                                }
                            });
                        }
                    }
                }
                else
                {
                    if (selectedSchema != null)
                    {
                        // A reconnect without a new upload copies each selected table in turn.
                        // IsReconnect is true inside this branch, so the ternary always calls
                        // MoveToSQLite, and the result is the string from the last table.
                        if ((!this.CanUploadFile && this.IsReconnect))
                        {
                            foreach (var selectedTable in this.SelectedTables)
                            {
                                liteConnectionString = this.IsReconnect ? this.mainWindowViewModel.MoveToSQLite(this.IsRefresh && this.ConnectionParameters != null ?
                                this.ConnectionParameters.FilePath : this.ConnectionString, this.Workbook, selectedTable,
                                this.ConnectionType, this.SqliteDBName, this.JsonDataInfo, this.DataEngine.WebResourceInformation != null ? this.DataEngine.WebResourceInformation.IsCsvContent : false, this.DataEngine.WebResourceInformation != null ? this.DataEngine.WebResourceInformation.CsvString : null,
                                this.IsLoadAllData, (this.ConnectionParameters.Separator)) : this.DataEngine.InternalConnectionString;
                            }
                        }
                        else
                        {
                            // With an upload, the selected table is copied; otherwise the engine's
                            // existing internal connection string is reused. Either value is kept
                            // in TempConnectionStringForJoinTable.
                            liteConnectionString = this.CanUploadFile ? this.mainWindowViewModel.MoveToSQLite(this.IsRefresh && this.ConnectionParameters != null ? this.ConnectionParameters.FilePath : this.ConnectionString,
                        this.Workbook, selectedSchema, this.ConnectionType, this.SqliteDBName, this.JsonDataInfo, this.DataEngine.WebResourceInformation != null ? this.DataEngine.WebResourceInformation.IsCsvContent : false, this.DataEngine.WebResourceInformation != null ? this.DataEngine.WebResourceInformation.CsvString : null,
                            this.IsLoadAllData, (this.ConnectionParameters.Separator)) : this.DataEngine.InternalConnectionString;
                            this.TempConnectionStringForJoinTable = liteConnectionString;
                        }
                    }
                }

                // The extract holds the table under its own name (a Hive table's key also names its database).
                this.DataEngine.TableName = this.CanUploadFile ? (this.DataEngine.OriginalSchemaInfoCollection[0].TableName ?? this.DataEngine.OriginalSchemaInfoCollection[0].Key) : (string.IsNullOrEmpty(this.DataEngine.TableName) ? this.DataEngine.OriginalSchemaInfoCollection[0].Key : this.DataEngine.TableName);
                // The first original schema's key is overwritten with the table name just chosen,
                // so both hold the same value afterwards.
                if (this.DataEngine.OriginalSchemaInfoCollection.Count > 0)
                {
                    this.DataEngine.OriginalSchemaInfoCollection[0].Key = this.DataEngine.TableName;
                }
                // Only an upload or a reconnect replaces the engine's internal connection string.
                // Otherwise the current value is kept and passed on again, so
                // SetInternalConnectionDetails always receives the engine's value.
                this.DataEngine.InternalConnectionString = (this.CanUploadFile || IsReconnect) ? liteConnectionString : this.DataEngine.InternalConnectionString;
                this.SetInternalConnectionDetails(this.DataEngine.InternalConnectionString);
            }
            return liteConnectionString;
        }

        /// <summary>
        /// Runs a query against the SQLite extract and returns the table the query produces; that
        /// table replaces whatever was passed in as dataTable.
        /// </summary>
        private DataTable ExecuteSqliteData(DataTable dataTable, string tableQuery, string _tempConnectionString)
        {
            // Without an upload and without an explicit connection string, the query falls back to
            // the engine's stored SQLite connection. During an upload, an empty string is passed
            // on unchanged.
            if (!this.CanUploadFile && string.IsNullOrEmpty(_tempConnectionString) && !string.IsNullOrEmpty(this.DataEngine.InternalConnectionString))
            {
                _tempConnectionString = this.DataEngine.InternalConnectionString;
            }
            var sqliteProvider = new SchemaProvider(_tempConnectionString, ConnectionProviderType.SQLite);
            // The string used is written back to the engine before the query runs, so the internal
            // connection details follow the database that was last queried.
            this.DataEngine.InternalConnectionString = _tempConnectionString;
            this.SetInternalConnectionDetails(this.DataEngine.InternalConnectionString);
            dataTable = sqliteProvider.ExecuteQuery(tableQuery);
            return dataTable;
        }

        private string GetParameterizedQuery(string Query)
        {
            int param = 1;
            StringBuilder query = new StringBuilder();
            query.Append("exec sp_executesql N' ");
            // Single quotes are doubled because the whole query sits inside an N-quoted literal;
            // for example, where Name = 'x' becomes where Name = ''x''.
            query.Append(Query.Replace("'", "''"));
            query.Append("',N'");
            // param only decides whether a comma precedes an entry. Both loops walk
            // QueryParameters in the same order, so the declarations and the assignments line up.
            foreach (var item in QueryParameters)
            {
                if (param > 1)
                {
                    query.Append(", ");
                }
                // TrimStart followed by a single @ prefix yields @Id whether the parameter is
                // stored as Id, @Id or @@Id.
                query.Append("@" + item.Name.TrimStart('@') + " " + GetSqlDataType(item.DataType));
                param++;
            }
            query.Append("'");
            param = 1;
            query.Append(", ");
            foreach (var item in QueryParameters)
            {
                if (param > 1)
                {
                    query.Append(", ");
                }
                query.Append("@" + item.Name.TrimStart('@') + " = ");
                // Values of parameters whose type maps to String are always quoted, even when they
                // look numeric. Other types go through GetParameterValueLiteral, and an empty
                // value becomes a bare null.
                if (GetSqlDataType(item.DataType) == "String")
                {
                    query.Append("N'" + (string.IsNullOrEmpty(item.Value) ? "null" : item.Value.Replace("'", "''")) + "'");
                }
                else
                {
                    query.Append((string.IsNullOrEmpty(item.Value) ? "null" : GetParameterValueLiteral(item.Value)));
                }
                param++;
            }

            return query.ToString();
        }

        private static string GetParameterValueLiteral(string value)
        {
            // Text that parses under invariant culture with NumberStyles.Float (sign, decimal
            // point, exponent, surrounding spaces) is returned unquoted, such as -12.5 or 1e3.
            // Anything else becomes an N-quoted string with doubled quotes, so O'Neil gives
            // N'O''Neil'. This includes 1,000, because Float rejects group separators.
            decimal number;
            if (decimal.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                return value;
            }

            return "N'" + value.Replace("'", "''") + "'";
        }

        /// <summary>
        /// Renames result columns back to their schema UniqueColumnName. A schema column is matched
        /// by its Caption when its unique name is longer than 30 characters, and by the unique name
        /// otherwise. For example, a 40-character unique name captioned Sales matches the result
        /// column Sales, which is then renamed to the 40-character name. Unmatched columns keep
        /// their names, and when several tables match, the last one wins.
        /// </summary>
        private static DataTable SetTableColumnName(DataTable dataTable, List<SchemaInfo> tempSchemaInfoCollection)
        {
            foreach (System.Data.DataColumn column in dataTable.Columns)
            {
                tempSchemaInfoCollection.ForEach(tableSchema =>
                {
                    var schemaInfo = tableSchema.SchemaInfoCollection.Find(columnSchema =>
                    {
                        return (columnSchema.UniqueColumnName.Length > 30 ? columnSchema.Caption : columnSchema.UniqueColumnName) == column.ColumnName;
                    });
                    if (schemaInfo != null)
                        column.ColumnName = schemaInfo.UniqueColumnName;
                });
            }
            return dataTable;
        }

        /// <summary>
        /// Handles the SparkTableUploading event of the DataDesignViewModel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void DataDesignViewModel_SparkTableUploading(object sender, EventArgs e)
        {
            // Dispatcher.Invoke waits until the UI thread has applied the waiting text at
            // Background priority.
            System.Windows.Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
            {
                this.DataPreviewViewModel.WaitingText = DashboardApplication.Localization.ResourceWrapper.DataDesignViewModelDataDesignViewModelSparkTableUploading;
            }));
        }

        /// <summary>
        /// Handles the SparkTableMoving event of the DataDesignViewModel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void DataDesignViewModel_SparkTableMoving(object sender, EventArgs e)
        {
            // Uses the same marshalling as the uploading handler; only the message differs.
            System.Windows.Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
            {
                this.DataPreviewViewModel.WaitingText = DashboardApplication.Localization.ResourceWrapper.DataDesignViewModelDataDesignViewModelSparkTableMovingCreatingTablesInSpark;
            }));
        }

        /// <summary>
        /// Handles the CSVCreating event of the DataDesignViewModel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void DataDesignViewModel_CSVCreating(object sender, EventArgs e)
        {
            // The CSV message replaces any Spark progress text still shown, since all three
            // handlers write the same WaitingText property.
            System.Windows.Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
            {
                this.DataPreviewViewModel.WaitingText = DashboardApplication.Localization.ResourceWrapper.DataDesignViewModelDataDesignViewModelCsvCreatingCreatingCsv;
            }));
        }

        /// <summary>
        /// Resolves the table to copy. An XML extract in query mode takes the first non-expression
        /// original schema. Otherwise the tree selection counts only when it is a table node, or a
        /// column whose parent is a table, in which case the parent is returned; XML extracts also
        /// accept VIEW nodes. Any other node, or no selection, yields null.
        /// </summary>
        private SchemaInfo GetSelectedTableSchama()
        {
            if (this.IsQueryMode && this.ConnectionType == ConnectionProviderType.Xml && this.IsExtractMode)
            {
                return this.DataEngine.OriginalSchemaInfoCollection.FirstOrDefault(i => !i.IsExpression);
            }

            SchemaInfo selectedSchemaInfo = null;
            if (this.SelectedSchemaInfo != null)
            {
                if (this.ConnectionType == ConnectionProviderType.Xml && this.IsExtractMode)
                {
                    if (this.SelectedSchemaInfo.TreeNodeType == NodeType.TABLE || this.SelectedSchemaInfo.TreeNodeType == NodeType.VIEW)
                    {
                        selectedSchemaInfo = this.SelectedSchemaInfo;
                    }
                    else if ((this.SelectedSchemaInfo.TreeNodeType == NodeType.TABLECOLUMN) && this.SelectedSchemaInfo.Parent != null && (this.SelectedSchemaInfo.Parent.TreeNodeType == NodeType.TABLE || this.SelectedSchemaInfo.Parent.TreeNodeType == NodeType.VIEW))
                    {
                        selectedSchemaInfo = this.SelectedSchemaInfo.Parent;
                    }
                }
                else
                {
                    if (this.SelectedSchemaInfo.TreeNodeType == NodeType.TABLE)
                    {
                        selectedSchemaInfo = this.SelectedSchemaInfo;
                    }
                    else if ((this.SelectedSchemaInfo.TreeNodeType == NodeType.TABLECOLUMN) && this.SelectedSchemaInfo.Parent != null && this.SelectedSchemaInfo.Parent.TreeNodeType == NodeType.TABLE)
                    {
                        selectedSchemaInfo = this.SelectedSchemaInfo.Parent;
                    }
                }
            }
            return selectedSchemaInfo;
        }

        /// <summary>
        /// Sets the data grid items.
        /// </summary>
        /// <param name="resultantDt">The resultant dt.</param>
        internal void SetDataGridItems(System.Data.DataTable resultantDt)
        {
            // A non-empty result is copied into a new DataTable with the same column names, types
            // and captions and the invariant locale, so the preview holds its own table. An empty
            // result is shown exactly as passed in.
            if (resultantDt.Rows.Count != 0)
            {
                var dataSource = new System.Data.DataTable();
                foreach (System.Data.DataColumn item in resultantDt.Columns)
                {
                    dataSource.Columns.Add(new System.Data.DataColumn { ColumnName = item.ColumnName, DataType = item.DataType, Caption = item.Caption });
                }
                for (int i = 0; i < resultantDt.Rows.Count; i++)
                {
                    System.Data.DataRow row = resultantDt.Rows[i];
                    dataSource.Rows.Add(row.ItemArray);
                }
                dataSource.Locale = CultureInfo.InvariantCulture;
                this.DataPreviewViewModel.DataSource = dataSource;
            }
            else
            {
                this.DataPreviewViewModel.DataSource = resultantDt;
            }
            // Grid columns are rebuilt on the UI thread, and Invoke returns only after all of them
            // are in place.
            System.Windows.Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
            {
                this.DataPreviewViewModel.GridColumns.Clear();
                if (this.DataPreviewViewModel.DataSource != null)
                {
                    foreach (DataColumn column in this.DataPreviewViewModel.DataSource.Columns)
                    {
                        var uniqueColumnName = column.ColumnName;
                        var columnCaption = column.ColumnName;
                        // isHidden takes the matching schema column's IsSelected, and the grid
                        // column gets IsHidden = !isHidden. A column is therefore shown only when
                        // a selected schema column has that caption; columns matching no caption
                        // keep false and are hidden.
                        var isHidden = false;
                        if (this.SchemaInfoCollectionDetails != null)
                        {
                            // The data column name is compared with schema Captions. The header
                            // falls back to the raw column name when nothing matches, and when
                            // several tables match, the last one decides.
                            this.SchemaInfoCollectionDetails.ForEach(tableSchema =>
                            {
                                var schemaInfo = tableSchema.SchemaInfoCollection.Find(columnSchema =>
                                {
                                    return columnSchema.Caption == uniqueColumnName;
                                });
                                if (schemaInfo != null)
                                {
                                    columnCaption = schemaInfo.Caption;
                                    isHidden = schemaInfo.IsSelected;
                                }
                            });
                        }

                        Binding binding = new Binding();
                        // The bracketed path indexes each row by column name, so the binding reads
                        // the cell for that column.
                        binding.Path = new PropertyPath("[" + uniqueColumnName + "]");
                        // Date columns use the current culture's short date and short time
                        // patterns joined by a space, for example M/d/yyyy h:mm tt under en-US.
                        if (column.DataType == typeof(DateTime))
                        {
                            this.DataPreviewViewModel.GridColumns.Add(new GridDateTimeColumn()
                            {
                                AllowNullValue = true,
                                AllowEditing = false,
                                HeaderText = columnCaption,
                                MappingName = uniqueColumnName,
                                MinimumWidth = 50,
                                DisplayBinding = binding,
                                ValueBinding = binding,
                                IsHidden = !isHidden,
                                UseBindingValue = true,
                                Pattern = Syncfusion.Windows.Shared.DateTimePattern.CustomPattern,
                                CustomPattern = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern,
                                TextAlignment = (CommonConstants.IsNumeric(column.DataType)) ? System.Windows.TextAlignment.Right : System.Windows.TextAlignment.Left
                            });
                        }
                        else if (column.DataType == typeof(byte[]))
                        {
                            // Binary values go through DisplayHexVauleConverter with
                            // UseBindingValue false, unlike the other column kinds, and long
                            // values are trimmed with an ellipsis.
                            Binding binding1 = new Binding()
                            {
                                Converter = new DisplayHexVauleConverter()
                            };
                            binding1.Path = new PropertyPath("[" + uniqueColumnName + "]");
                            this.DataPreviewViewModel.GridColumns.Add(new GridTextColumn()
                            {
                                AllowEditing = false,
                                HeaderText = columnCaption,
                                MappingName = uniqueColumnName,
                                MinimumWidth = 50,
                                IsHidden = !isHidden,
                                DisplayBinding = binding1,
                                ValueBinding = binding1,
                                UseBindingValue = false,
                                TextTrimming = TextTrimming.CharacterEllipsis
                            });
                        }
                        else
                        {
                            // Every other type becomes a read-only text column, right-aligned when
                            // CommonConstants.IsNumeric accepts its type.
                            this.DataPreviewViewModel.GridColumns.Add(new GridTextColumn()
                            {
                                AllowEditing = false,
                                HeaderText = columnCaption,
                                MappingName = uniqueColumnName,
                                MinimumWidth = 50,
                                IsHidden = !isHidden,
                                DisplayBinding = binding,
                                ValueBinding = binding,
                                UseBindingValue = true,
                                TextAlignment = (CommonConstants.IsNumeric(column.DataType)) ? System.Windows.TextAlignment.Right : System.Windows.TextAlignment.Left
                            });
                        }
                    }
                    var tempSchemas = new List<SchemaInfo>();
                    this.SchemaInfoCollectionDetails.ToList().ForEach(i => { tempSchemas.AddRange(i.SchemaInfoCollection.Where(item => !item.IsSelected)); });
                    // set visiblity for empty page
                    if (this.DataPreviewViewModel.DataSource.Rows.Count == 0)
                    {
                        // The no-record message is visible exactly when the preview table has no
                        // rows.
                        this.DataPreviewViewModel.ShowNoRecordMessage = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        this.DataPreviewViewModel.ShowNoRecordMessage = Visibility.Collapsed;
                    }
                    // Set visiblity to overlay
                    this.ShowLoadingOverlay = Visibility.Collapsed;
                    (System.Windows.Application.Current.MainWindow as DashboardApplication.MainWindow).EnableLightBoxEffect = false;
                    // Filtering starts from the full preview; both properties refer to the same
                    // DataTable.
                    this.DataPreviewViewModel.FilteredDataSource = this.DataPreviewViewModel.DataSource;
                    // Fetching 100 rows, for example, shows 100 followed by the localized
                    // rows-retrieved text.
                    this.DataPreviewViewModel.SelectedRows = this.DataPreviewViewModel.DataSource.Rows.Count + " " + DashboardApplication.Localization.ResourceWrapper.DataPreviewRowsRetrieved;
                    // The load option stays visible only when not loading all rows and exactly 100
                    // rows came back; 99 or 101 rows hide it.
                    this.DataPreviewViewModel.HideLoadOption = this.IsLoadAllRows || this.DataPreviewViewModel.DataSource.Rows.Count != 100;
                }
            }));
        }

        public Visibility ShowDataPreview
        {
            get
            {
                return _showDataPreview;
            }

            set
            {
                _showDataPreview = value;
                // Change notification is raised on every set, even when the value does not change.
                OnPropertyChanged("ShowDataPreview");
            }
        }

        internal void SetGridVisibility()
        {
            System.Windows.Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
            {
                // Counts the rows of FilteredDataSource and only the columns that are not hidden,
                // giving text such as Rows: 250,  Columns: 4. It relies on FilteredDataSource and
                // GridColumns being set as SetDataGridItems leaves them.
                this.TableInformation = "Rows: " + this.DataPreviewViewModel.FilteredDataSource.Rows.Count + ",  Columns: " + this.DataPreviewViewModel.GridColumns.Count(i => !i.IsHidden);
                // All returns true for an empty column list, so a grid with no columns also
                // collapses the preview.
                this.ShowDataPreview = this.DataPreviewViewModel.GridColumns.All(i => i.IsHidden) ? Visibility.Collapsed : Visibility.Visible;
            }));
        }

        private void EditDataConnection(object commandParameter)
        {
            EventLogger.LogEvent("Edit data connection selected", EventLogger.Module.DashboardDesign);
            // EditJsonSchema calls the same method with true after subscribing to the completion
            // event.
            this.EditSourceConnection(false);
        }

        private void EditJsonSchema(object commandParameter)
        {
            EventLogger.LogEvent("Edit Json Schema selected", EventLogger.Module.DashboardDesign);
            // Subscribing before EditSourceConnection runs ensures that a completion published
            // while the editor is open, or synchronously inside it, reaches
            // EditJsonSchemaCompleted. The token is kept so that handler can unsubscribe.
            this.editJsonSchemaToken = this.IEventAggregator.GetEvent<EditJsonSchemaEvent>().Subscribe(this.EditJsonSchemaCompleted);
            this.EditSourceConnection(true);
        }

        private void EditJsonSchemaCompleted(object sender)
        {
            // Senders of other types skip the wizard reset but still run both unsubscribes below.
            var tempViewModel = sender as DataSourceWizardViewModel;
            if (tempViewModel != null)
            {
                tempViewModel.IsClose = true;
                tempViewModel.IsEditingJsonSchemaOnly = false;
            }

            // Clearing the token after unsubscribing turns a repeated completion into a no-op here
            // and lets the next EditJsonSchema subscribe afresh.
            if (this.editJsonSchemaToken != null)
            {
                this.IEventAggregator.GetEvent<EditJsonSchemaEvent>().Unsubscribe(this.editJsonSchemaToken);
                this.editJsonSchemaToken = null;
            }

            // The Contains check limits the unsubscribe to a data connection token that is still
            // registered; the token itself is left as it is.
            if (DataConnectionToken != null && this.IEventAggregator.GetEvent<PubSubDataConnectionEvent>().Contains(DataConnectionToken))
            {
                this.IEventAggregator.GetEvent<PubSubDataConnectionEvent>().Unsubscribe(DataConnectionToken);
            }
        }
    }
}
