/*
 * Returns a bool for a multi-binding of three values: the selected filter list, the filter combo
 * box and a flag. The flag only matters for a combo box that selects its first item by default and
 * has nothing selected.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

using DashboardApplication.Modules.Controls;
using Syncfusion.Dashboard.Base.Serialization;

namespace DashboardApplication.Converter
{
    internal class ClearFilterVisibilityConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // values[1] is read before the length check, so the binding must supply at least two
            // values.
            if (values[1] is DashboardEjFilterComboBox && values.Length > 2 && values[2] != null)
            {
                if ((values[1] as DashboardEjFilterComboBox).SelectFirstItemByDefault)
                {
                    // For example, an empty or null selection together with a flag of true gives
                    // true.
                    if (values[0] == null || (values[0] != null && (values[0] as List<SelectedFilterValue>).Count == 0))
                    {
                        return (bool)values[2];
                    }
                }
            }
            // In all other cases the result is true only for a non-empty
            // List<SelectedFilterValue>.
            return values[0] != null && values[0] is List<SelectedFilterValue> && (values[0] as List<SelectedFilterValue>).Count > 0;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
