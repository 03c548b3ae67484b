/*
 * Checks calculated-field expressions and turns the user's text into a new expression column.
 * CreateExpression hands off to CreateExpressionAsync, which validates the text and then calls
 * OnExpressionColumnAdded. That method builds a SchemaInfo, formats its expression through
 * ExpressionStringGeneration, and files it under the "Expression Fields" group node in
 * _schemaInfoCollection and in the open data design tab. IsValidBlendingExpressionColumn
 * separately rejects expressions whose aggregated parts draw on more than one data source. Several
 * methods read _originalColumnInfoCollection[0], so that collection must hold a column whose
 * Parent is set. Defining CODE_ANALYSIS keeps the SuppressMessage attributes below, since that
 * attribute is conditional on this symbol.
 */
#define CODE_ANALYSIS
namespace DashboardApplication.DataConnection.ViewModel
{
    using DashboardApplication.Localization;
    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Data.Odbc;
    using System.Data.SqlClient;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.ServiceModel;
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Input;
    using DashboardApplication.CustomControls;
    using DashboardApplication.DataConnection.Model;
    using DashboardApplication.DataConnection.Views;
    using DashboardApplication.DesignLayout;
    using DashboardApplication.ViewModel;
    using Syncfusion.Dashboard.Base;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Base.Serialization;
    using Prism.Events;
    using DashboardApplication.DesignerLogManager;
    using System.Threading.Tasks;

