/*
 * Reacts to the choice among palette colors, a color scale and equal colors in the choropleth map
 * properties window. Palette and scale modes turn off equal colors, but when the equal-color
 * option is enabled and the active report has calculations, the user must first agree to remove
 * them. A "yes" clears the calculations, resets the active report, notifies the designer, disables
 * the equal-color option and refreshes both linking field lists. A "no" puts the window back into
 * equal-color mode and returns without refreshing the map. colorList_SelectionChanged writes a
 * minimum and maximum brush for palette indices 0 to 4, which ChoroplethMapPropertiesWindow reads
 * back by their maximum values.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using System.Windows.Media;
using DashboardApplication.Views.Customization;
using DashboardApplication.CustomControls;
using DashboardApplication.ChildWindows.Views;
using Syncfusion.Dashboard.Base.Data;
using DashboardApplication.Modules.Controls;
using DashboardApplication.Localization;

namespace DashboardApplication.Actions.Customization
{
    /// <summary>
    /// <para>Used to update range option in provided range on selecting range options.</para>
    /// </summary>
    public class MapPropertiesComboBoxRangeOptionsSelectionChangedAction : TargetedTriggerAction<EjChoroplethMapProperties>
    {
        /// <summary>
        /// Update range option in provided range on selecting range options.
        /// </summary>
        /// <param name="parameter">Parameter which is being invoked.</param>
        protected override void Invoke(object parameter)
        {
            // The main window is needed only to notify its DashboardDesigner after calculations
            // are removed.
            MainWindow appWindow = (MainWindow)Application.Current.MainWindow;

            // Nothing changes unless the map has a data engine and a current report.
            if (Target.ViewModel.EjChoroplethMap.DataEngine != null)
            {
                if (Target.ViewModel.EjChoroplethMap.CurrentDashboardReport != null)
                {
                    if (Target.paletteColor.IsChecked == true)
                    {
                        Target.ViewModel.EjChoroplethMap.IsPaletteColor = true;
                        Target.colorList.IsEnabled = true;
                        // Both color modes reset SeriesFilterCount to 0 before the map is
                        // refreshed.
                        Target.ViewModel.EjChoroplethMap.SeriesFilterCount = 0;
                        Target.colorScaleCombo.IsEnabled = false;
                        // The palette brushes are written before the user is asked, so they stay
                        // on the map even if the user declines and IsPaletteColor ends up null.
                        colorList_SelectionChanged();

                        if (Target.EqualColorCheckLayout.IsEnabled)
                        {
                            if (Target.ViewModel.EjChoroplethMap.CurrentDashboardReport.ActiveReport.Calculations.Count > 0)
                            {
                                if (AlertBox.Show(ResourceWrapper.CalculationRemove, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                                {
                                    Target.ViewModel.EjChoroplethMap.CurrentDashboardReport.ActiveReport.Calculations.Clear();
                                    // After the calculations are cleared, the map's report is made
                                    // active again by its Tag before the designer is notified.
                                    Target.ViewModel.EjChoroplethMap.CurrentDashboardReport.SetActiveReport(Target.ViewModel.EjChoroplethMap.Tag.ToString());

                                    if (appWindow.DashboardDesigner != null)
                                    {
                                        appWindow.DashboardDesigner.NotifyActiveColumnChanged(Target.ViewModel.EjChoroplethMap.DataEngine, Target.ViewModel.EjChoroplethMap.CurrentDashboardReport, null);
                                    }

                                    Target.EqualColorCheckLayout.IsEnabled = false;
                                    var calculationFields = new List<SchemaInfo>();
                                    // The field lists get columns, then rows, then calculations of
                                    // the linked item's active report; when the linked item has no
                                    // data engine both lists are given an empty list.
                                    if (((DashboardLinking)Target.LinkContent.Content).DashboardLink.SelectedItem.DataEngine != null)
                                    {
                                        calculationFields = ((DashboardLinking)Target.LinkContent.Content).DashboardLink.SelectedItem.CurrentDashboardReport.ActiveReport.ColumnElements.Concat(((DashboardLinking)Target.LinkContent.Content).DashboardLink.SelectedItem.CurrentDashboardReport.ActiveReport.RowElements.Concat(((DashboardLinking)Target.LinkContent.Content).DashboardLink.SelectedItem.CurrentDashboardReport.ActiveReport.Calculations)).ToList();
                                    }
                                    ((DashboardLinking)Target.LinkContent.Content).FieldList.ItemsSource = calculationFields;
                                    ((DashboardLinking)Target.LinkContent.Content).FieldList1.ItemsSource = calculationFields;
                                }
                                else
                                {
                                    // IsPaletteColor is set to false and then to null, so it ends
                                    // null, which is the equal-color state; the return skips
                                    // Refresh.
                                    Target.ViewModel.EjChoroplethMap.IsPaletteColor = false;
                                    Target.EqualColorCheck.IsChecked = true;
                                    Target.ViewModel.EjChoroplethMap.IsPaletteColor = default(bool?);
                                    return;
                                }
                            }
                        }

                        Target.ViewModel.EjChoroplethMap.Refresh();
                    }
                    else if (Target.scaleType.IsChecked == true)
                    {
                        // The scale combo is enabled only when the map's report has at least one
                        // row and one column element.
                        Target.colorScaleCombo.IsEnabled = Target.ViewModel.EjChoroplethMap.CurrentDashboardReport.Reports[Target.ViewModel.EjChoroplethMap.Tag.ToString()].RowElements.Count > 0 && Target.ViewModel.EjChoroplethMap.CurrentDashboardReport.Reports[Target.ViewModel.EjChoroplethMap.Tag.ToString()].ColumnElements.Count > 0;
                        Target.ViewModel.EjChoroplethMap.IsPaletteColor = false;
                        Target.ViewModel.EjChoroplethMap.SeriesFilterCount = 0;

                        if (Target.EqualColorCheckLayout.IsEnabled)
                        {
                            if (Target.ViewModel.EjChoroplethMap.CurrentDashboardReport.ActiveReport.Calculations.Count > 0)
                            {
                                if (AlertBox.Show(ResourceWrapper.CalculationRemove, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                                {
                                    Target.ViewModel.EjChoroplethMap.CurrentDashboardReport.ActiveReport.Calculations.Clear();
                                    Target.ViewModel.EjChoroplethMap.CurrentDashboardReport.SetActiveReport(Target.ViewModel.EjChoroplethMap.Tag.ToString());

                                    if (appWindow.DashboardDesigner != null)
                                    {
                                        appWindow.DashboardDesigner.NotifyActiveColumnChanged(Target.ViewModel.EjChoroplethMap.DataEngine, Target.ViewModel.EjChoroplethMap.CurrentDashboardReport, null);
                                    }

                                    Target.EqualColorCheckLayout.IsEnabled = false;
                                    // Once the calculations are removed, the combo is enabled
                                    // whatever the row and column counts were.
                                    Target.colorScaleCombo.IsEnabled = true;
                                    var calculationFields = new List<SchemaInfo>();

                                    if (((DashboardLinking)Target.LinkContent.Content).DashboardLink.SelectedItem.DataEngine != null)
                                    {
                                        calculationFields = ((DashboardLinking)Target.LinkContent.Content).DashboardLink.SelectedItem.CurrentDashboardReport.ActiveReport.ColumnElements.Concat(((DashboardLinking)Target.LinkContent.Content).DashboardLink.SelectedItem.CurrentDashboardReport.ActiveReport.RowElements.Concat(((DashboardLinking)Target.LinkContent.Content).DashboardLink.SelectedItem.CurrentDashboardReport.ActiveReport.Calculations)).ToList();
                                    }

                                    ((DashboardLinking)Target.LinkContent.Content).FieldList.ItemsSource = calculationFields;
                                    ((DashboardLinking)Target.LinkContent.Content).FieldList1.ItemsSource = calculationFields;
                                }
                                else
                                {
                                    // Declining clears the scale radio, checks equal colors and
                                    // sets IsPaletteColor to null, matching the palette branch's
                                    // "no" path.
                                    Target.colorScaleCombo.IsEnabled = false;
                                    Target.scaleType.IsChecked = false;
                                    Target.EqualColorCheck.IsChecked = true;
                                    Target.ViewModel.EjChoroplethMap.IsPaletteColor = default(bool?);
                                    return;
                                }
                            }
                        }

                        Target.ViewModel.EjChoroplethMap.Refresh();
                    }
                    else if (Target.EqualColorCheck.IsChecked == true)
                    {
                        // Equal-color mode only clears IsPaletteColor; this branch does not
                        // refresh the map.
                        Target.ViewModel.EjChoroplethMap.IsPaletteColor = default(bool?);
                    }
                }
            }
        }

        /// <summary>
        /// Apply the palette colors of the selected color list item.
        /// </summary>
        private void colorList_SelectionChanged()
        {
            // The map is marked dirty even when the index below matches none of the cases.
            Target.ViewModel.EjChoroplethMap.IsDirty = true;
            Target.ViewModel.EjChoroplethMap.IsPaletteColor = true;
            BrushConverter bc = new BrushConverter();

            // Indices 0 to 4 each set a minimum and maximum brush pair; any other index leaves the
            // previous brushes in place.
            switch (Target.colorList.SelectedIndex)
            {
                case 0:
#pragma warning disable SECURITY_CODES_S008
                    Target.ViewModel.EjChoroplethMap.MinColorValue = (SolidColorBrush)bc.ConvertFromString("#A8E1F4");
                    Target.ViewModel.EjChoroplethMap.MaxColorValue = (SolidColorBrush)bc.ConvertFromString("#77A7FB");
#pragma warning restore SECURITY_CODES_S008
                    break;
                case 1:
#pragma warning disable SECURITY_CODES_S008
                    Target.ViewModel.EjChoroplethMap.MinColorValue = (SolidColorBrush)bc.ConvertFromString("#F7D5D1");
                    Target.ViewModel.EjChoroplethMap.MaxColorValue = (SolidColorBrush)bc.ConvertFromString("#E57368");
#pragma warning restore SECURITY_CODES_S008
                    break;
                case 2:
#pragma warning disable SECURITY_CODES_S008
                    Target.ViewModel.EjChoroplethMap.MinColorValue = (SolidColorBrush)bc.ConvertFromString("#FDEAB3");
                    Target.ViewModel.EjChoroplethMap.MaxColorValue = (SolidColorBrush)bc.ConvertFromString("#FBCB43");
#pragma warning restore SECURITY_CODES_S008
                    break;
                case 3:
#pragma warning disable SECURITY_CODES_S008
                    Target.ViewModel.EjChoroplethMap.MinColorValue = (SolidColorBrush)bc.ConvertFromString("#C2E9D7");
                    Target.ViewModel.EjChoroplethMap.MaxColorValue = (SolidColorBrush)bc.ConvertFromString("#34B67A");
#pragma warning restore SECURITY_CODES_S008
                    break;
                case 4:
#pragma warning disable SECURITY_CODES_S008
                    Target.ViewModel.EjChoroplethMap.MinColorValue = (SolidColorBrush)bc.ConvertFromString("#FAE5D1");
                    Target.ViewModel.EjChoroplethMap.MaxColorValue = (SolidColorBrush)bc.ConvertFromString("#F1AB68");
                    break;
#pragma warning restore SECURITY_CODES_S008
            }
        }
    }
}
