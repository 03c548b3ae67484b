/*
 * Applies a typed hex code to a proportion chart series color when Enter is pressed in a text box
 * bound to a SeriesColor, with the comparison chart properties window as target. The input is
 * stripped of spaces and upper-cased. If IsHex accepts it, it becomes the series' CustomColor.
 * Either way, the series is marked edited.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using DashboardApplication.Views.Customization;
using Syncfusion.Dashboard.Base.Serialization;

namespace DashboardApplication.Actions.Customization
{
    /// <summary>
    /// This Action is used to customize the ProportionChart series color by
    /// using the textbox wherein user can edit the Hex code and that color will 
    /// applied in proportion chart series.
    /// </summary>
    public class ProportionChartSeriesColor : TargetedTriggerAction<ComparisonChartPropertiesWindow>
    {
        // Validate whether given string is valid hex or not.
        static bool IsHex(string text)
        {
            // Accepts both six-digit and eight-digit codes after the '#'. For example, "#00AA11"
            // and "#FF00AA11" pass, while "#0AA11" (6 characters) and "00AA11" (no '#') fail.
            if (text.Length == 9 || text.Length == 7)
            {
                return text.StartsWith("#", StringComparison.Ordinal) & (text.Length == 9 || text.Length == 7) &
                       text.Substring(1).All(c => "ABCDEF0123456789".IndexOf(char.ToUpper(c, CultureInfo.InvariantCulture)) != -1);
            }
            return false;
        }
        // Executes proportion chart series color changes.
        protected override void Invoke(object parameter)
        {
            // Only the Enter key triggers the update; typing alone changes nothing in the model.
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
                                    // For example, " #00 aa11" becomes "#00AA11" before
                                    // validation.
                                    string text = ((TextBox)args.Source).Text.Replace(" ", string.Empty).ToUpper(CultureInfo.InvariantCulture);
                                    if (IsHex(text))
                                    {
                                        var scalecolor =
                                    (args.Source as TextBox).DataContext as
                                    SeriesColor;
                                        if (scalecolor != null)
                                        {
                                            // IsHex has already passed in this branch, so the
                                            // normalized text is always stored.
                                            scalecolor.CustomColor = IsHex(text) ? text : scalecolor.CustomColor;
                                            scalecolor.IsEdited = true;
                                        }
                                    }
                                    else
                                    {
                                        // On invalid input the stored color is kept, because IsHex
                                        // is false here. IsEdited is still set, and the text box
                                        // keeps what was typed.
                                        var scalecolor =
                                    (args.Source as TextBox).DataContext as
                                    SeriesColor;
                                        if (scalecolor != null)
                                        {
                                            
                                            scalecolor.CustomColor = IsHex(text) ? text : scalecolor.CustomColor;
                                            scalecolor.IsEdited = true;
                                            
                                        }
                                    }
                                }
                        }
                    }
        }
    }
}
