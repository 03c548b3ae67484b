/*
 * Applies a typed hex code to a chart series color when Enter is pressed in a series color text
 * box. The handler acts only when the event source is a TextBox whose DataContext is a
 * SeriesColor. It strips spaces and upper-cases the text. If IsHex accepts the text, it becomes
 * the series' CustomColor and the series is marked edited; otherwise the stored color is put back
 * into the box.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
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
    public class ChartSeriesColor : TargetedTriggerAction<ChartPropertiesWindow>
    {
        // Validate whether given string is valid hex or not.
        static bool IsHex(string text)
        {
            // Only 9-character codes pass: a '#' plus eight hex digits, checked without regard to
            // case. For example, "#FF00AA11" is accepted, while "#00AA11" (7 characters) and
            // "FF00AA11" (no '#') are rejected.
            if (text.Length == 9)
            {
                return text.StartsWith("#", StringComparison.Ordinal) & (text.Length == 9) &
                       text.Substring(1).All(c => "ABCDEF0123456789".IndexOf(char.ToUpper(c, CultureInfo.InvariantCulture)) != -1);
            }
            return false;
        }
        // Executes Chart series color changes.
        protected override void Invoke(object  parameter)
        {
            // Any other event type or key is ignored.
            var args = parameter as KeyEventArgs;
            if (args != null)
                if (args.Key == Key.Return)
                    if (args.Source != null)
                    {
                        if (args.Source is TextBox)
                        {
                            if ((args.Source as TextBox).DataContext != null)
                                if ((args.Source as TextBox).DataContext is SeriesColor)
                                {
                                    // Normalizing first lets input such as "#ff 00 aa 11" be
                                    // accepted and stored as "#FF00AA11".
                                    string text = ((TextBox)args.Source).Text.Replace(" ", string.Empty).ToUpper(CultureInfo.InvariantCulture);
                                    if (IsHex(text))
                                    {
                                        var scalecolor =
                                    (args.Source as TextBox).DataContext as
                                    SeriesColor;
                                        if (scalecolor != null)
                                        {
                                            // IsHex(text) is already true in this branch, so the
                                            // normalized text is always stored.
                                            scalecolor.CustomColor = IsHex(text) ? text : scalecolor.CustomColor;
                                            scalecolor.IsEdited = true;
                                        }
                                    }
                                    else
                                    {
                                        // Invalid input is discarded and the box is reset to the
                                        // last stored color, without setting IsEdited.
                                        var scalecolor =
                                    (args.Source as TextBox).DataContext as
                                    SeriesColor;
                                        if (scalecolor != null)
                                        {
                                            scalecolor.CustomColor = scalecolor.CustomColor;
                                            ((TextBox)args.Source).Text = scalecolor.CustomColor;
                                        }
                                    }
                                }
                        }
                    }
        }
    }
}
