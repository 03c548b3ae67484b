/*
 * Serves the pages of an MVC sample browser. Each action finds a SamplesTreeViewModel, either by
 * id in the application-wide SamplesCollection or under the "sample" session key. It then fills
 * ViewBag from appSettings and renders the matching view, or the ErrorPage view when no sample is
 * found. GetDashboard stores its sample in the session, and Dashboard reads it from there, so
 * GetDashboard has to run first in a session. GetCode assembles the text for the code view from a
 * file under the Samples folder plus that sample folder's script and style files. GetFilterdData
 * returns a JSON tree of schema entries whose names contain the search text, pruned to the
 * matching branches up to three levels below a category.
 */
using Syncfusion.DashboardSDK.SampleBrowser.Models;
using Syncfusion.DashboardSDK.SamplesManager;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Mvc;
using System.Web.Script.Serialization;

namespace Syncfusion.DashboardSDK.SampleBrowser.Controllers
{
    /// <summary>
    /// SampleController class holds all the actions for controls
    /// </summary>
    public class SampleController : Controller
    {
        [SampleFilter]
        /// <summary>
        /// Dashboard of all the controls
        /// </summary>
        /// <returns>partial view</returns>
        public ActionResult Dashboard(string category, string subcategory, string secondsubcategory, string dashboard)
        {
            // The cast yields null when this session has not yet had a sample stored by
            // GetDashboard, which leads to the error view below.
            SamplesTreeViewModel sample = (SamplesTreeViewModel)Session["sample"];

            ViewBag.ServiceUrl = ConfigurationManager.AppSettings["ServiceUrl"];
            // Every backslash in the mapped folder path is doubled, so C:\site\Dashboards becomes
            // C:\\site\\Dashboards.
            ViewBag.RootPath = Server.MapPath("~/" + ConfigurationManager.AppSettings["DashboardPath"]).Replace("\\", "\\\\");
            ViewBag.DashboardServerUrl = ConfigurationManager.AppSettings["DashboardServerUrl"];
            ViewBag.UserName = ConfigurationManager.AppSettings["UserName"];
            ViewBag.Password = ConfigurationManager.AppSettings["Password"];

            if (sample != null)
            {
                ViewBag.Title = "Dashboard SDK Sample Browser" + " - " + sample.ParentName + " - " + sample.Name;

                return View(sample); 
            }
            else
            {
                // This calls ErrorPage directly instead of redirecting, so the browser's URL stays
                // on this action.
                return ErrorPage();
            }

        }

        /// <summary>
        /// View that holds the code snippet
        /// </summary>
        /// <param name="id">sample id</param>
        /// <returns>partial view</returns>
        public ActionResult CodeSnippet(int id)
        {
            // FirstOrDefault returns the first sample with this id when several share it, and null
            // when none does.
            SamplesTreeViewModel sample = MvcApplication.SamplesCollection.FirstOrDefault(i => i.Id == id);
            if (sample != null)
            {
                ViewBag.Title = "Dashboard SDK Sample Browser" + " - " + sample.ParentName + " - " + sample.Name + " - Code View";

                return View(sample); 
            }
            else
            {
                return ErrorPage();
            }
        }

        /// <summary>
        /// View that holds the information about a control
        /// </summary>
        /// <param name="id">sample id</param>
        /// <returns>partial view</returns>
        public ActionResult Information(int id)
        {
            SamplesTreeViewModel sample = MvcApplication.SamplesCollection.FirstOrDefault(i => i.Id == id);
            if (sample != null)
            {
                ViewBag.Title = "Dashboard SDK Sample Browser" + " - " + sample.ParentName + " - " + sample.Name + " - Information";

                return View(sample); 
            }
            else
            {
                return ErrorPage();
            }
        }

        public ActionResult GetDashboard(int? id)
        {
            SamplesTreeViewModel sample = null;

            // With no id, the sample already kept in the session is shown again.
            if(id == null)
            {
                sample = (SamplesTreeViewModel)Session["sample"];
            }
            else
            {
                sample = MvcApplication.SamplesCollection.FirstOrDefault(i => i.Id == id);
            }
            

            if (sample != null)
            {		
                // Session.Add replaces any earlier value under "sample", so this becomes the
                // sample that Dashboard will render.
                Session.Add("sample", sample);

                // The flag is compared as an exact, case-sensitive string, so only the value
                // "true" selects the Windows service path.
                if (System.Configuration.ConfigurationManager.AppSettings["UseWindowsService"] == "true")
                {
                    DashboardWindowsServiceInfo service = new DashboardWindowsServiceInfo();

                    // If the service reports an error message, or leaves it null, ServiceUrl stays
                    // unset and does not fall back to the appSettings value.
                    if (service.Errormessage == string.Empty)
                    {
                        ViewBag.ServiceUrl = service.ServiceUrl;
                    }
                }
                else
                {
                    ViewBag.ServiceUrl = ConfigurationManager.AppSettings["ServiceUrl"];
                }

                ViewBag.RootPath = Server.MapPath("~/" + ConfigurationManager.AppSettings["DashboardPath"]).Replace("\\", "\\\\");
                ViewBag.DashboardServerUrl = ConfigurationManager.AppSettings["DashboardServerUrl"];
                ViewBag.UserName = ConfigurationManager.AppSettings["UserName"];
                ViewBag.Password = ConfigurationManager.AppSettings["Password"];
                ViewBag.PageTitle = sample.Title;
                ViewBag.Description = sample.Description;

                return View(sample);
            }
            else
            {
                return ErrorPage();
            }

           
        }

