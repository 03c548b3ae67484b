// Stand-in for Microsoft.Web.Administration: IIS's sites as the sample browser starter (009)
// reads and changes them. There is no IIS here, so a ServerManager starts with no sites and
// CommitChanges writes nowhere.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace Microsoft.Web.Administration
{
    public enum ObjectState
    {
        Starting,
        Started,
        Stopping,
        Stopped,
        Unknown,
    }

    public class ServerManager
    {
        public SiteCollection Sites { get; } = new SiteCollection();

        public void CommitChanges()
        {
        }
    }

    public class SiteCollection : List<Site>
    {
        public Site this[string name] => this.FirstOrDefault(site => site.Name == name);

        public Site Add(string name, string bindingProtocol, string bindingInformation, string physicalPath)
        {
            var site = new Site { Name = name, PhysicalPath = physicalPath };
            site.Bindings.Add(new Binding { Protocol = bindingProtocol, BindingInformation = bindingInformation });
            Add(site);
            return site;
        }
    }

    public class Site
    {
        public string Name { get; set; }

        public string PhysicalPath { get; set; }

        /// <summary>
        /// Always Stopped here, unlike IIS, where State reports the site's current state.
        /// </summary>
        public ObjectState State { get; } = ObjectState.Stopped;

        public bool ServerAutoStart { get; set; } = true;

        public List<Binding> Bindings { get; } = new List<Binding>();

        public ApplicationDefaults ApplicationDefaults { get; } = new ApplicationDefaults();
    }

    public class ApplicationDefaults
    {
        public string ApplicationPoolName { get; set; }
    }

    public class Binding
    {
        public string Protocol { get; set; }

        /// <summary>
        /// "address:port:host", e.g. "*:8080:".
        /// </summary>
        public string BindingInformation { get; set; }

        public IPEndPoint EndPoint
        {
            get
            {
                string[] parts = BindingInformation.Split(':');
                return new IPEndPoint(parts[0] == "*" ? IPAddress.Any : IPAddress.Parse(parts[0]), int.Parse(parts[1]));
            }
        }
    }
}
