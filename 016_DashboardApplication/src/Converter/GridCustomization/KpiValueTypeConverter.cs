/*
 * Maps each DeltaCalculationType value to its localized display label for the grid customization
 * UI, and maps a chosen label back to the enum value. Convert and ConvertBack use the same five
 * resource strings. Both directions fall back to ActualVariation when no case or label matches.
 * The reverse lookup compares strings exactly, so a label only maps back if it equals the resource
 * text for the current culture.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace DashboardApplication.Converter.GridCustomization
{
    public class KpiValueTypeConverter : IValueConverter
    {
       
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Starting with the ActualVariation label means any enum value not listed below still
            // shows a label instead of null.
            string computation = Localization.ResourceWrapper.GridCustomizationGridDeltaValueTypeValuesActualVariation;
            // This is an unboxing cast, so a value that is not a boxed DeltaCalculationType
            // (including null) throws here rather than falling to the default label.
            switch ((Syncfusion.Dashboard.Base.Serialization.DeltaCalculationType)value)
            {
                case Syncfusion.Dashboard.Base.Serialization.DeltaCalculationType.ActualVariation:
                    computation = Localization.ResourceWrapper.GridCustomizationGridDeltaValueTypeValuesActualVariation;
                    break;
                case Syncfusion.Dashboard.Base.Serialization.DeltaCalculationType.ActualValue:
                    computation = Localization.ResourceWrapper.GridCustomizationGridDeltaValueTypeValuesActualValue;
                    break;
                case Syncfusion.Dashboard.Base.Serialization.DeltaCalculationType.PercentageOfTarget:
                    computation = Localization.ResourceWrapper.GridCustomizationGridDeltaValueTypeValuesPercentageOfTarget;
                    break;
                case Syncfusion.Dashboard.Base.Serialization.DeltaCalculationType.PercentageVariation:
                    computation = Localization.ResourceWrapper.GridCustomizationGridDeltaValueTypeValuesPercentageVariation;
                    break;
                case Syncfusion.Dashboard.Base.Serialization.DeltaCalculationType.ValueAndPercentage:
                    computation = Localization.ResourceWrapper.GridCustomizationGridDeltaValueTypeValuesValueAndPercentage;
                    break;                
            }
            return computation;

        }

        /// <summary>
        /// Reverses Convert: for example, the PercentageOfTarget resource string comes back as
        /// DeltaCalculationType.PercentageOfTarget.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any text that matches none of the five labels, such as an empty string, yields
            // ActualVariation.
            Syncfusion.Dashboard.Base.Serialization.DeltaCalculationType Computation = Syncfusion.Dashboard.Base.Serialization.DeltaCalculationType.ActualVariation;
            // ToString on a null value throws, so this method expects the bound text to be
            // present.
            string item = value.ToString();
            // The checks run in order, so if two resources held identical text, the earlier branch
            // would win and the round trip would not hold.
            if (item == Localization.ResourceWrapper.GridCustomizationGridDeltaValueTypeValuesActualVariation)
            {
                Computation = Syncfusion.Dashboard.Base.Serialization.DeltaCalculationType.ActualVariation;
            }
            else if (item == Localization.ResourceWrapper.GridCustomizationGridDeltaValueTypeValuesActualValue)
            {
                Computation = Syncfusion.Dashboard.Base.Serialization.DeltaCalculationType.ActualValue;
            }
            else if (item == Localization.ResourceWrapper.GridCustomizationGridDeltaValueTypeValuesPercentageOfTarget)
            {
                Computation = Syncfusion.Dashboard.Base.Serialization.DeltaCalculationType.PercentageOfTarget;
            }
            else if (item == Localization.ResourceWrapper.GridCustomizationGridDeltaValueTypeValuesPercentageVariation)
            {
                Computation = Syncfusion.Dashboard.Base.Serialization.DeltaCalculationType.PercentageVariation;
            }
            else if (item == Localization.ResourceWrapper.GridCustomizationGridDeltaValueTypeValuesValueAndPercentage)
            {
                Computation = Syncfusion.Dashboard.Base.Serialization.DeltaCalculationType.ValueAndPercentage;
            }
            return Computation;
        }
    }
}
