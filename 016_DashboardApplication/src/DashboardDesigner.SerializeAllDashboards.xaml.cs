/*
 * Gathers the data sources, dashboard layouts, widget reports, filters, settings and parameters
 * for each dashboard name in DashboardContainer.DashboardCollection into one
 * DashboardSerializableParameters object. A dashboard that has an open designer goes through the
 * Serialize* helpers. A dashboard without one is read back from the XML files under
 * EnvironmentFolder\TempDir and added to the parameter object directly. GetUsedDatasourceList
 * walks the same two paths to collect the data source names that reports, dynamic parameters and
 * filter items refer to, so that a publish serializes only those. Both IsBlendingControl overloads
 * reduce one report's fields to distinct data source names. SerializeAllDashboards also appends to
 * the shared title/description and setting collections and reassigns MainWindow.DashboardDesigner
 * as it runs.
 */
using DashboardApplication;
using DashboardApplication.ChildWindows;
using DashboardApplication.ChildWindows.Model;
using DashboardApplication.ChildWindows.ViewModel;
using DashboardApplication.DashboardControls;
using DashboardApplication.DataConnection.Model;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.DesignLayout;
using DashboardApplication.Modules;
using DashboardApplication.Modules.Controls;
using DashboardApplication.ViewModel;
using Microsoft.Win32;
using Newtonsoft.Json;
using Syncfusion.Dashboard;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.Dashboard;
using Syncfusion.Dashboard.Json.Base;
using Syncfusion.Dashboard.Linq;
using Syncfusion.Dashboard.Serialization.Miscellaneous.Organizer;
using Syncfusion.DashboardDesigner.Security;
using Syncfusion.Server.Base.Encryption;
using Syncfusion.Windows.Shared;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.Http.Headers;
using System.ServiceModel.Security;
using System.Threading;
using System.Web.Script.Serialization;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;

