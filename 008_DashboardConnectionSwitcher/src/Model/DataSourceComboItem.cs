namespace DashboardConnectionSwitcher.Model
{
    /// <summary>
    /// An entry of the grouped connection type list.
    /// </summary>
    public class DataSourceComboItem
    {
        public string Name { get; set; }

        public string Category { get; set; }
    }
}
