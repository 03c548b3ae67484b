/*
 * Handles the main window's response to designer tab switches, along with a few menu and startup
 * actions. When the active tab changes, it chooses which open dashboard designer becomes current,
 * refreshes widgets whose data source was edited, and, on a designer's first visit, loads that
 * dashboard's layout from the temporary settings. It also toggles the close-tab menu item and the
 * tab busy indicator, discards pending data-source edits, refits the canvas and zoom text, and
 * runs preview and quit. DecryptDesignerArgument turns an encrypted launch argument into log-on
 * settings plus an item to download, either at once or after a log-on dialog queued on the
 * dispatcher. The members share window state: the current DashboardDesigner,
 * DashboardDesignerCollection, IsReportLoaded and IsAlreadyLogin.
 */
#region NameSpace

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Threading;

using DashboardApplication.ChildWindows.Views;
using DashboardApplication.CustomControls;
using DashboardApplication.DataConnection;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.DesignerLogManager;
using DashboardApplication.DesignLayout;
using DashboardApplication.Helpers;
using DashboardApplication.Localization;
using DashboardApplication.Modules.Controls;
using DashboardApplication.ViewModel;
using DashboardApplication.Views;

using Microsoft.AnalysisServices.AdomdClient;

using Newtonsoft.Json;

using Prism;

using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Serialization;
using Syncfusion.DashboardDesigner.Security.Model;
using Syncfusion.Server.Base.Encryption;
using Syncfusion.Windows;
using Syncfusion.Windows.Shared;

using Point = System.Windows.Point;
using Size = System.Windows.Size;

using Syncfusion.Dashboard.Serialization.Miscellaneous.Organizer;
using Syncfusion.Dashboard.Base.Serialization.Dashboard;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.DashboardDesigner.Security;
using ItemType = Syncfusion.DashboardDesigner.Security.Model.ItemType;
#endregion

