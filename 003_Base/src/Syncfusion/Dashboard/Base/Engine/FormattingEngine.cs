using System;
using System.Globalization;
using Syncfusion.Dashboard.Base.Data;

namespace Syncfusion.Dashboard.Base.Engine
{
    /// <summary>
    /// Writes measure values as text by a column's number format: unit, decimals, separators,
    /// currency or percentage, prefix, suffix and the way negatives are shown.
    /// </summary>
    public static class FormattingEngine
    {
        /// <summary>Gets or sets the unit legends abbreviate to.</summary>
        public static NumberFormat NumberFormat { get; set; }

        /// <summary>Returns the value written by the column's format.</summary>
        public static string GetFormattedText(double value, SchemaInfo schema)
        {
            return schema == null ? value.ToString(CultureInfo.CurrentCulture) : Format(value, schema.Format, schema.FormatProperties);
        }

        /// <summary>Returns the value written by the column's format; text that is not a number is kept.</summary>
        public static string GetFormattedText(object value, SchemaInfo schema)
        {
            double number;
            return value != null && double.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out number)
                ? GetFormattedText(number, schema)
                : Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        /// <summary>Returns the value in the unit of the format (thousands, millions...) with its decimals.</summary>
        public static string ApplyFormatUnit(double value, MeasureFormat format)
        {
            string suffix;
            Output = Scale(value, format != null ? format.Unit : NumberFormat.None, out suffix);
            return Format(value, DataValueFormat.Number, format);
        }

        /// <summary>Gets the value of the last <see cref="ApplyFormatUnit"/> in the unit of its format (2.5 for 2,500,000 in millions).</summary>
        public static double Output { get; private set; }

        /// <summary>Gets the same value as <see cref="Output"/>, read under this name when the last value formatted was a goal.</summary>
        public static double TargetOutput
        {
            get { return Output; }
        }

        /// <summary>Returns the .NET format string of a value format, such as "C2" or "P0".</summary>
        public static string GetLegendStringFormat(DataValueFormat format, MeasureFormat properties)
        {
            var decimals = properties != null ? properties.DecimalPoints : 0;
            switch (format)
            {
                case DataValueFormat.Currency:
                    return "C" + decimals;
                case DataValueFormat.Percentage:
                case DataValueFormat.Percent:
                    return "P" + decimals;
                default:
                    return "N" + decimals;
            }
        }

        /// <summary>Returns a legend label: the value in the given unit, written with the format string.</summary>
        public static string LegendLabelFormat(double value, string format, CultureInfo culture, NumberFormat unit)
        {
            string suffix;
            value = Scale(value, unit, out suffix);
            return value.ToString(format, culture ?? CultureInfo.CurrentCulture) + suffix;
        }

        private static string Format(double value, DataValueFormat format, MeasureFormat properties)
        {
            properties = properties ?? new MeasureFormat();
            var culture = string.IsNullOrEmpty(properties.Culture) ? CultureInfo.CurrentCulture : CultureInfo.CreateSpecificCulture(properties.Culture);
            var decimals = Math.Max(0, properties.DecimalPoints);
            string suffix = string.Empty;
            var negative = value < 0;
            var absolute = Math.Abs(value);
            string text;
            switch (format)
            {
                case DataValueFormat.Percentage:
                case DataValueFormat.Percent:
                    text = absolute.ToString("P" + decimals, culture);
                    break;
                case DataValueFormat.Currency:
                    absolute = Scale(absolute, properties.Unit, out suffix);
                    text = absolute.ToString("C" + decimals, culture);
                    break;
                case DataValueFormat.NoFormat:
                    text = absolute.ToString(culture);
                    break;
                default:
                    absolute = Scale(absolute, properties.Unit, out suffix);
                    text = absolute.ToString("N" + decimals, culture);
                    break;
            }

            text = SwapSeparators(text, culture, properties) + suffix;
            text = properties.Prefix + text + properties.Suffix;
            if (negative && absolute != 0)
            {
                text = properties.NegativeValueFormat == NegativeValueFormat.Brackets ? "(" + text + ")" : "-" + text;
            }

            return text;
        }

        private static string SwapSeparators(string text, CultureInfo culture, MeasureFormat properties)
        {
            var decimalAlias = properties.DecimalSeparator?.AliasValue;
            var groupAlias = properties.GroupSeparator?.AliasValue;
            var decimalSeparator = culture.NumberFormat.NumberDecimalSeparator;
            var groupSeparator = culture.NumberFormat.NumberGroupSeparator;
            if ((string.IsNullOrEmpty(decimalAlias) || decimalAlias == decimalSeparator) && (string.IsNullOrEmpty(groupAlias) || groupAlias == groupSeparator))
            {
                return text;
            }

            const char Marker = '\u0001';
            text = text.Replace(decimalSeparator, Marker.ToString());
            text = text.Replace(groupSeparator, string.IsNullOrEmpty(groupAlias) ? groupSeparator : groupAlias);
            return text.Replace(Marker.ToString(), string.IsNullOrEmpty(decimalAlias) ? decimalSeparator : decimalAlias);
        }

        private static double Scale(double value, NumberFormat unit, out string suffix)
        {
            var absolute = Math.Abs(value);
            if (unit == NumberFormat.Auto || unit == NumberFormat.Autodetect)
            {
                unit = absolute >= 1e9 ? NumberFormat.Billions : absolute >= 1e6 ? NumberFormat.Millions : absolute >= 1e3 ? NumberFormat.Thousands : NumberFormat.None;
            }

            switch (unit)
            {
                case NumberFormat.Thousands:
                    suffix = "K";
                    return value / 1e3;
                case NumberFormat.Lahks:
                    suffix = "L";
                    return value / 1e5;
                case NumberFormat.Millions:
                    suffix = "M";
                    return value / 1e6;
                case NumberFormat.Crores:
                    suffix = "Cr";
                    return value / 1e7;
                case NumberFormat.Billions:
                    suffix = "B";
                    return value / 1e9;
                default:
                    suffix = string.Empty;
                    return value;
            }
        }
    }
}
