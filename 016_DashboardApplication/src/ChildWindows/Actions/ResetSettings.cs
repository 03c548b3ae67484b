/*
 * Resets the parameter links of the selected widget and rebuilds the per-field source choices
 * shown in the parameter setting window. Invoke copies each master widget's bound bindings into a
 * backup list. It then clears the view model's working lists and the widget's own master
 * collection, and passes the selected filter control to ControlsCollectionChanged. That method
 * finds the filter's report and gathers its custom dimension fields. For each field it builds a
 * row of selectable source widgets and fields plus a binding, then stores the bindings per master
 * control.
 */
using DashboardApplication.ChildWindows.ViewModel;
using DashboardApplication.ChildWindows.Views;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Interactivity;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Data;
using DashboardApplication;
using DashboardApplication.Modules.SchemaDesigner;
using DashboardApplication.Localization;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace DashboardApplication.ChildWindows.Actions
{
    /// <summary>
    /// Every step reads and writes the target window's ParameterSettingViewModel.
    /// </summary>
    internal class ResetSettings : TargetedTriggerAction<LinkingParameterSettingWindow>
    {
        protected override void Invoke(object parameter)
        {
            DashboardApplication.DesignerLogManager.EventLogger.LogEvent("reset settings is clicked in the set parameters window", DashboardApplication.DesignerLogManager.EventLogger.Module.WidgetProperty);
            // The backup is rebuilt on every reset, so it holds only the links present just before
            // this click.
            Target.ParameterSettingViewModel.BackupMasterWidgetDetail = new List<Syncfusion.Dashboard.Base.Serialization.MasterWidgetDetail>();
            foreach (var item in Target.ParameterSettingViewModel.SelectedItem.DashboardLinks.MasterWidgetCollection)
            {
                List<BindingDetail> backupBindingCollection = new List<BindingDetail>();
                // Only bindings naming a source column are kept; a master widget with none still
                // gets a backup entry with an empty binding list.
                foreach (var binding in item.BindingDetails.Where(i => i.SourceDetail.UniqueColumnName != null))
                {
                    backupBindingCollection.Add(binding);
                }
                // A new MasterWidgetDetail with its own binding list is stored, so clearing the
                // widget's collection below does not empty the backup.
                var selectedMasterWidgetClone = new MasterWidgetDetail { TargetControlName = item.TargetControlName };
                selectedMasterWidgetClone.BindingDetails.AddRange(backupBindingCollection);
                Target.ParameterSettingViewModel.BackupMasterWidgetDetail.Add(selectedMasterWidgetClone);
            }
            // The clears must follow the backup loop, which reads MasterWidgetCollection; emptying
            // that collection is also why the rebuild below finds no saved links.
            Target.ParameterSettingViewModel.MasterWidgetDetail.Clear();
            Target.ParameterSettingViewModel.BindingCollection.Clear();
            Target.ParameterSettingViewModel.SelectedItem.DashboardLinks.MasterWidgetCollection.Clear();
            // If the filter list has no ControlDissemination selected, nothing is rebuilt and the
            // cleared state stays.
            ControlDissemination selectedItem = Target.FilterControlList.SelectedItem as ControlDissemination;
            if (selectedItem != null)
            {
                ControlsCollectionChanged(selectedItem);
            }
        }

        /// <summary>
        /// Rebuilds MasterFields, BindingCollection, MasterWidgetDetail and FieldCollection for the
        /// chosen filter control.
        /// </summary>
        private void ControlsCollectionChanged(ControlDissemination selectedItem)
        {
            // In the old-report branch each data source overwrites report with its match or null,
            // so a miss everywhere ends null; with no data sources, or no matching widget, this
            // empty object stays.
            RelationalReportSettings report = new RelationalReportSettings();
            if (Target.ParameterSettingViewModel.IsOldReport)
            {
                foreach (DataSource dataSource in Target.ParameterSettingViewModel.DataSources)
                {
                    report = dataSource.ConnectionProperties.RelationalReports.FirstOrDefault(i => i.ReportName == selectedItem.ReportName);
                    if (report != null) { break; }
                }
            }
            else
            {
                var currentControl = Target.ParameterSettingViewModel.Widgets.FirstOrDefault(i => i.RelationalReport.ReportName == selectedItem.ReportName);
                if (currentControl != null)
                    report = currentControl.RelationalReport;
            }

            List<FieldInfo> collection = new List<FieldInfo>();
            if (report != null)
            {
                // Custom widgets supply fields from their custom elements, other controls from
                // columns, rows and calculations in that order; only CustomDimension fields count
                // either way.
                if (selectedItem.ControlType == RelationalControlType.CustomWidget.ToString())
                {
                    foreach (var element in report.CustomWidgetElements)
                    {
                        collection.AddRange(element.CustomElement.Where(sch => sch.CustomColumnType == FieldType.CustomDimension));
                    }
                }
                else
                {
                    collection = ((report.ColumnElements.Concat(report.RowElements).Concat(report.Calculations).Where(sch => sch.CustomColumnType == FieldType.CustomDimension)).ToList());
                }
            }
            Target.ParameterSettingViewModel.MasterFields = collection;
            // With no fields, MasterFields becomes empty and FieldCollection and
            // MasterWidgetDetail are left as they were.
            if (Target.ParameterSettingViewModel.MasterFields.Count > 0)
            {
                // An existing field selection is kept; otherwise the first field is chosen.
                Target.ParameterSettingViewModel.SelectedMasterField = Target.ParameterSettingViewModel.SelectedMasterField == null ? Target.ParameterSettingViewModel.MasterFields[0] : Target.ParameterSettingViewModel.SelectedMasterField;
                Collection<MasterControlParameterClass> collection1 = new Collection<MasterControlParameterClass>();
                Target.ParameterSettingViewModel.BindingCollection = new List<BindingDetail>();
                // This report name keys the MasterWidgetDetail entry read and written below.
                string selectedMasterControl = Target.ParameterSettingViewModel.MasterControlSource.FirstOrDefault(j => j.DisplayName == Target.MasterControl.Text).ReportName;
                Collection<ControlDissemination> targetControls = new Collection<ControlDissemination>();
                // Candidate sources are master-filter data controls plus the selected widget,
                // first from the dashboard and then from the global filter report;
                // targetControls[0] is the fallback source throughout.
                foreach (var widget in (Application.Current.MainWindow as MainWindow).DashboardDesigner.CurrentDashboardReport.WidgetCollection.Where(i => (i.Value is Modules.Controls.DashboardDataControl && (i.Value as Modules.Controls.DashboardDataControl).IsMasterFilter) || i.Value == Target.ParameterSettingViewModel.SelectedItem))
                    targetControls.Add(new ControlDissemination { ReportName = (widget.Value as Modules.Controls.DashboardDataControl).Name, DisplayName = (widget.Value as Modules.Controls.DashboardDataControl).DisplayName });
                foreach (var widget in (Application.Current.MainWindow as MainWindow).GlobalFilterDashboardReport.WidgetCollection.Where(i => (i.Value is Modules.Controls.DashboardDataControl && (i.Value as Modules.Controls.DashboardDataControl).IsMasterFilter) || i.Value == Target.ParameterSettingViewModel.SelectedItem))
                    targetControls.Add(new ControlDissemination { ReportName = (widget.Value as Modules.Controls.DashboardDataControl).Name, DisplayName = (widget.Value as Modules.Controls.DashboardDataControl).DisplayName });
                foreach (var field in Target.ParameterSettingViewModel.MasterFields)
                {
                    // Right after Invoke's clears the cloned collection is empty too, so the list
                    // stays empty, selectMasterControl is null and every field falls back to
                    // targetControls[0].
                    if (Target.ParameterSettingViewModel.MasterWidgetDetail == null || Target.ParameterSettingViewModel.MasterWidgetDetail.Count == 0)
                    {
                        Target.ParameterSettingViewModel.MasterWidgetDetail = Target.ParameterSettingViewModel.SelectedItem.DashboardLinks.MasterWidgetCollection.Select(i => i.Clone()).Cast<MasterWidgetDetail>().ToList();
                    }
                    var selectMasterControl = Target.ParameterSettingViewModel.MasterWidgetDetail.FirstOrDefault(i => i.TargetControlName == selectedMasterControl);
                    // The source report is the control already bound to this field's target column
                    // in the saved links, otherwise the first candidate.
                    var reportNam = Target.ParameterSettingViewModel.GetReport(selectMasterControl != null && selectMasterControl.BindingDetails.FirstOrDefault(i => i.TargetDetail.UniqueColumnName == field.UniqueColumnName) != null ? selectMasterControl.BindingDetails.First(i => i.TargetDetail.UniqueColumnName == field.UniqueColumnName).SourceDetail.ControlName : targetControls[0].ReportName);
                    List<Syncfusion.Dashboard.Base.Data.SchemaInfo> schemaList = new List<Syncfusion.Dashboard.Base.Data.SchemaInfo>();
                    if (reportNam.IsCustomWidget)
                    {
                        foreach (var custom in reportNam.CustomWidgetElements)
                            schemaList.AddRange(custom.CustomElements);
                    }
                    else
                        schemaList = ((reportNam.ColumnElements.Concat(reportNam.RowElements).Concat(reportNam.Calculations)).ToList());
                    // An existing binding comes from the saved master links when present,
                    // otherwise from bindings built for earlier fields in this loop.
                    var masterWidgetDetail = selectMasterControl != null ? selectMasterControl.BindingDetails.FirstOrDefault(j => j.SourceDetail.ControlName == reportNam.ReportName) : (Target.ParameterSettingViewModel.BindingCollection.Count > 0 ? Target.ParameterSettingViewModel.BindingCollection.FirstOrDefault(j => j.SourceDetail.ControlName == reportNam.ReportName) : null);
                    var schemaInfos = new Collection<Syncfusion.Dashboard.Base.Data.SchemaInfo>(schemaList.Where(j => (j.CustomColumnType == FieldType.CustomDimension || j.CustomColumnType == FieldType.CustomHierarchy) && j.DataType == field.DataType).Select(currentSchema => currentSchema).ToList());
                    // Only dimensions or hierarchies of the field's DataType are offered; this
                    // placeholder has a null UniqueColumnName, which is what the First call picks
                    // for an unbound field.
                    schemaInfos.Insert(0, new Syncfusion.Dashboard.Base.Data.SchemaInfo { UniqueColumnName = null, Caption = ResourceWrapper.DefaultDataType });
                    collection1.Add(new MasterControlParameterClass

                    {
                        MasterDimensionName = field.Caption,
                        SelectedSourceWidgets = targetControls,
                        SelectedSourceFields = schemaInfos,
                        SelectedSourceWidget = masterWidgetDetail != null && masterWidgetDetail.SourceDetail.ControlName != null ? targetControls.FirstOrDefault(i => i.ReportName == masterWidgetDetail.SourceDetail.ControlName) : targetControls[0],
                        SelectedSourceField = masterWidgetDetail != null && masterWidgetDetail.TargetDetail.UniqueColumnName == field.UniqueColumnName && masterWidgetDetail.SourceDetail.UniqueColumnName != null ? schemaInfos.First(j => j.UniqueColumnName == masterWidgetDetail.SourceDetail.UniqueColumnName) : schemaInfos.First(j => j.UniqueColumnName == null)
                    });
                    // With no bound source column, the binding targets the current field with a
                    // null source column, so every field still yields an entry.
                    BindingDetail backupSelectedBinding = new BindingDetail
                    {
                        SourceDetail = new Syncfusion.Dashboard.Base.Serialization.Source
                        {
                            ControlName = reportNam.ReportName,
                            UniqueColumnName = masterWidgetDetail != null ? masterWidgetDetail.SourceDetail.UniqueColumnName : null
                        },
                        TargetDetail = new Syncfusion.Dashboard.Base.Serialization.Target
                        {
                            Caption = masterWidgetDetail != null && masterWidgetDetail.SourceDetail.UniqueColumnName != null ? masterWidgetDetail.TargetDetail.Caption : field.Caption,
                            UniqueColumnName = (masterWidgetDetail != null && masterWidgetDetail.SourceDetail.UniqueColumnName != null ? masterWidgetDetail.TargetDetail.UniqueColumnName : field.UniqueColumnName)
                        }
                    };
                    Target.ParameterSettingViewModel.BindingCollection.Add(backupSelectedBinding);
                }
                // An existing entry has its bindings replaced wholesale; a new entry is added only
                // when some binding names a source column, so a fully unbound control leaves none.
                if (Target.ParameterSettingViewModel.MasterWidgetDetail.Any(i => i.TargetControlName == selectedMasterControl))
                {
                    var master = Target.ParameterSettingViewModel.MasterWidgetDetail.First(i => i.TargetControlName == selectedMasterControl);
                    master.BindingDetails.Clear();
                    master.BindingDetails.AddRange(Target.ParameterSettingViewModel.BindingCollection);
                }
                else if (Target.ParameterSettingViewModel.BindingCollection.Any(i => i.SourceDetail.UniqueColumnName != null))
                {
                    MasterWidgetDetail masterWidgetDetail = new MasterWidgetDetail { TargetControlName = selectedMasterControl };
                    masterWidgetDetail.BindingDetails.Clear();
                    masterWidgetDetail.BindingDetails.AddRange(Target.ParameterSettingViewModel.BindingCollection);
                    Target.ParameterSettingViewModel.MasterWidgetDetail.Add(masterWidgetDetail);
                }
                // FieldCollection is replaced by a new collection only after MasterWidgetDetail
                // has been updated.
                Target.ParameterSettingViewModel.FieldCollection = collection1;
            }
        }
    }
}
