using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using DashboardApplication.Views;
using DashboardApplication.Views.Customization;

namespace DashboardApplication.Actions.Customization
{
    /// <summary>
    /// This Action is used to customize the chart secondary axis label by
    /// using a textbox wherein user can edit the label and that will be applied 
    /// in the chart secondary axis.
    /// </summary>
    public class SecondaryAxisCustomText : TargetedTriggerAction<ChartPropertiesWindow>
    {
        // Executes Secondary axis custom label changes when enter key is pressed in textbox.
        protected override void Invoke(object parameter)
        {
            // Only Return commits the label, taken as typed from YText.
            var args = parameter as KeyEventArgs;
            if (args != null)
                if (args.Key == Key.Return)
                {
                    Target.ViewModel.EjChart.SecondaryAxisCustomText = Target.YText.Text;
                }
        }
    }
}
