/*
 * Handles designer actions for dashboards: a profile popup with log-off, the server explorer,
 * resetting a selected widget's data or properties, clearing filters tied to a changed column, and
 * container and data-source selection. ResetContainerProperty finds the selected widget by name
 * across every open designer in MainWindow.DashboardDesignerCollection and makes all its edits
 * inside one command-manager transaction. A data reset empties the widget's report elements,
 * raises change notifications, then calls RefreshControls. A property reset calls the control's
 * ResetProperties and then ControlsContainerResetProperty on the hosting container. The selection
 * handlers write the chosen container back to MainWindow's view model and design canvas.
 */
using DashboardApplication.ChildWindows.Views;
using DashboardApplication.Commands;
using DashboardApplication.CustomControls;
using DashboardApplication.DataConnection.Views;
using DashboardApplication.DesignLayout;
using DashboardApplication.Helpers;
using DashboardApplication.Localization;
using DashboardApplication.Model;
using DashboardApplication.Model.Common;
using DashboardApplication.Model.DashboardCommandManager;
using DashboardApplication.Modules.Controls;
using DashboardApplication.ViewModel;
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Serialization;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Linq;
namespace DashboardApplication
{
    /// <summary>
    /// Interaction logic for DashboardDesigner.xaml
    /// </summary>
    public partial class DashboardDesigner : UserControl, IDisposable
    {
        #region Methods
        #region Change user in Dashboard Server properties

        /// <summary>
        /// Log off by clicking the profile picture in the dashboard designer.
        /// </summary>
        /// <param name="e"></param>
        private void ShowLogoutPopup(RoutedEventArgs e)
        {
            // A new Popup and LogOff view are built on every call rather than reused, so each
            // click gets its own click subscription and its own popup.
            Popup popup = new Popup();
            LogOff logoff = new LogOff();
            // Opens the LogOff view's context menu at once, before the popup itself is shown.
            logoff.ContextMenu.IsOpen = true;
            // Name and server are each set as text and as tooltip, so the full value can be read
            // on hover when the text is clipped.
            logoff.UserName.Text = this.MainWindow.UserInfoViewModel.CurrentUser.FullName;
            logoff.UserName.ToolTip = this.MainWindow.UserInfoViewModel.CurrentUser.FullName;
            logoff.Email.Text = this.MainWindow.UserInfoViewModel.CurrentUser.Server;
            logoff.Email.ToolTip = this.MainWindow.UserInfoViewModel.CurrentUser.Server;
            // The badge is visible only when IsAzureAdUser is true; Collapsed, not Hidden, so it
            // takes no layout space otherwise.
            logoff.ExternalProviderBadge.Visibility = this.MainWindow.UserInfoViewModel.CurrentUser.IsAzureAdUser ?
                Visibility.Visible : Visibility.Collapsed;
            // With no profile picture the ellipse keeps whatever fill the LogOff view defines.
            // With one, the converted bitmap becomes the source of the ellipse's ImageBrush, and
            // the cast expects Fill to already be an ImageBrush.
            if (this.MainWindow.UserInfoViewModel.CurrentUser.ProfilePicture != null)
            {
                var profilepictures = DashboardApplication.ChildWindows.Converters.ImageObjectConverter.bitmapimage(this.MainWindow.UserInfoViewModel.CurrentUser.ProfilePicture);
                ((logoff.Ellipse.Fill) as ImageBrush).ImageSource = (ImageSource)profilepictures;
            }
            // The handler is attached to a freshly created button, so it runs once per click of
            // that popup.
            logoff.logout.Click += new RoutedEventHandler(logout_Click);
            popup.Child = logoff;
            popup.Placement = PlacementMode.Bottom;
            // The popup sits below the toggle button that raised the event; when OriginalSource is
            // not a ToggleButton the "as" cast gives null and no button is the target.
            popup.PlacementTarget = e.OriginalSource as ToggleButton;
            popup.VerticalOffset = 10;
            popup.IsOpen = true;
            // With StaysOpen false the popup closes as soon as the user clicks outside it.
            popup.StaysOpen = false;
        }
        private void logout_Click(object sender, RoutedEventArgs e)
        {
            // User data is updated first, while the session is still active; the log-on header,
            // the server entry and the saved user information follow.
            this.MainWindow.UpdateUserData(true);
            this.MainWindow.LoggedUserName = string.Empty;
            this.MainWindow.LogOnMenu.Header = ResourceWrapper.DashboardDesignerHeaderMenuItemLogOn;
            // CurrentUser is read here, before LogOff runs on the next line, so the server details
            // removed are those of the user as they stand before log-off.
            this.MainWindow.ServerExplorerViewModel.RemoveDashboardServerDetails(UserHandler.Manager.CurrentUser);
            UserHandler.Manager.LogOff();
            UserHandler.Manager.SaveUserInformation();
            // Dashboard parameter defaults are reset last, after the user state has been saved.
            this.MainWindow.ChangeDefaultValueOfDashboardParam();
        }
        #endregion

