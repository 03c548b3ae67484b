using System.Windows.Data;
using Syncfusion.Dashboard.Base.Serialization;

namespace DashboardApplication.Converter
{
    /// <summary>
    /// SelectedConditionConverter This converter class used to convert Conditions based enum value to integer and vice versa
    /// </summary>
    public class SelectedConditionConverter : IValueConverter
    {
        #region Convert Value

        /// <summary>
        /// This method is used to convert enum value to integer
        /// </summary>
        /// <param name="value">value to convert</param>
        /// <param name="targetType">target Type</param>
        /// <param name="parameter">parameter</param>
        /// <param name="culture">culture</param>
        /// <returns>returns integer value</returns>
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The combo box order is Equals=0, NotEquals=1, GreaterThan=2, LesserThan=3,
            // GreaterThanOrEquials=4, LesserThanOrEquals=5. Null, a non-Conditions value or an
            // unlisted member gives 0.
            if (value != null && value is Conditions)
            {
                if ((Conditions)value == Conditions.Equals)
                {
                    return 0;
                }
                else if ((Conditions)value == Conditions.GreaterThan)
                {
                    return 2;
                }
                else if ((Conditions)value == Conditions.GreaterThanOrEquials)
                {
                    return 4;
                }
                else if ((Conditions)value == Conditions.LesserThan)
                {
                    return 3;
                }
                else if ((Conditions)value == Conditions.LesserThanOrEquals)
                {
                    return 5;
                }
                else if ((Conditions)value == Conditions.NotEquals)
                {
                    return 1;
                }
            }

            return 0;
        }

        /// <summary>
        /// This method is used to convert integer value to enum type
        /// </summary>
        /// <param name="value">value</param>
        /// <param name="targetType">targetType</param>
        /// <param name="parameter">parameter</param>
        /// <param name="culture">culture</param>
        /// <returns>Returns Condition enum value</returns>
        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // This casts the boxed int straight to Conditions, so it compares by the enum's
            // underlying numbers and not by the combo box order above. The round trip holds only
            // where the two numberings agree.
            if (value != null && value is int)
            {
                if ((Conditions)value == Conditions.Equals)
                {
                    return Conditions.Equals;
                }
                else if ((Conditions)value == Conditions.GreaterThan)
                {
                    return Conditions.GreaterThan;
                }
                else if ((Conditions)value == Conditions.GreaterThanOrEquials)
                {
                    return Conditions.GreaterThanOrEquials;
                }
                else if ((Conditions)value == Conditions.LesserThan)
                {
                    return Conditions.LesserThan;
                }
                else if ((Conditions)value == Conditions.LesserThanOrEquals)
                {
                    return Conditions.LesserThanOrEquals;
                }
                else if ((Conditions)value == Conditions.NotEquals)
                {
                    return Conditions.NotEquals;
                }
            }

            // Null, a value that is not an int, or a number that matches no listed member falls
            // back to Conditions.Equals.
            return Conditions.Equals;
        }
        #endregion  
    }
}
