/*
 * Handles leaving the calculated-field expression editor, switching between expression fields, and
 * showing help text for the selected function. CloseExpressionEdit and
 * ExpressionFieldSelectionChanged share one flow. Each finds the "[Expression].[Fields]" schema
 * entry and checks whether the editor's name and text match a saved expression. For a valid
 * unsaved change it asks the user whether to save. It then saves through CreateExpressionAsync,
 * OnExpressionColumnAdded or OnExpressionColumnEdited, chosen by UpdateButtonVisibility, and ends
 * by calling CloseEditor or ExpressionSelectionChange. FunctionNameDescriptionGenerator builds
 * signature and description text for the selected MathFunction through FunctionSignatureGeneration
 * and writes it into the window. IsDashboardNamePresent checks expression text for references to
 * dashboard parameters.
 */
namespace DashboardApplication.DataConnection.ViewModel
{
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using ICSharpCode.AvalonEdit.AddIn;
    using ICSharpCode.AvalonEdit.CodeCompletion;
    using ICSharpCode.SharpDevelop.Editor;
    using CustomControls;
    using DashboardApplication.CustomControls.AlertWindows;
    using DataConnection.Model;
    using DataConnection.Views;
    using DashboardApplication.ViewModel;
    using Localization;
    using Microsoft.Win32;
    using Prism.Events;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.Dashboard.Base;