    /// <summary>
    /// Class CalculatedFieldViewModel.
    /// </summary>
    public partial class CalculatedFieldViewModel : ViewModelBase
    {
        /// <summary>
        /// Determines whether the blending expression column is valid.
        /// </summary>
        /// <returns><c>true</c> if no aggregated part of the expression uses more than one data source; otherwise, <c>false</c>.</returns>
        public bool IsValidBlendingExpressionColumn()
        {
            // Works on the Clone() result of each engine in
            // DataSourceWizardViewModel.RdbDictionary, because the loops below overwrite each
            // column's Expression.Expression.
            List<RelationalEngine> RelationalEngineCollection = new List<RelationalEngine>();
            RelationalEngineCollection.AddRange(DataSourceWizardViewModel.RdbDictionary.Values.Select(j => j.DataEngine.Clone() as RelationalEngine));
           
            // Collects the names of the data sources whose columns the expression touches; it is
            // cleared per engine and again per aggregated part, so only the last phase decides the
            // result.
            var datasourceList = new List<string>();

            // Holds the parent keys already counted, so several columns of one table add their
            // data source only once.
            var expressionKey = new List<string>();

            // Uses the blending schema when IsBlendingExpression is set, otherwise the normal
            // schema; the true flag is the same one OnExpressionColumnAdded uses when it builds
            // FormattedExpression.
            string expression = ExpressionStringGeneration.MultipleTableExpressionFormat(IsBlendingExpression ? TempSchemaForBlending : _schemaInfoCollection, Model.TextExpression, true, this._originalColumnInfoCollection);

            // Maps a placeholder such as a column name or "#unique#" token to the text that
            // replaced it; Dictionary.Add throws if the same key is added twice.
            var columnMapping = new Dictionary<string, string>();

            var columnSchemaCollection = new List<string>();

            var measureCollection = new List<string>();

            String defaultText = "\u007F";

            // A single working copy that every engine pass keeps rewriting, so each engine sees
            // the text as the earlier engines left it.
            string tempExpression = expression;

            #region Aggreagtion Match
            Match match = null;
            // For each engine: substitute column captions, strip recognised aggregate sub-selects,
            // decorate captions with unique-name tokens, restore mapped captions, and rewrite
            // GROUP BY references.
            RelationalEngineCollection.ForEach(j =>
            {
                datasourceList.Clear();

                expressionKey.Clear();

                // The full pass over all columns in the inner ForEach runs once for every column
                // index, so it is repeated Count times.
                for (int index = 0; index <= j.ColumnSchemaCollection.Count - 1; index++)
                {
                    if (index < j.ColumnSchemaCollection.Count)
                    j.ColumnSchemaCollection.ForEach(i =>
                    {
                        string key = i.Parent.Key;

                        // Resets the column's expression to its plain name before
                        // SchemaColumnCollection and the caption replacement rebuild it, so
                        // earlier passes do not pile up.
                        i.Expression.Expression = i.ColumnName;

                        this.SchemaColumnCollection(i, j.ColumnSchemaCollection);

                        i.Expression.Expression = i.Expression.Expression.
                            Replace("[" + i.Caption + "]", ExpressionStringGeneration.MultipleTableExpressionFormat(IsBlendingExpression ? TempSchemaForBlending : _schemaInfoCollection, "[" + i.Caption + "]", true, this._originalColumnInfoCollection));

                        // The key of the first original column's parent, used as the table prefix
                        // in display names and to decide whether parent keys are tracked.
                        string tempKey = this._originalColumnInfoCollection[0].Parent.Key;

                        // Only columns whose "[Caption]" still appears in the working text take
                        // part.
                        if (tempExpression.Contains("[" + i.Caption + "]"))
                        {
                            // With an empty tempKey, parent keys are not tracked and every
                            // matching keyed column may add its data source.
                            bool isKeyAvailable = true;
                            if (!string.IsNullOrEmpty(tempKey))
                                if (!expressionKey.Contains(key))
                                {
                                    expressionKey.Add(key);
                                }
                                else isKeyAvailable = false;
                            if (!string.IsNullOrEmpty(i.Key) && isKeyAvailable)
                                if (!datasourceList.Contains(j.DataSourceName))
                                    datasourceList.Add(j.DataSourceName);

                            // Aggregated columns either keep the expression text or are recorded
                            // in columnMapping; other columns are checked for use inside a GROUP
                            // BY.
                            if (i.IsAggregation)
                            {
                                var name = i.ColumnName;

                                // Columns whose name contains "Field" are replaced inline; for the
                                // others, the name-to-expression pair is stored so it can be
                                // reversed later.
                                if (name.Contains("Field"))
                                {
                                    if (tempExpression.Contains("[" + i.Caption + "]"))
                                    {
                                        tempExpression = tempExpression.Replace("[" + i.Caption + "]", i.Expression.Expression);
                                    }
                                    else
                                    {
                                        // Builds the "#unique#" token form used by the regexes
                                        // below when the caption is no longer present.
                                        name = "#" + i.UniqueColumnName + "#";

                                        string displayColumnName = tempKey + "." + "[" + i.Caption + "]" + "#" + i.UniqueColumnName + "#";

                                        if (displayColumnName != defaultText)
                                            defaultText = displayColumnName;
                                    }
                                }
                                else
                                {
                                    // Records, for example, "Sales" -> the formatted Sales
                                    // expression; adding the same column name twice would throw.
                                    columnMapping.Add(name, i.Expression.Expression);

                                    name = i.Expression.Expression;
                                }


                                tempExpression = tempExpression.Replace("[" + i.Caption + "]", name);
                            }
                            else
                            {
                                // A plain column used inside a group sets ErrorText but does not
                                // stop the scan; the return value is decided only by the
                                // data-source count below.
                                if (IsExpressionInsideGroup(i.Expression.Expression))
                                {
                                    ErrorText = ResourceWrapper.ExpressionInvalidGroupByClauseErrorMessage;
                                }

                                if (tempExpression.Contains("[" + i.Caption + "]"))
                                {
                                    tempExpression = tempExpression.Replace("[" + i.Caption + "]", i.Expression.Expression);
                                }
                                else
                                {
                                    string displayColumnName = tempKey + "." + "[" + i.Caption + "]" + "#" + i.UniqueColumnName + "#";

                                    if (displayColumnName != defaultText)
                                        defaultText = displayColumnName;
                                }
                            }
                        }
                    });
                }

                #region AggregatePattern Match
                // Matches a SELECT with an aggregate function, followed by one or more ",
                // key.caption#unique#" items, FROM key.table, and GROUP BY items of the same
                // shape.
                var aggregateregEx = new Regex(@"(?s)\s*(SELECT\s+COUNT|SELECT\s+SUM|SELECT\s+AVG|SELECT\s+MIN|SELECT\s+MAX|SELECT\s+COUNT_STAR|SELECT\s+MIN)(.*?)(,\s+([A-Za-z0-9-\$\^]+)\.(.*)\#(.*)\#){1,}(\s+|)FROM\s+([A-Za-z0-9-\$\^]+)\.([A-Za-z0-9-\$\^]+)\s+GROUP BY(\s+([A-Za-z0-9-\$\^]+)\.(.*)\#(.*)\#){1,}");

                match = aggregateregEx.Match(tempExpression);

                if (match.Success)
                {
                    // Acts only when this engine has a column whose name is the key from group 4
                    // followed by "Field".
                    if (j.ColumnSchemaCollection.Any(k => k.ColumnName == match.Groups[4].Value + "Field"))
                    {

                        // Removes a span that starts two characters before the match; its length
                        // adds the first parent key's length and the lengths of group 7 (the
                        // whitespace before FROM) and group 9 (the table name) to fixed counts.
                        // The next line then cuts off everything from the match index to the end.
                        tempExpression = tempExpression.Remove(match.Index - 2, 10 + _originalColumnInfoCollection[0].Parent.Key.Length + 5 + match.Groups[7].Value.Length + 2 + 1 + match.Groups[9].Value.Length);

                        tempExpression = tempExpression.Remove(match.Index, tempExpression.Length - match.Index);
                    }
                }
                #endregion

                #region DefaultText Match

                // Finds ", key.caption#unique#" items; group 1 is the whole item, group 2 the key,
                // group 3 the caption and group 4 the unique name of the last repetition matched.
                var defaultTextregEx = new Regex(@"(?s)(,\s+([A-Za-z0-9-\$\^]+)\.(.*)\#(.*)\#){1,}");

                MatchCollection matchCollection = defaultTextregEx.Matches(tempExpression);

                // The display text is rebuilt from the user's original text on every engine pass,
                // so values set during the column scan above are discarded here.
                defaultText = Model.TextExpression;

                foreach (Match m in matchCollection)
                {
                    if (!m.Success) continue;

                    // Only items whose unique name belongs to this engine's columns are handled.
                    if (j.ColumnSchemaCollection.Any(k => k.UniqueColumnName == m.Groups[4].Value))
                    {
                        if (tempExpression.Contains("#" + m.Groups[4].Value + "#"))
                        {
                            // Skips items whose "item#unique#" form is already a mapping value, so
                            // an item is decorated only once.
                            var mapping = columnMapping.Values.Any(k => k == m.Groups[1].Value + "#" + m.Groups[4].Value + "#");

                            if (!mapping)
                            {
                                var mapperColumns = columnMapping.Values.Any(k => k.StartsWith(m.Groups[1].Value));

                                // If any mapping value starts with the item text, the column is
                                // treated as already aggregated; otherwise it is wrapped in SUM.
                                string aggregateFunction = mapperColumns ? "" : "SUM";

                                var name = "#" + m.Groups[4].Value + "#";

                                if (defaultText.Contains("[" + m.Groups[3].Value + "]"))
                                {
                                    if (aggregateFunction == "")
                                    {
                                        // For example, "[Sales]" becomes "[Sales]#Sales1#" when
                                        // the unique name is Sales1.
                                        defaultText = defaultText.Replace("[" + m.Groups[3].Value + "]", "[" + m.Groups[3].Value + "]" + name);
                                    }
                                    else
                                    {
                                        var currencyColumns = tempExpression.Contains("#" + m.Groups[4].Value + "#");

                                        if (currencyColumns)
                                        {
                                            // For example, "[Sales]" becomes
                                            // "SUM([Sales]#Sales1#)".
                                            defaultText = defaultText.Replace("[" + m.Groups[3].Value + "]", aggregateFunction + "(" + "[" + m.Groups[3].Value + "]" + name + ")");
                                        }
                                    }
                                }
                                else
                                {
                                    // When the caption is not in the display text, a bare
                                    // "#unique#" token that is a mapping key is prefixed with the
                                    // item text instead.
                                    var dbMapping = columnMapping.Keys.Any(k => k == name);

                                    if (dbMapping)
                                    {
                                        defaultText = defaultText.Replace(name, m.Groups[1].Value + name);
                                    }
                                }
                                // Stores "#unique#" -> item text plus "#unique#"; the GROUP BY
                                // step below looks this value up and replaces it.
                                columnMapping.Add("#" + m.Groups[4].Value + "#", m.Groups[1].Value + "#" + m.Groups[4].Value + "#");

                            }
                        }
                    }
                }
                #endregion

                // Puts "[Caption]" back wherever a column expression that is also a mapping value
                // still appears, undoing the earlier inline substitution for mapped columns.
                for (int index = 0; index <= j.ColumnSchemaCollection.Count - 1; index++)
                {
                    if (index < j.ColumnSchemaCollection.Count)
                        j.ColumnSchemaCollection.ForEach(i =>
                        {
                            if (tempExpression.Contains(i.Expression.Expression) && columnMapping.Values.Any(k => k == i.Expression.Expression))
                            {
                                tempExpression = tempExpression.Replace(i.Expression.Expression, "[" + i.Caption + "]");
                            }
                        });
                }

                #region GroupBy Match
                // Matches "GROUP BY key.caption#unique#" runs, with the same group layout as the
                // item regex but without the leading comma.
                var groupBregEx = new Regex(@"(?s)GROUP BY\s+(([A-Za-z0-9-\$\^]+)\.(.*)\#(.*)\#){1,}");

                MatchCollection groupBmatch = groupBregEx.Matches(tempExpression);

                string groupbyExpression = string.Empty;

                foreach (Match m in groupBmatch)
                {
                    if (j.ColumnSchemaCollection.Any(k => k.UniqueColumnName == m.Groups[4].Value))
                    {
                        string key = m.Groups[2].Value;

                        // For keys containing "suffix", the key is split on ':' and a qualified
                        // reference built from the database name and the third and first parts is
                        // stripped; such keys need at least three colon-separated parts.
                        if (key.Contains("suffix"))
                        {
                            var mapper = "." + j.DataBaseName + "." + key.Split(':')[2] + ".[" + key.Split(':')[0] + "M" + "]";

                            if (tempExpression.Contains(mapper))
                            {
                                tempExpression = tempExpression.Replace(mapper, "");
                            }
                        }

                        if (tempExpression.Contains("#" + m.Groups[4].Value + "#"))
                        {
                            var name = "#" + m.Groups[4].Value + "#";

                            // Formats the caption with the false flag, the same form
                            // OnExpressionColumnAdded stores in Expression.Expression.
                            groupbyExpression = ExpressionStringGeneration.MultipleTableExpressionFormat(IsBlendingExpression ? TempSchemaForBlending : _schemaInfoCollection, m.Groups[3].Value, false, this._originalColumnInfoCollection);

                            // Rewriting is skipped when the result equals the first original
                            // column's expression.
                            if (groupbyExpression != _originalColumnInfoCollection[0].Expression.Expression)
                            {
                                var dbMapping = columnMapping.Keys.Any(k => k == name);

                                if (dbMapping)
                                {
                                    var mapping = columnMapping.FirstOrDefault(k => k.Key == name);

                                    // Replaces the value stored for this "#unique#" token with the
                                    // formatted GROUP BY expression.
                                    tempExpression = tempExpression.Replace(mapping.Value, groupbyExpression);
                                }
                            }
                        }
                    }
                }
                #endregion
            });

            #region AggregationExpression

            #region Aggreagtion Extraction

            // Gathers every aggregate-function call found in the rewritten text, one search per
            // entry in _aggregation; null results are dropped.
            var aggregatedList = new List<string>();

            _aggregation.ForEach(j =>
            {
                var data = ExtractExpressionFunction(tempExpression, j);

                aggregatedList.AddRange(data.Where(k => k != null));
            });

            #endregion

            foreach (var i in aggregatedList)
            {
                string newAggregateExpression = i;

                // Puts the original text back into each aggregated part by applying the mappings
                // in the reverse of the dictionary's enumeration order.
                foreach (var j in columnMapping.Reverse())
                {
                    newAggregateExpression = newAggregateExpression.Replace(j.Key, j.Value);
                }

                datasourceList.Clear();

                expressionKey.Clear();

                // Counts how many data sources have a column whose expression occurs in this
                // aggregated part, once per parent key.
                RelationalEngineCollection.ForEach(j =>
                {
                    for (int index = 0; index <= j.ColumnSchemaCollection.Count - 1; index++)
                    {
                        if (index < j.ColumnSchemaCollection.Count)
                            j.ColumnSchemaCollection.ForEach(k =>
                        {
                            var key = k.Parent.Key;

                            var tempKey = this._originalColumnInfoCollection[0].Parent.Key;

                            // A column counts only if its expression text occurs in the part, its
                            // parent key has not been seen, and the first original column's parent
                            // key is not null.
                            if (newAggregateExpression.Contains(k.Expression.Expression) && !expressionKey.Contains(key) && tempKey != null)
                            {
                                expressionKey.Add(key);
                                if (k.Key != null)
                                    if (!datasourceList.Contains(j.DataSourceName))
                                        datasourceList.Add(j.DataSourceName);
                            }

                        });
                    }
                });

                // An aggregate that mixes columns from two or more data sources is rejected at
                // once, and the error text is set.
                if (datasourceList.Count > 1)
                {
                    ErrorText = ResourceWrapper.AggregatedExpressionInvalidErrorMessage;

                    return false;
                }
            }

            #endregion

            #endregion

            // Reached when there are no aggregated parts or each of them uses at most one data
            // source.
            return true;
        }

