/*
 * Handles a SchemaInfo field dropped onto an axis box's ListBox and turns it into an
 * AxisElementChangedCommand on the active report. The handler first resets the drop target's look.
 * It then takes one of two paths. A custom-widget report checks the widget data role's capacity,
 * updates the widget's configured state and queues the command. Every other report works on a
 * clone of the field: it sets format, sort and column type for the control type and axis, queues
 * alert boxes for combinations it refuses, removes earlier placements of the same field, and trims
 * single-slot axes before registering the command. Local flags set by the alerts
 * (isNotToAllowLargeData, isDrillAlertShown, isExpressionDrillAlertShown, invalidSchemaColumn)
 * decide whether the command is registered, and the shared transaction is opened only when none is
 * already active.
 */
using System;
using System.Windows.Controls;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using System.IO;
using System.Xml;
using Syncfusion.Dashboard.Base.Data;
using DashboardApplication.Model.DashboardCommandManager;
using DashboardApplication.DesignLayout;
using System.Windows.Media;
using DashboardApplication.Views;
using DashboardApplication.DesignerLogManager;
using Syncfusion.Dashboard.Base.Serialization;
using System.Xml.Serialization;
using DashboardApplication.CustomControls;
using DashboardApplication.Localization;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.JavaScript.DataVisualization;
using DashboardApplication.Modules.Controls;
using DashboardApplication.DashboardControls;
using System.Windows.Controls.Ribbon;
using System.Windows.Threading;

namespace DashboardApplication.Modules.SchemaDesigner
{
    /// <summary>
    /// Provides the ability to display the DataFields with in the container.
    /// <para>
    ///  Use <see cref="AxisElementBox"/> to display the schemainfo collection elements of <see cref="IDataEngine.SchemaInfoCollection"/> within a accordian item.
    /// </para>
    /// </summary>
    /// <example>
    /// <code lang="XAML">
    /// <![CDATA[<schemaviewer:AxisElementBox></schemaviewer:AxisElementBox>]]>
    /// </code>
    /// </example>
    public partial class AxisElementBox : UserControl
    {
        #region Events

