/*
 * Converts one designer widget into a serializable dashboard item. WrapDashboardItem finds the
 * widget's counterpart on the canvas or in the bookmark. It reads that element's header settings
 * and, for bookmarks, its position as canvas percentages. It then branches on the control's exact
 * runtime type to build the matching item. Each branch copies flags, link bindings, cloned filter
 * selections with dates rewritten to one pattern, and data source ids from
 * DataSourceWizardViewModel.RdbDictionary, then stores the item in Report.DashboardItem. Map,
 * image and card branches also copy resource files into per-instance folders. Last, the relational
 * report named after the widget, if there is one, goes to WrapReports.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web.UI.WebControls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DashboardApplication.ChildWindows;
using DashboardApplication.ChildWindows.Model;
using DashboardApplication.ChildWindows.ViewModel;
using DashboardApplication.CustomControls;
using DashboardApplication.DataConnection.Model;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.DesignLayout;
using DashboardApplication.Localization;
using DashboardApplication.Modules;
using DashboardApplication.Modules.Controls;
using DashboardApplication.Serialization;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.Widgets;
using Syncfusion.Dashboard.JavaScript;
using Syncfusion.Dashboard.JavaScript.DataVisualization;
using Color = System.Windows.Media.Color;
using ComboBoxItem = Syncfusion.Dashboard.Base.Serialization.ComboBoxItem;
using ListBoxItem = Syncfusion.Dashboard.Base.Serialization.ListBoxItem;
using CustomWidgetItem = Syncfusion.Dashboard.Base.Serialization.CustomWidgetItem;
using DataTable = System.Data.DataTable;
using ImageItem = Syncfusion.Dashboard.Base.Serialization.ImageItem;
using DashboardLink = Syncfusion.Dashboard.Base.Serialization.DashboardLink;
using Window = System.Windows.Window;
using System.Windows.Shapes;
using System.Security;
using Syncfusion.Dashboard.Base.Serialization.Widgets.Grid;
using System.Diagnostics.CodeAnalysis;

namespace DashboardApplication.Serialization
{
    internal partial class DashboardSerializer
    {       
        
        /// <summary>
        /// Processed the widget passed as a parameter.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals")]
        internal void WrapDashboardItem(DashboardReport dashboardReport, FrameworkElement widget, bool fromPublish,
            bool isPreviewClick, bool isBookMark, bool isAutoSave, List<PublishServerModel> publishServerModel)
        {
            // Stays null when dashboardReport has no report under the widget's name. Every branch
            // tests it for null and for more than one entry before filling UniqueDataSourceNames.
            // So a widget with zero or one blended source records only the single
            // UniqueDataSourceName.
            List<string> uniqueDataSourceNames = null;
            if (dashboardReport.Reports[widget.Name] != null)
            {
                // Only Item1 of the returned tuple is kept: the list of data source names the
                // widget's report draws on. Each branch later turns every name in it into a
                // DataSource_ identifier and keeps the list order.
                uniqueDataSourceNames =
                    DataDesignViewModel.GetBlendingDataSourcesAndSchemas(dashboardReport.Reports[widget.Name]).Item1;
            }

            // Written into the Version field of every item built below, so a saved item carries
            // the version of the executing assembly. The text has four dotted parts, for example
            // 3.2.0.1.
            var versionInformation =
                Assembly.GetExecutingAssembly().GetName().Version.ToString();
            // All serialization, including the closing WrapReports call, sits behind this test.
            // With no design panel the method returns without touching Report.DashboardItem.
            if (dashboardReport != null && dashboardReport.DesignPanel != null)
            {
                // Picks the first open designer whose current report has the same
                // DashboardDisplayName. Its report supplies the AddedControls, Controls and
                // WidgetCollection lookups and the final report search. Its SelectedControl is
                // read for map bookmarks. A designer for this dashboard is therefore expected to
                // be open when the method runs.
                var selectedDesigner =
                    ((MainWindow) Application.Current.MainWindow).DashboardDesignerCollection.FirstOrDefault(
                        i => i.CurrentDashboardReport.DashboardDisplayName.Equals(dashboardReport.DashboardDisplayName));
                // Reused for the canvas lookup, the bookmark geometry and the tile sizes further
                // down.
                var designpanel = dashboardReport.DesignPanel;
                if (designpanel != null)
                {
                    // Canvas membership, the fallback label settings and the bookmark lookup all
                    // read this designer report, not the dashboardReport argument. IsNotInCanvas
                    // and the reused label settings therefore follow the designer's state.
                    DashboardReport dashboardReportParent = selectedDesigner.CurrentDashboardReport;
                    // Image widgets get their resource folder ready here. The image branch later
                    // copies the source file into it with File.Copy, which fails when the target
                    // directory is missing.
                    if (widget is DashboardImage)
                    {
                        // Per-instance folder: the application data path, then the dashboard
                        // folder constant, then App_ followed by the main window's InstanceGuid,
                        // then Resources\Image\. Two running instances with different guids never
                        // write into the same folder.
                        string ImageFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
                                               FileAndDirectoryConstants.SyncfusionDashboard + "App_" +
                                               mainWindow.InstanceGuid + "\\Resources\\Image\\";
                        // CreateDirectory also builds any missing parent folders, so on first run
                        // the whole chain is created in one call. An existing folder is left
                        // alone.
                        if (!Directory.Exists(ImageFilePath))
                        {
                            Directory.CreateDirectory(ImageFilePath);
                        }
                    }

                    // Map widgets need the Resources\Shapes folder before the bubble and
                    // choropleth branches copy their shape JSON into it. In bookmark mode the
                    // designer's SelectedControl is also part of this test.
                    if (((isBookMark && (selectedDesigner.SelectedControl is DashboardEjBubbleMap ||
                                         selectedDesigner.SelectedControl is DashboardEjChoroplethMap)) ||
                         !isBookMark) && widget is DashboardEjBubbleMap || widget is DashboardEjChoroplethMap)
                    {
                        // Uses the same per-instance root as the image folder, ending in
                        // Resources\Shapes\. The map branches build this path again on their own
                        // when they copy, so the two spellings must stay identical.
                        string ShapeFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
                                               FileAndDirectoryConstants.SyncfusionDashboard + "App_" +
                                               mainWindow.InstanceGuid + "\\Resources\\Shapes\\";
                        // Created once and reused by later calls. CreateDirectory on an existing
                        // path does nothing.
                        if (!Directory.Exists(ShapeFilePath))
                        {
                            Directory.CreateDirectory(ShapeFilePath);
                        }
                    }

                    FrameworkElement widgetElement = widget;
                    if (widgetElement != null)
                    {
                        // child is the element whose geometry, header settings and action settings
                        // are read. It starts as the widget and may be swapped for the bookmark's
                        // widget or for the canvas element of the same name.
                        var child = widgetElement;
                        // Bookmark calls ignore the widget argument here. They take the entry in
                        // the designer report's WidgetCollection whose Name matches the gadget
                        // selected in the main window's view model. With no match, child becomes
                        // null.
                        if (isBookMark)
                            child = dashboardReportParent.WidgetCollection.Values.FirstOrDefault(
                                j => j.Name == mainWindow.ViewModel.SelectedGadget.Name);
                        else
                        {
                            // Looks up the canvas child with the same Name twice, once to test and
                            // once to take it. If the canvas holds an element named chart1 and the
                            // widget is also named chart1, that canvas element is used even when
                            // it is a different object, for example a container. With no match the
                            // widget itself stays.
                            child = designpanel.DesignCanvas.Children.Cast<FrameworkElement>().FirstOrDefault(
                                (FrameworkElement i) => i.Name == widgetElement.Name) != null
                                ? designpanel.DesignCanvas.Children.Cast<FrameworkElement>().FirstOrDefault(
                                    (FrameworkElement i) => i.Name == widgetElement.Name)
                                : child;
                        }

                        // Only bookmark calls compute a position. Elsewhere it stays null, and
                        // every branch then stores a null Position.
                        DashboardItemSettings dashboardItemSettings = null;
                        if (isBookMark)
                        {
                            // TranslatePoint maps the canvas origin into child coordinates, which
                            // gives the child's offset with its sign flipped; hence the Math.Abs
                            // calls. Example: canvas 1000x500 and child 250x100 placed at (100,
                            // 50). The transform is (-100, -50), so Left is 10, Top 10, Width 25
                            // and Height 20, each a percentage of the canvas.
                            var transform = designpanel.DesignCanvas.TranslatePoint(new Point(0, 0), child);
                            // Dividing by the canvas size makes the stored values independent of
                            // the canvas pixel size. These are doubles, so a canvas with zero
                            // ActualHeight or ActualWidth, as before layout, gives infinity or NaN
                            // rather than an exception.
                            var height = (child.ActualHeight / designpanel.DesignCanvas.ActualHeight) * 100;
                            var width = (child.ActualWidth / designpanel.DesignCanvas.ActualWidth) * 100;
                            var Left = (Math.Abs(transform.X) / designpanel.DesignCanvas.ActualWidth) * 100;
                            var Top = (Math.Abs(transform.Y) / designpanel.DesignCanvas.ActualHeight) * 100;
                            // TileHeight and TileWidth are copied from the canvas unchanged and
                            // saved next to the percentage values.
                            dashboardItemSettings = new DashboardItemSettings
                            {
                                Height = height,
                                Width = width,
                                Left = Left,
                                Top = Top,
                                TileHeight = designpanel.DesignCanvas.TileHeight,
                                TileWidth = designpanel.DesignCanvas.TileWidth
                            };
                        }

                        // Stays null when child is neither a container nor the name of a control
                        // already held in the designer report's Controls. In the second case the
                        // LabelSettings stored for that control are reused as they are.
                        LabelSettings labelSettings = null;
                        // A container supplies the header settings directly. The two header
                        // brushes are stored as their ToString text, and bold and italic become
                        // booleans by comparing with FontWeights.Bold and FontStyles.Italic. Only
                        // the TopLeft corner radius is kept, and each padding is split into four
                        // side fields.
                        if (child is DashboardControlsContainer)
                            labelSettings = new LabelSettings
                            {
                                LabelAlignment = (Syncfusion.Dashboard.Base.Serialization.LabelHorizontalAlignment)(child as DashboardControlsContainer).LabelAlignment,
                                HeaderLabelForeground = (child as DashboardControlsContainer).HeaderLabelForeground.ToString(),
                                HeaderLabelBackground =
                                    (child as DashboardControlsContainer).HeaderLabelBackground.ToString(),
                                HeaderText = (child as DashboardControlsContainer).HeaderText,
                                SubTitle = (child as DashboardControlsContainer).SubTitle,
                                Description = (child as DashboardControlsContainer).Description,
                                ShowDescription = (child as DashboardControlsContainer).ShowDescription,
                                ShowHeader = (child as DashboardControlsContainer).ShowHeader,
                                EnableComment = (child as DashboardControlsContainer).EnableComment,
                                IsBold =
                                    (child as DashboardControlsContainer).HeaderFontWeight == FontWeights.Bold,
                                IsItalic =
                                    (child as DashboardControlsContainer).HeaderFontStyle == FontStyles.Italic,
                                CornerRadius = (child as DashboardControlsContainer).CornerRadius.TopLeft,
                                HeaderHeight = (child as DashboardControlsContainer).HeaderHeight,
                                ShowMaximize = (child as DashboardControlsContainer).ShowMaximize,
                                ViewData = (child as DashboardControlsContainer).ViewData,
                                ShowLinkIcon = (child as DashboardControlsContainer).ShowLinkIcon,
                                ShowDrillThroughIcon = (child as DashboardControlsContainer).ShowDrillThroughIcon,
                                EnableCsvExport = (child as DashboardControlsContainer).EnableCsvExport,
                                EnableExcelExport = (child as DashboardControlsContainer).EnableExcelExport,
                                EnableImageExport = (child as DashboardControlsContainer).EnableImageExport,
                                EnablePdfExport = (child as DashboardControlsContainer).EnablePdfExport,
                                ContentPaddingLeft = (child as DashboardControlsContainer).ContentPadding.Left,
                                ContentPaddingRight = (child as DashboardControlsContainer).ContentPadding.Right,
                                ContentPaddingTop = (child as DashboardControlsContainer).ContentPadding.Top,
                                ContentPaddingBottom = (child as DashboardControlsContainer).ContentPadding.Bottom,
                                ControlPaddingLeft = (child as DashboardControlsContainer).ControlPadding.Left,
                                ControlPaddingRight = (child as DashboardControlsContainer).ControlPadding.Right,
                                ControlPaddingTop = (child as DashboardControlsContainer).ControlPadding.Top,
                                ControlPaddingBottom = (child as DashboardControlsContainer).ControlPadding.Bottom,
                                ShowBorder = (child as DashboardControlsContainer).ShowBorder
                            };
                        else if (dashboardReportParent.Controls.Any(i => i.Name == child.Name))
                            labelSettings = dashboardReportParent.Controls.First((ContainerItem j) =>
                                j.Name == child.Name).LabelSettings;
                        // Decides which control's type drives the branches below. A DashboardLabel
                        // child takes priority; otherwise the widget argument is used.
                        FrameworkElement currentControl = null;
                        if (child != null && child is DashboardLabel)
                        {
                            currentControl = child as DashboardLabel;
                        }
                        else if (widget != null)
                        {
                            currentControl = widget;
                        }
                        else
                        {
                            currentControl = (child as DashboardControlsContainer).SelectedControl;
                        }
                         
                        // With no control nothing can be described. An alert asks for
                        // configuration, and the method returns before any item is stored or
                        // WrapReports runs.
                        if (currentControl is null)
                        {
                            AlertBox.Show("Configure The Control To Serialize");
                            return;
                        }
                        // Branches compare the exact runtime type with GetType(). A subclass of
                        // one of these controls therefore matches none of them, and
                        // Report.DashboardItem keeps its previous value. Every branch builds its
                        // item from the control, copies links and selections, resolves data source
                        // ids and then assigns Report.DashboardItem.
                        if (currentControl.GetType() == typeof(DashboardEjRangeSlider))
                        {
                            DashboardEjRangeSlider dashboardEjRangeSlider = currentControl as DashboardEjRangeSlider;
                            if (dashboardEjRangeSlider != null)
                            {
                                // UniqueReportName is the item type name, an underscore, and the
                                // Id text with hyphens replaced by underscores; an Id whose text
                                // is 12ab-34cd gives RangeSlider_12ab_34cd. IsNotInCanvas is true
                                // when the designer report's AddedControls has no key equal to the
                                // slider's name. Start, End and the two enums go into Properties,
                                // the enums as their names.
                                var ejRangesliderItem = new RangeSliderItem
                                {
                                    WidgetType = ItemType.RangeSlider,
                                    Name = dashboardEjRangeSlider.Name,
                                    Id = dashboardEjRangeSlider.Id,
                                    Version = versionInformation,
                                    Label = labelSettings,
                                    Position = isBookMark ? dashboardItemSettings : null,
                                    UniqueReportName =
                                        ItemType.RangeSlider + "_" +
                                        dashboardEjRangeSlider.Id.ToString().Replace('-', '_'), // Unique report name
                                    DisplayName = dashboardEjRangeSlider.DisplayName,
                                    IsControlConfigured = dashboardEjRangeSlider.IsControlConfigured,
                                    ReportName = dashboardEjRangeSlider.Name,
                                    IgnoreMasterFilter = dashboardEjRangeSlider.IgnoreMasterFilter,
                                    IsMasterFilter = dashboardEjRangeSlider.IsMasterFilter,
                                    IsSharedWidget = dashboardEjRangeSlider.IsSharedWidget,
                                    IsNotInCanvas =
                                        !dashboardReportParent.AddedControls.Keys.Contains(dashboardEjRangeSlider.Name),
                                    Properties = new RangeSliderItemSettings
                                    {
                                        StartValue = dashboardEjRangeSlider.Start,
                                        End = dashboardEjRangeSlider.End,
                                        RangeType = dashboardEjRangeSlider.SliderType.ToString(),
                                        Orientation = dashboardEjRangeSlider.SliderOrientation.ToString()
                                    }
                                };
                                // Selections are copied only when at least one exists. A null or
                                // empty list leaves the item's SelectedFilterValues as it was
                                // created.
                                if (dashboardEjRangeSlider.SelectedFilterInfo != null &&
                                    dashboardEjRangeSlider.SelectedFilterInfo.Count > 0)
                                {
                                    // Each value is cloned, so the date rewriting below changes
                                    // only the serialized copies and never the slider's live
                                    // SelectedFilterInfo.
                                    var selectedValues = new List<SelectedFilterValue>();
                                    dashboardEjRangeSlider.SelectedFilterInfo.ForEach(
                                        (Action<SelectedFilterValue>)((selectedValue) =>
                                        {
                                            selectedValues.Add(selectedValue.Clone() as SelectedFilterValue);
                                        }));
                                    // Only date sliders are rewritten, and only the first
                                    // selection with its first two DateFilterList entries. Later
                                    // selections are stored as plain clones.
                                    if (dashboardEjRangeSlider.IsDate)
                                    {
                                        // ParseExact tries both patterns, ISO yyyy-MM-dd and the
                                        // current culture's short date pattern, and succeeds on
                                        // the first that matches. Text that matches neither throws
                                        // FormatException, which is not caught here. The output is
                                        // always yyyy-MM-dd HH:mm:ss with invariant digits, so a
                                        // date-only input gains a 00:00:00 time.
                                        string[] formats = {"yyyy-MM-dd", CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern};
                                        // An empty or null first entry is kept as it is instead of
                                        // being parsed.
                                        if (!string.IsNullOrEmpty(selectedValues[0].DateFilterInfo.DateFilterList[0]))
                                            selectedValues[0].DateFilterInfo.DateFilterList[0] = DateTime.ParseExact(selectedValues[0].DateFilterInfo.DateFilterList[0],
                                                    formats, CultureInfo.InvariantCulture,
                                                    DateTimeStyles.None).ToString("yyyy-MM-dd HH:mm:ss",
                                                    CultureInfo.InvariantCulture);
                                        // The count test keeps the index in range when the list
                                        // has only one entry. An empty second entry is also left
                                        // alone.
                                        if (selectedValues[0].DateFilterInfo.DateFilterList.Count > 1 &&
                                            !string.IsNullOrEmpty(selectedValues[0].DateFilterInfo.DateFilterList[1]))
                                        {
                                            // Parsed against the same two patterns as the first
                                            // entry, each entry on its own, so start and end may
                                            // match different patterns from the pair.
                                            selectedValues[0].DateFilterInfo.DateFilterList[1] = DateTime.ParseExact(selectedValues[0].DateFilterInfo.DateFilterList[1], // raw date need to parse
                                                formats, CultureInfo.InvariantCulture,
                                                DateTimeStyles.None).ToString("yyyy-MM-dd HH:mm:ss",
                                                CultureInfo.InvariantCulture);

                                        }
                                    }

                                    // Clearing first leaves the item holding exactly the converted
                                    // clones.
                                    ejRangesliderItem.SelectedFilterValues.Clear();
                                    if (selectedValues != null)
                                        ejRangesliderItem.SelectedFilterValues.AddRange(selectedValues);
                                }

                                // Data source fields are written only when RdbDictionary has
                                // entries and the slider has a DataEngine. Otherwise DataSource
                                // and both unique-name fields keep their defaults.
                                if (DataSourceWizardViewModel.RdbDictionary.Count != 0 &&
                                    dashboardEjRangeSlider.DataEngine != null)
                                {
                                    // DataSource holds the engine's DataSourceName, which is also
                                    // the key for the RdbDictionary lookup that follows.
                                    ejRangesliderItem.DataSource = dashboardEjRangeSlider.DataEngine.DataSourceName;
                                    // The unique name is DataSource_ plus the DataSourceId of the
                                    // RdbDictionary entry whose key equals the engine's name. An
                                    // engine name Sales mapped to DataSourceId 7 gives
                                    // DataSource_7. The lookup expects the name to be present as a
                                    // key.
                                    ejRangesliderItem.UniqueDataSourceName = "DataSource_" +
                                                                             DataSourceWizardViewModel
                                                                                 .RdbDictionary.FirstOrDefault(i =>
                                                                                     i.Key.Equals(ejRangesliderItem
                                                                                         .DataSource))
                                                                                 .Value.DataSourceId;
                                    // The list form is written only for widgets that blend more
                                    // than one source. Two sources Sales and Costs with ids 7 and
                                    // 9 give DataSource_7 and DataSource_9, in that order, after
                                    // earlier entries are cleared.
                                    if (uniqueDataSourceNames != null && uniqueDataSourceNames.Count > 1)
                                    {
                                        ejRangesliderItem.UniqueDataSourceNames.Clear();
                                        foreach (var item in uniqueDataSourceNames)
                                        {
                                            ejRangesliderItem.UniqueDataSourceNames.Add("DataSource_" +
                                                                                        DataSourceWizardViewModel
                                                                                            .RdbDictionary.FirstOrDefault(
                                                                                                i => i.Key.Equals(item))
                                                                                            .Value.DataSourceId);
                                        }
                                    }
                                }

                                // The branch's single output. The shared Report object holds one
                                // item, and the final WrapReports call runs after it is set.
                                Report.DashboardItem = ejRangesliderItem;
                            }
                        }
                        else if (currentControl.GetType() == typeof(DashboardEjFilterComboBox))
                        {
                            DashboardEjFilterComboBox dashboardEjComboBox =
                                currentControl as DashboardEjFilterComboBox;
                            if (dashboardEjComboBox != null)
                            {
                                // Unlike most branches, UniqueReportName starts with the control's
                                // ControlType text rather than an ItemType name.
                                // DefaultSelectedIndices and SelectedValues are taken straight
                                // from the control, and a null SelectedValues stays null.
                                // SelectFirstItemByDefault and EnableMultipleSelection are copied
                                // as plain flags.
                                var ejComboItem = new ComboBoxItem
                                {
                                    WidgetType = ItemType.FilterComboBox,
                                    Name = dashboardEjComboBox.Name,
                                    Id = dashboardEjComboBox.Id,
                                    Version = versionInformation,
                                    Label = labelSettings,
                                    Position = isBookMark ? dashboardItemSettings : null,
                                    UniqueReportName = dashboardEjComboBox.ControlType + "_" +
                                                       dashboardEjComboBox.Id.ToString().Replace('-', '_'),
                                    ReportName = dashboardEjComboBox.Name,
                                    EnableMultipleSelection = dashboardEjComboBox.EnableMultipleSelection,
                                    SelectFirstItemByDefault = dashboardEjComboBox.SelectFirstItemByDefault,
                                    DefaultSelectedIndices = dashboardEjComboBox.DefaultSelectedIndices,
                                    SelectedValues = dashboardEjComboBox.SelectedValues != null
                                        ? dashboardEjComboBox.SelectedValues
                                        : null,
                                    IsMasterFilter = dashboardEjComboBox.IsMasterFilter,
                                    IgnoreMasterFilter = dashboardEjComboBox.IgnoreMasterFilter,
                                    IsSharedWidget = dashboardEjComboBox.IsSharedWidget,
                                    IsNotInCanvas =
                                        !dashboardReportParent.AddedControls.Keys.Contains(
                                            dashboardEjComboBox.Name),
                                    DisplayName = dashboardEjComboBox.DisplayName,
                                    IsControlConfigured = dashboardEjComboBox.IsControlConfigured
                                };
                                // For the combo box, ChildList and the selections are written only
                                // inside this block. With an empty RdbDictionary or no DataEngine
                                // they are not touched.
                                if (DataSourceWizardViewModel.RdbDictionary.Count != 0 &&
                                    dashboardEjComboBox.DataEngine != null)
                                {
                                    // The engine's DataSourceName becomes both the stored
                                    // DataSource and the lookup key.
                                    ejComboItem.DataSource = dashboardEjComboBox.DataEngine.DataSourceName;
                                    // Resolved as in every branch: DataSource_ followed by the
                                    // matching entry's DataSourceId. The key must therefore exist
                                    // in RdbDictionary.
                                    ejComboItem.UniqueDataSourceName = "DataSource_" +
                                                                       DataSourceWizardViewModel.RdbDictionary
                                                                           .FirstOrDefault(i =>
                                                                               i.Key.Equals(ejComboItem.DataSource))
                                                                           .Value.DataSourceId;
                                    // Written only for more than one blended source. Each name
                                    // keeps its position from uniqueDataSourceNames.
                                    if (uniqueDataSourceNames != null && uniqueDataSourceNames.Count > 1)
                                    {
                                        ejComboItem.UniqueDataSourceNames.Clear();
                                        foreach (var item in uniqueDataSourceNames)
                                        {
                                            ejComboItem.UniqueDataSourceNames.Add("DataSource_" +
                                                                                  DataSourceWizardViewModel
                                                                                      .RdbDictionary.FirstOrDefault(i =>
                                                                                          i.Key.Equals(item))
                                                                                      .Value.DataSourceId);
                                        }
                                    }

                                    // The report is looked up by the combo box's Tag text, so Tag
                                    // must be set. The same report feeds both the listener list
                                    // and the date formatting call.
                                    RelationalReport relationalReport =
                                        dashboardEjComboBox.CurrentDashboardReport.Reports[
                                            dashboardEjComboBox.Tag.ToString()];
                                    // ChildList is rebuilt from the report's Listeners. With no
                                    // report or no listeners it ends up empty rather than keeping
                                    // older entries.
                                    ejComboItem.ChildList.Clear();
                                    if (relationalReport != null && relationalReport.Listeners != null)
                                    {
                                        ejComboItem.ChildList.AddRange(relationalReport.Listeners);
                                    }

                                    // A null or empty selection list skips the copy and leaves
                                    // SelectedFilterValues as created.
                                    if (dashboardEjComboBox.SelectedFilterInfo != null &&
                                        dashboardEjComboBox.SelectedFilterInfo.Count > 0)
                                    {
                                        // Cloned with Select so the formatting helper below can
                                        // rewrite the copies without altering the control's own
                                        // selection objects.
                                        var selectedValues =
                                            dashboardEjComboBox.SelectedFilterInfo.Select<SelectedFilterValue,
                                                SelectedFilterValue>((i) => i.Clone() as SelectedFilterValue).ToList();
                                        ejComboItem.SelectedFilterValues.Clear();
                                        // The helper gets the clones and the report, and its
                                        // result is not taken, so any change it makes lands on the
                                        // list passed in. The converted clones are then appended
                                        // after the Clear above.
                                        SetSelectedValuesWithStdDateFormat(selectedValues, relationalReport);
                                        ejComboItem.SelectedFilterValues.AddRange(selectedValues);
                                    }
                                }

                                // Stored only after ChildList and the selections are filled.
                                Report.DashboardItem = ejComboItem;
                            }
                        }
                        else if (currentControl.GetType() == typeof(DashboardEjDatePicker))
                        {
                            DashboardEjDatePicker dashboardEjDatePicker = currentControl as DashboardEjDatePicker;
                            if (dashboardEjDatePicker != null)
                            {
                                // The date picker item keeps everything at the top level and has
                                // no Properties object. ShowRangeView mirrors EnableDateRange.
                                // HighlightAvailableDates, LimitDates and ShowCustomDatePicker are
                                // copied as flags.
                                var ejDatePickerItem = new DatePickerItem
                                {
                                    WidgetType = ItemType.DateControl,
                                    Name = dashboardEjDatePicker.Name,
                                    Id = dashboardEjDatePicker.Id,
                                    Version = versionInformation,
                                    Label = labelSettings,
                                    Position = isBookMark ? dashboardItemSettings : null,
                                    UniqueReportName = ItemType.DateControl + "_" +
                                                       dashboardEjDatePicker.Id.ToString().Replace('-', '_'),
                                    ReportName = dashboardEjDatePicker.Name,
                                    ShowRangeView = dashboardEjDatePicker.EnableDateRange,
                                    DisplayName = dashboardEjDatePicker.DisplayName,
                                    IsControlConfigured = dashboardEjDatePicker.IsControlConfigured,
                                    IsMasterFilter = dashboardEjDatePicker.IsMasterFilter,
                                    IgnoreMasterFilter = dashboardEjDatePicker.IgnoreMasterFilter,
                                    IsSharedWidget = dashboardEjDatePicker.IsSharedWidget,
                                    HighlightAvailableDates = dashboardEjDatePicker.HighlightAvailableDates,
                                    LimitDates = dashboardEjDatePicker.LimitDates,
                                    ShowCustomDatePicker = dashboardEjDatePicker.ShowCustomDatePicker,
                                    IsNotInCanvas =
                                        !dashboardReportParent.AddedControls.Keys.Contains(
                                            dashboardEjDatePicker.Name)
                                };
                                // Conversion needs at least one selection, because index 0 is read
                                // below without further checks.
                                if (dashboardEjDatePicker.SelectedFilterInfo != null &&
                                    dashboardEjDatePicker.SelectedFilterInfo.Count > 0)
                                {
                                    // Looked up by Tag text and read only for its first
                                    // ColumnElement. The report must therefore exist and have at
                                    // least one column.
                                    RelationalReport relationalReport =
                                        dashboardEjDatePicker.CurrentDashboardReport.Reports[
                                            dashboardEjDatePicker.Tag.ToString()];
                                    // Chooses the pattern the stored text is parsed with. It is
                                    // yyyyMMdd when the first column has a custom date applied
                                    // with format d7. Otherwise it is dd/MM/yyyy or MM/dd/yyyy,
                                    // from the first selection's DateFormat, and the current
                                    // culture's short pattern for any other format. With
                                    // dd_mm_yyyy, text 05/03/ followed by a year parses as day 5
                                    // of month 3.
                                    var datePickerFormat = relationalReport.ColumnElements[0].IsCustomDateApplied &&
                                                   relationalReport.ColumnElements[0].DateTimeFormat ==
                                                   DateTimeFormat.d7
                                        ? "yyyyMMdd"
                                        : dashboardEjDatePicker.SelectedFilterInfo[0].DateFilterInfo.DateFormat ==
                                          DateTimeFormat.dd_mm_yyyy
                                            ? "dd/MM/yyyy"
                                            : dashboardEjDatePicker.SelectedFilterInfo[0].DateFilterInfo.DateFormat ==
                                              DateTimeFormat.mm_dd_yyyy
                                                ? "MM/dd/yyyy"
                                                : CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
                          
                                    // The clones receive the converted text. The ParseExact calls
                                    // below read the original strings from SelectedFilterInfo,
                                    // which keep the picker's own format.
                                    var selectedValues =
                                        dashboardEjDatePicker.SelectedFilterInfo.Select<SelectedFilterValue,
                                            SelectedFilterValue>((i) => i.Clone() as SelectedFilterValue).ToList();
                                    // Conversion is skipped only when DateFormat is d24 and the
                                    // first selection does not have exactly two entries. Every
                                    // other format, and d24 with a pair, goes on.
                                    if ((dashboardEjDatePicker.SelectedFilterInfo[0].DateFilterInfo.DateFormat !=
                                         DateTimeFormat.d24) || (dashboardEjDatePicker.SelectedFilterInfo[0]
                                            .DateFilterInfo.DateFormat == DateTimeFormat.d24 && dashboardEjDatePicker
                                            .SelectedFilterInfo[0].DateFilterInfo.DateFilterList.Count == 2))
                                    {
                                        // One entry rewrites just the first, two entries rewrite
                                        // both, and any other count leaves the clones unchanged.
                                        // Output is yyyy-MM-dd HH:mm:ss in invariant form. Text
                                        // that does not match datePickerFormat throws
                                        // FormatException.
                                        if (dashboardEjDatePicker.SelectedFilterInfo[0].DateFilterInfo.DateFilterList
                                                .Count == 1)
                                            selectedValues[0].DateFilterInfo.DateFilterList[0] = DateTime.ParseExact(
                                                dashboardEjDatePicker.SelectedFilterInfo[0].DateFilterInfo
                                                    .DateFilterList[0],
                                                datePickerFormat, CultureInfo.InvariantCulture, DateTimeStyles.None)
                                                .ToString("yyyy-MM-dd HH:mm:ss",
                                                    CultureInfo.InvariantCulture);
                                        else if (dashboardEjDatePicker.SelectedFilterInfo[0].DateFilterInfo.DateFilterList
                                                     .Count == 2)
                                        {
                                            // Both ends of a range are parsed with the single
                                            // chosen pattern, so they must share the picker's
                                            // format.
                                            selectedValues[0].DateFilterInfo.DateFilterList[0] = DateTime.ParseExact(
                                                dashboardEjDatePicker.SelectedFilterInfo[0].DateFilterInfo
                                                    .DateFilterList[0],
                                                datePickerFormat, CultureInfo.InvariantCulture, DateTimeStyles.None)
                                                .ToString("yyyy-MM-dd HH:mm:ss",
                                                    CultureInfo.InvariantCulture);
                                            // The end entry is converted on its own. Patterns
                                            // without a time part yield 00:00:00 in the output.
                                            selectedValues[0].DateFilterInfo.DateFilterList[1] = DateTime.ParseExact(
                                                dashboardEjDatePicker.SelectedFilterInfo[0].DateFilterInfo
                                                    .DateFilterList[1],
                                                datePickerFormat, CultureInfo.InvariantCulture, DateTimeStyles.None)
                                                .ToString("yyyy-MM-dd HH:mm:ss",
                                                    CultureInfo.InvariantCulture);
                                        }
                                    }

                                    // The clones replace whatever the item held, whether or not
                                    // conversion ran.
                                    ejDatePickerItem.SelectedFilterValues.Clear();
                                    ejDatePickerItem.SelectedFilterValues.AddRange(selectedValues);
                                }

                                // Data source fields for the picker are filled only with a
                                // non-empty RdbDictionary and a DataEngine. Unlike the combo box,
                                // its selections were already stored above whatever this condition
                                // is.
                                if (DataSourceWizardViewModel.RdbDictionary.Count != 0 &&
                                    dashboardEjDatePicker.DataEngine != null)
                                {
                                    ejDatePickerItem.DataSource = dashboardEjDatePicker.DataEngine.DataSourceName;
                                    // DataSource_ plus the DataSourceId found under the engine's
                                    // DataSourceName. The name is expected to be a key of
                                    // RdbDictionary.
                                    ejDatePickerItem.UniqueDataSourceName = "DataSource_" +
                                                                            DataSourceWizardViewModel.RdbDictionary
                                                                                .FirstOrDefault(i =>
                                                                                    i.Key.Equals(ejDatePickerItem
                                                                                        .DataSource))
                                                                                .Value.DataSourceId;
                                    // With more than one blended source, the list is filled in the
                                    // order returned for the widget's report.
                                    if (uniqueDataSourceNames != null && uniqueDataSourceNames.Count > 1)
                                    {
                                        ejDatePickerItem.UniqueDataSourceNames.Clear();
                                        foreach (var item in uniqueDataSourceNames)
                                        {
                                            ejDatePickerItem.UniqueDataSourceNames.Add("DataSource_" +
                                                                                       DataSourceWizardViewModel
                                                                                           .RdbDictionary.FirstOrDefault(
                                                                                               i => i.Key.Equals(item))
                                                                                           .Value.DataSourceId);
                                        }
                                    }
                                }

                                // Stored once the selections and data source fields are in place.
                                Report.DashboardItem = ejDatePickerItem;
                            }
                        }
                        else if (currentControl.GetType() == typeof(DashboardEjCheckBox))
                        {
                            DashboardEjCheckBox dashboardEjCheckbox = currentControl as DashboardEjCheckBox;
                            if (dashboardEjCheckbox != null)
                            {
                                // Check box items keep ShowAsRadioButton and ShowSelectAll in
                                // Properties. UniqueReportName is CheckBox_ plus the Id text with
                                // hyphens turned into underscores. The remaining flags follow the
                                // other filter controls.
                                var ejCheckBoxItem = new CheckBoxItem
                                {
                                    WidgetType = ItemType.CheckBox,
                                    Name = dashboardEjCheckbox.Name,
                                    Id = dashboardEjCheckbox.Id,
                                    Version = versionInformation,
                                    Label = labelSettings,
                                    Position = isBookMark ? dashboardItemSettings : null,
                                    UniqueReportName = ItemType.CheckBox + "_" +
                                                       dashboardEjCheckbox.Id.ToString().Replace('-', '_'),
                                    ReportName = dashboardEjCheckbox.Name,
                                    IgnoreMasterFilter = dashboardEjCheckbox.IgnoreMasterFilter,
                                    IsMasterFilter = dashboardEjCheckbox.IsMasterFilter,
                                    IsNotInCanvas =
                                        !dashboardReportParent.AddedControls.Keys.Contains(dashboardEjCheckbox.Name),
                                    IsSharedWidget = dashboardEjCheckbox.IsSharedWidget,
                                    DisplayName = dashboardEjCheckbox.DisplayName,
                                    IsControlConfigured = dashboardEjCheckbox.IsControlConfigured,
                                    Properties =
                                        new CheckBoxSettings
                                        {
                                            ShowAsRadioButton = dashboardEjCheckbox.ShowAsRadioButton,
                                            ShowSelectAll = dashboardEjCheckbox.ShowSelectAll
                                        }
                                };
                                // Both the data source fields and the selections for the check box
                                // depend on this block. An empty RdbDictionary or a missing
                                // DataEngine skips all of them.
                                if (DataSourceWizardViewModel.RdbDictionary.Count != 0 &&
                                    dashboardEjCheckbox.DataEngine != null)
                                {
                                    ejCheckBoxItem.DataSource = dashboardEjCheckbox.DataEngine.DataSourceName;
                                    // Same DataSource_ plus DataSourceId rule as the other
                                    // branches. The engine's name must be a key of RdbDictionary.
                                    ejCheckBoxItem.UniqueDataSourceName = "DataSource_" +
                                                                          DataSourceWizardViewModel.RdbDictionary
                                                                              .FirstOrDefault(i =>
                                                                                  i.Key.Equals(ejCheckBoxItem
                                                                                      .DataSource))
                                                                              .Value.DataSourceId;
                                    // Only blends of two or more sources fill
                                    // UniqueDataSourceNames, cleared first so that entries are not
                                    // doubled.
                                    if (uniqueDataSourceNames != null && uniqueDataSourceNames.Count > 1)
                                    {
                                        ejCheckBoxItem.UniqueDataSourceNames.Clear();
                                        foreach (var item in uniqueDataSourceNames)
                                        {
                                            ejCheckBoxItem.UniqueDataSourceNames.Add("DataSource_" +
                                                                                     DataSourceWizardViewModel
                                                                                         .RdbDictionary.FirstOrDefault(
                                                                                             i => i.Key.Equals(item))
                                                                                         .Value.DataSourceId);
                                        }
                                    }

                                    // Only null is tested here. An empty selection list still
                                    // passes through formatting and validation and simply adds
                                    // nothing.
                                    if (dashboardEjCheckbox.SelectedFilterInfo != null)
                                    {
                                        // Found by Tag text, which must therefore be set for a
                                        // configured check box.
                                        RelationalReport relationalReport =
                                            dashboardEjCheckbox.CurrentDashboardReport.Reports[
                                                dashboardEjCheckbox.Tag.ToString()];
                                        // The clones protect the control's selections from the
                                        // in-place changes that follow.
                                        var selectedValues =
                                            dashboardEjCheckbox.SelectedFilterInfo.Select<SelectedFilterValue,
                                                SelectedFilterValue>((i) => i.Clone() as SelectedFilterValue).ToList();
                                        // Formatting runs before ValidateSeletedValues, so
                                        // validation sees the converted text. Neither result is
                                        // taken, so both work on the list passed in.
                                        SetSelectedValuesWithStdDateFormat(selectedValues, relationalReport);
                                        ValidateSeletedValues(selectedValues);
                                        ejCheckBoxItem.Properties.SelectedValues.Clear();
                                        if (selectedValues != null)
                                            ejCheckBoxItem.SelectedFilterValues.AddRange(selectedValues);
                                    }
                                }

                                // The check box item becomes the shared result.
                                Report.DashboardItem = ejCheckBoxItem;
                            }
                        }
                        else if (currentControl.GetType() == typeof(DashboardEjListBox))
                        {
                            DashboardEjListBox dashboardEjListBox = currentControl as DashboardEjListBox;
                            if (dashboardEjListBox != null)
                            {
                                // EnableMultipleSelection is taken from ShowCheckBox, so a list
                                // box that shows check boxes is saved as multi-select.
                                // SelectedValues is copied from the control, and null stays null.
                                var ejListBoxItem = new ListBoxItem
                                {
                                    WidgetType = ItemType.ListBox,
                                    Name = dashboardEjListBox.Name,
                                    Id = dashboardEjListBox.Id,
                                    Version = versionInformation,
                                    Label = labelSettings,
                                    Position = isBookMark ? dashboardItemSettings : null,
                                    UniqueReportName = ItemType.ListBox + "_" +
                                                       dashboardEjListBox.Id.ToString().Replace('-', '_'),
                                    ReportName = dashboardEjListBox.Name,
                                    IsMasterFilter = dashboardEjListBox.IsMasterFilter,
                                    IgnoreMasterFilter = dashboardEjListBox.IgnoreMasterFilter,
                                    IsSharedWidget = dashboardEjListBox.IsSharedWidget,
                                    IsNotInCanvas =
                                        !dashboardReportParent.AddedControls.Keys.Contains(dashboardEjListBox.Name),
                                    DisplayName = dashboardEjListBox.DisplayName,
                                    IsControlConfigured = dashboardEjListBox.IsControlConfigured,
                                    Properties =
                                        new ListBoxItemProperties
                                        {
                                            EnableMultipleSelection = dashboardEjListBox.ShowCheckBox,
                                            SelectedValues = dashboardEjListBox.SelectedValues != null
                                                ? dashboardEjListBox.SelectedValues
                                                : null
                                        }
                                };
                                // As with the other filter controls, data source fields and
                                // selections are written only inside this block.
                                if (DataSourceWizardViewModel.RdbDictionary.Count != 0 &&
                                    dashboardEjListBox.DataEngine != null)
                                {
                                    ejListBoxItem.DataSource = dashboardEjListBox.DataEngine.DataSourceName;
                                    // DataSource_ plus the DataSourceId stored under the engine's
                                    // name, for example DataSource_7 for a source with id 7.
                                    ejListBoxItem.UniqueDataSourceName = "DataSource_" +
                                                                         DataSourceWizardViewModel.RdbDictionary
                                                                             .FirstOrDefault(i =>
                                                                                 i.Key.Equals(ejListBoxItem.DataSource))
                                                                             .Value.DataSourceId;
                                    // Two or more blended sources fill the list. A single source
                                    // leaves it untouched.
                                    if (uniqueDataSourceNames != null && uniqueDataSourceNames.Count > 1)
                                    {
                                        ejListBoxItem.UniqueDataSourceNames.Clear();
                                        foreach (var item in uniqueDataSourceNames)
                                        {
                                            ejListBoxItem.UniqueDataSourceNames.Add("DataSource_" +
                                                                                    DataSourceWizardViewModel
                                                                                        .RdbDictionary.FirstOrDefault(
                                                                                            i => i.Key.Equals(item))
                                                                                        .Value.DataSourceId);
                                        }
                                    }

                                    // Selections need a non-empty list. An empty one leaves
                                    // SelectedFilterValues as created, and there is no Clear
                                    // beforehand in this branch.
                                    if (dashboardEjListBox.SelectedFilterInfo != null &&
                                        dashboardEjListBox.SelectedFilterInfo.Count > 0)
                                    {
                                        // Cloned before conversion so the control keeps its own
                                        // text.
                                        var selectedValues =
                                            dashboardEjListBox.SelectedFilterInfo.Select<SelectedFilterValue,
                                                SelectedFilterValue>((i) => i.Clone() as SelectedFilterValue).ToList();
                                        // The report is found through the Tag text and passed
                                        // along with the clones.
                                        RelationalReport relationalReport =
                                            dashboardEjListBox.CurrentDashboardReport.Reports[
                                                dashboardEjListBox.Tag.ToString()];
                                        // Its result is not taken, so any change lands on the
                                        // clones before they are appended.
                                        SetSelectedValuesWithStdDateFormat(selectedValues, relationalReport);
                                        if (selectedValues != null)
                                            ejListBoxItem.SelectedFilterValues.AddRange(selectedValues);
                                    }
                                }

                                // The list box item becomes the shared result.
                                Report.DashboardItem = ejListBoxItem;
                            }
                        }
                        else if (currentControl.GetType() == typeof(DashboardEjBubbleMap))
                        {
                            DashboardEjBubbleMap dashboardEjBubbleMap = currentControl as DashboardEjBubbleMap;
                            if (dashboardEjBubbleMap != null)
                            {
                                // DashboardLinks starts as a fresh DashboardLink carrying the
                                // control's scalar link fields; its lists are filled after
                                // construction. ActionSettings is built from child, the element
                                // found on the canvas or in the bookmark, not from the map
                                // control. Shape stores only the shape's Name, and BubbleColor is
                                // saved as text or null.
                                var ejMapItem = new BubbleMapItem
                                {
                                    WidgetType = ItemType.BubbleMap,
                                    Name = dashboardEjBubbleMap.Name,
                                    Id = dashboardEjBubbleMap.Id,
                                    Version = versionInformation,
                                    Label = labelSettings,
                                    Position = isBookMark ? dashboardItemSettings : null,
                                    UniqueReportName = ItemType.BubbleMap + "_" +
                                                       dashboardEjBubbleMap.Id.ToString().Replace('-', '_'),
                                    IsMasterFilter = dashboardEjBubbleMap.IsMasterFilter,
                                    IgnoreMasterFilter = dashboardEjBubbleMap.IgnoreMasterFilter,
                                    IsSharedWidget = dashboardEjBubbleMap.IsSharedWidget,
                                    IsLinked = dashboardEjBubbleMap.IsLinked,
                                    DashboardLinks = new DashboardLink
                                    {
                                        ReportUrlPath = dashboardEjBubbleMap.DashboardLinks.ReportUrlPath,
                                        ReportDisplayName =
                                            dashboardEjBubbleMap.DashboardLinks.ReportDisplayName,
                                        IsReportLinked = dashboardEjBubbleMap.DashboardLinks.IsReportLinked,
                                        HasErrors = dashboardEjBubbleMap.DashboardLinks.HasErrors,
                                        LinkType = dashboardEjBubbleMap.DashboardLinks.LinkType,
                                        ReportUniqueName = dashboardEjBubbleMap.DashboardLinks.ReportUniqueName
                                    },
                                    ActionSettings =
                                        new List<ActionSetting>(GetActionSettings(child)),
                                    IsCrossDataSourceFilter = dashboardEjBubbleMap.IsCrossDataSourceFilter,
                                    IsNotInCanvas =
                                        !dashboardReportParent.AddedControls.Keys.Contains(dashboardEjBubbleMap.Name),
                                    DisplayName = dashboardEjBubbleMap.DisplayName,
                                    IsControlConfigured = dashboardEjBubbleMap.IsControlConfigured,
                                    Properties = new BubbleMapItemSettings
                                    {
                                        Shape = dashboardEjBubbleMap.Shape.Name,
                                        AlternateFields = dashboardEjBubbleMap.Field,
                                        NavigatorEnabled = dashboardEjBubbleMap.NavigatorEnabled,
                                        IsCustomShape = dashboardEjBubbleMap.IsCustomShape,
                                        BubbleColor = dashboardEjBubbleMap.BubbleColor != null
                                            ? dashboardEjBubbleMap.BubbleColor.ToString()
                                            : null,
                                        ShowDataLabel = dashboardEjBubbleMap.ShowDataLabel,
                                        DataLabelPath = dashboardEjBubbleMap.DataLabelPath
                                    }
                                };
                                // PassingParameters are appended as they are. A null source list
                                // skips the copy.
                                if (dashboardEjBubbleMap.DashboardLinks.PassingParameters != null)
                                    ejMapItem.DashboardLinks.PassingParameters.AddRange(dashboardEjBubbleMap
                                        .DashboardLinks.PassingParameters);
                                // MasterWidgetCollection is rebuilt entry by entry. Each
                                // MasterWidgetDetail and each BindingDetail is created anew, so
                                // the item holds no detail object shared with the map.
                                ejMapItem.DashboardLinks.MasterWidgetCollection.Clear();
                                foreach (MasterWidgetDetail masterWidgetCollectionItem in dashboardEjBubbleMap
                                    .DashboardLinks.MasterWidgetCollection)
                                {
                                    // Only TargetControlName and the bindings are carried into the
                                    // new detail.
                                    MasterWidgetDetail serializeMasterWidgetDetails =
                                        new MasterWidgetDetail();
                                    serializeMasterWidgetDetails.TargetControlName =
                                        masterWidgetCollectionItem.TargetControlName;
                                    List<BindingDetail> bindingDetails = new List<BindingDetail>();
                                    foreach (BindingDetail bindingDetail in masterWidgetCollectionItem.BindingDetails)
                                    {
                                        // string.Clone returns the same instance, so the four
                                        // strings stay shared while the BindingDetail, Source and
                                        // Target objects are new. Each of the four must be
                                        // non-null, because Clone is called on it.
                                        bindingDetails.Add(new BindingDetail
                                        {
                                            SourceDetail = new Source
                                            {
                                                ControlName = bindingDetail.SourceDetail.ControlName.Clone().ToString(),
                                                UniqueColumnName = bindingDetail.SourceDetail.UniqueColumnName.Clone()
                                                    .ToString()
                                            },
                                            TargetDetail = new Target
                                            {
                                                UniqueColumnName = bindingDetail.TargetDetail.UniqueColumnName.Clone()
                                                    .ToString(),
                                                Caption = bindingDetail.TargetDetail.Caption.Clone().ToString()
                                            }
                                        });
                                    }

                                    // Clear then AddRange leaves the new detail holding exactly
                                    // these bindings, in source order.
                                    serializeMasterWidgetDetails.BindingDetails.Clear();
                                    if (bindingDetails != null)
                                        serializeMasterWidgetDetails.BindingDetails.AddRange(bindingDetails);
                                    ejMapItem.DashboardLinks.MasterWidgetCollection.Add(serializeMasterWidgetDetails);
                                }

                                // The shape file is copied to the per-instance Resources\Shapes
                                // folder prepared earlier and overwrites an older copy. A missing
                                // source file is skipped, yet ShapePath below is still set.
                                var applicationDataPath = Environment.GetFolderPath(
                                    Environment.SpecialFolder.ApplicationData);
                                var ShapeFilePath = applicationDataPath +
                                                    FileAndDirectoryConstants.SyncfusionDashboard + "App_" +
                                                    mainWindow.InstanceGuid + "\\Resources\\Shapes\\";
                                // Named after the shape, not after the source file. A shape named
                                // world is written as world.json whatever the file at ShapePath is
                                // called.
                                var dstShapePath = dashboardEjBubbleMap.Shape.Name + ".json";
                                if (File.Exists(dashboardEjBubbleMap.ShapePath))
                                {
                                    File.Copy(dashboardEjBubbleMap.ShapePath,
                                        ShapeFilePath + dstShapePath,
                                        true);
                                }

                                // Stored relative to the Resources folder, for example
                                // Shapes\world.json. IsInPackage is set to true whether or not the
                                // copy happened.
                                ejMapItem.Properties.ShapePath = "Shapes\\" + dashboardEjBubbleMap.Shape.Name + ".json";
                                ejMapItem.IsInPackage = true;
                                // Fill and stroke colors are saved as their ToString text. A null
                                // color is saved as null.
                                ejMapItem.Properties.ShapeFillColor =
                                    dashboardEjBubbleMap.ShapeFillColor != null
                                        ? dashboardEjBubbleMap.ShapeFillColor.ToString()
                                        : null;
                                ejMapItem.Properties.ShapeFillStroke =
                                    dashboardEjBubbleMap.ShapeFillStroke != null
                                        ? dashboardEjBubbleMap.ShapeFillStroke.ToString()
                                        : null;
                                ejMapItem.Properties.Orientation = dashboardEjBubbleMap.Orientation.ToString();
                                // Enum settings are saved by name through ToString.
                                ejMapItem.Properties.SelectionMode = dashboardEjBubbleMap.SelectionMode.ToString();
                                ejMapItem.Properties.Orientation = dashboardEjBubbleMap.Orientation.ToString();
                                // ReportName is set only when Tag exists. The selection block
                                // below calls Tag.ToString without a check, so a configured map
                                // needs Tag set.
                                if (dashboardEjBubbleMap.Tag != null)
                                {
                                    ejMapItem.ReportName = dashboardEjBubbleMap.Tag.ToString();
                                }

                                // Data source ids and selections for the map are written only with
                                // a non-empty RdbDictionary and a DataEngine.
                                if (DataSourceWizardViewModel.RdbDictionary.Count != 0 &&
                                    dashboardEjBubbleMap.DataEngine != null)
                                {
                                    ejMapItem.DataSource = dashboardEjBubbleMap.DataEngine.DataSourceName;
                                    // DataSource_ plus the DataSourceId of the entry keyed by the
                                    // engine's name.
                                    ejMapItem.UniqueDataSourceName = "DataSource_" +
                                                                     DataSourceWizardViewModel.RdbDictionary
                                                                         .FirstOrDefault(i =>
                                                                             i.Key.Equals(ejMapItem.DataSource)).Value
                                                                         .DataSourceId;
                                    // More than one blended source fills the ordered list, after
                                    // clearing it.
                                    if (uniqueDataSourceNames != null && uniqueDataSourceNames.Count > 1)
                                    {
                                        ejMapItem.UniqueDataSourceNames.Clear();
                                        foreach (var item in uniqueDataSourceNames)
                                        {
                                            ejMapItem.UniqueDataSourceNames.Add("DataSource_" +
                                                                                DataSourceWizardViewModel
                                                                                    .RdbDictionary.FirstOrDefault(i =>
                                                                                        i.Key.Equals(item)).Value
                                                                                    .DataSourceId);
                                        }
                                    }

                                    // A null list skips this step. An empty one passes through and
                                    // adds nothing.
                                    if (dashboardEjBubbleMap.SelectedFilterInfo != null)
                                    {
                                        RelationalReport relationalReport =
                                            dashboardEjBubbleMap.CurrentDashboardReport.Reports[
                                                dashboardEjBubbleMap.Tag.ToString()];
                                        // Clones keep the map's live selections unchanged by the
                                        // helper call below.
                                        var selectedValues =
                                            dashboardEjBubbleMap.SelectedFilterInfo.Select<SelectedFilterValue,
                                                SelectedFilterValue>((i) => i.Clone() as SelectedFilterValue).ToList();
                                        // Maps use SetStdDateFormatforCurrentCultureDateFormat,
                                        // the helper shared by chart-like widgets, instead of the
                                        // filter controls' SetSelectedValuesWithStdDateFormat. It
                                        // receives the clones and the report, and its result is
                                        // not taken.
                                        SetStdDateFormatforCurrentCultureDateFormat(selectedValues,
                                            relationalReport);
                                        ejMapItem.Properties.SelectedFilterValues.Clear();
                                        if (selectedValues != null)
                                            ejMapItem.SelectedFilterValues.AddRange(selectedValues);
                                    }
                                }

                                // The bubble map item becomes the shared result.
                                Report.DashboardItem = ejMapItem;
                            }
                        }
                        else if (currentControl.GetType() == typeof(DashboardEjChoroplethMap))
                        {
                            DashboardEjChoroplethMap dashboardEjChoroplethMap =
                                currentControl as DashboardEjChoroplethMap;
                            if (dashboardEjChoroplethMap != null)
                            {
                                // Carries the same link, action and flag fields as the bubble map.
                                // It adds the palette choice, the tree-view filter switch and the
                                // min, mid and max colors, each saved as text or null.
                                var ejMapItem = new ChoroplethMapItem
                                {
                                    WidgetType = ItemType.ChoroplethMap,
                                    Name = dashboardEjChoroplethMap.Name,
                                    Id = dashboardEjChoroplethMap.Id,
                                    Version = versionInformation,
                                    Label = labelSettings,
                                    Position = isBookMark ? dashboardItemSettings : null,
                                    UniqueReportName = ItemType.ChoroplethMap + "_" +
                                                       dashboardEjChoroplethMap.Id.ToString().Replace('-', '_'),
                                    IsMasterFilter = dashboardEjChoroplethMap.IsMasterFilter,
                                    IgnoreMasterFilter = dashboardEjChoroplethMap.IgnoreMasterFilter,
                                    IsSharedWidget = dashboardEjChoroplethMap.IsSharedWidget,
                                    IsCrossDataSourceFilter = dashboardEjChoroplethMap.IsCrossDataSourceFilter,
                                    IsLinked = dashboardEjChoroplethMap.IsLinked,
                                    IsControlConfigured = dashboardEjChoroplethMap.IsControlConfigured,
                                    IsNotInCanvas =
                                        !dashboardReportParent.AddedControls.Keys.Contains(dashboardEjChoroplethMap.Name),
                                    DashboardLinks = new DashboardLink
                                    {
                                        ReportUrlPath = dashboardEjChoroplethMap.DashboardLinks.ReportUrlPath,
                                        ReportDisplayName =
                                            dashboardEjChoroplethMap.DashboardLinks.ReportDisplayName,
                                        IsReportLinked = dashboardEjChoroplethMap.DashboardLinks.IsReportLinked,
                                        HasErrors = dashboardEjChoroplethMap.DashboardLinks.HasErrors,
                                        LinkType = dashboardEjChoroplethMap.DashboardLinks.LinkType,
                                        ReportUniqueName = dashboardEjChoroplethMap.DashboardLinks.ReportUniqueName
                                    },
                                    ActionSettings =
                                        new List<ActionSetting>(GetActionSettings(child)),
                                    DisplayName = dashboardEjChoroplethMap.DisplayName,
                                    Properties = new ChoroplethMapItemSettings
                                    {
                                        Shape = dashboardEjChoroplethMap.Shape.Name,
                                        AlternateFields = dashboardEjChoroplethMap.Field,
                                        ShowDataLabel = dashboardEjChoroplethMap.ShowDataLabel,
                                        DataLabelPath = dashboardEjChoroplethMap.DataLabelPath,
                                        NavigatorEnabled = dashboardEjChoroplethMap.NavigatorEnabled,
                                        IsPaletteColor = dashboardEjChoroplethMap.IsPaletteColor,
                                        IsCustomShape = dashboardEjChoroplethMap.IsCustomShape,
                                        EnableTreeViewFilter = dashboardEjChoroplethMap.EnableTreeViewFilter,
                                        MinColor = dashboardEjChoroplethMap.MinColorValue != null
                                            ? dashboardEjChoroplethMap.MinColorValue.ToString()
                                            : null,
                                        MidColor = dashboardEjChoroplethMap.MidColorValue != null
                                            ? dashboardEjChoroplethMap.MidColorValue.ToString()
                                            : null,
                                        MaxColor = dashboardEjChoroplethMap.MaxColorValue != null
                                            ? dashboardEjChoroplethMap.MaxColorValue.ToString()
                                            : null
                                    }
                                };
                                // The custom color and range lists are emptied here and refilled
                                // further down from CustomColors and ColorRanges.
                                ejMapItem.Properties.CustomRangeColors.Clear();
                                ejMapItem.Properties.CustomRanges.Clear();
                                // PassingParameters are appended unchanged when the source list
                                // exists.
                                if (dashboardEjChoroplethMap.DashboardLinks.PassingParameters != null)
                                    ejMapItem.DashboardLinks.PassingParameters.AddRange(dashboardEjChoroplethMap
                                        .DashboardLinks.PassingParameters);
                                // Rebuilt from the choropleth's master widget details, one new
                                // MasterWidgetDetail per source entry.
                                ejMapItem.DashboardLinks.MasterWidgetCollection.Clear();
                                foreach (MasterWidgetDetail masterWidgetCollectionItem in dashboardEjChoroplethMap
                                    .DashboardLinks.MasterWidgetCollection)
                                {
                                    MasterWidgetDetail serializeMasterWidgetDetails = new MasterWidgetDetail();
                                    serializeMasterWidgetDetails.TargetControlName =
                                        masterWidgetCollectionItem.TargetControlName;
                                    List<BindingDetail> bindingDetails = new List<BindingDetail>();
                                    foreach (BindingDetail bindingDetail in masterWidgetCollectionItem.BindingDetails)
                                    {
                                        // The strings are shared, since string.Clone returns the
                                        // same instance, and each must be non-null; the wrapper
                                        // objects are new.
                                        bindingDetails.Add(new BindingDetail
                                        {
                                            SourceDetail = new Source
                                            {
                                                ControlName = bindingDetail.SourceDetail.ControlName.Clone().ToString(),
                                                UniqueColumnName = bindingDetail.SourceDetail.UniqueColumnName.Clone()
                                                    .ToString()
                                            },
                                            TargetDetail = new Target
                                            {
                                                UniqueColumnName = bindingDetail.TargetDetail.UniqueColumnName.Clone()
                                                    .ToString(),
                                                Caption = bindingDetail.TargetDetail.Caption.Clone().ToString()
                                            }
                                        });
                                    }

                                    // The new detail ends up with exactly the copied bindings.
                                    serializeMasterWidgetDetails.BindingDetails.Clear();
                                    if (bindingDetails != null)
                                        serializeMasterWidgetDetails.BindingDetails.AddRange(bindingDetails);
                                    ejMapItem.DashboardLinks.MasterWidgetCollection.Add(serializeMasterWidgetDetails);
                                }

                                // Shape copying mirrors the bubble map: the file goes to
                                // Resources\Shapes\ under the shape's name plus .json. It
                                // overwrites a file already there and is skipped when the source
                                // file is missing.
                                var applicationDataPath = Environment.GetFolderPath(
                                    Environment.SpecialFolder.ApplicationData);
                                var ShapeFilePath = applicationDataPath +
                                                    FileAndDirectoryConstants.SyncfusionDashboard + "App_" +
                                                    mainWindow.InstanceGuid + "\\Resources\\Shapes\\";
                                var dstShapePath = dashboardEjChoroplethMap.Shape.Name + ".json";
                                if (File.Exists(dashboardEjChoroplethMap.ShapePath))
                                {
                                    File.Copy(dashboardEjChoroplethMap.ShapePath, ShapeFilePath + dstShapePath,
                                        true);
                                }

                                // The relative ShapePath and the IsInPackage flag are set whether
                                // or not a file was copied.
                                ejMapItem.Properties.ShapePath = "Shapes\\" + dashboardEjChoroplethMap.Shape.Name +
                                                                 ".json";
                                ejMapItem.IsInPackage = true;

                                // Colors and range bounds are appended in their source order. Each
                                // CustomColors entry is read as a string and each ColorRanges
                                // entry as a double.
                                foreach (string item1 in dashboardEjChoroplethMap.CustomColors)
                                    ejMapItem.Properties.CustomRangeColors.Add(item1);
                                foreach (double item2 in dashboardEjChoroplethMap.ColorRanges)
                                    ejMapItem.Properties.CustomRanges.Add(item2);

                                // ColorScale, legend position, label position, selection mode,
                                // orientation and legend mode are saved by name through ToString.
                                ejMapItem.Properties.ColorScale = dashboardEjChoroplethMap.ScaleColor.ToString();
                                // Null fill or stroke colors are saved as null instead of text.
                                ejMapItem.Properties.ShapeFillColor = dashboardEjChoroplethMap.ShapeFillColor != null
                                    ? dashboardEjChoroplethMap.ShapeFillColor.ToString()
                                    : null;
                                ejMapItem.Properties.ShapeFillStroke = dashboardEjChoroplethMap.ShapeFillStroke != null
                                    ? dashboardEjChoroplethMap.ShapeFillStroke.ToString()
                                    : null;
                                ejMapItem.Properties.ShowLegend = dashboardEjChoroplethMap.ShowLegend;
                                ejMapItem.Properties.EnableLegend = dashboardEjChoroplethMap.EnableLegend;
                                ejMapItem.Properties.LegendPosition = dashboardEjChoroplethMap.LegendPosition.ToString();
                                ejMapItem.Properties.Orientation = dashboardEjChoroplethMap.Orientation.ToString();
                                ejMapItem.Properties.DockOnMap = dashboardEjChoroplethMap.DockOnMap;
                                ejMapItem.Properties.LabelPosition = dashboardEjChoroplethMap.LabelPosition.ToString();
                                ejMapItem.Properties.SelectionMode = dashboardEjChoroplethMap.SelectionMode.ToString();
                                ejMapItem.Properties.Orientation = dashboardEjChoroplethMap.Orientation.ToString();
                                ejMapItem.Properties.LegendMode = dashboardEjChoroplethMap.LegendMode.ToString();
                                // ReportName comes from Tag when present. The selection block
                                // below needs Tag set either way.
                                if (dashboardEjChoroplethMap.Tag != null)
                                {
                                    ejMapItem.ReportName = dashboardEjChoroplethMap.Tag.ToString();
                                }

                                // Data source fields and selections need a non-empty RdbDictionary
                                // and a DataEngine.
                                if (DataSourceWizardViewModel.RdbDictionary.Count != 0 &&
                                    dashboardEjChoroplethMap.DataEngine != null)
                                {
                                    ejMapItem.DataSource = dashboardEjChoroplethMap.DataEngine.DataSourceName;
                                    // Resolved from RdbDictionary by the engine's name into
                                    // DataSource_ plus its DataSourceId.
                                    ejMapItem.UniqueDataSourceName = "DataSource_" +
                                                                     DataSourceWizardViewModel.RdbDictionary
                                                                         .FirstOrDefault(i =>
                                                                             i.Key.Equals(ejMapItem.DataSource)).Value
                                                                         .DataSourceId;
                                    // Filled only for blends of more than one source.
                                    if (uniqueDataSourceNames != null && uniqueDataSourceNames.Count > 1)
                                    {
                                        ejMapItem.UniqueDataSourceNames.Clear();
                                        foreach (var item in uniqueDataSourceNames)
                                        {
                                            ejMapItem.UniqueDataSourceNames.Add("DataSource_" +
                                                                                DataSourceWizardViewModel
                                                                                    .RdbDictionary.FirstOrDefault(i =>
                                                                                        i.Key.Equals(item)).Value
                                                                                    .DataSourceId);
                                        }
                                    }

                                    // A null list skips conversion, and an empty one contributes
                                    // nothing.
                                    if (dashboardEjChoroplethMap.SelectedFilterInfo != null)
                                    {
                                        RelationalReport relationalReport =
                                            dashboardEjChoroplethMap.CurrentDashboardReport.Reports[
                                                dashboardEjChoroplethMap.Tag.ToString()];
                                        var selectedValues =
                                            dashboardEjChoroplethMap.SelectedFilterInfo
                                                .Select<SelectedFilterValue, SelectedFilterValue>(
                                                    (i) => i.Clone() as SelectedFilterValue).ToList();
                                        // Same helper as the bubble map. It works on the clones,
                                        // and its result is not taken.
                                        SetStdDateFormatforCurrentCultureDateFormat(selectedValues,
                                            relationalReport);
                                        ejMapItem.Properties.SelectedFilterValues.Clear();
                                        if (selectedValues != null)
                                            ejMapItem.SelectedFilterValues.AddRange(selectedValues);
                                    }
                                }

                                // The choropleth item becomes the shared result.
                                Report.DashboardItem = ejMapItem;
                            }
                        }
                        else if (currentControl.GetType() == typeof(DashboardCustomWidget))
                        {
                            DashboardCustomWidget dashboardCustomWidget =
                                currentControl as DashboardCustomWidget;
                            if (dashboardCustomWidget != null)
                            {
                                // UniqueReportName starts with the widget's own WidgetName instead
                                // of an ItemType name: WidgetName Funnel and Id text 12ab-34cd
                                // give Funnel_12ab_34cd. Position is assigned without the bookmark
                                // test, but dashboardItemSettings is null outside bookmark calls,
                                // so the outcome matches the other branches. WidgetGuid keeps the
                                // widget definition's Guid.
                                var customWidgetItem = new CustomWidgetItem
                                {
                                    WidgetType = ItemType.CustomWidget,
                                    WidgetName = dashboardCustomWidget.CustomWidgetProperties.WidgetName,
                                    WidgetGuid = dashboardCustomWidget.CustomWidgetProperties.Guid,
                                    Id = dashboardCustomWidget.Id,
                                    Version = versionInformation,
                                    Name = dashboardCustomWidget.Name,
                                    Position = dashboardItemSettings,
                                    Label = labelSettings,
                                    IsMasterFilter = dashboardCustomWidget.IsMasterFilter,
                                    IgnoreMasterFilter = dashboardCustomWidget.IgnoreMasterFilter,
                                    IsSharedWidget = dashboardCustomWidget.IsSharedWidget,
                                    UniqueReportName = dashboardCustomWidget.CustomWidgetProperties.WidgetName + "_" +
                                                       dashboardCustomWidget.Id.ToString().Replace('-', '_'),
                                    IsCrossDataSourceFilter = dashboardCustomWidget.IsCrossDatasourceFilter,
                                    IsNotInCanvas =
                                        !dashboardReportParent.AddedControls.Keys.Contains(dashboardCustomWidget.Name),
                                    DisplayName = dashboardCustomWidget.DisplayName,
                                    IsControlConfigured = dashboardCustomWidget.IsControlConfigured,
                                    IsLinked = dashboardCustomWidget.IsLinked,
                                    DashboardLinks = new DashboardLink
                                    {
                                        ReportUrlPath = dashboardCustomWidget.DashboardLinks.ReportUrlPath,
                                        ReportDisplayName = dashboardCustomWidget.DashboardLinks.ReportDisplayName,
                                        IsReportLinked = dashboardCustomWidget.DashboardLinks.IsReportLinked,
                                        HasErrors = dashboardCustomWidget.DashboardLinks.HasErrors,
                                        GridUrlType = dashboardCustomWidget.DashboardLinks.GridUrlType,
                                        LinkType = dashboardCustomWidget.DashboardLinks.LinkType,
                                        ReportUniqueName = dashboardCustomWidget.DashboardLinks.ReportUniqueName,
                                    },
                                    ActionSettings =
                                        new List<ActionSetting>(GetActionSettings(child)),

                                };
                                // Properties and its CustomProperties collection are created here
                                // rather than in the initializer. Each property is added as a
                                // clone, so the saved item shares no property objects with the
                                // widget.
                                customWidgetItem.Properties = new CustomWidgetItemSettings();
                                customWidgetItem.Properties.CustomProperties =
                                    new ObservableCollection<CustomProperty>();
                                foreach (var item1 in dashboardCustomWidget.CustomProperties)
                                {
                                    customWidgetItem.Properties.CustomProperties.Add(item1.Clone() as CustomProperty);
                                }

                                // PassingParameters are appended unchanged when present.
                                if (dashboardCustomWidget.DashboardLinks.PassingParameters != null)
                                    customWidgetItem.DashboardLinks.PassingParameters.AddRange(dashboardCustomWidget
                                        .DashboardLinks.PassingParameters);
                                // Column URL details are copied only for linked widgets, and as
                                // the same objects rather than clones.
                                if (customWidgetItem.IsLinked)
                                    foreach (GridColumnUrlDetails columnUrlDetails in dashboardCustomWidget
                                        .DashboardLinks.ColumnUrlDetailsList)
                                    {
                                        customWidgetItem.DashboardLinks.ColumnUrlDetailsList.Add(columnUrlDetails);
                                    }

                                // Master widget details are rebuilt from scratch, as in the other
                                // linked widgets.
                                customWidgetItem.DashboardLinks.MasterWidgetCollection.Clear();
                                foreach (MasterWidgetDetail masterWidgetCollectionItem in dashboardCustomWidget
                                    .DashboardLinks.MasterWidgetCollection)
                                {
                                    MasterWidgetDetail serializeMasterWidgetDetails = new MasterWidgetDetail();
                                    serializeMasterWidgetDetails.TargetControlName =
                                        masterWidgetCollectionItem.TargetControlName;
                                    List<BindingDetail> bindingDetails = new List<BindingDetail>();
                                    foreach (BindingDetail bindingDetail in masterWidgetCollectionItem.BindingDetails)
                                    {
                                        // New binding objects around shared strings; all four
                                        // strings must be non-null.
                                        bindingDetails.Add(new BindingDetail
                                        {
                                            SourceDetail = new Source
                                            {
                                                ControlName = bindingDetail.SourceDetail.ControlName.Clone().ToString(),
                                                UniqueColumnName = bindingDetail.SourceDetail.UniqueColumnName.Clone()
                                                    .ToString()
                                            },
                                            TargetDetail = new Target
                                            {
                                                UniqueColumnName = bindingDetail.TargetDetail.UniqueColumnName.Clone()
                                                    .ToString(),
                                                Caption = bindingDetail.TargetDetail.Caption.Clone().ToString()
                                            }
                                        });
                                    }

                                    // Leaves the new detail holding exactly the copied bindings.
                                    serializeMasterWidgetDetails.BindingDetails.Clear();
                                    if (bindingDetails != null)
                                        serializeMasterWidgetDetails.BindingDetails.AddRange(bindingDetails);
                                    customWidgetItem.DashboardLinks.MasterWidgetCollection.Add(
                                        serializeMasterWidgetDetails);
                                }

                                // ReportName is taken from Tag only when one is set.
                                if (dashboardCustomWidget.Tag != null)
                                {
                                    customWidgetItem.ReportName = dashboardCustomWidget.Tag.ToString();
                                }

                                if (dashboardCustomWidget.CustomWidgetProperties.WidgetName != null)
                                {
                                    customWidgetItem.WidgetName =
                                        dashboardCustomWidget.CustomWidgetProperties.WidgetName;
                                }

                                // Data source fields for the custom widget are written only with a
                                // non-empty RdbDictionary and a DataEngine. This branch stores no
                                // selections.
                                if (DataSourceWizardViewModel.RdbDictionary.Count != 0 &&
                                    dashboardCustomWidget.DataEngine != null)
                                {
                                    customWidgetItem.DataSource = dashboardCustomWidget.DataEngine.DataSourceName;
                                    // DataSource_ plus the DataSourceId found under the engine's
                                    // DataSourceName.
                                    customWidgetItem.UniqueDataSourceName = "DataSource_" +
                                                                            DataSourceWizardViewModel.RdbDictionary
                                                                                .FirstOrDefault(i =>
                                                                                    i.Key.Equals(customWidgetItem
                                                                                        .DataSource))
                                                                                .Value.DataSourceId;
                                    // Two or more blended sources fill the list in order.
                                    if (uniqueDataSourceNames != null && uniqueDataSourceNames.Count > 1)
                                    {
                                        customWidgetItem.UniqueDataSourceNames.Clear();
                                        foreach (var item in uniqueDataSourceNames)
                                        {
                                            customWidgetItem.UniqueDataSourceNames.Add("DataSource_" +
                                                                                       DataSourceWizardViewModel
                                                                                           .RdbDictionary.FirstOrDefault(
                                                                                               i => i.Key.Equals(item))
                                                                                           .Value.DataSourceId);
                                        }
                                    }
                                }

                                // The custom widget item becomes the shared result.
                                Report.DashboardItem = customWidgetItem;
                            }
                        }
                        else if (currentControl.GetType() == typeof(DashboardEjChart))
                        {
                            DashboardEjChart dashboardEjChart = currentControl as DashboardEjChart;
                            if (dashboardEjChart != null)
                            {
                                // Most chart options map one to one, with some renames:
                                // AllowDrilldown from EnableDrilldown, ShowLegends from
                                // ShowLegend, XCustomText and YCustomText from the primary and
                                // secondary axis texts, AngleValue from LabelRotationValue.
                                // SortedMeasure and SortedDimension are clones, and null stays
                                // null. Each font setting holds only a FontSize.
                                var chartItem = new ChartItem
                                {
                                    WidgetType = ItemType.Chart,
                                    Name = dashboardEjChart.Name,
                                    Id = dashboardEjChart.Id,
                                    Version = versionInformation,
                                    Label = labelSettings,
                                    Position = isBookMark ? dashboardItemSettings : null,
                                    UniqueReportName = ItemType.Chart + "_" +
                                                       dashboardEjChart.Id.ToString().Replace('-', '_'),
                                    IsMasterFilter = dashboardEjChart.IsMasterFilter,
                                    IgnoreMasterFilter = dashboardEjChart.IgnoreMasterFilter,
                                    IsSharedWidget = dashboardEjChart.IsSharedWidget,
                                    IsCrossDataSourceFilter = dashboardEjChart.IsCrossDataSourceFilter,
                                    IsNotInCanvas =
                                        !dashboardReportParent.AddedControls.Keys.Contains(dashboardEjChart.Name),
                                    Responsive = dashboardEjChart.IsResponsive,
                                    IsLinked = dashboardEjChart.IsLinked,
                                    IsControlConfigured = dashboardEjChart.IsControlConfigured,
                                    DashboardLinks = new DashboardLink
                                    {
                                        ReportUrlPath = dashboardEjChart.DashboardLinks.ReportUrlPath,
                                        ReportDisplayName = dashboardEjChart.DashboardLinks.ReportDisplayName,
                                        IsReportLinked = dashboardEjChart.DashboardLinks.IsReportLinked,
                                        HasErrors = dashboardEjChart.DashboardLinks.HasErrors,
                                        LinkType = dashboardEjChart.DashboardLinks.LinkType,
                                        ReportUniqueName = dashboardEjChart.DashboardLinks.ReportUniqueName
                                    },
                                    ActionSettings =
                                        new List<ActionSetting>(GetActionSettings(child)),
                                    DisplayName = dashboardEjChart.DisplayName,
                                    Properties = new ChartItemSettings
                                    {
                                        EnableAnimation = dashboardEjChart.EnableAnimation,
                                        HasAdornmentInfo = dashboardEjChart.HasAdornmentInfo,
                                        AllowDrilldown = dashboardEjChart.EnableDrilldown,
                                        ChartType = dashboardEjChart.ChartType.ToString(),
                                        SortType = dashboardEjChart.SortType.ToString(),
                                        SortedMeasure = dashboardEjChart.SortingMeasure != null
                                            ? dashboardEjChart.SortingMeasure.Clone() as HeaderAliasPair
                                            : null,
                                        SortedDimension = dashboardEjChart.SortingDimensionName != null
                                            ? dashboardEjChart.SortingDimensionName.Clone() as HeaderAliasPair
                                            : null,
                                        IsPrimaryCustomText = dashboardEjChart.IsPrimaryCustomText,
                                        IsSecondaryYAxisCustomText = dashboardEjChart.IsSecondaryYAxisCustomText,
                                        IsBasicChartType = dashboardEjChart.IsBasicChartType,
                                        IsSecondaryCustomText = dashboardEjChart.IsSecondaryCustomText,
                                        LegendPosition = dashboardEjChart.LegendPosition.ToString(),
                                        ChartDataLabel = dashboardEjChart.PieChartLabel.ToString(),
                                        PrimaryAxisLabelTrim = dashboardEjChart.PrimaryAxisLabelTrim,
                                        XCustomText = dashboardEjChart.PrimaryAxisCustomText,
                                        YCustomText = dashboardEjChart.SecondaryAxisCustomText,
                                        SecondaryYAxisCustomText = dashboardEjChart.SecondaryYAxisCustomText,
                                        DefaultXCustomText = dashboardEjChart.DefaultPrimaryAxisTitle,
                                        DefaultYCustomText = dashboardEjChart.DefaultSecondaryAxisTitle,
                                        DefaultSecondaryYAxisCustomText = dashboardEjChart.DefaultSecondaryYAxisTitle,
                                        ShowMarker = dashboardEjChart.ShowMarker,
                                        ShowAdornmentInfo = dashboardEjChart.ShowAdornmentInfo,
                                        ShowLegends = dashboardEjChart.ShowLegend,
                                        ShowAngleValues = dashboardEjChart.ShowLabelAngleValue,
                                        AngleValue = dashboardEjChart.LabelRotationValue,
                                        LabelOverflowMode = dashboardEjChart.AxisLabelIntersectAction.ToString(),
                                        ValueLabelAngle = dashboardEjChart.ValueLabelRotation,
                                        ShowHorizontalLine = dashboardEjChart.ShowHorizontalLine,
                                        ShowVerticalLine = dashboardEjChart.ShowVerticalLine,
                                        ChartVisualization = dashboardEjChart.ChartVisualization,
                                        IsAdornmentCustomText = dashboardEjChart.IsAdornmentCustomText,
                                        AdornmentCustomText = dashboardEjChart.AdornmentCustomText,
                                        ShowPrimaryXAxis = dashboardEjChart.ShowXAxis,
                                        ShowPrimaryXAxisTitle = dashboardEjChart.ShowXAxisTitle,
                                        ShowPrimaryYAxis = dashboardEjChart.ShowYAxis,
                                        ShowPrimaryYAxisTitle = dashboardEjChart.ShowYAxisTitle,
                                        ShowSecondaryYAxis = dashboardEjChart.ShowSecondaryYAxis,
                                        ShowSecondaryYAxisTitle = dashboardEjChart.ShowSecondaryYAxisTitle,
                                        ShowSecondaryAxisGridLine = dashboardEjChart.ShowSecondaryAxisGridLine,
                                        ShowHeader = dashboardEjChart.ShowHeader,
                                        AbbreviatedString = dashboardEjChart.AbbreviatedString,
                                        SortingSelectedIndex = dashboardEjChart.SortingSelectedIndex,
                                        EnableTreeViewFilter = dashboardEjChart.EnableTreeViewFilter,
                                        PrimaryAxisRange = dashboardEjChart.PrimaryAxisRange,
                                        SecondaryAxisRange = dashboardEjChart.SecondaryAxisRange,
                                        DataLabelFontSettings = new WidgetFontSettings
                                        {
                                            FontSize = dashboardEjChart.DataLabelFontSize
                                        },
                                        PrimaryAxisFontSettings = new WidgetFontSettings
                                        {
                                            FontSize = dashboardEjChart.PrimaryValueAxisLabelFontSize
                                        },
                                        XAxisFontSettings = new WidgetFontSettings
                                        {
                                            FontSize = dashboardEjChart.CategoryAxisLabelFontSize
                                        },
                                        SecondaryAxisFontSettings = new WidgetFontSettings
                                        {
                                            FontSize = dashboardEjChart.SecondaryValueAxisLabelFontSize
                                        }
                                    }
                                };
                                // PassingParameters are appended unchanged when present.
                                if (dashboardEjChart.DashboardLinks.PassingParameters != null)
                                    chartItem.DashboardLinks.PassingParameters.AddRange(dashboardEjChart.DashboardLinks
                                        .PassingParameters);
                                // Master widget details are rebuilt so the item shares no detail
                                // objects with the chart.
                                chartItem.DashboardLinks.MasterWidgetCollection.Clear();
                                foreach (MasterWidgetDetail masterWidgetCollectionItem in dashboardEjChart
                                    .DashboardLinks.MasterWidgetCollection)
                                {
                                    MasterWidgetDetail serializeMasterWidgetDetails = new MasterWidgetDetail();
                                    serializeMasterWidgetDetails.TargetControlName =
                                        masterWidgetCollectionItem.TargetControlName;
                                    List<BindingDetail> bindingDetails = new List<BindingDetail>();
                                    foreach (BindingDetail bindingDetail in masterWidgetCollectionItem.BindingDetails)
                                    {
                                        // Each binding is recreated; the four strings must be
                                        // non-null for Clone.
                                        bindingDetails.Add(new BindingDetail
                                        {
                                            SourceDetail = new Source
                                            {
                                                ControlName = bindingDetail.SourceDetail.ControlName.Clone().ToString(),
                                                UniqueColumnName = bindingDetail.SourceDetail.UniqueColumnName.Clone()
                                                    .ToString()
                                            },
                                            TargetDetail = new Target
                                            {
                                                UniqueColumnName = bindingDetail.TargetDetail.UniqueColumnName.Clone()
                                                    .ToString(),
                                                Caption = bindingDetail.TargetDetail.Caption.Clone().ToString()
                                            }
                                        });
                                    }

                                    // The new detail receives exactly the copied bindings.
                                    serializeMasterWidgetDetails.BindingDetails.Clear();
                                    if (bindingDetails != null)
                                        serializeMasterWidgetDetails.BindingDetails.AddRange(bindingDetails);
                                    chartItem.DashboardLinks.MasterWidgetCollection.Add(
                                        serializeMasterWidgetDetails);
                                }

                                // Both plot-axis lists are emptied even when the chart has no
                                // PlotAxisColumns. A chart without them saves empty lists.
                                chartItem.Properties.PlotAxisColumn.Clear();
                                chartItem.Properties.PlotAxisTypes.Clear();
                                if (dashboardEjChart.PlotAxisColumns != null)
                                {
                                    chartItem.Properties.PlotAxisColumn.Clear();
                                    // Keys fill PlotAxisColumn and values fill PlotAxisTypes. For
                                    // a Dictionary, Keys and Values enumerate in matching order,
                                    // so index i of both lists describes the same column.
                                    if (dashboardEjChart.PlotAxisColumns.Keys != null &&
                                        dashboardEjChart.PlotAxisColumns.Keys.Count > 0)
                                        chartItem.Properties.PlotAxisColumn.AddRange(dashboardEjChart.PlotAxisColumns
                                            .Keys.ToList<string>());
                                    chartItem.Properties.PlotAxisTypes.Clear();
                                    if (dashboardEjChart.PlotAxisColumns.Values != null &&
                                        dashboardEjChart.PlotAxisColumns.Values.Count > 0)
                                        chartItem.Properties.PlotAxisTypes.AddRange(dashboardEjChart.PlotAxisColumns
                                            .Values.ToList<string>());
                                }

                                // Axis formats, palette and legend switches are copied after
                                // construction.
                                chartItem.Properties.ShowSegmentWiseLabel = dashboardEjChart.ShowSegmentWiseLabel;
                                chartItem.Properties.UseDefaultPalette = dashboardEjChart.UseDefaultPalette;
                                chartItem.Properties.PrimaryAxisFormat = dashboardEjChart.PrimaryAxisFormat;
                                chartItem.Properties.PrimaryAxisFormatProperties =
                                    dashboardEjChart.PrimaryAxisFormatProperties;
                                chartItem.Properties.SecondaryAxisFormat = dashboardEjChart.SecondaryAxisFormat;
                                chartItem.Properties.SecondaryAxisFormatProperties =
                                    dashboardEjChart.SecondaryAxisFormatProperties;
                                chartItem.Properties.CustomLegendSeriesFormat =
                                    dashboardEjChart.CustomLegendSeriesFormat;
                                chartItem.Properties.IsCustomLegend = dashboardEjChart.IsCustomLegend;
                                chartItem.Properties.IsGeneralCustomLegend = dashboardEjChart.IsGeneralCustomLegend;
                                chartItem.Properties.IsGroupCustomLegend = dashboardEjChart.IsGroupCustomLegend;
                                // From here each collection is cleared, then refilled only when
                                // the chart's list is non-null and non-empty. An empty or null
                                // source therefore saves an empty list.
                                chartItem.Properties.CustomComparisonTypes.Clear();
                                if (dashboardEjChart.CustomComparisonTypes != null &&
                                    dashboardEjChart.CustomComparisonTypes.Count > 0)
                                    chartItem.Properties.CustomComparisonTypes.AddRange(dashboardEjChart
                                        .CustomComparisonTypes.ToList<CustomChartType>());
                                chartItem.Properties.CustomLegends.Clear();
                                if (dashboardEjChart.CustomLegends != null &&
                                    dashboardEjChart.CustomLegends.Count > 0)
                                    chartItem.Properties.CustomLegends.AddRange(dashboardEjChart.CustomLegends
                                        .ToList<CustomLegend>());
                                chartItem.Properties.SeriesCustomLegends.Clear();
                                if (dashboardEjChart.SeriesCustomLegends != null &&
                                    dashboardEjChart.SeriesCustomLegends.Count > 0)
                                    chartItem.Properties.SeriesCustomLegends.AddRange(dashboardEjChart.SeriesCustomLegends
                                        .ToList<CustomLegend>());
                                chartItem.Properties.GroupCustomLegends.Clear();
                                if (dashboardEjChart.GroupCustomLegends != null &&
                                    dashboardEjChart.GroupCustomLegends.Count > 0)
                                    chartItem.Properties.GroupCustomLegends.AddRange(dashboardEjChart.GroupCustomLegends
                                        .ToList<CustomLegend>());
                                // ToList copies references, so the saved palette holds the chart's
                                // SeriesColor objects rather than clones.
                                chartItem.Properties.SeriesColorPalette.Clear();
                                if (dashboardEjChart.SeriesColorPalette != null &&
                                    dashboardEjChart.SeriesColorPalette.Count > 0)
                                    chartItem.Properties.SeriesColorPalette.AddRange(dashboardEjChart.SeriesColorPalette
                                        .ToList<SeriesColor>());
                                chartItem.Properties.TrendLines.Clear();
                                if (dashboardEjChart.TrendLines != null && dashboardEjChart.TrendLines.Count > 0)
                                    chartItem.Properties.TrendLines.AddRange(dashboardEjChart.TrendLines
                                        .ToList<TrendLine>());
                                // SortingMeasures are added as the chart's own HeaderAliasPair
                                // objects, whereas SortedMeasure above was cloned.
                                chartItem.Properties.SortingMeasures.Clear();
                                if (dashboardEjChart.SortingMeasures != null)
                                {
                                    foreach (HeaderAliasPair item1 in dashboardEjChart.SortingMeasures)
                                    {
                                        chartItem.Properties.SortingMeasures.Add(item1);
                                    }
                                }

                                // ReportName comes from Tag when set. The selection block below
                                // also needs Tag.
                                if (dashboardEjChart.Tag != null)
                                {
                                    chartItem.ReportName = dashboardEjChart.Tag.ToString();
                                }

                                // Data source ids and selections for the chart need a non-empty
                                // RdbDictionary and a DataEngine.
                                if (DataSourceWizardViewModel.RdbDictionary.Count != 0 &&
                                    dashboardEjChart.DataEngine != null)
                                {
                                    chartItem.DataSource = dashboardEjChart.DataEngine.DataSourceName;
                                    // DataSource_ plus the DataSourceId stored under the engine's
                                    // name.
                                    chartItem.UniqueDataSourceName = "DataSource_" + DataSourceWizardViewModel.RdbDictionary
                                                                         .FirstOrDefault(i =>
                                                                             i.Key.Equals(chartItem.DataSource)).Value
                                                                         .DataSourceId;
                                    // More than one blended source fills the ordered list.
                                    if (uniqueDataSourceNames != null && uniqueDataSourceNames.Count > 1)
                                    {
                                        chartItem.UniqueDataSourceNames.Clear();
                                        foreach (var item in uniqueDataSourceNames)
                                        {
                                            chartItem.UniqueDataSourceNames.Add("DataSource_" +
                                                                                DataSourceWizardViewModel
                                                                                    .RdbDictionary.FirstOrDefault(i =>
                                                                                        i.Key.Equals(item)).Value
                                                                                    .DataSourceId);
                                        }
                                    }

                                    // A null list skips this step. The report comes from the Tag
                                    // text.
                                    if (dashboardEjChart.SelectedFilterInfo != null)
                                    {
                                        RelationalReport relationalReport =
                                            dashboardEjChart.CurrentDashboardReport.Reports[
                                                dashboardEjChart.Tag.ToString()];
                                        // Cloned so the conversion below leaves the chart's own
                                        // selections untouched.
                                        var selectedValues =
                                            dashboardEjChart.SelectedFilterInfo
                                                .Select<SelectedFilterValue, SelectedFilterValue>(
                                                    (i) => i.Clone() as SelectedFilterValue).ToList();
                                        // Shared chart date helper. Its result is not taken, so it
                                        // acts on the clones.
                                        SetStdDateFormatforCurrentCultureDateFormat(selectedValues,
                                            relationalReport);
                                        chartItem.Properties.SelectedValues.Clear();
                                        if (selectedValues != null)
                                            chartItem.SelectedFilterValues.AddRange(selectedValues);
                                    }
                                }

                                // The chart item becomes the shared result.
                                Report.DashboardItem = chartItem;
                            }
                        }
                        else if (currentControl.GetType() == typeof(DashboardEjComparisonChart))
                        {
                            DashboardEjComparisonChart dashboardEjChart =
                                currentControl as DashboardEjComparisonChart;
                            if (dashboardEjChart != null)
                            {
                                // UniqueReportName uses the chart's ControlType text rather than
                                // ItemType.ComparisonChart, and Properties reuses
                                // ChartItemSettings. Unlike the plain chart, AllowDrilldown is not
                                // set here.
                                var chartItem = new ComparisonChartItem
                                {
                                    WidgetType = ItemType.ComparisonChart,
                                    Id = dashboardEjChart.Id,
                                    Version = versionInformation,
                                    Name = dashboardEjChart.Name,
                                    Label = labelSettings,
                                    Position = isBookMark ? dashboardItemSettings : null,
                                    UniqueReportName = dashboardEjChart.ControlType + "_" +
                                                       dashboardEjChart.Id.ToString().Replace('-', '_'),
                                    IsMasterFilter = dashboardEjChart.IsMasterFilter,
                                    IgnoreMasterFilter = dashboardEjChart.IgnoreMasterFilter,
                                    IsSharedWidget = dashboardEjChart.IsSharedWidget,
                                    IsCrossDataSourceFilter = dashboardEjChart.IsCrossDataSourceFilter,
                                    IsNotInCanvas =
                                        !dashboardReportParent.AddedControls.Keys.Contains(dashboardEjChart.Name),
                                    Responsive = dashboardEjChart.IsResponsive,
                                    DisplayName = dashboardEjChart.DisplayName,
                                    IsControlConfigured = dashboardEjChart.IsControlConfigured,
                                    IsLinked = dashboardEjChart.IsLinked,
                                    DashboardLinks = new DashboardLink
                                    {
                                        ReportUrlPath = dashboardEjChart.DashboardLinks.ReportUrlPath,
                                        ReportDisplayName = dashboardEjChart.DashboardLinks.ReportDisplayName,
                                        IsReportLinked = dashboardEjChart.DashboardLinks.IsReportLinked,
                                        HasErrors = dashboardEjChart.DashboardLinks.HasErrors,
                                        LinkType = dashboardEjChart.DashboardLinks.LinkType,
                                        ReportUniqueName = dashboardEjChart.DashboardLinks.ReportUniqueName
                                    },
                                    ActionSettings =
                                        new List<ActionSetting>(GetActionSettings(child)),
                                    Properties = new ChartItemSettings
                                    {
                                        EnableAnimation = dashboardEjChart.EnableAnimation,
                                        HasAdornmentInfo = dashboardEjChart.HasAdornmentInfo,
                                        ChartType = dashboardEjChart.ChartType.ToString(),
                                        SortType = dashboardEjChart.SortType.ToString(),
                                        SortedMeasure = dashboardEjChart.SortingMeasure != null
                                            ? dashboardEjChart.SortingMeasure.Clone() as HeaderAliasPair
                                            : null,
                                        SortedDimension = dashboardEjChart.SortingDimensionName != null
                                            ? dashboardEjChart.SortingDimensionName.Clone() as HeaderAliasPair
                                            : null,
                                        IsPrimaryCustomText = dashboardEjChart.IsPrimaryCustomText,
                                        IsSecondaryYAxisCustomText = dashboardEjChart.IsSecondaryYAxisCustomText,
                                        IsBasicChartType = dashboardEjChart.IsBasicChartType,
                                        IsSecondaryCustomText = dashboardEjChart.IsSecondaryCustomText,
                                        LegendPosition = dashboardEjChart.LegendPosition.ToString(),
                                        ChartDataLabel = dashboardEjChart.PieChartLabel.ToString(),
                                        PrimaryAxisLabelTrim = dashboardEjChart.PrimaryAxisLabelTrim,
                                        XCustomText = dashboardEjChart.PrimaryAxisCustomText,
                                        YCustomText = dashboardEjChart.SecondaryAxisCustomText,
                                        SecondaryYAxisCustomText = dashboardEjChart.SecondaryYAxisCustomText,
                                        DefaultXCustomText = dashboardEjChart.DefaultPrimaryAxisTitle,
                                        DefaultYCustomText = dashboardEjChart.DefaultSecondaryAxisTitle,
                                        DefaultSecondaryYAxisCustomText = dashboardEjChart.DefaultSecondaryYAxisTitle,
                                        ShowMarker = dashboardEjChart.ShowMarker,
                                        ShowAdornmentInfo = dashboardEjChart.ShowAdornmentInfo,
                                        ShowLegends = dashboardEjChart.ShowLegend,
                                        ShowAngleValues = dashboardEjChart.ShowLabelAngleValue,
                                        AngleValue = dashboardEjChart.LabelRotationValue,
                                        ValueLabelAngle = dashboardEjChart.ValueLabelRotation,
                                        LabelOverflowMode = dashboardEjChart.AxisLabelIntersectAction.ToString(),
                                        ShowHorizontalLine = dashboardEjChart.ShowHorizontalLine,
                                        ShowVerticalLine = dashboardEjChart.ShowVerticalLine,
                                        ChartVisualization = dashboardEjChart.ChartVisualization,
                                        IsAdornmentCustomText = dashboardEjChart.IsAdornmentCustomText,
                                        AdornmentCustomText = dashboardEjChart.AdornmentCustomText,
                                        ShowPrimaryXAxis = dashboardEjChart.ShowXAxis,
                                        ShowPrimaryXAxisTitle = dashboardEjChart.ShowXAxisTitle,
                                        ShowPrimaryYAxis = dashboardEjChart.ShowYAxis,
                                        ShowPrimaryYAxisTitle = dashboardEjChart.ShowYAxisTitle,
                                        ShowSecondaryYAxis = dashboardEjChart.ShowSecondaryYAxis,
                                        ShowSecondaryYAxisTitle = dashboardEjChart.ShowSecondaryYAxisTitle,
                                        ShowSecondaryAxisGridLine = dashboardEjChart.ShowSecondaryAxisGridLine,
                                        ShowHeader = dashboardEjChart.ShowHeader,
                                        AbbreviatedString = dashboardEjChart.AbbreviatedString,
                                        SortingSelectedIndex = dashboardEjChart.SortingSelectedIndex,
                                        EnableTreeViewFilter = dashboardEjChart.EnableTreeViewFilter,
                                        PrimaryAxisRange = dashboardEjChart.PrimaryAxisRange,
                                        SecondaryAxisRange = dashboardEjChart.SecondaryAxisRange,
                                        DataLabelFontSettings = new WidgetFontSettings
                                        {
                                            FontSize = dashboardEjChart.DataLabelFontSize
                                        },
                                        PrimaryAxisFontSettings = new WidgetFontSettings
                                        {
                                            FontSize = dashboardEjChart.PrimaryValueAxisLabelFontSize
                                        },
                                        XAxisFontSettings = new WidgetFontSettings
                                        {
                                            FontSize = dashboardEjChart.CategoryAxisLabelFontSize
                                        },
                                        SecondaryAxisFontSettings = new WidgetFontSettings
                                        {
                                            FontSize = dashboardEjChart.SecondaryValueAxisLabelFontSize
                                        }
                                    }
                                };
                                // PassingParameters are appended unchanged when present.
                                if (dashboardEjChart.DashboardLinks.PassingParameters != null)
                                    chartItem.DashboardLinks.PassingParameters.AddRange(dashboardEjChart.DashboardLinks
                                        .PassingParameters);
                                // Master widget details are rebuilt one new object per source
                                // entry.
                                chartItem.DashboardLinks.MasterWidgetCollection.Clear();
                                foreach (MasterWidgetDetail masterWidgetCollectionItem in dashboardEjChart
                                    .DashboardLinks.MasterWidgetCollection)
                                {
                                    MasterWidgetDetail serializeMasterWidgetDetails = new MasterWidgetDetail();
                                    serializeMasterWidgetDetails.TargetControlName =
                                        masterWidgetCollectionItem.TargetControlName;
                                    List<BindingDetail> bindingDetails = new List<BindingDetail>();
                                    foreach (BindingDetail bindingDetail in masterWidgetCollectionItem.BindingDetails)
                                    {
                                        // New binding objects around shared strings, which must be
                                        // non-null.
                                        bindingDetails.Add(new BindingDetail
                                        {
                                            SourceDetail = new Source
                                            {
                                                ControlName = bindingDetail.SourceDetail.ControlName.Clone().ToString(),
                                                UniqueColumnName = bindingDetail.SourceDetail.UniqueColumnName.Clone()
                                                    .ToString()
                                            },
                                            TargetDetail = new Target
                                            {
                                                UniqueColumnName = bindingDetail.TargetDetail.UniqueColumnName.Clone()
                                                    .ToString(),
                                                Caption = bindingDetail.TargetDetail.Caption.Clone().ToString()
                                            }
                                        });
                                    }

                                    // The new detail holds exactly the copied bindings.
                                    serializeMasterWidgetDetails.BindingDetails.Clear();
                                    if (bindingDetails != null)
                                        serializeMasterWidgetDetails.BindingDetails.AddRange(bindingDetails);
                                    chartItem.DashboardLinks.MasterWidgetCollection.Add(
                                        serializeMasterWidgetDetails);
                                }

                                chartItem.Properties.PlotAxisColumn.Clear();
                                chartItem.Properties.PlotAxisTypes.Clear();
                                // Keys and values are copied without the emptiness checks the
                                // plain chart uses. An empty dictionary adds nothing, and the two
                                // lists line up by index because Dictionary Keys and Values
                                // enumerate in matching order.
                                if (dashboardEjChart.PlotAxisColumns != null)
                                {
                                    chartItem.Properties.PlotAxisColumn.Clear();
                                    chartItem.Properties.PlotAxisColumn.AddRange(dashboardEjChart.PlotAxisColumns.Keys
                                        .ToList<string>());
                                    chartItem.Properties.PlotAxisTypes.Clear();
                                    chartItem.Properties.PlotAxisTypes.AddRange(dashboardEjChart.PlotAxisColumns.Values
                                        .ToList<string>());
                                }

                                chartItem.Properties.ShowSegmentWiseLabel = dashboardEjChart.ShowSegmentWiseLabel;
                                chartItem.Properties.UseDefaultPalette = dashboardEjChart.UseDefaultPalette;
                                chartItem.Properties.PrimaryAxisFormat = dashboardEjChart.PrimaryAxisFormat;
                                chartItem.Properties.PrimaryAxisFormatProperties =
                                    dashboardEjChart.PrimaryAxisFormatProperties;
                                chartItem.Properties.SecondaryAxisFormat = dashboardEjChart.SecondaryAxisFormat;
                                chartItem.Properties.SecondaryAxisFormatProperties =
                                    dashboardEjChart.SecondaryAxisFormatProperties;
                                chartItem.Properties.IsCustomLegend = dashboardEjChart.IsCustomLegend;
                                // These four collections are read without null checks. A
                                // comparison chart must therefore expose non-null
                                // CustomComparisonTypes, CustomLegends, SeriesColorPalette and
                                // TrendLines, since Enumerable.ToList on null throws
                                // ArgumentNullException.
                                chartItem.Properties.CustomComparisonTypes.Clear();
                                chartItem.Properties.CustomComparisonTypes.AddRange(dashboardEjChart
                                    .CustomComparisonTypes.ToList<CustomChartType>());
                                chartItem.Properties.CustomLegends.Clear();
                                chartItem.Properties.CustomLegends.AddRange(dashboardEjChart.CustomLegends
                                    .ToList<CustomLegend>());
                                chartItem.Properties.SeriesColorPalette.Clear();
                                chartItem.Properties.SeriesColorPalette.AddRange(dashboardEjChart.SeriesColorPalette
                                    .ToList<SeriesColor>());
                                chartItem.Properties.TrendLines.Clear();
                                chartItem.Properties.TrendLines.AddRange(dashboardEjChart.TrendLines
                                    .ToList<TrendLine>());
                                // Sorting measures are added as the chart's own objects when the
                                // list exists.
                                chartItem.Properties.SortingMeasures.Clear();
                                if (dashboardEjChart.SortingMeasures != null)
                                {
                                    foreach (HeaderAliasPair item1 in dashboardEjChart.SortingMeasures)
                                    {
                                        chartItem.Properties.SortingMeasures.Add(item1);
                                    }
                                }

                                // ReportName comes from Tag when set.
                                if (dashboardEjChart.Tag != null)
                                {
                                    chartItem.ReportName = dashboardEjChart.Tag.ToString();
                                }

                                // Data source ids and selections need a non-empty RdbDictionary
                                // and a DataEngine.
                                if (DataSourceWizardViewModel.RdbDictionary.Count != 0 &&
                                    dashboardEjChart.DataEngine != null)
                                {
                                    chartItem.DataSource = dashboardEjChart.DataEngine.DataSourceName;
                                    // DataSource_ plus the matching entry's DataSourceId.
                                    chartItem.UniqueDataSourceName = "DataSource_" + DataSourceWizardViewModel.RdbDictionary
                                                                         .FirstOrDefault(i =>
                                                                             i.Key.Equals(chartItem.DataSource)).Value
                                                                         .DataSourceId;
                                    // Filled only for more than one blended source.
                                    if (uniqueDataSourceNames != null && uniqueDataSourceNames.Count > 1)
                                    {
                                        chartItem.UniqueDataSourceNames.Clear();
                                        foreach (var item in uniqueDataSourceNames)
                                        {
                                            chartItem.UniqueDataSourceNames.Add("DataSource_" +
                                                                                DataSourceWizardViewModel
                                                                                    .RdbDictionary.FirstOrDefault(i =>
                                                                                        i.Key.Equals(item)).Value
                                                                                    .DataSourceId);
                                        }
                                    }

                                    // A null list skips this step. The report comes from the Tag
                                    // text, which must be set.
                                    if (dashboardEjChart.SelectedFilterInfo != null)
                                    {
                                        RelationalReport relationalReport =
                                            dashboardEjChart.CurrentDashboardReport.Reports[
                                                dashboardEjChart.Tag.ToString()];
                                        // Clones keep the comparison chart's selections unchanged.
                                        var selectedValues =
                                            dashboardEjChart.SelectedFilterInfo
                                                .Select<SelectedFilterValue, SelectedFilterValue>(
                                                    (i) => i.Clone() as SelectedFilterValue).ToList();
                                        // The helper receives the clones and the report, and its
                                        // result is not taken.
                                        SetStdDateFormatforCurrentCultureDateFormat(selectedValues,
                                            relationalReport);
                                        chartItem.Properties.SelectedValues.Clear();
                                        if (selectedValues != null)
                                            chartItem.SelectedFilterValues.AddRange(selectedValues);
                                    }
                                }

                                // The comparison chart item becomes the shared result.
                                Report.DashboardItem = chartItem;
                            }
                        }
                        else if (currentControl.GetType() == typeof(DashboardEjProportionChart))
                        {
                            DashboardEjProportionChart dashboardEjChart =
                                currentControl as DashboardEjProportionChart;
                            if (dashboardEjChart != null)
                            {
                                // Proportion charts take legend visibility from
                                // ShowLegendForProportionChart and data labels from ShowAdornment.
                                // The pie and doughnut coefficient and the doughnut size are also
                                // stored. Axis formats are set inside the initializer here, while
                                // the other chart branches set them afterwards.
                                var chartItem = new ProportionChartItem
                                {
                                    WidgetType = ItemType.ProportionChart,
                                    Name = dashboardEjChart.Name,
                                    Id = dashboardEjChart.Id,
                                    Version = versionInformation,
                                    Label = labelSettings,
                                    Position = isBookMark ? dashboardItemSettings : null,
                                    UniqueReportName = ItemType.ProportionChart + "_" +
                                                       dashboardEjChart.Id.ToString().Replace('-', '_'),
                                    IsMasterFilter = dashboardEjChart.IsMasterFilter,
                                    IgnoreMasterFilter = dashboardEjChart.IgnoreMasterFilter,
                                    IsSharedWidget = dashboardEjChart.IsSharedWidget,
                                    IsCrossDataSourceFilter = dashboardEjChart.IsCrossDataSourceFilter,
                                    Responsive = dashboardEjChart.IsResponsive,
                                    IsNotInCanvas =
                                        !dashboardReportParent.AddedControls.Keys.Contains(dashboardEjChart.Name),
                                    DisplayName = dashboardEjChart.DisplayName,
                                    IsLinked = dashboardEjChart.IsLinked,
                                    DashboardLinks = new DashboardLink
                                    {
                                        ReportUrlPath = dashboardEjChart.DashboardLinks.ReportUrlPath,
                                        ReportDisplayName = dashboardEjChart.DashboardLinks.ReportDisplayName,
                                        IsReportLinked = dashboardEjChart.DashboardLinks.IsReportLinked,
                                        HasErrors = dashboardEjChart.DashboardLinks.HasErrors,
                                        LinkType = dashboardEjChart.DashboardLinks.LinkType,
                                        ReportUniqueName = dashboardEjChart.DashboardLinks.ReportUniqueName
                                    },
                                    ActionSettings =
                                        new List<ActionSetting>(GetActionSettings(child)),
                                    IsControlConfigured = dashboardEjChart.IsControlConfigured,
                                    Properties = new ChartItemSettings
                                    {
                                        EnableAnimation = dashboardEjChart.EnableAnimation,
                                        HasAdornmentInfo = dashboardEjChart.HasAdornmentInfo,
                                        AllowDrilldown = dashboardEjChart.EnableDrilldown,
                                        ChartType = dashboardEjChart.ChartType.ToString(),
                                        SortType = dashboardEjChart.SortType.ToString(),
                                        SortedMeasure = dashboardEjChart.SortingMeasure != null
                                            ? dashboardEjChart.SortingMeasure.Clone() as HeaderAliasPair
                                            : null,
                                        SortedDimension = dashboardEjChart.SortingDimensionName != null
                                            ? dashboardEjChart.SortingDimensionName.Clone() as HeaderAliasPair
                                            : null,
                                        IsBasicChartType = dashboardEjChart.IsBasicChartType,
                                        IsAdornmentCustomText = dashboardEjChart.IsAdornmentCustomText,
                                        AdornmentCustomText = dashboardEjChart.AdornmentCustomText,
                                        LegendPosition = dashboardEjChart.LegendPosition.ToString(),
                                        ChartDataLabel = dashboardEjChart.PieChartLabel.ToString(),
                                        ShowAdornmentInfo = dashboardEjChart.ShowAdornment,
                                        ShowLegends = dashboardEjChart.ShowLegendForProportionChart,
                                        ShowAngleValues = dashboardEjChart.ShowLabelAngleValue,
                                        AngleValue = dashboardEjChart.LabelRotationValue,
                                        ChartVisualization = dashboardEjChart.ChartVisualization,
                                        ShowHeader = dashboardEjChart.ShowHeader,
                                        AbbreviatedString = dashboardEjChart.AbbreviatedString,
                                        SortingSelectedIndex = dashboardEjChart.SortingSelectedIndex,
                                        PieDoughnutCoefficient = dashboardEjChart.PieDoughnutCoefficient,
                                        DoughnutSize = dashboardEjChart.DoughnutSize,
                                        EnableTreeViewFilter = dashboardEjChart.EnableTreeViewFilter,
                                        PrimaryAxisFormat = dashboardEjChart.PrimaryAxisFormat,
                                        PrimaryAxisFormatProperties = dashboardEjChart.PrimaryAxisFormatProperties,
                                        SecondaryAxisFormat = dashboardEjChart.SecondaryAxisFormat,
                                        SecondaryAxisFormatProperties = dashboardEjChart.SecondaryAxisFormatProperties,
                                        DataLabelFontSettings = new WidgetFontSettings
                                        {
                                            FontSize = dashboardEjChart.DataLabelFontSize
                                        }
                                    }
                                };
                                if ((dashboardEjChart.DashboardLinks.MasterWidgetCollection.ToList().Select(i => i.Clone()))
                                            .Cast<MasterWidgetDetail>().ToList() != null)
                                    chartItem.DashboardLinks.MasterWidgetCollection.AddRange(dashboardEjChart
                                        .DashboardLinks.MasterWidgetCollection.ToList().Select(i => i.Clone())
                                        .Cast<MasterWidgetDetail>().ToList());
                                // PassingParameters are appended unchanged when present.
                                if (dashboardEjChart.DashboardLinks.PassingParameters != null)
                                    chartItem.DashboardLinks.PassingParameters.AddRange(dashboardEjChart.DashboardLinks
                                        .PassingParameters);
                                chartItem.DashboardLinks.MasterWidgetCollection.Clear();
                                // Each source detail is recreated with new binding objects.
                                foreach (MasterWidgetDetail masterWidgetCollectionItem in dashboardEjChart
                                    .DashboardLinks.MasterWidgetCollection)
                                {
                                    MasterWidgetDetail serializeMasterWidgetDetails = new MasterWidgetDetail();
                                    serializeMasterWidgetDetails.TargetControlName =
                                        masterWidgetCollectionItem.TargetControlName;
                                    List<BindingDetail> bindingDetails = new List<BindingDetail>();
                                    foreach (BindingDetail bindingDetail in masterWidgetCollectionItem.BindingDetails)
                                    {
                                        // The four strings are shared and must be non-null.
                                        bindingDetails.Add(new BindingDetail
                                        {
                                            SourceDetail = new Source
                                            {
                                                ControlName = bindingDetail.SourceDetail.ControlName.Clone().ToString(),
                                                UniqueColumnName = bindingDetail.SourceDetail.UniqueColumnName.Clone()
                                                    .ToString()
                                            },
                                            TargetDetail = new Target
                                            {
                                                UniqueColumnName = bindingDetail.TargetDetail.UniqueColumnName.Clone()
                                                    .ToString(),
                                                Caption = bindingDetail.TargetDetail.Caption.Clone().ToString()
                                            }
                                        });
                                    }

                                    // The new detail holds exactly the copied bindings.
                                    serializeMasterWidgetDetails.BindingDetails.Clear();
                                    if (bindingDetails != null)
                                        serializeMasterWidgetDetails.BindingDetails.AddRange(bindingDetails);
                                    chartItem.DashboardLinks.MasterWidgetCollection.Add(
                                        serializeMasterWidgetDetails);
                                }

                                // Sorting measures are added as the chart's own HeaderAliasPair
                                // objects.
                                chartItem.Properties.SortingMeasures.Clear();
                                if (dashboardEjChart.SortingMeasures != null)
                                {
                                    foreach (HeaderAliasPair item1 in dashboardEjChart.SortingMeasures)
                                    {
                                        chartItem.Properties.SortingMeasures.Add(item1);
                                    }
                                }

                                // In this branch only the palette switch, the custom legend flag,
                                // the custom legends and the series colors are copied after
                                // construction. Trend lines and plot axes are not copied here.
                                chartItem.Properties.UseDefaultPalette = dashboardEjChart.UseDefaultPalette;
                                chartItem.Properties.IsCustomLegend = dashboardEjChart.IsCustomLegend;
                                chartItem.Properties.CustomLegends.Clear();
                                if (dashboardEjChart.CustomLegends != null)
                                    chartItem.Properties.CustomLegends.AddRange(dashboardEjChart.CustomLegends
                                        .ToList<CustomLegend>());
                                chartItem.Properties.SeriesColorPalette.Clear();
                                if (dashboardEjChart.CustomLegends != null)
                                    chartItem.Properties.SeriesColorPalette.AddRange(dashboardEjChart.SeriesColorPalette
                                        .ToList<SeriesColor>());
                                // ReportName comes from Tag when set.
                                if (dashboardEjChart.Tag != null)
                                {
                                    chartItem.ReportName = dashboardEjChart.Tag.ToString();
                                }

                                // Data source ids and selections need a non-empty RdbDictionary
                                // and a DataEngine.
                                if (DataSourceWizardViewModel.RdbDictionary.Count != 0 &&
                                    dashboardEjChart.DataEngine != null)
                                {
                                    chartItem.DataSource = dashboardEjChart.DataEngine.DataSourceName;
                                    // DataSource_ plus the DataSourceId found under the engine's
                                    // name.
                                    chartItem.UniqueDataSourceName = "DataSource_" + DataSourceWizardViewModel.RdbDictionary
                                                                         .FirstOrDefault(i =>
                                                                             i.Key.Equals(chartItem.DataSource)).Value
                                                                         .DataSourceId;
                                    // More than one blended source fills the ordered list.
                                    if (uniqueDataSourceNames != null && uniqueDataSourceNames.Count > 1)
                                    {
                                        chartItem.UniqueDataSourceNames.Clear();
                                        foreach (var item in uniqueDataSourceNames)
                                        {
                                            chartItem.UniqueDataSourceNames.Add("DataSource_" +
                                                                                DataSourceWizardViewModel
                                                                                    .RdbDictionary.FirstOrDefault(i =>
                                                                                        i.Key.Equals(item)).Value
                                                                                    .DataSourceId);
                                        }
                                    }

                                    // A null list skips this step. The report comes from Tag.
                                    if (dashboardEjChart.SelectedFilterInfo != null)
                                    {
                                        RelationalReport relationalReport =
                                            dashboardEjChart.CurrentDashboardReport.Reports[
                                                dashboardEjChart.Tag.ToString()];
                                        // Clones shield the chart's live selections from the
                                        // conversion.
                                        var selectedValues =
                                            dashboardEjChart.SelectedFilterInfo
                                                .Select<SelectedFilterValue, SelectedFilterValue>(
                                                    (i) => i.Clone() as SelectedFilterValue).ToList();
                                        // Converts the clones through the shared chart helper,
                                        // whose result is not taken.
                                        SetStdDateFormatforCurrentCultureDateFormat(selectedValues,
                                            relationalReport);
                                        chartItem.Properties.SelectedValues.Clear();
                                        if (selectedValues != null)
                                            chartItem.SelectedFilterValues.AddRange(selectedValues);
                                    }
                                }

                                // The proportion chart item becomes the shared result.
                                Report.DashboardItem = chartItem;
                            }
                        }
                        else if (currentControl.GetType() == typeof(DashboardEjGrid))
                        {
                            DashboardEjGrid dashboardEjGrid = currentControl as DashboardEjGrid;
                            if (dashboardEjGrid != null)
                            {
                                // Grid options go into GridItemSettings. AllowFiltering comes from
                                // AllowFilter, IsFitToWidth from FitToDataColumnWidth,
                                // AllowMultipleSelection from MultipleSelection, and Height and
                                // Width from ControlHeight and ControlWidth. MeasureName comes
                                // from GridSortingMeasureName, and the sort type is saved by name.
                                var gridItem = new GridItem
                                {
                                    WidgetType = ItemType.Grid,
                                    Name = dashboardEjGrid.Name,
                                    Id = dashboardEjGrid.Id,
                                    Version = versionInformation,
                                    Label = labelSettings,
                                    Position = isBookMark ? dashboardItemSettings : null,
                                    UniqueReportName = ItemType.Grid + "_" +
                                                       dashboardEjGrid.Id.ToString().Replace('-', '_'),
                                    IsMasterFilter = dashboardEjGrid.IsMasterFilter,
                                    IgnoreMasterFilter = dashboardEjGrid.IgnoreMasterFilter,
                                    IsCrossDataSourceFilter = dashboardEjGrid.IsCrossDataSourceFilter,
                                    IsSharedWidget = dashboardEjGrid.IsSharedWidget,
                                    IsLinked = dashboardEjGrid.IsLinked,
                                    DashboardLinks = new DashboardLink
                                    {
                                        ReportUrlPath = dashboardEjGrid.DashboardLinks.ReportUrlPath,
                                        ReportDisplayName = dashboardEjGrid.DashboardLinks.ReportDisplayName,
                                        IsReportLinked = dashboardEjGrid.DashboardLinks.IsReportLinked,
                                        GridUrlType = dashboardEjGrid.DashboardLinks.GridUrlType,
                                        HasErrors = dashboardEjGrid.DashboardLinks.HasErrors,
                                        LinkType = dashboardEjGrid.DashboardLinks.LinkType,
                                        ReportUniqueName = dashboardEjGrid.DashboardLinks.ReportUniqueName
                                    },
                                    ActionSettings =
                                        new List<ActionSetting>(GetActionSettings(child)),
                                    IsNotInCanvas =
                                        !dashboardReportParent.AddedControls.Keys.Contains(dashboardEjGrid.Name),
                                    DisplayName = dashboardEjGrid.DisplayName,
                                    IsControlConfigured = dashboardEjGrid.IsControlConfigured,
                                    Properties = new GridItemSettings
                                    {
                                        AllowFiltering = dashboardEjGrid.AllowFilter,
                                        AllowSorting = dashboardEjGrid.AllowSorting,
                                        ShowRowSummary = dashboardEjGrid.ShowRowSummary,
                                        AllowPaging = dashboardEjGrid.AllowPaging,
                                        IsFitToWidth = dashboardEjGrid.FitToDataColumnWidth,
                                        AllowTextWrap = dashboardEjGrid.AllowTextWrap,
                                        AllowMultipleSelection = dashboardEjGrid.MultipleSelection,
                                        Height = dashboardEjGrid.ControlHeight,
                                        Width = dashboardEjGrid.ControlWidth,
                                        ShowHorizontalLine = dashboardEjGrid.ShowHorizontalLine,
                                        ShowVerticalLine = dashboardEjGrid.ShowVerticalLine,
                                        MeasureName = dashboardEjGrid.GridSortingMeasureName,
                                        SortType = dashboardEjGrid.SortType.ToString(),
                                        EnableTreeViewFilter = dashboardEjGrid.EnableTreeViewFilter,
                                        FitToPage = dashboardEjGrid.FitToPage
                                    }
                                };
                                // PassingParameters are appended unchanged when present.
                                if (dashboardEjGrid.DashboardLinks.PassingParameters != null)
                                    gridItem.DashboardLinks.PassingParameters.AddRange(dashboardEjGrid.DashboardLinks
                                        .PassingParameters);
                                // Column URL details are copied only for linked grids, as the same
                                // objects.
                                if (gridItem.IsLinked)
                                    foreach (GridColumnUrlDetails columnUrlDetails in dashboardEjGrid.DashboardLinks
                                        .ColumnUrlDetailsList)
                                    {
                                        gridItem.DashboardLinks.ColumnUrlDetailsList.Add(columnUrlDetails);
                                    }

                                // Grid selections have their own block, which also requires a
                                // non-null SelectedFilterInfo, and they use the grid-specific date
                                // helper.
                                if (DataSourceWizardViewModel.RdbDictionary.Count != 0 &&
                                    dashboardEjGrid.DataEngine != null && dashboardEjGrid.SelectedFilterInfo != null)
                                {
                                    // Found by Tag text, which must be set.
                                    RelationalReport relationalReport =
                                        dashboardEjGrid.CurrentDashboardReport.Reports[
                                            dashboardEjGrid.Tag.ToString()];
                                    // Cloned so the conversion does not touch the grid's own
                                    // selections.
                                    var selectedValues =
                                        dashboardEjGrid.SelectedFilterInfo
                                            .Select<SelectedFilterValue, SelectedFilterValue>(
                                                (i) => i.Clone() as SelectedFilterValue).ToList();
                                    // Grid-specific helper. Its result is not taken, so it acts on
                                    // the clones.
                                    SetStdDateFormatforCurrentCultureDateFormatForGrid(selectedValues, relationalReport);
                                    // The clones replace whatever the item held.
                                    gridItem.SelectedFilterValues.Clear();
                                    if (selectedValues != null)
                                        gridItem.SelectedFilterValues.AddRange(selectedValues);
                                }

                                // Master widget details are rebuilt from the grid's links.
                                gridItem.DashboardLinks.MasterWidgetCollection.Clear();
                                foreach (MasterWidgetDetail masterWidgetCollectionItem in dashboardEjGrid.DashboardLinks
                                    .MasterWidgetCollection)
                                {
                                    MasterWidgetDetail serializeMasterWidgetDetails = new MasterWidgetDetail();
                                    serializeMasterWidgetDetails.TargetControlName =
                                        masterWidgetCollectionItem.TargetControlName;
                                    List<BindingDetail> bindingDetails = new List<BindingDetail>();
                                    foreach (BindingDetail bindingDetail in masterWidgetCollectionItem.BindingDetails)
                                    {
                                        // New binding objects around shared, non-null strings.
                                        bindingDetails.Add(new BindingDetail
                                        {
                                            SourceDetail = new Source
                                            {
                                                ControlName = bindingDetail.SourceDetail.ControlName.Clone().ToString(),
                                                UniqueColumnName = bindingDetail.SourceDetail.UniqueColumnName.Clone()
                                                    .ToString()
                                            },
                                            TargetDetail = new Target
                                            {
                                                UniqueColumnName = bindingDetail.TargetDetail.UniqueColumnName.Clone()
                                                    .ToString(),
                                                Caption = bindingDetail.TargetDetail.Caption.Clone().ToString()
                                            }
                                        });
                                    }

                                    // The new detail holds exactly the copied bindings.
                                    serializeMasterWidgetDetails.BindingDetails.Clear();
                                    if (bindingDetails != null)
                                        serializeMasterWidgetDetails.BindingDetails.AddRange(bindingDetails);
                                    gridItem.DashboardLinks.MasterWidgetCollection.Add(
                                        serializeMasterWidgetDetails);
                                }

                                // Display names are deduplicated by UniqueColumnName, keeping the
                                // first. Two entries for Sales save only the earlier one, and each
                                // kept entry is a clone.
                                gridItem.Properties.DisplayNames.Clear();
                                foreach (ColumnDisplayName columnDisplayName in dashboardEjGrid.DisplayNames)
                                {
                                    if (
                                        !gridItem.Properties.DisplayNames.Any(i =>
                                            i.UniqueColumnName.Equals(columnDisplayName.UniqueColumnName)))
                                        gridItem.Properties.DisplayNames.Add(columnDisplayName.Clone() as
                                            ColumnDisplayName);
                                }

                                // Summary rows are appended without a Clear first, and the list is
                                // created when missing. A null or empty source adds nothing.
                                if (dashboardEjGrid.SummaryRows != null && dashboardEjGrid.SummaryRows.Count > 0)
                                {
                                    if (gridItem.Properties.SummaryRows == null)
                                        gridItem.Properties.SummaryRows = new List<SummaryRow>();
                                    foreach (SummaryRow summaryRow in dashboardEjGrid.SummaryRows)
                                    {
                                        gridItem.Properties.SummaryRows.Add(summaryRow.Clone() as SummaryRow);
                                    }
                                }

                                // Column alignments follow the same rule: one cloned entry per
                                // UniqueColumnName, and the first occurrence wins.
                                gridItem.Properties.ColumnAlignments.Clear();
                                foreach (ColumnAlignment columnAlignment in dashboardEjGrid.ColumnAlignments)
                                {
                                    if (
                                        !gridItem.Properties.ColumnAlignments.Any(i =>
                                            i.UniqueColumnName.Equals(columnAlignment.UniqueColumnName)))
                                        gridItem.Properties.ColumnAlignments.Add(columnAlignment.Clone() as
                                            ColumnAlignment);
                                }

                                // Conditional formats are saved as two parallel lists, keys and
                                // settings. When TemplateColumns enumerates Keys and Values in
                                // matching order, as Dictionary does, the key at index i belongs
                                // to the setting at index i.
                                gridItem.Properties.ConditionalFormatKeys.Clear();
                                gridItem.Properties.ConditionalFormatValues.Clear();
                                if (dashboardEjGrid.TemplateColumns != null)
                                {
                                    foreach (string key in dashboardEjGrid.TemplateColumns.Keys)
                                    {
                                        // Clone on a string returns the same instance, so the key
                                        // text is shared.
                                        string keyList = key.Clone() as string;
                                        gridItem.Properties.ConditionalFormatKeys.Add(keyList);
                                    }

                                    foreach (ConditionalFormatSettings item1 in dashboardEjGrid.TemplateColumns
                                        .Values)
                                    {
                                        // Each format setting is stored as a clone.
                                        gridItem.Properties.ConditionalFormatValues.Add(item1.Clone() as
                                            ConditionalFormatSettings);
                                    }
                                }

                                // ReportName comes from Tag when set.
                                if (dashboardEjGrid.Tag != null)
                                {
                                    gridItem.ReportName = dashboardEjGrid.Tag.ToString();
                                }

                                // Data source fields for the grid need a non-empty RdbDictionary
                                // and a DataEngine.
                                if (DataSourceWizardViewModel.RdbDictionary.Count != 0 &&
                                    dashboardEjGrid.DataEngine != null)
                                {
                                    gridItem.DataSource = dashboardEjGrid.DataEngine.DataSourceName;
                                    // DataSource_ plus the DataSourceId found under the engine's
                                    // name.
                                    gridItem.UniqueDataSourceName = "DataSource_" + DataSourceWizardViewModel.RdbDictionary
                                                                        .FirstOrDefault(i =>
                                                                            i.Key.Equals(gridItem.DataSource)).Value
                                                                        .DataSourceId;
                                    // More than one blended source fills the ordered list.
                                    if (uniqueDataSourceNames != null && uniqueDataSourceNames.Count > 1)
                                    {
                                        gridItem.UniqueDataSourceNames.Clear();
                                        foreach (var item in uniqueDataSourceNames)
                                        {
                                            // This lookup compares the key's and the item's
                                            // ToString text instead of calling Equals. It maps
                                            // each name to DataSource_ plus its DataSourceId.
                                            gridItem.UniqueDataSourceNames.Add("DataSource_" + DataSourceWizardViewModel
                                                                                   .RdbDictionary.FirstOrDefault(i =>
                                                                                       i.Key.ToString() ==
                                                                                       item.ToString()).Value
                                                                                   .DataSourceId);
                                        }
                                    }
                                }

                                // The grid item becomes the shared result.
                                Report.DashboardItem = gridItem;
                            }
                        }
                        else if (currentControl.GetType() == typeof(DashboardPivotGrid))
                        {
                            DashboardPivotGrid dashboardEjGrid = currentControl as DashboardPivotGrid;
                            if (dashboardEjGrid != null)
                            {
                                // ReportName is read from Tag in the initializer, so a pivot grid
                                // must have Tag set. Grand totals, grouping bar, frozen headers,
                                // measure sorting, state persistence and ExpandedNodeValues are
                                // stored on the item itself rather than in a Properties object.
                                var pivotGridItem = new PivotGridItem
                                {
                                    WidgetType = ItemType.PivotGrid,
                                    Name = dashboardEjGrid.Name,
                                    Id = dashboardEjGrid.Id,
                                    Version = versionInformation,
                                    Label = labelSettings,
                                    Position = isBookMark ? dashboardItemSettings : null,
                                    UniqueReportName = ItemType.PivotGrid + "_" +
                                                       dashboardEjGrid.Id.ToString().Replace('-', '_'),
                                    ReportName = dashboardEjGrid.Tag.ToString(),
                                    IsMasterFilter = dashboardEjGrid.IsMasterFilter,
                                    IsSharedWidget = dashboardEjGrid.IsSharedWidget,
                                    IsLinked = dashboardEjGrid.IsLinked,
                                    IsCrossDataSourceFilter = dashboardEjGrid.IsCrossDataSourceFilter,
                                    DashboardLinks = new DashboardLink
                                    {
                                        ReportUrlPath = dashboardEjGrid.DashboardLinks.ReportUrlPath,
                                        ReportDisplayName = dashboardEjGrid.DashboardLinks.ReportDisplayName,
                                        IsReportLinked = dashboardEjGrid.DashboardLinks.IsReportLinked,
                                        GridUrlType = dashboardEjGrid.DashboardLinks.GridUrlType,
                                        HasErrors = dashboardEjGrid.DashboardLinks.HasErrors,
                                        LinkType = dashboardEjGrid.DashboardLinks.LinkType,
                                        ReportUniqueName = dashboardEjGrid.DashboardLinks.ReportUniqueName
                                    },
                                    ActionSettings =
                                        new List<ActionSetting>(GetActionSettings(child)),
                                    IsNotInCanvas =
                                        !dashboardReportParent.AddedControls.Keys.Contains(dashboardEjGrid.Name),
                                    DisplayName = dashboardEjGrid.DisplayName,
                                    IgnoreMasterFilter = dashboardEjGrid.IgnoreMasterFilter,
                                    EnableTreeViewFilter = dashboardEjGrid.EnableTreeViewFilter,
                                    IsControlConfigured = dashboardEjGrid.IsControlConfigured,
                                    EnableColumnGrandTotal = dashboardEjGrid.EnableColumnGrandTotal,
                                    EnableRowGrandTotal = dashboardEjGrid.EnableRowGrandTotal,
                                    EnableGroupingBar = dashboardEjGrid.EnableGroupingBar,
                                    EnableFrozenHeaders = dashboardEjGrid.EnableFrozenHeaders,
                                    EnableMeasureSorting = dashboardEjGrid.EnableMeasureSorting,
                                    ExpandedNodeValues = dashboardEjGrid.ExpandedNodeValues,
                                    EnableStatePersistence = dashboardEjGrid.EnableStatePersistence
                                };
                                // PassingParameters are appended unchanged when present.
                                if (dashboardEjGrid.DashboardLinks.PassingParameters != null)
                                    pivotGridItem.DashboardLinks.PassingParameters.AddRange(dashboardEjGrid
                                        .DashboardLinks.PassingParameters);
                                // Every column URL detail is copied whether or not the pivot grid
                                // is linked, as the same objects.
                                foreach (GridColumnUrlDetails columnUrlDetails in dashboardEjGrid.DashboardLinks
                                    .ColumnUrlDetailsList)
                                {
                                    pivotGridItem.DashboardLinks.ColumnUrlDetailsList.Add(columnUrlDetails);
                                }

                                // Display names are cloned without the duplicate check the grid
                                // branch applies.
                                pivotGridItem.DisplayNames.Clear();
                                foreach (ColumnDisplayName columnDisplayName in dashboardEjGrid.DisplayNames)
                                {
                                    pivotGridItem.DisplayNames.Add(columnDisplayName.Clone() as ColumnDisplayName);
                                }

                                // A non-null selection list is always stored for pivot grids,
                                // apart from the data source block. Dates are converted only when
                                // CurrentDashboardReport is present; otherwise the clones go in as
                                // they are.
                                if (dashboardEjGrid.SelectedFilterInfo != null)
                                {
                                    pivotGridItem.SelectedFilterValues.Clear();
                                    var selectedValues =
                                        dashboardEjGrid.SelectedFilterInfo
                                            .Select<SelectedFilterValue, SelectedFilterValue>(
                                                (i) => i.Clone() as SelectedFilterValue).ToList();
                                    if (dashboardEjGrid.CurrentDashboardReport != null)
                                    {
                                        // The report is found through Tag text.
                                        RelationalReport relationalReport =
                                            dashboardEjGrid.CurrentDashboardReport.Reports[
                                                dashboardEjGrid.Tag.ToString()];
                                        SetStdDateFormatforCurrentCultureDateFormat(selectedValues,
                                            relationalReport);
                                    }

                                    if (pivotGridItem.SelectedFilterValues != null)
                                        pivotGridItem.SelectedFilterValues.AddRange(selectedValues);
                                }

                                // Master widget details are rebuilt from the pivot grid's links.
                                pivotGridItem.DashboardLinks.MasterWidgetCollection.Clear();
                                foreach (MasterWidgetDetail masterWidgetCollectionItem in dashboardEjGrid.DashboardLinks
                                    .MasterWidgetCollection)
                                {
                                    MasterWidgetDetail serializeMasterWidgetDetails = new MasterWidgetDetail();
                                    serializeMasterWidgetDetails.TargetControlName =
                                        masterWidgetCollectionItem.TargetControlName;
                                    List<BindingDetail> bindingDetails = new List<BindingDetail>();
                                    foreach (BindingDetail bindingDetail in masterWidgetCollectionItem.BindingDetails)
                                    {
                                        // New binding objects around shared, non-null strings.
                                        bindingDetails.Add(new BindingDetail
                                        {
                                            SourceDetail = new Source
                                            {
                                                ControlName = bindingDetail.SourceDetail.ControlName.Clone().ToString(),
                                                UniqueColumnName = bindingDetail.SourceDetail.UniqueColumnName.Clone()
                                                    .ToString()
                                            },
                                            TargetDetail = new Target
                                            {
                                                UniqueColumnName = bindingDetail.TargetDetail.UniqueColumnName.Clone()
                                                    .ToString(),
                                                Caption = bindingDetail.TargetDetail.Caption.Clone().ToString()
                                            }
                                        });
                                    }

                                    // The new detail holds exactly the copied bindings.
                                    serializeMasterWidgetDetails.BindingDetails.Clear();
                                    if (bindingDetails != null)
                                        serializeMasterWidgetDetails.BindingDetails.AddRange(bindingDetails);
                                    pivotGridItem.DashboardLinks.MasterWidgetCollection.Add(
                                        serializeMasterWidgetDetails);
                                }

                                // Data source fields for the pivot grid need a non-empty
                                // RdbDictionary and a DataEngine.
                                if (DataSourceWizardViewModel.RdbDictionary.Count != 0 &&
                                    dashboardEjGrid.DataEngine != null)
                                {
                                    pivotGridItem.DataSource = dashboardEjGrid.DataEngine.DataSourceName;
                                    // DataSource_ plus the DataSourceId found under the engine's
                                    // name.
                                    pivotGridItem.UniqueDataSourceName = "DataSource_" + DataSourceWizardViewModel
                                                                             .RdbDictionary.FirstOrDefault(i =>
                                                                                 i.Key.Equals(pivotGridItem.DataSource))
                                                                             .Value.DataSourceId;
                                    // More than one blended source fills the ordered list.
                                    if (uniqueDataSourceNames != null && uniqueDataSourceNames.Count > 1)
                                    {
                                        pivotGridItem.UniqueDataSourceNames.Clear();
                                        foreach (var item in uniqueDataSourceNames)
                                        {
                                            pivotGridItem.UniqueDataSourceNames.Add("DataSource_" +
                                                                                    DataSourceWizardViewModel
                                                                                        .RdbDictionary.FirstOrDefault(
                                                                                            i => i.Key.Equals(item))
                                                                                        .Value.DataSourceId);
                                        }
                                    }
                                }

                                // The pivot grid item becomes the shared result.
                                Report.DashboardItem = pivotGridItem;
                            }
                        }
                        else if (currentControl.GetType() == typeof(DashboardEjGauge))
                        {
                            DashboardEjGauge ejGauge = currentControl as DashboardEjGauge;
                            if (ejGauge != null)
                            {
                                // LabelFormat is always Custom, and RangeColor is turned into text
                                // with the invariant culture. IsCustomMin and IsCustomMax are the
                                // negated auto flags, so IsAutoMinimum true saves IsCustomMin
                                // false. CurrencyFormat keeps only the format's Name. ReportName
                                // reads Tag, which must be set.
                                var gaugeItem = new GaugeItem
                                {
                                    WidgetType = ItemType.Gauge,
                                    Name = ejGauge.Name,
                                    Id = ejGauge.Id,
                                    Version = versionInformation,
                                    Label = labelSettings,
                                    Position = isBookMark ? dashboardItemSettings : null,
                                    UniqueReportName = ItemType.Gauge + "_" +
                                                       ejGauge.Id.ToString().Replace('-', '_'),
                                    IgnoreMasterFilter = ejGauge.IgnoreMasterFilter,
                                    IsMasterFilter = ejGauge.IsMasterFilter,
                                    IsSharedWidget = ejGauge.IsSharedWidget,
                                    IsCrossDataSourceFilter = ejGauge.IsCrossDataSourceFilter,
                                    IsLinked = ejGauge.IsLinked,
                                    DashboardLinks = new DashboardLink
                                    {
                                        ReportUrlPath = ejGauge.DashboardLinks.ReportUrlPath,
                                        ReportDisplayName = ejGauge.DashboardLinks.ReportDisplayName,
                                        IsReportLinked = ejGauge.DashboardLinks.IsReportLinked,
                                        HasErrors = ejGauge.DashboardLinks.HasErrors,
                                        LinkType = ejGauge.DashboardLinks.LinkType,
                                        ReportUniqueName = ejGauge.DashboardLinks.ReportUniqueName
                                    },
                                    ActionSettings =
                                        new List<ActionSetting>(GetActionSettings(child)),
                                    IsNotInCanvas =
                                        !dashboardReportParent.AddedControls.Keys.Contains(ejGauge.Name),
                                    ReportName = ejGauge.Tag.ToString(),
                                    DisplayName = ejGauge.DisplayName,
                                    IsControlConfigured = ejGauge.IsControlConfigured,
                                    Properties = new GaugeItemSettings
                                    {
                                        RangeColor =
                                            Convert.ToString(ejGauge.RangeColor, CultureInfo.InvariantCulture),
                                        ShowLabel = ejGauge.ShowLabel,
                                        ShowCustomLabel = ejGauge.ShowCustomLabel,
                                        LabelFormat = "Custom",
                                        LabelPosition = ejGauge.LabelPosition.ToString(),
                                        ValueDirection = ejGauge.ValueDirection.ToString(),
                                        RangeStops = ejGauge.RangeStops,
                                        PercentageRangeStops = ejGauge.PercentageRangeStops,
                                        CustomLabelText = ejGauge.CustomLabelText,
                                        MultipleGaugeDesign = ejGauge.GaugeArrangement.ToString(),
                                        MultipleGaugeDesignCount = ejGauge.ArrangementCount,
                                        CustomHeaderText = ejGauge.CustomHeaderText,
                                        ShowHeaderText = ejGauge.CustomHeaderVisibility,
                                        HasGoalValue = ejGauge.HasGoalValue,
                                        HasSeriesField = ejGauge.HasSeriesField,
                                        CurrencyFormat = ejGauge.CurrencyFormat.Name,
                                        CustomRange = new GaugeCustomRange
                                        {
                                            IsCustomMin = !ejGauge.IsAutoMinimum,
                                            IsCustomMax = !ejGauge.IsAutoMaximum,
                                            Minimum = ejGauge.CustomMinimum,
                                            Maximum = ejGauge.CustomMaximum
                                        },
                                        SelectedFrameType = ejGauge.SelectedFrameType
                                    }
                                };

                                // PassingParameters are appended unchanged when present.
                                if (ejGauge.DashboardLinks.PassingParameters != null)
                                    gaugeItem.DashboardLinks.PassingParameters.AddRange(ejGauge.DashboardLinks
                                        .PassingParameters);
                                // Master widget details are rebuilt from the gauge's links.
                                gaugeItem.DashboardLinks.MasterWidgetCollection.Clear();
                                foreach (MasterWidgetDetail masterWidgetCollectionItem in ejGauge.DashboardLinks
                                    .MasterWidgetCollection)
                                {
                                    MasterWidgetDetail serializeMasterWidgetDetails = new MasterWidgetDetail();
                                    serializeMasterWidgetDetails.TargetControlName =
                                        masterWidgetCollectionItem.TargetControlName;
                                    List<BindingDetail> bindingDetails = new List<BindingDetail>();
                                    foreach (BindingDetail bindingDetail in masterWidgetCollectionItem.BindingDetails)
                                    {
                                        // New binding objects around shared, non-null strings.
                                        bindingDetails.Add(new BindingDetail
                                        {
                                            SourceDetail = new Source
                                            {
                                                ControlName = bindingDetail.SourceDetail.ControlName.Clone().ToString(),
                                                UniqueColumnName = bindingDetail.SourceDetail.UniqueColumnName.Clone()
                                                    .ToString()
                                            },
                                            TargetDetail = new Target
                                            {
                                                UniqueColumnName = bindingDetail.TargetDetail.UniqueColumnName.Clone()
                                                    .ToString(),
                                                Caption = bindingDetail.TargetDetail.Caption.Clone().ToString()
                                            }
                                        });
                                    }

                                    // The new detail holds exactly the copied bindings.
                                    serializeMasterWidgetDetails.BindingDetails.Clear();
                                    if (bindingDetails != null)
                                        serializeMasterWidgetDetails.BindingDetails.AddRange(bindingDetails);
                                    gaugeItem.DashboardLinks.MasterWidgetCollection.Add(
                                        serializeMasterWidgetDetails);
                                }

                                // FrameType is filled from GetGaugeTypeFromJS only when this is
                                // not an autosave. On autosave it keeps its default, while
                                // SelectedFrameType was copied above in every case.
                                if (!isAutoSave)
                                    gaugeItem.Properties.FrameType = ejGauge.GetGaugeTypeFromJS();
                                // Data source ids and selections for the gauge are written only
                                // with a non-empty RdbDictionary and a DataEngine.
                                if (DataSourceWizardViewModel.RdbDictionary.Count != 0 & ejGauge.DataEngine != null)
                                {
                                    gaugeItem.DataSource = ejGauge.DataEngine.DataSourceName;
                                    // DataSource_ plus the DataSourceId found under the engine's
                                    // name.
                                    gaugeItem.UniqueDataSourceName = "DataSource_" + DataSourceWizardViewModel
                                                                         .RdbDictionary.FirstOrDefault(i =>
                                                                             i.Key.Equals(gaugeItem.DataSource)).Value
                                                                         .DataSourceId;
                                    // More than one blended source fills the ordered list.
                                    if (uniqueDataSourceNames != null && uniqueDataSourceNames.Count > 1)
                                    {
                                        gaugeItem.UniqueDataSourceNames.Clear();
                                        foreach (var item in uniqueDataSourceNames)
                                        {
                                            gaugeItem.UniqueDataSourceNames.Add("DataSource_" +
                                                                                DataSourceWizardViewModel
                                                                                    .RdbDictionary.FirstOrDefault(i =>
                                                                                        i.Key.Equals(item)).Value
                                                                                    .DataSourceId);
                                        }
                                    }

                                    // Selections need a non-empty list. The report is found
                                    // through Tag.
                                    if (ejGauge.SelectedFilterInfo != null && ejGauge.SelectedFilterInfo.Count > 0)
                                    {
                                        RelationalReport relationalReport =
                                            ejGauge.CurrentDashboardReport.Reports[ejGauge.Tag.ToString()];
                                        // Cloned so the gauge's own selections stay unchanged.
                                        var selectedValues =
                                            ejGauge.SelectedFilterInfo
                                                .Select<SelectedFilterValue, SelectedFilterValue>(
                                                    (i) => i.Clone() as SelectedFilterValue).ToList();
                                        // Converts the clones with the shared helper, whose result
                                        // is not taken.
                                        SetStdDateFormatforCurrentCultureDateFormat(selectedValues,
                                            relationalReport);
                                        gaugeItem.Properties.SelectedValues.Clear();
                                        // Selections are stored only for a master-filter gauge
                                        // that has a series field. Each stored clone then gets the
                                        // gauge's Tag text as ReportName, so with Tag Report3
                                        // every saved value names Report3.
                                        if (ejGauge.IsMasterFilter && ejGauge.HasSeriesField &&
                                            ejGauge.SelectedFilterInfo != null)
                                        {
                                            gaugeItem.SelectedFilterValues.AddRange(selectedValues);
                                            gaugeItem.SelectedFilterValues.ForEach(
                                                (Action<SelectedFilterValue>)((selectedValue) =>
                                                {
                                                    selectedValue.ReportName = ejGauge.Tag.ToString();
                                                }
                                                )
                                            );
                                        }
                                    }
                                }

                                // The gauge item becomes the shared result.
                                Report.DashboardItem = gaugeItem;
                            }
                        }
                        else if (currentControl.GetType() == typeof(DashboardEjRangeNavigator))
                        {
                            DashboardEjRangeNavigator rangeNavigator = currentControl as DashboardEjRangeNavigator;
                            if (rangeNavigator != null)
                            {
                                // ReportName comes from Tag in the initializer, so Tag must be
                                // set. SeriesType and NavigatorIntervalType are saved by name, and
                                // IsLabelVisible is read from IsLableVisible.
                                var rangenavigatorItem = new RangeNavigatorItem
                                {
                                    WidgetType = ItemType.RangeNavigator,
                                    Name = rangeNavigator.Name,
                                    Id = rangeNavigator.Id,
                                    Version = versionInformation,
                                    Label = labelSettings,
                                    Position = isBookMark ? dashboardItemSettings : null,
                                    UniqueReportName = ItemType.RangeNavigator + "_" +
                                                       rangeNavigator.Id.ToString().Replace('-', '_'),
                                    ReportName = rangeNavigator.Tag.ToString(),
                                    SeriesType = rangeNavigator.SeriesType.ToString(),
                                    IsMasterFilter = rangeNavigator.IsMasterFilter,
                                    IgnoreMasterFilter = rangeNavigator.IgnoreMasterFilter,
                                    IsSharedWidget = rangeNavigator.IsSharedWidget,
                                    IsNotInCanvas =
                                        !dashboardReportParent.AddedControls.Keys.Contains(rangeNavigator.Name),
                                    NavigatorIntervalType = rangeNavigator.NavigatorIntervalType.ToString(),
                                    IsLabelVisible = rangeNavigator.IsLableVisible,
                                    IsToolTipVisible = rangeNavigator.IsToolTipVisible,
                                    DisplayName = rangeNavigator.DisplayName,
                                    IsControlConfigured = rangeNavigator.IsControlConfigured
                                };
                                // The navigator's own selection objects are appended without the
                                // Clone step and date conversion used in other branches.
                                if (rangeNavigator.SelectedFilterInfo != null)
                                    rangenavigatorItem.SelectedFilterValues.AddRange(rangeNavigator.SelectedFilterInfo);
                                // Data source fields need a non-empty RdbDictionary and a
                                // DataEngine.
                                if (DataSourceWizardViewModel.RdbDictionary.Count != 0 &&
                                    rangeNavigator.DataEngine != null)
                                {
                                    rangenavigatorItem.DataSource = rangeNavigator.DataEngine.DataSourceName;
                                    // DataSource_ plus the DataSourceId found under the engine's
                                    // name.
                                    rangenavigatorItem.UniqueDataSourceName = "DataSource_" +
                                                                              DataSourceWizardViewModel.RdbDictionary
                                                                                  .FirstOrDefault(i =>
                                                                                      i.Key.Equals(rangenavigatorItem
                                                                                          .DataSource))
                                                                                  .Value.DataSourceId;
                                    // More than one blended source fills the ordered list.
                                    if (uniqueDataSourceNames != null && uniqueDataSourceNames.Count > 1)
                                    {
                                        rangenavigatorItem.UniqueDataSourceNames.Clear();
                                        foreach (var item in uniqueDataSourceNames)
                                        {
                                            rangenavigatorItem.UniqueDataSourceNames.Add("DataSource_" +
                                                                                         DataSourceWizardViewModel
                                                                                             .RdbDictionary
                                                                                             .FirstOrDefault(i =>
                                                                                                 i.Key.Equals(item))
                                                                                             .Value.DataSourceId);
                                        }
                                    }
                                }

                                // The item is stored before the settings block that follows.
                                Report.DashboardItem = rangenavigatorItem;
                                if (rangeNavigator.DataEngine != null)
                                {
                                    // Built only when the navigator has a DataEngine, with the
                                    // master filter flag copied over.
                                    var rangeNavigatorSettings = new RangeNavigatorSettings
                                    {
                                        IsMasterFilter = rangeNavigator.IsMasterFilter
                                    };
                                    // This lookup uses the navigator's Name rather than its Tag.
                                    // FieldName takes the Caption of the first row element and
                                    // stays unset when there are none.
                                    if (rangeNavigator.CurrentDashboardReport.Reports.Count > 0 && rangeNavigator
                                            .CurrentDashboardReport.Reports[rangeNavigator.Name] != null)
                                    {
                                        RelationalReport relationalReport =
                                            rangeNavigator.CurrentDashboardReport.Reports[rangeNavigator.Name];

                                        if (relationalReport.RowElements.Count != 0)
                                            rangeNavigatorSettings.FieldName = relationalReport.RowElements[0].Caption;
                                    }
                                }
                            }
                        }
                        else if (currentControl.GetType() == typeof(DashboardImage))
                        {
                            DashboardImage dashboardImage = currentControl as DashboardImage;
                            if (dashboardImage != null)
                            {
                                // ImagePath first holds the control's source path and is replaced
                                // below by a package-relative path when a file name can be taken
                                // from it. Stretch is saved by name, and ReportName reads Tag,
                                // which must be set. The URL flag and pattern are copied as they
                                // are.
                                var imageItem = new ImageItem
                                {
                                    WidgetType = ItemType.ImageItem,
                                    Name = dashboardImage.Name,
                                    Id = dashboardImage.Id,
                                    Version = versionInformation,
                                    ImagePath = dashboardImage.Path,
                                    Label = labelSettings,
                                    Position = isBookMark ? dashboardItemSettings : null,
                                    UniqueReportName = ItemType.ImageItem + "_" +
                                                       dashboardImage.Id.ToString().Replace('-', '_'),
                                    ReportName = dashboardImage.Tag.ToString(),
                                    IgnoreMasterFilter = dashboardImage.IgnoreMasterFilter,
                                    BindDataIsChecked = dashboardImage.BindDataIsChecked,
                                    IsURL = dashboardImage.IsURL,
                                    URLPattern = dashboardImage.URLPattern,
                                    DisplayName = dashboardImage.DisplayName,
                                    IsControlConfigured = dashboardImage.IsControlConfigured,
                                    Stretch = dashboardImage.Stretch.ToString(),
                                    IsNotInCanvas =
                                        !dashboardReportParent.AddedControls.Keys.Contains(dashboardImage.Name),
                                    IsLinked = dashboardImage.IsLinked,
                                    DashboardLinks = new DashboardLink
                                    {
                                        ReportUrlPath = dashboardImage.DashboardLinks.ReportUrlPath,
                                        ReportDisplayName = dashboardImage.DashboardLinks.ReportDisplayName,
                                        IsReportLinked = dashboardImage.DashboardLinks.IsReportLinked,
                                        HasErrors = dashboardImage.DashboardLinks.HasErrors,
                                        LinkType = dashboardImage.DashboardLinks.LinkType,
                                        ReportUniqueName = dashboardImage.DashboardLinks.ReportUniqueName
                                    },
                                };
                                // PassingParameters are appended unchanged when present.
                                if (dashboardImage.DashboardLinks.PassingParameters != null)
                                    imageItem.DashboardLinks.PassingParameters.AddRange(dashboardImage.DashboardLinks
                                        .PassingParameters);
                                // Master widget details are rebuilt from the image's links.
                                imageItem.DashboardLinks.MasterWidgetCollection.Clear();
                                foreach (MasterWidgetDetail masterWidgetCollectionItem in dashboardImage
                                    .DashboardLinks.MasterWidgetCollection)
                                {
                                    MasterWidgetDetail serializeMasterWidgetDetails = new MasterWidgetDetail();
                                    serializeMasterWidgetDetails.TargetControlName =
                                        masterWidgetCollectionItem.TargetControlName;
                                    List<BindingDetail> bindingDetails = new List<BindingDetail>();
                                    foreach (BindingDetail bindingDetail in masterWidgetCollectionItem.BindingDetails)
                                    {
                                        // New binding objects around shared, non-null strings.
                                        bindingDetails.Add(new BindingDetail
                                        {
                                            SourceDetail = new Source
                                            {
                                                ControlName = bindingDetail.SourceDetail.ControlName.Clone().ToString(),
                                                UniqueColumnName = bindingDetail.SourceDetail.UniqueColumnName.Clone()
                                                    .ToString()
                                            },
                                            TargetDetail = new Target
                                            {
                                                UniqueColumnName = bindingDetail.TargetDetail.UniqueColumnName.Clone()
                                                    .ToString(),
                                                Caption = bindingDetail.TargetDetail.Caption.Clone().ToString()
                                            }
                                        });
                                    }

                                    // The new detail holds exactly the copied bindings.
                                    serializeMasterWidgetDetails.BindingDetails.Clear();
                                    if (bindingDetails != null)
                                        serializeMasterWidgetDetails.BindingDetails.AddRange(bindingDetails);
                                    imageItem.DashboardLinks.MasterWidgetCollection.Add(
                                        serializeMasterWidgetDetails);
                                }

                                // The same per-instance Resources\Image folder that was created
                                // near the top for image widgets.
                                var ImageFilePath = Environment.GetFolderPath(
                                                        Environment.SpecialFolder.ApplicationData) +
                                                    FileAndDirectoryConstants.SyncfusionDashboard + "App_" +
                                                    mainWindow.InstanceGuid + "\\Resources\\Image\\";
                                // The file name is the text after the last backslash:
                                // folder\logo.png gives logo.png, and a path without backslashes
                                // is used whole. An empty Path gives an empty name, which skips
                                // the copy and both path fields.
                                var srcImageName = dashboardImage.Path.Split(new char[] {'\\'}).Last<string>();
                                if (!string.IsNullOrEmpty(srcImageName))
                                {
                                    // A missing source file is not copied, but ImagePath and
                                    // ImageName are still set.
                                    if (File.Exists(dashboardImage.Path))
                                    {
                                        // Overwrites a file of the same name already in the
                                        // folder.
                                        File.Copy(dashboardImage.Path,
                                            ImageFilePath + srcImageName,
                                            true);
                                    }

                                    // Example: logo.png is recorded as Image\logo.png, relative to
                                    // the Resources folder.
                                    imageItem.ImagePath = "Image\\" + srcImageName;
                                    imageItem.ImageName = srcImageName;
                                }

                                // Set to true even when no file name was found.
                                imageItem.IsInPackage = true;
                                // Stored before the data source fields are filled. The stored item
                                // is this same object, so the assignments below still show up on
                                // Report.DashboardItem.
                                Report.DashboardItem = imageItem;
                                // code to save data connection changes for image control 
                                if (DataSourceWizardViewModel.RdbDictionary.Count != 0 &&
                                    dashboardImage.DataEngine != null && dashboardImage.BindDataIsChecked)
                                {
                                    // Filled only for images bound to data, when BindDataIsChecked
                                    // is set. The engine's name is the RdbDictionary key.
                                    imageItem.DataSource = dashboardImage.DataEngine.DataSourceName;
                                    // DataSource_ plus the DataSourceId found under that name.
                                    imageItem.UniqueDataSourceName = "DataSource_" + DataSourceWizardViewModel
                                                                         .RdbDictionary.FirstOrDefault(i =>
                                                                             i.Key.Equals(imageItem.DataSource)).Value
                                                                         .DataSourceId;
                                    // More than one blended source fills the ordered list.
                                    if (uniqueDataSourceNames != null && uniqueDataSourceNames.Count > 1)
                                    {
                                        imageItem.UniqueDataSourceNames.Clear();
                                        foreach (var item in uniqueDataSourceNames)
                                        {
                                            imageItem.UniqueDataSourceNames.Add("DataSource_" +
                                                                                DataSourceWizardViewModel
                                                                                    .RdbDictionary.FirstOrDefault(i =>
                                                                                        i.Key.Equals(item)).Value
                                                                                    .DataSourceId);
                                        }
                                    }
                                }
                            }
                        }
                        else if (currentControl.GetType() == typeof(DashboardEjTreeMap))
                        {
                            DashboardEjTreeMap dashboardEjTreeMap = currentControl as DashboardEjTreeMap;
                            if (dashboardEjTreeMap != null)
                            {
                                // The initializer sets flags and links only. Properties is created
                                // separately below.
                                var treeMapItem = new TreeMapItem
                                {
                                    WidgetType = ItemType.TreeMap,
                                    Name = dashboardEjTreeMap.Name,
                                    Id = dashboardEjTreeMap.Id,
                                    Version = versionInformation,
                                    Label = labelSettings,
                                    Position = isBookMark ? dashboardItemSettings : null,
                                    UniqueReportName = ItemType.TreeMap + "_" +
                                                       dashboardEjTreeMap.Id.ToString().Replace('-', '_'),
                                    IsMasterFilter = dashboardEjTreeMap.IsMasterFilter,
                                    IgnoreMasterFilter = dashboardEjTreeMap.IgnoreMasterFilter,
                                    IsSharedWidget = dashboardEjTreeMap.IsSharedWidget,
                                    IsCrossDataSourceFilter = dashboardEjTreeMap.IsCrossDataSourceFilter,
                                    IsNotInCanvas =
                                        !dashboardReportParent.AddedControls.Keys.Contains(dashboardEjTreeMap.Name),
                                    Responsive = dashboardEjTreeMap.IsResponsive,
                                    DisplayName = dashboardEjTreeMap.DisplayName,
                                    IsControlConfigured = dashboardEjTreeMap.IsControlConfigured,
                                    IsLinked = dashboardEjTreeMap.IsLinked,
                                    DashboardLinks = new DashboardLink
                                    {
                                        ReportUrlPath = dashboardEjTreeMap.DashboardLinks.ReportUrlPath,
                                        ReportDisplayName = dashboardEjTreeMap.DashboardLinks.ReportDisplayName,
                                        IsReportLinked = dashboardEjTreeMap.DashboardLinks.IsReportLinked,
                                        HasErrors = dashboardEjTreeMap.DashboardLinks.HasErrors,
                                        LinkType = dashboardEjTreeMap.DashboardLinks.LinkType,
                                        ReportUniqueName = dashboardEjTreeMap.DashboardLinks.ReportUniqueName
                                    },
                                    ActionSettings =
                                        new List<ActionSetting>(GetActionSettings(child))
                                };
                                // PassingParameters are appended unchanged when present.
                                if (dashboardEjTreeMap.DashboardLinks.PassingParameters != null)
                                    treeMapItem.DashboardLinks.PassingParameters.AddRange(dashboardEjTreeMap
                                        .DashboardLinks
                                        .PassingParameters);
                                // Master widget details are rebuilt from the tree map's links.
                                treeMapItem.DashboardLinks.MasterWidgetCollection.Clear();
                                foreach (MasterWidgetDetail masterWidgetCollectionItem in dashboardEjTreeMap
                                    .DashboardLinks.MasterWidgetCollection)
                                {
                                    MasterWidgetDetail serializeMasterWidgetDetails = new MasterWidgetDetail();
                                    serializeMasterWidgetDetails.TargetControlName =
                                        masterWidgetCollectionItem.TargetControlName;
                                    List<BindingDetail> bindingDetails = new List<BindingDetail>();
                                    foreach (BindingDetail bindingDetail in masterWidgetCollectionItem.BindingDetails)
                                    {
                                        // New binding objects around shared, non-null strings.
                                        bindingDetails.Add(new BindingDetail
                                        {
                                            SourceDetail = new Source
                                            {
                                                ControlName = bindingDetail.SourceDetail.ControlName.Clone().ToString(),
                                                UniqueColumnName = bindingDetail.SourceDetail.UniqueColumnName.Clone()
                                                    .ToString()
                                            },
                                            TargetDetail = new Target
                                            {
                                                UniqueColumnName = bindingDetail.TargetDetail.UniqueColumnName.Clone()
                                                    .ToString(),
                                                Caption = bindingDetail.TargetDetail.Caption.Clone().ToString()
                                            }
                                        });
                                    }

                                    // The new detail holds exactly the copied bindings.
                                    serializeMasterWidgetDetails.BindingDetails.Clear();
                                    if (bindingDetails != null)
                                        serializeMasterWidgetDetails.BindingDetails.AddRange(bindingDetails);
                                    treeMapItem.DashboardLinks.MasterWidgetCollection.Add(
                                        serializeMasterWidgetDetails);
                                }

                                // Exactly one color scheme is saved: with IsCustomRange the min,
                                // mid and max colors, otherwise SaturatedColor, each as text or
                                // null. IsCustomRange itself is written only when true and keeps
                                // its default otherwise.
                                treeMapItem.Properties = new TreeMapItemSettings();
                                if (dashboardEjTreeMap.IsCustomRange)
                                {
                                    treeMapItem.Properties.IsCustomRange = dashboardEjTreeMap.IsCustomRange;
                                    treeMapItem.Properties.MinColor = dashboardEjTreeMap.MinColor != null
                                        ? dashboardEjTreeMap.MinColor.ToString()
                                        : null;
                                    treeMapItem.Properties.MidColor = dashboardEjTreeMap.MidColor != null
                                        ? dashboardEjTreeMap.MidColor.ToString()
                                        : null;
                                    treeMapItem.Properties.MaxColor = dashboardEjTreeMap.MaxColor != null
                                        ? dashboardEjTreeMap.MaxColor.ToString()
                                        : null;
                                }
                                else
                                    treeMapItem.Properties.SaturatedColor = dashboardEjTreeMap.SaturatedColor != null
                                        ? dashboardEjTreeMap.SaturatedColor.ToString()
                                        : null;
                                // Drilldown, legend and load-on-demand switches are copied as
                                // flags.
                                treeMapItem.Properties.AllowDrilldown = dashboardEjTreeMap.EnableDrilldown;
                                treeMapItem.Properties.ShowLegend = dashboardEjTreeMap.ShowLegend;
                                treeMapItem.Properties.LoadOnDemand = dashboardEjTreeMap.LoadOnDemand;
                                treeMapItem.Properties.SelectedValues.Clear();
                                // Selections need a non-empty list and a CurrentDashboardReport,
                                // through which the report is found by Tag.
                                if (dashboardEjTreeMap.SelectedFilterInfo != null &&
                                    dashboardEjTreeMap.SelectedFilterInfo.Count > 0 &&
                                    dashboardEjTreeMap.CurrentDashboardReport != null)
                                {
                                    RelationalReport relationalReport =
                                        dashboardEjTreeMap.CurrentDashboardReport.Reports[
                                            dashboardEjTreeMap.Tag.ToString()];
                                    // Cloned so the tree map's own selections stay unchanged.
                                    var selectedValues =
                                        dashboardEjTreeMap.SelectedFilterInfo.Select<SelectedFilterValue,
                                                SelectedFilterValue>((i) => i.Clone() as SelectedFilterValue)
                                            .ToList();
                                    // Converts the clones with the shared helper, whose result is
                                    // not taken.
                                    SetStdDateFormatforCurrentCultureDateFormat(selectedValues, relationalReport);
                                    if (treeMapItem.SelectedFilterValues != null)
                                        treeMapItem.SelectedFilterValues.AddRange(selectedValues);
                                }

                                // Legend and label positions are saved by name.
                                treeMapItem.Properties.LegendPosition = dashboardEjTreeMap.LegendPosition.ToString();
                                treeMapItem.Properties.LabelPosition = dashboardEjTreeMap.LabelPosition.ToString();
                                treeMapItem.Properties.EnableTreeViewFilter = dashboardEjTreeMap.EnableTreeViewFilter;
                                // ReportName comes from Tag when set.
                                if (dashboardEjTreeMap.Tag != null)
                                {
                                    treeMapItem.ReportName = dashboardEjTreeMap.Tag.ToString();
                                }

                                // Data source fields need a non-empty RdbDictionary and a
                                // DataEngine.
                                if (DataSourceWizardViewModel.RdbDictionary.Count != 0 &&
                                    dashboardEjTreeMap.DataEngine != null)
                                {
                                    treeMapItem.DataSource = dashboardEjTreeMap.DataEngine.DataSourceName;
                                    // DataSource_ plus the DataSourceId found under the engine's
                                    // name.
                                    treeMapItem.UniqueDataSourceName = "DataSource_" + DataSourceWizardViewModel.RdbDictionary
                                                                           .FirstOrDefault(i =>
                                                                               i.Key.Equals(treeMapItem.DataSource))
                                                                           .Value.DataSourceId;
                                    // More than one blended source fills the ordered list.
                                    if (uniqueDataSourceNames != null && uniqueDataSourceNames.Count > 1)
                                    {
                                        treeMapItem.UniqueDataSourceNames.Clear();
                                        foreach (var item in uniqueDataSourceNames)
                                        {
                                            treeMapItem.UniqueDataSourceNames.Add("DataSource_" + DataSourceWizardViewModel
                                                                                      .RdbDictionary.FirstOrDefault(
                                                                                          i => i.Key.Equals(item))
                                                                                      .Value.DataSourceId);
                                        }
                                    }
                                }

                                // The tree map item becomes the shared result.
                                Report.DashboardItem = treeMapItem;
                            }
                        }
                        else if (currentControl.GetType() == typeof(DashboardEjCard))
                        {
                            DashboardEjCard dashboardEjCard = currentControl as DashboardEjCard;
                            if (dashboardEjCard != null)
                            {
                                // ReportName reads Tag, which must be set. The card keeps its
                                // link, action and filter flags here and its display options in
                                // Properties below.
                                var cardItem = new CardItem
                                {
                                    WidgetType = ItemType.Card,
                                    Name = dashboardEjCard.Name,
                                    Id = dashboardEjCard.Id,
                                    Version = versionInformation,
                                    Label = labelSettings,
                                    Position = isBookMark ? dashboardItemSettings : null,
                                    UniqueReportName = ItemType.Card + "_" +
                                                       dashboardEjCard.Id.ToString().Replace('-', '_'),
                                    ReportName = dashboardEjCard.Tag.ToString(),
                                    IsMasterFilter = dashboardEjCard.IsMasterFilter,
                                    IgnoreMasterFilter = dashboardEjCard.IgnoreMasterFilter,
                                    IsSharedWidget = dashboardEjCard.IsSharedWidget,
                                    IsLinked = dashboardEjCard.IsLinked,
                                    DashboardLinks = new DashboardLink
                                    {
                                        ReportUrlPath = dashboardEjCard.DashboardLinks.ReportUrlPath,
                                        ReportDisplayName = dashboardEjCard.DashboardLinks.ReportDisplayName,
                                        IsReportLinked = dashboardEjCard.DashboardLinks.IsReportLinked,
                                        HasErrors = dashboardEjCard.DashboardLinks.HasErrors,
                                        LinkType = dashboardEjCard.DashboardLinks.LinkType,
                                        ReportUniqueName = dashboardEjCard.DashboardLinks.ReportUniqueName
                                    },
                                    ActionSettings =
                                        new List<ActionSetting>(GetActionSettings(child)),
                                    IsCrossDataSourceFilter = dashboardEjCard.IsCrossDataSourceFilter,
                                    IsNotInCanvas =
                                        !dashboardReportParent.AddedControls.Keys.Contains(dashboardEjCard.Name),
                                    DisplayName = dashboardEjCard.DisplayName,
                                    IsControlConfigured = dashboardEjCard.IsControlConfigured
                                };
                                // PassingParameters are appended unchanged when present.
                                if (dashboardEjCard.DashboardLinks.PassingParameters != null)
                                    cardItem.DashboardLinks.PassingParameters.AddRange(dashboardEjCard.DashboardLinks
                                        .PassingParameters);
                                // Master widget details are rebuilt from the card's links.
                                cardItem.DashboardLinks.MasterWidgetCollection.Clear();
                                foreach (MasterWidgetDetail masterWidgetCollectionItem in dashboardEjCard.DashboardLinks
                                    .MasterWidgetCollection)
                                {
                                    MasterWidgetDetail serializeMasterWidgetDetails = new MasterWidgetDetail();
                                    serializeMasterWidgetDetails.TargetControlName =
                                        masterWidgetCollectionItem.TargetControlName;
                                    List<BindingDetail> bindingDetails = new List<BindingDetail>();
                                    foreach (BindingDetail bindingDetail in masterWidgetCollectionItem.BindingDetails)
                                    {
                                        // New binding objects around shared, non-null strings.
                                        bindingDetails.Add(new BindingDetail
                                        {
                                            SourceDetail = new Source
                                            {
                                                ControlName = bindingDetail.SourceDetail.ControlName.Clone().ToString(),
                                                UniqueColumnName = bindingDetail.SourceDetail.UniqueColumnName.Clone()
                                                    .ToString()
                                            },
                                            TargetDetail = new Target
                                            {
                                                UniqueColumnName = bindingDetail.TargetDetail.UniqueColumnName.Clone()
                                                    .ToString(),
                                                Caption = bindingDetail.TargetDetail.Caption.Clone().ToString()
                                            }
                                        });
                                    }

                                    // The new detail holds exactly the copied bindings.
                                    serializeMasterWidgetDetails.BindingDetails.Clear();
                                    if (bindingDetails != null)
                                        serializeMasterWidgetDetails.BindingDetails.AddRange(bindingDetails);
                                    cardItem.DashboardLinks.MasterWidgetCollection.Add(
                                        serializeMasterWidgetDetails);
                                }

                                // Header, subtitle and actual value colors drop the two characters
                                // after the first, which turns #AARRGGBB text into #RRGGBB:
                                // #FF336699 becomes #336699. Their text must be at least three
                                // characters long for Remove. VariationValueForeground is stored
                                // unchanged.
                                cardItem.Properties = new CardItemSettings
                                {
                                    HeaderText = dashboardEjCard.CustomHeaderText,
                                    ShowCustomHeader = dashboardEjCard.CustomHeaderVisibility,
                                    HeaderTextFontSize = dashboardEjCard.HeaderFontSize,
                                    HeaderForeground = dashboardEjCard.HeaderForeground.ToString().Remove(1, 2),
                                    SubtitleText = dashboardEjCard.SubtitleText,
                                    SubtitleTextFontSize = dashboardEjCard.SubtitleFontSize,
                                    SubtitleForeground = dashboardEjCard.SubtitleForeground.ToString().Remove(1, 2),
                                    ShowSubtitle = dashboardEjCard.SubtitleVisibility,
                                    VariationType = dashboardEjCard.VariationType,
                                    ActualValueTextFontSize = dashboardEjCard.ActualValueFontSize,
                                    ActualValueForeground =
                                        dashboardEjCard.ActualValueForeground.ToString().Remove(1, 2),
                                    ArrangementType = dashboardEjCard.CardArrangement.ToString(),
                                    CardArrangementCount = dashboardEjCard.ArrangementCount,
                                    ShowIndicatorOnly = dashboardEjCard.ShowIndicatorOnly,
                                    VariationTextFontSize = dashboardEjCard.VariationValueFontSize,
                                    VariationValueForeground = dashboardEjCard.VariationValueForeground,
                                    ActualValueTextAlignment = dashboardEjCard.ActualValueAlignment,
                                    HeaderTextAlignment = dashboardEjCard.HeaderPosition,
                                    HigherValueGood = dashboardEjCard.HighIsGood,
                                    ShowHeader = dashboardEjCard.ShowHeader,
                                    TargetValuePrefix = dashboardEjCard.TargetValuePrefix,
                                    ActualValuePrefix = dashboardEjCard.ActualValuePrefix,
                                    TargetValueType = dashboardEjCard.SecondaryValueType,
                                    IsUserSet = dashboardEjCard.IsUserSet,
                                    IsCustomRange = dashboardEjCard.IsCustomRange,
                                    IsApplied = dashboardEjCard.IsApplied,
                                    CustomRangeSettings = dashboardEjCard.CustomRangeSettings,
                                    ShowActualValue = dashboardEjCard.ActualValueVisibility,
                                    ShowPrimaryValue = dashboardEjCard.PrimaryValueVisibility,
                                    ShowSecondaryValue = dashboardEjCard.SecondaryValueVisibility,
                                    ShowIndicator = dashboardEjCard.IndicatorVisibility,
                                    EnableCompactView = dashboardEjCard.EnableCompactView,
                                    SecondaryValueAlignment = dashboardEjCard.SecondaryValueAlignment,
                                    PrimaryValueAlignment = dashboardEjCard.PrimaryValueAlignment,
                                    AdditionalValueAlignment = dashboardEjCard.AdditionalValueAlignment,
                                    UniformFontSize = dashboardEjCard.IsUniformFontSize
                                };

                                // The null-conditional operator leaves a missing sparkline color
                                // as null instead of calling Remove. Colors that are present lose
                                // their alpha digits as above.
                                var sparklineSettings = new SparklineSettings
                                {
                                    LowValueColor = dashboardEjCard.SparklineLowValueColor?.ToString().Remove(1, 2),
                                    HighValueColor = dashboardEjCard.SparklineHighValueColor?.ToString().Remove(1, 2),
                                    Type = dashboardEjCard.SparklineType.ToString(),
                                    ShowMarker = dashboardEjCard.ShowMarker,
                                    Opacity = dashboardEjCard.SparklineOpacity
                                };
                                // Attached to Properties after construction.
                                cardItem.Properties.SparklineSettings = sparklineSettings;

                                // Background settings are copied field by field only when the card
                                // has them. Otherwise CardBGProperties is left at its default.
                                if (dashboardEjCard.CardBGProperties != null)
                                {
                                    cardItem.Properties.CardBGProperties = new CardItemsSettings
                                    {
                                        PropertyType = dashboardEjCard.CardBGProperties.PropertyType,
                                        ImageSource = dashboardEjCard.CardBGProperties.ImageSource,
                                        Opacity = dashboardEjCard.CardBGProperties.Opacity
                                    };
                                }

                                //If Custom Range is On, then we need to save the selected icons to resource folder.
                                if (cardItem.Properties.IsCustomRange)
                                {
                                    // Icon destination: Resources\Image under the per-instance
                                    // folder, with InstanceGuid read from
                                    // Application.Current.MainWindow.
                                    var iconsPath = Environment.GetFolderPath(
                                                        Environment.SpecialFolder.ApplicationData) +
                                                    FileAndDirectoryConstants.SyncfusionDashboard + "App_" +
                                                    ((MainWindow) Application.Current.MainWindow).InstanceGuid + "\\" +
                                                    "Resources\\Image\\";

                                    // Created on demand, since File.Copy below needs the folder to
                                    // exist.
                                    if (!Directory.Exists(iconsPath))
                                    {
                                        Directory.CreateDirectory(iconsPath);
                                    }

                                    // Icon source: the Images folder under the same App_ plus
                                    // InstanceGuid root, read through the mainWindow field.
                                    var localImagesFolder = Environment.GetFolderPath(
                                        Environment.SpecialFolder
                                            .ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard + "App_" +
                                                            mainWindow.InstanceGuid + "\\" + "Images\\";
                                    // Walks every range setting. Only checked ones that name an
                                    // icon are processed.
                                    foreach (CardRangeSettings rangeSetting in cardItem.Properties.CustomRangeSettings
                                        .CardRangeSettings)
                                    {
                                        if (rangeSetting.IsChecked && rangeSetting.RangeIcon != null)
                                        {
                                            // An icon found in the local Images folder is copied
                                            // and overwrites any earlier copy. One not found has
                                            // its RangeIcon cleared to an empty string, so the
                                            // saved range names no file outside the package.
                                            if (File.Exists(System.IO.Path.Combine(localImagesFolder,
                                                rangeSetting.RangeIcon)))
                                                File.Copy(System.IO.Path.Combine(localImagesFolder,
                                                        rangeSetting.RangeIcon),
                                                    System.IO.Path.Combine(iconsPath, rangeSetting.RangeIcon), true);
                                            else
                                                rangeSetting.RangeIcon = "";
                                        }
                                    }
                                }

                                // Data source ids and selections for the card need a non-empty
                                // RdbDictionary and a DataEngine.
                                if (DataSourceWizardViewModel.RdbDictionary.Count != 0 && dashboardEjCard.DataEngine != null)
                                {
                                    cardItem.DataSource = dashboardEjCard.DataEngine.DataSourceName;
                                    // DataSource_ plus the DataSourceId found under the engine's
                                    // name.
                                    cardItem.UniqueDataSourceName = "DataSource_" + DataSourceWizardViewModel.RdbDictionary
                                                                        .FirstOrDefault(i =>
                                                                            i.Key.Equals(cardItem.DataSource)).Value
                                                                        .DataSourceId;
                                    if (uniqueDataSourceNames != null && uniqueDataSourceNames != null &&
                                        uniqueDataSourceNames.Count > 1)
                                    {
                                        cardItem.UniqueDataSourceNames.Clear();
                                        foreach (var item in uniqueDataSourceNames)
                                        {
                                            cardItem.UniqueDataSourceNames.Add("DataSource_" + DataSourceWizardViewModel
                                                                                   .RdbDictionary.FirstOrDefault(i =>
                                                                                       i.Key.Equals(item)).Value
                                                                                   .DataSourceId);
                                        }
                                    }

                                    // Selections need a non-empty list. The report is found
                                    // through Tag.
                                    if (dashboardEjCard.SelectedFilterInfo != null &&
                                        dashboardEjCard.SelectedFilterInfo.Count > 0)
                                    {
                                        RelationalReport relationalReport =
                                            dashboardEjCard.CurrentDashboardReport.Reports[
                                                dashboardEjCard.Tag.ToString()];
                                        // Cloned so the card's own selections stay unchanged.
                                        var selectedValues =
                                            dashboardEjCard.SelectedFilterInfo
                                                .Select<SelectedFilterValue, SelectedFilterValue>(
                                                    (i) => i.Clone() as SelectedFilterValue).ToList();
                                        // Converts the clones with the shared helper, whose result
                                        // is not taken.
                                        SetStdDateFormatforCurrentCultureDateFormat(selectedValues,
                                            relationalReport);
                                        cardItem.Properties.SelectedValues.Clear();
                                        if (selectedValues != null)
                                            cardItem.SelectedFilterValues.AddRange(selectedValues);
                                    }
                                }

                                // The card item becomes the shared result.
                                Report.DashboardItem = cardItem;
                            }
                        }
                        else if (currentControl.GetType() == typeof(DashboardLabel))
                        {
                            DashboardLabel label = currentControl as DashboardLabel;
                            if (label != null)
                            {
                                // FormatText holds the label's Document as turned into text by
                                // SerializeLabelText. A label item carries no data source, links
                                // or selections, only title, highlight and alignment settings.
                                var labelItem = new LabelItem
                                {
                                    WidgetType = ItemType.LabelTextBlock,
                                    Name = label.Name,
                                    Id = label.Id,
                                    Version = versionInformation,
                                    Label = labelSettings,
                                    Position = isBookMark ? dashboardItemSettings : null,
                                    UniqueReportName = ItemType.LabelTextBlock + "_" +
                                                       label.Id.ToString().Replace('-', '_'),
                                    FormatText = SerializeLabelText(label.Document),
                                    DisplayName = label.DisplayName,
                                    IsControlConfigured = label.IsControlConfigured,
                                    IsTitle = label.IsTitle,
                                    IsNotInCanvas = !dashboardReportParent.AddedControls.Keys.Contains(label.Name),
                                    HighlightedColor = label.HighlightColor,
                                    VerticalTextAlignment = label.VerticalTextAlignment,
                                    IgnoreMasterFilter = label.IgnoreMasterFilter
                                };
                                // Labels may have no Tag, in which case ReportName stays unset.
                                if (label.Tag != null)
                                    labelItem.ReportName = label.Tag.ToString();
                                // The label item becomes the shared result.
                                Report.DashboardItem = labelItem;

                            }
                        }
                    }
                }
                // Looked up in the designer's current report by the widget's Name. This runs after
                // the item is stored and is reached only for dashboards with a design panel.
                var relationalReport1 =
                    selectedDesigner.CurrentDashboardReport.Reports.FirstOrDefault(i => i.ReportName.Equals(widget.Name));
                // When a report is found, WrapReports receives it with the publish, bookmark and
                // server-list arguments. With no match, only the item is produced.
                if (relationalReport1 != null)
                    WrapReports(relationalReport1, fromPublish, isBookMark, publishServerModel);
            }
        }
    }
}
