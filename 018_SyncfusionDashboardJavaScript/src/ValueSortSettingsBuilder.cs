namespace Syncfusion.Dashboard.JavaScript
{
    /// <summary>
    /// ValueSortSettingsBuilder is a class used to sets the properties which are applied to the pivot grid value sorting such as header text, headerdelimiters and sort order.
    /// </summary>
    public class ValueSortSettingsBuilder
    {
        /// <summary>
        /// Overwritten by the constructor. Settings are written into the caller's object.
        /// </summary>
        private Models.ValueSortSettings valueSortSettings = new Models.ValueSortSettings();
        public ValueSortSettingsBuilder(Models.ValueSortSettings valueSortSettings)
        {
            this.valueSortSettings = valueSortSettings;
        }

        /// <summary>
        /// Specifies the settings to update the specific row header member name or names of column header members for the sorting. 
        /// </summary>
        /// <param name="headerText">Specify the string value</param>
        /// <returns>ValueSortSettingsBuilder</returns>
        public ValueSortSettingsBuilder HeaderText(string headerText)
        {
            // Stored as one string. It is split into hierarchy parts using HeaderDelimiters.
            this.valueSortSettings.HeaderText = headerText;
            return this;
        }

        /// <summary>
        /// Specifies the delimiter to separate hierarchy.
        /// </summary>
        /// <param name="headerDelimiters">Specify the string value</param>
        /// <returns>ValueSortSettingsBuilder</returns>
        public ValueSortSettingsBuilder HeaderDelimiters(string headerDelimiters)
        {
            // Must match the separator used inside HeaderText. Otherwise the header text cannot be
            // split into its hierarchy levels.
            this.valueSortSettings.HeaderDelimiters = headerDelimiters;
            return this;
        }

        /// <summary>
        /// Sets the sort type in the PivotGrid.
        /// </summary>
        /// <param name="sortOrder">Sort Order</param>
        /// <returns>ValueSortSettingsBuilder</returns>
        public ValueSortSettingsBuilder SortOrder(Syncfusion.Dashboard.JavaScript.SortOrder sortOrder)
        {
            // Stores the enum value directly.
            this.valueSortSettings.SortOrder = sortOrder;
            return this;
        }
    }
}
