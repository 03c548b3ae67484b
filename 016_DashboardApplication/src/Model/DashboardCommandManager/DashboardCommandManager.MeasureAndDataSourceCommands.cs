/*
 * Undoable dashboard commands that change a measure's summary or sort order, set or clear a
 * measure filter, and remove or load data sources. Each class implements Execute and Undo from
 * IDashboardCommand, and the state that Undo needs is captured in the constructor or in Execute.
 * The summary and filter commands edit a SchemaInfo node and then ask the designer to refresh with
 * a deferred notification. The delete and import commands mirror each other: Undo of a delete runs
 * a new import over the same data source list, and Undo of an import runs a new delete. Both
 * rebuild the visible data source list from the keys of DataSourceWizardViewModel.RdbDictionary,
 * sorted by name, and select its first entry.
 */
using DashboardApplication.Views;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Windows.Shared;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DashboardApplication.DesignLayout;
using DashboardApplication.Modules;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.Modules.SchemaDesigner;
using DashboardApplication.CustomControls;
using DashboardApplication.DataConnection.Views;
using System.Threading;
using System.Globalization;
using System.Data;
using System.ComponentModel.Design;
using Newtonsoft.Json;
using Syncfusion.Dashboard.Base;

namespace DashboardApplication.Model.DashboardCommandManager
{
    /// <summary>
    /// Applies the menu item's Tag string to the split button's schema node, changing either its
    /// summary type or its sort direction, and then refreshes the weight column, designer widgets
    /// and the button's expression text.
    /// </summary>
    public class MeasureSummaryChangedCommand : DashboardCommandBase, IDashboardCommand
    {
        private RelationalSplitButton _relationalSplitButton;
        private System.Windows.Controls.MenuItem _menuItem;
        private readonly string _dataSourceName;
        private MainWindow _mainWindow = Application.Current.MainWindow as MainWindow;
        private string _oldSummaryType;
        private SortDirection _oldSortDirection;
        public MeasureSummaryChangedCommand(System.Windows.Controls.MenuItem menuItem, Syncfusion.Dashboard.Base.Data.SchemaInfo schemaNode, RelationalSplitButton relationalSplitButton)
        {
            _menuItem = menuItem;
            _relationalSplitButton = relationalSplitButton;
            // The previous summary type is captured at construction, before Execute runs, because
            // Undo replays it through the same string switch. A type has several enum names, such
            // as Max and Maximum, so it is saved as the menu tag that names the same value.
            _oldSummaryType = new[] { "Sum", "Count", "Average", "Min", "Max", "StdDev", "Var", "DistinctCount", "WeightedAverage", "None" }
                .FirstOrDefault(tag => (SummaryType)Enum.Parse(typeof(SummaryType), tag) == schemaNode.SummaryType) ?? schemaNode.SummaryType.ToString();
            _oldSortDirection = schemaNode.SortDirection;
            // The data source name is kept so SetSummaryType can fetch the engine again from
            // RdbDictionary if the host has lost its engine between Execute and Undo.
            _dataSourceName = relationalSplitButton.Host.DataEngine.DataSourceName;

        }

        public void Execute()
        {
            // The flag is raised on each Execute but not on Undo, which calls SetSummaryType
            // directly.
            _mainWindow.DashboardDesigner.isSummaryTypeChanged = true;
            // Tag must be non-null. A tag outside the switch cases, such as "Format", changes
            // nothing in the switch but still runs the steps after it.
            string summaryType = _menuItem.Tag.ToString();
            SetSummaryType(summaryType);
        }

