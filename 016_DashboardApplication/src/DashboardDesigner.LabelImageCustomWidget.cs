/*
 * Places labels, images and custom widgets on the dashboard designer, and returns the next free
 * widget name. Each add method first settles a name: the old name, then the caller's name, else a
 * generated one. It then builds or reuses a control and registers it in CurrentDashboardReport
 * (AddControlCanvas for canvas use, AddControl otherwise). Next it finds or creates a
 * ContainerItem, re-sorts MainWindow.TotalControls by display name and binds DisplayName and
 * IsControlConfigured two-way to that item. Images and custom widgets are wrapped by
 * GetDashboardContainer, switch on ControlOrigin and share the _addedControlNames and
 * isInControlCopyPaste fields. The CODE_ANALYSIS symbol keeps the SuppressMessage attribute below
 * in the build, since that attribute is conditional on it.
 */
#define CODE_ANALYSIS
#pragma warning disable 0028


namespace DashboardApplication
{
    using DashboardApplication.CustomControls;
    using DashboardApplication.DesignLayout;
    using DashboardApplication.Modules.Controls;
    using Syncfusion.Dashboard.Base;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Filter;
    using Syncfusion.Dashboard.Base.Report;
    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.Dashboard.Json.Base;
    using Syncfusion.Dashboard.Serialization;
    using Syncfusion.DashboardDesigner.Security;
    using System;
    using Newtonsoft.Json;
    using System.Data;
    using System.Linq;
    using System.ServiceModel;
    using System.Web;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Media;
    using System.Windows.Controls.Primitives;

    /// <summary>
    /// Describes class that inherits UserControl
    /// </summary>
    public partial class DashboardDesigner : UserControl, IDisposable
    {
        #region Method

