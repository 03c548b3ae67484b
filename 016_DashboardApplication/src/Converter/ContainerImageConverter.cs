/*
 * Maps a control or chart type name to a vector icon for data binding. Convert loads the
 * Generic.xaml theme dictionary, compares the incoming value's text against a fixed sequence of
 * names and returns the Viewbox stored under the matching key. The names come mostly from
 * ResourceWrapper and ControlTypeConstants, with one literal. Nothing is shared between calls,
 * because every conversion builds its own dictionary, and ConvertBack does no conversion.
 */
namespace DashboardApplication.Converter
{
    using DashboardApplication.Localization;
    using DashboardApplication.Modules.Controls;
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

    internal class ContainerImageConverter : IValueConverter
    {
        /// <summary>
        /// Returns the icon for value, or null in three cases: value is null, no name matches, or
        /// the keyed resource is not a Viewbox (the as cast yields null instead of throwing). For
        /// example, a value whose ToString equals ResourceWrapper.ToolboxPieControlName fails every
        /// earlier test and returns the resource keyed "pie".
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The dictionary is created and loaded anew on each call, so each conversion gets
            // Viewbox objects from its own dictionary rather than one instance shared between
            // bound elements; a WPF element can have only one visual parent. The cost is a fresh
            // load of Generic.xaml on every call.
            ResourceDictionary resources = new ResourceDictionary();
            resources.Source = new Uri("pack://application:,,,/Themes/Generic.xaml");
            if (value != null)
            {
                // Matching uses the value's ToString and the string == operator, which is ordinal
                // and case-sensitive, so the text must equal a name exactly. The branches are
                // tried in order and the first equal name wins, which matters only if two of the
                // names share the same text.
                string chartType = value.ToString();
                if (chartType == ResourceWrapper.ToolboxBarControlName)
                {
                    return (resources["bar"] as Viewbox);
                }
                if (chartType == ResourceWrapper.PropertiesWindowChartTypeStackedArea100)
                {
                    return (resources["100_Stacked_Area"] as Viewbox);
                }
                if (chartType == ResourceWrapper.PropertiesWindowChartTypeStackedBar100)
                {
                    return (resources["100_Stacked_Bar"] as Viewbox);
                }
                if (chartType == ResourceWrapper.PropertiesWindowChartTypeStackedColoumn100)
                {
                    return (resources["100_Stacked_Column"] as Viewbox);
                }
                if (chartType == ResourceWrapper.ToolboxStackedAreaControlName)
                {
                    return (resources["stacked_area"] as Viewbox);
                }
                if (chartType == ResourceWrapper.ToolboxStackedBarControlName)
                {
                    return (resources["stacked_bar"] as Viewbox);
                }
                if (chartType == ResourceWrapper.ToolboxStackedColumnControlName)
                {
                    return (resources["stacked_column"] as Viewbox);
                }
                if (chartType == ResourceWrapper.ToolboxAreaControlName)
                {
                    return (resources["area"] as Viewbox);
                }
                if (chartType == ResourceWrapper.ToolboxColumnControlName)
                {
                    return (resources["column_chart"] as Viewbox);
                }
                if (chartType == ResourceWrapper.ToolboxLineControlName)
                {
                    return (resources["line"] as Viewbox);
                }
                if (chartType == ResourceWrapper.ToolboxScatterControlName)
                {
                    return (resources["scatter"] as Viewbox);
                }
                if (chartType == ResourceWrapper.ToolboxSplineControlName)
                {
                    return (resources["spline"] as Viewbox);
                }
                if (chartType == ResourceWrapper.ToolboxDoughnutControlName)
                {
                    return (resources["donut"] as Viewbox);
                }
                if (chartType == ResourceWrapper.ToolboxFunnelControlName)
                {
                    return (resources["funnel"] as Viewbox);
                }
                if (chartType == ResourceWrapper.ToolboxPieControlName)
                {
                    return (resources["pie"] as Viewbox);
                }
                // This name is a fixed literal, unlike the others, so it is compared without going
                // through ResourceWrapper or ControlTypeConstants.
                if (chartType == "Pyramid")
                {
                    return (resources["pyramid"] as Viewbox);
                }
                if (chartType == ResourceWrapper.ControlTitleCard)
                {
                    return (resources["card"] as Viewbox);
                }
                // From here the names mix ResourceWrapper titles and ControlTypeConstants values.
                // Each maps to one key in Generic.xaml, and a key absent from that dictionary
                // makes the indexer give null, so the method returns null.
                if (chartType == ControlTypeConstants.EjGauge)
                {
                    return (resources["radial_gauge"] as Viewbox);
                }
                if (chartType == ResourceWrapper.ControlTitleTreeMap)
                {
                    return (resources["treemap"] as Viewbox);
                }
                if (chartType == ResourceWrapper.ToolboxBubbleControlName)
                {
                    return (resources["bubble"] as Viewbox);
                }
                if (chartType == ResourceWrapper.ControlTitleGrid)
                {
                    return (resources["grid"] as Viewbox);
                }
                if (chartType == ControlTypeConstants.EjBubbleMap)
                {
                    return (resources["bubbleMap"] as Viewbox);
                }
                if (chartType == ControlTypeConstants.EjChoroplethMap)
                {
                    return (resources["palletmap"] as Viewbox);
                }
                if (chartType == ControlTypeConstants.EjFilterCombo)
                {
                    return (resources["dropdown"] as Viewbox);
                }
                if (chartType == ControlTypeConstants.EjDatePicker)
                {
                    return (resources["datepicker"] as Viewbox);
                }
                if (chartType == ControlTypeConstants.EjRangeSlider)
                {
                    return (resources["slider"] as Viewbox);
                }
                if (chartType == ControlTypeConstants.EjListBox)
                {
                    return (resources["listbox"] as Viewbox);
                }
                if (chartType == ControlTypeConstants.EjCheckBox)
                {
                    return (resources["checkbox"] as Viewbox);
                }
                if (chartType == ControlTypeConstants.EjRadioButton)
                {
                    return (resources["optionbox"] as Viewbox);
                }
                if (chartType == ControlTypeConstants.EjRangeNavigator)
                {
                    return (resources["range_navigator"] as Viewbox);
                }
                if (chartType == ControlTypeConstants.Image)
                {
                    return (resources["image"] as Viewbox);
                }
                if (chartType == ControlTypeConstants.Label)
                {
                    return (resources["label"] as Viewbox);
                }
                if (chartType == ResourceWrapper.ToolboxComboChartControlName)
                {
                    return (resources["combo_chart"] as Viewbox);
                }
                if (chartType == ControlTypeConstants.PivotGrid)
                {
                    return (resources["pivot_grid"] as Viewbox);
                }
            }
            // Reached for a null value or for any text that matched none of the names above.
            return null;
        }

        /// <summary>
        /// Nothing is converted back; the method ignores its arguments and returns null rather than
        /// throwing.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
