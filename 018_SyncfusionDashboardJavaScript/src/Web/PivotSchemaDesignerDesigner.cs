/*
 * Supplies design-surface behavior for PivotSchemaDesigner. It shows a fixed-size placeholder
 * image instead of rendering the widget, and adds a CssClass smart-tag list to the inherited
 * action lists.
 */
using System.Web.UI;
using System.Web.UI.Design;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.ComponentModel;

namespace Syncfusion.Dashboard.JavaScript.Web
{
    internal class PivotSchemaDesignerDesigner : ControlDesigner
    {
        private DesignerActionListCollection actionList;

        public PivotSchemaDesignerDesigner()
        {
        }

        public PivotSchemaDesigner PivotSchemaDesigner
        {
            get { return this.Component as PivotSchemaDesigner; }
        }

        public PivotSchemaDesigner HostControl
        {
            get { return this.Component as PivotSchemaDesigner; }
        }

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // Built once and cached, so repeated reads do not add the custom action list a
                // second time.
                if (actionList == null)
                {
                    actionList = base.ActionLists;
                    actionList.Add(new PivotSchemaDesignerDesignerActionList(this));
                }
                return actionList;
            }
        }
      
        public override string GetDesignTimeHtml()
        {
            var hostControl = (PivotSchemaDesigner)Component;
            DesignerHelper.GetResourceInfo(GetService(typeof(IWebApplication)));
            // The image URL is resolved from an embedded resource through the host page's
            // ClientScriptManager. The img element reuses the control's ID and is sized 400 by 300
            // regardless of the control's own Height and Width.
            string imgSrc = hostControl.Page.ClientScript.GetWebResourceUrl(GetType(), "Syncfusion.EJ.Pivot.Images.PivotSchemaDesigner_Designer.png");
            var sb = ((System.Web.UI.Control)Component).Controls;
            return CreatePlaceHolderDesignTimeHtml("<img id='" + this.PivotSchemaDesigner.ID + "' src='" + imgSrc + "' height=300 width=400></img>");
        }
    }    
}
