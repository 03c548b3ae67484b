/*
 * Wraps the adding of one dashboard widget as an undoable command. The constructor only stores the
 * widget's layout, naming, label settings, template control and report. Execute then compares the
 * control type string with ControlTypeConstants values to pick a DashboardDesigner add method, and
 * keeps the container that method returns. Undo hands that container to a
 * DashboardControlDeleteCommand, which snapshots the widget and removes it.
 * DashboardControlDeleteCommand.Undo in turn builds one of these commands with
 * ControlOrigin.UndoRedo to bring a deleted widget back, so the two commands form a pair. Execute
 * must have run and produced a container before Undo is called.
 */
using System;
using System.Linq;
using System.Windows;
using DashboardApplication.DesignLayout;
using DashboardApplication.Modules.Controls;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;

namespace DashboardApplication.Model.DashboardCommandManager
{
    /// <summary>
    /// AddUIControlCommand
    /// </summary>
    internal class AddUIControlCommand : DashboardCommandBase, IDashboardCommand
    {
        /// <summary>
        /// The dashboard designer
        /// </summary>
        private DashboardDesigner _dashboardDesigner;

        /// <summary>
        /// The container
        /// </summary>
        private DashboardControlsContainer _container;

        /// <summary>
        /// The tile information
        /// </summary>
        private TileInformation _tileInformation;

        /// <summary>
        /// The control name
        /// </summary>
        private string _controlName;

        /// <summary>
        /// The guid value
        /// </summary>
        private Guid _id;

        /// <summary>
        /// The id of the custom widget
        /// </summary>
        private Guid _customWidgetKey;

        /// <summary>
        /// The old name
        /// </summary>
        private string _oldName;

        /// <summary>
        /// The display name
        /// </summary>
        private string _displayName;

        /// <summary>
        /// The row span
        /// </summary>
        private int _rowSpan;

        /// <summary>
        /// The col span
        /// </summary>
        private int _colSpan;

        /// <summary>
        /// The label
        /// </summary>
        private LabelSettings _label;

        /// <summary>
        /// The dashboard control
        /// </summary>
        private FrameworkElement _dashboardControl;

        /// <summary>
        /// The cloned relational report
        /// </summary>
        private RelationalReport _clonedRelationalReport;

        /// <summary>
        /// The control origin
        /// </summary>
        private ControlOrigin _controlOrigin;

        /// <summary>
        /// The design canvas
        /// </summary>
        private GridCanvas _designCanvas;

        /// <summary>
        /// The type of the control
        /// </summary>
        private string _controlType;

        /// <summary>
        /// The type of the sub
        /// </summary>
        private string _subType;

        /// <summary>
        /// Whether the control has been removed from selected controls.
        /// </summary>
        private bool _isNotInCanvas;

