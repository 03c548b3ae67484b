/*
 * Rebuilds an actual-versus-target card whenever the data engine's active columns change. It first
 * decides whether the event belongs to this card's report, then updates flags, the header text and
 * the remembered previous selection, and finally passes the table to DataBind. Fields ending in
 * Old hold the previous actual and target columns and summary types, so a later change can clear
 * IsUserSet and the custom header. The isInitiaLoad flag holds back those resets until the first
 * full bind has run. GenerateHeaderText builds the default title from the first column and row
 * elements, using GetAggregationText for the prefixes, while GetMeasure applies a one-character
 * arithmetic operator to two doubles.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Report;
using Newtonsoft.Json.Linq;
using Syncfusion.Dashboard.Base.Serialization;
using DashboardApplication.Html.ModelClasses;
using DashboardApplication.Html;
using DashboardApplication.Views;

namespace DashboardApplication.Modules.Controls
{
    public partial class DashboardEjCard : DashboardDataControl
    {
        public override void DataEngineActiveColumnsChanged(object sender, EngineChangedEventArgs args)
        {
            // CardList is replaced before any early return, so an ignored event still leaves the
            // card with an empty list.
            CardList = new List<EjCardProperties>();
            var parentReport = sender as DashboardReport;

            // The enclosing designer tile shows the restricted-records notice only while
            // args.IsFiltered is true.
            var _tile = DashboardApplication.DesignLayout.ResizingAdorner.FindParent<ControlDesigner>(this);
            //for filtered data
            if (_tile != null)
            {
                _tile.WidgetDataRestrictionInfo = args.IsFiltered ? Visibility.Visible : Visibility.Collapsed;
                _tile.WidgetDataRestrictionInfoText = Localization.ResourceWrapper.WidgetsDataRestrictedRecordsAlert;//For LocalizationResource
            }
            /// To bind the data for card control even at blended queryData
            List<string> dependentDataSources = new List<string>();
            if (DataEngine != null)
            {
                // Item1 of the returned tuple holds the names of the data sources blended with the
                // active report; the list stays empty when there is no DataEngine.
                dependentDataSources = DataConnection.ViewModel.DataDesignViewModel.GetBlendingDataSourcesAndSchemas(parentReport.ActiveReport).Item1;
            }
            // The event is skipped when the card has no Tag, when blended sources exist but do not
            // include the active report's data source, or when the Tag names a different report.
            if (args != null && parentReport != null && ((this.Tag == null || dependentDataSources.Count > 0 && !dependentDataSources.Contains(parentReport.ActiveReport.DataSourceName)
                || (this.Tag != null && parentReport.ActiveReport.ReportName != this.Tag.ToString()))))
                return;

            base.DataEngineActiveColumnsChanged(sender, args);

            if (parentReport.ActiveReport != null && (DataEngine != null))
            {
                #region Parameters
                ShowWidgetInfo = false;
                isDefaultCard = false;
                // When a field is dropped without new schema info, the previous schema is kept;
                // otherwise the added schema info replaces it.
                _currentSchemaInfo = args.DroppedFieldSource != null && args.AddedSchemaInfo == null ? _currentSchemaInfo : args.AddedSchemaInfo;
                IgnoreDataWaitAge = false;
                // Only the clone is edited below, while the stored report is still used for
                // IsControlConfigured and IsAdditional and is the one handed to DataBind.
                RelationalReport reportClone = parentReport?.Reports[this.Tag.ToString()].Clone() as RelationalReport;
                RelationalReport report = parentReport?.Reports[this.Tag.ToString()];

                if (reportClone != null)
                {
                    // Removing the first indicator or text column leaves the measure columns in
                    // the clone, so element [0] of the columns and rows can be read as actual and
                    // target.
                    reportClone.ColumnElements?.Remove(reportClone.ColumnElements?.FirstOrDefault(i => i.AxisType == AxisType.IndicatorColumn || i.AxisType == AxisType.TextColumn));
                    IsControlConfigured = (report.ColumnElements.Count > 0 || report.RowElements.Count > 0 || report.Calculations.Count > 0);
                    ShowContainerHeader = reportClone.Calculations.Count > 0;

                    // Actual comes from the first column element and target from the first row
                    // element; a missing side gives a null column and summary type 0.
                    _actualColumn = reportClone.ColumnElements.Count > 0 ? reportClone.ColumnElements[0].UniqueColumnName : null;
                    _targetColumn = reportClone.RowElements.Count > 0 ? reportClone.RowElements[0].UniqueColumnName : null;
                    _actualSummaryType = reportClone.ColumnElements.Count > 0 ? reportClone.ColumnElements[0].SummaryType : 0;
                    _targetSummaryType = reportClone.RowElements.Count > 0 ? reportClone.RowElements[0].SummaryType : 0;
                    IsAdditional = report.ColumnElements.Count > 0 && report.ColumnElements.Any(i => i.AxisType == AxisType.TextColumn);

                    #endregion

                    #region Date annotation not restricted

                    // A change to either column or either summary type since the last bind clears
                    // IsUserSet, but never while isInitiaLoad is still true.
                    if ((_actualColumn != _actualColumnOld || _targetColumn != _targetColumnOld ||
                         _actualSummaryType != _actualOldSummaryType || _targetSummaryType != _targetOldSummaryType))
                    {
                        if (!isInitiaLoad)
                            this.IsUserSet = false;
                    }

                    #endregion

                    #region  WidgetsDlg inco check

                    if ((_actualColumn != _actualColumnOld || _targetColumn != _targetColumnOld ||
                         _actualSummaryType != _actualOldSummaryType || _targetSummaryType != _targetOldSummaryType))
                    {
                        // A changed selection hides a custom header only if the user had edited it
                        // and this is not the initial load.
                        if (!isInitiaLoad && isCustomHeaderTextChanged)
                            CustomHeaderVisibility = false;
                    }

                    if (reportClone.ColumnElements.Count == 0 && reportClone.RowElements.Count == 0)
                        CustomHeaderVisibility = false;
                    #endregion

                    #region Whole Widget Inco Handling
                    // A custom header comes back only when both it and the previous header exist
                    // and at least one actual or target field is still bound.
                    if (this.CustomHeaderText != null && this._HeadertextOld !=null)
                    {
                        if (reportClone.ColumnElements.Count > 0 || reportClone.RowElements.Count > 0)
                        {
                            if (isCustomHeaderTextChanged)
                            {
                                CustomHeaderVisibility = true;
                                HeaderText = CustomHeaderText;
                            }
                        }
                    }
                    #endregion

                    HasSeriesField = (reportClone.Calculations.Count > 0 && (reportClone.ColumnElements.Count > 0 || reportClone.RowElements.Count > 0));
                    // Saving the current values here is what the comparisons above check against
                    // on the next event.
                    _actualColumnOld = _actualColumn;
                    _targetColumnOld = _targetColumn;
                    _actualOldSummaryType = _actualSummaryType;
                    _targetOldSummaryType = _targetSummaryType;

                    // Indicator-only mode needs both an actual and a target column.
                    if ((string.IsNullOrEmpty(_targetColumn) || string.IsNullOrEmpty(_actualColumn)))
                        ShowIndicatorOnly = false;

                    if (reportClone.Calculations.Count == 0)
                        IsMasterFilter = false;

                    #region Dser and Rph doesn't contain date aggregations
                    DataTable itemSource = args.ItemsSource as DataTable;
                    // Custom date formatting is decided from the first calculation only, and then
                    // applied to the whole table.
                    if (reportClone.Calculations.Count > 0 && reportClone.Calculations[0].IsCustomDateApplied)
                        itemSource = RelationalEngine.AdvancedCustomDateFormatValues(itemSource, reportClone.Calculations);
                    #endregion

                    // For example, a Sum column captioned Sales and an Avg row captioned Target
                    // give the header "Sum of Sales vs Avg. Target".
                    if (!(CustomHeaderVisibility) && reportClone != null)
                        HeaderText = GenerateHeaderText(reportClone);
                    // Storing the header makes _HeadertextOld non-null, so the custom-header check
                    // can run on the next event.
                    _HeadertextOld = HeaderText;
                    DataBind(itemSource, report);
                    isInitiaLoad = false;
                }
                else
                    ResetInitialSelectionFilter(null, null);
            }
            else
                ResetInitialSelectionFilter(null, null);
        }

        /// <summary>
        /// Builds "prefix + caption" for actual, target, or both joined by " vs ", and falls back
        /// to "Actual vs Target" when nothing is bound. Elements that are aggregations always get
        /// the prefix "AGG of ".
        /// </summary>
        private string GenerateHeaderText(RelationalReport report)
        {
            string HeaderText = string.Empty;
            if (report.ColumnElements.Count > 0 && report.RowElements.Count > 0)
            {
                HeaderText = ((report.ColumnElements[0].IsAggregation) ? "AGG of " : GetAggregationText(report.ColumnElements[0].SummaryType)) +
                    report.ColumnElements[0].Caption + " vs " + ((report.RowElements[0].IsAggregation) ? "AGG of " : GetAggregationText(report.RowElements[0].SummaryType)) + report.RowElements[0].Caption;
            }
            else if (report.ColumnElements.Count > 0)
                HeaderText = ((report.ColumnElements[0].IsAggregation) ? "AGG of " : GetAggregationText(report.ColumnElements[0].SummaryType)) +
                   report.ColumnElements[0].Caption;
            else if (report.RowElements.Count > 0)
                HeaderText = ((report.RowElements[0].IsAggregation) ? "AGG of " : GetAggregationText(report.RowElements[0].SummaryType)) + report.RowElements[0].Caption;
            else if (report.ColumnElements.Count == 0 && report.RowElements.Count == 0)
                HeaderText = "Actual vs Target";
            return HeaderText;
        }

        /// <summary>
        /// Returns an empty prefix for OLAP connections and for summary types not listed here, so
        /// those captions appear without a prefix.
        /// </summary>
        private string GetAggregationText(SummaryType summaryType)
        {
            string SummaryText = string.Empty;
            if (DataEngine.ConnectionType != Syncfusion.Dashboard.Base.Data.ConnectionProviderType.OLAP)
            {
                switch (summaryType)
                {
                    case SummaryType.Sum:
                        SummaryText = "Sum of ";
                        break;
                    case SummaryType.StdDev:
                        SummaryText = "Std.dev. of ";
                        break;
                    case SummaryType.Count:
                        SummaryText = "Count of ";
                        break;
                    case SummaryType.Avg:
                        // Some prefixes, such as this one, Max., Min. and Wgt.Avg., have no "of"
                        // and are placed directly before the caption.
                        SummaryText = "Avg. ";
                        break;
                    case SummaryType.Max:
                        SummaryText = "Max. ";
                        break;
                    case SummaryType.Min:
                        SummaryText = "Min. ";
                        break;
                    case SummaryType.Variation:
                        SummaryText = "Variation of ";
                        break;
                    case SummaryType.DistinctCount:
                        SummaryText = "Distinct Count of ";
                        break;
                    case SummaryType.WeightedAvg:
                        SummaryText = "Wgt.Avg. ";
                        break;
                    default:
                        break;
                }
            }
            return SummaryText;
        }

        /// <summary>
        /// Applies the operator to actual and number, for example actual 10, number 4 and "%" give
        /// 2. Division by zero follows double rules and yields infinity or NaN instead of throwing.
        /// </summary>
        private static double GetMeasure(double actual, double number, string arithmetics)
        {
            switch (arithmetics.ToString())
            {
                case "+":
                    actual = actual + number;
                    return actual;
                case "-":
                    actual = actual - number;
                    return actual;
                case "*":
                    actual = actual * number;
                    return actual;
                case "/":
                    actual = actual / number;
                    return actual;
                case "%":
                    actual = actual % number;
                    return actual;
            }
            // Any operator other than the five listed returns actual unchanged.
            return actual;
        }
    }
}
