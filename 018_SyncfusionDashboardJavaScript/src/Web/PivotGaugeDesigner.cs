/*
 * Gives the PivotGauge control its design-time behaviour. The designer draws a fixed placeholder
 * image instead of live markup and adds a smart-tag action list whose single item edits CssClass.
 * The action list writes through the designer's component, so changes go to the same PivotGauge
 * instance the designer wraps.
 */
using System.Web;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web.UI;
using System.Web.UI.Design;
using WebOffice = System.Web.UI.Design.IWebApplication;
using Syncfusion.Dashboard.JavaScript;

namespace Syncfusion.Dashboard.JavaScript.Web
{
    internal class PivotGaugeDesigner : ControlDesigner
    {
        private DesignerActionListCollection actionList;
        public PivotGaugeDesigner()
        {
        }
        public PivotGauge PivotGauge
        {
            get
            {
                return this.Component as PivotGauge;
            }
        }

        public PivotGauge HostControl
        {
            get
            {
                return this.Component as PivotGauge;
            }
        }
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // Builds the collection once and caches it: the base lists plus one
                // PivotGaugeDesignerActionList. Because of the cache, repeated reads do not add
                // the gauge list again.
                if (this.actionList == null)
                {
                    this.actionList = base.ActionLists;
                    this.actionList.Add(new PivotGaugeDesignerActionList(this));
                }
                return this.actionList;
            }
        }

        public override string GetDesignTimeHtml()
        {
            PivotGauge control = (PivotGauge)this.Component;
            DesignerHelper.GetResourceInfo(base.GetService(typeof(WebOffice)));
            // The placeholder image is an embedded resource resolved against this designer's
            // assembly, and the control's ID becomes the img id.
            string imagePath = control.Page.ClientScript.GetWebResourceUrl(this.GetType(), "Syncfusion.EJ.Pivot.Images.PivotGauge_Designer.png");
            return CreatePlaceHolderDesignTimeHtml("<img id='" + this.PivotGauge.ID + "' src='" + imagePath + "' height=300 width=400></img>");
        }
    }

    /// <summary>
    /// DesginerActionList for the PivotGauge control
    /// </summary>
    internal class PivotGaugeDesignerActionList : DesignerActionList
    {
        private PivotGauge pivotGauge;
        private PivotGaugeDesigner pivotGaugedesigner;

        public PivotGaugeDesignerActionList(PivotGaugeDesigner designer)
            : base(designer.PivotGauge)
        {
            pivotGaugedesigner = designer;
            this.pivotGauge = designer.PivotGauge;
        }

        public string CssClass
        {
            get
            {
                return this.pivotGauge.Model.CssClass;
            }
            set
            {
                // Reads come straight from Model, but writes go through the component's property
                // descriptor.
                SetProperty("CssClass", pivotGauge, value);

            }
        }

        /// <summary>
        /// Setting the value through TypeDescriptor, rather than the property itself, lets the
        /// designer's change services record the edit. An unknown propertyName yields a null
        /// descriptor and throws NullReferenceException.
        /// </summary>
        private void SetProperty(string propertyName, object component, object value)
        {
            TypeDescriptor.GetProperties(component)[propertyName].SetValue(component, value);
        }

        public override DesignerActionItemCollection GetSortedActionItems()
        {
            return new DesignerActionItemCollection() { 
                new DesignerActionPropertyItem ("CssClass","CssClass","PivotGauge Properties", "Theme of the control"), 
            };
        }

    }


}
