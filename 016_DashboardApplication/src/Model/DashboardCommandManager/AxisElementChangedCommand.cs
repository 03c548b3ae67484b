/*
 * Adds a field (a SchemaInfo) to one axis of a relational report, or removes it, as an undoable
 * command, and updates both the report's element lists and the drop box that shows them. Execute
 * first fills in a missing data engine or dashboard report, makes the target report active, and
 * maps the element kind onto the field's AxisType. When adding, it puts the field into the report
 * list that matches the kind (ColumnElements, RowElements, Calculations or a custom widget role)
 * and into the box. When removing, it finds which designer box held the field and strips every
 * field with the same UniqueColumnName from the report lists. It then refreshes the box, registers
 * the report with the dashboard if it is missing, and sends a deferred widget notification only
 * inside a live transaction. Undo flips the add flag and re-runs Execute, so both directions share
 * one path; the box and kind found while removing stay in the fields for later calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.DesignLayout;
using DashboardApplication.Modules.Controls;
using DashboardApplication.Modules.SchemaDesigner;
using Newtonsoft.Json.Linq;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;

namespace DashboardApplication.Model.DashboardCommandManager
{
    public class AxisElementChangedCommand : DashboardCommandBase, IDashboardCommand
    {
        /// <summary>
        /// The main window is read once, when the command is built; its DashboardDesigner holds the
        /// temp copies and the abort flag that Execute reads and writes.
        /// </summary>
        private MainWindow _mainWindow = Application.Current.MainWindow as MainWindow;
        private RelationalReport _activeReport;
        private SchemaInfo _schema;
        /// <summary>
        /// The remove path overwrites this with the kind of the box the field was found in, and a
        /// later Execute then uses that kind.
        /// </summary>
        private AxisElementType _axisType;
        /// <summary>
        /// True adds the field and false removes it; Undo flips this around a call to Execute.
        /// </summary>
        private bool _isAdd;
        private AxisElementBox _axisElementBox;
        /// <summary>
        /// When set, the field is inserted at _dropindex in both the report list and the box,
        /// instead of being appended.
        /// </summary>
        private bool _hasDropIndex;
        /// <summary>
        /// Must lie between 0 and the target list's count, or List.Insert and
        /// ObservableCollection.Insert throw ArgumentOutOfRangeException.
        /// </summary>
        private int _dropindex;
        /// <summary>
        /// Taken from the designer at construction and may be null there; Execute fills it in
        /// before any use.
        /// </summary>
        private RelationalEngine _dataEngine;
        private RelationalSchemaDesigner _relationalSchemaDesigner;
        /// <summary>
        /// May also be null at construction; Execute falls back to the main window's current
        /// report.
        /// </summary>
        private DashboardReport _currentReport;

        /// <summary>
        /// relationalSchemaDesigner must not be null, because its DataEngine and
        /// CurrentDashboardReprt are read here.
        /// </summary>
        public AxisElementChangedCommand(RelationalReport activeReport, SchemaInfo schema, AxisElementType axisType, bool isAdd, AxisElementBox axisElementBox, bool hasDropIndex, int dropIndex, RelationalSchemaDesigner relationalSchemaDesigner)
        {
            _activeReport = activeReport;
            _schema = schema;
            _axisType = axisType;
            _isAdd = isAdd;
            _axisElementBox = axisElementBox;
            _hasDropIndex = hasDropIndex;
            _dropindex = dropIndex;
            _relationalSchemaDesigner = relationalSchemaDesigner;
            _dataEngine = relationalSchemaDesigner.DataEngine;
            _currentReport = relationalSchemaDesigner.CurrentDashboardReprt;
        }
        /// <summary>
        /// Runs either the add or the remove depending on _isAdd, then refreshes, registers and
        /// notifies; Undo reuses this same method with the flag inverted.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "item")]
        public void Execute()
        {
            // Without an engine from the designer, the engine of the field's own data source is used.
            _dataEngine = _dataEngine == null ? DataSourceWizardViewModel.RdbDictionary[_schema.DataSourceName].DataEngine : _dataEngine;
            // Everything after this line assumes _currentReport is non-null.
            _currentReport = _currentReport == null ? _mainWindow.DashboardDesigner.CurrentDashboardReport : _currentReport;
            // When the active report is a custom widget, it is left in place; otherwise the target
            // report is made active by name, so the changes below land on it.
            if (!_currentReport.ActiveReport.IsCustomWidget)
            {
                _currentReport.SetActiveReport(_activeReport.ReportName);
            }
            // Kinds not matched by this chain keep the AxisType the field already had.
            if (_axisType == AxisElementType.Filter)
            {
                _schema.AxisType = AxisType.Filter;
            }
            else if (_axisType == AxisElementType.GeoFilter)
            {
                _schema.AxisType = AxisType.GeoFilter;
            }
            // A field of a box that shares ColumnElements carries the box's kind, which the box lists
            // it by (RefreshAxisElement); a value box's field the kind its widget reads its value by.
            else if (_axisType == AxisElementType.Columns)
            {
                var controlType = _relationalSchemaDesigner.ControlType;
                // Worked example: Chart or ProportionChart gives PlotAxis, Card gives FactorValue,
                // Gauge gives ActualValue, and any other control gives Columns.
                _schema.AxisType = controlType == RelationalControlType.Chart || controlType == RelationalControlType.ProportionChart ? AxisType.PlotAxis
                    : controlType == RelationalControlType.Card ? AxisType.FactorValue : controlType == RelationalControlType.Gauge ? AxisType.ActualValue : AxisType.Columns;
            }
            else if (_axisType == AxisElementType.SecondaryColumns || _axisType == AxisElementType.BubbleColumns || _axisType == AxisElementType.SparklineTooltip || _axisType == AxisElementType.Additionalaxis)
            {
                // These kinds share their member names with AxisType values, so the name is parsed
                // case-insensitively; for example, BubbleColumns becomes AxisType.BubbleColumns.
                _schema.AxisType = (AxisType)Enum.Parse(typeof(AxisType), _axisType.ToString(), true);
            }
            if (_isAdd)
            {
            // Copies of the field and the target box are kept on the designer before the add
            // changes anything.
            _mainWindow.DashboardDesigner.tempSchema = _schema.Clone() as SchemaInfo;
            _mainWindow.DashboardDesigner.prevAxisElementBox = _axisElementBox;
                // A widget is wired up only when one already exists on the dashboard under the
                // report's name.
                if (_activeReport.ReportName != null && _currentReport.WidgetCollection.Count > 0 && _currentReport.WidgetCollection.Keys.Contains(_activeReport.ReportName))
                {
                    var widget = _currentReport.WidgetCollection[_activeReport.ReportName];
                    var ejWidget = widget as DashboardDataControl;
                    // A widget that lacks an engine or a report gets this command's, so it can
                    // render the new field.
                    if (ejWidget != null && ejWidget.DataEngine == null)
                        ejWidget.DataEngine = _dataEngine;
                    if (ejWidget != null && ejWidget.CurrentDashboardReport == null)
                        ejWidget.CurrentDashboardReport = _currentReport;
                    // For a gauge that receives a calculation, if no column, row or calculation of
                    // the report is sorted yet, the new field is sorted ascending; otherwise it
                    // keeps its own direction.
                    if (widget != null && (widget as DashboardEjGauge) != null && _axisType == AxisElementType.Calculation)
                    {
                        if ((_activeReport.ColumnElements.Concat(_activeReport.RowElements).Concat(_activeReport.Calculations)).All(i => i.SortDirection == SortDirection.None))
                            _schema.SortDirection = SortDirection.Ascending;
                    }
                }
                // The collection is created on first use, so the inserts and adds below never hit
                // null.
                if (_axisElementBox.SchemaInfos == null)
                {
                    _axisElementBox.SchemaInfos = new System.Collections.ObjectModel.ObservableCollection<SchemaInfo>();
                }
                switch (_axisType)
                {
                    case AxisElementType.Column:
                    case AxisElementType.Columns:
                    case AxisElementType.SecondaryColumn:
                    case AxisElementType.SecondaryColumns:
                    case AxisElementType.BubbleColumns:
                    case AxisElementType.SparklineTooltip:
                    case AxisElementType.Additionalaxis:
                    case AxisElementType.Filter:
                    case AxisElementType.GeoFilter:
                    case AxisElementType.GeoLocation:
                    case AxisElementType.CategoricalColumn:
                    case AxisElementType.Sparkline:
                        // With a drop position, the field goes into ColumnElements and the box
                        // only if the box lists no field with the same UniqueColumnName, but
                        // ReportColumnCount rises either way. Example: dropping Sales at 1 into a
                        // box holding [A, B] gives [A, Sales, B].
                        if (_hasDropIndex)
                        {
                            if (!_axisElementBox.SchemaInfos.Any(i => i.UniqueColumnName != null && i.UniqueColumnName.Equals(_schema.UniqueColumnName)))
                            {
                                _activeReport.ColumnElements.Insert(_dropindex, _schema);
                                _axisElementBox.SchemaInfos.Insert(_dropindex, _schema);
                            }
                            _activeReport.ReportColumnCount++;
                        }
                        else
                        {
                        // Without a drop position, the field is only appended to ColumnElements;
                        // the box collection is not touched here.
                        _activeReport.ColumnElements.Add(_schema);
                            _activeReport.ReportColumnCount++;
                        }
                        break;
                    // With a drop position, each role of the active report is visited. For the
                    // role named by CustomAxisType, when the box does not yet hold the field, the
                    // field is inserted at _dropindex there and in the box. Otherwise any field
                    // with the same UniqueColumnName is removed from that role. ReportColumnCount
                    // rises once per role visited.
                    case AxisElementType.CustomWidget:
                        if (_hasDropIndex)
                        {
                            foreach (var key in _axisElementBox.CurrentDashboardReprt.ActiveReport.CustomWidgetElements)
                            {
                                if (key.ElementName.Equals(_axisElementBox.CustomAxisType) && !_axisElementBox.SchemaInfos.Any(i => i.UniqueColumnName != null && i.UniqueColumnName.Equals(_schema.UniqueColumnName)))
                                {
                                    key.CustomElements.Insert(_dropindex, _schema);
                                    _axisElementBox.SchemaInfos.Insert(_dropindex, _schema);
                                }
                                else if (key.CustomElements.Any(i => i.UniqueColumnName != null && i.UniqueColumnName.Equals(_schema.UniqueColumnName)))
                                {
                                    var index = key.CustomElements.FindIndex(i => i.UniqueColumnName.Equals(_schema.UniqueColumnName));
                                    key.CustomElements.RemoveAt(index);
                                }
                                _activeReport.ReportColumnCount++;
                            }
                        }
                        else
                        {
                            // Without a drop position, the field is appended to the box, and the
                            // count raised, once for each role whose name equals CustomAxisType;
                            // the roles' CustomElements lists are not changed here.
                            foreach (var key in _axisElementBox.CurrentDashboardReprt.ActiveReport.CustomWidgetElements.Where(i => i.ElementName == _axisElementBox.CustomAxisType))
                            {
                                _axisElementBox.SchemaInfos.Add(_schema);
                                _activeReport.ReportColumnCount++;
                            }
                        }
                        break;
                    // Calculations follow the same insert-or-append rule as columns, but target
                    // the report's Calculations list.
                    case AxisElementType.Calculation:
                    case AxisElementType.Calculations:
                        if (_hasDropIndex)
                        {
                            if (!_axisElementBox.SchemaInfos.Any(i => i.UniqueColumnName != null && i.UniqueColumnName.Equals(_schema.UniqueColumnName)))
                            {
                                _activeReport.Calculations.Insert(_dropindex, _schema);
                                _axisElementBox.SchemaInfos.Insert(_dropindex, _schema);
                            }
                            _activeReport.ReportColumnCount++;
                        }

                        else
                        {
                        _activeReport.Calculations.Add(_schema);
                            _activeReport.ReportColumnCount++;
                        }
                        break;
                    // Rows follow the same rule, targeting RowElements.
                    case AxisElementType.Row:
                    case AxisElementType.Rows:
                        if (_hasDropIndex)
                        {
                            if (!_axisElementBox.SchemaInfos.Any(i => i.UniqueColumnName != null && i.UniqueColumnName.Equals(_schema.UniqueColumnName)))
                            {
                                _activeReport.RowElements.Insert(_dropindex, _schema);
                                _axisElementBox.SchemaInfos.Insert(_dropindex, _schema);
                            }
                            _activeReport.ReportColumnCount++;
                        }
                        else
                        {
                        _activeReport.RowElements.Add(_schema);
                            _activeReport.ReportColumnCount++;
                        }
                        break;
                    // Any other kind only lands in the box; the report lists and ReportColumnCount
                    // stay as they are.
                    default:
                        _axisElementBox.SchemaInfos.Add(_schema);
                        break;
                }
            }
            else
            {
                // Snapshots of the report and the field are stored on the designer before anything
                // is taken out.
                _mainWindow.DashboardDesigner.tempReport = _activeReport.Clone() as RelationalReport;
                _mainWindow.DashboardDesigner.tempSchema = _schema.Clone() as SchemaInfo;
                // When these four boxes exist, the field is removed from each box in turn until
                // one reports a hit, and that box and its kind are kept for the refresh below.
                if (_relationalSchemaDesigner != null && _relationalSchemaDesigner.ColumnAxisBox != null && _relationalSchemaDesigner.SecondaryColumnAxisBox != null && _relationalSchemaDesigner.RowAxisBox != null && _relationalSchemaDesigner.CalculationAxisBox != null)
                {
                    if (_relationalSchemaDesigner.ColumnAxisBox.SchemaInfos.Remove(_schema))
                    {
                        _axisElementBox = _relationalSchemaDesigner.ColumnAxisBox;
                        _axisType = AxisElementType.Column;
                    }
                    else if (_relationalSchemaDesigner.SecondaryColumnAxisBox.SchemaInfos.Remove(_schema))
                    {
                        _axisElementBox = _relationalSchemaDesigner.SecondaryColumnAxisBox;
                        // A field taken from the secondary column box is recorded with the plain
                        // Column kind.
                        _axisType = AxisElementType.Column;
                    }
                    else if (_relationalSchemaDesigner.RowAxisBox.SchemaInfos.Remove(_schema))
                    {
                        _axisElementBox = _relationalSchemaDesigner.RowAxisBox;
                        _axisType = AxisElementType.Row;
                    }
                    else if (_relationalSchemaDesigner.SparklineAxisBox.SchemaInfos.Remove(_schema))
                    {
                        _axisElementBox = _relationalSchemaDesigner.SparklineAxisBox;
                        _axisType = AxisElementType.Sparkline;
                    }
                    else if (_relationalSchemaDesigner.CalculationAxisBox.SchemaInfos.Remove(_schema))
                    {
                        _axisElementBox = _relationalSchemaDesigner.CalculationAxisBox;
                        _axisType = AxisElementType.Calculation;
                    }
                    else if ((Application.Current.MainWindow as MainWindow).DashboardDesigner.SelectedControl is DashboardCustomWidget && _axisElementBox != null)
                    {
                        // The widget's role definitions come from the main window's CustomWidgets
                        // entry for the box's CustomWidgetKey, and the definition whose
                        // DisplayName equals the box's CustomAxisType is picked.
                        List<DataFields> dataFieldsList = (Application.Current.MainWindow as MainWindow).CustomWidgets[_axisElementBox.CustomWidgetKey].DataFields;
                        DataFields dataRole = dataFieldsList.FirstOrDefault(i => i.DisplayName == _axisElementBox.CustomAxisType);
                        foreach (var key in _relationalSchemaDesigner.CurrentDashboardReprt.ActiveReport.CustomWidgetElements.Where(i => i.ElementName == _axisElementBox.CustomAxisType && i.ElementName == dataRole.DisplayName))
                        {
                            key.CustomElements.Remove(_schema);
                            _axisType = AxisElementType.CustomWidget;
                            // Definitions are paired with the report's roles by position, so the
                            // i-th DataFields entry is checked against the i-th element. Example:
                            // two roles with Min 1 and Min 2, none optional, each holding one
                            // field: the first passes, the second fails.
                            int i = 0;
                            bool isConfigured = false;
                            foreach (var values in _relationalSchemaDesigner.CurrentDashboardReprt.ActiveReport.CustomWidgetElements)
                            {
                                // A role counts as satisfied when it is optional or still holds at
                                // least its minimum. The walk stops at the first unsatisfied role,
                                // and the widget is then marked as not configured.
                                isConfigured = dataFieldsList[i].Optional || dataFieldsList[i].Min <= values.CustomElements.Count;
                                i++;
                                if (!isConfigured)
                                    break;
                            }
                            // Only a failed check touches IsControlConfigured; a passing check
                            // leaves the flag as it was.
                            if (!isConfigured)
                            {
                                ((Application.Current.MainWindow as MainWindow).DashboardDesigner.SelectedControl as DashboardCustomWidget).IsControlConfigured = false;
                            }
                        }
                    }
                    // Whichever box held the field, every field with the same UniqueColumnName is
                    // then dropped from the designer's active report columns, rows and
                    // calculations, so duplicates go as well.
                    _relationalSchemaDesigner.CurrentDashboardReprt.ActiveReport.ColumnElements.RemoveAll(i => i.UniqueColumnName == _schema.UniqueColumnName);
                    _relationalSchemaDesigner.CurrentDashboardReprt.ActiveReport.RowElements.RemoveAll(i => i.UniqueColumnName == _schema.UniqueColumnName);
                    _relationalSchemaDesigner.CurrentDashboardReprt.ActiveReport.Calculations.RemoveAll(i => i.UniqueColumnName == _schema.UniqueColumnName);
                }
                else
                {
                    // Without the designer's boxes, the kind alone picks which list of
                    // _activeReport loses its fields with that UniqueColumnName; unlisted kinds
                    // leave the report lists untouched.
                    switch (_axisType)
                    {
                        case AxisElementType.Column:
                        case AxisElementType.SecondaryColumn:
                        case AxisElementType.GeoLocation:
                        case AxisElementType.Sparkline:
                            _activeReport.ColumnElements.RemoveAll(i => i.UniqueColumnName == _schema.UniqueColumnName);
                            break;
                        case AxisElementType.Calculation:
                            _activeReport.Calculations.RemoveAll(i => i.UniqueColumnName == _schema.UniqueColumnName);
                            break;
                        case AxisElementType.Row:
                            _activeReport.RowElements.RemoveAll(i => i.UniqueColumnName == _schema.UniqueColumnName);
                            break;
                    }
                    if (_axisElementBox.SchemaInfos != null)
                        _axisElementBox.SchemaInfos.Remove(_schema);
                }
            }

            // The box redraws from the report, so this must run after the lists above have
            // changed.
            if (_axisElementBox != null)
            {
                if (_axisElementBox != null && _axisElementBox.CurrentDashboardReprt != null)
                {
                    _axisElementBox.RefreshAxisElement(_axisElementBox.CurrentDashboardReprt);
                }
            }

            // A report not yet in the dashboard's Reports collection is added, so the report that
            // was edited belongs to the dashboard afterwards.
            if (_currentReport.Reports.FindReportByName(_activeReport.ReportName) == null)
            {
                _currentReport.Reports.Add(_activeReport);
            }
            
            // The widget is notified only for a fresh action inside an open transaction; during
            // undo or redo, outside a transaction, after abort, or with a null engine or report,
            // nothing is sent.
            if (!DashboardCommandManagerInformation.IsInRedo() &&
                !DashboardCommandManagerInformation.IsInUndo() && 
                DashboardCommandManagerInformation.IsInTransaction() && _mainWindow.DashboardDesigner != null  && _dataEngine != null  && _currentReport != null  && !_mainWindow.DashboardDesigner.isAbortClicked)
            {
                _mainWindow.DashboardDesigner.NotifyActiveColumnChanged(_dataEngine, _currentReport, _schema, DashboardDesigner.WidgetNotificationType.Defer);
            }
            // After an add, the abort flag is cleared, so it no longer suppresses the notification
            // of later commands.
            if (_isAdd)
                _mainWindow.DashboardDesigner.isAbortClicked = false;
        }

        /// <summary>
        /// Runs the opposite operation with the same field, box and drop position, then restores
        /// the flag, so a later Execute repeats the original direction.
        /// </summary>
        public void Undo()
        {
            _isAdd = !_isAdd;
            Execute();
            _isAdd = !_isAdd;
        }

        /// <summary>
        /// Sends a deferred notification without a specific field; it is skipped while the engine
        /// or the report is still null, for example before the first Execute has filled them in.
        /// </summary>
        public void NotifyChanges()
        {
            if (_mainWindow.DashboardDesigner != null && _dataEngine != null && _currentReport != null)
            {
                _mainWindow.DashboardDesigner.NotifyActiveColumnChanged(_dataEngine, _currentReport, null, DashboardDesigner.WidgetNotificationType.Defer);
            }
        }
    }
}
