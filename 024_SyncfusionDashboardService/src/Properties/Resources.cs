/*
 * Exposes two localized strings from the assembly's embedded Resources table through a
 * ResourceManager that is built on first use and then reused.
 */
using System.Globalization;
using System.Resources;

namespace Syncfusion.DashboardService.Properties
{
    /// <summary>
    /// The texts of the data layer, from Resources.resx; DashboardResourceWrapper reads the rest by key.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                {
                    resourceManager = new ResourceManager("Syncfusion.DashboardService.Properties.Resources", typeof(Resources).Assembly);
                }

                return resourceManager;
            }
        }

        /// <summary>
        /// While Culture is null, GetString looks the key up under the current thread's
        /// CurrentUICulture and falls back to the neutral resources; it returns null for a missing
        /// key.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        internal static string ServerError
        {
            get { return ResourceManager.GetString("ServerError", Culture); }
        }

        internal static string Errorcontrolexception
        {
            get { return ResourceManager.GetString("Errorcontrolexception", Culture); }
        }
    }
}
