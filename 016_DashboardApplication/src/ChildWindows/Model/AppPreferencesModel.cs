#region Namespace Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;

using DashboardApplication.Localization;
using DashboardApplication.Helpers;
using System.ServiceModel;

using System.Globalization;
using System.IO;
using System.CodeDom.Compiler;
using System.Resources;
using System.Xml.Linq;
using DashboardApplication.DesignerLogManager;

#endregion

namespace DashboardApplication.ChildWindows.Model
{
	/// <summary>
	/// Represents the AppPreferencesModel and implements the INotifyPropertychanged
	/// </summary>
	public class AppPreferencesModel : DashboardApplication.ViewModel.ViewModelBase
	{
		#region Private Variables

		private bool isDeferUpdate;

		private bool isEnableTracing;

		private string selectedLanguage;

		private List<string> languages;

		#endregion

		#region Constructor

		public AppPreferencesModel()
		{
			// Preference values are read from the settings files once, at construction; later file
			// changes are not picked up by this instance.
			this.IsDeferUpdate = DeferUpdateHelper.GetDeferUpdateStateFromSettingsFile();
			this.IsEnableTracing = EventLogger.GetLoggingStateFromLogSettingsFile();
			// CultureList must be filled before Languages and SelectedLanguage, because both look
			// up display names through it.
			CultureList = GetCulturalList(new List<KeyValuePair<string, string>>());
			this.Languages = LocalizationFiles(new List<string>(), CultureList);
			// Single throws if the current culture name is missing from CultureList or appears
			// there more than once.
			this.SelectedLanguage = GetCulturalHeaderName(Thread.CurrentThread.CurrentCulture.Name);
		}

		#endregion
		#region Properties

