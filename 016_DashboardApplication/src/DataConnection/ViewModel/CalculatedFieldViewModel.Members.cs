namespace DashboardApplication.DataConnection.ViewModel
{
    using System;
    using System.Collections.ObjectModel;
    using System.Data.SQLite;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using DashboardApplication.ViewModel;
    using Syncfusion.Dashboard.Base.Data;

    /// <summary>
    /// The calculated field editor's commands, the type of the expression being checked, its
    /// search filters and the clearing of its inputs and errors.
    /// </summary>
    public partial class CalculatedFieldViewModel : ViewModelBase
    {
        public ICommand FunctionCommand { get; set; }

        public ICommand ExpressionFieldSelectionCommand { get; set; }

        public ICommand CreateCommand { get; set; }

        public ICommand UpdateCommand { get; set; }

        public ICommand DeleteCommand { get; set; }

        public ICommand CancelCommand { get; set; }

        public ICommand DropCommand { get; set; }

        public ICommand LoadCommand { get; set; }

        public ICommand AddNewExpressionCommand { get; set; }

        public ICommand ListItemsDragActionCommand { get; set; }

        public ICommand PreviewKeyDownCommand { get; set; }

        public ICommand CaptionNameKeyDownCommand { get; set; }

        public ICommand TextColumnTextChangeCommand { get; set; }

        public ICommand ColumnListKeyDownCommand { get; set; }

        public ICommand FunctionSearchTextClearCommand { get; set; }

        public ICommand ColumnSearchTextClearCommand { get; set; }

        public ICommand ListItemsTextClearCommand { get; set; }

        public ICommand ColumnListDragActionCommand { get; set; }

        public ICommand ColumnListMouseDoubleClickCommand { get; set; }

        public ICommand TextExpressionDragCommand { get; set; }

        public ICommand TextExpressionTextChangeCommand { get; set; }

        public ICommand PreviewKeyUpCommand { get; set; }

        public ICommand MouseLeftButtonDownCommand { get; set; }

        public ICommand TextExpressionMouseLeftButtonUpCommand { get; set; }

        /// <summary>
        /// The managed type the checked expression evaluates to.
        /// </summary>
        public Type TypeOfExpression { get; set; }

        /// <summary>
        /// Fills the editor's functions from its data provider; the shown list starts as all of them.
        /// </summary>
        public void SetFunctions()
        {
            this.TotalFunctions = this._calculatedFieldProvider.SetExpressionFunctions(this.ConnectionProperties);
            this.MathFunctions = this.TotalFunctions.ToList();
        }

        /// <summary>
        /// Shows the columns whose caption holds the search text; an empty text shows them all.
        /// </summary>
        private void ColumnListSearchTextChanged(string searchText)
        {
            this.ColumnSchemaInformation = new ObservableCollection<SchemaInfo>(string.IsNullOrEmpty(searchText)
                ? this.SourceColumnList
                : this.SourceColumnList.Where(column => column.Caption != null && column.Caption.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0));
        }

        /// <summary>
        /// Shows the functions whose name holds the search text; an empty text shows them all.
        /// </summary>
        private void FunctionSearchTextChanged(string searchText)
        {
            this.MathFunctions = string.IsNullOrEmpty(searchText)
                ? this.SourceMathFunctions.ToList()
                : this.SourceMathFunctions.Where(function => function.FunctionName.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
        }

        /// <summary>
        /// Empties the name and the expression for the next calculated field.
        /// </summary>
        private void ClearFields()
        {
            this.Model.TextColumnName = string.Empty;
            this.Model.TextExpression = string.Empty;
        }

        /// <summary>
        /// Takes away the error message, icon and underline without checking the expression again.
        /// </summary>
        private void ClearErrorWithoutValidation()
        {
            this.ErrorText = string.Empty;
            this.Model.ErrorMessage = string.Empty;
            this.Model.ErrorIconVisibility = Visibility.Collapsed;
            if (this.TextMarkerService != null)
            {
                this.TextMarkerService.RemoveAll(m => true);
            }
        }

        /// <summary>
        /// Runs the check query of an expression on the SQLite store of the data source; the
        /// error text when it fails, null when it runs.
        /// </summary>
        private string ExecuteSqliteQuery(string query)
        {
            var dataEngine = this.ConnectionProperties.DataEngine;
            string connectionString = string.IsNullOrEmpty(dataEngine.InternalConnectionString) ? dataEngine.ConnectionString : dataEngine.InternalConnectionString;
            try
            {
                using (var connection = new SQLiteConnection(connectionString))
                using (var command = new SQLiteCommand(query, connection))
                {
                    connection.Open();
                    Syncfusion.Dashboard.Base.Helpers.QueryBuilder.BindParameters(command);
                    command.ExecuteReader().Dispose();
                }

                return null;
            }
            catch (Exception exception)
            {
                return exception.Message;
            }
        }

        /// <summary>
        /// Adds a new calculated field under the next free name and opens it empty; Add stays
        /// off until the field has an expression.
        /// </summary>
        private void AddNewExpression(object parameter)
        {
            var fields = new Collection<string>(this.ExpressionFields != null ? this.ExpressionFields.ToList() : new System.Collections.Generic.List<string>());
            string name;
            do
            {
                name = "Expression" + this._listItems++;
            }
            while (fields.Contains(name));

            fields.Add(name);
            this.ExpressionFields = fields;
            this.ClearErrorWithoutValidation();
            this.SelectedExpression = null;
            this.Model.SelectedExpressionField = name;
            this.Model.TextColumnName = name;
            this.Model.TextExpression = string.Empty;
            this.UpdateButtonVisibility = Visibility.Collapsed;
            this.OkButtonVisibility = Visibility.Visible;
            this.EnableDeleteButton = false;
            this.EnableAddButton = false;
        }

        /// <summary>
        /// Gives the calculated field the data type its expression evaluates to; a number makes it
        /// a measure, anything else a dimension.
        /// </summary>
        private void SetDataTypeAndColumnTypeInSchema(SchemaInfo schema)
        {
            if (this.TypeOfExpression == null)
            {
                return;
            }

            TypeCode typeCode = Type.GetTypeCode(this.TypeOfExpression);
            schema.DataType = this.TypeOfExpression.Name;
            schema.ColumnType = typeCode >= TypeCode.SByte && typeCode <= TypeCode.Decimal ? FieldType.Measure : FieldType.Dimension;
        }

        /// <summary>
        /// Puts the chosen column ("[Caption] ") or function ("NAME()", or the bare operator AND,
        /// OR or NOT) into the expression at the given place, the caret after it.
        /// </summary>
        internal void ExpressionEditorColumnListDrop(bool isColumn, int offset)
        {
            var column = this.Model.SelectedItem as SchemaInfo;
            string text = column != null ? column.Caption : Convert.ToString(this.Model.SelectedItem, System.Globalization.CultureInfo.InvariantCulture);
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            string inserted = isColumn ? "[" + text + "] " : text == "AND" || text == "OR" || text == "NOT" ? text + " " : text + "()";
            this.Model.TextArea.Document.Replace(offset, 0, inserted);
            this.Model.TextArea.Caret.Offset = offset + inserted.Length;
            this.Model.CaretIndex = this.Model.TextArea.Caret.Offset;
        }
    }
}
