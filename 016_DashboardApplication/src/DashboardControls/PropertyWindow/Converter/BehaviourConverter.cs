/*
 * Shows an element only when the bound value's text equals the ResourceWrapper filter panel type
 * that pairs with the converter parameter, and collapses it otherwise. There are five pairings:
 * combo, checkbox, datepicker, slider and listbox. ConvertBack returns null, so only the
 * source-to-target direction does anything.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using DashboardApplication.Localization;

namespace DashboardApplication.DashboardControls.PropertyWindow.Converter
{
    public class BehaviourConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value collapses the element whatever the parameter is. With a non-null value,
            // the parameter must be non-null too, since its ToString is called.
            if (value != null)
            {
                // For example, a value equal to FilterPanelTypeCheckBox gives Visible for
                // parameter "checkbox" and Collapsed for "combo".
                if (value.ToString() == ResourceWrapper.FilterPanelTypeComboBox && parameter.ToString() == "combo")
                {
                    return Visibility.Visible;
                }
                else if (value.ToString() == ResourceWrapper.FilterPanelTypeCheckBox && parameter.ToString() == "checkbox")
                {
                    return Visibility.Visible;
                }
                else if (value.ToString() == ResourceWrapper.FilterPanelTypeDatePicker && parameter.ToString() == "datepicker")
                {
                    return Visibility.Visible;
                }
                else if (value.ToString() == ResourceWrapper.FilterPanelTypeRangeSlider && parameter.ToString() == "slider")
                {
                    return Visibility.Visible;
                }
                else if (value.ToString() == ResourceWrapper.FilterPanelTypeListBox && parameter.ToString() == "listbox")
                {
                    return Visibility.Visible;
                }
            }

            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
