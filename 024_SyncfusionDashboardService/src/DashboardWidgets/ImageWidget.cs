namespace Syncfusion.DashboardService.DashboardWidgets
{
    #region Using directives
    using Syncfusion.Dashboard.Base.Report;
    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.DashboardService.Model;
    using Syncfusion.Dashboard.Base.Engine;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;
    using System.Web;
    using System.Web.Hosting;
    using Syncfusion.Dashboard.Base.Data;
    using System.Linq;
    using Syncfusion.Dashboard.Base.Serialization.Widgets.ComboBox;
    using Syncfusion.Dashboard.Base.Serialization.Widgets.DatePicker;
    using Syncfusion.Dashboard.Base.Serialization.Widgets.ListBox;
    using Syncfusion.Dashboard.Base.Serialization.Widgets.RangeControl;
    #endregion

    /// <summary>
    /// Class represents the Image Control.
    /// </summary>
    public class ImageWidget : IFactory
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ImageWidget" /> class
        /// that includes settings to configure the dashboard control.
        /// </summary>
        /// <param name="dashboardService">The dashboard service.</param>
        public ImageWidget(DashboardService dashboardService)
        {
            // The report location is captured once here and used as the root that image paths must
            // stay under.
            ReportLocation = dashboardService._reportLocation;
            VirtualScrollingSettings = new ControlVirtualScrollingSettings();
            VirtualScrollingSettings.CountPerPage = 100;
            VirtualScrollingSettings.Start = 1;
            VirtualScrollingSettings.End = 100;
        }

        /// <summary>
        ///  Gets or sets the dashboard item to model the dashboard control.
        /// </summary>
        /// <value> The Dashboard item. </value>
        public DashboardItem DashboardItem { get; set; }

        /// <summary>
        ///  Gets or sets the filter panel combo box data.
        /// </summary>
        /// <value> The filter panel combo box. </value>
        public FilterPanelComboBox FilterPanelComboBox { get; set; }

        /// <summary>
        ///  Gets or sets the filter panel check box data.
        /// </summary>
        /// <value> The filter panel check box. </value>
        public FilterPanelCheckBox FilterPanelCheckBox { get; set; }

        /// <summary>
        ///  Gets or sets the filter panel date picker data.
        /// </summary>
        /// <value> The filter panel date picker. </value>
        public FilterPanelDatePicker FilterPanelDatePicker { get; set; }

        /// <summary>
        ///  Gets or sets the filter panel slider data.
        /// </summary>
        /// <value> The filter panel slider. </value>
        public FilterPanelSlider FilterPanelSlider { get; set; }

        /// <summary>
        ///  Gets or sets the filter panel list box data.
        /// </summary>
        /// <value> The filter panel list box. </value>
        public FilterPanelListbox FilterPanelListBox { get; set; }

        /// <summary>
        ///  Gets or sets the virtual-scrolling settings that enables to
        ///  configure the virtual-scrolling functionalities in the dashboard
        ///  control.
        /// </summary>
        /// <value> The virtual scrolling settings. </value>
        public ControlVirtualScrollingSettings VirtualScrollingSettings { get; set; }

        /// <summary>
        ///  Gets or sets the control drill down settings that enables the user
        ///  to control the drill down settings at runtime.
        /// </summary>
        /// <value> The control drilldown settings. </value>
        public ControlDrilldownSettings ControlDrilldownSettings { get; set; }

        /// <summary>
        ///  Gets or sets the dashboard data processor that executes
        ///  queries on report data.
        /// </summary>
        /// <value> The dashboard data processor. </value>
        public DashboardDataProcessor DashboardDataProcessor { get; set; }

        /// <summary>
        ///  Gets or sets a value indicating whether this instance is load.
        /// </summary>
        /// <value><c>True</c> if this instance is load; otherwise, <c>false</c>.</value>
        public bool IsLoad { get; set; }

        /// <summary>
        ///  Gets or sets the allow filter settings that enables the user to control
        ///  filter settings at runtime.
        /// </summary>
        /// <value> The allow filter settings. </value>
        public AllowFilterSettings AllowFilterSettings { get; set; }

        /// <summary>
        /// Gets or sets the report location.
        /// </summary>
        /// <value>The report location.</value>
        private string ReportLocation { get; set; }

        /// <summary>
        ///  Gets the control properties.
        /// </summary>
        /// <returns> The control properties. </returns>
        [SuppressMessage(
            "Microsoft.Globalization", 
            "CA1305:SpecifyIFormatProvider", 
            MessageId = "System.String.Format(System.String,System.Object)", 
            Justification = "this is not a format related one. We just merge the value")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Reviewed.")]
        
        public Dictionary<string, object> GetData()
        {
            // Builds the image tile payload. The "Data" entry holds the picture source, and
            // "ConfigInfo" holds either the link settings or only the ID.
            var dataItem = new Dictionary<string, object>();
            var imageitem = DashboardItem as ImageItem;
            string data = string.Empty;
            var report = new RelationalReport();
            var dataEngine = this.DashboardDataProcessor.DataEngine;
            const bool GroupBy = true;
            DataTable queryDataTable = new DataTable();
            DataTable dataTableItem = new DataTable();
            List<object> labelData = new List<object>();
            var isValid = true;
            List<SchemaInfo> relaotionalItem = null;
            
            // The query runs only when the bound report has column elements. Otherwise both tables
            // stay empty and the tile gets no query data.
            report = this.DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(imageitem.ReportName);
            if (report != null && report.ColumnElements.Count > 0)
            {
                queryDataTable = this.DashboardDataProcessor.
                    ApplyFilter(dataEngine, imageitem.ReportName, false, GroupBy, false, null, false).Table;
                if (queryDataTable.Rows.Count > 0)
                {
                    // Only the first result row is sent to the client as QueryData. Clone copies
                    // the schema, so ImportRow keeps the column types.
                    dataTableItem = queryDataTable.Clone();
                    dataTableItem.Clear();
                    dataTableItem.ImportRow(queryDataTable.Rows[0]);
                }
            }

            if (imageitem.BindDataIsChecked)
            {
                List<SchemaInfo> cols = report.ColumnElements;
                // When the column list is not null it replaces this row/calculation list, so link
                // data is normally built from the columns.
                relaotionalItem = report.RowElements.Concat(report.Calculations).Distinct().ToList();
                
                if (cols != null)
                {
                    relaotionalItem = cols.ToList();
                }

                // With no columns the tile is reported as not configured. With a shared data
                // source it is treated as a server error instead.
                if (report.ColumnElements.Count <= 0)
                {
                    if (this.DashboardDataProcessor.HasSharedDataSource)
                    {
                        throw new ServerException(Properties.Resources.ServerError);
                    }
                   
                    return this.DashboardDataProcessor.SetWidgetNotConfigured(imageitem);
                }

                if (queryDataTable.Rows.Count > 0)
                {
                    // The tile is marked invalid when the first column of the first row is empty
                    // text, which includes DBNull.
                    isValid = queryDataTable.Rows[0].ItemArray[0].ToString() != string.Empty;

                    for (var i = 0; i < queryDataTable.Rows[0].ItemArray.Length; i++)
                    {
                        labelData.Add(queryDataTable.Rows[0].ItemArray[i]);
                    }
                }

                // With no rows, the raw URL pattern is used as the source unchanged, placeholders
                // included.
                if (queryDataTable != null && queryDataTable.Rows.Count == 0)
                {
                    data = imageitem.URLPattern;
                }

                if (imageitem.IsURL && queryDataTable.Rows.Count != 0)
                {
                    if (imageitem.URLPattern != null)
                    {
                        var labelValue = new List<string>();
                        for (var i = 0; i < labelData.Count; i++)
                        {
                            labelValue.Add(labelData[i].ToString());
                        }

                        var querydata = labelValue.ToArray();
                        try
                        {
                            // The row values fill the pattern by position. For example,
                            // "img/{0}/{1}.png" with values "a", "7" gives "img/a/7.png".
                            data = string.Format(imageitem.URLPattern, querydata);
                        }
                        catch
                        {
                             // Splitting on '}' gives one more piece than there are placeholders.
                             // For example, "x{0}y{1}" gives 3 pieces, so 2 placeholders. The tile
                             // is marked invalid only when that count differs from the row width;
                             // otherwise data stays as set above.
                             var tempList = imageitem.URLPattern.Split('}');
                             
                            if (queryDataTable.Rows[0].ItemArray.Length != tempList.Length - 1)
                            {
                                isValid = false;
                            }
                        }
                    }
                    else
                    {
                        // With no pattern, the first column is taken as the complete address.
                        data = queryDataTable.Rows[0].ItemArray[0].ToString();
                    }
                }
                else if (!imageitem.IsURL && queryDataTable.Rows.Count != 0 && !(labelData[0] is System.DBNull) && !string.IsNullOrEmpty((queryDataTable.Rows[0].ItemArray[0]).ToString()) && report.ColumnElements[0].DataType == "Byte[]")
                {
                    // Stored pictures are read only from the first column, and only when its
                    // report type is "Byte[]" and the value is not DBNull or empty.
                    byte[] bytes = (byte[])queryDataTable.Rows[0].ItemArray[0];                    
                    // Any bytes before a recognised image signature are dropped before encoding.
                    data = "data:image/png;base64," + Convert.ToBase64String(byteArrayToImage(bytes).ToArray());
                }
            }
            else
            {
                // In a multiple-dashboard package the image lives under the Resources folder.
                var fileName = this.DashboardDataProcessor.IsMultipleDashboard ? @"Resources\" + imageitem.ImagePath : imageitem.ImagePath;
                UpdateOldReports(null, null);

                try
                {
                    //// convert raw image data into base64 format

                   
                    if (HostingEnvironment.IsHosted && this.DashboardDataProcessor.Context != null)
                    {
                        // When hosted, the file is copied into the application's Attachments
                        // folder and the client receives a URL, not inline bytes.
                        string filePath = GetImageFilePath(fileName);
                        // Spaces are removed so the copied name can be used in the URL without
                        // escaping. Two files whose names differ only by spaces map to the same
                        // copy, and the last copy wins.
                        string outputFileName = Path.GetFileName(filePath).Replace(" ", string.Empty);
                        string serverPath = AppDomain.CurrentDomain.BaseDirectory;
                        string outputPath = serverPath + @"Attachments\" + outputFileName;
                        string url = this.DashboardDataProcessor.Context.IncomingRequest.UriTemplateMatch.BaseUri.ToString();
                        data = url.Substring(0, url.LastIndexOf("/", System.StringComparison.CurrentCulture)) + @"/Attachments/" + outputFileName;
                        // Overwrite is on, so a repeated request replaces the earlier copy.
                        File.Copy(string.Empty + filePath, string.Empty + outputPath, true);
                    }
                    else
                    {
                        // Outside hosting, the image is sent inline, saved in its own raw format.
                        using (var bmp = Image.FromFile(GetImageFilePath(fileName)))
                        {
                            using (var ms = new MemoryStream())
                            {
                                bmp.Save(ms, bmp.RawFormat);
                                data = "data:image/png;base64," + Convert.ToBase64String(ms.ToArray());
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure is logged and the tile is still returned with an empty source.
                    DashboardService.ErrorLogger(ex, null);
                }
            }

            dataItem.Add("Data", DashboardDataProcessor.Serializer.Serialize(new { Row = imageitem.Row, Column = imageitem.Column, PageNumber = DashboardDataProcessor.GetPageNumber(imageitem.Row), Label = imageitem.Label, Src = data, ID = imageitem.Name, isStretch = imageitem.Stretch, IsValid = isValid, QueryData = this.DashboardDataProcessor.Serializer.Serialize(DashboardDataProcessor.SerializeTable(dataTableItem)) }));
            // On load only the ID is sent as configuration. Otherwise link data and the tile's
            // position are included.
            if (!IsLoad)
            {
                dataItem.Add(
                "ConfigInfo",
                DashboardDataProcessor.Serializer.Serialize(
                    new
                {
                    IsLinked = imageitem.IsLinked,
                    linkData = DashboardDataProcessor.GetControlLinkData(imageitem.IsLinked, imageitem.DashboardLinks, relaotionalItem),
                    Row = imageitem.Row,
                    Column = imageitem.Column,
                    PageNumber = DashboardDataProcessor.GetPageNumber(imageitem.Row),
                    ID = imageitem.Name
                }));
            }
            else
            {
                dataItem.Add("ConfigInfo", DashboardDataProcessor.Serializer.Serialize(new { ID = imageitem.Name }));
            }

            return dataItem;
        }

        /// <summary>
        /// Gets the path of an image file below the report location.
        /// </summary>
        /// <param name="fileName">The image file name.</param>
        /// <returns>returns the image file path</returns>
        private string GetImageFilePath(string fileName)
        {
            // This returns the joined path, not the normalised one. The normalised form is used
            // only for the containment check.
            string filePath = string.IsNullOrEmpty(ReportLocation) ? fileName : ReportLocation + @"\" + fileName;
            string baseFolder = Path.GetFullPath(string.IsNullOrEmpty(ReportLocation) ? "." : ReportLocation);
            // The trailing separator stops a sibling folder sharing the prefix, such as "Reports2"
            // beside "Reports", from passing the check.
            if (!baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
            {
                baseFolder += Path.DirectorySeparatorChar;
            }

            string fullPath = Path.GetFullPath(filePath);
            // Any "..", or a rooted file name that resolves outside the root, makes this throw
            // before the file is read or copied.
            if (!fullPath.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
            {
                throw new UnauthorizedAccessException("The image path is outside the report location.");
            }

            return filePath;
        }

        /// <summary>
        /// Gets the offset value.
        /// </summary>
        /// <param name="byteArrayIn">The byte array in.</param>
        /// <returns>returns int</returns>
        private static int GetOffsetValue(byte[] byteArrayIn)
        {
            // Only the first 300 decoded characters are searched for a signature. Formats are
            // tried in the order listed, and 0 is returned when none is found, so the whole array
            // is kept.
            string decoded = Encoding.UTF7.GetString(byteArrayIn);
            string stringValue = decoded.Substring(0, Math.Min(300, decoded.Length));
            int value = 0;

            // JPEG: FF D8 FF
            // GIF: 47 49 46 38
            // PNG: 89 50 4E 47 0D 0A 1A 0A
            // BMP: 42 4D
            // TIFF: Intel byte order: 49 49 2A 00
            if (stringValue.IndexOf("BM") != -1)
            {
                value = stringValue.IndexOf("BM");
            }
            else if (stringValue.IndexOf("ÿØÿ") != -1)
            {
                value = stringValue.IndexOf("ÿØÿ");
            }
            else if (stringValue.IndexOf("\x89PNG\r\n\x1A\n") != -1)
            {
                value = stringValue.IndexOf("\x89PNG\r\n\x1A\n");
            }
            else if (stringValue.IndexOf("GIF8") != -1)
            {
                value = stringValue.IndexOf("GIF8");
            }
            else if (stringValue.IndexOf("II*\x0") != -1)
            {
                value = stringValue.IndexOf("II*\x0");
            }
            
            return value;
        }

        /// <summary>
        ///  Update dashboard item for old reports.
        /// </summary>
        /// <param name="report">The dashboard report.</param>
        /// <param name="dashboardItem"> The dashboard item. </param>
        public void UpdateOldReports(RelationalReport report, object dashboardItem)
        {
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        internal static MemoryStream byteArrayToImage(byte[] byteArrayIn)
        {
            try
            {
                // The offset is the index of the signature in the decoded text and is used as a
                // byte offset. Any exception yields an empty stream.
                int value = GetOffsetValue(byteArrayIn);

                MemoryStream stream = new MemoryStream();
                stream.Write(byteArrayIn, value, byteArrayIn.Length - value);
                stream.Seek(0, SeekOrigin.Begin);
                return stream;
            }
            catch
            {
                return new MemoryStream();
            }
        }

        /// <summary>
        /// Gets the filter panel data.
        /// </summary>
        /// <returns>returns dictionary object</returns>
        public Dictionary<string, object> GetFilterPanelData()
        {
            return null;
        }
    }
}
