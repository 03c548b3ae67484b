/*
 * Turns one report column into a check-box or radio-button filter list drawn as an HTML page in an
 * embedded Chromium browser, and turns the user's picks back into filter information. When the
 * data engine reports new data, DataEngineActiveColumnsChanged rebuilds ItemsSource and
 * DisplaySource from the first column of the result table. ResetInitialSelectionFilter then drops
 * selected items that are no longer present, and Refresh redraws the control.
 * GenerateControlString wraps the body built by CheckBoxes with script and stylesheet tags and
 * writes it to an HTML file, whose path it returns. The page reports a selection as a console
 * message tagged "#CheckBoxValues#", which OnConsoleMessageChanged deserializes into
 * SelectedValues and SelectedFilterInfo. Both lists, both selection forms, ControlColumn and
 * CurrentDateFormat are instance state shared by these steps; changes to ShowAsRadioButton,
 * ShowSelectAll or HeaderText add an undo entry, mark the control dirty and usually redraw it.
 */
using CefSharp;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.DesignLayout;
using DashboardApplication.Modules.Controls.Themes;
using DashboardApplication.Views;
using Newtonsoft.Json;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Timers;
using System.Web.Script.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Threading;

namespace DashboardApplication.Modules.Controls
{
    /// <summary>
    /// Check box or radio button filter widget.
    /// </summary>
    public class DashboardEjCheckBox : DashboardDataControl
    {
        /// <summary>
        /// Set when ItemsSource was filled from the first column's relative date items rather than
        /// from data rows; CheckBoxes reads it to decide whether a one-item radio list still gets
        /// an "(All)" entry.
        /// </summary>
        bool _isRelativeDataItemsSource;
        /// <summary>
        /// Backing field for CurrentDateFormat; ResetInitialSelectionFilter stores the first
        /// column's DateTimeFormat here, so the next data change can tell whether a date column's
        /// format has changed.
        /// </summary>
        DateTimeFormat _currentDateFormat;

        /// <summary>
        /// Indicates whether the current selection was set by the user.
        /// </summary>
        internal bool IsUserSetValue;

        /// <summary>
        /// Gets or sets as ItemsSource.
        /// </summary>
        internal List<string> ItemsSource { get; set; }

        /// <summary>
        /// Gets or sets the display source.
        /// </summary>
        /// <value>
        /// The display source.
        /// </value>
        internal List<string> DisplaySource { get; set; }

        /// <summary>
        /// Markup that GetHtmlString places before the script and stylesheet tags. Its inline
        /// script defines window.destroyAll, which destroys every widget on elements with class
        /// e-js after unbinding their events, and ignores any error raised while doing so.
        /// </summary>
        const string BeforeHeadHtml =
            "<!-- saved from url=(0014)about:internet -->\n" +
            "<!DOCTYPE html>\n" +
            "<html xmlns=\"http://www.w3.org/1999/xhtml\" style='width=100%;height:100%;'>\n" +
            "<head>\n" +
            "<meta charset=\"utf-8\"/> \n" +
            "<script>window.destroyAll = function(){try{ej.widget.destroyAll($('.e-js').off());}catch(e){}}; </script>";

        /// <summary>
        /// Label used for null cells. The same literal goes into ItemsSource, so a selected null
        /// value travels back from the page as this text.
        /// </summary>
        string _nullString = "(Null)";
        /// <summary>
        /// Label used for empty-string cells. DataEngineActiveColumnsChanged places it first in the
        /// list, or second when "(Null)" is already present.
        /// </summary>
        string _emptyString = "(Blanks)";

        #region Dependency Property

        /// <summary>
        /// Using a DependencyProperty as the backing store for SelectedValues.
        /// This enables animation, styling, binding, etc...
        /// </summary>  
        public static readonly DependencyProperty SelectedValuesProperty = DependencyProperty.Register(
            "SelectedValues", typeof(Syncfusion.Dashboard.Base.Serialization.ItemSelection), typeof(DashboardEjCheckBox));

        /// <summary>
        /// Using a DependencyProperty as the backing store for SelectedFilterInfo.
        /// This enables animation, styling, binding, etc...
        /// </summary> 
        public static readonly DependencyProperty SelectedFilterInfoProperty = DependencyProperty.Register(
            "SelectedFilterInfo", typeof(List<SelectedFilterValue>), typeof(DashboardEjCheckBox));

        /// <summary>
        /// The _main window
        /// </summary>
        private static MainWindow _mainWindow = Application.Current.MainWindow as MainWindow;

