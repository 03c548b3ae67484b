/*
 * Flags a custom legend entry as edited whenever the text changes in a TextBox bound to a
 * CustomLegend. The text itself is not read here; only the IsEdited flag of the DataContext is
 * set. Events from other sources or with other argument types are ignored.
 */
using System.Windows.Controls;
using System.Windows.Interactivity;

using DashboardApplication.Views.ChartCustomization;

using Syncfusion.Dashboard.Base.Serialization;

namespace DashboardApplication.Actions.Customization
{
    public class CustomLegendEdit : TargetedTriggerAction<CustomLegendSettings>
    {

        protected override void Invoke(object parameter)
        {
                    // This runs on every text change, so a single keystroke is enough to set the
                    // flag.
                    var args = parameter as TextChangedEventArgs;
                    if (args != null)
                        if (args.Source != null)
                        {
                            if (args.Source is TextBox)
                            {
                                if ((args.Source as TextBox).DataContext != null)
                                    if ((args.Source as TextBox).DataContext is CustomLegend)
                                    {
                                        var scalecolor =
                                    (args.Source as TextBox).DataContext as
                                    CustomLegend;
                                        if (scalecolor != null)
                                        {
                                            scalecolor.IsEdited = true;
                                        }
                                    }
                            }
                        }
        }
    }
}