		/// <summary>
		/// Gets or sets the get defer update state.
		/// </summary>
		/// <value>
		/// The get defer update state.
		/// </value>
		public bool IsDeferUpdate
		{
			get
			{
				return this.isDeferUpdate;
			}
			set
			{
				this.isDeferUpdate = value;
				OnPropertyChanged("IsDeferUpdate");
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is enable tracing.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is enable tracing; otherwise, <c>false</c>.
		/// </value>
		public bool IsEnableTracing
		{
			get
			{
				return this.isEnableTracing;
			}
			set
			{
				this.isEnableTracing = value;
				OnPropertyChanged("IsEnableTracing");
			}
		}
		/// <summary>
		/// Gets or sets the selected language.
		/// </summary>
		/// <value>
		/// The selected language.
		/// </value>
		public string SelectedLanguage
		{
			get
			{
				return this.selectedLanguage;
			}
			set
			{
				this.selectedLanguage = value;
				OnPropertyChanged("SelectedLanguage");
			}
		}

		/// <summary>
		/// Gets or sets the languages.
		/// </summary>
		/// <value>
		/// The languages.
		/// </value>
		public List<string> Languages
		{
			get
			{
				return this.languages;
			}
			set
			{
				this.languages = value;
				OnPropertyChanged("Languages");
			}
		}

		/// <summary>
		/// Gets the name of the culture header.
		/// </summary>
		/// <param name="culturalName">Name of the cultural.</param>
		/// <returns></returns>
		public static string GetCulturalHeaderName(string culturalName)
		{
			// Maps a culture name such as "fr-FR" to its native display name; Single throws when
			// there is no match or more than one.
			return CultureList.Where(i => i.Key == culturalName).Single().Value;
		} 

		/// <summary>
		/// Gets the cultural information.
		/// </summary>
		/// <param name="culturalHeaderName">Name of the cultural header.</param>
		/// <returns></returns>
		public static string GetCulturalInfo(string culturalHeaderName)
		{
			// Reverse lookup by native name; Single throws if two cultures share the same native
			// name or none matches.
			return CultureList.Where(i => i.Value == culturalHeaderName).Single().Key;
		}
		#endregion
		#region Private Methods
		#region Functions
		/// <summary>
		/// Name of the get supported cultures
		/// </summary>
		/// <value></value>
		public static List<KeyValuePair<string, string>> CultureList { get; set; }
		
		/// <summary>
		/// Method to get the localization files
		/// </summary>
		/// <param name="resourceFiles">List of resource Files</param>
		/// <param name="cultureList">List of cultures</param>
		/// <returns>List of files</returns>
		private static List<string> LocalizationFiles(List<string> resourceFiles, List<KeyValuePair<string, string>> cultureList)
		{
			// XML translations are written out as .resx first, so the scan below sees the freshly
			// generated files.
			ConvertXMLtoResxFiles();
		  
		   var files = (from string filename in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory + @"\Localization\", "*.resx") select Path.GetFileName(filename)).ToList();
			foreach (string file in files)
			{
				// Takes the culture from the second dot segment, e.g. "Strings.fr-FR.resx" gives
				// "fr-FR"; a file without that segment makes Substring throw, and an unknown
				// culture makes the lookup throw.
				string cultureName = GetCulturalHeaderName(Path.GetExtension(Path.GetFileNameWithoutExtension(file)).Substring(1)); ;
				// Duplicate cultures from several resx files are added only once.
				if (!resourceFiles.Contains(
					cultureName
					))
				{
					resourceFiles.Add(
						cultureName);
				}
			}
			return resourceFiles;
		}

		/// <summary>
		/// Method to convert the xml
		/// </summary>
		private static void ConvertXMLtoResxFiles()
		{
			var files = (from string filename in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory + @"\Localization\", "*.xml") select Path.GetFileName(filename)).ToList();
			foreach (string file in files)
			{
				// The first dot segment becomes the base name of the generated .resx, e.g.
				// "Strings" from "Strings.fr-FR.xml".
				string culture = Path.GetFileNameWithoutExtension(file).Split('.')[0];
				// Files for "en-US" are skipped and get no generated .resx.
				if (!string.Equals(Path.GetExtension(Path.GetFileNameWithoutExtension(file)).Substring(1), "en-US"))
				{
					string cultureName = Path.GetExtension(Path.GetFileNameWithoutExtension(file)).Substring(1);

					string filePath = AppDomain.CurrentDomain.BaseDirectory + @"\Localization\" + file;
					XDocument xDoc = XDocument.Load(filePath);
					System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
					xmlDoc.XmlResolver = null;
					xmlDoc.Load(filePath);
					xmlDoc.GetElementsByTagName("resources");
					var stringList = (from x in xDoc.Descendants("string")
									  select x).ToList();

					// Any existing .resx for the culture is replaced, so each run rewrites it
					// completely from the XML.
					if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"\Localization\" + culture + "." + cultureName + ".resx"))
						File.Create(AppDomain.CurrentDomain.BaseDirectory + @"\Localization\" + culture + "." + cultureName + ".resx").Close();
					else
					{
						File.Delete(AppDomain.CurrentDomain.BaseDirectory + @"\Localization\" + culture + "." + cultureName + ".resx");
						File.Create(AppDomain.CurrentDomain.BaseDirectory + @"\Localization\" + culture + "." + cultureName + ".resx").Close();
					}

					using (ResXResourceWriter resx = new ResXResourceWriter(AppDomain.CurrentDomain.BaseDirectory + @"\Localization\" + culture + "." + cultureName + ".resx"))
					{
						foreach (XElement item in stringList)
						{
							// The first attribute of each string element is used as the resource
							// key and the element text as the value; an element with no attributes
							// throws, and a repeated key makes the writer throw.
							resx.AddResource(item.FirstAttribute.Value, item.Value);
						}
						resx.Generate();
					}
				}
			}
		}
		/// <summary>
		/// Gets the cultural list from resource files
		/// </summary>
		/// <param name="cultureList">List of supported cultures</param>
		/// <returns></returns>
		private static List<KeyValuePair<string, string>> GetCulturalList(List<KeyValuePair<string, string>> cultureList)
		{
			// Every culture known to the framework is listed, keyed by culture name with the
			// native name as value.
			CultureInfo[] info = CultureInfo.GetCultures(CultureTypes.AllCultures);
			foreach (CultureInfo culture in info)
			{
				cultureList.Add(new KeyValuePair<string, string>(culture.Name, culture.NativeName));
			}
			return cultureList;
		}
		#endregion
	}
	#endregion
}
