/*
 * Localizes strings by reading "data" entries from a resx file under the application's
 * Localization folder. GetString stores the culture name and then builds one SR instance lazily
 * through GetLoader, so the first call decides which culture's file is loaded. For cultures other
 * than en-US, the en-US entries are also kept as a fallback list. Lookups match the "name"
 * attribute and return the "value" child, and any failure ends in an empty string.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Threading;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;

namespace DashboardApplication.Localization
{
    /// <summary>
    /// Helper class which will localize the control
    /// </summary>
    internal sealed class SR
    {
        /// <summary>
        /// Create a private constructor
        /// </summary>
        private SR()
        {
            //Changes culture info to en-US if localizaion file doesn't exist for current culture info
            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\Localization\\Resources." + SR.CurrentCulture + ".resx"))
                this.document = XDocument.Load(AppDomain.CurrentDomain.BaseDirectory + "\\Localization\\Resources." + SR.CurrentCulture + ".resx");
            else
            {
                // No file exists for the requested culture, so the en-US file is loaded instead.
                // That file has to exist here, or the load throws and no loader is created.
                this.document = XDocument.Load(AppDomain.CurrentDomain.BaseDirectory + "\\Localization\\Resources.en-US.resx");
                // This switches the thread's formatting culture, not its UI culture, to en-US.
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
                SR.CurrentCulture = "en-US";
            }
            // The entries are captured before SetDefaultCultureElements can replace this.document,
            // so the current-culture strings are not lost.
            var elements = this.document.Descendants("data").Select(x => x).ToList();

            if (!string.Equals(SR.CurrentCulture, "en-US"))
            {
                // The fallback list is built only for non-en-US cultures. For en-US,
                // defaultCultureElements stays null.
                SetDefaultCultureElements();
            }            
            elements = RemoveBase64Strings(elements);

            this.elements = elements;
        }

        void SetDefaultCultureElements()
        {
            // If the en-US file is missing, document still holds the current-culture file, so the
            // fallback list repeats the primary one.
            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\Localization\\Resources.en-US.resx"))
                this.document = XDocument.Load(AppDomain.CurrentDomain.BaseDirectory + "\\Localization\\Resources.en-US.resx");

            var elements = this.document.Descendants("data").Select(x => x).ToList();

            elements = RemoveBase64Strings(elements);

            this.defaultCultureElements = elements;
        }

        private static System.Collections.Generic.List<XElement> RemoveBase64Strings(List<XElement> elements)
        {
            var toRemove = new List<XElement>();
            foreach (var el in elements)
            {
                // ContainsAttribute runs first, so reading Attribute("mimetype").Value cannot hit
                // a missing attribute.
                if (el.ContainsAttribute("mimetype") && el.Attribute("mimetype").Value == "application/x-microsoft.net.object.binary.base64")
                {
                    toRemove.Add(el);
                }
            }
            // Entries are removed in a second pass because removing from a List while enumerating
            // it throws InvalidOperationException.
            foreach (var el in toRemove)
            {
                elements.Remove(el);
            }

            return elements;
        }

        /// <summary>
        /// This interface is used to get the localized strings
        /// </summary>
        /// <param name="name">Resource key</param>
        /// <param name="culture">Current culture</param>
        /// <returns>Return the string that are required to be localized</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static string GetString(string name, CultureInfo culture)
        {
            // The name is stored before GetLoader runs, because the constructor reads
            // CurrentCulture to pick the file.
            CurrentCulture = culture.Name;
            SR loader = GetLoader();
            if (loader == null)
            {
                return null;
            }
            string result = "";
            // Example: with culture "en-US", asking for the Lakhs or Crores key returns ""
            // immediately. Only "en-IN" looks these two keys up.
            if (culture.Name != "en-IN")
            {
                if (name == "UserControlsChangeMeasureFormatUserControlUnitValueLakhs" || name == "UserControlsChangeMeasureFormatUserControlUnitValueCrores")
                    return string.Empty;
            }
            try
            {
                // Single throws when a name has no match or appears twice. An entry without a name
                // attribute throws too. Every such case falls through to the catch.
                result = loader.elements.Where(e => e.Attribute("name").Value == name).Single().Element("value").Value;
                return result;
            }
            catch (System.Exception)
            {
                // When there is no fallback list (the en-US case), result stays "" and that empty
                // string is returned.
                if (loader.defaultCultureElements != null)
                {
                    try
                    {
                        result = loader.defaultCultureElements.Where(e => e.Attribute("name").Value == name).Single().Element("value").Value;
                    }
                    catch (System.Exception)
                    {
                        result = string.Empty;
                    }
                }
            }
            return result;
        }

        [SuppressMessage("Microsoft.Reliability", "CA2002:DoNotLockOnObjectsWithWeakIdentity")]
        private static SR GetLoader()
        {
            // The lock makes only one thread build the loader when first calls happen
            // concurrently.
            lock (typeof(SR))
            {
                if (SR.loader == null)
                {
                    SR.loader = new SR();
                }
                return SR.loader;
            }
        }

        private List<XElement> elements;

        private List<XElement> defaultCultureElements;

        private static SR loader;

        private static string CurrentCulture;

        private XDocument document;
    }

    /// <summary>
    /// Extension for XELement
    /// </summary>
    public static class XElementExtensions
    {
        /// <summary>
        /// Check whether attribute exists in XElement
        /// </summary>
        /// <param name="element">Xml Element</param>
        /// <param name="attributeName">Attribute Name</param>
        /// <returns>return true if attribute exists</returns>
        public static bool ContainsAttribute(this XElement element, string attributeName)
        {
            // Returns true when at least one attribute with this name is present.
            return element.Attributes(attributeName).Count() > 0;
        }
    }
}
