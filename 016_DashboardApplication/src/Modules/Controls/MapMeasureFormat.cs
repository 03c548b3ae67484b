using Syncfusion.Dashboard.Base.Data;

namespace DashboardApplication.Modules.Controls
{
    /// <summary>
    /// The format of a map measure, as the map page reads it for its tooltips and legend.
    /// </summary>
    public class MapMeasureFormat
    {
        public string Culture { get; set; }

        public int DecimalPoints { get; set; }

        public string MeasureFormat { get; set; }

        public string NegativeValueFormat { get; set; }

        public Separators DecimalSeparator { get; set; }

        public Separators GroupSeparator { get; set; }

        public string Prefix { get; set; }

        public string Suffix { get; set; }

        public string AbbreviationType { get; set; }
    }
}
