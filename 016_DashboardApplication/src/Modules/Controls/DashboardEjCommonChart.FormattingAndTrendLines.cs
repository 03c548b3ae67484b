/*
 * Turns chart measure values into label text and builds trend lines for chart series.
 * GetFormattedText picks a layout from PieChartLabel, scales the value through ApplyFormatUnit,
 * which uses TruncateNumber in Auto mode, and builds a .NET format string in GetStringFormat. It
 * then swaps in alias separators and applies sign, prefix and suffix. GetChartTrendLine copies
 * saved TrendLine settings into TrendLines and then turns them into Trendlines on the series, with
 * visibility gated by EnableTrendLines, which EnableTrendLine sets. Other helpers sort distinct
 * series values, build summary captions, resolve custom legend names and test whether a column's
 * smallest value is at most zero.
 */
#define CODE_ANALYSIS

using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.JavaScript.DataVisualization;
using Syncfusion.Dashboard.JavaScript.DataVisualization.Models;
using DataValueFormat = Syncfusion.Dashboard.Base.Data.DataValueFormat;
using NumberFormat = Syncfusion.Dashboard.Base.Data.NumberFormat;
using SortDirection = Syncfusion.Dashboard.Base.Data.SortDirection;
using AxisType = Syncfusion.Dashboard.Base.Data.AxisType;
using SeriesType = Syncfusion.Dashboard.JavaScript.DataVisualization.SeriesType;
using TrendlineType = Syncfusion.Dashboard.JavaScript.DataVisualization.TrendlineType;

