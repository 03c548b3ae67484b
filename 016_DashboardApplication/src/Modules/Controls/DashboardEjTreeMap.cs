/*
 * Hosts a treemap widget inside a CefSharp browser. The designer pushes query results in through
 * DataEngineActiveColumnsChanged, and DataBind cleans them and keeps them in ItemSource.
 * GenerateControlString then writes an HTML page whose script builds an ejTreeMap from a
 * serialized TreeMapProperties model; GetTreeMap turns the report's row fields into nested levels
 * and its measures into weight, colour, tooltip and label templates. Dependency-property callbacks
 * mark the widget dirty, record undo entries and refresh it. OnConsoleMessageChanged carries
 * selections and legend state back from the page, suppressing refresh while it writes them. When a
 * newly added row field yields more than 100 rows, DataBind first asks whether to filter, continue
 * or drop the field.
 */
using CefSharp;
using DashboardApplication.CustomControls;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.DesignLayout;
using DashboardApplication.DashboardControls;
using DashboardApplication.Localization;
using DashboardApplication.Modules.Controls.Themes;
using DashboardApplication.ViewModel;
using DashboardApplication.Views.UserControls;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.JavaScript.DataVisualization.Models;
using Syncfusion.Dashboard.JavaScript.Shared.Serializer;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.Script.Serialization;
using System.Windows;
using System.Windows.Media;

namespace DashboardApplication.Modules.Controls
{
    // The widgets name the model serializer "Converter"; inside DashboardApplication that name is the converters' namespace.
    using Converter = Syncfusion.Dashboard.JavaScript.Shared.Serializer.SerializeObject;

    /// <summary>
    /// Represents treemap control
    /// </summary>
    public class DashboardEjTreeMap : DashboardDataControl
    {
        #region TreeMap Variables
        /// <summary>
        /// Available TreeMap data 
        /// </summary>
        private DataTable ItemSource;

        /// <summary>
        /// Indicates the treemap threshold value
        /// </summary>
        private const int ThresholdValue = 100;

        /// <summary>
        /// Store the JSON String
        /// </summary>
        private string jsonString = string.Empty;

        /// <summary>
        /// Store schema information
        /// </summary>
        private SchemaInfo _currentSchemaInfo;

        /// <summary>
        /// Highlight column 
        /// </summary>
        private string _columnWithHighData = string.Empty;

        /// <summary>
        /// Ignore Data WaitAge
        /// </summary>
        private bool _ignoreDataWaitage;

        /// <summary>
        /// Ignore Alert
        /// </summary>
        private bool _ignoreAlert;

        /// <summary>
        /// Is TreeMap is Rendered completely
        /// </summary>
        private bool isRendered;

        /// <summary>
        /// Indicates whether browser refresh is suppressed while properties are synchronized from the script
        /// </summary>
        private bool _disableBrowserRefresh;

        /// <summary>
        /// Treemap properties
        /// </summary>
        private TreeMapProperties EjTreeMap = new TreeMapProperties();

        /// <summary>
        /// scaling factor for X axis.
        /// </summary>
        private readonly double _scalingFactorX;

        /// <summary>
        /// scaling factor for Y axis.
        /// </summary>
        private readonly double _scalingFactorY;

        /// <summary>
        /// Represents mainwindow
        /// </summary>
        private static MainWindow _mainWindow = Application.Current.MainWindow as MainWindow;
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether this instance is responsive.
        /// </summary>
        /// <value>
        /// true if this instance is responsive; otherwise, false.
        /// </value>
        internal bool IsResponsivePropertiesEnabled { get; set; } 

