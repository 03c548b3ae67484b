/*
 * Supplies design-surface behavior for PivotTreeMap. It shows a fixed-size placeholder image in
 * place of the live widget, and adds a CssClass smart-tag list to the inherited action lists.
 */
using System.Web.UI;
using System.Web.UI.Design;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.ComponentModel;

namespace Syncfusion.Dashboard.JavaScript.Web
{
    internal class PivotTreeMapDesigner : ControlDesigner
    {
        private DesignerActionListCollection actionList;

        public PivotTreeMapDesigner()
        {
        }

        public PivotTreeMap PivotTreeMap
        {
            get { return this.Component as PivotTreeMap; }
        }

        public PivotTreeMap HostControl
        {
            get { return this.Component as PivotTreeMap; }
        }

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // Created on first access and then cached, so the custom list is added only once
                // however often ActionLists is read.
                if (actionList == null)
                {
                    actionList = base.ActionLists;
                    actionList.Add(new PivotTreeMapDesignerActionList(this));
                }
                return actionList;
            }
        }


        /// <summary>
        /// Gets the design time HTML.
        /// </summary>
        /// <returns></returns>
        public override string GetDesignTimeHtml()
        {
            var hostControl = (PivotTreeMap)Component;
            DesignerHelper.GetResourceInfo(GetService(typeof(IWebApplication)));
            // The image URL comes from an embedded resource resolved through the host page's
            // ClientScriptManager. The img element takes the control's ID and is sized 400 by 300.
            string imgSrc = hostControl.Page.ClientScript.GetWebResourceUrl(GetType(), "Syncfusion.EJ.Pivot.Images.PivotTreeMap_Designer.png");
            var sb = ((System.Web.UI.Control)Component).Controls;
            return CreatePlaceHolderDesignTimeHtml("<img id='" + this.PivotTreeMap.ID + "' src='" + imgSrc + "'height=300 width=400></img>");
        }
    }
}
