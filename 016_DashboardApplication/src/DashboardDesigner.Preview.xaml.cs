/*
 * Builds and shows the dashboard preview, and packages dashboards for publishing.
 * PreviewSerialization finishes loading any half-loaded designers, copies file-based data sources
 * into a Resources\Data folder and prepares a timestamped preview folder. It then serializes every
 * dashboard and writes the output either unpackaged for preview or as a temp.sydx package for
 * publishing. In preview mode, GenerateViewerString builds the viewer HTML on a background worker,
 * writes Temp.html and calls Navigate. Navigate finds or starts the IIS Express viewer, saves its
 * URL to DashboardServiceSetting.xml, and opens the page in the default browser (located through
 * DefaultBrowserPath) or in a PreviewWindow. The key handler DeleteControl removes the selected
 * widgets and then moves the selection to a neighbouring widget.
 */
using DashboardApplication.CustomControls;
using DashboardApplication.DataConnection;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.DesignerLogManager;
using DashboardApplication.DesignLayout;
using DashboardApplication.Localization;
using DashboardApplication.Modules;
using DashboardApplication.Modules.Controls;
using DashboardApplication.Serialization;
using DashboardApplication.ViewModel;
using Microsoft.Win32;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Serialization.Dashboard;
using Syncfusion.Dashboard.Serialization;
using Syncfusion.Dashboard.Serialization.Miscellaneous;
using Syncfusion.Dashboard.Serialization.Miscellaneous.Organizer;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml;
using System.Reflection.Emit;
using Newtonsoft.Json.Linq;
using InternetExplorer = System.Windows.Controls.WebBrowser;
using System.ComponentModel.Design;
using System.Windows.Interop;
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;
using BitmapImage = System.Windows.Media.Imaging.BitmapImage;
using System.Windows.Media.Effects;
using System.Drawing.Drawing2D;


namespace DashboardApplication
{
    /// <summary>
    /// Interaction logic for DashboardDesigner.xaml
    /// </summary>
    public partial class DashboardDesigner : UserControl
    {
        #region Methods

