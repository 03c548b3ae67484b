#region
using System.Linq;
using System.Xml.Linq;
#endregion

namespace DashboardApplication
{
    /// <summary>
    ///  Set of XElement extensions.
    /// </summary>
    public static class XElementExtensions
    {
        /// <summary>
        /// Determines whether the element contains attribute with the specified name.
        /// </summary>
        /// <param name="element">You must pass the XElement.</param>
        /// <param name="attributeName">You must pass attribute name.</param>
        /// <returns>
        /// return bool.
        /// </returns>
        public static bool ContainsAttribute(this XElement element, string attributeName)
        {
            // True when at least one attribute has the given name, otherwise false. A null element
            // throws, because Attributes is an instance call.
            return element.Attributes(attributeName).Count() > 0;
        }
    }
}
