using System.Globalization;

namespace DashboardApplication
{
    /// <summary>
    /// The forms in which the designer reads dates back from text: the invariant culture's, as
    /// the values of a data table are written out, and the ISO forms that databases give.
    /// </summary>
    internal static class DateTimeConstants
    {
        /// <summary>The date and date-time formats a date value read as text may have.</summary>
        internal static string[] GetDateTimeFormats()
        {
            DateTimeFormatInfo invariant = CultureInfo.InvariantCulture.DateTimeFormat;
            return new[]
            {
                invariant.ShortDatePattern + " " + invariant.LongTimePattern,
                invariant.ShortDatePattern,
                "yyyy-MM-dd HH:mm:ss.fff",
                "yyyy-MM-dd HH:mm:ss",
                "yyyy-MM-ddTHH:mm:ss",
                "yyyy-MM-dd"
            };
        }
    }
}
