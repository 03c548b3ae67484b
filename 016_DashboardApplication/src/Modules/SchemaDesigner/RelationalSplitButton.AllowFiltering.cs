/*
 * Opens the filter editor for a schema column dropped on a dashboard widget, choosing between a
 * modal range-navigator dialog and the general filter box. For a filter-area host it first binds
 * the column's data engine and table, stops for date columns while data fetching is deferred, and
 * reads the range-or-list choice from the filter layout. The filter box is shown without blocking
 * and then filled with the candidate measures, the summary types and any top-N or condition
 * settings already saved on the column node. Applied results come back through view-model events
 * handled by ViewModel_RangeFilterExecuted and ViewModel_FilterExecuted.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DashboardApplication.ViewModel;
namespace DashboardApplication.Modules.SchemaDesigner
{
    public partial class RelationalSplitButton : Button
    {
        #region Private Methods

        /// <summary>
        /// Load a popup containing GridRowFilter for column and allow/disallow values to show on the chart.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(@"Microsoft.Design", @"CA1031:DoNotCatchGeneralExceptionTypes")]
        private void AllowFilltering(bool isRangeFilter)
        {
            // Only a filter-area host rebinds its engine and table here; other hosts keep the
            // DataEngine and ActiveControlTable already set on them.
            if (this.Host.ControlType == RelationalControlType.FilterArea)
            {
                // The engine is looked up by the column's own data source name, so a filter area
                // that mixes sources queries the right one.
                this.Host.DataEngine = DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary[this.SchemaInfoNode.DataSourceName].DataEngine;
                // The filter area is the widget whose key equals the host control's name; if none
                // matches, the cast below leaves filterArea null and the table is not switched.
                var filterItem = this.Host.CurrentDashboardReprt.WidgetCollection.FirstOrDefault(i => i.Key == Host.ControlName.Name);
                DashboardControls.DashboardFilterArea filterArea = filterItem.Value as DashboardControls.DashboardFilterArea;
                // Deferral applies only when the main window and the report both defer updates and
                // the column has no table recorded on the filter area yet, so it is a newly
                // dropped field with no fetched data.
                bool enableDefer = this.Host.ControlType == RelationalControlType.FilterArea
                && (Application.Current.MainWindow as MainWindow).EnableDeferUpdate && this.Host.CurrentDashboardReprt.IsWidgetDataFetchingDeferred && !filterArea.DroppedFieldTableInfo.ContainsKey(this.SchemaInfoNode.UniqueColumnName);
                if (filterArea != null)
                {
                    if (enableDefer)
                    {
                        // Both spellings of the date type are tested because the data type string
                        // is compared case-sensitively.
                        if (this.SchemaInfoNode.DataType == @"DateTime" || this.SchemaInfoNode.DataType == @"datetime")
                        {
                            // A deferred date column cannot be filtered yet, so the user is told
                            // to update the widget and no filter UI opens.
                            CustomControls.AlertBox.Show(Localization.ResourceWrapper.UpdateWidget, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.None, MessageBoxOptions.None);
                            return;
                        }
                    }
                    if (!enableDefer)
                    {
                        // The active table becomes the one recorded for this column, so the popups
                        // below read values from that table.
                        this.Host.CurrentDashboardReprt.ActiveReport.ActiveControlTable = filterArea.DroppedFieldTableInfo[this.SchemaInfoNode.UniqueColumnName];
                    }
                }
                if (!enableDefer)
                {
                    // For a non-deferred filter area the passed flag is replaced: it becomes true
                    // only when the first filter item whose report holds this column is a range
                    // navigator widget.
                    isRangeFilter = this.Host.CurrentDashboardReprt.FilterLayout.FilterItems.FirstOrDefault(i => i.RelationalReport.ColumnElements.Any(j => j.UniqueColumnName == this.SchemaInfoNode.UniqueColumnName)).WidgetType == Syncfusion.Dashboard.Base.Serialization.ItemType.RangeNavigatorFilter;
                }
            }
            if (isRangeFilter)
            {
                // The range navigator takes the same column, table, report and engine that the
                // filter box would receive below.
                DashboardApplication.Views.UserControls.RangeNavigatorFilter rangefilter = new DashboardApplication.Views.UserControls.RangeNavigatorFilter(this._mainWindowViewModel);
                rangefilter.ViewModel.SchemaNode = this.SchemaInfoNode;
                rangefilter.ViewModel.Table = this.Host.CurrentDashboardReprt.ActiveReport.ActiveControlTable;
                rangefilter.ViewModel.DashboardReport = this.Host.CurrentDashboardReprt;
                rangefilter.ViewModel.DataEngine = this.Host.DataEngine;
                // Dropping the previous subscription before adding the new one keeps only one
                // handler per button, so reopening the dialog does not apply a customization
                // several times or to an older dialog's view model.
                this._iEventAggregator.GetEvent<DashboardApplication.ViewModel.FieldCustomization.FieldCustomizationExecution>().Unsubscribe(this.FieldCustomizationSubscription);
                // The lambda captures this dialog's view model, so results are applied with the
                // state the user edited here.
                this.FieldCustomizationSubscription = this._iEventAggregator.GetEvent<DashboardApplication.ViewModel.FieldCustomization.FieldCustomizationExecution>().Subscribe(i => ViewModel_RangeFilterExecuted(rangefilter.ViewModel, i));
                // ShowDialog blocks until the dialog closes, so Dispose runs only after the user
                // is done.
                rangefilter.ShowDialog();
                rangefilter.Dispose();
                return;
            }
            // The filter box is shown without blocking, so this method returns while it stays open
            // and its result arrives later through FilterExecuted.
            Views.UserControls.FilterBox filterPopup = new Views.UserControls.FilterBox();
            filterPopup.Show();
            CustomControls.AlertBox alertBox = new CustomControls.AlertBox();
            alertBox.AbortButton.Visibility = System.Windows.Visibility.Collapsed;
            alertBox.WaitingText = Localization.ResourceWrapper.WaitingIndicatorSubtitleDataFetch;
            alertBox.WaitingHeaderText = Localization.ResourceWrapper.WaitingIndicatorTitleDataFetch;
            alertBox.IsBusy = false;
            try
            {
                filterPopup.ViewModel.SchemaNode = this.SchemaInfoNode;
                // A column that is already filtered restores its include or exclude mode;
                // otherwise the box's default mode is kept.
                filterPopup.ViewModel.IsInclude = this.SchemaInfoNode.IsFilter ? this.SchemaInfoNode.IsInclude : filterPopup.ViewModel.IsInclude;
                filterPopup.ViewModel.Table = this.Host.CurrentDashboardReprt.ActiveReport.ActiveControlTable;
                filterPopup.ViewModel.DashboardReport = this.Host.CurrentDashboardReprt;
                // With multi-source joins the host engine spans several sources, so the engine of
                // the column's own source is used; otherwise the host engine is shared.
                filterPopup.ViewModel.DataEngine = this.Host.DataEngine.MultiDataSourceJoinRelations != null && this.Host.DataEngine.MultiDataSourceJoinRelations.Count > 0 ? DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary[this.SchemaInfoNode.DataSourceName].DataEngine : this.Host.DataEngine;
                filterPopup.ViewModel.IsTopFilter = this.SchemaInfoNode.IsTop;
                filterPopup.ViewModel.IsCustomSort= this.SchemaInfoNode.IsCustomSortApplied;
                filterPopup.ViewModel.IsTopNDateFormat = this.SchemaInfoNode.IsTopNDateFormat;
                filterPopup.ViewModel.HasCondition = this.SchemaInfoNode.HasCondition;
                // Every opening starts with the equals condition; a saved condition replaces it
                // further down.
                filterPopup.ViewModel.SelectedCondition = DashboardApplication.Localization.ResourceWrapper.GridCustomizationConditionalFormattingHeaderTextConditionTypeValuesEquals;
                // The handler is attached before the view model is filled, so any later execution
                // from the box reaches ViewModel_FilterExecuted.
                filterPopup.ViewModel.FilterExecuted += new ViewModel.FilterBoxViewModel.FilterBoxEventHandler(ViewModel_FilterExecuted);
                var report = this.Host.CurrentDashboardReprt.ActiveReport;
                // Source properties are chosen the same way as the engine above: the column's own
                // source under multi-source joins, else the host engine's source.
                var dbProperties = this.Host.DataEngine.MultiDataSourceJoinRelations != null && this.Host.DataEngine.MultiDataSourceJoinRelations.Count > 0 ? DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary[this.SchemaInfoNode.DataSourceName] : DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary[this.Host.DataEngine.DataSourceName];
                if (dbProperties != null)
                {
                    // One collection gathers measures from every schema detail and is assigned
                    // back to Measures after each detail.
                    var accordianItemsses = new ObservableCollection<Measures>();
                    foreach (Syncfusion.Dashboard.Base.Data.SchemaInfo schemaInfo in dbProperties.SchemaDetails)
                    {
                        // For big-data CSV sources the measures are the child nodes of selected
                        // column nodes, not the columns themselves.
                        if (Host.DataEngine.ConnectionType == Syncfusion.Dashboard.Base.Data.ConnectionProviderType.RsBigDataCsv)
                        {
                            foreach (var item in schemaInfo.SchemaInfoCollection.Where(i => i.TreeNodeType == Syncfusion.Dashboard.Base.Serialization.NodeType.Column))
                            {
                                foreach (var childItem in item.SchemaInfoCollection)
                                {
                                    // The duplicate test is a substring match on unique names: an
                                    // existing measure named "Sales_Total" also blocks a column
                                    // named "Sales".
                                    if (!filterPopup.ViewModel.Measures.Any(i => i.UniqueColumnName.Contains(item.UniqueColumnName)) && item.IsSelected)
                                    {
                                        accordianItemsses.Add(new Measures()
                                        {
                                            AliasName = childItem.Caption,
                                            UniqueColumnName = childItem.UniqueColumnName
                                        });
                                        // SummaryDictionary maps each added measure's unique name
                                        // to its field type for the summary choices in the box.
                                        filterPopup.ViewModel.SummaryDictionary.Add(childItem.UniqueColumnName, childItem.ColumnType);
                                    }
                                }

                            }
                        
                        
                        }
                        else
                        {
                            foreach (Syncfusion.Dashboard.Base.Data.SchemaInfo item in schemaInfo.SchemaInfoCollection)
                            {
                                // The branches differ by whether the active report shows raw rows
                                // or aggregated data.
                                if (!Host.CurrentDashboardReprt.ActiveReport.IsRawData)
                                {
                                    // The DEL character marks raw-data column references inside
                                    // expression text.
                                    String rawDataColumnIndicator = '\u007F'.ToString();
                                    // For aggregated data an expression column passes even when
                                    // its name already appears, but any expression whose formatted
                                    // text references raw-data columns is left out; plain columns
                                    // need only be selected and not yet listed.
                                    if ((!filterPopup.ViewModel.Measures.Any(i => i.UniqueColumnName.Contains(item.UniqueColumnName)) || item.IsExpression) && item.IsSelected
                                        && (!item.IsExpression || (item.IsExpression && !item.Expression.FormattedExpression.Contains(rawDataColumnIndicator))))
                                    {
                                        accordianItemsses.Add(new Measures()
                                        {
                                            AliasName = item.Caption,
                                            UniqueColumnName = item.UniqueColumnName,
                                            IsAggregationExpression = item.IsExpression && item.IsAggregation,
                                            DataType = item.DataType,
                                            ActualDataType = item.ActualDataType
                                        });
                                        filterPopup.ViewModel.SummaryDictionary.Add(item.UniqueColumnName, item.ColumnType);
                                    }
                                }
                                else
                                {
                                    // For raw data only selected, non-aggregated measure or
                                    // calculated-measure columns qualify, since aggregated columns
                                    // cannot apply to individual rows.
                                    if (!filterPopup.ViewModel.Measures.Any(i => i.UniqueColumnName.Contains(item.UniqueColumnName)) || item.IsExpression)
                                    {
                                    
                                        if (item.IsSelected && !item.IsAggregation)
                                        {
                                            if (item.ColumnType==Syncfusion.Dashboard.Base.Data.FieldType.Measure||item.ColumnType==Syncfusion.Dashboard.Base.Data.FieldType.CalculatedMeasure)
                                            {
                                                accordianItemsses.Add(new Measures()
                                            {
                                                AliasName = item.Caption,
                                                UniqueColumnName = item.UniqueColumnName,
                                                IsAggregationExpression = item.IsExpression && item.IsAggregation,
                                                DataType = item.DataType,
                                                ActualDataType = item.ActualDataType
                                            });
                                                filterPopup.ViewModel.SummaryDictionary.Add(item.UniqueColumnName, item.ColumnType);
                                            }
                                        }
                                    }


                                }
                            }
                        }
                        filterPopup.ViewModel.Measures = accordianItemsses;
                    }
                    // Default summaries are set only when the widget has no column elements yet,
                    // judged by the first node of the first schema detail.
                    if (dbProperties.SchemaDetails[0].SchemaInfoCollection.Count > 0 && report.ColumnElements.Count == 0)
                    {
                        // A dimension node offers the dimension summaries and falls back to
                        // distinct count for top-N and condition when no summary is chosen.
                        if (dbProperties.SchemaDetails[0].SchemaInfoCollection[0].ColumnType == Syncfusion.Dashboard.Base.Data.FieldType.Dimension)
                        {
                            filterPopup.ViewModel.Summaries = filterPopup.ViewModel.DimensionSummary;
                            if (filterPopup.ViewModel.SelectedSummaryForTop == Syncfusion.Dashboard.Base.Engine.SummaryType.None)
                            {
                                filterPopup.ViewModel.SelectedSummaryForTop = Syncfusion.Dashboard.Base.Engine.SummaryType.DistinctCount;
                            }
                            if (filterPopup.ViewModel.SelectedSummaryForCondition == Syncfusion.Dashboard.Base.Engine.SummaryType.None)
                            {
                                filterPopup.ViewModel.SelectedSummaryForCondition = Syncfusion.Dashboard.Base.Engine.SummaryType.DistinctCount;
                            }
                        }
                        else
                        {
                            // An aggregating expression already yields its own aggregate, so both
                            // summaries are forced to Expression regardless of an earlier choice.
                            if (dbProperties.SchemaDetails[0].SchemaInfoCollection[0].IsExpression && dbProperties.SchemaDetails[0].SchemaInfoCollection[0].IsAggregation)
                            {
                                filterPopup.ViewModel.Summaries = filterPopup.ViewModel.AggregationExpressionSummary;

                                filterPopup.ViewModel.SelectedSummaryForTop = Syncfusion.Dashboard.Base.Engine.SummaryType.Expression;
                                filterPopup.ViewModel.SelectedSummaryForCondition = Syncfusion.Dashboard.Base.Engine.SummaryType.Expression;
                            }
                            else
                            {
                                // Plain measures default to Sum where no summary is chosen,
                                // leaving an earlier choice untouched.
                                filterPopup.ViewModel.Summaries = filterPopup.ViewModel.MeasureSummary;

                                if (filterPopup.ViewModel.SelectedSummaryForTop == Syncfusion.Dashboard.Base.Engine.SummaryType.None)
                                {
                                    filterPopup.ViewModel.SelectedSummaryForTop = Syncfusion.Dashboard.Base.Engine.SummaryType.Sum;
                                }
                                if (filterPopup.ViewModel.SelectedSummaryForCondition == Syncfusion.Dashboard.Base.Engine.SummaryType.None)
                                {
                                    filterPopup.ViewModel.SelectedSummaryForCondition = Syncfusion.Dashboard.Base.Engine.SummaryType.Sum;
                                }
                            }
                        }
                    }
                }


                // The widget's first value stands in the list as its source column, found by key and name (its box renames the field; joined tables may share a column name).
                var value = report.ColumnElements.FirstOrDefault(i => i.ColumnType == Syncfusion.Dashboard.Base.Data.FieldType.Measure);
                // The first measure's unique name is found by matching both key and column name
                // across all schema details; it stays null when the widget has no measure or no
                // node matches.
                var valueName = value == null ? null : dbProperties.SchemaDetails.SelectMany(s => s.SchemaInfoCollection).FirstOrDefault(i => i.Key == value.Key && i.ColumnName == value.ColumnName)?.UniqueColumnName;
                // A column that already has a top-N filter restores its order, count, measure,
                // summary, date format and others-group flag.
                if (this.SchemaInfoNode.IsTop)
                {
                    filterPopup.ViewModel.Mode = this.SchemaInfoNode.SortingOrder;
                    filterPopup.ViewModel.TopCount = this.SchemaInfoNode.TopCount;
                    // Stored top-N names carry a "Top_" prefix; Substring(4) drops its four
                    // characters, so "Top_Sales" gives "Sales".
                    String measureName = this.SchemaInfoNode.TopMeasureName.Contains("Top_") ? this.SchemaInfoNode.TopMeasureName.Substring(4) : this.SchemaInfoNode.TopMeasureName;
                    // If the stored name matches no listed measure, FirstOrDefault leaves no
                    // measure selected.
                    filterPopup.ViewModel.SelectedMeasureForTop = filterPopup.ViewModel.Measures.FirstOrDefault(i => i.UniqueColumnName == measureName);
                    filterPopup.ViewModel.SelectedSummaryForTop = this.SchemaInfoNode.TopNSummaryType;
                    if (filterPopup.ViewModel.IsTopNDateFormat)
                    {
                        filterPopup.ViewModel.SelectedDateTimeFormatForTop = Filters.GetLocalizedStringFromDateFormat(this.SchemaInfoNode.TopNDateFormat);
                    }
                    filterPopup.ViewModel.ShowOthersGroup = this.SchemaInfoNode.ShowOtherGroup;
                }
                else if (report.ColumnElements.Count > 0 && filterPopup.ViewModel.Measures.Count != 0)
                {
                    // Without a saved top-N filter the widget's value field is preselected,
                    // falling back to the first listed measure when it is absent from the list.
                    if (report.ColumnElements.Exists(i => i.ColumnType == Syncfusion.Dashboard.Base.Data.FieldType.Measure))
                    {
                        Measures topMeasure = filterPopup.ViewModel.Measures.FirstOrDefault(head => head.UniqueColumnName == valueName);
                        filterPopup.ViewModel.SelectedMeasureForTop = topMeasure != null ? topMeasure : filterPopup.ViewModel.Measures[0];
                    }
                    else
                    {
                        filterPopup.ViewModel.SelectedMeasureForTop = filterPopup.ViewModel.Measures[0];
                    }

                }
                if (this.SchemaInfoNode.HasCondition)
                {
                    // Condition names may carry the ten-character "Condition_" prefix, which is dropped.
                    String measureName = this.SchemaInfoNode.ConditionMeasureName.Contains("Condition_") ? this.SchemaInfoNode.ConditionMeasureName.Substring(10) : this.SchemaInfoNode.ConditionMeasureName;
                    // As with top-N, a stored name that matches no listed measure leaves the
                    // selection empty.
                    filterPopup.ViewModel.SelectedMeasureForCondition = filterPopup.ViewModel.Measures.FirstOrDefault(i => i.UniqueColumnName == measureName);
                    filterPopup.ViewModel.SelectedSummaryForCondition = this.SchemaInfoNode.ConditionSummaryType;
                    filterPopup.ViewModel.SelectedCondition = mainWindowViewModel.GetMeasureConditionString(this.SchemaInfoNode.MeasureConditions);
                    // Stored values are formatted with the invariant culture so decimal separators
                    // do not change with the user's locale.
                    filterPopup.ViewModel.SelectedValue = this.SchemaInfoNode.Values[0].ToString(System.Globalization.CultureInfo.InvariantCulture);
                    // A second value is restored only when the node stores more than one, as a
                    // two-value condition does.
                    if (this.SchemaInfoNode.Values.Count > 1)
                    {
                        filterPopup.ViewModel.SecondValue = this.SchemaInfoNode.Values[1].ToString(System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
                else if (report.ColumnElements.Count > 0 && filterPopup.ViewModel.Measures.Count != 0)
                {
                    // Without a saved condition the widget's value field is preferred, then the
                    // first listed measure.
                    Measures by = filterPopup.ViewModel.Measures.FirstOrDefault(head => head.UniqueColumnName == valueName);
                    filterPopup.ViewModel.SelectedMeasureForCondition = by != null ? by : filterPopup.ViewModel.Measures[0];
                }
                else if (filterPopup.ViewModel.Measures.Count > 0)
                {
                    filterPopup.ViewModel.SelectedMeasureForCondition = filterPopup.ViewModel.Measures[0];
                }
                if (this.Host.DataEngine != null)
                {
                    // With an engine present the value list is not capped.
                    filterPopup.ViewModel.MaxCount = int.MaxValue;
                }
                // Only expression columns change this flag: aggregating expressions disable
                // condition and top-N filtering, other expressions enable it, and plain columns
                // keep the default.
                if (filterPopup.ViewModel.SchemaNode.IsExpression)
                {
                    if (filterPopup.ViewModel.SchemaNode.IsAggregation)
                    {
                        filterPopup.ViewModel.EnableConditionAndTopNFilter = false;
                    }
                    else
                    {
                        filterPopup.ViewModel.EnableConditionAndTopNFilter = true;
                    }
                }
            }
            catch (Exception exception)
            {
                // Any failure while filling the box is logged and shown, and the already visible
                // filter box stays open with whatever was set before the failure.
                ExceptionLog.WriteExceptionLog(exception);
                CustomControls.AlertBox.Show(exception, MessageBoxImage.Error);
            }
            // The busy flag is cleared on both the success and failure paths.
            alertBox.IsBusy = false;
        }
        #endregion

    }
}
