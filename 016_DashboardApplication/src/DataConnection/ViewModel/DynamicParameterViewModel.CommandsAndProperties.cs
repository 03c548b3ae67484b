/*
 * Holds the bindable commands and properties of the dynamic parameter view model, plus the logic
 * that fills the value and display column choices from the selected relational data source.
 * GenerateColumnInfo reads that source's schema from DataSourceWizardViewModel.RdbDictionary and
 * filters its columns by the parameter's data type. It compares them with the model's stored
 * schema snapshot, rebuilds the snapshot, picks default members and regenerates the display
 * values. Closing runs from CloseParameterWindow to CloseEditorWindow, which prompts to save or
 * update unsaved edits. Deleting checks where the parameter is used and, after confirmation,
 * cleans up those uses before removing it.
 */
#region Namespaces

using DashboardApplication;
using DashboardApplication.CustomControls;
using DashboardApplication.DataConnection.Model;
using DashboardApplication.DataConnection.Views;
using DashboardApplication.DesignerLogManager;
using DashboardApplication.Helpers;
using DashboardApplication.Localization;
using DashboardApplication.Modules;
using DashboardApplication.ViewModel;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

#endregion

namespace DashboardApplication.DataConnection.ViewModel
{
    /// <summary>
    /// This class is mainly used for accessing all the code behind dynamic parameter window.
    /// </summary>
    public partial class DynamicParameterViewModel : ViewModelBase
    {
        #region Commands

        /// <summary>
        /// Every command is a settable RelayCommand property without change notification, so a
        /// binding only sees the instance assigned before the view reads it.
        /// </summary>
        public RelayCommand UpdateButton { get; set; }

        public RelayCommand DiscardButton { get; set; }

        public RelayCommand EditButton { get; set; }

        public RelayCommand DeleteButton { get; set; }

        public RelayCommand MoveUpButton { get; set; }

        public RelayCommand MoveDownButton { get; set; }

        public RelayCommand AddParameterCommand { get; set; }

        public RelayCommand CloseCommand { get; set; }

        public RelayCommand SaveCommand { get; set; }

        public RelayCommand DeleteCommand { get; set; }

        public RelayCommand UpdateCommand { get; set; }

        public RelayCommand LoadCommand { get; set; }

        public RelayCommand DisplayValueSelectionChangeCommand { get; set; }

        public RelayCommand TextColumnTextChangeCommand { get; set; }

        public RelayCommand CaptionNameKeyDownCommand { get; set; }

        public RelayCommand ParameterFieldSelectionCommand { get; set; }

        public RelayCommand BooleanValueClickCommand { get; set; }

        public RelayCommand AddButton { get; set; }

        public RelayCommand PreviewKeyDownCommand { get; set; }

        public RelayCommand SetRelativeDate { get; set; }

        public RelayCommand EditRelativeDateCommand { get; set; }

        public RelayCommand SelectRelativeDate { get; set; }

        #endregion Commands

        #region Implemented Fields

        /// <summary>
        /// Verifies whether the parameter is created manually or created from datasource window.
        /// </summary>
        public bool IsFromDatasourceMode { get; set; }