        /// <summary>
        ///     Initializes a new instance of the <see cref="AddUIControlCommand" /> class.
        /// </summary>
        /// <param name="dashboardDesigner">
        ///     The dashboard designer.
        /// </param>
        /// <param name="tileInformation">
        ///     The tile information.
        /// </param>
        /// <param name="controlName">
        ///     The control name.
        /// </param>
        /// <param name="oldName">
        ///     The old name.
        /// </param>
        /// <param name="id">
        ///     The identifier.
        /// </param>
        /// <param name="displayName">
        ///     The display name.
        /// </param>
        /// <param name="rowSpan">
        ///     The row span.
        /// </param>
        /// <param name="colSpan">
        ///     The col span.
        /// </param>
        /// <param name="label">
        ///     The label.
        /// </param>
        /// <param name="dashboardControl">
        ///     The dashboard control.
        /// </param>
        /// <param name="clonedRelationalReport">
        ///     The cloned report.
        /// </param>
        /// <param name="controlOrigin">The control Origin.</param>
        /// <param name="designCanvas">The desiGn Canvas.</param>
        /// <param name="controlType">The type of the control.</param>
        /// <param name="subType">The sub type of the control</param>
        /// <param name="isNotInCanvas">The bool value.</param>
        internal AddUIControlCommand(DashboardDesigner dashboardDesigner, TileInformation tileInformation, 
            string controlName, string oldName, Guid id,  string displayName, int rowSpan, int colSpan, 
            LabelSettings label, FrameworkElement dashboardControl, RelationalReport clonedRelationalReport, 
            ControlOrigin controlOrigin, GridCanvas designCanvas, string controlType, string subType, bool isNotInCanvas, Guid customWidgetKey)
        {
            // Nothing is validated or added here. Every argument is only kept until Execute, so
            // repeated Execute calls reuse the same name, id, spans, label settings, template and
            // report.
            _dashboardDesigner = dashboardDesigner;
            _tileInformation = tileInformation;
            _controlName = controlName;
            _oldName = oldName;
            _label = label;
            _id = id;
            _rowSpan = rowSpan;
            _colSpan = colSpan;
            _dashboardControl = dashboardControl;
            _clonedRelationalReport = clonedRelationalReport;
            _controlOrigin = controlOrigin;
            _designCanvas = designCanvas;
            _controlType = controlType;
            _subType = subType;
            _displayName = displayName;
            // Execute does not use _isNotInCanvas; Undo passes it to the delete command as its
            // deleteFromCanvas flag.
            _isNotInCanvas = isNotInCanvas;
            // Only the CustomWidget branch of Execute reads _customWidgetKey.
            this._customWidgetKey = customWidgetKey;
        }

