/*
 * Downloads the dashboard selected in the server explorer and opens it in the designer. On click
 * it first clears the main window's designer state: every open dashboard, the name lists,
 * controls, filters, parameters, refresh settings and import flags. A BackgroundWorker then
 * fetches the item's bytes and writes them as a .sydx file in a reports folder under application
 * data. The completion handler adds a fresh dashboard and loads that file on success, or shows the
 * error in an alert box. The explorer's view model is marked to close as soon as the worker
 * starts.
 */
using System;
using System.Windows;
using System.Windows.Interactivity;
using System.Windows.Controls;
using DashboardApplication.DataConnection.Views;
using DashboardApplication.DesignLayout;
using System.ComponentModel;
using DashboardApplication.CustomControls;
using Syncfusion.DashboardDesigner.Security.Model;
using DashboardApplication.PublishHelpers;
using DashboardApplication.Localization;
using System.IO;

namespace DashboardApplication.Actions
{
    internal class DownloadClickAction : TargetedTriggerAction<DashboardServerExplorer>
    {
        /// <summary>
        /// Reassigned on every invoke from Application.Current.MainWindow, which must be a
        /// MainWindow for the members used below.
        /// </summary>
        public MainWindow mainWindow { get; set; }
        protected override void Invoke(object parameter)
        {

            DashboardServerExplorer dashboardServerExplorer = ResizingAdorner.FindParent<DashboardServerExplorer>((parameter as RoutedEventArgs).OriginalSource as Button);
            mainWindow = Application.Current.MainWindow as MainWindow;
            // Built by plain concatenation, so separators come only from
            // FileAndDirectoryConstants.SyncfusionDashboard and the trailing backslash. The folder
            // name includes mainWindow.InstanceGuid after "App_".
            string EnvironmentFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard + "App_" + mainWindow.InstanceGuid + "\\";
            
                 BackgroundWorker worker = new BackgroundWorker();
                 // Created busy with the abort button hidden. Only the completion handler clears
                 // IsBusy.
                 AlertBox importAlertBox = new AlertBox
                                      {
                                          AbortButton = { Visibility = Visibility.Collapsed },
                                          IsBusy = true,
                                          WaitingText = ResourceWrapper.WaitingIndicatorSubtitleImportDashboard,
                                          WaitingHeaderText = ResourceWrapper.WaitingIndicatorTitleImportDashboard
                                      };

            // Read on the UI thread before the worker starts. When no row is selected this is
            // null, DoWork sets no result, and the completion handler neither loads nor reports
            // anything.
            var eventArgs = dashboardServerExplorer.GridUnderlyingDataControl.SelectedItem as ApiItemDetail;
            // Shared by both lambdas. DoWork writes it and RunWorkerCompleted reads it, and the
            // completion handler only runs after DoWork finishes.
            string reportFilePath = null;

              //clearing the existing dashboard
               while (mainWindow.DashboardDesignerCollection.Count > 0)
               {
                    // The loop ends only when DashboardDesignerCollection is empty, so each
                    // RemoveDashboard call has to take one entry out.
                    mainWindow.RemoveDashboard();
               }
               mainWindow._addedDashboardNames.Clear();
               DashboardDesigner._addedControlNames.Clear();
               if (mainWindow.dashboardDisplayNames != null)
               {
                    mainWindow.dashboardDisplayNames.Clear();
               }             
               mainWindow.DesignerTab.Items.Clear();
               mainWindow.TotalControls.Clear();
               mainWindow.UnloadedLayoutCollection.Clear();
               mainWindow.UserFilters.Clear();
               mainWindow.ViewModel.DynamicParameters.Clear();
               mainWindow.ViewModel.DynamicQueryParameters.Clear();
               if (mainWindow.DashboardRefreshSettings != null)
               {
                    mainWindow.DashboardRefreshSettings.Clear();
               }

               // Every import and open flag is reset before the download, so the LoadReport call
               // that follows starts from a cleared state.
               mainWindow.isImportDashboard = false;
               mainWindow.IsImportFromServer = false;
               mainWindow.IsImportedWidget = false;
               mainWindow.isImportDashboardUsingOpen = false;
               mainWindow.isAlreadyOpened = false;
               mainWindow.OverAllFilePath = null;

                  worker.DoWork += (obje, args) =>
                      {
                          if (eventArgs != null)
                          {                                 
                                  // The path is checked before downloading. A name that leaves the
                                  // reports folder throws here, and the exception reaches the
                                  // completion handler as args.Error.
                                  reportFilePath = GetReportFilePath(EnvironmentFolder + FileAndDirectoryConstants.DashboardReports, eventArgs.Name);
                                  ItemResponse itemResponse = DashboardServerUtilities.DownloadItem(eventArgs.Id, PublishType.Dashboard, null);
                                  // The folder is created only after the download returns, so a
                                  // failed download leaves no new folder.
                                  if (!Directory.Exists(EnvironmentFolder + FileAndDirectoryConstants.DashboardReports))
                                      {
                                          Directory.CreateDirectory(EnvironmentFolder + FileAndDirectoryConstants.DashboardReports);
                                      }
                                      // WriteAllBytes overwrites any earlier download saved under
                                      // the same dashboard name.
                                      File.WriteAllBytes(reportFilePath, itemResponse.FileContent);
                                  // Set only when every step above completed without throwing.
                                  args.Result = true;
                          }
                      };
                  worker.RunWorkerCompleted += (obje, args) =>
                      {
                          try
                          {
                              // RunWorkerCompleted runs on the thread that called RunWorkerAsync,
                              // here the UI thread, so window members can be touched. Only a true
                              // result loads the file; a missing result with no error does
                              // nothing.
                              if (args.Error == null && args.Result is bool && (bool) args.Result)
                              {
                                  mainWindow.AddDashboard(false);
                                  mainWindow.LoadReport(reportFilePath);
                              }
                              else if (args.Error != null)
                              {
                                  AlertBox.Show(args.Error, MessageBoxImage.Error);
                              }
                          }
                          finally
                          {
                              // Inside finally, so the busy indicator clears even when
                              // AddDashboard or LoadReport throws.
                              importAlertBox.IsBusy = false;
                          }
                      };
                  worker.RunWorkerAsync(this);

            // Set right after the worker starts, without waiting for the download to finish.
            dashboardServerExplorer.ViewModel.IsClose = true;
        }

        /// <summary>
        /// Joins reportsFolder, name and ".sydx", normalises both paths, and rejects any result
        /// outside the folder. For example, folder "C:\R\" with name "..\x" resolves to
        /// "C:\x.sydx". That does not start with "C:\R\", so it throws. reportsFolder needs a
        /// trailing separator for the join to land inside it.
        /// </summary>
        private static string GetReportFilePath(string reportsFolder, string name)
        {
            string folderPath = Path.GetFullPath(reportsFolder);
            // The trailing separator stops a sibling such as "C:\R2\..." from passing the prefix
            // test for "C:\R".
            if (!folderPath.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
            {
                folderPath += Path.DirectorySeparatorChar;
            }
            string filePath = Path.GetFullPath(reportsFolder + name + ".sydx");
            // Compared case-insensitively, since Windows paths differing only in case name the
            // same file.
            if (!filePath.StartsWith(folderPath, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException("Invalid dashboard name: " + name);
            }
            return filePath;
        }
    }

    
}
