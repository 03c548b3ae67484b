namespace Syncfusion.Dashboard.Base
{
    /// <summary>
    /// The names of the folders a database's schema tree groups its tables and views under
    /// (the ColumnName, and the DataTable name, of those folder nodes).
    /// </summary>
    public static class Column
    {
        public const string Tables = "Tables";

        public const string Views = "Views";
    }
}
