/*
 * Adapts a PivotSchemaDesigner for rendering under the ejPivotSchemaDesigner plugin name. It
 * copies the host's ID, ClientID and UniqueID, makes the host its parent, and exposes the host's
 * Model as the object the base class works from.
 */
using System.Web;
using System.Web.UI;
using Syncfusion.Dashboard.JavaScript.Shared.Serializer;
using Syncfusion.Dashboard.JavaScript.Models;

namespace Syncfusion.Dashboard.JavaScript.Web
{
    internal class PivotSchemaDesignerCreator : Control
    {
        /// <summary>
        /// Used only when the parameterless constructor runs; the other constructor replaces it
        /// with the host control.
        /// </summary>
        PivotSchemaDesigner pivotSchemaDesigner = new PivotSchemaDesigner();

        public PivotSchemaDesignerCreator()
        { }

        public PivotSchemaDesignerCreator(PivotSchemaDesigner control)
        {

            this.ID = control.ID;
            this.Parent = control;
            pivotSchemaDesigner = control;
            ClientID = control.ClientID;
            UniqueID = control.UniqueID;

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
                return "ejPivotSchemaDesigner";
            }
        }

        protected override object Model
        {
            get
            {
                return pivotSchemaDesigner.Model;
            }
        }

        public override HtmlString CreateContainer(string controlId)
        {
            // TagBuilder yields an empty div whose id is controlId, so "designer1" gives a div
            // with id designer1; formatting with no arguments returns it unchanged unless the text
            // holds braces.
            return new HtmlString(string.Format(new TagBuilder(TagName) { Attributes = { { "id", controlId } } }.ToString(), new object[0]));
        }
        
    }
}
