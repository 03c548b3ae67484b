namespace DashboardApplication.DataConnection.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using DashboardApplication.Localization;
    using DashboardApplication.ViewModel;
    using Syncfusion.Dashboard.Base.Data;

    /// <summary>
    /// The text checks of the expression editor: the signs and brackets of an expression, the
    /// aggregation calls it holds, and the columns it uses outside them.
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
    }
}
