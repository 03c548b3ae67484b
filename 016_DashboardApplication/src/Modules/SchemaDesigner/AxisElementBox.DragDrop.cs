/*
 * Handles fields dragged from the schema list onto one axis box of the relational schema designer,
 * such as a column, row, value or filter box. Both handlers read the dragged field as a SchemaInfo
 * from Tag, or from DataContext when Tag is null. OnDrop ignores Layout boxes and first shows a
 * confirmation dialog. On continue, it moves the field out of the active report's column, row or
 * calculation lists when its position changed, maps the box's axis to the field's AxisType, and
 * records an AxisElementChangedCommand before executing this.command. OnDragOver runs a similar
 * path for Expression fields on value-style boxes or gauge controls. For other fields it shows
 * alerts for disallowed field/axis pairs, asks whether to enable multi-level drill, or adds the
 * field directly. Both handlers share the fields dropIndex, previousDropIndex, hasDropIndex,
 * isAdd, SchemaInfos, selectedControl and enableDrill.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DashboardApplication.Localization;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Serialization;
using System.Xml.Serialization;
using System.IO;
using Syncfusion.Dashboard.JavaScript.DataVisualization;
using DashboardApplication.Model;
using DashboardApplication.Model.DashboardCommandManager;
using DashboardApplication.Modules.Controls;
using DashboardApplication.Views;
using Syncfusion.Dashboard.Serialization;
using System.Data.OleDb;
using Microsoft.AnalysisServices.AdomdClient;
using System.Data.Odbc;
using System.Data.SqlClient;
using Syncfusion.Dashboard.Base;
using DashboardApplication.DesignLayout;
using DashboardApplication.CustomControls;

namespace DashboardApplication.Modules.SchemaDesigner
{
    /// <summary>
    /// Represents a dragable axis element box
    /// </summary>
    public partial class AxisElementBox : UserControl
    {

        /// <summary>
        ///  Event handler for drop target drop
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDrop(DragEventArgs e)
        {
            // A Layout box never reacts to a drop: no dialog, no refresh and no report change.
            if (this.AxisType != AxisElementType.Layout)
            {
                SchemaInfo schemaInfo = null;
                // Tag takes precedence over DataContext. If the chosen value is not a SchemaInfo,
                // schemaInfo stays null and the drop is ignored.
                if (this.Tag != null)
                {

                    schemaInfo = this.Tag as SchemaInfo;
                }

                else
                {
                    schemaInfo = this.DataContext as SchemaInfo;
                }
                if (schemaInfo != null)
                {
                    // ShowDialog blocks until the dialog closes, and its two flags are then read
                    // independently. The state file is written whenever ShowFuture is set, even if
                    // the user does not continue.
                    CustomMessageBox showAlert = new CustomMessageBox();
                    showAlert.ShowDialog();
                    if (showAlert.ShowFuture)
                    {
                        // The file path is ApplicationData +
                        // FileAndDirectoryConstants.SyncfusionDashboard + "App_" + the main
                        // window's InstanceGuid + "\CustomMessageState.xml". StreamWriter creates
                        // or overwrites the file but throws if the folder is missing. The cast
                        // requires Application.Current.MainWindow to be a MainWindow; otherwise
                        // the null dereference throws.
                        using (TextWriter streamWriter = new StreamWriter(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard + @"App_"+ (System.Windows.Application.Current.MainWindow as MainWindow).InstanceGuid + @"\CustomMessageState.xml"))
                        {
                            CustomMessageState customMessage = new CustomMessageState();

                            XmlSerializer xmlSerializer = new XmlSerializer(typeof(CustomMessageState));
                            customMessage.IsTrue = true;
                            // The XML document carries only the IsTrue flag, which is always true
                            // when written from here.
                            xmlSerializer.Serialize(streamWriter, customMessage);
                        }
                    }
                    // When IsContinue is false, nothing else happens: the report and the box stay
                    // as they were.
                    if (showAlert.IsContinue)
                    {
                        // A missing DataEngine, or a field from a different data source, rejects
                        // the drop. The box is only redrawn from the report (see the two else
                        // branches below).
                        if (this.DataEngine != null)
                        {
                            if (this.DataEngine.DataSourceName == schemaInfo.DataSourceName)
                            {
                                // Only leaf fields are handled: the collection must be non-null
                                // and empty. A field with child entries, or with a null
                                // collection, falls through with no change and no refresh.
                                if (schemaInfo.SchemaInfoCollection != null)
                                {
                                    if (schemaInfo.SchemaInfoCollection.Count == 0)
                                    {
                                        // Reposition step. The predicate compares this box's
                                        // AxisType name with the AxisType name of the first match,
                                        // not of each entry. FindIndex therefore returns the first
                                        // matching index when the names agree and -1 otherwise.
                                        // For example, a field at index 2 dropped at dropIndex 0
                                        // gives 2 != 0, so it is removed and the box refreshed.
                                        // Dropped back at index 2, it stays.
                                        if (this.CurrentDashboardReprt.ActiveReport.ColumnElements.Any(i => i.UniqueColumnName == schemaInfo.UniqueColumnName))
                                        {
                                            SchemaInfo schema = this.CurrentDashboardReprt.ActiveReport.ColumnElements.FirstOrDefault(i => i.UniqueColumnName == schemaInfo.UniqueColumnName);
                                            this.previousDropIndex = this.CurrentDashboardReprt.ActiveReport.ColumnElements.FindIndex(i => (i.UniqueColumnName == schemaInfo.UniqueColumnName && this.AxisType.ToString().Equals(schema.AxisType.ToString())));
                                            // Gauges treat any positive previous index as 0. For
                                            // example, previousDropIndex 3 with dropIndex 0
                                            // becomes 0 == 0, so the gauge field is kept rather
                                            // than removed.
                                            if (this.ControlType == RelationalControlType.Gauge && this.previousDropIndex > 0)
                                            {
                                                this.previousDropIndex = 0;
                                            }
                                            if (!this.previousDropIndex.Equals(this.dropIndex))
                                            {
                                                this.CurrentDashboardReprt.ActiveReport.ColumnElements.Remove(schema);
                                                this.RefreshAxisElement(this.CurrentDashboardReprt);
                                            }
                                        }
                                        // The three lists are checked independently. A field
                                        // present in several of them can be removed from each one
                                        // in this single drop.
                                        if (this.CurrentDashboardReprt.ActiveReport.RowElements.Any(i => i.UniqueColumnName == schemaInfo.UniqueColumnName))
                                        {
                                            SchemaInfo schema = this.CurrentDashboardReprt.ActiveReport.RowElements.FirstOrDefault(i => i.UniqueColumnName == schemaInfo.UniqueColumnName);
                                            this.previousDropIndex = this.CurrentDashboardReprt.ActiveReport.RowElements.FindIndex(i => (i.UniqueColumnName == schemaInfo.UniqueColumnName && this.AxisType.ToString().Equals(schema.AxisType.ToString())));
                                            if (!this.previousDropIndex.Equals(this.dropIndex))
                                            {
                                                this.CurrentDashboardReprt.ActiveReport.RowElements.Remove(schema);
                                                this.RefreshAxisElement(this.CurrentDashboardReprt);
                                            }
                                        }
                                        if (this.CurrentDashboardReprt.ActiveReport.Calculations.Any(i => i.UniqueColumnName == schemaInfo.UniqueColumnName))
                                        {
                                            SchemaInfo schema = this.CurrentDashboardReprt.ActiveReport.Calculations.FirstOrDefault(i => i.UniqueColumnName == schemaInfo.UniqueColumnName);
                                            this.previousDropIndex = this.CurrentDashboardReprt.ActiveReport.Calculations.FindIndex(i => (i.UniqueColumnName == schemaInfo.UniqueColumnName && this.AxisType.ToString().Equals(schema.AxisType.ToString())));
                                            if (!this.previousDropIndex.Equals(this.dropIndex))
                                            {
                                                this.CurrentDashboardReprt.ActiveReport.Calculations.Remove(schema);
                                                this.RefreshAxisElement(this.CurrentDashboardReprt);
                                            }
                                        }


                                        // The report change notification is raised whether or not
                                        // any entry was removed above.
                                        this.CurrentDashboardReprt.NotifyOnReportChanged();

                                        // The add path runs only when no entry in this box's
                                        // SchemaInfos has the same unique column name. If one
                                        // does, no axis type is set and no command is recorded.
                                        if (!this.SchemaInfos.Any(i => i.UniqueColumnName == schemaInfo.UniqueColumnName))
                                        {
                                            // Value-style boxes map to the data-layer axis as
                                            // follows: SecondaryValues becomes ColumnValues;
                                            // RowValues, PrimaryValues, HighValue, LowValue and V4
                                            // keep their names; Column becomes Column. isAdd is a
                                            // field. Branches that do not assign it pass its
                                            // current value to the command.
                                            if (this.AxisType == AxisElementType.Column || this.AxisType == AxisElementType.PrimaryValues || this.AxisType == AxisElementType.SecondaryValues || this.AxisType == AxisElementType.RowValues || this.AxisType == AxisElementType.LowValue || this.AxisType == AxisElementType.HighValue || this.AxisType == AxisElementType.V4)
                                            {
                                                schemaInfo.AxisType = this.AxisType == AxisElementType.SecondaryValues ? Syncfusion.Dashboard.Base.Data.AxisType.ColumnValues : this.AxisType == AxisElementType.RowValues ? Syncfusion.Dashboard.Base.Data.AxisType.RowValues : this.AxisType == AxisElementType.PrimaryValues ? Syncfusion.Dashboard.Base.Data.AxisType.PrimaryValues : this.AxisType == AxisElementType.HighValue ? Syncfusion.Dashboard.Base.Data.AxisType.HighValue : this.AxisType == AxisElementType.LowValue ? Syncfusion.Dashboard.Base.Data.AxisType.LowValue : this.AxisType == AxisElementType.V4 ? Syncfusion.Dashboard.Base.Data.AxisType.V4 : Syncfusion.Dashboard.Base.Data.AxisType.Column;
                                                this.isAdd = true;
                                            }
                                            else if (this.AxisType == AxisElementType.Row)
                                            {
                                                // The notice applies to Row boxes when drill is
                                                // enabled and the report already has at least one
                                                // row element. It covers a basic, non-stacking
                                                // DashboardEjChart without drilldown, or a
                                                // DashboardEjProportionChart without drilldown.
                                                if (this.enableDrill && this.CurrentDashboardReprt.ActiveReport.RowElements.Count > 0)
                                                {
                                                    if (this.selectedControl is DashboardEjChart && (((this.selectedControl as DashboardEjChart).ChartType != SeriesType.StackingColumn) && ((this.selectedControl as DashboardEjChart).ChartType != SeriesType.StackingBar) && (this.selectedControl as DashboardEjChart).EnableDrilldown == false && (this.selectedControl as DashboardEjChart).IsBasicChartType))
                                                    {
                                                        // BeginInvoke queues the dialogs on the dispatcher
                                                        // and returns at once, so the drop handler continues
                                                        // and records its command before these dialogs
                                                        // appear.
                                                        System.Windows.Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send, new System.Action(() =>
                                                        {
                                                            CustomMessageBox showMessage = new CustomMessageBox();
                                                            showMessage.ShowDialog();
                                                            // This is the same persist-on-ShowFuture step as at
                                                            // the start of the drop, writing the same
                                                            // per-instance file.
                                                            if (showMessage.ShowFuture)
                                                            {
                                                                using (TextWriter streamWriter = new StreamWriter(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard + @"App_" + (System.Windows.Application.Current.MainWindow as MainWindow).InstanceGuid + @"\CustomMessageState.xml"))
                                                                {
                                                                    CustomMessageState customMessage = new CustomMessageState();

                                                                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(CustomMessageState));
                                                                    customMessage.IsTrue = true;
                                                                    xmlSerializer.Serialize(streamWriter, customMessage);
                                                                }
                                                            }

                                                            // The behaviour-change message box is purely
                                                            // informational; its result does not feed back into
                                                            // the drop.
                                                            if (showMessage.IsContinue)
                                                            {
                                                                var value = ResourceWrapper.MessageBehaviorChangeText.ToString();

                                                                MessageBoxResult result = System.Windows.MessageBox.Show(value, ResourceWrapper.MessageBehavior, MessageBoxButton.OK, MessageBoxImage.Question);
                                                            }
                                                        }));
                                                    }
                                                    else if (this.selectedControl is DashboardEjProportionChart && !(this.selectedControl as DashboardEjProportionChart).EnableDrilldown)
                                                    {
                                                        System.Windows.Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send, new System.Action(() =>
                                                        {
                                                            CustomMessageBox showMessage = new CustomMessageBox();
                                                            showMessage.ShowDialog();
                                                            if (showMessage.ShowFuture)
                                                            {
                                                                using (TextWriter streamWriter = new StreamWriter(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard + @"App_" + (System.Windows.Application.Current.MainWindow as MainWindow).InstanceGuid + @"\CustomMessageState.xml"))
                                                                {
                                                                    CustomMessageState customMessage = new CustomMessageState();

                                                                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(CustomMessageState));
                                                                    customMessage.IsTrue = true;
                                                                    xmlSerializer.Serialize(streamWriter, customMessage);
                                                                }
                                                            }

                                                            if (showMessage.IsContinue)
                                                            {
                                                                var value = ResourceWrapper.MessageBehaviorChangeText.ToString();

                                                                MessageBoxResult result = System.Windows.MessageBox.Show(value, ResourceWrapper.MessageBehavior, MessageBoxButton.OK, MessageBoxImage.Question);
                                                            }
                                                        }));
                                                    }


                                                }

                                                // For Chart and ComparisonChart controls of type
                                                // BarStacked or StackingLine, a new row field sorts
                                                // Descending and the control's SortType is set to
                                                // None. These casts require ControlName to be the
                                                // matching control type; otherwise the null
                                                // dereference throws.
                                                if (this.ControlType == RelationalControlType.Chart)
                                                {
                                                    if ((this.ControlName as DashboardEjChart).ChartType == SeriesType.BarStacked || (this.ControlName as DashboardEjChart).ChartType == SeriesType.StackingLine)
                                                    {
                                                        schemaInfo.SortDirection = SortDirection.Descending;
                                                        (this.ControlName as DashboardEjChart).SortType = BarChartSortType.None;
                                                    }
                                                }
                                                if (this.ControlType == RelationalControlType.ComparisonChart)
                                                {
                                                    if ((this.ControlName as DashboardEjComparisonChart).ChartType == SeriesType.BarStacked || (this.ControlName as DashboardEjComparisonChart).ChartType == SeriesType.StackingLine)
                                                    {
                                                        schemaInfo.SortDirection = SortDirection.Descending;
                                                        (this.ControlName as DashboardEjComparisonChart).SortType = BarChartSortType.None;
                                                    }
                                                }
                                                // Proportion charts give a non-filter row field
                                                // ascending sort and set the control to alphabetical
                                                // sorting, except for the BarStacked and
                                                // StackingLine chart types.
                                                if (this.ControlType == RelationalControlType.ProportionChart)
                                                {
                                                    if (!schemaInfo.IsFilter && (this.ControlName as DashboardEjProportionChart).ChartType != SeriesType.BarStacked && (this.ControlName as DashboardEjProportionChart).ChartType != SeriesType.StackingLine)
                                                    {
                                                        schemaInfo.SortDirection = SortDirection.Asc;
                                                        (this.ControlName as DashboardEjProportionChart).SortType = BarChartSortType.Alphabetical;
                                                    }
                                                }
                                            }
                                            else if (this.AxisType == AxisElementType.Filter)
                                            {

                                                // A measure dropped on a Filter box is converted to
                                                // an Expression before the command is built.
                                                if (schemaInfo.ColumnType == FieldType.Measure)
                                                {
                                                    schemaInfo.ColumnType = Syncfusion.Dashboard.Base.Data.FieldType.Expression;
                                                }

                                                // When the report already has calculations, the
                                                // first calculation and the first SchemaInfos entry
                                                // are removed before the new field is recorded, and
                                                // isAdd is set. This requires SchemaInfos to be
                                                // non-empty whenever Calculations is; otherwise
                                                // RemoveAt(0) throws.
                                                if (this.CurrentDashboardReprt.ActiveReport.Calculations.Count > 0)
                                                {
                                                    this.CurrentDashboardReprt.ActiveReport.Calculations.RemoveAt(0);
                                                    this.SchemaInfos.RemoveAt(0);
                                                    this.isAdd = true;
                                                }
                                                if (this.ControlType == RelationalControlType.Chart)
                                                {
                                                    if ((this.ControlName as DashboardEjChart).ChartType == SeriesType.BarStacked || (this.ControlName as DashboardEjChart).ChartType == SeriesType.StackingLine)
                                                    {
                                                        schemaInfo.SortDirection = SortDirection.Descending;
                                                        (this.ControlName as DashboardEjChart).SortType = BarChartSortType.None;
                                                    }
                                                }
                                                if (this.ControlType == RelationalControlType.ComparisonChart)
                                                {
                                                    if ((this.ControlName as DashboardEjComparisonChart).ChartType == SeriesType.BarStacked || (this.ControlName as DashboardEjComparisonChart).ChartType == SeriesType.StackingLine)
                                                    {
                                                        schemaInfo.SortDirection = SortDirection.Descending;
                                                        (this.ControlName as DashboardEjComparisonChart).SortType = BarChartSortType.None;

                                                    }
                                                }

                                            }

                                            else
                                            {
                                                // Axis types not listed in the branches above report
                                                // DragDropEffects.None to the drag source.
                                                e.Effects = DragDropEffects.None;
                                            }
                                            // This walks up the visual tree to the enclosing
                                            // ControlDesigner, whose RelationalSchemaDesigner is
                                            // handed to the command. The box must sit inside one,
                                            // or controlDesigner is null and the dereference
                                            // throws.
                                            ControlDesigner controlDesigner = ResizingAdorner.FindParent<ControlDesigner>(this);

                                            // SetActAsType runs on schemaInfo before the command
                                            // is built, so the command receives the field with
                                            // this adjustment already applied.
                                            DashboardDesigner.SetActAsType(schemaInfo, this.ControlType, this.AxisType);
                                            // A transaction is opened only if none is active, so
                                            // consecutive drops join one open transaction. This
                                            // method never closes it.
                                            if (!DashboardCommandManagerInformation.IsInTransaction())
                                            {
                                                DashboardCommandManagerInformation.StartTransaction();
                                            }

                                            // The command captures the current isAdd, hasDropIndex
                                            // and dropIndex field values together with this box.
                                            // It is registered first, and then this.command is
                                            // executed.
                                            DashboardCommandManagerInformation.SetCommand(new AxisElementChangedCommand(this.CurrentDashboardReprt.ActiveReport, schemaInfo, this.AxisType, this.isAdd, this, this.hasDropIndex, this.dropIndex, controlDesigner.RelationalSchemaDesigner));
                                            this.command.Execute();
                                        }


                                    }
                                }
                            }

                            else
                            {

                                // A field from another data source is not added. The box is simply
                                // redrawn from the current report.
                                this.RefreshAxisElement(this.CurrentDashboardReprt);
                            }

                        }

                        else
                        {

                            // Without a DataEngine there is nothing to compare against, so the box
                            // is only redrawn.
                            this.RefreshAxisElement(this.CurrentDashboardReprt);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Occurs when the object is dragged over this container.
        /// Allow/deny drop based on the axis type
        /// </summary>
        /// <param name="e">Custom argument provideds additional drag drop
        /// information</param>
        protected override void OnDragOver(System.Windows.DragEventArgs e)
        {
            // Same source resolution as OnDrop: Tag first, then DataContext. Unlike OnDrop, this
            // handler has no Layout check and no confirmation dialog.
            SchemaInfo schemaInfo = null;
            if (this.Tag != null)
            {

                schemaInfo = this.Tag as SchemaInfo;
            }
            else
            {
                schemaInfo = this.DataContext as SchemaInfo;
            }
            // Expression fields take the add path only on value-style boxes, or on any box of a
            // Gauge, DialGauge, BulletGraph or LinearGauge control. WPF raises DragOver repeatedly
            // while the pointer moves, so this path can run many times during one drag.
            if (schemaInfo != null && schemaInfo.ColumnType == FieldType.Expression)
            {
                // Other box types reject an Expression field with the measure alert in the
                // matching else branch.
                if (this.AxisType == AxisElementType.Value || this.AxisType == AxisElementType.SecondaryValues || this.AxisType == AxisElementType.RowValues || this.AxisType == AxisElementType.PrimaryValues || this.AxisType == AxisElementType.LowValue || this.AxisType == AxisElementType.HighValue || this.AxisType == AxisElementType.V4 || this.ControlType == RelationalControlType.Gauge || this.ControlType == RelationalControlType.DialGauge || this.ControlType == RelationalControlType.BulletGraph || this.ControlType == RelationalControlType.LinearGauge)
                {
                    if (this.DataEngine != null)
                    {
                        if (this.DataEngine.DataSourceName == schemaInfo.DataSourceName)
                        {
                            if (schemaInfo.SchemaInfoCollection != null)
                            {
                                if (schemaInfo.SchemaInfoCollection.Count == 0)
                                {
                                    // Unlike OnDrop, this is an else-if chain: only the first list
                                    // holding the field is examined, in the order column, row,
                                    // calculations. There is also no gauge index reset here.
                                    if ((this.CurrentDashboardReprt.ActiveReport.ColumnElements.Any(i => i.UniqueColumnName == schemaInfo.UniqueColumnName)))
                                    {
                                        SchemaInfo schema = this.CurrentDashboardReprt.ActiveReport.ColumnElements.FirstOrDefault(i => i.UniqueColumnName == schemaInfo.UniqueColumnName);
                                        this.previousDropIndex = this.CurrentDashboardReprt.ActiveReport.ColumnElements.FindIndex(i => (i.UniqueColumnName == schemaInfo.UniqueColumnName && this.AxisType.ToString().Equals(schema.AxisType.ToString())));
                                        if (this.previousDropIndex != this.dropIndex)
                                        {
                                            this.CurrentDashboardReprt.ActiveReport.ColumnElements.Remove(schema);
                                            this.RefreshAxisElement(this.CurrentDashboardReprt);

                                        }
                                    }
                                    else if ((this.CurrentDashboardReprt.ActiveReport.RowElements.Any(i => i.UniqueColumnName == schemaInfo.UniqueColumnName)))
                                    {
                                        SchemaInfo schema = this.CurrentDashboardReprt.ActiveReport.RowElements.FirstOrDefault(i => i.UniqueColumnName == schemaInfo.UniqueColumnName);
                                        this.previousDropIndex = this.CurrentDashboardReprt.ActiveReport.RowElements.FindIndex(i => (i.UniqueColumnName == schemaInfo.UniqueColumnName && this.AxisType.ToString().Equals(schema.AxisType.ToString())));
                                        if (this.previousDropIndex != this.dropIndex)
                                        {
                                            this.CurrentDashboardReprt.ActiveReport.RowElements.Remove(schema);
                                            this.RefreshAxisElement(this.CurrentDashboardReprt);

                                        }
                                    }
                                    else if ((this.CurrentDashboardReprt.ActiveReport.Calculations.Any(i => i.UniqueColumnName == schemaInfo.UniqueColumnName)))
                                    {
                                        SchemaInfo schema = this.CurrentDashboardReprt.ActiveReport.Calculations.FirstOrDefault(i => i.UniqueColumnName == schemaInfo.UniqueColumnName);
                                        this.previousDropIndex = this.CurrentDashboardReprt.ActiveReport.Calculations.FindIndex(i => (i.UniqueColumnName == schemaInfo.UniqueColumnName && this.AxisType.ToString().Equals(schema.AxisType.ToString())));
                                        if (this.previousDropIndex != this.dropIndex)
                                        {
                                            this.CurrentDashboardReprt.ActiveReport.Calculations.Remove(schema);
                                            this.RefreshAxisElement(this.CurrentDashboardReprt);

                                        }
                                    }


                                    // The report change notification is raised on every pass
                                    // through this path, whether or not an entry was removed.
                                    this.CurrentDashboardReprt.NotifyOnReportChanged();

                                    // The SchemaInfos check guards the add. When an entry with the
                                    // same unique column name is present, nothing is set or
                                    // recorded on this pass.
                                    if (!this.SchemaInfos.Any(i => i.UniqueColumnName == schemaInfo.UniqueColumnName))
                                    {
                                        // The mapping matches OnDrop except that the fallback is
                                        // Value rather than Column. Gauge-type controls on boxes
                                        // outside this list skip the mapping, and isAdd keeps its
                                        // current value.
                                        if (this.AxisType == AxisElementType.Value || this.AxisType == AxisElementType.SecondaryValues || this.AxisType == AxisElementType.RowValues || this.AxisType == AxisElementType.LowValue || this.AxisType == AxisElementType.V4 || this.AxisType == AxisElementType.PrimaryValues || this.AxisType == AxisElementType.HighValue)
                                        {

                                            schemaInfo.AxisType = this.AxisType == AxisElementType.SecondaryValues ? Syncfusion.Dashboard.Base.Data.AxisType.ColumnValues : this.AxisType == AxisElementType.RowValues ? Syncfusion.Dashboard.Base.Data.AxisType.RowValues : this.AxisType == AxisElementType.PrimaryValues ? Syncfusion.Dashboard.Base.Data.AxisType.PrimaryValues : this.AxisType == AxisElementType.LowValue ? Syncfusion.Dashboard.Base.Data.AxisType.LowValue : this.AxisType == AxisElementType.HighValue ? Syncfusion.Dashboard.Base.Data.AxisType.HighValue : this.AxisType == AxisElementType.V4 ? Syncfusion.Dashboard.Base.Data.AxisType.V4 : Syncfusion.Dashboard.Base.Data.AxisType.Value;
                                            this.isAdd = true;

                                        }
                                        // As in OnDrop, the box must be inside a ControlDesigner,
                                        // and a transaction is opened only when none is active.
                                        ControlDesigner controlDesigner = ResizingAdorner.FindParent<ControlDesigner>(this);

                                        DashboardDesigner.SetActAsType(schemaInfo, this.ControlType, this.AxisType);
                                        if (!DashboardCommandManagerInformation.IsInTransaction())
                                        {
                                            DashboardCommandManagerInformation.StartTransaction();
                                        }

                                        DashboardCommandManagerInformation.SetCommand(new AxisElementChangedCommand(this.CurrentDashboardReprt.ActiveReport, schemaInfo, this.AxisType, this.isAdd, this, this.hasDropIndex, this.dropIndex, controlDesigner.RelationalSchemaDesigner));
                                        this.command.Execute();
                                    }




                                }
                            }

                        }

                        else
                        {

                            // A field from another data source only triggers a redraw of the box.
                            this.RefreshAxisElement(this.CurrentDashboardReprt);

                        }

                    }

                    else
                    {

                        // Without a DataEngine, the box is only redrawn.
                        this.RefreshAxisElement(this.CurrentDashboardReprt);
                    }





                }

                else
                {
                    AlertBox.Show(ResourceWrapper.AxisElementBoxMeasureAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, System.Windows.MessageBoxOptions.None);
                }
            }
            else
            {
                // Non-Expression fields: a null schemaInfo skips straight to the redraw in the
                // final else.
                if (schemaInfo != null)
                {
                    // Dimensions are refused on value-style boxes (ColumnValues, RowValues,
                    // PrimaryValues, HighValue, LowValue, Info, Value) with the measure alert, and
                    // nothing is added.
                    if (schemaInfo.ColumnType == FieldType.Dimension && (this.AxisType == AxisElementType.ColumnValues || this.AxisType == AxisElementType.RowValues || this.AxisType == AxisElementType.PrimaryValues || this.AxisType == AxisElementType.HighValue || this.AxisType == AxisElementType.LowValue || this.AxisType == AxisElementType.Info || this.AxisType == AxisElementType.Value))
                    {
                        AlertBox.Show(ResourceWrapper.AxisElementBoxMeasureAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, System.Windows.MessageBoxOptions.None);
                    }
                    else if (schemaInfo.ColumnType == FieldType.Measure && this.AxisType == AxisElementType.RowValues || this.AxisType == AxisElementType.ColumnValues || this.AxisType == AxisElementType.Value)
                    {
                        AlertBox.Show(ResourceWrapper.AxisElementBoxExpressionAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, System.Windows.MessageBoxOptions.None);
                    }
                    else
                    {
                        // Grid controls refuse Dimension and Expression fields with the measure
                        // alert. Any other column type shows the relative-date restriction alert
                        // and is then added.
                        if (this.ControlType == RelationalControlType.DashboardGrid)
                        {
                            if (schemaInfo.ColumnType == FieldType.Dimension || schemaInfo.ColumnType == FieldType.Expression)
                            {
                                AlertBox.Show(ResourceWrapper.AxisElementBoxMeasureAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, System.Windows.MessageBoxOptions.None);
                            }
                            else
                            {
                                AlertBox.Show(ResourceWrapper.WidgetsRelativeDateRestrictDisplayColumnAndValueColumn, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, System.Windows.MessageBoxOptions.None);
                                // The grid path adds draggedSchema rather than schemaInfo. Its
                                // command passes isAdd false and no drop index (false, 0), and it
                                // does not open a transaction first.
                                this.AddNewScemaInfo(this.draggedSchema);
                                ControlDesigner controlDesigner = ResizingAdorner.FindParent<ControlDesigner>(this);

                                DashboardCommandManagerInformation.SetCommand(new AxisElementChangedCommand(this.CurrentDashboardReprt.ActiveReport, schemaInfo, this.AxisType, false, this, false, 0, controlDesigner.RelationalSchemaDesigner));
                                this.command.Execute();
                            }
                        }

                        else
                        {
                            // && binds tighter than ||. The prompt therefore appears for a basic,
                            // non-stacking DashboardEjChart without drilldown and at least one row
                            // element, or for any DashboardEjProportionChart without drilldown,
                            // whatever its row count.
                            if (this.selectedControl is DashboardEjChart && (this.selectedControl as DashboardEjChart).ChartType != SeriesType.StackingColumn && (this.selectedControl as DashboardEjChart).ChartType != SeriesType.StackingBar && (this.selectedControl as DashboardEjChart).EnableDrilldown == false && (this.selectedControl as DashboardEjChart).IsBasicChartType && this.CurrentDashboardReprt.ActiveReport.RowElements.Count >= 1 || this.selectedControl is DashboardEjProportionChart && (this.selectedControl as DashboardEjProportionChart).EnableDrilldown == false)
                            {
                                bool hasPreviousDropIndex = false;
                                // A Yes answer turns drilldown on for the selected control; a No
                                // answer turns it off.
                                MessageBoxResult result = AlertBox.Show(ResourceWrapper.EnableMultipleLevelDrill, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.None, System.Windows.MessageBoxOptions.None);

                                if (this.selectedControl is DashboardEjChart)
                                {
                                    (this.selectedControl as DashboardEjChart).EnableDrilldown = result == MessageBoxResult.Yes;
                                }
                                else
                                {
                                    (this.selectedControl as DashboardEjProportionChart).EnableDrilldown = result == MessageBoxResult.Yes;
                                }

                                // EnableDrilldown has just been set false, so this condition
                                // reduces to "at least one row element exists", provided
                                // ControlType matches the selected control's type. The first row
                                // element and the first SchemaInfos entry are then removed before
                                // the new field is recorded.
                                if (result == MessageBoxResult.No)
                                {
                                    if (this.CurrentDashboardReprt.ActiveReport.RowElements.Count >= 1 && ((this.ControlType == RelationalControlType.Chart && !(this.selectedControl as DashboardEjChart).EnableDrilldown) || (this.ControlType == RelationalControlType.ProportionChart && !(this.selectedControl as DashboardEjProportionChart).EnableDrilldown)) || (this.CurrentDashboardReprt.ActiveReport.RowElements.Count >= 1 && this.ControlType != RelationalControlType.Chart && this.ControlType != RelationalControlType.ProportionChart))
                                    {
                                        // hasPreviousDropIndex is false on every path, so this
                                        // command never carries a drop position, although
                                        // dropIndex is still passed.
                                        hasPreviousDropIndex = false;
                                        this.CurrentDashboardReprt.ActiveReport.RowElements.RemoveAt(0);
                                        this.SchemaInfos.RemoveAt(0);
                                    }
                                }
                                ControlDesigner controlDesigner = ResizingAdorner.FindParent<ControlDesigner>(this);

                                DashboardCommandManagerInformation.SetCommand(new AxisElementChangedCommand(this.CurrentDashboardReprt.ActiveReport, schemaInfo, this.AxisType, true, this, hasPreviousDropIndex, this.dropIndex, controlDesigner.RelationalSchemaDesigner));
                                this.command.Execute();

                            }
                            else
                            {
                                // This prompt covers a field that is already a row element, when
                                // drill is enabled on a Chart or ProportionChart. It follows the
                                // same Yes/No handling and first-row removal as the branch above.
                                if (this.CurrentDashboardReprt.ActiveReport.RowElements.Any(c => c.UniqueColumnName == schemaInfo.UniqueColumnName) && (this.enableDrill && (this.ControlType == RelationalControlType.ProportionChart || this.ControlType == RelationalControlType.Chart)))
                                {
                                    bool hasPreviousDropIndex = false;
                                    MessageBoxResult result = AlertBox.Show(ResourceWrapper.EnableMultipleLevelDrill, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.None, System.Windows.MessageBoxOptions.None);


                                    if (this.selectedControl is DashboardEjChart)
                                    {
                                        (this.selectedControl as DashboardEjChart).EnableDrilldown = result == MessageBoxResult.Yes;
                                    }
                                    else
                                    {
                                        (this.selectedControl as DashboardEjProportionChart).EnableDrilldown = result == MessageBoxResult.Yes;
                                    }

                                    if (result == MessageBoxResult.No)
                                    {
                                        if (this.CurrentDashboardReprt.ActiveReport.RowElements.Count >= 1 && ((this.ControlType == RelationalControlType.Chart && !(this.selectedControl as DashboardEjChart).EnableDrilldown) || (this.ControlType == RelationalControlType.ProportionChart && !(this.selectedControl as DashboardEjProportionChart).EnableDrilldown)) || (this.CurrentDashboardReprt.ActiveReport.RowElements.Count >= 1 && this.ControlType != RelationalControlType.Chart && this.ControlType != RelationalControlType.ProportionChart))
                                        {
                                            hasPreviousDropIndex = false;
                                            this.CurrentDashboardReprt.ActiveReport.RowElements.RemoveAt(0);
                                            this.SchemaInfos.RemoveAt(0);
                                        }
                                    }
                                    ControlDesigner controlDesigner = ResizingAdorner.FindParent<ControlDesigner>(this);

                                    DashboardCommandManagerInformation.SetCommand(new AxisElementChangedCommand(this.CurrentDashboardReprt.ActiveReport, schemaInfo, this.AxisType, true, this, hasPreviousDropIndex, this.dropIndex, controlDesigner.RelationalSchemaDesigner));
                                    this.command.Execute();

                                }
                                else
                                {

                                    // Plain add: isAdd is true and no drop position is passed
                                    // (false, 0). No transaction is opened here.
                                    ControlDesigner controlDesigner = ResizingAdorner.FindParent<ControlDesigner>(this);

                                    DashboardCommandManagerInformation.SetCommand(new AxisElementChangedCommand(this.CurrentDashboardReprt.ActiveReport, schemaInfo, this.AxisType, true, this, false, 0, controlDesigner.RelationalSchemaDesigner));
                                    this.command.Execute();
                                }
                            }


                        }

                    }


                }


                else
                {
                    // A drag carrying no SchemaInfo only redraws the box from the report.
                    this.RefreshAxisElement(this.CurrentDashboardReprt);
                }

            }
        }
       
    }
}
