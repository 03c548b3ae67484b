/*
 * Supplies the design-time and rendering helpers for a PivotPager control: a creator, a designer
 * and an action list. The creator renders a div container for the "ejPivotPager" plugin and hands
 * the pager's Model to the shared Control base. The designer shows a fixed 400 by 50 image at
 * design time and adds an action list. That action list exposes TargetControlID through the
 * component's property descriptor.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;

#region Namespace
using Syncfusion.Dashboard.JavaScript.Base;
using Syncfusion.Dashboard.JavaScript.Shared;
using Syncfusion.Dashboard.JavaScript;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web.UI.Design;
using System.Web.UI.HtmlControls;
using Syncfusion.Dashboard.JavaScript.Models;
#endregion
namespace Syncfusion.Dashboard.JavaScript.Web
{
    internal class PivotPagerCreator : Syncfusion.Dashboard.JavaScript.Control
    {
        /// <summary>
        /// Replaced by the passed control in the second constructor. The parameterless constructor
        /// keeps this fresh instance and its model.
        /// </summary>
        PivotPager PivotPager = new PivotPager();

        #region Constructor

        public PivotPagerCreator()
        {

        }

        /// <summary>
        /// Copies only the ID and Parent from the pager, and keeps the pager so Model can reach its
        /// settings. ClientID, UniqueID and server events are not set here.
        /// </summary>
        public PivotPagerCreator(PivotPager control)
        {
            this.ID = control.ID;
            this.Parent = control;
            this.PivotPager = control;

        }
        #endregion

        #region Overriden methods

        public override string TagName
        {
            get { return "div"; }
        }

        public override string PluginName
        {
            get { return "ejPivotPager"; }
        }

        /// <summary>
        /// Returns the pager's own model object, so the creator uses the settings as they are on
        /// the control at that moment.
        /// </summary>
        protected override object Model
        {
            get { return this.PivotPager.Model; }
        }

        /// <summary>
        /// Builds an element from TagName with only an id attribute, for example a div with id
        /// Pager1 for "Pager1". The string is passed through String.Format with an empty argument
        /// array.
        /// </summary>
        public override HtmlString CreateContainer(string controlId)
        {
            TagBuilder tagBuilder = new TagBuilder(TagName);
            tagBuilder.Attributes.Add("id", controlId);
            return new HtmlString(String.Format(tagBuilder.ToString(), new object[0]));
        }
        #endregion
    }

    internal class PivotPagerDesigner : System.Web.UI.Design.ControlDesigner
    {
        #region Constructor

        public PivotPagerDesigner() { }

        #endregion

        #region Properties
        // Makes the properties avaiable to the action list via the designer
        public PivotPager PivotPager
        {
            get
            {
                return Component as PivotPager;
            }
        }

        private DesignerActionListCollection actionList;
        public PivotPager HostControl
        {
            get
            {
                return Component as PivotPager;
            }
        }
        #endregion

        #region Override

        /// <summary>
        /// Built once from the base lists plus one PivotPagerDesignerActionList, then cached for
        /// later reads.
        /// </summary>
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                if (actionList == null)
                {
                    actionList = base.ActionLists;
                    actionList.Add(new PivotPagerDesignerActionList(this));
                }
                return actionList;
            }
        }

        /// <summary>
        /// Resolves the pager designer image as an embedded web resource through the component's
        /// page, keyed by this designer's type. It returns a placeholder img sized 400 by 50 with
        /// the pager's ID as its id.
        /// </summary>
        public override string GetDesignTimeHtml()
        {
            PivotPager PivotPager = (PivotPager)this.Component;
            IWebApplication service = (IWebApplication)this.GetService(typeof(IWebApplication));
            DesignerHelper.GetResourceInfo(service);
            string imgsrc = PivotPager.Page.ClientScript.GetWebResourceUrl(this.GetType(), "Syncfusion.EJ.Pivot.Images.PivotPager_Designer.png");
            ControlCollection control = ((System.Web.UI.Control)this.Component).Controls;
            return CreatePlaceHolderDesignTimeHtml("<img id='" + this.PivotPager.ID + "'" + " src='" + imgsrc + "' height=50 width=400></img>");
        }
        #endregion
    }

    internal class PivotPagerDesignerActionList : DesignerActionList
    {
        #region Constructors

        private PivotPager PivotPager;

        private PivotPagerDesigner PivotPagerdesigner;
        public PivotPagerDesignerActionList(PivotPagerDesigner designer)
            : base((IComponent)designer.PivotPager)
        {
            this.PivotPagerdesigner = designer;
            this.PivotPager = designer.PivotPager;
        }
        #endregion

        #region Properties

        /// <summary>
        /// The getter reads the model directly. The setter goes through the component's property
        /// descriptor named "TargetControlID", so the pager needs a public property by that name.
        /// </summary>
        public string TargetControlID
        {
            get { return this.PivotPager.Model.TargetControlID; }
            set { this.SetProperty("TargetControlID", PivotPager, value); }
        }

        #endregion
        #region Methods

        /// <summary>
        /// If the named property does not exist on the component, the descriptor lookup gives null
        /// and SetValue throws.
        /// </summary>
        private void SetProperty(string propertyName, object component, object value)
        {
            TypeDescriptor.GetProperties(component)[propertyName].SetValue(component, value);
        }

        /// <summary>
        /// One item only. Its member name "TargetControlID" must match the property on this action
        /// list.
        /// </summary>
        public override DesignerActionItemCollection GetSortedActionItems()
        {

            DesignerActionItemCollection actionItemCollection = new DesignerActionItemCollection();
            actionItemCollection.Add(new DesignerActionPropertyItem("TargetControlID", "TargetControlID", "PivotPager Properties", "Sets the ID of Target Control"));
            return actionItemCollection;
        }
        #endregion
    }

}
