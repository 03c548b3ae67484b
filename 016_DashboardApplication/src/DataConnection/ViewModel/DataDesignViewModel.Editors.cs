/*
 * Opens the editors reached from the data design view and reacts to their results: re-editing the
 * source connection in the data source wizard, rebuilding the join editor from existing table
 * relations, the initial filter windows and the calculated field editor. Shared state is the
 * DataEngine, the wizard view model's RdbDictionary keyed by DataSourceName, and the
 * event-aggregator tokens kept so that each subscription can be replaced rather than stacked. Each
 * editor opens as a modal dialog. When a dialog closes or an expression event arrives, the
 * handlers mark the design modified, rebuild the create-table query unless the engine is in query
 * mode, and refresh data, sometimes on a background worker.
 */
#region Using Directive

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using DashboardApplication.Model;
using DashboardApplication.CustomControls.AlertWindows;
using DashboardApplication.DataConnection.DataProvider.DataAccess;
using DashboardApplication.DataConnection.Model;
using DashboardApplication.DataConnection.Views;
using DashboardApplication.Localization;
using DashboardApplication.Modules;
using DashboardApplication.ViewModel;
using Prism.Events;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Data.Json;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Serialization;
using Kent.Boogaart.KBCsv;

#endregion

namespace DashboardApplication.DataConnection.ViewModel
{
    /// <summary>
    /// Such class shows data engine.
    /// </summary>
    public partial class DataDesignViewModel : ViewModelBase, IDataDesignViewModel, IDisposable
    {
        #region Public Methods