        /// <summary>
        /// Builds the value-member and display-member column lists for the parameter's selected
        /// data source. It picks default selections and, when all selections are present,
        /// regenerates the display values shown to the user.
        /// </summary>
        public async Task GenerateColumnInfo()
        {
            // Display candidates are only plain columns with no child schema entries; value
            // candidates may also come from child entries.
            Collection<SchemaInfo> displayMemberSchemaDetails = new Collection<SchemaInfo>();
            // Only the result of the last table's schema check survives in this local, whereas the
            // _isValueSchemaModified field stays true once any table differs.
            var valueSchemaModified = false;
            Collection<SchemaInfo> ValueSchemaDetails = new Collection<SchemaInfo>();
            // Only the dictionary entry whose key equals the selected data source is processed;
            // with no selected source, both lists stay empty.
            foreach (KeyValuePair<string, RelationalConnectionProperties> kvp in DataSourceWizardViewModel.RdbDictionary)
            {
                if (Model.SelectedDataSource != null && kvp.Key.Equals(Model.SelectedDataSource))
                {
                    foreach (var schemaInfo in kvp.Value.SchemaDetails)
                    {
                        // The Where clause also writes IsSelected: a selected column whose
                        // DataType is "Byte[]" is switched to unselected and skipped, so binary
                        // columns drop out of the schema permanently.
                        foreach (var schemaDetails in schemaInfo.SchemaInfoCollection.Where(i => i.IsSelected && (i.IsSelected = i.DataType != "Byte[]")).Select(j => j))
                        {
                            // A column with child entries contributes its children, not itself,
                            // and only to the value list.
                            if (schemaDetails.SchemaInfoCollection.Count > 0)
                            {
                                // The data type decides which child entries are eligible. String,
                                // Date and Boolean match on the column's DataType text, while
                                // DataTime matches calculated fields regardless of DataType.
                                switch (Model.SelectedDataType)
                                {
                                    case DashboardParameterDataType.String:
                                        if (schemaDetails.DataType == ColumnType.String.ToString())
                                        {
                                            schemaDetails.SchemaInfoCollection.ForEach(i =>
                                            {
                                                ValueSchemaDetails.Add(i);

                                            });
                                        }
                                        break;
                                    // DataTime is tested against the custom column type, not
                                    // DataType, so only calculation fields qualify for it.
                                    case DashboardParameterDataType.DataTime:
                                        if (schemaDetails.CustomColumnType == FieldType.Calculation)
                                        {
                                            schemaDetails.SchemaInfoCollection.ForEach(i =>
                                            {
                                                ValueSchemaDetails.Add(i);
                                            });
                                        }
                                        break;
                                    case DashboardParameterDataType.Date:
                                        if (schemaDetails.DataType == ColumnType.DateTime.ToString())
                                        {
                                            schemaDetails.SchemaInfoCollection.ForEach(i =>
                                            {
                                                ValueSchemaDetails.Add(i);
                                            });
                                        }
                                        break;
                                    case DashboardParameterDataType.Boolean:
                                        if (schemaDetails.DataType == ColumnType.Boolean.ToString())
                                        {
                                            schemaDetails.SchemaInfoCollection.ForEach(i =>
                                            {
                                                ValueSchemaDetails.Add(i);
                                            });
                                        }
                                        break;
                                }
                            }
                            else
                            {
                                // Plain columns always become display candidates, whatever the
                                // parameter's data type; only the value list is filtered by type.
                                displayMemberSchemaDetails.Add(schemaDetails);
                                switch (Model.SelectedDataType)
                                {
                                    case DashboardParameterDataType.String:
                                        if (schemaDetails.DataType == ColumnType.String.ToString())
                                        {
                                            ValueSchemaDetails.Add(schemaDetails);
                                        }
                                        break;
                                    case DashboardParameterDataType.DataTime:
                                        if (schemaDetails.CustomColumnType == FieldType.Calculation)
                                        {
                                            ValueSchemaDetails.Add(schemaDetails);
                                        }
                                        break;
                                    case DashboardParameterDataType.Date:
                                        if (schemaDetails.DataType == ColumnType.DateTime.ToString())
                                        {
                                            ValueSchemaDetails.Add(schemaDetails);
                                        }
                                        break;
                                    case DashboardParameterDataType.Boolean:
                                        if (schemaDetails.DataType == ColumnType.Boolean.ToString())
                                        {
                                            ValueSchemaDetails.Add(schemaDetails);
                                        }
                                        break;

                                }
                            }

                        }
                        // The comparison runs against the snapshot from the previous call, before
                        // the snapshot is rebuilt below, so it detects added, missing or renamed
                        // columns since then.
                        if (Model.SchemaInfoCollection!=null)
                        {
                            valueSchemaModified = CheckSchemaModified(schemaInfo.SchemaInfoCollection, Model.SchemaInfoCollection);
                            if (valueSchemaModified)
                            {
                                // The field is set but never cleared here except by the skip path
                                // below, so a detected change carries over to the next call.
                                _isValueSchemaModified = true;
                            }
                        }                       
                    }
                    // The snapshot is rebuilt from every selected table using the same flattening
                    // rule as above, so the next call compares against the current schema.
                    this.Model.SchemaInfoCollection.Clear();
                    foreach (var tableDetails in kvp.Value.SchemaDetails)
                    {
                        foreach (var schemaDetails in tableDetails.SchemaInfoCollection.Where(i => i.IsSelected && (i.IsSelected = i.DataType != "Byte[]")).Select(j => j))
                        {
                            if (schemaDetails.SchemaInfoCollection.Count > 0)
                            {
                                schemaDetails.SchemaInfoCollection.ForEach(i =>
                                {
                                    this.Model.SchemaInfoCollection.Add(i);
                                });
                            }
                            else
                            {
                                this.Model.SchemaInfoCollection.Add(schemaDetails);
                            }
                        }
                    }
                }
            }
            // These lists replace the model's collections on every call, even when no data source
            // matched, in which case they are empty.
            Model.ValueMemberCollection = ValueSchemaDetails;
            Model.DisplayMemberCollection = displayMemberSchemaDetails;
            if (valueSchemaModified)
            {
                // Keeps an existing value member and otherwise takes the first candidate. For
                // example, with no selection and candidates [Name, City], Name is chosen.
                Model.SelectedValueMember = Model.SelectedValueMember == null && ValueSchemaDetails.Count > 0 ? ValueSchemaDetails.First() : Model.SelectedValueMember;
                // The condition reduces to "display member is null". Then, if display candidates
                // exist, it takes the value member when one is set, otherwise the first display
                // candidate. For example, a null display member with value member Name yields
                // Name. With no candidates, the display member stays null.
                Model.SelectedDisplayMember = Model.SelectedDisplayMember == null || Model.SelectedValueMember != null && Model.SelectedDisplayMember == null ? displayMemberSchemaDetails.Count > 0 ? Model.SelectedValueMember != null && Model.SelectedDisplayMember == null ? Model.SelectedValueMember : displayMemberSchemaDetails.First() : Model.SelectedDisplayMember : Model.SelectedDisplayMember;
            }
            else
            {
                // Applies the same defaults as the schema-modified path, written as plain if
                // statements.
                if (Model.SelectedValueMember == null && ValueSchemaDetails.Count > 0)
                {
                    Model.SelectedValueMember = ValueSchemaDetails.First();
                }
                if (Model.SelectedDisplayMember == null || Model.SelectedValueMember != null && Model.SelectedDisplayMember == null)
                {
                    if (displayMemberSchemaDetails.Count > 0)
                    {
                        Model.SelectedDisplayMember = Model.SelectedValueMember != null ? Model.SelectedValueMember : displayMemberSchemaDetails.First();
                    }
                }
            }

            // Display values can only be produced when a source and both members are known.
            if (Model.SelectedDataSource != null && Model.SelectedValueMember != null && Model.SelectedDisplayMember != null)
            {
                // A flagged schema change makes this call skip table generation and clear the
                // flag. The next call with complete selections then regenerates normally.
                if (!_isValueSchemaModified)
                {
                    // The generated rows land in Model.AllDataColumnParameterDisplay, which the
                    // following lines read.
                    await GenerateTableForDataColumnMode(Model.SelectedValueMember, Model.SelectedDisplayMember, Model.SelectedDataSource, Model.DisplayMemberSortDirection, Model.ValueMemberSortDirection);
                    Model.DisplayValueCollection = new ObservableCollection<string>();
                    if (Model.AllDataColumnParameterDisplay != null)
                    {
                        // Newlines inside display values are replaced with spaces, so
                        // "North\r\nRegion" becomes "North Region" for single-line lists.
                        Model.AllDataColumnParameterDisplay.ForEach(i => Model.DisplayValueCollection.Add(i.DisplayParameter.Replace(Environment.NewLine, " ")));
                    }

                    // An existing selected display value is kept; otherwise the first generated
                    // value becomes the selection.
                    Model.SelectedDataColumnDisplayValue = Model.SelectedDataColumnDisplayValue == null && Model.DisplayValueCollection.Count > 0 ? Model.DisplayValueCollection.ToList().First() : Model.SelectedDataColumnDisplayValue;
                }
                else
                {
                    _isValueSchemaModified = false;
                }
            }
            else
            {
                // With incomplete selections, earlier results are discarded so stale display
                // values are not offered. The item sources are then reset to empty copies.
                if (Model.AllDataColumnParameterDisplay != null && Model.AllDataColumnParameterDisplay.Count > 0)
                {
                    Model.DataColumnParameterDisplay.Clear();
                    Model.AllDataColumnParameterDisplay.Clear();
                    Model.DisplayValueCollection.Clear();
                    Model.MultipleSelectionItemsSource = Model.DisplayValueCollection.ToList();
                    Model.DisplayDefaultValueCollection = Model.DisplayValueCollection.ToList();
                }
            }
        }

