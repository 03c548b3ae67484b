/*
 * Hosts four side panels of the dashboard designer (widgets, dashboards, data sources and linked
 * reports), each docked in its own content host inside a collapsed strip with a toggle icon.
 * Checking an icon hides the previous ContactAdorner and gives the panel a border and a visible
 * close icon. It then builds a new ContactAdorner for that panel and sidepanel_expand, adds
 * command bindings that route the panel's commands to MainWindow or its DashboardDesigner, and
 * moves the panel out of its host into a matching placeholder. Unchecking an icon, a close icon or
 * the Expand button moves the panel back, either in the handler's else branch or through
 * RemoveAdorners, and Expand also switches to the expanded layout. Two dependency properties
 * toggle the controls and reports parts and collapse the whole control when both are false, and F2
 * or an edit button swaps a report-name label for an editable text box.
 */
using DashboardApplication.CustomControls;
using DashboardApplication.Views;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Collections.ObjectModel;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using DashboardApplication.DesignerLogManager;
using DashboardApplication.Commands;
using ListBox = System.Windows.Controls.ListBox;

namespace DashboardApplication.DesignLayout
{
    public partial class AddedControlsContainer : UserControl, IDisposable
    {
        /// <summary>
        /// Holds the data source panel while it is popped out; non-null Content is how the handlers
        /// and RemoveAdorners tell that this panel is out of its docked host and must be moved
        /// back.
        /// </summary>
        ContentControl dataSourcePlaceHolder = new ContentControl();
        /// <summary>
        /// Holds the dashboard panel while it is popped out; RemoveAdorners and DashboardIcon_Click
        /// only restore the panel when this Content is non-null.
        /// </summary>
        ContentControl dashboardPlaceHolder = new ContentControl();
        /// <summary>
        /// Holds the widgets panel while it is popped out; it is empty whenever the panel sits in
        /// its docked WidgetsContainer host.
        /// </summary>
        ContentControl widgetPlaceHolder = new ContentControl();
        /// <summary>
        /// Holds the linked report panel while it is popped out; it is empty whenever the panel
        /// sits in its docked LinkedReportContainer host.
        /// </summary>
        ContentControl linkedReportPlaceHolder = new ContentControl();
        /// <summary>
        /// The adorner built by the last icon that was checked; it stays null until the first icon
        /// is checked, and each later check replaces it after hiding the old one.
        /// </summary>
        ContactAdorner containerAdorner;
        /// <summary>
        /// Each panel instance is created once in the constructor and then only moves between its
        /// docked host and its placeholder, so the same object keeps its state and bindings.
        /// </summary>
        internal DashboardContainer DashboardContainer { get; set; }
        internal DataSourceContainer DataSourceContainer { get; set; }
        internal LinkedReportContainer LinkedReportsContainer { get; set; }
        internal WidgetsContainer WidgetContainer { get; set; }
        /// <summary>
        /// Starts as an empty collection at the end of the constructor; callers fill it with data
        /// source names.
        /// </summary>
        public ObservableCollection<string> DataSourceCollection { get; internal set; }
        /// <summary>
        /// Captured once when the control is built; it is null if the application's main window is
        /// not yet set or is not a MainWindow, and only Expand_Click uses this cached reference.
        /// </summary>
        MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
        public AddedControlsContainer()
        {
            // Markup elements such as WidgetsContainer, dashboardContainer and the icons exist
            // only after InitializeComponent, so every later line depends on this call coming
            // first.
            InitializeComponent();
            // Bindings in the control's markup resolve against its own properties, such as
            // DataSourceCollection and the two enabled flags.
            this.DataContext = this;
            this.AllowDrop = true;
            this.DragEnter += AddedControlsContainer_DragEnter;
            this.Drop += AddedControlsContainer_Drop;
            // The registered default is true, so this change to false runs the reports callback
            // once during construction; because IsControlsContainerEnabled is still true, the
            // control stays visible.
            this.IsReportsContainerEnabled = false;
            // Each panel is docked into its host and its close icon is wired to CloseIcon_Click,
            // so closing any popped-out panel docks back whatever RemoveAdorners finds in the
            // placeholders.
            WidgetContainer = new WidgetsContainer();
            this.WidgetsContainer.Content = WidgetContainer;
            WidgetContainer.CloseIcon.Click += CloseIcon_Click;
            this.DashboardContainer = new DashboardContainer();
            this.dashboardContainer.Content = this.DashboardContainer;
            this.DashboardContainer.CloseIcon.Click += CloseIcon_Click;
            // Each toggle icon gets its own handler that pops its panel out or back depending on
            // the icon's new checked state.
            this.DashboardIcon.Click += DashboardIcon_Click;
            this.DataSourceContainer = new DataSourceContainer();
            this.datasourceContainer.Content = this.DataSourceContainer;
            this.DataSourceContainer.CloseIcon.Click += CloseIcon_Click;
            this.LinkedReportsContainer = new LinkedReportContainer();
            this.LinkedReportContainer.Content = LinkedReportsContainer;
            this.LinkedReportsContainer.CloseIcon.Click += CloseIcon_Click;
            Expand.Click += Expand_Click;
            DataSouceIcon.Click += DataSouceIcon_Click;
            WidgetIcon.Click += WidgetIcon_Click;
            LinkedReportIcon.Click += LinkedReportIcon_Click;
            DataSourceCollection = new ObservableCollection<string>();
        }
        /// <summary>
        /// Handles drops onto this control by forwarding them to the designer tab that is currently
        /// selected; drops made while another kind of tab is selected are ignored.
        /// </summary>
        private void AddedControlsContainer_Drop(object sender, DragEventArgs e)
        {
            // Only a ControlDesigner tab takes part; the cast re-reads MainWindow from the
            // application each time instead of using the cached field.
            if ((Application.Current.MainWindow as MainWindow).DesignerTab.SelectedContent is Views.ControlDesigner)
            {
                Views.ControlDesigner activeDesigner = (Application.Current.MainWindow as MainWindow).DesignerTab.SelectedContent as Views.ControlDesigner;
                if (activeDesigner != null)
                {
                    // The drag data is looked up under the "DragSource" format; adorners are
                    // cleared for any drop, but the schema is refreshed only when that data is a
                    // ListBox.
                    object draggedItem = e.Data.GetData("DragSource");
                    activeDesigner.RemoveAdorners();
                    if (draggedItem is ListBox)
                    {
                        activeDesigner.RefreshSchema(e);
                    }
                }
            }            
        }

