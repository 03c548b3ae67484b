using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using DashboardApplication.Views;
using DashboardApplication.Views.Customization;

namespace DashboardApplication.Actions.Customization
{
    /// <summary>
    /// This Action is used to customize the chart primary axis label by
    /// using a textbox wherein user can edit the label and that will be applied 
    /// in the chart primary axis.
    /// </summary>
    public class PrimaryAxisCustomText : TargetedTriggerAction<ChartPropertiesWindow>
    {
        // Executes primary axis custom label changes when enter key is pressed in textbox.
        protected override void Invoke(object  parameter)
        {
            // Only Return commits the label, taken as typed from XText.
            var args = parameter as KeyEventArgs;
            if (args != null)
                if (args.Key == Key.Return)
                {
                    Target.ViewModel.EjChart.PrimaryAxisCustomText = Target.XText.Text;
                }
        }
    }
}