    public partial class CalculatedFieldViewModel : ViewModelBase
    {
        #region Public Methods
        /// <summary>
        /// This is async void, so callers cannot await it or catch its exceptions. Inside, each
        /// save is awaited before CloseEditor runs, so the editor closes only after the save work
        /// has finished.
        /// </summary>
        public async void CloseExpressionEdit()
        {
            // In the summary-row editor, an empty formatted expression needs confirmation first;
            // answering No returns without closing and leaves the editor open.
            if (this.IsFromSummaryRowEditorWindow && string.IsNullOrEmpty(this.SelectedExpression.Expression.FormattedExpression))
            {
                if (AlertBox.Show(ResourceWrapper.SummaryRowEmptyExpression, ResourceWrapper.AlertBoxError, MessageBoxButton.YesNo, MessageBoxImage.Question) ==
                MessageBoxResult.No)
                {
                    return;
                }
            }
            // Find returns null when no expression schema exists yet. In that case the flow goes
            // to the else branch further down, which skips the comparison with saved expressions.
            var expressionSchema = this._schemaInfoCollection.Find(i => i.Key == "[Expression].[Fields]");
            if (expressionSchema != null)
            {
                // A match needs both the column name and the display text to equal a saved
                // expression. For example, if "Profit" is saved as "[Sales]-[Cost]" and the editor
                // shows "Profit" with "[Sales]-[Cost]*2", the result is null and the text counts
                // as unsaved.
                var selectedExpressionFromExpression = expressionSchema.SchemaInfoCollection.Find(i => i.ColumnName.Equals(this.Model.TextColumnName) && i.Expression.DisplayText.Equals(this.Model.TextExpression));
                // The save prompt appears only for an unsaved change that passes the synchronous
                // IsValidExpression, has no ErrorText and has a selected field. Any other state
                // closes straight away, without asking.
                if (selectedExpressionFromExpression == null && this.IsValidExpression() && string.IsNullOrEmpty(this.ErrorText) && !string.IsNullOrEmpty(this.Model.SelectedExpressionField))
                {
                    MessageBoxResult result = this._alertBoxService.Show(ResourceWrapper.CalcualtedFieldUnsavedExpressionAlert, MessageBoxButton.YesNo, MessageBoxImage.Exclamation);

                    if (result == MessageBoxResult.Yes)
                    {
                        if (this.IsFromSummaryRowEditorWindow)
                        {
                            this.UpdateSummaryRowInfoExpression();
                        }
                        else
                        {
                            // ExpressionSelectionChange collapses the Update button when the
                            // selected field has no saved expression. So Collapsed means a new
                            // expression is created, and Visible means an existing one is edited.
                            if (this.UpdateButtonVisibility == Visibility.Collapsed)
                            {
                                await this.CreateExpressionAsync(null);
                                this.CloseEditor();
                            }
                            else
                            {
                                // The async overload returns error text, and null or empty means
                                // valid. On an error the editor stays open and only an alert is
                                // shown.
                                string errorText = await this.IsValidExpression(this.Model.TextExpression);
                                if (string.IsNullOrEmpty(errorText))
                                {
                                    // The column is edited before ExpressionEditedEvents is
                                    // published, so subscribers see the updated column. The list
                                    // is rebuilt before the editor closes.
                                    await this.OnExpressionColumnEdited();
                                    this._eventAggregator.GetEvent<ExpressionEditedEvents>().Publish(new EventArgs());
                                    this.GenerateExpressionList();
                                    this.CloseEditor();
                                }
                                else
                                {
                                    // For ODBC connections outside extract mode, the database's
                                    // error text is wrapped between the unsupported-expression,
                                    // error-information and valid-expression messages.
                                    if (this.ConnectionType == ConnectionProviderType.Odbc && !this.IsExtractMode)
                                    {
                                        AlertBox.Show(ResourceWrapper.OdbcAnsiSqlUnsupportedExpression + "\n\n" + ResourceWrapper.OdbcAnsiSqlErrorInformation
                                            + "\n\t" + errorText + "\n\n" + ResourceWrapper.OdbcAnsiSqlValidExpression, MessageBoxButton.OK, MessageBoxImage.Hand);
                                    }
                                    else if (errorText.Contains("Incorrect syntax near ','.") && this.Model.SelectedItem != null)
                                    {
                                        // A comma syntax error while an item is selected is
                                        // replaced by the generic invalid-expression message
                                        // rather than the raw database text.
                                        AlertBox.Show(ResourceWrapper.InvalidExpression, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                    }
                                    else
                                    {
                                        AlertBox.Show(errorText, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Hand);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // The user declined to save, so the edit is discarded and the editor
                        // closes.
                        this.CloseEditor();
                    }
                }
                else
                {
                    this.CloseEditor();
                }
            }
            else
            {
                // This branch runs when there is no expression schema. A valid expression with no
                // error is offered for creation; anything else just closes.
                if ((this.IsValidExpression() && string.IsNullOrEmpty(this.ErrorText)))
                {
                    MessageBoxResult messageResult;

                    // In the summary-row editor, text that equals the row's current expression is
                    // treated as a Yes without a prompt, so it is saved through
                    // CreateExpressionAsync.
                    if (this.IsFromSummaryRowEditorWindow && this.GridSummaryRowSchemaInfo.Expression.DisplayText.Equals(this.Model.TextExpression))
                    {
                        messageResult = MessageBoxResult.Yes;
                    }
                    else
                    {
                        messageResult = this._alertBoxService.Show(ResourceWrapper.CalcualtedFieldUnsavedExpressionAlert, MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                    }

                    if (messageResult == MessageBoxResult.Yes)
                    {
                        await this.CreateExpressionAsync(null);
                        this.CloseEditor();
                    }
                    else
                    {
                        this.CloseEditor();
                    }
                }
                else
                {
                    this.CloseEditor();
                }
            }
        }
        #endregion

        #region Internal Methods
        /// <summary>
        /// Closes the editor.
        /// </summary>
        internal void CloseEditor()
        {
            // Logs the close, then resets the editor's fields and errors before raising both close
            // flags. After that it updates the main window and the active designer view.
            DesignerLogManager.EventLogger.LogEvent("Expression Editor is closed", DesignerLogManager.EventLogger.Module.ExpressionEditor);
            this._listItems = 1;
            this.ClearFields();
            this.ClearErrorWithoutValidation();
            this.CloseCommand = true;
            this.CloseWindow = true;
            (Application.Current.MainWindow as MainWindow).EnableLightBoxEffect = false;
            // The as-cast gives null when the designer tab's selected content is not a
            // DataDesignView. That case re-registers the main view model's selected data source.
            // Otherwise the data design view is flagged to resize its table and update its data
            // source file.
            var dataDesignView = (Application.Current.MainWindow as MainWindow).DesignerTab.SelectedContent as DataDesignView;
            if (dataDesignView == null)
            {
                var mainWindow = Application.Current.MainWindow as MainWindow;
                if (mainWindow != null && mainWindow.ViewModel.SelectedDataSource != null)
                {
                    mainWindow.DashboardDesigner.RecentConnectedDataSource(mainWindow.ViewModel.SelectedDataSource);
                }
            }
            else
            {
                dataDesignView.ViewModel.IsTableResized = true;
                dataDesignView.ViewModel.UpdateDataSourceFile = true;
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Also async void. MayValid is cleared first, so even a call suppressed by the flag below
        /// resets it.
        /// </summary>
        private async void ExpressionFieldSelectionChanged(object parameter)
        {
            this.Model.MayValid = false;

            // IsManualSelectionChangeCall is a one-shot flag. It swallows exactly one selection
            // change and clears itself, so the next change is handled normally.
            if (this.IsManualSelectionChangeCall)
            {
                this.IsManualSelectionChangeCall = false;
                return;
            }
            // Without an expression schema, nothing beyond the MayValid reset happens, and
            // ExpressionSelectionChange is not called.
            var expressionSchema = this._schemaInfoCollection.Find(i => i.Key == "[Expression].[Fields]");
            if (expressionSchema != null)
            {
                var selectedExpressionFromExpression = expressionSchema.SchemaInfoCollection.Find(i => i.ColumnName.Equals(this.Model.TextColumnName) && i.Expression.DisplayText.Equals(this.Model.TextExpression));
                // This is the same unsaved-change test as in CloseExpressionEdit, built from the
                // name and text still in the editor for the previously selected field.
                if (selectedExpressionFromExpression == null && this.IsValidExpression() && string.IsNullOrEmpty(this.ErrorText) && !string.IsNullOrEmpty(this.Model.SelectedExpressionField))
                {
                    MessageBoxResult result = this._alertBoxService.Show(ResourceWrapper.CalcualtedFieldUnsavedExpressionAlert, MessageBoxButton.YesNo, MessageBoxImage.Exclamation);

                    // The parameter dictionary is cleared before it is filled, so entries from
                    // earlier log calls are not logged again. The user's answer goes into the
                    // message text.
                    if (DesignerLogManager.EventLogger.EventLog.IsDebugEnabled)
                    {
                        DesignerLogManager.EventLogger.ParameterDictionary.Clear();
                        DesignerLogManager.EventLogger.ParameterDictionary.Add("Selected expression name", this.Model.SelectedExpressionField);
                        DesignerLogManager.EventLogger.ParameterDictionary.Add("Current expression name", this.Model.TextColumnName);
                        DesignerLogManager.EventLogger.ParameterDictionary.Add("Current expression value", this.Model.TextExpression);
                        DesignerLogManager.EventLogger.LogEvent("Expression is not saved. Do you want to save and continue?:" + result.ToString() + " is selected", DesignerLogManager.EventLogger.Module.ExpressionEditor);
                    }

                    if (result == MessageBoxResult.Yes)
                    {
                        // A collapsed Update button means the edited field had no saved
                        // expression, so it is added as a new column instead of edited.
                        if (this.UpdateButtonVisibility == Visibility.Collapsed)
                        {
                            string errorText = await this.IsValidExpression(this.Model.TextExpression);
                            if (string.IsNullOrEmpty(errorText))
                            {
                                // The column is added, SelectedExpression is set to
                                // _expressionSchemaInfo and ExpressionAddedEvents is published.
                                // Then the list, the fields and the column schemas are refreshed
                                // before the newly picked field is loaded.
                                this.OnExpressionColumnAdded();
                                this.SelectedExpression = this._expressionSchemaInfo;
                                this._eventAggregator.GetEvent<ExpressionAddedEvents>().Publish(new EventArgs());
                                this.GenerateExpressionList();
                                this.ClearFields();
                                this.GenerateColumnSchemas();
                                // Every branch of this method that gets this far ends in
                                // ExpressionSelectionChange. So the newly picked field is loaded
                                // whether the save succeeded, failed or was declined.
                                this.ExpressionSelectionChange(expressionSchema);
                            }
                            else
                            {
                                if (this.ConnectionType == ConnectionProviderType.Odbc && !this.IsExtractMode)
                                {
                                    AlertBox.Show(ResourceWrapper.OdbcAnsiSqlUnsupportedExpression + "\n\n" + ResourceWrapper.OdbcAnsiSqlErrorInformation
                                        + "\n\t" + errorText + "\n\n" + ResourceWrapper.OdbcAnsiSqlValidExpression, MessageBoxButton.OK, MessageBoxImage.Hand);
                                }
                                else
                                {
                                    AlertBox.Show(errorText, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Hand);
                                }

                                // After a failed validation, the rejected text is dropped, because
                                // the newly picked field replaces the editor contents.
                                this.ExpressionSelectionChange(expressionSchema);
                            }
                        }
                        else
                        {
                            string errorText = await this.IsValidExpression(this.Model.TextExpression);
                            if (string.IsNullOrEmpty(errorText))
                            {
                                // The edit is awaited before the event is published and the lists
                                // are rebuilt. The Save button is then disabled again, since the
                                // loaded text now matches what is saved.
                                await this.OnExpressionColumnEdited();
                                this._eventAggregator.GetEvent<ExpressionEditedEvents>().Publish(new EventArgs());
                                this.GenerateExpressionList();
                                this.GenerateColumnSchemas();
                                this.ExpressionSelectionChange(expressionSchema);
                                this.Model.EnableSaveButton = false;
                            }
                            else
                            {
                                if (this.ConnectionType == ConnectionProviderType.Odbc && !this.IsExtractMode)
                                {
                                    AlertBox.Show(ResourceWrapper.OdbcAnsiSqlUnsupportedExpression + "\n\n" + ResourceWrapper.OdbcAnsiSqlErrorInformation
                                        + "\n\t" + errorText + "\n\n" + ResourceWrapper.OdbcAnsiSqlValidExpression, MessageBoxButton.OK, MessageBoxImage.Hand);
                                }
                                else if (errorText.Contains("Incorrect syntax near ','.") && this.Model.SelectedItem != null)
                                {
                                    // As on close, a comma syntax error with a selected item shows
                                    // the generic invalid-expression message.
                                    AlertBox.Show(ResourceWrapper.InvalidExpression, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                }
                                else
                                {
                                    AlertBox.Show(errorText, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Hand);
                                }

                                this.ExpressionSelectionChange(expressionSchema);
                            }
                        }
                    }
                    else
                    {
                        this.ExpressionSelectionChange(expressionSchema);
                    }
                }
                else
                {
                    this.ExpressionSelectionChange(expressionSchema);
                }
            }
        }

        /// <summary>
        /// Loads Model.SelectedExpressionField into the editor and sets the buttons. A null
        /// selection enables Add. A missing schema disables Add. Every path ends with Save
        /// disabled.
        /// </summary>
        private void ExpressionSelectionChange(SchemaInfo expressionSchema)
        {
            this.ClearErrorWithoutValidation();
            if (this.Model.SelectedExpressionField != null)
            {
                string selectedItem = this.Model.SelectedExpressionField;
                if (expressionSchema != null)
                {
                    // The lookup matches on column name only, so the first saved expression with
                    // that name is loaded.
                    var selectedExpression = expressionSchema.SchemaInfoCollection.Find(i => i.ColumnName.Equals(selectedItem));
                    if (selectedExpression != null)
                    {
                        // For a saved expression, the Update and Delete buttons are shown instead
                        // of OK. Its name and display text are copied into the editor fields.
                        this.SelectedExpression = selectedExpression;
                        this.UpdateButtonVisibility = Visibility.Visible;
                        this.OkButtonVisibility = Visibility.Collapsed;
                        this.EnableDeleteButton = true;
                        this.Model.TextColumnName = selectedExpression.ColumnName;
                        this.Model.TextExpression = selectedExpression.Expression.DisplayText;
                        this.EnableUpdate = true;
                    }
                    else
                    {
                        // A field with no saved expression is set up for creation: OK shows,
                        // Delete is disabled, and the name is prefilled with empty text.
                        this.UpdateButtonVisibility = Visibility.Collapsed;
                        this.OkButtonVisibility = Visibility.Visible;
                        this.Model.TextColumnName = selectedItem;
                        this.Model.TextExpression = string.Empty;
                        this.EnableDeleteButton = false;
                    }
                    // Add is disabled while there are fewer saved expressions than
                    // ExpressionFields entries. For example, 2 saved against 3 fields disables it.
                    // This check only disables Add and never re-enables it.
                    if (expressionSchema.SchemaInfoCollection.Count < this.ExpressionFields.Count)
                    {
                        this.EnableAddButton = false;
                    }

                    if (!string.IsNullOrEmpty(this.ErrorText))
                    {
                        this.ErrorText = "";
                    }
                    // The error adorner, all text markers and the completion window are cleared.
                    // Otherwise hints and markers from the previous expression would remain over
                    // the newly loaded text.
                    if (this.Adorner != null)
                    {
                        this.Adorner.Hide();
                        this.Adorner = null;
                    }
                    this.TextMarkerService.RemoveAll(m => true);
                    if (this.CompletionWindow != null)
                    {
                        this.CompletionWindow.Hide();
                        if (this.CompletionWindow.toolTip != null)
                        {
                            this.CompletionWindow.toolTip.IsOpen = false;
                        }
                        // The completion list's selection and typed text are reset, so reopening
                        // it does not start from the previous expression's filter.
                        this.CompletionWindow.CompletionList.SelectedItem = null;
                        this.CompletionWindow.CompletionList.currentText = string.Empty;
                    }
                }
                else
                {
                    this.EnableAddButton = false;
                }
            }
            else
            {
                this.EnableAddButton = true;
            }
            // Save starts disabled for every selection, because the freshly loaded text has no
            // edits.
            this.Model.EnableSaveButton = false;
        }

        private void FunctionSelectionChanged(object sender)
        {
            // A sender that is not a CalculatedFieldWindow becomes null, and
            // FunctionNameDescriptionGenerator then changes nothing.
            var functionView = sender as CalculatedFieldWindow;
            this.FunctionNameDescriptionGenerator(functionView);
        }

        public void FunctionNameDescriptionGenerator(CalculatedFieldWindow expressionEditor)
        {
            // With a function selected, the signature and description are built into the model and
            // then copied into the window's text blocks.
            if (expressionEditor != null && expressionEditor.ListItems.SelectedItem != null)
            {
                MathFunction mathFunction = expressionEditor.ListItems.SelectedValue as MathFunction;
                this.FunctionSignatureGeneration(mathFunction);
                expressionEditor.funcName.Text = this.Model.FunctionSignature;
                expressionEditor.descriptionDetails.Text = this.Model.FunctionDescription;
                // The function's string form is upper-cased with the invariant culture. Only TOTAL
                // shows the example and example-description panels; every other function hides
                // them.
                if (mathFunction.ToString().ToUpper(CultureInfo.InvariantCulture).Equals("TOTAL"))
                {
                    expressionEditor.example.Text = ResourceWrapper.ExpressionEditorTotalFunctionExample;
                    expressionEditor.exampleDescriptionDetails.Text = ResourceWrapper.ExpressionEditorTotalFunctionExampleDescription;
                    expressionEditor.example.Visibility = Visibility.Visible;
                    expressionEditor.exampleDescriptionDetails.Visibility = Visibility.Visible;
                }
                else
                {
                    expressionEditor.example.Visibility = Visibility.Collapsed;
                    expressionEditor.exampleDescriptionDetails.Visibility = Visibility.Collapsed;
                }
            }
            else if (expressionEditor != null && this.MathFunctions != null && this.MathFunctions.Count > 0)
            {
                // With no selection, the first entry of MathFunctions is shown with a fixed
                // numeric_expression signature. The example panels keep whatever visibility they
                // already had.
                this.Model.FunctionDescription = this.MathFunctions[0].Description;
                this.Model.FunctionSignature = this.MathFunctions[0].FunctionName + "(numeric_expression)";
                expressionEditor.funcName.Text = this.Model.FunctionSignature;
                expressionEditor.descriptionDetails.Text = this.Model.FunctionDescription;
            }
        }

        private void FunctionSignatureGeneration(MathFunction mathFunction)
        {
            // The description is always taken from the function. For Filter and Row names that are
            // not listed, and for types without a case, FunctionSignature keeps its previous
            // value.
            if (mathFunction != null)
            {
                this.Model.FunctionDescription = mathFunction.Description;
                string funcName = mathFunction.FunctionName;
                switch (mathFunction.FunctionType)
                {
                    case FunctionType.Filter:
                        // Checks in Filter, Numbers, Conditional, Logical, Date and the INDEX
                        // check are case-sensitive, while Aggregation, String and the
                        // running-function checks upper-case first. For example, "pi" would fall
                        // through to "pi(numeric_expression)".
                        if (funcName.Equals("CURRENTUSER") || funcName.Equals("FULLNAME") || funcName.Equals("EMAIL"))
                        {
                            this.Model.FunctionSignature = funcName + "()=[column_name] ";
                        }
                        break;
                    case FunctionType.Numbers:
                        if (funcName.Equals("PI"))
                        {
                            this.Model.FunctionSignature = funcName + "()";
                        }
                        else if (funcName.Equals("POWER"))
                        {
                            this.Model.FunctionSignature = funcName + "(numeric_expression, numeric_expression)";
                        }
                        else if (this.ConnectionType == ConnectionProviderType.Oracle && funcName.Equals("ROUND"))
                        {
                            this.Model.FunctionSignature = funcName + "(expression1, expression2)";
                        }
                        else
                        {
                            this.Model.FunctionSignature = funcName + "(numeric_expression)";
                        }

                        break;
                    case FunctionType.Aggregation:
                        // For example, "count" is upper-cased to COUNT here and gets
                        // "count(expression)", keeping the original casing in the signature.
                        if (funcName.ToUpper(CultureInfo.InvariantCulture).Equals("MAX") || funcName.ToUpper(CultureInfo.InvariantCulture).Equals("MIN") || funcName.ToUpper(CultureInfo.InvariantCulture).Equals("COUNT") || funcName.ToUpper(CultureInfo.InvariantCulture).Equals("COUNTD"))
                        {
                            this.Model.FunctionSignature = funcName + "(expression)";
                        }
                        else if (funcName.ToUpper(CultureInfo.InvariantCulture).Equals("TOTAL"))
                        {
                            this.Model.FunctionSignature = funcName + "(aggregated_expression)";
                        }
                        else
                        {
                            this.Model.FunctionSignature = funcName + "(numeric_expression)";
                        }

                        break;
                    case FunctionType.Conditional:
                        if (funcName.Equals("IF"))
                        {
                            // The IF signature is a fixed literal, so it always reads IF whatever
                            // casing the function name has.
                            this.Model.FunctionSignature = "IF(expression, true_part, false_part)";
                        }
                        else if (funcName.Equals("ISNULL") || funcName.Equals("ISNOTNULL"))
                        {
                            this.Model.FunctionSignature = funcName + "(expression)";
                        }
                        else
                        {
                            this.Model.FunctionSignature = funcName + "(expression1,expression2)";
                        }

                        break;
                    case FunctionType.Logical:
                        // AND and OR are shown as infix operators between parenthesised
                        // expressions. Any other logical name is shown as the bare name, with no
                        // argument list.
                        if (funcName.Equals("AND"))
                        {
                            this.Model.FunctionSignature = "(expression1) AND (expression2)";
                        }
                        else if (funcName.Equals("OR"))
                        {
                            this.Model.FunctionSignature = "(expression1) OR (expression2)";
                        }
                        else if (funcName.Equals("NOT"))
                        {
                            this.Model.FunctionSignature = "NOT(expression)";
                        }
                        else
                        {
                            this.Model.FunctionSignature = funcName;
                        }

                        break;
                    case FunctionType.Date:
                        // DAYDIFF takes two dates, TODAY and NOW take none, and DATEADD and
                        // DATESUB take an amount before the date. Unlisted date functions get a
                        // single date_expression.
                        if (funcName.Equals("DAYDIFF"))
                        {
                            this.Model.FunctionSignature = funcName + "(date_expression, date_expression)"; 
                        }
                        else if (funcName.Equals("TODAY") || funcName.Equals("NOW"))
                        {
                            this.Model.FunctionSignature = funcName + "()";
                        }
                        else if (funcName.Equals("DATEADD") || funcName.Equals("DATESUB"))
                        {
                            this.Model.FunctionSignature = funcName + "(numeric_expression, date_expression)";
                        }
                        else if (funcName.Equals("DATENAME") || funcName.Equals("DATEPART"))
                        {
                            this.Model.FunctionSignature = funcName + "(datepart, date_expression)";
                        }
                        else if (funcName.Equals("DATEPARSE"))
                        {
                            this.Model.FunctionSignature = funcName + "(format, string_expression)";
                        }
                        else
                        {
                            this.Model.FunctionSignature = funcName + "(date_expression)";
                        }

                        break;
                    case FunctionType.String:
                        if (funcName.ToUpper(CultureInfo.InvariantCulture).Equals("LEN"))
                        {
                            this.Model.FunctionSignature = funcName + "(string_expression)";
                        }
                        else if (funcName.ToUpper(CultureInfo.InvariantCulture).Equals("STARTSWITH") || funcName.ToUpper(CultureInfo.InvariantCulture).Equals("ENDSWITH") || funcName.ToUpper(CultureInfo.InvariantCulture).Equals("CONTAINS"))
                        {
                            this.Model.FunctionSignature = funcName + "(string_expression, substring_expression)";
                        }
                        else if (funcName.ToUpper(CultureInfo.InvariantCulture).Equals("CONCAT"))
                        {
                            // The ellipsis shows that CONCAT accepts a variable number of
                            // arguments.
                            this.Model.FunctionSignature = funcName + "(expression1, expression2, ... ,expressionN)";
                        }
                        else if (funcName.ToUpper(CultureInfo.InvariantCulture).Equals("CHAR"))
                        {
                            this.Model.FunctionSignature = funcName + "(numeric_expression)";
                        }
                        else if (funcName.ToUpper(CultureInfo.InvariantCulture).Equals("LEFT") || funcName.ToUpper(CultureInfo.InvariantCulture).Equals("RIGHT"))
                        {
                            this.Model.FunctionSignature = funcName + "(expression, numeric_expression)";
                        }
                        else if (funcName.ToUpper(CultureInfo.InvariantCulture).Equals("SUBSTR"))
                        {
                            this.Model.FunctionSignature = funcName + "(string_expression, starting_index, length_of_the_string)";
                        }
                        else
                        {
                            this.Model.FunctionSignature = funcName + "(string_expression)";
                        }
                        break;
                    case FunctionType.Row:
                        // INDEX shows empty parentheses. The running aggregates take an aggregated
                        // expression, and other Row names leave the signature unchanged.
                        if (funcName.Equals("INDEX"))
                        {
                            this.Model.FunctionSignature = funcName + "()";
                        }
                        else if (funcName.ToUpper(CultureInfo.InvariantCulture).Equals("RUNNINGAVG") || funcName.ToUpper(CultureInfo.InvariantCulture).Equals("RUNNINGCOUNT") || funcName.ToUpper(CultureInfo.InvariantCulture).Equals("RUNNINGMAX") || funcName.ToUpper(CultureInfo.InvariantCulture).Equals("RUNNINGMIN") || funcName.ToUpper(CultureInfo.InvariantCulture).Equals("RUNNINGSTDEV") || funcName.ToUpper(CultureInfo.InvariantCulture).Equals("RUNNINGVAR") || funcName.ToUpper(CultureInfo.InvariantCulture).Equals("RUNNINGSUM"))
                        {
                            this.Model.FunctionSignature = funcName + "(aggregated_expression)";
                        }
                        break;
                    default:
                        break;
                }
            }
        }
        
        /// <summary>
        /// Check for the dashboard name is present in the string or not.
        /// </summary>
        private bool IsDashboardNamePresent(string expressionDisplayText)
        {
            // This returns true when any dashboard parameter is referenced in the text. ForEach
            // cannot break, so the !isPresent guard skips the remaining parameters once a match is
            // found.
            bool isPresent = false;
            this.DashboardParameters.ForEach(param =>
                {
                    if (!isPresent)
                    {
                        // For a custom date range with date range enabled, only "[Name].Min" or
                        // "[Name].Max" counts. A bare "[Name]" for that parameter does not match.
                        if (param.IsCustomDateRange && param.IsEnableDateRange)
                        {
                            if (expressionDisplayText.Contains("[" + param.ParameterName + "]." + CustomDateMode.Min.ToString())
                                || expressionDisplayText.Contains("[" + param.ParameterName + "]." + CustomDateMode.Max.ToString()))
                            {
                                isPresent = true;
                            }    
                        }
                        else if (expressionDisplayText.Contains("[" + param.ParameterName + "]"))
                        {
                            isPresent = true;
                        }
                        else
                        {
                            isPresent = false;
                        }
                    }
                });
            return isPresent;
        }
        #endregion

    }
}