namespace DashboardApplication.Modules.Controls
{
    /// <summary>
    /// The common class for the ej chart controls
    /// </summary>
    public partial class DashboardEjCommonChart : DashboardDataControl
    {
        /// <summary>
        /// Gets the formated text.
        /// </summary>
        /// <param name="x">The x value.</param>
        /// <param name="y">The y value.</param>
        /// <param name="total">The stacking total.</param>
        /// <param name="valueSchema">The value schema.</param>
        /// <returns>Formatted string</returns>
        internal string GetFormattedText(string x, double y, double total, SchemaInfo valueSchema)
        {
            // Keeps the raw value in a working variable; each label case below overwrites it with
            // the scaled value that ApplyFormatUnit returns.
            var input = Convert.ToDouble(y, CultureInfo.InvariantCulture);
            string formattedValue;
            string calculatedFormatsUnit;
            // Creates the MeasureFormat on first use and stores it back on the schema, so the
            // changes made below, such as the decimal count, stay on the schema for later calls.
            MeasureFormat measureValue = valueSchema.FormatProperties ?? (valueSchema.FormatProperties = new MeasureFormat());
			
            // Count and distinct count always produce whole numbers, so their labels drop
            // decimals. This change is written into the shared format object.
            if (valueSchema.SummaryType == SummaryType.DistinctCount || valueSchema.SummaryType == SummaryType.Count)
            {
                measureValue.DecimalPoints = 0;
            }

            // An empty Culture on the measure falls back to the calling thread's culture. A
            // non-empty value must be a culture name that CreateSpecificCulture accepts.
            CultureInfo cultureProp = string.IsNullOrEmpty(measureValue.Culture) ? CultureInfo.CreateSpecificCulture(Thread.CurrentThread.CurrentCulture.Name) :
                 CultureInfo.CreateSpecificCulture(measureValue.Culture);

            // PieChartLabel picks the label layout. Each case sets formattedValue before the
            // single return at the end.
            switch (PieChartLabel)
            {
                case DataLabelFormat.Value:
                    //// Get formatted value with units and left and right side formatted text.
                    var split = ApplyFormatUnit(Convert.ToDouble(y, CultureInfo.InvariantCulture), measureValue, false);
                    // From here on the label is built from the scaled number, not from y. For
                    // example, Million with 2,500,000 and one decimal gives 2.5 with the unit "M".
                    input = split.Item2;

                    //// Get units 
                    calculatedFormatsUnit = split.Item1;

                    //// Get Standerd format options
                    var stringFormatForValues = this.GetStringFormat(valueSchema.Format, measureValue);

                    //// Reset the negative value , if it is negative value.
                    if (measureValue.FormatType == Syncfusion.Dashboard.Base.Data.DataValueFormat.AbsoluteNumber || measureValue.FormatType == Syncfusion.Dashboard.Base.Data.DataValueFormat.Number)
                    {
                        // The sign is checked on the original y, not on the scaled input. The
                        // scaled magnitude is formatted, and ApplyNegativeFormatting then adds the
                        // sign in the chosen style.
                        if (y < 0)
                        {
                            input = Math.Abs(input);
                            //// calcualte the formated text from the value,format,culture format options.
                            formattedValue = (measureValue.Unit == NumberFormat.Auto ? AdjustZeros(input.ToString(stringFormatForValues, cultureProp)) : input.ToString(stringFormatForValues, cultureProp)) + calculatedFormatsUnit;

                            //// Set the culture specific separator to the alias string.
                            var valueSplit = formattedValue.Split(measureValue.DecimalSeparator.CurrentValue.ToCharArray());
                            // Only the integer part gets the alias group separator; the part after
                            // the first decimal separator is kept as it is. Example: "1,234.5K"
                            // with aliases "." and "," becomes "1.234,5K".
                            valueSplit[0] = valueSplit[0].Replace(measureValue.GroupSeparator.CurrentValue, measureValue.GroupSeparator.AliasValue);
                            // When no decimal separator is present the split has one part, so the
                            // text is the integer part alone with no alias decimal separator
                            // added.
                            formattedValue = valueSplit.Length > 1 ? valueSplit[0] + measureValue.DecimalSeparator.AliasValue + valueSplit[1] : valueSplit[0];

                            ////apply the negative preferences.
                            formattedValue = ApplyNegativeFormatting(formattedValue, measureValue);
                            // Prefix and suffix go outside the sign, so a negative value with
                            // Parenthesis style reads prefix + "(1.5K)" + suffix.
                            formattedValue = measureValue.Prefix + formattedValue + measureValue.Suffix;
                            // Leaves the switch so the positive-value steps below don't run again
                            // on text that is already formatted.
                            break;
                        }
                    }

                    //// calcualte the formated text from the value,format,culture format options.
                    formattedValue = (measureValue.Unit == NumberFormat.Auto ? AdjustZeros(input.ToString(stringFormatForValues, cultureProp)) : input.ToString(stringFormatForValues, cultureProp)) + calculatedFormatsUnit;

                    //// Set the culture specific separator to the alias string.
                    var valuesSplit = formattedValue.Split(measureValue.DecimalSeparator.CurrentValue.ToCharArray());
                    // Same separator swap as the negative branch: the group alias goes into the
                    // integer part only.
                    valuesSplit[0] = valuesSplit[0].Replace(measureValue.GroupSeparator.CurrentValue, measureValue.GroupSeparator.AliasValue);
                    formattedValue = valuesSplit.Length > 1 ? valuesSplit[0] + measureValue.DecimalSeparator.AliasValue + valuesSplit[1] : valuesSplit[0];

                    //// Append left and right side formatted text.
                    formattedValue = measureValue.Prefix + formattedValue + measureValue.Suffix;
                    // Positive values and non-number formats get no negative styling; a negative
                    // Currency value keeps whatever sign its "C" format string produces.
                    break;

                // Shows only the share of the stacking total. Example: y 25, total 200,
                // DecimalPoints 1 gives Round(12.5, 1), which is "12.5%".
                case DataLabelFormat.Percentage:

                    //// Calculate and return the percentage.
                    //// Set decimal points for the label and format it with the given points.
                    //// Handle 0 value and all 0 value.
                    double total_ = string.IsNullOrEmpty(total.ToString(CultureInfo.InvariantCulture)) ? 1 : Convert.ToDouble(total, CultureInfo.InvariantCulture);
                    // The rounded share goes through ToString() with the current culture, not
                    // cultureProp, and no unit or alias separator is applied.
                    formattedValue = (Math.Round(Convert.ToDouble(y, CultureInfo.InvariantCulture) / total_ * 100, measureValue.DecimalPoints)).ToString()+"%";
                    break;

                // Puts the category text before the share. The share is always rounded to two
                // decimals here, whatever the measure's DecimalPoints say. Example: "East :
                // 33.33%".
                case DataLabelFormat.PercentagewithXvalue:

                    //// Calculate and return the percentage.
                    //// Set decimal points for the label and format it with the given points.
                    //// Handle 0 value and all 0 value.
                    double totalPX = string.IsNullOrEmpty(total.ToString(CultureInfo.InvariantCulture)) ? 1 : Convert.ToDouble(total, CultureInfo.InvariantCulture);
                    // y / total * 100 rounded to 2 places: for y 1 and total 3 this gives 33.33.
                    var percPX = Math.Round(Convert.ToDouble(y, CultureInfo.InvariantCulture) / totalPX * 100, 2);
                    formattedValue = x + " : " + percPX + "%";
                    break;

                // Category text, then the scaled value and its unit. Example: "East : 1.5K".
                case DataLabelFormat.ValueWithLegendText:
                    //// Get formatted value with units and left and right side formatted text.
                    split = ApplyFormatUnit(Convert.ToDouble(y, CultureInfo.InvariantCulture), measureValue, false);
                    input = split.Item2;

                    //// Get units
                    calculatedFormatsUnit = split.Item1;
                    // With Percent format the scaled number is printed raw with a "%" after it and
                    // not multiplied by 100. Other formats use the GetStringFormat pattern in the
                    // measure's culture.
                    formattedValue = x + " : " + String.Format(CultureInfo.InvariantCulture, ((valueSchema.Format == DataValueFormat.Percent ? input + "%" : input.ToString(this.GetStringFormat(valueSchema.Format, measureValue), cultureProp)) + calculatedFormatsUnit));
                    // Auto mode always works with two decimals, so a literal ".00" is removed to
                    // show whole values bare, as in "2.00K" to "2K". Other fractions such as ".50"
                    // stay.
                    if (measureValue.Unit == NumberFormat.Auto) formattedValue = formattedValue.Replace(".00", "");
                    break;

                // Formatted value followed by its share of the total in brackets. Example:
                // "1.5K(12.5%)".
                case DataLabelFormat.ValueWithPercentage:

                    //// Calculate and return the percentage.
                    //// Set decimal points for the label and format it with the given points.
                    //// Handle 0 value and all 0 value.
                    if (string.IsNullOrEmpty(total.ToString(CultureInfo.InvariantCulture))) total = 1;
                    // This share uses the measure's DecimalPoints, unlike the legend variant
                    // below, which fixes it at 2 places.
                    double formattedPercentage = Math.Round(Convert.ToDouble(y, CultureInfo.InvariantCulture) / total * 100, measureValue.DecimalPoints);

                    //// Get formatted value with units and left and right side formatted text.
                    split = ApplyFormatUnit(Convert.ToDouble(y, CultureInfo.InvariantCulture), measureValue, false);
                    // The value half is scaled apart from the share, so the share is always worked
                    // out from the unscaled y.
                    input = split.Item2;

                    //// Get units
                    calculatedFormatsUnit = split.Item1;
                    // No Percent special case here: the value always goes through the
                    // GetStringFormat pattern.
                    formattedValue = String.Format(CultureInfo.InvariantCulture, ((input.ToString(this.GetStringFormat(valueSchema.Format, measureValue), cultureProp)) + calculatedFormatsUnit) + "(" + formattedPercentage + "%" + ")");
                    if (measureValue.Unit == NumberFormat.Auto) formattedValue = formattedValue.Replace(".00", "");
                    break;

                // Category text, formatted value, then the share in brackets. Example: "East :
                // 1.5K(12.5%)".
                case DataLabelFormat.ValueWithPercentagewithLegend:

                    //// Calculate and return the percentage.
                    //// Set decimal points for the label and format it with the given points.
                    //// Handle 0 value and all 0 value.
                    if (string.IsNullOrEmpty(total.ToString(CultureInfo.InvariantCulture))) total = 1;
                    // The share is fixed at two decimals, whatever the measure's DecimalPoints.
                    var formattedPercentageL = Math.Round(Convert.ToDouble(y, CultureInfo.InvariantCulture) / total * 100, 2);

                     //// Get formatted value with units and left and right side formatted text.
                    split = ApplyFormatUnit(Convert.ToDouble(y, CultureInfo.InvariantCulture), measureValue, false);
                    // The scaled value replaces input; the share above was already taken from the
                    // original y.
                    input = split.Item2 ;

                    //// Get units
                    calculatedFormatsUnit = split.Item1;
                    //// Reset input,formats, units.
                    formattedValue = x + " : " + String.Format(CultureInfo.InvariantCulture, ((valueSchema.Format == DataValueFormat.Percent ? input + "%" : input.ToString(this.GetStringFormat(valueSchema.Format, measureValue), cultureProp)) + calculatedFormatsUnit) + "(" + formattedPercentageL + "%" + ")");
                    // Removes ".00" in Auto mode, as in the other combined layouts. A ".00" inside
                    // the bracketed share is removed as well.
                    if (measureValue.Unit == NumberFormat.Auto) formattedValue = formattedValue.Replace(".00", "");
                    break;
                // Any other label setting gives the plain value: the scaled number, its unit and
                // alias separators, but no prefix, suffix or negative style.
                default:
                    //// Get formatted value with units and left and right side formatted text.
                    split = ApplyFormatUnit(Convert.ToDouble(y, CultureInfo.InvariantCulture), measureValue, false);
                    // Takes the scaled number; the unit text is appended after formatting.
                    input = split.Item2;

                    //// Get units
                    calculatedFormatsUnit = split.Item1;
                    //// Reset input,formats, units.
                    formattedValue = (valueSchema.Format == DataValueFormat.Percent ? input + "%" : input.ToString(this.GetStringFormat(valueSchema.Format, measureValue), cultureProp)) + calculatedFormatsUnit;
                    // The ".00" removal runs before the separator swap, so it matches a period in
                    // the formatted text whatever the alias separators are.
                    if (measureValue.Unit == NumberFormat.Auto) formattedValue = formattedValue.Replace(".00", "");

                     //// Set the culture specific separator to the alias string
                    var defaultSplit = formattedValue.Split(measureValue.DecimalSeparator.CurrentValue.ToCharArray());
                    // Integer part only; the fraction keeps its original digits after the decimal
                    // alias is inserted.
                    defaultSplit[0] = defaultSplit[0].Replace(measureValue.GroupSeparator.CurrentValue, measureValue.GroupSeparator.AliasValue);
                    // A single part means no decimal separator was present, so the text stays the
                    // integer part alone.
                    formattedValue = defaultSplit.Length > 1 ? defaultSplit[0] + measureValue.DecimalSeparator.AliasValue + defaultSplit[1] : defaultSplit[0];
                    break;
            }

            // Every case of the switch, default included, assigns formattedValue, so it is always
            // set here.
            return formattedValue;
        }
        
