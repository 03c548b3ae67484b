/*
 * Trigger actions on the comparison chart properties window carry user input from the window into
 * the chart model on its view model. When the window loads, the chart's Show values are copied
 * into the matching mode flags, unless responsive properties are enabled. The same step decides
 * from the data engine's connection type whether hierarchy options are visible. Two key actions
 * push axis custom text into the model when Return is pressed. The remaining actions flag series
 * colors as edited after a palette or picker change and accept a typed hex color on Return or on
 * lost focus; the lost-focus path restores the stored palette color when the text is not valid
 * hex.
 */
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DashboardApplication.Helpers;
using DashboardApplication.Views.Customization;
using DashboardApplication.Views.UserControls;
using Syncfusion.Dashboard.Base.Data;
using System.Windows.Controls;
using System.Globalization;
using System;
using Syncfusion.Windows.Shared;
using System.Windows.Interactivity;

namespace DashboardApplication.Actions.Customization
{
    /// <summary>
    /// Runs when the window loads and does nothing while the chart has no data engine, because the
    /// connection-type check below reads the engine.
    /// </summary>
    public class ComparisonChartPropertiesWindowLoaded : TargetedTriggerAction<ComparisonChartPropertiesWindow>
    {
        protected override void Invoke(object parameter)
        {
            if (Target.ViewModel.EjComparisonChart.DataEngine != null)
            {
                var report = Target.ViewModel.EjComparisonChart.CurrentDashboardReport.Reports.FindReportByName(Target.ViewModel.EjComparisonChart.Tag.ToString());
                // With responsive properties enabled, the mode flags and hierarchy visibility are
                // left as they are; otherwise each mode flag starts from its matching Show value.
                if (!(Target.ViewModel.EjComparisonChart.IsResponsivePropertiesEnabled))
                {
                    Target.ViewModel.EjComparisonChart.IsLegendModeEnabled = Target.ViewModel.EjComparisonChart.ShowLegend;
                    Target.ViewModel.EjComparisonChart.IsAdornmentModeEnabled = Target.ViewModel.EjComparisonChart.ShowAdornmentInfo;
                    Target.ViewModel.EjComparisonChart.IsPrimaryAxisModeEnabled = Target.ViewModel.EjComparisonChart.ShowXAxis;
                    Target.ViewModel.EjComparisonChart.IsSecondaryAxisModeEnabled = Target.ViewModel.EjComparisonChart.ShowYAxis;
                    Target.ViewModel.EjComparisonChart.IsSecondaryYAxisModeEnabled = Target.ViewModel.EjComparisonChart.ShowSecondaryYAxis;
                    // Hierarchy options are shown for every connection except PostgreSQL and
                    // Oracle, and for OLAP only in extract mode; for example, OLAP with
                    // IsExtractMode false collapses them, while OLAP in extract mode shows them.
                    if (Target.ViewModel.EjComparisonChart.DataEngine.ConnectionType != ConnectionProviderType.PostgreSQL && Target.ViewModel.EjComparisonChart.DataEngine.ConnectionType != ConnectionProviderType.Oracle && (Target.ViewModel.EjComparisonChart.DataEngine.ConnectionType != ConnectionProviderType.OLAP || Target.ViewModel.EjComparisonChart.DataEngine.IsExtractMode))
                    {
                        Target.ViewModel.HierarchyVisibility = Visibility.Visible;
                    }
                    else
                    {
                        Target.ViewModel.HierarchyVisibility = Visibility.Collapsed;
                    }
                }
                Target.ViewModel.EjComparisonChart.isInDataLabel = true;
                Target.ViewModel.EjComparisonChart.isInDataLabel = false;
            }
        }
    }

    /// <summary>
    /// Copies the YText box into the secondary axis custom text only when Return is pressed; other
    /// keys and parameters that are not key event args change nothing.
    /// </summary>
    public class ComparisonChartSecondaryAxisCustomText : TargetedTriggerAction<ComparisonChartPropertiesWindow>
    {
        protected override void Invoke(object parameter)
        {
            var e = parameter as KeyEventArgs;
            if (e != null && e.Key == Key.Return)
            {
                Target.ViewModel.EjComparisonChart.SecondaryAxisCustomText = Target.YText.Text;
            }
        }
    }

    /// <summary>
    /// Same Return-only commit as above, taking the SecondaryText box into the secondary Y axis
    /// custom text.
    /// </summary>
    public class ComparisonChartSecondaryYAxisCustomText : TargetedTriggerAction<ComparisonChartPropertiesWindow>
    {
        protected override void Invoke(object parameter)
        {
            var e = parameter as KeyEventArgs;
            if (e != null && e.Key == Key.Return)
            {
                Target.ViewModel.EjComparisonChart.SecondaryYAxisCustomText = Target.SecondaryText.Text;
            }
        }
    }

