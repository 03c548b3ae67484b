using Prism.Commands;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;

#if CODE_ANALYSIS
using System.Diagnostics.CodeAnalysis;
#endif
namespace DashboardApplication.DataConnection.ViewModel
{
    #region Namespace

    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.Windows;
    using System.Data;
    using System.Security.Permissions;
    using System.Security.Principal;
    using System.Data.SqlClient;
    using Npgsql;
    using Syncfusion.UI.Xaml.Grid;
    using Syncfusion.Dashboard.Base;
    using DashboardApplication.Modules.Controls;
    using DashboardApplication.ViewModel;
    using Enum = System.Enum;
    using Application = System.Windows.Application;
    using Syncfusion.Dashboard.Linq;
    using System.Data.SqlTypes;
    using Microsoft.AnalysisServices.AdomdClient;

    #endregion Namespace

    public partial class DataDesignViewModel : ViewModelBase, IDataDesignViewModel, IDisposable
    {
        #region Private Method

#if CODE_ANALYSIS
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
#endif
        private IDashboardDataItem GetDashboardItemForEachReport(bool isFromPreviewClick, IDashboardDataItem dashboardItem, DashboardReport currentDashboardReport)
        {
            // Get unique report for Common Data Soruce blending report
            foreach (var dataSourceReport in currentDashboardReport.WidgetCollection.Values.ToList()
                .Where(addedcontrol => addedcontrol is IDashboardDataItem && (addedcontrol as IDashboardDataItem).DataEngine != null &&
                (((addedcontrol as IDashboardDataItem).DataEngine.DataSourceName == DataSourceName) || ((addedcontrol as IDashboardDataItem).DataEngine.BlendingDataSources != null && ((addedcontrol as IDashboardDataItem).DataEngine.BlendingDataSources.Contains(DataSourceName))))).
                Select(addedcontrol => { dashboardItem = addedcontrol as IDashboardDataItem; return ((addedcontrol as DashboardDataControl).IsInFilterArea) ? dashboardItem.CurrentDashboardReport.Reports.FindReportByName(dashboardItem.CurrentDashboardReport.FilterLayout.FilterName) : ((dashboardItem == null) ? null : dashboardItem.CurrentDashboardReport.Reports.FindReportByName(addedcontrol.Tag.ToString())); })
                .Where(relationReport => relationReport != null && dashboardItem != null))
            {
                var blendingSources = GetBlendingDataSourcesAndSchemas(dataSourceReport).Item1;
                if (dataSourceReport.DataSourceName == DataSourceName || blendingSources.Contains(DataSourceName))
                {
                    // Check for data query mode enabled
                    if (DataEngine.IsQueryMode)
                        CheckQueryModeReports(dashboardItem);
                    if (dashboardItem.DataEngine.ConnectionType != ConnectionProviderType.SqlServerAnalysisService)
                    {
                        // Check Schema has been modified or the corresponding data source connectionstring has been modified
                        isSchemaModified = CheckSchemaModified(dataSourceReport);
                        isDataTypeChanged = CheckDataTypeModified(dataSourceReport);
                        isFiscalDateChanged = CheckFiscalDateModified(dataSourceReport);
                        isEditedConnection = mainWindowViewModel.EditedDataSourceNames != null && mainWindowViewModel.EditedDataSourceNames.Contains(dashboardItem.DataEngine.DataSourceName);
                    }
                    else
                    {
                        isSchemaModified = CheckSsasSchemaModified(dataSourceReport);
                        isDataTypeChanged = CheckSsasDataTypeModified(dataSourceReport);
                        isEditedConnection = mainWindowViewModel.EditedDataSourceNames != null && mainWindowViewModel.EditedDataSourceNames.Contains(dashboardItem.DataEngine.DataSourceName);
                    }
                    if (isSchemaModified || isEditedConnection || isDataTypeChanged || IsEditedInitialFilter || IsStoredProcedureModified || IsConnectionEdited || IsQueryChanged || isFiscalDateChanged)
                    {
                        // Check the report has been changed in filter layout area
                        if ((dashboardItem as DashboardDataControl).IsInFilterArea)
                        {
                            // Assign the latest control to the variable for updating the filterlayout area
                            if ((dashboardItem as DashboardDataControl).IsInGlobalFilterArea)
                                dashboardItem = mainWindow.GlobalFilterDashboardReport.WidgetCollection.Values.FirstOrDefault(i => i.Name == mainWindow.GlobalFilterDashboardReport.FilterLayout.FilterName) as DashboardDataControl;
                            else
                                dashboardItem = currentDashboardReport.WidgetCollection.Values.FirstOrDefault(i => i.Name == currentDashboardReport.FilterLayout.FilterName) as DashboardDataControl;
                        }
                        //Call RefreshReltionalReport method to update the report with modified schema
                        if (blendingSources.Count > 1 && dataSourceReport.ReportName != dashboardItem.CurrentDashboardReport.FilterLayout.FilterName)
                        {
                            // Check if more than one connection or ssas connection exists on the current blending report
                            // If more than one connetion exists update that widget along with other widget contiaining its connection else update only that widget
                            if (!DashboardDesigner.ConnectionStringDiffered(blendingSources))
                                RefreshRelationalReportForBlending(dashboardItem as DashboardDataControl, isEditedConnection, isSchemaModified, isDataTypeChanged, false, isFiscalDateChanged, blendingSources);
                            else
                                mainWindow.DashboardDesigner.RefreshWidgetForBlending(dashboardItem.DataEngine.DataSourceName);
                        }
                        else
                            RefreshReltionalReport(dashboardItem as DashboardDataControl, isEditedConnection, isSchemaModified, isDataTypeChanged, isFromPreviewClick, isFiscalDateChanged, currentDashboardReport);

                    }
                    // Initialize the variable to avoid unwanted data re-processing of reports.
                    isSchemaModified = false;
                    isDataTypeChanged = false;
                    isEditedConnection = false;
                }
            }
            return dashboardItem;
        }