        /// <summary>
        /// Edits the source connection.
        /// </summary>
        /// <param name="isEditJsonSchemaOnly">if set to <c>true</c> [is edit json schema only].</param>
        private void EditSourceConnection(bool isEditJsonSchemaOnly)
        {
            // Drops any earlier subscription before subscribing again, so one published connection
            // event does not invoke EstablishDataConnection more than once.
            if (DataConnectionToken != null)
            {
                IEventAggregator.GetEvent<PubSubDataConnectionEvent>().Unsubscribe(DataConnectionToken);
            }
            // The token is kept so this subscription can be removed after the modal wizard closes,
            // or replaced on the next call.
            DataConnectionToken = IEventAggregator.GetEvent<PubSubDataConnectionEvent>().Subscribe(EstablishDataConnection);

            if (!string.IsNullOrEmpty(DataSourceName))
            {
                EnableEditConnection = true;
                // Stays false unless the user agrees to keep the parameter-tab edits; it decides
                // which parameter set the wizard is loaded with.
                bool isChanged = false;
                // To revert back the changes from the parameters tab
                if (DataSourceWizardViewModel.RdbDictionary.ContainsKey(DataSourceName)
                    && ConnectionParameters != DataSourceWizardViewModel.RdbDictionary[DataSourceName].ConnectionParameters)
                {
                    // The prompt appears only when a stored entry exists for this data source and
                    // its ConnectionParameters differ from the current ones; a Yes answer sets
                    // isChanged.
                    isChanged = iAlertBoxService.Show(ResourceWrapper.KeepDataSourceChanges, MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.None, MessageBoxOptions.None) == MessageBoxResult.Yes;
                }
               
                if (!string.IsNullOrEmpty(DataSourceName)
                    && DataSourceWizardViewModel.RdbDictionary.ContainsKey(DataSourceName))
                {
                    IsInEditingMode = false;
                    DataSourceWizardViewModel.IsInEditingMode = true;
                    // When kept, the wizard gets this view model's current JSON info, type and
                    // parameters. Otherwise the values are restored from the stored entry's
                    // DataEngine, which discards the unsaved parameter-tab edits.
                    if (isChanged)
                    {
                        DataSourceWizardViewModel.JsonDataInfo = JsonDataInfo;
                        DataSourceWizardViewModel.ConnectionType = ConnectionType;
                        DataSourceWizardViewModel.SetConnectionParameters(ConnectionParameters, OdbcDbmsServerType, ConnectionString);
                    }
                    else
                    {
                        DataSourceWizardViewModel.JsonDataInfo = DataSourceWizardViewModel.RdbDictionary[DataSourceName].DataEngine.JsonDataInfo;
                        DataSourceWizardViewModel.ConnectionType = DataSourceWizardViewModel.RdbDictionary[DataSourceName].DataEngine.ConnectionType;
                        DataSourceWizardViewModel.SetConnectionParameters(DataSourceWizardViewModel.RdbDictionary[DataSourceName].ConnectionParameters, DataSourceWizardViewModel.RdbDictionary[DataSourceName].DataEngine.OdbcDbmsServerType, DataSourceWizardViewModel.RdbDictionary[DataSourceName].DataEngine.ConnectionString);
                    }
                }
                // HasRelatedTable is only ever set to true here, and only when the engine already
                // has at least one relation.
                if (DataEngine.TableRelations != null && DataEngine.TableRelations.Count > 0)
                {
                    HasRelatedTable = true;
                }
                DataSourceWizardViewModel.IsExtractMode = IsExtractMode;
                // The existing ConnectionMode is kept only for JSON web data that has a connector
                // view model whose AuthenticationType is not 1. Every other case switches it to
                // the reconnect text.
                DataSourceWizardViewModel.ConnectionMode = DataSourceWizardViewModel.ConnectionType == ConnectionProviderType.JsonWebData
                                                            && DataSourceWizardViewModel.WebDataConnectorViewModel != null &&
                                                            DataSourceWizardViewModel.WebDataConnectorViewModel.AuthenticationType != 1
                                                               ? DataSourceWizardViewModel.ConnectionMode
                                                               : ResourceWrapper.DataSourceReconnect;
                if (DataSourceWizardViewModel.ConnectionType == ConnectionProviderType.JsonWebData)
                {
                    DataSourceWizardViewModel.WebDataConnectorViewModel.ContentText = ResourceWrapper.DataSourceReconnect;
                }
                var dataSourceWizard = new DataSourceWizard();
                DataSourceWizardViewModel.IsClose = false;
                DataSourceWizardVisibility = Visibility.Visible;
                DataSourceWizardViewModel.IsInEditingMode = true;
                dataSourceWizard.Title = ResourceWrapper.DataConnectionDataSourceWizardHeaderTextEditConnection;
                dataSourceWizard.DataContext = DataSourceWizardViewModel;
                DataSourceWizardViewModel.TempDataSourceName = DataSourceName;
                // A two-way binding on IsClose, which was reset to false above, lets the wizard
                // view model close this window by setting the property.
                dataSourceWizard.SetBinding(DataSourceWizard.IsCloseProperty, new Binding("IsClose") { Source = DataSourceWizardViewModel, Mode = BindingMode.TwoWay });
                // In schema-only mode no dialog is shown. ConnectCommand runs directly with the
                // wizard as its parameter, and the connection subscription is left active.
                // Otherwise ShowDialog blocks until the wizard closes, and only then is the
                // subscription removed.
                if (isEditJsonSchemaOnly)
                {
                    DataSourceWizardViewModel.IsEditingJsonSchemaOnly = true;
                    DataSourceWizardViewModel.ConnectCommand.Execute(dataSourceWizard);
                }
                else
                {
                    dataSourceWizard.ShowDialog();
                    IEventAggregator.GetEvent<PubSubDataConnectionEvent>().Unsubscribe(DataConnectionToken);
                }
            }
        }
        /// <summary>
        /// Opens the table relation editor.
        /// </summary>
        /// <param name="sender">The sender.</param>
        public void OpenTableRelationEditor(object sender)
        {
            DesignerLogManager.EventLogger.LogEvent("Join Editor opened", DesignerLogManager.EventLogger.Module.JoinEditor);
            // Only these provider types open the join editor; for any other type (SsasDataMart,
            // for example) the call just writes the log entry.
            if (ConnectionType == ConnectionProviderType.MySqlDB ||
                ConnectionType == ConnectionProviderType.Web ||
                ConnectionType == ConnectionProviderType.SqLite ||
                ConnectionType == ConnectionProviderType.SqlDB ||
                ConnectionType == ConnectionProviderType.MSAccess ||
                ConnectionType == ConnectionProviderType.OracleDB ||
                ConnectionType == ConnectionProviderType.JsonWebData ||
                ConnectionType == ConnectionProviderType.PostgreSql ||
                ConnectionType == ConnectionProviderType.Csv ||
                ConnectionType == ConnectionProviderType.ODataFeed)
            {
                // Collects the unique names of tables joined so far: the first relation's left
                // table, then each relation's right table. For relations A→B and B→C it holds
                // [A,B] while the first relation is built and [A,B,C] for the second. It limits
                // the left-column choices to tables already in the join chain.
                var tableList = new List<string>();
                JoinEditor = new JoinEditor();
                JoinEditor.ViewModel.DataDesignViewModel = this;
                foreach (var tableRelation in DataEngine.TableRelations)
                {
                    if (tableList.Count == 0)
                    {
                        tableList.Add(tableRelation.LeftTableUniqueColumnName);
                    }
                    tableList.Add(tableRelation.RightTableUniqueColumnName);
                    var joinEditor = new JoinEditorModel();
                    JoinEditor.Closed += JoinEditor_Closed;
                    joinEditor.LeftTableVisibility = Visibility.Collapsed;
                    joinEditor.LeftTableCollection.Clear();
                    joinEditor.RightTableCollection.Clear();
                    // Both table lists receive every selected table. The selected left and right
                    // tables are the ones whose unique names match the two sides of the relation.
                    foreach (var table in SelectedTables)
                    {
                        joinEditor.LeftTableCollection.Add(table);
                        if (table.UniqueColumnName == tableRelation.LeftTableUniqueColumnName)
                        {
                            joinEditor.SelectedLeftTable = table;
                        }
                        joinEditor.RightTableCollection.Add(table);
                        if (table.UniqueColumnName == tableRelation.RightTableUniqueColumnName)
                        {
                            joinEditor.SelectedRightTable = table;
                        }

                    }

                    joinEditor.JoinRelation = tableRelation.JoinRelation;
                    // Maps the stored relation text to the dropdown index: "Inner Join" gives 0
                    // and "Left Outer Join" gives 1. Any other text leaves the index at its
                    // default.
                    if (tableRelation.JoinRelation == "Inner Join")
                    {
                        joinEditor.JoinRelationIndex = 0;
                    }
                    if (tableRelation.JoinRelation == "Left Outer Join")
                    {
                        joinEditor.JoinRelationIndex = 1;
                    }

                    // Every relation row hides its left-table picker; only the first row's picker
                    // is shown again after the loop.
                    joinEditor.LeftTableVisibility = Visibility.Collapsed;

                    foreach (var relationCinfo in tableRelation.RelationshipConditions)
                    {
                        var relationshipCondition = new JoinEditorConditions();
                        relationshipCondition.LeftTableColumnCollection.Clear();
                        relationshipCondition.RightTableColumnCollection.Clear();
                        // The left-column list takes the columns of each selected table already in
                        // tableList. The stored left and right columns are then picked out of that
                        // list by unique column name.
                        foreach (var table in SelectedTables)
                        {
                            if (tableList.Any(i => i == table.UniqueColumnName))
                            {
                                foreach (var schemaInfo in table.SchemaInfoCollection)
                                {
                                    relationshipCondition.LeftTableColumnCollection.Add(schemaInfo);
                                    if (schemaInfo.UniqueColumnName == relationCinfo.LeftUniqueColumnName)
                                    {
                                        relationshipCondition.SelectedLeftColumn = schemaInfo;
                                    }
                                    if (schemaInfo.UniqueColumnName == relationCinfo.RightUniqueColumnName)
                                    {
                                        relationshipCondition.SelectedRightColumn = schemaInfo;
                                    }
                                }
                            }
                        }
                        // The right-column choices come from the join editor's own helper, given
                        // the chosen right column and the joined table list.
                        relationshipCondition.RightTableColumnCollection = JoinEditor.ViewModel.GetRightTableCollection(relationshipCondition.SelectedRightColumn, tableList);
                        relationshipCondition.IsValueChecked = relationCinfo.IsValueChecked;
                        relationshipCondition.IsValueVisibility = relationCinfo.IsValueChecked ? Visibility.Visible : Visibility.Collapsed;
                        relationshipCondition.SelectedRightColumnValue = relationCinfo.SelectedRightColumnValue;
                        // Each condition row starts with its add button hidden and its condition
                        // connector shown; the first and last rows are adjusted after the loop.
                        relationshipCondition.AddConditionButtonVisibility = Visibility.Collapsed;
                        relationshipCondition.ConditionVisibility = Visibility.Visible;
                        relationshipCondition.Condition = relationCinfo.Condition;
                        relationshipCondition.ConditionRelationShip = relationCinfo.ConditionRelationShip;
                        joinEditor.JoinEditorCondition.Add(relationshipCondition);

                    }
                    // Each relation must carry at least one condition, since rows 0 and Count-1
                    // are indexed directly. The first row cannot be removed. The last row shows
                    // the add button and hides its connector, and with a single condition both
                    // changes apply to the same row.
                    joinEditor.JoinEditorCondition[0].RemoveButtonVisibility = Visibility.Collapsed;
                    joinEditor.JoinEditorCondition[tableRelation.RelationshipConditions.Count - 1].AddConditionButtonVisibility = Visibility.Visible;
                    joinEditor.JoinEditorCondition[tableRelation.RelationshipConditions.Count - 1].ConditionVisibility = Visibility.Collapsed;
                    JoinEditor.ViewModel.JoinEditorModel.Add(joinEditor);
                }

                // Puts the editor in Update mode; the button shows the enum name "Update".
                JoinEditor.ViewModel.JoinEditorTypes = JoinEditorViewModel.JoinEditorType.Update;
                JoinEditor.ViewModel.JoinEditorButtonContent = JoinEditorViewModel.JoinEditorType.Update.ToString();
                // Requires at least one relation. Only the first relation row lets the user pick a
                // left table, which matches the chain built in tableList.
                JoinEditor.ViewModel.JoinEditorModel[0].LeftTableVisibility = Visibility.Visible;

                JoinEditor.ShowDialog();
            }
        }

