/*
 * Manages the designer's list of added data sources: it tracks the selected source, renames it in
 * place, and removes its traces from widgets and filter panels when it is deleted. The list's
 * selected item is two-way bound to SelectedDataSource, and each selection change pushes the name
 * to the main window view model and toggles the export and bin menu items. Renaming starts on F2,
 * or on a second click once a 250 ms timer elapses; it keeps the old name in CurrentDataSourceName
 * and commits on LostFocus. A double click cancels a pending rename and raises DataSourceSelected
 * instead. Both Remove methods treat the list's current selection as the source being deleted.
 */
using Syncfusion.Dashboard.Base.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using DashboardApplication.Modules.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Documents;
using DashboardApplication.DataConnection.Views;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.CustomControls;
using DashboardApplication;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Serialization;
using DashboardApplication.DashboardControls;
using DashboardApplication.DesignerLogManager;
using DashboardApplication.Localization;
using Microsoft.Win32;
using System.Drawing.Imaging;
using System.Windows.Threading;
using System.Diagnostics.CodeAnalysis;
using ListBoxItem = System.Windows.Controls.ListBoxItem;

namespace DashboardApplication.DesignLayout
{
    /// <summary>
    /// Interaction logic for DataSourceContainer.xaml
    /// </summary>
    public partial class DataSourceContainer : UserControl
    {
        #region Dependency Properties
        /// <summary>
        /// Holds the name the selected source had when editing began; editBox_LostFocus puts this
        /// text back into the edit box when a rename is not accepted.
        /// </summary>
        public static readonly DependencyProperty CurrentDataSourceNameProperty = DependencyProperty.Register("CurrentDataSourceName", typeof(string), typeof(DataSourceContainer),
            new PropertyMetadata(String.Empty));
        /// <summary>
        /// Bound two-way to the list's SelectedItem in the constructor, so it always follows the
        /// list selection and is the value sent with DataSourceSelected.
        /// </summary>
        public static readonly DependencyProperty SelectedDataSourceProperty = DependencyProperty.Register("SelectedDataSource", typeof(string), typeof(DataSourceContainer),
            new PropertyMetadata(String.Empty));
        public static readonly DependencyProperty DataSourceDeleteButtonIsEnableProperty = DependencyProperty.Register("DataSourceDeleteButtonIsEnable",
            typeof(bool), typeof(DataSourceContainer),
            new PropertyMetadata(false));
        public static readonly DependencyProperty DataSourceEditButtonIsEnableProperty = DependencyProperty.Register("DataSourceEditButtonIsEnable",
            typeof(bool), typeof(DataSourceContainer),
            new PropertyMetadata(false));
        /// <summary>
        /// Counts left-button releases since the last selection change, rename start or double
        /// click; the second release on a selected item arms the rename timer.
        /// </summary>
        int clickCount = 0;
        public MainWindow MainWindow { get; set; }
      
        /// <summary>
        /// Read when an edit box loses focus: while false, the box's text is set back to
        /// CurrentDataSourceName after the rename calls have run.
        /// </summary>
        internal bool DataSourceNameUpdateStatus = false;    

        internal delegate void DataSourceSelectionEventHandler(object sender, DataSourceSelectedEventArgs e);
        
        /// <summary>
        /// Raised only from a double click on a writable data source, carrying the current
        /// SelectedDataSource.
        /// </summary>
        internal event DataSourceSelectionEventHandler DataSourceSelected;

        internal ContactAdorner ToolTipAdorner { get; set; }
        internal InitialDataWizard InitialWizard { get; set; }

        public string CurrentDataSourceName
        {
            get { return (string)GetValue(CurrentDataSourceNameProperty); }
            set { SetValue(CurrentDataSourceNameProperty, value); }
        }

        public string SelectedDataSource
        {
            get { return (string)GetValue(SelectedDataSourceProperty); }
            set { SetValue(SelectedDataSourceProperty, value); }
        }

        public bool DataSourceDeleteButtonIsEnable
        {
            get { return (bool)GetValue(DataSourceDeleteButtonIsEnableProperty); }
            set { SetValue(DataSourceDeleteButtonIsEnableProperty, value); }
        }

