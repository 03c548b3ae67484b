/*
 * Deletes calculated expression fields and clears every trace of them from the dashboard.
 * DeleteExpression is the entry point: FindAllInnerExpressions and FindListOfExpression collect
 * the chosen expression plus every expression that refers to it, and the user confirms.
 * DeleteExpressionAction then removes each one from the shared _schemaInfoCollection and the data
 * design view. UpdateExpressionColumn and UpdateExpressionInEachDashboardReport then strip the
 * column from each widget's report, filters and grid summaries before asking the data engine to
 * recompute. Afterwards the expression list is rebuilt and a neighbouring expression is selected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DashboardApplication.CustomControls;
using DashboardApplication.DataConnection.Model;
using DashboardApplication.DataConnection.Views;
using DashboardApplication.DesignerLogManager;
using DashboardApplication.Localization;
using DashboardApplication.Modules;
using DashboardApplication.Modules.Controls;
using DashboardApplication.Modules.SchemaDesigner;
using DashboardApplication.ViewModel;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Prism.Events;

namespace DashboardApplication.DataConnection.ViewModel
{
    public partial class CalculatedFieldViewModel : ViewModelBase
    {
        #region SetMinimalDataSettingForWidgets
        /// <summary>
        /// Builds the minimal data setting used when a widget's engine recomputes after a column is
        /// removed. It also fills args with the active report, so the caller must make the widget's
        /// report active first. The prefix before the first underscore is passed on: "Sales_1"
        /// gives "Sales". A name such as "_x" gives an empty prefix, so the call is skipped and a
        /// default MinimalDataSetting is returned.
        /// </summary>
        private static MinimalDataSetting GetMinimalDataSettingForWidgets(DashboardDataControl control, EngineChangedEventArgs args)
        {
            args.CurrentReportName = control.CurrentDashboardReport.ActiveReport.ReportName;
            args.RelationalReport = control.CurrentDashboardReport.ActiveReport;

            MinimalDataSetting minimalDataSetting = new MinimalDataSetting();
            string dashReportName = args.CurrentReportName;
            args.RelationalReport = control.CurrentDashboardReport.ActiveReport;

            // Both names come from ActiveReport.ReportName, so these checks reject a blank name or
            // one whose text before the first '_' is blank.
            if (!string.IsNullOrWhiteSpace(args.RelationalReport.ReportName)
                && !string.IsNullOrWhiteSpace(args.RelationalReport.ReportName.Split('_')[0])
                && !string.IsNullOrWhiteSpace(dashReportName)
                && !string.IsNullOrWhiteSpace(dashReportName.Split('_')[0]))
            {
                DashboardDesigner.SetMinimalDataSettingForControl(out minimalDataSetting, dashReportName.Split('_')[0],
                    args.RelationalReport, control.DataEngine, control.CurrentDashboardReport.ActiveReport.IsRawData);
            }            
            return minimalDataSetting;
        }
        #endregion

        #region SetControlType
        /// <summary>
        /// Maps a widget instance to its RelationalControlType. The first matching check wins. A
        /// null element or a type not listed here falls through to Grid.
        /// </summary>
        private static RelationalControlType SetControlType(FrameworkElement setActiveReport)
        {
            if (setActiveReport is DashboardEjGrid)
            {
                return RelationalControlType.Grid;
            }
            if (setActiveReport is DashboardEjFilterComboBox)
            {
                return RelationalControlType.FilterComboBox;
            }
            if (setActiveReport is DashboardEjDatePicker)
            {
                return RelationalControlType.DatePicker;
            }
            if (setActiveReport is DashboardEjCheckBox)
            {
                return RelationalControlType.CheckBox;
            }
            if (setActiveReport is DashboardEjListBox)
            {
                return RelationalControlType.ListBox;
            }
            if (setActiveReport is DashboardEjChart)
            {
                return RelationalControlType.Chart;
            }
            if (setActiveReport is DashboardEjComparisonChart)
            {
                return RelationalControlType.ComparisonChart;
            }
            if (setActiveReport is DashboardEjProportionChart)
            {
                return RelationalControlType.ProportionChart;
            }
            if (setActiveReport is DashboardEjTreeMap)
            {
                return RelationalControlType.TreeMap;
            }
            if (setActiveReport is DashboardEjBubbleMap)
            {
                return RelationalControlType.BubbleMap;
            }
            if (setActiveReport is DashboardEjChoroplethMap)
            {
                return RelationalControlType.ChoroplethMap;
            }
            if (setActiveReport is DashboardEjGauge)
            {
                return RelationalControlType.Gauge;
            }
            if (setActiveReport is DashboardEjRangeNavigator)
            {
                return RelationalControlType.RangeNavigator;
            }
            if (setActiveReport is DashboardEjRangeSlider)
            {
                return RelationalControlType.RangeSlider;
            }
            if (setActiveReport is DashboardEjCard)
            {
                return RelationalControlType.Card;
            }
            if (setActiveReport is DashboardPivotGrid)
            {
                return RelationalControlType.PivotGrid;
            }
            return RelationalControlType.Grid;
        }
        #endregion

        #region RdbDictionary update
        /// <summary>
        /// Finds the report whose name equals tag within the RdbDictionary entry for the data
        /// source selected in the main window. Only when such a report exists is it passed on to
        /// ChangeModifiedDataSource, so an unknown tag does nothing.
        /// </summary>
        private void UpdateRdbDictionary(SchemaInfo schema, string tag, bool isAggregation,
            string columnName, string oldName, RelationalControlType controlType, string oldKey)
        {
            MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
            RelationalReport report =
                DataSourceWizardViewModel.RdbDictionary[mainWindow.ViewModel.SelectedDataSource].Reports.FindReportByName(tag);
            if (report != null)
            {
                ChangeModifiedDataSource(report, isAggregation, columnName, oldName, controlType, oldKey, schema);
            }
        }
        #endregion

        /// <summary>
        /// Chooses the DeleteExpression branch: the DataSource tab really removes fields, while any
        /// other tab only refreshes the list and selection.
        /// </summary>
        public CustomControls.TabContentType TabContentType { get;  set; }

        #region ICommand Properties

        #region Delete Expression

        /// <summary>
        /// Entry point for the delete command; parameter is not read. The selected expression is
        /// looked up by its column name in the "[Expression].[Fields]" group, and nothing happens
        /// if that group or a matching field is missing.
        /// </summary>
        public void DeleteExpression(object parameter)
        {           
                if (DesignerLogManager.EventLogger.EventLog.IsDebugEnabled)
                {
                    EventLogger.ParameterDictionary.Add("Deleted Expression Name", Model.SelectedExpressionField);
                    EventLogger.LogEvent("Expression Deleted", EventLogger.Module.ExpressionEditor);
                }

                var schemaInfo = _schemaInfoCollection.Find(i => i.Key == "[Expression].[Fields]");
                // The position is captured before deletion so that, once the list is rebuilt, the
                // selection can stay at the same place.
                var index = ExpressionFields.IndexOf(Model.SelectedExpressionField);
                Model.MayValid = false;
                if (TabContentType == CustomControls.TabContentType.DataSource)
                {
                    if (schemaInfo != null && !string.IsNullOrEmpty(Convert.ToString(Model.SelectedExpressionField, CultureInfo.InvariantCulture)))
                    {
                        var schema = schemaInfo.SchemaInfoCollection.Find(j => j.ColumnName == Convert.ToString(Model.SelectedExpressionField, CultureInfo.InvariantCulture));
                        if (schema == null)
                        {
                            // No field in the group matches the selected name, so there is nothing
                            // to delete.
                            return;
                    }
                        // The list holds dependents first and the selected expression last, so
                        // dependents are removed before the field they refer to.
                        ExpressionResult expressionresult = FindAllInnerExpressions(schema);

                        if (expressionresult.Result == MessageBoxResult.Cancel)
                        {
                            return;
                        }

                        // None means the expression had no dependents and no prompt was shown.
                        // Passing false lets DeleteExpressionAction still ask before removing it
                        // from configured widgets. Any other non-Cancel answer means the user
                        // already approved deleting the whole chain, so true skips those
                        // per-widget prompts.
                        if (expressionresult.Result == MessageBoxResult.None)
                        {
                            expressionresult.SchemaInformation.ForEach(i => DeleteExpressionAction(i, false));
                        }
                        else
                        {
                            expressionresult.SchemaInformation.ForEach(i => DeleteExpressionAction(i, true));
                        }

                        // The flag is set before the list is regenerated so the resulting
                        // selection change is treated as programmatic.
                        IsManualSelectionChangeCall = true;
                        GenerateExpressionList();
                        _eventAggregator.GetEvent<ExpressionDeletedEvents>().Publish(new EventArgs());

                        if (string.IsNullOrEmpty(Model.SelectedExpressionField))
                        {
                            Model.TextColumnName = string.Empty;
                            Model.TextExpression = string.Empty;
                        }

                        // The index is checked against ExpressionFields but read from
                        // schemaInfo.SchemaInfoCollection, so the two are expected to share order
                        // and count. Example: with three fields, deleting index 0 selects the
                        // former second field at index 0. Deleting index 2 leaves two fields; 2 is
                        // not below 2, so the first field is chosen.
                        if (ExpressionFields.Count > 0)
                        {
                            if (index < ExpressionFields.Count)
                            {
                                Model.SelectedExpressionField = schemaInfo.SchemaInfoCollection[index].Caption;
                                ExpressionSelectionChange(schemaInfo);
                            }
                            else
                            {
                                Model.SelectedExpressionField = schemaInfo.SchemaInfoCollection.First().Caption;
                                ExpressionSelectionChange(schemaInfo);
                            }
                        }
                        GenerateColumnSchemas();
                        return;
                    }
                }
                else
                {
                    // Outside the DataSource tab nothing is removed here; only the list,
                    // selection, column schemas and error state are refreshed.
                    if (schemaInfo != null && !string.IsNullOrEmpty(Convert.ToString(Model.SelectedExpressionField, CultureInfo.InvariantCulture)))
                    {
                        IsManualSelectionChangeCall = true;
                        GenerateExpressionList();
                        _eventAggregator.GetEvent<ExpressionDeletedEvents>().Publish(new EventArgs());

                        if (ExpressionFields.Count > 0)
                        {
                            if (index < ExpressionFields.Count)
                            {
                                Model.SelectedExpressionField = schemaInfo.SchemaInfoCollection[index].Caption;
                                ExpressionSelectionChange(schemaInfo);
                            }
                            else
                            {
                                Model.SelectedExpressionField = schemaInfo.SchemaInfoCollection.First().Caption;
                                ExpressionSelectionChange(schemaInfo);
                            }
                        }
                        GenerateColumnSchemas();

                        // Disables the delete button and clears errors without running validation
                        // again.
                        EnableDeleteButton = false;

                        ClearErrorWithoutValidation();
                    }

                }
        }

        #endregion

        #region FindAllInnerExpressions

        /// <summary>
        /// Collects the expressions to delete and asks for confirmation when more than the selected
        /// one is involved. The selected schema is appended last after its dependents.
        /// </summary>
        public ExpressionResult FindAllInnerExpressions(SchemaInfo schema)
        {
            var expressionResult = new ExpressionResult();

            List<SchemaInfo> listOfSchema = new List<SchemaInfo>();
            listOfSchema = FindListOfExpression(schema.Caption);
            listOfSchema.Add(schema);

            MessageBoxResult result;
            // A count above one means at least one other expression refers to the selected one.
            if (listOfSchema.Count > 1)
            {
                string alertMessage = ResourceWrapper.ExpressionEditorMultipleExpressionDeletionAlertMessage + Environment.NewLine + Environment.NewLine;

                // The loop stops before the last item, so the message lists only the dependent
                // expressions and not the selected one.
                for (int i = 0; i < listOfSchema.Count - 1; i++)
                {
                    alertMessage += listOfSchema[i].Caption;
               alertMessage += Environment.NewLine;
           }
           alertMessage = alertMessage + Environment.NewLine + ResourceWrapper.DoYouWishToContinue + Environment.NewLine;
                result = AlertBox.Show(alertMessage, MessageBoxButton.OKCancel, MessageBoxImage.Exclamation);
            }
            else
            {
                // None tells DeleteExpression that no prompt was shown, which is different from an
                // OK answer.
                result = MessageBoxResult.None;
            }

            expressionResult.Result = result;
            expressionResult.SchemaInformation = listOfSchema;
             return expressionResult;
        }        
       #endregion
        #region FindListOfExpression

        /// <summary>
        /// Returns every expression that refers to text, directly or through other expressions, by
        /// working through a queue of names.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Naming", " CA1704: Identifiers should be spelled correctly")]
        public List<SchemaInfo> FindListOfExpression(string text)
        {
            List<string> Name = new List<string>();
            Name.Add(text);
            List<SchemaInfo> schemaInfo = new List<SchemaInfo>();

            // Name grows inside the loop and Count is read on each pass, so names added later are
            // searched too. Example: B uses [A] and C uses [B]. Starting from A gives Name = A, B,
            // C and returns B and C.
            for (int i = 0; i < Name.Count; i++)
            {
                _schemaInfoCollection.ForEach(i1 =>
                {
                    if (i1.ColumnName == "Expression Fields")
                    {
                        i1.SchemaInfoCollection.ForEach(j =>
                        {
                            // The match is a plain substring test on the bracketed caption within
                            // the expression's display text. The Name.Contains check skips
                            // captions already found, and text itself, so cycles and duplicates
                            // cannot make the loop run forever.
                            if ((j.Expression.DisplayText).Contains("[" + Name[i] + "]")
                                && !(Name.Contains(j.Caption)))
                            {
                                schemaInfo.Add(j);
                                Name.Add(j.Caption);
                            }
                        });
                    }
                });
            }
            return schemaInfo;
        }

        #endregion 

        #region DeleteExpressionAction

        /// <summary>
        /// Removes one expression field. relatedExp true means the user already confirmed through
        /// the dependency prompt, so no further question is asked.
        /// </summary>
        internal void DeleteExpressionAction(SchemaInfo schema, bool relatedExp)
        {
            MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
            // The designer tab whose header equals the selected data source name holds the data
            // design view, which keeps its own copy of the schema list.
            DesignerTabItem designerTabItem = (from DesignerTabItem i in mainWindow.DesignerTab.Items where i.Header == Convert.ToString(mainWindow.ViewModel.SelectedDataSource, CultureInfo.InvariantCulture) select i).FirstOrDefault();

            // This runs before any prompt, so Top-N settings that use this measure are reset even
            // if the user later answers No. Substring(5) skips the first five characters of the
            // stored name before comparing it with the column name. The && keeps Substring from
            // running on items that are not Top-N.
            if (_connectionProperties != null)
            {
                foreach (var report in _connectionProperties.Reports)
                {
                    (from schema1 in report.ColumnElements.Concat(report.RowElements.Concat(report.Calculations.Concat(report.TopNFilterElements)))
                     where schema1.IsTop && schema1.TopMeasureName.Substring(5) == schema.ColumnName
                     select schema1).ForEach(j =>
                             {
                                 j.TopMeasureName = null;
                                 j.IsTop = false;
                                 j.TopCount = 0;
                                 // Each item stays a filter only if it still has filter values of
                                 // its own once its Top-N part is removed.
                                 j.IsFilter = j.FilterValues.Count > 0;
                             });
                }
            }

            // Checks every open dashboard designer and the global filter report for a widget that
            // uses this column.
            if (mainWindow.DashboardDesignerCollection.Any(i => FindConfiguredColumn(schema, i.Designer.CurrentDashboardReport))
                || FindConfiguredColumn(schema, mainWindow.GlobalFilterDashboardReport))
            {
                // When relatedExp is true the prompt is skipped and treated as Yes.
                if ((relatedExp ? MessageBoxResult.Yes : AlertBox.Show(ResourceWrapper.ExpressionEditorConfiguredControlDeleteAlertMessage, MessageBoxButton.YesNo, MessageBoxImage.Exclamation)) == MessageBoxResult.Yes)
                {
                    if (schema != null)
                    {
                        _schemaInfoCollection.ForEach(i =>
                        {
                            if (i.ColumnName == "Expression Fields")
                            {
                                // Here the field is matched by ColumnName. The unconfigured branch
                                // below matches by Key instead.
                                SchemaInfo shemaField = i.SchemaInfoCollection.Find(j => j.ColumnName == schema.ColumnName);
                                i.SchemaInfoCollection.Remove(shemaField);
                            }
                        });
                        // The data design view's SchemaInfoCollectionDetails is cleaned separately
                        // so that it stays in step with _schemaInfoCollection.
                        if (designerTabItem != null)
                        {
                            if (designerTabItem.Content is DataDesignView
                                && ((designerTabItem.Content as DataDesignView).ViewModel != null))
                            {
                                (designerTabItem.Content as DataDesignView).ViewModel.SchemaInfoCollectionDetails.ForEach(i =>
                                {
                                    if (i.ColumnName == "Expression Fields")
                                    {
                                        SchemaInfo shemaField = i.SchemaInfoCollection.Find(j => j.ColumnName == schema.ColumnName);
                                        i.SchemaInfoCollection.Remove(shemaField);
                                    }
                                });
                            }
                        }
                        UpdateExpressionColumn(schema);
                    }
                }
                else
                {
                    // Answering No leaves the field in place.
                    return;
                }
            }
            else if (schema != null)
            {
                _schemaInfoCollection.ForEach(i =>
                {
                    if (i.ColumnName == "Expression Fields")
                    {
                        SchemaInfo shemaField = i.SchemaInfoCollection.Find(j => j.Key == schema.Key);
                        i.SchemaInfoCollection.Remove(shemaField);
                    }
                });
                UpdateExpressionColumn(schema);
            }
        }
        #endregion
        #region UpdateExpressionColumn
        /// <summary>
        /// Passes each open designer's current report, and the global filter report, through
        /// UpdateExpressionInEachDashboardReport. The main window's DashboardDesigner supplies the
        /// data design view model used for every report.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private static void UpdateExpressionColumn(SchemaInfo schema)
        {
            DashboardDesigner DashboardDesignerSingleton = (Application.Current.MainWindow as MainWindow).DashboardDesigner;
           
            foreach (var dashboarddesigner in (Application.Current.MainWindow as MainWindow).DashboardDesignerCollection)
            {
                UpdateExpressionInEachDashboardReport(schema, DashboardDesignerSingleton, dashboarddesigner.CurrentDashboardReport);
            }

            // The global filter report is only processed when it has a filter layout with at least
            // one item.
            if ((Application.Current.MainWindow as MainWindow).GlobalFilterDashboardReport != null && (Application.Current.MainWindow as MainWindow).GlobalFilterDashboardReport.FilterLayout != null && (Application.Current.MainWindow as MainWindow).GlobalFilterDashboardReport.FilterLayout.FilterItems.Count > 0)
            {
                UpdateExpressionInEachDashboardReport(schema, DashboardDesignerSingleton, (Application.Current.MainWindow as MainWindow).GlobalFilterDashboardReport);
            }
        }

        /// <summary>
        /// For each widget bound to the removed expression's data source, removes the column from
        /// its report, grid summaries and filters, then asks the engine for new results. Widgets in
        /// the filter area are skipped, except the filter area control itself.
        /// </summary>
        private static void UpdateExpressionInEachDashboardReport(SchemaInfo schema, DashboardDesigner Dashboarddesigner, DashboardReport currentDashboardReport)
        {
            foreach (var widget in currentDashboardReport.WidgetCollection.Values.Where(i => !((i as DashboardControl).IsInFilterArea) || i is DashboardApplication.DashboardControls.DashboardFilterArea))
            {
                IDashboardDataItem item = widget as IDashboardDataItem;
                DashboardDataControl datacontrol = widget as DashboardDataControl;
                if (item != null)
                {
                    if (item.DataEngine != null)
                    {
                        // Only widgets whose engine reads the same data source as the expression
                        // are touched.
                        if (item.DataEngine.DataSourceName == schema.DataSourceName)
                        {
                           
                            RelationalReport report = item.CurrentDashboardReport.Reports.FindReportByName(widget.Tag.ToString());
                            // The widget's report is made active first because
                            // GetMinimalDataSettingForWidgets and the engine notification below
                            // read ActiveReport.
                            item.CurrentDashboardReport.SetActiveReport(widget.Tag.ToString());
                            if (Dashboarddesigner.DataDesignView.ViewModel.CheckSchemaModified(report))
                            {
                                Dashboarddesigner.DataDesignView.ViewModel.RemoveSchemasFromReport(datacontrol.CurrentDashboardReport.Reports[datacontrol.Name], datacontrol);
                            }

                            var gridSummaryRow = widget as DashboardEjGrid;
                            if (gridSummaryRow != null)
                            {
                                // Grid summary rows built on the deleted column must go as well.
                                // Their summary elements are matched by a UniqueColumnName prefix.
                                if (gridSummaryRow.SummaryRows != null && gridSummaryRow.SummaryRows.Count > 0)
                                {
                                    SchemaInfo column = report.ColumnElements.FirstOrDefault(i => i.Key == schema.Key);
                                    if (column != null)
                                    {
                                        SummaryRow summaryRow = gridSummaryRow.SummaryRows.FirstOrDefault(i => i.UniqueColumnName == column.UniqueColumnName);
                                        if (summaryRow != null)
                                        {
                                            if (report.SummaryElements != null && report.SummaryElements.Any(i => i.UniqueColumnName.StartsWith(column.UniqueColumnName)))
                                            {
                                                // Matches are copied into a separate list first so
                                                // the removals do not change report.SummaryElements
                                                // while it is being enumerated.
                                                List<SchemaInfo> summaryElements = new List<SchemaInfo>();
                                                foreach (var element in report.SummaryElements)
                                                {
                                                    if (element.UniqueColumnName.StartsWith(column.UniqueColumnName))
                                                    {
                                                        summaryElements.Add(element);
                                                    }
                                                }

                                                foreach (var element in summaryElements)
                                                {
                                                    report.SummaryElements.Remove(element);
                                                }
                                            }

                                            gridSummaryRow.SummaryRows.Remove(summaryRow);
                                        }
                                    }
                                }
                            }
                         
                            ChangeModifiedDataSource(item.CurrentDashboardReport, schema, report);

                            Dashboarddesigner.DataDesignView.ViewModel.RemoveFiltersOrColumnInReport(report, schema);
                            // The try is per widget, so a failure is logged and shown for this
                            // widget and the loop goes on to the next one.
                            try
                            {
                                EngineChangedEventArgs args = new EngineChangedEventArgs();
                                if (datacontrol != null)
                                {
                                    MinimalDataSetting minimalDataSetting = GetMinimalDataSettingForWidgets(datacontrol, args);
                                    // A default CancellationToken cannot be cancelled, so this
                                    // recomputation always runs to completion. The returned args
                                    // are then raised on the report before the report-changed
                                    // notification.
                                    args = datacontrol.DataEngine.NotifyOnActiveColumnsChanged(datacontrol.CurrentDashboardReport.ActiveReport, schema, minimalDataSetting, new CancellationToken());
                                    datacontrol.CurrentDashboardReport.OnActiveColumnsChanged(args);
                                    datacontrol.CurrentDashboardReport.NotifyOnReportChanged();
                                }
                            }
                            catch (Exception ex)
                            {
                                if (datacontrol != null)
                                {
                                    // The engine's generated query text is logged together with
                                    // the exception to help trace the failure.
                                    ExceptionLog.WriteExceptionLog(ex, datacontrol.DataEngine.ServerModeDataProvider.GeneratedQueryText, "UpdateExpressionInEachDashboardReport");
                                }
                                AlertBox.Show(ex.Message);
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
#endregion
