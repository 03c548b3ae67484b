/*
 * Names, renames and saves data sources, and renames dashboards, using the shared RdbDictionary of
 * connection properties keyed by data-source name. Saving goes through SaveDataSource: the named
 * source is wrapped by a DashboardSerializer and then written by a DashboardOrganizer to a .syds
 * file. SaveAtLocation and RecentConnectedDataSource both use that path, but SaveAtLocation copies
 * the existing recent file instead when a recent entry has the same id. A data-source rename
 * rewrites every reference to the old name before the UI lists are rebound: filter actions,
 * dynamic parameters, filter items, widget engines, reports, schema caches, join relations and the
 * dictionary key itself. Dashboard renames are checked for uniqueness across all open designers,
 * and the display-name map and the container's name list stay in their original order.
 */
#region NameSpaces

using DashboardApplication;
using DashboardApplication.ChildWindows;
using DashboardApplication.ChildWindows.Model;
using DashboardApplication.ChildWindows.UserControls.ViewModel;
using DashboardApplication.ChildWindows.Views;
using DashboardApplication.CustomControls;
using DashboardApplication.DashboardControls;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.DataConnection.Views;
using DashboardApplication.DesignLayout;
using DashboardApplication.Localization;
using DashboardApplication.Modules;
using DashboardApplication.Modules.Controls;
using DashboardApplication.Serialization;
using DashboardApplication.Views;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization.Dashboard;
using Syncfusion.Dashboard.Serialization;
using Syncfusion.Dashboard.Serialization.Miscellaneous.Organizer;
using Syncfusion.Dashboard.Serialization.Serialization.DataSources;
using Syncfusion.Dashboard.Encryption;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.Dashboard.Base.Serialization;
using System.Text.RegularExpressions;
using System.Windows.Input;

#endregion

namespace DashboardApplication
{
    /// <summary>
    /// Interaction logic for DashboardDesigner.xaml
    /// </summary>
    public partial class DashboardDesigner : UserControl, IDisposable
    {
        #region public methods

        /// <summary>
        /// Saves at the specified location.
        /// </summary>
        private void SaveAtLocation()
        {
            // The selected list item is turned into a string, and a null selection gives an empty
            // string, so nothing happens when no data source is selected.
            var selectedDataSource = Convert.ToString(MainWindow.DesignerTab.DataSourceContainer.AddedDataSourceList.SelectedItem, CultureInfo.InvariantCulture);
            if (!string.IsNullOrEmpty(selectedDataSource))
            {
                SaveFileDialog savefileDialog = new SaveFileDialog();
                // The dialog is limited to .syds files, and the suggested file name is the data
                // source's own name.
                savefileDialog.Filter = MainWindow.ResourceHandler.OrganizationName + " " + ResourceWrapper.OpenFileDialogSaveAtLocationDashboardDataSource + ".syds)|*.syds";

                savefileDialog.FileName = selectedDataSource;
                // ShowDialog returns a nullable bool, and its Value is true only when the user
                // confirmed a path.
                if (savefileDialog.ShowDialog().Value)
                {
                    var reportPath = savefileDialog.FileName;
                    // The indexer expects the selected name to be a key of RdbDictionary; the id
                    // it yields links the source to an entry in the recent list.
                    var id = DataSourceWizardViewModel.RdbDictionary[selectedDataSource].DataSourceId;
                    // With no recent entry for this id, the source is serialized afresh; otherwise
                    // the recent .syds file already on disk is copied to the chosen path.
                    if (!MainWindow.RecentDataSourceList.ToList().Any(i => i.Id == id))
                    {
                        SaveDataSource(reportPath, selectedDataSource, false, null);
                    }
                    else
                    {
                        var dataSourceName = MainWindow.RecentDataSourceList.Where(i => i.Id == id).ToList();
                        CopyDataSource(reportPath, dataSourceName[0].DataSourcePath);
                    }
                }
                // The export flag is cleared whether the dialog was confirmed or cancelled.
                IsExportDataSource = false;
            }
        }

        /// <summary>
        /// Because overwrite is true, a file already at reportpath is replaced rather than causing
        /// an exception.
        /// </summary>
        private static void CopyDataSource(string reportpath, string dataSourcePath)
        {
            File.Copy(dataSourcePath, reportpath, true);
        }