        /// <summary>
        /// Applies the negative formatting.
        /// </summary>
        /// <param name="formattedValue">The formatted value.</param>
        /// <param name="measureFormats">The measure formats.</param>
        /// <returns>Formatted numver.</returns>
        private static string ApplyNegativeFormatting(string formattedValue, MeasureFormat measureFormats)
        {
            // Values not matched below return the text unchanged, so a negative number loses its
            // sign in that case. The text arrives already made absolute by the caller.
            switch (measureFormats.NegativeValueFormat)
            {
                //// Appending minus before number.
                case NegativeValueFormat.Minus:
                    // Example: "1.5K" becomes "-1.5K".
                    formattedValue = "-" + formattedValue;
                    break;
                //// Appending number in ()
                case NegativeValueFormat.Parenthesis:
                    // Example: "1.5K" becomes "(1.5K)".
                    formattedValue = "(" + formattedValue + ")";
                    break;
                //// Appending minus after number.
                case NegativeValueFormat.Suffix:
                    // Example: "1.5K" becomes "1.5K-".
                    formattedValue += "-";
                    break;
            }

            // Prefix and suffix are added by the caller after this, outside the sign.
            return formattedValue;
        }

        /// <summary>
        ///Apply the format units and returns the units(string) and divisor.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="formatProp">The format prop.</param>
        /// <param name="ignoreAutoFormat">if set to <c>true</c> [ignore auto format].</param>
        /// <returns>format units.</returns>
        protected static Tuple<string, double> ApplyFormatUnit(double input, MeasureFormat formatProp, bool ignoreAutoFormat)
        {

            // Which units exist depends on the process's current culture, not on the measure's
            // Culture property. Lakh and Crore only apply when that culture is en-IN.
            CultureInfo cultureProp = CultureInfo.CurrentCulture;
            // Actual mode divides by this divisor of 1, which leaves the value unchanged.
            double divisor = 1;
            // Despite the name this holds 1,000, the divisor for the "K" unit.
            double hundred = Math.Pow(10, 3);
            double lakh = Math.Pow(10, 5);
            double million = Math.Pow(10, 6);
            double crore = Math.Pow(10, 7);
            double billion = Math.Pow(10, 9);
            const string B = "B";
            const string K = "K";
            const string M = "M";
            const string C = "C";
            const string L = "L";
            // Starts as the unscaled value, so any path that doesn't scale returns the input as it
            // came.
            double inputResult = input;
            // With no format settings there is no unit and no scaling.
            if (formatProp == null)
            {
                inputResult = input;
                return Tuple.Create("", inputResult);
            }

            //// Handle for Auto / None / Number.
            if (cultureProp.Name == "en-IN")
            {
                // For en-IN each fixed unit divides and rounds to DecimalPoints. Example: Lakh
                // with 250,000 and 1 decimal gives (L, 2.5).
                switch (formatProp.Unit)
                {
                    ////Auto.
                    case NumberFormat.Auto:
                        {
                            // With ignoreAutoFormat the value stays unscaled and inputResult keeps
                            // input. Otherwise TruncateNumber picks the unit from the size of the
                            // number.
                            string units = ignoreAutoFormat ? "" : TruncateNumber(input, out inputResult, "");
                            return Tuple.Create(units, inputResult);

                        }

                    ////Number.
                    case NumberFormat.Actual:
                        {
                            // Dividing by 1 leaves the value as is. The break falls through to the
                            // default return with an empty unit.
                            inputResult = input / divisor;
                            break;
                        }

                    ////K format.
                    case NumberFormat.Thousand:
                        {
                            // Example: 12,345 with 2 decimals gives 12.35 and the unit "K".
                            inputResult = Math.Round(input / hundred, formatProp.DecimalPoints);
                            return Tuple.Create(K, inputResult);
                        }

                    ////L format.
                    case NumberFormat.Lakh:
                        {
                            inputResult = Math.Round(input / lakh, formatProp.DecimalPoints);
                            return Tuple.Create(L, inputResult);
                        }

                    ////M format.
                    case NumberFormat.Million:
                        {
                            inputResult = Math.Round(input / million, formatProp.DecimalPoints);
                            return Tuple.Create(M, inputResult);
                        }

                    ////C format.
                    case NumberFormat.Crore:
                        {
                            inputResult = Math.Round(input / crore, formatProp.DecimalPoints);
                            return Tuple.Create(C, inputResult);
                        }

                    ////B format.
                    case NumberFormat.Billion:
                        {
                            inputResult = Math.Round(input / billion, formatProp.DecimalPoints);
                            return Tuple.Create(B, inputResult);
                        }
                }

            }
            else
            {
                // Outside en-IN only Auto, Actual, Thousand, Million and Billion are handled. Lakh
                // or Crore fall through to the default return, so the value stays unscaled with no
                // unit.
                switch (formatProp.Unit)
                {
                    ////Auto.
                    case NumberFormat.Auto:
                        {
                            // Same as the en-IN Auto branch, but TruncateNumber uses the K/M/B/T
                            // bands there.
                            string units = ignoreAutoFormat ? "" : TruncateNumber(input, out inputResult, "");
                            return Tuple.Create(units, inputResult);

                        }

                    ////Number.
                    case NumberFormat.Actual:
                        {
                            // Unscaled value; falls through to the empty-unit return.
                            inputResult = input / divisor;
                            break;
                        }

                    ////K format.
                    case NumberFormat.Thousand:
                        {
                            // Example: 999 with 0 decimals gives Round(0.999, 0), which is 1,
                            // shown as "1K".
                            inputResult = Math.Round(input / hundred, formatProp.DecimalPoints);
                            return Tuple.Create(K, inputResult);
                        }

                    ////M format.
                    case NumberFormat.Million:
                        {
                            // Example: 2,500,000 with 1 decimal gives 2.5 and "M".
                            inputResult = Math.Round(input / million, formatProp.DecimalPoints);
                            return Tuple.Create(M, inputResult);
                        }

                    ////B format.
                    case NumberFormat.Billion:
                        {
                            inputResult = Math.Round(input / billion, formatProp.DecimalPoints);
                            // Example: 3,210,000,000 with 2 decimals gives 3.21 and "B".
                            return Tuple.Create("B", inputResult);
                        }
                }
            
            }

            //// Default Return.
            return Tuple.Create("", inputResult);

        }