        /// <summary>
        /// Handles a key press on the designer. It logs the selection and restores the canvas row
        /// count, then deletes when the key is Delete, and finally reselects a widget by position.
        /// The reselection step runs for any key, not only Delete.
        /// </summary>
        public void DeleteControl(KeyEventArgs e)
        {
            // The selected widget is recorded as a log parameter only when one exists, so the
            // event log can name it.
            if (DesignCanvas.SelectedControl != null)
            {
                EventLogger.ParameterDictionary.Add("Selected Widget", DesignCanvas.SelectedControl.ToString());
            }
            EventLogger.LogEvent("Delete widget is selected in the widget container", EventLogger.Module.DashboardDesign, EventLogger.LogLevel.Debug);
            // For a fully loaded designer, the row count is restored first. If
            // DesignCanvas.HasExits returns true for the last row, column 0 and the selected
            // widget's name, the canvas keeps its rowCount field. Otherwise the canvas and the
            // design panel both go back to 12 rows.
            if (!isPartiallyLoaded)
            {
                if (DesignCanvas.HasExits(DesignCanvas.RowCount - 1, 0, DesignCanvas.SelectedControl.Name))
                    DesignCanvas.RowCount = DesignCanvas.rowCount;
                else
                {
                    DesignCanvas.RowCount = 12;
                    DesignPanel.DesignerRowCount = 12;
                }
            }
            EventLogger.LogEvent("Delete widget is selected in the widget container", EventLogger.Module.MainWindow);
            // A Delete typed while renaming must edit the text, not remove the widget. The key is
            // ignored when it comes from the EditLabel text box or from a container list item
            // whose display name is being edited.
            if (e.Key == Key.Delete)
            {
                if ((e.OriginalSource is TextBox && (e.OriginalSource as TextBox).Name == "EditLabel") ||
                    (e.OriginalSource is ListBoxItem && (e.OriginalSource as ListBoxItem).Content is ContainerItem &&
                     ((e.OriginalSource as ListBoxItem).Content as ContainerItem).IsInDisplayNameEditing))
                    return;
            }
            // The index is captured before deletion, so afterwards it points at the widget that
            // moved into the deleted one's slot.
            int index = DesignCanvas.Children.IndexOf(DesignCanvas.SelectedControl);
            // A selected DashboardLabel is deleted whatever tab is active. Other selections are
            // deleted only when at least one control is selected and the active tab is a dashboard
            // designer. In both cases e.Handled stops further processing of the key.
            if (e.Key == Key.Delete && (SelectedControl != null) && (SelectedControl is DashboardLabel))
            {
                DeleteControl(false);
                e.Handled = true;
            }
            else if (e.Key == Key.Delete && DesignCanvas.TotalSelectedControl.Count > 0 && MainWindow.DesignerTab.SelectedItem is DesignerTabItem &&
                ((MainWindow.DesignerTab.SelectedItem as DesignerTabItem).ContentType == DesignerTabItemType.DashboardDesigner))
            {
                DeleteControl(false);
                e.Handled = true;
            }

            // Reselection example: with three children and the one at index 2 deleted, two remain,
            // so index 2 is not below 2 and child 0 is selected. Deleting index 0 selects the
            // widget that slid into slot 0. An index of -1 means nothing was selected, and
            // reselection is skipped.
            if (DesignCanvas.Children.Count > 0 && index != -1)
            {
                if (index < DesignCanvas.Children.Count)
                {
                    DesignCanvas.SelectedControl = DesignCanvas.Children[index] as FrameworkElement;
                    DesignPanel.DesignCanvas.SelectedControl.Focus();
                }
                else
                {
                    DesignCanvas.SelectedControl = DesignCanvas.Children[0] as FrameworkElement;
                    DesignPanel.DesignCanvas.SelectedControl.Focus();
                }

            }
        }       

        /// <summary>
        /// Serializes the dashboard this designer currently shows, passing isSave through
        /// unchanged.
        /// </summary>
        internal void SerializeDashboard(bool isSave)
        {
            SerializeDashboard(isSave, CurrentDashboardReport);
        }
        /// <summary>
        /// A shared subfolder name such as "MMdd-hhmmss\" for the current preview run.
        /// PreviewSerialization sets it, and the preview output paths append it to the
        /// environment's Preview folder.
        /// </summary>
        public static string PreviewInstanceFolder { get; set; }

