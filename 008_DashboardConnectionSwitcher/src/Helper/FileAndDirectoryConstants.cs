/*
 * Folder-name segments that end in a backslash, plus an XML extension and a file name, kept as
 * constants for composing file paths.
 */
namespace DashboardConnectionSwitcher.Helper
{
    /// <summary>
    /// Contains highly used constants.
    /// </summary>
    public static class FileAndDirectoryConstants
    {
        public const string OrganizationName = "Syncfusion\\";
        public const string ExtractDashboardPath = "ExtractDashboard\\";
        public const string DashboardPath = "Dashboards\\";
        public const string DataSourcePath = "DataSources\\";
        public const string XmlExtension = ".xml";
        /// <summary>
        /// Starts with a backslash too, unlike the other segments.
        /// </summary>
        public const string SyncfusionUserTokenCollection = "\\Syncfusion\\\\DashboardDesigner\\UserTokenCollection\\";
        public const string UserDataCollectionPath = "UserDataCollection.xml";
    }
}
