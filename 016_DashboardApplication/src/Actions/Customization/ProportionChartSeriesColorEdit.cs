/*
 * Marks a proportion chart series color as edited when it is changed through a color picker in the
 * comparison chart properties window. The handler checks the event source twice, once as a
 * ColorPickerPalette and once as a ColorEdit. For either, it sets IsEdited on the SeriesColor that
 * is the control's DataContext. The color value is not copied here.
 */
using System.Windows.Interactivity;
using DashboardApplication.Views.Customization;
using Syncfusion.Windows.Shared;
using DashboardApplication.Views.UserControls;
using Syncfusion.Dashboard.Base.Serialization;


namespace DashboardApplication.Actions.Customization
{
    /// <summary>
    /// This Action is used to send series color to proportion chart model class..
    /// </summary>
    public class ProportionChartSeriesColorEdit : TargetedTriggerAction<ComparisonChartPropertiesWindow>
    {

        protected override void Invoke(object parameter)
        {
                    // Only SelectionChangedEventArgsColorPicker arguments are handled; anything
                    // else, including null, returns without effect.
                    var args = parameter as SelectionChangedEventArgsColorPicker;
                    if (args != null)
                        if (args.Source != null)
                        {
                            if (args.Source is ColorPickerPalette)
                            {
                                if ((args.Source as ColorPickerPalette).DataContext != null)
                                    if ((args.Source as ColorPickerPalette).DataContext is SeriesColor)
                                    {
                                        var scalecolor =
                                    (args.Source as ColorPickerPalette).DataContext as
                                    SeriesColor;
                                        if (scalecolor != null)
                                        {
                                            scalecolor.IsEdited = true;
                                        }
                                    }
                            }
                        }
                    // The second block repeats the null checks for a ColorEdit source, so both
                    // picker kinds set the flag the same way.
                    if (args != null)
                        if (args.Source != null)
                        {
                            if (args.Source is ColorEdit)
                            {
                                // A control bound to anything other than a SeriesColor is skipped.
                                if ((args.Source as ColorEdit).DataContext != null)
                                    if ((args.Source as ColorEdit).DataContext is SeriesColor)
                                    {
                                        var scalecolor =
                                    (args.Source as ColorEdit).DataContext as
                                    SeriesColor;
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
