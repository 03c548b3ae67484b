namespace DashboardApplication.Converter.DataConnection
{
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Data.OdbcAnsiSql;
    using System;
    using System.Globalization;
    using System.Text.RegularExpressions;
    using System.Windows.Data;

    /// <summary>
    /// Converter for the transferring the text from the joinTableField.
    /// </summary>
    public class JoinEditorTextBoxConverter : IMultiValueConverter
    {
        /// <summary>
        /// Convert the text for data grid and only column for CSV.
        /// </summary>
        /// <param name="values">The parameter is used to get the string from the multivalueconverter.</param>
        /// <param name="targetType">The parameter is target type of the converter.</param>
        /// <param name="parameter">The parameter is for the optional value.</param>
        /// <param name="culture">The parameter is for the localization.</param>
        /// <returns>Converted string will be sent in this function.</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // A schema entry already carries its display caption, so no source-specific parsing is
            // needed and values[1] and values[2] are not read.
            if (values[0] is SchemaInfo)
            {
                return (values[0] as SchemaInfo).Caption;
            }

            string removeSpecialChar = string.Empty;
            string[] convertedjoinField;
            // values[1] and values[2] must hold names of ConnectionProviderType and OdbcDbmsType;
            // parsing ignores case and throws on any other text or on null.
            ConnectionProviderType sourceType = (ConnectionProviderType)Enum.Parse(typeof(ConnectionProviderType), values[1].ToString(), true);
            OdbcDbmsType odbcType = (OdbcDbmsType)Enum.Parse(typeof(OdbcDbmsType), values[2].ToString(), true);

            switch (sourceType)
            {
                case ConnectionProviderType.SqlServer: // SqlServer
                case ConnectionProviderType.MySql: // MySql
                case ConnectionProviderType.OleDb:// OleDb
                    // The split pattern holds capture groups, so Regex.Split keeps each matched
                    // delimiter as its own array element, and the indexes below count those too.
                    removeSpecialChar = @"(\[)|(\])";
                    break;
                case ConnectionProviderType.PostgreSQL:// PostgreSQL
                    // The last two alternatives are the same, so this pattern matches a dot or a
                    // double quote.
                    removeSpecialChar = @"(\.)|(\"")|(\"")";
                    break;
                case ConnectionProviderType.OracleDataSource:// Oracle
                case ConnectionProviderType.OracleClientDriver: // OracleProvider
                case ConnectionProviderType.SQLiteClientData://SQLite
                case ConnectionProviderType.CSV:// CSV
                    removeSpecialChar = @"(\`)";
                    break;

                // For the generic provider the name comes straight from the fourth binding value;
                // the converter parameter "Table" picks the table name, anything else the column
                // name.
                case ConnectionProviderType.Any: // Any
                    if (values.Length >= 4)
                    {
                        if (values[3] is OdbcAnsiSqlSchemaInfo)
                        {
                            if ("Table".Equals(parameter))
                            {
                                return (values[3] as OdbcAnsiSqlSchemaInfo).TableName;
                            }
                            else
                            {
                                return (values[3] as OdbcAnsiSqlSchemaInfo).ColumnName;
                            }
                        }
                    }

                    // With fewer than four values or no OdbcAnsiSqlSchemaInfo, the pattern stays
                    // empty and the code falls through to the split below.
                    break;
                case ConnectionProviderType.Odbc: // Odbc
                    switch (odbcType)
                    {
                        case OdbcDbmsType.SqlServer: // SqlServer
                            removeSpecialChar = @"(\[)|(\])";
                            break;
                        case OdbcDbmsType.MySql: // MySql
                            removeSpecialChar = @"(\`)";
                            break;
                        case OdbcDbmsType.DB2:// DB2
                            removeSpecialChar = @"\.";
                            break;
                        case OdbcDbmsType.Sybase:// Sybase
                            removeSpecialChar = @"(\[)|(\])";
                            break;
                        case OdbcDbmsType.Oracle:// Oracle
                            removeSpecialChar = @"(\`)";
                            break;

                        // Other ODBC types keep an empty pattern and end in the default branch
                        // further down, which returns an empty string.
                        default:
                            break;
                    }

                    break;
            }

            // An empty pattern splits at every position, so the array length then depends on the
            // text length.
            convertedjoinField = Regex.Split(values[0].ToString(), removeSpecialChar);
            if (sourceType == ConnectionProviderType.PostgreSQL)
            {
                // The array length tells how many delimiter parts the field had, and so which
                // element holds the wanted name; exactly 7 and more than 7 choose different
                // positions.
                if (convertedjoinField.Length == 7)
                {
                    return convertedjoinField[4];
                }
                else if (convertedjoinField.Length > 6)
                {
                    return convertedjoinField[8];
                }

                // With too few parts, the whole text is returned with its double quotes removed.
                return values[0].ToString().Replace("\"", string.Empty);
            }
            else if (sourceType != ConnectionProviderType.Odbc)
            {
                // Besides bracket sources, this branch also serves backtick sources and the
                // generic provider, yet the fallback below removes only square brackets.
                if (convertedjoinField.Length > 6 && sourceType != ConnectionProviderType.Any)
                {
                    return convertedjoinField[6];
                }
                else
                {
                    return values[0].ToString().Replace("[", string.Empty).Replace("]", string.Empty);
                }
            }
            else
            {
                switch (odbcType)
                {
                    case OdbcDbmsType.SqlServer: // SqlServer
                        if (convertedjoinField.Length > 6)
                        {
                            return convertedjoinField[6];
                        }
                        else
                        {
                            return values[0].ToString().Replace("[", string.Empty).Replace("]", string.Empty);
                        }

                    case OdbcDbmsType.MySql: // MySql
                        // Only lengths 5 and 9 are handled; any other count returns the text with
                        // its backticks removed.
                        if (convertedjoinField.Length == 5)
                        {
                            return convertedjoinField[2];
                        }
                        else if (convertedjoinField.Length == 9)
                        {
                            return convertedjoinField[6];
                        }

                        return values[0].ToString().Replace("`", string.Empty).Replace("`", string.Empty);
                    case OdbcDbmsType.DB2:// DB2
                        // The result is the element after the first dot when there are more than
                        // two parts, or else the element at index 1.
                        if (convertedjoinField.Length > 2)
                        {
                            return convertedjoinField[2];
                        }

                        return convertedjoinField.Length > 1 ? convertedjoinField[1] : convertedjoinField[0];
                    case OdbcDbmsType.Sybase:// Sybase
                        if (convertedjoinField.Length > 6)
                        {
                            return convertedjoinField[6];
                        }
                        else
                        {
                            return values[0].ToString().Replace("[", string.Empty).Replace("]", string.Empty);
                        }

                    case OdbcDbmsType.Oracle:// Oracle
                        if (convertedjoinField.Length > 6)
                        {
                            return convertedjoinField[6];
                        }
                        else
                        {
                            return values[0].ToString().Replace("[", string.Empty).Replace("]", string.Empty);
                        }

                    // can't modify in the table and column name as we are not aware of the odbc source.
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Converting back is not supported.
        /// </summary>
        /// <param name="value">The parameter is used the get the value from the table/Column type of the combobox.</param>
        /// <param name="targetTypes">The parameter is to get the target source type of the binding element.</param>
        /// <param name="parameter">The parameter is to get the element name.</param>
        /// <param name="culture">It is for localization.</param>
        /// <returns>Nothing; the conversion is not supported.</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Converting back is not supported; a two-way binding on this converter throws.
            throw new NotSupportedException();
        }
    }
}
