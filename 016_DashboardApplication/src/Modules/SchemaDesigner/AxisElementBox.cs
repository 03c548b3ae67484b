/*
 * Checks a field dropped onto one axis box of a dashboard widget and, when the drop is allowed,
 * adds the field to the active report by running an AxisElementChangedCommand. The method first
 * sets format, grand-total and sort defaults on the incoming SchemaInfo for each control type and
 * axis. It then refuses disallowed combinations by showing an AlertBox and returning early. Custom
 * widgets take their own path, which fills CustomWidgetElements and decides whether the widget
 * counts as configured, and SSAS connections get an extra set of axis rules. Measures dropped on
 * chart value axes can raise a prompt whose "don't show again" choice is saved to an XML file;
 * otherwise earlier copies of the field are removed from columns, rows and calculations,
 * single-slot entries are replaced, and sort and top-N settings are applied before the command is
 * set and executed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using DashboardApplication.CustomControls;
using System.Windows;
using System.Windows.Controls;
using DashboardApplication.Localization;
using DashboardApplication.Model.DashboardCommandManager;
using System.Windows.Input;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using System.Windows.Controls.Primitives;
using Newtonsoft.Json;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Report;
using DashboardApplication.Modules.Controls;
using DashboardApplication.Views;
using DashboardApplication.DesignLayout;
using Syncfusion.ThriftHive.Base;
using Syncfusion.Dashboard.Base.Data;
using System.Globalization;
using Syncfusion.Dashboard.JavaScript.DataVisualization;
using Image = System.Windows.Controls.Image;

namespace DashboardApplication.Modules.SchemaDesigner
{
    /// <summary>
    /// Interaction logic for AxisElementBox.xaml
    /// </summary>
    public partial class AxisElementBox
    {
         /// <summary>
         /// The steps run in a fixed order: defaults, general rules, the custom-widget path, SSAS
         /// rules, the measure prompt, then the final update. Any refusal returns at once, but
         /// schemaInfo may already have a changed UniqueColumnName, Format, FormatProperties,
         /// ShowGrandTotal or SortDirection when that happens, because those fields are edited
         /// before the checks run.
         /// </summary>
         [System.Diagnostics.CodeAnalysis.SuppressMessage(
             "Microsoft.Performance",
             "CA1809:AvoidExcessiveLocals")]
        /// <summary>
        /// Add schemainfo(Axis Element box) to Axis Element 
        /// </summary>
        /// <param name="schemaInfo">Axis Element schema</param>
        /// <param name="relationalSchema">Relational designer</param>
       public void AddSchemaToAxisElement(SchemaInfo schemaInfo, RelationalSchemaDesigner relationalSchema)
        {
            // Each path that commits a change calls the static SetCommand and then Execute on this
            // instance, so this object must exist before any branch runs.
            var dashboardCommandManagerInformation = new DashboardCommandManagerInformation();
            // Read only by the command built in the measure-prompt path; every assignment below
            // sets it to true.
            bool isAxisEnableNotify = true;
            // Passed to the command as the multi-level drill flag; no branch here ever sets it to
            // true.
            bool isMultiLevelDrillOption = false;
            // Holds when the data engine has at least one multi-data-source join relation; it
            // blocks some aggregated expressions and changes how a proportion chart chooses its
            // top-N measure.
            bool isDataBlending = false;
            // Row index handed to the final command; CardColumnElementValidation may change it by
            // ref, and the filter-list branch sets it back to 0 after replacing the first row.
            int rowItemIndex = 0;
            // The designer's current selection; the two casts below give null when it is not that
            // kind of chart.
            FrameworkElement control = (((MainWindow)Application.Current.MainWindow).DashboardDesigner.SelectedControl);
            // Only these two control types offer drill-down, which decides whether an existing row
            // is kept or replaced when a second row arrives.
            bool isChartType = ControlType == RelationalControlType.Chart || ControlType == RelationalControlType.ProportionChart;
            DashboardEjChart chartControl = control as DashboardEjChart;
            DashboardEjProportionChart proportionChartControl = control as DashboardEjProportionChart;
            // SSAS sources get their own block of axis rules below and keep the incoming unique
            // column name.
            bool isTopNFilterRequired = DataEngine.ConnectionType == ConnectionProviderType.SSAS;
            // The clone is taken before any field is edited, so it keeps the incoming
            // UniqueColumnName and format; only the custom-widget path stores it.
            SchemaInfo customSchemaInfo = schemaInfo != null
                                              ? schemaInfo.Clone() as SchemaInfo
                                              : new SchemaInfo();
            // For non-SSAS sources the field gets a new unique name built from the report's column
            // count and the control type, while the clone above keeps the old one.
            if (!isTopNFilterRequired)
            {
                schemaInfo.UniqueColumnName = GetModifiedUniqeColumnName(this.CurrentDashboardReprt.ActiveReport.ReportColumnCount, ControlType);
            }
            // Every rule in this block reads the incoming schemaInfo; a refusal shows an AlertBox
            // and returns before the report is touched.
            if (schemaInfo != null)
            {
               isDataBlending = DataEngine.MultiDataSourceJoinRelations != null && DataEngine.MultiDataSourceJoinRelations.Count > 0;
               // With blending active, an aggregated expression is checked further before it may
               // be placed.
               if (isDataBlending && schemaInfo.IsExpression && schemaInfo.IsAggregation)
               {
                   // A formatted expression that contains the U+007F character is refused while
                   // sources are blended.
                   if (schemaInfo.Expression.FormattedExpression.Contains(('\u007F').ToString(CultureInfo.InvariantCulture)))
                   {
                       AlertBox.Show(ResourceWrapper.TotalExpressionRestrictedInAxisElementBoxForBlending, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                       return;
                   }
               }

                // Measures and non-aggregates shown in a pivot grid, grid, card or gauge start
                // with a numeric format of two decimals and no unit, which replaces any format the
                // field had.
                if (schemaInfo.ColumnType == FieldType.Measure || schemaInfo.ColumnType == FieldType.NonAggregate)
                {
                    if (ControlType == RelationalControlType.PivotGrid || ControlType == RelationalControlType.Grid
                      || ControlType == RelationalControlType.Card || ControlType == RelationalControlType.Gauge)
                    {
                        schemaInfo.Format = DataValueFormat.Numeric;
                        schemaInfo.FormatProperties = new MeasureFormat { Unit = NumberFormat.NotSpecified, DecimalPoints = 2 };
                    }
                }
                // Grand totals start off and are turned on again only for pivot grids, two steps
                // below.
                schemaInfo.ShowGrandTotal = false;
                // True for text and date data types; only the tree map rule further down uses it,
                // and it lets such measures through onto that map's vertical axis.
                bool isChartXAxisValueField = schemaInfo.DefaultDataType == "String" ||
                                              schemaInfo.DefaultDataType == "varchar" ||
                                              schemaInfo.DefaultDataType == "nvarchar" ||
                                              schemaInfo.DefaultDataType == "DateTime" ||
                                              schemaInfo.DefaultDataType == "date" ||
                                              schemaInfo.DefaultDataType == "datetime";
                if (ControlType == RelationalControlType.PivotGrid) // To display a dashboard default style
                    schemaInfo.ShowGrandTotal = true;
                // On a chart's horizontal axis, Gantt, histogram and box-and-whisker series switch
                // the field to currency with two decimals. The direct casts of ControlName expect
                // a DashboardEjChart whenever ControlType is Chart.
                if (ControlType == RelationalControlType.Chart && AxisType == AxisElementType.HorizontalAxis)
                {
                    if ((((DashboardEjChart)ControlName).ChartType == SeriesType.Gantt) || (((DashboardEjChart)ControlName).ChartType == SeriesType.Histogram) || (((DashboardEjChart)ControlName).ChartType == SeriesType.Boxandwhisker))
                    {
                        schemaInfo.Format = DataValueFormat.CurrencyWithDecimal;
                        // Both Format and FormatProperties.FormatType are set, so the two values
                        // agree.
                        schemaInfo.FormatProperties.FormatType = DataValueFormat.CurrencyWithDecimal;
                        schemaInfo.FormatProperties.DecimalPoints = 2;
                    }
                }

                // A grid in raw-data mode refuses any field that has IsAggregation set.
                if (ControlType == RelationalControlType.Grid && CurrentDashboardReprt.ActiveReport.IsRawData && schemaInfo.IsAggregation)
                {
                    AlertBox.Show(ResourceWrapper.AxisElementBoxAggregationAlertMessageForRawData, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                    return;
                }

                // Card and gauge defaults: the value element sorts descending and the horizontal
                // axis ascending; other axes keep the field's own sort.
                if (ControlType == RelationalControlType.Gauge || ControlType == RelationalControlType.Card)
                {
                    if (AxisType == AxisElementType.ValueElement) schemaInfo.SortDirection = SortDirection.Descending;
                    else if (AxisType == AxisElementType.HorizontalAxis) schemaInfo.SortDirection = SortDirection.Ascending;
                }
                // On a choropleth map's value element, a measure or non-aggregate is accepted only
                // when its DataType is String or DateTime; a numeric measure such as Int32 is
                // refused.
                if (ControlType == RelationalControlType.ChoroplethMap)
                {
                    if (schemaInfo.ColumnType == FieldType.Measure || schemaInfo.ColumnType == FieldType.NonAggregate)
                    {
                        if (AxisType == AxisElementType.ValueElement && schemaInfo.DataType != "String" && schemaInfo.DataType != "DateTime")
                        {
                            AlertBox.Show(ResourceWrapper.ListBoxDropAlertBox, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                            return;
                        }
                    }
                }
                // Both map types refuse a date-like dimension (DateTime, date, datetimeoffset or
                // TimeSpan) on the vertical axis.
                if (ControlType == RelationalControlType.ChoroplethMap || ControlType == RelationalControlType.BubbleMap)
                {
                    if (schemaInfo.ColumnType == FieldType.Dimension && AxisType == AxisElementType.VerticalAxis)
                    {
                        if (schemaInfo.DataType == "DateTime" || schemaInfo.DataType == "date" || schemaInfo.DataType == "datetimeoffset" || schemaInfo.DataType == "TimeSpan")
                        {
                            AlertBox.Show(ResourceWrapper.AxisElementBoxDateAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                            return;
                        }
                    }
                }
                // A tree map's vertical axis refuses measures and non-aggregates unless their
                // default data type is text or date, as computed above.
                if (ControlType == RelationalControlType.TreeMap && AxisType == AxisElementType.VerticalAxis && !isChartXAxisValueField)
                {
                    if (schemaInfo.ColumnType == FieldType.Measure || schemaInfo.ColumnType == FieldType.NonAggregate)
                    {
                        AlertBox.Show(ResourceWrapper.AxisElementBoxMeasureAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                        return;
                    }
                }
                // Filter widgets refuse a NonAggregate field on the horizontal axis when it also
                // has IsAggregation set.
                if (ControlType == RelationalControlType.FilterComboBox || ControlType == RelationalControlType.CheckBox || ControlType == RelationalControlType.ListBox || ControlType == RelationalControlType.FilterArea)
                {
                    if (AxisType == AxisElementType.HorizontalAxis && schemaInfo.ColumnType == FieldType.NonAggregate)
                    {
                        if (schemaInfo.IsAggregation)
                        {
                            AlertBox.Show(ResourceWrapper.AxisElementBoxAggregationExpressionAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                            return;
                        }
                    }
                }

                // For charts, comparison charts, pivot grids and proportion charts, an aggregated
                // expression may go neither on the horizontal axis nor on the category element.
                if (ControlType == RelationalControlType.Chart || ControlType == RelationalControlType.ComparisonChart || ControlType == RelationalControlType.PivotGrid || ControlType == RelationalControlType.ProportionChart)
                {
                    if (schemaInfo.ColumnType == FieldType.Expression && schemaInfo.IsAggregation)
                    {
                        if (AxisType == AxisElementType.HorizontalAxis || AxisType == AxisElementType.CategoryElement)
                        {
                            AlertBox.Show(ResourceWrapper.AxisElementBoxAggregationExpressionAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                            return;
                        }
                    }
                }

                // A comparison chart also keeps aggregated expressions off its secondary
                // horizontal axis.
                if (ControlType == RelationalControlType.ComparisonChart && schemaInfo.ColumnType == FieldType.Expression && schemaInfo.IsAggregation && AxisType == AxisElementType.SecondaryHorizontalAxis)
                {
                    AlertBox.Show(ResourceWrapper.AxisElementBoxAggregationExpressionAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                    return;
                }

                // On the vertical axis only the proportion chart refuses aggregated expressions
                // and non-aggregates; other controls fall through to the later checks.
                if (AxisType == AxisElementType.VerticalAxis)
                {
                    if (schemaInfo.ColumnType == FieldType.Expression || schemaInfo.ColumnType == FieldType.NonAggregate)
                    {
                        if (schemaInfo.IsAggregation && ControlType == RelationalControlType.ProportionChart)
                        {
                            AlertBox.Show(ResourceWrapper.AxisElementBoxAggregationExpressionAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                            return;
                        }

                    }
                }
            }

            // Custom widgets store the clone in the CustomWidgetElements entry named after
            // CustomAxisType and return from inside the loop; if no entry matches, execution
            // carries on into the generic code below.
            if (this.CurrentDashboardReprt.ActiveReport.IsCustomWidget)
            {
                // The engine is taken from the relational designer, so the later SSAS test in this
                // path reads its connection type.
                this.DataEngine = relationalSchema.DataEngine;
                // Data roles declared by the widget registered under CustomWidgetKey; the role
                // whose DisplayName equals CustomAxisType describes this box and supplies its Min,
                // Max, Optional and ValueType.
                var dataRole = ((MainWindow)Application.Current.MainWindow).CustomWidgets[this.CustomWidgetKey].DataFields;
                var customDataRole = dataRole.FirstOrDefault(i => i.DisplayName == this.CustomAxisType);
                customSchemaInfo.SchemaFromCustomWidget = true;
                // Measures and non-aggregates, and under SSAS also dimensions and expressions, get
                // a descending sort in the widget.
                if (customSchemaInfo.ColumnType == FieldType.Measure || customSchemaInfo.ColumnType == FieldType.NonAggregate || (this.DataEngine.ConnectionType == ConnectionProviderType.SSAS && (customSchemaInfo.ColumnType == FieldType.Dimension || customSchemaInfo.ColumnType == FieldType.Expression)))
                {
                    customSchemaInfo.SortDirection = SortDirection.Descending;
                }
                // Only the element for this box's axis is visited, so every step inside runs at
                // most once per element with that name.
                foreach (var value in this.CurrentDashboardReprt.ActiveReport.CustomWidgetElements.Where(i => i.ElementName == this.CustomAxisType && i.ElementName == customDataRole.DisplayName))
                {
                    // A Max of 1 or more caps the slot: below the cap the clone is appended; at
                    // the cap the item at index Max-1 is removed first. For example, Max 2 with
                    // two stored items removes the second and appends the new one, so the first is
                    // kept. A Max below 1 means no cap.
                    if (customDataRole.Max >= 1)
                    {
                        if (value.CustomElements.Count < customDataRole.Max)
                        {
                            value.CustomElements.Add(customSchemaInfo);
                        }
                        else
                        {
                            value.CustomElements.Remove(value.CustomElements[customDataRole.Max - 1]);
                            value.CustomElements.Add(customSchemaInfo);
                        }
                    }
                    else value.CustomElements.Add(customSchemaInfo);

                    // The command receives the original schemaInfo, not the stored clone, tagged
                    // as a custom element with the role's value type.
                    schemaInfo.AxisType = Syncfusion.Dashboard.Base.Data.AxisType.CustomElement;
                    schemaInfo.CustomColumnType = customDataRole.ValueType;
                    // Elements and roles are walked side by side by index, so the i-th element is
                    // checked against the i-th role.
                    int index = 0;
                    bool isMinimumValue = false;
                    var customWidget = (((MainWindow)Application.Current.MainWindow).DashboardDesigner.SelectedControl) as DashboardCustomWidget;
                    var element = customWidget as IDashboardDataItem;
                    foreach (var item in this.CurrentDashboardReprt.ActiveReport.CustomWidgetElements)
                    {
                        // A role passes when it is optional or already holds at least Min items.
                        // For example, Min 1, not optional and 0 items gives false, which stops
                        // the loop and leaves the widget unconfigured.
                        isMinimumValue = dataRole[index].Optional || !(dataRole[index].Min > item.CustomElements.Count);
                        index++;
                        if (isMinimumValue == false) break;
                    }
                    if (isMinimumValue)
                    {
                        customWidget.IsControlConfigured = true;
                    }
                    else
                    {
                        customWidget.IsControlConfigured = false;
                    }
                    // For non-SSAS sources an item that already carries schemaInfo's unique name
                    // is removed again, together with its top-N filter entry. Under SSAS the field
                    // is instead removed from every other custom element, so it stays in this role
                    // only.
                    if (relationalSchema.DataEngine.ConnectionType != ConnectionProviderType.SSAS)
                    {
                        if (value.CustomElements.Any(i => i.UniqueColumnName == schemaInfo.UniqueColumnName))
                        {
                            SchemaInfo schemaInfoValue = value.CustomElements.FirstOrDefault(i => i.UniqueColumnName == schemaInfo.UniqueColumnName);
                            if (this.CurrentDashboardReprt.ActiveReport.TopNFilterElements.FirstOrDefault(i => i.UniqueColumnName == schemaInfoValue.UniqueColumnName) != null)
                            {
                                // Removal goes by the object found in this element, after the
                                // match on unique name.
                                this.CurrentDashboardReprt.ActiveReport.TopNFilterElements.Remove(schemaInfoValue);
                            }
                            value.CustomElements.Remove(schemaInfoValue);
                            RefreshAxisElement(CurrentDashboardReprt);
                        }
                    }
                    else if (value.ElementName == this.CustomAxisType && value.CustomElements != null && value.CustomElements.Count > 0 && !string.IsNullOrEmpty(customSchemaInfo.UniqueColumnName))
                    {
                        foreach (var customWidgetElements in this.CurrentDashboardReprt.ActiveReport.CustomWidgetElements.Where(i => i.ElementName != this.CustomAxisType))
                        {
                            customWidgetElements.CustomElements.RemoveAll(c => c.UniqueColumnName == customSchemaInfo.UniqueColumnName);
                        }
                    }
                    // A name that this box does not list yet gets a default date format, and the
                    // clone gets a freshly generated unique name, when ChangeUniqueColumnName
                    // returns true.
                    if (!SchemaInfos.Any(i => i.UniqueColumnName == schemaInfo.UniqueColumnName))
                    {
                        if (ChangeUniqueColumnName(schemaInfo))
                        {
                            customSchemaInfo.UniqueColumnName = GetModifiedUniqeColumnName(this.CurrentDashboardReprt.ActiveReport.ReportColumnCount, ControlType);
                            if (ControlType != RelationalControlType.DatePicker)
                            {
                                // For DateTime fields, time columns default to Time and all others
                                // to Year; date pickers use DateWithDayName instead.
                                schemaInfo.DateTimeFormat = schemaInfo.DataType.Equals("DateTime") ?
                                                            schemaInfo.ActualDataType == "time" ? DateTimeFormat.Time : DateTimeFormat.Year : schemaInfo.DateTimeFormat;
                            }
                            else
                                schemaInfo.DateTimeFormat = schemaInfo.DataType.Equals("DateTime") ?
                                                            DateTimeFormat.DateWithDayName : customSchemaInfo.DateTimeFormat;
                        }
                    }
                    // The report change is announced before the act-as types are worked out from
                    // all custom elements and before the command runs, which is built with notify
                    // true, no drill flag and row index 0.
                    this.CurrentDashboardReprt.NotifyOnReportChanged();
                    DashboardDesigner.SetActAsTypeForCustomWidget(customSchemaInfo, ControlType, element, CurrentDashboardReprt.ActiveReport.CustomWidgetElements);
                    DashboardCommandManagerInformation.SetCommand(new AxisElementChangedCommand(this.CurrentDashboardReprt.ActiveReport, schemaInfo, this.AxisType, true, this, false, 0, relationalSchema));
                    dashboardCommandManagerInformation.Execute();
                    return;
                }
            }

            // SSAS rules keep dimensions and measures on fixed axes. For charts and proportion
            // charts, a dimension may not go on the horizontal axis, and a measure may go neither
            // on the vertical axis nor on the value element.
            if (isTopNFilterRequired)
            {
                if (ControlType == RelationalControlType.Chart || ControlType == RelationalControlType.ProportionChart)
                {
                    if (this.AxisType == AxisElementType.HorizontalAxis && schemaInfo.ColumnType == FieldType.Dimension)
                    {
                        AlertBox.Show(ResourceWrapper.SsasAxisElementBoxValuesAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                        return;
                    }
                    if (this.AxisType == AxisElementType.VerticalAxis && schemaInfo.ColumnType == FieldType.Measure)
                    {
                        AlertBox.Show(ResourceWrapper.SsasAxisElementBoxColumnsAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                        return;
                    }
                    if (this.AxisType == AxisElementType.ValueElement && schemaInfo.ColumnType == FieldType.Measure)
                    {
                        AlertBox.Show(ResourceWrapper.SsasAxisElementBoxRowAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                        return;
                    }
                }

                // For cards and gauges, dimensions are refused on the vertical axis and on the
                // horizontal, from-value and range axes, and measures are refused on the value
                // element.
                if (ControlType == RelationalControlType.Card || ControlType == RelationalControlType.Gauge)
                {
                    if (this.AxisType == AxisElementType.VerticalAxis && schemaInfo.ColumnType == FieldType.Dimension)
                    {
                        AlertBox.Show(ResourceWrapper.SsasAxisElementBoxTargetValueAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                        return;
                    }
                    if (this.AxisType == AxisElementType.HorizontalAxis ||this.AxisType == AxisElementType.FromValueElement ||this.AxisType == AxisElementType.FromRange || this.AxisType == AxisElementType.ToRange)
                    {
                        if (schemaInfo.ColumnType == FieldType.Dimension)
                        {
                            AlertBox.Show(ResourceWrapper.SsasAxisElementBoxActualValueAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                            return;
                        }
                    }
                    if (this.AxisType == AxisElementType.ValueElement && schemaInfo.ColumnType == FieldType.Measure)
                    {
                        AlertBox.Show(ResourceWrapper.AxisElementBoxMeasureAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                        return;
                    }
                }
                // For pivot grids, measures and non-aggregates are refused on the value element
                // and on the vertical axis, and dimensions on the horizontal axis.
                if (ControlType == RelationalControlType.PivotGrid)
                {
                    if (this.AxisType == AxisElementType.ValueElement)
                    {
                        if (schemaInfo.ColumnType == FieldType.Measure || schemaInfo.ColumnType == FieldType.NonAggregate)
                        {
                            AlertBox.Show(ResourceWrapper.SsasAxisElementBoxColumnsAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                            return;
                        }
                    }
                    if (this.AxisType == AxisElementType.HorizontalAxis && schemaInfo.ColumnType == FieldType.Dimension)
                    {
                        AlertBox.Show(ResourceWrapper.SsasAxisElementBoxValuesAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                        return;
                    }
                    if (this.AxisType == AxisElementType.VerticalAxis)
                    {
                        if (schemaInfo.ColumnType == FieldType.Measure || schemaInfo.ColumnType == FieldType.NonAggregate)
                        {
                            AlertBox.Show(ResourceWrapper.SsasAxisElementBoxRowsAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                            return;
                        }
                    }
                }
                // Tree maps, both map types, comparison charts and range navigators likewise
                // refuse a dimension on their horizontal axis.
                if (ControlType == RelationalControlType.TreeMap && this.AxisType == AxisElementType.HorizontalAxis && schemaInfo.ColumnType == FieldType.Dimension)
                {
                    AlertBox.Show(ResourceWrapper.SsasAxisElementBoxValuesAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                    return;
                }
                if (ControlType == RelationalControlType.BubbleMap || ControlType == RelationalControlType.ChoroplethMap)
                {
                    if (this.AxisType == AxisElementType.HorizontalAxis && schemaInfo.ColumnType == FieldType.Dimension)
                    {
                        AlertBox.Show(ResourceWrapper.SsasAxisElementBoxValueAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                        return;
                    }
                }
                // Comparison charts also refuse a dimension on the secondary horizontal axis, and
                // a measure on the vertical axis or value element.
                if (ControlType == RelationalControlType.ComparisonChart)
                {
                    if (this.AxisType == AxisElementType.HorizontalAxis && schemaInfo.ColumnType == FieldType.Dimension)
                    {
                        AlertBox.Show(ResourceWrapper.SsasAxisElementBoxValuesAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                        return;
                    }
                    if (this.AxisType == AxisElementType.SecondaryHorizontalAxis && schemaInfo.ColumnType == FieldType.Dimension)
                    {
                        AlertBox.Show(ResourceWrapper.SsasAxisElementBoxLineValuesAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                        return;
                    }
                    if (this.AxisType == AxisElementType.VerticalAxis && schemaInfo.ColumnType == FieldType.Measure)
                    {
                        AlertBox.Show(ResourceWrapper.SsasAxisElementBoxColumnAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                        return;
                    }
                    if (this.AxisType == AxisElementType.ValueElement && schemaInfo.ColumnType == FieldType.Measure)
                    {
                        AlertBox.Show(ResourceWrapper.SsasAxisElementBoxRowAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                        return;
                    }
                }
               if (ControlType == RelationalControlType.RangeNavigator && AxisType == AxisElementType.HorizontalAxis && schemaInfo.ColumnType == FieldType.Dimension)
                {
                    AlertBox.Show(ResourceWrapper.SsasAxisElementBoxValuesAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                    return;
                }
                // SSAS DateTime fields default to AbbreviatedMonthName, and to DateWithDayName in
                // a date picker; other data types keep their format.
                if (ControlType != RelationalControlType.DatePicker)
                {
                    schemaInfo.DateTimeFormat = schemaInfo.DataType.Equals("DateTime") ?
                                                DateTimeFormat.AbbreviatedMonthName : schemaInfo.DateTimeFormat;
                }
                else
                    schemaInfo.DateTimeFormat = schemaInfo.DataType.Equals("DateTime") ?
                                                DateTimeFormat.DateWithDayName : schemaInfo.DateTimeFormat;
            }
            // A true result from ValidateSchemaInfo ends the drop after all the rules above have
            // passed.
            if (ValidateSchemaInfo(schemaInfo))
            {
                return;
            }
            // Turns true once the user has asked not to see the measure prompt again; the choice
            // is stored in CustomMessageState.xml inside an App_ folder named after the window's
            // InstanceGuid, under the roaming application data path.
            bool onStatusCheck = false;
            string statusMessagePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard + "App_" + ((MainWindow)Application.Current.MainWindow).InstanceGuid + "\\CustomMessageState.xml";
            if (File.Exists(statusMessagePath))
            {
                CustomMessageState customMessageState = new CustomMessageState();

            // The file holds one serialized CustomMessageState, whose IsTrue becomes
            // onStatusCheck; a missing file leaves the prompt on.
            using (FileStream reader = new FileStream(statusMessagePath, FileMode.Open))
             {
               XmlSerializer deserializer = new XmlSerializer(typeof(CustomMessageState));
               onStatusCheck = (deserializer.Deserialize(reader) as CustomMessageState).IsTrue;
             }
            }

            // Measures and non-aggregates dropped on the vertical axis or value element of a chart
            // or comparison chart raise a CustomMessageBox unless it was turned off. Once that
            // prompt branch is entered, it always returns, so the general update further down
            // never runs for these drops.
            if (schemaInfo.ColumnType == FieldType.Measure || schemaInfo.ColumnType == FieldType.NonAggregate)
            {
                if ((ControlType == RelationalControlType.Chart || ControlType == RelationalControlType.ComparisonChart) && (AxisType == AxisElementType.VerticalAxis
                    || AxisType == AxisElementType.ValueElement) && !onStatusCheck)
                {

                    CustomMessageBox messageBox = new CustomMessageBox();
                    messageBox.ShowDialog();
                    // ShowFuture writes IsTrue = true to the same file, which the read above picks
                    // up on later drops.
                    if (messageBox.ShowFuture)
                    {
                        using (var writer = new StreamWriter(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard + "App_" + ((MainWindow)Application.Current.MainWindow).InstanceGuid + "\\CustomMessageState.xml"))
                        {
                            var customState = new CustomMessageState();
                            XmlSerializer serialize = new XmlSerializer(customState.GetType());
                            customState.IsTrue = true;
                            serialize.Serialize(writer, customState);
                        }
                    }
                    // Without IsContinue the axis box is refreshed and the drop ends with no
                    // change to the report.
                    if (messageBox.IsContinue)
                    {
                        // The update goes ahead only for a field from the box's own data source
                        // whose SchemaInfoCollection is empty; any other field returns with no
                        // change.
                        if (this.DataEngine != null && this.DataEngine.DataSourceName == schemaInfo.DataSourceName)
                        {
                            if (schemaInfo.SchemaInfoCollection != null && schemaInfo.SchemaInfoCollection.Count == 0)
                            {
                                // Any existing copy with the same unique name is removed from
                                // columns, rows and calculations, and the box is refreshed after
                                // each removal, so the field ends up only where it is dropped.
                                if (this.CurrentDashboardReprt.ActiveReport.ColumnElements.Any(i => i.UniqueColumnName == schemaInfo.UniqueColumnName))
                                {
                                    var value = this.CurrentDashboardReprt.ActiveReport.ColumnElements.FirstOrDefault(i => i.UniqueColumnName == schemaInfo.UniqueColumnName);
                                    this.CurrentDashboardReprt.ActiveReport.ColumnElements.Remove(value);
                                    RefreshAxisElement(CurrentDashboardReprt);
                                }
                                if (this.CurrentDashboardReprt.ActiveReport.RowElements.Any(i => i.UniqueColumnName == schemaInfo.UniqueColumnName))
                                {
                                    var value = this.CurrentDashboardReprt.ActiveReport.RowElements.FirstOrDefault(i => i.UniqueColumnName == schemaInfo.UniqueColumnName);
                                    this.CurrentDashboardReprt.ActiveReport.RowElements.Remove(value);
                                    RefreshAxisElement(CurrentDashboardReprt);
                                }
                                if (this.CurrentDashboardReprt.ActiveReport.Calculations.Any(i => i.UniqueColumnName == schemaInfo.UniqueColumnName))
                                {
                                    var value = this.CurrentDashboardReprt.ActiveReport.Calculations.FirstOrDefault(i => i.UniqueColumnName == schemaInfo.UniqueColumnName);
                                    this.CurrentDashboardReprt.ActiveReport.Calculations.Remove(value);
                                    RefreshAxisElement(CurrentDashboardReprt);
                                }
                                this.CurrentDashboardReprt.NotifyOnReportChanged();
                                // The command is recorded only when this box does not list the
                                // unique name yet; otherwise the method returns after the removals
                                // above.
                                if (!SchemaInfos.Any(i => i.UniqueColumnName == schemaInfo.UniqueColumnName))
                                {
                                    // Horizontal-type boxes map to report axis types: the
                                    // secondary horizontal axis becomes LineElement and
                                    // DifferenceElement becomes DifferencElement, while FromRange,
                                    // ToRange and HorizontalAxis all become HorizontalAxis here.
                                    if (this.AxisType == AxisElementType.HorizontalAxis || this.AxisType == AxisElementType.CategoryElement || this.AxisType == AxisElementType.FromRange
                                        || this.AxisType == AxisElementType.SecondaryHorizontalAxis || this.AxisType == AxisElementType.FromValueElement
                                        || this.AxisType == AxisElementType.ToRange || this.AxisType == AxisElementType.DifferenceElement)
                                    {
                                        schemaInfo.AxisType = this.AxisType == AxisElementType.SecondaryHorizontalAxis ? Syncfusion.Dashboard.Base.Data.AxisType.LineElement :
                                            this.AxisType == AxisElementType.FromValueElement ? Syncfusion.Dashboard.Base.Data.AxisType.FromValueElement :
                                            this.AxisType == AxisElementType.CategoryElement ? Syncfusion.Dashboard.Base.Data.AxisType.CategoryElement :
                                            this.AxisType == AxisElementType.DifferenceElement ? Syncfusion.Dashboard.Base.Data.AxisType.DifferencElement : Syncfusion.Dashboard.Base.Data.AxisType.HorizontalAxis;
                                        isAxisEnableNotify = true;
                                    }
                                    else if (this.AxisType == AxisElementType.VerticalAxis)
                                    {
                                        // When a row already exists on a chart with a basic,
                                        // non-waterfall series and no drill-down, or on a
                                        // proportion chart without drill-down, the user is asked
                                        // about multi-level drill and the answer sets
                                        // EnableDrilldown.
                                        if (isChartType && this.CurrentDashboardReprt.ActiveReport.RowElements.Count > 0)
                                        {
                                            if ((chartControl != null && chartControl.ChartType != SeriesType.Waterfall && chartControl.ChartType != SeriesType.StackedWaterfall && !chartControl.EnableDrilldown && chartControl.IsBasicChartType) || (proportionChartControl != null && !proportionChartControl.EnableDrilldown))
                                            {
                                                MessageBoxResult messageboxResult = AlertBox.Show(ResourceWrapper.EnableMultipleLevelDrill, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.None, MessageBoxOptions.None);
                                                if (chartControl != null) chartControl.EnableDrilldown = messageboxResult == MessageBoxResult.Yes;
                                                else
                                                    proportionChartControl.EnableDrilldown = messageboxResult == MessageBoxResult.Yes;
                                            }
                                        }
                                        // Non-chart controls always replace their existing first
                                        // row; charts replace it only when drill-down is still
                                        // off, so answering No above leads to replacement rather
                                        // than cancelling the drop.
                                        if (!isChartType && this.CurrentDashboardReprt.ActiveReport.RowElements.Count > 0 || (isChartType && this.CurrentDashboardReprt.ActiveReport.RowElements.Count > 0 && (chartControl != null && !chartControl.EnableDrilldown || (proportionChartControl != null && !proportionChartControl.EnableDrilldown))))
                                        {
                                            this.CurrentDashboardReprt.ActiveReport.RowElements.RemoveAt(0);
                                            // The box's own SchemaInfos list is trimmed in the
                                            // same step as the report's rows.
                                            SchemaInfos.RemoveAt(0);
                                            isAxisEnableNotify = true;
                                        }
                                        // Column and Pareto charts sort the new field descending
                                        // and set the chart's own SortType to NotSorted.
                                        if (ControlType == RelationalControlType.Chart)
                                        {
                                            if (((DashboardEjChart)ControlName).ChartType == SeriesType.Column || ((DashboardEjChart)ControlName).ChartType == SeriesType.Pareto)//Custom Sorting
                                            {
                                                schemaInfo.SortDirection = SortDirection.Descending;
                                                ((DashboardEjChart)ControlName).SortType = BarChartSortType.NotSorted;
                                            }
                                        }
                                        if (ControlType == RelationalControlType.ComparisonChart)
                                        {
                                            if (((DashboardEjComparisonChart)ControlName).ChartType == SeriesType.Column || ((DashboardEjComparisonChart)ControlName).ChartType == SeriesType.Pareto)//Custom Sorting
                                            {
                                                schemaInfo.SortDirection = SortDirection.Descending;
                                                ((DashboardEjComparisonChart)ControlName).SortType = BarChartSortType.NotSorted;
                                            }
                                        }
                                        // A proportion chart that is not a Column or Pareto
                                        // series, with a field that is not a filter, gets no field
                                        // sort and IncreasingOrder on the chart.
                                        if (ControlType == RelationalControlType.ProportionChart && !schemaInfo.IsFilter && ((DashboardEjProportionChart)ControlName).ChartType != SeriesType.Column && ((DashboardEjProportionChart)ControlName).ChartType != SeriesType.Pareto) // Got default sorted value as None in proportion chart Row Rows sorting
                                        {
                                            schemaInfo.SortDirection = SortDirection.None;
                                            ((DashboardEjProportionChart)ControlName).SortType = BarChartSortType.IncreasingOrder;
                                        }
                                    }

                                    else if (this.AxisType == AxisElementType.ValueElement)
                                    {
                                        // A measure placed on the value element is retyped as a
                                        // dimension, and the first existing calculation is
                                        // replaced.
                                        if (schemaInfo.ColumnType == FieldType.Measure)
                                        {
                                            schemaInfo.ColumnType = FieldType.Dimension;
                                        }
                                        if (this.CurrentDashboardReprt.ActiveReport.Calculations.Count > 0)
                                        {
                                            this.CurrentDashboardReprt.ActiveReport.Calculations.RemoveAt(0);
                                            SchemaInfos.RemoveAt(0);
                                            isAxisEnableNotify = true;
                                        }
                                        if (ControlType == RelationalControlType.Chart)
                                        {
                                            if (((DashboardEjChart)ControlName).ChartType == SeriesType.Column || ((DashboardEjChart)ControlName).ChartType == SeriesType.Pareto)//Custom Sorting
                                            {
                                                schemaInfo.SortDirection = SortDirection.Descending;
                                                ((DashboardEjChart)ControlName).SortType = BarChartSortType.NotSorted;
                                            }
                                        }
                                        if (ControlType == RelationalControlType.ComparisonChart)
                                        {
                                            if (((DashboardEjComparisonChart)ControlName).ChartType == SeriesType.Column || ((DashboardEjComparisonChart)ControlName).ChartType == SeriesType.Pareto)//Custom Sorting
                                            {
                                                schemaInfo.SortDirection = SortDirection.Descending;
                                                ((DashboardEjComparisonChart)ControlName).SortType = BarChartSortType.NotSorted;
                                            }
                                        }
                                    }

                                    // The ControlDesigner ancestor supplies the
                                    // RelationalSchemaDesigner used by the command, in place of
                                    // the relationalSchema argument.
                                    var axisElementBox = ResizingAdorner.FindParent<ControlDesigner>(this);
                                    DashboardDesigner.SetActAsType(schemaInfo, ControlType, AxisType);
                                    // A transaction is opened only if none is running, so a
                                    // command recorded inside a larger transaction joins it.
                                    if (!DashboardCommandManagerInformation.IsInTransaction())
                                    {
                                        DashboardCommandManagerInformation.StartTransaction();
                                    }
                                    DashboardCommandManagerInformation.SetCommand(new AxisElementChangedCommand(this.CurrentDashboardReprt.ActiveReport, schemaInfo, this.AxisType, isAxisEnableNotify, this, isMultiLevelDrillOption, rowItemIndex, axisElementBox.RelationalSchemaDesigner));
                                    dashboardCommandManagerInformation.Execute();
                                    return;
                                }
                            }
                        }
                        return;
                    }
                    RefreshAxisElement(CurrentDashboardReprt);
                    return;
                }
            }

            // Maps and tree maps refuse measures and non-aggregates on the vertical axis or value
            // element; the message depends on whether the field is a measure.
            if (schemaInfo.ColumnType == FieldType.Measure || schemaInfo.ColumnType == FieldType.NonAggregate)
            {
                if (ControlType == RelationalControlType.ChoroplethMap || ControlType == RelationalControlType.BubbleMap || ControlType == RelationalControlType.TreeMap)
                {
                    if (AxisType == AxisElementType.VerticalAxis || AxisType == AxisElementType.ValueElement)
                    {
                        if (schemaInfo.ColumnType == FieldType.Measure)
                        {
                            AlertBox.Show(ResourceWrapper.AxisElementBoxMeasureAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                        }
                        else
                        {
                            AlertBox.Show(ResourceWrapper.AxisElementBoxExpressionAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                        }
                        return;
                    }
                }
            }

            // Cards and gauges refuse measures and non-aggregates on the value element, with a
            // message chosen in the same way.
            if (schemaInfo.ColumnType == FieldType.Measure || schemaInfo.ColumnType == FieldType.NonAggregate)
                if (ControlType == RelationalControlType.Card || ControlType == RelationalControlType.Gauge)
                {
                    if (AxisType == AxisElementType.ValueElement)
                    {
                        if (schemaInfo.ColumnType == FieldType.Measure)
                        {
                            AlertBox.Show(ResourceWrapper.AxisElementBoxMeasureAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                        }
                        else
                        {
                            AlertBox.Show(ResourceWrapper.AxisElementBoxExpressionAlertMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                        }
                        return;
                    }
                }
            // The general update needs an empty SchemaInfoCollection; non-SSAS sources also need
            // the field's DataSourceName to equal the engine's.
            bool isDataSourceNotModified = this.DataEngine != null && schemaInfo.SchemaInfoCollection != null && schemaInfo.SchemaInfoCollection.Count == 0;
            bool isDataSourceSame = this.DataEngine.DataSourceName == schemaInfo.DataSourceName;
            if (isTopNFilterRequired ? isDataSourceNotModified : isDataSourceNotModified && isDataSourceSame)
            {
                // Earlier copies with the same unique name are removed from columns, rows and
                // calculations, together with any top-N filter entry, and the box is refreshed
                // after each removal.
                if (this.CurrentDashboardReprt.ActiveReport.ColumnElements.Any(i => i.UniqueColumnName == schemaInfo.UniqueColumnName))
                {
                    var schema = this.CurrentDashboardReprt.ActiveReport.ColumnElements.FirstOrDefault(i => i.UniqueColumnName == schemaInfo.UniqueColumnName);
                    // The top-N list is searched by unique name, but the column object itself is
                    // what gets removed.
                    if (this.CurrentDashboardReprt.ActiveReport.TopNFilterElements.FirstOrDefault(i => i.UniqueColumnName == schema.UniqueColumnName) != null)
                    {
                        this.CurrentDashboardReprt.ActiveReport.TopNFilterElements.Remove(schema);
                    }
                    this.CurrentDashboardReprt.ActiveReport.ColumnElements.Remove(schema);
                    RefreshAxisElement(CurrentDashboardReprt);
                }
                if (this.CurrentDashboardReprt.ActiveReport.RowElements.Any(i => i.UniqueColumnName == schemaInfo.UniqueColumnName))
                {
                    var schema = this.CurrentDashboardReprt.ActiveReport.RowElements.FirstOrDefault(i => i.UniqueColumnName == schemaInfo.UniqueColumnName);
                    if (this.CurrentDashboardReprt.ActiveReport.TopNFilterElements.FirstOrDefault(i => i.UniqueColumnName == schema.UniqueColumnName) != null)
                    {
                        this.CurrentDashboardReprt.ActiveReport.TopNFilterElements.Remove(schema);
                    }
                    this.CurrentDashboardReprt.ActiveReport.RowElements.Remove(schema);
                    RefreshAxisElement(CurrentDashboardReprt);
                }
                if (this.CurrentDashboardReprt.ActiveReport.Calculations.Any(i => i.UniqueColumnName == schemaInfo.UniqueColumnName))
                {
                    var schema = this.CurrentDashboardReprt.ActiveReport.Calculations.FirstOrDefault(i => i.UniqueColumnName == schemaInfo.UniqueColumnName);
                    if (this.CurrentDashboardReprt.ActiveReport.TopNFilterElements.FirstOrDefault(i => i.UniqueColumnName == schema.UniqueColumnName) != null)
                    {
                        this.CurrentDashboardReprt.ActiveReport.TopNFilterElements.Remove(schema);
                    }
                    this.CurrentDashboardReprt.ActiveReport.Calculations.Remove(schema);
                    RefreshAxisElement(CurrentDashboardReprt);
                }
                // The report is notified of the removals even when the box already lists the name
                // and nothing is added afterwards.
                this.CurrentDashboardReprt.NotifyOnReportChanged();
                // The whole addition is skipped, and no command is recorded, when this box already
                // lists the unique name.
                if (!SchemaInfos.Any(i => i.UniqueColumnName == schemaInfo.UniqueColumnName))
                {
                    // When ChangeUniqueColumnName returns true, DateTime fields get Time for time
                    // columns and Year otherwise; date pickers and filter areas use
                    // YearMonthDayDate.
                    if (ChangeUniqueColumnName(schemaInfo))
                    {
                        if (ControlType != RelationalControlType.DatePicker && ControlType != RelationalControlType.FilterArea)
                        {
                            schemaInfo.DateTimeFormat = schemaInfo.DataType.Equals("DateTime") ?
                                                        schemaInfo.ActualDataType == "time" ? DateTimeFormat.Time : DateTimeFormat.Year : schemaInfo.DateTimeFormat;
                        }
                        else
                            schemaInfo.DateTimeFormat = schemaInfo.DataType.Equals("DateTime") ?
                                                        DateTimeFormat.YearMonthDayDate : schemaInfo.DateTimeFormat;
                    }
                    // Under SSAS, range navigators, range sliders and date pickers override the
                    // format above with AbbreviatedMonthName.
                    if (isTopNFilterRequired)
                    {
                        if (ControlType == RelationalControlType.RangeNavigator ||
                            ControlType == RelationalControlType.RangeSlider || ControlType == RelationalControlType.DatePicker)
                        {
                            schemaInfo.DateTimeFormat = DateTimeFormat.AbbreviatedMonthName;
                        }
                    }
                    // Unlike the prompt path, FromRange and ToRange map to their own report axis
                    // types here.
                    if (this.AxisType == AxisElementType.HorizontalAxis || this.AxisType == AxisElementType.CategoryElement || this.AxisType == AxisElementType.FromRange
                        || this.AxisType == AxisElementType.SecondaryHorizontalAxis || this.AxisType == AxisElementType.ToRange || this.AxisType == AxisElementType.FromValueElement || this.AxisType == AxisElementType.DifferenceElement)
                    {
                        schemaInfo.AxisType = this.AxisType == AxisElementType.SecondaryHorizontalAxis ? Syncfusion.Dashboard.Base.Data.AxisType.LineElement :
                                              this.AxisType == AxisElementType.FromValueElement ? Syncfusion.Dashboard.Base.Data.AxisType.FromValueElement :
                                              this.AxisType == AxisElementType.CategoryElement ? Syncfusion.Dashboard.Base.Data.AxisType.CategoryElement :
                                              this.AxisType == AxisElementType.FromRange ? Syncfusion.Dashboard.Base.Data.AxisType.FromRange :
                                              this.AxisType == AxisElementType.ToRange ? Syncfusion.Dashboard.Base.Data.AxisType.ToRange :
                                              this.AxisType == AxisElementType.DifferenceElement ? Syncfusion.Dashboard.Base.Data.AxisType.DifferencElement : Syncfusion.Dashboard.Base.Data.AxisType.HorizontalAxis;
                        // Measures, and fields whose CustomColumnType is Measure, sort descending
                        // on these axes; all others keep their sort.
                        schemaInfo.SortDirection = (schemaInfo.ColumnType == FieldType.Measure || schemaInfo.CustomColumnType == FieldType.Measure)
                                                   ? SortDirection.Descending
                                                   : schemaInfo.SortDirection;
                        if (ControlType == RelationalControlType.Card || ControlType == RelationalControlType.BubbleMap
                            || ControlType == RelationalControlType.FilterComboBox || ControlType == RelationalControlType.ChoroplethMap
                            || ControlType == RelationalControlType.Chart || ControlType == RelationalControlType.ComparisonChart
                                || ControlType == RelationalControlType.ProportionChart || ControlType == RelationalControlType.Gauge
                                    || ControlType == RelationalControlType.LinearGauge || ControlType == RelationalControlType.BulletGraph
                                        || ControlType == RelationalControlType.TreeMap)
                        {
                            if (schemaInfo.ColumnType == FieldType.Measure)
                            {
                                schemaInfo.ColumnType = FieldType.Measure;
                            }
                            else if (schemaInfo.ColumnType == FieldType.Dimension)
                            {
                                schemaInfo.ColumnType = FieldType.Dimension;
                            }
                            else if (schemaInfo.ColumnType == FieldType.Expression)
                            {
                                schemaInfo.ColumnType = FieldType.Expression;
                            }
                            else
                            {
                                schemaInfo.ColumnType = FieldType.NonAggregate;
                            }
                        }
                        // Single-column controls (both maps, range slider, filter combo box, tag
                        // cloud, date picker, check box and list box) replace their first column.
                        // A tree map with two or more columns loses the first one, while gauges
                        // and cards leave the check to their own validation.
                        if (ControlType == RelationalControlType.BubbleMap || ControlType == RelationalControlType.ChoroplethMap || ControlType == RelationalControlType.RangeSlider ||
                            ControlType == RelationalControlType.FilterComboBox || ControlType == RelationalControlType.TagCloud || ControlType == RelationalControlType.DatePicker || ControlType == RelationalControlType.CheckBox || ControlType == RelationalControlType.ListBox)
                        {
                            if (this.CurrentDashboardReprt.ActiveReport.ColumnElements.Count >= 1)
                            {
                                this.CurrentDashboardReprt.ActiveReport.ColumnElements.RemoveAt(0);
                                SchemaInfos.RemoveAt(0);
                            }
                        }
                        else if (ControlType == RelationalControlType.TreeMap && this.CurrentDashboardReprt.ActiveReport.ColumnElements.Count >= 2)
                        {
                            this.CurrentDashboardReprt.ActiveReport.ColumnElements.RemoveAt(0);
                            SchemaInfos.RemoveAt(0);
                        }
                        else if (ControlType == RelationalControlType.Gauge)
                        {
                            this.GaugeColumnElementValidation();
                        }
                        else if (ControlType == RelationalControlType.Card)
                        {
                            // Card validation may set rowItemIndex, which the final command
                            // receives.
                            this.CardColumnElementValidation(ref rowItemIndex);
                        }
                        // Filter lists always treat the column as a dimension, whatever its type
                        // was.
                        if (ControlType == RelationalControlType.ListBox || ControlType == RelationalControlType.FilterComboBox || ControlType == RelationalControlType.CheckBox)
                        {
                            schemaInfo.ColumnType = FieldType.Dimension;
                        }
                    }

                    if (this.AxisType == AxisElementType.VerticalAxis)
                    {
                        // Filter combo boxes and list boxes take one value row. A display column
                        // that uses YearQuarter or a custom date blocks the drop; otherwise the
                        // field sorts descending, the selection is cleared, and any existing row
                        // is replaced.
                        if (ControlType == RelationalControlType.FilterComboBox || ControlType == RelationalControlType.ListBox)
                        {
                            if (schemaInfo.CustomColumnType == FieldType.Dimension)
                            {
                                schemaInfo.ColumnType = FieldType.Dimension;
                            }
                            if (this.CurrentDashboardReprt.ActiveReport.ColumnElements.Count > 0)
                            {
                                if (this.CurrentDashboardReprt.ActiveReport.ColumnElements[0].DateTimeFormat == DateTimeFormat.YearQuarter || this.CurrentDashboardReprt.ActiveReport.ColumnElements[0].IsCustomDateApplied)
                                {
                                    AlertBox.Show(ResourceWrapper.WidgetsRelativeDateRestrictDisplayColumnAndValueColumn, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                                    return;
                                }
                            }
                            schemaInfo.SortDirection = SortDirection.Descending;
                            // Clearing SelectedFilterInfo and SelectedValues drops a selection
                            // that was made against the previous value column.
                            if (this.ControlName is DashboardEjFilterComboBox)
                            {
                                ((DashboardEjFilterComboBox)this.ControlName).SelectedFilterInfo = null;
                                ((DashboardEjFilterComboBox)this.ControlName).SelectedValues = null;
                            }
                            if (this.ControlName is DashboardEjListBox)
                            {
                                ((DashboardEjListBox)this.ControlName).SelectedFilterInfo = null;
                                ((DashboardEjListBox)this.ControlName).SelectedValues = null;
                            }

                            if (this.CurrentDashboardReprt.ActiveReport.RowElements.Count >= 1)
                            {
                                this.CurrentDashboardReprt.ActiveReport.RowElements.RemoveAt(0);
                                SchemaInfos.RemoveAt(0);
                                rowItemIndex = 0;
                            }
                        }
                        // A proportion chart's vertical field is marked as a filter, which the
                        // top-N setup further down fills in.
                        if (ControlType == RelationalControlType.ProportionChart)
                        {
                            schemaInfo.IsFilter = true;
                        }
                        // Cards, gauges, tag clouds and comparison charts force the field to
                        // Measure; both maps, charts, proportion charts and range navigators keep
                        // its type.
                        if (ControlType == RelationalControlType.Card || ControlType == RelationalControlType.Gauge || ControlType == RelationalControlType.BubbleMap || ControlType == RelationalControlType.ChoroplethMap
                            || ControlType == RelationalControlType.TagCloud || ControlType == RelationalControlType.Chart || ControlType == RelationalControlType.RangeNavigator
                            || ControlType == RelationalControlType.ComparisonChart || ControlType == RelationalControlType.ProportionChart)
                        {
                            if (ControlType != RelationalControlType.BubbleMap && ControlType != RelationalControlType.ChoroplethMap && ControlType != RelationalControlType.Chart
                                && ControlType != RelationalControlType.ProportionChart && ControlType != RelationalControlType.RangeNavigator)
                            {
                                schemaInfo.ColumnType = FieldType.Measure;
                            }
                            // With exactly one row on a chart or proportion chart without
                            // drill-down, the drill prompt appears here; answering No cancels the
                            // whole drop, unlike the prompt path above, where No leads to the
                            // first row being replaced.
                            if (isChartType && this.CurrentDashboardReprt.ActiveReport.RowElements.Count == 1)
                            {
                                if ((chartControl != null && chartControl.ChartType != SeriesType.Waterfall && chartControl.ChartType != SeriesType.StackedWaterfall && !chartControl.EnableDrilldown && chartControl.IsBasicChartType) || (proportionChartControl != null && !proportionChartControl.EnableDrilldown))
                                {
                                    MessageBoxResult messageResult = AlertBox.Show(ResourceWrapper.EnableMultipleLevelDrill, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.None, MessageBoxOptions.None);
                                    if (messageResult == MessageBoxResult.No)
                                    {
                                        return;
                                    }

                                    if (chartControl != null) chartControl.EnableDrilldown = messageResult == MessageBoxResult.Yes;
                                    else
                                        proportionChartControl.EnableDrilldown = messageResult == MessageBoxResult.Yes;
                                }
                            }
                            // A chart without drill-down, and any other listed control, loses its
                            // first row so the new one takes its place; with drill-down on, rows
                            // add up.
                            if ((this.CurrentDashboardReprt.ActiveReport.RowElements.Count >= 1 && ((ControlType == RelationalControlType.Chart && !chartControl.EnableDrilldown)
                                || (ControlType == RelationalControlType.ProportionChart && !proportionChartControl.EnableDrilldown))) || ((this.CurrentDashboardReprt.ActiveReport.RowElements.Count >= 1
                                    && ControlType != RelationalControlType.Chart && ControlType != RelationalControlType.ProportionChart)))
                            {
                                isMultiLevelDrillOption = false;
                                this.CurrentDashboardReprt.ActiveReport.RowElements.RemoveAt(0);
                                SchemaInfos.RemoveAt(0);
                            }
                        }

                        // Column and Pareto charts again get a descending field sort and NotSorted
                        // on the chart.
                        if (this.AxisType == AxisElementType.VerticalAxis || this.AxisType == AxisElementType.ValueElement)
                        {
                            if (ControlType == RelationalControlType.Chart)
                            {
                                if (((DashboardEjChart)ControlName).ChartType == SeriesType.Column || ((DashboardEjChart)ControlName).ChartType == SeriesType.Pareto)//Custom Sorting
                                {
                                    schemaInfo.SortDirection = SortDirection.Descending;
                                    ((DashboardEjChart)ControlName).SortType = BarChartSortType.NotSorted;
                                }
                            }
                        }
                        // With fewer than two rows and no descending field sort, charts and
                        // proportion charts fall back to IncreasingOrder.
                        if (schemaInfo.SortDirection != SortDirection.Descending && this.CurrentDashboardReprt.ActiveReport.RowElements.Count < 2)
                        {
                            if (ControlType == RelationalControlType.Chart)
                            {
                                ((DashboardEjChart)ControlName).SortType = BarChartSortType.IncreasingOrder;
                            }
                            else if (ControlType == RelationalControlType.ProportionChart)
                            {
                                ((DashboardEjProportionChart)ControlName).SortType = BarChartSortType.IncreasingOrder;
                            }
                        }

                        // Comparison charts follow the same rule: Column and Pareto series get
                        // NotSorted, and any chart whose field is not descending gets
                        // IncreasingOrder.
                        if (this.AxisType == AxisElementType.VerticalAxis || this.AxisType == AxisElementType.ValueElement)
                        {
                            if (ControlType == RelationalControlType.ComparisonChart)
                            {
                                if (((DashboardEjComparisonChart)ControlName).ChartType == SeriesType.Column || ((DashboardEjComparisonChart)ControlName).ChartType == SeriesType.Pareto)//Custom Sorting
                                {
                                    schemaInfo.SortDirection = SortDirection.Descending;
                                    ((DashboardEjComparisonChart)ControlName).SortType = BarChartSortType.NotSorted;
                                }
                            }
                        }
                        if (ControlType == RelationalControlType.ComparisonChart && schemaInfo.SortDirection != SortDirection.Descending)
                        {
                            ((DashboardEjComparisonChart)ControlName).SortType = BarChartSortType.IncreasingOrder;
                        }
                    }

                    // Single-value controls and charts replace their first calculation, keeping
                    // one value element.
                    if (this.AxisType == AxisElementType.ValueElement)
                    {
                        if (ControlType == RelationalControlType.Card || ControlType == RelationalControlType.ChoroplethMap || ControlType == RelationalControlType.Gauge
                             || ControlType == RelationalControlType.LinearGauge || ControlType == RelationalControlType.BulletGraph || ControlType == RelationalControlType.Chart || ControlType == RelationalControlType.ComparisonChart || ControlType == RelationalControlType.ProportionChart)
                        {
                            if (this.CurrentDashboardReprt.ActiveReport.Calculations.Count >= 1)
                            {
                                this.CurrentDashboardReprt.ActiveReport.Calculations.RemoveAt(0);
                                SchemaInfos.RemoveAt(0);
                            }
                        }
                        // For each of the three chart kinds, Column and Pareto series sort the
                        // field descending with NotSorted on the chart; any other chart whose
                        // field is not descending gets IncreasingOrder.
                        if (ControlType == RelationalControlType.Chart)
                        {
                            if (((DashboardEjChart)ControlName).ChartType == SeriesType.Column || ((DashboardEjChart)ControlName).ChartType == SeriesType.Pareto)//Custom Sorting
                            {
                                schemaInfo.SortDirection = SortDirection.Descending;
                                ((DashboardEjChart)ControlName).SortType = BarChartSortType.NotSorted;
                            }
                        }
                        if (ControlType == RelationalControlType.Chart && schemaInfo.SortDirection != SortDirection.Descending)
                        {
                            ((DashboardEjChart)ControlName).SortType = BarChartSortType.IncreasingOrder;
                        }
                        if (ControlType == RelationalControlType.ProportionChart)
                        {
                            if (((DashboardEjProportionChart)ControlName).ChartType == SeriesType.Column || ((DashboardEjProportionChart)ControlName).ChartType == SeriesType.Pareto)//Custom Sorting
                            {
                                schemaInfo.SortDirection = SortDirection.Descending;
                                ((DashboardEjProportionChart)ControlName).SortType = BarChartSortType.NotSorted;
                            }
                        }
                        if (ControlType == RelationalControlType.ProportionChart && schemaInfo.SortDirection != SortDirection.Descending)
                        {
                            ((DashboardEjProportionChart)ControlName).SortType = BarChartSortType.IncreasingOrder;
                        }

                        if (ControlType == RelationalControlType.ComparisonChart)
                        {
                            if (((DashboardEjComparisonChart)ControlName).ChartType == SeriesType.Column || ((DashboardEjComparisonChart)ControlName).ChartType == SeriesType.Pareto)//Custom Sorting
                            {
                                schemaInfo.SortDirection = SortDirection.Descending;
                                ((DashboardEjComparisonChart)ControlName).SortType = BarChartSortType.NotSorted;
                            }
                        }
                        if (ControlType == RelationalControlType.ComparisonChart && schemaInfo.SortDirection != SortDirection.Descending)
                        {
                            ((DashboardEjComparisonChart)ControlName).SortType = BarChartSortType.IncreasingOrder;
                        }
                    }

                        // Act-as types are set after every ColumnType change above, so they see
                        // the final type.
                        DashboardDesigner.SetActAsType(schemaInfo, ControlType, AxisType);
                     // Under SSAS a range slider field gets AbbreviatedMonthName, replacing any
                     // format set earlier.
                     if (isTopNFilterRequired)
                     {
                        if (ControlType == RelationalControlType.RangeSlider)
                        {
                            schemaInfo.DateTimeFormat = DateTimeFormat.AbbreviatedMonthName;
                        }
                    }
                    if (this.ControlType == RelationalControlType.ProportionChart)
                    {

                        // The proportion chart's report is looked up by the selected control's
                        // Name.
                        RelationalReport report = proportionChartControl.CurrentDashboardReport.Reports[
                        control.Name];
                       
                        // A proportion chart's vertical field becomes an included Top filter with
                        // select-all on.
                        if (this.AxisType == AxisElementType.VerticalAxis)
                        {
                            schemaInfo.IsFilter = true;
                            schemaInfo.IsSelectAllForAllowFilter = true;
                            schemaInfo.IsInclude = true;
                            schemaInfo.SortingOrder = "Top";
                            schemaInfo.IsTop = true;
                            // With blending, dedicated lookups choose the ranking measure and
                            // summary from the report's columns.
                            if (isDataBlending)
                            {
                                schemaInfo.TopMeasureName = GetUniqueColumnNameForBlendingTopMeasureName(report.ColumnElements, DataEngine.OriginalSchemaInfoCollection, schemaInfo);
                                schemaInfo.TopNSummaryType = GetUniqueColumnNameForBlendingTopMeasureSummary(report.ColumnElements, DataEngine.OriginalSchemaInfoCollection, schemaInfo);
                            }
                            else
                            {
                                // The ranking uses the first column's measure and summary unless
                                // there are no columns or that column is a total expression; then
                                // the field's own key and summary type are used.
                                schemaInfo.TopMeasureName = report.ColumnElements.Count > 0 && !IsTotalExpression(report.ColumnElements[0]) ? getUniqueColumnNameForTopMeasure(report.ColumnElements[0].Key, DataEngine.OriginalSchemaInfoCollection) : getUniqueColumnNameForTopMeasure(schemaInfo.Key, DataEngine.OriginalSchemaInfoCollection);
                                schemaInfo.TopNSummaryType = report.ColumnElements.Count > 0 && !IsTotalExpression(report.ColumnElements[0]) ? report.ColumnElements[0].SummaryType : schemaInfo.SummaryType;
                            }
                            // The top count starts at 5, with SortedOnX on the chart and a
                            // descending field sort.
                            schemaInfo.TopCount = 5; 
                            proportionChartControl.SortType = BarChartSortType.SortedOnX;
                            schemaInfo.SortDirection = SortDirection.Descending;
                            // A NoAggregation ranking summary becomes Sum, so the top-N ranking
                            // always uses an aggregate.
                            schemaInfo.TopNSummaryType = schemaInfo.TopNSummaryType == SummaryType.NoAggregation ? SummaryType.Sum : schemaInfo.TopNSummaryType;
                        }
                    }
                    // A transaction is opened if none is running, then the command is recorded
                    // with notify true, the drill flag and rowItemIndex, and executed.
                    if (!DashboardCommandManagerInformation.IsInTransaction())
                    {
                        DashboardCommandManagerInformation.StartTransaction();
                    }
                    DashboardCommandManagerInformation.SetCommand(new AxisElementChangedCommand(this.CurrentDashboardReprt.ActiveReport, schemaInfo, this.AxisType, true, this, isMultiLevelDrillOption, rowItemIndex, relationalSchema));
                    dashboardCommandManagerInformation.Execute();
                }
            }

        }
    }
}
