/*
 * Carries an edited dashboard parameter into every place that uses it: calculated-field
 * expressions, the data designer's parameter data, stored procedure parameters, user filters and
 * the report widgets bound to those expressions. RefreshParameters first keeps a clone of the
 * parameter as it stood before the edit in oldSelectedParameter. It then works out which consumers
 * reference the parameter and calls the matching update routines. The expression, data designer
 * and stored procedure updates each log a failure and then take a fallback path. Expression
 * updates regenerate each dependent expression, rewrite the bracketed parameter names from the old
 * name and range setting to the new ones, and then copy the result into the data designer grid and
 * into report row, column and calculation elements. ValidateDashboardParameterColumns checks the
 * entered values by mode and data type before applying an edit the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DashboardApplication.Localization;
using System.Windows.Input;
using DashboardApplication.CustomControls;
using DashboardApplication.ViewModel;
using DashboardApplication.DataConnection.Views;
using System.Windows.Controls;
using DashboardApplication.DashboardControls;
using DashboardApplication.Modules;
using System.Collections.ObjectModel;
using DashboardApplication.DataConnection.Model;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using DashboardApplication.DataConnection.ViewModel;
using System.CodeDom;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Report;
using DashboardApplication.Modules.Controls;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.ThriftHive.Base;
using System.Windows.Threading;
using System.IO.Compression;

namespace DashboardApplication.DataConnection.ViewModel
{
    public partial class DynamicParameterViewModel: ViewModelBase
    {
        #region Methods

        #region Parameter selection window
        /// <summary>
        /// Refreshing the all Parameters collection in other window if user select any parameter in grid panel
        /// </summary>
        /// <param name="Selectedparameter"></param>
        public void RefreshParameters(DynamicParameterModel Selectedparameter)
        {

            // Keeps a clone of the pre-edit parameter so later steps can still read its old name
            // and old IsEnableDateRange after the live entry changes.
            // ChangedDashboardParamInExpressionSchema reads this field, so it must be set before
            // any expression update runs. A matching entry is required: Find returns null when no
            // ParameterID matches, and the result is dereferenced at once.
            oldSelectedParameter = mainwindowViewmodel.DynamicQueryParameters.Find((param) => param.ParameterID.Equals(Selectedparameter.ParameterID.ToString())).Clone() as DashboardParameter;
            bool parameterPresent = false;
            // DynamicParameters is compared by the raw ParameterID, while DynamicQueryParameters
            // is compared by its string form. If several entries match, each pass overwrites the
            // flag, so only the result for the last match is kept.
            foreach (var parameter in mainwindowViewmodel.DynamicParameters.Where(i => i.ParameterID == Selectedparameter.ParameterID))
            {
                parameterPresent = CheckParameterPresent(Selectedparameter, parameter);
            }

            bool dashboardParameterPresent = CheckParameterPresentInQueryView(Selectedparameter);

            bool InExpression = CheckParameterInExpressionEditor(Selectedparameter);
            // This is the live query-parameter entry, not the clone. Only its ParameterName is
            // used, to test whether a user filter is bound to this parameter.
            DashboardParameter UsedDashboardParam = mainwindowViewmodel.DynamicQueryParameters.Find(i => i.ParameterID == Selectedparameter.ParameterID.ToString());

            // Only user filters flagged IsDashboardParameter count. Their Column holds a parameter
            // name rather than a data column.
            bool inUserFilter = mainwindow.UserFilters.Any(j => j.IsDashboardParameter && j.Column == UsedDashboardParam.ParameterName);

            // When none of the four usages is found, nothing is propagated and
            // UpdateParameterAction is not called. The edit then only reaches the caller's own
            // model.
            if (parameterPresent || dashboardParameterPresent || InExpression || inUserFilter)
            {
                // The update button is hidden before the work starts.
                // ValidateDashboardParameterColumns makes it visible again when validation fails.
                Selectedparameter.UpdateButtonVisibility = Visibility.Collapsed;
                // ParametersModified yields the model that every update below receives. The
                // user-filter rename is the exception: it reads the name straight from
                // Selectedparameter.
                DynamicParameterModel UpdateParameterProperities = ParametersModified(Selectedparameter);

                //To CHeck Selected Parameter used in Expression editor 
                if (InExpression)
                {
                    try
                    {
                        // The false argument means the expression elements in reports are updated
                        // in place rather than removed, which ChangeModificationInEachReport does
                        // when the flag is true.
                        UpdateDashboardParmeterInExpression(UpdateParameterProperities, false);
                    }
                    catch (Exception exception)
                    {
                        ExceptionLog.WriteExceptionLog(exception);
                        // If regenerating the expressions fails, the exception is logged and
                        // DeleteExpressionIfDashboardParameterUsed is called for the parameter
                        // instead of leaving half-updated expressions.
                        DeleteExpressionIfDashboardParameterUsed(Selectedparameter);
                    }

                }

                // To Check Selected Parameter used in Data designer - Parameter tab
                if (dashboardParameterPresent)
                {
                    // Dispatcher.Invoke is synchronous. The caller blocks until the UI thread has
                    // run this delegate at Background priority, after higher-priority work such as
                    // rendering and input, so the data designer view and its grid are touched only
                    // on the UI thread.
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, (Action)(() =>
                    {
                        DataDesignView dataDesignView = mainwindow.DashboardDesigner.DataDesignView;
                        try
                        {
                            // The first attempt passes false. If it throws, the exception is
                            // logged and the same update is retried with true.
                            UpdateDataEngineparmeters(UpdateParameterProperities, false);
                        }
                        catch (Exception exception)
                        {
                            ExceptionLog.WriteExceptionLog(exception);
                            UpdateDataEngineparmeters(UpdateParameterProperities, true);
                        }
                        // The data source grid is refreshed whichever of the two calls completed.
                        UpdateNewDataSourceDataGrid(dataDesignView);
                    }));
                }

                // To check Parameter used in Stored procedure parameter
                if (parameterPresent && !mainwindow.IsSpWindowCommandPresent)
                {
                    try
                    {
                        // Same two-step pattern as the data designer update: first try with false,
                        // then log the exception and retry with true. The parameter's new name is
                        // passed as the third argument.
                        LoadStoredProcedureTable(UpdateParameterProperities, false, UpdateParameterProperities.ParameterName);
                    }
                    catch (Exception exception)
                    {
                        ExceptionLog.WriteExceptionLog(exception);
                        LoadStoredProcedureTable(UpdateParameterProperities, true, UpdateParameterProperities.ParameterName);
                    }
                }

                // To check User Filter if parameter used in User filter

                if (inUserFilter)
                {
                    // This renames the user filters whose column matches the selected parameter's
                    // name before the edit.
                    mainwindow.UserFilters.Where(dashboardparam => dashboardparam.IsDashboardParameter && dashboardparam.Column == oldSelectedParameter.ParameterName).ToList().ForEach(dashboardparam => dashboardparam.Column = Selectedparameter.ParameterName);
                }


                // Runs only after every consumer has been updated, and receives the same modified
                // model they used.
                UpdateParameterAction(UpdateParameterProperities);
            }

        }

        /// <summary>
        /// Returns false after showing a warning when a required value for the chosen mode or data
        /// type is missing. Each failure also sets CloseWindow to false and shows the update button
        /// again. On success it hides the update button, disables save, applies the edit through
        /// ParametersModified and UpdateParameterAction, and closes the window only when
        /// closeWindowClick is set.
        /// </summary>
        private bool ValidateDashboardParameterColumns(DynamicParameterModel Selectedparameter)
        {
            switch (Selectedparameter.SelectedModeType)
            {
                case ParameterMode.Multiple:
                    // A multiple-value parameter needs a non-empty ValueCollection and at least
                    // one item in MultipleSelectionItemsSource. MultipleSelectionItemsSource is
                    // read without a null check.
                    if (Selectedparameter.ValueCollection == null || Selectedparameter.ValueCollection.Count == 0 || Selectedparameter.MultipleSelectionItemsSource.Count == 0)
                    {
                        AlertBox.Show(ResourceWrapper.DashboardParameterNotFilledMessageInfo, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.None, MessageBoxOptions.None);
                        CloseWindow = false;
                        Selectedparameter.UpdateButtonVisibility = Visibility.Visible;
                        return false;
                    }
                    break;

                case ParameterMode.SingleValue:
                    switch (Selectedparameter.SelectedDataType)
                    {
                        // A Boolean single value fails only when the selected item or the item
                        // collection is null.
                        case DashboardParameterDataType.Boolean:
                            if (Selectedparameter.SelectedBoolItem == null || Selectedparameter.BoolValueCollection == null)
                            {
                                AlertBox.Show(ResourceWrapper.DashboardParameterNotFilledMessageInfo, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.None, MessageBoxOptions.None);
                                CloseWindow = false;
                                Selectedparameter.UpdateButtonVisibility = Visibility.Visible;
                                return false;
                            }
                            break;
                        case DashboardParameterDataType.String:
                        case DashboardParameterDataType.Integer:
                            // A String or Integer default may be left empty only when
                            // CurrentUserDetail is something other than None. For example, an
                            // empty default with CurrentUserDetail None fails, but the same empty
                            // default with a current-user option set passes.
                            if (string.IsNullOrEmpty(Selectedparameter.DisplayDefaultValue) && Selectedparameter.CurrentUserDetail == CurrentUserType.None)
                            {
                                AlertBox.Show(ResourceWrapper.DashboardParameterNotFilledMessageInfo, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.None, MessageBoxOptions.None);
                                CloseWindow = false;
                                Selectedparameter.UpdateButtonVisibility = Visibility.Visible;
                                return false;
                            }
                            break;
                        // A RelativeDate single value needs a selected date range. Any data type
                        // not listed here, DateTime for instance, passes without a check.
                        case DashboardParameterDataType.RelativeDate:
                            if (Selectedparameter.SelectedDateRange == null)
                            {
                                AlertBox.Show(ResourceWrapper.DashboardParameterNotFilledMessageInfo, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.None, MessageBoxOptions.None);
                                CloseWindow = false;
                                Selectedparameter.UpdateButtonVisibility = Visibility.Visible;
                                return false;
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                case ParameterMode.DropDown:
                    // && binds tighter than ||. The display-member clause therefore counts only
                    // when a data source is named, is registered in RdbDictionary and is not an
                    // Azure connection. The remaining clauses each trigger on their own: no items,
                    // no value member, no data source collection, or an empty data source name.
                    if (Selectedparameter.MultipleSelectionItemsSource.Count == 0 || Selectedparameter.SelectedValueMember == null || Selectedparameter.SelectedDisplayMember == null && Selectedparameter.SelectedDataSource != null && DataSourceWizardViewModel.RdbDictionary.ContainsKey(Selectedparameter.SelectedDataSource) && DataSourceWizardViewModel.RdbDictionary[Selectedparameter.SelectedDataSource].DataEngine.ConnectionType != ConnectionProviderType.Azure || Selectedparameter.DataSourceCollection == null || string.IsNullOrEmpty(Selectedparameter.SelectedDataSource))
                    {
                        // True when any registered connection has loaded schema details or runs in
                        // query mode. With an empty dictionary it is false.
                        bool IsQueryModeEngine = DataSourceWizardViewModel.RdbDictionary.Values.Count > 0 ? DataSourceWizardViewModel.RdbDictionary.Values.Any(i => i.SchemaDetails.Count > 0 || i.DataEngine.IsQueryMode) : false;
                        // The warning appears only in two cases: the named data source is
                        // registered and some engine is in query mode, or no data source is named
                        // and no engine is in query mode. For example, a null value member with a
                        // data source that is missing from RdbDictionary reaches neither branch
                        // and passes validation.
                        if ((Selectedparameter.SelectedDataSource != null && DataSourceWizardViewModel.RdbDictionary.ContainsKey(Selectedparameter.SelectedDataSource) && IsQueryModeEngine) || (Selectedparameter.SelectedDataSource == null && !IsQueryModeEngine))
                        {
                            AlertBox.Show(ResourceWrapper.DashboardParameterNotFilledMessageInfo, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.None, MessageBoxOptions.None);
                            CloseWindow = false;
                            Selectedparameter.UpdateButtonVisibility = Visibility.Visible;
                            return false;
                        }
                    }
                    break;
                default:
                    break;
            }

            // Reached only when every check for the mode passed. The edit is applied here rather
            // than by the caller.
            Selectedparameter.UpdateButtonVisibility = Visibility.Collapsed;
            Selectedparameter.EnableSaveButton = false;
            DynamicParameterModel UpdateParameterProperities = ParametersModified(Selectedparameter);
            UpdateParameterAction(UpdateParameterProperities);
            // Validation alone never closes the window. CloseWindow becomes true only when the
            // check was triggered by the close action.
            if (closeWindowClick)
            {
                CloseWindow = true;
            }

            return true;
        }

        #region Update action methods
        /// <summary>
        /// To Update Dashboard parameter in Expression both warehouse(Data designer) and Expression editor
        /// </summary>
        /// <param name="Selectedparameter"></param>
        /// <param name="isTypeChanged"></param>
        private void UpdateDashboardParmeterInExpression(DynamicParameterModel Selectedparameter, bool isTypeChanged)
        {
            // Declared outside the data source loop, so expressions gathered for one data source
            // stay in the collection while later data sources are processed. Entries are kept
            // unique by DisplayText together with DataSourceName.
            var expressionSchemaInfoCollection = new ObservableCollection<SchemaInfo>();

            foreach (KeyValuePair<string, RelationalConnectionProperties> item in DataSourceWizardViewModel.RdbDictionary)
            {
                var schemaDetails = item.Value.SchemaDetails;
                // The list is copied with ToList before iterating, so SchemaDetails itself is not
                // the enumerated collection while the nested work runs.
                schemaDetails.ToList().ForEach(schemadetails =>
                {
                    // IsExpression is checked first; because && short-circuits, Expression is read
                    // only on expression entries.
                    if (schemadetails.IsExpression && schemadetails.Expression.IsDashboardParameter)
                    {
                        foreach (SchemaInfo schema in schemadetails.SchemaInfoCollection)
                        {
                            if (schema.IsExpression && schema.Expression.IsDashboardParameter && !expressionSchemaInfoCollection.Any(x => x.Expression.DisplayText == schema.Expression.DisplayText && x.DataSourceName == schema.DataSourceName))
                            {
                                var tempSchemaCollection = new List<SchemaInfo>();
                                tempSchemaCollection.Add(schema);
                                // The seed schema was just added and is itself an expression, so
                                // this finds position 0.
                                int index = tempSchemaCollection.FindIndex(x => x.IsExpression);

                                do
                                {
                                    var tempSchema = tempSchemaCollection[index];
                                    // GetSchemaCollection returns the expressions in the seed's
                                    // collection that reference the seed's caption, directly or
                                    // through other expressions. Only those from the same data
                                    // source and with a column name not yet in the list are added.
                                    foreach (SchemaInfo schemaExpression in GetSchemaCollection(tempSchema, schema.Caption))
                                    {
                                        if (schemaExpression.DataSourceName == tempSchema.DataSourceName && !tempSchemaCollection.Any(value => value.ColumnName == schemaExpression.ColumnName))
                                        {
                                            tempSchemaCollection.Add(schemaExpression);
                                        }
                                    }
                                    index++;
                                } while (tempSchemaCollection.FindIndex(x => x.IsExpression) > index - 1);

                                tempSchemaCollection.ForEach(tempschema =>
                                {
                                    tempschema.Expression.DisplayText = tempschema.Expression.DisplayText;
                                    // The generated forms and the parameter list are cleared so
                                    // that CalculationGeneration rebuilds them from DisplayText
                                    // alone, instead of merging with stale values.
                                    tempschema.Expression.Expression = string.Empty;
                                    tempschema.Expression.ExpressionText = string.Empty;
                                    tempschema.Expression.ExpressionNames = string.Empty;
                                    tempschema.Expression.DashboardParameter?.Clear();
                                    // A fresh engine is used for each schema, and its
                                    // CalculationFormattedText is read right after generation, so
                                    // results cannot leak from one expression into the next.
                                    CalculationEngine engine = new CalculationEngine();
                                    engine.CalculationGeneration(tempschema.Expression, tempschema.Expression.DataSourceName, item.Value.DataEngine, item.Value.SchemaDetails);
                                    tempschema.Expression.FormattedExpression = engine.CalculationFormattedText;

                                    if (!expressionSchemaInfoCollection.Any(expression => expression.Expression.DisplayText == tempschema.Expression.DisplayText && expression.DataSourceName == tempschema.DataSourceName))
                                    {
                                        expressionSchemaInfoCollection.Add(tempschema);
                                    }
                                });
                            }
                        }
                    }

                    // This loop sits inside the per-schema-detail lambda. It therefore processes
                    // the whole accumulated collection once for each schema detail of each data
                    // source, including entries gathered from earlier data sources, always using
                    // the current data source's engine and schema details.
                    foreach (SchemaInfo SchemaInfo in expressionSchemaInfoCollection)
                    {
                        // Each expression is isolated: an exception is logged and the loop
                        // continues with the next one.
                        try
                        {
                            // The engine's ExpressionInfo is built from the schema details only
                            // when it is empty, so an existing list is not rebuilt.
                            if (item.Value.DataEngine.ExpressionInfo.Count == 0)
                            {
                                item.Value.DataEngine.ExpressionInfo = ExpressionStringGeneration.SetExpressionNameCollection(item.Value.SchemaDetails);
                            }
                            List<string> dashboardParameterNames = mainwindowViewmodel.DynamicQueryParameters.Select(i => i.ParameterName).ToList();
                            // The check is made against the names of all query parameters. The
                            // rewrite and propagation below go ahead only when the returned string
                            // occurs within the expression's DisplayText.
                            var modifiedExpression = DashboardEngine.ValidateDashboardParameterExpression(SchemaInfo.Expression.DisplayText, dashboardParameterNames);
                            if (SchemaInfo.Expression.DisplayText.Contains(modifiedExpression))
                            {
                                // The ExpressionStringGeneration is created for this data source's
                                // connection type and ODBC server type and carries its DataEngine.
                                // Through it, the engine's own DashboardParameters list is
                                // updated.
                                ChangedDashboardParamInExpressionSchema(Selectedparameter, item.Value.SchemaDetails, SchemaInfo, new ExpressionStringGeneration(item.Value.DataEngine.ConnectionType, item.Value.DataEngine.OdbcDbmsServerType) { DataEngine = item.Value.DataEngine });
                                UpdateSchemaInfoCollectionsInDataDesignView(Selectedparameter, SchemaInfo);
                                ChangedModificationInReports(Selectedparameter, SchemaInfo, isTypeChanged);
                            }
                        }
                        catch (Exception ex)
                        {
                            ExceptionLog.WriteExceptionLog(ex);
                        }
                    }
                });
            }
        }

        /// <summary>
        /// To Set the initial state of schema info in DataDesignView for Parameters
        /// </summary>
        /// <param name="dashboardParameter"></param>
        /// <returns></returns>
        public static ObservableCollection<SchemaInfo> SetOriginalSchemainfoForParameters(DashboardParameter dashboardParameter)
        {
            ObservableCollection<SchemaInfo> expressionSchemaInfoCollection = new ObservableCollection<SchemaInfo>();
            if (dashboardParameter.IsEnableDateRange)
            {
                var startDate = new SchemaInfo();
                var endDate = new SchemaInfo();
                startDate.Caption = dashboardParameter.ParameterName + "." + CustomDateMode.Start.ToString();
                startDate.ColumnType = FieldType.Variable;
                startDate.DataType = "date";
                startDate.DashboardParameters = dashboardParameter;
                expressionSchemaInfoCollection.Add(startDate);


                endDate.Caption = dashboardParameter.ParameterName + "." + CustomDateMode.End.ToString();
                endDate.ColumnType = FieldType.Variable;
                endDate.DataType = "date";
                endDate.DashboardParameters = dashboardParameter;
                expressionSchemaInfoCollection.Add(endDate);
            }
            else
            {
                SchemaInfo Schema = new SchemaInfo();
                Schema.Caption = dashboardParameter.ParameterName;
                // Field type by data type: String and Boolean map to Text, Integer maps to Value,
                // DateTime and RelativeDate map to Variable, and anything else maps to Unknown.
                Schema.ColumnType = dashboardParameter.DataType == DashboardParameterDataType.String ? FieldType.Text : dashboardParameter.DataType == DashboardParameterDataType.Integer ? FieldType.Value : dashboardParameter.DataType == DashboardParameterDataType.DateTime || dashboardParameter.DataType == DashboardParameterDataType.RelativeDate ? FieldType.Variable : dashboardParameter.DataType == DashboardParameterDataType.Boolean ? FieldType.Text : FieldType.Unknown;
                // The type string follows the same chain: "string", "Integer", "DateTime" for
                // DateTime and RelativeDate, "Boolean", or null for an unmapped type. Range
                // entries above use "date" instead.
                Schema.DataType = dashboardParameter.DataType == DashboardParameterDataType.String ? "string" : dashboardParameter.DataType == DashboardParameterDataType.Integer ? "Integer" : dashboardParameter.DataType == DashboardParameterDataType.DateTime || dashboardParameter.DataType == DashboardParameterDataType.RelativeDate ? "DateTime" : dashboardParameter.DataType == DashboardParameterDataType.Boolean ? "Boolean" : null;
                Schema.DashboardParameters = dashboardParameter;
                expressionSchemaInfoCollection.Add(Schema);
            }
            return expressionSchemaInfoCollection;
        }

        /// <summary>
        /// To change Schemainfo collection when the dashboard parameter value changed
        /// </summary>
        /// <param name="Selectedparameter"></param>
        /// <param name="schemadetails"></param>
        /// <param name="Schema"></param>
        /// <param name="ExpressionStringGeneration"></param>
        private void ChangedDashboardParamInExpressionSchema(DynamicParameterModel Selectedparameter, List<SchemaInfo> schemadetails, SchemaInfo Schema, ExpressionStringGeneration ExpressionStringGeneration)
        {
            var tempExpression = Schema.Expression.DisplayText;
            List<string> expressionNames = new List<string>();
            // FindingDashboardParameterInExpression fills expressionNames. Each name is then
            // checked against the expression text below.
            FindingDashboardParameterInExpression(expressionNames, Selectedparameter);
            List<DashboardParameter> dashboardParameters = ExpressionStringGeneration.DataEngine.DashboardParameters;
            // The engine's parameter entry is refreshed only when the expression is flagged as
            // using dashboard parameters. The entry is matched by ID, so a renamed parameter is
            // still found.
            if (Schema.Expression.IsDashboardParameter)
            {
                dashboardParameters.ForEach(i =>
                {
                    if (i.ParameterID == Selectedparameter.ParameterID.ToString())
                    {
                        i.ParameterName = Selectedparameter.ParameterName;
                        i.Mode = Selectedparameter.SelectedModeType;
                        i.DataType = Selectedparameter.SelectedDataType;
                        i.CurrentUserDetail = Selectedparameter.CurrentUserDetail;
                        i.DefaultValue = Selectedparameter.DisplayDefaultValue;
                        i.IsCustomDateRange = Selectedparameter.IsCustomDateRange;
                        i.IsEnableDateRange = Selectedparameter.IsEnableRange;
                        // Range dates are converted to strings and passed through
                        // ExpressionEvaluator.ModifiedInputDateValue before they are stored.
                        i.RangeStartDate = ExpressionEvaluator.ModifiedInputDateValue(Convert.ToString(Selectedparameter.RangeStartDate));
                        i.RangeEndDate = ExpressionEvaluator.ModifiedInputDateValue(Convert.ToString(Selectedparameter.RangeEndDate));
                        // i.Mode was assigned just above, so the new mode decides the source. A
                        // drop-down parameter takes its defaults from
                        // FillDefaultValueCollectionForDataColumn; other modes take
                        // DisplayDefaultValueCollection.
                        i.DefaultValueCollection = i.Mode == ParameterMode.DropDown ? FillDefaultValueCollectionForDataColumn(Selectedparameter) : Selectedparameter.DisplayDefaultValueCollection;
                        i.SelectedRelativeDate = Selectedparameter.SelectedDateRange;
                    }
                });
            }

            expressionNames.ForEach(i =>
            {
                if (tempExpression.Contains(i))
                {
                    // The four branches are chosen by the range flag before and after the edit.
                    // When a range is switched on, every found name becomes the Start reference.
                    // For example, "[ShipDate] > 0" becomes "[ShipDate.Start] > 0".
                    if(!oldSelectedParameter.IsEnableDateRange && Selectedparameter.IsEnableRange)
                    {
                        tempExpression = tempExpression.Replace(i, "[" + Selectedparameter.ParameterName + "." + CustomDateMode.Start.ToString() + "]");
                    }
                    else if(Selectedparameter.IsEnableRange && oldSelectedParameter.IsEnableDateRange)
                    {
                        // When both the old and new parameters use a range, the Start and End
                        // references are renamed separately, so "[Old.End]" becomes "[New.End]"
                        // and is not folded into Start.
                        if (i.Contains("[" + oldSelectedParameter.ParameterName + "." + CustomDateMode.Start.ToString() + "]"))
                        {
                            tempExpression = tempExpression.Replace(i, "[" + Selectedparameter.ParameterName + "." + CustomDateMode.Start.ToString() + "]");
                        }
                        if(i.Contains("[" + oldSelectedParameter.ParameterName + "." + CustomDateMode.End.ToString() + "]"))
                        {
                            tempExpression = tempExpression.Replace(i, "[" + Selectedparameter.ParameterName + "." + CustomDateMode.End.ToString() + "]");
                        }
                    }
                    else if(!Selectedparameter.IsEnableRange && oldSelectedParameter.IsEnableDateRange)
                    {
                        // When a range is switched off, both the Start and End references collapse
                        // to the plain name. For example, "[Due.Start]" and "[Due.End]" both
                        // become "[Due]".
                        if (i.Contains("[" + oldSelectedParameter.ParameterName + "." + CustomDateMode.Start.ToString() + "]"))
                        {
                            tempExpression = tempExpression.Replace(i, "[" + Selectedparameter.ParameterName + "]");
                        }
                        if (i.Contains("[" + oldSelectedParameter.ParameterName + "." + CustomDateMode.End.ToString() + "]"))
                        {
                            tempExpression = tempExpression.Replace(i, "[" + Selectedparameter.ParameterName + "]");
                        }
                    }
                    else if (i.Contains("[" + oldSelectedParameter.ParameterName + "]"))
                    {
                        tempExpression = tempExpression.Replace(i, "[" + Selectedparameter.ParameterName + "]");
                    }
                }
            });

            // Only DisplayText is rewritten here. The generated expression forms are copied on by
            // the callers that read this schema.
            Schema.Expression.DisplayText = tempExpression;
            Schema.Expression.IsDashboardParameter = true;
        }

        /// <summary>
        /// To Get the Schemainfo collection of the Expression editor
        /// </summary>
        /// <param name="tempSchema"></param>
        /// <param name="textColumnName"></param>
        /// <returns></returns>
        static List<SchemaInfo> GetSchemaCollection(SchemaInfo tempSchema, string textColumnName)
        {
            List<SchemaInfo> schemaCollection = new List<SchemaInfo>();
            List<string> expressionNames = new List<string>();
            tempSchema.SchemaInfoCollection.ForEach(i =>
            {
                // The caption is trimmed and wrapped in brackets. The later dependency check
                // matches the bare column name as a substring instead.
                if (i.Expression.DisplayText.Contains("[" + textColumnName.Trim() + "]"))
                {
                    expressionNames.Add(i.ColumnName);
                }
            });

            // expressionNames.Count is read on every pass and names are appended during the loop,
            // so newly found expressions are scanned too. The Contains check keeps each column
            // name once, so the loop ends.
            for (int i = 0; i < expressionNames.Count; i++)
            {
                tempSchema.SchemaInfoCollection.ForEach(j =>
                {

                    if (j.Expression.DisplayText.Contains(expressionNames[i]) && !expressionNames.Contains(j.ColumnName))
                    {
                        expressionNames.Add(j.ColumnName);
                    }
                });
            }

            foreach (string item in expressionNames)
            {
                // Each name maps to the first schema with that column name. Every name came from
                // this same collection.
                schemaCollection.Add(tempSchema.SchemaInfoCollection.Find(i => i.ColumnName.Equals(item)));
            }

            return schemaCollection;
        }

        /// <summary>
        /// To update columns in the schemainfo collection contained in the data designview
        /// </summary>
        /// <param name="Selectedparameter"></param>
        /// <param name="Schema"></param>
        private void UpdateSchemaInfoCollectionsInDataDesignView(DynamicParameterModel Selectedparameter, SchemaInfo Schema)
        {
            if (mainwindow.DashboardDesigner.DataDesignView != null && mainwindow.DashboardDesigner.DataDesignView.ViewModel != null)
            {
                mainwindow.DashboardDesigner.DataDesignView.ViewModel.SchemaInfoCollectionDetails.ForEach(ExpressionField =>
                {
                    if (ExpressionField.ColumnName == "Expression Fields")
                    {
                        ExpressionField.SchemaInfoCollection.ForEach(schema =>
                            {
                                // A field matches on column name and data source name, and only if
                                // it is an expression.
                                if (schema.ColumnName == Schema.ColumnName && schema.DataSourceName == Schema.DataSourceName && schema.IsExpression)
                                {
                                    schema.Expression.DisplayText = Schema.Expression.DisplayText;
                                    schema.Expression.DashboardParameter = Schema.Expression.DashboardParameter;
                                    schema.Expression.Expression = Schema.Expression.Expression;
                                    schema.Expression.FormattedExpression = Schema.Expression.FormattedExpression;
                                }
                            });
                    }
                });
                // The grid is refreshed once, after all matching fields have been copied.
                mainwindow.DashboardDesigner.DataDesignView.ViewModel.UpdateDataGridData();
            }
        }

        /// <summary>
        /// To change modification in reports in report designer
        /// </summary>
        /// <param name="Selectedparameter"></param>
        /// <param name="Schema"></param>
        /// <param name="isTypeChanged"></param>
        private void ChangedModificationInReports(DynamicParameterModel Selectedparameter, SchemaInfo Schema, bool isTypeChanged)
        {
            foreach (DashboardDesigner dashboradDesigner in mainwindow.DashboardDesignerCollection)
            {
                var dashboardReport = dashboradDesigner.CurrentDashboardReport;
                ChangeModificationInEachReport(Schema, isTypeChanged, dashboardReport);
            }

            if (mainwindow.GlobalFilterDashboardReport != null && mainwindow.GlobalFilterDashboardReport.FilterLayout != null && mainwindow.GlobalFilterDashboardReport.FilterLayout.FilterItems.Count > 0)
            {
                ChangeModificationInEachReport(Schema, isTypeChanged, mainwindow.GlobalFilterDashboardReport);
            }
        }

        /// <summary>
        /// For each widget bound to the schema's data source, finds its report by the widget's Tag
        /// and updates, or removes when isTypeChanged is true, the row, column and calculation
        /// elements that use the schema. The same steps are repeated for each of the three element
        /// lists.
        /// </summary>
        private static void ChangeModificationInEachReport(SchemaInfo Schema, bool isTypeChanged, DashboardReport currentDashboardReport)
        {
            // Widgets placed inside the filter area are skipped, except the filter area control
            // itself. Each widget is cast to DashboardControl to read IsInFilterArea.
            foreach (FrameworkElement control in currentDashboardReport.WidgetCollection.Values.Where(i => !(i as DashboardControl).IsInFilterArea || i is DashboardFilterArea))
            {
                IDashboardDataItem visualControl = control as IDashboardDataItem;

                // Widgets that are not data items, have no engine, or use another data source are
                // left untouched.
                if (visualControl != null && visualControl.DataEngine != null && visualControl.DataEngine.DataSourceName == Schema.DataSourceName)
                {
                    RelationalReport relationalReport = visualControl.CurrentDashboardReport.Reports.FindReportByName(control.Tag.ToString());

                    // Whether to act is decided by Key. When the type changed, only the first
                    // element with that key is removed. Otherwise every expression element with
                    // the same caption is updated, whether or not its key matches.
                    if (relationalReport.RowElements.Any(i => i.Key.Equals(Schema.Key)))
                    {
                        if (isTypeChanged)
                        {
                            relationalReport.RowElements.Remove(relationalReport.RowElements.FirstOrDefault(i => i.Key.Equals(Schema.Key)));
                        }
                        else
                        {
                            relationalReport.RowElements.ForEach(exp =>
                                {
                                    // IsDashboardParameter is forced to true so that the element
                                    // stays marked as parameter-driven after the copy.
                                    if (exp.IsExpression && exp.Caption == Schema.Caption)
                                    {
                                        exp.Expression.DisplayText = Schema.Expression.DisplayText;
                                        exp.Expression.DashboardParameter = Schema.Expression.DashboardParameter;
                                        exp.Expression.Expression = Schema.Expression.Expression;
                                        exp.Expression.IsDashboardParameter = true;
                                        exp.Expression.FormattedExpression = Schema.Expression.FormattedExpression;
                                    }
                                });
                        }
                    }

                    // Column elements follow the same remove-or-update rule as the row elements
                    // above.
                    if (relationalReport.ColumnElements.Any(i => i.Key.Equals(Schema.Key)))
                    {
                        if (isTypeChanged)
                        {
                            relationalReport.ColumnElements.Remove(relationalReport.ColumnElements.FirstOrDefault(i => i.Key.Equals(Schema.Key)));
                        }
                        else
                        {
                            relationalReport.ColumnElements.ForEach(exp =>
                                {
                                    if (exp.IsExpression && exp.Caption == Schema.Caption)
                                    {
                                        exp.Expression.DisplayText = Schema.Expression.DisplayText;
                                        exp.Expression.DashboardParameter = Schema.Expression.DashboardParameter;
                                        exp.Expression.Expression = Schema.Expression.Expression;
                                        exp.Expression.IsDashboardParameter = true;
                                        exp.Expression.FormattedExpression = Schema.Expression.FormattedExpression;
                                    }
                                });
                        }
                    }

                    // Calculations follow the same rule. On a type change, the first calculation
                    // with the schema's key is removed; otherwise matching expression calculations
                    // receive the new text, parameter list and formatted expression.
                    if (relationalReport.Calculations.Any(i => i.Key.Equals(Schema.Key)))
                    {
                        if (isTypeChanged)
                        {
                            relationalReport.Calculations.Remove(relationalReport.Calculations.FirstOrDefault(i => i.Key.Equals(Schema.Key)));
                        }
                        else
                        {
                            relationalReport.Calculations.ForEach(exp =>
                                {
                                    if (exp.IsExpression && exp.Caption == Schema.Caption)
                                    {
                                        exp.Expression.DisplayText = Schema.Expression.DisplayText;
                                        exp.Expression.DashboardParameter = Schema.Expression.DashboardParameter;
                                        exp.Expression.Expression = Schema.Expression.Expression;
                                        exp.Expression.IsDashboardParameter = true;
                                        exp.Expression.FormattedExpression = Schema.Expression.FormattedExpression;
                                    }
                                });
                        }
                    }
                }
            }
        }
        #endregion
        #endregion
        #endregion
    }
}