        #region Reset control properties
        /// <summary>
        /// Explore Dashboard Server to get Dashboards
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        internal void ExploreDashboardServer(object sender, ExecutedRoutedEventArgs e)
        {
            DashboardServerExplorer serverExplorer = new DashboardServerExplorer();
            // ShowDialog is modal, so this handler does not return until the explorer window is
            // closed.
            serverExplorer.ShowDialog();
        }

        /// <summary>
        /// Fucntionality to reset the selected control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        internal void ResetContainerProperty(object sender, ExecutedRoutedEventArgs e)
        {
            // Nothing happens unless the property panel exists and an item is selected in its
            // list.
            if (WidgetContainerProperty != null && WidgetContainerProperty.ControlsHolderListbox.SelectedItem != null)
            {
                // Searches every open designer for the one whose WidgetCollection holds a key
                // equal to the selected ContainerItem's Name, then reads the widget under that
                // key. For example, selecting an item named "chart1" returns the "chart1" widget
                // from whichever designer owns it.
                FrameworkElement selectedwidget = this.MainWindow.DashboardDesignerCollection.FirstOrDefault(i => i.CurrentDashboardReport.WidgetCollection.Any(j => j.Key == (WidgetContainerProperty.ControlsHolderListbox.SelectedItem as ContainerItem).Name)).CurrentDashboardReport.WidgetCollection[(WidgetContainerProperty.ControlsHolderListbox.SelectedItem as ContainerItem).Name];
                if (selectedwidget != null)
                {
                    // The hosting container is found by walking up from the widget. It may be null
                    // and is used only in the Properties branch.
                    var container = ResizingAdorner.FindParent<DashboardControlsContainer>(selectedwidget);
                    // The parameter "Data" picks the remove-data prompt and any other value picks
                    // the reset prompt. Only a Yes answer goes on to change anything.
                    if (CustomControls.AlertBox.Show((e.Parameter != null && e.Parameter.ToString() == "Data") ? ResourceWrapper.DashboardDesignerAlertBoxMessageRemoveData : ResourceWrapper.DashboardDesignerAlertBoxMessageResetControl, "", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK, MessageBoxOptions.None) == MessageBoxResult.Yes)
                    {
                        // StartTransaction here and EndTransaction after both branches group every
                        // change below into one transaction.
                        DashboardCommandManagerInformation.StartTransaction();
                        // Controls that implement IDashboardDataItem are reset through their
                        // report. Any other widget is handled by its runtime type name in the else
                        // branch.
                        var dataEngineControl = selectedwidget as IDashboardDataItem;
                        if (dataEngineControl != null)
                        {
                            var dashboardControl = dataEngineControl;
                            // The report is looked up by the widget's Name; when the control has
                            // no current report it stays null.
                            var report = dashboardControl.CurrentDashboardReport != null ? dashboardControl.CurrentDashboardReport.Reports.FindReportByName(selectedwidget.Name) : null;
                            // A null parameter matches neither case, so the transaction opens and
                            // closes with no change.
                            switch (e.Parameter != null ? e.Parameter.ToString() : null)
                            {
                                case "Data":
                                    // The Data reset runs only when the control has both a data
                                    // engine and a current report.
                                    if (dashboardControl.DataEngine != null && dashboardControl.CurrentDashboardReport != null)
                                    {
                                        // Row, column and calculation elements are cleared
                                        // together. SummaryElements is null-checked because,
                                        // unlike these lists, the code allows it to be null.
                                        report.ColumnElements.Clear();
                                        report.RowElements.Clear();
                                        report.Calculations.Clear();
                                        if(report.SummaryElements != null)
                                            report.SummaryElements.Clear();
                                        // Only the grid control keeps column alignments, so only
                                        // it loses them here.
                                        var ejgrid = dashboardControl as DashboardApplication.Modules.Controls.DashboardEjGrid;
                                        if(ejgrid != null && ejgrid.ColumnAlignments != null) 
                                            ejgrid.ColumnAlignments.Clear();
                                        // Each custom widget element keeps its place in the list;
                                        // only its CustomElements contents are emptied.
                                        foreach (var item in report.CustomWidgetElements)
                                        {
                                            item.CustomElements.Clear();
                                        }
                                        report.TopNFilterElements.Clear();
                                        // The order matters: the report change is announced first,
                                        // then the active column is reported as null, and only
                                        // then is the widget's view refreshed.
                                        dashboardControl.CurrentDashboardReport.NotifyOnReportChanged();
                                        NotifyActiveColumnChanged(dashboardControl.DataEngine, dashboardControl.CurrentDashboardReport, null);
                                        DashboardDesigner.RefreshControls(selectedwidget);
                                    }
                                    break;
                                case "Properties":
                                    // Control-level defaults are restored before the container
                                    // defaults; the container step is skipped when no container
                                    // was found above.
                                    dashboardControl.ResetProperties();
                                    if (container != null)
                                    {
                                        DashboardDesigner.ControlsContainerResetProperty(container, selectedwidget, report);
                                    }
                                    break;
                            }
                        }
                        else
                        {
                            // The type name picks the branch; widgets other than DashboardLabel
                            // and DashboardImage are left unchanged here.
                            switch (selectedwidget.DependencyObjectType.Name)
                            {
                                case "DashboardLabel":
                                    (selectedwidget as DashboardLabel).Document = null;
                                    (selectedwidget as DashboardLabel).HighlightColor = null;
                                    (selectedwidget as DashboardLabel).VerticalTextAlignment = null;
                                    DashboardApplication.Modules.Controls.DashboardLabel labelcontrol = (selectedwidget as DashboardLabel);
                                    // Grid background, text selection, text background and border
                                    // each get their own brush converted from "#FFFFFF", so none
                                    // of the four share a brush instance.
                                    labelcontrol.MainGrid.Background = (new System.Windows.Media.BrushConverter().ConvertFromString("#FFFFFF") as SolidColorBrush);
                                    labelcontrol.Part_DisplayText.SelectionBrush = (new System.Windows.Media.BrushConverter().ConvertFromString("#FFFFFF") as SolidColorBrush);
                                    labelcontrol.Part_DisplayText.Background = (new System.Windows.Media.BrushConverter().ConvertFromString("#FFFFFF") as SolidColorBrush);
                                    labelcontrol.Part_DisplayText.BorderBrush = (new System.Windows.Media.BrushConverter().ConvertFromString("#FFFFFF") as SolidColorBrush);
                                    labelcontrol.Dispose();
                                    labelcontrol.IsControlConfigured = false;
                                    // DisplayName falls back to the control's own Name.
                                    labelcontrol.DisplayName = labelcontrol.Name;
                                    // The default label text goes in as one centered paragraph, so
                                    // the label shows placeholder text after the reset.
                                    labelcontrol.Part_DisplayText.Document.Blocks.Add(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(ResourceWrapper.ControlLabelText)) { TextAlignment = System.Windows.TextAlignment.Center });
                                    labelcontrol.Part_DisplayText.VerticalAlignment = VerticalAlignment.Center;
                                    labelcontrol.IgnoreMasterFilter = false;
                                    break;
                                case "DashboardImage":
                                    (selectedwidget as DashboardImage).Path = string.Empty;
                                    (selectedwidget as DashboardImage).Stretch = System.Windows.Media.Stretch.None;
                                    (selectedwidget as DashboardImage).DisplayName = (selectedwidget as DashboardImage).Name;
                                    DashboardApplication.Modules.Controls.DashboardImage imagecontrol = (selectedwidget as DashboardImage);
                                    // The placeholder image is loaded from the application's
                                    // packed resources at DesignLayout/Images/image.png.
                                    BitmapImage bitmapimg = new BitmapImage(new Uri("pack://application:,,,/DesignLayout/Images/image.png", UriKind.RelativeOrAbsolute));
                                    imagecontrol.Source = bitmapimg;
                                    // Marking the control unconfigured lets the designer treat it
                                    // as a new, empty image widget.
                                    imagecontrol.IsControlConfigured = false;
                                    break;
                            }
                        }
                        DashboardCommandManagerInformation.EndTransaction();
                    }
                }
            }
        }
        /// <summary>
        /// removes corresponding element from filters and column if the source data table is updated.
        /// </summary>
        /// <param name="report">RelationalReport</param>
        internal static bool RemoveFiltersOrColumnInReport(RelationalReport report, SchemaInfo schema)
        {
            bool isFilterApplied = false;
            // Column, row and calculation elements are merged into one list. The element whose Key
            // equals the changed schema's Key is skipped, and every other element is checked.
            report.ColumnElements.Concat(report.RowElements).Concat(report.Calculations).ToList().Where(schemaInfo => schemaInfo.Key != schema.Key)
                                .ForEach(schemaInfo =>
                                {
                                    // Only elements flagged as filters are touched; plain columns
                                    // pass through unchanged.
                                    if (schemaInfo.IsFilter)
                                    {
                                        // A top-N filter ranked by the changed column loses its
                                        // ranking. For example, IsTop true with TopMeasureName
                                        // "Sales" and schema.UniqueColumnName "Sales" becomes
                                        // IsTop false, a null measure name and TopCount 0.
                                        if (schemaInfo.IsTop && schemaInfo.TopMeasureName == schema.UniqueColumnName)
                                        {
                                            schemaInfo.IsTop = false;
                                            schemaInfo.TopMeasureName = null;
                                            schemaInfo.TopCount = 0;
                                            isFilterApplied = true;
                                        }
                                        // A condition filter measured on the changed column drops
                                        // its condition and its stored values.
                                        if (schemaInfo.HasCondition && schemaInfo.ConditionMeasureName == schema.UniqueColumnName)
                                        {
                                            schemaInfo.HasCondition = false;
                                            schemaInfo.ConditionMeasureName = null;
                                            schemaInfo.Values.Clear();
                                            isFilterApplied = true;
                                        }
                                        // This runs after both clears above, so a filter that just
                                        // lost its top-N and its condition drops IsFilter in the
                                        // same pass when IsSelectAllForAllowFilter is set. A
                                        // select-all filter that never had either also drops it,
                                        // and that too sets the result to true.
                                        if (!schemaInfo.IsTop && !schemaInfo.HasCondition && schemaInfo.IsSelectAllForAllowFilter)
                                        {
                                            schemaInfo.IsFilter = false;
                                            isFilterApplied = true;
                                        }
                                    }
                                });
            // The result is true when at least one element was changed and false when none was,
            // including when the report has no elements.
            return isFilterApplied;
        }
        /// <summary>
        /// Refresh the controls when the source columns are updated.
        /// </summary>
        /// <param name="selectedControl"></param>
        public static void RefreshControls(FrameworkElement selectedControl)
        {
            // Type-specific sources are cleared first; any type without a case goes straight to
            // the shared refresh below.
            switch (selectedControl.DependencyObjectType.Name)
            {
                // The card goes back to unconfigured, with the fixed "Actual Vs Target" text in
                // all three of its header properties.
                case "DashboardEjCard":
                    (selectedControl as DashboardEjCard).IsConfigured = false;
                    (selectedControl as DashboardEjCard).HeaderText = "Actual Vs Target";
                    (selectedControl as DashboardEjCard).CustomHeaderText = "Actual Vs Target";
                    (selectedControl as DashboardEjCard).ContainerHeader = "Actual Vs Target";
                    break;
                case "DashboardEjGauge":
                    (selectedControl as DashboardEjGauge).GaugeSource = null;
                    break;
                case "DashboardEjChart":
                    (selectedControl as DashboardEjChart).PrimaryAxisTitle = string.Empty;
                    (selectedControl as DashboardEjChart).SecondaryAxisTitle = string.Empty;
                    (selectedControl as DashboardEjChart).PrimaryAxisCustomText = string.Empty;
                    (selectedControl as DashboardEjChart).SecondaryAxisCustomText = string.Empty;
                    break;
                case "DashboardEjComparisonChart":
                    (selectedControl as DashboardEjComparisonChart).PrimaryAxisTitle = string.Empty;
                    (selectedControl as DashboardEjComparisonChart).SecondaryAxisTitle = string.Empty;
                    (selectedControl as DashboardEjComparisonChart).PrimaryAxisCustomText = string.Empty;
                    (selectedControl as DashboardEjComparisonChart).SecondaryAxisCustomText = string.Empty;
                    break;
                // KPI columns and display names are always cleared. Summary rows and template
                // columns are cleared only when they are not null.
                case "DashboardEjGrid":
                    (selectedControl as DashboardEjGrid).KpiColumnList.Clear();
                    (selectedControl as DashboardEjGrid).DisplayNames.Clear();
                    if ((selectedControl as DashboardEjGrid).SummaryRows != null)
                        (selectedControl as DashboardEjGrid).SummaryRows.Clear();
                    if((selectedControl as DashboardEjGrid).TemplateColumns != null)
                        (selectedControl as DashboardEjGrid).TemplateColumns.Clear();
                    break;
                case "DashboardEjDatePicker":
                    (selectedControl as DashboardEjDatePicker).ItemsSource = null;
                    break;
                case "DashboardEjCheckBox":
                    (selectedControl as DashboardEjCheckBox).ItemsSource = null;
                    break;
                case "DashboardEjListBox":
                    (selectedControl as DashboardEjListBox).ItemsSource = null;
                    break;
                case "DashboardEjRangeNavigator":
                    (selectedControl as DashboardEjRangeNavigator).FinalDataTable = null;
                    break;
                // The pivot grid loses both its display names and its data source.
                case "DashboardPivotGrid":
                    (selectedControl as DashboardPivotGrid).DisplayNames.Clear();
                    (selectedControl as DashboardPivotGrid).DataSource = null;
                    break;
                case  "DashboardCustomWidget":
                    (selectedControl as DashboardCustomWidget).ItemSource = null;
                    break;
            }
            // Every DashboardDataControl is then marked unconfigured and refreshed, after the
            // clears above, so the refresh sees the emptied sources.
            var dataControl = selectedControl as DashboardDataControl;
            if (dataControl != null)
            {
                dataControl.IsControlConfigured = false;
                dataControl.Refresh();
            }
        }
        /// <summary>
        /// Reset container properties to default.
        /// </summary>
        /// <param name="containers"></param>
        /// <param name="control"></param>
        /// <param name="report"></param>
        public static void ControlsContainerResetProperty(DashboardControlsContainer containers, FrameworkElement control, RelationalReport report)
        {
            // Header color, alignment, text, subtitle, description, border and corner radius go
            // back to fixed defaults, and comments are turned on, for every container type.
            containers.HeaderLabelForeground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#161616"));
            containers.LabelAlignment = HorizontalAlignment.Left;
            containers.HeaderText = string.Empty;
            containers.SubTitle = string.Empty;
            containers.ShowDescription = false;
            containers.Description = string.Empty;
            containers.ShowBorder = false;
            containers.CornerRadiusValue = 0;
            containers.EnableComment = true;
            var card = control as DashboardApplication.Modules.Controls.DashboardEjCard;
            // isCard is true only for a card whose report has at least one calculation and at
            // least one row or column element. For example, a card with one calculation but no
            // rows or columns gives false.
            bool isCard = card != null && report != null && report.Calculations.Count > 0 && (report.RowElements.Count > 0 || report.ColumnElements.Count > 0);
            if ((card != null && !isCard) || control is Modules.Controls.DashboardEjRangeNavigator)
            {
                // An unconfigured card returns here, so its export, header and action settings are
                // left as they were.
                if (card != null)
                    return;
                else
                {
                    // A range navigator gets no header, no exports, no maximize, no data view and
                    // no link or drill-through icons.
                    containers.ShowHeader = false;
                    containers.EnableCsvExport = false;
                    containers.EnableExcelExport = false;
                    containers.EnableImageExport = false;
                    containers.EnablePdfExport = false;
                    containers.ShowMaximize = false;
                    containers.ViewData = false;
                    containers.ShowLinkIcon = false;
                    containers.ShowDrillThroughIcon = false;

                }
            }
            else
            {
                // An image container hides its header and the Excel and CSV exports; other widgets
                // show them. Both still get image and PDF export, maximize and data view.
                if (control is Modules.Controls.DashboardImage)
                {
                    containers.EnableExcelExport = false;
                    containers.EnableCsvExport = false;
                    containers.ShowHeader = false;
                }
                else
                {
                    containers.EnableExcelExport = true;
                    containers.EnableCsvExport = true;
                    containers.ShowHeader = true;
                }
                containers.EnableImageExport = true;
                containers.EnablePdfExport = true;
                containers.ShowMaximize = true;
                containers.ViewData = true;
                containers.ShowLinkIcon = false;
                containers.ShowDrillThroughIcon = false;
            }
            // Click and double-click actions go back to none, and drill-down, hyperlink and
            // master-filter options are turned on. The early card return above skips this step.
            containers.SelectedClickAction = ResourceWrapper.WidgetActionNone;
            containers.SelectedDoubleClickAction = ResourceWrapper.WidgetActionNone;
            containers.IsDrillDown = true;
            containers.IsHyperlink = true;
            containers.IsMasterFilterForAction = true;
        }

