/*
 * Handles toggling the enable-link check box in the DashboardLinking view: it logs the new state,
 * records it as an EnableLinkingCommand and, when linking is switched off, strips the selected
 * widget's link settings. Turning linking on only logs and records the command. Switching off also
 * nulls the view's path fields and prunes linked reports that no data widget of the current
 * dashboard still references, using the same rule as DashboardURLRadioButtonClick.
 */
using DashboardApplication.ChildWindows.Views;
using DashboardApplication.DesignerLogManager;
using DashboardApplication.DesignLayout;
using DashboardApplication.DesignLayout.ViewModel;
using DashboardApplication.Model.DashboardCommandManager;
using DashboardApplication.Modules.Controls;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Interactivity;

namespace DashboardApplication.ChildWindows.Actions
{
    /// <summary>
    /// EnableLinkClick Class. This class is checking whether the enable link is checked or not and load the values to UI
    /// </summary>
    internal class EnableLinkClick : TargetedTriggerAction<DashboardLinking>
    {
        /// <summary>
        /// command Object.
        /// </summary>
        private readonly DashboardCommandManagerInformation command = new DashboardCommandManagerInformation();

        /// <summary>
        /// When Invoke called.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        protected override void Invoke(object parameter)
        {
            // IsChecked.Value assumes a definite checked state; the same value is logged and
            // passed to the command.
            bool value = Target.EnableLink.IsChecked.Value;
            EventLogger.ParameterDictionary.Add("EnableLink", value.ToString());
            EventLogger.LogEvent("Enable linking selection has been changed", EventLogger.Module.WidgetProperty);
            DashboardCommandManagerInformation.SetCommand(new EnableLinkingCommand(Target.EnableLink, value));
            command.Push();
            if (!Target.EnableLink.IsChecked.Value)
            {
                Target.DashboardLink.SelectedItem.IsLinked = false;
                // Replacing DashboardLinks with a new instance discards the link type, paths and
                // parameters set earlier.
                Target.DashboardLink.SelectedItem.DashboardLinks = new DashboardLink();
                // Grid, pivot grid and custom widgets are refreshed once their links are removed.
                if (Target.DashboardLink.SelectedItem is DashboardEjGrid || Target.DashboardLink.SelectedItem is DashboardPivotGrid || Target.DashboardLink.SelectedItem is DashboardCustomWidget)
                {
                    Target.DashboardLink.SelectedItem.Refresh();
                }

                // All four paths are set to null, whereas the radio-button action sets FilePath to
                // an empty string.
                Target.DashboardLink.FilePath = null;
                Target.DashboardLink.Path = null;
                Target.DashboardLink.ButtonPath = null;
                Target.DashboardLink.GridPath = null;
                MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
                LinkedReportContainer linkReportContainer = mainWindow.DesignerTab.LinkedReportContainer;
                List<LinkedReportInformation> linkedReports = new List<LinkedReportInformation>();
                // Copied into a list so entries can be removed from the collection during the loop
                // without invalidating the enumerator.
                linkedReports.AddRange(linkReportContainer.LinkedReportViewModel.ReportCollection);
                foreach (LinkedReportInformation report in linkedReports)
                {
                    if (!mainWindow.DashboardDesigner.CurrentDashboardReport.WidgetCollection.Values.Any(i => i is DashboardDataControl && ((DashboardDataControl)i).DashboardLinks.ReportUrlPath == report.ReportPath))
                    {
                        linkReportContainer.LinkedReportViewModel.ReportCollection.Remove(report);
                    }
                }

                Target.DashboardLink.EnableSettingButton = false;
            }
        }
    }
}
