using System;
using System.Linq;
using System.Reflection;

namespace DashboardApplication
{
    /// <summary>
    /// The branding of the designer: organization, product title, version, overview, copyright
    /// and links, read from the application assembly's attributes (company, product, version,
    /// description, copyright, and the "HelpDocumentLink" and "CompanyURL" metadata).
    /// </summary>
    public class ResourceHandler : IDisposable
    {
        public ResourceHandler()
        {
            // This is the assembly holding ResourceHandler, which need not be the entry assembly.
            var assembly = Assembly.GetExecutingAssembly();
            this.OrganizationName = Attribute<AssemblyCompanyAttribute>(assembly, i => i.Company);
            this.Title = Attribute<AssemblyProductAttribute>(assembly, i => i.Product);
            this.ProductOverview = Attribute<AssemblyDescriptionAttribute>(assembly, i => i.Description);
            this.CopyRightInformation = Attribute<AssemblyCopyrightAttribute>(assembly, i => i.Copyright);
            var informationalVersion = Attribute<AssemblyInformationalVersionAttribute>(assembly, i => i.InformationalVersion);
            // The informational version wins when present; otherwise the assembly name's version
            // is used, e.g. 1.2.0.0.
            this.Version = string.IsNullOrEmpty(informationalVersion) ? assembly.GetName().Version.ToString() : informationalVersion;
            this.HelpDocumentLink = Metadata(assembly, "HelpDocumentLink");
            this.CompanyURL = Metadata(assembly, "CompanyURL");
        }

        public string OrganizationName { get; private set; }

        public string Title { get; private set; }

        public string Version { get; private set; }

        public string ProductOverview { get; private set; }

        public string CopyRightInformation { get; private set; }

        public string HelpDocumentLink { get; private set; }

        public string CompanyURL { get; private set; }

        /// <summary>
        /// Nothing is held open; the values stay readable.
        /// </summary>
        public void Dispose()
        {
        }

        private static string Attribute<T>(Assembly assembly, Func<T, string> value) where T : Attribute
        {
            var attribute = assembly.GetCustomAttributes(typeof(T), false).OfType<T>().FirstOrDefault();
            // The first attribute of type T is read, with inherited attributes ignored; a missing
            // attribute and a null selected value both yield an empty string.
            return attribute != null ? value(attribute) ?? string.Empty : string.Empty;
        }

        private static string Metadata(Assembly assembly, string key)
        {
            // Of several metadata attributes, the first whose key matches exactly (case-sensitive)
            // is used; no match returns null rather than an empty string.
            var attribute = assembly.GetCustomAttributes(typeof(AssemblyMetadataAttribute), false).OfType<AssemblyMetadataAttribute>().FirstOrDefault(i => i.Key == key);
            return attribute != null ? attribute.Value : null;
        }
    }
}
