/*
 * Produces the server side of a pivot chart. The control renders an empty div for the client
 * plugin, and the rest of the class turns pivot results into a JSON payload of series names,
 * points, labels and tags. There are two paths. The OLAP path runs through JsonData, which
 * dispatches on the action string, runs the OlapDataManager into the private Olap PivotEngine, and
 * has LoadChartData walk its table columns. The relational path populates the public PivotAnalysis
 * PivotEngine and reads its PivotValues grid in GetJsonData(int), with CropData trimming rows and
 * columns for each drilled member. The OLAP methods share instance fields: dataManager,
 * pivotEngine, the drill fields set by JsonData and DrillChartData, and measureAxis and
 * namedsetEnabled set by FindMeasureUniqueName. So state left by one request shapes the next
 * request on the same instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design.Serialization;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI;
using Syncfusion.Olap.Data;
using Syncfusion.Olap.Engine;
using Syncfusion.Olap.Manager;
using Syncfusion.Olap.Reports;
//Olap namespace To Down Grade the Assembly as 4.0 version
using DrillType = Syncfusion.Olap.Reports.DrillType;
using FilterAction = Syncfusion.Olap.Reports.FilterAction;
using PivotCellDescriptorType = Syncfusion.Olap.Engine.PivotCellDescriptorType;
using System.Web.UI.WebControls;
using Syncfusion.DocIO.DLS;
using Syncfusion.Olap.Common;
using Syncfusion.Pdf;
using Syncfusion.XlsIO;
//Olap namespace To Down Grade the Assembly as 4.0 version
using Items = Syncfusion.Olap.Reports.Items;
using MeasureElement = Syncfusion.Olap.Reports.MeasureElement;
using MeasureElements = Syncfusion.Olap.Reports.MeasureElements;
using NamedSetElement = Syncfusion.Olap.Reports.NamedSetElement;
using OlapReport = Syncfusion.Olap.Reports.OlapReport;
using PivotCellType = Syncfusion.PivotAnalysis.Base.PivotCellType;

namespace Syncfusion.Dashboard.JavaScript
{
    /// <summary>
    /// Represents the EJ Pivot Chart control
    /// <para><b>WebForms specific</b></para>
    /// </summary>
    public class PivotChart : Control
    {

        /// <summary>
        /// PivotClient object
        /// </summary>
        internal PivotClient pivotClientObj;

        /// <summary>
        /// Set to true by any drilldown or drillup request and not reset anywhere in this class.
        /// From then on, LoadChartData keeps only the cells that match the drilled caption or
        /// parent.
        /// </summary>
        private bool isDrilled = false;
        /// <summary>
        /// Recomputed on each JsonData call. When true, the table is executed with
        /// GridLayout.SingleCell instead of GridLayout.Page.
        /// </summary>
        private bool isSingleMember = false;

        /// <summary>
        /// Turned on by FindMeasureUniqueName when any report item holds a NamedSetElement, and
        /// never turned off. It is sent to the client as addInfo.namedSet.
        /// </summary>
        private bool namedsetEnabled = false;

        /// <summary>
        /// Indicates the models for the PivotChart.
        /// </summary>
        public Syncfusion.Dashboard.JavaScript.Models.PivotChartProperties PivotChartModel { get; set; }

        /// <summary>
        /// Gets the value that indicates the name of the html tag used to create the Control.
        /// </summary>
        public override string TagName { get { return "div"; } }

        /// <summary>
        /// Gets the name of the plug-in of the PivotChart.
        /// Plugin name is used to render the JavaScript code using Syncfusion.JavaScript. 
        /// </summary>
        public override string PluginName { get { return "ejPivotChart"; } }

        /// <summary>
        /// Gets the model of the PivotChart.
        /// </summary>
        protected override object Model
        {
            get
            {
                return PivotChartModel;
            }
        }

        /// <summary>
        /// Javascript serializer.
        /// </summary>
        private JavaScriptSerializer serializer = new JavaScriptSerializer() { MaxJsonLength = Int32.MaxValue };

        /// <summary>
        /// Dataseource manager for olap.
        /// </summary>
        private OlapDataManager dataManager = new OlapDataManager();

        /// <summary>
        /// Pivotengine object.
        /// </summary>
        private PivotEngine pivotEngine = new PivotEngine();

        /// <summary>
        /// Represents the collection of chart labels.
        /// </summary>
        private List<Dictionary<string, string>> chartLables = new List<Dictionary<string, string>>();

        /// <summary>
        /// drilledLevelCaption.
        /// </summary>
        private string drilledLevelCaption = string.Empty;
        /// <summary>
        /// parentUniqueName.
        /// </summary>
        private string parentUniqueName = string.Empty;
        /// <summary>
        /// drillAction.
        /// </summary>
        private string drillAction = string.Empty;
        /// <summary>
        /// parentCaption.
        /// </summary>
        private string parentCaption = string.Empty;
        /// <summary>
        /// parentType.
        /// </summary>
        private string parentType = string.Empty;
        /// <summary>
        /// measureAxis.
        /// </summary>
        private string measureAxis = string.Empty;
        /// <summary>
        ///  namedSet.
        /// </summary>
        private Syncfusion.Olap.Reports.Item namedSet = new Syncfusion.Olap.Reports.Item();

        /// <summary>
        /// Property to hold the PivotEngine instance.
        /// </summary>
        public Syncfusion.PivotAnalysis.Base.PivotEngine PivotEngine = new Syncfusion.PivotAnalysis.Base.PivotEngine();


        /// <summary>
        /// Initializes a new instance of the PivotChart class.
        /// </summary>
        public PivotChart()
        {

        }

        /// <summary>
        /// Initializes a new instance of the PivotChart class.
        /// </summary>
        /// <param name="id">Id for the PivotChartModel</param>
        /// <param name="propModel">PivotChartProperties for the PivotChartModel</param>
        public PivotChart(string id, Syncfusion.Dashboard.JavaScript.Models.PivotChartProperties propModel)
        {
            this.ID = id;
            this.PivotChartModel = propModel;
        }

        /// <summary>
        /// Used to create the Control with the given id. 
        /// </summary>
        /// <param name="controlId">Control id.</param>
        /// <returns>A string representation of the Control.</returns>
        public override HtmlString CreateContainer(string controlId)
        {
            // Wraps the markup in HtmlString so that a view writes it as markup rather than
            // encoding it a second time.
            return new HtmlString(RenderElement(controlId));
        }

        /// <summary>
        /// Render the control with the given control id.
        /// </summary>
        /// <param name="controlId">
        /// The control id.
        /// </param>
        public override void RenderControl(string controlId)
        {
            // Writes the same container markup as CreateContainer, but straight to the output
            // writer.
            this.Output.Write(RenderElement(controlId));
        }

        private string RenderElement(string controlId)
        {
            // The controlId "chart1" yields <div id="chart1"></div>. The element is empty because
            // the client plugin fills it.
            StringBuilder element = new StringBuilder();
            element.Append('<').Append(TagName).Append(" id=\"").Append(controlId + '\"').Append('>')
            .Append("</").Append(TagName).Append('>');

            return element.ToString();

        }

        #region ExcelExport
        /// <summary>
        /// Occurs on excel export.
        /// </summary>
        public event ExcelExportEventHandler ExcelExport;

        /// <summary>
        /// Called when [excel export].
        /// </summary>
        /// <param name="workBook">The excel workbook.</param>
        internal virtual void OnExcelExport(IWorkbook workBook)
        {
            // Only subscribed handlers are invoked; the null check keeps an export with no
            // handlers from throwing. Handlers receive this control as sender and the workbook
            // itself.
            if (ExcelExport != null)
            {
                ExcelExport(this, workBook);
            }
        }

        #endregion
        #region WordExport
        /// <summary>
        /// Occurs on word export.
        /// </summary>
        public event WordExportEventHandler WordExport;

        /// <summary>
        /// Called when [word export].
        /// </summary>
        /// <param name="document">The word document.</param>
        internal virtual void OnWordExport(WordDocument document)
        {
            // Subscribed handlers receive the WordDocument being exported; with no handlers
            // nothing happens.
            if (WordExport != null)
            {
                WordExport(this, document);
            }
        }
        #endregion
        #region PDFExport

        /// <summary>
        /// Occurs on PDF export.
        /// </summary>
        public event PDFExportEventHandler PDFExport;

        /// <summary>
        /// Called when on PDF export.
        /// </summary>
        /// <param name="pdfDoc">The PDF document.</param>
        internal virtual void OnPDFExport(PdfDocument pdfDoc)
        {
            // Subscribed handlers receive the PdfDocument being exported; with no handlers the
            // call is a no-op.
            if (PDFExport != null)
            {
                this.PDFExport(this, pdfDoc);
            }
        }
        #endregion

        #region AddPDFHeaderFooter

        /// <summary>
        /// Called when [PDF header footer].
        /// </summary>
        public event PDFHeaderFooterEventHandler AddPDFHeaderFooter;

        /// <summary>
        /// Called when [PDF header footer].
        /// </summary>
        /// <param name="pdfDoc">The PDF document.</param>
        internal virtual void OnPDFHeaderFooter(PdfDocument pdfDoc)
        {
            // Raised separately from PDFExport so that handlers can add header and footer content
            // to the same PdfDocument.
            if (AddPDFHeaderFooter != null)
            {
                this.AddPDFHeaderFooter(this, pdfDoc);
            }
        }
        #endregion

        /// <summary>
        /// Chooses the path by helper.dataManager. When it is null, the relational data source is
        /// pivoted; otherwise the OLAP manager is used. The chosen dictionary is then copied into
        /// the typed PivotChartArgs returned to the caller.
        /// </summary>
        public PivotChartArgs GetJsonData(PivotChartHelper helper)
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            PivotChartArgs pivotChartArgs = new PivotChartArgs();
            if (helper.dataManager == null)
            {
                // The relational path has no exception capture of its own. Anything
                // GetJsonData(string, object, string) throws propagates to the caller.
                result = GetJsonData(helper.action, helper.dataSource, helper.drilledSeries);
                pivotChartArgs.JsonRecords = result["JsonRecords"];
                pivotChartArgs.OlapReport = result["OlapReport"];
                pivotChartArgs.AnalysisMode = result["AnalysisMode"];
            }
            else
            {
                result = GetJsonData(helper.action, helper.dataManager, helper.drilledSeries);
                // JsonData catches exceptions and returns them under "Exception". This check must
                // come before any other key is read.
                if (result.ContainsKey("Exception"))
                    pivotChartArgs.Exception = result["Exception"];
                else if (result.Count > 0)
                {
                    pivotChartArgs.JsonRecords = result["JsonRecords"];
                    pivotChartArgs.OlapReport = result["OlapReport"];
                    // JsonData adds AnalysisMode only for initialize and paging, and ClientReports
                    // only for the two drill actions. Reading the wrong key for an action would
                    // throw KeyNotFoundException.
                    if (helper.action != "drilldown" && helper.action != "drillup")
                        pivotChartArgs.AnalysisMode = result["AnalysisMode"];
                    if (helper.action == "drilldown" || helper.action == "drillup")
                        pivotChartArgs.ClientReports = result["ClientReports"];
                    // PageSettings and HeaderCounts are added only on initialize and drill
                    // requests when paging is enabled, so a paging request must not read them.
                    if (helper.action != "paging" && helper.dataManager.CurrentReport.EnablePaging)
                    {
                        pivotChartArgs.PageSettings = result["PageSettings"];
                        pivotChartArgs.HeaderCounts = result["HeaderCounts"];
                    }
                }
            }
            return pivotChartArgs;
        }

        private Dictionary<string, object> JsonData(string action, OlapDataManager dataManager, string drilledSeries)
        {
            // Stored in the field because DrillChartData, LoadChartData and DisplayOLAPLabels read
            // this.dataManager, not a parameter.
            this.dataManager = dataManager;
            isSingleMember = Olap.CommonOlap.CalculateSingleCell(dataManager, "chart");
            Dictionary<string, object> jsonObject = new Dictionary<string, object>();
            try
            {
                // Any action other than the four handled ones leaves the dictionary empty.
                // GetJsonData(helper) then skips it because its count is zero.
                if (action == "initialize")
                {
                    // Executes the current report into a pivot table. Single-cell reports use
                    // their own layout.
                    pivotEngine = this.dataManager.ExecuteOlapTable(isSingleMember ? GridLayout.SingleCell : GridLayout.Page);
                    // When execution returns null, the same manager is reassigned and executed a
                    // second time before the chart data is built.
                    if (pivotEngine == null)
                    {
                        this.dataManager = dataManager;
                        pivotEngine = this.dataManager.ExecuteOlapTable(isSingleMember ? GridLayout.SingleCell : GridLayout.Page);
                    }
                    // The "InitilizeChart" text is passed through unchanged and reaches the client
                    // as addInfo.action.
                    jsonObject.Add("JsonRecords", LoadChartData(pivotEngine, "InitilizeChart", this.dataManager.CurrentReport));
                    jsonObject.Add("OlapReport", Syncfusion.Dashboard.JavaScript.Olap.Utils.SerializeOlapReport(dataManager.CurrentReport));
                    jsonObject.Add("AnalysisMode", "Olap");
                    // While paging is on, the report Tag is turned from its serialized string into
                    // a dictionary while pager options and header counts are produced. It is then
                    // serialized back, so the report keeps a string Tag.
                    if (dataManager.CurrentReport.EnablePaging)
                    {
                        if (dataManager.CurrentReport.Tag != null)
                            dataManager.CurrentReport.Tag = serializer.Deserialize<Dictionary<string, List<Dictionary<string, object>>>>(dataManager.CurrentReport.Tag.ToString());
                        jsonObject.Add("PageSettings", serializer.Serialize(dataManager.CurrentReport.PagerOptions));
                        jsonObject.Add("HeaderCounts", serializer.Serialize(dataManager.ExecuteCount()));
                        if (dataManager.CurrentReport.Tag != null)
                            dataManager.CurrentReport.Tag = serializer.Serialize(dataManager.CurrentReport.Tag);
                    }
                }
                else if (action == "drilldown" || action == "drillup")
                {
                    // Both fields must be set before DrillChartData runs, because the
                    // LoadChartData call inside it filters cells by them.
                    isDrilled = true;
                    drillAction = action;
                    jsonObject.Add("JsonRecords", DrillChartData(drilledSeries));
                    // Writes the drilled CurrentReport back into the Reports collection, so that
                    // the compressed ClientReports below carries the new expand state.
                    UpdateReportCollection(dataManager);
                    jsonObject.Add("OlapReport", Syncfusion.Dashboard.JavaScript.Olap.Utils.SerializeOlapReport(dataManager.CurrentReport));
                    jsonObject.Add("ClientReports", Syncfusion.Dashboard.JavaScript.Olap.Utils.Compress(Common.SerializeObject<Syncfusion.Olap.Reports.OlapReportCollection>(dataManager.Reports)));
                    if (dataManager.CurrentReport.EnablePaging)
                    {
                        if (dataManager.CurrentReport.Tag != null)
                            dataManager.CurrentReport.Tag = serializer.Deserialize<Dictionary<string, List<Dictionary<string, object>>>>(dataManager.CurrentReport.Tag.ToString());
                        jsonObject.Add("PageSettings", serializer.Serialize(dataManager.CurrentReport.PagerOptions));
                        jsonObject.Add("HeaderCounts", serializer.Serialize(dataManager.ExecuteCount()));
                        if (dataManager.CurrentReport.Tag != null)
                            dataManager.CurrentReport.Tag = serializer.Serialize(dataManager.CurrentReport.Tag);
                    }
                }
                else if (action == "paging")
                {
                    // Unlike initialize, paging does not retry when execution returns null. Pager
                    // state is assumed to be on CurrentReport already.
                    pivotEngine = this.dataManager.ExecuteOlapTable(isSingleMember ? GridLayout.SingleCell : GridLayout.Page);
                    jsonObject.Add("JsonRecords", LoadChartData(pivotEngine, "Paging", this.dataManager.CurrentReport));
                    jsonObject.Add("OlapReport", Syncfusion.Dashboard.JavaScript.Olap.Utils.SerializeOlapReport(this.dataManager.CurrentReport));
                    jsonObject.Add("AnalysisMode", "Olap");
                }
            }
            catch (Exception ex)
            {
                // Captures any failure. Entries added before the throw stay in the dictionary next
                // to "Exception", but GetJsonData(helper) reads only the exception.
                jsonObject.Add("Exception", ex);
            }

            return jsonObject;
        }

        /// <summary>
        /// To Get Chart Json Data.
        /// </summary>
        /// <param name="action">CurrentAction.</param>
        /// <param name="dataManager">OlapDataManager dataObject.</param>
        public Dictionary<string, object> GetJsonData(string action, OlapDataManager dataManager)
        {
            // With a null drilledSeries, a drill action skips DrillChartData's parsing branch and
            // re-renders the existing pivotEngine.
            return JsonData(action, dataManager, null);
        }

        /// <summary>
        /// To Get Chart Json Data.
        /// </summary>
        /// <param name="action">Current Action.</param>
        /// <param name="dataManager">OlapDataManager dataObject.</param>
        /// <param name="drilledSeries">DrilledParams.</param>
        /// <returns>Serializd chart data.</returns>
        public Dictionary<string, object> GetJsonData(string action, OlapDataManager dataManager, string drilledSeries)
        {
            return JsonData(action, dataManager, drilledSeries);
        }

        /// <summary>
        /// To Drill the Chart Data.
        /// </summary>
        /// <param name="drillParams">Drill params required to drill.</param>
        /// <returns>DrilledChart Result.</returns>
        private string DrillChartData(string drillParams)
        {
            if (dataManager != null)
            {
                if (dataManager.CurrentReport.ShowExpanders && !string.IsNullOrEmpty(drillParams) && dataManager.ItemSource == null)
                {
                    // Parses the client drill string. Splitting on "::[" strips the opening
                    // bracket from every piece after the first, and the branch below puts it back.
                    // Trace: "[A].[B]::[A].[L]::Cap::[A].[P]::PCap" splits into "[A].[B]",
                    // "A].[L]::Cap" and "A].[P]::PCap". These become [A].[B], [A].[L], Cap,
                    // [A].[P], PCap: unique name, level, caption, parent and parent caption.
                    var drilledData = drillParams.Split(new string[] { "::[" }, StringSplitOptions.None);
                    // Has room for ten fields. A drill string that yields more would throw
                    // IndexOutOfRangeException at drilledSeries[i++].
                    string[] drilledSeries = new string[10]; int i = 0;
                    foreach (string str in drilledData)
                    {
                        // A piece that starts with "[" is the first piece and keeps its bracket;
                        // it is stored whole by the else branch.
                        if (str.IndexOf("]::") > 1 && !str.StartsWith("["))
                        {
                            drilledSeries[i++] = "[" + str.Split(new string[] { "]::" }, StringSplitOptions.None)[0] + "]";
                            drilledSeries[i++] = str.Split(new string[] { "]::" }, StringSplitOptions.None)[1];
                            // In Position drill mode, the text after the second "]::" holds extra
                            // "::"-separated fields. These fill slots 5 to 8: positions,
                            // descriptor type, parent hierarchy and expand state.
                            if (dataManager.CurrentReport.DrillType == DrillType.Position && str.Split(new string[] { "]::" }, StringSplitOptions.None).Length > 2)
                            {
                                foreach (string s in str.Split(new string[] { "]::" }, StringSplitOptions.None)[2].Split(new string[] { "::" }, StringSplitOptions.RemoveEmptyEntries))
                                    drilledSeries[i++] = s;

                            }
                        }
                        else
                            drilledSeries[i++] = str;
                    }
                    if (drilledSeries.Count() > 1)
                    {
                        Syncfusion.Olap.Data.Member drillMember = new Syncfusion.Olap.Data.Member();
                        drillMember.UniqueName = drilledSeries[0];
                        drillMember.LevelUniqueName = drilledSeries[1];
                        drillMember.Caption = drilledSeries[2];
                        drillMember.ParentUniqueName = drilledSeries[3];
                        drillMember.ParentCaption = drilledSeries[4];


                        // Keeps only the text before the first colon, so a caption "2005:Q1" gives
                        // "2005". LoadChartData matches this against row captions.
                        drilledLevelCaption = drillMember.Caption.Contains(':') ? drillMember.Caption.Split(':')[0] : drillMember.Caption;
                        // On drillup, the parent's unique name is kept, so LoadChartData retains
                        // cells whose row info is the parent or one of its children. On drilldown,
                        // the member itself is kept.
                        if (drillAction == "drillup")
                        {
                            parentUniqueName = drillMember.ParentUniqueName;
                        }
                        else
                        {
                            parentUniqueName = drillMember.UniqueName;
                        }

                        // Tests the last bracket- or dot-separated segment of the parent name. For
                        // "[Date].[Year].[All Years]" the segment is "All Years", which contains
                        // "All", so parentType becomes "ALL MEMBERS".
                        if (drillMember.ParentUniqueName != null &&drillMember.ParentUniqueName.Split(new string[] { "[", "]", "." }, StringSplitOptions.RemoveEmptyEntries).Last().IndexOf("All") > -1)
                            parentType = "ALL MEMBERS";
                        // Position mode toggles by tuple position, using the descriptor type and
                        // expand state parsed from the string. Otherwise the member's row header
                        // state is toggled directly.
                        if (dataManager.CurrentReport.DrillType == DrillType.Position)
                        {
                            List<PositionInfo> positions = Olap.Utils.DeserializePositions(drilledSeries[5]);
                            PivotCellDescriptorType type = (PivotCellDescriptorType)int.Parse(drilledSeries[6]);
                            drillMember.ParentHierarchy = drilledSeries[7];
                            ExpandableState tempState = (ExpandableState)int.Parse(drilledSeries[8]);
                            dataManager.ToggleExpandableStateOnDrillPosition(drillMember, type, positions, tempState);
                        }
                        else
                            dataManager.ToggleExpandableState(PivotCellDescriptorType.RowHeader, drillMember, GridLayout.Page, true);

                        // Re-executes after the toggle, so the engine reflects the expanded or
                        // collapsed member.
                        pivotEngine = dataManager.ExecuteOlapTable(GridLayout.Page);
                    }
                    else if (pivotEngine == null)
                    {
                        // Builds the engine from a fresh cell set only when no engine exists yet.
                        Syncfusion.Olap.Data.CellSet cellSet = dataManager.ExecuteCellSet();
                        pivotEngine = dataManager.ExecuteOlapTable(cellSet,GridLayout.Page);
                    }
                }
            }
            // When no drill branch ran, this re-renders whatever engine the instance already
            // holds, under the "DrillChart" action.
            return LoadChartData(pivotEngine, "DrillChart", dataManager.CurrentReport);
        }
        /// <summary>
        /// To Update the Client side Reports 
        /// </summary>
        /// <param name="DataManager">OlapDataManager Object</param>
        private OlapDataManager UpdateReportCollection(OlapDataManager DataManager)
        {
            // Replaces the first report whose Name equals CurrentReport.Name with the
            // CurrentReport object itself. When no name matches, the collection is left unchanged.
            // The same manager is returned.
            int i = 0;
            foreach (Syncfusion.Olap.Reports.OlapReport olapReport in DataManager.Reports)
            {
                if (olapReport.Name == DataManager.CurrentReport.Name)
                {
                    DataManager.Reports[i] = DataManager.CurrentReport;
                    break;
                }
                i++;
            }

            return DataManager;
        }
        /// <summary>
        /// To bind chart data in sorted order.
        /// </summary>
        /// <param name="pivotEngine">The pivot engine from which the chart data is retrieved.</param>
        /// <param name="action">Current action.</param>
        /// <param name="currentReport">the value of current report.</param>
        /// <returns>Olap chart data.</returns>
        public string LoadChartData(PivotEngine pivotEngine, string action, OlapReport currentReport)
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            // The last series element is inspected only when there are at least two. With zero or
            // one, value stays an empty Item and measureInfo is sent as an empty string.
            int count = currentReport.SeriesElements.Count;
            Item value = new Item();
            if (count > 1)
                value = currentReport.SeriesElements[count - 1];
            //Using for Get Measure Counts of measures available
            string measureCount = "";
            // With series elements [Product, Measures{Sales, Profit}], the last item is the
            // measures item, so measureCount becomes "2".
            if (value.ElementValue is MeasureElements)
            {
                int colTuleCount = (value.ElementValue as MeasureElements).Elements.Count;
                measureCount = colTuleCount.ToString();
            }

            List<List<Tuple<string, string>>> points_y = new List<List<Tuple<string, string>>>();
            List<string> seriesNames = new List<string>();
            List<List<Tuple<string, string>>> points_y1 = new List<List<Tuple<string, string>>>();
            List<string> seriesTags = new List<string>();
            List<string> chartLables = new List<string>();
            string measureNames = String.Empty;
            string labelFormat = String.Empty;
            // Reads this.dataManager.CurrentReport rather than the currentReport parameter. The
            // call also sets measureAxis and namedsetEnabled, which are used further down.
            string measureUniqueName = FindMeasureUniqueName(dataManager.CurrentReport);
            if (pivotEngine != null)
            {
                // Bounds of the value area. Rows run from the bottom of the column header to
                // RowsCount, and columns from the first column after the row header to the column
                // count.
                int start = pivotEngine.HeaderSection.Bottom;
                int left = pivotEngine.RowHeaderSection.Right + 1;
                int bottom  = pivotEngine.RowsCount - 0;
                int right = pivotEngine.TableColumns.Count;

                if (!string.IsNullOrEmpty(measureUniqueName)){
                    // Collects the captions of cells whose UniqueName is one of the "~"-separated
                    // measure names, distinct and in first-seen order. For example,
                    // "Sales~Profit".
                    measureNames = string.Join("~", pivotEngine.TableColumns.SelectMany(m => m.Cells.Where(n => n.CellCaption != null && n.UniqueName != null && n.UniqueName.In(measureUniqueName.Split('~')))).Select(k => k.CellCaption).Distinct().ToArray());
                    // The unconditional break after the inner loop means only the last column is
                    // examined. Its first cell with a FormatString sets labelFormat.
                    for (int idx = pivotEngine.TableColumns.Count - 1; idx >= 0; idx--)
                    {
                        for (int i = 0; i < pivotEngine.TableColumns[idx].Cells.Count; i++)
                        {
                            if (pivotEngine.TableColumns[idx].Cells[i].FormatString != null)
                            {
                                // Formats containing "##" keep their case; others are lower-cased.
                                // So "#,##0" stays as it is, while "Currency" becomes "currency".
                                labelFormat = pivotEngine.TableColumns[idx].Cells[i].FormatString.IndexOf("##") != -1 ? pivotEngine                            .TableColumns[idx].Cells[i].FormatString : pivotEngine.TableColumns[idx].Cells[i].FormatString.ToLower();
                                break;
                            }
                        }
                        break;
                    }
                }


                // Only Left and Right of this range are used below. Right equals
                // TableColumns.Count, so the loop stops at the last column.
                var range = GridRangeInfo.Cells(start, left, bottom, right);
                if (pivotEngine.TableColumns.Count > 0)
                {
                    // Each value column becomes one series. Its cells are read top to bottom,
                    // giving that series' name from the header cells and its points from the value
                    // cells.
                    for (int i = range.Left; i < range.Right; i++)
                    {
                        PivotColumnDescriptor columnDescriptors = pivotEngine.TableColumns[i];
                        var points = new List<Tuple<string, string>>();
                        var seriesName = String.Empty;
                        bool assignSeriesname = true;
                        foreach (PivotCellDescriptor pivotCellDescriptor in columnDescriptors.Cells)
                        {

                            // Without an ItemSource, cells tagged with a Cell are values, and
                            // other non-empty, non-measure cells are column headers that build the
                            // series name.
                            if (dataManager == null || dataManager.ItemSource == null)
                            {
                                if (pivotCellDescriptor.Tag is Cell)
                                {
                                    bool contains = false;
                                    // Only a drillup computes contains. A cell qualifies when any
                                    // of its row headers is the remembered parent, or has that
                                    // parent as its ParentUniqueName.
                                    if (drillAction == "drillup")
                                    {
                                        foreach (CellHeaderInfo info in pivotCellDescriptor.CellData.RowInfo)
                                        {
                                            if (info.UniqueName == parentUniqueName)
                                            {
                                                contains = true;
                                            }
                                            else if (info.Member.ParentUniqueName == parentUniqueName)
                                            {
                                                contains = true;
                                            }

                                        }
                                    }

                                    // Before any drill, every value cell is kept. Once drilled, a
                                    // cell is kept when its row captions include
                                    // drilledLevelCaption, or when the drillup parent test above
                                    // matched.
                                    if ((!String.IsNullOrEmpty(drilledLevelCaption) && isDrilled && pivotCellDescriptor.CellData.Rows.Contains(drilledLevelCaption)) || (isDrilled && contains) || !isDrilled)
                                    {
                                        // Each point pairs the first non-null row caption (empty
                                        // when there is none) with the cell's text value. Its
                                        // label joins all row captions, so ["2005", "Q1"] gives
                                        // "2005~~Q1", added once per distinct label.
                                        var rowList = pivotCellDescriptor.CellData.Rows.Where(m => (m != null)).ToList();
                                        var name = string.Join("~~", rowList.ToArray());
                                        var checkName = chartLables.Where(m => m.Equals(name)).ToList();
                                        points.Add(new Tuple<string, string>((rowList.Count==0)?"":rowList[0], pivotCellDescriptor.CellValue));
                                        if (checkName.Count == 0 &&  rowList.Count > 0)
                                            chartLables.Add(string.Join("~~", rowList.ToArray()));
                                    }
                                    
                                }
                                else if ((pivotCellDescriptor.CellValue.Length != 0) && (pivotCellDescriptor.CellType != PivotCellDescriptorType.MeasureHeader && pivotCellDescriptor.CellType != PivotCellDescriptorType.Measure))
                                {
                                    // The first header cell names the series and later ones are
                                    // appended after "~", giving names like "Bikes~Sales".
                                    if (assignSeriesname)
                                    {

                                        seriesName = pivotCellDescriptor.CellValue;
                                        // Expandable headers also get a tag of six "::"-separated
                                        // fields that ends with the numeric ExpandableState. The
                                        // client returns this as a drill string.
                                        if (pivotCellDescriptor.ExpandableState == ExpandableState.Expanded || pivotCellDescriptor.ExpandableState == ExpandableState.Collapsed)
                                        {
                                            var member = pivotCellDescriptor.Tag as Syncfusion.Olap.Data.Member;
                                            seriesTags.Add(string.Format(CultureInfo.CurrentCulture, "{0}::{1}::{2}::{3}::{4}::{5}", member.UniqueName,
                                                member.LevelUniqueName, member.Caption, member.ParentUniqueName, member.ParentCaption, ((int)pivotCellDescriptor
                                                    .ExpandableState).ToString()));
                                        }

                                        assignSeriesname = false;
                                    }
                                    else
                                    {
                                        seriesName = seriesName + "~" + pivotCellDescriptor.CellValue;
                                    }

                                }
                            }
                            else if (pivotCellDescriptor.CellType == PivotCellDescriptorType.TableMeasureHeader)
                            {
                                seriesName = seriesName + "~" + pivotCellDescriptor.CellValue;
                            }

                        }
                        // One name and one point list are added per column, even when filtering
                        // left the list empty.
                        seriesNames.Add(seriesName);
                        points_y.Add(points);
                    }

                }
                // Transposes the column-major points_y ([series][row]) into the row-major
                // points_y1 ([row][series]). Two series with three rows each become three lists of
                // two points. The number of rows comes from the first series, so a later series
                // with more points would index past points_y1.
                if (points_y.Count > 0)
                {
                    foreach (var item in points_y[0])
                    {
                        points_y1.Add(new List<Tuple<string, string>>());
                    }

                    foreach (var item in points_y)
                    {
                        for (int i = 0; i < item.Count; i++)
                        {
                            points_y1[i].Add(item[i]);
                        }
                    }
                }

                // When no row labels were produced and measures sit on the series axis, the
                // measure captions become the labels.
                if (chartLables.Count == 0 && measureAxis == "Series")
                {
                    foreach (string item in measureNames.Split('~'))
                    {
                        chartLables.Add(item);
                    }
                }

                result.Add("chartLables", chartLables);
                result.Add("points_Y", points_y1);
                result.Add("seriesNames", seriesNames);
                result.Add("measureNames", measureNames);
                result.Add("seriesTags", seriesTags);
                result.Add("labelTags", DisplayOLAPLabels(pivotEngine));
                // columnCounts is the number of entries in the engine's LevelsHash, sent as text
                // together with the named-set flag and the action.
                result.Add("addInfo", new {
                    namedSet = namedsetEnabled, action=action, columnCounts = pivotEngine.LevelsHash.Count.ToString()
                });
                result.Add("labelFormat", labelFormat);
                result.Add("measureInfo", measureCount);
                return serializer.Serialize(result);
            }
            // A null engine yields null. JsonData then stores null as JsonRecords instead of
            // failing.
            return null;
        }



        private string FindMeasureUniqueName(OlapReport olapReport)
        {
            string measureUnqueNames = string.Empty;
            // Scans the categorical, series and slicer elements in that order. Measure unique
            // names are concatenated in this order with "~".
            for (int i = 0; i < 3; i++)
            {
                var reportItems = new Items();
                if (i == 0)
                {
                    reportItems = olapReport.CategoricalElements;
                }
                else if (i == 1)
                {
                    reportItems = olapReport.SeriesElements;
                }
                else
                {
                    reportItems = olapReport.SlicerElements;
                }
                foreach (Item item in reportItems)
                {
                    if (item.ElementValue is MeasureElements)
                    {
                        // When several items hold measures, measureAxis ends up as the axis of the
                        // last one scanned.
                        measureAxis = item.Axis.ToString();
                        foreach (MeasureElement item2 in (item.ElementValue as MeasureElements).Elements)
                        {
                            if (measureUnqueNames == string.Empty)
                            {
                                measureUnqueNames = item2.UniqueName;
                            }
                            else
                            {
                                measureUnqueNames = measureUnqueNames + "~" + item2.UniqueName;
                            }
                        }
                    }
                    else if (item.ElementValue is NamedSetElement)
                    {
                        namedsetEnabled = true;
                    }
                    // Assigned for every item, so namedSet ends as the last item of the last
                    // non-empty collection, slicers first.
                    namedSet = item;
                    
                }
            }
            return measureUnqueNames;
        }

        /// <summary>
        /// To Display the Olap Lables.
        /// </summary>
        /// <param name="pivotEngine">The pivot engine from which the row headers are retrieved.</param>
        /// <returns></returns>
        private List<string> DisplayOLAPLabels(Syncfusion.Olap.Engine.PivotEngine pivotEngine)
        {
            // Builds one drill string for each distinct member in the row header area. The client
            // uses these to let a label be drilled.
            List<string> levels = new List<string>();
            if (pivotEngine != null)
            {
                int left = pivotEngine.RowHeaderSection.Left;
                int right = pivotEngine.RowHeaderSection.Right;
                // The row scan starts at HeaderSection.Height, whereas LoadChartData starts its
                // value rows at HeaderSection.Bottom.
                int start = pivotEngine.HeaderSection.Height;
                int bottom = pivotEngine.RowsCount;

                if (pivotEngine.TableColumns.Count > 0)
                {
                    for (int i = left; i <= right; i++)
                    {
                        PivotColumnDescriptor columnDescriptors = pivotEngine.TableColumns[i];
                        for (int j = start; j < bottom; j++)
                        {
                            PivotCellDescriptor pivotCellDescriptor = columnDescriptors.Cells[j];
                            // Cells covered by a span are skipped, so a member spanning several
                            // rows is read once, from its anchor cell.
                            if (pivotCellDescriptor.SpanCell == null)
                            {
                                var member = pivotCellDescriptor.Tag as Syncfusion.Olap.Data.Member;
                                if (member != null)
                                {
                                    // Deduplicates by the text before the first colon of each
                                    // stored entry, which is the member's unique name when that
                                    // name contains no colon.
                                    var tempLevelInfo = levels.Where(m => m.Split(':')[0] == member.UniqueName).ToList();
                                    if (tempLevelInfo.Count == 0)
                                    {
                                        tempLevelInfo.Clear();

                                        string drillData = "";
                                        // Position mode includes the cell's tuple positions in the
                                        // drill string, matching the fields DrillChartData parses
                                        // in that mode.
                                        if (dataManager.CurrentReport.DrillType == DrillType.Position)
                                            drillData = Olap.Utils.GetDrillData(pivotCellDescriptor, dataManager.GetPositionsInfo(pivotCellDescriptor));
                                        else
                                            drillData = Olap.Utils.GetDrillData(pivotCellDescriptor);
                                        string[] mem = drillData.Split(new string[] { "::" }, StringSplitOptions.None);
                                        // The trailing field is overwritten with the cell's
                                        // current ExpandableState, so the client learns whether
                                        // the next click expands or collapses.
                                        mem[mem.Length - 1] = ((int)pivotCellDescriptor.ExpandableState).ToString();
                                        levels.Add(string.Join("::", mem));
                                    }
                                }
                            }

                        }

                    }
                }
            }
            return levels;
        }

        /// <summary>
        /// To Get Chart Json Data.
        /// </summary>
        /// <param name="action">Current Action.</param>
        /// <param name="dataSource">DataSource for pivotanalysis</param>
        public Dictionary<string, object> GetJsonData(string action, object dataSource)
        {
            // Passes an empty drill string, so only the "initialize" action is meaningful through
            // this overload.
            return GetJsonData(action, dataSource, "");
        }

        /// <summary>
        /// To Get Chart Json Data.
        /// </summary>
        /// <param name="action">Current Action.</param>
        /// <param name="dataSource">DataSource for pivotanalysis</param>
        /// <param name="drillParams">Drill params required to drill.</param>
        public Dictionary<string, object> GetJsonData(string action, object dataSource, string drillParams)
        {

            // Uses the public PivotAnalysis engine, not the private OLAP pivotEngine. Populate
            // recomputes PivotValues from the new data source before anything is read.
            PivotEngine.DataSource = dataSource;
            PivotEngine.Populate();
            PivotReport pivotReport = new PivotReport();
            pivotReport.PivotRows = PivotEngine.PivotRows;
            pivotReport.PivotColumns = PivotEngine.PivotColumns;
            pivotReport.PivotCalculations = PivotEngine.PivotCalculations;
            pivotReport.Filters = PivotEngine.Filters;
            Dictionary<string, string> pivotReportObj = new Dictionary<string, string>();
            // The full report is serialized and compressed under "Report", and the rows, columns
            // and values are also sent as plain JSON. The whole dictionary is serialized again as
            // the OlapReport string.
            pivotReportObj.Add("Report", Olap.Utils.Compress(Common.SerializeObject<PivotReport>(pivotReport)));
            pivotReportObj.Add("rows", serializer.Serialize(PivotEngine.PivotRows));
            pivotReportObj.Add("columns", serializer.Serialize(PivotEngine.PivotColumns));
            pivotReportObj.Add("values", serializer.Serialize(PivotEngine.PivotCalculations));
            return new Dictionary<string, object>
            {
                { "JsonRecords", action == "initialize" ? GetJsonData(0) : GetDrilledData(drillParams)},
                { "OlapReport",serializer.Serialize(pivotReportObj) },
                { "AnalysisMode", "Pivot" }
            };
        }

        private void CropData(string selectedMember)
        {
            // Row index of the first data row. It is the number of column fields, plus one header
            // row for calculation names when there is more than one calculation.
            int j = PivotEngine.PivotColumns.Count + ((PivotEngine.PivotCalculations.Count > 1) ? 1 : 0);
            // The last row is excluded from the scan and is never removed. A row whose
            // first-column key differs from the selected member is removed without advancing j.
            while (j < PivotEngine.PivotValues.Count - 1)
            {
                if (PivotEngine.PivotValues[j][0].Key != selectedMember)
                {
                    PivotEngine.PivotValues.RemoveAt(j);
                }
                else
                {
                    // A matching member keeps all the rows it spans. A member covering rows 4 to 6
                    // moves j from 4 to 7.
                    j += PivotEngine.PivotValues[j][0].CellRange.Bottom - PivotEngine.PivotValues[j][0].CellRange.Top + 1;
                }
            }
            // Drops the first column from every row, so the next row level becomes column 0. Each
            // drilled member therefore removes one level.
            for (j = 0; j < PivotEngine.PivotValues.Count; j++)
            {
                PivotEngine.PivotValues[j].RemoveAt(0);
            }
        }

        public string GetJsonData(int drilledItemsCount)
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            List<string> points_x = new List<string>();
            // Six fixed placeholder tags are sent as seriesTags, whatever the number of series.
            List<string> tag = new List<string>() { "tag1", "tag2", "tag3", "tag4", "tag5", "tag6" };
            List<string> points_y = new List<string>();
            List<List<double>> points_y1 = new List<List<double>>();
            List<string> formats = new List<string>();
            List<int> measureIndex = new List<int>();
            // Walks the columns after the remaining row-header columns, excluding the last column.
            // When no row levels remain, it starts at column 1.
            for (int k = PivotEngine.PivotRows.Count - drilledItemsCount == 0 ? 1 : PivotEngine.PivotRows.Count - drilledItemsCount; k < PivotEngine.PivotValues[0].Count - 1; k++)
            {
                string tempPoints_y = "";
                bool isSkip = false;
                // Joins the header-row values of column k with " - ", so a column under "2005" and
                // "Sales" becomes the series "2005 - Sales".
                for (int t = 0; t < PivotEngine.PivotColumns.Count + ((PivotEngine.PivotCalculations.Count > 1) ? 1 : 0); t++)
                {
                    // Total and calculation-header columns do not become series. Their index, and
                    // every column their CellRange spans, are recorded in measureIndex so that
                    // their values are left out below.
                    if (PivotEngine.PivotValues[t][k].CellType == (PivotCellType.ColumnHeaderCell | PivotCellType.TotalCell) || PivotEngine.PivotValues[t][k].CellType == (PivotCellType.ColumnHeaderCell | PivotCellType.CalculationHeaderCell) || PivotEngine.PivotValues[t][k].CellType == (PivotCellType.ColumnHeaderCell | PivotCellType.CalculationHeaderCell | PivotCellType.HeaderCell))
                    {
                        isSkip = true;
                        measureIndex.Add(k);
                        if (PivotEngine.PivotValues[t][k].CellRange == null)
                            break;
                        int cellRange = PivotEngine.PivotValues[t][k].CellRange.Right - PivotEngine.PivotValues[t][k].CellRange.Left;
                        for (int r = 1; r <= cellRange; r++)
                        {
                            measureIndex.Add(k + r);
                        }
                        // Moves k past the spanned columns. A header covering columns 5 to 6
                        // records 5 and 6, then the loop resumes at 7.
                        k += cellRange;
                        break;
                    }
                    tempPoints_y += tempPoints_y == "" ? PivotEngine.PivotValues[t][k].Value.ToString() : " - " + PivotEngine.PivotValues[t][k].Value.ToString();
                }
                if (!isSkip)
                {
                    points_x.Add(tempPoints_y);
                }
            }
            // Picks the label rows. With more than one row level remaining, these are parent rows
            // with expanders; otherwise they are plain header rows.
            for (int t = PivotEngine.PivotColumns.Count + ((PivotEngine.PivotCalculations.Count > 1) ? 1 : 0); t < PivotEngine.PivotValues.Count - 1; t++)
            {
                if (PivotEngine.PivotRows.Count - drilledItemsCount > 1)
                {
                    if (PivotEngine.PivotValues[t][0].CellType == (PivotCellType.RowHeaderCell | PivotCellType.ExpanderCell))
                        points_y.Add(PivotEngine.PivotValues[t][0].Value.ToString());
                }
                else
                {
                    if (PivotEngine.PivotValues[t][0].CellType == (PivotCellType.RowHeaderCell | PivotCellType.HeaderCell))
                        points_y.Add(PivotEngine.PivotValues[t][0].Value.ToString());
                }
            }
            // Builds one value list per label row, so points_Y is [label][series] like the
            // transposed OLAP output. Multi-level rows read their total-value cells and
            // single-level rows their plain value cells, leaving out the columns in measureIndex.
            for (int t = PivotEngine.PivotColumns.Count + ((PivotEngine.PivotCalculations.Count > 1) ? 1 : 0); t < PivotEngine.PivotValues.Count - 1; t++)
            {
                if (PivotEngine.PivotRows.Count - drilledItemsCount > 1)
                {
                    if (PivotEngine.PivotValues[t][0].CellType == (PivotCellType.RowHeaderCell | PivotCellType.TotalCell))
                    {
                        List<double> temp = new List<double>();
                        for (int ti = PivotEngine.PivotRows.Count - drilledItemsCount; ti < PivotEngine.PivotValues[t].Count - 1; ti++)
                        {
                            if (PivotEngine.PivotValues[t][ti].CellType == (PivotCellType.ValueCell | PivotCellType.TotalCell) && !measureIndex.Contains(ti))
                            {
                                temp.Add(Convert.ToDouble(PivotEngine.PivotValues[t][ti].Value));
                            }
                        }
                        points_y1.Add(temp);
                    }
                }
                else
                {
                    if (PivotEngine.PivotValues[t][0].CellType == (PivotCellType.RowHeaderCell | PivotCellType.HeaderCell))
                    {
                        List<double> temp = new List<double>();
                        for (int ti = PivotEngine.PivotRows.Count - drilledItemsCount; ti < PivotEngine.PivotValues[t].Count - 1; ti++)
                        {
                            if (PivotEngine.PivotValues[t][ti].CellType == PivotCellType.ValueCell && !measureIndex.Contains(ti))
                            {
                                temp.Add(Convert.ToDouble(PivotEngine.PivotValues[t][ti].Value));
                            }
                        }
                        points_y1.Add(temp);
                    }
                }
            }
            // Only non-empty formats are added, lower-cased, so this list can be shorter than the
            // calculation list.
            for (int j = 0; j < PivotEngine.PivotCalculations.Count; j++)
            {
                if (PivotEngine.PivotCalculations[j].Format != "")
                {
                    formats.Add(PivotEngine.PivotCalculations[j].Format.ToLower());
                }
            }

            // The field headers of all calculations joined with "~", e.g. "Sales~Profit".
            string measureNames = String.Join("~", PivotEngine.PivotCalculations.Select(m => m.FieldHeader
            ).ToList());
            result.Add("chartLables", points_y);
            result.Add("points_Y", points_y1);
            result.Add("seriesNames", points_x);
            result.Add("measureNames", measureNames);
            result.Add("seriesTags", tag);
            // The same row labels are sent again as labelTags. The relational path builds no drill
            // strings.
            result.Add("labelTags", points_y);
            result.Add("labelFormat", formats);
            return serializer.Serialize(result);
        }

        public string GetDrilledData(string drillParams)
        {
            // Each member crops the grid by one row level, in array order. The count then tells
            // GetJsonData(int) how many header columns were removed, e.g. ["2005"] passes 1.
            string[] drillMembersInfo = serializer.Deserialize<string[]>(drillParams);
            foreach (string item in drillMembersInfo)
            {
                CropData(item);
            }
            return GetJsonData(drillMembersInfo.Length);
        }

        public Bitmap GetBitMapImage(string imageString)
        {
            var bytes = new byte[imageString.Length];
            // An empty string decodes to an empty array and is not read further; the method then
            // returns the 1×1 placeholder bitmap.
            bytes = Convert.FromBase64String(imageString);
            Bitmap image = new Bitmap(1, 1);
            if (imageString != "")
            {
                using (MemoryStream ms = new MemoryStream(bytes))
                using (var axelPosImg = System.Drawing.Image.FromStream(ms))
                {
                    // Copying into a new Bitmap lets the stream and source image be disposed while
                    // the returned bitmap stays usable, since GDI+ needs the stream alive for an
                    // image loaded from it.
                    image = new Bitmap(axelPosImg);
                }
            }
            return image;
        }

        #region Delegates
#pragma warning disable
        /// <summary>
        /// The delegate to assign a handler for OnExcelExport event. 
        /// </summary>
        /// <param name="sender">The Pivot Chart</param>
        /// <param name="workBook">The Excel WorkBook</param>
        public delegate void ExcelExportEventHandler(Object sender, IWorkbook workBook);

        /// <summary>
        /// The delegate to assign a handler for OnPDFExport event. 
        /// </summary>
        /// <param name="sender">The Pivot Chart</param>
        /// <param name="pdfDoc">The PDF Document</param>
        public delegate void PDFExportEventHandler(Object sender, PdfDocument pdfDoc);

        /// <summary>
        /// The delegate to assign a handler for OnPDFHeaderFooter event. 
        /// </summary>
        /// <param name="sender">The Pivot Chart</param>
        /// <param name="pdfDoc">The PDF Document</param>
        public delegate void PDFHeaderFooterEventHandler(Object sender, PdfDocument pdfDoc);

        /// <summary>
        /// The delegate to assign a handler for OnWordExport event. 
        /// </summary>
        /// <param name="sender">The Pivot Chart</param>
        /// <param name="document">The Word Document</param>
        public delegate void WordExportEventHandler(Object sender, WordDocument document);
#pragma warning restore
        #endregion
    }
}
