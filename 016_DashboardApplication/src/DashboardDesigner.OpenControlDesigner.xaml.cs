/*
 * Opens, closes and previews the designer tabs of the main window. There are data-source editing
 * tabs, per-widget control designer tabs and a modal preview of the data a widget is bound to.
 * OpenDataSourceTab either brings back an existing DataSource tab and resyncs it from
 * DataSourceWizardViewModel.RdbDictionary, or builds a new DataDesignView tab wired to the close,
 * tab-change and ConnectionGenerated handlers. AssignDataClick sends the selected widget to a
 * modal label editor or to OpenControlDesigner, which registers the element in a designer's
 * TabbedControls and inserts a ControlDesigner tab. tabItem_TabItemClosed undoes that work for
 * each tab kind. ViewBindedData finds the selected widget across all open designers and shows its
 * bound table. The state these methods share is MainWindow.DesignerTab.Items, each designer's
 * TabbedControls keyed by element Name, and RdbDictionary keyed by data-source name.
 */
#region Namespace

using DashboardApplication.CustomControls;
using DashboardApplication.DashboardControls.PropertyWindow.Views;
using DashboardApplication.DataConnection;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.DataConnection.Views;
using DashboardApplication.DesignerLogManager;
using DashboardApplication.DesignLayout;
using DashboardApplication.Localization;
using DashboardApplication.Modules.Controls;
using DashboardApplication.Views;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Serialization;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Xml.Linq;
using System.Windows.Input;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;
#endregion

namespace DashboardApplication
{
    /// <summary>
    /// Interaction logic for DashboardDesigner.xaml
    /// </summary>
    public partial class DashboardDesigner : UserControl, IDisposable
    {
        #region Methods

