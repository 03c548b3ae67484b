/*
 * Loads a set of saved dashboards into designer tabs, one per setting, while a busy alert box is
 * shown. For each setting it finds the matching layout and file, adds a designer, and loads the
 * layout under the shared cancellation token. It then polls through the dispatcher until no widget
 * is still rendering, and finally settles the dashboard's display name and import identity. The
 * alert's Abort button cancels the token. During an import, Abort also removes the dashboards
 * whose display names are not in prevDashboardCollection. The file also declares move operations
 * for container items and an automation peer that exposes no children.
 */
#region Namespace
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Threading;
using DashboardApplication.CustomControls;
using DashboardApplication.Localization;
using DashboardApplication.Modules.Controls;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.Dashboard;
using Syncfusion.Windows.Shared;
#endregion

namespace DashboardApplication
{
    #region MainWindow
    /// <summary>
    /// Interaction logic for MainWindow.xaml.
    /// </summary>
    public partial class MainWindow : ChromelessWindow, IDisposable
    {
        /// <summary>
        /// Move operations for the items of the dashboard container.
        /// </summary>
        public enum DashboardContainerItemMoveOperations
        {
            MoveUp = 0,
            MoveDown = 1,
            MovetoBeginning = 2,
            MovetoEnd = 3
        }

        /// <summary>
        /// Despite its name, the method runs synchronously: every step, including the wait for
        /// widgets, finishes before the next setting starts. A cancellation check after each stage
        /// returns at once and leaves the remaining settings unloaded.
        /// </summary>
        private void LoadWidgetsAsync(SettingsWithTitle settingsWithTitle) // Load the DashboardLayout
        {
            foreach (Settings setting in settingsWithTitle.SettingCollection)
            {
                // Layout ids use underscores where the Guid text has hyphens. So
                // 0f8fad5b-d9cb-469f-a165-70867728950e is looked up as
                // 0f8fad5b_d9cb_469f_a165_70867728950e, and no match gives a null layout.
                DashboardLayout dashboardLayout =
                    this.serializableParameter.DashboardLayouts.FirstOrDefault(i => i.DashboardId.Equals(setting.Id.ToString().Replace("-", "_")));
                // Takes the first file whose path contains the dashboard name as a substring. When
                // none does, FindIndex returns -1 and the indexing that follows receives that
                // value.
                int index = dashboardFiles.FindIndex(i => i.Contains(setting.DashboardName));
                string filePath = dashboardFiles[index];
                IsReportLoaded = false;
                // An alert that is already busy is reused, so one indicator spans all settings;
                // otherwise a fresh busy alert is created.
                if (this.AlertBox == null || !this.AlertBox.IsBusy)
                    this.AlertBox = new AlertBox { IsBusy = true };
                this.AlertBox.WaitingText = ResourceWrapper.WaitingIndicatorSubtitleLoadingDashboard;
                this.AlertBox.WaitingHeaderText = ResourceWrapper.WaitingIndicatorTitleReportLoading;
                // On abort the token is cancelled. During an import, each designer whose display
                // name is not in prevDashboardCollection also loses its display-name entry, its
                // designer and its tab.
                this.AlertBox.AbortButton.Click += (obj, arg) =>
                    {
                        source.Cancel();
                        if (this.isImportDashboard)
                        {
                            for (int i = 0; i < DashboardDesignerCollection.Count; i++)
                            {
                                var designer = DashboardDesignerCollection[i];
                                if (!prevDashboardCollection.Any(j => j == designer.CurrentDashboardReport.DashboardDisplayName))
                                {
                                    var tabItem =
                                        DesignerTab.Items.Cast<DesignerTabItem>()
                                            .FirstOrDefault(
                                                j => j.Header.ToString().Equals(designer.CurrentDashboardReport.DashboardDisplayName));
                                    if (this.dashboardDisplayNames.Values.Contains(designer.CurrentDashboardReport.DashboardDisplayName))
                                    {
                                        var name = this.dashboardDisplayNames.First(j => j.Value.Equals(designer.CurrentDashboardReport.DashboardDisplayName)).Key;
                                        this.dashboardDisplayNames.Remove(name);
                                    }
                                    this.DeleteDashboard(designer);
                                    if (tabItem != null)
                                    {
                                        this.DesignerTab.Items.Remove(tabItem);
                                        tabItem = null;
                                    }
                                    // Steps the index back so the next designer is not skipped
                                    // when DeleteDashboard shifts the collection down.
                                    i--;
                                }
                            }
                            this.UpdateDashboardCollection();
                        }
                        this.isImportDashboard = false;
                    };

                if (source.Token.IsCancellationRequested)
                    return;

                // To add a designer
                this.AddDashboard(true);
                // Maps the new designer's dashboard name to its file path. The entry is removed
                // again at the end unless the designer is only partially loaded.
                this.dashboardReports.Add(this.DashboardDesigner.CurrentDashboardReport.DashboardName, filePath);
                if (this.tempCurrentDashboardDesinger != null)
                {
                    // Carries the service URL and guid from the temporary designer over to the
                    // newly added one.
                    var dashboardServiceUrl = this.tempCurrentDashboardDesinger.DashboardServiceUrl;
                    var designerGuid = this.tempCurrentDashboardDesinger.designerGuid;
                    this.DashboardDesigner.DashboardServiceUrl = dashboardServiceUrl;
                    this.DashboardDesigner.designerGuid = designerGuid;
                }
                // Starts as the setting's Id; an import may replace it below with a Guid taken
                // from the title settings.
                this.DashboardDesigner.CurrentDashboardReport.ImportedDashboardOldGuid = setting.Id;
                this.dashboardLayout = dashboardLayout;

                // Uses the same token the Abort handler cancels, so a cancel during loading is
                // caught by the check right after.
                this.LoadDashboardLayoutFromStream(setting, this.serializableParameter, this.dashboardLayout, this.source.Token);

                if (source.Token.IsCancellationRequested)
                    return;

                this.ReplaceOldPropertiesValuesToNewProperties(this.dashboardLayout);
                // Polls until a pass finds no widget still rendering. Each pass runs on the
                // dispatcher at Loaded priority and looks only at the first rendering data widget
                // outside the filter area. It refreshes that widget unless it is the only one
                // left. For example, with three widgets rendering, the first is refreshed; once
                // one remains, passes just wait for it to finish. The loop does not check the
                // token.
                do
                {
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Loaded, new Action(() =>
                    {
                        bool isWidgetRendered = false;
                        foreach (var item in this.DashboardDesigner.CurrentDashboardReport.AddedControls.Values)
                        {
                            var dataControl = item as DashboardDataControl;
                            if (dataControl != null && !dataControl.IsInFilterArea)
                            {
                                if (dataControl.LoadingIndicator != null && dataControl.isWidgetRendering)
                                {
                                    isWidgetRendered = true;
                                    int widgetCount = 0;
                                    foreach (FrameworkElement value in this.DashboardDesigner.CurrentDashboardReport.AddedControls.Values)
                                    {
                                        var item1 = value as DashboardDataControl;
                                        if (item1 != null && !item1.IsInFilterArea && item1.isWidgetRendering)
                                            widgetCount++;
                                    }
                                    if (widgetCount == 1)
                                        break;
                                    dataControl.Refresh();
                                    break;
                                }
                            }
                        }
                        if (!isWidgetRendered)
                        {
                            // Clearing busy and setting IsReportLoaded inside the dispatched
                            // action is what ends the do-while.
                            this.AlertBox.IsBusy = false;
                            this.IsReportLoaded = true;
                            Console.WriteLine("From main window");
                        }
                    }));
                } while (!IsReportLoaded); // To check whether all widgets have been loaded

                this.DesignerTab.DashboardContainer.DashboardCollection.Clear();
                if (source.Token.IsCancellationRequested)
                    return;

                if (this.isImportDashboard)
                {
                    this.DashboardDesigner.ImportedDashboardFilePath = zipFilePath;
                    // new Guid() is Guid.Empty and serves only as the out target.
                    Guid importedTitleReportGuid = new Guid();
                    // A title containing Dashboard_ can supply the old Guid. Its DashboardName has
                    // its first recentDashboardMaximum characters dropped and its underscores
                    // turned into hyphens; if that parses as a Guid, it replaces the setting Id.
                    // Remove throws if the name is shorter than that count.
                    var titleSetting = settingsWithTitle.TitleDescriptionCollection.FirstOrDefault(i => i.Title == this.DashboardDesigner.CurrentDashboardReport.DashboardDisplayName);
                    if (titleSetting != null && titleSetting.Title.Contains("Dashboard_") && Guid.TryParse(titleSetting.DashboardName.Remove(0, recentDashboardMaximum).Replace('_', '-'), out importedTitleReportGuid))
                    {
                        this.DashboardDesigner.CurrentDashboardReport.ImportedDashboardOldGuid = importedTitleReportGuid;
                    }
                }
                // A clashing display name gets an _Imported suffix from
                // UpdateDuplicateDashboardName. Any entry under this dashboard's name is removed
                // so the Add below does not collide.
                if (this.dashboardDisplayNames.Values.Contains(this.DashboardDesigner.CurrentDashboardReport.DashboardDisplayName))
                {
                    this.DashboardDesigner.CurrentDashboardReport.DashboardDisplayName = this.UpdateDuplicateDashboardName(this.DashboardDesigner.CurrentDashboardReport.DashboardDisplayName, "_Imported");
                    this.dashboardDisplayNames.Remove(this.DashboardDesigner.CurrentDashboardReport.DashboardName);
                }
                this.dashboardDisplayNames.Add(this.DashboardDesigner.CurrentDashboardReport.DashboardName, this.DashboardDesigner.CurrentDashboardReport.DashboardDisplayName);
                this.UpdateDashboardCollection();
                if (!this.DashboardDesigner.isPartiallyLoaded)
                    this.dashboardReports.Remove(this.DashboardDesigner.CurrentDashboardReport.DashboardName);
            }
        }
    }
    #endregion

    #region FakeWindowsPeer
    /// <summary>
    /// FakeWindowsPeer class.
    /// </summary>
    public class FakeWindowsPeer : WindowAutomationPeer
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="FakeWindowsPeer"/> class.
        /// </summary>
        /// <param name="window">Pass window instance.</param>
        public FakeWindowsPeer(Window window)
            : base(window)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Get children action.
        /// </summary>
        /// <returns>The list of automation peers.</returns>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        protected override System.Collections.Generic.List<AutomationPeer> GetChildrenCore()
        {
            // Returning null reports no child automation peers, so UI Automation does not walk the
            // window's contents.
            return null;
        }
        #endregion
    }
    #endregion
}
