/*
 * Renders a pivot gauge as an empty placeholder element and builds its JSON data from either an
 * OLAP data manager or a relational data source. GetJsonData(PivotGaugeHelper) chooses the path.
 * With a data manager it runs the OLAP table and serializes the valid KPIs or, when there are
 * none, calculation cells. Otherwise it fills the PivotAnalysis engine from PivotReport and the
 * source and turns calculation headings into gauge records. Both paths return a dictionary keyed
 * PivotRecords and OlapReport, or Exception on the OLAP path, and the engines and KPI collection
 * are instance fields shared across calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Web;
using System.Web.UI;
using Syncfusion.PivotAnalysis.Base;
using System.Web.Script.Serialization;
using Syncfusion.Dashboard.JavaScript.Olap.Models;
using Syncfusion.Olap.Engine;
using Syncfusion.Olap.Manager;




namespace Syncfusion.Dashboard.JavaScript
{
    public class PivotGauge : Control
    {
        #region Members 

        public Syncfusion.Dashboard.JavaScript.Olap.Models.PivotGaugeProperties PivotGaugeModel
        {
            get;
            set;
        }

        public override string TagName
        {
            get
            {
                return "div";
            }
        }

        public override string PluginName
        {
            get
            {
                return "ejPivotGauge";
            }
        }

        protected override object Model
        {
            get { return PivotGaugeModel; }
        }

        #endregion


        #region Private variables
                 /// <summary>
        /// JavascriptSerializer used to serialize JSON data
        /// </summary>
        JavaScriptSerializer serializer = new JavaScriptSerializer() { MaxJsonLength = int.MaxValue };

        /// <summary>
        /// Replaced on each OLAP call by the result of ExecuteOlapTable, so it reflects only the
        /// latest call.
        /// </summary>
        Syncfusion.Olap.Engine.PivotEngine pivotEngine = new Syncfusion.Olap.Engine.PivotEngine();

        /// <summary>
        /// Starts empty and is overwritten only when ExecuteOlapTable returns an engine; on a null
        /// result the KPIs of an earlier call on this instance stay in place and are checked again.
        /// </summary>
        KpiInfoCollection kpiInfo = new KpiInfoCollection();

        /// <summary>
        /// Relational engine, distinct from pivotEngine despite the similar name; its calculations,
        /// rows, columns and data source are reassigned on every initializeGauge call.
        /// </summary>
        private Syncfusion.PivotAnalysis.Base.PivotEngine PivotEngine = new Syncfusion.PivotAnalysis.Base.PivotEngine();

        #endregion

        #region Constructor

        public PivotGauge()
        {
        }

        /// <summary>
        /// Sets the control ID and model together; the parameterless constructor leaves both unset.
        /// </summary>
        public PivotGauge(string id, PivotGaugeProperties propModel)
        {
            this.ID = id;
            this.PivotGaugeModel = propModel;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Same markup as RenderControl, returned as HtmlString instead of written to Output.
        /// </summary>
        public override HtmlString CreateContainer(string controlId)
        {
            return new HtmlString(RenderElement(controlId));
        }

        public override void RenderControl(string controlId)
        {
            this.Output.Write(RenderElement(controlId));
        }

        /// <summary>
        /// RenderElement method handles the rendering of html element.
        /// </summary>
        /// <param name="controlId">controlId parameter creates the element with the specified id</param>
        /// <returns>Generates the corresponding html element as string</returns>
        private string RenderElement(string controlId)
        {
            StringBuilder builder = new StringBuilder();  

            // For controlId gauge1 this yields an empty div element whose id is gauge1.
            builder.Append("<").Append(this.TagName).Append(" id=\"" + controlId + "\"").Append("></").Append(this.TagName).Append(">");

            return builder.ToString();
        }


        public PivotGaugeArgs GetJsonData(PivotGaugeHelper helper)
        {
          
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
           
            PivotGaugeArgs Arguments = new PivotGaugeArgs();
            // A null dataManager selects the relational overload with only action and dataSource;
            // the five layout, cell, header, sort and filter arguments go in as null.
            if (helper.dataManager == null)
            {
                dictionary = this.GetJsonData(helper.action, helper.dataSource, null, null, null, null, null);
            }
            else
            {
                dictionary = this.GetJsonData(helper.action, helper.dataManager);
            }
         
           
            // Only the OLAP overload catches errors into an Exception key; an exception on the
            // relational path propagates out of this method.
            if (dictionary.ContainsKey("Exception"))
            {
                Arguments.Exception = dictionary["Exception"];
            }
            else
            {
                // Each key is read only when the branch that ran has added it.
                if (dictionary.ContainsKey("PivotRecords"))
                    Arguments.PivotRecords = dictionary["PivotRecords"];
                if (dictionary.ContainsKey("OlapReport"))
                    Arguments.OlapReport = dictionary["OlapReport"];
            }
            return Arguments;
        
        }


        /// <summary>
        /// Runs the current OLAP report and returns PivotRecords as a JSON string, plus the
        /// serialized CurrentReport under OlapReport. Any exception thrown inside the try,
        /// including one from a null DataManager, is stored under Exception instead.
        /// </summary>
        public Dictionary<string, object> GetJsonData(string action, OlapDataManager DataManager)
        {
            Dictionary<string, object> retValue = new Dictionary<string, object>();

            object serializedData = new object();

            try
            {
                pivotEngine = DataManager.ExecuteOlapTable();

                if (pivotEngine != null)
                    kpiInfo = pivotEngine.GetValidKpis();
                // KPIs take priority: when any are valid, only they are serialized and the table
                // cells are ignored.
                if (kpiInfo.Count > 0)
                {
                    retValue.Add("PivotRecords", serializer.Serialize(kpiInfo));
                    retValue.Add("OlapReport", Olap.Utils.SerializeOlapReport(DataManager.CurrentReport));
                }
                else
                {
                    // With more than one column, each CalculationTop cell in a column yields one
                    // record copied from that column's last cell, so a column holding two such
                    // cells produces two identical records.
                    if (pivotEngine != null && pivotEngine.TableColumns.Count > 1)
                    {
                        serializedData = pivotEngine.TableColumns.SelectMany(
                            m => m.Cells.Where(n => n.CellType == PivotCellDescriptorType.CalculationTop).Select(
                            n => new
                            {
                                m.Cells.Last().CellCaption,
                                m.Cells.Last().CellObject,
                                m.Cells.Last().CellIndex,
                                m.Cells.Last().CellType,
                                m.Cells.Last().CellData.Measure,
                                m.Cells.Last().ClassName,
                                m.Cells.Last().DoubleValue,
                                m.Cells.Last().ExpandableState,
                                m.Cells.Last().HasChildren,
                                m.Cells.Last().Level,
                                m.Cells.Last().PivotRowIndex,
                                m.Cells.Last().Range,
                                m.Cells.Last().SpanCell,
                                m.Cells.Last().Tag,
                                m.Cells.Last().UniqueName,
                                m.Cells.Last().Value
                            })).ToList();
                        retValue.Add("PivotRecords", serializer.Serialize(serializedData));
                        retValue.Add("OlapReport", Olap.Utils.SerializeOlapReport(DataManager.CurrentReport));
                    }
                    else if (pivotEngine != null && pivotEngine.TableColumns.Count == 1 && pivotEngine.TableColumns[0].Cells[0].CellType == PivotCellDescriptorType.CalculationTopHeading)
                    {
                        serializedData = pivotEngine.TableColumns.SelectMany(
                            m => m.Cells.Where(n => n.CellType == PivotCellDescriptorType.ValueCell).Select(
                            n => new
                            {
                                n.CellCaption,
                                n.CellObject,
                                n.CellIndex,
                                n.CellType,
                                n.CellData.Measure,
                                n.ClassName,
                                n.DoubleValue,
                                n.ExpandableState,
                                n.HasChildren,
                                n.Level,
                                n.PivotRowIndex,
                                n.Range,
                                n.SpanCell,
                                n.Tag,
                                n.UniqueName,
                                n.Value
                            })).ToList();
                        retValue.Add("PivotRecords", serializer.Serialize(serializedData));
                        retValue.Add("OlapReport", Olap.Utils.SerializeOlapReport(DataManager.CurrentReport));

                    }
                }
              
            }
            catch (Exception e)
            {
                retValue.Add("Exception", e);
            }
        
            return retValue;
        }
        #endregion

        /// <summary>
        /// Relational report definition; it must be assigned before the relational GetJsonData
        /// runs, because that method's first step reads PivotColumns.
        /// </summary>
        public PivotReport PivotReport { get; set; }

        #region PivotGauge Data

        public Dictionary<string, object> GetJsonData(string action, object dataSource,
            string gridLayout, string cellPosition, string headerInfo, string sortedHeaders, string filterParams)
        {
            Dictionary<string, object> retValue = new Dictionary<string, object>();

            #region Show single calculation header
            
            // The single-calculation header setting is kept only when the report has columns; with
            // no columns it is forced off.
            this.PivotEngine.ShowSingleCalculationHeader = this.PivotReport.PivotColumns.Count == 0 ? false : this.PivotReport.ShowSingleCalculationHeader;

            #endregion

            // Only initializeGauge populates data; any other action returns an empty dictionary,
            // though the header flag above has already been applied.
            if (action == "initializeGauge")
            {
    #region Initiate Gauge Data

                this.PivotEngine.PivotCalculations = this.PivotReport.PivotCalculations;
                this.PivotEngine.PivotColumns = this.PivotReport.PivotColumns;
                this.PivotEngine.PivotRows = this.PivotReport.PivotRows;
                this.PivotEngine.DataSource = dataSource;

                this.PivotEngine.Populate();

                // The gauge JSON built from PivotValues goes under PivotRecords, and the whole
                // PivotReport, serialized as JSON, goes under OlapReport.
                retValue.Add("PivotRecords", this.GetJsonData(this.PivotEngine.PivotValues));
                retValue.Add("OlapReport", serializer.Serialize(this.PivotReport));
              
                 
    #endregion
            }
     
            return retValue;
        }

        public Dictionary<string, object> GetJsonData(string action, object dataSource)
        {
            return GetJsonData(action, dataSource, null, null, null, null, null);
        }


        /// <summary>
        /// Every CalculationTopHeading cell becomes one record whose Measure is the heading text
        /// and whose value comes from the same column in the second-to-last row. For a grid of 5
        /// rows with a heading at [0][3], the value is read from [3][3], so the grid needs at least
        /// two rows.
        /// </summary>
        public string GetJsonData(PivotCellInfos pivotCellInfos)
        {

            List<object> serializedData = new List<object>();
            
          
                for (int i = 0; i < pivotCellInfos.Count; i++)
                {
              
                    // Columns are scanned right to left, so within a row the records appear from
                    // the last column to the first.
                    for (int j = pivotCellInfos[i].Count - 1; j >= 0; j--)
                    {
         
                        if (pivotCellInfos[i][j] != null && pivotCellInfos[i][j].CellType == CellStyleInfo.CalculationTopHeading)
                        {
               
                            // The record reuses the property names of the OLAP cell records;
                            // fields with no relational counterpart get constants such as empty
                            // strings, -1 and empty objects, and PivotRowIndex is always 3.
                            serializedData.Add(
                                new
                                {
                                    CellCaption = "",
                                    CellObject = new { },
                                    CellIndex = -1,
                                    CellType = -1,   
                                    Measure = pivotCellInfos[i][j].Value.ToString(),                     
                                    ClassName = "",
                                    DoubleValue = pivotCellInfos[pivotCellInfos.Count - 2][j].Value,
                                    ExpandableState = 0,
                                    HasChildren = false,
                                    Level = -1,
                                    PivotRowIndex = 3,
                                    Range = pivotCellInfos[i][j].CellRange,
                                    SpanCell =  new {},                                   
                                    Tag = new { },
                                    UniqueName = pivotCellInfos[i][j].UniqueText,
                                    Value = pivotCellInfos[pivotCellInfos.Count - 2][j].Value.ToString()
                                });

                            

                        }
                    }
                }
          
            // Returned as a JSON array string, which the relational GetJsonData stores under
            // PivotRecords.
            return serializer.Serialize(serializedData);
        }
        #endregion


    }
}