        /// <summary>
        /// Gets the string format.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="properties">The properties.</param>
        /// <returns>Formats for string.</returns>
        protected string GetStringFormat(DataValueFormat format, MeasureFormat properties)
        {
            // Builds a standard .NET numeric format string: a letter followed by the decimal
            // count, for example "N2".
            StringBuilder stringFormat = new StringBuilder();
            var reportMeasure = this.CurrentDashboardReport.Reports.FindReportByName(Convert.ToString(this.Tag, CultureInfo.InvariantCulture));

            if (properties != null)
            {
                // Also sets MultipleCurrency from the measure's culture, so calling this has a
                // side effect on the control's state as well as returning a string.
                MultipleCurrency = properties.Culture; // For multicurrency
                // Auto mode always uses two decimals. This overwrites DecimalPoints on the shared
                // format object, including a 0 set earlier for count summaries.
                if (properties.Unit == NumberFormat.Auto)
                {
                    properties.DecimalPoints = 2;
                }

                switch (format)
                {
                    // "C" + decimals, for example "C2", which prints currency in the culture
                    // passed to ToString.
                    case DataValueFormat.Currency:
                        stringFormat.Append("C");
                        stringFormat.Append(properties.DecimalPoints);
                        break;
                    // Number and AbsoluteNumber share the grouped "N" format; any sign handling
                    // happens in the caller.
                    case DataValueFormat.Number:
                    case DataValueFormat.AbsoluteNumber:
                        stringFormat.Append("N");
                        stringFormat.Append(properties.DecimalPoints);
                        break;
                    // "P" multiplies by 100 and adds the culture's percent symbol. Label cases
                    // that check for Percent skip this and add "%" by hand.
                    case DataValueFormat.Percent:
                        stringFormat.Append("P");
                        stringFormat.Append(properties.DecimalPoints);
                        break;
                    // Other formats return an empty string; ToString("") then gives the general
                    // numeric form.
                    default:
                        stringFormat.Append("");
                        break;
                }
            }

            // Returns "" when properties is null.
            return stringFormat.ToString();
        }
     
