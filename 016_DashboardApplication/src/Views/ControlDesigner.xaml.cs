/*
 * The partial class is a WPF user control for editing a dashboard widget's data. It switches
 * between its design tabs, hosts a relational schema designer whose axis boxes take columns, and
 * binds a clear-filter flag for the preview area. A context-menu command takes a copy of a chosen
 * column's schema and adds it to one axis box. The box is picked from the designer's control type
 * and the menu header text. Drops on the schema designer put a dragged column back into the box
 * given by its axis type, unless some axis box already holds it. The constructor loads the XAML
 * and then wires the event handlers that drive these paths.
 */
using DashboardApplication.Converter;
using DashboardApplication.DashboardControls;
using DashboardApplication.DataSets;
using DashboardApplication.DesignLayout;
using Syncfusion.Dashboard.Base.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using DashboardApplication.Modules.Controls;
using System.Windows.Input;
using DashboardApplication.Modules.SchemaDesigner;
using System.Windows.Controls.Primitives;
using DashboardApplication.Localization;
using SchemaInfo = Syncfusion.Dashboard.Base.Data.SchemaInfo;
using DataSources = Syncfusion.Dashboard.Base.Serialization.DataSource;
using DataFields = Syncfusion.Dashboard.Base.Serialization.DataFields;
using Rectangle = System.Windows.Shapes.Rectangle;
using DashboardApplication.DataConnection.ViewModel;
using System.Windows.Media.Animation;
using System;
using System.Windows.Interactivity;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Serialization;
using System.Timers;

namespace DashboardApplication.Views
{
    public partial class ControlDesigner : UserControl, IDisposable
    {
        private readonly DashboardControlsContainer _selectedContainer;
        private readonly List<string> _dataSources;
        private System.Windows.Controls.Button ClearFilterEnble { get; set; }
        private System.Windows.Controls.Button ClearFilterDisable { get; set; }

        private ToggleButton AutoFit { get; set; }

        internal RelationalEngine DataEngine;
        public RelationalSchemaDesigner RelationalSchemaDesigner { get; set; }
        DashboardControlsContainer SelectedContol { get; set; }
        public AxisElementBox axisElementBox { get; set; }
        private Popup MultiDatasourcePopup { get; set; }
        #region Variables

        private System.Timers.Timer _errorTimer;

        bool _isAssignData;
        /// <summary>
        /// Keeps the tab control in step with the flag: true selects tab index 1 and false selects
        /// tab index 0. Setting the field directly would leave the visible tab unchanged.
        /// </summary>
        internal bool IsAssignData
        {
            get { return _isAssignData; }
            set
            {
                _isAssignData = value;
                TabControlDesigner.SelectedIndex = value ? 1 : 0;
            }
        }
        private ObservableCollection<DataSources> dataSources;
        /// <summary>
        /// Plain CLR property with no change notification, so replacing the collection does not
        /// refresh existing bindings. Changes inside the ObservableCollection still notify.
        /// </summary>
        public ObservableCollection<DataSources> DataList
        {
            get { return dataSources; }
            set { dataSources = value; }
        }

        private DashboardReport _currentDashboardReprt;
        public DashboardReport CurrentDashboardReprt
        {
            get { return _currentDashboardReprt; }
            set { _currentDashboardReprt = value; }
        }

        /// <summary>
        /// Each dependency property below is registered with a default, and its CLR wrapper further
        /// down only calls GetValue or SetValue. That lets XAML bindings, including the
        /// multi-binding built in OnRender, drive them.
        /// </summary>
        public static readonly DependencyProperty DataSourceListItemsProperty =
            DependencyProperty.Register("DataSourceListItems", typeof(ObservableCollection<string>), typeof(ControlDesigner), new PropertyMetadata(null));

        public static readonly DependencyProperty DataSourceItemProperty =
            DependencyProperty.Register("DataSourceItem", typeof(string), typeof(ControlDesigner), new PropertyMetadata(null));

