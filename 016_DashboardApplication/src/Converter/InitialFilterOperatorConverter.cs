/*
 * Turns a filter join operator, given as localized text or its English keyword, into the matching
 * operator Grid from Generic.xaml for display. Unmatched values give null.
 */
using DashboardApplication.Views;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace DashboardApplication.Converter
{
    public class InitialFilterOperatorConverter : IValueConverter
    {
        #region Methods

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ResourceDictionary dictionary = new ResourceDictionary() { Source = new System.Uri("pack://application:,,,/Themes/Generic.xaml") };
            // value must be non-null because ToString is called on it; any object is accepted and
            // compared by its string form.
            string type1 = (string)value.ToString();
            // Each branch accepts either the localized ResourceWrapper text or the fixed English
            // word, so "AND" works whatever the UI language. Comparison is exact and
            // case-sensitive.
            if (type1 == Localization.ResourceWrapper.InitialFilterAnd || type1 == "AND")
            {
                if (dictionary["AND_Operator"] as Grid is Grid viewbox)
                {
                    return viewbox;
                }
            }
            else if (type1 == Localization.ResourceWrapper.InitialFilterOr || type1 == "OR")
            {
                if (dictionary["OR_Operator"] as Grid is Grid viewbox1)
                {
                    return viewbox1;
                }
            }
            else if (type1 == Localization.ResourceWrapper.InitialFilterAndNot || type1 == "AND NOT")
            {
                // AND NOT maps to the NAND_Operator grid and OR NOT to NOR_Operator.
                if (dictionary["NAND_Operator"] as Grid is Grid viewbox2)
                {
                    return viewbox2;
                }
            }
            else if (type1 == Localization.ResourceWrapper.InitialFilterOrNot || type1 == "OR NOT")
            {
                if (dictionary["NOR_Operator"] as Grid is Grid viewbox3)
                {
                    return viewbox3;
                }
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
        #endregion
    }
}
