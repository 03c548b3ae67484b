/*
 * Handles the Return key in a text box bound to a SeriesColor inside a comparison chart properties
 * window, turning the typed text into that series' custom color. Invoke filters the key event,
 * normalises the text, checks it with IsHex, and updates CustomColor and IsEdited on the bound
 * SeriesColor.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Syncfusion.Dashboard.Base.Serialization;
using System.Windows.Interactivity;
using DashboardApplication.Localization;
using DashboardApplication.Views.Customization;
namespace DashboardApplication.Actions.Customization
{
    public class SeriesColorComparisionChart : TargetedTriggerAction<ComparisonChartPropertiesWindow>
    {
        /// <summary>
        /// Accepts '#' followed by 6 or 8 hex digits in either case: "#ff00aa" passes, while
        /// "#FF00A" (length 6) and "FF00AA" (no '#') fail.
        /// </summary>
        private static bool IsHex(string text)
        {
            return ((text.Length == 9 || text.Length == 7) &&
                    text.StartsWith("#", StringComparison.Ordinal) &&
                    (text.Length == 9 || text.Length == 7) &&
                     text.Substring(1).All(c => "ABCDEF0123456789".IndexOf(Char.ToUpper(c, CultureInfo.InvariantCulture)) != -1));
        }
        protected override void Invoke(object parameter)
        {
            var eArgs = parameter as KeyEventArgs;
            // Acts only when Return is pressed in a TextBox whose DataContext is a SeriesColor;
            // other keys and sources are ignored.
            if (eArgs != null && eArgs.Key == Key.Return && eArgs.Source != null &&
                    eArgs.Source is TextBox && ((TextBox)eArgs.Source).DataContext != null &&
                    ((TextBox)eArgs.Source).DataContext is SeriesColor)
            {
                // Spaces are removed and letters uppercased, so "#ff 00aa" becomes "#FF00AA"
                // before it is checked.
                string colorString = ((TextBox)eArgs.Source).Text.Replace(" ", string.Empty).ToUpper(CultureInfo.InvariantCulture);
                if (IsHex(colorString))
                {
                    SeriesColor color = ((TextBox)eArgs.Source).DataContext as SeriesColor;
                    if (color != null)
                    {
                        color.CustomColor = (IsHex(colorString) ? colorString : color.CustomColor);
                        color.IsEdited = true;
                    }
                }
                else
                {
                    // Text that fails IsHex leaves CustomColor unchanged, but IsEdited is still
                    // set to true.
                    SeriesColor color = ((TextBox)eArgs.Source).DataContext as SeriesColor;
                    if (color != null)
                    {
                        color.CustomColor = (IsHex(colorString) ? colorString : color.CustomColor);
                        color.IsEdited = true;
                    }
                }
            }
        }
    }
}
