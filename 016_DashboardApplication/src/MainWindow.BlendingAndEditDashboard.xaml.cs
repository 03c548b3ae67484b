/*
 * Refreshes data-blending widgets after join relationships change, builds the join editor models,
 * and opens, renames and copies dashboards in designer tabs. The refresh walks every open
 * designer. For each blending widget it clears the fields and blending expressions when the first
 * blending engine has no usable relationships (checked through NotValidRelationship), then re-runs
 * its engine and notifies the report. Selecting or editing a dashboard goes through
 * OpenDashboardTab, which either selects the existing tab or creates a tab bound to the designer's
 * display name. Copying saves the source dashboard, reloads the saved package from the TempSave
 * folder into a new designer on a background worker, and registers the copy once loading
 * completes. These methods share the current DashboardDesigner property,
 * DashboardDesignerCollection, dashboardDisplayNames and the isCopyDashboard flag.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;
using System.Xml.Serialization;
using DashboardApplication.CustomControls;
using DashboardApplication.DashboardControls;
using DashboardApplication.DataConnection.Model;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.DesignerLogManager;
using DashboardApplication.DesignLayout;
using DashboardApplication.Localization;
using DashboardApplication.Modules;
using DashboardApplication.Modules.Controls;
using DashboardApplication.ViewModel;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Serialization.Miscellaneous.Organizer;
using Syncfusion.Dashboard.Serialization.Serialization.DataSources;
using ListBoxItem = System.Windows.Controls.ListBoxItem;


namespace DashboardApplication
{
    /// <summary>
    /// MainWindow class
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// To Refresh All Related Widget for Blending Datasource
        /// </summary>
        public static void RefreshWidgetsForDataBlendingRelationshipUpdate()
        {
            // Every designer in the main window is visited, so one relationship change refreshes
            // blending widgets across all open dashboards; the cast requires the application's
            // main window to be a MainWindow.
            foreach (var dashboard in
                ((MainWindow)Application.Current.MainWindow).DashboardDesignerCollection)
            {
                // Keeps widgets placed on the canvas, plus the filter area control itself, and
                // skips the individual controls hosted inside the filter area.
                foreach (var frameWorkElement in dashboard.CurrentDashboardReport.WidgetCollection.Values.Where(i => !(i as DashboardControl).IsInFilterArea || (i as DashboardControl) is DashboardFilterArea))
                {
                    // Two casts are taken because the interface drives the guards while the
                    // concrete DashboardDataControl does the reset and refresh; a widget that
                    // implements only the interface just gets its active report switched and
                    // nothing more.
                    IDashboardDataItem dataControl = frameWorkElement as IDashboardDataItem;
                    DashboardDataControl dashboardDataControl;
                    dashboardDataControl = frameWorkElement as DashboardDataControl;
                    if (dataControl != null)
                    {
                        if (dataControl.DataEngine != null)
                        {
                            // Tag holds the widget's report name, so only widgets whose report is
                            // a blending report are refreshed.
                            if (MainWindowViewModel.IsBlendingControl(dataControl.CurrentDashboardReport.Reports.FindReportByName(frameWorkElement.Tag.ToString())))
                            {
                                // The report is made active first because every following step
                                // reads and clears CurrentDashboardReport.ActiveReport.
                                dataControl.CurrentDashboardReport.SetActiveReport(frameWorkElement.Tag.ToString());
                                try
                                {
                                    EngineChangedEventArgs args = new EngineChangedEventArgs();
                                    if (dashboardDataControl != null)
                                    {
                                        // The widget is reset when the first blending engine has
                                        // no relations (a null BlendingEngines also counts as
                                        // none), when it has an empty relation list, or when
                                        // NotValidRelationship finds a data source in use that
                                        // lacks a required join.
                                        if (BlendingDataEngine.BlendingEngines?[0].MultiDataSourceJoinRelations == null || (BlendingDataEngine.BlendingEngines?[0].MultiDataSourceJoinRelations != null && BlendingDataEngine.BlendingEngines?[0].MultiDataSourceJoinRelations.Count == 0) || NotValidRelationship(dashboardDataControl, BlendingDataEngine.BlendingEngines?[0].MultiDataSourceJoinRelations))
                                        {
                                            // Rows, columns, calculations and custom widget
                                            // elements are emptied so the widget keeps no fields
                                            // that depend on a join that no longer holds.
                                            dashboardDataControl.CurrentDashboardReport.ActiveReport.ColumnElements.Clear();
                                            dashboardDataControl.CurrentDashboardReport.ActiveReport.RowElements.Clear();
                                            dashboardDataControl.CurrentDashboardReport.ActiveReport.Calculations.Clear();
                                            foreach (CustomWidgetElements customElement in dashboardDataControl.CurrentDashboardReport.ActiveReport.CustomWidgetElements)
                                            {
                                                customElement.CustomElements.Clear();
                                            }
                                            // Blending expression fields are removed from the
                                            // "Expression Fields" group of every relational
                                            // connection, in both the engine's original schema and
                                            // the wizard's schema details; non-blending
                                            // expressions are left untouched.
                                            foreach (KeyValuePair<string, RelationalConnectionProperties> rdbConnection in DataSourceWizardViewModel.RdbDictionary)
                                            {
                                                foreach (SchemaInfo schema in rdbConnection.Value.DataEngine.OriginalSchemaInfoCollection.Where(i => i.ColumnName == "Expression Fields"))
                                                {
                                                    schema.SchemaInfoCollection.RemoveAll(j => j.IsExpression && j.Expression.IsBlending);
                                                }
                                                foreach (SchemaInfo schema in rdbConnection.Value.SchemaDetails.Where(i => i.ColumnName == "Expression Fields"))
                                                {
                                                    schema.SchemaInfoCollection.RemoveAll(j => j.IsExpression && j.Expression.IsBlending);
                                                }
                                            }
                                        }
                                        // Re-runs the engine for the active report, whether or not
                                        // it was just cleared; a default CancellationToken can
                                        // never be cancelled, so the query always runs to
                                        // completion.
                                        args = dashboardDataControl.DataEngine.NotifyOnActiveColumnsChanged(dashboardDataControl.CurrentDashboardReport.ActiveReport, null, null, new CancellationToken());
                                        // Results are pushed to the report before the
                                        // report-changed notification so listeners see the updated
                                        // columns.
                                        dashboardDataControl.CurrentDashboardReport.OnActiveColumnsChanged(args);
                                        dashboardDataControl.CurrentDashboardReport.NotifyOnReportChanged();
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // The generated query is logged only when the widget is a
                                    // DashboardDataControl; the alert is shown either way, and the
                                    // loop goes on to the next widget.
                                    if (dashboardDataControl != null)
                                    {
                                        ExceptionLog.WriteExceptionLog(ex, dashboardDataControl.DataEngine.ServerModeDataProvider.GeneratedQueryText);
                                    }
                                    AlertBox.Show(ex.Message);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns valid relationship for data blending
        /// </summary>
        /// <param name="dashboardDataControl">The data control whose active report is checked.</param>
        /// <param name="MultiDataSourceJoinRelations">The join relations between the data sources.</param>
        /// <returns>True when a required relationship is missing.</returns>
        private static bool NotValidRelationship(DashboardDataControl dashboardDataControl, List<MultiDataSourceJoinRelation> MultiDataSourceJoinRelations)
        {
            // Null or empty relations return false because the caller already treats those cases
            // as invalid by itself.
            if (MultiDataSourceJoinRelations != null && MultiDataSourceJoinRelations.Count > 0)
            {
                // Item1 of the tuple is the set of blending data sources used by the active
                // report; an entry in the required-relationship result with an empty value list
                // means that source has no join, so the relationship is reported as invalid.
                if (RelationalEngine.GetRequiredRelationship(DataDesignViewModel.GetBlendingDataSourcesAndSchemas(dashboardDataControl.CurrentDashboardReport.ActiveReport).Item1, MultiDataSourceJoinRelations).Any(i => i.Value.Count == 0))
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Gets relationship for multi datasource.
        /// </summary>
        /// <param name="JoinRelation">The join relation.</param>
        /// <returns>The join models for the join editor.</returns>
        public static ObservableCollection<MultiDataSourceJoinWindowModel> GetRelationshipForMultiDatasource(List<MultiDataSourceJoinRelation> JoinRelation)
        {
            // One join model per relation, in the same order as the input list.
            ObservableCollection<MultiDataSourceJoinWindowModel> MultiDataSourceJoinRelationList = new ObservableCollection<MultiDataSourceJoinWindowModel>();
            JoinRelation.ForEach(join =>
            {
                // Both column pickers start enabled; the source names are copied straight from the
                // relation.
                MultiDataSourceJoinWindowModel joinModel = new MultiDataSourceJoinWindowModel() { LeftDataSource = join.LeftDataSource, RightDataSource = join.RightDataSource, LeftDataSourceColumnEnable = true, RightDataSourceColumnEnable = true };
                // RdbDictionary is keyed by data source name, so a relation naming a source that
                // is not in it throws KeyNotFoundException here.
                foreach (SchemaInfo schema in DataSourceWizardViewModel.RdbDictionary[joinModel.LeftDataSource].DataEngine.OriginalSchemaInfoCollection)
                {
                    // The "Expression Fields" group is skipped so calculated fields are never
                    // offered as join columns.
                    if (schema.ColumnName != "Expression Fields")
                    {
                        schema.SchemaInfoCollection.ForEach(i =>
                            {
                                // The relation's stored column is matched by UniqueColumnName;
                                // every column is still added to the list, the selection stays
                                // unset if nothing matches, and a later duplicate name overrides
                                // an earlier match.
                                if (i.UniqueColumnName == join.LeftDataSourceColumn)
                                {
                                    joinModel.LeftDataSourceColumn = i;
                                }
                                joinModel.LeftDataSourceColumns.Add(i);
                            });
                    }
                }
                foreach (SchemaInfo schema in DataSourceWizardViewModel.RdbDictionary[joinModel.RightDataSource].DataEngine.OriginalSchemaInfoCollection)
                {
                    if (schema.ColumnName != "Expression Fields")
                    {
                        schema.SchemaInfoCollection.ForEach(i =>
                            {
                                if (i.UniqueColumnName == join.RightDataSourceColumn)
                                {
                                    joinModel.RightDataSourceColumn = i;
                                }
                                joinModel.RightDataSourceColumns.Add(i);
                            });
                    }
                }
                // The left source's connection string limits which sources can appear on the right
                // side.
                string connection = DataSourceWizardViewModel.RdbDictionary[joinModel.LeftDataSource].ConnectionString;

                // Every known data source is offered as a left candidate.
                foreach (KeyValuePair<string, RelationalConnectionProperties> item in DataSourceWizardViewModel.RdbDictionary)
                {
                    joinModel.LeftDataSources.Add(item.Key);
                }
                foreach (KeyValuePair<string, RelationalConnectionProperties> item in DataSourceWizardViewModel.RdbDictionary)
                {
                    // Right candidates must share the left source's connection string (compared
                    // with each engine's ConnectionString) and exclude the left source itself, so
                    // a join never pairs a source with itself.
                    if (connection == item.Value.DataEngine.ConnectionString && item.Value.DataEngine.DataSourceName != joinModel.LeftDataSource)
                    {
                        joinModel.RightDataSources.Add(item.Key);
                    }
                }
                MultiDataSourceJoinRelationList.Add(joinModel);
            });
            return MultiDataSourceJoinRelationList;
        }

        /// <summary>
        /// DashboardContainer DashboardSelected Event
        /// </summary>
        /// <param name="sender"> sample object</param>
        /// <param name="e">The selected dashboard arguments.</param>
        internal void DashboardContainer_DashboardSelected(object sender, DesignLayout.DashboardContainer.DashboardSelectedEventArgs e)
        {
            // The container selection opens or focuses the dashboard by its display name.
            OpenDashboardTab(e.SelectedDashboard);
        }

        /// <summary>
        ///  OpenDashboardTab
        /// </summary>
        /// <param name="selectedDashboard">Gets or sets the SelectedDashboard</param>
        private void OpenDashboardTab(string selectedDashboard)
        {

            // A null or empty name does nothing.
            if (!string.IsNullOrEmpty(selectedDashboard))
            {
                // Existing designer tabs are matched by header text, which the header binding
                // keeps equal to the display name.
                DesignerTabItem tabItem = DesignerTab.Items.Cast<DesignerTabItem>().FirstOrDefault(i => (i.ContentType == DesignerTabItemType.DashboardDesigner) && i.Header.ToString().Equals(selectedDashboard));
                if (tabItem != null)
                {
                    // A tab with this header but no loaded designer of that name is only selected;
                    // the current designer is left unchanged.
                    if (!DashboardDesignerCollection.Any(i => i.CurrentDashboardReport.DashboardDisplayName.Equals(selectedDashboard)))
                    {
                        DesignerTab.SelectedItem = tabItem;
                        return;
                    }

                    // The tab is selected before the designer is swapped and resized, so
                    // SetDesignerSize runs for the designer now shown.
                    DesignerTab.SelectedItem = tabItem;
                    this.DashboardDesigner = this.DashboardDesignerCollection.FirstOrDefault(i => i.CurrentDashboardReport.DashboardDisplayName.Equals(selectedDashboard));
                    this.DashboardDesigner.DesignCanvas.SetDesignerSize();
                }
                else
                {
                    // With no tab open, the designer must already be in
                    // DashboardDesignerCollection under this display name.
                    this.DashboardDesigner = this.DashboardDesignerCollection.FirstOrDefault(i => i.CurrentDashboardReport.DashboardDisplayName.Equals(selectedDashboard));

                    this.DashboardDesigner.DesignCanvas.SetDesignerSize();

                    tabItem = new DesignerTabItem();
                    // The two-way binding keeps the header in step with later renames; Header is
                    // also set directly so the tab shows the name at once.
                    tabItem.SetBinding(HeaderedContentControl.HeaderProperty, new Binding("CurrentDashboardReport.DashboardDisplayName") { Source = this.DashboardDesigner, Mode = BindingMode.TwoWay });
                    tabItem.Header = this.DashboardDesigner.CurrentDashboardReport.DashboardDisplayName;
                    tabItem.ContentType = DesignerTabItemType.DashboardDesigner;

                    tabItem.Content = this.DashboardDesigner;
                    // The designer's own close handler is attached so closing the tab goes through
                    // the designer.
                    tabItem.TabItemClosed += this.DashboardDesigner.tabItem_TabItemClosed;
                    DesignerTab.Items.Add(tabItem);

                    DesignerTab.SelectedItem = tabItem;
                }
            }
        }

        /// <summary>
        /// EditDashboard method
        /// </summary>
        /// <param name="sender">sender is the object for custom control</param>
        /// <param name="e">Route events arguments are used for custom control</param>
        internal void EditDashboard(object sender, RoutedEventArgs e)
        {
            // Logging is done only when debug logging is enabled.
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                EventLogger.ParameterDictionary.Add("Selected Dashboard", this.DesignerTab.DashboardContainer.SelectedDashboard);
                EventLogger.LogEvent("Edit Dashboard is selected in Dashboard container", EventLogger.Module.MainWindow);
            }

            var changeSelectedDashboard = this.DesignerTab.DashboardContainer;
            // The selection is read through Convert with the invariant culture before being passed
            // on to OpenDashboardTab.
            string selectedDashboard = System.Convert.ToString(changeSelectedDashboard.SelectedDashboard, CultureInfo.InvariantCulture);
            changeSelectedDashboard.SelectedDashboard = selectedDashboard;
            OpenDashboardTab(selectedDashboard);
        }

        /// <summary>
        /// Rename Dashboard method
        /// </summary>
        /// <param name="sender">sender is the object for custom control</param>
        /// <param name="e">Route events arguments are used for custom control</param>
        internal void RenameDashboard(object sender, RoutedEventArgs e)
        {
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                EventLogger.ParameterDictionary.Add("", "");
                EventLogger.LogEvent("Rename dashboard", EventLogger.Module.MainWindow);
            }
            var changeSelectedDashboard = this.DesignerTab.DashboardContainer;
            if (changeSelectedDashboard != null)
            {
                // Renaming needs a selected row in the dashboard list.
                if (changeSelectedDashboard.AddedDashboardList != null && changeSelectedDashboard.AddedDashboardList.SelectedIndex >= 0)
                {
                    // The EditableTextItem inside the selected row's container is put into edit
                    // mode, and the container's LostFocus handler is hooked up to finish the edit.
                    EditableTextItem listDashboardNameBox = (ResizingAdorner.FindDescendant<EditableTextItem>(changeSelectedDashboard.AddedDashboardList.ItemContainerGenerator.ContainerFromIndex(changeSelectedDashboard.AddedDashboardList.SelectedIndex) as ListBoxItem));
                    listDashboardNameBox.IsInEditing = true;
                    listDashboardNameBox.LostFocus += changeSelectedDashboard.editBox_LostFocus;
                }
            }
        }

        /// <summary>
        /// Ends inline editing and renames the designer whose display name equals the container's
        /// selected dashboard to the edited text.
        /// </summary>
        private void editBox_LostFocus(object sender, RoutedEventArgs e)
        {
            EditableTextItem editableTextItem = sender as EditableTextItem;
            if (editableTextItem != null)
            {
                editableTextItem.IsInEditing = false;
            }
            // Both the selected name and the sender must be present; the designer lookup uses the
            // name as it was before the edit.
            string selectedDashboard = this.DashboardDesigner.DashboardContainer.SelectedDashboard;
            if (selectedDashboard != null && editableTextItem != null)
            {
                DashboardDesigner dashboardDesignercel = DashboardDesignerCollection.FirstOrDefault(i => i.CurrentDashboardReport.DashboardDisplayName.Equals(this.DashboardDesigner.DashboardContainer.SelectedDashboard));
                dashboardDesignercel.UpdateDashboardName(editableTextItem.Text, dashboardDesignercel);
            }
        }

        /// <summary>
        /// Copy Dashboard method
        /// </summary>
        /// <param name="sender">sender is the object for custom control</param>
        /// <param name="e">Route events arguments are used for custom control</param>
        internal void CopyDashboard(object sender, RoutedEventArgs e)
        {
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                EventLogger.ParameterDictionary.Add("Selected Dashboard", this.DesignerTab.DashboardContainer.SelectedDashboard);
                EventLogger.LogEvent("Copy dashboard is selected in the dashboard container", EventLogger.Module.MainWindow);
            }

            var dashboardContainer = this.DesignerTab.DashboardContainer;
            string selectedDashboard = System.Convert.ToString(dashboardContainer.SelectedDashboard, CultureInfo.InvariantCulture);
            // The source designer is looked up by display name; null means the dashboard is listed
            // but not loaded.
            var dashboardDesigner = this.DashboardDesignerCollection.FirstOrDefault(i => i.CurrentDashboardReport.DashboardDisplayName.Equals(selectedDashboard));
            // For a dashboard that is not loaded, an empty designer is created, named from its Id
            // with hyphens replaced by underscores, e.g. Id 1a2b-3c → "Dashboard_1a2b_3c", so the
            // internal name is unique per designer.
            if (dashboardDesigner == null)
            {
                this.DashboardDesigner = new DashboardDesigner();
                this.DashboardDesigner.CurrentDashboardReport.DashboardName = "Dashboard_" + this.DashboardDesigner.CurrentDashboardReport.Id.ToString().Replace('-', '_');
                this.DashboardDesigner.CurrentDashboardReport.DashboardDisplayName = selectedDashboard;
                this.DashboardDesigner.TabbedControls = new Dictionary<string, FrameworkElement>();
                var tabItem = new DesignerTabItem();
                tabItem.SetBinding(HeaderedContentControl.HeaderProperty, new Binding("CurrentDashboardReport.DashboardDisplayName") { Source = this.DashboardDesigner, Mode = BindingMode.TwoWay });
                tabItem.Header = this.DashboardDesigner.CurrentDashboardReport.DashboardDisplayName;
                tabItem.ContentType = DesignerTabItemType.DashboardDesigner;
                tabItem.Content = this.DashboardDesigner;
                DesignerTab.Items.Add(tabItem);
                DesignerTab.SelectedItem = tabItem;
                // The display name is replaced after the tab is added; the two-way header binding
                // updates the tab to the "_Copy" name.
                this.DashboardDesigner.CurrentDashboardReport.DashboardDisplayName = UpdateDuplicateDashboardName(selectedDashboard, "_Copy");
                this.SaveMenu.IsEnabled = true;
                DashboardDesignerCollection.Add(this.DashboardDesigner);
                // dashboardDisplayNames maps the internal name to the display name; Add throws on
                // a duplicate key, which the Id-based name avoids.
                this.dashboardDisplayNames.Add(this.DashboardDesigner.CurrentDashboardReport.DashboardName, this.DashboardDesigner.CurrentDashboardReport.DashboardDisplayName);
                UpdateDashboardCollection();
            }

            if (dashboardDesigner != null)
            {
                this.DashboardDesigner = dashboardDesigner;
                // A partially loaded source is completed first so the save below contains the
                // whole dashboard.
                if (dashboardDesigner.isPartiallyLoaded)
                {
                    CheckPartiallyLoaded(dashboardDesigner);
                }

                // isCopyDashboard is set before saving and cleared only after loading ends or the
                // empty-dashboard branch returns; the source is saved with IsExport set.
                isCopyDashboard = true;
                dashboardDesigner.IsExport = true;
                dashboardDesigner.SaveDashboardReport(dashboardDesigner.CurrentDashboardReport.FilePath, dashboardDesigner.CurrentDashboardReport, false, false, null);
                // From here DashboardDesigner is the new copy, while the local dashboardDesigner
                // still refers to the source.
                this.DashboardDesigner = new DashboardDesigner();

                this.DashboardDesigner.CurrentDashboardReport.DashboardName = "Dashboard_" + this.DashboardDesigner.CurrentDashboardReport.Id.ToString().Replace('-', '_');
                this.DashboardDesigner.CurrentDashboardReport.DashboardDisplayName = UpdateDuplicateDashboardName(dashboardDesigner.CurrentDashboardReport.DashboardDisplayName, "_Copy");
                // The copy starts with no canvas rows of its own and takes the source's row count
                // as its target.
                this.DashboardDesigner.isLayoutLoaded = true;
                this.DashboardDesigner.prevCanvasRowCount = 0;
                this.DashboardDesigner.TempCanvasRowCount = dashboardDesigner.DesignCanvas.RowCount;
                this.DashboardDesigner.TabbedControls = new Dictionary<string, FrameworkElement>();
                var tabItem = new DesignerTabItem();
                tabItem.SetBinding(HeaderedContentControl.HeaderProperty, new Binding("CurrentDashboardReport.DashboardDisplayName") { Source = this.DashboardDesigner, Mode = BindingMode.TwoWay });
                tabItem.Header = this.DashboardDesigner.CurrentDashboardReport.DashboardDisplayName;
                tabItem.ContentType = DesignerTabItemType.DashboardDesigner;
                tabItem.Content = this.DashboardDesigner;
                tabItem.TabItemClosed += this.DashboardDesigner.tabItem_TabItemClosed;
                DesignerTab.Items.Add(tabItem);
                DesignerTab.SelectedItem = tabItem;
                this.SaveMenu.IsEnabled = true;
                // A source with no widgets needs no reload: the copy is registered at once, the
                // last designer (the copy) is selected, the flag is cleared and the method
                // returns.
                if (dashboardDesigner.CurrentDashboardReport.WidgetCollection.Count == 0)
                {
                    this.DashboardDesignerCollection.Add(this.DashboardDesigner);
                    this.dashboardDisplayNames.Add(this.DashboardDesigner.CurrentDashboardReport.DashboardName, this.DashboardDesigner.CurrentDashboardReport.DashboardDisplayName);
                    UpdateDashboardCollection();
                    dashboardContainer.SelectedDashboard = this.DashboardDesignerCollection[this.DashboardDesignerCollection.Count - 1].CurrentDashboardReport.DashboardDisplayName;
                    isCopyDashboard = false;
                    return;
                }
                // Dashboards with widgets are reloaded on a background worker while a busy alert
                // with no abort button is shown.
                var backgroundWorker = new System.ComponentModel.BackgroundWorker();
                AlertBox alertBox = new AlertBox() { IsBusy = true, AbortButton = { Visibility = Visibility.Hidden } };
                alertBox.WaitingText = ResourceWrapper.WaitingIndicatorSubtitleLoadingDashboard;
                alertBox.WaitingHeaderText = ResourceWrapper.WaitingIndicatorTitleReportLoading;

                backgroundWorker.DoWork += (obj, arg) =>
                    {
                        // The worker reads back the package from EnvironmentFolder\TempSave,
                        // starting by deserializing each XML data source file.
                        string sourcePath = EnvironmentFolder + "TempSave\\";
                        string sourceDataSources = EnvironmentFolder + @"TempSave\DataSources\";
                        dataSources = new List<DataSource>();
                        foreach (string type in Directory.GetFiles(sourceDataSources))
                        {
                            // The stream is stored in a field but disposed by the using block
                            // after each file.
                            _dataSourceFileStream = new FileStream(type, FileMode.Open);
                            using (_dataSourceFileStream)
                            {
                                var serializer = new XmlSerializer(typeof(DataSource));
                                var temp = serializer.Deserialize(_dataSourceFileStream) as DataSource;
                                dataSources.Add(temp);
                            }
                        }

                        LoadDataSources(dataSources, true, true);
                        // The selection is set back to the source's name on the UI thread, because
                        // DoWork runs on a worker thread and the container is a UI element.
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
                        {
                            dashboardContainer.SelectedDashboard = dashboardDesigner.CurrentDashboardReport.DashboardDisplayName;
                        }));
                        // Only the first file in the Dashboards folder is loaded.
                        string[] dashboards = System.IO.Directory.GetFiles(sourcePath + "Dashboards\\");
                        DashboardSerializableParameters organizerObject = new DashboardSerializableParameters();
                        string dashboardPath = dashboards[0];
                        // The organizer root is the file's grandparent folder, e.g.
                        // ...\TempSave\Dashboards\Report.xml gives ...\TempSave.
                        if (new DirectoryInfo(dashboardPath).Parent.Parent != null)
                        {
                            dashboardPath = new DirectoryInfo(dashboardPath).Parent.Parent.FullName;
                        }

                        DashboardOrganizer dashboardOrganizer = new DashboardOrganizer(organizerObject, dashboardPath);
                        // The report name is the file name without extension, and the matching
                        // setting is found by that name.
                        string dshboardReportName = System.IO.Path.GetFileNameWithoutExtension(dashboards[0]);
                        organizerObject = dashboardOrganizer.DeserializeDesiredDashboardPackageObjects(dshboardReportName);
                        var setting = organizerObject.Settings.SettingCollection.FirstOrDefault(s => s.DashboardName == dshboardReportName);

                        // Layouts are keyed by the setting Id with hyphens replaced by
                        // underscores, the same form used for generated dashboard names.
                        var layouts = organizerObject.DashboardLayouts.FirstOrDefault(l => l.DashboardId.Equals(setting.Id.ToString().Replace("-", "_")));
                        LoadDashboardLayoutFromStream(setting, organizerObject, layouts);
                        isCopyDashboard = false;
                        // TempSave is deleted recursively after loading, so the next copy starts
                        // from an empty folder.
                        Directory.Delete(sourcePath, true);

                        // The copy is added to the collection only after loading, so the completed
                        // handler finds it as the last item.
                        this.DashboardDesignerCollection.Add(this.DashboardDesigner);
                    };
                // Called from the UI thread before the worker starts, this Invoke runs at once and
                // copies the source's refresh settings and master-slave filter actions to the new
                // designer.
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(delegate
                {
                    var existingDashboardDesigner = this.DashboardDesignerCollection.FirstOrDefault(i => i.CurrentDashboardReport.DashboardDisplayName.Equals(selectedDashboard));
                    CloneDashboardRefreshSettings(existingDashboardDesigner, this.DashboardDesigner);
                    CloneDashboardMasterSlaveFilterActions(existingDashboardDesigner, this.DashboardDesigner);
                }));
                // The completed handler runs after DoWork: it clears the busy state, registers the
                // copy's name, refreshes the dashboard list and selects the last designer, which
                // is the copy.
                backgroundWorker.RunWorkerCompleted += (obj, arg) =>
                    {
                        alertBox.IsBusy = false;
                        this.dashboardDisplayNames.Add(this.DashboardDesigner.CurrentDashboardReport.DashboardName, this.DashboardDesigner.CurrentDashboardReport.DashboardDisplayName);
                        UpdateDashboardCollection();
                        dashboardContainer.SelectedDashboard = this.DashboardDesignerCollection[this.DashboardDesignerCollection.Count - 1].CurrentDashboardReport.DashboardDisplayName;
                    };
                // The argument passed to RunWorkerAsync is not read by the DoWork handler.
                backgroundWorker.RunWorkerAsync(this);
            }
        }
    }

}