        /// <summary>
        /// Checks whether the data type and caption has been modified in relational value member
        /// </summary>
        /// <param name="schemaInfoCollection"></param>
        /// <param name="valueMemberCollection"></param>
        /// <returns></returns>
        private bool CheckSchemaModified(List<SchemaInfo> schemaInfoCollection, List<SchemaInfo> valueMemberCollection)
        {
            // IsValueSchemaModified returns true when the key is found, so negating it finds
            // columns not present in the snapshot, such as newly added columns.
            if (schemaInfoCollection.Where(i => i.DataType != "Byte[]").Where(schemaInfo => !IsValueSchemaModified(schemaInfo)).Any())
            {
                return true;
            }
            else
            {
                // Example: the snapshot holds key "Amount" with caption "Amount", and the table
                // now has caption "Total Amount" for that key, so this returns true. This check
                // does not exclude Byte[] columns.
                return valueMemberCollection.Any(item => schemaInfoCollection.Any(i => i.Key == item.Key && (i.Caption != item.Caption || i.DataType != item.DataType)));
            }
        }

        /// <summary>
        /// Checks whether the data type and caption has been modified in relational value member
        /// </summary>
        /// <param name="schemaInfo"></param>
        /// <returns></returns>
        private bool IsValueSchemaModified(SchemaInfo schemaInfo)
        {
            return Model.SchemaInfoCollection.Any(i => schemaInfo.Key != null && schemaInfo.Key.Equals(i.Key));
        }

