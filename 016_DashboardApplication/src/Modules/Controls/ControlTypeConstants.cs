/*
 * Turns a WPF element into a short control-type string by matching the simple name of its runtime
 * class against a fixed set of class names. Each match returns one of the string constants
 * declared here. An element whose class is not listed yields an empty string instead of an error.
 */
using System.Windows;

namespace DashboardApplication.Modules.Controls
{
    internal static class ControlTypeConstants
    {
        /// <summary>
        /// Callers get the string value, which can differ from the field name: EjComparisonChart
        /// holds "ComboChart" and EjFilterCombo holds "ComboBox".
        /// </summary>
        internal const string EjBubbleMap = "BubbleMap";
        internal const string EjCard = "Card";
        internal const string EjChart = "Chart";
        internal const string EjCheckBox = "CheckBox";
        internal const string EjChoroplethMap = "ChoroplethMap";
        internal const string EjComparisonChart = "ComboChart";
        internal const string EjDatePicker = "DatePicker";
        internal const string EjDrillChart = "DrillChart";
        internal const string EjFilterCombo = "ComboBox";
        internal const string EjGauge = "Gauge";
        internal const string EjGrid = "Grid";
        internal const string EjListBox = "ListBox";
        internal const string EjProportionChart = "ProportionChart";
        internal const string EjRadioButton = "RadioButton";
        internal const string EjRangeNavigator = "RangeNavigator";
        internal const string EjRangeSlider = "RangeSlider";
        internal const string EjTreeMap = "TreeMap";
        internal const string Image = "Image";
        internal const string Label = "Label";
        internal const string PivotGrid = "PivotGrid";
        internal const string FilterArea = "Filter";
        internal const string CustomWidget = "CustomWidget";
        /// <summary>
        /// uiElement must not be null, because GetType() is called on it at once and would throw a
        /// NullReferenceException. Only the runtime class of the instance counts, so a subclass of
        /// a listed class gets no match under its own name.
        /// </summary>
        public static string GetControlType(FrameworkElement uiElement)
        {
            // Type.Name has no namespace and is compared exactly, with case, so
            // "DashboardEjFilterComboBox" returns "ComboBox" while "dashboardEjFilterComboBox"
            // falls to the default.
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
                // Unknown types give an empty string, never null, so callers can test the result
                // with an empty-string check.
                default:
                    return "";
            }
        }  
    }
}