        #region Event

       
        /// <summary>
        /// Executes loading datasource.
        /// </summary>
        /// <param name="selectedDataSource">Represents selected DataSource.</param>
        private void OpenDataSourceTab(string selectedDataSource)
        {
            // A null or empty name does nothing, so no tab is selected or created.
            if (!string.IsNullOrEmpty(selectedDataSource))
            {
                DataDesignView dataDeisgnView = null;
                // Finds an open DataSource tab whose header text equals the requested name;
                // FirstOrDefault yields null when none matches, which sends control to the branch
                // that builds a new tab.
                var dataSourceTabItemViewModel = (from DesignerTabItem item in this.MainWindow.DesignerTab.Items where item.ContentType == DesignerTabItemType.DataSource && Convert.ToString(item.Header) == selectedDataSource select item).FirstOrDefault();
                if (dataSourceTabItemViewModel != null)
                {
                    // Reusing an open tab: it is brought to the front, and its view model's name
                    // and description are reloaded from the RdbDictionary entry for this name.
                    this.MainWindow.DesignerTab.SelectedItem = dataSourceTabItemViewModel;
                    dataDeisgnView = dataSourceTabItemViewModel.Content as DataDesignView;
                    if (dataDeisgnView != null)
                    {
                        // The schema tree's selected tables are replaced with the view model's
                        // list; the Clear before AddRange keeps the tree from collecting
                        // duplicates when the same tab is reopened many times.
                        DashboardTreeView tableSchemaTreeview = dataDeisgnView.TableSchemaTree;
                        dataDeisgnView.ViewModel.DataSourceName = selectedDataSource;
                        dataDeisgnView.ViewModel.DataSourceWizardViewModel.DataSourceName = selectedDataSource;
                        dataDeisgnView.ViewModel.DataSourceDescription = DataSourceWizardViewModel.RdbDictionary[selectedDataSource].DataSourceDescription;
                        if (tableSchemaTreeview != null && tableSchemaTreeview.Data != null && tableSchemaTreeview.Data.SelectedTables != null)
                        {
                            tableSchemaTreeview.Data.SelectedTables.Clear();
                            tableSchemaTreeview.Data.SelectedTables.AddRange(dataDeisgnView.ViewModel.SelectedTables);
                        }
                    }
                }
                else
                {
                    // A waiting indicator for the connection step, with its abort button hidden so
                    // the wait cannot be cancelled from here.
                    this.MainWindow.AlertBox = new AlertBox
                    {
                        WaitingText = ResourceWrapper.WaitingIndicatorSubtitleDataSourceConnect,
                        WaitingHeaderText = ResourceWrapper.WaitingIndicatorTitleDataSourceConnect,
                        AbortButton = { Visibility = Visibility.Collapsed }
                    };
                    // The indicator stays idle when the window's selected tab already carries this
                    // data source's header; otherwise IsBusy turns it on while the new tab is
                    // built.
                    if ((((Application.Current.MainWindow) as MainWindow).DesignerTab.SelectedItem as DesignerTabItem).Header == selectedDataSource)
                    {
                        this.MainWindow.AlertBox.IsBusy = false;
                    }
                    else
                    {
                        this.MainWindow.AlertBox.IsBusy = true;
                    }
                    // The new design view shares the main window's view model.
                    dataDeisgnView = new DataDesignView(this.MainWindow.ViewModel);
                    var newTabItem = new DesignerTabItem() { ContentType = DesignerTabItemType.DataSource, Header = selectedDataSource, Content = dataDeisgnView };
                    // Closing this tab runs tabItem_TabItemClosed, which calls DataDesignFinish on
                    // the view model before disposing the tab.
                    newTabItem.TabItemClosed += this.tabItem_TabItemClosed;
                    newTabItem.DataDesignTabChanged += this.tabItemAdv_DataDesignTabChanged;

                    // For SQLite sources the file path is recovered from the internal connection
                    // string by stripping the fixed prefix and suffix; for example "Data
                    // Source=sales.db;Version=3;New=False;Compress=True;" becomes "sales.db",
                    // giving SqliteDBName "sales".
                    if (DataSourceWizardViewModel.RdbDictionary[selectedDataSource].TempConnectionType == ConnectionProviderType.SqlLite)
                    {
                        string connectionstring = DataSourceWizardViewModel.RdbDictionary[selectedDataSource].DataEngine.InternalConnectionString;
                        if (connectionstring != null)
                        {
                            connectionstring = connectionstring.Replace("Data Source=", "");
                            connectionstring = connectionstring.Replace(";Version=3;New=False;Compress=True;", "");
                            // The database name is set only when the stripped path names an
                            // existing file; otherwise SqliteDBName keeps its earlier value.
                            if (File.Exists(connectionstring))
                            {
                                dataDeisgnView.ViewModel.SqliteDBName = System.IO.Path.GetFileNameWithoutExtension(connectionstring);
                            }
                            // If the public ConnectionString has lost its "Data Source=" prefix,
                            // it is put back so that later readers see the full SQLite form; this
                            // runs only when the engine's own ConnectionType is also SqlLite.
                            if (!DataSourceWizardViewModel.RdbDictionary[selectedDataSource].DataEngine.ConnectionString.Contains("Data Source=") && (DataSourceWizardViewModel.RdbDictionary[selectedDataSource].DataEngine.ConnectionType == ConnectionProviderType.SqlLite))
                            {
                                DataSourceWizardViewModel.RdbDictionary[selectedDataSource].DataEngine.ConnectionString = "Data Source=" + DataSourceWizardViewModel.RdbDictionary[selectedDataSource].DataEngine.ConnectionString;
                            }
                        }
                    }

                    if (dataDeisgnView != null && dataDeisgnView.ViewModel != null)
                    {
                        // The new view model drops its PubSubDataConnectionEvent subscription by
                        // its token, so that this editing tab no longer handles that published
                        // event.
                        dataDeisgnView.ViewModel.IEventAggregator.GetEvent<PubSubDataConnectionEvent>().Unsubscribe(dataDeisgnView.ViewModel.DataConnectionToken);
                    }

                    // The name goes to both the view model and its wizard; the wizard's
                    // DataSourceName is the source of the two-way header binding below, so
                    // renaming it in the wizard renames the tab.
                    dataDeisgnView.ViewModel.DataSourceName = selectedDataSource;
                    dataDeisgnView.ViewModel.DataSourceWizardViewModel.DataSourceName = selectedDataSource;
                    // Workbook, data engine and dip mode are copied only when the dictionary holds
                    // this name.
                    if (DataSourceWizardViewModel.RdbDictionary != null && DataSourceWizardViewModel.RdbDictionary.Keys.Contains(selectedDataSource))
                    {
                        dataDeisgnView.ViewModel.DataSourceWizardViewModel.Workbook = DataSourceWizardViewModel.RdbDictionary[selectedDataSource].WorkBook;
                        dataDeisgnView.ViewModel.Workbook = DataSourceWizardViewModel.RdbDictionary[selectedDataSource].WorkBook;
                        dataDeisgnView.ViewModel.DataEngine = DataSourceWizardViewModel.RdbDictionary[selectedDataSource].DataEngine;
                        dataDeisgnView.IsDipMode = DataSourceWizardViewModel.RdbDictionary[selectedDataSource].IsDipMode;
                    }
                    dataDeisgnView.ViewModel.DataSourceDescription = DataSourceWizardViewModel.RdbDictionary[selectedDataSource].DataSourceDescription;
                    // Marks the view as editing an existing source.
                    dataDeisgnView.ViewModel.IsInEditingMode = true;
                    // ViewModel_ConnectionGenerated rebuilds the relation data source list
                    // whenever this view produces a connection.
                    dataDeisgnView.ViewModel.ConnectionGenerated += this.ViewModel_ConnectionGenerated;
                    newTabItem.SetBinding(HeaderedContentControl.HeaderProperty, new Binding("DataSourceName") { Source = dataDeisgnView.ViewModel.DataSourceWizardViewModel, Mode = BindingMode.TwoWay });
                    // The tab's dirty marker follows EnableFinish, which
                    // ViewModel_ConnectionGenerated resets to false.
                    newTabItem.SetBinding(DesignerTabItem.IsDataSourceDirtyProperty, new Binding("EnableFinish") { Source = dataDeisgnView.ViewModel });
                    // The new tab is appended after all existing tabs and then selected.
                    this.MainWindow.DesignerTab.Items.Add(newTabItem);

                    this.MainWindow.DesignerTab.SelectedItem = newTabItem;
                }

                // Runs after either branch: HasRelatedTable is set when the engine has at least
                // one table relation and the view is not in query mode. It is only ever set to
                // true here and never cleared.
                if (DataSourceWizardViewModel.RdbDictionary[selectedDataSource].DataEngine.TableRelations != null && DataSourceWizardViewModel.RdbDictionary[selectedDataSource].DataEngine.TableRelations.Count > 0 && !dataDeisgnView.ViewModel.IsQueryMode)
                {
                    dataDeisgnView.ViewModel.HasRelatedTable = true;
                }
            }
        }