        /// <summary>
        /// Raised when the DataField is dropped in the listbox.
        /// </summary>
        /// <param name="sender">
        /// Object <see cref="object"/>
        /// </param>
        /// <param name="e">
        /// Describes all of the event data:<see cref="DragEventArgs"/>
        /// </param>
        [SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals")]
        private void ListBox_Drop(object sender, DragEventArgs e)
        {
            // Walks up the visual tree from this box to the hosting ControlDesigner. That designer
            // supplies the relational schema designer, its data engine and the hosted control that
            // later steps read and modify.
            ControlDesigner controlDesigner = ResizingAdorner.FindParent<ControlDesigner>(this);
            // For a filter-area host, the schema designer is given this box's own DataEngine and
            // report. Later reads of controlDesigner.RelationalSchemaDesigner.DataEngine therefore
            // see the engine bound to this box, and so does the command built with that schema
            // designer.
            if (ControlName is DashboardFilterArea)
            {
                controlDesigner.RelationalSchemaDesigner.DataEngine = this.DataEngine;
                controlDesigner.RelationalSchemaDesigner.CurrentDashboardReprt = this.CurrentDashboardReprt;
            }
            // The sender is cast, not assumed. If the sender is not a ListBox, listBox stays null
            // and both border resets below are skipped.
            ListBox listBox = sender as ListBox;
            if (controlDesigner != null)
            {
                // Adorners on the hosting designer are removed before any validation. A drop that
                // is rejected further down still leaves the designer without them.
                controlDesigner.RemoveAdorners();
            }
            if (listBox != null)
            {
                // The border brush is parsed from a hex colour string and, just below, the
                // thickness is set to one pixel. Both run before any check, so they apply to
                // accepted and rejected drops alike.
                listBox.BorderBrush = new BrushConverter().ConvertFromString("#FFB9B9B9") as System.Windows.Media.Brush;
            }
            if (listBox != null)
            {
                listBox.BorderThickness = new Thickness(1);
            }
            // The instance's Execute is called after the static SetCommand has registered the
            // AxisElementChangedCommand. StartTransaction, IsInTransaction and SetCommand are
            // called on the type itself, so the transaction state lives outside this handler.
            DashboardCommandManagerInformation command = new DashboardCommandManagerInformation();
            // Every command built in this handler passes this flag, and nothing changes it, so
            // each registered change is an add.
            bool isAdd = true;
            // hasDropIndex and dropIndex tell the command where to insert the field. dropIndex
            // starts from the box's Position and is later replaced by the hovered item's index, or
            // reset to 0 when a single-slot axis is emptied first.
            bool hasDropIndex = false;
            int dropIndex = 0;
            // Holds the index at which the same field already sits in a report collection, or -1
            // from FindIndex when it is absent. A field is removed and re-added only when this
            // index differs from dropIndex.
            int previousDropIndex = 0;
            // Set when a drill-down alert is queued for a chart row drop; while it is true, the
            // list-source path does not register the command.
            bool isDrillAlertShown = false;
            // Set by the validation of SSAS and aggregated expressions. When true, the list-source
            // block and the tree/expression block skip the add entirely.
            bool invalidSchemaColumn = false;
            // Counterpart of isDrillAlertShown for drops coming from the tree or the expression
            // list; it blocks only that path's command.
            bool isExpressionDrillAlertShown = false;
            // Starts true and is cleared whenever an alert that refuses the drop is queued. The
            // general paths register the command only while it is still true, so the alert shows
            // and the report is left unchanged.
            bool isNotToAllowLargeData = true;
            e.GetPosition(listBox);
            // GetData returns null when the drag payload carries no SchemaInfo format. info is the
            // same object as a typed reference, and the rest of the handler reads both.
            object data = e.Data.GetData(typeof(SchemaInfo));
            var info = data as SchemaInfo;
            // customSchemaInfo is a clone of the dragged field, or an empty SchemaInfo when there
            // is no payload. The custom-widget path edits and submits the clone, while info keeps
            // the dragged field's identity for duplicate and index lookups.
            SchemaInfo customSchemaInfo = data != null ? info.Clone() as SchemaInfo : new SchemaInfo();
            // The flag is cleared when the hosted control is not a DashboardCustomWidget. As a
            // result, the custom-widget branch below runs only when the flag is set and the host
            // really is a custom widget.
            if (!(controlDesigner.Control is Controls.DashboardCustomWidget) && CurrentDashboardReprt.ActiveReport.IsCustomWidget)
            {
                CurrentDashboardReprt.ActiveReport.IsCustomWidget = false;
            }

            // Debug logging adds field, axis, data type, data source and control type to the
            // shared parameter dictionary, then logs one event under the ControlDesign module.
            if (DesignerLogManager.EventLogger.EventLog.IsDebugEnabled)
            {
                EventLogger.ParameterDictionary.Add("Field", data.ToString());
                EventLogger.ParameterDictionary.Add("Axis Type", this.AxisType.ToString());
                EventLogger.ParameterDictionary.Add("DateType", info.DataType);
                EventLogger.ParameterDictionary.Add("DataSourcename", info.DataSourceName);
                EventLogger.ParameterDictionary.Add("ControlType", this.ControlType.ToString());
                EventLogger.LogEvent("A Field is drag and dropped in the axis element box", EventLogger.Module.ControlDesign);
            }

            // Custom-widget path: fields go to named CustomWidgetElements governed by the widget's
            // data roles, instead of the report's Column, Row and Calculation collections.
            if (CurrentDashboardReprt.ActiveReport.IsCustomWidget)
            {
                // The engine is taken from the schema designer, so the SSAS checks in this branch
                // use the same engine that the command's schema designer holds.
                DataEngine = controlDesigner.RelationalSchemaDesigner.DataEngine;
                // The widget's DataFields are looked up by CustomWidgetKey on the main window.
                // Further down they are indexed by position in step with
                // ActiveReport.CustomWidgetElements, so the two lists must stay in the same order.
                var customWidgetInstance = (Application.Current.MainWindow as MainWindow).CustomWidgets[CustomWidgetKey].DataFields;
                ObservableCollection<SchemaInfo> columnsLabels = new ObservableCollection<SchemaInfo>();
                columnsLabels.Add(data as SchemaInfo);
                // dataRole is the widget role whose DisplayName equals this box's CustomAxisType.
                // Its Max caps how many fields the element may hold, its Min decides when the
                // column is reported and the widget counts as configured, and its ValueType
                // becomes the clone's CustomColumnType.
                DataFields dataRole = customWidgetInstance.FirstOrDefault(i => i.DisplayName == CustomAxisType);

                if (info != null)
                {
                    // SSAS tree nodes of type Category or Measures are grouping nodes, not fields,
                    // so such a drop ends here with no change.
                    if ((data == null) || (DataEngine.ConnectionType == ConnectionProviderType.SSAS && (info.TreeNodeType == NodeType.Category || info.TreeNodeType == NodeType.Measures)))
                    {
                        return;
                    }
                }

                // A field already in the box with the same UniqueColumnName and WysiwgFunction is
                // refused. For example, Sales with Sum present and Sales with Sum dropped returns
                // at once. The drop is also refused while any entry has a null or empty
                // UniqueColumnName.
                if (SchemaInfos.Any(i => i.UniqueColumnName == info.UniqueColumnName && i.WysiwgFunction == info.WysiwgFunction) || (SchemaInfos.Any((i) => string.IsNullOrEmpty(i.UniqueColumnName))))
                {
                    return;
                }

                // A Position inside [0, Count) is used directly. Anything else clamps to the last
                // index: with Count 3 and Position 5, dropIndex becomes 2, and with an empty box
                // it becomes 0. Math.Abs has no effect because Position is already non-negative
                // here.
                if (Position < SchemaInfos.Count && Position > -1)
                {
                    hasDropIndex = true;
                    dropIndex = Math.Abs(Position);
                }
                else
                {
                    hasDropIndex = true;
                    dropIndex = (SchemaInfos.Count == 0) ? 0 : SchemaInfos.Count - 1;
                }

                // Measures, calculations, and SSAS category or time attributes are set to
                // Descending sort. Both the dragged info and the clone are changed, so the source
                // field keeps this setting too.
                if (info.ColumnType == FieldType.Measure || info.ColumnType == FieldType.Calculation || (DataEngine.ConnectionType == ConnectionProviderType.SSAS && (info.ColumnType == FieldType.CategoryAttribute || info.ColumnType == FieldType.TimeAttribute)))
                {
                    info.SortDirection = Syncfusion.Dashboard.Base.Data.SortDirection.Descending;
                    customSchemaInfo.SortDirection = Syncfusion.Dashboard.Base.Data.SortDirection.Descending;
                }
                // Marks the clone so it is recognised as a custom-widget field once the command
                // adds it.
                customSchemaInfo.SchemaFromCustomWidget = true;
                // Each element whose ElementName equals this box's axis is handled. If none
                // matches, or every match already holds the field at dropIndex, the loop ends
                // without returning and the drop falls through to the general path below.
                foreach (var item in CurrentDashboardReprt.ActiveReport.CustomWidgetElements.Where(i => i.ElementName == CustomAxisType))
                {
                    // Finds the field's current slot in the element, or -1 if it is absent.
                    // Dropping a field onto its own slot changes nothing for that element.
                    previousDropIndex = item.CustomElements.FindIndex(i => (i.UniqueColumnName == info.UniqueColumnName && i.WysiwgFunction == info.WysiwgFunction));
                    if (!previousDropIndex.Equals(dropIndex))
                    {
                        // With a positive Max, a full element has the entry at index Max-1
                        // removed, and dropIndex becomes the new count so the field is appended.
                        // For example, Max 2 with [A, B] removes B and sets dropIndex to 1. With
                        // Max below 1, the raw dragged field is added directly to the element.
                        if (dataRole.Max >= 1)
                        {
                            if (item.CustomElements.Count < dataRole.Max)
                            {
                                hasDropIndex = true;
                            }
                            else
                            {
                                item.CustomElements.Remove(item.CustomElements[dataRole.Max - 1]);
                                hasDropIndex = true;
                                dropIndex = (item.CustomElements.Count == 0) ? 0 : item.CustomElements.Count;
                            }
                        }
                        else
                        {
                            item.CustomElements.Add(data as SchemaInfo);
                        }

                        // The designer is notified of the active column only when a designer and
                        // engine exist and the element already holds at least dataRole.Min
                        // entries.
                        if (((Application.Current.MainWindow as MainWindow).DashboardDesigner != null) && (controlDesigner.RelationalSchemaDesigner.DataEngine != null) && (dataRole.Min <= item.CustomElements.Count))
                        {
                            (Application.Current.MainWindow as MainWindow).DashboardDesigner.NotifyActiveColumnChanged(controlDesigner.RelationalSchemaDesigner.DataEngine, CurrentDashboardReprt, info);
                        }

                        // The drag source is read from a named "DragSource" data slot. A ListBox
                        // there means the field is being moved from another axis box.
                        object dragSource = e.Data.GetData("DragSource");
                        ListBox listSource = dragSource as ListBox;
                        // The first entry whose UniqueColumnName is "BlueDottedSchema" is removed
                        // from the box before the real field is added.
                        SchemaInfo schemaInfo = SchemaInfos.FirstOrDefault(i => i.UniqueColumnName == "BlueDottedSchema");
                        SchemaInfos.Remove(schemaInfo);
                        // The clone is placed on the custom axis and typed with the role's
                        // ValueType, so the command stores it with the column type the widget
                        // expects.
                        customSchemaInfo.AxisType = Syncfusion.Dashboard.Base.Data.AxisType.CustomAxis;
                        customSchemaInfo.CustomColumnType = dataRole.ValueType;
                        // Outside SSAS, when ChangeUniqueColumnName accepts the drag source, the
                        // clone gets a new unique name built from ReportColumnCount and
                        // ControlType, and then a date format.
                        if (controlDesigner.RelationalSchemaDesigner.DataEngine.ConnectionType != ConnectionProviderType.SSAS)
                        {
                            if (ChangeUniqueColumnName(dragSource))
                            {
                                customSchemaInfo.UniqueColumnName = GetModifiedUniqeColumnName(CurrentDashboardReprt.ActiveReport.ReportColumnCount, ControlType);

                                if (ControlType != RelationalControlType.DatePicker && ControlType != RelationalControlType.FilterArea)
                                {
                                    // In the general branch, DateTime fields whose ActualDataType
                                    // is "time" get HH_mm_ss and other DateTime fields get
                                    // dd_MM_yyyy. DatePicker and FilterArea instead get yyyy for
                                    // DateTime and otherwise copy the dragged field's own format.
                                    // Non-DateTime fields keep their format in both branches.
                                    customSchemaInfo.DateTimeFormat = customSchemaInfo.DataType.Equals("DateTime", StringComparison.Ordinal) ? customSchemaInfo.ActualDataType == "time" ? DateTimeFormat.HH_mm_ss : DateTimeFormat.dd_MM_yyyy : customSchemaInfo.DateTimeFormat;
                                }
                                else
                                {
                                    customSchemaInfo.DateTimeFormat = customSchemaInfo.DataType.Equals("DateTime", StringComparison.Ordinal) ? DateTimeFormat.yyyy : info.DateTimeFormat;
                                }
                            }
                        }
                        // When the field comes from another axis ListBox, except the SSAS
                        // expression list, the entry matching info is removed from the element.
                        // Any TopN filter with the same UniqueColumnName goes with it, and the
                        // axis display is refreshed.
                        if (listSource != null)
                        {
                            if (!(listSource.Name == "ExpressionList" && controlDesigner.RelationalSchemaDesigner.DataEngine.ConnectionType == ConnectionProviderType.SSAS))
                            {
                                if (!invalidSchemaColumn)
                                {
                                    if (item.CustomElements.Any(i => i == info))
                                    {
                                        SchemaInfo schemain = item.CustomElements.FirstOrDefault(i => i == info);
                                        if (CurrentDashboardReprt.ActiveReport.TopNFilterElements.FirstOrDefault(i => i.UniqueColumnName == schemain.UniqueColumnName) != null)
                                        {
                                            CurrentDashboardReprt.ActiveReport.TopNFilterElements.Remove(schemain);
                                        }
                                        item.CustomElements.Remove(schemain);
                                        RefreshAxisElement(CurrentDashboardReprt);
                                    }
                                }
                            }
                        }

                        // A second lookup of the hosting designer; its RelationalSchemaDesigner is
                        // handed to the command below.
                        ControlDesigner controlDesigner1 = ResizingAdorner.FindParent<ControlDesigner>(this);
                        int columnElementCount = 0;
                        bool enableCustomWidgetControl = false;
                        // The selected control is read as a DashboardCustomWidget; its
                        // IsControlConfigured flag is set from the role check that follows.
                        DashboardCustomWidget control = (Application.Current.MainWindow as MainWindow).DashboardDesigner.SelectedControl as DashboardCustomWidget;
                        // Roles and elements are walked pairwise. A role is satisfied when it is
                        // Optional or its element holds at least Min entries, and the walk stops
                        // at the first unsatisfied role. For example, with two Min-1 roles holding
                        // 1 and 0 entries, the result is false. The counts are taken before the
                        // command adds the new field, and with no elements the flag stays false.
                        foreach (var item1 in CurrentDashboardReprt.ActiveReport.CustomWidgetElements)
                        {
                            enableCustomWidgetControl = customWidgetInstance[columnElementCount].Optional ? true : customWidgetInstance[columnElementCount].Min <= item1.CustomElements.Count ? true : false;
                            columnElementCount++;
                            if (!enableCustomWidgetControl)
                            {
                                break;
                            }
                        }
                        if (enableCustomWidgetControl)
                        {
                            control.IsControlConfigured = true;
                        }
                        else
                        {
                            control.IsControlConfigured = false;
                        }
                        // Outside SSAS, the field is removed from this element (with any matching
                        // TopN filter) whatever the drag source, so the command's add does not
                        // leave two copies.
                        if (controlDesigner.RelationalSchemaDesigner.DataEngine.ConnectionType != ConnectionProviderType.SSAS)
                        {
                            if (item.CustomElements.Any(i => i == info))
                            {
                                SchemaInfo schemaInfo1 = item.CustomElements.FirstOrDefault(i => i == info);
                                if (CurrentDashboardReprt.ActiveReport.TopNFilterElements.FirstOrDefault(i => i.UniqueColumnName == schemaInfo1.UniqueColumnName) != null)
                                {
                                    CurrentDashboardReprt.ActiveReport.TopNFilterElements.Remove(schemaInfo1);
                                }
                                item.CustomElements.Remove(schemaInfo1);
                                RefreshAxisElement(CurrentDashboardReprt);
                            }
                        }
                        else if (item.ElementName == CustomAxisType && item.CustomElements != null && item.CustomElements.Count > 0 && !string.IsNullOrEmpty(customSchemaInfo.UniqueColumnName))
                        {
                            foreach (var customWidgetElement in CurrentDashboardReprt.ActiveReport.CustomWidgetElements.Where(i => i.ElementName != CustomAxisType))
                            {
                                customWidgetElement.CustomElements.RemoveAll(i => ((i.UniqueColumnName == customSchemaInfo.UniqueColumnName && i.ActualColumnName == customSchemaInfo.ActualColumnName && i.CustomColumnType == customSchemaInfo.CustomColumnType) && !customWidgetElement.CheckForUniqueColumnName(i, customSchemaInfo.CustomColumnType)));
                            }
                        }

                        // A transaction is opened only when none is active, so the command joins
                        // an outer transaction if one exists. The return after Execute keeps the
                        // general path from adding the field a second time.
                        if (!DashboardCommandManagerInformation.IsInTransaction())
                        {
                            DashboardCommandManagerInformation.StartTransaction();
                        }
                        DashboardCommandManagerInformation.SetCommand(new AxisElementChangedCommand(CurrentDashboardReprt.ActiveReport, customSchemaInfo, this.AxisType, isAdd, this, hasDropIndex, dropIndex, controlDesigner1.RelationalSchemaDesigner));
                        command.Execute();
                        return;
                    }
                }
            }

            // General path: as in the custom-widget branch, SSAS Category and Measures nodes are
            // refused before anything else.
            if (info != null)
            {
                if ((data == null) || (DataEngine.ConnectionType == ConnectionProviderType.SSAS && (info.TreeNodeType == NodeType.Category || info.TreeNodeType == NodeType.Measures)))
                {
                    return;
                }
            }

            // The drop proceeds only when the box lacks this field with the same WysiwgFunction.
            // Here only a null UniqueColumnName in the box blocks the drop; an empty one does not.
            // If the condition fails, the handler ends without any change.
            if (!(SchemaInfos.Any(i => (i.UniqueColumnName == info.UniqueColumnName && i.WysiwgFunction == info.WysiwgFunction)) || (SchemaInfos.Any((i) => { if (i.UniqueColumnName != null) return false; else return true; }))))
            {
                // The index rule is the same as in the custom-widget branch. When the selected
                // control is a DashboardImage, the field always goes to slot 0.
                if (Position < SchemaInfos.Count && Position > -1)
                {
                    hasDropIndex = true;
                    dropIndex = Math.Abs(Position);
                    if ((Application.Current.MainWindow as MainWindow).DashboardDesigner.SelectedControl is DashboardImage)
                    {
                        dropIndex = 0;
                    }
                }
                else
                {
                    hasDropIndex = true;
                    dropIndex = (SchemaInfos.Count == 0) ? 0 : SchemaInfos.Count - 1;
                }

                object dragSource = e.Data.GetData("DragSource");
                ListBox listSource = dragSource as ListBox;
                // selectedControl is the designer's current selection cast to DashboardControl.
                // The drill checks, pie and funnel trimming and TopN set-up below read chart
                // properties from it.
                DashboardControl selectedControl = (Application.Current.MainWindow as MainWindow).DashboardDesigner.SelectedControl as DashboardControl;
                // enableDrill marks control types that may show the drill-down alert when a second
                // row field is dropped.
                bool enableDrill = ControlType == RelationalControlType.Chart || ControlType == RelationalControlType.ProportionChart;
                // draggedSchema is the box's "BlueDottedSchema" entry, if any. It is passed to
                // AddNewScemaInfo on the RangeNavigator paths.
                SchemaInfo draggedSchema = SchemaInfos.FirstOrDefault(i => i.UniqueColumnName == "BlueDottedSchema");

                if (data is SchemaInfo)
                {
                    SchemaInfo schemaInfo = info;
                    // schemaInfo1 is the clone that receives every setting below and goes into the
                    // command. schemaInfo keeps the dragged values, and some checks below read its
                    // DataType instead of the clone's.
                    SchemaInfo schemaInfo1 = data != null ? schemaInfo.Clone() as SchemaInfo : new SchemaInfo();
                    // A non-empty MultiDataSourceJoinRelations list marks a blended report. That
                    // changes the expression restriction below and how the ProportionChart TopN
                    // measure is chosen.
                    bool isMixedScenario = DataEngine.MultiDataSourceJoinRelations != null && DataEngine.MultiDataSourceJoinRelations.Count > 0;
                    // Outside SSAS, a drag source accepted by ChangeUniqueColumnName gives the
                    // clone a fresh unique name built from ReportColumnCount and ControlType.
                    if (DataEngine.ConnectionType != ConnectionProviderType.SSAS && ChangeUniqueColumnName(dragSource))
                    {
                        schemaInfo1.UniqueColumnName = GetModifiedUniqeColumnName(CurrentDashboardReprt.ActiveReport.ReportColumnCount, ControlType);
                    }
                    if (data != null)
                    {
                        // In raw-data reports, measures and calculations are summed and left
                        // unsorted.
                        if (CurrentDashboardReprt.ActiveReport.IsRawData)
                        {
                            if (schemaInfo1.ColumnType == FieldType.Measure || schemaInfo1.ColumnType == FieldType.Calculation)
                            {
                                schemaInfo1.SummaryType = SummaryType.Sum;
                                schemaInfo1.SortDirection = Syncfusion.Dashboard.Base.Data.SortDirection.None;
                            }
                        }

                        if (schemaInfo1.ColumnType == FieldType.Measure || schemaInfo1.ColumnType == FieldType.Calculation)
                        {
                            // For PivotGrid, Grid and Card, measures and calculations get a
                            // numeric format with the Euro unit and 2 decimal places.
                            if (ControlType == RelationalControlType.PivotGrid || ControlType == RelationalControlType.Grid || ControlType == RelationalControlType.Card)
                            {
                                schemaInfo1.Format = DataValueFormat.Numeric;
                                schemaInfo1.FormatProperties = new MeasureFormat() { Unit = NumberFormat.Euro, DecimalPoints = 2 };
                            }
                        }
                        // For a Histogram, BoxAndWhisker or ErrorBar chart, a field dropped on the
                        // measure box is formatted as a percentage with 2 decimals. Both the
                        // Format property and FormatProperties.FormatType are set.
                        if (ControlType == RelationalControlType.Chart && this.AxisType == AxisElementType.Measure)
                        {
                            if (((this.ControlName as DashboardApplication.Modules.Controls.DashboardEjChart)).ChartType ==
                                SeriesType.Histogram || ((this.ControlName as DashboardApplication.Modules.Controls.DashboardEjChart)).ChartType ==
                                SeriesType.BoxAndWhisker || ((this.ControlName as DashboardApplication.Modules.Controls.DashboardEjChart)).ChartType ==
                                SeriesType.ErrorBar)
                            {
                                schemaInfo1.Format = DataValueFormat.Percentage;
                                schemaInfo1.FormatProperties.FormatType = DataValueFormat.Percentage;
                                schemaInfo1.FormatProperties.DecimalPoints = 2;
                            }
                        }
                        // SSAS category and time attributes are set to Descending sort for every
                        // control.
                        if (DataEngine.ConnectionType == ConnectionProviderType.SSAS)
                        {
                            if (schemaInfo1.ColumnType == FieldType.CategoryAttribute || schemaInfo1.ColumnType == FieldType.TimeAttribute)
                            {
                                schemaInfo1.SortDirection = Syncfusion.Dashboard.Base.Data.SortDirection.Descending;
                            }
                        }

                        // Grand totals start off and are switched back on only for PivotGrid a few
                        // lines below.
                        schemaInfo1.ShowGrandTotal = false;
                        // isStringOrDatetime tests the field's DefaultDataType, the type before
                        // any user change, against string and date type names.
                        var isStringOrDatetime = schemaInfo1.DefaultDataType == "String" || schemaInfo1.DefaultDataType == "varchar" || schemaInfo1.DefaultDataType == "nvarchar" || schemaInfo1.DefaultDataType == "DateTime" || schemaInfo1.DefaultDataType == "date" || schemaInfo1.DefaultDataType == "datetime";
                        // The value is true only when the type was changed to something outside
                        // the string, date, Byte[] and Boolean names. For example, a field changed
                        // to Int32 gives true, and one changed to nvarchar gives false.
                        var isAxisValueAssignedMeasureValueChanged = schemaInfo1.IsDataTypeChanged && (schemaInfo1.DataType != "String" && schemaInfo1.DataType != "varchar" && schemaInfo1.DataType != "nvarchar" && schemaInfo1.DataType != "DateTime" && schemaInfo1.DataType != "date" && schemaInfo1.DataType != "datetime" && schemaInfo1.DataType != "Byte[]" && schemaInfo1.DataType != "Boolean");
                        // An aggregated field cannot go into a raw-data report. The alert is
                        // queued with BeginInvoke, so it appears after this handler has run.
                        // Clearing isNotToAllowLargeData keeps the command from being registered.
                        if (CurrentDashboardReprt.ActiveReport.IsRawData && schemaInfo1.IsAggregation)
                        {
                            isNotToAllowLargeData = false;
                            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
                            {
                                CustomControls.AlertBox.Show(ResourceWrapper.AxisElementBoxAggregationAlertMessageForRawData, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                            }));
                        }
                        // A blended report refuses an aggregated expression whose
                        // FormattedExpression contains the character built from '\x7F'. Unlike
                        // most alerts here, this one is shown synchronously and the handler
                        // returns at once.
                        if (isMixedScenario && schemaInfo1.IsExpression && schemaInfo1.IsAggregation)
                        {
                            string infoText = '\x7F'.ToString();
                            if (schemaInfo1.Expression.FormattedExpression.Contains(infoText))
                            {
                                CustomControls.AlertBox.Show(ResourceWrapper.TotalExpressionRestrictedInAxisElementBoxForBlending, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                                return;
                            }
                        }
                        if (ControlType == RelationalControlType.PivotGrid)
                        {
                            schemaInfo1.ShowGrandTotal = true;
                        }
                        // On Gauge and Card, the Columns box sorts Descending and the Measure box
                        // sorts Ascending.
                        if (ControlType == RelationalControlType.Gauge || ControlType == RelationalControlType.Card)
                        {
                            if (AxisType == AxisElementType.Columns)
                            {
                                schemaInfo1.SortDirection = Syncfusion.Dashboard.Base.Data.SortDirection.Descending;
                            }
                            else if (AxisType == AxisElementType.Measure)
                            {
                                schemaInfo1.SortDirection = Syncfusion.Dashboard.Base.Data.SortDirection.Ascending;
                            }
                        }
                        // A ChoroplethMap refuses a measure or calculation on Columns unless the
                        // dragged field's DataType is String or DateTime, and clears
                        // isNotToAllowLargeData so nothing is added.
                        if (ControlType == RelationalControlType.ChoroplethMap)
                        {
                            if (schemaInfo1.ColumnType == FieldType.Calculation || schemaInfo1.ColumnType == FieldType.Measure)
                            {
                                if (AxisType == AxisElementType.Columns)
                                {
                                    if (schemaInfo.DataType != "String" && schemaInfo.DataType != "DateTime")
                                    {
                                        isNotToAllowLargeData = false;
                                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
                                        {
                                            CustomControls.AlertBox.Show(ResourceWrapper.AxisElementBoxMeasureAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                                        }));
                                    }
                                }
                            }
                        }

                        // A measure or calculation on the Rows box of a ChoroplethMap, BubbleMap
                        // or TreeMap queues DisplayMapMessage and blocks the add.
                        if (schemaInfo1 != null)
                        {
                            if (schemaInfo1.ColumnType == FieldType.Calculation || schemaInfo1.ColumnType == FieldType.Measure)
                            {
                                if (ControlType == RelationalControlType.ChoroplethMap || ControlType == RelationalControlType.BubbleMap || ControlType == RelationalControlType.TreeMap)
                                {
                                    if (AxisType == AxisElementType.Rows)
                                    {
                                        isNotToAllowLargeData = false;
                                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(DisplayMapMessage));
                                    }
                                }
                            }
                        }

                        // A Card refuses a measure or calculation on its GroupOrColor box.
                        if (schemaInfo1 != null)
                        {
                            if (schemaInfo1.ColumnType == FieldType.Calculation || schemaInfo1.ColumnType == FieldType.Measure)
                            {
                                if (ControlType == RelationalControlType.Card && AxisType == AxisElementType.GroupOrColor)
                                {
                                    isNotToAllowLargeData = false;
                                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(DisplayCardColorMessage));
                                }
                            }
                        }

                        // hasAxisAlert lets only the first of the following axis alerts fire for
                        // one drop. Each later check tests it first.
                        bool hasAxisAlert = false;
                        if ((this.ControlType == RelationalControlType.ChoroplethMap || this.ControlType == RelationalControlType.BubbleMap))
                        {
                            // On map Rows, a category attribute whose dragged DataType is
                            // DateTime, date or datetimeoffset is refused with the map
                            // date-attribute message.
                            if (schemaInfo1.ColumnType == FieldType.CategoryAttribute && this.AxisType == AxisElementType.Rows)
                            {
                                if (schemaInfo.DataType == "DateTime" || schemaInfo.DataType == "date" || schemaInfo.DataType == "datetimeoffset")
                                {
                                    isNotToAllowLargeData = false;
                                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(DisplayMapDateAttributeMessage));
                                    hasAxisAlert = true;
                                }
                            }
                        }

                        // A TreeMap Rows drop of a non-string, non-date measure queues
                        // DisplayTreeMapMessage. It sets hasAxisAlert but leaves
                        // isNotToAllowLargeData true, so this alert alone does not stop the
                        // command.
                        if (!hasAxisAlert && (this.ControlType == RelationalControlType.TreeMap) && this.AxisType == AxisElementType.Rows && !isStringOrDatetime)
                        {
                            if (schemaInfo1.ColumnType == FieldType.Measure || schemaInfo1.ColumnType == FieldType.Calculation)
                            {
                                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(DisplayTreeMapMessage));
                                hasAxisAlert = true;
                            }
                        }

