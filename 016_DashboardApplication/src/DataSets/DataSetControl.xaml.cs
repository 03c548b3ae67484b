/*
 * Drives the field panel of a dashboard control designer. A data source's schema groups arrive
 * through ItemsSource, whose change callback splits them into measure, dimension and
 * expression-field lists, filtered by the kind of widget held in SelectedControl. These lists are
 * shown as flat lists, or as trees when IsCubeData is set. The two search boxes filter cached
 * clones of those lists after a 500 ms debounce, and moving the mouse with the left button held
 * records the selected field in SelectedItem. Right-clicks build a context menu whose entries
 * depend on the widget's ControlType, and the expression buttons open a CalculatedFieldWindow
 * whose aggregator events feed back into this control. Deleting an expression strips it from
 * reports, axis boxes and grid summary rows of every open dashboard before the affected widgets
 * are refreshed.
 */
namespace DashboardApplication.DataSets
{
    #region NameSpaces

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Controls;
    using System.Windows;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Input;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Report;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Base.Filter;
    using Syncfusion.Dashboard.Base.Serialization;
    using Modules;
    using System.Diagnostics.CodeAnalysis;
    using System.Timers;
    using Prism.Events;
    using System.Globalization;
    using DashboardApplication.DataConnection.ViewModel;
    using DashboardApplication.DesignLayout;
    using DataConnection.Views;
    using DataConnection.DataProvider.DataAccess;
    using DashboardApplication.DataConnection.Views;
    using System.Windows.Threading;
    using CustomControls;
    using CustomControls.AlertWindows;
    using DashboardApplication.Commands;
    using DashboardApplication.DashboardControls;
    using DashboardApplication.Localization;
    using DashboardApplication.Views;
    using DesignerLogManager;
    using Modules.Controls;
    using ListBoxItem = System.Windows.Controls.ListBoxItem;

    #endregion
    /// <summary>
    /// Interaction logic for DataSetControl.xaml
    /// </summary>
    public partial class DataSetControl : UserControl, IDisposable
    {
        #region PrivateVariables
        #region DependencyProperty
        /// <summary>
        ///     Identifies the SelectedItem dependency property
        /// </summary>
        internal static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(object), typeof(DataSetControl), new UIPropertyMetadata(null));

        #endregion DependencyProperties

