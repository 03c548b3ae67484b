/*
 * Translates between ConditionalSummaryType values and their localized display texts from
 * ResourceWrapper for a binding, in both directions. Convert turns the value's text into the enum
 * and picks the matching text; ConvertBack compares a text against the same resource strings and
 * returns the enum. Each member must use the same resource property in both methods so that a
 * round trip returns the value it started with. Contains, StartsWith and EndsWith borrow texts
 * from the multiple-selection combo box resources on both sides. Unknown input in either direction
 * falls back to Equals.
 */
namespace DashboardApplication.Converter.GridCustomization
{
    using Localization;
    using Syncfusion.Dashboard.Base.Serialization;
    using System;
    using System.Globalization;
    using System.Windows.Data;

    /// <summary>
    /// This file added for the string to enum convertion for the conditional formatting
    /// </summary>
    #region StringToEnumConverter

    /// <summary>
    /// This will convert the ConditionalSummaryType enum to localized string.
    /// </summary>
    public class GridConditionalFormattingStringToEnumConverter : IValueConverter
    {
        /// <summary>
        /// Convert method
        /// </summary>
        /// <param name="value">The value to convert</param>
        /// <param name="targetType">The target type</param>
        /// <param name="parameter">The addtional parameter</param>
        /// <param name="culture">The culture</param>
        /// <returns>The display text</returns>
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            // The value is read through ToString and Enum.Parse without ignoreCase, so it works
            // whether the bound value is the enum itself or its exact member name. A null value
            // throws at ToString, and a name that is not a member throws ArgumentException. A
            // numeric string also parses; if it is not a defined value, it reaches the default
            // branch.
            ConditionalSummaryType type = (ConditionalSummaryType)Enum.Parse(typeof(ConditionalSummaryType), value.ToString());
            switch (type)
            {
                case ConditionalSummaryType.Between:
                    return ResourceWrapper.GridCustomizationConditionalFormattingConditionBetween;

                case ConditionalSummaryType.Equals:
                    return ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesEquals;

                case ConditionalSummaryType.GreaterThan:
                    return ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesGreaterThan;

                case ConditionalSummaryType.GreaterThanOrEqual:
                    return ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesGreaterThanOrEqual;

                case ConditionalSummaryType.LessThan:
                    return ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesLessThan;

                case ConditionalSummaryType.LessThanOrEqual:
                    return ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesLessThanOrEqual;

                // Contains, StartsWith and EndsWith use combo-box resource texts, so ConvertBack
                // has to compare against those same properties to map them back.
                case ConditionalSummaryType.Contains:
                    return ResourceWrapper.UserControlMultipleSelectionComboBoxContains;

                case ConditionalSummaryType.NotContains:
                    return ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesNotContains;

                case ConditionalSummaryType.StartsWith:
                    return ResourceWrapper.UserControlMultipleSelectionComboBoxStartsWith;

                case ConditionalSummaryType.EndsWith:
                    return ResourceWrapper.UserControlMultipleSelectionComboBoxEndsWith;

                case ConditionalSummaryType.NotEquals:
                    return ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesNotEquals;
                // Any parsed value not listed above is shown as the Equals text, so ConvertBack
                // returns it as Equals.
                default:
                    return ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesEquals;
            }
        }

        /// <summary>
        /// ConvertBack method
        /// </summary>
        /// <param name="value">The value to convert</param>
        /// <param name="targetType">The target type</param>
        /// <param name="parameter">The additional arguments</param>
        /// <param name="culture">The culture</param>
        /// <returns>The Type</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Example round trip: Convert(GreaterThan) gives the GreaterThan text, and passing
            // that text here matches the third test and returns
            // ConditionalSummaryType.GreaterThan. A null value throws at ToString.
            string strType = value.ToString();
            // Tests run in a fixed order and the first equal text wins, so if two resource strings
            // were the same in one language, the later member could not be recovered.
            if (strType == ResourceWrapper.GridCustomizationConditionalFormattingConditionBetween)
            {
                return ConditionalSummaryType.Between;
            }

            if (strType == ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesEquals)
            {
                return ConditionalSummaryType.Equals;
            }

            if (strType == ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesGreaterThan)
            {
                return ConditionalSummaryType.GreaterThan;
            }

            if (strType == ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesGreaterThanOrEqual)
            {
                return ConditionalSummaryType.GreaterThanOrEqual;
            }

            if (strType == ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesLessThan)
            {
                return ConditionalSummaryType.LessThan;
            }

            if (strType == ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesLessThanOrEqual)
            {
                return ConditionalSummaryType.LessThanOrEqual;
            }

            if (strType == ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesNotEquals)
            {
                return ConditionalSummaryType.NotEquals;
            }
            else if (strType == ResourceWrapper.UserControlMultipleSelectionComboBoxContains)
            {
                return ConditionalSummaryType.Contains;
            }
            else if (strType == ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesNotContains)
            {
                return ConditionalSummaryType.NotContains;
            }
            else if (strType == ResourceWrapper.UserControlMultipleSelectionComboBoxStartsWith)
            {
                return ConditionalSummaryType.StartsWith;
            }
            else if (strType == ResourceWrapper.UserControlMultipleSelectionComboBoxEndsWith)
            {
                return ConditionalSummaryType.EndsWith;
            }
            else
            {
                // Text matching none of the resources becomes Equals, the same fallback Convert
                // uses for unlisted values.
                return ConditionalSummaryType.Equals;
            }
        }
    }

    #endregion StringToEnumConverter
}
