/*
 * Imports a dashboard package that has already been extracted to a temporary folder, and merges
 * its data sources and dashboards into the running designer. A package whose last listed file
 * contains "Settings.xml" is read through DashboardOrganizer. A legacy ".sydx" package is read
 * from Dashboard.xml and DataSources.xml streams instead. Imported data sources are checked
 * against those already loaded, and _dataSourceNamesList records which name each one ends up with.
 * Work that touches bound collections or creates dashboards is sent synchronously to the
 * application dispatcher. ImportedDashboardEnd then clears the import flags and refreshes the data
 * source panel and the selected dashboard.
 */
namespace DashboardApplication
{
    using DashboardApplication.CustomControls;
    using Microsoft.Win32;
    using Syncfusion.Dashboard.Base;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.Dashboard.Base.Serialization.Dashboard;
    using Syncfusion.Dashboard.Json.Base;
    using Syncfusion.Dashboard.Serialization.Miscellaneous.Organizer;
    using Syncfusion.ThriftHive.Base;
    using Syncfusion.DashboardDesigner.Security;
    using Syncfusion.Server.Base.Encryption;
    using Syncfusion.Windows.Shared;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Data;
    using System.Data.OleDb;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Management;
    using System.Resources;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Threading;
    using System.Xml.Serialization;
    using System.Windows.Interactivity;
    using Color = System.Windows.Media.Color;
    using Image = System.Windows.Controls.Image;
    using MessageBox = System.Windows.MessageBox;
    using MessageBoxButton = System.Windows.MessageBoxButton;
    using MessageBoxImage = System.Windows.MessageBoxImage;
    using MessageBoxOptions = System.Windows.MessageBoxOptions;
    using MessageBoxResult = System.Windows.MessageBoxResult;
    using System.Xml.Linq;
    using System.Windows.Interop;
    using Newtonsoft.Json;
    using DashboardApplication.Localization;
    using DashboardApplication.Modules;

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : ChromelessWindow, IDisposable
    {
        #region Private Methods

        /// <summary>
        /// Method to import *.sydx file of 3.2.0.X/3.3 version
        /// </summary>
        /// <param name="tempExtractPath">C:\ProgramData\Syncfusion\Dashboard Designer v[Version Number]\Temp\Packages\DashboardExtract \\"</param>
        /// <param name="extension">Dashboard file extension</param>
        /// <param name="fileName">Dashboard file name</param>
        /// <param name="dashboardLayout">Collection of Dashboard objects of report</param>
        /// <param name="dashboardSettings">Stores Report Settings</param>
        /// <param name="source">stores Cancellation Token</param>
        [SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals")]
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "settingsWithTitle")]
        internal void ImportDashboardFromComputer(string tempExtractPath, string extension, string fileName, DashboardLayout dashboardLayout, DashboardSettings dashboardSettings, CancellationTokenSource source)
        {
            // Records the package path in a field shared with the rest of the partial class before
            // any import step can return early.
            this.zipFilePath = fileName;
            var serializableParameter = new DashboardSerializableParameters();
            // The organizer deserializes the package objects under tempExtractPath, and the object
            // it returns replaces the empty parameters instance created above.
            var dashboardOrganizer = new DashboardOrganizer(serializableParameter, tempExtractPath);
            serializableParameter = dashboardOrganizer.DeserializeDashboardPackageObjects();
            // Only the last entry of the listing is inspected; it is split on the directory
            // separator so that its final segment, e.g. "Settings.xml" from
            // "...\DashboardExtract\Settings.xml", decides the format below.
            var files = Directory.GetFiles(tempExtractPath);
            string[] getFileNames = null;
            if (files.Length > 0)
            {
                getFileNames = files[files.Length - 1].Split(System.IO.Path.DirectorySeparatorChar);
            }

            // Copies the custom widget files to progradata and HTML folder.
            string customWidgetFileName = tempExtractPath + "Custom Widgets" + "\\";
            // Widget folders are copied before the format checks, so they land in program data
            // even when the package is later rejected; LoadCustomWidget then reloads from those
            // folders.
            this.CopyCustomWidgetFiles(customWidgetFileName);
            this.LoadCustomWidget();
            if (this.ModifiedWidgetCollection != null)
            {
                this.ModifiedWidgetCollection.Clear();
            }

            // A null array means the extract folder holds no files, so the unsupported-file alert
            // is shown and nothing is imported.
            if (getFileNames == null)
            {
                AlertBox.Show("DD003", ResourceWrapper.DashboardUnsupportedFileOpenMessage, ResourceWrapper.DashboardUnsupportedFileOpenDetail, null, MessageBoxImage.Hand);
                return;
            }

            // The check uses Contains, so any final segment that includes "Settings.xml" selects
            // the organizer path.
            if (getFileNames[getFileNames.Length - 1].Contains("Settings.xml"))
            {
                var settingsWithTitle = new SettingsWithTitle();
                settingsWithTitle = serializableParameter.Settings;
                // An incompatible version returns silently through the else branch below, and a
                // web-version package returns before any data source is touched.
                if (this.IsCompatibleVersion(settingsWithTitle))
                {
                    if (this.IsWebVersion(settingsWithTitle))
                    {
                        return;
                    }

                    // The dashboards to open are read from the "Dashboards" subfolder of
                    // ImportedDashboard, not from tempExtractPath.
                    string tempDashboardFolderPath = this.ImportedDashboard + "Dashboards" + "\\";

                    if (this.dataSourceCollection != null)
                    {
                        this.dataSourceCollection = null;
                    }

                    try
                    {
                        // Copies the deserialized data sources into the shared field; each one is
                        // then logged through the recent data source log.
                        this.dataSourceCollection = serializableParameter.DataSources.ToList<DataSource>();

                        foreach (var item in this.dataSourceCollection)
                        {
                            DesignerLogManager.EventLogger.LogRecentDataSourceInformation(item);
                        }

                        // Maps each imported data source name to the name it gets in the designer.
                        // Dictionary.Add throws on a repeated key, and the general catch below
                        // turns that into the unsupported-file alert.
                        this._dataSourceNamesList = new Dictionary<string, string>();
                        if (this.dataSourceCollection != null)
                        {
                            if (this.dataSourceCollection.Count > 0)
                            {
                                // When this check fails the method returns from inside the try,
                                // and the finally block still closes the package streams.
                                if (!this.CheckUserFilterWithLogin(this.dataSourceCollection))
                                {
                                    return;
                                }

                                ////Check the datasources are duplicated or not
                                for (int i = 0; i < this.dataSourceCollection.Count; i++)
                                {
                                    DataSource dataSource = this.dataSourceCollection[i];
                                    // Example with an existing "Sales": answering No renames the
                                    // copy if RdbDictionary holds the name, gives it a new Id and
                                    // maps "Sales" to the new name. Answering Yes keeps "Sales",
                                    // maps it to itself and reuses the existing engine.
                                    if (this.CheckDatasourcePresent(dataSource))
                                    {
                                        // This lookup runs before the prompt. If no key matches,
                                        // FirstOrDefault yields a default pair whose Value is
                                        // null, and the engine registration below is skipped.
                                        RelationalConnectionProperties currentConnectionProperties = DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(j => j.Key.Equals(dataSource.Name)).Value;

                                        if (AlertBox.Show(dataSource.Name + " " + ResourceWrapper.DuplicateDataSourceConfirmation, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.None, MessageBoxOptions.None) == MessageBoxResult.No)
                                        {
                                            string oldDataSourceName = dataSource.Name;

                                            if (DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary != null && DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.Keys.Contains(dataSource.Name))
                                            {
                                                // The name is changed only when RdbDictionary
                                                // already holds it, so a source reported present by
                                                // another rule can keep its name.
                                                dataSource.Name = this.ViewModel.UpdateDuplicateDataSourceName(dataSource.Name, ResourceWrapper.DataSourceImportedText);
                                            }

                                            // A new Id keeps the imported copy from sharing
                                            // identity with the loaded source of the same original
                                            // name.
                                            dataSource.Id = Guid.NewGuid();
                                            this._dataSourceNamesList.Add(oldDataSourceName, dataSource.Name);
                                            this.OverAllDatasourceCollection.Add(dataSource);
                                        }
                                        else
                                        {
                                            // Both dictionaries are created on first use so that
                                            // the Keys check and Add calls below never run on
                                            // null.
                                            if (this.ViewModel.RelationalDataManagerList == null)
                                            {
                                                this.ViewModel.RelationalDataManagerList = new Dictionary<string, RelationalEngine>();
                                            }

                                            if (this.ViewModel.RelationalDashboardReportList == null)
                                            {
                                                this.ViewModel.RelationalDashboardReportList = new Dictionary<string, DashboardReport>();
                                            }

                                            if (currentConnectionProperties != null)
                                            {
                                                // The old entry is removed first because
                                                // Dictionary.Add throws when the key already exists;
                                                // the engine from the current connection replaces
                                                // it.
                                                if (this.ViewModel.RelationalDataManagerList.Keys.Contains(dataSource.Name))
                                                {
                                                    this.ViewModel.RelationalDataManagerList.Remove(dataSource.Name);
                                                }

                                                this.ViewModel.RelationalDataManagerList.Add(dataSource.Name, currentConnectionProperties.DataEngine);
                                            }

                                            this._dataSourceNamesList.Add(dataSource.Name, dataSource.Name);
                                            this.OverAllDatasourceCollection.Add(dataSource);
                                        }
                                    }
                                    else
                                    {
                                        // A source that is not already present still gets the
                                        // rename check, a new Id and a name mapping, just like the
                                        // No answer.
                                        string oldDataSourceName = dataSource.Name;
                                        if (DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary != null && DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.Keys.Contains(dataSource.Name))
                                        {
                                            dataSource.Name = this.ViewModel.UpdateDuplicateDataSourceName(dataSource.Name, ResourceWrapper.DataSourceImportedText);
                                        }

                                        dataSource.Id = Guid.NewGuid();

                                        this._dataSourceNamesList.Add(oldDataSourceName, dataSource.Name);
                                        this.OverAllDatasourceCollection.Add(dataSource);
                                    }
                                }
                            }
                        }

                        // Loads the data sources from the extract folder; the cancellation token
                        // lets the caller stop this step.
                        this.LoadDataSources(this.dataSourceCollection, true, true, null, tempExtractPath, source.Token);
                        this.LoadGlobalFilterPanelItems();

                        // Runs synchronously on the UI thread because RelationDataSources is bound
                        // to the panel. Only keys not already listed are added, so names loaded
                        // earlier are not repeated.
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new System.Action(() =>
                        {
                            foreach (var dataSource in DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.Where(item => !this.ViewModel.RelationDataSources.Contains(item.Key)))
                            {
                                this.ViewModel.RelationDataSources.Add(dataSource.Key);
                            }
                        }));

                        // If the Dashboards folder is missing, GetFiles throws and the general
                        // catch shows the unsupported-file alert.
                        var dashboardFiles = Directory.GetFiles(tempDashboardFolderPath).ToList<string>();

                        if (dashboardReports == null)
                        {
                            dashboardReports = new Dictionary<string, string>();
                        }

                        // Invoke blocks until LoadSelectedDashboards has finished on the UI
                        // thread, so the opened-report flag is reset only after the dashboards are
                        // loaded.
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Background,
                       new System.Action(() => this.LoadSelectedDashboards(tempExtractPath, dashboardFiles, source)));
                        this._isDashboardReportOpened = false;
                    }
                    catch (System.Threading.ThreadAbortException)
                    {
                        // An aborted thread returns without an alert; the runtime raises
                        // ThreadAbortException again once this catch block ends.
                        return;
                    }
                    catch (Exception exception)
                    {
                        // The alert is chosen in order: an assembly-load message gives DD008, then
                        // the HResult test shows the raw message when there is no inner exception
                        // or a connection error when there is one, and anything else gives DD003.
                        ExceptionLog.WriteExceptionLog(exception);

                        if (exception.Message.Contains("Could not load file or assembly"))
                        {
                            AlertBox.Show("DD008", ResourceWrapper.DashboardAssemblyMissingMessage, ResourceWrapper.DashboardAssemblyMissingDetail, exception, MessageBoxImage.Hand);
                        }
                        else if (exception.HResult == -2146232060)
                        {
                            if (exception.InnerException == null)
                            {
                                AlertBox.Show(exception.Message, MessageBoxButton.OKCancel, MessageBoxImage.Hand, MessageBoxResult.OK, MessageBoxOptions.None);
                            }
                            else
                            {
                                AlertBox.Show(null, ResourceWrapper.ConnectionErrorMessage, null, exception, System.Windows.MessageBoxImage.Hand);
                            }
                        }
                        else
                        {
                            AlertBox.Show("DD003", ResourceWrapper.DashboardUnsupportedFileOpenMessage, ResourceWrapper.DashboardUnsupportedFileOpenDetail, exception, MessageBoxImage.Hand);
                        }

                        ////Dashboard file doesn't match our serialization format
                        return;
                    }
                    finally
                    {
                        // Disposes the stream for application files
                        DisposeFileStream(this._dashboardFileStream);
                        // Runs on every exit from the try, early returns included;
                        // DisposeFileStream skips null, so streams that were never opened are fine
                        // here.
                        DisposeFileStream(this._dataSourceFileStream);
                        DisposeFileStream(this._settingsFileStream);
                    }
                }
                else
                {
                    return;
                }
            }
            else if (extension.Equals(".sydx"))
            {
                // The flag marks legacy loading while it runs and is cleared again after success
                // and after a thread abort.
                this.isOldSydxFile = true;
                string dataSourceFilePath = tempExtractPath + @"DataSources.xml";
                string dashboardFilePath = tempExtractPath + @"Dashboard.xml";

                this._dataSourceNamesList = new Dictionary<string, string>();
                // Opening Dashboard.xml happens outside the try below, so a missing file is not
                // turned into an alert here and its exception reaches the caller.
                using (this._dashboardFileStream = new FileStream(dashboardFilePath, FileMode.Open))
                {
                    try
                    {
                        this.PackageName = ResourceWrapper.DashboardDesignerUntitledDashboard;
                        // The dashboard stream is deserialized into settings first, and the old
                        // property values are mapped onto the current properties before they are
                        // used.
                        dashboardSettings = xmlDashboardSettingsSerializer.Deserialize(this._dashboardFileStream) as DashboardSettings;
                        this.ReplaceOldPropertiesValuesToNewPropertiesForOldSydx(dashboardSettings);
                        // Without DataSources.xml the import stops with the unsupported-file
                        // alert; the using block still disposes the dashboard stream.
                        if (!File.Exists(dataSourceFilePath))
                        {
                            AlertBox.Show("DD003", ResourceWrapper.DashboardUnsupportedFileOpenMessage, ResourceWrapper.DashboardUnsupportedFileOpenDetail, null, MessageBoxImage.Hand);
                            return;
                        }

                        // The steps run in this order: data sources from the stream, then a new
                        // dashboard through AddDashboard, then the report loaded from the
                        // dashboard stream.
                        using (this._dataSourceFileStream =
                            new FileStream(dataSourceFilePath, FileMode.Open))
                        {
                            this.LoadDataSourceFromSydx(this._dataSourceFileStream, dashboardSettings, source.Token);
                        }

                        this.AddDashboard(true);

                        // When a temporary designer exists, its service URL and designer guid are
                        // copied onto the dashboard just added.
                        if (this.tempCurrentDashboardDesinger != null)
                        {
                            var currentdashboardServiceURL = this.tempCurrentDashboardDesinger.DashboardServiceUrl;
                            var id = this.tempCurrentDashboardDesinger.designerGuid;

                            this.DashboardDesigner.DashboardServiceUrl = currentdashboardServiceURL;
                            this.DashboardDesigner.designerGuid = id;
                        }

                        using (this._dashboardFileStream)
                        {
                            // The report is loaded from the same stream field the settings were
                            // read from, along with the file name, the settings and the token.
                            this.LoadReportFromStream(this._dashboardFileStream, fileName, dashboardSettings, source.Token);
                        }

                        // The empty action returns only after the dispatcher has handled work
                        // queued at a priority above Background, so that work finishes before the
                        // flags are reset.
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Background,
                            new Action(() =>
                            {
                            }));
                        this.isOldSydxFile = false;
                        this.PackageName = ResourceWrapper.DashboardDesignerUntitledDashboard;
                    }
                    catch (System.Threading.ThreadAbortException)
                    {
                        this.isOldSydxFile = false;
                        this.PackageName = ResourceWrapper.DashboardDesignerUntitledDashboard;
                        return;
                    }
                    catch (Exception exception)
                    {
                        ExceptionLog.WriteExceptionLog(exception);

                        if (exception.Message.Contains("Could not load file or assembly"))
                        {
                            AlertBox.Show("DD008", ResourceWrapper.DashboardAssemblyMissingMessage, ResourceWrapper.DashboardAssemblyMissingDetail, exception, MessageBoxImage.Hand);
                        }
                        else if (exception.HResult == -2146232060)
                        {
                            if (exception.InnerException == null)
                            {
                                AlertBox.Show(exception.Message, MessageBoxButton.OKCancel, MessageBoxImage.Hand, MessageBoxResult.OK, MessageBoxOptions.None);
                            }
                            else
                            {
                                AlertBox.Show(null, ResourceWrapper.ConnectionErrorMessage, null, exception, System.Windows.MessageBoxImage.Hand);
                            }
                        }
                        else
                        {
                            AlertBox.Show("DD003", ResourceWrapper.DashboardUnsupportedFileOpenMessage, ResourceWrapper.DashboardUnsupportedFileOpenDetail, exception, MessageBoxImage.Hand);
                        }

                        ////Dashboard file doesn't match our serialization format
                        return;
                    }
                    finally
                    {
                        // Disposes the stream for dashboard files
                        DisposeFileStream(this._dashboardFileStream);
                    }
                }
            }

            // Reached after either import path, and also when the package matched neither format.
            // The ninth backslash-separated segment of ImportedDashboard, with its last 17
            // characters removed, becomes the recent-list name. A shorter path or segment throws
            // here.
            if (this.IsImportFromServer)
            {
                string[] dashboardImportedPath = this.ImportedDashboard.Split('\\');
                var dashboardName = dashboardImportedPath[8];
                var dashboardnameOnly = dashboardName.Remove(dashboardName.Length - 17);
                UpdateRecentDashboardList(dashboardnameOnly, ImportedDashboard);
            }

            // Flags and panel updates are finished on the UI thread; Invoke waits for
            // ImportedDashboardEnd to complete.
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Background,
                           new Action(() => this.ImportedDashboardEnd()));
        }

        /// <summary>
        /// Resets the three import flags, rebinds the data source list and picks the dashboard
        /// shown in the selected tab as the current DashboardDesigner.
        /// </summary>
        private void ImportedDashboardEnd()
        {
            this.IsImportFromComputer = false;
            this.IsImportFromServer = false;
            this.isImportDashboard = false;

            {
                DesignLayout.DataSourceContainer dataSourceContainer = this.DesignerTab.ControlsContainer.DataSourceContainer;
                string selectedReport = dataSourceContainer.SelectedDataSource;

                // Setting ItemsSource to null first makes the list rebind to the newly sorted
                // sequence of RelationDataSources.
                dataSourceContainer.AddedDataSourceList.ItemsSource = null;
                dataSourceContainer.AddedDataSourceList.ItemsSource = this.ViewModel.RelationDataSources.OrderBy(i => i);

                // With no previous selection, the data source of the selected widget is used; it
                // stays null if no listed name matches that widget's engine.
                if (selectedReport == null)
                {
                    if (this.DashboardDesigner.DesignCanvas.SelectedControl is DesignLayout.DashboardControlsContainer selectedWidget)
                    {
                        if (selectedWidget.DataEngine != null)
                        {
                            selectedReport = this.ViewModel.RelationDataSources.FirstOrDefault(i => i == selectedWidget.DataEngine.DataSourceName);
                        }
                    }
                }

                dataSourceContainer.SelectedDataSource = selectedReport;
            }

            // Clears the file path of every open dashboard report, not only the imported ones.
            this.DashboardDesignerCollection.ToList<DashboardDesigner>().ForEach(i => i.CurrentDashboardReport.FilePath = null);
            this.UpdateDashboardCollection();
            // The header of the selected tab becomes the selected dashboard name; the cast
            // requires the selected item to be a DesignerTabItem.
            this.DesignerTab.DashboardContainer.SelectedDashboard = (this.DesignerTab.SelectedItem as CustomControls.DesignerTabItem).Header.ToString();
            if (this.DesignerTab.DashboardContainer.SelectedDashboard != null)
            {
                // Matches by display name; FirstOrDefault leaves DashboardDesigner null if no
                // report has that name.
                this.DashboardDesigner = this.DashboardDesignerCollection.FirstOrDefault(i => i.CurrentDashboardReport.DashboardDisplayName.Equals(this.DesignerTab.DashboardContainer.SelectedDashboard));
            }
        }

        /// <summary>
        /// Each widget subfolder in the package is copied to two places: the program data folder,
        /// where an existing copy is deleted and replaced, and the HTML folder, where files are
        /// copied into the existing folder without deleting it first. If the package has no "Custom
        /// Widgets" folder, nothing is copied.
        /// </summary>
        private void CopyCustomWidgetFiles(string customWidgetFileName)
        {
            if (Directory.Exists(customWidgetFileName))
            {
                string saveCustomWidgetPath = FileAndDirectoryConstants.ProgramDataCustomWidgets + "Custom Widgets" + "\\";

                string[] subDirectories = Directory.GetDirectories(customWidgetFileName);

                foreach (string subdir in subDirectories)
                {
                    // Removing the source prefix leaves just the folder name, e.g. "...\Custom
                    // Widgets\Chart1" gives "Chart1", which is then appended to each destination
                    // root.
                    string subDirName = subdir.Replace(customWidgetFileName, "");

                    string sourceDir = customWidgetFileName + subDirName;
                    string destdir = saveCustomWidgetPath + subDirName;

                    if (!Directory.Exists(saveCustomWidgetPath))
                    {
                        Directory.CreateDirectory(saveCustomWidgetPath);
                    }

                    if (Directory.Exists(destdir))
                    {
                        // The old widget folder is deleted with its contents and created again, so
                        // files left from an earlier version of the widget do not remain.
                        Directory.Delete(destdir, true);
                        Directory.CreateDirectory(destdir);
                    }
                    else
                    {
                        Directory.CreateDirectory(destdir);
                    }

                    FileAndDirectoryConstants.DirectoryCopy(sourceDir, destdir, true);

                    // HTML directory
                    var htmlWidgetDir = string.Concat(this.EnvironmentFolder + "Html\\", "Custom Widgets" + "\\");
                    // The HTML copy lives under the environment folder so the widget files are
                    // also found there.
                    string widgetDestdir = htmlWidgetDir + subDirName;
                    if (!Directory.Exists(htmlWidgetDir))
                    {
                        Directory.CreateDirectory(htmlWidgetDir);
                    }

                    if (!Directory.Exists(widgetDestdir))
                    {
                        Directory.CreateDirectory(widgetDestdir);
                    }

                    FileAndDirectoryConstants.DirectoryCopy(sourceDir, widgetDestdir, true);
                }
            }
        }

        /// <summary>
        /// Disposes the file stream(s).
        /// </summary>
        /// <param name="fileStream">Represents file stream to dispose</param>
        [SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times")]
        private static void DisposeFileStream(FileStream fileStream)
        {
            // Null streams are skipped, so the finally blocks can pass stream fields that were
            // never opened; Close and Dispose are both called on the same stream.
            if (fileStream != null)
            {
                fileStream.Close();
                fileStream.Dispose();
            }
        }

        #endregion
    }
}
