namespace Syncfusion.DashboardService
{
    /// <summary>
    /// This internal static class contains file and directory related constants.
    ///</summary>
    internal static class FileAndDirectoryConstants
    {
        /// <summary>
        /// The SQLite storage path
        /// </summary>
        internal const string SQLiteDataFolder = @"\TempDB\";

        /// <summary>
        /// The SQLite extension
        /// </summary>
        internal const string SQLiteExtension = ".db";

        /// <summary>
        /// The package data path
        /// </summary>
        internal const string PackageDataPath = @"Data\";

        /// <summary>
        /// The package resource path
        /// </summary>
        internal const string PackageResourcePath = @"Resources\";

        /// <summary>
        /// The SQLite data source string.
        /// </summary>
        internal const string SQLiteDatasourceString = "data Source=";

        /// <summary>
        /// The culture file name
        /// </summary>
        internal const string CultureFileName = "ej.culture.";

        /// <summary>
        /// The custom widget culture file name.
        /// </summary>
        internal const string CustomWidgetCultureFileName = "ej.dashboard.culture.";

        /// <summary>
        /// The culture file extension
        /// </summary>
        internal const string CultureFileExtension = ".min.js";

        /// <summary>
        /// The custom widget culture file extension
        /// </summary>
        internal const string CustomWidgetCultureFileExtension = ".js";

        /// <summary>
        /// The culture directory
        /// </summary>
        internal const string CultureDirectory = @"\cultures\";

        /// <summary>
        /// The custom widget culture directory
        /// </summary>
        internal const string CustomWidgetCultureDirectory = @"\custom widget cultures\";

        /// <summary>
        /// The file directory
        /// </summary>
        internal const string FileDirectory = "FilePath = ";
    }
}
