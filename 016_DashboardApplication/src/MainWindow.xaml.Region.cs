/*
 * Loads a widget's relational report onto a dashboard canvas, from either an XML file stream or a
 * Report object already in memory. The stream overload deserializes the Report and passes it to
 * the object overload. That overload copies the target item's name, data source and Id onto the
 * report and resolves its data source. ModifiedReportNameOfWidgets renames the widget when its
 * name collides with one in an open designer. The report's fields are then remapped between old
 * and new schema lists before LoadRelationalReport runs, and the item's grid placement and
 * properties are applied last. The flags isImportDashboard, isAlreadyOpened and isCopyDashboard
 * choose the branches, and ModifiedWidgetCollection carries original-to-new names between calls.
 */
using DashboardApplication.DesignLayout;
using DashboardApplication.Modules;
using DashboardApplication.Modules.Controls;
using DashboardApplication.Views;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Serialization;
using Task = System.Threading.Tasks.Task;
using Syncfusion.Dashboard.Base.Serialization.Dashboard;
using System.Xml.Serialization;

namespace DashboardApplication
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Method for Drop Source
        /// </summary>
        /// <param name="Widgetreport"></param>
        /// <param name="dashboardItem"></param>
        /// <param name="linkedContainer"></param>
        /// <param name="token"></param>
        public void LoadRelationalReportFromStream(Report Widgetreport,DashboardItem dashboardItem, LinkedReportContainer linkedContainer, CancellationToken token)
        {
            // A null report leaves the canvas and every shared collection unchanged.
            if (Widgetreport == null)
            {
                return;
            }

            Report xmlElementObj = new Report();
            xmlElementObj = Widgetreport;
            if (xmlElementObj == null)
            {
                return;
            }
            // A widget is loaded only when its row lies above DashboardDesigner.TempCanvasRowCount
            // or the widget is being imported. Otherwise the else branch just marks the designer
            // as partially loaded.
            if (dashboardItem.Row < DashboardDesigner.TempCanvasRowCount || IsImportedWidget)
            {
                DesignerLogManager.EventLogger.LogRecentWidgetInformation(xmlElementObj);
                Syncfusion.Dashboard.Base.Serialization.DataSource dataSource = null;
                // The report takes the target item's name, data source and Id before renaming.
                // ModifiedReportNameOfWidgets therefore tests collisions against the item's name,
                // not the name stored in the file.
                xmlElementObj.DashboardItem.Name = dashboardItem.Name;
                xmlElementObj.RelationalReport.ReportName = dashboardItem.Name;
                xmlElementObj.DashboardItem.DataSource = dashboardItem.DataSource;
                xmlElementObj.DashboardItem.Id = dashboardItem.Id;
                // The data source is matched by name. This lookup is skipped when the item has no
                // data source name, and dataSource then stays null.
                if (OverAllDatasourceCollection != null && dashboardItem.DataSource != null)
                {
                    dataSource = OverAllDatasourceCollection.FirstOrDefault(i => i.Name == dashboardItem.DataSource);
                }
                // When copying a dashboard, the data source comes from dataSources instead,
                // replacing any match found in OverAllDatasourceCollection.
                if (isCopyDashboard)
                {
                    dataSource = dataSources.FirstOrDefault(i => i.Name.Equals(dashboardItem.DataSource));
                }
                // The returned data source replaces the local one, because on import or reopen the
                // item's data source name may have been remapped.
                dataSource = ModifiedReportNameOfWidgets(dashboardItem, xmlElementObj, dataSource);
                // Schema details are taken from RdbDictionary only when a relational data manager
                // exists for this data source name. Otherwise SchemaInfoCollection is set to null,
                // which sends the report to the clearing branch below.
                if (ViewModel.RelationalDataManagerList != null && dashboardItem.DataSource != null && ViewModel.RelationalDataManagerList.ContainsKey(dashboardItem.DataSource))
                {
                    SchemaInfoCollection = DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary[dashboardItem.DataSource].SchemaDetails;
                }
                else
                {
                    SchemaInfoCollection = null;
                }

                // Field remapping and loading need a non-empty schema and a resolved data source.
                // Outside a copy, the report also needs a name; failing this, every column, row,
                // filter, calculation and top-N element is cleared.
                if (SchemaInfoCollection != null && SchemaInfoCollection.Count > 0 && ((isCopyDashboard && dataSource != null) || (dataSource != null && xmlElementObj.RelationalReport.ReportName != null)))
                {
                    List<SchemaInfo> ListOfNewSchema = new List<SchemaInfo>();
                    List<SchemaInfo> listOfOldSchema = new List<SchemaInfo>();
                    List<SchemaInfo> listOfOldSchemaForQueryView = new List<SchemaInfo>();
                    // Each SchemaInfo from the nested schema details is flattened into one list of
                    // clones. Later remapping can then change these lists without touching the
                    // shared schema objects.
                    SchemaInfoCollection.ForEach(schema =>
                    {
                        schema.SchemaInfoCollection.ForEach(i =>
                        {
                            ListOfNewSchema.Add(i.Clone() as SchemaInfo);
                        });
                    });
                    // The old schema saved under this data source's name is flattened the same
                    // way. The list stays empty when nothing is saved for that name.
                    if (ListOfOldSchemaCollections != null && ListOfOldSchemaCollections.Count > 0 && ListOfOldSchemaCollections.ContainsKey(dataSource.Name))
                    {
                        ListOfOldSchemaCollections[dataSource.Name].SchemaDetails.ForEach(schema =>
                        {
                            schema.SchemaInfoCollection.ForEach(i =>
                            {
                                listOfOldSchema.Add(i.Clone() as SchemaInfo);
                            });
                        });
                    }
                    // The old query-view schema is flattened separately, and it follows the same
                    // key rule.
                    if (ListOfOldSchemaCollectionsForQueryView != null && ListOfOldSchemaCollectionsForQueryView.Count > 0 && ListOfOldSchemaCollectionsForQueryView.ContainsKey(dataSource.Name))
                    {
                        ListOfOldSchemaCollectionsForQueryView[dataSource.Name].SchemaDetails.ForEach(schema =>
                        {
                            schema.SchemaInfoCollection.ForEach(i =>
                            {
                                listOfOldSchemaForQueryView.Add(i.Clone() as SchemaInfo);
                            });
                        });
                    }
                    // True only when both old-schema dictionaries hold an entry for this data
                    // source.
                    bool hasOldSchemaCollection = ListOfOldSchemaCollections.Count > 0 &&
                                                  ListOfOldSchemaCollections.ContainsKey(dataSource.Name) &&
                                                  ListOfOldSchemaCollectionsForQueryView.Count > 0 &&
                                                  ListOfOldSchemaCollectionsForQueryView.ContainsKey(dataSource.Name);
                    // Remapping needs new schema entries plus at least one old list. With no old
                    // schema, the report keeps the field references it was loaded with.
                    if (ListOfNewSchema.Count > 0)
                    {
                        if (listOfOldSchema.Count > 0 || listOfOldSchemaForQueryView.Count > 0)
                        {
                            if (listOfOldSchema.Count > 0)
                            {
                                // When both old collections exist, the query-view list is passed
                                // in place of the new schema as the target of the old-schema
                                // mapping.
                                if (hasOldSchemaCollection)
                                {
                                    xmlElementObj.RelationalReport = ViewModel.SetRelationalReportForUnloadedTab(xmlElementObj.RelationalReport, listOfOldSchemaForQueryView, listOfOldSchema);
                                }
                                else
                                {
                                    xmlElementObj.RelationalReport = ViewModel.SetRelationalReportForUnloadedTab(xmlElementObj.RelationalReport, ListOfNewSchema, listOfOldSchema);
                                }
                            }
                            // The query-view reset runs after the old-schema mapping, so it works
                            // on the report that mapping produced.
                            if (listOfOldSchemaForQueryView.Count > 0)
                            {
                                DashboardApplication.ViewModel.MainWindowViewModel.ResetReportInfoForUnLoadTab(ListOfNewSchema, listOfOldSchemaForQueryView, xmlElementObj.RelationalReport);
                            }
                        }
                    }

                    // A blending report can draw fields from several data sources. The schema
                    // details of every data source in OverAllDatasourceCollection are therefore
                    // combined before loading.
                    if (DashboardApplication.ViewModel.MainWindowViewModel.IsBlendingControl(xmlElementObj.RelationalReport))
                    {
                        List<SchemaInfo> schemaInfoCollection = new List<SchemaInfo>();
                        // Each data source name is used as a key into RdbDictionary.
                        foreach (DataSource dataSource1 in OverAllDatasourceCollection)
                            schemaInfoCollection.AddRange(DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary[dataSource1.Name].SchemaDetails);
                        LoadRelationalReport(dataSource, schemaInfoCollection, xmlElementObj.RelationalReport, token);
                    }
                    else
                        LoadRelationalReport(dataSource, SchemaInfoCollection, xmlElementObj.RelationalReport, token);
                }
                else
                {
                    // The report cannot be bound, so its field lists are emptied and the widget is
                    // placed without data.
                    xmlElementObj.RelationalReport.ColumnElements.Clear();
                    xmlElementObj.RelationalReport.RowElements.Clear();
                    xmlElementObj.RelationalReport.FilterElements.Clear();
                    xmlElementObj.RelationalReport.Calculations.Clear();
                    xmlElementObj.RelationalReport.TopNFilterElements.Clear();
                }
                // Grid placement is copied from the target item after the report is loaded. The
                // item's position on the canvas therefore wins over the saved layout.
                xmlElementObj.DashboardItem.Column = dashboardItem.Column;
                xmlElementObj.DashboardItem.ColumnSpan = dashboardItem.ColumnSpan;
                xmlElementObj.DashboardItem.Row = dashboardItem.Row;
                xmlElementObj.DashboardItem.RowSpan = dashboardItem.RowSpan;
                xmlElementObj.DashboardItem.Position = dashboardItem.Position;
                xmlElementObj.DashboardItem.IsNotInCanvas = dashboardItem.IsNotInCanvas;
                // Widget properties are applied to the linked container. This uses both the
                // report's item and the target item, and passes on the same cancellation token.
                DashboardDesigner.LoadPropertiesOfWidget(linkedContainer, xmlElementObj.DashboardItem, dashboardItem, token);
                if (!xmlElementObj.DashboardItem.IsControlConfigured)
                {
                    new DashboardReport();
                }
            }
            else
            {               
                    // The flag records that at least one widget fell outside the loaded canvas
                    // rows and was not loaded.
                    DashboardDesigner.isPartiallyLoaded=true;
            }
        }


        /// <summary>
        /// Resolves the widget's data source and gives the widget a unique report name, then
        /// returns the data source for the caller to use. On import or reopen, names already
        /// remapped are reused through ModifiedWidgetCollection. A colliding name is replaced with
        /// one from GetDashboardItemName, and a fresh Guid is assigned. In other cases, a name that
        /// collides with a different widget gets the next free counter for its type.
        /// </summary>
        private Syncfusion.Dashboard.Base.Serialization.DataSource ModifiedReportNameOfWidgets(DashboardItem dashboardItem, Report xmlElementObj, DataSource dataSource)
        {
            if (isImportDashboard || isAlreadyOpened)
            {
                if (!isAlreadyOpened)
                {
                    // On import only, the item's data source name is swapped for the name it was
                    // mapped to in _dataSourceNamesList, matched on the original name.
                    dashboardItem.DataSource = _dataSourceNamesList.FirstOrDefault(i => i.Key.Equals(dashboardItem.DataSource)).Value;
                }
                dataSource = OverAllDatasourceCollection?.FirstOrDefault(i => i.Name == dashboardItem.DataSource);
                if ((!xmlElementObj.DashboardItem.IsSharedWidget && !isImportDashboard) 
                    || (isImportDashboard && (DashboardDesignerCollection.Any(i => i.CurrentDashboardReport.Controls.Any(j => j.Name == xmlElementObj.RelationalReport.ReportName)) 
                    || DashboardDesignerCollection.Any(i => i.CurrentDashboardReport.FilterLayout.FilterItems.Any(k => k.Name == xmlElementObj.RelationalReport.ReportName)))))
                {
                    dataSource = OverAllDatasourceCollection?.FirstOrDefault(i => i.Name == dashboardItem.DataSource);
                }
                // A name already remapped earlier in this session is reused rather than generated
                // again. Repeated references to one original widget then end up with the same new
                // name.
                if (xmlElementObj.RelationalReport.ReportName != null && ModifiedWidgetCollection.ContainsKey(xmlElementObj.RelationalReport.ReportName))
                {
                    xmlElementObj.DashboardItem.DataSource = dashboardItem.DataSource;
                    string modifiedWidgetName = ModifiedWidgetCollection.First(i => i.Key.Equals(xmlElementObj.RelationalReport.ReportName)).Value;
                    xmlElementObj.RelationalReport.ReportName = modifiedWidgetName;
                    xmlElementObj.DashboardItem.Name = modifiedWidgetName;
                    xmlElementObj.DashboardItem.ReportName = modifiedWidgetName;
                    // When an open designer already holds a widget with the remapped name, its Id
                    // is reused so both refer to the same control.
                    if (DashboardDesignerCollection.Any(i => i.CurrentDashboardReport.WidgetCollection.Any(j => j.Value.Name == modifiedWidgetName)))
                    {
                        xmlElementObj.DashboardItem.Id = ((DashboardDesignerCollection.FirstOrDefault(i => i.CurrentDashboardReport.WidgetCollection.Any(j => j.Value.Name == modifiedWidgetName)).CurrentDashboardReport.WidgetCollection[modifiedWidgetName]) as DashboardApplication.Modules.Controls.DashboardControl).Id;
                    }
                    return dataSource;
                }
                // The pre-rename name is kept as the key for ModifiedWidgetCollection.
                string temp = xmlElementObj.RelationalReport.ReportName;
                // A name is in use when any open designer has a control or filter item with it.
                // Custom widgets are named by WidgetName, ComparisonChart as "ComboChart" and
                // FilterComboBox as "ComboBox".
                if (DashboardDesignerCollection.Any(i => i.CurrentDashboardReport.Controls.Any(j => j.Name == xmlElementObj.RelationalReport.ReportName) || i.CurrentDashboardReport.FilterLayout.FilterItems.Any(k => k.Name == xmlElementObj.RelationalReport.ReportName)))
                {
                    string widgetType = xmlElementObj.DashboardItem.WidgetType.ToString().Equals(Syncfusion.Dashboard.Base.Serialization.Dashboard.DashboardItemType.CustomWidget.ToString()) ? xmlElementObj.DashboardItem.WidgetName.ToString() : xmlElementObj.DashboardItem.WidgetType.ToString();
                    if (xmlElementObj.DashboardItem.WidgetType.ToString().Equals(Syncfusion.Dashboard.Base.Serialization.Dashboard.DashboardItemType.ComparisonChart.ToString()))
                    {
                        widgetType = "ComboChart";
                    }
                    else if (xmlElementObj.DashboardItem.WidgetType.ToString().Equals(Syncfusion.Dashboard.Base.Serialization.Dashboard.DashboardItemType.FilterComboBox.ToString()))
                    {
                        widgetType = "ComboBox";
                    }
                    xmlElementObj.RelationalReport.ReportName = DashboardDesigner.GetDashboardItemName(widgetType, string.Empty);
                }
                if (xmlElementObj.RelationalReport.ReportName != null)
                {
                    // The check runs again on the name just produced, and a new one is requested
                    // if that is also taken.
                    if (DashboardDesignerCollection.Any(i => i.CurrentDashboardReport.Controls.Any(j => j.Name == xmlElementObj.RelationalReport.ReportName) || i.CurrentDashboardReport.FilterLayout.FilterItems.Any(k => k.Name == xmlElementObj.RelationalReport.ReportName)))
                    {
                        string widgetType = xmlElementObj.DashboardItem.WidgetType.ToString().Equals(Syncfusion.Dashboard.Base.Serialization.Dashboard.DashboardItemType.CustomWidget.ToString()) ? xmlElementObj.DashboardItem.WidgetName.ToString() : xmlElementObj.DashboardItem.WidgetType.ToString();
                        if (xmlElementObj.DashboardItem.WidgetType.ToString().Equals(Syncfusion.Dashboard.Base.Serialization.Dashboard.DashboardItemType.ComparisonChart.ToString()))
                        {
                            widgetType = "ComboChart";
                        }
                        else if (xmlElementObj.DashboardItem.WidgetType.ToString().Equals(Syncfusion.Dashboard.Base.Serialization.Dashboard.DashboardItemType.FilterComboBox.ToString()))
                        {
                            widgetType = "ComboBox";
                        }
                        xmlElementObj.RelationalReport.ReportName = DashboardDesigner.GetDashboardItemName(widgetType, string.Empty);
                    }
                    if (xmlElementObj.RelationalReport.ReportName != null)
                    {
                        xmlElementObj.DashboardItem.Name = xmlElementObj.RelationalReport.ReportName;
                        xmlElementObj.DashboardItem.ReportName = xmlElementObj.RelationalReport.ReportName;
                    }
                    // The original name is recorded against the final one, even when no rename
                    // happened. The key cannot already exist, because the ContainsKey test above
                    // returned early for it.
                    ModifiedWidgetCollection.Add(temp, xmlElementObj.RelationalReport.ReportName);
                }
                xmlElementObj.DashboardItem.DataSource = dashboardItem.DataSource;
                // Imported and reopened widgets always get a new Id, so they never share an Id
                // with an existing control.
                xmlElementObj.DashboardItem.Id = Guid.NewGuid();
            }
            else
            {
                // Copied dashboards keep their names unchanged.
                if (!isCopyDashboard)
                {
                    if (DashboardDesignerCollection.Any(i => i.CurrentDashboardReport.Controls.Any(j => j.Name == xmlElementObj.RelationalReport.ReportName) || i.CurrentDashboardReport.FilterLayout.FilterItems.Any(k => k.Name == xmlElementObj.RelationalReport.ReportName)))
                    {
                        string widgetType = xmlElementObj.DashboardItem.WidgetType.ToString().Equals(Syncfusion.Dashboard.Base.Serialization.Dashboard.DashboardItemType.CustomWidget.ToString()) ? xmlElementObj.DashboardItem.WidgetName.ToString() : xmlElementObj.DashboardItem.WidgetType.ToString();
                        if (xmlElementObj.DashboardItem.WidgetType.ToString().Equals(Syncfusion.Dashboard.Base.Serialization.Dashboard.DashboardItemType.ComparisonChart.ToString()))
                        {
                            widgetType = "ComboChart";
                        }
                        else if (xmlElementObj.DashboardItem.WidgetType.ToString().Equals(Syncfusion.Dashboard.Base.Serialization.Dashboard.DashboardItemType.FilterComboBox.ToString()))
                        {
                            widgetType = "ComboBox";
                        }
                        // A match on both key and Id means the widget is the same control already
                        // placed, so no rename is needed.
                        if (!DashboardDesignerCollection.Any(i => i.CurrentDashboardReport.WidgetCollection.Any(j => j.Key == xmlElementObj.RelationalReport.ReportName && j.Value is DashboardDataControl && ((j.Value as DashboardDataControl).Id == xmlElementObj.DashboardItem.Id))))
                        {
                            int designCounter = 0;
                            // With no counters recorded for this type, designCounter stays 0 and
                            // the name becomes, for example, "ComboChart_0".
                            if (DashboardApplication.DashboardDesigner._addedControlNames.ContainsKey(widgetType))
                            {
                                // The loop accepts only a number above every used one, which is
                                // max + 1. For used numbers {1, 2, 5}, i runs from 1 to 6 and
                                // stops at 6, and 6 is added to the set. With
                                // recentDashboardMaximum 3, this gives "ComboChart_9".
                                for (int i = 1; i <= DashboardApplication.DashboardDesigner._addedControlNames[widgetType].Max() + 1; i++)
                                {
                                    if (!DashboardApplication.DashboardDesigner._addedControlNames[widgetType].Contains(i) && DashboardApplication.DashboardDesigner._addedControlNames[widgetType].All(j => j < i))
                                    {
                                        DashboardApplication.DashboardDesigner._addedControlNames[widgetType].Add(i);
                                        designCounter = i + recentDashboardMaximum; break;
                                    }
                                }
                            }
                            xmlElementObj.RelationalReport.ReportName = string.Format(CultureInfo.InvariantCulture, "{0}_{1}", widgetType, designCounter);
                        }
                    }
                }
                // The final name is copied to the dashboard item so it matches the report.
                if (xmlElementObj.RelationalReport.ReportName != null)
                {
                    xmlElementObj.DashboardItem.Name = xmlElementObj.RelationalReport.ReportName;
                    xmlElementObj.DashboardItem.ReportName = xmlElementObj.RelationalReport.ReportName;
                }
            }
            return dataSource;
        }

        /// <summary>
        /// Method for Drop Source
        /// </summary>
        /// <param name="xmlFile"></param>
        /// <param name="dashboardItem"></param>
        /// <param name="linkedContainer"></param>
        /// <param name="token"></param>
        public void LoadRelationalReportFromStream(FileStream xmlFile, DashboardItem dashboardItem,LinkedReportContainer linkedContainer, CancellationToken token)
        {
            // A null stream leaves everything unchanged.
            if (xmlFile == null)
                return;
            Report xmlElementObj = new Report();

            XmlReader reader = XmlReader.Create(xmlFile);
            // The widget XML is read through xmlWidgetSerializer. The result is null when it is
            // not a Report, and the method then returns.
            xmlElementObj = xmlWidgetSerializer.Deserialize(reader) as Report;

            // The stream is disposed here, before loading, so the caller must not use it again
            // after this call.
            xmlFile.Dispose();
            if (xmlElementObj == null)
                return;
            // The deserialized report goes through the same path as a report passed in directly.
            LoadRelationalReportFromStream(xmlElementObj, dashboardItem, linkedContainer, token);
        }      
    }
}
