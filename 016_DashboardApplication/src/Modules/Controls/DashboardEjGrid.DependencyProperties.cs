/*
 * Holds the grid widget's settings as WPF dependency properties, plus static helpers for colour
 * shading, DataTable sorting and measure filtering, and the switch into and out of raw-data mode.
 * Most change callbacks follow the same order: record an undo entry, mark the widget dirty,
 * sometimes notify the designer, then refresh the grid. The callbacks reach the designer through
 * the static _mainWindow, which is read once from Application.Current.MainWindow when the type is
 * first used. IsNeedToGetDataWithoutGrouping checks whether raw data is allowed, and
 * SetRawDataState then rewrites the report's columns to match and notifies the report, designer
 * and controls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Controls;
using System.Xml.Linq;
using DashboardApplication.CustomControls;
using DashboardApplication.Localization;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Data.Common;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using System.Windows.Media.Animation;
using Syncfusion.UI.Xaml.Grid;


namespace DashboardApplication.Modules.Controls
{
    /// <summary>
    /// Grid control for the Ej grid Data.
    /// </summary>
    public partial class DashboardEjGrid : DashboardDataControl
    {
        #region ...Variables...


        /// <summary>
        /// Dependency property for the SelectedValues.
        /// </summary>
        public static readonly DependencyProperty SelectedValuesProperty = DependencyProperty.Register("SelectedValues", typeof(List<ItemSelection>), typeof(DashboardEjGrid), new PropertyMetadata(new List<ItemSelection>()));

        /// <summary>
        /// Dependency property for the SelectedFilterInfo.
        /// </summary>
        public static readonly DependencyProperty SelectedFilterInfoProperty = DependencyProperty.Register("SelectedFilterInfo", typeof(List<SelectedFilterValue>), typeof(DashboardEjGrid), new PropertyMetadata(null));

        // Holds the instnance of the Main window
        private static MainWindow _mainWindow = Application.Current.MainWindow as MainWindow;

        /// <summary>
        /// Dependency property for the SortMeasureProperty.
        /// </summary>
        public static readonly DependencyProperty SortingMeasureProperty = DependencyProperty.Register(
            "GridSortingMeasureName",
            typeof(HeaderAliasPair),
            typeof(DashboardEjGrid),
            new PropertyMetadata((obj, args) =>
            {
                DashboardEjGrid grid = obj as DashboardEjGrid;
                if (grid != null)
                {
                    // This callback only marks the widget dirty. It records no undo entry and does
                    // not refresh, so a new sort measure takes effect on the next redraw.
                    grid.IsDirty = true;
                }
            }));

        /// <summary>
        /// Dependency property for the GridSortingDimensionNameProperty.
        /// </summary>
        public static readonly DependencyProperty GridSortingDimensionNameProperty = DependencyProperty.Register(
            "GridSortingDimensionName",
            typeof(HeaderAliasPair),
            typeof(DashboardEjGrid),
            new PropertyMetadata((obj, args) =>
            {
                DashboardEjGrid grid = obj as DashboardEjGrid;
                if (grid != null)
                {
                    // Like the sort-measure callback, a new sorting dimension only flags the
                    // widget dirty, with no undo entry and no immediate refresh.
                    grid.IsDirty = true;
                }
            }));

        /// <summary>
        /// Dependency property for the SortType.
        /// </summary>
        public static readonly DependencyProperty SortTypeProperty = DependencyProperty.Register(
            "SortType",
            typeof(BarChartSortType),
            typeof(DashboardEjGrid),
            new PropertyMetadata(BarChartSortType.ValuesZA, (obj, args) =>
            {
                DashboardEjGrid grid = obj as DashboardEjGrid;
                if (grid != null)
                {
                    // The sort type defaults to ValuesZA. A change only marks the widget dirty.
                    grid.IsDirty = true;
                }
            }));

        /// <summary>
        /// Dependency property for the AllowFilter.
        /// </summary>
        public static readonly DependencyProperty AllowFilterProperty =
            DependencyProperty.Register("AllowFilter", typeof(bool), typeof(DashboardEjGrid),
            new PropertyMetadata(false, (obj, args) =>
            {
                DashboardEjGrid grid = obj as DashboardEjGrid;
                if (grid != null)
                {
                    // The property name and the old and new values go to AddToUndoStack, so each
                    // undo entry carries what it needs to identify the setting and its earlier
                    // state.
                    grid.AddToUndoStack(grid, "AllowFilter", args.OldValue, args.NewValue);
                    grid.IsDirty = true;
                    // The designer is told about the change only when deferred update is on and
                    // the grid has a report. In that case it receives a DeferToInstant
                    // notification with no column argument.
                    if (_mainWindow != null && _mainWindow.EnableDeferUpdate && grid.CurrentDashboardReport != null)
                    { 
                        _mainWindow.DashboardDesigner.NotifyActiveColumnChanged(grid.DataEngine, grid.CurrentDashboardReport, null, DashboardDesigner.WidgetNotificationType.DeferToInstant);                        
                    }
                    // The refresh runs whether or not the designer was notified, so the grid
                    // redraws under both update modes.
                    grid.Refresh();
                }
            }));

        /// <summary>
        /// Dependency property for the AllowPaging.
        /// </summary>
        public static readonly DependencyProperty AllowPagingProperty =
            DependencyProperty.Register("AllowPaging", typeof(bool), typeof(DashboardEjGrid),
            new PropertyMetadata(false, (obj, args) =>
            {
                DashboardEjGrid grid = obj as DashboardEjGrid;
                if (grid != null)
                {
                    grid.AddToUndoStack(grid, "AllowPaging", args.OldValue, args.NewValue);
                    grid.IsDirty = true;
                    // Here the notification is sent whenever a main window and a report exist,
                    // whether or not EnableDeferUpdate is set.
                    if (_mainWindow != null && grid.CurrentDashboardReport != null)
                    {
                        _mainWindow.DashboardDesigner.NotifyActiveColumnChanged(grid.DataEngine, grid.CurrentDashboardReport, null, DashboardDesigner.WidgetNotificationType.DeferToInstant);
                    }
                    grid.Refresh();
                }
            }));

        /// <summary>
        /// Dependency property for the AllowMasterFilter.
        /// </summary>
        public static readonly DependencyProperty AllowMasterFilterProperty =
            DependencyProperty.Register("AllowMasterFilter", typeof(bool), typeof(DashboardEjGrid),
            new PropertyMetadata(false, (obj, args) =>
            {
                DashboardEjGrid grid = obj as DashboardEjGrid;
                if (grid != null)
                {
                    // Toggling master filtering is recorded for undo and marks the widget dirty,
                    // but the grid is not refreshed here.
                    grid.AddToUndoStack(grid, "AllowMasterFilter", args.OldValue, args.NewValue);
                    grid.IsDirty = true;
                }
            }));

        /// <summary>
        /// Dependency property for the AllowMeasureSort.
        /// </summary>
        public static readonly DependencyProperty AllowMeasureSortProperty =
            DependencyProperty.Register("AllowMeasureSort", typeof(bool), typeof(DashboardEjGrid),
            new PropertyMetadata(false, (obj, args) =>
            {
                DashboardEjGrid grid = obj as DashboardEjGrid;
                if (grid != null)
                {
                    // As with master filtering, this records undo and sets the dirty flag without
                    // redrawing.
                    grid.AddToUndoStack(grid, "AllowMeasureSort", args.OldValue, args.NewValue);
                    grid.IsDirty = true;
                }
            }));

        /// <summary>
        /// Dependency property for the AllowSorting.
        /// </summary>
        public static readonly DependencyProperty AllowSortingProperty =
            DependencyProperty.Register("AllowSorting", typeof(bool), typeof(DashboardEjGrid),
            new PropertyMetadata(true, (obj, args) =>
            {
                DashboardEjGrid grid = obj as DashboardEjGrid;
                if (grid != null)
                {
                    grid.AddToUndoStack(grid, "AllowSorting", args.OldValue, args.NewValue);
                    grid.IsDirty = true;
                    // This follows the same pattern as AllowFilter. The designer is notified only
                    // under deferred update, and then the grid refreshes.
                    if (_mainWindow != null && _mainWindow.EnableDeferUpdate && grid.CurrentDashboardReport != null)
                    {
                        _mainWindow.DashboardDesigner.NotifyActiveColumnChanged(grid.DataEngine, grid.CurrentDashboardReport, null, DashboardDesigner.WidgetNotificationType.DeferToInstant);
                    }
                    grid.Refresh();
                }
            }));

        /// <summary>
        /// Dependency property for the FitToDataColumnWidth.
        /// </summary>
        public static readonly DependencyProperty FitToDataColumnWidthProperty =
            DependencyProperty.Register("FitToDataColumnWidth", typeof(bool), typeof(DashboardEjGrid),
            new PropertyMetadata(false, (obj, args) =>
            {
                DashboardEjGrid grid = obj as DashboardEjGrid;
                if (grid != null)
                {
                    // Column-width fitting changes layout only, so no designer notification is
                    // sent, just undo, dirty and refresh.
                    grid.AddToUndoStack(grid, "FitToDataColumnWidth", args.OldValue, args.NewValue);
                    grid.IsDirty = true;
                    grid.Refresh();
                }
            }));

        /// <summary>
        /// Dependency property for the Text wrapping availability of the grid.
        /// </summary>
        public static readonly DependencyProperty AllowTextWrapProperty =
            DependencyProperty.Register("AllowTextWrap", typeof(bool), typeof(DashboardEjGrid),
            new PropertyMetadata(false, (obj, args) =>
            {
                DashboardEjGrid grid = obj as DashboardEjGrid;
                if (grid != null)
                {
                    // Text wrapping changes row layout, so the grid is refreshed straight after
                    // the dirty flag is set.
                    grid.AddToUndoStack(grid, "AllowTextWrap", args.OldValue, args.NewValue);
                    grid.IsDirty = true;
                    grid.Refresh();
                }
            }));

        /// <summary>
        /// Dependency property for the FitToPage.
        /// </summary>
        public static readonly DependencyProperty FitToPageProperty =
            DependencyProperty.Register("FitToPage", typeof(bool), typeof(DashboardEjGrid),
            new PropertyMetadata(false, (obj, args) =>
            {
                DashboardEjGrid grid = obj as DashboardEjGrid;
                if (grid != null)
                {
                    // Fit-to-page is handled like the other layout switches: undo entry, dirty
                    // flag, then refresh.
                    grid.AddToUndoStack(grid, "FitToPage", args.OldValue, args.NewValue);
                    grid.IsDirty = true;
                    grid.Refresh();
                }
            }));

        /// <summary>
        /// Dependency property for the MultipleSelection.
        /// </summary>
        public static readonly DependencyProperty MultipleSelectionProperty =
            DependencyProperty.Register("MultipleSelection", typeof(bool), typeof(DashboardEjGrid),
            new PropertyMetadata(false, (obj, args) =>
            {
                DashboardEjGrid grid = obj as DashboardEjGrid;
                if (grid != null)
                {
                    grid.AddToUndoStack(grid, "MultipleSelection", args.OldValue, args.NewValue);
                    // The stored selection is cleared before the refresh, so items picked under
                    // the previous single or multiple mode are not carried into the new mode.
                    grid.SelectedValues = null;
                    grid.IsDirty = true;
                    grid.Refresh();
                }
            }));

        /// <summary>
        /// Dependency property for the MasterFilterKey.
        /// </summary>
        public static readonly DependencyProperty MasterFilterKeyProperty =
            DependencyProperty.Register("MasterFilterKey", typeof(string), typeof(DashboardEjGrid), new PropertyMetadata(string.Empty));


        /// <summary>
        /// Dependency property for the EnableFilterKey.
        /// </summary>
        public static readonly DependencyProperty EnableFilterKeyProperty =
            DependencyProperty.Register("EnableFilterKey", typeof(bool), typeof(DashboardEjGrid), new PropertyMetadata(false));

        /// <summary>
        /// Dependency property for the CrossDataSourceFilter.
        /// </summary>
        public static readonly DependencyProperty IsCrossDataSourceFilterProperty = DependencyProperty.Register("IsCrossDataSourceFilter", typeof(bool), typeof(DashboardEjGrid), new PropertyMetadata(true, (obj, args) =>
        {
            var grid = obj as DashboardEjGrid;
            if (grid != null)
            {
                // The cross-data-source setting defaults to true. A change adds no undo entry and
                // only marks the widget dirty.
                grid.IsDirty = true;
            }

        }));

        /// <summary>
        /// Dependency property for ShowHorizontalLine.
        /// </summary>
        public static readonly DependencyProperty ShowHorizontalLineProperty =
            DependencyProperty.Register("ShowHorizontalLine", typeof(bool), typeof(DashboardEjGrid),
            new PropertyMetadata(true, (obj, args) =>
            {
                DashboardEjGrid grid = obj as DashboardEjGrid;
                if (grid != null)
                {
                    // Grid-line visibility is recorded for undo, then the grid refreshes to redraw
                    // or hide the horizontal lines.
                    grid.AddToUndoStack(grid, "ShowHorizontalLine", args.OldValue, args.NewValue);
                    grid.IsDirty = true;
                    grid.Refresh();
                }
            }));

        /// <summary>
        /// Dependency property for ShowVerticalLine.
        /// </summary>
        public static readonly DependencyProperty ShowVerticalLineProperty =
            DependencyProperty.Register("ShowVerticalLine", typeof(bool), typeof(DashboardEjGrid),
            new PropertyMetadata(true, (obj, args) =>
            {
                DashboardEjGrid grid = obj as DashboardEjGrid;
                if (grid != null)
                {
                    // This mirrors the horizontal-line callback for vertical lines.
                    grid.AddToUndoStack(grid, "ShowVerticalLine", args.OldValue, args.NewValue);
                    grid.IsDirty = true;
                    grid.Refresh();
                }
            }));

        /// <summary>
        /// Dependency property for ShowSummaryCountRow.
        /// </summary>
        public static readonly DependencyProperty ShowRowSummaryProperty =
            DependencyProperty.Register("ShowRowSummary", typeof(bool), typeof(DashboardEjGrid),
            new PropertyMetadata(false, (obj, args) =>
            {
                DashboardEjGrid grid = obj as DashboardEjGrid;
                if (grid != null)
                {
                    grid.AddToUndoStack(grid, "ShowRowSummary", args.OldValue, args.NewValue);
                    grid.IsDirty = true;
                    // A refresh happens only when SummaryRows holds at least one row. With a null
                    // or empty list, toggling the summary only records undo and marks the widget
                    // dirty.
                    if (grid.SummaryRows != null && grid.SummaryRows.Count != 0)
                    {
                        grid.Refresh();
                    }
                }
            }));

        /// <summary>
        /// Dependency property for EnableTreeViewFilter.
        /// </summary>
        public static readonly DependencyProperty EnableTreeViewFilterProperty =
            DependencyProperty.Register("EnableTreeViewFilter", typeof(bool), typeof(DashboardEjGrid),
            new PropertyMetadata(true, (obj, args) =>
            {
                DashboardEjGrid grid = obj as DashboardEjGrid;
                // Nothing happens unless the grid has both a data engine and a dashboard report,
                // because the steps below read the active report and ask the engine for new
                // columns.
                if (grid != null && grid.DataEngine != null && grid.CurrentDashboardReport != null)
                {
                    // The callback acts only when the value really changed. Both values are
                    // unboxed as bool because the property is registered with type bool.
                    if (grid != null && grid.DataEngine != null && (bool)args.OldValue != (bool)args.NewValue)
                    {
                        grid.IsDirty = true;
                        if (args.NewValue != null && args.OldValue != null)
                        {
                            grid.AddToUndoStack(grid, "EnableTreeViewFilter", args.OldValue, args.NewValue);
                        }
                        // The new setting is copied onto the active report, so the report itself
                        // carries the tree-view filter state, not only the control.
                        RelationalReport activeReport = grid.CurrentDashboardReport.ActiveReport;
                        if (activeReport != null)
                        {
                            activeReport.EnableTreeViewFilter = (bool)args.NewValue;
                            List<SchemaInfo> schemaInfos = new List<SchemaInfo>();
                            // Column and row elements are merged into one list so that a single
                            // check covers every axis of the report.
                            schemaInfos.AddRange(activeReport.ColumnElements.Concat(activeReport.RowElements));
                            // Active columns are recomputed only when some element has a top-N or
                            // condition filter. Otherwise toggling the tree-view filter changes
                            // only the report flag.
                            if (schemaInfos.Any(i => i.IsTop || i.HasCondition) && _mainWindow.DashboardDesigner !=null)
                            {
                                try
                                {
                                    // The engine builds the active-column result for the active
                                    // report, with no column argument, and the report is then
                                    // handed that result through OnActiveColumnsChanged.
                                    grid.CurrentDashboardReport.OnActiveColumnsChanged(grid.DataEngine.NotifyOnActiveColumnsChanged(grid.CurrentDashboardReport.ActiveReport, null));
                                }
                                catch (NullReferenceException e)
                                {
                                    // A null-reference or null-argument failure while recomputing
                                    // is logged together with the server-mode provider's generated
                                    // query text. The toggle itself has already been applied to
                                    // the report.
                                    ExceptionLog.WriteExceptionLog(e, grid.DataEngine.ServerModeDataProvider.GeneratedQueryText);
                                }
                                catch (ArgumentNullException e)
                                {
                                    ExceptionLog.WriteExceptionLog(e, grid.DataEngine.ServerModeDataProvider.GeneratedQueryText);
                                }
                            }
                        }
                    }
                }
            }));

        /// <summary>
        /// Dependency property for IsMeasureData.
        /// </summary>
        public static readonly DependencyProperty IsMeasureDataProperty = DependencyProperty.Register("IsMeasureData", typeof(bool), typeof(DashboardEjGrid), new PropertyMetadata(false));

        /// <summary>
        /// Dependency property for IsHiddenColumns.
        /// </summary>
        public static readonly DependencyProperty IsHiddenColumnsProperty = DependencyProperty.Register("IsHiddenColumns", typeof(bool), typeof(DashboardEjGrid), new PropertyMetadata(false));
        #endregion

        #region Properties
        /// <summary>
        /// Property accessor for the MasterData to filter.
        /// </summary>
        internal List<ItemSelection> SelectedValues { get; set; }

        /// <summary>
        /// Property accessor for the SelectedFilterInfo.
        /// </summary>
        public List<SelectedFilterValue> SelectedFilterInfo { get; set; }

        /// <summary>
        /// Property accessor for the SortingMeasureAlias.
        /// </summary>
        public HeaderAliasPair GridSortingMeasureName
        {
            get; set;
        }

        /// <summary>
        /// Property accessor for the GridSortingDimensionName.
        /// </summary>
        public HeaderAliasPair GridSortingDimensionName
        {
            get; set;
        }

        /// <summary>
        /// Property accessor for the SortType.
        /// </summary>
        public BarChartSortType SortType
        {
            get; set;
        }

        /// <summary>
        /// Property accessor for the AllowFilter.
        /// </summary>
        public bool AllowFilter
        {
            // Unlike the other accessors in this region, AllowFilter reads and writes through its
            // dependency property, so setting it runs the callback above: undo entry, dirty flag,
            // optional designer notice, then refresh.
            get { return (bool)GetValue(AllowFilterProperty); }
            set { SetValue(AllowFilterProperty, value); }
        }

        /// <summary>
        /// Property accessor for the AllowPaging.
        /// </summary>
        public bool AllowPaging
        {
            get; set;
        }

        /// <summary>
        /// Property accessor for the AllowMasterFilter.
        /// </summary>
        public bool AllowMasterFilter
        {
            get; set;
        }

        /// <summary>
        /// Property accessor for the AllowMeasureSort.
        /// </summary>
        public bool AllowMeasureSort
        {
            get; set;
        }

        /// <summary>
        /// Property accessor for the AllowSorting.
        /// </summary>
        public bool AllowSorting
        {
            get; set;
        }

        /// <summary>
        ///Gets or sets a value whether the Header is fit to Data.
        /// </summary>
        public bool FitToDataColumnWidth
        {
            get; set;
        }

        /// <summary>
        /// Property accessor for the AllowTextWrap.
        /// </summary>
        public bool AllowTextWrap
        {
            get; set;
        }

        /// <summary>
        /// Property accessor for the FitToPage.
        /// </summary>
        public bool FitToPage
        {
            get; set;
        }

        /// <summary>
        /// Property accessor for the MultipleSelection.
        /// </summary>
        public bool MultipleSelection
        {
            get; set;
        }

        /// <summary>
        /// Property accessor for the MasterFilterKey.
        /// </summary>
        public string MasterFilterKey
        {
            get; set;
        }

        /// <summary>
        /// Property accessor for the EnableFilterKey.
        /// </summary>
        public bool EnableFilterKey
        {
            get; set;
        }

        /// <summary>
        /// Property accessor for the CrossDataSourceFilter.
        /// </summary>
        public bool IsCrossDataSourceFilter
        {
            get; set;
        }

        /// <summary>
        /// Property acccessor for ShowHorizontalLine.
        /// </summary>
        public bool ShowHorizontalLine
        {
            get; set;
        }

        /// <summary>
        /// Property acccessor for ShowVerticalLine.
        /// </summary>
        public bool ShowVerticalLine
        {
            get; set;
        }

        /// <summary>
        /// Property acccessor for ShowSummaryCountRow.
        /// </summary>
        public bool ShowRowSummary
        {
            get; set;
        }

        /// <summary>
        /// Property acccessor for SummaryRows.
        /// </summary>
        public List<SummaryRow> SummaryRows
        {
            // The ShowRowSummary callback reads this list and refreshes the grid only when it
            // holds at least one row.
            get; set;
        }

        /// <summary>
        /// Property acccessor for EnableTreeViewFilter.
        /// </summary>
        public bool EnableTreeViewFilter
        {
            get; set;
        }

        /// <summary>
        /// Property acccessor for IsMeasureData.
        /// </summary>
        public bool IsMeasureData
        {
            get; set;
        }

        public bool IsHiddenColumns
        {
            get; set;
        }

        #endregion

        #region ...Methods...

        /// <summary>
        /// Gets the Color for highlight.
        /// </summary>
        /// <param name="hexCode">color hexcode value could be like #FFOOFF.</param>
        /// <param name="coeff">value to return darker color corresponding to the value.</param>
        /// <returns> Returns the formatted value. </returns>
        private static string GetColor(string hexCode, double coeff)
        {
            // Characters 3–4, 5–6 and 7–8 are read as red, green and blue, so the input must be in
            // #AARRGGBB form with at least nine characters, and the alpha pair at 1–2 is skipped.
            // For example, "#FF336699" gives R=0x33, G=0x66, B=0x99.
            var R = Convert.ToByte(int.Parse(hexCode.Substring(3, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture));
            var G = Convert.ToByte(int.Parse(hexCode.Substring(5, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture));
            var B = Convert.ToByte(int.Parse(hexCode.Substring(7, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture));
            Color color = Color.FromRgb(R, G, B);
            double h, s, l;
            // Rgb2Hsl splits the colour into h, s and l. Only l is changed below, so hue and
            // saturation carry over unchanged.
            Rgb2Hsl(color, out h, out s, out l);
            // coeff is added to the lightness, so a negative coeff moves towards dark and a
            // positive one towards light.
            var inc = l + coeff;
            // A negative lightness is lifted by adding 1 to coeff until it is no longer negative.
            // For example, l = 0.3 and coeff = -0.5 gives -0.2, then coeff becomes 0.5 and the
            // lightness 0.8. A result above the upper end is not adjusted here.
            while (inc < 0)
            {
                coeff = coeff + 1;
                inc = l + coeff;
            }
            color = Hsl2Rgb(h, s, inc);
            // WPF's Color.ToString yields "#AARRGGBB" for a colour built with FromRgb.
            // Substring(3) drops the '#' and the alpha pair, so the returned value is a
            // seven-character "#RRGGBB".
            hexCode = "#" + color.ToString().Substring(3);
            return hexCode;
        }

        /// <summary>
        /// Applies the order for the table.
        /// </summary>
        /// <param name="table">The table instance.</param>
        /// <param name="elements">The elements whose sort direction is applied.</param>
        /// <returns>The table whose order is changed for as per User.</returns>
        private static DataTable ApplyDefaultSort(DataTable table, List<SchemaInfo> elements)
        {
            // Only dimension columns that have a sort direction and whose DataType is not "object"
            // take part in the sort. Measures and unsorted dimensions keep the table's order.
            List<SchemaInfo> schemaInfos = elements.Where(ele => ele.ColumnType == FieldType.Dimension && ele.DataType != "object" && ele.SortDirection != SortDirection.None).ToList();
            if (schemaInfos.Count == 0)
            {
                // With no sortable columns, the same table instance is returned untouched and its
                // DefaultView.Sort is left as it was.
                return table;
            }
            StringBuilder exp = new StringBuilder();
            // Aggregate passes one StringBuilder through GenerateColumnFilterExpression for each
            // column in list order. Earlier columns are therefore the primary sort keys.
            exp = schemaInfos.Aggregate(exp, (current, element) => GenerateColumnFilterExpression(element, current));
            // For two columns the expression looks like "[Region] Asc , [Year] Desc". Setting it
            // on DefaultView also leaves that sort on the input table's view.
            table.DefaultView.Sort = exp.ToString();
            // ToTable creates a new DataTable whose rows are in the view's sorted order. Callers
            // must use the returned table, not the one they passed in.
            return table.DefaultView.ToTable();
        }

        /// <summary>
        /// Generating the sort Excpression.
        /// </summary>
        /// <param name="info">The Schemainfo which implements the data sort.</param>
        /// <param name="expr">Stringbuilder Instance to concat the Sorting key and Sorting order/.</param>
        /// <returns>String format of the sort expression.</returns>
        private static StringBuilder GenerateColumnFilterExpression(SchemaInfo info, StringBuilder expr)
        {
            // The " , " separator is added only when something is already in the builder, so the
            // first column has no leading comma.
            if (expr.Length > 0)
            {
                expr.Append(" , ");
            }

            var name = info.UniqueColumnName;
            // The name is wrapped in brackets so column names with spaces or symbols are valid in
            // a DataView sort. Any direction other than Ascending is written as "Desc", and None
            // never reaches here because ApplyDefaultSort filters it out.
            expr.Append("[" + name + "]" + " " + ((info.SortDirection == SortDirection.Ascending) ? "Asc" : "Desc"));
            return expr;
        }
        #endregion

        #region Gradient coloring
        /// <summary>
        /// Gets the color for the gradient.
        /// </summary>
        /// <param name="light">Lightest color hex value.</param>
        /// <param name="dark">Dark color hex value.</param>
        /// <param name="coefficient">Index of the record on each column.</param>
        /// <returns>Combined hex value of the light and dark to change as gradient.</returns>
        public static string GetGradColor(string light, string dark, double coefficient)
        {
            // Both colours are parsed in the same #AARRGGBB layout as in GetColor, reading
            // characters 3–8 and ignoring the alpha pair.
            var lR = Convert.ToByte(int.Parse(light.Substring(3, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture));
            var lG = Convert.ToByte(int.Parse(light.Substring(5, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture));
            var lB = Convert.ToByte(int.Parse(light.Substring(7, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture));
            var dR = Convert.ToByte(int.Parse(dark.Substring(3, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture));
            var dG = Convert.ToByte(int.Parse(dark.Substring(5, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture));
            var dB = Convert.ToByte(int.Parse(dark.Substring(7, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture));

            // A negative coefficient is raised to 0, which yields the light colour exactly. A
            // value above 1 is not capped, so it extrapolates past the dark colour and relies on
            // the per-channel clamp below.
            if (coefficient < 0)
            {
                coefficient = 0;
            }
            // This is linear interpolation per channel: light + coefficient × (dark − light). For
            // example, lR = 200, dR = 100 and coefficient 0.25 gives 175. The Min/Max clamp below
            // keeps a result outside 0–255 a valid byte before it is rounded.
            var r = lR + (coefficient * (dR - lR));
            var g = lG + (coefficient * (dG - lG));
            var b = lB + (coefficient * (dB - lB));
            // Math.Round on a decimal uses banker's rounding by default, so a channel of 174.5
            // becomes 174 and 175.5 becomes 176.
            var rFinal = Convert.ToByte(Math.Round((decimal)Math.Min((byte)255, Math.Max((byte)0, r))));
            var gFinal = Convert.ToByte(Math.Round((decimal)Math.Min((byte)255, Math.Max((byte)0, g))));
            var bFinal = Convert.ToByte(Math.Round((decimal)Math.Min((byte)255, Math.Max((byte)0, b))));
            // The same ToString and Substring(3) step as in GetColor strips the alpha pair and
            // returns "#RRGGBB".
            return "#" + Color.FromRgb(rFinal, gFinal, bFinal).ToString().Substring(3);
        }
        #endregion

        /// <summary>
        /// Gets KPI measure Filtered Table.
        /// </summary>
        /// <param name="dataSource">The datasource.</param>
        /// <param name="templateColumns">The Template Columns from report.</param>
        /// <returns>Filtered data Source.</returns>
        private static DataTable GetKpiMeasureFilteredTable(DataTable dataSource, Dictionary<string, ConditionalFormatSettings> templateColumns)
        {
            // Each template column whose grid template is a measure filter with filter info
            // narrows the table in turn. Columns without one are skipped.
            foreach (var templateColumn in templateColumns)
            {
                if (templateColumn.Value.GridTemplateColumn != null && templateColumn.Value.GridTemplateColumn.IsMeasureFilter && templateColumn.Value.GridTemplateColumn.MeasureFilterInfo != null)
                {
                    // The expression is rebuilt for each column, so one column's condition is
                    // never appended to another's.
                    string expr = string.Empty;
                    if (templateColumn.Value.GridTemplateColumn.IsMeasureFilter)
                    {
                        var condition = RelationalEngine.GetSelectedCondition(templateColumn.Value.GridTemplateColumn.MeasureFilterInfo.Conditions);
                        // The dictionary key is used as the DataTable column name in the filter
                        // expression, so it must match a column in dataSource.
                        var headerName = templateColumn.Key;
                        switch (condition)
                        {
                            // Both bounds are inclusive. Values "10" and "50" on column Sales give
                            // "[Sales]>=10 AND [Sales]<=50".
                            case "Is between":
                                expr += "[" + headerName + "]>=" + templateColumn.Value.GridTemplateColumn.MeasureFilterInfo.Values[0] + " AND [" + headerName + "]<=" +
                                    templateColumn.Value.GridTemplateColumn.MeasureFilterInfo.Values[1];
                                break;
                            case "Is not between":
                                // This keeps rows at or beyond either bound, so the bound values
                                // themselves (10 and 50 in the example above) also pass.
                                expr += "[" + headerName + "]<=" + templateColumn.Value.GridTemplateColumn.MeasureFilterInfo.Values[0] + " OR [" + headerName + "]>=" +
                                    templateColumn.Value.GridTemplateColumn.MeasureFilterInfo.Values[1];
                                break;
                            default:
                                // Any other condition string is inserted directly as the operator.
                                // For example, ">" with value "100" gives "[Sales]>100". Values
                                // are concatenated as raw text, so they must already be valid
                                // DataColumn expression literals.
                                expr += "[" + headerName + "]" + condition + templateColumn.Value.GridTemplateColumn.MeasureFilterInfo.Values[0];
                                break;
                        }
                        dataSource.DefaultView.RowFilter = expr;
                        // ToTable materialises the filtered rows into a new table. The next
                        // column's filter then runs on that result, so the filters of several
                        // columns combine as AND.
                        dataSource = dataSource.DefaultView.ToTable();
                    }
                }
            }
            // If no template column carries a measure filter, the original table is returned as it
            // was passed in.
            return dataSource;
        }

        /// <summary>
        /// Returns whether raw, ungrouped data may be shown. It gives false after a warning when
        /// any initial filter is top-N, returns the user's Yes/No answer when aggregated expression
        /// columns exist, and gives true otherwise.
        /// </summary>
        private bool IsNeedToGetDataWithoutGrouping(RelationalReport relationalReport)
        {
            if (DataEngine != null)
            {
                // The top-N initial-filter check runs first and returns immediately, so the user
                // is never asked about expression columns in that case.
                if (DataEngine.InitialFilterList.Any(initialFilter => initialFilter.IsTop))
                {
                    AlertBox.Show(ResourceWrapper.AlertMessageforRawDataModeWithTopNInitialfilter, MessageBoxButton.OK, MessageBoxImage.Warning);
                    return false;
                }
            }
            if (relationalReport != null)
            {
                // Only column and row elements are examined. These aggregated expression columns
                // are the same kind that SetRawDataState removes when the report is in raw-data
                // mode.
                if (relationalReport.ColumnElements.Concat(relationalReport.RowElements).Any(columnSchema => columnSchema.IsExpression && columnSchema.IsAggregation))
                {
                    // The Yes/No dialog result becomes the return value, so choosing No keeps the
                    // current mode.
                    return AlertBox.Show(ResourceWrapper.RemoveAlertMessageForRawData, MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes;
                }
            }
            return true;
        }

        /// <summary>
        /// Set state for Dimension, Measure when IsRawData is changed.
        /// </summary>
        /// <param name="relationalReport">The relational report instance.</param>
        private void SetRawDataState(RelationalReport relationalReport)
        {
            // A report with no column, row or KPI elements has nothing to adjust, and the method
            // returns before any notification is sent.
            if (relationalReport.ColumnElements.Count == 0 && relationalReport.RowElements.Count == 0 && relationalReport.KpiElements.Count == 0)
            {
                return;
            }

            // This list collects every element to be removed from the report after the pass, so
            // the report's collections are not changed while they are being enumerated.
            List<SchemaInfo> schemaInfos = new List<SchemaInfo>();
            foreach (var columnSchema in relationalReport.ColumnElements.Concat(relationalReport.RowElements))
            {

                // Aggregated expression columns are collected for removal only in raw-data mode.
                // In grouped mode they stay.
                if (columnSchema.IsExpression && columnSchema.IsAggregation && relationalReport.IsRawData)
                {
                    schemaInfos.Add(columnSchema);
                }
                switch (columnSchema.CustomColumnType)
                {
                    case FieldType.Dimension:
                    case FieldType.Date:
                        // Dimension and date columns lose any top-N and condition filter,
                        // including the selected values, whichever way the mode is switching.
                        columnSchema.IsTop = false;
                        columnSchema.TopMeasureName = null;
                        columnSchema.TopCount = 0;
                        columnSchema.HasCondition = false;
                        columnSchema.ConditionMeasureName = null;
                        columnSchema.Values.Clear();
                        // The two flags were just cleared, so only IsSelectAllForAllowFilter
                        // decides whether the column stops being a filter.
                        if (!columnSchema.IsTop && !columnSchema.HasCondition && columnSchema.IsSelectAllForAllowFilter)
                        {
                            columnSchema.IsFilter = false;
                        }
                        // In raw mode a custom sort is replaced by a plain ascending sort and its
                        // sorting info is dropped.
                        if (relationalReport.IsRawData && columnSchema.IsCustomSortApplied)
                        {
                            columnSchema.SortDirection = SortDirection.Ascending;
                            columnSchema.IsCustomSortApplied = false;
                            columnSchema.SortingInfo = null;
                        }
                        break;
                    case FieldType.Measure:
                    case FieldType.YearPeriod:
                        // Measures switch between Raw and DefaultSum summaries. Raw data is sorted
                        // ascending by default, while grouped data goes back to unsorted.
                        columnSchema.SummaryType = relationalReport.IsRawData ? SummaryType.Raw : SummaryType.DefaultSum;
                        columnSchema.SortDirection = relationalReport.IsRawData ? SortDirection.Ascending : SortDirection.None;
                        
                        // A measure filter's column info is given the same summary type as the
                        // measure, so the filter evaluates values the same way the column does.
                        if (columnSchema.IsMeasureFilter)
                        {
                            if (relationalReport.IsRawData)
                            {
                                columnSchema.FilterInfo.ColumnInfo.SummaryType = SummaryType.Raw;
                            }
                            else
                            {
                                columnSchema.FilterInfo.ColumnInfo.SummaryType = SummaryType.DefaultSum;
                            }
                        }
                        break;
                }
            }
            if (relationalReport.KpiElements.Count > 0)
            {
                List<SchemaInfo> invalidKpi = new List<SchemaInfo>();
                // Each KPI's actual and target columns get the summary type matching the mode, in
                // the same way as plain measures.
                foreach (var item in relationalReport.KpiElements)
                {
                    if (relationalReport.IsRawData)
                    {
                        item.KpiInfo.ActualColumn.SummaryType = SummaryType.Raw;
                        item.KpiInfo.TargetColumn.SummaryType = SummaryType.Raw;
                    }
                    else
                    {
                        item.KpiInfo.ActualColumn.SummaryType = SummaryType.DefaultSum;
                        item.KpiInfo.TargetColumn.SummaryType = SummaryType.DefaultSum;
                    }
                    // A KPI whose actual or target column is one of the expression columns being
                    // removed is marked for removal too. If both match, it is added twice.
                    schemaInfos.ForEach(schema =>
                    {
                        if (schema.UniqueColumnName == item.KpiInfo.ActualColumn.UniqueColumName || schema.UniqueColumnName == item.KpiInfo.TargetColumn.UniqueColumName)
                        {
                            invalidKpi.Add(item);
                        }
                    });
                }
                // KPIs are added after the loop, so the ForEach above compares only against
                // expression columns and never against other KPIs.
                schemaInfos.AddRange(invalidKpi);
            }
            // Each collected element is removed from all three collections because it may sit in
            // any of them. Removing an item that is absent, or a duplicate entry, does nothing.
            foreach (SchemaInfo item in schemaInfos)
            {
                relationalReport.ColumnElements.Remove(item);
                relationalReport.RowElements.Remove(item);
                relationalReport.KpiElements.Remove(item);
            }
            // The notifications run only after every edit, so the report, the designer's active
            // columns and the refreshed controls all see the final state.
            CurrentDashboardReport.NotifyOnReportChanged();
            (Application.Current.MainWindow as MainWindow).DashboardDesigner.NotifyActiveColumnChanged(DataEngine, CurrentDashboardReport, null);
            DashboardDesigner.RefreshControls(this);
        }
    }
}