        /// <summary>
        /// Using a DependencyProperty as the backing store for ShowAsRadioButton.
        /// This enables animation, styling, binding, etc...
        /// </summary>
        public static readonly DependencyProperty ShowAsRadioButtonProperty = DependencyProperty.Register("ShowAsRadioButton", typeof(bool), typeof(DashboardEjCheckBox),
            new PropertyMetadata(false, new PropertyChangedCallback((Obj, Args) =>
            {
                // Switching the display mode clears both selection forms, so the next render
                // starts with nothing selected.
                DashboardEjCheckBox dependencyObject = Obj as DashboardEjCheckBox;
                if (dependencyObject != null)
                {
                    // The undo entry is recorded with the old and new values before any state is
                    // changed.
                    dependencyObject.AddToUndoStack(dependencyObject, "ShowAsRadioButton", Args.OldValue, Args.NewValue);
                    dependencyObject.SelectedValues = null;
                    dependencyObject.SelectedFilterInfo = null;
                    dependencyObject.IsDirty = true;
                    // Only when radio mode is turned off: if the first column uses the Custom5
                    // format, the callback sets that column back to Normal and clears its relative
                    // date items. The code pairs Custom5 with relative date items.
                    if (!((bool)Args.NewValue) && dependencyObject.DataEngine != null && dependencyObject.Tag != null && dependencyObject.CurrentDashboardReport != null)
                    {
                        RelationalReport report = dependencyObject.CurrentDashboardReport.Reports[Convert.ToString(dependencyObject.Tag, CultureInfo.InvariantCulture)];
                        if (report != null && report.ColumnElements.Count != 0 && report.ColumnElements[0].DateTimeFormat == DateTimeFormat.Custom5)
                        {
                            report.ColumnElements[0].DateTimeFormat = DateTimeFormat.Normal;
                            report.ColumnElements[0].RelativeDateItems.Clear();
                            // The designer, if present, is told that the active column changed.
                            // The return below then skips the Refresh call at the end of the
                            // callback.
                            if (_mainWindow.DashboardDesigner != null)
                            {
                                _mainWindow.DashboardDesigner.NotifyActiveColumnChanged(dependencyObject.DataEngine, dependencyObject.CurrentDashboardReport);
                            }
                            return;
                        }
                    }
                    // Every other case of the mode switch redraws at once, with the selections
                    // already cleared.
                    dependencyObject.Refresh();
                }
            })));

        /// <summary>
        /// Using a DependencyProperty as the backing store for ShowSelectAll.
        /// This enables animation, styling, binding, etc...
        /// </summary>
        public static readonly DependencyProperty ShowSelectAllProperty = DependencyProperty.Register("ShowSelectAll", typeof(bool), typeof(DashboardEjCheckBox),
            new PropertyMetadata(true, new PropertyChangedCallback((Obj, Args) =>
            {
                DashboardEjCheckBox dependencyObject = Obj as DashboardEjCheckBox;
                if (dependencyObject != null)
                {
                    // Adds an undo entry, marks the control dirty and redraws. Unlike the radio
                    // switch, the current selection is kept, and CheckBoxes adds or leaves out the
                    // select-all entry on the next render.
                    dependencyObject.AddToUndoStack(dependencyObject, "ShowSelectAll", Args.OldValue, Args.NewValue);
                    dependencyObject.IsDirty = true;
                    dependencyObject.Refresh();
                }
            })));
        
        /// <summary>
        /// Using a DependencyProperty as the backing store for HeaderText.
        /// This enables animation, styling, binding, etc...
        /// </summary>
        public static readonly DependencyProperty HeaderTextProperty = DependencyProperty.Register("HeaderText", typeof(string), typeof(DashboardEjCheckBox),
            new PropertyMetadata(string.Empty, new PropertyChangedCallback((Obj, Args) =>
            {
                DashboardEjCheckBox dependencyObject = Obj as DashboardEjCheckBox;
                if (dependencyObject != null)
                {
                    // Same undo, dirty and redraw sequence as the other property callbacks; the
                    // header text itself is not used inside this class.
                    dependencyObject.AddToUndoStack(dependencyObject, "HeaderText", Args.OldValue, Args.NewValue);
                    dependencyObject.IsDirty = true;
                    dependencyObject.Refresh();
                }
            })));

