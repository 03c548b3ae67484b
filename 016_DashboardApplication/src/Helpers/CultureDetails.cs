using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace DashboardApplication.Helpers
{
    /// <summary>
    /// The cultures a measure can be formatted in.
    /// </summary>
    public static class CultureDetails
    {
        /// <summary>
        /// Gets every specific culture, by display name.
        /// </summary>
        public static IEnumerable<CultureInfo> Cultures
        {
            get
            {
                return CultureInfo.GetCultures(CultureTypes.SpecificCultures).OrderBy(culture => culture.DisplayName).ToList();
            }
        }
    }
}
