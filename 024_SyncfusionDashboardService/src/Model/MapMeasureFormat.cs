/*
 * Groups the number format settings for a map measure: decimals, culture, prefix, suffix,
 * separators, negative-value pattern, format and abbreviation type.
 */
namespace Syncfusion.DashboardService.Model
{
    public class MapMeasureFormat
    {
        public int DecimalPoints { get; set; }

        public string Culture { get; set; }

        public string Prefix { get; set; }

        public string Suffix { get; set; }

        public Dashboard.Base.Data.Separators DecimalSeparator { get; set; }

        public Dashboard.Base.Data.Separators GroupSeparator { get; set; }

        public string NegativeValueFormat { get; set; }

        public string MeasureFormat { get; set; }

        public string AbbreviationType { get; set; }
    }
}
