namespace DashboardApplication.DataConnection.ViewModel
{
    /// <summary>
    /// The group of a calculated field function in the expression editor.
    /// </summary>
    public enum FunctionType
    {
        Numbers,
        Aggregation,
        Conditional,
        Logical,
        Date,
        String,
        Filter,
        Row,
        Arithmetic,
        FiscalYear
    }
}
