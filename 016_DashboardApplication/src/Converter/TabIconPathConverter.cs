/*
 * Picks the tab icon resource from three bound values. When the second value is null, the first is
 * treated as a fixed tab key: Control, DataSource, or anything else for Home. Otherwise the second
 * value is a widget type and, for some types, the third is a sub-type such as a chart series kind.
 * Icons are looked up by key in the DashboardControls theme dictionary. A known widget type with
 * an unrecognised sub-type, or an unknown widget type, yields null.
 */
using System;
using System.Windows.Data;
using System.Windows;
using DashboardApplication.Properties;
using Syncfusion.Windows.Shared;
using Syncfusion.Dashboard.Base.Data;
using System.Windows.Controls;
using System.Globalization;
using System.Timers;
using Syncfusion.Dashboard.Serialization;
using DashboardApplication.Modules.Controls;
using DashboardApplication.Modules;
namespace DashboardApplication.Converter
{
    /// <summary>
    /// The binding supplies values in the order tab key, widget type, sub-type; only the forward
    /// conversion does any work.
    /// </summary>
    public class TabIconPathConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // A new ResourceDictionary is created and loaded from the pack URI on every call, so
            // each conversion reads the theme resources afresh rather than sharing one instance.
            ResourceDictionary resourceDictionary = new ResourceDictionary() { Source = new Uri(@"pack://application:,,,/DashboardControls/Themes/DashboardControls.xaml", UriKind.RelativeOrAbsolute) };
            // A null widget type marks a fixed tab rather than a widget tab, and only then is the
            // first value consulted.
            if (values[1] == null)
            {
                // Convert.ToString turns a null first value into an empty string, which falls to
                // the default case and gives the Home icon.
                var tabKey = System.Convert.ToString(values[0], CultureInfo.InvariantCulture);
                switch (tabKey)
                {
                    case "Control":
                        return resourceDictionary["TabControl"];
                    case "DataSource":
                        return resourceDictionary["TabDataSource"];
                    default:
                        return resourceDictionary["TabHome"];
                }
            }
            else
            {
                // Widget types with sub-types read the third value, so the binding must then
                // supply at least three values. A null sub-type falls back to the type's own
                // default icon.
                switch (values[1].ToString())
                {
                    case ("Chart"):
                        // Example: type Chart with sub-type StackingBar100 returns
                        // Tabstack_bar_100, while a sub-type outside this list, such as Pie,
                        // returns null instead of the generic chart icon.
                        if (values[2] != null)
                        {
                            switch (values[2].ToString())
                            {
                                case ("Column"):
                                    // Column charts and drill charts with a Column sub-type share
                                    // this same TabChart icon.
                                    return resourceDictionary["TabChart"];

                                case ("Bar"):
                                    return resourceDictionary["TabBarIcon"];

                                case ("SplineArea"):
                                    return resourceDictionary["TabSplineAreaIcon"];

                                case ("Line"):
                                    return resourceDictionary["TabLineIcon"];

                                case ("Area"):
                                    return resourceDictionary["TabAreaIcon"];

                                case ("Scatter"):
                                    return resourceDictionary["TabScatterIcon"];

                                case ("Spline"):
                                    return resourceDictionary["TabSplineIcon"];

                                case ("Bubble"):
                                    return resourceDictionary["TabBubbleIcon"];

                                case ("StackingColumn"):
                                    return resourceDictionary["TabStackingColumnIcon"];

                                case ("StackingBar"):
                                    return resourceDictionary["TabStackingBarIcon"];

                                case ("StackingArea"):
                                    return resourceDictionary["TabStackingAreaIcon"];

                                case ("StackingColumn100"):
                                    return resourceDictionary["Tabstack_column_100"];

                                case ("StackingBar100"):
                                    return resourceDictionary["Tabstack_bar_100"];

                                case ("StackingArea100"):
                                    return resourceDictionary["Tabstack_area_100"];

                                default:
                                    return null;
                            }
                        }
                        // Reached only when the sub-type is null, and gives the same icon as a
                        // Column sub-type.
                        return resourceDictionary["TabChart"];

                    // Combo charts reuse the line, area and stacking icons of ordinary charts;
                    // only Column maps to the comparison icon, which is also the default here.
                    case ("ComboChart"):
                        if (values[2] != null)
                        {
                            switch (values[2].ToString())
                            {
                                case ("Column"):
                                    // Bar, Spline and the 100 percent stacking kinds are not
                                    // accepted for combo charts and give null.
                                    return resourceDictionary["TabComparisonChart"];
                                case ("Line"):
                                    return resourceDictionary["TabLineIcon"];

                                case ("Area"):
                                    return resourceDictionary["TabAreaIcon"];

                                case ("StackingColumn"):
                                    return resourceDictionary["TabStackingColumnIcon"];

                                case ("StackingArea"):
                                    return resourceDictionary["TabStackingAreaIcon"];

                                default:
                                    return null;
                            }
                        }
                        return resourceDictionary["TabComparisonChart"];

                    // Proportion charts accept only the four listed sub-types; a null sub-type
                    // gives the generic proportion icon.
                    case ("ProportionChart"):
                        if (values[2] != null)
                        {
                            switch (values[2].ToString())
                            {
                                case ("Funnel"):
                                    return resourceDictionary["TabFunnelIcon"];

                                case ("Pyramid"):
                                    return resourceDictionary["TabPyramidIcon"];

                                case ("Pie"):
                                    return resourceDictionary["TabPieIcon"];

                                case ("Doughnut"):
                                    return resourceDictionary["TabDoughnutIcon"];

                                default:
                                    return null;
                            }
                        }
                        return resourceDictionary["TabProportionChart"];

                    case ("BubbleMap"):
                        return resourceDictionary["TabBubbleMap"];

                    case ("ChoroplethMap"):
                        return resourceDictionary["TabChoroplethMap"];

                    case ("Gauge"):
                        return resourceDictionary["TabGauge"];

                    // Drill charts share the pie, column, bar and doughnut icons with the other
                    // chart groups, and fall back to the pie icon when no sub-type is given.
                    case ("DrillChart"):
                        if (values[2] != null)
                        {
                            switch (values[2].ToString())
                            {
                                case ("Pie"):
                                    return resourceDictionary["TabPieIcon"];

                                case ("Column"):
                                    return resourceDictionary["TabChart"];

                                case ("Bar"):
                                    return resourceDictionary["TabBarIcon"];

                                case ("Doughnut"):
                                    return resourceDictionary["TabDoughnutIcon"];

                                default:
                                    return null;
                            }
                        }
                        return resourceDictionary["TabPieIcon"];

                    // Map, gauge, tree map, grid and range widgets have a single icon each and
                    // ignore the third value.
                    case ("TreeMap"):
                        return resourceDictionary["TabTreeMap"];

                    case ("Grid"):
                        return resourceDictionary["TabGrid"];

                    case ("RangeSlider"):
                        return resourceDictionary["TabRangeSlider"];

                    case ("RangeNavigator"):
                        return resourceDictionary["TabRangeNavigator"];

                    // FLabel and Label are separate widget types that resolve to the same icon.
                    case ("FLabel"):
                        return resourceDictionary["TabLabel"];

                    case ("Label"):
                        return resourceDictionary["TabLabel"];

                    case ("Image"):
                        return resourceDictionary["TabImage"];

                    // ComboBox and FilterCombobox share one icon, and the comparison is
                    // case-sensitive, so "FilterComboBox" would not match.
                    case ("ComboBox"):
                    case ("FilterCombobox"):
                        {
                            return resourceDictionary["TabComboBox"];
                        }

                    case ("Card"):
                        return resourceDictionary["TabCard"];

                    case ("DatePicker"):
                        return resourceDictionary["TabDatePicker"];

                    // The CheckBox widget type also covers radio buttons, which are distinguished
                    // by the sub-type; a null sub-type gives the check box icon.
                    case ("CheckBox"):
                        if (values[2] != null)
                        {
                            switch (values[2].ToString())
                            {
                                case ("RadioButton"):
                                    return resourceDictionary["TabRadioButton"];

                                case ("CheckBox"):
                                    return resourceDictionary["TabCheckBox"];

                                default:
                                    return null;
                            }
                        }
                        return resourceDictionary["TabCheckBox"];

                    case ("ListBox"):
                        return resourceDictionary["TabListBox"];

                    case ("PivotGrid"):
                        return resourceDictionary["TabPivot_Grid"];
                    // The custom widget icon is chosen by type alone, whatever the custom widget
                    // is.
                    case ("CustomWidget"):
                        return resourceDictionary["TabCustomWidget"];
                    default:
                        // Unknown widget types break out of the switch and reach the null return
                        // below.
                        break;
                }
            }
            return null;
        }

        /// <summary>
        /// Conversion back is not implemented and returns null.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

}