        /// <summary>
        /// Executes this instance.
        /// </summary>
        public void Execute()
        {
            // Without tile information Execute does nothing at all. No control is added,
            // _container keeps its previous value (null on a fresh command) and RowSpanOfWidget is
            // not updated.
            if (_tileInformation != null)
            {
                // Each branch compares the type string with one ControlTypeConstants value and
                // casts the template control with as, so a template of another type arrives as
                // null. A type string that matches no branch adds nothing, but RowSpanOfWidget is
                // still set afterwards. Every add call takes the same leading arguments (tile,
                // name, old name, display name, id, spans, label) and ends with false.
                if (_controlType == ControlTypeConstants.EjRangeNavigator)
                {
                    _container = _dashboardDesigner.AddEjRangeNavigatorControl(_tileInformation, _controlName, _oldName, _displayName, _id, _rowSpan, _colSpan,
                        _label, _dashboardControl as DashboardEjRangeNavigator, _clonedRelationalReport, _controlOrigin, false);
                }
                else if (_controlType == ControlTypeConstants.EjGrid)
                {
                    // Grid, card, maps, list box, filter combo, date picker, pivot grid and range
                    // controls are added without a sub-type argument.
                    _container = _dashboardDesigner.AddEjGridControl(_tileInformation, _controlName, _oldName, _displayName, _id, _rowSpan, _colSpan, _label,
                        _dashboardControl as DashboardEjGrid, _clonedRelationalReport, _controlOrigin, false);
                }
                else if (_controlType == ControlTypeConstants.EjCard)
                {
                    _container = _dashboardDesigner.AddEjCardControl(_tileInformation, _controlName, _oldName, _displayName, _id, _rowSpan, _colSpan, _label,
                    _dashboardControl as DashboardEjCard, _clonedRelationalReport, _controlOrigin, false);
                }
                else if (_controlType == ControlTypeConstants.EjChart)
                {
                    // Chart, comparison chart, proportion chart, check box and custom widget calls
                    // also receive _subType. DashboardControlDeleteCommand fills it from the
                    // chart's ChartType for chart-like widgets.
                    _container = _dashboardDesigner.AddEjChartControl(_tileInformation, _controlName, _oldName, _displayName, _id, _rowSpan, _colSpan,
                _label, _subType, _dashboardControl as DashboardEjChart, _clonedRelationalReport, _controlOrigin, false);
                }
                else if (_controlType == ControlTypeConstants.EjComparisonChart)
                {
                    _container = _dashboardDesigner.AddEjComparisonChartControl(_tileInformation, _controlName, _oldName, _displayName, _id, _rowSpan, _colSpan,
                        _label, _subType, _dashboardControl as DashboardEjComparisonChart, _clonedRelationalReport, _controlOrigin, false);
                }
                else if (_controlType == ControlTypeConstants.EjProportionChart)
                {
                    _container = _dashboardDesigner.AddEjProportionChartControl(_tileInformation, _controlName, _oldName, _displayName, _id, _rowSpan, _colSpan,
                        _label, _subType, _dashboardControl as DashboardEjProportionChart, _clonedRelationalReport, _controlOrigin, false);
                }
                else if (_controlType == ControlTypeConstants.EjGauge)
                {
                    // The gauge call also has a sub-type parameter, but it receives string.Empty
                    // instead of _subType.
                    _container = _dashboardDesigner.AddEjGaugeControl(_tileInformation, _controlName, _oldName, _displayName, _id, _rowSpan, _colSpan, _label,
                      string.Empty, _dashboardControl as DashboardEjGauge, _clonedRelationalReport, _controlOrigin, false);
                }
                else if (_controlType == ControlTypeConstants.EjChoroplethMap)
                {
                    _container = _dashboardDesigner.AddEjChoroplethMapControl(_tileInformation, _controlName, _oldName, _displayName, _id, _rowSpan, _colSpan,
                        _label, _dashboardControl as DashboardEjChoroplethMap, _clonedRelationalReport, _controlOrigin, false);
                }
                else if (_controlType == ControlTypeConstants.EjBubbleMap)
                {
                    _container = _dashboardDesigner.AddEjBubbleMapControl(_tileInformation, _controlName, _oldName, _displayName, _id, _rowSpan, _colSpan, _label,
                     _dashboardControl as DashboardEjBubbleMap, _clonedRelationalReport, _controlOrigin, false);
                }
                else if (_controlType == ControlTypeConstants.EjTreeMap)
                {
                    _container = _dashboardDesigner.AddEjTreeMapControl(_tileInformation, _controlName, _oldName, _displayName, _id, _rowSpan, _colSpan, _label,
                        _dashboardControl as DashboardEjTreeMap, _clonedRelationalReport, _controlOrigin, false);
                }
                else if (_controlType == ControlTypeConstants.EjCheckBox)
                {
                    _container = _dashboardDesigner.AddEjCheckBoxControl(_tileInformation, _controlName, _oldName, _displayName, _id, _rowSpan, _colSpan,
                        _label, _subType, _dashboardControl as DashboardEjCheckBox, _clonedRelationalReport, _controlOrigin, false);
                }
                else if (_controlType == ControlTypeConstants.EjListBox)
                {
                    _container = _dashboardDesigner.AddEjListBoxControl(_tileInformation, _controlName, _oldName, _displayName, _id, _rowSpan, _colSpan, _label,
                        _dashboardControl as DashboardEjListBox, _clonedRelationalReport, _controlOrigin, false); 
                }
                else if (_controlType == ControlTypeConstants.EjFilterCombo)
                {
                    _container = _dashboardDesigner.AddEjFilterComboControl(_tileInformation, _controlName, _oldName, _displayName, _id, _rowSpan, _colSpan, _label,
                        _dashboardControl as DashboardEjFilterComboBox, _clonedRelationalReport, _controlOrigin, false);
                }
                else if (_controlType == ControlTypeConstants.EjDatePicker)
                {
                    _container = _dashboardDesigner.AddEjDatePicker(_tileInformation, _controlName, _oldName, _displayName, _id, _rowSpan, _colSpan, _label,
                         _dashboardControl as DashboardEjDatePicker, _clonedRelationalReport, _controlOrigin, false);
                }
                else if (_controlType == ControlTypeConstants.PivotGrid)
                {
                    _container = _dashboardDesigner.AddPivotGrid(_tileInformation, _controlName, _oldName, _displayName,  _id, _rowSpan, _colSpan, _label,
                        _dashboardControl as DashboardPivotGrid, _clonedRelationalReport, _controlOrigin, false);
                }
                else if (_controlType == ControlTypeConstants.EjRangeSlider)
                {
                    _container = _dashboardDesigner.AddEjRangeSlider(_tileInformation, _controlName, _oldName, _displayName, _id, _rowSpan, _colSpan,
                        _label, _dashboardControl as DashboardEjRangeSlider, _clonedRelationalReport, _controlOrigin, false);
                }
                else if (_controlType == ControlTypeConstants.CustomWidget)
                {
                    // The custom widget call is the only one that also receives _customWidgetKey,
                    // followed by a null final argument.
                    this._container = this._dashboardDesigner.AddCustomWidget(this._tileInformation, this._controlName, this._oldName, this._displayName, this._id,
                        this._rowSpan, this._colSpan, this._label, _subType, _dashboardControl as DashboardCustomWidget, _clonedRelationalReport, _controlOrigin, false, _customWidgetKey, null);

                }
                else if (_controlType == ControlTypeConstants.Image)
                {
                    // Before an image is added, the first designer in the main window's
                    // DashboardDesignerCollection is stored in tempCurrentDashboardDesinger and
                    // gets IsNewImageControl set to true. That designer is the first in the
                    // collection, not necessarily _dashboardDesigner.
                    MainWindow currentWindow = Application.Current.MainWindow as MainWindow;
                    currentWindow.tempCurrentDashboardDesinger = currentWindow.DashboardDesignerCollection.FirstOrDefault();
                    if (currentWindow != null && currentWindow.tempCurrentDashboardDesinger != null)
                        currentWindow.tempCurrentDashboardDesinger.IsNewImageControl = true;

                    // The image itself is added through _dashboardDesigner like every other type.
                    // After whichever branch ran, the main window's DashboardDesigner gets
                    // RowSpanOfWidget set to _rowSpan, for example 2 for a widget spanning two
                    // rows.
                    _container = _dashboardDesigner.AddDashboardImage(_tileInformation, _controlName, _oldName, _displayName, _id, _rowSpan, _colSpan, _label,
                        _dashboardControl as DashboardImage, _clonedRelationalReport, _controlOrigin, false);
                }

                (Application.Current.MainWindow as MainWindow).DashboardDesigner.RowSpanOfWidget = _rowSpan;
            }
        }

