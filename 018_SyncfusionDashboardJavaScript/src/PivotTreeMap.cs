/*
 * Builds the data for a client-side treemap plugin, either from an OLAP data manager or from a
 * relational pivot engine, and renders the empty element the plugin attaches to. On the OLAP path,
 * the public GetJsonData overloads go through JsonData. For "initialize" it executes the OLAP
 * table, and for "drilldown" or "drillup" it toggles the drilled member's expand state in
 * DrillTreeMapData; LoadTreeMapData then turns the resulting pivot engine into series, points and
 * labels serialized as JSON. Drill state such as drillAction, parentUniqueName,
 * drilledLevelCaption, isDrilled and measureAxis lives in instance fields, so a drill call reads
 * values set earlier in the same call and by earlier calls on the same instance. On the relational
 * path, GetJsonData(action, dataSource, drillParams) repopulates the public PivotEngine, crops it
 * once per drilled member, and GetJsonData(int) reads row headers and totals from what remains.
 */
namespace Syncfusion.Dashboard.JavaScript
{
    using System;
    using System.Web;
    using System.Text;
    using System.Linq;
    using System.Web.UI;
    using System.Globalization;
    using System.Collections.Generic;
    using System.Web.Script.Serialization;
    using Syncfusion.Dashboard;
    using Syncfusion.Dashboard.JavaScript.Models;
    using Syncfusion.Olap.Engine;
    using Syncfusion.Olap.Data;
    using Syncfusion.Olap.Reports;
    using Syncfusion.Dashboard.JavaScript.Olap;
    using Syncfusion.Olap.Manager;
    using Syncfusion.Olap.Common;
    using PivotCellType = Syncfusion.PivotAnalysis.Base.PivotCellType;

    /// <summary>
    /// Control that serves both the OLAP and the relational treemap data requests; one instance
    /// keeps its drill state across calls.
    /// </summary>
    public class PivotTreeMap : Control
    {
        /// <summary>
        /// Initialize the PivotTreeMap model object
        /// </summary>
        public Syncfusion.Dashboard.JavaScript.Models.PivotTreeMapProperties PivotTreeMapModel { get; set; }

        /// <summary>
        /// Element name used by RenderElement for the container markup.
        /// </summary>
        public override string TagName
        {

            get { return "div"; }
        }

        /// <summary>
        /// Name of the client plugin that the container is bound to.
        /// </summary>
        public override string PluginName
        {
            get { return "ejPivotTreeMap"; }
        }

        /// <summary>
        /// Exposes the properties object as the model that the base control serializes for the
        /// plugin.
        /// </summary>
        protected override object Model
        {
            get { return PivotTreeMapModel; }
        }

        /// <summary>
        /// MaxJsonLength is raised to int.MaxValue so that large treemap payloads don't exceed the
        /// serializer's default limit, which would make Serialize throw.
        /// </summary>
        JavaScriptSerializer serializer = new JavaScriptSerializer() { MaxJsonLength = 2147483647 };
        private OlapDataManager dataManager = new OlapDataManager();
        private PivotEngine pivotEngine = new PivotEngine();
        List<Dictionary<string, string>> treemapLabels = new List<Dictionary<string, string>>();
        /// <summary>
        /// Caption of the drilled member up to its first ':'; on a drill, LoadTreeMapData keeps the
        /// value cells whose row captions contain it.
        /// </summary>
        private string drilledLevelCaption = string.Empty;
        /// <summary>
        /// On drillup this holds the drilled member's parent and on drilldown the member itself;
        /// the drillup filter in LoadTreeMapData matches row members against it.
        /// </summary>
        private string parentUniqueName = string.Empty;
        /// <summary>
        /// Last drill action, "drilldown" or "drillup"; it stays empty until the first drill call.
        /// </summary>
        private string drillAction = string.Empty;
        private string parentCaption = string.Empty;
        private string parentType = string.Empty;
        /// <summary>
        /// Axis of the measures item found by FindMeasureUniqueName; when it is "Series" and no row
        /// labels exist, measure names become the labels.
        /// </summary>
        private string measureAxis = string.Empty;
        /// <summary>
        /// Set to true by the first drill call and never cleared, so it changes which cells
        /// LoadTreeMapData keeps on this instance from then on.
        /// </summary>
        private bool isDrilled = false;
        /// <summary>
        /// When true, the initial OLAP table is executed in vertical layout instead of horizontal.
        /// </summary>
        private bool isSingleMember = false;
        private Item namedSet = new Item();
        /// <summary>
        /// Set to true once any scanned report item is a named set, and never cleared; it is
        /// reported to the client as addInfo.enableNamedSet.
        /// </summary>
        private bool namedsetEnabled = false;
        string id;
        PivotTreeMapPropertiesBuilder model;
        int levelDepth = -1;
        /// <summary>
        /// Relational pivot engine used only by the dataSource overloads, CropData and
        /// GetDrilledData; it is separate from the OLAP pivotEngine field.
        /// </summary>
        public Syncfusion.PivotAnalysis.Base.PivotEngine PivotEngine = new Syncfusion.PivotAnalysis.Base.PivotEngine();
        public PivotTreeMap()
        {

        }
        /// <summary>
        /// Sets the control ID and the properties model that Model later returns.
        /// </summary>
        public PivotTreeMap(string id, PivotTreeMapProperties propModel)
        {

            this.ID = id;
            this.PivotTreeMapModel = propModel;
        }