        /// <summary>
        /// Handles the Closed event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void JoinEditor_Closed(object sender, EventArgs e)
        {
            // The schema-changed notification is raised only when the join editor view model
            // reports updated relations. Otherwise closing leaves the schema as it was.
            if (JoinEditor.ViewModel.UpdateRelations)
            {
                OnSchemaInfoCollectionChanged();
            }
            DesignerLogManager.EventLogger.LogEvent("Join Editor window Closed", DesignerLogManager.EventLogger.Module.JoinEditor);
        }

        /// <summary>
        /// Adds InitialFilter.
        /// </summary>
        /// <param name="parameter">
        /// The Parameter.
        /// </param>
        public void AddInitialFilter(object parameter)
        {
            DesignerLogManager.EventLogger.LogEvent("Intial filter window is selected", DesignerLogManager.EventLogger.Module.DataDesign);
            // SSAS data marts get their own filter window with a separate close handler; every
            // other provider uses the general FilterWindow.
            if (ConnectionType != ConnectionProviderType.SsasDataMart)
            {
                var filterWindow = new FilterWindow();
                filterWindow.Closed += FilterWindow_Closed;
                filterWindow.ShowDialog();
            }
            else
            {
                var ssasInitialFilterWinow = new SsasInitialFilterWindow();
                ssasInitialFilterWinow.Closed += SSASFilterWindow_Closed;
                ssasInitialFilterWinow.ShowDialog();
            }
        }