        /// <summary>
        /// Truncs the number.
        /// </summary>
        /// <param name="floatNumber">The float number.</param>
        /// <param name="fractionValue">The fraction value.</param>
        /// <param name="format">The format.</param>
        /// <returns>The unit suffix.</returns>
        private static string TruncateNumber(double floatNumber, out double fractionValue, string format)
        {
            // The bands depend on the current culture: en-IN uses K, L, M, C, B and T steps; all
            // others use K, M, B and T.
            CultureInfo cultureProp = CultureInfo.CurrentCulture;
            // Holds 1,000, the lower bound of the "K" band.
            double hundred = Math.Pow(10, 3);
            double lakh = Math.Pow(10, 5);
            double million = Math.Pow(10, 6);
            double billion = Math.Pow(10, 9);
            double crore = Math.Pow(10, 7);
            double trillion = Math.Pow(10, 12);
            // Lakh and crore bands are only used when the thread culture is en-IN.
            if (cultureProp.Name == "en-IN")
            {
                // A non-empty format forces that unit whatever the size. The callers here pass "",
                // so the bands below decide.
                if (!string.IsNullOrEmpty(format))
                {
                    switch (format)
                    {
                        case "K":
                            fractionValue = CalculateFraction(floatNumber, hundred);
                            return "K";
                        case "L":
                            fractionValue = CalculateFraction(floatNumber, lakh);
                            return "L";
                        case "M":
                            fractionValue = CalculateFraction(floatNumber, million);
                            return "M";
                        case "C":
                            fractionValue = CalculateFraction(floatNumber, crore);
                            return "C";
                        case "B":
                            fractionValue = CalculateFraction(floatNumber, billion);
                            return "B";
                        default:
                            break;
                    }
                }
                // Bands are checked in rising order and mirrored for negatives. Example: 250,000
                // lies in [100,000, 1,000,000), so the result is 2.5 and "L".
                double number = floatNumber;
                if ((number >= hundred && number < lakh) || (number <= -hundred && number > -lakh))
                {
                    var fraction = CalculateFraction(number, hundred);
                    fractionValue = fraction;
                    return "K";
                }
                // Lakh band: magnitude from 100,000 up to but not including 1,000,000.
                if ((number >= lakh && number < million) || (number <= -lakh && number > -million))
                {
                    var fraction = CalculateFraction(number, lakh);
                    fractionValue = fraction;
                    return "L";
                }
                // Million band in en-IN is [1,000,000, 10,000,000); larger values move on to
                // crore.
                if ((number >= million && number < crore) || (number <= -million && number > -crore))
                {
                    var fraction = CalculateFraction(number, million);
                    fractionValue = fraction;
                    return "M";
                }
                // Crore band: [10,000,000, 1,000,000,000). Example: 45,000,000 gives 4.5 and "C".
                if ((number >= crore && number < billion) || (number <= -crore && number > -billion))
                {
                    var fraction = CalculateFraction(number, crore);
                    fractionValue = fraction;
                    return "C";
                }
                // Billion band, up to one trillion in magnitude.
                if ((number >= billion && number < trillion) || (number <= -billion && number > -trillion))
                {
                    var fraction = CalculateFraction(number, billion);
                    fractionValue = fraction;
                    return "B";
                }
                // Everything at or beyond one trillion in magnitude gets "T", for example 2.5e12
                // gives 2.5 and "T".
                if ((number>=trillion)||(number <= -trillion) )
                {
                    var fraction = CalculateFraction(number, trillion);
                    fractionValue = fraction;
                    return "T";
                }
                // Magnitudes below 1,000 are left unscaled with no unit, for example 999 stays
                // 999.
                fractionValue = number;
                return string.Empty;
            }
            else
            {
                // Same forced-unit choice as the en-IN branch, without L or C.
                if (!string.IsNullOrEmpty(format))
                {
                    switch (format)
                    {
                        case "K":
                            fractionValue = CalculateFraction(floatNumber, hundred);
                            return "K";
                        case "M":
                            fractionValue = CalculateFraction(floatNumber, million);
                            return "M";
                        case "B":
                            fractionValue = CalculateFraction(floatNumber, billion);
                            return "B";
                        default:
                            break;
                    }
                }
                // Without lakh the K band runs up to a million. Example: 250,000 gives 250 and
                // "K", where en-IN gives 2.5 and "L".
                double number = floatNumber;
                if ((number >= hundred && number < million) || (number <= -hundred && number > -million))
                {
                    var fraction = CalculateFraction(number, hundred);
                    fractionValue = fraction;
                    return "K";
                }
                // Million band: [1e6, 1e9) in magnitude.
                if ((number >= million && number < billion) || (number <= -million && number > -billion))
                {
                    var fraction = CalculateFraction(number, million);
                    fractionValue = fraction;
                    return "M";
                }
                // Billion band: [1e9, 1e12) in magnitude.
                if ((number >= billion && number < trillion) || (number <= -billion && number > -trillion))
                {
                    var fraction = CalculateFraction(number, billion);
                    fractionValue = fraction;
                    return "B";
                }
                // One trillion or more in magnitude gives "T".
                if ((number >= trillion) || (number <= -trillion))
                {
                    var fraction = CalculateFraction(number, trillion);
                    fractionValue = fraction;
                    return "T";
                }
                // Values under 1,000 in magnitude pass through with an empty unit.
                fractionValue = number;
                return string.Empty;
            }
        }