namespace DashboardApplication
{
    /// <summary>
    /// Interaction logic for DashboardDesigner.xaml
    /// </summary>
    public partial class DashboardDesigner : UserControl, IDisposable
    {
        /// <summary>
        /// Runs its steps in a fixed order: first the data sources, then each dashboard's layout,
        /// settings, widgets and filter, then the shared settings, then the dashboard parameters,
        /// and last the global filter. Every result is written into serializableParameter.
        /// tempWidgetsPath is used only by isAlreadyLoaded, to skip widget files in the file-based
        /// branch.
        /// </summary>
        private void SerializeAllDashboards(bool fromPublish, bool isBookmark, List<PublishServerModel>
            publishServerModel, DashboardSerializableParameters serializableParameter, string tempWidgetsPath)
        {
            // When publishing, a data source is serialized only if GetUsedDatasourceList returned
            // its dictionary key. Otherwise every entry in RdbDictionary is serialized. In both
            // cases the value's DataSourceName is what gets passed on.
            if (fromPublish)
            {
                var usedDataSourceList = GetUsedDatasourceList();
                foreach (KeyValuePair<string, RelationalConnectionProperties> rdb in DataSourceWizardViewModel.RdbDictionary)
                {
                    if (usedDataSourceList.Contains(rdb.Key))
                    {
                        SerializeDataSource(rdb.Value.DataSourceName, fromPublish, isBookmark, publishServerModel,
                            serializableParameter);
                    }
                }
            }
            else
            {
                foreach (KeyValuePair<string, RelationalConnectionProperties> rdb in DataSourceWizardViewModel.RdbDictionary)
                {
                    SerializeDataSource(rdb.Value.DataSourceName, fromPublish, isBookmark, publishServerModel,
                        serializableParameter);
                }
            }

            foreach (string dashboard in DashboardContainer.DashboardCollection)
            {
                // Dashboards are matched to open designers by display name. With duplicate names
                // the first designer wins. A null result means the dashboard is not open, which
                // sends it to the file-based branch below.
                var dashboardDesigner = MainWindow.DashboardDesignerCollection.FirstOrDefault(i => i.CurrentDashboardReport.DashboardDisplayName == dashboard);
                if (dashboardDesigner != null)
                {
                    var CurrentDashboard = dashboardDesigner.CurrentDashboardReport;
                    // MainWindow.DashboardDesigner is switched to each designer in turn before its
                    // helpers run, and it is not restored after the loop.
                    MainWindow.DashboardDesigner = dashboardDesigner;
                    SerializeDashboardLayout(CurrentDashboard, fromPublish, isBookmark, serializableParameter);
                    SerializeSettings(dashboardDesigner, CurrentDashboard, fromPublish, IsPreviewClick, false);
                    SerializeDashboardSettings(dashboardDesigner, CurrentDashboard, fromPublish, IsPreviewClick, false);
                    // Widgets placed in the filter area, and the filter area itself, are left out
                    // here; the filter is handled separately below. The cast requires every
                    // collection value to be a DashboardControl, otherwise it throws
                    // InvalidCastException.
                    foreach (var widget in CurrentDashboard.WidgetCollection.Values.Where(i => ((DashboardControl)i).IsInFilterArea == false &&
                                !(i is DashboardFilterArea)))
                    {
                        // A custom-range card points ResourceDataLocation at the Resources folder
                        // only when at least one checked range has an icon. Nothing in this method
                        // clears the value again, so one such widget affects the whole output.
                        var ejWidget = widget as DashboardEjCard;
                        if (ejWidget != null && ejWidget.IsCustomRange && ejWidget.CustomRangeSettings != null)
                        {
                            if (ejWidget.CustomRangeSettings.CardRangeSettings.Any(i => i.IsChecked && i.RangeIcon != null))
                            {
                                serializableParameter.ResourceDataLocation = EnvironmentFolder + "Resources\\";
                            }
                        }

                        // Image widgets and bubble or choropleth maps also set
                        // ResourceDataLocation. Custom widgets instead have their files handled
                        // first. Every widget that passes the filter, of any type, then reaches
                        // SerializeWidgets.
                        if (widget is DashboardImage || widget is DashboardEjBubbleMap || widget is DashboardEjChoroplethMap)
                        {
                            serializableParameter.ResourceDataLocation = EnvironmentFolder + "Resources\\";
                        }
                        else if (widget is DashboardCustomWidget)
                        {
                            SerailizeCustomWidgetsFile(serializableParameter, widget);
                        }
                        SerializeWidgets(CurrentDashboard, widget, fromPublish, IsPreviewClick, isBookmark, false, publishServerModel,
                            serializableParameter);
                    }

                    // A dashboard's own filter is serialized only when its FilterLayout has a
                    // non-empty FilterName.
                    if (!string.IsNullOrEmpty(CurrentDashboard.FilterLayout.FilterName))
                    {
                        SerializeFilters(CurrentDashboard, fromPublish, isBookmark, publishServerModel,
                            serializableParameter);
                    }
                }
                else if (MainWindow.dashboardReports != null)
                {
                    // This branch handles a dashboard that has no open designer but is listed in
                    // MainWindow.dashboardReports. Its layout, widgets, filter and settings are
                    // read from the TempDir files rather than from live objects.
                    var dashboardLayout = new DashboardLayout();
                    var settingsWithTitle = new SettingsWithTitle();
                    var baseFolderPath = EnvironmentFolder + "TempDir\\";
                    var destinationimagePath = EnvironmentFolder + "Resources\\Image\\";
                    // The destination image folder is created first, so that the copy below has a
                    // target even when it is the first copy.
                    if (!Directory.Exists(destinationimagePath))
                    {
                        Directory.CreateDirectory(destinationimagePath);
                    }
                    // Saved images are copied from TempDir into the live Resources folder, with
                    // the final argument set to true. ResourceDataLocation is set only if that
                    // source folder exists.
                    if (Directory.Exists(baseFolderPath + "Resources\\Image\\"))
                    {
                        FileAndDirectoryConstants.DirectoryCopy(baseFolderPath + "Resources\\Image\\", destinationimagePath, true);
                        serializableParameter.ResourceDataLocation = EnvironmentFolder + "Resources\\";
                    }
                    // The saved maps' own shape files (Shapes\<name>.json) are copied the same way.
                    if (Directory.Exists(baseFolderPath + "Resources\\Shapes\\"))
                    {
                        FileAndDirectoryConstants.DirectoryCopy(baseFolderPath + "Resources\\Shapes\\", EnvironmentFolder + "Resources\\Shapes\\", true);
                        serializableParameter.ResourceDataLocation = EnvironmentFolder + "Resources\\";
                    }
                    // Directory.GetFiles returns only the files directly in TempDir, not those in
                    // its Widgets or Filters subfolders. The last entry returned is read as the
                    // settings file. If TempDir holds no files, the index is -1 and the call
                    // throws.
                    if (Directory.Exists(baseFolderPath))
                    {
                        var settingsFilesPath = Directory.GetFiles(baseFolderPath);
                        settingsWithTitle = MainWindow.DeserializeSettingsFile(settingsFilesPath[settingsFilesPath.Length - 1]);
                    }

                    // The display name is matched against a Title to find its DashboardName, which
                    // is then the key into dashboardReports.
                    if (settingsWithTitle.TitleDescriptionCollection.Any(i => i.Title.Equals(dashboard)))
                    {
                        string dashboardname = settingsWithTitle.TitleDescriptionCollection.FirstOrDefault(i => i.Title.Equals(dashboard)).DashboardName;
                        var dashboardPath = MainWindow.dashboardReports[dashboardname];

                        // The stream goes into the _dashboardFileStream field, and the using block
                        // disposes it once deserialization and rescaling finish.
                        using (_dashboardFileStream = new FileStream(dashboardPath, FileMode.Open))
                        {
                            dashboardLayout = xmlDashboardSerializer.Deserialize(_dashboardFileStream) as DashboardLayout;
                            foreach (DashboardItem dashboardItem in dashboardLayout.Layout)
                            {
                                // Layouts from the old canvas are doubled in each direction unless
                                // a dashboard is being copied. For example, an item at Column 3
                                // with ColumnSpan 2 becomes Column 6 with ColumnSpan 4, and a zero
                                // position stays 0.
                                if (MainWindow.IsOldCanvas && !MainWindow.isCopyDashboard)
                                {
                                    dashboardItem.Column = dashboardItem.Column == 0 ? dashboardItem.Column : dashboardItem.Column * 2;
                                    dashboardItem.Row = dashboardItem.Row == 0 ? dashboardItem.Row : dashboardItem.Row * 2;
                                    dashboardItem.ColumnSpan = dashboardItem.ColumnSpan * 2;
                                    dashboardItem.RowSpan = dashboardItem.RowSpan * 2;
                                }
                            }
                            // The grid itself is doubled to match the items, so a 12-column layout
                            // becomes 24 columns and scaled items still fit.
                            if (MainWindow.IsOldCanvas && !MainWindow.isCopyDashboard)
                            {
                                dashboardLayout.RowCount = dashboardLayout.RowCount * 2;
                                dashboardLayout.ColumnCount = dashboardLayout.ColumnCount * 2;
                            }
                        }

                        // The layout is added after any rescaling, so the serialized positions are
                        // the doubled ones.
                        serializableParameter.DashboardLayouts.Add(dashboardLayout);
                        // For each layout item, the files in TempDir\Widgets are scanned. A file
                        // matches when its name up to the first dot occurs inside UniqueReportName
                        // and isAlreadyLoaded does not report it. For example,
                        // "…\Widgets\Chart_4.xml" gives "Chart_4". GetFiles throws if the Widgets
                        // folder does not exist.
                        foreach (DashboardItem unloadWidgets in dashboardLayout.Layout)
                        {
                            var xmlElementObj = new Report();
                            foreach (string widget in Directory.GetFiles(baseFolderPath + "Widgets\\"))
                            {
                                var widgetsplit = widget.Split(Path.DirectorySeparatorChar);
                                var widgetsplitnextlevel = widgetsplit[widgetsplit.Length - 1].Split('.');
                                if (unloadWidgets.UniqueReportName.Contains(widgetsplitnextlevel[0]) &&
                                    !isAlreadyLoaded(tempWidgetsPath, widget))
                                {
                                    using (_relationalReportFileStream = new FileStream(widget, FileMode.Open))
                                    using (XmlReader xmlReader = XmlReader.Create(_relationalReportFileStream))
                                    {
                                        xmlElementObj = MainWindow.xmlWidgetSerializer.Deserialize(xmlReader) as Report;
                                    }

                                    // A report is added only if no report with the same
                                    // DashboardItem.Id is already present, so loading a widget
                                    // twice does not duplicate it.
                                    if (!serializableParameter.Reports.Any(i => i.DashboardItem.Id.Equals(xmlElementObj.DashboardItem.Id)))
                                    {
                                        serializableParameter.Reports.Add(xmlElementObj);
                                    }

                                    // Every path out of this block ends in break, so at most one
                                    // file is read per layout item. For a custom widget, the entry
                                    // in MainWindow.CustomWidgets with the same Guid also receives
                                    // the ProgramData folder path and is added once per Guid. If
                                    // no entry matches, nothing more is added.
                                    if (unloadWidgets.WidgetType != ItemType.CustomWidget) break;

                                    var currentCustomWidget =
                                        MainWindow.CustomWidgets.Values.FirstOrDefault(
                                            i => i.Guid == unloadWidgets.WidgetGuid);
                                    if (currentCustomWidget == null) break;
                                    currentCustomWidget.ProgramDataCustomWidgets = FileAndDirectoryConstants.ProgramDataCustomWidgets;
                                    if (serializableParameter.CustomWidgets.ContainsKey(currentCustomWidget.Guid)) break;
                                    serializableParameter.CustomWidgets.Add(currentCustomWidget.Guid, currentCustomWidget);
                                    break;
                                }
                            }
                        }

                        // A filter file matches when its name before the first dot equals
                        // FilterName + "_" + FilterId. For example, FilterName "Region" with
                        // FilterId 5 matches "Region_5.xml". Only the first match is deserialized
                        // and added.
                        var filterdestinationPath = baseFolderPath + "Filters\\";
                        if (Directory.Exists(filterdestinationPath))
                        {
                            var filterLayoutSerializer = new FilterLayoutSerializer();
                            foreach (string filter in Directory.GetFiles(filterdestinationPath))
                            {
                                var filterpath = filter.Split(Path.DirectorySeparatorChar);
                                var filterfilepath = filterpath[filterpath.Length - 1].Split('.');
                                if (dashboardLayout.FilterName != null && (dashboardLayout.FilterName + "_" + dashboardLayout.FilterId).Equals(filterfilepath[0]))
                                {
                                    using (_filterFileStream = new FileStream(filter, FileMode.Open))
                                    {
                                        filterLayoutSerializer = xmlFilterSerializer.Deserialize(_filterFileStream) as FilterLayoutSerializer;
                                    }
                                    serializableParameter.FilterLayouts.Add(filterLayoutSerializer);
                                    break;
                                }
                            }
                        }

                        // Each DashboardName is split on "Dashboard_" and the second piece is
                        // compared with the layout's DashboardId. For example, "Dashboard_7" gives
                        // "7". A name without that marker yields a single piece, and indexing [1]
                        // then throws. On a match, the title/description entry and the settings
                        // entry are appended to the shared collections. The settings entry is null
                        // if SettingCollection has no match.
                        if (settingsWithTitle.TitleDescriptionCollection.Any(i => i.DashboardName.Split(new string[] { "Dashboard_" }, StringSplitOptions.None)[1].Equals(dashboardLayout.DashboardId.ToString())))
                        {
                            var uniqueTitleAndDes = settingsWithTitle.TitleDescriptionCollection.FirstOrDefault(i => i.DashboardName.Split(new string[] { "Dashboard_" }, StringSplitOptions.None)[1].Equals(dashboardLayout.DashboardId.ToString()));
                            var uniqueSettings = settingsWithTitle.SettingCollection.FirstOrDefault(i => i.DashboardName.Split(new string[] { "Dashboard_" }, StringSplitOptions.None)[1].Equals(dashboardLayout.DashboardId.ToString()));
                            TitleDescriptionCollection.Add(uniqueTitleAndDes);
                            settingCollection.Add(uniqueSettings);
                        }
                    }
                }
            }

            // After every dashboard has been processed, the shared settings object is stamped with
            // the current thread's culture name and the executing assembly's version. It then
            // receives the accumulated collections and the refresh settings.
            settingWithTitleDescription.Culture = Thread.CurrentThread.CurrentCulture.Name;
            settingWithTitleDescription.Version =
                System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            settingWithTitleDescription.SettingCollection = settingCollection;
            settingWithTitleDescription.TitleDescriptionCollection = TitleDescriptionCollection;
            settingWithTitleDescription.RefreshSettings = serializeRefreshSettings(MainWindow.DashboardRefreshSettings);
            serializableParameter.Settings = settingWithTitleDescription;

            // The parameter container receives the same culture and version stamps as the
            // settings, together with the designer's parameters and user filters.
            settingsWithDashboardParameter.Culture = Thread.CurrentThread.CurrentCulture.Name;
            settingsWithDashboardParameter.Version =
                System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            settingsWithDashboardParameter.DashboardParameters = DashboardParameter;
            settingsWithDashboardParameter.DashboardParameterUserFilters = DashboardParameterUserFilters;


            // Only in preview, and only with a user group selected, do parameters bound to a
            // current-user detail take their DefaultValue from that group. A CurrentUserType other
            // than None, UserName, FullName or Email leaves the value unchanged.
            if (MainWindow.DesignerTab.SelectedUserGroup != null && IsPreviewClick)
            {
                foreach (var parameter in settingsWithDashboardParameter.DashboardParameters.Where(p => p.CurrentUserDetail != CurrentUserType.None))
                {
                    ServerInformation userGroup = MainWindow.DesignerTab.SelectedUserGroup;
                    switch (parameter.CurrentUserDetail)
                    {
                        case CurrentUserType.UserName:
                            parameter.DefaultValue = userGroup.UserName;
                            break;
                        case CurrentUserType.FullName:
                            parameter.DefaultValue = userGroup.FullName;
                            break;
                        case CurrentUserType.Email:
                            parameter.DefaultValue = userGroup.Email;
                            break;
                    }
                }
            }
            serializableParameter.DashboardParameters = settingsWithDashboardParameter;

            // The global filter is serialized only when it has a FilterName and non-null
            // FilterItems, and either at least one item or deferred widget data fetching.
            if (!string.IsNullOrEmpty(MainWindow.GlobalFilterDashboardReport.FilterLayout.FilterName) && MainWindow.GlobalFilterDashboardReport.FilterLayout.FilterItems != null)
            {
                if (MainWindow.GlobalFilterDashboardReport.FilterLayout.FilterItems.Count > 0 ||
                   MainWindow.GlobalFilterDashboardReport.IsWidgetDataFetchingDeferred)
                {
                    SerializeFilters(MainWindow.GlobalFilterDashboardReport, fromPublish, isBookmark, publishServerModel,
                        serializableParameter);
                }
            }
        }

