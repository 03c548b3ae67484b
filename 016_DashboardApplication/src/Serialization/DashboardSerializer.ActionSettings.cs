/*
 * Converts a dashboard widget container's interaction options into a list of action settings for
 * serialization. GetActionSettings compares the container's selected single-click and double-click
 * actions against localized resource strings, reads its master-filter, hyperlink and drill-down
 * flags, and builds one setting for each of three triggers.
 */
using System;
using System.Collections.Generic;
using System.Web.Script.Serialization;
using System.Windows;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.Widgets;
using System.Xml.Serialization;
using DashboardApplication.DesignLayout;
using DashboardApplication.Localization;
using System.Windows.Controls;
using Action = Syncfusion.Dashboard.Base.Serialization.Widgets.Action;

namespace DashboardApplication.Serialization
{
    internal partial class DashboardSerializer
    {
        #region Internal Methods

        /// <summary>
        /// For a DashboardControlsContainer the list holds three entries in the order single click,
        /// mouse over, double click.
        /// </summary>
        internal static List<ActionSetting> GetActionSettings(FrameworkElement control)
        {
            var actionSettings = new List<ActionSetting>();
            // The as cast yields null for any other element type, so the method then returns an
            // empty list.
            var dashboardControlsContainer = control as DashboardControlsContainer;
            if (dashboardControlsContainer != null)
            {
                ActionSetting singleClickAction = new ActionSetting(),
                    doubleClickAction = new ActionSetting(),
                    mouseOverAction = new ActionSetting();
                singleClickAction.ActionType = ActionSettingType.SingleClick;
                doubleClickAction.ActionType = ActionSettingType.DoubleClick;
                // Only the mouse-over setting asks for a menu, since it can carry several actions
                // at once.
                mouseOverAction.ShowMenu = true;
                mouseOverAction.ActionType = ActionSettingType.MouseOver;
                // The selected action is a display string, so it is matched against the localized
                // resource values. If it matches none of the four, the single-click setting is
                // still added, with no action in it.
                if (dashboardControlsContainer.SelectedClickAction == ResourceWrapper.WidgetActionNone)
                    singleClickAction.Action.Add(Action.None);
                else if (dashboardControlsContainer.SelectedClickAction == ResourceWrapper.WidgetActionApplyFilter)
                    singleClickAction.Action.Add(Action.ApplyFilter);
                else if (dashboardControlsContainer.SelectedClickAction == ResourceWrapper.WidgetActionOpenURL)
                    singleClickAction.Action.Add(Action.OpenURL);
                else if (dashboardControlsContainer.SelectedClickAction == ResourceWrapper.WidgetActionDrillDown)
                    singleClickAction.Action.Add(Action.DrillDown);
                actionSettings.Add(singleClickAction);
                // The three flags are independent and add in this order; for example,
                // IsMasterFilterForAction and IsDrillDown both true gives ApplyFilter then
                // DrillDown, and no flag set gives an empty action list.
                if (dashboardControlsContainer.IsMasterFilterForAction)
                    mouseOverAction.Action.Add(Action.ApplyFilter);
                if (dashboardControlsContainer.IsHyperlink)
                    mouseOverAction.Action.Add(Action.OpenURL);
                if (dashboardControlsContainer.IsDrillDown)
                    mouseOverAction.Action.Add(Action.DrillDown);
                actionSettings.Add(mouseOverAction);
                // Double click uses the same string-to-action mapping as single click.
                if (dashboardControlsContainer.SelectedDoubleClickAction == ResourceWrapper.WidgetActionNone)
                    doubleClickAction.Action.Add(Action.None);
                else if (dashboardControlsContainer.SelectedDoubleClickAction == ResourceWrapper.WidgetActionApplyFilter)
                    doubleClickAction.Action.Add(Action.ApplyFilter);
                else if (dashboardControlsContainer.SelectedDoubleClickAction == ResourceWrapper.WidgetActionOpenURL)
                    doubleClickAction.Action.Add(Action.OpenURL);
                else if (dashboardControlsContainer.SelectedDoubleClickAction == ResourceWrapper.WidgetActionDrillDown)
                    doubleClickAction.Action.Add(Action.DrillDown);
                actionSettings.Add(doubleClickAction);
            }
            return actionSettings;
        }
        #endregion
    }
}
