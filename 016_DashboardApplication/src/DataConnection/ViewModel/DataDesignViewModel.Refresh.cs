namespace DashboardApplication.DataConnection.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using DashboardApplication.CustomControls;
    using DashboardApplication.Localization;
    using DashboardApplication.ViewModel;
    using Syncfusion.Dashboard.Base.Data;

    /// <summary>
    /// The refresh of a file, ODBC, integrated database or Azure table storage data source: its
    /// schema is read again in the background while a waiting box that can abort it is shown.
    /// </summary>
    public partial class DataDesignViewModel : ViewModelBase, IDataDesignViewModel, IDisposable
    {
        /// <summary>
        /// Reloads the schema of a file data source (Excel, CSV, JSON, XER) in the background.
        /// </summary>
        private void RefreshExcelConnection()
        {
            SchemaRefresh refresh = this.BeginSchemaRefresh();
            refresh.alertBox.AbortButton.Click += refresh.CancelFileSchemaLoad;
            refresh.backGroundWorker.DoWork += refresh.LoadFileSchemaDoWork;
            refresh.backGroundWorker.RunWorkerCompleted += refresh.FileSchemaWorkerCompleted;
            this.StartSchemaRefresh(refresh);
        }

        /// <summary>
        /// Reloads the schema of an ODBC data source in the background.
        /// </summary>
        private void RefreshOdbcConnection()
        {
            SchemaRefresh refresh = this.BeginSchemaRefresh();
            refresh.alertBox.AbortButton.Click += refresh.CancelOdbcSchemaLoad;
            refresh.backGroundWorker.DoWork += refresh.LoadOdbcSchemaDoWork;
            refresh.backGroundWorker.RunWorkerCompleted += refresh.OdbcSchemaWorkerCompleted;
            this.StartSchemaRefresh(refresh);
        }

        /// <summary>
        /// Reloads the schema of an integrated (SQLite) database data source in the background.
        /// </summary>
        private void RefreshRdbConnection()
        {
            SchemaRefresh refresh = this.BeginSchemaRefresh();
            refresh.alertBox.AbortButton.Click += refresh.CancelRdbSchemaLoad;
            refresh.backGroundWorker.DoWork += refresh.LoadRdbSchemaDoWork;
            refresh.backGroundWorker.RunWorkerCompleted += refresh.RdbSchemaWorkerCompleted;
            this.StartSchemaRefresh(refresh);
        }

        /// <summary>
        /// Reloads the schema of an Azure table storage data source in the background.
        /// </summary>
        private void RefreshAzureConnection()
        {
            SchemaRefresh refresh = this.BeginSchemaRefresh();
            refresh.alertBox.AbortButton.Click += refresh.CancelAzureSchemaLoad;
            refresh.backGroundWorker.DoWork += refresh.LoadAzureSchemaDoWork;
            refresh.backGroundWorker.RunWorkerCompleted += refresh.AzureSchemaWorkerCompleted;
            this.StartSchemaRefresh(refresh);
        }

        /// <summary>
        /// Makes a worker that can be cancelled and its waiting box for a refresh. RefreshConnection,
        /// which starts these refreshes, has already stopped the source columns reacting and kept
        /// the tables in use (_addedTableSchema) to be laid out again.
        /// </summary>
        private SchemaRefresh BeginSchemaRefresh()
        {
            return new SchemaRefresh
            {
                viewModel = this,
                tabelSchenmaInfo = new List<SchemaInfo>(),
                backGroundWorker = new BackgroundWorker { WorkerSupportsCancellation = true },
                alertBox = new AlertBox
                {
                    WaitingText = ResourceWrapper.WaitingIndicatorSubtitleDataSourceConnect,
                    WaitingHeaderText = ResourceWrapper.WaitingIndicatorTitleDataSourceConnect,
                }
            };
        }

        /// <summary>
        /// Shows the waiting box and reads the schema of the connection string in the background;
        /// a failure to start is shown.
        /// </summary>
        private void StartSchemaRefresh(SchemaRefresh refresh)
        {
            try
            {
                refresh.alertBox.IsBusy = true;
                refresh.backGroundWorker.RunWorkerAsync(this.ConnectionString);
            }
            catch (Exception exception)
            {
                refresh.alertBox.IsBusy = false;
                this.WireEventsEnabled();
                ExceptionLog.WriteExceptionLog(exception);
                this.iAlertBoxService.Show(exception.Message, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
            }
        }

        /// <summary>
        /// Finds, in a reloaded integrated database schema, the entry that the stored schema
        /// details of the data source replace.
        /// </summary>
        internal bool IsSelectedSchema(SchemaInfo schema)
        {
            return schema.ColumnName == this.SelectedSchemaInfo.ColumnName;
        }

        /// <summary>
        /// The state of one background schema reload.
        /// </summary>
        private sealed partial class SchemaRefresh
        {
            /// <summary>
            /// The view model the schema is reloaded for.
            /// </summary>
            internal DataDesignViewModel viewModel;

            /// <summary>
            /// The schema read.
            /// </summary>
            internal List<SchemaInfo> tabelSchenmaInfo;

            /// <summary>
            /// The worker that reads the schema.
            /// </summary>
            internal BackgroundWorker backGroundWorker;

            /// <summary>
            /// The waiting box shown while the schema is read; its abort button cancels the worker.
            /// </summary>
            internal AlertBox alertBox;
        }

        /// <summary>
        /// Marks the new columns of the tables in use of a reloaded file schema.
        /// </summary>
        private sealed class NewColumnMarker
        {
            /// <summary>
            /// The reload the columns belong to.
            /// </summary>
            internal SchemaRefresh refresh;

            /// <summary>
            /// The selection a column takes when the table in use did not have it before.
            /// </summary>
            internal bool isnewcolumn;

            /// <summary>
            /// Gives each column that the earlier copy of a table in use does not hold the
            /// selection of new columns.
            /// </summary>
            internal void MarkNewColumns(SchemaInfo table)
            {
                SchemaInfo savedTable = this.refresh.viewModel._addedTableSchema.FirstOrDefault(saved => saved.Key == table.Key);
                if (savedTable == null)
                {
                    return;
                }

                foreach (SchemaInfo column in table.SchemaInfoCollection.Where(column => !savedTable.SchemaInfoCollection.Any(saved => saved.ColumnName == column.ColumnName)))
                {
                    column.IsSelected = this.isnewcolumn;
                }
            }
        }

        /// <summary>
        /// Finds a table chosen before in a reloaded file or integrated database schema.
        /// </summary>
        private sealed class SelectedTableMatch
        {
            /// <summary>
            /// The table chosen before.
            /// </summary>
            internal SchemaInfo table;

            /// <summary>
            /// Whether the schema entry is the table chosen before.
            /// </summary>
            internal bool IsSameTable(SchemaInfo schema)
            {
                return schema.Key == this.table.Key;
            }
        }

        /// <summary>
        /// The schema of a reloaded integrated database, kept in the view model on the UI thread.
        /// </summary>
        private sealed class RdbSchemaState
        {
            /// <summary>
            /// The reload the schema belongs to.
            /// </summary>
            internal SchemaRefresh refresh;

            /// <summary>
            /// The schema read.
            /// </summary>
            internal List<SchemaInfo> SchemaInfoCollection;

            /// <summary>
            /// Keeps the schema read in the view model.
            /// </summary>
            internal void RetainSchema()
            {
                this.refresh.viewModel.RetainTableSchema(this.SchemaInfoCollection);
            }
        }
    }
}
