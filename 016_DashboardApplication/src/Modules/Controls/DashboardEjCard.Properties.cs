/*
 * Each property below keeps no value of its own: its getter and setter go through GetValue and
 * SetValue on a dependency property field of the card, so bindings, styles and property-changed
 * callbacks see every change. Several fields do not match their property's name, so code that
 * calls GetValue directly must use the field names as written here.
 */
namespace DashboardApplication.Modules.Controls
{
    /// <summary>
    /// The card properties whose dependency properties the card registers.
    /// </summary>
    public partial class DashboardEjCard
    {
        public string LinkedReport
        {
            get { return (string)this.GetValue(LinkedReportProperty); }
            set { this.SetValue(LinkedReportProperty, value); }
        }

        public bool IsReportLinked
        {
            get { return (bool)this.GetValue(IsReportLinkedProperty); }
            set { this.SetValue(IsReportLinkedProperty, value); }
        }

        /// <summary>
        /// The low and high sparkline brushes are stored under LowValueColorProperty and
        /// HighValueColorProperty, without the Sparkline prefix of the property names.
        /// </summary>
        public System.Windows.Media.SolidColorBrush SparklineLowValueColor
        {
            get { return (System.Windows.Media.SolidColorBrush)this.GetValue(LowValueColorProperty); }
            set { this.SetValue(LowValueColorProperty, value); }
        }

        public System.Windows.Media.SolidColorBrush SparklineHighValueColor
        {
            get { return (System.Windows.Media.SolidColorBrush)this.GetValue(HighValueColorProperty); }
            set { this.SetValue(HighValueColorProperty, value); }
        }

        public bool DataConfigured
        {
            get { return (bool)this.GetValue(DataConfiguredtProperty); }
            set { this.SetValue(DataConfiguredtProperty, value); }
        }

        /// <summary>
        /// A bool despite its name, stored under IndicatorPropertyVisibility.
        /// </summary>
        public bool IndicatorVisibility
        {
            get { return (bool)this.GetValue(IndicatorPropertyVisibility); }
            set { this.SetValue(IndicatorPropertyVisibility, value); }
        }

        public bool EnableCompactView
        {
            get { return (bool)this.GetValue(EnableCompactViewVisibility); }
            set { this.SetValue(EnableCompactViewVisibility, value); }
        }
    }
}
