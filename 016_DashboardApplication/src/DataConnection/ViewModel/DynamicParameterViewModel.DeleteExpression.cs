/*
 * Removes calculated expression fields and cleans up what depends on them, mainly when a dashboard
 * parameter they reference is deleted or changed. DeleteExpressionIfDashboardParameterUsed walks
 * every data source in DataSourceWizardViewModel.RdbDictionary on the UI dispatcher, finds
 * expression columns that refer to the parameter, and passes each one, with its inner expressions,
 * to DeleteExpressionAction. That method clears Top-N links, removes the field from the
 * connection's and the data design view's schema lists, refreshes the open control designer, and
 * then pushes the removal into every dashboard report through UpdateExpressionColumn. It also
 * flags the data source in mainwindow.UpdateExpressionChanges, and the dispatcher loop reads that
 * flag to refresh the data grid once and clear it. GetParameters and GetParameterizedDataSource
 * separately find web data sources whose URL uses a given parameter.
 */
using DashboardApplication.CustomControls;
using DashboardApplication.CustomControls.AlertWindows;
using DashboardApplication.DashboardControls;
using DashboardApplication.DataConnection.DataProvider.DataAccess;
using DashboardApplication.DataConnection.Model;
using DashboardApplication.DataConnection.Views;
using DashboardApplication.Localization;
using DashboardApplication.Modules;
using DashboardApplication.Modules.Controls;
using DashboardApplication.ViewModel;
using DashboardApplication.Views;
using Prism.Events;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace DashboardApplication.DataConnection.ViewModel
{
    public partial class DynamicParameterViewModel : ViewModelBase
    {
        /// <summary>
        /// Returns the data sources whose URL holds a @{{...}} token naming either the new or the
        /// old parameter. As a side effect it rewrites IsParameterized on every connection that has
        /// a URL, including those it does not return. When dynamicParameterModel is null it returns
        /// an empty list.
        /// </summary>
        private List<RelationalConnectionProperties> GetParameterizedDataSource(DynamicParameterModel dynamicParameterModel, DashboardParameter oldParameter)
        {
            var rdbDictionary = DataSourceWizardViewModel.RdbDictionary;

            List<RelationalConnectionProperties> relationalProperties =
                new List<RelationalConnectionProperties>();
            foreach (KeyValuePair<string, RelationalConnectionProperties> dataSource in rdbDictionary)
            {
                // Parameter names are taken from the URL first, and only names that exist in the
                // dynamic query parameter list are kept.
                var containingparameters = GetParameters(dataSource.Value.ConnectionParameters.Url);
                // When there is a URL, the flag is recomputed against the current dynamic query
                // parameters. When there is none, the stored value is kept.
                dataSource.Value.ConnectionParameters.IsParameterized = !string.IsNullOrEmpty(dataSource.Value.ConnectionParameters.Url) ?
                     WebDataConnectorViewModel.IsParameterizedURL(dataSource.Value.ConnectionParameters, mainwindow.ViewModel.DynamicQueryParameters)
                    : dataSource.Value.ConnectionParameters.IsParameterized;
                var relationalConnection = new RelationalConnectionProperties();

                // All three checks must hold, so a data source with no URL is never returned, even
                // if it is flagged as parameterized.
                if (dynamicParameterModel != null &&
                    dataSource.Value.ConnectionParameters.IsParameterized &&
                    !string.IsNullOrEmpty(dataSource.Value.ConnectionParameters.Url))
                {
                    // Matching either name means a URL that is still written with the old
                    // parameter's name is also found.
                    if (containingparameters.Any(i => i.Equals(dynamicParameterModel.ParameterName) || i.Equals(oldParameter.ParameterName)))
                    {
                        relationalConnection = dataSource.Value;
                        relationalProperties.Add(relationalConnection);
                    }
                }
            }
            return relationalProperties;
        }
        /// <summary>
        /// Collects the distinct parameter names that a URL references through @{{name}} tokens,
        /// keeping only names that match a parameter in
        /// mainwindow.ViewModel.DynamicQueryParameters. A null or empty URL gives an empty list.
        /// </summary>
        private List<string> GetParameters(string url)
        {
            var queryParameterNames = new List<string>();
            // The lazy pattern makes two tokens in one URL match separately instead of as one long
            // span.
            Regex regex = new Regex("@{{(.+?)}}");
            if (!string.IsNullOrEmpty(url))
            {
                // Each pass moves to the next non-overlapping match, and the loop ends when
                // Success is false.
                for (Match m = regex.Match(url); m.Success; m = m.NextMatch())
                {
                    var value = m.Value.ToString();
                    // The name is cut out by position rather than from the capture group: the
                    // first four characters and the last two characters of the matched text are
                    // dropped.
                    var parameterValue = value.Substring(4);
                    parameterValue = parameterValue.Substring(0, parameterValue.Length - 2);

                    // Names are compared case-sensitively, and a name already collected is skipped
                    // so each one appears only once.
                    if (mainwindow.ViewModel.DynamicQueryParameters.Any((param) => param.ParameterName.Equals(parameterValue))
                        && !queryParameterNames.Any((i) => i.Equals(parameterValue)))
                    {
                        queryParameterNames.Add(parameterValue);
                    }
                }
            }
            return queryParameterNames;
        }

        /// <summary>
        /// Reports whether any expression field in any data source is flagged as using a dashboard
        /// parameter and lists this parameter's ID, either bare or joined by a hyphen to the
        /// DateFrom or DateTo value. It returns at the first match and returns false when there are
        /// no data sources.
        /// </summary>
        private bool CheckParameterInExpressionEditor(DynamicParameterModel selectedparameter)
        {
            List<string> Expressions = new List<string>();
            FindingDashboardParameterInExpression(Expressions, selectedparameter);
            foreach (var DataSource in DataSourceWizardViewModel.RdbDictionary.Values)
            {
                foreach (var SchmeaFields in DataSource.SchemaDetails)
                {
                    foreach (var SchmeaFilds in SchmeaFields.SchemaInfoCollection)
                    {

                        // Only expression fields marked IsDashboardParameter are inspected. Their
                        // DashboardParameter list holds ID strings, not parameter names.
                        if (SchmeaFilds.IsExpression && SchmeaFilds.Expression.IsDashboardParameter)
                        {
                            if (SchmeaFilds.Expression.DashboardParameter.Any(i => i == selectedparameter.ParameterID.ToString()
                                 || i.Equals(selectedparameter.ParameterID + "-" + CustomDateMode.DateFrom.ToString())
                                || i.Equals(selectedparameter.ParameterID + "-" + CustomDateMode.DateTo.ToString())))
                                return true;
                        }

                    }
                }


            }
            return false;
        }

        /// <summary>
        /// Finds expression fields in every data source that reference the parameter and deletes
        /// them together with their inner expressions. It then refreshes the data grid for each
        /// data source whose expression flag is set. The work runs through Dispatcher.Invoke at
        /// Background priority, which is synchronous, so the caller waits until the UI thread has
        /// run it.
        /// </summary>
        private void DeleteExpressionIfDashboardParameterUsed(DynamicParameterModel Selectedparameter)
        {
            var DataSourceWizardView = DataSourceWizardViewModel.RdbDictionary;

            Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(delegate
            {


                // A new calculated-field window is built and stored in the CalculatedFieldWindow
                // member. DeleteExpressionAction later reads that member to set ExpressionFields
                // and IsManualSelectionChangeCall.
                CalculatedFieldWindow = new CalculatedFieldWindow(
          new CalculatedFieldViewModel(new CalculatedFieldDataProvider(),
          IEventAggregator, new AlertBoxDialogService()))
                {
                    Owner = mainwindow
                };
                // These two are declared once for the whole run and are not reset for each data
                // source or column.
                SchemaInfo schema = null;
                ExpressionResult expressionresult = null;
                CalculatedFieldWindow.ViewModel.SetFunctions();
                foreach (KeyValuePair<string, RelationalConnectionProperties> Datasource in DataSourceWizardView)
                {
                    // Setting ConnectionProperties points the view model at this data source, and
                    // ColumnSchemaInformation is read right after the assignment.
                    CalculatedFieldWindow.ViewModel.ConnectionProperties = Datasource.Value;
                    if (CalculatedFieldWindow.ViewModel.ColumnSchemaInformation.Count > 0)
                    {

                        foreach (var schemaInformation in CalculatedFieldWindow.ViewModel.ColumnSchemaInformation)
                        {

                            if (schemaInformation.IsExpression)
                            {
                                {
                                    // The ID match uses the same three forms as
                                    // CheckParameterInExpressionEditor: the bare ID, and the ID
                                    // joined by a hyphen to DateFrom or to DateTo.
                                    if (schemaInformation.Expression.DashboardParameter.Any(i => i == Selectedparameter.ParameterID.ToString()
                                 || i == Selectedparameter.ParameterID.ToString() + '-' + CustomDateMode.DateFrom
                                 || i == Selectedparameter.ParameterID.ToString() + '-' + CustomDateMode.DateTo))
                                    {
                                        var tempExpression = schemaInformation.Expression.DisplayText;
                                        List<string> Expressions = new List<string>();
                                        FindingDashboardParameterInExpression(Expressions, Selectedparameter);
                                        // A second test needs the display text to contain a
                                        // bracketed token built from oldSelectedParameter, such as
                                        // [Region] for a parameter named Region. If no old
                                        // parameter with this ID is stored, Expressions is empty
                                        // and this test never passes.
                                        if (Expressions.Any((i) => tempExpression.Contains(i)))
                                        {
                                            schema = schemaInformation;
                                        }
                                        if (schema != null)
                                        {
                                            // FindAllInnerExpressions returns a dialog result
                                            // together with the list of schema entries to delete
                                            // for this column.
                                            expressionresult = CalculatedFieldWindow.ViewModel.FindAllInnerExpressions(schema);
                                            if (expressionresult.Result == MessageBoxResult.Cancel)
                                            {
                                                // Cancel leaves the whole dispatcher delegate, so
                                                // later data sources are not scanned and the grid
                                                // refresh below does not run.
                                                return;
                                            }
                                            if (expressionresult.Result == MessageBoxResult.None)
                                            {
                                                expressionresult.SchemaInformation.ForEach(delegate (SchemaInfo i)
                                                {
                                                    // Passing relatedExp as true makes
                                                    // DeleteExpressionAction remove each field without
                                                    // asking again, even when a dashboard control uses
                                                    // it.
                                                    DeleteExpressionAction(i, true, Datasource.Value);
                                                });
                                            }
                                            else
                                            {
                                                expressionresult.SchemaInformation.ForEach(delegate (SchemaInfo i)
                                                {
                                                    DeleteExpressionAction(i, true, Datasource.Value);
                                                });
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // DeleteExpressionAction sets this flag for each data source it changes. The
                    // grid is refreshed once per flagged data source, and the flag is cleared only
                    // when that refresh runs, which never happens for OLAP connections or without
                    // a data design view.
                    if (mainwindow.UpdateExpressionChanges.Count > 0
                            && mainwindow.UpdateExpressionChanges.Keys.Contains(Datasource.Key)
                            && mainwindow.UpdateExpressionChanges[Datasource.Key] && (mainwindow.DashboardDesigner.DataDesignView != null))
                    {
                        if (mainwindow.DashboardDesigner.DataDesignView.ViewModel != null &&
                            mainwindow.DashboardDesigner.DataDesignView.ViewModel.ConnectionType !=
                            Syncfusion.Dashboard.Base.Data.ConnectionProviderType.Olap)
                        {
                            mainwindow.DashboardDesigner.DataDesignView.ViewModel.UpdateDataGridData();
                            mainwindow.UpdateExpressionChanges[Datasource.Key] = false;
                        }
                    }
                }
            }));
        }


        /// <summary>
        /// Fills Expressions with the bracketed tokens under which the parameter appears in
        /// expression text. Only the ID comes from Selectedparameter, while the name and the
        /// date-range setting come from oldSelectedParameter. Nothing is added unless
        /// oldSelectedParameter's ID string equals Selectedparameter's ID as text.
        /// </summary>
        private void FindingDashboardParameterInExpression(List<string> Expressions, DynamicParameterModel Selectedparameter)
        {
            if (oldSelectedParameter != null)
            {
                if (oldSelectedParameter.ParameterID == Selectedparameter.ParameterID.ToString())
                {
                    if (oldSelectedParameter.IsEnableDateRange)
                    {
                        // A date-range parameter gives two tokens, each made of the name, a dot
                        // and the DateFrom or DateTo value inside brackets.
                        Expressions.Add("[" + oldSelectedParameter.ParameterName + "." + CustomDateMode.DateFrom.ToString() + "]");
                        Expressions.Add("[" + oldSelectedParameter.ParameterName + "." + CustomDateMode.DateTo.ToString() + "]");
                    }
                    else
                        Expressions.Add("[" + oldSelectedParameter.ParameterName + "]");
                }
            }
        }

        /// <summary>
        /// Deletes one expression field from a data source and cleans up everything that refers to
        /// it. When relatedExp is true, the confirmation prompt for fields used by dashboard
        /// controls is skipped. schema must not be null, because the last step reads
        /// schema.DataSourceName.
        /// </summary>
        internal void DeleteExpressionAction(SchemaInfo schema, bool relatedExp, RelationalConnectionProperties relationalConnectionProperties)
        {
            if (schema != null)
            {
                // In every report of the connection, Top-N settings that rank by this field are
                // cleared before any prompt, so they are cleared even if the user later declines.
                // An element matches when its TopMeasureName, with the first five characters
                // dropped, equals the field's UniqueColumnName.
                foreach (var relationalReport in relationalConnectionProperties.Reports)
                {
                    (from k in (from j in (relationalReport.ColumnElements).Concat(relationalReport.RowElements.Concat(relationalReport.Calculations.Concat(relationalReport.TopNFilterElements)))
                                 where (j.IsTop) && (j.TopMeasureName.Substring(5) == schema.UniqueColumnName)
                                 select j)
                      select k).ForEach(delegate (SchemaInfo j)
                      {
                          j.TopMeasureName = null;
                          j.IsTop = false;
                          j.TopCount = 0;
                          // The element stays a filter only if it still has filter values once the
                          // Top-N part is removed.
                          j.IsFilter = j.FilterValues.Count > 0;
                      });
                }
                // The field counts as configured if any designer's current report, or the global
                // filter report, binds it as a row, column or calculation.
                if (mainwindow.DashboardDesignerCollection.Any(i => FindConfiguredColumn(schema, i.Designer.CurrentDashboardReport)) ||
                    FindConfiguredColumn(schema, mainwindow.GlobalFilterDashboardReport))
                {
                    // When relatedExp is true, the answer is taken as Yes and no alert is shown.
                    var result = relatedExp ? MessageBoxResult.Yes : AlertBox.Show(
                                   ResourceWrapper.ExpressionEditorConfiguredControlDeleteAlertMessage,
                                   MessageBoxButton.YesNo,
                                   MessageBoxImage.Warning,
                                   MessageBoxResult.None,
                                   MessageBoxOptions.None);
                    if (result == MessageBoxResult.Yes)
                    {
                        if (schema != null)
                        {
                            relationalConnectionProperties.SchemaDetails.ForEach(delegate (SchemaInfo i)
                            {
                                // Only the group titled Expression Fields holds expression
                                // columns, and here a match needs both ColumnName and
                                // DataSourceName. If Find returns nothing, Remove receives null
                                // and removes nothing.
                                if (i.ColumnName == "Expression Fields")
                                {
                                    SchemaInfo item = i.SchemaInfoCollection.Find(delegate (SchemaInfo j)
                                    {
                                        return (j.ColumnName == schema.ColumnName) && (j.DataSourceName == schema.DataSourceName);
                                    });

                                    i.SchemaInfoCollection.Remove(item);
                                }

                            });

                            // The data design view keeps its own schema list, so the field is
                            // removed there as well when that view is open.
                            if (mainwindow.DashboardDesigner.DataDesignView != null &&
                                mainwindow.DashboardDesigner.DataDesignView.ViewModel != null)
                            {
                                mainwindow.DashboardDesigner.DataDesignView.ViewModel
                                    .SchemaInfoCollectionDetails.ForEach(delegate (SchemaInfo i)
                                    {
                                        if (i.ColumnName == "Expression Fields")
                                        {
                                            SchemaInfo item = i.SchemaInfoCollection.Find(delegate (SchemaInfo j)
                                            {
                                                return (j.ColumnName == schema.ColumnName) && (j.DataSourceName == schema.DataSourceName);
                                            });

                                            i.SchemaInfoCollection.Remove(item);
                                        }

                                    });
                            }
                            mainwindow.EnableLightBoxEffect = false;

                            if (mainwindow.DesignerTab.SelectedItem is DesignerTabItem && (mainwindow.DesignerTab.SelectedItem as DesignerTabItem).ContentType == DesignerTabItemType.Control)
                            {

                                ControlDesigner ControDesigner = (mainwindow.DesignerTab.SelectedItem as DesignerTabItem).Content as ControlDesigner;

                                // The open control designer is refreshed only when the name of its
                                // selected data source is a key in RdbDictionary.
                                if (ControDesigner != null &&
                                    DataSourceWizardViewModel.RdbDictionary.Any(x => x.Key == Convert.ToString(ControDesigner.DataSourceList.SelectedItem, CultureInfo.InvariantCulture)))
                                {

                                    RelationalConnectionProperties relationalConnectionProperty = DataSourceWizardViewModel.RdbDictionary[Convert.ToString(ControDesigner.DataSourceList.SelectedItem, CultureInfo.InvariantCulture)];

                                    if (relationalConnectionProperty != null)
                                    {

                                        ControDesigner.DatasetDesigner.IsCubeData = relationalConnectionProperty.TempConnectionType == Syncfusion.Dashboard.Base.Data.ConnectionProviderType.Olap;
                                        // RelationalDataSource is set to null first, so the
                                        // designer receives a different value before the schema
                                        // list is assigned again.
                                        ControDesigner.DatasetDesigner.RelationalDataSource = null;
                                        ControDesigner.DatasetDesigner.RelationalDataSource = relationalConnectionProperty.SchemaDetails;

                                    }
                                }

                            }
                            // After that, every dashboard report bound to this data source is
                            // updated for the removed column.
                            UpdateExpressionColumn(schema, true);
                        }
                        if (CalculatedFieldWindow != null)
                            CalculatedFieldWindow.ViewModel.IsManualSelectionChangeCall = true;
                    }
                    else
                    {
                        // Answering No returns here, which leaves the expression list and the
                        // UpdateExpressionChanges flag below untouched, although the Top-N
                        // settings were already cleared.
                        return;
                    }
                }

                else
                {
                    // No control uses the field, so it is removed without a prompt. It is matched
                    // by Key in the connection's schema, but by ColumnName alone in the data
                    // design view.
                    if (schema != null)
                    {
                        relationalConnectionProperties.SchemaDetails.ForEach(delegate (SchemaInfo i)
                        {
                            if (i.ColumnName == "Expression Fields")
                            {
                                SchemaInfo item = i.SchemaInfoCollection.Find(delegate (SchemaInfo j)
                                {
                                    return (j.Key == schema.Key);
                                });

                                i.SchemaInfoCollection.Remove(item);
                            }

                        });

                        if (mainwindow.DashboardDesigner.DataDesignView != null &&
                            mainwindow.DashboardDesigner.DataDesignView.ViewModel != null)
                        {
                            mainwindow.DashboardDesigner.DataDesignView.ViewModel
                                .SchemaInfoCollectionDetails.ForEach(delegate (SchemaInfo i)
                                {
                                    if (i.ColumnName == "Expression Fields")
                                    {
                                        SchemaInfo item = i.SchemaInfoCollection.Find(delegate (SchemaInfo j)
                                        {
                                            return (j.ColumnName == schema.ColumnName);
                                        });

                                        i.SchemaInfoCollection.Remove(item);
                                    }

                                });
                        }
                    }
                    // The same control designer refresh as in the confirmed branch runs here.
                    if (mainwindow.DesignerTab.SelectedItem is DesignerTabItem && (mainwindow.DesignerTab.SelectedItem as DesignerTabItem).ContentType == DesignerTabItemType.Control)
                    {

                        ControlDesigner ControlDesigners = (mainwindow.DesignerTab.SelectedItem as DesignerTabItem).Content as ControlDesigner;

                        if (ControlDesigners != null &&
                            DataSourceWizardViewModel.RdbDictionary.Any(x => x.Key == Convert.ToString(ControlDesigners.DataSourceList.SelectedItem, CultureInfo.InvariantCulture)))
                        {

                            RelationalConnectionProperties relationalConnectionProperty = DataSourceWizardViewModel.RdbDictionary[Convert.ToString(ControlDesigners.DataSourceList.SelectedItem, CultureInfo.InvariantCulture)];

                            if (relationalConnectionProperty != null)
                            {

                                ControlDesigners.DatasetDesigner.IsCubeData = relationalConnectionProperty.TempConnectionType == Syncfusion.Dashboard.Base.Data.ConnectionProviderType.Olap;
                                ControlDesigners.DatasetDesigner.RelationalDataSource = null;
                                ControlDesigners.DatasetDesigner.RelationalDataSource = relationalConnectionProperty.SchemaDetails;

                            }
                        }

                    }
                    UpdateExpressionColumn(schema, true);
                }
            }

            // Every path that did not return gathers the connection's remaining expression column
            // names and hands them to the calculated-field window, if one exists.
            Collection<string> addedExpressionColumns = new Collection<string>();
            var schemaInformation = relationalConnectionProperties.SchemaDetails.Find(delegate (SchemaInfo i)
            {
                return i.Key == "[Expression].[Fields]";
            });
            if (schemaInformation != null)
            {
                schemaInformation.SchemaInfoCollection.ForEach(delegate (SchemaInfo i)
                  {
                      addedExpressionColumns.Add(i.ColumnName);

                  });
            }
            if (CalculatedFieldWindow != null)
                CalculatedFieldWindow.ViewModel.ExpressionFields = addedExpressionColumns;

            // Marks the data source as changed so DeleteExpressionIfDashboardParameterUsed
            // refreshes its data grid. A missing key is added and an existing one is set to true.
            if (!mainwindow.UpdateExpressionChanges.Keys.Contains(schema.DataSourceName))
                mainwindow.UpdateExpressionChanges.Add(schema.DataSourceName, true);
            else
                mainwindow.UpdateExpressionChanges[schema.DataSourceName] = true;
        }

        /// <summary>
        /// Returns true when a data control bound to the schema's data source uses the field's Key
        /// among the row, column or calculation elements of its report. Top-N filter elements are
        /// not checked, and a null schema gives false.
        /// </summary>
        private static bool FindConfiguredColumn(SchemaInfo schema, DashboardReport currentDashboardReport)
        {
            if (schema == null) return false;
            // A widget is taken when it is not in the filter area, or when it is the filter area
            // itself. Each widget is cast to DashboardControl for this test.
            foreach (FrameworkElement dashboardControl in currentDashboardReport.WidgetCollection.Values.Where((i) => !((i as DashboardControl).IsInFilterArea) || (i is DashboardFilterArea)))
            {
                IDashboardDataItem dataControl = dashboardControl as IDashboardDataItem;

                if (dataControl != null &&
                    dataControl.DataEngine != null &&
                    dataControl.DataEngine.DataSourceName == schema.DataSourceName)
                {
                    // A control's report is looked up by the name stored in its Tag.
                    var report = dataControl.CurrentDashboardReport.Reports.FindReportByName(dashboardControl.Tag.ToString());
                    if (report.RowElements.Any(i => i.Key.Equals(schema.Key))) return true;
                    if (report.ColumnElements.Any(i => i.Key.Equals(schema.Key))) return true;
                    if (report.Calculations.Any(i => i.Key.Equals(schema.Key))) return true;
                }//end if
            }//end foreach
            return false;

        }
        /// <summary>
        /// Applies the field change to every open designer's current report, and to the global
        /// filter report when its filter layout has at least one filter item. It then sets
        /// IsExpressionUpdated on the main designer.
        /// </summary>
        private void UpdateExpressionColumn(SchemaInfo schema, bool IsDelete)
        {
            foreach (DashboardDesigner designer in mainwindow.DashboardDesignerCollection)
            {
                UpdateExpressionForEachDashboardReport(schema, IsDelete, designer.CurrentDashboardReport);
            }
            if (mainwindow.GlobalFilterDashboardReport != null && mainwindow.GlobalFilterDashboardReport.FilterLayout != null && mainwindow.GlobalFilterDashboardReport.FilterLayout.FilterItems.Count > 0)
            {
                UpdateExpressionForEachDashboardReport(schema, IsDelete, mainwindow.GlobalFilterDashboardReport);
            }
            mainwindow.DashboardDesigner.IsExpressionUpdated = true;
        }

        /// <summary>
        /// For each data control bound to the schema's data source, this updates its report for a
        /// deletion when IsDelete is set and makes that report active. It then raises the
        /// active-columns and report-changed notifications on the control's dashboard report.
        /// </summary>
        private void UpdateExpressionForEachDashboardReport(SchemaInfo schema, bool IsDelete, DashboardReport currentDashboardReport)
        {


            foreach (FrameworkElement dashboardControl in currentDashboardReport.WidgetCollection.Values.Where((i) => !((i as DashboardControl).IsInFilterArea) || (i is DashboardFilterArea)))
            {
                IDashboardDataItem dataControl = dashboardControl as IDashboardDataItem;

                if (dataControl != null &&
                    dataControl.DataEngine != null &&
                    dataControl.DataEngine.DataSourceName == schema.DataSourceName)
                {
                    var report = dataControl.CurrentDashboardReport.Reports.FindReportByName(dashboardControl.Tag.ToString());
                    if (IsDelete)
                        this.ChangeModifiedDataSource(dataControl.CurrentDashboardReport, schema, report);
                    // The report has to be made active here because ActiveReport is read below.
                    dataControl.CurrentDashboardReport.SetActiveReport(dashboardControl.Tag.ToString());
                    DashboardDataControl dashboardDataControl = dashboardControl as DashboardDataControl;
                    try
                    {
                        Syncfusion.Dashboard.Base.Engine.EngineChangedEventArgs args =
                            new Syncfusion.Dashboard.Base.Engine.EngineChangedEventArgs();
                        if (dashboardDataControl != null)
                        {
                            args.CurrentReportName = dashboardDataControl.CurrentDashboardReport.ActiveReport.ReportName;
                            // args is replaced by the engine's result, and that result is what
                            // OnActiveColumnsChanged receives.
                            args = dashboardDataControl.DataEngine.NotifyOnActiveColumnsChanged(dashboardDataControl.CurrentDashboardReport.ActiveReport, schema);
                            dashboardDataControl.CurrentDashboardReport.OnActiveColumnsChanged(args);
                            dashboardDataControl.CurrentDashboardReport.NotifyOnReportChanged();
                        }
                    }
                    catch (Exception ex)
                    {

                        // A failure is logged with the engine's generated query text and shown in
                        // an error alert, and the loop then moves on to the next control.
                        if (dashboardDataControl != null)
                        {
                            ExceptionLog.WriteExceptionLog(ex, dashboardDataControl.DataEngine.ServerModeDataProvider.GeneratedQueryText, "UpdateExpressionForEachDashboardReport");
                        }
                        AlertBox.Show(ex.Message, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None, MessageBoxOptions.None);
                    }
                }//end if

            }//end foreach
        }
    }
}