        /// <summary>
        /// Handles ConnectionGenerated from a data design view model. The relation list is cleared
        /// before UpdateRelationalDatasource refills it, so entries are not added twice. The
        /// container's edit button is enabled only when at least one relation source exists.
        /// </summary>
        internal void ViewModel_ConnectionGenerated(object sender, EventArgs e)
        {
            this.MainWindow.ViewModel.RelationDataSources.Clear();
            this.UpdateRelationalDatasource();
            DataSourceContainer container = this.MainWindow.DesignerTab.DataSourceContainer;
            if (container != null)
            {
                container.DataSourceEditButtonIsEnable = this.MainWindow.ViewModel.RelationDataSources.Count > 0;
            }

            // Only when the selected tab is a DataSource tab holding a DataDesignView: its
            // EnableFinish is turned off, which clears the tab's dirty marker through the binding,
            // and the container list selects that source's name.
            if (this.MainWindow.DesignerTab.SelectedItem is DesignerTabItem && (this.MainWindow.DesignerTab.SelectedItem as DesignerTabItem).ContentType == DesignerTabItemType.DataSource && (this.MainWindow.DesignerTab.SelectedItem as DesignerTabItem).Content is DataDesignView)
            {
                ((this.MainWindow.DesignerTab.SelectedItem as DesignerTabItem).Content as DataDesignView).ViewModel.EnableFinish = false;
                if (container != null)
                {
                    container.SelectedDataSource = ((this.MainWindow.DesignerTab.SelectedItem as DesignerTabItem).Content as DataDesignView).ViewModel.DataSourceName;
                }
            }
        }