        /// <summary>
        /// Gets the Dynamic ParameterView Model
        /// </summary>
        public DynamicParameterModel Model
        {
            get
            {
                return _model;
            }

            // Assigning a new model raises "Model" so bindings re-read every nested property.
            set
            {
                _model = value;
                OnPropertyChanged("Model");
            }
        }

        /// <summary>
        /// Gets the list of refreshed parameter ID,refreshed when editing
        /// a parameter existing.
        /// </summary>
        public List<string> RefreshedParameters
        {
            get
            {
                return _refreshedParameters;
            }

            set
            {
                _refreshedParameters = value;
                OnPropertyChanged("RefreshedParameters");
            }
        }

        /// <summary>
        /// Gets the Dynamic parameters
        /// </summary>
        public List<DynamicParameterModel> DynamicParameterProperties
        {
            get
            {
                return dynamicParameterProperties;
            }

            // This setter raises no change notification, so replacing the list does not refresh
            // bindings.
            set
            {
                dynamicParameterProperties = value;
            }
        }

        #endregion Implemented Fields

        /// <summary>
        /// Returns the ParameterFields
        /// </summary>
        public Collection<string> ParameterFields
        {
            get
            {
                return _parameterFields;
            }
            set
            {
                _parameterFields = value;
                OnPropertyChanged("ParameterFields");
            }
        }

        /// <summary>
        /// Sets and Returns the Selected Dynamic parameter.
        /// </summary>
        public string SelectedDynamicParameter
        {
            get
            {
                return _selectedparameter;
            }

            set
            {
                _selectedparameter = value;
                OnPropertyChanged("SelectedDynamicParameter");
            }
        }

