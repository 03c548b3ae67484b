/*
 * Holds the number format of a measure, with defaults set by the constructor and a Clone whose
 * separators are separate objects.
 */
namespace Syncfusion.Dashboard.Base.Data
{
    /// <summary>
    /// The number format of a measure: decimals, separators, unit, prefix and suffix.
    /// </summary>
    public class MeasureFormat
    {
        /// <summary>
        /// Defaults are two decimals, the Auto unit, en-US, a '.' decimal separator and a ',' group
        /// separator; the prefix and suffix start null.
        /// </summary>
        public MeasureFormat()
        {
            this.DecimalPoints = 2;
            this.Unit = NumberFormat.Auto;
            this.Culture = "en-US";
            this.DecimalSeparator = new Separators { CurrentValue = ".", AliasValue = "." };
            this.GroupSeparator = new Separators { CurrentValue = ",", AliasValue = "," };
        }

        public DataValueFormat FormatType { get; set; }

        public DataValueFormat Type { get; set; }

        public int DecimalPoints { get; set; }

        public NumberFormat Unit { get; set; }

        public NegativeValueFormat NegativeValueFormat { get; set; }

        public string Prefix { get; set; }

        public string Suffix { get; set; }

        public string Culture { get; set; }

        public Separators DecimalSeparator { get; set; }

        public Separators GroupSeparator { get; set; }

        public MeasureFormat Clone()
        {
            var copy = (MeasureFormat)this.MemberwiseClone();
            // MemberwiseClone shares the Separators objects, so new ones are made here, and
            // editing the copy's separators leaves this format's alone; a null separator becomes
            // one with null values.
            copy.DecimalSeparator = new Separators { CurrentValue = this.DecimalSeparator?.CurrentValue, AliasValue = this.DecimalSeparator?.AliasValue };
            copy.GroupSeparator = new Separators { CurrentValue = this.GroupSeparator?.CurrentValue, AliasValue = this.GroupSeparator?.AliasValue };
            return copy;
        }
    }
}
