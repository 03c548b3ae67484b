using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Syncfusion.DashboardService.Properties;

namespace Syncfusion.DashboardService.ResourceHandler
{
    /// <summary>
    /// Communication of Dashboard Server & Viewer through Resources
    /// </summary>
    public class DashboardResourceWrapper
    {
        /// <summary>
        /// Import the viewer.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed")]
        public Dictionary<string, string> ViewerResource;

        /// <summary>
        /// Import the service
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed")]
        public Dictionary<string, string> ServiceResource;

        /// <summary> 
        /// Gets/Sets the Culture for the Resource Localization
        /// </summary>
        public String Culture { get; set; }

        /// <summary>
        /// To make wrapper for resource file
        /// </summary>
        public string ResourceWrapper(string key)
        {
            // Lookup order is viewer texts, then service texts, then the built-in resources. With
            // Culture null both dictionaries are skipped; otherwise they must be non-null. An
            // unknown key returns null from ResourceManager.GetString.
            if ((Culture != null) && ViewerResource.ContainsKey(key))
            {
                return ViewerResource[key];
            }
            if ((Culture != null) && ServiceResource.ContainsKey(key))
            {
                return ServiceResource[key];
            }
            return Resources.ResourceManager.GetString(key);
        }
    }
}