        /// <summary>
        /// Gets the list of Static collection values.
        /// </summary>
        public ObservableCollection<string> StaticListValueCollection
        {
            get
            {
                return _staticListValueCollection;
            }
            set
            {
                _staticListValueCollection = value;
                OnPropertyChanged("StaticListValueCollection");
            }
        }

        /// <summary>
        /// Gets or sets the window close state.
        /// </summary>
        public bool CloseWindow
        {
            get
            {
                return _closewindow;
            }

            set
            {
                _closewindow = value;
                OnPropertyChanged("CloseWindow");
            }
        }

        /// <summary>
        /// Gets or sets the EnableDeleteButton state.
        /// </summary>
        public bool EnableDeleteButton
        {
            get
            {
                return enableDeleteButton;
            }

            set
            {
                enableDeleteButton = value;
                OnPropertyChanged("EnableDeleteButton");
            }
        }

        /// <summary>
        /// Sets and Gets the isAddClick state.
        /// </summary>
        public bool IsAddClick
        {
            get
            {
                return isAddClick;
            }
            set
            {
                isAddClick = value;
                OnPropertyChanged("IsAddClick");
            }
        }

        /// <summary>
        /// Gets or sets whether save was clicked, raising "IsSaveClick" on change.
        /// </summary>
        public bool IsSaveClick
        {
            get
            {
                return isSaveClick;
            }
            set
            {
                isSaveClick = value;
                OnPropertyChanged("IsSaveClick");
            }
        }


        /// <summary>
        /// Sets and Gets the SaveButtonVisibilitystate.
        /// </summary>
        public Visibility SaveButtonVisibility
        {
            get
            {
                return saveButtonVisibility;
            }
            set
            {
                saveButtonVisibility = value;
                OnPropertyChanged("SaveButtonVisibility");
            }
        }

        /// <summary>
        /// Stores the temporary stored procedure result table name
        /// </summary>
        public string TemporaryTableName { get; private set; }

        /// <summary>
        /// Gets the DbConnection
        /// </summary>
        public DbConnection Dbconnection { get; private set; }

        /// <summary>
        /// Verifies whether the parameter is clicked to display from parameter tree.
        /// </summary>
        public bool IsParameterSelectionClick { get; set; }
        /// <summary>
        /// Set to true whenever CloseEditorWindow runs; it is never reset in the code shown here.
        /// </summary>
        private bool closeWindowClick { get; set; }

        /// <summary>
        /// Checks whether if its dynamic parameter selection change event or not.
        /// </summary>
        public bool IsManualSelectionChange { get; private set; }

        #region Command Methods

        /// <summary>
        /// Handles the close command. The parameter must be the DynamicParameterWindow, whose view
        /// model's Model is the parameter being edited.
        /// </summary>
        private void CloseParameterWindow(Object obj)
        {
            DynamicParameterModel Selectedparameter = (obj as DynamicParameterWindow).ViewModel.Model;

            // Log details are gathered only when debug logging is on; the dictionary is cleared
            // first so entries from earlier events are not repeated.
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                EventLogger.ParameterDictionary.Clear();
                if (Selectedparameter != null)
                {
                    EventLogger.ParameterDictionary.Add("Selected parameter Name", Convert.ToString(Selectedparameter.ParameterName));
                }
                EventLogger.ParameterDictionary.Add("Total dynamic parameters count", Convert.ToString(DynamicParameterProperties.Count));
                EventLogger.LogEvent("Dashboard parameters window close button is clicked", EventLogger.Module.DashboardParameter);
            }
            // The unsaved-changes prompt runs before the busy indicator is cleared, so the alert
            // box stays busy while the user answers.
            CloseEditorWindow(Selectedparameter);

            if (mainwindow.AlertBox != null && mainwindow.AlertBox.IsBusy == true)
            {
                mainwindow.AlertBox.IsBusy = false;
            }
        }

