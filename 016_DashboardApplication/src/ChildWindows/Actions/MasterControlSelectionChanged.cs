/*
 * Responds to a change of master widget in the linking parameter window by rebuilding the rows
 * that map each of that widget's dimension fields to a field of a source master filter. Invoke
 * takes the chosen item from the event's ListBox or from the window's filter list, copies its type
 * into the window's view model and calls ControlsCollectionChanged. That method finds the chosen
 * widget's report and gathers its dimension fields. For each field it builds a display row and a
 * BindingDetail, reusing saved bindings from the view model's MasterWidgetDetail list. The new
 * bindings are written back into that list and the rows replace the view model's FieldCollection,
 * so every result lands in shared state on the window's view model.
 */
using DashboardApplication.ChildWindows.ViewModel;
using DashboardApplication.ChildWindows.Views;
using DashboardApplication.DesignerLogManager;
using DashboardApplication.Localization;
using DashboardApplication.Modules.Controls;
using DashboardApplication.Modules.SchemaDesigner;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace DashboardApplication.ChildWindows.Actions
{
    /// <summary>
    /// MasterControlSelectionChanged Action Class
    /// <remarks>
    /// This class handles the master control selection change in the Link master control-> parameter setting window in dashboard designer 
    /// </remarks>
    /// </summary>
    internal class MasterControlSelectionChanged : TargetedTriggerAction<LinkingParameterSettingWindow>
    {
        #region Protected Overrides

        /// <summary>
        /// Executed when master control is changed in SetParameterWindow
        /// </summary>	
        protected override void Invoke(object parameter)
        {
            ControlDissemination selectedItem;
            // When the action fires from a ListBox selection event, the item comes from that
            // ListBox; any other parameter falls back to the selection in the window's
            // FilterControlList.
            SelectionChangedEventArgs eventargs = parameter as SelectionChangedEventArgs;
            if (eventargs != null && eventargs.Source is ListBox)
                selectedItem = (eventargs.Source as ListBox).SelectedItem as ControlDissemination;
            else
                selectedItem = this.Target.FilterControlList.SelectedItem as ControlDissemination;

            // A null selection, or one that is not a ControlDissemination, leaves the view model
            // untouched.
            if (selectedItem != null)
            {
                // The parameter dictionary is filled only when debug logging is on, and LogEvent
                // is called after the entries are added.
                if (EventLogger.EventLog.IsDebugEnabled)
                {
                    EventLogger.ParameterDictionary.Add("SelectedItem Type", selectedItem.ControlType.ToString());
                    EventLogger.ParameterDictionary.Add("SelectedItem ReportName", selectedItem.ReportName);
                    EventLogger.ParameterDictionary.Add("SelectedItem Display Name", selectedItem.DisplayName);

                    EventLogger.LogEvent("Master widget changed in the Set parameters window", EventLogger.Module.ControlDesign);
                }
                // The selection's type and subtype are pushed to the view model before its field
                // rows are rebuilt below.
                this.Target.ParameterSettingViewModel.SelectedControlType = selectedItem.ControlType;
                this.Target.ParameterSettingViewModel.SelectedControlSubtype =selectedItem.ControlSubtype;
                this.Target.ParameterSettingViewModel.SelectedControlName = selectedItem.ControlType;
                this.ControlsCollectionChanged(selectedItem);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// To handles the collection of controls in filtercombobox
        /// </summary>
        /// <param name="selectedItem">selectedItem is the selected widget control from sourcewidgets collection</param>
        private void ControlsCollectionChanged(ControlDissemination selectedItem)
        {
            // Starts as an empty settings object rather than null. It stays empty when no widget
            // or filter matches, or when there are no data sources. In the old-report path, a data
            // source searched without a match leaves it null.
            RelationalReportSettings selectedReport = new RelationalReportSettings();
            if (Target.ParameterSettingViewModel.IsOldReport)
            {
                foreach (DataSource source in Target.ParameterSettingViewModel.DataSources)
                {
                    // Old-format reports keep their relational reports under each data source's
                    // connection properties; the first report whose name matches the selection
                    // wins.
                    selectedReport = source.ConnectionProperties.RelationalReports.FirstOrDefault(i => i.ReportName == selectedItem.ReportName);
                    if (selectedReport != null)
                        break;
                }
            }
            else
            {
                // Otherwise the report is looked up by name among data widgets first, then among
                // filters.
                Report widget = Target.ParameterSettingViewModel.Widgets.FirstOrDefault(i => i.RelationalReport.ReportName == selectedItem.ReportName);
                if (widget != null)
                    selectedReport = widget.RelationalReport;
                else
                {
                    FilterItem filterWidget = Target.ParameterSettingViewModel.Filters.FirstOrDefault(i => i.RelationalReport.ReportName == selectedItem.ReportName);
                    if (filterWidget != null)
                        selectedReport = filterWidget.RelationalReport;
                }
            }

            List<FieldInfo> MasterFieldCollections;
            if (selectedReport != null)
            {
                // Custom widgets contribute only Attribute elements. Other widgets contribute
                // Attribute and CalculatedDimension fields from columns, rows and calculations, in
                // that order.
                if (selectedItem.ControlType == RelationalControlType.CustomWidget.ToString())
                {
                    MasterFieldCollections = selectedReport.CustomWidgetElements.SelectMany(i => i.CustomElement)
                                                                                .Where(sch => sch.CustomColumnType == Syncfusion.Dashboard.Base.Data.FieldType.Attribute)
                                                                                .ToList();
                }
                else
                {
                    MasterFieldCollections = selectedReport != null ? selectedReport.ColumnElements.Concat(selectedReport.RowElements.Concat(selectedReport.Calculations))
                                                                                                   .Where(sch => sch.CustomColumnType == Syncfusion.Dashboard.Base.Data.FieldType.Attribute || sch.CustomColumnType == Syncfusion.Dashboard.Base.Data.FieldType.CalculatedDimension)
                                                                                                   .ToList()
                                                                                                   : new List<FieldInfo>();
                }
            }
            else
                MasterFieldCollections = new List<FieldInfo>();

            // An empty list, for example from an empty or unmatched report, skips to the final
            // else branch, which sets FieldCollection to an empty collection.
            Target.ParameterSettingViewModel.MasterFields = MasterFieldCollections;
            if (Target.ParameterSettingViewModel.MasterFields.Count > 0)
            {
                Collection<MasterControlParameterClass> parameterFields = new Collection<MasterControlParameterClass>();
                // BindingCollection is rebuilt from scratch on every selection change; the loop
                // below appends exactly one entry per master field.
                Target.ParameterSettingViewModel.BindingCollection = new List<BindingDetail>();
                // The master control's report name is found by matching display names against the
                // window's MasterControl text; saved MasterWidgetDetail entries are keyed by this
                // name.
                string selectedMasterControl = Target.ParameterSettingViewModel.MasterControlSource.FirstOrDefault(j => j.DisplayName == Target.MasterControl.Text).ReportName;
                Collection<ControlDissemination> masterWidgetSourceCollection = new Collection<ControlDissemination>();
                // Candidate source widgets are the master-filter data controls of the current
                // dashboard, plus the item being edited.
                foreach (var x in (System.Windows.Application.Current.MainWindow as MainWindow).DashboardDesigner.CurrentDashboardReport.WidgetCollection.Where(i => (i.Value is DashboardDataControl && (i.Value as DashboardDataControl).IsMasterFilter) || i.Value == Target.ParameterSettingViewModel.SelectedItem))
                    masterWidgetSourceCollection.Add(new ControlDissemination { ReportName = (x.Value as DashboardDataControl).Name, DisplayName = (x.Value as DashboardDataControl).DisplayName });
                
                MainWindow currentDashbardWindow = System.Windows.Application.Current.MainWindow as MainWindow;
                // Global-filter widgets are offered too, unless the dashboard settings are missing
                // or set to ignore the global filter.
                if (currentDashbardWindow.DashboardDesigner.CurrentDashboardReport.DashboardSettings != null && !currentDashbardWindow.DashboardDesigner.CurrentDashboardReport.DashboardSettings.IgnoreGlobalFilter)
                {
                    foreach (var x in currentDashbardWindow.GlobalFilterDashboardReport.WidgetCollection.Where(i => (i.Value is DashboardDataControl && (i.Value as DashboardDataControl).IsMasterFilter) || i.Value == Target.ParameterSettingViewModel.SelectedItem))
                        masterWidgetSourceCollection.Add(new ControlDissemination { ReportName = (x.Value as DashboardDataControl).Name, DisplayName = (x.Value as DashboardDataControl).DisplayName });
                }
                foreach (var field in Target.ParameterSettingViewModel.MasterFields)
                {
                    // The saved list is filled only when it is null or empty, with clones of the
                    // edited item's MasterWidgetCollection entries.
                    if (Target.ParameterSettingViewModel.MasterWidgetDetail == null || Target.ParameterSettingViewModel.MasterWidgetDetail.Count == 0)
                        Target.ParameterSettingViewModel.MasterWidgetDetail = Target.ParameterSettingViewModel.SelectedItem.DashboardLinks.MasterWidgetCollection.Select(i => i.Clone()).Cast<MasterWidgetDetail>().ToList();

                    MasterWidgetDetail SourceMasterWidget = Target.ParameterSettingViewModel.MasterWidgetDetail.FirstOrDefault(i => i.TargetControlName == selectedMasterControl);
                    // The source report for this field comes from a saved binding whose target
                    // column matches the field. Without one, it defaults to the first candidate
                    // source widget, so the candidate list is expected to hold at least one entry.
                    // Example: if the saved entry binds target [Region] to source chart1, the
                    // Region row reads chart1's schema, while an unbound Year row reads
                    // masterWidgetSourceCollection[0].
                    RelationalReport GetSelectedReport = Target.ParameterSettingViewModel.GetReport(SourceMasterWidget != null && SourceMasterWidget.BindingDetails.FirstOrDefault(i => i.TargetDetail.UniqueColumnName == field.UniqueColumnName) != null ? SourceMasterWidget.BindingDetails.First(i => i.TargetDetail.UniqueColumnName == field.UniqueColumnName).SourceDetail.ControlName : masterWidgetSourceCollection[0].ReportName);
                    List<SchemaInfo> ReportSchemaSources = new List<SchemaInfo>();
                    if (GetSelectedReport != null)
                    {
                        // Custom widgets expose every custom element and others expose columns,
                        // rows and calculations; filtering by field type and data type happens
                        // below.
                        if (GetSelectedReport.IsCustomWidget)
                        {
                            foreach (CustomWidgetElements element in GetSelectedReport.CustomWidgetElements)
                            {
                                ReportSchemaSources.AddRange(element.CustomElements);
                            }
                        }
                        else
                            ReportSchemaSources = GetSelectedReport.ColumnElements.Concat(GetSelectedReport.RowElements.Concat(GetSelectedReport.Calculations)).ToList();
                    }

                    string selectedReportName = GetSelectedReport != null ? GetSelectedReport.ReportName : null;
                    // Searches the bindings already built in this pass, matched by source report
                    // and target caption. The result is used only when no saved entry exists for
                    // the master control.
                    BindingDetail savedBindingDetail = Target.ParameterSettingViewModel.BindingCollection.Count > 0 ? Target.ParameterSettingViewModel.BindingCollection.FirstOrDefault(j => j.SourceDetail.ControlName == selectedReportName && j.TargetDetail.Caption == field.Caption) : null;
                    BindingDetail existingMasterWidgetDetail = SourceMasterWidget != null ? SourceMasterWidget.BindingDetails.FirstOrDefault(j => j.SourceDetail.ControlName == selectedReportName && j.TargetDetail.Caption == field.Caption) : savedBindingDetail;
                    if (SourceMasterWidget != null)
                    {
                        // A matched saved binding is removed so that a later field with the same
                        // caption and source does not pick it up again. The entry's bindings are
                        // replaced after the loop anyway.
                        if (SourceMasterWidget.BindingDetails.Contains(existingMasterWidgetDetail))
                        {
                            SourceMasterWidget.BindingDetails.Remove(existingMasterWidgetDetail);
                            if (SourceMasterWidget.BindingDetails.Count == 0)
                                SourceMasterWidget = null;
                        }
                    }

                    // Offered source fields must be Attribute or CalculatedDimension and share the
                    // master field's DataType.
                    var matchingSchemas = ReportSchemaSources.Where(j => (j.CustomColumnType == Syncfusion.Dashboard.Base.Data.FieldType.Attribute || j.CustomColumnType == Syncfusion.Dashboard.Base.Data.FieldType.CalculatedDimension)
                                                                         && j.DataType == field.DataType).Select(currentSchema => currentSchema);
                    Collection<SchemaInfo> fieldListCollection = new Collection<SchemaInfo>(matchingSchemas.ToList());


                    // Index 0 holds a placeholder with a null UniqueColumnName, captioned with the
                    // default text. It is the row's unbound choice and the fallback for
                    // SelectedSourceField below.
                    fieldListCollection.Insert(0, new SchemaInfo { UniqueColumnName = null, Caption = ResourceWrapper.DefaultDataType });

                    // All rows share the same masterWidgetSourceCollection instance. The previous
                    // source field is preselected only when the saved binding targets this exact
                    // field and its source column is still offered; otherwise the placeholder is
                    // selected.
                    parameterFields.Add(
                        new MasterControlParameterClass() { MasterDimensionName = field.Caption, 
                                                            SelectedSourceWidgets = masterWidgetSourceCollection,
                                                            SelectedSourceFields = fieldListCollection,
                                                            SelectedSourceWidget = existingMasterWidgetDetail != null && existingMasterWidgetDetail.SourceDetail.ControlName != null ? masterWidgetSourceCollection.FirstOrDefault(i => i.ReportName == existingMasterWidgetDetail.SourceDetail.ControlName) : masterWidgetSourceCollection[0],
                                                            SelectedSourceField = existingMasterWidgetDetail != null && existingMasterWidgetDetail.TargetDetail.UniqueColumnName == field.UniqueColumnName && existingMasterWidgetDetail.SourceDetail.UniqueColumnName != null && fieldListCollection.Any(j => j.UniqueColumnName == existingMasterWidgetDetail.SourceDetail.UniqueColumnName)
                                                                                                   ? fieldListCollection.First(j => j.UniqueColumnName == existingMasterWidgetDetail.SourceDetail.UniqueColumnName) 
                                                                                                   : fieldListCollection.First(j => j.UniqueColumnName == null) 
                                                          }
                                         );

                   
                    // Caption and column for the target are taken from the saved binding only when
                    // that binding had a source column. Otherwise the current field's own values
                    // are used, giving an unbound entry whose source column is null.
                    BindingDetail bindingDetail = new BindingDetail()
                    {
                        SourceDetail = new Source()
                        {
                            ControlName = selectedReportName,
                            UniqueColumnName = existingMasterWidgetDetail != null ? existingMasterWidgetDetail.SourceDetail.UniqueColumnName : null,

                        },
                        TargetDetail = new Target()
                        {
                            Caption = existingMasterWidgetDetail != null && existingMasterWidgetDetail.SourceDetail.UniqueColumnName != null ? existingMasterWidgetDetail.TargetDetail.Caption : field.Caption,
                            UniqueColumnName = existingMasterWidgetDetail != null && existingMasterWidgetDetail.SourceDetail.UniqueColumnName != null ? existingMasterWidgetDetail.TargetDetail.UniqueColumnName : field.UniqueColumnName,


                        },
                    };
                    Target.ParameterSettingViewModel.BindingCollection.Add(bindingDetail);
                }
                // An existing entry for the master control gets its bindings replaced wholesale,
                // unbound entries included.
                if (Target.ParameterSettingViewModel.MasterWidgetDetail.Any(i => i.TargetControlName == selectedMasterControl))
                {
                    var sourceBindingDetail = Target.ParameterSettingViewModel.MasterWidgetDetail.First(i => i.TargetControlName == selectedMasterControl);
                    sourceBindingDetail.BindingDetails.Clear();
                    sourceBindingDetail.BindingDetails.AddRange(Target.ParameterSettingViewModel.BindingCollection);
                }
                else if (Target.ParameterSettingViewModel.BindingCollection.Any(i => i.SourceDetail.UniqueColumnName != null))
                {
                    // A new entry is created only when at least one row has a source column.
                    // Choosing a master control with no saved and no matched links therefore adds
                    // no entry.
                    MasterWidgetDetail sourceBindingDetail = new MasterWidgetDetail()
                    {
                        TargetControlName = selectedMasterControl
                    };
                    sourceBindingDetail.BindingDetails.Clear();
                    sourceBindingDetail.BindingDetails.AddRange(Target.ParameterSettingViewModel.BindingCollection);
                    Target.ParameterSettingViewModel.MasterWidgetDetail.Add(sourceBindingDetail);
                }
                if (Target.ParameterSettingViewModel.FieldCollection != null)
                {
                    // The previous collection is cleared before being replaced, so any holder of
                    // the old instance also sees it empty.
                    Target.ParameterSettingViewModel.FieldCollection.Clear();
                    Target.ParameterSettingViewModel.FieldCollection = parameterFields;
                }
                else
                    Target.ParameterSettingViewModel.FieldCollection = parameterFields;
            }
            else
                Target.ParameterSettingViewModel.FieldCollection = new Collection<MasterControlParameterClass>();
        }

        #endregion
    }
}
