/*
 * Edits the formatting and filter state held on the button's SchemaInfoNode and pushes the changes
 * to the dashboard designer. Fiscal and custom date formats are mapped straight onto the node. Two
 * modal dialogs, the default measure selector and the measure format editor, report back through
 * callbacks wired up before the dialog opens. Those callbacks copy the dialog's values onto the
 * node and call NotifyActiveColumnChanged so the widget redraws. The measure format path keeps one
 * event aggregator subscription in MeasureFormatExecutionSubscription, which is replaced on each
 * open and removed when the callback runs.
 */
namespace DashboardApplication.Modules.SchemaDesigner
{
    #region ----- NameSpaces -----

    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Controls;
    using CustomControls;
    using Modules.Controls;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Serialization;
    using ViewModel;
    using Views.UserControls;
    using Prism.Events;
    using ViewModel.FieldCustomization;
    using Newtonsoft.Json;

    #endregion

    #region ----- RelationalSplitButton -----

    public partial class RelationalSplitButton : Button
    {
        #region ----- Methods -----

        /// <summary>
        /// Sets the fiscal date format for fields.
        /// </summary>
        /// <param name="fiscalDate">The fiscal date.</param>
        public void SetFiscalDateFormat(FiscalFormat fiscalDate)
        {
            // Each case follows the same pattern. If the format really changes, the expression is
            // cleared, and then the fiscal-start flag and the format are stored. A value with no
            // matching case leaves the node as it was. For example, going from FY to FQ clears the
            // expression, keeps IsFiscalYearStartChanged true and stores FQ. Calling with FY while
            // already FY skips the clear and only rewrites the same values.
            switch (fiscalDate)
            {
                // Calendar year is the only case that sets IsFiscalYearStartChanged to false.
                // Every fiscal variant below sets it to true.
                case FiscalFormat.CY:
                    // Ignore if format is not change
                    if (this.SchemaInfoNode.FiscalYearFormat != FiscalFormat.CY)
                    {
                        this.ClearExpression();
                    }

                    this.SchemaInfoNode.IsFiscalYearStartChanged = false;
                    this.SchemaInfoNode.FiscalYearFormat = FiscalFormat.CY;
                    break;
                case FiscalFormat.FY:
                    // Ignore if format is not change
                    if (this.SchemaInfoNode.FiscalYearFormat != FiscalFormat.FY)
                    {
                        this.ClearExpression();
                    }

                    this.SchemaInfoNode.IsFiscalYearStartChanged = true;
                    this.SchemaInfoNode.FiscalYearFormat = FiscalFormat.FY;
                    break;
                case FiscalFormat.FYQ:
                    // Ignore if format is not change
                    if (this.SchemaInfoNode.FiscalYearFormat != FiscalFormat.FYQ)
                    {
                        this.ClearExpression();
                    }

                    this.SchemaInfoNode.IsFiscalYearStartChanged = true;
                    this.SchemaInfoNode.FiscalYearFormat = FiscalFormat.FYQ;
                    break;
                case FiscalFormat.FYQM:
                    // Ignore if format is not change
                    if (this.SchemaInfoNode.FiscalYearFormat != FiscalFormat.FYQM)
                    {
                        this.ClearExpression();
                    }

                    this.SchemaInfoNode.IsFiscalYearStartChanged = true;
                    this.SchemaInfoNode.FiscalYearFormat = FiscalFormat.FYQM;
                    break;
                case FiscalFormat.FYQMW:
                    // Ignore if format is not change
                    if (this.SchemaInfoNode.FiscalYearFormat != FiscalFormat.FYQMW)
                    {
                        this.ClearExpression();
                    }

                    this.SchemaInfoNode.IsFiscalYearStartChanged = true;
                    this.SchemaInfoNode.FiscalYearFormat = FiscalFormat.FYQMW;
                    break;
                case FiscalFormat.FH:
                    // Ignore if format is not change
                    if (this.SchemaInfoNode.FiscalYearFormat != FiscalFormat.FH)
                    {
                        this.ClearExpression();
                    }

                    this.SchemaInfoNode.IsFiscalYearStartChanged = true;
                    this.SchemaInfoNode.FiscalYearFormat = FiscalFormat.FH;
                    break;
                case FiscalFormat.FHQ:
                    // Ignore if format is not change
                    if (this.SchemaInfoNode.FiscalYearFormat != FiscalFormat.FHQ)
                    {
                        this.ClearExpression();
                    }

                    this.SchemaInfoNode.IsFiscalYearStartChanged = true;
                    this.SchemaInfoNode.FiscalYearFormat = FiscalFormat.FHQ;
                    break;
                case FiscalFormat.FHQM:
                    // Ignore if format is not change
                    if (this.SchemaInfoNode.FiscalYearFormat != FiscalFormat.FHQM)
                    {
                        this.ClearExpression();
                    }

                    this.SchemaInfoNode.IsFiscalYearStartChanged = true;
                    this.SchemaInfoNode.FiscalYearFormat = FiscalFormat.FHQM;
                    break;
                case FiscalFormat.FHQMW:
                    // Ignore if format is not change
                    if (this.SchemaInfoNode.FiscalYearFormat != FiscalFormat.FHQMW)
                    {
                        this.ClearExpression();
                    }

                    this.SchemaInfoNode.IsFiscalYearStartChanged = true;
                    this.SchemaInfoNode.FiscalYearFormat = FiscalFormat.FHQMW;
                    break;
                case FiscalFormat.FQ:
                    // Ignore if format is not change
                    if (this.SchemaInfoNode.FiscalYearFormat != FiscalFormat.FQ)
                    {
                        this.ClearExpression();
                    }

                    this.SchemaInfoNode.IsFiscalYearStartChanged = true;
                    this.SchemaInfoNode.FiscalYearFormat = FiscalFormat.FQ;
                    break;
                case FiscalFormat.FQM:
                    // Ignore if format is not change
                    if (this.SchemaInfoNode.FiscalYearFormat != FiscalFormat.FQM)
                    {
                        this.ClearExpression();
                    }

                    this.SchemaInfoNode.IsFiscalYearStartChanged = true;
                    this.SchemaInfoNode.FiscalYearFormat = FiscalFormat.FQM;
                    break;
                case FiscalFormat.FQMW:
                    // Ignore if format is not change
                    if (this.SchemaInfoNode.FiscalYearFormat != FiscalFormat.FQMW)
                    {
                        this.ClearExpression();
                    }

                    this.SchemaInfoNode.IsFiscalYearStartChanged = true;
                    this.SchemaInfoNode.FiscalYearFormat = FiscalFormat.FQMW;
                    break;
            }
        }

