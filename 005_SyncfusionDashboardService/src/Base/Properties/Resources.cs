/*
 * Gives typed access to the dispatcher's texts: each property looks up its key through one lazily
 * created ResourceManager, in the Culture that ProcessRequest sets from a request's culture value.
 * Culture is static, so it is shared by all requests, and a request without a culture uses
 * whatever was last set.
 */
using System.Globalization;
using System.Resources;

namespace Syncfusion.DashboardService.Base.Properties
{
    /// <summary>
    /// The texts of the dispatcher, from Resources.resx.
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
                    // The base name must match the embedded Resources.resx name, or lookups fail.
                    resourceManager = new ResourceManager("Syncfusion.DashboardService.Base.Properties.Resources", typeof(Resources).Assembly);
                }

                return resourceManager;
            }
        }

        /// <summary>
        /// Null until a request names a culture; ResourceManager then uses the current UI culture.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        internal static string MethodNameMissing
        {
            get { return ResourceManager.GetString("MethodNameMissing", Culture); }
        }

        internal static string InvalidMethodName
        {
            get { return ResourceManager.GetString("InvalidMethodName", Culture); }
        }

        internal static string DashboardNotFound
        {
            get { return ResourceManager.GetString("DashboardNotFound", Culture); }
        }

        internal static string WidgetNotFound
        {
            get { return ResourceManager.GetString("WidgetNotFound", Culture); }
        }
    }
}