        /// <summary>
        /// Event Handler for Initial Filter WIndow Close.
        /// </summary>
        /// <param name="sender">
        /// The Sender.
        /// </param>
        /// <param name="e">
        /// The EventArgs.
        /// </param>
        private void FilterWindow_Closed(object sender, EventArgs e)
        {
            var filterWindow = sender as FilterWindow;
            if (filterWindow != null)
            {
                // DialogResult is a nullable bool. Null and false are both ignored, so only an
                // accepted dialog marks the initial filter as edited.
                if (filterWindow.DialogResult != null)
                {
                    if ((bool)filterWindow.DialogResult)
                    {
                        IsEditedInitialFilter = true;
                        // The create-table query is rebuilt only outside query mode, because in
                        // query mode the query is not generated from the design. Either way the
                        // design is flagged as modified.
                        if (!DataEngine.IsQueryMode)
                        {
                            GenerateCreateTableQuery();
                        }
                        OnDataDesignModified(true);
                    }
                }
            }
        }
        /// <summary>
        /// Event handler for SSAS Initial Filter Window.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">EventArgs.</param>
        private void SSASFilterWindow_Closed(object sender, EventArgs e)
        {
            var filterWindow = sender as SsasInitialFilterWindow;
            if (filterWindow != null)
            {
                // Unlike the general filter handler, any non-null DialogResult is taken as an edit
                // here, false included.
                if (filterWindow.DialogResult != null)
                {
                    IsEditedInitialFilter = true;
                    if (!DataEngine.IsQueryMode)
                    {
                        GenerateCreateTableQuery();
                    }
                    OnDataDesignModified(true);
                }
            }
        }

