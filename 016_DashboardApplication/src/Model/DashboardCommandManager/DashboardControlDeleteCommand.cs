/*
 * Removes one widget from a designer and keeps enough data to bring it back. Execute first calls
 * SetDeletedControl, which captures the widget's grid and canvas position, spans, header and
 * export settings, a clone of the control, its report, type and sub-type while those entries still
 * exist. It then unregisters the name from listeners and from the master filter list, closes its
 * designer tab, and removes it from AddedControls and the canvas. Only when deleteFromCanvas is
 * true does it also remove the widget from WidgetCollection and from the report's Controls. Undo
 * replays the snapshot through AddUIControlCommand or AddUIMiscellaneousControlCommand, or
 * re-registers the element directly when it was never in AddedControls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DashboardApplication.CustomControls;
using DashboardApplication.DesignLayout;
using DashboardApplication.Modules.Controls;
using DashboardApplication.ViewModel;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using System.Globalization;

namespace DashboardApplication.Model.DashboardCommandManager
{
    /// <summary>
    ///     Used to delete controls from report designer.
    /// </summary>
    internal class DashboardControlDeleteCommand : DashboardCommandBase, IDashboardCommand
    {
        /// <summary>
        /// The widget being deleted. Execute keys every lookup on its Tag, while SetDeletedControl
        /// looks it up in AddedControls by its Name.
        /// </summary>
        private UIElement _uiElement;
        private DashboardDesigner _designer;
        private GridCanvas _designCanvas;
        private DashboardReport _currentDashboardReport;
        /// <summary>
        /// Snapshot written by SetDeletedControl during Execute and read back by Undo.
        /// </summary>
        private DeletedControl _deletedControl;
        /// <summary>
        /// Type string from ControlTypeConstants.GetControlType, or Image for a DashboardImage.
        /// Undo chooses its re-add path from this value.
        /// </summary>
        private string _controlType;
        /// <summary>
        /// The Tag value read in Execute; Undo passes it to the add commands as the old name.
        /// </summary>
        private string _controlName;
        /// <summary>
        /// Id of the DashboardControl hosted in a container, or Guid.Empty for any other element.
        /// </summary>
        private Guid _id;
        /// <summary>
        /// Chart type name, set only for Chart, ProportionChart and ComboChart widgets.
        /// </summary>
        private string _subType;
        /// <summary>
        /// True once Execute has removed the name from AddedControls. Undo uses it to choose
        /// between a full rebuild and plain re-registration.
        /// </summary>
        private bool _isAdded;
        /// <summary>
        /// When false, Execute stops after the canvas cleanup; the four-argument constructor leaves
        /// it false.
        /// </summary>
        private bool _deleteFromCanvas;
        /// <summary>
        /// Custom widget key copied from the data item during the snapshot and handed back when the
        /// widget is rebuilt.
        /// </summary>
        private Guid _customWidgetKey;

        /// <summary>
        /// Main window object
        /// </summary>
        private MainWindow _mainWindow = Application.Current.MainWindow as MainWindow;

        /// <summary>
        ///     Initializes a new instance of the <see cref="DashboardControlDeleteCommand" /> class.
        /// </summary>
        /// <param name="uiElement">
        ///     The UI element.
        /// </param>
        /// <param name="designer">
        ///     The designer.
        /// </param>
        /// <param name="designCanvas">
        ///     The design canvas.
        /// </param>
        /// <param name="currentDashboardReport">
        ///     The current dashboard report.
        /// </param>
        internal DashboardControlDeleteCommand(UIElement uiElement, DashboardDesigner designer, GridCanvas designCanvas, DashboardReport currentDashboardReport)
        {
            // This overload leaves _deleteFromCanvas false, so WidgetCollection and the report's
            // Controls list keep their entries.
            _uiElement = uiElement;
            _designCanvas = designCanvas;
            _designer = designer;
            _currentDashboardReport = currentDashboardReport;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="DashboardControlDeleteCommand" /> class.
        /// </summary>
        /// <param name="uiElement">
        ///     The UI element.
        /// </param>
        /// <param name="designer">
        ///     The designer.
        /// </param>
        /// <param name="designCanvas">
        ///     The design canvas.
        /// </param>
        /// <param name="currentDashboardReport">
        ///     The current dashboard report.
        /// </param>
        /// <param name="deleteFromCanvas">
        ///     The Boolean value
        /// </param>
        internal DashboardControlDeleteCommand(UIElement uiElement, DashboardDesigner designer, GridCanvas designCanvas, DashboardReport currentDashboardReport, Boolean deleteFromCanvas)
        {
            // Passing true extends Execute to WidgetCollection and the report's Controls list;
            // AddUIControlCommand.Undo supplies its _isNotInCanvas value here.
            _uiElement = uiElement;
            _designCanvas = designCanvas;
            _designer = designer;
            _currentDashboardReport = currentDashboardReport;
            _deleteFromCanvas = deleteFromCanvas;
        }

        /// <summary>
        /// Executes this instance.
        /// </summary>
        public void Execute()
        {
            // The snapshot must be taken first, because it reads AddedControls, the report and the
            // element's position, and the steps below remove or dispose them.
            this.SetDeletedControl();
            // The Tag, converted with the invariant culture, is the name used for every lookup
            // that follows.
            var tempName = Convert.ToString((_uiElement as FrameworkElement).Tag, CultureInfo.InvariantCulture);
            _controlName = tempName;
            // Only a container whose Control is set yields an Id, read from the DashboardControl
            // in its content; any other element gets Guid.Empty.
            _id = (_uiElement is DashboardControlsContainer) && ((_uiElement as DashboardControlsContainer).Control != null) ? ((_uiElement as DashboardControlsContainer).Control.Content as DashboardControl).Id : Guid.Empty;
            // The name is dropped from listeners and from the master filter list before anything
            // is disposed.
            DashboardDesigner.RemoveControlFromListeners(tempName);
            DashboardApplication.ViewModel.FilterActionViewModel.RemoveFromMastersList(tempName);

            // A designer tab whose Name equals the control name is closed. If that tab is
            // selected, the selection first moves to the first tab.
            if (_mainWindow.DesignerTab.Items.Cast<DesignerTabItem>().Any(i => i.Name == tempName))
            {
                DesignerTabItem tabItem = _mainWindow.DesignerTab.Items.Cast<DesignerTabItem>().FirstOrDefault(i => i.Name == tempName);
                if (tabItem != null)
                {
                    if (tabItem.IsSelected)
                    {
                        _mainWindow.DesignerTab.SelectedItem = _mainWindow.DesignerTab.Items[0];
                    }
                    _designer.RemoveTabItem(tabItem);
                    _designer.TabbedControls.Remove(tabItem.Name);
                    // Any is used here for its side effect. Remove is called on each designer's
                    // TabbedControls in turn until one returns true, and later designers are not
                    // visited.
                    _mainWindow.DashboardDesignerCollection.Any(i => i.TabbedControls.Remove(tabItem.Name));
                }
            }

            // Only a name present in AddedControls is removed, disposed and marked as added, and
            // this decides the path Undo takes.
            if (_designer.CurrentDashboardReport.AddedControls != null && _designer.CurrentDashboardReport.AddedControls.ContainsKey(tempName))
            {
                FrameworkElement control = _designer.CurrentDashboardReport.AddedControls[tempName];
                IDashboardDataItem dataControl = control as IDashboardDataItem;

                // The report removed here is the one SetDeletedControl captured. It is a fresh
                // RelationalReport when the item had no data engine or report. Nothing is removed
                // unless the designer's RemoveContainerItem is true.
                if (_designer.RemoveContainerItem && dataControl != null && dataControl.CurrentDashboardReport != null)
                {
                    dataControl.CurrentDashboardReport.Reports.Remove(_deletedControl.Report);
                }

                // The entry is removed from the report before the control is disposed, and
                // _isAdded records that the entry existed.
                _designer.CurrentDashboardReport.RemoveControl(tempName);
                DashboardDesigner.DisposeControl(control);
                this._isAdded = true;
            }

            // Canvas children are matched by Name against the Tag value. A matching child is
            // disposed and removed, and the canvas selection is cleared.
            FrameworkElement element = _designCanvas.Children.Cast<FrameworkElement>().FirstOrDefault(i => i.Name == tempName);
            if (element != null)
            {
                DashboardDesigner.DisposeControl(element);
                _designCanvas.RemoveChildren(element);
                _designCanvas.SelectedControl = null;
                element = null;
            }

            // The element leaves the multi-selection even when no canvas child matched above.
            _designCanvas.TotalSelectedControl.Remove(_uiElement);

            if (!_deleteFromCanvas)
            {
                return;
            }

            // WidgetCollection is keyed by the same name; if it has no entry, Execute ends here.
            FrameworkElement control1 = _designer.CurrentDashboardReport.WidgetCollection.ContainsKey(tempName) ? _designer.CurrentDashboardReport.WidgetCollection[tempName] : null;
            if (control1 == null)
            {
                return;
            }

            // Labels carry no report. For any other widget, the report whose name equals the
            // widget's Tag is removed from that widget's own dashboard report.
            if (!(control1 is DashboardLabel) && (control1 as DashboardDataControl).CurrentDashboardReport != null)
            {
                (control1 as DashboardDataControl).CurrentDashboardReport.Reports.Remove((control1 as DashboardDataControl).CurrentDashboardReport.Reports.FindReportByName(control1.Tag.ToString()));
            }

            // The WidgetCollection entry is removed by the widget's Name. The ContainerItem
            // matched by Tag is then removed from both the report's Controls and the main window's
            // TotalControls.
            _designer.CurrentDashboardReport.WidgetCollection.Remove(control1.Name);
            ContainerItem container = _designer.CurrentDashboardReport.Controls.FirstOrDefault(container1 => container1.Name == control1.Tag.ToString());
            if (container != null)
            {
                _designer.CurrentDashboardReport.Controls.Remove(container);
                _mainWindow.TotalControls.Remove(container);
            }
        }

        /// <summary>
        /// Undoes this instance.
        /// </summary>
        public void Undo()
        {
            // For an element that was never in AddedControls, Undo only re-registers it under its
            // Tag. If no ContainerItem has that name, a new one is built from default label
            // settings with ControlOrigin.New, marked as EjGauge, and added.
            if (!_isAdded)
            {
                string name = (_uiElement as FrameworkElement).Tag.ToString();
                _designer.CurrentDashboardReport.AddControl(name, _uiElement as DashboardDataControl);
                LabelSettings label = DashboardDesigner.GetDefaultLableSettings();
                // The same name test is evaluated twice: first to choose between a new and an
                // existing container, then to decide whether to add it.
                ContainerItem container = _designer.CurrentDashboardReport.Controls.All(i => i.Name != name)
                    ? _designer.GetContainerItem(label, ControlOrigin.New, name)
                    : _designer.CurrentDashboardReport.Controls.First(i => i.Name == name);
                if (_designer.CurrentDashboardReport.Controls.All(i => i.Name != name))
                {
                    container.ControlType = ControlTypeConstants.EjGauge;
                    container.LabelSettings = label;
                    _designer.CurrentDashboardReport.Controls.Add(container);
                }
                return;
            }

            // Labels are rebuilt by the miscellaneous command from the saved clone, spans and tile
            // position. The element's Name becomes the new name and the saved Tag becomes the old
            // name.
            if (_controlType == ControlTypeConstants.Label)
            {
                var addUiMiscellaneousControlCommand = new AddUIMiscellaneousControlCommand(_designer, _deletedControl.TileInfo, (_uiElement as FrameworkElement).Name, _controlName, _id, _deletedControl.RowSpan, _deletedControl.ColumnSpan, _deletedControl.FrameworkElement, _designCanvas, _controlType);
                addUiMiscellaneousControlCommand.Execute();
                return;
            }

            // Every other type is rebuilt with the saved label settings, clone, report, type and
            // sub-type, along with an empty display name, ControlOrigin.UndoRedo and isNotInCanvas
            // set to false.
            var addUiControlCommand = new AddUIControlCommand(_designer, _deletedControl.TileInfo, (_uiElement as FrameworkElement).Name, _controlName, _id, string.Empty,
                _deletedControl.RowSpan, _deletedControl.ColumnSpan, _deletedControl.Label, _deletedControl.FrameworkElement, _deletedControl.Report, ControlOrigin.UndoRedo, _designCanvas, _controlType, _subType, false, _customWidgetKey);
            addUiControlCommand.Execute();
        }

        /// <summary>
        /// Sets the deleted control.
        /// </summary>
        private void SetDeletedControl()
        {
            // Image is only a provisional type; it is replaced below when the name is found in
            // AddedControls.
            if (_uiElement is DashboardImage)
            {
                _controlType = ControlTypeConstants.Image;
            }

            // A container supplies its own header settings and position. Any other element keeps
            // the default label settings and uses its own attached position.
            var container = _uiElement as DashboardControlsContainer;
            var name = (_uiElement as FrameworkElement).Name;
            LabelSettings label = DashboardDesigner.GetDefaultLableSettings();
            TileInformation tileInfo;
            int columnSpan;
            int rowSpan;
            if (container != null)
            {
                // Brushes are saved as strings, the alignment is cast to the serialization enum,
                // and only the top-left corner radius is kept.
                label = new LabelSettings
                {
                    LabelAlignment = (Syncfusion.Dashboard.Base.Serialization.LabelHorizontalAlignment)container.LabelAlignment,
                    HeaderLabelForeground = container.HeaderLabelForeground.ToString(),
                    HeaderLabelBackground = container.HeaderLabelBackground.ToString(),
                    HeaderText = container.HeaderText,
                    SubTitle = container.SubTitle,
                    Description = container.Description,
                    ShowDescription = container.ShowDescription,
                    ShowHeader = container.ShowHeader,
                    EnableCsvExport = container.EnableCsvExport,
                    EnableExcelExport = container.EnableExcelExport,
                    EnableImageExport = container.EnableImageExport,
                    EnablePdfExport = container.EnablePdfExport,
                    ShowMaximize = container.ShowMaximize,
                    ViewData = container.ViewData,
                    ShowLinkIcon = container.ShowLinkIcon,
                    ShowDrillThroughIcon = container.ShowDrillThroughIcon,
                    EnableComment = container.EnableComment,
                    IsBold = container.HeaderFontWeight == FontWeights.Bold,
                    IsItalic = container.HeaderFontStyle == FontStyles.Italic,
                    CornerRadius = container.CornerRadius.TopLeft,
                    HeaderHeight = container.HeaderHeight,
                    ContentPaddingLeft = container.ContentPadding.Left,
                    ContentPaddingRight = container.ContentPadding.Right,
                    ContentPaddingTop = container.ContentPadding.Top,
                    ContentPaddingBottom = container.ContentPadding.Bottom,
                    ControlPaddingLeft = container.ControlPadding.Left,
                    ControlPaddingRight = container.ControlPadding.Right,
                    ControlPaddingTop = container.ControlPadding.Top,
                    ControlPaddingBottom = container.ControlPadding.Bottom,
                    ShowBorder = container.ShowBorder
                };

                // Grid position, spans and canvas offsets are read from attached properties. Unset
                // values read back as their defaults, such as a span of 1 or a NaN canvas offset.
                var column = Grid.GetColumn(container);
                var row = Grid.GetRow(container);
                columnSpan = Grid.GetColumnSpan(container);
                rowSpan = Grid.GetRowSpan(container);
                var left = Canvas.GetLeft(container);
                var top = Canvas.GetTop(container);

                tileInfo = new TileInformation
                {
                    Column = column,
                    Row = row,
                    Left = left,
                    Top = top
                };
            }
            else
            {
                var column = Grid.GetColumn(_uiElement);
                var row = Grid.GetRow(_uiElement);
                columnSpan = Grid.GetColumnSpan(_uiElement);
                rowSpan = Grid.GetRowSpan(_uiElement);
                var left = Canvas.GetLeft(_uiElement);
                var top = Canvas.GetTop(_uiElement);

                tileInfo = new TileInformation
                {
                    Column = column,
                    Row = row,
                    Left = left,
                    Top = top
                };
            }

            // Default report for widgets that have no data engine or report; Undo passes it on as
            // the widget's report.
            var report = new RelationalReport();
            _deletedControl = new DeletedControl();

            // Data items store the clone and type, plus their named report, chart sub-type and
            // custom widget key when these are available.
            if (_currentDashboardReport.AddedControls.Count > 0 && _currentDashboardReport.AddedControls.ContainsKey(name) && _currentDashboardReport.AddedControls[name] is IDashboardDataItem)
            {
                IDashboardDataItem item = _currentDashboardReport.AddedControls[name] as IDashboardDataItem;
                IDashboardItem control = _currentDashboardReport.AddedControls[name] as IDashboardItem;

                if (item.DataEngine != null && item.CurrentDashboardReport != null)
                {
                    // The report is looked up by the element's Name in the Reports of the item's
                    // own dashboard report.
                    report = item.CurrentDashboardReport.Reports[name];
                }
                
                // A clone is kept because the live control is disposed during Execute.
                _deletedControl.FrameworkElement = control.Clone() as FrameworkElement;
                _controlType = ControlTypeConstants.GetControlType(_currentDashboardReport.AddedControls[name]);

                // These literal type names select chart-like widgets, whose ChartType string
                // becomes _subType.
                if (_controlType == "Chart" || _controlType == "ProportionChart" || _controlType == "ComboChart")
                {
                    _subType = (_deletedControl.FrameworkElement as DashboardEjCommonChart).ChartType.ToString();
                }

                this._customWidgetKey = item.CustomWidgetKey;
            }
            else if (_currentDashboardReport.AddedControls.Count > 0 && _currentDashboardReport.AddedControls.ContainsKey(name))
            {
                // Non-data items only get a clone and a type. They keep the default report and
                // have no sub-type or custom widget key.
                _deletedControl.FrameworkElement = (_currentDashboardReport.AddedControls[name] as IDashboardItem).Clone() as FrameworkElement;
                _controlType = ControlTypeConstants.GetControlType(_currentDashboardReport.AddedControls[name]);
            }

            // Label, position, spans and report are stored for every element, whichever branch
            // ran.
            _deletedControl.Label = label;
            _deletedControl.TileInfo = tileInfo;
            _deletedControl.RowSpan = rowSpan;
            _deletedControl.ColumnSpan = columnSpan;
            _deletedControl.Report = report;
        }
    }
}