        /// <summary>
        /// Executes commnd when asscing data is clicked.
        /// </summary>
        /// <param name="sender">Represents the object.</param>
        /// <param name="args">Represents the ExecutedRoutedEventArgs.</param>
        public void ConfigureDataAndProperty(object sender, ExecutedRoutedEventArgs args)
        {
            // The sender is passed on unchanged; its string form decides between assign-data and
            // configuration mode.
            this.AssignDataClick(sender);
        }
        public void AssignDataClick(object sender)
        {
            // isAssignData is true only when the sender's ToString is exactly "AssignData"; any
            // other sender is logged as the configuration button.
            bool isAssignData = sender.ToString() == "AssignData";

            EventLogger.ParameterDictionary.Add("Source", isAssignData ? "AssignData Button" : "Configuration Button");
            EventLogger.LogEvent("Assign Data clicked", EventLogger.Module.MainWindow);

            // Nothing happens unless a control is selected and its Name is a key in the current
            // report's AddedControls.
            if (this.MainWindow.DashboardDesigner.SelectedControl != null && this.MainWindow.DashboardDesigner.CurrentDashboardReport.AddedControls.ContainsKey(this.MainWindow.DashboardDesigner.SelectedControl.Name))
            {
                var item = this.MainWindow.DashboardDesigner.CurrentDashboardReport.AddedControls[this.MainWindow.DashboardDesigner.SelectedControl.Name];
                // Labels are edited in the modal rich text editor instead of getting a control
                // designer tab.
                var control = item as DashboardLabel;
                if (control != null)
                {
                    OpenLabelRichTextEditor(control);
                }
                else
                {
                    // Other widgets open a designer tab, using the current relation data sources
                    // as the selectable list.
                    this.OpenControlDesigner(this.MainWindow.DashboardDesigner.SelectedContainer, item, this.MainWindow.ViewModel.RelationDataSources, isAssignData);
                }
            }
        }
        /// <summary>
        /// Open the label's rich text editor
        /// </summary>
        /// <param name="labelControl">labelControl</param>
        public static void OpenLabelRichTextEditor(DashboardLabel labelControl)
        {
            // ShowDialog blocks the caller until the label editor is closed.
            var window = new LabelEditWindow(labelControl);
            window.ShowDialog();
        }
        /// <summary>
        /// Opens the control designer tab for the given widget.
        /// </summary>
        public void OpenControlDesigner(DashboardControlsContainer selectedContainer, FrameworkElement frameworkElement, System.Collections.ObjectModel.ObservableCollection<string> dataSources, bool isAssignData)
        {
            // While a widget is in its designer, its container shows the title grid and the clear
            // filter, and hides the title icon and the icon.
            if (selectedContainer != null)
            {
                selectedContainer.IsTitleGridVisible = Visibility.Visible;
                selectedContainer.IsTitleIconVisible = Visibility.Collapsed;
                selectedContainer.IsClearFilterVisible = Visibility.Visible;
                selectedContainer.IsIconVisible = Visibility.Collapsed;
            }

            // If the property panel has no selected container yet, the list entry with the same
            // Name is selected and stored, because ControlContentType and the SubControlType
            // binding below read WidgetContainerProperty.SelectedContainer.
            if (this.WidgetContainerProperty.SelectedContainer == null && selectedContainer != null)
            {
                this.WidgetContainerProperty.ControlsHolderListbox.SelectedItems.Add(this.WidgetContainerProperty.ControlsHolderListbox.Items.Cast<ContainerItem>().FirstOrDefault(i => i.Name == selectedContainer.Name));
                this.WidgetContainerProperty.SelectedContainer = this.WidgetContainerProperty.ControlsHolderListbox.SelectedItem as ContainerItem;
            }

            #region Create new control
            DesignerTabItem control = null;
            // When any open designer already tabs an element of this Name, the existing tab is
            // located by Name, its template is applied and its sub-control type is refreshed from
            // the panel's selected container.
            if (this.MainWindow.DashboardDesignerCollection.Any(i => i.TabbedControls.ContainsKey(frameworkElement.Name)))
            {
                control = this.MainWindow.DesignerTab.Items.Cast<DesignerTabItem>().FirstOrDefault(i => i.Name == frameworkElement.Name);
                if (control != null)
                {
                    control.ApplyTemplate();
                    control.SubControlContentType = WidgetContainerProperty.SelectedContainer.SubControlType;
                }
            }
            else
            {
                // The element is registered under its Name before the tab is built; the check
                // above across all designers keeps this Add from meeting a duplicate key.
                this.MainWindow.DashboardDesigner.TabbedControls.Add(frameworkElement.Name, frameworkElement);
                // Assign Data is disabled on the designer; the two-way binding on the next lines
                // lets the ControlDesigner turn it back on.
                this.EnableAssignData = false;
                // The container-aware ControlDesigner constructor is used when a container is
                // given; otherwise the constructor without one is used.
                var controlDesigner = selectedContainer != null ? new ControlDesigner(frameworkElement, selectedContainer, dataSources, this.CurrentDashboardReport) : new ControlDesigner(frameworkElement, dataSources, this.CurrentDashboardReport);
                controlDesigner.SetBinding(ControlDesigner.EnableAssignDataProperty, new Binding("EnableAssignData") { Source = this.MainWindow.DashboardDesigner, Mode = BindingMode.TwoWay });
                controlDesigner.SetBinding(ControlDesigner.DataSourceListItemsProperty, new Binding("RelationDataSources") { Source = this.MainWindow.ViewModel, Mode = BindingMode.TwoWay });

                // ControlContentType comes from the panel's selected container, which the step
                // above may have just set.
                control = new DesignerTabItem() { Content = controlDesigner, Name = frameworkElement.Name, ContentType = DesignerTabItemType.Control, ControlContentType = this.WidgetContainerProperty.SelectedContainer.ControlType };
                if (frameworkElement is DashboardCustomWidget)
                {
                    // Custom widgets store their CustomWidgetKey in the tab's Tag.
                    control.Tag = (frameworkElement as DashboardCustomWidget).CustomWidgetKey;
                }
                control.SetBinding(DesignerTabItem.ParentDashboardNameProperty, new Binding("DashboardDisplayName") { Source = this.CurrentDashboardReport, Mode = BindingMode.TwoWay });
                control.SetBinding(DesignerTabItem.SubControlContentTypeProperty, new Binding("SubControlType") { Source = WidgetContainerProperty.SelectedContainer, Mode = BindingMode.TwoWay });
                // The header follows the container's HeaderText when a container exists, otherwise
                // the element's DisplayName.
                if (selectedContainer != null)
                {
                    control.SetBinding(HeaderedContentControl.HeaderProperty, new Binding("HeaderText") { Source = selectedContainer });
                }
                else
                {
                    control.SetBinding(HeaderedContentControl.HeaderProperty, new Binding("DisplayName") { Source = frameworkElement });
                }
                control.TabItemClosed += this.tabItem_TabItemClosed;
                // New control tabs are inserted at index 1, directly after the first tab, not at
                // the end.
                this.MainWindow.DesignerTab.Items.Insert(1, control);
            }
            #endregion

            (control.Content as ControlDesigner).IsAssignData = isAssignData;
            // IsAssignData is set on the designer before the tab is selected, so it is in place
            // when the tab becomes active; the same applies to a reused tab.
            this.MainWindow.DesignerTab.SelectedItem = control;
            // The tab header and content type are logged only when debug logging is enabled.
            if (DashboardApplication.DesignerLogManager.EventLogger.EventLog.IsDebugEnabled)
            {
                DashboardApplication.DesignerLogManager.EventLogger.ParameterDictionary.Add("Tab Header", control.Header.ToString());
                DashboardApplication.DesignerLogManager.EventLogger.ParameterDictionary.Add("Tab Content Type", control.SubControlContentType);
                DashboardApplication.DesignerLogManager.EventLogger.LogEvent("Control Designer Loaded", EventLogger.Module.ControlDesign);
            }
        }

