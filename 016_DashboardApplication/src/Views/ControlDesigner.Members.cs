/*
 * Hosts one widget for editing. The constructor takes the widget out of its dashboard frame, shows
 * it (or a frame around it) in ControlPlaceHolder, and fills the header, properties and data panel
 * holders for the widget's type. The data panel is a RelationalSchemaDesigner with seven axis
 * element boxes that take fields dragged as SchemaInfo. The drag handlers outline the box under
 * the pointer and clear every outline and adorner when a drag ends or drops. Dispose empties the
 * placeholder and hands the widget back to the frame it came from.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DashboardApplication.DashboardControls;
using DashboardApplication.DashboardControls.PropertyWindow.Views;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.DesignLayout;
using DashboardApplication.Model.DashboardCommandManager;
using DashboardApplication.Modules.Controls;
using DashboardApplication.Modules.SchemaDesigner;
using DashboardApplication.Views.Customization;
using SchemaInfo = Syncfusion.Dashboard.Base.Data.SchemaInfo;

namespace DashboardApplication.Views
{
    /// <summary>
    /// The design tab of one widget: the widget, moved out of its dashboard frame into the design
    /// view while the tab is open, and its data panel of axis element boxes.
    /// </summary>
    public partial class ControlDesigner : UserControl, IDisposable
    {
        /// <summary>
        /// Outline of an idle box, one pixel wide; RemoveBorder puts every box back to this brush.
        /// It is static, so all designers share the one instance.
        /// </summary>
        private static readonly Brush DefaultBoxBorder = (Brush)new BrushConverter().ConvertFromString("#FFB9B9B9");

        /// <summary>
        /// Outline of the box a SchemaInfo would drop into, drawn two pixels wide by the drag-over
        /// handler.
        /// </summary>
        private static readonly Brush DropTargetBorder = Brushes.DodgerBlue;

        /// <summary>
        /// The order matters: the widget is detached before it is placed in ControlPlaceHolder, and
        /// the frame is chosen before the header and properties pages, because both depend on it.
        /// </summary>
        public ControlDesigner(FrameworkElement control, DashboardControlsContainer selectedContainer, ObservableCollection<string> dataSources, DashboardReport currentDashboardReport)
            : this()
        {
            this._selectedContainer = selectedContainer;
            // ToList takes a snapshot, so later changes to the observable collection are not seen
            // here; a null collection becomes an empty list.
            this._dataSources = dataSources == null ? new System.Collections.Generic.List<string>() : dataSources.ToList();
            this.CurrentDashboardReprt = currentDashboardReport;
            this.Control = control;

            // The widget has one parent at a time: it leaves its dashboard frame for the design
            // view, and Dispose puts it back.
            if (selectedContainer != null && selectedContainer.Control != null && selectedContainer.Control.Content == control)
            {
                // This only happens when the frame holds exactly this widget; any other content of
                // the frame is left alone, and Dispose later relies on this empty slot.
                selectedContainer.Control.Content = null;
            }

            // When no frame is found, the bare widget stands in as ControlsContainer, and the "as
            // DashboardControlsContainer" casts below then yield null.
            this.ControlsContainer = (FrameworkElement)this.GetDashboardControlsContainer(control, selectedContainer) ?? control;
            this.ControlPlaceHolder.Content = this.ControlsContainer;
            if (this.ControlsContainer is DashboardControlsContainer)
            {
                // Only a real frame gets a title and subtitle header; a bare widget leaves the
                // header holder empty.
                this.ContainerHeaderHolder.Content = new ContainerHeaderWindow((DashboardControlsContainer)this.ControlsContainer);
            }

            // For a bare widget the page, the widget action page and the container properties page
            // all receive a null container.
            this.PropertiesHolder.Content = CreatePropertiesWindow(control, this.ControlsContainer as DashboardControlsContainer);
            this.WidgetActionPage.ControlsContainer = this.ControlsContainer as DashboardControlsContainer;
            this.ContainerPropertiesPage.ControlsContainer = this.ControlsContainer as DashboardControlsContainer;

            var dataControl = control as DashboardDataControl;
            // Widgets that are not DashboardDataControl start with no DataEngine until a data
            // source is chosen in the list.
            this.DataEngine = dataControl != null ? dataControl.DataEngine : null;
            var customWidget = control as DashboardCustomWidget;
            this.RelationalSchemaDesigner = new RelationalSchemaDesigner
            {
                ControlName = control,
                DataEngine = this.DataEngine,
                CurrentDashboardReprt = currentDashboardReport,
            };
            // Only custom widgets carry a key that identifies them to the schema designer.
            if (customWidget != null)
            {
                this.RelationalSchemaDesigner.CustomWidgetKey = customWidget.CustomWidgetKey;
            }

            // The type sets which kind of data the axis boxes accept; None is used when the widget
            // matches no known type.
            this.RelationalSchemaDesigner.ControlType = GetRelationalControlType(control);
            this.SchemaDesignerHolder.Content = this.RelationalSchemaDesigner;
        }

        /// <summary>
        /// With no frame given, the constructor detaches nothing, and Dispose later has no frame to
        /// return the widget to.
        /// </summary>
        public ControlDesigner(FrameworkElement control, ObservableCollection<string> dataSources, DashboardReport currentDashboardReport)
            : this(control, null, dataSources, currentDashboardReport)
        {
        }

        /// <summary>The widget being designed.</summary>
        public FrameworkElement Control { get; private set; }

        /// <summary>The frame of the widget in the design view, or the widget when it has none.</summary>
        public FrameworkElement ControlsContainer { get; private set; }

        /// <summary>The axis element boxes of the widget's data panel each take the widget's type of data.</summary>
        internal static RelationalControlType GetRelationalControlType(FrameworkElement control)
        {
            // The checks run top to bottom and the first matching type wins. A type that derives
            // from another listed type must be tested before its base, or it would be reported as
            // the base.
            if (control is DashboardEjGrid) return RelationalControlType.Grid;
            if (control is DashboardEjFilterComboBox) return RelationalControlType.FilterComboBox;
            if (control is DashboardEjListBox) return RelationalControlType.ListBox;
            if (control is DashboardEjProportionChart) return RelationalControlType.ProportionChart;
            if (control is DashboardEjComparisonChart) return RelationalControlType.ComparisonChart;
            if (control is DashboardEjChart) return RelationalControlType.Chart;
            if (control is DashboardEjBubbleMap) return RelationalControlType.BubbleMap;
            if (control is DashboardEjChoroplethMap) return RelationalControlType.ChoroplethMap;
            if (control is DashboardEjCard) return RelationalControlType.Card;
            if (control is DashboardEjGauge) return RelationalControlType.Gauge;
            if (control is DashboardPivotGrid) return RelationalControlType.PivotGrid;
            if (control is DashboardEjRangeNavigator) return RelationalControlType.RangeNavigator;
            if (control is DashboardEjTreeMap) return RelationalControlType.TreeMap;
            if (control is DashboardEjRangeSlider) return RelationalControlType.RangeSlider;
            if (control is DashboardEjDatePicker) return RelationalControlType.DatePicker;
            if (control is DashboardEjCheckBox) return RelationalControlType.CheckBox;
            if (control is DashboardFilterArea) return RelationalControlType.FilterArea;
            if (control is DashboardImage) return RelationalControlType.Image;
            if (control is DashboardCustomWidget) return RelationalControlType.CustomWidget;
            return RelationalControlType.None;
        }

        /// <summary>The properties page of the widget's type, showing the widget and its frame; a
        /// widget with no page of its own (list box, check box, date picker) shows only its frame's.</summary>
        internal static FrameworkElement CreatePropertiesWindow(FrameworkElement control, DashboardControlsContainer container)
        {
            // The chart and grid pages are the only ones that take the main window's view model.
            // It is read before any type check, so the application's main window must be a
            // MainWindow even for widgets that get no page.
            var mainWindowViewModel = ((MainWindow)Application.Current.MainWindow).ViewModel;
            // As in GetRelationalControlType, the proportion and comparison charts are tested
            // before the general chart.
            if (control is DashboardEjProportionChart)
            {
                var page = new ProportionChartPropertiesWindow(mainWindowViewModel);
                page.ViewModel.ControlsContainer = container;
                page.ViewModel.EjProportionChart = (DashboardEjProportionChart)control;
                return page;
            }

            if (control is DashboardEjComparisonChart)
            {
                var page = new ComparisonChartPropertiesWindow(mainWindowViewModel);
                page.ViewModel.ControlsContainer = container;
                page.ViewModel.EjComparisonChart = (DashboardEjComparisonChart)control;
                return page;
            }

            if (control is DashboardEjChart)
            {
                var page = new ChartPropertiesWindow(mainWindowViewModel);
                page.ViewModel.ControlsContainer = container;
                page.ViewModel.EjChart = (DashboardEjChart)control;
                return page;
            }

            if (control is DashboardEjGrid)
            {
                var page = new EjGridPropertiesWindow(mainWindowViewModel);
                page.ViewModel.ControlsContainer = container;
                page.ViewModel.EjGrid = (DashboardEjGrid)control;
                return page;
            }

            if (control is DashboardPivotGrid)
            {
                var page = new PivotGridPropertiesWindow();
                page.ViewModel.ControlsContainer = container;
                page.ViewModel.PivotGrid = (DashboardPivotGrid)control;
                return page;
            }

            if (control is DashboardEjFilterComboBox)
            {
                var page = new EjFilterComboProperties();
                page.ViewModel.ControlsContainer = container;
                page.ViewModel.EjFilterComboBox = (DashboardEjFilterComboBox)control;
                return page;
            }

            if (control is DashboardEjBubbleMap)
            {
                var page = new EjBubbleMapProperties();
                page.ViewModel.ControlsContainer = container;
                page.ViewModel.EjBubbleMap = (DashboardEjBubbleMap)control;
                return page;
            }

            if (control is DashboardEjChoroplethMap)
            {
                var page = new EjChoroplethMapProperties();
                page.ViewModel.ControlsContainer = container;
                page.ViewModel.EjChoroplethMap = (DashboardEjChoroplethMap)control;
                return page;
            }

            if (control is DashboardEjCard)
            {
                var page = new EjCardProperties();
                page.ViewModel.ControlsContainer = container;
                page.ViewModel.EjCard = (DashboardEjCard)control;
                return page;
            }

            if (control is DashboardEjGauge)
            {
                var page = new EjGaugePropertiesUserControl();
                page.ViewModel.ControlsContainer = container;
                page.ViewModel.EjGauge = (DashboardEjGauge)control;
                return page;
            }

            if (control is DashboardEjRangeNavigator)
            {
                var page = new EjRangeNavigatorsPropertiesWindow();
                page.ViewModel.ControlsContainer = container;
                page.ViewModel.EjRangeNavigator = (DashboardEjRangeNavigator)control;
                return page;
            }

            if (control is DashboardEjRangeSlider)
            {
                var page = new EjRangeSliderPropertiesWindow();
                page.ViewModel.ControlsContainer = container;
                page.ViewModel.EjRangeSlider = (DashboardEjRangeSlider)control;
                return page;
            }

            if (control is DashboardEjTreeMap)
            {
                var page = new EjTreeMapProperties();
                page.ViewModel.ControlsContainer = container;
                page.ViewModel.EjTreeMap = (DashboardEjTreeMap)control;
                return page;
            }

            if (control is DashboardCustomWidget)
            {
                var page = new CustomWidgetsPropertiesWindow();
                page.ViewModel.ControlsContainer = container;
                page.ViewModel.CustomWidget = (DashboardCustomWidget)control;
                return page;
            }

            if (control is DashboardFilterArea)
            {
                var page = new EjFilterAreaProperties();
                page.ViewModel.ControlsContainer = container;
                page.ViewModel.DashboardFilterArea = (DashboardFilterArea)control;
                return page;
            }

            if (control is DashboardImage)
            {
                var page = new ImagePropertiesWindow();
                page.ViewModel.ControlsContainer = container;
                page.ViewModel.DashboardImage = (DashboardImage)control;
                return page;
            }

            // For any type not listed here the result is null, and the properties holder shows
            // nothing.
            return null;
        }

        /// <summary>Puts the design view in design mode once it shows.</summary>
        internal void ControlDesignerLoadAction()
        {
            // Design mode is set on the frame only when ControlsContainer really is a frame, not
            // the bare widget.
            var container = this.ControlsContainer as DashboardControlsContainer;
            if (container != null)
            {
                container.IsInDesignMode = true;
            }

            var dataControl = this.Control as DashboardDataControl;
            if (dataControl != null)
            {
                dataControl.IsInControlDesign = true;
            }

            // A data source already picked in the list is kept. The engine's own source name only
            // fills an empty choice, and only when the widget has an engine.
            if (string.IsNullOrEmpty(this.DataSourceItem) && this.DataEngine != null)
            {
                this.DataSourceItem = this.DataEngine.DataSourceName;
            }
        }

        private void ResetIsControlDesignerLoadedProperty()
        {
            // Only grid widgets carry this flag; for any other widget this does nothing.
            var grid = this.Control as DashboardEjGrid;
            if (grid != null)
            {
                grid.IsControlDesignerLoaded = false;
            }
        }

        /// <summary>The widget takes its data from the data source chosen in the list.</summary>
        private void DataSourceList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string dataSourceName = this.DataSourceList.SelectedItem as string;
            // A null selection, a missing dictionary or a name the dictionary lacks returns at
            // once, so the previous engine and schema stay in place.
            if (dataSourceName == null || DataSourceWizardViewModel.RdbDictionary == null || !DataSourceWizardViewModel.RdbDictionary.ContainsKey(dataSourceName))
            {
                return;
            }

            // All four updates go together, so this designer, the schema designer and the dataset
            // panel end up on the same engine and schema.
            this.DataSourceItem = dataSourceName;
            this.DataEngine = DataSourceWizardViewModel.RdbDictionary[dataSourceName].DataEngine;
            this.RelationalSchemaDesigner.DataEngine = this.DataEngine;
            this.DatasetDesigner.RelationalDataSource = DataSourceWizardViewModel.RdbDictionary[dataSourceName].SchemaDetails;
        }

        /// <summary>The box under a dragged field is outlined as the place it will go.</summary>
        private void ControlDesigner_PreviewDragOver(object sender, DragEventArgs e)
        {
            // Every outline is reset on each drag-over event, so only the box under the pointer
            // stays blue. Passing false leaves the holder's border as it is during the drag.
            this.RemoveBorder(false);
            var box = ResizingAdorner.FindParent<AxisElementBox>(e.OriginalSource as DependencyObject);
            // FindParent walks up from the element under the pointer. Only a SchemaInfo payload
            // highlights the box, so other drag data shows no target.
            if (box != null && e.Data.GetDataPresent(typeof(SchemaInfo)))
            {
                box.ListBoxAxisElements.BorderBrush = DropTargetBorder;
                box.ListBoxAxisElements.BorderThickness = new Thickness(2);
            }
        }

        /// <summary>A drag that ended outside the designer leaves no adorner behind.</summary>
        private void ControlDesigner_PreviewMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Released button with an adorner still recorded means the drop happened elsewhere, so
            // the same cleanup as a drop runs here once; clearing Adorner stops it from repeating
            // on later moves.
            if (e.LeftButton != System.Windows.Input.MouseButtonState.Pressed && this.Adorner != null)
            {
                this.Adorner = null;
                this.RemoveAdorners();
                this.RemoveBorder(true);
            }
        }

        /// <summary>
        /// After any drop on the designer, the adorner reference, the adorners themselves and all
        /// outlines, including the holder's, are cleared.
        /// </summary>
        private void ControlDesigner_Drop(object sender, DragEventArgs e)
        {
            this.Adorner = null;
            this.RemoveAdorners();
            this.RemoveBorder(true);
        }

        /// <summary>A field dragged from a box back to the data set panel leaves the widget.</summary>
        private void DatasetDesigner_Drop(object sender, DragEventArgs e)
        {
            // The source list box travels under the "DragSource" key. Its enclosing AxisElementBox
            // tells which axis the field is leaving.
            var source = e.Data.GetData("DragSource") as ListBox;
            var schemaInfo = e.Data.GetData(typeof(SchemaInfo)) as SchemaInfo;
            var box = source == null ? null : ResizingAdorner.FindParent<AxisElementBox>(source);
            // Both the source box and the field must be found. A field dragged in from the dataset
            // panel itself has no source box and is not removed.
            if (box != null && schemaInfo != null)
            {
                this.RemoveSchemaInfo(schemaInfo, box);
                // Marking the event handled stops the routed Drop from reaching handlers further
                // up that don't ask for handled events, so outlines are cleared on the next line
                // either way.
                e.Handled = true;
            }

            this.RemoveBorder(true);
        }

        private void RemoveBorderIfDroppedInWrongPlace(DragEventArgs e)
        {
            // Same cleanup as a drop on the designer: the adorner reference, the adorners, then
            // every outline including the holder's.
            this.Adorner = null;
            this.RemoveAdorners();
            this.RemoveBorder(true);
        }

        /// <summary>Takes the drop outlines off the boxes.</summary>
        private void RemoveBorder(bool includeHolder)
        {
            // Before the schema designer exists there are no boxes to reset.
            if (this.RelationalSchemaDesigner == null)
            {
                return;
            }

            // The seven axis boxes, the same set that RefreshSchema walks; a new axis box must be
            // added to both lists.
            foreach (var box in new[] { this.RelationalSchemaDesigner.ColumnAxisBox, this.RelationalSchemaDesigner.RowAxisBox, this.RelationalSchemaDesigner.CalculationAxisBox, this.RelationalSchemaDesigner.SecondaryColumnAxisBox, this.RelationalSchemaDesigner.BubbleAxisBox, this.RelationalSchemaDesigner.SparklineAxisBox, this.RelationalSchemaDesigner.AdditionalAxisBox })
            {
                box.ListBoxAxisElements.BorderBrush = DefaultBoxBorder;
                box.ListBoxAxisElements.BorderThickness = new Thickness(1);
            }

            // Only the end of a drag clears the holder's border; the drag-over handler passes
            // false.
            if (includeHolder)
            {
                this.SchemaDesignerHolder.BorderBrush = null;
            }
        }

        /// <summary>Removes the drag adorners from the designer.</summary>
        internal void RemoveAdorners()
        {
            // There may be no adorner layer above the designer, and the layer may hold no adorners
            // for it; either case leaves nothing to remove.
            var layer = AdornerLayer.GetAdornerLayer(this);
            var adorners = layer == null ? null : layer.GetAdorners(this);
            if (adorners != null)
            {
                foreach (var adorner in adorners)
                {
                    layer.Remove(adorner);
                }
            }
        }

        /// <summary>Takes a field out of its box and the widget's report, as an undoable change.</summary>
        internal void RemoveSchemaInfo(SchemaInfo schemaInfo, AxisElementBox axisElementBox)
        {
            // The change is registered as a command and then run through the command manager, not
            // applied to the box directly. The box supplies the axis the field leaves and the
            // report supplies its active report.
            DashboardCommandManagerInformation.SetCommand(new AxisElementChangedCommand(this.CurrentDashboardReprt.ActiveReport, schemaInfo, axisElementBox.AxisType, false, axisElementBox, false, 0, this.RelationalSchemaDesigner));
            new DashboardCommandManagerInformation().Execute();
        }

        /// <summary>The boxes list the report's fields again after a drop elsewhere.</summary>
        internal void RefreshSchema(DragEventArgs e)
        {
            // Without a schema designer or a report there is nothing to refresh.
            if (this.RelationalSchemaDesigner == null || this.CurrentDashboardReprt == null)
            {
                return;
            }

            // Each box reloads its fields from the current report, so a change made elsewhere
            // shows in all seven boxes.
            foreach (var box in new[] { this.RelationalSchemaDesigner.ColumnAxisBox, this.RelationalSchemaDesigner.RowAxisBox, this.RelationalSchemaDesigner.CalculationAxisBox, this.RelationalSchemaDesigner.SecondaryColumnAxisBox, this.RelationalSchemaDesigner.BubbleAxisBox, this.RelationalSchemaDesigner.SparklineAxisBox, this.RelationalSchemaDesigner.AdditionalAxisBox })
            {
                box.RefreshAxisElement(this.CurrentDashboardReprt);
            }
        }

        /// <summary>Drops the value filters of every field of the widget's report.</summary>
        internal void ClearAllFilters()
        {
            // A missing report or active report leaves the filters and the clear button untouched.
            if (this.CurrentDashboardReprt == null || this.CurrentDashboardReprt.ActiveReport == null)
            {
                return;
            }

            var report = this.CurrentDashboardReprt.ActiveReport;
            // Columns, rows and calculations together: for a report with two columns, one row and
            // one calculation, four fields lose their filter flag and values.
            foreach (var schemaInfo in report.ColumnElements.Concat(report.RowElements).Concat(report.Calculations))
            {
                schemaInfo.IsFilter = false;
                schemaInfo.FilterValues.Clear();
            }

            // With no filter left, the clear button is turned off.
            this.IsClearButtonEnable = false;
        }

        /// <summary>The widget goes back to its dashboard frame when its tab closes.</summary>
        public void Dispose()
        {
            // Emptying the placeholder first frees the widget or its frame from the design view
            // before it is put back anywhere else.
            this.ControlPlaceHolder.Content = null;
            var container = this.ControlsContainer as DashboardControlsContainer;
            // When the frame shown here is a different one from the frame the widget came from,
            // that frame lets go of the widget so it can return.
            if (container != null && container != this._selectedContainer)
            {
                container.Control.Content = null;
            }

            // The widget is restored only into an empty slot, so content placed in the frame
            // meanwhile is not overwritten. With no original frame, the widget stays detached.
            if (this._selectedContainer != null && this._selectedContainer.Control != null && this._selectedContainer.Control.Content == null)
            {
                this._selectedContainer.Control.Content = this.Control;
            }

            GC.SuppressFinalize(this);
        }
    }
}
