/*
 * Turns an alignment or measure-unit name into localized display text by matching value.ToString()
 * against fixed names. Any name that is not matched is returned unchanged. The Lakhs and Crores
 * labels are only localized under the en-IN culture, while every other name is localized
 * regardless of culture. ConvertBack always yields an empty string, so the binding is effectively
 * one-way. The private GetEnumDescription helper reads a field's DescriptionAttribute through
 * reflection.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;
using System.Windows.Data;
using DashboardApplication.Localization;

namespace DashboardApplication.Converter
{
    public class EnumDescriptionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // value must be non-null. Matching uses the enum or string name exactly, with case
            // sensitivity.
            string valueResult=value.ToString();
            if (valueResult ==  "Bottom")
            {
                return 
                    ResourceWrapper.LabelRichTextEditWindowTooltipAlignBottom;
            }
            if (valueResult == "Top")
            {
                return 
                    ResourceWrapper.LabelRichTextEditWindowTooltipAlignTop;
            }
            if (valueResult == "Left")
            {
                return 
                    ResourceWrapper.LabelRichTextEditWindowTooltipAlignLeft;
            }
            if (valueResult == "Right")
            {
                // Right uses an "AlignmentRight" resource, whereas the other directions use
                // "Align…" resources.
                return 
                    ResourceWrapper.LabelRichTextEditWindowTooltipAlignmentRight;
            }
            if (valueResult == "Auto")
            {
                return 
                    ResourceWrapper.PropertiesWindowHeaderTextCustomRangeAuto;
            }
            if (valueResult == "Ones")
            {
                return 
                    ResourceWrapper.UserControlsChangeMeasureFormatUserControlUnitValueOnes;
            }
            if (valueResult == "Thousands")
            {
                return 
                    ResourceWrapper.
                        UserControlsChangeMeasureFormatUserControlUnitValueThousands;
            }
            // For example, "Lakhs" under en-US skips this block, matches nothing below, and is
            // returned as the raw text "Lakhs".
            if (culture.Name == "en-IN")
            {
                if (valueResult == "Lakhs")
                {
                    return 
                        ResourceWrapper.UserControlsChangeMeasureFormatUserControlUnitValueLakhs;
                }
                if (valueResult == "Crores")
                {
                    return 
                        ResourceWrapper.UserControlsChangeMeasureFormatUserControlUnitValueCrores;
                }
            }
            if (valueResult == "Millions")
            {
                return 
                    ResourceWrapper.UserControlsChangeMeasureFormatUserControlUnitValueMillions;
            }
            if (valueResult == "Billions")
            {
                return 
                    ResourceWrapper.UserControlsChangeMeasureFormatUserControlUnitValueBillions;
            }
            // The fallback returns the name itself, so unknown values still show something
            // readable.
            return valueResult;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.Empty;
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private static string GetEnumDescription(Enum enumObj)
        {
            // Looks up the public static field whose name matches the enum value, then reads its
            // attributes, ignoring inherited ones.
            var fieldInfo = enumObj.GetType().GetField(enumObj.ToString());

            var attribArray = fieldInfo.GetCustomAttributes(false);

            // A field without attributes falls back to its plain name.
            if (attribArray.Length == 0)
            {
                return enumObj.ToString();
            }
            // Only the first attribute is read, and it is expected to be a DescriptionAttribute.
            var attrib = attribArray[0] as DescriptionAttribute;
            return attrib.Description;
        }
    }
}
