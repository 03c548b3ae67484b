/*
 * Returns a bool that is true only when values[0] is one of the localized Last, Next, Past or
 * UpCome texts and values[1] is none of the year, quarter, month or week to date texts.
 */
using DashboardApplication.Localization;
using System;
using System.Windows.Data;

namespace DashboardApplication.Converter
{
    public class RelativeDateUCInstanceToEnabledConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Example: Last with the month to date text gives false, while Next with any other
            // period gives true. A null first value matches none of the texts and gives false.
            return ((string)values[0] == ResourceWrapper.RelationalSplitButtonHeaderTextLast ||
                (string)values[0] == ResourceWrapper.RelationalSplitButtonHeaderTextNext ||
                (string)values[0] == ResourceWrapper.RelationalSplitButtonHeaderTextPast ||
                (string)values[0] == ResourceWrapper.RelationalSplitButtonHeaderTextUpCome) 
                && 
                ((string)values[1] != ResourceWrapper.RelationalSplitButtonHeaderTextYearToDate
                && (string)values[1] != ResourceWrapper.RelationalSplitButtonHeaderTextQuarterToDate
                && (string)values[1] != ResourceWrapper.RelationalSplitButtonHeaderTextMonthToDate
                && (string)values[1] != ResourceWrapper.RelationalSplitButtonHeaderTextWeekToDate);
        }

        /// <summary>
        /// Nothing is written back to the sources.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
