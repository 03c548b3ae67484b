namespace DashboardApplication.DataConnection.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Threading;
    using DashboardApplication.ViewModel;
    using Syncfusion.Dashboard.Base;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Data.Helpers;
    using Syncfusion.Dashboard.Base.Engine;
    using NodeType = Syncfusion.Dashboard.Base.Serialization.NodeType;

    /// <summary>
    /// The calculated fields a column's menu in the data design makes: a date part or an
    /// aggregation of the column, a copy of it, or an arithmetic expression started in the editor.
    /// </summary>
    public partial class DataDesignViewModel : ViewModelBase, IDataDesignViewModel, IDisposable
    {
        /// <summary>
        /// Adds a calculated field for a column: the date or aggregation function named (YEAR,
        /// SUM, COUNTD …) applied to it, or a copy of it. Anything else adds nothing.
        /// </summary>
        /// <param name="schema">The column.</param>
        /// <param name="functionName">The function to apply.</param>
        /// <param name="isAggregation">Whether the function aggregates.</param>
        /// <param name="isFunction">Whether a function is applied.</param>
        /// <param name="isDuplicateColumn">Whether the column is copied.</param>
        internal void OnDateExpressionChanged(SchemaInfo schema, string functionName, bool isAggregation, bool isFunction, bool isDuplicateColumn)
        {
            SchemaInfo table = schema == null ? null : schema.Parent ?? this.SchemaInfoCollectionDetails.FirstOrDefault(t => t.SchemaInfoCollection.Any(c => c.UniqueColumnName == schema.UniqueColumnName));
            if (table == null || (!isFunction && !isDuplicateColumn))
            {
                return;
            }

            string column = "[" + (schema.Caption ?? schema.ColumnName) + "]";
            string displayText = isFunction ? functionName + "(" + column + ")" : column;
            string dataType = isFunction && !functionName.Equals("MIN", StringComparison.Ordinal) && !functionName.Equals("MAX", StringComparison.Ordinal) ? "numeric" : schema.DataType;
            this.AddColumnExpression(table, displayText, dataType, isAggregation);
        }

        /// <summary>
        /// Opens the calculated field editor with an expression that starts with the selected
        /// column and the operator chosen (Add, Subtract, Multiply, Division, Modulo), for the
        /// other operand to be entered.
        /// </summary>
        /// <param name="operation">The operation chosen.</param>
        internal void OnArithmeticOperationChanged(string operation)
        {
            if (this.SelectedColumn == null)
            {
                return;
            }

            string expression = "[" + (this.SelectedColumn.Caption ?? this.SelectedColumn.ColumnName) + "] " + ArithmeticOperator(operation) + " ";
            // The editor is modal: its text is set once it is shown and loaded.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(() =>
            {
                if (this.CalculatedFieldWindow != null)
                {
                    this.CalculatedFieldWindow.ViewModel.Model.TextExpression = expression;
                }
            }));
            this.OpenExpressionEditor(null);
        }

        /// <summary>
        /// The operator of an arithmetic operation of the column menu.
        /// </summary>
        private static string ArithmeticOperator(string operation)
        {
            switch (operation)
            {
                case "Subtract":
                    return "-";
                case "Multiply":
                    return "*";
                case "Division":
                    return "/";
                case "Modulo":
                    return "%";
                default:
                    return "+";
            }
        }

        /// <summary>
        /// Adds a calculated field of the given expression on a column of a table under
        /// "Expression Fields", named as the editor names a new field (Expression1, Expression2 …),
        /// and refreshes the design as an added expression does.
        /// </summary>
        private void AddColumnExpression(SchemaInfo table, string displayText, string dataType, bool isAggregation)
        {
            SchemaInfo expressionFields = this.SchemaInfoCollectionDetails.FirstOrDefault(i => i.ColumnName == "Expression Fields");
            if (expressionFields == null)
            {
                expressionFields = new SchemaInfo
                {
                    ColumnName = "Expression Fields",
                    Caption = "Expression Fields",
                    UniqueColumnName = "Expression Fields",
                    IsExpression = true,
                    IsSelected = true,
                    TreeNodeType = NodeType.Table,
                    Key = string.IsNullOrEmpty(this.ExpressionKey) ? "[Expression].[Fields]" : this.ExpressionKey
                };
                this.SchemaInfoCollectionDetails.Add(expressionFields);
            }

            string name = "Expression" + GetExpressionColumnNameCount(this.SchemaInfoCollectionDetails).ToString(CultureInfo.InvariantCulture);
            List<SchemaInfo> columns = this.SchemaInfoCollectionDetails.Where(table => table != expressionFields).SelectMany(table => table.SchemaInfoCollection).ToList();
            var generation = new ExpressionStringGeneration(this.ConnectionType, this.OdbcDbmsServerType)
            {
                DataEngine = this.DataEngine
            };
            var field = new SchemaInfo
            {
                ColumnName = name,
                Caption = name,
                UniqueColumnName = name,
                Key = RelationalEngine.GetKey(this.ConnectionType, this.OdbcDbmsServerType, table.UniqueColumnName, name, this.ConnectionString),
                DataType = dataType,
                IsExpression = true,
                IsSelected = true,
                IsAggregation = isAggregation,
                SummaryType = isAggregation ? SummaryType.Sum : SummaryType.None,
                TreeNodeType = NodeType.Column,
                TableName = table.ColumnName,
                Parent = expressionFields,
                Expression = new ExpressionColumn
                {
                    DisplayText = displayText,
                    Expression = generation.MultipleTableExpressionFormat(this.SchemaInfoCollectionDetails, displayText, false, columns),
                    FormattedExpression = generation.MultipleTableExpressionFormat(this.SchemaInfoCollectionDetails, displayText, true, columns),
                    RootParentName = table.Key
                }
            };
            expressionFields.SchemaInfoCollection.Add(field);

            this.EnableFinish = true;
            this.IsTableResized = true;
            this.CompleteDataDesignFinish();
            var worker = new BackgroundWorker();
            worker.DoWork += (obj, arg) => this.OnExpressionCollectionChanged();
            worker.RunWorkerCompleted += (obj, arg) => this.UpdateDataGridData();
            worker.RunWorkerAsync();
        }
    }
}
