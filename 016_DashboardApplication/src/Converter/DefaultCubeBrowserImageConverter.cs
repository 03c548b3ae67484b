/*
 * Chooses a DataTemplate icon for a field node in the cube browser tree, reading templates from
 * the ImageDictionary.xaml theme. Measure nodes are mapped first by their DataType string through
 * a chain of checks, then by ColumnType, and finally to a miscellaneous icon. Table collection
 * nodes get a closed-folder template. Every other node, and any value that is not a
 * DefaultMeasureField, yields null, and ConvertBack returns null rather than throwing.
 */
using DashboardApplication.ViewModel.FieldCustomization;
using Syncfusion.Dashboard.Base.Data;
using System;
using System.Windows;
using System.Windows.Data;

namespace DashboardApplication.Converter
{
    public class DefaultCubeBrowserImageConverter : IValueConverter
    {
        #region Constant
        /// <summary>
        /// Pack URI of the dictionary holding the icon templates; each Convert call loads it into a
        /// new ResourceDictionary.
        /// </summary>
        private const string c_Key = "pack://application:,,,/Themes/ImageDictionary.xaml";
        #endregion

        #region IValueConverter Members
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var dataType = value as DefaultMeasureField;
            if (dataType != null)
            {
                var resources = new ResourceDictionary();
                resources.Source = new Uri(c_Key, UriKind.RelativeOrAbsolute);
                // Within a measure node the checks run in order, and each returns only when the
                // resource exists as a DataTemplate. A missing template lets control fall to the
                // next check and finally to icon_misc1.
                if (dataType.TreeNodeType == Syncfusion.Dashboard.Base.Serialization.NodeType.Measure)
                {
                    if (dataType.DataType == "String")
                    {
                        if (resources["icon_string1"] is DataTemplate resource)
                        {
                            return resource;
                        }
                    }
                    if (dataType.DataType == "nvarchar")
                    {
                        if (resources["icon_char1"] is DataTemplate resource1)
                        {
                            return resource1;
                        }
                    }
                    if (dataType.DataType == "date" || dataType.DataType == "DateTime" || dataType.DataType == "datetimeoffset")
                    {
                        if (resources["icon_date1"] is DataTemplate resource1)
                        {
                            return resource1;
                        }
                    }
                    if (dataType.DataType == "Decimal" || dataType.DataType == "Double" || dataType.DataType == "float")
                    {
                        if (resources["icon_numeric1"] is DataTemplate resource1)
                        {
                            return resource1;
                        }
                    }
                    if (dataType.DataType == "Byte[]" || dataType.DataType == "Boolean")
                    {
                        if (resources["icon_binary1"] is DataTemplate resource1)
                        {
                            return resource1;
                        }
                    }
                    if (dataType.DataType == "Int16" || dataType.DataType == "Int32" || dataType.DataType == "Int64" || dataType.DataType == "Integer" || dataType.DataType == "numeric" || dataType.DataType == "UInt32" || dataType.DataType == "UInt64" || dataType.DataType == "UInt64" || dataType.DataType == "UInt16" || dataType.DataType == "Short")
                    {
                        if (resources["icon_numeric1"] is DataTemplate resource1)
                        {
                            return resource1;
                        }
                    }
                    // Reached when DataType matched none of the names above. For example, a
                    // measure with DataType "Guid" and ColumnType MeasureField still gets the
                    // numeric icon rather than icon_misc1.
                    if (dataType.ColumnType == FieldType.MeasureField)
                    {
                        if (resources["icon_numeric1"] is DataTemplate resource2)
                        {
                            return resource2;
                        }
                    }
                    // Last resort for measure nodes; if icon_misc1 is also missing, control leaves
                    // the branch and null is returned.
                    if (resources["icon_misc1"] is DataTemplate resource3)
                    {
                        return resource3;
                    }
                }
                else if (dataType.TreeNodeType == Syncfusion.Dashboard.Base.Serialization.NodeType.TableCollection)
                {
                    // Unlike the measure branch there is no fallback: a missing FolderClose entry
                    // makes the as-cast return null.
                    return resources["FolderClose"] as DataTemplate;
                }
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
        #endregion
    }
}
