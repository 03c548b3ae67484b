/*
 * Holds chart display settings as plain settable properties: visibility flags for adornment info,
 * axes and legend, two pie and doughnut sizing numbers, and label rotation and legend position as
 * strings with defaults.
 */
namespace DashboardApplication.Modules.Controls
{
    public class ChartPropertiesFromJS
    {
        public bool ShowAdornmentInfo { get; set; }

        public bool ShowXAxis { get; set; }

        public bool ShowYAxis { get; set; }
        
        public bool ShowSecondaryYAxis { get; set; }

        public bool ShowLegend { get; set; }

        public double PieDoughnutCoefficient { get; set; }

        public double DoughnutSize { get; set; }

        /// <summary>
        /// Starts as "Minus90Degree", so the rotation has a value even if it is never set; the
        /// setter stores any string unchecked.
        /// </summary>
        private string _labelRotationValue = "Minus90Degree";

        public string LabelRotationValue
        {
            get
            {
                return _labelRotationValue;
            }

            set
            {
                _labelRotationValue = value;
            }
        }

        /// <summary>
        /// Starts as "Bottom" when never assigned, and any string is accepted as given.
        /// </summary>
        private string _legendPosition = "Bottom";

        public string LegendPosition
        {
            get
            {
                return _legendPosition;
            }

            set
            {
                _legendPosition = value;
            }
        }
    }
}
