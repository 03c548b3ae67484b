/*
 * Moves an ODBC ANSI SQL relational data source from inline query mode to extract mode, and opens
 * the dynamic parameter window. SwitchToExtractMode does the switch on a BackgroundWorker. It
 * copies the connection properties through binary serialization and builds an extract report in an
 * internal SQLite database under the TempDB folder. It then reattaches the original report, join
 * relations and schema, and calls ConvertExpressionToExtractMode to rebuild the expression text
 * before it replaces the entry in DataSourceWizardViewModel.RdbDictionary. IsSwitchToExtractMode
 * asks the user whether to switch when unsupported features are found, and
 * DynamicParameterWindowConfiguration loads the stored dynamic query parameters into a new modal
 * window on the UI dispatcher.
 */
using DashboardApplication.CustomControls;
using DashboardApplication.DataConnection.Model;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.DataConnection.Views;
using DashboardApplication.DesignerLogManager;
using DashboardApplication.Localization;
using DashboardApplication.Model;
using DashboardApplication.Modules;
using Microsoft.Win32;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.DataExtracter;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Serialization;
using Syncfusion.Dashboard.Serialization.Serialization.DataSources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;

namespace DashboardApplication.ViewModel
{
    /// <summary>
    /// A View Model for MainWindow - Maintains all the properties,method,event for the MainWindow. 
    /// </summary>
    public partial class MainWindowViewModel : ViewModelBase
    {
        /// <summary>
        /// Convert the expression field from inline query mode to extract mode for multiple data model
        /// </summary>
        /// <param name="relationalConnectionProperties">Instance of RelationalConnectionProperties</param>
        /// <param name="schemaInfoCollection">List of schema info</param>
        private static void ConvertExpressionToExtractMode(RelationalConnectionProperties relationalConnectionProperties, ObservableCollection<SchemaInfo> schemaInfoCollection)
        {
            // IsExtractMode is set once, before any call, so every MultipleTableExpressionFormat
            // call below formats in extract mode for the ODBC ANSI SQL provider with the default
            // DBMS type.
            ExpressionStringGeneration expressionStringGeneration = new ExpressionStringGeneration(ConnectionProviderType.OdbcAnsiSql, default(OdbcDbmsType));
            expressionStringGeneration.IsExtractMode = true;
            // In the two schema collections the IsExpression filter tests the parent entry, and
            // each of its child columns gets FormattedExpression rebuilt from DisplayText;
            // DisplayText itself is never changed.
            foreach (SchemaInfo schemaInfo in relationalConnectionProperties.DataEngine.OriginalSchemaInfoCollection.Where(i => i.IsExpression))
            {
                foreach (SchemaInfo columnSchemaInfo in schemaInfo.SchemaInfoCollection)
                {
                    string expression = columnSchemaInfo.Expression.DisplayText;
                    // Every call resolves names against the engine's OriginalSchemaInfoCollection
                    // and gets the caller's schemaInfoCollection as its last argument, so that
                    // collection must be set on the engine before this method runs.
                    columnSchemaInfo.Expression.FormattedExpression = expressionStringGeneration.MultipleTableExpressionFormat(relationalConnectionProperties.DataEngine.OriginalSchemaInfoCollection, expression, true, schemaInfoCollection);
                }
            }

            // SchemaDetails is handled in the same way, so expression fields listed there get the
            // same regenerated text as the engine's schema.
            foreach (SchemaInfo schemaInfo in relationalConnectionProperties.SchemaDetails.Where(i => i.IsExpression))
            {
                foreach (SchemaInfo columnSchemaInfo in schemaInfo.SchemaInfoCollection)
                {
                    string expression = columnSchemaInfo.Expression.DisplayText;
                    columnSchemaInfo.Expression.FormattedExpression = expressionStringGeneration.MultipleTableExpressionFormat(relationalConnectionProperties.DataEngine.OriginalSchemaInfoCollection, expression, true, schemaInfoCollection);
                }
            }

            // Within each report the filter tests the elements themselves: column, row,
            // calculation, KPI and filter elements that are expressions are rewritten, and every
            // other element keeps its FormattedExpression.
            foreach (RelationalReport relatinalReport in relationalConnectionProperties.Reports)
            {
                foreach (SchemaInfo columnSchemaInfo in relatinalReport.ColumnElements.Where(i => i.IsExpression))
                {
                    string expression = columnSchemaInfo.Expression.DisplayText;
                    columnSchemaInfo.Expression.FormattedExpression = expressionStringGeneration.MultipleTableExpressionFormat(relationalConnectionProperties.DataEngine.OriginalSchemaInfoCollection, expression, true, schemaInfoCollection);
                }

                foreach (SchemaInfo rowSchemaInfo in relatinalReport.RowElements.Where(i => i.IsExpression))
                {
                    string expression = rowSchemaInfo.Expression.DisplayText;
                    rowSchemaInfo.Expression.FormattedExpression = expressionStringGeneration.MultipleTableExpressionFormat(relationalConnectionProperties.DataEngine.OriginalSchemaInfoCollection, expression, true, schemaInfoCollection);
                }

                foreach (SchemaInfo calsSchemaInfo in relatinalReport.Calculations.Where(i => i.IsExpression))
                {
                    string expression = calsSchemaInfo.Expression.DisplayText;
                    calsSchemaInfo.Expression.FormattedExpression = expressionStringGeneration.MultipleTableExpressionFormat(relationalConnectionProperties.DataEngine.OriginalSchemaInfoCollection, expression, true, schemaInfoCollection);
                }

                foreach (SchemaInfo kpiSchemaInfo in relatinalReport.KpiElements.Where(i => i.IsExpression))
                {
                    string expression = kpiSchemaInfo.Expression.DisplayText;
                    kpiSchemaInfo.Expression.FormattedExpression = expressionStringGeneration.MultipleTableExpressionFormat(relationalConnectionProperties.DataEngine.OriginalSchemaInfoCollection, expression, true, schemaInfoCollection);
                }

                foreach (SchemaInfo filterSchemaInfo in relatinalReport.FilterElements.Where(i => i.IsExpression))
                {
                    string expression = filterSchemaInfo.Expression.DisplayText;
                    filterSchemaInfo.Expression.FormattedExpression = expressionStringGeneration.MultipleTableExpressionFormat(relationalConnectionProperties.DataEngine.OriginalSchemaInfoCollection, expression, true, schemaInfoCollection);
                }
            }
        }

