/*
 * Rebuilds the data-design view model when a data source is edited or reconnected.
 * ResetDataDesignWithoutRetainingSchemaInformation copies connection settings and schema lists
 * from the wizard view model, clears the design view on reconnect, and strips this source out of
 * the shared data-blending join relations. ResetDataDesignWithRetainingSchemaInformation prunes
 * report columns, rows and calculations whose fields are no longer in the refreshed schema, then
 * writes the engine and connection properties back into the wizard's dictionary under the data
 * source name. CubeHasField and CubeHasInnerField do a recursive field lookup for cube sources,
 * and the two schema helpers match old table names against a schema tree or a schema/table
 * DataTable.
 */
using Syncfusion.Windows.Shared;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Resources;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Timers;
using System.Security.Cryptography.X509Certificates;
using DashboardApplication.DashboardControls;
using DashboardApplication.Modules;
using DashboardApplication.Modules.Controls;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Data.Json;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Report;

namespace DashboardApplication.DataConnection.ViewModel
{
    public partial class DataDesignViewModel
    {
        /// <summary>
        /// Filters the tables & columns based on DataRelations.
        /// </summary>
        /// <param name="tableNames">Source table to be checked for relations</param>
        /// <param name="schema">Source schema informations loaded after connection</param>
        /// <param name="columnName">column to be traversed</param>
        /// <returns>List of filtered schemas</returns>
        public static List<SchemaInfo> GetSchemaInfoCollectionFromSelectedSchema(List<string> tableNames, SchemaInfo schema, string columnName)
        {
            var cloneSchemas = new List<SchemaInfo>();
            List<SchemaInfo> tempCloneSchemas = new List<SchemaInfo>();

            foreach (var tableName in tableNames)
            {
                // For each table name, this takes every direct child of schema whose ColumnName
                // equals columnName, flattens their SchemaInfoCollection lists, and keeps tables
                // whose ColumnName equals the table name. For example, a child "dbo" holding
                // Orders and Customers, with tableNames ["Orders"] and columnName "dbo", yields
                // [Orders].
                cloneSchemas = schema.SchemaInfoCollection.Where(tableView => tableView.ColumnName == columnName).SelectMany(
                    tableView => tableView.SchemaInfoCollection, (tableView, table) => new { tableView, table }).Where(
                        pair => pair.table.ColumnName == tableName).Select(pair => pair.table).ToList();
                // Matches build up in tableNames order. A name that appears twice is added twice,
                // a name with no match adds nothing, and an empty tableNames gives an empty list.
                tempCloneSchemas.AddRange(cloneSchemas);
                cloneSchemas.Clear();
            }

            return tempCloneSchemas;
        }

        /// <summary>
        /// Frame the new schema collection after edit mode
        /// </summary>
        /// <returns> newly framed schema collection</returns>
        public string GetNewSchema(DataTable datatable, string columnName, DbConnection connection, List<string> tableNames)
        {
            string newSchema = string.Empty;
            var schemasAndTables = new Dictionary<string, List<string>>();
            // Column 0 of each row is read as the schema name and column 1 as the table name,
            // which gives one table list per distinct schema.
            datatable.AsEnumerable().ForEach(r =>
            {
                var gSchema = Convert.ToString(r[0], CultureInfo.InvariantCulture);
                var gTable = Convert.ToString(r[1], CultureInfo.InvariantCulture);
                if (schemasAndTables.ContainsKey(gSchema))
                    schemasAndTables[gSchema].Add(gTable);
                else
                    schemasAndTables.Add(gSchema, new List<string> { gTable });
            });
            // Every schema is checked with no early exit, so when an old table name occurs in
            // several schemas the last matching schema in dictionary order wins, unless one of them
            // is the schema an old table's key names (schema.table); with no match, an empty string
            // is returned.
            foreach (KeyValuePair<string, List<string>> keyValuePair in schemasAndTables)
            {
                foreach (var oldTableName in tableNames)
                {
                    if (keyValuePair.Value.Any(tableName => tableName.Equals(oldTableName)))
                    {
                        newSchema = keyValuePair.Key;
                        break;
                    }
                }
            }
            // Because the keys are strings, LastOrDefault returns null when nothing qualifies, and
            // ?? then keeps the loop's result. A key qualifies when some old tree node has
            // TableKey "key.Header" and the key's list holds that Header. For example, with rows
            // (sales, Orders) then (dbo, Orders) and an old node with Header Orders and TableKey
            // sales.Orders, the loop gives dbo but this line returns sales.
            newSchema = schemasAndTables.Keys.LastOrDefault(schema => this.oldDatasource.TreeViewSchemaInfo.Any(old => old.TableKey == schema + "." + old.Header && schemasAndTables[schema].Contains(old.Header))) ?? newSchema;
            return newSchema;
        }

