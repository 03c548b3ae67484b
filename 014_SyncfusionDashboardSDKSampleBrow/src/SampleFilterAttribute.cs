/*
 * Before a controller action runs, this filter finds the requested sample in
 * MvcApplication.SamplesCollection from the category, subcategory, secondsubcategory and dashboard
 * action parameters and stores it in session under "sample". It also makes sure the session holds
 * JSON copies of MvcApplication.CodeSnippet and MvcApplication.OnDemandCodeSnippetTab. A sample is
 * matched by ParentName and Name taken from two adjacent levels, using the deepest pair whose
 * lower level is not a "code" or "info" marker. The other three overrides only call the base
 * implementation.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Text; using System.Web;
using System.Web.Mvc;
using Syncfusion.DashboardSDK.SamplesManager;

namespace Syncfusion.DashboardSDK.SampleBrowser.Controllers
{ 
    /// <summary>
    /// Display sample code snippet before executing the sample controller class.To display sample code snipet override the action executing method.
    /// </summary>
    public class SampleFilterAttribute : System.Web.Mvc.ActionFilterAttribute
    {     
        /// <summary>
        /// \Action executing the sample controller/action parameters and get the selected sample from sampleCollection.
        /// </summary>
        public override void OnActionExecuting(System.Web.Mvc.ActionExecutingContext filterContext)
        {
            // When all four values are null, the stored "sample" is left untouched, so it keeps
            // whatever an earlier request in the same session put there.
            if (filterContext.ActionParameters["category"] != null || filterContext.ActionParameters["subcategory"] != null || filterContext.ActionParameters["secondsubcategory"] != null || filterContext.ActionParameters["dashboard"] != null)
            {
                // The condition groups as (secondsubcategory is "code" or "info") or
                // secondsubcategory is null, and either way the sample is addressed by category
                // and subcategory. For example, category "Charts", subcategory "Sales" and
                // secondsubcategory "info" look up parent "Charts" with name "Sales".
                if (filterContext.ActionParameters["secondsubcategory"] != null && (filterContext.ActionParameters["secondsubcategory"].ToString() == "code" || filterContext.ActionParameters["secondsubcategory"].ToString() == "info") || filterContext.ActionParameters["secondsubcategory"] == null)
                    {
                        var parentName = filterContext.ActionParameters["category"].ToString();
                        // Convert.ToString tolerates a null subcategory and returns an empty
                        // string instead of throwing.
                        var dashboardName = Convert.ToString(filterContext.ActionParameters["subcategory"]);
                        if (MvcApplication.SamplesCollection.Any(i => i.ParentName == parentName && i.Name == dashboardName))
                        {
                            // Session.Add overwrites any earlier "sample" entry, so each matching
                            // request replaces the previous selection. When names repeat,
                            // FirstOrDefault keeps the first match.
                            HttpContext.Current.Session.Add("sample", MvcApplication.SamplesCollection.FirstOrDefault(i => i.ParentName == parentName && i.Name == dashboardName));
                        }
                        else
                        {
                            // Storing null clears a stale selection when no sample matches the
                            // pair.
                            HttpContext.Current.Session.Add("sample", null);
                        }
                    }
                    else if (filterContext.ActionParameters["dashboard"] != null && (filterContext.ActionParameters["dashboard"].ToString() == "code" || filterContext.ActionParameters["dashboard"].ToString() == "info") || filterContext.ActionParameters["dashboard"] == null)
                    {
                        // Reached when secondsubcategory holds a real name and dashboard is null,
                        // "code" or "info", so the lookup shifts one level deeper. For example,
                        // subcategory "Sales" and secondsubcategory "Quarterly" search parent
                        // "Sales" with name "Quarterly".
                        var parentName = filterContext.ActionParameters["subcategory"].ToString();
                        var dashboardName = filterContext.ActionParameters["secondsubcategory"].ToString();
                     if (MvcApplication.SamplesCollection.Any(i => i.ParentName == parentName && i.Name == dashboardName))
                     {
                         HttpContext.Current.Session.Add("sample", MvcApplication.SamplesCollection.FirstOrDefault(i => i.ParentName == parentName && i.Name == dashboardName));
                        }
                        else
                        {
                            HttpContext.Current.Session.Add("sample", null);
                        }
                    }
                    else
                    {
                        // Both secondsubcategory and dashboard hold names here, so the deepest
                        // pair is used.
                        var parentName = filterContext.ActionParameters["secondsubcategory"].ToString();
                        var dashboardName = filterContext.ActionParameters["dashboard"].ToString();
                     if (MvcApplication.SamplesCollection.Any(i => i.ParentName == parentName && i.Name == dashboardName))
                     {
                         HttpContext.Current.Session.Add("sample", MvcApplication.SamplesCollection.FirstOrDefault(i => i.ParentName == parentName && i.Name == dashboardName));
                        }
                        else
                        {
                            HttpContext.Current.Session.Add("sample", null);
                        }
                }
            }
            // Each JSON string is built only once per session. Later requests reuse the cached
            // text, so that session does not see any later changes to the static collections.
            if (HttpContext.Current.Session["codeSnippetData"] == null)
            {
                HttpContext.Current.Session.Add("codeSnippetData", JsonConvert.SerializeObject(MvcApplication.CodeSnippet));
            }
            if (HttpContext.Current.Session["onDemandTabData"] == null)
            {
                HttpContext.Current.Session.Add("onDemandTabData", JsonConvert.SerializeObject(MvcApplication.OnDemandCodeSnippetTab));
            }
            
            // The base call comes last, after the session entries are in place for the action to
            // read.
            base.OnActionExecuting(filterContext);
        }


        /// <summary>
        /// Base OnActionExecuted method
        /// </summary>
        public override void OnActionExecuted(System.Web.Mvc.ActionExecutedContext filterContext)
        {
            // Pure pass-through, like the two result-stage overrides below.
            base.OnActionExecuted(filterContext);
        }

        /// <summary>
        /// Base Result Executing method
        /// </summary>
        public override void OnResultExecuting(System.Web.Mvc.ResultExecutingContext filterContext)
        {
            base.OnResultExecuting(filterContext);
        }


        /// <summary>
        /// Base Result Executed method
        /// </summary>
        public override void OnResultExecuted(System.Web.Mvc.ResultExecutedContext filterContext)
        {
            base.OnResultExecuted(filterContext);
        }
    }
}
