/*
 * Two one-way WPF value converters turn a bound value and a string converter parameter into a
 * Visibility. Several elements can bind to the same value with different parameters, so exactly
 * one panel shows for a given state. InitialFilterConverters picks filter-input panels from a
 * selected condition text or a bool flag. OdbcConnectionTypeUserControlSelector picks a connection
 * panel from an ODBC DBMS type.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;
using Syncfusion.Dashboard.Base.Data;
using Localization = DashboardApplication.Localization;
using System.Windows.Media.Animation;
using Syncfusion.Dashboard.Base.Filter;
using DashboardApplication.ViewModel;
using Syncfusion.Dashboard.Serialization;
using System.Windows.Threading;

namespace DashboardApplication.Converter
{
    public class InitialFilterConverters : IValueConverter
    {
        /// <summary>
        /// The parameter names the panel asking whether it should show, and each branch answers
        /// Visible only for its own state. Any exception inside the branches is logged, and null is
        /// returned instead of a Visibility.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A direct cast, outside the try, so a non-string parameter throws to the caller
            // rather than being logged. A null parameter falls through to Collapsed.
            string converterParameter = (string)parameter;
            // Only the Measure branches use this; it is null when the bound value is not a string,
            // and the resulting exception is caught below.
            string selectedString = value as string;
            if (value != null && converterParameter != null)
            {
                try
                {
                    if (converterParameter.Equals("MeasureSingle"))
                    {
                        // Contains rather than Equals, so every localized condition whose text
                        // includes the "is between" or "is not between" wording selects the
                        // two-value panel, and every other condition selects the single-value panel.
                        if (!selectedString.Contains(Localization.ResourceWrapper.UserControlMultipleSelectionComboBoxIsBetween) && !selectedString.Contains(Localization.ResourceWrapper.UserControlMultipleSelectionComboBoxIsNotBetween))
                        {
                            return Visibility.Visible;

                        }
                    }
                    else if (converterParameter.Equals("MeasureDouble"))
                    {
                        // This is the exact complement of the MeasureSingle test, so for any
                        // string one of the two measure panels is visible.
                        if (selectedString.Contains(Localization.ResourceWrapper.UserControlMultipleSelectionComboBoxIsBetween) || selectedString.Contains(Localization.ResourceWrapper.UserControlMultipleSelectionComboBoxIsNotBetween))
                        {
                            return Visibility.Visible;
                        }
                    }
                    else if (converterParameter.Equals("DimensionMultiple"))
                    {
                        // Object equality against the localized inclusion text, so the match must
                        // be exact, not a substring. DimensionSingle below is its complement.
                        if (value.Equals(Localization.ResourceWrapper.UserControlMultipleSelectionComboBoxInclusion))
                        {
                            return Visibility.Visible;
                        }
                    }
                    else if (converterParameter.Equals("DimensionSingle"))
                    {
                        if (!value.Equals(Localization.ResourceWrapper.UserControlMultipleSelectionComboBoxInclusion))
                        {
                            return Visibility.Visible;
                        }
                    }
                    else if (converterParameter.Equals("dateSingle"))
                    {
                        // dateSingle and dateRange expect a bool; true shows the single-date panel
                        // and false shows the range panel. A non-bool value makes the cast throw,
                        // which is logged.
                        if ((bool)value)
                        {
                            return Visibility.Visible;
                        }
                    }
                    else if (converterParameter.Equals("dateRange"))
                    {
                        if (!(bool)value)
                        {
                            return Visibility.Visible;
                        }
                    }
                    else if (converterParameter.Equals("CustomizedDate"))
                    {
                        // Visible for any condition other than exact date and relative dates, so
                        // CustomizedDate, DefaultDate and RelativeDate show exactly one panel for
                        // any value.
                        if (!value.Equals(Localization.ResourceWrapper.RelationalSplitButtonHeaderTextExactDate) && !value.Equals(Localization.ResourceWrapper.InitialFilterUserControlDimensionConditionItemRelativeDates))
                        {
                            return Visibility.Visible;
                        }
                    }
                    else if (converterParameter.Equals("DefaultDate"))
                    {
                        if (value.Equals(Localization.ResourceWrapper.RelationalSplitButtonHeaderTextExactDate))
                        {
                            return Visibility.Visible;
                        }
                    }
                    else if (converterParameter.Equals("RelativeDate"))
                    {
                        if (value.Equals(Localization.ResourceWrapper.InitialFilterUserControlDimensionConditionItemRelativeDates))
                        {
                            return Visibility.Visible;
                        }
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLog.WriteExceptionLog(ex);
                    return null;
                }
            }
            // Reached for a null value or parameter, an unknown parameter, or a branch whose test
            // failed.
            return Visibility.Collapsed;
        }


        /// <summary>
        /// Returning null makes the converter usable only in one-way bindings.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

    }


    /// <summary>
    /// Each panel passes its own name as the parameter, and only the panel matching the bound DBMS
    /// type is Visible.
    /// </summary>
    public class OdbcConnectionTypeUserControlSelector : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string converterParam = parameter as string;


            if (converterParam != null)
            {
                // The value is unboxed directly, so it must be an OdbcDbmsType; a null or other
                // type throws, since there is no catch here.
                var connectionType = (OdbcDbmsType)value;

                switch (connectionType)
                {
                    case OdbcDbmsType.SqlServer:
                        // Parameter names do not match enum names. For example, SqlServer with
                        // "Sql" gives Visible, while SqlServer with "MySql" gives Collapsed.
                        return (converterParam == "Sql") ? Visibility.Visible : Visibility.Collapsed;
                    case OdbcDbmsType.MySql: return (converterParam == "MySql") ? Visibility.Visible : Visibility.Collapsed;
                    case OdbcDbmsType.Oracle: return (converterParam == "Oracle") ? Visibility.Visible : Visibility.Collapsed;
                    // Microsoft Access is matched by the parameter "MsAccess".
                    case OdbcDbmsType.MicrosoftAccess: return (converterParam == "MsAccess") ? Visibility.Visible : Visibility.Collapsed;
                    case OdbcDbmsType.Hive: return (converterParam == "Hive") ? Visibility.Visible : Visibility.Collapsed;
                    // Enum values without a case collapse every panel.
                    default:
                        return Visibility.Collapsed;

                }
            }
            // A missing or non-string parameter hides the element regardless of the value.
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
