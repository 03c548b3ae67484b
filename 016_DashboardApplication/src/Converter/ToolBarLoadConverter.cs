/*
 * Picks the toolbar the designer shows. A multi-binding passes the selected element and the active
 * designer surface, and Convert builds a new toolbar whose view model points at that element. For
 * a dashboard or control designer it runs a chain of type checks over the selected widget and
 * falls back to the dashboard designer toolbar. For a data design view it returns the data source
 * toolbar. Selection state is read from the application's MainWindow, its DesignerTab and the
 * dashboard canvas, so results depend on that window's state at the moment the binding updates.
 */
namespace DashboardApplication.Converter
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;
    using System.Diagnostics.CodeAnalysis;

    using DashboardApplication.CustomControls;
    using DashboardApplication.Modules.Controls;
    using DashboardApplication.DataConnection.Views;
    using DashboardApplication.DesignLayout;
    using DashboardApplication.DashboardControls;
    using DashboardApplication.Views;
    using DashboardApplication.Views.ToolBars;

    /// <summary>
    /// Holds no state of its own. Each Convert call reads the bindings and the live window and
    /// returns a freshly constructed toolbar, or null.
    /// </summary>
    public class ToolBarLoadConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        /// <summary>
        /// values[0] carries the selected element or its container, and values[1] carries the
        /// active designer surface. At least two entries are needed, because values[1] is read
        /// without a length check. Returns null when no case applies.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals")]
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // The designer branches read their selection through Application.Current.MainWindow
            // cast to MainWindow. Without a main window, nothing is built and the method returns
            // null.
            if (Application.Current.MainWindow != null)
            {
                var designer = values[1] as DashboardDesigner;
                // A dashboard designer or a control designer leads into the widget lookup, and any
                // other surface is tried as a DataDesignView further down. When values[1] is a
                // ControlDesigner, designer stays null.
                if (designer != null || values[1] is ControlDesigner)
                {
                    // A bound element takes this path. The else-if below handles an empty slot
                    // while a control-designer tab is selected.
                    if (values[0] != null)
                    {
                        // A label is matched before any selection state is read. It gets its
                        // toolbar even when neither the canvas nor a designer tab reports a
                        // selection.
                        var label = values[0] as DashboardLabel;

                        if (label != null)
                        {
                            // The nested initializer ViewModel = { Label = label } creates no view
                            // model. It sets Label on the one the toolbar already holds, so
                            // ViewModel must be non-null right after construction.
                            return new LabelToolBar { ViewModel = { Label = label } };
                        }

                        // Finds the widget hosted by the selected designer tab when that tab's
                        // content is a ControlDesigner, otherwise null. The selected tab item must
                        // be a DesignerTabItem and the window a MainWindow, or the chained member
                        // accesses throw NullReferenceException.
                        var selectedcontrol = (Application.Current.MainWindow as MainWindow).DesignerTab.SelectedItem !=null && ((Application.Current.MainWindow as MainWindow).DesignerTab.SelectedItem as DesignerTabItem).Content is ControlDesigner ? ((((Application.Current.MainWindow as MainWindow).DesignerTab.SelectedItem as DesignerTabItem).Content as ControlDesigner).Control as DashboardDataControl):null;

                        // Either a control selected on the dashboard canvas or a widget in a
                        // control-designer tab counts as a selection. With neither, the else
                        // branch returns the dashboard-level toolbar.
                        if ((Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignCanvas.SelectedControl != null || selectedcontrol!=null)
                        {
                            var designerContainer = values[0] as DashboardControlsContainer;

                            // If values[0] is neither a container nor paired with a tab widget,
                            // nothing matches and null is returned, even though the canvas reports
                            // a selection.
                            if (designerContainer != null || selectedcontrol !=null)
                            {
                                // A container's SelectedControl wins over the tab's widget. If
                                // that SelectedControl is null, every cast below fails and the
                                // method ends with null.
                                FrameworkElement control = designerContainer != null ? designerContainer.SelectedControl : selectedcontrol;
                                var dashboardEjGrid = control as DashboardEjGrid;

                                // The first successful cast decides the toolbar. For a class that
                                // derives from another class tested here, the order of these
                                // checks decides which toolbar it gets.
                                if (dashboardEjGrid != null)
                                {
                                    return new EjGridToolBar { ViewModel = { EjGrid = dashboardEjGrid } };
                                }

                                var dashboardEjBubbleMap = control as DashboardEjBubbleMap;

                                if (dashboardEjBubbleMap != null)
                                {
                                    return new BubbleMapToolBar { ViewModel = { EjBubbleMap = dashboardEjBubbleMap } };
                                }

                                var dashboardEjCard = control as DashboardEjCard;

                                if (dashboardEjCard != null)
                                {
                                    return new EjCardToolBar { ViewModel = { EjCard = dashboardEjCard } };
                                }

                                var dashboardEjChart = control as DashboardEjChart;

                                if (dashboardEjChart != null)
                                {
                                    return new EjChartToolBar { ViewModel = { EjChart = dashboardEjChart } };
                                }

                                var dashboardEjCheckBox = control as DashboardEjCheckBox;

                                if (dashboardEjCheckBox != null)
                                {
                                    return new CheckBoxToolBar { ViewModel = { EjCheckBox = dashboardEjCheckBox } };
                                }

                                var dashboardEjChoroplethMap = control as DashboardEjChoroplethMap;

                                if (dashboardEjChoroplethMap != null)
                                {
                                    return new ChoroplethMapToolBar { ViewModel = { EjChoroplethMap = dashboardEjChoroplethMap } };
                                }

                                var dashboardEjComparisonChart = control as DashboardEjComparisonChart;

                                if (dashboardEjComparisonChart != null)
                                {
                                    return new EjComparisonChartToolBar { ViewModel = { EjComparisonChart = dashboardEjComparisonChart } };
                                }

                                // In this branch, custom widgets are tested between comparison
                                // charts and date pickers. The tab-only branch below tests them
                                // last.
                                var dashboardCustomWidget = control as DashboardCustomWidget;

                                if (dashboardCustomWidget != null)
                                {
                                    return new CustomWidgetToolBar { ViewModel = { DashboardCustomWidget = dashboardCustomWidget } };
                                }

                                var dashboardEjDatePicker = control as DashboardEjDatePicker;

                                if (dashboardEjDatePicker != null)
                                {
                                    return new EjDatePickerToolBar { ViewModel = { EjDatePicker = dashboardEjDatePicker } };
                                }

                                var dashboardEjComboBox = control as DashboardEjFilterComboBox;

                                if (dashboardEjComboBox != null)
                                {
                                    // Filter combo boxes get the global filter toolbar, which
                                    // receives the control through its EjComboBox property.
                                    return new GlobalFilterToolBar { ViewModel = { EjComboBox = dashboardEjComboBox } };
                                }

                                var dashboardEjGauge = control as DashboardEjGauge;

                                if (dashboardEjGauge != null)
                                {
                                    return new EjGaugeToolBar { ViewModel = { EjGauge = dashboardEjGauge } };
                                }

                                var dashboardEjListBox = control as DashboardEjListBox;

                                if (dashboardEjListBox != null)
                                {
                                    return new ListBoxToolBar { ViewModel = { EJListBox = dashboardEjListBox } };
                                }

                                var dashboardEjProportionChart = control as DashboardEjProportionChart;

                                if (dashboardEjProportionChart != null)
                                {
                                    return new EjProportionChartToolBar { ViewModel = { EjProportionChart = dashboardEjProportionChart } };
                                }

                                var dashboardEjRangeNavigator = control as DashboardEjRangeNavigator;

                                if (dashboardEjRangeNavigator != null)
                                {
                                    return new EjRangeNavigatorToolBar { ViewModel = { EjRangeNavigator = dashboardEjRangeNavigator } };
                                }


                                var dashboardEjRangeSlider = control as DashboardEjRangeSlider;

                                if (dashboardEjRangeSlider != null)
                                {
                                    return new EjRangeSliderToolBar { ViewModel = { EjRangeSlider = dashboardEjRangeSlider } };
                                }

                                var dashboardEjTreeMap = control as DashboardEjTreeMap;

                                if (dashboardEjTreeMap != null)
                                {
                                    return new TreeMapToolBar { ViewModel = { EjTreeMap = dashboardEjTreeMap } };
                                }


                                // Pivot grids, filter areas and images are checked after all
                                // chart, map and input widgets.
                                var dashboardEjPivot = control as DashboardPivotGrid;

                                if (dashboardEjPivot != null)
                                {
                                    return new PivotGridToolBar { ViewModel = { PivotGrid = dashboardEjPivot } };
                                }

                                var dashboardFilterArea = control as DashboardFilterArea;
                                if (dashboardFilterArea != null)
                                {
                                    return new EjFilterAreaToolbar { ViewModel = { DashboardFilterArea = dashboardFilterArea } };
                                }

                                // Images come last in this branch. The toolbar's position selector
                                // is set from the image's current Stretch before the toolbar is
                                // returned.
                                var dashboardEjImage = control as DashboardImage;
                                if (dashboardEjImage != null)
                                {
                                    var imageToolBar = new ImageToolBar { ViewModel = { Image = dashboardEjImage } };
                                    // Maps Stretch to selector entries: Fill gives index 1,
                                    // Uniform 2, UniformToFill 3, and anything else, such as
                                    // Stretch.None, gives 0. The index is set directly, so it
                                    // relies on the order of the selector's items.
                                    switch (imageToolBar.ViewModel.Image.Stretch)
                                    {
                                        case System.Windows.Media.Stretch.Fill:
                                            imageToolBar.Part_ImagePosition.SelectedIndex = 1;
                                            break;
                                        case System.Windows.Media.Stretch.Uniform:
                                            imageToolBar.Part_ImagePosition.SelectedIndex = 2;
                                            break;
                                        case System.Windows.Media.Stretch.UniformToFill:
                                            imageToolBar.Part_ImagePosition.SelectedIndex = 3;
                                            break;
                                        default:
                                            imageToolBar.Part_ImagePosition.SelectedIndex = 0;
                                            break;
                                    }
                                    return imageToolBar;
                                }
                            }
                        }
                        else
                        {
                            // Reached when an element is bound but nothing is selected. designer
                            // is null here when values[1] was a ControlDesigner.
                            return new DashboardDesignerToolBar { ViewModel = { DashboardDesigner = designer } };
                        }
                    }
                    else if (values[0] == null && (Application.Current.MainWindow as MainWindow).DesignerTab.SelectedItem != null && ((Application.Current.MainWindow as MainWindow).DesignerTab.SelectedItem as DesignerTabItem).Content is ControlDesigner)
                    {
                        // With no element bound, the widget of the selected control-designer tab
                        // is written into values[0], which changes the array the binding passed
                        // in. That widget is then tested the same way as in the branch above.
                        values[0] = (((Application.Current.MainWindow as MainWindow).DesignerTab.SelectedItem as DesignerTabItem).Content as ControlDesigner).Control as DashboardDataControl;
                        var label = values[0];
                        // Here images and labels are tested first, before the grid and chart
                        // checks, unlike the branch above.
                        var dashboardEjImage = label as DashboardImage;
                        if (dashboardEjImage != null)
                        {
                            var imageToolBar = new ImageToolBar { ViewModel = { Image = dashboardEjImage } };
                            // Same Stretch-to-index mapping as above: Fill 1, Uniform 2,
                            // UniformToFill 3, anything else 0.
                            switch (imageToolBar.ViewModel.Image.Stretch)
                            {
                                case System.Windows.Media.Stretch.Fill:
                                    imageToolBar.Part_ImagePosition.SelectedIndex = 1;
                                    break;
                                case System.Windows.Media.Stretch.Uniform:
                                    imageToolBar.Part_ImagePosition.SelectedIndex = 2;
                                    break;
                                case System.Windows.Media.Stretch.UniformToFill:
                                    imageToolBar.Part_ImagePosition.SelectedIndex = 3;
                                    break;
                                default:
                                    imageToolBar.Part_ImagePosition.SelectedIndex = 0;
                                    break;
                            }
                            return imageToolBar;
                        }

                        var dashboardEjLabel = label as DashboardLabel;
                        if (dashboardEjLabel != null)
                        {
                            return new LabelToolBar { ViewModel = { Label = dashboardEjLabel } };
                        }
                        // Reads the same tab widget again through the same chain of casts, so it
                        // equals values[0] at this point.
                        var Selectedcontrol = ((((Application.Current.MainWindow as MainWindow).DesignerTab.SelectedItem as DesignerTabItem).Content as ControlDesigner).Control as DashboardDataControl);

                        var dashboardEjGrid = Selectedcontrol as DashboardEjGrid;

                        if (dashboardEjGrid != null)
                        {
                            return new EjGridToolBar { ViewModel = { EjGrid = dashboardEjGrid } };
                        }

                        var dashboardEjBubbleMap = Selectedcontrol as DashboardEjBubbleMap;

                        if (dashboardEjBubbleMap != null)
                        {
                            return new BubbleMapToolBar { ViewModel = { EjBubbleMap = dashboardEjBubbleMap } };
                        }

                        var dashboardEjCard = Selectedcontrol as DashboardEjCard;

                        if (dashboardEjCard != null)
                        {
                            return new EjCardToolBar { ViewModel = { EjCard = dashboardEjCard } };
                        }

                        var dashboardEjChart = Selectedcontrol as DashboardEjChart;

                        if (dashboardEjChart != null)
                        {
                            return new EjChartToolBar { ViewModel = { EjChart = dashboardEjChart } };
                        }

                        var dashboardEjCheckBox = Selectedcontrol as DashboardEjCheckBox;

                        if (dashboardEjCheckBox != null)
                        {
                            return new CheckBoxToolBar { ViewModel = { EjCheckBox = dashboardEjCheckBox } };
                        }

                        var dashboardEjChoroplethMap = Selectedcontrol as DashboardEjChoroplethMap;

                        if (dashboardEjChoroplethMap != null)
                        {
                            return new ChoroplethMapToolBar { ViewModel = { EjChoroplethMap = dashboardEjChoroplethMap } };
                        }

                        var dashboardEjComparisonChart = Selectedcontrol as DashboardEjComparisonChart;

                        if (dashboardEjComparisonChart != null)
                        {
                            return new EjComparisonChartToolBar { ViewModel = { EjComparisonChart = dashboardEjComparisonChart } };
                        }
                        #region //DashboardEjDatePicker
                        var dashboardEjDatePicker = Selectedcontrol as DashboardEjDatePicker;

                        if (dashboardEjDatePicker != null)
                        {
                            return new EjDatePickerToolBar { ViewModel = { EjDatePicker = dashboardEjDatePicker } };
                        }
                        #endregion
                        // Filter combo boxes map to the global filter toolbar here as well.
                        var dashboardEjComboBox = Selectedcontrol as DashboardEjFilterComboBox;

                        if (dashboardEjComboBox != null)
                        {
                            return new GlobalFilterToolBar { ViewModel = { EjComboBox = dashboardEjComboBox } };
                        }

                        var dashboardEjGauge = Selectedcontrol as DashboardEjGauge;

                        if (dashboardEjGauge != null)
                        {
                            return new EjGaugeToolBar { ViewModel = { EjGauge = dashboardEjGauge } };
                        }

                        var dashboardEjListBox = Selectedcontrol as DashboardEjListBox;

                        if (dashboardEjListBox != null)
                        {
                            return new ListBoxToolBar { ViewModel = { EJListBox = dashboardEjListBox } };
                        }

                        var dashboardEjProportionChart = Selectedcontrol as DashboardEjProportionChart;

                        if (dashboardEjProportionChart != null)
                        {
                            return new EjProportionChartToolBar { ViewModel = { EjProportionChart = dashboardEjProportionChart } };
                        }

                        var dashboardEjRangeNavigator = Selectedcontrol as DashboardEjRangeNavigator;

                        if (dashboardEjRangeNavigator != null)
                        {
                            return new EjRangeNavigatorToolBar { ViewModel = { EjRangeNavigator = dashboardEjRangeNavigator } };
                        }
                        #region //DashboardEjRangeSlider
                        var dashboardEjRangeSlider = Selectedcontrol as DashboardEjRangeSlider;

                        if (dashboardEjRangeSlider != null)
                        {
                            return new EjRangeSliderToolBar { ViewModel = { EjRangeSlider = dashboardEjRangeSlider } };
                        }
                        #endregion
                        var dashboardEjTreeMap = Selectedcontrol as DashboardEjTreeMap;

                        if (dashboardEjTreeMap != null)
                        {
                            return new TreeMapToolBar { ViewModel = { EjTreeMap = dashboardEjTreeMap } };
                        }


                        var dashboardEjPivot = Selectedcontrol as DashboardPivotGrid;

                        if (dashboardEjPivot != null)
                        {
                            return new PivotGridToolBar { ViewModel = { PivotGrid = dashboardEjPivot } };
                        }

                        var dashboardFilterArea = Selectedcontrol as DashboardFilterArea;

                        if (dashboardFilterArea != null)
                        {
                            return new EjFilterAreaToolbar { ViewModel = { DashboardFilterArea = dashboardFilterArea } };
                        }

                        // Custom widgets are tested last in this branch. A widget that matches
                        // none of these types, or a null widget, falls out of the chain, and the
                        // method returns null.
                        var dashboardCustomeWidget = Selectedcontrol as DashboardCustomWidget;

                        if (dashboardCustomeWidget != null)
                        {
                            return new CustomWidgetToolBar { ViewModel = { DashboardCustomWidget = dashboardCustomeWidget } };
                        }
                    }

                    else
                    {
                        // With neither a bound element nor a control-designer tab, the dashboard
                        // designer's own toolbar is shown.
                        return new DashboardDesignerToolBar { ViewModel = { DashboardDesigner = designer } };
                    }
                }
                else
                {
                    // Any surface other than the two designers is tried as a DataDesignView. Other
                    // types and null fall through to the final null.
                    var view = values[1] as DataDesignView;

                    if (view != null)
                    {
                        // The toolbar shares the view's existing view model, and its
                        // edit-connection button is disabled whenever the view's IsDipMode is
                        // true.
                        return new DataSourceToolBar { ViewModel = { DataDesignViewModel = view.ViewModel }, DisableEditConnectionButton = view.IsDipMode };
                    }
                }
            }

            // Single exit for every unmatched case: no main window, an unknown surface, or a
            // selection with no matching toolbar.
            return null;
        }

        /// <summary>
        /// Conversion is one way. ConvertBack returns null rather than throwing.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }

        #endregion
    }
}