        /// <summary>
        /// Removes the whole Preview folder for this application instance, under the roaming
        /// AppData path keyed by the main window's InstanceGuid.
        /// </summary>
        public static void DeletePreviewFolder()
        {
            // The loop always makes three passes. Any exception from a pass is swallowed, and the
            // next pass tries again. Once the folder is gone, Directory.Exists is false and the
            // remaining passes do nothing.
            var retryCount = 3;
            var i = 0;
            // If the current main window is not a MainWindow, the null-conditional yields null and
            // the folder name becomes just "App_".
            string previewFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard + "App_" + (Application.Current.MainWindow as MainWindow)?.InstanceGuid + "\\" + "Preview" + "\\";            
            do
            {
                try
                {
                    ++i;
                    if (Directory.Exists(previewFolderPath))
                        Directory.Delete(previewFolderPath,true);
                }
                catch (Exception)
                {
                }
            }
            while (i < retryCount);
        }
        /// <summary>
        /// Produces either a preview (frompublish false) or a package for publishing (frompublish
        /// true). The steps run in order: finish loading dashboards, copy data files, prepare
        /// folders, serialize all dashboards, then write the organizer output.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals")]
        public void PreviewSerialization(bool frompublish, List<ChildWindows.Model.PublishServerModel> publishServerModel)
        {
            // Title, description and setting collections start empty on each run, so the
            // serialization below fills them only from the current dashboards.
            TitleDescriptionCollection = new TitleAndDescriptionCollection();
            settingCollection = new SettingsCollection();
            string previewDashboardPath=string.Empty;
            // A fresh folder name per run, built from the invariant-culture month, day and 12-hour
            // time, keeps each preview's files apart under Preview.
            PreviewInstanceFolder = DateTime.Now.ToString("MMdd-hhmmss", CultureInfo.InvariantCulture) + "\\";
            var tempDashboardPath = EnvironmentFolder + "Preview" + "\\" + PreviewInstanceFolder;
            var rdbDictionary = DataSourceWizardViewModel.RdbDictionary;
            var resourceFolderPath = EnvironmentFolder + "Resources\\Data\\";
            // Partially loaded designers must be loaded fully before serialization. Each such
            // dashboard's tab is selected, its row counts are shifted (the previous count takes
            // the saved temporary one, which then takes the live canvas count) and its layout is
            // loaded. The partial-load and import flags are then cleared so the work is not
            // repeated.
            foreach (var dashboard in DashboardContainer.DashboardCollection)
            {
                var designer = MainWindow.DashboardDesignerCollection.FirstOrDefault(i => i.CurrentDashboardReport.DashboardDisplayName == dashboard);
                if (designer != null && designer.isPartiallyLoaded)
                {
                    var designerTabItem = MainWindow.DesignerTab.Items.Cast<DesignerTabItem>().FirstOrDefault(i => i.Header.ToString().Equals(dashboard) && i.ContentType == DesignerTabItemType.DashboardDesigner);
                    MainWindow.DesignerTab.SelectedItem = designerTabItem;
                    designer.prevCanvasRowCount = designer.TempCanvasRowCount;
                    designer.TempCanvasRowCount = designer.DesignCanvas.RowCount;
                    var dashboardlayout = LoadDashboardItemsCollection(designer);
                    LoadSameReport(dashboardlayout);
                    designer.isPartiallyLoaded = false;
                    MainWindow.isImportDashboard = false;
                    MainWindow.isImportDashboardUsingOpen = false;
                    if (designerTabItem != null)
                        designerTabItem.isNeedRefresh = false;
                }
            }
            // Designer tabs still flagged for refresh mean some dashboards were never loaded.
            // LoadUnloadedDashboard loads them before anything is serialized.
            var designerTabs = MainWindow.DesignerTab.Items.Cast<DesignerTabItem>().Where(i => i.ContentType == DesignerTabItemType.DashboardDesigner && i.isNeedRefresh).ToList();
            if((designerTabs != null) && (designerTabs.Count > 0))
            {
                MainWindow.LoadUnloadedDashboard();
            }

            // Resources\Data is emptied first, so it holds only the files copied on this run.
            if (Directory.Exists(resourceFolderPath))
            {
                Directory.Delete(resourceFolderPath, true);
            }
            var dashboardProperties = new DashboardSerializableParameters();
            var DSNNames = new List<string>();
            // Publishing copies only the data sources the dashboards use, as returned by
            // GetUsedDatasourceList. Preview takes every key in the data source dictionary.
            if (frompublish == true)
            {
                DSNNames = GetUsedDatasourceList();
            }
            else
            {
                DSNNames = rdbDictionary.Keys.ToList();
            }
            foreach (var DSNName in DSNNames)
            {
                // The file path is taken from the connection string. "FilePath = " is stripped and
                // the rest is split on ';'. An OLEDB Excel source uses the second segment, and
                // every other source uses the first.
                string connString = DataSourceWizardViewModel.RdbDictionary[DSNName].DataEngine.ConnectionString;
                connString = connString.Replace("FilePath = ", "");
                var connStrings = connString.Split(';');
                connString = (DataSourceWizardViewModel.RdbDictionary[DSNName].DataEngine.ConnectionType == ConnectionProviderType.OLEDB) && (DataSourceWizardViewModel.RdbDictionary[DSNName].DataEngine.OdbcDbmsServerType == OdbcDbmsType.Excel) ? connStrings[1] : connStrings[0];
                if (!string.IsNullOrEmpty(connString))
                {
                    // Only file-based sources are copied: Access, SQLite, and Excel over OLEDB.
                    // Server-based sources are left as they are.
                    if ((DataSourceWizardViewModel.RdbDictionary[DSNName].DataEngine.ConnectionType ==
                        ConnectionProviderType.Access) ||
                        (DataSourceWizardViewModel.RdbDictionary[DSNName].DataEngine.ConnectionType ==
                        ConnectionProviderType.SQLite) || (DataSourceWizardViewModel.RdbDictionary[DSNName].DataEngine.ConnectionType ==
                        ConnectionProviderType.OLEDB && DataSourceWizardViewModel.RdbDictionary[DSNName].DataEngine.OdbcDbmsServerType ==
                        OdbcDbmsType.Excel))
                    {
                        // When publishing, a file is copied only if the matching publish server
                        // entry is in extract mode. In preview, every file-based source is copied.
                        if (frompublish != true || publishServerModel.FirstOrDefault(i => i.DataSourceName == DSNName).IsExtractMode)
                        {
                            var dbFileName = Path.GetFileName(connString);
                            string sourcePath = Path.Combine(Path.GetDirectoryName(connString), dbFileName);
                            // For SQLite and Excel the segment still has the form "key=path", so
                            // the source path is the text after '='. For example, "Data
                            // Source=C:\d\s.db" gives "C:\d\s.db", with the file name "s.db".
                            if (DataSourceWizardViewModel.RdbDictionary[DSNName].DataEngine.ConnectionType == ConnectionProviderType.SQLite || (DataSourceWizardViewModel.RdbDictionary[DSNName].DataEngine.ConnectionType == ConnectionProviderType.OLEDB && DataSourceWizardViewModel.RdbDictionary[DSNName].DataEngine.OdbcDbmsServerType == OdbcDbmsType.Excel))
                            {
                                sourcePath = connString.Split('=')[1];
                            }
                           // Continuing the example, the copy goes to Resources\Data\s.db.
                           // ExtractedDataFilePath then becomes the relative "Data\s.db", so the
                           // serialized dashboard points at the copied file rather than the
                           // original.
                           var destPath = resourceFolderPath + dbFileName;
                            // Everything up to and including the last backslash is the folder,
                            // which is created if it is missing before File.Copy overwrites any
                            // existing file.
                            string destFolderPath = destPath.Substring(0, destPath.LastIndexOf("\\", StringComparison.Ordinal) + 1);
                            if (!Directory.Exists(destFolderPath))
                            {
                                Directory.CreateDirectory(destFolderPath);
                            }
                            File.Copy(sourcePath, destPath, true); // Copy the files to design folder
                            DataSourceWizardViewModel.RdbDictionary[DSNName].ExtractedDataFilePath =
                                "Data\\" + dbFileName;
                        }                        
                    }
                }
            }
            // The organizer is told where the resource data lies only when at least one source is
            // file-based and the Resources folder exists.
            if (rdbDictionary.Any(i => (i.Value.DataEngine.ConnectionType == ConnectionProviderType.Access || i.Value.DataEngine.ConnectionType == ConnectionProviderType.SQLite
                || (i.Value.DataEngine.ConnectionType == ConnectionProviderType.OLEDB && i.Value.DataEngine.OdbcDbmsServerType ==
                OdbcDbmsType.Excel))) && Directory.Exists(EnvironmentFolder + "Resources\\"))
            {
                dashboardProperties.ResourceDataLocation = EnvironmentFolder + "Resources\\";
            }                     
            // The temporary dashboard folder is recreated empty with three escalating attempts.
            // The first is plain. The second follows ClearDesignerGuidEntry. The third follows
            // stopping the IIS Express process. Only a failure of the third attempt is logged.
            try
            {
                if (Directory.Exists(tempDashboardPath))
                    Directory.Delete(tempDashboardPath,true);
                    Directory.CreateDirectory(tempDashboardPath);
            }
            catch (Exception)
            {
                ClearDesignerGuidEntry();
                try
                {
                    if (Directory.Exists(tempDashboardPath))
                        Directory.Delete(tempDashboardPath, true);
                    Directory.CreateDirectory(tempDashboardPath);
                }
                catch (Exception)
                {
                    MainWindow.ViewModel.ClearIISExpressProcess(App.dashboardServiceProcess);
                    try
                    {
                        if (Directory.Exists(tempDashboardPath))
                            Directory.Delete(tempDashboardPath, true);
                        Directory.CreateDirectory(tempDashboardPath);
                    }
                    catch(Exception ex)
                    {
                        ExceptionLog.WriteExceptionLog(ex);
                    }
                }
            }
            var dashboardDataFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase).Substring(6) + "\\" + "TempSave" + "\\" + "Widgets" + "\\";
            // IsPreviewClick is true only while SerializeAllDashboards runs for a preview, and is
            // reset after the viewer string is generated.
            if (!frompublish)
                IsPreviewClick = true;
            SerializeAllDashboards(frompublish, false, publishServerModel, dashboardProperties, dashboardDataFilePath);
            // The designer for the dashboard selected in the container becomes the main window's
            // active designer. If no selection matches a designer, the container's selection is
            // set to the active designer's dashboard instead, so the two stay in step.
            if ((!string.IsNullOrEmpty(DashboardContainer.SelectedDashboard)) && MainWindow.DashboardDesignerCollection.Any(i => i.CurrentDashboardReport.DashboardDisplayName.Equals(DashboardContainer.SelectedDashboard)))
            {
                MainWindow.DashboardDesigner = MainWindow.DashboardDesignerCollection.FirstOrDefault(i => i.CurrentDashboardReport.DashboardDisplayName == DashboardContainer.SelectedDashboard);
            }
            else
            {
                DashboardContainer.SelectedDashboard = MainWindow.DashboardDesigner.CurrentDashboardReport.DashboardDisplayName;
            }
            if (!frompublish)
            {
                // The first designer that has a service URL supplies it to this designer, for use
                // in the viewer HTML.
                if (MainWindow.DashboardDesignerCollection.Any(i => i.DashboardServiceUrl != null))
                {
                    DashboardServiceUrl = MainWindow.DashboardDesignerCollection.FirstOrDefault(i => i.DashboardServiceUrl != null).DashboardServiceUrl;
                }
                GenerateViewerString();
                IsPreviewClick = false;
                  //Dashboard serialization
                previewDashboardPath = EnvironmentFolder + "Preview" + "\\" + PreviewInstanceFolder;
                // The preview is written unpackaged into the same timestamped folder prepared
                // above. The resource directory is then cleared because its files are no longer
                // needed.
                var dashboardOrganizer = new DashboardOrganizer(dashboardProperties, previewDashboardPath);
                dashboardOrganizer.SerializeDashboardObjectWithoutPackage(previewDashboardPath);
                ClearResourceDirectory();
            }
            else
            {
             
                // Publishing writes one package file, TempPublish\temp.sydx, under this instance's
                // AppData folder. Any earlier file is deleted first.
                previewDashboardPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard + "App_" + MainWindow.InstanceGuid +"\\" + "TempPublish" + "\\" + "temp" + ".sydx";
                if (File.Exists(previewDashboardPath))
                {
                    File.Delete(previewDashboardPath);
                }               
                var dashboardOrganizer = new DashboardOrganizer(dashboardProperties, previewDashboardPath);
                dashboardOrganizer.SerializeDashboardPackageObject();

                ClearResourceDirectory();
            }
        }
        [SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void GenerateViewerString()
        {
            // Each script and style URL carries the assembly version as a query string, so the
            // URLs change whenever the version changes.
            var entryAssemblyVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            var jsFiles = new List<string>();
            jsFiles = new List<string> { "jquery-1.10.2.min.js?v=" + entryAssemblyVersion, "jquery.easing.1.3.min.js?v=" + entryAssemblyVersion, "ej.dashboardViewer.all.min.js?v=" + entryAssemblyVersion };
            var cssfile = new List<string> { "ej.dashboardViewer.all.min.css?v=" + entryAssemblyVersion };
            try
            {
                var htmlString = string.Empty;
                var document = new XmlDocument();
                document.XmlResolver = null;
                // ServiceCollection.xml is read with no XmlResolver, so external entities are not
                // resolved. Its first DesignerPreviewMode element chooses the browser ("Browser")
                // or the built-in preview window (any other text).
                document.Load(AppDomain.CurrentDomain.BaseDirectory + "Html\\DashboardService\\ServiceCollection.xml");
                var mode = document.GetElementsByTagName("DesignerPreviewMode");
                // The viewer lookup and the HTML build run in DoWork, off the UI thread.
                // RunWorkerCompleted, started from the UI thread, writes the file and opens the
                // preview. The busy alert box shows until the work completes.
                var preserveBrowserWorker = new BackgroundWorker();
                var alertBox = new AlertBox { AbortButton = { Visibility = Visibility.Visible }, IsBusy = true, WaitingText = ResourceWrapper.DataPreviewStartingPreview, WaitingHeaderText = ResourceWrapper.DataPreviewConnectingForPreview };
                preserveBrowserWorker.DoWork += (obje, args) =>
                {
                    // The DoWork result flags success. If the viewer text equals the error
                    // resource string, the result is false and no HTML is built.
                    var viewerMode = mode[0].InnerText.Equals("Browser") ? GetViewer(true) : GetViewer(false);
                    if (viewerMode == ResourceWrapper.AlertBoxError)
                    {
                        args.Result = false;
                        return;
                    }
                    args.Result = true;
                    htmlString = (GetHtmlString(viewerMode, jsFiles, cssfile, DashboardServiceUrl)).ToString();
                };

                preserveBrowserWorker.RunWorkerCompleted += (obje, args) =>
                {
                    alertBox.IsBusy = false;
                    // A false result shows the error alert and ends the preview without writing
                    // Temp.html.
                    if (!Convert.ToBoolean(args.Result))
                    {
                        AlertBox.Show(ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                    var tempPath = AppDomain.CurrentDomain.BaseDirectory + "Html\\Temp.html";
                    // Both modes show the page that IIS Express serves from the instance's Html folder.
                    {
                        var assemblyHtmlFolderPath = FileAndDirectoryConstants.RoamingHtmlFolder + "App_" + MainWindow.InstanceGuid + "\\" + "Html" + "\\";
                        var currentHtmlFolderPath = AppDomain.CurrentDomain.BaseDirectory + "Html" + "\\";
                        // The Html folder is copied once per instance. Its
                        // top-level files are then deleted, so only the subfolders remain, and
                        // Temp.html is written into the environment folder instead.
                        if (!Directory.Exists(assemblyHtmlFolderPath))
                        {
                            FileAndDirectoryConstants.DirectoryCopy(currentHtmlFolderPath, assemblyHtmlFolderPath, true);
                            foreach (string file in Directory.GetFiles(assemblyHtmlFolderPath))
                            {
                                File.Delete(file);
                            }
                        }
                        tempPath = EnvironmentFolder + "Html\\Temp.html";
                    }
                    // FileMode.Create replaces any earlier Temp.html, so the latest preview's page
                    // is the one served.
                    using (var fileStream = new FileStream(tempPath, FileMode.Create))
                    {
                        using (var streamWriter = new StreamWriter(fileStream, Encoding.UTF8))
                        {
                            streamWriter.Write(htmlString.ToString());
                        }
                    }
                    if (mode[0].InnerText.Equals("Browser"))
                    {
                        Navigate(true);
                    }
                    else
                    {
                        Navigate(false);
                    }
                };
                // RunWorkerAsync returns at once, so PreviewSerialization continues while the
                // viewer is still being prepared. The catch below sees only setup errors, such as
                // failing to load the XML, not errors inside the worker.
                preserveBrowserWorker.RunWorkerAsync();

            }
            catch (Exception emex)
            {
                ExceptionLog.WriteExceptionLog(emex);
            }
        }

        /// <summary>
        /// Finds the default browser's executable. It first reads the user's http UserChoice
        /// ProgId, then that ProgId's shell\open\command under HKEY_CLASSES_ROOT, and falls back to
        /// HTTP\shell\open\command. An empty string results if the fallback throws one of the
        /// caught exceptions.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        public static string DefaultBrowserPath
        {
            get
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\Shell\\Associations\\UrlAssociations\\http\\UserChoice"))
                {
                    if (key != null)
                    {
                        Object progID = key.GetValue("Progid");
                        if (progID != null)
                        {
                            string registryValue = progID + "\\shell\\open\\command";
                            using (RegistryKey registryKey = Registry.ClassesRoot.OpenSubKey(registryValue))
                            {
                                if (registryKey != null)
                                {
                                    // The command is lowercased, quotes are removed and anything
                                    // after the last ".exe" is cut off. For example,
                                    // "C:\App\b.exe" -url "%1" becomes c:\app\b.exe.
                                    var registryValueInString = registryKey.GetValue(null).ToString().ToLower(CultureInfo.InvariantCulture).Replace("\"", "");
                                    if (!registryValueInString.EndsWith(".exe", StringComparison.Ordinal))
                                        registryValueInString = registryValueInString.Substring(0, registryValueInString.LastIndexOf(".exe", StringComparison.Ordinal) + ".exe".Length);
                                    if (!string.IsNullOrEmpty(registryValueInString))
                                        return registryValueInString;
                                }
                            }
                        }
                    }
                }
                // Fallback when UserChoice gives no result. The same trimming is applied, and each
                // listed registry or argument exception is logged and leaves path empty.
                string path = string.Empty;
                RegistryKey registryKeyValue = null;
                try
                {
                    registryKeyValue = Registry.ClassesRoot.OpenSubKey("HTTP\\shell\\open\\command", false);
                    path = registryKeyValue.GetValue(null).ToString().ToLower(CultureInfo.InvariantCulture).Replace("\"", "");
                    if (!path.EndsWith("exe", StringComparison.Ordinal))
                        path = path.Substring(0, path.LastIndexOf(".exe", StringComparison.Ordinal) + 4);
                }
                catch (ArgumentNullException ex)
                {
                    ExceptionLog.WriteExceptionLog(ex);
                }
                catch (ObjectDisposedException ex)
                {
                    ExceptionLog.WriteExceptionLog(ex);
                }
                catch (System.Security.SecurityException ex)
                {
                    ExceptionLog.WriteExceptionLog(ex);
                }
                catch (IOException ex)
                {
                    ExceptionLog.WriteExceptionLog(ex);
                }
                catch (UnauthorizedAccessException ex)
                {
                    ExceptionLog.WriteExceptionLog(ex);
                }
                catch (ArgumentOutOfRangeException ex)
                {
                    ExceptionLog.WriteExceptionLog(ex);
                }
                catch (ArgumentException ex)
                {
                    ExceptionLog.WriteExceptionLog(ex);
                }
                finally
                {
                    // The key is closed in finally, so the handle is released whether or not the
                    // read succeeds.
                    if (registryKeyValue != null)
                        registryKeyValue.Close();
                }
                return path;
            }
        }
        /// <summary>
        /// Opens Temp.html through the IIS Express viewer process. IsBrowser chooses the default
        /// browser over the built-in PreviewWindow, but only when the viewer is not already
        /// running.
        /// </summary>
        private void Navigate(bool IsBrowser)
        {
            var port = string.Empty;
            // DashboardServiceSetting.xml keeps the viewer URL between runs. Without that file, a
            // new settings object with no URL is used.
            var filepath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard + "App_" + MainWindow.InstanceGuid + "\\DashboardServiceSetting.xml";
            var serviceObj = new DashboardServicePreviewSettings();
            if (File.Exists(filepath))
            {
                serviceObj = DashboardServiceSerialization.Deserialize(filepath);
            }
            if (!MainWindowViewModel.IsRunning(App.dashboardViewerProcess))
            {
                if (string.IsNullOrEmpty(serviceObj.ViewerUrl) || !App.GetAvailablePorts(serviceObj.ViewerUrl))
                {                   
                    port = IisExpress.StartIISExpress(App.dashboardViewerProcess, FileAndDirectoryConstants.PreviewHtmlFolder + "App_" + MainWindow.InstanceGuid + "\\" + "Html");
                }
                else
                {
                    var portNumber = new Uri(serviceObj.ViewerUrl);
                    port = Convert.ToString(portNumber.Port);
                }

                // An empty port means no server was reached, and an error alert is shown instead.
                // Otherwise the URL is stored both in PreviewUrl and in the settings file before
                // the preview opens.
                if (!string.IsNullOrEmpty(port))
                {
                    PreviewUrl = serviceObj.ViewerUrl = "http://localhost:" + port + "/Temp.html";
                    DashboardServiceSerialization.Serialize(serviceObj, filepath);

                    if (IsBrowser)
                    {
                        // The browser is started directly with the quoted URL as its argument, so
                        // the URL stays one argument.
                        var process = new Process
                        {
                            StartInfo =
                            {
                                FileName = DefaultBrowserPath,
                                Arguments = "\"" + PreviewUrl + "\""
                            }
                        };
                        process.Start();
                    }
                    else
                    {
                        // ShowDialog blocks until the preview window closes.
                        var previewWindow = new PreviewWindow();
                        previewWindow.windowBrowser.Address = PreviewUrl;
                        previewWindow.ShowDialog();
                    }
                }
                else
                {
                    AlertBox.Show(ResourceWrapper.AlertBoxError, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                // The viewer is already running. A server is started only if this designer has no
                // PreviewUrl yet, and an empty saved URL is filled in from PreviewUrl. The URL
                // then opens through the shell, whatever IsBrowser is.
                try
                {
                    if (PreviewUrl == null)
                    {
                        port = IisExpress.StartIISExpress(App.dashboardViewerProcess, FileAndDirectoryConstants.PreviewHtmlFolder + "App_" + MainWindow.InstanceGuid + "\\" + "Html");
                        if (!string.IsNullOrEmpty(port))
                        {
                            PreviewUrl = "http://localhost:" + port + "/Temp.html";
                        }
                    }
                    if (string.IsNullOrEmpty(serviceObj.ViewerUrl))
                    {
                        serviceObj.ViewerUrl = PreviewUrl;

                        DashboardServiceSerialization.Serialize(serviceObj, filepath);
                    }
                    // Process.Start on a URL opens it with the shell's http handler. A start
                    // failure (Win32Exception) or a missing file is logged rather than thrown.
                    Process.Start(PreviewUrl);
                }
                catch (Win32Exception exx)
                {
                    ExceptionLog.WriteExceptionLog(exx);
                }
                catch (ObjectDisposedException ex)
                {
                    ExceptionLog.WriteExceptionLog(ex);
                }
                catch (FileNotFoundException exx)
                {
                    ExceptionLog.WriteExceptionLog(exx);
                }
            }
          
        }
        #endregion
    }
}
