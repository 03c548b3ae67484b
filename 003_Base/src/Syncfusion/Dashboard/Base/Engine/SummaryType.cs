namespace Syncfusion.Dashboard.Base.Engine
{
    /// <summary>
    /// How a measure column is summarised.
    /// </summary>
    public enum SummaryType
    {
        Sum,
        Count,
        DistinctCount,
        Average,
        Min,
        Max,
        StandardDeviation,
        Variance,
        Weighted,
        Custom,
        None,
        Var = Variance,
        WeightedAverage = Weighted
    }

    /// <summary>
    /// The kinds a pivot cell can have; a cell may be several at once (a row header of the grand
    /// total row is RowHeader and GrandTotal).
    /// </summary>
    [System.Flags]
    public enum PivotCellTypes
    {
        None = 0,
        Value = 1,
        RowHeader = 2,
        ColumnHeader = 4,
        Summary = 8,
        GrandTotal = 16,
        Calculation = 32,
        Expanded = 64
    }
}
