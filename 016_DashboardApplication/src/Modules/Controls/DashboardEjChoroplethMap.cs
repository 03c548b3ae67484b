/*
 * Draws a choropleth map in the widget's embedded browser by building the page body that runs
 * ejMap over a shape file, with shape colours taken from the first measure of the widget's report.
 * DataEngineActiveColumnsChanged accepts only changes to the widget's own report, trims the first
 * dimension's values that name the shapes, stores the rows in ItemsSource and refreshes.
 * GetChoroplethMap turns that state, the colour settings and the container size into HTML and
 * script. Legend changes made on the page come back as console messages and are written to the
 * legend properties. Loaded and SizeChanged trigger refreshes and are unhooked in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.Script.Serialization;
using System.Windows;
using System.Windows.Media;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.DesignLayout;
using DashboardApplication.Localization;
using DashboardApplication.Modules.Controls.Themes;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.JavaScript.DataVisualization;
using Syncfusion.Dashboard.JavaScript.DataVisualization.Models;
using Syncfusion.Dashboard.JavaScript.Shared.Serializer;

namespace DashboardApplication.Modules.Controls
{
    /// <summary>
    /// The choropleth map: each shape is coloured by the measure of the dimension value that
    /// names it, on a gradient from the minimum to the maximum colour, or by colour ranges.
    /// </summary>
    public class DashboardEjChoroplethMap : DashboardEjMapCommon
    {
        /// <summary>
        /// The defaults are the world countries shape, a gradient from light to dark green on a
        /// five-colour scale, and a legend shown at the bottom. The two handlers hooked here are
        /// removed again in Dispose.
        /// </summary>
        public DashboardEjChoroplethMap()
        {
            this.DefaultStyleKey = typeof(DashboardEjChoroplethMap);
            this.ControlType = ControlTypeConstants.EjChoroplethMap;
            this.Shape = new ShapeDataItem { Name = "WorldMap_Countries", DisplayName = ResourceWrapper.MapDisplayNameWorldCountries };
            this.ColorRanges = new List<double>();
            this.CustomColors = new List<string>();
            this.MinColorValue = (SolidColorBrush)new BrushConverter().ConvertFromString("#C2E9D7");
            this.MaxColorValue = (SolidColorBrush)new BrushConverter().ConvertFromString("#34B67A");
            this.ScaleColor = ScaleBarColor.FiveScaleColor;
            this.ShowLegend = true;
            this.EnableLegend = true;
            this.LegendPosition = DockPosition.Bottom;
            this.LegendMode = LegendMode.Default;
            this.Loaded += this.DashboardEjChoroplethMap_Loaded;
            this.SizeChanged += this.DashboardEjChoroplethMap_SizeChanged;
        }

        /// <summary>
        /// How many colours the colour scale has.
        /// </summary>
        public enum ScaleBarColor
        {
            ThreeScaleColor,
            FiveScaleColor,
            SevenScaleColor,
            NineScaleColor
        }

        /// <summary>
        /// Upper bounds of the colour ranges, in step with <see cref="CustomColors"/>.
        /// </summary>
        public List<double> ColorRanges { get; set; }

        /// <summary>
        /// Colour of each range, "#AARRGGBB".
        /// </summary>
        public List<string> CustomColors { get; set; }

        /// <summary>
        /// Set when the shapes take the ranges' colours, clear for the gradient; null until the
        /// user chooses.
        /// </summary>
        public bool? IsPaletteColor { get; set; }

        /// <summary>
        /// These are the ends and middle of the gradient. They are written to the page as "#RRGGBB"
        /// after the alpha pair is dropped. MidColorValue starts as null, and the page then gets a
        /// null mid colour.
        /// </summary>
        public SolidColorBrush MinColorValue { get; set; }

        public SolidColorBrush MidColorValue { get; set; }

        public SolidColorBrush MaxColorValue { get; set; }

        public ScaleBarColor ScaleColor { get; set; }

        /// <summary>
        /// How many shapes the user has selected as a filter.
        /// </summary>
        public int SeriesFilterCount { get; set; }

        /// <summary>
        /// The page gets showLegend only when both this and EnableLegend are set.
        /// </summary>
        public bool ShowLegend { get; set; }

        public bool EnableLegend { get; set; }

        public DockPosition LegendPosition { get; set; }

        public LegendMode LegendMode { get; set; }

        public string LabelPosition { get; set; }

        /// <summary>
        /// Set when the legend is drawn over the map.
        /// </summary>
        public bool DockOnMap { get; set; }

        /// <summary>
        /// The page body of the map: the shapes, with the report's measure for their colours.
        /// </summary>
        internal string GetChoroplethMap()
        {
            // SerializeObject writes the map model and dimension list. JavaScriptSerializer writes
            // the anonymous colours object and the filter selection.
            var objectSerializer = new SerializeObject();
            var mapDimensions = new List<string>();
            var navigator = new NavigationControl { EnableNavigation = false, Content = "navigator", DockPosition = DockPosition.BottomRight };
            var zoomSettings = new ZoomSettings { Level = 1, MaxValue = 30, Factor = 0.1, EnableZoom = true };
            // This restores the default shape if Shape was cleared, so the path below can always
            // use Shape.Name.
            this.Shape = this.Shape ?? new ShapeDataItem { Name = "WorldMap_Countries", DisplayName = ResourceWrapper.MapDisplayNameWorldCountries };
            // The user's shape file is used only when IsCustomShape is set and ShapePath is not
            // empty. Otherwise the built-in file is named after the shape, e.g.
            // JsonShapes//WorldMap_Countries.json under the application directory.
            var shapePath = this.IsCustomShape && !string.IsNullOrEmpty(this.ShapePath) ? this.ShapePath : AppDomain.CurrentDomain.BaseDirectory + "JsonShapes//" + this.Shape.Name + ".json";
            // Without a shape file there is no map, and the caller gets null before EjMap is
            // replaced.
            if (!File.Exists(shapePath))
            {
                return null;
            }

            this.EjMap = new MapProperties
            {
                Background = Brushes.White.ToString(),
                EnableAnimation = true,
                NavigationControl = navigator,
                ZoomSettings = zoomSettings,
                ShapeSelected = "maponclick",
                OnRenderComplete = "widgetRenderComplete"
            };
            // Selection is enabled only for a master filter. ValuePath "name" holds only until
            // data is bound below. SolidColorBrush.ToString gives "#AARRGGBB", and Remove(1, 2)
            // drops the alpha, e.g. "#FFE0E0E0" becomes "#E0E0E0".
            var layer = new ShapeLayer
            {
                ShapeData = File.ReadAllText(shapePath).Trim(),
                EnableSelection = this.IsMasterFilter,
                SelectionMode = this.SelectionMode,
                EnableMouseHover = true,
                ShowTooltip = true,
                TooltipTemplate = "template",
                LabelSettings = new MapLabelSetting { ShowLabels = this.ShowDataLabel, LabelPath = this.DataLabelPath },
                ShapeSettings = new ShapeSetting
                {
                    Fill = this.ShapeFillColor != null ? this.ShapeFillColor.ToString().Remove(1, 2) : "#E0E0E0",
                    Stroke = this.ShapeFillStroke != null ? this.ShapeFillStroke.ToString().Remove(1, 2) : "#FFFFFF",
                    StrokeThickness = 0.25,
                    HighlightStroke = "#6F6F79",
                    HighlightColor = "gray",
                    ValuePath = "name"
                }
            };
            // This is the literal text "null", so the script assigns a JavaScript null when there
            // is no data to format.
            var measureFormat = "null";
            var report = this.CurrentDashboardReport != null && this.Tag != null ? this.CurrentDashboardReport.Reports.FindReportByName(this.Tag.ToString()) : null;
            // Data is bound only with at least one dimension, one measure and one row. Otherwise
            // the shapes are drawn in the plain fill colour.
            if (report != null && report.RowElements.Count > 0 && report.ColumnElements.Count > 0 && this.ItemsSource != null && this.ItemsSource.Rows.Count > 0)
            {
                report.RowElements.ForEach(i => mapDimensions.Add(i.UniqueColumnName));
                // The first dimension's values are matched against the shapes' names, so it serves
                // as both the shape id and the value path.
                this.ShapeIDPath = this.ValuePath = report.RowElements[0].UniqueColumnName;
                // Field is read from the shape file only while it is empty, so later refreshes and
                // clones reuse the same list.
                if (this.Field == null || this.Field.Count == 0)
                {
                    this.GetShapePropertyPath(shapePath);
                }

                layer.DataSource = this.ItemsSource;
                layer.ShapeDataPath = this.ShapeIDPath;
                // The shape property "name" is preferred when the shape file has one; otherwise
                // the first property is used.
                layer.ShapePropertyPath = this.Field.Contains("name") ? "name" : this.Field[0];
                layer.AlternatePropertyPath = GetMapColumns(this.Field);
                layer.ShapeSettings.ValuePath = this.ValuePath;
                // Only the first measure colours the shapes.
                layer.ShapeSettings.ColorValuePath = report.ColumnElements[0].UniqueColumnName;
                // The gradient is used unless IsPaletteColor is exactly true, so null, the state
                // before the user has chosen, also means the gradient.
                layer.ShapeSettings.EnableGradient = this.IsPaletteColor != true;
                measureFormat = GetMeasureFormatString(report.ColumnElements[0]);
            }

            this.EjMap.Layers.Add(layer);
            // Custom colours of nine characters ("#AARRGGBB") lose their alpha pair, e.g.
            // "#FF34B67A" becomes "#34B67A". Seven-character colours pass unchanged.
            var colors = new
            {
                isPalette = this.IsPaletteColor == true,
                ranges = this.ColorRanges,
                colors = this.CustomColors.Select(i => i.Length == 9 ? i.Remove(1, 2) : i).ToList(),
                min = this.MinColorValue != null ? this.MinColorValue.ToString().Remove(1, 2) : null,
                mid = this.MidColorValue != null ? this.MidColorValue.ToString().Remove(1, 2) : null,
                max = this.MaxColorValue != null ? this.MaxColorValue.ToString().Remove(1, 2) : null,
                showLegend = this.ShowLegend && this.EnableLegend,
                legendPosition = this.LegendPosition.ToString(),
                legendMode = this.LegendMode.ToString(),
                dockOnMap = this.DockOnMap
            };
            var serializer = new JavaScriptSerializer();
            var body = new StringBuilder();
            body.Append("<body class='e-dashboardviewer' style=\"background-color:" + (this.Theme == ControlTheme.Light ? "#FFFFFF" : "#3A3A3A") + ";\">");
            var container = ResizingAdorner.FindParent<DashboardControlsContainer>(this);
            // When a container with a positive size is found, its size less 55 and 50 is used;
            // otherwise the widget's own actual size. E.g. a width of 655 gives 600, and with
            // ScalingFactorX 50 the div is 300px wide. The invariant culture keeps the decimal
            // point a dot in the CSS.
            var width = container != null && container.Width > 0 ? container.Width - 55 : this.ActualWidth;
            var height = container != null && container.Height > 0 ? container.Height - 50 : this.ActualHeight;
            body.Append("<div id=\"container\" style=\"width:" + (width * this.ScalingFactorX / 100).ToString(CultureInfo.InvariantCulture) + "px; height:" + (height * this.ScalingFactorY / 100).ToString(CultureInfo.InvariantCulture) + "px;\" />");
            body.Append("<script type=\"text/javascript\" language=\"javascript\">");
            // The script sets the globals the page reads (culture, dimension list, measure format,
            // colours), then passes the stored filter selection, or an empty array, to
            // mapShapeSelect.
            body.Append(" $(function () { $(\"#container\").ejMap(" + objectSerializer.SerializeToJson(this.EjMap) + "); window.formatCulture = '" + CultureInfo.CurrentCulture.Name
                + "'; window.mapDimension=" + objectSerializer.SerializeToJson(mapDimensions) + "; window.mapMeasureFormat=" + measureFormat
                + "; window.choroplethColors=" + serializer.Serialize(colors)
                + "; mapShapeSelect(" + (this.SelectedFilterInfo != null ? serializer.Serialize(this.SelectedFilterInfo) : "[]") + ");EnableResponsive(768,1366); mapNavigatorBinding(" + this.NavigatorEnabled.ToString().ToLowerInvariant() + ");});");
            body.Append("</script></body>");
            // The layer holds the shape text and data table. It is dropped once serialised, so the
            // EjMap kept on the widget does not keep them.
            this.EjMap.Layers = new List<ShapeLayer>();
            return body.ToString();
        }

        /// <summary>
        /// The order matters: report check, base handler, row cleanup, then store and refresh.
        /// </summary>
        public override void DataEngineActiveColumnsChanged(object sender, EngineChangedEventArgs args)
        {
            // Only changes of this widget's own report, or of a data source it blends, concern it.
            var dashboardReport = sender as DashboardReport;
            if (args == null || dashboardReport == null || dashboardReport.ActiveReport == null)
            {
                return;
            }

            // When the report blends data sources, a change from a data source outside that list
            // is ignored. An empty list skips this test.
            var dataSources = this.DataEngine != null ? DataDesignViewModel.GetBlendingDataSourcesAndSchemas(dashboardReport.ActiveReport).Item1 : new List<string>();
            if (this.Tag == null || (dataSources.Count > 0 && !dataSources.Contains(dashboardReport.ActiveReport.DataSourceName)) || dashboardReport.ActiveReport.ReportName != this.Tag.ToString())
            {
                return;
            }

            // This is stored before the base handler runs, so it is already set during that call.
            this.CurrentSchemaInfo = args.AddedSchemaInfo;
            base.DataEngineActiveColumnsChanged(sender, args);
            if (this.DataEngine == null)
            {
                return;
            }

            // This is cleared here and set again below only when every row lacks the dimension
            // value.
            this.ShowWidgetInfo = false;
            var report = dashboardReport.Reports.FindReportByName(this.Tag.ToString());
            if (report == null)
            {
                return;
            }

            // The widget counts as configured with any measure, dimension or calculation, even if
            // it has no rows yet.
            this.IsControlConfigured = report.ColumnElements.Count > 0 || report.RowElements.Count > 0 || report.Calculations.Count > 0;
            var table = args.ItemsSource as DataTable;
            if (table != null && report.ColumnElements.Count > 0 && report.RowElements.Count > 0)
            {
                // Shapes are named by the dimension's values, so rows without one are left out
                // and the names are trimmed.
                var dimension = report.RowElements[0].UniqueColumnName;
                // E.g. the values "France ", null and "Spain" leave two rows, "France" and
                // "Spain". The trim writes into the engine's table before the copy.
                var rows = table.Rows.Cast<DataRow>().Where(i => !(i[dimension] is DBNull)).ToList();
                rows.ForEach(row => row[dimension] = row[dimension].ToString().Trim());
                this.ShowWidgetInfo = rows.Count == 0;
                // CopyToDataTable throws on an empty sequence. So when every row lacks the
                // dimension, the original table is kept and ShowWidgetInfo is set.
                table = rows.Count > 0 ? rows.CopyToDataTable() : table;
            }

            this.ItemsSource = table;
            // The report's ActiveControlTable and ItemsSource share this same table.
            report.ActiveControlTable = table;
            this.ValuePathName = report.ColumnElements.Count > 0 ? report.ColumnElements[0].ToString() : string.Empty;
            // The column is kept only while a dimension exists.
            this.ColumnWithHighData = report.RowElements.Count > 0 ? this.ColumnWithHighData : string.Empty;
            this.Refresh();
        }

        /// <summary>
        /// Turning master filtering off clears the filter. Turning it on refreshes, so the page is
        /// rebuilt with selection enabled, since EnableSelection follows IsMasterFilter.
        /// </summary>
        public override void OnIsMasterChanged(bool changedValue)
        {
            if (!changedValue)
            {
                this.ClearFilter();
            }
            else
            {
                this.Refresh();
            }

            base.OnIsMasterChanged(changedValue);
        }

        /// <summary>
        /// IsReset stays set only while the map's own settings return to their defaults. Reset and
        /// Refresh then run with the flag cleared. The range lists are cleared in place, which does
        /// not affect clones, since Clone gives them their own copies.
        /// </summary>
        public override void ResetProperties()
        {
            this.IsReset = true;
            this.Shape = new ShapeDataItem { Name = "WorldMap_Countries", DisplayName = ResourceWrapper.MapDisplayNameWorldCountries };
            this.IsCustomShape = false;
            this.IgnoreMasterFilter = false;
            this.IsMasterFilter = false;
            this.NavigatorEnabled = true;
            this.IsPaletteColor = null;
            this.ColorRanges.Clear();
            this.CustomColors.Clear();
            this.DataLabelPath = string.Empty;
            this.ShowDataLabel = false;
            this.IsReset = false;
            this.Reset();
            this.Refresh();
        }

        /// <summary>
        /// Only ColorRanges, CustomColors and DashboardLinks get new instances. Shape, Field,
        /// brushes, SelectedFilterInfo and ActionCollection are shared with the original.
        /// </summary>
        public override IDashboardItem Clone()
        {
            var clone = new DashboardEjChoroplethMap
            {
                DataEngine = this.DataEngine,
                CurrentDashboardReport = this.CurrentDashboardReport,
                IsCustomShape = this.IsCustomShape,
                ShapePath = this.ShapePath,
                Shape = this.Shape,
                Field = this.Field,
                EnableTreeViewFilter = this.EnableTreeViewFilter,
                IgnoreMasterFilter = this.IgnoreMasterFilter,
                IsMasterFilter = this.IsMasterFilter,
                IsResponsive = this.IsResponsive,
                IsLinked = this.IsLinked,
                SelectedFilterInfo = this.SelectedFilterInfo,
                DashboardLinkContent = this.DashboardLinkContent,
                DashboardLinks = this.DashboardLinks.Clone() as DashboardLink,
                ActionCollection = this.ActionCollection,
                ShowDataLabel = this.ShowDataLabel,
                DataLabelPath = this.DataLabelPath,
                ColorRanges = new List<double>(this.ColorRanges),
                CustomColors = new List<string>(this.CustomColors),
                IsPaletteColor = this.IsPaletteColor,
                MinColorValue = this.MinColorValue,
                MidColorValue = this.MidColorValue,
                MaxColorValue = this.MaxColorValue,
                ScaleColor = this.ScaleColor,
                ShapeFillColor = this.ShapeFillColor,
                ShapeFillStroke = this.ShapeFillStroke,
                ShowLegend = this.ShowLegend,
                EnableLegend = this.EnableLegend,
                LegendPosition = this.LegendPosition,
                Orientation = this.Orientation,
                LegendMode = this.LegendMode,
                LabelPosition = this.LabelPosition,
                DockOnMap = this.DockOnMap
            };
            // DashboardLinks.Clone is followed by item-by-item copies of its master widgets and
            // URL details, so editing the clone's links leaves the original's lists unchanged.
            clone.DashboardLinks.MasterWidgetCollection = this.DashboardLinks.MasterWidgetCollection.Select(master => master.Clone() as MasterWidgetDetail).ToList();
            clone.DashboardLinks.ColumnUrlDetailsList = new ObservableCollection<GridColumnUrlDetails>(this.DashboardLinks.ColumnUrlDetailsList.Select(detail => detail.Clone() as GridColumnUrlDetails));
            return clone;
        }

        /// <summary>
        /// This unhooks the handlers added in the constructor and disposes the data table before
        /// the base clears the links and the PropertyChanged handlers.
        /// </summary>
        public override void Dispose()
        {
            this.Loaded -= this.DashboardEjChoroplethMap_Loaded;
            this.SizeChanged -= this.DashboardEjChoroplethMap_SizeChanged;
            if (this.ItemsSource != null)
            {
                this.ItemsSource.Dispose();
                this.ItemsSource = null;
            }

            base.Dispose();
        }

        /// <summary>
        /// The page signals a legend change as "#MapPropertiesChanged#:" followed by JSON. The
        /// prefix is cut off and the rest is deserialised on the WPF dispatcher before the
        /// control's properties are set. The page's DockType becomes DockOnMap. IsDirty marks the
        /// change as unsaved.
        /// </summary>
        protected override void OnConsoleMessageChanged(CefSharp.ConsoleMessageEventArgs e)
        {
            base.OnConsoleMessageChanged(e);
            // The page reports the legend the user set on it.
            if (e != null && e.Message != null && e.Message.Contains("#MapPropertiesChanged#"))
            {
                var message = e.Message.Replace("#MapPropertiesChanged#:", string.Empty);
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    var properties = new JavaScriptSerializer().Deserialize<MapPropertiesFromJS>(message);
                    this.ShowLegend = properties.ShowLegend;
                    this.EnableLegend = properties.EnableLegend;
                    this.LegendPosition = properties.LegendPosition;
                    this.LabelPosition = properties.LabelPosition;
                    this.DockOnMap = properties.DockType;
                    this.IsDirty = true;
                }));
            }
        }

        /// <summary>
        /// Only a configured widget with a browser redraws on resize, so an empty map does not
        /// rebuild its page on each layout pass.
        /// </summary>
        private void DashboardEjChoroplethMap_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (this.WebBrowser != null && this.IsControlConfigured)
            {
                this.Refresh();
            }
        }

        /// <summary>
        /// The browser takes input only in control design mode. A browser that is not initialised
        /// yet gets its first page from this refresh.
        /// </summary>
        private void DashboardEjChoroplethMap_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.WebBrowser != null)
            {
                this.WebBrowser.IsEnabled = this.IsInControlDesign;
                if (!this.WebBrowser.IsBrowserInitialized)
                {
                    this.Refresh();
                }
            }
        }
    }
}