        /// <summary>
        /// Used to set the date time format
        /// </summary>
        public void SetDateTimeFormat()
        {
            // The display mode is only applied when a custom date is active. Otherwise
            // DateTimeFormat keeps whatever value it already has.
            if (!this.SchemaInfoNode.IsCustomDateApplied)
            {
                return;
            }

            // Each display mode is translated one-to-one into a DateTimeFormat. QuarterOnly and
            // QuaterOnly are separate enum members and map to Q and QQ respectively. Modes not
            // listed fall to the default branch and leave DateTimeFormat unchanged.
            switch (this.SchemaInfoNode.AdvancedDateTimeFormatSettings.ModeType)
            {
                case CustomDateTimeDisplayMode.Month:
                    this.SchemaInfoNode.DateTimeFormat = DateTimeFormat.MMMM;
                    break;
                case CustomDateTimeDisplayMode.QuarterOnly:
                    this.SchemaInfoNode.DateTimeFormat = DateTimeFormat.Q;
                    break;
                case CustomDateTimeDisplayMode.WeekofYear:
                    this.SchemaInfoNode.DateTimeFormat = DateTimeFormat.WEEK;
                    break;
                case CustomDateTimeDisplayMode.YearOnly:
                    this.SchemaInfoNode.DateTimeFormat = DateTimeFormat.YEAR;
                    break;
                case CustomDateTimeDisplayMode.YearMonth:
                    this.SchemaInfoNode.DateTimeFormat = DateTimeFormat.YYYYMMMM;
                    break;
                case CustomDateTimeDisplayMode.YearQuater:
                    this.SchemaInfoNode.DateTimeFormat = DateTimeFormat.YYYY_Qq;
                    break;
                case CustomDateTimeDisplayMode.YearMonthDay:
                    this.SchemaInfoNode.DateTimeFormat = DateTimeFormat.YYYYMMMMDD;
                    break;
                case CustomDateTimeDisplayMode.QuaterOnly:
                    this.SchemaInfoNode.DateTimeFormat = DateTimeFormat.QQ;
                    break;
                case CustomDateTimeDisplayMode.DayOnly:
                    this.SchemaInfoNode.DateTimeFormat = DateTimeFormat.DD;
                    break;
                case CustomDateTimeDisplayMode.MonthDay:
                    this.SchemaInfoNode.DateTimeFormat = DateTimeFormat.MMMMDD;
                    break;
                case CustomDateTimeDisplayMode.MonthYear:
                    this.SchemaInfoNode.DateTimeFormat = DateTimeFormat.MMMMYYYY;
                    break;
                case CustomDateTimeDisplayMode.TimeOnly:
                    this.SchemaInfoNode.DateTimeFormat = DateTimeFormat.T;
                    break;
                case CustomDateTimeDisplayMode.WeekOnly:
                    this.SchemaInfoNode.DateTimeFormat = DateTimeFormat.WW;
                    break;
                case CustomDateTimeDisplayMode.YearMonthName:
                    this.SchemaInfoNode.DateTimeFormat = DateTimeFormat.YYYYMMM;
                    break;
                case CustomDateTimeDisplayMode.ShortDate:
                    this.SchemaInfoNode.DateTimeFormat = DateTimeFormat.ShortDate;
                    break;
                case CustomDateTimeDisplayMode.ShortDateTime:
                    this.SchemaInfoNode.DateTimeFormat = DateTimeFormat.ShortDateTime;
                    break;
                case CustomDateTimeDisplayMode.MediumDate:
                    this.SchemaInfoNode.DateTimeFormat = DateTimeFormat.MediumDate;
                    break;
                case CustomDateTimeDisplayMode.MediumDateTime:
                    this.SchemaInfoNode.DateTimeFormat = DateTimeFormat.MediumDateTime;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Open Default Measure Selector UserControl
        /// </summary>
        private void OpenDefaultMeasureSelector()
        {
            // The handler and the inputs are attached before ShowDialog because the dialog is
            // modal. Anything raised while it is open can only reach this button if the wiring
            // already exists.
            DefaultMeasureSelector measureSelector = new DefaultMeasureSelector();
            measureSelector.ViewModel.DefaultMeasureSelected += this.MeasureSelector_DefaultMeasureSelected;
            measureSelector.ViewModel.SchemaInfoNode = this.SchemaInfoNode;
            measureSelector.ViewModel.DataEngine = this.Host.DataEngine;
            // This blocks until the selector closes. Any selection has been handled by
            // MeasureSelector_DefaultMeasureSelected before this method returns.
            measureSelector.ShowDialog();
        }

        /// <summary>
        /// Handles the DefaultMeasureSelected event of the MeasureSelector control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="args">The <see cref="DefaultMeasureSelectorEventArgs" /> instance containing the event data.</param>
        private void MeasureSelector_DefaultMeasureSelected(object sender, DefaultMeasureSelectorEventArgs args)
        {
            // The designer is only notified when the selector reports that a measure was created.
            // Other outcomes change nothing here.
            if (args.IsCreated)
            {
                // The sender is expected to be the selector's view model. Its SchemaInfoNode was
                // set to this button's node before the dialog opened.
                DefaultMeasureSelectorViewModel viewModel = sender as DefaultMeasureSelectorViewModel;
                this._designer.NotifyActiveColumnChanged(this.Host.DataEngine, this.Host.CurrentDashboardReprt, viewModel.SchemaInfoNode);
            }
        }

        /// <summary>
        /// Clears the filter.
        /// </summary>
        private void ClearFilter()
        {
            // Display is reset to show every series before the top-N state is torn down.
            this.SchemaInfoNode.DisplaySeries = DisplayFormat.All;
            // IsTop has to be read here, before it is cleared below. Only a field that was a top-N
            // filter resets its chart's sort order.
            if (this.SchemaInfoNode.IsTop)
            {
                // Only the three chart kinds listed have their SortType set back to None. Other
                // control types keep their sorting.
                switch (this.Host.ControlType)
                {
                    case RelationalControlType.Chart:
                        ((this.Host.ControlName as DashboardEjChart).SortType) = BarChartSortType.None;
                        break;
                    case RelationalControlType.ComparisonChart:
                        ((this.Host.ControlName as DashboardEjComparisonChart).SortType) = BarChartSortType.None;
                        break;
                    case RelationalControlType.ProportionChart:
                        ((this.Host.ControlName as DashboardEjProportionChart).SortType) = BarChartSortType.None;
                        break;
                    default:
                        break;
                }
            }

            this.SchemaInfoNode.IsTop = false;
            this.SchemaInfoNode.HasCondition = false;
            this.SchemaInfoNode.FilterExpression = string.Empty;
            // The node is taken out of the report's top-N filter list so that list no longer
            // refers to this field.
            this.Host.CurrentDashboardReprt.ActiveReport.TopNFilterElements.Remove(this.SchemaInfoNode);
            this.SchemaInfoNode.IsFilter = false;
            this.SchemaInfoNode.IsTopNDateFormat = false;
            this.ClearExpression();
            // The cached top-N rows are emptied only when the table exists. A report without one
            // skips this step.
            if (this.Host.CurrentDashboardReprt.ActiveReport.TopNRecordsTable != null)
            {
                this.Host.CurrentDashboardReprt.ActiveReport.TopNRecordsTable.Clear();
            }

            // The Defer notification type is passed so the designer handles the widget refresh for
            // the cleared filter.
            this._designer.NotifyActiveColumnChanged(this.Host.DataEngine, this.Host.CurrentDashboardReprt, this.SchemaInfoNode, DashboardDesigner.WidgetNotificationType.Defer);
        }

        /// <summary>
        /// Changes the measure format of the measure
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        internal void ChangeMeasureFormat()
        {
            // Any exception while building or showing the format dialog is caught below. It is
            // logged and shown in an alert, and the node keeps whatever had already been assigned.
            // An unknown culture name in FormatProperties.Culture makes CreateSpecificCulture
            // throw, which ends up there.
            try
            {
                // Parameters and an event are only recorded when debug logging is enabled. The
                // same check guards the second log entry after the dialog closes.
                if (DesignerLogManager.EventLogger.EventLog.IsDebugEnabled)
                {
                    //Log the user action
                    DesignerLogManager.EventLogger.ParameterDictionary.Add("SchemaInfo", this.SchemaInfoNode.ColumnName);
                    DesignerLogManager.EventLogger.ParameterDictionary.Add("DataType", this.SchemaInfoNode.DataType);
                    DesignerLogManager.EventLogger.LogEvent("Measure Formatting option is selected", DesignerLogManager.EventLogger.Module.ControlDesign);
                }

                // A missing MeasureFormat is created with its defaults. The dialog below always
                // reads its fields from FormatProperties.
                if (this.SchemaInfoNode.FormatProperties == null)
                {
                    this.SchemaInfoNode.FormatProperties = new MeasureFormat();
                }

                if (this.SchemaInfoNode.FormatProperties != null)
                {
                    ChangeMeasureFormatUC changeMeasureFormat = new ChangeMeasureFormatUC(this._mainWindowViewModel);
                    changeMeasureFormat.ViewModel.MeasureFormat = this.SchemaInfoNode.Format;
                    // Percentage values always show the unit as Ones in the dialog, whatever unit
                    // is stored. ViewModel_MeasureFormatChanged applies the same rule when the
                    // result is saved.
                    changeMeasureFormat.ViewModel.MeasureUnit = changeMeasureFormat.ViewModel.MeasureFormat == DataValueFormat.percentage ? NumberFormat.Ones : this.SchemaInfoNode.FormatProperties.Unit;
                    changeMeasureFormat.ViewModel.Precision = this.SchemaInfoNode.FormatProperties.DecimalPoints;
                    changeMeasureFormat.ViewModel.SelectedCulture = CultureInfo.CreateSpecificCulture(this.SchemaInfoNode.FormatProperties.Culture);
                    // The flag is off only while the decimal symbol is assigned and back on before
                    // the grouping symbol. Whatever the view model does with it applies to the
                    // grouping assignment but not to the decimal one, so these three lines must
                    // stay in this order.
                    changeMeasureFormat.ViewModel.EnableDecimalGroupingComaprision = false;
                    changeMeasureFormat.ViewModel.DecimalSymbol = this.SchemaInfoNode.FormatProperties.DecimalSeparator.AliasValue;
                    changeMeasureFormat.ViewModel.EnableDecimalGroupingComaprision = true;
                    changeMeasureFormat.ViewModel.GroupingSymbol = this.SchemaInfoNode.FormatProperties.GroupSeparator.AliasValue;
                    changeMeasureFormat.ViewModel.NegativeValueFormat = this.SchemaInfoNode.FormatProperties.NegativeValueFormat;
                    changeMeasureFormat.ViewModel.Prefix = this.SchemaInfoNode.FormatProperties.Prefix;
                    changeMeasureFormat.ViewModel.Suffix = this.SchemaInfoNode.FormatProperties.Suffix;
                    // Any earlier subscription is removed before the new one is stored. Each open
                    // of the dialog then gets exactly one handler, bound to its own view model.
                    this._iEventAggregator.GetEvent<MeasureFormatChangeExecution>().Unsubscribe(this.MeasureFormatExecutionSubscription);
                    // The lambda captures this dialog instance, so the handler reads the values
                    // from the dialog that raised the event.
                    this.MeasureFormatExecutionSubscription = this._iEventAggregator.GetEvent<MeasureFormatChangeExecution>().Subscribe((i) =>
                                {
                                    this.ViewModel_MeasureFormatChanged(changeMeasureFormat.ViewModel, i);
                                });
                    // ShowDialog blocks until the editor closes. By then the subscribed handler
                    // may already have replaced FormatProperties, and the log entry below records
                    // that result.
                    changeMeasureFormat.ShowDialog();
                    if (DesignerLogManager.EventLogger.EventLog.IsDebugEnabled)
                    {
                        //Log the user action
                        DesignerLogManager.EventLogger.ParameterDictionary.Add("Measure Properties", JsonConvert.SerializeObject(this.SchemaInfoNode.FormatProperties, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }));
                        DesignerLogManager.EventLogger.LogEvent("Measure Formatting applied", DesignerLogManager.EventLogger.Module.ControlDesign);
                    }

                    // The dialog is disposed only after it has closed and its result has been
                    // logged.
                    changeMeasureFormat.Dispose();
                }
            }
            catch (Exception exp)
            {
                ExceptionLog.WriteExceptionLog(exp, null, "ChangeMeasureFormat", @"D:\Work\Release_4.1\Source\Dashboard\dashboard-designer\src\ControlDesigner\SchemaDesigner\RelationalSplitButton.cs", 3431);
                AlertBox.Show(exp, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Handles the MeasureFormatChanged event of the ViewModel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="FieldCustomizationEventArgs" /> instance containing the event data.</param>
        private void ViewModel_MeasureFormatChanged(object sender, FieldCustomizationEventArgs e)
        {
            // The subscription is removed first, whether or not the change was confirmed. A
            // cancelled dialog therefore also ends the subscription made in ChangeMeasureFormat.
            this._iEventAggregator.GetEvent<MeasureFormatChangeExecution>().Unsubscribe(this.MeasureFormatExecutionSubscription);
            // Nothing on the node changes unless the editor reports that a format was created.
            if (e.IsCreated)
            {
                ChangeMeasureFormatViewModel viewModel = sender as ChangeMeasureFormatViewModel;
                // A new MeasureFormat is built rather than the old one being edited. Fields not
                // set below keep MeasureFormat's defaults.
                MeasureFormat formatProperties = new MeasureFormat();
                formatProperties.FormatType = viewModel.MeasureFormat;
                // Each format type takes its separators from the matching part of the chosen
                // culture's NumberFormatInfo. AliasValue is the symbol the user entered, and
                // CurrentValue is the culture's own separator. With de-DE and number, for example,
                // CurrentValue is "," for decimals and "." for grouping. For a format type not
                // listed, SchemaInfoNode.Format is not updated and the separators stay at their
                // defaults.
                switch (viewModel.MeasureFormat)
                {
                    case DataValueFormat.number:
                        this.SchemaInfoNode.Format = DataValueFormat.number;
                        formatProperties.DecimalSeparator = new Separators { AliasValue = viewModel.DecimalSymbol, CurrentValue = viewModel.SelectedCulture.NumberFormat.NumberDecimalSeparator };
                        formatProperties.GroupSeparator = new Separators { AliasValue = viewModel.GroupingSymbol, CurrentValue = viewModel.SelectedCulture.NumberFormat.NumberGroupSeparator };
                        break;
                    case DataValueFormat.currency:
                        this.SchemaInfoNode.Format = DataValueFormat.currency;
                        formatProperties.DecimalSeparator = new Separators { AliasValue = viewModel.DecimalSymbol, CurrentValue = viewModel.SelectedCulture.NumberFormat.CurrencyDecimalSeparator };
                        formatProperties.GroupSeparator = new Separators { AliasValue = viewModel.GroupingSymbol, CurrentValue = viewModel.SelectedCulture.NumberFormat.CurrencyGroupSeparator };
                        break;
                    case DataValueFormat.percentage:
                        this.SchemaInfoNode.Format = DataValueFormat.percentage;
                        formatProperties.DecimalSeparator = new Separators { AliasValue = viewModel.DecimalSymbol, CurrentValue = viewModel.SelectedCulture.NumberFormat.PercentDecimalSeparator };
                        formatProperties.GroupSeparator = new Separators { AliasValue = viewModel.GroupingSymbol, CurrentValue = viewModel.SelectedCulture.NumberFormat.PercentGroupSeparator };
                        break;
                }

                // The culture is saved by name. ChangeMeasureFormat later turns it back into a
                // CultureInfo with CreateSpecificCulture.
                formatProperties.Culture = viewModel.SelectedCulture.Name;
                formatProperties.DecimalPoints = viewModel.Precision;
                formatProperties.Unit = viewModel.MeasureUnit;
                formatProperties.NegativeValueFormat = viewModel.NegativeValueFormat;
                formatProperties.Prefix = viewModel.Prefix;
                formatProperties.Suffix = viewModel.Suffix;
                // Percentage overrides the unit chosen in the dialog, which matches how the dialog
                // was filled in.
                if (viewModel.MeasureFormat == DataValueFormat.percentage)
                {
                    formatProperties.Unit = NumberFormat.Ones;
                }

                // The whole MeasureFormat object is replaced in one assignment after all its
                // fields are set.
                this.SchemaInfoNode.FormatProperties = formatProperties;
                // Null is passed instead of the node, with the Defer type, so the designer
                // refreshes the widget for the new format.
                this._designer.NotifyActiveColumnChanged(this.Host.DataEngine, this.Host.CurrentDashboardReprt, null, DashboardDesigner.WidgetNotificationType.Defer);
            }
        }
        #endregion
    }

    #endregion
}