        /// <summary>
        /// Method to add the label to the designer canvas.
        /// </summary>
        /// <param name="tileInformation">Information of the series tile row and column.</param>
        /// <param name="controlName">Control name of the label.</param>
        /// <param name="oldName">Old name of the label.</param>
        /// <param name="displayName">Display name of the label.</param>
        /// <param name="id">Unique id of the label.</param>
        /// <param name="rowSpan">Row span of the label to be set.</param>
        /// <param name="columnSpan">Column span of the label to be set.</param>
        /// <param name="clonedElement">Copied label control.</param>
        /// <param name="isNotInCanvas">Boolean value to return whether the label is added in canvas or not.</param>
        /// <returns>Returns the companent container.</returns>
        public FrameworkElement AddLabel(TileInformation tileInformation, string controlName, string oldName, string displayName, Guid id, int rowSpan, int columnSpan, FrameworkElement clonedElement, bool isNotInCanvas)
        {
            // The name is chosen in strict order: a non-empty oldName wins, then a non-empty
            // controlName, and only when both are empty is a name generated for the Label type.
            // For example, oldName "" with controlName "Title" gives "Title", and oldName "Label3"
            // gives "Label3" whatever controlName holds.
            string labelName = string.IsNullOrEmpty(oldName) ? (string.IsNullOrEmpty(controlName) ? this.GetDashboardItemName(ControlTypeConstants.Label) : controlName) : oldName;
            if (!string.IsNullOrEmpty(oldName))
            {
                // Only an old name is recorded again in the name registry, so a restored label
                // keeps a name that later generated names will not reuse; a caller-supplied
                // controlName is not recorded here.
                AddDashboardItemName(oldName);
            }

            // A copy starts from a clone of the given element, so the source label keeps its own
            // state; with no element a fresh label is created.
            DashboardLabel label = clonedElement == null ? new DashboardLabel() : (clonedElement as DashboardLabel).Clone() as DashboardLabel;

            label.Name = labelName;
            label.Tag = labelName;
            // An empty Guid means no id was supplied and a new one is made; any other id is kept,
            // so a restored label keeps its identity.
            label.Id = id != System.Guid.Empty ? id : System.Guid.NewGuid();
            // Every label built here gets a half-unit border whose colour is parsed from an ARGB
            // hex string by ColorConverter and wrapped in a SolidColorBrush.
            label.BorderThickness = new System.Windows.Thickness(0.5);
            label.BorderBrush = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FFB7B7B7"));

            // When the report already holds a control under this name, that registered instance is
            // used from here on and the label built above is not used further. Its Name and Tag
            // are set again to the resolved name.
            if (this.CurrentDashboardReport.AddedControls.ContainsKey(labelName))
            {
                label = this.CurrentDashboardReport.AddedControls[labelName] as DashboardLabel;
                label.Name = labelName;
                label.Tag = labelName;
                // An existing control is registered again only for off-canvas use; for canvas use
                // it is already registered and nothing more is added.
                if (isNotInCanvas)
                {
                    this.CurrentDashboardReport.AddControl(labelName, label);
                }
            }
            else
            {
                // A name not yet in the report is registered once, through the canvas or
                // non-canvas route chosen by isNotInCanvas.
                if (!isNotInCanvas)
                {
                    this.CurrentDashboardReport.AddControlCanvas(labelName, label);
                }
                else
                {
                    this.CurrentDashboardReport.AddControl(labelName, label);
                }
            }

            // With no tile information the label gets no position and is never put on the canvas
            // below; it is still registered and returned.
            if (tileInformation != null)
            {
                Grid.SetRow(label, tileInformation.Row);
                Grid.SetColumn(label, tileInformation.Column);
                // Spans are applied only when both are positive; rowSpan 2 with columnSpan 0 sets
                // neither span, so the label keeps the default span of one cell.
                if (rowSpan > 0 && columnSpan > 0)
                {
                    Grid.SetRowSpan(label, rowSpan);
                    Grid.SetColumnSpan(label, columnSpan);
                }
                // Both Grid and Canvas attached properties are written, so the label carries its
                // position for either layout the designer uses.
                Canvas.SetTop(label, tileInformation.Top);
                Canvas.SetLeft(label, tileInformation.Left);
            }

            // An item already in the report under this name is reused; otherwise a blank
            // ContainerItem is created and filled in below.
            ContainerItem container = !this.CurrentDashboardReport.Controls.Any(i => (i.Name == labelName)) ? new ContainerItem() : this.CurrentDashboardReport.Controls.First(i => (i.Name == labelName));

            // Only a newly created item gets its name, display name and types and is appended. A
            // reused item keeps its stored values, including its display name.
            if (!CurrentDashboardReport.Controls.Any(i => (i.Name == labelName)))
            {
                container.Name = labelName;
                // The display name falls back to the internal name when none is given, so the list
                // sorted below always has a key to sort by.
                container.DisplayName = string.IsNullOrEmpty(displayName) ? labelName : displayName;
                container.ControlType = ControlTypeConstants.Label;
                container.SubControlType = ControlTypeConstants.Label;
                this.CurrentDashboardReport.Controls.Add(container);

                // TotalControls is rebuilt in display-name order: add the item if no entry has its
                // name, sort into OrderedWidgets, then clear and refill. Display names "Sales",
                // "Chart" and "Label1" end up as Chart, Label1, Sales. OrderBy is stable, so equal
                // names keep their earlier order.
                MainWindow.OrderedWidgets.Clear();

                // Matching is by Name, so a name already in the list is not added twice even if
                // its display name differs.
                if (!MainWindow.TotalControls.Any(i => i.Name.Equals(container.Name)))
                {
                    MainWindow.TotalControls.Add(container);
                }

                MainWindow.OrderedWidgets = MainWindow.TotalControls.OrderBy(i => i.DisplayName).ToList();
                // The list is cleared and refilled rather than replaced, so the same TotalControls
                // instance stays in place with the new order.
                MainWindow.TotalControls.Clear();
                MainWindow.OrderedWidgets.ForEach(i => MainWindow.TotalControls.Add(i));
            }

            // The flag is copied to the item before binding because a two-way binding first pushes
            // the source value into the target; without this the label's own flag would be
            // overwritten by the item's default.
            container.IsControlConfigured = label.IsControlConfigured;
            // With two-way bindings, renaming or configuring on either the label or its
            // ContainerItem updates the other.
            label.SetBinding(DashboardControl.DisplayNameProperty, new Binding("DisplayName") { Source = container, Mode = BindingMode.TwoWay });
            label.SetBinding(DashboardControl.IsControlConfiguredProperty, new Binding("IsControlConfigured") { Source = container, Mode = BindingMode.TwoWay });

            // Canvas placement needs both on-canvas use and tile information. If
            // DesignCanvas.AddChildren refuses the label, its name is released and it is removed
            // from the report, but the label is still returned to the caller.
            if (!isNotInCanvas)
            {
                if (tileInformation != null)
                {
                    if (!DesignCanvas.AddChildren(label, tileInformation))
                    {
                        RemoveDashboardItemName(labelName);
                        CurrentDashboardReport.RemoveControl(labelName);
                    }
                }
            }
            return label;
        }

