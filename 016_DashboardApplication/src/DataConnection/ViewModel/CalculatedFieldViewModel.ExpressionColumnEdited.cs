/*
 * Applies an edit of a calculated expression field and spreads it through the data source's
 * schema. OnExpressionColumnEdited first rewrites the selected field through
 * UpdateSelectedExpressionColumn, then re-runs that method for every field that depends on it, as
 * found by GetSchemaCollection. It then flags the data source as changed on the main window. If
 * the completion list has no entry for the new name, it rebuilds the column list, the completion
 * entries and the highlighting rule. All steps work on the shared _schemaInfoCollection, whose
 * "Expression Fields" node holds the calculated fields.
 */
namespace DashboardApplication.DataConnection.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using ICSharpCode.AvalonEdit.CodeCompletion;
    using ICSharpCode.AvalonEdit.Highlighting;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Serialization;

    /// <summary>
    /// View Model for Calculated Field
    /// </summary>
    public partial class CalculatedFieldViewModel : DashboardApplication.ViewModel.ViewModelBase
    {
        #region "Functionalities"

        /// <summary>
        /// event when expression column updated
        /// </summary>
        /// <returns>retrun task</returns>
        private async Task OnExpressionColumnEdited()
        {
            MainWindow mainwindow = Application.Current.MainWindow as MainWindow;
            string columnName = this.Model.TextColumnName;
            // Taken before any update runs. It is used later to find and remove the completion
            // entry that carries the previous name.
            var OldExpressionName = SelectedExpression != null ? SelectedExpression.ColumnName : null;
            if (SelectedExpression != null)
            {
                // The selected field is only rewritten when the schema has an "Expression Fields"
                // node, because UpdateSelectedExpressionColumn looks the field up under that node.
                if (_schemaInfoCollection.Any(i => i.ColumnName == "Expression Fields"))
                {
                    await this.UpdateSelectedExpressionColumn(
                        this.FindIsAggregation(this.Model.TextExpression),
                        SelectedExpression.Caption, this.Model.TextExpression, columnName);
                }
            }

            SchemaInfo rootElement = _schemaInfoCollection.FirstOrDefault(i => i.ColumnName == "Expression Fields");

            // The dependents are found by the new name, because the edited field was renamed just
            // above. Each update is awaited in turn before the next one starts.
            foreach (var i in GetSchemaCollection(rootElement, columnName))
            {
                // Each dependent is passed its own name as both caption and new name, so it keeps
                // its name. Its expression is rebuilt from display text that already holds the
                // renamed references.
                await this.UpdateSelectedExpressionColumn(this.FindIsAggregation(i.Expression.DisplayText), i.ColumnName, i.Expression.DisplayText, i.ColumnName);
            }

            // Sets the data source's flag to true whether or not it has an entry yet. A missing
            // key is added, and an existing key is overwritten.
            if (!mainwindow.UpdateExpressionChanges.Keys.Contains(mainwindow.ViewModel.SelectedDataSource))
            {
                mainwindow.UpdateExpressionChanges.Add(mainwindow.ViewModel.SelectedDataSource, true);
            }
            else
            {
                mainwindow.UpdateExpressionChanges[mainwindow.ViewModel.SelectedDataSource] = true;
            }

            // Only runs when no completion entry shows the new name, which is the case after a
            // rename.
            if (CompletionWindow.CompletionList.CompletionData.All(i => i.Content.ToString() != columnName))
            {
                // Columns from every top-level group collect into this one collection, so after
                // the last group it holds all selected columns except byte-array ones.
                ObservableCollection<SchemaInfo> localSchemaInfo = new ObservableCollection<SchemaInfo>();
                foreach (var addedColumn in _schemaInfoCollection.Select(i => i.SchemaInfoCollection))
                {
                    foreach (var addedChild in addedColumn.Where(i => i.IsSelected && i.DataType != "Byte[]").ToList())
                    {
                        if (ConnectionProperties.DataEngine.ConnectionType == ConnectionProviderType.OData)
                        {
                            // For OData, a column with children is replaced by its Dimension
                            // children whose data type is not "object". A column with no children
                            // is added as it is.
                            if (addedChild.SchemaInfoCollection.Count >= 1)
                            {
                                foreach (var childElement in addedChild.SchemaInfoCollection.Where(i => i.ColumnType == FieldType.Dimension && i.DataType.ToLowerInvariant() != "object"))
                                {
                                    localSchemaInfo.Add(childElement);
                                }
                            }
                            else
                            {
                                localSchemaInfo.Add(addedChild);
                            }
                        }
                        else
                        {
                            localSchemaInfo.Add(addedChild);
                        }
                    }

                    // These assignments run once per group with the growing collection. The column
                    // list, the source list and the original column info all end up reflecting
                    // every group.
                    this.ColumnSchemaInformation = localSchemaInfo;
                    this.SourceColumnList.Clear();
                    this.ColumnSchemaInformation.ForEach(this.SourceColumnList.Add);
                    this._originalColumnInfoCollection = localSchemaInfo;
                }

                // The edited field is now found under its new name, because the update above has
                // already renamed it.
                var textData = rootElement.SchemaInfoCollection.FirstOrDefault(i => i.ColumnName == columnName);

                var completionlist = this.CompletionWindow.CompletionList.CompletionData;

                var windowRemoveData =
                    this.CompletionWindow.CompletionList.CompletionData.FirstOrDefault(i => i.Text == OldExpressionName);
                // Swaps the completion entry for the old name with one built from the field's
                // current caption and data type.
                completionlist.Remove(windowRemoveData);

                completionlist.Add(new MyCompletionData(textData.Caption, textData.DataType, this, string.Empty, string.Empty));
                completionlist.AsEnumerable().OrderBy(i => i.Text);
                // Rebuilds the alternation of all column captions from scratch. For captions Sales
                // and Profit it becomes the modified form of Sales, then "|", then the modified
                // form of Profit. Columns with an empty ColumnName are skipped.
                this.regexString = string.Empty;
                foreach (SchemaInfo schemaInfo in ColumnSchemaInformation)
                {
                    if (!string.IsNullOrEmpty(schemaInfo.ColumnName))
                    {
                        this.regexString = this.regexString.Length == 0 ? GetModifedRegexString(schemaInfo.Caption) : this.regexString + "|" + GetModifedRegexString(schemaInfo.Caption);
                    }
                }

                if (regexString.Length != 0)
                {
                    if (this.Model.SyntaxHighlighting != null)
                    {
                        SimpleHighlightingBrush fontColor =
                            new SimpleHighlightingBrush(
                                (System.Windows.Media.Color)
                                System.Windows.Media.ColorConverter.ConvertFromString("#FF31AA04"));
                        HighlightingRule textMarkerToken = new HighlightingRule();
                        textMarkerToken.Color = new HighlightingColor { Foreground = fontColor };
                        // The atomic group sits between word boundaries, so captions match only as
                        // whole words in the editor text. They are drawn in the green brush above.
                        textMarkerToken.Regex = new System.Text.RegularExpressions.Regex(@"\b(?>" + this.regexString + @")\b");
                        // The last rule of the main rule set is removed and the new one is
                        // appended, so the number of rules stays the same.
                        this.Model.SyntaxHighlighting.MainRuleSet.Rules.Remove(
                            this.Model.SyntaxHighlighting.MainRuleSet.Rules.Last());
                        this.Model.SyntaxHighlighting.MainRuleSet.Rules.Add(textMarkerToken);
                    }
                }

                // Reloads the editor so the new completion entries and highlighting take effect.
                this.LoadExpressionEditor(true);
            }
        }

        /// <summary>
        /// Gets schema collection
        /// </summary>
        /// <param name="tempSchema"> SchemaInfo instance</param>
        /// <param name="textColumnName">string values for textColumnName</param>
        /// <returns>list of SchemaInfo values</returns>
        [SuppressMessage("Microsoft.Design", "CA1002: Do not expose generic lists")]
        public static List<SchemaInfo> GetSchemaCollection(SchemaInfo tempSchema, string textColumnName)
        {
            // Returns the transitive dependents of a field. It finds every expression field whose
            // text uses the field, then every field that uses those, and so on. For example, after
            // renaming A, with B = "[A]*2" and C = "[B]+1", the first pass finds B. Scanning for B
            // adds C, and scanning for C adds nothing, so the result is B, C in that order.
            List<SchemaInfo> schemaList = new List<SchemaInfo>();
            List<string> expressionNames = new List<string>();
            tempSchema.SchemaInfoCollection.ForEach(i =>
            {
                // The first pass matches the trimmed name inside brackets, so only real references
                // count.
                if (i.Expression.DisplayText.Contains("[" + textColumnName.Trim() + "]"))
                {
                    expressionNames.Add(i.ColumnName);
                }
            });

            // Count is read on every pass, so names added during the loop are scanned as well.
            // Later passes match the bare name without brackets and skip names already in the
            // list.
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
                // Names are mapped back to their schema entries in the order they were found. This
                // order is the order in which the caller updates them.
                schemaList.Add(tempSchema.SchemaInfoCollection.Find(i => i.ColumnName.Equals(item)));
            }

            return schemaList;
        }

        /// <summary>
        /// Update the selected expression column.
        /// </summary>
        /// <param name="isAggregation">the value indicating whether(true/false) textExpression is Aggregated one.</param>
        /// <param name="captionOfSelectedExpression">Caption of selected expression</param>
        /// <param name="textExpression">Text expression value</param>
        /// <param name="newColumnName">New column name</param>
        /// <returns>return a task</returns>
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        private async Task UpdateSelectedExpressionColumn(bool isAggregation, string captionOfSelectedExpression, string textExpression, string newColumnName)
        {
            // The designer tab for the current data source is found by matching its header against
            // the data source converted to a string.
            var mainWindow = Application.Current.MainWindow as MainWindow;
            var tabDataDesignView =
                mainWindow.DesignerTab.Items.Cast<DashboardApplication.CustomControls.DesignerTabItem>().FirstOrDefault(
                    i => i.Header == Convert.ToString(mainWindow.ViewModel.SelectedDataSource, CultureInfo.InvariantCulture));
            SchemaInfo rootElement = _schemaInfoCollection.FirstOrDefault(j => j.ColumnName == "Expression Fields");
            // The field is looked up by caption under the "Expression Fields" node, and its
            // caption, key and formatted prefix are kept before anything is overwritten.
            this._expressionSchemaInfo = rootElement.SchemaInfoCollection.FirstOrDefault(i => i.Caption == captionOfSelectedExpression);
            // The flag can only move from false to true here, when the expression uses another
            // expression field that is aggregated.
            isAggregation = FindIsAggregation(rootElement, textExpression, isAggregation);
            string oldName = this._expressionSchemaInfo.Caption;
            string columnKey = this._expressionSchemaInfo.Key;
            // The part of the formatted expression before the first "(" is used below to tell
            // whether the new text still contains it.
            string[] selectedExpressionName = this._expressionSchemaInfo.Expression.FormattedExpression.Split('(');

            // When the text still contains that prefix and the name changes, the field's summary
            // type is copied from the report elements that use its current name. Otherwise the
            // data type and column type are derived again.
            if (textExpression.Contains(selectedExpressionName[0]) &&
                this._expressionSchemaInfo.ColumnName != newColumnName)
            {
                if (mainWindow.DashboardDesigner.CurrentDashboardReport != null)
                {
                    // Columns, then rows, then calculations are scanned for every added control.
                    // The last match found sets the summary type.
                    mainWindow.DashboardDesigner.CurrentDashboardReport.AddedControls.Values.ForEach(addedControls =>
                    {
                        var dashboardDataItem = addedControls as DashboardApplication.Modules.Controls.IDashboardDataItem;
                        if (dashboardDataItem != null && dashboardDataItem.DataEngine != null)
                        {
                            foreach (var columns in dashboardDataItem.CurrentDashboardReport.ActiveReport.ColumnElements)
                            {
                                if (columns.ColumnName == this._expressionSchemaInfo.ColumnName)
                                {
                                    this._expressionSchemaInfo.SummaryType = columns.SummaryType;
                                }
                            }

                            foreach (var rows in dashboardDataItem.CurrentDashboardReport.ActiveReport.RowElements)
                            {
                                if (rows.ColumnName == this._expressionSchemaInfo.ColumnName)
                                {
                                    this._expressionSchemaInfo.SummaryType = rows.SummaryType;
                                }
                            }

                            foreach (var calculatedItems in dashboardDataItem.CurrentDashboardReport.ActiveReport.Calculations)
                            {
                                if (calculatedItems.ColumnName == this._expressionSchemaInfo.ColumnName)
                                {
                                    this._expressionSchemaInfo.SummaryType = calculatedItems.SummaryType;
                                }
                            }
                        }
                    });
                }
            }
            else
            {
                this.SetDataTypeAndColumnTypeInSchema(this._expressionSchemaInfo);
            }

            if (this._expressionSchemaInfo != null)
            {
                this._expressionSchemaInfo.Caption = newColumnName;
                this._expressionSchemaInfo.ColumnName = newColumnName;
                // OleDB gets a lower-cased unique name. For example, "Total Sales " becomes "total
                // sales". Other providers keep the trimmed name with its case.
                this._expressionSchemaInfo.UniqueColumnName = ConnectionType != ConnectionProviderType.OleDB
                                                                             ? newColumnName.Trim()
                                                                             : newColumnName.Trim().ToLower(CultureInfo.InvariantCulture);
                this._expressionSchemaInfo.IsAggregation = isAggregation;
                // An aggregated expression always gets the Expression summary type. A field that
                // stops being aggregated falls back from Expression to Sum, and any other summary
                // type is kept.
                if (this._expressionSchemaInfo.IsAggregation)
                {
                    this._expressionSchemaInfo.SummaryType = Syncfusion.Dashboard.Base.Engine.SummaryType.Expression;
                }
                else if (this._expressionSchemaInfo.SummaryType == Syncfusion.Dashboard.Base.Engine.SummaryType.Expression)
                {
                    this._expressionSchemaInfo.SummaryType = Syncfusion.Dashboard.Base.Engine.SummaryType.Sum;
                }

                // The key is regenerated from the new trimmed name. The old key is kept in
                // columnKey so UpdateExpressionColumn can match the previous entry.
                this._expressionSchemaInfo.Key = this.GetExpressionSchemaKey(newColumnName.Trim());
                this._expressionSchemaInfo.ColumnName = newColumnName;
                // The generator's connection settings are set before it builds either expression
                // string below.
                this.ExpressionStringGeneration.ConnectionType = this.ConnectionType;
                this.ExpressionStringGeneration.OdbcDbmsServerType = this._odbcDbmsServerType;
                this._expressionSchemaInfo.Expression.DisplayText = textExpression;
                this._expressionSchemaInfo.Expression.UserFormattedExpression = this._userExpression;
                this._expressionSchemaInfo.Expression.UserFunctionType = this._userFnType;
                this._expressionSchemaInfo.Expression.IsBlending = this.IsBlendingExpression;
                this._expressionSchemaInfo.Expression.BlendingDataSources = this.DatasourceListForBlending;

                for (int i = 0; i < rootElement.SchemaInfoCollection.Count; i++)
                {
                    // References are matched and replaced with brackets, so only whole
                    // references to the old name are rewritten.
                    if (rootElement.SchemaInfoCollection[i].Expression.DisplayText.Contains("[" + oldName.Trim() + "]"))
                    {
                        string value = rootElement.SchemaInfoCollection[i].Expression.DisplayText.Replace("[" + oldName.Trim() + "]", "[" + newColumnName.Trim() + "]");
                        rootElement.SchemaInfoCollection[i].Expression.DisplayText = value;
                        // A dependent's stored Expression is set to its raw display text here. The
                        // caller rebuilds it later through this same method.
                        rootElement.SchemaInfoCollection[i].Expression.Expression = value;
                    }
                }

                // The plain expression is built with the false flag. The formatted one is built
                // further down with true. Blending expressions are resolved against the blending
                // schema instead of the main one.
                this._expressionSchemaInfo.Expression.Expression = this.ExpressionStringGeneration.MultipleTableExpressionFormat(this.IsBlendingExpression ? this.TempSchemaForBlending : this._schemaInfoCollection, textExpression, false, this._originalColumnInfoCollection);
                this._expressionSchemaInfo.Expression.IsUserFilter = this._isUserFilter;
                if (this._expressionSchemaInfo.Expression.DashboardParameter != null)
                {
                    // Parameter references are cleared before they are collected again, so
                    // parameters no longer used in the expression drop out.
                    this._expressionSchemaInfo.Expression.DashboardParameter.Clear();
                }

                if (this._isDashboardParameter)
                {
                    this.GetUsedParameterIDInExpressionColumns();
                }

                this._expressionSchemaInfo.Expression.IsDashboardParameter = this._isDashboardParameter;
                // The engine gets the current dashboard parameters before the formatted expression
                // is built, because that build may resolve them.
                this.ExpressionStringGeneration.DataEngine.DashboardParameters = this.DashboardParameters;
                this._expressionSchemaInfo.Expression.FormattedExpression = this.ExpressionStringGeneration.MultipleTableExpressionFormat(this.IsBlendingExpression ? this.TempSchemaForBlending : this._schemaInfoCollection, textExpression, true, this._originalColumnInfoCollection);
                // Passes the old name and key so the stored column can be found and replaced under
                // its new name.
                await this.UpdateExpressionColumn(this._expressionSchemaInfo, isAggregation, newColumnName, oldName, columnKey);

                if (ConnectionType == ConnectionProviderType.OData)
                {
                    // Get all the dependent column names to referesh
                    this._expressionSchemaInfo.Expression.ColumnNames.Clear();
                    // OData keeps the list of columns the expression depends on. It is rebuilt
                    // from the field's expression text.
                    this._expressionSchemaInfo.Expression.ColumnNames.AddRange(this.GetColumnNames(textExpression));
                }

                var designView = mainWindow.DesignerTab.SelectedContent as DashboardApplication.DataConnection.Views.DataDesignView;
                // Initial filters are renamed only when the open design view is editing them.
                if (designView != null && designView.ViewModel.IsEditedInitialFilter)
                {
                    UpdateInitialFilterList(newColumnName, oldName);
                }

                if (tabDataDesignView != null)
                {
                    // The design view for this data source receives the updated schema collection,
                    // so its field list shows the new name.
                    if ((tabDataDesignView.Content as DashboardApplication.DataConnection.Views.DataDesignView) != null && (tabDataDesignView.Content as DashboardApplication.DataConnection.Views.DataDesignView).ViewModel != null)
                    {
                        (tabDataDesignView.Content as DashboardApplication.DataConnection.Views.DataDesignView).ViewModel.SchemaInfoCollectionDetails = this._schemaInfoCollection;
                    }
                }
            }
        }

        /// <summary>
        /// Update the initial filter list.
        /// </summary>
        /// <param name="newColumnName">New column name</param>
        /// <param name="oldColumnName">Old column name</param>
        private static void UpdateInitialFilterList(string newColumnName, string oldColumnName)
        {
            foreach (var item in ((Application.Current.MainWindow as MainWindow).DesignerTab.SelectedContent
                as DashboardApplication.DataConnection.Views.DataDesignView).ViewModel.InitialFilterList)
            {
                // Filters are matched on their unique column name against the old caption.
                // Matching filters take the new name as their unique name, caption and column
                // name.
                if (item.ColumnInfo.UniqueColumnName == oldColumnName)
                {
                    item.ColumnInfo.UniqueColumnName = newColumnName;
                    item.ColumnInfo.Caption = newColumnName;
                    item.ColumnInfo.ColumnName = newColumnName;
                }
            }
        }

        /// <summary>
        /// Method to find isAggregation
        /// </summary>
        /// <param name="textExpression">Text Expression</param>
        /// <returns>true or false</returns>
        private bool FindIsAggregation(string textExpression)
        {
            // The expression is upper-cased with the invariant culture before each listed name
            // plus "(" is searched. For example, "sum([Sales])" counts as aggregated if the list
            // holds "SUM". The first match returns true.
            foreach (var Aggregation in this._aggregation)
            {
                if (textExpression.ToUpper(CultureInfo.InvariantCulture).Contains(Aggregation + "("))
                {
                    return true;
                }
            }

            return false;
        }

        #endregion

        /// <summary>
        /// Method used to find the aggregation fields for the calculated field.
        /// </summary>
        /// <param name="schema">instance of schema</param>
        /// <param name="expression">expression value</param>
        /// <param name="isAggregation">boolean value for IsAggregation</param>
        /// <returns>returns the aggregation value</returns>
        public static bool FindIsAggregation(SchemaInfo schema, string expression, bool isAggregation)
        {
            // Collects every expression field whose name appears anywhere in the expression text
            // as a substring.
            List<SchemaInfo> findList = schema.SchemaInfoCollection.FindAll(i => expression.Contains(i.ColumnName));
            // With no referenced fields, or none of them aggregated, the caller's flag is returned
            // as it is. The result works out to the incoming flag or true when any referenced
            // field is aggregated.
            if (findList.Count == 0)
            {
                return isAggregation;
            }
            bool isAggregationFindInCollection = findList.Any(i => i.IsAggregation);
            if (!isAggregationFindInCollection)
            {
                return isAggregation;
            }
            else
            {
                return isAggregationFindInCollection;
            }
        }
    }
}
