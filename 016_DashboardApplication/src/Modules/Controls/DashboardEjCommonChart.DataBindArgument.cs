/*
 * Binds a chart to its data table and builds the data for one level of drill-down.
 * DataBindArgument sets the sort type and assigns ItemsSource. It then refreshes with IsDataDesign
 * raised only for the length of Refresh. When a large table arrives after a column change, it
 * first asks the user whether to filter, continue or cancel. A Yes answer opens a modal filter
 * dialog whose FilterExecuted handler writes the result into CurrentSchemaInfo and rebinds or
 * notifies the designer. GetSecondLevelDrillChart fetches and trims the next drill level, then
 * passes it to the accumulation or the basic inner-drill renderer.
 * ApplyDefaultTopForAccumulationChart prepares a top-5 default for proportion charts. The fields
 * ColumnWithHighData, SeriesWithHighData, IgnoreAlert, IgnoreDataWeightAge and SortType carry
 * state between calls.
 */
#region "Using Directives"

using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using DashboardApplication.Localization;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.JavaScript.DataVisualization;
using Syncfusion.Dashboard.JavaScript.DataVisualization.Models;
using Microsoft.AnalysisServices;

#endregion

namespace DashboardApplication.Modules.Controls
{
    public partial class DashboardEjCommonChart: DashboardDataControl
    {
        #region Protected Methods 

