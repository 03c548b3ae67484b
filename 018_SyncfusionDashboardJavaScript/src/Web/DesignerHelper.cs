/*
 * Checks the web application's configuration at design time and writes two resource settings into
 * it when they are needed. GetResourceInfo asks the two predicate methods whether loading
 * resources from the assembly is on while the resource list is missing or blank. Only when both
 * hold does it rewrite the keys and save the file. GetDependentFiles separately lists the script
 * resources that a control depends on, and subclasses can override it.
 */
using System.Collections.Generic;

namespace Syncfusion.Dashboard.JavaScript.Web
{
	using Syncfusion.Dashboard.JavaScript.Base;

	using Syncfusion.Dashboard.JavaScript;
	using System;
	using System.ComponentModel.Design;
	using System.Web.UI;
	using System.Web.UI.Design;
	using System.Configuration;
	using System.Linq;

	/// <summary>
	/// This class provides HTML designs.
	/// </summary>
	public abstract class DesignerHelper : ControlDesigner
	{
		internal static void GetResourceInfo(object web)
		{
			// A direct cast is used, so an argument of another type throws here. A null argument
			// stays null and is caught by the check below.
			IWebApplication webApplication = (IWebApplication)web;
			if (webApplication != null)
			{
				var configuration = webApplication.OpenWebConfiguration(false);
				if (configuration != null)
				{
					// The keys are rewritten only when assembly loading counts as enabled and
					// EJResources is absent or empty. A configuration that already names its
					// resources is left untouched.
					if (IsResourceKeyRegistered(configuration) && !IsEJResourceKeyResgistered(configuration))
					{
						// Each key is removed before it is added so that it ends up holding
						// exactly one of these values.
						configuration.AppSettings.Settings.Remove("LoadEJResourcesFromAssembly");
						configuration.AppSettings.Settings.Remove("EJResources");
						configuration.AppSettings.Settings.Add("LoadEJResourcesFromAssembly", "true");
						configuration.AppSettings.Settings.Add("EJResources", "jsrender:true;jqueryeasing:true;globalize:true;themes:true;");
						configuration.Save(ConfigurationSaveMode.Minimal);
					}
				}
			}
		}

		internal static bool IsResourceKeyRegistered(Configuration configuration)
		{
			// A missing key counts as enabled. A present key is enabled only when its value
			// matches "true" in any letter case, so a value of "True" also counts.
			if (!configuration.AppSettings.Settings.AllKeys.Contains("LoadEJResourcesFromAssembly"))
			{
				return true;
			}
			else
				return configuration.AppSettings.Settings["LoadEJResourcesFromAssembly"].Value.ToLower() == "true";
		}

		internal static bool IsEJResourceKeyResgistered(Configuration configuration)
		{
			return configuration.AppSettings.Settings.AllKeys.Contains("EJResources") && configuration.AppSettings.Settings["EJResources"].Value != string.Empty;
		}

		/// <summary>
        /// This method returns the list of javascript dependent files of the respective control. For example, ejgauge module depends on jsrender module.
        /// </summary>
		public virtual List<string> GetDependentFiles()
		{
			// A new list is built on each call, so callers may change the result without affecting
			// later calls.
			return new List<string>() { "Syncfusion.EJ.Web.Resources.dependencies.js", "Syncfusion.EJ.Web.Resources.common.ej.core.min.js", "Syncfusion.EJ.Web.Resources.common.ej.data.min.js" };
		}
	}
}
