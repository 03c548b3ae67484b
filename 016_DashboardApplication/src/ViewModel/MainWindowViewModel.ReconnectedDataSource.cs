/*
 * Rebinds a saved data source to a new connection and rebuilds the engine and registry entries
 * that describe it. It first keeps a clone of the old connection properties. It then remaps
 * relationship table and column identifiers from the old tree-view schema to the new schema by
 * caption and column name, and fills the passed RelationalEngine from the saved connection
 * properties. It resets every open dashboard report against the new fields. File, web, JSON, XML
 * and OLAP-extract sources are copied table by table into a local SQLite store. Finally the engine
 * is registered in the static RdbDictionary and in RelationalDataManagerList, and the blending
 * engines are rebuilt from all registered engines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Web;
using System.ComponentModel;
using System.Resources;
using System.Windows;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Windows.Forms;
using DashboardApplication.Views;
using System.Reflection;
using System.Windows.Controls;
using System.IO;
using DashboardApplication.Modules;
using DashboardApplication.CustomControls;
using System.ServiceModel.Syndication;
using System.Timers;
using Syncfusion.Dashboard.Base.Serialization;
using Microsoft.AnalysisServices.AdomdClient;
using Syncfusion.Dashboard.Linq;
using System.Security.AccessControl;
using System.Diagnostics.CodeAnalysis;
using DashboardApplication.DataConnection.Views;
using DashboardApplication.DataConnection.ViewModel;
using Syncfusion.Dashboard.Base.Data;
using System.Threading.Tasks;
using DashboardApplication.Localization;
using Syncfusion.Server.Base.Encryption;
using Syncfusion.Dashboard.Base.Data.RestApi;
using Newtonsoft.Json;
using Kent.Boogaart.KBCsv;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.DataExtracter;
using Ej = Syncfusion.Dashboard.Serialization.Serialization.DataSources;
using Application = System.Windows.Application;
using FieldInfo = Syncfusion.Dashboard.Base.Serialization.FieldInfo;
using ParameterInfo = Syncfusion.Dashboard.Base.Data.ParameterInfo;
using ConnectionProviderType = Syncfusion.Dashboard.Base.Data.ConnectionProviderType;

namespace DashboardApplication.ViewModel
{
    /// <summary>
    /// Specifies the ViewModel class for MainWindow.xaml
    /// </summary>
    /// 
    public partial class MainWindowViewModel : ViewModelBase
    {
        /// <summary>
        /// Check data source and reload the data source.
        /// </summary>
        /// <param name="datasource">Specifies the Data Source</param>
        /// <param name="connectionString">Specifies the ConnectionString</param>
        /// <param name="connectionType">Specifies the connection type</param>
        /// <param name="isExtractMode">Specifies the IsExtractMode</param>
        /// <param name="schemaInfos">Specifies the schema Info</param>
        /// <param name="selectedDbmsType">selected Dbms Type</param>
        /// <param name="listOfInvalidColumns">list Of Invalid Columns</param>
        /// <param name="odbcServerSupportedKeywords">odbc ServerSupportedKeywords</param>
        /// <param name="jsonDataInfo">Specifies the JSON Data Info</param>
        /// <param name="relationalDataEngine">Specifies the relational Data Engine</param>
        [SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals")]
        public void LoadReconnectedDatasource(DataSource datasource, string connectionString, ConnectionProviderType connectionType, bool isExtractMode, List<SchemaInfo> schemaInfos, OdbcDbmsType selectedDbmsType, List<FieldInfo> listOfInvalidColumns, Syncfusion.Dashboard.Base.Data.OdbcAnsiSql.OdbcServerSupportedKeywords odbcServerSupportedKeywords, Syncfusion.Dashboard.Base.Data.Json.JsonDataInfo jsonDataInfo, RelationalEngine relationalDataEngine)
        {
            // Old fields flattened from the saved tree view; together with listOfNewSchema, these
            // let the report reset pair each old field with its new column.
            var listofFields = new List<FieldInfo>();
            var listOfNewSchema = new List<SchemaInfo>();
            List<SchemaInfo> listOfInvalidSchema = new List<SchemaInfo>();
            List<SchemaInfo> listOfOriginalschema = new List<SchemaInfo>();
            // The main window holds the shared collections used below: old schema snapshots, open
            // designers, the global filter report and the overall data source list.
            MainWindow curWindow = Application.Current != null && Application.Current.MainWindow != null ? Application.Current.MainWindow as MainWindow : null;
            // When the data source now open in the data design view is already registered, a clone
            // of its current connection properties is kept as the pre-reconnect snapshot under
            // that name.
            if (DataSourceWizardViewModel.RdbDictionary.ContainsKey(curWindow.DashboardDesigner.DataDesignView.ViewModel.DataSourceName))
            {
                // Any earlier snapshot under the same name is removed first, so the Add below
                // never meets an existing key and the latest state wins.
                if (curWindow.ListOfOldSchemaCollections.ContainsKey(curWindow.DashboardDesigner.DataDesignView.ViewModel.DataSourceName))
                {
                    curWindow.ListOfOldSchemaCollections.Remove(curWindow.DashboardDesigner.DataDesignView.ViewModel.DataSourceName);
                }

                curWindow.ListOfOldSchemaCollections.Add(curWindow.DashboardDesigner.DataDesignView.ViewModel.DataSourceName, (DataSourceWizardViewModel.RdbDictionary[curWindow.DashboardDesigner.DataDesignView.ViewModel.DataSourceName] as RelationalConnectionProperties).Clone() as RelationalConnectionProperties);
            }

            // Every field of every old table goes into one flat list, in table order.
            datasource.TreeViewSchemaInfo.ForEach(i => i.Fields.ForEach(j => listofFields.Add(j)));
            // New column schemas are gathered from every table except the "Expression Fields"
            // group; that group's columns are appended only after calculated fields are handled
            // further down.
            schemaInfos.ForEach(i => { if (!i.ColumnName.Equals("Expression Fields")) { i.SchemaInfoCollection.ForEach(j => listOfNewSchema.Add(j)); } });

            // Used as a collector: each ResetReportAfterReconnect call receives it, and its
            // Reports end up on the new connection properties.
            var designReport = new DashboardReport();

            // The manager list is created on demand so the registration near the end can add to
            // it.
            if (RelationalDataManagerList == null)
            {
                RelationalDataManagerList = new Dictionary<string, RelationalEngine>();
            }

            // Each column of an invalid table is serialized into a FieldInfo and added to the
            // caller's listOfInvalidColumns, which later steps use to drop or reset dependent
            // fields.
            if (listOfInvalidSchema != null && listOfInvalidSchema.Count > 0)
            {
                listOfInvalidSchema.ForEach(schema => schema.SchemaInfoCollection.ForEach(info =>
                                {
                                    FieldInfo listOfInvalidField = FieldInfoSerialization(info);
                                    listOfInvalidColumns.Add(listOfInvalidField);
                                }));
            }

            // Conditions recorded as invalid by the data design view are removed from every
            // relationship before remapping; a condition not present in a relationship is simply
            // left alone by List.Remove.
            datasource.TableRelationshipInformation.ForEach(
                i =>
                {
                    foreach (Syncfusion.Dashboard.Base.Serialization.DataSources.RelationshipCondtion item in DashboardApplication.DataConnection.ViewModel.DataDesignViewModel.invalidRelation)
                    {
                        var temp = i.RelationshipConditions.Remove(item);
                    }
                }
            );
            // Table identifiers are remapped by caption. The old unique name finds the old
            // tree-view table, and its caption picks the new schema table. Example: old left
            // "Orders1" with caption "Orders" becomes the UniqueColumnName of the new table
            // captioned "Orders", or null if no new table has that caption.
            datasource.TableRelationshipInformation.ForEach(relationship =>
            {
                // A null left table name stays null instead of being looked up.
                relationship.LeftTableUniqueColumnName = relationship.LeftTableUniqueColumnName != null ?
                                        schemaInfos.FirstOrDefault(temp => datasource.TreeViewSchemaInfo.FirstOrDefault(k => k.UniqueColumnName == relationship.LeftTableUniqueColumnName).Caption == temp.Caption)?.UniqueColumnName : null;
                relationship.RightTableUniqueColumnName = schemaInfos.FirstOrDefault(temp => datasource.TreeViewSchemaInfo.FirstOrDefault(k => k.UniqueColumnName == relationship.RightTableUniqueColumnName).Caption == temp.Caption)?.UniqueColumnName;
                // Only relationships that still have conditions get their column identifiers
                // remapped; the else branch handles those left empty.
                if (relationship.RelationshipConditions != null && relationship.RelationshipConditions.Count > 0)
                {
                    relationship.RelationshipConditions.ForEach(
                        relationshipCondition =>
                        {
                            datasource.TreeViewSchemaInfo.ForEach(
                                oldTable =>
                                {
                                    // The old table owning the condition's left column is found by
                                    // unique name. The new column is then matched by plain
                                    // ColumnName inside the new table of the same caption. If
                                    // several new tables match, the last one assigned wins.
                                    if (oldTable.Fields.Any(oldTableSchema => oldTableSchema.UniqueColumnName == relationshipCondition.LeftUniqueColumnName))
                                    {
                                        FieldInfo tempOldLeftColumnSchema = oldTable.Fields.First(k => k.UniqueColumnName == relationshipCondition.LeftUniqueColumnName);
                                        foreach (SchemaInfo temp in schemaInfos.Where(newTable => newTable.Caption == oldTable.Caption && newTable.SchemaInfoCollection.Any(schema => schema.ColumnName == tempOldLeftColumnSchema.ColumnName)))
                                        {
                                            relationshipCondition.LeftUniqueColumnName = temp.SchemaInfoCollection.First(schema => schema.ColumnName == tempOldLeftColumnSchema.ColumnName).UniqueColumnName;
                                        }
                                    }

                                    // Same remapping for the right column, done independently, so
                                    // a condition whose two sides live in different tables is
                                    // handled on each side.
                                    if (oldTable.Fields.Any(oldTableSchema => oldTableSchema.UniqueColumnName == relationshipCondition.RightUniqueColumnName))
                                    {
                                        FieldInfo tempOldRightColumnSchema = oldTable.Fields.First(k => k.UniqueColumnName == relationshipCondition.RightUniqueColumnName);
                                        foreach (SchemaInfo temp in schemaInfos.Where(newTable => newTable.Caption == oldTable.Caption && newTable.SchemaInfoCollection.Any(schema => schema.ColumnName == tempOldRightColumnSchema.ColumnName)))
                                        {
                                            relationshipCondition.RightUniqueColumnName = temp.SchemaInfoCollection.First(schema => schema.ColumnName == tempOldRightColumnSchema.ColumnName).UniqueColumnName;
                                        }
                                    }
                                });
                        });
                }
                else
                {
                    // A relationship with no conditions left cannot join, so the new table it
                    // points to on its right side is removed from schemaInfos. That table is then
                    // not registered or copied into SQLite below.
                    List<SchemaInfo> invalidSchemaTempValue = new List<SchemaInfo>();
                    schemaInfos.ForEach(schema =>
                            {
                                if (schema.UniqueColumnName == relationship.RightTableUniqueColumnName)
                                {
                                    invalidSchemaTempValue.Add(schema);
                                }
                            });
                    // Matches are collected first and removed afterwards, because removing from
                    // schemaInfos inside its own ForEach would change the list while it is being
                    // enumerated.
                    if (invalidSchemaTempValue != null && invalidSchemaTempValue.Count > 0)
                    {
                        foreach (SchemaInfo value in invalidSchemaTempValue)
                        {
                            bool removed = schemaInfos.Remove(value);
                        }
                    }
                }
            });

            // Live-connection settings are copied only when the saved source has them; otherwise
            // the engine keeps its existing values.
            if (datasource.LiveConnectionProperties != null)
            {
                relationalDataEngine.LiveConnectionString = datasource.LiveConnectionProperties.LiveConnectionString;
                relationalDataEngine.LiveConnectionType = datasource.LiveConnectionProperties.LiveConnectionType;
                relationalDataEngine.LiveTableName = datasource.LiveConnectionProperties.LiveTableName;
                relationalDataEngine.IsPublish = datasource.LiveConnectionProperties.IsPublish;
            }

            // From here the engine is configured from the new connection arguments plus the saved
            // query, stored-procedure and parameter settings.
            relationalDataEngine.ConnectionString = connectionString;
            relationalDataEngine.ConnectionType = connectionType;
            relationalDataEngine.OdbcDbmsServerType = selectedDbmsType;
            relationalDataEngine.OdbcServerSupportedKeywords = odbcServerSupportedKeywords;
            relationalDataEngine.IsExtractMode = isExtractMode;
            relationalDataEngine.DataSourceName = datasource.Name;
            relationalDataEngine.IsQueryMode = datasource.ConnectionProperties.IsQueryMode;
            relationalDataEngine.QueryText = datasource.ConnectionProperties.QueryText;
            relationalDataEngine.Parameters = datasource.ConnectionProperties.QueryParameters;
            relationalDataEngine.DashboardParameters = datasource.ConnectionProperties.DashboardParameters;
            relationalDataEngine.ConnectionOption = datasource.ConnectionProperties.ConnectionOption;
            relationalDataEngine.StoredProcedureName = datasource.ConnectionProperties.StoredProcedureName;
            relationalDataEngine.StoredProcedureCaption = datasource.ConnectionProperties.StoredProcedureCaption;
            // The stored-procedure info is rebuilt fresh and then filled with the same query
            // parameters that were assigned to Parameters above.
            relationalDataEngine.StoredProcedureParameterInfo = new ParameterInfo
            {
                StoredProcedureName = datasource.ConnectionProperties.StoredProcedureName,
                StoredProcedureCaption = datasource.ConnectionProperties.StoredProcedureCaption,
            };
            foreach (var paramenterInfo in datasource.ConnectionProperties.QueryParameters)
            {
                relationalDataEngine.StoredProcedureParameterInfo.ParameterCollection.Add(paramenterInfo);
            }

            relationalDataEngine.User = User;
            relationalDataEngine.JsonDataInfo = jsonDataInfo;

            // Cross-source joins that involve this data source are dropped only when other sources
            // are registered and this source's registered engine has a different connection
            // string. Reconnecting to the same connection string therefore keeps its joins.
            if (datasource.MultiDataSourceJoinRelations != null && datasource.MultiDataSourceJoinRelations.Count > 0 && DataSourceWizardViewModel.RdbDictionary != null && DataSourceWizardViewModel.RdbDictionary.Count > 1 && DataSourceWizardViewModel.RdbDictionary[relationalDataEngine.DataSourceName].DataEngine.ConnectionString != relationalDataEngine.ConnectionString)
            {
                datasource.MultiDataSourceJoinRelations.RemoveAll(i => i.LeftDataSource == relationalDataEngine.DataSourceName || i.RightDataSource == relationalDataEngine.DataSourceName);
            }

            // The engine shares the data source's join list instance, so later changes to one are
            // seen through the other.
            relationalDataEngine.MultiDataSourceJoinRelations = datasource.MultiDataSourceJoinRelations;

            //To handle unique columnname
            SetInitialFiltersForReconnectedTable(datasource, relationalDataEngine, listofFields, listOfNewSchema, listOfInvalidColumns);

            //To handle calculated field
            GetExpressionForReconnectedTable(datasource, schemaInfos, listOfInvalidColumns, connectionType, selectedDbmsType, relationalDataEngine);
            // A separate copy is iterated so that schemaInfos can have tables removed inside the
            // loop without changing the list being enumerated.
            schemaInfos.ForEach(item => listOfOriginalschema.Add(item));
            // Any new table whose ColumnName equals that of an invalid schema entry is removed
            // from schemaInfos.
            listOfOriginalschema.ForEach(schema =>
                                                    listOfInvalidSchema.ForEach(item =>
                                                    {
                                                        if (schema.ColumnName.Equals(item.ColumnName))
                                                        {
                                                            schemaInfos.Remove(schema);
                                                        }
                                                    }));
            // The "Expression Fields" group is appended now, after
            // GetExpressionForReconnectedTable has run, so the report reset sees calculated fields
            // as they stand after that step.
            schemaInfos.ForEach(schema =>
            {
                if (schema.ColumnName.Equals("Expression Fields"))
                {
                    schema.SchemaInfoCollection.ForEach(i => listOfNewSchema.Add(i));
                }
            });

            // Every open designer's current report is reset against the old and new field lists.
            // All of them share designReport as the collector.
            foreach (DashboardDesigner dashboard in curWindow.DashboardDesignerCollection)
            {
                ResetReportAfterReconnect(listOfInvalidColumns, relationalDataEngine, listofFields, listOfNewSchema, designReport, dashboard.CurrentDashboardReport);
            }

            // The global filter report is reset only when it exists and holds at least one report.
            if (curWindow.GlobalFilterDashboardReport != null && curWindow.GlobalFilterDashboardReport.Reports?.Count > 0)
            {
                ResetReportAfterReconnect(listOfInvalidColumns, relationalDataEngine, listofFields, listOfNewSchema, designReport, curWindow.GlobalFilterDashboardReport);
            }

            #region PreviousVersion

            // For an ODBC SQLite source, the earlier internal store is reused when the saved
            // source has a temp connection string and was saved with the same connection type. The
            // decrypted connection string has its fixed prefix and suffix stripped to leave the
            // file path.
            if (connectionType == ConnectionProviderType.Odbc && selectedDbmsType == OdbcDbmsType.Sqlite)
            {
                string fileName = null;
                if (!string.IsNullOrEmpty(datasource.TempConnectionString) && datasource.ConnectionProperties.ConnectionType == connectionType)
                {
                    relationalDataEngine.InternalConnectionString = RelationalEngine.DecryptConnectionString(datasource.TempConnectionString);
                    fileName = relationalDataEngine.InternalConnectionString.Replace("Data Source=", string.Empty).Replace(";Version=3;New=False;Compress=True;", string.Empty);
                    fileName = File.Exists(fileName) ? System.IO.Path.GetFileNameWithoutExtension(fileName) : null;
                }
            }
            else if (connectionType == ConnectionProviderType.Internal || connectionType == ConnectionProviderType.File)
            {
                // For Internal and File sources the "FilePath =" marker is stripped, leaving the
                // path at the start of the connection string.
                if (connectionString.Contains("FilePath"))
                {
                    connectionString = connectionString.Replace("FilePath =", "");
                }

                // The extension comes from the part before the first ';'. For example,
                // "C:\data\sales.xlsx;..." gives ".xlsx", which takes the Excel branch.
                string extension = System.IO.Path.GetExtension(connectionString.Split(';')[0]);
                // Any extension outside csv, txt, tsv, xer and json, including none, is treated as
                // a workbook. Workbook is set here for the MoveToSQLite calls below; the other
                // branches leave Workbook as it was.
                if (string.IsNullOrEmpty(extension) || (extension != ".csv" && extension != ".txt" && extension != ".tsv" && extension != ".xer" && extension != ".json"))
                {
                    Syncfusion.Dashboard.Base.Data.Helpers.ExcelSchemaInfoHelper eh = new Syncfusion.Dashboard.Base.Data.Helpers.ExcelSchemaInfoHelper(connectionString, true);
                    eh.PopulateSchemas();
                    Workbook = eh.Workbook;
                }
                else if (extension == ".csv" || extension == ".txt" || extension == ".tsv" || extension == ".xer")
                {
                    Syncfusion.Dashboard.Base.Data.Helpers.CsvSchemaInfoHelper chs = new Syncfusion.Dashboard.Base.Data.Helpers.CsvSchemaInfoHelper(connectionString) { SeparatorSymbol = datasource.ConnectionProperties.ConnectionParameters.Separator };
                }
                else if (extension == ".json")
                {
                    relationalDataEngine.JsonDataInfo = jsonDataInfo;
                }

                // Every table in schemaInfos, expression group included, is visited. Each call
                // hands back the store's connection string, and the next table reads its file name
                // from that.
                foreach (SchemaInfo schemaInfo in schemaInfos)
                {
                    string fileName = null;
                    // When the saved source already has a SQLite store of the same connection
                    // type, that store is reused and no data is moved; a File source is read
                    // again from the file it is now connected to.
                    if (!string.IsNullOrEmpty(datasource.TempConnectionString) && datasource.ConnectionProperties.ConnectionType == connectionType && connectionType != ConnectionProviderType.File)
                    {
                        relationalDataEngine.InternalConnectionString = RelationalEngine.DecryptConnectionString(datasource.TempConnectionString);
                        fileName = relationalDataEngine.InternalConnectionString.Replace("Data Source=", string.Empty).Replace(";Version=3;New=False;Compress=True;", string.Empty);
                        fileName = File.Exists(fileName) ? System.IO.Path.GetFileNameWithoutExtension(fileName) : null;
                    }
                    else
                    {
                        // This extension is taken from the whole connection string, unlike the one
                        // above that used only the part before the first ';'.
                        string tempFileExt = System.IO.Path.GetExtension(connectionString);

                        if (tempFileExt != ".csv" || (tempFileExt == ".csv" && !schemaInfo.IsExpression) ||
                            (tempFileExt != ".txt" || (tempFileExt == ".txt" && !schemaInfo.IsExpression)) ||
                            (tempFileExt != ".tsv" || (tempFileExt == ".tsv" && !schemaInfo.IsExpression)) ||
                            (tempFileExt != ".xer" || (tempFileExt == ".xer" && !schemaInfo.IsExpression)))
                        {
                            // The file name of the store the previous table went into is passed
                            // through, so all tables are written into that store.
                            fileName = string.IsNullOrEmpty(relationalDataEngine.InternalConnectionString) ? null : System.IO.Path.GetFileNameWithoutExtension(relationalDataEngine.InternalConnectionString.Replace("Data Source=", string.Empty).Replace(";Version=3;New=False;Compress=True;", string.Empty));
                            // The separator and the load-all flag come from the saved connection
                            // parameters. CSV content is not passed in this branch, so the data is
                            // read from the connection string's file.
                            relationalDataEngine.InternalConnectionString = MoveToSQLite(connectionString, Workbook, schemaInfo, datasource.ConnectionProperties.ConnectionType, fileName, jsonDataInfo, false, null, datasource.ConnectionProperties.IsLoadAllData, datasource.ConnectionProperties.ConnectionParameters.Separator);
                        }
                    }
                }
            }
            else if (connectionType == ConnectionProviderType.WebData)
            {
                // A fresh parameter object is filled field by field from the saved connection
                // parameters, so URL substitution and the request work on this object.
                ConnectionParameters param = new ConnectionParameters();
                param.Url = datasource.ConnectionProperties.ConnectionParameters.Url;
                param.UserName = datasource.ConnectionProperties.ConnectionParameters.UserName;
                param.Password = datasource.ConnectionProperties.ConnectionParameters.Password;
                param.ServerName = datasource.ConnectionProperties.ConnectionParameters.ServerName;
                param.AzureAccessKey = datasource.ConnectionProperties.ConnectionParameters.AzureAccessKey;
                param.AuthenticationType = datasource.ConnectionProperties.ConnectionParameters.AuthenticationType;
                param.AccessToken = datasource.ConnectionProperties.ConnectionParameters.AccessToken;
                param.RefreshToken = datasource.ConnectionProperties.ConnectionParameters.RefreshToken;
                param.WebResourcesTypes = datasource.ConnectionProperties.ConnectionParameters.WebResourcesTypes;
                param.ScreenName = datasource.ConnectionProperties.ConnectionParameters.ScreenName;
                param.ClientID = datasource.ConnectionProperties.ConnectionParameters.ClientID;
                param.ClientSecret = datasource.ConnectionProperties.ConnectionParameters.ClientSecret;
                param.OAuthRedirectURL = datasource.ConnectionProperties.ConnectionParameters.OAuthRedirectURL;
                param.TokenName = datasource.ConnectionProperties.ConnectionParameters.TokenName;
                param.IsParameterized = datasource.ConnectionProperties.ConnectionParameters.IsParameterized;
                param.RequestType = datasource.ConnectionProperties.ConnectionParameters.RequestType;
                param.AcceptType = datasource.ConnectionProperties.ConnectionParameters.AcceptType;
                param.IsParameterQuery = datasource.ConnectionProperties.ConnectionParameters.IsParameterQuery;
                param.RawValue = datasource.ConnectionProperties.ConnectionParameters.RawValue;
                // Headers and query pairs are cleared, then refilled entry by entry through Clone,
                // only when the saved lists are non-empty.
                param.Headers.Clear();
                param.ParametersQueryList.Clear();
                if (datasource.ConnectionProperties.ConnectionParameters.Headers != null && datasource.ConnectionProperties.ConnectionParameters.Headers.Count > 0)
                {
                    foreach (NameValuePair item in datasource.ConnectionProperties.ConnectionParameters.Headers)
                    {
                        param.Headers.Add(item.Clone());
                    }
                }

                if (datasource.ConnectionProperties.ConnectionParameters.ParametersQueryList != null && datasource.ConnectionProperties.ConnectionParameters.ParametersQueryList.Count > 0)
                {
                    foreach (NameValuePair item in datasource.ConnectionProperties.ConnectionParameters.ParametersQueryList)
                    {
                        param.ParametersQueryList.Add(item.Clone());
                    }
                }

                RestApiServer apiServer = new RestApiServer();
                // Dynamic query parameter values are substituted into the request before it is
                // sent.
                param = WebDataConnectorViewModel.ReplaceURLwithParameterValues(param, DynamicQueryParameters);
                // OAuth 2.0 sources are fetched through the web data connector; every other
                // authentication type goes through RestApiServer.GetResult.
                Task<string> task = Task.Run(() => param.AuthenticationType == ParameterAuthType.OAuth2_0 ? WebDataConnectorViewModel.GetResultForOAuth(param) : apiServer.GetResult(param, 3000, null, null, string.Empty));
                string result = string.Empty;
                try
                {
                    // Reading Result blocks this thread until the fetch ends. A failure inside the
                    // task surfaces here as an exception and is handled by the catch below.
                    result = task.Result;
                    // A response that is not valid JSON is parsed as a JSON string literal and
                    // unwrapped. If that parse fails, the catch below handles it.
                    if (!WebDataConnectorViewModel.IsValidJson(result))
                    {
                        result = JsonConvert.DeserializeObject<string>(result);
                    }

                    // The error flag is read from whichever component did the fetch. On error, the
                    // response text is shown and the method returns before the engine is
                    // registered anywhere.
                    if ((param.AuthenticationType != ParameterAuthType.OAuth2_0 && apiServer.HasError) || (param.AuthenticationType == ParameterAuthType.OAuth2_0 && WebDataConnectorViewModel.HasError))
                    {
                        AlertBox.Show(result, MessageBoxButton.OK, MessageBoxImage.Hand);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception is logged under this method's name, a generic alert is shown,
                    // and the method returns without registering the engine.
                    ExceptionLog.WriteExceptionLog(ex, null, "LoadReconnectedDatasource");
                    AlertBox.Show(ResourceWrapper.WebConnectionDataFetchingErrorAlert, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }

                string CSVString = string.Empty;
                bool isCsvContent = false;
                // When the server reported CSV content, the text is passed to MoveToSQLite as CSV
                // instead of being parsed from JSON.
                if (apiServer.IsCsvContent)
                {
                    isCsvContent = true;
                    StringBuilder temp = new StringBuilder();
                    // For Basic authentication with a "type=detail" URL, a fixed number of leading
                    // characters is dropped from the response before it is used as CSV.
                    if (param.AuthenticationType == ParameterAuthType.Basic && param.Url.Contains("type=detail"))
                    {
                        temp.Append(result.Remove(0, 27));
                    }
                    else
                    {
                        temp.Append(result);
                    }

                    CSVString = temp.ToString();
                }

                relationalDataEngine.JsonDataInfo = jsonDataInfo;
                // Expression tables are skipped. Each other table is written into the store named
                // by the engine's current internal connection string when that file exists, so all
                // tables land in one store.
                foreach (SchemaInfo schemaInfo in schemaInfos)
                {
                    string fileName = null;
                    if (!string.IsNullOrEmpty(relationalDataEngine.InternalConnectionString))
                    {
                        fileName = relationalDataEngine.InternalConnectionString.Replace("Data Source=", string.Empty).Replace(";Version=3;New=False;Compress=True;", string.Empty);
                        fileName = File.Exists(fileName) ? System.IO.Path.GetFileNameWithoutExtension(fileName) : null;
                    }

                    if (!schemaInfo.IsExpression)
                    {
                        relationalDataEngine.InternalConnectionString = MoveToSQLite(connectionString, null, schemaInfo, datasource.ConnectionProperties.ConnectionType, fileName, jsonDataInfo, isCsvContent, CSVString, datasource.ConnectionProperties.IsLoadAllData, datasource.ConnectionProperties.ConnectionParameters.Separator);
                    }
                }

                // The fetched response is kept on the engine as CSV text, a CSV flag and the raw
                // result.
                relationalDataEngine.WebResourceInformation = new WebResourceInformation();
                relationalDataEngine.WebResourceInformation.CsvString = CSVString;
                relationalDataEngine.WebResourceInformation.IsCsvContent = isCsvContent;
                relationalDataEngine.WebResourceInformation.JsonData = result;
            }
            else if (connectionType == ConnectionProviderType.JSON || connectionType == ConnectionProviderType.xmlFile)
            {
                // JSON and XML sources follow the same one-store pattern. Workbook is passed and
                // JSON info is null, so the data is read from the connection string's file.
                foreach (SchemaInfo schemaInfo in schemaInfos)
                {
                    string fileName = null;
                    if (!string.IsNullOrEmpty(relationalDataEngine.InternalConnectionString))
                    {
                        fileName = relationalDataEngine.InternalConnectionString.Replace("Data Source=", string.Empty).Replace(";Version=3;New=False;Compress=True;", string.Empty);
                        fileName = File.Exists(fileName) ? System.IO.Path.GetFileNameWithoutExtension(fileName) : null;
                    }

                    if (!schemaInfo.IsExpression)
                    {
                        relationalDataEngine.InternalConnectionString = MoveToSQLite(connectionString, Workbook, schemaInfo, datasource.ConnectionProperties.ConnectionType, fileName, null, false, null, datasource.ConnectionProperties.IsLoadAllData, datasource.ConnectionProperties.ConnectionParameters.Separator);
                    }
                }
            }
            else if (connectionType == ConnectionProviderType.Olap && isExtractMode)
            {
                // An OLAP extract reuses the existing store's file name when that file exists.
                // Otherwise a null name is passed and the store is created under the TempDB
                // folder.
                string fileName = null;
                if (!string.IsNullOrEmpty(relationalDataEngine.InternalConnectionString))
                {
                    fileName = relationalDataEngine.InternalConnectionString.Replace("Data Source=", string.Empty).Replace(";Version=3;New=False;Compress=True;", string.Empty);
                    fileName = File.Exists(fileName) ? System.IO.Path.GetFileNameWithoutExtension(fileName) : null;
                }
                string tempDBPath = this.EnvironmentFolder + "TempDB\\";
                relationalDataEngine.InternalConnectionString = SQLiteExtracter.GetInternalSqliteConnectionString(fileName, tempDBPath);
                // Each non-expression table is copied from the source connection into the SQLite
                // store.
                foreach (var item in schemaInfos.Where(schema => !schema.IsExpression))
                {
                    DataExtractEngine.MoveDataFromOdbcAnsiSqlToSqlite(item, relationalDataEngine.ConnectionString, relationalDataEngine.InternalConnectionString);
                }
            }

            #endregion

            // The engine's table name becomes the Key of the schema whose ColumnName equals the
            // saved table name. The last match wins, and the value is left unchanged when nothing
            // matches.
            foreach (SchemaInfo schemaInfo in schemaInfos)
            {
                if (schemaInfo.ColumnName == datasource.ConnectionProperties.TableName)
                {
                    relationalDataEngine.TableName = schemaInfo.Key;
                }
            }

            relationalDataEngine.OriginalSchemaInfoCollection.AddRange(schemaInfos);
            relationalDataEngine.TableRelations.AddRange(datasource.TableRelationshipInformation);

            // The engine is added only if the name is not yet present; the entry is replaced near
            // the end with the engine from the registry.
            if (RelationalDataManagerList != null)
            {
                if (!RelationalDataManagerList.Keys.Contains(datasource.Name))
                {
                    RelationalDataManagerList.Add(datasource.Name, relationalDataEngine);
                }
            }

            // Table positions are taken from the old tree view in its order, still carrying the
            // old unique names.
            RelationalConnectionProperties connectionProperties = new RelationalConnectionProperties();
            foreach (var i in datasource.TreeViewSchemaInfo)
            {
                connectionProperties.TablePositions.Add(new TablePosition()
                {
                    Left = i.LocationX,
                    Top = i.LocationY,
                    Name = i.UniqueColumnName
                });
            }

            // Positions are renamed by index: position i takes schemaInfos[i]'s new unique name.
            // For example, old [A, B] with new [A2, B2] become A2 and B2. The "Expression Fields"
            // entry keeps its old name.
            if (connectionProperties.TablePositions != null && connectionProperties.TablePositions.Count > 0 && schemaInfos != null && schemaInfos.Count > 0)
            {
                for (int position = 0; position < schemaInfos.Count; position++)
                {
                    if (schemaInfos[position].ColumnName != "Expression Fields")
                    {
                        connectionProperties.TablePositions[position].Name = schemaInfos[position].UniqueColumnName;
                    }
                }
            }

            connectionProperties.ConnectionString = connectionString;
            // DataEngine is set to the engine built above, so the DataEngine settings that follow
            // also apply to relationalDataEngine.
            connectionProperties.DataEngine = relationalDataEngine;
            connectionProperties.CanWrite = datasource.CanWrite;
            connectionProperties.IsDipMode = datasource.IsDipMode;
            connectionProperties.DataEngine.ConnectionType = connectionType;
            connectionProperties.DataEngine.IsExtractMode = isExtractMode;
            connectionProperties.DataEngine.OdbcDbmsServerType = selectedDbmsType;
            connectionProperties.SchemaDetails = schemaInfos;
            connectionProperties.Reports = designReport.Reports;
            connectionProperties.ConnectionParameters = datasource.ConnectionProperties.ConnectionParameters;
            if (connectionProperties.ConnectionParameters.IsEncrypted)
            {
                connectionProperties.ConnectionParameters.UserName = datasource.ConnectionProperties.ConnectionParameters.UserName;
                connectionProperties.ConnectionParameters.Password = datasource.ConnectionProperties.ConnectionParameters.Password;
                connectionProperties.ConnectionParameters.ServerName = datasource.ConnectionProperties.ConnectionParameters.ServerName;
            }

            connectionProperties.DataSourceName = datasource.Name;
            connectionProperties.DataSourceDescription = datasource.Description;
            // The schema and relation collections are cleared before being filled, so they end up
            // holding just the current schemas and relations rather than repeats of the AddRange
            // calls above.
            connectionProperties.DataEngine.OriginalSchemaInfoCollection.Clear();
            connectionProperties.DataEngine.OriginalSchemaInfoCollection.AddRange(schemaInfos);
            connectionProperties.DataEngine.TableRelations.Clear();
            connectionProperties.DataEngine.TableRelations.AddRange(datasource.TableRelationshipInformation);
            connectionProperties.CanWrite = datasource.CanWrite;
            connectionProperties.IsDipMode = datasource.IsDipMode;

            // A server-mode provider is created only when none exists, and never for Internal
            // sources.
            if (connectionProperties.DataEngine.ServerModeDataProvider == null && connectionType != ConnectionProviderType.Internal)
            {
                connectionProperties.DataEngine.ServerModeDataProvider = new ServerDataProvider(connectionString, connectionProperties.DataEngine.ConnectionType, connectionProperties.DataEngine.OdbcDbmsServerType) { OdbcServerSupportedKeywords = odbcServerSupportedKeywords };
            }

            if (connectionType == ConnectionProviderType.Internal)
            {
                // For Internal sources the file path is the connection string after the "FilePath
                // =" marker was stripped above.
                connectionProperties.ConnectionParameters.FilePath = connectionString;
            }

            if (datasource.PublishSettings != null)
            {
                connectionProperties.DataEngine.PublishSettings.CredentialRetrievalType = datasource.PublishSettings.CredentialRetrievalType;
                connectionProperties.DataEngine.PublishSettings.UserId = datasource.PublishSettings.UserId;
                connectionProperties.DataEngine.PublishSettings.Password = datasource.PublishSettings.Password;
            }

            // With a non-null connection string, the old registry entry is removed so the new
            // properties replace it. With null, an existing entry stays in place.
            if (connectionString != null)
            {
                DataSourceWizardViewModel.RdbDictionary.Remove(datasource.Name);
            }

            if (!DataSourceWizardViewModel.RdbDictionary.ContainsKey(datasource.Name))
            {
                DataSourceWizardViewModel.RdbDictionary.Add(datasource.Name, connectionProperties);
            }

            if (DataSourceWizardViewModel.RdbDictionary != null && DataSourceWizardViewModel.RdbDictionary.Count > 0)
            {
                // Every registered engine is given this data source's join list. The blending
                // engines are then rebuilt from all registered relational engines.
                DataSourceWizardViewModel.RdbDictionary.ForEach(i => i.Value.DataEngine.MultiDataSourceJoinRelations = datasource.MultiDataSourceJoinRelations);
                BlendingDataEngine.GetBlendingEngines(DataSourceWizardViewModel.GetRelationalEngines());
            }

            if (curWindow.OverAllDatasourceCollection != null && curWindow.OverAllDatasourceCollection.Count > 0)
            {
                // The overall data source entry with this name takes on the new connection type.
                curWindow.OverAllDatasourceCollection.ForEach(i =>
                {
                    if (i.Name == connectionProperties.DataSourceName)
                    {
                        i.ConnectionProperties.ConnectionType = connectionType;
                    }
                });
            }

            if (RelationalDataManagerList != null && RelationalDataManagerList.ContainsKey(datasource.Name))
            {
                // The manager entry is replaced with the registry's engine for this name, which is
                // relationalDataEngine whenever the Add above put the new properties in.
                RelationalDataManagerList.Remove(datasource.Name);
                RelationalDataManagerList.Add(datasource.Name, DataSourceWizardViewModel.RdbDictionary[datasource.Name].DataEngine);
            }

            // The designer is told which data source was just reconnected.
            curWindow.DashboardDesigner.RecentConnectedDataSource(datasource.Name);
        }
    }
}
