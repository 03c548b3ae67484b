/*
 * Builds and maintains a bubble-map widget that is shown as generated HTML and script in an
 * embedded browser. GetBubbleMap serializes the map settings to JSON. When no report data is bound
 * it produces a plain shape layer; otherwise it builds a data layer from ItemsSource, with bubble
 * sizes taken from the container size. It then wraps the result with a tooltip template, a sized
 * container div and a startup script. DataEngineActiveColumnsChanged filters engine updates down
 * to this widget's report, cleans the rows, stores them in ItemsSource and calls Refresh, and
 * filter, master and reset changes also end in Refresh. BubbleColor changes are pushed into the
 * live page by script instead of rebuilding it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.Script.Serialization;
using System.Windows;
using System.Windows.Media;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.DesignLayout;
using DashboardApplication.Localization;
using DashboardApplication.Modules.Controls.Themes;
using DashboardApplication.Views;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.JavaScript.DataVisualization.Models;
using Syncfusion.Dashboard.JavaScript.Shared.Serializer;

namespace DashboardApplication.Modules.Controls
{
    /// <summary>
    /// Class Implementation for Bubble Map and related methods.
    /// </summary>
    [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
    public class DashboardEjBubbleMap : DashboardEjMapCommon
    {
        /// <summary>
        /// Identifies <see cref="BubbleColorProperty"/>
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        public static readonly DependencyProperty BubbleColorProperty =
            DependencyProperty.Register("BubbleColor", typeof(Brush), typeof(DashboardEjBubbleMap), new PropertyMetadata((Brush)new BrushConverter().ConvertFromString("#77A7FB"), (obj, args) =>
                    {
                        // Runs on every BubbleColor change and records the old and new values on
                        // the undo stack before marking the control dirty.
                        var control = obj as DashboardEjBubbleMap;
                        control.AddToUndoStack(control, "BubbleColor", args.OldValue, args.NewValue);
                        if (control != null)
                        {
                            control.IsDirty = true;

                            // Do not call update function if the value is same as before.
                            if (!args.NewValue.Equals(args.OldValue) && control.DataEngine != null && control.WebBrowser != null)
                            {
                                // Brush.ToString yields "#AARRGGBB", and Remove(1, 2) drops the
                                // alpha digits, so "#FF112233" becomes "#112233" before it is
                                // lowercased and passed to PropertyInjector.
                                control.WebBrowser.ExecuteScriptAsync("PropertyInjector('BubbleColor','" + control.BubbleColor.ToString().Remove(1, 2).ToLowerInvariant() + "')");
                            }
                        }
                    }));

        /// <summary>
        /// Identifies <see cref="LinkedReportProperty"/>
        /// </summary>
        public static readonly DependencyProperty LinkedReportProperty =
            DependencyProperty.Register("LinkedReport", typeof(string), typeof(DashboardEjBubbleMap), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Identifies <see cref="IsReportLinkedProperty"/>
        /// </summary>
        public static readonly DependencyProperty IsReportLinkedProperty =
            DependencyProperty.Register("IsReportLinked", typeof(bool), typeof(DashboardEjBubbleMap), new PropertyMetadata(true));

        /// <summary>
        /// Gets or sets the Bubble color property as brush value, by default color is blue.
        /// </summary>
        public Brush BubbleColor
        {
            get
            {
                return (Brush)GetValue(BubbleColorProperty);
            }

            set
            {
                SetValue(BubbleColorProperty, value);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DashboardEjBubbleMap"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        public DashboardEjBubbleMap()
        {
            // The constructor only wires the load and resize handlers and tags the control type;
            // the page itself is built later by GetBubbleMap.
            Loaded += DashboardEjBubbleMap_Loaded;
            SizeChanged += DashboardEjBubbleMap_SizeChanged;
            ControlType = ControlTypeConstants.EjBubbleMap;
        }

        private void DashboardEjBubbleMap_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Any resize turns the loading indicator on; this handler does not turn it off again.
            ShowLoadingIndicator = true;
        }

        /// <summary>
        /// Invoked the <see cref="FrameworkElement.Loaded"/> event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        private void DashboardEjBubbleMap_Loaded(object sender, RoutedEventArgs e)
        {
            // Mouse interaction with the embedded page is enabled only while the control is in
            // design mode.
            WebBrowser.IsEnabled = IsInControlDesign;
        }

        /// <summary>
        /// Gets or sets the LinkedReport for <see cref="DashboardEjBubbleMap "/>.
        /// </summary>
        public string LinkedReport
        {
            get { return (string)GetValue(LinkedReportProperty); }
            set { SetValue(LinkedReportProperty, value); }
        }

        /// <summary>
        /// Gets or sets the IsReportLinked for <see cref="DashboardEjBubbleMap"/>.
        /// </summary>
        public bool IsReportLinked
        {
            get { return (bool)GetValue(IsReportLinkedProperty); }
            set { SetValue(IsReportLinkedProperty, value); }
        }

        /// <summary>
        /// Clear the selected filter for  <see cref="DashboardEjBubbleMap"/>.
        /// </summary>
        public override void ClearFilter()
        {
            // With SelectedFilterInfo null, the rebuilt script passes "[]" to mapShapeSelect, so
            // no shape starts out selected.
            SelectedFilterInfo = null;
            Refresh();
        }

        /// <summary>
        ///  Override method for the Action when <see cref="DashboardEjBubbleMap"/> ismaster changed.
        /// </summary>
        /// <param name="changedValue"></param>
        public override void OnIsMasterChanged(bool changedValue)
        {
            // Turning master filtering off drops the selection through ClearFilter, which
            // refreshes, and turning it on refreshes directly. Either way the refresh happens
            // before the base handler runs.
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
        /// Builds the bubble map page from the map shape json files.
        /// </summary>
        /// <returns>The bubble map html and script.</returns>
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        internal string GetBubbleMap()
        {
            // The method returns the full page body, or null only if serialization produced an
            // empty string.
            var objectSerializer = new SerializeObject();
            var mapDimensions = new List<string>();
            var serializedObject = string.Empty;
            // The zoom and navigator settings are shared by both the placeholder map and the
            // data-bound map built below.
            var zoomSettings = new ZoomSettings { Level = 1, MaxValue = 30, Factor = 0.1, EnableZoom = true };
            var navigator = new NavigationControl { EnableNavigation = false, Content = "navigator", DockPosition = DockPosition.BottomRight };
            // Placeholder map holding a single gray shape layer with no data, used when no report
            // data is available.
            EjMap = new MapProperties();
            EjMap.Background = Brushes.White.ToString();
            EjMap.EnableAnimation = true;
            EjMap.Layers = new List<ShapeLayer>();
            EjMap.NavigationControl = navigator;
            EjMap.ZoomSettings = zoomSettings;

            var shapeSettings = new ShapeSetting { Fill = "#E0E0E0", StrokeThickness = 0.25, Stroke = "#FFFFFF", HighlightStroke = "#6F6F79", ValuePath = "name", HighlightColor = "gray" };
            var legendSettings = new MapLegendSetting { };
            // Path choice: a custom shape with a ShapePath uses that file, and a custom shape
            // without one uses JsonShapes/<Shape.Name>.json. A non-custom shape with a null Shape
            // uses the world countries file, and any other non-custom shape uses its Shape.Name
            // file.
            var shapePath = IsCustomShape ? !string.IsNullOrEmpty(ShapePath) ? ShapePath : AppDomain.CurrentDomain.BaseDirectory + "JsonShapes//" + Shape.Name + ".json" : Shape == null ? AppDomain.CurrentDomain.BaseDirectory + "JsonShapes//WorldMap_Countries.json" : AppDomain.CurrentDomain.BaseDirectory + "JsonShapes//" + Shape.Name + ".json";
            // The default shape is assigned after the path is computed, so the data branch below
            // can rely on Shape.Name.
            Shape = Shape != null ? Shape : new ShapeDataItem { Name = "WorldMap_Countries", DisplayName = ResourceWrapper.MapDisplayNameWorldCountries };
            var labelSettings = new MapLabelSetting { ShowLabels = ShowDataLabel, LabelPath = DataLabelPath };
            // File.ReadAllText throws if the chosen shape file does not exist, which aborts the
            // whole build.
            EjMap.Layers.Add(new ShapeLayer
            {
                LabelSettings = labelSettings,
                EnableSelection = IsMasterFilter,
                ShapeSettings = shapeSettings,
                ShapeData = File.ReadAllText(shapePath).Trim()
            });

            // This placeholder JSON is overwritten below whenever a dashboard report is present.
            serializedObject = objectSerializer.SerializeToJson(EjMap);

            if (CurrentDashboardReport != null)
            {
                ////updating binding here, for first time wizard call refresh() so data not exists only 
                var currentReport = CurrentDashboardReport.Reports[Convert.ToString(Tag, CultureInfo.InvariantCulture)];
                // A data-bound map needs at least one measure column, at least one dimension row
                // element and a non-empty ItemsSource.
                if (currentReport != null && currentReport.ColumnElements.Count > 0 && currentReport.RowElements.Count > 0 && ItemsSource != null && ItemsSource.Rows.Count > 0)
                {
                    // Every dimension name goes into window.mapDimension in the startup script,
                    // but only the first one binds rows to shapes.
                    currentReport.RowElements.ForEach(i => mapDimensions.Add(i.UniqueColumnName));
                    EjMap = new MapProperties();
                    EjMap.NavigationControl = navigator;
                    EjMap.ShapeSelected = "maponclick";
                    EjMap.ZoomSettings = zoomSettings;
                    EjMap.OnRenderComplete = "widgetRenderComplete";
                    // The first dimension serves as both the shape ID path and the value path, so
                    // each data row is matched to a shape by that column.
                    ShapeIDPath = currentReport.RowElements[0].UniqueColumnName;
                    ValuePath = currentReport.RowElements[0].UniqueColumnName;
                    EjMap.Layers = new List<ShapeLayer>();
                  
                    // tempTable starts as the same object as ItemsSource, so setting the sort
                    // changes ItemsSource's default view. ToTable then returns a new table sorted
                    // by the first column in ascending order.
                    var tempTable = ItemsSource;
                    tempTable.DefaultView.Sort = "[" + tempTable.Columns[0].ColumnName + "] ASC";
                    tempTable = tempTable.DefaultView.ToTable();

                    if (BubbleColor == null)
                    {
                        BubbleColor = (Brush)new BrushConverter().ConvertFromString("#77A7FB");
                    }

                    // HighlightStroke goes through the same alpha-stripping Remove(1, 2) as the
                    // bubble color.
                    var repShapeSettings = new ShapeSetting { ValuePath = ValuePath, ColorValuePath = ValuePath, Fill = "#E0E0E0", StrokeThickness = 0.25, Stroke = "#FFFFFF", HighlightStroke = Brushes.GreenYellow.ToString().Remove(1, 2), EnableGradient = false };

                    // Bubble sizes scale with the smaller container side. For example, with a 400
                    // by 600 container the minimum is 400 × 0.005 = 2 and the maximum is 400 ×
                    // 0.05 = 20.
                    var mapAvailableHeight = MapContainerHeight < MapContainerWidth ? MapContainerHeight : MapContainerWidth;

                    var bubbleSettings = new BubbleSetting
                    {
                        ShowBubble = true,
                        ValuePath = currentReport.ColumnElements[0].UniqueColumnName,
                        MinValue = (mapAvailableHeight * 0.005),
                        MaxValue = (mapAvailableHeight * 0.05),
                        Color = BubbleColor == null ? Brushes.Blue.ToString().Remove(1, 2) : BubbleColor.ToString().Remove(1, 2),
                        BubbleOpacity = 0.6
                    };

                    // When Field is null or empty, GetShapePropertyPath is given the shape file
                    // path; Field is then read for AlternatePropertyPath and ShapePropertyPath.
                    if (Field == null || Field.Count == 0)
                    {
                        string path = IsCustomShape && !string.IsNullOrEmpty(ShapePath) ? ShapePath : AppDomain.CurrentDomain.BaseDirectory + "JsonShapes//" + Shape.Name + ".json";
                        GetShapePropertyPath(path);
                    }
                 
                    // ShapePropertyPath prefers a "name" field and otherwise uses the first field.
                    // ShapeDataPath ties it to the first dimension column so that rows and shapes
                    // line up.
                    EjMap.Layers.Add(new ShapeLayer
                    {
                        ////By providing valuepath contains geometry we can avoid using alternate property.
                        DataSource = tempTable,
                        EnableSelection = IsMasterFilter,
                        ShowMapItems = false,
                        TooltipTemplate = "template",
                        MapItemsTemplate = "MapItemsTemplate",
                        ShowTooltip = true,
                        BubbleSettings = bubbleSettings,
                        EnableMouseHover = true,
                        ShapeData = IsCustomShape && !string.IsNullOrEmpty(ShapePath) ? File.ReadAllText(ShapePath).Trim() : File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + "JsonShapes//" + Shape.Name + ".json").Trim(),
                        AlternatePropertyPath = GetMapColumns(Field),
                        ShapePropertyPath = Field.Contains("name") ? "name" : Field[0],
                        ShapeDataPath = ShapeIDPath,
                        LegendSettings = legendSettings,
                        ShapeSettings = repShapeSettings,
                        SelectionMode = SelectionMode,
                        LabelSettings = labelSettings
                    });
                }

                // This reserializes even when the data condition failed, in which case EjMap is
                // still the placeholder built above.
                serializedObject = objectSerializer.SerializeToJson(EjMap);
            }

            if (!string.IsNullOrEmpty(serializedObject))
            {
                var culture = CultureInfo.CurrentCulture;
                // The container is found by walking up the visual tree and is used below to size
                // the map div.
                var container = ResizingAdorner.FindParent<DashboardControlsContainer>(this);
                // The JSON string already holds the layers, so clearing them affects only the
                // EjMap object kept on the control.
                EjMap.Layers = new List<ShapeLayer>();
                // Startup script: it creates the map on #container, publishes the culture and
                // dimension names, reapplies any saved selection, sets up responsive behaviour and
                // applies the navigator setting.
                var script = " $(function () { $(\"#container\").ejMap(" + serializedObject + "); window.formatCulture = '" + culture.Name + "'; window.mapDimension=" +
                                 objectSerializer.SerializeToJson(mapDimensions) + "; mapShapeSelect(" + (SelectedFilterInfo != null ? new JavaScriptSerializer().Serialize(SelectedFilterInfo) : "[]") + ");EnableResponsive(768,1366); mapNavigatorBinding(" + NavigatorEnabled.ToString().ToLowerInvariant() + ");});";

                var sb = new StringBuilder();
                sb.Append("<body class='e-dashboardviewer' style=\"background-color:" + "#FFFFFF" + ";\">");

                ////Mapmeasure format
                string measureFormat = string.Empty;
                // The measure format and tooltip template are produced only when both the engine
                // and the report exist; otherwise the basic script above is used.
                if (DataEngine != null && CurrentDashboardReport != null)
                {
                    var currentReport = CurrentDashboardReport.Reports[Convert.ToString(Tag, CultureInfo.InvariantCulture)];
                    if (currentReport != null && currentReport.RowElements.Count > 0 && currentReport.ColumnElements.Count > 0)
                    {
                        // Builds the tooltip caption for each measure. Non-Excel sources prefix
                        // the caption with a summary string ("AGG" for aggregations, otherwise the
                        // summary type), while Excel uses the bare caption. ToDictionary throws if
                        // two measures share a UniqueColumnName.
                        var dictionary = currentReport.ColumnElements.ToDictionary(column => column.UniqueColumnName, column => DataEngine.ConnectionType != ConnectionProviderType.Excel ? DashboardEjCommonChart.GetSummaryString(column.IsAggregation == false ? column.SummaryType.ToString() : "AGG") + column.Caption : column.Caption);
                        if (currentReport.RowElements.Count > 0)
                        {
                            // Measures with no number unit are set to two decimal places on the
                            // report column itself. measureFormat is overwritten on each pass, so
                            // the last measure's format wins.
                            foreach (var column in currentReport.ColumnElements)
                            {
                                if (column.FormatProperties.Unit == NumberFormat.None)
                                {
                                    column.FormatProperties.DecimalPoints = 2;
                                }

                                measureFormat = GetMeasureFormatString(column);
                            }
                        }

                        // Same script as above, plus window.mapMeasureFormat inserted as raw
                        // script text from measureFormat.
                        script = " $(function () { $(\"#container\").ejMap(" + serializedObject + ");window.formatCulture = '" + culture.Name + "'; window.mapDimension=" + objectSerializer.SerializeToJson(mapDimensions) + ";window.mapMeasureFormat=" + measureFormat + "; mapShapeSelect(" + (SelectedFilterInfo != null ? new JavaScriptSerializer().Serialize(SelectedFilterInfo) : "[]") + ");EnableResponsive(768,1366); mapNavigatorBinding(" + NavigatorEnabled.ToString().ToLowerInvariant() + ");});";
                        ////Tooltip
                        sb.Append("<script id=\"template\" type=\"application/jsrender\">");

                        // The jsrender template with id "template" is the one named by the layer's
                        // TooltipTemplate setting.
                        sb.Append("<div style=\"font-family:Roboto;background:White;border: 1px solid #4D4D4D;border-radius: 7px;margin-right: 25px;min-width: 110px;padding-right: 5px;padding-left: 5px;width: auto;height: auto;\">");
                        foreach (var column in currentReport.RowElements)
                        {
                            // Dimension lines show the raw row value for each row element.
                            sb.Append("<p style=\"color:black;font-size:12px;font-weight:normal;margin-top:10px;\">" + column.Caption + " : {{:(#data['" + column.UniqueColumnName + "'])}}</P>");
                        }

                        foreach (var column in currentReport.ColumnElements)
                        {
                            // Each measure's caption is looked up by its unique name, and its
                            // value is passed through the page's ~Format helper.
                            var value = dictionary.First(i => i.Key == column.UniqueColumnName);
                            sb.Append("<p style=\"color:black;font-size:12px;font-weight:normal;margin-top:10px;\">" + value.Value + " : {{: ~Format(#data['" + column.UniqueColumnName + "'])}}</P>");
                        }

                        sb.Append("</div>");
                        sb.Append("</script>");
                    }
                }

                // With no WebBrowser, no container div is written, so the startup script finds no
                // #container.
                if (WebBrowser != null)
                {
                    // The container size is reduced by 55 horizontally and 50 vertically, then
                    // scaled as a percentage. For example, a width of 455 with ScalingFactorX of
                    // 100 gives 400px.
                    if (container != null && container.Height != 0 && container.Width != 0)
                    {
                        sb.Append("<div id=\"container\" style=\"background:" + (Theme == ControlTheme.Light ? "#FFFFFF" : "#3A3A3A") + " ;width:" + ((container.Width - 35 - 20) * ScalingFactorX / 100) + "px; height:" + ((container.Height - 20 - 30) * ScalingFactorY / 100) + "px;\" />");
                    }
                    else if (WebBrowser.ActualHeight != 0 && WebBrowser.ActualWidth != 0)
                    {
                        // Fallback sizing from the browser's actual size, using the same 55 and 50
                        // reductions and percentage scaling.
                        sb.Append("<div id=\"container\" style=\"background:" + (Theme == ControlTheme.Light ? "#FFFFFF" : "#3A3A3A") + " ;width:" + ((WebBrowser.ActualWidth - 55) * ScalingFactorX / 100) + "; height:" + ((WebBrowser.ActualHeight - 50) * ScalingFactorY / 100) + ";\" />");
                    }
                }

                // The script is appended after the container div, and the jQuery ready wrapper
                // defers ejMap creation until the page is parsed.
                sb.Append("<script type=\"text/javascript\" language=\"javascript\">");

                sb.Append(script);

                sb.Append("</script>");
                sb.Append("</body>");
                string bubbleMapScript = sb.ToString();
                return (bubbleMapScript);
            }

            return null;
        }


        /// <summary>
        /// Method to schedule refresh when current Engine's schemainfo collection gets changed.
        /// </summary>
        /// <param name="sender">Sender for <see cref="DashboardReport"/></param>
        /// <param name="args">args for <see cref="EngineChangedEventArgs"/></param>
        public override void DataEngineActiveColumnsChanged(object sender, EngineChangedEventArgs args)
        {
            // Updates from the engine pass through a filter here; only changes meant for this
            // widget's report rebuild its data.
            var dashboardReport = sender as DashboardReport;
            CurrentSchemaInfo = args.AddedSchemaInfo;

            // Blended data sources are looked up only when an engine exists; otherwise the list
            // stays empty and the blending check below cannot reject.
            List<string> additionalDataSources = new List<string>();
            if (DataEngine != null)
            {
                additionalDataSources = DataDesignViewModel.GetBlendingDataSourcesAndSchemas(dashboardReport.ActiveReport).Item1;
            }

            if (args != null && dashboardReport.ActiveReport != null)
            {
                // Leaves early when the widget has no Tag, when blended sources exclude the active
                // report's data source, or when the active report name differs from the Tag.
                if (this.Tag == null || (additionalDataSources.Count > 0 && !additionalDataSources.Contains(dashboardReport.ActiveReport.DataSourceName) || this.Tag != null && dashboardReport.ActiveReport.ReportName != this.Tag.ToString()))
                {
                    return;
                }
            }

            // The base handler runs only for events that pass the filter above.
            base.DataEngineActiveColumnsChanged(sender, args);

            if (dashboardReport.ActiveReport != null && DataEngine != null)
            {
                ShowWidgetInfo = false;
                var currentReport = dashboardReport.Reports[Convert.ToString(Tag, CultureInfo.InvariantCulture)];
                if (currentReport != null)
                {
                    // The widget counts as configured when it has any measures, dimensions or
                    // calculations.
                    IsControlConfigured = currentReport.ColumnElements.Count > 0 || currentReport.RowElements.Count > 0 || currentReport.Calculations.Count > 0;
                }

                if (currentReport != null && args.ItemsSource != null)
                {
                    if (currentReport.ColumnElements.Count > 0 && currentReport.RowElements.Count > 0)
                    {
                        IEnumerable<DataRow> results = null;

                        // Rows whose first dimension is DBNull are dropped. The query is lazy, so
                        // it runs again on each Count and on the copy.
                        results = (args.ItemsSource as DataTable).Rows.Cast<DataRow>().Where(i => !(i[currentReport.RowElements[0].UniqueColumnName] is DBNull));

                        // When every row has a null dimension, the info panel is shown and
                        // args.ItemsSource keeps the unfiltered table.
                        if (results.Count() == 0)
                        {
                            ShowWidgetInfo = true;
                        }
                        else
                        {
                            // Trims the dimension value in place on the original rows as the copy
                            // runs, for example " France " becomes "France", so values match shape
                            // names.
                            results = results.Select(row =>
                            {
                                row[currentReport.RowElements[0].UniqueColumnName] = row[currentReport.RowElements[0].UniqueColumnName].ToString().Trim();
                                return row;
                            });
                            args.ItemsSource = results.CopyToDataTable();
                        }
                    }

                    if (args.ItemsSource != null)
                    {
                        // ItemsSource and the report's ActiveControlTable end up pointing to the
                        // same table.
                        ItemsSource = args.ItemsSource as DataTable;
                        currentReport.ActiveControlTable = ItemsSource;
                    }
                }
                else
                {
                    // With no report or no items, args.ItemsSource is cleared, and ItemsSource
                    // keeps its previous value.
                    args.ItemsSource = null;
                }

                // ValuePathName comes from the first measure's ToString text, or is empty if there
                // are no measures.
                ValuePathName = currentReport.ColumnElements.Count > 0 ? currentReport.ColumnElements[0].ToString() : string.Empty;
                // The ColumnWithHighData value is kept only while dimensions exist.
                ColumnWithHighData = currentReport.RowElements.Count > 0 ? ColumnWithHighData : string.Empty;
                this.Refresh();
            }
        }

        /// <summary>
        /// Reset the DashboardEjBubbleMap control.
        /// </summary>
        public override void ResetProperties()
        {
            // IsReset is true only while shape, color, filter and navigator values are restored,
            // and it is back to false before Reset and Refresh run.
            IsReset = true;
            // The shape is created with the world countries name, and its Name is then replaced
            // with ResourceWrapper.ControlMapShape.
            Shape = new ShapeDataItem() { Name = "WorldMap_Countries", DisplayName = ResourceWrapper.MapDisplayNameWorldCountries };
            IsCustomShape = false;
            Shape.Name = ResourceWrapper.ControlMapShape;
            BubbleColor = (Brush)new BrushConverter().ConvertFromString("#77A7FB");
            IgnoreMasterFilter = false;
            IsMasterFilter = false;
            NavigatorEnabled = true;
            IsReset = false;
            DataLabelPath = string.Empty;
            ShowDataLabel = false;
            this.Reset();
            this.Refresh();
        }

        /// <summary>
        /// Implementation of Sealed Dispose.
        /// </summary>
        public sealed override void Dispose()
        {
            // Standard dispose pattern: release managed data, then skip finalization.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Implementation of dispose.
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (ItemsSource != null)
                {
                    // ItemsSource is nulled after disposal so later code sees no table instead of
                    // a disposed one.
                    ItemsSource.Dispose();
                    ItemsSource = null;
                }

                base.Dispose();
            }
        }

        /// <summary>
        /// Clones the control and returns the new control with same properties as the original control. 
        /// </summary>
        /// <returns>Instance of <see cref="DashboardEjBubbleMap"/>.</returns>
        public override IDashboardItem Clone()
        {
            // Link URL details and master widget entries are cloned item by item and assigned
            // after DashboardLinks.Clone, so the new control holds its own copies of both lists.
            // The remaining values are assigned as they stand.
            var clonedCol = new ObservableCollection<GridColumnUrlDetails>
                 {
                 };
            foreach (GridColumnUrlDetails getColumns in DashboardLinks.ColumnUrlDetailsList)
            {
                clonedCol.Add(getColumns.Clone() as GridColumnUrlDetails);
            }

            var getMasterWidget = DashboardLinks.MasterWidgetCollection.Select(master => master.Clone() as MasterWidgetDetail).ToList();

            var clonedItem = new DashboardEjBubbleMap
            {
                DataEngine = DataEngine,
                CurrentDashboardReport = CurrentDashboardReport,
                IsCustomShape = IsCustomShape,
                ShapePath = ShapePath,
                Shape = Shape,
                Field = Field,
                BubbleColor = BubbleColor,
                EnableTreeViewFilter = EnableTreeViewFilter,
                IgnoreMasterFilter = IgnoreMasterFilter,
                IsMasterFilter = IsMasterFilter,
                IsResponsive = IsResponsive,
                IsLinked = IsLinked,
                SelectedFilterInfo = SelectedFilterInfo,
                DashboardLinkContent = DashboardLinkContent,
                DashboardLinks = DashboardLinks.Clone() as DashboardLink,
                ActionCollection = ActionCollection,
                ShowDataLabel = ShowDataLabel,
                DataLabelPath = DataLabelPath
            };
            clonedItem.DashboardLinks.MasterWidgetCollection = getMasterWidget;
            clonedItem.DashboardLinks.ColumnUrlDetailsList = clonedCol;
            return clonedItem;
        }
    }
}