        /// <summary>
        /// Gets or sets the selected values.
        /// </summary>
        /// <value>
        /// The selected values.
        /// </value>
        public ItemSelection SelectedValues
        {
            // The item-level selection: the chosen strings, a filter type such as "Include", and
            // the column name. CheckBoxes serializes it into the page as window.selectedItems.
            get { return (ItemSelection)GetValue(SelectedValuesProperty); }
            set
            {
                SetValue(SelectedValuesProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the selected filter information.
        /// </summary>
        /// <value>
        /// The selected filter information.
        /// </value>
        public List<SelectedFilterValue> SelectedFilterInfo
        {
            // Filter description that GetFilterInfo builds from SelectedValues. When it is set,
            // CheckBoxes rebuilds SelectedValues from its first entry before rendering.
            get { return (List<SelectedFilterValue>)GetValue(SelectedFilterInfoProperty); }
            set
            {
                SetValue(SelectedFilterInfoProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the control column.
        /// </summary>
        /// <value>
        /// The control column.
        /// </value>
        internal string ControlColumn { get; set; }

        /// <summary>
        /// Gets or sets the Current DateTime Format
        /// </summary>
        public DateTimeFormat CurrentDateFormat
        {
            get
            {
                return _currentDateFormat;
            }

            set
            {
                // Plain field storage with no change callback and no undo entry, unlike the
                // dependency properties above.
                _currentDateFormat = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show as radio button].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show as radio button]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowAsRadioButton
        {
            get { return (bool)GetValue(ShowAsRadioButtonProperty); }
            set { SetValue(ShowAsRadioButtonProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show select all].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show select all]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowSelectAll
        {
            get { return (bool)GetValue(ShowSelectAllProperty); }
            set { SetValue(ShowSelectAllProperty, value); }
        }
               
        /// <summary>
        /// Get or Set Header Text for CheckBox.
        /// </summary>
        public string HeaderText
        {
            get { return (string)GetValue(HeaderTextProperty); }
            set { SetValue(HeaderTextProperty, value); }
        }
                
        #endregion

        /// <summary>
        /// Dashboards the data engine active columns changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The args.</param>
        public override void DataEngineActiveColumnsChanged(object sender, EngineChangedEventArgs args)
        {
            // The sender is cast to DashboardReport; the steps below read its ActiveReport and its
            // Reports collection.
            DashboardReport report = sender as DashboardReport;
            ControlDesigner widget = ResizingAdorner.FindParent<ControlDesigner>(this);
            if (widget != null)
            {
                // The parent designer frame shows its restricted-records notice only when the
                // engine marks the result as filtered.
                widget.WidgetDataRestrictionInfo = args.IsFiltered ? Visibility.Visible : Visibility.Collapsed;
                widget.WidgetDataRestrictionInfoText = Localization.ResourceWrapper.WidgetsDataRestrictedRecordsAlert;
            }
            // Stays empty when no data engine is attached, and then the blending test below never
            // excludes this control.
            var blendingDataSources = new List<string>();
            if (DataEngine != null)
            {
                blendingDataSources = DataDesignViewModel.GetBlendingDataSourcesAndSchemas(report.ActiveReport).Item1;
            }
            // Ignores notifications meant for other widgets. The method returns if the control has
            // no Tag, if the active report uses blending data sources that do not include its data
            // source, or if the active report's name differs from the Tag. For example, Tag
            // "Report3" with active report "Report5" returns before ItemsSource is touched.
            if (args != null && report.ActiveReport != null && ((this.Tag == null) || (blendingDataSources.Count > 0 && !blendingDataSources.Contains(report.ActiveReport.DataSourceName) || ((this.Tag != null) && report.ActiveReport.ReportName != this.Tag.ToString()))))
            {
                return;
            }
            // The base class handles the change only after the notification is known to belong to
            // this control.
            base.DataEngineActiveColumnsChanged(sender, args);
            if (report.ActiveReport != null)
            {
                // Both lists are rebuilt from scratch on every data change, so any "(All)" or
                // "(Select All)" entry that CheckBoxes inserted earlier is discarded here.
                ItemsSource = new List<string>();
                DisplaySource = new List<string>();
                // The Tag holds the name of this control's report inside the dashboard's report
                // collection.
                RelationalReport dashboardReport = report.Reports[Convert.ToString(this.Tag, CultureInfo.InvariantCulture)];
                if (dashboardReport != null)
                {
                    // The control counts as configured when its report has at least one column,
                    // row or calculation.
                    IsControlConfigured = (dashboardReport.ColumnElements.Count > 0 || dashboardReport.RowElements.Count > 0 || dashboardReport.Calculations.Count > 0);
                }
                _isRelativeDataItemsSource = false;
                // For a DateTime first column in Custom5 format, the items are the display texts
                // of its relative date items rather than data values. DisplaySource stays empty in
                // this case.
                if (dashboardReport.ColumnElements.Count != 0 && dashboardReport.ColumnElements[0].DataType == "DateTime" && dashboardReport.ColumnElements[0].DateTimeFormat == DateTimeFormat.Custom5)
                {
                    ItemsSource.Clear();
                    if (dashboardReport.ColumnElements[0].RelativeDateItems != null)
                    {
                        dashboardReport.ColumnElements[0].RelativeDateItems.ForEach(item => { ItemsSource.Add(item.DisplayText); });
                        _isRelativeDataItemsSource = true;
                    }
                }
                else if ((args.ItemsSource is System.Data.DataTable) && (args.ItemsSource as System.Data.DataTable).Rows.Count > 0)
                {
                    System.Data.DataTable dtable = args.ItemsSource as System.Data.DataTable;
                    bool dateApplied = false;
                    if (dashboardReport != null && dashboardReport.ColumnElements.Count > 0 && dashboardReport.ColumnElements[0].IsCustomDateApplied == true)
                    {
                        // With a custom date format, the table is replaced by the result of
                        // AdvancedCustomDateFormatValues. If that result has a
                        // "<UniqueColumnName>_DisplayValue" column, DisplaySource is filled
                        // alongside ItemsSource, using each row's second item as the display text.
                        dtable = RelationalEngine.AdvancedCustomDateFormatValues(dtable, dashboardReport.ColumnElements);
                        dateApplied = dtable.Columns.Contains(dashboardReport.ColumnElements[0].UniqueColumnName + "_DisplayValue");
                    }
                    foreach (DataRow row in dtable.Rows)
                    {
                        // A null cell becomes "(Null)". It is appended to ItemsSource, while in
                        // the display list it goes to position 0.
                        if (row.ItemArray[0] is System.DBNull || row.ItemArray[0] == null)
                        {
                            ItemsSource.Add(_nullString);
                            if (dateApplied)
                            {
                                DisplaySource.Insert(0, _nullString);
                            }
                        }
                        else if (string.IsNullOrEmpty(Convert.ToString(row.ItemArray[0], CultureInfo.InvariantCulture)))
                        {
                            if (ItemsSource.Contains(_nullString))
                            {
                                ItemsSource.Insert(1, _emptyString);
                                if (dateApplied)
                                {
                                    DisplaySource.Insert(1, _emptyString);
                                }
                            }
                            else
                            {
                                ItemsSource.Insert(0, _emptyString);
                                if (dateApplied)
                                {
                                    DisplaySource.Insert(0, _emptyString);
                                }
                            }
                        }
                        else
                        {
                            // Other values use ToString of the first item; the display list takes
                            // the second item, the formatted date.
                            ItemsSource.Add(row.ItemArray[0].ToString());
                            if (dateApplied)
                            {
                                DisplaySource.Add(row.ItemArray[1].ToString());
                            }
                        }

                    }

                    // Filter info that was not set by the user is dropped when new data arrives. A
                    // selection made in the page, which sets IsUserSetValue, survives.
                    if (SelectedFilterInfo != null && SelectedFilterInfo.Count > 0 && !(IsUserSetValue))
                    {
                        SelectedFilterInfo = null;
                    }
                }
                else
                {
                    // With no rows, or no table at all, the list is emptied and ControlColumn is
                    // cleared. ResetInitialSelectionFilter then sees a column mismatch and clears
                    // SelectedValues. A null ItemsSource makes CheckBoxes render placeholder data,
                    // whereas an empty list makes it render the no-data message.
                    ItemsSource.Clear();
                    ControlColumn = string.Empty;
                    if (args.ItemsSource == null)
                    {
                        ItemsSource = null;
                    }
                }

                // The report keeps the raw result table; the value is null when the engine
                // supplied something other than a DataTable.
                dashboardReport.ActiveControlTable = args.ItemsSource as DataTable;
                // The order matters: the selection is pruned against the fresh ItemsSource before
                // Refresh renders it.
                ResetInitialSelectionFilter(dashboardReport);
                Refresh();
            }
        }

        /// <summary>
        /// Resets the initial selection filter.
        /// </summary>
        private void ResetInitialSelectionFilter(RelationalReport report)
        {
            // With a first column present, selected items are kept only while the bound column,
            // and for date types the date format, are unchanged since the last call. The column
            // and format are then recorded for the next comparison.
            if (report != null && report.ColumnElements.Count != 0)
            {                
                // ControlColumn still holds the value from the previous call here, so binding a
                // different column clears the selection.
                if (SelectedValues != null && (SelectedValues.SelectedItems.Count != 0 && ItemsSource != null && ControlColumn == report.ColumnElements[0].UniqueColumnName))
                {
                    // Non-date columns skip the format test. For a column with one of the listed
                    // date type names, a changed DateTimeFormat clears the selection, because the
                    // item texts change with the format.
                    if ((report.ColumnElements[0].DataType != "date" && report.ColumnElements[0].DataType != "DateTime" && report.ColumnElements[0].DataType != "datetime2" && report.ColumnElements[0].DataType != "datetimeoffset" && report.ColumnElements[0].DataType != "datetime") || report.ColumnElements[0].DateTimeFormat == this.CurrentDateFormat)
                    {                        
                        // Stale items are collected first and removed afterwards, because changing
                        // a List while its ForEach is running throws. For example, selection ["A",
                        // "B"] against items ["A", "C"] leaves ["A"].
                        List<string> removeSelectedItems = new List<string>();
                        SelectedValues.SelectedItems.ForEach(row =>
                        {
                            if (!ItemsSource.Contains(row))
                            {
                                removeSelectedItems.Add(row);
                            }
                        });

                        SelectedValues.SelectedItems.RemoveAll(row => removeSelectedItems.Any(i => i == row));
                        // A selection pruned to nothing is replaced with null, so that later code
                        // treats it as no selection at all.
                        if (SelectedValues.SelectedItems.Count == 0)
                        {
                            SelectedValues = null;
                        }
                    }
                    else
                    {                       
                        SelectedValues = null;
                    }
                }
                else
                {
                    SelectedValues = null;
                }
                // Recorded only after the comparison above, so the next data change compares
                // against this call's column and format.
                ControlColumn = report.ColumnElements[0].UniqueColumnName;
                CurrentDateFormat = report.ColumnElements[0].DateTimeFormat;
            }
            else
            {
                // A report without columns resets the format to its default, clears the column and
                // drops the filter info.
                CurrentDateFormat = default(DateTimeFormat);     
                ControlColumn = string.Empty;
                SelectedFilterInfo = null;
            }

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DashboardEjCheckBox"/> class.
        /// </summary>
        public DashboardEjCheckBox()
        {
            Graphics g = Graphics.FromHwnd(IntPtr.Zero);
            this.SizeChanged += new SizeChangedEventHandler(DashboardEjCheckBox_SizeChanged);
            // Removing the handler before adding it keeps it attached at most once on this
            // instance.
            this.Loaded -= new RoutedEventHandler(DashboardEjCheckBox_Loaded);
            this.Loaded += new RoutedEventHandler(DashboardEjCheckBox_Loaded);
            // A new widget acts as a master filter; ControlType identifies the widget kind to the
            // base class.
            IsMasterFilter = true;
            ControlType = ControlTypeConstants.EjCheckBox;
        }
        
        /// <summary>
        /// Fires when Dashboard Control is Loaded
        /// </summary>
        /// <param name="sender">Dashboard Control which is loaded</param>
        /// <param name="e"> Loaded Event</param>
        void DashboardEjCheckBox_Loaded(object sender, RoutedEventArgs e)
        {
            if (WebBrowser != null)
            {
                // The embedded browser accepts input only in control-design mode; if the browser
                // is not yet initialized on load, a Refresh is issued.
                WebBrowser.IsEnabled = IsInControlDesign;
                if (!WebBrowser.IsBrowserInitialized)
                {
                    Refresh();
                }
            }
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }

        /// <summary>
        /// Handles the SizeChanged event of the DashboardEjCheckBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SizeChangedEventArgs"/> instance containing the event data.</param>
        private void DashboardEjCheckBox_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }
        /// <summary>
        /// The page sends its selection by writing a console message that starts with
        /// "#CheckBoxValues#:" followed by ItemSelection JSON; all other messages only reach the
        /// base handler.
        /// </summary>
        protected override void OnConsoleMessageChanged(ConsoleMessageEventArgs e){
            base.OnConsoleMessageChanged(e);
            if(e.Message.Contains("#CheckBoxValues#")){// when on selected event occured in js code.

                // SelectedValues and SelectedFilterInfo are dependency properties, which must be
                // set on the thread that owns the control, so the work is posted to the
                // application dispatcher.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>{
                    
                    // Only a master filter turns a page selection into filter information.
                    if(IsMasterFilter){
                            
              		string selectedvalue = e.Message.Replace("#CheckBoxValues#:", "");
                    SelectedValues = new JavaScriptSerializer().Deserialize<ItemSelection>(selectedvalue);
                        
                    // A non-empty selection is converted by GetFilterInfo, using this control's
                    // report looked up by Tag. IsUserSetValue is then set so that the next data
                    // change keeps the selection. The return skips clearing the filter info below.
                    if (SelectedValues != null && SelectedValues.SelectedItems != null && SelectedValues.SelectedItems.Count!=0)
                    {
                        List<SchemaInfo> schemaList = new List<SchemaInfo>();
                        List<ItemSelection> selectedValueList = new List<ItemSelection>() { SelectedValues };
                        RelationalReport Bireport = this.CurrentDashboardReport.Reports[Convert.ToString(this.Tag)];
                        schemaList.Add(Bireport.ColumnElements[0]);
                        SelectedFilterInfo = this.GetFilterInfo(selectedValueList, Bireport);
                        IsUserSetValue = true; 
                        return;
                    }
                        // A null or empty selection clears the filter info, while SelectedValues
                        // keeps what was deserialized.
                        SelectedFilterInfo = null;
                    }
                }), new object[] { });
                
            }
        }
        /// <summary>
        /// Generates the button control string.
        /// create a html document in application's temp folder, and return the path.
        /// </summary>
        /// <returns> A html file path</returns>
        public override string GenerateControlString()
        {
            // Script tags are written in list order, so jQuery loads before the plugins that use
            // it. The helper script matches ShowAsRadioButton.
            List<string> jsFiles = new List<string>{
                "jquery-1.11.3.min.js",
                "jquery.globalize.min.js",
                "ej.dashboardViewer.web.all.min.js",
                "common.js",
                (ShowAsRadioButton ? "radiobuttonhelper.js" : "checkboxhelper.js"),
                "scrollevents.js",
                "ej.cultures.all.min.js"
            };

            // Keys are file names and values are folder prefixes; GetHtmlString joins them as
            // value plus key, for example "themes/" + "chromium.css".
            Dictionary<string, string> cssFiles = new Dictionary<string, string>
            {
                { "ej.dashboardViewer.all.min.css", "themes/default-theme/" },
                { "chromium.css", "themes/" }
            };

            // The body comes from the CheckBoxes getter, which also adjusts ItemsSource,
            // DisplaySource and SelectedValues as a side effect.
            var targetHtml = GetHtmlString(CheckBoxes, jsFiles, cssFiles).ToString();
          
            // To genertate control html file in temp folder in local 
            var filePath = FileAndDirectoryConstants.RoamingHtmlFolder + "App_" + (Application.Current.MainWindow as MainWindow).InstanceGuid + "\\Html\\" + Name + ".html";
            // The file goes to <RoamingHtmlFolder>App_<InstanceGuid>\Html\<Name>.html and
            // overwrites the file written by the previous render of the same control name.
            File.WriteAllText(filePath, targetHtml);
            return filePath;
        }

        /// <summary>
        /// Gets the check boxes.
        /// </summary>
        /// <value>
        /// The check boxes.
        /// </value>        
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "selectedValues")]
        public string CheckBoxes
        {
            get
            {
                // Builds only the body element: a script that sets page globals on document ready,
                // an optional no-data message and a label style.
                StringBuilder sbuild = new StringBuilder();
                // The base size of 768 by 1366 is scaled by the designer's fit-to-screen ratio
                // when a design canvas exists; for example, a ratio of 0.5 gives 384 and 683,
                // which are passed to EnableResponsiveness.
                double windowWidth = 768;
                double windowHeight = 1366;
                if (Application.Current.MainWindow != null)
                {
                    if ((Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignCanvas != null)
                    {
                        var FTSTransform = (Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignCanvas.FitToScreenTransform;
                        windowWidth = 768 * FTSTransform; //Multiply the Widget Width with FitToScreen Ratio
                        windowHeight = 1366 * FTSTransform; //Multiply the Widget Height with FitToScreen Ratio
                    }
                }
                if (ShowAsRadioButton)
                {
                    string eventCallBackScript = string.Empty;
                    // Without any data table, the page gets a single placeholder item
                    // "radioButton", so the widget still draws a sample.
                    if (ItemsSource == null)
                    {
                        eventCallBackScript = " $(function () {"
                            + "window.radioButtonData=" + JsonConvert.SerializeObject(new List<string> { "radioButton" })
                            + ";window.radioButtonDisplayData=" + JsonConvert.SerializeObject(new List<string> { "radioButton" })
                            + ";EnableResponsiveness(" + windowWidth + "," + windowHeight + ");});";
                    }
                    else if (ItemsSource.Count != 0)
                    {
                        // This getter runs on every render and changes ItemsSource in place, so
                        // markers left by earlier renders in either mode are removed first. This
                        // leaves at most one marker, the one added below.
                        if (ItemsSource.Contains("(Select All)"))
                        {
                            ItemsSource.Remove("(Select All)");
                        }
                        if (DisplaySource.Count != 0 && DisplaySource.Contains("(Select All)"))
                        {
                            DisplaySource.Remove("(Select All)");
                        }
                        if (ItemsSource.Contains("(All)")){
                            ItemsSource.Remove("(All)");
                        }
                        if (DisplaySource.Count != 0 && DisplaySource.Contains("(All)"))
                        {
                            DisplaySource.Remove("(All)");
                        }
                        // With ShowSelectAll, "(All)" is prepended unless the list holds exactly
                        // one non-relative item; for example, ["A", "B"] becomes ["(All)", "A",
                        // "B"]. DisplaySource gets "(All)" only when it holds more than one entry.
                        if (ShowSelectAll)
                        {
                            if (!((ItemsSource.Count == 1) && !_isRelativeDataItemsSource))
                            {
                                if (DisplaySource.Count != 1 && DisplaySource.Count != 0)
                                {
                                    DisplaySource.Insert(0, "(All)");
                                }
                                ItemsSource.Insert(0, "(All)");
                            }
                            else if (SelectedValues == null || SelectedValues.SelectedItems.Count == 0 || SelectedValues.SelectedItems.Count(i => i == "(All)") != 0)
                            {
                                IsUserSetValue = false;
                                SelectedValues = new ItemSelection();
                                SelectedValues.SelectedItems.AddRange(new List<string> { ItemsSource.First() });
                                SelectedValues.FilterType = "Include";
                            }
                        }

                        // When filter info exists, SelectedValues is rebuilt from its first entry,
                        // replacing the preselection above. Dimension filters give their text with
                        // their condition, and date filters give their date list (the display list
                        // for DisplayFormat) with their action.
                        if (SelectedFilterInfo != null && SelectedFilterInfo.Count > 0 && this.CurrentDashboardReport != null && this.CurrentDashboardReport.ActiveReport.ColumnElements.Count > 0)
                        {
                            SelectedValues = new ItemSelection();
                            if (SelectedFilterInfo[0].DimensionFilterInfo != null && SelectedFilterInfo[0].DimensionFilterInfo.Text.Count > 0)
                            {
                                SelectedValues.SelectedItems.AddRange(SelectedFilterInfo[0].DimensionFilterInfo.Text);
                                SelectedValues.FilterType = SelectedFilterInfo[0].DimensionFilterInfo.Conditions.ToString();
                            }
                            else if (SelectedFilterInfo[0].DateFilterInfo != null && SelectedFilterInfo[0].DateFilterInfo.DateFilterList.Count > 0)
                            {
                                SelectedValues.SelectedItems.AddRange((this.CurrentDashboardReport.ActiveReport.ColumnElements[0].DateTimeFormat == DateTimeFormat.DisplayFormat) ? SelectedFilterInfo[0].DateFilterInfo.DisplayDateFilterList : SelectedFilterInfo[0].DateFilterInfo.DateFilterList);
                                SelectedValues.FilterType = SelectedFilterInfo[0].DateFilterInfo.Action.ToString();
                            }
                            SelectedValues.ColumnName = this.CurrentDashboardReport.ActiveReport.ColumnElements.Count > 0 ? CurrentDashboardReport.ActiveReport.ColumnElements[0].UniqueColumnName : "";
}

                        // Sets the page globals that the radio helper script reads. The display
                        // data falls back to ItemsSource when DisplaySource is empty, and the
                        // column name is written inside single quotes.
                        eventCallBackScript = " $(function () {"
                            + "window.selectedItems=" + JsonConvert.SerializeObject(SelectedValues)
                            + ";window.radioButtonData=" + JsonConvert.SerializeObject(ItemsSource)
                            + ";window.radioButtonDisplayData=" + JsonConvert.SerializeObject((DisplaySource != null && DisplaySource.Count != 0) ? DisplaySource : ItemsSource)
                            + ";window.checkboxColumn='" + (this.CurrentDashboardReport.ActiveReport.ColumnElements.Count > 0 ? this.CurrentDashboardReport.ActiveReport.ColumnElements[0].UniqueColumnName : "") + "';"
                             + "EnableResponsiveness(" + windowWidth + "," + windowHeight + ");});";
                    }
                    // Light theme uses a white background and any other theme uses #3A3A3A.
                    sbuild.Append("<body class='e-dbrd-control-radioButton e-dashboardviewer' style=\"width=100%;height:100%; background-color:" +
                        (Theme == ControlTheme.Light ? "#FFFFFF" : "#3A3A3A") + "\">"); /* added solution for skew issue*/
                    // An empty list shows the localized no-data message, while a null list shows
                    // the placeholder from above.
                    if (ItemsSource != null && ItemsSource.Count == 0)
                    {
                        sbuild.Append("<div style='display:table;width:100%;height:100%;background-color:transparent'><label style=\"text-align:center;font-size:12px;font-style:Italic;font-weight:Normal;display:table-cell;vertical-align:middle;\">" + Localization.ResourceWrapper.WidgetsNoDataMessage + "</label></div>");
                    }
                    sbuild.Append("<script type=\"text/javascript\" language=\"javascript\">");
                    sbuild.Append(eventCallBackScript);
                    sbuild.Append("</script>");
                    sbuild.Append("<style>body label{max-width: '60px';text-overflow: 'ellipsis';white-space: 'nowrap';overflow: 'hidden';}</style>");
                    sbuild.Append("</body>");
                    return sbuild.ToString();
                }
                else
                {
                    string eventCallBackScript = string.Empty;
                    if (ItemsSource == null)
                    {
                        // Same placeholder approach as the radio branch, with the single item
                        // "CheckBox".
                        eventCallBackScript = " $(function () {"
                            + "window.checkBoxData=" + JsonConvert.SerializeObject(new List<string> { "CheckBox" })
                            + ";window.checkBoxDisplayData=" + JsonConvert.SerializeObject(new List<string> { "CheckBox" })
                            + ";EnableResponsiveness(" + windowWidth + "," + windowHeight + ");});";
                    }
                    else if (ItemsSource.Count != 0)
                    {
                        // Markers from earlier renders in either mode are removed before adding
                        // the check-box marker, so at most one remains.
                        if (ItemsSource.Contains("(All)")){
                            ItemsSource.Remove("(All)");
                        }
                        if (DisplaySource != null && DisplaySource.Count != 0 && DisplaySource.Contains("(Select All)"))
                        {
                            DisplaySource.Remove("(Select All)");
                        }
                        if (ItemsSource.Contains("(Select All)"))
                        {
                            ItemsSource.Remove("(Select All)");
                        }
                        // "(Select All)" is prepended only when ShowSelectAll is on and more than
                        // one item exists; a one-item list never shows it. DisplaySource gets the
                        // matching entry whenever it holds more than one item.
                        if(ShowSelectAll && ItemsSource.Count!=1){
                            	ItemsSource.Insert(0, "(Select All)");
                        }
                       	if (DisplaySource != null && DisplaySource.Count != 1 && DisplaySource.Count != 0)
                        {
                            DisplaySource.Insert(0, "(Select All)");
                        }
                       
                        if (SelectedFilterInfo != null && SelectedFilterInfo.Count > 0 && this.CurrentDashboardReport != null && this.CurrentDashboardReport.ActiveReport.ColumnElements.Count > 0)
                        {
                            // Unlike the radio branch, an existing SelectedValues is kept and the
                            // filter items are appended to it.
                            SelectedValues = SelectedValues != null ? SelectedValues : new ItemSelection();
                            if (SelectedFilterInfo[0].DimensionFilterInfo != null && SelectedFilterInfo[0].DimensionFilterInfo.Text.Count > 0)
                            {
                                SelectedValues.SelectedItems.AddRange(SelectedFilterInfo[0].DimensionFilterInfo.Text);
                                SelectedValues.FilterType = SelectedFilterInfo[0].DimensionFilterInfo.Conditions.ToString();
                            }
                            else if (SelectedFilterInfo[0].DateFilterInfo != null && SelectedFilterInfo[0].DateFilterInfo.DateFilterList.Count > 0)
                            {
                                SelectedValues.SelectedItems.AddRange((this.CurrentDashboardReport.ActiveReport.ColumnElements[0].DateTimeFormat == DateTimeFormat.DisplayFormat) ? SelectedFilterInfo[0].DateFilterInfo.DisplayDateFilterList : SelectedFilterInfo[0].DateFilterInfo.DateFilterList);
                                SelectedValues.FilterType = SelectedFilterInfo[0].DateFilterInfo.Action.ToString();
                            }
                            SelectedValues.ColumnName = this.CurrentDashboardReport.ActiveReport.ColumnElements.Count > 0 ? CurrentDashboardReport.ActiveReport.ColumnElements[0].UniqueColumnName : "";
                        }

                        // Sets the globals that the check-box helper script reads, using the same
                        // fallback from DisplaySource to ItemsSource as the radio branch.
                        eventCallBackScript = " $(function () {"
                           + "window.selectedItems=" + JsonConvert.SerializeObject(SelectedValues)
                           + ";window.checkBoxData=" + JsonConvert.SerializeObject(ItemsSource)
                           + ";window.checkBoxDisplayData=" + JsonConvert.SerializeObject((DisplaySource != null && DisplaySource.Count != 0) ? DisplaySource : ItemsSource)
                           + ";window.checkboxColumn='" + (this.CurrentDashboardReport.ActiveReport.ColumnElements.Count > 0 ? this.CurrentDashboardReport.ActiveReport.ColumnElements[0].UniqueColumnName : "") + "';"
                           + "EnableResponsiveness(" + windowWidth + "," + windowHeight + ");});";
                    }
                    // The body class is the only markup difference from the radio branch; it marks
                    // the page for check-box styling.
                    sbuild.Append("<body class='e-dbrd-control-checkbox e-dashboardviewer' style=\"width=100%;height:100%; background-color:" +
                        (Theme == ControlTheme.Light ? "#FFFFFF" : "#3A3A3A") + "\">"); /* added solution for skew issue*/
                    if (ItemsSource != null && ItemsSource.Count == 0)
                    {
                        sbuild.Append("<div style='display:table;width:100%;height:100%;background-color:transparent'><label style=\"text-align:center;font-size:12px;font-style:Italic;font-weight:Normal;display:table-cell;vertical-align:middle;\">" + Localization.ResourceWrapper.WidgetsNoDataMessage + "</label></div>");
                    }
                    sbuild.Append("<script type=\"text/javascript\" language=\"javascript\">");
                    sbuild.Append(eventCallBackScript);
                    sbuild.Append("</script>");
                    sbuild.Append("<style>body label{max-width: '60px';text-overflow: 'ellipsis';white-space: 'nowrap';overflow: 'hidden';}</style>");
                    sbuild.Append("</body>");
                    return sbuild.ToString();
                }
            }
        }
        /// <summary>
        /// write html from to output
        /// </summary>
        /// <param name="bodyString" > Body html string</param>
        /// <param name="jsFiles" >list of js need to include in to html</param>
        /// <param name="cssFiles" >list of css need to include in to html</param>
        /// <returns> A html string</returns>
        static StringBuilder GetHtmlString(string bodyString, IEnumerable<string> jsFiles, Dictionary<string, string> cssFiles)
        {
            // Script tags come first and stylesheet links second, all placed inside the head
            // element.
            var htmlBuilder = new StringBuilder();
            foreach (var jsFile in jsFiles)
            {
                htmlBuilder.Append(
                    "<script src=\"scripts/" + jsFile + "\" type=\"text/javascript\"></script>");
            }
            foreach (var cssFile in cssFiles)
            {
                htmlBuilder.Append("<link href=\"" + cssFile.Value + cssFile.Key + "\" rel=\"stylesheet\"></link>");
            }
            // The result is BeforeHeadHtml, the tags, </head>, the body and </html>. The body
            // string must carry its own body element, which CheckBoxes provides.
            var sb = new StringBuilder();
            sb.Append(BeforeHeadHtml);
            sb.Append(htmlBuilder);
            sb.Append("</head>\n");
            sb.Append(bodyString);
            sb.Append("</html>");
            return sb;
        }

        /// <summary>
        /// Clears the filter.
        /// </summary>
        public override void ClearFilter()
        {
            // Both selection forms are cleared before redrawing, so the page renders with no items
            // checked.
            SelectedFilterInfo = null;
            SelectedValues = null;
            Refresh();
        }
        /// <summary>
        /// Called when [is master changed].
        /// </summary>
        /// <param name="changedValue">if set to <c>true</c> [changed value].</param>
        public override void OnIsMasterChanged(bool changedValue)
        {
            // Turning master-filter mode off clears the filter before the base class handles the
            // change; turning it on keeps the current selection.
            if (!changedValue)
            {
                ClearFilter();
            }
            base.OnIsMasterChanged(changedValue);
        }
        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns></returns>
        public override IDashboardItem Clone()
        {
            // Initializer setters run in the listed order. A true ShowAsRadioButton fires its
            // callback, which clears the selections on the clone; the later SelectedValues and
            // SelectedFilterInfo assignments then set them again. ItemsSource and DisplaySource
            // are not assigned.
            return new DashboardEjCheckBox
            {
                HeaderText = HeaderText,
                IgnoreMasterFilter = IgnoreMasterFilter,
                DataEngine = DataEngine,
                CurrentDashboardReport = CurrentDashboardReport,
                ShowAsRadioButton = ShowAsRadioButton,
                SelectedValues = SelectedValues,
                IsUserSetValue=IsUserSetValue,
                ShowSelectAll = ShowSelectAll,
                ControlColumn = ControlColumn,
                IsMasterFilter = IsMasterFilter,
                ControlType = ControlType,
                SelectedFilterInfo = SelectedFilterInfo,
                ActionCollection = this.ActionCollection
            };
        }
        /// <summary>
        /// Resets the properties.
        /// </summary>
        public override void ResetProperties()
        {
            // IsReset is set for the duration of the reset. Radio mode is derived from the control
            // Name: a name containing "RadioButton" gets radio buttons.
            IsReset = true;
            this.ShowAsRadioButton = Name.Contains("RadioButton");
            IgnoreMasterFilter = false;
            IsMasterFilter = true;
            ShowSelectAll = true;
            Reset();
            IsReset = false;
        } 

          /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        public sealed override void Dispose()
        {
            // Finalization is suppressed after disposal, because the private overload has already
            // released the resources.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        private void Dispose(bool disposing)
        {
            // ItemsSource is emptied and dropped before the base class disposes, so a later render
            // sees a null list.
            if (disposing)
            {
                // get rid of managed resources
                if (ItemsSource != null)
                {
                    ItemsSource.Clear();
                    ItemsSource = null;
                }
                // The main window reference is static and shared, so it is re-read rather than cleared.
                _mainWindow = Application.Current != null ? Application.Current.MainWindow as MainWindow : null;
                base.Dispose();
            }
        }
    }
}
