/*
 * Supplies static helpers that the dashboard service uses to prepare map and chart widgets.
 * GetMapData works out where a map shape file lives from the widget's properties and the report
 * location. It then uses IsWithinFolder to check that the resolved path stays inside the chosen
 * folder, and returns the file's text. GetChartAxisProperties and GetPlotAxisColumnsDetails read a
 * relational report's column and row elements to describe the chart axes and to map plotted
 * columns to axis types. ApplyFormatUnit scales a number into a unit such as thousands or
 * millions, and honours the Lahks and Crores units only under the en-IN culture.
 */
namespace Syncfusion.DashboardService
{
    #region Using NameSpaces

    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization.Json;
    using Syncfusion.Dashboard.Base;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Report;
    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.DashboardService.Model;

    #endregion

    /// <summary>
    /// This class deals with almost all the methods running in the node server.
    /// </summary>
    public partial class DashboardDataProcessor : IDisposable
    {
        #region public methods

        /// <summary>
        /// This method return the contents of the shape json file
        /// </summary>
        /// <param name="mapData">path of the shape when the shape is selected from the toolbox</param>
        /// <param name="mapControl">Map Control Item</param>
        /// <param name="reportLocation">path of reconstructor application</param>
        /// <param name="isMultipleDashboard">status of the json file</param>
        /// <returns>Json file contents</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Reviewed")]
        public static string GetMapData(string mapData, dynamic mapControl, string reportLocation, bool isMultipleDashboard)
        {
            // When the base directory is empty or whitespace, the incoming mapData is returned
            // unchanged; on every other path it is overwritten, so the argument's value is only
            // used in that case.
            if (!string.IsNullOrWhiteSpace(AppDomain.CurrentDomain.BaseDirectory))
            {
                // shapeFolder also serves as the containment root for IsWithinFolder, so each
                // branch must set it to the same folder the shape path is joined onto.
                string shapeFolder;
                if (!mapControl.Properties.IsCustomShape)
                {
                    // Built-in shapes are looked up by name under the application's JsonShapes
                    // folder; a Shape of "World" would resolve to
                    // BaseDirectory\JsonShapes\World.json.
                    shapeFolder = AppDomain.CurrentDomain.BaseDirectory + "JsonShapes\\";
                    mapData = Path.Combine(shapeFolder, mapControl.Properties.Shape + ".json");
                }
                else if (!mapControl.IsInPackage)
                {
                    // This is a custom shape outside a package, so the folder is the relative
                    // Resources path, which Path.GetFullPath later resolves against the process's
                    // current directory rather than the base directory.
                    shapeFolder = "Resources\\";
                    mapData = shapeFolder + mapControl.Properties.ShapePath;
                }
                else if (!isMultipleDashboard)
                {
                    // A packaged custom shape in a single dashboard sits directly under the report
                    // location.
                    shapeFolder = reportLocation + "\\";
                    mapData = shapeFolder + mapControl.Properties.ShapePath;
                }
                else
                {
                    // With multiple dashboards, the packaged shape sits in a Resources subfolder
                    // of the report location.
                    shapeFolder = reportLocation + "\\Resources\\";
                    mapData = shapeFolder + mapControl.Properties.ShapePath;
                }

                string mapUrl = mapData;
                try
                {
                    // A ShapePath such as "..\other.json" resolves outside shapeFolder, so such
                    // paths return an empty string instead of being read.
                    if (!IsWithinFolder(shapeFolder, mapUrl))
                    {
                        return mapData = string.Empty;
                    }

                    // The whole file is returned as raw text; the JSON is not parsed here.
                    using (TextReader reader = new StreamReader(mapUrl))
                    {
                        return mapData = reader.ReadToEnd();
                    }
                }
                catch
                {
                    // Any failure, such as a missing file, a malformed path or denied access,
                    // yields an empty string instead of an exception.
                    return mapData = string.Empty;
                }
            }
            else
            {
                return mapData;
            }
        }