        /// <summary>
        /// Returns the container markup as an HtmlString so that a view can emit it without
        /// encoding.
        /// </summary>
        public override HtmlString CreateContainer(string controlId)
        {
            return new HtmlString(RenderElement(controlId));
        }

        /// <summary>
        /// Writes the same container markup straight to the control's output writer.
        /// </summary>
        public override void RenderControl(string controlId)
        {
            this.Output.Write(RenderElement(controlId));
        }
        /// <summary>
        /// Produces an element with no content whose id the plugin binds to; for example, controlId
        /// "map1" gives &lt;div id="map1"&gt;&lt;/div&gt;.
        /// </summary>
        private string RenderElement(string controlId)
        {
            StringBuilder treecontent = new StringBuilder();

            treecontent.Append("<").Append(TagName).Append(" id=\"" + controlId + "\"").Append("></").Append(TagName).Append(">");
            return treecontent.ToString();
        }

        /// <summary>
        /// Maps a helper request onto JsonData and copies the result into a PivotTreeMapArgs. An
        /// action other than "initialize" or a drill action yields an empty dictionary, and so an
        /// args object with nothing set.
        /// </summary>
        public PivotTreeMapArgs GetJsonData(PivotTreeMapHelper helper)
        {
            Dictionary<string, object> returnValues = new Dictionary<string, object>();
            PivotTreeMapArgs pivotTreeArgs = new PivotTreeMapArgs();
            // Initialization ignores any drill info and passes null.
            if (helper.action == "initialize")
            {
                returnValues = JsonData(helper.action, helper.dataManager, null);
            }
            else
            {
                returnValues = JsonData(helper.action, helper.dataManager, helper.drillInfo);
            }

            // JsonData catches every exception and stores it under "Exception", so the failure is
            // returned to the caller instead of being thrown.
            if (returnValues.ContainsKey("Exception"))
            {
                pivotTreeArgs.Exception = returnValues["Exception"];
                return pivotTreeArgs;
            }

            if (returnValues.Count > 0)
            {
                pivotTreeArgs.JsonRecords = returnValues["JsonRecords"];
                pivotTreeArgs.OlapReport = returnValues["OlapReport"];

                // Only the drill branch adds "ClientReports"; reading that key after "initialize"
                // would throw KeyNotFoundException.
                if (helper.action != "initialize")
                {
                    pivotTreeArgs.ClientReports = returnValues["ClientReports"];
                }
            }
            return pivotTreeArgs;
        }

        /// <summary>
        /// Central OLAP entry point: it stores the data manager for the later helpers, runs the
        /// requested action, and collects the serialized records and reports.
        /// </summary>
        private Dictionary<string, object> JsonData(string action, OlapDataManager dataManager, string drilledSeries)
        {
            this.dataManager = dataManager;
            // Computed before the action branches, because initialization picks the grid layout
            // from it.
            isSingleMember = CommonOlap.CalculateSingleCell(dataManager, "treemap");
            Dictionary<string, object> returnValues = new Dictionary<string, object>();
            try
            {
                if (action == "initialize")
                {
                    pivotEngine = dataManager.ExecuteOlapTable(isSingleMember ? GridLayout.Vertical : GridLayout.Horizontal);

                    // When execution yields null, the same execution is tried once more; if the
                    // engine is still null, LoadTreeMapData returns null for the records.
                    if (pivotEngine == null)
                    {
                        this.dataManager = dataManager;
                        pivotEngine = dataManager.ExecuteOlapTable(isSingleMember ? GridLayout.Vertical : GridLayout.Horizontal);
                    }
                    returnValues.Add("JsonRecords", LoadTreeMapData(pivotEngine, "InitilizeTreeMap"));
                    returnValues.Add("OlapReport", Utils.SerializeOlapReport(dataManager.CurrentReport));
                }
                else if (action == "drilldown" || action == "drillup")
                {
                    // isDrilled and drillAction must be set before DrillTreeMapData runs, because
                    // it reads drillAction and LoadTreeMapData reads both fields.
                    isDrilled = true;
                    drillAction = action;
                    returnValues.Add("JsonRecords", DrillTreeMapData(drilledSeries));
                    // Writes the changed current report back into the Reports collection before
                    // that collection is serialized, so ClientReports carries the new expand
                    // state.
                    UpdateReportCollection(dataManager);
                    returnValues.Add("OlapReport", Utils.SerializeOlapReport(dataManager.CurrentReport));
                    // The full report collection is serialized and compressed for the client to
                    // return on later requests.
                    returnValues.Add("ClientReports", Utils.Compress(Syncfusion.Olap.Common.Common.SerializeObject(dataManager.Reports)));
                }
            }
            catch (Exception ex)
            {
                returnValues.Add("Exception", ex);
            }
            return returnValues;
        }