    /// <summary>
    /// Sets only the IsEdited flag on the SeriesColor bound to the control that raised the color
    /// change; the color value itself is not assigned here.
    /// </summary>
    public class SeriesColorEdit : TargetedTriggerAction<ComparisonChartPropertiesWindow>
    {
        protected override void Invoke(object parameter)
        {
            var e = parameter as SelectionChangedEventArgsColorPicker;

            // The source may be either a palette or a color edit control, so both types are
            // checked; a source of any other type, or a DataContext that is not a SeriesColor,
            // leaves everything unchanged.
            if (e != null && e.Source != null && e.Source is ColorPickerPalette)
            {
                if (((ColorPickerPalette)e.Source).DataContext != null && ((ColorPickerPalette)e.Source).DataContext is Syncfusion.Dashboard.Base.Serialization.SeriesColor)
                {
                    var item = ((ColorPickerPalette)e.Source).DataContext as Syncfusion.Dashboard.Base.Serialization.SeriesColor;
                    if (item != null)
                    {
                        item.IsEdited = true;
                    }
                }
            }
            if (e != null && e.Source != null && e.Source is ColorEdit)
            {
                if (((ColorEdit)e.Source).DataContext != null && ((ColorEdit)e.Source).DataContext is Syncfusion.Dashboard.Base.Serialization.SeriesColor)
                {
                    var item = ((ColorEdit)e.Source).DataContext as Syncfusion.Dashboard.Base.Serialization.SeriesColor;
                    if (item != null)
                    {
                        item.IsEdited = true;
                    }
                }
            }
        }
    }

    public class SeriesColorComparisionChartKeyPress : TargetedTriggerAction<ComparisonChartPropertiesWindow>
    {
        /// <summary>
        /// Accepts a '#' followed by 6 or 8 hex digits in either case; for example "#FF00AA"
        /// (length 7) passes, "#FF00AAG" (length 8) fails on length, and "#GG0000" fails the digit
        /// check.
        /// </summary>
        private static bool IsHex(string text)
        {
            return (text.Length == 9 || text.Length == 7) &&
                text.StartsWith("#", StringComparison.Ordinal) && (text.Length == 9 || text.Length == 7) &&
                       text.Substring(1).All(c => "ABCDEF0123456789".IndexOf(char.ToUpper(c, CultureInfo.InvariantCulture)) != -1);
        }

        protected override void Invoke(object parameter)
        {
            var e = parameter as KeyEventArgs;
            if (e != null && e.Key == Key.Return)
            {
                if (e.Source != null && e.Source is TextBox)
                {
                    if (((TextBox)e.Source).DataContext != null && ((TextBox)e.Source).DataContext is Syncfusion.Dashboard.Base.Serialization.SeriesColor)
                    {
                        // Spaces are stripped and letters upper-cased before the check, so "# ff
                        // 00 aa" becomes "#FF00AA" and is stored in that form.
                        var cont = ((TextBox)e.Source).Text.Replace(" ", string.Empty).ToUpper(CultureInfo.InvariantCulture);

                        // A valid value replaces CustomColor; otherwise CustomColor keeps its
                        // previous value. In both branches the item is flagged as edited.
                        if (IsHex(cont))
                        {
                            var item = ((TextBox)e.Source).DataContext as Syncfusion.Dashboard.Base.Serialization.SeriesColor;
                            if (item != null)
                            {
                                item.CustomColor = IsHex(cont) ? cont : item.CustomColor;
                                item.IsEdited = true;
                            }
                        }
                        else
                        {
                            var item = ((TextBox)e.Source).DataContext as Syncfusion.Dashboard.Base.Serialization.SeriesColor;
                            if (item != null)
                            {
                                item.CustomColor = IsHex(cont) ? cont : item.CustomColor;
                                item.IsEdited = true;
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Applies the same hex validation as the Return handler, but runs when the text box loses
    /// focus.
    /// </summary>
    public class SeriesColorComparisionChartLostFocus : TargetedTriggerAction<ComparisonChartPropertiesWindow>
    {
        private static bool IsHex(string text)
        {
            return (text.Length == 9 || text.Length == 7) &&
                text.StartsWith("#", StringComparison.Ordinal) && (text.Length == 9 || text.Length == 7) &&
                       text.Substring(1).All(c => "ABCDEF0123456789".IndexOf(char.ToUpper(c, CultureInfo.InvariantCulture)) != -1);
        }

        protected override void Invoke(object parameter)
        {
            var e = parameter as RoutedEventArgs;
            if (e != null)
            {
                if (e.Source != null && e.Source is TextBox)
                {
                    if (((TextBox)e.Source).DataContext != null && ((TextBox)e.Source).DataContext is Syncfusion.Dashboard.Base.Serialization.SeriesColor)
                    {
                        var cont = ((TextBox)e.Source).Text.Replace(" ", string.Empty).ToUpper(CultureInfo.InvariantCulture);

                        // Valid hex is stored upper-cased, and the item is flagged as edited.
                        if (IsHex(cont))
                        {
                            var item = ((TextBox)e.Source).DataContext as Syncfusion.Dashboard.Base.Serialization.SeriesColor;
                            if (item != null)
                            {
                                item.CustomColor = IsHex(cont) ? cont : item.CustomColor;
                                item.IsEdited = true;
                            }
                        }
                        else
                        {
                            // Invalid text is reverted by looking up the color with the same Name
                            // in the chart's SeriesColorPalette and writing it back to both the
                            // bound SeriesColor and the text box. The box therefore stops showing
                            // the rejected input. Unlike the Return path, IsEdited is not set.
                            var SeriesColorPalette = ((TextBox)e.Source).DataContext as Syncfusion.Dashboard.Base.Serialization.SeriesColor;
                            if (SeriesColorPalette != null && Target != null)
                            {
                                var item = Target.ViewModel.EjComparisonChart.SeriesColorPalette.FirstOrDefault(i => i.Name == SeriesColorPalette.Name);
                                SeriesColorPalette.CustomColor = item.CustomColor;
                                ((TextBox)e.Source).Text = item.CustomColor;
                            }
                        }
                    }
                }
            }
        }
    }
}
