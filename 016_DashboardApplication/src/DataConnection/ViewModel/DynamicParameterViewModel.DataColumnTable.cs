/*
 * Handles switching between dynamic parameters in the parameter dialog and builds the value list
 * for a parameter whose values come from a data column. A selection change first checks the
 * current Model against the saved DynamicParameterProperties and asks whether to save or update
 * pending edits before ParameterSelectionChange moves on. GenerateTableForDataColumnMode fetches
 * the value and display columns through the data source's RelationalEngine and then calls
 * FillingDatasToDataGrid, which turns each row into a display/value pair, sorts the pairs and
 * fills the Model's display, multi-select and default-value collections.
 * SetParametersToGenerateTable packs the same engine's connection, query, filter and parameter
 * settings together with the chosen columns into a ServerDataProviderParameters object.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using DashboardApplication.CustomControls;
using DashboardApplication.DataConnection.Model;
using DashboardApplication.DataConnection.Views;
using DashboardApplication.Localization;
using DashboardApplication.Modules;
using DashboardApplication.Modules.Controls;
using DashboardApplication.ViewModel;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Linq;
using Syncfusion.Windows.Shared;
using Action = System.Action;

namespace DashboardApplication.DataConnection.ViewModel
{
    public partial class DynamicParameterViewModel : ViewModelBase
    {
        /// <summary>
        /// Parameter selection changed event performed here
        /// </summary>
        /// <param name="parameterFieldChanged">Objects of selected field names</param>
        private void ParameterFieldSelectionChanged(object parameterFieldChanged)
        {
            // IsManualSelectionChange is set lower in this method when the code itself reselects
            // the edited parameter; that reselection raises this handler again, and clearing the
            // flag and returning stops it from showing the save prompt a second time.
            if (IsManualSelectionChange)
            {
                IsManualSelectionChange = false;
                return;
            }

            // The command parameter is the dialog window only when the change came from its list;
            // in that case the search box is cleared.
            DynamicParameterWindow view = parameterFieldChanged as DynamicParameterWindow;
            if (view != null && view.txtSearchBox != null)
            {
                view.txtSearchBox.Text = string.Empty;
            }

            if (DynamicParameterProperties != null)
            {
                // No saved entry with the Model's ParameterID means the Model is a new, unsaved
                // parameter; it is only offered for saving when it has no error text.
                DynamicParameterModel removedParam = DynamicParameterProperties.Find(i => i.SelectedDashboardParameterModel.ParameterID.Equals(Model.ParameterID));
                if (removedParam == null && string.IsNullOrEmpty(Model.ErrorText))
                {
                    // The condition holds when saving is enabled, or when saving is disabled but
                    // the update button is showing.
                    if (Model.EnableSaveButton || (!Model.EnableSaveButton && Model.UpdateButtonVisibility == Visibility.Visible))
                    {
                        // On Yes, a parameter with no visible update button is saved as a clone
                        // and the selection then moves on; otherwise the clone is used to update
                        // the existing parameter. On No, the edits are dropped and the selection
                        // moves on.
                        if (AlertBox.Show(ResourceWrapper.DashboardParameterNotSavedParameterInfo, MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes)
                        {
                            if (Model.UpdateButtonVisibility == Visibility.Collapsed)
                            {
                                SaveParameterAction(Model.Clone() as DynamicParameterModel);
                                ParameterSelectionChange(DynamicParameterProperties);
                            }
                            else
                            {
                                UpdateDashboardParameter((Model.Clone() as DynamicParameterModel), false);
                            }
                        }
                        else
                        {
                            ParameterSelectionChange(DynamicParameterProperties);
                        }
                        // Returning here keeps the existing-parameter branch below from running
                        // for the same change.
                        return;
                    }
                }
                // Handles an existing parameter with pending edits: the update button is visible,
                // deleting is allowed and saving is disabled.
                if (Model.UpdateButtonVisibility == Visibility.Visible && EnableDeleteButton && !Model.EnableSaveButton)
                {
                    if (DynamicParameterProperties.Count > 0)
                    {
                        DynamicParameterModel parameter = DynamicParameterProperties.FirstOrDefault(paramName => paramName.ParameterID == Model.ParameterID);
                        // Catches a rename to a name already used by another saved parameter; once
                        // the information box is confirmed, the old name is restored and the
                        // parameter is updated under it.
                        if (parameter != null && parameter.ParameterName != Model.ParameterName && dynamicParameterProperties.Any(parameter1 => parameter1.ParameterName == Model.ParameterName) && AlertBox.Show(ResourceWrapper.DashboardParameterAlreadyExistInfo, MessageBoxButton.OK, MessageBoxImage.Information) == MessageBoxResult.OK)
                        {
                            Model.ParameterName = parameter.ParameterName;
                            UpdateDashboardParameter(Model, false);
                            return;
                        }
                    }

                    if (AlertBox.Show(ResourceWrapper.DashboardParameterNotSavedParameterInfo, MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes)
                    {
                        if (Model.UpdateButtonVisibility == Visibility.Visible)
                        {
                            UpdateDashboardParameter(Model, false);
                            // If the update button is still visible after the update, the list is
                            // pointed back at the edited parameter by name, and the flag makes the
                            // resulting re-entry return at once. Otherwise the selection moves on.
                            if (Model.UpdateButtonVisibility == Visibility.Visible)
                            {
                                IsManualSelectionChange = true;
                                SelectedDynamicParameter = Model.ParameterName;
                            }
                            else
                            {
                                ParameterSelectionChange(DynamicParameterProperties);
                            }
                        }
                    }
                    else
                    {
                        ParameterSelectionChange(DynamicParameterProperties);
                    }
                    return;
                }
                // With no pending edits, the selection moves straight to the chosen parameter.
                ParameterSelectionChange(DynamicParameterProperties);
            }
        }

        /// <summary>
        /// Generates paramter name to data column mode
        /// </summary>
        /// <param name="addedParamterColumns">Returns added parameter name in collection</param>
        /// <returns>string</returns>
        public static string GenerateParmeterColumnName(Collection<string> addedParamterColumns)
        {
            // An empty collection gives "Parameter1" at once; the loop below would return the
            // same.
            if (addedParamterColumns.Count == 0)
                return "Parameter1";
            // Finds the lowest free number by exact string match. For {"Parameter1",
            // "Parameter3"}, i=1 is taken and i=2 is free, so the result is "Parameter2".
            var i = 1;
            while (addedParamterColumns.Any(x => x.ToString() == "Parameter" + i))
                i++;
            return "Parameter" + i;
        }

        /// <summary>
        /// Generates the table according to source, name and fields
        /// </summary>
        public async Task GenerateTableForDataColumnMode(SchemaInfo SelectedValueMemberSchema,SchemaInfo SelectedDisplayMemberSchema, string SelectedDataSource,SortDirection displaySort, SortDirection valueSort)
        {
            // Shows a busy indicator with no abort button while the data is fetched; it is turned
            // off at the end of the method.
            mainwindow.AlertBox = new AlertBox
               {
                   WaitingText = ResourceWrapper.WaitingIndicatorSubtitleDataFetch,
                   WaitingHeaderText = ResourceWrapper.WaitingIndicatorTitleDataFetch,
                   IsBusy = true,
                   AbortButton = { Visibility = Visibility.Hidden }
               };
                DataTable DataTable = new DataTable();
                // Both display collections are reset before the fetch, so values from an earlier
                // column do not stay when no rows come back.
                this.Model.DataColumnParameterDisplay = new ObservableCollection<DataColumnDisplayDefaultValue>();
                this.Model.AllDataColumnParameterDisplay = new ObservableCollection<DataColumnDisplayDefaultValue>();
                // The engine is looked up by data source name and is null when the source is not
                // in RdbDictionary.
                RelationalEngine DataEngine =
                    DataSourceWizardViewModel.RdbDictionary.ContainsKey(SelectedDataSource)
                        ? DataSourceWizardViewModel.RdbDictionary[SelectedDataSource].DataEngine
                        : null;
                try
                {
                    List<SchemaInfo> listSchema;
                    // The renaming and summary changes below are made on the Clone results rather
                    // than on the passed schemas.
                    SchemaInfo SelectedValueCloneSchema = SelectedValueMemberSchema.Clone() as SchemaInfo;
                    SchemaInfo SelectedDisplayCloneSchema = null;
                    if (SelectedDisplayMemberSchema != null)
                    {
                        SelectedDisplayCloneSchema = SelectedDisplayMemberSchema.Clone() as SchemaInfo;
                        // When value and display share a caption, they are given the distinct
                        // unique names "DP_colum_0" and "DP_colum_1" so the two result columns
                        // stay apart.
                        if (SelectedValueCloneSchema.Caption == SelectedDisplayCloneSchema.Caption)
                        {
                            SelectedValueCloneSchema.UniqueColumnName = "DP_colum_0";
                            SelectedDisplayCloneSchema.UniqueColumnName = "DP_colum_1";
                        }
                        // The display column is grouped, and the value column is grouped in the
                        // data provider. Together they yield one row per distinct value/display
                        // pair.
                        SelectedDisplayCloneSchema.SummaryType = SummaryType.Group;
                        SelectedDisplayCloneSchema.CustomColumnType = FieldType.GroupField;
                    }
                    SelectedValueCloneSchema.SummaryType = SummaryType.GroupInDataProvider;
                    // Analysis Services queries use only the value column with sorting turned off.
                    // Other providers get value then display, in that order, which
                    // FillingDatasToDataGrid relies on.
                    if (DataEngine.ConnectionType == ConnectionProviderType.AnalysisServices)
                    {
                        SelectedValueCloneSchema.SortDirection = SortDirection.None;
                        listSchema = new List<SchemaInfo> { SelectedValueCloneSchema };
                    }
                    else
                    {
                        listSchema = new List<SchemaInfo> { SelectedValueCloneSchema, SelectedDisplayCloneSchema };
                    }

                    // Task.Run moves the fetch off the UI thread; only rows from StartIndex to
                    // EndIndex are requested.
                    DataTable = DataEngine != null
                        ? await Task.Run(() => DataEngine.GetDataFromMainSource(null, listSchema, null, StartIndex, EndIndex))
                        : null;
                }
                catch (Exception e)
                {
                    // A failed fetch is reported to the user in an error box.
                    AlertBox.Show(e, MessageBoxImage.Error);
                }
               
                // The grid is only filled when the fetch returned rows.
                if (DataTable.Rows.Count > 0)
                {
                    await FillingDatasToDataGrid(SelectedValueMemberSchema,SelectedDisplayMemberSchema,DataEngine,DataTable, displaySort, valueSort);
                }
                mainwindow.AlertBox.IsBusy = false;
        }
        internal async Task FillingDatasToDataGrid(SchemaInfo SelectedValueMemberSchema, SchemaInfo SelectedDisplayMemberSchema, RelationalEngine DataEngine, DataTable DataTable, SortDirection displaySort, SortDirection ValueSort)
        {
            // Starts a fresh list so repeated calls do not add to earlier results.
            this.Model.DataColumnParameterDisplay = new ObservableCollection<DataColumnDisplayDefaultValue>();
            if (DataTable != null)
            {
                foreach (DataRow datarow in DataTable.Rows)
                {
                    DataColumnDisplayDefaultValue datacolumndefault = new DataColumnDisplayDefaultValue();
                    // For Analysis Services only the value column is returned, so column 0 doubles
                    // as the display text. Line breaks become spaces.
                    if (DataEngine.ConnectionType == ConnectionProviderType.AnalysisServices)
                    {
                        datacolumndefault.DisplayParameter = datacolumndefault.OriginDisplayParameter = datarow.ItemArray[0].ToString().Replace(Environment.NewLine, " ");
                    }
                    else
                    {
                        // With two columns, column 1 holds the display text; with one, column 0
                        // does. For a row ("US", "United States"), the display is "United States".
                        datacolumndefault.DisplayParameter = datacolumndefault.OriginDisplayParameter = datarow.Table.Columns.Count.Equals(2) ? datarow.ItemArray[1].ToString().Replace(Environment.NewLine, " ") : datarow.ItemArray[0].ToString().Replace(Environment.NewLine, " ");
                    }
                    // DateTime display values are reformatted by ModifiedInputDateValue, with an
                    // empty string as its first argument.
                    if (SelectedDisplayMemberSchema != null && SelectedDisplayMemberSchema.DataType == ColumnType.DateTime.ToString())
                    {
                        string modifiedDisplayMemberValue = ModifiedInputDateValue(string.Empty, datacolumndefault.DisplayParameter);
                        datacolumndefault.DisplayParameter = datacolumndefault.OriginDisplayParameter = modifiedDisplayMemberValue;
                    }
                    // The value always comes from column 0, matching the value-first column order
                    // of the query.
                    datacolumndefault.ValueParameter = datarow.ItemArray[0].ToString().Replace(Environment.NewLine, " ");
                    if (SelectedValueMemberSchema.DataType == ColumnType.DateTime.ToString())
                    {
                        string modifiedValue = ModifiedInputDateValue(string.Empty, datacolumndefault.ValueParameter);
                        datacolumndefault.ValueParameter = modifiedValue;
                    }
                    // Null or DBNull values become "(Null)" and whitespace-only values become
                    // "(Blanks)". These placeholders replace any date reformatting done above.
                    if (datarow.ItemArray[0] is DBNull || datarow.ItemArray[0] == null)
                    {
                        datacolumndefault.ValueParameter = "(Null)";
                    }
                    else if (string.IsNullOrWhiteSpace(datarow.ItemArray[0].ToString()))
                    {
                        datacolumndefault.ValueParameter = "(Blanks)";
                    }
                    if (DataEngine.ConnectionType != ConnectionProviderType.AnalysisServices)
                    {
                        // Display placeholders are only applied when a real display member is
                        // chosen (not "(None)") and the row has more than one column.
                        if (this.Model.SelectedDisplayMember != null && this.Model.SelectedDisplayMember.Caption != "(None)" && datarow.Table.Columns.Count != 1)
                        {
                            if (datarow.ItemArray[1] is DBNull || datarow.ItemArray[1] == null)
                            {
                                datacolumndefault.DisplayParameter = datacolumndefault.OriginDisplayParameter = "(Null)";
                            }
                            else if (string.IsNullOrWhiteSpace(datarow.ItemArray[1].ToString()))
                            {
                                datacolumndefault.DisplayParameter = datacolumndefault.OriginDisplayParameter = "(Blanks)";
                            }
                        }
                    }
                    this.Model.DataColumnParameterDisplay.Add(datacolumndefault);
                }
                // Only the first matching sort is applied, in this priority: display descending,
                // value descending, display ascending, value ascending. Values are compared as
                // strings, so ascending order puts "10" before "9".
                if (displaySort == SortDirection.Descending)
                {
                    var itemcoll = this.Model.DataColumnParameterDisplay.OrderByDescending(i => i.DisplayParameter);
                    this.Model.DataColumnParameterDisplay = new ObservableCollection<DataColumnDisplayDefaultValue>(itemcoll);
                }
                else if (ValueSort == SortDirection.Descending)
                {
                    var itemcoll = this.Model.DataColumnParameterDisplay.OrderByDescending(i => i.ValueParameter);
                    this.Model.DataColumnParameterDisplay = new ObservableCollection<DataColumnDisplayDefaultValue>(itemcoll);
                }
                else if (displaySort == SortDirection.Ascending)
                {
                    var itemcoll = this.Model.DataColumnParameterDisplay.OrderBy(i => i.DisplayParameter);
                    this.Model.DataColumnParameterDisplay = new ObservableCollection<DataColumnDisplayDefaultValue>(itemcoll);
                }
                else if (ValueSort == SortDirection.Ascending)
                {
                    var itemcoll = this.Model.DataColumnParameterDisplay.OrderBy(i => i.ValueParameter);
                    this.Model.DataColumnParameterDisplay = new ObservableCollection<DataColumnDisplayDefaultValue>(itemcoll);
                }
                // Display strings are gathered in the final sorted order; they feed the
                // single-select list, the multi-select source and the default values.
                ObservableCollection<string> displayValueCollection = new ObservableCollection<string>();
                List<int> selectedIndexes = new List<int>();
                this.Model.DataColumnParameterDisplay.ForEach(
                          i => displayValueCollection.Add(i.DisplayParameter.Replace(Environment.NewLine, " ")));
                // The complete list is kept alongside the one that is shown.
                this.Model.AllDataColumnParameterDisplay = this.Model.DataColumnParameterDisplay;
                this.Model.DisplayValueCollection = displayValueCollection;
                this.Model.MultipleSelectionItemsSource = this.Model.DisplayValueCollection.ToList();
                this.Model.DisplayDefaultValueCollection = this.Model.DisplayValueCollection.ToList();
                // When the two lists match in length, each item's index is added, so every item
                // starts out selected in the multi-select list.
                if (this.Model.MultipleSelectionItemsSource.Count == this.Model.DisplayDefaultValueCollection.Count)
                {
                    this.Model.MultipleSelectionItemsSource.ForEach(i => selectedIndexes.Add(this.Model.MultipleSelectionItemsSource.IndexOf(i)));
                }
                this.Model.MultiSelectionSelectedIndexes = selectedIndexes;
                // An existing selected display value is kept; otherwise the first display value is
                // chosen. The selection stays null when there are no values.
                this.Model.SelectedDataColumnDisplayValue = this.Model.SelectedDataColumnDisplayValue == null && this.Model.DisplayValueCollection.Count > 0 ? this.Model.DisplayValueCollection.ToList().First() : this.Model.SelectedDataColumnDisplayValue;
                // Update button visibility is refreshed once the Model holds the new values.
                SetUpdateButtonVisibility();
            }
        }


        /// <summary>
        /// Method to set the server data provider parameters for the dynamic parameter data
        /// </summary>
        /// <returns>ServerDataProviderParameters</returns>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private ServerDataProviderParameters SetParametersToGenerateTable(SchemaInfo Selectedvalue, SchemaInfo SelectedDisplay, RelationalEngine DataEngine, bool isRefresh, DynamicParameterModel selectedModel)
        {
            // The engine's server-mode provider is created only once and reused afterwards. SQL
            // Server, OLE DB, OData, ODBC against MSSQL and Oracle client get one built from the
            // internal connection string as OleDb. Analysis Services gets one with the cube name.
            // All other types use the plain connection string.
            if (DataEngine.ServerModeDataProvider == null)
            {
                DataEngine.ServerModeDataProvider = DataEngine.ConnectionType == ConnectionProviderType.SqlServer || DataEngine.ConnectionType == ConnectionProviderType.OleDb || DataEngine.ConnectionType == ConnectionProviderType.OData || (DataEngine.ConnectionType == ConnectionProviderType.Odbc && DataEngine.OdbcDbmsServerType == OdbcDbmsType.MSSQL) || DataEngine.ConnectionType == ConnectionProviderType.OracleClient
                     ? new ServerDataProvider(DataEngine.InternalConnectionString, ConnectionProviderType.OleDb, OdbcDbmsType.Other, false, DataEngine.User)
                     : (DataEngine.ConnectionType == ConnectionProviderType.AnalysisServices
                     ? new ServerDataProvider(DataEngine.ConnectionString, DataEngine.ConnectionType, DataEngine.OdbcDbmsServerType, DataEngine.User, DataEngine.CubeEngine.CubeName)
                     : new ServerDataProvider(DataEngine.ConnectionString, DataEngine.ConnectionType, DataEngine.OdbcDbmsServerType, true, DataEngine.User));
            }
            List<SchemaInfo> tempList;
            // Uses the same column rule as the data fetch: value only for Analysis Services, value
            // and display otherwise.
            if (DataEngine.ConnectionType == ConnectionProviderType.AnalysisServices)
            {
                tempList = new List<SchemaInfo> { Selectedvalue };
            }
            else
            {
                tempList = new List<SchemaInfo> { Selectedvalue, SelectedDisplay };
            }
            // Falls back to the plain connection string when no internal one is set. Query mode,
            // query text, temporary table, relations, filters and user filters are copied from the
            // engine.
            var schemaProperties = new ServerDataProviderParameters
            {
                ConnectionString =
                    DataEngine.InternalConnectionString == null ? DataEngine.ConnectionString : DataEngine.InternalConnectionString,
                IsSelectQueryForServerModeFilterPopup = true,
                IsQueryMode = DataEngine.IsQueryMode,
                QueryText = DataEngine.QueryText,
                TemporaryTableName = DataEngine.TemporaryTableName,
                Connection = DataEngine.ConnectionOption,
                DatabaseConnection = DataEngine.DatabaseConnection,
                IsDynamicParameter = true,
                TableRelations = DataEngine.TableRelations,
                FilterParameters = DataEngine.FilterParameters, 
                UserFilterList=DataEngine.UserFilterList
            };
            // Original schemas and initial filters are copied across so the provider sees the
            // engine's whole model.
            schemaProperties.SchemaInfoCollection.AddRange(tempList);
            schemaProperties.OriginalSchemaInfoCollection.AddRange(DataEngine.OriginalSchemaInfoCollection);
            schemaProperties.InitialFilterList.AddRange(DataEngine.InitialFilterList);
            if (DataEngine.ConnectionType == ConnectionProviderType.AnalysisServices)
            {
                // These are the same SchemaInfo objects as Selectedvalue, so the caller's schema
                // also ends up with no sort direction.
                schemaProperties.SchemaInfoCollection.ForEach(i => i.SortDirection = SortDirection.None);
            }
            schemaProperties.IsSelectQueryForServerModeFilterPopup = false;
            // Query parameters and dashboard parameters are copied one by one into the provider's
            // collections.
            foreach (var itemParameters in DataEngine.Parameters)
            {
                schemaProperties.QueryParameters.Add(itemParameters);
            }
            foreach (DashboardParameter dashboardParameter in DataEngine.DashboardParameters)
            {
                schemaProperties.DashboardParameters.Add(dashboardParameter);
            }
            // When isRefresh is false, members come from the Model being edited; when it is true,
            // they come from selectedModel.
            if (!isRefresh)
            {
                schemaProperties.DisplayMember = this.Model.SelectedDisplayMember;
                schemaProperties.ValueMember = this.Model.SelectedValueMember;
            }
            else
            {
                schemaProperties.DisplayMember = selectedModel.SelectedDisplayMember;
                schemaProperties.ValueMember = selectedModel.SelectedValueMember;
            }
            return schemaProperties;
        }
    }
}
