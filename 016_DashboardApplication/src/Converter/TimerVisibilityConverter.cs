/*
 * Shows a scheduler field only when the bound mode string equals the mode named in the converter
 * parameter. Both are compared against five mode strings held by ResourceWrapper. Any non-string
 * input, or a parameter that is none of those modes, gives Collapsed.
 */
using DashboardApplication.Localization;
using System.Windows;
using System.Windows.Data;

namespace DashboardApplication.Converter
{
    public class TimerVisibilityConverter : IValueConverter
    {
        #region Public Methods

        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string paramValue = parameter as string;
            string uiValue = value as string;
            if (paramValue != null && uiValue != null)
            {
                // Example: with parameter SchedularWeekMode, a value of SchedularWeekMode gives
                // Visible, while a value of SchedularDailyMode drops to Collapsed below.
                if (paramValue == ResourceWrapper.SchedularHourMode)
                {
                    if (uiValue == ResourceWrapper.SchedularHourMode)
                    {
                        return Visibility.Visible;
                    }
                }
                else if (paramValue == ResourceWrapper.SchedularDailyMode)
                {
                    if (uiValue == ResourceWrapper.SchedularDailyMode)
                    {
                        return Visibility.Visible;
                    }
                }
                else if (paramValue == ResourceWrapper.SchedularWeekMode)
                {
                    if (uiValue == ResourceWrapper.SchedularWeekMode)
                    {
                        return Visibility.Visible;
                    }
                }
                else if (paramValue == ResourceWrapper.SchedularMonthMode)
                {
                    if (uiValue == ResourceWrapper.SchedularMonthMode)
                    {
                        return Visibility.Visible;
                    }
                }
                else if (paramValue == ResourceWrapper.SchedularYearMode)
                {
                    if (uiValue == ResourceWrapper.SchedularYearMode)
                    {
                        return Visibility.Visible;
                    }
                }
                // Reached when the parameter names a mode but the value differs. Also reached when
                // the parameter matches no mode, even if it equals the value.
                return Visibility.Collapsed;
            }
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Passes the text through instead of mapping a Visibility back to a mode; value must
            // be non-null.
            return value.ToString();
        }

        #endregion Public Methods
    }
}
