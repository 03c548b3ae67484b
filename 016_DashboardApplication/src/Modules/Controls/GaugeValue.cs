/*
 * Holds one gauge's data as settable properties with no logic: an actual and a target number, each
 * with a flag, plus a title, range bounds and a string value.
 */
using System.Windows;
using Syncfusion.Windows.Shared;

namespace DashboardApplication.Modules.Controls
{
    class GaugeValue
    {
        public bool HasActualValue { get; set; }
        public bool HasTarget { get; set; }
        public double ActualValue { get; set; }
        public double TargetValue { get; set; }
        public string Title { get; set; }
        public double RangeStartValue { get; set; }
        public double RangeEndValue { get; set; }
        public string Value { get; set; }
    }
}
