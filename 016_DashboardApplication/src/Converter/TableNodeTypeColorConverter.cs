/*
 * Gives a tree node's background brush from its SchemaInfo node type, parsing fixed ARGB strings
 * with a BrushConverter.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using Syncfusion.Dashboard.Base.Data;

namespace DashboardApplication.Converter
{
    public class TableNodeTypeColorConverter : IValueConverter
    {
        #region Methods

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            BrushConverter converter = new BrushConverter();
            if (value != null && value is SchemaInfo)
            {
                // Table and Column nodes share one brush and TableCollection nodes get another.
                // Every other node type, and any null or non-SchemaInfo value, falls through to
                // the last return.
                switch (((SchemaInfo)value).TreeNodeType)
                {
                    case Syncfusion.Dashboard.Base.Serialization.NodeType.Table:
                    case Syncfusion.Dashboard.Base.Serialization.NodeType.Column:
                        return converter.ConvertFromInvariantString("#FFF9F9F9");

                    case Syncfusion.Dashboard.Base.Serialization.NodeType.TableCollection:
                        return converter.ConvertFromInvariantString("#FF5D6F7F");

                }
            }
            // A new brush is parsed on every call, including this default.
            return converter.ConvertFromInvariantString("#FFFFFFFF");

        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        #endregion
    }
}
