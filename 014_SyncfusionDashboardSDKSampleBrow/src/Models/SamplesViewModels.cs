using System.Collections.Generic;

namespace Syncfusion.DashboardSDK.SamplesManager
{
    /// <summary>
    /// A node of the samples tree as App_Data/samples.json lists it: a category with its samples,
    /// or a sample with its dashboard and code files.
    /// </summary>
    public class SamplesSchemaViewModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        /// <summary>The dashboard file, under the site's DashboardPath.</summary>
        public string Dashboard { get; set; }
        /// <summary>The code files shown in the code view, relative to the site's root.</summary>
        public List<string> Code { get; set; }
        public List<SamplesSchemaViewModel> Samples { get; set; }

        /// <summary>
        /// A copy of this node that shares its lists, so a search can give it other samples.
        /// </summary>
        public SamplesSchemaViewModel Clone()
        {
            return (SamplesSchemaViewModel)MemberwiseClone();
        }
    }
}

namespace Syncfusion.DashboardSDK.SampleBrowser.Models
{
    /// <summary>
    /// A sample as the pages show it: its place in the tree and what it opens.
    /// </summary>
    public class SamplesTreeViewModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string ParentName { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Dashboard { get; set; }
        public List<string> Code { get; set; }
    }

    /// <summary>
    /// What the code view asks for: the file itself, and its category's script and style.
    /// </summary>
    public class CodeProperties
    {
        public bool defaultCode { get; set; }
        public bool needJS { get; set; }
        public bool needCSS { get; set; }
    }
}