        /// <summary>
        /// Wrapper with no drill information, meant for "initialize".
        /// </summary>
        public Dictionary<string, object> GetJsonData(string action, OlapDataManager dataManager)
        {
            return this.JsonData(action, dataManager, null);
        }

        /// <summary>
        /// Wrapper that passes the drilled series string on to JsonData.
        /// </summary>
        public Dictionary<string, object> GetJsonData(string action, OlapDataManager dataManager, string drilledSeries)
        {
            return this.JsonData(action, dataManager, drilledSeries);
        }

        /// <summary>
        /// Parses the '::'-separated drill string, toggles the member's expand state in the data
        /// manager and re-executes the table. When expanders are hidden, the string is empty or an
        /// ItemSource is set, it only reloads from the existing pivotEngine.
        /// </summary>
        private string DrillTreeMapData(string drilledSeries)
        {
            if (dataManager != null && dataManager.CurrentReport.ShowExpanders && !string.IsNullOrEmpty(drilledSeries) && dataManager.ItemSource == null)
            {
                // Splitting on "::[" drops the opening bracket of each following unique name,
                // which the loop adds back. For example, "[A].[B]::[A].[L]::Cap" splits into
                // "[A].[B]" and "A].[L]::Cap", and these give the slots "[A].[B]", "[A].[L]" and
                // "Cap".
                var info = drilledSeries.Split(new string[] { "::[" }, StringSplitOptions.None);
                // Holds up to ten parsed values in this order: unique name, level, caption, parent
                // unique name, parent caption, then the position-drill fields. Slots that are
                // never filled stay null.
                string[] drillInfo = new string[10];
                int idValue = 0;
                foreach (var values in info)
                {
                    // A piece that doesn't start with "[" and has "]::" after its first characters
                    // had its bracket removed by the split; its text up to "]::" is re-wrapped and
                    // the text after it becomes the next slot.
                    if (values.IndexOf("]::") > 1 && !values.StartsWith("["))
                    {
                        drillInfo[idValue++] = "[" + values.Split(new string[] { "]::" }, StringSplitOptions.None)[0] + "]";
                        drillInfo[idValue++] = values.Split(new string[] { "]::" }, StringSplitOptions.None)[1];

                        // In position drill mode, a third "]::" part carries extra '::'-separated
                        // values that fill the following slots in order.
                        if (dataManager.CurrentReport.DrillType == DrillType.Position && values.Split(new string[] { "]::" }, StringSplitOptions.None).Length > 2)
                        {
                            foreach (string drillPosition in values.Split(new string[] { "]::" }, StringSplitOptions.None)[2].Split(new string[] { "::" }, StringSplitOptions.RemoveEmptyEntries))
                            {
                                drillInfo[idValue++] = drillPosition;
                            }
                        }
                    }
                    else
                    {
                        // A piece that starts with "[", such as the first one, is stored as it is.
                        drillInfo[idValue++] = values;
                    }
                }
                if (drillInfo.Count() > 1)
                {
                    // Rebuilds the drilled member from the first five slots, so the string must
                    // provide at least those in this order.
                    Member Mymember = new Member();

                    Mymember.UniqueName = drillInfo[0];
                    Mymember.LevelUniqueName = drillInfo[1];
                    Mymember.Caption = drillInfo[2];
                    Mymember.ParentUniqueName = drillInfo[3];
                    Mymember.ParentCaption = drillInfo[4];
                    // For example, the caption "Q1:2005" gives "Q1", and a caption without ':' is
                    // used whole.
                    drilledLevelCaption = Mymember.Caption.Contains(':') ? Mymember.Caption.Split(new char[] { ':' })[0] : Mymember.Caption;
                    if (drillAction == "drillup")
                    {
                        parentUniqueName = Mymember.ParentUniqueName;
                    }
                    else
                    {
                        parentUniqueName = Mymember.UniqueName;
                    }
                    // Checks the last segment of the parent's unique name after splitting on
                    // brackets and dots; for example, "[D].[Y].[All]" gives the segments D, Y and
                    // All, so the parent counts as an all-members level.
                    if (Mymember.ParentUniqueName != null && Mymember.ParentUniqueName.Split(new string[] { "[", "]", "." }, StringSplitOptions.RemoveEmptyEntries).Last().IndexOf("All") > -1)
                    {
                        parentType = "ALL MEMBERS";
                    }
                    // Slots 5 to 8 hold the serialized positions, the cell type, the parent
                    // hierarchy and the expand state; int.Parse throws on non-numeric text, and
                    // JsonData catches that.
                    if (dataManager.CurrentReport.DrillType == DrillType.Position)
                    {
                        List<PositionInfo> posInfo = Utils.DeserializePositions(drillInfo[5]);
                        PivotCellDescriptorType cellType = (PivotCellDescriptorType)(int.Parse(drillInfo[6]));
                        Mymember.ParentHierarchy = drillInfo[7];
                        ExpandableState expandableState = (ExpandableState)int.Parse(drillInfo[8]);
                        dataManager.ToggleExpandableStateOnDrillPosition(Mymember, cellType, posInfo, expandableState);
                    }
                    else
                    {
                        // Without position drill, the member is toggled as a vertical header in
                        // horizontal layout.
                        dataManager.ToggleExpandableState(PivotCellDescriptorType.VerticalHeader, Mymember, GridLayout.Horizontal, true);
                    }
                    // Re-executes so that pivotEngine reflects the expanded or collapsed member.
                    pivotEngine = dataManager.ExecuteOlapTable(GridLayout.Horizontal);
                }
                else if (pivotEngine == null)
                {
                    CellSet cellSet = dataManager.ExecuteCellSet();
                    pivotEngine = dataManager.ExecuteOlapTable(cellSet, GridLayout.Horizontal);
                }
            }
            // Builds the records from the pivotEngine field, which may still be the engine from an
            // earlier call when no toggle happened here.
            return LoadTreeMapData(pivotEngine, "DrillTreeMap");
        }