        /// <summary>
        /// Close Editor Window
        /// </summary>
        /// <param name="Selectedparameter"></param>
        public void CloseEditorWindow(DynamicParameterModel Selectedparameter)
        {

            // Starts a fresh list of refreshed parameters for each close attempt.
            RefreshedParameters = new List<string>();
            closeWindowClick = true;
            // The condition reduces to "save is enabled or the update button is visible", meaning
            // the parameter has unsaved edits.
            if (Selectedparameter.EnableSaveButton || (!Selectedparameter.EnableSaveButton && Selectedparameter.UpdateButtonVisibility == Visibility.Visible))
            {
                // With no error text and a selected parameter, a Yes answer saves and may also
                // update, since both checks are independent if statements here.
                if (string.IsNullOrEmpty(this.Model.ErrorText) && !string.IsNullOrEmpty(SelectedDynamicParameter))
                {
                    MessageBoxResult msgBoxResult = AlertBox.Show(ResourceWrapper.DashboardParameterNotSavedParameterInfo, MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                    if (msgBoxResult == MessageBoxResult.Yes && Selectedparameter.EnableSaveButton)
                        SaveParameterAction(Selectedparameter);
                    // Returns without setting CloseWindow, so this path does not request the close
                    // itself.
                    if (msgBoxResult == MessageBoxResult.Yes && Selectedparameter.UpdateButtonVisibility == Visibility.Visible)
                    {
                        this.UpdateDashboardParameter(Selectedparameter, false);
                        return;
                    }
                }
                else
                {
                    // In this branch the checks form an else-if chain, so a Yes answer either
                    // saves or updates, never both.
                    MessageBoxResult msgBoxResult = AlertBox.Show(ResourceWrapper.DashboardParameterNotSavedParameterInfo, MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                    if (msgBoxResult == MessageBoxResult.Yes && Selectedparameter.EnableSaveButton)
                    {
                        SaveParameterAction(Selectedparameter);
                    }
                    else if (msgBoxResult == MessageBoxResult.Yes && Selectedparameter.UpdateButtonVisibility == Visibility.Visible)
                    {
                        this.UpdateDashboardParameter(Selectedparameter, false);
                        return;
                    }
                    else if (msgBoxResult == MessageBoxResult.No)
                    {
                        // On No, the parameter is looked up by ID among the main window's stored
                        // dynamic parameters. If no stored copy exists, a blank model is used
                        // instead.
                        List<DynamicParameterModel> dynamicParameters = this.mainwindowViewmodel.DynamicParameters.Where(i => i.ParameterID == Selectedparameter.ParameterID).ToList();
                        if (dynamicParameters.Count > 0)
                        {
                            Selectedparameter = dynamicParameters.First();
                        }
                        else
                        {
                            Selectedparameter = new DynamicParameterModel();
                        }
                    }
                }
            }
            // Raises the CloseWindow notification; reached on every path except a Yes answer that
            // chose update.
            CloseWindow = true;
        }

        /// <summary>
        /// Handles the add command by logging the click and appending an empty parameter.
        /// </summary>
        private void AddParameter(Object parameter)
        {
            EventLogger.LogEvent("Add button is clicked in the Dashboard parameters window", EventLogger.Module.DashboardParameter);
            AddEmptyParameter();
        }

        /// <summary>
        /// Handles the delete command. The argument must be the DynamicParameterWindow; a parameter
        /// that is used elsewhere is removed only after the user confirms.
        /// </summary>
        private void DeleteParameter(object deleteparameter)
        {
            //Delete Dynamic Parameter
            DynamicParameterModel Selectedparameter = (deleteparameter as DynamicParameterWindow).ViewModel.Model;
            // The matching DashboardParameter is found by ID and cloned, so its name and settings
            // stay available after the live entry is deleted. Find returns null when no ID
            // matches.
            oldSelectedParameter = mainwindowViewmodel.DynamicQueryParameters.Find(i => i.ParameterID.Equals(Selectedparameter.ParameterID.ToString())).Clone() as DashboardParameter;
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                EventLogger.ParameterDictionary.Clear();
                if (SelectedParameter != null)
                {
                    EventLogger.ParameterDictionary.Add("Selected parameter name", selectedParameter.ParameterName);
                }
                EventLogger.LogEvent("Delete dashboard parameter option is clicked", EventLogger.Module.DashboardParameter);
            }
            // Four independent checks find where the parameter is used: stored procedures, query
            // view, expressions and parameterized data sources.
            bool isSp = CheckParameterPresent(Selectedparameter, null);
            bool isQueryParameter = CheckParameterPresentInQueryView(Selectedparameter);
            bool hasExpression = CheckParameterInExpressionEditor(Selectedparameter);
            List<RelationalConnectionProperties> dataSourceCollection = GetParameterizedDataSource(Selectedparameter, oldSelectedParameter);
            // A parameter with no usage in any of the four places is deleted at once without a
            // prompt.
            if (isSp || isQueryParameter || hasExpression || (dataSourceCollection != null && dataSourceCollection.Any(i => i.ConnectionParameters != null && i.ConnectionParameters.IsParameterized)))
            {
                // Each usage becomes one bullet line. For example, stored-procedure and expression
                // usage produce "• <stored procedure text>\n• <expression text>\n", preceded by
                // the parameter's name in the message.
                string hashTag = "\n"; string hashTagWithspace = "• "; string spaceatEnd = oldSelectedParameter.ParameterName + " ";
                string hashTagConcatenated = String.Empty;
                if (isSp)
                {
                    hashTagConcatenated = hashTagWithspace + ResourceWrapper.DashboardParameterStoredProcedureText + hashTag;
                }
                if (isQueryParameter)
                {
                    hashTagConcatenated = hashTagConcatenated + hashTagWithspace + ResourceWrapper.DashboardParameterQueryMode + hashTag;
                }
                if (hasExpression)
                {
                    hashTagConcatenated = hashTagConcatenated + hashTagWithspace + ResourceWrapper.DashboardParameterExpressionText + hashTag;
                }
                if (dataSourceCollection != null)
                {
                    if (dataSourceCollection.Any(i => i.ConnectionParameters != null && i.ConnectionParameters.IsParameterized))
                    {
                        hashTagConcatenated = hashTagConcatenated + hashTagWithspace + ResourceWrapper.DashboardParameterRestAPIDeleteText + hashTag;
                    }
                }

                // The message is laid out as the parameter name, the deleted-parameter notice, a
                // blank line, the bullet list, and then the delete confirmation.
                MessageBoxResult msgBoxResult = AlertBox.Show(spaceatEnd + ResourceWrapper.DashboardParameterDeletedparameterInfo + "\n\n" + hashTagConcatenated + "\n" + ResourceWrapper.DeleteConfirmation, MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                if (msgBoxResult == MessageBoxResult.Yes)
                {
                    // The stored procedure table is reloaded only when the main window has no
                    // stored procedure window command present.
                    if (isSp && !mainwindow.IsSpWindowCommandPresent)
                    {
                        LoadStoredProcedureTable(Selectedparameter, true, null);
                    }
                    if (hasExpression)
                    {
                        DeleteExpressionIfDashboardParameterUsed(Selectedparameter);
                    }
                    // Query-mode usage first updates the data engine parameters, then refreshes
                    // the data design view's grid.
                    if (isQueryParameter)
                    {
                        DataDesignView dataDesign = mainwindow.DashboardDesigner.DataDesignView;
                        ChangedDataEngineParmeters(Selectedparameter);
                        UpdateNewDataSourceDataGrid(dataDesign);
                    }
                    // Every parameterized data source found is deleted by name, and
                    // DeleteParameterAction is called on each loop pass.
                    if (dataSourceCollection != null && dataSourceCollection.Any(i => i.ConnectionParameters != null && i.ConnectionParameters.IsParameterized))
                    {
                        foreach (var dataSourceConnection in dataSourceCollection)
                        {
                            DeleteParameterAction(Selectedparameter);
                            DeleteDatasource(dataSourceConnection.DataSourceName);
                        }
                    }
                    else
                    {
                        // With no parameterized data sources, the parameter is removed once after
                        // the other usages are cleaned up.
                        DeleteParameterAction(Selectedparameter);
                    }
                }
            }
            else
            {
                DeleteParameterAction(Selectedparameter);
            }
        }
        #endregion
    }
}