        public bool DataSourceEditButtonIsEnable
        {
            get { return (bool)GetValue(DataSourceEditButtonIsEnableProperty); }
            set { SetValue(DataSourceEditButtonIsEnableProperty, value); }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor for DataSource user control
        /// </summary>
        public DataSourceContainer()
        {

            InitializeComponent();
            InitialWizard = new InitialDataWizard();
            MainWindow = Application.Current.MainWindow as MainWindow;
            DataContext = this;
            // Two-way binding, so setting SelectedDataSource in code also changes the list
            // selection, and a user selection updates the property.
            AddedDataSourceList.SetBinding(ListBox.SelectedItemProperty, new Binding("SelectedDataSource") { Source = this, Mode = BindingMode.TwoWay });
            AddedDataSourceList.MouseDown += this.AddedDataSourceList_MouseDown;
            AddedDataSourceList.SelectionChanged += new SelectionChangedEventHandler(AddedDataSourceList_SelectionChanged);
            AddedDataSourceList.KeyDown += new KeyEventHandler(AddedDataSourceList_Down);
            import_icon.Click += new RoutedEventHandler(this.importIcon_Click);
            // A 250 ms delay lets a double click arrive and stop the timer before a
            // click-to-rename begins.
            clickTimer.Interval = new TimeSpan(0, 0, 0, 0, 250);
            clickTimer.Tick += new EventHandler(this.ClickTimer_Tick);
            InitialWizard.KeyDown += new KeyEventHandler(this.InitialWizard_KeyDown);
        }
        #endregion

        #region Events
        /// <summary>
        /// To Close initialwizard when control is pressed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InitialWizard_KeyDown(object sender, KeyEventArgs e)
        {
            // Compares all modifiers for equality, so Ctrl alone hides the wizard adorner, while
            // Ctrl+Shift or Ctrl+Alt does not.
            if (Keyboard.Modifiers == ModifierKeys.Control)
            {
                ToolTipAdorner.Hide();
            }
        }

        /// <summary>
        /// To Edit DatasourceName
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddedDataSourceList_Down(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F2)
            {
                var item = AddedDataSourceList.ItemContainerGenerator.ContainerFromIndex(AddedDataSourceList.SelectedIndex) as ListBoxItem;
                if (item != null)
                {
                    var editBox = ResizingAdorner.FindDescendant<EditableTextItem>(item);
                    // A null edit box makes this comparison false, so nothing happens; a box that
                    // is already editing is also left as it is.
                    if (editBox?.IsInEditing == false)
                    {
                        editBox.IsInEditing = true;
                        // Both the box and CurrentDataSourceName take the current name; the latter
                        // is what the box reverts to if the rename is not accepted.
                        CurrentDataSourceName = editBox.Text = AddedDataSourceList.SelectedItem.ToString();
                        // LostFocus commits the rename; the handler is detached first so it is
                        // attached only once.
                        editBox.LostFocus -= this.editBox_LostFocus;
                        editBox.LostFocus += this.editBox_LostFocus;
                        clickCount = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Changes the datasource
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddedDataSourceList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The menu items live on the application's main window; if either is missing, only the
            // click counter is reset.
            var declarationWindow = Application.Current.MainWindow as MainWindow;
            if (declarationWindow?.ExportDataSourceMenu != null && declarationWindow.CreateBinMenuItem != null)
            {
                if (AddedDataSourceList.Items.Count > 0)
                {
                    declarationWindow.ExportDataSourceMenu.IsEnabled = true;
                    // When the selection is not in RdbDictionary, CreateBinMenuItem keeps its
                    // previous state; only the export item is updated.
                    if (AddedDataSourceList.SelectedItem != null && DataSourceWizardViewModel.RdbDictionary.ContainsKey(AddedDataSourceList.SelectedItem.ToString()))
                    {
                        var item = DataSourceWizardViewModel.RdbDictionary[AddedDataSourceList.SelectedItem.ToString()].DataEngine;
                        // Bin creation is offered only for ThriftHive sources while the active
                        // designer tab shows a data source; a null selected tab leaves it
                        // disabled.
                        if (item?.ConnectionType == ConnectionProviderType.ThriftHive
                            && (declarationWindow.DesignerTab?.SelectedItem as DesignerTabItem)?.ContentType == DesignerTabItemType.DataSource)
                            declarationWindow.CreateBinMenuItem.IsEnabled = true;
                        else
                            declarationWindow.CreateBinMenuItem.IsEnabled = false;
                    }
                }
                else
                {
                    declarationWindow.ExportDataSourceMenu.IsEnabled = false;
                    declarationWindow.CreateBinMenuItem.IsEnabled = false;
                }
                // Falls back to the first list item, then to an empty string. For example, with
                // items "Sales" and "Stock" and nothing selected, the view model gets "Sales".
                declarationWindow.ViewModel.SelectedDataSource = AddedDataSourceList.SelectedItem != null ? AddedDataSourceList.SelectedItem.ToString() : (AddedDataSourceList.Items.Count > 0 ? AddedDataSourceList.Items[0].ToString() : String.Empty);
            }
            // Resetting here means the first click on a newly selected item counts as one, so a
            // rename needs a further click on the already selected item.
            clickCount = 0;
            e.Handled = true;
        }

        /// <summary>
        /// Starts editing the selected datasource name
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClickTimer_Tick(object sender, EventArgs e)
        {
            // Stopping first makes the rename fire once per armed click pair rather than every 250
            // ms.
            clickTimer.Stop();
            clickCount = 0;
            // Uses the selected index's container; the handler that starts the timer requires a
            // selected item.
            var editText = ResizingAdorner.FindDescendant<EditableTextItem>(AddedDataSourceList.ItemContainerGenerator.ContainerFromIndex(AddedDataSourceList.SelectedIndex) as ListBoxItem);
            editText.IsInEditing = true;
            CurrentDataSourceName = editText.Text = AddedDataSourceList.SelectedItem.ToString();
            // Detach then attach keeps exactly one LostFocus commit handler on the box, however
            // many times editing starts.
            editText.LostFocus -= this.editBox_LostFocus;
            editText.LostFocus += this.editBox_LostFocus;
        }

        /// <summary>
        /// Triggers when datasource gets double-clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataSource_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Looks the selection up by name in RdbDictionary; a source whose CanWrite is false
            // ignores the double click entirely, and any pending rename timer keeps running.
            if (!DataSourceWizardViewModel.RdbDictionary[(string)AddedDataSourceList.SelectedItem].CanWrite)
            {
                return;
            }
            // Cancels a rename armed by the two clicks of this double click, so the double click
            // opens the source instead of editing its name.
            clickTimer.Stop();
            clickCount = 0;
            if (DataSourceSelected != null)
            {
                DataSourceSelected(this, new DataSourceSelectedEventArgs { SelectedDataSource = SelectedDataSource });
            }
        }

        DispatcherTimer clickTimer = new DispatcherTimer();
        /// <summary>
        /// Counts releases; on exactly the second one with a selection, starts the rename timer. A
        /// third release does nothing until the count is reset by the tick, a double click or a
        /// selection change.
        /// </summary>
        private void MainGrid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            clickCount++;
            if (clickCount == 2 && AddedDataSourceList.SelectedItem != null)
            {
                clickTimer.Start();
            }
        }

        /// <summary>
        /// To import datasource using the import button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void importIcon_Click(object sender, RoutedEventArgs e)
        {
            DesignerLogManager.EventLogger.LogEvent("Import datasource is selected",
                               DesignerLogManager.EventLogger.Module.MainWindow);
            // Opens the import dialog modally on its first tab; this method returns only after the
            // dialog closes.
            var datasourceimportWizard = new ChildWindows.UserControls.ImportDataSource
            {
                DataTabControl = { SelectedIndex = 0 }
            };
            datasourceimportWizard.ShowDialog();
        }
       
        /// <summary>
        /// To end editing on click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddedDataSourceList_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Without a selection there is no edit box to close.
            if (AddedDataSourceList.SelectedItem == null)
                return;
            var item = AddedDataSourceList.ItemContainerGenerator.ContainerFromIndex(AddedDataSourceList.SelectedIndex) as ListBoxItem;
            if (item != null)
            {
                var editText = ResizingAdorner.FindDescendant<EditableTextItem>(item);
                if (editText != null)
                {
                    // Any mouse press on the list ends editing of the selected item's name; this
                    // alone does not commit the rename, which happens on LostFocus.
                    editText.IsInEditing = false;
                }
            }
        }