        /// <summary>
        /// Error screen
        /// </summary>
        /// <returns></returns>
        public ActionResult ErrorPage()
        {
            // The view is named explicitly so that other actions returning ErrorPage() render this
            // view rather than one named after themselves.
            return View("ErrorPage");
        }

        /// <summary>
        /// Get the code view data for sample based on the users option
        /// </summary>
        /// <param name="path">file path, under the Samples folder</param>
        /// <param name="prop">sample code options</param>
        /// <returns>string code</returns>
        public string GetCode(string path, dynamic prop)
        {
            JavaScriptSerializer ser = new JavaScriptSerializer();
            // prop[0] holds a JSON string that carries the defaultCode, needJS and needCSS flags.
            CodeProperties codeOptions = ser.Deserialize<CodeProperties>(prop[0]);

            var serverMapPath = Server.MapPath("~/" + path);
            // Both paths are resolved to full paths before the prefix test, so a path whose ".."
            // segments lead outside the Samples folder gets a 404. The appended separator also
            // rejects the Samples folder itself and siblings such as SamplesOld.
            if (!Path.GetFullPath(serverMapPath).StartsWith(Path.GetFullPath(Server.MapPath("~/Samples")).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
            {
                throw new HttpException(404, "The code view shows the files of the Samples folder only.");
            }
            var extension = Path.GetExtension(serverMapPath);

            string code = "";
            string[] arr = path.Split('/');
            // Without defaultCode the code starts empty, so the script and style text below are
            // inserted into an empty string at position 0.
            if (codeOptions.defaultCode)
            {
                code = System.IO.File.ReadAllText(serverMapPath);           
            }

            var jspath = "properties.js";
            var csspath = "properties.css";
            var stringProps = "localization.js";
            
            // The first two path segments name the folder that holds the extra files:
            // Samples/Sales/index.html gives Samples/Sales/. A path with fewer than two segments
            // throws here.
            var setJSCSSPath = arr[0] + "/" + arr[1] + "/";
            string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            if (codeOptions.needJS)
            {
                var filePath = Server.MapPath("~/" + setJSCSSPath + jspath);
                int jsStartPos = code.IndexOf("Properties-Script");
                // The text goes in 76 characters past the start of the marker, so a marker at
                // index 120 gives 196. A missing marker (-1), or one at index 0, puts the text at
                // the start.
                jsStartPos = (jsStartPos > 0) ? jsStartPos + 76 : 0;
                // properties.js is read without an existence check, so it must be present whenever
                // needJS is set, while localization.js below is optional.
                code = code.Insert(jsStartPos, "\n" + System.IO.File.ReadAllText(filePath));

                var stringPropFilePath = Server.MapPath("~/" + setJSCSSPath + stringProps);

                if (System.IO.File.Exists(stringPropFilePath))
                {
                    // Inserting at the same position places the localization text ahead of the
                    // properties.js text already put there. A leading newline is added only past a
                    // marker.
                    code = code.Insert(jsStartPos, (jsStartPos > 0 ? "\n" : "") + System.IO.File.ReadAllText(stringPropFilePath));
                }
            }

            if (codeOptions.needCSS)
            {
                var filePath = Server.MapPath("~/" + setJSCSSPath + csspath);
                int cssStartPos = code.IndexOf("Properties-Style");
                // The same rule applies with a 19-character offset past the style marker: a marker
                // at 40 gives 59.
                cssStartPos = (cssStartPos > 0) ? cssStartPos + 19 : 0;
                code = code.Insert(cssStartPos, (cssStartPos > 0 ? "\n" : "") + System.IO.File.ReadAllText(filePath));
            }

            // Every occurrence of the {{:version}} token is replaced with the executing assembly's
            // four-part version, for example 1.0.0.0.
            return Regex.Replace(code, "{{:version}}", version);           
        }

        /// <summary>
        /// Return the filtered data for search
        /// </summary>
        /// <param name="filterText"></param>
        /// <returns></returns>
        public string GetFilterdData(string filterText)
        {
            //Get the filtered dashboards for the specified search query
            List<SamplesSchemaViewModel> SamplesCategory = new List<SamplesSchemaViewModel>();

            // Matching is case-insensitive through invariant lowercasing. Because of the else-if
            // chain, the shallowest level that has a match decides how each category is copied.
            foreach (var item in MvcApplication.SamplesSchemaCollection)
            {
                if (item.Name.ToLowerInvariant().Contains(filterText.ToLowerInvariant()))
                {
                    // A category whose own name matches is added as a clone without filtering its
                    // children.
                    SamplesCategory.Add(item.Clone());
                }
                else if (item.Samples != null && item.Samples.Any(i => i.Name.ToLowerInvariant().Contains(filterText.ToLowerInvariant())))
                {
                    SamplesSchemaViewModel samCategory = item.Clone();
                    // Only the direct children whose names match are kept.
                    samCategory.Samples = item.Samples.Where(i => i.Name.ToLowerInvariant().Contains(filterText.ToLowerInvariant())).ToList();
                    SamplesCategory.Add(samCategory);
                }
                else if (item.Samples != null && item.Samples.Any(i => i.Samples != null && i.Samples.Any(j => j.Name.ToLowerInvariant().Contains(filterText.ToLowerInvariant()))))
                {
                    // Take category A with children B (holding x and "Sales") and C (holding y),
                    // and the filter "sal". No name at the first two levels matches, so the result
                    // is A with only B, and B holds only Sales.
                    SamplesSchemaViewModel samCategory = item.Clone();
                    samCategory.Samples = new List<SamplesSchemaViewModel>();
                    foreach (var i in item.Samples)
                    {
                        SamplesSchemaViewModel samSubCategory = i.Clone();
                        if (i.Samples != null && i.Samples.Any(j => j.Name.ToLowerInvariant().Contains(filterText.ToLowerInvariant())))
                        {
                            samSubCategory.Samples = i.Samples.Where(j => j.Name.ToLowerInvariant().Contains(filterText.ToLowerInvariant())).ToList();
                            // A subcategory is added only when it has matching children; the
                            // others are dropped.
                            samCategory.Samples.Add(samSubCategory);
                        }                        
                    }
                    SamplesCategory.Add(samCategory);
                }
                else if (item.Samples != null && item.Samples.Any(i => i.Samples != null && i.Samples.Any(j => j.Samples != null && j.Samples.Any(k => k.Name.ToLowerInvariant().Contains(filterText.ToLowerInvariant())))))
                {
                    SamplesSchemaViewModel samCategory = item.Clone();
                    samCategory.Samples = new List<SamplesSchemaViewModel>();
                    foreach (var i in item.Samples)
                    {
                        SamplesSchemaViewModel samInnerSample = i.Clone();
                        // This is the same pruning one level deeper: a child is kept only if one
                        // of its children holds a matching third-level name.
                        if (i.Samples != null && i.Samples.Any(j => j.Samples != null && j.Samples.Any(k => k.Name.ToLowerInvariant().Contains(filterText.ToLowerInvariant()))))
                        {
                            samInnerSample.Samples = new List<SamplesSchemaViewModel>();
                            foreach (var j in i.Samples)
                            {
                                SamplesSchemaViewModel samSubCategory = j.Clone();
                                if (j.Samples != null && j.Samples.Any(k => k.Name.ToLowerInvariant().Contains(filterText.ToLowerInvariant())))
                                {
                                    samSubCategory.Samples = j.Samples.Where(k => k.Name.ToLowerInvariant().Contains(filterText.ToLowerInvariant())).ToList();
                                    samInnerSample.Samples.Add(samSubCategory);
                                }
                            }
                            // Each kept child carries only its pruned subcategories, so the whole
                            // path from the category down to each hit survives.
                            samCategory.Samples.Add(samInnerSample);
                        }                       
                    }
                    SamplesCategory.Add(samCategory);
                }
            }

            // The empty check comes after the loop, so an empty filterText, which every name
            // contains, still clones every category before "[]" is returned. A null filterText
            // reaches ToLowerInvariant in the loop first whenever the collection has entries.
            if (string.IsNullOrEmpty(filterText))
            {
                return Newtonsoft.Json.JsonConvert.SerializeObject(new List<string>());
            }
            else
            {
                return Newtonsoft.Json.JsonConvert.SerializeObject(SamplesCategory);
            }
        }
    }
}
