namespace Syncfusion.Dashboard.Base.Engine
{
    /// <summary>
    /// How a measure column is summarised. The designer's Filter box lists the first eleven by number (FilterBoxViewModel).
    /// </summary>
    public enum SummaryType
    {
        None,
        Sum,
        Average,
        Min,
        Max,
        StandardDeviation,
        Variance,
        Count,
        DistinctCount,
        Weighted,
        Expression,
        Custom,
        Union,
        Concatenate,
        Raw,
        DefaultSum,
        AggregationExpression,
        First,
        Last,
        CALCULATEDFIELD,
        AggregationText,
        TopCount,
        PreviousCount,
        DateTimeMaximum,
        DateTimeMinimum,
        Total,
        PopulationStandardDeviation,
        PopulationVariance,
        NoAggregation,
        Variation,
        MeasureStandardDeviation,
        MeasureVariation,
        CustomAggregation,
        WeightedAverageEquals,
        Stdev,
        Stdevp,
        Weightedavg,
        MinDateTime,
        MaxDateTime,
        CustomAggregate,
        Group,
        GroupInDataProvider,
        Product,
        IndividualDateQuarterYear,
        IndividualDateMonthAndYear,
        IntTotalSum,
        DecimalTotalSum,
        DoubleTotalSum,
        Var = Variance,
        WeightedAverage = Weighted,
        Maximum = Max,
        Minimum = Min,
        DCount = DistinctCount,
        StdDev = StandardDeviation,
        Avg = Average,
        WeightAverage = Weighted,
        CountDistinct = DistinctCount,
        StDev = StandardDeviation,
        WeightedAvg = Weighted,
        Standard_Deviation = StandardDeviation,
        Weighted_Average = Weighted,
        WeightAvg = Weighted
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
        Expanded = 64,
        Header = 128,
        Row = 256,
        Column = 512,
        Expander = 1024,
        CalculatedField = 2048
    }
}
