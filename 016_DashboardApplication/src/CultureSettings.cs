/*
 * Holds the single culture name that CultureSerializer encrypts and stores as XML.
 */
#region namespaces
using System.Xml.Serialization;
#endregion
#pragma warning disable 1591
namespace DashboardApplication
{
    public class CultureSettings
    {
        public string CultureName { get; set; }
    }
}
