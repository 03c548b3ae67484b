/*
 * Reacts to a change of the linking-type radio buttons in the DashboardLinking view. It records
 * the change as a LinkToCommand and resets the selected widget's link settings to a fresh
 * DashboardLink. It then sets up one of three modes: dashboard linking, URL linking, or linking to
 * the other open dashboard tabs. Each mode clears the inputs of the other modes, sets LinkType and
 * IsReportLinked on the new link object, and calls LinkContainer, which drops linked reports that
 * no data widget of the current dashboard still points at. Grid and pivot grid widgets are
 * refreshed at the end.
 */
using DashboardApplication.ChildWindows.Views;
using DashboardApplication.DesignerLogManager;
using DashboardApplication.DesignLayout;
using DashboardApplication.DesignLayout.ViewModel;
using DashboardApplication.Model.DashboardCommandManager;
using DashboardApplication.Modules.Controls;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Serialization;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Interactivity;
using DashboardLink = DashboardApplication.Modules.Controls.DashboardLink;

namespace DashboardApplication.ChildWindows.Actions
{
    /// <summary>
    /// Dashboard URL Radio Button Click Class.
    /// </summary>
    internal class DashboardURLRadioButtonClick : TargetedTriggerAction<DashboardLinking>
    {
        /// <summary>
        /// mainWindow Object.
        /// </summary>
        private readonly MainWindow mainWindow = Application.Current.MainWindow as MainWindow;

        /// <summary>
        /// Dashboard Command Manager Information.
        /// </summary>
        private readonly DashboardCommandManagerInformation command = new DashboardCommandManagerInformation();

        /// <summary>
        /// When Invoke called.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        protected override void Invoke(object parameter)
        {
            // IsChecked is a nullable bool, so reading Value assumes the radio button has a
            // definite state; the value read here is handed to the command before anything
            // changes.
            bool value = Target.DashboardRadio.IsChecked.Value;
            // The command is built from both radio buttons and the state read above, then Push is
            // called on this instance's command manager object.
            DashboardCommandManagerInformation.SetCommand(new LinkToCommand(Target.DashboardRadio, Target.URLRadio, value, false));
            command.Push();
            // Every branch below writes to this new DashboardLink, so the reset must come first;
            // otherwise settings from the previous mode would carry over.
            Target.DashboardLink.SelectedItem.IsLinked = false;
            Target.DashboardLink.SelectedItem.DashboardLinks = new DashboardLink();
            // The branches are tried in order: the dashboard radio first, then the URL radio, and
            // when neither is checked the tab-internal linking mode is used.
            if (Target.DashboardRadio.IsChecked.Value)
            {
                EventLogger.ParameterDictionary.Add("Linking Option", "Dashboard Linking");
                EventLogger.LogEvent("Linking option has been changed", EventLogger.Module.WidgetProperty);
                Target.DashboardLink.SelectedItem.DashboardLinks.IsReportLinked = true;
                Target.URLPath.Text = string.Empty;
                Target.GridURLPath.Text = string.Empty;
                Target.DashboardLink.FilePath = string.Empty;
                Target.DashboardLink.SelectedItem.DashboardLinks.LinkType = LinkType.Dashboard;
                Target.DashboardLink.TabCollection.Clear();
                // The collection was just cleared, so Count is zero and the settings button ends
                // up disabled in this mode.
                Target.DashboardLink.EnableSettingButton = Target.DashboardLink.TabCollection.Count > 0;
                LinkContainer();
            }
            else if (Target.URLRadio.IsChecked.Value)
            {
                Target.DashboardLink.SelectedItem.DashboardLinks.IsReportLinked = false;
                Target.DashboardLink.SelectedItem.DashboardLinks.LinkType = LinkType.Url;
                // Only the report path is cleared here; the URL text boxes keep their contents.
                Target.ReportPath.Text = string.Empty;
                LinkContainer();
                Target.DashboardLink.EnableSettingButton = false;
                // Unlike the other two branches, URL mode logs only when debug logging is enabled.
                if (EventLogger.EventLog.IsDebugEnabled)
                {
                    EventLogger.ParameterDictionary.Add("Linking Option", "URL Linking");
                    EventLogger.ParameterDictionary.Add("Linking Type", LinkType.Url.ToString());
                    EventLogger.ParameterDictionary.Add("Widget Display name", Target.DashboardLink.SelectedItem.DisplayName);
                    EventLogger.LogEvent("Linking option has been changed", EventLogger.Module.WidgetProperty);
                }
            }
            else
            {
                EventLogger.ParameterDictionary.Add("Linking Option", "Tab Internal Linking");
                EventLogger.LogEvent("Linking option has been changed", EventLogger.Module.WidgetProperty);
                Target.DashboardLink.SelectedItem.DashboardLinks.IsReportLinked = true;
                Target.URLPath.Text = string.Empty;
                Target.GridURLPath.Text = string.Empty;
                Target.DashboardLink.FilePath = string.Empty;
                Target.DashboardLink.TabCollection.Clear();
                // Offers every known dashboard except the current one, compared by display name;
                // with A, B and C open and B current, the tabs become A and C.
                foreach (KeyValuePair<string, string> info in mainWindow.dashboardDisplayNames.Where(i => i.Value != mainWindow.DashboardDesigner.CurrentDashboardReport.DashboardDisplayName))
                {
                    // Name and path both take the display name, and the unique name drops the
                    // first ten characters of the key, so each key must be at least ten characters
                    // long or Substring throws.
                    Target.DashboardLink.TabCollection.Add(new LinkedReportInformation() { ReportName = info.Value, ReportPath = info.Value, ReportUniqueName = info.Key.Substring(10) });
                }

                Target.DashboardLink.SelectedItem.DashboardLinks.LinkType = LinkType.DashboardLink;
                // Selects the first offered dashboard, or null when the current dashboard is the
                // only one.
                Target.DashboardLink.SelectedTab = Target.DashboardLink.TabCollection.Count > 0 ? Target.DashboardLink.TabCollection[0] : null;
                Target.DashboardLink.EnableSettingButton = Target.DashboardLink.TabCollection.Count > 0;
                LinkContainer();
            }

            // Only grid and pivot grid widgets are refreshed after the change.
            if (Target.DashboardLink.SelectedItem is DashboardEjGrid || Target.DashboardLink.SelectedItem is DashboardPivotGrid)
            {
                Target.DashboardLink.SelectedItem.Refresh();
            }
        }

        /// <summary>
        /// LinkContainer method to clear linkReportContainer.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        private void LinkContainer()
        {
            // Works on the designer tab's linked-report list, which EnableLinkClick prunes with
            // the same rule.
            LinkedReportContainer linkReportContainer = mainWindow.DesignerTab.LinkedReportContainer;
            // The entries are copied into a separate list first, because removing items from the
            // collection while enumerating it directly would throw an InvalidOperationException.
            List<LinkedReportInformation> linkedReports = new List<LinkedReportInformation>();
            linkedReports.AddRange(linkReportContainer.LinkedReportViewModel.ReportCollection);
            foreach (LinkedReportInformation report in linkedReports)
            {
                // A report stays only if at least one DashboardDataControl in the current
                // dashboard has a ReportUrlPath equal to its ReportPath; widgets of other types
                // never keep a report.
                if (!mainWindow.DashboardDesigner.CurrentDashboardReport.WidgetCollection.Values.Any(i => i is DashboardDataControl && ((DashboardDataControl)i).DashboardLinks.ReportUrlPath == report.ReportPath))
                {
                    linkReportContainer.LinkedReportViewModel.ReportCollection.Remove(report);
                }
            }
        }
    }
}
