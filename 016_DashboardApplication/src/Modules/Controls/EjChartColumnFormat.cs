/*
 * Carries column number-formatting settings as plain properties: culture, decimal points, unit,
 * format, negative-value format, prefix, suffix, and the group and decimal separators.
 */
using Syncfusion.Dashboard.Base.Data;

namespace DashboardApplication.Modules.Controls
{
    public class EjChartColumnFormat
    {
        public string StringFormat { get; set; }

        public string Culture { get; set; }

        public string DecimalPoints { get; set; }

        public string Unit { get; set; }

        public string Format { get; set; }

        public string NegativeValueFormat { get; set; }

        public string Prefix { get; set; }

        public string Suffix { get; set; }

        public Separators GroupSeparator { get; set; }

        public Separators DecimalSeparator { get; set; }
    }
}
