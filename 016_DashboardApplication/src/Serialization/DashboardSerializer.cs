/*
 * Holds the parts of a dashboard as settable properties: layout, filter layout, settings, title
 * and description, report, data sources and parameter lists. The constructor gives every property
 * a new empty instance, so callers can fill collections or set fields without first checking for
 * null. CODE_ANALYSIS is defined here because SuppressMessageAttribute is conditional on that
 * symbol, so without it the SuppressMessage attributes below would not be kept in the compiled
 * code.
 */
#define CODE_ANALYSIS

using System.Collections.Generic;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.Dashboard;
using System.Windows;
using System.Diagnostics.CodeAnalysis;

namespace DashboardApplication.Serialization
{
    /// <summary>
    /// This class represents the properties available in the Dashboard component for this type of serialization
    /// </summary>
    internal partial class DashboardSerializer
    {
        internal DashboardLayout DashboardLayout
        {
            get;
            set;
        }
        internal FilterLayoutSerializer filterLayout
        {
            get;
            set;
        }
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SettingsCollection SettingsCollection
        {
            get;
            set;
        }
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SettingsWithTitle SettingWithTitle
        {
            get;
            set;
        }
        internal List<DashboardParameter> DashboardParameters
        {
            get;
            set;
        }
        internal List<DashboardParameterUserFilter> DashboardParameterUserFilters
        {
            get;
            set;
        }
        /// <summary>
        /// Set by the field initializer, which runs before the constructor body; the as cast gives
        /// null when the application's main window is not a MainWindow.
        /// </summary>
        private MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
        internal TitleAndDescription TitleWithDescription
        {
            get;
            set;
        }
        internal Settings Settings
        {
            get;set;
           
        }
        internal Report Report
        {
            get;set;
        }
        internal DataSourceCollection DataSources
        {
            get;
            set;
        }
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DataSource DataSource
        {
            get;
            set;
        }
        

        public DashboardSerializer()
        {
            DataSources = new DataSourceCollection();
            DataSource = new DataSource();
            
            DashboardLayout = new DashboardLayout();
            Report = new Report();
            Settings = new Settings();
            SettingsCollection = new SettingsCollection();
            //Get the title from Edit Dashboard Properties dialog
            TitleWithDescription = new TitleAndDescription();
            SettingWithTitle = new SettingsWithTitle();
            // Both parameter lists start empty rather than null, so a dashboard without parameters
            // still has lists to iterate.
            DashboardParameters = new List<DashboardParameter>();
            DashboardParameterUserFilters = new List<DashboardParameterUserFilter>();
            // The filter layout is created last, but no property here depends on another, so the
            // order of these assignments does not matter.
            filterLayout = new FilterLayoutSerializer();
        }

    }
}