        /// <summary>
        /// Binds dataSource to the chart. When the large-data prompt leads to the filter dialog or
        /// to Cancel, it returns early and leaves binding to the dialog handler or the designer
        /// notification.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        protected void DataBindArgument(DataTable dataSource, RelationalReport report, bool isColumnChanged)
        {
            // A null source becomes an empty table, so Rows.Count is 0 and the large-data branch
            // is skipped; the chart then binds to an empty table.
            if (dataSource == null)
                dataSource = new DataTable();
            var elements = new List<SchemaInfo>();
            elements.AddRange(report.ColumnElements);
            //try to get the top level measurd
            var measures = report.ColumnElements.FindAll(i => i.AxisType == AxisType.PlotAxis);
            
            // Adding first row column info to find the detailed count of records to apply filter
            if (report.RowElements.Count > 0)
                elements.Add(report.RowElements[0]);

            // normal chart must have all Values
            if (EnableDrilldown || report.RowElements.Count <= 1)
                elements.AddRange(report.Calculations);

            // Bug 287472: In a Scenario where we alter datasource column and also change chart type without db refresh case chart tag may get invalid
            // hence table.count property will also become invalid.s
            var dataTable = dataSource;
            // dataTable and dataSource are the same object, so this locale setting applies to the
            // table that is bound below.
            dataSource.Locale=CultureInfo.InvariantCulture;

            // Measure sorting is chosen when it is enabled directly or when the accumulation check
            // reports it. Otherwise the existing SortType is left as it is.
            if (IsSortMeasureEnable || CheckAccumulationSortMeasure(IsSortMeasureEnable))
                SortType = BarChartSortType.Measure;

            //applying the filtering and get the data which is having less records
            if (measures.Count > 0 && dataTable.Rows.Count > ThresholdValue && isColumnChanged && !IgnoreDataWeightAge && CurrentSchemaInfo != null )
            {
                // The large-data branch runs only when there are plot-axis measures, more rows
                // than ThresholdValue, a column change, IgnoreDataWeightAge false and a current
                // schema element. Missing rows or calculations give an empty caption.
                var rowElementName = report.RowElements.Count>0? report.RowElements[0].Caption:"";
                var calcElementName = report.Calculations.Count>0? report.Calculations[0].Caption:"";
                // The prompt fires only when the first row/calculation caption pair differs from
                // the last pair prompted. For example, after a prompt for "Region"/"Sales", a
                // rebind with the same pair skips straight to normal binding.
                if (ColumnWithHighData != rowElementName || SeriesWithHighData != calcElementName)
                {
                    // The message joins three localized texts with newlines: the high-data
                    // warning, the Yes option and the No option.
                    var message = Localization.ResourceWrapper.DashboardControlsAlertMessageEjChartDataHighText +
                                  Environment.NewLine +
                                  Localization.ResourceWrapper.DashboardControlsAlertMessageClickYesToFilter +
                                  Environment.NewLine + Localization.ResourceWrapper.DashboardControlsAlertMessageClickNoToContinue;
                    // The prompt needs a main window, IgnoreAlert set, and a chart type other than
                    // bubble, pie, doughnut or pyramid. In any other case the else branch sets
                    // IgnoreDataWeightAge, which turns off the large-data check on later binds.
                    if (_mainWindow != null && IgnoreAlert && ChartType != SeriesType.bubble && ChartType != SeriesType.pie && ChartType != SeriesType.doughnut && ChartType != SeriesType.pyramid)
                    {
                        var result = CustomControls.AlertBox.Show(message, MessageBoxButton.YesNoCancel,
                            MessageBoxImage.Question, MessageBoxResult.None, MessageBoxOptions.None);
                        // The pair is remembered and IgnoreAlert cleared before the answer is
                        // acted on, so every answer, including Cancel, records that this pair was
                        // already prompted.
                        ColumnWithHighData = rowElementName;
                        SeriesWithHighData = calcElementName;
                        IgnoreAlert = false;
                        if (result == MessageBoxResult.No)
                        {
                            // No keeps the full table. Setting this flag disables the large-data
                            // check, and control falls through to the normal binding at the end.
                            IgnoreDataWeightAge = true;
                        }
                            //Data design wizard will refresh from cancel button
                        else if (result == MessageBoxResult.Cancel)
                        {
                            // Cancel takes the current schema element out of both the row and the
                            // calculation lists. It then notifies the designer and returns without
                            // binding this table.
                            report.RowElements.Remove(CurrentSchemaInfo);
                            report.Calculations.Remove(CurrentSchemaInfo);
                            _mainWindow.DashboardDesigner.NotifyActiveColumnChanged(DataEngine,
                                CurrentDashboardReport, null);
                            return;
                        }
                        else //result equal to yes
                        {

                            // Yes builds a filter dialog prefilled from CurrentSchemaInfo. The
                            // dialog's table is the active report's control table when present,
                            // else the report's own.
                            var filterbox = new Views.UserControls.FilterBox();
                            filterbox.ViewModel.SchemaNode = CurrentSchemaInfo;
                            //Bug 270831: Facing Exception while editing the filter.
                            filterbox.ViewModel.Table = CurrentDashboardReport.ActiveReport.ActiveControlTable != null
                                ? CurrentDashboardReport.ActiveReport.ActiveControlTable
                                : report.ActiveControlTable;
                            filterbox.ViewModel.DashboardReport = CurrentDashboardReport;
                            filterbox.ViewModel.DataEngine = DataEngine;
                            filterbox.ViewModel.IsTopFilter = CurrentSchemaInfo.IsTop;
                            // Include/exclude is copied only when the element is already a filter;
                            // otherwise the dialog's default stays.
                            filterbox.ViewModel.IsInclude = CurrentSchemaInfo.IsFilter ? CurrentSchemaInfo.IsInclude : filterbox.ViewModel.IsInclude;
                            filterbox.ViewModel.HasCondition = CurrentSchemaInfo.HasCondition;
                            // "=" is only the starting condition; it is overwritten further down
                            // when the element already has a condition.
                            filterbox.ViewModel.SelectedCondition = "=";
                            // Filter properties come from the data source wizard's dictionary,
                            // keyed by the engine's data source name.
                            var filterProperties = DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary[DataEngine.DataSourceName];
                            if (filterProperties != null)
                            {
                                // One collection gathers selectable measures across every schema
                                // detail. Because it is assigned to Measures after each detail,
                                // the duplicate check at the next detail sees what was added
                                // before.
                                var measureCollection = new System.Collections.ObjectModel.ObservableCollection<ViewModel.Measures>();

                                foreach (var filterInfo in filterProperties.SchemaDetails)
                                {
                                    if (DataEngine.ConnectionType == ConnectionProviderType.OLAP)
                                    {
                                        // For OLAP, only hierarchy nodes are considered, and the
                                        // entries added are each selected hierarchy's children.
                                        // The duplicate test uses a substring match on the parent
                                        // hierarchy's unique name.
                                        var filterInfoElements = filterInfo.SchemaInfoCollection.Where(i => i.TreeNodeType == NodeType.HierarchyNode);
                                        foreach (var element in filterInfoElements)
                                        {
                                            foreach (var measureElement in element.SchemaInfoCollection)
                                            {
                                                if (!filterbox.ViewModel.Measures.Any(i => i.UniqueColumnName.Contains(element.UniqueColumnName)) && element.IsSelected)
                                                {
                                                    measureCollection.Add(new ViewModel.Measures()
                                                    {
                                                        AliasName = measureElement.Caption,
                                                        UniqueColumnName = measureElement.UniqueColumnName
                                                    });
                                                    filterbox.ViewModel.SummaryDictionary.Add(measureElement.UniqueColumnName, measureElement.ColumnType);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // For other connections, each selected element is added
                                        // directly. It is marked as an aggregation expression only
                                        // when it is both an expression and an aggregation.
                                        foreach (var element in filterInfo.SchemaInfoCollection)
                                        {
                                            if (!filterbox.ViewModel.Measures.Any(i => i.UniqueColumnName.Contains(element.UniqueColumnName)) && element.IsSelected)
                                            {
                                                measureCollection.Add(new ViewModel.Measures()
                                                {
                                                    AliasName = element.Caption,
                                                    UniqueColumnName = element.UniqueColumnName,
                                                    IsAggregationExpression = element.IsExpression && element.IsAggregation
                                                });
                                                filterbox.ViewModel.SummaryDictionary.Add(element.UniqueColumnName, element.ColumnType);
                                            }
                                        }    
                                    }
                                    filterbox.ViewModel.Measures = measureCollection;
                                }
                                // The summary choices are set only when the report has no
                                // plot-axis measures, judged by the first element of the first
                                // schema detail. A dimension gets count summaries, an aggregation
                                // expression gets its own summary, and anything else gets sum. A
                                // None selection is replaced by the default.
                                if (filterProperties.SchemaDetails[0].SchemaInfoCollection.Count > 0 && measures.Count == 0)
                                {
                                    if (filterProperties.SchemaDetails[0].SchemaInfoCollection[0].ColumnType == FieldType.Dimension)
                                    {
                                        filterbox.ViewModel.Summaries = filterbox.ViewModel.DimensionSummary;
                                        if (filterbox.ViewModel.SelectedSummaryForTop == SummaryType.None)
                                            filterbox.ViewModel.SelectedSummaryForTop = SummaryType.Count;
                                        if (filterbox.ViewModel.SelectedSummaryForCondition == SummaryType.None)
                                            filterbox.ViewModel.SelectedSummaryForCondition = SummaryType.Count;
                                    }
                                    else if (filterProperties.SchemaDetails[0].SchemaInfoCollection[0].IsExpression && filterProperties.SchemaDetails[0].SchemaInfoCollection[0].IsAggregation)
                                    {
                                        filterbox.ViewModel.Summaries = filterbox.ViewModel.AggregationExpressionSummary;
                                        filterbox.ViewModel.SelectedSummaryForTop = SummaryType.AggregationExpression;
                                        filterbox.ViewModel.SelectedSummaryForCondition = SummaryType.AggregationExpression;
                                    }
                                    else
                                    {
                                        filterbox.ViewModel.Summaries = filterbox.ViewModel.MeasureSummary;
                                        if (filterbox.ViewModel.SelectedSummaryForTop == SummaryType.None)
                                            filterbox.ViewModel.SelectedSummaryForTop = SummaryType.Sum;
                                        if (filterbox.ViewModel.SelectedSummaryForCondition == SummaryType.None)
                                            filterbox.ViewModel.SelectedSummaryForCondition = SummaryType.Sum;
                                    }
                                }
                            }
                            // An existing top-N filter restores its mode, count, measure, summary
                            // and others-group setting into the dialog.
                            if (CurrentSchemaInfo.IsTop)
                            {
                                //Bug 268505 -  Measure saved with dimension type //Restored bug because of the code changes made elsewhere in the sprint    
                                filterbox.ViewModel.Mode = CurrentSchemaInfo.SortingOrder;
                                filterbox.ViewModel.TopCount = CurrentSchemaInfo.TopCount;
                                // A "Top_" occurrence anywhere in the name drops the first four
                                // characters, e.g. "Top_Sales" becomes "Sales". The result is then
                                // matched exactly against the measures' unique names.
                                var measureName = CurrentSchemaInfo.TopMeasureName.Contains("Top_")
                                    ? CurrentSchemaInfo.TopMeasureName.Substring(4)
                                    : CurrentSchemaInfo.TopMeasureName;
                                filterbox.ViewModel.SelectedMeasureForTop =
                                    filterbox.ViewModel.Measures.FirstOrDefault(i => i.UniqueColumnName == measureName);
                                filterbox.ViewModel.SelectedSummaryForTop = CurrentSchemaInfo.TopNSummaryType;
                                filterbox.ViewModel.ShowOthersGroup = CurrentSchemaInfo.ShowOtherGroup;
                            }
                                // Getting the first column value
                            else if (measures.Count > 0)
                            {
                                // The first measure-typed plot element is converted to text and
                                // compared with each measure's unique name. Without a match, the
                                // first measure in the list is used, which needs Measures to be
                                // non-empty.
                                var defaultMeasureForTop = filterbox.ViewModel.Measures.FirstOrDefault(head => head.UniqueColumnName == Convert.ToString(measures.FirstOrDefault(i => i.ColumnType == FieldType.Measure),  CultureInfo.InvariantCulture));
                                filterbox.ViewModel.SelectedMeasureForTop = defaultMeasureForTop ?? filterbox.ViewModel.Measures[0];
                            }
                            if (CurrentSchemaInfo.HasCondition)
                            {
                                // "Condition_" is ten characters long, so "Condition_Profit"
                                // becomes "Profit" before it is looked up.
                                var measureName = CurrentSchemaInfo.ConditionMeasureName.Contains("Condition_")
                                    ? CurrentSchemaInfo.ConditionMeasureName.Substring(10)
                                    : CurrentSchemaInfo.ConditionMeasureName;
                                filterbox.ViewModel.SelectedMeasureForCondition =
                                    filterbox.ViewModel.Measures.FirstOrDefault(i => i.UniqueColumnName == measureName);
                                filterbox.ViewModel.SelectedSummaryForCondition = CurrentSchemaInfo.ConditionSummaryType;
                                filterbox.ViewModel.SelectedCondition =
                                    _mainWindow.ViewModel.GetMeasureConditionString(CurrentSchemaInfo.MeasureConditions);
                                // Values[0] is read unconditionally here, so an element with a
                                // condition must hold at least one value. A second value means a
                                // between condition.
                                filterbox.ViewModel.SelectedValue = CurrentSchemaInfo.Values[0].ToString(CultureInfo.InvariantCulture);
                                 //The values count is greater than one then it will be between condition
                                if (CurrentSchemaInfo.Values.Count > 1)
                                    filterbox.ViewModel.SecondValue = CurrentSchemaInfo.Values[1].ToString(CultureInfo.InvariantCulture);
                            }
                                // Getting the first column value
                            else if (measures.Count > 0)
                            {
                                var defaultMeasureForCondition = filterbox.ViewModel.Measures.FirstOrDefault(head => head.UniqueColumnName == Convert.ToString(measures.FirstOrDefault(i => i.ColumnType == FieldType.Measure), CultureInfo.InvariantCulture));
                                filterbox.ViewModel.SelectedMeasureForCondition = defaultMeasureForCondition ?? filterbox.ViewModel.Measures[0];
                            }

                            // With an engine present, the dialog's item limit is raised to
                            // int.MaxValue.
                            if (DataEngine != null)
                                filterbox.ViewModel.MaxCount = int.MaxValue;

                            // When the filter was created, the handler writes every dialog setting
                            // into CurrentSchemaInfo, registers it as a top-N filter and notifies
                            // the designer. When it was not created, the handler clears the
                            // remembered pair and binds the unfiltered table instead.
                            filterbox.ViewModel.FilterExecuted += (obj, args) =>
                            {
                                if (args.IsCreated)
                                {
                                    var model = obj as ViewModel.FilterBoxViewModel;
                                    if (model != null)
                                    {
                                        CurrentSchemaInfo.NullValue = model.NullValueFormat;
                                        // Selecting all clears FilterInfo and leaves FilterValues
                                        // empty. Exact-date schemas also store no values, and null
                                        // selected items are stored as empty strings.
                                        CurrentSchemaInfo.FilterInfo = model.IsCheckAll == true
                                            ? null
                                            : model.FilterInfo;
                                        CurrentSchemaInfo.CustomText = model.CustomText;
                                        CurrentSchemaInfo.IsSelectAllForAllowFilter = (model.IsCheckAll == true)
                                            ? true
                                            : false;

                                        CurrentSchemaInfo.FilterValues.Clear();
                                        CurrentSchemaInfo.FilterValues.AddRange(model.IsExactDateSchema
                                            ? new List<string>()
                                            : (model.IsCheckAll == true
                                                ? new List<string>()
                                                : model.SelectedItemsToFilter.Select(i => i == null ? "" : i)
                                            .ToList()));
                                        // The element is always marked as a filter with TopN
                                        // display, whether or not the top filter itself is on.
                                        CurrentSchemaInfo.IsTop = model.IsTopFilter;
                                        CurrentSchemaInfo.IsFilter = true;

                                        CurrentSchemaInfo.SortingOrder = model.Mode;
                                        CurrentSchemaInfo.TopCount = model.TopCount;
                                        // A missing top measure selection keeps the previous top
                                        // measure name.
                                        CurrentSchemaInfo.TopMeasureName = model.SelectedMeasureForTop != null
                                            ? model.SelectedMeasureForTop.UniqueColumnName
                                            : CurrentSchemaInfo.TopMeasureName;
                                        CurrentSchemaInfo.TopNSummaryType = model.SelectedSummaryForTop;
                                        CurrentSchemaInfo.DisplaySeries = DisplayFormat.TopN;

                                        CurrentSchemaInfo.IsInclude = model.IsInclude;
                                        CurrentSchemaInfo.HasCondition = model.HasCondition;
                                        CurrentSchemaInfo.ConditionMeasureName =
                                            model.SelectedMeasureForCondition.UniqueColumnName;
                                        CurrentSchemaInfo.ConditionSummaryType = model.SelectedSummaryForCondition;
                                        // The condition text chosen in the dialog is turned back
                                        // into the measure condition value through the main view
                                        // model.
                                        CurrentSchemaInfo.MeasureConditions =
                                            _mainWindow.ViewModel.GetMeasureCondition(model.SelectedCondition);
                                        // Values always ends up with two entries. A null
                                        // SecondValue converts to 0, so single-value conditions
                                        // store 0 as the second value.
                                        CurrentSchemaInfo.Values.Clear();
                                        CurrentSchemaInfo.Values.Add(Convert.ToDouble(model.SelectedValue, CultureInfo.InvariantCulture));
                                        CurrentSchemaInfo.Values.Add(Convert.ToDouble(model.SecondValue, CultureInfo.InvariantCulture));
                                        // An existing top-N entry with the same unique column name
                                        // is replaced, so the list keeps one entry per column,
                                        // with the updated one moved to the end.
                                        if (report.TopNFilterElements.Any(i => i.UniqueColumnName == CurrentSchemaInfo.UniqueColumnName))
                                        {
                                            report.TopNFilterElements.Remove(report.TopNFilterElements.First(i => i.UniqueColumnName == CurrentSchemaInfo.UniqueColumnName));
                                            report.TopNFilterElements.Add(CurrentSchemaInfo);
                                        }
                                        else
                                            report.TopNFilterElements.Add(CurrentSchemaInfo);
                                        // A "Top" sorting order gives TopN sorting, and any other
                                        // order gives BottomN. SortType changes only when the top
                                        // filter is on.
                                        if (model.IsTopFilter)
                                            SortType = CurrentSchemaInfo.SortingOrder == "Top"
                                                ? BarChartSortType.TopN
                                                : BarChartSortType.BottomN;
                                    }
                                    // The designer notification drives the rebind with the new
                                    // filter in place of binding dataTable here.
                                    if (_mainWindow.DashboardDesigner != null)
                                        _mainWindow.DashboardDesigner.NotifyActiveColumnChanged(DataEngine,
                                            CurrentDashboardReport, null);
                                }
                                else
                                {
                                    //Hide the message after from cancel
                                    ColumnWithHighData = string.Empty;
                                    SeriesWithHighData = string.Empty;
                                    // Clearing the remembered pair lets the caption comparison
                                    // pass again for these columns. The original table is then
                                    // bound as in the normal path.
                                    ItemsSource = dataTable;
                                    IsDataDesign = true;
                                    Refresh();
                                    IsDataDesign = false;
                                }
                                // The dialog's button is disabled after every outcome of the
                                // handler.
                                var filterBoxViewModel = obj as ViewModel.FilterBoxViewModel;
                                if (filterBoxViewModel != null)
                                    filterBoxViewModel.EnableButton = false;
                            };

                            // ShowDialog blocks until the dialog closes. The return below skips
                            // the normal binding because the handler has already bound the data or
                            // notified the designer.
                            filterbox.ShowDialog();

                            return;
                        }
                    }
                    else
                    {
                        IgnoreDataWeightAge = true;
                    }
                }

            }
            // IsDataDesign is true only while Refresh runs and is reset right after it.
            ItemsSource = dataTable;
            IsDataDesign = true;
            Refresh();
            IsDataDesign = false;
        }
        /// <summary>
        /// For each row element that is a filter without a top measure, and only when plot-axis
        /// measures exist, sets a default top-5 include filter. It selects all values and ranks by
        /// the first measure with that measure's summary type. Elements that already name a top
        /// measure are left unchanged.
        /// </summary>
        protected static void ApplyDefaultTopForAccumulationChart(RelationalReport report)
        {
            var measures = report.ColumnElements.FindAll(i => i.AxisType == AxisType.PlotAxis);
            foreach (var element in report.RowElements)
            {
                // An empty TopMeasureName is the sign that no top-N was configured, so configured
                // filters are never overwritten.
                if (measures.Count > 0 && string.IsNullOrEmpty(element.TopMeasureName) && element.IsFilter)
                {
                    //Bug 402228: Others (In Help we described cannot select all a limit it to 30000) doesn't displays in AccumulationChart's when drill a hierarchy of elements
                    element.IsFilter = true;
                    element.IsSelectAllForAllowFilter = true;
                    element.IsInclude = true;
                    element.SortingOrder = "Top";
                    element.IsTop = true;
                    element.TopMeasureName = measures[0].UniqueColumnName;
                    element.TopNSummaryType = measures[0].SummaryType;
                    // Five is the default number of top members kept.
                    element.TopCount = 5;
                }
            }
        }
        #endregion

        #region Private Method
        /// <summary>
        /// 1 getting the records from main source 2 applying the tablecolumn comparer 3 apply sorting and get top 2 item based on top filter 4 apply the top n filter
        /// 5 apply the summary again 6 datatable generated
        /// Getting the second level of drilled table value
        /// </summary>
        /// <param name="selectedValues"></param>
        private void GetSecondLevelDrillChart(List<string> selectedValues)
        {
            //Getting all items in the report
            var drilledTable = new DataTable();
            // The report to drill is found by the chart's Tag converted to text.
            var drilledReport =
                   CurrentDashboardReport.Reports.FindReportByName(Convert.ToString(Tag, CultureInfo.InvariantCulture));
            var configModel = GetChartProperties((selectedValues != null ? selectedValues.Count : 0), false);
            // Clicks stay active until the last level. For example, with three row elements, one
            // selected value gives 2 ≠ 1 and "onclick", and two selected values give "click". This
            // line reads selectedValues.Count directly, so selectedValues must not be null.
            configModel.PointRegionClick = drilledReport.RowElements.Count - 1 != selectedValues.Count ? "onclick" : "click";
            var summaryEngine = new SummaryEngine();
            summaryEngine.SchemaInfoCollection.Clear();
            //getting all clumn and calculation
            summaryEngine.SchemaInfoCollection.AddRange(drilledReport.ColumnElements);
            summaryEngine.SchemaInfoCollection.AddRange(drilledReport.Calculations);
            // The inclusive bound adds every drilled level plus the next one. For example, two
            // selected values add rows 0, 1 and 2, which requires more row elements than selected
            // values.
            for (int i = 0; i <= selectedValues.Count; i++)
            {
                summaryEngine.SchemaInfoCollection.Add(drilledReport.RowElements[i]);
            }

            var applySummary = new SummaryEngine();
            applySummary.SchemaInfoCollection.Clear();
            // The clone's row list is reduced to the next drill level alone, and proportion charts
            // then get the default top filter applied to it.
            var cloneReport = drilledReport.Clone() as RelationalReport;
            // Bug 278434: While Drill down for a column to view the data as chart , Input string is not in correct format 
            // error displayed. So we have removed left over all row elements and adding the only selected one here
            //cloneReport is modified to apply the default value for accumulation chart
            cloneReport.RowElements.Clear();
            cloneReport.RowElements.Add(drilledReport.RowElements[selectedValues.Count]);
            var series = this as DashboardEjProportionChart;
            if (series != null)
                ApplyDefaultTopForAccumulationChart(cloneReport);
            // This second summary set holds the columns, the calculations and only the next drill
            // level.
            applySummary.SchemaInfoCollection.AddRange(drilledReport.ColumnElements);
            applySummary.SchemaInfoCollection.AddRange(drilledReport.Calculations);
            applySummary.SchemaInfoCollection.Add(drilledReport.RowElements[selectedValues.Count]);
            // Data is fetched from the main source using the full set of levels and the inner
            // drill filter built from the selected values. The arguments 1 and 200 are passed
            // through as given.
            drilledTable = DataEngine.GetDataFromMainSource(drilledReport, summaryEngine.SchemaInfoCollection, GetServerModeInnerDrillTable(selectedValues, drilledReport), 1, 200);
            drilledTable.Locale=CultureInfo.InvariantCulture;
            // The columns of the levels already drilled are removed, leaving the next-level column
            // and the measures. For example, two selected values remove the columns of rows 0 and
            // 1.
            for (int i = 0; i < selectedValues.Count; i++)
            {
                drilledTable.Columns.Remove(drilledReport.RowElements[i].UniqueColumnName);
            }
            //Apply Sort table
            drilledTable = GetSortingMeasureChartTable(drilledTable);
            // The locale is set again because the sorting call returns the table that is used from
            // here on.
            drilledTable.Locale=CultureInfo.InvariantCulture;
            var accmChart = this as DashboardEjProportionChart;
            // Proportion charts are rendered through the accumulation inner drill, and all other
            // charts through the basic one. Both receive the same report, table, configuration and
            // selected values.
            if (accmChart != null)
            {
                                               
                GetInnerDrillForAccumulationChart(drilledReport,drilledTable, configModel, selectedValues);
            }
            else
            {
                GetInnerDrillForBasicChart(drilledReport, drilledTable, configModel, selectedValues);
            }
        }
        #endregion

    }
}