        private void SetSummaryType(string type)
        {
            // The host's engine and report are re-attached first, because the notification and
            // GetSummaryString below both read them.
            if (_relationalSplitButton.Host.DataEngine == null)
            {
                _relationalSplitButton.Host.DataEngine = DataSourceWizardViewModel.RdbDictionary[_dataSourceName].DataEngine;
            }
            if (_relationalSplitButton.Host.CurrentDashboardReprt == null)
            {
                _relationalSplitButton.Host.CurrentDashboardReprt = _mainWindow.DashboardDesigner.CurrentDashboardReport;
            }
            // Menu tags are short names that map onto enum members, e.g. "Min" to Minimum, "Max"
            // to Maximum and "StdDev" to StDev, so the constructor saves the old type in this tag
            // form for Undo.
            switch (type)
            {
                case "Sum":
                    _relationalSplitButton.SchemaInfoNode.SummaryType = SummaryType.Sum;
                    break;
                case "Count":
                    _relationalSplitButton.SchemaInfoNode.SummaryType = SummaryType.Count;
                    break;
                case "Average":
                    _relationalSplitButton.SchemaInfoNode.SummaryType = SummaryType.Average;
                    break;
                case "Min":
                    _relationalSplitButton.SchemaInfoNode.SummaryType = SummaryType.Minimum;
                    break;
                case "Max":
                    _relationalSplitButton.SchemaInfoNode.SummaryType = SummaryType.Maximum;
                    break;
                case "StdDev":
                    _relationalSplitButton.SchemaInfoNode.SummaryType = SummaryType.StDev;
                    break;
                case "Var":
                    _relationalSplitButton.SchemaInfoNode.SummaryType = SummaryType.Var;
                    break;
                case "DistinctCount":
                    _relationalSplitButton.SchemaInfoNode.SummaryType = SummaryType.DistinctCount;
                    break;
                case "WeightedAverage":
                    // The current type is stored on the button before it is overwritten, so the
                    // button keeps the type that was active before weighted average.
                    _relationalSplitButton.PreviousType = _relationalSplitButton.SchemaInfoNode.SummaryType;
                    _relationalSplitButton.SchemaInfoNode.SummaryType = SummaryType.WeightedAverage;
                    break;
                // Choosing None also resets the sort direction to Ascending, which Undo reverses
                // by restoring the saved direction afterwards.
                case "None":
                    _relationalSplitButton.SchemaInfoNode.SummaryType = SummaryType.None;
                    _relationalSplitButton.SchemaInfoNode.SortDirection = SortDirection.Ascending;
                    break;
                case "Sort Ascending":
                    _relationalSplitButton.SchemaInfoNode.SortDirection = SortDirection.Ascending;
                    break;
                case "Sort Desending":
                    _relationalSplitButton.SchemaInfoNode.SortDirection = SortDirection.Descending;
                    break;
            }
            // Any result other than weighted average drops the weight column and notifies the
            // designer, unless the tag was "Format". Weighted average instead goes to
            // GetWeightedAverage with no notification here, and "Format" with a non-weighted type
            // runs neither branch.
            if (_relationalSplitButton.SchemaInfoNode.SummaryType != SummaryType.WeightedAverage && type != "Format")
            {
                _relationalSplitButton.SchemaInfoNode.WeightColumn = null;
                // Of the two conditions, only the designer null check can fail at this point, so
                // the notification is skipped when no designer exists.
                if (_relationalSplitButton.SchemaInfoNode.SummaryType != SummaryType.WeightedAverage && _mainWindow.DashboardDesigner != null)
                {
                    _mainWindow.DashboardDesigner.NotifyActiveColumnChanged(_relationalSplitButton.Host.DataEngine, _relationalSplitButton.Host.CurrentDashboardReprt, _relationalSplitButton.SchemaInfoNode, DashboardDesigner.WidgetNotificationType.Defer);
                }
            }
            else if (_relationalSplitButton.SchemaInfoNode.SummaryType == SummaryType.WeightedAverage)
            {
                _relationalSplitButton.GetWeightedAverage();
            }

            // The clicked item is made checkable on every call, including Undo, which reuses the
            // same menu item.
            _menuItem.IsCheckable = true;
            // The summary label depends on whether the active report shows raw data, so
            // CurrentDashboardReprt and its ActiveReport must be non-null here.
            var summaryTypeString = RelationalSplitButton.GetSummaryString(_relationalSplitButton.SchemaInfoNode.SummaryType.ToString(), _relationalSplitButton.Host.CurrentDashboardReprt.ActiveReport.IsRawData);
            // For weighted average the expression is left as it is. Otherwise a calculated column
            // shows the label wrapped around its caption, e.g. label X and caption Profit give
            // "X(Profit)", and any other column shows just its caption.
            if (summaryTypeString != "WGT.AVG")
            {
                _relationalSplitButton.Expression = _relationalSplitButton.SchemaInfoNode.CustomColumnType == FieldType.CalculatedColumn ? summaryTypeString + "(" + _relationalSplitButton.SchemaInfoNode.Caption + ")" : _relationalSplitButton.SchemaInfoNode.Caption;
            }
        }

