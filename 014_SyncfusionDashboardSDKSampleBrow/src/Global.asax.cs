using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Newtonsoft.Json;
using Syncfusion.DashboardSDK.SampleBrowser.Models;
using Syncfusion.DashboardSDK.SamplesManager;

namespace Syncfusion.DashboardSDK.SampleBrowser
{
    /// <summary>
    /// The site: loads the samples of App_Data/samples.json once and routes
    /// /{category}/{sample} to the sample's page.
    /// </summary>
    public class MvcApplication : HttpApplication
    {
        /// <summary>The tree of categories and samples.</summary>
        public static List<SamplesSchemaViewModel> SamplesSchemaCollection { get; set; } = new List<SamplesSchemaViewModel>();

        /// <summary>Every sample, with the name of its category.</summary>
        public static List<SamplesTreeViewModel> SamplesCollection { get; set; } = new List<SamplesTreeViewModel>();

        /// <summary>The code files of each sample, by sample id.</summary>
        public static Dictionary<int, List<string>> CodeSnippet { get; set; } = new Dictionary<int, List<string>>();

        /// <summary>The tabs of the code view loaded when opened: the category's script and style.</summary>
        public static List<string> OnDemandCodeSnippetTab { get; set; } = new List<string>();

        protected void Application_Start()
        {
            LoadSamples(File.ReadAllText(Server.MapPath("~/App_Data/samples.json")));
            RegisterRoutes(RouteTable.Routes);
        }

        /// <summary>
        /// Fills the collections from the samples tree; each sample gets the next id.
        /// </summary>
        public static void LoadSamples(string json)
        {
            SamplesSchemaCollection = JsonConvert.DeserializeObject<List<SamplesSchemaViewModel>>(json);
            SamplesCollection = new List<SamplesTreeViewModel>();
            CodeSnippet = new Dictionary<int, List<string>>();
            OnDemandCodeSnippetTab = new List<string> { "properties.js", "properties.css" };
            foreach (SamplesSchemaViewModel category in SamplesSchemaCollection)
                AddSamples(category);
        }

        private static void AddSamples(SamplesSchemaViewModel parent)
        {
            foreach (SamplesSchemaViewModel node in parent.Samples ?? new List<SamplesSchemaViewModel>())
            {
                if (node.Samples != null && node.Samples.Count > 0)
                {
                    AddSamples(node);
                    continue;
                }
                node.Id = SamplesCollection.Count + 1;
                SamplesCollection.Add(new SamplesTreeViewModel
                {
                    Id = node.Id, Name = node.Name, ParentName = parent.Name, Title = node.Title ?? node.Name,
                    Description = node.Description, Dashboard = node.Dashboard, Code = node.Code ?? new List<string>()
                });
                CodeSnippet[node.Id] = node.Code ?? new List<string>();
            }
        }

        public static void RegisterRoutes(RouteCollection routes)
        {
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            routes.MapRoute("Sample", "Sample/{action}/{id}", new { controller = "Sample", action = "ErrorPage", id = UrlParameter.Optional });
            SamplesTreeViewModel first = SamplesCollection.FirstOrDefault();
            routes.MapRoute("Dashboard", "{category}/{subcategory}/{secondsubcategory}/{dashboard}", new
            {
                controller = "Sample", action = "Dashboard",
                category = first == null ? null : first.ParentName, subcategory = first == null ? null : first.Name,
                secondsubcategory = UrlParameter.Optional, dashboard = UrlParameter.Optional
            });
        }
    }
}