        /// <summary>
        /// Replaces the first report whose Name matches the current report with the current report,
        /// changing the collection in place; if no name matches, nothing changes.
        /// </summary>
        private OlapDataManager UpdateReportCollection(OlapDataManager DataManager)
        {
            int count = 0; foreach (OlapReport r in DataManager.Reports)
            {
                if (r.Name == DataManager.CurrentReport.Name)
                {
                    DataManager.Reports[count] = DataManager.CurrentReport;
                    break;
                }
                count++;
            }
            return DataManager;
        }

        /// <summary>
        /// Turns each value column of the OLAP pivot engine into one series and its value cells
        /// into points, and gathers labels, measure names, drill tags and the label format. It
        /// returns the serialized dictionary, or null when there is no engine.
        /// </summary>
        private string LoadTreeMapData(PivotEngine pivotEngine, string action)
        {
            Dictionary<string, object> returnValues = new Dictionary<string, object>();
            int seriesCount = dataManager.CurrentReport.SeriesElements.Count;
            var filter = new Item();
            // Only when more than one series element exists is the last one checked; if it holds
            // measures, its measure count is reported as measureInfo, and otherwise measureInfo is
            // "".
            if (seriesCount > 1)
            {
                filter = dataManager.CurrentReport.SeriesElements[seriesCount - 1];
            }
            string measureCount = "";
            if (filter.ElementValue is MeasureElements)
            {
                measureCount = (filter.ElementValue as MeasureElements).Elements.Count.ToString();
            }
            List<List<Tuple<string, string>>> points_Y_ColCollection = new List<List<Tuple<string, string>>>();
            List<string> seriesNames = new List<string>();
            List<List<Tuple<string, string>>> points_Y = new List<List<Tuple<string, string>>>();
            List<string> seriesTags = new List<string>();
            List<string> axisinfo = new List<string>();
            string measureNames = string.Empty;
            string labelFormat = string.Empty;
            // FindMeasureUniqueName also sets measureAxis and namedsetEnabled, so it must run
            // before the label fallback and addInfo below read them.
            string measureUniqueName = FindMeasureUniqueName(dataManager.CurrentReport);
            if (!string.IsNullOrEmpty(measureUniqueName) && pivotEngine != null)
            {
                // Distinct captions of the cells whose unique names appear in the '~'-joined
                // measure list, joined with '~'. This reads the pivotEngine field, which every
                // caller in this class also passes as the parameter.
                measureNames = string.Join("~", (from s in this.pivotEngine.TableColumns
                                                 from l in s.Cells
                                                 where l.CellCaption != null && l.UniqueName != null && l.UniqueName.In(measureUniqueName.Split('~'))
                                                 select l.CellCaption).Distinct().ToArray<string>());

                int i;
                // The label format is the first non-null format string found in the last table
                // column.
                for (i = 0; i < this.pivotEngine.TableColumns[this.pivotEngine.TableColumns.Count - 1].Cells.Count; i++)
                {
                    if (this.pivotEngine.TableColumns[this.pivotEngine.TableColumns.Count - 1].Cells[i].FormatString != null)
                    {
                        labelFormat = this.pivotEngine.TableColumns[this.pivotEngine.TableColumns.Count - 1].Cells[i].FormatString;
                        break;
                    }
                }
            }

            if (pivotEngine != null)
            {
                // The range runs from the bottom of the column headers to the last row and from
                // the column just after the row headers to the last column, so the loop visits
                // only the value columns.
                GridRangeInfo range = GridRangeInfo.Cells(pivotEngine.HeaderSection.Bottom,
              pivotEngine.RowHeaderSection.Right + 1,
              pivotEngine.RowsCount,
              pivotEngine.TableColumns.Count);
                if (pivotEngine.TableColumns.Count > 0)
                {
                    for (int index = range.Left; index < range.Right; index++)
                    {
                        var item = pivotEngine.TableColumns[index];
                        var columnPoints = new List<Tuple<string, string>>();
                        var seriesName = string.Empty;
                        var isFirstLoop = true;

                        foreach (var cellItem in item.Cells)
                        {
                            // Without an ItemSource the cells come from the cube; with one, only
                            // measure header captions are appended to the series name.
                            if (dataManager == null || dataManager.ItemSource == null)
                            {
                                if (cellItem.Tag is Cell)
                                {
                                    var isParent = false;
                                    // On drillup, a cell is kept when any of its row members is
                                    // the stored parent itself or has it as its own parent.
                                    if (drillAction == "drillup")
                                    {
                                        foreach (var s in cellItem.CellData.RowInfo)
                                        {
                                            if (s.UniqueName == parentUniqueName)
                                            {
                                                isParent = true;
                                            }
                                            else if (s.Member.ParentUniqueName == parentUniqueName)
                                            {
                                                isParent = true;
                                            }
                                        }

                                    }
                                    // Because && binds tighter than ||, a cell is kept when it is
                                    // drilled and its rows contain the drilled caption, or when it
                                    // is drilled and isParent is true, or whenever nothing has
                                    // been drilled yet, so the initial load keeps every value
                                    // cell.
                                    if (drilledLevelCaption != string.Empty && isDrilled && cellItem.CellData.Rows.Contains(drilledLevelCaption) || (isDrilled & isParent || !isDrilled))
                                    {
                                        var value = 0.0;
                                        double.TryParse(Convert.ToString((cellItem.Tag as Cell).Value), out value);
                                        List<string> rows = cellItem.CellData.Rows.Where(m => m != null).ToList();
                                        // Row captions joined with "~~" form the label; for
                                        // example, the rows "2005" and "Q1" give "2005~~Q1", and
                                        // each distinct label is added once in first-seen order.
                                        string axis = string.Join("~~", rows.ToArray());
                                        List<string> duplicateAxis = axisinfo.Where(m => m.Equals(axis)).ToList();
                                        // A point pairs the first non-null row caption, or "" when
                                        // there is none, with the cell's display value.
                                        columnPoints.Add(new Tuple<string, string>(rows.Count == 0 ? "" : rows[0], cellItem.CellValue));

                                        if (duplicateAxis.Count == 0 && rows.Count > 0)
                                        {
                                            axisinfo.Add(string.Join("~~", rows.ToArray()));
                                        }
                                    }
                                }
                                else if (cellItem.CellValue.Length != 0 && cellItem.CellType != PivotCellDescriptorType.PivotTable && cellItem.CellType != PivotCellDescriptorType.SummaryHeader)
                                {
                                    // The first header cell names the series and, when it is
                                    // expandable, adds a tag in the same field order that
                                    // DrillTreeMapData reads into its first slots, followed by the
                                    // expand state as an integer.
                                    if (isFirstLoop)
                                    {
                                        seriesName = cellItem.CellValue;
                                        if (cellItem.ExpandableState == ExpandableState.Collapsed || cellItem.ExpandableState == ExpandableState.Expanded)
                                        {
                                            Member member = cellItem.Tag as Member;
                                            seriesTags.Add(string.Format(CultureInfo.CurrentCulture, "{0}::{1}::{2}::{3}::{4}::{5}", member.UniqueName, member.LevelUniqueName, member.Caption, member.ParentUniqueName, member.ParentCaption, ((int)cellItem.ExpandableState).ToString()));
                                        }
                                        isFirstLoop = false;
                                    }
                                    else
                                    {
                                        // Later header cells are appended with '~'; for example,
                                        // "2005" and then "Sales" give the series name
                                        // "2005~Sales".
                                        seriesName = seriesName + "~" + cellItem.CellValue;
                                    }
                                }
                            }
                            else
                            {
                                if (cellItem.CellType == PivotCellDescriptorType.MeasureHeader)
                                {
                                    seriesName = seriesName + "~" + cellItem.CellValue;
                                }
                            }
                        }
                        seriesNames.Add(seriesName);
                        points_Y_ColCollection.Add(columnPoints);
                    }
                }


                // Transposes column-major points into row-major ones: the number of rows comes
                // from the first column, so two columns of three points each become three lists of
                // two points.
                if (points_Y_ColCollection.Count > 0)
                {
                    foreach (var d in points_Y_ColCollection[0])
                    {
                        points_Y.Add(new List<Tuple<string, string>>());
                    }
                    foreach (var l in points_Y_ColCollection)
                    {
                        for (int i = 0; i < l.Count; i++)
                        {
                            points_Y[i].Add(l[i]);
                        }
                    }
                }
                // With no row labels and the measures on the series axis, the measure names serve
                // as the labels.
                if (axisinfo.Count == 0 && measureAxis == "Series")
                {
                    foreach (var seriesName in measureNames.Split('~'))
                    {
                        axisinfo.Add(seriesName);
                    }
                }
                returnValues.Add("treemapLabels", axisinfo);
                returnValues.Add("points_Y", (points_Y));
                returnValues.Add("seriesNames", seriesNames);
                returnValues.Add("measureNames", measureNames);
                returnValues.Add("seriesTags", seriesTags);
                returnValues.Add("labelTags", DisplayOLAPLabels(pivotEngine));
                // status echoes the action string passed in by the caller, and hierarchyCount is
                // the engine's level count as text.
                returnValues.Add("addInfo", new { enableNamedSet = namedsetEnabled, status = action, hierarchyCount = pivotEngine.LevelsHash.Count.ToString() });
                returnValues.Add("labelFormat", labelFormat);
                returnValues.Add("measureInfo", measureCount);
                return this.serializer.Serialize(returnValues);
            }
            return null;
        }

