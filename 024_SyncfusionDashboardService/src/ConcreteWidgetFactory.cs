/*
 * Turns a widget type name into a new widget object, returned through the IFactory type. Some
 * widget kinds receive the shared DashboardService in their constructor and others are built with
 * no arguments. A name that matches no case gives null, so callers must check the result before
 * using it.
 */
using Syncfusion.DashboardService.DashboardWidgets;

namespace Syncfusion.DashboardService
{
	internal class ConcreteWidgetFactory : WidgetFactory
	{
        /// <summary>
        /// The switch compares the whole string exactly and is case-sensitive, so "card" or "Card "
        /// fall through to null, as does a null type. Every call builds a fresh widget instance.
        /// </summary>
        public override IFactory GetWidget(string type,DashboardService dashboardService)
		{
			switch (type)
			{
				case "Card":
                    return new CardWidget(dashboardService);
                case "Gauge":
                    return new GaugeWidget();
                case "CheckBox":
                    return new CheckBoxAndRadioButtonWidget();
                case "FilterComboBox":
                    return new FilterComboBoxWidget();
                case "ListBox":
                    return new ListBoxWidget();
                case "RangeSlider":
                    return new RangeSliderWidget(dashboardService);
                case "RangeNavigator":
                    return new RangeNavigatorWidget();
                case "Label":
                    return new LabelWidget();
                case "TreeMap":
                    return new TreeMapWidget();
                case "BubbleMap":
                    return new BubbleMapWidget(dashboardService);
                case "ChoroplethMap":
                    return new ChoroplethMapWidget(dashboardService);
                case "DatePicker":
                    return new DatePickerWidget(dashboardService);
                case "Image":
                    return new ImageWidget(dashboardService);
                case "Grid":
                    return new GridWidget();
                // Two type names share one widget: both "Chart" and "ProportionChart" produce a
                // ChartWidget that gets the service.
                case "Chart":
                case "ProportionChart":
                    return new ChartWidget(dashboardService);
                // "ComparisonChart" maps to the separate ComboChartWidget, not to ChartWidget.
                case "ComparisonChart":
                    return new ComboChartWidget();
                case "PivotGrid":
                    return new PivotGridWidget();
                case "CustomWidget":
                    return new CustomWidget(dashboardService);
            }
			// Reached only when no case matched.
			return null;
		}
	}
}
