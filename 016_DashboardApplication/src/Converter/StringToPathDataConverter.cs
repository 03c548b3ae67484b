/*
 * Maps a widget type string and an optional subtype to an icon resource from the DashboardControls
 * theme dictionary, for use in multi-bindings. Convert reads values[0] as the type. For Chart,
 * ComboChart, ProportionChart, LinearGauge, DrillChart and CheckBox it also reads values[1] as the
 * subtype; other types ignore it. A null subtype selects a default icon for its type, while a type
 * or subtype with no matching branch yields null. ConvertBack throws, so bindings using this
 * converter must be one-way.
 */
using System.Windows;
using System.Windows.Data;

namespace DashboardApplication.Converter
{
    public class StringToPathDataConverter : IMultiValueConverter
    {
        #region Public Methods
        
		/// <summary>
		/// Each call returns one entry of a freshly loaded ResourceDictionary. values[0] must be
		/// non-null because ToString is called on it directly.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals")]
		public object Convert(object[] values, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The checks below link the strings representing the widget types and subtypes
            // to the particular widget icon that will be used by the toolbox and the properties pane.
            // Eg: The type "Chart" with the subtype "Line" will be converted to the icon for the line chart widget.

            string widgetStringRepresentation = values[0].ToString();

            // The dictionary is loaded on every call rather than cached, so each returned icon
            // comes from a newly parsed copy of DashboardControls.xaml. Looking up a key the theme
            // does not define returns null.
            var resourceDictionary = new ResourceDictionary
            {
                Source = new System.Uri("pack://application:,,,/DashboardControls/Themes/DashboardControls.xaml", System.UriKind.RelativeOrAbsolute)
            };

            // Type names are compared with exact, case-sensitive equality, so "chart" matches no
            // branch and the method returns null. Only the FilterCombobox check further down
            // ignores case.
            if (string.Equals(widgetStringRepresentation, "Chart"))
            {
                // values[1] is read here, so for the subtype-bearing types the array must hold at
                // least two elements. A null second value selects the plain column chart icon in
                // the else branch.
                if (values[1] != null)
                {
                    string subType = values[1].ToString();

                    // A subtype not listed in this chain, such as "Pie" under "Chart", leaves the
                    // block without returning and reaches the final return null.
                    if (subType == "Column")
                    {
                        return resourceDictionary["Chart"];
                    }
                    else if (subType == "Bar")
                    {
                        return resourceDictionary["BarIcon"];
                    }
                    else if (subType == "SplineArea")
                    {
                        return resourceDictionary["SplineAreaIcon"];
                    }
                    else if (subType == "Line")
                    {
                        return resourceDictionary["LineIcon"];
                    }
                    else if (subType == "Area")
                    {
                        return resourceDictionary["AreaIcon"];
                    }
                    else if (subType == "Scatter")
                    {
                        return resourceDictionary["ScatterIcon"];
                    }
                    else if (subType == "Spline")
                    {
                        return resourceDictionary["SplineIcon"];
                    }
                    else if (subType == "Bubble")
                    {
                        return resourceDictionary["BubbleIcon"];
                    }
                    else if (subType == "StackingColumn")
                    {
                        return resourceDictionary["StackingColumnIcon"];
                    }
                    else if (subType == "StackingBar")
                    {
                        return resourceDictionary["StackingBarIcon"];
                    }
                    else if (subType == "StackingArea")
                    {
                        return resourceDictionary["StackingAreaIcon"];
                    }
                    else if (subType == "StackingColumn100")
                    {
                        // The 100 percent stacking variants reuse the icons of the ordinary
                        // stacking series, so StackingColumn and StackingColumn100 render
                        // identically.
                        return resourceDictionary["StackingColumnIcon"];
                    }
                    else if (subType == "StackingBar100")
                    {
                        return resourceDictionary["StackingBarIcon"];
                    }
                    else if (subType == "StackingArea100")
                    {
                        return resourceDictionary["StackingAreaIcon"];
                    }
                }
                else
                {
                    return resourceDictionary["Chart"];
                }
            }
            else if (widgetStringRepresentation == "ComboChart")
            {
                // ComboChart accepts only five subtypes. Its Column subtype and a null subtype
                // both map to the ComparisonChart icon, not the Chart icon used above.
                if (values[1] != null)
                {
                    string subType = values[1].ToString();

                    if (subType == "Column")
                    {
                        return resourceDictionary["ComparisonChart"];
                    }
                    else if (subType == "Line")
                    {
                        return resourceDictionary["LineIcon"];
                    }
                    else if (subType == "Area")
                    {
                        return resourceDictionary["AreaIcon"];
                    }
                    else if (subType == "StackingColumn")
                    {
                        return resourceDictionary["StackingColumnIcon"];
                    }
                    else if (subType == "StackingArea")
                    {
                        return resourceDictionary["StackingAreaIcon"];
                    }
                }
                else
                {
                    return resourceDictionary["ComparisonChart"];
                }
            }
            else if (widgetStringRepresentation == "ProportionChart")
            {
                // A null subtype gives the generic ProportionChart icon, while an unlisted subtype
                // gives null.
                if (values[1] != null)
                {
                    string subType = values[1].ToString();

                    if (subType == "Funnel")
                    {
                        return resourceDictionary["FunnelIcon"];
                    }
                    else if (subType == "Pyramid")
                    {
                        return resourceDictionary["PyramidIcon"];
                    }
                    else if (subType == "Pie")
                    {
                        return resourceDictionary["PieIcon"];
                    }
                    else if (subType == "Doughnut")
                    {
                        return resourceDictionary["DoughnutIcon"];
                    }
                }
                else
                {
                    return resourceDictionary["ProportionChart"];
                }
            }
            else if (widgetStringRepresentation == "LinearGauge")
            {
                if (values[1] != null)
                {
                    string subType = values[1].ToString();

                    // Only the exact strings Horizontal and Vertical select an orientation. A null
                    // subtype falls back to the horizontal gauge icon.
                    if (subType == "Horizontal")
                    {
                        return resourceDictionary["HLinearGauge"];
                    }
                    else if (subType == "Vertical")
                    {
                        return resourceDictionary["VLinearGauge"];
                    }
                }
                else
                {
                    return resourceDictionary["HLinearGauge"];
                }
            }
            else if (widgetStringRepresentation == "BubbleMap")
            {
                // This and the other single-icon types ignore values[1] entirely, so the second
                // binding has no effect on their icon.
                return resourceDictionary["BubbleMap"];
            }
            else if (widgetStringRepresentation == "ChoroplethMap")
            {
                return resourceDictionary["ChoroplethMap"];
            }
            else if (widgetStringRepresentation == "Gauge")
            {
                return resourceDictionary["Gauge"];
            }
            else if (widgetStringRepresentation == "DrillChart")
            {
                // DrillChart shares icons with the chart and proportion branches. With no subtype
                // it shows the pie icon.
                if (values[1] != null)
                {
                    string subType = values[1].ToString();

                    if (subType == "Pie")
                    {
                        return resourceDictionary["PieIcon"];
                    }
                    else if (subType == "Column")
                    {
                        return resourceDictionary["Chart"];
                    }
                    else if (subType == "Bar")
                    {
                        return resourceDictionary["BarIcon"];
                    }
                    else if (subType == "Doughnut")
                    {
                        return resourceDictionary["DoughnutIcon"];
                    }
                }
                else
                {
                    return resourceDictionary["PieIcon"];
                }
            }
            else if (widgetStringRepresentation == "BulletGraph")
            {
                return resourceDictionary["BulletGraph"];
            }
            else if (widgetStringRepresentation == "TagCloud")
            {
                return resourceDictionary["TagCloud"];
            }
            else if (widgetStringRepresentation == "TreeMap")
            {
                return resourceDictionary["TreeMap"];
            }
            else if (widgetStringRepresentation == "Grid")
            {
                return resourceDictionary["Grid"];
            }
            else if (widgetStringRepresentation == "RangeSlider")
            {
                return resourceDictionary["RangeSlider"];
            }
            else if (widgetStringRepresentation == "RangeNavigator")
            {
                return resourceDictionary["RangeNavigator"];
            }
            else if (widgetStringRepresentation == "Label" || widgetStringRepresentation == "FLabel")
            {
                return resourceDictionary["Label"];
            }
            else if (widgetStringRepresentation == "Image")
            {
                return resourceDictionary["Image"];
            }
            else if (widgetStringRepresentation == "ComboBox" || string.Equals("FilterCombobox", widgetStringRepresentation, System.StringComparison.InvariantCultureIgnoreCase))
            {
                return resourceDictionary["ComboBox"];
            }
            else if (widgetStringRepresentation == "Card")
            {
                return resourceDictionary["Card"];
            }
            else if (widgetStringRepresentation == "DatePicker")
            {
                return resourceDictionary["DatePicker"];
            }
            else if (widgetStringRepresentation == "CheckBox")
            {
                // The CheckBox type also covers radio buttons through its subtype. Any subtype
                // other than RadioButton or CheckBox falls out of this block, and the method
                // returns null.
                if (values[1] != null)
                {
                    string subType = values[1].ToString();

                    if(subType == "RadioButton")
                        
                        return resourceDictionary["RadioButton"];

                    else if(subType == "CheckBox")

                        return resourceDictionary["CheckBox"];

                }
                else
                {
                    return resourceDictionary["CheckBox"];
                }
            }
            else if (widgetStringRepresentation == "ListBox")
            {
                return resourceDictionary["ListBox"];
            }
            else if (widgetStringRepresentation == "PivotGrid")
            {
                // Resource keys need not match the type name: PivotGrid uses Pivot_Grid and
                // CardControl uses CardL.
                return resourceDictionary["Pivot_Grid"];
            }
            else if (widgetStringRepresentation == "CardControl")
            {
                return resourceDictionary["CardL"];
            }
            else if (widgetStringRepresentation == "CustomWidget")
            {
                return resourceDictionary["CustomWidget"];
            }
            // Reached for an unrecognised type. Also reached when a subtype-bearing type gets a
            // subtype outside its list.
            return null;
        }

        /// <summary>
        /// Conversion back from an icon to type strings is not supported, so a TwoWay or
        /// OneWayToSource binding through this converter throws when it writes back.
        /// </summary>
        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }

        #endregion Public Methods
    }
}
