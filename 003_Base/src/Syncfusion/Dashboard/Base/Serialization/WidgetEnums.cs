namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>The comparison of a conditional format's rule.</summary>
    public enum Conditions
    {
        Equals,
        NotEquals,
        GreaterThan,
        LessThan,
        InBetween,
        GreaterThanOrEquials,
        LesserThanOrEquals,
        LesserThan
    }

    /// <summary>Whether a card's range bounds are values or percentages of the target.</summary>
    public enum RangeValueType
    {
        Direct,
        PercentageofTarget
    }

    /// <summary>How a card or grid KPI compares the actual value with the target.</summary>
    public enum DeltaCalculationType
    {
        ActualValue,
        Variation,
        PercentageVariation,
        PercentageOfTarget,
        ValueAndPercentage,
        ActualVariation,
        VariationPercent,
        Combination,
        AV,
        AP,
        AVP,
        AvT
    }

    /// <summary>The shape of a gauge.</summary>
    public enum GaugeFrameType
    {
        FullCircle,
        Normal,
        Linear,
        Poly,
        Quarter,
        LeftQuarter,
        RightQuater,
        LeftCurve,
        RightCurve,
        Semicircular,
        ThreeQuaterCircle,
        ThreeFourthCircular,
        QuaterCircularRight,
        QuaterCircularLeftHorizontal,
        HalfCircleUp,
        HalfCircleDown,
        HalfCircleLeft,
        HalfCircleRight,
        HalfCircularUp,
        HalfCircularDown,
        HalfCircularClockWise,
        HalfCircularAntiClockWise
    }

    /// <summary>Whether a greater or a lower value of a KPI is the good one.</summary>
    public enum RangeIndicator
    {
        GreaterIsGood,
        LowerIsGood,
        LessIsGood = LowerIsGood
    }

    /// <summary>Which end of a date range a parameter's value stands for.</summary>
    public enum CustomDateMode
    {
        From,
        To,
        Start,
        End,
        StartDate,
        EndDate,
        Starting,
        Ending,
        DateFrom,
        DateTo,
        Min,
        Max,
        MinDate,
        MaxDate
    }

    /// <summary>Whether a gauge's or card's ranges are values or percentages.</summary>
    public enum RangeType
    {
        Default,
        Actual,
        Percent,
        Percentage,
        ToUpperInvariant
    }

    /// <summary>The kind of a custom widget's field.</summary>
    public enum FieldTypes
    {
        String,
        Text
    }

    /// <summary>
    /// The sort order of a bar chart or a grid by measure.
    /// </summary>
    public enum BarChartSortType
    {
        User,
        Ascending,
        Descending,
        None,
        NotSorted,
        Natural,
        IncreasingOrder,
        Unsorted,
        Custom,
        Normal,
        SortedOnX,
        Alphabetical,
        ValuesZA,
        Measure,
        TopN,
        BottomN,
        NoSorting,
        ByMeasure
    }

    /// <summary>How far a chart's axis labels are turned.</summary>
    public enum AxisLabelRotation
    {
        Normal,
        Zero,
        AutoAngles,
        Clockwise,
        Clockwise45,
        AntiClockwise,
        Anticlockwise45,
        PlusFortyFive,
        PlusNinety,
        MinusFortyFive,
        MinusNinety,
        Angle45,
        Angle90,
        AngleNeg45,
        AngleNeg90,
        LabelRotation270
    }

    /// <summary>The axis (drop box) of a widget's designer that a field is dropped on.</summary>
    public enum AxisElementType
    {
        Rows,
        Measure,
        VerticalAxis,
        Columns,
        ValueElement,
        HorizontalAxis,
        Row,
        RowValues,
        SecondaryHorizontalAxis,
        PrimaryValues,
        LowValue,
        Lines,
        V4,
        Size,
        SecondaryValues,
        HighValue,
        FromValueElement,
        Column,
        CategoryElement,
        Value,
        ToRange,
        FromRange,
        DifferenceElement,
        CustomWidget,
        Calculation,
        X,
        Values,
        Target,
        Sparkline,
        GroupOrColor,
        Filter,
        SecondaryColumn,
        GeoLocation,
        GeoFilter,
        ColumnValues,
        BreakBy,
        Y,
        TimeLine,
        SparklineTooltip,
        Series,
        SecondaryColumns,
        Lowvaluerangeaxis,
        Location,
        Layout,
        Label,
        Info,
        IndicatorStatus,
        Highvaluerangeaxis,
        ColorMetadata,
        Color,
        CategoricalColumn,
        Calculations,
        BubbleColumns,
        Arguments,
        Additionalaxis
    }

    /// <summary>
    /// The operator a filter column was set with.
    /// </summary>
    public enum OperatorType
    {
        None,
        Range,
        LogicalAnd,
        LogicalEquals,
        LogicalGreater,
        LogicalGreaterOrEqual
    }

    /// <summary>
    /// The condition of a conditional format rule.
    /// </summary>
    public enum ConditionalSummaryType
    {
        IsEqualTo,
        IsNotEqualTo,
        IsGreaterThan,
        IsGreaterThanOrEqualTo,
        IsLessThan,
        IsLessThanOrEqualTo,
        IsAnyBetween,
        IsContaining,
        IsNotContaining,
        IsStartingWith,
        IsEndingWith,
        Contains,
        NotContains,
        EndsWith,
        LessThan,
        LessThanOrEqual,
        GreaterThanOrEqual,
        GreaterThan,
        Between,
        StartsWith,
        Equal,
        Equals,
        NotEqual,
        NotEquals,
        StartWith,
        Greater,
        GreaterThanEqual,
        Less,
        LessThanEqual,
        BetWeen = Between
    }

    /// <summary>What a chart does with primary X axis labels that overlap.</summary>
    public enum PrimaryXAxisLabelIntersectAction
    {
        Hide,
        Trim,
        Wrap,
        WrapLabel,
        MultipleRows,
        Rotate90
    }

    /// <summary>Where a chart's legend stands (saved by name in the chart's properties).</summary>
    public enum LegendDockPosition
    {
        Top,
        Bottom,
        Left,
        Right
    }

    /// <summary>The dash pattern a chart's trend line is drawn with.</summary>
    public enum TrendLineStyleType
    {
        Solid,
        Dot,
        Dash,
        DotDash,
        LongDash,
        LongDashDotDot
    }

    /// <summary>The kinds of chart a chart widget can be switched to.</summary>
    public enum ChartType
    {
        Column,
        Bar,
        Line,
        Area,
        SplineArea,
        Scatter,
        Pie,
        Doughnut,
        Funnel,
        Pyramid
    }

    /// <summary>The sparkline a card draws (its name is what the page is given).</summary>
    public enum SparklineType
    {
        line
    }

    /// <summary>The kinds of table a data source's schema lists.</summary>
    public enum TableTypes
    {
        Table,
        View,
        StoredProcedure
    }

    /// <summary>How a widget's title is aligned (the names and order of the designer's horizontal alignments).</summary>
    public enum LabelHorizontalAlignment
    {
        Left,
        Center,
        Right,
        Stretch
    }
}
