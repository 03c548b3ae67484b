/*
 * A WPF control that lists the schema items (dimensions, measures, calculations) assigned to one
 * axis slot of the active report, and starts a drag when the user drags from that list.
 * RefreshAxisElement rebuilds SchemaInfos from the report. It picks the source collection by
 * AxisType and, for most column-based kinds, also by the control's Name, then calls
 * DrawDottedRectangle. SchemaInfos has to be assigned before a refresh can fill it. The mouse-move
 * handler gets the item under the pointer from GetDataFromListBox, and logs and alerts on
 * argument, cast and null exceptions.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Data;
using DashboardApplication.CustomControls;


namespace DashboardApplication.Modules.SchemaDesigner
{
    /// <summary>
    /// Interaction logic for AxisElementBox.xaml
    /// </summary>

    /// <summary>
    /// This control holds the list of schema items added to X, Y axis.
    /// </summary>
    public partial class AxisElementBox : UserControl
    {
        /// <summary>
        /// Refresh the schema (dimension/measure) infos in this axis box.
        /// </summary>
        public void RefreshAxisElement(DashboardReport dashboardReport)
        {
            var relationalReport = dashboardReport.ActiveReport;
            // Nothing is cleared or redrawn unless the report has an active report and SchemaInfos
            // is set; a null SchemaInfos leaves the box untouched.
            if (relationalReport != null && this.SchemaInfos != null)
            {
                // Clearing first makes each refresh replace the list, so repeated calls never
                // duplicate items.
                this.SchemaInfos.Clear();
                // Both the AxisType and the control's Name must match. A Columns box with any
                // other name falls through and collects nothing from ColumnElements here.
                if (this.AxisType == AxisElementType.Columns && this.Name.Equals("Part_ColumnAxisBox"))
                {
                    // Four item kinds count as columns here, so a chart's PlotAxis item and a
                    // card's FactorValue item both land in this box.
                    foreach (SchemaInfo schmaInfo in relationalReport.ColumnElements)
                    {
                        // A widget's values carry the kind the widget reads them by (a chart's
                        // PlotAxis, a card's FactorValue, a gauge's ActualValue).
                        if (schmaInfo.AxisType == Syncfusion.Dashboard.Base.Data.AxisType.Columns || schmaInfo.AxisType == Syncfusion.Dashboard.Base.Data.AxisType.PlotAxis
                            || schmaInfo.AxisType == Syncfusion.Dashboard.Base.Data.AxisType.FactorValue || schmaInfo.AxisType == Syncfusion.Dashboard.Base.Data.AxisType.ActualValue)
                        {
                            this.SchemaInfos.Add(schmaInfo);
                        }
                    }
                }
                else if (this.AxisType == AxisElementType.Lowvaluerangeaxis && this.Name.Equals("Part_MinimumAxisBox"))
                {
                    foreach (SchemaInfo schmaInfo in relationalReport.ColumnElements)
                    {
                        // Only LowValueAxis items qualify; the high-value box below mirrors this
                        // with HighValueAxis.
                        if (schmaInfo.AxisType == Syncfusion.Dashboard.Base.Data.AxisType.LowValueAxis)
                        {
                            this.SchemaInfos.Add(schmaInfo);
                        }
                    }
                }
                else if (this.AxisType == AxisElementType.Highvaluerangeaxis && this.Name.Equals("Part_MaximumAxisBox"))
                {
                    foreach (SchemaInfo schmaInfo in relationalReport.ColumnElements)
                    {
                        if (schmaInfo.AxisType == Syncfusion.Dashboard.Base.Data.AxisType.HighValueAxis)
                        {
                            this.SchemaInfos.Add(schmaInfo);
                        }
                    }
                }
                else if (this.AxisType == AxisElementType.SecondaryColumns && this.Name.Equals("Part_SecondaryColumnAxisBox"))
                {
                    foreach (SchemaInfo schmaInfo in relationalReport.ColumnElements)
                    {
                        if (schmaInfo.AxisType == Syncfusion.Dashboard.Base.Data.AxisType.SecondaryColumns)
                        {
                            this.SchemaInfos.Add(schmaInfo);
                        }
                    }
                }
                // This starts a second if/else chain rather than continuing the first, so it is
                // tested even after a branch above matched. Each branch compares a different
                // AxisType, so at most one branch adds items; for example, a Columns box fails
                // every test from here on.
                if (this.AxisType == AxisElementType.BubbleColumns && this.Name.Equals("Part_BubbleAxisBox"))
                {
                    foreach (SchemaInfo schmaInfo in relationalReport.ColumnElements)
                    {
                        if (schmaInfo.AxisType == Syncfusion.Dashboard.Base.Data.AxisType.BubbleColumns)
                        {
                            this.SchemaInfos.Add(schmaInfo);
                        }
                    }
                }
                else if (this.AxisType == AxisElementType.Rows)
                {
                    // Rows and Calculations copy their whole collections with no Name or item
                    // AxisType filter.
                    foreach (SchemaInfo schmaInfo in relationalReport.RowElements)
                    {
                        this.SchemaInfos.Add(schmaInfo);
                    }
                }
                else if (this.AxisType == AxisElementType.Calculations)
                {
                    foreach (SchemaInfo schmaInfo in relationalReport.Calculations)
                    {
                        this.SchemaInfos.Add(schmaInfo);
                    }
                }
                else if (this.AxisType == AxisElementType.Additionalaxis && this.Name.Equals("Part_AdditionalAxisBox"))
                {
                    foreach (SchemaInfo schmaInfo in relationalReport.ColumnElements)
                    {
                        if (schmaInfo.AxisType == Syncfusion.Dashboard.Base.Data.AxisType.AdditionalAxis)
                        {
                            this.SchemaInfos.Add(schmaInfo);
                        }
                    }
                }
                else if (this.AxisType == AxisElementType.SparklineTooltip && this.Name.Equals("Part_SparklineAxisBox"))
                {
                    foreach (SchemaInfo schmaInfo in relationalReport.ColumnElements)
                    {
                        if (schmaInfo.AxisType == Syncfusion.Dashboard.Base.Data.AxisType.SparklineTooltip)
                        {
                            this.SchemaInfos.Add(schmaInfo);
                        }
                    }
                }
                else if (this.AxisType == AxisElementType.CustomWidget)
                {
                    // Every custom widget element whose ElementName equals CustomAxisType
                    // contributes. If two elements match, both CustomElements lists are appended
                    // in order.
                    foreach (var base_CustomWidgetElement in
                        relationalReport.CustomWidgetElements.Where(i => i.ElementName == this.CustomAxisType))
                    {
                        base_CustomWidgetElement.CustomElements.ForEach(i => { this.SchemaInfos.Add(i); });
                    }

                }
                // The redraw runs after the rebuild even when no branch matched and the list is
                // empty.
                DrawDottedRectangle();
            }
        }

        /// <summary>
        /// Gets the collection of schema that added in this axis.
        /// </summary>
        internal ObservableCollection<SchemaInfo> SchemaInfos { get; set; }

        /// <summary>
        /// Gets or sets the type of axis.
        /// </summary>
        public AxisElementType AxisType { get; set; }

        /// <summary>
        /// Event handler to initialize the drag operation.
        /// </summary>
        private void ListBoxBox_MouseMove(object sender, MouseEventArgs e)
        {
            // A drag starts only while the left button is held during the move.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                try
                {
                    // The check is on OriginalSource, but the cast is on sender; a sender that is
                    // not a ListBox throws an InvalidCastException, caught below.
                    if (e.OriginalSource is ListBox)
                    {
                        ListBox lis = (ListBox)sender;
                        // The pointer position is taken relative to the list box, the same element
                        // passed to GetDataFromListBox.
                        object data = GetDataFromListBox(lis, e.GetPosition(lis));
                        // A null result means no draggable item was found, so no drag starts.
                        if (data != null)
                        {
                            // WPF's DoDragDrop returns only when the drop finishes or is
                            // cancelled, offering just the Move effect.
                            DragDrop.DoDragDrop(lis, data, DragDropEffects.Move);
                        }
                    }
                }
                catch (ArgumentNullException ane)
                {
                    // ArgumentNullException has to be caught before ArgumentException, because it
                    // derives from it. Each handled type is logged and then shown in an alert;
                    // other exception types propagate.
                    ExceptionLog.WriteExceptionLog(ane);
                    AlertBox.Show(ane.Message, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
                catch (ArgumentException ae)
                {
                    ExceptionLog.WriteExceptionLog(ae);
                    AlertBox.Show(ae.Message, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
                catch (InvalidCastException ice)
                {
                    ExceptionLog.WriteExceptionLog(ice);
                    AlertBox.Show(ice.Message, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
                catch (NullReferenceException ne)
                {
                    ExceptionLog.WriteExceptionLog(ne);
                    AlertBox.Show(ne.Message, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
        }
    }
}
