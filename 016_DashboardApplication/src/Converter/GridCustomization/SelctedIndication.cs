/*
 * Converts a RangeIndicator to its localized "greater is good" or "less is good" label and back
 * again. In the reverse direction, only the exact GreaterIsGood label maps to GreaterIsGood, and
 * every other string maps to LowerIsGood.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace DashboardApplication.Converter.GridCustomization
{
    public class SelctedIndication : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Default label for any enum value other than the two handled cases.
            string indication = Localization.ResourceWrapper.GridCustomizationGridDeltaResultValuesGreaterIsGood ;
            // An unboxing cast, so a null value or another type throws instead of reaching the
            // default.
            switch ((Syncfusion.Dashboard.Base.Serialization.RangeIndicator)value)
            {
                  
                case Syncfusion.Dashboard.Base.Serialization.RangeIndicator.GreaterIsGood:
                    indication = Localization.ResourceWrapper.GridCustomizationGridDeltaResultValuesGreaterIsGood;
                    break;
                case Syncfusion.Dashboard.Base.Serialization.RangeIndicator.LowerIsGood:
                    indication = Localization.ResourceWrapper.GridCustomizationGridDeltaResultValuesLessIsGood;
                    break;
            }
            return indication;

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // This initial value is always overwritten by one of the two branches below.
            Syncfusion.Dashboard.Base.Serialization.RangeIndicator indication = Syncfusion.Dashboard.Base.Serialization.RangeIndicator.GreaterIsGood;
            // There is no separate check for the LessIsGood label, so unknown or empty text also
            // becomes LowerIsGood.
            if(value.ToString() == Localization.ResourceWrapper.GridCustomizationGridDeltaResultValuesGreaterIsGood)
            {
                indication = Syncfusion.Dashboard.Base.Serialization.RangeIndicator.GreaterIsGood;
            }
            else
            {
                indication = Syncfusion.Dashboard.Base.Serialization.RangeIndicator.LowerIsGood;
            }
            return indication;
        }
    }
}
