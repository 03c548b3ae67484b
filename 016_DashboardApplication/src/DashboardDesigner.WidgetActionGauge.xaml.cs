/*
 * Builds and wires gauge widgets into the dashboard designer, names the metadata records that
 * persist each widget, and picks the default click, double-click and hover actions of a widget
 * container. AddEjGaugeControl resolves a unique item name and then creates, reuses or clones a
 * DashboardEjGauge according to the ControlOrigin. It wraps the gauge in a container through
 * GetDashboardContainer and registers it in CurrentDashboardReport. It then gets or creates a
 * ContainerItem through GetContainerItem, binds the gauge and container to that item, and places
 * the container on DesignCanvas. The methods share state across calls: CurrentDashboardReport,
 * _addedControlNames, the one-shot isInControlCopyPaste flag and MainWindow.TotalControls.
 */
namespace DashboardApplication
{
    using DashboardApplication.DesignLayout;
    using DashboardApplication.Localization;
    using DashboardApplication.Modules.Controls;
    using System;
    using System.Windows;
    using System.Windows.Controls;

    using global::System.Linq;
    using global::System.Collections.ObjectModel;
    using global::System.Text;
    using global::System.Windows.Input;
    using global::System.Collections.Generic;
    using Syncfusion.Dashboard.Base;
    using Syncfusion.Dashboard.Base.Report;

    /// <summary>
    /// Interaction logic for DashboardDesigner.xaml
    /// </summary>
    public partial class DashboardDesigner
    {
        #region Methods

