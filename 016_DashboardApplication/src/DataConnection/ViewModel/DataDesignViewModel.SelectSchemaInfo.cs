/*
 * Handles selecting a schema node in the data design view. It first rebuilds column information:
 * for the first selected table's schema entries, and for every table that GetAllTables returns for
 * the node. It then calls PerformUpdate depending on the connection provider and clears the
 * table-properties grid. When nothing is selected and exactly one schema entry exists, it loads a
 * preview into DataTableGridHelper and returns the existing query table headers. Every other path
 * returns null, after calling OnTableSelect once or twice unless IsCheckin stops it first.
 */
using DashboardApplication.CustomControls;
using DashboardApplication.Views;
using DashboardApplication.ViewModel;
using Microsoft.AnalysisServices.AdomdClient;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.DataSources;
using Syncfusion.Dashboard.Linq.Base;
using Syncfusion.Dashboard.Serialization;
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Windows;
using Npgsql;
using DashboardApplication.Modules;

namespace DashboardApplication.DataConnection.ViewModel
{
    public partial class DataDesignViewModel : ViewModelBase, IDisposable, IDataDesignViewModel
    {
        #region Commands Method

        #region Null Commmand

        /// <summary>
        /// SelectSchemaInfo Command.
        /// </summary>
        /// <param name="arg">The arg.</param>
        /// <returns>System.Collections.Generic.List`1[System.String].</returns>
        private List<string> SelectSchemaInfo(SchemaInfo arg)
        {
            var newSchemaCollections = new List<SchemaInfo>();
            foreach (var item in TableSchemaCollection)
            {
                newSchemaCollections.Add((SchemaInfo)item.Clone());
            }

            // Headers of the tables already in the existing designer's query; only the
            // single-schema preview path returns them.
            var tableNames = new List<string>();
            foreach (var item in ExistingDataDesigner.DataSource.Query.Tables)
            {
                tableNames.Add(item.Header);
            }
            bool isExpression = false;
            // The first selected table, or null when nothing is selected; the preview step
            // reassigns it.
            var i = SelectedTables.FirstOrDefault();

            if (i != null)
            {
                // An exact type match, so a subclass of SchemeInformation does not enter this
                // branch.
                if (i.TableInformation.GetType() == typeof(SchemeInformation))
                {
                    foreach (var sc in i.TableInformation as SchemeInformation)
                    {
                        // Null Fields counts as having no expression, and the flag is recomputed
                        // for each schema entry.
                        isExpression = sc.Fields != null ? sc.Fields.Any(fields => fields.IsExpression) : false;
                        if (isExpression == false)
                        {
                            // Fields are kept only when at least one is an expression field;
                            // otherwise they are cleared before the column info is generated for
                            // this schema entry.
                            sc.Fields = null;
                        }
                        // The table is local and is not read again here, so the call's effect has
                        // to come through its other arguments.
                        DataTable datatablecolumns = new DataTable();
                        datatablecolumns.TableName = "Table Columns";
                        SchemaInfo.GenerateTableColumnInfo(datatablecolumns, sc, NodeType.Schema, NewConnectionType, NewSelectedDBMSType, SelectedTables);
                    }
                }
            }


            var newSchemaInfoCollections = new List<SchemaInfo>();
            foreach (var item in SchemaInfoCollection)
            {
                newSchemaInfoCollections.Add(item);
            }

            // An empty schema info collection marks every child of the clicked node as selected.
            if (newSchemaInfoCollections.Count == 0)
            {
                arg.SchemaInfoCollection.ForEach(items => items.IsSelected = true);
            }

            ConnectionProviderType newConnectionType = NewConnectionType;
            string newConnectionString = NewConnectionString;
            DataTable datatablecolumns1;
            // Each branch below runs the same column-generation loop under the same condition: no
            // selected table header contains "Table", or the schema info collection is empty.
            if (NewConnectionType != ConnectionProviderType.ODBC)
            {

                if (i != null && i.TableInformation.GetType() == typeof(SpreadsheetInformation))
                {
                    if (SelectedTables.All(e => !e.Header.Contains("Table")) || newSchemaInfoCollections.Count == 0)
                    {

                        // ToList takes a snapshot, so the loop walks a fixed list while column
                        // info is generated for each table.
                        foreach (var j in GetAllTables(arg).ToList())
                        {
                            datatablecolumns1 = new DataTable();
                            datatablecolumns1.TableName = "Table Columns";
                            SchemaInfo.GenerateTableColumnInfo(datatablecolumns1, j, NodeType.Table, newConnectionType, NewSelectedDBMSType, SelectedTables);
                        }

                    }

                }
                else if (SelectedTables.All(e => !e.Header.Contains("Table")) || newSchemaInfoCollections.Count == 0)
                {

                    foreach (var j in GetAllTables(arg).ToList())
                    {
                        datatablecolumns1 = new DataTable();
                        datatablecolumns1.TableName = "Table Columns";
                        SchemaInfo.GenerateTableColumnInfo(datatablecolumns1, j, NodeType.Table, newConnectionType, NewSelectedDBMSType, SelectedTables);
                    }
                }
            }
            else
            {
                if (SelectedTables.All(e => !e.Header.Contains("Table")) || newSchemaInfoCollections.Count == 0)
                {

                    foreach (var j in GetAllTables(arg).ToList())
                    {
                        datatablecolumns1 = new DataTable();
                        datatablecolumns1.TableName = "Table Columns";
                        SchemaInfo.GenerateTableColumnInfo(datatablecolumns1, j, NodeType.Table, newConnectionType, NewSelectedDBMSType, SelectedTables);
                    }
                }


            }

            // Any provider except ODBC gets an update here.
            if (NewConnectionType != ConnectionProviderType.ODBC)
            {
                if (PerformUpdate != null)
                {
                    PerformUpdate();
                }
            }

            // The grid's bound table is emptied in place before any preview is bound.
            DataTable table = this.TableProperties.DataSource as DataTable;
            table.Rows.Clear();
            // Providers outside this list, and not ODBC, reach PerformUpdate a second time; OData,
            // for example, is updated once above and again here.
            if ((NewConnectionType != ConnectionProviderType.MsOleDB &&
                 NewConnectionType != ConnectionProviderType.MsSql &&
                 NewConnectionType != ConnectionProviderType.MySQL &&
                 NewConnectionType != ConnectionProviderType.PostgreSQL &&
                 NewConnectionType != ConnectionProviderType.SQLite &&
                 NewConnectionType != ConnectionProviderType.JSON &&
                 NewConnectionType != ConnectionProviderType.XML &&
                 NewConnectionType != ConnectionProviderType.XLSX &&
                 NewConnectionType != ConnectionProviderType.XLS) &&
                 NewConnectionType != ConnectionProviderType.ODBC)
            {
                if (PerformUpdate != null)
                {
                    PerformUpdate();
                }
            }
            // A preview is loaded only when no table is selected and exactly one schema entry
            // exists.
            if (this.SelectedTables.Count == 0)
            {
                if (this.TableSchemaCollection.Count == 1)
                {
                    try
                    {
                        // Picks the first Table-type entry; with a single entry of another type,
                        // the schema stays null.
                        i = this.TableSchemaCollection.Where(v => v.TableType == TableType.Table).Select(s => s).FirstOrDefault();
                        ClientDataProvider dataProvider = DataProvider;
                        // Works on a clone so that setting IsContinous does not alter the entry
                        // held in the collection.
                        SchemaInfo schema = i != null ? i.Clone() as SchemaInfo : null;
                        if (schema != null)
                        {
                            schema.IsContinous = false;
                        }
                        // A cached preview with more than two columns, or one from a different
                        // table, is discarded so it is not shown for this schema.
                        if (DataTableGridHelper.DataTable != null && DataTableGridHelper.DataTable.Columns.Count > 2)
                        {
                            DataTableGridHelper.DataTable = null;
                        }
                        if (schema != null && DataTableGridHelper.Table.Header != schema.TableInformation.Header)
                        {
                            DataTableGridHelper.DataTable = null;
                        }
                        // When Synchronize is set, no data is loaded and the grid is not rebound;
                        // only a surviving cached table lets the method return the headers.
                        if (!Synchronize)
                        {
                            new DataUtils().GetPartialData(DataProvider, schema, DataCount);
                        }

                        // If the load left no data, the method stops without reaching
                        // OnTableSelect.
                        if (DataTableGridHelper.DataTable == null)
                        {
                            return null;
                        }
                        if (!Synchronize)
                        {
                            if (NewConnectionType == ConnectionProviderType.ODBC || NewConnectionType == ConnectionProviderType.OData)
                            {
                                // ODBC and OData previews are capped at the first 100 rows;
                                // CopyToDataTable throws on an empty source, and the catch below
                                // reports that.
                                TableProperties.DataSource = DataTableGridHelper.DataTable.AsEnumerable().Take(100).CopyToDataTable();
                            }
                            else
                            {
                                TableProperties.DataSource = DataTableGridHelper.DataTable;
                            }
                        }

                        return tableNames;
                    }


                    catch (Exception ex)
                    {
                        // Any failure in the preview step is shown to the user as a notification,
                        // and the method returns null.
                        STNotification stNotification = new STNotification();
                        stNotification.Title = Reasources.Error;
                        stNotification.Message = ex.Message;
                        // NaN width and height let WPF size the notification to its content.
                        stNotification.Width = Double.NaN;
                        stNotification.Height = Double.NaN;
                        stNotification.ImageForeground = System.Windows.Application.Current.Resources["AppButtonColor"] as System.Windows.Media.Brush;
                        stNotification.Show();
                        return null;

                    }
                }
                else
                {
                    // Rebinds the now-empty table so the properties grid shows no rows.
                    TableProperties.DataSource = table;
                    TableProperties.Update();
                }
            }
            // Check-in mode returns before the table-selection handler runs.
            if (IsCheckin)
            {
                return null;
            }
            OnTableSelect(arg);
            // Joins whose first table matches the node's caption.
            var existingJoin = JoinCollection.Where(item => item.FirstTable.Equals(arg.Caption)).ToArray();

            // When loading from a scheme with no such join, OnTableSelect runs once; in every
            // other case it runs a second time below.
            if (LoadFromScheme && existingJoin.Length.Equals(0))
            {
                return null;
            }

            OnTableSelect(arg);

            return null;
        }

        #endregion Null Commmand
        #endregion
    }
}
