/*
 * Hosts a pivot grid widget as a generated HTML page and keeps the page in step with the
 * dashboard's data engine and the user's choices. Data arrives through
 * DataEngineActiveColumnsChanged, which filters out notifications for other reports and passes the
 * engine table to DataBind; DataBind stores it in DataSource and refreshes. GenerateControlString
 * then runs a pivoting engine over DataSource, serializes the cells and layout into the control's
 * options, and writes the page to disk. Cell selections and expanded nodes come back from the page
 * as tagged console messages and are stored in SelectedValues, SelectedFilterInfo and
 * ExpandedNodeValues. Most option dependency properties record an undo entry and refresh when they
 * change. DisplayNames is shared state that keeps user-edited captions across rebuilds.
 */
namespace DashboardApplication.Modules.Controls
{
    using Newtonsoft.Json;
    using CefSharp;
    using Syncfusion.Dashboard.Base;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Base.Report;
    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.Dashboard.JavaScript;
    using Syncfusion.Dashboard.JavaScript.Models;
    using Syncfusion.Dashboard.JavaScript.Shared.Serializer;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Web.Script.Serialization;
    using System.Windows;
    using Application = System.Windows.Application;
    using DashboardApplication.DataConnection.ViewModel;
    using DashboardApplication.DesignLayout;
    using DashboardApplication.Localization;
    using DashboardApplication.Views;
    using SummaryType = Syncfusion.Dashboard.Base.Engine.SummaryType;

    /// <summary>
    /// View Model code for the Pivot Grid control
    /// </summary>
    public class DashboardPivotGrid : DashboardDataControl
    {
        #region Properties

        /// <summary>
        /// Gets or Sets DataSource
        /// </summary>
        public DataTable DataSource { get; set; }

        /// <summary>
        /// Gets the display names.
        /// </summary>
        /// <value>The display names.</value>
        public ObservableCollection<ColumnDisplayName> DisplayNames { get; internal set; }