        /// <summary>
        /// Calculates the fraction.
        /// </summary>
        /// <param name="number">The number.</param>
        /// <param name="divisor">The divisor.</param>
        /// <returns>Divided number</returns>
        internal static double CalculateFraction(double number, double divisor)
        {
            // A plain division with no rounding; the format string applied later decides the shown
            // decimals.
            double divide = number / divisor;
            return divide;
        }

        /// <summary>
        /// Add Zeros at the end by default.
        /// </summary>
        /// <param name="formattedText">The formatted text.</param>
        /// <returns>Formatted Text</returns>
        protected static string AdjustZeros(string formattedText)
        {
            // Only acts on text containing a period. Text with no period, for example a culture
            // whose decimal mark is a comma, is returned unchanged.
            if (formattedText.Contains("."))
            {
                // Matches any non-zero digit; searched from the right it finds the last
                // significant decimal digit.
                string pattern = "[1-9]";
                // tmpStr is the part from the first period on, period included, for example ".50".
                var tmpStr = formattedText.Remove(0, formattedText.IndexOf(".", System.StringComparison.Ordinal));
                // mainStr is everything before the first period, for example "1,234".
                var mainStr = formattedText.Remove(formattedText.IndexOf(".", System.StringComparison.Ordinal));
                // A failed match reports Index 0, and index 0 is the period itself, so in either
                // case the fraction holds only zeros and is dropped. Example: "12.00" becomes
                // "12".
                if (Regex.Match(tmpStr, pattern, RegexOptions.RightToLeft).Index != 0)
                {
                    // Keeps the fraction up to its last non-zero digit. Example: ".50" has '5' at
                    // index 1, so ".5" is kept and "1,234.50" becomes "1,234.5".
                    mainStr += tmpStr.Substring(0,
                        (Regex.Match(tmpStr, pattern, RegexOptions.RightToLeft).Index + 1));
                }

                // Any text after the fraction's last non-zero digit is dropped too, so callers add
                // the unit afterwards.
                return mainStr;
            }

            return formattedText;
        }

        /// <summary>
        /// Gets the distinct values for sorting.
        /// </summary>
        /// <param name="report">The report.</param>
        /// <param name="seriesField">The series field.</param>
        /// <returns>Tuple of Series info.</returns>
        internal Tuple<IEnumerable<string>, string> GetDistinctValuesForSorting(RelationalReport report, string seriesField)
        {
			// Stays null for date categories, which get their order from the data source further
			// down.
			DataTable sortTable = null;
            // Calculations must hold at least one entry; its DataType and SortDirection drive the
            // ordering.
            if (report.Calculations[0].DataType != "DateTime" && report.Calculations[0].DataType != "datetimeoffset")
            {
                // Sorts a copy so the control's ItemsSource keeps its own row order and view
                // settings.
                sortTable = this.ItemsSource.Copy();
                sortTable.DefaultView.Sort = report.Calculations[0].SortDirection == SortDirection.Desc ? "[" + seriesField + "] DESC" : "[" + seriesField + "] ASC";
                // ToTable(true) keeps distinct whole rows in the sorted order; the string
                // Distinct() below then keeps the first place of each series value.
                sortTable = sortTable.DefaultView.ToTable(true);
            }
			
            // Null or missing series cells map to "(Null)" followed by the DEL character, a marker
            // that is returned so callers can recognise null groups.
            string nullFilter = string.Format(CultureInfo.InvariantCulture, "{0}\u007F", "(Null)");
            string checkNull = nullFilter;

			// Date categories use the unsorted ItemsSource directly.
			if (sortTable == null)
			{
				sortTable = this.ItemsSource;
			}

            // Deferred LINQ query: a missing column, DBNull or null gives the null marker, and
            // everything else is the invariant-culture string. Distinct keeps first-seen order.
            IEnumerable<string> seriesCol = (from i in sortTable.AsEnumerable() select (i.Table.Columns.Contains(seriesField) && !(i[seriesField] is DBNull) && i[seriesField] != null) ? Convert.ToString(i[seriesField], CultureInfo.InvariantCulture) : checkNull).Distinct();

            ////// If category is time, don't render categories in descending order
            if (report.Calculations[0].DataType == "DateTime" || report.Calculations[0].DataType == "datetimeoffset")
            {
                // Queries the main source with a clone of the first calculation alone, so the
                // series values come back in the data source's own order.
                List<SchemaInfo> clone = new List<SchemaInfo>() { report.Calculations[0].Clone() as SchemaInfo };

                List<string> tempArray = new List<string>();

                DataTable dataTable = DataEngine.GetDataFromMainSource(report, clone);

                checkNull = nullFilter;
                // Unlike the query above, this one doesn't check that the column exists, so
                // seriesField must be in the returned table.
                var dsSeriesCol = (from i in dataTable.AsEnumerable() select (!(i[seriesField] is DBNull) && i[seriesField] != null) ? Convert.ToString(i[seriesField], CultureInfo.InvariantCulture) : checkNull).Distinct();

                // Keeps the source order but only the values present in the chart data. Example:
                // source order A, B, C with chart values C and A gives A, C.
                tempArray.AddRange(from item in dsSeriesCol where seriesCol.Any(d => d.Equals(item)) select item);
                seriesCol = tempArray;
            }

            // Item1 is the ordered distinct series values and Item2 is the null marker that stands
            // in them for missing values.
            return Tuple.Create(seriesCol, nullFilter);
        }

