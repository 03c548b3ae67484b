/*
 * Handles teardown of the control designer, its tab switches and the fit-to-screen toggle for the
 * hosted dashboard widget. On unload it clears each widget's design flag and, for chart, range
 * navigator, tree map and card types, hands responsiveness back to the widget. A tab switch in the
 * designer's own tab control logs the change and sends a deferred-to-instant column notification
 * when moving from the data tab to the properties tab. The second tab shows the fetch button and
 * data source list. Any other tab sets the container's filter-control flag and prunes dashboard
 * links to columns the report no longer holds. The fit toggle either stretches the container to
 * the surrounding border or restores its stored original size.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.DashboardControls;
using DashboardApplication.DashboardControls.PropertyWindow;
using DashboardApplication.DesignLayout;
using DashboardApplication.Localization;
using DashboardApplication.Modules.Controls;
using DashboardApplication.Modules.SchemaDesigner;

namespace DashboardApplication.Views
{
    public partial class ControlDesigner : UserControl
    {
        /// <summary>
        /// Runs when the designer leaves the visual tree. The three chart types are chained with
        /// else-if, so only the first matching chart branch runs. Every other type check is a
        /// separate if.
        /// </summary>
        private void ControlDesigner_Unloaded(object sender, RoutedEventArgs e)
        {
            ResetIsControlDesignerLoadedProperty();

            // The container leaves design mode before the widget flags below are cleared.
            if (ControlsContainer is DashboardControlsContainer)
            {
                (ControlsContainer as DashboardControlsContainer).IsInDesignMode = false;
            }

            if (Control is DashboardEjFilterComboBox)
            {
                (Control as DashboardEjFilterComboBox).IsInControlDesign = false;
            }

            // The design flag is cleared before ToggleResponsiveness so the toggle sees the widget
            // as out of control design.
            if (Control is DashboardEjChart)
            {
                var ejChart = Control as DashboardEjChart;
                ejChart.IsInControlDesign = false;
                ejChart.ToggleResponsiveness();
            }
            else if (Control is DashboardEjComparisonChart)
            {
                var ejComparisonChart = Control as DashboardEjComparisonChart;
                ejComparisonChart.IsInControlDesign = false;
                ejComparisonChart.ToggleResponsiveness();
            }
            else if (Control is DashboardEjProportionChart)
            {
                var ejProportionChart = Control as DashboardEjProportionChart;
                ejProportionChart.IsInControlDesign = false;
                ejProportionChart.ToggleResponsiveness();
            }
           
            if (Control is DashboardEjRangeNavigator)
            {
                (Control as DashboardEjRangeNavigator).IsInControlDesign = false;
                (Control as DashboardEjRangeNavigator).ToggleResponsiveness();
            }

            if (Control is DashboardEjBubbleMap)
            {
                (Control as DashboardEjBubbleMap).IsInControlDesign = false;
            }

            if (Control is DashboardEjChoroplethMap)
            {
                (Control as DashboardEjChoroplethMap).IsInControlDesign = false;
            }

            if (Control is DashboardEjTreeMap)
            {
                var treemap = Control as DashboardEjTreeMap;
                treemap.IsInControlDesign = false;
                // Detaching before attaching leaves the size handler subscribed once, rather than
                // adding a second copy if it was already attached.
                treemap.SizeChanged -= treemap.DashboardEjTreeMap_SizeChanged;
                treemap.SizeChanged += treemap.DashboardEjTreeMap_SizeChanged;
                // The flag was just set to false, so the value passed is "false" (bool.ToString
                // gives "False", then it is lowercased).
                treemap.ToggleResponsiveness("disableResponsiveness",
                    treemap.IsInControlDesign.ToString().ToLowerInvariant());
            }

            if (Control is DashboardEjCard)
            {
                var card = Control as DashboardEjCard;
                card.IsInControlDesign = false;
                card.SizeChanged -= card.DashboardEjCard_SizeChanged;
                card.SizeChanged += card.DashboardEjCard_SizeChanged;
                // As with the tree map, this pushes "false" for DelayedResponsive, because
                // IsInControlDesign was cleared on the line above.
                card.InjectPropertyToBrowser("DelayedResponsive",
                    card.IsInControlDesign.ToString().ToLowerInvariant());
            }

            if (Control is DashboardEjDatePicker)
            {
                (Control as DashboardEjDatePicker).IsInControlDesign = false;
            }
            if (Control is DashboardCustomWidget)
            {
                (Control as DashboardCustomWidget).IsInControlDesign = false;
            }

            if (Control is DashboardImage)
            {
                (Control as DashboardImage).IsInControlDesign = false;
            }
        }

        /// <summary>
        /// SelectionChanged is a routed event, so it also arrives from selectors nested inside the
        /// tabs.
        /// </summary>
        private void tabControlDesigner_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Combo box selections are returned unhandled, so they keep bubbling to other
            // listeners.
            if (e.OriginalSource is ComboBox)
            {
                return;
            }

            // Every other source is marked handled here, including nested selectors that fail the
            // name check below.
            e.Handled = true;

            // Only the designer's own tab control, matched by name, drives the rest of the
            // handler.
            if (e.OriginalSource is TabControl && (e.OriginalSource as TabControl).Name == TabControlDesigner.Name)
            {
                // The selected header is added to the parameter dictionary before LogEvent, and
                // only when debug logging is enabled.
                if (DesignerLogManager.EventLogger.EventLog.IsDebugEnabled)
                {
                    if(TabControlDesigner.SelectedItem is TabItem)
                        DesignerLogManager.EventLogger.ParameterDictionary.Add("SelectedTab", (TabControlDesigner.SelectedItem as TabItem).Header.ToString());
                    DesignerLogManager.EventLogger.LogEvent("Control designer tab selection has been changed",DesignerLogManager.EventLogger.Module.ControlDesign);
                }

                // Matches only a move from the data tab to the properties tab, comparing tab
                // headers with the localized header strings.
                if (e.AddedItems != null && e.AddedItems.Count > 0 && e.AddedItems[0] is TabItem && (e.AddedItems[0] as TabItem).Header.Equals(ResourceWrapper.ControlDesignerHeaderTextProperties) && e.RemovedItems !=null && e.RemovedItems.Count>0 && e.RemovedItems[0] is TabItem && (e.RemovedItems[0] as TabItem).Header.Equals(ResourceWrapper.ControlDesignerHeaderTextData))
                {
                    var controlDesigner = Control as DashboardDataControl;
                    if (controlDesigner != null && controlDesigner.CurrentDashboardReport != null)
                    {
                        (Application.Current.MainWindow as MainWindow).DashboardDesigner.NotifyActiveColumnChanged(
                            controlDesigner.DataEngine, controlDesigner.CurrentDashboardReport, null, DashboardDesigner.WidgetNotificationType.DeferToInstant);
                    }
                }
                
                // Index 1 is the second tab. The fetch button shows only when RdbDictionary has
                // entries and deferred update is enabled. The early return skips the filter-flag
                // and link-pruning steps below.
                if (TabControlDesigner.SelectedIndex == 1)
                {
                    EnableAssignData = false;
                    SetUpdateButtonVisibility(DataSourceWizardViewModel.RdbDictionary != null && DataSourceWizardViewModel.RdbDictionary.Count > 0  && _mainWindow.EnableDeferUpdate ? Visibility.Visible: Visibility.Collapsed);
                    DataSourceList.Visibility = DataSourceWizardViewModel.RdbDictionary != null && DataSourceWizardViewModel.RdbDictionary.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
                    return;
                }
                // Every tab other than index 1 re-enables data assignment and hides the fetch
                // button and data source list.
                EnableAssignData = true;
                SetUpdateButtonVisibility(Visibility.Collapsed);
                DataSourceList.Visibility = Visibility.Collapsed;

                // A card counts as a non-filter control once its report has at least one
                // calculation plus a row or column element. For example, 1 calculation with 0 rows
                // and 0 columns falls through to SetControlContainerProperites(true).
                if (Control is DashboardEjCard)
                {
                    var controlCheck = Control as DashboardEjCard;
                    if (controlCheck.DataEngine != null && controlCheck.Tag !=null)
                    {
                        // The report is looked up by the control's Tag, converted to a string with
                        // the invariant culture.
                        var dashboardReport =controlCheck.CurrentDashboardReport.Reports[Convert.ToString(controlCheck.Tag, CultureInfo.InvariantCulture)];
                        if (dashboardReport != null && dashboardReport.Calculations.Count > 0 && (dashboardReport.ColumnElements.Count > 0 || dashboardReport.RowElements.Count > 0))
                        {
                            SetControlContainerProperites(false);
                            return;
                        }
                    }
                    SetControlContainerProperites(true);
                }

                else if (Control is DashboardFilterArea)
                {
                    var control = Control as DashboardFilterArea;
                    // SelectionChangeCall stays true while SelectedType is rewritten and is reset
                    // at the end of this branch.
                    control.SelectionChangeCall = true;
                    if (control.SelectedItem != null)
                    {
                        // Maps the selected item's widget type to its localized filter panel type.
                        // Types without a case leave SelectedType unchanged.
                        switch (((DashboardItem) control.SelectedItem).WidgetType)
                        {
                            case ItemType.ComboBox:
                                control.SelectedType = ResourceWrapper.FilterPanelTypeComboBox;
                                break;
                            case ItemType.DataControlCheckBox:
                                control.SelectedType = ResourceWrapper.FilterPanelTypeCheckBox;
                                break;
                            case ItemType.DatePicker:
                                control.SelectedType = ResourceWrapper.FilterPanelTypeDatePicker;
                                break;
                            case ItemType.ListBox:
                                control.SelectedType = ResourceWrapper.FilterPanelTypeListBox;
                                break;
                            case ItemType.RangeSlider:
                                control.SelectedType = ResourceWrapper.FilterPanelTypeRangeSlider;
                                break;
                        }
                    }
                    if (Control is DashboardImage)
                    {
                        var ctr = Control as DashboardImage;
                        if (RelationalSchemaDesigner != null &&
                            RelationalSchemaDesigner.ColumnAxisBox.SchemaInfos.Count > 0 &&
                            RelationalSchemaDesigner.ColumnAxisBox.SchemaInfos.FirstOrDefault().ColumnName != null)
                        {
                            ctr.BindDataIsChecked = true;
                        }
                    }
                    control.SelectionChangeCall = false;
                }

                // These filter widgets always mark the container as a filter control.
                if (Control is DashboardEjCheckBox || Control is DashboardEjFilterComboBox ||
                    Control is DashboardEjListBox || Control is DashboardEjRangeNavigator ||
                    Control is DashboardEjRangeSlider || Control is DashboardEjDatePicker)
                {
                    SetControlContainerProperites(true);
                }

                // Runs for every tab except index 1, after the filter flags are set.
                ClearDashboardLinking();
            }
        }

        /// <summary>
        /// Finds the button by name in ControlPreviewArea's template. Nothing happens if the
        /// preview area is null or the template has no Button with that name.
        /// </summary>
        internal void SetUpdateButtonVisibility(Visibility visibility)
        {
            if (ControlPreviewArea != null &&
                ControlPreviewArea.Template.FindName("FetchDataButton", ControlPreviewArea) is Button)
            {
                (ControlPreviewArea.Template.FindName("FetchDataButton", ControlPreviewArea) as Button).Visibility =
                    visibility;
            }
        }

        /// <summary>
        /// Removes dashboard link entries whose column no longer belongs to the widget's report.
        /// </summary>
        private void ClearDashboardLinking()
        {
            if (Control is DashboardDataControl)
            {
                var reportSchemas = new List<SchemaInfo>();
                var datacontrol = Control as DashboardDataControl;
                // Nothing is pruned when the engine, tag or links are missing, or when there are
                // no links yet.
                if (datacontrol.DataEngine == null || datacontrol.Tag == null || datacontrol.DashboardLinks == null || datacontrol.DashboardLinks.ColumnUrlDetailsList.Count == 0)
                    return;
                var dashboardReport = datacontrol.CurrentDashboardReport.Reports[Convert.ToString(datacontrol.Tag, CultureInfo.InvariantCulture)];
                if (dashboardReport == null) return;
                // Custom widgets take their columns from each custom element. Other controls
                // combine rows, columns and calculations.
                if (datacontrol.ControlType == RelationalControlType.CustomWidget.ToString())
                {
                    foreach (var customElement in dashboardReport.CustomWidgetElements)
                    {
                        reportSchemas.AddRange(customElement.CustomElements);
                    }
                }
                else
                {
                    reportSchemas =dashboardReport.RowElements.Concat(dashboardReport.ColumnElements).Concat(dashboardReport.Calculations).ToList();
                }

                // A report with no columns at all drops every link.
                if (!reportSchemas.Any())
                {
                    datacontrol.DashboardLinks.ColumnUrlDetailsList.Clear();
                    return;
                }
                // A dotted name is removed when the text before its last dot differs from the text
                // after it: "Sales.Amount" gives "Sales" and "Amount", so it is removed, while
                // "A.A" is kept. An undotted name is removed when no report column has that name.
                // ToList snapshots the matches so Remove does not alter the list during
                // enumeration.
                foreach (
                var gridColumnUrlDetailse in datacontrol.DashboardLinks.ColumnUrlDetailsList.Where(u => u.ColumnName.Contains(".") ? u.ColumnName.Substring(0, u.ColumnName.LastIndexOf('.')) != u.ColumnName.Substring(u.ColumnName.LastIndexOf('.') + 1) : reportSchemas.All(t => u.ColumnName != t.ColumnName)).ToList())
                {
                    datacontrol.DashboardLinks.ColumnUrlDetailsList.Remove(gridColumnUrlDetailse);
                }
            }
        }

        /// <summary>
        /// The flag is set only when the header holder currently shows a ContainerHeaderWindow.
        /// Otherwise the call does nothing.
        /// </summary>
        private void SetControlContainerProperites(bool value)
        {
            if (ContainerHeaderHolder.Content is ContainerHeaderWindow)
            {
                (ContainerHeaderHolder.Content as ContainerHeaderWindow).ViewModel.ControlsContainer.IsFilterControl =
                    value;
            }
        }      

        /// <summary>
        /// Only the range navigator reacts to this click, by toggling its responsiveness.
        /// </summary>
        private void AutoFit_Click(object sender, RoutedEventArgs e)
        {
            if (Control is DashboardEjRangeNavigator)
            {
                (Control as DashboardEjRangeNavigator).ToggleResponsiveness();
            }
        }

        /// <summary>
        /// A checked toggle stretches the container to the border's current ActualWidth and
        /// ActualHeight. An unchecked or indeterminate toggle, or a null sender, restores
        /// ContainerOriginalWidth and ContainerOriginalHeight. A null container skips both paths.
        /// </summary>
        private void SetAutoFit(ToggleButton tglAutoFit)
        {
            if (tglAutoFit != null && tglAutoFit.IsChecked.HasValue && tglAutoFit.IsChecked.Value == true)
            {
                if (ControlsContainer != null)
                {
                    // The scroll position is reset to the origin before resizing, so the stretched
                    // container starts at the top-left of the viewport.
                    controlscroll.ScrollToHorizontalOffset(0.0);
                    controlscroll.ScrollToVerticalOffset(0.0);
                    controlscroll.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
                    controlscroll.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
                    ControlPlaceHolder.HorizontalContentAlignment = HorizontalAlignment.Stretch;
                    ControlPlaceHolder.VerticalContentAlignment = VerticalAlignment.Stretch;
                    ControlsContainer.Width = controlborder.ActualWidth;
                    ControlsContainer.Height = controlborder.ActualHeight;
                }
            }
            else
            {
                if (ControlsContainer != null)
                {
                    ControlPlaceHolder.HorizontalContentAlignment = HorizontalAlignment.Center;
                    ControlPlaceHolder.VerticalContentAlignment = VerticalAlignment.Center;
                    controlscroll.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                    controlscroll.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                    ControlsContainer.Height = ContainerOriginalHeight;
                    ControlsContainer.Width = ContainerOriginalWidth;
                }
            }
        }

        /// <summary>
        /// Widget-specific fitting runs first, then the container resize, then the button label
        /// swap.
        /// </summary>
        private void FittoScreen(object sender, RoutedEventArgs e)
        {
            if (Control is DashboardEjRangeNavigator)
            {
                (Control as DashboardEjRangeNavigator).ToggleResponsiveness();
            }
            else if (Control is DashboardEjChart)
            {
                (Control as DashboardEjChart).AutoFit = true;
            }
            else if (Control is DashboardEjComparisonChart)
            {
                (Control as DashboardEjComparisonChart).AutoFit = true;
            }
            // Date pickers are never resized. A filter combo box is resized only when it is shown
            // as a list box.
            if (!(Control is DashboardEjDatePicker))
            {
                if(!(Control is DashboardEjFilterComboBox) || (Control as DashboardEjFilterComboBox).ShowAsListBox)
                    SetAutoFit(sender as ToggleButton);
            }
            var toggleControl = sender as ContentControl;
            // The label alternates between the fit-to-screen and actual-size strings. It is
            // compared through Content.ToString, so it must hold the localized text.
            if (toggleControl.Content.ToString() == ResourceWrapper.ControlDesignerFitToScreen)
            {
                toggleControl.Content = ResourceWrapper.ControlDesignerActualSize;
            }
            else
            {
                toggleControl.Content = ResourceWrapper.ControlDesignerFitToScreen;
            }
        }
    }
}