        public static readonly DependencyProperty EnableAssignDataProperty =
            DependencyProperty.Register("EnableAssignData", typeof(bool), typeof(ControlDesigner), new PropertyMetadata(false));

        public static readonly DependencyProperty IsClearButtonEnableProperty =
            DependencyProperty.Register("IsClearButtonEnable", typeof(bool), typeof(ControlDesigner), new PropertyMetadata(false));

        /// <summary>
        /// The registered name is "WidgetDataRestrictionInfo", not the field's name, so bindings
        /// must use that name. It matches the CLR wrapper. The value starts as Collapsed.
        /// </summary>
        public static readonly DependencyProperty WidgetDataRestrictionInfoVisibilityProperty =
            DependencyProperty.Register("WidgetDataRestrictionInfo", typeof(Visibility), typeof(ControlDesigner), new PropertyMetadata(Visibility.Collapsed));

        public static readonly DependencyProperty WidgetDataRestrictionInfoTextProperty =
            DependencyProperty.Register("WidgetDataRestrictionInfoText", typeof(string), typeof(ControlDesigner), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Height of the selected container before the designer resized it; bound to the
        /// container while the designer is open and restored from here.
        /// </summary>
        public static readonly DependencyProperty ContainerOriginalHeightProperty =
            DependencyProperty.Register("ContainerOriginalHeight", typeof(double), typeof(ControlDesigner), new PropertyMetadata(double.NaN));

        /// <summary>
        /// Width of the selected container before the designer resized it.
        /// </summary>
        public static readonly DependencyProperty ContainerOriginalWidthProperty =
            DependencyProperty.Register("ContainerOriginalWidth", typeof(double), typeof(ControlDesigner), new PropertyMetadata(double.NaN));

        /// <summary>
        /// Returns double.NaN until a size is stored. WPF layout reads NaN as an automatic size, so
        /// restoring an unset value leaves the container auto-sized.
        /// </summary>
        public double ContainerOriginalHeight
        {
            get { return (double)GetValue(ContainerOriginalHeightProperty); }
            set { SetValue(ContainerOriginalHeightProperty, value); }
        }

        public double ContainerOriginalWidth
        {
            get { return (double)GetValue(ContainerOriginalWidthProperty); }
            set { SetValue(ContainerOriginalWidthProperty, value); }
        }

        /// <summary>
        /// Any caller can read the list, but the setter is internal, so only this assembly can
        /// replace it.
        /// </summary>
        public ObservableCollection<string> DataSourceListItems
        {
            get { return (ObservableCollection<string>)GetValue(DataSourceListItemsProperty); }
            internal set { SetValue(DataSourceListItemsProperty, value); }
        }

        public string DataSourceItem
        {
            get { return (string)GetValue(DataSourceItemProperty); }
            set { SetValue(DataSourceItemProperty, value); }
        }

        public bool EnableAssignData
        {
            get { return (bool)GetValue(EnableAssignDataProperty); }
            set { SetValue(EnableAssignDataProperty, value); }
        }

        public bool IsClearButtonEnable
        {
            get { return (bool)GetValue(IsClearButtonEnableProperty); }
            set { SetValue(IsClearButtonEnableProperty, value); }
        }

        public Visibility WidgetDataRestrictionInfo
        {
            get { return (Visibility)GetValue(WidgetDataRestrictionInfoVisibilityProperty); }
            set { SetValue(WidgetDataRestrictionInfoVisibilityProperty, value); }
        }

        public string WidgetDataRestrictionInfoText
        {
            get { return (string)GetValue(WidgetDataRestrictionInfoTextProperty); }
            set { SetValue(WidgetDataRestrictionInfoTextProperty, value); }
        }

        #endregion Variables
        FrameworkElement _controlsContainer;
        internal int RowSpan { get; set; }
        internal int ColumnSpan { get; set; }
        AdornerLayer columnLayers;
        /// <summary>
        /// Current UI dragged Item
        /// </summary>
        DragAdorner Adorner;
        #region Overridables

        /// <summary>
        /// Runs on every render pass, so the selected container is read again each time and the
        /// clear-filter binding is rebuilt against the current selection. When a container is
        /// selected, the multi-binding watches its content's SelectedFilterInfo, its control's
        /// Content and the content's SelectFirstItemByDefault. The ClearFilterVisibilityConverter
        /// combines them into IsClearButtonEnable.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            
            // FindName on this template only finds parts after the template has been applied to
            // ControlPreviewArea. By render time it has been applied.
            var template = ControlPreviewArea.Template;
            // Requires the application's main window to be a MainWindow with a DashboardDesigner
            // and DesignCanvas. The selection is null when no DashboardControlsContainer is
            // selected, which sends control to the branch below.
            SelectedContol = ((System.Windows.Window)Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignCanvas.SelectedControl as DashboardControlsContainer;
            if (SelectedContol != null)
            {
 
            ClearFilterEnble = template.FindName("ClearFilterEnable", ControlPreviewArea) as System.Windows.Controls.Button;
            MultiBinding multiBinding = new MultiBinding { Converter = new ClearFilterVisibilityConverter() };
            multiBinding.Bindings.Add(new Binding("SelectedFilterInfo") { Source = SelectedContol.Control.Content, Mode = BindingMode.OneWay });
            multiBinding.Bindings.Add(new Binding("Content") { Source = SelectedContol.Control, Mode = BindingMode.OneWay });
            multiBinding.Bindings.Add(new Binding("SelectFirstItemByDefault") { Source = SelectedContol.Control.Content, Mode = BindingMode.OneWay });
                // SetBinding replaces any earlier binding on this property, so repeated render
                // passes swap the binding rather than stacking new ones.
                this.SetBinding(ControlDesigner.IsClearButtonEnableProperty, multiBinding);
            }
            else if(Control is DashboardFilterArea)
                {
                ClearFilterEnble = template.FindName("ClearFilterEnable", ControlPreviewArea) as System.Windows.Controls.Button;
                }
            // A custom widget's clear-filter button is hidden here whatever the bound flag says.
            // The button reference must have been found first.
            if(Control is DashboardCustomWidget && ClearFilterEnble != null)
                ClearFilterEnble.Visibility = Visibility.Collapsed;
        }

        #endregion Overridables
                   
        /// <summary>
        /// InitializeComponent must run before WireEvents. The handlers attach to named XAML
        /// elements such as DataSourceList, TabControlDesigner, DatasetDesigner and
        /// SchemaDesignerHolder, and these are null until the XAML loads.
        /// </summary>
        public ControlDesigner()
        {
            InitializeComponent();
            WireEvents();
        }

        /// <summary>
        /// The field initializer runs before the constructor body and reads the main window once,
        /// at construction time.
        /// </summary>
        private MainWindow _mainWindow = Application.Current.MainWindow as MainWindow;
        /// <summary>
        /// Command handler for the schema context menu. The parameter is either a ListBoxItem whose
        /// Content is a SchemaInfo or a TreeViewItem whose Header is one, and the column added is a
        /// Clone of that object. The handler acts on the ControlDesigner in the main window's
        /// selected designer tab, not on this instance.
        /// </summary>
        private void AddToSchemaDesigner(object sender, ExecutedRoutedEventArgs e)
        {
            // Fallback used when the parameter is neither item kind or carries no SchemaInfo. In
            // that case a fresh, unfilled SchemaInfo is what reaches the axis box.
            SchemaInfo info = new SchemaInfo();
            ListBoxItem listBoxItem = e.Parameter as ListBoxItem;
            if (listBoxItem != null)
            {
                SchemaInfo schemaInfo = listBoxItem.Content as SchemaInfo;
                if (schemaInfo != null)
                {
                    info = schemaInfo.Clone() as SchemaInfo;
                }
            }
            else
            {
                TreeViewItem treeViewItem = e.Parameter as TreeViewItem;
                if (treeViewItem != null)
                {
                    SchemaInfo schema = treeViewItem.Header as SchemaInfo;
                    if (schema != null)
                    {
                        info = schema.Clone() as SchemaInfo;
                    }
                }
            }

            ControlDesigner controlDesigner = (Application.Current.MainWindow as MainWindow).DesignerTab.SelectedContent as ControlDesigner;
            MenuItem menu = sender as MenuItem;
            if (menu != null && controlDesigner != null)
            {
                // Each case compares the header with SchemaDesignerContextMenuSubtext joined to an
                // axis label, so menu headers must be built the same way. Any header that matches
                // no label falls to the case's last branch. For example, a Grid given the subtext
                // plus the Columns label goes to ColumnAxisBox, and any other Grid header goes to
                // RowAxisBox.
                string header = menu.Header.ToString();
                switch (controlDesigner.RelationalSchemaDesigner.ControlType)
                {
                    case RelationalControlType.Grid:
                        if (header == ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerColumnTextColumns)
                            controlDesigner.RelationalSchemaDesigner.ColumnAxisBox.AddSchemaToAxisElement(info, controlDesigner.RelationalSchemaDesigner);
                        else
                            controlDesigner.RelationalSchemaDesigner.RowAxisBox.AddSchemaToAxisElement(info, controlDesigner.RelationalSchemaDesigner);
                        break;
                    // List-style filters put "display columns" in the column box and every other
                    // choice in the row box.
                    case RelationalControlType.FilterComboBox:
                    case RelationalControlType.ListBox:
                        if (header == ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerColumnTextDisplayColumns)
                            controlDesigner.RelationalSchemaDesigner.ColumnAxisBox.AddSchemaToAxisElement(info, controlDesigner.RelationalSchemaDesigner);
                        else
                            controlDesigner.RelationalSchemaDesigner.RowAxisBox.AddSchemaToAxisElement(info, controlDesigner.RelationalSchemaDesigner);
                        break;
                    // For charts, Values goes to the column box and Columns to the row box. Any
                    // other header goes to the calculation box.
                    case RelationalControlType.Chart:
                    case RelationalControlType.ProportionChart:
                        if (header == ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerColumnTextValues)
                            controlDesigner.RelationalSchemaDesigner.ColumnAxisBox.AddSchemaToAxisElement(info, controlDesigner.RelationalSchemaDesigner);
                        else if (header == ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerColumnTextColumns)
                            controlDesigner.RelationalSchemaDesigner.RowAxisBox.AddSchemaToAxisElement(info, controlDesigner.RelationalSchemaDesigner);
                        else
                            controlDesigner.RelationalSchemaDesigner.CalculationAxisBox.AddSchemaToAxisElement(info, controlDesigner.RelationalSchemaDesigner);
                        break;
                    // Comparison charts use four boxes: Values maps to columns, Column to rows and
                    // Series Row to calculation. Everything else goes to the secondary column box.
                    case RelationalControlType.ComparisonChart:
                        if (header == ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerColumnTextValues)
                            controlDesigner.RelationalSchemaDesigner.ColumnAxisBox.AddSchemaToAxisElement(info, controlDesigner.RelationalSchemaDesigner);
                        else if (header == ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.PropertiesWindowChartTypeColumn)
                            controlDesigner.RelationalSchemaDesigner.RowAxisBox.AddSchemaToAxisElement(info, controlDesigner.RelationalSchemaDesigner);
                        else if (header == ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerCalculationTextSeriesRow)
                            controlDesigner.RelationalSchemaDesigner.CalculationAxisBox.AddSchemaToAxisElement(info, controlDesigner.RelationalSchemaDesigner);
                        else
                            controlDesigner.RelationalSchemaDesigner.SecondaryColumnAxisBox.AddSchemaToAxisElement(info, controlDesigner.RelationalSchemaDesigner);
                        break;

                    // For maps, Value goes to the column box and Shape Id to the row box. The
                    // remaining headers go to the calculation box.
                    case RelationalControlType.BubbleMap:
                    case RelationalControlType.ChoroplethMap:
                        if (header == ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerColumnTextValue)
                            controlDesigner.RelationalSchemaDesigner.ColumnAxisBox.AddSchemaToAxisElement(info, controlDesigner.RelationalSchemaDesigner);
                        else if (header == ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerRowTextShapeId)
                            controlDesigner.RelationalSchemaDesigner.RowAxisBox.AddSchemaToAxisElement(info, controlDesigner.RelationalSchemaDesigner);
                        else
                            controlDesigner.RelationalSchemaDesigner.CalculationAxisBox.AddSchemaToAxisElement(info, controlDesigner.RelationalSchemaDesigner);
                        break;
                    // Cards and gauges spread over five boxes: Actual Value, Target Value, Series
                    // and Sparkline Value. Any other header goes to the additional axis box.
                    case RelationalControlType.Card:
                    case RelationalControlType.Gauge:
                        if (header == ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerColumnTextActualValue)
                            controlDesigner.RelationalSchemaDesigner.ColumnAxisBox.AddSchemaToAxisElement(info, controlDesigner.RelationalSchemaDesigner);
                        else if (header == ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerRowTextTargetValue)
                            controlDesigner.RelationalSchemaDesigner.RowAxisBox.AddSchemaToAxisElement(info, controlDesigner.RelationalSchemaDesigner);
                        else if (header == ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerCalculationTextSeries)
                            controlDesigner.RelationalSchemaDesigner.CalculationAxisBox.AddSchemaToAxisElement(info, controlDesigner.RelationalSchemaDesigner);
                        else if (header == ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerColumnTextSparklineValue)
                            controlDesigner.RelationalSchemaDesigner.SparklineAxisBox.AddSchemaToAxisElement(info, controlDesigner.RelationalSchemaDesigner);
                        else
                            controlDesigner.RelationalSchemaDesigner.AdditionalAxisBox.AddSchemaToAxisElement(info, controlDesigner.RelationalSchemaDesigner);
                        break;
                    // For pivot grids, Values goes to the column box and Rows to the row box. All
                    // other headers go to the calculation box.
                    case RelationalControlType.PivotGrid:
                        if (header == ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerCalculationTextValues)
                            controlDesigner.RelationalSchemaDesigner.ColumnAxisBox.AddSchemaToAxisElement(info, controlDesigner.RelationalSchemaDesigner);
                        else if (header == ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerRowTextRows)
                            controlDesigner.RelationalSchemaDesigner.RowAxisBox.AddSchemaToAxisElement(info, controlDesigner.RelationalSchemaDesigner);
                        else
                            controlDesigner.RelationalSchemaDesigner.CalculationAxisBox.AddSchemaToAxisElement(info, controlDesigner.RelationalSchemaDesigner);
                        break;
                    case RelationalControlType.RangeNavigator:
                        if (header == ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerColumnTextValues)
                            controlDesigner.RelationalSchemaDesigner.ColumnAxisBox.AddSchemaToAxisElement(info, controlDesigner.RelationalSchemaDesigner);
                        else
                            controlDesigner.RelationalSchemaDesigner.RowAxisBox.AddSchemaToAxisElement(info, controlDesigner.RelationalSchemaDesigner);
                        break;
                    case RelationalControlType.TreeMap:
                        if (header == ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerColumnTextValues)
                            controlDesigner.RelationalSchemaDesigner.ColumnAxisBox.AddSchemaToAxisElement(info, controlDesigner.RelationalSchemaDesigner);
                        else
                            controlDesigner.RelationalSchemaDesigner.RowAxisBox.AddSchemaToAxisElement(info, controlDesigner.RelationalSchemaDesigner);
                        break;
                    // These single-field filters ignore the header, and the column always goes to
                    // the column box.
                    case RelationalControlType.RangeSlider:
                    case RelationalControlType.DatePicker:
                    case RelationalControlType.CheckBox:
                        controlDesigner.RelationalSchemaDesigner.ColumnAxisBox.AddSchemaToAxisElement(info, controlDesigner.RelationalSchemaDesigner);
                        break;
                    // Only the Rows header adds anything here. First, if RdbDictionary has an
                    // entry for the column's DataSourceName, the designer's DataEngine is switched
                    // to that entry's engine. The column is then added to the column box, so a
                    // filter area can pull fields from another source.
                    case RelationalControlType.FilterArea:
                        if (header == ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerRowTextRows)
                        {
                            if (DataSourceWizardViewModel.RdbDictionary.ContainsKey(info.DataSourceName))
                                    controlDesigner.RelationalSchemaDesigner.DataEngine = DataSourceWizardViewModel.RdbDictionary[info.DataSourceName].DataEngine;
                            controlDesigner.RelationalSchemaDesigner.ColumnAxisBox.AddSchemaToAxisElement(info, controlDesigner.RelationalSchemaDesigner);
                        }
                        break;
                    // Image widgets accept only the Columns header. Any other header adds nothing.
                    case RelationalControlType.Image:
                        if (header == ResourceWrapper.SchemaDesignerContextMenuSubtext + ResourceWrapper.RelationalSchemaDesignerColumnTextColumns)
                            controlDesigner.RelationalSchemaDesigner.ColumnAxisBox.AddSchemaToAxisElement(info, controlDesigner.RelationalSchemaDesigner);
                        break;
                    // The custom widget's definition is looked up by CustomWidgetKey in the main
                    // window's CustomWidgets. For every data field whose display name forms the
                    // header, the designer grid is walked three levels deep: Grid, then Grid, then
                    // AdornerDecorator. The column is added to each AxisElementBox whose
                    // CustomAxisType equals that display name.
                    case RelationalControlType.CustomWidget:
                        List<DataFields> dataFields = new List<DataFields>();
                        dataFields = ((Window)System.Windows.Application.Current.MainWindow as MainWindow).CustomWidgets[controlDesigner.RelationalSchemaDesigner.CustomWidgetKey].DataFields;
                        if (dataFields != null)
                        {
                            foreach (DataFields dataField in dataFields)
                            {
                                if (header == ResourceWrapper.SchemaDesignerContextMenuSubtext + dataField.DisplayName)
                                {
                                    foreach (var item in controlDesigner.RelationalSchemaDesigner.GridCustomWidgetSchemaDesigner.Children)
                                    {
                                        // The walk expects each level of children to be a Grid,
                                        // because the results of these casts are used without a
                                        // null check.
                                        foreach (var child in (item as Grid).Children)
                                        {
                                            foreach (var border in (child as Grid).Children)
                                            {
                                                AdornerDecorator adornerDecorator = border as AdornerDecorator;
                                                if (adornerDecorator != null)
                                                {
                                                    AxisElementBox axis = adornerDecorator.Child as AxisElementBox;
                                                    if (axis.CustomAxisType == dataField.DisplayName)
                                                    {
                                                        axis.CustomAxisType = dataField.DisplayName;
                                                        axis.AddSchemaToAxisElement(info, controlDesigner.RelationalSchemaDesigner);
                                                    }

                                                }
                                            }

                                        }
                                    }
                                }
                            }
                        }
                        break;
                    // Other control types add nothing.
                    default:
                        break;
                }
            }
        }
        #region Event Wiring

        /// <summary>
        /// Called once from the constructor, so each handler is attached once per instance. None
        /// are detached in the code shown here.
        /// </summary>
        private void WireEvents()
        {
            Loaded += ControlDesigner_Loaded;
            DataSourceList.SelectionChanged += DataSourceList_SelectionChanged;
            Unloaded += ControlDesigner_Unloaded;
            PreviewDragOver += ControlDesigner_PreviewDragOver;
            PreviewMouseMove += ControlDesigner_PreviewMouseMove;
            TabControlDesigner.SelectionChanged += tabControlDesigner_SelectionChanged;
            DatasetDesigner.Drop += DatasetDesigner_Drop;
            Drop += ControlDesigner_Drop;
            SchemaDesignerHolder.Drop += SchemaDesignerHolder_Drop;
            // The Escape handler is attached to KeyUp, so a drag is cancelled when the key is
            // released.
            KeyUp += ControlDesigner_PreviewKeyDown;
        }
        /// <summary>
        /// Cancels a drag in progress only while a drag adorner exists. The reference is cleared,
        /// the adorner layer is emptied and the drop border is removed.
        /// </summary>
        private void ControlDesigner_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape && Adorner != null)
            {
                Adorner = null;
                RemoveAdorners();
                RemoveBorder(true);
            }

        }
        /// <summary>
        /// Walks up from the element under the pointer. If the drop landed outside both an axis box
        /// and a dataset control, the wrong-place border cleanup runs. AddRemovedSchema runs either
        /// way, so a column dragged out of a box can still be put back.
        /// </summary>
        private void SchemaDesignerHolder_Drop(object sender, DragEventArgs e)
        {
            var axisBox = ResizingAdorner.FindParent<AxisElementBox>(e.OriginalSource as DependencyObject);
            var datasetControl = ResizingAdorner.FindParent<DataSetControl>(e.OriginalSource as DependencyObject);
            if (axisBox == null && datasetControl == null)
                RemoveBorderIfDroppedInWrongPlace(e);
            AddRemovedSchema(e);
        }
        /// <summary>
        /// Reads a SchemaInfo from the drag payload. A payload of any other kind gives null, and
        /// nothing happens.
        /// </summary>
        private void AddRemovedSchema(DragEventArgs e)
        {
            SchemaInfo sourceData = e.Data.GetData(typeof(SchemaInfo)) as SchemaInfo;

            if (sourceData != null)
            {
                // Restores a dragged column to its original slot only when its UniqueColumnName is
                // absent from the column, row, secondary, calculation, sparkline and bubble boxes,
                // so a drop that already landed in an axis box adds no duplicate.
                if (RelationalSchemaDesigner.ColumnAxisBox.SchemaInfos.All(i => i.UniqueColumnName != sourceData.UniqueColumnName)
                    && RelationalSchemaDesigner.RowAxisBox.SchemaInfos.All(i => i.UniqueColumnName != sourceData.UniqueColumnName)
                    && RelationalSchemaDesigner.SecondaryColumnAxisBox.SchemaInfos.All(i => i.UniqueColumnName != sourceData.UniqueColumnName)
                    && RelationalSchemaDesigner.CalculationAxisBox.SchemaInfos.All(i => i.UniqueColumnName != sourceData.UniqueColumnName)
                    && RelationalSchemaDesigner.SparklineAxisBox.SchemaInfos.All(i => i.UniqueColumnName != sourceData.UniqueColumnName)
                    && RelationalSchemaDesigner.BubbleAxisBox.SchemaInfos.All(i => i.UniqueColumnName != sourceData.UniqueColumnName) )
                {
                    // The column returns to the box named by its AxisType. GeoColumn maps to the
                    // bubble box and SparklineTooltip to the sparkline box. Each case returns at
                    // once, and any AxisType not listed here adds nothing. For example, a column
                    // with AxisType.Row that is found in none of the six boxes is appended again
                    // to RowAxisBox.
                    switch (sourceData.AxisType)
                    {
                        case AxisType.Column:
                            this.RelationalSchemaDesigner.ColumnAxisBox.SchemaInfos.Add(sourceData);
                            return;
                        case AxisType.Row:
                            this.RelationalSchemaDesigner.RowAxisBox.SchemaInfos.Add(sourceData);
                            return;
                        case AxisType.Calculation:
                            this.RelationalSchemaDesigner.CalculationAxisBox.SchemaInfos.Add(sourceData);
                            return;
                        case AxisType.Secondary:
                            this.RelationalSchemaDesigner.SecondaryColumnAxisBox.SchemaInfos.Add(sourceData);
                            return;
                        case AxisType.GeoColumn:
                            this.RelationalSchemaDesigner.BubbleAxisBox.SchemaInfos.Add(sourceData);
                            return;
                        case AxisType.SparklineTooltip:
                            this.RelationalSchemaDesigner.SparklineAxisBox.SchemaInfos.Add(sourceData);
                            return;
                    }
                }
            }
        }

        #endregion Event Wiring
    }
}