        /// <summary>
        /// Executes command when tabItem is closed.
        /// </summary>
        /// <param name="sender">Represents the sender.</param>
        /// <param name="args">Represents the object.</param>
        public void tabItem_TabItemClosed(object sender, EventArgs args)
        {
            // With several dashboard designers open, a control tab may belong to one other than
            // the current designer, so the designer whose TabbedControls holds the tab's Name is
            // looked up.
            DesignerTabItem tabItem = sender as DesignerTabItem;
            DashboardDesigner desigener = this.MainWindow.DashboardDesigner;
            if (tabItem.ContentType == DesignerTabItemType.Control && this.MainWindow.DashboardDesignerCollection.Count > 1 && !desigener.TabbedControls.Any(i => i.Key.Equals(tabItem.Name)))
            {
                desigener = this.MainWindow.DashboardDesignerCollection.FirstOrDefault(j => j.TabbedControls.Any(k => k.Key.Equals(tabItem.Name)));
            }

            // For control tabs, the tab is disposed, the widget leaves control-design mode and its
            // display state is restored by type, then its Name is removed from TabbedControls so
            // the next open builds a fresh tab.
            if (desigener.TabbedControls.Count > 0 && tabItem.ContentType == DesignerTabItemType.Control)
            {
                tabItem.Dispose();
                // The range navigator always toggles responsiveness, while the chart types below
                // toggle it only when IsResponsive is set.
                if (desigener.TabbedControls[tabItem.Name] is DashboardEjRangeNavigator)
                {
                    DashboardEjRangeNavigator control = desigener.TabbedControls[tabItem.Name] as DashboardEjRangeNavigator;
                    control.IsInControlDesign = false;
                    control.ToggleResponsiveness();
                }
                else if (desigener.TabbedControls[tabItem.Name] is DashboardEjChart)
                {
                    DashboardEjChart control = desigener.TabbedControls[tabItem.Name] as DashboardEjChart;
                    control.IsInControlDesign = false;
                    if (control.IsResponsive)
                    {
                        control.ToggleResponsiveness();
                    }
                }
                else if (desigener.TabbedControls[tabItem.Name] is DashboardEjComparisonChart)
                {
                    DashboardEjComparisonChart control = desigener.TabbedControls[tabItem.Name] as DashboardEjComparisonChart;
                    control.IsInControlDesign = false;
                    if (control.IsResponsive)
                    {
                        control.ToggleResponsiveness();
                    }
                }
                else if (desigener.TabbedControls[tabItem.Name] is DashboardEjProportionChart)
                {
                    DashboardEjProportionChart control = desigener.TabbedControls[tabItem.Name] as DashboardEjProportionChart;
                    control.IsInControlDesign = false;
                    if (control.IsResponsive)
                    {
                        control.ToggleResponsiveness();
                    }
                }
                else if (desigener.TabbedControls[tabItem.Name] is DashboardEjTreeMap)
                {
                    DashboardEjTreeMap control = desigener.TabbedControls[tabItem.Name] as DashboardEjTreeMap;
                    control.IsInControlDesign = false;
                    if (control.IsResponsive)
                    {
                        // The tree map uses the overload that takes a mode string and the now
                        // false IsInControlDesign flag.
                        control.ToggleResponsiveness("disableResponsiveness", control.IsInControlDesign);
                    }
                }
                else if (desigener.TabbedControls[tabItem.Name] is DashboardEjDatePicker)
                {
                    // The date picker and the filter combo box are refreshed instead of toggled.
                    DashboardEjDatePicker control = desigener.TabbedControls[tabItem.Name] as DashboardEjDatePicker;
                    control.IsInControlDesign = false;
                    control.Refresh();
                }
                else if (desigener.TabbedControls[tabItem.Name] is DashboardEjFilterComboBox)
                {
                    DashboardEjFilterComboBox control = desigener.TabbedControls[tabItem.Name] as DashboardEjFilterComboBox;
                    control.IsInControlDesign = false;
                    control.Refresh();
                }

                desigener.TabbedControls.Remove(tabItem.Name);
            }
            else if (tabItem.ContentType == DesignerTabItemType.DataSource)
            {
                // For data-source tabs: when the view collected no schema details and its name is
                // still a known source, that name is reselected in the container's list.
                DataDesignView tabControl = tabItem.Content as DataDesignView;
                DataSourceContainer container = this.MainWindow.DesignerTab.DataSourceContainer;
                if (tabControl.ViewModel.SchemaInfoCollectionDetails.Count == 0 && !string.IsNullOrEmpty(tabControl.ViewModel.DataSourceName) && DataSourceWizardViewModel.RdbDictionary.ContainsKey(tabControl.ViewModel.DataSourceName) && container != null)
                {
                    container.AddedDataSourceList.SelectedItem = Convert.ToString((tabControl.ViewModel.DataSourceName), System.Globalization.CultureInfo.InvariantCulture);
                }

                // The view model gets DataDesignFinish(false) before the tab is disposed.
                tabControl.ViewModel.DataDesignFinish(false);
                tabControl = null;
                tabItem.Dispose();
            }
            else if (tabItem.ContentType == DesignerTabItemType.DashboardDesigner)
            {
                // Closing a dashboard tab makes its designer the window's current
                // DashboardDesigner, so ClearDesignerTab and the loop act on that designer and
                // remove each of its report's controls from TotalControls.
                DashboardDesigner control = tabItem.Content as DashboardDesigner;
                this.MainWindow.DashboardDesigner = control;
                control.ClearDesignerTab();
                foreach (ContainerItem item in this.MainWindow.DashboardDesigner.CurrentDashboardReport.Controls)
                {
                    this.MainWindow.TotalControls.Remove(item);
                }

                tabItem = null;
            }
            else if (tabItem.ContentType == DesignerTabItemType.Filter)
            {
                // Filter tabs are removed by Name from the current designer's TabbedControls only.
                this.MainWindow.DashboardDesigner.TabbedControls.Remove(tabItem.Name);
            }
        }

