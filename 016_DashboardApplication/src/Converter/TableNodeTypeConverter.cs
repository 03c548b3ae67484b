/*
 * Picks the icon shown for each node of a database schema tree. A SchemaInfo node's TreeNodeType
 * chooses the icon group, and for columns the key flags and the DataType string choose the icon
 * within it. Icons are Grid resources looked up by key in Generic.xaml. Every failed lookup or
 * unmatched case falls through to a later, more general key. A null value gets the folder icon,
 * and anything else that cannot be matched gets the "type_misc" icon.
 */
namespace DashboardApplication.Converter
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Serialization;

    /// <summary>
    /// Class TableNodeTypeConverter.
    /// </summary>
    public class TableNodeTypeConverter : IValueConverter
    {
        #region Methods
        #region Public Methods

        /// <summary>
        /// Coverts the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>convert Value.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals")]
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The dictionary is built inside each call, so every conversion loads Generic.xaml
            // again and gets its own Grid instances. This matters because a WPF element can have
            // only one visual parent, and each tree row needs a separate icon object.
            var dictionary = new ResourceDictionary { Source = new Uri(@"pack://application:,,,/Themes/Generic.xaml") };
            // A null node is drawn as a folder. If "group_folder" is missing or is not a Grid, the
            // code goes on and ends at the "type_misc" fallback at the end of the method.
            if (value == null)
            {
                var imageValue = dictionary["group_folder"] as Grid;
                if (imageValue != null)
                {
                    return imageValue;
                }
            }

            // A value that is not a SchemaInfo skips the whole switch and gets the "type_misc"
            // icon.
            var nodeValue = value as SchemaInfo;
            if (nodeValue != null)
            {
                var schemaInfo = nodeValue as SchemaInfo;

                // Only Database, Tables, Cube and Column are handled here. Any other NodeType
                // leaves the switch without returning and gets the final "type_misc" fallback.
                switch (schemaInfo.TreeNodeType)
                {
                    // A database node uses the same folder icon as a null node.
                    case NodeType.Database:
                        var databaseImgValue = dictionary["group_folder"] as Grid;
                        if (databaseImgValue != null)
                        {
                            return databaseImgValue;
                        }

                        break;
                    // Tables and cubes share one icon, because the case labels stack.
                    case NodeType.Tables:
                    case NodeType.Cube:
                        var tableImgValue = dictionary["table"] as Grid;
                        if (tableImgValue != null)
                        {
                            return tableImgValue;
                        }

                        break;
                    // IsPrimaryKey is tested before IsForeignKey, so a column flagged as both gets
                    // the primary-key icon set.
                    case NodeType.Column:
                        if (schemaInfo.IsPrimaryKey)
                        {
                            // DataType is compared with ==, which is an ordinal, case-sensitive
                            // match. For example, "string" in lower case matches none of the tests
                            // in this branch and ends at "misc_pk".
                            if (schemaInfo.DataType == "String")
                            {
                                var value1 = dictionary["string_pk"] as Grid;
                                if (value1 != null)
                                {
                                    return value1;
                                }
                            }

                            if (schemaInfo.DataType == "nvarchar")
                            {
                                var value2 = dictionary["char_pk"] as Grid;
                                if (value2 != null)
                                {
                                    return value2;
                                }
                            }

                            // Three date spellings ("date", "DateTime", "datetimeoffset") share
                            // the date primary-key icon.
                            if (schemaInfo.DataType == "date" || schemaInfo.DataType == "DateTime" ||
                                schemaInfo.DataType == "datetimeoffset")
                            {
                                var value3 = dictionary["date_pk"] as Grid;
                                if (value3 != null)
                                {
                                    return value3;
                                }
                            }

                            // Floating and decimal types use the same "numeric_pk" icon as the
                            // integer group below. If this lookup fails, the integer test cannot
                            // match either, so control goes on to "misc_pk".
                            if (schemaInfo.DataType == "Decimal" || schemaInfo.DataType == "Double" || schemaInfo.DataType == "float" )
                            {
                                var value4 = dictionary["numeric_pk"] as Grid;
                                if (value4 != null)
                                {
                                    return value4;
                                }
                            }

                            // Binary and boolean columns share the "book_pk" resource.
                            if (schemaInfo.DataType == "Byte[]" || schemaInfo.DataType == "Boolean")
                            {
                                var value5 = dictionary["book_pk"] as Grid;
                                if (value5 != null)
                                {
                                    return value5;
                                }
                            }

                            // Worked case: a primary-key column with DataType "Int32" fails every
                            // earlier test, matches here and returns "numeric_pk".
                            if (schemaInfo.DataType == "Int16" || schemaInfo.DataType == "Int32" ||
                                schemaInfo.DataType == "Int64" || schemaInfo.DataType == "Integer" ||
                                schemaInfo.DataType == "numeric" || schemaInfo.DataType == "UInt32" ||
                                schemaInfo.DataType == "UInt64" || schemaInfo.DataType == "UInt64" ||
                                schemaInfo.DataType == "UInt16" || schemaInfo.DataType == "Short")
                            {
                                var value6 = dictionary["numeric_pk"] as Grid;
                                if (value6 != null)
                                {
                                    return value6;
                                }
                            }

                            // This is the primary-key fallback for any DataType not listed above,
                            // such as "Guid" or an empty string.
                            var value7 = dictionary["misc_pk"] as Grid;
                            if (value7 != null)
                            {
                                return value7;
                            }
                        }
                        else if (schemaInfo.IsForeignKey)
                        {
                            // Foreign-key columns run the same sequence of DataType tests as the
                            // primary-key branch, but against the "_fk" resource keys.
                            if (schemaInfo.DataType == "String")
                            {
                                var imgValue = dictionary["string_fk"] as Grid;
                                if (imgValue != null)
                                {
                                    return imgValue;
                                }
                            }

                            if (schemaInfo.DataType == "nvarchar")
                            {
                                var imgValue = dictionary["char_fk"] as Grid;
                                if (imgValue != null)
                                {
                                    return imgValue;
                                }
                            }

                            if (schemaInfo.DataType == "date" || schemaInfo.DataType == "DateTime" ||
                                schemaInfo.DataType == "datetimeoffset")
                            {
                                var imgValue = dictionary["date_fk"] as Grid;
                                if (imgValue != null)
                                {
                                    return imgValue;
                                }
                            }

                            // As in the primary-key branch, floating types share "numeric_fk" with
                            // the integer group tested below.
                            if (schemaInfo.DataType == "Decimal" || schemaInfo.DataType == "Double" || schemaInfo.DataType == "float")
                            {
                                var imgValue = dictionary["numeric_fk"] as Grid;
                                if (imgValue != null)
                                {
                                    return imgValue;
                                }
                            }

                            // Binary and boolean foreign keys look up "bool_fk". The primary-key
                            // branch uses "book_pk" for the same types.
                            if (schemaInfo.DataType == "Byte[]" || schemaInfo.DataType == "Boolean")
                            {
                                var imgValue = dictionary["bool_fk"] as Grid;
                                if (imgValue != null)
                                {
                                    return imgValue;
                                }
                            }

                            if (schemaInfo.DataType == "Int16" || schemaInfo.DataType == "Int32" ||
                                schemaInfo.DataType == "Int64" || schemaInfo.DataType == "Integer" ||
                                schemaInfo.DataType == "numeric" || schemaInfo.DataType == "UInt32" ||
                                schemaInfo.DataType == "UInt64" || schemaInfo.DataType == "UInt64" ||
                                schemaInfo.DataType == "UInt16" || schemaInfo.DataType == "Short")
                            {
                                var imgValue = dictionary["numeric_fk"] as Grid;
                                if (imgValue != null)
                                {
                                    return imgValue;
                                }
                            }

                            // This is the foreign-key fallback for unlisted DataType values.
                            var miscValue = dictionary["misc_fk"] as Grid;
                            if (miscValue != null)
                            {
                                return miscValue;
                            }
                        }
                        else
                        {
                            // Columns that are neither primary nor foreign keys use the "type_"
                            // resource keys, in the same test order.
                            if (schemaInfo.DataType == "String")
                            {
                                var imgValue = dictionary["type_str"] as Grid;
                                if (imgValue != null)
                                {
                                    return imgValue;
                                }
                            }

                            if (schemaInfo.DataType == "nvarchar")
                            {
                                var imgValue = dictionary["type_char"] as Grid;
                                if (imgValue != null)
                                {
                                    return imgValue;
                                }
                            }

                            if (schemaInfo.DataType == "date" || schemaInfo.DataType == "DateTime" ||
                                schemaInfo.DataType == "datetimeoffset")
                            {
                                var imgValue = dictionary["type_date"] as Grid;
                                if (imgValue != null)
                                {
                                    return imgValue;
                                }
                            }

                            // Floating types map to "type_int" here, the same resource as the
                            // integer group, so a plain "Double" column and a plain "Int64" column
                            // show the same icon.
                            if (schemaInfo.DataType == "Decimal" || schemaInfo.DataType == "Double" || schemaInfo.DataType == "float")
                            {
                                var imgValue = dictionary["type_int"] as Grid;
                                if (imgValue != null)
                                {
                                    return imgValue;
                                }
                            }

                            if (schemaInfo.DataType == "Byte[]" || schemaInfo.DataType == "Boolean")
                            {
                                var imgValue = dictionary["type_bool"] as Grid;
                                if (imgValue != null)
                                {
                                    return imgValue;
                                }
                            }

                            if (schemaInfo.DataType == "Int16" || schemaInfo.DataType == "Int32" ||
                                schemaInfo.DataType == "Int64" || schemaInfo.DataType == "Integer" ||
                                schemaInfo.DataType == "numeric" || schemaInfo.DataType == "UInt32" ||
                                schemaInfo.DataType == "UInt64" || schemaInfo.DataType == "UInt64" ||
                                schemaInfo.DataType == "UInt16" || schemaInfo.DataType == "Short")
                            {
                                var imgValue = dictionary["type_int"] as Grid;
                                if (imgValue != null)
                                {
                                    return imgValue;
                                }
                            }

                            // This is the fallback for plain columns of an unlisted type. If it
                            // fails, the code breaks out and looks up the same key again at the
                            // end of the method.
                            var miscValue = dictionary["type_misc"] as Grid;
                            if (miscValue != null)
                            {
                                return miscValue;
                            }
                        }

                        // This break is reached only when every resource lookup in the column
                        // branch returned null.
                        break;
                }
            }

            // This is the common fallback for nulls, non-SchemaInfo values, unhandled node types
            // and failed lookups. It can itself be null if "type_misc" is absent or is not a Grid.
            return dictionary["type_misc"] as Grid;
        }

        /// <summary>
        /// Converts the back.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>Not implemented.</returns>
        /// <exception cref="System.NotImplementedException">Not implemented.</exception>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Bindings that use this converter must be one-way, because any attempt to push a
            // value back to the source throws here.
            throw new NotImplementedException();
        }

        #endregion
        #endregion
    }
}
