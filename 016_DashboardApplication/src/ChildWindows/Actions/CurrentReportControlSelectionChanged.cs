/*
 * Rebuilds the linking dialog's per-dimension rows after a source widget is picked. Each binding
 * whose target dimension now points at a different widget is redirected to that widget, and its
 * column is cleared. Then each row's list of selectable source fields is recomputed from that
 * widget's report. A field qualifies only if it is a dimension with the same data type as the
 * master dimension, and a placeholder entry always heads the list. The rebuilt rows replace
 * FieldCollection in a single assignment at the end.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using DashboardApplication.ChildWindows.Views;
using DashboardApplication.CustomControls;
using DashboardApplication.Localization;
using DashboardApplication.Modules.Controls;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;

namespace DashboardApplication.ChildWindows.Actions
{
    internal class CurrentReportControlSelectionChanged : TargetedTriggerAction<LinkingParameterSettingWindow>
    {
        /// <summary>
        /// Resolved once when the action is created; it supplies both the current dashboard report
        /// and the global-filter dashboard report.
        /// </summary>
        private MainWindow mainwindow = Application.Current.MainWindow as MainWindow;

        protected override void Invoke(object parameter)
        {
            var parameterFieldCollection = new Collection<ViewModel.MasterControlParameterClass>();
            foreach (var field in Target.ParameterSettingViewModel.FieldCollection)
            {
                foreach (var bind in Target.ParameterSettingViewModel.BindingCollection)
                {
                    // Only the binding for this row's master dimension is changed, and only when
                    // its source widget differs from the row's selection, so reselecting the same
                    // widget keeps the chosen column.
                    if (field.SelectedSourceWidget.ReportName != bind.SourceDetail.ControlName && field.MasterDimensionName == bind.TargetDetail.Caption)
                    {
                        bind.SourceDetail.ControlName = field.SelectedSourceWidget.ReportName;
                        bind.SourceDetail.UniqueColumnName = null;
                        field.SelectedSourceField = new SchemaInfo { UniqueColumnName = null, Caption = ResourceWrapper.DefaultDataType };
                    }
                }
                var parentReport = mainwindow.DashboardDesigner.CurrentDashboardReport;
                // The current dashboard is searched first. The global-filter dashboard is searched
                // only when settings exist and do not ignore the global filter. A widget found in
                // neither leaves widget null and skips the check below.
                var widget = parentReport.WidgetCollection.Any(i => i.Value.Name == field.SelectedSourceWidget.ReportName) ? parentReport.WidgetCollection.FirstOrDefault(i => i.Value.Name == field.SelectedSourceWidget.ReportName).Value as DashboardDataControl : parentReport.DashboardSettings != null && !parentReport.DashboardSettings.IgnoreGlobalFilter && mainwindow.GlobalFilterDashboardReport.WidgetCollection.Any(i => i.Value.Name == field.SelectedSourceWidget.ReportName) ? mainwindow.GlobalFilterDashboardReport.WidgetCollection.FirstOrDefault(i => i.Value.Name == field.SelectedSourceWidget.ReportName).Value as DashboardDataControl : null;
                if (widget != null && widget.DataEngine == null)
                {
                    AlertBox.Show(ResourceWrapper.MessageWidgetNotConfigured, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    // Returning here leaves FieldCollection as it was, while bindings already
                    // redirected above keep their new source.
                    return;
                }
                var report = Target.ParameterSettingViewModel.GetReport(field.SelectedSourceWidget.ReportName);
                var currentReportFields = new List<SchemaInfo>();
                if (!report.IsCustomWidget)
                    currentReportFields = report.ColumnElements.Concat(report.RowElements.Concat(report.Calculations)).ToList();
                else foreach (var elements in report.CustomWidgetElements) { currentReportFields.AddRange(elements.CustomElements); }
                // Presence is tested with Contains but the schema is fetched by exact caption, so
                // a caption that only contains the name yields null and then no field qualifies.
                var masterSchema = Target.ParameterSettingViewModel.MasterFields.Any(i => i.Caption.Contains(field.MasterDimensionName)) ? Target.ParameterSettingViewModel.MasterFields.Find(j => j.Caption == field.MasterDimensionName) : null;
                // Example: a string master dimension and a report with dimensions Country (string)
                // and Year (integer) gives [Country], and the placeholder is then prepended.
                var selectedFields = new Collection<SchemaInfo>(currentReportFields.Where(j => j.CustomColumnType == FieldType.Dimension && masterSchema != null && j.DataType == masterSchema.DataType).Select(currentSchema => currentSchema).ToList());
                selectedFields.Insert(0, new SchemaInfo { UniqueColumnName = null, Caption = ResourceWrapper.DefaultDataType });
                // A placeholder selection is mapped to the new list's own first item so the combo
                // box finds it among its items; any other choice is carried over unchanged.
                parameterFieldCollection.Add(new ViewModel.MasterControlParameterClass { MasterDimensionName = field.MasterDimensionName, SelectedSourceWidgets = field.SelectedSourceWidgets, SelectedSourceFields = selectedFields, SelectedSourceWidget = field.SelectedSourceWidget, SelectedSourceField = field.SelectedSourceField.Caption == ResourceWrapper.DefaultDataType ? selectedFields[0] : field.SelectedSourceField });
            }
            Target.ParameterSettingViewModel.FieldCollection = parameterFieldCollection;
        }
    }
}
