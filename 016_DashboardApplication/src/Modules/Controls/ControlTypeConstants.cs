using System.Windows;

namespace DashboardApplication.Modules.Controls
{
    /// <summary>
    /// Turns a canvas element into a category label so saving, exporting and property handling can
    /// branch on one string instead of on concrete widget types.
    /// </summary>
    internal static class ControlTypeConstants
    {
        internal static string EjBubbleMap = "BubbleMap";
        internal static string EjCard = "Card";
        internal static string EjChart = "Chart";
        internal static string EjCheckBox = "CheckBox";
        internal static string EjChoroplethMap = "ChoroplethMap";
        /// <summary>
        /// The label is "ComboChart", not "ComparisonChart", so anything keyed on the stored string
        /// must use this value.
        /// </summary>
        internal static string EjComparisonChart = "ComboChart";
        internal static string EjDatePicker = "DatePicker";
        internal static string EjDrillChart = "DrillChart";
        /// <summary>
        /// A filter combo box maps to the generic "ComboBox" label.
        /// </summary>
        internal static string EjFilterCombo = "ComboBox";
        internal static string EjGauge = "Gauge";
        internal static string EjGrid = "Grid";
        internal static string EjListBox = "ListBox";
        internal static string EjProportionChart = "ProportionChart";
        internal static string EjRadioButton = "RadioButton";
        internal static string EjRangeNavigator = "RangeNavigator";
        internal static string EjRangeSlider = "RangeSlider";
        internal static string EjTreeMap = "TreeMap";
        internal static string Image = "Image";
        internal static string Label = "Label";
        internal static string PivotGrid = "PivotGrid";
        internal static string FilterArea = "Filter";
        internal static string CustomWidget = "CustomWidget";
        public static string GetControlType(FrameworkElement uiElement)
        {
            // Matching is on the runtime type's simple name, so renaming a widget class or
            // subclassing it silently yields the empty label; namespaces are ignored. A null
            // element throws here.
            switch (uiElement.GetType().Name)
            {
                case "DashboardLabel":
                    return Label;
                case "DashboardImage":
                    return Image;
                case "DashboardEjGrid":
                    return EjGrid;
                case "DashboardEjChart":
                    return EjChart;
                // DashboardEjDrillChart and DashboardEjRadioButton have labels above but no case
                // here, so they fall to the empty label.
                case "DashboardEjComparisonChart":
                    return EjComparisonChart;
                case "DashboardEjProportionChart":
                    return EjProportionChart;
                case "DashboardEjRangeSlider":
                    return EjRangeSlider;
                case "DashboardEjTreeMap":
                    return EjTreeMap;
                case "DashboardEjBubbleMap":
                    return EjBubbleMap;
                case "DashboardEjChoroplethMap":
                    return EjChoroplethMap;
                case "DashboardEjGauge":
                    return EjGauge;
                case "DashboardEjFilterComboBox":
                    return EjFilterCombo;
                case "DashboardEjCard":
                    return EjCard;
                case "DashboardEjRangeNavigator":
                    return EjRangeNavigator;
                case "DashboardEjDatePicker":
                    return EjDatePicker;
                case "DashboardEjCheckBox":
                    return EjCheckBox;
                case "DashboardEjListBox":
                    return EjListBox;
                case "DashboardPivotGrid":
                    return PivotGrid;
                case "DashboardFilterArea":
                    return FilterArea;
                case "DashboardCustomWidget":
                    return CustomWidget;
                // Unknown elements return an empty string rather than null, so callers can compare
                // without a null check.
                default:
                    return "";
            }
        }  
    }
}
