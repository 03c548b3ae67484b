/*
 * Filters the function list shown in an expression editor by a category index. values[0] is a
 * boxed int that selects the category, and values[1] is the List<MathFunction>. Indexes 1 to 8
 * each keep one FunctionType. Index 0, and any other number, returns the whole list unfiltered.
 * ConvertBack returns null.
 */
using DashboardApplication.DataConnection.ViewModel;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System.Linq;
using System.Globalization;

namespace DashboardApplication.Converter
{
    public class ExpressionEditorConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Both inputs must have resolved. If either is still UnsetValue, the converter returns
            // null and the editor receives no list.
            if (values[0] != DependencyProperty.UnsetValue && values[1] != DependencyProperty.UnsetValue)
            {
                List<MathFunction> mathfunctions = values[1] as List<MathFunction>;
                int converterType = (int)values[0];
                switch (converterType)
                {
                    case 0:
                        return mathfunctions;

                    case 1:
                        return mathfunctions.Where(j => j.FunctionType == FunctionType.Numbers);

                    case 2:
                        return mathfunctions.Where(j => j.FunctionType == FunctionType.Aggregation);

                    case 3:
                        return mathfunctions.Where(j => j.FunctionType == FunctionType.Conditional);

                    case 4:
                        return mathfunctions.Where(j => j.FunctionType == FunctionType.Logical);

                    case 5:
                        // The date and string categories also list MAX and MIN by exact name,
                        // whatever their FunctionType. A function named MAX therefore appears here
                        // as well as under the index of its own type.
                        return mathfunctions.Where(j => j.FunctionType == FunctionType.Date || j.FunctionName.Equals("MAX") || j.FunctionName.Equals("MIN"));

                    case 6:
                        return mathfunctions.Where(j => j.FunctionType == FunctionType.String || j.FunctionName.Equals("MAX") || j.FunctionName.Equals("MIN"));

                    case 7:
                        
                        return mathfunctions.Where(j => j.FunctionType == FunctionType.Filter);

                    case 8:
                        return mathfunctions.Where(j => j.FunctionType == FunctionType.Row);

                    default:
                        return mathfunctions;
                }
            }
            return null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