        /// <summary>
        /// An error timer instance
        /// </summary>
        private Timer _errorTimer;
        /// <summary>
        /// service delay timer
        /// </summary>
        private Timer _dimensionErrorTimer;
        /// <summary>
        /// The event aggregator.
        /// </summary>
        private IEventAggregator iEventAggregator;
        /// <summary>
        /// Gets or sets the search wise.
        /// </summary>
        /// <value>The search wise.</value>
        private string _searchWise { get; set; }
        /// <summary>
        /// Gets or sets the calculated field window.
        /// </summary>
        /// <value>The calculated field window.</value>
        private CalculatedFieldWindow CalculatedFieldWindow { get; set; }
        /// <summary>
        /// Gets or sets the expression added subscription.
        /// </summary>
        private SubscriptionToken ExpressionAddSubscription { get; set; }
        /// <summary>
        /// Gets or sets the expression deleted subscription.
        /// </summary>
        private SubscriptionToken ExpressionDeleteSubscription { get; set; }
        /// <summary>
        /// Gets or sets the expression edited subscription.
        /// </summary>
        private SubscriptionToken ExpressionEditSubscription { get; set; }
        /// <summary>
        /// Search box used to filter the field lists
        /// </summary>
        private DashboardApplication.CustomControls.DataSets.CustomSearchBox searchBox = new DashboardApplication.CustomControls.DataSets.CustomSearchBox();
        /// <summary>
        /// The measure fields.
        /// </summary>
        internal List<SchemaInfo> MeasureCollection = new List<SchemaInfo>();
        /// <summary>
        /// The dimension fields.
        /// </summary>
        internal List<SchemaInfo> DimensionCollection = new List<SchemaInfo>();
        /// <summary>
        /// Measure search popup
        /// </summary>
        private DashboardApplication.CustomControls.DataSets.CustomSearchBoxPopup searchPopUp = new
            DashboardApplication.CustomControls.DataSets.CustomSearchBoxPopup();
        /// <summary>
        /// Dimension popup
        /// </summary>
        private DashboardApplication.CustomControls.DataSets.CustomSearchBoxPopup DimensionPopUp = new
            DashboardApplication.CustomControls.DataSets.CustomSearchBoxPopup();
        /// <summary>
        /// serach by wise
        /// </summary>
        private Popup searchByWisePopUp = new Popup();
        // Popup DimensionWisePopUp instance
        private Popup DimensionWisePopUp = new Popup();
        /// <summary>
        /// Gets or sets the main window.
        /// </summary>
        /// <value>The main window.</value>
        private MainWindow _mainWindow = Application.Current.MainWindow as MainWindow;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSetControl"/> class.
        /// </summary>
        /// <param name="eventAggregator">The event aggregator.</param>
        public DataSetControl(IEventAggregator eventAggregator)
        {
            // InitializeComponent creates the named XAML parts: the lists, trees, search boxes,
            // buttons and grid rows. Every following line dereferences them, so this call has to
            // stay first.
            this.InitializeComponent();
            // The aggregator is kept for the expression add, delete and edit events that the
            // calculated-field window publishes. Each window created later is built with this same
            // aggregator, so this control receives its events.
            this.iEventAggregator = eventAggregator;
            // PreviewMouseMove tunnels, so the selection is recorded before the list or tree items
            // handle the move. Lists and trees use separate handlers because ListBox and TreeView
            // expose SelectedItem on different types.
            this.MeasureList.PreviewMouseMove += this.ListBox_MouseMove;
            this.DimensionList.PreviewMouseMove += this.ListBox_MouseMove;
            this.DimensionTree.PreviewMouseMove += this.DimensionTree_PreviewMouseMove;
            this.MeasureTree.PreviewMouseMove += this.DimensionTree_PreviewMouseMove;
            this.ExpressionList.PreviewMouseMove += this.ListBox_MouseMove;
            // Releasing the left button over the measure list clears both its selection and
            // SelectedItem. No other list or tree gets this handler.
            this.MeasureList.MouseLeftButtonUp += this.MeasureList_PreviewMouseLeftButtonUp;
            this.MeasureSearchBox.TextChanged += this.MeasureSearchBox_TextChanged;
            this.MeasureSearchBox.PreviewKeyDown += this.MeasureSearchBox_PreviewKeyDown;
            this.DimensionSearchBox.PreviewKeyDown += this.DimensionSearchBox_PreviewKeyDown;
            // The key handler sits on the whole control and only reacts to the context-menu key
            // pressed on a focused ListBoxItem.
            this.PreviewKeyDown += this.DatasetControl_PreviewKeyDown;
            // The right-button handler is attached to the control itself, not to each list. It
            // finds the clicked list or tree item by walking up from the event's OriginalSource.
            this.PreviewMouseRightButtonDown += this.MeasureList_PreviewMouseRightButtonDown;
            // Each search box has its own TextChanged and Escape handlers. Both lead to a
            // debounced refilter of their own cached collection.
            this.DimensionSearchBox.TextChanged += this.DimensionSearchBox_TextChanged;
            this.Loaded += this.DatasetControl_Loaded;
            // On unload both search boxes are emptied. Through TextChanged this restores the full
            // lists.
            this.Unloaded += this.DataSetControlUC_Unloaded_1;
            // The three expression buttons open or act on a CalculatedFieldWindow stored in a
            // single property, shared by add, edit and delete.
            this.AddExpression.Click += this.AddExpression_Click;
            this.DeleteExpression.Click += this.DeleteExpression_Click;
            this.EditExpression.Click += this.EditExpression_Click;
            // The two popups host the Begins, Contains and Ends options read by the Closed
            // handlers and the debounce timers. With StaysOpen false, a click outside closes a
            // popup, which raises Closed.
            this.searchByWisePopUp.Child = this.searchPopUp;
            this.searchByWisePopUp.Width = 228;
            this.searchByWisePopUp.Placement = PlacementMode.Bottom;
            this.searchByWisePopUp.StaysOpen = false;
            this.DimensionWisePopUp.Child = this.DimensionPopUp;
            this.DimensionWisePopUp.Width = 228;
            this.DimensionWisePopUp.Placement = PlacementMode.Bottom;
            this.DimensionWisePopUp.StaysOpen = false;

            // IsCubeData is a dependency property that defaults to false, so the flat-list branch
            // runs unless the value is already set here. Its change callback switches the views
            // again later, using Collapsed where this constructor uses Hidden; Hidden views still
            // take layout space.
            if (IsCubeData)
            {
                this.DimensionTree.Visibility = Visibility.Visible;
                this.DimensionList.Visibility = Visibility.Hidden;
                this.MeasureTree.Visibility = Visibility.Visible;
                this.MeasureList.Visibility = Visibility.Hidden;
            }
            else
            {
                this.DimensionTree.Visibility = Visibility.Hidden;
                this.DimensionList.Visibility = Visibility.Visible;
                this.MeasureTree.Visibility = Visibility.Hidden;
                this.MeasureList.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// Called when measure list preview mouse right button down.
        /// </summary>
        /// <param name="sender">Specifies the sender.</param>
        /// <param name="e">An MouseButtonEventArgs that contains the event data.</param>
        private void MeasureList_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Finds the nearest ListBoxItem above the clicked element. A hit in a flat list gets a
            // menu; otherwise the nearest TreeViewItem is tried.
            ListBoxItem schemaInfoItem = ResizingAdorner.FindParent<ListBoxItem>(e.OriginalSource as DependencyObject);
            if (sender is DataSetControl)
            {
                if (schemaInfoItem != null)
                {
                    this.SchemaDesignerContextMenu(schemaInfoItem);
                }
                else
                {
                    TreeViewItem schemaInfoReportTreeItem = ResizingAdorner.FindParent<TreeViewItem>(e.OriginalSource as DependencyObject);
                    // Only tree items without child items get a menu. Nodes that group other
                    // fields are skipped, so no menu is assigned to them here.
                    if (schemaInfoReportTreeItem != null && schemaInfoReportTreeItem.Items.Count == 0)
                    {
                        // The menu is assigned while the button press is previewed, so the element
                        // already carries it when WPF opens an element's ContextMenu on button
                        // release.
                        this.SchemaDesignerContextMenu(schemaInfoReportTreeItem);
                    }
                }
            }
        }
        /// <summary>
        /// Called while pressing key in Dataset control preview key down.
        /// </summary>
        /// <param name="sender">Specifies the sender.</param>
        /// <param name="e">An KeyEventArgs that contains the event data.</param>
        private void DatasetControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Key.Apps is the keyboard's context-menu key. Only a focused ListBoxItem gets a menu
            // this way; tree items are not handled by this path.
            if (sender is DataSetControl && e.OriginalSource is ListBoxItem && e.Key == Key.Apps)
            {
                this.SchemaDesignerContextMenu(e.OriginalSource as ListBoxItem);
            }
        }
        /// <summary>
        /// Provides the Schema Designer based datasource right click to provide the CONTEXT MENU.
        /// </summary>
        /// <param name="obj">The object.</param>
        private void SchemaDesignerContextMenu(FrameworkElement obj)
        {
            // Builds a new ContextMenu on every call and replaces the element's previous one, so
            // entries never pile up across clicks. Every entry sends the clicked element as
            // CommandParameter to DashboardCommands.AddToSchemaDesigner; entries differ only in
            // Header, which names the target box of the selected widget type.
            FrameworkElement selectedSchemaElement = obj;
            ContextMenu contextMenu = new ContextMenu();
            MenuItem menuItem = new MenuItem();
            Style menuItemStyle = Application.Current.Resources["LeftContextMenuItemStyle"] as Style;
            Style contextMenuStyle = Application.Current.Resources["LeftContextMenuStyle"] as Style;
            // Both styles come from application resources; a missing key leaves the default look.
            contextMenu.Style = contextMenuStyle;
            //// To get context menu for Data Grid Control.
            if ((this.SelectedControl as DashboardDataControl).ControlType == ControlTypeConstants.EjGrid)
            {
                menuItem.Header = ResourceWrapper.RelationalSchemaDesignerColumnTextColumns;
                menuItem = new MenuItem()
                {
                    CommandParameter = selectedSchemaElement,
                    Header = ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerColumnTextColumns,
                    Command = DashboardCommands.AddToSchemaDesigner,
                    Style = menuItemStyle
                };
                contextMenu.Items.Add(menuItem);
                menuItem = new MenuItem()
                {
                    CommandParameter = selectedSchemaElement,
                    Header = ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerRowTextHiddenColumns,
                    Command = DashboardCommands.AddToSchemaDesigner,
                    Style = menuItemStyle
                };
                contextMenu.Items.Add(menuItem);
            }
            else if ((this.SelectedControl as DashboardDataControl).ControlType == ControlTypeConstants.EjProportionChart || (this.SelectedControl as DashboardDataControl).ControlType == ControlTypeConstants.EjChart)
            {
                // Proportion charts and ordinary charts share the same three targets, in the same
                // order.
                menuItem = new MenuItem()
                {
                    CommandParameter = selectedSchemaElement,
                    Header = ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerColumnTextValues,
                    Command = DashboardCommands.AddToSchemaDesigner,
                    Style = menuItemStyle
                };
                contextMenu.Items.Add(menuItem);
                menuItem = new MenuItem()
                {
                    CommandParameter = selectedSchemaElement,
                    Header = ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerColumnTextColumns,
                    Command = DashboardCommands.AddToSchemaDesigner,
                    Style = menuItemStyle
                };
                contextMenu.Items.Add(menuItem);
                menuItem = new MenuItem()
                {
                    CommandParameter = selectedSchemaElement,
                    Header = ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerCalculationTextSeriesRow,
                    Command = DashboardCommands.AddToSchemaDesigner,
                    Style = menuItemStyle
                };
                contextMenu.Items.Add(menuItem);
            }
            else if ((this.SelectedControl as DashboardDataControl).ControlType == ControlTypeConstants.EjComparisonChart)
            {
                // The comparison chart has four targets and is the only type here offering a
                // secondary value target.
                menuItem = new MenuItem()
                {
                    CommandParameter = selectedSchemaElement,
                    Header = ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.PropertiesWindowChartTypeColumn,
                    Command = DashboardCommands.AddToSchemaDesigner,
                    Style = menuItemStyle
                };
                contextMenu.Items.Add(menuItem);

                menuItem = new MenuItem()
                {
                    CommandParameter = selectedSchemaElement,
                    Header = ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerColumnTextValues,
                    Command = DashboardCommands.AddToSchemaDesigner,
                    Style = menuItemStyle
                };
                contextMenu.Items.Add(menuItem);
                menuItem = new MenuItem()
                {
                    CommandParameter = selectedSchemaElement,
                    Header = ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerSecondaryColumnTextValue,
                    Command = DashboardCommands.AddToSchemaDesigner,
                    Style = menuItemStyle
                };
                contextMenu.Items.Add(menuItem);
                menuItem = new MenuItem()
                {
                    CommandParameter = selectedSchemaElement,
                    Header = ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerCalculationTextSeriesRow,
                    Command = DashboardCommands.AddToSchemaDesigner,
                    Style = menuItemStyle
                };
                contextMenu.Items.Add(menuItem);
            }
            else if ((this.SelectedControl as DashboardDataControl).ControlType == ControlTypeConstants.EjDrillChart)
            {
                // A drill chart offers a values target and a drill-down target.
                menuItem = new MenuItem()
                {
                    CommandParameter = selectedSchemaElement,
                    Header = ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerColumnTextValues,
                    Command = DashboardCommands.AddToSchemaDesigner,
                    Style = menuItemStyle
                };
                contextMenu.Items.Add(menuItem);
                menuItem = new MenuItem()
                {
                    CommandParameter = selectedSchemaElement,
                    Header = ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerRowTextDrilldown,
                    Command = DashboardCommands.AddToSchemaDesigner,
                    Style = menuItemStyle
                };
                contextMenu.Items.Add(menuItem);
            }
            else if ((this.SelectedControl as DashboardDataControl).ControlType == ControlTypeConstants.EjBubbleMap)
            {
                // Bubble maps and choropleth maps share the value and shape id targets; the
                // choropleth adds a calculations target.
                menuItem = new MenuItem()
                {
                    CommandParameter = selectedSchemaElement,
                    Header = ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerColumnTextValue,
                    Command = DashboardCommands.AddToSchemaDesigner,
                    Style = menuItemStyle
                };
                contextMenu.Items.Add(menuItem);
                menuItem = new MenuItem()
                {
                    CommandParameter = selectedSchemaElement,
                    Header = ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerRowTextShapeId,
                    Command = DashboardCommands.AddToSchemaDesigner,
                    Style = menuItemStyle
                };
                contextMenu.Items.Add(menuItem);
            }
            else if ((this.SelectedControl as DashboardDataControl).ControlType == ControlTypeConstants.EjChoroplethMap)
            {
                menuItem = new MenuItem()
                {
                    CommandParameter = selectedSchemaElement,
                    Header = ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerColumnTextValue,
                    Command = DashboardCommands.AddToSchemaDesigner,
                    Style = menuItemStyle
                };
                contextMenu.Items.Add(menuItem);
                menuItem = new MenuItem()
                {
                    CommandParameter = selectedSchemaElement,
                    Header = ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerRowTextShapeId,
                    Command = DashboardCommands.AddToSchemaDesigner,
                    Style = menuItemStyle
                };
                contextMenu.Items.Add(menuItem);
                menuItem = new MenuItem()
                {
                    CommandParameter = selectedSchemaElement,
                    Header = ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerCalculationTextCalculations,
                    Command = DashboardCommands.AddToSchemaDesigner,
                    Style = menuItemStyle
                };
                contextMenu.Items.Add(menuItem);
            }
            else if ((this.SelectedControl as DashboardDataControl).ControlType == ControlTypeConstants.PivotGrid)
            {
                // A pivot grid offers values, rows and columns targets.
                menuItem = new MenuItem()
                {
                    CommandParameter = selectedSchemaElement,
                    Header = ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerCalculationTextValues,
                    Command = DashboardCommands.AddToSchemaDesigner,
                    Style = menuItemStyle
                };
                contextMenu.Items.Add(menuItem);
                menuItem = new MenuItem()
                {
                    CommandParameter = selectedSchemaElement,
                    Header = ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerRowTextRows,
                    Command = DashboardCommands.AddToSchemaDesigner,
                    Style = menuItemStyle
                };
                contextMenu.Items.Add(menuItem);
                menuItem = new MenuItem()
                {
                    CommandParameter = selectedSchemaElement,
                    Header = ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerColumnTextColumns,
                    Command = DashboardCommands.AddToSchemaDesigner,
                    Style = menuItemStyle
                };
                contextMenu.Items.Add(menuItem);
            }
            else if ((this.SelectedControl as DashboardDataControl).ControlType == ControlTypeConstants.EjRangeNavigator)
            {
                menuItem = new MenuItem()
                {
                    CommandParameter = selectedSchemaElement,
                    Header = ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerColumnTextValues,
                    Command = DashboardCommands.AddToSchemaDesigner,
                    Style = menuItemStyle
                };
                contextMenu.Items.Add(menuItem);
                menuItem = new MenuItem()
                {
                    CommandParameter = selectedSchemaElement,
                    Header = ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerRowTextArgument,
                    Command = DashboardCommands.AddToSchemaDesigner,
                    Style = menuItemStyle
                };
                contextMenu.Items.Add(menuItem);
            }
            else if ((this.SelectedControl as DashboardDataControl).ControlType == ControlTypeConstants.EjTreeMap)
            {
                menuItem = new MenuItem()
                {
                    CommandParameter = selectedSchemaElement,
                    Header = ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerColumnTextValues,
                    Command = DashboardCommands.AddToSchemaDesigner,
                    Style = menuItemStyle
                };
                contextMenu.Items.Add(menuItem);
                menuItem = new MenuItem()
                {
                    CommandParameter = selectedSchemaElement,
                    Header = ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerRowTextTreeFlatLevels,
                    Command = DashboardCommands.AddToSchemaDesigner,
                    Style = menuItemStyle
                };
                contextMenu.Items.Add(menuItem);
            }
            else if ((this.SelectedControl as DashboardDataControl).ControlType == ControlTypeConstants.EjCard)
            {
                // A card offers five targets, the most of any built-in type. A gauge reuses its
                // first three.
                menuItem = new MenuItem()
                {
                    CommandParameter = selectedSchemaElement,
                    Header = ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerColumnTextActualValue,
                    Command = DashboardCommands.AddToSchemaDesigner,
                    Style = menuItemStyle
                };
                contextMenu.Items.Add(menuItem);
                menuItem = new MenuItem()
                {
                    CommandParameter = selectedSchemaElement,
                    Header = ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerRowTextTargetValue,
                    Command = DashboardCommands.AddToSchemaDesigner,
                    Style = menuItemStyle
                };
                contextMenu.Items.Add(menuItem);
                menuItem = new MenuItem()
                {
                    CommandParameter = selectedSchemaElement,
                    Header = ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerCalculationTextSeries,
                    Command = DashboardCommands.AddToSchemaDesigner,
                    Style = menuItemStyle
                };
                contextMenu.Items.Add(menuItem);
                menuItem = new MenuItem()
                {
                    CommandParameter = selectedSchemaElement,
                    Header = ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerColumnTextAdditionalValue,
                    Command = DashboardCommands.AddToSchemaDesigner,
                    Style = menuItemStyle
                };
                contextMenu.Items.Add(menuItem);
                menuItem = new MenuItem()
                {
                    CommandParameter = selectedSchemaElement,
                    Header = ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerColumnTextSparklineValue,
                    Command = DashboardCommands.AddToSchemaDesigner,
                    Style = menuItemStyle
                };
                contextMenu.Items.Add(menuItem);
            }
            else if ((this.SelectedControl as DashboardDataControl).ControlType == ControlTypeConstants.EjGauge)
            {
                menuItem = new MenuItem()
                {
                    CommandParameter = selectedSchemaElement,
                    Header = ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerColumnTextActualValue,
                    Command = DashboardCommands.AddToSchemaDesigner,
                    Style = menuItemStyle
                };
                contextMenu.Items.Add(menuItem);
                menuItem = new MenuItem()
                {
                    CommandParameter = selectedSchemaElement,
                    Header = ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerRowTextTargetValue,
                    Command = DashboardCommands.AddToSchemaDesigner,
                    Style = menuItemStyle
                };
                contextMenu.Items.Add(menuItem);
                menuItem = new MenuItem()
                {
                    CommandParameter = selectedSchemaElement,
                    Header = ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerCalculationTextSeries,
                    Command = DashboardCommands.AddToSchemaDesigner,
                    Style = menuItemStyle
                };
                contextMenu.Items.Add(menuItem);
            }
            else if ((this.SelectedControl as DashboardDataControl).ControlType == ControlTypeConstants.EjRangeSlider || (this.SelectedControl as DashboardDataControl).ControlType == ControlTypeConstants.EjDatePicker || (this.SelectedControl as DashboardDataControl).ControlType == ControlTypeConstants.EjCheckBox)
            {
                // Range slider, date picker and check box each accept a single column target.
                menuItem = new MenuItem()
                {
                    CommandParameter = selectedSchemaElement,
                    Header = ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerColumnTextColumn,
                    Command = DashboardCommands.AddToSchemaDesigner,
                    Style = menuItemStyle
                };
                contextMenu.Items.Add(menuItem);
            }
            else if ((this.SelectedControl as DashboardDataControl).ControlType == ControlTypeConstants.EjFilterCombo || (this.SelectedControl as DashboardDataControl).ControlType == ControlTypeConstants.EjListBox)
            {
                // Filter combo and list box offer separate display and value column targets.
                menuItem = new MenuItem()
                {
                    CommandParameter = selectedSchemaElement,
                    Header = ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerColumnTextDisplayColumns,
                    Command = DashboardCommands.AddToSchemaDesigner,
                    Style = menuItemStyle
                };
                contextMenu.Items.Add(menuItem);
                menuItem = new MenuItem()
                {
                    CommandParameter = selectedSchemaElement,
                    Header = ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerColumnTextValueColumns,
                    Command = DashboardCommands.AddToSchemaDesigner,
                    Style = menuItemStyle
                };
                contextMenu.Items.Add(menuItem);
            }
            else if ((this.SelectedControl as DashboardDataControl).ControlType == ControlTypeConstants.Image)
            {
                menuItem = new MenuItem()
                {
                    CommandParameter = selectedSchemaElement,
                    Header = ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerColumnTextColumns,
                    Command = DashboardCommands.AddToSchemaDesigner,
                    Style = menuItemStyle
                };
                contextMenu.Items.Add(menuItem);
            }
            else if ((this.SelectedControl as DashboardDataControl).ControlType == "FilterArea")
            {
                // The filter area is matched against a literal string rather than a
                // ControlTypeConstants member.
                menuItem = new MenuItem()
                {
                    CommandParameter = selectedSchemaElement,
                    Header = ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerRowTextRows,
                    Command = DashboardCommands.AddToSchemaDesigner,
                    Style = menuItemStyle
                };
                contextMenu.Items.Add(menuItem);
            }
            else if ((this.SelectedControl as DashboardDataControl).ControlType.Equals(ControlTypeConstants.CustomWidget))
            {
                // Custom widgets declare their own data fields, found in the main window's
                // CustomWidgets by the control's CustomWidgetKey. The menu gets one entry per
                // field, titled by its DisplayName. A null DataFields list leaves the menu empty.
                List<DataFields> dataFieldsElements = new List<DataFields>();
                dataFieldsElements = (Application.Current.MainWindow as MainWindow).CustomWidgets[(this.SelectedControl as DashboardDataControl).CustomWidgetKey].DataFields;
                if (dataFieldsElements != null)
                {
                    foreach (DataFields dataFieldItem in dataFieldsElements)
                    {
                        menuItem = new MenuItem()
                        {
                            CommandParameter = selectedSchemaElement,
                            Header = ResourceWrapper.SchemaDesignerContextMenuSubtext + dataFieldItem.DisplayName,
                            Command = DashboardCommands.AddToSchemaDesigner,
                            Style = menuItemStyle
                        };
                        contextMenu.Items.Add(menuItem);
                    }
                }
            }
            // The element keeps this menu until the next right-click or context-menu key rebuilds
            // it.
            selectedSchemaElement.ContextMenu = contextMenu;
        }
        /// <summary>
        /// Called while pressing PreviewKeyDown in dimension search box.
        /// </summary>
        /// <param name="sender">Specifies the sender.</param>
        /// <param name="e">An KeyEventArgs that contains the event data.</param>
        private void DimensionSearchBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Escape empties the dimension search text. TextChanged then starts the debounce that
            // restores the whole dimension list 500 ms later. Marking the key handled stops Escape
            // from routing any further.
            if (e.Key.Equals(Key.Escape))
            {
                this.DimensionSearchBox.Text = string.Empty;
                e.Handled = true;
            }
        }
        /// <summary>
        /// Called while pressing PreviewKeyDown in Measure search box.
        /// </summary>
        /// <param name="sender">Specifies the sender.</param>
        /// <param name="e">An KeyEventArgs that contains the event data.</param>
        private void MeasureSearchBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Same as the dimension box. Escape empties the measure search, and the debounced
            // TextChanged restores the full measure list.
            if (e.Key.Equals(Key.Escape))
            {
                this.MeasureSearchBox.Text = string.Empty;
                e.Handled = true;
            }
        }

        #region MouseMove event handler
        /// <summary>
        /// Executes this handler in Dimension Tree Mouse Preview Mouse Move.
        /// </summary>
        /// <param name="sender">Specifies the sender.</param>
        /// <param name="e">An MouseEventArgs that contains the event data.</param>
        private void DimensionTree_PreviewMouseMove(
                    object sender, MouseEventArgs e)
        {
            // Serves both trees. A move with the left button held copies the tree's current
            // selection into SelectedItem. Moves that start on a Thumb, such as a scroll bar
            // thumb, are ignored, so dragging a scroll bar never replaces the recorded field.
            if (e.LeftButton == MouseButtonState.Pressed && !(e.OriginalSource is Thumb))
            {
                TreeView treeView = sender as TreeView;
                if (treeView != null)
                {
                    this.SelectedItem = treeView.SelectedItem;
                }
            }
        }
        /// <summary>
        /// Executes this handler in Measure List Mouse Preview Left Button up.
        /// </summary>
        /// <param name="sender">Specifies the sender.</param>
        /// <param name="e">An MouseButtonEventArgs that contains the event data.</param>
        private void MeasureList_PreviewMouseLeftButtonUp(
            object sender, MouseButtonEventArgs e)
        {
            var measureListBox = sender as ListBox;
            if (measureListBox != null)
            {
                // The chained assignment clears SelectedItem first and then the list's own
                // selection. The next press and drag therefore starts from nothing selected.
                measureListBox.SelectedItem = this.SelectedItem = null;
            }
        }
        #endregion
        /// <summary>
        /// Gets or sets the selected control.
        /// </summary>
        /// <value>The selected control.</value>
        internal FrameworkElement SelectedControl { get; set; }
        /// <summary>
        /// Gets or sets the selected item.
        /// </summary>
        /// <value>The selected item.</value>
        internal object SelectedItem
        {
            // SelectedItem is backed by a dependency property so it can take part in bindings. The
            // drag handlers write it, and the measure list's button-up handler and Dispose clear
            // it.
            get { return (object)this.GetValue(SelectedItemProperty); }
            set { this.SetValue(SelectedItemProperty, value); }
        }

        /// <summary>
        /// Executes this event handler in edit expression in context menu.
        /// </summary>
        /// <param name="sender">Specifes the Sender.</param>
        /// <param name="e">An RoutedEventArgs that contains the event data.</param>
        private void EditExpression_Click(object sender, RoutedEventArgs e)
        {
            MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
            // Only when debug logging is enabled, the selected expression's string form is added
            // to the parameter dictionary and the edit event is logged.
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                EventLogger.ParameterDictionary.Add("Selected Expression", Convert.ToString(this.ExpressionList.SelectedItem, CultureInfo.InvariantCulture));
                EventLogger.LogEvent("Expression edit option is selected", EventLogger.Module.ControlDesign);
            }
            // Without a selection in ExpressionList, nothing happens.
            if (this.ExpressionList.SelectedItem != null)
            {
                SchemaInfo selectedExpressionItem = this.ExpressionList.SelectedItem as SchemaInfo;
                // A new window and view model are built on every edit, replacing whatever window
                // an earlier add, edit or delete left in the property. The event lambdas below
                // read this property when an event fires, so they reach the newest window's view
                // model.
                this.CalculatedFieldWindow = new CalculatedFieldWindow(new CalculatedFieldViewModel(new CalculatedFieldDataProvider(), this.iEventAggregator, new AlertBoxDialogService())) { Owner = mainWindow };

                this.CalculatedFieldWindow.ViewModel.TabContentType = TabContentType.Control;
                // Editing needs the main window's selected data source, which is used as the
                // RdbDictionary key for the connection properties. Without one the method returns
                // before the window is shown.
                if (mainWindow.ViewModel.SelectedDataSource == null)
                {
                    return;
                }

                CalculatedFieldWindow.ViewModel.SetFunctions();

                this.CalculatedFieldWindow.ViewModel.ConnectionProperties = DataSourceWizardViewModel.RdbDictionary[mainWindow.ViewModel.SelectedDataSource];
                this.CalculatedFieldWindow.ViewModel.EnableDeleteButton = true;

                // Each stored token is unsubscribed before a new subscription is made, so repeated
                // clicks do not stack handlers on the shared aggregator events. The edited event
                // goes to the same handler as the added event: both rebuild the field lists and
                // replace the engine's original schema list.
                this.iEventAggregator.GetEvent<ExpressionAddedEvents>().Unsubscribe(this.ExpressionAddSubscription);
                this.ExpressionAddSubscription = this.iEventAggregator.GetEvent<ExpressionAddedEvents>().Subscribe(eventArguments => this.CalculationField_ExpressionColumnAdded(this.CalculatedFieldWindow.ViewModel, eventArguments));

                this.iEventAggregator.GetEvent<ExpressionDeletedEvents>().Unsubscribe(this.ExpressionDeleteSubscription);
                this.ExpressionDeleteSubscription = this.iEventAggregator.GetEvent<ExpressionDeletedEvents>().Subscribe(eventArguments => this.CalculationField_ExpressionColumnDeleted(this.CalculatedFieldWindow.ViewModel, eventArguments));

                this.iEventAggregator.GetEvent<ExpressionEditedEvents>().Unsubscribe(this.ExpressionEditSubscription);
                this.ExpressionEditSubscription = this.iEventAggregator.GetEvent<ExpressionEditedEvents>().Subscribe(eventArguments => this.CalculationField_ExpressionColumnAdded(this.CalculatedFieldWindow.ViewModel, eventArguments));

                // Pre-fills the editor with the expression's display text and caption.
                // SelectedExpressionField, set further down, is what the deleted handler uses to
                // find the expression to remove; AddExpression_Click sets it to null instead.
                this.CalculatedFieldWindow.ViewModel.Model.TextExpression = selectedExpressionItem.Expression.DisplayText;
                this.CalculatedFieldWindow.ViewModel.Model.TextColumnName = selectedExpressionItem.Caption;
                // Non-SSAS sources get row length 25, list length 170, search box length 40 and
                // the Columns header. SSAS sources get 0, 200 and 30 with the Measure header.
                // AddExpression_Click applies the same two sets.
                if (this.CalculatedFieldWindow.ViewModel.ConnectionProperties.DataEngine.ConnectionType != ConnectionProviderType.SSAS)
                {
                    this.CalculatedFieldWindow.ViewModel.RowLength = 25;
                    this.CalculatedFieldWindow.ViewModel.ListLength = 170;
                    this.CalculatedFieldWindow.ViewModel.SearchBoxLength = 40;
                    this.CalculatedFieldWindow.ViewModel.HeaderText = ResourceWrapper.PropertiesWindowHeaderTextColumns;
                }
                else
                {
                    this.CalculatedFieldWindow.ViewModel.RowLength = 0;
                    this.CalculatedFieldWindow.ViewModel.ListLength = 200;
                    this.CalculatedFieldWindow.ViewModel.SearchBoxLength = 30;
                    this.CalculatedFieldWindow.ViewModel.HeaderText = ResourceWrapper.DataSetControlHeaderTextMeasure;
                }

                // Edit mode shows Update and hides OK. Add mode shows OK and hides Update when
                // expression fields already exist.
                this.CalculatedFieldWindow.ViewModel.OkButtonVisibility = Visibility.Collapsed;
                this.CalculatedFieldWindow.ViewModel.UpdateButtonVisibility = Visibility.Visible;

                this.CalculatedFieldWindow.ViewModel.EnableUpdate = true;

                this.CalculatedFieldWindow.ViewModel.SelectedExpression = selectedExpressionItem;
                this.CalculatedFieldWindow.ViewModel.FunctionNameDescriptionGenerator(this.CalculatedFieldWindow);
                this.CalculatedFieldWindow.ViewModel.Model.SelectedExpressionField = selectedExpressionItem.ColumnName;

                (Application.Current.MainWindow as MainWindow).EnableLightBoxEffect = true;
                // ShowDialog blocks until the window closes. The light-box effect switched on just
                // before is turned off by CalculateExpression once an added, edited or deleted
                // event comes back.
                this.CalculatedFieldWindow.ShowDialog();
            }
        }

        /// <summary>
        /// Calculation field expression column deleted.
        /// </summary>
        /// <param name="sender">Specifes the Sender.</param>
        /// <param name="args">An EventArgs that contains the event data.</param>
        private void CalculationField_ExpressionColumnDeleted(object sender, EventArgs args)
        {
            // Runs when the calculated-field window publishes its deleted event. The sender is the
            // current window's view model, read when the event fires.
            var calcFieldViewModel = sender as CalculatedFieldViewModel;
            MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
            // The data source is converted with the invariant culture to get the RdbDictionary
            // key.
            RelationalConnectionProperties connectionProperties = DataSourceWizardViewModel.RdbDictionary[Convert.ToString(mainWindow.ViewModel.SelectedDataSource, CultureInfo.InvariantCulture)];
            // When the view model names a selected expression, it is looked up by ColumnName
            // inside the schema group whose ColumnName is "Expression Fields". It is then removed
            // together with whatever FindAllInnerExpressions returns.
            if (calcFieldViewModel.Model.SelectedExpressionField != null)
            {
                SchemaInfo schema = new SchemaInfo();
                DataSourceWizardViewModel.RdbDictionary[mainWindow.ViewModel.SelectedDataSource].SchemaDetails.ForEach(i =>
                    {
                        if (i.ColumnName == "Expression Fields")
                        {
                            schema = i.SchemaInfoCollection.Find(j => j.ColumnName == calcFieldViewModel.Model.SelectedExpressionField);
                        }
                    });
                // FindAllInnerExpressions returns a list of SchemaInfo to delete and a dialog
                // result. Cancel aborts the whole deletion. None deletes each item with relatedExp
                // false, so a configured item asks for confirmation. Any other result deletes all
                // of them with relatedExp true and no further prompt.
                ExpressionResult relatedExpressionResult = CalculatedFieldWindow.ViewModel.FindAllInnerExpressions(schema);
                if (relatedExpressionResult.Result == MessageBoxResult.Cancel)
                {
                    return;
                }
                if (relatedExpressionResult.Result == MessageBoxResult.None)
                {
                    relatedExpressionResult.SchemaInformation.ForEach(i => DeleteExpressionAction(i, false));
                }
                else
                {
                    relatedExpressionResult.SchemaInformation.ForEach(i => DeleteExpressionAction(i, true));
                }
            }

            // With no expression selected, the editor's name and expression text are blanked
            // instead.
            if (calcFieldViewModel != null && calcFieldViewModel.Model.SelectedExpressionField == null)
            {
                calcFieldViewModel.Model.TextColumnName = string.Empty;
                calcFieldViewModel.Model.TextExpression = string.Empty;
            }
            if (calcFieldViewModel != null)
            {
                // The view model's schema list replaces the engine's OriginalSchemaInfoCollection,
                // item by item through Clone(). The engine's list is cleared first, so it ends up
                // matching the window's list exactly.
                List<SchemaInfo> schemaInfo = new List<SchemaInfo>();
                foreach (SchemaInfo item in calcFieldViewModel.SchemaInfoCollection)
                {
                    schemaInfo.Add(item.Clone() as SchemaInfo);
                }
                connectionProperties.DataEngine.OriginalSchemaInfoCollection.Clear();
                connectionProperties.DataEngine.OriginalSchemaInfoCollection.AddRange(schemaInfo);
            }
            // The connection properties are written back under the same key, and
            // CalculateExpression then clears the light-box effect.
            DataSourceWizardViewModel.RdbDictionary[mainWindow.ViewModel.SelectedDataSource] = connectionProperties;
            CalculateExpression();
        }

        /// <summary>
        /// Executes this event handler in delete expression in context menu.
        /// </summary>
        /// <param name="sender">Specifes the Sender.</param>
        /// <param name="e">An RoutedEventArgs that contains the event data.</param>
        private void DeleteExpression_Click(object sender, RoutedEventArgs e)
        {
            MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                // As in edit, the selected expression is logged only when debug logging is
                // enabled.
                EventLogger.ParameterDictionary.Add("Selected Expression", Convert.ToString(this.ExpressionList.SelectedItem, CultureInfo.InvariantCulture));
                EventLogger.LogEvent("Expression delete option is selected", EventLogger.Module.ControlDesign);
            }
            // With no expression selected there is nothing to delete.
            if (this.ExpressionList.SelectedItem == null)
            {
                return;
            }
            // Unlike add and edit, delete reuses an existing window if there is one. Its view
            // model is prepared to compute related expressions, but the window is never shown
            // here.
            if (CalculatedFieldWindow == null)
            {
                this.CalculatedFieldWindow = new CalculatedFieldWindow(new CalculatedFieldViewModel(new CalculatedFieldDataProvider(), this.iEventAggregator, new AlertBoxDialogService())) { Owner = mainWindow };
            }
            var dataSetControl = ResizingAdorner.FindParent<ControlDesigner>(this);
            this.CalculatedFieldWindow.ViewModel.TabContentType = TabContentType.Control;
            CalculatedFieldWindow.ViewModel.SetFunctions();
            // Connection properties are only assigned when this control sits inside a
            // ControlDesigner. Otherwise the view model keeps whatever connection it already had.
            if (dataSetControl != null)
            {
                CalculatedFieldWindow.ViewModel.SetFunctions();
                this.CalculatedFieldWindow.ViewModel.IsManualSelectionChangeCall = true;
                this.CalculatedFieldWindow.ViewModel.ConnectionProperties = DataSourceWizardViewModel.RdbDictionary[mainWindow.ViewModel.SelectedDataSource];
            }
            // Starts from the selected list item. The result is handled with the same Cancel, None
            // and other split as in CalculationField_ExpressionColumnDeleted.
            ExpressionResult relatedExpressionResult = CalculatedFieldWindow.ViewModel.FindAllInnerExpressions(this.ExpressionList.SelectedItem as SchemaInfo);
            if (relatedExpressionResult.Result == MessageBoxResult.Cancel)
            {
                return;
            }
            if (relatedExpressionResult.Result == MessageBoxResult.None)
            {
                relatedExpressionResult.SchemaInformation.ForEach(i => DeleteExpressionAction(i, false));
            }
            else
            {
                relatedExpressionResult.SchemaInformation.ForEach(i => DeleteExpressionAction(i, true));

            }
        }
        /// <summary>
        /// Deletes the expression action.
        /// </summary>
        /// <param name="schema">The schema.</param>
        /// <param name="relatedExp">if set to <c>true</c> [related exp].</param>
        internal void DeleteExpressionAction(SchemaInfo schema, bool relatedExp)
        {
            // Removes one expression from the selected data source and from every place that uses
            // it. When relatedExp is false and the expression is in use on the current dashboard,
            // the user is asked first.
            MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
            RelationalConnectionProperties connectionProperties = DataSourceWizardViewModel.RdbDictionary[Convert.ToString(mainWindow.ViewModel.SelectedDataSource, CultureInfo.InvariantCulture)];
            var dataSetControl = ResizingAdorner.FindParent<ControlDesigner>(this);
            // A null schema skips all removal, but the bookkeeping at the end of the method still
            // runs. That bookkeeping re-reads the expression names and flags the data source as
            // changed.
            if (schema != null)
            {
                // First, in every report of the data source, elements ranked by this expression
                // lose their Top N setting. This covers columns, rows, calculations and Top N
                // filter elements. The match compares TopMeasureName from its sixth character
                // onward with the schema's UniqueColumnName. IsFilter stays true only when the
                // element still holds filter values.
                foreach (RelationalReport items in connectionProperties.Reports)
                {
                    items.ColumnElements.Concat(items.RowElements.Concat(items.Calculations.Concat(items.TopNFilterElements))).Where(e => e.IsTop == true && e.TopMeasureName.Substring(5) == schema.UniqueColumnName).ForEach(i =>
                    {
                        i.TopMeasureName = null;
                        i.IsTop = false;
                        i.TopCount = 0;
                        i.IsFilter = i.FilterValues.Count > 0 ? true : false;
                    });

                }

                // FindConfiguredColumn reports whether a widget on the current dashboard places
                // the expression as a row, column or calculation. Only then is the Yes/No alert
                // shown, unless relatedExp is already true.
                if (FindConfiguredColumn(schema))
                {
                    if (relatedExp == true || AlertBox.Show(ResourceWrapper.ExpressionEditorConfiguredControlDeleteAlertMessage, MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None) == MessageBoxResult.Yes)
                    {
                        if (schema != null)
                        {
                            DataDesignView dataDesignView = ResizingAdorner.FindParent<DataDesignView>(this);
                            // Removes the expression from the "Expression Fields" group by Key.
                            // Before that, the active report's Top N filter elements ranked by it
                            // are reset and dropped; the loop runs over a copy because
                            // TopNFilterElements is modified inside it.
                            connectionProperties.SchemaDetails.ForEach(i =>
                                {
                                    if (i.ColumnName == "Expression Fields")
                                    {
                                        SchemaInfo selectedExpressions = i.SchemaInfoCollection.Find(j => j.Key == schema.Key);
                                        foreach (SchemaInfo item in new List<SchemaInfo>(this._mainWindow.DashboardDesigner.CurrentDashboardReport.ActiveReport.TopNFilterElements))
                                        {
                                            if (item.TopMeasureName == selectedExpressions.UniqueColumnName)
                                            {
                                                item.DisplaySeries = DisplayFormat.values;
                                                item.FilterExpression = string.Empty;
                                                this._mainWindow.DashboardDesigner.CurrentDashboardReport.ActiveReport.TopNFilterElements.Remove(item);
                                                item.IsFilter = false;
                                                if (item.FilterValues != null)
                                                    item.FilterValues.Clear();
                                                item.RelativeDateItems.Clear();
                                                item.IsRelativeDateFilterApplied = false;
                                                item.FilterValues.Clear();
                                                item.FilterInfo = null;
                                                item.IsSelectAllForAllowFilter = false;
                                                item.IsTop = false;

                                                item.TopMeasureName = null;
                                                item.TopCount = 0;
                                                item.HasCondition = false;
                                            }
                                        }
                                        i.SchemaInfoCollection.Remove(selectedExpressions);
                                    }
                                });
                            if (mainWindow.DashboardDesigner.DataDesignView != null && mainWindow.DashboardDesigner.DataDesignView.ViewModel != null)
                            {
                                // The data design view keeps its own schema list, matched here by
                                // ColumnName rather than Key. It is updated separately, and only
                                // when the view and its view model exist.
                                mainWindow.DashboardDesigner.DataDesignView.ViewModel.SchemaInfoCollectionDetails.ForEach(i =>
                                {
                                    if (i.ColumnName == "Expression Fields")
                                    {
                                        SchemaInfo selectedExpressions = i.SchemaInfoCollection.Find(j => j.ColumnName == schema.ColumnName);
                                        i.SchemaInfoCollection.Remove(selectedExpressions);
                                    }
                                });
                            }
                            mainWindow.EnableLightBoxEffect = false;
                            // Setting null first forces the ItemsSource change callback to run.
                            // Assigning the same list reference again would equal the current
                            // value, WPF would raise no change, and the field lists would keep
                            // showing the deleted expression.
                            this.ItemsSource = null;
                            this.ItemsSource = connectionProperties.SchemaDetails;
                            // UpdateExpressionColumn carries the removal into the reports of every
                            // open dashboard and the global filter report.
                            this.UpdateExpressionColumn(schema);
                        }
                        // If a window exists, IsManualSelectionChangeCall is set on its view model
                        // after the removal.
                        if (CalculatedFieldWindow != null)
                        {
                            this.CalculatedFieldWindow.ViewModel.IsManualSelectionChangeCall = true;
                        }
                    }
                    else
                    {
                        // Declining the alert returns here, before the bookkeeping at the end.
                        // Nothing is removed and the data source is not flagged.
                        return;
                    }
                }
                else
                {
                    // The expression is not configured on the current dashboard, so it is removed
                    // from the schema group and the data design view without asking. The later
                    // steps still run: the ItemsSource reset and UpdateExpressionColumn across all
                    // dashboards.
                    if (schema != null)
                    {
                        DataDesignView dataDesignView = ResizingAdorner.FindParent<DataDesignView>(this);
                        connectionProperties.SchemaDetails.ForEach(i =>
                        {
                            if (i.ColumnName == "Expression Fields")
                            {
                                SchemaInfo selectedExpressions = i.SchemaInfoCollection.Find(j => j.Key == schema.Key);
                                i.SchemaInfoCollection.Remove(selectedExpressions);
                            }
                        });
                        if (mainWindow.DashboardDesigner.DataDesignView != null && mainWindow.DashboardDesigner.DataDesignView.ViewModel != null)
                        {
                            mainWindow.DashboardDesigner.DataDesignView.ViewModel.SchemaInfoCollectionDetails.ForEach(i =>
                            {
                                if (i.ColumnName == "Expression Fields")
                                {
                                    SchemaInfo selectedExpressions = i.SchemaInfoCollection.Find(j => j.ColumnName == schema.ColumnName);
                                    i.SchemaInfoCollection.Remove(selectedExpressions);
                                }
                            });
                        }
                    }
                    // Same null-then-set reset as above, forcing the lists to rebuild from the
                    // dictionary's schema details.
                    this.ItemsSource = null;
                    this.ItemsSource = DataSourceWizardViewModel.RdbDictionary[Convert.ToString(mainWindow.ViewModel.SelectedDataSource, CultureInfo.InvariantCulture)].SchemaDetails;
                    this.UpdateExpressionColumn(schema);
                }
            }
            // Rebuilds the names of the remaining expressions from the group whose Key is
            // "[Expression].[Fields]". When a window exists, the names are handed to it.
            Collection<string> addedExpressionColumns = new Collection<string>();
            SchemaInfo calculationField = DataSourceWizardViewModel.RdbDictionary[Convert.ToString(mainWindow.ViewModel.SelectedDataSource, CultureInfo.InvariantCulture)].SchemaDetails.Find(i => i.Key == "[Expression].[Fields]");
            if (calculationField != null)
            {
                calculationField.SchemaInfoCollection.ForEach(i => addedExpressionColumns.Add(i.ColumnName));
            }
            if (CalculatedFieldWindow != null)
                this.CalculatedFieldWindow.ViewModel.ExpressionFields = addedExpressionColumns;
            // Flags the data source in UpdateExpressionChanges. Add is used only for a key not yet
            // present; the indexer overwrites an existing entry.
            if (!mainWindow.UpdateExpressionChanges.Keys.Contains(mainWindow.ViewModel.SelectedDataSource))
            {
                mainWindow.UpdateExpressionChanges.Add(mainWindow.ViewModel.SelectedDataSource, true);
            }
            else
            {
                mainWindow.UpdateExpressionChanges[mainWindow.ViewModel.SelectedDataSource] = true;
            }
        }

        /// <summary>
        /// Finds the configured column.
        /// </summary>
        /// <param name="schema">The schema.</param>
        /// <returns>
        /// Returns true / false.
        /// </returns>
        private static bool FindConfiguredColumn(SchemaInfo schema)
        {
            // A null schema counts as not configured.
            if (schema == null)
            {
                return false;
            }

            // Checks each control added to the current dashboard that has a data engine. Its
            // report is found by the name in the control's Tag, and the first row, column or
            // calculation with the same Key returns true. Summary and custom-widget elements are
            // not examined here, unlike in FindIsConfigured.
            MainWindow main = Application.Current.MainWindow as MainWindow;
            foreach (var item in main.DashboardDesigner.CurrentDashboardReport.AddedControls.Values)
            {
                var dataItemControl = item as IDashboardDataItem;
                if (dataItemControl != null && dataItemControl.DataEngine != null)
                {
                    RelationalReport reports = dataItemControl.CurrentDashboardReport.Reports.FindReportByName(item.Tag.ToString());

                    if (reports != null)
                    {
                        if (reports.RowElements.Any(i => i.Key.Equals(schema.Key)))
                        {
                            return true;
                        }
                        if (reports.ColumnElements.Any(i => i.Key.Equals(schema.Key)))
                        {
                            return true;
                        }
                        if (reports.Calculations.Any(i => i.Key.Equals(schema.Key)))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Changes the configured data source.
        /// </summary>
        /// <param name="schema">The schema.</param>
        /// <param name="relationalReport">The relational report.</param>
        private void ChangeModifiedDataSource(DashboardReport CurrentDashboardReport, SchemaInfo schema, RelationalReport relationalReport)
        {
            // Removes the schema's Key from three places: the dashboard's active report, the
            // widget's own report and the enclosing designer's axis boxes. remove records whether
            // anything was found. datasetDesigner is used without a null check further down, so
            // this must run while the control is inside a ControlDesigner.
            ControlDesigner datasetDesigner = ResizingAdorner.FindParent<ControlDesigner>(this);

            SchemaInfo schemaInfo = new SchemaInfo();
            bool remove = false;
            // Each block has the same shape: test with Any, take the first match, then RemoveAll
            // by that match's Key, which also drops any duplicates with the same Key.
            if (CurrentDashboardReport.ActiveReport.ColumnElements.Any(item => item.Key == schema.Key))
            {
                schemaInfo = CurrentDashboardReport.ActiveReport.ColumnElements.First(i => i.Key == schema.Key);

                if (schemaInfo != null)
                {
                    CurrentDashboardReport.ActiveReport.ColumnElements.RemoveAll(s => s.Key == schemaInfo.Key);
                }

                remove = true;
            }

            if (CurrentDashboardReport.ActiveReport.RowElements.Any(item => item.Key == schema.Key))
            {
                schemaInfo = CurrentDashboardReport.ActiveReport.RowElements.First(i => i.Key == schema.Key);

                if (schemaInfo != null)
                {
                    CurrentDashboardReport.ActiveReport.RowElements.RemoveAll(s => s.Key == schemaInfo.Key);
                }

                remove = true;
            }

            if (CurrentDashboardReport.ActiveReport.Calculations.Any(item => item.Key == schema.Key))
            {
                schemaInfo = CurrentDashboardReport.ActiveReport.Calculations.First(i => i.Key == schema.Key);

                if (schemaInfo != null)
                {
                    CurrentDashboardReport.ActiveReport.Calculations.RemoveAll(s => s.Key == schemaInfo.Key);
                }

                remove = true;
            }

            // For the active report, only the first KPI whose actual or target column uses the key
            // is removed.
            if (CurrentDashboardReport.ActiveReport.KpiElements.Any(item => item.KpiInfo.ActualColumn.Key == schema.Key || item.KpiInfo.TargetColumn.Key == schema.Key))
            {
                schemaInfo = CurrentDashboardReport.ActiveReport.KpiElements.First(i => i.KpiInfo.TargetColumn.Key == schema.Key || i.KpiInfo.ActualColumn.Key == schema.Key);

                if (schemaInfo != null)
                {
                    CurrentDashboardReport.ActiveReport.KpiElements.Remove(schemaInfo);
                }

                remove = true;
            }

            /* Report values */
            if (relationalReport.ColumnElements.Any(item => item.Key == schema.Key))
            {
                schemaInfo = relationalReport.ColumnElements.First(i => i.Key == schema.Key);

                if (schemaInfo != null)
                {
                    relationalReport.ColumnElements.RemoveAll(s => s.Key == schemaInfo.Key);
                }

                remove = true;
            }

            if (relationalReport.RowElements.Any(item => item.Key == schema.Key))
            {
                schemaInfo = relationalReport.RowElements.First(i => i.Key == schema.Key);

                if (schemaInfo != null)
                {
                    relationalReport.RowElements.RemoveAll(s => s.Key == schemaInfo.Key);
                }

                remove = true;
            }

            if (relationalReport.Calculations.Any(item => item.Key == schema.Key))
            {
                schemaInfo = relationalReport.Calculations.First(i => i.Key == schema.Key);

                if (schemaInfo != null)
                {
                    relationalReport.Calculations.RemoveAll(s => s.Key == schemaInfo.Key);
                }

                remove = true;
            }

            /* kpi revert */
            if (relationalReport.KpiElements.Any(item => item.KpiInfo.ActualColumn.Key == schema.Key || item.KpiInfo.TargetColumn.Key == schema.Key))
            {
                // For the widget report, every KPI whose actual or target column uses the key is
                // collected first and removed afterwards. Removing while enumerating KpiElements
                // would throw.
                List<SchemaInfo> schemaInfos = new List<SchemaInfo>();
                foreach (SchemaInfo item in relationalReport.KpiElements)
                {
                    if (item.KpiInfo.ActualColumn.Key == schema.Key || item.KpiInfo.TargetColumn.Key == schema.Key)
                    {
                        schemaInfos.Add(item);
                    }
                }

                foreach (SchemaInfo item in schemaInfos)
                {
                    relationalReport.KpiElements.Remove(item);
                }

                remove = true;
            }

            // Presence is tested on the active report's SummaryElements. The items then removed
            // are the matching ones in relationalReport.SummaryElements, gathered first for the
            // same enumeration reason.
            if (CurrentDashboardReport.ActiveReport.SummaryElements != null && CurrentDashboardReport.ActiveReport.SummaryElements.Any(item => item.Key == schema.Key))
            {
                List<SchemaInfo> schemaInfos = new List<SchemaInfo>();
                foreach (SchemaInfo item in relationalReport.SummaryElements)
                {
                    if (item.Key == schema.Key)
                    {
                        schemaInfos.Add(item);
                    }
                }

                foreach (SchemaInfo item in schemaInfos)
                {
                    relationalReport.SummaryElements.Remove(item);
                }

                remove = true;
            }

            /* PropertiesWindow field values */
            if (datasetDesigner.RelationalSchemaDesigner.ColumnAxisBox.SchemaInfos.Any(item => item.Key == schema.Key))
            {
                schemaInfo = datasetDesigner.RelationalSchemaDesigner.ColumnAxisBox.SchemaInfos.First(i => i.Key == schema.Key);

                if (schemaInfo != null)
                {
                    for (int i = datasetDesigner.RelationalSchemaDesigner.ColumnAxisBox.SchemaInfos.Count; i > 0; i--)
                    {
                        if (datasetDesigner.RelationalSchemaDesigner.ColumnAxisBox.SchemaInfos[i - 1].Key == schemaInfo.Key)
                        {
                            datasetDesigner.RelationalSchemaDesigner.ColumnAxisBox.SchemaInfos.RemoveAt(i - 1);
                        }
                        remove = true;
                    }
                }
            }

            // Same backward sweep for the secondary column box.
            if (datasetDesigner.RelationalSchemaDesigner.SecondaryColumnAxisBox.SchemaInfos.Any(item => item.Key == schema.Key))
            {
                schemaInfo = datasetDesigner.RelationalSchemaDesigner.SecondaryColumnAxisBox.SchemaInfos.First(i => i.Key == schema.Key);

                if (schemaInfo != null)
                {
                    for (int i = datasetDesigner.RelationalSchemaDesigner.SecondaryColumnAxisBox.SchemaInfos.Count; i > 0; i--)
                    {
                        if (datasetDesigner.RelationalSchemaDesigner.SecondaryColumnAxisBox.SchemaInfos[i - 1].Key == schemaInfo.Key)
                        {
                            datasetDesigner.RelationalSchemaDesigner.SecondaryColumnAxisBox.SchemaInfos.RemoveAt(i - 1);
                        }
                        remove = true;
                    }
                }
            }

            // Same backward sweep for the sparkline box.
            if (datasetDesigner.RelationalSchemaDesigner.SparklineAxisBox.SchemaInfos.Any(item => item.Key == schema.Key))
            {
                schemaInfo = datasetDesigner.RelationalSchemaDesigner.SparklineAxisBox.SchemaInfos.First(i => i.Key == schema.Key);

                if (schemaInfo != null)
                {
                    for (int i = datasetDesigner.RelationalSchemaDesigner.SparklineAxisBox.SchemaInfos.Count; i > 0; i--)
                    {
                        if (datasetDesigner.RelationalSchemaDesigner.SparklineAxisBox.SchemaInfos[i - 1].Key == schemaInfo.Key)
                        {
                            datasetDesigner.RelationalSchemaDesigner.SparklineAxisBox.SchemaInfos.RemoveAt(i - 1);
                        }
                        remove = true;
                    }
                }
            }

            // Same backward sweep for the row box.
            if (datasetDesigner.RelationalSchemaDesigner.RowAxisBox.SchemaInfos.Any(item => item.Key == schema.Key))
            {
                schemaInfo = datasetDesigner.RelationalSchemaDesigner.RowAxisBox.SchemaInfos.First(i => i.Key == schema.Key);

                if (schemaInfo != null)
                {
                    for (int i = datasetDesigner.RelationalSchemaDesigner.RowAxisBox.SchemaInfos.Count; i > 0; i--)
                    {
                        if (datasetDesigner.RelationalSchemaDesigner.RowAxisBox.SchemaInfos[i - 1].Key == schemaInfo.Key)
                        {
                            datasetDesigner.RelationalSchemaDesigner.RowAxisBox.SchemaInfos.RemoveAt(i - 1);
                        }
                        remove = true;
                    }
                }
            }

            // Same backward sweep for the calculation box.
            if (datasetDesigner.RelationalSchemaDesigner.CalculationAxisBox.SchemaInfos.Any(item => item.Key == schema.Key))
            {
                schemaInfo = datasetDesigner.RelationalSchemaDesigner.CalculationAxisBox.SchemaInfos.First(i => i.Key == schema.Key);

                if (schemaInfo != null)
                {
                    for (int i = datasetDesigner.RelationalSchemaDesigner.CalculationAxisBox.SchemaInfos.Count; i > 0; i--)
                    {
                        if (datasetDesigner.RelationalSchemaDesigner.CalculationAxisBox.SchemaInfos[i - 1].Key == schemaInfo.Key)
                        {
                            datasetDesigner.RelationalSchemaDesigner.CalculationAxisBox.SchemaInfos.RemoveAt(i - 1);
                        }
                        remove = true;
                    }
                }
            }

            // Only when something was removed is the container whose Name equals the report name
            // refreshed. Its Control's Content must be a DashboardDataControl.
            if (remove)
            {
                foreach (var canvasControl in _mainWindow.DashboardDesigner.DesignCanvas.Children)
                {
                    var controlContainer = canvasControl as DashboardControlsContainer;
                    if (controlContainer != null && controlContainer.Name.Equals(relationalReport.ReportName))
                    {
                        (controlContainer.Control.Content as DashboardDataControl).Refresh();
                    }
                }
            }

        }

        /// <summary>
        /// Updates the expression column.
        /// </summary>
        /// <param name="schema">The schema.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void UpdateExpressionColumn(SchemaInfo schema)
        {
            // Applies the removal to the current report of every dashboard designer in the main
            // window's collection. The global filter report follows only when it exists and holds
            // at least one filter item. Finally the active designer is flagged through
            // IsExpressionUpdated.
            foreach (var item in ((Application.Current.MainWindow as MainWindow).DashboardDesignerCollection))
            {
                UpdateExpressionForEachDashboardReport(schema, item.CurrentDashboardReport);
            }

            if (_mainWindow.GlobalFilterDashboardReport != null && _mainWindow.GlobalFilterDashboardReport.FilterLayout != null && _mainWindow.GlobalFilterDashboardReport.FilterLayout.FilterItems.Count > 0)
            {
                UpdateExpressionForEachDashboardReport(schema, _mainWindow.GlobalFilterDashboardReport);
            }

            (Application.Current.MainWindow as MainWindow).DashboardDesigner.IsExpressionUpdated = true;
        }

        /// <summary>
        /// Walks one dashboard report's widgets: those outside the filter area, plus the filter
        /// area itself. For each data widget whose report uses the schema, or whose report
        /// RemoveFiltersOrColumnInReport changes, it removes the schema, asks the engine to
        /// recompute active columns and re-raises the report notifications.
        /// </summary>
        private void UpdateExpressionForEachDashboardReport(SchemaInfo schema, DashboardReport currentDashboardReport)
        {
            //Revert already configured column after removing filters for Expression bool
            foreach (var item in currentDashboardReport.WidgetCollection.Values.Where(i => !((i as DashboardControl).IsInFilterArea) || (i as DashboardControl) is DashboardFilterArea))
            {
                var dataItemControl = item as IDashboardDataItem;
                if (dataItemControl != null && dataItemControl.DataEngine != null)
                {
                    // The widget's report is found by the name stored in its Tag.
                    RelationalReport relationalReport = null;
                    relationalReport = dataItemControl.CurrentDashboardReport.Reports.FindReportByName(item.Tag.ToString());
                    // The || short-circuits, so RemoveFiltersOrColumnInReport only runs for
                    // reports where FindIsConfigured finds no element with the schema's Key.
                    if (FindIsConfigured(relationalReport, schema.Key) || DashboardDesigner.RemoveFiltersOrColumnInReport(relationalReport, schema))
                    {
                        dataItemControl.CurrentDashboardReport.NotifyOnReportChanged();
                        // For a grid, the summary row bound to the removed column goes too, along
                        // with every summary element whose UniqueColumnName starts with that
                        // column's name. With a column named Sales, both Sales and SalesTotal
                        // would match. This has to come before ChangeModifiedDataSource, which
                        // takes the column out of ColumnElements and would make this lookup find
                        // nothing.
                        DashboardEjGrid dashboardEjGrid = item as DashboardEjGrid;
                        if (dashboardEjGrid != null)
                        {
                            if (dashboardEjGrid.SummaryRows != null)
                            {
                                if (dashboardEjGrid.SummaryRows.Count > 0)
                                {
                                    SchemaInfo column = relationalReport.ColumnElements.Where(i => i.Key == schema.Key).FirstOrDefault();
                                    if (column != null)
                                    {
                                        SummaryRow summaryRow = dashboardEjGrid.SummaryRows.Where(i => i.UniqueColumnName == column.UniqueColumnName).FirstOrDefault();
                                        if (summaryRow != null)
                                        {
                                            if (relationalReport.SummaryElements != null)
                                            {
                                                if (relationalReport.SummaryElements.Any(i => i.UniqueColumnName.StartsWith(column.UniqueColumnName)))
                                                {
                                                    // Matching summary elements are collected first and
                                                    // removed afterwards, so SummaryElements is never
                                                    // changed while it is being enumerated.
                                                    List<SchemaInfo> schemaInfos = new List<SchemaInfo>();
                                                    foreach (SchemaInfo item1 in relationalReport.SummaryElements)
                                                    {
                                                        if (item1.UniqueColumnName.StartsWith(column.UniqueColumnName))
                                                        {
                                                            schemaInfos.Add(item1);
                                                        }
                                                    }
                                                    foreach (SchemaInfo item2 in schemaInfos)
                                                    {
                                                        relationalReport.SummaryElements.Remove(item2);
                                                    }
                                                }
                                            }
                                            dashboardEjGrid.SummaryRows.Remove(summaryRow);
                                        }
                                    }
                                }
                            }
                        }

                        ChangeModifiedDataSource(dataItemControl.CurrentDashboardReport, schema, relationalReport);
                        if (_mainWindow.DashboardDesigner != null)
                        {
                            // engineEventArg starts with only CurrentReportName set. If the engine
                            // throws while recomputing, the exception is logged with the generated
                            // query text and shown in an alert. The preset argument is then still
                            // passed to OnActiveColumnsChanged.
                            EngineChangedEventArgs engineEventArg = new EngineChangedEventArgs();
                            engineEventArg.CurrentReportName = item.Name;
                            try
                            {
                                engineEventArg = dataItemControl.DataEngine.NotifyOnActiveColumnsChanged(dataItemControl.CurrentDashboardReport.ActiveReport, schema);
                            }
                            catch (Exception exception)
                            {
                                ExceptionLog.WriteExceptionLog(exception, dataItemControl.DataEngine.ServerModeDataProvider.GeneratedQueryText);
                                AlertBox.Show(exception, MessageBoxImage.Error);
                            }
                            dataItemControl.CurrentDashboardReport.OnActiveColumnsChanged(engineEventArg);
                            // SetActiveReport is called again only when the widget's report is
                            // already the active one, so no other widget's report becomes active
                            // here.
                            if (dataItemControl.CurrentDashboardReport.ActiveReport.ReportName.Equals(item.Tag.ToString()))
                            {
                                dataItemControl.CurrentDashboardReport.SetActiveReport(item.Tag.ToString());
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds the  configured column.
        /// </summary>
        /// <param name="relationalReport">The relational report.</param>
        /// <param name="caption">The caption.</param>
        /// <returns>
        /// Returns true/false.
        /// </returns>
        private static bool FindIsConfigured(RelationalReport relationalReport, string caption)
        {
            // caption is compared with each element's Key. Column, row and calculation elements
            // are checked, then summary elements when the list is not null, then every custom
            // widget element group. The first match returns true; no match returns false.
            if (relationalReport.ColumnElements.Any(i => i.Key.Equals(caption)))
            {
                return true;
            }

            if (relationalReport.RowElements.Any(i => i.Key.Equals(caption)))
            {
                return true;
            }

            if (relationalReport.Calculations.Any(i => i.Key.Equals(caption)))
            {
                return true;
            }

            if (relationalReport.SummaryElements != null && relationalReport.SummaryElements.Any(i => i.Key.Equals(caption)))
            {
                return true;
            }
            foreach (CustomWidgetElements item in relationalReport.CustomWidgetElements)
            {
                if (item.CustomElements.Any(i => i.Key.Equals(caption)))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Updates the expression column.
        /// </summary>
        private void UpdateExpressionColumn()
        {
            // Re-activates each added control's report by its Tag and raises the report-changed
            // notification. It then asks the designer to recompute the active columns with a null
            // schema.
            MainWindow main = Application.Current.MainWindow as MainWindow;
            foreach (var item in main.DashboardDesigner.CurrentDashboardReport.AddedControls.Values)
            {
                var dataItemControl = item as IDashboardDataItem;
                if (dataItemControl != null && dataItemControl.CurrentDashboardReport != null)
                {
                    dataItemControl.CurrentDashboardReport.Reports.FindReportByName(item.Tag.ToString());
                    dataItemControl.CurrentDashboardReport.SetActiveReport(item.Tag.ToString());
                    dataItemControl.CurrentDashboardReport.NotifyOnReportChanged();
                    if (_mainWindow.DashboardDesigner != null)
                    {
                        this._mainWindow.DashboardDesigner.NotifyActiveColumnChanged(dataItemControl.DataEngine, dataItemControl.CurrentDashboardReport, null);
                    }
                }
            }
        }

        /// <summary>
        /// Executes this event handler in add expression in context menu.
        /// </summary>
        /// <param name="sender">Specifes the sender</param>
        /// <param name="e">An RoutedEventArgs that contains the data event.</param>
        private void AddExpression_Click(object sender, RoutedEventArgs e)
        {
            // Always builds a new window and view model for adding. The connection key is the item
            // selected in the enclosing ControlDesigner's DataSourceList, not the main window's
            // SelectedDataSource that edit and delete use. The reads after the if expect
            // ConnectionProperties to be set.
            MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
            this.CalculatedFieldWindow = new CalculatedFieldWindow(new CalculatedFieldViewModel(new CalculatedFieldDataProvider(), this.iEventAggregator, new AlertBoxDialogService())) { Owner = mainWindow };
            var dataSetControl = ResizingAdorner.FindParent<ControlDesigner>(this);

            this.CalculatedFieldWindow.ViewModel.TabContentType = TabContentType.Control;

            CalculatedFieldWindow.ViewModel.SetFunctions();
            if (dataSetControl != null)
            {
                this.CalculatedFieldWindow.ViewModel.ConnectionProperties = DataSourceWizardViewModel.RdbDictionary[dataSetControl.DataSourceList.SelectedItem.ToString()];
            }
            // SqlServer sources give the engine's ConnectionString as the temporary connection
            // string; all other types give InternalConnectionString. SetTempConnectionType further
            // down receives InternalConnectionString in either case.
            if (CalculatedFieldWindow.ViewModel.ConnectionProperties.DataEngine.ConnectionType != ConnectionProviderType.SqlServer)
            {
                this.CalculatedFieldWindow.ViewModel.TempConnectionString =
                    CalculatedFieldWindow.ViewModel.ConnectionProperties.DataEngine.InternalConnectionString;
            }
            else
            {
                this.CalculatedFieldWindow.ViewModel.TempConnectionString =
                    CalculatedFieldWindow.ViewModel.ConnectionProperties.DataEngine.ConnectionString;
            }

            if (CalculatedFieldWindow.ViewModel.ConnectionProperties.DataEngine.ConnectionType !=
                ConnectionProviderType.SSAS)
            {
                this.CalculatedFieldWindow.ViewModel.RowLength = 25;
                this.CalculatedFieldWindow.ViewModel.ListLength = 170;
                this.CalculatedFieldWindow.ViewModel.SearchBoxLength = 40;
                this.CalculatedFieldWindow.ViewModel.HeaderText = ResourceWrapper.PropertiesWindowHeaderTextColumns;
            }
            else
            {
                this.CalculatedFieldWindow.ViewModel.RowLength = 0;
                this.CalculatedFieldWindow.ViewModel.ListLength = 200;
                this.CalculatedFieldWindow.ViewModel.SearchBoxLength = 30;
                this.CalculatedFieldWindow.ViewModel.HeaderText = ResourceWrapper.DataSetControlHeaderTextMeasure;
            }
            this.CalculatedFieldWindow.ViewModel.SetTempConnectionType(CalculatedFieldWindow.ViewModel.ConnectionProperties.DataEngine.InternalConnectionString);
            // Same unsubscribe-then-subscribe pattern as in edit, so only one handler per
            // aggregator event stays attached from this control.
            this.iEventAggregator.GetEvent<ExpressionAddedEvents>().Unsubscribe(this.ExpressionAddSubscription);
            this.ExpressionAddSubscription = this.iEventAggregator.GetEvent<ExpressionAddedEvents>().Subscribe(eventArguments => this.CalculationField_ExpressionColumnAdded(this.CalculatedFieldWindow.ViewModel, eventArguments));

            this.iEventAggregator.GetEvent<ExpressionDeletedEvents>().Unsubscribe(this.ExpressionDeleteSubscription);
            this.ExpressionDeleteSubscription = this.iEventAggregator.GetEvent<ExpressionDeletedEvents>().Subscribe(eventArguments => this.CalculationField_ExpressionColumnDeleted(this.CalculatedFieldWindow.ViewModel, eventArguments));

            this.iEventAggregator.GetEvent<ExpressionEditedEvents>().Unsubscribe(this.ExpressionEditSubscription);
            this.ExpressionEditSubscription = this.iEventAggregator.GetEvent<ExpressionEditedEvents>().Subscribe(eventArguments => this.CalculationField_ExpressionColumnAdded(this.CalculatedFieldWindow.ViewModel, eventArguments));

            // A null SelectedExpressionField tells the deleted handler there is no existing
            // expression to remove. In that case it only blanks the editor fields.
            this.CalculatedFieldWindow.ViewModel.Model.SelectedExpressionField = null;
            (Application.Current.MainWindow as MainWindow).EnableLightBoxEffect = true;
            // When the view model already lists expression fields, update is enabled with OK shown
            // and Update hidden. Otherwise the view model's own defaults stay.
            if (this.CalculatedFieldWindow.ViewModel.ExpressionFields != null && this.CalculatedFieldWindow.ViewModel.ExpressionFields.Count > 0)
            {
                this.CalculatedFieldWindow.ViewModel.EnableUpdate = true;
                this.CalculatedFieldWindow.ViewModel.OkButtonVisibility = Visibility.Visible;
                this.CalculatedFieldWindow.ViewModel.UpdateButtonVisibility = Visibility.Collapsed;
            }
            this.CalculatedFieldWindow.ViewModel.FunctionNameDescriptionGenerator(this.CalculatedFieldWindow);
            this.CalculatedFieldWindow.ShowDialog();
        }

        /// <summary>
        /// Calculation field expression column added.
        /// </summary>
        /// <param name="sender">Specifes the sender.</param>
        /// <param name="args">An EventArgs that contains the event data.</param>
        private void CalculationField_ExpressionColumnAdded(object sender, EventArgs args)
        {
            // Handles both added and edited events. The field lists are rebuilt first through the
            // null-then-set ItemsSource reset. Then the engine's OriginalSchemaInfoCollection is
            // replaced with clones of the view model's schema list; a sender that is not a
            // CalculatedFieldViewModel leaves the engine list alone.
            MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
            List<SchemaInfo> schemaInfo = new List<SchemaInfo>();
            var dataSetControl = ResizingAdorner.FindParent<ControlDesigner>(this);
            RelationalConnectionProperties connectionProperties = DataSourceWizardViewModel.RdbDictionary[Convert.ToString(mainWindow.ViewModel.SelectedDataSource, CultureInfo.InvariantCulture)];
            this.ItemsSource = null;
            this.ItemsSource = connectionProperties.SchemaDetails;
            CalculatedFieldViewModel viewModel = sender as CalculatedFieldViewModel;
            if (viewModel != null && viewModel.SchemaInfoCollection != null)
            {
                foreach (SchemaInfo item in viewModel.SchemaInfoCollection)
                {
                    schemaInfo.Add(item.Clone() as SchemaInfo);
                }
                connectionProperties.DataEngine.OriginalSchemaInfoCollection.Clear();
                connectionProperties.DataEngine.OriginalSchemaInfoCollection.AddRange(schemaInfo);
            }
            // The connection properties are stored back under the invariant-culture key, and
            // CalculateExpression then turns off the light-box effect.
            DataSourceWizardViewModel.RdbDictionary[Convert.ToString(mainWindow.ViewModel.SelectedDataSource, CultureInfo.InvariantCulture)] = connectionProperties;
            CalculateExpression();
        }
        /// <summary>
        /// Calculate the expression values.
        /// </summary>
        internal static void CalculateExpression()
        {
            (Application.Current.MainWindow as MainWindow).EnableLightBoxEffect = false;
        }

        /// <summary>
        /// Executes when dimension popup ends.
        /// </summary>
        /// <param name="sender">Specifes the Sender.</param>
        /// <param name="e">An EventArgs that contains the event data.</param>
        private void DimensionWisePopUp_Closed(object sender, EventArgs e)
        {
            // The handler detaches itself first, so it runs once per attachment. The mode is read
            // from the dimension popup, with Begins taking precedence over Contains and Contains
            // over Ends. _searchWise is shared with the measure search, so without a checked
            // option it keeps its last value, falling back to Begins only when empty.
            this.DimensionWisePopUp.Closed -= this.DimensionWisePopUp_Closed;
            if (this.DimensionPopUp.BeginsWiseSearch.IsChecked == true)
            {
                this._searchWise = DashboardApplication.Localization.ResourceWrapper.CustomSearchBoxBegins;
            }
            else if (this.DimensionPopUp.ContainsWiseSearch.IsChecked == true)
            {
                this._searchWise = DashboardApplication.Localization.ResourceWrapper.CustomSearchBoxContains;
            }
            else if (this.DimensionPopUp.EndsWiseSearch.IsChecked == true)
            {
                this._searchWise = DashboardApplication.Localization.ResourceWrapper.CustomSearchBoxEnds;
            }
            this._searchWise = string.IsNullOrEmpty(this._searchWise) ? DashboardApplication.Localization.ResourceWrapper.CustomSearchBoxBegins : this._searchWise;

            // An empty search box restores the whole cached DimensionCollection. Otherwise the
            // filtered result from CustomSearchValue goes to the tree or the list, depending on
            // IsCubeData.
            if (string.IsNullOrEmpty(this.DimensionSearchBox.Text))
            {
                if (IsCubeData)
                {
                    this.DimensionTree.ItemsSource = this.DimensionCollection;
                }
                else
                {
                    this.DimensionList.ItemsSource = this.DimensionCollection;
                }
            }
            else
            {
                if (IsCubeData)
                {
                    this.DimensionTree.ItemsSource = this.searchBox.CustomSearchValue(this.DimensionSearchBox.Text, this.DimensionCollection, string.Empty, this._searchWise);
                }
                else
                {
                    this.DimensionList.ItemsSource = this.searchBox.CustomSearchValue(this.DimensionSearchBox.Text, this.DimensionCollection, string.Empty, this._searchWise);
                }
            }

        }
        /// <summary>
        /// An event that executes while directing to item source which is in dimension popup box.
        /// </summary>
        /// <param name="sender">Specifies the sender.</param>
        /// <param name="e">An EventArgs that contains the event data.</param>
        private void searchByWisePopUp_Closed(object sender, EventArgs e)
        {
            // Works like the dimension popup handler, but has no fallback to Begins. If no option
            // is checked, whatever _searchWise last held, from either search, is passed to
            // CustomSearchValue.
            this.searchByWisePopUp.Closed -= this.searchByWisePopUp_Closed;
            if (this.searchPopUp.BeginsWiseSearch.IsChecked == true)
            {
                this._searchWise = DashboardApplication.Localization.ResourceWrapper.CustomSearchBoxBegins;
            }
            else if (this.searchPopUp.ContainsWiseSearch.IsChecked == true)
            {
                this._searchWise = DashboardApplication.Localization.ResourceWrapper.CustomSearchBoxContains;
            }
            else if (this.searchPopUp.EndsWiseSearch.IsChecked == true)
            {
                this._searchWise = DashboardApplication.Localization.ResourceWrapper.CustomSearchBoxEnds;
            }
            if (string.IsNullOrEmpty(this.MeasureSearchBox.Text))
            {
                if (IsCubeData)
                    this.MeasureTree.ItemsSource = this.MeasureCollection;
                else
                {
                    this.MeasureList.ItemsSource = this.MeasureCollection;
                }
            }
            else
            {
                if (IsCubeData)
                    this.MeasureTree.ItemsSource = this.searchBox.CustomSearchValue(this.MeasureSearchBox.Text, this.MeasureCollection, string.Empty, this._searchWise);
                else
                {
                    this.MeasureList.ItemsSource = this.searchBox.CustomSearchValue(this.MeasureSearchBox.Text, this.MeasureCollection, string.Empty, this._searchWise);
                }
            }
        }

        /// <summary>
        /// Executes when the dataset control loaded.
        /// </summary>
        /// <param name="sender">Specifes sender.</param>
        /// <param name="e">An RoutedEventArgs that contains the event data.</param>
        private void DatasetControl_Loaded(object sender, RoutedEventArgs e)
        {
            // A date picker gets no measure row (0 star), while the expression and dimension rows
            // share the height equally. The ItemsSource callback sets these heights too, so the
            // later of the two wins.
            if (this.SelectedControl != null && this.SelectedControl is DashboardEjDatePicker)
            {
                this.MeasureDataSet.Height = new GridLength(0, GridUnitType.Star);
                this.ExpressionMeasureDataSet.Height = new GridLength(1, GridUnitType.Star);
                this.DimensionDataSet.Height = new GridLength(1, GridUnitType.Star);
            }
            // A filter area hides all three expression buttons and disables Add. Any other widget
            // shows them, with Add enabled only when MeasureCollection or DimensionCollection
            // holds fields. Those collections are filled by the ItemsSource callback, so Add
            // reflects whatever was loaded before this event.
            if (this.SelectedControl != null && this.SelectedControl is DashboardFilterArea)
            {
                this.AddExpression.IsEnabled = false;
                this.AddExpression.Visibility = Visibility.Collapsed;
                this.DeleteExpression.Visibility = Visibility.Collapsed;
                this.EditExpression.Visibility = Visibility.Collapsed;
            }
            else
            {
                if ((this.MeasureCollection != null && this.MeasureCollection.Count > 0) || (this.DimensionCollection != null && this.DimensionCollection.Count > 0))
                {
                    this.AddExpression.IsEnabled = true;
                }
                else
                {
                    this.AddExpression.IsEnabled = false;
                }
                this.AddExpression.Visibility = Visibility.Visible;
                this.DeleteExpression.Visibility = Visibility.Visible;
                this.EditExpression.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// The search box gets the text changed event.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">EventArgs</param>
        [SuppressMessage("Microsoft.Mobility", "CA1601:DoNotUseTimersThatPreventPowerStateChanges")]
        private void DimensionSearchBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Nothing is filtered when there are no dimension fields. The first change creates a
            // one-shot 500 ms timer, and every later change stops and restarts it. Typing three
            // letters 100 ms apart therefore gives a single filter run, about 700 ms after the
            // first letter.
            if (this.DimensionCollection != null && this.DimensionCollection.Count > 0)
            {
                if (this._dimensionErrorTimer == null)
                {
                    this._dimensionErrorTimer = new Timer(500);
                    this._dimensionErrorTimer.AutoReset = false;
                    // Elapsed of a System.Timers.Timer runs on a thread-pool thread, so the work
                    // is marshalled to the UI thread with Dispatcher.Invoke before it reads the
                    // text box or sets ItemsSource. The handler is attached only once because the
                    // timer is created only once.
                    this._dimensionErrorTimer.Elapsed += ((Schema, eventArgs) =>
                    {
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Background,
                                  new Action(() =>
                                  {
                                      if (this.DimensionPopUp.BeginsWiseSearch.IsChecked == true)
                                      {
                                          this._searchWise = DashboardApplication.Localization.ResourceWrapper.CustomSearchBoxBegins;
                                      }
                                      else if (this.DimensionPopUp.ContainsWiseSearch.IsChecked == true)
                                      {
                                          this._searchWise = DashboardApplication.Localization.ResourceWrapper.CustomSearchBoxContains;
                                      }
                                      else if (this.DimensionPopUp.EndsWiseSearch.IsChecked == true)
                                      {
                                          this._searchWise = DashboardApplication.Localization.ResourceWrapper.CustomSearchBoxEnds;
                                      }
                                      this._searchWise = string.IsNullOrEmpty(this._searchWise) ? DashboardApplication.Localization.ResourceWrapper.CustomSearchBoxBegins : this._searchWise;
                                      // As in the popup handler, an empty box restores the full
                                      // cached collection. Otherwise the list or tree shows the
                                      // CustomSearchValue result for the typed text.
                                      if (string.IsNullOrEmpty(this.DimensionSearchBox.Text))
                                      {
                                          if (IsCubeData)
                                          {
                                              this.DimensionTree.ItemsSource = this.DimensionCollection;
                                          }
                                          else
                                          {
                                              this.DimensionList.ItemsSource = this.DimensionCollection;
                                          }
                                      }
                                      else
                                      {
                                          if (IsCubeData)
                                          {
                                              this.DimensionTree.ItemsSource =
                                              this.searchBox.CustomSearchValue(this.DimensionSearchBox.Text,
                                                  this.DimensionCollection, string.Empty, ResourceWrapper.CustomSearchBoxContains);
                                          }
                                          else
                                          {
                                              this.DimensionList.ItemsSource =
                                              this.searchBox.CustomSearchValue(this.DimensionSearchBox.Text,
                                                  this.DimensionCollection, string.Empty, ResourceWrapper.CustomSearchBoxContains);
                                          }
                                      }
                                  }));
                    });
                }
                else
                {
                    if (this._dimensionErrorTimer.Enabled)
                    {
                        this._dimensionErrorTimer.Stop();
                    }
                }
                // Start also serves as the restart after Stop, pushing the filter run 500 ms past
                // this change.
                this._dimensionErrorTimer.Start();
            }
        }

        /// <summary>
        /// The search box gets the text changed event.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">EventArgs</param>
        [SuppressMessage("Microsoft.Mobility", "CA1601:DoNotUseTimersThatPreventPowerStateChanges")]
        private void MeasureSearchBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Same debounce as the dimension search, but with its own timer, so typing in one box
            // never delays the other's refilter.
            if (this.MeasureCollection != null && this.MeasureCollection.Count > 0)
            {
                if (this._errorTimer == null)
                {
                    this._errorTimer = new Timer(500);
                    this._errorTimer.AutoReset = false;
                    this._errorTimer.Elapsed += ((Schema, eventArgs) =>
                    {
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Background,
                                  new Action(() =>
                                  {
                                      if (this.searchPopUp.BeginsWiseSearch.IsChecked == true)
                                      {
                                          this._searchWise = DashboardApplication.Localization.ResourceWrapper.CustomSearchBoxBegins;
                                      }
                                      else if (this.searchPopUp.ContainsWiseSearch.IsChecked == true)
                                      {
                                          this._searchWise = DashboardApplication.Localization.ResourceWrapper.CustomSearchBoxContains;
                                      }
                                      else if (this.searchPopUp.EndsWiseSearch.IsChecked == true)
                                      {
                                          this._searchWise = DashboardApplication.Localization.ResourceWrapper.CustomSearchBoxEnds;
                                      }
                                      this._searchWise = string.IsNullOrEmpty(this._searchWise) ? DashboardApplication.Localization.ResourceWrapper.CustomSearchBoxBegins : this._searchWise;
                                      if (string.IsNullOrEmpty(this.MeasureSearchBox.Text))
                                      {
                                          if (IsCubeData)
                                              this.MeasureTree.ItemsSource = this.MeasureCollection;
                                          else
                                          {
                                              this.MeasureList.ItemsSource = this.MeasureCollection;
                                          }
                                      }
                                      else
                                      {
                                          if (IsCubeData)
                                              this.MeasureTree.ItemsSource =
                                              this.searchBox.CustomSearchValue(this.MeasureSearchBox.Text,
                                                  this.MeasureCollection, string.Empty, ResourceWrapper.CustomSearchBoxContains);
                                          else
                                          {
                                              this.MeasureList.ItemsSource =
                                              this.searchBox.CustomSearchValue(this.MeasureSearchBox.Text,
                                                  this.MeasureCollection, string.Empty, ResourceWrapper.CustomSearchBoxContains);
                                          }
                                      }
                                      this.MeasureList.ItemsSource =
                                          this.searchBox.CustomSearchValue(this.MeasureSearchBox.Text,
                                              this.MeasureCollection, string.Empty, ResourceWrapper.CustomSearchBoxContains);
                                  }));
                    });
                }
                else
                {
                    if (this._errorTimer.Enabled)
                    {
                        this._errorTimer.Stop();
                    }
                }
                // Restarts the measure timer after each change, as in the dimension search.
                this._errorTimer.Start();
            }
        }
        /// <summary>
        /// To execute while mouse move in list box.
        /// </summary>
        /// <param name="sender">Specifies the sender.</param>
        /// <param name="e">An MouseEventArgs that contains the event data.</param>
        private void ListBox_MouseMove(object sender, MouseEventArgs e)
        {
            // Serves the measure, dimension and expression lists. A move with the left button held
            // copies the list's selected item into SelectedItem. A move starting on a Thumb is
            // ignored, as in the tree handler.
            if (e.LeftButton == MouseButtonState.Pressed && !(e.OriginalSource is Thumb))
            {
                ListBox listBox = sender as ListBox;
                if (listBox != null)
                {
                    this.SelectedItem = listBox.SelectedItem;
                }
            }
        }

        #region Dispose region
        /// <summary>
        /// Limits the cube fields to the date time fields.
        /// </summary>
        private static List<SchemaInfo> LimitingFieldsForSSAS(SchemaInfo item)
        {
            // Works three levels down from a cube group. Each selected Rows-type child is cloned,
            // and each of its children is kept if its DataType is "DateTime", or is kept with its
            // children replaced by the DateTime items found one level further down. The cloned
            // child is kept on the same terms. If A holds B (String), whose two children each hold
            // one DateTime item, B's children become those two items and A is returned holding B.
            List<SchemaInfo> schema = new List<SchemaInfo>();
            foreach (SchemaInfo item1 in item.SchemaInfoCollection.Select(i => i.Clone() as SchemaInfo).ToList().Where(i => i.ColumnType == FieldType.Rows && i.IsSelected))
            {
                List<SchemaInfo> schemaInfos1 = new List<SchemaInfo>();
                foreach (SchemaInfo item2 in item1.SchemaInfoCollection)
                {
                    List<SchemaInfo> schemaInfos2 = new List<SchemaInfo>();
                    foreach (SchemaInfo item3 in item2.SchemaInfoCollection)
                    {
                        schemaInfos2.AddRange(item3.SchemaInfoCollection.ToList().Where(i => i.DataType == "DateTime"));
                    }
                    if (item2.DataType == "DateTime")
                    {
                        schemaInfos1.Add(item2);
                    }
                    if (schemaInfos2.Count > 0)
                    {
                        item2.SchemaInfoCollection = schemaInfos2;
                        schemaInfos1.Add(item2);
                    }
                }
                if (item1.DataType == "DateTime")
                {
                    schema.Add(item1);
                }
                if (schemaInfos1.Count > 0)
                {
                    item1.SchemaInfoCollection = schemaInfos1;
                    schema.Add(item1);
                }
            }
            return schema;
        }
        /// <summary>
        /// Gets or sets the items source.
        /// </summary>
        /// <value>The items source.</value>
        internal object ItemsSource
        {
            get { return this.GetValue(ItemsSourceProperty); }
            set { this.SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>
        /// Identifies the ItemsSource dependency property
        /// </summary>
        internal static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(object), typeof(DataSetControl), new UIPropertyMetadata(new PropertyChangedCallback((obj, arg) =>
        {
            // The callback is static, so the control arrives as obj. A List<SchemaInfo> value is a
            // list of groups, and each group's SchemaInfoCollection is split by ColumnType:
            // Columns into measures, Rows into dimensions, Join or Query into expression fields,
            // keeping only IsSelected items. The widget in SelectedControl narrows which data
            // types each list accepts.
            DataSetControl dataControl = obj as DataSetControl;
            if (dataControl != null)
            {
                List<SchemaInfo> measureListSource = new List<SchemaInfo>();
                List<SchemaInfo> dimensionListSource = new List<SchemaInfo>();
                List<SchemaInfo> expressionColumns = new List<SchemaInfo>();
                if (arg.NewValue is List<SchemaInfo>)
                {
                    IList<SchemaInfo> schemaInfo = arg.NewValue as List<SchemaInfo>;
                    // Range navigator: relational sources drop Object measures and Byte[] or
                    // Object dimensions. Cube sources keep only the date parts of dimensions,
                    // through LimitingFieldsForSSAS.
                    if (dataControl.SelectedControl is DashboardEjRangeNavigator)
                    {
                        if (dataControl.IsCubeData == false)
                        {
                            foreach (SchemaInfo item in schemaInfo)
                            {
                                measureListSource.AddRange(item.SchemaInfoCollection.Where(i => i.ColumnType.Equals(FieldType.Columns) && i.DataType != "Object" && i.IsSelected));
                                dimensionListSource.AddRange(item.SchemaInfoCollection.Where(i => i.ColumnType.Equals(FieldType.Rows) && i.IsSelected && i.DataType != "Byte[]" && i.DataType != "Object"));
                                expressionColumns.AddRange(item.SchemaInfoCollection.Where(i => (i.ColumnType.Equals(FieldType.Join) || i.ColumnType.Equals(FieldType.Query)) && i.IsSelected));
                            }
                        }
                        else
                        {
                            foreach (SchemaInfo item in schemaInfo)
                            {
                                measureListSource.AddRange(item.SchemaInfoCollection.Where(i => i.ColumnType.Equals(FieldType.Columns) && i.IsSelected));
                                dimensionListSource.AddRange(LimitingFieldsForSSAS(item));
                                expressionColumns.AddRange(item.SchemaInfoCollection.Where(i => (i.ColumnType.Equals(FieldType.Join) || i.ColumnType.Equals(FieldType.Query)) && i.IsSelected));
                            }
                        }
                    }
                    else if (dataControl.SelectedControl is DashboardEjRangeSlider)
                    {
                        // Range slider: relational dimensions must be DateTime or date with an
                        // ActualDataType other than time. Cube sources again use
                        // LimitingFieldsForSSAS and take only Join items as expression fields.
                        if (dataControl.IsCubeData == false)
                        {
                            foreach (SchemaInfo item in schemaInfo)
                            {
                                measureListSource.AddRange(item.SchemaInfoCollection.Where(i => i.ColumnType.Equals(FieldType.Columns) && i.DataType != "Object" && i.IsSelected));
                                dimensionListSource.AddRange(item.SchemaInfoCollection.Where(i => ((i.ColumnType.Equals(FieldType.Rows)
                                    && (((i.DataType.Equals("DateTime") || i.DataType == "date")
                                    && (i.ActualDataType != "time" && i.IsSelected && i.DataType != "Byte[]" && i.DataType != "Object")))))));
                                expressionColumns.AddRange(item.SchemaInfoCollection.Where(i => (i.ColumnType.Equals(FieldType.Join) || i.ColumnType.Equals(FieldType.Query) && (i.DataType.Equals("DateTime") || i.DataType == "date")) && i.IsSelected));
                            }
                        }
                        else
                        {
                            foreach (SchemaInfo item in schemaInfo)
                            {
                                measureListSource.AddRange(item.SchemaInfoCollection.Where(i => i.ColumnType.Equals(FieldType.Columns) && i.IsSelected));
                                dimensionListSource.AddRange(LimitingFieldsForSSAS(item));
                                expressionColumns.AddRange(item.SchemaInfoCollection.Where(i => i.ColumnType.Equals(FieldType.Join) && i.IsSelected));
                            }
                        }
                    }
                    else if (dataControl.SelectedControl is DashboardImage)
                    {
                        // Image: no measures. Relational dimensions must be Byte[] or String, and
                        // expression fields come only from Query items.
                        if (dataControl.IsCubeData == false)
                        {
                            foreach (SchemaInfo item in schemaInfo)
                            {
                                dimensionListSource.AddRange(item.SchemaInfoCollection.Where(i => ((i.ColumnType.Equals(FieldType.Rows)) && i.IsSelected) && (i.DataType != "Object" && (i.DataType.Equals("Byte[]") || i.DataType.Equals("String")))));
                                expressionColumns.AddRange(item.SchemaInfoCollection.Where(i => i.ColumnType.Equals(FieldType.Query) && i.IsSelected && i.DataType != "Object"));
                            }
                        }
                        else
                        {
                            foreach (SchemaInfo item in schemaInfo)
                            {
                                dimensionListSource.AddRange(LimitingFieldsForSSAS(item));
                                expressionColumns.AddRange(item.SchemaInfoCollection.Where(i => i.ColumnType.Equals(FieldType.Query) && i.IsSelected));
                            }
                        }
                    }
                    else if (dataControl.SelectedControl is DashboardEjDatePicker)
                    {
                        // Date picker: no measures. Relational sources take DateTime dimensions
                        // and Query expressions whose ActualDataType is not time. Cube sources
                        // take only the date parts from LimitingFieldsForSSAS and no expression
                        // fields.
                        if (dataControl.IsCubeData == false)
                        {
                            foreach (SchemaInfo item in schemaInfo)
                            {
                                dimensionListSource.AddRange(item.SchemaInfoCollection.Where(i => i.ColumnType.Equals(FieldType.Rows) && (i.DataType.Equals("DateTime")) && i.ActualDataType != "time" && i.IsSelected && i.DataType != "Byte[]" && i.DataType != "Object"));
                                expressionColumns.AddRange(item.SchemaInfoCollection.Where(i => i.ColumnType.Equals(FieldType.Query) && i.DataType.Equals("DateTime") && i.ActualDataType != "time" && i.IsSelected && i.DataType != "Object"));
                            }
                        }
                        else
                        {
                            foreach (SchemaInfo item in schemaInfo)
                            {
                                dimensionListSource.AddRange(LimitingFieldsForSSAS(item));
                            }
                        }
                    }
                    else if (dataControl.IsCubeData == true && (dataControl.SelectedControl is DashboardEjCheckBox || dataControl.SelectedControl is DashboardEjListBox || dataControl.SelectedControl is DashboardEjFilterComboBox))
                    {
                        // Cube check boxes, list boxes and filter combos show no measures, so the
                        // measure row collapses to 0 star. Dimensions keep every selected Rows
                        // item except Byte[].
                        dataControl.MeasureDataSet.Height = new GridLength(0, GridUnitType.Star);
                        dataControl.ExpressionMeasureDataSet.Height = new GridLength(1, GridUnitType.Star);
                        dataControl.DimensionDataSet.Height = new GridLength(1, GridUnitType.Star);
                        foreach (SchemaInfo item in schemaInfo)
                        {
                            dimensionListSource.AddRange(item.SchemaInfoCollection.Where(i => i.ColumnType.Equals(FieldType.Rows) && i.IsSelected && i.DataType != "Byte[]"));
                            expressionColumns.AddRange(item.SchemaInfoCollection.Where(i => (i.ColumnType.Equals(FieldType.Join) || i.ColumnType.Equals(FieldType.Query)) && i.IsSelected));
                        }
                    }
                    else
                    {
                        // Every other widget shows all three rows in equal shares.
                        dataControl.MeasureDataSet.Height = new GridLength(1, GridUnitType.Star);
                        dataControl.ExpressionMeasureDataSet.Height = new GridLength(1, GridUnitType.Star);
                        dataControl.DimensionDataSet.Height = new GridLength(1, GridUnitType.Star);
                        if (dataControl.IsCubeData == true)
                        {
                            // Cube measures are nested: each Columns-type item keeps only its
                            // selected children and is listed only if at least one remains. E.g.
                            // an item with three children, one selected, is listed with that one
                            // child. The trimming runs on Clone() results of the groups rather
                            // than on the groups passed in.
                            foreach (SchemaInfo item in schemaInfo.Select(i => i.Clone() as SchemaInfo).ToList())
                            {
                                List<SchemaInfo> columns = new List<SchemaInfo>();
                                foreach (SchemaInfo item1 in item.SchemaInfoCollection)
                                {
                                    if (item1.ColumnType.Equals(FieldType.Columns))
                                    {
                                        columns.Clear();
                                        foreach (SchemaInfo item2 in item1.SchemaInfoCollection)
                                        {
                                            if (item2.IsSelected)
                                            {
                                                columns.Add(item2);
                                            }
                                        }
                                        item1.SchemaInfoCollection.Clear();
                                        item1.SchemaInfoCollection.AddRange(columns);
                                        if (columns.Count > 0)
                                        {
                                            measureListSource.Add(item1);
                                        }
                                    }
                                }
                                dimensionListSource.AddRange(item.SchemaInfoCollection.Where(i => i.ColumnType.Equals(FieldType.Rows) && i.IsSelected && i.DataType != "Byte[]"));
                                expressionColumns.AddRange(item.SchemaInfoCollection.Where(i => (i.ColumnType.Equals(FieldType.Join) || i.ColumnType.Equals(FieldType.Query)) && i.IsSelected));
                            }
                        }
                        else
                        {
                            foreach (SchemaInfo item in schemaInfo)
                            {
                                measureListSource.AddRange(item.SchemaInfoCollection.Where(i => i.ColumnType.Equals(FieldType.Columns) && i.IsSelected && i.DataType != "Object"));
                                // Custom widgets accept selected Rows items of any data type,
                                // including Byte[] and Object.
                                if (dataControl.SelectedControl is DashboardCustomWidget)
                                {
                                    dimensionListSource.AddRange(item.SchemaInfoCollection.Where(i => (i.IsSelected) && i.ColumnType.Equals(FieldType.Rows)));
                                }
                                else
                                {
                                    dimensionListSource.AddRange(item.SchemaInfoCollection.Where(i => i.ColumnType.Equals(FieldType.Rows) && i.IsSelected && i.DataType != "Byte[]" && i.DataType != "Object"));
                                }
                                expressionColumns.AddRange(item.SchemaInfoCollection.Where(i => (i.ColumnType.Equals(FieldType.Join) || i.ColumnType.Equals(FieldType.Query)) && i.IsSelected));
                            }
                        }
                    }
                    // Trees show cube data and lists show everything else. The same lists are then
                    // cloned into DimensionCollection and MeasureCollection, which the searches
                    // filter. Searches only reassign ItemsSource, so these caches keep the
                    // unfiltered result of the last load.
                    if (dataControl.IsCubeData)
                    {
                        dataControl.DimensionTree.ItemsSource = dimensionListSource;
                        dataControl.MeasureTree.ItemsSource = measureListSource;
                    }
                    else
                    {
                        dataControl.DimensionList.ItemsSource = dimensionListSource;
                        dataControl.MeasureList.ItemsSource = measureListSource;
                    }
                    dataControl.DimensionCollection.Clear();
                    dimensionListSource.ForEach(item =>
                    {
                        dataControl.DimensionCollection.Add(item.Clone() as SchemaInfo);
                    });
                    dataControl.MeasureCollection.Clear();
                    measureListSource.ForEach(item =>
                    {
                        dataControl.MeasureCollection.Add(item.Clone() as SchemaInfo);
                    });
                    dataControl.ExpressionList.ItemsSource = expressionColumns;
                }
                else
                {
                    // Any other value, including the null set by the delete paths and Dispose,
                    // shows empty measure, dimension and expression lists. DimensionCollection and
                    // MeasureCollection are left as they were.
                    if (dataControl.IsCubeData)
                    {
                        dataControl.MeasureTree.ItemsSource = measureListSource;
                        dataControl.DimensionTree.ItemsSource = dimensionListSource;
                    }
                    else
                    {
                        dataControl.MeasureList.ItemsSource = measureListSource;
                        dataControl.DimensionList.ItemsSource = dimensionListSource;
                    }
                    dataControl.ExpressionList.ItemsSource = expressionColumns;
                }
            }
        })));

        /// <summary>
        /// Dispose the items.
        /// </summary>
        public void Dispose()
        {
            // Standard dispose pattern. SuppressFinalize tells the runtime that no finalizer call
            // is needed for this instance.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Dispose the given value.
        /// </summary>
        /// <param name="disposing">Value to dispose.</param>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaches event handlers from the lists, search boxes and the control. Resetting
                // ItemsSource to null runs its callback and empties the displayed lists whenever a
                // value was set before.
                this.MeasureList.MouseMove -= new MouseEventHandler(this.ListBox_MouseMove);
                this.DimensionList.MouseMove -= new MouseEventHandler(this.ListBox_MouseMove);
                this.ExpressionList.MouseMove -= new MouseEventHandler(this.ListBox_MouseMove);
                this.MeasureSearchBox.TextChanged -= new TextChangedEventHandler(this.MeasureSearchBox_TextChanged);
                this.MeasureSearchBox.PreviewKeyDown -= new KeyEventHandler(this.MeasureSearchBox_PreviewKeyDown);
                this.DimensionSearchBox.PreviewKeyDown -= new KeyEventHandler(this.DimensionSearchBox_PreviewKeyDown);
                this.DimensionSearchBox.TextChanged -= new TextChangedEventHandler(this.DimensionSearchBox_TextChanged);
                this.Loaded -= this.DatasetControl_Loaded;
                this.Unloaded -= this.DataSetControlUC_Unloaded_1;
                this.ItemsSource = null;

                this.SelectedItem = null;
                // The timers exist only if a search box was typed in while its fields were loaded,
                // hence the null checks.
                if (this._dimensionErrorTimer != null)
                {
                    this._dimensionErrorTimer.Dispose();
                }
                if (this._errorTimer != null)
                {
                    this._errorTimer.Dispose();
                }
                // ClearAllBindings removes every binding set on this control's own properties.
                BindingOperations.ClearAllBindings(this);
            }
        }
        #endregion
        /// <summary>
        /// Executes this event handler in Measure clear button click in event.
        /// </summary>
        /// <param name="sender">Specifes the sender.</param>
        /// <param name="e">An RoutedEventArgs that contains the event data.</param>
        private void MeasureClearButton_Click_1(object sender, RoutedEventArgs e)
        {
            // Clear raises TextChanged, whose debounce restores the full measure list. Focus then
            // moves keyboard focus from the search box to the control.
            this.MeasureSearchBox.Clear();
            this.Focus();
        }
        /// <summary>
        /// Executes this event handler in Dimension clear button click in event.
        /// </summary>
        /// <param name="sender">Specifes the sender.</param>
        /// <param name="e">An RoutedEventArgs that contains the event data.</param>
        private void DimensionClearButton_Click_1(object sender, RoutedEventArgs e)
        {
            // Same as the measure clear button, for the dimension search box.
            this.DimensionSearchBox.Clear();
            this.Focus();
        }
        /// <summary>
        /// Executes this event handler for Unload in data set control.
        /// </summary>
        /// <param name="sender">Specifes the sender.</param>
        /// <param name="e">An RoutedEventArgs that contains the event data.</param>
        private void DataSetControlUC_Unloaded_1(object sender, RoutedEventArgs e)
        {
            // Emptying both boxes raises TextChanged. When the field lists are not empty, this
            // starts the debounce timers that restore the full lists 500 ms later.
            this.MeasureSearchBox.Text = string.Empty;
            this.DimensionSearchBox.Text = string.Empty;
        }
        /// <summary>
        /// Gets or sets the value of IsCubeData.
        /// </summary>
        /// <value>
        /// The value is a Boolean value that indicates whether cube DataType is present in data source or not.
        /// </value>
        public bool IsCubeData
        {
            get
            {
                // The property is registered as bool with a default of false, so the cast always
                // finds a bool.
                return (bool)GetValue(IsCubeDataProperty);
            }
            set
            {
                SetValue(IsCubeDataProperty, value);
            }
        }
        /// <summary>
        /// Identifies the IsCubeData dependency property.
        /// </summary>
        public static readonly DependencyProperty IsCubeDataProperty =
            DependencyProperty.Register("IsCubeData", typeof(bool), typeof(DataSetControl),
            new PropertyMetadata(false, new PropertyChangedCallback((obj, args) =>
            {
                // Shows trees for cube data and lists otherwise. Collapsed removes the unused
                // views from layout entirely.
                DataSetControl datasetControl = obj as DataSetControl;
                if (datasetControl != null)
                {
                    datasetControl.DimensionList.Visibility = (bool)args.NewValue ? Visibility.Collapsed : Visibility.Visible;
                    datasetControl.DimensionTree.Visibility = (bool)args.NewValue ? Visibility.Visible : Visibility.Collapsed;
                    datasetControl.MeasureList.Visibility = (bool)args.NewValue ? Visibility.Collapsed : Visibility.Visible;
                    datasetControl.MeasureTree.Visibility = (bool)args.NewValue ? Visibility.Visible : Visibility.Collapsed;
                }
            })));
    }
}