        /// <summary>
        /// Scans the categorical, series and slicer elements in that order and returns every
        /// measure unique name joined with '~'; for example, measures A and B give "A~B". As side
        /// effects it records the axis of the last measures item, flags named sets, and leaves
        /// namedSet holding the last item scanned.
        /// </summary>
        private string FindMeasureUniqueName(OlapReport olapReport)
        {
            string measureList = string.Empty;
            for (int count = 0; count < 3; count++)
            {
                var tempItems = new Items();
                if (count == 0)
                {
                    tempItems = olapReport.CategoricalElements;
                }
                else if (count == 1)
                {
                    tempItems = olapReport.SeriesElements;
                }
                else
                {
                    tempItems = olapReport.SlicerElements;
                }
                foreach (Item item in tempItems)
                {
                    if (item.ElementValue is MeasureElements)
                    {
                        measureAxis = item.Axis.ToString();
                        foreach (MeasureElement measureElement in (item.ElementValue as MeasureElements).Elements)
                        {
                            if (measureList == string.Empty)
                            {
                                measureList = measureElement.UniqueName;
                            }
                            else
                            {
                                measureList = measureList + "~" + measureElement.UniqueName;
                            }
                        }
                    }
                    else if (item.ElementValue is NamedSetElement)
                    {
                        namedsetEnabled = true;
                    }
                    this.namedSet = item;
                }
            }
            return measureList;
        }

