using System.Web;
using Syncfusion.Dashboard.JavaScript.Shared.Serializer;

namespace Syncfusion.Dashboard.JavaScript
{
    /// <summary>
    /// Represents typed  PivotPager  control to render Pivot Grid Pager.
    /// </summary>
    public class PivotPagerPropertiesBuilder : IPropertiesBuilder, IHtmlString
    {
        /// <summary>
        /// Represents typed  PivotPager  control to render Pivot Grid Pager.
        /// </summary>
        public PivotPager PivotPager;

        #region PivotPagerPropertiesBuilder
        /// <summary>
        /// Initializes a new instance of the <see cref="PivotPagerPropertiesBuilder"/> class.
        /// </summary>
        /// <param name="PivotPager">The pivot pager.</param>
        public PivotPagerPropertiesBuilder(PivotPager PivotPager)
        {
            // Builds a new PivotPager from the given pager's ID and model, and the setters below
            // write to that model. A null argument throws here.
            this.PivotPager = new PivotPager(PivotPager.ID, PivotPager.PivotPagerModel);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PivotPagerPropertiesBuilder"/> class.
        /// </summary>
        public PivotPagerPropertiesBuilder()
        {

        }

        #endregion

        #region PivotPager

        /// <summary>
        /// Sets the Mode (Direct / Normal) of the Pivot Pager.
        /// </summary>
        ///<param name="pagerMode">The PagerMode.</param>
        public PivotPagerPropertiesBuilder Mode(PivotPagerMode pagerMode)
        {
            this.PivotPager.PivotPagerModel.Mode = pagerMode;
            return this;
        }

        /// <summary>
        /// Sets the TargetControlID of the Pivot Grid control.
        ///</summary>
        ///<param name="targetControlID">The pivot grid ID.</param>
        public PivotPagerPropertiesBuilder TargetControlID(string targetControlID)
        {
            // The grid ID is stored as given. Nothing here checks that a control with this ID
            // exists.
            this.PivotPager.PivotPagerModel.TargetControlID = targetControlID;
            return this;
        }

        ///<summary>
        /// Sets the localization of the PivotPager.
        /// </summary>
        public PivotPagerPropertiesBuilder Locale(string localization)
        {
            this.PivotPager.PivotPagerModel.Locale = localization;
            return this;
        }

        #endregion

        /// <summary>
        /// Renders the component.
        /// </summary>
        public void Render()
        {
            this.PivotPager.Render();
        }

        public string ToHtmlString()
        {
            // Razor writes an IHtmlString without encoding it, so @( ... ) emits the pager markup
            // as is.
            return this.PivotPager.ToHtmlString();            
        }
    }
}