        /// <summary>
        /// The expression-event lambdas read this property when an event fires, so they always act
        /// on the most recently opened calculated field window.
        /// </summary>
        internal CalculatedFieldWindow CalculatedFieldWindow { get; set; }

        /// <summary>
        /// Opens the expression editor.
        /// </summary>
        /// <param name="parameter">Parameter.</param>
        public void OpenExpressionEditor(object parameter)
        {
            DesignerLogManager.EventLogger.LogEvent("Expression Editor selected", DesignerLogManager.EventLogger.Module.DataDesign);
            MainWindow owner = Window;
            // Uses the stored connection properties for this data source when they exist.
            // Otherwise it builds new properties that wrap the current DataEngine. The schema
            // details are then attached before the window is created.
            RelationalConnectionProperties propery = !DataSourceWizardViewModel.RdbDictionary.ContainsKey(DataSourceName) ? new RelationalConnectionProperties() { DataEngine = DataEngine } : DataSourceWizardViewModel.RdbDictionary[DataSourceName];
            var vm = propery;
            vm.SchemaDetails = SchemaInfoCollectionDetails;
            CalculatedFieldWindow = new CalculatedFieldWindow(new CalculatedFieldViewModel(new CalculatedFieldDataProvider(), IEventAggregator, new AlertBoxDialogService())) { Owner = owner };
            // MSAccess, CubeJs and JSON web data give the editor this view model's
            // ConnectionString; all other providers give it the engine's internal connection
            // string.
            if (ConnectionType != ConnectionProviderType.MSAccess && ConnectionType != ConnectionProviderType.CubeJs && ConnectionType != ConnectionProviderType.JsonWebData)
            {
                CalculatedFieldWindow.ViewModel.TempConnectionString = DataEngine.InternalConnectionString;
            }
            else
            {
                CalculatedFieldWindow.ViewModel.TempConnectionString = ConnectionString;
            }
            CalculatedFieldWindow.ViewModel.SetFunctions();
            CalculatedFieldWindow.ViewModel.TabContentType = CustomControls.TabContentType.DataSource;              
            CalculatedFieldWindow.ViewModel.ConnectionProperties = vm;
            CalculatedFieldWindow.ViewModel.FunctionNameDescriptionGenerator(CalculatedFieldWindow);
            CalculatedFieldWindow.ViewModel.SetTempConnectionType(DataEngine.InternalConnectionString);
            CalculatedFieldWindow.ViewModel.Model.SelectedExpressionField = null;
            // Each earlier expression subscription is removed before a new one is added, so
            // reopening the editor does not stack handlers. Each lambda forwards the window's view
            // model as the sender, and the handlers cast it back to CalculatedFieldViewModel.
            IEventAggregator.GetEvent<ExpressionAddedEvents>().Unsubscribe(this.ExpressionAddSubscription);
            this.ExpressionAddSubscription = IEventAggregator.GetEvent<ExpressionAddedEvents>().Subscribe(e => this.ExpressionEditorUC_ExpressionColumnAdded(CalculatedFieldWindow.ViewModel, e));
            IEventAggregator.GetEvent<ExpressionDeletedEvents>().Unsubscribe(this.ExpressionDeleteSubscription);
            this.ExpressionDeleteSubscription = IEventAggregator.GetEvent<ExpressionDeletedEvents>().Subscribe(e => this.ExpressionEditorUC_ExpressionColumnDeleted(CalculatedFieldWindow.ViewModel, e));
            IEventAggregator.GetEvent<ExpressionEditedEvents>().Unsubscribe(this.ExpressionEditSubscription);
            this.ExpressionEditSubscription = IEventAggregator.GetEvent<ExpressionEditedEvents>().Subscribe(e => this.ExpressionEditorUC_ExpressionColumnEdited(CalculatedFieldWindow.ViewModel, e));
            // The owner window's light-box effect is switched on here and is not switched off in
            // this method.
            owner.EnableLightBoxEffect = true;
            // The SSAS layout uses no row length, a longer list, a narrower search box and a
            // measure header instead of a columns header.
            if (ConnectionType != ConnectionProviderType.SsasDataMart)
            {
                CalculatedFieldWindow.ViewModel.RowLength = 25;
                CalculatedFieldWindow.ViewModel.ListLength = 170;
                CalculatedFieldWindow.ViewModel.SearchBoxLength = 40;
                CalculatedFieldWindow.ViewModel.HeaderText = ResourceWrapper.PropertiesWindowHeaderTextColumns;
            }
            else
            {
                CalculatedFieldWindow.ViewModel.RowLength = 0;
                CalculatedFieldWindow.ViewModel.ListLength = 200;
                CalculatedFieldWindow.ViewModel.SearchBoxLength = 30;
                CalculatedFieldWindow.ViewModel.HeaderText = ResourceWrapper.DataSetControlHeaderTextMeasure;
            }
            CalculatedFieldWindow.ShowDialog();

            // After the dialog closes, the create-table query is rebuilt outside query mode
            // whether or not any expression changed.
            if (!DataEngine.IsQueryMode)
            {
                GenerateCreateTableQuery();
            }                
        }