        /// <summary>
        /// Returns the distinct data source names used by the dashboards, in first-seen order. An
        /// open designer contributes its reports' fields and the dynamic parameters. A dashboard
        /// known only from dashboardReports contributes the fields of its widget files and filter
        /// items, read from TempDir. Null names from fields are skipped.
        /// </summary>
        public List<string> GetUsedDatasourceList()
        {
            var dataSourceList = new List<string>();

            foreach (var dashboard in DashboardContainer.DashboardCollection)
            {
                var dashboardDesigner = MainWindow.DashboardDesignerCollection.FirstOrDefault(i => i.CurrentDashboardReport.DashboardDisplayName == dashboard);
                if (dashboardDesigner != null)
                {
                    dashboardDesigner.CurrentDashboardReport.Reports.ForEach(report =>
                    {
                        var uniqueItems = IsBlendingControl(report);
                        if (uniqueItems != null && uniqueItems.Count > 0)
                        {
                            uniqueItems.ForEach(uniqueItem =>
                            {
                                if (uniqueItem != null && !dataSourceList.Contains(uniqueItem))
                                {
                                    dataSourceList.Add(uniqueItem);
                                }
                            });
                        }
                    });
                    // DynamicParameters belongs to MainWindow.ViewModel, not to the designer, so
                    // it is re-read for each open designer while the Contains check keeps each
                    // name once. If no designer is open, dynamic parameters contribute nothing.
                    // Only parameters in Dynamic mode count.
                    if (MainWindow.ViewModel.DynamicParameters != null && MainWindow.ViewModel.DynamicParameters.Count > 0)
                    {
                        MainWindow.ViewModel.DynamicParameters.ForEach(parameter =>
                        {
                            if (parameter != null && parameter.SelectedModeType == ParameterMode.Dynamic && !dataSourceList.Contains(parameter.SelectedDataSource))
                            {
                                dataSourceList.Add(parameter.SelectedDataSource);
                            }
                        });
                    }
                }
                else if (MainWindow.dashboardReports != null)
                {
                    var dashboardLayout = new DashboardLayout();
                    var settingsWithTitle = new SettingsWithTitle();
                    var baseFolderPath = EnvironmentFolder + "TempDir\\";
                    // As in SerializeAllDashboards, the last top-level file in TempDir is read as
                    // the settings, and an empty folder makes the index -1.
                    if (Directory.Exists(baseFolderPath))
                    {
                        var settingsFilesPath = Directory.GetFiles(baseFolderPath);
                        settingsWithTitle = MainWindow.DeserializeSettingsFile(settingsFilesPath[settingsFilesPath.Length - 1]);
                    }

                    if (settingsWithTitle.TitleDescriptionCollection.Any(i => i.Title.Equals(dashboard)))
                    {
                        string dashboardname = settingsWithTitle.TitleDescriptionCollection.FirstOrDefault(i => i.Title.Equals(dashboard)).DashboardName;
                        var dashboardPath = MainWindow.dashboardReports[dashboardname];

                        // Layout positions are not rescaled here, because only the fields of the
                        // reports are read from this layout.
                        using (_dashboardFileStream = new FileStream(dashboardPath, FileMode.Open))
                        {
                            dashboardLayout = xmlDashboardSerializer.Deserialize(_dashboardFileStream) as DashboardLayout;
                        }

                        foreach (DashboardItem unloadWidgets in dashboardLayout.Layout)
                        {
                            // Unlike SerializeAllDashboards, this scan has no isAlreadyLoaded
                            // check. The break inside the using block exits the file loop only
                            // after the reader and stream are disposed, so the first matching file
                            // is the one used.
                            var xmlElementObj = new Report();
                            foreach (string widget in Directory.GetFiles(baseFolderPath + "Widgets\\"))
                            {
                                var widgetsplit = widget.Split(Path.DirectorySeparatorChar);
                                var widgetsplitnextlevel = widgetsplit[widgetsplit.Length - 1].Split('.');
                                if (unloadWidgets.UniqueReportName.Contains(widgetsplitnextlevel[0]))
                                {
                                    using (_relationalReportFileStream = new FileStream(widget, FileMode.Open))
                                    using (XmlReader xmlReader = XmlReader.Create(_relationalReportFileStream))
                                    {
                                        xmlElementObj = MainWindow.xmlWidgetSerializer.Deserialize(xmlReader) as Report;
                                        break;
                                    }
                                }
                            }

                            // The file-based path passes the report's RelationalReport to
                            // IsBlendingControl, and overload resolution picks the version that
                            // matches its type.
                            var uniqueItems = IsBlendingControl(xmlElementObj.RelationalReport);
                            if (uniqueItems != null && uniqueItems.Count > 0)
                            {
                                uniqueItems.ForEach(uniqueItem =>
                                {
                                    if (uniqueItem != null && !dataSourceList.Contains(uniqueItem))
                                    {
                                        dataSourceList.Add(uniqueItem);
                                    }
                                });
                            }
                        }

                        // The filter file is matched by the same FilterName_FilterId rule as in
                        // SerializeAllDashboards. The fields of each filter item's report then add
                        // their data sources in the same way as widgets.
                        var filterdestinationPath = baseFolderPath + "Filters\\";
                        if (Directory.Exists(filterdestinationPath))
                        {
                            var filterLayoutSerializer = new FilterLayoutSerializer();
                            foreach (string filter in Directory.GetFiles(filterdestinationPath))
                            {
                                var filterpath = filter.Split(Path.DirectorySeparatorChar);
                                var filterfilepath = filterpath[filterpath.Length - 1].Split('.');
                                if (dashboardLayout.FilterName != null && (dashboardLayout.FilterName + "_" + dashboardLayout.FilterId).Equals(filterfilepath[0]))
                                {
                                    using (_filterFileStream = new FileStream(filter, FileMode.Open))
                                    {
                                        filterLayoutSerializer = xmlFilterSerializer.Deserialize(_filterFileStream) as FilterLayoutSerializer;
                                        break;
                                    }
                                }
                            }

                            filterLayoutSerializer.FilterItems.ForEach(report =>
                            {
                                var uniqueItems = IsBlendingControl(report.RelationalReport);
                                if (uniqueItems != null && uniqueItems.Count > 0)
                                {
                                    uniqueItems.ForEach(uniqueItem =>
                                    {
                                        if (uniqueItem != null && !dataSourceList.Contains(uniqueItem))
                                        {
                                            dataSourceList.Add(uniqueItem);
                                        }
                                    });
                                }
                            });
                        }
                    }
                }
            }

            return dataSourceList;
        }