        /// <summary>
        /// Gets the summary string.
        /// </summary>
        /// <param name="summary">The summary.</param>
        /// <returns>description of summary</returns>
        public static string GetSummaryString(string summary)
        {
            // The summary is read by value: its name (SummaryType.ToString()) is any one of its names, Min or Minimum alike.
            SummaryType summaryType;
            // A string that doesn't parse to the enum becomes None and lands in the default
            // branch. Parsing is case-sensitive, so "sum" fails to parse, though it still ends up
            // as "Sum of ".
            switch (Enum.TryParse(summary, out summaryType) ? summaryType : SummaryType.None)
            {
                // Each summary maps to a caption prefix placed before the field name, for example
                // "Sum of " + "Sales".
                case SummaryType.Sum:
                    return "Sum of ";
                case SummaryType.StandardDeviation:
                    return "Std.dev. of ";
                case SummaryType.Count:
                    return "Count of ";
                case SummaryType.Average:
                    return "Avg. ";
                case SummaryType.Maximum:
                    return "Max of ";
                case SummaryType.Minimum:
                    return "Min of ";
                case SummaryType.Variance:
                    return "Variation of ";
                case SummaryType.DistinctCount:
                    return "Distinct Count of ";
                case SummaryType.WeightedAverage:
                    return "Wgt.Avg. ";
                default:
                    // "AGG" gets its own caption; any other unknown, None or unlisted summary is
                    // captioned as a sum.
                    return summary == "AGG" ? "AGG of " : "Sum of ";
            }
        }

        internal void GetChartTrendLine(string uniqueName, string legendText, Series chartSeries)
        {
            // Stacked series can't show trend lines: this flag hides the lines copied below and
            // again when the series trendlines are built.
            var isStackChart = (ChartType == SeriesType.StackingColumn ||
                                         ChartType == SeriesType.StackingColumn100 ||
                                         ChartType == SeriesType.StackingBar100 ||
                                         ChartType == SeriesType.StackingBar ||
                                         ChartType == SeriesType.StackingLine ||
                                         ChartType == SeriesType.StackingLine100);
            
            // In design mode, saved trend line settings whose Name equals this series' legend text
            // are copied into TrendLines under the series' current uniqueName, so they attach to
            // the rebuilt series.
            if (IsDataDesign && this.TrendLineBackup.Count > 0)
            {
                foreach (TrendLine trendLine in this.TrendLineBackup)
                {
                    if (legendText == trendLine.Name)
                    {
                        // The copy keeps colour, type, order and style but recomputes visibility
                        // from the current chart state. Each call adds new entries without
                        // removing earlier ones.
                        TrendLines.Add(new TrendLine()
                        {
                            Name = trendLine.Name,
                            UniqueName = uniqueName,
                            CustomName = trendLine.CustomName,
                            LineColor = trendLine.LineColor,
                            LineType = trendLine.LineType,
                            LineVisible = this.EnableTrendLines && !isStackChart,
                            Order = trendLine.Order,
                            LineStyle = trendLine.LineStyle
                        });
                    }
                }
            }

            // Runs whether or not anything was copied, so TrendLines entries already present for
            // this uniqueName are still applied.
            this.GetChartTrendLineSeriesCollection(uniqueName, legendText, chartSeries, isStackChart);
        }

        internal void GetChartTrendLineSeriesCollection(string uniqueName, string legendText, Series chartSeries, bool isStackChart)
        {
            // Only trend lines whose UniqueName equals this series' name are added to the chart
            // series.
            foreach (TrendLine trend in this.TrendLines)
            {
                if (trend.UniqueName == uniqueName)
                {
                    // Linear is the fallback for any LineType string not matched below.
                    TrendlineType type = TrendlineType.Linear;

                    //// Convert config interp to JS interp
                    switch (trend.LineType)
                    {
                        case "Linear":
                            type = TrendlineType.Linear;
                            break;
                        case "Logarithmic":
                            type = TrendlineType.Logarithmic;
                            break;
                        case "Power":
                            type = TrendlineType.Power;
                            break;
                        case "Polynomial":
                            type = TrendlineType.Polynomial;
                            break;
                        case "Exponential":
                            type = TrendlineType.Exponential;
                            break;
                        default:
                            break;
                    }

                    string dashArray = string.Empty;
                    // Maps the style name to an SVG-style dash pattern of dash and gap lengths.
                    // Unmatched styles keep an empty pattern, which draws a solid line.
                    switch (trend.LineStyle)
                    {
                        case "Dot": dashArray = "2,3"; break;
                        case "Dash": dashArray = "4,8"; break;
                        case "DotDash": dashArray = "2,6,6,10"; break;
                        case "LongDash": dashArray = "15"; break;
                        case "LongDashDotDot": dashArray = "20, 10, 5, 5, 5, 10"; break;
                        default:
                        break;
                    }

                    //// Add a new trend line collection.
                    Trendlines trendLine = new Trendlines
                    {
                        Visibility = (trend.LineVisible && !isStackChart) ? "visible" : "",
                        Type = type,
                        Name = (trend.CustomName != null && !string.IsNullOrEmpty(trend.CustomName)
                                ? trend.CustomName
                                : DisplayLineTypeInLegend(type) + "(" + legendText + ")"),
                        Fill = trend.LineColor.Remove(1, 2),
                        PolynomialOrder = trend.Order,
                        DashArray = dashArray
                    };

                    // Each matching TrendLine adds one entry, so two matching entries give the
                    // series two trend lines.
                    chartSeries.Trendlines.Add(trendLine);
                }
            }
        }

