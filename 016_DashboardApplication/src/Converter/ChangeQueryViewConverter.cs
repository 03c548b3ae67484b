/*
 * Decides, as a boolean, whether a query view option is available. The inputs are a flag plus a
 * connection provider type and an ODBC database type. While the flag is unset or false, the option
 * stays available. Only a set flag with both types present can turn it off, depending on the
 * provider and database combination.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Syncfusion.Dashboard.Base.Data;

namespace DashboardApplication.Converter
{
    public class ChangeQueryViewConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // values[0] must be a bool when it is set, because the next line casts it.
            if (values[0] != null && values[0] != DependencyProperty.UnsetValue)
            {
                // values[1] and values[2] are read only after the flag is known to be true, so a
                // false flag never touches them.
                if ((bool)values[0] && values[1] != null && values[1] != DependencyProperty.UnsetValue &&
                    values[2] != null && values[2] != DependencyProperty.UnsetValue)
                {
                    ConnectionProviderType connectionType = (ConnectionProviderType)values[1];
                    OdbcDbmsType odbcDatabaseType = (OdbcDbmsType)values[2];
                    // For a DB2 database, four provider types disable the option, and any other
                    // provider continues to the next check. For example, an Odbc provider with DB2
                    // passes both checks and gives true.
                    if (odbcDatabaseType == OdbcDbmsType.DB2)
                    {
                        switch (connectionType)
                        {
                            case ConnectionProviderType.DB2:
                            case ConnectionProviderType.OdbcAnsiSql:
                            case ConnectionProviderType.MsOleDbDb2:
                            case ConnectionProviderType.CsvFile:
                                return false;
                        }
                    }
                    // These three database types disable the option for every provider.
                    if (odbcDatabaseType == OdbcDbmsType.PgSql || odbcDatabaseType == OdbcDbmsType.SQLite
                        || odbcDatabaseType == OdbcDbmsType.Sybase)
                    {
                        return false;
                    }
                    return true;
                }
                return true;
            }
            return true;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Binding back is not supported and throws.
            throw new NotSupportedException();
        }
    }
}
