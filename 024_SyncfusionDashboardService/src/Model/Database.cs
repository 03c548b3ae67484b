namespace Syncfusion.DashboardService.Model
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// The IDashboardEntity interface.
    /// </summary>
    public interface IDashboardEntity
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        string Name { get; set; }
    }

    /// <summary>
    /// The LinkType enum.
    /// </summary>
    public enum LinkType
    {
        /// <summary>
        /// The dashboard.
        /// </summary>
        Dashboard,

        /// <summary>
        /// The url.
        /// </summary>
        Url,

        /// <summary>
        /// The tab.
        /// </summary>
        Tab,

        /// <summary>
        /// The report.
        /// </summary>
        Report
    }

    /// <summary>
    /// The sort order
    /// </summary>
    public enum SortOrder
    {
        /// <summary>
        /// The ascending
        /// </summary>
        Ascending,

        /// <summary>
        /// The descending
        /// </summary>
        Descending
    }

/// <summary>
    /// The assembly functions.
    /// </summary>
   [SuppressMessage("Microsoft.Naming", "CA1717:OnlyFlagsEnumsShouldHavePluralNames")]
    public enum FunctionTypes
    {
        /// <summary>
        /// The no functions.
        /// </summary>
        None = 0,

        /// <summary>
        /// The numbers.
        /// </summary>
        Numbers = 1,

        /// <summary>
        /// The aggregation.
        /// </summary>
        Aggregation = 2,

        /// <summary>
        /// The conditional.
        /// </summary>
        Conditional = 3,

        /// <summary>
        /// The logical.
        /// </summary>
        Logical = 4,

        /// <summary>
        /// The date.
        /// </summary>
        Date = 5,

        /// <summary>
        /// The string.
        /// </summary>
        String = 6,

        /// <summary>
        /// The arithmetic.
        /// </summary>
        Arithmetic = 7,

        /// <summary>
        /// The table.
        /// </summary>
        TableFunction = 8,

        /// <summary>
        /// The Filter.
        /// </summary>
        Filter = 9,
    }
}