        /// <summary>
        /// This method return the values of the chart axis properties
        /// </summary>
        /// <param name="report">The Current Report</param>
        /// <param name="index">index value</param>
        /// <returns>returns the chart axis properties</returns>
        /// <remarks>
        /// This method is used to check the properties for chart 
        /// </remarks>
        /// <seealso cref="GetChartAxisProperties"/>
        public static ChartPropertyModel GetChartAxisProperties(RelationalReport report, int index)
        {
            // A null report returns a model with no axis values set.
            ChartPropertyModel chart = new ChartPropertyModel();
            if (report != null)
            {
                string value = string.Empty;
                if (report.ColumnElements.Count != 0)
                {
                    // The Y axis comes from the first column element. GetChartAxisFormat takes
                    // value by ref and may change the type it is given, so the possibly adjusted
                    // value is written back to YType after the format is computed.
                    value = chart.YType = GetChartAxisType(report.ColumnElements[0]);
                    chart.YFormat = GetChartAxisFormat(ref value, report.ColumnElements[0]);
                    chart.YType = value;
                }

                if (report.RowElements.Count != 0)
                {
                    // The X axis uses the row element at index, so the caller must pass an index
                    // that is valid for RowElements.
                    value = chart.XType = GetChartAxisType(report.RowElements[index]);
                    chart.XFormat = GetChartAxisFormat(ref value, report.RowElements[index]);
                    chart.XType = value;
                }
            }

            return chart;
        }

        /// <summary>
        /// This method returns the dictionary of plot axis columns with their axis types
        /// </summary>
        /// <param name="chartControl">chart item</param>
        /// <param name="currentReport">Current Report</param>
        /// <returns>returns the dictionary of plot axis column details</returns>
        /// <seealso cref="GetPlotAxisColumnsDetails"/>
        public static Dictionary<string, string> GetPlotAxisColumnsDetails(ChartItem chartControl, RelationalReport currentReport)
        {
            Dictionary<string, string> plotAxisColumns = new Dictionary<string, string>();
            // Only value-axis columns are candidates for the key renaming done below.
            var column = currentReport.ColumnElements.FindAll(i => i.AxisType == AxisType.Value);
            // The nested loops pair PlotAxisColumn with PlotAxisTypes by position and stop at the
            // shorter list; for example, columns [A, B, C] and types [x, y] give {A: x, B: y}.
            // Dictionary.Add throws ArgumentException if a column name appears twice.
            for (int index = 0; index < chartControl.Properties.PlotAxisColumn.Count; index++)
            {
                for (int index1 = 0; index1 < chartControl.Properties.PlotAxisTypes.Count; index1++)
                {
                    if (index == index1)
                    {
#pragma warning disable CA1062
                        plotAxisColumns.Add(chartControl.Properties.PlotAxisColumn[index], chartControl.Properties.PlotAxisTypes[index1]);
#pragma warning restore CA1062
                    }
                }
            }

            foreach (SchemaInfo col in column)
            {
                // The loop enumerates a copy because it removes and adds keys in plotAxisColumns,
                // which would otherwise invalidate the enumerator.
                foreach (KeyValuePair<string, string> item in plotAxisColumns.ToDictionary(i => i.Key, i => i.Value))
                {
                    if (item.Key == col.Caption)
                    {
                        // A caption key is replaced by the column's unique name, keeping its axis
                        // type, only when that unique name is not already a key; otherwise the
                        // caption entry is left as it is.
                        if (plotAxisColumns.Keys.All(i => !i.Equals(col.UniqueColumnName)))
                        {
                            plotAxisColumns.Remove(item.Key);
                            plotAxisColumns.Add(col.UniqueColumnName, item.Value);
                        }
                    }
                }
            }

            return plotAxisColumns;
        }

