using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows;
namespace DashboardApplication.DataConnection.Converter

{
    /// <summary>
    /// This class is used to change the visibility of the schedulr types
    /// </summary>
    public class SchedulerTypeVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Converts the enum value of the schedule types to extension element visibility
        /// </summary>
        /// <param name="value">SchedulerType</param>
        /// <param name="targetType">Not used</param>
        /// <param name="parameter">SchedulerType enum value</param>
        /// <param name="culture">Not used</param>
        /// <returns>Returns the visibility</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The parameter names the schedule type a given element belongs to. The element shows
            // only when the bound value is the type just before it in the order Once, Daily,
            // Weekly, Monthly, Yearly.
            string scheduleType = parameter as string;
            switch ((SchedulerType)value)
            {
                case SchedulerType.Once:
                    // Example: value Once with parameter "Daily" gives Visible; value Once with
                    // "Weekly" gives Collapsed.
                    if (scheduleType == SchedulerType.Daily.ToString())
                    {
                        return Visibility.Visible;
                    }
                    else
                    {
                        return Visibility.Collapsed;
                    }

                case SchedulerType.Daily:
                    if (scheduleType == SchedulerType.Weekly.ToString())
                    {
                        return Visibility.Visible;

                    }
                    else
                    {
                        return Visibility.Collapsed;

                    }

                case SchedulerType.Weekly:
                    if (scheduleType == SchedulerType.Monthly.ToString())
                    {
                        return Visibility.Visible;

                    }
                    else
                    {
                        return Visibility.Collapsed;

                    }
                case SchedulerType.Monthly:
                    if (scheduleType == SchedulerType.Yearly.ToString())
                    {
                        return Visibility.Visible;

                    }
                    else
                    {
                        return Visibility.Collapsed;
                    }

            }
            // Any other value, including Yearly, returns Collapsed. A null
            // value throws on the cast above.
            return Visibility.Collapsed;
        }
        /// <summary>
        /// Returns null, so values are not converted back to the source.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
