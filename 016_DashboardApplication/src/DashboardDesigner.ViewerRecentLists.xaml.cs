/*
 * Builds the HTML that hosts the dashboard viewer in a browser control, saves dashboards and
 * bookmark widgets through save dialogs, and keeps the recent-report and recent-data-source lists.
 * GetViewer makes sure the dashboard service process is running, then emits a body fragment whose
 * script starts the viewer, and GetHtmlString wraps such a body with script and style tags served
 * from the service URL. SerializeDashboard asks about upgrading older files, writes the report,
 * and then calls UpdateRecentReportList. The recent-list methods mutate lists owned by MainWindow,
 * move the touched entry to the front, and rewrite an XML file under the user's application data
 * folder on every call.
 */
namespace DashboardApplication
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Runtime.ExceptionServices;
    using System.Security.Cryptography;    
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Xml;
    using System.Xml.Serialization;

    using CefSharp;
    using CefSharp.Wpf;

    using DashboardApplication.ChildWindows;
    using DashboardApplication.ChildWindows.UserControls;
    using DashboardApplication.ChildWindows.UserControls.ViewModel;
    using DashboardApplication.CustomControls;
    using DashboardApplication.DesignLayout;
    using DashboardApplication.Localization;
    using DashboardApplication.Modules.Controls;
    using DashboardApplication.ViewModel;
    using DashboardApplication.Views;


    using Microsoft.Win32;

    using Newtonsoft.Json;

    using Prism.Events;

    using Syncfusion.Windows.Shared;

    using DashboardAlertBox = DashboardApplication.CustomControls.AlertBox;


    /// <summary>
    /// designer viewer class
    /// </summary>
    public partial class DashboardDesigner
    {
        #region Javascript Includes

        /// <summary>
        /// Gets the viewer string this needs to be update while any changes made in javascript also
        /// </summary>
        /// <returns>viewer string</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Reviewed")]
        private string GetViewer(bool IsBrowser)
        {
            // preview path
            var viewerPath = EnvironmentFolder + "Preview\\" + PreviewInstanceFolder.Replace("\\", string.Empty);

            XmlDocument document = new XmlDocument();
            document.Load(AppDomain.CurrentDomain.BaseDirectory + "Html\\DashboardService" + "\\" + "ServiceCollection.xml");

            XmlNodeList ServiceUriList = document.GetElementsByTagName("ViewerWcfService");

            // When the service process is not running it is started here. A failed start returns
            // the AlertBoxError resource text instead of HTML, so a caller has to compare the
            // result with that text before using it as markup.
            if (!MainWindowViewModel.IsRunning(App.dashboardServiceProcess))
            {
                if (StartDashboardService() == ResourceWrapper.AlertBoxError)
                {
                    return ResourceWrapper.AlertBoxError;    
                }
            }

             var viewstr =
                    "var browser = ejDashboard.browserInfo();\r\nif (browser != null && browser.name === \"msie\" && parseFloat(browser.version) <= 8.0) {\r\n    var divString = '<div style=\"top:20%;width:575px;margin:0px auto;position:relative;text-align:center\">' +\r\n     '<div style=\"padding:35px 68px 35px 68px;\" class=\"e-dbrd-control-container\">' +\r\n         '<p style=\"font-size:18px;font-weight:bold\">Internet Explorer 8 and Internet Explorer 11 in Enterprise Mode are not supported</p>' +\r\n         '<p style=\"font-size:10px\">Please upgrade to a newer browser if you are using IE8 or turn off Enterprise Mode if you are using IE11 in Enterprise Mode.</p>' +\r\n         '<p style=\"text-align:left;margin-top:20px\">Supported Browsers:</p><div class=\"alert-ie\">' +\r\n         '<div><span><img  src=\"themes/common-images/IE.png\" /></span><p>Internet Explorer 9+</p> </div> ' +\r\n          '<div><span><img  src=\"themes/common-images/Edge.png\"/> </span><p>Microsoft Edge</p></div>' +\r\n          '<div><span><img  src=\"themes/common-images/Firefox.png\" /></span><p>Mozilla Firefox 22+</p></div>' +\r\n          '<div><span><img  src=\"themes/common-images/Chrome.png\" /></span><p>Chrome 17+</p></div>' +\r\n          '<div><span><img  src=\"themes/common-images/Opera.png\" /></span><p>Opera 12+</p></div>' +\r\n          '<div><span><img  src=\"themes/common-images/Safari.png\" /></span><p>Safari 5+</p></div></div></div>'\r\n    var body = document.getElementById(\"dashboard\");\r\n    body.style.backgroundColor = \"white\";\r\n    body.innerHTML = divString;\r\n}\r\n\t\t\telse{";
            // The path is written into a single-quoted script literal, so each backslash is
            // doubled: a path such as C:\a\b appears as C:\\a\\b in the script and is read back as
            // C:\a\b. viewerPath was built with every backslash removed from the preview instance
            // folder name.
            string viewerstr = IsBrowser ? "$('#dashboard').ejDashboardViewer({serviceUrl: '" + DashboardServiceUrl + "', dashboardPath: '"
                + viewerPath.Replace("\\", "\\\\") + "'," + "showTitleInHtmlTitle:true,commentSettings:{enableComment:false},filterParameters:location.search.substr(1)"
                : "$('#dashboard').ejDashboardViewer({serviceUrl: '" + DashboardServiceUrl + "', dashboardPath: '"
                + viewerPath.Replace("\\", "\\\\") + "',showTitleInHtmlTitle:true,commentSettings:{ enableComment:false},filterParameters:location.search.substr(1)";
                Application.Current.Dispatcher.Invoke(() =>
                {
                    if(this.MainWindow.DesignerTab.SelectedUserGroup!=null && this.MainWindow.UserFilters!=null && this.MainWindow.UserFilters.Count > 0)
                    {
                        string rtl = ",setCurrentUser:\"setUserData\"";
                        viewerstr += rtl;
                    }
                });
        // Closes both the options object and the ejDashboardViewer call.
        viewerstr += "})";
               // The final brace closes the else branch opened at the end of viewstr, so the
               // viewer only starts for browsers that pass the check.
               viewerstr = viewstr + viewerstr + "}";
            var sb = new StringBuilder();
            sb.Append("<body style=\"width:100%; height:100%;overflow:hidden\">");
            sb.Append("<div id=\"dashboard\" style=\"width:100%; height:100%;\" />");
            sb.Append("<script type=\"text/javascript\" language=\"javascript\">$(function(e){");
            sb.Append(viewerstr);
            sb.Append("});");
           Application.Current.Dispatcher.Invoke(() =>
           {
                if (this.MainWindow.DesignerTab.SelectedUserGroup!=null && this.MainWindow.UserFilters!=null && this.MainWindow.UserFilters.Count > 0)
                {
                    // Each text value goes through EscapeScriptValue because it sits inside single
                    // quotes, so a name such as O'Neil becomes O\'Neil and does not end the
                    // literal. IsGroup is emitted as the quoted string True or False, not as a
                    // script boolean.
                    string setUserData = "function setUserData(args){ " +
                        "args.data.Id = '"+ EscapeScriptValue(this.MainWindow.DesignerTab.SelectedUserGroup.Name) +"'; " +
                        " args.data.FullName = '"+EscapeScriptValue(this.MainWindow.DesignerTab.SelectedUserGroup.FullName)+"'; " +
                        "args.data.Email = '"+ EscapeScriptValue(this.MainWindow.DesignerTab.SelectedUserGroup.Email)+"'; " +
                        "args.data.UserName = '"+EscapeScriptValue(this.MainWindow.DesignerTab.SelectedUserGroup.UserName)+"';   " +
                        "args.data.IsGroup = '"+this.MainWindow.DesignerTab.SelectedUserGroup.IsGroup.ToString()+"';}";

                    sb.Append(setUserData);
                }
           });
            sb.Append("</script>");
            sb.Append("</body>");
            // The result is only a body element with its script and has no html or head tags
            // around it.
            return sb.ToString();
        }

        /// <summary>
        /// Typical html string generation with serialized string and called method post
        /// </summary>
        /// <param name="bodyString">Json string needs to bind</param>
        /// <param name="jsFiles">Java script collections</param>
        /// <param name="cssFiles">css files</param>
        /// <param name="DashboardServiceUrl">service url</param>
        /// <returns>generated string</returns>
        private static StringBuilder GetHtmlString(string bodyString, IEnumerable<string> jsFiles, IEnumerable<string> cssFiles, string DashboardServiceUrl)
        {
            var sb = new StringBuilder();
            // With a null or empty service URL nothing is appended, and the caller gets an empty
            // builder.
            if (!string.IsNullOrEmpty(DashboardServiceUrl))
            {
                var js = new StringBuilder();
                foreach (var file in jsFiles)
                {
                    // Removing the service file name leaves the folder that holds it, so a URL
                    // ending in DashboardService.svc plus file x.js gives that folder followed by
                    // scripts/x.js.
                    var url = DashboardServiceUrl.Replace("DashboardService.svc", string.Empty);
                    js.Append("<script src=\"" + url + "scripts/" + file + "\"   type=\"text/javascript\"> </script>");
                }

                foreach (var file in cssFiles)
                {
                    var url = DashboardServiceUrl.Replace("DashboardService.svc", string.Empty);
                    // Stylesheet links are gathered in the same builder as the scripts, so all of
                    // them land inside the head, after BeforeHeadHtml and before the closing head
                    // tag.
                    js.Append("<link href=\"" + url + "themes/default-theme/" + file + "\" rel=\"stylesheet\"></link>");
                }
                sb.Append(BeforeHeadHtml);
                sb.Append(js);
                sb.Append("</head>\n");
                // bodyString is inserted unchanged between the closing head tag and the closing
                // html tag.
                sb.Append(bodyString);
                sb.Append("</html>");
            }

            return sb;
        }
        #endregion

        /// <summary>
        /// when save as bookmark is pressed in GUI this function will be called back
        /// </summary>
        public void SaveAsBookmark()
        {
            SaveFileDialog SaveFile = new SaveFileDialog { Filter = this.MainWindow.ResourceHandler.OrganizationName + " " + ResourceWrapper.OpenFileDialogSaveAsBookmarkDashboardWidget + ".sydw)|*.sydw" };

            // The as cast leaves SelectedGadget null when the list selection is not a
            // ContainerItem, which later turns off the file name default and the designer lookup
            // below.
            this.MainWindow.ViewModel.SelectedGadget = this.WidgetContainerProperty.ControlsHolderListbox.SelectedItem as ContainerItem;
            SaveFile.InitialDirectory = this.EnvironmentFolder + "BookMarks" + "\\";
            // A selected label supplies the default file name. Otherwise the selected gadget's
            // display name is used, and with neither the dialog opens without a name.
            if (this.SelectedControl != null && this.SelectedControl is DashboardLabel)
            {
                SaveFile.FileName = (this.SelectedControl as DashboardControl).DisplayName;
            }
            else
            {
                if (this.MainWindow.ViewModel.SelectedGadget != null)
                {
                    SaveFile.FileName = this.MainWindow.ViewModel.SelectedGadget.DisplayName;
                }
            }

            // Picks the designer whose report holds a control with the gadget's name, because the
            // gadget can belong to another open dashboard. It falls back to this designer when no
            // gadget is selected or none matches.
            var dashboarddesigner = this.MainWindow.DashboardDesignerCollection
                .FirstOrDefault(i => this.MainWindow.ViewModel.SelectedGadget != null && i.CurrentDashboardReport.Controls.Any(j => j.Name.Equals(this.MainWindow.ViewModel.SelectedGadget.Name))) ?? this;

            if (SaveFile.ShowDialog().Value)
            {
                // The report written is the one from the designer found above, which need not be
                // this designer's report.
                SaveDashboardReport(SaveFile.FileName, dashboarddesigner.CurrentDashboardReport, false, true);
            }
        }

        /// <summary>
        /// to save the serialized string to a file
        /// </summary>
        /// <param name="isSave">to indicate the save is true / save OR false ! SaveAs</param>
        /// <param name="dashboardReport">Dashboard report</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        internal void SerializeDashboard(bool isSave, DashboardReport dashboardReport)
        {
            // For files flagged as older, the user must agree to upgrade first. Answering No
            // returns before anything is written.
            if (isOlderVersion)
            {
                if (!UpgradeDecision())
                {
                    return;
                }
            }
                

            try
            {
                if (isSave)
                {
                    // Save prompts for a location when the report has no path yet or its path lies
                    // under this environment's DashboardReports folder. Otherwise it writes in
                    // place without a dialog.
                    if (String.IsNullOrEmpty(dashboardReport.FilePath) || dashboardReport.FilePath.Contains(this.EnvironmentFolder + FileAndDirectoryConstants.DashboardReports))
                    {
                        SaveFileDialog saveFile = new SaveFileDialog() { Filter = this.MainWindow.ResourceHandler.OrganizationName + " " + ResourceWrapper.OpenFileDialogReportFilterDashboard + ".sydx)|*.sydx" };
                        saveFile.FileName = dashboardReport.DashboardDisplayName;
                        if (saveFile.ShowDialog().Value)
                        {
                            // Every open designer's report gets the same path, so all dashboards
                            // in the package are kept together in one file.
                            this.MainWindow.DashboardDesignerCollection.ToList().ForEach(i => i.CurrentDashboardReport.FilePath = saveFile.FileName);

                            this.MainWindow.OverAllFilePath = saveFile.FileName;

                            // The package name is the file name without its extension, for example
                            // Sales.sydx gives Sales.
                            this.MainWindow.PackageName = Path.GetFileNameWithoutExtension(saveFile.FileName);
                        }
                        else
                        {
                            
                            return;
                        }
                    }

                    SaveDashboardReport(dashboardReport.FilePath, dashboardReport);
                    // Dirty flags are cleared on every designer only after the write returns, so a
                    // throwing save leaves them set.
                    this.MainWindow.DashboardDesignerCollection.ToList().ForEach(i => i.CurrentDashboardReport.ResetIsDirty());
                }
                else
                {
                    // Save As always prompts. Unlike Save, it writes the file before it updates
                    // the designers' paths.
                    SaveFileDialog saveFile = new SaveFileDialog() { Filter = this.MainWindow.ResourceHandler.OrganizationName + " " + ResourceWrapper.OpenFileDialogReportFilterDashboard + ".sydx)|*.sydx" };

                    if (saveFile.ShowDialog().Value)
                    {
                        SaveDashboardReport(saveFile.FileName, dashboardReport);

                        this.MainWindow.DashboardDesignerCollection.ToList().ForEach(i => i.CurrentDashboardReport.FilePath = saveFile.FileName);
                        this.MainWindow.PackageName = Path.GetFileNameWithoutExtension(saveFile.FileName);
                        this.MainWindow.DashboardDesigner.DesignPanel.DashboardTitle = dashboardReport.DashboardDisplayName;
                        this.MainWindow.DashboardDesignerCollection.ToList().ForEach(i => i.CurrentDashboardReport.ResetIsDirty());
                    }
                    else
                    {
                        return;
                    }
                }

                // This is reached only after a save, since a cancelled dialog in either branch
                // returns early.
                this.MainWindow.resultWhileSaving = MessageBoxResult.Yes;


                // Sets MainWindow.DashboardDesigner to the designer whose display name matches the
                // container's selected dashboard, when one exists.
                if (!string.IsNullOrEmpty(this.DashboardContainer.SelectedDashboard))
                {
                    if (this.MainWindow.DashboardDesignerCollection.Any(i => i.CurrentDashboardReport.DashboardDisplayName.Equals(this.DashboardContainer.SelectedDashboard)))
                    {
                        this.MainWindow.DashboardDesigner = this.MainWindow.DashboardDesignerCollection.FirstOrDefault(i => i.CurrentDashboardReport.DashboardDisplayName == this.DashboardContainer.SelectedDashboard);
                    }
                }

                // The recent list is only updated when both a package name and a file path are
                // known.
                if (this.MainWindow.PackageName != null && dashboardReport.FilePath != null)
                    UpdateRecentReportList(this.MainWindow.PackageName, dashboardReport.FilePath, dashboardReport.Id);
            }
            catch (Exception e)
            {
                // Any failure is logged and shown in an alert, and the exception does not reach
                // the caller.
                ExceptionLog.WriteExceptionLog(e, null, "SerializeDashboard");
                DashboardAlertBox.Show(e, MainWindow.GetExceptionMessage(e), MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Update recentlyAccessed reports.
        /// </summary>
        /// <param name="reportName">report name</param>
        /// <param name="reportPath">report path</param>
        /// <param name="id">unique report id</param>
        public void UpdateRecentReportList(string reportName, string reportPath, Guid id)
        {
            // The list is stored as RecentReportPath.xml under the roaming application data
            // folder, and each call overwrites the whole file.
            string filepath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
                              FileAndDirectoryConstants.DashboardDesigner + "RecentReportPath.xml";
           
            List<RecentReport> reportList = new List<RecentReport>();
            // The empty list only supplies the List<RecentReport> type for the serializer.
            XmlSerializer dataListSerializer = new XmlSerializer(reportList.GetType());
            RecentReport recentReport;

            string reportMergedPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
                                      FileAndDirectoryConstants.SyncfusionDashboard + "App_" + this.MainWindow.InstanceGuid + "\\" +
                                      FileAndDirectoryConstants.DashboardReports + reportName + ".sydx";

            // A path equal to this app instance's merged report file marks a server report. That
            // entry keeps the report Id and shows the current user's server in its tooltip, while
            // local entries get neither.
            if (reportPath == reportMergedPath)
            {
                recentReport = new RecentReport { ReportName = reportName, ReportPath = reportPath, IsLocal = false, Id = id, ToolTip = reportName + " ["+ this.MainWindow.UserInfoViewModel.CurrentUser.Server + "]" };
            }
            else
            {
                recentReport = new RecentReport { ReportName = reportName, ReportPath = reportPath, IsLocal = true, ToolTip = reportName };
            }
            

            if (this.MainWindow.RecentReportList != null && this.MainWindow.RecentReportList.Count > 0)
            {
                // An existing entry with the same path is removed so the report moves to the front
                // instead of appearing twice.
                if (this.MainWindow.RecentReportList.Any(i => i.ReportPath != null && i.ReportPath.Equals(reportPath)))
                {
                    var index = this.MainWindow.RecentReportList.FindIndex(i => i.ReportPath != null && i.ReportPath.Equals(reportPath));
                    this.MainWindow.RecentReportList.RemoveAt(index);
                }

                // When the list is at the limit, the entry at index limit minus one is dropped.
                // With a limit of 10 and 10 entries, the last entry is removed and the insert
                // below brings the count back to 10.
                if (this.MainWindow.RecentReportList.Count >= recentReportCount_Max)
                {
                    this.MainWindow.RecentReportList.RemoveAt(recentReportCount_Max - 1);
                }

                this.MainWindow.RecentReportList.Insert(0, recentReport);
            }
            else
            {
                // The first entry also enables the recent-reports menu item and starts a new list.
                this.MainWindow.RecentReportMenuItem.IsEnabled = true;
                this.MainWindow.RecentReportList = new List<RecentReport>();
                this.MainWindow.RecentReportList.Add(recentReport);
            }

            using (StreamWriter textWriter = new StreamWriter(filepath))
            {
                dataListSerializer.Serialize(textWriter, this.MainWindow.RecentReportList);
            }

            // Refreshes the menu from MainWindow.RecentReportList after the file has been written.
            this.MainWindow.RefreshRecentReportList();
        }

        /// <summary>
        /// Update recentlyAccessed reports.
        /// </summary>
        public void UpdateRecentDataSourceList(string dataSourceName, string dataSourcePath, Guid id, bool isFromServer)
        {
            string dataSourcesPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
                                            FileAndDirectoryConstants.SyncfusionDataSources;
            // The folder is created first so that the StreamWriter below can open the file in it.
            if (!Directory.Exists(dataSourcesPath))
            {
                Directory.CreateDirectory(dataSourcesPath);
            }

            string filepath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
                          FileAndDirectoryConstants.SyncfusionDataSources + "RecentDataSources.xml";
            List<DataCollection> recentDataSourceList = new List<DataCollection>();
            XmlSerializer dataListSerializer = new XmlSerializer(recentDataSourceList.GetType());
            DataCollection recentDataSource;

            // A new entry always starts unchecked and records whether the data source came from a
            // server.
            recentDataSource = new DataCollection { DataSourceName = dataSourceName, DataSourcePath = dataSourcePath, 
                                                    IsChecked = false, Id = id, IsFromServer = isFromServer };

            if (this.MainWindow.RecentDataSourceList != null && this.MainWindow.RecentDataSourceList.Count > 0)
            {
                // Entries are matched by path alone, so a data source saved again under the same
                // path moves to the front with its new name and Id.
                if (this.MainWindow.RecentDataSourceList.Any(i => i.DataSourcePath.Equals(dataSourcePath)))
                {
                    var index = this.MainWindow.RecentDataSourceList.FindIndex(i => i.DataSourcePath.Equals(dataSourcePath));
                    this.MainWindow.RecentDataSourceList.RemoveAt(index);
                }

                // The data source list shares the report list's size limit and trimming rule.
                if (this.MainWindow.RecentDataSourceList.Count >= recentReportCount_Max)
                {
                    this.MainWindow.RecentDataSourceList.RemoveAt(recentReportCount_Max - 1);
                }

                this.MainWindow.RecentDataSourceList.Insert(0, recentDataSource);
            }
            else
            {
                this.MainWindow.RecentDataSourceList = new List<DataCollection>();
                this.MainWindow.RecentDataSourceList.Add(recentDataSource);
            }

            using (StreamWriter textWriter = new StreamWriter(filepath))
            {
                dataListSerializer.Serialize(textWriter, this.MainWindow.RecentDataSourceList);
            }
        }

        /// <summary>
        /// Remove recentlyAccessed data sources
        /// </summary>
        public void RemoveRecentDataSourceList(string dataSourceName, string dataSourcePath)
        {
            string dataSourcesPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
                                            FileAndDirectoryConstants.SyncfusionDataSources;
            // When the folder does not exist, nothing is removed and no file is written.
            if (Directory.Exists(dataSourcesPath))
            {
                string filepath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
                          FileAndDirectoryConstants.SyncfusionDataSources + "RecentDataSources.xml";
                List<DataCollection> recentDataSourceList = new List<DataCollection>();
                XmlSerializer dataListSerializer = new XmlSerializer(recentDataSourceList.GetType());

                if (this.MainWindow.RecentDataSourceList != null && this.MainWindow.RecentDataSourceList.Count > 0)
                {
                    if (this.MainWindow.RecentDataSourceList.Any(i => i.DataSourcePath.Equals(dataSourcePath)))
                    {
                        var index = this.MainWindow.RecentDataSourceList.FindIndex(i => i.DataSourcePath.Equals(dataSourcePath));
                        this.MainWindow.RecentDataSourceList.RemoveAt(index);
                    }
                }

                // The file is rewritten even when no entry matched.
                using (StreamWriter textWriter = new StreamWriter(filepath))
                {
                    dataListSerializer.Serialize(textWriter, this.MainWindow.RecentDataSourceList);
                }
            }
        }
        

        /// <summary>
        /// To show the upgrade decision pop up
        /// </summary>
        private bool UpgradeDecision()
        {
            // Only an explicit No declines. Any other answer accepts the upgrade and clears
            // isOlderVersion, so later saves of this dashboard no longer ask.
            if (DashboardAlertBox.Show(ResourceWrapper.AlertBoxUpgradeDecisionOnSaving, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.None, MessageBoxOptions.None) == MessageBoxResult.No)
            {
                return false;
            }
            this.isOlderVersion = false;
            return true;
        }

        /// <summary>
        /// Prepares a value for a single-quoted script string literal.
        /// </summary>
        internal static string EscapeScriptValue(string value)
        {
            // Backslashes must be doubled before quotes are escaped, or the backslash added in
            // front of a quote would be doubled too: a'b\c becomes a\'b\\c. A null value stays
            // null, and concatenating it adds nothing to the script.
            return value == null ? null : value.Replace("\\", "\\\\").Replace("'", "\\'");
        }
    }
}
