/*
 * Exposes a server control for the pivot pager widget whose settings are held in a
 * PivotPagerProperties model: each public property reads and writes that model rather than a
 * backing field or ViewState. At render time a PivotPagerCreator is built around the control. Its
 * markup is written before the base rendering, and its script initialization runs last. The string
 * Render overload returns only a container element outside design mode. GetDependentFiles appends
 * the pager's embedded script resources to whatever the base class already lists.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Collections.Generic;
using Syncfusion.Dashboard.JavaScript.Shared.Serializer;
using Syncfusion.Dashboard.JavaScript.Models;
using System.Drawing;
using Syncfusion.Dashboard.JavaScript;


namespace Syncfusion.Dashboard.JavaScript.Web
{
    /// <summary>
    /// The PivotPager control is used to split the PivotTable into pages to show more data simultaneously on the page
    /// </summary>
    /// <seealso cref="System.Web.UI.WebControls.WebControl" />
    [ToolboxBitmap(typeof(ResourceFinder), "Syncfusion.EJ.Pivot.Images.PivotPager_ToolBox.png")]
    [ToolboxData("<{0}:PivotPager runat=server></{0}:PivotPager>")]
    [Designer(typeof(PivotPagerDesigner))]
    public class PivotPager : CommonControl
    {
        #region Properties
        /// <summary>
        /// The JsonProperty name is the camel-case key under which this value is serialized; the
        /// value itself lives only in Model, so assigning a new Model instance discards it.
        /// </summary>
        [JsonProperty("targetControlID")]
        [Category("PivotPager Properties")]
        [DefaultValue("")]
        [Browsable(true)]
        public string TargetControlID
        {
            get { return Model.TargetControlID; }
            set { Model.TargetControlID = value; }
        }

        
        [JsonProperty("locale")]
        [Category("PivotPager Properties")]
        [DefaultValue("")]
        [Browsable(true)]
        public string Locale
        {
            get { return Model.Locale; }
            set { Model.Locale = value; }
        }


        /// <summary>
        /// DefaultValue only tells the designer which value counts as unchanged; the actual
        /// starting value is whatever PivotPagerProperties initializes Mode to.
        /// </summary>
        [JsonProperty("mode")]
        [Category("PivotPager Properties")]
        [DefaultValue(PivotPagerMode.Default)]
        [Browsable(true)]
        public JavaScript.PivotPagerMode Mode
        {
            get { return Model.Mode; }
            set { Model.Mode = value; }
        }

        #endregion

        /// <summary>
        /// Single store behind TargetControlID, Locale and Mode; replacing this field drops any
        /// values already set through those properties.
        /// </summary>
        public PivotPagerProperties Model = new PivotPagerProperties();

        #region Constructor
        public PivotPager()
        {
            
        }
        #endregion

        #region Initialization

        protected override void OnInit(EventArgs e)
        {
            
            base.OnInit(e);
        }
       
        #endregion
       
        #region Life cycle events
        protected override void OnLoad(EventArgs e)
        {               
            
            base.OnLoad(e);
        }
        protected override void OnPreRender(EventArgs e)
        {            
            base.OnPreRender(e);
        }
      
     
        #endregion

        #region Rendering
        protected override void Render(HtmlTextWriter writer)
        {
            // Order matters: the creator's markup is written first, then any output from
            // base.Render, and only afterwards InitializeScript, so the script step comes after
            // the element is already in the output.
            PivotPagerCreator creator = new PivotPagerCreator(this);
            HtmlString container = new HtmlString(creator.ToHtmlString().ToString());
            writer.Write(container);
            base.Render(writer);
            creator.InitializeScript();
        }

        /// <summary>
        /// Render control in HTML
        /// </summary>
        public string Render()
        {
            // Outside the designer this returns only the empty container element that carries the
            // control ID; in design mode the creator's full ToHtmlString output replaces it.
            PivotPagerCreator creator = new PivotPagerCreator(this);
            string html = creator.CreateContainer(this.ID).ToHtmlString();
            if (DesignMode)
            {
                html = creator.ToHtmlString();
            }
            return html;
        }
      
        #endregion

        #region Get all dependent files
       
        /// <summary>
        /// Retrieves the list of js and css dependents files that are to be registered
        /// </summary>
        public override List<string> GetDependentFiles()
        {
            // Base entries come first, followed by the five pager scripts in the order core, data,
            // globalize, pivot common, pager.
            var res = base.GetDependentFiles();
            res.AddRange(DependentScripts());
                      
            return res;
        }
       
        /// <summary>
        /// Retrieves the list of js files that are to be registered
        /// </summary>
        public List<string> DependentScripts()
        {            
            // Each entry is the embedded resource name of a minified script; a new list is built
            // on every call, so callers may modify the result.
            return new List<string>
            {
                "Syncfusion.EJ.Pivot.Resources.common.ej.core.min.js",
                "Syncfusion.EJ.Pivot.Resources.common.ej.data.min.js",
                "Syncfusion.EJ.Pivot.Resources.common.ej.globalize.min.js",
                "Syncfusion.EJ.Pivot.Resources.web.ej.pivot.common.min.js",
                "Syncfusion.EJ.Pivot.Resources.web.ej.pivotpager.min.js",
            };
        }
        #endregion
    }
}
