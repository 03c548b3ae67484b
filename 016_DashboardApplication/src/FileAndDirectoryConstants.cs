using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace DashboardApplication
{
    /// <summary>
    /// Class to hold file names and directory related constants used in the platform
    /// </summary>
    public static class FileAndDirectoryConstants
    {
        /// <summary>
        /// recent report file path constants
        /// </summary>
        public const string RecentReportPath = "RecentReportPath.xml";

        /// <summary>
        /// user details collection Path
        /// </summary>
        public const string UserDataCollectionPath = "UserDataCollection.xml";

        /// <summary>
        /// recent datasource file cpath
        /// </summary>
        public const string RecentDataSourcePath = "RecentDataSources.xml";

        /// <summary>
        /// recent report file path constants
        /// </summary>
        public const string TempRecentReportPath = "RecentReport_Temp.xml";

        /// <summary>
        /// File that contains recent dashboards
        /// </summary>
        public const string RecentDashboardPath = "RecentDashboards.xml";

        /// <summary>
        /// Export data collection path
        /// </summary>
        public const string ExportedDataCollection = "ExportDataCollection\\";

        /// <summary>
        /// Constant to hold preview serialization
        /// </summary>
        public const string PreviewSerialization = "Preview\\";

        /// <summary>
        /// Iis express dashboard service path
        /// </summary>
        public const string IisExpressDashboardService = "IISExpress_DashboardService";

        /// <summary>
        /// Constant to hold LinkedReports
        /// </summary>
        public const string LinkedReports = "LinkedReports\\";

        /// <summary>
        /// Constant to hold BookmarkLocation
        /// </summary>
        public const string BookmarkLocation = "BookMarks\\";

        /// <summary>
        /// Constant to hold RememberMe file name with extension
        /// </summary>
        public const string RememberMeFile = "RememberMe.xml";

        /// <summary>
        /// Constant file path used to store opacity value of messagebox   
        /// </summary>        
        public const string CustomMessageBoxState = "CustomMessageState.xml";

        /// <summary>
        /// Constant to DoNotShow InitialWizard
        /// </summary>
        public const string DoNotShowInitialWizard = "DontShowInitialWizard.xml";

        /// <summary>
        /// folder of pre-defined shape files
        /// </summary>
        public const string JsonFilesFolder = "JsonShapes\\";

        /// <summary>
        /// Folder name for Shapes
        /// </summary>
        public const string Shapes = "Shapes\\";

        /// <summary>
        /// Folder name for Resources
        /// </summary>
        public const string Resources = "Resources\\";

        /// <summary>
        /// Custom status icons folder
        /// </summary>
        public const string CustomStatusIconsFolder = "CustomStatusIcons\\";
        
        /// <summary>
        /// Temp directory folder
        /// </summary>
        public const string TempDirFolder = "TempDir\\";

        /// <summary>
        /// constant for usercontrol instance folder
        /// </summary>
        public const string InstanceFolder = "App_";

        /// <summary>
        /// Download from cloud folder
        /// </summary>
        public const string DownloadFromCloud = "DownloadFromCloud\\";

        /// <summary>
        /// Constant to file saved in temporary folder
        /// </summary>
        public const string TempSaveFolder = "TempSave\\";

        /// <summary>
        /// Constant to file saved in temporary publish folder
        /// </summary>
        public const string TempPublishFolder = "TempPublish\\";

        /// <summary>
        /// Constant to file saved in temporary folder for LinkedReport Publish
        /// </summary>
        public const string TempLinkedReportFolder = "TempLink\\";

        /// <summary>
        /// Constant to file saved in temporary folder for Autosave failed
        /// </summary>
        public const string TempAutoSaveFolder = "\\FailedFile\\";

        /// <summary>
        /// Constant to dashboard data save folder
        /// </summary>
        public const string TempDataFolder = "Data\\";

        /// <summary>
        /// Constant for dashboard folder
        /// </summary>
        public const string TempDashboardFolder = "Dashboards\\";

        /// <summary>
        /// Constant for datasource folder
        /// </summary>
        public const string TempDatasourceFolder = "DataSources\\";

        /// <summary>
        /// Constant for image folder
        /// </summary>
        public const string TempImageFolder = "Images\\";

        /// <summary>
        /// Constant for imported images folder
        /// </summary>
        public const string ImagesFolder = "Images\\";

        /// <summary>
        /// Constant for widget folder
        /// </summary>
        public const string TempWidgetFolder = "Widgets\\";

        /// <summary>
        /// constant to hold imported widget folder
        /// </summary>
        public const string ImportedWidgetsFolder = "ImportedWidgets\\";

        /// <summary>
        /// Constant for filter folder
        /// </summary>
        public const string TempFilterFolder = "Filters\\";

        /// <summary>
        /// csv file path
        /// </summary>
        public const string CsvDataFolder = "CSVData\\";

        /// <summary>
        /// Saving unique id of temp file as connection string
        /// </summary>
        public const string SqLiteDataFolder = "TempDB\\";

        /// <summary>
        /// SQLite extension
        /// </summary>
        public const string SqLiteExtension = ".db";

        /// <summary>
        /// Added constants related to image
        /// </summary>
        public const string ImageFolder = "Image\\";

        /// <summary>
        /// Added zipfile folder
        /// </summary>
        public const string ZipFileFolder = "ZipFiles\\";

        /// <summary>
        /// Added background image folder
        /// </summary>
        public const string BackgroundImageFolder = "BackgroundImage\\";

        /// <summary>
        /// Syncfusion dashboard extension
        /// </summary>
        public const string DashboardExtension = ".sydb";

        /// <summary>
        /// Syncfusion dashboard package extension
        /// </summary>
        public const string DashboardPackageExtension = ".sydx";

        /// <summary>
        /// Syncfusion dashboard data source extension
        /// </summary>
        public const string DashboardDataSourceExtension = ".syds";

        /// <summary>
        /// Syncfusion dashboard bookmark extension
        /// </summary>
        public const string DashboardBookmarkExtension = ".sydw";

        /// <summary>
        /// Json file extension
        /// </summary>
        public const string DashboardJsonExtension = ".json";

        /// <summary>
        /// GeoJson file extension
        /// </summary>
        public const string DashboardGeoJsonExtension = ".Geojson";

        /// <summary>
        /// File that holds serialized dashboard object
        /// </summary>
        public const string DashboardFile = "Dashboard.xml";

        /// <summary>
        /// File that holds serialized request model object
        /// </summary>
        public const string SettingsFile = "Settings";

        /// <summary>
        /// File that holds serialized dashboard parameter object
        /// </summary>
        public const string DashboardParameterFile = "DashboardParameter";

        /// <summary>
        /// File that contains culture information
        /// </summary>
        public const string CultureInfo = "Dashboard_Culture_Info.dat";

        /// <summary>
        /// File that contains company creadentials
        /// </summary>
        public const string Credentials = "loginusers.dat";

        /// <summary>
        /// Event log setting
        /// </summary>
        public const string TraceLogSettings = "EventLog.xml";

        /// <summary>
        /// Defer update setting
        /// </summary>
        public const string DeferUpdateSettings = "DeferUpdate.xml";

        /// <summary>
        /// File that contains dashboard data source details
        /// </summary>
        public const string DataSourceFile = "DataSources.xml";

        /// <summary>
        /// File that contains save as dashboard data
        /// </summary>
        public const string PreviewFile = "Temp.sydb";

        /// <summary>
        /// File that contains icon path for dashboard preview
        /// </summary>
        public const string PreviewIcon = "PreviewIcon.png";

        /// <summary>
        /// Icon folder for save as dashboard window
        /// </summary>
        public const string FilesFolder = "(Files)\\";

        /// <summary>
        /// html folder for serializing html
        /// </summary>
        public const string HtmlFolder = "Html\\";

        /// <summary>
        /// Constant for customized brand file path
        /// </summary>
        public const string CustomBrandingFolder = "CustomBranding\\";

        /// <summary>
        /// Constant for customized brand file
        /// </summary>
        public const string CustomBrandingTextFile = "BrandingText.xml";

        /// <summary>
        /// html file extension
        /// </summary>
        public const string HtmlExtension = ".html";

        /// <summary>
        /// Getting started screen
        /// </summary>
        public const string GettingStartedPath = @"\GettingStartedSetting\GettingStartedInfo.xml";

        /// <summary>
        /// file path
        /// </summary>
        public const string GettingStartedDirectory = @"\GettingStartedSetting";

        /// <summary>
        /// Resource file extension
        /// </summary>
        public const string LanguageResourceExtension = ".resx";

        /// <summary>
        /// user filter export extension
        /// </summary>
        public const string UserFilterExportExtension = ".xml";

        /// <summary>
        /// xml file extension
        /// </summary>
        public const string XmlExtension = ".xml";

        /// <summary>
        /// custom widget path
        /// </summary>
        public const string CustomWidgetFolder = "Custom Widgets\\";

        /// <summary>
        /// source folder inside custom widget
        /// </summary>
        public const string CustomWidgetSourceFolder = "src\\";

        /// <summary>
        /// Style folder inside css folder inside widget
        /// </summary>
        public const string CustomWidgetStyleFolder = @"Style\";

        /// <summary>
        /// custom widget extension
        /// </summary>
        public const string DashboardCustomWidgetExtension = ".sycw";

        /// <summary>
        /// custom widget manifest file
        /// </summary>
        public const string WidgetConfigFile = "widgetconfig.json";

        /// <summary>
        /// custom widget pathdata file
        /// </summary>
        public const string PathDataFile = "PathData.json";

        /// <summary>
        /// custom icon path
        /// </summary>
        public const string IconPath = "icon\\";

        /// <summary>
        /// constant to hold recent custome widget file path
        /// </summary>
        public const string RecentCustomWidgetsPath = "CustomWidgets.xml";

        /// <summary>
        /// server explorer creadentials
        /// </summary>
        public const string ServerExplorerCredentials = "Credentials.xml";

        /// <summary>
        /// Global filter panel
        /// </summary>
        public const string GlobalFilterPanel = "GlobalFilterPanel";

        /// <summary>
        /// localization folder
        /// </summary>
        public const string LocalizationFolder = "\\Localization\\";

        /// <summary>
        /// Organization name
        /// </summary>
        internal static string OrganizationName = new ResourceHandler().OrganizationName;

        /// <summary>
        /// Assembly version
        /// </summary>
        internal static string AssemblyVersion = Convert.ToString(Assembly.GetExecutingAssembly().GetName().Version, System.Globalization.CultureInfo.InvariantCulture);

        /// <summary>
        /// Folder that contain all Syncfusion dashboard files and folders
        /// </summary>
        internal static string SyncfusionDashboard = "\\" + OrganizationName + "\\DashboardDesigner\\" + AssemblyVersion + "\\";

        /// <summary>
        /// Folder to save html file
        /// </summary>
        internal static string RoamingHtmlFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + SyncfusionDashboard;

        /// <summary>
        /// Folder that contain syncfusion widgets
        /// </summary>
        internal static string SyncfusionWidgets = OrganizationName + "Widgets\\";

        /// <summary>
        /// Folder that contain syncfusion data sources
        /// </summary>
        internal static string SyncfusionDataSources = "\\" + OrganizationName + "\\DashboardDesigner\\Datasources\\";

        /// <summary>
        /// Folder that contain syncfusion dashboards
        /// </summary>
        internal static string SyncfusionDashboards = "\\" + OrganizationName + "\\DashboardDesigner\\Dashboards\\";

        /// <summary>
        /// Folder that contain user token collection
        /// </summary>
        public static string SyncfusionUserTokenCollection = "\\" + OrganizationName + "\\DashboardDesigner\\UserTokenCollection\\";

        /// <summary>
        /// Folder that contains syncfusion logon setting
        /// </summary>
        internal static string SyncfusionLogOnSetting = "\\" + OrganizationName + "\\DashboardDesigner\\Settings\\";

        /// <summary>
        /// Folder that contains reports
        /// </summary>
        internal static string DashboardReports = "Dashboard reports\\";

        /// <summary>
        /// folder for storing files for preview html
        /// </summary>
        internal static string PreviewHtmlFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + SyncfusionDashboard;

        /// <summary>
        /// custom widget folder path
        /// </summary>
        internal static string ProgramDataCustomWidgets = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) +
            "\\" + OrganizationName + "\\DashboardDesigner\\";

        /// <summary>
        /// all master data folder path
        /// </summary>
        internal static string DashboardDesigner = "\\" + OrganizationName + "\\DashboardDesigner\\";

        /// <summary>
        /// Directory copy
        /// </summary>
        /// <param name="sourceDirName">source directory name</param>
        /// <param name="destDirName">destination directory name</param>
        /// <param name="copySubDirs">copy sub directory or not</param>
        internal static void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs)
        {
            // DirectoryInfo only stores the path here; nothing touches the disk until Exists or
            // the Get calls below.
            DirectoryInfo sourceDirectoryInfo = new DirectoryInfo(sourceDirName);

            // A missing source is the one case that throws to the caller; an existing but empty
            // source still creates the destination and returns.
            if (!sourceDirectoryInfo.Exists)
            {
                throw new DirectoryNotFoundException("Source directory does not exist or could not be found: "
                    + sourceDirName);
            }

            // Get the subdirectories for the specified directory.
            DirectoryInfo[] directoryInfo = sourceDirectoryInfo.GetDirectories();

            // Creating the destination before copying files and recursing lets each recursive call
            // rely on its parent folder being present.
            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }

            // Get the files in the directory and copy them to the new location.
            FileInfo[] files = sourceDirectoryInfo.GetFiles();
            // Files are copied from this level first, then subfolders are handled, so the tree is
            // filled top down.
            foreach (FileInfo file in files)
            {
                // Any file whose name contains "xml" anywhere is skipped, case-sensitively:
                // "a.xml" and "xmldata.txt" are skipped, but "A.XML" is copied.
                if (!file.Name.Contains("xml"))
                {
                    // The file keeps its own name under the destination, for example "C:\Dest"
                    // plus "logo.png" gives "C:\Dest\logo.png".
                    string temppath = System.IO.Path.Combine(destDirName, file.Name);
                    // A file that already exists in the destination is left as it is, so earlier
                    // copies are never replaced, even though the overwrite flag is true.
                    if (!File.Exists(temppath))
                    {
                        file.CopyTo(temppath, true);
                    }
                }
            }

            // If copying subdirectories, copy them and their contents to new location.
            if (copySubDirs)
            {
                // The subfolder list was read before the destination was created, so copying into
                // a folder inside the source does not pick up the new folder in this pass.
                foreach (DirectoryInfo subdir in directoryInfo)
                {
                    // Each subfolder is mirrored under the destination with the same name, and the
                    // recursion always passes true, so every deeper level is copied too.
                    string temppath = System.IO.Path.Combine(destDirName, subdir.Name);
                    // Each recursive call applies the same "xml" filter and skip-existing rule at
                    // every depth.
                    DirectoryCopy(subdir.FullName, temppath, true);
                }
            }
        }

        /// <summary>
        /// File copy
        /// </summary>
        /// <param name="sourceName">source directory name</param>
        /// <param name="destName">destination directory name</param>
        /// <param name="fileName">file to be copied</param>
        internal static void FileCopy(string sourceName, string destName, string fileName)
        {
            // Get the source directory.
            DirectoryInfo sourceDirectoryInfo = new DirectoryInfo(sourceName);

            // Get the files in the directory and copy them to the new location.
            FileInfo[] files = sourceDirectoryInfo.GetFiles();
            // Only the top level of the source is scanned; subfolders and their files are never
            // copied here.
            foreach (FileInfo file in files)
            {
                // This is a case-sensitive substring match, not an exact name match: a fileName of
                // "Data" also matches "MyData.json" and "Data_old.txt", so several files can be
                // copied.
                if (file.Name.Contains(fileName))
                {
                    // The destination folder must already exist, because this method never creates
                    // it and CopyTo fails on a missing folder.
                    string temppath = System.IO.Path.Combine(destName, file.Name);
                    // Unlike DirectoryCopy, existing files in the destination are overwritten
                    // here.
                    file.CopyTo(temppath, true);
                 }
            }
        }
    }
}