        /// <summary>
        /// Represents the ViewSelected data Event.
        /// </summary>
        /// <param name="sender">Represents the object.</param>
        /// <param name="args">Represents the ExecutedRoutedEventArgs.</param>
        internal void ViewBindedData(object sender, ExecutedRoutedEventArgs args)
        {
            // Opens a modal preview of the table bound to the widget selected in the container
            // list.
            DataTable gadgetData = null;
            FrameworkElement gadgetElement = null;
            // Runs only when a report is loaded and a list item is selected.
            if (this.MainWindow.DashboardDesigner.CurrentDashboardReport != null && this.WidgetContainerProperty.ControlsHolderListbox.SelectedItem != null)
            {
                // Every designer's widgets are scanned, and the last element whose Name matches
                // the selected item is the one used.
                foreach (var item in this.MainWindow.DashboardDesignerCollection)
                {
                    foreach (FrameworkElement ele in item.CurrentDashboardReport.WidgetCollection.Values)
                    {
                        if (ele.Name == (this.WidgetContainerProperty.ControlsHolderListbox.SelectedItem as ContainerItem).Name)
                        {
                            gadgetElement = ele;
                        }
                    }
                }
                // The selected widget's Tag is logged before its data is read.
                EventLogger.ParameterDictionary.Add("Selected Widget", gadgetElement.Tag.ToString());
                EventLogger.LogEvent("View data option is clicked", EventLogger.Module.MainWindow);
                // A single-series chart sets its summary table here; the type checks that follow
                // are a separate chain starting with the comparison chart, and if none of them
                // matches, the value from this step remains.
                var singleSeries = gadgetElement as DashboardEjChart;
                if (singleSeries != null)
                {
                    gadgetData = singleSeries.BindSummaryData;
                }

                var dualSeries = gadgetElement as DashboardEjComparisonChart;
                if (dualSeries != null)
                {
                    gadgetData = dualSeries.BindSummaryData;
                }
                else
                {
                    var ejCard = gadgetElement as DashboardEjCard;
                    if (ejCard != null)
                    {
                        gadgetData = ejCard.EjCardBindData;
                    }
                    else
                    {
                        var ejProportionChart = gadgetElement as DashboardEjProportionChart;

                        if (ejProportionChart != null)
                        {
                            gadgetData = ejProportionChart.BindSummaryData;
                        }
                        else
                        {
                            var ejGauge = gadgetElement as DashboardEjGauge;
                            if (ejGauge != null)
                            {
                                gadgetData = ejGauge.EjGaugeBindData;
                            }
                            else
                            {
                                var ejGrid = gadgetElement as DashboardEjGrid;
                                if (ejGrid != null)
                                {
                                    gadgetData = ejGrid.EjGridBindData;
                                }
                                else
                                {
                                    var bubbleMap = gadgetElement as DashboardEjBubbleMap;
                                    if (bubbleMap != null)
                                    {
                                        // Maps and custom widgets compute their table from their
                                        // DataEngine through GetBindData, unlike the other
                                        // widgets, which expose a stored table.
                                        gadgetData = bubbleMap.GetBindData(bubbleMap.DataEngine);
                                    }
                                    else
                                    {
                                        var choroplethMap = gadgetElement as DashboardEjChoroplethMap;
                                        if (choroplethMap != null)
                                        {
                                            gadgetData = choroplethMap.GetBindData(choroplethMap.DataEngine);
                                        }
                                        else
                                        {
                                            var treeMap = gadgetElement as DashboardEjTreeMap;
                                            if (treeMap != null)
                                            {
                                                gadgetData = treeMap.EjTreeMapBindData;
                                            }
                                            else
                                            {
                                                var ejRangeNavigator = gadgetElement as DashboardEjRangeNavigator;
                                                if (ejRangeNavigator != null)
                                                {
                                                    gadgetData = ejRangeNavigator.EjRangeNavigatorBindData;
                                                }
                                                else
                                                {
                                                    var pivotGrid = gadgetElement as DashboardPivotGrid;
                                                    if (pivotGrid != null)
                                                    {
                                                        gadgetData = pivotGrid.PivotGridBindData;
                                                    }
                                                    else
                                                    {
                                                        var dasboardCustomWidget = gadgetElement as DashboardCustomWidget;
                                                        if (dasboardCustomWidget != null)
                                                        {
                                                            gadgetData = dasboardCustomWidget.GetBindData(dasboardCustomWidget.DataEngine);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // A missing table or one with no columns shows the not-configured alert; a table
                // with columns but no rows shows the no-data alert.
                if (gadgetData != null && gadgetData.Columns.Count > 0)
                {
                    // Invariant culture is set on the table before it is shown in the preview.
                    gadgetData.Locale = System.Globalization.CultureInfo.InvariantCulture;
                    if (gadgetData.Rows.Count > 0)
                    {
                        // The using block disposes the table after the preview dialog closes.
                        using (gadgetData)
                        {
                            // The dialog title is the widget's DisplayName.
                            GadgetDataPreview gadgetpreview = new GadgetDataPreview(gadgetData, gadgetElement)
                            {
                                Title = (gadgetElement as DashboardControl).DisplayName
                            };
                            gadgetpreview.ShowDialog();
                        }
                    }
                    else
                    {
                        AlertBox.Show(ResourceWrapper.AlertBoxInformationNoData, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.None, MessageBoxOptions.None);
                        return;
                    }
                }
                else
                {
                    AlertBox.Show(ResourceWrapper.MessageWidgetNotConfigured, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.None, MessageBoxOptions.None);
                }
            }
        }
        #endregion Event

        #endregion Methods
    }
}
