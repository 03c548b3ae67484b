namespace Syncfusion.Dashboard.Base.Data.Common
{
    /// <summary>
    /// The bins a numeric column is grouped into: the column binned, the bins' size and the
    /// range of its values.
    /// </summary>
    public class BinProperties
    {
        public string BinName { get; set; }

        public string SourceColumn { get; set; }

        public double BinSize { get; set; }

        public double MinValue { get; set; }

        public double MaxValue { get; set; }

        /// <summary>Gets or sets the number of distinct values of the column.</summary>
        public double CntDValue { get; set; }

        /// <summary>Gets or sets the difference between the greatest and least value.</summary>
        public double DiffValue { get; set; }
    }
}
