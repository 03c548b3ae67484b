using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.Script.Serialization;
using System.Windows;
using System.Windows.Media;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.JavaScript.DataVisualization.Models;

namespace DashboardApplication.Modules.Controls
{
    /// <summary>
    /// Base of the map widgets: the shape drawn (a shipped shape file or the user's own), the
    /// shape properties that match the data, the data of the report and the map model for the
    /// page.
    /// </summary>
    public abstract class DashboardEjMapCommon : DashboardDataControl
    {
        protected DashboardEjMapCommon()
        {
            // The page is scaled by the screen DPI: 96 DPI gives 100.
            using (var graphics = Graphics.FromHwnd(IntPtr.Zero))
            {
                this.ScalingFactorX = Math.Round(graphics.DpiX * 104.2 / 100);
                this.ScalingFactorY = Math.Round(graphics.DpiY * 104.2 / 100);
            }

            this.Field = new List<string>();
            this.ShapeProperties = new List<string>();
            this.NavigatorEnabled = true;
            this.EnableTreeViewFilter = true;
        }

        /// <summary>
        /// The map model that the page draws.
        /// </summary>
        public MapProperties EjMap { get; set; }

        /// <summary>
        /// Data of the map's report.
        /// </summary>
        public DataTable ItemsSource { get; set; }

        /// <summary>
        /// The shipped shape drawn, when no custom shape is.
        /// </summary>
        public ShapeDataItem Shape { get; set; }

        /// <summary>
        /// The shape picked in the shape list.
        /// </summary>
        public ShapeDataItem SelectedItem { get; set; }

        /// <summary>
        /// Set when the map draws a shape file of the user.
        /// </summary>
        public bool IsCustomShape { get; set; }

        /// <summary>
        /// Path of the user's shape file.
        /// </summary>
        public string ShapePath { get; set; }

        /// <summary>
        /// Path of the user's shape file as the package keeps it.
        /// </summary>
        public string CustomShapePath { get; set; }

        /// <summary>
        /// Set when the user's shape file is kept in the dashboard package.
        /// </summary>
        public bool IsInPackage { get; set; }

        /// <summary>
        /// The properties of the shapes in the shape file.
        /// </summary>
        public List<string> ShapeProperties { get; set; }

        /// <summary>
        /// The shape properties that the data is matched on.
        /// </summary>
        public List<string> Field { get; set; }

        /// <summary>
        /// Column whose values name the shapes.
        /// </summary>
        public string ShapeIDPath { get; set; }

        public string ValuePath { get; set; }

        public string ValuePathName { get; set; }

        public bool ShowDataLabel { get; set; }

        public string DataLabelPath { get; set; }

        public bool NavigatorEnabled { get; set; }

        public bool EnableTreeViewFilter { get; set; }

        public bool IsResponsive { get; set; }

        public bool IsCrossDataSourceFilter { get; set; }

        public SelectionMode? SelectionMode { get; set; }

        public List<SelectedFilterValue> SelectedFilterInfo { get; set; }

        /// <summary>
        /// The dimension last dropped on the map.
        /// </summary>
        public SchemaInfo CurrentSchemaInfo { get; set; }

        /// <summary>
        /// Dimension whose values were cut to the top ones.
        /// </summary>
        public string ColumnWithHighData { get; set; }

        /// <summary>
        /// Colour of shapes without data.
        /// </summary>
        public SolidColorBrush ShapeFillColor { get; set; }

        public SolidColorBrush ShapeFillStroke { get; set; }

        /// <summary>
        /// Orientation of the map's legend.
        /// </summary>
        public Syncfusion.Dashboard.JavaScript.Orientation Orientation { get; set; }

        /// <summary>
        /// A copy of the map's data, for the data preview.
        /// </summary>
        public DataTable GetBindData(RelationalEngine dataEngine)
        {
            return dataEngine != null && this.ItemsSource != null ? this.ItemsSource.Copy() : null;
        }

        /// <summary>
        /// Space the map has on the canvas.
        /// </summary>
        public double MapContainerHeight
        {
            get { return this.ActualHeight; }
        }

        public double MapContainerWidth
        {
            get { return this.ActualWidth; }
        }

        protected double ScalingFactorX { get; set; }

        protected double ScalingFactorY { get; set; }

