/*
 * Applies a typed hex code to a chart series color when its text box loses focus, alongside the
 * Enter-key handler. A valid 9-character code becomes the series' CustomColor and marks the series
 * edited. An invalid one is replaced by the color held for the same series name in the target
 * chart's SeriesColorPalette. That color is written back into both the bound SeriesColor and the
 * text box.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using DashboardApplication.Views;
using DashboardApplication.Views.Customization;
using Syncfusion.Dashboard.Base.Serialization;

namespace DashboardApplication.Actions.Customization
{
    /// <summary>
    /// This Action is used to customize the chart series color by
    /// using the textbox wherein user can edit the Hex code and that color will 
    /// applied in chart series.
    /// </summary>
    public class ChartSeriesColorFocusLost : TargetedTriggerAction<ChartPropertiesWindow>
    {
        // Validate whether given string is valid hex or not.
        static bool IsHex(string text)
        {
            // Uses the same rule as the Enter-key check: '#' followed by exactly eight hex digits,
            // without regard to case.
            if (text.Length == 9)
            {
                return text.StartsWith("#", StringComparison.Ordinal) & (text.Length == 9) &
                       text.Substring(1).All(c => "ABCDEF0123456789".IndexOf(char.ToUpper(c, CultureInfo.InvariantCulture)) != -1);
            }
            return false;
        }

        // Executes Chart series color changes when the textbox is 
        // losing focus.
        protected override void Invoke(object  parameter)
        {
            // Accepts any RoutedEventArgs, so the action works for whichever routed event it is
            // bound to.
            var args = parameter as RoutedEventArgs;
            if (args != null)
                if (args.Source != null)
                {
                    if (args.Source is TextBox)
                    {
                        if ((args.Source as TextBox).DataContext != null)
                            if ((args.Source as TextBox).DataContext is SeriesColor)
                            {
                                string text = ((TextBox)args.Source).Text.Replace(" ", string.Empty).ToUpper(CultureInfo.InvariantCulture);
                                if (IsHex(text))
                                {
                                    var scalecolor =
                                    (args.Source as TextBox).DataContext as
                                    SeriesColor;
                                    if (scalecolor != null)
                                    {
                                        scalecolor.CustomColor = IsHex(text) ? text : scalecolor.CustomColor;
                                        scalecolor.IsEdited = true;
                                    }
                                }
                                else
                                {
                                    // Unlike the Enter-key handler, the fallback color comes from
                                    // the chart's palette, matched by Name. This re-syncs the
                                    // bound object with the chart's copy. This branch also
                                    // requires Target to be set.
                                    var SeriesColorPalette =
                                    (args.Source as TextBox).DataContext as
                                    SeriesColor;
                                    if (SeriesColorPalette != null && Target != null)
                                    {
                                        // Relies on the palette holding an entry with the same
                                        // Name as the bound SeriesColor.
                                        SeriesColor scalecolor = Target.ViewModel.EjChart.SeriesColorPalette.FirstOrDefault(i => i.Name == SeriesColorPalette.Name);
                                        SeriesColorPalette.CustomColor = scalecolor.CustomColor;
                                        ((TextBox)args.Source).Text = scalecolor.CustomColor;
                                    }

                                }
                            }
                    }
                }
        }
    }
}