        /// <summary>
        /// Check data query mode or not , modify the report schemas
        /// </summary>
        internal void CheckQueryModeReports(IDashboardDataItem dashboardItem)
        {
            var dashboardreport = dashboardItem.CurrentDashboardReport;
            var controlReport = dashboardreport.Reports.FindReportByName((dashboardItem as DashboardDataControl).Tag.ToString());
            var toBeRemoved = new List<SchemaInfo>();

            if (controlReport != null)
            {
                //find out schemainfo from schemainfocollection object
                var schemaInfoCollection = new List<SchemaInfo>();
                SchemaInfoCollectionDetails.ForEach(i => { schemaInfoCollection.AddRange(i.SchemaInfoCollection); });
                var curentSchemaInfoCollection = new List<SchemaInfo>();
                curentSchemaInfoCollection = controlReport.ColumnElements.Concat(controlReport.RowElements).Concat(controlReport.Calculations).ToList();

                if (controlReport.IsCustomWidget)
                {
                    foreach (var customElements in controlReport.CustomWidgetElements)
                        curentSchemaInfoCollection = curentSchemaInfoCollection.Concat(customElements.CustomElements.ToList()).ToList();
                }

                var clonSchemaCollection = new List<SchemaInfo>();

                foreach (var schema in curentSchemaInfoCollection)
                {
                    clonSchemaCollection.Add(schema.Clone() as SchemaInfo);
                }
                foreach (var schema in clonSchemaCollection)
                {
                    {
                        if (!schemaInfoCollection.Any(i => (i.Caption == schema.Caption)))
                            toBeRemoved.AddRange(curentSchemaInfoCollection.Where(schemaInfo => schemaInfo.Caption == schema.Caption));
                    }
                }
                // Check whether schema collection or not.
                if (toBeRemoved != null && toBeRemoved.Count > 0)
                {
                    // Remove all akready added schemas from report.
                    toBeRemoved.ForEach(schemaInfo =>
                    {
                        if (controlReport.ColumnElements.Remove(schemaInfo)) return;
                        if (controlReport.RowElements.Remove(schemaInfo)) return;
                        if (controlReport.IsCustomWidget)
                        {
                            foreach (var customWidget in controlReport.CustomWidgetElements)
                            {
                                if (customWidget.CustomElements.Remove(schemaInfo)) return;
                            }
                        }
                        controlReport.Calculations.Remove(schemaInfo);
                    });

                    dashboardItem.DataEngine.NotifyOnActiveColumnsChanged(CurrentDashboardReport.ActiveReport);
                }
            }
        }

        /// <summary>
        /// Reset already added schemas reference with new schema object.
        /// </summary>
        internal void ResetReportInformation()
        {
            var newSchemaInfoCollection = new List<SchemaInfo>();
            var oldSchemaInfoCollection = new List<SchemaInfo>();
            SchemaInfoCollectionDetails.ForEach(i => { newSchemaInfoCollection.AddRange(i.SchemaInfoCollection); });
            TempSchemaInfoCollectionDetails.ForEach(i => { oldSchemaInfoCollection.AddRange(i.SchemaInfoCollection); });
            foreach (var designer in mainWindow.DashboardDesignerCollection)
            {
                var currentReport = designer.CurrentDashboardReport;
                ReplacingNewKeyForEachReport(newSchemaInfoCollection, oldSchemaInfoCollection, currentReport);
            }
            if (mainWindow.GlobalFilterDashboardReport != null)
            {
                if (mainWindow.GlobalFilterDashboardReport.Reports?.Count > 0)
                {
                    var currentReport = mainWindow.GlobalFilterDashboardReport;
                    ReplacingNewKeyForEachReport(newSchemaInfoCollection, oldSchemaInfoCollection, currentReport);
                }
            }
        }

