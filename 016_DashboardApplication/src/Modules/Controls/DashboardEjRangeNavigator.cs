/*
 * Shows a date range navigator widget in an embedded browser page and turns the range the user
 * picks into a dashboard filter. When the data engine reports new columns,
 * DataEngineActiveColumnsChanged checks that the report belongs to this widget, and DataBind
 * stores the non-null rows in FinalDataTable before calling Refresh. GenerateControlString writes
 * an HTML file whose body comes from GetRangeNavigator. That method converts the date column of a
 * copy of FinalDataTable into real DateTime values according to the row schema's DateTimeFormat,
 * chooses the interval type and serializes a properties model to JSON for the page script.
 * Selections made in the page come back as console messages that OnConsoleMessageChanged turns
 * into SelectedValues and SelectedFilterInfo, and the next render writes these back into the
 * selected range. Yearcount, QuarterYearCount, MonthYearCount and _isResponsive are set during
 * binding and rendering, then passed to the page's EnableResponsiveness call.
 */
namespace DashboardApplication.Modules.Controls
{
    #region Namespaces
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Web.Script.Serialization;
    using System.Windows;
    using System.Windows.Data;
    using CefSharp;
    using CustomControls;
    using DesignLayout;
    using Syncfusion.Dashboard.Base;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Base.Filter;
    using Syncfusion.Dashboard.Base.Report;
    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.Dashboard.JavaScript.DataVisualization;
    using Syncfusion.Dashboard.JavaScript.DataVisualization.Models;
    using Syncfusion.Dashboard.JavaScript.Shared.Serializer;
    using Syncfusion.ThriftHive.Base;
    #endregion

    /// <summary>
    /// Represents the EJ RangeNavigator
    /// </summary>
    public class DashboardEjRangeNavigator : DashboardDataControl
    {
        #region Private Members

        // flag to check if the control is rendered or not
        private bool isRendered;

        // Color array to define color scheme for the control
        internal string[] ColorPalettes;

        // to define whether to apply responsiveness or not
        private bool _isResponsive;

        // Define Default Selected Region Color
        private const string SelectedRegionColor = "#d6d6d6";

        // Define Default UnSelected Region Color
        private const string UnSelectedRegionColor = "#ededed";

        // Define Default UnSelected Region Stroke
        private const string UnSelectedRegionStroke = "#cccccc";

        // Define Default Thumb Color
        private const string ThumbColor = "#A1CE36";

        // Define Default Thumb Stroke
        private const string ThumbStroke = "#000000";

        //Define Default Border Width
        private const double BorderLineWidth = 1;

        /// <summary>
        /// Html markup placed before the head contents of the page.
        /// </summary>
        private const string BeforeHeadHtml = @"<!-- saved from url=(0014)about:internet -->
<!DOCTYPE html>
<html xmlns=""http://www.w3.org/1999/xhtml"" style='width:100%; height:100%;'>
<head>
<script>window.destroyAll = function(){try{ej.widget.destroyAll($('.e-js').off());}catch(e){} $(document.body).html('-'); CollectGarbage(); }; </script>";

        /// <summary>
        /// Number of years shown by the navigator, used for responsiveness.
        /// </summary>
        internal int Yearcount = 3;

        /// <summary>
        /// These defaults are Yearcount's 3 times 4 and times 12. GetCompleteDateInformation keeps
        /// that ratio for year-string data, while Responsive overwrites MonthYearCount with a real
        /// month span and leaves QuarterYearCount unchanged. All three reach EnableResponsiveness
        /// in this order.
        /// </summary>
        internal int QuarterYearCount = 12;
        internal int MonthYearCount = 36;

        /// <summary>
        /// Holds the filtered table from the last bind. GetRangeNavigator only works on a copy of
        /// it, so the column added and removed during rendering never reaches this table. Dispose
        /// disposes it and sets it to null.
        /// </summary>
        internal DataTable FinalDataTable = new DataTable();

        /// <summary>
        /// Unique column name of the first row element, set only when DataBind reaches its binding
        /// step. Every series uses it as XName, so it must match the date column's name after
        /// GetRangeNavigator strips the temporary suffix.
        /// </summary>
        private string xBindingPath = string.Empty;
       #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the DashboardEjRangeNavigator class.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1306:SetLocaleForDataTypes")]
        public DashboardEjRangeNavigator()
        {
            // The size handler keeps the browser matched to its container, and the load handler
            // triggers the first render once the browser is known.
            this.Loaded += DashboardEjRangeNavigator_Loaded;
            this.SizeChanged += DashboardEjRangeNavigator_SizeChanged;
            // Empty Height and Width make GetRangeNavigator skip SizeSettings until the page
            // reports its own size through a RangeNavigatorPropertiesChanged message.
            Height = "";
            Width = "";
            IsLableVisible = true;
            IsToolTipVisible = true;
            IsInControlDesign = false;
            ControlType = ControlTypeConstants.EjRangeNavigator;
            // Series i takes colour i modulo 10, so an eleventh value column reuses the first
            // colour.
            ColorPalettes = new[] { "#77A7FB", "#E57368", "#FBCB43", "#34B67A", "#F1AB68", "#6CC2D9", "#195962", "#E18878","#1AA27D","#BFAAC7"};
            // Starts as an empty table so that EjRangeNavigatorBindData has something to copy
            // before any data arrives.
            RangeNavigatorData = new DataTable();
            // The widget acts as a master filter by default, and GetRangeNavigator wires the
            // onrangechanged callback only while this is true.
            IsMasterFilter = true;
        }

        /// <summary>
        /// For handled Size Changed event.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event args.</param>
        private void DashboardEjRangeNavigator_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Size comes from the enclosing DashboardControlsContainer minus its header. For
            // example, a 400-high container with a 30-high header gives 370. Without such a
            // parent, the earlier values are kept.
            var container = ResizingAdorner.FindParent<DashboardControlsContainer>(this);
            if (container != null)
            {
                ControlHeight = container.Height - container.HeaderHeight;
                ControlWidth = container.Width;
            }

            // The browser is resized only once it exists. Its width and height are then set from
            // the values computed above.
            if (WebBrowser != null)
            {
                WebBrowser.Height = ControlHeight;
                WebBrowser.Width = ControlWidth;
            }
        }

       
        /// <summary>
        /// Handles the Loaded event of the DashboardEjRangeNavigator control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void DashboardEjRangeNavigator_Loaded(object sender, RoutedEventArgs e)
        {
            // The browser is enabled only in control design mode, so it takes no input otherwise.
            // Refresh runs only while the browser is not yet initialized, which avoids a second
            // render when an already initialized browser is loaded again.
            if (WebBrowser != null)
            {
                WebBrowser.IsEnabled = IsInControlDesign;
                if (!WebBrowser.IsBrowserInitialized)
                {
                    Refresh();
                }
            }
        }

        #endregion Constructor

        #region Public Members

        /// <summary>
        /// Gets or sets the width of the control.
        /// </summary>
        public double ControlWidth { get; set; }

        /// <summary>
        /// Gets or sets the height of the control.
        /// </summary>
        public double ControlHeight { get; set; }

        /// <summary>
        /// Gets or sets the height of the browser.
        /// </summary>
        public string BrowserHeight { get; set; }

