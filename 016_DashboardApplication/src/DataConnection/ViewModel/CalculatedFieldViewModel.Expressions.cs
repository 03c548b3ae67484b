namespace DashboardApplication.DataConnection.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.Data.SQLite;
    using System.Linq;
    using DashboardApplication.Localization;
    using DashboardApplication.ViewModel;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Engine;

    /// <summary>
    /// The checks of the expression editor: the signs and brackets of an expression, the
    /// aggregation calls it holds, the columns it uses outside them, and the type of its values.
    /// </summary>
    public partial class CalculatedFieldViewModel : ViewModelBase
    {
        /// <summary>The signs that join two operands.</summary>
        private static readonly char[] OperatorSigns = { '+', '-', '*', '/', '%', '=', '<', '>', '&', '|', '^', ',' };

        /// <summary>
        /// Gets or sets the columns that the expression last formatted uses.
        /// </summary>
        internal List<string> TempUsedColumns { get; set; }

        /// <summary>
        /// Checks the expression text before it is sent to the data source: its brackets and
        /// parentheses are closed, and it neither begins nor ends with a sign that joins two
        /// operands. <see cref="ErrorText"/> tells what is wrong.
        /// </summary>
        /// <returns>True when the expression can be validated further.</returns>
        private bool ValidateExpressionSignAndType()
        {
            string expression = (this.Model.TextExpression ?? string.Empty).Trim();
            if (expression.Length == 0)
            {
                // An empty expression is told of by the validation that follows.
                return true;
            }

            int openParentheses = 0;
            bool inText = false;
            bool inColumn = false;
            foreach (char character in expression)
            {
                if (inColumn)
                {
                    inColumn = character != ']';
                }
                else if (character == '\'')
                {
                    inText = !inText;
                }
                else if (inText)
                {
                    continue;
                }
                else if (character == '[')
                {
                    inColumn = true;
                }
                else if (character == '(')
                {
                    openParentheses++;
                }
                else if ((character == ')' && --openParentheses < 0) || character == ']')
                {
                    this.ErrorText = ResourceWrapper.ExpressionEditorExpressionValidationAlertMessageBracketMissing;
                    return false;
                }
            }

            if (openParentheses > 0 || inText || inColumn)
            {
                this.ErrorText = ResourceWrapper.ExpressionEditorExpressionValidationAlertMessageBracketMissing;
                return false;
            }

            char first = expression[0];
            char last = expression[expression.Length - 1];
            if ((first != '-' && OperatorSigns.Contains(first)) || OperatorSigns.Contains(last))
            {
                this.ErrorText = ResourceWrapper.ExpressionEditorExpressionValidationAlertMessageInvalidCalculation;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns every call of the function in the expression, each with its arguments, such as
        /// "SUM([Sales])" for SUM. A name that only ends with the function's name (RUNNINGSUM for
        /// SUM) or goes on with more letters (COUNTD for COUNT) is another function.
        /// </summary>
        /// <param name="expression">The expression text.</param>
        /// <param name="functionName">The function name, such as SUM.</param>
        /// <returns>The calls, in the order they stand.</returns>
        private static List<string> ExtractExpressionFunction(string expression, string functionName)
        {
            var calls = new List<string>();
            string pattern = functionName + "(";
            int index = expression.IndexOf(pattern, StringComparison.OrdinalIgnoreCase);
            while (index >= 0)
            {
                if (index == 0 || !char.IsLetterOrDigit(expression[index - 1]))
                {
                    int depth = 0;
                    int end = index + functionName.Length;
                    for (; end < expression.Length; end++)
                    {
                        if (expression[end] == '(')
                        {
                            depth++;
                        }
                        else if (expression[end] == ')' && --depth == 0)
                        {
                            break;
                        }
                    }

                    if (end < expression.Length)
                    {
                        calls.Add(expression.Substring(index, end - index + 1));
                    }
                }

                index = expression.IndexOf(pattern, index + pattern.Length, StringComparison.OrdinalIgnoreCase);
            }

            return calls;
        }

        /// <summary>
        /// Returns whether the expression aggregates some values and also uses the column's
        /// expression outside every aggregation: such a column has to be grouped by, which a
        /// calculated field cannot do.
        /// </summary>
        /// <param name="columnExpression">The formatted expression of a column that is no aggregation.</param>
        private bool IsExpressionInsideGroup(string columnExpression)
        {
            if (string.IsNullOrEmpty(columnExpression) || string.IsNullOrEmpty(this.Model.TextExpression))
            {
                return false;
            }

            string expression = ExpressionStringGeneration.MultipleTableExpressionFormat(this.IsBlendingExpression ? this.TempSchemaForBlending : this._schemaInfoCollection, this.Model.TextExpression, true, this._originalColumnInfoCollection);
            List<string> aggregations = this._aggregation.SelectMany(name => ExtractExpressionFunction(expression, name)).ToList();
            if (aggregations.Count == 0)
            {
                return false;
            }

            foreach (string aggregation in aggregations.OrderByDescending(call => call.Length))
            {
                expression = expression.Replace(aggregation, string.Empty);
            }

            return expression.Contains(columnExpression);
        }

        /// <summary>
        /// Builds the expression of a column for the blending of data sources: a plain column
        /// stands for itself, a calculated field for its expression with the calculated fields it
        /// uses put in, in parentheses.
        /// </summary>
        /// <param name="column">The column, whose expression holds its bare name.</param>
        /// <param name="columnSchemaCollection">The columns of the column's data source.</param>
        private void SchemaColumnCollection(SchemaInfo column, IEnumerable<SchemaInfo> columnSchemaCollection)
        {
            if (!column.IsExpression || string.IsNullOrEmpty(column.Expression.DisplayText))
            {
                column.Expression.Expression = "[" + column.Caption + "]";
                return;
            }

            string expression = column.Expression.DisplayText;
            var expanded = new HashSet<string> { column.Caption };
            bool isExpanded = true;
            while (isExpanded)
            {
                isExpanded = false;
                foreach (SchemaInfo used in columnSchemaCollection.Where(i => i.IsExpression && !expanded.Contains(i.Caption) && !string.IsNullOrEmpty(i.Expression.DisplayText)))
                {
                    if (expression.Contains("[" + used.Caption + "]"))
                    {
                        expression = expression.Replace("[" + used.Caption + "]", "(" + used.Expression.DisplayText + ")");
                        expanded.Add(used.Caption);
                        isExpanded = true;
                    }
                }
            }

            column.Expression.Expression = expression;
        }

        /// <summary>
        /// Reads the type of value the expression gives, from the first row of the table it was
        /// validated against, and keeps it as <see cref="TypeOfExpression"/>: a number makes the
        /// calculated field a measure, any other value a dimension. A source that is not read
        /// through a SQL connection here (Hive, ODBC, a cube), a query-mode source and an empty
        /// table leave the type as it was.
        /// </summary>
        /// <param name="tableName">The table (or joined tables) the expression was validated against.</param>
        /// <param name="expressionFormat">The expression as the data source runs it.</param>
        /// <returns>The error of the data source, or an empty string.</returns>
        private string IsNumericExpression(string tableName, string expressionFormat)
        {
            RelationalEngine dataEngine = this.ConnectionProperties.DataEngine;
            if (string.IsNullOrEmpty(tableName) || dataEngine.IsQueryMode)
            {
                return string.Empty;
            }

            DbConnection connection;
            string query = "SELECT " + expressionFormat + " FROM " + tableName + " Limit 1";
            switch (dataEngine.ConnectionType)
            {
                case ConnectionProviderType.SqlClient:
                    connection = new SqlConnection(dataEngine.ConnectionString);
                    query = "SELECT TOP 1(" + expressionFormat + ") FROM " + tableName;
                    break;
                case ConnectionProviderType.OleDbPostgreSQL:
                    connection = new Npgsql.NpgsqlConnection(dataEngine.ConnectionString);
                    break;
                case ConnectionProviderType.Sqlite:
                case ConnectionProviderType.Excel:
                case ConnectionProviderType.Csv:
                case ConnectionProviderType.Dbf:
                case ConnectionProviderType.Json:
                case ConnectionProviderType.OData:
                    connection = new SQLiteConnection(string.IsNullOrEmpty(dataEngine.InternalConnectionString) ? dataEngine.ConnectionString : dataEngine.InternalConnectionString);
                    break;
                default:
                    return string.Empty;
            }

            try
            {
                using (connection)
                using (DbCommand command = connection.CreateCommand())
                {
                    command.CommandText = query;
                    Syncfusion.Dashboard.Base.Helpers.QueryBuilder.BindParameters(command);
                    connection.Open();
                    using (DbDataReader reader = command.ExecuteReader(CommandBehavior.SingleRow))
                    {
                        if (reader.Read() && !reader.IsDBNull(0))
                        {
                            this.TypeOfExpression = ManagedType.GetManagedType(reader.GetValue(0).GetType().Name);
                        }
                    }
                }

                return string.Empty;
            }
            catch (Exception exception)
            {
                ExceptionLog.WriteExceptionLog(exception, query, "IsNumericExpression");
                return exception.Message;
            }
        }
    }
}