        /// <summary>
        /// Undo replays the saved tag and then restores the saved sort, because the None case and
        /// the sort tags both change SortDirection.
        /// </summary>
        public void Undo()
        {
            SetSummaryType(_oldSummaryType);
            _relationalSplitButton.SchemaInfoNode.SortDirection = _oldSortDirection;
        }
    }
    /// <summary>
    /// Replaces a schema node's measure filter and keeps the active report's per-caption range
    /// list, which the dashboard controls read, in step with it.
    /// </summary>
    public class AddMeasureFilterCommand : DashboardCommandBase, IDashboardCommand
    {
        private Syncfusion.Dashboard.Base.Data.SchemaInfo _schmeaNode;
        private Syncfusion.Dashboard.Base.Filter.FilterColumn _filterColumn;
        /// <summary>
        /// The previous filter state is filled by Execute, so Execute must run before Undo can use
        /// it.
        /// </summary>
        private Syncfusion.Dashboard.Base.Filter.FilterColumn _oldFilterColumn;
        private Syncfusion.Dashboard.Base.Engine.RelationalEngine _dataEngine;
        private DashboardReport _dashboardReport;
        MainWindow _mainWindow = Application.Current.MainWindow as MainWindow;
        public AddMeasureFilterCommand(Syncfusion.Dashboard.Base.Data.SchemaInfo schemaNode, Syncfusion.Dashboard.Base.Filter.FilterColumn filterColumn, Syncfusion.Dashboard.Base.Engine.RelationalEngine dataEngine, DashboardReport dashboardReport)
        {
            _schmeaNode = schemaNode;
            _filterColumn = filterColumn;
            _dashboardReport = dashboardReport;
            _dataEngine = dataEngine;
        }

        public void Execute()
        {
            // A missing FilterInfo is created so that the MeasureFilterInfo check below can read
            // it.
            if (_schmeaNode.FilterInfo == null)
            {
                _schmeaNode.FilterInfo = new Syncfusion.Dashboard.Base.Filter.FilterColumn();
            }
            // When no measure filter exists, the saved state holds null, so Undo clears the filter
            // again. The node's FilterInfo is then replaced with a new empty FilterColumn.
            if (_schmeaNode.FilterInfo.MeasureFilterInfo == null)
            {
                _oldFilterColumn = new FilterColumn();
                _oldFilterColumn.MeasureFilterInfo = null;
                _schmeaNode.FilterInfo = new FilterColumn();
            }
            else
            {
                var oldFilterInfo = new FilterColumn();
                // The saved state keeps the node's own MeasureFilters instance. SetFilterColumn
                // replaces it on the node rather than changing it, so Undo puts it back as it was.
                oldFilterInfo.MeasureFilterInfo = _schmeaNode.FilterInfo.MeasureFilterInfo;
                _oldFilterColumn = oldFilterInfo;
            }

            // A null MeasureFilterInfo on the supplied column clears the filter and removes its
            // range entry.
            SetFilterColumn(_filterColumn.MeasureFilterInfo);
        }

        private void SetFilterColumn(MeasureFilters filterColumn)
        {
            _schmeaNode.FilterInfo.MeasureFilterInfo = filterColumn;
            // Range settings for the control are matched to the node by caption. The first match
            // is replaced, and a new entry is appended when there is none and a filter is set.
            var measureFilterRangeForControl = _dashboardReport.ActiveReport.MeasureFilterForControl ?? new List<RangeSettings>();
            // Entries are matched by HeaderName against the node caption, so two measures with the
            // same caption share one entry.
            var relationalFilterForControl = measureFilterRangeForControl.Where(m => m.HeaderName == _schmeaNode.Caption).ToList();
            if (relationalFilterForControl.Count() > 0)
            {
                // The index is taken from the full list so that the replacement or removal lands
                // on the same entry.
                int rangeIndex = measureFilterRangeForControl.IndexOf(relationalFilterForControl[0]);
                if (filterColumn == null)
                {
                    // The matching entry is removed from the collection held by the active report.
                    measureFilterRangeForControl.RemoveAt(rangeIndex);
                }
                else
                {
                    // A new RangeSettings is built rather than the old one changed, and the values
                    // are copied into it, so later changes to the filter's Values list do not show
                    // up in the entry.
                    relationalFilterForControl[0] = new RangeSettings()
                    {
                        Conditions = _schmeaNode.FilterInfo.MeasureFilterInfo.Conditions,
                        HeaderName = _schmeaNode.Caption,
                    };
                    relationalFilterForControl[0].Value.AddRange(_schmeaNode.FilterInfo.MeasureFilterInfo.Values);
                    measureFilterRangeForControl[rangeIndex] = relationalFilterForControl[0];
                }
            }
            else if (filterColumn != null)
            {
                var relationalFilterRange = new RangeSettings()
                {
                    Conditions = _schmeaNode.FilterInfo.MeasureFilterInfo.Conditions,
                    HeaderName = _schmeaNode.Caption,
                };
                relationalFilterRange.Value.AddRange(_schmeaNode.FilterInfo.MeasureFilterInfo.Values);
                measureFilterRangeForControl.Add(relationalFilterRange);
                // Assigning the list back stores it on the report when MeasureFilterForControl was
                // null and a new list was created above.
                _dashboardReport.ActiveReport.MeasureFilterForControl = measureFilterRangeForControl;
            }
            if (_mainWindow.DashboardDesigner != null)
            {
                // The designer is notified with no node, so the refresh covers the report as a
                // whole.
                _mainWindow.DashboardDesigner.NotifyActiveColumnChanged(_dataEngine, _dashboardReport, null, DashboardDesigner.WidgetNotificationType.Defer);
            }
        }
        public void Undo()
        {
            // Restores the measure filter saved by Execute, which is null when the node had none,
            // and that removes the matching range entry.
            SetFilterColumn(_oldFilterColumn.MeasureFilterInfo);
        }
    }
    /// <summary>
    /// Removes each given data source from the wizard's engine dictionary, the main view model and
    /// the designer tab, and then refreshes the data source container's list and buttons.
    /// </summary>
    public class DeleteDataSourceCommand : DashboardCommandBase, IDashboardCommand
    {

