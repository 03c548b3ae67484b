/*
 * Prepares the dashboard linking window when it loads. It picks the data control to configure,
 * restores the link mode and paths from that control's DashboardLinks, and re-validates a stored
 * URL link. It also fills both field lists with HeaderAliasPair entries whose UniqueColumnName is
 * what DashboardLinkAction later wraps as a "{{:name}}" placeholder. All results are written to
 * the Target window and its DashboardLink object, and ValidateUri is shared by the URL check.
 */
namespace DashboardApplication.ChildWindows.Actions
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Windows;
    using System.Windows.Interactivity;
    using DashboardApplication.ChildWindows.Views;
    using DashboardApplication.CustomControls;
    using DashboardApplication.DesignLayout;
    using DashboardApplication.DesignLayout.ViewModel;
    using DashboardApplication.Modules.Controls;
    using DashboardApplication.Views;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Report;
    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.DashboardDesigner.Security;

    /// <summary>
    /// Action for dashboard link load.
    /// </summary>
    public class DashboardLinkLoadAction : TargetedTriggerAction<DashboardLinking>
    {
        /// <summary>
        /// Refers to the main window.
        /// </summary>
        private MainWindow mainWindow = Application.Current.MainWindow as MainWindow;

        /// <summary>
        /// Validate the specified URI.
        /// </summary>
        /// <param name="uri">Represents the uri path.</param>
        /// <returns>Check whether the specified URI is valid.</returns>
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "0#")]
        public static bool ValidateUri(string uri)
        {
            // The cast requires the application's main window to be a MainWindow; otherwise
            // reading UserManager throws.
            var userManager = (Application.Current.MainWindow as MainWindow).UserManager;
            // A "~currentdomain~" prefix, matched in any letter case, is accepted only while a
            // user is signed in. Otherwise it is judged like any other text below. A null uri
            // throws here.
            if (uri.ToLower().StartsWith("~currentdomain~") && userManager != null && userManager.CurrentUser != null)
            {
                return true;
            }

            if (!uri.Contains("http://") && !uri.Contains("https://"))
            {
                uri = "http://" + uri;
            }

            // Only well-formed absolute strings pass, so unescaped spaces or stray braces fail.
            return Uri.IsWellFormedUriString(uri, UriKind.Absolute);
        }

        /// <summary>
        /// Invokes the dashboard link load.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        protected override void Invoke(object parameter)
        {
            // An existing SelectedItem is kept; one is looked up only when it is empty. The canvas
            // selection must be a DashboardControlsContainer, but content that is not a
            // DashboardDataControl leaves SelectedItem null.
            if (this.mainWindow.DashboardDesigner.DesignCanvas.SelectedControl != null && this.Target.DashboardLink.SelectedItem == null)
            {
                this.Target.DashboardLink.SelectedItem = (this.mainWindow.DashboardDesigner.DesignCanvas.SelectedControl as DashboardControlsContainer).Control.Content as DashboardDataControl;
            }

            // Without a canvas selection, the control shown in the active designer tab's
            // ControlDesigner is used instead.
            if (this.mainWindow.DashboardDesigner.DesignCanvas.SelectedControl == null && this.Target.DashboardLink.SelectedItem == null)
            {
                this.Target.DashboardLink.SelectedItem = ((this.mainWindow.DesignerTab.SelectedItem as DesignerTabItem).Content as ControlDesigner).Control as DashboardDataControl;
            }

            // Everything below describes the chosen control; with none found, only the URL radio
            // is set at the end.
            if (this.Target.DashboardLink.SelectedItem != null)
            {
                this.Target.EnableLink.IsChecked = this.Target.DashboardLink.SelectedItem.IsLinked;
                if (this.Target.DashboardLink.SelectedItem.DashboardLinks != null)
                {
                    // Any link type other than UrlLink counts as a report link even when
                    // IsReportLinked is false, and the flag is forced to true to match.
                    if (this.Target.DashboardLink.SelectedItem.DashboardLinks.IsReportLinked || this.Target.DashboardLink.SelectedItem.DashboardLinks.LinkType != LinkType.UrlLink)
                    {
                        this.Target.DashboardLink.SelectedItem.DashboardLinks.IsReportLinked = true;
                        // A Tab link loads the linked dashboard from the stored path, then looks
                        // up the stored ReportUniqueName in TabCollection.
                        if (this.Target.DashboardLink.SelectedItem.DashboardLinks.LinkType == LinkType.Tab)
                        {
                            this.Target.DashboardRadio.IsChecked = true;
                            this.Target.DashboardLink.FilePath = this.Target.DashboardLink.SelectedItem.DashboardLinks.ReportUrlPath;
                            this.Target.DashboardLink.DeserializeDashboard();
                            this.Target.DashboardLink.SelectedTab = this.Target.DashboardLink.TabCollection.FirstOrDefault(i => i.ReportUniqueName == this.Target.DashboardLink.SelectedItem.DashboardLinks.ReportUniqueName);

                            // If the stored tab is not found, the first tab is chosen, so
                            // SelectedTab is null only when the collection is empty.
                            if (this.Target.DashboardLink.SelectedTab == null && this.Target.DashboardLink.TabCollection.Count > 0)
                            {
                                this.Target.DashboardLink.SelectedTab = this.Target.DashboardLink.TabCollection[0];
                            }

                            // The settings button needs both a logged-in user name and a selected
                            // tab.
                            this.Target.DashboardLink.EnableSettingButton = string.IsNullOrEmpty(this.mainWindow.LoggedUserName) || this.Target.DashboardLink.SelectedTab == null ? false : true;
                        }
                        else
                        {
                            this.Target.TabRadio.IsChecked = true;
                            // Cleared first so repeated loads do not duplicate entries. The list
                            // holds every known dashboard except the one being designed.
                            this.Target.DashboardLink.TabCollection.Clear();
                            foreach (var kvp in mainWindow.dashboardDisplayNames.Where(i => i.Value != this.mainWindow.DashboardDesigner.CurrentDashboardReport.DashboardDisplayName))
                            {
                                // The display name serves as both name and path. The unique name
                                // drops the key's first 10 characters, so each key must be at
                                // least 10 characters long or Substring throws.
                                this.Target.DashboardLink.TabCollection.Add(new LinkedReportInformation { ReportName = kvp.Value, ReportPath = kvp.Value, ReportUniqueName = kvp.Key.Substring(10) });
                            }

                            this.Target.DashboardLink.FilePath = this.Target.DashboardLink.SelectedItem.DashboardLinks.ReportUrlPath;
                            this.Target.DashboardLink.SelectedTab = this.Target.DashboardLink.TabCollection.FirstOrDefault(i => i.ReportUniqueName == this.Target.DashboardLink.SelectedItem.DashboardLinks.ReportUniqueName);

                            if (this.Target.DashboardLink.SelectedTab == null && this.Target.DashboardLink.TabCollection.Count > 0)
                            {
                                this.Target.DashboardLink.SelectedTab = this.Target.DashboardLink.TabCollection[0];
                            }

                            // Unlike the Tab branch, no login is required here.
                            this.Target.DashboardLink.EnableSettingButton = this.Target.DashboardLink.SelectedTab == null ? false : true;
                        }
                    }
                    else
                    {
                        this.Target.URLRadio.IsChecked = true;
                        // IsFromGrid decides whether the plain or the grid path and test button
                        // are filled. The test button is enabled only for a non-empty path.
                        if (!this.Target.DashboardLink.IsFromGrid)
                        {
                            this.Target.DashboardLink.Path = this.Target.DashboardLink.SelectedItem.DashboardLinks.ReportUrlPath;
                            this.Target.TestUrl.IsEnabled = this.Target.DashboardLink.SelectedItem.DashboardLinks.ReportUrlPath != null && this.Target.DashboardLink.SelectedItem.DashboardLinks.ReportUrlPath.Length > 0;
                        }
                        else
                        {
                            this.Target.DashboardLink.GridPath = this.Target.DashboardLink.SelectedItem.DashboardLinks.ReportUrlPath;
                            this.Target.GridTestUrl.IsEnabled = this.Target.DashboardLink.SelectedItem.DashboardLinks.ReportUrlPath != null && this.Target.DashboardLink.SelectedItem.DashboardLinks.ReportUrlPath.Length > 0;
                        }

                        // ButtonPath is set in both cases.
                        this.Target.DashboardLink.ButtonPath = this.Target.DashboardLink.SelectedItem.DashboardLinks.ReportUrlPath;
                        if (!string.IsNullOrEmpty(this.Target.DashboardLink.SelectedItem.DashboardLinks.ReportUrlPath))
                        {
                            string path = this.Target.DashboardLink.SelectedItem.DashboardLinks.ReportUrlPath.ToString();
                            // The lazy "(.*?)" matches each placeholder separately.
                            // "a{{:X}}b{{:Y}}" gives two matches, not one spanning both.
                            var regex = new System.Text.RegularExpressions.Regex("{{:(.*?)}}");
                            for (var match = regex.Match(path); match.Success; match = match.NextMatch())
                            {
                                // Each placeholder becomes the literal "20" so its braces do not
                                // fail the URI check. "page?id={{:Sum(Sales)}}" becomes
                                // "page?id=20". Matches come from the original string, while
                                // Replace works on the updated copy.
                                path = path.Replace(match.Value, "20");
                            }

                            // A stored non-empty path is always re-validated rather than trusting
                            // the saved flag.
                            this.Target.DashboardLink.HasErrors = !ValidateUri(path);
                        }
                        else
                        {
                            // With no path to check, the saved HasErrors value is kept.
                            this.Target.DashboardLink.HasErrors = this.Target.DashboardLink.SelectedItem.DashboardLinks.HasErrors;
                        }
                    }
                }
                else
                {
                    // A control without DashboardLinks opens in URL mode.
                    this.Target.URLRadio.IsChecked = true;
                }

                // Runs after the paths above were set, so an unlinked control always shows empty
                // paths.
                if (!this.Target.DashboardLink.SelectedItem.IsLinked)
                {
                    this.Target.DashboardLink.FilePath = null;
                    this.Target.DashboardLink.Path = null;
                    this.Target.DashboardLink.ButtonPath = null;
                }

                // Without a DataEngine, both field lists get an empty list.
                var report = this.Target.DashboardLink.SelectedItem.DataEngine != null ? this.Target.DashboardLink.SelectedItem.CurrentDashboardReport.ActiveReport : null;
                var headerPairs = new List<HeaderAliasPair>();
                if (report != null)
                {
                    List<SchemaInfo> fields = new List<SchemaInfo>();
                    // Custom widgets gather the CustomElements of every CustomWidgetElements
                    // entry.
                    if (this.Target.DashboardLink.SelectedItem is DashboardCustomWidget)
                    {
                        foreach (var item in report.CustomWidgetElements)
                        {
                            fields.AddRange(item.CustomElements);
                        }
                    }
                    else
                    {
                        // Pivot grids leave out ColumnElements. Other controls list columns, then
                        // rows, then calculations.
                        fields = this.Target.DashboardLink.SelectedItem is DashboardPivotGrid ?
                            report.RowElements.Concat(report.Calculations).ToList()
                            : report.ColumnElements.Concat(report.RowElements.Concat(report.Calculations)).ToList();
                    }

                    {
                        foreach (var schema in fields)
                        {
                            // A measure or dimension "Sales" summed as "Sum" shows as "Sales(Sum)"
                            // and inserts "Sum(Sales)".
                            if (schema.CustomColumnType == FieldType.Measure || schema.CustomColumnType == FieldType.Dimension)
                            {
                                headerPairs.Add(new HeaderAliasPair { Alias = schema.Caption + "(" + schema.SummaryType + ")", UniqueColumnName = schema.SummaryType + "(" + schema.Caption + ")" });
                            }
                            else
                            {
                                // Only the exact spellings "DateTime" and "datetime" count. The
                                // format takes the summary type's place, so "Order" with format
                                // "Year" inserts "Year(Order)".
                                if (schema.DataType == "DateTime" || schema.DataType == "datetime")
                                {
                                    headerPairs.Add(new HeaderAliasPair { Alias = schema.Caption + "(" + schema.DateTimeFormat + ")", UniqueColumnName = schema.DateTimeFormat + "(" + schema.Caption + ")" });
                                }
                                else
                                {
                                    // Any other field inserts its bare caption.
                                    headerPairs.Add(new HeaderAliasPair { Alias = schema.Caption, UniqueColumnName = schema.Caption });
                                }
                            }
                        }
                    }
                }

                // One list instance is bound to both field lists, so they show the same entries.
                this.Target.FieldList.ItemsSource = headerPairs;
                this.Target.FieldList1.ItemsSource = headerPairs;
            }
            else
            {
                // No control could be found, so the window falls back to URL mode.
                this.Target.URLRadio.IsChecked = true;
            }
        }
    }
}
