/*
 * Saves an edited dashboard parameter and carries the change into everything that refers to it.
 * UpdateParameter receives the parameter window and checks date ranges, multi-selection, duplicate
 * names and pending error text. If those pass, it hands the edited model to
 * UpdateDashboardParameter with isCurrentUser false. UpdateDashboardParameter compares the edited
 * model with a clone of the stored parameter, which oldSelectedParameter holds, and finds where
 * the parameter is used: stored procedures, the query view, expressions, user filters and
 * parameterized REST data sources. It then asks for confirmation and updates, reloads or deletes
 * each of those uses before refreshing widgets. ChangeModifiedDataSource removes elements keyed to
 * a given schema from two reports and refreshes the matching canvas control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Controls;
using Syncfusion.Dashboard.Base;
using DashboardApplication.ViewModel;
using DashboardApplication.Modules.Controls;
using Syncfusion.Dashboard.Serialization;
using System.Windows.Controls.Primitives;
using System.Windows;
using System.Data;
using Syncfusion.Dashboard.Base.Serialization;
using DashboardApplication.CustomControls;
using System.Data.Common;
using DashboardApplication.Modules;
using Syncfusion.Dashboard.Base.Data;
using Microsoft.Win32;
using System.Reflection;
using System.Xml.Linq;
using DashboardApplication.Localization;
using DashboardApplication.DataConnection.Views;
using Syncfusion.Dashboard.Base.Report;
using Newtonsoft.Json;
using System.Windows.Interactivity;
using System.Reflection.Emit;
using System.Windows.Threading;
using DashboardApplication.DesignerLogManager;
using DashboardApplication.DataConnection.Model;
using DashboardApplication.DesignLayout;

namespace DashboardApplication.DataConnection.ViewModel
{
    public partial class DynamicParameterViewModel : ViewModelBase
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets old parameter
        /// </summary>
        public DashboardParameter oldSelectedParameter { get; set; }

        #endregion

        #region Private Methods

        /// <summary>
        /// Dasboard parameter updated rdb change modified datasource
        /// </summary>
        private void ChangeModifiedDataSource(DashboardReport relationalDataEngine, SchemaInfo schema, RelationalReport relationalReport)
        {
            // Searches the column, row, calculation and KPI lists of both the engine's active
            // report and relationalReport for schema.Key. isModified is set when a match is found
            // in most of these lists, and it decides whether the canvas is refreshed at the end.
            SchemaInfo schemaInfo = new SchemaInfo();
            bool isModified = false;
            // Any guards First, which would throw if nothing matched. For column, row and
            // calculation lists only the first element with the key is removed, so a second entry
            // with the same key stays behind.
            if (relationalDataEngine.ActiveReport.ColumnElements.Any(item => item.Key == schema.Key))
            {
                schemaInfo = relationalDataEngine.ActiveReport.ColumnElements.First(i => i.Key == schema.Key);
                if (schemaInfo != null)
                {
                    relationalDataEngine.ActiveReport.ColumnElements.Remove(schemaInfo);
                }
                isModified = true;
            }

            if (relationalDataEngine.ActiveReport.RowElements.Any(item => item.Key == schema.Key))
            {
                schemaInfo = relationalDataEngine.ActiveReport.RowElements.First(i => i.Key == schema.Key);
                if (schemaInfo != null)
                {
                    relationalDataEngine.ActiveReport.RowElements.Remove(schemaInfo);
                }
                isModified = true;
            }

            if (relationalDataEngine.ActiveReport.Calculations.Any(item => item.Key == schema.Key))
            {
                schemaInfo = relationalDataEngine.ActiveReport.Calculations.First(i => i.Key == schema.Key);
                if (schemaInfo != null)
                {
                    relationalDataEngine.ActiveReport.Calculations.Remove(schemaInfo);
                }
                isModified = true;
            }

            // A KPI element matches when either its actual column or its target column carries the
            // key, so one KPI is removed for either reference.
            if (relationalDataEngine.ActiveReport.KpiElements.Any(item => item.KpiInfo.ActualColumn.Key == schema.Key || item.KpiInfo.TargetColumn.Key == schema.Key))
            {
                // Matches are collected first and removed in a second loop, so KpiElements is not
                // changed while the first loop enumerates it.
                var kpiInfoList = new List<SchemaInfo>();
                foreach (SchemaInfo item in relationalDataEngine.ActiveReport.KpiElements)
                {
                    if (item.KpiInfo.ActualColumn.Key == schema.Key || item.KpiInfo.TargetColumn.Key == schema.Key)
                    {
                        kpiInfoList.Add(item);
                    }
                }
                foreach (SchemaInfo item in kpiInfoList)
                    relationalDataEngine.ActiveReport.KpiElements.Remove(item);
                isModified = true;
            }


            // The same four searches are repeated on relationalReport.
            if (relationalReport.ColumnElements.Any(item => item.Key == schema.Key))
            {
                schemaInfo = relationalReport.ColumnElements.First(i => i.Key == schema.Key);
                if (schemaInfo != null)
                {
                    relationalReport.ColumnElements.Remove(schemaInfo);
                }
                isModified = true;
            }

            if (relationalReport.RowElements.Any(item => item.Key == schema.Key))
            {
                schemaInfo = relationalReport.RowElements.First(i => i.Key == schema.Key);
                if (schemaInfo != null)
                {
                    relationalReport.RowElements.Remove(schemaInfo);
                }
            }

            if (relationalReport.Calculations.Any(item => item.Key == schema.Key))
            {
                schemaInfo = relationalReport.Calculations.First(i => i.Key == schema.Key);
                if (schemaInfo != null)
                {
                    relationalReport.Calculations.Remove(schemaInfo);
                }
                isModified = true;
            }
            if (relationalReport.KpiElements.Any(item => item.KpiInfo.ActualColumn.Key == schema.Key || item.KpiInfo.TargetColumn.Key == schema.Key))
            {
                var kpiInfoList = new List<SchemaInfo>();
                foreach (SchemaInfo item in relationalReport.KpiElements)
                {
                    if (item.KpiInfo.ActualColumn.Key == schema.Key || item.KpiInfo.TargetColumn.Key == schema.Key)
                    {
                        kpiInfoList.Add(item);
                    }
                }
                foreach (SchemaInfo item in kpiInfoList)
                    relationalReport.KpiElements.Remove(item);
                isModified = true;
            }
            if (isModified)
            {
                //Loading datacontrol
                foreach (var control in mainwindow.DashboardDesigner.DesignCanvas.Children)
                {
                    DashboardControlsContainer container = control as DashboardControlsContainer;
                    // Only the container whose Name equals the report name is refreshed, through
                    // the DashboardDataControl held in its content.
                    if (container != null && container.Name.Equals(relationalReport.ReportName))
                    {
                        (container.Control.Content as DashboardDataControl).Refresh();
                    }

                }
            }
        }

        /// <summary>
        /// Save Button Click program
        /// </summary>
        /// <param name="updateparameter"></param>
        private void UpdateParameter(object updateparameter)
        {
            // The command parameter is the parameter window itself. The model edited in it is what
            // gets validated and saved, and the window's search box is cleared before any check
            // runs.
            DynamicParameterWindow savedParam = updateparameter as DynamicParameterWindow;
            DynamicParameterModel Selectedparameter = (savedParam as DynamicParameterWindow).ViewModel.Model;
            savedParam.txtSearchBox.Text = string.Empty;
            // Both validators are evaluated before the combined test, so neither short-circuits
            // the other. Either one returning false ends the save here.
            bool isValid = ValidateDateRanges(Selectedparameter);
            bool multiSelectValid = ValidateMultiSelection(Selectedparameter);
            if (!isValid || !multiSelectValid)
            {
                return;
            }
            // Debug logging clears the shared ParameterDictionary and fills it with the parameter
            // name and a JSON snapshot of the model. ReferenceLoopHandling.Ignore skips
            // self-references so the serializer does not loop over the object graph.
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                if (Selectedparameter != null)
                {
                    EventLogger.ParameterDictionary.Clear();
                    EventLogger.ParameterDictionary.Add("Selected parameter", Selectedparameter.ParameterName);
                    string jsonString = JsonConvert.SerializeObject(Selectedparameter, Formatting.None, new JsonSerializerSettings() { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
                    EventLogger.ParameterDictionary.Add("Serialized parameter Info", jsonString);
                }
                EventLogger.LogEvent("Update Dashboard parameter option is clicked", EventLogger.Module.DashboardParameter);
            }
            MessageBoxResult result = MessageBoxResult.None;
            // A duplicate is reported only when three things hold: there is more than one
            // parameter, one of them already has the new name, and that name differs from the
            // currently selected parameter. Saving a parameter under its own unchanged name
            // therefore passes.
            if (DynamicParameterProperties.Count > 1 && DynamicParameterProperties.Any(paramName => paramName.ParameterName == Selectedparameter.ParameterName) && SelectedDynamicParameter != Selectedparameter.ParameterName)
            {
                result = AlertBox.Show(ResourceWrapper.DashboardParameterAlreadyExistInfo, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            // When the duplicate alert returns OK, the update button stays visible and the save is
            // abandoned. Any other result falls through to the error-text check.
            if (result == MessageBoxResult.OK)
            {
                Model.UpdateButtonVisibility = Visibility.Visible;
            }
            else
            {
                // Pending error text on this view model blocks the save the same way, leaving the
                // button visible.
                if (!string.IsNullOrEmpty(Model.ErrorText))
                {
                    AlertBox.Show(Model.ErrorText, MessageBoxButton.OK, MessageBoxImage.Exclamation, result);
                    Model.UpdateButtonVisibility = Visibility.Visible;
                }
                else
                {
                    // Only with no duplicate and no error is the button hidden and the update run
                    // interactively (isCurrentUser false), which may still ask for confirmation.
                    Model.UpdateButtonVisibility = Visibility.Collapsed;
                    UpdateDashboardParameter(Selectedparameter, false);
                }
            }
        }

        /// <summary>
        /// Validate DateRange before Save
        /// </summary>
        /// <param name="selectedParameter"></param>
        /// <returns></returns>
        static bool ValidateDateRanges(DynamicParameterModel selectedParameter)
        {
            // A null model fails validation. Otherwise only a Default-mode Date parameter with a
            // custom range enabled is checked, and it fails when its start is later than its end;
            // every other combination passes.
            if (selectedParameter == null)
            {
                return false;
            }
            if (selectedParameter.SelectedModeType == ParameterMode.Default && selectedParameter.SelectedDataType == DashboardParameterDataType.Date && selectedParameter.IsEnableRange && selectedParameter.IsCustomDateRange && selectedParameter.RangeStartDate > selectedParameter.RangeEndDate)
            {
                AlertBox.Show(ResourceWrapper.DateFieldExceedAlertMessage, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.No);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Applies an edited parameter to the dashboard. With isCurrentUser true the confirmation
        /// dialog is skipped and treated as Yes. When the parameter is used nowhere, the only work
        /// is a column validation, and that runs only on the interactive path.
        /// </summary>
        public void UpdateDashboardParameter(DynamicParameterModel Selectedparameter, bool isCurrentUser)
        {
            List<RelationalConnectionProperties> modifiedDataSource = new List<RelationalConnectionProperties>();
            // The stored parameter is found by ParameterID compared as a string and cloned into
            // oldSelectedParameter. Later steps read its name and mode as the values before the
            // edit, for example to rename user filters and to restore the selection on No.
            oldSelectedParameter = mainwindowViewmodel.DynamicQueryParameters.Find(param => param.ParameterID.Equals(Selectedparameter.ParameterID.ToString())).Clone() as DashboardParameter;
            bool isModeChanged = false;
            // A change of either mode or data type counts as a mode change, which makes the
            // dependent steps rebuild or delete rather than patch in place.
            if (oldSelectedParameter.Mode != Selectedparameter.SelectedModeType || oldSelectedParameter.DataType != Selectedparameter.SelectedDataType)
            {
                isModeChanged = true;
            }
            bool isPresentInSp = false;
            //StoreProcedure
            foreach (var item in mainwindowViewmodel.DynamicParameters.Where(i => i.ParameterID == Selectedparameter.ParameterID))
            {
                // Each matching entry overwrites the flag, so when several stored-procedure
                // parameters share the ID only the last one's result is kept.
                isPresentInSp = CheckParameterPresent(Selectedparameter, item);
            }
            //Query Mode
            bool isPresentInQueryView = CheckParameterPresentInQueryView(Selectedparameter);
            //Expression Mode
            bool isPresentInExpressionView = CheckParameterInExpressionEditor(Selectedparameter);

            //UserFilter
            DashboardParameter UsedDashboardParam = mainwindowViewmodel.DynamicQueryParameters.Find(i => i.ParameterID == Selectedparameter.ParameterID.ToString());
            // User filters are matched by comparing the stored parameter's name against the Column
            // of each dashboard-parameter filter.
            bool isPresentInUserFilter = mainwindow.UserFilters.Any(j => j.IsDashboardParameter && j.Column == UsedDashboardParam.ParameterName);

            //REST API
            var dataSources = DataSourceWizardViewModel.RdbDictionary;
            modifiedDataSource = new List<RelationalConnectionProperties>();
            // Parameterized REST sources are looked up only when at least one relational data
            // source exists; otherwise the list stays empty.
            if (dataSources.Count > 0)
            {
                modifiedDataSource = GetParameterizedDataSource(Selectedparameter, oldSelectedParameter);
            }
            // The confirmation path runs only if the parameter is used somewhere. A REST source
            // counts only when its connection parameters exist and are marked parameterized.
            if (isPresentInSp || isPresentInQueryView || isPresentInExpressionView || isPresentInUserFilter || modifiedDataSource.Any(i => (i.ConnectionParameters != null) && (i.ConnectionParameters.IsParameterized)))
            {
                // The message lists each use as a bullet line. Use in a user filter triggers the
                // dialog but gets no bullet of its own.
                string breaklineString = "\n";
                string bulletnString = "• ";
                string paramName = oldSelectedParameter.ParameterName + " ";
                string parameterUsedString = String.Empty;
                List<RelationalConnectionProperties> restAPIDataSourceToDelete = new List<RelationalConnectionProperties>();
                if (isPresentInSp)
                {
                    parameterUsedString = bulletnString + ResourceWrapper.DashboardParameterStoredProcedureText + breaklineString;
                }
                if (isPresentInQueryView)
                {
                    parameterUsedString += bulletnString + ResourceWrapper.DashboardParameterQueryMode + breaklineString;
                }
                if (isPresentInExpressionView)
                {
                    parameterUsedString += bulletnString + ResourceWrapper.DashboardParameterExpressionText + breaklineString;
                }
                if (modifiedDataSource != null)
                {
                    if (modifiedDataSource.Any(i => i.ConnectionParameters.IsParameterized))
                    {
                        // A REST source is marked for deletion in three cases: the name changed
                        // and the parameters read from its URL lack the new name, the mode or type
                        // changed, or the edited parameter has more than one default value.
                        // Renaming Region to Area while the URL still holds Region leads to
                        // deletion. An unchanged name with one default value keeps the source,
                        // which is then only mentioned.
                        if (((!oldSelectedParameter.ParameterName.Equals(Selectedparameter.ParameterName) && modifiedDataSource.Any(i => i.ConnectionParameters.IsParameterized && (!(GetParameters(i.ConnectionParameters.Url).Contains(Selectedparameter.ParameterName))))) || isModeChanged) || Selectedparameter.DisplayDefaultValueCollection.Count > 1)
                        {
                            parameterUsedString += bulletnString + ResourceWrapper.DashboardParameterRestAPIDeleteText + breaklineString;
                            foreach (var item in modifiedDataSource)
                            {
                                // The per-source test repeats the rule without the IsParameterized
                                // check, so any source in modifiedDataSource meeting the name,
                                // mode or multi-value condition is added.
                                if ((!oldSelectedParameter.ParameterName.Equals(Selectedparameter.ParameterName) && !(GetParameters(item.ConnectionParameters.Url).Contains(Selectedparameter.ParameterName))) || isModeChanged || Selectedparameter.DisplayDefaultValueCollection.Count > 1)
                                {
                                    restAPIDataSourceToDelete.Add(item);
                                }

                            }
                        }
                        else
                        {
                            parameterUsedString += bulletnString + ResourceWrapper.DashboardParameterRestAPIText;
                        }
                    }
                }
                // The final text is the old name and the update info, a blank line, the bullet
                // list, another blank line and the confirmation question.
                string message = paramName + ResourceWrapper.DashboardParameterUpdateparameterInfo + breaklineString + breaklineString + parameterUsedString + breaklineString + breaklineString + ResourceWrapper.UpdateConfirmation;
                // A current-user update skips the dialog and proceeds as if Yes had been chosen.
                MessageBoxResult updatechange = isCurrentUser
                        ? MessageBoxResult.Yes
                        : AlertBox.Show(message,
                        MessageBoxButton.YesNo,
                        MessageBoxImage.Exclamation, MessageBoxResult.None);
                if (updatechange == MessageBoxResult.Yes)
                {
                    // A failed column validation aborts after confirmation but before any
                    // dependent item is changed.
                    if (!ValidateDashboardParameterColumns(Selectedparameter))
                    {
                        return;
                    }

                    if (EventLogger.EventLog.IsDebugEnabled)
                    {
                        EventLogger.ParameterDictionary.Clear();
                        string oldParamserializedString = JsonConvert.SerializeObject(oldSelectedParameter, Formatting.None, new JsonSerializerSettings() { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
                        string newParamserializedString = JsonConvert.SerializeObject(Selectedparameter, Formatting.None, new JsonSerializerSettings() { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
                        EventLogger.ParameterDictionary.Add("Old Selected Parameter", oldParamserializedString);
                        EventLogger.ParameterDictionary.Add("New Selected Parameter", newParamserializedString);
                        EventLogger.ParameterDictionary.Add("Update user from current user argument", isCurrentUser.ToString());

                        EventLogger.LogEvent("Dashboard Parameter Name or value or data-type or mode-type updated", EventLogger.Module.DashboardParameter);
                    }
                    Selectedparameter.UpdateButtonVisibility = Visibility.Collapsed;
                    // The expression, query and stored-procedure updates below work from the model
                    // returned by ParametersModified. Expression deletion uses the edited model,
                    // and user-filter renaming uses the stored clone.
                    DynamicParameterModel newSelectedParameter = ParametersModified(Selectedparameter);
                    if (isPresentInExpressionView)
                    {
                        try
                        {
                            // A mode or type change deletes the expressions that use the parameter
                            // instead of rewriting them. A failure while rewriting also falls back
                            // to deletion.
                            if (isModeChanged)
                            {
                                DeleteExpressionIfDashboardParameterUsed(Selectedparameter);
                            }
                            else
                            {
                                UpdateDashboardParmeterInExpression(newSelectedParameter, isModeChanged);
                            }
                        }
                        catch (Exception ex)
                        {
                            ExceptionLog.WriteExceptionLog(ex);
                            DeleteExpressionIfDashboardParameterUsed(Selectedparameter);
                        }
                    }
                    if (isPresentInQueryView)
                    {
                        var dataDesignView = mainwindow.DashboardDesigner.DataDesignView;
                        try
                        {
                            // If patching the query parameters throws, the call is repeated with
                            // isModeChanged forced to true, the same path a mode change takes. The
                            // data grid is refreshed afterwards.
                            UpdateDataEngineparmeters(newSelectedParameter, isModeChanged);
                        }
                        catch (Exception ex)
                        {
                            ExceptionLog.WriteExceptionLog(ex);
                            UpdateDataEngineparmeters(newSelectedParameter, true);
                        }
                        UpdateNewDataSourceDataGrid(dataDesignView);
                    }
                    // Stored-procedure tables are reloaded only when the main window reports no
                    // stored-procedure window command present. A failed reload is retried as a
                    // mode change.
                    if (isPresentInSp && !mainwindow.IsSpWindowCommandPresent)
                    {
                        try
                        {
                            if (isModeChanged)
                            {
                                LoadStoredProcedureTable(newSelectedParameter, true, newSelectedParameter.ParameterName);
                            }
                            else
                            {
                                LoadStoredProcedureTable(newSelectedParameter, false, newSelectedParameter.ParameterName);
                            }
                        }
                        catch (Exception ex)
                        {
                            ExceptionLog.WriteExceptionLog(ex);
                            LoadStoredProcedureTable(newSelectedParameter, true, newSelectedParameter.ParameterName);
                        }
                    }
                    if (isPresentInUserFilter)
                    {
                        // Every dashboard parameter user filter whose column matches the stored
                        // (old) parameter name is renamed.
                        foreach (var dashboardparam in mainwindow.UserFilters.Where(j => j.IsDashboardParameter && j.Column == oldSelectedParameter.ParameterName))
                        {
                            dashboardparam.Column = Selectedparameter.ParameterName;
                        }
                    }
                    if(modifiedDataSource.Count>0)
                    {
                        // Sources marked earlier are deleted by name. Any other parameterized
                        // source triggers RefreshParameterizedDashboard, which receives the whole
                        // list and runs once for each such source.
                        foreach (var dataSource in modifiedDataSource)
                        {

                            if (restAPIDataSourceToDelete.Any(i => i.DataSourceId == dataSource.DataSourceId))
                            {
                                DeleteDatasource(dataSource.DataSourceName);
                            }
                            else if (dataSource != null)
                            {
                                if (dataSource.ConnectionParameters.IsParameterized)
                                {
                                    RefreshParameterizedDashboard(modifiedDataSource, newSelectedParameter);
                                }
                            }
                        }
                    }
                    // After all dependents are handled, parameter actions are updated and the
                    // widgets of every relational data source are refreshed, whether or not they
                    // use this parameter.
                    UpdateParameterAction(newSelectedParameter);
                    foreach (var dataSource in DataSourceWizardViewModel.RdbDictionary)
                    {
                        WidgetsRefresh(dataSource);
                    }
                }
                else if (updatechange == MessageBoxResult.No)
                {
                    // Declining shows the update button again if it had been hidden and sets the
                    // selection back to the stored name, leaving every dependent untouched. Any
                    // other dialog result does nothing.
                    if (Selectedparameter.UpdateButtonVisibility == Visibility.Collapsed)
                    {
                        Model.UpdateButtonVisibility = Visibility.Visible;
                    }
                    SelectedDynamicParameter = oldSelectedParameter.ParameterName;
                }
            }
            else
            {
                // An unused parameter needs no confirmation. The interactive path still validates
                // its columns, and the current-user path skips even that.
                if (!isCurrentUser)
                {
                    ValidateDashboardParameterColumns(Selectedparameter);
                }
            }
        }
        #endregion
    }
}
