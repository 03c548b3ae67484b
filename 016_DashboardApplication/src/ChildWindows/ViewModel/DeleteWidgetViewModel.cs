/*
 * Manages imported custom widgets: it imports a packaged widget, edits a widget's display name and
 * category, and deletes a widget. All shared state sits on the static main-window reference: the
 * CustomWidgets dictionary keyed by Guid, the CustomWidgetCollection the grid binds to, the recent
 * list saved to CustomWidgets.xml, and each designer's toolbox categories. An edit runs Edit, then
 * Save or Discard; the Edited* fields hold pending values until Save copies them into Category and
 * DisplayName. Import extracts the archive to a temp folder, reads widgetconfig.json, checks the
 * source file and folder names, confirms a replace, copies files into program data and app data,
 * then registers or updates the widget. Delete removes both folders, the toolbox entries and every
 * placed instance in each open designer, then the dictionary, grid and recent-list entries.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Web.Script.Serialization;
using System.Windows;
using System.Windows.Threading;
using System.Xml.Serialization;
using DashboardApplication.CustomControls;
using DashboardApplication.DesignerLogManager;
using DashboardApplication.DesignLayout;
using DashboardApplication.DesignLayout.ViewModel;
using DashboardApplication.Helpers;
using DashboardApplication.Localization;
using DashboardApplication.Model.DashboardCommandManager;
using DashboardApplication.Modules.Controls;
using DashboardApplication.ViewModel;
using Microsoft.Win32;
using Newtonsoft.Json;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Linq;

namespace DashboardApplication.ChildWindows.ViewModel
{
    /// <summary>
    /// The constructor wires the commands. IsClose and IsInEditMode are the only flags this class
    /// raises for the view, and both go through OnPropertyChanged.
    /// </summary>
    public class DeleteWidgetViewModel : ViewModelBase
    {
        /// <summary>
        /// Only CloseCommandExecuted sets this in this class, always to true. The setter raises the
        /// change notification even when the value is unchanged.
        /// </summary>
        public bool IsClose
        {
            get
            {
                return this._isClose;
            }
            set
            {
                this._isClose = value;
                this.OnPropertyChanged("IsClose");
            }
        }
        /// <summary>
        /// These commands, and CloseCommand, are assigned once in the constructor. Edit, Save,
        /// Discard and Delete cast their parameter to the grid row's CustomWidgetProperties. Add
        /// and Close ignore theirs.
        /// </summary>
        public RelayCommand AddCustomWidget { get; set; }

        public RelayCommand DeleteCustomWidget { get; set; }

        public RelayCommand EditCustomWidget { get; set; }

        public RelayCommand CustomWidgetDisplayNameSaved { get; set; }

        public RelayCommand CustomWidgetDisplayNameDiscard { get; set; }

        /// <summary>
        /// Filled once in the constructor from the toolbox category names. A category created later
        /// by an import is added to the toolbox only, not to this list.
        /// </summary>
        public ObservableCollection<string> CategoryCollections
        {
            get
            {
                return this._categoryCollections;
            }

            set
            {
                this._categoryCollections = value;
                this.OnPropertyChanged("CategoryCollections");
            }
        }
        /// <summary>
        /// The backing field starts null. Save, Discard and import assign the main window's
        /// CustomWidgetCollection to it, after which both names refer to the same
        /// ObservableCollection instance.
        /// </summary>
        public ObservableCollection<CustomWidgetProperties> CustomWidgetCollection
        {
            get
            {
                return this._cutomWidgets;
            }

            set
            {
                this._cutomWidgets = value;
                this.OnPropertyChanged("CustomWidgetCollection");
            }
        }

        /// <summary>
        /// True from EditCustomWidgetOptions until Save or Discard resets it. The row's own
        /// IsEditMode flag moves with it.
        /// </summary>
        public bool IsInEditMode
        {
            get
            {
                return this._isinEditMode;
            }

            set
            {
                this._isinEditMode = value;
                this.OnPropertyChanged("IsInEditMode");
            }
        }
        public RelayCommand CloseCommand { get; set; }
        /// <summary>
        /// Read once during construction from the main window's current designer. This works
        /// because the static mainwindow field is initialised before any instance field initialiser
        /// runs. Save reads the toolbox again instead of using this field.
        /// </summary>
        private ExpanderToolbox expanderToolbox = (mainwindow.DashboardDesigner.DesignPanelItem.Content as DesignPanel).ExpanderToolBox;

        /// <summary>
        /// Captured once when the type is first used. Every static helper below reads and writes
        /// main-window state through this reference.
        /// </summary>
        private static MainWindow mainwindow = Application.Current.MainWindow as MainWindow;

        /// <summary>
        /// Created non-null so the constructor can add category names directly.
        /// </summary>
        private ObservableCollection<string> _categoryCollections = new ObservableCollection<string>();

        private bool _isClose;

        private ObservableCollection<CustomWidgetProperties> _cutomWidgets;

        private bool _isinEditMode;

        /// <summary>
        /// Requires the current designer's DesignPanelItem content to be a DesignPanel, because the
        /// expanderToolbox initialiser dereferences it before this body runs.
        /// </summary>
        public DeleteWidgetViewModel()
        {
            this.CloseCommand = new RelayCommand(this.CloseCommandExecuted);
            this.CustomWidgetDisplayNameSaved = new RelayCommand(this.SaveCustomWidgetEditOptions);
            this.CustomWidgetDisplayNameDiscard = new RelayCommand(this.DiscardCustomWidgetEditOptions);
            this.AddCustomWidget = new RelayCommand(this.ImportCustomWidget);
            this.DeleteCustomWidget = new RelayCommand(this.DeleteCustomWidgetCommand);
            this.EditCustomWidget = new RelayCommand(this.EditCustomWidgetOptions);
            // Copies names only, so renaming or adding a toolbox category later does not change
            // this list.
            foreach (GroupingCategory category in this.expanderToolbox.GroupingCollection)
            {
                this.CategoryCollections.Add(category.CategoryName);
            }
        }

        /// <summary>
        /// Method to handle close command.
        /// </summary>
        /// <param name="obj">object of parameter</param>
        private void CloseCommandExecuted(object obj)
        {
            EventLogger.LogEvent("Manange Custom Widgets window is closed", EventLogger.Module.MainWindow);
            // Apart from the log entry, this is the command's only effect. The parameter is
            // unused.
            this.IsClose = true;
        }

        /// <summary>
        /// Method to save the edited custom widget options.
        /// </summary>
        /// <param name="parameter">Parameter of the datagrid command</param>
        private void SaveCustomWidgetEditOptions(object parameter)
        {
            // Up to the loops below, the row carries the committed values in Category and
            // DisplayName and the user's pending values in EditedCategoryName and
            // EditedDisplayName.
            CustomWidgetProperties param = parameter as CustomWidgetProperties;
            ObservableCollection<CustomWidgetProperties> customWidgetCollection = mainwindow.CustomWidgetCollection;
            // The toolbox is read again from the current designer, so the toolbox of the designer
            // active at save time gets the change, whatever designer was active at construction.
            ExpanderToolbox expanderToolbox = (mainwindow.DashboardDesigner.DesignPanelItem.Content as DesignPanel).ExpanderToolBox;
            // Both main-window stores are updated by Guid because they may hold different objects
            // for the same widget. Matching by Guid rather than by reference covers both cases.
            foreach (CustomWidgetProperties widget in customWidgetCollection)
            {
                if (widget.Guid == param.Guid)
                {
                    widget.Category = param.EditedCategoryName;
                    widget.DisplayName = param.EditedDisplayName;
                }
            }

            foreach (CustomWidgetProperties widget in mainwindow.CustomWidgets.Values)
            {
                if (widget.Guid == param.Guid)
                {
                    widget.Category = param.EditedCategoryName;
                    widget.DisplayName = param.EditedDisplayName;
                }
            }

            // After this line the dictionary holds the row object itself. Its Category and
            // DisplayName are already the edited values when the row was one of the objects
            // updated above.
            mainwindow.CustomWidgets[param.Guid] = param;
            mainwindow.ImportedWidget = param;
            // The toolbox entry is rebuilt from param.Category and param.DisplayName. These carry
            // the edits only because the loops above ran first and param was among the updated
            // objects.
            SaveChangesInExpanderToolBox(param, expanderToolbox);

            // Reassigning raises CustomWidgetCollection change notification for the bound grid,
            // even when the instance is the same.
            this.CustomWidgetCollection = mainwindow.CustomWidgetCollection;

            // The recent list records the Edited* values, so it matches what was just saved.
            UpdateRecentCustomWidgetList(param);

            // Clearing both flags ends edit mode for the row and for the window.
            param.IsEditMode = false;
            this.IsInEditMode = false;
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                if (param != null)
                {
                    // ReferenceLoopHandling.Ignore makes Json.NET skip circular references in the
                    // widget object graph rather than throw while serialising it for the debug
                    // log.
                    EventLogger.ParameterDictionary.Add("Parameter", JsonConvert.SerializeObject(param, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }));
                }

                EventLogger.LogEvent("Save custom widget option is selected in the Manage custom widgets window", EventLogger.Module.MainWindow);
            }
        }

        /// <summary>
        /// Keeps a most-recent-first list of at most ten entries, then rewrites CustomWidgets.xml
        /// with the whole list. Any entry with the same Guid is removed first, so a widget appears
        /// once. For example, with ten entries and this Guid at index 3, the removal leaves nine,
        /// the cap is not hit, and the insert gives ten with this widget first. With ten entries
        /// that lack this Guid, index 9 is dropped and the new entry is inserted at 0.
        /// </summary>
        private static void UpdateRecentCustomWidgetList(CustomWidgetProperties param)
        {
            List<CustomWidgetDataCollection> objectToSerialize = new List<CustomWidgetDataCollection>();
            List<CustomWidgetDataCollection> collection = mainwindow.RecentCustomWidgetDataCollection;
            string path = FileAndDirectoryConstants.ProgramDataCustomWidgets + "Custom Widgets\\CustomWidgets.xml";
            // The empty list only supplies the type List<CustomWidgetDataCollection> for the
            // serializer. Its contents are never written.
            XmlSerializer serializer = new XmlSerializer(objectToSerialize.GetType());
            CustomWidgetDataCollection RecentCustomWidget = new CustomWidgetDataCollection()
            {
                Guid = param.Guid,
                WidgetName = param.WidgetName,
                Category = param.EditedCategoryName,
                DisplayName = param.EditedDisplayName
            };
            if (collection != null && collection.Count > 0)
            {
                if (collection.Any((i) => i.Guid.Equals(RecentCustomWidget.Guid)))
                {
                    int index = collection.FindIndex(i => i.Guid.Equals(RecentCustomWidget.Guid));
                    if (index >= 0)
                    {
                        collection.RemoveAt(index);
                    }
                }

                // Removing index 9 before the insert keeps the count at ten after the new entry
                // goes to the front.
                if (collection.Count >= 10)
                {
                    collection.RemoveAt(9);
                }

                collection.Insert(0, RecentCustomWidget);
            }
            else
            {
                // A null or empty stored list is replaced by a new list holding only this entry.
                collection = new List<CustomWidgetDataCollection>();
                collection.Add((RecentCustomWidget));
            }

            mainwindow.RecentCustomWidgetDataCollection = collection;
            // StreamWriter creates or overwrites the file, so the XML always holds exactly the
            // in-memory list. It throws if the Custom Widgets folder does not exist.
            using (StreamWriter writer = new StreamWriter(path))
            {
                serializer.Serialize(writer, mainwindow.RecentCustomWidgetDataCollection);
            }
        }

        /// <summary>
        /// Moves a widget's toolbox entry: the entry with this Guid is removed from every category,
        /// then re-added only under the category whose name equals param.Category. If no category
        /// has that name, the widget no longer appears in the toolbox. FirstOrDefault yields null
        /// where a category lacks the widget, and Remove(null) then just returns false.
        /// </summary>
        private static void SaveChangesInExpanderToolBox(CustomWidgetProperties param, ExpanderToolbox expanderToolbox)
        {
            foreach (GroupingCategory category in expanderToolbox.GroupingCollection)
            {
                ControlsName toremove = category.SubControls.FirstOrDefault(i => i.ControlKey == param.Guid);
                category.SubControls.Remove(toremove);
                if (category.CategoryName == param.Category)
                {
                    // The Tag has the form "CustomWidget/" plus WidgetName, and ControlKey carries
                    // the Guid. Other lookups in this class match on ControlKey.
                    category.SubControls.Add(new ControlsName()
                    {
                        Name = param.DisplayName,
                        Tag = "CustomWidget/" + param.WidgetName,
                        ControlKey = param.Guid,
                        Keywords = new List<string> { param.DisplayName, param.WidgetName }
                    });
                }
            }

            // Forces a WPF layout pass so the changed category lists are measured and arranged at
            // once.
            expanderToolbox.UpdateLayout();
        }

        /// <summary>
        /// Restores the committed values: the pending Edited* fields of the matching row are reset
        /// from Category and DisplayName, and the collection is rebuilt.
        /// </summary>
        private void DiscardCustomWidgetEditOptions(object parameter)
        {
            CustomWidgetProperties param = parameter as CustomWidgetProperties;
            // The ToList snapshot keeps the items to re-add after Clear. The rebuild only
            // round-trips when this collection and the main window's collection are the same
            // instance, which earlier assignments of the property make so.
            List<CustomWidgetProperties> TempCollection = mainwindow.CustomWidgetCollection.ToList();
            this.CustomWidgetCollection.Clear();
            foreach (CustomWidgetProperties widget in TempCollection)
            {
                if (widget.Guid == param.Guid)
                {
                    widget.EditedCategoryName = widget.Category;
                    widget.EditedDisplayName = widget.DisplayName;
                }

                mainwindow.CustomWidgetCollection.Add(widget);
            }

            this.CustomWidgetCollection = mainwindow.CustomWidgetCollection;

            // Both the row flag and the window flag are cleared, the same as after Save.
            param.IsEditMode = false;
            this.IsInEditMode = false;
        }

        /// <summary>
        /// Seeds the pending fields from the committed values, so the editor opens showing the
        /// current category and name.
        /// </summary>
        private void EditCustomWidgetOptions(object parameter)
        {
            CustomWidgetProperties param = parameter as CustomWidgetProperties;
            // param is dereferenced here before the debug block's null check below.
            param.IsEditMode = true;
            this.IsInEditMode = true;
            param.EditedCategoryName = param.Category;
            param.EditedDisplayName = param.DisplayName;
            if (EventLogger.EventLog.IsDebugEnabled)
            {
                if (param != null)
                {
                    EventLogger.ParameterDictionary.Add("paramter", JsonConvert.SerializeObject(param, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }));
                }

                EventLogger.LogEvent("Edit custom window option is selected in the Manage Custom Widgets window is selected", EventLogger.Module.MainWindow);
            }
        }

        /// <summary>
        /// Deletion proceeds when the result is Yes. Because res starts as Yes, a main window with
        /// ShowDeleteAlert off deletes without asking. The debug log runs whether or not the widget
        /// was deleted.
        /// </summary>
        private void DeleteCustomWidgetCommand(object parameter)
        {
            CustomWidgetProperties param = parameter as CustomWidgetProperties;
            MessageBoxResult res = MessageBoxResult.Yes;
            string message = ResourceWrapper.ManageCustomWidgetsDeleteAlertMessage;
            if (mainwindow.ShowDeleteAlert)
            {
                res = AlertBox.Show(message, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.None, MessageBoxOptions.None);
            }

            if (res == MessageBoxResult.Yes)
            {
                this.DeleteCustomWidgetFromList(param);
            }

            if (EventLogger.EventLog.IsDebugEnabled)
            {
                if (param != null)
                {
                    EventLogger.ParameterDictionary.Add("paramter", JsonConvert.SerializeObject(param, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }));
                }

                EventLogger.LogEvent("Delete custom widget option is selected in the Manage Custom Widgets window ", EventLogger.Module.MainWindow);
            }
        }

        /// <summary>
        /// Method to delete the added control from control collections.
        /// </summary>
        /// <param name="param">Actual parameter</param>
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        private void DeleteCustomWidgetFromList(CustomWidgetProperties param)
        {
            // Folder names follow WidgetName, an underscore, then the Guid in its default
            // 36-character hyphenated form. This is the same layout the import creates.
            string folder = param.WidgetName + "_" + param.Guid.ToString();
            // App data is kept per application instance through InstanceGuid, so only this
            // instance's extracted copy is removed.
            string appdateHtml = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard + "App_" + mainwindow.InstanceGuid + "\\";
            string customWidgetBase = FileAndDirectoryConstants.ProgramDataCustomWidgets + "Custom Widgets\\";
            string customWidgetPath = customWidgetBase + folder;
            // Recursive delete runs only when the combined path resolves strictly below the base
            // folder. A WidgetName whose ".." segments lead outside the base makes IsInsideFolder
            // false, and that folder is left.
            if (IsInsideFolder(customWidgetBase, customWidgetPath) && Directory.Exists(customWidgetPath))
            {
                Directory.Delete(customWidgetPath, true);
            }

            string customWidgetAppDataBase = appdateHtml + "Html\\" + "Custom Widgets\\";
            string customWidgetAppData = customWidgetAppDataBase + folder;
            if (IsInsideFolder(customWidgetAppDataBase, customWidgetAppData) && Directory.Exists(customWidgetAppData))
            {
                Directory.Delete(customWidgetAppData, true);
            }

            // Execute on this instance runs after each DeleteCustomWidgetFromWidgetCollections
            // call, which registers a delete command through the static SetCommand.
            DashboardCommandManagerInformation commandManager = new DashboardCommandManagerInformation();
            // Every open designer is processed, not only the current one, so each one's toolbox
            // and placed instances lose the widget.
            foreach (DashboardDesigner DashboardDesigner in mainwindow.DashboardDesignerCollection)
            {
                ExpanderToolbox expanderToolbox = (DashboardDesigner.DesignPanelItem.Content as DesignPanel).ExpanderToolBox;
                RemoveCustomWidgetFromExpanderToolBox(param, expanderToolbox);
                string controlName = string.Empty;

                // Walks the canvas from the last child down, so if running the delete command
                // removes children, the indexes of children not yet visited stay valid.
                for (var i = DashboardDesigner.DesignCanvas.Children.Count - 1; i >= 0; i--)
                {
                    // A child matches when it is a controls container whose selected control is a
                    // custom widget with this Guid as its CustomWidgetKey.
                    if (DashboardDesigner.DesignCanvas.Children[i] is DashboardApplication.DesignLayout.DashboardControlsContainer
                        && (DashboardDesigner.DesignCanvas.Children[i] as DashboardApplication.DesignLayout.DashboardControlsContainer).SelectedControl is DashboardApplication.Modules.Controls.DashboardCustomWidget
                        && ((DashboardDesigner.DesignCanvas.Children[i] as DashboardApplication.DesignLayout.DashboardControlsContainer).SelectedControl as DashboardApplication.Modules.Controls.DashboardCustomWidget).CustomWidgetKey == param.Guid)
                    {
                        controlName = ((DashboardDesigner.DesignCanvas.Children[i] as DashboardApplication.DesignLayout.DashboardControlsContainer).SelectedControl as DashboardApplication.Modules.Controls.DashboardCustomWidget).Name;
                    }

                    // The name is expected in the form prefix_number; for example "CustomWidget_3"
                    // splits into "CustomWidget", which keys _addedControlNames, and "3", which is
                    // parsed with the invariant culture.
                    string[] controlNameSplit = controlName.Split('_');
                    // The delete happens only when the name is a WidgetCollection key, so an empty
                    // name does nothing.
                    if (DashboardDesigner.CurrentDashboardReport.WidgetCollection.Any(report => report.Key.Equals(controlName)))
                    {
                        var childWindow = DeleteCustomWidgetFromWidgetCollections(DashboardDesigner, controlName);
                        // The condition does not use j. RemoveDashboardItemName is called at most
                        // once, when the numeric suffix is still recorded for the prefix, and the
                        // break ends the loop after that call.
                        for (var j = DashboardDesigner._addedControlNames[controlNameSplit[0]].Count + 1; j > 0; j--)
                        {
                            if (DashboardDesigner._addedControlNames[controlNameSplit[0]].Contains(Int32.Parse(controlNameSplit[1], CultureInfo.InvariantCulture)))
                            {
                                DashboardDesigner.RemoveDashboardItemName(controlName);
                                break;
                            }
                        }

                        // The container item returned for the name is removed from the main
                        // window's list of all controls before the queued delete command is run.
                        mainwindow.TotalControls.Remove(childWindow);
                        commandManager.Execute();
                    }
                }

                // This second pass finds instances listed in the container list box, matched by the
                // widget's key, as on the canvas. Items that do not match yield an empty name, which
                // matches no WidgetCollection key.
                if (DashboardDesigner.CurrentDashboardReport.WidgetCollection.Any(report => report.Key.Contains(param.WidgetName)))
                {
                    // This pass runs only when some WidgetCollection key contains WidgetName as a
                    // substring. Each list-box item is then checked exactly by Guid, walking from
                    // the end for the same index reason as on the canvas.
                    for (int i = DashboardDesigner.WidgetContainerProperty.ControlsHolderListbox.Items.Count - 1; i >= 0; i--)
                    {
                        controlName = DashboardDesigner.CurrentDashboardReport.WidgetCollection.TryGetValue((DashboardDesigner.WidgetContainerProperty.ControlsHolderListbox.Items[i] as ContainerItem).Name, out FrameworkElement widget) && widget is DashboardApplication.Modules.Controls.DashboardCustomWidget && (widget as DashboardApplication.Modules.Controls.DashboardCustomWidget).CustomWidgetKey == param.Guid ? (DashboardDesigner.WidgetContainerProperty.ControlsHolderListbox.Items[i] as ContainerItem).Name : string.Empty;
                        string[] controlNameSplit = controlName.Split('_');
                        if (DashboardDesigner.CurrentDashboardReport.WidgetCollection.Any(report => report.Key.Equals(controlName)))
                        {
                            var childWindow = DeleteCustomWidgetFromWidgetCollections(DashboardDesigner, controlName);
                            for (var j = DashboardDesigner._addedControlNames[controlNameSplit[0]].Count + 1; j > 0; j--)
                            {
                                if (DashboardDesigner._addedControlNames[controlNameSplit[0]].Contains(Int32.Parse(controlNameSplit[1], CultureInfo.InvariantCulture)))
                                {
                                    DashboardDesigner.RemoveDashboardItemName(controlName);
                                    break;
                                }
                            }

                            mainwindow.TotalControls.Remove(childWindow);
                            commandManager.Execute();
                        }
                    }
                }
            }

            // These final removals run once, after every designer is processed. Removing the row
            // from the grid collection matches on the row object itself.
            mainwindow.CustomWidgets.Remove(param.Guid);
            this.CustomWidgetCollection.Remove(param);
            RemoveCustomWidgetCollectionsFromRecentList(param);
        }

        /// <summary>
        /// Drops the entry with this Guid from the recent list, if present, and rewrites
        /// CustomWidgets.xml. Unlike the update path, nothing is re-inserted and the ten-entry cap
        /// is not touched. The new entry object is built only to supply the Guid for matching.
        /// </summary>
        private static void RemoveCustomWidgetCollectionsFromRecentList(CustomWidgetProperties param)
        {
            List<CustomWidgetDataCollection> objectToSerialize = new List<CustomWidgetDataCollection>();
            List<CustomWidgetDataCollection> collection = mainwindow.RecentCustomWidgetDataCollection;
            string path = FileAndDirectoryConstants.ProgramDataCustomWidgets + "Custom Widgets\\CustomWidgets.xml";
            XmlSerializer serializer = new XmlSerializer(objectToSerialize.GetType());
            CustomWidgetDataCollection RecentCustomWidget = new CustomWidgetDataCollection()
            {
                Guid = param.Guid,
                WidgetName = param.WidgetName,
                Category = param.EditedCategoryName,
                DisplayName = param.EditedDisplayName
            };
            if (collection != null && collection.Count > 0 && collection.Any((i) => i.Guid.Equals(RecentCustomWidget.Guid)))
            {
                int index = collection.FindIndex(i => i.Guid.Equals(RecentCustomWidget.Guid));
                if (index >= 0)
                {
                    collection.RemoveAt(index);
                }
            }

            mainwindow.RecentCustomWidgetDataCollection = collection;
            using (StreamWriter writer = new StreamWriter(path))
            {
                serializer.Serialize(writer, mainwindow.RecentCustomWidgetDataCollection);
            }
        }

        /// <summary>
        /// Searches only the category whose name equals param.Category. An entry left under a
        /// different category is not removed, unlike the save path, which scans every category.
        /// </summary>
        private static void RemoveCustomWidgetFromExpanderToolBox(CustomWidgetProperties param, ExpanderToolbox expanderToolbox)
        {
            foreach (GroupingCategory category in expanderToolbox.GroupingCollection)
            {
                if (category.CategoryName == param.Category)
                {
                    ControlsName toremove = category.SubControls.FirstOrDefault(j => j.ControlKey == param.Guid);
                    if (toremove != null)
                    {
                        category.SubControls.Remove(toremove);
                    }
                }
            }
        }

        /// <summary>
        /// Method to remove the custom widget control from the widget collections.
        /// </summary>
        /// <param name="dashboardDesigner">Actual parameter</param>
        /// <param name="controlName">string control name</param>
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        private static ContainerItem DeleteCustomWidgetFromWidgetCollections(DashboardDesigner dashboardDesigner, string controlName)
        {
            // First throws when no report Controls entry carries the name, so Controls and
            // WidgetCollection must stay in step. The caller only checks WidgetCollection.
            var childWindow = dashboardDesigner.CurrentDashboardReport.Controls.First(report => report.Name.Equals(controlName));
            var childControl = dashboardDesigner.CurrentDashboardReport.WidgetCollection[controlName];
            // This only registers the delete command. The caller's commandManager.Execute performs
            // it afterwards.
            DashboardCommandManagerInformation.SetCommand(new DashboardControlDeleteCommand(childControl, dashboardDesigner, dashboardDesigner.DesignCanvas, dashboardDesigner.CurrentDashboardReport, true));
            if (dashboardDesigner.CurrentDashboardReport != null)
            {
                // A linked report is removed only when at most one widget links to its
                // ReportUrlPath and that widget is the one being deleted, matched by Name. For
                // example, if two widgets link to the same path, the count is 2 and the report
                // stays. If only the deleted widget links to it, the count is 1 and the report is
                // removed.
                if (dashboardDesigner.CurrentDashboardReport.WidgetCollection.Any(report => report.Value is DashboardControl && (report.Value as DashboardControl).IsLinked))
                {
                    List<LinkedReportInformation> temp = new List<LinkedReportInformation>();
                    // The loop iterates a copy because removing from ReportCollection while
                    // enumerating it directly would throw.
                    temp.AddRange(dashboardDesigner.linkedReportContainer.LinkedReportViewModel.ReportCollection);
                    foreach (LinkedReportInformation report in temp)
                    {
                        if (dashboardDesigner.CurrentDashboardReport.WidgetCollection.Values.Count(widget => widget is DashboardControl && ((DashboardControl)widget).DashboardLinks != null && ((DashboardControl)widget).DashboardLinks.IsReportLinked && ((DashboardControl)widget).DashboardLinks.ReportUrlPath == report.ReportPath) <= 1)
                        {
                            if (dashboardDesigner.CurrentDashboardReport.WidgetCollection.Values.Any(source => source is DashboardControl && ((DashboardControl)source).Name == childControl.Name && (((DashboardControl)source).DashboardLinks != null && ((DashboardControl)source).DashboardLinks.IsReportLinked && ((DashboardControl)source).DashboardLinks.ReportUrlPath == report.ReportPath)))
                            {
                                dashboardDesigner.linkedReportContainer.LinkedReportViewModel.ReportCollection.Remove(report);
                            }
                        }
                    }
                }
            }

            return childWindow;
        }

        private void ImportCustomWidget(object obj)
        {
            EventLogger.LogEvent("Add Custom Widget option is clicked.", EventLogger.Module.MainWindow, EventLogger.LogLevel.Debug);
            OpenFileDialog dialog = new OpenFileDialog()
            {
                Filter = mainwindow.ResourceHandler.OrganizationName + " " + ResourceWrapper.OpenFileDialogReportFilterDashboard + ".sycw)|*.sycw"
            };
            // ShowDialog returns a nullable bool, and Value is true only when the user confirmed a
            // file.
            if (dialog.ShowDialog().Value)
            {
                this.OpenCustomWidget(dialog.FileName);
            }
        }

        /// <summary>
        /// Dispatcher.Invoke is synchronous. The whole import runs on the UI thread at Background
        /// priority, and the caller waits until it finishes.
        /// </summary>
        internal void OpenCustomWidget(string fileName)
        {
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
            {
                DashboardCommandManagerInformation.Clear();
                string zipFilePath = fileName;
                string fileExtension = string.Empty;
                // fileExtension is set only when the name contains ".sycw"; for example
                // "Chart.sycw" gives ".sycw". Otherwise it stays empty, the install copy below is
                // skipped, and the config is read from the installation path.
                if (fileName.Contains(".sycw"))
                {
                    fileExtension = Path.GetExtension(zipFilePath);
                }

                string customWidgetAppData, customWidgetExtractPath, customWidgetPath, customWidgetAppDataFileName, customWidgetInstallationPath;
                string tempSaveDir = string.Empty;
                CustomWidgetProperties properties;

                // The alert box acts as a busy indicator with its abort button hidden. Each return
                // below sets IsBusy back to false first.
                AlertBox aler = new AlertBox()
                {
                    AbortButton =
                    {
                        Visibility = Visibility.Hidden
                    },
                    WaitingHeaderText = ResourceWrapper.WaitingIndicatorTitleDataFetch,
                    WaitingText = ResourceWrapper.WaitingIndicatorTitleImportingWidget,
                    IsBusy = true
                };
                string fileNamePath;
                try
                {
                    // Extracting the widget package and reading its configuration
                    PropertiesReadfromInstallationLocation(fileName, zipFilePath, out customWidgetAppData, out customWidgetAppDataFileName, out customWidgetPath, out customWidgetInstallationPath, out customWidgetExtractPath, out properties, out tempSaveDir);
                }
                catch (Exception ex)
                {
                    aler.IsBusy = false;
                    ExceptionLog.WriteExceptionLog(ex, null, "OpenCustomWidget", "D:\\Work\\Release_4.1\\Source\\Dashboard\\dashboard-designer\\src\\ChildWindows\\ViewModel\\DeleteWidgetViewModel.cs", 463);
                    AlertBox.Show("DD007", ResourceWrapper.InvalidWidgetMessage, ResourceWrapper.InvalidWidgetDetail, ex, MessageBoxImage.Hand);
                    Directory.Delete(tempSaveDir, true);
                    return;
                }

                // The source file is checked, and a replace of an existing Guid is confirmed,
                // before any installed files are changed.
                if (!HasSourceFile(properties, tempSaveDir))
                {
                    aler.IsBusy = false;
                    AlertBox.Show("DD007", ResourceWrapper.InvalidWidgetMessage, ResourceWrapper.InvalidWidgetDetail, null, MessageBoxImage.Hand);
                    Directory.Delete(tempSaveDir, true);
                    return;
                }

                // The short-circuit shows the replace prompt only when the Guid is already
                // registered. Anything other than Yes stops the import before installed files
                // change.
                bool replaceConfirmed = !mainwindow.CustomWidgets.Keys.Contains(properties.Guid) || AlertBox.Show(ResourceWrapper.CustomWidgetUpdatedTextWhileAdding, MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None) == MessageBoxResult.Yes;
                if (!replaceConfirmed)
                {
                    aler.IsBusy = false;
                    return;
                }

                // Importing action
                if (fileExtension.Equals(".sycw"))
                {
                    // Folder names match the WidgetName_Guid layout that the delete path removes.
                    string folder = properties.WidgetName + "_" + properties.Guid.ToString();
                    customWidgetAppDataFileName = customWidgetAppData + properties.WidgetName + "_" + properties.Guid;
                    string customWidgetEnvironmentPath = FileAndDirectoryConstants.ProgramDataCustomWidgets + "Custom Widgets\\";
                    if (!Directory.Exists(customWidgetEnvironmentPath))
                    {
                        Directory.CreateDirectory(customWidgetPath);
                    }

                    // This is the final program-data install folder for the widget.
                    // CustomWidgetAppdataPath empties and recreates it.
                    customWidgetPath = customWidgetEnvironmentPath + folder + "\\";
                    // This second temp folder sits under app data and is separate from tempSaveDir
                    // under program data. It is removed here once its files are copied.
                    string tempSaveDirectory = customWidgetAppData + "TempSave\\";
                    try
                    {
                        // The archive is extracted again into the app-data temp folder and copied
                        // into the app-data widget folder. The returned install path then receives
                        // the same files, so the widget ends up in both locations.
                        customWidgetExtractPath = CustomWidgetAppdataPath(zipFilePath, customWidgetAppData, customWidgetAppDataFileName, customWidgetPath, tempSaveDirectory);
                        FileAndDirectoryConstants.DirectoryCopy(tempSaveDirectory, customWidgetExtractPath, true);
                        Directory.Delete(tempSaveDirectory, true);
                    }
                    catch (Exception ex)
                    {
                        aler.IsBusy = false;
                        ExceptionLog.WriteExceptionLog(ex, null, "OpenCustomWidget", "D:\\Work\\Release_4.1\\Source\\Dashboard\\dashboard-designer\\src\\ChildWindows\\ViewModel\\DeleteWidgetViewModel.cs", 488);
                        // The exception message text chooses between the missing-assembly alert
                        // and the unsupported-file alert.
                        if (ex.Message.Contains("Could not load file or assembly"))
                        {
                            AlertBox.Show("DD008", ResourceWrapper.DashboardAssemblyMissingMessage, ResourceWrapper.DashboardAssemblyMissingDetail, ex, MessageBoxImage.Hand);
                        }
                        else
                        {
                            AlertBox.Show("DD003", ResourceWrapper.DashboardUnsupportedFileOpenMessage, ResourceWrapper.DashboardUnsupportedFileOpenDetail, ex, MessageBoxImage.Hand);
                        }

                        return;
                    }
                }

                fileNamePath = string.Empty;
                // For a .sycw import the config is read from the freshly installed folder.
                // Otherwise it is read from the environment installation folder named after the
                // file.
                if (fileName.Contains(".sycw"))
                {
                    fileNamePath = fileNamePath + customWidgetExtractPath + "widgetconfig.json";
                }
                else
                {
                    fileNamePath = fileNamePath + customWidgetInstallationPath + "widgetconfig.json";
                }

                CustomWidgetProperties CustomWidgetConfiguration = new CustomWidgetProperties();
                // ImportedWidget is reset to a blank object first, so it stays blank when no
                // config file is found.
                mainwindow.ImportedWidget = new CustomWidgetProperties();
                if (File.Exists(fileNamePath))
                {
                    using (StreamReader sr = new StreamReader(fileNamePath))
                    {
                        try
                        {
                            // Reading the json file content to CustomWidgetProperties model
                            string json = sr.ReadToEnd();
                            CustomWidgetConfiguration = new JavaScriptSerializer().Deserialize<CustomWidgetProperties>(json);
                            mainwindow.ImportedWidget = CustomWidgetConfiguration;
                            // The source-file check is repeated against the installed config,
                            // still looking in the program-data temp folder, which exists until
                            // the final delete.
                            if (!HasSourceFile(CustomWidgetConfiguration, tempSaveDir))
                            {
                                aler.IsBusy = false;
                                AlertBox.Show("DD007", ResourceWrapper.InvalidWidgetMessage, ResourceWrapper.InvalidWidgetDetail, null, MessageBoxImage.Hand);
                                Directory.Delete(tempSaveDir, true);
                                return;
                            }

                            // Perform check for the deserialiazed model for any empty widget name
                            if (string.IsNullOrEmpty(CustomWidgetConfiguration.WidgetName))
                            {
                                aler.IsBusy = false;
                                AlertBox.Show(ResourceWrapper.PublishHeaderTextWidgetName + ResourceWrapper.CustomWidgetPropertyMissingException, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None, MessageBoxOptions.None);
                                Directory.Delete(tempSaveDir, true);
                                return;
                            }

                            // Perform check for the deserialiazed model for any empty Guid
                            if (CustomWidgetConfiguration.Guid == Guid.Empty)
                            {
                                aler.IsBusy = false;
                                AlertBox.Show(ResourceWrapper.CustomWidgetGuid + ResourceWrapper.CustomWidgetPropertyMissingException, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None, MessageBoxOptions.None);
                                Directory.Delete(tempSaveDir, true);
                                return;
                            }

                            // A new Guid is added to the toolbox. An existing Guid replaces the
                            // installed widget once the user has confirmed it before the install;
                            // declining there keeps the current registration.
                            if (!mainwindow.CustomWidgets.Keys.Contains(CustomWidgetConfiguration.Guid))
                            {
                                this.SetCustomWidgetCollection(CustomWidgetConfiguration, mainwindow, expanderToolbox);
                            }
                            else
                            {
                                this.SetCustomWidgetUpdatedCollections(CustomWidgetConfiguration, expanderToolbox);
                            }
                        }
                        catch (Exception ex)
                        {
                            aler.IsBusy = false;
                            ExceptionLog.WriteExceptionLog(ex, null, "OpenCustomWidget", "D:\\Work\\Release_4.1\\Source\\Dashboard\\dashboard-designer\\src\\ChildWindows\\ViewModel\\DeleteWidgetViewModel.cs", 567);
                            AlertBox.Show("DD007", ResourceWrapper.InvalidWidgetMessage, ResourceWrapper.InvalidWidgetDetail, ex, MessageBoxImage.Hand);
                            Directory.Delete(tempSaveDir, true);
                            return;
                        }
                    }
                }

                // The program-data temp folder is removed on the success path too, including when
                // no config file was found.
                Directory.Delete(tempSaveDir, true);
                aler.IsBusy = false;
            }));
        }

        /// <summary>
        /// Computes the paths for the caller, then wipes and recreates TempSave, extracts the
        /// archive and reads widgetconfig.json from its root. It throws when WidgetName_Guid would
        /// resolve outside either base folder. customWidgetInstallationPath comes from the archive
        /// file name; for example "Chart.sycw" gives a folder named "Chart". The recent list is
        /// updated here, before the caller's replace prompt, so it changes even when the user
        /// declines.
        /// </summary>
        private static void PropertiesReadfromInstallationLocation(string fileName, string zipFilePath, out string appData, out string appDataFileName, out string customWidgetPath, out string customWidgetInstallationPath, out string customWidgetExtractPath, out CustomWidgetProperties properties, out string TempSaveDir)
        {
            appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard + "App_" + mainwindow.InstanceGuid + "\\Html\\Custom Widgets\\";
            string widgetName = Path.GetFileNameWithoutExtension(fileName);
            appDataFileName = string.Empty;
            customWidgetPath = string.Empty;
            customWidgetInstallationPath = mainwindow.EnvironmentFolder + "Html\\Custom Widgets\\" + widgetName + "\\";
            customWidgetExtractPath = string.Empty;
            TempSaveDir = FileAndDirectoryConstants.ProgramDataCustomWidgets + "Custom Widgets\\TempSave\\";
            // Deleting the files if a folder already created and unzip in that created folder
            if (Directory.Exists(TempSaveDir))
            {
                // ExtractToDirectory throws when an extracted file already exists, so the folder
                // is removed and recreated empty first.
                Directory.Delete(TempSaveDir, true);
            }

            Directory.CreateDirectory(TempSaveDir);
            ZipFile.ExtractToDirectory(zipFilePath, TempSaveDir);
            using (StreamReader sr = new StreamReader(TempSaveDir + "widgetconfig.json"))
            {
                string json = sr.ReadToEnd();
                properties = new JavaScriptSerializer().Deserialize<CustomWidgetProperties>(json);
            }

            string widgetFolder = properties.WidgetName + "_" + properties.Guid;
            string customWidgetBase = FileAndDirectoryConstants.ProgramDataCustomWidgets + "Custom Widgets\\";
            if (!IsInsideFolder(customWidgetBase, customWidgetBase + widgetFolder) || !IsInsideFolder(appData, appData + widgetFolder))
            {
                // The caller's catch turns this into the invalid-widget alert and deletes the temp
                // folder.
                throw new InvalidDataException("The widget name is not a valid folder name.");
            }

            UpdateCustomWidgetWhenImport(properties);
        }

        /// <summary>
        /// SrcFile must be non-empty, and the file it names must exist in an immediate subfolder of
        /// the temp folder. Files at the temp root or deeper levels are not searched.
        /// </summary>
        private static bool HasSourceFile(CustomWidgetProperties properties, string tempSaveDir)
        {
            if (string.IsNullOrEmpty(properties.SrcFile))
            {
                return false;
            }

            // The text after the first '/' is kept; for example "src/main.html" gives "main.html".
            // With no '/', IndexOf returns -1, the start index is 0, and the whole string is used.
            string sourceFile = properties.SrcFile.Substring(properties.SrcFile.IndexOf('/') + 1);
            return Directory.GetDirectories(tempSaveDir).Any(item => File.Exists(item + "\\" + sourceFile));
        }

        private static bool IsInsideFolder(string baseFolder, string path)
        {
            // Both paths are normalised with GetFullPath and given exactly one trailing backslash,
            // so a sibling such as "Custom WidgetsOld" does not pass as inside "Custom Widgets".
            string fullBase = Path.GetFullPath(baseFolder).TrimEnd('\\', '/') + "\\";
            string fullPath = Path.GetFullPath(path).TrimEnd('\\', '/') + "\\";
            // Requiring a strictly longer path makes the base folder itself return false. The
            // comparison ignores case, as Windows paths do.
            return fullPath.Length > fullBase.Length && fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Uses the same move-to-front, ten-entry recent-list logic as the edit path. It records
        /// the config's Category and DisplayName, because an import has no Edited* values yet.
        /// </summary>
        private static void UpdateCustomWidgetWhenImport(CustomWidgetProperties properties)
        {
            List<CustomWidgetDataCollection> objectToSerialize = new List<CustomWidgetDataCollection>();
            List<CustomWidgetDataCollection> collection = mainwindow.RecentCustomWidgetDataCollection;
            string path = FileAndDirectoryConstants.ProgramDataCustomWidgets + "Custom Widgets\\CustomWidgets.xml";
            XmlSerializer serializer = new XmlSerializer(objectToSerialize.GetType());
            CustomWidgetDataCollection RecentCustomWidget = new CustomWidgetDataCollection()
            {
                Guid = properties.Guid,
                WidgetName = properties.WidgetName,
                Category = properties.Category,
                DisplayName = properties.DisplayName
            };
            if (collection != null && collection.Count > 0)
            {
                if (collection.Any((i) => i.Guid.Equals(RecentCustomWidget.Guid)))
                {
                    int index = collection.FindIndex(i => i.Guid.Equals(RecentCustomWidget.Guid));
                    if (index >= 0)
                    {
                        collection.RemoveAt(index);
                    }
                }

                if (collection.Count >= 10)
                {
                    collection.RemoveAt(9);
                }

                collection.Insert(0, RecentCustomWidget);
            }
            else
            {
                collection = new List<CustomWidgetDataCollection>();
                collection.Add((RecentCustomWidget));
            }

            mainwindow.RecentCustomWidgetDataCollection = collection;
            using (StreamWriter writer = new StreamWriter(path))
            {
                serializer.Serialize(writer, mainwindow.RecentCustomWidgetDataCollection);
            }
        }

        /// <summary>
        /// Recreates the install folder empty, ensures the app-data base exists, re-extracts the
        /// archive into TempSaveDir, and recreates the app-data widget folder empty. It then copies
        /// the extracted files there and returns the install folder path.
        /// </summary>
        private static string CustomWidgetAppdataPath(string zipFilePath, string appData, string appDataFileName, string customWidgetPath, string TempSaveDir)
        {
            string startPath = "";
            try
            {
                // Assigning the folder path to start path to set the html file as start up file
                if (Directory.Exists(customWidgetPath))
                {
                    Directory.Delete(customWidgetPath, true);
                    Directory.CreateDirectory(customWidgetPath);
                    startPath = customWidgetPath;
                }
                else
                {
                    Directory.CreateDirectory(customWidgetPath);
                    startPath = customWidgetPath;
                }

                // Creating directory in appdata path
                if (!Directory.Exists(appData))
                {
                    Directory.CreateDirectory(appData);
                }

                // Deleting the files if a folder already created and unzip in that created folder
                if (Directory.Exists(TempSaveDir))
                {
                    Directory.Delete(TempSaveDir, true);
                }

                Directory.CreateDirectory(TempSaveDir);
                ZipFile.ExtractToDirectory(zipFilePath, TempSaveDir);
                if (Directory.Exists(appDataFileName))
                {
                    Directory.Delete(appDataFileName, true);
                    Directory.CreateDirectory(appDataFileName);
                }
                else
                {
                    Directory.CreateDirectory(appDataFileName);
                }
            }
            catch (IOException ex)
            {
                ExceptionLog.WriteExceptionLog(ex, "", "CustomWidgetAppdataPath", "D:\\Work\\Release_4.1\\Source\\Dashboard\\dashboard-designer\\src\\ChildWindows\\ViewModel\\DeleteWidgetViewModel.cs", 677);
            }
            catch (Exception exception)
            {
                throw exception;
            }

            // The copy runs outside the try, so a failure here reaches the caller's catch.
            FileAndDirectoryConstants.DirectoryCopy(TempSaveDir, appDataFileName, true);
            return startPath;
        }

        /// <summary>
        /// Applies a re-import of an already registered Guid: the dictionary entry is replaced, the
        /// toolbox entry is moved to the new category with the new name, the grid collection is
        /// rebuilt with the new values, and each custom widget on the current report is refreshed.
        /// </summary>
        private void SetCustomWidgetUpdatedCollections(CustomWidgetProperties CustomWidgetConfiguration, ExpanderToolbox expanderToolbox)
        {
            mainwindow.CustomWidgets[CustomWidgetConfiguration.Guid] = CustomWidgetConfiguration;
            foreach (GroupingCategory category in expanderToolbox.GroupingCollection)
            {
                // As in SaveChangesInExpanderToolBox, the entry is removed from every category and
                // re-added only under the matching one. If no category matches, the entry drops
                // out of the toolbox.
                var toremove = category.SubControls.FirstOrDefault(i => i.ControlKey == CustomWidgetConfiguration.Guid);
                category.SubControls.Remove(toremove);
                if (category.CategoryName == CustomWidgetConfiguration.Category)
                {
                    category.SubControls.Add(new ControlsName()
                    {
                        Name = CustomWidgetConfiguration.DisplayName,
                        Tag = "CustomWidget/" + CustomWidgetConfiguration.WidgetName,
                        ControlKey = CustomWidgetConfiguration.Guid,
                        Keywords = new List<string>() { CustomWidgetConfiguration.DisplayName, CustomWidgetConfiguration.WidgetName }
                    });
                }
            }

            expanderToolbox.UpdateLayout();
            // When this collection is still null, no rebuild happens. The assignment below then
            // links it to the main window's collection.
            if (this.CustomWidgetCollection != null)
            {
                List<CustomWidgetProperties> TempCollection = this.CustomWidgetCollection.ToList();
                this.CustomWidgetCollection.Clear();
                foreach (CustomWidgetProperties widget in TempCollection)
                {
                    if (widget.Guid == CustomWidgetConfiguration.Guid)
                    {
                        // Both the committed and the pending fields are set, so a row that is open
                        // for editing shows the imported values too.
                        widget.Category = CustomWidgetConfiguration.Category;
                        widget.DisplayName = CustomWidgetConfiguration.DisplayName;
                        widget.EditedCategoryName = CustomWidgetConfiguration.Category;
                        widget.EditedDisplayName = CustomWidgetConfiguration.DisplayName;
                    }

                    mainwindow.CustomWidgetCollection.Add(widget);
                }
            }

            this.CustomWidgetCollection = mainwindow.CustomWidgetCollection;
            if (mainwindow.DashboardDesigner.CurrentDashboardReport != null)
            {
                // Only the current designer's report is refreshed. Other open designers keep their
                // placed instances as they are.
                mainwindow.DashboardDesigner.CurrentDashboardReport.AddedControls.Values.ForEach((addedControls) =>
            {
                DashboardCustomWidget winControl = addedControls as DashboardCustomWidget;
                if (winControl != null)
                {
                    winControl.Refresh();
                }
            });
            }
        }

        /// <summary>
        /// Adds a newly imported widget. With an empty Category it goes under each category named
        /// like the Miscellaneous resource, and if none exists it is not shown. An unknown category
        /// is created expanded with this entry, and a known one gets the entry appended. The
        /// mainwindow parameter hides the static field. The caller passes ImportedWidget as the
        /// same deserialised object given here, so the Edited* initialisation applies to it.
        /// </summary>
        private void SetCustomWidgetCollection(CustomWidgetProperties CustomWidgetConfiguration, MainWindow mainwindow, ExpanderToolbox expanderToolbox)
        {
            if (string.IsNullOrEmpty(CustomWidgetConfiguration.Category))
            {
                foreach (GroupingCategory category in expanderToolbox.GroupingCollection.Where(i => i.CategoryName == ResourceWrapper.ToolboxCategoryMiscellaneous))
                {
                    category.SubControls.Add(new ControlsName()
                    {
                        Name = CustomWidgetConfiguration.DisplayName,
                        Tag = "CustomWidget/" + CustomWidgetConfiguration.WidgetName,
                        ControlKey = CustomWidgetConfiguration.Guid,
                        Keywords = new List<string> { CustomWidgetConfiguration.DisplayName, CustomWidgetConfiguration.WidgetName }
                    });
                }
            }
            else
            {
                if (!expanderToolbox.GroupingCollection.Any(i => i.CategoryName == CustomWidgetConfiguration.Category))
                {
                    expanderToolbox.GroupingCollection.Add(new GroupingCategory()
                    {
                        CategoryName = CustomWidgetConfiguration.Category,
                        IsExpanded = true,
                        SubControls = new ObservableCollection<ControlsName>()
                    {
                        new ControlsName()
                        {
                          Name = CustomWidgetConfiguration.DisplayName,
                          Tag = "CustomWidget/" + CustomWidgetConfiguration.WidgetName,
                          ControlKey = CustomWidgetConfiguration.Guid,
                          Keywords = new List<string>() { CustomWidgetConfiguration.DisplayName, CustomWidgetConfiguration.WidgetName }
                        }
                    }
                    });
                }
                else
                {
                    foreach (GroupingCategory category in expanderToolbox.GroupingCollection)
                    {
                        if (category.CategoryName == CustomWidgetConfiguration.Category)
                        {
                            category.SubControls.Add(new ControlsName()
                            {
                                Name = CustomWidgetConfiguration.DisplayName,
                                Tag = "CustomWidget/" + CustomWidgetConfiguration.WidgetName,
                                ControlKey = CustomWidgetConfiguration.Guid,
                                Keywords = new List<string> { CustomWidgetConfiguration.DisplayName, CustomWidgetConfiguration.WidgetName }
                            });
                        }
                    }
                }
            }

            // ContainsKey prevents Add from throwing on a duplicate Guid. The caller already sends
            // duplicates to SetCustomWidgetUpdatedCollections.
            if (!mainwindow.CustomWidgets.ContainsKey(CustomWidgetConfiguration.Guid))
            {
                mainwindow.CustomWidgets.Add(CustomWidgetConfiguration.Guid, CustomWidgetConfiguration);
            }

            mainwindow.ImportedWidget.EditedCategoryName = mainwindow.ImportedWidget.Category;
            mainwindow.ImportedWidget.EditedDisplayName = mainwindow.ImportedWidget.DisplayName;
            // The new row is appended with its pending fields already equal to its committed ones,
            // so Edit and Discard start from consistent values.
            mainwindow.CustomWidgetCollection.Add(mainwindow.ImportedWidget);
            this.CustomWidgetCollection = mainwindow.CustomWidgetCollection;
        }
    }
}