        /// <summary>
        /// Checks if the report has any relation in join.
        /// </summary>
        /// <param name="relatinalReport">The relatinal report.</param>
        /// <param name="multiDataSourceJoinRelations">The multi data source join relations.</param>
        /// <returns></returns>
        private static bool NotValidRelationship(RelationalReport relatinalReport, List<MultiDataSourceJoinRelation> multiDataSourceJoinRelations)
        {
            // A null or empty relation list means there is nothing to check, so the method returns
            // false.
            if (multiDataSourceJoinRelations != null && multiDataSourceJoinRelations.Count > 0)
            {
                // The report's blending data sources are matched against the join relations; any
                // entry whose Value list is empty makes the method return true.
                if (RelationalEngine.GetRequiredRelationship(DataDesignViewModel.GetBlendingDataSourcesAndSchemas(relatinalReport).Item1, multiDataSourceJoinRelations).Any(i => i.Value.Count == 0))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// This method will switch the query mode as extract mode for old relational ODBCAnsiSql DDRD.
        /// </summary>
        internal void SwitchToExtractMode(string datasourceName)
        {
            // An unknown name, or a connection whose engine is null or is not ODBC ANSI SQL,
            // returns without any change or message.
            if (DataSourceWizardViewModel.RdbDictionary.ContainsKey(datasourceName))
            {
                RelationalConnectionProperties relationalConnectionProperties = DataSourceWizardViewModel.RdbDictionary[datasourceName];
                if (relationalConnectionProperties.DataEngine != null && relationalConnectionProperties.DataEngine.ConnectionType == ConnectionProviderType.OdbcAnsiSql)
                {
                    // The extract goes to an internal SQLite database in the TempDB folder. The
                    // path is built by plain concatenation, so EnvironmentFolder must already end
                    // with a path separator.
                    string internalConnectionString = SQLiteExtracter.GetInternalSqliteConnectionString(null, this.EnvironmentFolder + "TempDB\\");

                    BackgroundWorker backgroundWorker = new BackgroundWorker();
                    // The abort button is hidden because the worker is never cancelled; the box
                    // only shows the busy state while the switch runs.
                    AlertBox alertBox = new AlertBox();
                    alertBox.AbortButton.Visibility = Visibility.Collapsed;
                    alertBox.WaitingText = ResourceWrapper.OdbcAnsiSqlSwitchingToExtractMode;
                    alertBox.WaitingHeaderText = ResourceWrapper.OdbcAnsiSqlSwitching;
                    alertBox.IsBusy = true;
                    // The whole switch runs inside DoWork, off the UI thread. Any exception is
                    // caught and kept in exInfo, so it can be reported after the busy state is
                    // cleared.
                    backgroundWorker.DoWork += delegate
                    {
                        bool isSwitched = false;
                        Exception exInfo = null;
                        try
                        {
                            // For a data source named Sales the extract report is named
                            // Sales_ExtractInfo.
                            string newReportName = datasourceName + "_ExtractInfo";
                            RelationalReport relationalReport = null;
                            // ForEach overwrites relationalReport on each pass, so it ends as the
                            // last report in the list, or stays null when there are none.
                            relationalConnectionProperties.Reports.ForEach(i =>
                            {
                                relationalReport = i;
                            });

                            // The old engine is disposed before the copy is made, yet its
                            // OriginalSchemaInfoCollection is still read further down.
                            relationalConnectionProperties.DataEngine.Dispose();

                            //Switch to extract mode
                            bool isSwitchedMessageDisplayed = false;

                            // The serialize and deserialize round trip through a MemoryStream
                            // yields separate properties to build the extract on; the
                            // RdbDictionary entry is replaced only at the end.
                            Stream stream = new MemoryStream();
                            BinarySerializationHelper.Serialize(stream, relationalConnectionProperties);
                            // Rewinds the stream so deserialization reads from the first byte
                            // written.
                            stream.Position = 0;

                            MemoryStream selectedStream = BinarySerializationHelper.DeserializeFromBinaryStream(stream) as MemoryStream;
                            RelationalConnectionProperties newRelationalConnectionPorpertiesCollection = BinarySerializationHelper.GetSerializableObject<RelationalConnectionProperties>(selectedStream);

                            // CreateExtractReport builds the extract from the first report's
                            // GridSchemaInfo and returns the engine that replaces the copied one;
                            // it can also set isSwitchedMessageDisplayed through the ref argument.
                            newRelationalConnectionPorpertiesCollection.DataEngine = ExtractionSelectionWindowViewModel.CreateExtractReport(internalConnectionString, newRelationalConnectionPorpertiesCollection.DataEngine, newReportName, newRelationalConnectionPorpertiesCollection.Reports[0].GridSchemaInfo, ref isSwitchedMessageDisplayed);

                            // A null engine leaves RdbDictionary untouched, and neither a success
                            // nor an error alert is shown.
                            if (newRelationalConnectionPorpertiesCollection.DataEngine != null)
                            {
                                RelationalConnectionProperties finalRelationalConnectionProperties = null;
                                // The deserialized reports are dropped and the original report
                                // object is put back, so the new connection keeps using the same
                                // report instance.
                                newRelationalConnectionPorpertiesCollection.Reports.Clear();

                                newRelationalConnectionPorpertiesCollection.Reports.Add(relationalReport);
                                finalRelationalConnectionProperties = newRelationalConnectionPorpertiesCollection;
                                finalRelationalConnectionProperties.IsPersisted = false;
                                // The original engine's schema collection is handed over, so the
                                // new extract engine shares the same schema objects.
                                finalRelationalConnectionProperties.DataEngine.OriginalSchemaInfoCollection = relationalConnectionProperties.DataEngine.OriginalSchemaInfoCollection;

                                // Join relations are taken from the original connection's first
                                // report. Each is flagged LocalRelation, and the same relation
                                // objects go into a fresh list on the new connection's first
                                // report.
                                if (relationalConnectionProperties.Reports[0].MultiDataSourceJoinRelations.Count > 0)
                                {
                                    relationalConnectionProperties.Reports[0].MultiDataSourceJoinRelations.ForEach(i => i.LocalRelation = true);
                                    finalRelationalConnectionProperties.Reports[0].MultiDataSourceJoinRelations = new List<MultiDataSourceJoinRelation>();
                                    finalRelationalConnectionProperties.Reports[0].MultiDataSourceJoinRelations.AddRange(relationalConnectionProperties.Reports[0].MultiDataSourceJoinRelations);
                                }

                                // Each RelationSchemaInfo in the shared schema collection gets the
                                // original collection through Replace; other schema entries are
                                // left alone.
                                foreach (SchemaInfo schemaInfo in finalRelationalConnectionProperties.DataEngine.OriginalSchemaInfoCollection)
                                {
                                    if (schemaInfo is RelationSchemaInfo)
                                    {
                                        (schemaInfo as RelationSchemaInfo).Replace(relationalConnectionProperties.DataEngine.OriginalSchemaInfoCollection);
                                    }
                                }

                                // Expressions are regenerated last, after the engine, schema and
                                // relations are in place, with the new connection's SchemaDetails
                                // as the target schema list.
                                ConvertExpressionToExtractMode(finalRelationalConnectionProperties, new ObservableCollection<SchemaInfo>(newRelationalConnectionPorpertiesCollection.SchemaDetails));

                                // The dictionary entry is replaced only at this point, so an
                                // exception thrown earlier leaves the old properties registered
                                // under this name.
                                DataSourceWizardViewModel.RdbDictionary[datasourceName] = finalRelationalConnectionProperties;

                                isSwitched = true;
                                // When CreateExtractReport has set isSwitchedMessageDisplayed, the
                                // success alert is suppressed even though the new properties were
                                // stored.
                                if (isSwitchedMessageDisplayed)
                                {
                                    isSwitched = false;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any failure, including a connection with no reports when Reports[0]
                            // is read, is kept here and shown as an alert instead of escaping the
                            // worker.
                            exInfo = ex;
                        }
                        // This runs on the worker thread; the busy state is set through the
                        // dispatcher, and the alerts hand themselves to it.
                        Application.Current.Dispatcher.Invoke(new Action(() => alertBox.IsBusy = false));
                        if (exInfo != null)
                        {
                            // An error is reported with the data source name and the exception
                            // message.
                            DisplayAlert(datasourceName, exInfo.Message);
                        }
                        else
                        {
                            if (isSwitched)
                            {
                                // The success message is formatted with the data source name in
                                // the current culture.
                                DisplayAlert(string.Format(CultureInfo.CurrentCulture, ResourceWrapper.OdbcAnsiSqlSwitchedMessage, datasourceName));
                            }
                        }
                    };
                    // RunWorkerCompleted fires after DoWork returns, also after a caught error,
                    // and reselects the data source by name whether or not the switch succeeded.
                    backgroundWorker.RunWorkerCompleted += delegate(object o, RunWorkerCompletedEventArgs args)
                    {
                        this.SelectedDataSource = datasourceName;
                    };
                    // The argument is not read by DoWork, whose anonymous delegate takes its state
                    // from closures.
                    backgroundWorker.RunWorkerAsync(this);
                }
            }
        }

        /// <summary>
        /// Check the current data engines whether it is enabled query error or not and based on it display the different message.
        /// </summary>
        /// <param name="unsupportedFeatures">The unsupported feature in the data engine.</param>
        /// <param name="ex">The exception raised in the data engine.</param>
        /// <returns>The returns the message has been displayed for switching to extract mode.</returns> 
        internal static MessageBoxResult IsSwitchToExtractMode(UnsupportedFeatures unsupportedFeatures, Exception ex = null)
        {
            // None is returned when no unsupported feature was found, which tells callers that no
            // prompt was shown.
            MessageBoxResult msgResult = MessageBoxResult.None;
            if (unsupportedFeatures != null && unsupportedFeatures.HasUnsupportedFeature)
            {
                // The query-error-only branch reads ex.Message, so callers that reach it must pass
                // the exception.
                if (unsupportedFeatures.IsOnlyQueryError)
                {
                    msgResult = AlertBox.Show(ResourceWrapper.OdbcAnsiSqlQueryErrorMessage + "\n\n" + ResourceWrapper.OdbcAnsiSqlErrorInformation + "\n\t" + ex.Message + "\n\n" + ResourceWrapper.OdbcAnsiSqlSwitchToExtractMode, MessageBoxButton.YesNo, MessageBoxImage.Error);
                }
                else
                {
                    // Otherwise the prompt lists four operations, numbered 1 to 4, before asking
                    // Yes or No.
                    msgResult = AlertBox.Show(ResourceWrapper.OdbcAnsiSqlExtractModeAlertMessage + "\n\n 1. " + ResourceWrapper.OdbcAnsiSqlChangeDataType + "\n 2. " + ResourceWrapper.OdbcAnsiSqlStandardDeviation + "\n 3. " + ResourceWrapper.OdbcAnsiSqlVariance + "\n 4. " + ResourceWrapper.OdbcAnsiSqlRelativeDateFilter + "\n\n" + ResourceWrapper.OdbcAnsiSqlSwitchToExtractMode, MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                }
                //Clearing the collections after popping up the messagebox
                unsupportedFeatures.Clear();
            }

            // The result is Yes or No from the prompt, or None when no prompt was shown.
            return msgResult;
        }

        /// <summary>
        /// This function updates schema as per the Unique column name for SqlAnsi ODBC connection.
        /// </summary>
        /// <param name="tableSchemaInfo">The schema info.</param>
        internal static void UpdateSchemaKeyInformationForOdbcAnsiSql(SchemaInfo tableSchemaInfo)
        {
            //this is for Odbc Ansi sql
            if (tableSchemaInfo != null)
            {
                // Wraps the unique column name in double quotes, the ANSI SQL form of a quoted
                // identifier; a UniqueColumnName of Order Date gives the key "Order Date" with the
                // quotes included.
                tableSchemaInfo.Key = "\"" + tableSchemaInfo.UniqueColumnName + "\"";
                // Every column is reparented to this table, so the child entries point at the
                // object whose key was just set.
                tableSchemaInfo.SchemaInfoCollection.ForEach(columnSchemaInfo =>
                {
                    columnSchemaInfo.Parent = tableSchemaInfo;
                });
            }
        }
        /// <summary>
        /// Dynamics the parameter window configuration.
        /// </summary>
        /// <param name="IsQueryUsed">if set to <c>true</c> [is query used].</param>
        public void DynamicParameterWindowConfiguration(bool IsQueryUsed)
        {
            // Parameter details go into ParameterDictionary only when debug logging is enabled.
            // The count entry reads DynamicQueryParameters, while the loop walks
            // DynamicParameters.
            if (DashboardApplication.DesignerLogManager.EventLogger.EventLog.IsDebugEnabled)
            {
                DashboardApplication.DesignerLogManager.EventLogger.ParameterDictionary.Clear();
                if (DynamicParameters != null)
                {
                    if (DynamicParameters.Count > 0)
                    {
                        DashboardApplication.DesignerLogManager.EventLogger.ParameterDictionary.Add("Dynamic query parameters count", Convert.ToString(DynamicQueryParameters.Count));
                        foreach (var item in DynamicParameters)
	                    {   
                            // The dictionary is cleared at the start of each parameter, so it
                            // holds one parameter's entries at a time, and the inner ForEach
                            // leaves only the last default value.
                            DashboardApplication.DesignerLogManager.EventLogger.ParameterDictionary.Clear();     
                            DashboardApplication.DesignerLogManager.EventLogger.ParameterDictionary.Add("Parameter name", item.ParameterName);
                            DashboardApplication.DesignerLogManager.EventLogger.ParameterDictionary.Add("Parameter mode", Convert.ToString(item.SelectedModeType));
                            DashboardApplication.DesignerLogManager.EventLogger.ParameterDictionary.Add("Parameter datatype", Convert.ToString(item.SelectedDataType));
                            DashboardApplication.DesignerLogManager.EventLogger.ParameterDictionary.Add("Parameter Show Prompt", Convert.ToString(item.IsShowPrompt));
                            DashboardApplication.DesignerLogManager.EventLogger.ParameterDictionary.Add("Parameter data source", Convert.ToString(item.SelectedDataSource));
                            DashboardApplication.DesignerLogManager.EventLogger.ParameterDictionary.Add("Parameter default value", Convert.ToString(item.DisplayDefaultValue)); 
                            DashboardApplication.DesignerLogManager.EventLogger.ParameterDictionary.Add("Parameter display member", Convert.ToString(item.SelectedDisplayMember));
                            DashboardApplication.DesignerLogManager.EventLogger.ParameterDictionary.Add("Parameter value member", Convert.ToString(item.SelectedValueMember));
                            DashboardApplication.DesignerLogManager.EventLogger.ParameterDictionary.Add("Parameter date range", Convert.ToString(item.SelectedDateRange));
                            DashboardApplication.DesignerLogManager.EventLogger.ParameterDictionary.Add("Parameter start date", Convert.ToString(item.RangeStartDate));
                            DashboardApplication.DesignerLogManager.EventLogger.ParameterDictionary.Add("Parameter end date", Convert.ToString(item.RangeEndDate));
                            if (item.DisplayDefaultValueCollection != null && item.DisplayDefaultValueCollection.Count > 0)
                            {
                                item.DisplayDefaultValueCollection.ForEach(i =>
                                {
                                    DashboardApplication.DesignerLogManager.EventLogger.ParameterDictionary.Clear();
                                    DashboardApplication.DesignerLogManager.EventLogger.ParameterDictionary.Add("Parameter default value from default value collection", i);
                                });
                            }
	                    }
                    }        
                }     
            }           
            // A new window is built on each call, with a data-fetch busy indicator whose abort
            // button is hidden.
            DashboardParameterWindow = new DynamicParameterWindow();
            DashboardParameterWindow.ViewModel.alertBox = new AlertBox()
            {
                WaitingText = ResourceWrapper.WaitingIndicatorSubtitleDataFetch,
                WaitingHeaderText = ResourceWrapper.WaitingIndicatorTitleDataFetch,
                AbortButton = { Visibility = Visibility.Collapsed }
            };
            // All work that touches the window runs through the UI dispatcher, because Invoke
            // blocks until the delegate, dialog included, has finished.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                Collection<string> parameterFields = new Collection<string>();
                List<DynamicParameterModel> dynamicPropertyList = new List<DynamicParameterModel>();
                if (DynamicQueryParameters.Count>0)
                {
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        DashboardParameterWindow.ViewModel.alertBox.IsBusy = true;
                    }));
                    // Each stored parameter is deserialized into a model, and its
                    // SelectedDashboardParameterModel is set to a clone of that model. The list
                    // and Model are assigned on every pass, so Model ends as the last parameter.
                    foreach (DashboardParameter dashboardParameter in DynamicQueryParameters)
                    {
                        parameterFields.Add(dashboardParameter.ParameterName);
                        DashboardParameterWindow.ViewModel.SelectedDynamicParameter = dashboardParameter.ParameterName;
                        DynamicParameterModel dynamicParameterModel = DeserializeDynamicQueryParmetersFromSettings(dashboardParameter);
                        
                        dynamicParameterModel.SelectedDashboardParameterModel = new DynamicParameterModel();
                        dynamicParameterModel.SelectedDashboardParameterModel = dynamicParameterModel.Clone() as DynamicParameterModel;
                        dynamicPropertyList.Add(dynamicParameterModel);
                        DashboardParameterWindow.ViewModel.DynamicParameterProperties = dynamicPropertyList;
                        DashboardParameterWindow.ViewModel.Model = dynamicParameterModel;
                    }
                }
                // Parameter names are assigned even when none exist, giving the window an empty
                // field list in that case.
                DashboardParameterWindow.ViewModel.ParameterFields = parameterFields;
                DashboardParameterWindow.ViewModel.IsFromDatasourceMode = IsQueryUsed;
                // Delete is enabled only when at least one parameter field exists.
                DashboardParameterWindow.ViewModel.EnableDeleteButton = DashboardParameterWindow.ViewModel.ParameterFields.Count > 0 ? true : false;
                if (IsQueryUsed)
                {
                    // In query-driven use a blank parameter is appended after the loaded ones, and
                    // IsFromDatasourceMode is set again after that call.
                    DashboardParameterWindow.ViewModel.AddEmptyParameter();
                    DashboardParameterWindow.ViewModel.IsFromDatasourceMode = IsQueryUsed;
                }

                // ShowDialog blocks until the window closes, and the surrounding Invoke waits for
                // it.
                DashboardParameterWindow.ShowDialog();
            }));

            // Because of that wait, this event is logged only after the dialog has closed.
            EventLogger.LogEvent("Dashboard parameter window opened",DashboardApplication.DesignerLogManager.EventLogger.Module.DashboardParameter);
        }

        /// <summary>
        /// To set/reset whether the parameter control is enabled/disable when current user details property is set/reset
        /// </summary>
        /// <param name="DashboardParamSelectedModel">Dynamic parameter model instance</param>
        public void UpdateCurrentUserDetails(DynamicParameterModel DashboardParamSelectedModel)
        {
            // Only a model whose CurrentUserDetail differs from the default CurrentUserType value
            // is passed to dynamicparam with true; other models leave it unchanged, and a null
            // model throws here.
            if (DashboardParamSelectedModel.CurrentUserDetail != default(CurrentUserType))
            {
                dynamicparam.UpdateDashboardParameter(DashboardParamSelectedModel, true);
            }
        }
    }
}
