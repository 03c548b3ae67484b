/*
 * Turns a query result table and the report's field layout into the card visualization's state,
 * then redraws it. DataBind first resets the main format fields. It then copies format,
 * abbreviation unit, culture, decimals, prefix, suffix, separators and negative-value style into
 * the card's members. These come from the value field, or from the row fields when there are no
 * column fields, and from the Additional field. Next it may fetch sparkline data, and builds
 * either one card or one card per row of the first calculation field. A large result can instead
 * raise an alert and a FilterBox dialog that writes a Top N filter back into the report and ends
 * the bind early; otherwise it stores the table, sets the configured, target and sparkline flags,
 * and calls Refresh.
 */
namespace DashboardApplication.Modules.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Report;
    using Syncfusion.Dashboard.Json.Base;
    using System.Data;
    using Newtonsoft.Json.Linq;
    using DashboardApplication.Html.ModelClasses;
    using Newtonsoft.Json;
    using Syncfusion.Dashboard.Base;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Base.Filter;
    using Syncfusion.Dashboard.Base.Serialization;
    using DashboardApplication.CustomControls;
    using DashboardApplication.Views.UserControls;

    using DashboardApplication.ViewModel;
    using DashboardApplication.Localization;
    using DashboardApplication.DataConnection.ViewModel;

    /// <summary>
    /// The class for Card visualization specific to EJ controls
    /// </summary>
    public partial class DashboardEjCard : DashboardDataControl
    {       
        /// <summary>
        /// Databind for control for the given table as iteSource.
        /// </summary>
        /// <param name="itemSource">Source Table.</param>
        /// <param name="report">dashboard report object.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        private void DataBind(DataTable itemSource, RelationalReport report)
        {                      
            // The main format state is reset on every bind so that settings from a previous
            // binding do not carry over when the new layout has no value field. The ForAdditional
            // fields are not reset here, so they keep their earlier values unless an Additional
            // field assigns them below.
            _negativeValueFormatting = string.Empty;
            _prefix = string.Empty;
            _suffix = string.Empty;
            this.groupSeparator = new Separators();
            this.decimalSeparator = new Separators();
            // These defaults stand whenever no field below overrides them, for example a layout
            // with only a breakdown field.
            this.Format = "number";
            this.AbbreviationType = "auto";
            // A null source becomes an empty table, so later code can read Rows.Count without a
            // null check; an empty table yields no per-row cards.
            if (itemSource == null) 
            {
                itemSource = new DataTable();
            }

            // Without a data engine or a current report nothing can be formatted or queried, so
            // the else branch at the end only clears the initial selection filter.
            if (this.DataEngine != null && this.CurrentDashboardReport != null)
            {
                // The UI culture is read once and decides whether the Indian unit set (lakhs,
                // crores) is offered in the unit switches below.
                var  culture = CultureInfo.CurrentCulture;
                // The bound table is recorded on the report; the FilterBox dialog later reads it
                // back as its Table.
                report.ActiveControlTable = itemSource;
                // This empty table is only a placeholder, because FinalizedDt is replaced by
                // itemSource once the cards are built.
                this.FinalizedDt = new DataTable();
                // When several value fields exist, each one overwrites the same card fields, so
                // the last value field in ColumnElements decides the main number's format. The
                // "ForAdditional" fields are set from the Additional value field.
                foreach (SchemaInfo info in report.ColumnElements)
                {
                    // Only the value field sets the main card's format; other column axes such as
                    // the sparkline field are skipped by both branches.
                    if (info.AxisType == AxisType.FactorValue)
                    {
                            // A Format value outside Fixed, Numeric, Currency and Percent leaves
                            // the previous or default "number" format in place.
                            if (info.Format == DataValueFormat.Fixed || info.Format == DataValueFormat.Numeric)
                            {
                                this.Format = "number";
                            }
                            else if (info.Format == DataValueFormat.Currency)
                            {
                                this.Format = "currency";
                            }
                            else if (info.Format == DataValueFormat.Percent)
                            {
                                this.Format = "percentage";
                            }
                            // A missing format object is created on the report's own field, so the
                            // report is changed by this read; the defaults of MeasureFormat then
                            // feed every setting below.
                            if (info.FormatProperties == null)
                            {
                                info.FormatProperties = new MeasureFormat();
                            }

                            // Only en-IN maps Lakhs and Crores. Under any other culture those
                            // units fall to the default case. For example, a Lakhs unit under
                            // en-US gives "auto", but DecimalPoints stays unchanged because only
                            // the Auto case forces it.
                            if (culture.Name == "en-IN")
                            {
                                switch (info.FormatProperties.Unit)
                                {
                                    case NumberFormat.Auto:
                                        this.AbbreviationType = "auto";
                                        // Auto abbreviation writes 2 into the field's stored
                                        // DecimalPoints, so the report keeps this value after
                                        // binding and NumberOfDecimals below becomes "2".
                                        info.FormatProperties.DecimalPoints = 2;
                                        break;
                                    case NumberFormat.Ones:
                                        this.AbbreviationType = "ones";
                                        break;
                                    case NumberFormat.Thousands:
                                        this.AbbreviationType = "thousands";
                                        break;
                                    case NumberFormat.Lakhs:
                                        this.AbbreviationType = "lakhs";
                                        break;
                                    case NumberFormat.Millions:
                                        this.AbbreviationType = "millions";
                                        break;
                                    case NumberFormat.Crores:
                                        this.AbbreviationType = "crores";
                                        break;
                                    case NumberFormat.Billions:
                                        this.AbbreviationType = "billions";
                                        break;
                                    default:
                                        this.AbbreviationType = "auto";
                                        break;
                                }
                            }
                            else
                            {
                                switch (info.FormatProperties.Unit)
                                {
                                    case NumberFormat.Auto:
                                        this.AbbreviationType = "auto";
                                        info.FormatProperties.DecimalPoints = 2;
                                        break;
                                    case NumberFormat.Ones:
                                        this.AbbreviationType = "ones";
                                        break;
                                    case NumberFormat.Thousands:
                                        this.AbbreviationType = "thousands";
                                        break;
                                    case NumberFormat.Millions:
                                        this.AbbreviationType = "millions";
                                        break;
                                    case NumberFormat.Billions:
                                        this.AbbreviationType = "billions";
                                        break;
                                    default:
                                        this.AbbreviationType = "auto";
                                        break;
                                }
                            }

                        // The format's stored culture is used only for Fixed and Currency; Numeric
                        // and Percent follow the UI culture's name.
                        if (info.FormatProperties.FormatType == DataValueFormat.Fixed || info.FormatProperties.FormatType == DataValueFormat.Currency)
                        {
                            Culture = info.FormatProperties.Culture;
                        }
                        else 
                        {
                            Culture = CultureInfo.CurrentCulture.Name;
                        }
                         // Decimals are passed on as an invariant string, so 2 becomes "2"
                         // regardless of the UI culture's digits.
                         NumberOfDecimals = info.FormatProperties.DecimalPoints.ToString(CultureInfo.InvariantCulture);
                        _suffix = info.FormatProperties.Suffix;
                        _prefix = info.FormatProperties.Prefix;
                        decimalSeparator = info.FormatProperties.DecimalSeparator;
                        groupSeparator = info.FormatProperties.GroupSeparator;
                        // The negative-value style is passed on as the enum member's name,
                        // lower-cased with the invariant culture so the result does not depend on
                        // the UI culture.
                        _negativeValueFormatting = info.FormatProperties.NegativeValueFormat.ToString().ToLower(CultureInfo.InvariantCulture);
                    }
                    else if (info.AxisType == AxisType.AdditionalAxis)
                    {
                        // The Additional value field feeds the separate
                        // "ForAdditional" settings. This branch does not assign decimal or group
                        // separators.
                        if (info.Format == DataValueFormat.Fixed || info.Format == DataValueFormat.Numeric)
                        {
                            // As with the value field, an unlisted Format leaves
                            // FormatForAdditional at whatever it held before.
                            this.FormatForAdditional = "number";
                        }
                        else if (info.Format == DataValueFormat.Currency)
                        {
                            this.FormatForAdditional = "currency";
                        }
                        else if (info.Format == DataValueFormat.Percent)
                        {
                            this.FormatForAdditional = "percentage";
                        }
                        // The Additional field gets the same lazy MeasureFormat creation, which
                        // also writes into the report's field.
                        if (info.FormatProperties == null)
                        {
                            info.FormatProperties = new MeasureFormat();
                        }

                        // Unit mapping mirrors the value field: Lakhs and Crores are recognised
                        // only under en-IN, and any other unmatched unit gives "auto".
                        if (culture.Name == "en-IN")
                        {
                            switch (info.FormatProperties.Unit)
                            {
                                case NumberFormat.Auto:
                                    this.AbbreviationTypeForAdditional = "auto";
                                    // Auto again writes 2 into the stored DecimalPoints, so
                                    // NumberOfDecimalsForAdditional below becomes "2".
                                    info.FormatProperties.DecimalPoints = 2;
                                    break;
                                case NumberFormat.Ones:
                                    this.AbbreviationTypeForAdditional = "ones";
                                    break;
                                case NumberFormat.Thousands:
                                    this.AbbreviationTypeForAdditional = "thousands";
                                    break;
                                case NumberFormat.Lakhs:
                                    this.AbbreviationTypeForAdditional = "lakhs";
                                    break;
                                case NumberFormat.Millions:
                                    this.AbbreviationTypeForAdditional = "millions";
                                    break;
                                case NumberFormat.Crores:
                                    this.AbbreviationTypeForAdditional = "crores";
                                    break;
                                case NumberFormat.Billions:
                                    this.AbbreviationTypeForAdditional = "billions";
                                    break;
                                default:
                                    this.AbbreviationTypeForAdditional = "auto";
                                    break;
                            }
                        }
                        else
                        {
                            switch (info.FormatProperties.Unit)
                            {
                                case NumberFormat.Auto:
                                    this.AbbreviationTypeForAdditional = "auto";
                                    info.FormatProperties.DecimalPoints = 2;
                                    break;
                                case NumberFormat.Ones:
                                    this.AbbreviationTypeForAdditional = "ones";
                                    break;
                                case NumberFormat.Thousands:
                                    this.AbbreviationTypeForAdditional = "thousands";
                                    break;
                                case NumberFormat.Millions:
                                    this.AbbreviationTypeForAdditional = "millions";
                                    break;
                                case NumberFormat.Billions:
                                    this.AbbreviationTypeForAdditional = "billions";
                                    break;
                                default:
                                    this.AbbreviationTypeForAdditional = "auto";
                                    break;
                            }
                        }

                        // Culture choice matches the value field: stored culture for Fixed and
                        // Currency, UI culture name otherwise.
                        if (info.FormatProperties.FormatType == DataValueFormat.Fixed || info.FormatProperties.FormatType == DataValueFormat.Currency)
                        {
                            CultureForAdditional = info.FormatProperties.Culture;
                        }
                        else
                        {
                            CultureForAdditional = CultureInfo.CurrentCulture.Name;
                        }
                        NumberOfDecimalsForAdditional = info.FormatProperties.DecimalPoints.ToString(CultureInfo.InvariantCulture);
                        _suffixForAdditional = info.FormatProperties.Suffix;
                        _prefixForAdditional = info.FormatProperties.Prefix;
                        _negativeValueFormattingForAdditional = info.FormatProperties.NegativeValueFormat.ToString().ToLower(CultureInfo.InvariantCulture);
                    }
                }
                // With no column fields, the row fields format the main number. Each row field
                // overwrites the same members, so the last one in RowElements wins.
                if (report.ColumnElements.Count == 0 && report.RowElements.Count > 0)
                {
                    foreach (SchemaInfo info in report.RowElements)
                    {
                        // The same format mapping as for the value field; an unlisted format keeps
                        // the current value.
                        if (info.Format == DataValueFormat.Fixed || info.Format == DataValueFormat.Numeric)
                        {
                            this.Format = "number";
                        }
                        else if (info.Format == DataValueFormat.Currency)
                        {
                            this.Format = "currency";
                        }
                        else if (info.Format == DataValueFormat.Percent)
                        {
                            this.Format = "percentage";
                        }
                        // The row field's format object is created on demand on the report
                        // element, as for column fields.
                        if (info.FormatProperties == null)
                        {
                            info.FormatProperties = new MeasureFormat();
                        }

                        // The same en-IN unit split applies to row fields, including the forced
                        // two decimals for Auto.
                        if (culture.Name == "en-IN")
                        {
                            switch (info.FormatProperties.Unit)
                            {
                                case NumberFormat.Auto:
                                    this.AbbreviationType = "auto";
                                    info.FormatProperties.DecimalPoints = 2;
                                    break;
                                case NumberFormat.Ones:
                                    this.AbbreviationType = "ones";
                                    break;
                                case NumberFormat.Thousands:
                                    this.AbbreviationType = "thousands";
                                    break;
                                case NumberFormat.Lakhs:
                                    this.AbbreviationType = "lakhs";
                                    break;
                                case NumberFormat.Millions:
                                    this.AbbreviationType = "millions";
                                    break;
                                case NumberFormat.Crores:
                                    this.AbbreviationType = "crores";
                                    break;
                                case NumberFormat.Billions:
                                    this.AbbreviationType = "billions";
                                    break;
                                default:
                                    this.AbbreviationType = "auto";
                                    break;
                            }
                        }
                        else
                        {
                            switch (info.FormatProperties.Unit)
                            {
                                case NumberFormat.Auto:
                                    this.AbbreviationType = "auto";
                                    info.FormatProperties.DecimalPoints = 2;
                                    break;
                                case NumberFormat.Ones:
                                    this.AbbreviationType = "ones";
                                    break;
                                case NumberFormat.Thousands:
                                    this.AbbreviationType = "thousands";
                                    break;
                                case NumberFormat.Millions:
                                    this.AbbreviationType = "millions";
                                    break;
                                case NumberFormat.Billions:
                                    this.AbbreviationType = "billions";
                                    break;
                                default:
                                    this.AbbreviationType = "auto";
                                    break;
                            }
                        }

                        // Unlike the value-field branch, only Currency takes the stored culture
                        // here; Fixed falls to the UI culture name.
                        if (info.FormatProperties.FormatType == DataValueFormat.Currency)
                        {
                            Culture = info.FormatProperties.Culture;
                        }
                        else
                        {
                            Culture = CultureInfo.CurrentCulture.Name;
                        }
                                // Decimals, suffix and prefix are taken from the row field,
                                // overwriting what an earlier row field set.
                                NumberOfDecimals = info.FormatProperties.DecimalPoints.ToString(CultureInfo.InvariantCulture);
                                _suffix = info.FormatProperties.Suffix;
                                _prefix = info.FormatProperties.Prefix;

                        // Separators and negative-value style come from the same row field, so all
                        // format members describe one field.
                        decimalSeparator = info.FormatProperties.DecimalSeparator;
                        groupSeparator = info.FormatProperties.GroupSeparator;
                        _negativeValueFormatting = info.FormatProperties.NegativeValueFormat.ToString().ToLower(CultureInfo.InvariantCulture);
                    }
                }

                // Card state is rebuilt from scratch each bind; schemaDataTable stays null unless
                // the sparkline query below runs.
                this.IsMultipleCard = false;
                this.CardList = new List<EjCardProperties>();
                DataTable schemaDataTable = null;
                // Schema data is fetched only when the value and sparkline fields both exist.
                // This is the same condition that sets HasSparkline below.
                if (report.ColumnElements.Any(i => i.AxisType == AxisType.FactorValue))
                {
                // Both checks must pass: a value field alone, or a sparkline field alone, leaves
                // schemaDataTable null.
                if (report.ColumnElements.Any(i => i.AxisType == AxisType.SparklineTooltip))
                {
                    var deepCloned = new List<SchemaInfo>();
                    // The value field is cloned and sorted descending so the report's own elements
                    // keep their sort. FirstOrDefault cannot return null here because the outer
                    // check guarantees a value field.
                    SchemaInfo sortField = report.ColumnElements.Where(i => i.AxisType == AxisType.FactorValue).Select(i => i.Clone() as SchemaInfo).FirstOrDefault();
                    // The descending sort is set on the clone only, so the report's value field
                    // keeps its own sort direction.
                    sortField.SortDirection = Syncfusion.Dashboard.Base.Data.SortDirection.Descending;
                    deepCloned.Add(sortField);
                    // The sparkline field is cloned, so the engine groups the value by it
                    // for the sparkline query (one row a point).
                    SchemaInfo deepcloneValue = report.ColumnElements.FirstOrDefault(i => i.AxisType == AxisType.SparklineTooltip).Clone() as SchemaInfo;
                    // The clone is retyped to a Values axis so the query treats it as a grouping
                    // field; the report's sparkline field keeps its SparklineTooltip axis.
                    deepcloneValue.AxisType = AxisType.Values;
                    deepCloned.Add(deepcloneValue);
                    // When breakdown fields exist, only the first calculation joins the query's
                    // field list, the same field the cards are split by below.
                    if (report.Calculations.Count > 0)
                    {
                        deepCloned.Add(report.Calculations[0]);
                    }

                    // The query runs with the report plus this cloned field list rather than the
                    // report's own elements, and the resulting table is handed to every
                    // GetSingleCard call.
                    schemaDataTable = this.DataEngine?.GetDataFromMainSource(report, deepCloned);
                    }
                }
                // With no breakdown field the whole result forms one card, built with a null row
                // and empty text, and the initial selection filter is reset with no card values.
                if (report.Calculations.Count == 0)
                {
                    this.CardList.Add(this.GetSingleCard(itemSource, report, null, false,string.Empty,string.Empty, schemaDataTable));
                    this.ResetInitialSelectionFilter(report, null);
                }
                else
                {
                    // The large-data prompt runs only when all of these hold: there are column
                    // fields, the row count exceeds ThresholdValue, the user has not yet chosen to
                    // continue, and the field tracked in _currentSchemaInfo is one of the report's
                    // calculations.
                    if (report.ColumnElements.Count > 0 && itemSource.Rows.Count > ThresholdValue && !IgnoreDataWaitAge && _currentSchemaInfo != null && report.Calculations.Any(i => i.UniqueColumnName == _currentSchemaInfo.UniqueColumnName))                      
                    {
                        // _columnWithHighData holds the caption of the breakdown field last
                        // prompted for. The prompt shows only when the first calculation's caption
                        // differs from it; otherwise the else branch below lets the bind go on.
                        var cal = _columnWithHighData;
                        var chr = report.Calculations.Count > 0 ? report.Calculations[0].Caption : "";
                        if (cal != chr)
                        {
                            // The caption is stored before the dialog, so a repeat bind on the
                            // same breakdown field skips the prompt and takes the else branch.
                            _columnWithHighData = chr;
                        string messageBoxText = ResourceWrapper.DashboardControlsAlertMessageEjCardDataHighText + Environment.NewLine +
                                                    ResourceWrapper.DashboardControlsAlertMessageClickYesToFilter + Environment.NewLine +
                                                    ResourceWrapper.DashboardControlsAlertMessageClickNoToContinue;
                        if (!IgnoreAlert)
                        {
                            // IgnoreAlert is set before the dialog opens, so any bind that runs
                            // while it is still set skips showing another alert. In this method it
                            // is cleared only in the matching-caption branch.
                            IgnoreAlert = true;
                            var result = AlertBox.Show(messageBoxText, MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.None, MessageBoxOptions.None);
                            // No means continue with all rows: IgnoreDataWaitAge suppresses future
                            // prompts, and control falls through to build every card.
                            if (result == MessageBoxResult.No)
                            {
                                IgnoreDataWaitAge = true;
                            }
                            else if (result == MessageBoxResult.Cancel)
                            {
                                report.Calculations.Remove(_currentSchemaInfo);
                                _mainWindow.DashboardDesigner.NotifyActiveColumnChanged(this.DataEngine, CurrentDashboardReport, null);
                                return;
                            }
                            else
                            {
                                // The dialog is seeded with the tracked field, the bound table,
                                // the report and the engine, and keeps its existing include state
                                // unless the field already has a filter.
                                FilterBox boxControl = new FilterBox();
                                boxControl.ViewModel.SchemaNode = _currentSchemaInfo;
                                boxControl.ViewModel.Table = report.ActiveControlTable;
                                boxControl.ViewModel.DashboardReport = CurrentDashboardReport;
                                boxControl.ViewModel.DataEngine = this.DataEngine;
                                boxControl.ViewModel.IsTopFilter = _currentSchemaInfo.IsTop;
                                boxControl.ViewModel.IsInclude = _currentSchemaInfo.IsFilter ? _currentSchemaInfo.IsInclude : boxControl.ViewModel.IsInclude;

                                // Any exception while filling or showing the dialog is logged and
                                // shown by the catch below. Execution then continues past the
                                // prompt and builds cards from the full table.
                                try
                                {
                                    // The connection's schema is looked up by data source name,
                                    // and its selected fields become the measures offered for the
                                    // Top N filter.
                                    RelationalConnectionProperties relationalConnectionProperties = DataSourceWizardViewModel.RdbDictionary[this.DataEngine.DataSourceName];
                                    if (relationalConnectionProperties != null)
                                    {
                                        foreach (SchemaInfo schemaDetail in relationalConnectionProperties.SchemaDetails)
                                        {

                                            // For Azure connections the measures come from the
                                            // children of column nodes, one level deeper than for
                                            // other providers. The loop then moves to the next
                                            // schema detail via continue.
                                            if (this.DataEngine.ConnectionType == ConnectionProviderType.Azure)
                                            {
                                                foreach (var element in schemaDetail.SchemaInfoCollection.Where(i => i.TreeNodeType == NodeType.Column))
                                                {
                                                    foreach (var columns in element.SchemaInfoCollection)
                                                    {
                                                        // A field is skipped when an existing measure's
                                                        // UniqueColumnName contains its name. This is a
                                                        // substring check, not an exact match, and here it
                                                        // tests the parent element's name while its child
                                                        // columns are added.
                                                        if (!boxControl.ViewModel.Measures.Any(i => i.UniqueColumnName.Contains(element.UniqueColumnName)))
                                                        {
                                                            if (element.IsSelected)
                                                            {
                                                                boxControl.ViewModel.Measures.Add(new DashboardApplication.ViewModel.Measures
                                                                {
                                                                    AliasName = columns.Caption,
                                                                        UniqueColumnName = columns.UniqueColumnName
                                                                });
                                                                    // SummaryDictionary.Add throws on a repeated key;
                                                                    // such an exception ends the dialog setup through
                                                                    // the catch below.
                                                                    boxControl.ViewModel.SummaryDictionary.Add(columns.UniqueColumnName, columns.ColumnType);
                                                                }

                                                        }
                                                    }
                                                }
                                                continue;
                                            }
                                            foreach (SchemaInfo element in schemaDetail.SchemaInfoCollection)
                                            {
                                                // For other providers each selected top-level
                                                // element becomes a measure once, with the same
                                                // substring-based duplicate check.
                                                if (!boxControl.ViewModel.Measures.Any(i => i.UniqueColumnName.Contains(element.UniqueColumnName)))
                                                {
                                                    if (element.IsSelected)
                                                    {
                                                        // IsAggregationExpression is true only when the
                                                        // element is both an expression and an aggregation,
                                                        // matching the summary choice below.
                                                        boxControl.ViewModel.Measures.Add(new DashboardApplication.ViewModel.Measures
                                                        {
                                                            AliasName = element.Caption,
                                                            UniqueColumnName = element.UniqueColumnName, 
                                                            IsAggregationExpression = element.IsExpression && element.IsAggregation
                                                        });
                                                        boxControl.ViewModel.SummaryDictionary.Add(element.UniqueColumnName, element.ColumnType);
                                                    }
                                                }
                                            }

                                        }
                                        // With no column fields, the summary list is chosen by the
                                        // type of the first field of the first schema detail. A
                                        // Dimension gets dimension summaries defaulting to Count,
                                        // an aggregation expression gets the expression summary,
                                        // and anything else gets measure summaries defaulting to
                                        // Sum.
                                        if (relationalConnectionProperties.SchemaDetails[0].SchemaInfoCollection.Count > 0 && report.ColumnElements.Count == 0)
                                        {
                                            if (relationalConnectionProperties.SchemaDetails[0].SchemaInfoCollection[0].ColumnType == FieldType.Dimension)
                                            {
                                                boxControl.ViewModel.Summaries = boxControl.ViewModel.DimensionSummary;
                                                if (boxControl.ViewModel.SelectedSummaryForTop == SummaryType.None)
                                                {
                                                    // Count is applied only when no summary was chosen
                                                    // earlier, so an existing choice survives.
                                                    boxControl.ViewModel.SelectedSummaryForTop = SummaryType.Count;
                                                }
                                            }
                                            else if ((relationalConnectionProperties.SchemaDetails[0].SchemaInfoCollection[0].IsExpression) &&
                                                        (relationalConnectionProperties.SchemaDetails[0].SchemaInfoCollection[0].IsAggregation))
                                            {
                                                boxControl.ViewModel.Summaries = boxControl.ViewModel.AggregationExpressionSummary;
                                                // An aggregation expression always gets the
                                                // expression summary, overriding any earlier choice.
                                                boxControl.ViewModel.SelectedSummaryForTop = SummaryType.AggregationExpression;
                                            }
                                            else
                                            {
                                                boxControl.ViewModel.Summaries = boxControl.ViewModel.MeasureSummary;
                                                if (boxControl.ViewModel.SelectedSummaryForTop == SummaryType.None)
                                                {
                                                    boxControl.ViewModel.SelectedSummaryForTop = SummaryType.Sum;
                                                }
                                            }
                                        }
                                    }

                                    // A field that already has a Top N filter reopens with its
                                    // stored mode, count, measure, summary and others-group
                                    // setting.
                                    if (_currentSchemaInfo.IsTop)
                                    {
                                        boxControl.ViewModel.Mode = _currentSchemaInfo.SortingOrder;
                                        boxControl.ViewModel.TopCount = _currentSchemaInfo.TopCount;
                                        // A stored top measure name with the "Top_" marker has its
                                        // four characters removed to recover the column name.
                                        string measureName = _currentSchemaInfo.TopMeasureName.Contains("Top_") ? _currentSchemaInfo.TopMeasureName.Substring(4) : _currentSchemaInfo.TopMeasureName;
                                        // If the stripped name matches no measure,
                                        // SelectedMeasureForTop is null.
                                        boxControl.ViewModel.SelectedMeasureForTop = boxControl.ViewModel.Measures.FirstOrDefault(i => i.UniqueColumnName == measureName);
                                        boxControl.ViewModel.SelectedSummaryForTop = _currentSchemaInfo.TopNSummaryType;
                                        boxControl.ViewModel.ShowOthersGroup = this._currentSchemaInfo.ShowOtherGroup;
                                    }
                                    else if (report.ColumnElements.Count > 0)
                                    {
                                        DashboardApplication.ViewModel.Measures defaultMeasure = boxControl.ViewModel.Measures.FirstOrDefault(head => head.UniqueColumnName == Convert.ToString(report.ColumnElements.FirstOrDefault(i => i.ColumnType == FieldType.Measure), CultureInfo.InvariantCulture));
                                        boxControl.ViewModel.SelectedMeasureForTop = defaultMeasure != null ? defaultMeasure : boxControl.ViewModel.Measures[0];
                                    }
                                    if (this.DataEngine != null)
                                    {
                                        // DataEngine is already known to be non-null from the
                                        // outer check, so the dialog's MaxCount is always lifted
                                        // to int.MaxValue here.
                                        boxControl.ViewModel.MaxCount = int.MaxValue;
                                    }
                                    // The handler runs when the dialog applies or clears its
                                    // filter. When a filter is created it copies the dialog's
                                    // choices into the tracked field and registers it as a Top N
                                    // filter; otherwise it clears the remembered caption.
                                    boxControl.ViewModel.FilterExecuted += (object obj, FieldCustomizationEventArgs args) =>
                                        {
                                            var model = obj as FilterBoxViewModel;
                                            if (args.IsCreated)
                                            {
                                                if (model != null)
                                                {
                                                    // The dialog's view model supplies every filter
                                                    // setting. If the sender is not a FilterBoxViewModel
                                                    // these assignments are skipped, but the field is
                                                    // still registered below.
                                                    _currentSchemaInfo.NullValue = model.NullValueFormat;
                                                    _currentSchemaInfo.CustomText = model.CustomText;
                                                    // FilterInfo is kept only when not all items are
                                                    // checked (IsCheckAll null or false); with
                                                    // everything checked it is cleared.
                                                    _currentSchemaInfo.FilterInfo = model.IsCheckAll == null || (bool)!model.IsCheckAll ? model.FilterInfo : null;
                                                    _currentSchemaInfo.FilterValues.Clear();
                                                    // FilterValues is emptied for exact-date fields and
                                                    // when all items are checked. Otherwise it holds the
                                                    // selected items, with null items stored as empty
                                                    // strings.
                                                    _currentSchemaInfo.FilterValues.AddRange(model.IsExactDateSchema ? new List<string>() : (model.IsCheckAll == null || (bool)!model.IsCheckAll) ? model.SelectedItemsToFilter.Select(i => i == null ? string.Empty : i).ToList() : new List<string>());
                                                    _currentSchemaInfo.IsTop = model.IsTopFilter;
                                                    _currentSchemaInfo.IsFilter = true;
                                                    _currentSchemaInfo.SortingOrder = model.Mode;
                                                    _currentSchemaInfo.TopCount = model.TopCount;
                                                    // The measure's full UniqueColumnName is stored as
                                                    // the Top N measure; a model with no selected
                                                    // measure would throw here.
                                                    _currentSchemaInfo.TopMeasureName = model.SelectedMeasureForTop.UniqueColumnName;
                                                    _currentSchemaInfo.TopNSummaryType = model.SelectedSummaryForTop;
                                                    _currentSchemaInfo.DisplaySeries = DisplayFormat.RowAndColumn;
                                                    _currentSchemaInfo.IsInclude = model.IsInclude;
                                                }
                                                
                                        // An existing Top N entry with the same column name is
                                        // replaced, so the report holds one entry per column and
                                        // the updated one moves to the end of the list.
                                        if (report.TopNFilterElements.Any(i => i.UniqueColumnName == _currentSchemaInfo.UniqueColumnName))
                                        {
                                            report.TopNFilterElements.Remove(report.TopNFilterElements.First(i => i.UniqueColumnName == _currentSchemaInfo.UniqueColumnName));
                                            report.TopNFilterElements.Add(_currentSchemaInfo);
                                        }
                                        else
                                        {
                                            report.TopNFilterElements.Add(_currentSchemaInfo);
                                        }
                                        // The designer is notified with no active field after a
                                        // filter is applied.
                                        if (this._mainWindow.DashboardDesigner != null) { _mainWindow.DashboardDesigner.NotifyActiveColumnChanged(this.DataEngine, CurrentDashboardReport, null); }
                                    }
                                     else
                                     {
                                        // Clearing the remembered caption means the next bind on
                                        // this field will prompt again, because an empty string
                                        // differs from the caption.
                                        _columnWithHighData = string.Empty; 
                                        // Without a created filter, the designer is notified with
                                        // the tracked field as the active column.
                                        if (this._mainWindow.DashboardDesigner != null) { _mainWindow.DashboardDesigner.NotifyActiveColumnChanged(this.DataEngine, CurrentDashboardReport, _currentSchemaInfo); }
                                     }

                                            // The dialog's button is disabled after either
                                            // outcome, whether or not a filter was created.
                                            if (model != null)
                                                model.EnableButton = false;
                                        };

                                    // ShowDialog is modal; the handler above runs while it is
                                    // open.
                                    boxControl.ShowDialog();
                                    // Returning here skips card building and Refresh for this
                                    // pass, so the cards stay as they were until a later bind.
                                    return;
                                }
                                catch (Exception e)
                                {
                                        ExceptionLog.WriteExceptionLog(e, null);
                                    AlertBox.Show(e, MessageBoxImage.Stop);
                                }
                            }
                        }
                        else
                        {
                                // A repeat bind on the already-prompted caption continues without
                                // asking, and IgnoreAlert is cleared so a later new caption can
                                // prompt again.
                                IgnoreDataWaitAge = true;
                                IgnoreAlert = false;
                            }
                        }
                    }

                    // More than one result row means several cards. A single row gives one card
                    // flagged as not multiple, and an empty table gives no cards at all.
                    IsMultipleCard = itemSource.Rows.Count > 1;
                    {
                        // Each card's text is collected so the initial selection filter can be
                        // reset against the values actually shown.
                        var initialSelectionCards = new List<string>();

                        // The table is switched to the invariant culture before the row values are
                        // turned into card text.
                        itemSource.Locale = CultureInfo.InvariantCulture;
                        foreach (DataRow row in itemSource.Rows)
                        {
                            // Every card is keyed by the first calculation field's value; any
                            // further calculation fields do not split the cards here.
                            string value = report.Calculations[0].UniqueColumnName;
                            var displayValue = string.Empty;

                            // Card text uses placeholders for missing values: a DBNull cell gives
                            // "(Null)" and a value whose text is empty gives "(Blank)", for
                            // example an empty string. Any other value gives its ToString text.
                            var text = row[value] is DBNull || row[value] == null
                                  ? "(Null)"
                                  : (string.IsNullOrEmpty(row[value].ToString()) ? "(Blank)" : row[value].ToString());
                            // A custom date format is shown through a companion column named after
                            // the field plus "_DisplayValue". It is read only when the field has a
                            // custom date and that column exists; otherwise the display value
                            // stays empty.
                            string columnName = report.Calculations[0].UniqueColumnName + "_DisplayValue";
                            if (report.Calculations[0].IsCustomDateApplied && itemSource.Columns.Contains(columnName))
                            {
                                displayValue = row[columnName] is DBNull || row[columnName] == null
                                         ? "(Null)"
                                         : (string.IsNullOrEmpty(row[columnName].ToString()) ? "(Blank)" : row[columnName].ToString());
                            }

                            // Each card gets the whole table, its own row, the multiple-card flag,
                            // its text and display value, and the shared sparkline table.
                            this.CardList.Add(this.GetSingleCard(itemSource, report, row, IsMultipleCard, text, displayValue, schemaDataTable));
                            initialSelectionCards.Add(text);
                        }
                        this.ResetInitialSelectionFilter(report, initialSelectionCards);
                    }
                }
                // The bound table is kept as the finalized data, replacing the placeholder created
                // earlier, and its locale is set to invariant.
                FinalizedDt = itemSource;
                FinalizedDt.Locale = CultureInfo.InvariantCulture;
                // The card counts as configured when it has any column or row field. With neither,
                // IsConfigured is false even though the state above was still rebuilt.
                if (report.ColumnElements.Count == 0 && report.RowElements.Count == 0)
                {
                    IsConfigured = false;
                }
                else
                {
                    IsConfigured = true;
                }
                // fromDataBind is set before Refresh, so the redraw can tell it was triggered by a
                // data bind.
                fromDataBind = true;
                // A target is shown only when both column and row fields are present.
                this.HasTarget = report.ColumnElements.Count > 0 && report.RowElements.Count > 0 ? true : false;
                // A sparkline needs at least two column fields, including the value field and the
                // sparkline field. This matches the schema query built above.
                HasSparkline = report.ColumnElements.Count > 1 && report.ColumnElements.Any(i => i.AxisType == AxisType.FactorValue) && report.ColumnElements.Any(i => i.AxisType == AxisType.SparklineTooltip);
                // Refresh runs only on the paths that reach the end of the bind; the Cancel and
                // dialog paths return earlier.
                this.Refresh();
            }
            else
            {
                // With no engine or report, only the initial selection filter is cleared; the main
                // format fields have still been reset at the top.
                this.ResetInitialSelectionFilter(null, null);
            }
        }
    }
}
