/*
 * Keeps the dynamic parameter list, the main window's parameter collections and each data source's
 * query text and JSON tables consistent when a parameter is updated or deleted. An update replaces
 * the parameter at one shared index in three lists: DynamicParameterProperties, the main window's
 * DynamicParameters and DynamicQueryParameters. That index is valid only while those lists stay in
 * the same order. RefreshParameterizedDashboard then refetches every parameterized web connection,
 * checks the refreshed JSON tables against the earlier ones and reloads the matching designer
 * tab's grid. Query-mode engines have their "@{{:Name}}" placeholders renamed after an edit, or
 * set to the literal null, so the stored query text keeps matching the parameter definitions.
 */
namespace DashboardApplication.DataConnection.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Threading;
    using DashboardApplication.ViewModel;
    using Kent.Boogaart.KBCsv;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Data.RestApi;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.Dashboard.Json.Base;
    using Syncfusion.Dashboard.Json.Base.Connection;
    using Syncfusion.Dashboard.Json.Base.Schema;
    using Syncfusion.Dashboard.Linq;
    using Syncfusion.DashboardDesigner.Security.Model;
    using DashboardApplication.CustomControls;
    using DashboardApplication.DataConnection.Model;
    using DashboardApplication.DataConnection.Views;
    using DashboardApplication.Modules;

    public partial class DynamicParameterViewModel : ViewModelBase
    {
        /// <summary>
        /// UpdateParameterAction
        /// </summary>
        /// <param name="UpdateParameterProperities">parameter</param>
        public void UpdateParameterAction(DynamicParameterModel UpdateParameterProperities)
        {
            // The names are collected in the same order as DynamicParameterProperties, so an index
            // found in that list also addresses this collection.
            Collection<string> parameterNames = new Collection<string>();
            foreach (DynamicParameterModel item in DynamicParameterProperties)
            {
                parameterNames.Add(item.ParameterName);
            }

            // With no parameters nothing is updated, not even the main window's lists.
            if (DynamicParameterProperties.Count > 0)
            {
               // Single throws when no entry, or more than one entry, has the updated parameter's
               // ID, so IDs must be unique and present.
               int indexvalue = DynamicParameterProperties.IndexOf(DynamicParameterProperties.Where(value => value.ParameterID == UpdateParameterProperities.ParameterID).Single());
               
                DynamicParameterProperties.RemoveAt(indexvalue);

                // The same index is reused in parameterNames and in the main window's lists, which
                // assumes all of them are ordered like DynamicParameterProperties.
                parameterNames.RemoveAt(indexvalue);
                this.mainwindowViewmodel.DynamicParameters.RemoveAt(indexvalue);
                // Each list receives its own Clone result rather than the argument itself, so the
                // two stored entries are separate objects from the caller's model and from each
                // other.
                DynamicParameterProperties.Insert(indexvalue, UpdateParameterProperities.Clone() as DynamicParameterModel);
                parameterNames.Insert(indexvalue, UpdateParameterProperities.ParameterName);
                this.mainwindowViewmodel.DynamicParameters.Insert(indexvalue, UpdateParameterProperities.Clone() as DynamicParameterModel);
                // Assigning a new collection replaces the bound list of names as a whole, rather
                // than editing the old one item by item.
                ParameterFields = parameterNames;
                if (ParameterFields.Count > 0)
                {
                    // The edited parameter stays selected, now under its possibly new name.
                    SelectedDynamicParameter = UpdateParameterProperities.ParameterName;
                }
                else
                {
                    EnableDeleteButton = false;
                }

                // The query parameter is rebuilt from the updated model through SerializedSettings
                // and put back at the same index, so its position still lines up with
                // DynamicParameters.
                this.mainwindowViewmodel.DynamicQueryParameters.RemoveAt(indexvalue);
                DashboardParameter dashboardParam = SerializedSettings(UpdateParameterProperities);
                this.mainwindowViewmodel.DynamicQueryParameters.Insert(indexvalue, dashboardParam);
            }
        }

        /// <summary>
        /// Update datasource dictionary value facility provided
        /// </summary>
        /// <param name="relationalConnectionProperties">parameter</param>
        public static Syncfusion.Dashboard.Base.Engine.RelationalEngine UpdateJsonDataInfo(RelationalConnectionProperties relationalConnectionProperties)
        {
            // This flag stays true only if every earlier table matches the refreshed table of the
            // same name by column count and column names.
            bool isValidResult = true;
            // Fills with clones of the engine's table descriptions, so the schema refresh below
            // works on its own copies.
            ObservableCollection<JsonTableInfo> newJsonTableInfoCollection = new ObservableCollection<JsonTableInfo>();
            // The application's main window must be a MainWindow, because its view model's current
            // parameter values are read on the next line.
            MainWindow window = System.Windows.Application.Current.MainWindow as MainWindow;
            // The connection's parameters are reassigned with values substituted in, so the
            // caller's object is changed; RefreshParameterizedDashboard restores the URL
            // afterwards.
            relationalConnectionProperties.ConnectionParameters = WebDataConnectorViewModel.ReplaceURLwithParameterValues(relationalConnectionProperties.ConnectionParameters, window.ViewModel.DynamicQueryParameters);
            // Performs the web request synchronously; the JSON text it returns feeds both the
            // schema refresh and the table build.
            string jsonDataString = DynamicParameterViewModel.UrlToJsonStringConversion(relationalConnectionProperties.ConnectionParameters);
            JsonConnectionDetails newJsonConnectionDetails = new JsonConnectionDetails()
            {
                SourceConnectionType = JsonConnectionType.Web,
                SourceWebConnectionInfo = new JsonWebConnectionDetails()
                {
                    Url = relationalConnectionProperties.ConnectionParameters.Url,
                    JsonString = jsonDataString
                }
            };

            // New jsonTable collection not containing previously removed tables
            relationalConnectionProperties.DataEngine.JsonDataInfo.JsonTableInfoCollection.ForEach((i) => newJsonTableInfoCollection.Add(i.Clone() as JsonTableInfo));
            
            // After refresh if a new table is identified then it will be removed from JsonTableInfoCollection
            // Refresh contains table info containing removed tables
            JsonDataProvider.RefreshJsonSchemaInformation(newJsonConnectionDetails, newJsonTableInfoCollection);

            // Obtaining the tables after refresh contains all tables with or without values.
            ObservableCollection<DataTable> refreshedTable = JsonDataProvider.GetJsonTables(newJsonConnectionDetails, newJsonTableInfoCollection);
            // When no tables come back, the earlier tables keep their columns and lose all rows,
            // so bound views show empty data rather than a changed schema.
            if (refreshedTable.Count == 0)
            {
               relationalConnectionProperties.DataEngine.JsonDataInfo.ResultantJsonTables.ForEach((tables) => tables.Rows.Clear());
            }
            else
            {
                // Every earlier table is compared with the refreshed table of the same name; a
                // differing column count or column name sets isValidResult to false.
                foreach (var previoustable in relationalConnectionProperties.DataEngine.JsonDataInfo.ResultantJsonTables)
                {
                    // Only a pair with the same table name can clear the flag; an earlier table
                    // with no same-named refreshed table leaves it unchanged.
                    foreach (var refreshedtable in refreshedTable)
                    {
                        // Example: earlier "Orders" has Id, Total and refreshed "Orders" has Id,
                        // Amount; the counts match, so each name is checked, Total is missing and
                        // the flag turns false.
                        if (previoustable.Columns.Count == refreshedtable.Columns.Count && previoustable.TableName == refreshedtable.TableName)
                        {
                            for (int i = 0; i < previoustable.Columns.Count; i++)
                            {
                                // Sometimes the two data table result count were same but the key names are different. So an indepth check added at this point.
                                if (!refreshedtable.Columns.Contains(previoustable.Columns[i].ColumnName))
                                {
                                    isValidResult = false;
                                }
                            }
                        }
                        else if (previoustable.TableName == refreshedtable.TableName)
                        {
                            // Same name but a different column count counts as a schema change.
                            isValidResult = false;
                        }
                    }
                }

                // One mismatch in any table is enough to keep all earlier tables, with every row
                // cleared, instead of taking the refreshed ones.
                if (isValidResult)
                {
                    // The tables are built again from the same connection details and table
                    // descriptions, and then replace the engine's result tables.
                    relationalConnectionProperties.DataEngine.JsonDataInfo.ResultantJsonTables = JsonDataProvider.GetJsonTables(newJsonConnectionDetails, newJsonTableInfoCollection);
                }
                else
                {
                    relationalConnectionProperties.DataEngine.JsonDataInfo.ResultantJsonTables.ForEach((tables) => tables.Rows.Clear());
                }
            }

            // Returns the same engine instance it was given, now changed in place.
            return relationalConnectionProperties.DataEngine;
        }


        /// <summary>
        /// Repaint the Dashboards when the parameter is updated
        /// </summary>
        /// <param name="relationalConnectionProperties">parameter</param>
        /// <param name="UpdateParameterProperities">parameter</param>
        public void RefreshParameterizedDashboard(List<RelationalConnectionProperties> relationalConnectionProperties, DynamicParameterModel UpdateParameterProperities)
        {
            var window = System.Windows.Application.Current.MainWindow as MainWindow;
            var datasource = DataSourceWizardViewModel.RdbDictionary;

            // UpdateParameterAction runs once, before any connection in the list is refreshed.
            this.UpdateParameterAction(UpdateParameterProperities);
            foreach (RelationalConnectionProperties connectionProperties in relationalConnectionProperties)
            {
                // Null entries and connections not marked as parameterized are left untouched.
                if (connectionProperties != null && connectionProperties.ConnectionParameters.IsParameterized)
                {
                    // The URL is saved before substitution so that it can be put back once the
                    // data is fetched.
                    string urlvalue = connectionProperties.ConnectionParameters.Url;
                    // The dictionary entry is found by reference equality with this connection; if
                    // none matches, the default pair's null Value makes the next assignment throw.
                    var source = DataSourceWizardViewModel.RdbDictionary.Where(i => i.Value == connectionProperties).FirstOrDefault();
                    connectionProperties.ConnectionParameters = WebDataConnectorViewModel.ReplaceURLwithParameterValues(connectionProperties.ConnectionParameters, window.ViewModel.DynamicQueryParameters);
                    source.Value.DataEngine = DynamicParameterViewModel.UpdateJsonDataInfo(connectionProperties);
                    // The refreshed engine is passed through DynamicParameter.MoveToSQLite, and
                    // the engine that call returns is the one kept on the data source.
                    source.Value.DataEngine = DynamicParameter.MoveToSQLite(source.Value.DataEngine);
                    // Puts back the URL as it was before substitution, so the next refresh starts
                    // from the same unsubstituted URL.
                    connectionProperties.ConnectionParameters.Url = urlvalue;
                    // The designer tab is matched by its header text equal to the data source
                    // name; only the first match is refreshed.
                    var tabviewitem = window.DesignerTab.Items.Cast<DesignerTabItem>().FirstOrDefault(i => i.Header.ToString() == source.Value.DataEngine.DataSourceName);
                    if (tabviewitem != null)
                    {
                        var tabview = tabviewitem.Content as DataDesignView;

                        if (tabview != null)
                        {
                            // Reloads the open data design view's grid so that it shows the
                            // refreshed rows.
                            tabview.ViewModel.UpdateDataGridData();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Convert the URL to Json String
        /// </summary>
        /// <param name="parameters">connection parameters</param>
        /// <returns>the Json string</returns>
        public static string UrlToJsonStringConversion(ConnectionParameters parameters)
        {
            // The request runs on a thread-pool task, and Result blocks the calling thread until
            // it finishes; a failure surfaces as an AggregateException.
            RestApiServer apiServer = new RestApiServer();
            return System.Threading.Tasks.Task.Run(() =>
                {
                    // Connections with this authentication type value go through the OAuth helper;
                    // all others use the REST API server.
                    if (parameters.AuthenticationType == 3)
                    {
                        return WebDataConnectorViewModel.GetResultForOAuth(parameters);
                    }
                    else
                    {
                        // The timeout value and the remaining arguments are passed through as they
                        // stand.
                        return apiServer.GetResult(parameters, 3000, null, null, string.Empty);
                    }
                }).Result;
        }

        /// <summary>
        /// Copies the edited parameter into every query-mode engine's matching dashboard
        /// parameters, matched by ID or by name. It then rewrites each such engine's query text:
        /// placeholders become the literal null when isModified is true, and are renamed otherwise.
        /// Every query-mode engine's text is rewritten, even one that holds no matching dashboard
        /// parameter.
        /// </summary>
        private void UpdateDataEngineparmeters(DynamicParameterModel Selectedparameter, bool isModified)
        {
            DashboardParameter param = null;

            foreach (var data in DataSourceWizardViewModel.RdbDictionary)
            {
                RelationalEngine connectionProperties = data.Value.DataEngine;

                if ((connectionProperties != null) && connectionProperties.IsQueryMode)
                {                    
                    foreach (var dashboardParam in connectionProperties.DashboardParameters)
                    {
                        if (Selectedparameter.ParameterID.ToString() == dashboardParam.ParameterID || Selectedparameter.ParameterName == dashboardParam.ParameterName)
                        {
                            this.ModifyDataEngineDashboardParameters(Selectedparameter, dashboardParam);
                        }
                    }

                    // When isModified is true the parameter must be in DynamicQueryParameters,
                    // because the name and date-range flag of the entry found here are read
                    // without a null check.
                    param = mainwindowViewmodel.DynamicQueryParameters.Find((j) => j.ParameterID == Selectedparameter.ParameterID.ToString());
                    string tempquery = connectionProperties.QueryText;
                    if (isModified)
                    {
                        // Example: a parameter named Region gives "@{{:Region}}",
                        // "@{{:Region.Starting}}" and "@{{:Region.Ending}}", since the enum values
                        // turn into their member names.
                        string queryparam = @"@" + "{{:" + param.ParameterName + "}}";
                        string queryparam1 = @"@" + "{{:" + param.ParameterName + "." + CustomDateMode.Starting.ToString() + "}}";
                        string queryparam2 = @"@" + "{{:" + param.ParameterName + "." + CustomDateMode.Ending.ToString() + "}}";
                        // For a date-range parameter only the start and end placeholders are
                        // replaced, and a plain "@{{:Name}}" is left as it is.
                        if (param.IsEnableDateRange)
                        {

                            if (Regex.IsMatch(tempquery, queryparam1, RegexOptions.IgnoreCase))
                            {
                                tempquery = Regex.Replace(tempquery, queryparam1, "null");
                            }
                            if (Regex.IsMatch(tempquery, queryparam2, RegexOptions.IgnoreCase))
                            {
                                tempquery = Regex.Replace(tempquery, queryparam2, "null");
                            }
                        }
                        else
                        {
                            if (Regex.IsMatch(tempquery, queryparam, RegexOptions.IgnoreCase))
                            {
                                tempquery = Regex.Replace(tempquery, queryparam, "null");
                            }
                        }
                    }
                    else
                    {
                        // Without the modified flag the placeholders are renamed from the stored
                        // previous parameter to the edited one instead of being nulled.
                        tempquery = this.ReplaceParameterIDWithParameterName(tempquery, Selectedparameter);
                    }

                    connectionProperties.QueryText = tempquery;
                }
            }
        }

        /// <summary>
        /// Overwrites one engine's dashboard parameter with the edited model's name, type, mode,
        /// default value, date-range settings and selection flag. The default value is taken from
        /// the model first, and is then replaced when the parameter is bound to a current-user
        /// detail.
        /// </summary>
        private void ModifyDataEngineDashboardParameters(DynamicParameterModel Selectedparameter, DashboardParameter dashboardParam)
        {
            dashboardParam.ParameterName = Selectedparameter.ParameterName;
            dashboardParam.DataType = Selectedparameter.SelectedDataType;
            dashboardParam.Mode = Selectedparameter.SelectedModeType;
            dashboardParam.DefaultValue = Selectedparameter.DisplayDefaultValue;
            // A parameter bound to the current user's email, full name or user name gets that
            // value whenever a user manager and current user exist.
            if (dashboardParam.CurrentUserDetail == CurrentUserType.Email && mainwindow.UserManager != null && mainwindow.UserManager.CurrentUser != null)
            {
                dashboardParam.DefaultValue = mainwindow.UserManager.CurrentUser.Email;
            }
            else if (dashboardParam.CurrentUserDetail == CurrentUserType.FullName && mainwindow.UserManager != null && mainwindow.UserManager.CurrentUser != null)
            {
                dashboardParam.DefaultValue = mainwindow.UserManager.CurrentUser.FullName;
            }
            else if (dashboardParam.CurrentUserDetail == CurrentUserType.UserName && mainwindow.UserManager != null && mainwindow.UserManager.CurrentUser != null)
            {
                dashboardParam.DefaultValue = mainwindow.UserManager.CurrentUser.UserName;
            }
            else if (dashboardParam.CurrentUserDetail != CurrentUserType.None)
            {
                // A parameter bound to a user detail with no signed-in user gets an empty default
                // instead of the model's value.
                dashboardParam.DefaultValue = string.Empty;
            }

            dashboardParam.IsEnableDateRange = Selectedparameter.IsEnableRange;
            dashboardParam.IsCustomDateRange = Selectedparameter.IsCustomDateRange;
            // Both range dates are turned into strings and passed through
            // ExpressionEvaluator.ModifiedInputDateValue before being stored.
            dashboardParam.RangeEndDate = ExpressionEvaluator.ModifiedInputDateValue(Convert.ToString(Selectedparameter.RangeEndDate));
            dashboardParam.RangeStartDate = ExpressionEvaluator.ModifiedInputDateValue(Convert.ToString(Selectedparameter.RangeStartDate));
            dashboardParam.RelativeDateItems = Selectedparameter.RelativeDateItems;
            dashboardParam.SelectedRelativeDate = Selectedparameter.SelectedDateRange;
            // Multi-value parameters get their default collection built from the model's data
            // column; other modes copy the displayed default collection directly.
            if (dashboardParam.Mode == ParameterMode.MultiValue)
            {
                SetDefaultValueCollection(Selectedparameter,dashboardParam,FillDefaultValueCollectionForDataColumn(Selectedparameter));
            }
            else
            {
                dashboardParam.DefaultValueCollection = Selectedparameter.DisplayDefaultValueCollection;
            }
            dashboardParam.IsSelectedItemSerialized = Selectedparameter.IsSelectedItemsSerialized;
        }

        /// <summary>
        /// Renames placeholders in a query from the field oldSelectedParameter, which holds the
        /// parameter as it was before editing, to the edited parameter. That field must be set
        /// before this is called. The date-range flags before and after the edit choose which
        /// placeholder forms are swapped, and all matches are case-insensitive.
        /// </summary>
        private string ReplaceParameterIDWithParameterName(string tempquery, DynamicParameterModel Selectedparameter)
        {
            string oldqueryparam = @"{{:" + oldSelectedParameter.ParameterName + "}}";
            string oldqueryparamStartDate = @"{{:" + oldSelectedParameter.ParameterName + "." + CustomDateMode.Starting.ToString() + "}}";
            string oldqueryparamEndDate = @"{{:" + oldSelectedParameter.ParameterName + "." + CustomDateMode.Ending.ToString() + "}}";

            string newqueryparam = @"{{:" + Selectedparameter.ParameterName + "}}";
            string newqueryparamStartDate = @"{{:" + Selectedparameter.ParameterName + "." + CustomDateMode.Starting.ToString() + "}}";
            string newqueryparamEndDate = @"{{:" + Selectedparameter.ParameterName + "." + CustomDateMode.Ending.ToString() + "}}";
            // Range turned on: only the plain placeholder is rewritten, and it becomes the
            // start-date form. Example: old Region, new Area gives "@{{:Region}}" to
            // "@{{:Area.Starting}}", and no end-date placeholder is added.
            if (!oldSelectedParameter.IsEnableDateRange && Selectedparameter.IsEnableRange)
            {
                tempquery = Regex.Replace(tempquery, @"@" + oldqueryparam, @"@" + newqueryparamStartDate, RegexOptions.IgnoreCase);

            }
            else if (Selectedparameter.IsEnableRange && oldSelectedParameter.IsEnableDateRange)
            {
                if (Regex.IsMatch(tempquery, oldqueryparamStartDate, RegexOptions.IgnoreCase))
                {
                    tempquery = Regex.Replace(tempquery, @"@" + oldqueryparamStartDate, @"@" + newqueryparamStartDate, RegexOptions.IgnoreCase);
                }
                if (Regex.IsMatch(tempquery, oldqueryparamEndDate, RegexOptions.IgnoreCase))
                {
                    tempquery = Regex.Replace(tempquery, @"@" + oldqueryparamEndDate, @"@" + newqueryparamEndDate, RegexOptions.IgnoreCase);
                }
            }
            else if (oldSelectedParameter.IsEnableDateRange && !Selectedparameter.IsEnableRange)
            {
                if (Regex.IsMatch(tempquery, oldqueryparamStartDate, RegexOptions.IgnoreCase))
                {
                    tempquery = Regex.Replace(tempquery, @"@" + oldqueryparamStartDate, @"@" + newqueryparam, RegexOptions.IgnoreCase);
                }
                if (Regex.IsMatch(tempquery, oldqueryparamEndDate, RegexOptions.IgnoreCase))
                {
                    tempquery = Regex.Replace(tempquery, @"@" + oldqueryparamEndDate, @"@" + newqueryparam, RegexOptions.IgnoreCase);
                }
            }
            else
            {
                if (Regex.IsMatch(tempquery, @"@" + oldqueryparam, RegexOptions.IgnoreCase))
                {
                    tempquery = Regex.Replace(tempquery, @"@" + oldqueryparam, @"@" + newqueryparam, RegexOptions.IgnoreCase);
                }
            }           

            return tempquery;
        }

        /// <summary>
        /// DeleteParameterAction
        /// </summary>
        /// <param name="Selectedparameter">parameter</param>
        public void DeleteParameterAction(DynamicParameterModel Selectedparameter)
        {
            // The model returned here supplies the ID used at the end to remove the matching query
            // parameters.
            DynamicParameterModel oldModel = this.ParametersModified(Selectedparameter);
            Collection<string> parameterNames = new Collection<string>();

            if (DynamicParameterProperties.Count > 0)
            {
                // Find returns null when no parameter has this ID, and the removals then have
                // nothing to remove.
                DynamicParameterModel toBeRemovedItem = this.DynamicParameterProperties.ToList().Find(i => i.ParameterID == Selectedparameter.ParameterID);
                DynamicParameterProperties.Remove(toBeRemovedItem);
                this.mainwindowViewmodel.DynamicParameters.Remove(toBeRemovedItem);
            }

            // The main window list can hold a different instance with the same ID, because updates
            // store separate clones, so it is searched again by ID.
            var toBeRemovedMainItem = this.mainwindowViewmodel.DynamicParameters.ToList().Find(j => j.ParameterID == Selectedparameter.ParameterID);
            this.mainwindowViewmodel.DynamicParameters.Remove(toBeRemovedMainItem);

            // The flag is set before the name list and the selection are replaced.
            IsManualSelectionChange = true;

            foreach (DynamicParameterModel item in this.DynamicParameterProperties.ToList())
            {
                parameterNames.Add(item.ParameterName);
            }

            ParameterFields = parameterNames;
            if (ParameterFields.Count > 0)
            {
                IsManualSelectionChange = true;
                // After a delete, the selection moves to the last remaining parameter, and the
                // editor model becomes a clone of that parameter.
                SelectedDynamicParameter = parameterNames.Last();
                this.Model = new DynamicParameterModel();
                this.Model = (this.DynamicParameterProperties.Last()).Clone() as DynamicParameterModel;
                // A parameter that cannot be saved does not show the update button.
                if (!this.Model.EnableSaveButton && this.Model.UpdateButtonVisibility == Visibility.Visible)
                {
                    this.Model.UpdateButtonVisibility = Visibility.Collapsed;
                }
            }
            else
            {
                // With no parameters left, deleting is disabled and the editor holds a fresh empty
                // model with the update button hidden.
                EnableDeleteButton = false;
                this.Model = new DynamicParameterModel();
                this.Model.UpdateButtonVisibility = Visibility.Collapsed;
            }

            // A copy is iterated so entries can be removed from the live list during the loop;
            // every entry with the old ID is removed, duplicates included.
            foreach (DashboardParameter param in this.mainwindowViewmodel.DynamicQueryParameters.ToList())
            {
                if (oldModel.ParameterID.ToString() == param.ParameterID)
                {
                    this.mainwindowViewmodel.DynamicQueryParameters.Remove(param);
                }
            }
        }
        
        /// <summary>
        /// Sets every placeholder of the given parameter to the literal null in each engine that is
        /// in query mode, not in table mode, and holds a dashboard parameter matching it by ID or
        /// name. Names and date-range flags come from the main window's query parameter with the
        /// same ID, which must exist.
        /// </summary>
        private void ChangedDataEngineParmeters(DynamicParameterModel Selectedparameter)
        {
            string queryparam;
            string queryparam1;
            string queryparam2;
            foreach (var data in DataSourceWizardViewModel.RdbDictionary)
            {
                RelationalEngine connectionProperties = data.Value.DataEngine;

                // Only query-mode engines not in table mode hold placeholders; engines not yet
                // created are skipped.
                if (connectionProperties != null && connectionProperties.ConnectionOption != ConnectionOption.TableMode && connectionProperties.IsQueryMode)
                {
                    // A copy of the dashboard parameter list is iterated. Each match reads the
                    // query text that the previous match wrote back, so several matches build on
                    // one another.
                    foreach (var dashboardParam in connectionProperties.DashboardParameters.ToList())
                    {
                        if (Selectedparameter.ParameterID.ToString() == dashboardParam.ParameterID || Selectedparameter.ParameterName == dashboardParam.ParameterName)
                        {
                            DashboardParameter param = this.mainwindowViewmodel.DynamicQueryParameters.Find((j) => j.ParameterID == Selectedparameter.ParameterID.ToString());
                            string tempquery = connectionProperties.QueryText;
                            queryparam = @"@" + "{{:" + param.ParameterName + "}}";
                            queryparam1 = @"@" + "{{:" + param.ParameterName + "." + CustomDateMode.Starting.ToString() + "}}";
                            queryparam2 = @"@" + "{{:" + param.ParameterName + "." + CustomDateMode.Ending.ToString() + "}}";
                            // As in the update path, a date-range parameter has only its start and
                            // end placeholders replaced, and other parameters only their plain
                            // placeholder.
                            if (param.IsEnableDateRange)
                            {
                                if (Regex.IsMatch(tempquery, queryparam1, RegexOptions.IgnoreCase))
                                {
                                    tempquery = Regex.Replace(tempquery, queryparam1, "null");
                                }

                                if (Regex.IsMatch(tempquery, queryparam2, RegexOptions.IgnoreCase))
                                {
                                    tempquery = Regex.Replace(tempquery, queryparam2, "null");
                                }
                            }
                            else
                            {
                                if (Regex.IsMatch(tempquery, queryparam, RegexOptions.IgnoreCase))
                                {
                                    tempquery = Regex.Replace(tempquery, queryparam, "null");
                                }
                            }

                            connectionProperties.QueryText = tempquery;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes a query-mode data design view: the engine's current query text is copied into
        /// GeneratedQuery before the grid reloads, so both show the rewritten query. A null view or
        /// view model, or a view not in query mode, is skipped.
        /// </summary>
        private static void UpdateNewDataSourceDataGrid(DataDesignView dataDesignView)
        {
            if (dataDesignView != null && dataDesignView.ViewModel != null && dataDesignView.ViewModel.IsQueryMode)
            {
                dataDesignView.ViewModel.GeneratedQuery = dataDesignView.ViewModel.DataEngine.QueryText;
                dataDesignView.ViewModel.UpdateDataGridData();
            }            
        }        
    }
}
