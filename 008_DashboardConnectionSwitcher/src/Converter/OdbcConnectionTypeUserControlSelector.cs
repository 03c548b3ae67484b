/*
 * Chooses the Visibility of an ODBC sub-panel from the Syncfusion OdbcDbmsType value it is bound
 * to, with the panel's tag given as ConverterParameter. Each of the five handled members, SQL,
 * MySql, Oracle, MsAccess and Hive, is paired with one tag, and the panel whose tag matches is
 * Visible. Unlike ConnectionTypeConverter, anything unmatched ends as Collapsed rather than null.
 * ConvertBack returns null, so the binding only flows from source to target.
 */
#region Using Namespace

using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

#endregion


namespace DashboardConnectionSwitcher.Converter
{
    public class OdbcConnectionTypeUserControlSelector : IValueConverter
    {
        #region ValueConverter Methods
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (parameter is string)
            {
                string parameterString = parameter as string;
                // The value must be a boxed OdbcDbmsType; a null value makes the unboxing cast
                // throw.
                switch ((Syncfusion.Dashboard.Base.Data.OdbcDbmsType)value)
                {
                    // The SQL member is matched by the tag "Sql"; tag comparison is
                    // case-sensitive, so a parameter of "SQL" gives Collapsed.
                    case Syncfusion.Dashboard.Base.Data.OdbcDbmsType.SQL:
                        {
                            if (parameterString == "Sql")
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        }
                    case Syncfusion.Dashboard.Base.Data.OdbcDbmsType.MySql:
                        {
                            if (parameterString == "MySql")
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        }
                    case Syncfusion.Dashboard.Base.Data.OdbcDbmsType.Oracle:
                        {
                            if (parameterString == "Oracle")
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        }
                    case Syncfusion.Dashboard.Base.Data.OdbcDbmsType.MsAccess:
                        {
                            if (parameterString == "MsAccess")
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        }
                    case Syncfusion.Dashboard.Base.Data.OdbcDbmsType.Hive:
                        {
                            if (parameterString == "Hive")
                                return Visibility.Visible;
                            else
                                return Visibility.Collapsed;
                        }
                }
            }
            // Reached for a non-string parameter and for any enum value without a case above.
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
        #endregion
    }
}