        /// <summary>
        /// Builds one drill tag for each distinct member in the row header columns, from the first
        /// row after the headers to the last row. Each tag's last '::' field is replaced with the
        /// cell's expand state as an integer.
        /// </summary>
        private List<string> DisplayOLAPLabels(PivotEngine pivotEngine)
        {
            List<string> olapLabelTags = new List<string>();

            if (pivotEngine != null)
            {
                int startColIndex = pivotEngine.RowHeaderSection.Left;
                int endColIndex = pivotEngine.RowHeaderSection.Right;
                int startrowIndex = pivotEngine.HeaderSection.Height;
                int endrowIndex = pivotEngine.RowsCount;
                if (pivotEngine.TableColumns.Count > 0)
                {
                    for (int colIndex = startColIndex; colIndex <= endColIndex; colIndex++)
                    {
                        var item = pivotEngine.TableColumns[colIndex];
                        for (int rowIndex = startrowIndex; rowIndex < endrowIndex; rowIndex++)
                        {
                            PivotCellDescriptor currentCell = item.Cells[rowIndex];
                            // Cells that belong to a span are skipped, so each member is tagged
                            // from its own cell only.
                            if (currentCell.SpanCell == null)
                            {
                                Member member = currentCell.Tag as Member;
                                if (member != null)
                                {
                                    // A member is skipped when an existing tag's text before its
                                    // first ':' already equals its unique name.
                                    List<string> levelCheck = olapLabelTags.Where(m => m.Split(new char[] { ':' })[0] == member.UniqueName).ToList();
                                    if (levelCheck.Count == 0)
                                    {
                                        levelCheck.Clear();
                                        string drillString = "";
                                        // Position drill mode adds the cell's position info to the
                                        // drill string.
                                        if (dataManager.CurrentReport.DrillType == DrillType.Position)
                                        {
                                            drillString = Utils.GetDrillData(currentCell, dataManager.GetPositionsInfo(currentCell));
                                        }
                                        else
                                        {
                                            drillString = Utils.GetDrillData(currentCell, null);
                                        }
                                        var values = drillString.Split(new string[] { "::" }, StringSplitOptions.None);
                                        values[values.Length - 1] = ((int)currentCell.ExpandableState).ToString();
                                        olapLabelTags.Add(string.Join("::", values));
                                    }
                                }
                            }
                            else
                            {
                                if (currentCell.CellValue.Length == 0 && dataManager.ItemSource == null)
                                {
                                    int cellrangeHeight = currentCell.Range.Height;
                                }
                            }
                        }
                    }
                }
            }

            return olapLabelTags;
        }