        /// <summary>
        /// Gets or sets a value indicating whether tree view filter to be enabled.
        /// </summary>
        public bool EnableTreeViewFilter
        {
            // Defaults to true; its change callback marks the widget dirty and can ask the engine
            // to re-raise its active-columns notification.
            get { return (bool)this.GetValue(EnableTreeViewFilterProperty); }
            set { this.SetValue(EnableTreeViewFilterProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether grouping bar to be enabled.
        /// </summary>
        public bool EnableGroupingBar
        {
            // Defaults to true and is copied into the control's options when the page is
            // generated.
            get { return (bool)this.GetValue(EnableGroupingBarProperty); }
            set { this.SetValue(EnableGroupingBarProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether frozen headers to be enabled.
        /// </summary>
        public bool EnableFrozenHeaders
        {
            // Defaults to false; when true, GetPivotGrid chooses the frozen-header script
            // callbacks and resize handler.
            get { return (bool)this.GetValue(EnableFrozenHeadersProperty); }
            set { this.SetValue(EnableFrozenHeadersProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether measure sorting to be enabled.
        /// </summary>
        public bool EnableMeasureSorting
        {
            // Defaults to false; when true, GetPivotGrid tells the pivoting engine to show a
            // header even for a single calculation.
            get { return (bool)this.GetValue(EnableMeasureSortingProperty); }
            set { this.SetValue(EnableMeasureSortingProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether row wise grandtotal to be enabled.
        /// </summary>
        public bool EnableRowGrandTotal
        {
            get { return (bool)this.GetValue(EnableRowGrandTotalProperty); }
            set { this.SetValue(EnableRowGrandTotalProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether column wise grandtotal to be enabled.
        /// </summary>
        public bool EnableColumnGrandTotal
        {
            get { return (bool)this.GetValue(EnableColumnGrandTotalProperty); }
            set { this.SetValue(EnableColumnGrandTotalProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the  cross DataSource filter enabled
        /// </summary>
        public bool IsCrossDataSourceFilter
        {
            get { return (bool)this.GetValue(IsCrossDataSourceFilterProperty); }
            set { this.SetValue(IsCrossDataSourceFilterProperty, value); }
        }

        /// <summary>
        /// Gets or sets the selected dimensions info
        /// </summary>
        public List<SelectedFilterValue> SelectedFilterInfo
        {
            // Null means no selection; it is rebuilt from page messages in OnConsoleMessageChanged
            // and read by GetPivotGrid to preselect cells. It has no change callback, so setting
            // it does not refresh the page by itself.
            get { return (List<SelectedFilterValue>)this.GetValue(SelectedFilterInfoProperty); }
            set { this.SetValue(SelectedFilterInfoProperty, value); }
        }

        /// <summary>
        /// Gets or sets the selected item values of pivot grid
        /// </summary>
        internal List<ItemSelection> SelectedValues
        {
            // Raw selection list deserialized from the page, from which SelectedFilterInfo is
            // derived.
            get { return (List<ItemSelection>)this.GetValue(SelectedValuesProperty); }
            set { this.SetValue(SelectedValuesProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether state persistence to be enabled.
        /// </summary>
        public bool EnableStatePersistence
        {
            // Defaults to false; its callback only records an undo entry because the generated
            // page does not read it.
            get { return (bool)this.GetValue(EnableStatePersistenceProperty); }
            set { this.SetValue(EnableStatePersistenceProperty, value); }
        }

        /// <summary>
        /// Gets or sets the expanded node values of pivot grid
        /// </summary>
        public List<ExpandedNodeInfo> ExpandedNodeValues
        {
            // Replaced with each "#ExpandedNodeValues#" message from the page; it has no change
            // callback, so setting it triggers no refresh.
            get { return (List<ExpandedNodeInfo>)this.GetValue(ExpandedNodeValuesProperty); }
            set { this.SetValue(ExpandedNodeValuesProperty, value); }
        }

        #endregion

        /// <summary>
        /// Read once, when the type is first used. It stays null if the main window is not a
        /// MainWindow at that point. It is static and shared by every pivot grid, so Dispose
        /// re-reads it rather than clearing it, and the callbacks check it for null before use.
        /// </summary>
        private static MainWindow _mainWindow = Application.Current.MainWindow as MainWindow;

        #region DependencyProperties

        /// <summary>
        /// Setter and getter for current pivot grid TreeView Filter option.
        /// </summary>
        public static readonly DependencyProperty EnableTreeViewFilterProperty =
                   DependencyProperty.Register(
                   "EnableTreeViewFilter",
                   typeof(bool),
                   typeof(DashboardPivotGrid),
                   new PropertyMetadata(
                       true,
                       (obj, args) =>
                       {
                           // This callback does not check the cast result before use, unlike the
                           // other option callbacks.
                           var pivotGrid = obj as DashboardPivotGrid;

                           // Acts only when a data engine is attached and the value really
                           // flipped, so re-assigning the same value leaves the dirty flag and
                           // undo stack alone.
                           if (pivotGrid.DataEngine != null && (bool)args.OldValue != (bool)args.NewValue)
                           {
                               pivotGrid.IsDirty = true;

                               // Records the old and new value under the property name so the
                               // change can be undone.
                               if (args.NewValue != null && args.OldValue != null)
                               {
                                   pivotGrid.AddToUndoStack(pivotGrid, "EnableTreeViewFilter", args.OldValue, args.NewValue);
                               }

                               // Works on the dashboard's active report rather than looking up the
                               // report by this widget's Tag.
                               RelationalReport report = pivotGrid.CurrentDashboardReport.ActiveReport;

                               if (report != null)
                               {
                                   report.EnableTreeViewFilter = (bool)args.NewValue;
                                   var elements = new List<SchemaInfo>();
                                   // Gathers the column, row and calculation schemas into one list
                                   // so they can all be checked for top-N or conditional settings.
                                   elements.AddRange(report.ColumnElements.Concat(report.RowElements).Concat(report.Calculations).ToList());

                                   // Only elements marked IsTop or HasCondition make the engine
                                   // re-raise its active-columns notification, whose result is fed
                                   // back through OnActiveColumnsChanged; otherwise the new flag
                                   // stays on the report without a data refresh.
                                   if (elements.Any(i => (i.IsTop || i.HasCondition)) && _mainWindow != null && _mainWindow.DashboardDesigner != null)
                                   {
                                       pivotGrid.CurrentDashboardReport.OnActiveColumnsChanged(
                                        pivotGrid.DataEngine.NotifyOnActiveColumnsChanged(pivotGrid.CurrentDashboardReport.ActiveReport, null));
                                   }
                               }
                           }
                       }));

        /// <summary>
        /// Setter and getter for current pivot grid GroupingBar option.
        /// </summary>
        public static readonly DependencyProperty EnableGroupingBarProperty =
                  DependencyProperty.Register(
                  "EnableGroupingBar",
                  typeof(bool),
                  typeof(DashboardPivotGrid),
                  new PropertyMetadata(
                      true,
                      (obj, args) =>
                      {
                          // Unlike the tree-view callback, this one skips everything when the
                          // sender is not a pivot grid.
                          var pivotGrid = obj as DashboardPivotGrid;
                          if (pivotGrid != null)
                          {
                              if (args.NewValue != null && args.OldValue != null)
                              {
                                  pivotGrid.AddToUndoStack(pivotGrid, "EnableGroupingBar", args.OldValue, args.NewValue);
                              }

                              // With deferred update switched on, the designer is told to switch
                              // this widget to instant update before the refresh.
                              if (_mainWindow != null && _mainWindow.EnableDeferUpdate)
                              {
                                  if (pivotGrid.CurrentDashboardReport != null)
                                  {
                                      _mainWindow.DashboardDesigner.NotifyActiveColumnChanged(pivotGrid.DataEngine, pivotGrid.CurrentDashboardReport, null, DashboardDesigner.WidgetNotificationType.DeferToInstant);
                                  }
                              }

                              // Regenerates the page so the grouping bar setting takes effect.
                              pivotGrid.Refresh();
                          }
                      }));

        /// <summary>
        /// Setter and getter for current pivot grid FrozenHeaders option.
        /// </summary>
        public static readonly DependencyProperty EnableFrozenHeadersProperty =
                  DependencyProperty.Register(
                  "EnableFrozenHeaders",
                  typeof(bool),
                  typeof(DashboardPivotGrid),
                  new PropertyMetadata(
                      false,
                      (obj, args) =>
                      {
                          var pivotGrid = obj as DashboardPivotGrid;
                          if (pivotGrid != null)
                          {
                              if (args.NewValue != null && args.OldValue != null)
                              {
                                  pivotGrid.AddToUndoStack(pivotGrid, "EnableFrozenHeaders", args.OldValue, args.NewValue);
                              }

                              // Unlike the grouping bar callback, this notification is sent
                              // whether or not deferred update is on, because the frozen-header
                              // choice also changes which script functions the page uses.
                              if (_mainWindow != null)
                              {
                                  if (pivotGrid.CurrentDashboardReport != null)
                                  {
                                      _mainWindow.DashboardDesigner.NotifyActiveColumnChanged(pivotGrid.DataEngine, pivotGrid.CurrentDashboardReport, null, DashboardDesigner.WidgetNotificationType.DeferToInstant);
                                  }
                              }

                              pivotGrid.Refresh();
                          }
                      }));

        /// <summary>
        /// Setter and getter for current pivot grid MeasureHeader sorting option.
        /// </summary>
        public static readonly DependencyProperty EnableMeasureSortingProperty =
                  DependencyProperty.Register(
                  "EnableMeasureSorting",
                  typeof(bool),
                  typeof(DashboardPivotGrid),
                  new PropertyMetadata(
                      false,
                      (obj, args) =>
                      {
                          // Measure sorting only affects the page through
                          // ShowSingleCalculationHeader in GetPivotGrid, so a refresh is enough.
                          var pivotGrid = obj as DashboardPivotGrid;
                          if (pivotGrid != null)
                          {
                              if (args.NewValue != null && args.OldValue != null)
                              {
                                  pivotGrid.AddToUndoStack(pivotGrid, "EnableMeasureSorting", args.OldValue, args.NewValue);
                              }

                              pivotGrid.Refresh();
                          }
                      }));

        /// <summary>
        /// Setter and getter for current pivot grid RowGrandTotal option.
        /// </summary>
        public static readonly DependencyProperty EnableRowGrandTotalProperty =
                  DependencyProperty.Register(
                  "EnableRowGrandTotal",
                  typeof(bool),
                  typeof(DashboardPivotGrid),
                  new PropertyMetadata(
                      true,
                      (obj, args) =>
                      {
                          var pivotGrid = obj as DashboardPivotGrid;
                          if (pivotGrid != null)
                          {
                              if (args.NewValue != null && args.OldValue != null)
                              {
                                  pivotGrid.AddToUndoStack(pivotGrid, "EnableRowGrandTotal", args.OldValue, args.NewValue);
                              }

                              // Refresh rebuilds the options, which carry the row grand total flag
                              // to the page.
                              pivotGrid.Refresh();
                          }
                      }));

        /// <summary>
        /// Setter and getter for current pivot grid ColumnGrandTotal option.
        /// </summary>
        public static readonly DependencyProperty EnableColumnGrandTotalProperty =
                  DependencyProperty.Register(
                  "EnableColumnGrandTotal",
                  typeof(bool),
                  typeof(DashboardPivotGrid),
                  new PropertyMetadata(
                      true,
                      (obj, args) =>
                      {
                          var pivotGrid = obj as DashboardPivotGrid;
                          if (pivotGrid != null)
                          {
                              if (args.NewValue != null && args.OldValue != null)
                              {
                                  pivotGrid.AddToUndoStack(pivotGrid, "EnableColumnGrandTotal", args.OldValue, args.NewValue);
                              }

                              // Refresh rebuilds the options, which carry the column grand total
                              // flag to the page.
                              pivotGrid.Refresh();
                          }
                      }));

        /// <summary>
        /// Setter and getter for Cross-DataSource filter option.
        /// </summary>
        public static readonly DependencyProperty IsCrossDataSourceFilterProperty =
                  DependencyProperty.Register(
                  "IsCrossDataSourceFilter",
                  typeof(bool),
                  typeof(DashboardPivotGrid),
                  new PropertyMetadata(
                      true,
                      (obj, args) =>
                      {
                          var pivotGrid = obj as DashboardPivotGrid;
                          if (pivotGrid != null)
                          {
                              // Only marks the widget dirty; no undo entry is recorded and the
                              // page is not refreshed.
                              pivotGrid.IsDirty = true;
                          }
                      }));

        /// <summary>
        /// identifying the dependency property for selected dimension
        /// </summary>
        public static readonly DependencyProperty SelectedFilterInfoProperty =
            DependencyProperty.Register(
                "SelectedFilterInfo",
                typeof(List<SelectedFilterValue>),
                typeof(DashboardPivotGrid),
                new PropertyMetadata(null));

        /// <summary>
        /// identifying the dependency property for member values of selected grid value
        /// </summary>
        public static readonly DependencyProperty SelectedValuesProperty =
        DependencyProperty.Register(
            "SelectedValues",
            typeof(List<ItemSelection>),
            typeof(DashboardPivotGrid),
            new PropertyMetadata(null));

        /// <summary>
        /// Setter and getter for current pivot grid StatePersistence option.
        /// </summary>
        public static readonly DependencyProperty EnableStatePersistenceProperty =
                  DependencyProperty.Register(
                  "EnableStatePersistence",
                  typeof(bool),
                  typeof(DashboardPivotGrid),
                  new PropertyMetadata(
                      false,
                      (obj, args) =>
                      {
                          var pivotGrid = obj as DashboardPivotGrid;
                          if (pivotGrid != null)
                          {
                              if (args.NewValue != null && args.OldValue != null)
                              {
                                  pivotGrid.AddToUndoStack(pivotGrid, "EnableStatePersistence", args.OldValue, args.NewValue);
                              }
                          }
                      }));

        /// <summary>
        /// identifying the dependency property for the expanded node values of the pivot grid
        /// </summary>
        public static readonly DependencyProperty ExpandedNodeValuesProperty =
        DependencyProperty.Register(
            "ExpandedNodeValues",
            typeof(List<ExpandedNodeInfo>),
            typeof(DashboardPivotGrid),
            new PropertyMetadata(null));

        #endregion

        /// <summary>
        /// Private member variable
        /// </summary>
        private JavaScriptSerializer serializer = new JavaScriptSerializer() { MaxJsonLength = Int32.MaxValue };

        /// <summary>
        /// Initializes a new instance of the <see cref="DashboardPivotGrid"/> class.
        /// </summary>
        public DashboardPivotGrid()
        {
            // Marks the widget type and starts with an empty display-name list that GetPivotGrid
            // fills as fields are added.
            this.ControlType = ControlTypeConstants.PivotGrid;
            this.DisplayNames = new ObservableCollection<ColumnDisplayName>();
            // The browser is enabled only when the widget is shown in control design, checked once
            // the control is loaded.
            this.Loaded += DashboardPivotGrid_Loaded;
        }

        /// <summary>
        /// Clears the selected filter values of the pivot grid.
        /// </summary>
        public override void ClearFilter()
        {
            // Drops the cell preselection; the refresh regenerates the page without SelectedCells.
            this.SelectedFilterInfo = null;
            this.Refresh();
        }

        /// <summary>
        /// Raised when the master filter option of the pivot grid is changed.
        /// </summary>
        /// <param name="changedValue">the changed value</param>
        public override void OnIsMasterChanged(bool changedValue)
        {
            // Flags the change, lets the dashboard report react to the new master-filter state,
            // then refreshes so EnableCellSelection in the options follows IsMasterFilter.
            this.IsDirty = true;
            DashboardReport.IsMasterFilterChanged(this);
            this.Refresh();
        }

        /// <summary>
        /// Handles the messages sent by the pivot grid script.
        /// </summary>
        /// <param name="e">console message event argument</param>
        protected override void OnConsoleMessageChanged(ConsoleMessageEventArgs e)
        {
            // The base handler sees every message first; only the two tagged formats below are
            // handled here.
            base.OnConsoleMessageChanged(e);
            // A selection message is the 13-character tag "#PGridValues#", one more character,
            // then a JSON array, so the JSON starts at index 14; the length test keeps Substring
            // from throwing on short messages.
            if (e.Message.Length > 13 && e.Message.Substring(0, 13).Contains("#PGridValues#"))
            {
                // The work is marshalled to the WPF dispatcher because dependency properties must
                // be set on the thread that owns this object.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // Cleared first so that an empty selection leaves no filter behind.
                    this.SelectedFilterInfo = null;
                    string selectedJson = e.Message.Substring(14);
                    // A fresh serializer with the default maximum length is used here, not the
                    // instance field with the raised limit.
                    this.SelectedValues = new JavaScriptSerializer().Deserialize<List<ItemSelection>>(selectedJson);
                    if (this.DataEngine != null && this.SelectedValues.Count > 0)
                    {
                        // Converts the raw selection into filter values against the report named
                        // by this widget's Tag.
                        this.SelectedFilterInfo = this.GetFilterInfo(this.SelectedValues, this.CurrentDashboardReport.Reports[Convert.ToString(this.Tag)]);
                    }

                    // An unconfigured widget keeps no raw selection, though any filter info
                    // computed just above stays set.
                    if (!this.IsControlConfigured)
                    {
                        this.SelectedValues.Clear();
                    }
                }));
                // Returns so a selection message is not also tested against the expanded-node tag.
                return;
            }

            // The tag "#ExpandedNodeValues#" is 20 characters, which the length test guarantees
            // before Substring(0, 20); after one more character the JSON starts at index 21.
            if (e.Message.Length > 19 && e.Message.Substring(0, 20).Contains("#ExpandedNodeValues#"))
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    string expandedJson = e.Message.Substring(21);
                    // Stored only; no refresh follows.
                    this.ExpandedNodeValues = new JavaScriptSerializer().Deserialize<List<ExpandedNodeInfo>>(expandedJson);
                }));
            }
        }

        /// <summary>
        /// Raised when the active columns of the data engine are changed.
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="args">engine changed event argument</param>
        public override void DataEngineActiveColumnsChanged(object sender, EngineChangedEventArgs args)
        {
            // The sender is expected to be the dashboard report whose active report raised the
            // change.
            DashboardReport dashboardReport = sender as DashboardReport;
            // The enclosing designer shows the data-restriction banner only when the engine
            // reports the data as filtered.
            ControlDesigner controlDesigner = ResizingAdorner.FindParent<ControlDesigner>(this);
            if (controlDesigner != null)
            {
                controlDesigner.WidgetDataRestrictionInfo = args != null && args.IsFiltered ? Visibility.Visible : Visibility.Collapsed;
                controlDesigner.WidgetDataRestrictionInfoText = ResourceWrapper.WidgetsDataRestrictedRecordsAlert;
            }

            List<string> dataSourceNames = new List<string>();
            if (this.DataEngine != null)
            {
                // Item1 holds the names of the data sources blended into the active report; it
                // stays empty when no engine is attached.
                dataSourceNames = DataDesignViewModel.GetBlendingDataSourcesAndSchemas(dashboardReport.ActiveReport).Item1;
            }

            if (args != null && dashboardReport.ActiveReport != null)
            {
                // The notification is ignored when this widget has no Tag, when the active
                // report's data source is not among the blended ones, or when the active report
                // belongs to another widget; for example Tag "Report2" against active report
                // "Report1" returns here.
                if (this.Tag == null || (dataSourceNames.Count > 0 && !dataSourceNames.Contains(dashboardReport.ActiveReport.DataSourceName)) || (this.Tag != null && dashboardReport.ActiveReport.ReportName != this.Tag.ToString()))
                {
                    return;
                }
            }

            // The base handler reads args too, so a notification without arguments stops here.
            if (args == null)
            {
                // Returning before the base handler also means no rebind happens without
                // arguments.
                return;
            }

            // The base handler runs before this widget rebinds its own data.
            base.DataEngineActiveColumnsChanged(sender, args);
            if (dashboardReport.ActiveReport != null && this.DataEngine != null)
            {
                // Hides the info message; GetPivotGrid shows it again if the new table has no
                // rows.
                this.ShowWidgetInfo = false;
                // Looks the report up by this widget's Tag, which the check above has already
                // matched against the active report.
                RelationalReport report = dashboardReport.Reports[this.Tag.ToString()];
                if (report != null)
                {
                    // The widget counts as configured when any of its three field lists has an
                    // element; otherwise GetPivotGrid renders the sample preview.
                    this.IsControlConfigured = report.ColumnElements.Count > 0 || report.RowElements.Count > 0 || report.Calculations.Count > 0;
                    // Drops display names for fields no longer in the report before the page is
                    // rebuilt.
                    this.RemoveColumNameCollection(report);
                }

                // Passes false so the existing table is not cleared before the new one is bound.
                this.DataBind(args.ItemsSource as DataTable, report, false);
            }
        }

        /// <summary>
        /// Binds the data to the pivot grid
        /// </summary>
        /// <param name="dataSource">the data table</param>
        /// <param name="report">the report of the widget</param>
        /// <param name="isColumnchanged">whether the columns were changed</param>
        private void DataBind(DataTable dataSource, RelationalReport report, bool isColumnchanged)
        {
            // A column change first drops both this widget's table and the active report's control
            // table.
            if (isColumnchanged)
            {
                this.DataSource = null;
                this.CurrentDashboardReport.ActiveReport.ActiveControlTable = null;
            }

            if (dataSource != null)
            {
                // Custom date formats on rows or calculations, or changed data types on
                // calculations, need a transformed copy of the engine table.
                if (report.RowElements.Any(i => i.IsCustomDateApplied) || report.Calculations.Any(i => i.IsCustomDateApplied) || report.Calculations.Any(i => i.IsDataTypeChanged))
                {
                    List<SchemaInfo> schemaInfos = report.RowElements.Concat(report.ColumnElements.Concat(report.Calculations)).ToList();
                    this.DataSource = RelationalEngine.AdvancedCustomDateFormatValues(dataSource, schemaInfos);
                }
                else
                {
                    this.DataSource = dataSource;
                }

                // The report keeps the table as the engine delivered it, while DataSource may hold
                // the formatted copy.
                report.ActiveControlTable = dataSource;
            }
            else
            {
                // A null table leaves the widget without data, so GetPivotGrid falls back to the
                // sample preview.
                this.DataSource = null;
            }

            // The refresh runs in every case, including when the data was cleared.
            this.Refresh();
        }

        /// <summary>
        /// raised when the pivot grid control initially loaded.
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event argument</param>
        private void DashboardPivotGrid_Loaded(object sender, RoutedEventArgs e)
        {
            // Page interaction is allowed only while the widget is in control design.
            WebBrowser.IsEnabled = this.IsInControlDesign;
        }

        /// <summary>
        /// Generates the HTML file for pivot grid controls
        /// </summary>
        /// <returns>returns the HTML file path</returns>
        public override string GenerateControlString()
        {
            // Script order matters because later files depend on jQuery and the Globalize
            // libraries loaded before them; all are loaded from a "scripts/" folder relative to
            // the page.
            List<string> jsFiles = new List<string>() { "jquery-1.11.3.min.js", "jquery.globalize.min.js", "ej.dashboardViewer.web.all.min.js", "globalize.cultures.min.js", "common.js", "scrollevents.js", "pivotgridhelper.js", "ej.cultures.all.min.js" };
            // Each key is a stylesheet file name and each value the folder prefix prepended to it,
            // e.g. "themes/" + "chromium.css".
            Dictionary<string, string> cssFiles = new Dictionary<string, string>() { { "ej.dashboardViewer.all.min.css", "themes/default-theme/" }, { "chromium.css", "themes/" } };
            string controlString = string.Empty;

            // Builds the body from the current state and wraps it in the head, scripts and styles.
            controlString = GetHtmlString(this.GetPivotGrid(), jsFiles, cssFiles).ToString();

            string physicalPath = FileAndDirectoryConstants.RoamingHtmlFolder;

            // The path is the roaming HTML folder, then "App_" plus the main window's instance
            // GUID, then "Html", then the control's Name with ".html"; this reads the main window
            // directly rather than the static field.
            string htmlPath = physicalPath + @"App_" + (Application.Current.MainWindow as MainWindow).InstanceGuid + "\\" + @"Html" + "\\" + this.Name + ".html";
            // Overwrites any earlier page for this control name, so each refresh replaces the
            // previous file.
            File.WriteAllText(htmlPath, controlString);
            return htmlPath;
        }

        /// <summary>
        /// To generate a HTML string
        /// </summary>
        /// <param name="bodyString">string of the html body</param>
        /// <param name="jsFiles">javascript files to be added</param>
        /// <param name="cssFiles">css ficles to be added</param>
        /// <returns>returns html formatted string</returns>
        private static StringBuilder GetHtmlString(string bodyString, IEnumerable<string> jsFiles, Dictionary<string, string> cssFiles)
        {
            // Collects the script tags, stylesheet links and extra styles that go inside the head
            // element.
            StringBuilder htmlResult = new StringBuilder();

            foreach (string item in jsFiles)
            {
                // Emits one script tag per name in the order given.
                htmlResult.Append("<script src=\"scripts/" + item + "\" type=\"text/javascript\"></script>\n");
            }

            foreach (KeyValuePair<string, string> item in cssFiles)
            {
                htmlResult.Append("<link href=\"" + item.Value + item.Key + "\" rel=\"stylesheet\"></link>\n");
            }

            // The prolog opens the document and head and defines window.destroyAll, which destroys
            // the page's widgets and empties the body.
            string append = "<!-- saved from url=(0014)about:internet -->\n<!DOCTYPE html>\n<html xmlns=\"http://www.w3.org/1999/xhtml\" style=\"height:100%\">\n<head>\n<meta charset=\"utf-8\"/>\n" +
            "<script>window.destroyAll = function(){try{ej.widget.destroyAll($('.e-js').off());}catch(e){} $(document.body).html('-'); CollectGarbage(); }; </script>";

            // Overrides a few grid styles: scrollbar position, cell padding, expander height and
            // the value column border.
            string additionalStyle = "<style>"
                                      + ".e-dbrd-control .e-pivotgrid .e-hscrollbar { left: initial !important; }"
                                      + ".e-pivotgrid th, .e-pivotgrid td { padding: 10px 2px 2px 8px; }"
                                      + ".e-pivotgrid .expand, .e-pivotgrid .collapse { height: 16px; }"
                                      + ".e-pivotgrid .valueColumn { border-right:none }"
                                      + "</style >";

            htmlResult.Append(additionalStyle);

            // Assembly order is prolog, scripts, links and styles, close of head, then the body
            // from GetPivotGrid, then the closing html tag.
            StringBuilder htmlReport = new StringBuilder();
            htmlReport.Append(append);
            htmlReport.Append(htmlResult);
            htmlReport.Append("</head>\n");
            htmlReport.Append(bodyString);
            htmlReport.Append("</html>");
            return htmlReport;
        }

        /// <summary>
        /// Generates the html string of the pivot grid control
        /// </summary>
        /// <returns>returns a string</returns>
        private string GetPivotGrid()
        {
            // JSON rendering, responsive layout and collapsed-by-default rows are fixed; cell
            // selection is on only for a master-filter widget.
            PivotGridProperties pivotGridProperties = new PivotGridProperties()
            {
                EnableRowGrandTotal = this.EnableRowGrandTotal,
                EnableColumnGrandTotal = this.EnableColumnGrandTotal,
                EnableJSONRendering = true,
                IsResponsive = true,
                EnableCollapseByDefault = true,
                FrozenHeaderSettings = new FrozenHeaderSettings() { EnableFrozenHeaders = this.EnableFrozenHeaders },
                EnableCellSelection = this.IsMasterFilter,
                EnableGroupingBar = this.EnableGroupingBar,
            };

            // The callback values are names of page script functions passed as strings; the
            // frozen-header variants are used whenever frozen headers are on.
            if (this.EnableFrozenHeaders)
            {
                pivotGridProperties.RenderSuccess = "pivotGridResizeForFrozenHeaders";
                pivotGridProperties.CellSelection = "onPivotCellSelectedForFrozenHeaders";
                pivotGridProperties.DrillSuccess = "pivotGridResizeForFrozenHeaders";
            }
            else
            {
                pivotGridProperties.RenderSuccess = "pivotGridResize";
                pivotGridProperties.CellSelection = "onPivotCellSelected";
                pivotGridProperties.DrillSuccess = "pivotGridResize";
            }

            // Preselected cells are keyed by unique column name; a dimension filter and a date
            // filter on the same column would give the same key, and Dictionary.Add throws on a
            // repeated key.
            Dictionary<string, object> selectedCells = new Dictionary<string, object>();

            if (this.SelectedFilterInfo != null && this.SelectedFilterInfo.Count != 0)
            {
                for (int i = 0; i < this.SelectedFilterInfo.Count; i++)
                {
                    if (this.SelectedFilterInfo[i].DimensionFilterInfo != null && this.SelectedFilterInfo[i].DimensionFilterInfo.Text.Count > 0)
                    {
                        selectedCells.Add(this.SelectedFilterInfo[i].UniqueColumnName, this.SelectedFilterInfo[i].DimensionFilterInfo.Text);
                    }
                    if (this.SelectedFilterInfo[i].DateFilterInfo != null && this.SelectedFilterInfo[i].DateFilterInfo.DateFilterList.Count > 0)
                    {
                        selectedCells.Add(this.SelectedFilterInfo[i].UniqueColumnName, this.SelectedFilterInfo[i].DateFilterInfo.DateFilterList);
                    }
                }

                // SelectedCells is only assigned when there is at least one filter entry.
                pivotGridProperties.SelectedCells = selectedCells;
            }

            // Real data is pivoted only when an engine, a table and a configured report are all
            // present; otherwise the sample preview below is rendered.
            if (this.DataEngine != null && this.DataSource != null && this.IsControlConfigured)
            {
                // The Tag is converted with the invariant culture to find this widget's report by
                // name.
                RelationalReport report = this.CurrentDashboardReport.Reports.FindReportByName(Convert.ToString(this.Tag, CultureInfo.InvariantCulture));
                IEnumerable<SchemaInfo> fieldListInfos = report.RowElements.Concat(report.Calculations);

                // Stale link entries are pruned first, then every row and calculation field gets a
                // link entry that carries only its id and caption.
                this.RemoveColumnUrlDetails(report);

                foreach (SchemaInfo column in fieldListInfos)
                {
                    if (!DashboardLinks.ColumnUrlDetailsList.Any(i => i.UniqueColumnName == column.UniqueColumnName))
                    {
                        DashboardLinks.ColumnUrlDetailsList.Add(
                            new GridColumnUrlDetails
                            {
                                UniqueColumnName = column.UniqueColumnName,
                                CaptionName = column.Caption
                            });
                    }
                }

                // The server pivoting engine is fed the bound table, possibly the date-formatted
                // copy from DataBind.
                var pivotEngine = new ServerPivotingEngine();
                pivotEngine.IsFromDesigner = true;
                pivotEngine.ItemsSource = this.DataSource;
                pivotEngine.ShowSingleCalculationHeader = false;
                // A single calculation header is shown when measure sorting is on, or when the
                // report has exactly one column element and no rows or calculations.
                if (EnableMeasureSorting || (report.ColumnElements.Count == 1 && report.RowElements.Count == 0 && report.Calculations.Count == 0))
                    pivotEngine.ShowSingleCalculationHeader = true;
                pivotEngine.Columns.Clear();

                // The report's calculations become the engine's columns, its row elements become
                // rows, and its column elements become measures.
                foreach (SchemaInfo schema in report.Calculations)
                {
                    var measureField = schema.Clone() as SchemaInfo;
                    // The lookup happens before any add, so for a field seen for the first time
                    // displayName is null and the field keeps its schema caption.
                    var displayName = this.DisplayNames.FirstOrDefault(i => i.UniqueColumnName == schema.UniqueColumnName);
                    // The clone's custom sort is replaced with "Default"; the report's own schema
                    // is left untouched.
                    if (measureField.IsCustomSortApplied)
                    {
                        measureField.SortingOrder = "Default";
                    }

                    // A new field gets an entry whose caption and display name are both its
                    // caption; an unedited entry follows a changed caption fully; an edited entry
                    // updates only Caption and keeps the user's display name.
                    if (!this.DisplayNames.Any(i => i.UniqueColumnName == schema.UniqueColumnName))
                    {
                        this.DisplayNames.Add(new ColumnDisplayName() { Caption = schema.Caption, DisplayName = schema.Caption, UniqueColumnName = schema.UniqueColumnName });
                    }
                    else if (!displayName.IsEdited && schema.Caption != displayName.Caption)
                    {
                        displayName.Caption = schema.Caption;
                        displayName.DisplayName = schema.Caption;
                    }
                    else if (displayName.IsEdited && schema.Caption != displayName.Caption)
                    {
                        displayName.Caption = schema.Caption;
                    }

                    // The engine field shows the stored display name when there is one, which is
                    // how user renames reach the page.
                    if (displayName != null)
                    {
                        measureField.Caption = displayName.DisplayName;
                    }
                    else
                    {
                        measureField.Caption = schema.Caption;
                    }

                    pivotEngine.Columns.Add(measureField);
                }

                pivotEngine.Rows.Clear();
                // Row elements go through the same caption and display-name rules as the
                // calculations above.
                foreach (SchemaInfo schema in report.RowElements)
                {
                    var measureField = schema.Clone() as SchemaInfo;
                    var displayName = this.DisplayNames.FirstOrDefault(i => i.UniqueColumnName == schema.UniqueColumnName);
                    if (measureField.IsCustomSortApplied)
                    {
                        measureField.SortingOrder = "Default";
                    }

                    if (!this.DisplayNames.Any(i => i.UniqueColumnName == schema.UniqueColumnName))
                    {
                        this.DisplayNames.Add(new ColumnDisplayName() { Caption = schema.Caption, DisplayName = schema.Caption, UniqueColumnName = schema.UniqueColumnName });
                    }
                    else if (!displayName.IsEdited && schema.Caption != displayName.Caption)
                    {
                        displayName.Caption = schema.Caption;
                        displayName.DisplayName = schema.Caption;
                    }
                    else if (displayName.IsEdited && schema.Caption != displayName.Caption)
                    {
                        displayName.Caption = schema.Caption;
                    }

                    if (displayName != null)
                    {
                        measureField.Caption = displayName.DisplayName;
                    }
                    else
                    {
                        measureField.Caption = schema.Caption;
                    }

                    pivotEngine.Rows.Add(measureField);
                }

                pivotEngine.Measures.Clear();
                // Measures get a summary-type prefix unless the connection is in memory; for
                // example a Sum over "Sales" becomes "Sum of Sales", or "AGG of Sales" when the
                // schema is an aggregation.
                report.ColumnElements.ForEach(schema =>
                {
                    var measureField = schema.Clone() as SchemaInfo;
                    string caption = string.Empty;
                    if (this.DataEngine.ConnectionType != ConnectionProviderType.InMemory)
                    {
                        switch (schema.SummaryType)
                        {
                            case SummaryType.Sum:
                                caption = schema.IsAggregation ? "AGG of " + schema.Caption : "Sum of " + schema.Caption;
                                break;
                            case SummaryType.Average:
                                caption = "Avg. " + schema.Caption;
                                break;
                            case SummaryType.Count:
                                caption = "Count of " + schema.Caption;
                                break;
                            case SummaryType.CountDistinct:
                                caption = "Distinct Count of " + schema.Caption;
                                break;
                            case SummaryType.Max:
                                caption = "Max. " + schema.Caption;
                                break;
                            case SummaryType.Min:
                                caption = "Min. " + schema.Caption;
                                break;
                            case SummaryType.StDev:
                                caption = "Std. dev. of " + schema.Caption;
                                break;
                            case SummaryType.Variance:
                                caption = "Variance of " + schema.Caption;
                                break;
                            case SummaryType.WeightAvg:
                                caption = "Wgt. Avg. " + schema.Caption;
                                break;
                            case SummaryType.CustomAggregation:
                                caption = "AGG of " + schema.Caption;
                                break;
                            default:
                                caption = schema.Caption;
                                break;
                        }
                    }
                    else
                    {
                        caption = schema.Caption;
                    }

                    // For measures an unedited entry is compared by its display name against the
                    // prefixed caption, while an edited entry compares the prefixed caption
                    // against its raw Caption and so keeps the user's name.
                    var displayName = this.DisplayNames.FirstOrDefault(i => i.UniqueColumnName == schema.UniqueColumnName);
                    if (!this.DisplayNames.Any(i => i.UniqueColumnName == schema.UniqueColumnName))
                    {
                        this.DisplayNames.Add(new ColumnDisplayName()
                        {
                            Caption = schema.Caption,
                            DisplayName = caption,
                            UniqueColumnName = schema.UniqueColumnName,
                            IsEdited = false
                        });
                    }
                    else if (!displayName.IsEdited && caption != displayName.DisplayName)
                    {
                        displayName.Caption = schema.Caption;
                        displayName.DisplayName = caption;
                    }
                    else if (displayName.IsEdited && caption != displayName.Caption)
                    {
                        displayName.Caption = schema.Caption;
                    }

                    if (displayName != null)
                    {
                        measureField.Caption = displayName.DisplayName;
                    }
                    else
                    {
                        measureField.Caption = caption;
                    }

                    pivotEngine.Measures.Add(measureField);
                });

                // Populate computes the cell grid; both the cell JSON and the serialized field
                // layout are passed to the page through JSONRecords.
                pivotEngine.Populate();
                var JsonRecords = new Dictionary<string, object>() { { "JsonRecords", GenerateJsonData(pivotEngine.PivotValues) }, { "PivotReport", this.GetSerializedPivotReport(pivotEngine) } };

                pivotGridProperties.JSONRecords = JsonRecords;
                if (this.DataSource != null)
                {
                    // An empty table still renders a grid, and the info message is shown beside
                    // it.
                    if (this.DataSource.Rows.Count == 0)
                    {
                        this.ShowWidgetInfo = true;
                    }
                }
            }
            else
            {
                // Without real data the grid shows a fixed sample: rows "Row1" and "Row2" with
                // "Value" summed, built from the population view model's tree table.
                var datasource = PopulationViewModel.TreeTable();
                var clientEngine = new ClientPivotingEngine();
                clientEngine.ItemsSource = datasource;
                clientEngine.ShowSingleCalculationHeader = false;
                clientEngine.Columns.Clear();
                clientEngine.Rows.Clear();

                clientEngine.Rows.AddRange(new List<SchemaInfo>()
                {
                    new SchemaInfo() { ColumnName = "Row1", Caption = "Row1", UniqueColumnName = "Row1"},
                    new SchemaInfo() { ColumnName = "Row2", Caption = "Row2", UniqueColumnName = "Row2"},
                });

                clientEngine.Measures.Clear();
                clientEngine.Measures.AddRange(new List<SchemaInfo>()
                {
                    new SchemaInfo() { ColumnName = "Value", Caption = "Value", UniqueColumnName = "Value", SummaryType = SummaryType.Sum},
                });

                clientEngine.Populate();
                var JsonRecords = new Dictionary<string, object>() { { "JsonRecords", GenerateJsonData(clientEngine.PivotValues) }, { "PivotReport", this.GetSerializedPivotReport(clientEngine) } };

                pivotGridProperties.JSONRecords = JsonRecords;
            }

            // The serialized options form a JSON object that starts with '{'; TrimStart removes
            // that brace so operationalMode:"servermode" can be spliced in as the first member,
            // and the object's own closing brace ends the literal.
            var controlString = new Syncfusion.Dashboard.JavaScript.Shared.Serializer.SerializeObject().SerializeToJson(pivotGridProperties);

            if (!string.IsNullOrEmpty(controlString))
            {
                var controlString1 = string.Empty;
                // Both variants size the container to the window and bind a window resize handler;
                // only the handler name differs.
                if (this.EnableFrozenHeaders)
                {
                    controlString1 = "\n $(function () {$(\"#container\").ejPivotGrid({operationalMode:\"servermode\"," + controlString.TrimStart('{') + ");$(\"#container\").width($(window).width()).height($(window).height());\n$(window).on('resize',pivotGridResizeForFrozenHeaders);});";
                }
                else
                {
                    controlString1 = "\n $(function () {$(\"#container\").ejPivotGrid({operationalMode:\"servermode\"," + controlString.TrimStart('{') + ");$(\"#container\").width($(window).width()).height($(window).height());\n$(window).on('resize',pivotGridResize);});";
                }

                StringBuilder htmlReport = new StringBuilder();

                // The body wraps a full-size container div that the script turns into the pivot
                // grid.
                htmlReport.Append("<body class='e-dashboardviewer'  style='overflow:hidden;'>");
                htmlReport.Append("<div id=\"wrapper\" class=\"e-dbrd-control\" style=\"height:" + 100 + "%;width:" + 100 + "%;\">");
                htmlReport.Append("<div id=\"container\"" + "style=\"height:" + 100 + "%;width:" + 100 + "%;\"" + "/>");
                htmlReport.Append("<script type=\"text/javascript\" language=\"javascript\">");
                htmlReport.Append(controlString1);
                // setTimeout with zero delay runs the first resize after the current script block
                // has finished.
                if (this.EnableFrozenHeaders)
                {
                    htmlReport.Append("setTimeout(function(){ pivotGridResizeForFrozenHeaders(); }, 0);");
                }
                else
                {
                    htmlReport.Append("setTimeout(function(){ pivotGridResize(); }, 0);");
                }

                htmlReport.Append("</script>");
                htmlReport.Append("</div></body>");

                // Returns only the body part; GetHtmlString wraps it into the whole document.
                return htmlReport.ToString();
            }

            // An empty serialization result yields an empty body.
            return string.Empty;
        }

        /// <summary>
        /// Serializes the report of the server pivoting engine
        /// </summary>
        /// <param name="pivotEngine">pivotEngine object</param>
        /// <returns>returns a string</returns>
        private string GetSerializedPivotReport(ServerPivotingEngine pivotEngine)
        {
            // The layout carries a fixed data model name, the row and column counts, the
            // serialized row, column and calculation lists, and an empty filter string.
            Dictionary<string, object> serializedPivotReport = new Dictionary<string, object> { { "DataModel", "Pivot" }, { "Rows", pivotEngine.Rows.Count }, { "Columns", pivotEngine.Columns.Count } };
            serializedPivotReport.Add("PivotRows", this.GetSerializeItem(pivotEngine.Rows));
            serializedPivotReport.Add("PivotColumns", this.GetSerializeItem(pivotEngine.Columns));
            serializedPivotReport.Add("PivotCalculations", this.GetSerializeItem(pivotEngine.Measures));
            serializedPivotReport.Add("Filters", string.Empty);
            return this.serializer.Serialize(serializedPivotReport);
        }

        /// <summary>
        /// Serializes the report of the client pivoting engine
        /// </summary>
        /// <param name="pivotEngine">pivotEngine object</param>
        /// <returns>returns a string</returns>
        private string GetSerializedPivotReport(ClientPivotingEngine pivotEngine)
        {
            // Builds the same layout for the client engine used by the sample preview.
            Dictionary<string, object> serializedPivotReport = new Dictionary<string, object> { { "DataModel", "Pivot" }, { "Rows", pivotEngine.Rows.Count }, { "Columns", pivotEngine.Columns.Count } };
            serializedPivotReport.Add("PivotRows", this.GetSerializeItem(pivotEngine.Rows));
            serializedPivotReport.Add("PivotColumns", this.GetSerializeItem(pivotEngine.Columns));
            serializedPivotReport.Add("PivotCalculations", this.GetSerializeItem(pivotEngine.Measures));
            serializedPivotReport.Add("Filters", string.Empty);
            return this.serializer.Serialize(serializedPivotReport);
        }

        /// <summary>
        /// Name and Caption both take the field's caption; SortType is "Default" for custom sorts,
        /// otherwise the sort direction text. A link entry matches only when both its id and its
        /// caption equal the field's, so Hyperlink is true and Action holds the URL only while that
        /// entry has a non-empty URL.
        /// </summary>
        private object GetSerializeItem(List<SchemaInfo> list)
        {
            return list.Select(m => m).Select(m => new
            {
                Name = m.Caption,
                Id = m.UniqueColumnName,
                Caption = m.Caption,
                SortType = m.IsCustomSortApplied ? "Default" : Convert.ToString(m.SortDirection, CultureInfo.InvariantCulture),
                Hyperlink = DashboardLinks.ColumnUrlDetailsList.Any(n => n.UniqueColumnName == m.UniqueColumnName && n.CaptionName == m.Caption && !string.IsNullOrEmpty(n.UrlLink)),
                Action = DashboardLinks.ColumnUrlDetailsList.Any(n => n.UniqueColumnName == m.UniqueColumnName && n.CaptionName == m.Caption && !string.IsNullOrEmpty(n.UrlLink)) ? DashboardLinks.ColumnUrlDetailsList.FirstOrDefault(n => n.UniqueColumnName == m.UniqueColumnName && n.CaptionName == m.Caption && !string.IsNullOrEmpty(n.UrlLink)).UrlLink : null
            });
        }

        /// <summary>
        /// To serialize the pivot grid data
        /// </summary>
        /// <param name="pivotCellInfos">takes the pivot cell informations as input</param>
        /// <returns>returns a string</returns>
        private string GenerateJsonData(PivotCellInfoCollection pivotCellInfos)
        {
            // Output is built per inner index j, so the final flattened list runs through all i
            // for j = 0, then all i for j = 1, and so on.
            List<List<object>> json = new List<List<object>>();

            if (pivotCellInfos != null)
            {
                // Both loops stop one short of the count, so the last outer and inner positions
                // are not emitted; a 3 by 3 collection yields four cells in the order (j0,i0),
                // (j0,i1), (j1,i0), (j1,i1).
                for (int i = 0; i < pivotCellInfos.Count - 1; i++)
                {
                    for (int j = 0; j < pivotCellInfos[i].Count - 1; j++)
                    {
                        // The inner lists are created only while i is 0, so later passes expect no
                        // more inner entries than the first pass.
                        if (i == 0)
                        {
                            json.Add(new List<object>());
                        }

                        // A placeholder is appended and then overwritten at index i; this works
                        // because the i-th append to each inner list lands at index i.
                        json[j].Add(new object());
                        PivotCellInfo cell = pivotCellInfos[i, j];
                        // "colspan" holds the "j,i" position text, while "colSpan" and "rowspan"
                        // hold spans; a span is |(start - 2) - end + 1|, e.g. Top 3 and Bottom 5
                        // give |1 - 4| = 3. A null cell becomes an empty "value" cell with spans
                        // of 1 and no expander.
                        json[j][i] = new
                        {
                            colspan = j + "," + i,
                            celltype = cell != null ? GetCSS(cell.CellType) : "value",
                            value = (cell != null && cell.DisplayValue != null) ? cell.DisplayValue : (cell != null && cell.FormattedText != null) ? cell.FormattedText : string.Empty,
                            actualvalue = cell != null && cell.FormattedText != null ? cell.FormattedText : string.Empty,
                            expandablebtnstate = cell != null ? GetExpandableState(cell.CellType) : 0,
                            rowspan = cell != null && cell.CellRange != null ? Math.Abs((cell.CellRange.Top - 2) - cell.CellRange.Bottom + 1) : 1,
                            colSpan = cell != null && cell.CellRange != null ? Math.Abs((cell.CellRange.Left - 2) - cell.CellRange.Right + 1) : 1,
                            indexMap = cell != null && cell.CellRange != null ? cell.UniqueText + "::" + cell.CellRange.Top + "::" + cell.CellRange.Right + "::" + cell.CellRange.Bottom + "::" + cell.CellRange.Left : string.Empty,
                            sortstate = "None"
                        };
                    }
                }
            }

            return serializer.Serialize(json.SelectMany(m => m).ToList());
        }

        /// <summary>
        /// return the CSS class based on the pivot cell types
        /// </summary>
        /// <param name="cellType">pivot cell types</param>
        /// <returns>returns CSS string according to the cell type</returns>
        private static string GetCSS(PivotCellTypes cellType)
        {
            // Matching is done on the names in the enum's text, and the order of tests decides the
            // class: a value that shows both Column and Summary becomes "summary value", and
            // Summary or GrandTotal wins over Row or Header.
            if (cellType.ToString().Contains(PivotCellTypes.Column.ToString()) && cellType.ToString().Contains(PivotCellTypes.Summary.ToString()))
            {
                return "summary value";
            }

            if (cellType.ToString().Contains(PivotCellTypes.Column.ToString()))
            {
                return "value";
            }

            if (cellType.ToString().Contains(PivotCellTypes.Summary.ToString()) || cellType.ToString().Contains(PivotCellTypes.GrandTotal.ToString()))
            {
                // Calculated-field summaries add "calc" and grand totals add "gtot", e.g. a grand
                // total of a calculated field gives "summary calc gtot".
                if (cellType.ToString().Contains(PivotCellTypes.CalculatedField.ToString()))
                {
                    return cellType.ToString().Contains(PivotCellTypes.GrandTotal.ToString()) ? "summary calc gtot" : "summary calc";
                }
                else
                {
                    return cellType.ToString().Contains(PivotCellTypes.GrandTotal.ToString()) ? "summary gtot" : "summary";
                }
            }

            if (cellType.ToString().Contains(PivotCellTypes.Row.ToString()))
            {
                if (cellType.ToString().Contains(PivotCellTypes.CalculatedField.ToString()))
                {
                    return "rowheader calc";
                }
                else
                {
                    return "rowheader";
                }
            }

            if (cellType.ToString().Contains(PivotCellTypes.Header.ToString()))
            {
                if (cellType.ToString().Contains(PivotCellTypes.CalculatedField.ToString()))
                {
                    return "colheader calc";
                }
                else
                {
                    return "colheader";
                }
            }

            // Cell types that match no tested name get "none".
            return "none";
        }

        /// <summary>
        /// return the state to apply expand/collapse button
        /// </summary>
        /// <param name="cellType">pivot cell types</param>
        /// <returns>returns an integer states</returns>
        private static int GetExpandableState(PivotCellTypes cellType)
        {
            // Returns 1 when the cell type's text includes the Expander name, which the page uses
            // to draw an expand or collapse button; otherwise 0.
            if (cellType.ToString().Contains(PivotCellTypes.Expander.ToString()))
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// To remove the unwanted link for columns
        /// </summary>
        /// <param name="report">takes the report as parameter</param>
        private void RemoveColumnUrlDetails(RelationalReport report)
        {
            List<GridColumnUrlDetails> removableList = new List<GridColumnUrlDetails>();

            var fieldListInfo = report.RowElements.Concat(report.Calculations);
            // Pruning only runs when the link list is non-empty and its count differs from the
            // number of row and calculation fields; with equal counts no entry is removed, even if
            // the names differ.
            if (fieldListInfo.Count() != DashboardLinks.ColumnUrlDetailsList.Count && DashboardLinks.ColumnUrlDetailsList.Count != 0)
            {
                // Entries are gathered first and removed afterwards, because removing from a
                // collection while enumerating it throws.
                foreach (var column in DashboardLinks.ColumnUrlDetailsList)
                {
                    if (!fieldListInfo.Any(i => column.UniqueColumnName == i.UniqueColumnName))
                    {
                        removableList.Add(column);
                    }
                }
            }

            foreach (var item in removableList)
            {
                DashboardLinks.ColumnUrlDetailsList.Remove(item);
            }
        }

        /// <summary>
        /// Checks whether the links should apply to the selected widget
        /// </summary>
        /// <param name="column">takes schema info as parameter</param>
        /// <returns>returns a boolean</returns>
        private bool CheckLinkPossibility(SchemaInfo column)
        {
            // In a linked report, a column is linkable when any master widget binding names this
            // control and that column as its source.
            if (DashboardLinks.IsReportLinked)
            {
                return DashboardLinks.MasterWidgetCollection.SelectMany(widget => widget.BindingDetails)
                    .Any(item => item.SourceDetail.UniqueColumnName == column.UniqueColumnName && item.SourceDetail.ControlName == this.Name);
            }
            else if (DashboardLinks.GridUrlType == UrlLinkType.Column)
            {
                // With column-level URLs, a column is linkable when any of its entries carries a
                // non-empty URL.
                return DashboardLinks.ColumnUrlDetailsList.Where(item => column.UniqueColumnName == item.UniqueColumnName).Any(item => !string.IsNullOrEmpty(item.UrlLink));
            }

            return false;
        }

        /// <summary>
        /// To remove unwanted columnName collection
        /// </summary>
        /// <param name="report">takes the report as parameter</param>
        private void RemoveColumNameCollection(RelationalReport report)
        {
            List<ColumnDisplayName> removableDisplayNameList = new List<ColumnDisplayName>();
            // The count is compared with the column elements only, but removal keeps any name
            // found among columns, rows or calculations.
            if (report.ColumnElements.Count != this.DisplayNames.Count && this.DisplayNames.Count != 0)
            {
                // Entries are collected first because removing from the observable collection
                // while enumerating it throws.
                removableDisplayNameList.AddRange(this.DisplayNames.Where(
                    column => !report.ColumnElements.Concat(report.RowElements.Concat(report.Calculations)).Any(
                    i => column.UniqueColumnName == i.UniqueColumnName)));
            }

            foreach (var item in removableDisplayNameList)
            {
                this.DisplayNames.Remove(item);
            }
        }

        #region Bind Excel Data

        /// <summary>
        /// Gets data from the DataSource
        /// </summary>
        public DataTable PivotGridBindData
        {
            get
            {
                // Returns null when there is no engine, no dashboard report, no matching report or
                // no bound table.
                if (this.DataEngine != null && this.CurrentDashboardReport != null)
                {
                    RelationalReport report = CurrentDashboardReport.Reports.FindReportByName(Convert.ToString(this.Tag, CultureInfo.InvariantCulture));
                    if (report != null)
                    {
                        List<SchemaInfo> schemaInfos = new List<SchemaInfo>();
                        schemaInfos.AddRange(report.ColumnElements);
                        schemaInfos.AddRange(report.RowElements);
                        schemaInfos.AddRange(report.Calculations);

                        if (this.DataSource != null)
                        {
                            using (DataTable copiedDataTable = this.DataSource.Copy())
                            {
                                // When the field count equals the table's column count, the copy
                                // is returned with all its columns.
                                if (schemaInfos.Count == this.DataSource.Columns.Count)
                                    return copiedDataTable;
                                else
                                {
                                    // Columns are read from the original table and removed from
                                    // the copy, so the enumerated collection is never changed; any
                                    // column whose name is not a field's unique name is dropped.
                                    foreach (DataColumn item in this.DataSource.Columns.Cast<DataColumn>().Where(i => schemaInfos.All(j => j.UniqueColumnName != i.ColumnName)))
                                    {
                                        copiedDataTable.Columns.Remove(item.ColumnName);
                                    }

                                    return copiedDataTable;
                                }
                            }
                        }
                    }
                }

                return null;
            }
        }

        #endregion

        #region Report Specific Methods

        /// <summary>
        /// Reset the control to its original state. Only specific control dependency properties can be reset.
        /// </summary>
        public override void ResetProperties()
        {
            // IsReset is set during the resets and cleared afterwards; each assignment still runs
            // its own change callback, and one final refresh follows.
            base.ResetProperties();
            this.IsReset = true;
            // Frozen headers, measure sorting and state persistence are not reset here.
            this.EnableRowGrandTotal = true;
            this.EnableTreeViewFilter = true;
            this.IsMasterFilter = false;
            this.EnableColumnGrandTotal = true;
            this.EnableGroupingBar = true;
            this.DisplayNames.Clear();
            this.Reset();
            this.IsReset = false;
            this.Refresh();
        }

        /// <summary>
        /// This WebGrid Clone method deep clones only DataSource,selectFilterinfo,CurrentDashboardreport
        /// other properties are shallow copied.
        /// </summary>
        /// <returns>Returns the cloned WebGrid view model</returns>
        public override IDashboardItem Clone()
        {
            // The clone shares the filter list, engine, dashboard report and action collection by
            // reference; DataSource and DisplayNames are not copied.
            DashboardPivotGrid clonePivotGrid = new DashboardPivotGrid();
            clonePivotGrid.SelectedFilterInfo = this.SelectedFilterInfo;
            clonePivotGrid.DataEngine = this.DataEngine;
            clonePivotGrid.CurrentDashboardReport = this.CurrentDashboardReport;
            clonePivotGrid.IsMasterFilter = this.IsMasterFilter;
            clonePivotGrid.IgnoreMasterFilter = this.IgnoreMasterFilter;
            clonePivotGrid.IsCrossDataSourceFilter = this.IsCrossDataSourceFilter;
            // Each option assignment runs the clone's change callbacks, which can add undo entries
            // and refresh the clone.
            clonePivotGrid.EnableTreeViewFilter = this.EnableTreeViewFilter;
            clonePivotGrid.EnableColumnGrandTotal = this.EnableColumnGrandTotal;
            clonePivotGrid.EnableRowGrandTotal = this.EnableRowGrandTotal;
            clonePivotGrid.EnableGroupingBar = this.EnableGroupingBar;
            clonePivotGrid.EnableFrozenHeaders = this.EnableFrozenHeaders;
            clonePivotGrid.EnableMeasureSorting = this.EnableMeasureSorting;
            clonePivotGrid.IsLinked = this.IsLinked;
            clonePivotGrid.DashboardLinkContent = this.DashboardLinkContent;
            // The links object is cloned, then its URL and master-widget lists are replaced with
            // element-by-element clones so the clone does not share list entries with this widget.
            clonePivotGrid.DashboardLinks = this.DashboardLinks.Clone() as DashboardLink;
            clonePivotGrid.ActionCollection = this.ActionCollection;
            clonePivotGrid.EnableStatePersistence = this.EnableStatePersistence;
            ObservableCollection<GridColumnUrlDetails> tempColumnDetails = new ObservableCollection<GridColumnUrlDetails>();
            foreach (var columnUrl in this.DashboardLinks.ColumnUrlDetailsList)
            {
                tempColumnDetails.Add(columnUrl.Clone() as GridColumnUrlDetails);
            }

            List<MasterWidgetDetail> masterCollection = this.DashboardLinks.MasterWidgetCollection.Select(master => master.Clone() as MasterWidgetDetail).ToList();

            clonePivotGrid.DashboardLinks.MasterWidgetCollection = masterCollection;
            clonePivotGrid.DashboardLinks.ColumnUrlDetailsList = tempColumnDetails;

            return clonePivotGrid;
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Dispose all the objects handled by the DashboardWebGrid controls
        /// </summary>
        public sealed override void Dispose()
        {
            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC. SuppressFinalize to
            // take this object off the finalization queue
            // and prevent finalization code for this object
            // from executing a second time.

            this.Dispose(true);
            // Finalization is suppressed once the managed cleanup has run.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose method called by Sealed Dispose.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c>[disposing].</param>
        private void Dispose(bool disposing)
        {
            // Only the managed path does work: the bound table is disposed and detached before the
            // base class disposes.
            if (disposing)
            {
                if (this.DataSource != null)
                {
                    this.DataSource.Dispose();
                    this.DataSource = null;
                }

                // The main window reference is static and shared, so it is re-read rather than cleared.
                _mainWindow = Application.Current != null ? Application.Current.MainWindow as MainWindow : null;
                // The base class is disposed last, after this widget's own data is released.
                base.Dispose();
            }
        }
        #endregion
    }
}