namespace DashboardApplication
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {
        #region New Development

        /// <summary>
        /// This method refreshes the widgets when the data source has any modifications.
        /// </summary>
        /// <param name="e">Selection Changed Event Args</param>
        /// <param name="removedTabItem"> Gets the designertabitem which is removed</param>
        /// <param name="addedTabItem"> Gets the designertabitem which is added</param>
        private void RefreshWidgetsBasedOnDataSourceChanges(SelectionChangedEventArgs e, DesignerTabItem removedTabItem, DesignerTabItem addedTabItem)
        {
            // Every designer in DashboardDesignerCollection is examined, not only the current one,
            // so widgets are refreshed in any designer whose data design view holds a registered
            // data source.
            foreach (var DashboardDesigner in DashboardDesignerCollection)
            {
                if (DashboardDesigner.DataDesignView != null)
                {
                    // The newly selected tab is read from the DesignerTab that raised the event;
                    // it is the same for every pass of the loop.
                    DesignerTabItem designerTabItem = (e.OriginalSource as DesignerTab).SelectedItem as DesignerTabItem;
                    // A designer is skipped entirely unless its view model names a data source
                    // that is registered in the shared RdbDictionary.
                    if (DashboardDesigner.DataDesignView.ViewModel != null && designerTabItem != null && !string.IsNullOrEmpty(DashboardDesigner.DataDesignView.ViewModel.DataSourceName) && DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.ContainsKey(DashboardDesigner.DataDesignView.ViewModel.DataSourceName))
                    {
                        // Finish is switched off for each qualifying designer before the tab-type
                        // branches below run, whichever branch is taken.
                        DashboardDesigner.DataDesignView.ViewModel.EnableFinish = false;
                        // If a control tab is shown but its parent tab control has no selected
                        // control, one is taken from the added tab's content. This must come
                        // before the next condition, which requires SelectedControl to be
                        // non-null.
                        if (designerTabItem.ContentType == DesignerTabItemType.Control && designerTabItem.ParentTabControl.SelectedControl == null && addedTabItem != null)
                        {
                            designerTabItem.ParentTabControl.SelectedControl = (addedTabItem.Content as ControlDesigner).Control as DashboardDataControl;
                        }
                        if (designerTabItem.ContentType == DesignerTabItemType.Control && DashboardDesigner.DataDesignView.ViewModel.DataEngine != null && DashboardDesigner.DataDesignView.ViewModel.CurrentDashboardReport != null && designerTabItem.ParentTabControl.SelectedControl != null && addedTabItem != null)
                        {
                            // The widget comes from the added tab rather than from
                            // SelectedControl; its Tag string names the relational report to look
                            // up.
                            DashboardDataControl dataControl = (addedTabItem.Content as ControlDesigner).Control as DashboardDataControl;
                            RelationalReport relationalReport = DashboardDesigner.DataDesignView.ViewModel.CurrentDashboardReport.Reports.FindReportByName(Convert.ToString(dataControl.Tag.ToString(), CultureInfo.InvariantCulture));
                            // Item1 of the blending helper lists every data source the report
                            // draws from; a count above one marks a blended widget.
                            List<string> datasources = DataDesignViewModel.GetBlendingDataSourcesAndSchemas(relationalReport).Item1;
                            // The widget qualifies only if the edited data source is one of its
                            // blended sources or is the report's own source. For example, an
                            // edited source "Sales" qualifies a report whose list is "Sales" and
                            // "Stock".
                            if (dataControl != null && dataControl.DataEngine != null && relationalReport != null && (datasources.Any(i => i == DashboardDesigner.DataDesignView.ViewModel.DataSourceName) || relationalReport.DataSourceName.Equals(DashboardDesigner.DataDesignView.ViewModel.DataSourceName)))
                            {
                                // The custom-widget flag is recorded on the report before any of
                                // the refresh calls below read it.
                                relationalReport.IsCustomWidget = dataControl is DashboardCustomWidget;

                                bool schemaModified;
                                bool isDataTypeModified;
                                // Only this flag gets a default, because the OleDb branch never
                                // checks fiscal dates; there it stays false.
                                bool isFiscalDateModified = false;
                                bool isEditedDataSourceName;
                                // In query mode, the query-mode reports for this widget are
                                // checked before the schema comparisons run.
                                if (DashboardDesigner.DataDesignView.ViewModel.DataEngine.IsQueryMode)
                                {
                                    DashboardDesigner.DataDesignView.ViewModel.CheckQueryModeReports(dataControl);
                                }
                                // OleDb connections use the Ssas comparison methods and all other
                                // providers use the relational ones. In both branches a removed
                                // expression counts as a schema change.
                                if (dataControl.DataEngine.ConnectionType != ConnectionProviderType.OleDb)
                                {
                                    schemaModified = relationalReport.IsExpressionRemoved || DashboardDesigner.DataDesignView.ViewModel.CheckSchemaModified(relationalReport);
                                    isDataTypeModified = DashboardDesigner.DataDesignView.ViewModel.CheckDataTypeModified(relationalReport);
                                    isFiscalDateModified = DashboardDesigner.DataDesignView.ViewModel.CheckFiscalDateModified(relationalReport);
                                    // This is true only when the window's list of edited data
                                    // source names exists and contains this widget's data source
                                    // name; a null list means nothing was edited.
                                    isEditedDataSourceName = ViewModel.EditedDataSourceNames != null && ViewModel.EditedDataSourceNames.Contains(dataControl.DataEngine.DataSourceName);
                                }
                                else
                                {
                                    schemaModified = relationalReport.IsExpressionRemoved || DashboardDesigner.DataDesignView.ViewModel.CheckSsasSchemaModified(relationalReport);
                                    isDataTypeModified = DashboardDesigner.DataDesignView.ViewModel.CheckSsasDataTypeModified(relationalReport);
                                    isEditedDataSourceName = ViewModel.EditedDataSourceNames != null && ViewModel.EditedDataSourceNames.Contains(dataControl.DataEngine.DataSourceName);
                                }

                                // A refresh runs if any change flag is set, the initial filter or
                                // a stored procedure was edited, or the report has no columns,
                                // rows or calculations. An empty widget is therefore rebuilt on
                                // every qualifying switch.
                                if (schemaModified || isEditedDataSourceName || isDataTypeModified || isFiscalDateModified || DashboardDesigner.DataDesignView.ViewModel.IsEditedInitialFilter || DashboardDesigner.DataDesignView.ViewModel.IsStoredProcedureModified || (relationalReport.ColumnElements.Count == 0 && relationalReport.RowElements.Count == 0 && relationalReport.Calculations.Count == 0))
                                {
                                    // More than one data source means the widget blends sources
                                    // and takes the blending refresh paths.
                                    if (datasources.Count > 1)
                                    {
                                        // When the blended sources share their connection strings,
                                        // the report is refreshed in place with the full source
                                        // list. Otherwise the designer rebuilds the blended widget
                                        // by itself.
                                        if (!DashboardDesigner.ConnectionStringDiffered(datasources))
                                        {
                                            DashboardDesigner.DataDesignView.ViewModel.RefreshRelationalReportForBlending(dataControl, isEditedDataSourceName, schemaModified, isDataTypeModified, false, isFiscalDateModified, datasources);
                                        }
                                        else
                                        {                                                                        
                                            // Here the widget is identified by the name of the
                                            // removed tab, not by the added tab.
                                            DashboardDesigner.RefreshWidgetForBlending(removedTabItem.Name);
                                        }
                                    }
                                    else
                                    { 
                                        // A single-source widget goes through the plain relational
                                        // refresh with the designer's current dashboard report.
                                        // The fifth argument is false here, as it is in the
                                        // blending call.
                                        DashboardDesigner.DataDesignView.ViewModel.RefreshReltionalReport(dataControl, isEditedDataSourceName, schemaModified, isDataTypeModified, false, isFiscalDateModified, DashboardDesigner.CurrentDashboardReport);                     
                                    }
                                }
                                // The expression-removed flag is cleared after the checks, so one
                                // removal triggers only one refresh.
                                relationalReport.IsExpressionRemoved = false;
                            }
                        }
                        else if (removedTabItem != null && removedTabItem.ContentType == DesignerTabItemType.DataSource)
                        {
                            // Leaving a data source tab for a tab that fails the widget conditions
                            // above completes the data design, passing false.
                            DashboardDesigner.DataDesignView.ViewModel.DataDesignFinish(false);
                        }
                        else
                        {
                            // Any other switch only records that a tab switch happened.
                            DashboardDesigner.DataDesignView.ViewModel.isTabSwitched = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This method is used to enable or disable the close tab menuitem according to tabItems collection.
        /// </summary>
        /// <param name="IsEnabled">Active status.</param>
        private void EnableCloseTabMenuItem(bool IsEnabled)
        {
            // The File menu item is found by name, ignoring case. First throws
            // InvalidOperationException if no item matches, and Cast throws if the menu holds any
            // item that is not a MenuItem.
            FileMenu.Items.Cast<MenuItem>().Where(item => item.Name.Equals("CloseTabMenuItem", StringComparison.InvariantCultureIgnoreCase)).First().IsEnabled = IsEnabled;
        }
        
        /// <summary>
        /// This method sets the busy indicator visibility.
        /// </summary>
        /// <param name="Isbusy">Busy state.</param>
        private void SetTabLoadingIndicatorVisibility(bool Isbusy)
        {
            // Nothing happens if either indicator part is null. Otherwise the layout's visibility
            // and the busy flag are set together from the same value.
            if (DesignerTab.LoadingIndicatorLayout != null && DesignerTab.LoadingIndicator != null)
            {
                DesignerTab.LoadingIndicatorLayout.Visibility = Isbusy ? Visibility.Visible : Visibility.Collapsed;
                DesignerTab.LoadingIndicator.IsBusy = Isbusy;
            }
        }

        /// <summary>
        /// This method sets the focus to chromium web browser.
        /// </summary>
        /// <param name="tabItem">Current tab item</param>
        /// <param name="isInControlDesign">control in control design browser</param>
        private void SetChromiumWebBrowserFocus(DesignerTabItem tabItem, bool isInControlDesign)
        {
            // Only control tabs whose parent tab control has a selected control are handled.
            if (tabItem != null && tabItem.ContentType == DesignerTabItemType.Control && tabItem.ParentTabControl != null && tabItem.ParentTabControl.SelectedControl != null)
            {
                // The widget container is found on the current designer's canvas by matching an
                // element name to the selected control's Tag string. FirstOrDefault returns null
                // when nothing matches.
                DashboardControlsContainer selectedWidget = this.DashboardDesigner.DesignCanvas.Children.Cast<FrameworkElement>().FirstOrDefault(i => i.Name.Equals(tabItem.ParentTabControl.SelectedControl.Tag.ToString())) as DashboardControlsContainer;
                if (selectedWidget != null)
                {
                    // The browser is made focusable only if it exists, but IsInControlDesign is
                    // set on the data control either way.
                    if ((selectedWidget.Control.Content as DashboardDataControl).WebBrowser != null)
                    {
                        (selectedWidget.Control.Content as DashboardDataControl).WebBrowser.Focusable = true;
                    }
                    (selectedWidget.Control.Content as DashboardDataControl).IsInControlDesign = isInControlDesign;
                }
            }
        }

        /// <summary>
        /// This method is used to load the Report which is selected from the Ribbon Menu
        /// </summary>
        private void LoadActiveTabReport(DesignerTabItem SelectedTabItem, string dashboardDisplayName)
        {      
            // Loading runs at most once per designer. It is skipped when the layout is already
            // loaded or when the display name is not one of the known dashboardDisplayNames
            // values.
            if (!(SelectedTabItem.Content as DashboardDesigner).isLayoutLoaded && dashboardDisplayNames.ContainsValue(dashboardDisplayName))
            {
                // IsReportLoaded stays false until RunWorkerCompleted sets it again.
                IsReportLoaded = false;               
                
                BackgroundWorker ExportWorker = new BackgroundWorker();
                // The abort button is hidden, so the load cannot be cancelled from the alert box.
                AlertBox = new AlertBox() { WaitingText = ResourceWrapper.WaitingIndicatorSubtitleLoadingDashboard, WaitingHeaderText = ResourceWrapper.WaitingIndicatorTitleReportLoading, AbortButton = { Visibility = Visibility.Hidden } };
                AlertBox.IsBusy = true;
                ExportWorker.DoWork += (obj, arg) =>
                {
                    // The worker hands the whole load back to the UI thread with Invoke at
                    // Background priority, because it creates and changes WPF objects; the worker
                    // thread blocks until the load finishes.
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
                    {
                        String[] files = Directory.GetFiles(EnvironmentFolder + @"TempDir\");
                        SettingsWithTitle applicationSettings = new SettingsWithTitle();
                        // The settings path joins TempDir, "Settings" and the extension of the
                        // last file listed there. If TempDir is empty, the index is -1 and an
                        // IndexOutOfRangeException is thrown.
                        string newFilestream = EnvironmentFolder + @"TempDir\" + "Settings" + Path.GetExtension(files[files.Length - 1]);
                        applicationSettings = DeserializeSettingsFile(newFilestream);

                        // The display title is mapped to the internal dashboard name through the
                        // settings' title collection.
                        string dashboardName = applicationSettings.TitleDescriptionCollection.FirstOrDefault(i => i.Title.Equals(dashboardDisplayName)).DashboardName;

                        // Any selection and adorners on the outgoing designer are cleared before
                        // the current designer is replaced.
                        if (this.DashboardDesigner.DesignCanvas != null && this.DashboardDesigner.DesignCanvas.TotalSelectedControl.Count > 0)
                        {
                            this.DashboardDesigner.DesignCanvas.RemoveAdorner();
                            this.DashboardDesigner.DesignCanvas.TotalSelectedControl.Clear();
                            this.DashboardDesigner.DesignPanel.SelectedControl = null;
                        }
                        // The tab's designer becomes current, and its report list is emptied so
                        // the layout load below refills it.
                        this.DashboardDesigner = SelectedTabItem.Content as DashboardDesigner;
                        this.DashboardDesigner.CurrentDashboardReport.Reports.Clear();
                        DashboardSerializableParameters parameters = new DashboardSerializableParameters();
                        // dashboardReports maps the dashboard name to a path. When two parent
                        // levels exist, that ancestor is used instead; for example, C:\a\b\c
                        // becomes C:\a.
                        string path = dashboardReports[dashboardName];
                        if (new DirectoryInfo(path).Parent.Parent != null)
                        {
                            path = new DirectoryInfo(path).Parent.Parent.FullName;
                        }
                        // Only this dashboard's objects are deserialized from the package.
                        parameters = new DashboardOrganizer(parameters, path).DeserializeDesiredDashboardPackageObjects(dashboardName);
                        Settings setting = parameters.Settings.SettingCollection.FirstOrDefault(s => s.DashboardName == dashboardName);
                        // Layouts are matched by the setting's Id text with hyphens replaced by
                        // underscores, so "ab-cd" matches a layout whose DashboardId is "ab_cd".
                        DashboardLayout layout = parameters.DashboardLayouts.FirstOrDefault(l => l.DashboardId.Equals(setting.Id.ToString().Replace("-", "_")));
                        LoadDashboardLayoutFromStream(setting, parameters, layout, CancellationToken.None);
                        // The designer joins the collection only after its layout has loaded.
                        DashboardDesignerCollection.Add(this.DashboardDesigner);
                        // The service URL is copied from the first designer in the collection, so
                        // every loaded designer shares it.
                        string serviceUrlValue = DashboardDesignerCollection[0].DashboardServiceUrl;
                        this.DashboardDesigner.DashboardServiceUrl = serviceUrlValue;
                        (DesignerTab.SelectedItem as DesignerTabItem).isNeedRefresh = false;
                    }));
                };

                // BackgroundWorker raises this event on the thread that started it, here the UI
                // thread.
                ExportWorker.RunWorkerCompleted += (obj, arg) =>
                {
                    // The handler marks the report as loaded, refreshes the dashboard collection,
                    // selects the dashboard named by the tab header, and clears IsDirty so the
                    // load itself does not count as an unsaved change.
                    this.IsReportLoaded = true;
                    this.UpdateDashboardCollection();
                    DesignerTab.DashboardContainer.SelectedDashboard = (DesignerTab.SelectedItem as DesignerTabItem).Header.ToString();
                    this.DashboardDesigner.CurrentDashboardReport.IsDirty = false;
                };
                ExportWorker.RunWorkerAsync(this);
            }
        }

        /// <summary>
        /// This method sets the current dashboard designer based on the dashboardreport created and the selected tab item.
        /// </summary>
        private void SetCurrentDashboardDesigner()
        {
            // The first pass applies only to dashboard designer tabs. It makes current the
            // designer whose report display name equals the tab header.
            if (DesignerTab.SelectedItem != null && (DesignerTab.SelectedItem as DesignerTabItem).ContentType == DesignerTabItemType.DashboardDesigner && DashboardDesignerCollection.Count >= 1)
            {
                for (int i = 0; i < DashboardDesignerCollection.Count; i++)
                {
                    DashboardDesigner currentDashboardDesigner = DashboardDesignerCollection[i];
                    if (currentDashboardDesigner.CurrentDashboardReport != null)
                    {
                        // Equals(object) compares against the header object, so a match needs the
                        // header to be a string equal to the display name.
                        if (currentDashboardDesigner.CurrentDashboardReport.DashboardDisplayName.Equals((DesignerTab.SelectedItem as DesignerTabItem).Header))
                        {
                            this.DashboardDesigner = currentDashboardDesigner;
                            this.DashboardDesigner.DesignPanel.DashboardTitle = this.DashboardDesigner.CurrentDashboardReport.DashboardDisplayName;
                            //update title with package name
                            if (string.IsNullOrEmpty(PackageName) || PackageName.Equals(ResourceWrapper.DashboardDesignerUntitledDashboard))
                            {
                                // Without a real package name the title reads "display name -
                                // title"; otherwise it reads "package - display name - title".
                                Title = this.DashboardDesigner.CurrentDashboardReport.DashboardDisplayName + " - " + ResourceHandler.Title;
                            }
                            else
                            {
                                Title = (string.IsNullOrEmpty(PackageName) ? ResourceWrapper.DashboardDesignerUntitledDashboard : PackageName) + " - " + this.DashboardDesigner.CurrentDashboardReport.DashboardDisplayName + " - " + ResourceHandler.Title;
                            }
                            // The title width is measured again after every title change.
                            TitleBlockActualWidth = GetTextBlockLength(Title, TitleTextBlock).Width;
                            break;
                        }
                    }
                }
            }

            // The second pass runs only when there are several designers and the switch did not
            // come from the global filter menu. A control or filter tab is then tied to the
            // designer that owns its widget.
            if (!isGlobalFilterFromMenu && DashboardDesignerCollection.Count > 1)
            {
                if(DesignerTab.SelectedItem != null)
                {
                    if ((DesignerTab.SelectedItem as DesignerTabItem).ContentType == DesignerTabItemType.Control || (DesignerTab.SelectedItem as DesignerTabItem).ContentType == DesignerTabItemType.Filter)
                    {
                        // If the current designer's widget collection has no key equal to the tab
                        // name, the first designer whose collection does becomes current; when
                        // none matches, the current designer stays.
                        if (!this.DashboardDesigner.CurrentDashboardReport.WidgetCollection.Any(i => i.Key.Equals((DesignerTab.SelectedItem as DesignerTabItem).Name)))
                        {
                            DashboardDesigner currentDashboardDesigner = DashboardDesignerCollection.FirstOrDefault(j => j.CurrentDashboardReport.WidgetCollection.Any(k => k.Key.Equals((DesignerTab.SelectedItem as DesignerTabItem).Name)));
                            if (currentDashboardDesigner != null)
                            {
                                this.DashboardDesigner = currentDashboardDesigner;
                            }
                        }

                        // When another designer also has a control with the tab's name, the search
                        // covers every designer, including the current one, and prefers the
                        // designer holding the original control, whose ClonedFrom is null.
                        if (DashboardDesignerCollection.Any(i => i != this.DashboardDesigner && i.CurrentDashboardReport.Controls.Any(j => j.Name.Equals((DesignerTab.SelectedItem as DesignerTabItem).Name))))
                        {
                            DashboardDesigner currentDashboardDesigner = DashboardDesignerCollection.FirstOrDefault(j => j.CurrentDashboardReport.Controls.Any(k => k.Name.Equals((DesignerTab.SelectedItem as DesignerTabItem).Name) && k.ClonedFrom == null));
                            if (currentDashboardDesigner != null)
                                {
                                    this.DashboardDesigner = currentDashboardDesigner;
                                }
                        }

                        if(this.DashboardDesigner != null)
                        {
                            // The dashboard container's selection is kept in step with whichever
                            // designer ended up current.
                            DesignerTab.DashboardContainer.SelectedDashboard = this.DashboardDesigner.CurrentDashboardReport.DashboardDisplayName;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This method is used to discard the changed made in the data source connection window
        /// </summary>
        internal void DiscardDataSourceChanges()
        {
            // If the view model is editing, or holds a registered data source name, the user is
            // sent back to the dashboard designer tab. Otherwise the view model is reset and the
            // data source wizard is shown in place of the tree view.
            if (DashboardDesigner.DataDesignView.ViewModel.IsInEditingMode || ((!string.IsNullOrEmpty(this.DashboardDesigner.DataDesignView.ViewModel.DataSourceName)) && DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.ContainsKey(this.DashboardDesigner.DataDesignView.ViewModel.DataSourceName)))
            {
                // The first dashboard designer tab is used; if none exists, nothing changes.
                DesignerTabItem tabitem = DesignerTab.Items.Cast<DesignerTabItem>().FirstOrDefault(i => i.ContentType.Equals(DesignerTabItemType.DashboardDesigner));
                if (tabitem != null)
                {
                    DashboardDesigner.DataDesignView.ViewModel.EnableFinish = false;
                    DesignerTab.SelectedItem = tabitem;
                }
            }
            else
            {
                DashboardDesigner.DataDesignView.ViewModel.ResetDataDesignViewModel();
                DashboardDesigner.DataDesignView.ViewModel.DataSourceWizardVisibility = Visibility.Visible;
                DashboardDesigner.DataDesignView.ViewModel.TreeViewVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Hides placement indicators, resizes the canvas, then writes the fit-to-screen factor to
        /// the zoom box as a whole percent; for example, 0.756 becomes "76 %".
        /// </summary>
        internal void SetDesignerBounds()
        {
            if (this.DashboardDesigner != null)
            {
                this.DashboardDesigner.DesignPanel.CollapsePlacementIndicators();
                this.DashboardDesigner.DesignCanvas.SetDesignerSize();

                if (this.DashboardDesigner.DesignPanel.ZoomComboBox != null)
                {
                    this.DashboardDesigner.DesignPanel.ZoomComboBox.Text = Math.Round(this.DashboardDesigner.DesignCanvas.FitToScreenTransform * 100, 0) + " %";
                }
            }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Invoked when the state of the window changes. It records whether the window is on the primary screen.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">Instance containing the event data.</param>
        private void MainWindow_StateChanged(object sender, EventArgs e)
        {
            // The screen is chosen from the window's bounds, cast to int; Screen.FromRectangle
            // picks the screen with the largest overlap. ScreenChanged then records whether that
            // screen is the primary one.
            System.Windows.Forms.Screen screenForChange = System.Windows.Forms.Screen.FromRectangle(new System.Drawing.Rectangle((int)Left, (int)Top, (int)Width, (int)Height));
            if (screenForChange != null)
            {
                ScreenChanged = screenForChange.Primary;
            }
        }

        /// <summary>  
        /// Called when the Preview menu is invoked  
        /// </summary>  
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">Instance containing the event data.</param>
        private void MenuPreview_Click(object sender, ExecutedRoutedEventArgs e)
        {
            EventLogger.LogEvent("Preview dashboard is clicked from the menu item", EventLogger.Module.Application);
            if (this.DashboardDesigner != null)
            {
                // Preview runs only when there is a current designer; otherwise the command does
                // nothing.
                this.DashboardDesigner.PreviewSerialization(false, null);
            }
        }

        internal bool IsCancel { get; set; }

        /// <summary>
        /// This property is added to verify that exiting designer is determined by the user in both saving and exit scenarios
        /// In this case when user determines exit will be true.
        /// </summary>
        internal bool IsQuit { get; set; }

        /// <summary>  
        /// Called when the quit menu is invoked  
        /// </summary>  
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">Instance containing the event data.</param>
        private void Quit_Click(object sender, ExecutedRoutedEventArgs e)
        {
            EventLogger.LogEvent("Exit option is clicked from the menu item", EventLogger.Module.Application);
            Quit();
        }

        /// <summary>
        /// This method performs the quit operation when the user exits the designer.
        /// </summary>
        public void Quit()
        {
            // IsQuit is set before any check, so it stays true even when CanClose refuses and the
            // window stays open.
            IsQuit = true;
            if (this.DashboardDesigner == null)
            {
                this.Close();
                return;
            }

            // When CanClose returns false, quitting stops and the window remains open.
            if ((this.DashboardDesigner != null) && !this.DashboardDesigner.CanClose())
            {
                return;
            }

            // The preview folder is deleted only on the path that has a designer and passes
            // CanClose.
            DashboardApplication.DashboardDesigner.DeletePreviewFolder();
            this.Close();
        }
   
        #endregion

        #region Common Methods
        /// <summary>
        /// It decrypts the encrypted security token
        /// </summary>
        /// <param name="encryptedValue">Encrypted value as string</param>
        /// <returns>It returns the itemid of the dashboard design to be opened</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public string DecryptDesignerArgument(string encryptedValue)
        {
            string encodedLogInDetails = string.Empty;

            //This condition is used to minimize subscription id and other details from encryptedValue
            if (encryptedValue.Length >= 28)
            {
                // The first 28 characters are dropped. An input shorter than 28 characters leaves
                // encodedLogInDetails as string.Empty.
                encodedLogInDetails = encryptedValue.Substring(28);
            }

            //Tries to decrypt the encrypted security token with exception handling
            try
            {
                // The token is decrypted with a 16-length key into a JSON dictionary. A missing
                // key such as "itemId" throws KeyNotFoundException, which the catch below logs
                // before returning string.Empty.
                TokenCryptography cryptography = new TokenCryptography();
                string decryptedValue = cryptography.Decrypt(encodedLogInDetails, EncryptionKeyLength.Length16);
                var arguments = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(decryptedValue);
                Serialization.LogOnSettings settings = new DashboardApplication.Serialization.LogOnSettings();
                // The user name and password are decrypted a second time with RSACryptography; the
                // server URL is used as stored.
                settings.UserName = RSACryptography.Decrypt(arguments["username"]);
                settings.Password = RSACryptography.Decrypt(arguments["password"]);
                settings.Server = arguments["url"];
                // Enum.Parse throws for an unknown item type name; that exception is also caught
                // below.
                ItemType type = (ItemType)Enum.Parse(typeof(Syncfusion.DashboardDesigner.Security.Model.ItemType), arguments["itemType"].ToString());
                string itemId = arguments["itemId"];
                // If ExecuteLoginDetails returns false, a log-on dialog is queued at
                // ApplicationIdle and the method returns string.Empty at once. The requested item
                // is then loaded later through LoadDashboardReport, not returned to the caller.
                if (!ExecuteLoginDetails(settings))
                {
                    this.IsAlreadyLogin = true;

                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // Any data source tooltip adorner is hidden before the modal dialog opens.
                        DataSourceContainer dataSourceContainer = DesignerTab.ControlsContainer.DataSourceContainer;
                        if (dataSourceContainer != null && dataSourceContainer.ToolTipAdorner != null)
                        {
                            dataSourceContainer.ToolTipAdorner.Hide();
                        }
                
                        // The dialog is pre-filled with the decrypted user name and server and
                        // uses basic authentication; the password is left blank.
                        LogOn logonWindow = new LogOn(DashboardApplication.ChildWindows.ViewModel.LogOnType.UserLogOn, Syncfusion.DashboardDesigner.Security.Model.PublishType.RepositoryView);                      
                        logonWindow.LogOnViewModel.UserName = settings.UserName;
                        logonWindow.LogOnViewModel.Server = settings.Server;
                        logonWindow.LogOnViewModel.AuthenticationType = (int)DashboardApplication.ChildWindows.ViewModel.AuthenticationType.BasicAuth;
                        logonWindow.ShowDialog();
                        // If the dialog is cancelled, nothing is downloaded or loaded.
                        if (!logonWindow.LogOnViewModel.IsCanceled)
                        {
                            settings.UserName = logonWindow.LogOnViewModel.UserName;
                            settings.Server = logonWindow.LogOnViewModel.Server;
                            settings.Password = logonWindow.LogOnViewModel.Password;
                            this.IsAlreadyLogin = true;

                            BackgroundWorker loginworker = new BackgroundWorker();
                            // The alert box stays busy until the worker completes. Completion
                            // handlers run in the order they were added, so busy is cleared before
                            // IsDirty is reset.
                            AlertBox alertBox = new AlertBox() { IsBusy = true, AbortButton = { Visibility = Visibility.Hidden } };
                            loginworker.RunWorkerCompleted += (obj, arg) =>
                            {
                                alertBox.IsBusy = false;
                            };

                            // In each case the item is downloaded and loaded inside DoWork, and
                            // IsDirty is cleared afterwards so the opened item starts as
                            // unchanged.
                            switch (type)
                            {
                                case ItemType.Report:
                                    alertBox.WaitingText = ResourceWrapper.WaitingIndicatorSubtitleLoadingDashboard;
                                    alertBox.WaitingHeaderText = ResourceWrapper.WaitingIndicatorTitleReportLoading;
                                    loginworker.DoWork += (obj, arg) =>
                                    {
                                        LoadDashboardReport(DownloadReportFromServer(itemId), null);
                                    };

                                    loginworker.RunWorkerCompleted += (obj, arg) =>
                                    {
                                        this.DashboardDesigner.CurrentDashboardReport.IsDirty = false;
                                    };
                                    loginworker.RunWorkerAsync();
                                    // The return here and the break in the Widget case both end
                                    // the callback, since no code follows the switch.
                                    return;

                                case ItemType.DataSource:
                                    alertBox.WaitingText = ResourceWrapper.WaitingIndicatorSubtitleLoadingDB;
                                    alertBox.WaitingHeaderText = ResourceWrapper.WaitingIndicatorTitleReportLoading;

                                    loginworker.DoWork += (obj, arg) =>
                                    {
                                        LoadDashboardReport(DownloadDatasourceFromServer(itemId), null);
                                    };

                                    loginworker.RunWorkerCompleted += (obj, arg) =>
                                    {                            
                                        this.DashboardDesigner.CurrentDashboardReport.IsDirty = false;
                                    };
                                    loginworker.RunWorkerAsync();
                                    return;

                                case ItemType.Widget:
                                    alertBox.WaitingText = ResourceWrapper.WaitingIndicatorSubtitleLoadingWidget;
                                    alertBox.WaitingHeaderText = ResourceWrapper.WaitingIndicatorTitleReportLoading;

                                    loginworker.DoWork += (obj, arg) =>
                                    {
                                        LoadDashboardReport(DownloadWidgetFromServer(itemId), null);
                                    };

                                    loginworker.RunWorkerCompleted += (obj, arg) =>
                                    {
                                        this.DashboardDesigner.CurrentDashboardReport.IsDirty = false;
                                    };
                                    loginworker.RunWorkerAsync();
                                    break;
                            }
                        }
                    }), DispatcherPriority.ApplicationIdle, null);
                    // The caller gets string.Empty while the log-on dialog is still pending.
                    return string.Empty;                
                }
                else
                {
                    this.IsAlreadyLogin = true;
                   
                    // After a successful log-on, the downloaded content is returned straight to
                    // the caller. A type that matches no case falls through to string.Empty.
                    switch (type)
                    {
                        case ItemType.Report:
                            return DownloadReportFromServer(itemId);

                        case ItemType.DataSource:
                            return DownloadDatasourceFromServer(itemId);

                        case ItemType.Widget:
                            return DownloadWidgetFromServer(itemId);
                    }
                    return string.Empty;
                }
            }
            catch (Exception exception)
            {
                // Any failure is only logged, and the caller receives string.Empty, the same
                // result as a type that matches no case.
                ExceptionLog.WriteExceptionLog(exception);
            }
            return string.Empty;
        }
      
        #endregion
    }
}