        /// <summary>
        /// Return all required JSON records to initialize the PivotTreeMap plugin control.
        /// </summary>
        /// <param name="action">drilldown,drillup</param>
        /// <param name="dataSource">DataTable</param>
        /// <returns>Dictionary</returns>
        /// <example>Returns the JSON records to initialize the PivotTreeMap control 
        /// <code>
        /// return dic = PivotEngine.PivotTreeMapObject.GetJsonData("initialize", "dataSource"); 
        /// </code>
        /// </example>
        public Dictionary<string, object> GetJsonData(string action, object dataSource)
        {
            return GetJsonData(action, dataSource, "");
        }

        /// <summary>
        /// Return all required JSON records while drilldown, drillup in the PivotTreeMap plugin control.
        /// </summary>
        /// <param name="action">drilldown,drillup</param>
        /// <param name="dataSource">DataTable</param>
        /// <param name="drillParams">drilled members values</param>
        /// <returns>Dictionary</returns>
        /// <example>Returns the JSON records to drilldown control 
        /// <code>
        /// return dic = PivotEngine.PivotTreeMapObject.GetJsonData("initialize", "dataSource","memberslist"); 
        /// </code>
        /// </example>
        public Dictionary<string, object> GetJsonData(string action, object dataSource, string drillParams)
        {
            this.PivotEngine.DataSource = dataSource;
            this.PivotEngine.Populate();
            var jsonRecordsOLAP = new Dictionary<string, string>();
            jsonRecordsOLAP.Add("rows", serializer.Serialize(this.PivotEngine.PivotRows));
            jsonRecordsOLAP.Add("columns", serializer.Serialize(this.PivotEngine.PivotColumns));
            jsonRecordsOLAP.Add("values", serializer.Serialize(this.PivotEngine.PivotCalculations));
            return new Dictionary<string, object>() 
            { 
                { "JsonRecords", (action == "initialize") ? GetJsonData(0) : GetDrilledData(drillParams) }, 
                { "OlapReport", this.serializer.Serialize(jsonRecordsOLAP) }, 
                { "AnalysisMode", "Pivot" } 
            };
        }


        /// <summary>
        /// Keeps only the columns whose first cell key equals selectedMember, then drops the first
        /// entry of every remaining column so that the next crop or read sees the next level in
        /// position 0.
        /// </summary>
        private void CropData(string selectedMember)
        {
            // Starts after the column-field header columns, plus one more when there is more than
            // one calculation; for example, two column fields and two calculations give a start of
            // 3.
            int i = this.PivotEngine.PivotColumns.Count + (this.PivotEngine.PivotCalculations.Count > 1 ? 1 : 0);
            // The last column is never examined or removed.
            while (i < this.PivotEngine.PivotValues.Count - 1)
            {
                if (this.PivotEngine.PivotValues[i][0].Key != selectedMember)
                    this.PivotEngine.PivotValues.RemoveAt(i);
                else
                    i = i + (this.PivotEngine.PivotValues[i][0].CellRange.Bottom - this.PivotEngine.PivotValues[i][0].CellRange.Top + 1);
            }
            for (i = 0; i < this.PivotEngine.PivotValues.Count; i++)
                this.PivotEngine.PivotValues[i].RemoveAt(0);
        }

