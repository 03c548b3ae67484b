namespace Syncfusion.Dashboard.Base.Data
{
    /// <summary>
    /// A separator character of a number format: the one the culture writes and the one shown.
    /// </summary>
    public class Separators
    {
        /// <summary>Gets or sets the separator the culture writes.</summary>
        public string CurrentValue { get; set; }

        /// <summary>Gets or sets the separator shown in its place.</summary>
        public string AliasValue { get; set; }
    }
}
