using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using DashboardApplication.Views;
using DashboardApplication.Views.Customization;

namespace DashboardApplication.Actions.Customization
{
    /// <summary>
    ///  This Action is used to customize the chart secondary Y axis label by
    /// using a textbox wherein user can edit the label and that will be applied 
    /// in the chart secondary Y axis.
    /// </summary>
    public class SecondaryYAxisCustomText : TargetedTriggerAction<ChartPropertiesWindow>
    {

        protected override void Invoke(object parameter)
        {
            // Only Return commits the label. It reads YText, the same box the secondary axis label
            // reads.
            var args = parameter as KeyEventArgs;
            if (args != null)
                if (args.Key == Key.Return)
                {
                    Target.ViewModel.EjChart.SecondaryYAxisCustomText = Target.YText.Text;
                }
        }
    }
}
