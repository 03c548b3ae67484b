/*
 * Rebuilds a dashboard's filter panel from a deserialized filter layout, and loads a single
 * widget's relational report from an XML stream. LoadFilterItems creates the filter area, gives
 * the dashboard report a fresh FilterLayout and registers the area as a widget. It then calls
 * LoadFilterElementsFromFile, which turns each filter item into a FilterItemSerializer and adds
 * its control to the area. Finally it merges the items' columns into one RelationalReport named
 * after the panel. The instance field SchemaInfoCollection and the flags isCopyDashboard,
 * isImportDashboard and isAlreadyOpened are shared state that steers both loaders.
 */
#define CODE_ANALYSIS

namespace DashboardApplication
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.SqlClient;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO.Compression;
    using System.IO;
    using System.Linq;
    using System.ServiceModel;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Xml;
    using System.Xml.Serialization;
    using DashboardApplication.DashboardControls;
    using DashboardApplication.DataConnection.ViewModel;
    using DashboardApplication.DesignLayout;
    using DashboardApplication.Localization;
    using DashboardApplication.Modules.Controls;
    using DashboardApplication.ViewModel;
    using log4net;
    using Syncfusion;
    using Syncfusion.Dashboard;
    using Syncfusion.Dashboard.Base;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.Dashboard.Base.Serialization.Dashboard;
    using Syncfusion.Dashboard.Base.Serialization.Widgets.ComboBox;
    using Syncfusion.Dashboard.Base.Serialization.Widgets.DatePicker;
    using Syncfusion.Dashboard.Base.Serialization.Widgets.RangeControl;
    using Syncfusion.Dashboard.Base.Serialization.Widgets;
    using Syncfusion.Dashboard.Base.Serialization.Widgets.ListBox;
    using Syncfusion.DashboardDesigner.Security;
    using Syncfusion.Windows.Shared;
    using log4net.Repository.Hierarchy;
    using WinForms = System.Windows.Forms;
    using Microsoft.AnalysisServices.AdomdClient;
    using System.Xml.Linq;

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {
        #region public methods

        /// <summary>
        /// Load the filter items
        /// </summary>
        /// <param name="xmlElementObj">FilterLayoutSerializer with items</param>
        /// <param name="currentDashboardReport">Dashboard Report</param>
        /// <param name="isGlobalFilter">Load as global filter</param>
        public void LoadFilterItems(FilterLayoutSerializer xmlElementObj, DashboardReport currentDashboardReport, bool isGlobalFilter)
        {
            // If either argument is null the method does nothing and throws nothing.
            if (xmlElementObj != null && currentDashboardReport != null)
            {
                var filterArea = new DashboardFilterArea();
                // Any FilterLayout already on the report is replaced. Everything below writes to
                // this new layout.
                currentDashboardReport.FilterLayout = new FilterLayout();
                filterArea.IsGlobalFilter = isGlobalFilter;

                // The chained assignment gives the layout and the filter area the same id, taken
                // from the serialized layout.
                currentDashboardReport.FilterLayout.FilterId = filterArea.Id = xmlElementObj.FilterId;
                currentDashboardReport.FilterLayout.Description = xmlElementObj.Description;
                currentDashboardReport.FilterLayout.FilterName = filterArea.Name = "FilterPanel";
                filterArea.DisplayName = ResourceWrapper.FilterPanelHeaderText;

                // When a dashboard is copied, imported or already open, the panel gets a new Guid
                // instead of the stored id. The name and display name are set to the same values
                // as above.
                if (this.isCopyDashboard || this.isAlreadyOpened || this.isImportDashboard)
                {
                    currentDashboardReport.FilterLayout.FilterId = filterArea.Id = Guid.NewGuid();
                    currentDashboardReport.FilterLayout.FilterName = filterArea.Name = "FilterPanel";
                    filterArea.DisplayName = ResourceWrapper.FilterPanelHeaderText;
                }

                // This list must exist before LoadFilterElementsFromFile runs, because that method
                // adds one entry per recognised filter item. The column merge below reads it
                // afterwards.
                currentDashboardReport.FilterLayout.FilterItems = new List<FilterItemSerializer>();
                // Tag keeps the panel name. It is later used as the lookup key and report name of
                // the panel's RelationalReport.
                filterArea.Tag = filterArea.Name;

                // The area is registered only if no widget with the same Name exists, so a second
                // load does not add a duplicate panel widget.
                if (!currentDashboardReport.WidgetCollection.Values.Any(i => i.Name == filterArea.Name))
                {
                    currentDashboardReport.AddControl(filterArea.Name, filterArea);
                }

                // The third argument is always true here. So any filter item whose name already
                // exists in WidgetCollection is renamed inside LoadFilterElementsFromFile.
                this.LoadFilterElementsFromFile(xmlElementObj, currentDashboardReport, true);

                // The panel report is created only once per dashboard report. If a report with the
                // panel's name is already present, its columns are not refreshed.
                if (currentDashboardReport.Reports.FindReportByName(filterArea.Tag.ToString()) == null)
                {
                    // Added FilterArea tag to Reports so that the Filter Information will be serialized for OLAP Data Source.
                    var report = new Syncfusion.Dashboard.Base.Report.RelationalReport();

                    // count ends as the largest ReportColumnCount over all filter items. For
                    // example, items with 2, 5 and 3 columns give 5.
                    int count = 0;

                    // To initialise Data Source Name When the DashboardDesigner Opening
                    report.ReportName = Convert.ToString(filterArea.Tag, CultureInfo.InvariantCulture);
                    // The data source name is taken from the first value in RdbDictionary, or null
                    // when the dictionary is empty.
                    report.DataSourceName = DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.Values.Count > 0 ? DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.Values.First().DataSourceName : null;

                    foreach (FilterItemSerializer item in currentDashboardReport.FilterLayout.FilterItems)
                    {
                        // Items whose data source could not be resolved, or whose report name was
                        // null, have no RelationalReport set by the loader. They add no columns
                        // here.
                        if (item.RelationalReport != null)
                        {
                            // Columns are appended in item order, so the panel report holds the
                            // columns of every item that has a report.
                            foreach (SchemaInfo col in item.RelationalReport.ColumnElements)
                            {
                                report.ColumnElements.Add(col);
                            }

                            count = item.RelationalReport.ReportColumnCount > count ? item.RelationalReport.ReportColumnCount : count;
                        }
                    }

                    report.ReportColumnCount = count;
                    currentDashboardReport.Reports.Add(report);
                }

                // The area gets its dashboard report only after its elements are loaded and the
                // panel report exists.
                filterArea.CurrentDashboardReport = currentDashboardReport;

                // Only a global filter area is stored in FilterpanelCollections. A non-global area
                // is reachable only through the report's widget collection.
                if (isGlobalFilter)
                {
                    // Removing the old entry first lets Add store the new area under the same
                    // global header key instead of failing on a duplicate key.
                    if (this.FilterpanelCollections.ContainsKey(ResourceWrapper.GlobalFilterPanelHeaderText))
                    {
                        this.FilterpanelCollections.Remove(ResourceWrapper.GlobalFilterPanelHeaderText);
                    }

                    this.FilterpanelCollections.Add(ResourceWrapper.GlobalFilterPanelHeaderText, filterArea);
                }
            }
        }
        #endregion

        #region private methods

        /// <summary>
        /// To Load Filter Elements From The File
        /// </summary>
        /// <param name="xmlElementObj">Dashboard Filter Layout</param>
        /// <param name="currentDashboardReport">Dashboard report</param>
        /// <param name="isFromGlobalFilterImport">Whether Called From Global Filter Import Dashboard</param>
        private void LoadFilterElementsFromFile(FilterLayoutSerializer xmlElementObj, DashboardReport currentDashboardReport, bool isFromGlobalFilterImport)
        {
            // Each item passes through the same steps. Its data source name is resolved, then the
            // shared schema field and the engine are set, then a type-specific branch builds the
            // serializer and control.
            foreach (var item in xmlElementObj.FilterItems)
            {
                DataSource dataSourceToPass = null;
                // On import, the item's stored data source name is replaced by the value that
                // _dataSourceNamesList maps it to. The lookups below then use that name.
                if (isImportDashboard)
                {
                    item.DataSource = _dataSourceNamesList.FirstOrDefault(j => j.Key.Equals(item.DataSource)).Value;
                }

                // A copied dashboard looks the source up in dataSources. Otherwise
                // OverAllDatasourceCollection is used. A null source name skips both lookups, so
                // dataSourceToPass stays null.
                if (isCopyDashboard && item.DataSource != null)
                {
                    dataSourceToPass = dataSources.FirstOrDefault(i => i.Name == item.DataSource);
                }
                else if (this.OverAllDatasourceCollection != null && item.DataSource != null)
                {
                    dataSourceToPass = this.OverAllDatasourceCollection.FirstOrDefault(i => i.Name == item.DataSource);
                }

                // SchemaInfoCollection is a field; it takes the schema of the item's data manager,
                // and is cleared when the item's source has none.
                if (ViewModel.RelationalDataManagerList != null && item.DataSource != null && ViewModel.RelationalDataManagerList.ContainsKey(item.DataSource))
                {
                    SchemaInfoCollection = ViewModel.RelationalDataManagerList[item.DataSource].OriginalSchemaInfoCollection;
                }
                else
                {
                    SchemaInfoCollection = null;
                }

                // The engine that each filter element is added with. A null data source is checked
                // first, so ContainsKey does not throw and the engine becomes null.
                var engine = item.DataSource != null && DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.ContainsKey(item.DataSource) ? DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary[item.DataSource].DataEngine : null;

                // Only five item types are handled: combo box, slider, date picker, check box and
                // list box. An item of any other type is skipped, with no serializer and no
                // control added.
                if (item is FilterPanelComboBox)
                {
                    // The rename runs when a widget with this name already exists and the call
                    // comes from a global filter import. The single & evaluates both operands. The
                    // new name comes from GetDashboardItemName for this control type.
                    if (currentDashboardReport.WidgetCollection.ContainsKey(item.Name) & isFromGlobalFilterImport)
                    {
                        var isRenameMasterActions = DashboardDesigner.GetDashboardItemName(ControlTypeConstants.EjFilterCombo, string.Empty);
                        // Master/slave actions are updated before item.Name changes, because
                        // ReportNameChangingForMasterFilterActions matches them against the old
                        // item.Name. The next line needs item.RelationalReport to be non-null.
                        this.ReportNameChangingForMasterFilterActions(item, isRenameMasterActions);
                        item.RelationalReport.ReportName = isRenameMasterActions;
                        item.Name = isRenameMasterActions;
                    }

                    FilterPanelComboBox comboBox = item as FilterPanelComboBox;
                    // A fresh serializer is built from the item's settings. An empty Guid id is
                    // replaced by a new Guid, and any other id is kept.
                    FilterItemSerializer fc = new FilterItemSerializer()
                    {
                        Name = item.Name,
                        DisplayName = item.DisplayName,
                        Id = item.Id == Guid.Empty ? Guid.NewGuid() : item.Id,
                        IsMasterFilter = comboBox.IsMasterFilter,
                        IgnoreMasterFilter = comboBox.IgnoreMasterFilter,
                        IsNotInCanvas = comboBox.IsNotInCanvas,
                        IsControlConfigured = comboBox.IsControlConfigured,
                        WidgetType = comboBox.WidgetType
                    };

                    // A relational report is built only when the data source resolved and the
                    // item's report name is set. It uses the SchemaInfoCollection chosen above for
                    // this item. Otherwise RelationalReport and DatasourceName are left unset
                    // here.
                    if (dataSourceToPass != null && item.RelationalReport.ReportName != null)
                    {
                        fc.RelationalReport = LoadFilterRelationalReport(dataSourceToPass, SchemaInfoCollection, item.RelationalReport);
                        fc.DatasourceName = dataSourceToPass.Name;
                    }

                    // The serializer joins the layout before the control is added to the filter
                    // area with the engine, which may be null.
                    currentDashboardReport.FilterLayout.FilterItems.Add(fc);
                    DashboardDesigner.AddControlToFilterAreaDeserialize(comboBox, engine, currentDashboardReport);
                    DashboardDesigner.GetDashboardItemName(ControlTypeConstants.EjFilterCombo, fc.Name);
                }
                else if (item is FilterPanelSlider)
                {
                    // Same steps as the combo box branch, using the range slider control type for
                    // the replacement name.
                    if (currentDashboardReport.WidgetCollection.ContainsKey(item.Name) & isFromGlobalFilterImport)
                    {
                        var isRenameMasterActions = DashboardDesigner.GetDashboardItemName(ControlTypeConstants.EjRangeSlider, string.Empty);
                        this.ReportNameChangingForMasterFilterActions(item, isRenameMasterActions);
                        item.RelationalReport.ReportName = isRenameMasterActions;
                        item.Name = isRenameMasterActions;
                    }

                    FilterPanelSlider slider = item as FilterPanelSlider;
                    FilterItemSerializer fs = new FilterItemSerializer()
                    {
                        Name = item.Name,
                        DisplayName = item.DisplayName,
                        Id = item.Id == Guid.Empty ? Guid.NewGuid() : item.Id,
                        IsMasterFilter = slider.IsMasterFilter,
                        IgnoreMasterFilter = slider.IgnoreMasterFilter,
                        IsNotInCanvas = slider.IsNotInCanvas,
                        IsControlConfigured = slider.IsControlConfigured,
                        WidgetType = slider.WidgetType
                    };
                    // As for the combo box, the report is loaded only when the data source
                    // resolved and a report name exists.
                    if (dataSourceToPass != null && item.RelationalReport.ReportName != null)
                    {
                        fs.RelationalReport = LoadFilterRelationalReport(dataSourceToPass, SchemaInfoCollection, item.RelationalReport);
                        fs.DatasourceName = dataSourceToPass.Name;
                    }

                    currentDashboardReport.FilterLayout.FilterItems.Add(fs);
                    DashboardDesigner.AddControlToFilterAreaDeserialize(slider, engine, currentDashboardReport);
                    DashboardDesigner.GetDashboardItemName(ControlTypeConstants.EjRangeSlider, fs.Name);
                }
                else if (item is FilterPanelDatePicker)
                {
                    // Same steps as the combo box branch, using the date picker control type.
                    if (currentDashboardReport.WidgetCollection.ContainsKey(item.Name) & isFromGlobalFilterImport)
                    {
                        var isRenameMasterActions = DashboardDesigner.GetDashboardItemName(ControlTypeConstants.EjDatePicker, string.Empty);
                        this.ReportNameChangingForMasterFilterActions(item, isRenameMasterActions);
                        item.RelationalReport.ReportName = isRenameMasterActions;
                        item.Name = isRenameMasterActions;
                    }

                    FilterPanelDatePicker filterDP = item as FilterPanelDatePicker;
                    FilterItemSerializer f = new FilterItemSerializer()
                    {
                        Name = item.Name,
                        DisplayName = item.DisplayName,
                        Id = item.Id == Guid.Empty ? Guid.NewGuid() : item.Id,
                        IsMasterFilter = filterDP.IsMasterFilter,
                        IgnoreMasterFilter = filterDP.IgnoreMasterFilter,
                        IsNotInCanvas = filterDP.IsNotInCanvas,
                        IsControlConfigured = filterDP.IsControlConfigured,
                        WidgetType = filterDP.WidgetType
                    };

                    // The report is loaded against the schema that was set for this item's data
                    // source, or null if its source has no data manager.
                    if (dataSourceToPass != null && item.RelationalReport.ReportName != null)
                    {
                        f.RelationalReport = LoadFilterRelationalReport(dataSourceToPass, SchemaInfoCollection, item.RelationalReport);
                        f.DatasourceName = dataSourceToPass.Name;
                    }

                    currentDashboardReport.FilterLayout.FilterItems.Add(f);
                    DashboardDesigner.AddControlToFilterAreaDeserialize(filterDP, engine, currentDashboardReport);
                    DashboardDesigner.GetDashboardItemName(ControlTypeConstants.EjDatePicker, f.Name);
                }
                else if (item is FilterPanelCheckBox)
                {
                    // Same steps as the combo box branch, using the check box control type.
                    if (currentDashboardReport.WidgetCollection.ContainsKey(item.Name) & isFromGlobalFilterImport)
                    {
                        var isRenameMasterActions = DashboardDesigner.GetDashboardItemName(ControlTypeConstants.EjCheckBox, string.Empty);
                        this.ReportNameChangingForMasterFilterActions(item, isRenameMasterActions);
                        item.RelationalReport.ReportName = isRenameMasterActions;
                        item.Name = isRenameMasterActions;
                    }

                    FilterPanelCheckBox checkBox = item as FilterPanelCheckBox;
                    FilterItemSerializer f = new FilterItemSerializer()
                    {
                        Name = item.Name,
                        DisplayName = item.DisplayName,
                        Id = item.Id == Guid.Empty ? Guid.NewGuid() : item.Id,
                        IsMasterFilter = checkBox.IsMasterFilter,
                        IgnoreMasterFilter = checkBox.IgnoreMasterFilter,
                        IsNotInCanvas = checkBox.IsNotInCanvas,
                        IsControlConfigured = checkBox.IsControlConfigured,
                        WidgetType = checkBox.WidgetType
                    };

                    // Report loading follows the same rule as the other branches.
                    if (dataSourceToPass != null && item.RelationalReport.ReportName != null)
                    {
                        f.RelationalReport = LoadFilterRelationalReport(dataSourceToPass, SchemaInfoCollection, item.RelationalReport);
                        f.DatasourceName = dataSourceToPass.Name;
                    }

                    currentDashboardReport.FilterLayout.FilterItems.Add(f);
                    DashboardDesigner.AddControlToFilterAreaDeserialize(checkBox, engine, currentDashboardReport);
                    DashboardDesigner.GetDashboardItemName(ControlTypeConstants.EjCheckBox, f.Name);
                }
                else if (item is FilterPanelListbox)
                {
                    // Same steps as the combo box branch, using the list box control type.
                    if (currentDashboardReport.WidgetCollection.ContainsKey(item.Name) & isFromGlobalFilterImport)
                    {
                        var isRenameMasterActions = DashboardDesigner.GetDashboardItemName(ControlTypeConstants.EjListBox, string.Empty);
                        ReportNameChangingForMasterFilterActions(item, isRenameMasterActions);
                        item.RelationalReport.ReportName = isRenameMasterActions;
                        item.Name = isRenameMasterActions;
                    }

                    FilterPanelListbox listBox = item as FilterPanelListbox;
                    // Unlike the other branches, the list box serializer also copies
                    // VisibleItemCount.
                    FilterItemSerializer f = new FilterItemSerializer()
                    {
                        Name = item.Name,
                        DisplayName = item.DisplayName,
                        Id = item.Id == Guid.Empty ? Guid.NewGuid() : item.Id,
                        IsMasterFilter = listBox.IsMasterFilter,
                        IgnoreMasterFilter = listBox.IgnoreMasterFilter,
                        IsNotInCanvas = listBox.IsNotInCanvas,
                        IsControlConfigured = listBox.IsControlConfigured,
                        WidgetType = listBox.WidgetType,
                        VisibleItemCount = listBox.VisibleItemCount
                    };

                    if (dataSourceToPass != null && item.RelationalReport.ReportName != null)
                    {
                        f.RelationalReport = LoadFilterRelationalReport(dataSourceToPass, SchemaInfoCollection, item.RelationalReport);
                        f.DatasourceName = dataSourceToPass.Name;
                    }

                    currentDashboardReport.FilterLayout.FilterItems.Add(f);
                    DashboardDesigner.AddControlToFilterAreaDeserialize(listBox, engine, currentDashboardReport);
                    DashboardDesigner.GetDashboardItemName(ControlTypeConstants.EjListBox, f.Name);
                }
            }
        }

        /// <summary>
        /// Replaces item.Name with name in every master/slave filter action, both as master control
        /// name and inside slave lists. If MasterSlaveFilterActions is null, nothing changes.
        /// </summary>
        private void ReportNameChangingForMasterFilterActions(Syncfusion.Dashboard.Base.Serialization.FilterItem item, string name)
        {
            if (this.DashboardDesigner.MasterSlaveFilterActions != null)
            {
                this.DashboardDesigner.MasterSlaveFilterActions.ForEach(j =>
                {
                    // The comparison is exact and case-sensitive via Equals. It must run while
                    // item.Name still holds the old name.
                    if (j.MasterControlName.Equals(item.Name))
                    {
                        j.MasterControlName = name;
                    }
                    j.FilterActions.ForEach(k =>
                    {
                        if (k.Slaves.Any(z => z.Equals(item.Name)))
                        {
                            // Only the first matching slave in each list is replaced. For example,
                            // slaves [A, B, A] with item A and name C become [C, B, A].
                            int index = k.Slaves.FindIndex(z => z.Equals(item.Name));
                            if (index >= 0)
                            {
                                // Removing and then inserting at the same index keeps the renamed
                                // slave in its original position.
                                k.Slaves.RemoveAt(index);
                                k.Slaves.Insert(index, name);
                            }
                        }
                    });
                });
            }
        }

        /// <summary>
        /// To load relational data
        /// </summary>
        /// <param name="xmlFile">Xmlfile</param>
        /// <param name="dashboardItem">report dashboard</param>
        /// <param name="linkedContainer">Linked container</param>
        /// <param name="token">Cancellation token</param>
        public void LoadRelationalReportForWidget(Stream xmlFile, DashboardItem dashboardItem, LinkedReportContainer linkedContainer, CancellationToken token)
        {
            // A null stream makes the method do nothing.
            if (xmlFile != null)
            {
                Syncfusion.Dashboard.Base.Serialization.Report report;
                // The reader prohibits DTD processing and resolves no external resources, so a
                // DOCTYPE in the stream makes reading throw.
                using (var reader = XmlReader.Create(xmlFile, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                {
                    // The as cast yields null when the root element does not deserialize to a
                    // Report, and then nothing else is loaded.
                    report = MainWindow.xmlWidgetSerializer.Deserialize(reader) as Syncfusion.Dashboard.Base.Serialization.Report;
                }

                // The reader does not close the stream by default, so it is disposed here. The
                // caller must not use the stream after this call.
                xmlFile.Dispose();
                if (report != null)
                {
                    // The item's data source must be a key of RelationalDataManagerList here. When
                    // the name is null or empty, SchemaInfoCollection keeps the value set by the
                    // previous load.
                    if (ViewModel.RelationalDataManagerList != null && !string.IsNullOrEmpty(dashboardItem.DataSource))
                    {
                        SchemaInfoCollection = ViewModel.RelationalDataManagerList[dashboardItem.DataSource].OriginalSchemaInfoCollection;
                    }

                    // dataSourceToPass stays null if dataSources is null, the item has no data
                    // source name, or no source has that name.
                    DataSource dataSourceToPass = null;
                    if (dataSources != null && !string.IsNullOrEmpty(dashboardItem.DataSource))
                    {
                        dataSourceToPass = dataSources.FirstOrDefault(i => i.Name == dashboardItem.DataSource);
                    }

                    if (dataSourceToPass != null && report.RelationalReport.ReportName != null)
                    {
                        // The report name from the XML is replaced by the widget's own report name
                        // before loading.
                        report.RelationalReport.ReportName = dashboardItem.ReportName;
                        // A blending report draws on several sources. Its schema combines the
                        // SchemaDetails of every source in OverAllDatasourceCollection, and each
                        // source's name must be a key in RdbDictionary.
                        if (MainWindowViewModel.IsBlendingControl(report.RelationalReport))
                        {
                            List<SchemaInfo> schemaInfoList = new List<SchemaInfo>();
                            foreach (DataSource item in this.OverAllDatasourceCollection)
                            {
                                schemaInfoList.AddRange(DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary[item.Name].SchemaDetails);
                            }
                            LoadRelationalReport(dataSourceToPass, schemaInfoList, report.RelationalReport, token);
                        }
                        else
                        {
                            // A non-blended report uses only the shared SchemaInfoCollection field
                            // chosen above.
                            LoadRelationalReport(dataSourceToPass, SchemaInfoCollection, report.RelationalReport, token);
                        }
                    }

                    // Widget properties load whenever a report was deserialized, even if no
                    // relational report was loaded. The same cancellation token is passed on.
                    this.DashboardDesigner.LoadPropertiesOfWidget(linkedContainer, dashboardItem, null, token);
                }
            }
        }
        #endregion
    }
}