        /// <summary>
        /// Merges the editor's expression fields into the shared schema collection and marks the
        /// selected expression on the engine. It then finishes the design and runs
        /// OnExpressionCollectionChanged on a background thread. The completion callback is posted
        /// through the synchronization context captured at start, which is the UI thread when this
        /// runs from the dispatcher, and it refreshes the grid except for SSAS data marts.
        /// </summary>
        private void ExpressionEditorUC_ExpressionColumnEdited(object sender, EventArgs args)
        {
            var expressionViewModel = sender as CalculatedFieldViewModel;
            if (expressionViewModel != null)
            {
                UpdateExpressionIntoCollection(expressionViewModel);
                DataEngine.SelectedExpression = expressionViewModel.SelectedExpression;
                IsTableResized = true;
                this.CompleteDataDesignFinish();
                var worker = new BackgroundWorker();
                worker.DoWork += (obj, arg) =>
                {
                    OnExpressionCollectionChanged();
                };
                worker.RunWorkerCompleted += (obj, arg) =>
                {
                    if (ConnectionType == ConnectionProviderType.SsasDataMart)
                        return;
                    UpdateDataGridData();
                };
                worker.RunWorkerAsync();               
            }
        }

        /// <summary>
        /// Same steps as the edit handler, triggered when the calculated field editor reports a
        /// deleted expression.
        /// </summary>
        private void ExpressionEditorUC_ExpressionColumnDeleted(object sender, EventArgs args)
        {
            var expressionViewModel = sender as CalculatedFieldViewModel;
            if (expressionViewModel != null)
            {
                UpdateExpressionIntoCollection(expressionViewModel);
                DataEngine.SelectedExpression = expressionViewModel.SelectedExpression;
                IsTableResized = true;
                this.CompleteDataDesignFinish();
                var worker = new BackgroundWorker();
                worker.DoWork += (obj, arg) =>
                {
                    OnExpressionCollectionChanged();
                };
                worker.RunWorkerCompleted += (obj, arg) =>
                {
                    if (ConnectionType == ConnectionProviderType.SsasDataMart)
                        return;
                    UpdateDataGridData();
                };
                worker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Same steps as the edit handler, triggered when the calculated field editor reports an
        /// added expression.
        /// </summary>
        private void ExpressionEditorUC_ExpressionColumnAdded(object sender, EventArgs args)
        {
            var expressionViewModel = sender as CalculatedFieldViewModel;
            if (expressionViewModel != null)
            {
                UpdateExpressionIntoCollection(expressionViewModel);
                DataEngine.SelectedExpression = expressionViewModel.SelectedExpression;
                IsTableResized = true;
                this.CompleteDataDesignFinish();
                var worker = new BackgroundWorker();
                worker.DoWork += (obj, arg) =>
                {
                    OnExpressionCollectionChanged();
                };
                worker.RunWorkerCompleted += (obj, arg) =>
                {
                    if (ConnectionType == ConnectionProviderType.SsasDataMart)
                        return;
                    UpdateDataGridData();
                };
                worker.RunWorkerAsync();
            }
        }

        private void UpdateExpressionIntoCollection(CalculatedFieldViewModel expressionViewModel)
        {
            if (expressionViewModel != null)
            {
                // Works only when the editor's schema holds an "Expression Fields" group. A clone
                // is taken, so the shared collection does not hold the editor's own group object.
                if (expressionViewModel.SchemaInfoCollection.Any(i => i.ColumnName == "Expression Fields"))
                {
                    var schemaInfoDetails = expressionViewModel.SchemaInfoCollection.FirstOrDefault(j => j.ColumnName == "Expression Fields").Clone() as SchemaInfo;
                    if (schemaInfoDetails != null)
                    {
                        // An existing group is emptied and refilled in place, so anything
                        // referencing that group object sees the new children. When no group
                        // exists yet, the clone itself is appended.
                        var expressionschemaInfo = _schemaInfoCollectionDetails.FirstOrDefault(j => j.ColumnName == "Expression Fields");
                        if (expressionschemaInfo != null)
                        {
                            expressionschemaInfo.SchemaInfoCollection.Clear();
                            schemaInfoDetails.SchemaInfoCollection.ForEach(expressionschemaInfo.SchemaInfoCollection.Add);
                        }
                        else
                        {
                            _schemaInfoCollectionDetails.Add(schemaInfoDetails);
                        }
                    }
                }
                // Finish is enabled for any non-null view model, even when no expression group was
                // found.
                EnableFinish = true;
            }
        }

        #endregion

        /// <summary>
        /// Returns the smallest n of 1 or more for which no child of the "Expression Fields" group
        /// has a ToString of "Expression"+n. With children Expression1, Expression2 and Expression4
        /// the result is 3. An empty group gives 1, and a missing group also gives 1 because the
        /// loop is skipped.
        /// </summary>
        private static int GetExpressionColumnNameCount(List<SchemaInfo> schemaInfoCollection)
        {
            int index;
            SchemaInfo expressionSchemaInfo = schemaInfoCollection.FirstOrDefault(j => j.ColumnName == "Expression Fields");
            if (expressionSchemaInfo != null && expressionSchemaInfo.SchemaInfoCollection.Count == 0)
            {
                index = 1;
            }
            else
            {
                var count = 1;
                while (expressionSchemaInfo != null &&
                       expressionSchemaInfo.SchemaInfoCollection.Any(x => x.ToString() == "Expression" + count))
                {
                    count++;
                }

                index = count;
            }
            return index;
        }
    }
}