        /// <summary>
        /// Creates the expression.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private async void CreateExpression(object parameter)
        {
            // As an async void method, this lets a command handler start the work without awaiting
            // it; an exception that escapes CreateExpressionAsync would be raised on the
            // synchronization context instead of being returned.
            await this.CreateExpressionAsync(parameter);
        }

        /// <summary>
        /// Creates the expression.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        private async Task CreateExpressionAsync(object parameter)
        {
            // Logs the expression text and name only when debug logging is enabled; the trims here
            // do not change the model.
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                EventLogger.ParameterDictionary.Add("Expression ", Model.TextExpression.Trim());
                EventLogger.ParameterDictionary.Add("Expression Name", Model.TextColumnName.Trim());
                EventLogger.LogEvent("Expression Created", EventLogger.Module.ExpressionEditor);
            }

            // The summary-row editor takes its own update path and skips validation and column
            // creation.
            if (IsFromSummaryRowEditorWindow)
            {
                this.UpdateSummaryRowInfoExpression();
            }
            else
            {
                // An empty or null message means the expression passed validation.
                string errorMessage = await IsValidExpression(this.Model.TextExpression);

                if (string.IsNullOrEmpty(errorMessage))
                {
                    // The expression and name are trimmed only after validation, so
                    // OnExpressionColumnAdded works with trimmed values.
                    this.Model.TextExpression = this.Model.TextExpression.Trim();

                    this.Model.TextColumnName = this.Model.TextColumnName.Trim();
                    try
                    {
                        // Builds the new expression column first; SelectedExpression is then set
                        // to the SchemaInfo that method stored in _expressionSchemaInfo.
                        this.OnExpressionColumnAdded();
                        this.SelectedExpression = this._expressionSchemaInfo;
                        #region EventAggregator
                        // Tells subscribers an expression was added before the expression list and
                        // column schemas are regenerated.
                        _eventAggregator.GetEvent<ExpressionAddedEvents>().Publish(new EventArgs());
                        #endregion
                        #region GenerateColumn
                        this.GenerateExpressionList();

                        this.GenerateColumnSchemas();
                        #endregion
                        // After a successful add, saving is disabled and update and delete become
                        // available for the new column.
                        this.Model.EnableSaveButton = false;

                        this.UpdateButtonVisibility = Visibility.Visible;

                        this.EnableDeleteButton = true;

                        this.ClearErrorWithoutValidation();
                    }
                    catch (Exception ex)
                    {
                        ExceptionLog.WriteExceptionLog(ex);

                        // For the SQLite-style providers listed, this exact driver message is
                        // shown as the invalid-float-data alert; other failures fall through to
                        // the branches below.
                        if ((this.ConnectionType == ConnectionProviderType.SQLITE || this.ConnectionType == ConnectionProviderType.Teeda || this.ConnectionType == ConnectionProviderType.CSV || this.ConnectionType == ConnectionProviderType.SFCLOOKUP || this.ConnectionType == ConnectionProviderType.SQLObject) && ex.Message == "SQL logic error or missing database\r\nDomain error")
                        {
                            AlertBox.Show(ResourceWrapper.ExpressionInvalidFloatData, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        else if (this.ConnectionType == ConnectionProviderType.OdbcAnsiSQL && !IsExtractMode)
                        {
                            // ODBC ANSI SQL outside extract mode gets a composed message: the
                            // unsupported-expression text, the error details with the exception
                            // message, and guidance on valid expressions.
                            string errorMsg = ResourceWrapper.OdbcAnsiSqlUnsupportedExpression + "\n\n" + ResourceWrapper.OdbcAnsiSqlErrorInformation + "\n" + "\t" + ex.Message + "\n\n" + ResourceWrapper.OdbcAnsiSqlValidExpression;
                            AlertBox.Show(errorMsg, MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        else
                        {
                            AlertBox.Show(ex.Message, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }

                    // Reset whenever validation passed, even if building the column failed and was
                    // caught above.
                    this.CloseCommand = false;
                }
                else if (this.ConnectionType == ConnectionProviderType.OdbcAnsiSQL && !IsExtractMode)
                {
                    // Validation failures for ODBC ANSI SQL outside extract mode are explained the
                    // same way, using the validation message.
                    string errorMsg = ResourceWrapper.OdbcAnsiSqlUnsupportedExpression + "\n\n" + ResourceWrapper.OdbcAnsiSqlErrorInformation + "\n" + "\t" + errorMessage + "\n\n" + ResourceWrapper.OdbcAnsiSqlValidExpression;
                    AlertBox.Show(errorMsg, MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else if (errorMessage.Contains("is invalid in the select list because it is not contained in either an aggregate function or the GROUP BY clause"))
                {
                    AlertBox.Show(ResourceWrapper.ExpressionValidatedErrorMessage, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else if (errorMessage.Equals("Incorrect syntax near ','."))
                {
                    AlertBox.Show(ResourceWrapper.InvalidExpression, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Information);
                }
                else
                {
                    AlertBox.Show(errorMessage, ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }

        }

        /// <summary>
        /// Gets the expression count.
        /// </summary>
        /// <param name="schemaInfoCollection">The schema information collection.</param>
        /// <returns>Int , stroes the expression schema's valid count.</returns>
        [SuppressMessage("Microsoft.Design", "CA1002: Do not expose generic lists")]
        public static int GetExpressionCount(List<SchemaInfo> schemaInfoCollection)
        {
            // Looks for the "Expression Fields" group node; if there is none, the loop below never
            // runs and the result is 1.
            SchemaInfo expressionSchemaInfo = schemaInfoCollection.FirstOrDefault(i => i.ColumnName == "Expression Fields");

            if (expressionSchemaInfo != null && expressionSchemaInfo.SchemaInfoCollection.Count == 0)
                return 1;

            // Returns the smallest n from 1 up for which no child has the key "Expression" + n.
            // For example, children Expression1 and Expression2 give 3, and children Expression1
            // and Expression3 give 2.
            int expressionCount = 1;

            while (expressionSchemaInfo != null && expressionSchemaInfo.SchemaInfoCollection.Any(x => x.Key.ToString() == "Expression" + expressionCount))
            {
                expressionCount++;
            }
            return expressionCount;
        }

        /// <summary>
        /// Call this function if expression column added
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        private void OnExpressionColumnAdded()
        {
            // Requires the application's main window to be a MainWindow; the tab whose header
            // equals the selected data source is the one updated at the end.
            MainWindow mainWindow = Application.Current.MainWindow as MainWindow;

            DesignerTabItem regTabItem = mainWindow.DesignerTab.Items.Cast<DesignerTabItem>().FirstOrDefault(i => (i.Header == Convert.ToString(mainWindow.ViewModel.SelectedDataSource, CultureInfo.InvariantCulture)));

            string dataSourceName = string.Empty;

            // When a data design view is active and the data source list has no selection, that
            // view's data source is selected and used as the new column's DataSourceName.
            if (mainWindow.DesignerTab.SelectedContent is DataDesignView)
            {
                DataDesignView dataView = mainWindow.DesignerTab.SelectedContent as DataDesignView;

                DataSourceContainer dataSourceContainer = mainWindow.DesignerTab.DataSourceContainer;

                if (dataSourceContainer.AddedDataSourceList != null && dataSourceContainer.AddedDataSourceList.SelectedItem == null)
                {
                    dataSourceContainer.AddedDataSourceList.SelectedItem = dataView.ViewModel.DataSourceName;
                    dataSourceName = dataView.ViewModel.DataSourceName;
                }
            }

            int expressionCount = GetExpressionCount(this._schemaInfoCollection);

            // Google Analytics columns are built as measures without blending data or aggregation
            // detection; other providers get Undefined column type, blending info and aggregation
            // detection.
            if (ConnectionType != ConnectionProviderType.GoogleAnalytics)
            {
                // MySQL columns get a lower-cased unique name; the key comes from
                // GetExpressionSchemaKey, which quotes it for the provider.
                this._expressionSchemaInfo = new SchemaInfo
                    {
                        DataType = "numeric",

                        IsExpression = true,

                        ColumnName = this.Model.TextColumnName.Trim(),

                        Caption = this.Model.TextColumnName.Trim(),

                        UniqueColumnName = ConnectionType == ConnectionProviderType.MYSQL ? this.Model.TextColumnName.Trim().ToLower(CultureInfo.InvariantCulture) : this.Model.TextColumnName.Trim(),

                        Key = this.GetExpressionSchemaKey(this.Model.TextColumnName.Trim()),

                        TreeNodeType = NodeType.Column,

                        TableName = this._originalColumnInfoCollection[0].Parent.ColumnName,

                        Expression =
                            {
                                Expression = this.Model.TextExpression,
                                DisplayText = this.Model.TextExpression.Trim(),
                                IsUserFilter = _isUserFilter,
                                IsBlending = IsBlendingExpression,
                                BlendingDataSources = DatasourceListForBlending
                            },

                        IsSelected = true,

                        ColumnType = FieldType.Undefined,

                        DataSourceName = string.IsNullOrEmpty(dataSourceName) ? mainWindow.ViewModel.SelectedDataSource : dataSourceName
                    };

                // An aggregated expression defaults to Sum; otherwise only a Sum summary is
                // cleared to None, and any other summary type is kept.
                this._expressionSchemaInfo.IsAggregation = this.FindIsAggregation(this.Model.TextExpression);
                if (this._expressionSchemaInfo.IsAggregation)
                    this._expressionSchemaInfo.SummaryType = SummaryType.Sum;
                else
                {
                    if (this._expressionSchemaInfo.SummaryType == SummaryType.Sum)
                        this._expressionSchemaInfo.SummaryType = SummaryType.None;
                }
                // Sets the data type and column type after the SchemaInfo is built.
                SetDataTypeAndColumnTypeInSchema(this._expressionSchemaInfo);

            }
            else
            {
                this._expressionSchemaInfo = new SchemaInfo
                {
                    DataType = "numeric",

                    IsExpression = true,

                    ColumnName = this.Model.TextColumnName.Trim(),

                    Caption = this.Model.TextColumnName.Trim(),

                    UniqueColumnName = ConnectionType == ConnectionProviderType.MYSQL ? this.Model.TextColumnName.Trim().ToLower(CultureInfo.InvariantCulture) : this.Model.TextColumnName.Trim(),

                    Key = this.GetExpressionSchemaKey(this.Model.TextColumnName.Trim()),

                    TreeNodeType = NodeType.Column,

                    TableName = this._originalColumnInfoCollection[0].Parent.ColumnName,

                    Expression =
                    {
                        Expression = this.Model.TextExpression,
                        DisplayText = this.Model.TextExpression.Trim(),
                        IsUserFilter = _isUserFilter,
                    },

                    IsSelected = true,

                    ColumnType = FieldType.Measure,

                    DataSourceName = string.IsNullOrEmpty(dataSourceName) ? mainWindow.ViewModel.SelectedDataSource : dataSourceName
                };
            }

            // The user-formatted text and function type are copied onto the expression whatever
            // the provider.
            this._expressionSchemaInfo.Expression.UserFormattedExpression = _userExpression;

            this._expressionSchemaInfo.Expression.UserFunctionType = _userFnType;

            this._expressionSchemaInfo.Expression.DashboardParameter = new System.Collections.ObjectModel.ObservableCollection<string>();

            // Records the IDs of the dashboard parameters the display text refers to.
            if (this._isDashboardParameter)
                GetUsedParameterIDInExpressionColumns();

            this._expressionSchemaInfo.Expression.IsDashboardParameter = this._isDashboardParameter;

            // Hands the current dashboard parameters to the engine before formatting, so parameter
            // references can be resolved.
            this.ExpressionStringGeneration.DataEngine.DashboardParameters = DashboardParameters;
           
            // FormattedExpression must be built here from the raw text, because the line after the
            // Google Analytics block overwrites Expression.Expression with the false-flag format.
            this._expressionSchemaInfo.Expression.FormattedExpression = this.ExpressionStringGeneration.MultipleTableExpressionFormat(IsBlendingExpression ? TempSchemaForBlending : this._schemaInfoCollection, this._expressionSchemaInfo.Expression.Expression, true, this._originalColumnInfoCollection);

            if (ConnectionType == ConnectionProviderType.GoogleAnalytics)
            {
                _expressionSchemaInfo.Expression.ColumnNames.Clear();
                // For Google Analytics, the underlying column names are resolved from the
                // untouched model text.
                _expressionSchemaInfo.Expression.ColumnNames.AddRange(GetColumnNames(Model.TextExpression));
            }

            this._expressionSchemaInfo.Expression.Expression = this.ExpressionStringGeneration.MultipleTableExpressionFormat(IsBlendingExpression ? TempSchemaForBlending : this._schemaInfoCollection, this._expressionSchemaInfo.Expression.Expression, false, this._originalColumnInfoCollection);

            SchemaInfo tempSchemaInfo = new SchemaInfo();

            // If the group node exists, it is cloned, the original is removed from the schema
            // collection and from the tab's details, and the clone becomes the new column's
            // parent, so the group is replaced instead of duplicated.
            if (_schemaInfoCollection.Any(i => i.ColumnName == "Expression Fields"))
            {
                tempSchemaInfo = this._schemaInfoCollection.FirstOrDefault(j => j.ColumnName == "Expression Fields").Clone() as SchemaInfo;

                this._schemaInfoCollection.Remove(this._schemaInfoCollection.FirstOrDefault(i => i.ColumnName == tempSchemaInfo.ColumnName));

                if (regTabItem != null)
                    if (regTabItem.Content is DataDesignView)
                        if ((regTabItem.Content as DataDesignView).ViewModel != null)
                            (regTabItem.Content as DataDesignView).ViewModel.SchemaInfoCollectionDetails.Remove((regTabItem.Content as DataDesignView).ViewModel.SchemaInfoCollectionDetails.FirstOrDefault(i => i.ColumnName == tempSchemaInfo.ColumnName));

                this._expressionSchemaInfo.Parent = tempSchemaInfo;

                // RootParentName is taken from the first remaining schema entry, so the collection
                // must not be empty after the group is removed.
                this._expressionSchemaInfo.Expression.RootParentName = this._schemaInfoCollection.First().Key;

                // Aggregation is decided again with the existing group available, which can change
                // the summary type chosen earlier.
                this._expressionSchemaInfo.IsAggregation = FindIsAggregation(tempSchemaInfo, this.Model.TextExpression, this._expressionSchemaInfo.IsAggregation);

                if (this._expressionSchemaInfo.IsAggregation)
                    this._expressionSchemaInfo.SummaryType = SummaryType.Sum;
                else
                {
                    if (this._expressionSchemaInfo.SummaryType == SummaryType.Sum)
                        this._expressionSchemaInfo.SummaryType = SummaryType.None;
                }
            }
            else
            {
                // First expression for this schema: a new table-type group node keyed
                // "[Expression].[Fields]" is created.
                tempSchemaInfo = new SchemaInfo
                {
                    ColumnName = "Expression Fields",

                    Caption = "Expression Fields",

                    UniqueColumnName = "Expression Fields",

                    IsExpression = true,
                    IsSelected = true,
                    TreeNodeType = NodeType.Table,
                    Key = "[Expression].[Fields]"
                };

                // Here the summary type is set outright: Sum when aggregated, otherwise None.
                this._expressionSchemaInfo.SummaryType = this._expressionSchemaInfo.IsAggregation ? SummaryType.Sum : SummaryType.None;

                this._expressionSchemaInfo.Parent = tempSchemaInfo;

                tempSchemaInfo.TableName = _expressionSchemaInfo.TableName;

                this._expressionSchemaInfo.Expression.RootParentName = this._schemaInfoCollection.First().Key;
            }
            // Passes the provider and ODBC server type to the engine after the expression is
            // formatted, for later use.
            this.ExpressionStringGeneration.ConnectionType = ConnectionType;
            this.ExpressionStringGeneration.OdbcDbmsServerType = _odbcDbmsServerType;
            // A clone of the column is added to the group, and the group is appended to the end of
            // the schema collection.
            tempSchemaInfo.SchemaInfoCollection.Add(this._expressionSchemaInfo.Clone() as SchemaInfo);
            this._schemaInfoCollection.Add(tempSchemaInfo);

            // Marks the selected data source as having expression changes, adding the entry if it
            // is missing.
            if (mainWindow.UpdateExpressionChanges.Keys.Contains(mainWindow.ViewModel.SelectedDataSource))
            {
                mainWindow.UpdateExpressionChanges[mainWindow.ViewModel.SelectedDataSource] = true;
            }
            else
            {
                mainWindow.UpdateExpressionChanges.Add(mainWindow.ViewModel.SelectedDataSource, true);
            }

            // The group is added to the tab's details only when it is not already present, which
            // covers the clone put in place of the removed original.
            if (regTabItem != null)
                if ((regTabItem.Content as DataDesignView).ViewModel != null)
                    if (!(regTabItem.Content as DataDesignView).ViewModel.SchemaInfoCollectionDetails.Contains(tempSchemaInfo))
                        (regTabItem.Content as DataDesignView).ViewModel.SchemaInfoCollectionDetails.Add(tempSchemaInfo);
        }

        /// <summary>
        /// Gets the used parameter identifier in expression columns.
        /// </summary>
        private void GetUsedParameterIDInExpressionColumns()
        {
            // Checks each original column's caption against the new column's display text.
            _originalColumnInfoCollection.ForEach(i =>
            {
                string tempExpression = this._expressionSchemaInfo.Expression.DisplayText;
                SerializedDashboardParameterIDToExpression(i, tempExpression, "[" + i.Caption + "]");
            });
        }

        /// <summary>
        /// Serialized dashboard parameter identifier to expression using the SchemaInfo.DashboardParameter.ParameterID, replaced the ID with the DashboardParameter.ParameterName.
        /// This is used during the reloading time of the expression string. so the replacement replaced in the reverse order.
        /// </summary>
        /// <param name="i">The i.</param>
        /// <param name="tempExpression">The temporary expression.</param>
        /// <param name="column">The column.</param>
        private void SerializedDashboardParameterIDToExpression(SchemaInfo i, string tempExpression, string column)
        {
            // Handles only columns whose bracketed caption appears in the expression. A caption
            // equal to the parameter name records the parameter ID, for example "p1". For
            // date-range parameters, "Name.From" or "Name.To" records "p1-From" or "p1-To".
            if (tempExpression.Contains(column))
            {
                if (column.Equals("[" + i.DashboardParameters.ParameterName + "]"))
                {
                    this._expressionSchemaInfo.Expression.DashboardParameter.Add(i.DashboardParameters.ParameterID);
                }
                else if (i.DashboardParameters.IsEnableDateRange)
                {
                    if (column.Equals("[" + i.DashboardParameters.ParameterName + "." + CustomDateMode.From.ToString() + "]"))
                        this._expressionSchemaInfo.Expression.DashboardParameter.Add(i.DashboardParameters.ParameterID + '-' + CustomDateMode.From.ToString());
                    else if (column.Equals("[" + i.DashboardParameters.ParameterName + "." + CustomDateMode.To.ToString() + "]"))
                        this._expressionSchemaInfo.Expression.DashboardParameter.Add(i.DashboardParameters.ParameterID + '-' + CustomDateMode.To.ToString());
                }
            }
        }

        /// <summary>
        /// Resolves the bracketed captions used in an expression to underlying column names;
        /// expression columns contribute their own stored ColumnNames, so nested expressions
        /// resolve to base columns.
        /// </summary>
        private List<string> GetColumnNames(string expression)
        {
            Match match = null;

            List<string> columnNames = new List<string>();

            List<string> columnSchemaKey = new List<string>();

            List<string> aggregatedList = new List<string>();

            List<string> strings = new List<string>();

            // Captions that fail the pattern go to the first list and the others to the second,
            // and the first list is searched first, so its names come first in the result.
            for (int i = 0; i < this._originalColumnInfoCollection.Count; i++)
            {
                var collectionCaption = _originalColumnInfoCollection[i].Caption;

                if (ConnectionType != ConnectionProviderType.GoogleAnalytics)
                {
                    match = Regex.Match(collectionCaption, @"^[a-zA-Z0-9_]+$*", RegexOptions.IgnoreCase);
                }
                else
                {
                    match = Regex.Match(collectionCaption, @"^a-zA-Z0-9_+$", RegexOptions.IgnoreCase);
                }

                if (!match.Success)
                {
                    columnNames.Add("[" + collectionCaption + "]");
                }
                else
                {
                    strings.Add("[" + collectionCaption + "]");
                }
            }

            foreach (var name in columnNames)
            {
                // A plain substring test; a caption listed twice in the collection yields its
                // names twice.
                if (expression.Contains(name))
                {
                    aggregatedList.Add(name);
                }
            }

            foreach (var name in strings)
            {
                if (expression.Contains(name))
                {
                    aggregatedList.Add(name);
                }
            }

            foreach (var i in aggregatedList)
            {
                foreach (var j in _originalColumnInfoCollection)
                {
                    if (i == "[" + j.Caption + "]")
                    {
                        if (j.IsExpression)
                        {
                            columnSchemaKey.AddRange(j.Expression.ColumnNames);
                        }
                        else
                        {
                            columnSchemaKey.Add(j.UniqueColumnName);
                        }
                    }
                }
            }
            return columnSchemaKey;
        }

        /// <summary>
        /// Gets the expression schema key.
        /// </summary>
        /// <param name="expressionName">Name of the expression.</param>
        /// <returns>Returns the original column info  schema unique column name + expression name</returns>
        [SuppressMessage("Microsoft.Design", "CA1024: Use properties where appropriate")]
        public string GetExpressionSchemaKey(string expressionName)
        {
            // The key is qualified with the unique name of the first original column's parent
            // table.
            string uniqueColumnName = this._originalColumnInfoCollection[0].Parent.UniqueColumnName;

            switch (this.ConnectionType)
            {
                case ConnectionProviderType.SQL:
                    // For example, table Orders and expression Profit give "[Orders].[Profit]" for
                    // SQL Server.
                    return string.Format(CultureInfo.InvariantCulture, "[{0}].[{1}]", uniqueColumnName, expressionName);
                case ConnectionProviderType.PostgreSQL:
                    return string.Format(CultureInfo.InvariantCulture, "\"{0}\".\"{1}\"", uniqueColumnName, expressionName);
                case ConnectionProviderType.MYSQL:
                    return string.Format(CultureInfo.InvariantCulture, "`{0}`.`{1}`", uniqueColumnName, expressionName);
                case ConnectionProviderType.ODBC:
                    // ODBC follows the server type's quoting; any server type not listed falls
                    // through to the unqualified name.
                    switch (_odbcDbmsServerType)
                    {
                        case OdbcDbmsType.SQLSERVER:
                            return string.Format(CultureInfo.InvariantCulture, "[{0}].[{1}]", uniqueColumnName, expressionName);
                        case OdbcDbmsType.MYSQL:
                            return string.Format(CultureInfo.InvariantCulture, "`{0}`.`{1}`", uniqueColumnName, expressionName);
                        case OdbcDbmsType.POSTGRESQL:
                            return string.Format(CultureInfo.InvariantCulture, "\"{0}\".\"{1}\"", uniqueColumnName, expressionName);
                        case OdbcDbmsType.MYSQLENTERPRISE:
                            return string.Format(CultureInfo.InvariantCulture, "`{0}`.`{1}`", uniqueColumnName, expressionName);
                    }
                    break;
                case ConnectionProviderType.SQLITE:
                    break;
            }

            // SQLite and every other provider get the bare expression name, for example "Profit".
            return string.Format(CultureInfo.InvariantCulture, "{0}", expressionName);
        }
    }
}
