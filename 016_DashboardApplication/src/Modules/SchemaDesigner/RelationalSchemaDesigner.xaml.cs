/*
 * Lays out the axis element boxes of a widget's data panel and keeps them all fed with the same
 * settings. Each public setter stores its value and then pushes it to every box that Boxes yields:
 * the seven fixed boxes first, then any boxes built for a custom widget's data fields. Setting
 * ControlType or CustomWidgetKey reruns LayoutBoxes. LayoutBoxes picks a title for each fixed box
 * from the widget type, hides each box left without a title, and rebuilds the custom boxes from
 * the main window's custom widget list. Boxes built there start from the stored fields, and later
 * setter calls reach them through Boxes.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using DashboardApplication.Localization;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Serialization;

namespace DashboardApplication.Modules.SchemaDesigner
{
    /// <summary>
    /// The data panel of a widget: the axis element boxes its type takes (columns, rows, series,
    /// secondary values, bubbles, sparkline, additional value, or one box per data field of a
    /// custom widget), each titled for that widget type and fed with the widget, its data source
    /// engine and its dashboard.
    /// </summary>
    public partial class RelationalSchemaDesigner : UserControl
    {
        /// <summary>
        /// These backing fields keep the last value set, so boxes created later by
        /// LayoutCustomWidgetBoxes start with the same type, engine, widget and dashboard as the
        /// fixed boxes.
        /// </summary>
        private RelationalControlType controlType;

        private RelationalEngine dataEngine;

        private DashboardReport currentDashboardReprt;

        private FrameworkElement controlName;

        /// <summary>
        /// Holds Guid.Empty until it is set; LayoutCustomWidgetBoxes looks this key up in the main
        /// window's custom widgets.
        /// </summary>
        private Guid customWidgetKey;

        public RelationalSchemaDesigner()
        {
            // Creates the named panels, headers and fixed boxes that the accessors and LayoutBoxes
            // below use.
            this.InitializeComponent();
        }

        /// <summary>
        /// These accessors return the fixed boxes as they are, so other code can reach one axis
        /// directly whether or not it is visible.
        /// </summary>
        public AxisElementBox ColumnAxisBox
        {
            get { return this.Part_ColumnAxisBox; }
        }

        public AxisElementBox RowAxisBox
        {
            get { return this.Part_RowAxisBox; }
        }

        public AxisElementBox CalculationAxisBox
        {
            get { return this.Part_CalculationAxisBox; }
        }

        public AxisElementBox SecondaryColumnAxisBox
        {
            get { return this.Part_SecondaryColumnAxisBox; }
        }

        public AxisElementBox BubbleAxisBox
        {
            get { return this.Part_BubbleAxisBox; }
        }

        public AxisElementBox SparklineAxisBox
        {
            get { return this.Part_SparklineAxisBox; }
        }

        public AxisElementBox AdditionalAxisBox
        {
            get { return this.Part_AdditionalAxisBox; }
        }

        /// <summary>The widget type, which decides the boxes shown and their titles.</summary>
        internal RelationalControlType ControlType
        {
            get
            {
                return this.controlType;
            }

            set
            {
                this.controlType = value;
                // The new type goes to every existing box first. LayoutBoxes then discards the
                // custom boxes and, for a custom widget, builds new ones that take the new type
                // from the field.
                this.ForEachBox(box => box.ControlType = value);
                this.LayoutBoxes();
            }
        }

        public RelationalEngine DataEngine
        {
            get
            {
                return this.dataEngine;
            }

            set
            {
                this.dataEngine = value;
                // Only the boxes that exist now receive the engine; custom boxes built later read
                // dataEngine when they are created.
                this.ForEachBox(box => box.DataEngine = value);
            }
        }

        public DashboardReport CurrentDashboardReprt
        {
            get
            {
                return this.currentDashboardReprt;
            }

            set
            {
                this.currentDashboardReprt = value;
                // Reaches the fixed boxes and the current custom boxes; boxes rebuilt later get
                // the stored value in LayoutCustomWidgetBoxes.
                this.ForEachBox(box => box.CurrentDashboardReprt = value);
            }
        }

        /// <summary>The widget whose fields the boxes edit.</summary>
        public FrameworkElement ControlName
        {
            get
            {
                return this.controlName;
            }

            set
            {
                this.controlName = value;
                // Every box is told which widget it edits, including custom boxes built for
                // earlier data fields.
                this.ForEachBox(box => box.ControlName = value);
            }
        }

        /// <summary>The custom widget whose data fields get a box each.</summary>
        public Guid CustomWidgetKey
        {
            get
            {
                return this.customWidgetKey;
            }

            set
            {
                this.customWidgetKey = value;
                // Changing the key rebuilds the custom boxes but leaves ControlType alone; under
                // any type other than CustomWidget, the rebuild just clears them.
                this.LayoutBoxes();
            }
        }

        /// <summary>
        /// This is a lazy iterator that walks the custom widget grid each time it is enumerated, so
        /// it always reflects the current custom boxes. It relies on the shape that
        /// LayoutCustomWidgetBoxes builds: every child of that grid is a Grid whose children are
        /// Grids, and any other element type there would make the casts throw.
        /// </summary>
        private IEnumerable<AxisElementBox> Boxes
        {
            get
            {
                yield return this.Part_ColumnAxisBox;
                yield return this.Part_RowAxisBox;
                yield return this.Part_CalculationAxisBox;
                yield return this.Part_SecondaryColumnAxisBox;
                yield return this.Part_BubbleAxisBox;
                yield return this.Part_SparklineAxisBox;
                yield return this.Part_AdditionalAxisBox;
                foreach (var fieldGrid in this.GridCustomWidgetSchemaDesigner.Children)
                {
                    foreach (var inner in ((Grid)fieldGrid).Children)
                    {
                        foreach (var element in ((Grid)inner).Children)
                        {
                            // The title TextBlock in each inner grid fails the as-check and is
                            // skipped; only the AdornerDecorator holds a box.
                            var decorator = element as AdornerDecorator;
                            if (decorator != null)
                            {
                                yield return (AxisElementBox)decorator.Child;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies the action in Boxes order: the fixed boxes first, then the custom boxes in row
        /// order.
        /// </summary>
        private void ForEachBox(Action<AxisElementBox> action)
        {
            foreach (var box in this.Boxes)
            {
                action(box);
            }
        }

        /// <summary>Shows the boxes the widget type takes, with the titles that type gives them.</summary>
        private void LayoutBoxes()
        {
            // A title left null hides its box, so each case sets only the titles its widget uses.
            // Card and Gauge, for example, set five titles, which leaves just the secondary column
            // and bubble boxes hidden.
            string columns = null, rows = null, calculations = null, secondary = null, bubbles = null, sparkline = null, additional = null;
            switch (this.controlType)
            {
                case RelationalControlType.Grid:
                    columns = ResourceWrapper.RelationalSchemaDesignerColumnTextColumns;
                    rows = ResourceWrapper.RelationalSchemaDesignerRowTextHiddenColumns;
                    break;
                case RelationalControlType.FilterComboBox:
                case RelationalControlType.ListBox:
                    columns = ResourceWrapper.RelationalSchemaDesignerColumnTextDisplayColumns;
                    rows = ResourceWrapper.RelationalSchemaDesignerRowTextDisplayValue;
                    break;
                // For these charts the row box reuses the resource that the Grid case gives its
                // column box.
                case RelationalControlType.Chart:
                case RelationalControlType.ProportionChart:
                    columns = ResourceWrapper.RelationalSchemaDesignerColumnTextValues;
                    rows = ResourceWrapper.RelationalSchemaDesignerColumnTextColumns;
                    calculations = ResourceWrapper.RelationalSchemaDesignerCalculationTextSeriesRow;
                    break;
                case RelationalControlType.ComparisonChart:
                    columns = ResourceWrapper.RelationalSchemaDesignerColumnTextValues;
                    rows = ResourceWrapper.PropertiesWindowChartTypeColumn;
                    calculations = ResourceWrapper.RelationalSchemaDesignerCalculationTextSeriesRow;
                    secondary = ResourceWrapper.RelationalSchemaDesignerSecondaryColumnTextValue;
                    break;
                case RelationalControlType.BubbleMap:
                    columns = ResourceWrapper.RelationalSchemaDesignerColumnTextValue;
                    rows = ResourceWrapper.RelationalSchemaDesignerRowTextShapeId;
                    calculations = ResourceWrapper.RelationalSchemaDesignerCalculationTextCalculations;
                    bubbles = ResourceWrapper.RelationalSchemaDesignerBubbleTextValues;
                    break;
                case RelationalControlType.ChoroplethMap:
                    columns = ResourceWrapper.RelationalSchemaDesignerColumnTextValue;
                    rows = ResourceWrapper.RelationalSchemaDesignerRowTextShapeId;
                    calculations = ResourceWrapper.RelationalSchemaDesignerCalculationTextCalculations;
                    break;
                case RelationalControlType.Card:
                case RelationalControlType.Gauge:
                    columns = ResourceWrapper.RelationalSchemaDesignerColumnTextActualValue;
                    rows = ResourceWrapper.RelationalSchemaDesignerRowTextTargetValue;
                    calculations = ResourceWrapper.RelationalSchemaDesignerCalculationTextSeries;
                    sparkline = ResourceWrapper.RelationalSchemaDesignerColumnTextSparklineValue;
                    additional = ResourceWrapper.RelationalSchemaDesignerColumnTextAdditionalValue;
                    break;
                // A pivot grid puts the values title on the column box and the columns title on
                // the calculation box.
                case RelationalControlType.PivotGrid:
                    columns = ResourceWrapper.RelationalSchemaDesignerCalculationTextValues;
                    rows = ResourceWrapper.RelationalSchemaDesignerRowTextRows;
                    calculations = ResourceWrapper.RelationalSchemaDesignerColumnTextColumns;
                    break;
                case RelationalControlType.RangeNavigator:
                    columns = ResourceWrapper.RelationalSchemaDesignerColumnTextValues;
                    rows = ResourceWrapper.RelationalSchemaDesignerRowTextArgument;
                    break;
                case RelationalControlType.TreeMap:
                    columns = ResourceWrapper.RelationalSchemaDesignerColumnTextValues;
                    rows = ResourceWrapper.RelationalSchemaDesignerRowTextDrilldown;
                    break;
                // A custom widget shows none of the seven fixed boxes; its boxes come only from
                // LayoutCustomWidgetBoxes.
                case RelationalControlType.CustomWidget:
                    break;
                // Any type not listed shows just the column box.
                default:
                    columns = ResourceWrapper.RelationalSchemaDesignerColumnTextColumns;
                    break;
            }

            ShowBox(this.ColumnAxisPanel, this.ColumnAxisHeader, columns);
            ShowBox(this.RowAxisPanel, this.RowAxisHeader, rows);
            ShowBox(this.CalculationAxisPanel, this.CalculationAxisHeader, calculations);
            ShowBox(this.SecondaryColumnAxisPanel, this.SecondaryColumnAxisHeader, secondary);
            ShowBox(this.BubbleAxisPanel, this.BubbleAxisHeader, bubbles);
            ShowBox(this.SparklineAxisPanel, this.SparklineAxisHeader, sparkline);
            ShowBox(this.AdditionalAxisPanel, this.AdditionalAxisHeader, additional);
            // Runs for every type, so switching away from CustomWidget also clears the old custom
            // boxes.
            this.LayoutCustomWidgetBoxes();
        }

        private static void ShowBox(FrameworkElement panel, TextBlock header, string title)
        {
            header.Text = title;
            // Only null hides a box; an empty title would still leave it visible.
            panel.Visibility = title == null ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>A custom widget gets one titled box for each data field it declares.</summary>
        private void LayoutCustomWidgetBoxes()
        {
            // Clears both children and row definitions first, so every call rebuilds from scratch
            // and the old boxes drop out of Boxes.
            this.GridCustomWidgetSchemaDesigner.Children.Clear();
            this.GridCustomWidgetSchemaDesigner.RowDefinitions.Clear();
            var mainWindow = Application.Current.MainWindow as MainWindow;
            // No custom boxes are built when the type is not CustomWidget, when the main window is
            // not a MainWindow, or when the key is not registered.
            if (this.controlType != RelationalControlType.CustomWidget || mainWindow == null || !mainWindow.CustomWidgets.ContainsKey(this.customWidgetKey))
            {
                return;
            }

            // Each data field gets a box whose CustomAxisType is the field's display name, so two
            // fields with the same display name get two boxes with the same axis name.
            foreach (DataFields dataField in mainWindow.CustomWidgets[this.customWidgetKey].DataFields)
            {
                var box = new AxisElementBox
                {
                    AxisType = AxisElementType.CustomWidget,
                    CustomAxisType = dataField.DisplayName,
                    CustomWidgetKey = this.customWidgetKey,
                    ControlType = this.controlType,
                    ControlName = this.controlName,
                    DataEngine = this.dataEngine,
                };
                // Builds the nesting that Boxes walks (field grid, then inner grid, then
                // decorator, then box), with the title in row 0 and the box in row 1.
                var inner = new Grid();
                inner.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                inner.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                inner.Children.Add(new TextBlock { Text = dataField.DisplayName, Margin = new Thickness(0, 4, 0, 4) });
                // The AdornerDecorator gives the box an adorner layer of its own inside the
                // dynamically built grid.
                var decorator = new AdornerDecorator { Child = box };
                Grid.SetRow(decorator, 1);
                inner.Children.Add(decorator);
                var fieldGrid = new Grid();
                fieldGrid.Children.Add(inner);
                this.GridCustomWidgetSchemaDesigner.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                // The row index is the child count before the add, so the first field lands in row
                // 0 and the second in row 1, each matching the row definition just added.
                Grid.SetRow(fieldGrid, this.GridCustomWidgetSchemaDesigner.Children.Count);
                this.GridCustomWidgetSchemaDesigner.Children.Add(fieldGrid);
                // The dashboard is assigned only after the box's axis type, key, widget type,
                // widget and engine are already set.
                box.CurrentDashboardReprt = this.currentDashboardReprt;
            }
        }
    }
}