        /// <summary>
        /// Action to load and assign the default widget actions.
        /// </summary>
        /// <param name="element">Widget to apply the actions.</param>
        /// <param name="container">The container of the widget to which the actions are to be loaded.</param>
        private static void LoadWidgetAction(FrameworkElement element, DashboardControlsContainer container)
        {
            // All five casts run on the same element, so widgetControl and whichever chart cast
            // succeeds refer to one object. The later branches read link and master-filter state
            // from widgetControl and drill-down state from the chart-specific reference.
            var widgetControl = element as DashboardDataControl;

            var ejChartControl = element as DashboardEjChart;
            var commonChartControl = element as DashboardEjCommonChart;
            var comparisonChartControl = element as DashboardEjComparisonChart;
            var treeMapControl = element as DashboardEjTreeMap;

            // Custom widgets leave the container exactly as it is: no flags and no selected
            // actions are touched.
            if (element is DashboardCustomWidget)
            {
                return;
            }

            // A non-data widget or a null container makes the method a no-op. Both branches below
            // assume widgetControl.DashboardLinks is non-null.
            if (widgetControl != null && container != null)
            {

                // Stored action settings take precedence. Only when the widget has none are
                // defaults derived from its link, master-filter and drill-down state in the else
                // branch.
                if (widgetControl.ActionCollection != null && widgetControl.ActionCollection.Count > 0)
                {
                    // Entries are applied in collection order. If two entries share an ActionType,
                    // the later one overwrites the selected click or double-click action.
                    foreach (var action in widgetControl.ActionCollection)
                    {

                        // Only the first action of a click setting counts. Its ToString value is
                        // matched against "Filter", "Linking" and "DrillDown", and any other value
                        // selects the None action.
                        if (action.ActionType == Syncfusion.Dashboard.Base.Serialization.Widgets.ActionSettingType.OnClick)
                        {
                            Syncfusion.Dashboard.Base.Serialization.Widgets.Action act = action.Action.FirstOrDefault();
                            if (act.ToString() == "Filter")
                            {
                                container.SelectedClickAction = ResourceWrapper.WidgetActionApplyFilter;
                            }
                            else if (act.ToString() == "Linking")
                            {
                                container.SelectedClickAction = ResourceWrapper.WidgetActionOpenURL;
                            }
                            else if (act.ToString() == "DrillDown")
                            {
                                container.SelectedClickAction = ResourceWrapper.WidgetActionDrillDown;
                            }
                            else
                            {
                                container.SelectedClickAction = ResourceWrapper.WidgetActionNone;
                            }
                        }
                        else if (action.ActionType == Syncfusion.Dashboard.Base.Serialization.Widgets.ActionSettingType.OnHover && action.Action.Count > 0)
                        {
                            // Hover settings can carry several actions, and each one switches on
                            // its own availability flag. Flags are only ever set to true here,
                            // never cleared, and unknown values are ignored.
                            foreach (Syncfusion.Dashboard.Base.Serialization.Widgets.Action act in action.Action)
                            {
                                if (act.ToString() == "Filter")
                                {
                                    container.IsMasterFilterForAction = true;
                                }
                                else if (act.ToString() == "Linking")
                                {
                                    container.IsHyperlink = true;
                                }
                                else if (act.ToString() == "DrillDown")
                                {
                                    container.IsDrillDown = true;
                                }
                            }
                        }
                        else if (action.ActionType == Syncfusion.Dashboard.Base.Serialization.Widgets.ActionSettingType.OnDoubleClick)
                        {
                            // Mirrors the click mapping above, but writes
                            // SelectedDoubleClickAction.
                            Syncfusion.Dashboard.Base.Serialization.Widgets.Action act = action.Action.FirstOrDefault();
                            if (act.ToString() == "Filter")
                            {
                                container.SelectedDoubleClickAction = ResourceWrapper.WidgetActionApplyFilter;
                            }
                            else if (act.ToString() == "Linking")
                            {
                                container.SelectedDoubleClickAction = ResourceWrapper.WidgetActionOpenURL;
                            }
                            else if (act.ToString() == "DrillDown")
                            {
                                container.SelectedDoubleClickAction = ResourceWrapper.WidgetActionDrillDown;
                            }
                            else
                            {
                                container.SelectedDoubleClickAction = ResourceWrapper.WidgetActionNone;
                            }
                        }
                    }
                }
                else
                {
                    // The branch order matters because a type-specific branch wins over the
                    // generic else branch at the end. Any widget that is not one of the three
                    // chart kinds or a tree map falls through to that generic branch.
                    if (ejChartControl != null)
                    {
                        // Charts offer all three actions before the type-specific exceptions and
                        // the selection cascade below run.
                        container.IsDrillDown = true;
                        container.IsHyperlink = true;
                        container.IsMasterFilterForAction = true;

                        // Candlestick and box-and-whisker series only lose the IsDrillDown
                        // availability flag. The selection cascade below still tests
                        // EnableDrilldown.
                        if (ejChartControl.ChartType ==
                                    Syncfusion.Dashboard.JavaScript.DataVisualization
                                              .SeriesType.Candlestick
                                    ||
                                    ejChartControl.ChartType ==
                                    Syncfusion.Dashboard.JavaScript.DataVisualization.SeriesType.Boxandwhisker)
                        {
                            container.IsDrillDown = false;
                        }

                        // The cascade returns at the first match, so its order sets priority. A
                        // widget "has a link" when LinkType is URL or MasterWidgetCollection is
                        // non-empty. Link with drill-down gives Open URL on click and Drill Down
                        // on double-click. Otherwise link alone gives Open URL on click, and if
                        // there is no link, drill-down wins over master filter. When nothing
                        // matches, the selected actions are left unchanged.
                        if (widgetControl.IsMasterFilter && ejChartControl.EnableDrilldown)
                        {
                            if (widgetControl.DashboardLinks.LinkType == Syncfusion.Dashboard.Base.Serialization.LinkType.URL || widgetControl.DashboardLinks.MasterWidgetCollection.Count > 0)
                            {
                                container.SelectedClickAction = ResourceWrapper.WidgetActionOpenURL;
                                container.SelectedDoubleClickAction = ResourceWrapper.WidgetActionDrillDown;
                                return;
                            }
                        }

                        // This check alone covers every case the previous check accepts, because
                        // its condition does not depend on IsMasterFilter.
                        if (widgetControl.DashboardLinks.LinkType == Syncfusion.Dashboard.Base.Serialization.LinkType.URL || widgetControl.DashboardLinks.MasterWidgetCollection.Count > 0)
                        {
                            if (ejChartControl.EnableDrilldown)
                            {
                                container.SelectedClickAction = ResourceWrapper.WidgetActionOpenURL;
                                container.SelectedDoubleClickAction = ResourceWrapper.WidgetActionDrillDown;
                                return;
                            }
                        }

                        // Master filter plus a link still resolves to Open URL on click. The
                        // filter action is not offered here, and no double-click action is set.
                        if (widgetControl.IsMasterFilter)
                        {
                            if (widgetControl.DashboardLinks.LinkType == Syncfusion.Dashboard.Base.Serialization.LinkType.URL || widgetControl.DashboardLinks.MasterWidgetCollection.Count > 0)
                            {
                                container.SelectedClickAction = ResourceWrapper.WidgetActionOpenURL;
                                return;
                            }
                        }

                        // Example: IsMasterFilter true, EnableDrilldown true, LinkType not URL and
                        // no master widgets. The three earlier checks fail, so click becomes Apply
                        // Filter and double-click becomes Drill Down.
                        if (widgetControl.IsMasterFilter && ejChartControl.EnableDrilldown)
                        {
                            container.SelectedClickAction = ResourceWrapper.WidgetActionApplyFilter;
                            container.SelectedDoubleClickAction = ResourceWrapper.WidgetActionDrillDown;
                            return;
                        }
                        // Reached only when drill-down is off, so a link sets the click action
                        // alone.
                        if (widgetControl.DashboardLinks.LinkType == Syncfusion.Dashboard.Base.Serialization.LinkType.URL || widgetControl.DashboardLinks.MasterWidgetCollection.Count > 0)
                        {
                            container.SelectedClickAction = ResourceWrapper.WidgetActionOpenURL;
                            return;
                        }
                        // Drill-down with neither link nor master filter puts Drill Down on both
                        // gestures.
                        if (ejChartControl.EnableDrilldown)
                        {
                            container.SelectedClickAction = ResourceWrapper.WidgetActionDrillDown;
                            container.SelectedDoubleClickAction = ResourceWrapper.WidgetActionDrillDown;
                            return;
                        }
                        // The last fallback: a master filter with no link and no drill-down uses
                        // the click gesture only.
                        if (widgetControl.IsMasterFilter)
                        {
                            container.SelectedClickAction = ResourceWrapper.WidgetActionApplyFilter;
                            return;
                        }
                    }
                    else if (commonChartControl != null)
                    {
                        // Same flags and same cascade as the chart branch above, without the
                        // series-type exception.
                        container.IsDrillDown = true;
                        container.IsHyperlink = true;
                        container.IsMasterFilterForAction = true;

                        // Same priority order as the chart cascade: link with drill-down, then
                        // link, then filter with drill-down, then drill-down, then filter.
                        if (widgetControl.IsMasterFilter && commonChartControl.EnableDrilldown)
                        {
                            if (widgetControl.DashboardLinks.LinkType == Syncfusion.Dashboard.Base.Serialization.LinkType.URL || widgetControl.DashboardLinks.MasterWidgetCollection.Count > 0)
                            {
                                container.SelectedClickAction = ResourceWrapper.WidgetActionOpenURL;
                                container.SelectedDoubleClickAction = ResourceWrapper.WidgetActionDrillDown;
                                return;
                            }
                        }

                        if (widgetControl.DashboardLinks.LinkType == Syncfusion.Dashboard.Base.Serialization.LinkType.URL || widgetControl.DashboardLinks.MasterWidgetCollection.Count > 0)
                        {
                            if (commonChartControl.EnableDrilldown)
                            {
                                container.SelectedClickAction = ResourceWrapper.WidgetActionOpenURL;
                                container.SelectedDoubleClickAction = ResourceWrapper.WidgetActionDrillDown;
                                return;
                            }
                        }

                        if (widgetControl.IsMasterFilter)
                        {
                            if (widgetControl.DashboardLinks.LinkType == Syncfusion.Dashboard.Base.Serialization.LinkType.URL || widgetControl.DashboardLinks.MasterWidgetCollection.Count > 0)
                            {
                                container.SelectedClickAction = ResourceWrapper.WidgetActionOpenURL;
                                return;
                            }
                        }

                        if (widgetControl.IsMasterFilter && commonChartControl.EnableDrilldown)
                        {
                            container.SelectedClickAction = ResourceWrapper.WidgetActionApplyFilter;
                            container.SelectedDoubleClickAction = ResourceWrapper.WidgetActionDrillDown;
                            return;
                        }
                        if (widgetControl.DashboardLinks.LinkType == Syncfusion.Dashboard.Base.Serialization.LinkType.URL || widgetControl.DashboardLinks.MasterWidgetCollection.Count > 0)
                        {
                            container.SelectedClickAction = ResourceWrapper.WidgetActionOpenURL;
                            return;
                        }

                        if (commonChartControl.EnableDrilldown)
                        {
                            container.SelectedClickAction = ResourceWrapper.WidgetActionDrillDown;
                            container.SelectedDoubleClickAction = ResourceWrapper.WidgetActionDrillDown;
                            return;
                        }
                        // The final check reads IsMasterFilter through the common-chart reference
                        // instead of widgetControl.
                        if (commonChartControl.IsMasterFilter)
                        {
                            container.SelectedClickAction = ResourceWrapper.WidgetActionApplyFilter;
                            return;
                        }
                    }
                    else if (comparisonChartControl != null)
                    {
                        // Comparison charts never have IsDrillDown set here, so drill-down
                        // availability keeps whatever value the container already had.
                        container.IsHyperlink = true;
                        container.IsMasterFilterForAction = true;

                        // Unlike the other branches, this first check ignores a URL link type and
                        // requires master widgets. A URL link with drill-down is still caught by
                        // the next check, which leads to the same result.
                        if (widgetControl.IsMasterFilter && comparisonChartControl.EnableDrilldown && widgetControl.DashboardLinks.MasterWidgetCollection.Count > 0)
                        {
                            container.SelectedClickAction = ResourceWrapper.WidgetActionOpenURL;
                            container.SelectedDoubleClickAction = ResourceWrapper.WidgetActionDrillDown;
                            return;
                        }

                        if (widgetControl.DashboardLinks.LinkType == Syncfusion.Dashboard.Base.Serialization.LinkType.URL || widgetControl.DashboardLinks.MasterWidgetCollection.Count > 0)
                        {
                            if (comparisonChartControl.EnableDrilldown)
                            {
                                container.SelectedClickAction = ResourceWrapper.WidgetActionOpenURL;
                                container.SelectedDoubleClickAction = ResourceWrapper.WidgetActionDrillDown;
                                return;
                            }
                        }

                        if (widgetControl.IsMasterFilter)
                        {
                            if (widgetControl.DashboardLinks.LinkType == Syncfusion.Dashboard.Base.Serialization.LinkType.URL || widgetControl.DashboardLinks.MasterWidgetCollection.Count > 0)
                            {
                                container.SelectedClickAction = ResourceWrapper.WidgetActionOpenURL;
                                return;
                            }
                        }

                        if (widgetControl.IsMasterFilter && comparisonChartControl.EnableDrilldown)
                        {
                            container.SelectedClickAction = ResourceWrapper.WidgetActionApplyFilter;
                            container.SelectedDoubleClickAction = ResourceWrapper.WidgetActionDrillDown;
                            return;
                        }
                        if (widgetControl.DashboardLinks.LinkType == Syncfusion.Dashboard.Base.Serialization.LinkType.URL || widgetControl.DashboardLinks.MasterWidgetCollection.Count > 0)
                        {
                            container.SelectedClickAction = ResourceWrapper.WidgetActionOpenURL;
                            return;
                        }
                        if (comparisonChartControl.EnableDrilldown)
                        {
                            container.SelectedClickAction = ResourceWrapper.WidgetActionDrillDown;
                            container.SelectedDoubleClickAction = ResourceWrapper.WidgetActionDrillDown;
                            return;
                        }
                        if (comparisonChartControl.IsMasterFilter)
                        {
                            container.SelectedClickAction = ResourceWrapper.WidgetActionApplyFilter;
                            return;
                        }
                    }
                    else if (treeMapControl != null)
                    {
                        // Tree maps get all three flags and follow the chart cascade, with one
                        // difference at the master-filter-plus-link step.
                        container.IsDrillDown = true;
                        container.IsHyperlink = true;
                        container.IsMasterFilterForAction = true;

                        if (widgetControl.IsMasterFilter && treeMapControl.EnableDrilldown)
                        {
                            if (widgetControl.DashboardLinks.LinkType == Syncfusion.Dashboard.Base.Serialization.LinkType.URL || widgetControl.DashboardLinks.MasterWidgetCollection.Count > 0)
                            {
                                container.SelectedClickAction = ResourceWrapper.WidgetActionOpenURL;
                                container.SelectedDoubleClickAction = ResourceWrapper.WidgetActionDrillDown;
                                return;
                            }
                        }

                        if (widgetControl.DashboardLinks.LinkType == Syncfusion.Dashboard.Base.Serialization.LinkType.URL || widgetControl.DashboardLinks.MasterWidgetCollection.Count > 0)
                        {
                            if (treeMapControl.EnableDrilldown)
                            {
                                container.SelectedClickAction = ResourceWrapper.WidgetActionOpenURL;
                                container.SelectedDoubleClickAction = ResourceWrapper.WidgetActionDrillDown;
                                return;
                            }
                        }

                        // Here master filter plus a link selects Apply Filter on click, where the
                        // chart branches select Open URL. A link with drill-down has already
                        // returned above.
                        if (widgetControl.IsMasterFilter)
                        {
                            if (widgetControl.DashboardLinks.LinkType == Syncfusion.Dashboard.Base.Serialization.LinkType.URL || widgetControl.DashboardLinks.MasterWidgetCollection.Count > 0)
                            {
                                container.SelectedClickAction = ResourceWrapper.WidgetActionApplyFilter;
                                return;
                            }
                        }

                        if (widgetControl.IsMasterFilter && treeMapControl.EnableDrilldown)
                        {
                            container.SelectedClickAction = ResourceWrapper.WidgetActionApplyFilter;
                            container.SelectedDoubleClickAction = ResourceWrapper.WidgetActionDrillDown;
                            return;
                        }
                        if (widgetControl.DashboardLinks.LinkType == Syncfusion.Dashboard.Base.Serialization.LinkType.URL || widgetControl.DashboardLinks.MasterWidgetCollection.Count > 0)
                        {
                            container.SelectedClickAction = ResourceWrapper.WidgetActionOpenURL;
                            return;
                        }
                        if (treeMapControl.EnableDrilldown)
                        {
                            container.SelectedClickAction = ResourceWrapper.WidgetActionDrillDown;
                            container.SelectedDoubleClickAction = ResourceWrapper.WidgetActionDrillDown;
                            return;
                        }
                        if (treeMapControl.IsMasterFilter)
                        {
                            container.SelectedClickAction = ResourceWrapper.WidgetActionApplyFilter;
                            return;
                        }
                    }
                    else
                    {
                        // Generic data widgets offer hyperlink and filter actions only, and
                        // drill-down is never consulted. A link gives Open URL on click. Failing
                        // that, a master filter gives Apply Filter, and otherwise nothing is
                        // selected.
                        container.IsHyperlink = true;
                        container.IsMasterFilterForAction = true;
                        // The next check alone covers this case, because it applies the same link
                        // test without the master-filter condition.
                        if (widgetControl.IsMasterFilter)
                        {
                            if (widgetControl.DashboardLinks.LinkType == Syncfusion.Dashboard.Base.Serialization.LinkType.URL || widgetControl.DashboardLinks.MasterWidgetCollection.Count > 0)
                            {
                                container.SelectedClickAction = ResourceWrapper.WidgetActionOpenURL;
                                return;
                            }
                        }

                        if (widgetControl.DashboardLinks.LinkType == Syncfusion.Dashboard.Base.Serialization.LinkType.URL || widgetControl.DashboardLinks.MasterWidgetCollection.Count > 0)
                        {
                            container.SelectedClickAction = ResourceWrapper.WidgetActionOpenURL;
                            return;
                        }
                        if (widgetControl.IsMasterFilter)
                        {
                            container.SelectedClickAction = ResourceWrapper.WidgetActionApplyFilter;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the metadata record for a widget. Name is always dashboardItemName, while
        /// DisplayName and header visibility depend on where the widget came from. label is
        /// dereferenced for Saved, UndoRedo and Cloned, so it must be non-null for those origins.
        /// </summary>
        internal ContainerItem GetContainerItem(Syncfusion.Dashboard.Base.Serialization.LabelSettings label, ControlOrigin controlOrigin, string dashboardItemName)
        {
            // The label settings are attached for every origin, including values not handled by
            // the switch, which get only LabelSettings and Name.
            var containerItem = new ContainerItem { LabelSettings = label };

            // New items show the internal item name. Saved and undo/redo items restore the stored
            // header text and fall back to the item name when it is null.
            switch (controlOrigin)
            {
                case ControlOrigin.New:
                    containerItem.DisplayName = dashboardItemName;
                    break;
                case ControlOrigin.Saved:
                case ControlOrigin.UndoRedo:
                    containerItem.ShowHeader = label.ShowHeader;
                    containerItem.DisplayName = label.HeaderText != null ? label.HeaderText : dashboardItemName;
                    break;
                // Clones record their source name in ClonedFrom. In this overload DisplayName is
                // assigned only when an existing control matches that name, so with no match it
                // keeps the ContainerItem default.
                case ControlOrigin.Cloned:
                    var dashboardName = label.HeaderText != null ? label.HeaderText : dashboardItemName;
                    containerItem.ClonedFrom = dashboardName;
                    containerItem.ShowHeader = label.ShowHeader;

                    // A control matches when its DisplayName or ClonedFrom equals the source name,
                    // so the original and each earlier copy are all counted.
                    if (CurrentDashboardReport.Controls.Any(i => (i.DisplayName == dashboardName || i.ClonedFrom == dashboardName)))
                    {
                        // Example: the report already holds "Sales" and one copy with ClonedFrom
                        // "Sales". The count is 2, so the new item becomes "Sales-Copy(2)". With
                        // only the original present the count is 1, giving "Sales-Copy".
                        int count = CurrentDashboardReport.Controls.Count(i => (i.DisplayName == dashboardName || i.ClonedFrom == dashboardName));
                        if (count > 1)
                        {
                            containerItem.DisplayName = dashboardName + string.Format(System.Globalization.CultureInfo.InvariantCulture, "-Copy({0})", count);
                        }
                        else
                        {
                            containerItem.DisplayName = dashboardName + "-Copy";
                        }
                    }
                    break;
            }

            // Assigned after the switch so every origin ends with the same internal name, whatever
            // DisplayName became.
            containerItem.Name = dashboardItemName;
            return containerItem;
        }

        /// <summary>
        /// Same rules as the overload above, except that the caller's displayName replaces the item
        /// name as the fallback text. In the cloned case DisplayName is set even when no suffix is
        /// added.
        /// </summary>
        private ContainerItem GetContainerItem(Syncfusion.Dashboard.Base.Serialization.LabelSettings label, ControlOrigin controlOrigin, string dashboardItemName, string displayName)
        {
            var containerItem = new ContainerItem { LabelSettings = label };

            switch (controlOrigin)
            {
                case ControlOrigin.New:
                    containerItem.DisplayName = displayName;
                    break;
                case ControlOrigin.Saved:
                case ControlOrigin.UndoRedo:
                    containerItem.ShowHeader = label.ShowHeader;
                    containerItem.DisplayName = label.HeaderText != null ? label.HeaderText : displayName;
                    break;
                // The header text, or displayName when there is none, becomes both the initial
                // DisplayName and the ClonedFrom source. The "-Copy" suffix is then added only
                // when the report already contains a control with that name as DisplayName or
                // ClonedFrom.
                case ControlOrigin.Cloned:
                    var dashboardName = label.HeaderText != null ? label.HeaderText : displayName;
                    containerItem.ShowHeader = label.ShowHeader;
                    // Setting DisplayName before the duplicate check means a clone with no name
                    // clash keeps the plain source name.
                    containerItem.DisplayName = dashboardName;
                    containerItem.ClonedFrom = dashboardName;

                    if (CurrentDashboardReport.Controls.Any(i => (i.DisplayName == dashboardName || i.ClonedFrom == dashboardName)))
                    {
                        int count = CurrentDashboardReport.Controls.Count(i => (i.DisplayName == dashboardName || i.ClonedFrom == dashboardName));
                        if (count > 1)
                        {
                            containerItem.DisplayName = dashboardName + string.Format(System.Globalization.CultureInfo.InvariantCulture, "-Copy({0})", count);
                        }
                        else
                        {
                            containerItem.DisplayName = dashboardName + "-Copy";
                        }
                    }
                    break;
            }

            // Name keeps the unique internal item name while DisplayName holds the user-facing
            // text, so renaming a widget never changes its key.
            containerItem.Name = dashboardItemName;
            return containerItem;
        }

        #region Add Gauge Control

        /// <summary>
        /// Adds or restores a gauge widget and returns its container, or null when no gauge could
        /// be obtained, for example Saved, UndoRedo or Cloned with a null gauge. With isNotInCanvas
        /// the control is registered in the report but not placed on DesignCanvas.
        /// </summary>
        public DashboardControlsContainer AddEjGaugeControl(TileInformation tileInformation, string controlName, string oldName, string displayName, Guid id, int rowSpan, int columnSpan, Syncfusion.Dashboard.Base.Serialization.LabelSettings label, string frameType, DashboardEjGauge dashboardEjGauge, RelationalReport clonedRelationalReport, ControlOrigin controlOrigin, bool isNotInCanvas)
        {
            // Name priority is oldName, then controlName, then a newly generated gauge name. An
            // empty string counts as missing at each step.
            var dashboardItemName = string.IsNullOrEmpty(oldName) ? string.IsNullOrEmpty(controlName) ? GetDashboardItemName(ControlTypeConstants.EjGauge) : controlName : oldName;
            if (!string.IsNullOrEmpty(oldName))
            {
                // A reused old name is passed to AddDashboardItemName before use, so the name
                // bookkeeping knows about it.
                AddDashboardItemName(oldName);
            }
            
            DashboardEjGauge ejGaugeControl = null;
            DashboardControlsContainer container = null;
            var controlType = ControlTypeConstants.EjGauge;

            // An undo/redo gauge without a data engine is rebuilt as a brand-new gauge. The passed
            // instance and clonedRelationalReport are then not used.
            if (controlOrigin == ControlOrigin.UndoRedo && dashboardEjGauge != null && dashboardEjGauge.DataEngine == null)
            {
                controlOrigin = ControlOrigin.New;
            }

            switch (controlOrigin)
            {
                case ControlOrigin.New:
                    // A missing frameType defaults to FullCircle. Enum.Parse matches names
                    // case-sensitively and throws ArgumentException for an unknown name.
                    ejGaugeControl = new DashboardEjGauge { FrameType = (Syncfusion.Dashboard.Base.Serialization.GaugeFrameType)Enum.Parse(typeof(Syncfusion.Dashboard.Base.Serialization.GaugeFrameType), string.IsNullOrEmpty(frameType) ? "FullCircle" : frameType) };
                    ejGaugeControl.Name = dashboardItemName;
                    ejGaugeControl.Tag = dashboardItemName;
                    ejGaugeControl.Id = (id != Guid.Empty) ? id : Guid.NewGuid();
                    // The gauge counts as a default gauge only when its frame type is Linear.
                    ejGaugeControl.IsDefaultGauge = ejGaugeControl.FrameType.ToString() == Syncfusion.Dashboard.Base.Serialization.GaugeFrameType.Linear.ToString();

                    // The container is built around the control only after its name, tag and id
                    // are final.
                    container = GetDashboardContainer(tileInformation, ejGaugeControl, rowSpan, columnSpan, label);

                    // Clears report elements that may already exist under this name, so a fresh
                    // gauge does not take over a previous widget's data.
                    ClearReportElementsForNewWidgetsIfAlreadyExists(dashboardItemName);
                    break;
                case ControlOrigin.Saved:
                    if (dashboardEjGauge != null)
                    {
                        ejGaugeControl = dashboardEjGauge;
                        // A saved gauge keeps its own name and id. Only its tile is looked up
                        // again from DesignCanvas by row and column, so tileInformation must be
                        // non-null here.
                        tileInformation = DesignCanvas.GetTileInformation(tileInformation.Row, tileInformation.Column);
                        container = GetDashboardContainer(tileInformation, ejGaugeControl, rowSpan, columnSpan, label);

                    }
                    break;
                case ControlOrigin.UndoRedo:
                    if (dashboardEjGauge != null)
                    {
                        ejGaugeControl = dashboardEjGauge;
                        ejGaugeControl.Name = dashboardItemName;
                        ejGaugeControl.Tag = dashboardItemName;
                        ejGaugeControl.Id = (id != Guid.Empty) ? id : Guid.NewGuid();

                        // _addedControlNames maps a control type to the numbers in use. This loop
                        // claims the lowest free number from 1 up. Example: {1, 2, 4} has count 3,
                        // so the loop tries 1 to 4 and adds 3. For {1, 2, 3} it adds 4.
                        if (_addedControlNames.ContainsKey(controlType))
                        {
                            for (int i = 1; i <= _addedControlNames[controlType].Count + 1; i++)
                            {
                                if (!_addedControlNames[controlType].Contains(i))
                                {
                                    _addedControlNames[controlType].Add(i);
                                    break;
                                }
                            }
                        }

                        // The restored report is added to the gauge's own report set and made
                        // active under the item name, so the gauge binds to that report's data.
                        ejGaugeControl.CurrentDashboardReport.Reports.Add(clonedRelationalReport);
                        ejGaugeControl.CurrentDashboardReport.SetActiveReport(dashboardItemName);

                        // Notifies with the restored data engine and report so dependent views can
                        // refresh.
                        NotifyActiveColumnChanged(ejGaugeControl.DataEngine, ejGaugeControl.CurrentDashboardReport);

                        container = GetDashboardContainer(tileInformation, ejGaugeControl, rowSpan, columnSpan, label);
                    }
                    break;
                case ControlOrigin.Cloned:
                    if (dashboardEjGauge != null && tileInformation != null)
                    {
                        // Finds the container hosting the source gauge to tell whether that gauge
                        // is currently on the canvas.
                        var containerParent = ResizingAdorner.FindParent<DashboardControlsContainer>(dashboardEjGauge);
                        bool isInCanvas = DesignCanvas.Children.Contains(containerParent);

                        // && binds tighter than ||. A gauge that sits on the canvas, or any gauge
                        // while the copy-paste flag is set, is cloned. A gauge from elsewhere is
                        // used as it is.
                        ejGaugeControl = containerParent != null && isInCanvas || isInControlCopyPaste == true
                                         ? dashboardEjGauge.Clone() as DashboardEjGauge
                                         : dashboardEjGauge;

                        // The copy-paste flag is one-shot and is reset before it is copied onto
                        // the widget, so IsInControlDesign always ends up false here.
                        isInControlCopyPaste = false;
                        ejGaugeControl.IsInControlDesign = isInControlCopyPaste;

                        ejGaugeControl.Name = dashboardItemName;
                        ejGaugeControl.Tag = dashboardItemName;
                        ejGaugeControl.Id = (id != Guid.Empty) ? id : Guid.NewGuid();
                        if (ejGaugeControl.EnableAssignData == false)
                        {
                            // Assigning data is enabled only when the selected tab is a
                            // DesignerTabItem of the dashboard-designer type. Otherwise the flag
                            // stays false.
                            ejGaugeControl.EnableAssignData = MainWindow.DesignerTab != null && MainWindow.DesignerTab.SelectedItem != null && MainWindow.DesignerTab.SelectedItem is CustomControls.DesignerTabItem && (MainWindow.DesignerTab.SelectedItem as CustomControls.DesignerTabItem).ContentType == CustomControls.DesignerTabItemType.DashboardDesigner ? true : ejGaugeControl.EnableAssignData;
                        }
                        if (ejGaugeControl.DataEngine != null && clonedRelationalReport != null)
                        {
                            //When cloning the same report will be cloned. Because of that the relation and query will get altered.
                            var clonedRelationalReportClone = clonedRelationalReport.Clone() as RelationalReport;
                            //Since the control name is unique the cloned report name will be same as control name.
                            clonedRelationalReportClone.ReportName = dashboardItemName;

                            //Added new report to current dashboard report to save it in dashboard spec
                            if (ejGaugeControl.CurrentDashboardReport.Reports.FindReportByName(dashboardItemName) == null)
                            {
                                // Skipping an existing name stops a repeated clone from adding a
                                // second report with the same name.
                                ejGaugeControl.CurrentDashboardReport.Reports.Add(clonedRelationalReportClone);
                            }

                            ejGaugeControl.CurrentDashboardReport.SetActiveReport(dashboardItemName);
                            NotifyActiveColumnChanged(ejGaugeControl.DataEngine, ejGaugeControl.CurrentDashboardReport);
                        }

                        container = GetDashboardContainer(tileInformation, ejGaugeControl, rowSpan, columnSpan, label);
                    }
                    break;
            }

            // Registration and binding run only when both a gauge and a container exist. A null
            // container leaves the report untouched.
            if (ejGaugeControl != null && container != null)
            {
                // A first-time name is registered either with the canvas or as a control only.
                if (!CurrentDashboardReport.AddedControls.ContainsKey(dashboardItemName))
                {
                    if (!isNotInCanvas)
                    {
                        CurrentDashboardReport.AddControlCanvas(dashboardItemName, ejGaugeControl);
                    }
                    else
                    {
                        CurrentDashboardReport.AddControl(dashboardItemName, ejGaugeControl);
                    }
                }
                else
                {
                    // An already known name is registered again only for off-canvas widgets.
                    if (isNotInCanvas)
                    {
                        CurrentDashboardReport.AddControl(dashboardItemName, ejGaugeControl);
                    }
                }

                // Copies the gauge's reports into the designer's report, but only names that are
                // not there yet and that have an entry in WidgetCollection.
                if (ejGaugeControl.CurrentDashboardReport != null && ejGaugeControl.CurrentDashboardReport.Reports.Count > 0)
                {
                    foreach (var reports in ejGaugeControl.CurrentDashboardReport.Reports)
                    {
                        if (!CurrentDashboardReport.Reports.Any(i => i.ReportName.Equals(reports.ReportName)) && CurrentDashboardReport.WidgetCollection.ContainsKey(reports.ReportName))
                        {
                            CurrentDashboardReport.Reports.Add(reports);
                        }
                    }
                }

                //Dashboard container item
                var controlItem = CurrentDashboardReport.Controls.Any(i => i.Name == dashboardItemName) ? CurrentDashboardReport.Controls.First(i => i.Name == dashboardItemName) : GetContainerItem(label, isNotInCanvas == true ? ControlOrigin.New : controlOrigin, dashboardItemName, string.IsNullOrEmpty(displayName) ? dashboardItemName : displayName);

                // An existing item with this Name is reused untouched, so the settings below apply
                // only to newly created items.
                if (!CurrentDashboardReport.Controls.Any(i => i.Name == dashboardItemName))
                {
                    controlItem.ControlType = ControlTypeConstants.EjGauge;
                    controlItem.SubControlType = ControlTypeConstants.EjGauge;
                    controlItem.LabelSettings = label;
                    // This overwrites the EjGauge subtype set just above, so a new item's
                    // SubControlType is the frame type string, which may be null or empty.
                    controlItem.SubControlType = frameType;
                    controlItem.IsControlConfigured = ejGaugeControl.IsControlConfigured;
                    CurrentDashboardReport.Controls.Add(controlItem);
                    // Rebuilds MainWindow.TotalControls sorted by display name, adding the new
                    // item only if its Name is absent. OrderedWidgets is replaced with the sorted
                    // copy before TotalControls is cleared and refilled from it.
                    MainWindow.OrderedWidgets.Clear();
                    if (!MainWindow.TotalControls.Any(i => i.Name.Equals(controlItem.Name)))
                    {
                        MainWindow.TotalControls.Add(controlItem);
                    }
                    MainWindow.OrderedWidgets = MainWindow.TotalControls.OrderBy(i => i.DisplayName).ToList();
                    MainWindow.TotalControls.Clear();
                    MainWindow.OrderedWidgets.ForEach(i => MainWindow.TotalControls.Add(i));
                }



                //Widget Models
                ejGaugeControl.SetBinding(DashboardControl.DisplayNameProperty, new System.Windows.Data.Binding("DisplayName") { Source = controlItem, Mode = System.Windows.Data.BindingMode.TwoWay });
                // These bindings are two-way with the container item, so renaming, changing the
                // frame type or configuring the gauge updates the persisted item, and the reverse.
                ejGaugeControl.SetBinding(DashboardEjGauge.GaugeFrameTypeProperty, new System.Windows.Data.Binding("SubControlType") { Source = controlItem, Mode = System.Windows.Data.BindingMode.TwoWay });
                ejGaugeControl.SetBinding(DashboardControl.IsControlConfiguredProperty, new System.Windows.Data.Binding("IsControlConfigured") { Source = controlItem, Mode = System.Windows.Data.BindingMode.TwoWay });
                //Widget container
                container.ControlName = dashboardItemName;
                // The container is given the item name before its properties are bound to the same
                // item.
                BindContainerPropertiesWithContainerItem(container, controlItem);
                if (!isNotInCanvas)
                {
                    // When the canvas rejects the container, the name is released and the control
                    // is removed from the report. The container is still returned to the caller.
                    if (!DesignCanvas.AddChildren(container, tileInformation))
                    {
                        RemoveDashboardItemName(dashboardItemName);
                        CurrentDashboardReport.RemoveControl(dashboardItemName);
                    }
                }
                // Logging runs with the effective origin, which is New for an undo/redo gauge that
                // lacked a data engine.
                LogAddWidgetEventParamaters(controlOrigin, ejGaugeControl, rowSpan, columnSpan, label,
                                            tileInformation);
            }

            // Refresh runs whenever a gauge exists, even when no container was built.
            if (ejGaugeControl != null)
            {
                ejGaugeControl.Refresh();
            }

            return container;
        }

        #endregion

        #endregion
    }
}
