/*
 * Prepares the chart properties window when it loads, using the chart's current dashboard report.
 * Unless responsive properties are on, it copies each Show flag into the matching mode flag and
 * decides from the data connection type whether the hierarchy section is shown. If the chart has
 * no measure list yet, it builds one from the report's column elements. For polar, radar and
 * stacking line charts that have columns and no calculations, an extra "All" entry comes first. It
 * ends by setting isInDataLabel on and then off.
 */
using System.Collections.ObjectModel;

using System.Windows;
using System.Windows.Interactivity;
using DashboardApplication.Modules.Controls;
using DashboardApplication.Views;
using DashboardApplication.Views.Customization;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.JavaScript.DataVisualization;

namespace DashboardApplication.Actions.Customization
{
    /// <summary>
    /// This class is used to invoke the methods when 
    /// ChartPropertiesWindow gets loaded.
    /// </summary>
    public class ChartPropertiesWindowLoaded : TargetedTriggerAction<ChartPropertiesWindow>
    {
        
        protected override void Invoke(object  parameter)
        {
             if (Target.ViewModel.EjChart.CurrentDashboardReport != null)
            {
                // FindReportByName's result is checked for null before each later use.
                RelationalReport reportData = Target.ViewModel.EjChart.CurrentDashboardReport.Reports.
                    FindReportByName(Target.ViewModel.EjChart.Tag.ToString());

                // For View

                if (!Target.ViewModel.EjChart.IsResponsivePropertiesEnabled)
                {
                    // The mode flags start from the current Show flags, so the window's toggles
                    // match what the chart currently displays.
                    Target.ViewModel.EjChart.IsLegendModeEnabled =
                        Target.ViewModel.EjChart.ShowLegend;
                    Target.ViewModel.EjChart.IsAdornmentModeEnabled =
                        Target.ViewModel.EjChart.ShowAdornmentInfo;
                    Target.ViewModel.EjChart.IsPrimaryAxisModeEnabled =
                        Target.ViewModel.EjChart.ShowXAxis;
                    Target.ViewModel.EjChart.IsSecondaryAxisModeEnabled =
                        Target.ViewModel.EjChart.ShowYAxis;
                    Target.ViewModel.EjChart.IsSecondaryYAxisModeEnabled =
                        Target.ViewModel.EjChart.ShowSecondaryYAxis;
                    // The hierarchy is visible for every connection except OData, CSV, and HiveQL
                    // in live (non-extract) mode. HiveQL in extract mode counts as visible.
                    // Without a data engine, the visibility is left as it was.
                    if (Target.ViewModel.EjChart.DataEngine != null)
                        if ((Target.ViewModel.EjChart.DataEngine.ConnectionType != ConnectionProviderType.OData) &&
                            (Target.ViewModel.EjChart.DataEngine.ConnectionType != ConnectionProviderType.CSV) &&
                        !(Target.ViewModel.EjChart.DataEngine.ConnectionType == ConnectionProviderType.HiveQL &&
                        !Target.ViewModel.EjChart.DataEngine.IsExtractMode))
                        {
                            Target.ViewModel.HierarchyVisibility = Visibility.Visible;
                        }
                        else
                        {
                            
                                Target.ViewModel.HierarchyVisibility = Visibility.Collapsed;
                            
                        }

                }
                // Measures are built only once. An existing list, even an empty one, is kept as
                // is.
                if (Target.ViewModel.EjChart.Measures == null)
                {
                    Target.ViewModel.EjChart.Measures = new ObservableCollection<HeaderAliasPair>();

                    if (Target.ViewModel.EjChart.ChartType == SeriesType.Polar ||
                        Target.ViewModel.EjChart.ChartType == SeriesType.Radar ||
                        Target.ViewModel.EjChart.ChartType == SeriesType.StackingLine)
                    {
                        // The "All" entry is added ahead of the per-column measures. For example,
                        // a radar chart with two columns and no calculations gets "All" plus two
                        // column entries.
                        if (reportData != null && reportData.RowElements.Count >= 0 &&
                            reportData.ColumnElements.Count > 0 && reportData.Calculations.Count == 0)
                        {
                            Target.ViewModel.EjChart.Measures.Add(new HeaderAliasPair
                                                                      ()
                            {

                                UniqueColumnName = "All",
                                Alias = "All"
                            });
                        }
                    }
                    // Each column element becomes one measure, with its caption as the alias and
                    // its unique column name as the key.
                    if (reportData != null)
                        foreach (SchemaInfo col in reportData.ColumnElements)
                        {
                            Target.ViewModel.EjChart.Measures.Add(
                                new HeaderAliasPair
                               ()
                                {
                                    Alias = col.Caption,
                                    UniqueColumnName = col.UniqueColumnName
                                });
                        }
                }

                // The flag is set and then cleared right away, so it always ends false after
                // loading.
                Target.ViewModel.EjChart.isInDataLabel = true;

                Target.ViewModel.EjChart.isInDataLabel = false;
             }

    }
}
}