        /// <summary>
        /// Method to add the Image to the designer canvas.
        /// </summary>
        /// <param name="tileInfo">Information of the series tile row and column.</param>
        /// <param name="controlName">Control name of the Image.</param>
        /// <param name="oldName">Old name of the Image.</param>
        /// <param name="displayName">Display name of the Image.</param>
        /// <param name="id">Unique id of the Image.</param>
        /// <param name="rowSpan">Row span of the Image to be set.</param>
        /// <param name="colSpan">Column span of the Image to be set.</param>
        /// <param name="label">Label field of the container to be set.</param>
        /// <param name="dashboardImage">Copied Image control.</param>
        /// <param name="clonedRelationalReport">clone report of the control</param>
        /// <param name="controlOrigin">Defines the origin of the control</param>
        /// <param name="isNotInCanvas">Boolean value to return whether the Image is added in canvas or not.</param>
        /// <returns>Returns the companent container.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        public DashboardControlsContainer AddDashboardImage(TileInformation tileInfo, string controlName, string oldName, string displayName, Guid id, int rowSpan, int colSpan, LabelSettings label, DashboardImage dashboardImage, RelationalReport clonedRelationalReport, ControlOrigin controlOrigin, bool isNotInCanvas)
        {
            // The container stays null when tileInfo is null, so the method returns null without
            // registering anything.
            DashboardControlsContainer container = null;
            if (tileInfo != null)
            {
                // The name is settled in the same order as for labels: old name, then caller name,
                // then a generated Image name.
                string dashboardImageName = string.IsNullOrEmpty(oldName) ? (string.IsNullOrEmpty(controlName) ? this.GetDashboardItemName(ControlTypeConstants.Image) : controlName) : oldName;
                if (!string.IsNullOrEmpty(oldName))
                {
                    AddDashboardItemName(oldName);
                }

                DashboardImage image = null;
                // This type key selects the list of used numbers in _addedControlNames during
                // undo/redo.
                string widgetType = ControlTypeConstants.Image;

                // Check stuttering of undo enabling save button.
                if (controlOrigin == ControlOrigin.UndoRedo && dashboardImage.DataEngine == null)
                {
                    // An undo/redo with no data engine is handled as a new image, so a fresh image
                    // is built and the passed instance is not reused.
                    controlOrigin = ControlOrigin.New;
                }

                switch (controlOrigin)
                {
                    case ControlOrigin.New:
                        // A new image starts with data binding checked and its container header
                        // hidden; no report is attached at this point.
                        image = new DashboardImage();
                        image.Name = dashboardImageName;
                        image.BindDataIsChecked = true;
                        image.Tag = dashboardImageName;
                        image.Id = id != System.Guid.Empty ? id : System.Guid.NewGuid();
                        container = this.GetDashboardContainer(tileInfo, image, rowSpan, colSpan, label);
                        container.ShowHeader = false;
                        break;

                    // A saved image is used as it is, and its tile information is fetched again
                    // from the canvas by row and column so the canvas's own tile object is used. A
                    // null image leaves image and container null, which skips all registration
                    // below.
                    case ControlOrigin.Saved:
                        if (dashboardImage != null)
                        {
                            image = dashboardImage;
                            tileInfo = DesignCanvas.GetTileInformation(tileInfo.Row, tileInfo.Column);
                            container = this.GetDashboardContainer(tileInfo, image, rowSpan, colSpan, label);
                        }
                        break;

                    case ControlOrigin.UndoRedo:
                        if (dashboardImage != null)
                        {
                            image = dashboardImage;
                            image.Name = dashboardImageName;
                            image.Tag = dashboardImageName;
                            image.Id = id != System.Guid.Empty ? id : System.Guid.NewGuid();
                            // The loop reserves the smallest positive number not yet in the list.
                            // The bound Count + 1 always finds one, because n entries cannot fill
                            // the n + 1 values tried. With {1, 2, 4} it adds 3; with {1, 2, 3} it
                            // adds 4. With no list for the type, nothing is reserved.
                            if (_addedControlNames.ContainsKey(widgetType))
                            {
                                for (int i = 1; i <= _addedControlNames[widgetType].Count + 1; i++)
                                {
                                    if (!_addedControlNames[widgetType].Contains(i))
                                    {
                                        _addedControlNames[widgetType].Add(i);
                                        break;
                                    }
                                }
                            }

                            // The cloned report is added to the image's own report collection and
                            // made active under the image name. Column notification follows only
                            // when the image is bound to data.
                            image.CurrentDashboardReport.Reports.Add(clonedRelationalReport);
                            image.CurrentDashboardReport.SetActiveReport(dashboardImageName);
                            if (image.BindDataIsChecked)
                            {
                                this.NotifyActiveColumnChanged(image.DataEngine, image.CurrentDashboardReport, null);
                            }

                            container = this.GetDashboardContainer(tileInfo, image, rowSpan, colSpan, label);
                        }
                        break;

                    case ControlOrigin.Cloned:
                        if (dashboardImage != null)
                        {
                            // The source is cloned when its enclosing container is a child of this
                            // canvas, or when copy-paste is in progress (&& binds before ||).
                            // Otherwise the source instance itself is reused.
                            DashboardControlsContainer parent = ResizingAdorner.FindParent<DashboardControlsContainer>(dashboardImage);

                            bool isExists = this.DesignCanvas.Children.Contains(parent);

                            image = parent != null && isExists || isInControlCopyPaste ? dashboardImage.Clone() as DashboardImage : dashboardImage;                            

                            // The copy-paste flag is reset right after being read, so it affects
                            // only one cloned add.
                            isInControlCopyPaste = false;

                            image.Name = dashboardImageName;
                            image.Tag = dashboardImageName;
                            image.Id = id != System.Guid.Empty ? id : System.Guid.NewGuid();
                            // A report is copied only when the image has a data engine and a
                            // report was passed. The copy is renamed to the image name and added
                            // only if no report has that name, so adding twice leaves one report;
                            // it is made active either way.
                            if (image.DataEngine != null && clonedRelationalReport != null)
                            {
                                RelationalReport report = clonedRelationalReport.Clone() as RelationalReport;
                                report.ReportName = dashboardImageName;
                                if (image.CurrentDashboardReport.Reports.FindReportByName(dashboardImageName) == null)
                                {
                                    image.CurrentDashboardReport.Reports.Add(report);
                                }
                                image.CurrentDashboardReport.SetActiveReport(dashboardImageName);
                                if (image.BindDataIsChecked)
                                {
                                    this.NotifyActiveColumnChanged(image.DataEngine, image.CurrentDashboardReport, null);
                                }
                            }

                            container = this.GetDashboardContainer(tileInfo, image, rowSpan, colSpan, label);
                        }
                        break;
                }

                // Registration runs only when a branch produced both image and container; a null
                // source in any branch skips it, and the method then returns null.
                if (image != null && container != null)
                {
                    // Registration follows the label rules: a new name goes to the canvas or
                    // off-canvas route, and an existing name is added again only for off-canvas
                    // use.
                    if (!CurrentDashboardReport.AddedControls.ContainsKey(dashboardImageName))
                    {
                        if (!isNotInCanvas)
                        {
                            this.CurrentDashboardReport.AddControlCanvas(dashboardImageName, image);
                        }
                        else
                        {
                            this.CurrentDashboardReport.AddControl(dashboardImageName, image);
                        }
                    }
                    else
                    {
                        if (isNotInCanvas)
                        {
                            this.CurrentDashboardReport.AddControl(dashboardImageName, image);
                        }
                    }

                    // Each of the image's reports is copied into the dashboard's report list when
                    // no report has that name yet and WidgetCollection has that name as a key. If
                    // the image holds "Image1" and "Other" and only "Image1" is a key, only
                    // "Image1" is added.
                    if (image.CurrentDashboardReport != null && image.CurrentDashboardReport.Reports.Count > 0)
                    {
                        foreach (RelationalReport reports in image.CurrentDashboardReport.Reports)
                        {
                            if (!(CurrentDashboardReport.Reports.Any(i => i.ReportName.Equals(reports.ReportName))))
                            {
                                if (CurrentDashboardReport.WidgetCollection.ContainsKey(reports.ReportName))
                                {
                                    CurrentDashboardReport.Reports.Add(reports);
                                }
                            }
                        }
                    }

                    // A missing item is built by GetContainerItem, where off-canvas use always
                    // counts as New; an item already in the report is reused unchanged.
                    ContainerItem containerItem = !this.CurrentDashboardReport.Controls.Any(i => (i.Name == dashboardImageName)) ? this.GetContainerItem(label, isNotInCanvas ? ControlOrigin.New : controlOrigin, dashboardImageName, string.IsNullOrEmpty(displayName) ? dashboardImageName : displayName) : this.CurrentDashboardReport.Controls.First(i => (i.Name == dashboardImageName));
                    if (!CurrentDashboardReport.Controls.Any(i => (i.Name == dashboardImageName)))
                    {
                        containerItem.ControlType = ControlTypeConstants.Image;
                        containerItem.SubControlType = ControlTypeConstants.Image;
                        // The new item keeps the label settings and the image's configured flag
                        // before the two-way bindings below are set.
                        containerItem.LabelSettings = label;
                        containerItem.IsControlConfigured = image.IsControlConfigured;
                        this.CurrentDashboardReport.Controls.Add(containerItem);
                        MainWindow.OrderedWidgets.Clear();

                        if (!MainWindow.TotalControls.Any(i => i.Name.Equals(containerItem.Name)))
                        {
                            MainWindow.TotalControls.Add(containerItem);
                        }

                        MainWindow.OrderedWidgets = MainWindow.TotalControls.OrderBy(i => i.DisplayName).ToList();
                        MainWindow.TotalControls.Clear();
                        MainWindow.OrderedWidgets.ForEach(i => MainWindow.TotalControls.Add(i));
                    }

                    image.SetBinding(DashboardControl.DisplayNameProperty, new Binding("DisplayName") { Source = containerItem, Mode = BindingMode.TwoWay });
                    image.SetBinding(DashboardControl.IsControlConfiguredProperty, new Binding("IsControlConfigured") { Source = containerItem, Mode = BindingMode.TwoWay });
                    // The container must carry the widget name before
                    // BindContainerPropertiesWithContainerItem links it to the item.
                    container.ControlName = dashboardImageName;
                    BindContainerPropertiesWithContainerItem(container, containerItem);
                    if (!isNotInCanvas)
                    {
                        // When the canvas refuses the container, the name is released and the
                        // control removed from the report, but the container is still returned.
                        if (!this.DesignCanvas.AddChildren(container, tileInfo))
                        {
                            RemoveDashboardItemName(dashboardImageName);
                            CurrentDashboardReport.RemoveControl(dashboardImageName);
                        }
                    }
                }
            }

            return container;
        }