        #endregion
        #region Container events
        #region widgetContainer Events

        /// <summary>
        /// Container Selection Changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void widgetContainer_ContainerSelectionChanged(object sender, ContainerSelectedEventArgs e)
        {
            // The view model gets the selected container even when no matching element is found on
            // the canvas below.
            MainWindow.ViewModel.SelectedGadget = e.SelectedContainer;
            // The match is made by Name among the children of MainWindow's main design canvas.
            var selectedContainer = this.MainWindow.DashboardDesigner.DesignCanvas.Children.Cast<FrameworkElement>().FirstOrDefault(element => element != null && element.Name.Equals(e.SelectedContainer.Name));
            // Once the report has unsaved changes, the File menu item named "CloseMenuItem" is
            // enabled.
            if (CurrentDashboardReport.IsDirty)
            {
                foreach (System.Windows.Controls.MenuItem menu in (System.Windows.Application.Current.MainWindow as MainWindow).FileMenu.Items)
                {
                    if (menu.Name == "CloseMenuItem")
                    {
                        menu.IsEnabled = true;
                    }
                }
            }
            // When no child matches, every selection reference on the canvas and the designer is
            // cleared, so no earlier selection stays active.
            if (selectedContainer == null)
            {
                this.MainWindow.DashboardDesigner.DesignCanvas.TotalSelectedControl.Clear();
                this.MainWindow.DashboardDesigner.DesignCanvas.SelectedControl = null;
                this.MainWindow.DashboardDesigner.SelectedControl = null;
                this.MainWindow.DashboardDesigner.SelectedContainer = null;
            }
            else
            {
                this.MainWindow.DashboardDesigner.DesignCanvas.SelectedControl = selectedContainer;
            }
        }


