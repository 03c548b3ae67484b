/*
 * Turns the chart's current SeriesType into an ordered list of localized chart-type names for a
 * one-way binding, with the current type's name first and the rest of its group after it. Scatter
 * and Bubble list only each other, while the other mapped types list the twelve names in
 * listchartType, so a chart can only be switched within its own group. The switch maps the
 * SeriesType to its name, then a two-pass scan over the chosen list builds the result.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Data;
using Syncfusion.Dashboard.JavaScript.DataVisualization;
using System.Windows;
using DashboardApplication.Localization;

namespace DashboardApplication.Converter
{
    public class ChartTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The twelve names offered for non-scatter types. After the selected name, the result
            // keeps this order.
            ObservableCollection<string> listchartType = new ObservableCollection<string>()
                {
                ResourceWrapper.PropertiesWindowChartTypeColumn,
                ResourceWrapper.PropertiesWindowChartTypeBar,
                ResourceWrapper.PropertiesWindowChartTypeLine, 
                ResourceWrapper.PropertiesWindowChartTypeArea, 
                ResourceWrapper.PropertiesWindowChartTypeSpline, 
                ResourceWrapper.PropertiesWindowChartTypeSplineArea,
                ResourceWrapper.PropertiesWindowChartTypeStackingColumn,
                ResourceWrapper.PropertiesWindowChartTypeStackingBar,
                ResourceWrapper.PropertiesWindowChartTypeStackingArea,
                ResourceWrapper.PropertiesWindowChartTypeStackedColoumn100,
                ResourceWrapper.PropertiesWindowChartTypeStackedBar100,
                ResourceWrapper.PropertiesWindowChartTypeStackedArea100
                };
            // Scatter and Bubble form a separate group, so each one only offers the other.
            ObservableCollection<string> listScatterAndBuble = new ObservableCollection<string>()
                {
                ResourceWrapper.PropertiesWindowChartTypeScatter,
                ResourceWrapper.PropertiesWindowChartTypeBubble
               };
            // A null value yields null rather than a list. A non-null value that is not a
            // SeriesType makes the cast throw InvalidCastException.
            if (value != null)
            {
                var selectedSeriestype = (SeriesType)value;
                string selectedType = "";
                // Pie, Doughnut, Pyramid and Funnel have no case here, so for them selectedType
                // keeps its initial value.
                switch (selectedSeriestype)
                {

                    case SeriesType.Column:
                        selectedType = ResourceWrapper.PropertiesWindowChartTypeColumn; break;
                    case SeriesType.Bar:
                        selectedType = ResourceWrapper.PropertiesWindowChartTypeBar; break;
                    case SeriesType.Bubble:
                        selectedType = ResourceWrapper.PropertiesWindowChartTypeBubble; break;
                    case SeriesType.Scatter:
                        selectedType = ResourceWrapper.PropertiesWindowChartTypeScatter; break;
                    case SeriesType.Spline:
                        selectedType = ResourceWrapper.PropertiesWindowChartTypeSpline; break;
                    case SeriesType.SplineArea:
                        selectedType = ResourceWrapper.PropertiesWindowChartTypeSplineArea; break;
                    case SeriesType.StackingArea:
                        selectedType = ResourceWrapper.PropertiesWindowChartTypeStackingArea; break;
                    case SeriesType.StackingBar:
                        selectedType = ResourceWrapper.PropertiesWindowChartTypeStackingBar; break;
                    case SeriesType.StackingColumn:
                        selectedType = ResourceWrapper.PropertiesWindowChartTypeStackingColumn; break;
                    case SeriesType.Line:
                        selectedType = ResourceWrapper.PropertiesWindowChartTypeLine; break;
                    case SeriesType.Area:
                        selectedType = ResourceWrapper.PropertiesWindowChartTypeArea; break;
                    case SeriesType.StackedColumn100:
                        selectedType = ResourceWrapper.PropertiesWindowChartTypeStackedColoumn100; break;
                    case SeriesType.StackedBar100:
                        selectedType = ResourceWrapper.PropertiesWindowChartTypeStackedBar100; break;
                    case SeriesType.StackedArea100:
                        selectedType = ResourceWrapper.PropertiesWindowChartTypeStackedArea100; break;
                }


                // index collects the result. count holds the list position of the selected name
                // once it is found.
                ObservableCollection<string> index = new ObservableCollection<string>();
                int count = 0;
                if (selectedSeriestype == SeriesType.Scatter || selectedSeriestype == SeriesType.Bubble)
                {
                    for (int i = 0; i < listScatterAndBuble.Count; i++)
                    {
                        // First pass: nothing is added until the selected name is found, because
                        // the second branch needs index to be non-empty. On a match the name is
                        // added, its position is saved in count, and i is set to -1 so the loop
                        // restarts at 0. Second pass: the selected entry fails the first test
                        // because index already holds it, and count != i skips it, so every other
                        // entry is added in list order. For Bubble the result is Bubble, Scatter.
                        if (listScatterAndBuble[i].Equals(selectedType) && !index.Contains(selectedType))
                        {
                            index.Add(listScatterAndBuble[i]);
                            count = i;
                            i = -1;
                        }
                        else if (count != i && index.Count != 0)
                        {
                            index.Add(listScatterAndBuble[i]); //If we have 1 it add other than 1th index 
                        }
                    }
                    return index;
                }
                else
                {
                    for (int i = 0; i < listchartType.Count; i++)
                    {
                        // Example with Line at position 2: positions 0 and 1 are skipped, Line is
                        // added and the scan restarts, then Column, Bar, Area and the rest are
                        // appended while position 2 is skipped. The result is Line, Column, Bar,
                        // Area, Spline and so on. If no entry equals selectedType, neither branch
                        // ever adds, and the result is empty.
                        if (listchartType[i].Equals(selectedType) && !index.Contains(selectedType))
                        {
                            index.Add(listchartType[i]);
                            count = i;
                            i = -1;
                        }
                        else if (count != i && index.Count != 0)
                        {
                            index.Add(listchartType[i]); //If we have 1 it add other than 1th index 
                        }
                    }
                }
                // Only the non-scatter branch reaches this line, because the scatter branch has
                // already returned.
                return index;
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A name list cannot be turned back into a SeriesType here, so any use in the
            // target-to-source direction throws.
            throw new NotSupportedException();
        }
    }
}
