/*
 * Marks a chart series color as edited when the user changes it through a color picker. The
 * handler runs two separate checks on the event source, one for a ColorPickerPalette and one for a
 * ColorEdit. In either case it sets IsEdited on the SeriesColor bound as the control's
 * DataContext. The color value itself is not written here.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using DashboardApplication.Views.UserControls;
using Syncfusion.Windows.Shared;
using DashboardApplication.Views;
using DashboardApplication.Views.Customization;
using Syncfusion.Dashboard.Base.Serialization;

namespace DashboardApplication.Actions.Customization
{
    public  class ChartSeriesColorEdit : TargetedTriggerAction<ChartPropertiesWindow>
    {

        protected override void Invoke(object  parameter)
        {
            // Only the picker's selection-changed arguments are handled; any other parameter,
            // including null, does nothing.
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
            // The second check repeats the null tests so that a ColorEdit source is handled the
            // same way as a palette.
            if (args != null)
                if (args.Source != null)
                {
                    // A ColorEdit bound to something other than a SeriesColor is ignored.
                    if (args.Source is ColorEdit)
                    {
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
