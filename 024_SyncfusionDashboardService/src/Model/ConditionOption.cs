namespace Syncfusion.DashboardService.Model
{
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Specifies the conditional options available for series with Number as the value type.
    /// </summary>
    public enum ConditionOption
    {
        /// <summary>
        /// Conditional formatting is not applied.
        /// </summary>
        None,

        /// <summary>
        /// Series is highlighted when the value is increased compared with the previous value.
        /// </summary>
        Increases,

        /// <summary>
        /// Series is highlighted when the value is continuously increased compared with the previous value.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Continous",
            Justification = "Reviewed")]
        ContinousIncreases,

        /// <summary>
        /// Series is highlighted when the value is decreased compared with the previous value.
        /// </summary>
        Decreases,

        /// <summary>
        /// Series is highlighted when the value is continuously decreased compared with the previous value.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Continous",
            Justification = "Reviewed")]
        ContinousDecreases,

        /// <summary>
        /// Series is highlighted when the value is changed compared with the previous value.
        /// </summary>
        ValueChanges,
    }
}
