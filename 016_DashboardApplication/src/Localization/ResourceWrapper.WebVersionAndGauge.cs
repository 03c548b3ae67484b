/*
 * Exposes localized UI strings as static properties. Each getter passes a key equal to its own
 * name to SR.GetString together with CultureInfo.CurrentUICulture. Nothing is cached at this
 * level, so every read performs a fresh lookup in SR's loaded entries.
 */
using Syncfusion.Windows.Shared;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Markup;
using System;
using System.Windows;

namespace DashboardApplication.Localization
{
    /// <summary>
    /// ResourceWrapper Class which contains all UI that has localization.
    /// </summary>
    public static partial class ResourceWrapper
    {
        /// <summary>
        /// IncorrectSyntaxInRestAPI
        /// </summary>
        public static System.String IncorrectSyntaxInRestAPI
        {
            // The key string must match a resource name exactly. If no entry matches in either the
            // current-culture list or the en-US fallback list, SR.GetString gives an empty string
            // rather than throwing.
            get
            { return SR.GetString("IncorrectSyntaxInRestAPI", System.Globalization.CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// Delete Datasource Confirmation
        /// </summary>
        public static System.String DeleteDataSourceConfirmation
        {
            // Passing CurrentUICulture also overwrites SR's stored culture name on each call. The
            // resource file itself is chosen only once, when SR first creates its loader.
            get
            { return SR.GetString("DeleteDataSourceConfirmation", System.Globalization.CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// WebVersionDashboard Message
        /// </summary>
        public static System.String WebVersionDashboard
        {
            get
            { return SR.GetString("WebVersionDashboard", System.Globalization.CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// UseWebVersion Message
        /// </summary>
        public static System.String UseWebVersion
        {
            get
            { return SR.GetString("UseWebVersion", System.Globalization.CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// WebVersionAlertTitle Message
        /// </summary>
        public static System.String WebVersionAlertTitle
        {
            get
            { return SR.GetString("WebVersionAlertTitle", System.Globalization.CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// Fit to page
        /// </summary>
        public static System.String PropertiesWindowHeaderTextFitToPage
        {
            get
            { return SR.GetString("PropertiesWindowHeaderTextFitToPage", System.Globalization.CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// Auto
        /// </summary>
        public static System.String GaugePropertiesWindowAuto
        {
            // This gauge option and the two shape options that follow follow the same pattern: a
            // key lookup through SR with the UI culture.
            get
            { return SR.GetString("GaugePropertiesWindowAuto", System.Globalization.CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// Half circle
        /// </summary>
        public static System.String GaugePropertiesWindowHalfCircle
        {
            get
            { return SR.GetString("GaugePropertiesWindowHalfCircle", System.Globalization.CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// Horse shaped
        /// </summary>
        public static System.String GaugePropertiesWindowHorseShaped
        {
            get
            { return SR.GetString("GaugePropertiesWindowHorseShaped", System.Globalization.CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// Query syntax helper
        /// </summary>
        public static System.String QuerySyntaxHelperWindowTitle
        {
            // Last property in this part of the partial class. Further properties are added by
            // copying this getter with a new key that matches the resource name.
            get
            { return SR.GetString("QuerySyntaxHelperWindowTitle", System.Globalization.CultureInfo.CurrentUICulture); }
        }
       
    }
}