                        // On the Calculations box of a Card or Gauge, a measure is refused when
                        // its default type is not string or date, or when its type was changed to
                        // a numeric-like one. The queued action also calls NotifyOnReportChanged
                        // after the alert.
                        if (!hasAxisAlert && (this.ControlType == RelationalControlType.Card || this.ControlType == RelationalControlType.Gauge) && this.AxisType == AxisElementType.Calculations && (!isStringOrDatetime || isAxisValueAssignedMeasureValueChanged))
                        {
                            if (schemaInfo1.ColumnType == FieldType.Measure || schemaInfo1.ColumnType == FieldType.Calculation)
                            {
                                isNotToAllowLargeData = false;
                                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
                                    {
                                        CustomControls.AlertBox.Show(DashboardApplication.Localization.ResourceWrapper.AxisElementBoxMeasureAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                                        CurrentDashboardReprt.NotifyOnReportChanged();
                                    }));
                                hasAxisAlert = true;
                            }
                        }

                        // The filter controls (FilterComboBox, RangeSlider, CheckBox, ListBox,
                        // FilterArea) refuse an aggregated calculation on their Measure box.
                        if (!hasAxisAlert && (ControlType == RelationalControlType.FilterComboBox || ControlType == RelationalControlType.RangeSlider || ControlType == RelationalControlType.CheckBox || ControlType == RelationalControlType.ListBox || ControlType == RelationalControlType.FilterArea))
                        {
                            if (AxisType == AxisElementType.Measure && schemaInfo1.ColumnType == FieldType.Calculation && schemaInfo1.IsAggregation)
                            {
                                isNotToAllowLargeData = false;
                                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
                                {
                                    CustomControls.AlertBox.Show(ResourceWrapper.AxisElementBoxAggregationExpressionAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                                }));
                                hasAxisAlert = true;
                            }
                        }

                        if (!hasAxisAlert)
                        {
                            // RangeNavigator rows: when ValidateSchemaInfo accepts the payload,
                            // AddNewScemaInfo handles the drop and nothing else runs. Otherwise
                            // existing row fields are cleared and dropIndex becomes 0, so the new
                            // field replaces them.
                            if (ControlType == RelationalControlType.RangeNavigator && AxisType == AxisElementType.Rows)
                            {
                                if (ValidateSchemaInfo(data))
                                {
                                    AddNewScemaInfo(draggedSchema);
                                    return;
                                }
                                if (CurrentDashboardReprt.ActiveReport.RowElements != null && CurrentDashboardReprt.ActiveReport.RowElements.Count > 0)
                                {
                                    CurrentDashboardReprt.ActiveReport.RowElements.Clear();
                                    dropIndex = 0;
                                }
                            }
                            else
                            {
                                // An aggregated time attribute on the Measure box of these charts
                                // only queues an alert. isNotToAllowLargeData is untouched, so the
                                // add still proceeds.
                                if (ControlType == RelationalControlType.Chart || ControlType == RelationalControlType.ComparisonChart || ControlType == RelationalControlType.PivotGrid || ControlType == RelationalControlType.ProportionChart)
                                {
                                    if (schemaInfo1.ColumnType == FieldType.TimeAttribute && schemaInfo1.IsAggregation && AxisType == AxisElementType.Measure)
                                    {
                                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
                                        {
                                            CustomControls.AlertBox.Show(ResourceWrapper.AxisElementBoxAggregationExpressionAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                                        }));
                                        hasAxisAlert = true;
                                    }
                                }
                                if (!hasAxisAlert)
                                {
                                    // The two alerts in this block are also informational only. An
                                    // aggregated time attribute on a ComparisonChart's Lines box,
                                    // or an aggregated time attribute or calculation on a
                                    // ProportionChart's Rows box, shows a message but does not
                                    // block the command.
                                    if (this.ControlType == RelationalControlType.ComparisonChart && schemaInfo1.ColumnType == FieldType.TimeAttribute && schemaInfo1.IsAggregation && AxisType == AxisElementType.Lines)
                                    {
                                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
                                        {
                                            CustomControls.AlertBox.Show(ResourceWrapper.AxisElementBoxAggregationExpressionAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                                        }));
                                    }
                                    else if (AxisType == AxisElementType.Rows)
                                    {
                                        if (schemaInfo1.ColumnType == FieldType.TimeAttribute || schemaInfo1.ColumnType == FieldType.Calculation)
                                        {
                                            if (schemaInfo1.IsAggregation && ControlType == RelationalControlType.ProportionChart)
                                            {
                                                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
                                                {
                                                    CustomControls.AlertBox.Show(ResourceWrapper.AxisElementBoxAggregationExpressionAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                                                }));
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // SSAS rules: for each listed control and axis, the wrong field kind sets
                        // invalidSchemaColumn and queues a message naming the axis. Attributes are
                        // barred from value-type boxes and measures or calculations from
                        // category-type boxes. invalidSchemaColumn then skips both add paths
                        // below.
                        if (DataEngine.ConnectionType == ConnectionProviderType.SSAS)
                        {
                            // Chart and ProportionChart: the Measure box takes no attributes, and
                            // the Rows and Columns boxes take no measures or calculations.
                            if (ControlType == RelationalControlType.Chart || ControlType == RelationalControlType.ProportionChart)
                            {
                                if (AxisType == AxisElementType.Measure)
                                {
                                    if (schemaInfo1.ColumnType == FieldType.CategoryAttribute || schemaInfo1.ColumnType == FieldType.TimeAttribute)
                                    {
                                        invalidSchemaColumn = true;
                                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
                                        {
                                            CustomControls.AlertBox.Show(ResourceWrapper.SsasAxisElementBoxValuesAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                                        }));
                                    }
                                }
                                if (AxisType == AxisElementType.Rows)
                                {
                                    if (schemaInfo1.ColumnType == FieldType.Measure || schemaInfo1.ColumnType == FieldType.Calculation)
                                    {
                                        invalidSchemaColumn = true;
                                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
                                        {
                                            CustomControls.AlertBox.Show(ResourceWrapper.SsasAxisElementBoxColumnsAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                                        }));
                                    }
                                }
                                if (AxisType == AxisElementType.Columns)
                                {
                                    if (schemaInfo1.ColumnType == FieldType.Measure || schemaInfo1.ColumnType == FieldType.Calculation)
                                    {
                                        invalidSchemaColumn = true;
                                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
                                        {
                                            CustomControls.AlertBox.Show(ResourceWrapper.SsasAxisElementBoxRowAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                                        }));
                                    }
                                }
                            }
                            // Card and Gauge: attributes are refused on both the Rows box (target
                            // value) and the Measure box (actual value).
                            if (ControlType == RelationalControlType.Card || ControlType == RelationalControlType.Gauge)
                            {
                                if (AxisType == AxisElementType.Rows)
                                {
                                    if (schemaInfo1.ColumnType == FieldType.CategoryAttribute || schemaInfo1.ColumnType == FieldType.TimeAttribute)
                                    {
                                        invalidSchemaColumn = true;
                                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
                                        {
                                            CustomControls.AlertBox.Show(ResourceWrapper.SsasAxisElementBoxTargetValueAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                                        }));
                                    }
                                }
                                if (AxisType == AxisElementType.Measure)
                                {
                                    if (schemaInfo1.ColumnType == FieldType.CategoryAttribute || schemaInfo1.ColumnType == FieldType.TimeAttribute)
                                    {
                                        invalidSchemaColumn = true;
                                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
                                        {
                                            CustomControls.AlertBox.Show(ResourceWrapper.SsasAxisElementBoxActualValueAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                                        }));
                                    }
                                }
                            }
                            // PivotGrid: measures and calculations are refused on Columns and
                            // Rows, and attributes on the Measure box.
                            if (ControlType == RelationalControlType.PivotGrid)
                            {
                                if (AxisType == AxisElementType.Columns)
                                {
                                    if (schemaInfo1.ColumnType == FieldType.Measure || schemaInfo1.ColumnType == FieldType.Calculation)
                                    {
                                        invalidSchemaColumn = true;
                                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
                                        {
                                            CustomControls.AlertBox.Show(ResourceWrapper.SsasAxisElementBoxColumnsAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                                        }));
                                    }
                                }
                                if (AxisType == AxisElementType.Measure)
                                {
                                    if (schemaInfo1.ColumnType == FieldType.CategoryAttribute || schemaInfo1.ColumnType == FieldType.TimeAttribute)
                                    {
                                        invalidSchemaColumn = true;
                                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
                                        {
                                            CustomControls.AlertBox.Show(ResourceWrapper.SsasAxisElementBoxValuesAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                                        }));
                                    }
                                }
                                if (AxisType == AxisElementType.Rows)
                                {
                                    if (schemaInfo1.ColumnType == FieldType.Measure || schemaInfo1.ColumnType == FieldType.Calculation)
                                    {
                                        invalidSchemaColumn = true;
                                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
                                        {
                                            CustomControls.AlertBox.Show(ResourceWrapper.SsasAxisElementBoxRowsAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                                        }));
                                    }
                                }
                            }

                            // The TreeMap Measure box and the BubbleMap and ChoroplethMap Measure
                            // boxes take no SSAS attributes.
                            if (ControlType == RelationalControlType.TreeMap && AxisType == AxisElementType.Measure)
                            {
                                if (schemaInfo1.ColumnType == FieldType.CategoryAttribute || schemaInfo1.ColumnType == FieldType.TimeAttribute)
                                {
                                    invalidSchemaColumn = true;
                                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
                                    {
                                        CustomControls.AlertBox.Show(ResourceWrapper.SsasAxisElementBoxValuesAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                                    }));
                                }
                            }

                            if (ControlType == RelationalControlType.BubbleMap || ControlType == RelationalControlType.ChoroplethMap)
                            {
                                if (AxisType == AxisElementType.Measure)
                                {
                                    if (schemaInfo1.ColumnType == FieldType.CategoryAttribute || schemaInfo1.ColumnType == FieldType.TimeAttribute)
                                    {
                                        invalidSchemaColumn = true;
                                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
                                        {
                                            CustomControls.AlertBox.Show(ResourceWrapper.SsasAxisElementBoxValueAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                                        }));
                                    }
                                }
                            }

                            // ComparisonChart: the Measure and Lines boxes refuse attributes, and
                            // the Rows and Columns boxes refuse measures and calculations.
                            if (ControlType == RelationalControlType.ComparisonChart)
                            {
                                if (AxisType == AxisElementType.Measure)
                                {
                                    if (schemaInfo1.ColumnType == FieldType.CategoryAttribute || schemaInfo1.ColumnType == FieldType.TimeAttribute)
                                    {
                                        invalidSchemaColumn = true;
                                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
                                        {
                                            CustomControls.AlertBox.Show(ResourceWrapper.SsasAxisElementBoxValuesAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                                        }));
                                    }
                                }
                                if (AxisType == AxisElementType.Lines)
                                {
                                    if (schemaInfo1.ColumnType == FieldType.CategoryAttribute || schemaInfo1.ColumnType == FieldType.TimeAttribute)
                                    {
                                        invalidSchemaColumn = true;
                                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
                                        {
                                            CustomControls.AlertBox.Show(ResourceWrapper.SsasAxisElementBoxLineValuesAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                                        }));
                                    }
                                }
                                if (AxisType == AxisElementType.Rows)
                                {
                                    if (schemaInfo1.ColumnType == FieldType.Measure || schemaInfo1.ColumnType == FieldType.Calculation)
                                    {
                                        invalidSchemaColumn = true;
                                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
                                        {
                                            CustomControls.AlertBox.Show(ResourceWrapper.SsasAxisElementBoxColumnAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                                        }));
                                    }
                                }
                                if (AxisType == AxisElementType.Columns)
                                {
                                    if (schemaInfo1.ColumnType == FieldType.Measure || schemaInfo1.ColumnType == FieldType.Calculation)
                                    {
                                        invalidSchemaColumn = true;
                                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
                                        {
                                            CustomControls.AlertBox.Show(ResourceWrapper.SsasAxisElementBoxRowAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                                        }));
                                    }
                                }
                            }

                            // RangeNavigator's Measure box refuses SSAS attributes through
                            // DisplayValueMessageForRangeNavigator.
                            if (ControlType == RelationalControlType.RangeNavigator && (AxisType == AxisElementType.Measure))
                            {
                                if (schemaInfo1.ColumnType == FieldType.CategoryAttribute || schemaInfo1.ColumnType == FieldType.TimeAttribute)
                                {
                                    invalidSchemaColumn = true;
                                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(DisplayValueMessageForRangeNavigator));
                                }
                            }

                            // SSAS DateTime fields are given MM_dd_yyyy, or yyyy on a DatePicker.
                            // Other types keep their format.
                            if (ControlType != RelationalControlType.DatePicker)
                            {
                                schemaInfo1.DateTimeFormat = schemaInfo1.DataType.Equals("DateTime", StringComparison.Ordinal) ? DateTimeFormat.MM_dd_yyyy : schemaInfo1.DateTimeFormat;
                            }
                            else
                            {
                                schemaInfo1.DateTimeFormat = schemaInfo1.DataType.Equals("DateTime", StringComparison.Ordinal) ? DateTimeFormat.yyyy : schemaInfo1.DateTimeFormat;
                            }
                        }
                        else
                        {
                            // Outside SSAS, an aggregated calculation cannot sit on Rows or
                            // Columns of a Chart, ComparisonChart or ProportionChart;
                            // invalidSchemaColumn is set so neither add path runs.
                            if (AxisType == AxisElementType.Rows || AxisType == AxisElementType.Columns)
                            {
                                if (schemaInfo1.ColumnType == FieldType.Calculation && schemaInfo1.IsAggregation)
                                {
                                    if (ControlType == RelationalControlType.Chart || ControlType == RelationalControlType.ComparisonChart || ControlType == RelationalControlType.ProportionChart)
                                    {
                                        invalidSchemaColumn = true;
                                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
                                       {
                                           CustomControls.AlertBox.Show(ResourceWrapper.AxisElementBoxAggregationExpressionAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                                       }));
                                    }
                                }
                            }
                        }
                    }

                    // A ListBox source means the field is dragged from a box, possibly this one.
                    // Moves are handled here, except the SSAS expression list, which goes to the
                    // tree/expression path further down.
                    if (listSource != null)
                    {
                        if (!(listSource.Name == "ExpressionList" && DataEngine.ConnectionType == ConnectionProviderType.SSAS))
                        {
                            if (!invalidSchemaColumn)
                            {
                                // columnInfo1 is the existing entry under the pointer, found
                                // through the ContentPresenter that holds the drop's original
                                // source. Its index in SchemaInfos becomes the drop index.
                                SchemaInfo columnInfo1 = ResizingAdorner.FindParent<ContentPresenter>(e.OriginalSource as UIElement).Content as SchemaInfo;
                                if (data is SchemaInfo)
                                {
                                    // When ValidateSchemaInfo accepts the payload, AddNewScemaInfo
                                    // takes over with the placeholder entry and the rest of the
                                    // handler is skipped.
                                    if (ValidateSchemaInfo(data))
                                    {
                                        AddNewScemaInfo(draggedSchema);
                                        return;
                                    }
                                    // isNotGlobal comes from the IsTrue flag in
                                    // CustomMessageState.xml, under the application-data folder
                                    // for this main-window instance. A missing file leaves it
                                    // false. The reader prohibits DTDs and has no resolver.
                                    bool isNotGlobal = false;
                                    string appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                                    string customMessageFile = appDataPath + FileAndDirectoryConstants.SyncfusionDashboard + "App_" + (Application.Current.MainWindow as MainWindow).InstanceGuid + "\\CustomMessageState.xml";
                                    if (File.Exists(customMessageFile))
                                    {
                                        CustomMessageState instanceInfo = new CustomMessageState();
                                        using (FileStream stReader = new FileStream(customMessageFile, FileMode.Open))
                                        using (XmlReader xmlReader = XmlReader.Create(stReader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                                        {
                                            XmlSerializer serializer = new XmlSerializer(typeof(CustomMessageState));
                                            instanceInfo = serializer.Deserialize(xmlReader) as CustomMessageState;
                                            isNotGlobal = instanceInfo.IsTrue;
                                        }
                                    }
                                    // Filters on the designer are cleared here, before the two
                                    // rejections below. A drop refused by them has already cleared
                                    // the filters.
                                    controlDesigner.ClearAllFilters();
                                    // A Chart or ComparisonChart refuses a measure or calculation
                                    // moved into its Rows or Calculations box by showing
                                    // AttributeMessage and returning. When the stored IsTrue flag
                                    // is set, the check is skipped and the move continues.
                                    if (schemaInfo1.ColumnType == FieldType.Measure || schemaInfo1.ColumnType == FieldType.Calculation)
                                    {
                                        if (ControlType == RelationalControlType.Chart || ControlType == RelationalControlType.ComparisonChart)
                                        {
                                            if (AxisType == AxisElementType.Rows || AxisType == AxisElementType.Calculations)
                                            {
                                                if (!isNotGlobal)
                                                {
                                                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(AttributeMessage));
                                                    return;
                                                }
                                            }
                                        }
                                    }
                                    // BubbleMap and TreeMap refuse a measure or calculation moved
                                    // into Rows or Columns, returning after queuing
                                    // TreeMapMessage.
                                    if (schemaInfo1.ColumnType == FieldType.Measure || schemaInfo1.ColumnType == FieldType.Calculation)
                                    {
                                        if (ControlType == RelationalControlType.BubbleMap || ControlType == RelationalControlType.TreeMap)
                                        {
                                            if (AxisType == AxisElementType.Rows || AxisType == AxisElementType.Columns)
                                            {
                                                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(TreeMapMessage));
                                                return;
                                            }
                                        }
                                    }
                                    // Dropping onto an existing item uses that item's position;
                                    // IndexOf yields -1 if the hovered item is not in this box.
                                    if (schemaInfo1 != null && columnInfo1 != null)
                                    {
                                        dropIndex = SchemaInfos.IndexOf(columnInfo1);
                                    }
                                    if (DataEngine != null)
                                    {
                                        // A move is processed only when the field belongs to the
                                        // engine's data source, or the engine is SSAS, and the
                                        // field has a SchemaInfoCollection. Otherwise the
                                        // SSAS-only fallback below runs.
                                        if (DataEngine.DataSourceName == schemaInfo1.DataSourceName || DataEngine.ConnectionType == ConnectionProviderType.SSAS)
                                        {
                                            if (schemaInfo1.SchemaInfoCollection != null && schemaInfo1.SchemaInfoCollection.Count >= 0)
                                            {
                                                // If the field already sits in ColumnElements at a
                                                // slot other than dropIndex, it and any TopN filter
                                                // on it are removed, and the command re-inserts it
                                                // at the new slot. For example, a field at slot 2
                                                // dropped at slot 0 is removed and re-added at 0. On
                                                // a Gauge, any existing slot counts as 0.
                                                if (CurrentDashboardReprt.ActiveReport.ColumnElements.Any(i => i.UniqueColumnName == info.UniqueColumnName && i.WysiwgFunction == info.WysiwgFunction))
                                                {
                                                    SchemaInfo schema = CurrentDashboardReprt.ActiveReport.ColumnElements.FirstOrDefault(i => i.UniqueColumnName == info.UniqueColumnName && i.WysiwgFunction == info.WysiwgFunction);
                                                    SchemaInfo schemainfo = CurrentDashboardReprt.ActiveReport.TopNFilterElements.FirstOrDefault(i => i.UniqueColumnName == schema.UniqueColumnName && i.WysiwgFunction == schema.WysiwgFunction);
                                                    previousDropIndex = CurrentDashboardReprt.ActiveReport.ColumnElements.FindIndex(i => (i.UniqueColumnName == info.UniqueColumnName && i.WysiwgFunction == info.WysiwgFunction));
                                                    if (ControlType == RelationalControlType.Gauge && previousDropIndex > 0)
                                                    {
                                                        previousDropIndex = 0;
                                                    }
                                                    if (!previousDropIndex.Equals(dropIndex))
                                                    {
                                                        if (schemainfo != null)
                                                        {
                                                            CurrentDashboardReprt.ActiveReport.TopNFilterElements.Remove(schema);
                                                        }
                                                        CurrentDashboardReprt.ActiveReport.ColumnElements.Remove(schema);
                                                        RefreshAxisElement(CurrentDashboardReprt);
                                                    }
                                                }
                                                // The same move rule for RowElements: a different
                                                // slot means remove, including any matching TopN
                                                // filter, then refresh.
                                                if (CurrentDashboardReprt.ActiveReport.RowElements.Any(i => i.UniqueColumnName == info.UniqueColumnName && i.WysiwgFunction == info.WysiwgFunction))
                                                {
                                                    SchemaInfo schema = CurrentDashboardReprt.ActiveReport.RowElements.FirstOrDefault(i => i.UniqueColumnName == info.UniqueColumnName && i.WysiwgFunction == info.WysiwgFunction);
                                                    SchemaInfo schemainfo = CurrentDashboardReprt.ActiveReport.TopNFilterElements.FirstOrDefault(i => i.UniqueColumnName == schema.UniqueColumnName && i.WysiwgFunction == schema.WysiwgFunction);
                                                    previousDropIndex = CurrentDashboardReprt.ActiveReport.RowElements.FindIndex(i => (i.UniqueColumnName == info.UniqueColumnName && i.WysiwgFunction == info.WysiwgFunction));
                                                    if (!previousDropIndex.Equals(dropIndex))
                                                    {
                                                        if (schemainfo != null)
                                                        {
                                                            CurrentDashboardReprt.ActiveReport.TopNFilterElements.Remove(schema);
                                                        }
                                                        CurrentDashboardReprt.ActiveReport.RowElements.Remove(schema);
                                                        RefreshAxisElement(CurrentDashboardReprt);
                                                    }
                                                }
                                                // The same move rule for Calculations.
                                                if (CurrentDashboardReprt.ActiveReport.Calculations.Any(i => i.UniqueColumnName == info.UniqueColumnName && i.WysiwgFunction == info.WysiwgFunction))
                                                {
                                                    SchemaInfo schema = CurrentDashboardReprt.ActiveReport.Calculations.FirstOrDefault(i => i.UniqueColumnName == info.UniqueColumnName && i.WysiwgFunction == info.WysiwgFunction);
                                                    SchemaInfo schemainfo = CurrentDashboardReprt.ActiveReport.TopNFilterElements.FirstOrDefault(i => i.UniqueColumnName == schema.UniqueColumnName && i.WysiwgFunction == schema.WysiwgFunction);
                                                    previousDropIndex = CurrentDashboardReprt.ActiveReport.Calculations.FindIndex(i => (i.UniqueColumnName == info.UniqueColumnName && i.WysiwgFunction == info.WysiwgFunction));
                                                    if (!previousDropIndex.Equals(dropIndex))
                                                    {
                                                        if (schemainfo != null)
                                                        {
                                                            CurrentDashboardReprt.ActiveReport.TopNFilterElements.Remove(schema);
                                                        }
                                                        CurrentDashboardReprt.ActiveReport.Calculations.Remove(schema);
                                                        RefreshAxisElement(CurrentDashboardReprt);
                                                    }
                                                }
                                                // After any removals the report is notified. If the
                                                // box still holds the field, it was dropped back
                                                // onto its own slot, and the handler stops without
                                                // adding a duplicate.
                                                CurrentDashboardReprt.NotifyOnReportChanged();
                                                if (SchemaInfos.Any(i => (i.UniqueColumnName == info.UniqueColumnName && i.WysiwgFunction == info.WysiwgFunction)))
                                                {
                                                    return;
                                                }

                                                // SetActAsType sets how the clone is treated for
                                                // this control and axis before the axis-specific
                                                // rules below.
                                                DashboardDesigner.SetActAsType(schemaInfo1, ControlType, AxisType);

                                                // Renamed fields outside SSAS get a date format
                                                // again: time fields HH_mm_ss and DateTime fields
                                                // dd_MM_yyyy. DatePicker and FilterArea get
                                                // yyyy_MM_dd_hh_mm_ss here, unlike the yyyy used in
                                                // the custom-widget branch.
                                                if (DataEngine.ConnectionType != ConnectionProviderType.SSAS && ChangeUniqueColumnName(dragSource))
                                                {
                                                    if (ControlType != RelationalControlType.DatePicker && ControlType != RelationalControlType.FilterArea)
                                                    {
                                                        schemaInfo1.DateTimeFormat = schemaInfo1.DataType.Equals("DateTime", StringComparison.Ordinal) ? schemaInfo1.ActualDataType == "time" ? DateTimeFormat.HH_mm_ss : DateTimeFormat.dd_MM_yyyy : schemaInfo1.DateTimeFormat;
                                                    }
                                                    else
                                                    {
                                                        schemaInfo1.DateTimeFormat = schemaInfo1.DataType.Equals("DateTime", StringComparison.Ordinal) ? DateTimeFormat.yyyy_MM_dd_hh_mm_ss : schemaInfo1.DateTimeFormat;
                                                    }
                                                }

                                                // Value-type boxes map to the engine's axis: Lines
                                                // to XAxis, BreakBy to XAxis2, Size to XAxis3,
                                                // Values to YAxis, Target to YAxis2, GroupOrColor to
                                                // XAxis4, and Measure to None.
                                                if (AxisType == AxisElementType.Measure || AxisType == AxisElementType.Lines || AxisType == AxisElementType.BreakBy || AxisType == AxisElementType.Size || AxisType == AxisElementType.Values || AxisType == AxisElementType.Target || AxisType == AxisElementType.GroupOrColor)
                                                {
                                                    schemaInfo1.AxisType = AxisType == AxisElementType.Lines ? Syncfusion.Dashboard.Base.Data.AxisType.XAxis : AxisType == AxisElementType.BreakBy ? Syncfusion.Dashboard.Base.Data.AxisType.XAxis2 : AxisType == AxisElementType.Size ? Syncfusion.Dashboard.Base.Data.AxisType.XAxis3 : AxisType == AxisElementType.Values ? Syncfusion.Dashboard.Base.Data.AxisType.YAxis : AxisType == AxisElementType.Target ? Syncfusion.Dashboard.Base.Data.AxisType.YAxis2 : AxisType == AxisElementType.GroupOrColor ? Syncfusion.Dashboard.Base.Data.AxisType.XAxis4 : Syncfusion.Dashboard.Base.Data.AxisType.None;
                                                    // Outside raw data, a measure (by ColumnType or
                                                    // CustomColumnType) sorts Ascending on Card or Gauge
                                                    // and Descending elsewhere; other fields keep their
                                                    // sort. Combo, check and list filter boxes then
                                                    // reset the sort to None.
                                                    schemaInfo1.SortDirection = (schemaInfo1.ColumnType == FieldType.Measure || schemaInfo1.CustomColumnType == FieldType.Measure) && !CurrentDashboardReprt.ActiveReport.IsRawData ? (ControlType == RelationalControlType.Card || ControlType == RelationalControlType.Gauge) ? Syncfusion.Dashboard.Base.Data.SortDirection.Ascending : Syncfusion.Dashboard.Base.Data.SortDirection.Descending : schemaInfo1.SortDirection;
                                                    if (ControlType == RelationalControlType.FilterComboBox || ControlType == RelationalControlType.CheckBox || ControlType == RelationalControlType.ListBox)
                                                    {
                                                        schemaInfo1.SortDirection = Syncfusion.Dashboard.Base.Data.SortDirection.None;
                                                    }
                                                    if (schemaInfo1 != null && columnInfo1 != null)
                                                    {
                                                        hasDropIndex = true;
                                                    }
                                                    // For the listed controls, measure, category and
                                                    // time attribute types are kept and every other
                                                    // column type becomes Calculation.
                                                    if (ControlType == RelationalControlType.Card || ControlType == RelationalControlType.BubbleMap || ControlType == RelationalControlType.FilterComboBox || ControlType == RelationalControlType.ChoroplethMap || ControlType == RelationalControlType.Chart || ControlType == RelationalControlType.ComparisonChart || ControlType == RelationalControlType.ProportionChart || ControlType == RelationalControlType.Gauge || ControlType == RelationalControlType.LinearGauge || ControlType == RelationalControlType.BulletGraph || ControlType == RelationalControlType.TreeMap)
                                                    {
                                                        if (schemaInfo1.ColumnType == FieldType.Measure)
                                                        {
                                                            schemaInfo1.ColumnType = FieldType.Measure;
                                                        }
                                                        else if (schemaInfo1.ColumnType == FieldType.CategoryAttribute)
                                                        {
                                                            schemaInfo1.ColumnType = FieldType.CategoryAttribute;
                                                        }
                                                        else if (schemaInfo1.ColumnType == FieldType.TimeAttribute)
                                                        {
                                                            schemaInfo1.ColumnType = FieldType.TimeAttribute;
                                                        }
                                                        else
                                                        {
                                                            schemaInfo1.ColumnType = FieldType.Calculation;
                                                        }
                                                    }
                                                    // Single-field controls: an Image is switched to
                                                    // bound data. The other listed controls drop their
                                                    // first column element and box entry when one
                                                    // exists, so the new field replaces it.
                                                    if (ControlType == RelationalControlType.BubbleMap || ControlType == RelationalControlType.ChoroplethMap || ControlType == RelationalControlType.RangeSlider || ControlType == RelationalControlType.FilterComboBox || ControlType == RelationalControlType.TagCloud || ControlType == RelationalControlType.DatePicker || ControlType == RelationalControlType.CheckBox || ControlType == RelationalControlType.ListBox || ControlType == RelationalControlType.Image)
                                                    {
                                                        if (ControlType == RelationalControlType.Image)
                                                        {
                                                            DashboardImage imageControl = controlDesigner.Control as DashboardImage;
                                                            if (imageControl != null)
                                                            {
                                                                if (!imageControl.BindDataIsChecked)
                                                                {
                                                                    imageControl.BindDataIsChecked = true;
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if (CurrentDashboardReprt.ActiveReport.ColumnElements.Count >= 1)
                                                            {
                                                                CurrentDashboardReprt.ActiveReport.ColumnElements.RemoveAt(0);
                                                                SchemaInfos.RemoveAt(0);
                                                            }
                                                        }
                                                    }
                                                    else if (ControlType == RelationalControlType.TreeMap)
                                                    {
                                                        // A TreeMap keeps at most two value fields: when two
                                                        // are present, the first is removed before the add.
                                                        if (CurrentDashboardReprt.ActiveReport.ColumnElements.Count >= 2)
                                                        {
                                                            CurrentDashboardReprt.ActiveReport.ColumnElements.RemoveAt(0);
                                                            SchemaInfos.RemoveAt(0);
                                                        }
                                                    }
                                                    else if (ControlType == RelationalControlType.Gauge)
                                                    {
                                                        // Gauge and Card enforce their own slot limits; the
                                                        // Card helper may also move dropIndex through the
                                                        // ref argument.
                                                        GaugeColumnElementValidation();
                                                    }
                                                    else if (ControlType == RelationalControlType.Card)
                                                    {
                                                        CardColumnElementValidation(ref dropIndex);
                                                    }
                                                    // Combo, list and check-box filters always treat the
                                                    // value field as a category attribute.
                                                    if (ControlType == RelationalControlType.ListBox || ControlType == RelationalControlType.FilterComboBox || ControlType == RelationalControlType.CheckBox)
                                                    {
                                                        schemaInfo1.ColumnType = FieldType.CategoryAttribute;
                                                    }
                                                }
                                                else if (AxisType == AxisElementType.Rows)
                                                {
                                                    // Filter ComboBox and ListBox row drops: a custom
                                                    // category type is applied, then the custom-date
                                                    // alert check follows.
                                                    if (ControlType == RelationalControlType.FilterComboBox || ControlType == RelationalControlType.ListBox)
                                                    {
                                                        if (schemaInfo1.CustomColumnType == FieldType.CategoryAttribute)
                                                        {
                                                            schemaInfo1.ColumnType = FieldType.CategoryAttribute;
                                                        }

                                                        //Logic is present to throw alert message when the date attribute is dragged to dashboard filter combobox control.
                                                        //Because, it doesn't have support for applying the custom date applied to level.
                                                        if (CurrentDashboardReprt.ActiveReport.ColumnElements.Count > 0)
                                                        {
                                                            if (CurrentDashboardReprt.ActiveReport.ColumnElements[0].DateTimeFormat == DateTimeFormat.Custom || CurrentDashboardReprt.ActiveReport.ColumnElements[0].IsCustomDateApplied)
                                                            {
                                                                isNotToAllowLargeData = false;
                                                                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(ColumnElementMessage));
                                                            }
                                                        }

                                                        // The new row field sorts Descending. The selected
                                                        // filter info and values on the combo or list box
                                                        // are cleared, so selections made for the previous
                                                        // field are not applied to the new one.
                                                        schemaInfo1.SortDirection = Syncfusion.Dashboard.Base.Data.SortDirection.Descending;
                                                        if (this.ControlName is DashboardEjFilterComboBox)
                                                        {
                                                            (this.ControlName as DashboardEjFilterComboBox).SelectedFilterInfo = null;
                                                            (this.ControlName as DashboardEjFilterComboBox).SelectedValues = null;
                                                        }
                                                        if (this.ControlName is DashboardEjListBox)
                                                        {
                                                            (this.ControlName as DashboardEjListBox).SelectedFilterInfo = null;
                                                            (this.ControlName as DashboardEjListBox).SelectedValues = null;
                                                        }

                                                        // These filters hold a single row field: an existing
                                                        // one is removed and the new field goes to slot 0.
                                                        if (CurrentDashboardReprt.ActiveReport.RowElements.Count >= 1)
                                                        {
                                                            CurrentDashboardReprt.ActiveReport.RowElements.RemoveAt(0);
                                                            SchemaInfos.RemoveAt(0);
                                                            dropIndex = 0;
                                                        }
                                                    }
                                                    // A ProportionChart row field is flagged as a
                                                    // filter; the TopN set-up further down adds the
                                                    // remaining filter settings.
                                                    if (ControlType == RelationalControlType.ProportionChart)
                                                    {
                                                        schemaInfo1.IsFilter = true;
                                                    }

                                                    if (schemaInfo1 != null && columnInfo1 != null)
                                                    {
                                                        hasDropIndex = true;
                                                    }
                                                    if (ControlType == RelationalControlType.Card || ControlType == RelationalControlType.Gauge || ControlType == RelationalControlType.BubbleMap || ControlType == RelationalControlType.ChoroplethMap || ControlType == RelationalControlType.TagCloud || ControlType == RelationalControlType.Chart || ControlType == RelationalControlType.RangeNavigator || ControlType == RelationalControlType.ComparisonChart || ControlType == RelationalControlType.ProportionChart)
                                                    {
                                                        if (ControlType != RelationalControlType.BubbleMap && ControlType != RelationalControlType.ChoroplethMap && ControlType != RelationalControlType.Chart && ControlType != RelationalControlType.ProportionChart && ControlType != RelationalControlType.RangeNavigator && DataEngine.ConnectionType != ConnectionProviderType.SSAS)
                                                        {
                                                            if (ControlType != RelationalControlType.Card || ControlType != RelationalControlType.Gauge)
                                                            {
                                                                schemaInfo1.ColumnType = FieldType.Measure;
                                                            }
                                                        }
                                                        // With one row field already present, a second row
                                                        // on a basic chart that is not Pie or Funnel and has
                                                        // drill-down off, or on a ProportionChart with
                                                        // drill-down off, queues RowElementMessage. Setting
                                                        // isDrillAlertShown stops the add. For example, a
                                                        // bar chart with one category and drill-down off
                                                        // refuses a second category.
                                                        if (enableDrill && CurrentDashboardReprt.ActiveReport.RowElements.Count == 1)
                                                        {
                                                            if (selectedControl is DashboardApplication.Modules.Controls.DashboardEjChart && ((selectedControl as DashboardApplication.Modules.Controls.DashboardEjChart).ChartType != SeriesType.Pie && (selectedControl as DashboardApplication.Modules.Controls.DashboardEjChart).ChartType != SeriesType.Funnel && !(selectedControl as DashboardApplication.Modules.Controls.DashboardEjChart).EnableDrilldown) && (selectedControl as DashboardApplication.Modules.Controls.DashboardEjChart).IsBasicChartType || selectedControl is DashboardApplication.Modules.Controls.DashboardEjProportionChart && !(selectedControl as DashboardApplication.Modules.Controls.DashboardEjProportionChart).EnableDrilldown)
                                                            {
                                                                isDrillAlertShown = true;
                                                                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(RowElementMessage));
                                                            }
                                                        }
                                                    }
                                                    // A Bar or StackingBar chart with natural sort and
                                                    // no drill-down switches to sort type None and
                                                    // orders the new row Descending. Any chart not using
                                                    // natural sort also orders new rows Descending.
                                                    if (ControlType == RelationalControlType.Chart && (this.ControlName as DashboardApplication.Modules.Controls.DashboardEjChart).SortType == Syncfusion.Dashboard.Base.Serialization.BarChartSortType.Natural)
                                                    {
                                                        if ((this.ControlName as DashboardApplication.Modules.Controls.DashboardEjChart).ChartType == SeriesType.Bar || (this.ControlName as DashboardApplication.Modules.Controls.DashboardEjChart).ChartType == SeriesType.StackingBar)
                                                        {
                                                            if (!(this.ControlName as DashboardApplication.Modules.Controls.DashboardEjChart).EnableDrilldown)
                                                            {
                                                                schemaInfo1.SortDirection = Syncfusion.Dashboard.Base.Data.SortDirection.Descending;
                                                                (this.ControlName as DashboardApplication.Modules.Controls.DashboardEjChart).SortType = Syncfusion.Dashboard.Base.Serialization.BarChartSortType.None;
                                                            }
                                                        }
                                                    }
                                                    if (ControlType == RelationalControlType.Chart && (this.ControlName as DashboardApplication.Modules.Controls.DashboardEjChart).SortType != Syncfusion.Dashboard.Base.Serialization.BarChartSortType.Natural)
                                                    {
                                                        schemaInfo1.SortDirection = Syncfusion.Dashboard.Base.Data.SortDirection.Descending;
                                                    }
                                                    // ComparisonChart follows the same pattern: Bar or
                                                    // StackingBar natural sort switches to None, and
                                                    // every non-natural sort orders the row Descending.
                                                    // The ProportionChart rule below only covers
                                                    // non-natural sort.
                                                    if (ControlType == RelationalControlType.ComparisonChart && (this.ControlName as DashboardApplication.Modules.Controls.DashboardEjComparisonChart).SortType == Syncfusion.Dashboard.Base.Serialization.BarChartSortType.Natural)
                                                    {
                                                        if ((this.ControlName as DashboardApplication.Modules.Controls.DashboardEjComparisonChart).ChartType == SeriesType.Bar || (this.ControlName as DashboardApplication.Modules.Controls.DashboardEjComparisonChart).ChartType == SeriesType.StackingBar)
                                                        {
                                                            schemaInfo1.SortDirection = Syncfusion.Dashboard.Base.Data.SortDirection.Descending;
                                                            (this.ControlName as DashboardApplication.Modules.Controls.DashboardEjComparisonChart).SortType = Syncfusion.Dashboard.Base.Serialization.BarChartSortType.None;
                                                        }
                                                    }
                                                    if (ControlType == RelationalControlType.ComparisonChart && (this.ControlName as DashboardApplication.Modules.Controls.DashboardEjComparisonChart).SortType != Syncfusion.Dashboard.Base.Serialization.BarChartSortType.Natural)
                                                    {
                                                        schemaInfo1.SortDirection = Syncfusion.Dashboard.Base.Data.SortDirection.Descending;
                                                    }
                                                    if (ControlType == RelationalControlType.ProportionChart && (this.ControlName as DashboardApplication.Modules.Controls.DashboardEjProportionChart).SortType != Syncfusion.Dashboard.Base.Serialization.BarChartSortType.Natural)
                                                    {
                                                        schemaInfo1.SortDirection = Syncfusion.Dashboard.Base.Data.SortDirection.Descending;
                                                    }
                                                    // Card, Gauge and ComparisonChart keep one row
                                                    // field: an existing one is removed and the new
                                                    // field goes to slot 0.
                                                    if (ControlType == RelationalControlType.Card || ControlType == RelationalControlType.Gauge || ControlType == RelationalControlType.ComparisonChart)
                                                    {
                                                        if (CurrentDashboardReprt.ActiveReport.RowElements != null && CurrentDashboardReprt.ActiveReport.RowElements.Count >= 1)
                                                        {
                                                            CurrentDashboardReprt.ActiveReport.RowElements.RemoveAt(0);
                                                            SchemaInfos.RemoveAt(0);
                                                            dropIndex = 0;
                                                        }
                                                    }
                                                    // Bubble and choropleth maps also keep a single row
                                                    // field, replacing the existing one at slot 0.
                                                    if (ControlType == RelationalControlType.BubbleMap || ControlType == RelationalControlType.ChoroplethMap)
                                                    {
                                                        if (AxisType == AxisElementType.Rows)
                                                        {
                                                            if (CurrentDashboardReprt.ActiveReport.RowElements.Count >= 1)
                                                            {
                                                                CurrentDashboardReprt.ActiveReport.RowElements.RemoveAt(0);
                                                                SchemaInfos.RemoveAt(0);
                                                                dropIndex = 0;
                                                            }
                                                        }
                                                    }
                                                    // A Pie or Funnel chart keeps one row field. Unlike
                                                    // the previous cases, dropIndex is not reset here.
                                                    if (selectedControl != null && ControlType == RelationalControlType.Chart && ((selectedControl as DashboardEjChart).ChartType == SeriesType.Pie || (selectedControl as DashboardEjChart).ChartType == SeriesType.Funnel) && this.CurrentDashboardReprt.ActiveReport.RowElements.Count >= 1)
                                                    {
                                                        this.CurrentDashboardReprt.ActiveReport.RowElements.RemoveAt(0);
                                                        SchemaInfos.RemoveAt(0);
                                                    }
                                                }
                                                else if (AxisType == AxisElementType.Calculations)
                                                {
                                                    if (schemaInfo1.ColumnType == FieldType.Measure)
                                                    {
                                                        // A measure dropped on the series box (a pivot's
                                                        // columns) is treated as a category attribute.
                                                        schemaInfo1.ColumnType = FieldType.CategoryAttribute;
                                                    }
                                                    // Drops onto an existing series entry keep the
                                                    // insert position computed from the hovered item.
                                                    if (schemaInfo1 != null && columnInfo1 != null)
                                                    {
                                                        hasDropIndex = true;
                                                    }

                                                    // The listed controls keep one series field: an
                                                    // existing calculation is removed before the add.
                                                    if (ControlType == RelationalControlType.Card || ControlType == RelationalControlType.ChoroplethMap || ControlType == RelationalControlType.Gauge || ControlType == RelationalControlType.LinearGauge || ControlType == RelationalControlType.BulletGraph || ControlType == RelationalControlType.Chart || ControlType == RelationalControlType.ComparisonChart || ControlType == RelationalControlType.ProportionChart)
                                                    {
                                                        if (CurrentDashboardReprt.ActiveReport.Calculations.Count >= 1)
                                                        {
                                                            CurrentDashboardReprt.ActiveReport.Calculations.RemoveAt(0);
                                                            SchemaInfos.RemoveAt(0);
                                                        }
                                                    }
                                                    // Charts not using natural sort give the series
                                                    // field Descending order.
                                                    if (ControlType == RelationalControlType.Chart && (this.ControlName as DashboardApplication.Modules.Controls.DashboardEjChart).SortType != Syncfusion.Dashboard.Base.Serialization.BarChartSortType.Natural)
                                                    {
                                                        schemaInfo1.SortDirection = Syncfusion.Dashboard.Base.Data.SortDirection.Descending;
                                                    }
                                                }
                                                else
                                                {
                                                    // Axis types not handled above get no per-axis
                                                    // adjustment. The drag effect is set to None and the
                                                    // field still reaches the command below.
                                                    e.Effects = DragDropEffects.None;
                                                }

                                                // ProportionChart row fields become a Top 5 filter.
                                                // The ranking measure is the report's first column
                                                // element unless that one is a total expression, in
                                                // which case the field itself is used. Blended
                                                // reports ask the blending helpers instead. A
                                                // natural sort is switched to Normal so the ranking
                                                // order applies.
                                                if (this.ControlType == RelationalControlType.ProportionChart && selectedControl != null)
                                                {
                                                    RelationalReport report = (selectedControl as DashboardApplication.Modules.Controls.DashboardEjProportionChart).CurrentDashboardReport.Reports[selectedControl.Name] as RelationalReport;

                                                    if (AxisType == AxisElementType.Rows)
                                                    {
                                                        schemaInfo1.IsFilter = true;
                                                        schemaInfo1.IsSelectAllForAllowFilter = true;
                                                        schemaInfo1.IsInclude = true;
                                                        schemaInfo1.SortingOrder = "Top";
                                                        schemaInfo1.IsTop = true;

                                                        if (isMixedScenario)
                                                        {
                                                            schemaInfo1.TopMeasureName = GetUniqueColumnNameForBlendingTopMeasureName(report.ColumnElements, DataEngine.OriginalSchemaInfoCollection, schemaInfo1);
                                                            schemaInfo1.TopNSummaryType = GetUniqueColumnNameForBlendingTopMeasureSummary(report.ColumnElements, DataEngine.OriginalSchemaInfoCollection, schemaInfo1);
                                                        }
                                                        else
                                                        {
                                                            schemaInfo1.TopMeasureName = report.ColumnElements.Count > 0 && !IsTotalExpression(report.ColumnElements[0]) ? getUniqueColumnNameForTopMeasure(report.ColumnElements[0].Key, DataEngine.OriginalSchemaInfoCollection) : getUniqueColumnNameForTopMeasure(schemaInfo1.Key, DataEngine.OriginalSchemaInfoCollection);
                                                            schemaInfo1.TopNSummaryType = report.ColumnElements.Count > 0 && !IsTotalExpression(report.ColumnElements[0]) ? report.ColumnElements[0].SummaryType : schemaInfo1.SummaryType;
                                                        }

                                                        schemaInfo1.TopCount = 5;
                                                        if ((selectedControl as DashboardApplication.Modules.Controls.DashboardEjProportionChart).SortType == Syncfusion.Dashboard.Base.Serialization.BarChartSortType.Natural)
                                                        {
                                                            (selectedControl as DashboardApplication.Modules.Controls.DashboardEjProportionChart).SortType = Syncfusion.Dashboard.Base.Serialization.BarChartSortType.Normal;
                                                        }
                                                        schemaInfo1.SortDirection = Syncfusion.Dashboard.Base.Data.SortDirection.Descending;
                                                    }
                                                }
                                                ControlDesigner controlDesigner1 = ResizingAdorner.FindParent<ControlDesigner>(this);
                                                // The command is registered only when no drill alert
                                                // was queued and no blocking alert cleared
                                                // isNotToAllowLargeData. Execute is still called,
                                                // and the return keeps the fallback below from
                                                // adding the field again.
                                                if (!DashboardCommandManagerInformation.IsInTransaction())
                                                {
                                                    DashboardCommandManagerInformation.StartTransaction();
                                                }

                                                if (!isDrillAlertShown && isNotToAllowLargeData)
                                                {
                                                    DashboardCommandManagerInformation.SetCommand(new AxisElementChangedCommand(CurrentDashboardReprt.ActiveReport, schemaInfo1, AxisType, isAdd, this, hasDropIndex, dropIndex, controlDesigner1.RelationalSchemaDesigner));
                                                }
                                                command.Execute();
                                                return;
                                            }
                                        }
                                    }

                                    // Reached when the data-source or SchemaInfoCollection check
                                    // above failed. An SSAS engine still registers the add at the
                                    // computed index, unless an alert blocked it; other engines
                                    // end here with no change.
                                    if (DataEngine != null && DataEngine.ConnectionType == ConnectionProviderType.SSAS)
                                    {
                                        ControlDesigner controlDesigner1 = ResizingAdorner.FindParent<ControlDesigner>(this);
                                        if (isNotToAllowLargeData)
                                        {
                                            if (!DashboardCommandManagerInformation.IsInTransaction())
                                            {
                                                DashboardCommandManagerInformation.StartTransaction();
                                            }
                                            DashboardCommandManagerInformation.SetCommand(new AxisElementChangedCommand(CurrentDashboardReprt.ActiveReport, schemaInfo1, AxisType, isAdd, this, hasDropIndex, dropIndex, controlDesigner1.RelationalSchemaDesigner));
                                            command.Execute();
                                        }
                                    }
                                    return;
                                }
                                e.Effects = DragDropEffects.None;
                                return;
                            }
                        }
                    }

                    // Drops from the field tree or the expression list are handled here. Only SSAS
                    // engines add through this path; other engines get DragDropEffects.None.
                    if (dragSource is TreeView || listSource != null && listSource.Name == "ExpressionList")
                    {
                        if (!invalidSchemaColumn)
                        {
                            if ((DataEngine != null) && (DataEngine.ConnectionType == ConnectionProviderType.SSAS))
                            {
                                // For these single-value controls, an SSAS field on the Measure
                                // box replaces the existing one.
                                if (ControlType == RelationalControlType.Card || ControlType == RelationalControlType.BubbleMap || ControlType == RelationalControlType.ChoroplethMap || ControlType == RelationalControlType.RangeSlider || ControlType == RelationalControlType.FilterComboBox || ControlType == RelationalControlType.TagCloud || ControlType == RelationalControlType.DatePicker || ControlType == RelationalControlType.CheckBox || ControlType == RelationalControlType.ListBox || ControlType == RelationalControlType.Gauge)
                                {
                                    if (AxisType == AxisElementType.Measure)
                                    {
                                        if (CurrentDashboardReprt.ActiveReport.ColumnElements.Count >= 1)
                                        {
                                            CurrentDashboardReprt.ActiveReport.ColumnElements.RemoveAt(0);
                                            SchemaInfos.RemoveAt(0);
                                        }
                                    }
                                }

                                // Bubble and choropleth maps keep a single SSAS row field.
                                if (ControlType == RelationalControlType.BubbleMap || ControlType == RelationalControlType.ChoroplethMap)
                                {
                                    if (AxisType == AxisElementType.Rows)
                                    {
                                        if (CurrentDashboardReprt.ActiveReport.RowElements.Count >= 1)
                                        {
                                            CurrentDashboardReprt.ActiveReport.RowElements.RemoveAt(0);
                                            SchemaInfos.RemoveAt(0);
                                        }
                                    }
                                }

                                // RangeNavigator takes one SSAS row field and forces the
                                // MM_dd_yyyy date format on it.
                                if (ControlType == RelationalControlType.RangeNavigator && AxisType == AxisElementType.Rows)
                                {
                                    if (CurrentDashboardReprt.ActiveReport.RowElements.Count >= 1)
                                    {
                                        CurrentDashboardReprt.ActiveReport.RowElements.RemoveAt(0);
                                        SchemaInfos.RemoveAt(0);
                                    }
                                    schemaInfo1.DateTimeFormat = DateTimeFormat.MM_dd_yyyy;
                                }
                                // A category attribute on RangeNavigator's Measure box goes
                                // through AddNewScemaInfo with the placeholder, and no command is
                                // registered.
                                if (ControlType == RelationalControlType.RangeNavigator && AxisType == AxisElementType.Measure && schemaInfo1.ColumnType == FieldType.CategoryAttribute)
                                {
                                    AddNewScemaInfo(draggedSchema);
                                }
                                else
                                {
                                    // RangeSlider measures of date, DateTime or datetimeoffset
                                    // type get MM_dd_yyyy when the type is exactly DateTime, and
                                    // so do DatePicker fields. Other types keep their format.
                                    if (ControlType == RelationalControlType.RangeSlider && AxisType == AxisElementType.Measure)
                                    {
                                        if (schemaInfo1.DataType == "date" || schemaInfo1.DataType == "DateTime" || schemaInfo1.DataType == "datetimeoffset")
                                        {
                                            schemaInfo1.DateTimeFormat = schemaInfo1.DataType.Equals("DateTime", StringComparison.Ordinal) ? DateTimeFormat.MM_dd_yyyy : schemaInfo1.DateTimeFormat;
                                        }
                                    }
                                    if (ControlType == RelationalControlType.DatePicker)
                                    {
                                        schemaInfo1.DateTimeFormat = schemaInfo1.DataType.Equals("DateTime", StringComparison.Ordinal) ? DateTimeFormat.MM_dd_yyyy : schemaInfo1.DateTimeFormat;
                                    }
                                    // On a Grid, a field entering Measure is removed from Rows,
                                    // and one entering Rows is removed from Columns. Matching uses
                                    // unique name and WysiwgFunction, so one field cannot sit on
                                    // both axes.
                                    if (ControlType == RelationalControlType.Grid)
                                    {
                                        if (AxisType == AxisElementType.Measure && CurrentDashboardReprt.ActiveReport.RowElements != null && CurrentDashboardReprt.ActiveReport.RowElements.Count > 0 && schemaInfo1.UniqueColumnName != null)
                                        {
                                            CurrentDashboardReprt.ActiveReport.RowElements.RemoveAll(i => (i.UniqueColumnName == schemaInfo1.UniqueColumnName && i.WysiwgFunction == schemaInfo1.WysiwgFunction));
                                        }
                                        if (AxisType == AxisElementType.Rows && CurrentDashboardReprt.ActiveReport.ColumnElements != null && CurrentDashboardReprt.ActiveReport.ColumnElements.Count > 0 && schemaInfo1.UniqueColumnName != null)
                                        {
                                            CurrentDashboardReprt.ActiveReport.ColumnElements.RemoveAll(i => (i.UniqueColumnName == schemaInfo1.UniqueColumnName && i.WysiwgFunction == schemaInfo1.WysiwgFunction));
                                        }
                                    }

                                    // Charts and ProportionCharts remove the field from
                                    // Calculations when it enters Rows, and from Rows when it
                                    // enters Columns.
                                    if (ControlType == RelationalControlType.Chart || ControlType == RelationalControlType.ProportionChart)
                                    {
                                        if (AxisType == AxisElementType.Rows && CurrentDashboardReprt.ActiveReport.Calculations != null && CurrentDashboardReprt.ActiveReport.Calculations.Count > 0 && schemaInfo1.UniqueColumnName != null)
                                        {
                                            CurrentDashboardReprt.ActiveReport.Calculations.RemoveAll(i => (i.UniqueColumnName == schemaInfo1.UniqueColumnName && i.WysiwgFunction == schemaInfo1.WysiwgFunction));
                                        }
                                        if (AxisType == AxisElementType.Columns && CurrentDashboardReprt.ActiveReport.RowElements != null && CurrentDashboardReprt.ActiveReport.RowElements.Count > 0 && schemaInfo1.UniqueColumnName != null)
                                        {
                                            CurrentDashboardReprt.ActiveReport.RowElements.RemoveAll(i => (i.UniqueColumnName == schemaInfo1.UniqueColumnName && i.WysiwgFunction == schemaInfo1.WysiwgFunction));
                                        }
                                        if (AxisType == AxisElementType.Rows)
                                        {
                                            // Same drill-down rule as the list-source path: a
                                            // second row on a chart without drill-down queues
                                            // RowElementMessage. isExpressionDrillAlertShown then
                                            // blocks this path's command.
                                            if (enableDrill && CurrentDashboardReprt.ActiveReport.RowElements.Count == 1)
                                            {
                                                if (selectedControl is DashboardApplication.Modules.Controls.DashboardEjChart && ((selectedControl as DashboardApplication.Modules.Controls.DashboardEjChart).ChartType != SeriesType.Pie && (selectedControl as DashboardApplication.Modules.Controls.DashboardEjChart).ChartType != SeriesType.Funnel && !(selectedControl as DashboardApplication.Modules.Controls.DashboardEjChart).EnableDrilldown) && (selectedControl as DashboardApplication.Modules.Controls.DashboardEjChart).IsBasicChartType || selectedControl is DashboardApplication.Modules.Controls.DashboardEjProportionChart && !(selectedControl as DashboardApplication.Modules.Controls.DashboardEjProportionChart).EnableDrilldown)
                                                {
                                                    isExpressionDrillAlertShown = true;
                                                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(RowElementMessage));
                                                }
                                            }
                                            // Pie and Funnel charts keep one row field; the
                                            // existing one is removed before the add.
                                            if (selectedControl != null && selectedControl is DashboardApplication.Modules.Controls.DashboardEjChart)
                                            {
                                                if ((selectedControl as DashboardApplication.Modules.Controls.DashboardEjChart).ChartType == SeriesType.Funnel || (selectedControl as DashboardApplication.Modules.Controls.DashboardEjChart).ChartType == SeriesType.Pie)
                                                {
                                                    if (CurrentDashboardReprt.ActiveReport.RowElements.Count >= 1)
                                                    {
                                                        CurrentDashboardReprt.ActiveReport.RowElements.RemoveAt(0);
                                                        SchemaInfos.RemoveAt(0);
                                                    }
                                                }
                                            }

                                        }
                                    }

                                    // On Columns, these controls keep a single calculation; the
                                    // existing one is removed before the add.
                                    if (AxisType == AxisElementType.Columns)
                                    {
                                        if (ControlType == RelationalControlType.Card || ControlType == RelationalControlType.Gauge || ControlType == RelationalControlType.Chart || ControlType == RelationalControlType.ProportionChart || ControlType == RelationalControlType.ComparisonChart || ControlType == RelationalControlType.ChoroplethMap)
                                        {
                                            if (CurrentDashboardReprt.ActiveReport.Calculations.Count >= 1)
                                            {
                                                CurrentDashboardReprt.ActiveReport.Calculations.RemoveAt(0);
                                                SchemaInfos.RemoveAt(0);
                                            }
                                        }
                                    }
                                    // The guard lets only two mappings through: ComparisonChart
                                    // Lines becomes XAxis and Chart Size becomes XAxis3. The other
                                    // arms of the conditional are not reached from here.
                                    if ((AxisType == AxisElementType.Lines && this.ControlType == RelationalControlType.ComparisonChart) || (AxisType == AxisElementType.Size && this.ControlType == RelationalControlType.Chart))
                                    {
                                        schemaInfo1.AxisType = AxisType == AxisElementType.Lines ? Syncfusion.Dashboard.Base.Data.AxisType.XAxis : AxisType == AxisElementType.Values ? Syncfusion.Dashboard.Base.Data.AxisType.YAxis : AxisType == AxisElementType.Target ? Syncfusion.Dashboard.Base.Data.AxisType.YAxis2 : AxisType == AxisElementType.Size ? Syncfusion.Dashboard.Base.Data.AxisType.XAxis3 : Syncfusion.Dashboard.Base.Data.AxisType.None;
                                    }
                                    // The add is registered inside the shared transaction unless a
                                    // drill alert or a blocking alert was queued. Execute is
                                    // called either way.
                                    ControlDesigner controlDesigner1 = ResizingAdorner.FindParent<ControlDesigner>(this);
                                    if (!DashboardCommandManagerInformation.IsInTransaction())
                                    {
                                        DashboardCommandManagerInformation.StartTransaction();
                                    }
                                    if (!isExpressionDrillAlertShown && isNotToAllowLargeData)
                                    {
                                        DashboardCommandManagerInformation.SetCommand(new AxisElementChangedCommand(CurrentDashboardReprt.ActiveReport, schemaInfo1, AxisType, isAdd, this, hasDropIndex, dropIndex, controlDesigner1.RelationalSchemaDesigner));
                                    }
                                    command.Execute();
                                }
                            }
                            else
                            {
                                e.Effects = DragDropEffects.None;
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