        /// <summary>
        /// Moves every popped-out panel back into its docked host: for each placeholder with
        /// content, it clears the placeholder, hides the close icon, drops the border, re-hosts the
        /// panel, hides the current adorner and unchecks the matching icon.
        /// </summary>
        internal void RemoveAdorners()
        {
            // The dashboard panel also gets its DashboardExpand and sidepanel_collapse elements
            // shown again, undoing what DashboardIcon_Click hid when the panel was popped out.
            if (this.dashboardPlaceHolder.Content != null)
            {
                var content = this.dashboardPlaceHolder.Content as DashboardContainer;
                this.dashboardPlaceHolder.Content = null;
                content.DashboardExpand.Visibility = System.Windows.Visibility.Visible; ;
                content.CloseIcon.Visibility = System.Windows.Visibility.Collapsed;
                content.sidepanel_collapse.Visibility = System.Windows.Visibility.Visible;
                content.BorderThickness = new Thickness(0);
                this.dashboardContainer.Content = content;
                this.containerAdorner.Hide();
                this.DashboardIcon.IsChecked = false;
            }

            if (this.dataSourcePlaceHolder.Content != null)
            {
                var dataContent = this.dataSourcePlaceHolder.Content as DataSourceContainer;
                this.dataSourcePlaceHolder.Content = null;
                dataContent.CloseIcon.Visibility = System.Windows.Visibility.Collapsed;
                dataContent.BorderThickness = new Thickness(0);
                this.datasourceContainer.Content = dataContent;
                this.containerAdorner.Hide();
                this.DataSouceIcon.IsChecked = false;
            }

            if (this.widgetPlaceHolder.Content != null)
            {
                var widgetContent = this.widgetPlaceHolder.Content as WidgetsContainer;
                this.widgetPlaceHolder.Content = null;
                widgetContent.CloseIcon.Visibility = System.Windows.Visibility.Collapsed;
                widgetContent.BorderThickness = new Thickness(0);
                this.WidgetsContainer.Content = widgetContent;
                this.containerAdorner.Hide();
                this.WidgetIcon.IsChecked = false;
            }
            if (this.linkedReportPlaceHolder.Content != null)
            {
                var linkedReportContent = this.linkedReportPlaceHolder.Content as LinkedReportContainer;
                this.linkedReportPlaceHolder.Content = null;
                linkedReportContent.CloseIcon.Visibility = System.Windows.Visibility.Collapsed;
                linkedReportContent.BorderThickness = new Thickness(0);
                this.LinkedReportContainer.Content = linkedReportContent;
                this.containerAdorner.Hide();
                this.LinkedReportIcon.IsChecked = false;
            }
        }
        /// <summary>
        /// Every panel's close icon leads here, so closing one panel docks back every panel that is
        /// out.
        /// </summary>
        void CloseIcon_Click(object sender, RoutedEventArgs e)
        {
            RemoveAdorners();
        }
        /// <summary>
        /// Pops the linked report panel out when its icon becomes checked and docks it back when
        /// unchecked; any adorner already shown is hidden first, so only one is visible at a time.
        /// </summary>
        void LinkedReportIcon_Click(object sender, RoutedEventArgs e)
        {
            if (this.containerAdorner != null)
            {
                this.containerAdorner.Hide();
            }
            if (this.LinkedReportIcon.IsChecked.Value)
            {
                // The adorner layer is looked up from DataSouceIcon, as it is in WidgetIcon_Click.
                AdornerLayer layer = AdornerLayer.GetAdornerLayer(this.DataSouceIcon);
                // If the host is empty, it is refilled from the placeholder before the border is
                // styled and the adorner is built around the panel.
                if (this.LinkedReportContainer.Content == null)
                {
                    this.LinkedReportContainer.Content = this.linkedReportPlaceHolder.Content;
                }
                ((LinkedReportContainer)this.LinkedReportContainer.Content).BorderBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#ffcccccc");
                ((LinkedReportContainer)this.LinkedReportContainer.Content).BorderThickness = new Thickness(1);
                // The adorner is created while the panel is still in its host; the panel is then
                // detached and parked in the placeholder, so its close icon is shown on the same
                // instance the adorner holds.
                this.containerAdorner = new ContactAdorner(sidepanel_expand, layer, this.LinkedReportContainer.Content as LinkedReportContainer, false, AdornerType.LinkedDashboardContainer);          
                if (this.LinkedReportContainer.Content != null)
                {
                    var linkDataContent = this.LinkedReportContainer.Content as LinkedReportContainer;
                    this.LinkedReportContainer.Content = null;
                    linkDataContent.CloseIcon.Visibility = System.Windows.Visibility.Visible;
                    linkedReportPlaceHolder.Content = linkDataContent;
                }
            }
            else
            {
                // Unchecking docks the panel back only if the placeholder still holds it, and it
                // reverses the border and close icon set when the panel was popped out.
                if (this.linkedReportPlaceHolder.Content != null)
                {
                    var linkDataContent = this.linkedReportPlaceHolder.Content as LinkedReportContainer;
                    this.linkedReportPlaceHolder.Content = null;
                    linkDataContent.CloseIcon.Visibility = System.Windows.Visibility.Collapsed;
                    linkDataContent.BorderThickness = new Thickness(0);
                    this.LinkedReportContainer.Content = linkDataContent;
                    this.containerAdorner.Hide();
                }
            }
            // Clears the data source and widget icons so they do not stay checked alongside this
            // one; DashboardIcon is left as it is.
            this.DataSouceIcon.IsChecked = false;
            this.WidgetIcon.IsChecked = false;
        }
        /// <summary>
        /// Pops the widgets panel out or docks it back in the same steps as LinkedReportIcon_Click,
        /// and also binds the panel's delete and view-data commands.
        /// </summary>
        void WidgetIcon_Click(object sender, RoutedEventArgs e)
        {
            if (this.containerAdorner != null)
            {
                this.containerAdorner.Hide();
            }
            if (this.WidgetIcon.IsChecked.Value)
            {
                AdornerLayer layer = AdornerLayer.GetAdornerLayer(this.DataSouceIcon);
                if (this.WidgetsContainer.Content == null)
                {
                    this.WidgetsContainer.Content = this.widgetPlaceHolder.Content;
                }
                ((WidgetsContainer)this.WidgetsContainer.Content).BorderBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#ffcccccc");
                ((WidgetsContainer)this.WidgetsContainer.Content).BorderThickness = new Thickness(1);
                this.containerAdorner = new ContactAdorner(sidepanel_expand, layer, this.WidgetsContainer.Content as WidgetsContainer, false, AdornerType.WidgetContainer);
                if (this.WidgetsContainer.Content != null)
                {
                    var widgetcontent = this.WidgetsContainer.Content as WidgetsContainer;
                    this.WidgetsContainer.Content = null;
                    // Routed commands raised inside the panel bubble up to these bindings, so
                    // DeleteVisualElement and ViewGadgetData are handled by the main window's
                    // DashboardDesigner while the panel is popped out.
                    widgetcontent.CommandBindings.Add(new CommandBinding(DashboardCommands.DeleteVisualElement, (Application.Current.MainWindow as MainWindow).DashboardDesigner.DeleteVisualElementProperty));
                    widgetcontent.CommandBindings.Add(new CommandBinding(DashboardCommands.ViewGadgetData, (Application.Current.MainWindow as MainWindow).DashboardDesigner.ViewBindedData));
                    widgetcontent.CloseIcon.Visibility = System.Windows.Visibility.Visible;
                    widgetPlaceHolder.Content = widgetcontent;
                }
            }
            else
            {
                if (this.widgetPlaceHolder.Content != null)
                {
                    var widgetContent = this.widgetPlaceHolder.Content as WidgetsContainer;
                    this.widgetPlaceHolder.Content = null;
                    widgetContent.CloseIcon.Visibility = System.Windows.Visibility.Collapsed;
                    widgetContent.BorderThickness = new Thickness(0);
                    this.WidgetsContainer.Content = widgetContent;
                    this.containerAdorner.Hide();
                }
            }
            // Clears the data source and linked report icons; DashboardIcon is left as it is.
            this.DataSouceIcon.IsChecked = false;
            this.LinkedReportIcon.IsChecked = false;
        }
        /// <summary>
        /// Pops the data source panel out or docks it back, and binds the create, edit, duplicate
        /// and save data source commands to DashboardDesigner handlers on the panel.
        /// </summary>
        void DataSouceIcon_Click(object sender, RoutedEventArgs e)
        {
            if (this.containerAdorner != null)
            {
                this.containerAdorner.Hide();
            }
            if (this.DataSouceIcon.IsChecked.Value)
            {
                AdornerLayer layer = AdornerLayer.GetAdornerLayer(this.DataSouceIcon);
                if (this.datasourceContainer.Content == null)
                {
                    this.datasourceContainer.Content = this.dataSourcePlaceHolder.Content;
                }
                ((DataSourceContainer)this.datasourceContainer.Content).BorderBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#ffcccccc");
                ((DataSourceContainer)this.datasourceContainer.Content).BorderThickness = new Thickness(1);
                this.containerAdorner = new ContactAdorner(sidepanel_expand, layer, this.datasourceContainer.Content as DataSourceContainer, false, AdornerType.DataSourceContainer);
                if (this.datasourceContainer.Content != null)
                {
                    var datasrccontent = this.datasourceContainer.Content as DataSourceContainer;
                    this.datasourceContainer.Content = null;
                    // These four bindings let command sources inside the panel reach the
                    // DashboardDesigner handlers while the panel is out of its host.
                    datasrccontent.CommandBindings.Add(new CommandBinding(DashboardCommands.CreateNewDataSource, (Application.Current.MainWindow as MainWindow).DashboardDesigner.CreateNewDataSource));
                    datasrccontent.CommandBindings.Add(new CommandBinding(DashboardCommands.EditDataSource, (Application.Current.MainWindow as MainWindow).DashboardDesigner.EditDataSource));
                    datasrccontent.CommandBindings.Add(new CommandBinding(DashboardCommands.DuplicateDataSource, (Application.Current.MainWindow as MainWindow).DashboardDesigner.DuplicateDataSource));
                    datasrccontent.CommandBindings.Add(new CommandBinding(DashboardCommands.SaveDataSource, (Application.Current.MainWindow as MainWindow).DashboardDesigner.SaveDataSource));
                    this.dataSourcePlaceHolder.Content = datasrccontent;
                    datasrccontent.CloseIcon.Visibility = System.Windows.Visibility.Visible;
                }
            }
            else
            {
                if (this.dataSourcePlaceHolder.Content != null)
                {
                    var datacontent = this.dataSourcePlaceHolder.Content as DataSourceContainer;
                    this.dataSourcePlaceHolder.Content = null;
                    datacontent.CloseIcon.Visibility = System.Windows.Visibility.Collapsed;
                    datacontent.BorderThickness = new Thickness(0);
                    this.datasourceContainer.Content = datacontent;
                    this.containerAdorner.Hide();
                }
            }
            // Clears the widget and linked report icons; DashboardIcon is left as it is.
            this.WidgetIcon.IsChecked = false;
            this.LinkedReportIcon.IsChecked = false;
        }
        /// <summary>
        /// Pops the dashboard panel out or docks it back; unlike the other icons, it clears all
        /// three other icons at the end.
        /// </summary>
        void DashboardIcon_Click(object sender, RoutedEventArgs e)
        {
            if (this.containerAdorner != null)
            {
                this.containerAdorner.Hide();
            }
            if (this.DashboardIcon.IsChecked.Value)
            {
                // For this panel the adorner layer is found from DashboardIcon itself.
                AdornerLayer layer = AdornerLayer.GetAdornerLayer(this.DashboardIcon);
                if (this.dashboardContainer.Content == null)
                {
                    this.dashboardContainer.Content = this.dashboardContainer.Content;
                }
                ((DashboardContainer)this.dashboardContainer.Content).BorderBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#ffcccccc");
                ((DashboardContainer)this.dashboardContainer.Content).BorderThickness = new Thickness(1);
                this.containerAdorner = new ContactAdorner(sidepanel_expand, layer, this.dashboardContainer.Content as DashboardContainer, false, AdornerType.DashboardContainer);
                if (this.dashboardContainer.Content != null)
                {
                    var dashcontent = this.dashboardContainer.Content as DashboardContainer;
                    this.dashboardContainer.Content = null;
                    // Add, edit, copy and delete dashboard commands are routed to MainWindow
                    // handlers while the panel is popped out.
                    dashcontent.CommandBindings.Add(new CommandBinding(DashboardCommands.Add, (Application.Current.MainWindow as MainWindow).AddDashboard));
                    dashcontent.CommandBindings.Add(new CommandBinding(DashboardCommands.EditDashboard, (Application.Current.MainWindow as MainWindow).EditDashboard));
                    dashcontent.CommandBindings.Add(new CommandBinding(DashboardCommands.CopyDashboard, (Application.Current.MainWindow as MainWindow).CopyDashboard));
                    dashcontent.CommandBindings.Add(new CommandBinding(DashboardCommands.DeleteDashboard, (Application.Current.MainWindow as MainWindow).DeleteDashboard));
                    this.dashboardPlaceHolder.Content = dashcontent;
                    // While popped out, the panel hides its own DashboardExpand and
                    // sidepanel_collapse elements and shows its close icon; RemoveAdorners and the
                    // else branch below restore them.
                    dashcontent.DashboardExpand.Visibility = System.Windows.Visibility.Collapsed;
                    dashcontent.CloseIcon.Visibility = System.Windows.Visibility.Visible;
                    dashcontent.sidepanel_collapse.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
            else
            {
                if (this.dashboardPlaceHolder.Content != null)
                {
                    var dashcontent = this.dashboardPlaceHolder.Content as DashboardContainer;
                    this.dashboardPlaceHolder.Content = null;
                    dashcontent.DashboardExpand.Visibility = System.Windows.Visibility.Visible; ;
                    dashcontent.CloseIcon.Visibility = System.Windows.Visibility.Collapsed;
                    dashcontent.sidepanel_collapse.Visibility = System.Windows.Visibility.Visible;
                    dashcontent.BorderThickness = new Thickness(0);
                    this.dashboardContainer.Content = dashcontent;
                    this.containerAdorner.Hide();
                }
            }
            this.DataSouceIcon.IsChecked = false;
            this.WidgetIcon.IsChecked = false;
            this.LinkedReportIcon.IsChecked = false;
        }
        /// <summary>
        /// Docks back every popped-out panel, switches from the collapsed strip to the expanded
        /// container, resizes the design canvas and closes the server explorer.
        /// </summary>
        void Expand_Click(object sender, RoutedEventArgs e)
        {
            RemoveAdorners();
            this.ExpandedContainer.Visibility = Visibility.Visible;          
            if (this.ExpandedContainer.Visibility == Visibility.Visible)
            {
                // The value 210 is stored in _controlContainerSize before SetDesignerSize is
                // called, so the resize uses the new setting.
                mainWindow.DashboardDesigner.DesignCanvas._controlContainerSize = 210;
                mainWindow.DashboardDesigner.DesignCanvas.SetDesignerSize();
            }
            this.CollapsedContainer.Visibility = Visibility.Collapsed;
            // The event is logged only when the server explorer was open and debug logging is
            // enabled; the explorer flag is cleared either way.
            if (mainWindow.ViewModel.IsCheckedExplore && EventLogger.EventLog.IsDebugEnabled)
            {
                EventLogger.LogEvent("Server Explorer is closed by clicking on the Expand button in the controls container", EventLogger.Module.ServerExplorer);
            }
            mainWindow.ViewModel.IsCheckedExplore = false;
        }
        private void AddedControlsContainer_DragEnter(object sender, DragEventArgs e)
        {
            // Collapse the placement indicator of the Window
            if (Application.Current.MainWindow != null)
            {
                (Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignPanel.CollapsePlacementIndicators();
            }
        }

        /// <summary>
        /// Used by EnableEditing to find the report-name label and text box; while it is null,
        /// editing does nothing.
        /// </summary>
        internal Grid ParentGrid { get; set; }

        /// <summary>
        /// Toggles the controls part each time the value changes: if Controls is visible it is
        /// collapsed and the designer's control column is given zero width, otherwise it is shown
        /// and the column sizes to its content.
        /// </summary>
        public static readonly DependencyProperty IsControlsContainerEnabledProperty = DependencyProperty.Register(
            "IsControlsContainerEnabled", typeof(bool), typeof(AddedControlsContainer), new PropertyMetadata(true, (obj, args) =>
            {
                var uc = obj as AddedControlsContainer;
                if (uc != null)
                {
                    // The DashboardDesigner found above this control owns the column to resize; if
                    // none is found, only visibility changes.
                    DashboardDesigner mainWindow = ResizingAdorner.FindParent<DashboardDesigner>(uc);
                    uc.Visibility = Visibility.Visible;
                    if (uc.Controls.Visibility == Visibility.Visible)
                    {
                        uc.Controls.Visibility = Visibility.Collapsed;
                        if (mainWindow != null)
                        {
                            mainWindow.columnControlContainer.Width = new GridLength(00, GridUnitType.Pixel);
                        }
                    }
                    else
                    {
                        uc.Controls.Visibility = Visibility.Visible;
                        uc.ContainerSplitter.Height = 5;
                        if (mainWindow != null)
                        {
                            mainWindow.columnControlContainer.Width = new GridLength(1, GridUnitType.Auto);
                        }
                    }
                    // The whole control is collapsed only when both the controls part and the
                    // reports part are disabled; for example, true then false keeps it visible,
                    // while false and false collapse it.
                    if (!uc.IsControlsContainerEnabled && !uc.IsReportsContainerEnabled)
                    {
                        uc.Visibility = Visibility.Collapsed;
                    }
                }
            }));

        public bool IsControlsContainerEnabled
        {
            get { return (bool)GetValue(IsControlsContainerEnabledProperty); }
            set { SetValue(IsControlsContainerEnabledProperty, value); }
        }

        /// <summary>
        /// When the value changes, this makes the control visible, resets the splitter height to 5,
        /// and then collapses the control again only if both flags are false.
        /// </summary>
        public static readonly DependencyProperty IsReportsContainerEnabledProperty = DependencyProperty.Register(
            "IsReportsContainerEnabled", typeof(bool), typeof(AddedControlsContainer), new PropertyMetadata(true, (obj, args) =>
            {
                var uc = obj as AddedControlsContainer;
                if (uc != null)
                {
                    uc.Visibility = Visibility.Visible;
                    uc.ContainerSplitter.Height = 5;
                    if (!uc.IsControlsContainerEnabled && !uc.IsReportsContainerEnabled)
                    {
                        uc.Visibility = Visibility.Collapsed;
                    }
                }
            }));

        public bool IsReportsContainerEnabled
        {
            get { return (bool)GetValue(IsReportsContainerEnabledProperty); }
            set { SetValue(IsReportsContainerEnabledProperty, value); }
        }

        /// <summary>
        /// Clicking this close icon sets the flag to false, which runs the controls callback above.
        /// </summary>
        void AddedContainerCloseIcon_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            IsControlsContainerEnabled = false;
            var ucParent = ResizingAdorner.FindParent<MainWindow>(this);
        }

        void Btn_CloseUC_Click(object sender, RoutedEventArgs e)
        {
            // Disables the reports part through its dependency property, whose callback decides
            // whether the whole control stays visible.
            IsReportsContainerEnabled = false;
        }

        void Btn_EditReportName_Click(object sender, RoutedEventArgs e)
        {
            EnableEditing();
        }

        /// <summary>
        /// Disables Editing for TextBox
        /// </summary>
        /// <param name="sender"></param>
        private static void DisableEditing(object sender)
        {
            // Works only when sender is a TextBox inside a Grid; it looks up the Label and
            // EditableTextBox elements by name there, shows the label and hides the text box.
            var txtBox = sender as TextBox;
            if (txtBox != null)
            {
                var parent = txtBox.Parent as Grid;

                if (parent != null)
                {
                    var txtBlk = parent.FindName("Label") as TextBlock;
                    var txtBox1 = parent.FindName("EditableTextBox") as TextBox;
                    if (txtBlk != null)
                    {
                        txtBlk.Visibility = System.Windows.Visibility.Visible;
                    }
                    if (txtBox1 != null)
                    {
                        txtBox1.Visibility = System.Windows.Visibility.Collapsed;
                    }
                }
            }
        }


        /// <summary>
        /// Enables editing for the Report name textbox on F2
        /// </summary>
        private void ParentGrid_KeyDown(object sender, KeyEventArgs e)
        {

            // Only F2 starts editing; all other keys are left to other handlers.
            if (e.Key == System.Windows.Input.Key.F2)
                EnableEditing();
        }



        /// <summary>
        /// Enables editing
        /// </summary>
        private void EnableEditing()
        {
            // Hides the Label text block and shows EditableTextBox in ParentGrid; focusing and
            // selecting all its text lets typing replace the whole name at once.
            if (ParentGrid != null)
            {
                var txtBlk = ParentGrid.FindName("Label") as TextBlock;
                var txtBox1 = ParentGrid.FindName("EditableTextBox") as TextBox;
                if (txtBlk != null)
                {
                    txtBlk.Visibility = System.Windows.Visibility.Collapsed;
                }
                if (txtBox1 != null)
                {
                    txtBox1.Visibility = System.Windows.Visibility.Visible;
                    txtBox1.Focus();
                    txtBox1.SelectAll();
                }
            }
        }


        #region IDisposable Members

        /// <summary>
        /// Follows the standard dispose pattern: Dispose(true) does the cleanup, and
        /// SuppressFinalize tells the garbage collector that no finalizer needs to run.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Clearing all bindings on this control detaches it from its binding sources;
                // nothing else is released here.
                System.Windows.Data.BindingOperations.ClearAllBindings(this);
            }
        }
        #endregion
    }

    /// <summary>
    /// Custom Event Args for Container Selection
    /// </summary>
    public class ContainerSelectedEventArgs : EventArgs
    {
        /// <summary>
        /// The container item that was selected, carried to handlers of a container-selection
        /// event.
        /// </summary>
        public ContainerItem SelectedContainer { get; set; }
    }
}
