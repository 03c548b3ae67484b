/*
 * Plain data holder for two on/off flags and three text settings, with no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Markup;

namespace DashboardApplication.Modules.Controls
{
    public class RangeNavigatorControlProperties
    {
        public bool ShowLabels { get; set; }
        public bool ShowToolTip { get; set; }
        /// <summary>
        /// Sizes are stored as unchecked text, so any string, including null, is accepted.
        /// </summary>
        public string Width { get; set; }
        public string Height { get; set; }
        public string IntervalType { get; set; }
    }
}