        /// <summary>
        /// Collects column, row, calculation and custom-widget fields into one list. A plain field,
        /// or an expression that is not blending, adds its DataSourceName. A blending expression
        /// instead adds each of its BlendingDataSources. Contains keeps the list distinct and in
        /// first-seen order. For example, a column from "Sales" plus a blending calculation over
        /// "Sales" and "Stock" yields "Sales", "Stock".
        /// </summary>
        static List<string> IsBlendingControl(RelationalReport report)
        {
            var BlendingDataSourceList = new List<string>();
            List<SchemaInfo> elements = new List<SchemaInfo>();
            elements.AddRange(report.ColumnElements);
            elements.AddRange(report.RowElements);
            elements.AddRange(report.Calculations);
            foreach (CustomWidgetElements widgetElement in report.CustomWidgetElements)
            {
                elements.AddRange(widgetElement.CustomElements);
            }
            elements.ForEach(item =>
            {
                // Expression is dereferenced only when IsExpression is true, because the ||
                // short-circuits for plain fields.
                if (!item.IsExpression || !item.Expression.IsBlending)
                {
                    if (!BlendingDataSourceList.Contains(item.DataSourceName))
                    {
                        BlendingDataSourceList.Add(item.DataSourceName);
                    }
                }
                else
                {
                    item.Expression.BlendingDataSources.ForEach(datasource =>
                    {
                        if (!BlendingDataSourceList.Contains(datasource))
                        {
                            BlendingDataSourceList.Add(datasource);
                        }
                    });
                }
            });
            return BlendingDataSourceList;
        }