        /// <summary>
        /// Apply the number unit format as specified in the properties for chart axis
        /// </summary>
        /// <param name="input">a input double value</param>
        /// <param name="formatProp">The Measure Format</param>
        /// <param name="ignoreAutoFormat">true if ignoreAutofromat True else false</param>
        /// <returns>returns the formatted value and its unit</returns>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public static FormattedValue ApplyFormatUnit(double input, MeasureFormat formatProp, bool ignoreAutoFormat)
        {
            CultureInfo provider = CultureInfo.CurrentCulture;
            FormattedValue result = new FormattedValue();
            // These are the scale divisors; none is 1, so NumberFormat.None returns the input
            // unscaled and unrounded.
            double none = 1;
            double thousand = Math.Pow(10, 3);
            double lahks = Math.Pow(10, 5);
            double million = Math.Pow(10, 6);
            double crores = Math.Pow(10, 7);
            double billion = Math.Pow(10, 9);
            double dataValue = input;
            string formatUnit = string.Empty;
            // Without a format, the input comes back as it is, with an empty unit.
            if (formatProp == null)
            {
                result.Value = dataValue;
                result.Format = formatUnit;
                return result;
            }

            // Only the en-IN culture offers Lahks and Crores. In any other culture those units
            // fall to default, and the value is returned unchanged with no unit.
            if (provider.Name == "en-IN")
            {
                switch (formatProp.Unit)
                {
                    case NumberFormat.Auto:
                        if (ignoreAutoFormat)
                        {
                            dataValue = input;
                            formatUnit = string.Empty;
                        }
                        else
                        {
                            // TruncateNumber must return the scaled value at index 0 and its unit
                            // text at index 1, otherwise these casts throw.
                            List<object> valueFormat = TruncateNumber(input, null);
                            dataValue = (double)valueFormat[0];
                            formatUnit = (string)valueFormat[1];
                        }

                        break;
                    case NumberFormat.None:
                        dataValue = input / none;
                        formatUnit = string.Empty;
                        break;
                    case NumberFormat.Thousands:
                        // For example, 1234567 with DecimalPoints 2 gives 1234.567, rounded to
                        // 1234.57 with unit "K". Math.Round throws if DecimalPoints is outside 0
                        // to 15.
                        dataValue = Math.Round(input / thousand, formatProp.DecimalPoints);
                        formatUnit = "K";
                        break;
                    case NumberFormat.Lahks:
                        // For example, 250000 / 10^5 gives 2.5 with unit "L".
                        dataValue = Math.Round(input / lahks, formatProp.DecimalPoints);
                        formatUnit = "L";
                        break;
                    case NumberFormat.Millions:
                        dataValue = Math.Round(input / million, formatProp.DecimalPoints);
                        formatUnit = "M";
                        break;
                    case NumberFormat.Crores:
                        // For example, 25000000 / 10^7 gives 2.5 with unit "C".
                        dataValue = Math.Round(input / crores, formatProp.DecimalPoints);
                        formatUnit = "C";
                        break;
                    case NumberFormat.Billions:
                        dataValue = Math.Round(input / billion, formatProp.DecimalPoints);
                        formatUnit = "B";
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // This matches the en-IN switch but has no Lahks or Crores cases.
                switch (formatProp.Unit)
                {
                    case NumberFormat.Auto:
                        if (ignoreAutoFormat)
                        {
                            dataValue = input;
                            formatUnit = string.Empty;
                        }
                        else
                        {
                            List<object> valueFormat = TruncateNumber(input, null);
                            dataValue = (double)valueFormat[0];
                            formatUnit = (string)valueFormat[1];
                        }

                        break;
                    case NumberFormat.None:
                        dataValue = input / none;
                        formatUnit = string.Empty;
                        break;
                    case NumberFormat.Thousands:
                        dataValue = Math.Round(input / thousand, formatProp.DecimalPoints);
                        formatUnit = "K";
                        break;
                    case NumberFormat.Millions:
                        // For example, 1234567 with DecimalPoints 2 gives 1.234567, rounded to
                        // 1.23 with unit "M".
                        dataValue = Math.Round(input / million, formatProp.DecimalPoints);
                        formatUnit = "M";
                        break;
                    case NumberFormat.Billions:
                        dataValue = Math.Round(input / billion, formatProp.DecimalPoints);
                        formatUnit = "B";
                        break;
                    default:
                        break;
                }
            }

            result.Value = dataValue;
            result.Format = formatUnit;
            return result;
        }
        #endregion

        #region private methods

        /// <summary>
        /// Returns true only when path, fully resolved with any ".." segments collapsed, starts
        /// with the fully resolved form of baseFolder.
        /// </summary>
        private static bool IsWithinFolder(string baseFolder, string path)
        {
            string root = Path.GetFullPath(baseFolder);
            string separator = Path.DirectorySeparatorChar.ToString();
            // The trailing separator stops a sibling folder that shares a prefix, such as
            // Resources2 beside Resources, from counting as inside.
            if (!root.EndsWith(separator, StringComparison.Ordinal))
            {
                root += separator;
            }

            string fullPath = Path.GetFullPath(path);
            // The prefix test ignores case, so paths that differ only in letter case still count
            // as inside the folder.
            return fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        #endregion
    }
}
