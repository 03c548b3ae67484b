using System.Windows.Input;
using System.Windows.Interactivity;
using DashboardApplication.Html.ModelClasses;
using DashboardApplication.Views;
using DashboardApplication.Views.Customization;
using Syncfusion.Dashboard.Base.Serialization;

namespace DashboardApplication.Actions.Customization
{
    /// <summary>
    /// This Action is used to customize the chart adornment text by
    /// using the textbox wherein user can edit the text and the edited 
    /// text will be displayed in the adornment.
    /// </summary>
    public class AdornmentCustomText : TargetedTriggerAction<ChartPropertiesWindow>
    {
        // Executes adorment text customization.
        protected override void Invoke(object parameter)
        {
                // Only the Return key commits the adornment text; the text goes in unchanged, an
                // empty box included.
                var args = parameter as KeyEventArgs;
                if (args != null)
                    if (args.Key == Key.Return)
                    {
                        Target.ViewModel.EjChart.AdornmentCustomText = Target.AdornmentText.Text;
                    }
        }
    }
}
