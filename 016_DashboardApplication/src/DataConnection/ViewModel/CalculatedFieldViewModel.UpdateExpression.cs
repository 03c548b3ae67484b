/*
 * Applies an edited calculated expression to the dashboard schema. The main editor path validates
 * the text and rejects a caption already used by another field. It then gets consent to clear
 * filters bound to the old caption, applies the edit and publishes ExpressionEditedEvents. The
 * summary-row path skips that validation and instead builds a modified clone of
 * SelectedExpression: it rewrites the expression with provider-specific quoted column names and
 * queries the summary grid's data engine for the result type. It swaps the clone in only if every
 * step succeeded. Both paths read and write the shared SelectedExpression, Model and
 * _schemaInfoCollection state.
 */
namespace DashboardApplication.DataConnection.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Data.Common;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using DashboardApplication.CustomControls;
    using DashboardApplication.DataConnection.Model;
    using DashboardApplication.DashboardControls;
    using DashboardApplication.DesignerLogManager;
    using DashboardApplication.Localization;
    using DashboardApplication.Modules;
    using DashboardApplication.Modules.Controls;
    using DashboardApplication.ViewModel;
    using Newtonsoft.Json;
    using Prism.Events;
    using Syncfusion.Dashboard.Base;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Base.Filter;
    using Syncfusion.Dashboard.Base.Report;
    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.Dashboard.Serialization;

    /// <summary>
    /// Defines a class that handles the expression add and edit.
    /// </summary>
    public partial class CalculatedFieldViewModel : ViewModelBase
    {
        #region Private Member Methods        

        /// <summary>
        /// This method executes while clicking the validate button
        /// </summary>
        /// <param name="parameter">parameter</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        private async void UpdateExpression(object parameter)
        {
            // Logging reads SelectedExpression.Caption and its Expression directly, so when debug
            // logging is on, SelectedExpression must already be set. The new values are logged
            // trimmed, as they will be stored.
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                EventLogger.ParameterDictionary.Add("Old Expression Name", this.SelectedExpression.Caption);
                EventLogger.ParameterDictionary.Add("Old Expression Value", this.SelectedExpression.Expression.DisplayText);
                EventLogger.ParameterDictionary.Add("New Expression Name", this.Model.TextColumnName.Trim());
                EventLogger.ParameterDictionary.Add("New Expression Value", this.Model.TextExpression.Trim());
                EventLogger.LogEvent("Expression Name or value updated", EventLogger.Module.ExpressionEditor);
                EventLogger.ParameterDictionary.Add("IsFromSummaryRowEditorWindow", this.IsFromSummaryRowEditorWindow.ToString());
            }
            ////while clicking validate button in summary row it should not throw parse Except Exception
            if (this.IsFromSummaryRowEditorWindow)
            {
                this.UpdateSummaryRowInfoExpression();
                return;
            }

            // A null or empty result means the expression passed validation. Any other text is the
            // message shown in the else branch below.
            string errorText = await this.IsValidExpression(this.Model.TextExpression);
            if (string.IsNullOrEmpty(errorText))
            {
                // Both values are trimmed before the duplicate check, so "Profit " and "Profit"
                // count as the same caption.
                this.Model.TextExpression = this.Model.TextExpression.Trim();
                ////Duplicate caption Issue
                this.Model.TextColumnName = this.Model.TextColumnName.Trim();
                // Flattens the child schemas of every top-level entry and compares captions in
                // lowercase invariant culture. A match on the selected expression's own caption is
                // excluded, so a case-only rename passes. For example, renaming "Profit" to
                // "PROFIT" is allowed. Renaming it to "Sales" while a field "sales" exists shows
                // the alert.
                if (
                    this._schemaInfoCollection.SelectMany(schemaValue => schemaValue.SchemaInfoCollection)
                    .Any(valueInfo => 
                        valueInfo.Caption.ToLower(CultureInfo.InvariantCulture) == this.Model.TextColumnName.ToLower(CultureInfo.InvariantCulture) && valueInfo.Caption.ToLower(CultureInfo.InvariantCulture) != this.SelectedExpression.Caption.ToLower(CultureInfo.InvariantCulture)))
                {
                    AlertBox.Show(ResourceWrapper.ExpressionEditorColumnNameAlertBoxMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None);
                }
                else
                {
                    // A false result means the user declined clearing filters, or a widget's
                    // report could not be found. Returning here also skips setting CloseCommand.
                    if (!this.ClearIfFilterIsApplied())
                    {
                        return;
                    }

                    try
                    {
                        ////Issue 866776: Application not responding while update the expression
                        ////// to avoid double clicking of update button
                        this.Model.EnableSaveButton = false;
                        // The order matters: the edit must finish before subscribers are notified
                        // and the list is regenerated, so listeners and the list see the updated
                        // column rather than the old one.
                        await this.OnExpressionColumnEdited();
                        this._eventAggregator.GetEvent<ExpressionEditedEvents>().Publish(new EventArgs());
                        this.GenerateExpressionList();
                        this.ClearErrorWithoutValidation();
                        
                        // After an edit, the selected expression's AxisType is reset to N.
                        if (this.SelectedExpression != null && this.SelectedExpression.AxisType != AxisType.N)
                        {
                            this.SelectedExpression.AxisType = AxisType.N;
                        }
                    }
                    catch (Exception e)
                    {
                        // Re-enabling save lets the user correct the expression and retry after
                        // the failure is logged and shown.
                        this.Model.EnableSaveButton = true;
                        ExceptionLog.WriteExceptionLog(e);

                        // For GenericOdbc outside extract mode, the raw error is wrapped between
                        // the ANSI SQL guidance texts, not shown alone.
                        if (this.ConnectionType == ConnectionProviderType.GenericOdbc && !this.IsExtractMode)
                        {
                            AlertBox.Show(ResourceWrapper.OdbcAnsiSqlUnsupportedExpression + "\n\n" +
                                ResourceWrapper.OdbcAnsiSqlErrorInformation + "\n\t" +
                                e.Message + "\n\n" +
                                ResourceWrapper.OdbcAnsiSqlValidExpression);
                        }
                        else
                        {
                            AlertBox.Show(e.Message, ResourceWrapper.AlertBoxError);
                        }
                    }
                }

                // This is reached after the duplicate-caption alert, after a successful update and
                // after a caught failure. Only the declined-filter return skips it.
                this.CloseCommand = false;
            }
            else
            {
                // The validation error uses the same ODBC guidance format as a failure during the
                // update itself.
                if (this.ConnectionType == ConnectionProviderType.GenericOdbc && !this.IsExtractMode)
                {
                    AlertBox.Show(ResourceWrapper.OdbcAnsiSqlUnsupportedExpression + "\n\n" +
                        ResourceWrapper.OdbcAnsiSqlErrorInformation + "\n\t" +
                        errorText + "\n\n" +
                        ResourceWrapper.OdbcAnsiSqlValidExpression);
                }
                else if (errorText.Equals("Incorrect syntax near ','."))
                {
                    // This exact validation message is replaced with the localized
                    // InvalidExpression text and an asterisk icon. Any other message is shown as
                    // returned.
                    AlertBox.Show(ResourceWrapper.InvalidExpression, ResourceWrapper.AlertBoxError, icon: MessageBoxImage.Asterisk);
                }
                else
                {
                    AlertBox.Show(errorText, ResourceWrapper.AlertBoxError);
                }
            }
        }

        /// <summary>
        /// This method executes while clicking the validate button in SummaryRowEditorView
        /// </summary>
        private void UpdateSummaryRowInfoExpression()
        {
            // A summary-row expression must contain an aggregation. Otherwise it is rejected
            // before any schema is built.
            if (!this.FindIsAggregation(this.Model.TextExpression))
            {
                AlertBox.Show(ResourceWrapper.SummaryRowExpressionAggregation, ResourceWrapper.AlertBoxError, icon: MessageBoxImage.Asterisk);
                return;
            }

            // All changes go onto the object returned by Clone. SelectedExpression is only
            // reassigned at the end, once no exception occurred, so a failure leaves the selection
            // as it was.
            SchemaInfo schemaTemp = this.SelectedExpression.Clone() as SchemaInfo;
            string exception = string.Empty;
            // The catch block sets both this flag and the message together. Success requires the
            // message to be empty and the flag unset.
            bool parseException = false;
            try
            {
                // Non-Solr sources make the expression a measure and derive SummaryType from the
                // aggregation check. A non-aggregating expression that previously had SummaryType
                // Expression falls back to Sum.
                if (this.ConnectionType != ConnectionProviderType.Solr)
                {
                    schemaTemp.IsExpression = true;
                    schemaTemp.ColumnName = this.Model.TextColumnName.Trim();
                    schemaTemp.Caption = this.Model.TextColumnName.Trim();
                    schemaTemp.TreeNodeType = NodeType.Expression;
                    schemaTemp.Expression = new ExpressionColumn { Expression = this.Model.TextExpression, DisplayText = this.Model.TextExpression.Trim(), IsUserFilter = this._isUserFilter };
                    schemaTemp.ColumnType = FieldType.Measure;

                    schemaTemp.IsAggregation = this.FindIsAggregation(this.Model.TextExpression);
                    if (schemaTemp.IsAggregation)
                    {
                        schemaTemp.SummaryType = SummaryType.Expression;
                    }
                    else
                    {
                        if (schemaTemp.SummaryType == SummaryType.Expression)
                        {
                            schemaTemp.SummaryType = SummaryType.Sum;
                        }
                    }
                }
                else
                {
                    // Solr sources make the expression a dimension and leave IsAggregation and
                    // SummaryType as cloned.
                    schemaTemp.IsExpression = true;
                    schemaTemp.ColumnName = this.Model.TextColumnName.Trim();
                    schemaTemp.Caption = this.Model.TextColumnName.Trim();
                    schemaTemp.TreeNodeType = NodeType.Expression;
                    schemaTemp.Expression = new ExpressionColumn { Expression = this.Model.TextExpression, DisplayText = this.Model.TextExpression.Trim(), IsUserFilter = this._isUserFilter };
                    schemaTemp.ColumnType = FieldType.Dimension;
                }

                schemaTemp.Expression.UserFormattedExpression = this._userExpression;
                schemaTemp.Expression.UserFunctionType = this._userFnType;
                // DashboardParameter always starts as a new empty collection, whether or not
                // parameters are used.
                schemaTemp.Expression.DashboardParameter = new ObservableCollection<string>();
                if (this._isDashboardParameter)
                {
                    // Called only when the expression uses dashboard parameters.
                    this.GetUsedParameterIDInExpressionColumns();
                }

                schemaTemp.Expression.IsDashboardParameter = this._isDashboardParameter;

                // Both format calls below depend on these settings, so parameters, connection type
                // and ODBC server type are assigned first.
                this.ExpressionStringGeneration.DataEngine.DashboardParameters = this.DashboardParameters;
                this.ExpressionStringGeneration.ConnectionType = this.ConnectionType;
                this.ExpressionStringGeneration.OdbcDbmsServerType = this._odbcDbmsServerType;
                // FormattedExpression must be computed (flag true) before the next format call
                // (flag false) overwrites Expression. Swapping the two calls would format
                // already-rewritten text.
                schemaTemp.Expression.FormattedExpression = this.ExpressionStringGeneration.MultipleTableExpressionFormat(this._schemaInfoCollection, schemaTemp.Expression.Expression, true, this._originalColumnInfoCollection);
                // For Solr, the expression's column-name list is rebuilt from the model's raw
                // text, replacing what the clone carried.
                if (this.ConnectionType == ConnectionProviderType.Solr)
                {
                    schemaTemp.Expression.ColumnNames.Clear();
                    schemaTemp.Expression.ColumnNames.AddRange(this.GetColumnNames(this.Model.TextExpression));
                }

                schemaTemp.Expression.Expression = this.ExpressionStringGeneration.MultipleTableExpressionFormat(this._schemaInfoCollection, schemaTemp.Expression.Expression, false, this._originalColumnInfoCollection);

                RelationalReport report = this.SummaryGrid.CurrentDashboardReport.ActiveReport;
                // Each column element whose Key occurs in FormattedExpression has that key
                // replaced by its UniqueColumnName, quoted per provider. OData, OData4, ODBC
                // Netezza and ODBC MsSql use brackets. SQLite and ODBC PostgreSql use double
                // quotes. ODBC MySql, ODBC Teradata and Hive use backticks. For example, on SQLite
                // a key matched to unique name Sales_1 becomes "Sales_1" in double quotes.
                foreach (SchemaInfo info in report.ColumnElements)
                {
                    if (schemaTemp.Expression.FormattedExpression.Contains(info.Key))
                    {
                        string uniqueColumnName = string.Empty;
                        switch (this.ConnectionProperties.DataEngine.ConnectionType)
                        {
                            case ConnectionProviderType.ODataConnection:
                                uniqueColumnName = "[" + info.UniqueColumnName + "]";
                                break;
                            case ConnectionProviderType.OData4:
                                uniqueColumnName = "[" + info.UniqueColumnName + "]";
                                break;
                            case ConnectionProviderType.SQLite:
                                uniqueColumnName = "\"" + info.UniqueColumnName + "\"";
                                break;
                            case ConnectionProviderType.Odbc:
                                switch (this.ConnectionProperties.DataEngine.OdbcDbmsServerType)
                                {
                                    case OdbcDbmsType.MySql:
                                        uniqueColumnName = "`" + info.UniqueColumnName + "`";
                                        break;
                                    case OdbcDbmsType.PostgreSql:
                                        uniqueColumnName = "\"" + info.UniqueColumnName + "\"";
                                        break;
                                    case OdbcDbmsType.Teradata:
                                        uniqueColumnName = "`" + info.UniqueColumnName + "`";
                                        break;
                                    case OdbcDbmsType.Netezza:
                                        uniqueColumnName = "[" + info.UniqueColumnName + "]";
                                        break;
                                    case OdbcDbmsType.MsSql:
                                        uniqueColumnName = "[" + info.UniqueColumnName + "]";
                                        break;
                                }

                                break;
                            case ConnectionProviderType.Hive:
                                uniqueColumnName = "`" + info.UniqueColumnName + "`";
                                break;
                        }

                        schemaTemp.Expression.FormattedExpression = schemaTemp.Expression.FormattedExpression.Replace(info.Key, uniqueColumnName);
                    }
                }

                // KPI elements are matched by Caption rather than Key, and replaced with their
                // unquoted UniqueColumnName. This runs after the column keys have been
                // substituted.
                foreach (SchemaInfo info in report.KpiElements)
                {
                    if (schemaTemp.Expression.FormattedExpression.Contains(info.Caption))
                    {
                        schemaTemp.Expression.FormattedExpression = schemaTemp.Expression.FormattedExpression.Replace(info.Caption, info.UniqueColumnName);
                    }
                }

                // The context columns combine the report's column, row and KPI elements. Distinct
                // drops repeats by SchemaInfo's equality.
                List<SchemaInfo> yAxisValue = report.ColumnElements.Concat(report.RowElements).Concat(report.KpiElements).Distinct().ToList();
                ObservableCollection<SchemaInfo> yAxisValueColumn = new ObservableCollection<SchemaInfo>();
                yAxisValueColumn.Add(schemaTemp);
                if (yAxisValueColumn != null && yAxisValueColumn.Count > 0)
                {
                    // Queries the data engine with only the new expression as the value column, to
                    // learn what type its result takes.
                    DataTable selectedValues = this.SummaryGrid.DataEngine.GetSelectedNumericSchemaValues(yAxisValueColumn.ToList(), yAxisValue, null, report);
                    selectedValues.Locale = CultureInfo.InvariantCulture;
                    // TypeOfExpression is overwritten on each pass, so it ends with the type of
                    // the last column in the result table.
                    foreach (DataColumn dataColumn in selectedValues.Columns)
                    {
                        this.TypeOfExpression = ManagedType.GetManagedType(dataColumn.DataType.Name);
                    }

                    // SummaryType is forced to Expression here, overriding whatever the provider
                    // branch above chose.
                    this.SetDataTypeAndColumnTypeInSchema(schemaTemp);
                    schemaTemp.SummaryType = SummaryType.Expression;
                }
            }
            catch (Exception except)
            {
                // Any failure from formatting, type lookup or the data query is kept as a message,
                // and the modified clone is discarded.
                exception = except.Message;
                parseException = true;
            }

            if (string.IsNullOrEmpty(exception) && !parseException)
            {
                // On success the clone replaces the selection and listeners are notified. This
                // path does not change CloseCommand.
                this.SelectedExpression = schemaTemp;
                this._eventAggregator.GetEvent<ExpressionEditedEvents>().Publish(new EventArgs());
            }
            else
            {
                // Errors here use the same ODBC guidance format as the main update path.
                if (this.ConnectionType == ConnectionProviderType.GenericOdbc && !this.IsExtractMode)
                {
                    AlertBox.Show(ResourceWrapper.OdbcAnsiSqlUnsupportedExpression + "\n\n" +
                                     ResourceWrapper.OdbcAnsiSqlErrorInformation + "\n\t" +
                                     exception + "\n\n" +
                                     ResourceWrapper.OdbcAnsiSqlValidExpression);
                }
                else
                {
                    AlertBox.Show(exception, ResourceWrapper.AlertBoxError);
                }
            }
        }

        /// <summary>
        /// Clear filters applied to changed column when we update it in summary row 
        /// </summary>
        /// <returns>True if updated</returns>
        private bool ClearIfFilterIsApplied()
        {
            // Ensures the user is asked at most once. After a Yes, every later filtered field in
            // any widget is cleared without asking again.
            bool singleConfirmation = true;
            // oldName stays empty when there is no selection or no "Expression Fields" group. The
            // checks below then match only elements with an empty caption.
            string oldName = string.Empty;
            if (this.SelectedExpression != null)
            {
                // Finds the selected expression by caption inside the "Expression Fields" group.
                // It is kept in _expressionSchemaInfo, and its caption is the name searched for in
                // each widget's report.
                bool isExpresssionFieldAvailable = this._schemaInfoCollection.Any(i => i.ColumnName == "Expression Fields");
                if (isExpresssionFieldAvailable)
                {
                    SchemaInfo expressionField = this._schemaInfoCollection.FirstOrDefault(j => j.ColumnName == "Expression Fields");
                    this._expressionSchemaInfo = expressionField.SchemaInfoCollection.FirstOrDefault(i => i.Caption == this.SelectedExpression.Caption);
                    oldName = this._expressionSchemaInfo.Caption;
                }
            }

            // Considers widgets outside the filter area, plus the filter area itself, from the
            // main window's current dashboard.
            var selectedWidget = (Application.Current.MainWindow as MainWindow).DashboardDesigner.CurrentDashboardReport.WidgetCollection.Values.Where(i => (i as DashboardControl).IsInFilterArea == false || i is DashboardFilterArea);
            foreach (FrameworkElement widget in selectedWidget)
            {
                // Widgets that are not data controls, or have no data engine, are skipped.
                DashboardDataControl control = widget as DashboardDataControl;
                if (control != null && control.DataEngine != null)
                {
                    // The report is looked up by the widget's Tag. If it is missing, the whole
                    // update is abandoned by returning false.
                    RelationalReport report = control.CurrentDashboardReport.Reports.FindReportByName(control.Tag.ToString());
                    if (report == null)
                    {
                        return false;
                    }

                    // Column elements count as filtered when any filter flag is set, or when
                    // FilterInfo carries a MeasureFilterInfo.
                    if (report.ColumnElements.Any(item => item.Caption == oldName))
                    {
                        SchemaInfo selectedColumn = report.ColumnElements.FirstOrDefault(item => item.Caption == oldName);
                        if (selectedColumn.HasCondition || selectedColumn.IsFilter || selectedColumn.IsTop || selectedColumn.IsSelectAllForAllowFilter || selectedColumn.IsMeasureFilter || (selectedColumn.FilterInfo != null && selectedColumn.FilterInfo.MeasureFilterInfo != null))
                        {
                            if (singleConfirmation)
                            {
                                // A No can only come from this first prompt, so nothing has been
                                // cleared yet when false is returned.
                                MessageBoxResult confirmedValue = AlertBox.Show(ResourceWrapper.ExpressionEditorClearFiltersWhileUpdating, MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.None);
                                singleConfirmation = false;
                                if (confirmedValue == MessageBoxResult.Yes)
                                {
                                    ClearFilterValues(selectedColumn);
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                ClearFilterValues(selectedColumn);
                            }
                        }
                    }

                    // Unlike columns, rows count as filtered whenever FilterInfo is non-null at
                    // all.
                    if (report.RowElements.Any(item => item.Caption == oldName))
                    {
                        SchemaInfo selectedRow = report.RowElements.FirstOrDefault(item => item.Caption == oldName);
                        if (selectedRow.HasCondition || selectedRow.IsFilter || selectedRow.IsTop || selectedRow.IsSelectAllForAllowFilter || selectedRow.FilterInfo != null)
                        {
                            if (singleConfirmation)
                            {
                                MessageBoxResult confirmedValue = AlertBox.Show(ResourceWrapper.ExpressionEditorClearFiltersWhileUpdating, MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                                singleConfirmation = false;
                                if (confirmedValue == MessageBoxResult.Yes)
                                {
                                    ClearFilterValues(selectedRow);
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                ClearFilterValues(selectedRow);
                            }
                        }
                    }

                    // Calculations follow the same rule as rows: any non-null FilterInfo counts as
                    // a filter to clear.
                    if (report.Calculations.Any(item => item.Caption == oldName))
                    {
                        SchemaInfo selectedMeasure = report.Calculations.FirstOrDefault(item => item.Caption == oldName);
                        if (selectedMeasure.HasCondition || selectedMeasure.IsFilter || selectedMeasure.IsTop || selectedMeasure.IsSelectAllForAllowFilter || selectedMeasure.FilterInfo != null)
                        {
                            if (singleConfirmation)
                            {
                                MessageBoxResult confirmedValue = AlertBox.Show(ResourceWrapper.ExpressionEditorClearFiltersWhileUpdating, MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                                singleConfirmation = false;
                                if (confirmedValue == MessageBoxResult.Yes)
                                {
                                    ClearFilterValues(selectedMeasure);
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                ClearFilterValues(selectedMeasure);
                            }
                        }
                    }
                }
            }

            // True means either nothing bound to the old caption was filtered, or the user agreed
            // and those filters were cleared.
            return true;
        }

        /// <summary>
        /// Clear filter values
        /// </summary>
        /// <param name="schema">The schema.</param>
        private static void ClearFilterValues(SchemaInfo schema)
        {
            // Returns the schema to an unfiltered state: filter flags, values, relative-date
            // items, top settings (TopCount back to 0), conditions and measure filter are all
            // reset.
            schema.IsFilter = false;
            if (schema.FilterValues != null)
            {
                schema.FilterValues.Clear();
            }

            schema.RelativeDateItems.Clear();
            schema.IsRelativeDateFilterApplied = false;
            if (schema.FilterValues != null)
            {
                schema.FilterValues.Clear();
            }

            schema.FilterInfo = null;
            schema.IsSelectAllForAllowFilter = false;
            schema.IsTop = false;
            schema.TopMeasureName = null;
            schema.TopCount = 0;
            schema.HasCondition = false;
            schema.IsMeasureFilter = false;
        }

        #endregion // Private Member Methods      
    }
}