        /// <summary>
        /// Represents whether the TreeMap is completely rendered or not
        /// </summary>
        public bool IsRendered
        {
            get
            {
                return this.isRendered;
            }
            set
            {
                // The setter raises PropertyChanged on every assignment, even when the value is
                // unchanged, so listeners hear each render-complete report.
                this.isRendered = value;
                this.OnPropertyChanged("IsRendered");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is ignore data waitage.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is ignore data waitage; otherwise, <c>false</c>.
        /// </value>
        public bool IgnoreDataWaitAge
        {
            // Plain field-backed flag. DataEngineActiveColumnsChanged resets it to false before
            // each bind so the large-data check in DataBind runs again, and DataBind sets it to
            // true once the user keeps all rows or the prompt is skipped.
            get { return this._ignoreDataWaitage; }
            set { this._ignoreDataWaitage = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is ignore alert.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is ignore alert; otherwise, <c>false</c>.
        /// </value>
        public bool IgnoreAlert
        {
            // DataBind raises this just before it shows the large-data prompt. While it is true, a
            // later bind that reaches the prompt accepts the data silently and clears it again.
            get { return this._ignoreAlert; }
            set { this._ignoreAlert = value; }
        }

        /// <summary>
        /// EjTreeMap BindData
        /// </summary>
        public DataTable EjTreeMapBindData
        {
            get
            {
                // Returns a copy of the bound data cut down to the columns the report's schema
                // names. It yields null when there is no engine, no dashboard report, no report
                // matching Tag (read with the invariant culture), or no bound data.
                if (DataEngine != null && CurrentDashboardReport != null)
                {
                    var report = this.CurrentDashboardReport.Reports.FindReportByName(Convert.ToString(Tag, CultureInfo.InvariantCulture));
                    if (report != null)
                    {
                        // Column elements, row fields and calculations together form the set of
                        // column names the returned table may keep.
                        List<SchemaInfo> schemaInfos = new List<SchemaInfo>();
                        schemaInfos.AddRange(report.ColumnElements);
                        schemaInfos.AddRange(report.RowElements);
                        schemaInfos.AddRange(report.Calculations);
                        if (this.ItemSource != null)
                        {
                            // The copy is taken before any column is removed, so this getter never
                            // changes ItemSource itself.
                            using (DataTable table = this.ItemSource.Copy())
                            {
                                // Only the counts are compared. When the schema lists as many
                                // entries as the table has columns, the whole copy is returned
                                // without checking any names.
                                if (schemaInfos.Count == this.ItemSource.Columns.Count)
                                {
                                    return table;
                                }

                                // Names are enumerated from ItemSource, not from the copy, so
                                // removing columns from the copy does not disturb the enumeration.
                                // Example: columns Region, Sales and Region_DisplayValue, with
                                // schema entries Region and Sales, leave Region and Sales in the
                                // result.
                                var unWantedColumns = this.ItemSource.Columns.Cast<DataColumn>().Where(i => !schemaInfos.Any(j => j.ColumnName == i.ColumnName));

                                foreach (DataColumn column in unWantedColumns)
                                {
                                    table.Columns.Remove(column.ColumnName);
                                }

                                return table;
                            }
                        }
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Gets or sets Min value
        /// </summary>
        /// <value>
        /// The minvalue.
        /// </value>
        public double Minvalue { get; set; }

        /// <summary>
        /// Gets or sets Max value
        /// </summary>
        /// <value>
        /// The maxvalue.
        /// </value>
        public double Maxvalue { get; set; }
        #endregion
        /// <summary>
        /// Dependency registration for Disable drilldown
        /// </summary>
        public static readonly DependencyProperty DisableDrilldownProperty =
            DependencyProperty.Register("DisableDrilldown", typeof(bool), typeof(DashboardEjTreeMap), new PropertyMetadata(true));

        /// <summary>
        /// Dependency registration for Selected Palette Color
        /// </summary>
        public static readonly DependencyProperty SelectedPaletteColorIndexProperty =
            DependencyProperty.Register("SelectedPaletteColorIndex", typeof(int), typeof(DashboardEjTreeMap), new PropertyMetadata(0, (obj, args) =>
            {
                // Maps palette indices 0 to 4 onto fixed saturated colours. Any other index still
                // marks the widget dirty but leaves SaturatedColor as it was.
                var treeMap = obj as DashboardEjTreeMap;

                if (treeMap != null)
                {
                    treeMap.IsDirty = true;
                    var converter = new BrushConverter();
                    // The new value is compared through its string form, so index 2 matches case
                    // "2".
                    switch (args.NewValue.ToString())
                    {
                        case "0":
                            // Assigning SaturatedColor runs that property's own callback, which
                            // records undo and refreshes once a data engine exists, so this
                            // callback issues no refresh of its own.
                            treeMap.SaturatedColor = (Brush)converter.ConvertFromString("#77A7FB");
                            break;
                        case "1":
                            treeMap.SaturatedColor = (Brush)converter.ConvertFromString("#E57368");
                            break;
                        case "2":
                            treeMap.SaturatedColor = (Brush)converter.ConvertFromString("#FBCB43");
                            break;
                        case "3":
                            treeMap.SaturatedColor = (Brush)converter.ConvertFromString("#34B67A");
                            break;
                        case "4":
                            treeMap.SaturatedColor = (Brush)converter.ConvertFromString("#F1AB68");
                            break;
                        default:
                            break;
                    }
                }
            }));

        /// <summary>
        /// Dependency registration for Enable Responsive
        /// </summary>
        public static readonly DependencyProperty IsResponsiveProperty =
            DependencyProperty.Register("IsResponsive", typeof(bool), typeof(DashboardEjTreeMap), new PropertyMetadata(true, (obj, args) =>
            {
                // A change only marks the widget dirty. No refresh or script call follows.
                var treeMap = obj as DashboardEjTreeMap;

                if (treeMap != null)
                {
                    treeMap.IsDirty = true;
                }
            }));

        /// <summary>
        /// Dependency registration for LinkedReport
        /// </summary>
        public static readonly DependencyProperty LinkedReportProperty =
            DependencyProperty.Register("LinkedReport", typeof(string), typeof(DashboardEjTreeMap), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Dependency registration for IsReportLinked
        /// </summary>
        public static readonly DependencyProperty IsReportLinkedProperty =
            DependencyProperty.Register("IsReportLinked", typeof(bool), typeof(DashboardEjTreeMap), new PropertyMetadata(true));

        /// <summary>
        /// Dependency registration for IsLegendModeEnabled
        /// </summary>
        public static readonly DependencyProperty IsLegendModeEnabledProperty =
            DependencyProperty.Register("IsLegendModeEnabled", typeof(bool), typeof(DashboardEjTreeMap), new PropertyMetadata(false));

        /// <summary>
        /// Dependency registration for Position of Label
        /// </summary>
        public static readonly DependencyProperty LabelPositionProperty =
            DependencyProperty.Register("LabelPosition", typeof(DockPosition), typeof(DashboardEjTreeMap), new PropertyMetadata(DockPosition.Top, (obj, args) =>
            {
                // LabelPosition feeds the leaf item labels in GetTreeMap, so a change marks the
                // widget dirty and regenerates the page at once.
                var treeMap = obj as DashboardEjTreeMap;

                if (treeMap != null)
                {
                    treeMap.IsDirty = true;
                    treeMap.Refresh();
                }
            }));

        /// <summary>
        /// Dependency registration for Position of Legend
        /// </summary>
        public static readonly DependencyProperty LegendPositionProperty =
            DependencyProperty.Register("LegendPosition", typeof(TreeMapDockPosition), typeof(DashboardEjTreeMap), new PropertyMetadata(TreeMapDockPosition.Top, (obj, args) =>
            {
                // LegendPosition feeds the legend's DockPosition. When OnConsoleMessageChanged
                // writes this value back from the page, the refresh here is skipped through
                // _disableBrowserRefresh.
                var treeMap = obj as DashboardEjTreeMap;

                if (treeMap != null)
                {
                    treeMap.IsDirty = true;
                    treeMap.Refresh();
                }
            }));

        /// <summary>
        /// Dependency registration for IsCustomRange
        /// </summary>
        public static readonly DependencyProperty IsCustomRangeProperty =
            DependencyProperty.Register("IsCustomRange", typeof(bool), typeof(DashboardEjTreeMap), new PropertyMetadata(false, (obj, args) =>
            {
                var treeMap = obj as DashboardEjTreeMap;

                if (treeMap != null)
                {
                    // Undo is recorded only when both old and new values are non-null. A boxed
                    // bool is never null, so every real change is recorded. The refresh runs even
                    // without a data engine.
                    if (args.NewValue != null && args.OldValue != null)
                    {
                        treeMap.AddToUndoStack(treeMap, "IsCustomRange", args.OldValue, args.NewValue);
                    }

                    treeMap.IsDirty = true;
                    treeMap.Refresh();
                }
            }));

        /// <summary>
        /// Dependency registration for Saturated Color
        /// </summary>
        public static readonly DependencyProperty SaturatedColorProperty =
            DependencyProperty.Register("SaturatedColor", typeof(Brush), typeof(DashboardEjTreeMap), new PropertyMetadata(new BrushConverter().ConvertFromString("#77A7FB"), (obj, args) =>
            {
                var treeMap = obj as DashboardEjTreeMap;

                if (treeMap != null)
                {
                    // Undo is recorded before the refresh. The page is regenerated only once a
                    // data engine exists, so colour changes made before one is attached only mark
                    // the widget dirty.
                    treeMap.IsDirty = true;
                    if (args.NewValue != null && args.OldValue != null)
                    {
                        treeMap.AddToUndoStack(treeMap, "SaturatedColor", args.OldValue, args.NewValue);
                    }

                    if (treeMap.DataEngine != null)
                    {
                        treeMap.Refresh();
                    }
                }
            }));

        /// <summary>
        /// Dependency registration for Enable drilldown
        /// </summary>
        public static readonly DependencyProperty EnableDrilldownProperty =
            DependencyProperty.Register("EnableDrilldown", typeof(bool), typeof(DashboardEjTreeMap), new PropertyMetadata(false, (obj, args) =>
            {
                var treeMap = obj as DashboardEjTreeMap;

                if (treeMap != null)
                {
                    // GetTreeMap itself may set EnableDrilldown back to false when there is at
                    // most one row field. That assignment also comes through here, recording undo
                    // and refreshing.
                    treeMap.IsDirty = true;
                    if (args.NewValue != null && args.OldValue != null)
                    {
                        treeMap.AddToUndoStack(treeMap, "EnableDrilldown", args.OldValue, args.NewValue);
                    }

                    if (treeMap.DataEngine != null)
                    {
                        treeMap.Refresh();
                    }
                }
            }));

        /// <summary>
        /// Dependency registration for LoadOnDemand
        /// </summary>
        public static readonly DependencyProperty LoadOnDemandProperty =
            DependencyProperty.Register("LoadOnDemand", typeof(bool), typeof(DashboardEjTreeMap), new PropertyMetadata(false, (obj, args) =>
            {
                var treeMap = obj as DashboardEjTreeMap;

                if (treeMap != null)
                {
                    // The model's ShowSubItems is the inverse of this flag, so any change needs a
                    // full regeneration of the page.
                    treeMap.IsDirty = true;
                    treeMap.Refresh();
                }
            }));

        /// <summary>
        /// Dependency registration for ShowLegend
        /// </summary>
        public static readonly DependencyProperty ShowLegendProperty =
            DependencyProperty.Register("ShowLegend", typeof(bool), typeof(DashboardEjTreeMap), new PropertyMetadata(false, (obj, args) =>
            {
                var treeMap = obj as DashboardEjTreeMap;

                if (treeMap != null)
                {
                    treeMap.IsDirty = true;
                    // Does not refresh. It turns responsive handling on and injects the lowercase
                    // value, for example true, into the live page through PropertyInjector, so the
                    // legend toggles without rebuilding the HTML.
                    treeMap.IsResponsivePropertiesEnabled = true;
                    treeMap.ToggleResponsiveness("ShowLegend", args.NewValue.ToString().ToLowerInvariant());
                }
            }));

        /// <summary>
        /// Dependency registration for Color saturation for measures based on minimum value
        /// </summary>
        public static readonly DependencyProperty MinColorProperty =
            DependencyProperty.Register("MinColor", typeof(Brush), typeof(DashboardEjTreeMap), new PropertyMetadata(new BrushConverter().ConvertFromString("#77A7FB"), (obj, args) =>
            {
                var treeMap = obj as DashboardEjTreeMap;

                if (treeMap != null)
                {
                    // Min, mid and max colours are read only when GetTreeMapCustomRange builds the
                    // custom bands. They refresh only once the browser exists, and of the three
                    // only MinColor records undo entries.
                    treeMap.IsDirty = true;
                    if (args.NewValue != null && args.OldValue != null)
                    {
                        treeMap.AddToUndoStack(treeMap, "MinColor", args.OldValue, args.NewValue);
                    }

                    if (treeMap.WebBrowser != null)
                    {
                        treeMap.Refresh();
                    }
                }
            }));

        /// <summary>
        /// Dependency registration for Color saturation for measures based on medium value
        /// </summary>
        public static readonly DependencyProperty MidColorProperty =
            DependencyProperty.Register("MidColor", typeof(Brush), typeof(DashboardEjTreeMap), new PropertyMetadata(new BrushConverter().ConvertFromString("#E57368"), (obj, args) =>
            {
                var treeMap = obj as DashboardEjTreeMap;

                if (treeMap != null)
                {
                    // Colours the middle of the three custom bands. No undo entry is recorded for
                    // it.
                    treeMap.IsDirty = true;
                    if (treeMap.WebBrowser != null)
                    {
                        treeMap.Refresh();
                    }
                }
            }));

        /// <summary>
        /// Dependency registration for Color saturation for measures based on maximum value
        /// </summary>
        public static readonly DependencyProperty MaxColorProperty =
            DependencyProperty.Register("MaxColor", typeof(Brush), typeof(DashboardEjTreeMap), new PropertyMetadata(new BrushConverter().ConvertFromString("#FBCB43"), (obj, args) =>
            {
                var treeMap = obj as DashboardEjTreeMap;

                if (treeMap != null)
                {
                    // Colours the top custom band, whose upper limit is the data maximum plus one.
                    treeMap.IsDirty = true;
                    if (treeMap.WebBrowser != null)
                    {
                        treeMap.Refresh();
                    }
                }
            }));

        /// <summary>
        /// Dependency registration for Cross Data Source Filter
        /// </summary>
        public static readonly DependencyProperty IsCrossDataSourceFilterProperty =
            DependencyProperty.Register("IsCrossDataSourceFilter", typeof(bool), typeof(DashboardEjTreeMap), new PropertyMetadata(true, (obj, args) =>
            {
                var treeMap = obj as DashboardEjTreeMap;

                if (treeMap != null)
                {
                    // A change only marks the widget dirty. No refresh follows.
                    treeMap.IsDirty = true;
                }
            }));

        /// <summary>
        /// Dependency registration for Enable Treeview filter
        /// </summary>
        public static readonly DependencyProperty EnableTreeViewFilterProperty =
            DependencyProperty.Register("EnableTreeViewFilter", typeof(bool), typeof(DashboardEjTreeMap), new PropertyMetadata(true, (obj, args) =>
            {
                var treeMap = obj as DashboardEjTreeMap;

                // Acts only when a data engine exists and the value actually changes. The new
                // value is then copied into the active report, not just held on the widget.
                if (treeMap.DataEngine != null && (bool)args.OldValue != (bool)args.NewValue)
                {
                    treeMap.IsDirty = true;

                    if (args.NewValue != null && args.OldValue != null)
                    {
                        treeMap.AddToUndoStack(treeMap, "EnableTreeViewFilter", args.OldValue, args.NewValue);
                    }

                    var report = treeMap.CurrentDashboardReport.ActiveReport;
                    if (report != null)
                    {
                        report.EnableTreeViewFilter = (bool)args.NewValue;
                        var schemaInfoList = new List<SchemaInfo>();
                        // Row fields, column elements and calculations are pooled, so a top-N or
                        // conditional filter on any field triggers the re-query below.
                        schemaInfoList.AddRange(report.ColumnElements.Concat(report.RowElements.Concat(report.Calculations)));

                        //If Measure has TopN filter then refresh the engine to get top n filtered result
                        if (schemaInfoList.Any(i => i.IsTop || i.HasCondition))
                        {
                            // The engine is re-run only when the designer exists. The result of
                            // the engine notification is handed to the report, so the top-N or
                            // condition result is recomputed with the new setting.
                            if (_mainWindow.DashboardDesigner != null)
                            {
                                try
                                {
                                    treeMap.CurrentDashboardReport.OnActiveColumnsChanged(treeMap.DataEngine.NotifyOnActiveColumnsChanged(treeMap.CurrentDashboardReport.ActiveReport, null));
                                }
                                catch (NullReferenceException exception)
                                {
                                    // Failures are logged with the generated server query text and
                                    // not rethrown. The setting stays applied even though the data
                                    // was not re-queried.
                                    ExceptionLog.WriteExceptionLog(exception, treeMap.DataEngine.ServerModeDataProvider.GeneratedQueryText, "EnableTreeViewFilterProperty");
                                }
                                catch (ArgumentNullException exception)
                                {
                                    ExceptionLog.WriteExceptionLog(exception, treeMap.DataEngine.ServerModeDataProvider.GeneratedQueryText, "EnableTreeViewFilterProperty");
                                }
                            }
                        }
                    }
                }
            }));

        /// <summary>
        /// Represents Selected Filter Value Information
        /// </summary>
        public static readonly DependencyProperty SelectedFilterInfoProperty =
            DependencyProperty.Register("SelectedFilterInfo", typeof(List<SelectedFilterValue>), typeof(DashboardEjTreeMap), new PropertyMetadata(null));

        /// <summary>
        /// Represents Selected Filter Value
        /// </summary>
        public static readonly DependencyProperty SelectedValuesProperty =
            DependencyProperty.Register("SelectedValues", typeof(List<ItemSelection>), typeof(DashboardEjTreeMap), new PropertyMetadata(null));

        #region Methods

        /// <summary>
        /// Initialize the Instance of Dashboard TreeMap class
        /// </summary>
        public DashboardEjTreeMap()
        {
            // Reads the screen DPI from a desktop Graphics object, scales it by 1.042 and rounds.
            // At 96 DPI, 96 × 1.042 = 100.032 rounds to 100; at 144 DPI the factor is 150.
            // GetTreeMap divides container sizes by 100 and multiplies by these factors.
            using (var graphics = System.Drawing.Graphics.FromHwnd(IntPtr.Zero))
            {
                var styleDPIGenerationScaling = 1.042;
                this._scalingFactorX = Math.Round(graphics.DpiX * styleDPIGenerationScaling);
                this._scalingFactorY = Math.Round(graphics.DpiY * styleDPIGenerationScaling);
            }

            // Sets the starting saturated colour, the same one palette index 0 selects.
            this.SaturatedColor = (Brush)new BrushConverter().ConvertFromString("#77A7FB");
            // WebBrowser is reachable only after loading, hence the Loaded handler. Size changes
            // take the page out of design mode.
            this.Loaded += this.DashboardEjTreeMap_Loaded;
            this.SizeChanged += this.DashboardEjTreeMap_SizeChanged;
            this.ControlType = ControlTypeConstants.EjTreeMap;
        }

        /// <summary>
        /// Clears the selected filter of the treemap
        /// </summary>
        public override void ClearFilter()
        {
            // With the selection dropped, the next generated script passes an empty list to
            // treeMapShapeSelection, so no shape stays highlighted.
            this.SelectedFilterInfo = null;
            this.Refresh();
        }

        /// <summary>
        /// Occurs when the master filter state changes
        /// </summary>
        /// <param name="changedValue">new master filter state</param>
        public override void OnIsMasterChanged(bool changedValue)
        {
            // Turning master filtering off first clears the selection, which already refreshes
            // once. After the base handler runs, the page is regenerated again so the click
            // handler and highlighting follow IsMasterFilter.
            if (!changedValue)
            {
                this.ClearFilter();
            }

            base.OnIsMasterChanged(changedValue);
            this.Refresh();
        }

        /// <summary>
        /// Creates a copy of the treemap
        /// </summary>
        /// <returns>Cloned treemap</returns>
        public override IDashboardItem Clone()
        {
            // Initializer assignments run in order, so DataEngine and CurrentDashboardReport are
            // set before the later colour and drilldown callbacks test for a data engine. The copy
            // starts in control design, and SelectedFilterInfo is the same list instance as the
            // source's.
            var treeMap = new DashboardEjTreeMap
            {
                DataEngine = this.DataEngine,
                CurrentDashboardReport = this.CurrentDashboardReport,
                ShowLegend = this.ShowLegend,
                IgnoreMasterFilter = this.IgnoreMasterFilter,
                IsMasterFilter = this.IsMasterFilter,
                EnableDrilldown = this.EnableDrilldown,
                LoadOnDemand = this.LoadOnDemand,
                SaturatedColor = this.SaturatedColor,
                IsCustomRange = this.IsCustomRange,
                MinColor = this.MinColor,
                MidColor = this.MidColor,
                MaxColor = this.MaxColor,
                EnableTreeViewFilter = this.EnableTreeViewFilter,
                IsInControlDesign = true,
                IsLinked = this.IsLinked,
                DashboardLinkContent = this.DashboardLinkContent,
                DashboardLinks = this.DashboardLinks.Clone() as DashboardLink,
                SelectedFilterInfo = this.SelectedFilterInfo,
                ActionCollection = this.ActionCollection
            };

            // URL details and master widgets are cloned item by item. The new lists replace those
            // on the copied DashboardLinks, so the two widgets hold separate items.
            var columnUrlDetails = new ObservableCollection<GridColumnUrlDetails>();
            foreach (var urlDetail in this.DashboardLinks.ColumnUrlDetailsList)
            {
                columnUrlDetails.Add(urlDetail.Clone() as GridColumnUrlDetails);
            }

            var masterWidgets = this.DashboardLinks.MasterWidgetCollection.Select(master => master.Clone() as MasterWidgetDetail).ToList();
            treeMap.DashboardLinks.MasterWidgetCollection = masterWidgets;
            treeMap.DashboardLinks.ColumnUrlDetailsList = columnUrlDetails;
            return treeMap;
        }

        /// <summary>
        /// Resets the treemap properties to their defaults
        /// </summary>
        public override void ResetProperties()
        {
            // IsReset is true only while the defaults are written, and it is false again before
            // Reset and Refresh run. Properties that already hold their default raise no callback,
            // because dependency properties notify only on a change of value.
            var converter = new BrushConverter();
            this.IsReset = true;
            this.ShowLegend = false;
            this.IgnoreMasterFilter = false;
            this.IsMasterFilter = false;
            this.EnableDrilldown = false;
            this.IsCustomRange = false;
            this.SaturatedColor = (Brush)converter.ConvertFromString("#77A7FB");
            this.MinColor = (Brush)converter.ConvertFromString("#77A7FB");
            this.MidColor = (Brush)converter.ConvertFromString("#E57368");
            this.MaxColor = (Brush)converter.ConvertFromString("#FBCB43");
            this.SelectedPaletteColorIndex = 0;
            this.EnableTreeViewFilter = true;
            this.IsLegendModeEnabled = false;
            this.IsReset = false;
            this.Reset();
            this.Refresh();
        }

        /// <summary>
        /// WebBrowser property is available only after loaded event, so it is set here.
        /// </summary>
        /// <param name="sender">sender object as DashboardEjTreeMap</param>
        /// <param name="e">RoutedEventArgs object</param>
        private void DashboardEjTreeMap_Loaded(object sender, RoutedEventArgs e)
        {
            // The page accepts input only while the widget is in control design. Elsewhere the
            // browser stays disabled.
            this.WebBrowser.IsEnabled = this.IsInControlDesign;
        }

        /// <summary>
        /// Occurs when control size changed
        /// </summary>
        /// <param name="sender">sender as DashboardEjTreeMap</param>
        /// <param name="e">SizeChangedEventArgs object</param>
        internal void DashboardEjTreeMap_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Any resize leaves control design. Responsive handling is switched off and the page
            // receives PropertyInjector('disableResponsiveness',false).
            this.IsInControlDesign = false;
            this.IsResponsivePropertiesEnabled = this.IsInControlDesign;
            this.ToggleResponsiveness("disableResponsiveness", this.IsInControlDesign.ToString().ToLowerInvariant());
        }

        /// <summary>
        /// Gets or sets a value indicating whether [disable drilldown].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [disable drilldown]; otherwise, <c>false</c>.
        /// </value>
        public bool DisableDrilldown
        {
            // DataEngineActiveColumnsChanged sets this to true whenever the report has more than
            // one row field, and to false otherwise.
            get { return (bool)GetValue(DisableDrilldownProperty); }
            set { SetValue(DisableDrilldownProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Selected Palette Color Index
        /// </summary>
        public int SelectedPaletteColorIndex
        {
            // Setting an index runs the palette callback, which may replace SaturatedColor.
            get { return (int)GetValue(SelectedPaletteColorIndexProperty); }
            set { SetValue(SelectedPaletteColorIndexProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is responsive.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is responsive; otherwise, <c>false</c>.
        /// </value>
        public bool IsResponsive
        {
            get { return (bool)GetValue(IsResponsiveProperty); }
            set { SetValue(IsResponsiveProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Linked Report
        /// </summary>
        public string LinkedReport
        {
            // Held only as a dependency property value. Setting it runs no callback.
            get { return (string)GetValue(LinkedReportProperty); }
            set { SetValue(LinkedReportProperty, value); }
        }

        /// <summary>
        /// Gets or sets the value indicating Report is linked or not.
        /// </summary>
        public bool IsReportLinked
        {
            // Held only as a dependency property value, with true as its default. Setting it runs
            // no callback.
            get { return (bool)GetValue(IsReportLinkedProperty); }
            set { SetValue(IsReportLinkedProperty, value); }
        }

        /// <summary>
        /// Gets or sets the value indicating Legend Mode Enabled
        /// </summary>
        public bool IsLegendModeEnabled
        {
            // GetTreeMap copies ShowLegend into this value on every build, and legend messages
            // from the page may overwrite it.
            get { return (bool)GetValue(IsLegendModeEnabledProperty); }
            set { SetValue(IsLegendModeEnabledProperty, value); }
        }

        /// <summary>
        /// Gets or sets Position of Label
        /// </summary>
        public DockPosition LabelPosition
        {
            // Applies to leaf item labels only. Level labels built in GetTreeMap always use
            // DockPosition.Top.
            get { return (DockPosition)GetValue(LabelPositionProperty); }
            set { SetValue(LabelPositionProperty, value); }
        }

        /// <summary>
        /// Gets or sets Position of Legend
        /// </summary>
        public TreeMapDockPosition LegendPosition
        {
            // Set from the designer and also parsed back from the page's legend position string in
            // OnConsoleMessageChanged.
            get { return (TreeMapDockPosition)GetValue(LegendPositionProperty); }
            set { SetValue(LegendPositionProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is custom range.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is custom range; otherwise, <c>false</c>.
        /// </value>
        public bool IsCustomRange
        {
            // When true, GetTreeMapCustomRange adds three colour bands and the legend is fixed at
            // 700 by 40 in default mode. Otherwise a single saturated colour spans the range and
            // the legend is 200 by 20 and interactive.
            get { return (bool)GetValue(IsCustomRangeProperty); }
            set { SetValue(IsCustomRangeProperty, value); }
        }

        /// <summary>
        /// Gets or sets a saturated color.
        /// </summary>
        /// <value>
        /// The saturated color.
        /// </value>
        public Brush SaturatedColor
        {
            // GetTreeMap strips the alpha part for the desaturation mapping, but passes the full
            // #AARRGGBB string to the page's labelColor helper.
            get { return (Brush)GetValue(SaturatedColorProperty); }
            set { SetValue(SaturatedColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enable drilldown].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [enable drilldown]; otherwise, <c>false</c>.
        /// </value>
        public bool EnableDrilldown
        {
            // Effective only with more than one row field. GetTreeMap sets it back to false
            // otherwise.
            get { return (bool)GetValue(EnableDrilldownProperty); }
            set { SetValue(EnableDrilldownProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [load on demand].
        /// </summary>
        /// <value><c>true</c> if [load on demand]; otherwise, <c>false</c>.</value>
        public bool LoadOnDemand
        {
            // When true, the generated model hides sub items, and label templates show only the
            // current level.
            get { return (bool)GetValue(LoadOnDemandProperty); }
            set { SetValue(LoadOnDemandProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show legend].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show legend]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowLegend
        {
            // Copied into the model's ShowLegend and into IsLegendModeEnabled on every build.
            get { return (bool)GetValue(ShowLegendProperty); }
            set { SetValue(ShowLegendProperty, value); }
        }

        /// <summary>
        /// Gets or sets a min color.
        /// </summary>
        /// <value>
        /// The min color.
        /// </value>
        public Brush MinColor
        {
            // Colours the lowest custom band. It also colours the single band used when minimum
            // and maximum coincide.
            get { return (Brush)GetValue(MinColorProperty); }
            set { SetValue(MinColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets a mid color.
        /// </summary>
        /// <value>
        /// The mid color.
        /// </value>
        public Brush MidColor
        {
            // The getter casts to SolidColorBrush, so this property is expected to hold a solid
            // colour brush.
            get { return (SolidColorBrush)GetValue(MidColorProperty); }
            set { SetValue(MidColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets a max color.
        /// </summary>
        /// <value>
        /// The max color.
        /// </value>
        public Brush MaxColor
        {
            get { return (Brush)GetValue(MaxColorProperty); }
            set { SetValue(MaxColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is cross data source filter].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [is cross data source filter]; otherwise, <c>false</c>.
        /// </value>
        public bool IsCrossDataSourceFilter
        {
            get { return (bool)GetValue(IsCrossDataSourceFilterProperty); }
            set { SetValue(IsCrossDataSourceFilterProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enable tree view filter].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [enable tree view filter]; otherwise, <c>false</c>.
        /// </value>
        public bool EnableTreeViewFilter
        {
            // The setter goes through the callback, which also writes the value into the active
            // report.
            get { return (bool)GetValue(EnableTreeViewFilterProperty); }
            set { SetValue(EnableTreeViewFilterProperty, value); }
        }

        /// <summary>
        /// Occurs when data engine changed
        /// </summary>
        /// <param name="sender">sends current DashboardReport instance</param>
        /// <param name="args">EngineChangedEventArgs object</param>
        public override void DataEngineActiveColumnsChanged(object sender, EngineChangedEventArgs args)
        {
            // Skips notifications meant for other widgets. Because && binds tighter than ||, it
            // returns when Tag is unset, when blended sources exist and exclude the active data
            // source, or when the active report's name differs from Tag. With args null these
            // tests are skipped.
            var dashBoardReport = sender as DashboardReport;

            var blendingProperties = new List<string>();
            if (DataEngine != null)
            {
                // Blending sources are looked up only when a data engine exists. Otherwise the
                // list stays empty and the data-source test cannot reject anything.
                blendingProperties = DataDesignViewModel.GetBlendingDataSourcesAndSchemas(dashBoardReport.ActiveReport).Item1;
            }

            if (args != null && dashBoardReport.ActiveReport != null)
            {
                if (Tag == null || blendingProperties.Count > 0 && !blendingProperties.Contains(dashBoardReport.ActiveReport.DataSourceName) || (Tag != null && dashBoardReport.ActiveReport.ReportName != Tag.ToString()))
                {
                    return;
                }
            }

            base.DataEngineActiveColumnsChanged(sender, args);

            if (dashBoardReport.ActiveReport != null && DataEngine != null)
            {
                ShowWidgetInfo = false;
                // The report is found by Tag. IsControlConfigured turns true as soon as any
                // column, row or calculation field is present.
                var report = dashBoardReport.Reports[Tag.ToString()];
                if (report != null)
                {
                    this.IsControlConfigured = report.ColumnElements.Count > 0 || report.RowElements.Count > 0 || report.Calculations.Count > 0;
                }

                if (report.RowElements.Count > 1)
                {
                    this.DisableDrilldown = true;
                }
                else
                {
                    this.DisableDrilldown = false;
                }

                // Reset before every bind, so the large-data prompt in DataBind is considered
                // again for this change.
                this.IgnoreDataWaitAge = false;
                // When a field was dropped from a source and nothing was added, the previously
                // added field stays current. Otherwise the newly added field, which may be null,
                // becomes the one DataBind checks against the threshold.
                this._currentSchemaInfo = args.DroppedFieldSource != null && args.AddedSchemaInfo == null ? this._currentSchemaInfo : args.AddedSchemaInfo;

                // Without both a row field and a measure there is nothing to select, so any
                // selection from the page is discarded.
                if (report.RowElements.Count == 0 || report.ColumnElements.Count == 0)
                {
                    SelectedValues = null;
                }

                DataBind(args.ItemsSource as DataTable, report);
                // With no row fields left, the remembered large-data caption is forgotten so a
                // later field can prompt again.
                this._columnWithHighData = report.RowElements.Count > 0 ? this._columnWithHighData : string.Empty;
            }
        }

        /// <summary>
        /// Represents TreeMap Refresh
        /// </summary>
        public new void Refresh()
        {
            // Declared with new, so the flag applies only to calls made through a
            // DashboardEjTreeMap reference, as every callback in this class makes them. A call
            // through a base-class reference reaches the base Refresh directly.
            if (_disableBrowserRefresh)
            {
                return;
            }

            base.Refresh();
        }

        /// <summary>
        /// Gets or sets information about selected filter value
        /// </summary>
        public List<SelectedFilterValue> SelectedFilterInfo
        {
            get { return (List<SelectedFilterValue>)GetValue(SelectedFilterInfoProperty); }
            set { SetValue(SelectedFilterInfoProperty, value); }
        }

        /// <summary>
        /// Gets or sets information about selected values.
        /// </summary>
        public List<ItemSelection> SelectedValues
        {
            get { return (List<ItemSelection>)GetValue(SelectedValuesProperty); }

            set { SetValue(SelectedValuesProperty, value); }
        }

        /// <summary>
        /// To get console message from javascript
        /// </summary>
        /// <param name="e">ConsoleMessageEventArgs as e</param>
        protected override void OnConsoleMessageChanged(CefSharp.ConsoleMessageEventArgs e)
        {
            // The base handler runs first. The handling below is posted to the WPF dispatcher,
            // because dependency properties can only be set from their owning thread.
            base.OnConsoleMessageChanged(e);

            // "#TreeMapSelectedItem" is 20 characters long, so this test means the message starts
            // with that tag, and Substring(21) skips the tag plus one separator character.
            // Example: "#TreeMapSelectedItem:[...]" yields the JSON list "[...]". A 21-character
            // message yields an empty payload and is ignored.
            if (e.Message.Length > 20 && e.Message.Substring(0, 20).Contains("#TreeMapSelectedItem"))
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    string message = e.Message.Substring(21);
                    if (!string.IsNullOrWhiteSpace(message))
                    {
                        // The filter info is cleared before decoding so a null result leaves no
                        // stale filter. It is rebuilt from the decoded items against the report
                        // found by Tag.
                        SelectedFilterInfo = null;
                        SelectedValues = new JavaScriptSerializer().Deserialize<List<ItemSelection>>(message);

                        if (SelectedValues != null)
                        {
                            SelectedFilterInfo = this.GetFilterInfo(SelectedValues, CurrentDashboardReport.Reports[Convert.ToString(this.Tag)]);
                        }
                    }
                }));
                // Selection messages are handled on their own. Returning here keeps them from also
                // being tested as property messages.
                return;
            }

            if (e.Message.Contains("#TreeMapPropertiesChanged#"))
            {
                // The property tag may appear anywhere in the text. Removing it together with its
                // colon leaves the JSON object that describes the page's legend state.
                string msg = e.Message.Replace("#TreeMapPropertiesChanged#:", "");

                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // The flag stays raised while the values are written, so the LegendPosition
                    // and other callbacks don't regenerate the page these values came from.
                    _disableBrowserRefresh = true;
                    var treeMapProperties = new JavaScriptSerializer().Deserialize<TreeMapPropertiesFromJS>(msg);
                    // When responsive handling is on and the page reports the legend hidden, the
                    // current legend mode is kept. Otherwise the page's ShowLegend value is taken.
                    this.IsLegendModeEnabled = this.IsResponsivePropertiesEnabled && !treeMapProperties.ShowLegend ? this.IsLegendModeEnabled : treeMapProperties.ShowLegend;
                    // Writing ShowLegend runs its callback, which turns responsive handling on and
                    // injects the value back into the page.
                    this.ShowLegend = this.IsResponsivePropertiesEnabled;
                    // The position string is title-cased in the current culture before parsing.
                    // For example, "top" becomes "Top" and parses to TreeMapDockPosition.Top.
                    this.LegendPosition = (TreeMapDockPosition)Enum.Parse(typeof(TreeMapDockPosition), CultureInfo.CurrentCulture.TextInfo.ToTitleCase(treeMapProperties.LegendPosition));
                    _disableBrowserRefresh = false;
                }));
            }
        }

        /// <summary>
        /// Generates the treemap HTML String
        /// </summary>
        /// <returns>The html file path of TreeMap</returns>
        public override string GenerateControlString()
        {
            // jQuery is listed first because the plugins after it attach to it. common.js and
            // treemaphelper.js load before the body script, which calls page functions such as
            // EnableResponsive and PropertyInjector.
            var mapJsFiles = new List<string> { "jquery-1.11.3.min.js", "jquery.easing.1.3.min.js", "excanvas.min.js", "ej.dashboardViewer.web.all.min.js", "jquery.globalize.min.js", "globalize.cultures.min.js", "common.js", "treemaphelper.js", "ej.cultures.all.min.js" };
            // Keys are file names and values are their folders. Each stylesheet link is the folder
            // followed by the file name, for example themes/chromium.css.
            var mapCssFiles = new Dictionary<string, string>() { { "ej.dashboardViewer.all.min.css", "themes/default-theme/" }, { "chromium.css", "themes/" } };
            var html = string.Empty;
            html = GetHtmlString(GetTreeMap(), mapJsFiles, mapCssFiles).ToString();
            // Each application instance writes into its own App_<guid>\Html folder, with one file
            // per widget Name. An existing file is overwritten on every call, and its path is
            // returned to the caller.
            var tempFilePath = FileAndDirectoryConstants.RoamingHtmlFolder + "App_" + (Application.Current.MainWindow as MainWindow).InstanceGuid + "\\Html\\" + Name + ".html";
            File.WriteAllText(tempFilePath, html.ToString());
            return tempFilePath;
        }

        /// <summary>
        /// Builds the treemap body with its settings, templates and scripts
        /// </summary>
        /// <returns>Html body of the treemap</returns>
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase", Justification = "Conversion of string in lower case is required for script values")]
        [SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals", Justification = "Method builds the whole treemap markup")]
        private string GetTreeMap()
        {
            // 1366 by 768 is the reference screen. When a design canvas exists its fit-to-screen
            // factor scales both; for example, 0.5 gives 683 by 384. The pair is handed to
            // EnableResponsive.
            double screenHeight = 768;
            double screenWidth = 1366;
            if (Application.Current.MainWindow != null && (Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignCanvas != null)
            {
                double fitToScreen = (Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignCanvas.FitToScreenTransform;
                screenHeight = 768 * fitToScreen;
                screenWidth = 1366 * fitToScreen;
            }

            // The model is rebuilt on every call. A placeholder treemap over sample data is
            // serialized first, so jsonString holds a renderable model even when the report is not
            // configured.
            this.EjTreeMap = new TreeMapProperties();
            var treemapRanges = new Dictionary<string, Dictionary<string, double>>();
            Converter serializer = new SerializeObject();
            var javaScriptSerializer = new JavaScriptSerializer();
            var treemapDimensions = new List<string>();

            // Placeholder treemap shown until the control is configured
            this.EjTreeMap.DataSource = PopulationViewModel.TreeMapTable();
            this.EjTreeMap.WeightValuePath = "Column1";
            this.EjTreeMap.ColorValuePath = "Value";
            this.EjTreeMap.Loaded = "widgetRenderComplete";
            // The colour is the saturated brush's string with two characters removed at index 1. A
            // SolidColorBrush prints as #AARRGGBB, so #FF77A7FB becomes #77A7FB.
            this.EjTreeMap.TreeMapDesaturationColorMapping = new TreeMapDesaturationColorMapping
            {
                From = 1,
                To = 237641326,
                RangeMinimum = 1,
                RangeMaximum = 237641326,
                Color = this.SaturatedColor.ToString().Remove(1, 2)
            };
            var defaultLevel = new TreeMapLevel { GroupPath = "Row1", GroupGap = 0, GroupPadding = 0, GroupBorderThickness = 0, ShowHeader = false };
            this.EjTreeMap.Levels.Add(defaultLevel);
            this.jsonString = serializer.SerializeToJson(this.EjTreeMap);

            double maximum = 0;
            double minimum = 0;
            if (DataEngine != null)
            {
                var report = CurrentDashboardReport.Reports[Convert.ToString(Tag, CultureInfo.InvariantCulture)];
                // The real model replaces the placeholder only when a report is found by Tag, the
                // bound data has rows, and there is at least one measure and one row field.
                if (report != null && this.ItemSource != null && report.ColumnElements.Count != 0 && report.RowElements.Count != 0 && this.ItemSource.Rows.Count > 0)
                {
                    this.EjTreeMap = new TreeMapProperties();
                    try
                    {
                        var tableView = this.ItemSource.AsDataView();
                        // The last column element supplies the minimum and maximum. With a single
                        // measure it is also the first one.
                        string measureColumn = report.ColumnElements.Count > 0 ? report.ColumnElements[report.ColumnElements.Count - 1].UniqueColumnName : report.ColumnElements[0].UniqueColumnName;
                        string escapedColumn = SsasUtility.AppendEscapeCharacter(measureColumn);
                        // The filter keeps only rows whose measure is not null. The column name is
                        // escaped for the filter expression, and the escaping is removed again
                        // before sorting.
                        tableView.RowFilter = "[" + escapedColumn + "] IS NOT NULL OR [" + escapedColumn + "] = ''";
                        escapedColumn = SsasUtility.RemoveEscapeCharacter(escapedColumn);
                        tableView.Sort = "[" + escapedColumn + "] ASC";
                        // After the ascending sort the first row holds the minimum and the last
                        // row the maximum. For example, measure values 40, 10 and 25 give Minvalue
                        // 10 and Maxvalue 40.
                        DataTable sortedTable = tableView.ToTable();
                        if (report.RowElements.Count > 0)
                        {
                            Minvalue = Convert.ToDouble(sortedTable.Rows[0][measureColumn]);
                            Maxvalue = Convert.ToDouble(sortedTable.Rows[sortedTable.Rows.Count - 1][measureColumn]);
                        }

                        minimum = Minvalue;
                        maximum = Maxvalue;
                        // Sub items are shown unless data loads on demand. The pre-render hook is
                        // named only when drilldown is on.
                        this.EjTreeMap.ShowSubItems = !this.LoadOnDemand;
                        this.EjTreeMap.HeaderTemplateRendering = "headerTemplate";
                        this.EjTreeMap.DrillDownHeaderColor = null;
                        this.EjTreeMap.PreRender = this.EnableDrilldown ? "drillStarted" : null;
                        // Row field names are collected in order and later published to the page
                        // as window.treeMapDimension.
                        report.RowElements.ForEach(i => treemapDimensions.Add(i.UniqueColumnName));
                        // A minimum and maximum that are both zero count as no data, so the
                        // widget's info message is shown instead.
                        ShowWidgetInfo = minimum == 0 && maximum == 0;
                    }
                    catch (ArgumentNullException exception)
                    {
                        // Null, cast, format and overflow errors are shown to the user and logged.
                        // Generation then goes on with whatever minimum and maximum were reached,
                        // which is zero if none were read.
                        AlertBox.Show(exception, MessageBoxImage.Error);
                        ExceptionLog.WriteExceptionLog(exception, null, "GetTreeMap");
                    }
                    catch (InvalidCastException exception)
                    {
                        AlertBox.Show(exception, MessageBoxImage.Error);
                        ExceptionLog.WriteExceptionLog(exception, null, "GetTreeMap");
                    }
                    catch (FormatException exception)
                    {
                        AlertBox.Show(exception, MessageBoxImage.Error);
                        ExceptionLog.WriteExceptionLog(exception, null, "GetTreeMap");
                    }
                    catch (OverflowException exception)
                    {
                        AlertBox.Show(exception, MessageBoxImage.Error);
                        ExceptionLog.WriteExceptionLog(exception, null, "GetTreeMap");
                    }

                    this.EjTreeMap.Loaded = "widgetRenderComplete";
                    this.EjTreeMap.TreeMapRangeColorMappings = new List<TreeMapRangeColorMapping>();
                    // The interval is taken before either bound is adjusted. Example: minimum 10
                    // and maximum 40 give an interval of 10, then maximum 41 and minimum 10. A
                    // minimum of 0 becomes -1.
                    double rangeInterval = (maximum - minimum) / 3;
                    maximum++;
                    minimum = minimum == 0 ? -1 : minimum;
                    // Legend visibility and legend mode are both taken from ShowLegend on every
                    // build.
                    this.EjTreeMap.ShowLegend = this.ShowLegend;
                    this.IsLegendModeEnabled = this.ShowLegend;
                    if (this.IsCustomRange)
                    {
                        // The custom range routine adds the colour bands and returns the lower
                        // bound it used, turning -1 back into 0. That value then feeds the legend
                        // labels and label colours.
                        minimum = this.GetTreeMapCustomRange(report, minimum, rangeInterval, maximum);
                    }
                    else
                    {
                        // A null saturated colour falls back to green before it is turned into a
                        // string.
                        if (this.SaturatedColor == null)
                        {
                            this.SaturatedColor = Brushes.Green;
                        }

                        // The desaturation mapping spans From 0.1 to To 1 over the adjusted range;
                        // in the example above that range is 10 to 41.
                        this.EjTreeMap.TreeMapDesaturationColorMapping = new TreeMapDesaturationColorMapping
                        {
                            From = 0.1,
                            To = 1,
                            RangeMinimum = minimum,
                            RangeMaximum = maximum,
                            Color = this.SaturatedColor.ToString().Remove(1, 2)
                        };
                    }

                    int levelIndex = 0;
                    // Adds one level per row field, in report order. LabelTemplate<index> names
                    // the jsrender script with the same id written later in this method, and level
                    // labels appear only with drilldown.
                    foreach (var row in report.RowElements)
                    {
                        var level = new TreeMapLevel
                        {
                            GroupPath = this.GetLevelFieldName(row),
                            LabelTemplate = "LabelTemplate" + levelIndex,
                            GroupGap = 0,
                            GroupPadding = 0,
                            GroupBorderThickness = 0,
                            ShowLabels = this.EnableDrilldown,
                            ShowHeader = false,
                            LabelPosition = DockPosition.Top,
                            LabelVisibilityMode = VisibilityMode.Top
                        };
                        this.EjTreeMap.Levels.Add(level);
                        levelIndex++;
                    }

                    // The first measure sizes the rectangles and the second, when present, colours
                    // them. For example, Sales and Profit give weight Sales and colour Profit,
                    // while a lone Sales does both.
                    this.EjTreeMap.WeightValuePath = report.ColumnElements[0].UniqueColumnName;
                    this.EjTreeMap.ColorValuePath = report.ColumnElements.Count > 1 ? report.ColumnElements[1].UniqueColumnName : report.ColumnElements[0].UniqueColumnName;
                    var leafItemSetting = new LeafItemsSetting
                    {
                        ShowLabels = true,
                        LabelTemplate = "LabelTemplate0",
                        LabelPosition = this.LabelPosition,
                        LabelVisibilityMode = VisibilityMode.Top
                    };
                    // The legend end labels use the colour measure's formatting, so they match the
                    // values the colours stand for.
                    var colorSchema = report.ColumnElements.Count > 1 ? report.ColumnElements[1] : report.ColumnElements[0];
                    string minimumLabel = Syncfusion.Dashboard.Base.Engine.FormattingEngine.GetFormattedText(minimum, colorSchema);
                    string maximumLabel = Syncfusion.Dashboard.Base.Engine.FormattingEngine.GetFormattedText(maximum, colorSchema);
                    var legend = new TreeMapLegend
                    {
                        DockPosition = this.LegendPosition,
                        Height = this.IsCustomRange ? 40 : 20,
                        Width = this.IsCustomRange ? 700 : 200,
                        Mode = this.IsCustomRange ? LegendMode.Default : LegendMode.Interactive,
                        LeftLabel = minimumLabel,
                        RightLabel = maximumLabel
                    };
                    this.EjTreeMap.DataSource = this.ItemSource;
                    // With drilldown the tooltip starts at template0, the per-level template
                    // generated below. Otherwise the single flat template is used.
                    this.EjTreeMap.TooltipTemplate = this.EnableDrilldown ? "template0" : "template";
                    this.EjTreeMap.ShowTooltip = true;
                    this.EjTreeMap.LeafItemSettings = leafItemSetting;
                    this.EjTreeMap.TreeMapLegend = legend;
                    // Selection is wired up only for master filters. Clicks call treemaponclick,
                    // and the selected item gets a 3-pixel grey border.
                    this.EjTreeMap.TreeMapItemSelected = this.IsMasterFilter ? "treemaponclick" : null;
                    this.EjTreeMap.HighlightOnSelection = this.IsMasterFilter;
                    if (this.IsMasterFilter)
                    {
                        this.EjTreeMap.HighlightBorderBrush = "#666666";
                        this.EjTreeMap.HighlightBorderThickness = 3;
                        this.EjTreeMap.SelectionMode = ItemSelectionMode.Default;
                    }

                    // Drilldown needs at least two row fields. Assigning false here runs the
                    // EnableDrilldown callback, and when drilldown stays on, the header shows the
                    // top row field's caption.
                    this.EnableDrilldown = report.RowElements.Count > 1 ? this.EnableDrilldown : false;
                    this.EjTreeMap.EnableDrillDown = this.EnableDrilldown;
                    this.EjTreeMap.DrillDownItemSelected = this.EnableDrilldown ? "onClick" : null;
                    if (this.EnableDrilldown)
                    {
                        this.EjTreeMap.Header = report.RowElements[0].Caption;
                    }

                    // Only this serialization replaces the placeholder JSON. A model interrupted
                    // by a caught error still reaches the page in whatever state it had.
                    this.jsonString = serializer.SerializeToJson(this.EjTreeMap);
                }
            }

            // Null is returned only when serialization produced an empty string.
            if (string.IsNullOrEmpty(this.jsonString))
            {
                return null;
            }

            // The enclosing controls container, when there is one, determines the size of the
            // chart div below.
            var container = ResizingAdorner.FindParent<DashboardControlsContainer>(this);
            // Default script for an unconfigured widget. It renders the model, applies responsive
            // sizing, then triggers a window resize so the layout settles.
            string script = " $(function () { $(\"#container\").ejTreeMap(" + this.jsonString + ");EnableResponsive(" + screenHeight.ToString(CultureInfo.InvariantCulture) + "," + screenWidth.ToString(CultureInfo.InvariantCulture) + ");$(window).trigger('resize');});";
            var body = new StringBuilder();
            body.Append("<body class='e-dashboardviewer' style=\"overflow: hidden;width:100%;height:100%;\">");
            var measureFormats = new List<object>();
            var legendFormats = new List<object>();
            var measureTooltip = new StringBuilder();
            var firstLevelTooltip = new StringBuilder();
            if (DataEngine != null)
            {
                var report = CurrentDashboardReport.Reports[Convert.ToString(Tag, CultureInfo.InvariantCulture)];
                // Tooltip and label templates are written only for a configured report. They are
                // jsrender script blocks that the treemap looks up by id.
                if (report != null && this.ItemSource != null && report.RowElements.Count > 0 && report.ColumnElements.Count > 0)
                {
                    var culture = CultureInfo.CurrentCulture;
                    body.Append("<script id=\"template\" type=\"application/jsrender\">");
                    body.Append("<table class=\"e-tree-tool-table\">");
                    foreach (var row in report.RowElements)
                    {
                        // A custom-date row field shows its _DisplayValue column when the bound
                        // table has one.
                        string fieldName = row.IsCustomDateApplied && this.ItemSource.Columns.Contains(row.UniqueColumnName + "_DisplayValue") ? row.UniqueColumnName + "_DisplayValue" : row.UniqueColumnName;
                        body.Append("<tr><td class=\"e-tool-value\">" + row.Caption + "</td><td class=\"e-tool-value\"> : </td> <td class=\"e-tool-value\"> {{:(#data['" + fieldName + "'])}}</td></tr>");
                    }

                    int measureIndex = 0;
                    // Each measure's format is added at the same index its tooltip passes to
                    // Format. For example, Sales is index 0 and Profit index 1, so
                    // window.mapMeasureFormat[1] formats Profit.
                    foreach (var column in report.ColumnElements)
                    {
                        measureFormats.Add(GetMeasureFormatString(column));
                        // The caption prefix is "AGG of " for aggregated expressions and the
                        // summary text otherwise. For example, a Sum over Sales reads "Sum of
                        // Sales".
                        string caption = (column.IsAggregation ? "AGG of " : this.GetAggregationText(column.SummaryType)) + column.Caption;
                        measureTooltip.Append("<tr><td class=\"e-tool-value\">" + caption + " </td><td class=\"e-tool-value\"> : </td> <td class=\"e-tool-value\"> {{:~Format(#data['" + column.UniqueColumnName + "'], '" + measureIndex + "')}}</td></tr>");
                        firstLevelTooltip.Append("<tr><td class=\"e-tool-value\">" + caption + " </td><td class=\"e-tool-value\"> : </td> <td class=\"e-tool-value\"> {{:~FirstLevelData(data,'" + column.UniqueColumnName + "','" + measureIndex + "')}}</td></tr>");
                        measureIndex++;
                    }

                    // The legend is formatted with the last measure's settings.
                    legendFormats.Add(GetMeasureFormatString(report.ColumnElements.Count > 0 ? report.ColumnElements[report.ColumnElements.Count - 1] : report.ColumnElements[0]));
                    // The configured script first publishes the culture, formats, ranges, the
                    // escaped drill header and the dimension names as window globals for the page
                    // helpers. It then builds the treemap, injects the design-mode flag, applies
                    // responsive sizing and restores any saved selection.
                    script = " $(function () {window.formatCulture = '" + culture.Name + "';window.legendFormat=" + new JavaScriptSerializer().Serialize(legendFormats)
                        + ";window.treeMapRange=" + javaScriptSerializer.Serialize(treemapRanges)
                        + ";window.drillHeaderName='" + DashboardDesigner.EscapeScriptValue(this.EjTreeMap.Header) + "';$(\"#container\").ejTreeMap(" + this.jsonString
                        + ");PropertyInjector('disableResponsiveness'," + this.IsInControlDesign.ToString().ToLowerInvariant()
                        + ");EnableResponsive(" + screenHeight.ToString(CultureInfo.InvariantCulture) + "," + screenWidth.ToString(CultureInfo.InvariantCulture)
                        + ");$(window).trigger('resize');window.treeMapDimension=" + serializer.SerializeToJson(treemapDimensions)
                        + ";window.mapMeasureFormat=" + new JavaScriptSerializer().Serialize(measureFormats)
                        + ";treeMapShapeSelection(" + (this.SelectedFilterInfo != null ? new JavaScriptSerializer().Serialize(this.SelectedFilterInfo) : "[]") + ");});";
                    body.Append(measureTooltip);
                    body.Append("</table>");
                    body.Append("</script>");

                    // Without a custom range, the label colour is computed in the page from the
                    // colour value, the range bounds and the saturated colour. Custom bands always
                    // get white labels.
                    string labelColor = !this.IsCustomRange
                        ? "{{:~labelColor(#data['" + this.EjTreeMap.ColorValuePath + "'], '" + minimum + "', '" + maximum + "', '" + this.SaturatedColor.ToString() + "')}}"
                        : "white";
                    string labelStyle = "style=\"color:" + labelColor + ";font-size:12px;font-family: Roboto;font-weight:normal;margin-left:5px;\"";

                    if (this.EnableDrilldown)
                    {
                        // Writes one tooltip template and one label template per level. Example
                        // with Region, Country and City: template0 shows Region as label,
                        // template1 shows Region through GetRowName and Country as label, and
                        // template2 lists all three fields.
                        int levelCount = report.RowElements.Count;
                        for (int level = 0; level < levelCount; level++)
                        {
                            body.Append("<script id=\"template" + level + "\" type=\"application/jsrender\">");
                            body.Append("<table class=\"e-tree-tool-table\">");
                            // The deepest level lists every row field followed by the full measure
                            // values. Shallower levels show their parents, the current label and
                            // the first-level measure values.
                            if (level == levelCount - 1)
                            {
                                for (int index = 0; index < levelCount; index++)
                                {
                                    body.Append("<tr><td class=\"e-tool-value\">" + report.RowElements[index].Caption + "</td><td class=\"e-tool-value\"> : </td> <td class=\"e-tool-value\"> {{:(#data['" + this.GetLevelFieldName(report.RowElements[index]) + "'])}}</td></tr>");
                                }

                                body.Append(measureTooltip.ToString());
                            }
                            else
                            {
                                for (int index = 0; index <= level; index++)
                                {
                                    // Parent levels are read with the page's GetRowName helper,
                                    // while the current level shows the treemap's own label.
                                    string value = index == level ? "label" : "~GetRowName(data,'" + this.GetLevelFieldName(report.RowElements[index]) + "')";
                                    body.Append("<tr><td class=\"e-tool-value\">" + report.RowElements[index].Caption + "</td><td class=\"e-tool-value\"> : </td> <td class=\"e-tool-value\"> {{:" + value + "}}</td></tr>");
                                }

                                body.Append(firstLevelTooltip.ToString());
                            }

                            body.Append("</table>");
                            body.Append("</script>");
                            body.Append("<script id=\"LabelTemplate" + level + "\" type=\"application/jsrender\">");

                            // With sub items every parent level is labelled, otherwise only the current level
                            int firstLabelLevel = this.EjTreeMap.ShowSubItems ? 0 : level;
                            for (int index = firstLabelLevel; index <= level; index++)
                            {
                                body.Append("<label  " + labelStyle + ">{{:#data['" + this.GetLevelFieldName(report.RowElements[index]) + "']}}</label><br>");
                            }

                            body.Append("</script>");
                        }
                    }
                    else
                    {
                        // Without drilldown, a single label template lists every row field on its
                        // own line, each with the raw value in a data-value attribute.
                        body.Append("<script id=\"LabelTemplate0\" type=\"application/jsrender\">");
                        foreach (var row in report.RowElements)
                        {
                            body.Append("<label  data-value= {{:#data['" + row.UniqueColumnName + "']}} " + labelStyle + ">{{:#data['" + this.GetLevelFieldName(row) + "']}}</label><br>");
                        }

                        body.Append("</script>");
                    }

                    // An empty bound table shows the widget's info message.
                    if (this.ItemSource != null && this.ItemSource.Rows.Count == 0)
                    {
                        ShowWidgetInfo = true;
                    }
                }
            }

            // The chart div is written only once the browser exists, on the light or dark
            // background. Inside a controls container it measures the container less 15 by 36.
            // Example at 96 DPI (factor 100): a 415 by 336 container gives a 400 by 300 px div.
            if (this.WebBrowser != null)
            {
                string background = Theme == ControlTheme.Light ? "#FFFFFF" : "#3A3A3A";
                if (container != null)
                {
                    body.Append("<div id=\"container\" style=\"background:" + background + " ;width:" + ((container.Width - 15) / 100 * this._scalingFactorX) + "px; height:" + ((container.Height - 36) / 100 * this._scalingFactorY) + "px;\" />");
                }
                else if (this.WebBrowser.ActualHeight != 0 && this.WebBrowser.ActualWidth != 0)
                {
                    // Without a container, the browser's actual size less 30 by 60 is used, and
                    // only when both dimensions are non-zero.
                    body.Append("<div id=\"container\" style=\"background:" + background + " ;width:" + ((this.WebBrowser.ActualWidth - 30) / 100 * this._scalingFactorX) + "px; height:" + ((this.WebBrowser.ActualHeight - 60) / 100 * this._scalingFactorY) + "px;\" />");
                }
            }

            // The closing tags and the script are appended whether or not a chart div was written.
            body.Append("</div>");
            body.Append("<script type=\"text/javascript\" language=\"javascript\">");
            body.Append(script);
            body.Append("</script>");
            body.Append("</body>");
            return body.ToString();
        }

        /// <summary>
        /// Gets the field name used for a treemap level
        /// </summary>
        /// <param name="row">SchemaInfo of the level</param>
        /// <returns>Display field name for custom dates, otherwise the unique column name</returns>
        private string GetLevelFieldName(SchemaInfo row)
        {
            // For custom-date fields this can switch to the _DisplayValue column.
            // GetDisplayFieldName picks that column only when the bound data has rows and contains
            // it.
            return row.IsCustomDateApplied ? this.GetDisplayFieldName(row.UniqueColumnName) : row.UniqueColumnName;
        }

        /// <summary>
        /// Truncate number using decimal values with more precision
        /// </summary>
        /// <param name="value">Represents value for truncation</param>
        /// <param name="format">Represents unit</param>
        /// <returns>Truncated value based upon value and unit</returns>
        public static string TruncateNumber(double value, string format)
        {
            // Abbreviates a value with a unit suffix. The en-IN culture uses K, L (10^5), M, C
            // (10^7), B and T; every other culture uses K, M, B and T. A given format forces that
            // unit, and a format outside the culture's set falls through to the plain rounded
            // value.
            var cultureInfo = CultureInfo.CurrentCulture;
            double oneThousand = Math.Pow(10, 3);
            double oneLakh = Math.Pow(10, 5);
            double oneMillion = Math.Pow(10, 6);
            double oneCrore = Math.Pow(10, 7);
            double oneBillion = Math.Pow(10, 9);
            double oneTrillion = Math.Pow(10, 12);
            // Rounding to two decimals happens before any scaling, and the quotient is printed
            // with default double formatting. For example, 1234567 in en-US becomes 1.234567M.
            double roundedValue = Math.Round(value, 2);

            // Only the exact culture name en-IN selects the lakh and crore bands.
            if (cultureInfo.Name == "en-IN")
            {
                if (format != null)
                {
                    switch (format)
                    {
                        case "K":
                            return CalculateFraction(roundedValue, oneThousand) + "K";
                        case "L":
                            return CalculateFraction(roundedValue, oneLakh) + "L";
                        case "M":
                            return CalculateFraction(roundedValue, oneMillion) + "M";
                        case "C":
                            return CalculateFraction(roundedValue, oneCrore) + "C";
                        case "B":
                            return CalculateFraction(roundedValue, oneBillion) + "B";
                        case "T":
                            return CalculateFraction(roundedValue, oneTrillion) + "T";
                    }
                }
                else if (value < -1000)
                {
                    // Values below -1000 are rounded to whole numbers and also matched against the
                    // negative bands. For example, -250000 becomes -2.5L.
                    roundedValue = Math.Round(roundedValue);
                    if ((roundedValue >= oneThousand && roundedValue < oneLakh) || (roundedValue <= -(oneThousand) && roundedValue > -oneLakh))
                    {
                        return CalculateFraction(roundedValue, oneThousand) + "K";
                    }
                    else if ((roundedValue >= oneLakh && roundedValue < oneMillion) || (roundedValue <= -(oneLakh) && roundedValue > -oneMillion))
                    {
                        return CalculateFraction(roundedValue, oneLakh) + "L";
                    }
                    else if ((roundedValue >= oneMillion && roundedValue < oneCrore) || (roundedValue <= -(oneMillion) && roundedValue > -oneCrore))
                    {
                        return CalculateFraction(roundedValue, oneMillion) + "M";
                    }
                    else if ((roundedValue >= oneCrore && roundedValue < oneBillion) || (roundedValue <= -(oneCrore) && roundedValue > -oneBillion))
                    {
                        return CalculateFraction(roundedValue, oneCrore) + "C";
                    }
                    else if ((roundedValue >= oneBillion && roundedValue < oneTrillion) || (roundedValue <= -(oneBillion) && roundedValue > -oneTrillion))
                    {
                        return CalculateFraction(roundedValue, oneBillion) + "B";
                    }
                    else if ((roundedValue >= oneTrillion) || (roundedValue <= -(oneTrillion)))
                    {
                        return CalculateFraction(roundedValue, oneTrillion) + "T";
                    }
                }
                else
                {
                    // Other values match only the positive bands. For example, 250000 becomes
                    // 2.5L, and 500 falls through to "500".
                    if (roundedValue >= oneThousand && roundedValue < oneLakh)
                    {
                        return CalculateFraction(roundedValue, oneThousand) + "K";
                    }
                    else if (roundedValue >= oneLakh && roundedValue < oneMillion)
                    {
                        return CalculateFraction(roundedValue, oneLakh) + "L";
                    }
                    else if (roundedValue >= oneMillion && roundedValue < oneCrore)
                    {
                        return CalculateFraction(roundedValue, oneMillion) + "M";
                    }
                    else if (roundedValue >= oneCrore && roundedValue < oneBillion)
                    {
                        return CalculateFraction(roundedValue, oneCrore) + "C";
                    }
                    else if (roundedValue >= oneBillion && roundedValue < oneTrillion)
                    {
                        return CalculateFraction(roundedValue, oneBillion) + "B";
                    }
                    else if (roundedValue >= oneTrillion)
                    {
                        return CalculateFraction(roundedValue, oneTrillion) + "T";
                    }
                }
            }
            else
            {
                if (format != null)
                {
                    switch (format)
                    {
                        case "K":
                            return CalculateFraction(roundedValue, oneThousand) + "K";
                        case "M":
                            return CalculateFraction(roundedValue, oneMillion) + "M";
                        case "B":
                            return CalculateFraction(roundedValue, oneBillion) + "B";
                        case "T":
                            return CalculateFraction(roundedValue, oneTrillion) + "T";
                    }
                }
                else if (value < -1000)
                {
                    // Values below -1000 are rounded to whole numbers and also matched against the
                    // negative bands. For example, -2500 becomes -2.5K.
                    roundedValue = Math.Round(roundedValue);
                    if ((roundedValue >= oneThousand && roundedValue < oneMillion) || (roundedValue <= -(oneThousand) && roundedValue > -oneMillion))
                    {
                        return CalculateFraction(roundedValue, oneThousand) + "K";
                    }
                    else if ((roundedValue >= oneMillion && roundedValue < oneBillion) || (roundedValue <= -(oneMillion) && roundedValue > -oneBillion))
                    {
                        return CalculateFraction(roundedValue, oneMillion) + "M";
                    }
                    else if ((roundedValue >= oneBillion && roundedValue < oneTrillion) || (roundedValue <= -(oneBillion) && roundedValue > -oneTrillion))
                    {
                        return CalculateFraction(roundedValue, oneBillion) + "B";
                    }
                    else if ((roundedValue >= oneTrillion) || (roundedValue <= -(oneTrillion)))
                    {
                        return CalculateFraction(roundedValue, oneTrillion) + "T";
                    }
                }
                else
                {
                    // Other values match only the positive bands. For example, 2500000 becomes
                    // 2.5M, and anything below 1000 is returned unscaled.
                    if (roundedValue >= oneThousand && roundedValue < oneMillion)
                    {
                        return CalculateFraction(roundedValue, oneThousand) + "K";
                    }
                    else if (roundedValue >= oneMillion && roundedValue < oneBillion)
                    {
                        return CalculateFraction(roundedValue, oneMillion) + "M";
                    }
                    else if (roundedValue >= oneBillion && roundedValue < oneTrillion)
                    {
                        return CalculateFraction(roundedValue, oneBillion) + "B";
                    }
                    else if (roundedValue >= oneTrillion)
                    {
                        return CalculateFraction(roundedValue, oneTrillion) + "T";
                    }
                }
            }

            // Reached when no band or format matched. The rounded value is printed in the current
            // culture.
            return roundedValue.ToString();
        }

        /// <summary>
        /// Calculates rounded fractional value
        /// </summary>
        /// <param name="number">Value for fractioning</param>
        /// <param name="divisor">Round off divisor</param>
        /// <returns>Resultant fractional value</returns>
        public static double CalculateFraction(double number, double divisor)
        {
            // Plain division with no rounding. For example, 2500 divided by 1000 gives 2.5.
            return number / divisor;
        }

        /// <summary>
        /// To get range for all levels
        /// </summary>
        /// <param name="report">Report object</param>
        /// <param name="tableView">Dataview as tableView</param>
        /// <param name="table">Datatable as table</param>
        /// <param name="compareColumn">compareColumn string</param>
        /// <returns>Range for all levels</returns>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Method uses only parameters, changing non-compliant. Hence suppressed")]
        private Dictionary<string, Dictionary<string, double>> GetLevelWiseRange(RelationalReport report, DataView tableView, DataTable table, string compareColumn)
        {
            // Builds, for each level, the measure total of every path of row values. The distinct
            // values of each row field become DataTable filter clauses, with single quotes doubled
            // so the expression parses.
            var cols = new Dictionary<double, Dictionary<string, string>>();
            var linearValues = new Dictionary<double, Dictionary<string, string>>();
            for (var rowIndex = 0; rowIndex < report.RowElements.Count; rowIndex++)
            {
                // Passing true to ToTable keeps distinct values only, so each value appears once
                // as a key.
                var levels = tableView.ToTable(true, report.RowElements[rowIndex].UniqueColumnName).AsEnumerable().ToList();
                var levelsDictionary = new Dictionary<string, string>();
                foreach (var row in levels)
                {
                    levelsDictionary.Add(
                        row[0].ToString(), "[" + report.RowElements[rowIndex].UniqueColumnName + "] ='"
                                           + row[0].ToString().Replace("'", "''") + "'");
                }

                cols.Add(rowIndex, levelsDictionary);
            }

            // Level 0 keeps its single-field clauses. Each deeper level joins every parent key
            // with every value of its own field.
            linearValues[0] = cols[0];

            for (var i = 1; i < report.RowElements.Count; i++)
            {
                var summValue = new Dictionary<string, string>();

                foreach (var parentLevel in cols[i - 1])
                {
                    foreach (var currentLevel in cols[i])
                    {
                        // For example, East and West combined with A and B give the keys East.A,
                        // East.B, West.A and West.B, whose clauses are joined with AND.
                        // Combinations are formed whether or not any rows exist for them.
                        summValue.Add(parentLevel.Key + "." + currentLevel.Key, parentLevel.Value + " AND " + currentLevel.Value);
                    }
                }

                linearValues.Add(i, summValue);
                // Replacing cols[i] with the combined entries makes the next level extend full
                // paths, for example East.A.X.
                cols[i] = linearValues[i];
            }

            var treemapRanges = new Dictionary<string, Dictionary<string, double>>();
            for (var i = 0; i < report.RowElements.Count; i++)
            {
                var summDictionary = new Dictionary<string, double>();
                foreach (var item in linearValues[i])
                {
                    // Compute returns DBNull when no row matches a path, and such paths are left
                    // out. The result holds one dictionary per level, under the keys Level0,
                    // Level1 and so on.
                    var summValues = table.Compute("Sum(" + compareColumn + ")", item.Value);
                    if (summValues != System.DBNull.Value)
                    {
                        summDictionary.Add(item.Key, Convert.ToDouble(summValues));
                    }
                }

                treemapRanges.Add("Level" + i, summDictionary);
            }

            return treemapRanges;
        }

        /// <summary>
        /// Represents custom colours in treemap
        /// </summary>
        /// <param name="report">report object</param>
        /// <param name="Minvalue">min value of colour range</param>
        /// <param name="num">thershold value</param>
        /// <param name="Maxvalue">max value of colour range</param>
        /// <returns>Treemap Min Value</returns>
        private double GetTreeMapCustomRange(RelationalReport report, double Minvalue, double num, double Maxvalue)
        {
            // Splits the range into three equal bands coloured MinColor, MidColor and MaxColor,
            // with legend labels formatted by the colour measure. Example: lower bound 10,
            // interval 10 and upper bound 41 give bands 10-20, 20-30 and 30-41.
            var schem = report.ColumnElements.Count > 1 ? report.ColumnElements[1] : report.ColumnElements[0];

            var min = Syncfusion.Dashboard.Base.Engine.FormattingEngine.GetFormattedText(Minvalue, schem);
            var mid = Syncfusion.Dashboard.Base.Engine.FormattingEngine.GetFormattedText(Minvalue + num, schem);
            var mid1 = Syncfusion.Dashboard.Base.Engine.FormattingEngine.GetFormattedText(
                Minvalue + (2 * num), schem);
            var mid2 = Syncfusion.Dashboard.Base.Engine.FormattingEngine.GetFormattedText(Maxvalue, schem);
            // Labels are formatted from the bounds as passed in. Only the band limits and the
            // returned value use the restored 0 for a lower bound of -1.
            Minvalue = Minvalue == -1 ? 0 : Minvalue;
            // A zero interval, which happens when minimum and maximum were equal, yields one
            // MinColor band running from the lower bound to itself.
            if (num == 0)
            {
                var treemapRange =
                    new TreeMapRangeColorMapping
                    {
                        From = Minvalue,
                        To = Minvalue + num,
                        Legendlabel = min,
                        Color = this.MinColor.ToString().Remove(1, 2)
                    };

                this.EjTreeMap.TreeMapRangeColorMappings.Add(treemapRange);
            }
            else
            {
                var treemapRange1 =
                    new TreeMapRangeColorMapping
                    {
                        From = Minvalue,
                        To = Minvalue + num,
                        Legendlabel = min + "-" + mid,
                        Color = this.MinColor.ToString().Remove(1, 2)
                    };
                var treemapRange2 =
                    new TreeMapRangeColorMapping
                    {
                        From = Minvalue + num,
                        To = Minvalue + (2 * num),
                        Legendlabel = mid + "-" + mid1,
                        Color = this.MidColor.ToString().Remove(1, 2)
                    };
                var treemapRange3 =
                    new TreeMapRangeColorMapping
                    {
                        From = Minvalue + (2 * num),
                        To = Maxvalue,
                        Legendlabel = mid1 + "-" + mid2,
                        Color = this.MaxColor.ToString().Remove(1, 2)
                    };

                this.EjTreeMap.TreeMapRangeColorMappings.Add(treemapRange1);
                this.EjTreeMap.TreeMapRangeColorMappings.Add(treemapRange2);
                this.EjTreeMap.TreeMapRangeColorMappings.Add(treemapRange3);
            }

            // GetTreeMap adopts the returned value as its minimum for the legend and label
            // colours.
            return Minvalue;
        }

        /// <summary>
        /// Get Display field name
        /// </summary>
        /// <param name="uniqueColumnName">string uniqueColumnName</param>
        /// <returns>uniqueColumnName</returns>
        private string GetDisplayFieldName(string uniqueColumnName)
        {
            // Picks the _DisplayValue variant only when the bound table has rows and contains that
            // column. Otherwise the unique name is returned unchanged.
            if (ItemSource != null && ItemSource.Rows.Count > 0)
            {
                if (!ItemSource.Columns.Contains(uniqueColumnName + "_DisplayValue"))
                {
                    return uniqueColumnName;
                }
                else
                {
                    return uniqueColumnName + "_DisplayValue";
                }
            }

            return uniqueColumnName;
        }

        /// <summary>
        /// Get Measure format string
        /// </summary>
        /// <param name="column">SchemaInfo as column</param>
        /// <returns>MapMeasureFormat object as mapMeasureFormat</returns>
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase", Justification = "Conversion of string in lower case is required for culture info")]
        private static object GetMeasureFormatString(SchemaInfo column)
        {
            // Writes back into the column's own format settings: an auto unit sets two decimal
            // places on the schema itself, not just on the returned object.
            column.FormatProperties.DecimalPoints = column.FormatProperties.Unit.ToString().ToLower(CultureInfo.InvariantCulture) == "auto" ? 2 : column.FormatProperties.DecimalPoints;
            // Enum-based settings are sent as lowercase names, and the separators, prefix and
            // suffix are passed through as stored.
            MapMeasureFormat mapMeasureFormat = new MapMeasureFormat()
            {
                Culture = column.FormatProperties.Culture,
                DecimalPoints = column.FormatProperties.DecimalPoints,
                MeasureFormat = column.Format.ToString().ToLower(CultureInfo.InvariantCulture),
                NegativeValueFormat = column.FormatProperties.NegativeValueFormat.ToString().ToLower(CultureInfo.InvariantCulture),
                DecimalSeparator = column.FormatProperties.DecimalSeparator,
                GroupSeparator = column.FormatProperties.GroupSeparator,
                Prefix = column.FormatProperties.Prefix,
                Suffix = column.FormatProperties.Suffix,
                AbbreviationType = column.FormatProperties.Unit.ToString().ToLower(CultureInfo.InvariantCulture)
            };

            return mapMeasureFormat;
        }
        #region HTML

        /// <summary>
        /// Gets the HTML string.
        /// </summary>
        /// <param name="bodyString">The body string.</param>
        /// <param name="jsFiles">The js files.</param>
        /// <param name="cssFiles">The CSS files.</param>
        /// <returns>Html string as sb</returns>
        private static StringBuilder GetHtmlString(string bodyString, IEnumerable<string> jsFiles, Dictionary<string, string> cssFiles)
        {
            // The builder gathers both the stylesheet links and the script tags, which all go into
            // the head after the fixed preamble.
            var cssStringBuilder = new StringBuilder();
            foreach (var cssEntry in cssFiles)
            {
                cssStringBuilder.Append("<link href=\"" + cssEntry.Value + cssEntry.Key + "\" rel=\"stylesheet\"></link>");
            }

            foreach (var jsFile in jsFiles)
            {
                cssStringBuilder.Append("<script src=\"scripts/" + jsFile + "\" type=\"text/javascript\"></script>");
            }

            // The preamble declares window.destroyAll, which tears down the page's widgets and
            // blanks the body.
            const string BeforeHeadHtml = "<!-- saved from url=(0014)about:internet -->\n<!DOCTYPE html>\n<html xmlns=\"http://www.w3.org/1999/xhtml\">\n<head>\n<meta charset=\"utf-8\" content=\"width=device-width, initial-scale=1.0\"><script>window.destroyAll = function(){try{ej.widget.destroyAll($('.e-js').off());}catch(e){} $(document.body).html('-'); CollectGarbage(); }; </script>";

            var sb = new StringBuilder();
            sb.Append(BeforeHeadHtml);
            sb.Append(cssStringBuilder);
            sb.Append("</head>\n");
            sb.Append(bodyString);
            sb.Append("</html>");
            return sb;
        }

        /// <summary>
        /// Represents the treemap DataBind
        /// </summary>
        /// <param name="dataSource">dataSource as DataTable</param>
        /// <param name="report">RelationalReport object</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void DataBind(DataTable dataSource, RelationalReport report)
        {
            // A null table skips binding and only refreshes from the data already held.
            if (dataSource == null)
            {
                this.Refresh();
                return;
            }

            try
            {
                // The invariant locale keeps the table's string comparisons and sorting
                // independent of the user's culture.
                dataSource.Locale = CultureInfo.InvariantCulture;
                // The report keeps the table as received. The null-and-blank replacement that
                // follows edits the same table in place.
                report.ActiveControlTable = dataSource;
                if (report.RowElements.Count > 0)
                {
                    dataSource = GetNullandEmptyCustomizedData(dataSource, report.RowElements);
                }

                if (report.RowElements.Any(i => i.IsCustomDateApplied))
                {
                    dataSource = RelationalEngine.AdvancedCustomDateFormatValues(dataSource, report.RowElements);
                }

                // Any earlier top-N table is cleared before the new data is considered.
                report.TopNRecordsTable = null;
                // The prompt concerns only a newly added row field that brings more than 100 rows,
                // and only when the user has not already chosen to keep all data.
                if (dataSource.Rows.Count > ThresholdValue && !this.IgnoreDataWaitAge && this._currentSchemaInfo != null)
                {
                    if (report.RowElements.Any(i => i.UniqueColumnName == this._currentSchemaInfo.UniqueColumnName))
                    {
                        var columnWithHighData = string.Empty;
                        var mainWindow = _mainWindow ?? Application.Current.MainWindow as MainWindow;
                        var message = ResourceWrapper.DashboardControlsAlertMessageEjMapDataHighText + Environment.NewLine + ResourceWrapper.DashboardControlsAlertMessageClickYesToFilter + Environment.NewLine + ResourceWrapper.DashboardControlsAlertMessageClickNoToContinue;

                        // The first row field's caption identifies a settled decision, so the same
                        // caption does not prompt twice.
                        columnWithHighData = report.RowElements.Count > 0 ? report.RowElements[0].Caption : "";

                        if (this._columnWithHighData != columnWithHighData)
                        {
                            if (!this.IgnoreAlert)
                            {
                                // IgnoreAlert is raised before the dialog and stays raised, so the
                                // next bind that reaches this point takes the silent branch below.
                                this.IgnoreAlert = true;
                                var dialogeResult = AlertBox.Show(message, MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.None, MessageBoxOptions.None);
                                // No keeps all rows and remembers the caption. Cancel removes the
                                // new field and notifies the designer again without binding. Yes,
                                // or any other answer, opens the filter dialog.
                                if (dialogeResult == MessageBoxResult.No)
                                {
                                    this.IgnoreDataWaitAge = true;
                                    this._columnWithHighData = columnWithHighData;
                                }
                                else if (dialogeResult == MessageBoxResult.Cancel)
                                {
                                    report.RowElements.Remove(this._currentSchemaInfo);
                                    mainWindow.DashboardDesigner.NotifyActiveColumnChanged(this.DataEngine, this.CurrentDashboardReport, null);
                                    return;
                                }
                                else
                                {
                                    // The filter dialog is prefilled from the new field and the
                                    // table the report received, with "=" as the starting
                                    // condition.
                                    var filterBox = new FilterBox();
                                    filterBox.ViewModel.SchemaNode = this._currentSchemaInfo;
                                    filterBox.ViewModel.Table = report.ActiveControlTable;
                                    filterBox.ViewModel.DataEngine = this.DataEngine;
                                    filterBox.ViewModel.IsTopFilter = this._currentSchemaInfo.IsTop;
                                    filterBox.ViewModel.IsInclude = this._currentSchemaInfo.IsFilter ? this._currentSchemaInfo.IsInclude : filterBox.ViewModel.IsInclude;
                                    filterBox.ViewModel.HasCondition = this._currentSchemaInfo.HasCondition;
                                    filterBox.ViewModel.SelectedCondition = "=";
                                    try
                                    {
                                        //Assign all measures to Select Measure for Top n or Condition combo box
                                        RelationalConnectionProperties properties = DataSourceWizardViewModel.RdbDictionary[DataEngine.DataSourceName];
                                        if (properties != null)
                                        {
                                            var measures = new ObservableCollection<DashboardApplication.ViewModel.Measures>();
                                            foreach (var info in properties.SchemaDetails)
                                            {
                                                // For SSAS sources the candidate measures are the
                                                // children of selected folder nodes; for other
                                                // sources any selected schema element qualifies. An
                                                // item is skipped when an existing measure's unique
                                                // name contains the element's name.
                                                if (DataEngine.ConnectionType == Syncfusion.Dashboard.Base.Data.ConnectionProviderType.SSAS)
                                                {
                                                    foreach (var element in info.SchemaInfoCollection.Where(i => i.TreeNodeType == NodeType.Folder))
                                                    {
                                                        foreach (var item in element.SchemaInfoCollection)
                                                        {
                                                            if (!filterBox.ViewModel.Measures.Any(i => i.UniqueColumnName.Contains(element.UniqueColumnName)) && element.IsSelected)
                                                            {
                                                                measures.Add(new DashboardApplication.ViewModel.Measures { AliasName = item.Caption, UniqueColumnName = item.UniqueColumnName });
                                                                filterBox.ViewModel.SummaryDictionary.Add(item.UniqueColumnName, item.ColumnType);
                                                            }
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    foreach (var element in info.SchemaInfoCollection)
                                                    {
                                                        if (!filterBox.ViewModel.Measures.Any(i => i.UniqueColumnName.Contains(element.UniqueColumnName)) && element.IsSelected)
                                                        {
                                                            measures.Add(new DashboardApplication.ViewModel.Measures { AliasName = element.Caption, UniqueColumnName = element.UniqueColumnName, IsAggregationExpression = element.IsExpression && element.IsAggregation });
                                                            filterBox.ViewModel.SummaryDictionary.Add(element.UniqueColumnName, element.ColumnType);
                                                        }
                                                    }
                                                }

                                                // The list is replaced after each schema detail, so
                                                // the containment test for later details sees the
                                                // measures gathered earlier.
                                                filterBox.ViewModel.Measures = measures;
                                            }

                                            //Assign Correct Summary options as per selected measure
                                            if (properties.SchemaDetails[0].SchemaInfoCollection.Count > 0 &&
                                                report.ColumnElements.Count == 0)
                                            {
                                                // Only when the report has no measures do the
                                                // summary choices follow the first schema item.
                                                // Dimensions count, aggregation expressions use
                                                // aggregation text, and other measures sum. For
                                                // dimensions and other measures, choices already set
                                                // to something other than None are kept.
                                                if (properties.SchemaDetails[0].SchemaInfoCollection[0].ColumnType == FieldType.Dimension || properties.SchemaDetails[0].SchemaInfoCollection[0].ColumnType == FieldType.CalculatedDimension)
                                                {
                                                    filterBox.ViewModel.Summaries = filterBox.ViewModel.DimensionSummary;

                                                    if (filterBox.ViewModel.SelectedSummaryForTop == SummaryType.None)
                                                    {
                                                        filterBox.ViewModel.SelectedSummaryForTop = SummaryType.Count;
                                                    }

                                                    if (filterBox.ViewModel.SelectedSummaryForCondition == SummaryType.None)
                                                    {
                                                        filterBox.ViewModel.SelectedSummaryForCondition = SummaryType.Count;
                                                    }
                                                }
                                                else if (properties.SchemaDetails[0].SchemaInfoCollection[0].IsExpression && properties.SchemaDetails[0].SchemaInfoCollection[0].IsAggregation)
                                                {
                                                    filterBox.ViewModel.Summaries = filterBox.ViewModel.AggregationExpressionSummary;
                                                    filterBox.ViewModel.SelectedSummaryForTop = SummaryType.AggregationText;
                                                    filterBox.ViewModel.SelectedSummaryForCondition = SummaryType.AggregationText;
                                                }
                                                else
                                                {
                                                    filterBox.ViewModel.Summaries = filterBox.ViewModel.MeasureSummary;

                                                    if (filterBox.ViewModel.SelectedSummaryForTop == SummaryType.None)
                                                    {
                                                        filterBox.ViewModel.SelectedSummaryForTop = SummaryType.Sum;
                                                    }

                                                    if (filterBox.ViewModel.SelectedSummaryForCondition == SummaryType.None)
                                                    {
                                                        filterBox.ViewModel.SelectedSummaryForCondition = SummaryType.Sum;
                                                    }
                                                }
                                            }
                                        }

                                        // An existing top-N setting is reloaded. Otherwise the
                                        // report's first measure is preselected, falling back to
                                        // the first candidate.
                                        if (this._currentSchemaInfo.IsTop)
                                        {
                                            filterBox.ViewModel.Mode = this._currentSchemaInfo.SortingOrder;
                                            filterBox.ViewModel.TopCount = this._currentSchemaInfo.TopCount;
                                            // Stored top-N measure names may carry a "Top_"
                                            // prefix, whose four characters are skipped.
                                            string measureName = this._currentSchemaInfo.TopMeasureName.Contains("Top_")
                                                ? this._currentSchemaInfo.TopMeasureName.Substring(4)
                                                : this._currentSchemaInfo.TopMeasureName;
                                            filterBox.ViewModel.SelectedMeasureForTop =
                                                filterBox.ViewModel.Measures.FirstOrDefault(i => i.UniqueColumnName == measureName);
                                            filterBox.ViewModel.SelectedSummaryForTop = this._currentSchemaInfo.TopNSummaryType;
                                            filterBox.ViewModel.ShowOthersGroup = this._currentSchemaInfo.ShowOtherGroup;
                                        }
                                        else if (report.ColumnElements.Count > 0)
                                        {
                                            // Matches each candidate's alias against the string
                                            // form of the report's first measure element.
                                            var selectedMeasure =
                                                   filterBox.ViewModel.Measures.FirstOrDefault(
                                                       head =>
                                                           head.AliasName
                                                           == Convert.ToString(report.ColumnElements.FirstOrDefault(i => i.ColumnType == FieldType.Measure), CultureInfo.InvariantCulture));

                                            filterBox.ViewModel.SelectedMeasureForTop = selectedMeasure ?? filterBox.ViewModel.Measures[0];
                                            filterBox.ViewModel.SelectedSummaryForTop = report.ColumnElements.FirstOrDefault(i => i.ColumnType == FieldType.Measure).SummaryType;
                                        }

                                        if (this._currentSchemaInfo.HasCondition)
                                        {
                                            // Condition measure names may carry a "Condition_"
                                            // prefix. Ten characters are skipped.
                                            string measureName = this._currentSchemaInfo.ConditionMeasureName.Contains("Condition_") ? this._currentSchemaInfo.ConditionMeasureName.Substring(10) : this._currentSchemaInfo.ConditionMeasureName;
                                            filterBox.ViewModel.SelectedMeasureForCondition = filterBox.ViewModel.Measures.FirstOrDefault(
                                                i => i.UniqueColumnName == measureName);
                                            filterBox.ViewModel.SelectedSummaryForCondition = this._currentSchemaInfo.ConditionSummaryType;
                                            filterBox.ViewModel.SelectedCondition =
                                                mainWindow.ViewModel.GetMeasureConditionString(this._currentSchemaInfo.MeasureConditions);
                                            // The condition value shows the first stored value,
                                            // which the second replaces when two are stored.
                                            filterBox.ViewModel.SelectedValue =
                                                this._currentSchemaInfo.Values[0].ToString(CultureInfo.InvariantCulture);
                                            if (this._currentSchemaInfo.Values.Count > 1)
                                            {
                                                filterBox.ViewModel.SelectedValue =
                                                this._currentSchemaInfo.Values[1].ToString(CultureInfo.InvariantCulture);
                                            }
                                        }
                                        else if (report.ColumnElements.Count > 0)
                                        {
                                            var selectedMeasure =
                                                   filterBox.ViewModel.Measures.FirstOrDefault(
                                                       head =>
                                                           head.UniqueColumnName
                                                           == Convert.ToString(report.ColumnElements.FirstOrDefault(i => i.ColumnType == FieldType.Measure), CultureInfo.InvariantCulture));
                                            filterBox.ViewModel.SelectedMeasureForCondition = selectedMeasure ?? filterBox.ViewModel.Measures[0];
                                        }

                                        if (this.DataEngine != null)
                                        {
                                            // With a data engine the filter list count is
                                            // effectively unbounded.
                                            filterBox.ViewModel.MaxCount = Int32.MaxValue;
                                        }

                                        // Runs when the dialog finishes. If a filter was created,
                                        // the dialog's choices are copied into the current field
                                        // and it joins the report's top-N filters. Otherwise the
                                        // large-data caption is cleared and the designer is
                                        // notified with the field.
                                        filterBox.ViewModel.FilterExecuted += (obj, args) =>
                                        {
                                            var viewModel = obj as FilterBoxViewModel;
                                            if (args.IsCreated)
                                            {
                                                if (viewModel != null)
                                                {
                                                    this._currentSchemaInfo.NullValue = viewModel.NullValueFormat;
                                                    this._currentSchemaInfo.CustomText = viewModel.CustomText;
                                                    this._currentSchemaInfo.FilterInfo = viewModel.IsCheckAll == true ? null : viewModel.FilterInfo;
                                                    // Filter values replace any the field already
                                                    // holds. Null items are stored as empty strings.
                                                    this._currentSchemaInfo.FilterValues.Clear();
                                                    this._currentSchemaInfo.FilterValues.AddRange(viewModel.IsExactDateSchema || viewModel.IsCheckAll == true ? new List<string>() : viewModel.SelectedItemsToFilter.Select(i => (i == null ? "" : i)).ToList());
                                                    this._currentSchemaInfo.IsTop = viewModel.IsTopFilter;
                                                    this._currentSchemaInfo.IsFilter = true;
                                                    this._currentSchemaInfo.SortingOrder = viewModel.Mode;
                                                    this._currentSchemaInfo.TopCount = viewModel.TopCount;
                                                    this._currentSchemaInfo.TopMeasureName = viewModel.SelectedMeasureForTop.UniqueColumnName;
                                                    this._currentSchemaInfo.TopNSummaryType = viewModel.SelectedSummaryForTop;
                                                    this._currentSchemaInfo.DisplaySeries = DisplayFormat.Measure;
                                                    this._currentSchemaInfo.IsInclude = viewModel.IsInclude;
                                                    this._currentSchemaInfo.HasCondition = viewModel.HasCondition;
                                                    this._currentSchemaInfo.ConditionMeasureName = viewModel.SelectedMeasureForCondition.UniqueColumnName;
                                                    this._currentSchemaInfo.ConditionSummaryType = viewModel.SelectedSummaryForCondition;
                                                    this._currentSchemaInfo.MeasureConditions = mainWindow.ViewModel.GetMeasureCondition(viewModel.SelectedCondition);
                                                    // Two values are always stored, both parsed with the
                                                    // invariant culture. For example, "5" and "10" give
                                                    // 5.0 and 10.0, and a single-value condition still
                                                    // stores the second value.
                                                    this._currentSchemaInfo.Values.Clear();
                                                    this._currentSchemaInfo.Values.Add(Convert.ToDouble(viewModel.SelectedValue, CultureInfo.InvariantCulture));
                                                    this._currentSchemaInfo.Values.Add(Convert.ToDouble(viewModel.SecondValue, CultureInfo.InvariantCulture));
                                                }

                                                // Removing first and then adding keeps a single
                                                // entry per unique column name, now placed at the
                                                // end of the list.
                                                if (report.TopNFilterElements.Any(i => i.UniqueColumnName == this._currentSchemaInfo.UniqueColumnName))
                                                {
                                                    report.TopNFilterElements.Remove(
                                                        report.TopNFilterElements.First(
                                                            i =>
                                                            i.UniqueColumnName
                                                            == this._currentSchemaInfo.UniqueColumnName));
                                                    report.TopNFilterElements.Add(this._currentSchemaInfo);
                                                }
                                                else
                                                {
                                                    report.TopNFilterElements.Add(this._currentSchemaInfo);
                                                }

                                                if (mainWindow.DashboardDesigner != null)
                                                {
                                                    // Passing null as the changed field tells the
                                                    // designer to re-run the report with the new filter
                                                    // in place.
                                                    mainWindow.DashboardDesigner.NotifyActiveColumnChanged(this.DataEngine, this.CurrentDashboardReport, null);
                                                }
                                            }
                                            else
                                            {
                                                this._columnWithHighData = string.Empty;
                                                if (mainWindow.DashboardDesigner != null)
                                                {
                                                    // Here the field itself is passed to the designer in
                                                    // place of null.
                                                    mainWindow.DashboardDesigner.NotifyActiveColumnChanged(this.DataEngine, this.CurrentDashboardReport, this._currentSchemaInfo);
                                                }
                                            }

                                            if (viewModel != null)
                                            {
                                                // The dialog's button is disabled after either
                                                // outcome.
                                                viewModel.EnableButton = false;
                                            }
                                        };
                                        // ShowDialog blocks until the dialog closes. Binding then
                                        // stops here without a refresh.
                                        filterBox.ShowDialog();
                                        return;
                                    }
                                    catch (Exception exception)
                                    {
                                        // A failure while preparing the dialog is logged and
                                        // shown. The full data set is then bound as though no
                                        // prompt had been raised.
                                        ExceptionLog.WriteExceptionLog(exception, null, "DataBind");
                                        AlertBox.Show(exception, MessageBoxImage.Error);
                                    }
                                }
                            }
                            else
                            {
                                // Silent path: all rows are kept, the caption is remembered, and
                                // IgnoreAlert is cleared for the next prompt.
                                this.IgnoreDataWaitAge = true;
                                this._columnWithHighData = columnWithHighData;
                                this.IgnoreAlert = false;
                            }
                        }
                    }
                }

                // With neither measures nor row fields the widget binds an empty table. Otherwise
                // it binds the prepared data.
                if (report.ColumnElements.Count == 0 && report.RowElements.Count == 0)
                {
                    try
                    {
                        this.ItemSource = new DataTable();
                    }
                    catch (Exception ele)
                    {
                        ExceptionLog.WriteExceptionLog(ele, null, "DataBind");
                    }
                }
                else
                {
                    this.ItemSource = dataSource;
                }
            }
            catch (Exception exp)
            {
                // Any other failure is logged and reported with a generic treemap message, and the
                // refresh still runs.
                ExceptionLog.WriteExceptionLog(exp, null, "DataBind");
                AlertBox.Show(ResourceWrapper.DashboardEjTreeMapErrorMessage, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None, MessageBoxOptions.None);
            }

            this.Refresh();
        }

        /// <summary>
        /// Gets the null and empty customized data.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <param name="columnInfo">The column info.</param>
        /// <returns>return the null or empty customized table data</returns>
        internal static DataTable GetNullandEmptyCustomizedData(DataTable table, List<SchemaInfo> columnInfo)
        {
            // Only dimension and calculated-dimension fields that are not DateTime are changed.
            // Measures and date fields keep their nulls and empty values.
            foreach (var columnName in columnInfo)
            {
                if (columnName.ColumnType == FieldType.Dimension || columnName.ColumnType == FieldType.CalculatedDimension)
                {
                    if (columnName.DataType != "DateTime")
                    {
                        // Rows are collected with ToList before being edited. For example, City
                        // values null, empty and Paris become (Null), (Blanks) and Paris.
                        table.AsEnumerable().Where(i => i[columnName.UniqueColumnName] is DBNull || string.IsNullOrEmpty(i[columnName.UniqueColumnName].ToString())).ToList().ForEach(row => row[columnName.UniqueColumnName] = row[columnName.UniqueColumnName] is DBNull ? "(Null)" : string.IsNullOrEmpty(row[columnName.UniqueColumnName].ToString()) ? "(Blanks)" : row[columnName.UniqueColumnName]);
                    }
                }
            }

            return table;
        }

        /// <summary>
        /// Gets the aggregation.
        /// </summary>
        /// <param name="summaryType">the summary value</param>
        /// <returns>aggregate string</returns>
        private string GetAggregationText(SummaryType summaryType)
        {
            // SSAS connections get no prefix. Other connections map the summary type to a short
            // caption prefix, for example "Avg. " for Average, and unlisted types give none.
            if (this.DataEngine.ConnectionType != Syncfusion.Dashboard.Base.Data.ConnectionProviderType.SSAS)
            {
                switch (summaryType)
                {
                    case SummaryType.Sum:
                        return "Sum of ";

                    case SummaryType.MeasureStandardDeviation:
                        return "Std.dev. of ";

                    case SummaryType.Count:
                        return "Count of ";

                    case SummaryType.Average:
                        return "Avg. ";

                    case SummaryType.Maximum:
                        return "Max. ";

                    case SummaryType.Minimum:
                        return "Min. ";

                    case SummaryType.MeasureVariation:
                        return "Variation of ";

                    case SummaryType.DistinctCount:
                        return "Distinct Count of ";

                    case SummaryType.WeightedAverage:
                        return "Wgt.Avg. ";

                    default:
                        return string.Empty;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Dispose method.
        /// </summary>
        public sealed override void Dispose()
        {
            // Runs the disposing path and then suppresses finalization, following the standard
            // dispose pattern.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose the resources of Treemap
        /// </summary>
        /// <param name="disposing">True indicates that the object is being disposed; false if it is being finalized.</param>
        private void Dispose(bool disposing)
        {
            // Work happens only on the disposing path: the bound table is released, the shared
            // main-window reference is read again, the base control is disposed, and the size
            // handler is detached.
            if (disposing)
            {
                // dispose-only, i.e. non-finalizable logic
                if (this.ItemSource != null)
                {
                    this.ItemSource.Dispose();
                    this.ItemSource = null;
                }

                // The main window reference is static and shared, so it is re-read rather than cleared.
                _mainWindow = Application.Current != null ? Application.Current.MainWindow as MainWindow : null;
                base.Dispose();
                this.SizeChanged -= this.DashboardEjTreeMap_SizeChanged;
            }
        }

        /// <summary>
        /// Send the Syncfusion JavaScript
        /// </summary>
        /// <param name="property">property as string</param>
        /// <param name="value">value of instance</param>
        internal void ToggleResponsiveness(string property, object value)
        {
            // The value is spliced into the script text unquoted, so callers pass JavaScript
            // literals such as true or false. For example, property ShowLegend with value "true"
            // runs PropertyInjector('ShowLegend',true);. Nothing is sent before the browser
            // exists.
            if (this.WebBrowser != null)
            {
                this.WebBrowser.ExecuteScriptAsync(@"PropertyInjector('" + property.ToString() + @"'," + value + ");");
            }
        }
        #endregion
        #endregion
    }
}