        /// <summary>
        /// Reads the relational engine after any cropping. The header columns of each row give
        /// series names, total or calculation-header rows are skipped, and the value columns give
        /// one list of doubles each.
        /// </summary>
        public string GetJsonData(int drilledItemsCount)
        {
            Dictionary<string, object> returnValues = new Dictionary<string, object>();
            var labelTags = new List<string>();
            string measureNames;
            List<string> axisinfo = new List<string>();

            var seriesNames = new List<string>();

            List<string> drilledItemName = new List<string>() { "tag1", "tag2", "tag3", "tag4", "tag5", "tag6" };
            var points_Y = new List<List<double>>();
            var skipIndex = new List<int>();
            // The start row moves back by one for each crop, because each CropData call removed
            // the leading entry of every column; the last row is excluded.
            for (int row = this.PivotEngine.PivotRows.Count - drilledItemsCount; row < this.PivotEngine.PivotValues[0].Count - 1; row++)
            {
                var seriesName = "";
                bool isSeries = false;
                for (int col = 0; col < this.PivotEngine.PivotColumns.Count + (this.PivotEngine.PivotCalculations.Count > 1 ? 1 : 0); col++)
                {
                    // A total or calculation-header row is not a series; it and the rows it spans
                    // are recorded in skipIndex so that the value pass ignores them as well.
                    if (this.PivotEngine.PivotValues[col][row].CellType == (PivotCellType.RowHeaderCell | PivotCellType.TotalCell) || this.PivotEngine.PivotValues[col][row].CellType == (PivotCellType.RowHeaderCell | PivotCellType.CalculationHeaderCell))
                    {
                        isSeries = true;
                        skipIndex.Add(row);
                        // Without a CellRange, only this row is skipped.
                        if (this.PivotEngine.PivotValues[col][row].CellRange == null)
                            break;
                        // For example, a range with Left 3 and Right 5 also skips the next two
                        // rows, and row is advanced by 2 before the loop's own increment.
                        var seriesDepth = this.PivotEngine.PivotValues[col][row].CellRange.Right - this.PivotEngine.PivotValues[col][row].CellRange.Left;
                        for (int i = 1; i <= seriesDepth; i++)
                            skipIndex.Add(row + i);
                        row += seriesDepth;
                        break;
                    }
                    else
                    {
                        // Header values are joined with " - "; for example, "2005" and "Q1" give
                        // "2005 - Q1".
                        seriesName += (seriesName == "" ? this.PivotEngine.PivotValues[col][row].Value.ToString() : " - " + this.PivotEngine.PivotValues[col][row].Value.ToString());
                    }
                }
                if (!isSeries)
                {
                    seriesNames.Add(seriesName);
                    axisinfo.Add(seriesName);
                }
            }
            // When more than one undrilled row field remains, the labels come from header cells;
            // otherwise they come from top-left header cells.
            for (int col = this.PivotEngine.PivotColumns.Count + (this.PivotEngine.PivotCalculations.Count > 1 ? 1 : 0); col < this.PivotEngine.PivotValues.Count - 1; col++)
            {
                if (this.PivotEngine.PivotRows.Count - drilledItemsCount > 1)
                {
                    if (this.PivotEngine.PivotValues[col][0].CellType == (PivotCellType.ColumnHeaderCell | PivotCellType.HeaderCell))
                        labelTags.Add(this.PivotEngine.PivotValues[col][0].Value.ToString());
                }
                else
                {
                    if (this.PivotEngine.PivotValues[col][0].CellType == (PivotCellType.ColumnHeaderCell | PivotCellType.TopLeftCell))
                        labelTags.Add(this.PivotEngine.PivotValues[col][0].Value.ToString());
                }
            }
            // Each matching column gives one list of values; rows in skipIndex are left out so
            // that the values stay aligned with seriesNames.
            for (int col = this.PivotEngine.PivotColumns.Count + (this.PivotEngine.PivotCalculations.Count > 1 ? 1 : 0); col < this.PivotEngine.PivotValues.Count - 1; col++)
            {
                if (this.PivotEngine.PivotRows.Count - drilledItemsCount > 1)
                {
                    if (this.PivotEngine.PivotValues[col][0].CellType == (PivotCellType.ColumnHeaderCell | PivotCellType.TotalCell))
                    {
                        var _y = new List<double>();
                        for (int row = this.PivotEngine.PivotRows.Count - drilledItemsCount; row < this.PivotEngine.PivotValues[col].Count - 1; row++)
                        {
                            if (this.PivotEngine.PivotValues[col][row].CellType == (PivotCellType.TotalCell | PivotCellType.ValueCell) && !skipIndex.Contains(row))
                                _y.Add(Convert.ToDouble(this.PivotEngine.PivotValues[col][row].Value));
                        }
                        points_Y.Add(_y);
                    }
                }
                else
                {
                    if (this.PivotEngine.PivotValues[col][0].CellType == (PivotCellType.ColumnHeaderCell | PivotCellType.TopLeftCell))
                    {
                        var _y = new List<double>();
                        for (int row = this.PivotEngine.PivotRows.Count - drilledItemsCount; row < this.PivotEngine.PivotValues[col].Count - 1; row++)
                        {
                            // With at most one row field left, plain value cells are read from the
                            // top-left header columns instead of total cells.
                            if (this.PivotEngine.PivotValues[col][row].CellType == PivotCellType.ValueCell && !skipIndex.Contains(row))
                                _y.Add(Convert.ToDouble(this.PivotEngine.PivotValues[col][row].Value));
                        }
                        points_Y.Add(_y);
                    }
                }
            }

            // Calculation headers joined with '~', matching the measureNames format of the OLAP
            // path.
            measureNames = string.Join("~", this.PivotEngine.PivotCalculations.Select(m => m.FieldHeader).ToList());
            returnValues.Add("treemapLables", labelTags);
            returnValues.Add("points_Y", (points_Y));
            returnValues.Add("seriesNames", seriesNames);
            returnValues.Add("measureNames", measureNames);
            returnValues.Add("seriesTags", drilledItemName);
            returnValues.Add("labelTags", labelTags);
            return this.serializer.Serialize(returnValues);
        }

        /// <summary>
        /// Deserializes a JSON string array and crops once per member in order, so each member has
        /// to match the next remaining level. For example, ["2005","Q1"] crops twice and then reads
        /// with drilledItemsCount 2.
        /// </summary>
        public string GetDrilledData(string drillParams)
        {
            string[] drilledMembers = serializer.Deserialize<string[]>(drillParams);
            foreach (var value in drilledMembers)
            {
                CropData(value);
            }
            return GetJsonData(drilledMembers.Length);
        }
    }
}
