/*
 * Prepares the proportion chart properties window on load when the chart has a current dashboard
 * report. Unless responsive properties are on, the legend and adornment mode flags are copied from
 * the chart's show flags. The hierarchy section is then shown or hidden by connection type, and
 * isInDataLabel is set on and then off.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

using DashboardApplication.Html.ModelClasses;
using DashboardApplication.Views.Customization;

using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;


namespace DashboardApplication.Actions.Customization
{
    /// <summary>
    /// This class is used to invoke the methods when
    /// ProportionChartPropertiesWindow gets loaded.
    /// </summary>
    public class ProportionChartPropertiesWindowLoaded : TargetedTriggerAction<ProportionChartPropertiesWindow>
    {
        protected override void Invoke(object parameter)
        {
             if (Target.ViewModel.EjProportionChart.CurrentDashboardReport != null)
             {
                 // Tag must be non-null here, since ToString is called on it.
                 RelationalReport reportData = Target.ViewModel.EjProportionChart.CurrentDashboardReport.Reports.
                     FindReportByName(Target.ViewModel.EjProportionChart.Tag.ToString());

                     if (!Target.ViewModel.EjProportionChart.IsResponsivePropertiesEnabled)
                     {
                         Target.ViewModel.EjProportionChart.IsLegendModeEnabled =
                             Target.ViewModel.EjProportionChart.ShowLegendForProportionChart;
                         Target.ViewModel.EjProportionChart.IsAdornmentModeEnabled =
                             Target.ViewModel.EjProportionChart.ShowAdornment;
                     }
                     // This runs whatever the responsive setting is. The hierarchy is shown for
                     // all connections except OData, CSV, and HiveQL outside extract mode, and is
                     // left unchanged when there is no data engine.
                     if(Target.ViewModel.EjProportionChart.DataEngine!=null)
                     if ((Target.ViewModel.EjProportionChart.DataEngine.ConnectionType != ConnectionProviderType.OData) &&
                         (Target.ViewModel.EjProportionChart.DataEngine.ConnectionType != ConnectionProviderType.CSV) &&
                         !(Target.ViewModel.EjProportionChart.DataEngine.ConnectionType == ConnectionProviderType.HiveQL &&
                         !Target.ViewModel.EjProportionChart.DataEngine.IsExtractMode))
                     {
                         Target.ViewModel.HierarchyVisibility = Visibility.Visible;
                     }
                     else
                     {
                         
                             Target.ViewModel.HierarchyVisibility = Visibility.Collapsed;
                         
                     }

                // The flag is set and then cleared, so it is always false after loading.
                Target.ViewModel.EjProportionChart.isInDataLabel = true;

                Target.ViewModel.EjProportionChart.isInDataLabel = false;
             }
        }
    }
}