        /// <summary>
        /// open property editor when container size is double clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void widgetContainer_ContainerSelected(object sender, ContainerSelectedEventArgs e)
        {
            // Controls in a designer's AddedControls are checked first; WidgetCollection is the
            // fallback branch.
            if (e.SelectedContainer != null && this.MainWindow.DashboardDesignerCollection.Any(i => i.CurrentDashboardReport.AddedControls.ContainsKey(e.SelectedContainer.Name)))
            {
                var designer = this.MainWindow.DashboardDesignerCollection.FirstOrDefault(i => i.CurrentDashboardReport.AddedControls.ContainsKey(e.SelectedContainer.Name));
                var control = designer.CurrentDashboardReport.AddedControls[e.SelectedContainer.Name];

                // The control designer opens only for data controls whose designer is shown in a
                // tab whose header equals the dashboard's display name.
                if (control is Modules.Controls.DashboardDataControl && this.MainWindow.DesignerTab.Items.Cast<DesignerTabItem>().Any(i => i.Header.ToString().Equals(designer.CurrentDashboardReport.DashboardDisplayName)))
                {
                    designer.DesignCanvas.SelectedControl = control as System.Windows.FrameworkElement;
                    SelectedContainer = designer.DesignCanvas.SelectedControl as DashboardApplication.DesignLayout.DashboardControlsContainer;
                    OpenControlDesigner(SelectedContainer, control, this.MainWindow.ViewModel.RelationDataSources, false);
                }
            }
            else if (e.SelectedContainer != null && this.MainWindow.DashboardDesignerCollection.Any(i => i.CurrentDashboardReport.WidgetCollection.ContainsKey(e.SelectedContainer.Name)))
            {
                // The fallback reads the control from the first designer whose WidgetCollection
                // holds the container's name.
                var control = this.MainWindow.DashboardDesignerCollection.FirstOrDefault(i => i.CurrentDashboardReport.WidgetCollection.ContainsKey(e.SelectedContainer.Name)).CurrentDashboardReport.WidgetCollection[e.SelectedContainer.Name];
                if (control is Modules.Controls.DashboardDataControl)
                {
                    LabelSettings label = e.SelectedContainer.LabelSettings;
                    // A new container is built at position 0,0 from the selected item's label
                    // settings and filled with that item's properties before the control designer
                    // opens on it.
                    DashboardControlsContainer containers = GetDashboardContainer(null, control, 0, 0, label);
                    BindContainerPropertiesWithContainerItem(containers, e.SelectedContainer);
                    OpenControlDesigner(containers, control, this.MainWindow.ViewModel.RelationDataSources, false);
                }
            }
        }
        #endregion
        internal void DataSourceContainer_DataSourceSelected(object sender, DataSourceSelectedEventArgs e)
        {
            // Finish is disabled before the connection check, so it stays off even when that check
            // fails and the method returns early.
            if(DataDesignView != null && DataDesignView.ViewModel != null)
                DataDesignView.ViewModel.EnableFinish = false;
            // When the server connection check fails, the data source tab is not opened.
            if (!CheckServerConnectionAvailabilty(e.SelectedDataSource))
            {
                return;
            }
            // The data source's tab is marked as refreshed before the tab is opened.
            MainWindow.SetTabIsRefreshed(e.SelectedDataSource);
            OpenDataSourceTab(e.SelectedDataSource);
        }
        internal void DeleteDataSourceButton_Click(object sender, RoutedEventArgs e)
        {
            // The click only forwards to DeleteDataSource; the event arguments are not used.
            DeleteDataSource();
        }
        #endregion
        #endregion
    }
}