        /// <summary>
        /// Writes the page of the map to the instance's Html folder under the widget's name and
        /// returns its path.
        /// </summary>
        public override string GenerateControlString()
        {
            var mapJsFiles = new List<string> { "jquery-1.11.3.min.js", "jquery.easing.1.3.min.js", "excanvas.min.js", "ej.dashboardViewer.web.all.min.js", "jquery.globalize.min.js", "globalize.cultures.min.js", "common.js", "maphelper.js", "ej.cultures.all.min.js" };
            var mapCssFiles = new Dictionary<string, string> { { "ej.dashboardViewer.all.min.css", "themes/default-theme/" }, { "chromium.css", "themes/" } };
            var bubbleMap = this as DashboardEjBubbleMap;
            var choroplethMap = this as DashboardEjChoroplethMap;
            var body = bubbleMap != null ? bubbleMap.GetBubbleMap() : choroplethMap != null ? choroplethMap.GetChoroplethMap() : null;
            var cssAndScripts = new StringBuilder();
            foreach (var cssEntry in mapCssFiles)
            {
                cssAndScripts.Append("<link href=\"" + cssEntry.Value + cssEntry.Key + "\" rel=\"stylesheet\"></link>");
            }

            foreach (var jsFile in mapJsFiles)
            {
                cssAndScripts.Append("<script src=\"scripts/" + jsFile + "\" type=\"text/javascript\"></script>");
            }

            var html = new StringBuilder();
            html.Append("<!DOCTYPE html>\n<html xmlns=\"http://www.w3.org/1999/xhtml\">\n<head>\n<meta charset=\"utf-8\"><script>window.destroyAll = function(){try{ej.widget.destroyAll($('.e-js').off());}catch(e){} $(document.body).html('-'); CollectGarbage(); }; </script>");
            html.Append(cssAndScripts);
            html.Append("</head>\n");
            html.Append(body ?? "<body class='e-dashboardviewer'></body>");
            html.Append("</html>");
            var htmlPath = FileAndDirectoryConstants.RoamingHtmlFolder + "App_" + ((MainWindow)Application.Current.MainWindow).InstanceGuid + @"\Html\" + this.Name + ".html";
            File.WriteAllText(htmlPath, html.ToString());
            return htmlPath;
        }

        /// <summary>
        /// Reads the properties of the first shape of a shape file, and matches the data on them
        /// unless fields were already chosen. An unreadable file leaves "name".
        /// </summary>
        internal void GetShapePropertyPath(string path)
        {
            var properties = new List<string>();
            try
            {
                var serializer = new JavaScriptSerializer { MaxJsonLength = int.MaxValue };
                var root = serializer.Deserialize<Dictionary<string, object>>(File.ReadAllText(path));
                object features;
                if (root.TryGetValue("features", out features) && features is object[] && ((object[])features).Length > 0)
                {
                    var first = ((object[])features)[0] as Dictionary<string, object>;
                    object shapeProperties;
                    if (first != null && first.TryGetValue("properties", out shapeProperties) && shapeProperties is Dictionary<string, object>)
                    {
                        properties.AddRange(((Dictionary<string, object>)shapeProperties).Keys);
                    }
                }

                this.ShapeProperties = properties;
                this.Field = this.Field == null || this.Field.Count == 0 ? properties : this.Field;
            }
            catch (Exception exception)
            {
                exception.WriteExceptionLog(null, "GetShapePropertyPath");
                this.ShapeProperties = new List<string>();
                this.Field = new List<string> { "name" };
            }
        }

        /// <summary>
        /// The shape properties that the map also matches names on.
        /// </summary>
        internal static object GetMapColumns(List<string> fields)
        {
            return fields == null ? new List<string>() : fields.Where(i => !string.IsNullOrEmpty(i)).Distinct().ToList();
        }

        /// <summary>
        /// Format of a measure as JSON, for the map's tooltips and legend.
        /// </summary>
        internal static string GetMeasureFormatString(SchemaInfo column)
        {
            var format = column.FormatProperties;
            return new JavaScriptSerializer().Serialize(new MapMeasureFormat
            {
                Culture = format.Culture,
                DecimalPoints = format.Unit.ToString().ToLower(CultureInfo.InvariantCulture) == "auto" ? 2 : format.DecimalPoints,
                MeasureFormat = column.Format.ToString().ToLower(CultureInfo.InvariantCulture),
                NegativeValueFormat = format.NegativeValueFormat.ToString().ToLower(CultureInfo.InvariantCulture),
                DecimalSeparator = format.DecimalSeparator,
                GroupSeparator = format.GroupSeparator,
                Prefix = format.Prefix,
                Suffix = format.Suffix,
                AbbreviationType = format.Unit.ToString().ToLower(CultureInfo.InvariantCulture)
            });
        }
    }
}
