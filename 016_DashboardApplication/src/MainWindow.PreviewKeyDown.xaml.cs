/*
 * Routes every key press that reaches the main window, before child controls see it, to designer
 * commands chosen by the modifier combination: exact Ctrl, Ctrl+Shift, Ctrl+Alt, Alt+Shift, exact
 * Alt, exact Shift, and a final branch for everything else. The final branch also receives
 * exact-Ctrl presses, because only the first test compares Modifiers by equality and the later
 * tests mask for two keys. Canvas navigation shares the firstItem field across Tab, Shift+Tab and
 * Ctrl+R, so a focus cycle started with one key is finished or reset by the others. Setting
 * e.Handled stops WPF's default handling, such as moving focus.
 */
#define CODE_ANALYSIS

using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Management;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Syncfusion.DashboardDesigner.Security;
using Microsoft.Win32;
using System.Windows.Controls.Primitives;
using DashboardApplication.DataConnection;
using DashboardApplication.DataConnection.Views;
using DashboardApplication.Modules.Controls;
using DashboardApplication.DashboardControls.PropertyWindow;
using DashboardApplication.DesignLayout;
using DashboardApplication.CustomControls;
using DashboardApplication.DesignerLogManager;
using DashboardApplication.Model.DashboardCommandManager;
using DashboardApplication.Model;
using DashboardApplication.Views;
using DashboardApplication.Views.UserControls;
using Microsoft.AnalysisServices;
using Microsoft.AnalysisServices.AdomdClient;
using Newtonsoft.Json.Linq;
using Prism.Commands;
using Newtonsoft.Json;
using Syncfusion.Windows;
using Syncfusion.Windows.Shared;
using System.Windows.Interactivity;
using Kent.Boogaart.KBCsv;
namespace DashboardApplication
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : ChromelessWindow, IDisposable
    {
        #region Event Handlers

        /// <summary>
        /// The CODE_ANALYSIS symbol defined at the top of the file is what keeps this
        /// SuppressMessage attribute in the build, because the attribute is conditional on that
        /// symbol.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals")]
        private void MainWindow_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // OriginalSource is the innermost element that raised the key, so the FindParent
            // checks below climb from the real target and not from the window.
            object source = e.OriginalSource;
            DataSourceContainer dataSourceContainer = DesignerTab.ControlsContainer.DataSourceContainer;
            //// So as to NOT intervene the navigation operations done along with Tab key in InitialDataWizard.
            if (DashboardApplication.DesignLayout.ResizingAdorner.FindParent<InitialDataWizard>(source as DependencyObject) != null ||
                DashboardApplication.DesignLayout.ResizingAdorner.FindParent<TitleEditor>(source as DependencyObject) != null)
            {
                return;
            }
            // Any key pressed inside the update-data tooltip closes the data preview's tooltip
            // adorner; each link in the chain is null-checked because the data design view may not
            // exist yet.
            if (DashboardApplication.DesignLayout.ResizingAdorner.FindParent<UpdateDataButtonTooltipUC>(source as DependencyObject) != null &&
                this.DashboardDesigner.DataDesignView != null && this.DashboardDesigner.DataDesignView.DataPreview != null &&
                this.DashboardDesigner.DataDesignView.DataPreview.ToolTipAdorner != null)
            {
                this.DashboardDesigner.DataDesignView.DataPreview.ToolTipAdorner.Hide();
            }
            // The data source container's tooltip is hidden on every key that gets this far,
            // whatever the key or the modifiers.
            if (dataSourceContainer != null && dataSourceContainer.ToolTipAdorner != null)
            {
                dataSourceContainer.ToolTipAdorner.Hide();
            }

            // Focus is read once, before any branch changes the selection, so every later check
            // sees the element that had focus when the key was pressed; a Grid named CanvasGrid
            // marks the design canvas.
            IInputElement focusedControl = FocusManager.GetFocusedElement(this);
            Grid gridCanvas = focusedControl as Grid;
            Button button = focusedControl as Button;
            // Exact equality means Ctrl+Shift or Ctrl+Alt never reach this switch, but plain Ctrl
            // presses still fall through to the final else branch further down.
            if (Keyboard.Modifiers == ModifierKeys.Control)                
            {
                // The selected tab's Name is compared with the tab recorded by the last undo or
                // redo step; it stays empty when the selected item is not a DesignerTabItem.
                string selectedtab = "";
                DesignerTabItem item = this.DesignerTab.SelectedItem as DesignerTabItem;
                if (item != null)
                    selectedtab = item.Name;
                switch (e.Key)
                {
                    #region CTRL + Key

                    case Key.F:
                        if (this.DashboardDesigner == null)
                            break;

                        // A partially loaded dashboard is passed to CheckPartiallyLoaded before
                        // the filter action configuration opens.
                        if (this.DashboardDesigner.isPartiallyLoaded)
                            CheckPartiallyLoaded(this.DashboardDesigner);
                        this.ViewModel.FilterActionConfiguration();
                        break;
                    case Key.H:
                        break;
                    case Key.O:
                        // A new log file is started and the recent-dashboard log contents are
                        // cleared before another dashboard is opened, so log entries belong to the
                        // dashboard that follows.
                        EventLogger.CreateNewLogFile();
                        EventLogger.ClearRecentDashboardLogFileContents();
                        OpenDashboardReport();
                        break;
                    case Key.N:
                        EventLogger.CreateNewLogFile();
                        EventLogger.ClearRecentDashboardLogFileContents();
                        CreateDashboard();
                        break;
                    case Key.K:
                        break;
                    case Key.M:
                        break;
                    case Key.T:
                        this.CloseCurrentTab();
                        break;
                    case Key.S:
                        SaveDashboardReport();
                        break;
                    case Key.W:
                        CloseDashboard();
                        break;
                    case Key.Q:
                        break;
                    case Key.Z:
                        // Undo runs only when a step exists, no undo or redo is already running,
                        // and the step's tab matches the selected tab; an empty tab name and the
                        // DashboardDesigner tab accept a step from any tab.
                        if (!DashboardCommandManagerInformation.HasUndoOperation())
                            break;
                        if (DashboardCommandManagerInformation.IsInUndo() || DashboardCommandManagerInformation.IsInRedo())
                            break;
                        if (DashboardCommandManagerInformation.GetLastUndoTabName() != selectedtab && !string.IsNullOrEmpty(selectedtab) && selectedtab != "DashboardDesigner")
                            break;
                        // With no named tab selected, undo is also skipped when the data engine's
                        // IsQueryMode equals the window's IsEnabled value.
                        if (string.IsNullOrEmpty(selectedtab) && this.DashboardDesigner.DataDesignView != null && this.DashboardDesigner.DataDesignView.ViewModel != null && this.DashboardDesigner.DataDesignView.ViewModel.DataEngine.IsQueryMode.Equals(this.IsEnabled))
                            break;
                        command.Undo();
                        break;
                    case Key.Y:
                        // Redo uses the same guards as undo, without the query-mode check.
                        if (!DashboardCommandManagerInformation.HasRedoOperation())
                            break;
                        if (DashboardCommandManagerInformation.IsInUndo() || DashboardCommandManagerInformation.IsInRedo())
                            break;
                        if (DashboardCommandManagerInformation.GetLastRedoTabName() != selectedtab && !string.IsNullOrEmpty(selectedtab) && selectedtab != "DashboardDesigner")
                            break;
                        command.Redo();
                        break;
                    case Key.Tab:
                        // Ctrl+Tab is left to the toolbox expander and to tree views, so tab
                        // switching does not take over their keyboard navigation.
                        ExpanderToolbox expanderToolbox = DashboardApplication.DesignLayout.ResizingAdorner.FindParent<ExpanderToolbox>(e.OriginalSource as DependencyObject);
                        TreeViewItem parentItem = DashboardApplication.DesignLayout.ResizingAdorner.FindParent<TreeViewItem>(e.OriginalSource as DependencyObject);
                        if (this.DashboardDesigner == null || this.DesignerTab.Items.Count < 1 || expanderToolbox != null || parentItem != null)
                            break;
                        // The next tab is chosen with wrap-around: with 3 tabs and index 2
                        // selected, 2 + 1 = 3 reaches Count, so index 0 is selected.
                        int selectedIndex = DesignerTab.SelectedIndex + 1;
                        selectedIndex = (selectedIndex >= DesignerTab.Items.Count) ? 0 : selectedIndex;
                        DesignerTab.SelectedIndex = selectedIndex;
                        break;
                    case Key.C:
                        // Copy and paste of canvas controls are blocked inside the control
                        // designer and on data source tabs.
                        if (this.DashboardDesigner.IsInControlDesigner || (this.DesignerTab.SelectedItem is DesignerTabItem && (this.DesignerTab.SelectedItem as DesignerTabItem).ContentType == DesignerTabItemType.DataSource))
                            break;
                        this.DashboardDesigner.CopyControl();
                        break;
                    case Key.V:
                        if (this.DashboardDesigner.IsInControlDesigner || (this.DesignerTab.SelectedItem is DesignerTabItem && (this.DesignerTab.SelectedItem as DesignerTabItem).ContentType == DesignerTabItemType.DataSource))
                            break;
                        this.DashboardDesigner.PasteControl();
                        break;
                    case Key.I:
                        if ((this.DesignerTab.SelectedContent is DataDesignView))
                            (this.DesignerTab.SelectedContent as DataDesignView).ViewModel.AddInitialFilter(null);
                        break;
                    case Key.E:
                        if ((this.DesignerTab.SelectedContent is DataDesignView))
                            (this.DesignerTab.SelectedContent as DataDesignView).ViewModel.OpenExpressionEditor(null);
                        break;
                    case Key.J:
                        if (!(this.DesignerTab.SelectedContent is DataDesignView))
                            break;
                        DataDesignView dataDesignView = this.DesignerTab.SelectedContent as DataDesignView;
                        // The table relation editor needs at least two selected tables; with zero
                        // or one the key does nothing.
                        if (dataDesignView.ViewModel.SelectedTables.Count <= 1)
                            break;
                        dataDesignView.ViewModel.OpenTableRelationEditor(null);
                        break;
                    case Key.Right:
                        // Ctrl+Right moves the selection to the next control in reading order on
                        // the 6-row by 12-column layout, and only on the dashboard designer tab
                        // with a control selected.
                        if ((this.DesignerTab.SelectedItem as DesignerTabItem).ContentType != DesignerTabItemType.DashboardDesigner || this.DashboardDesigner.DesignCanvas.SelectedControl == null)
                            break;
                        if (e.Key == Key.Tab)
                            break;
                        int row = Grid.GetRow(this.DashboardDesigner.DesignCanvas.SelectedControl as UIElement);
                        int col = Grid.GetColumn(this.DashboardDesigner.DesignCanvas.SelectedControl as UIElement);
                        int colSpan = Grid.GetColumnSpan(this.DashboardDesigner.DesignCanvas.SelectedControl as UIElement);
                        col = col + 1;
                        bool breakLoop = false;
                        // The first row is scanned from the column after the selected control, and
                        // later rows from column 0. Example: a control at row 2, column 10 checks
                        // (2,11), then (3,0) to (3,11), and so on. Cells that return the selected
                        // control's own name are skipped, so a control spanning several cells is
                        // not found again.
                        for (int j = row; j < 6; j++)
                        {
                            for (int z = col; z < 12; z++)
                            {
                                string name = this.DashboardDesigner.DesignCanvas.GetControlName(j, z);
                                if (!string.IsNullOrEmpty(name) && (name != this.DashboardDesigner.SelectedControl.Name))
                                {
                                    this.DashboardDesigner.DesignCanvas.SelectedControl = this.DashboardDesigner.CurrentDashboardReport.WidgetCollection[name];
                                    this.DashboardDesigner.DesignPanel.DesignCanvas.SelectedControl.Focus();
                                    breakLoop = true;
                                    break;
                                }
                            }
                            if (breakLoop)
                                break;
                            col = 0;
                        }
                        // The key is marked handled even when no other control is found, so the
                        // arrow never reaches the focused element.
                        e.Handled = true;
                        break;
                    case Key.Left:
                        // Ctrl+Left mirrors Ctrl+Right: it scans backwards from the column before
                        // the selected control and then through earlier rows from column 11 down
                        // to 0.
                        if ((this.DesignerTab.SelectedItem as DesignerTabItem).ContentType != DesignerTabItemType.DashboardDesigner || this.DashboardDesigner.DesignCanvas.SelectedControl == null)
                            break;
                        if (e.Key == Key.Tab)
                            break;
                        int r = Grid.GetRow(this.DashboardDesigner.DesignCanvas.SelectedControl as UIElement);
                        int c = Grid.GetColumn(this.DashboardDesigner.DesignCanvas.SelectedControl as UIElement);
                        c = c - 1;
                        bool breakLoop2 = false;
                        for (int j = r; j >= 0; j--)
                        {
                            for (int z = c; z >= 0; z--)
                            {
                                string name = this.DashboardDesigner.DesignCanvas.GetControlName(j, z);
                                if (!string.IsNullOrEmpty(name) && (name != this.DashboardDesigner.SelectedControl.Name))
                                {
                                    this.DashboardDesigner.DesignCanvas.SelectedControl = this.DashboardDesigner.CurrentDashboardReport.WidgetCollection[name];
                                    this.DashboardDesigner.DesignPanel.DesignCanvas.SelectedControl.Focus();
                                    breakLoop2 = true;
                                    break;
                                }
                            }
                            if (breakLoop2)
                                break;
                            c = 11;
                        }
                        e.Handled = true;
                        break;
                    case Key.Up:
                        // Ctrl+Up searches the rows above the selected control, nearest first, in
                        // column p, which is the control's starting column.
                        if ((this.DesignerTab.SelectedItem as DesignerTabItem).ContentType != DesignerTabItemType.DashboardDesigner || this.DashboardDesigner.DesignCanvas.SelectedControl == null)
                            break;
                        if (e.Key == Key.Tab)
                            break;
                        int rowValue = Grid.GetRow(this.DashboardDesigner.DesignCanvas.SelectedControl as UIElement);
                        int colValue = Grid.GetColumn(this.DashboardDesigner.DesignCanvas.SelectedControl as UIElement);
                        rowValue = rowValue - 1;
                        bool breakLoop3 = false;
                        int p = colValue;
                        for (; colValue < 12; colValue++)
                        {
                            for (int j = rowValue; j >= 0; j--)
                            {
                                // Handled is set only once a cell is actually scanned, so on row
                                // 0, where the inner loop never runs, the key stays unhandled.
                                e.Handled = true;
                                string name = this.DashboardDesigner.DesignCanvas.GetControlName(j, p);
                                if (!string.IsNullOrEmpty(name) && (name != this.DashboardDesigner.SelectedControl.Name))
                                {
                                    this.DashboardDesigner.DesignCanvas.SelectedControl = this.DashboardDesigner.CurrentDashboardReport.WidgetCollection[name];
                                    this.DashboardDesigner.DesignPanel.DesignCanvas.SelectedControl.Focus();
                                    breakLoop3 = true;
                                    break;
                                }
                            }
                            if (breakLoop3)
                                break;
                        }
                        break;
                    case Key.Down:
                        // Ctrl+Down scans downward from the row below the control, first in the
                        // control's own column and then in each column to its right, and selects
                        // the first other control it finds.
                        if ((this.DesignerTab.SelectedItem as DesignerTabItem).ContentType != DesignerTabItemType.DashboardDesigner || this.DashboardDesigner.DesignCanvas.SelectedControl == null)
                            break;
                        if (e.Key == Key.Tab)
                            break;
                        int rValue = Grid.GetRow(this.DashboardDesigner.DesignCanvas.SelectedControl as UIElement);
                        int cValue = Grid.GetColumn(this.DashboardDesigner.DesignCanvas.SelectedControl as UIElement);
                        rValue = rValue + 1;
                        bool breakLoop4 = false;
                        for (int k = cValue; k < 12; k++)
                        {
                            for (int j = rValue; j < 6; j++)                                
                            {
                                string name = this.DashboardDesigner.DesignCanvas.GetControlName(j, k);
                                if (!string.IsNullOrEmpty(name) && (name != this.DashboardDesigner.SelectedControl.Name))
                                {
                                    this.DashboardDesigner.DesignCanvas.SelectedControl = this.DashboardDesigner.CurrentDashboardReport.WidgetCollection[name];
                                    this.DashboardDesigner.DesignPanel.DesignCanvas.SelectedControl.Focus();
                                    breakLoop4 = true;
                                    break;
                                }
                            }
                            if (breakLoop4)
                                break;
                        }
                        e.Handled = true;
                        break;
                    case Key.R:
                        // Ctrl+R clears every selection on the dashboard designer, moves keyboard
                        // focus to the tab strip, and resets firstItem so the next Tab cycle on
                        // the canvas starts fresh.
                        if ((this.DesignerTab.SelectedItem as DesignerTabItem).ContentType != DesignerTabItemType.DashboardDesigner)
                            break;
                        this.DashboardDesigner.DesignPanel.DesignCanvas.SelectedControl = null;
                        this.DashboardDesigner.SelectedControl = null;
                        this.DashboardDesigner.SelectedContainer = null;
                        this.DashboardDesigner.WidgetContainerProperty.ControlsHolderListbox.SelectedItem = null;
                        Keyboard.Focus(DesignerTab);
                        firstItem = -1;
                        break;
                    case Key.D:
                        // Ctrl+D and Ctrl+P switch between the two pages of the control designer
                        // (0 to 1, and 1 to 0). The key is marked handled once a control or filter
                        // designer tab is active, even when the page is already the target one.
                        if (((this.DesignerTab.SelectedItem as DesignerTabItem).ContentType != DesignerTabItemType.Control && (this.DesignerTab.SelectedItem as DesignerTabItem).ContentType != DesignerTabItemType.Filter) || !(this.DesignerTab.SelectedContent is ControlDesigner))
                            break;
                        ControlDesigner controlDesignerControlTab = this.DesignerTab.SelectedContent as ControlDesigner;
                        e.Handled = true;
                        if (controlDesignerControlTab.TabControlDesigner.SelectedIndex != 0)
                            break;
                        controlDesignerControlTab.TabControlDesigner.SelectedIndex = 1;
                        break;
                    case Key.P:
                        if (((this.DesignerTab.SelectedItem as DesignerTabItem).ContentType != DesignerTabItemType.Control && (this.DesignerTab.SelectedItem as DesignerTabItem).ContentType != DesignerTabItemType.Filter) || !(this.DesignerTab.SelectedContent is ControlDesigner))
                            break;
                        ControlDesigner controlDesignerDragedTab = this.DesignerTab.SelectedContent as ControlDesigner;
                        e.Handled = true;
                        if (controlDesignerDragedTab.TabControlDesigner.SelectedIndex != 1)
                            break;
                        controlDesignerDragedTab.TabControlDesigner.SelectedIndex = 0;
                        break;
                    case Key.L:
                        LoadWidgetPreview();
                        break;
                    #endregion
                }
            }
            // Masking means Ctrl+Shift+Alt also selects this branch. Because it is the head of the
            // else-if chain, exact-Ctrl presses fail this test and drop to the final branch.
            if ((Keyboard.Modifiers & (ModifierKeys.Control | ModifierKeys.Shift)) == (ModifierKeys.Control | ModifierKeys.Shift))
            {
                switch (e.Key)
                {
                    #region CTRL + SHIFT + Key

                    case Key.A:
                        OpenPreferencesWindow();
                        break;
                    case Key.Tab:
                        ExpanderToolbox expanderToolbox = DashboardApplication.DesignLayout.ResizingAdorner.FindParent<ExpanderToolbox>(e.OriginalSource as DependencyObject);
                        TreeViewItem parentItem = DashboardApplication.DesignLayout.ResizingAdorner.FindParent<TreeViewItem>(e.OriginalSource as DependencyObject);
                        // Ctrl+Shift+Tab uses the same exclusions as Ctrl+Tab but moves backwards:
                        // from index 0 it wraps to Count - 1, so with 4 tabs it selects index 3.
                        if (this.DashboardDesigner == null || this.DesignerTab.Items.Count < 1 || expanderToolbox != null || parentItem != null)
                            break;
                        int selectedIndex = DesignerTab.SelectedIndex - 1;
                        selectedIndex = (selectedIndex < 0) ? this.DesignerTab.Items.Count - 1 : selectedIndex;
                        DesignerTab.SelectedIndex = selectedIndex;                        
                        break;
                    case Key.I:
                        ImportDataSource(null, null);
                        break;
                    case Key.N:
                        this.DashboardDesigner.CreateNewDataSource(null, null);
                        break;
                    case Key.O:
                        // Importing a dashboard also clears the recent log contents and starts a
                        // new log file, here in the reverse order from Ctrl+O.
                        EventLogger.ClearRecentDashboardLogFileContents();
                        EventLogger.CreateNewLogFile();
                        Import_Dashboard(null, null);
                        break;
                    case Key.P:
                        this.DashboardDesigner.PublishApplication();
                        break;
                    case Key.D:
                        this.ViewModel.DynamicParameterWindowConfiguration(false);
                        break;
                    case Key.R:
                        // Refresh settings and the global filter panel open from the keyboard only
                        // while their menu items are enabled, so shortcuts follow the menu state.
                        if (!this.RefreshSettingMenuItem.IsEnabled)
                            break;
                        RefreshSetting();
                        break;
                    case Key.G:
                        if (!this.GlobalFilterMenuItem.IsEnabled)
                            break;
                        SetGlobalFilterPanel(sender, null);
                        break;
                    case Key.U:
                        // The user filter command needs a signed-in user on the view model;
                        // without one the key is ignored.
                        if (this.ViewModel.User == null)
                            break;
                        UserFilterCommandExecute();
                        break;
                    case Key.S:
                        OpenDashboardSettingsWindow();
                        break;
                    #endregion
                }
            }
            else if ((Keyboard.Modifiers & (ModifierKeys.Control | ModifierKeys.Alt)) == (ModifierKeys.Control | ModifierKeys.Alt))
            {
                switch (e.Key)
                {
                    #region CTRL + ALT + Key

                    case Key.S:
                        if (this.DashboardDesigner == null)
                            break;
                        // Ctrl+Alt+S serializes the open dashboard, passing false, and only when a
                        // dashboard designer exists.
                        this.DashboardDesigner.SerializeDashboard(false);
                        break;
                    case Key.O:
                        ImportDataSource(null, null);
                        break;
                    case Key.P:
                        // Publishing a data source follows the ExportDataSourceMenu enabled state.
                        if (!this.ExportDataSourceMenu.IsEnabled)
                            break;
                        PublishDataSource(null, null);
                        break;
                    case Key.Q:
                        break;
                    case Key.R:
                        break;
                    #endregion
                }
            }
            else if ((Keyboard.Modifiers & (ModifierKeys.Alt | ModifierKeys.Shift)) == (ModifierKeys.Alt | ModifierKeys.Shift))
            {
                // With Alt held, WPF reports Key.System and puts the real key in SystemKey, so the
                // actual letter is taken from there.
                Key val = (e.Key == Key.System ? e.SystemKey : e.Key);
                // Alt+Shift+P publishes the selected widget only while the publish widget menu is
                // enabled.
                if (val == Key.P && this.PublishWidgetMenu.IsEnabled)
                {
                    this.DashboardDesigner.PublishWidget();                    
                }
            }
            else if (Keyboard.Modifiers == ModifierKeys.Alt)
            {
                Key key1 = (e.Key == Key.System ? e.SystemKey : e.Key);
                switch (key1)
                {
                    #region ALT + Key
                    case Key.F:
                        FileMenu.Focus();
                        FileMenu.IsSubmenuOpen = true;
                        break;
                    case Key.F4:
                        Quit();
                        break;
                    case Key.T:
                        // A new MenuItem is put in place when SettingsMenu is null, so opening the
                        // submenu never dereferences null.
                        SettingsMenu = SettingsMenu ?? new MenuItem();
                        SettingsMenu.IsSubmenuOpen = true;
                        break;
                    case Key.W:
                        WidgetMenu.Focus();
                        WidgetMenu.IsSubmenuOpen = true;
                        break;
                    #endregion
                }
            }
            else if (Keyboard.Modifiers == ModifierKeys.Shift)
            {
                // Shift with any key except Tab resizes the selected control through
                // ChangeControlSize, but only while the design canvas grid has focus on the
                // dashboard designer tab.
                if ((this.DesignerTab.SelectedItem as DesignerTabItem).ContentType == DesignerTabItemType.DashboardDesigner && this.DashboardDesigner.DesignCanvas.SelectedControl != null && gridCanvas != null && gridCanvas.Name.Equals("CanvasGrid") && e.Key != Key.Tab)
                {
                    this.DashboardDesigner.DesignCanvas.ChangeControlSize(e.Key);
                    e.Handled = true;
                }
                // Shift+Tab on the canvas selects the previous child, wrapping from index 0 to the
                // last child. firstItem records where the cycle began: with 3 children starting at
                // 0, the presses select 2 and then 1 (handled), and reaching 0 again leaves the
                // key unhandled so focus can leave the canvas.
                if (e.Key == Key.Tab && gridCanvas != null && gridCanvas.Name.Equals("CanvasGrid"))
                {
                    if (this.DashboardDesigner.DesignCanvas.Children.Count >= 1)
                    {
                        if (firstItem == -1)
                        {
                            firstItem = this.DashboardDesigner.DesignCanvas.Children.IndexOf(this.DashboardDesigner.DesignCanvas.SelectedControl);
                        }
                        int previousChild = 0;
                        int index = this.DashboardDesigner.DesignCanvas.Children.IndexOf(this.DashboardDesigner.DesignCanvas.SelectedControl);
                        previousChild = (index - 1) < 0 ? this.DashboardDesigner.DesignCanvas.Children.Count - 1 : index - 1;

                        this.DashboardDesigner.DesignCanvas.SelectedControl = this.DashboardDesigner.DesignCanvas.Children[previousChild] as FrameworkElement;

                        if (firstItem == previousChild)
                        {
                            e.Handled = false;
                            firstItem = -1;
                        }
                        else
                        {
                            e.Handled = true;
                        }
                    }
                }
                else
                {
                    TextBox txtBox = focusedControl as TextBox;
                    // Inside the control designer, Shift+Tab from the header text, the measure
                    // search box or the add-data-source button moves focus back into the preview
                    // template: to the clear-filter button when it is enabled, otherwise to the
                    // auto-fit toggle.
                    if (e.Key == Key.Tab && e.Source is ControlDesigner && focusedControl != null  && ((txtBox != null && (txtBox.Name == "HeaderText" || txtBox.Name == "MeasureSearchBox")) || (button != null && button.Name == "AddNewDatasource")))
                    {
                        ControlDesigner controlDesigner = e.Source as ControlDesigner;
                        ControlTemplate controltemplate = controlDesigner.ControlPreviewArea.Template;
                        Button clearfilterToggle = controltemplate.FindName("ClearFilterEnable", controlDesigner.ControlPreviewArea) as Button;
                        if (clearfilterToggle != null && clearfilterToggle.IsEnabled)
                        {
                            clearfilterToggle.Focus();
                            e.Handled = true;
                        }
                        else
                        { 
                            ToggleButton autofitToggle = controltemplate.FindName("AutoFitScreen", controlDesigner.ControlPreviewArea) as ToggleButton;
                            if (autofitToggle != null)
                                autofitToggle.Focus();
                            // The key is handled even when the auto-fit toggle is missing from the
                            // template, so default focus movement is suppressed either way.
                            e.Handled = true;
                        }
                    }
                }
            }
            else
            {
                // This branch also receives plain Ctrl presses and combinations the earlier tests
                // do not match, which is why several cases below test for Ctrl themselves.
                switch (e.Key)
                {
                    #region Key

                    case Key.F1:
                        ViewOnlineHelp();
                        break;
                    case Key.F2:
                        break;
                    case Key.F3:
                        break;
                    case Key.F4:
                        // F4 is left to combo boxes so they can open their drop-down.
                        if (e.OriginalSource is ComboBox)
                            break;
                        // F4 edits the selected control by type: labels open the rich text editor,
                        // images open the image browser, and any other added control opens in the
                        // control designer with the relation data sources.
                        if (this.DashboardDesigner.SelectedControl != null && this.DashboardDesigner.CurrentDashboardReport.AddedControls.ContainsKey(this.DashboardDesigner.SelectedControl.Name))
                        {
                            FrameworkElement item = this.DashboardDesigner.SelectedControl;
                            var label = item as DashboardLabel;
                            if (label != null)
                            {
                                DashboardDesigner.OpenLabelRichTextEditor(label);
                                return;
                            }
                            var imageItem = item as DashboardImage;
                            if (imageItem != null)
                            {
                                imageItem.BrowseImage();
                                return;
                            }
                            this.DashboardDesigner.OpenControlDesigner(this.DashboardDesigner.SelectedContainer, item, this.ViewModel.RelationDataSources, false);
                            return;
                        }
                        break;
                    case Key.F5:
                        if (this.DashboardDesigner == null)
                            break;
                        this.DashboardDesigner.PreviewSerialization(false, null);
                        break;
                    case Key.Escape:
                        // Escape collapses the placement indicators, then, if a contact adorner
                        // exists, hides it and unchecks the description toggle that shows it.
                        if (this.DashboardDesigner == null || this.DashboardDesigner.DesignPanel == null)
                            break;
                        this.DashboardDesigner.DesignPanel.CollapsePlacementIndicators();
                        if (this.DashboardDesigner.DesignPanel.contactAdorner == null)
                            break;
                        this.DashboardDesigner.DesignPanel.contactAdorner.Hide();
                        this.DashboardDesigner.DesignPanel.description.IsChecked = false;
                        break;
                    case Key.Tab:
                        // Tab on the canvas is recognised either from a focused Grid or from a
                        // GridCanvas, as long as the element is named CanvasGrid.
                        var dashboardCanvas = focusedControl as GridCanvas;
                        if ((this.DesignerTab.SelectedItem as DesignerTabItem).ContentType == DesignerTabItemType.DashboardDesigner)
                        {
                            if ((gridCanvas != null && gridCanvas.Name.Equals("CanvasGrid")) || (dashboardCanvas != null && dashboardCanvas.Name.Equals("CanvasGrid")))
                            {
                                // On the first Tab of a cycle, firstItem stores the selected
                                // control's index, or -1 when nothing is selected, because IndexOf
                                // then finds no match.
                                if (firstItem == -1)
                                {
                                    firstItem = this.DashboardDesigner.DesignCanvas.Children.IndexOf(this.DashboardDesigner.DesignCanvas.SelectedControl);
                                }
                                if (this.DashboardDesigner.DesignCanvas.Children.Count < 1)
                                    break;
                                int previousChild = 0;
                                int currentIndex = this.DashboardDesigner.DesignCanvas.Children.IndexOf(this.DashboardDesigner.DesignCanvas.SelectedControl);
                                // The next child wraps to 0 after the last one. With 3 children
                                // starting at 1, the presses select 2 and then 0 (handled), and
                                // reaching 1 again leaves Tab unhandled and resets firstItem so
                                // focus moves on.
                                if ((currentIndex + 1) >= this.DashboardDesigner.DesignCanvas.Children.Count)
                                {
                                    previousChild = 0;
                                }
                                else
                                    previousChild = ((currentIndex + 1) >= this.DashboardDesigner.DesignCanvas.Children.Count) ? 0 : currentIndex + 1;

                                this.DashboardDesigner.DesignCanvas.SelectedControl = this.DashboardDesigner.DesignCanvas.Children[previousChild] as FrameworkElement;
                                this.DashboardDesigner.DesignCanvas.SelectedControl.Focus();

                                if (firstItem == previousChild)
                                {
                                    e.Handled = false;
                                    firstItem = -1;
                                    break;
                                }
                                else
                                {
                                    e.Handled = true;
                                    break;
                                }
                            }
                        }
                        
                        var toggleBtn = focusedControl as ToggleButton;
                        // Forward Tab from the auto-fit toggle in the control designer goes to the
                        // clear-filter button when it is enabled, otherwise to the header text on
                        // page 0 or the measure search box on another page. When the property
                        // overlay is visible, it goes to the add-data-source button instead.
                        if (e.Source is ControlDesigner && focusedControl != null && toggleBtn != null && toggleBtn.Name == "AutoFitScreen")
                        {
                            ControlDesigner controlDesigner = e.Source as ControlDesigner;
                            Button clearfilterToggle = controlDesigner.ControlPreviewArea.Template.FindName("ClearFilterEnable", controlDesigner.ControlPreviewArea) as Button;
                            if (controlDesigner.PropertyOverlay.Visibility == Visibility.Collapsed)
                            {
                                if (!clearfilterToggle.IsEnabled)
                                {
                                    if (controlDesigner.TabControlDesigner.SelectedIndex == 0)
                                    {
                                        (controlDesigner.ContainerHeaderHolder.Content as ContainerHeaderWindow).HeaderText.Focus();
                                    }
                                    else
                                    {
                                        controlDesigner.DatasetDesigner.DataSetSchemas.MeasureSearchBox.Focus();
                                    }
                                }
                                else
                                {
                                    clearfilterToggle.Focus();
                                }
                            }
                            else
                            {
                                controlDesigner.AddNewDatasource.Focus();
                            }
                            e.Handled = true;
                            break;
                        }
                        
                        var buttonControl = focusedControl as Button;
                        // Forward Tab from the clear-filter button follows the same page and
                        // overlay rules, which closes the loop that Shift+Tab runs in reverse.
                        if (e.Source is ControlDesigner && focusedControl != null && buttonControl != null && buttonControl.Name == "ClearFilterEnable")
                        {
                            ControlDesigner controlDesigner = e.Source as ControlDesigner;
                            if (controlDesigner.PropertyOverlay.Visibility == Visibility.Collapsed)
                            {
                                if (controlDesigner.TabControlDesigner.SelectedIndex == 0)
                                {
                                    (controlDesigner.ContainerHeaderHolder.Content as ContainerHeaderWindow).HeaderText.Focus();
                                }
                                else
                                {
                                    controlDesigner.DatasetDesigner.DataSetSchemas.MeasureSearchBox.Focus();
                                }
                            }
                            else
                            {
                                controlDesigner.AddNewDatasource.Focus();
                            }
                            e.Handled = true;
                            break;
                        }
                        break;
                    case Key.Left:
                        if ((this.DesignerTab.SelectedItem as DesignerTabItem).ContentType != DesignerTabItemType.DashboardDesigner || this.DashboardDesigner.DesignCanvas.SelectedControl == null || gridCanvas == null)
                            break;
                        // Plain Left and Right move the selected control through
                        // ChangeControlPlacement only when the canvas grid has focus. Ctrl is
                        // excluded because Ctrl+Arrow also reaches this switch after the first one
                        // has already moved the selection.
                        if (!gridCanvas.Name.Equals("CanvasGrid") || (Keyboard.Modifiers == ModifierKeys.Control))
                            break;
                        this.DashboardDesigner.DesignCanvas.ChangeControlPlacement(e.Key);
                        e.Handled = true;
                        break;
                    case Key.Right:
                        if ((this.DesignerTab.SelectedItem as DesignerTabItem).ContentType != DesignerTabItemType.DashboardDesigner || this.DashboardDesigner.DesignCanvas.SelectedControl == null || gridCanvas == null)
                            break;
                        if (!gridCanvas.Name.Equals("CanvasGrid") || (Keyboard.Modifiers == ModifierKeys.Control))
                            break;
                        this.DashboardDesigner.DesignCanvas.ChangeControlPlacement(e.Key);
                        e.Handled = true;
                        break;
                    case Key.Up:
                        if ((this.DesignerTab.SelectedItem as DesignerTabItem).ContentType != DesignerTabItemType.DashboardDesigner || this.DashboardDesigner.DesignCanvas.SelectedControl == null || (Keyboard.Modifiers == ModifierKeys.Control))
                            break;
                        bool hasCopy = false;
                        // Before the control moves up, HasExists is asked about the last row
                        // (RowCount - 1), column 0, for the selected control's name; the answer
                        // decides below whether the row count shrinks.
                        hasCopy = this.DashboardDesigner.DesignCanvas.HasExists(this.DashboardDesigner.DesignCanvas.RowCount - 1, 0, this.DashboardDesigner.DesignCanvas.SelectedControl.Name);
                        int rw = Grid.GetRow(this.DashboardDesigner.DesignCanvas.SelectedControl as UIElement);
                        int cl = Grid.GetColumn(this.DashboardDesigner.DesignCanvas.SelectedControl as UIElement);
                        int cSPan = Grid.GetColumnSpan(this.DashboardDesigner.DesignCanvas.SelectedControl as UIElement);
                        rw = rw - 1;
                        // The row count is kept when HasExists finds the selected control over the
                        // target row and columns, or when the last-row check above succeeded.
                        // Otherwise the grid loses one row as the control moves up.
                        if (this.DashboardDesigner.DesignCanvas.HasExists(rw, cl, cSPan, this.DashboardDesigner.DesignCanvas.SelectedControl.Name))
                        {
                            this.DashboardDesigner.DesignCanvas.RowCount = this.DashboardDesigner.DesignCanvas.RowCount;
                        }
                        else if (hasCopy)
                        {
                            this.DashboardDesigner.DesignCanvas.RowCount = this.DashboardDesigner.DesignCanvas.rowCount;
                        }
                        else
                        {
                            this.DashboardDesigner.DesignCanvas.RowCount -= 1;
                        }
                        this.DashboardDesigner.DesignCanvas.ChangeControlPlacement(e.Key);
                        e.Handled = true;
                        break;
                    case Key.Down:
                        if ((this.DesignerTab.SelectedItem as DesignerTabItem).ContentType != DesignerTabItemType.DashboardDesigner || this.DashboardDesigner.DesignCanvas.SelectedControl == null || (Keyboard.Modifiers == ModifierKeys.Control))
                            break;
                        int currentrow = Grid.GetRow(this.DashboardDesigner.DesignCanvas.SelectedControl as UIElement);
                        int rowspan = Grid.GetRowSpan(this.DashboardDesigner.DesignCanvas.SelectedControl as UIElement);
                        // Down does nothing while the dashboard is only partially loaded.
                        if (this.DashboardDesigner.isPartiallyLoaded)
                            break;
                        // When the control's bottom edge reaches the last row, the grid grows
                        // first and scrolls to the bottom: a control at row 4 spanning 2 rows with
                        // RowCount 6 makes RowCount 7 before it moves.
                        if (this.DashboardDesigner.DesignCanvas.RowCount == currentrow + rowspan)
                        {
                            this.DashboardDesigner.DesignCanvas.RowCount += 1;
                            this.DashboardDesigner.DesignPanel.DesignScrollViewer.ScrollToBottom();
                        }
                        this.DashboardDesigner.DesignCanvas.ChangeControlPlacement(e.Key);
                        e.Handled = true;
                        break;
                    case Key.Delete:
                        // Delete is ignored while an adorner is open or a TextBox has the key, so
                        // text editing keeps its own Delete behaviour.
                        if (IsAdornerOpened)
                            break;
                        if (e.OriginalSource is TextBox || !(this.DesignerTab.SelectedItem is DesignerTabItem) || (this.DesignerTab.SelectedItem as DesignerTabItem).ContentType != DesignerTabItemType.DashboardDesigner || this.DashboardDesigner.DesignCanvas.SelectedControl == null)
                            break;
                        this.DashboardDesigner.DeleteControl(e);
                        break;
                    case Key.Return:
                        ExpanderToolbox expanderToolbox = DashboardApplication.DesignLayout.ResizingAdorner.FindParent<ExpanderToolbox>(e.OriginalSource as DependencyObject);
                        if (expanderToolbox != null && e.OriginalSource is Button)
                        {
                            // Enter on a toolbox button adds that control to the canvas. The
                            // button's Tag is split at '/', so a Tag of "A/B" gives the control
                            // name "A" and the type "B".
                            ControlsName controlsName = ((e.OriginalSource as Button).Content as Viewbox).DataContext as ControlsName;
                            string controlName = controlsName.Tag.Split('/')[0];
                            string type = controlsName.Tag.Split('/')[1];
                            this.DashboardDesigner.AddControlToCanvas(controlName, type, Guid.Empty);
                        }
                        if (this.DashboardDesigner == null || this.DashboardDesigner.DesignPanel == null || this.DashboardDesigner.DesignPanel.contactAdorner == null)
                            break;
                        // The flag tells the design panel that Enter closed the contact adorner;
                        // the adorner is then hidden and its description toggle unchecked, as
                        // Escape does.
                        this.DashboardDesigner.DesignPanel._isEnterKeyPressed = true;
                        this.DashboardDesigner.DesignPanel.contactAdorner.Hide();
                        this.DashboardDesigner.DesignPanel.description.IsChecked = false;
                        break;
                    #endregion
                }
            }
        }//End:MainWindow_PreviewKeyDown(object sender, KeyEventArgs e)
        #endregion
    }
}
