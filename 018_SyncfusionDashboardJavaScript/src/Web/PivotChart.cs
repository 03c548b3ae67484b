/*
 * Lets an ASP.NET page and the Visual Studio designer configure a pivot chart.
 * PivotChartClientSideEvents holds client-side handler names as strings, and its SetValues copies
 * them onto a PivotChartProperties model. PivotChartCreator wraps a PivotChart and takes over its
 * ID, ClientID, UniqueID, parent and server events. It supplies a div tag, the ejPivotChart plugin
 * name and the wrapped control's Model as the options. PivotChartDesigner shows a placeholder
 * image at design time and adds PivotChartDesignerActionList, whose single CssClass item writes
 * through the component's property descriptor.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using System.Xml.Serialization;
using Syncfusion.Dashboard.JavaScript.DataVisualization.Models;
using Syncfusion.Dashboard.JavaScript.Models;
using Syncfusion.Dashboard.JavaScript.Olap.Models;

namespace Syncfusion.Dashboard.JavaScript.Web
{
    /// <summary>
    /// The ExpandableObjectConverter lets a property grid expand this object into its event
    /// strings. Each property's NotifyParentProperty marks the owning property as changed when one
    /// of them is edited. Every value is a handler name or script text taken as is; nothing here
    /// checks it.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PivotChartClientSideEvents
    {

                        
        /// <summary>
        /// To BeforeServiceInvoke for For PivotChart. 
        /// 
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string BeforeServiceInvoke { get; set; }

                        
        /// <summary>
        /// To AfterServiceInvoke for For PivotChart. 
        /// 
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string AfterServiceInvoke { get; set; }

                        
        /// <summary>
        /// To DrillSuccess for For PivotChart. 
        /// 
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string DrillSuccess { get; set; }

                        
        /// <summary>
        /// To Load for For PivotChart. 
        /// 
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string Load { get; set; }

                        
        /// <summary>
        /// To AxesLabelRendering for For PivotChart. 
        /// 
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string AxesLabelRendering { get; set; }

                        
        /// <summary>
        /// To AxesRangeCalculate for For PivotChart. 
        /// 
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string AxesRangeCalculate { get; set; }

                        
        /// <summary>
        /// To AxesTitleRendering for For PivotChart. 
        /// 
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string AxesTitleRendering { get; set; }

                        
        /// <summary>
        /// To ChartAreaBoundsCalculate for For PivotChart. 
        /// 
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string ChartAreaBoundsCalculate { get; set; }

                        
        /// <summary>
        /// To LegendItemRendering for For PivotChart. 
        /// 
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string LegendItemRendering { get; set; }

                        
        /// <summary>
        /// To LengendBoundsCalculate for For PivotChart. 
        /// 
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string LengendBoundsCalculate { get; set; }

                        
        /// <summary>
        /// To PreRender for For PivotChart. 
        /// 
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string PreRender { get; set; }

                        
        /// <summary>
        /// To SeriesRendering for For PivotChart. 
        /// 
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string SeriesRendering { get; set; }

                        
        /// <summary>
        /// To SymbolRendering for For PivotChart. 
        /// 
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string SymbolRendering { get; set; }

                        
        /// <summary>
        /// To TitleRendering for For PivotChart. 
        /// 
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string TitleRendering { get; set; }

                        
        /// <summary>
        /// To AxesLabelsInitialize for For PivotChart. 
        /// 
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string AxesLabelsInitialize { get; set; }

                        
        /// <summary>
        /// To PointRegionClick for For PivotChart. 
        /// 
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string PointRegionClick { get; set; }

                        
        /// <summary>
        /// To PointRegionMouseMove for For PivotChart. 
        /// 
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string PointRegionMouseMove { get; set; }

                        
        /// <summary>
        /// To LegendItemClick for For PivotChart. 
        /// 
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string LegendItemClick { get; set; }

                        
        /// <summary>
        /// To LegendItemMouseMove for For PivotChart. 
        /// 
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string LegendItemMouseMove { get; set; }

                        
        /// <summary>
        /// To DisplayTextRendering for For PivotChart. 
        /// 
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string DisplayTextRendering { get; set; }

                        
        /// <summary>
        /// To ToolTipInitialize for For PivotChart. 
        /// 
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string ToolTipInitialize { get; set; }

                        
        /// <summary>
        /// To TrackAxisToolTip for For PivotChart. 
        /// 
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string TrackAxisToolTip { get; set; }

                        
        /// <summary>
        /// To TrackToolTip for For PivotChart. 
        /// 
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string TrackToolTip { get; set; }

                        
        /// <summary>
        /// To AnimationComplete for For PivotChart. 
        /// 
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string AnimationComplete { get; set; }

                        
        /// <summary>
        /// To Create for For PivotChart. 
        /// 
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string Create { get; set; }

                        
        /// <summary>
        /// To Destroy for For PivotChart. 
        /// 
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string Destroy { get; set; }

                        
        /// <summary>
        /// To RenderComplete for For PivotChart. 
        /// 
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string RenderComplete { get; set; }

                        
        /// <summary>
        /// To RenderSuccess for For PivotChart. 
        /// 
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string RenderSuccess { get; set; }

                        
        /// <summary>
        /// To RenderFailure for For PivotChart. 
        /// 
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string RenderFailure { get; set; }

        /// <summary>
        /// To BeforeExport for For PivotChart. 
        /// 
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string BeforeExport { get; set; }
               /// <summary>
        /// To Set event values in propmodel.
        /// 
        public PivotChartProperties SetValues(PivotChartProperties propModel,PivotChartClientSideEvents events)
        {
            // Copies all thirty event strings from events onto propModel and returns that same
            // instance, so the caller can assign or chain the result. Only the events argument is
            // read, not this instance. A null in events overwrites any handler already on the
            // model, and a null events or propModel throws NullReferenceException. A new event
            // property needs its own line here, or this method will not copy it.
            propModel.BeforeServiceInvoke = events.BeforeServiceInvoke;
propModel.AfterServiceInvoke = events.AfterServiceInvoke;
propModel.DrillSuccess = events.DrillSuccess;
propModel.Load = events.Load;
propModel.AxesLabelRendering = events.AxesLabelRendering;
propModel.AxesRangeCalculate = events.AxesRangeCalculate;
propModel.AxesTitleRendering = events.AxesTitleRendering;
propModel.ChartAreaBoundsCalculate = events.ChartAreaBoundsCalculate;
propModel.LegendItemRendering = events.LegendItemRendering;
propModel.LengendBoundsCalculate = events.LengendBoundsCalculate;
propModel.PreRender = events.PreRender;
propModel.SeriesRendering = events.SeriesRendering;
propModel.SymbolRendering = events.SymbolRendering;
propModel.TitleRendering = events.TitleRendering;
propModel.AxesLabelsInitialize = events.AxesLabelsInitialize;
propModel.PointRegionClick = events.PointRegionClick;
propModel.PointRegionMouseMove = events.PointRegionMouseMove;
propModel.LegendItemClick = events.LegendItemClick;
propModel.LegendItemMouseMove = events.LegendItemMouseMove;
propModel.DisplayTextRendering = events.DisplayTextRendering;
propModel.ToolTipInitialize = events.ToolTipInitialize;
propModel.TrackAxisToolTip = events.TrackAxisToolTip;
propModel.TrackToolTip = events.TrackToolTip;
propModel.AnimationComplete = events.AnimationComplete;
propModel.Create = events.Create;
propModel.Destroy = events.Destroy;
propModel.RenderComplete = events.RenderComplete;
propModel.RenderFailure = events.RenderFailure;
propModel.RenderSuccess = events.RenderSuccess;
propModel.BeforeExport = events.BeforeExport;
            return propModel;
        }
    }

    #region Control Generation

    /// <summary>
    /// Render-time adapter for PivotChart that supplies the tag, plugin name and options through
    /// the three overrides below.
    /// </summary>
    internal class PivotChartCreator : Control
    {
        /// <summary>
        /// Default used only by the parameterless constructor; the other constructor replaces it
        /// with the page's control, so Model reads that control's settings.
        /// </summary>
        PivotChart pivotChart = new PivotChart();

        #region Constructor

        /// <summary>
        /// Leaves the default PivotChart in place, so Model returns the settings of a newly
        /// constructed PivotChart rather than those of a control on the page.
        /// </summary>
        public PivotChartCreator()
        { 
        
        }

        /// <summary>
        /// Copies the control's ID, ClientID and UniqueID so the markup produced here uses the same
        /// identifiers as the control on the page. ServerEvents is copied as well, so the same
        /// server event setup carries over. Parent is set to the control itself.
        /// </summary>
        public PivotChartCreator(PivotChart control)
        {
            ID = control.ID;
            Parent = control;
            pivotChart = control;
            ClientID = control.ClientID;
            UniqueID = control.UniqueID;
            ServerEvents = control.ServerEvents;
        }

        #endregion

        #region Overrides

        public override string TagName
        {
            get { return "div"; }
        }

         public override string PluginName
        {
            get { return "ejPivotChart"; }
        }

         /// <summary>
         /// Read through to the wrapped control on every access, so changes made to its Model
         /// before rendering are picked up rather than a value captured at construction.
         /// </summary>
         protected override object Model
        {
            get { return pivotChart.Model; }
        }

        #endregion

        #region Public Method

        /// <summary>
        /// Builds a div element whose only attribute is an id set to controlId and returns its text
        /// as HtmlString, which marks the string as markup that should not be HTML-encoded again.
        /// </summary>
        public override HtmlString CreateContainer(string controlId)
        {
            var script = new HtmlString(string.Format(
                        new TagBuilder(TagName)
                        {
                            Attributes = { 
                                { "id", controlId }
                            }
            }.ToString()));
            return script;
        }

        #endregion
    }


    #endregion

    #region Designer

    #region Designer class

    /// <summary>
    /// Design-time support for PivotChart: shows a static preview image and adds a smart-tag action
    /// list.
    /// </summary>
    internal class PivotChartDesigner : ControlDesigner
    {
        #region Fields

        private DesignerActionListCollection actionList;

        #endregion

        #region Constructor

        public PivotChartDesigner()
        {

          
        }

        #endregion

        #region Properties

        /// <summary>
        /// This property and HostControl both return the designed component cast with as, so each
        /// yields null when the component is not a PivotChart.
        /// </summary>
        public PivotChart PivotChart
        {
            get
            {
                return this.Component as PivotChart;
            }
        }

        public PivotChart HostControl
        {
            get
            {
                return this.Component as PivotChart;
            }
        }

        #endregion

        #region Overrides
      
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // Built once and then cached as the base lists plus one
                // PivotChartDesignerActionList. Without the null check, every call would add
                // another copy of the custom list.
                if (actionList == null)
                {
                    actionList = base.ActionLists;
                    actionList.Add(new PivotChartDesignerActionList(this));
                }
                return actionList;
            }
        }
        
        public override string GetDesignTimeHtml()
        {
            // Direct cast: throws InvalidCastException if the component is not a PivotChart,
            // unlike the as casts in the properties above.
            var chart = (PivotChart)this.Component;
            var webApp = this.GetService(typeof(IWebApplication)) as IWebApplication;
            DesignerHelper.GetResourceInfo(webApp);
            // Resolves the embedded preview image to a web resource URL keyed by this designer's
            // type. The resource name must match the image embedded in that type's assembly.
            var virtualPath = chart.Page.ClientScript.GetWebResourceUrl(this.GetType(), "Syncfusion.EJ.Pivot.Images.PivotChart_Designer.png");
            // Wraps an img tag carrying the control's ID and a fixed 300 by 400 size in the
            // designer's placeholder markup.
            return CreatePlaceHolderDesignTimeHtml("<img id='" + this.PivotChart.ID + "' src='" + virtualPath + "'" + "height=300 width=400></img>");

        }
        #endregion
    }

    #endregion

    #region DesignerActionList class

    /// <summary>
    /// Smart-tag panel for PivotChart with a single editable item, CssClass.
    /// </summary>
    internal class PivotChartDesignerActionList : DesignerActionList
    {

        #region Fields

        private PivotChart pivotChart;
        private PivotChartDesigner pivotChartdesigner;

        #endregion


        #region Properties

      
        public string CssClass
        {
            get
            {
                // Reads straight from the model. The setter instead goes through SetProperty, so
                // the change passes through the component's property descriptor rather than
                // writing the model directly, and the designer host sees it as a property change.
                return pivotChart.Model.CssClass;
            }
            set
            {
                SetProperty("CssClass", pivotChart, value);
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// The base constructor receives the designed component, and both fields come from the
        /// designer. If the component is not a PivotChart, pivotChart is null and CssClass then
        /// throws.
        /// </summary>
        public PivotChartDesignerActionList(PivotChartDesigner designer)
            : base(designer.PivotChart)
        {
            pivotChartdesigner = designer;
            pivotChart = designer.PivotChart;
        }

        #endregion

        #region Methods
        private void SetProperty(string propertyName, object component, object value)
        {
            // propertyName must name a public property of component. If none matches, the indexer
            // returns null and the call throws NullReferenceException.
            TypeDescriptor.GetProperties(component)[propertyName].SetValue(component, value);
        }
        #endregion

        #region Overrides

       
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            DesignerActionItemCollection actionItems = new DesignerActionItemCollection();
            // One property item. The first argument must equal the name of the CssClass property
            // on this list; the second is its display name, followed by the category and
            // description shown in the panel.
            actionItems.Add(new DesignerActionPropertyItem("CssClass", "CssClass", "PivotChart Properties", "Apply the theme color"));
            return actionItems;
        }
        #endregion
    }

    #endregion

    #endregion
}
