namespace Syncfusion.Dashboard.Base.Filter
{
    /// <summary>
    /// The condition of a dimension (text) filter. Include, In and Equals keep the listed values;
    /// Exclude and NotEquals drop them; Contains, StartsWith and EndsWith match a part of the text.
    /// </summary>
    public enum TextFilterOption
    {
        Include,
        Exclude,
        ExcludeAll,
        In,
        Equals,
        NotEquals,
        Contains,
        StartsWith,
        EndsWith,
        IndexOf,
        EqualTo = Equals
    }

    /// <summary>
    /// The condition of a measure (number) filter.
    /// </summary>
    public enum NumberFilterOption
    {
        Equals,
        NotEquals,
        GreaterThan,
        GreaterThanOrEqualTo,
        LessThan,
        LessThanOrEqualTo,
        Between,
        NotBetween,
        EqualTo = Equals,
        IsEqualTo = Equals
    }

    /// <summary>
    /// What a filter does with the values it lists.
    /// </summary>
    public enum FilterColumnAction
    {
        Include,
        Exclude,
        Filter,
        Range,
        OnGridScroll
    }

    /// <summary>
    /// How the initial date of a date filter is given.
    /// </summary>
    public enum InitialDateType
    {
        Exact,
        Relative,
        FromToDateTime
    }

    /// <summary>
    /// The kind of an exact date filter.
    /// </summary>
    public enum DateFilterType
    {
        None,
        Single,
        Range
    }

    /// <summary>
    /// The operator a filter column was set with.
    /// </summary>
    public enum OperatorType
    {
        None,
        Range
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
        IsEndingWith
    }
}