        /// <summary>
        /// Saves the data source.
        /// </summary>
        /// <param name="reportPath">The report path.</param>
        /// <param name="selectedDataSource">The selected data source.</param>
        /// <param name="publishModel"></param>
        public static void SaveDataSource(string reportPath, string selectedDataSource, bool isFromPublish,PublishServerModel publishModel , CancellationToken token = default(CancellationToken))
        {
            // There are two stages: WrapDataSource gathers the named source, plus publish details
            // when isFromPublish is set, into the serializer's DataSources collection, and the
            // organizer then writes that collection to reportPath. The token reaches only the
            // wrapping stage.
            var dashboardSerializer = new DashboardSerializer();
            dashboardSerializer.WrapDataSource(selectedDataSource,isFromPublish, publishModel, token);
            var serializer = new DashboardOrganizer(new DashboardSerializableParameters { DataSources = dashboardSerializer.DataSources }, reportPath);
            serializer.SerializeAllDataSourceObjects();
        }

        /// <summary>
        /// Recents the connected data source.
        /// </summary>
        public void RecentConnectedDataSource(string selectedDataSource)
        {
            // The folder path is built by plain concatenation, so the constant must supply the
            // separator; the file path is then folder + name + ".syds".
            var dataSourceFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
                                                 FileAndDirectoryConstants.SyncfusionDataSources;
            // The folder is created first so that SaveDataSource has somewhere to write on first
            // use.
            if (!Directory.Exists(dataSourceFolder))
            {
                Directory.CreateDirectory(dataSourceFolder);
            }
            // When the recent list is full (count at or above recentReportCount_Max) and no entry
            // already points at this name's file, the file of the entry at index max - 1 is
            // deleted to make room. For example, with a maximum of 5 and five entries, the fifth
            // entry's file goes; re-saving a name already in the list deletes nothing.
            if (MainWindow.RecentDataSourceList != null && MainWindow.RecentDataSourceList.Count >= recentReportCount_Max && !MainWindow.RecentDataSourceList.Any(i => i.DataSourcePath.Equals(dataSourceFolder + selectedDataSource + ".syds")))
            {
                File.Delete(MainWindow.RecentDataSourceList[recentReportCount_Max - 1].DataSourcePath.ToString());
            }
            Guid id;
            var filepath = dataSourceFolder + selectedDataSource + ".syds";
            // Only names known to RdbDictionary are written; an unknown name writes no file and
            // adds nothing to the recent list.
            if (DataSourceWizardViewModel.RdbDictionary.ContainsKey(selectedDataSource))
            {
                SaveDataSource(filepath, selectedDataSource, false, null);
            }
            if (DataSourceWizardViewModel.RdbDictionary.ContainsKey(selectedDataSource))
            {
                // The dictionary's own id is reused, so SaveAtLocation can later match this recent
                // entry by id.
                id = DataSourceWizardViewModel.RdbDictionary[selectedDataSource].DataSourceId;
            }
            else
            {
                id = Guid.NewGuid();
            }
            if (DataSourceWizardViewModel.RdbDictionary.ContainsKey(selectedDataSource))
            {
                // The recent list records the name, the file path and the id for this source.
                UpdateRecentDataSourceList(selectedDataSource, filepath, id, false);
            }
        }
        /// <summary>
        /// Gets the name of the new data source.
        /// </summary>
        /// <param name="DataSourceName">Name of the data source.</param>
        /// <returns></returns>
        internal string GetNewDataSourceName(string DataSourceName)
        {
            // With no data sources at all, and no designer tab already titled with the given name,
            // the first name is "DataSource1".
            if (DataSourceWizardViewModel.RdbDictionary.Keys.Count == 0 && !MainWindow.DesignerTab.Items.Cast<DesignerTabItem>().Any(j => Convert.ToString(j.Header, CultureInfo.InvariantCulture).Equals(DataSourceName)))
            {
                DataSourceName = "DataSource1";
            }
            else
            {
                DataSourceName = string.Empty;
                // This loop has no upper bound and stops at the first i whose name is neither a
                // dictionary key nor a tab header. For example, keys DataSource1 and DataSource3
                // plus a tab DataSource2 give DataSource4. The name passed in plays no part in
                // this branch.
                for (int i = 1;; i++)
                {
                    if (!DataSourceWizardViewModel.RdbDictionary.Keys.Any(x => x == "DataSource" + i) && !MainWindow.DesignerTab.Items.Cast<DesignerTabItem>().Any(j => Convert.ToString(j.Header, CultureInfo.InvariantCulture).Equals("DataSource" + i)))
                    {
                        DataSourceName = "DataSource" + i;
                        break;
                    }
                }
            }
            return DataSourceName;
        }
        /// <summary>
        /// Gets the new name of the widget.
        /// </summary>
        /// <param name="widgetName">Name of the data widget.</param>
        /// <param name="keyName">Name of the key.</param>
        /// <returns></returns>
        internal string GetWidgetName(string widgetName, string keyName)
        {
            // The plain concatenation is used when it is free; otherwise the lowest free index
            // from 1 is appended. For example, "Chart" + "Bar" with ChartBar and ChartBar1 taken
            // gives ChartBar2.
            if (!CurrentDashboardReport.WidgetCollection.Keys.Any(key => key == widgetName + keyName))
            {
                widgetName = widgetName + keyName;
            }
            else
            {
                for (int index = 1;; index++)
                {
                    if (CurrentDashboardReport.WidgetCollection.Keys.Any(x => x == widgetName + keyName + index))
                    {
                        continue;
                    }
                    widgetName = string.Concat(widgetName, keyName, index);
                    break;
                }
            }
            return widgetName;
        }

