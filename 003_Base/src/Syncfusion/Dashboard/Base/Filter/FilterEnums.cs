namespace Syncfusion.Dashboard.Base.Filter
{
    /// <summary>
    /// Which rows of a master widget a filter action's cases are made from: the row the user picks
    /// or all rows (the filter action window's names), or the selected or all fields.
    /// </summary>
    public enum FilterActionScheme
    {
        MasterRowSchema,
        MasterAllRowSchema,
        Selected,
        All
    }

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
        Is_Not_In,
        Inclusion,
        Exclusion,
        Is_In,
        Is,
        Begins,
        NotContains,
        DoesNotContains,
        NotEqual,
        EqualTo = Equals,
        Starts_With = StartsWith,
        Ends_With = EndsWith,
        Not_Contains = NotContains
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
        LessThanEqualTo,
        GreaterThanEqualTo,
        LessThanOrEqual,
        GreaterThanOrEqual,
        InRange,
        NotInRange,
        Not_Equal_To,
        Is_Between,
        Is_Not_Between,
        EqualTo = Equals,
        IsEqualTo = Equals,
        Equal_To = Equals,
        Less_Than = LessThan,
        Greater_Than = GreaterThan,
        Less_Than_Or_Equal = LessThanOrEqual,
        Greater_Than_Or_Equal = GreaterThanOrEqual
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
        OnGridScroll,
        Custom,
        Remove,
        In,
        Not_In,
        Update
    }

    /// <summary>
    /// How the initial date of a date filter is given.
    /// </summary>
    public enum InitialDateType
    {
        Exact,
        Relative,
        FromToDateTime,
        CustomRange,
        DateRange,
        RelativeDate,
        InitialFilter,
        ExactDate,
        DateTime
    }

    /// <summary>
    /// The kind of an exact date filter.
    /// </summary>
    public enum DateFilterType
    {
        None,
        Single,
        Range,
        From,
        Till,
        Between,
        AtLeast,
        AtMost,
        StartToEnd,
        StartToOtherDate,
        OtherDateToEnd,
        LessThanEqual,
        GreaterThanEqual,
        BetDate,
        GreaterThanEqualDate,
        LessThanEqualDate,
        RangeFilters,
        After,
        Before
    }
}