        private void Collapse_Click(object sender, RoutedEventArgs e)
        {
            // Swaps the enclosing AddedControlsContainer from its expanded view to its collapsed
            // view.
            var adedControlsContainer = ResizingAdorner.FindParent<AddedControlsContainer>(this);         
            adedControlsContainer.CollapsedContainer.Visibility = Visibility.Visible;
            adedControlsContainer.ExpandedContainer.Visibility = Visibility.Collapsed;
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// To enable Initialwizard
        /// </summary>
        internal void ShowInitialWizard()
        {
            // The adorner is created only when DataSourcePath has an adorner layer; otherwise
            // ToolTipAdorner keeps its previous value.
            var toolAdornerLayer = AdornerLayer.GetAdornerLayer(this.DataSourcePath);
            if (toolAdornerLayer != null)
            {
                // Hosts InitialWizard as an adorner over DataSourcePath; InitialWizard_KeyDown
                // later hides it through ToolTipAdorner.
                ToolTipAdorner = new ContactAdorner(this.DataSourcePath, toolAdornerLayer, InitialWizard, false, AdornerType.InitialWizard);
            }
        }

        /// <summary>
        /// Removes configured columns in widgets when DataSource is deleted
        /// </summary>
        /// <param name="dashboardDataItem">DashboardDataItem</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        internal void RemoveConfiguredColumns(DashboardDataControl dashboardDataItem)
        {
            // Items without a data engine are skipped entirely, including the refresh below.
            if (dashboardDataItem.DataEngine != null)
            {
                // The item's Tag holds the name of its report within the current dashboard report.
                var removedReport = dashboardDataItem.CurrentDashboardReport.Reports.FindReportByName(dashboardDataItem.Tag.ToString());
                // Widgets are cleared only when the selected source is one of the report's blended
                // sources; a missing report is skipped.
                if (removedReport != null && DataDesignViewModel.GetBlendingDataSourcesAndSchemas(removedReport).Item1.Any(x=>x==AddedDataSourceList.SelectedItem.ToString()))
                {
                    // Makes the report active before clearing so the cleared report is the one
                    // refreshed below.
                    dashboardDataItem.CurrentDashboardReport.ActiveReport = removedReport;
                    // Clearing column, row, calculation, custom and summary elements leaves the
                    // widget with no fields bound to the deleted source.
                    removedReport.ColumnElements.Clear();
                    removedReport.RowElements.Clear();
                    removedReport.Calculations.Clear();
                    removedReport.CustomWidgetElements.Clear();
                    if (removedReport.SummaryElements != null)
                    {
                        removedReport.SummaryElements.Clear();
                    }
                }
                // The Tag's report becomes active whether or not it was cleared, so every widget
                // with an engine is refreshed.
                dashboardDataItem.CurrentDashboardReport.SetActiveReport(dashboardDataItem.Tag.ToString());
                var chartReport = dashboardDataItem.CurrentDashboardReport.ActiveReport;
                if (chartReport != null)
                {
                    try
                    {
                        // Recomputes the widget from its remaining columns; a failure is written
                        // to the exception log together with the generated query text.
                        var pivotArgs = dashboardDataItem.DataEngine.NotifyOnActiveColumnsChanged(chartReport, null);
                        dashboardDataItem.CurrentDashboardReport.OnActiveColumnsChanged(pivotArgs);
                    }
                    catch (Exception ex)
                    {
                        ExceptionLog.WriteExceptionLog(ex, dashboardDataItem.DataEngine.ServerModeDataProvider.GeneratedQueryText);
                    }
                }
            }
        }

        /// <summary>
        /// Removes configured column from filterpanel on deletion of datasource
        /// </summary>
        /// <param name="currentDashboardReport">currentReport</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        internal void RemoveConfiguredFilterPanelColumns(DashboardReport currentDashboardReport)
        {
            // Finds the widget named after the filter layout's filter; without a layout, or with
            // no matching DashboardFilterArea, filterPanel is null and nothing is changed.
            var filterPanel = currentDashboardReport.WidgetCollection.FirstOrDefault(i => i.Value.Name == currentDashboardReport.FilterLayout?.FilterName).Value as DashboardFilterArea;
            if (filterPanel != null)
            {
                if (currentDashboardReport.FilterLayout != null)
                {
                    var removedReport = currentDashboardReport.Reports.FindReportByName(currentDashboardReport.FilterLayout.FilterName);
                    // Detaching the filter report from the deleted source lets the loop below
                    // rebind it to the first remaining item's source.
                    if (removedReport != null && removedReport.DataSourceName == AddedDataSourceList.SelectedItem.ToString())
                    {
                        removedReport.DataSourceName = null;
                    }
                    // Iterates a snapshot so removing from FilterItems inside the loop does not
                    // change the sequence being enumerated.
                    foreach (var filterItem in currentDashboardReport.FilterLayout.FilterItems.ToList())
                    {
                        if (filterItem.DatasourceName == AddedDataSourceList.SelectedItem.ToString() && removedReport != null)
                        {
                            // Each filter item's relational report contributes its first column
                            // element to the shared filter report, and that column is removed
                            // along with the item, its widget and its added control.
                            removedReport.ColumnElements.Remove(filterItem.RelationalReport.ColumnElements[0]);
                            currentDashboardReport.FilterLayout.FilterItems.Remove(filterItem);
                            currentDashboardReport.WidgetCollection.Remove(filterItem.Name);
                            currentDashboardReport.AddedControls.Remove(filterItem.Name);
                        }
                        else
                        {
                            // Only the first surviving item after a detach rebinds the report. For
                            // example, items from A, B, A with A deleted: the report becomes null,
                            // the first A is removed, B sets the report and engine to B, and the
                            // second A is removed.
                            if (removedReport != null && removedReport.DataSourceName == null)
                            {
                                removedReport.DataSourceName = filterItem.DatasourceName;
                                if (DataSourceWizardViewModel.RdbDictionary.ContainsKey(filterItem.DatasourceName))
                                {
                                    // The panel's engine follows the new source only when that
                                    // source is registered in RdbDictionary; otherwise it keeps
                                    // the old engine.
                                    filterPanel.DataEngine = DataSourceWizardViewModel.RdbDictionary[filterItem.DatasourceName].DataEngine;
                                }
                            }
                        }
                    }
                    currentDashboardReport.SetActiveReport(currentDashboardReport.FilterLayout.FilterName);
                }
                var activeReport = currentDashboardReport.ActiveReport;
                // The refresh is skipped when the panel has no engine; errors are logged with the
                // engine's generated query text.
                if (activeReport != null && filterPanel.DataEngine != null)
                {
                    try
                    {
                        var pivotArgs = filterPanel.DataEngine.NotifyOnActiveColumnsChanged(activeReport, null);
                        currentDashboardReport.OnActiveColumnsChanged(pivotArgs);
                    }
                    catch (Exception ex)
                    {
                        ExceptionLog.WriteExceptionLog(ex, filterPanel.DataEngine.ServerModeDataProvider.GeneratedQueryText);
                    }
                }
                // Copies the collection so entries can be removed and re-added while looping.
                var collectionItems =
                    (this.MainWindow.FilterpanelCollections.ToList()).ToList();
                foreach (var item in collectionItems)
                {
                    // A global filter panel is keyed by the shared global header text, any other
                    // panel by its dashboard's display name.
                    var headerText = filterPanel.IsGlobalFilter ? ResourceWrapper.GlobalFilterPanelHeaderText : currentDashboardReport.DashboardDisplayName;
                    if (item.Key.Equals(headerText) && currentDashboardReport.FilterLayout != null)
                    {
                        if (currentDashboardReport.FilterLayout.FilterItems.Count > 0)
                        {
                            // Removing then adding replaces the entry for this header with the
                            // updated filter panel.
                            this.MainWindow.FilterpanelCollections.Remove(headerText);
                            this.MainWindow.FilterpanelCollections.Add(headerText, filterPanel);
                        }
                        else if (currentDashboardReport.FilterLayout.FilterItems.Count == 0)
                        {
                            // A panel left with no filter items is dropped from the collection.
                            this.MainWindow.FilterpanelCollections.Remove(headerText);
                        }
                    }
                }
            }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Commits a rename: it ends editing, sends the new text and the old selected name to the
        /// main window and to the dashboard designer, then reverts the text unless
        /// DataSourceNameUpdateStatus is set.
        /// </summary>
        private void editBox_LostFocus(object sender, RoutedEventArgs e)
        {
            var edittext = sender as EditableTextItem;
            if (edittext != null) edittext.IsInEditing = false;
            if (AddedDataSourceList.SelectedItem != null && edittext != null)
            {
                // The selected item still holds the old name here, so it identifies the source
                // being renamed.
                this.MainWindow.SetDatasourceName(edittext.Text, AddedDataSourceList.SelectedItem.ToString());
                (Application.Current.MainWindow as MainWindow)?.DashboardDesigner.UpdateDataSourceName(edittext.Text, AddedDataSourceList.SelectedItem.ToString(), edittext);
            }
            if (!DataSourceNameUpdateStatus)
            {
                var currentitem = edittext;
                // Restores the name captured when editing began, so a rejected rename shows the
                // original name.
                if (currentitem != null) currentitem.Text = CurrentDataSourceName;
            }
        }
        #endregion
    }

    /// <summary>
    /// Carries the selected data source name to DataSourceSelected subscribers.
    /// </summary>
    public class DataSourceSelectedEventArgs : EventArgs
    {
        public string SelectedDataSource { get; set; }
    }
}
