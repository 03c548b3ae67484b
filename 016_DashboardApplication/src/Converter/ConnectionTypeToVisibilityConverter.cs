/*
 * Computes a Visibility from a connection provider type, an ODBC database type and a connection
 * string. File-like and service providers are always hidden. Access providers are shown only for
 * .mdb or .accdb files. ODBC providers depend on the database type, and every other case stays
 * visible.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Data;
using Syncfusion.Dashboard.Base.Data;

namespace DashboardApplication.Converter
{
    public class ConnectionTypeToVisibilityConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values[0] != null && values[0] != DependencyProperty.UnsetValue)
            {
                ConnectionProviderType connectionType = (ConnectionProviderType)values[0];
                // A missing or unset database type defaults to DB2. DB2 matches no case in the
                // Odbc switch, so it ends as Visible.
                OdbcDbmsType odbcDatabaseType = ((values[1] != null) && (values[1] != DependencyProperty.UnsetValue)) ? (OdbcDbmsType)values[1] : OdbcDbmsType.DB2;
                switch (connectionType)
                {
                    case ConnectionProviderType.Excel:
                    case ConnectionProviderType.SSAS:
                    case ConnectionProviderType.CsvFile:
                    case ConnectionProviderType.OData:
                    case ConnectionProviderType.CSV:
                    case ConnectionProviderType.Json:
                        return Visibility.Collapsed;
                    case ConnectionProviderType.Access:
                    case ConnectionProviderType.AnsiAccess:
                        if (values[2] != null && values[2] != DependencyProperty.UnsetValue)
                        {
                            // Only the text before the first semicolon is treated as a file path.
                            // For example, "data.accdb;x" gives the extension ".accdb".
                            string extension = Path.GetExtension(values[2].ToString().Split(';')[0]);
                            // The extension check is ordinal and case-sensitive, so ".MDB" is
                            // hidden. If values[2] is missing, the Access case breaks out and is
                            // shown.
                            if ((!extension.Equals(".mdb") && !extension.Equals(".accdb")) || extension.Equals(".db"))
                            {
                                return Visibility.Collapsed;
                            }
                        }
                        break;
                    case ConnectionProviderType.OdbcAnsiSql:
                        return Visibility.Visible;
                    case ConnectionProviderType.Odbc:
                        // SQLite, PostgreSQL and Sybase are shown and MsSql is hidden. Any other
                        // database type breaks out and is shown.
                        switch (odbcDatabaseType)
                        {
                            case OdbcDbmsType.SQLite:
                            case OdbcDbmsType.PgSql:
                            case OdbcDbmsType.Sybase:
                                return Visibility.Visible;
                            case OdbcDbmsType.MsSql:
                                return Visibility.Collapsed;
                        }
                        break;
                }
                return Visibility.Visible;
            }
            // A missing or unset provider type leaves the element visible.
            return Visibility.Visible;
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Returns null, so the binding does not write values back.
            return null;
        }
    }
}