        /// <summary>
        /// Resets DataDesignWithRetainingSchemaInformation.
        /// </summary>
        private void ResetDataDesignWithRetainingSchemaInformation(DashboardDesigner designer)
        {

            // SchemaInfoCollectionDetails is emptied before
            // ResetTableInformationWhileEditDataSource runs. The pruning below reads whatever that
            // collection holds once the dispatcher action executes.
            SchemaInfoCollectionDetails.Clear();
            ResetTableInformationWhileEditDataSource();

            // Holds the ColumnName of each second-level node, meaning the children of every
            // top-level schema entry. Deeper nodes are not collected. The list is captured by the
            // action below and used again for the widget reports at its end.
            var columnName = new List<string>();

            
            // Dispatcher.Invoke is synchronous, so the caller blocks until the UI thread runs this
            // action at ApplicationIdle priority, after pending input and render work.
            Application.Current.Dispatcher.Invoke(DispatcherPriority.ApplicationIdle, new Action(() =>
            {
                SchemaInfoCollectionDetails.ForEach(i => i.SchemaInfoCollection.ForEach(j =>
                { columnName.Add(j.ColumnName); }));

                // Relational sources match report fields by plain column name against the
                // collected list. Cube sources use CubeHasField instead, which matches on
                // TreeNodeType and UniqueColumnName at any depth.
                if (ConnectionType != ConnectionProviderType.Cube)
                {
                    for (int i = 0; i < CurrentDashboardReport.Reports.Count; i++)
                    {
                        for (int j = 0; j < CurrentDashboardReport.Reports[i].ColumnElements.Count; j++)
                        {
                            // Only reports whose DataSourceName equals this source lose elements;
                            // other reports keep theirs. RemoveAt(j--) steps back so the item
                            // shifted into slot j is checked next. For example, removing index 2
                            // from [a,b,c,d] moves d to index 2, and j goes 1 and then back to 2.
                            if (!columnName.Contains(CurrentDashboardReport.Reports[i].ColumnElements[j].ColumnName))
                            {
                                if (CurrentDashboardReport.Reports[i].DataSourceName == DataSourceName)
                                {
                                    CurrentDashboardReport.Reports[i].ColumnElements.RemoveAt(j--);
                                }
                            }
                        }

                        for (int j = 0; j < CurrentDashboardReport.Reports[i].RowElements.Count; j++)
                        {
                            if (!columnName.Contains(CurrentDashboardReport.Reports[i].RowElements[j].ColumnName))
                            {
                                if (CurrentDashboardReport.Reports[i].DataSourceName == DataSourceName)
                                {
                                    CurrentDashboardReport.Reports[i].RowElements.RemoveAt(j--);
                                }
                            }
                        }

                        // Calculations are matched by ColumnName like ordinary fields. A
                        // calculation whose name is not among the collected column names is
                        // removed for this source.
                        for (int j = 0; j < CurrentDashboardReport.Reports[i].Calculations.Count; j++)
                        {
                            if (!columnName.Contains(CurrentDashboardReport.Reports[i].Calculations[j].ColumnName))
                            {
                                if (CurrentDashboardReport.Reports[i].DataSourceName == DataSourceName)
                                {
                                    CurrentDashboardReport.Reports[i].Calculations.RemoveAt(j--);
                                }
                            }
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < CurrentDashboardReport.Reports.Count; i++)
                    {
                        for (int j = 0; j < CurrentDashboardReport.Reports[i].ColumnElements.Count; j++)
                        {
                            // A cube field survives when any node at any depth of
                            // SchemaInfoCollectionDetails has the same TreeNodeType and
                            // UniqueColumnName.
                            if (!CubeHasField(CurrentDashboardReport.Reports[i].ColumnElements[j], SchemaInfoCollectionDetails))
                            {
                                if (CurrentDashboardReport.Reports[i].DataSourceName == DataSourceName)
                                {
                                    CurrentDashboardReport.Reports[i].ColumnElements.RemoveAt(j--);
                                }
                            }
                        }

                        for (int j = 0; j < CurrentDashboardReport.Reports[i].RowElements.Count; j++)
                        {
                            if (!CubeHasField(CurrentDashboardReport.Reports[i].RowElements[j], SchemaInfoCollectionDetails))
                            {
                                if (CurrentDashboardReport.Reports[i].DataSourceName == DataSourceName)
                                {
                                    CurrentDashboardReport.Reports[i].RowElements.RemoveAt(j--);
                                }
                            }
                        }

                        for (int j = 0; j < CurrentDashboardReport.Reports[i].Calculations.Count; j++)
                        {
                            if (!CubeHasField(CurrentDashboardReport.Reports[i].Calculations[j], SchemaInfoCollectionDetails))
                            {
                                if (CurrentDashboardReport.Reports[i].DataSourceName == DataSourceName)
                                {
                                    CurrentDashboardReport.Reports[i].Calculations.RemoveAt(j--);
                                }
                            }
                        }
                    }
                }

                // Reads the connection properties already registered in the wizard dictionary
                // under DataSourceName.
                RelationalConnectionProperties = DataSourceWizardViewModel.RdbDictionary[DataSourceName];
                // The view goes on with the engine and connection the reconnect registered.
                DataEngine = RelationalConnectionProperties.DataEngine;
                ConnectionString = DataEngine.ConnectionString;
                ConnectionType = DataEngine.ConnectionType;
                // InitializeConnectionProvider runs after ConnectionString and ConnectionType are
                // taken from the registered engine. The view model's own settings are then written
                // back onto that engine.
                InitializeConnectionProvider(null);

                DataEngine.DataSourceName = DataSourceName;
                DataEngine.ConnectionString = ConnectionString;
                DataEngine.IsLoadAllData = IsLoadAllData;

                RelationalConnectionProperties.ConnectionString = ConnectionString;

                DataEngine.ConnectionType = ConnectionType;
                DataEngine.IsExtractMode = IsExtractMode;

                DataEngine.OdbcDbmsServerType = OdbcDbmsServerType;
                DataEngine.JsonDataInfo = JsonDataInfo;

                // For Oracle over ODBC, the schema name is taken from the wizard's Oracle database
                // field, and only when that view model exists.
                if (ConnectionType == ConnectionProviderType.Odbc && OdbcDbmsServerType == OdbcDbmsType.Oracle)
                {
                    if (DataSourceWizardViewModel.OdbcViewModel.OracleViewModel != null)
                    {
                        DataEngine.OracleSchemaName = DataSourceWizardViewModel.OdbcViewModel.OracleViewModel.Database;
                    }
                }
                // Stored-procedure details are copied only when present; otherwise the engine
                // keeps whatever it already held.
                if (StoreProcParameterInfo != null)
                {
                    DataEngine.StoredProcedureParameterInfo = StoreProcParameterInfo;
                    DataEngine.StoredProcedureName = StoreProcParameterInfo.StoredProcedureName;
                    DataEngine.StoredProcedureCaption = StoreProcParameterInfo.StoredProcedureCaption;
                }
                DataEngine.DatabaseConnection = DbConnection;

                // The temporary table name is passed on only when the engine is in query mode.
                if (DataEngine.ConnectionOption == ConnectionOption.QueryMode)
                    DataEngine.TemporaryTableName = TemporaryTableName;
                SetConnectionParameters(true);

                DataEngine.OriginalSchemaInfoCollection.Clear();
                DataEngine.OriginalSchemaInfoCollection.AddRange(SchemaInfoCollectionDetails);
                RelationalConnectionProperties.ConnectionParameters = ConnectionParameters;
                RelationalConnectionProperties.CanWrite = true;
                RelationalConnectionProperties.DataEngine = DataEngine;

                // A cube engine is built only when at least one schema entry exists, with the
                // first entry's ColumnName as the cube name. With no entries, the engine's current
                // CubeEngine is left as it is.
                if (RelationalConnectionProperties.DataEngine != null && ConnectionType == ConnectionProviderType.Cube)
                {
                    if (SchemaInfoCollectionDetails.Count > 0)
                    {
                        var cubeEngine = new CubeEngine(ConnectionString) { CubeName = SchemaInfoCollectionDetails[0].ColumnName };
                        RelationalConnectionProperties.DataEngine.CubeEngine = cubeEngine;
                    }
                }
                RelationalConnectionProperties.DataSourceName = DataSourceName;
                RelationalConnectionProperties.DataSourceId = DataSourceId;
                RelationalConnectionProperties.DataSourceDescription = DataSourceDescription;
                // SchemaDetails is refilled only when it is already non-null; a null list stays
                // null.
                if (RelationalConnectionProperties.SchemaDetails != null)
                {
                    RelationalConnectionProperties.SchemaDetails.Clear();

                    foreach (var schema in SchemaInfoCollectionDetails)
                    {
                        // Each schema is added through Clone() rather than as the item itself,
                        // while OriginalSchemaInfoCollection above receives the
                        // SchemaInfoCollectionDetails items directly.
                        RelationalConnectionProperties.SchemaDetails.Add(schema.Clone() as SchemaInfo);
                    }
                }

                RelationalConnectionProperties.ConnectionString = ConnectionString;
                DataSourceWizardViewModel.RdbDictionary[DataSourceName] = RelationalConnectionProperties;
                // The widgets visited are all those outside the filter area plus the filter area
                // itself. Each data control bound to this source has its own report, found by the
                // control's Tag, pruned by plain column name. That pruning has no cube lookup and
                // does not check the report's DataSourceName.
                foreach (var control in designer.CurrentDashboardReport.WidgetCollection.Values.Where(i => !((i as DashboardControl).IsInFilterArea) || i is DashboardFilterArea))
                {
                    var element = control as DashboardDataControl;
                    if (element != null)
                    {
                        if (element != null && (element.DataEngine != null && element.DataEngine.DataSourceName.Equals(DataSourceName)))
                        {
                            var report = element.CurrentDashboardReport.Reports.FindReportByName(control.Tag.ToString());
                            for (int i = 0; i < report.ColumnElements.Count; i++)
                                if (!columnName.Contains(report.ColumnElements[i].ColumnName)) report.ColumnElements.RemoveAt(i--);
                            for (int i = 0; i < report.RowElements.Count; i++)
                                if (!columnName.Contains(report.RowElements[i].ColumnName)) report.RowElements.RemoveAt(i--);
                            for (int i = 0; i < report.Calculations.Count; i++)
                                if (!columnName.Contains(report.Calculations[i].ColumnName)) report.Calculations.RemoveAt(i--);
                        }
                    }
                }
            }));
        }

        /// <summary>
        /// Resets DataDesignWithoutRetainingSchemaInformation.
        /// </summary>
        private void ResetDataDesignWithoutRetainingSchemaInformation()
        {
            // An enabled error timer is stopped before the design is rebuilt.
            if (_errorTimer != null && _errorTimer.Enabled)
                _errorTimer.Stop();
            // Relations are cleared on reconnect, while query mode is turned off only when not
            // reconnecting. On reconnect IsQueryMode keeps its value until the provider check
            // further down.
            if (DataSourceWizardViewModel.ReConnect && DataTableRelations != null)
            {
                DataTableRelations.Clear();
            }
            if (!DataSourceWizardViewModel.ReConnect)
            {
                IsQueryMode = false;
            }
            // The existing engine and report are kept; new ones are created only when they are
            // null.
            DataEngine = DataEngine ?? new RelationalEngine { User = mainWindowViewModel.User };
            CurrentDashboardReport = CurrentDashboardReport ?? new DashboardReport();
            SetConnectionParameters(true);
            // All three fields receive the same wizard collection reference.
            SourceSchemaInformation = DataSourceWizardViewModel.SchemaInfoCollection;
            OriginalSchemaCollection = DataSourceWizardViewModel.SchemaInfoCollection;

            SortSourceSchemaInfoCollectionTable();

            _originalSourceSchema = DataSourceWizardViewModel.SchemaInfoCollection;

            ConnectionType = DataSourceWizardViewModel.ConnectionType;
            IsExtractMode = DataSourceWizardViewModel.IsExtractMode;
            JsonDataInfo = DataSourceWizardViewModel.JsonDataInfo;
            // The ODBC DBMS type is read from the wizard only for ODBC connections; any other
            // connection gets None.
            OdbcDbmsServerType = DataSourceWizardViewModel.ConnectionType.Equals(ConnectionProviderType.Odbc) ? DataSourceWizardViewModel.OdbcViewModel.SelectedDbmsType : OdbcDbmsType.None;
            ConnectionString = DataSourceWizardViewModel.ConnectionString;
            
            SetConnectionDetails();
            DataSourceName = DataSourceWizardViewModel.DataSourceName;

            InitializeConnectionProvider(null);
            // A server's schemas come from the wizard without their tables: they are listed now.
            if (SchemaProvider != null && SourceSchemaInformation.Count > 0 && SourceSchemaInformation.All(i => i.TreeNodeType == Syncfusion.Dashboard.Base.Serialization.NodeType.ParentNode && i.SchemaInfoCollection.Count == 0))
            {
                ListSchemaObjects(SourceSchemaInformation);
            }

            Workbook = DataSourceWizardViewModel.Workbook;
            ExcelEngine = DataSourceWizardViewModel.ExcelEngine;
            GeneratedQuery = string.Empty;
            SearchText = string.Empty;

            // ResetDesignView sets DataSourceWizardViewModel.ReConnect to false, so later code
            // that checks that flag sees false. IsReconnect on this view model keeps the fact that
            // a reconnect happened.
            if (DataSourceWizardViewModel.ReConnect)
            {
                ResetDesignView();
                LoadDataGridOption = true;
                DataPreviewViewModel.SelectedRows = string.Empty;
                IsReconnect = true;
                OnDataSourceEditing();
                // For these providers, and for ODBC to ElasticSearch or Kognitio, a reconnect
                // always ends with query mode off, so AddSingleTable runs below.
                if (ConnectionType == ConnectionProviderType.OleDB || ConnectionType == ConnectionProviderType.EJ ||
                    ConnectionType == ConnectionProviderType.JSON || ConnectionType == ConnectionProviderType.Odata ||
                    ConnectionType == ConnectionProviderType.Csv
                    || ConnectionType == ConnectionProviderType.Odbc && OdbcDbmsServerType == OdbcDbmsType.ElasticSearch
                    || ConnectionType == ConnectionProviderType.Odbc && OdbcDbmsServerType == OdbcDbmsType.Kognitio)
                {
                    IsQueryMode = false;
                }
            }
            // In query mode the data preview and its loading overlay are shown with empty waiting
            // text.
            if (IsQueryMode)
            {
                ShowDataPreview = Visibility.Visible;
                ShowLoadingOverlay = Visibility.Visible;
                DataPreviewViewModel.WaitingText = string.Empty;
            }

            if (IsQueryMode == false)
            {
                AddSingleTable();
            }
            TreeViewVisibility = Visibility.Visible;
            DataSourceWizardVisibility = Visibility.Collapsed;
            EnableEditConnection = false;
            // Finish is enabled only when at least one table view exists. Otherwise HasAnyTable
            // and EnableFinish keep their current values, which ResetDesignView sets to false on
            // reconnect.
            if (TableSchemaViews.Count > 0)
            {
                HasAnyTable = true;
                EnableFinish = true;
            }
            CompleteDataDesignFinish(false);
            if (!(Application.Current.MainWindow as MainWindow).IsActive) (Application.Current.MainWindow as MainWindow).Activate();
            UpdateDataSourceFile = true;
            DataSourceWizardViewModel.DataSourceNameEnabled = false;
            // Takes the join-relation list of the first registered engine that has any relations.
            // Entries naming this source on either side are removed, and that one list instance is
            // then assigned to every engine. For example, if engine A holds [A–B, B–C] and this
            // source is A, every engine ends with [B–C]. When no engine has relations, every
            // engine's list becomes null.
            var relation= DataSourceWizardViewModel.RdbDictionary?.FirstOrDefault(i => i.Value.DataEngine.MultiDataSourceJoinRelations?.Count > 0).Value?.DataEngine?.MultiDataSourceJoinRelations;
            relation?.RemoveAll(i => i.LeftDataSource == DataEngine.DataSourceName || i.RightDataSource == DataEngine.DataSourceName);
            DataSourceWizardViewModel.RdbDictionary.ForEach(i => i.Value.DataEngine.MultiDataSourceJoinRelations = relation);
            MainWindow.RefreshWidgetsForDataBlendingRelationshipUpdate();
        }

        /// <summary>
        /// Determines whether the schema collection contains the given cube field.
        /// </summary>
        /// <param name="schema">The schema.</param>
        /// <param name="schCollection">The sch collection.</param>
        private bool CubeHasField(SchemaInfo schema, List<SchemaInfo> schCollection)
        {
            foreach (var schinfo in schCollection)
            {
                // The search is depth-first. A match needs both TreeNodeType and UniqueColumnName
                // to be equal, a matching node is not searched further, and an empty collection
                // returns false.
                if ((schinfo.TreeNodeType == schema.TreeNodeType) && (schinfo.UniqueColumnName == schema.UniqueColumnName))
                    return true;

                else if (schinfo.SchemaInfoCollection.Count > 0)
                {
                    if (CubeHasField(schema, schinfo.SchemaInfoCollection))
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The schema node itself can match only when reportSchema is a calculation. Otherwise only
        /// its descendants are searched, depth-first, for an equal TreeNodeType and
        /// UniqueColumnName, and the first match returns true.
        /// </summary>
        private bool CubeHasInnerField(SchemaInfo reportSchema, SchemaInfo schema)
        {
            if (reportSchema.CustomColumnType == FieldType.Calculation
                && schema.TreeNodeType == reportSchema.TreeNodeType
                && schema.UniqueColumnName == reportSchema.UniqueColumnName)
            {
                return true;
            }
            foreach (SchemaInfo schinfo in schema.SchemaInfoCollection)
            {
                if ((schinfo.TreeNodeType == reportSchema.TreeNodeType) && (schinfo.UniqueColumnName == reportSchema.UniqueColumnName))
                    return true;

                else if (schinfo.SchemaInfoCollection.Count > 0)
                {
                    if (CubeHasInnerField(reportSchema, schinfo))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Remove the already added tabls and make the datatable set as default status while clicking the reconnect button
        /// </summary>
        private void ResetDesignView()
        {
            InitialFilterList.Clear();
            TableSchemaViews.Clear();
            DataPreviewViewModel.GridColumns.Clear();
            // A fresh engine replaces the old one, so settings held by the previous engine are not
            // carried over.
            DataEngine = new RelationalEngine {User = mainWindowViewModel.User};
            IsConnectionEdited = true;            
            CheckModifiedReportElements(false);
            // Reports from GetReportsForNewDataSource are appended after
            // CheckModifiedReportElements runs; existing reports are not removed here.
            foreach (RelationalReport report in GetReportsForNewDataSource())
            {
                CurrentDashboardReport.Reports.Add(report);
            }
            SchemaInfoCollectionDetails.Clear();
            SelectedTables.Clear();
            // Clearing the wizard's ReConnect flag here is what makes later ReConnect checks in
            // the caller see false.
            DataSourceWizardViewModel.ReConnect = false;
            HasAnyTable = false;
            HasRelatedTable = false;
            EnableFinish = false;
            // The source schema is sorted again after the tables and selections have been cleared.
            SortSourceSchemaInfoCollectionTable();
        }
    }
}
