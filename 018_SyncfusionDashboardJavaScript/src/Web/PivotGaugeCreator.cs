/*
 * Adapts a PivotGauge to the creator base: it supplies "div" as the tag, "ejPivotGauge" as the
 * plugin name and the gauge's Model as the options. The constructor copies the gauge's ID and
 * makes the gauge its Parent. CreateContainer returns only an empty div carrying the given id.
 */
using System;
using System.Web;
using Syncfusion.Dashboard.JavaScript;
using Syncfusion.Dashboard.JavaScript.Olap.Models;

namespace Syncfusion.Dashboard.JavaScript.Web
{
    internal class PivotGaugeCreator : Control
    {
        PivotGauge pivotGaugeModel = new PivotGauge();
        public PivotGaugeCreator() { }

        public PivotGaugeCreator(PivotGauge control)
        {
            this.ID = control.ID;
            this.Parent = control;
            this.pivotGaugeModel = control;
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
            get { return "ejPivotGauge"; }
        }
        protected override object Model
        {
            get { return pivotGaugeModel.Model; }
        }
        
        public override HtmlString CreateContainer(string controlId)
        {
            return new HtmlString(String.Format(new TagBuilder(TagName) { Attributes = { { "id", controlId } } }.ToString()));
        }

    }
}
