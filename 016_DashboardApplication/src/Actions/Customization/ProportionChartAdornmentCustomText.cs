using System.Windows.Input;
using System.Windows.Interactivity;
using DashboardApplication.Modules.Controls;
using DashboardApplication.Views.Customization;
using Syncfusion.Dashboard.Base.Report;

namespace DashboardApplication.Actions.Customization
{
    /// <summary>
    /// This Action is used to customize the ProportionChart adornment text by
    /// using the textbox wherein user can edit the text and the edited 
    /// text will be displayed in the adornment.
    /// </summary>
    public class ProportionChartAdornmentCustomText : TargetedTriggerAction<ProportionChartPropertiesWindow>
    {
        // Executes adorment text customization in ProportionChart.
        protected override void Invoke(object parameter)
        {
            // Only the Return key commits the text; other keys and non-key parameters do nothing,
            // so typing alone never changes the adornment.
            var args = parameter as KeyEventArgs;
                if (args != null)
                    if (args.Key == Key.Return)
                    {
                        // The text is copied as typed, an empty box included.
                        Target.ViewModel.EjProportionChart.AdornmentCustomText = Target.AdornmentText.Text;
                    }
        }
    }
}