        private List<Syncfusion.Dashboard.Base.Serialization.DataSource> _dataSources;
        DataSourceContainer _dataSourceContainer;
		DashboardDesigner _designer;
        private MainWindow _mainWindow = Application.Current.MainWindow as MainWindow;
        internal DeleteDataSourceCommand(DataSourceContainer dataSourceContainer, DashboardDesigner designer, List<Syncfusion.Dashboard.Base.Serialization.DataSource> dataSources)
        {
            _dataSourceContainer = dataSourceContainer;
            _designer = designer;
            _dataSources = dataSources;
        }

        public void Execute()
        {
            // Each name is removed from every collection that holds it, and removing an absent key
            // from these collections is attempted the same way.
            foreach (string datasourceName in _dataSources.Select(datasource => datasource.Name))
            {
                DataSourceWizardViewModel.RdbDictionary.Remove(datasourceName);
                if ((Application.Current.MainWindow as MainWindow).ViewModel.RelationalDataManagerList != null && (Application.Current.MainWindow as MainWindow).ViewModel.RelationalDataManagerList.Count > 0)
                {
                    (Application.Current.MainWindow as MainWindow).ViewModel.RelationalDataManagerList.Remove(datasourceName);
                }
                _mainWindow.DesignerTab.ControlsContainer.DataSourceCollection.Remove(datasourceName);
                _mainWindow.ViewModel.RelationDataSources.Remove(datasourceName);
                // The data source's own tab is found by header text and content type, and it is
                // removed at the end of the loop.
                var tabitem = _mainWindow.DesignerTab.Items.Cast<DesignerTabItem>().FirstOrDefault(i => Convert.ToString(i.Header, CultureInfo.InvariantCulture) == datasourceName && i.ContentType.Equals(DesignerTabItemType.DataSource));
                // If a tab other than the dashboard designer is selected, the designer tab is
                // selected before its data source tab is closed.
                if (_mainWindow.DesignerTab.SelectedItem != null && ((DesignerTabItem)_mainWindow.DesignerTab.SelectedItem).ContentType != DesignerTabItemType.DashboardDesigner)
                {
                    var resultPage = _mainWindow.DesignerTab.Items.Cast<DesignerTabItem>().FirstOrDefault(i => i.ContentType == DesignerTabItemType.DashboardDesigner);
                    int tabIndex = _mainWindow.DesignerTab.GetTabIndex(resultPage);
                    _mainWindow.DesignerTab.SelectedIndex = tabIndex;
                }

                // Blending engines are rebuilt from the relational engines that remain, and only
                // when at least one remains.
                if (DataSourceWizardViewModel.RdbDictionary != null && DataSourceWizardViewModel.RdbDictionary.Count > 0)
                    Syncfusion.Dashboard.Base.Engine.BlendingDataEngine.GetBlendingEngines(DataSourceWizardViewModel.GetRelationalEngines());

                if (tabitem != null)
                {
                    _mainWindow.DesignerTab.Items.Remove(tabitem);
                }
            }
            // The list is rebuilt from the dictionary keys that remain, so it shows exactly the
            // data sources still loaded.
            var relationDataSources = new ObservableCollection<string>();
            foreach (var item in DataSourceWizardViewModel.RdbDictionary.Where(item => !relationDataSources.Contains(item.Key)))
            {
                relationDataSources.Add(item.Key);
            }
            // Delete and edit are enabled only while at least one data source remains.
            _dataSourceContainer.DataSourceDeleteButtonIsEnable = relationDataSources.Count > 0;
            _dataSourceContainer.DataSourceEditButtonIsEnable = relationDataSources.Count > 0;
            // ItemsSource is cleared before the sorted sequence is set, so the list rebinds to the
            // new items.
            _dataSourceContainer.AddedDataSourceList.ItemsSource = null;
            _dataSourceContainer.AddedDataSourceList.ItemsSource = relationDataSources.OrderBy(i => i);
            _dataSourceContainer.AddedDataSourceList.SelectedIndex = 0;
        }

