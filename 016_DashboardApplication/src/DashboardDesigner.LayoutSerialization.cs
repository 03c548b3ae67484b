/*
 * Turns the designer's state into serializable pieces, loads saved dashboard files, clears working
 * folders, renders thumbnails and reopens the data-source wizard when a connection fails. Each
 * Serialize method creates a fresh DashboardSerializer, calls one of its Wrap methods and appends
 * the result to a collection. Most append to the passed DashboardSerializableParameters; settings,
 * titles and parameters go to the designer's own fields. DeserializeDashboard offers to save
 * unsaved work, clears the temp folders, loads the chosen file on a BackgroundWorker and refreshes
 * the relational data sources only after loading succeeds. The two connection-failure handlers ask
 * the user, show the wizard and then read the shared _isClose field, which the on-demand wizard
 * sets when it closes without an update, to tell their caller whether to stop.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using Window = System.Windows.Window;
using Application = System.Windows.Application;
using System.Windows.Media;
using System.Linq;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Serialization;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Data.SqlClient;
using DashboardApplication.Localization;
using System.Threading;
using Syncfusion.Dashboard.Serialization.Miscellaneous.Organizer;
using DashboardApplication.Serialization;
using System.IO;
using DashboardApplication.ViewModel;
using System.ComponentModel;
using IO = System.IO;
using log4net;
using DashboardApplication.Modules;
using DashboardApplication.Modules.Controls;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Serialization;
using System.Diagnostics.CodeAnalysis;
using DashboardApplication.Views.UserControls;
using DashboardApplication.ChildWindows.Model;
using DashboardApplication.Views;
using ICSharpCode.AvalonEdit.Document;
using System.Windows.Interactivity;
using Syncfusion.Dashboard.Base.Engine;
using DashboardApplication.DataConnection.ViewModel;
using System.Windows.Threading;

namespace DashboardApplication
{
    /// <summary>
    /// Interaction logic for DashboardDesigner.xaml
    /// </summary>
    public partial class DashboardDesigner : UserControl
    {
        #region Declaration

        /// <summary>
        /// This method is used to serialize the custom widget 
        /// </summary>
        /// <param name="serializableParameter">Current serializable parameter</param>
        /// <param name="widget">Dashboard Item</param>
        private void SerailizeCustomWidgetsFile(DashboardSerializableParameters serializableParameter, FrameworkElement widget)
        {
            // Only widgets implementing IDashboardDataItem carry a custom widget key; for any
            // other element the method adds nothing.
            IDashboardDataItem item = widget as IDashboardDataItem;
            if (item != null)
            {
                // Finds the registered custom widget whose Guid equals the widget's key;
                // FirstOrDefault yields null when none matches, and then nothing is added.
                CustomWidgetProperties customWidgetProperties = MainWindow.CustomWidgets.Values.FirstOrDefault(i => i.Guid == item.CustomWidgetKey);
                if (customWidgetProperties != null)
                {
                    // This changes the object held in MainWindow.CustomWidgets itself, before it
                    // is stored, so the serialized entry carries the program-data custom widget
                    // location.
                    customWidgetProperties.ProgramDataCustomWidgets = FileAndDirectoryConstants.ProgramDataCustomWidgets;
                    // Several widgets can share one custom widget, and Dictionary.Add throws on a
                    // repeated key. The check keeps exactly one entry per Guid.
                    if (!serializableParameter.CustomWidgets.ContainsKey(customWidgetProperties.Guid))
                    {
                        serializableParameter.CustomWidgets.Add(customWidgetProperties.Guid, customWidgetProperties);
                    }
                }
            }
        }

        /// <summary>
        /// The folder and file name are joined by plain concatenation, so tempWidgetsPath must end
        /// with a separator. For example, "W\" and a report "D\x.sydx" test for "W\x.sydx". Only
        /// the file name of reportFile is used, never its folder.
        /// </summary>
        private static bool isAlreadyLoaded(string tempWidgetsPath, string reportFile)
        {
            if (File.Exists(tempWidgetsPath + Path.GetFileName(reportFile)))
                return true;
            return false;
        }

        /// <summary>
        /// This method is used to serialize the dashboard Layout.
        /// </summary>
        /// <param name="dashboardReport">Dashboard report</param>
        /// <param name="fromPublish">Boolean value</param>
        /// <param name="isBookMark">Boolean value</param>
        /// <param name="serializableParameter">Current serializable parameter</param> 
        internal static void SerializeDashboardLayout(DashboardReport dashboardReport, bool fromPublish, bool isBookMark, DashboardSerializableParameters serializableParameter)
        {
            // A new serializer per call keeps layouts from carrying over; each call appends
            // exactly one layout to serializableParameter.DashboardLayouts.
            DashboardSerializer dashboardSerializer = new DashboardSerializer();
            dashboardSerializer.WrapDashboardLayout(dashboardReport, fromPublish, isBookMark);
            serializableParameter.DashboardLayouts.Add(dashboardSerializer.DashboardLayout);
        }
        internal void SerializeSettings(DashboardDesigner item, DashboardReport dashboardReport, bool fromPublish, bool IsPreviewClick, bool isAutoSave)
        {
            DashboardSerializer dashboardSerializer = new DashboardSerializer();
            // WrapSettings and WrapTitleAndDescription run on the same serializer instance. One
            // entry goes to each of TitleDescriptionCollection and settingCollection per call, so
            // the two collections grow in step.
            dashboardSerializer.WrapSettings(item, dashboardReport, fromPublish, isAutoSave);
            dashboardSerializer.WrapTitleAndDescription(dashboardReport);
            TitleDescriptionCollection.Add(dashboardSerializer.TitleWithDescription);
            settingCollection.Add(dashboardSerializer.Settings);
        }

        /// <summary>
        /// This method is used to serialize the dashboard parameters and user filters
        /// </summary>
        /// <param name="item">Current Designer that should be serialized</param>
        /// <param name="dashboardReport">Current dashboard report that should be serialized</param>
        /// <param name="fromPublish">Indicates whether the serialization is to save the Dashboard or to publish the Dashboard</param>
        /// <param name="IsPreviewClick">Indicates whether the serialization is to publish the Dashboard</param>
        /// <param name="isAutoSave">Indicates whether the serialization is an auto save</param>
        internal void SerializeDashboardSettings(DashboardDesigner item, DashboardReport dashboardReport, bool fromPublish, bool IsPreviewClick, bool isAutoSave)
        {
            DashboardSerializer dashboardSerializer = new DashboardSerializer();
            // The parameters and user filters are read from MainWindow's view model and user
            // filter list.
            dashboardSerializer.WrapDashboardParameter(MainWindow.ViewModel.DynamicQueryParameters, MainWindow.UserFilters);
            // These two fields are replaced rather than appended to, so only the values from the
            // latest call remain.
            DashboardParameter = dashboardSerializer.DashboardParameters;
            DashboardParameterUserFilters = dashboardSerializer.DashboardParameterUserFilters;
        }
        /// <summary>
        /// This method is used to serialize the data source.
        /// </summary>
        /// <param name="dataSourceName">Name of the data source</param>
        /// <param name="fromPublish">Boolean value</param>
        /// <param name="isBookMark">Boolean value</param>
        /// <param name="publishServerModel">Publish server list</param>
        /// <param name="serializableParameter">Current serializable parameter</param>
        internal void SerializeDataSource(string dataSourceName, bool fromPublish, bool isBookMark, List<PublishServerModel> publishServerModel, DashboardSerializableParameters serializableParameter)
        {
            DashboardSerializer dashboardSerializer = new DashboardSerializer();
            // IsPreviewClick here is the designer's own property and is passed into the wrap as
            // well as tested below.
            dashboardSerializer.WrapDataSources(dataSourceName, fromPublish, isBookMark, IsPreviewClick, publishServerModel);
            if (IsPreviewClick)
            {
                // For a preview, the internal connection string comes from the live data engine
                // registered under dataSourceName. The dictionary indexer throws
                // KeyNotFoundException if that name is not registered.
                string internalConnectionString = DataSourceWizardViewModel.RdbDictionary[dataSourceName].DataEngine.InternalConnectionString;
                // The value is stored encrypted, overwriting whatever WrapDataSources put in
                // InternalConnectionString.
                dashboardSerializer.DataSource.ConnectionProperties.InternalConnectionString = DashboardSerializer.EncryptConnectionString(internalConnectionString);
            }
            serializableParameter.DataSources.Add(dashboardSerializer.DataSource);
        }
        internal static void SerializeWidgets(DashboardReport dashboardReport, FrameworkElement widget, bool fromPublish, bool isPreviewClick, bool isBookMark, bool isAutoSave, List<PublishServerModel> publishServerModel, DashboardSerializableParameters serializableParameter)
        {
            DashboardSerializer dashboardSerializer = new DashboardSerializer();
            // One call wraps one widget and adds one report entry, so callers loop over widgets to
            // serialize a whole dashboard.
            dashboardSerializer.WrapDashboardItem(dashboardReport, widget, fromPublish, isPreviewClick, isBookMark, isAutoSave, publishServerModel);
            serializableParameter.Reports.Add(dashboardSerializer.Report);
        }
        /// <summary>
        /// This method is used to serialize the filters.
        /// </summary>
        /// <param name="dashboardReport">Dashboard Report</param>
        /// <param name="fromPublish">Boolean value</param>
        /// <param name="isBookMark">Boolean value</param>
        /// <param name="publishServerModel">Publish Server model</param>
        /// <param name="serializableParameter">Current serializable parameter</param>
        internal static void SerializeFilters(DashboardReport dashboardReport, bool fromPublish, bool isBookMark, List<PublishServerModel> publishServerModel, DashboardSerializableParameters serializableParameter)
        {
            DashboardSerializer dashboardSerializer = new DashboardSerializer();
            // Adds one filter layout per call from the serializer's filterLayout field.
            dashboardSerializer.WrapFilterItem(dashboardReport, fromPublish, isBookMark, publishServerModel);
            serializableParameter.FilterLayouts.Add(dashboardSerializer.filterLayout);
        }

        #region Preview
        /// <summary>
        /// This method is used to convert a bitmap source to byte[].
        /// </summary>
        /// <param name="imageSource">Bitmap Source</param>
        /// <returns>array of bytes</returns>
        private static byte[] BufferFromImage(BitmapSource imageSource)
        {
            byte[] thumbnail;
            // Encodes the bitmap as a single-frame JPEG in memory. GetThumbnailImage uses these
            // bytes as the bridge from the WPF render into a System.Drawing bitmap.
            JpegBitmapEncoder jpegEncoder = new JpegBitmapEncoder();
            jpegEncoder.Frames.Add(BitmapFrame.Create(imageSource));
            using (MemoryStream memoryStream = new MemoryStream())
            {
                jpegEncoder.Save(memoryStream);
                thumbnail = memoryStream.ToArray();
            }
            return thumbnail;
        }

        /// <summary>
        /// Renders the element at its current on-screen size, passes it through JPEG bytes into
        /// GDI+, scales it to exactly width by height and returns PNG bytes. The element must
        /// already be laid out: a zero RenderSize gives a zero-pixel RenderTargetBitmap, which
        /// throws.
        /// </summary>
        internal static byte[] GetThumbnailImage(UIElement uiElement, int width, int height)
        {
            //Get the actual size of the UI element
            double actualHeight = uiElement.RenderSize.Height;
            // Width and height come from RenderSize, so the element has to have been measured and
            // arranged for these to be non-zero.
            double actualWidth = uiElement.RenderSize.Width;

            //calculate ratio for width based on supplied height
            double ratio = ((double)width / height) * 0.75;

            //Specify the render canvas - e.g. for a desired thumbnail thats 200 x 150
            //used to draw the UI
            RenderTargetBitmap renderTarget = new RenderTargetBitmap((int)actualWidth, (int)actualHeight, 96, 96, PixelFormats.Pbgra32);
            //Apply the UI element to a visual brush
            VisualBrush brush = new VisualBrush(uiElement);

            //Draw the UI to a drawing visual context
            DrawingVisual drawingVisual = new DrawingVisual();
            // The drawing context must be closed, which the using block does, before Render can
            // draw its content into the target.
            using (DrawingContext drawingContext = drawingVisual.RenderOpen())
            {
                //Draw the UI elements manually to the drawing context: we need the start point 
                //as 0,0 instead of 50, 50 so that the top left is not chopped off
                drawingContext.DrawRectangle(brush, null, new Rect(new Point(0, 0), new Point(actualWidth * ratio, actualHeight)));
            }
            //Draw the drawing visual to the render target bitmap as a bitmap source
            renderTarget.Render(drawingVisual);

            // The output canvas is the requested thumbnail size, independent of the element's
            // size.
            System.Drawing.Image targetImage = new System.Drawing.Bitmap(
                                                           width,
                                                           height);

            using (MemoryStream memoryStream = new MemoryStream(
                                                                  BufferFromImage(renderTarget)))
            {
                // GDI+ needs the source stream open for as long as the Bitmap is used, so all
                // drawing stays inside this using block.
                System.Drawing.Image inputImage = new System.Drawing.Bitmap(
                                                           (System.IO.Stream)memoryStream);

                using (System.Drawing.Graphics context =
                                             System.Drawing.Graphics.FromImage(targetImage))
                {
                    context.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                    context.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    context.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality; ;

                    // The whole rendered image is stretched into the target rectangle, so its
                    // aspect ratio changes whenever it differs from width/height.
                    context.DrawImage(inputImage, new System.Drawing.Rectangle(0, 0, width, height));
                }

                using (MemoryStream memoryStreamOutput = new MemoryStream())
                {
                    // The intermediate is JPEG, but the bytes returned are PNG.
                    targetImage.Save(memoryStreamOutput, System.Drawing.Imaging.ImageFormat.Png);
                    return memoryStreamOutput.ToArray();
                }
            }
        }
        #endregion
        #endregion

        internal string ExcelPassword { get; set; }
        /// <summary>
        /// Property to encapsulate the alert box
        /// </summary>
        CustomControls.AlertBox WaitingBox { get; set; }

        /// <summary>
        /// Property to encapsulate the excel password box 
        /// </summary>
        ExcelPasswordBox ExcelPasswordBox { get; set; }

        /// <summary>
        /// This method is deserializes the xml document to dashboard item
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void DeserializeDashboard()
        {
            #region Initializing the Dashboard Report

            // Only a report with unsaved changes prompts. Yes saves first, Cancel leaves before
            // any file dialog opens, and any other answer goes on without saving.
            if (CurrentDashboardReport != null && CurrentDashboardReport.IsDirty)
            {
                MessageBoxResult result = CustomControls.AlertBox.Show(ResourceWrapper.DashboardDesignerAlertBoxMessageSaveChanges + " " + CurrentDashboardReport.DashboardDisplayName + ".sydx?",
                    MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.None, MessageBoxOptions.None);
                if (result == MessageBoxResult.Yes)
                    SerializeDashboard(true);
                else if (result == MessageBoxResult.Cancel)
                    return;
            }
            var openFileDialog = new Microsoft.Win32.OpenFileDialog();
            // The filter offers .sydx and .sydb files.
            openFileDialog.Filter = MainWindow.ResourceHandler.OrganizationName + " " + ResourceWrapper.OpenFileDialogWidgetFilterDashboardFiles + ".sydx, *.sydb)|*.sydx;*.sydb";


            if (openFileDialog.ShowDialog().Value)
            {
                // The variable holds the extension, not the full path. The comparison below is
                // exact and case-sensitive, so an extension such as ".SYDX" matches nothing and no
                // load starts.
                string path = Path.GetExtension(@openFileDialog.FileName);
                try
                {
                    // Also accepts .sydw, which is not in the filter but can be typed into the
                    // dialog.
                    if (path.Equals(".sydx") || path.Equals(".sydw") || path.Equals(".sydb"))
                    {
                        // Both temp folders are emptied before loading, so the new dashboard
                        // starts from empty working folders.
                        ClearTempDirectory();
                        ClearTempDirectorySQLLite(); //For SQLLite DB
                        string reportFile = openFileDialog.FileName;
                        // Loading runs off the UI thread so the busy indicator stays responsive;
                        // the alert is the waiting indicator the completion handler turns off.
                        BackgroundWorker worker = new BackgroundWorker();
                        CustomControls.AlertBox alert = (new CustomControls.AlertBox { IsBusy = true });
                        alert.AbortButton.Visibility = Visibility.Collapsed;// Visibility to N/A in dashboard loading busy indicator
                        alert.WaitingText = ResourceWrapper.WaitingIndicatorSubtitleLoadingDashboard;
                        alert.WaitingHeaderText = ResourceWrapper.WaitingIndicatorTitleReportLoading;
                        // Exceptions thrown inside DoWork do not reach the surrounding catch. They
                        // arrive in the RunWorkerCompleted arguments, and that handler reports them.
                        worker.DoWork += (obj, arg) => this.MainWindow.LoadDashboardReport(reportFile, null);
                        // A worker started from the UI thread raises RunWorkerCompleted back on
                        // that thread, so the handler can update the alert and the UI directly. It
                        // clears the busy state on success and on failure alike.
                        worker.RunWorkerCompleted += (obj, arg) =>
                        {
                            alert.IsBusy = false;
                            if (arg.Error != null)
                            {
                                ExceptionLog.WriteExceptionLog(arg.Error, null);
                                CustomControls.AlertBox.Show(arg.Error, MainWindow.GetExceptionMessage(arg.Error));
                                return;
                            }
                            // Runs only after loading has finished.
                            UpdateRelationalDatasource();
                        };
                        // RunWorkerAsync returns at once. From here on the catch below only sees
                        // failures from the setup steps above, such as deleting the temp folders.
                        worker.RunWorkerAsync();
                    }
                }
                catch (Exception exc)
                {
                    // Logs the failure, then shows it with the message MainWindow derives from the
                    // exception.
                    ExceptionLog.WriteExceptionLog(exc, null);
                    CustomControls.AlertBox.Show(exc, MainWindow.GetExceptionMessage(exc));
                }
            }
            #endregion
        }

        /// <summary>
        /// This method clears the dashboard Designer.
        /// </summary>
        internal void ClearDashboardDesigner()
        {
            // Working folders are removed first, then the linked reports, the selection, the
            // designer tab and the cached data-source engines.
            ClearTempDirectory();
            ClearTempDirectorySQLLite();
            linkedReportContainer.LinkedReportViewModel.ReportCollection.Clear();
            SelectedControl = null;
            ClearDesignerTab(true);
            DataSourceWizardViewModel.DisposeDictionary();
            if (MainWindow != null && MainWindow.ViewModel != null & MainWindow.ViewModel.RelationalDataManagerList != null)
            {
                // Each list is emptied, then its reference dropped, so later code must create a
                // new list before using it.
                MainWindow.ViewModel.RelationalDataManagerList.Clear();
                MainWindow.ViewModel.RelationalDataManagerList = null;
            }
            if ((MainWindow != null) && (MainWindow.ViewModel != null && MainWindow.ViewModel.RelationalDashboardReportList != null))
            {
                MainWindow.ViewModel.RelationalDashboardReportList.Clear();
                MainWindow.ViewModel.RelationalDashboardReportList = null;
            }
            // This call needs MainWindow, its ViewModel and RelationDataSources to be non-null.
            this.MainWindow.ViewModel.RelationDataSources.Clear();
            if (CurrentDashboardReport != null)
            {
                // The report is disposed before the reference is cleared, so nothing keeps using
                // it afterwards.
                CurrentDashboardReport.Dispose();
                CurrentDashboardReport = null;
            }
            ClearImportPublishLinkDirectory();

        }

        private void ClearImportPublishLinkDirectory()
        {
            // Each folder is deleted recursively with its contents. The Exists checks avoid
            // DirectoryNotFoundException, but Delete can still throw IOException while a file
            // inside is in use.
            string path = EnvironmentFolder + "TempLink\\";
            if (Directory.Exists(path))
                Directory.Delete(path, true);
            path = EnvironmentFolder + "TempPublish\\";
            if (Directory.Exists(path))
                Directory.Delete(path, true);
        }
        /// <summary>
        /// This method clears the temp directory.
        /// </summary>
        internal void ClearTempDirectory()
        {
            // EnvironmentFolder is joined by concatenation, so it must end with a separator for
            // the folder path to be correct.
            string path = EnvironmentFolder + "TempDir\\";
            if (Directory.Exists(path))
                Directory.Delete(path, true);
        }
        /// <summary>
        /// Clear imported widgets directory
        /// </summary>
        internal void ClearImportWidgetDirectory()
        {
            // Removes the whole ImportedWidgets folder and everything under it, if it exists.
            string path = EnvironmentFolder + "ImportedWidgets\\";
            if (Directory.Exists(path))
                Directory.Delete(path, true);
        }

        /// <summary>
        /// Clear generated html files
        /// </summary>
        internal static void ClearGeneratedHtmlFiles()
        {
            // The folder is per application instance, keyed by the main window's InstanceGuid. The
            // "as" cast gives null if the main window is not a MainWindow, and then this line
            // throws.
            string path = FileAndDirectoryConstants.RoamingHtmlFolder + @"App_" + (Application.Current.MainWindow as MainWindow).InstanceGuid + @"\Html" + @"\";
            if (Directory.Exists(path))
            {
                foreach (var item in Directory.GetFiles(path))
                {
                    // Only files whose extension is exactly ".html" are deleted; other files and
                    // any subfolders stay.
                    if (Path.GetExtension(item).Equals(".html"))
                    {
                        FileInfo fileInfo = new FileInfo(item);
                        fileInfo.Delete();
                    }
                }
            }
        }
        private static string UpdateReportPathName(string pathName, string name, Dictionary<string, FrameworkElement> linkedReports)
        {
            // Every value is cast to DashboardControl, so a value of another type throws
            // InvalidCastException. A name counts as taken when some linked report's ReportUrlPath
            // file name, without extension, equals it.
            if (linkedReports.Values.Cast<DashboardControl>().Any(key => Path.GetFileNameWithoutExtension(key.DashboardLinks.ReportUrlPath) == pathName + name))
            {
                int ctr = 1;
                // Counts up from 1 until a name is free. For example, with pathName "Sales" and
                // name "Report", if "SalesReport" and "SalesReport1" are taken, the result is
                // "SalesReport2".
                while (true)
                {
                    if (linkedReports.Values.Cast<DashboardControl>().Any(x => Path.GetFileNameWithoutExtension(x.DashboardLinks.ReportUrlPath) == pathName + name + ctr))
                        ctr++;
                    else
                        break;
                }

                pathName = pathName + name + ctr;
            }
            else
                pathName = pathName + name;
            return pathName;
        }

        public void DataSourceChangeConnectionStringWizard(DataSource dataSourceItem, global::DashboardApplication.DataConnection.Views.DataDesignView dataDesignView)
        {
            // The connection type is published through the application properties before the
            // wizard is built.
            Application.Current.Properties["ConnectionType"] = dataSourceItem.ConnectionProperties.ConnectionType;
            // Encrypted values are overwritten in place, so the DataSource object itself holds the
            // decrypted connection string, server, user and password afterwards.
            if (dataSourceItem.ConnectionProperties.IsEncrypted)
            {
                dataSourceItem.ConnectionProperties.ConnectionString = RelationalEngine.DecryptConnectionString(dataSourceItem.ConnectionProperties.ConnectionString);
                dataSourceItem.ConnectionProperties.ConnectionParameters.ServerName = RelationalEngine.DecryptConnectionString(dataSourceItem.ConnectionProperties.ConnectionParameters.ServerName);
                dataSourceItem.ConnectionProperties.ConnectionParameters.UserName = RelationalEngine.DecryptConnectionString(dataSourceItem.ConnectionProperties.ConnectionParameters.UserName);
                dataSourceItem.ConnectionProperties.ConnectionParameters.Password = RelationalEngine.DecryptConnectionString(dataSourceItem.ConnectionProperties.ConnectionParameters.Password);
            }

            // The name box is disabled: this flow edits the connection of an existing source, not
            // its name.
            dataDesignView.ViewModel.DataSourceWizardViewModel.DataSourceNameEnabled = false;
            dataDesignView.ViewModel.DataSourceWizardViewModel.ConnectionType = dataSourceItem.ConnectionProperties.ConnectionType;
            dataDesignView.ViewModel.DataSourceWizardViewModel.SetConnectionParameters(dataSourceItem.ConnectionProperties.ConnectionParameters, MainWindow.ViewModel.OdbcDbmsServerType, dataSourceItem.ConnectionProperties.ConnectionString);

            // Non-web connectors show the update caption as their mode; a web data connector keeps
            // its mode and gets the update caption on its own view model instead.
            dataDesignView.ViewModel.DataSourceWizardViewModel.ConnectionMode = (dataDesignView.ViewModel.DataSourceWizardViewModel.ConnectionType != ConnectionProviderType.WebDataConnector) ? ResourceWrapper.DataSourceWizardWindowUpdateButtonContent : dataDesignView.ViewModel.DataSourceWizardViewModel.ConnectionMode;
            if (dataDesignView.ViewModel.DataSourceWizardViewModel.ConnectionType == ConnectionProviderType.WebDataConnector)
            {
                dataDesignView.ViewModel.DataSourceWizardViewModel.WebDataConnectorViewModel.ContentText = ResourceWrapper.DataSourceWizardWindowUpdateButtonContent;
            }
            DashboardApplication.DataConnection.Views.DataSourceWizard DataSourceWizardWindow = new DashboardApplication.DataConnection.Views.DataSourceWizard();

            // IsClose is reset before the OneWay binding below pushes the view model's IsClose
            // into the window, so a leftover true is not carried in.
            dataDesignView.ViewModel.DataSourceWizardViewModel.IsClose = false;
            dataDesignView.ViewModel.DataSourceWizardViewModel.IsInEditingMode = true;
            DataSourceWizardWindow.Title = ResourceWrapper.DataConnectionDataSourceWizardHeaderTextEditConnection;
            DataSourceWizardWindow.DataContext = dataDesignView.ViewModel.DataSourceWizardViewModel;
            // TempDataSourceName holds the source's current name for the wizard.
            dataDesignView.ViewModel.DataSourceWizardViewModel.TempDataSourceName = dataSourceItem.Name;

            DataSourceWizardWindow.SetBinding(DashboardApplication.DataConnection.Views.DataSourceWizard.IsCloseProperty, new Binding("IsClose") { Source = dataDesignView.ViewModel.DataSourceWizardViewModel, Mode = BindingMode.OneWay });
            // Modal: this method returns only after the wizard window closes.
            DataSourceWizardWindow.ShowDialog();
        }


        /// <summary>
        /// Returns true when the caller should stop: the token is cancelled, the user answers No,
        /// or _isClose is set after the wizard. Returns false only after Yes with _isClose still
        /// false. A default token can never be cancelled, so the first check matters only for a
        /// real token.
        /// </summary>
        public bool GetWarningMessageForConnectionfailed(Exception ex, DataSource dataSourceItem, ref bool connectionStringchanges, CancellationToken token)
        {
            if (token != default(CancellationToken) && token.IsCancellationRequested)
            {
                return true;
            }
            // The ternary only restates the comparison; the branch runs when the user answers Yes.
            if ((CustomControls.AlertBox.Show(dataSourceItem.Name + " " + ResourceWrapper.NotAccessibleMessageForOndemandConnectionString + "\n" + ResourceWrapper.ChangeConnectionChange,
     MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes) ? true : false)
            {
                GetChangeConnectionStringWindow(dataSourceItem);
                // Set on every Yes, even if the wizard then ends without an update.
                connectionStringchanges = true;
                // _isClose is shared designer state read after the wizard returns; nothing in
                // these methods sets it back to false.
                if (_isClose)
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Follows the same rules and return values as GetWarningMessageForConnectionfailed, but
        /// for on-demand connection properties.
        /// </summary>
        public bool GetWarningMessageForOnDemandStringChange(Exception ex, RelationalConnectionProperties db, ref bool connectionstringchanges,CancellationToken token)
        {
            if (token != default(CancellationToken) && token.IsCancellationRequested)
            {
                return true;
            }
            if ((CustomControls.AlertBox.Show(db.DataSourceName + " " + ResourceWrapper.NotAccessibleMessageForOndemandConnectionString + "\n" + ResourceWrapper.ChangeConnectionChange,
     MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes) ? true : false)
            {

                // Runs the wizard synchronously through the dispatcher, so _isClose is already set
                // when the check below reads it.
                GetOnDemandConnectionStringChangeWindow(db);
                connectionstringchanges = true;
                if (_isClose)
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
            return false;
        }

        private void GetOnDemandConnectionStringChangeWindow(RelationalConnectionProperties db)
        {
            // Dispatcher.Invoke is synchronous, so a caller on a worker thread blocks until the
            // wizard closes. Background priority lets pending higher-priority UI work run first.
            System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
            {
                global::DashboardApplication.DataConnection.Views.DataDesignView dataDesignView = new global::DashboardApplication.DataConnection.Views.DataDesignView(MainWindow.ViewModel);
                Application.Current.Properties["ConnectionType"] = db.DataEngine.ConnectionType;
                // The common fields are decrypted in place here. The second IsEncrypted block
                // below handles the fields that depend on the provider.
                if (db.ConnectionParameters.IsEncrypted)
                {
                    db.ConnectionParameters.ServerName = RelationalEngine.DecryptConnectionString(db.ConnectionParameters.ServerName);
                    db.ConnectionParameters.UserName = RelationalEngine.DecryptConnectionString(db.ConnectionParameters.UserName);
                    db.ConnectionParameters.Password = RelationalEngine.DecryptConnectionString(db.ConnectionParameters.Password);
                }
                dataDesignView.ViewModel.DataSourceWizardViewModel.DataSourceConnectionTypeEnabled = false;
                dataDesignView.ViewModel.DataSourceWizardViewModel.DataSourceNameEnabled = false;
                dataDesignView.ViewModel.DataSourceWizardViewModel.ConnectionType = db.DataEngine.ConnectionType;
                if (db.ConnectionParameters.IsEncrypted)
                {
                    // OLEDB and ODBC need nothing more. ADONET and ODataFeed decrypt the cloud
                    // link and type when IsCloud; OleDBChart does so only for Excel cloud sources.
                    // OperationalEngine decrypts Url, and AzureTableStorage decrypts the account
                    // key and name. Any other type is left unchanged.
                    switch (db.DataEngine.ConnectionType)
                    {

                        case ConnectionProviderType.OLEDB:
                        case ConnectionProviderType.ODBC:
                            break;

                        case ConnectionProviderType.ADONET:
                            if (db.ConnectionParameters.IsCloud)
                            {
                                db.ConnectionParameters.CloudLink = RelationalEngine.DecryptConnectionString(db.ConnectionParameters.CloudLink);
                                db.ConnectionParameters.CloudType = RelationalEngine.DecryptConnectionString(db.ConnectionParameters.CloudType);
                            }
                            break;
                        case ConnectionProviderType.ODataFeed:
                            if (db.ConnectionParameters.IsCloud)
                            {
                                db.ConnectionParameters.CloudLink = RelationalEngine.DecryptConnectionString(db.ConnectionParameters.CloudLink);
                                db.ConnectionParameters.CloudType = RelationalEngine.DecryptConnectionString(db.ConnectionParameters.CloudType);
                            }
                            break;
                        case ConnectionProviderType.OleDBChart:
                            if (db.DataEngine.OdbcDbmsServerType == OdbcDbmsType.Excel)
                            {
                                if (db.ConnectionParameters.IsCloud)
                                {
                                    db.ConnectionParameters.CloudLink = RelationalEngine.DecryptConnectionString(db.ConnectionParameters.CloudLink);
                                    db.ConnectionParameters.CloudType = RelationalEngine.DecryptConnectionString(db.ConnectionParameters.CloudType);
                                }
                            }
                            break;
                        case ConnectionProviderType.OperationalEngine:
                            db.ConnectionParameters.Url = RelationalEngine.DecryptConnectionString(db.ConnectionParameters.Url);
                            break;
                        case ConnectionProviderType.AzureTableStorage:
                            db.ConnectionParameters.AccountKey = RelationalEngine.DecryptConnectionString(db.ConnectionParameters.AccountKey); 
                            db.ConnectionParameters.AccountName = RelationalEngine.DecryptConnectionString(db.ConnectionParameters.AccountName);
                            break;
                    }
                }
                // Passed after decryption, so the wizard receives plain values.
                dataDesignView.ViewModel.DataSourceWizardViewModel.SetConnectionParameters(db.ConnectionParameters, db.DataEngine.OdbcDbmsServerType, db.ConnectionString);
                dataDesignView.ViewModel.DataSourceWizardViewModel.ConnectionMode = (dataDesignView.ViewModel.DataSourceWizardViewModel.ConnectionType != ConnectionProviderType.WebDataConnector) ? ResourceWrapper.DataSourceWizardWindowUpdateButtonContent : dataDesignView.ViewModel.DataSourceWizardViewModel.ConnectionMode;
                if (dataDesignView.ViewModel.DataSourceWizardViewModel.ConnectionType == ConnectionProviderType.WebDataConnector)
                {
                    dataDesignView.ViewModel.DataSourceWizardViewModel.WebDataConnectorViewModel.ContentText = ResourceWrapper.DataSourceWizardWindowUpdateButtonContent;
                }
                DashboardApplication.DataConnection.Views.DataSourceWizard DataSourceWizardWindow = new DashboardApplication.DataConnection.Views.DataSourceWizard();
                // Unlike DataSourceChangeConnectionStringWizard, this path also sets
                // DataSourceName to the source's name.
                dataDesignView.ViewModel.DataSourceWizardViewModel.DataSourceName = db.DataSourceName;
                dataDesignView.ViewModel.DataSourceWizardViewModel.IsClose = false;
                dataDesignView.ViewModel.DataSourceWizardViewModel.IsInEditingMode = true;
                DataSourceWizardWindow.Title = ResourceWrapper.DataConnectionDataSourceWizardHeaderTextEditConnection;
                DataSourceWizardWindow.DataContext = dataDesignView.ViewModel.DataSourceWizardViewModel;
                dataDesignView.ViewModel.DataSourceWizardViewModel.TempDataSourceName = db.DataSourceName;
                DataSourceWizardWindow.SetBinding(DashboardApplication.DataConnection.Views.DataSourceWizard.IsCloseProperty, new Binding("IsClose") { Source = dataDesignView.ViewModel.DataSourceWizardViewModel, Mode = BindingMode.OneWay });
                // For web data connectors, a connector view model is built from the connection
                // parameters and linked to the wizard view model in both directions. When
                // AuthenticationType equals 1, it also gets the update caption.
                if (db.DataEngine.ConnectionType == ConnectionProviderType.WebDataConnector)
                {
                    WebDataConnectorViewModel webdataconnectorviewmodel = GetWebDataConnectorViewModel(db.ConnectionParameters);
                    webdataconnectorviewmodel.DataSourceWizardViewModel = dataDesignView.ViewModel.DataSourceWizardViewModel;
                    if ((webdataconnectorviewmodel.DataSourceWizardViewModel != null) && (webdataconnectorviewmodel.AuthenticationType == 1))
                    {
                        webdataconnectorviewmodel.DataSourceWizardViewModel.ConnectionMode = ResourceWrapper.DataSourceWizardWindowUpdateButtonContent;
                    }
                    dataDesignView.ViewModel.DataSourceWizardViewModel.WebDataConnectorViewModel = webdataconnectorviewmodel;
                    dataDesignView.ViewModel.DataSourceWizardViewModel.WebDataConnectorViewModel.DataSourceWizardViewModel = dataDesignView.ViewModel.DataSourceWizardViewModel;
                }
                // Each wizard gets a new waiting box and a back-reference to its design view
                // model.
                dataDesignView.ViewModel.DataSourceWizardViewModel.WaitingBox = new CustomControls.AlertBox();
                dataDesignView.ViewModel.DataSourceWizardViewModel.dataDesignViewModel = dataDesignView.ViewModel;
                DataSourceWizardWindow.ShowDialog();
                // After the dialog closes, _isClose becomes true only when no update was made;
                // after an update it keeps its previous value.
                if(dataDesignView.ViewModel.DataSourceWizardViewModel.IsUpdate == false)
                    _isClose = true;
            }));
        }


    }

}
