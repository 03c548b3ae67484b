namespace Syncfusion.DashboardService.Model
{
    /// <summary>
    /// Model represent the master filter check operation
    /// </summary>
    public class MasterFiltersValues
    {
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public string Value { get; set; }

        /// <summary>
        /// Gets or sets the column.
        /// </summary>
        /// <value>The column.</value>
        public string Column { get; set; }

        /// <summary>
        /// Gets the column value.
        /// </summary>
        /// <param name="columnName">Name of the column.</param>
        /// <returns>Column value</returns>
        public string GetColumnValue(string columnName)
        {
            // Null when the column is unset or differs, compared case sensitively. A null Value is
            // returned as null too, so callers cannot tell a null value from no match.
            if (Column == null || Column != columnName)
                return null;
            return Value;
        }

    }
}