        public void Undo()
        {
            // Undo loads the same data sources again with no file path and no cancellation token.
            ImportDataSourceCommand command = new ImportDataSourceCommand(_designer, _dataSources, null);
            command.Execute();
        }
    }

    /// <summary>
    /// Loads a list of data sources through the main window and then refreshes the data source
    /// container and, if one is open, the selected control designer.
    /// </summary>
    public class ImportDataSourceCommand : DashboardCommandBase, IDashboardCommand
    {
        private List<Syncfusion.Dashboard.Base.Serialization.DataSource> _dataSources;
        private DashboardDesigner _dashboardDesigner;
        /// <summary>
        /// A default token means the load cannot be cancelled, and the check after loading is
        /// skipped in that case.
        /// </summary>
        private CancellationToken _token;
        private string _filePath;
        internal ImportDataSourceCommand(DashboardDesigner dashboardDesigner, List<Syncfusion.Dashboard.Base.Serialization.DataSource> dataSources, string filePath, CancellationToken token = default(CancellationToken))
        {
            _dashboardDesigner = dashboardDesigner;
            _dataSources = dataSources;
            _token = token;
            _filePath = filePath;
        }

        public void Execute()
        {
            _dashboardDesigner.MainWindow.LoadDataSources(_dataSources,false, true,null,_filePath,_token);


            // A cancelled load returns before any UI list is touched, so the displayed lists keep
            // their previous contents.
            if (_token != default(CancellationToken) && _token.IsCancellationRequested)
                return;
            var relationDataSources = new ObservableCollection<string>();
            foreach (var item in DataSourceWizardViewModel.RdbDictionary.Where(item => !relationDataSources.Contains(item.Key)))
            {
                relationDataSources.Add(item.Key);
            }
            var datasourceContainer = _dashboardDesigner.MainWindow.DesignerTab.ControlsContainer.DataSourceContainer;
            // The UI updates run through the application dispatcher so they happen on the UI
            // thread even when Execute is called from another thread.
            Application.Current.Dispatcher.Invoke((Action)(() =>
            {
                datasourceContainer.AddedDataSourceList.ItemsSource = null;
                datasourceContainer.AddedDataSourceList.ItemsSource = relationDataSources.OrderBy(i => i);
                datasourceContainer.AddedDataSourceList.SelectedIndex = 0;
                datasourceContainer.DataSourceDeleteButtonIsEnable = relationDataSources.Count > 0;
                datasourceContainer.DataSourceEditButtonIsEnable = relationDataSources.Count > 0;
                // When a control designer tab is selected, its data source list is replaced, it
                // defaults to the first name when nothing was chosen, and it is reloaded with its
                // property overlay hidden.
                if (_dashboardDesigner.MainWindow.DesignerTab.SelectedItem is DesignerTabItem && (_dashboardDesigner.MainWindow.DesignerTab.SelectedItem as DesignerTabItem).ContentType == DesignerTabItemType.Control)
                {
                    var controlDesignerUC = (_dashboardDesigner.MainWindow.DesignerTab.SelectedItem as DesignerTabItem).Content as ControlDesigner;
                    controlDesignerUC.DataSourceList.ItemsSource = relationDataSources;
                    if (controlDesignerUC.DataSourceItem == null)
                    {
                        // This assumes at least one data source is loaded, since indexing an empty
                        // list throws.
                        controlDesignerUC.DataSourceItem = relationDataSources[0];
                    }
                    controlDesignerUC.PropertyOverlay.Visibility = Visibility.Hidden;
                    controlDesignerUC.ControlDesignerLoadAction();
                }

            }));
        }

        public void Undo()
        {
            // Undo deletes exactly the data sources this command loaded, using the designer tab's
            // data source container.
            DeleteDataSourceCommand command = new DeleteDataSourceCommand(_dashboardDesigner.MainWindow.DesignerTab.DataSourceContainer, _dashboardDesigner, _dataSources);
            command.Execute();
        }
    }


}