        /// <summary>
        /// Public counterpart for RelationalReportSettings, which holds FieldInfo items and
        /// CustomElements.CustomElement lists. It applies the same plain-versus-blending rule and
        /// the same de-duplication as the SchemaInfo overload above.
        /// </summary>
        public static List<string> IsBlendingControl(RelationalReportSettings report)
        {
            var BlendingDataSourceList = new List<string>();
            List<FieldInfo> elements = new List<FieldInfo>();
            elements.AddRange(report.ColumnElements);
            elements.AddRange(report.RowElements);
            elements.AddRange(report.Calculations);
            foreach (CustomElements widgetElement in report.CustomWidgetElements)
            {
                elements.AddRange(widgetElement.CustomElement);
            }

            elements.ForEach(item =>
            {
                if (!item.IsExpression || !item.Expression.IsBlending)
                {
                    if (!BlendingDataSourceList.Contains(item.DataSourceName))
                    {
                        BlendingDataSourceList.Add(item.DataSourceName);
                    }
                }
                else
                {
                    item.Expression.BlendingDataSources.ForEach(datasource =>
                    {
                        if (!BlendingDataSourceList.Contains(datasource))
                        {
                            BlendingDataSourceList.Add(datasource);
                        }
                    });
                }
            });
            return BlendingDataSourceList;
        }
    }
}