        private void ReplacingNewKeyForEachReport(List<SchemaInfo> newSchemaInfoCollection, List<SchemaInfo> oldSchemaInfoCollection, DashboardReport dashboardReport)
        {
            foreach (RelationalReport baseReport in dashboardReport.Reports)
            {
                if (baseReport.DataSourceName == DataSourceName)
                {
                    var currentSchemaInfoCollection = new List<SchemaInfo>();
                    currentSchemaInfoCollection = baseReport.ColumnElements.Concat(baseReport.RowElements).Concat(
                    baseReport.Calculations).Concat(baseReport.KpiElements).ToList();
                    foreach (var schema in currentSchemaInfoCollection.ToList())
                    {
                        SchemaInfo temp = null;
                        temp = !schema.IsKpiSchema ? oldSchemaInfoCollection.Find(i => schema.Key.Equals(i.Key)) : null;
                        if (temp != null)
                        {
                            var column = newSchemaInfoCollection.Find(i => i.Caption.Equals(temp.Caption));
                            schema.Key = column != null ? column.Key : string.Empty;
                            schema.Expression = schema.IsExpression && column != null ? column.Expression.Clone() as ExpressionColumn : schema.Expression.Clone() as ExpressionColumn;
                        }
                        if (schema.IsTop)
                        {
                            temp = oldSchemaInfoCollection.Find(i => schema.TopMeasureName.Equals(i.UniqueColumnName));
                            if (temp != null)
                            {
                                var measure = newSchemaInfoCollection.Find(i => i.Caption.Equals(temp.Caption));
                                schema.TopMeasureName = measure != null ? measure.UniqueColumnName : string.Empty;
                            }
                        }
                        if (schema.HasCondition)
                        {
                            temp = oldSchemaInfoCollection.Find(i => schema.ConditionMeasureName.Equals(i.UniqueColumnName));
                            if (temp != null)
                            {
                                SchemaInfo schemaInfo = newSchemaInfoCollection.Find(i => i.Caption.Equals(temp.Caption));
                                schema.ConditionMeasureName = schemaInfo != null ? schemaInfo.UniqueColumnName : string.Empty;
                            }
                        }
                        if (schema.IsCustomSortApplied)
                        {
                            var temp1 = oldSchemaInfoCollection.Find(i => schema.SortingInfo.FieldMeasureName.Equals(i.UniqueColumnName));
                            var temp2 = oldSchemaInfoCollection.Find(i => schema.SortingInfo.ColumnInfo.Key.Equals(i.Key));
                            if (temp1 != null && temp2 != null)
                            {
                                var info = newSchemaInfoCollection.Find(i => temp2.Caption.Equals(i.Caption));
                                var measure = newSchemaInfoCollection.Find(i => temp1.Caption.Equals(i.Caption));
                                schema.SortingInfo.ColumnInfo.Key = info != null ? info.Key : string.Empty;
                                schema.SortingInfo.FieldMeasureName = measure != null ? measure.UniqueColumnName : string.Empty;
                            }
                        }
                        if (schema.FilterInfo != null)
                        {
                            temp = oldSchemaInfoCollection.Find(i => schema.FilterInfo.ColumnInfo.Key.Equals(i.Key));
                            if (temp != null)
                            {
                                var info = newSchemaInfoCollection.Find(i => i.Caption.Equals(temp.Caption));
                                schema.FilterInfo.ColumnInfo.Key = info != null ? info.Key : string.Empty;
                            }
                        }
                        if (schema.IsKpiSchema)
                        {
                            var temp1 = oldSchemaInfoCollection.Find(i => schema.KpiInfo.ActualColumn.Key.Equals(i.Key));
                            var temp2 = oldSchemaInfoCollection.Find(i => schema.KpiInfo.TargetColumn.Key.Equals(i.Key));
                            if (temp1 != null && temp2 != null)
                            {
                                var measure1 = newSchemaInfoCollection.Find(i => temp1.Caption.Equals(i.Caption));
                                var measure2 = newSchemaInfoCollection.Find(i => temp2.Caption.Equals(i.Caption));
                                schema.KpiInfo.ActualColumn.Key = measure1 != null ? measure1.Key : string.Empty;
                                schema.KpiInfo.TargetColumn.Key = measure2 != null ? measure2.Key : string.Empty;
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
