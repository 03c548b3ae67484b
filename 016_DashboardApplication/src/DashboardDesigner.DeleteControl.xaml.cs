/*
 * Gives each widget a name of the form Type_N that reuses the lowest free N, and deletes widgets
 * from the dashboard designer. GetDashboardItemName, AddDashboardItemName and
 * RemoveDashboardItemName share the _addedControlNames dictionary, which maps a type prefix to the
 * numbers in use. The delete paths call RemoveDashboardItemName so a deleted widget's number can
 * be handed out again. DeleteControl works in one of two ways: it deletes the item selected in the
 * widget container list after an optional confirmation, or it deletes the controls selected on the
 * design canvas. Each way registers DashboardControlDeleteCommand objects, drops linked reports
 * used only by the removed widget, frees names and then calls command.Execute. The
 * RemoveContainerItem flag set on the canvas path is read later by DisposeControl, which uses it
 * to decide whether the removed element is disposed.
 */
#pragma warning disable 1591
#pragma warning disable 1573
namespace DashboardApplication
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Collections.Generic;
    using DashboardApplication.DesignLayout;
    using DashboardApplication.DesignLayout.ViewModel;
    using DashboardApplication.Localization;
    using DashboardApplication.Model.DashboardCommandManager;
    using DashboardApplication.Modules.Controls;
    using System.Windows.Controls;
    using System.Globalization;
    using System.Windows.Input;
    using Syncfusion.Dashboard.Base.Report;
    using Syncfusion.Dashboard.Base.Serialization;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Interaction logic for DashboardDesigner.xaml
    /// </summary>
    public partial class DashboardDesigner : UserControl
    {
        #region Simple Accessors

        /// <summary>
        /// Will get the Names to associate for the Controls
        /// </summary>
        /// <returns>Names that are assigned as an string for the controls</returns>
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public string GetDashboardItemName(string controlType, string controlName)
        {
            // count becomes the number added after controlType. Each branch below both picks it
            // and records it in _addedControlNames[controlType], so the returned name is already
            // reserved when this method returns.
            int count = 0;
            // A supplied name that contains an underscore keeps its own number. A null or empty
            // name, or a name without an underscore, gets the lowest free number from the branches
            // further down.
            if (!string.IsNullOrEmpty(controlName))
            {
                if (controlName.Contains("_"))
                {
                    // RemoveEmptyEntries drops empty pieces, so "Chart__4" still yields "4" at
                    // index 1. The prefix of the name is not compared with controlType; the number
                    // is recorded under controlType whatever the prefix is.
                    string[] controlarray1 = controlName.Split(new[] { "_" }, StringSplitOptions.RemoveEmptyEntries);
                    if (_addedControlNames.ContainsKey(controlType))
                    {
                        // int.Parse with the invariant culture throws a FormatException when the
                        // part after the underscore is not an integer. The number is appended to
                        // the list as it is, with no search for a gap.
                        count = int.Parse(controlarray1[1], CultureInfo.InvariantCulture);
                        _addedControlNames[controlType].Add(count);
                    }
                    else //when control is added already and  undo , redo performed , the control name will wont be there and count will be controlname count
                    {
                        // When the type has no entry yet, TryParse is used instead, so a suffix
                        // that is not a number, such as "Chart_a", falls back to number 1 instead
                        // of throwing.
                        int number = 0;
                        if (int.TryParse(controlarray1[1], out number))
                        {
                            //here controltype won't be there in the added name so adding type name and count
                            _addedControlNames.Add(controlType, new List<int>());
                            // The type's list is created with the number taken from the name. For
                            // "Chart_5" the list starts as [5] and the method returns "Chart_5".
                            _addedControlNames[controlType].Add(number);
                            count = number;
                        }
                        else
                        {
                            _addedControlNames.Add(controlType, new List<int>());
                            _addedControlNames[controlType].Add(1);
                            count = 1;
                        }
                    }
                }
                else if (_addedControlNames.ContainsKey(controlType))
                {
                    // Finds the lowest positive number not yet in use. Scanning up to Count + 1 is
                    // enough, because a list of n numbers cannot cover all of 1 to n+1. Example:
                    // the list [1, 3] has Count 2, so the loop tests 1 (taken) and then 2 (free),
                    // adds 2, and the method returns "Chart_2" for the type Chart.
                    for (int i = 1; i <= _addedControlNames[controlType].Count + 1; i++)
                    {
                        if (!_addedControlNames[controlType].Contains(i))
                        {
                            // The free number is reserved at once, so the next call for the same
                            // type finds the next gap.
                            _addedControlNames[controlType].Add(i);
                            count = i;
                            break;
                        }
                    }
                }
                else
                {
                    // This is the first name for a type with no entry, so its list starts at 1.
                    _addedControlNames.Add(controlType, new List<int>());
                    _addedControlNames[controlType].Add(1);
                    count = 1;
                }
            }
            else if (_addedControlNames.ContainsKey(controlType))
            {
                //To avoid duplicate number for control in designer control factory when reinitializing new instance of the control
                for (int i = 1; i <= _addedControlNames[controlType].Count + 1; i++)
                {
                    // This is the same lowest-gap search as above. With the list [1, 2] the search
                    // reaches 3, the last value the loop bound allows.
                    if (!_addedControlNames[controlType].Contains(i))
                    {
                        _addedControlNames[controlType].Add(i);
                        count = i;
                        break;
                    }
                }
            }
            else
            {
                _addedControlNames.Add(controlType, new List<int>());
                _addedControlNames[controlType].Add(1);
                count = 1;
            }
            // Joins type and number with an underscore. The delete paths and
            // RemoveDashboardItemName split on that underscore to get the type key and the number
            // back.
            return string.Format(CultureInfo.InvariantCulture, "{0}_{1}", controlType, count);
        }


        /// <summary>
        /// Removes the name of the Dashboard item so that we can use it for the next item
        /// </summary>
        /// <param name="controlType">Name of the control</param>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public void RemoveDashboardItemName(string controlType)
        {
            // Splits on every underscore without dropping empty pieces, so keyValue[0] is the type
            // key and keyValue[1] is the number. "Chart_3" frees 3 from the Chart list.
            string[] keyValue = controlType.Split('_');
            // Nothing happens for a type that is not registered or for a name without an
            // underscore.
            if (_addedControlNames.ContainsKey(keyValue[0]) && keyValue.Length > 1)
            {
                // RemoveAll drops every copy of the number. The suffix is parsed with the current
                // culture inside the predicate, so it is parsed only when the list has entries,
                // and a suffix that is not a number then throws.
                _addedControlNames[keyValue[0]].RemoveAll(i => i == int.Parse(keyValue[1]));
            }
        }

        /// <summary>
        /// For adding dashboard item to add the Name of Controls in Run-Time
        /// </summary>
        /// <param name="controlType">Names that are assigned as an string for the controls</param>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public void AddDashboardItemName(string controlType)
        {
            // Only the type prefix of the name is used. Its numeric suffix is ignored and the
            // lowest free number is reserved instead; for example, "Chart_7" with the list [1, 2]
            // reserves 3.
            string[] keyValue = controlType.Split('_');
            // A type that is not registered is left alone, whereas GetDashboardItemName creates
            // the entry.
            if (_addedControlNames.ContainsKey(keyValue[0]))
            {
                // Uses the same lowest-gap search as GetDashboardItemName, but only reserves the
                // number and builds no name.
                for (int i = 1; i <= _addedControlNames[keyValue[0]].Count + 1; i++)
                {
                    if (!_addedControlNames[keyValue[0]].Contains(i))
                    {
                        _addedControlNames[keyValue[0]].Add(i);
                        break;
                    }
                }
            }
        }
        #endregion

        #region Delete Method

        /// <summary>
        /// Delete the Visual Control
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="args">ExecutedRoutedEventArgs event</param>
        internal void DeleteVisualElementProperty(object sender, ExecutedRoutedEventArgs args)
        {
            //Logging
            if (DesignCanvas.SelectedControl != null)
            {
                // Records which widget the canvas had selected, so it is logged with the delete
                // event.
                DesignerLogManager.EventLogger.ParameterDictionary.Add("Selected Widget", DesignCanvas.SelectedControl.ToString());
            }
            DesignerLogManager.EventLogger.LogEvent("Delete widget is selected in the widget container", DesignerLogManager.EventLogger.Module.MainWindow);

            // Runs the widget-container path of DeleteControl, which deletes the item selected in
            // the container list rather than the canvas selection.
            this.DeleteControl(true);
        }

        /// <summary>
        /// This will delete the control based on radio button value
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        [SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals")]
        public void DeleteControl(bool fromWidgetsContainer = false)
        {
            // With no canvas selection there is nothing to delete on the canvas. The method
            // returns unless it was called for the container list and that list has a selected
            // item. A null DesignCanvas skips this check entirely, and returning here also skips
            // the menu refresh at the end of the method.
            if (DesignCanvas != null && DesignCanvas.TotalSelectedControl.Count == 0)
            {
                if (!fromWidgetsContainer || WidgetContainerProperty == null
                     || WidgetContainerProperty.ControlsHolderListbox.SelectedItem == null)
                {
                    return;
                }
            }

            // Starts as Yes, so the delete goes ahead without a prompt when ShowDeleteAlert is
            // off.
            var answer = MessageBoxResult.Yes;
            // The generic multi-widget text stays in use when no list item is selected.
            string deleteMessage = ResourceWrapper.CustomDeleteBoxAlertMessageConfirmationMultiple;
            if (fromWidgetsContainer)
            {
                if (WidgetContainerProperty.ControlsHolderListbox.SelectedItem != null)
                {
                   // The question shows the item's DisplayName, while the deletion below uses its
                   // Name.
                   deleteMessage = ResourceWrapper.CustomDeleteBoxAlertMessageConfirmation + " " +
                        (WidgetContainerProperty.ControlsHolderListbox.SelectedItem as ContainerItem).DisplayName + " ?";
                }

                if(this.MainWindow.ShowDeleteAlert)
                {
                    // Shows a Yes/No question. Any result other than Yes leads to the branch that
                    // only logs, and nothing is deleted.
                    answer = CustomControls.AlertBox.Show(deleteMessage, MessageBoxButton.YesNo, MessageBoxImage.Question);
                }
                
                if (answer == MessageBoxResult.Yes)
                {
                    //Logging
                    DesignerLogManager.EventLogger.LogEvent("Do you want to delete the widget:Yes is selected", DesignerLogManager.EventLogger.Module.DashboardDesign, DesignerLogManager.EventLogger.LogLevel.Debug);

                    // The list item is checked again because the Yes path can be reached with no
                    // selected item; in that case nothing is deleted.
                    if (WidgetContainerProperty.ControlsHolderListbox.SelectedItem != null)
                    {
                        // Name is the key used in WidgetCollection and AddedControls, and its
                        // prefix and number are the ones kept in the name registry.
                        string controlName = (WidgetContainerProperty.ControlsHolderListbox.SelectedItem as ContainerItem).Name;

                        // Stored in the controlname field, which the HasExits row check further
                        // down reads.
                        controlname = controlName;
                        // Splits on every underscore: controlarray[0] is the type key and
                        // controlarray[1] is the number freed further down.
                        string[] controlarray = controlName.Split('_');
                        // The widget may belong to any open designer, so every designer in the
                        // main window is searched. Each designer whose WidgetCollection holds the
                        // key is processed, and the loop does not stop at the first match.
                        foreach (DashboardDesigner designer in this.MainWindow.DashboardDesignerCollection)
                        {
                            if (designer.CurrentDashboardReport.WidgetCollection.Any(i => i.Key.Equals(controlName)))
                            {
                                // First throws an InvalidOperationException when the report's
                                // Controls have no item with this name.
                                ContainerItem itemToRemove = designer.CurrentDashboardReport.Controls.First(i => i.Name.Equals(controlName));
                                // The lookup by key succeeds because the Any test above has
                                // already found the key.
                                FrameworkElement itemToDispose = designer.CurrentDashboardReport.WidgetCollection[controlName];

                                // Before a data widget is removed, its bindings are logged: each
                                // non-empty element collection of its active report is serialized
                                // to JSON.
                                if (itemToDispose is IDashboardDataItem && (itemToDispose as IDashboardDataItem).CurrentDashboardReport != null)
                                {
                                    // If ActiveReport is null, nothing is logged for this widget.
                                    var report = (itemToDispose as IDashboardDataItem).CurrentDashboardReport.ActiveReport;
                                    if (report != null)
                                    {
                                        // Cleared first so that the logged parameters describe
                                        // only this widget.
                                        DesignerLogManager.EventLogger.ParameterDictionary.Clear();
                                        DesignerLogManager.EventLogger.ParameterDictionary.Add("Control name", controlName);

                                        if (report.RowElements != null && report.RowElements.Count > 0)
                                        {
                                            // ReferenceLoopHandling.Ignore makes Json.NET skip
                                            // properties that refer back to an object already
                                            // being written, instead of throwing on the loop. The
                                            // same settings are used for each collection below.
                                            DesignerLogManager.EventLogger.ParameterDictionary.Add("Row Elements", Newtonsoft.Json.JsonConvert.SerializeObject(report.RowElements, Newtonsoft.Json.Formatting.None,
                                                                             new Newtonsoft.Json.JsonSerializerSettings
                                                                             {
                                                                                 ReferenceLoopHandling = Newtonsoft.Json.ReferenceLoopHandling.Ignore
                                                                             }));
                                        }

                                        if (report.ColumnElements != null && report.ColumnElements.Count > 0)
                                        {
                                            DesignerLogManager.EventLogger.ParameterDictionary.Add("Column Elements", Newtonsoft.Json.JsonConvert.SerializeObject(report.ColumnElements, Newtonsoft.Json.Formatting.None,
                                                                             new Newtonsoft.Json.JsonSerializerSettings
                                                                             {
                                                                                 ReferenceLoopHandling = Newtonsoft.Json.ReferenceLoopHandling.Ignore
                                                                             }));
                                        }

                                        if (report.Calculations != null && report.Calculations.Count > 0)
                                        {
                                            DesignerLogManager.EventLogger.ParameterDictionary.Add("Calculation Elements", Newtonsoft.Json.JsonConvert.SerializeObject(report.Calculations, Newtonsoft.Json.Formatting.None,
                                                                             new Newtonsoft.Json.JsonSerializerSettings
                                                                             {
                                                                                 ReferenceLoopHandling = Newtonsoft.Json.ReferenceLoopHandling.Ignore
                                                                             }));
                                        }

                                        if (report.FilterElements != null && report.FilterElements.Count > 0)
                                        {
                                            DesignerLogManager.EventLogger.ParameterDictionary.Add("Filter Elements", Newtonsoft.Json.JsonConvert.SerializeObject(report.FilterElements, Newtonsoft.Json.Formatting.None,
                                                                             new Newtonsoft.Json.JsonSerializerSettings
                                                                             {
                                                                                 ReferenceLoopHandling = Newtonsoft.Json.ReferenceLoopHandling.Ignore
                                                                             }));
                                        }

                                        if (report.KpiElements != null && report.KpiElements.Count > 0)
                                        {
                                            DesignerLogManager.EventLogger.ParameterDictionary.Add("KPI Elements", Newtonsoft.Json.JsonConvert.SerializeObject(report.KpiElements, Newtonsoft.Json.Formatting.None,
                                                                             new Newtonsoft.Json.JsonSerializerSettings
                                                                             {
                                                                                 ReferenceLoopHandling = Newtonsoft.Json.ReferenceLoopHandling.Ignore
                                                                             }));
                                        }

                                        if (report.TopNFilterElements != null && report.TopNFilterElements.Count > 0)
                                        {
                                            DesignerLogManager.EventLogger.ParameterDictionary.Add("Top Elements", Newtonsoft.Json.JsonConvert.SerializeObject(report.TopNFilterElements, Newtonsoft.Json.Formatting.None,
                                                                             new Newtonsoft.Json.JsonSerializerSettings
                                                                             {
                                                                                 ReferenceLoopHandling = Newtonsoft.Json.ReferenceLoopHandling.Ignore
                                                                             }));
                                        }
                                    }

                                }

                                // Uses the canvas's selected element instead when it has the same
                                // Name, so the delete command gets the instance shown on that
                                // designer's canvas.
                                var sf_SelectedControl = designer?.DesignCanvas?.SelectedControl;
                                if (sf_SelectedControl != null && designer.DesignCanvas.SelectedControl.Name == itemToDispose.Name)
                                {
                                    itemToDispose = designer.DesignCanvas.SelectedControl;
                                }
                                // The final true tells the command to remove the container item as
                                // well. The command is built for the designer that owns the
                                // widget, with that designer's canvas and report, not this
                                // designer's.
                                DashboardCommandManagerInformation.SetCommand(new DashboardControlDeleteCommand(itemToDispose, designer,
                                                               designer.DesignCanvas, designer.CurrentDashboardReport, true));

                                //Linked Report Code
                                if (designer.CurrentDashboardReport != null)
                                {
                                    // Linked reports are cleaned up only when some widget in that
                                    // designer is linked.
                                    if (designer.CurrentDashboardReport.WidgetCollection.Any(i => i.Value is DashboardControl && (i.Value as DashboardControl).IsLinked))
                                    {
                                        // The loop walks a copy because reports are removed from
                                        // ReportCollection inside it, which would otherwise change
                                        // the collection being enumerated.
                                        List<LinkedReportInformation> linkedReportList = new List<LinkedReportInformation>();
                                        linkedReportList.AddRange(designer.linkedReportContainer.LinkedReportViewModel.ReportCollection);
                                        foreach (LinkedReportInformation report in linkedReportList)
                                        {
                                            // A report is dropped only if at most one widget links
                                            // to its path and that widget is the one being
                                            // deleted. Example: if two widgets link to the same
                                            // path, the count is 2 and the report stays; if only
                                            // one does and it is this widget, the report is
                                            // removed.
                                            if (designer.CurrentDashboardReport.WidgetCollection.Values.Count(i => i is DashboardControl
                                                && (i as DashboardControl).DashboardLinks != null
                                                && (i as DashboardControl).DashboardLinks.IsReportLinked
                                                && (i as DashboardControl).DashboardLinks.ReportUrlPath == report.ReportPath) <= 1)
                                            {
                                                if (designer.CurrentDashboardReport.WidgetCollection.Values.Any(i => i is DashboardControl
                                                    && (i as DashboardControl).Name == itemToDispose.Name
                                                    && (i as DashboardControl).DashboardLinks != null
                                                    && (i as DashboardControl).DashboardLinks.IsReportLinked
                                                    && (i as DashboardControl).DashboardLinks.ReportUrlPath == report.ReportPath))
                                                {
                                                    // Removes the report from the live collection while
                                                    // the loop walks the copy.
                                                    designer.linkedReportContainer.LinkedReportViewModel.ReportCollection.Remove(report);
                                                }
                                            }
                                        }
                                    }

                                }


                                // Frees the widget's number in the registry so
                                // GetDashboardItemName can hand it out again. int.Parse throws if
                                // the suffix is not a number.
                                if (_addedControlNames.ContainsKey(controlarray[0]))
                                {
                                    // The test inside the loop is the same on every pass, so the
                                    // number is either freed on the first pass or not freed at
                                    // all.
                                    for (int i = _addedControlNames[controlarray[0]].Count + 1; i > 0; i--)
                                    {
                                        if (_addedControlNames[controlarray[0]].Contains(int.Parse(controlarray[1], CultureInfo.InvariantCulture)))
                                        {
                                            this.RemoveDashboardItemName(controlName);
                                            break;
                                        }
                                    }
                                }
                                // Takes the container item out of the main window's list of all
                                // controls.
                                this.MainWindow.TotalControls.Remove(itemToRemove);
                                // Runs after the delete command, the linked reports and the name
                                // registry have been updated for this widget.
                                command.Execute();
                                // If the widget is still listed in AddedControls, the entry is
                                // disposed when it is an IDashboardItem, then set to null and
                                // removed, so the report no longer holds the widget.
                                if (designer != null && designer.CurrentDashboardReport != null && designer.CurrentDashboardReport.AddedControls.ContainsKey(controlName))
                                {
                                    if (designer.CurrentDashboardReport.AddedControls[controlName] is IDashboardItem)
                                    {
                                        (designer.CurrentDashboardReport.AddedControls[controlName] as IDashboardItem).Dispose();
                                    }

                                    designer.CurrentDashboardReport.AddedControls[controlName] = null;
                                    designer.CurrentDashboardReport.AddedControls.Remove(controlName);
                                }

                                // Sets the row count of this designer's canvas, not the owning
                                // designer's. When HasExits returns true for the last row, column
                                // 0 and the deleted name, RowCount is taken from the rowCount
                                // field; otherwise both the canvas and the design panel are set
                                // back to 12 rows.
                                if (DesignCanvas.HasExits(DesignCanvas.RowCount - 1, 0,controlname))
                                {
                                    this.DesignCanvas.RowCount = this.DesignCanvas.rowCount;
                                }
                                else
                                {
                                    this.DesignCanvas.RowCount = 12;
                                    this.DesignPanel.DesignerRowCount = 12;
                                }
                            }
                        }
                    }
                }
                else
                {
                    //Logging
                    DesignerLogManager.EventLogger.LogEvent("Do you want to delete the widget:No is selected", DesignerLogManager.EventLogger.Module.DashboardDesign, DesignerLogManager.EventLogger.LogLevel.Debug);
                }
            }
            else
            {
                // Becomes true when a control added to this designer's report has the same name as
                // a control added to another designer's report.
                bool datasourceCollection = false;

                foreach (DashboardDesigner designer in this.MainWindow.DashboardDesignerCollection)
                {
                    // Designers that show the same report as this.Designer are skipped.
                    if (designer.CurrentDashboardReport != this.Designer.CurrentDashboardReport)
                    {
                        foreach (var control in designer.CurrentDashboardReport.AddedControls)
                        {
                            // Compares every pair of added controls. Once the flag is set it stays
                            // true for the rest of the loops.
                            foreach (var designer_control in this.Designer.CurrentDashboardReport.AddedControls)
                            { 
                                if (control.Value.Name == designer_control.Value.Name)
                                {
                                    datasourceCollection = true;
                                }
                            }
                        }
                    }
                }
                
                // True when a selected DashboardControlsContainer has a report named after
                // SelectedControl in which the columns, rows, calculations or custom widget
                // elements are not all empty.
                var reportpane = this.DesignCanvas.TotalSelectedControl.Count > 0 && this.DesignCanvas.TotalSelectedControl.Any(i =>
                    i is DashboardControlsContainer && (i as DashboardControlsContainer).CurrentDashboardReport != null && (i as DashboardControlsContainer).CurrentDashboardReport.Reports.Any(j => j.ReportName.Equals(SelectedControl.Name)) && ((i as DashboardControlsContainer).CurrentDashboardReport.Reports.FindReportByName(SelectedControl.Name).ColumnElements.Count != 0
                 || (i as DashboardControlsContainer).CurrentDashboardReport.Reports.FindReportByName(SelectedControl.Name).RowElements.Count != 0 || (i as DashboardControlsContainer).CurrentDashboardReport.Reports.FindReportByName(SelectedControl.Name).Calculations.Count != 0 || (i as DashboardControlsContainer).CurrentDashboardReport.Reports.FindReportByName(SelectedControl.Name).CustomWidgetElements.Any((item => item.CustomElements.Count != 0))));

                // True when the selected control is a DashboardLabel that has a Document.
                var isDashboardLabelControl = this.DesignCanvas.SelectedControl != null && this.DesignCanvas.SelectedControl is DashboardLabel
                                              && (this.DesignCanvas.SelectedControl as DashboardLabel).Document != null;

                // The container item is removed only when none of the three conditions hold.
                // RemoveContainerItem is passed to each delete command below and is read later by
                // DisposeControl through the main window's designer.
                this.RemoveContainerItem = (reportpane || isDashboardLabelControl || datasourceCollection) ? false : true;
                // In the control designer, SelectedControl is deleted even when nothing is
                // selected on the canvas.
                if (DesignCanvas.TotalSelectedControl.Count > 0 || IsInControlDesigner)
                {
                    // The names of the widgets deleted here, whose numbers are freed below.
                    List<string> deletedNames = new List<string>();
                    // Outside the control designer, every control in the canvas selection is
                    // deleted.
                    if (!IsInControlDesigner)
                    {
                        // Walks the selection from last to first, registering one delete command
                        // for each selected control and recording its name.
                        for (int j = DesignCanvas.TotalSelectedControl.Count - 1; j >= 0; j--)
                        {
                            var child = DesignCanvas.TotalSelectedControl[j];
                            deletedNames.Add((child as FrameworkElement).Name);
                            // Each command gets the same RemoveContainerItem value, so one
                            // keep-or-remove decision applies to every selected widget.
                            DashboardCommandManagerInformation.SetCommand(new DashboardControlDeleteCommand(child, this, DesignCanvas, CurrentDashboardReport, RemoveContainerItem));

                            //Linked Report Code
                            if (RemoveContainerItem)
                            {
                                // Linked reports are cleaned up through the main window's
                                // DashboardDesigner. A report is removed only when the deleted
                                // widget is the only widget linked to its path.
                                if (this.MainWindow.DashboardDesigner.CurrentDashboardReport != null)
                                {
                                    if (this.MainWindow.DashboardDesigner.CurrentDashboardReport.WidgetCollection.Any(i => i.Value is DashboardControl
                                                && (i.Value as DashboardControl).IsLinked))
                                    {
                                        // The loop walks a copy of ReportCollection because
                                        // reports are removed from the live collection inside it.
                                        List<LinkedReportInformation> linkedReportList = new List<LinkedReportInformation>();
                                        linkedReportList.AddRange(this.MainWindow.DashboardDesigner.linkedReportContainer.LinkedReportViewModel.ReportCollection);
                                        foreach (LinkedReportInformation report in linkedReportList)
                                        {
                                            if (this.MainWindow.DashboardDesigner.CurrentDashboardReport.WidgetCollection.Values.Count(i => i is DashboardControl
                                             && (i as DashboardControl).DashboardLinks != null
                                             && (i as DashboardControl).DashboardLinks.IsReportLinked
                                             && (i as DashboardControl).DashboardLinks.ReportUrlPath == report.ReportPath) <= 1)
                                            {
                                                if (this.MainWindow.DashboardDesigner.CurrentDashboardReport.WidgetCollection.Values.Any(i => i is DashboardControl &&
                                                (i as DashboardControl).Name == (child as FrameworkElement).Name
                                                && (i as DashboardControl).DashboardLinks != null
                                                && (i as DashboardControl).DashboardLinks.IsReportLinked
                                                && (i as DashboardControl).DashboardLinks.ReportUrlPath == report.ReportPath))
                                                {
                                                    this.MainWindow.DashboardDesigner.linkedReportContainer.LinkedReportViewModel.ReportCollection.Remove(report);
                                                }
                                            }
                                        }
                                    }

                                }

                            }
                        }
                    }
                    else
                    {
                        // In the control designer only SelectedControl is deleted. If it is null,
                        // no command is registered here, but command.Execute below still runs.
                        if (this.SelectedControl != null)
                        {
                            var child = this.SelectedControl;
                            deletedNames.Add(child.Name);
                            DashboardCommandManagerInformation.SetCommand(new DashboardControlDeleteCommand(child, this, DesignCanvas, CurrentDashboardReport, RemoveContainerItem));
                            //Linked Report Code
                            if (RemoveContainerItem)
                            {
                                // Uses the same linked-report rule as the canvas selection above,
                                // checked against this single control's name.
                                if (this.MainWindow.DashboardDesigner.CurrentDashboardReport != null)
                                {
                                    if (this.MainWindow.DashboardDesigner.CurrentDashboardReport.WidgetCollection.Any(i => i.Value is DashboardControl
                                                && (i.Value as DashboardControl).IsLinked))
                                    {
                                        List<LinkedReportInformation> linkedReportList = new List<LinkedReportInformation>();
                                        linkedReportList.AddRange(this.MainWindow.DashboardDesigner.linkedReportContainer.LinkedReportViewModel.ReportCollection);
                                        foreach (LinkedReportInformation report in linkedReportList)
                                        {
                                            if (this.MainWindow.DashboardDesigner.CurrentDashboardReport.WidgetCollection.Values.Count(i => i is DashboardControl
                                                && (i as DashboardControl).DashboardLinks != null
                                                && (i as DashboardControl).DashboardLinks.IsReportLinked
                                                && (i as DashboardControl).DashboardLinks.ReportUrlPath == report.ReportPath) <= 1)
                                            {
                                                if (this.MainWindow.DashboardDesigner.CurrentDashboardReport.WidgetCollection.Values.Any(i => i is DashboardControl &&
                                                (i as DashboardControl).Name == child.Name
                                                && (i as DashboardControl).DashboardLinks != null
                                                && (i as DashboardControl).DashboardLinks.IsReportLinked
                                                && (i as DashboardControl).DashboardLinks.ReportUrlPath == report.ReportPath))
                                                {
                                                    this.MainWindow.DashboardDesigner.linkedReportContainer.LinkedReportViewModel.ReportCollection.Remove(report);
                                                }
                                            }
                                        }
                                    }

                                }

                            }
                        }
                    }
                    // Numbers are freed only when the container item is being removed; otherwise
                    // the names stay reserved.
                    if (RemoveContainerItem)
                    {
                        //Name Removal Code
                        foreach (string selectedName in deletedNames)
                        {
                            // widgetName[0] is the type key and widgetName[1] is the number to
                            // free. int.Parse below throws if that part is not a number.
                            string[] widgetName = selectedName.Split('_');

                            if (_addedControlNames.ContainsKey(widgetName[0]))
                            {
                                // As on the container path, the test inside the loop does not
                                // change between passes, so the first pass decides.
                                for (int i = _addedControlNames[widgetName[0]].Count + 1; i > 0; i--)
                                {
                                    if (_addedControlNames[widgetName[0]].Contains(int.Parse(widgetName[1], CultureInfo.InvariantCulture)))
                                    {
                                        this.RemoveDashboardItemName(selectedName);

                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // Runs once, after the delete commands for the whole selection have been
                    // registered.
                    command.Execute();
                    // Clears the designer's selection now that the widgets are gone.
                    SelectedControl = null;

                    //Logging
                    DesignerLogManager.EventLogger.LogEvent("Selected widget is deleted using delete key", DesignerLogManager.EventLogger.Module.DashboardDesign, DesignerLogManager.EventLogger.LogLevel.Debug);
                }
            }
            (Application.Current.MainWindow as MainWindow).RefreshSettingMenuItem.IsEnabled
                = (Application.Current.MainWindow as MainWindow).DashboardDesigner.CurrentDashboardReport.WidgetCollection.Count != 0;
        }
        #endregion

        /// <summary>
        /// Disposes an element removed from the designer, but only when the main window's
        /// DashboardDesigner has RemoveContainerItem set. Widgets whose container item is kept are
        /// left undisposed.
        /// </summary>
        static internal void DisposeControl(FrameworkElement selectedControl)
        {
            // DashboardControlsContainer is tested first, so its own Dispose is used even if it
            // also implements IDashboardItem.
            DashboardControlsContainer control = selectedControl as DashboardControlsContainer;
            IDashboardItem disposableControl = selectedControl as IDashboardItem;
            if (control != null && ((Application.Current.MainWindow as MainWindow)).DashboardDesigner.RemoveContainerItem)
            {
                control.Dispose();
            }
            else if (disposableControl != null && ((Application.Current.MainWindow as MainWindow)).DashboardDesigner.RemoveContainerItem)
            {
                // Any other IDashboardItem is disposed through the interface. Elements of neither
                // type are left as they are.
                disposableControl.Dispose();
            }
        }
    }
}
#pragma warning restore 1591
#pragma warning restore 1573
