/*
 * Wires up the main dashboard designer window and handles its window-level events.
 * MainWindow_Loaded runs the startup sequence: it creates a dashboard, attaches the preview mouse
 * handlers, registers every routed command handler, inserts the server explorer panel and its
 * toggle, and loads custom widgets. Resizing collapses the title text when space runs short. Left
 * clicks dismiss open tooltip adorners, and right clicks recompute the design canvas row count
 * through SetRowCount. LoadCustomWidget passes each custom widget folder to
 * loadInstallationLocation, which copies the widget files, reads widgetconfig.json, and adds or
 * replaces a toolbox entry keyed by the widget Guid. Defining CODE_ANALYSIS keeps the
 * SuppressMessage attributes, which are conditional on that symbol, in the compiled output.
 */
#define CODE_ANALYSIS
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Web.Script.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using DashboardApplication.ChildWindows.Views;
using DashboardApplication.Commands;
using DashboardApplication.CustomControls;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.DataConnection.Views;
using DashboardApplication.DesignLayout;
using DashboardApplication.DesignLayout.ViewModel;
using DashboardApplication.Localization;
using DashboardApplication.Model;
using DashboardCommandManager = DashboardApplication.Model.DashboardCommandManager;
using DashboardApplication.Modules.Controls;
using DashboardApplication.Views;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.DashboardDesigner.Security;
using Syncfusion.Dashboard.Serialization;
using DashboardApplication.Views.UserControls;
using System.Windows.Media.Animation;
using System.Windows.Documents;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Syncfusion.ThriftHive.Base;
using DashboardApplication.ViewModel;
using System.ComponentModel.Design.Serialization;
using System.ServiceProcess;
using System.Diagnostics.CodeAnalysis;
using DashboardApplication.DesignerLogManager;
using Syncfusion.Windows.Shared;
using FormattedText = System.Windows.Media.FormattedText;
namespace DashboardApplication
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : ChromelessWindow, IDisposable
    {
        /// <summary>
        /// Returns true whenever the selected tab is a Control or Filter tab whose content is a
        /// ControlDesigner, and false otherwise. When that designer's inner tab at index 1 is
        /// selected and the control has both a data engine and a report, it also tells the designer
        /// the active column changed, using DeferToInstant, so the preview is rebuilt.
        /// </summary>
        internal bool LoadWidgetPreview()
        {
            bool isWidgetPreviewLoaded = false;
            if (((this.DesignerTab.SelectedItem as DesignerTabItem).ContentType == DesignerTabItemType.Control) || ((this.DesignerTab.SelectedItem as DesignerTabItem).ContentType == DesignerTabItemType.Filter))
            {
                if (this.DesignerTab.SelectedContent is ControlDesigner)
                {
                    ControlDesigner controlDes = this.DesignerTab.SelectedContent as ControlDesigner;
                    if (controlDes.TabControlDesigner.SelectedIndex == 1)
                    {
                        DashboardDataControl control = controlDes.Control as DashboardDataControl;
                        if (control != null && control.DataEngine != null && control.CurrentDashboardReport != null)
                        {
                            this.DashboardDesigner.NotifyActiveColumnChanged(control.DataEngine, control.CurrentDashboardReport, null, DashboardDesigner.WidgetNotificationType.DeferToInstant);
                        }
                    }
                    // This is set even when the inner tab is not index 1 or the control has no
                    // data. The result therefore reports that a control designer is showing, not
                    // that a notification was sent.
                    isWidgetPreviewLoaded = true;
                }
            }
            return isWidgetPreviewLoaded;
        }

        /// <summary>
        /// Hides the window title when the menu panel, the restore panel, the measured title and a
        /// 170 pixel margin together exceed the new width. For example, 400 + 150 + 300 + 170 =
        /// 1020 against a width of 1000 collapses the title, while a width of 1100 shows it. The
        /// restore panel also holds the explorer toggle added on load, so that toggle's width
        /// counts too.
        /// </summary>
        private void MainWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (this.TitleTextBlock != null)
            {
                if (this.MenuPanel.ActualWidth + this.RestorePanel.ActualWidth + this.TitleBlockActualWidth + 170d > e.NewSize.Width)
                {
                    this.TitleTextBlock.Visibility = Visibility.Collapsed;
                }
                else
                {
                    this.TitleTextBlock.Visibility = Visibility.Visible;
                }
            }
            // The designer bounds are recalculated on every resize, whether or not the title
            // changed.
            this.SetDesignerBounds();
        }

        /// <summary>
        /// Measures the candidate text with the text block's font family, style, weight, stretch
        /// and size in the current UI culture. The result is the width and height the text would
        /// take. The brush is required by FormattedText but has no effect on the size.
        /// </summary>
        public static Size GetTextBlockLength(string candidate, TextBlock txtBlock)
        {
            FormattedText formattedText = new FormattedText(candidate, CultureInfo.CurrentUICulture, FlowDirection.LeftToRight, new Typeface(txtBlock.FontFamily, txtBlock.FontStyle, txtBlock.FontWeight, txtBlock.FontStretch), txtBlock.FontSize, Brushes.Black);
            return new Size(formattedText.Width, formattedText.Height);
        }

        /// <summary>
        /// Attached as a preview handler on load, so it sees every left click in the window before
        /// the clicked element does. Its job is to close open tooltip and contact adorners.
        /// </summary>
        private void MainWindow_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            object originalSource = e.OriginalSource;
            // This dereferences DesignerTab.ControlsContainer before any of the null checks below
            // are made.
            DataSourceContainer dataSourceContainer = this.DesignerTab.ControlsContainer.DataSourceContainer;
            DependencyObject element = originalSource as DependencyObject;
            // A click inside the initial data wizard, the title editor or the scrollable data
            // wizard returns at once, and none of the adorners below are hidden.
            if (ResizingAdorner.FindParent<InitialDataWizard>(element) != null || ResizingAdorner.FindParent<TitleEditor>(element) != null || ResizingAdorner.FindParent<ScrollableDashboardDataWizard>(element) != null)
            {
                return;
            }
            // The data preview tooltip is hidden only when the click lands inside an
            // UpdateDataButtonTooltipUC, and only when each link of the DataDesignView to
            // ToolTipAdorner chain is non-null.
            if (ResizingAdorner.FindParent<UpdateDataButtonTooltipUC>(element) != null && this.DashboardDesigner.DataDesignView != null && this.DashboardDesigner.DataDesignView.DataPreview != null && this.DashboardDesigner.DataDesignView.DataPreview.ToolTipAdorner != null)
            {
                this.DashboardDesigner.DataDesignView.DataPreview.ToolTipAdorner.Hide();
            }
            // Any other click closes the contact adorner and unchecks the description toggle, so
            // the adorner and the toggle stay in step.
            if (this.DashboardDesigner != null && this.DashboardDesigner.DesignPanel != null && this.DashboardDesigner.DesignPanel.contactAdorner != null)
            {
                this.DashboardDesigner.DesignPanel.contactAdorner.Hide();
                this.DashboardDesigner.DesignPanel.description.IsChecked = false;
            }
            if (this.DashboardDesigner != null && this.DesignerTab.SelectedItem != null)
            {
                ResizingAdorner.FindDescendant<ControlDesigner>((this.DesignerTab.SelectedItem as DesignerTabItem).Content as FrameworkElement);
                // The data source tooltip is hidden only when a tab is selected.
                if (dataSourceContainer.ToolTipAdorner != null)
                {
                    dataSourceContainer.ToolTipAdorner.Hide();
                }
            }
        }

        private bool IsAlreadyLogin { get; set; }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Order matters here. CreateNewDashboard must run before the title is built below,
            // because the title reads CurrentDashboardReport. The recent report and data source
            // lists are filled before LoadFile runs.
            this.CreateNewDashboard();
            this.getRecentReportList();
            this.getRecentDataSourcesList();
            this.LoadFile();
            // The mouse handlers are attached only after loading, so no clicks are processed by
            // them until this point.
            this.PreviewMouseLeftButtonDown += this.MainWindow_MouseLeftButtonDown;
            this.PreviewMouseRightButtonDown += this.MainWindow_PreviewMouseRightButtonDown;
            this.DesignerTab.ControlsContainer.DataSourceCollection = this.ViewModel.RelationDataSources;
            this.DesignerTab.ControlsContainer.DataSourceCollection = this.ViewModel.RelationDataSources;
            DataSourceContainer dataSourceContainer = this.DesignerTab.ControlsContainer.DataSourceContainer;
            // These handlers belong to DashboardDesigner, so DashboardDesigner must already exist
            // by the time the window raises Loaded.
            dataSourceContainer.DataSourceSelected += this.DashboardDesigner.DataSourceContainer_DataSourceSelected;
            dataSourceContainer.DeleteDataSourceButton.Click += this.DashboardDesigner.DeleteDataSourceButton_Click;
            this.ServerExplorerViewModel = new ServerExplorerWindowViewModel();
            this.DesignerTab.DashboardContainer.DashboardSelected += this.DashboardContainer_DashboardSelected;
            // The bindings are added to the window, so a routed command raised by any element
            // inside the window bubbles up and reaches these handlers. Bindings without a
            // CanExecute handler are treated as always executable.
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.Add, this.AddDashboard));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.EditDashboard, this.EditDashboard));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.RenameDashboard, this.RenameDashboard));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.CopyDashboard, this.CopyDashboard));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.DeleteDashboard, this.DeleteDashboard));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.ImportDashboard, this.ImportDashboard));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.ExportDashboard, this.ExportDashboard));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.PublishDashboard, this.PublishDashboard));
            // Move up and move to beginning share CanExecuteMoveUp, and move down and move to end
            // share CanExecuteMoveDown. Each pair is therefore enabled and disabled together.
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.MoveUp, this.MoveUp, this.CanExecuteMoveUp));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.MovetoBeginning, this.MovetoBeginning, this.CanExecuteMoveUp));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.MovetoEnd, this.MovetoEnd, this.CanExecuteMoveDown));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.MoveDown, this.MoveDown, this.CanExecuteMoveDown));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.ConfigureData, this.DashboardDesigner.ConfigureDataAndProperty));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.DeleteVisualElement, this.DashboardDesigner.DeleteVisualElementProperty));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.ViewGadgetData, this.DashboardDesigner.ViewBindedData));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.EditDataSource, this.DashboardDesigner.EditDataSource));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.DuplicateDataSource, this.DashboardDesigner.DuplicateDataSource));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.SaveDataSource, this.DashboardDesigner.SaveDataSource));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.ResetContainer, this.DashboardDesigner.ResetContainerProperty));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.LogOnCommand, this.LogOnServer));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.ImportDataSource, this.ImportDataSource));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.CreateBin, this.CreateBin));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.ExportDataSource, this.ExportDataSource));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.PublishDataSource, this.PublishDataSource));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.DeleteDataSource, this.DeleteDataSource));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.CreateNewDataSource, this.CreateNewDataSource));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.CloseInitialWizard, this.Close_Click));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.PublishWidget, this.PublishWidget));
            // The user filter command is enabled only while the view model has a user.
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.UserFilterCommand, this.UserFilterCommandExecute, (s, e) => e.CanExecute = this.ViewModel.User != null));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.SaveAll, this.SaveMenuItem_Click));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.EnableMasterFilter, this.EnableMasterFilter_Click));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.ManageCustomWidget, this.ManageCustomWidget));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.AddDashboardServerCommand, this.AddNewAccount));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.AddDIPServerCommand, this.AddDipAccount));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.RemoveDashboardServerCommand, this.RemoveDashboardServer));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.RefreshServerExplorerCommand, this.RefreshServerExplorer));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.CloseScrollableWizard, this.Close_ScrollableWizard));
            // The multi-joining window command is enabled through CanEnableRelationshipManager,
            // which looks at the shared RdbDictionary.
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.OpenMultiJoiningWindow, this.OpenMulti_JoiningWindow, this.CanEnableRelationshipManager));
            if (this.DeleteMenu != null)
            {
                // The Delete and Copy menus follow the window's IsControlSelected property, so
                // they are enabled only while a control is selected.
                this.DeleteMenu.SetBinding(UIElement.IsEnabledProperty, new Binding("IsControlSelected") { Source = this, Mode = BindingMode.TwoWay });
            }
            if (this.CopyMenu != null)
            {
                this.CopyMenu.SetBinding(UIElement.IsEnabledProperty, new Binding("IsControlSelected") { Source = this, Mode = BindingMode.TwoWay });
            }
            // The shared DashboardCommandManagerInformation collection, reached through the type,
            // is emptied after the startup steps above. loadInstallationLocation empties it again
            // for each widget it loads.
            DashboardCommandManager.DashboardCommandManagerInformation.Clear();
            // The title is the dashboard's display name, a dash, and the resource title. For
            // example, a dashboard named "Sales" gives "Sales - " followed by the resource title.
            this.Title = this.DashboardDesigner.CurrentDashboardReport.DashboardDisplayName + " - " + this.ResourceHandler.Title;
            this.LoadCustomWidget();
            this.DashboardContainer = new AddedServerExplorer();
            // The server explorer stands beside the design tab while its title bar toggle is checked.
            var mainPanel = (DockPanel)this.DesignerTab.Parent;
            // The explicit cast on the line above requires the design tab's parent to be a
            // DockPanel; any other parent type throws.
            DockPanel.SetDock(this.DashboardContainer, Dock.Right);
            // The explorer's visibility follows the view model's IsCheckedExplore flag through a
            // converter. The converter is given the explorer instance so it can act on that panel
            // directly.
            this.DashboardContainer.SetBinding(VisibilityProperty, new Binding("IsCheckedExplore") { Source = this.ViewModel, Converter = new Converter.ServerExplorerExpandConverter { DashboardContainer = this.DashboardContainer } });
            // Inserting the explorer at the design tab's index puts it ahead of the tab in the
            // DockPanel's order. The explorer is therefore arranged along the right edge before
            // the tab takes its space.
            mainPanel.Children.Insert(mainPanel.Children.IndexOf(this.DesignerTab), this.DashboardContainer);
            var exploreToggle = new ToggleButton { Content = ResourceWrapper.ServerExplorerDashboardServer, Style = (Style)this.Resources["ExpandToggleButtonStyle"] };
            // The binding is one-way, so the toggle's checked state mirrors IsCheckedExplore. This
            // binding does not write clicks on the toggle back to the view model.
            exploreToggle.SetBinding(ToggleButton.IsCheckedProperty, new Binding("IsCheckedExplore") { Source = this.ViewModel, Mode = BindingMode.OneWay });
            // Inserting the toggle at index 0 makes it the first item in the restore panel. Its
            // width then adds to the RestorePanel width used in the resize check.
            this.RestorePanel.Children.Insert(0, exploreToggle);
        }

        /// <summary>
        /// Publishes the selected dashboard, then clears IsExport so that a later action does not
        /// find the export flag left set.
        /// </summary>
        private void PublishDashboard(object sender, RoutedEventArgs e)
        {
            EventLogger.LogEvent("Publish Dashboard option is clicked", EventLogger.Module.MainWindow);
            this.DashboardDesigner.PublishSelectedDashboard();
            this.DashboardDesigner.IsExport = false;
        }

        /// <summary>
        /// The relationship manager is enabled only when the shared RdbDictionary has more than one
        /// entry. With zero entries, one entry or a null dictionary it is disabled.
        /// </summary>
        private void CanEnableRelationshipManager(object sender, CanExecuteRoutedEventArgs e)
        {
            if (DataSourceWizardViewModel.RdbDictionary != null && DataSourceWizardViewModel.RdbDictionary.Count > 1)
            {
                e.CanExecute = true;
                return;
            }
            e.CanExecute = false;
        }

        /// <summary>
        /// Move down is allowed only when the selected dashboard is in the collection and is not
        /// the last item. For example, with [A, B, C], selecting C gives index 2, which equals
        /// Count - 1, so the command is disabled; selecting B enables it. IndexOf finds the first
        /// match, so if a name appears twice, the first occurrence decides.
        /// </summary>
        private void CanExecuteMoveDown(object sender, CanExecuteRoutedEventArgs e)
        {
            List<string> dashboards = this.DesignerTab.DashboardContainer.DashboardCollection;
            if (dashboards.Contains(this.DesignerTab.DashboardContainer.SelectedDashboard) && dashboards.Count > 0 && this.DesignerTab.DashboardContainer.DashboardCollection.IndexOf(this.DesignerTab.DashboardContainer.SelectedDashboard) != dashboards.Count - 1)
            {
                e.CanExecute = true;
                return;
            }
            e.CanExecute = false;
        }

        /// <summary>
        /// This is the mirror of the move-down check. The command is disabled when the selected
        /// dashboard is at index 0 or is not in the collection at all.
        /// </summary>
        private void CanExecuteMoveUp(object sender, CanExecuteRoutedEventArgs e)
        {
            List<string> dashboards = this.DesignerTab.DashboardContainer.DashboardCollection;
            if (dashboards.Contains(this.DesignerTab.DashboardContainer.SelectedDashboard) && dashboards.Count > 0 && this.DesignerTab.DashboardContainer.DashboardCollection.IndexOf(this.DesignerTab.DashboardContainer.SelectedDashboard) != 0)
            {
                e.CanExecute = true;
                return;
            }
            e.CanExecute = false;
        }

        /// <summary>
        /// On every right click, the canvas row count is refitted to the widgets, unless the
        /// designer is only partially loaded.
        /// </summary>
        private void MainWindow_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!this.DashboardDesigner.isPartiallyLoaded)
            {
                int rowCount = this.SetRowCount(this.DashboardDesigner.DesignCanvas.RowCount);
                this.DashboardDesigner.DesignCanvas.RowCount = rowCount;
            }
        }

        /// <summary>
        /// The method reads the application's main window rather than this instance, which is why
        /// the suggestion to make it static is suppressed. If Application.Current.MainWindow is not
        /// a MainWindow, the cast yields null and the first check throws.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public int SetRowCount(int rowCount)
        {
            // Twelve rows is the minimum. The result is the largest row end of any widget outside
            // the filter area, and never less than 12.
            int maxRow = 12;
            int result = rowCount;
            MainWindow mainWindow = System.Windows.Application.Current.MainWindow as MainWindow;
            // When the designer is missing or partially loaded, or there is no report or widget
            // collection, the input row count is returned unchanged.
            if (mainWindow.DashboardDesigner != null && !mainWindow.DashboardDesigner.isPartiallyLoaded && mainWindow.DashboardDesigner.CurrentDashboardReport != null && mainWindow.DashboardDesigner.CurrentDashboardReport.WidgetCollection != null)
            {
                foreach (var element in mainWindow.DashboardDesigner.CurrentDashboardReport.WidgetCollection.Values.Where(i => !(i as DashboardControl).IsInFilterArea))
                {
                    DesignPanel designPanel = mainWindow.DashboardDesigner.CurrentDashboardReport.DesignPanel;
                    // The canvas child with the same Name is preferred for reading the grid
                    // position, and the widget itself is used when no child matches.
                    FrameworkElement canvasElement = designPanel.DesignCanvas.Children.Cast<FrameworkElement>().FirstOrDefault(i => i.Name == element.Name) ?? element;
                    // The row end is the widget's start row plus its span. For example, row 10
                    // with span 5 gives 15. With widgets ending at 7 and 15, the result is 15. If
                    // every widget ends at or before 12, the result is 12, even when the input was
                    // 20.
                    int rowEnd = Grid.GetRow(canvasElement) + Grid.GetRowSpan(canvasElement);
                    if (maxRow < rowEnd)
                    {
                        maxRow = rowEnd;
                    }
                }
                // When maxRow equals the input, the input is returned. That is the same value, so
                // the comparison only avoids an assignment.
                if (maxRow != rowCount)
                {
                    result = maxRow;
                }
            }
            return result;
        }

        public void LoadCustomWidget()
        {
            // Every subfolder of the Custom Widgets folder under program data is treated as one
            // widget. If the folder does not exist, nothing is loaded.
            string sourcefile = FileAndDirectoryConstants.ProgramDataCustomWidgets + "Custom Widgets\\";
            if (System.IO.Directory.Exists(sourcefile))
            {
                foreach (string s in Directory.GetDirectories(sourcefile))
                {
                    // Removing the root path leaves only the folder name. For example, the root
                    // followed by "Gauge" becomes "Gauge", which loadInstallationLocation appends
                    // to the same root again.
                    string filename = s.Replace(sourcefile, "");
                    this.loadInstallationLocation(filename);
                }
            }
        }

        public void loadInstallationLocation(string filename)
        {
            // The work is marshalled to the UI dispatcher at Background priority. Invoke blocks
            // the caller until the delegate has run, so LoadCustomWidget loads the widgets one
            // after another.
            System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(delegate ()
            {
                ExpanderToolbox toolbox = (this.DashboardDesigner.DesignPanelItem.Content as DesignPanel).ExpanderToolBox;
                DashboardCommandManager.DashboardCommandManagerInformation.Clear();
                // The destination includes InstanceGuid, so each application instance gets its own
                // copy of the widget HTML under the user's application data folder.
                string destination = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard + "App_" + InstanceGuid + "\\Html\\Custom Widgets\\";
                string sourcefile = FileAndDirectoryConstants.ProgramDataCustomWidgets + "Custom Widgets\\";
                string filenameValue = sourcefile + filename;
                if (System.IO.Directory.Exists(sourcefile))
                {
                    // The whole Custom Widgets tree is copied recursively, not just this widget's
                    // folder. With N widget folders, the tree is therefore copied N times.
                    FileAndDirectoryConstants.DirectoryCopy(sourcefile, destination, true);
                }
                // The recent custom widget list is refreshed before the config file is read,
                // because its entries can override the display name and category below.
                this.getRecentCustomWidgetList();
                string path = string.Empty;
                path = filenameValue + "\\widgetconfig.json";
                CustomWidgetProperties CustomWidgetConfiguration = new CustomWidgetProperties();
                // ImportedWidget is reset to an empty instance first. If widgetconfig.json is
                // missing, or the recent list is null, it stays empty and nothing is added to the
                // toolbox.
                this.ImportedWidget = new CustomWidgetProperties();
                if (File.Exists(path))
                {
                    using (StreamReader reader = new StreamReader(path))
                    {
                        string fileContent = reader.ReadToEnd();
                        // JavaScriptSerializer maps JSON members to CustomWidgetProperties
                        // properties by name.
                        CustomWidgetConfiguration = new JavaScriptSerializer().Deserialize<CustomWidgetProperties>(fileContent);
                        // All of the toolbox registration below depends on the recent widget list
                        // being non-null.
                        if (this.RecentCustomWidgetDataCollection != null)
                        {
                            foreach (var data in this.RecentCustomWidgetDataCollection)
                            {
                                // Each recent entry with the same Guid overwrites the display name
                                // and category. If several entries match, the last one wins.
                                if (data.Guid == CustomWidgetConfiguration.Guid)
                                {
                                    CustomWidgetConfiguration.DisplayName = data.DisplayName;
                                    CustomWidgetConfiguration.Category = data.Category;
                                }
                            }
                            ImportedWidget = CustomWidgetConfiguration;
                            // An unseen Guid adds a new toolbox entry. A known Guid replaces the
                            // stored configuration and refreshes the existing entry.
                            if (!this.CustomWidgets.Keys.Contains(CustomWidgetConfiguration.Guid))
                            {
                                // A widget with no category goes into the Miscellaneous group. If
                                // no such group exists, the widget is still recorded in
                                // CustomWidgets but does not appear in the toolbox.
                                if (string.IsNullOrEmpty(CustomWidgetConfiguration.Category))
                                {
                                    foreach (var rootItem in toolbox.GroupingCollection.Where(i => i.CategoryName == ResourceWrapper.ToolboxCategoryMiscellaneous))
                                    {
                                        // Every toolbox entry uses the tag "CustomWidget/" plus
                                        // the widget name, the Guid as its ControlKey, and both
                                        // the display name and the widget name as keywords.
                                        rootItem.SubControls.Add(new ControlsName { Name = CustomWidgetConfiguration.DisplayName, Tag = "CustomWidget/" + CustomWidgetConfiguration.WidgetName, ControlKey = CustomWidgetConfiguration.Guid, Keywords = new List<string> { CustomWidgetConfiguration.DisplayName, CustomWidgetConfiguration.WidgetName } });
                                    }
                                }
                                else if (!toolbox.GroupingCollection.Any(i => i.CategoryName == CustomWidgetConfiguration.Category))
                                {
                                    // A category not yet in the toolbox becomes a new expanded
                                    // group that holds this widget.
                                    toolbox.GroupingCollection.Add(new GroupingCategory
                                    {
                                        CategoryName = CustomWidgetConfiguration.Category,
                                        IsExpanded = true,
                                        SubControls = new System.Collections.ObjectModel.ObservableCollection<ControlsName>
                                        {
                                            new ControlsName
                                            {
                                            Name = CustomWidgetConfiguration.DisplayName, Tag = "CustomWidget/" + CustomWidgetConfiguration.WidgetName, ControlKey = CustomWidgetConfiguration.Guid, Keywords = new List<string> { CustomWidgetConfiguration.DisplayName, CustomWidgetConfiguration.WidgetName }
                                            }
                                        }
                                    });
                                }
                                else
                                {
                                    // Otherwise the widget is appended to every group whose name
                                    // equals its category.
                                    foreach (var rootItem in toolbox.GroupingCollection)
                                    {
                                        if (rootItem.CategoryName == CustomWidgetConfiguration.Category)
                                        {
                                            rootItem.SubControls.Add(new ControlsName { Name = CustomWidgetConfiguration.DisplayName, Tag = "CustomWidget/" + CustomWidgetConfiguration.WidgetName, ControlKey = CustomWidgetConfiguration.Guid, Keywords = new List<string> { CustomWidgetConfiguration.DisplayName, CustomWidgetConfiguration.WidgetName } });
                                        }
                                    }
                                }
                                CustomWidgets.Add(CustomWidgetConfiguration.Guid, CustomWidgetConfiguration);
                            }
                            else
                            {
                                CustomWidgets[CustomWidgetConfiguration.Guid] = CustomWidgetConfiguration;
                                // Only groups named by the widget's current category are searched
                                // for its old entry.
                                foreach (var rootItem in toolbox.GroupingCollection)
                                {
                                    if (rootItem.CategoryName == CustomWidgetConfiguration.Category)
                                    {
                                        ControlsName control = rootItem.SubControls.FirstOrDefault(i => i.ControlKey == CustomWidgetConfiguration.Guid);
                                        if (control != null)
                                        {
                                            // The old entry is replaced at the same index, so the
                                            // widget keeps its position in the group. If no entry
                                            // is found there, the widget is appended instead.
                                            int index = rootItem.SubControls.IndexOf(control);
                                            rootItem.SubControls.Remove(control);
                                            rootItem.SubControls.Insert(index, new ControlsName { Name = CustomWidgetConfiguration.DisplayName, Tag = "CustomWidget/" + CustomWidgetConfiguration.WidgetName, ControlKey = CustomWidgetConfiguration.Guid, Keywords = new List<string> { CustomWidgetConfiguration.DisplayName, CustomWidgetConfiguration.WidgetName } });
                                        }
                                        else
                                        {
                                            rootItem.SubControls.Add(new ControlsName { Name = CustomWidgetConfiguration.DisplayName, Tag = "CustomWidget/" + CustomWidgetConfiguration.WidgetName, ControlKey = CustomWidgetConfiguration.Guid, Keywords = new List<string> { CustomWidgetConfiguration.DisplayName, CustomWidgetConfiguration.WidgetName } });
                                        }
                                    }
                                }
                            }
                            // Forces a layout pass at once, so the toolbox reflects the added or
                            // replaced entries before the dispatcher call returns.
                            toolbox.UpdateLayout();
                        }
                    }
                }
            }));
        }
    }
}