        /// <summary>
        /// Updates the name of the dashboard.
        /// </summary>
        /// <param name="newName">The new name.</param>
        /// <param name="designer">The designer.</param>
        internal void UpdateDashboardName(string newName, DashboardDesigner designer)
        {
            var dashboardContainer = MainWindow.DesignerTab.DashboardContainer;
            // Untitled dashboards carry names of the form base_number, so splitting on '_' yields
            // the base and its number.
            var dashboardNames = designer.CurrentDashboardReport.DashboardDisplayName.Split('_');
            if (designer != null)
            {
                // The duplicate check covers every open designer except the one being renamed. On
                // a clash the title is restored and the selection re-synced, and nothing is
                // renamed.
                if (MainWindow.DashboardDesignerCollection.Any(i => i != designer && i.CurrentDashboardReport.DashboardDisplayName.Equals(newName)))
                {
                    AlertBox.Show(ResourceWrapper.DashboardAlreadyExists, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    designer.DesignPanel.DashboardTitle = designer.CurrentDashboardReport.DashboardDisplayName;
                    MainWindow.UpdateDashboardCollection();
                    DashboardContainer.SelectedDashboard = MainWindow.DashboardDesigner.CurrentDashboardReport.DashboardDisplayName;
                    return;
                }

                // Only a two-part untitled name hands its number back: when the number is recorded
                // under the base in _addedDashboardNames, RemoveDashboardName drops it. The loop
                // runs at most count + 1 times and stops at the first match.
                if (dashboardNames[0].Contains(ResourceWrapper.DashboardDesignerUntitledDashboard) && dashboardNames.Length == 2)
                {
                    int handle = 0;
                    for (var i = MainWindow._addedDashboardNames.ContainsKey(dashboardNames[0]) ?
                        MainWindow._addedDashboardNames[dashboardNames[0]].Count + 1 : 0; i > 0; i--)
                    {
                        if (int.TryParse(dashboardNames[1], out handle) &&
                            MainWindow._addedDashboardNames[dashboardNames[0]].Contains(int.Parse(dashboardNames[1],
                                CultureInfo.InvariantCulture)))
                        {
                            MainWindow.RemoveDashboardName(designer.CurrentDashboardReport.DashboardDisplayName);
                            break;
                        }
                    }
                }
                MainWindow.GetDashboardName(newName);
                // The old name is captured before it is overwritten, because the display-name map
                // and the container list are both searched by it.
                var oldName = designer.CurrentDashboardReport.DashboardDisplayName;
                designer.CurrentDashboardReport.DashboardDisplayName = newName;
                designer.DesignPanel.DashboardTitle = newName;
                designer.DashboardContainer.CurrentDashboardName = newName;

                List<string> dashboardNames1 = new List<string>();
                if (dashboardContainer.DashboardCollection != null)
                    dashboardNames1.AddRange(dashboardContainer.DashboardCollection);
                // The map key whose value is the old name is re-added with the new name.
                // FirstOrDefault yields the key type's default when no value matches.
                var key = MainWindow.dashboardDisplayNames.FirstOrDefault(i => i.Value == oldName).Key;
                MainWindow.dashboardDisplayNames.Remove(key);
                MainWindow.dashboardDisplayNames.Add(key, newName);
                // The old name's position is kept so the new name takes the same place; if the old
                // name was absent, the new name is not inserted.
                int index = dashboardNames1.IndexOf(oldName);
                dashboardNames1.Remove(oldName);

                if (index >= 0)
                    dashboardNames1.Insert(index, newName);
                // Clearing the collection before assigning the rebuilt list makes the container
                // receive a fresh value to display.
                dashboardContainer.DashboardCollection = null;
                dashboardContainer.DashboardCollection = dashboardNames1;

                DashboardContainer.SelectedDashboard =
                    MainWindow.DashboardDesigner.CurrentDashboardReport.DashboardDisplayName;
                // A selected filter area is handed back to the designer tab so its selection stays
                // in step after the rename.
                if (SelectedControl is DashboardFilterArea)
                {
                    MainWindow.DesignerTab.SelectedControl = SelectedControl as DashboardFilterArea;
                }
            }
        }

        /// <summary>
        /// Updates the name of the data source.
        /// </summary>
        /// <param name="newName">The new name.</param>
        /// <param name="oldname">The oldname.</param>
        /// <param name="editableTextItem">The editable text item.</param>
        internal void UpdateDataSourceName(string newName, string oldname, EditableTextItem editableTextItem)
        {
            var dataSourceContainer = MainWindow.DesignerTab.DataSourceContainer;
            // A name absent from RdbDictionary belongs to a source still being designed in
            // DataDesignView. In that case only its view model and both schema collections take
            // the new name, with no validation, and the method returns.
            if (!DataSourceWizardViewModel.RdbDictionary.ContainsKey(oldname))
            {
                if (DataDesignView != null && (DataDesignView.ViewModel != null))
                {
                    DataDesignView.ViewModel.DataSourceName = newName;
                    foreach (var schemaInfo in DataDesignView.ViewModel.SchemaInfoCollectionDetails)
                    {
                        schemaInfo.DataSourceName = newName;
                        if (schemaInfo.SchemaInfoCollection.Count > 0)
                        {
                            schemaInfo.SchemaInfoCollection.ForEach(i => i.DataSourceName = newName);
                        }
                    }
                    if (DataDesignView.ViewModel.OriginalSchemaCollection != null)
                    {
                        foreach (var schemaInfo in DataDesignView.ViewModel.OriginalSchemaCollection)
                        {
                            schemaInfo.DataSourceName = newName;
                            if (schemaInfo.SchemaInfoCollection.Count > 0)
                            {
                                schemaInfo.SchemaInfoCollection.ForEach(i => i.DataSourceName = newName);
                            }
                        }
                    }
                }
                return;
            }
            // The new name must be 1 to 255 characters, with none of \ / : * ? " < > |, and its
            // first character may also not be a dot. For example, "Sales.2" passes and ".Sales"
            // fails. On failure the edited text goes back to the old name.
            if (!Regex.IsMatch(newName, "^[^\\\\\\./:\\*\\?\\\"<>\\|]{1}[^\\\\/:\\*\\?\\\"<>\\|]{0,254}$"))
            {
                AlertBox.Show(ResourceWrapper.DataSourceContainsSpecialCharacter + @" < > |", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                if (editableTextItem != null)
                {
                    editableTextItem.Text = oldname;
                }
                return;
            }
            // Renaming to the same name is let through, but a clash with another existing source
            // is rejected and the text reverted.
            if (DataSourceWizardViewModel.RdbDictionary.ContainsKey(newName) &&
                !newName.Equals(Convert.ToString(oldname, CultureInfo.InvariantCulture)))
            {
                AlertBox.Show(ResourceWrapper.DataSourceAlreadyExists, MessageBoxButton.OK,
                    MessageBoxImage.Asterisk);
                if (editableTextItem != null)
                {
                    editableTextItem.Text = oldname;
                }
                return;
            }
            //checking for the existing dataSource to update the respective MasterSlaveActions in Dashboard Filter.

            var filterColumInfo = ((Application.Current.MainWindow as MainWindow).DashboardDesigner.MasterSlaveFilterActions);
            // In the master-slave filter actions, every filter case targeting the old source gets
            // the new name in both its target and its temporary target.
            if (filterColumInfo != null && filterColumInfo.Count != 0 && oldname != newName)
            {
                var filterShells = filterColumInfo.SelectMany(i => i.FilterActions).Select(j => j.FilterCases);
                foreach (var filterShell in filterShells)
                {
                    var firstOrDefault = filterShell.Where(i => i.TargetDataSource == oldname);
                    foreach (var filterShell1 in firstOrDefault)
                    {
                        filterShell1.TempTargetDataSource = filterShell1.TargetDataSource = newName;
                    }

                }
            }
            //checking for the existing dataSource to update the respective MasterSlaveActions for Dynamic Query Parameter Filter.
            var dynamicFilterColumInfo = (Application.Current.MainWindow as MainWindow).ViewModel.DynamicQueryParameters;
            if (dynamicFilterColumInfo != null)
            {
                // Only parameters in dynamic mode that read from the old source are repointed.
                if (dynamicFilterColumInfo.Count > 0 && oldname != newName)
                {
                    foreach (DashboardParameter dashboardParameter in dynamicFilterColumInfo)
                    {
                        if (dashboardParameter.Mode == ParameterMode.Dynamic)
                        {
                            if (dashboardParameter.DataSource == oldname)
                            {
                                dashboardParameter.DataSource = newName;
                            }
                        }
                    }
                }
            }
            //checking for the existing dataSource to update the respective Filter datasource name in dashboard filter area
            var filterInfo = CurrentDashboardReport.FilterLayout.FilterItems;
            // Only filter items that used the old source change. Their relational report and its
            // first column element also take the new name when columns exist.
            if (filterInfo != null && filterInfo.Count != 0 && !oldname.Equals(newName))
            {
                foreach (FilterItemSerializer filterItemSerializer in filterInfo)
                {
                    // Only filter items that used the old source are set to the new name, and only
                    // the first column element of their report is updated.
                    if (!oldname.Equals(filterItemSerializer.DatasourceName))
                    {
                        continue;
                    }
                    filterItemSerializer.DatasourceName = newName;
                    if (filterItemSerializer.RelationalReport != null && filterItemSerializer.RelationalReport.ColumnElements != null && filterItemSerializer.RelationalReport.ColumnElements.Count != 0)
                    {
                        filterItemSerializer.RelationalReport.ColumnElements[0].DataSourceName = newName;
                        filterItemSerializer.RelationalReport.DataSourceName = newName;
                    }
                }
            }

            // Cached schema collections move to the new key. Removing before adding means a
            // same-name rename does not raise a duplicate-key error.
            if (MainWindow.ListOfOldSchemaCollections.ContainsKey(oldname))
            {
                var fileOperation = MainWindow.ListOfOldSchemaCollections[oldname];
                MainWindow.ListOfOldSchemaCollections.Remove(oldname);
                MainWindow.ListOfOldSchemaCollections.Add(newName, fileOperation);
            }

            if (MainWindow.ListOfOldSchemaCollectionsForQueryView.ContainsKey(oldname))
            {
                var fileOperation = MainWindow.ListOfOldSchemaCollectionsForQueryView[oldname];
                MainWindow.ListOfOldSchemaCollectionsForQueryView.Remove(oldname);
                MainWindow.ListOfOldSchemaCollectionsForQueryView.Add(newName, fileOperation);
            }

            if (DataSourceWizardViewModel.RdbDictionary.ContainsKey(oldname))
            {
                var mainWindow = (Application.Current.MainWindow as MainWindow);
                var relationalConnectionProperties = DataSourceWizardViewModel.RdbDictionary[oldname];
                // The earlier checks returned on any clash with another name, so the key can exist
                // here only when newName equals oldname. That case skips all updates and reports a
                // failed update.
                if (DataSourceWizardViewModel.RdbDictionary.Any(i => i.Key.Equals(newName)) != true)
                {
                    //checking for the existing dataSource to update the respective datasource name in Reports
                    foreach (var dashboardDesigner in MainWindow.DashboardDesignerCollection)
                    {
                        // Widgets in every open designer whose data engine reads the old source
                        // are repointed.
                        foreach (var obj in dashboardDesigner.CurrentDashboardReport.WidgetCollection.Values)
                        {
                            var dataControl = obj as DashboardDataControl;
                            if (dataControl != null && (dataControl.DataEngine != null && dataControl.DataEngine.DataSourceName.Equals(oldname)))
                            {
                                dataControl.DataEngine.DataSourceName = newName;
                            }
                        }
                        // For each report, the report's own name and each column, row and
                        // calculation element are checked and renamed separately.
                        foreach (var relationalReport in dashboardDesigner.CurrentDashboardReport.Reports)
                        {
                            if (relationalReport.DataSourceName.Equals(oldname))
                            {
                                relationalReport.DataSourceName = newName;
                            }
                            foreach (var schemaInfo in relationalReport.ColumnElements)
                            {
                                if (schemaInfo.DataSourceName.Equals(oldname))
                                {
                                    schemaInfo.DataSourceName = newName;
                                }
                            }
                            foreach (var schemaInfo in relationalReport.RowElements)
                            {
                                if (schemaInfo.DataSourceName.Equals(oldname))
                                {
                                    schemaInfo.DataSourceName = newName;
                                }
                            }
                            foreach (var schemaInfo in relationalReport.Calculations)
                            {
                                if (schemaInfo.DataSourceName.Equals(oldname))
                                {
                                    schemaInfo.DataSourceName = newName;
                                }
                            }
                        }
                    }

                    //checking for the existing dataSource to update the respective datasource name in RdbDictionary
                    relationalConnectionProperties = UpdateSchemaDataSourceName(relationalConnectionProperties, newName);
                    // The same connection-properties object is renamed in place, after
                    // UpdateSchemaDataSourceName has updated its schema names.
                    relationalConnectionProperties.DataSourceName = newName;
                    relationalConnectionProperties.DataEngine.DataSourceName = newName;
                    if (relationalConnectionProperties.DataEngine.MultiDataSourceJoinRelations != null)
                    {
                        if (relationalConnectionProperties.DataEngine.MultiDataSourceJoinRelations.Count > 0)
                        {
                            foreach (var multiDataSourceJoinRelation in relationalConnectionProperties.DataEngine.MultiDataSourceJoinRelations)
                            {
                                // Each join relation has at most one side renamed, and the left
                                // side is checked first.
                                if (multiDataSourceJoinRelation.LeftDataSource.Equals(oldname))
                                {
                                    multiDataSourceJoinRelation.LeftDataSource = newName;
                                }
                                else if (multiDataSourceJoinRelation.RightDataSource.Equals(oldname))
                                {
                                    multiDataSourceJoinRelation.RightDataSource = newName;
                                }
                            }
                        }
                    }
                    var index =
                        (Application.Current.MainWindow as MainWindow).ViewModel.RelationDataSources.IndexOf(oldname);
                    // The entry is added under the new key before the old key is removed, so the
                    // source is never missing from the dictionary. For a moment the same object
                    // sits under both keys.
                    DataSourceWizardViewModel.RdbDictionary.Add(newName, relationalConnectionProperties);
                    if (MainWindow.ViewModel.RelationalDataManagerList != null)
                    {
                        // The relational data manager entry is re-keyed only when one existed
                        // under the old name.
                        if (MainWindow.ViewModel.RelationalDataManagerList.ContainsKey(oldname))
                        {
                            MainWindow.ViewModel.RelationalDataManagerList.Remove(oldname);
                            MainWindow.ViewModel.RelationalDataManagerList.Add(newName,
                                relationalConnectionProperties.DataEngine);
                        }
                    }
                    DataSourceWizardViewModel.RdbDictionary.Remove(oldname);
                    if ((DataSourceWizardViewModel.RdbDictionary != null) &&
                        (DataSourceWizardViewModel.RdbDictionary.Count > 0))
                    {
                        // Blending engines are rebuilt from the relational engines whenever at
                        // least one source remains.
                        BlendingDataEngine.GetBlendingEngines(
                            DataSourceWizardViewModel.GetRelationalEngines());
                    }
                    // The display list is rebuilt from the dictionary keys, with duplicates
                    // skipped.
                    MainWindow.ViewModel.RelationDataSources.Clear();
                    foreach (string dataSourceName in DataSourceWizardViewModel.RdbDictionary.Keys)
                    {
                        if (!MainWindow.ViewModel.RelationDataSources.Contains(dataSourceName))
                        {
                            MainWindow.ViewModel.RelationDataSources.Add(dataSourceName);
                        }
                    }
                    // Resetting ItemsSource to null before binding the sorted names makes the list
                    // redraw with the new name in order.
                    dataSourceContainer.AddedDataSourceList.ItemsSource = null;
                    dataSourceContainer.AddedDataSourceList.ItemsSource = mainWindow.ViewModel.RelationDataSources.OrderBy(i => i);
                    //checking for the existing dataSource to update the respective datasource name in dataView
                    var dataView = mainWindow.DesignerTab.Items.Cast<DesignerTabItem>().FirstOrDefault(i => Convert.ToString(i.Header, CultureInfo.InvariantCulture) == Convert.ToString(oldname, CultureInfo.InvariantCulture));
                    if (dataView != null)
                    {
                        (dataView.Content as DataDesignView).ViewModel.DataSourceName = newName;
                    }

                    //for controldesigner updation.
                    if (mainWindow.DashboardDesigner.SelectedControl != null)
                    {
                        // The control-designer tab is found by the selected control's name. Its
                        // source list is rebound and the selection is reset to the control's
                        // engine name, which is already the new name if it used the old one.
                        var tabItem =
                            mainWindow.DesignerTab.Items.Cast<DesignerTabItem>().FirstOrDefault(
                                i => i.Name == mainWindow.DashboardDesigner.SelectedControl.Name);
                        if (tabItem != null && tabItem.Content is ControlDesigner)
                        {
                            ControlDesigner designer = tabItem.Content as ControlDesigner;
                            designer.DataSourceList.ItemsSource = null;
                            designer.DataSourceList.ItemsSource = mainWindow.ViewModel.RelationDataSources;
                            if (mainWindow.DashboardDesigner.SelectedControl is DashboardDataControl)
                                if ((mainWindow.DashboardDesigner.SelectedControl as DashboardDataControl).DataEngine != null)
                                {
                                    designer.DataSourceList.SelectedItem =
                                        (mainWindow.DashboardDesigner.SelectedControl as DashboardDataControl).
                                            DataEngine.DataSourceName;
                                }
                        }
                    }
                    // The new name is selected in the container so the renamed source stays
                    // highlighted.
                    dataSourceContainer.AddedDataSourceList.SelectedItem = newName;
                    // With an open data view, the tab is retitled and the view is flagged to
                    // rewrite its file. With no open view, RecentConnectedDataSource saves the
                    // source under the new name into the recent folder.
                    if (dataView != null && dataView.Content is DataDesignView)
                    {
                        dataView.Header = newName;
                        if (DataDesignView == null)
                        {
                            DataDesignView = dataView.Content as DataDesignView;
                        }
                        DataDesignView.ViewModel.UpdateDataSourceFile = true;
                    } else if (dataView == null) {
                        RecentConnectedDataSource(newName);
                    }
                    // The container reads this flag to learn that the rename went through.
                    dataSourceContainer.DataSourceNameUpdateStatus = true;
                }
                else
                {
                    dataSourceContainer.DataSourceNameUpdateStatus = false;
                }
            }
        }
        /// <summary>
        /// Updates the data source description.
        /// </summary>
        /// <param name="newDescription">The new description.</param>
        /// <param name="dataSourceName">Name of the data source.</param>
        internal static void UpdateDataSourceDescription(string newDescription, string dataSourceName)
        {
            // Names not in RdbDictionary are ignored, and the description is left unchanged.
            if (DataSourceWizardViewModel.RdbDictionary.ContainsKey(dataSourceName))
            {
                DataSourceWizardViewModel.RdbDictionary[dataSourceName].DataSourceDescription = newDescription;
            }
        }
        #endregion
    }
}