        /// <summary>
        /// Undoes this instance.
        /// </summary>
        public void Undo()
        {
            // Undo depends on _container from Execute. The delete command is created here but
            // takes its snapshot only when it executes, so the header trimmed below is what it
            // saves for a later redo. _isNotInCanvas becomes deleteFromCanvas; when it is true,
            // the delete also drops the widget from WidgetCollection and from the report's
            // Controls list.
            var deleteCommand = new DashboardControlDeleteCommand(_container, _dashboardDesigner, _designCanvas, _dashboardDesigner.CurrentDashboardReport, this._isNotInCanvas);
            // The container's current name is stored in _oldName just before the container is
            // deleted.
            this._oldName = _container.Name;
            // isMultipleDesigner is true when another designer in the main window has a report
            // control whose Name equals this container's ControlName. In that case the header
            // below is kept whole.
            bool isMultipleDesigner = (Application.Current.MainWindow as MainWindow).DashboardDesignerCollection.Any(i => i != _dashboardDesigner && _container != null && i.CurrentDashboardReport.Controls.Any(j => j.Name.Equals(_container.ControlName)));
            // Otherwise the last five characters are cut from the header text when it is at least
            // five characters long; a shorter one is left as it is.
            _container.HeaderText = _container != null && _container.HeaderText != null && _container.HeaderText.Length >= 5 && !isMultipleDesigner ? _container.HeaderText.Substring(0, _container.HeaderText.Length - 5) : _container.HeaderText;
            _container.SubTitle = _container.SubTitle;
            // The delete runs last so that its label snapshot reads the adjusted header. For
            // example, with no match in another designer, a header of "Sales Total" (11
            // characters) is stored as "Sales ", while "Sale" stays "Sale".
            deleteCommand.Execute();
        }
    }
}