        /// <summary>
        /// Gets or sets the width of the browser.
        /// </summary>
        public string BrowserWidth { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the control is rendered.
        /// </summary>
        public bool IsRendered
        {
            get
            {
                return isRendered;
            }

            // Every assignment raises PropertyChanged, even when the value does not change.
            set
            {
                isRendered = value;
                OnPropertyChanged("IsRendered");
            }
        }

        /// <summary>
        /// Gets or sets the series type
        /// </summary>
        public SeriesType SeriesType
        {
            // Backed by a dependency property whose change callback records undo, marks the widget
            // dirty, notifies the designer and refreshes.
            get { return (SeriesType)GetValue(SeriesTypeProperty); }
            set { SetValue(SeriesTypeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the range navigator interval type.
        /// </summary>
        public NavigatorIntervalType NavigatorIntervalType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the selected regions are highlighted in all datasource
        /// </summary>
        public bool IsCrossDataSourceFilter
        {
            // Backed by a dependency property whose default is true. A change only marks the
            // widget dirty; it does not re-render.
            get { return (bool)GetValue(IsCrossDataSourceFilterProperty); }
            set { SetValue(IsCrossDataSourceFilterProperty, value); }
        }

        /// <summary>
        /// gets or sets the ToolTip visible
        /// </summary>
        internal bool IsToolTipVisible { get; set; }

        /// <summary>
        /// gets or sets the Lable visible
        /// </summary>
        internal bool IsLableVisible { get; set; }

        /// <summary>
        /// gets or sets the Height visible
        /// </summary>
        protected string Height { get; set; }

        /// <summary>
        /// gets or sets the Width visible
        /// </summary>
        protected string Width { get; set; }

        /// <summary>
        /// Gets or sets the data to bind to the range navigator
        /// </summary>
        private HiveResultSet FinalData { get; set; }

        /// <summary>
        /// Gets or sets the data table which needs to be sent to EJ RangeNavigator for Binding
        /// </summary>
        internal DataTable RangeNavigatorData { get; set; }

        #endregion

        #region Events

        #region Datasource settings
        /// <summary>
        /// This invokes when the Data Engine is active or deactive.
        /// </summary>
        /// <param name="sender">Specifies sender for event.</param>
        /// <param name="args">Specifies eventar arguments.</param>
        public override void DataEngineActiveColumnsChanged(object sender, EngineChangedEventArgs args)
        {
            // The sender is used as a DashboardReport throughout. The as-cast gives null for any
            // other sender.
            var dashboardReport = sender as DashboardReport;
            List<string> sourcenames = new List<string>();
            if (DataEngine != null)
            {
                // Item1 of the returned tuple is the list of blended data source names. It is only
                // fetched when a data engine exists; otherwise the list stays empty and the
                // source-name test below cannot reject anything.
                sourcenames = DataConnection.ViewModel.DataDesignViewModel.GetBlendingDataSourcesAndSchemas(dashboardReport.ActiveReport).Item1;
            }

            // Rejects notifications meant for another widget. That happens when this widget has no
            // Tag, when blended sources exist but do not include the active report's source, or
            // when the active report's name differs from the Tag. When args is null this check is
            // skipped entirely.
            if (args != null && dashboardReport.ActiveReport != null && (Tag == null || (sourcenames.Count > 0 && !sourcenames.Contains(dashboardReport.ActiveReport.DataSourceName)) || (Tag != null && dashboardReport.ActiveReport.ReportName != Tag.ToString())))
            {
                return;
            }

            // Base handling runs only after the report is confirmed to belong to this widget.
            base.DataEngineActiveColumnsChanged(sender, args);
            // For OData connections that have row elements, the column order is adjusted before
            // binding. GetRangeNavigator reads the date column at index ColumnElements.Count,
            // which is the last position when there is a single row element.
            if (DataEngine.ConnectionType == ConnectionProviderType.Odata && dashboardReport.ActiveReport.RowElements != null && dashboardReport.ActiveReport.RowElements.Count > 0)
            {
                var data = args.ItemsSource as DataTable;
                // True when the last column is already typed DateTime. In that case no reordering
                // is needed.
                var dateData = data.Columns[data.Columns.Count - 1].DataType.Name.ToString().Equals("DateTime");
                try
                {
                    var columnNames = data.Columns.Cast<DataColumn>().Select(dc => dc.ColumnName).ToArray();
                    if (data.Columns.Count > 1 && !dateData)
                    {
                        // Moves the first column to the end. For example, columns [Date, Sales]
                        // become [Sales, Date].
                        data.Columns[columnNames[0]].SetOrdinal(data.Columns.Count - 1);
                    }
                }
                catch (DuplicateNameException ex)
                {
                    // Each of these failures is shown to the user and logged, and processing
                    // continues with the table as it stands.
                    AlertBox.Show(ex.Message);
                    ExceptionLog.WriteExceptionLog(ex, null, "DataEngineActiveColumnsChanged", @"D:\Work\Release_4.1\Source\Dashboard\dashboard-designer\src\DashboardControls\DashboardEjRangeNavigator.cs", 197);
                }
                catch (ArgumentNullException ex1)
                {
                    AlertBox.Show(ex1.Message);
                    ExceptionLog.WriteExceptionLog(ex1, null, "DataEngineActiveColumnsChanged", @"D:\Work\Release_4.1\Source\Dashboard\dashboard-designer\src\DashboardControls\DashboardEjRangeNavigator.cs", 202);
                }
                catch (InvalidCastException ex2)
                {
                    AlertBox.Show(ex2.Message);
                    ExceptionLog.WriteExceptionLog(ex2, null, "DataEngineActiveColumnsChanged", @"D:\Work\Release_4.1\Source\Dashboard\dashboard-designer\src\DashboardControls\DashboardEjRangeNavigator.cs", 207);
                }
            }

            if (args != null && dashboardReport.ActiveReport != null && DataEngine != null)
            {
                // Cleared before binding. GetRangeNavigator sets it again when the report's active
                // control table is empty.
                ShowWidgetInfo = false;
                var report = dashboardReport.Reports[Convert.ToString(Tag, CultureInfo.InvariantCulture)];
                if (report != null)
                {
                    // The widget counts as configured when the report has at least one column, row
                    // or calculation element.
                    IsControlConfigured = report.ColumnElements.Count > 0 || report.RowElements.Count > 0 || report.Calculations.Count > 0;
                }

                // KPI columns are switched to Number on the report object itself, so the change
                // lasts beyond this call.
                foreach (var col in report.ColumnElements)
                {
                    if (col.ColumnType == FieldType.KPI)
                    {
                        col.ColumnType = FieldType.Number;
                    }
                }

                // Exactly one row element and at least one value column takes the full
                // date-binding path. The row element's DataType is "object" only while DataBind
                // runs and is then set to "DateTime", whatever it was before. DataBind catches its
                // own exceptions, so this reset normally runs.
                if (report.RowElements.Count == 1 && report.ColumnElements.Count >= 1)
                {
                    report.RowElements[0].DataType = "object";

                    DataBind(args.ItemsSource, DataEngine, dashboardReport);

                    report.RowElements[0].DataType = "DateTime";
                }
                else
                {
                    // Any other shape, such as two row elements or no value columns, skips date
                    // conversion. The interval resets to Years, the raw table is stored and any
                    // selection is dropped. GetRangeNavigator then uses sample data unless the
                    // report has both row and column elements.
                    NavigatorIntervalType = NavigatorIntervalType.Years;
                    FinalDataTable = args.ItemsSource as DataTable;
                    SelectedFilterInfo = null;
                    Refresh();
                }
            }
        }

        /// <summary>
        /// The implementation for binding the data to range navigator
        /// </summary>
        /// <param name="dataSource">The source of the data</param>
        /// <param name="dataEngine">The engine used to get the data</param>
        /// <param name="dashboardReport">The dashboard report</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void DataBind(object dataSource, RelationalEngine dataEngine, DashboardReport dashboardReport)
        {
            // The whole body is guarded: any exception is shown and logged, and Refresh still runs
            // with whatever state was set before the failure.
            try
            {
                // Prepare Report and DataTable
                var report = dashboardReport.Reports[Convert.ToString(Tag, CultureInfo.InvariantCulture)];

                // Clear null values row
                if (report.RowElements.Count > 0)
                {
                    // Nulls in the date row element are shown as zero. The conversion loops in
                    // GetRangeNavigator skip cells whose text is "0".
                    report.RowElements[0].NullValue = NullValueDisplayMode.Zero;
                }

                //// fetch the date time format from the header 
                SchemaInfo dateschema = null;
                // dateschema stays null when there are no row elements. In that case
                // GetCompleteDateInformation is never reached, because the binding step requires
                // row elements.
                if (report.RowElements.Count > 0)
                {
                    dateschema = report.RowElements[0];
                }

                // Prepare Report and DataTable
                if (dashboardReport.ActiveReport.RowElements.Count > 1)
                {
                    // When the active report has several row elements, the first one is removed.
                    // Any TopN filter on that column is also dropped, so no filter is left on a
                    // column that no longer exists.
                    var schema = dashboardReport.ActiveReport.RowElements[0];
                    dashboardReport.ActiveReport.RowElements.RemoveAt(0);
                    var topNFilter = CurrentDashboardReport.ActiveReport.TopNFilterElements.FirstOrDefault(i => i.ColumnName == schema.ColumnName);
                    if (topNFilter != null)
                    {
                        CurrentDashboardReport.ActiveReport.TopNFilterElements.Remove(topNFilter);
                    }
                }

                var dataTable = dataSource as DataTable;
                // RangeNavigatorData keeps a copy taken before null rows are filtered out, and
                // EjRangeNavigatorBindData returns this copy. If dataSource is not a DataTable,
                // Copy is called on null and the catch below handles the exception.
                RangeNavigatorData = dataTable.Copy();
                if (report.RowElements.Count > 0 && report.ColumnElements.Count > 0 && dataTable != null)
                {
                    // Binding needs both row and column elements. A DataView row filter keeps the
                    // rows whose date column is not null, with the column name escaped before it
                    // is placed in brackets.
                    var view = new DataView(dataTable);
                    var rowColumn = report.RowElements[0].UniqueColumnName;
                    rowColumn = SsasUtility.AppendEscapeCharacter(rowColumn);
                    //// check for not null
                    view.RowFilter = "[" + rowColumn + "] IS NOT NULL OR [" + rowColumn + "] = ''";
                    rowColumn = SsasUtility.RemoveEscapeCharacter(rowColumn);
                    // ToTable builds a new table from only the filtered rows, and AcceptChanges
                    // leaves all of them in the unchanged state.
                    dataTable = view.ToTable();
                    dataTable.AcceptChanges();
                    FinalDataTable = dataTable;
                    // Updates the year, quarter and month counts, but only for year-string dates.
                    GetCompleteDateInformation(FinalDataTable, dateschema);
                    xBindingPath = report.RowElements[0].UniqueColumnName;
                }
            }
            catch (Exception ex)
            {
                AlertBox.Show(ex.Message);
                ExceptionLog.WriteExceptionLog(ex, null, "DataBind", @"D:\Work\Release_4.1\Source\Dashboard\dashboard-designer\src\DashboardControls\DashboardEjRangeNavigator.cs", 284);
            }

            // Called even after a failure, so the page is rebuilt from whatever FinalDataTable now
            // holds.
            Refresh();
        }

        /// <summary>
        /// Clears and resets the selection filter
        /// </summary>
        /// <param name="report">The report of the range navigator</param>
        /// <param name="minDateTime">Minimum x-value of the report</param>
        /// <param name="maxDateTime">Maximum x-value of the report</param>
        private void ResetInitialSelectionFilter(RelationalReport report, DateTime minDateTime, DateTime maxDateTime)
        {
            // A saved selection survives only if every entry filters on the first row column.
            // Otherwise, or when there is no report or no selection, it is cleared.
            if (report != null && report.RowElements.Count > 0 && SelectedFilterInfo != null && SelectedFilterInfo.Count > 0 && SelectedFilterInfo.All(i => i.UniqueColumnName == report.RowElements[0].UniqueColumnName))
            {
                var isRemoved = true;
                foreach (var item in SelectedFilterInfo)
                {
                    // Each entry's DateFilterList holds the start at index 0 and the end at index
                    // 1, as strings in the yyyy-MM-ddTHH:mm:ss.fffZ pattern.
                    var dateMin = DateTime.ParseExact(item.DateFilterInfo.DateFilterList[0], "yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.CurrentCulture);
                    var dateMax = DateTime.ParseExact(item.DateFilterInfo.DateFilterList[1], "yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.CurrentCulture);
                    // The first entry that touches the new min..max range decides the result, and
                    // the loop stops there. With a range of 2015 to 2018 and a selection from 2016
                    // to 2020, the end is clamped to the 2018 maximum. A selection starting before
                    // 2015 and ending in 2017 gets its start clamped to the minimum instead. A
                    // selection that covers the whole range, or lies outside it, matches no case
                    // and is dropped.
                    if (dateMin >= minDateTime && dateMin <= maxDateTime && dateMax >= minDateTime && dateMax <= maxDateTime)
                    {
                        isRemoved = false;
                        break;
                    }
                    else if (dateMin >= minDateTime && dateMin <= maxDateTime)
                    {
                        isRemoved = false;
                        item.DateFilterInfo.DateFilterList[1] = maxDateTime.ToString("yyyy-MM-ddTHH:mm:ss.fffZ");
                        break;
                    }
                    else if (dateMax >= minDateTime && dateMax <= maxDateTime)
                    {
                        isRemoved = false;
                        item.DateFilterInfo.DateFilterList[0] = minDateTime.ToString("yyyy-MM-ddTHH:mm:ss.fffZ");
                        break;
                    }
                }

                // No entry overlapped the range, so the whole selection is cleared.
                if (isRemoved || SelectedFilterInfo.Count == 0)
                {
                    SelectedFilterInfo = null;
                }
            }
            else
            {
                SelectedFilterInfo = null;
            }
        }
        #endregion

        /// <summary>
        /// Method to get the complete information about the range navigator like total number of years, quarters, months
        /// </summary>
        /// <param name="table">The datatable bound to the range navigator</param>
        /// <param name="dateschema">The schema information about the date column</param>
        private void GetCompleteDateInformation(DataTable table, SchemaInfo dateschema)
        {
            // Only year strings are counted here, with one row per year. For example, 5 rows give
            // Yearcount 5, QuarterYearCount 20 and MonthYearCount 60. Other formats keep their
            // earlier counts.
            if (dateschema.DateTimeFormat == DateTimeFormat.DateTimeString)
            {
                Yearcount = table.Rows.Count;
                QuarterYearCount = Yearcount * 4;
                MonthYearCount = Yearcount * 12;
            }
        }

        /// <summary>
        /// Creates a new summary engine with the row and column elements of the report.
        /// </summary>
        /// <param name="report">The report of the range navigator</param>
        /// <returns>The summary engine</returns>
        private static SummaryEngine CreateNewSummaryEngine(RelationalReport report)
        {
            // Starts from an empty schema collection. Rows and columns are added only when the
            // report has at least one column element; otherwise an empty engine is returned.
            var engine = new SummaryEngine();
            engine.SchemaInfoCollection.Clear();
            if (report.ColumnElements.Count > 0)
            {
                for (int i = 0; i < report.RowElements.Count; i++)
                {
                    // Row elements are added before column elements, so the dimensions come first
                    // in the engine's schema order.
                    engine.SchemaInfoCollection.Add(report.RowElements[i]);
                }

                for (int i = 0; i < report.ColumnElements.Count; i++)
                {
                    if (report.ColumnElements[i].ColumnType == FieldType.KPI)
                    {
                        // KPI columns are changed to Number on the report itself, as in
                        // DataEngineActiveColumnsChanged, before they are added.
                        report.ColumnElements[i].ColumnType = FieldType.Number;
                    }

                    engine.SchemaInfoCollection.Add(report.ColumnElements[i]);
                }
            }

            return engine;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the values of the selected region's start and end
        /// </summary>
        public ItemSelection SelectedValues
        {
            // Holds the last selection reported by the page. It has no change callback, so setting
            // it does not re-render anything.
            get { return (ItemSelection)GetValue(SelectedValuesProperty); }
            set { SetValue(SelectedValuesProperty, value); }
        }

        /// <summary>
        /// Gets or sets the selected value of the navigator used for filtering
        /// </summary>
        public List<SelectedFilterValue> SelectedFilterInfo
        {
            // Its first entry's DateFilterList supplies the start and end of the selected range
            // when rendering. Like SelectedValues, it has no change callback, so callers that
            // clear it must call Refresh themselves.
            get { return (List<SelectedFilterValue>)GetValue(SelectedFilterInfoProperty); }
            set { SetValue(SelectedFilterInfoProperty, value); }
        }

        #endregion

        #region Overridden Members

        /// <summary>
        /// Clears the selected filter of the range navigator.
        /// </summary>
        public override void ClearFilter()
        {
            // Dropping the selection and refreshing renders the navigator with no preselected
            // range.
            SelectedFilterInfo = null;
            Refresh();
        }

        /// <summary>
        /// Called when the master filter setting is changed.
        /// </summary>
        /// <param name="changedValue">The new master filter value.</param>
        public override void OnIsMasterChanged(bool changedValue)
        {
            // Turning master filtering off clears the selection, and ClearFilter refreshes.
            // Turning it on just refreshes so the onrangechanged callback can be wired. The base
            // handler runs afterwards in both cases.
            if (!changedValue)
            {
                ClearFilter();
            }
            else
            {
                Refresh();
            }

            base.OnIsMasterChanged(changedValue);
        }

        /// <summary>
        /// Creates a copy of the range navigator.
        /// </summary>
        /// <returns>The copied range navigator.</returns>
        public override IDashboardItem Clone()
        {
            // The copy shares references with this widget for the data engine, the report, the
            // SelectedFilterInfo list and the action collection. Data tables, Tag and sizes are
            // not carried over, so the copy starts from its constructor defaults for those.
            return new DashboardEjRangeNavigator
            {
                DataEngine = DataEngine,
                CurrentDashboardReport = CurrentDashboardReport,
                ToolTip = this.ToolTip,
                SeriesType = SeriesType,
                IgnoreMasterFilter = IgnoreMasterFilter,
                IsMasterFilter = IsMasterFilter,
                SelectedFilterInfo = SelectedFilterInfo,
                ActionCollection = ActionCollection
            };
        }

        /// <summary>
        /// Resets the properties of the range navigator.
        /// </summary>
        public override void ResetProperties()
        {
            // IsReset is true only while the defaults are applied. SeriesType resets to Line,
            // although the dependency property's registered default is SplineArea.
            IsReset = true;
            SeriesType = SeriesType.Line;
            IgnoreMasterFilter = false;
            IsMasterFilter = true;
            IsReset = false;
        }

        /// <summary>
        /// Called when the console message in the web browser is changed.
        /// </summary>
        /// <param name="args">The <see cref="ConsoleMessageEventArgs"/> instance containing the event data.</param>
        protected override void OnConsoleMessageChanged(ConsoleMessageEventArgs args)
        {
            base.OnConsoleMessageChanged(args);
            // A range message starts with the 13-character marker "#RangeValues#". The payload
            // starts at index 14, which skips one separator character, so "#RangeValues#:{...}"
            // yields "{...}".
            if (args.Message.Length > 13 && args.Message.Substring(0, 13).Contains("#RangeValues#"))
            {
                // The work is queued on the application dispatcher because WPF dependency
                // properties may only be set on the thread that owns them.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    var message = args.Message.Substring(14);
                    // An empty payload keeps the previous SelectedValues, which is then turned
                    // into a filter again below.
                    if (!string.IsNullOrWhiteSpace(message))
                    {
                        SelectedValues = new JavaScriptSerializer().Deserialize<ItemSelection>(message);
                    }

                    if (SelectedValues != null && DataEngine != null)
                    {
                        // The report is looked up by Tag, and GetFilterInfo turns the single
                        // selection into the filter list. The first entry is marked as a custom
                        // range so the saved filter keeps its exact dates.
                        var report = CurrentDashboardReport.Reports[Tag.ToString()];
                        var filters = new List<ItemSelection>() { SelectedValues };
                        SelectedFilterInfo = GetFilterInfo(filters, report);
                        if (SelectedFilterInfo != null && SelectedFilterInfo.Count > 0)
                        {
                            SelectedFilterInfo[0].DateFilterInfo.DateFilterType = InitialDateType.CustomRange;
                        }
                    }
                }));
            }
            else
            {
                if (args.Message.Contains("#RangeNavigatorPropertiesChanged#"))
                {
                    // Everything after the marker and its colon is read as JSON for
                    // RangeNavigatorControlProperties.
                    string msg = args.Message.Replace("#RangeNavigatorPropertiesChanged#:", "");
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        var range = new JavaScriptSerializer().Deserialize<RangeNavigatorControlProperties>(msg);
                        // The page's tooltip, label, size and interval settings are copied back,
                        // so the next render reproduces what the user set in the page.
                        IsToolTipVisible = range.ShowToolTip;
                        IsLableVisible = range.ShowLabels;
                        Height = range.Height;
                        Width = range.Width;
                        // Known interval names map directly. Any other string, including "months",
                        // selects Months.
                        switch (range.IntervalType)
                        {
                            case "years": NavigatorIntervalType = NavigatorIntervalType.Years; break;
                            case "quarters": NavigatorIntervalType = NavigatorIntervalType.Quarters; break;
                            case "days": NavigatorIntervalType = NavigatorIntervalType.Days; break;
                            case "weeks": NavigatorIntervalType = NavigatorIntervalType.Weeks; break;
                            default: NavigatorIntervalType = NavigatorIntervalType.Months; break;
                        }
                    }));
                }
            }
        }

        #endregion

        #region HTML String Generation

        /// <summary>
        /// Returns a string that represents the current widget.
        /// </summary>
        /// <returns>a string that represents the current widget.</returns>
        public override string GenerateControlString()
        {
            #region Generating HTML String
            // Script files used.
            var jsfiles = new List<string>
                {
                    "jquery-1.11.3.min.js", 
                    "jquery.globalize.min.js", 
                    "ej.dashboardViewer.web.all.min.js",
                    "common.js",
                    "rangenavigatorhelper.js", 
                    "ej.cultures.all.min.js"
                };

            // CSS files used
            var cssfiles = new Dictionary<string, string>
                {
                    { "ej.dashboardViewer.all.min.css", "themes/default-theme/" }, 
                    { "chromium.css", "themes/" }, 
                };

            // Serializes the chart
            string res = string.Empty;

            // Serializes Totla HTML template.
            res = GetHtmlString(GetRangeNavigator(), jsfiles, cssfiles).ToString();
            // The page is written into the Html folder of this application instance, under the
            // roaming HTML folder, and named after the control. The method returns the file path,
            // not the HTML.
            string tempFile = FileAndDirectoryConstants.RoamingHtmlFolder + "App_" + ((MainWindow)Application.Current.MainWindow).InstanceGuid + @"\Html\" + Name + ".html";
            // WriteAllText replaces any earlier page with the same name. The relative "scripts/"
            // and "themes/" links in the page resolve against this file's folder.
            File.WriteAllText(tempFile, res.ToString());
            return tempFile;
            #endregion
        }

        /// <summary>
        /// Return ej Range Navigator.
        /// </summary>
        /// <returns>Range Navigator</returns>
        [SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        private string GetRangeNavigator()
        {
            // Define the modal proprties for range navigator
            var modal = new RangeNavigatorProperties()
            {
                EnableDeferredUpdate = true,
                AllowSnapping = true,
                TooltipSettings = { Visible = IsToolTipVisible, LabelFormat = DateTimeFormatInfo.CurrentInfo.ShortDatePattern ?? "", BackgroundColor = "gray", TooltipDisplayMode = "always", Font = { Color = "white", Style = RangeNavigatorFontStyle.Normal, Family = "Segoe UI", FontSize = "12px", Opacity = 1, Weight = RangeNavigatorFontWeight.Normal } },
                ValueAxisSettings = { RangePadding = "none", AxisLine = { Visible = false }, Font = { FontSize = "0px" }, MajorTickLines = { Width = 0, Size = 0, Visible = true }, MajorGridLines = { Visible = false }, Visible = false },
                LabelSetting = { HigherLevel = { LabelPlacement = RangeNavigatorLabelPlacement.Inside, Style = { Font = { Color = "transparent", Family = "Segoe UI", Style = RangeNavigatorFontStyle.Normal, FontSize = "13px", Opacity = 1, Weight = RangeNavigatorFontWeight.Normal } , HorizontalAlignment = Syncfusion.Dashboard.JavaScript.DataVisualization.HorizontalAlignment.Left }, GridLineStyle = { Color = "transparent", Width = 1, DashArray = "17 5 0" } }, LowerLevel = { Style = { Font = { Color = "black", Family = "Segoe UI", Style = RangeNavigatorFontStyle.Normal, FontSize = "10px", Opacity = 1, Weight = RangeNavigatorFontWeight.Normal }, HorizontalAlignment = Syncfusion.Dashboard.JavaScript.DataVisualization.HorizontalAlignment.Center }, LabelPlacement = RangeNavigatorLabelPlacement.Inside, GridLineStyle = { Color = "black", Width = 1, DashArray = "0 13 5" } } },
                EnableAutoResizing = true,
                Loaded = "widgetRenderComplete",
                Padding = "10",             
                NavigatorStyleSettings = { ThumbStroke = "black", UnselectedRegionColor = "#F9F9F9", UnselectedRegionOpacity = 0.5f, SelectedRegionColor = "transperant", ThumbColor = "black", Background = "#F9F9F9", RightThumbTemplate = "thumbstyle", LeftThumbTemplate = "thumbstyle", MajorGridLineStyle = { Color = "transparent" }, MinorGridLineStyle = { Color = "transparent" }, Border = { Color = "black", Width = 0.5 } },
            };

            // Load and Loaded hold the names of page script functions that the widget calls, not
            // code.
            modal.Load = "RangeNavigatorLoad";
            // This is the interval chosen earlier by the user or by the last render. The
            // date-format branches below overwrite it.
            modal.LabelSetting.LowerLevel.IntervalType = NavigatorIntervalType;
            // A size is set only when both dimensions are known. Otherwise the widget relies on
            // automatic resizing.
            if (!string.IsNullOrEmpty(Width) && !string.IsNullOrEmpty(Height))
            {
                modal.SizeSettings.Height = Height;
                modal.SizeSettings.Width = Width;
            }
            // Real data is used only when there is an engine, a non-empty Tag and at least one
            // row. Every other case falls through to the sample series at the end.
            if (DataEngine != null && Tag != null && !string.IsNullOrEmpty(Tag.ToString()) && FinalDataTable != null && FinalDataTable.Rows.Count > 0)
            {
                var report = CurrentDashboardReport.Reports.FindReportByName(Convert.ToString(Tag, CultureInfo.InvariantCulture));
                // The range-changed callback is wired only for a master filter, so a non-master
                // navigator never reports selections.
                modal.RangeChanged = IsMasterFilter ? "onrangechanged" : null;
                var Data = new DataTable();
                // Working on a copy with invariant locale keeps FinalDataTable untouched while
                // columns are added, removed and renamed below.
                Data = FinalDataTable.Copy();
                Data.Locale = CultureInfo.InvariantCulture;
                // The expected table layout is the value columns at indices 0 to N-1 and the date
                // column at index N, where N is ColumnElements.Count. For example, with N = 2 the
                // columns are [Sales, Profit, Date], and the temporary DateTime column lands at
                // index 3.
                if (report.ColumnElements.Count > 0 && report.RowElements.Count > 0)
                {
                    // count stays 1 only in the first pass, so the date conversion and column swap
                    // happen once. Later series reuse the already converted table.
                    var count = 1;
                    for (int i = 0; i < report.ColumnElements.Count; i++)
                    {

                        var series = new Series();
                        series.XName = xBindingPath;
                        series.YName = report.ColumnElements[i].UniqueColumnName.ToString();
                        series.Width = 2;
                        if (count == 1)
                        {
                            // The temporary DateTime column is named after the date column with a
                            // suffix character and keeps its caption. It becomes index N+1.
                            Data.Columns.Add(new DataColumn
                            {
                                ColumnName = Data.Columns[report.ColumnElements.Count].ColumnName + "Â", Caption = Data.Columns[report.ColumnElements.Count].Caption,
                                DataType =
                                        typeof(DateTime)
                            });
                            // Responsiveness is turned on only in the branches that compute a real
                            // min..max span.
                            _isResponsive = false;
                            DateTime max, min;
                            switch (report.RowElements[0].DateTimeFormat)
                            {
                                // Year strings convert to 1 January of each year, except the last
                                // row, which converts to 31 December. For example, rows "2018" and
                                // "2020" give 2018-01-01 and 2020-12-31, so the axis reaches the
                                // end of the final year. Null, empty and "0" cells are skipped,
                                // and unparseable ones get DBNull.
                                case DateTimeFormat.DateTimeString:
                                    // for year value
                                    var j = 0;
                                    var lastyearvalue = string.Empty;
                                    foreach (DataRow item in Data.Rows)
                                    {
                                        if (item[report.ColumnElements.Count] != null && item[report.ColumnElements.Count] != DBNull.Value && !string.IsNullOrEmpty(Convert.ToString(item[report.ColumnElements.Count], CultureInfo.InvariantCulture)) && Convert.ToString(item[report.ColumnElements.Count], CultureInfo.InvariantCulture) != "0")
                                        {
                                            string date = item[report.ColumnElements.Count].ToString();
                                            lastyearvalue = date;
                                            // j counts every row, skipped ones included, so "last"
                                            // means the last row of the table.
                                            if (j == Data.Rows.Count - 1)
                                            {
                                                try
                                                {
                                                    item[report.ColumnElements.Count + 1] = DateTime.ParseExact("31-12-" + date, "dd-MM-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None);
                                                }
                                                catch
                                                {
                                                    item[report.ColumnElements.Count + 1] = DBNull.Value;
                                                }
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    item[report.ColumnElements.Count + 1] = DateTime.ParseExact(date, "yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None);
                                                }
                                                catch
                                                {
                                                    item[report.ColumnElements.Count + 1] = DBNull.Value;
                                                }
                                            }
                                        }

                                        j++;
                                    }

                                    // A single year needs a second point to draw a span. A row
                                    // with zero values and 1 January of that year is added; for
                                    // example, "2020" yields 2020-01-01 beside 2020-12-31, and the
                                    // later sort puts the new row first.
                                    if (Data.Rows.Count == 1)
                                    {
                                        var item = new object[Data.Columns.Count];
                                        for (int k = 0; k < Data.Columns.Count; k++)
                                        {
                                            if ((Data.Columns.Count - 1) == k)
                                            {
                                                try
                                                {
                                                    item[k] = DateTime.ParseExact(lastyearvalue, "yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None);
                                                }
                                                catch
                                                {
                                                    item[k] = DBNull.Value;
                                                }
                                            }
                                            else
                                            {
                                                item[k] = 0d;
                                            }
                                        }

                                        Data.Rows.Add(item);
                                    }

                                    // Year strings always display with a Years interval, whatever
                                    // the user chose before.
                                    NavigatorIntervalType = NavigatorIntervalType.Years;
                                    modal.LabelSetting.LowerLevel.IntervalType = NavigatorIntervalType;
                                    break;
                                case DateTimeFormat.WeekDDMMYYYY:
                                    // Holds the last converted week date, which the single-row
                                    // case uses to build a second point.
                                    object nextWeekDate = new object();
                                    foreach (DataRow item in Data.Rows)
                                    {
                                        if (item[report.ColumnElements.Count] != null && item[report.ColumnElements.Count] != DBNull.Value && !string.IsNullOrEmpty(Convert.ToString(item[report.ColumnElements.Count], CultureInfo.InvariantCulture)) && Convert.ToString(item[report.ColumnElements.Count], CultureInfo.InvariantCulture) != "0")
                                        {
                                            string weekYearString = item[report.ColumnElements.Count].ToString();
                                            // The cell is split on whitespace. The last token is
                                            // passed as the first argument to GetDateFromWeek and
                                            // the second token as the year. These conversions have
                                            // no try, so a cell that does not fit this shape
                                            // throws here.
                                            var weekYear = Convert.ToInt32(weekYearString.Split().Last(), CultureInfo.InvariantCulture);
                                            var year = Convert.ToInt32(weekYearString.Split()[1], CultureInfo.InvariantCulture);
                                            item[report.ColumnElements.Count + 1] = RelationalEngine.GetDateFromWeek(weekYear, year);
                                            nextWeekDate = item[report.ColumnElements.Count + 1];
                                        }
                                    }

                                    // A single week gets a second point six days after its date,
                                    // so the span covers one week. If no row converted, the cast
                                    // fails and DBNull is stored.
                                    if (Data.Rows.Count == 1)
                                    {
                                        var item = new object[Data.Columns.Count];
                                        for (int k = 0; k < Data.Columns.Count; k++)
                                        {
                                            if ((Data.Columns.Count - 1) == k)
                                            {
                                                try
                                                {
                                                    item[k] = ((DateTime)nextWeekDate).AddDays(6.0);
                                                }
                                                catch
                                                {
                                                    item[k] = DBNull.Value;
                                                }
                                            }
                                            else
                                            {
                                                item[k] = 0d;
                                            }
                                        }

                                        Data.Rows.Add(item);
                                    }

                                    NavigatorIntervalType = NavigatorIntervalType.Weeks;
                                    modal.LabelSetting.LowerLevel.IntervalType = NavigatorIntervalType;
                                    break;
                                // Month strings in "MMM yyyy" form convert to the first day of the
                                // month. The last row instead becomes the last day of its month,
                                // so the axis covers the whole final month.
                                case DateTimeFormat.MonthYearString:
                                    j = 0;
                                    var lastmonthyearvalue = string.Empty;
                                    foreach (DataRow item in Data.Rows)
                                    {
                                        if (item[report.ColumnElements.Count] != null && item[report.ColumnElements.Count] != DBNull.Value && !string.IsNullOrEmpty(Convert.ToString(item[report.ColumnElements.Count], CultureInfo.InvariantCulture)) && Convert.ToString(item[report.ColumnElements.Count], CultureInfo.InvariantCulture) != "0")
                                        {
                                            if (j == Data.Rows.Count - 1)
                                            {
                                                // The month comes from the first three characters
                                                // and the year from characters 4 to 7. For example,
                                                // "Feb 2020" gives month 2 and year 2020.
                                                var month = DateTimeUtility.GetMonthNumber(item.ItemArray[report.ColumnElements.Count].ToString().Substring(0, 3));
                                                var year = Convert.ToInt32(item.ItemArray[report.ColumnElements.Count].ToString().Substring(4, 4), CultureInfo.InvariantCulture);
                                                // The cell text in Data is rewritten in place: "Feb
                                                // 2020" becomes "Feb-2020", then "29-Feb-2020" using
                                                // DaysInMonth, and is parsed with dd-MMM-yyyy.
                                                // lastmonthyearvalue keeps the "Feb-2020" form for
                                                // the single-row case.
                                                item[report.ColumnElements.Count] = item[report.ColumnElements.Count].ToString().Replace(" ", "-");
                                                var noOfDays = DateTime.DaysInMonth(year, month);
                                                lastmonthyearvalue = item[report.ColumnElements.Count].ToString();
                                                item[report.ColumnElements.Count] = item[report.ColumnElements.Count].ToString().Replace(item[report.ColumnElements.Count].ToString(), noOfDays + "-" + item[report.ColumnElements.Count].ToString());
                                                try
                                                {
                                                    item[report.ColumnElements.Count + 1] = DateTime.ParseExact(item[report.ColumnElements.Count].ToString(), "dd-MMM-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None);
                                                }
                                                catch
                                                {
                                                    item[report.ColumnElements.Count + 1] = DBNull.Value;
                                                }
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    item[report.ColumnElements.Count + 1] = DateTime.ParseExact(item[report.ColumnElements.Count].ToString(), "MMM yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None);
                                                }
                                                catch
                                                {
                                                    item[report.ColumnElements.Count + 1] = DBNull.Value;
                                                }
                                            }
                                        }

                                        j++;
                                    }

                                    // A single month gets a second point on the 1st of that month.
                                    // For example, "Feb 2020" yields 01-Feb-2020 beside
                                    // 29-Feb-2020.
                                    if (Data.Rows.Count == 1)
                                    {
                                        var item = new object[Data.Columns.Count];
                                        for (int k = 0; k < Data.Columns.Count; k++)
                                        {
                                            if ((Data.Columns.Count - 1) == k)
                                            {
                                                try
                                                {
                                                    item[k] = DateTime.ParseExact("01-" + lastmonthyearvalue, "dd-MMM-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None);
                                                }
                                                catch
                                                {
                                                    item[k] = DBNull.Value;
                                                }
                                            }
                                            else
                                            {
                                                item[k] = 0d;
                                            }
                                        }

                                        Data.Rows.Add(item);
                                    }

                                    NavigatorIntervalType = NavigatorIntervalType.Months;
                                    modal.LabelSetting.LowerLevel.IntervalType = NavigatorIntervalType;
                                    break;
                                // Native DateTime values are copied unchanged into the typed
                                // column, and empty cells become DBNull. A value the column cannot
                                // take raises an exception, which is shown in an alert and stops
                                // the loop.
                                case DateTimeFormat.DateTime:
                                    try
                                    {
                                        foreach (DataRow item in Data.Rows)
                                        {
                                            if (item[report.ColumnElements.Count] != null && item[report.ColumnElements.Count] != DBNull.Value && !string.IsNullOrEmpty(Convert.ToString(item[report.ColumnElements.Count], CultureInfo.InvariantCulture)))
                                            {
                                                item[report.ColumnElements.Count + 1] = item[report.ColumnElements.Count];
                                            }
                                            else
                                            {
                                                item[report.ColumnElements.Count + 1] = DBNull.Value;
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        AlertBox.Show(ex.Message);
                                    }

                                    // Get Datatable which contain null value
                                    var dataView = new DataView(Data);
                                    var column = report.RowElements[0].UniqueColumnName;
                                    column = SsasUtility.AppendEscapeCharacter(column);
                                    //// check for not null
                                    dataView.RowFilter = "[" + column + "Â] IS NOT NULL OR [" + column + "Â] = ''";
                                    column = SsasUtility.RemoveEscapeCharacter(column);
                                    // return table contain not null value
                                    var view = dataView.ToTable();
                                    view.Locale = CultureInfo.InvariantCulture;
                                    Data = view;
                                    Data.AcceptChanges();
                                    // The earliest and latest dates come from sorting ticks. On an
                                    // empty table, FirstOrDefault gives DateTime.MinValue for
                                    // both.
                                    min = (from cols in Data.AsEnumerable()
                                           select cols.Field<DateTime>(Data.Columns[report.ColumnElements.Count].ColumnName + "Â")).OrderBy(p => p.Ticks).FirstOrDefault();
                                    max = (from cols in Data.AsEnumerable()
                                           select cols.Field<DateTime>(Data.Columns[report.ColumnElements.Count].ColumnName + "Â")).OrderByDescending(p => p.Ticks).FirstOrDefault();
                                    _isResponsive = true;
                                    // The year count is the difference of calendar years, and the
                                    // month count is that difference times 12 plus the month
                                    // difference. For example, March 2019 to January 2020 gives 1
                                    // and 10, which picks Months.
                                    NavigatorIntervalType = Responsive(max.Year - min.Year, (max.Year - min.Year) * 12 + max.Month - min.Month);
                                    modal.LabelSetting.LowerLevel.IntervalType = NavigatorIntervalType;
                                    break;
                                // Both numeric day orders share one branch, and only the parse
                                // pattern differs. For example, "03/04/2020" is 4 March under
                                // MM/dd/yyyy and 3 April under dd/MM/yyyy. Unparseable cells
                                // become DBNull and are filtered out below.
                                case DateTimeFormat.MMDDYYYY:
                                case DateTimeFormat.DDMMYYYY:
                                        foreach (DataRow item in Data.Rows)
                                        {
                                            if (item[report.ColumnElements.Count] != null && item[report.ColumnElements.Count] != DBNull.Value && !string.IsNullOrEmpty(Convert.ToString(item[report.ColumnElements.Count], CultureInfo.InvariantCulture)) && Convert.ToString(item[report.ColumnElements.Count], CultureInfo.InvariantCulture) != "0")
                                            {
                                                try
                                                {
                                                    item[report.ColumnElements.Count + 1] = DateTime.ParseExact(item[report.ColumnElements.Count].ToString(), report.RowElements[0].DateTimeFormat == DateTimeFormat.MMDDYYYY ? "MM/dd/yyyy" : "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None);
                                                }
                                                catch
                                                {
                                                    item[report.ColumnElements.Count + 1] = DBNull.Value;
                                                }
                                            }
                                        }

                                        // Get Datatable which contain null value
                                        var dataView1 = new DataView(Data);
                                        var column1 = report.RowElements[0].UniqueColumnName;
                                        column1 = SsasUtility.AppendEscapeCharacter(column1);
                                        //// check for not null
                                        dataView1.RowFilter = "[" + column1 + "Â] IS NOT NULL OR [" + column1 + "Â] = ''";
                                        column1 = SsasUtility.RemoveEscapeCharacter(column1);
                                        // return table contain not null value
                                        var view1 = dataView1.ToTable();
                                        view1.Locale = CultureInfo.InvariantCulture;
                                        Data = view1;
                                        Data.AcceptChanges();
                                        min = (from cols in Data.AsEnumerable()
                                               select cols.Field<DateTime>(Data.Columns[report.ColumnElements.Count].ColumnName + "Â")).OrderBy(p => p.Ticks).FirstOrDefault();
                                        max = (from cols in Data.AsEnumerable()
                                               select cols.Field<DateTime>(Data.Columns[report.ColumnElements.Count].ColumnName + "Â")).OrderByDescending(p => p.Ticks).FirstOrDefault();
                                        // As in the DateTime branch, the span between the earliest
                                        // and latest dates chooses the interval through
                                        // Responsive.
                                        _isResponsive = true;
                                        NavigatorIntervalType = Responsive(max.Year - min.Year, (max.Year - min.Year) * 12 + max.Month - min.Month);
                                        modal.LabelSetting.LowerLevel.IntervalType = NavigatorIntervalType;
                                    break;
                                // Quarter labels turn into quarter-start dates. For example,
                                // "Quarter 2 2020" becomes "01-04-2020". The last row instead
                                // becomes the quarter end, "30-06-2020", and lastquaryearvalue
                                // keeps the start date for the single-row case.
                                case DateTimeFormat.DateTimeString_Quarter:
                                    j = 0;
                                    var lastquaryearvalue = string.Empty;
                                    foreach (DataRow item in Data.Rows)
                                    {
                                        if (item[report.ColumnElements.Count] != null && item[report.ColumnElements.Count] != DBNull.Value && !string.IsNullOrEmpty(Convert.ToString(item[report.ColumnElements.Count], CultureInfo.InvariantCulture)) && Convert.ToString(item[report.ColumnElements.Count], CultureInfo.InvariantCulture) != "0")
                                        {
                                            // The first of the four quarter labels found anywhere
                                            // in the cell text decides the case. A cell with none
                                            // of them goes to the parse unchanged, and anything
                                            // not in dd-MM-yyyy form becomes DBNull.
                                            var qua = new[] { "Quarter 1", "Quarter 2", "Quarter 3", "Quarter 4" }.FirstOrDefault(s => item[report.ColumnElements.Count].ToString().Contains(s));
                                            switch (qua)
                                            {
                                                case "Quarter 1":
                                                    if (j == Data.Rows.Count - 1)
                                                    {
                                                        lastquaryearvalue = item[report.ColumnElements.Count].ToString().Replace("Quarter 1 ", "01-01-");
                                                        item[report.ColumnElements.Count] = item[report.ColumnElements.Count].ToString().Replace("Quarter 1 ", "31-03-");
                                                    }
                                                    else
                                                    {
                                                        item[report.ColumnElements.Count] = item[report.ColumnElements.Count].ToString().Replace("Quarter 1 ", "01-01-");
                                                    }

                                                    break;
                                                case "Quarter 2":
                                                    if (j == Data.Rows.Count - 1)
                                                    {
                                                        lastquaryearvalue = item[report.ColumnElements.Count].ToString().Replace("Quarter 2 ", "01-04-");
                                                        item[report.ColumnElements.Count] = item[report.ColumnElements.Count].ToString().Replace("Quarter 2 ", "30-06-");
                                                    }
                                                    else
                                                    {
                                                        item[report.ColumnElements.Count] = item[report.ColumnElements.Count].ToString().Replace("Quarter 2 ", "01-04-");
                                                    }

                                                    break;
                                                case "Quarter 3":
                                                    if (j == Data.Rows.Count - 1)
                                                    {
                                                        lastquaryearvalue = item[report.ColumnElements.Count].ToString().Replace("Quarter 3 ", "01-07-");
                                                        item[report.ColumnElements.Count] = item[report.ColumnElements.Count].ToString().Replace("Quarter 3 ", "30-09-");
                                                    }
                                                    else
                                                    {
                                                        item[report.ColumnElements.Count] = item[report.ColumnElements.Count].ToString().Replace("Quarter 3 ", "01-07-");
                                                    }

                                                    break;
                                                case "Quarter 4":
                                                    if (j == Data.Rows.Count - 1)
                                                    {
                                                        lastquaryearvalue = item[report.ColumnElements.Count].ToString().Replace("Quarter 4 ", "01-10-");
                                                        item[report.ColumnElements.Count] = item[report.ColumnElements.Count].ToString().Replace("Quarter 4 ", "31-12-");
                                                    }
                                                    else
                                                    {
                                                        item[report.ColumnElements.Count] = item[report.ColumnElements.Count].ToString().Replace("Quarter 4 ", "01-10-");
                                                    }

                                                    break;
                                                default:
                                                    break;
                                            }
                                            try
                                            {
                                                // The rewritten text is parsed with dd-MM-yyyy. For
                                                // example, "01-10-2019" gives 1 October 2019.
                                                item[report.ColumnElements.Count + 1] = DateTime.ParseExact(item[report.ColumnElements.Count].ToString(), "dd-MM-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None);
                                            }
                                            catch
                                            {
                                                item[report.ColumnElements.Count + 1] = DBNull.Value;
                                            }
                                        }

                                        j++;
                                    }

                                    // A single quarter gets a second point at its start date. For
                                    // example, the last row "Quarter 4 2019" yields 01-10-2019
                                    // beside 31-12-2019.
                                    if (Data.Rows.Count == 1)
                                    {
                                        var item = new object[Data.Columns.Count];
                                        for (int k = 0; k < Data.Columns.Count; k++)
                                        {
                                            if ((Data.Columns.Count - 1) == k)
                                            {
                                                try
                                                {
                                                    item[k] = DateTime.ParseExact(lastquaryearvalue, "dd-MM-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None);
                                                }
                                                catch
                                                {
                                                    item[k] = DBNull.Value;
                                                }
                                            }
                                            else
                                            {
                                                item[k] = 0d;
                                            }
                                        }

                                        Data.Rows.Add(item);
                                    }

                                    NavigatorIntervalType = NavigatorIntervalType.Quarters;
                                    modal.LabelSetting.LowerLevel.IntervalType = NavigatorIntervalType;
                                    break;
                                // Other formats convert nothing, so the temporary column stays
                                // DBNull and the null filter below removes those rows.
                                default:
                                    break;
                            }

                            // The original text date column is removed, so the typed column shifts
                            // into index N. Cutting the name at the suffix character restores the
                            // original name, which matches xBindingPath again.
                            Data.Columns.RemoveAt(report.ColumnElements.Count);
                            Data.Columns[report.ColumnElements.Count].ColumnName = Data.Columns[report.ColumnElements.Count].ColumnName.Remove(Data.Columns[report.ColumnElements.Count].ColumnName.IndexOf('Â'));
                        }

                        // Get Datatable which contain null value
                        var dataView3 = new DataView(Data);
                        // Runs for every series. It drops rows whose date is null and sorts
                        // ascending by the date column, so points reach the widget in time order,
                        // including any extra single-row point.
                        var column3 = report.RowElements[0].UniqueColumnName;
                        column3 = SsasUtility.AppendEscapeCharacter(column3);
                        //// check for not null
                        dataView3.RowFilter = "[" + column3 + "] IS NOT NULL OR [" + column3 + "] = ''";
                        column3 = SsasUtility.RemoveEscapeCharacter(column3);
                        //add sort
                        dataView3.Sort = "[" + Data.Columns[report.ColumnElements.Count].ColumnName + "] ASC";
                        // return table contain not null value
                        Data = dataView3.ToTable();
                        Data.AcceptChanges(); 
                        // ToTable returns a new table on each pass, so each series gets its own
                        // table while the next pass starts from this one.
                        series.DataSource = Data;
                        series.Type = SeriesType;
                        series.Fill = ColorPalettes[i % ColorPalettes.Length];
                        series.Opacity = 0.5;
                        // The saved selection's start and end strings become the preselected
                        // range. The same values are written on every pass.
                        if (SelectedFilterInfo != null && SelectedFilterInfo.Count > 0 && SelectedFilterInfo[0].DateFilterInfo != null)
                        {
                            modal.SelectedRangeSettings.Start = SelectedFilterInfo[0].DateFilterInfo.DateFilterList[0];
                            modal.SelectedRangeSettings.End = SelectedFilterInfo[0].DateFilterInfo.DateFilterList[1];
                        }

                        modal.Series.Add(series);
                        count++;
                    }
                }
                else
                {
                    // A report that lacks either row or column elements shows the sample
                    // ProductSales series bound to its Date and Quantity fields.
                    var series = new Series();
                    series.XName = "Date";
                    series.YName = "Quantity";
                    series.DataSource = ProductSales.GetData();
                    series.Type = SeriesType;
                    series.Fill = ColorPalettes[0];
                    series.Opacity = 0.5;
                    modal.Series.Add(series);
                }
            }
            else 
            {
                // With no engine, Tag or data rows, the same sample series is shown so that the
                // widget still renders.
                var series = new Series();
                series.XName = "Date";
                series.YName = "Quantity";
                series.DataSource = ProductSales.GetData();
                series.Type = SeriesType;
                series.Fill = ColorPalettes[0];
                series.Opacity = 0.5;
                modal.Series.Add(series);
            }

            // A serialization failure is shown and logged. jsonResult then stays empty, and the
            // method returns an empty string instead of a page body.
            var serializer = new SerializeObject();
            var jsonResult = string.Empty;
            try
            {
                jsonResult = serializer.SerializeToJson(modal);
            }
            catch (Exception ex)
            {
                AlertBox.Show(ex.Message);
                ExceptionLog.WriteExceptionLog(ex, null, "GetRangeNavigator", @"D:\Work\Release_4.1\Source\Dashboard\dashboard-designer\src\DashboardControls\DashboardEjRangeNavigator.cs", 1123);
            }

            if (!string.IsNullOrEmpty(jsonResult))
            {
                // The script first calls EnableResponsiveness with the two fixed numbers, the
                // lowercased flag ("true" or "false", as JavaScript expects) and the year, quarter
                // and month counts. It then creates the widget in #container from the JSON. For
                // example, five year-string rows give "5,20,60".
                var script = " $(function () {EnableResponsiveness(1366,768," + _isResponsive.ToString().ToLower(CultureInfo.InvariantCulture) + "," + Yearcount + "," + QuarterYearCount + "," + MonthYearCount + "); $(\"#container\").ejRangeNavigator(" + jsonResult + ");});";
                StringBuilder sb;
                if (DataEngine != null)
                {
                    var report = CurrentDashboardReport.Reports.FindReportByName(Convert.ToString(Tag, CultureInfo.InvariantCulture));
                    if (report != null && report.ColumnElements.Count > 0 && report.RowElements.Count > 0)
                    {

                        // A configured report whose active control table exists but has no rows
                        // makes the widget show its info state instead of the chart.
                        if (report.ActiveControlTable != null && report.ActiveControlTable.Rows.Count == 0)
                        {
                            ShowWidgetInfo = true;
                        }
                    }
                }

                sb = new StringBuilder();
                // The body is styled as a table so the container div, a table cell, can centre the
                // widget vertically.
                sb.Append(@"<body class='e-dashboardviewer' style='overflow:hidden; width:100%; height:100%; background-color:#ffffff; display:table;'>");

                if (!ShowWidgetInfo)
                {
                    sb.Append("<div id=\"container\" style='width:100%; height:100%;display:table-cell; vertical-align: middle; margin:0 auto'>");

                    sb.Append("</div>");

                    // The thumbstyle jsrender template is the one named by the left and right
                    // thumb templates in the model's navigator style settings.
                    sb.Append("<script type=\"text/x-jsrender\" id=\"thumbstyle\">");
                    sb.Append("<div style=\"height: 46px;width: 12px;border-radius:46px;background-color: #404041; margin-left: 2px;\">");
                    sb.Append("</script>");

                    sb.Append("<script type=\"text/x-jsrender\" id=\"smallthumbstyle\">");
                    sb.Append("<div style=\"height: 30px;width: 12px;border-radius:30px;background-color: #404041;margin-left: 2px;\">");
                    sb.Append("</script>");

                    // The widget script goes last in the body, after the container and templates
                    // it refers to.
                    sb.Append("<script type=\"text/javascript\" language=\"javascript\">");
                    sb.Append(script);
                    sb.Append(@"</script>");
                }
                else
                {
                    // In the info state the body holds no container or script, only its own tags.
                    ShowWidgetInfo = true;
                }

                sb.Append(@"</body>");

                return sb.ToString();
            }
            else
            {
                // The empty string signals that serialization produced nothing, and GetHtmlString
                // wraps it as the body.
                return "";
            }
        }

        /// <summary>
        /// Returns html string
        /// </summary>
        /// <param name="bodyString">The body string.</param>
        /// <param name="jsFiles">The js file.</param>
        /// <param name="cssFiles">The css file.</param>
        /// <returns>Returns the string.</returns>
        private static StringBuilder GetHtmlString(string bodyString, IEnumerable<string> jsFiles, Dictionary<string, string> cssFiles)
        {
            // Each CSS link is the dictionary value followed by the key; for example, "themes/"
            // plus "chromium.css". Scripts are loaded from "scripts/" in list order, so jQuery
            // comes before the scripts that depend on it.
            var script = new StringBuilder();
            foreach (var pair in cssFiles)
            {
                script.Append("<link href=\"" + pair.Value + pair.Key + "\" rel=\"stylesheet\"></link>");
            }

            foreach (var file in jsFiles)
            {
                script.Append("<script src=\"" + "scripts/" + file + "\" type=\"text/javascript\"></script>");
            }

            var html = new StringBuilder();
            // BeforeHeadHtml opens the html and head elements and defines window.destroyAll. The
            // links and scripts follow, then the head is closed and the body appended before the
            // html element closes.
            html.Append(BeforeHeadHtml);
            html.Append(script);
            html.Append(@"</head>" + "\n");
            html.Append(bodyString);
            html.Append(@"</html>");
            return html;
        }

        /// <summary>
        /// Method to get the range navigator interval type
        /// </summary>
        /// <param name="yearcount">The value of total number of years</param>
        /// <param name="monthcount">The value of total number of months</param>
        /// <returns>Returns the range navigator interval type</returns>
        private NavigatorIntervalType Responsive(int yearcount, int monthcount)
        {
            // Stores the spans for the responsiveness script; QuarterYearCount is not updated
            // here.
            Yearcount = yearcount;
            MonthYearCount = monthcount;
            // Up to one calendar-year difference picks Days when the month span is under 2, and
            // Months otherwise. For example, 5 to 20 January 2020 gives 0 and 0, which picks Days.
            if (yearcount <= 1)
            {
                return monthcount < 2 ? NavigatorIntervalType.Days : NavigatorIntervalType.Months;
            }

            // A year difference of two or more picks Quarters. December 2019 to January 2021
            // counts as 2 years, so it picks Quarters even though only 13 months apart.
            return NavigatorIntervalType.Quarters;
        }
        #endregion
        #region Methods

        #region New Methods added for supporting server code

        /// <summary>
        /// Method to get the data for binding in range EJRange Navigator in serverside
        /// </summary>
        public DataTable EjRangeNavigatorBindData
        {
            get
            {
                // FinalDataTable is checked for null, but the value returned is a copy of
                // RangeNavigatorData, the table captured before null rows were filtered out. Each
                // get makes a new copy that the caller may change freely.
                if (FinalDataTable != null)
                {
                    return RangeNavigatorData.Copy();
                }

                return null;
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Converts the Responsiveness from c# to EJ
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        internal void ToggleResponsiveness()
        {
            try
            {
                if (WebBrowser != null)
                {
                    // Passes IsInControlDesign to the page as a lowercase JavaScript boolean with
                    // a five-second timeout. The returned task is not awaited, so the catch sees
                    // only exceptions thrown while starting the call.
                    WebBrowser.EvaluateScriptAsync("SetAutoFitProperty(" + IsInControlDesign.ToString().ToLowerInvariant() + ")", TimeSpan.FromSeconds(5));
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.WriteExceptionLog(ex, null, "ToggleResponsiveness", @"D:\Work\Release_4.1\Source\Dashboard\dashboard-designer\src\DashboardControls\DashboardEjRangeNavigator.cs", 1230);
            }
        }

        #region Dependency Properties

        /// <summary>
        /// Dependency Property for SeriesType.
        /// </summary>
        public static readonly DependencyProperty SeriesTypeProperty =
            DependencyProperty.Register(
                "SeriesType",
                typeof(SeriesType),
                typeof(DashboardEjRangeNavigator),
                new PropertyMetadata(SeriesType.SplineArea, delegate(DependencyObject obj, DependencyPropertyChangedEventArgs args)
                {
                    // A series type change records undo with the old and new values and marks the
                    // widget dirty. It then asks the designer to re-evaluate the active columns
                    // when an engine and report exist, and finally re-renders.
                    var widget = obj as DashboardEjRangeNavigator;
                    if (widget != null)
                    {
                        widget.AddToUndoStack(widget, "SeriesType", args.OldValue, args.NewValue);
                        widget.IsDirty = true;
                        var window = Application.Current.MainWindow as MainWindow;
                        if (window != null && widget.DataEngine != null && widget.CurrentDashboardReport != null)
                        {
                            window.DashboardDesigner.NotifyActiveColumnChanged(widget.DataEngine, widget.CurrentDashboardReport, null, DashboardDesigner.WidgetNotificationType.DeferToInstant);
                        }

                        widget.Refresh();
                    }
                }));

        /// <summary>
        /// The dependency property for IsCrossDataSourceFilter
        /// </summary>
        public static readonly DependencyProperty IsCrossDataSourceFilterProperty =
            DependencyProperty.Register(
                "IsCrossDataSourceFilter",
                typeof(bool),
                typeof(DashboardEjRangeNavigator),
                new PropertyMetadata(true, delegate(DependencyObject obj, DependencyPropertyChangedEventArgs args)
                {
                    // A change only marks the widget dirty; it does not re-render.
                    var widget = obj as DashboardEjRangeNavigator;
                    if (widget != null)
                    {
                        widget.IsDirty = true;
                    }
                }));

        /// <summary>
        /// Dependency Property for SelectedValues.
        /// </summary>
        public static readonly DependencyProperty SelectedValuesProperty =
            DependencyProperty.Register("SelectedValues", typeof(ItemSelection), typeof(DashboardEjRangeNavigator), new PropertyMetadata(null));

        /// <summary>
        /// Dependency Property for SelctedFilterInfo.
        /// </summary>
        public static readonly DependencyProperty SelectedFilterInfoProperty =
            DependencyProperty.Register("SelectedFilterInfo", typeof(List<SelectedFilterValue>), typeof(DashboardEjRangeNavigator), new PropertyMetadata(null));
        #endregion

        #region IDisposable Support
        /// <summary>
        /// Invokes at the end of scope of a range navigator.
        /// </summary>
        public sealed override void Dispose()
        {
            // This code added to correctly implement the disposable pattern.
            this.Dispose(true);
            // All cleanup happens in Dispose(true), and finalization is suppressed afterwards.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the object.
        /// </summary>
        /// <param name="disposing">Indicates whether to dispose or No.</param>
        private void Dispose(bool disposing)
        {
            // Only the disposing path does work. It frees FinalDataTable and sets it to null so
            // later null checks skip it, then runs the base disposal and unsubscribes the Loaded
            // handler.
            if (disposing)
            {
                if (FinalDataTable != null)
                {
                    FinalDataTable.Dispose();
                    FinalDataTable = null;
                }

                base.Dispose();
                Loaded -= DashboardEjRangeNavigator_Loaded;
            }
        }
        #endregion
    }
}