        /// <summary>
        /// Enables the  trend line.
        /// </summary>
        /// <param name="args">The args.</param>
        /// <param name="report">The report.</param>
        protected void EnableTrendLine(EngineChangedEventArgs args, RelationalReport report)
        {
            // Trend lines need a non-value column field, at least one row field, no calculations
            // and drilldown turned off; otherwise they are switched off.
            if (report.ColumnElements.FindAll(i => i.AxisType != AxisType.Values).Count > 0 &&
                report.RowElements.Count > 0 &&
                report.Calculations.Count == 0 &&
                !EnableDrilldown)
            {
                // If ItemsSource is not a DataTable, EnableTrendLines keeps its earlier value.
                DataTable dataTable = args.ItemsSource as DataTable;

                if (dataTable != null)
                {
                    // A trend needs at least two data points, so a table with 0 or 1 rows turns
                    // trend lines off.
                    this.EnableTrendLines = dataTable.Rows.Count >= 2;
                }
            }
            else
            {
                // Any failed structural condition forces trend lines off, whatever the data.
                this.EnableTrendLines = false;
            }
        }

        protected static string DisplayLineTypeInLegend(TrendlineType type)
        {
            // Shortens three type names for legend text. Linear, Power and any other type use the
            // enum name as it is.
            switch (type)
            {
                case TrendlineType.Logarithmic:
                    return "Log.";
                case TrendlineType.Polynomial:
                    return "Poly.";
                case TrendlineType.Exponential:
                    return "Expon.";
            }
            return type.ToString();
        }

        /// <summary>
        /// Gets the custom legend name.
        /// </summary>
        /// <param name="groupInCustomLegendKey">The group in custom legend key.</param>
        /// <param name="seriesInCustomLegend">The series in custom legend.</param>
        /// <param name="columnName">Name of the column.</param>
        /// <param name="name">The name.</param>
        /// <param name="groupname">The groupname.</param>
        internal void getCustomLegendName(string groupInCustomLegendKey, string seriesInCustomLegend, string columnName, out string name, out string groupname)
        {
            // Both outputs start empty, so when neither legend mode is on the caller gets empty
            // strings.
            name = string.Empty;
            groupname = string.Empty;
            // General mode wins over group mode. It sets only name from a match on the column name
            // and leaves groupname empty.
            if (this.IsGeneralCustomLegend)
            {
                // FirstOrDefault returns null when nothing matches, so name becomes null rather
                // than staying empty.
                name = CustomLegends.Where(j => j.Name == columnName).Select(k => k.CustomName).FirstOrDefault();
            }
            else
            {
                if (this.IsGroupCustomLegend)
                {
                    // In group mode the group and series custom names are looked up on their own;
                    // either can be null when no entry matches.
                    groupname = GroupCustomLegends.Where(j => j.Name == groupInCustomLegendKey).Select(k => k.CustomName).FirstOrDefault();
                    name = SeriesCustomLegends.Where(j => j.Name == seriesInCustomLegend).Select(k => k.CustomName).FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Gets the negative value result.
        /// </summary>
        /// <param name="dataTable">The data table.</param>
        /// <param name="uniqueColumn">The unique column.</param>
        /// <returns>Is negative or zero </returns>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        internal bool GetIsNegativeOrZeroValueResult(DataTable dataTable, string uniqueColumn)
        {
            // The tabular connection takes the minimum over all rows. Other sources filter, sort
            // and read the first row.
            bool isSSAS = DataEngine.ConnectionType == ConnectionProviderType.TabularAnalytics;
            // Stays 0 for an empty table, so an empty result counts as negative-or-zero.
            double value = 0;
            if(isSSAS==false){            
            DataView view = dataTable.AsDataView();
            // The second clause only adds rows whose value is an empty string, and IS NOT NULL
            // already keeps those, so in effect null rows are dropped.
            view.RowFilter = "[" + uniqueColumn + "] IS NOT NULL OR [" + uniqueColumn + "] = ''";          
            // After the ascending sort the first row holds the smallest value. Example: 5, -2 and
            // 7 give -2, so the result is true.
            view.Sort = "[" + uniqueColumn + "] ASC"; 
            dataTable = view.ToTable();
            value = dataTable.Rows.Count > 0 ? Convert.ToDouble(dataTable.Rows[0][uniqueColumn]) : 0; 
            }
            else{
           // The tabular path treats an empty table as zero and throws on a null cell.
           value = dataTable.Rows.Count > 0 ? Convert.ToDouble(dataTable.AsEnumerable().Min(r => Convert.ToDouble(r.Field<object>(uniqueColumn),CultureInfo.InvariantCulture))) : 0; 
            }
            // True when the smallest value is zero or below, for example a minimum of 0 or -2;
            // false when every value is positive.
            return value <= 0;
        }
    }
}