        /// <summary>
        /// Method to add the custom widget to the designer canvas.
        /// </summary>
        /// <param name="tileInfo">Information of the series tile row and column.</param>
        /// <param name="controlName">Control name of the custom widget.</param>
        /// <param name="oldName">Old name of the custom widget.</param>
        /// <param name="displayName">Display name of the custom widget.</param>
        /// <param name="id">Unique id of the custom widget.</param>
        /// <param name="rowSpan">Row span of the custom widget to be set.</param>
        /// <param name="colSpan">Column span of the custom widget to be set.</param>
        /// <param name="label">Label field of the container to be set.</param>
        /// <param name="subType">Defines what kind of widget is this.</param>
        /// <param name="dashboardCustomWidget">Copied custom widget control.</param>
        /// <param name="clonedRelationalReport">clone report of the control</param>
        /// <param name="controlOrigin">Defines the origin of the control</param>
        /// <param name="isNotInCanvas">Boolean value to return whether the custom widget is added in canvas or not.</param>
        /// <param name="dashboardItem">Indicates the dashboard item</param>
        /// <returns>Returns the companent container.</returns>
        public DashboardControlsContainer AddCustomWidget(TileInformation tileInfo, string controlName, string oldName, string displayName, Guid id, int rowSpan, int colSpan, LabelSettings label, string subType, DashboardCustomWidget dashboardCustomWidget, RelationalReport clonedRelationalReport, ControlOrigin controlOrigin, bool isNotInCanvas, Guid customWidgetKey, DashboardItem dashboardItem)
        {
            // As for images, a null tileInfo returns null with no side effects.
            DashboardControlsContainer container = null;
            if (tileInfo != null)
            {
                // A generated name is based on subType rather than a fixed widget type, so each
                // kind of custom widget gets its own name sequence.
                string dashboardItemName = string.IsNullOrEmpty(oldName) ? (string.IsNullOrEmpty(controlName) ? this.GetDashboardItemName(subType) : controlName) : oldName;

                DashboardCustomWidget customWidget = null;
                string widgetType = ControlTypeConstants.CustomWidget;

                // Check stuttering of undo enabling save button.
                if (controlOrigin == ControlOrigin.UndoRedo && dashboardCustomWidget.DataEngine == null)
                {
                    // An undo/redo widget with no data engine is rebuilt as new, as in the image
                    // path.
                    controlOrigin = ControlOrigin.New;
                }

                switch (controlOrigin)
                {
                    case ControlOrigin.New:
                        customWidget = new DashboardCustomWidget();
                        customWidget.Name = dashboardItemName;
                        customWidget.Tag = dashboardItemName;
                        customWidget.Id = id != System.Guid.Empty ? id : System.Guid.NewGuid();
                        customWidget.CustomWidgetKey = customWidgetKey;
                        // A new widget takes its definition from the main window's CustomWidgets
                        // by key. Its master-filter and ignore-master-filter flags start from the
                        // FilterSettings defaults, or false when properties or FilterSettings are
                        // absent.
                        CustomWidgetProperties customWidgetProp = (System.Windows.Application.Current.MainWindow as MainWindow).CustomWidgets[customWidgetKey];

                        customWidget.CustomWidgetProperties = customWidgetProp;
                        customWidget.IsMasterFilter = customWidget.CustomWidgetProperties != null && customWidget.CustomWidgetProperties.FilterSettings != null ? customWidget.CustomWidgetProperties.FilterSettings.MasterFilter.DefaultValue : false;
                        customWidget.IgnoreMasterFilter = customWidget.CustomWidgetProperties != null && customWidget.CustomWidgetProperties.FilterSettings != null ? customWidget.CustomWidgetProperties.FilterSettings.IgnoreMasterFilter.DefaultValue : false;

                        container = this.GetDashboardContainer(tileInfo, customWidget, rowSpan, colSpan, label);
                        this.ClearReportElementsForNewWidgetsIfAlreadyExists(dashboardItemName);
                        break;

                    case ControlOrigin.Saved:
                        if (dashboardCustomWidget != null)
                        {
                            customWidget = dashboardCustomWidget;
                            tileInfo = DesignCanvas.GetTileInformation(tileInfo.Row, tileInfo.Column);

                            // A saved widget takes its filter flags from the passed dashboardItem
                            // rather than from the widget instance, so dashboardItem must be
                            // non-null for this origin.
                            customWidget.IsMasterFilter = dashboardItem.IsMasterFilter;
                            customWidget.IgnoreMasterFilter = dashboardItem.IgnoreMasterFilter;
                            container = this.GetDashboardContainer(tileInfo, customWidget, rowSpan, colSpan, label);
                        }
                        break;

                    case ControlOrigin.UndoRedo:

                        if (dashboardCustomWidget != null)
                        {
                            customWidget = dashboardCustomWidget;
                            customWidget.Name = dashboardItemName;
                            customWidget.Tag = dashboardItemName;
                            // The same smallest-free-number reservation as for images runs here,
                            // keyed by the custom widget type.
                            if (_addedControlNames.ContainsKey(widgetType))
                            {
                                for (int i = 1; i <= _addedControlNames[widgetType].Count + 1; i++)
                                {
                                    if (!_addedControlNames[widgetType].Contains(i))
                                    {
                                        _addedControlNames[widgetType].Add(i);
                                        break;
                                    }
                                }
                            }
                            customWidget.Id = id != System.Guid.Empty ? id : System.Guid.NewGuid();
                            customWidget.CustomWidgetKey = customWidgetKey;
                            // The cloned report is added and made active under the widget name.
                            // Unlike images, column notification here does not depend on a
                            // data-binding flag.
                            customWidget.CurrentDashboardReport.Reports.Add(clonedRelationalReport);
                            customWidget.CurrentDashboardReport.SetActiveReport(dashboardItemName);
                            customWidget.IsMasterFilter = dashboardCustomWidget.IsMasterFilter;
                            customWidget.IgnoreMasterFilter = dashboardCustomWidget.IgnoreMasterFilter;
                            NotifyActiveColumnChanged(customWidget.DataEngine, customWidget.CurrentDashboardReport, null);
                            container = this.GetDashboardContainer(tileInfo, customWidget, rowSpan, colSpan, label);
                        }
                        break;

                    case ControlOrigin.Cloned:
                        if (dashboardCustomWidget != null)
                        {
                            DashboardControlsContainer parent = ResizingAdorner.FindParent<DashboardControlsContainer>(dashboardCustomWidget);

                            bool isExists = this.DesignCanvas.Children.Contains(parent);

                            customWidget = parent != null && isExists || isInControlCopyPaste ? dashboardCustomWidget.Clone() as DashboardCustomWidget : dashboardCustomWidget;

                            isInControlCopyPaste = false;

                            customWidget.IsInControlDesign = isInControlCopyPaste;
                            customWidget = dashboardCustomWidget.Clone() as DashboardCustomWidget;
                            customWidget.Name = dashboardItemName;
                            customWidget.Tag = dashboardItemName;
                            customWidget.Id = id != System.Guid.Empty ? id : System.Guid.NewGuid();
                            customWidget.CustomWidgetKey = customWidgetKey;
                            // Filter flags are taken from the source widget, so the copy keeps its
                            // master-filter settings.
                            customWidget.IsMasterFilter = dashboardCustomWidget.IsMasterFilter;
                            customWidget.IgnoreMasterFilter = dashboardCustomWidget.IgnoreMasterFilter;

                            // Assign-data is only ever switched on here: a false value becomes
                            // true when the main window's selected tab is a DashboardDesigner tab,
                            // and is left unchanged otherwise.
                            if (!customWidget.EnableAssignData)
                            {
                                customWidget.EnableAssignData = this.MainWindow.DesignerTab != null && this.MainWindow.DesignerTab.SelectedItem != null && this.MainWindow.DesignerTab.SelectedItem is DesignerTabItem && (this.MainWindow.DesignerTab.SelectedItem as DesignerTabItem).ContentType == DesignerTabItemType.DashboardDesigner ? true : customWidget.EnableAssignData;
                            }
                            if (customWidget.DataEngine != null && clonedRelationalReport != null)
                            {
                                // isCustomWidgetCopied is set only when a report was actually
                                // copied for the widget.
                                isCustomWidgetCopied = true;
                                RelationalReport report = clonedRelationalReport.Clone() as RelationalReport;
                                report.ReportName = dashboardItemName;
                                if (customWidget.CurrentDashboardReport.Reports.FindReportByName(dashboardItemName) == null)
                                {
                                    customWidget.CurrentDashboardReport.Reports.Add(report);
                                }
                                // The copied report gets the widget name and is added only when no
                                // report already has that name; it is then made active and column
                                // changes are announced for the widget's data engine.
                                customWidget.CurrentDashboardReport.SetActiveReport(dashboardItemName);
                                NotifyActiveColumnChanged(customWidget.DataEngine, customWidget.CurrentDashboardReport, null);
                            }
                            container = this.GetDashboardContainer(tileInfo, customWidget, rowSpan, colSpan, label);
                        }
                        break;
                }

                if (customWidget != null && container != null)
                {
                    // Registration, report copying and ContainerItem handling follow the image
                    // path; the item's SubControlType here is the subType passed in.
                    if (!CurrentDashboardReport.AddedControls.ContainsKey(dashboardItemName))
                    {
                        if (!isNotInCanvas)
                        {
                            this.CurrentDashboardReport.AddControlCanvas(dashboardItemName, customWidget);
                        }
                        else
                        {
                            this.CurrentDashboardReport.AddControl(dashboardItemName, customWidget);
                        }
                    }
                    else
                    {
                        if (isNotInCanvas)
                        {
                            this.CurrentDashboardReport.AddControl(dashboardItemName, customWidget);
                        }
                    }

                    if (customWidget.CurrentDashboardReport != null && customWidget.CurrentDashboardReport.Reports.Count > 0)
                    {
                        foreach (RelationalReport reports in customWidget.CurrentDashboardReport.Reports)
                        {
                            if (!(CurrentDashboardReport.Reports.Any(i => i.ReportName.Equals(reports.ReportName))))
                            {
                                if (CurrentDashboardReport.WidgetCollection.ContainsKey(reports.ReportName))
                                {
                                    CurrentDashboardReport.Reports.Add(reports);
                                }
                            }
                        }
                    }

                    ContainerItem containerItem = !this.CurrentDashboardReport.Controls.Any(i => (i.Name == dashboardItemName)) ? this.GetContainerItem(label, isNotInCanvas ? ControlOrigin.New : controlOrigin, dashboardItemName, string.IsNullOrEmpty(displayName) ? dashboardItemName : displayName) : this.CurrentDashboardReport.Controls.First(i => (i.Name == dashboardItemName));
                    if (!CurrentDashboardReport.Controls.Any(i => (i.Name == dashboardItemName)))
                    {
                        // The item is typed as a custom widget, with the caller's subType as the
                        // sub type and the widget's configured flag copied before binding.
                        containerItem.ControlType = ControlTypeConstants.CustomWidget;
                        containerItem.SubControlType = subType;
                        containerItem.LabelSettings = label;
                        containerItem.IsControlConfigured = customWidget.IsControlConfigured;
                        this.CurrentDashboardReport.Controls.Add(containerItem);
                        MainWindow.OrderedWidgets.Clear();

                        if (!MainWindow.TotalControls.Any(i => i.Name.Equals(containerItem.Name)))
                        {
                            MainWindow.TotalControls.Add(containerItem);
                        }

                        MainWindow.OrderedWidgets = MainWindow.TotalControls.OrderBy(i => i.DisplayName).ToList();
                        MainWindow.TotalControls.Clear();
                        MainWindow.OrderedWidgets.ForEach(i => MainWindow.TotalControls.Add(i));
                    }

                    customWidget.SetBinding(DashboardControl.DisplayNameProperty, new Binding("DisplayName") { Source = containerItem, Mode = BindingMode.TwoWay });
                    // The dashboard report's active report is the one flagged, so the flag goes to
                    // whichever report is active at this moment.
                    this.CurrentDashboardReport.ActiveReport.IsCustomWidget = true;
                    customWidget.SetBinding(DashboardControl.IsControlConfiguredProperty, new Binding("IsControlConfigured") { Source = containerItem, Mode = BindingMode.TwoWay });
                    container.ControlName = dashboardItemName;
                    // Key and properties are set again after the switch, so every origin,
                    // including Saved and UndoRedo, ends up with the current definition from the
                    // main window for this key.
                    customWidget.CustomWidgetKey = customWidgetKey;
                    CustomWidgetProperties customWidgetProp = (System.Windows.Application.Current.MainWindow as MainWindow).CustomWidgets[customWidgetKey];
                    customWidget.CustomWidgetProperties = customWidgetProp;
                    //Add new custom property
                    if (customWidget.CustomWidgetProperties.Functionalities != null)
                    {
                        foreach (Functionalities functionalities in customWidget.CustomWidgetProperties.Functionalities)
                        {
                            foreach (Syncfusion.Dashboard.Base.Serialization.Property property in functionalities.Properties)
                            {
                                CustomProperty customProperty = new CustomProperty()
                                {
                                    PropertyName = property.Name,
                                    PropertyValue = property.DefaultValue,
                                };
                                // Default custom properties are seeded only when none were loaded.
                                // A property is added only if no existing entry has its name,
                                // which prevents duplicates when the widget is
                                // added again.
                                if (!customWidget.IsPropertyLoaded)
                                {
                                    if (customWidget.CustomProperties.All(i => i.PropertyName != property.Name))
                                    {
                                        // The stored entry is a clone of the local object built
                                        // above.
                                        customWidget.CustomProperties.Add(customProperty.Clone() as CustomProperty);
                                    }
                                }
                            }
                        }
                    }

                    // Container properties are bound to the item only after the custom properties
                    // are in place.
                    BindContainerPropertiesWithContainerItem(container, containerItem);

                    // Filter option visibility comes from the widget definition; with no
                    // FilterSettings both options are hidden.
                    customWidget.ShowMasterVisible = customWidgetProp.FilterSettings != null ? customWidgetProp.FilterSettings.MasterFilter.Visible : false;
                    customWidget.IgnoreVisible = customWidgetProp.FilterSettings != null ? customWidgetProp.FilterSettings.IgnoreMasterFilter.Visible : false;

                    if (!isNotInCanvas)
                    {
                        // When the canvas refuses the container, a name is released and the widget
                        // removed from the report, and the container is still returned.
                        if (!this.DesignCanvas.AddChildren(container, tileInfo))
                        {
                            this.RemoveDashboardItemName(ControlTypeConstants.CustomWidget);
                            CurrentDashboardReport.RemoveControl(dashboardItemName);
                        }
                    }
                }
            }

            return container;
        }

        /// <summary>
        /// Method to get next available name for new widget
        /// </summary>
        /// <param name="controlType">Control type for the widget to be added.</param>
        /// <returns>Control name for a new widget</returns>
        internal string GetDashboardItemName(string controlType)
        {
            // The one-argument form passes an empty string as the second argument to the
            // two-argument overload, which builds the name.
            return GetDashboardItemName(controlType, string.Empty);
        }

        #endregion Method
    }
}
