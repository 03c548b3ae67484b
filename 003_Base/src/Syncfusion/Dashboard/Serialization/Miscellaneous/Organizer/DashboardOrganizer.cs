using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Serialization;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.Dashboard;

namespace Syncfusion.Dashboard.Serialization.Miscellaneous.Organizer
{
    /// <summary>
    /// Everything a dashboard package (.sydx) holds.
    /// </summary>
    public class DashboardSerializableParameters
    {
        public DashboardSerializableParameters()
        {
            this.DataSources = new DataSourceCollection();
            this.DashboardLayouts = new List<DashboardLayout>();
            this.DashboardSettings = new DashboardSettings();
            this.Settings = new SettingsWithTitle();
            this.DashboardParameters = new DashboardParameterSettings();
        }

        public DataSourceCollection DataSources { get; set; }

        /// <summary>Gets the kinds of custom widget the package's widgets are, by their id (each written once).</summary>
        [XmlIgnore]
        public Dictionary<Guid, CustomWidgetProperties> CustomWidgets { get; } = new Dictionary<Guid, CustomWidgetProperties>();

        /// <summary>Gets or sets the dashboards of the package, each naming its widgets.</summary>
        public List<DashboardLayout> DashboardLayouts { get; set; }

        /// <summary>Gets or sets the widgets of every dashboard, with their reports and filter panels.</summary>
        public DashboardSettings DashboardSettings { get; set; }

        public SettingsWithTitle Settings { get; set; }

        public DashboardParameterSettings DashboardParameters { get; set; }

        /// <summary>Gets or sets the folder of the files the data sources and widgets use (its Data, Image, Shapes), the package's Resources folder.</summary>
        public string ResourceDataLocation { get; set; }

        public List<Report> Reports
        {
            get { return this.DashboardSettings.Reports; }
        }

        public RelationalReportCollection RelationalReports
        {
            get { return this.DashboardSettings.RelationalReports; }
        }

        public List<FilterLayoutSerializer> FilterLayouts
        {
            get { return this.DashboardSettings.FilterLayouts; }
        }
    }

    /// <summary>
    /// Writes a dashboard package and reads it back. A package is a zip holding Settings.xml (the
    /// package settings), Dashboard.xml (the dashboards' shared settings: actions, user filters),
    /// DashboardParameter.xml, one file per data source under DataSources\ (&lt;n&gt;_DataSource_&lt;Id&gt;.xml), one per dashboard
    /// under Dashboards\ (Dashboard_&lt;DashboardId&gt;.xml, as the designer looks them up by dashboard
    /// name), one report per widget under Widgets\ (&lt;UniqueReportName&gt;.xml) and one per filter
    /// panel under Filters\ (&lt;FilterName&gt;_&lt;FilterId&gt;.xml; the global one GlobalFilterPanel.xml), the Resources\ folder (Data\, Image\,
    /// Shapes\: the files the data sources and widgets name relative to it) and the Custom Widgets\
    /// folder of the custom widgets' files.
    /// Packages of the earlier layouts (every data source in DataSources.xml, reports and filter
    /// panels in Dashboard.xml) are read too.
    /// </summary>
    public class DashboardOrganizer
    {
        public const string SettingsFile = "Settings.xml";

        public const string DashboardFile = "Dashboard.xml";

        public const string DataSourceFile = "DataSources.xml";

        public const string DashboardParameterFile = "DashboardParameter.xml";

        public const string DataSourceFolder = "DataSources";

        public const string DashboardFolder = "Dashboards";

        /// <summary>The folder of the widgets' reports, one file "UniqueReportName.xml" each.</summary>
        public const string WidgetFolder = "Widgets";

        /// <summary>The folder of the filter panels, one file "FilterName_FilterId.xml" each.</summary>
        public const string FilterFolder = "Filters";

        /// <summary>The folder of the files the package's data sources and widgets use (Data, Image, Shapes).</summary>
        public const string ResourceFolder = "Resources";

        /// <summary>The folder of the custom widgets' files, one folder "WidgetName_Guid" each.</summary>
        public const string CustomWidgetFolder = "Custom Widgets";

        private readonly string path;

        private readonly string extractPath;

        /// <param name="parameters">The package's contents (written, or filled when read).</param>
        /// <param name="path">The package file, or a folder holding its extracted files.</param>
        public DashboardOrganizer(DashboardSerializableParameters parameters, string path)
            : this(parameters, path, null)
        {
        }

        /// <param name="parameters">The package's contents (written, or filled when read).</param>
        /// <param name="path">The package file.</param>
        /// <param name="extractPath">The folder the package is extracted to when read.</param>
        public DashboardOrganizer(DashboardSerializableParameters parameters, string path, string extractPath)
        {
            this.DashboardSerializableParameter = parameters ?? new DashboardSerializableParameters();
            this.path = path;
            this.extractPath = extractPath;
        }

        public DashboardSerializableParameters DashboardSerializableParameter { get; set; }

        /// <summary>Writes the package file.</summary>
        public void SerializeDashboardPackageObject()
        {
            this.WritePackage("sydx-", this.SerializeDashboardObjectWithoutPackage);
        }

        /// <summary>Writes the package's files into a folder, without zipping them.</summary>
        public void SerializeDashboardObjectWithoutPackage(string folder)
        {
            var parameters = this.DashboardSerializableParameter;
            Directory.CreateDirectory(Path.Combine(folder, DataSourceFolder));
            Directory.CreateDirectory(Path.Combine(folder, DashboardFolder));
            Write(Path.Combine(folder, SettingsFile), parameters.Settings);
            var settings = parameters.DashboardSettings;
            var reports = settings.Reports;
            var filterLayouts = settings.FilterLayouts;
            try
            {
                // The reports and filter panels have their own files, where the designer looks them up.
                settings.Reports = new List<Report>();
                settings.FilterLayouts = new List<FilterLayoutSerializer>();
                Write(Path.Combine(folder, DashboardFile), settings);
            }
            finally
            {
                settings.Reports = reports;
                settings.FilterLayouts = filterLayouts;
            }

            Directory.CreateDirectory(Path.Combine(folder, WidgetFolder));
            for (int i = 0; i < reports.Count; i++)
            {
                var item = reports[i].DashboardItem;
                Write(Path.Combine(folder, WidgetFolder, FileName(item?.UniqueReportName ?? item?.ReportName ?? item?.Name ?? "Widget" + i) + ".xml"), reports[i]);
            }

            if (filterLayouts.Count > 0)
            {
                Directory.CreateDirectory(Path.Combine(folder, FilterFolder));
            }

            foreach (var filterLayout in filterLayouts)
            {
                // The global filter panel (all its items in it) is the designer's GlobalFilterPanel.xml.
                bool global = filterLayout.FilterItems != null && filterLayout.FilterItems.Count > 0 && filterLayout.FilterItems.All(i => i.IsInGlobalFilterPanel);
                Write(Path.Combine(folder, FilterFolder, FileName(global ? "GlobalFilterPanel" : filterLayout.FilterName + "_" + filterLayout.FilterId) + ".xml"), filterLayout);
            }

            Write(Path.Combine(folder, DashboardParameterFile), parameters.DashboardParameters);
            WriteDataSources(folder, parameters.DataSources);

            for (int i = 0; i < parameters.DashboardLayouts.Count; i++)
            {
                // The designer finds a dashboard's file by its name, "Dashboard_" and its id.
                var layout = parameters.DashboardLayouts[i];
                var name = string.IsNullOrEmpty(layout.DashboardId) ? i.ToString("D3", System.Globalization.CultureInfo.InvariantCulture) + "_" + layout.Title : "Dashboard_" + layout.DashboardId;
                Write(Path.Combine(folder, DashboardFolder, FileName(name) + ".xml"), layout);
            }

            var resources = Path.Combine(folder, ResourceFolder);
            if (!string.IsNullOrEmpty(parameters.ResourceDataLocation) && Directory.Exists(parameters.ResourceDataLocation)
                && Path.GetFullPath(parameters.ResourceDataLocation).TrimEnd(Path.DirectorySeparatorChar) != Path.GetFullPath(resources).TrimEnd(Path.DirectorySeparatorChar))
            {
                CopyFolder(parameters.ResourceDataLocation, resources);
            }

            // The files of each kind of custom widget the package uses travel with it, from the
            // program's folder of custom widgets.
            foreach (var widget in parameters.CustomWidgets.Values)
            {
                var name = widget.WidgetName + "_" + widget.Guid;
                CopyFolder(Path.Combine(widget.ProgramDataCustomWidgets ?? string.Empty, CustomWidgetFolder, name), Path.Combine(folder, CustomWidgetFolder, name));
            }
        }

        /// <summary>
        /// Reads the package: the file is extracted first (to the extract folder, or a new
        /// temporary one); a folder is read as it is.
        /// </summary>
        public DashboardSerializableParameters DeserializeDashboardPackageObjects()
        {
            var folder = this.Extract();
            var parameters = this.DashboardSerializableParameter;
            parameters.ResourceDataLocation = Path.Combine(folder, ResourceFolder);
            parameters.Settings = Read<SettingsWithTitle>(Path.Combine(folder, SettingsFile)) ?? parameters.Settings;
            parameters.DashboardSettings = Read<DashboardSettings>(Path.Combine(folder, DashboardFile)) ?? parameters.DashboardSettings;
            parameters.DashboardParameters = Read<DashboardParameterSettings>(Path.Combine(folder, DashboardParameterFile)) ?? parameters.DashboardParameters;
            parameters.DataSources = ReadDataSources(folder);
            parameters.Reports.AddRange(ReadFolder<Report>(Path.Combine(folder, WidgetFolder)));
            parameters.FilterLayouts.AddRange(ReadFolder<FilterLayoutSerializer>(Path.Combine(folder, FilterFolder)));
            // The dashboards keep the order of the package's settings, which the designer opens them in.
            var ids = parameters.Settings.SettingCollection.Select(s => s.Id.ToString().Replace("-", "_")).ToList();
            parameters.DashboardLayouts = ReadFolder<DashboardLayout>(Path.Combine(folder, DashboardFolder))
                .OrderBy(l => ids.IndexOf(l.DashboardId) < 0 ? int.MaxValue : ids.IndexOf(l.DashboardId)).ToList();
            foreach (var widgetFolder in Directory.Exists(Path.Combine(folder, CustomWidgetFolder)) ? Directory.GetDirectories(Path.Combine(folder, CustomWidgetFolder)) : new string[0])
            {
                // "WidgetName_Guid": kept, so that the package written again carries its custom widgets' files.
                var name = Path.GetFileName(widgetFolder);
                Guid guid;
                if (name.LastIndexOf('_') > 0 && Guid.TryParse(name.Substring(name.LastIndexOf('_') + 1), out guid) && !parameters.CustomWidgets.ContainsKey(guid))
                {
                    parameters.CustomWidgets.Add(guid, new CustomWidgetProperties { Guid = guid, WidgetName = name.Substring(0, name.LastIndexOf('_')), ProgramDataCustomWidgets = folder });
                }
            }
            ReadDesignerLayout(parameters);
            // The widgets' reports keep the order their dashboards name them in.
            var names = parameters.DashboardLayouts.SelectMany(l => l.Widgets).ToList();
            var reports = parameters.Reports.OrderBy(r => names.IndexOf(r.DashboardItem?.ReportName) < 0 ? int.MaxValue : names.IndexOf(r.DashboardItem.ReportName)).ToList();
            parameters.Reports.Clear();
            parameters.Reports.AddRange(reports);
            if (parameters.DashboardLayouts.Count == 0 && parameters.Reports.Count > 0)
            {
                // A package of the earlier layout is one dashboard of all its widgets.
                var layout = new DashboardLayout { Title = parameters.Settings.SettingCollection.Select(s => s.DashboardName).FirstOrDefault() };
                layout.Widgets.AddRange(parameters.Reports.Where(r => r.DashboardItem != null).Select(r => r.DashboardItem.ReportName));
                parameters.DashboardLayouts.Add(layout);
            }

            return parameters;
        }

        /// <summary>
        /// Writes a widget package (.sydw): the widget's report, its data sources and the files it
        /// uses, in the folders of a dashboard package but with no file beside them (no Settings.xml),
        /// which is how the designer's widget import and open tell it from a dashboard package.
        /// </summary>
        public void SerializeAllWidgetObjects()
        {
            this.WritePackage("sydw-", folder => { this.SerializeDashboardObjectWithoutPackage(folder); Array.ForEach(Directory.GetFiles(folder), File.Delete); });
        }

        /// <summary>Reads a widget package (.sydw) written by <see cref="SerializeAllWidgetObjects"/>.</summary>
        public DashboardSerializableParameters DeserializeDashboardWidgetObjects()
        {
            return this.DeserializeDashboardPackageObjects();
        }

        /// <summary>Writes a data source package (.syds): the data sources alone.</summary>
        public void SerializeAllDataSourceObjects()
        {
            this.WritePackage("syds-", folder =>
            {
                Directory.CreateDirectory(Path.Combine(folder, DataSourceFolder));
                WriteDataSources(folder, this.DashboardSerializableParameter.DataSources);
            });
        }

        /// <summary>
        /// Lets <paramref name="writeFiles"/> write the package's files into a new temporary folder,
        /// zips that folder into the package file (replacing it) and removes the folder.
        /// </summary>
        private void WritePackage(string folderPrefix, Action<string> writeFiles)
        {
            var folder = Path.Combine(Path.GetTempPath(), folderPrefix + Guid.NewGuid().ToString("N"));
            try
            {
                writeFiles(folder);
                if (File.Exists(this.path))
                {
                    File.Delete(this.path);
                }

                ZipFile.CreateFromDirectory(folder, this.path);
            }
            finally
            {
                if (Directory.Exists(folder))
                {
                    Directory.Delete(folder, true);
                }
            }
        }

        /// <summary>
        /// Reads the package keeping, of its dashboards, only the one named
        /// <paramref name="dashboardName"/> (its settings and its layout).
        /// </summary>
        public DashboardSerializableParameters DeserializeDesiredDashboardPackageObjects(string dashboardName)
        {
            var parameters = this.DeserializeDashboardPackageObjects();
            var settings = new SettingsCollection();
            settings.AddRange(parameters.Settings.SettingCollection.Where(s => s.DashboardName == dashboardName));
            var ids = settings.Select(s => s.Id.ToString().Replace("-", "_")).ToList();
            parameters.Settings.SettingCollection = settings;
            parameters.DashboardLayouts = parameters.DashboardLayouts.Where(l => l.Title == dashboardName || ids.Contains(l.DashboardId)).ToList();
            return parameters;
        }

        /// <summary>
        /// Reads only the data sources of the package (extracted as for
        /// <see cref="DeserializeDashboardPackageObjects"/>), in the order the package holds them.
        /// </summary>
        public DashboardSerializableParameters DeserializeAllDataSourceObjects()
        {
            var folder = this.Extract();
            this.DashboardSerializableParameter.ResourceDataLocation = Path.Combine(folder, ResourceFolder);
            this.DashboardSerializableParameter.DataSources = ReadDataSources(folder);
            return this.DashboardSerializableParameter;
        }

        /// <summary>
        /// Brings what the designer stores its own way into the form the engines read: each
        /// dashboard's widget names taken from its layout, each data source's schema from its tree,
        /// and each report stored with its name and its columns in their package form added to the
        /// relational reports.
        /// </summary>
        private static void ReadDesignerLayout(DashboardSerializableParameters parameters)
        {
            foreach (var layout in parameters.DashboardLayouts.Where(l => l.Widgets.Count == 0 && l.Layout != null))
            {
                layout.Widgets.AddRange(layout.Layout.Select(i => i.ReportName).Where(name => !string.IsNullOrEmpty(name)));
            }

            foreach (var dataSource in parameters.DataSources.Where(d => d.ConnectionProperties != null && d.ConnectionProperties.SchemaDetails.Count == 0 && d.TreeViewSchemaInfo != null))
            {
                dataSource.ConnectionProperties.SchemaDetails.AddRange(dataSource.TreeViewSchemaInfo.Select(table => new Base.Data.SchemaInfo
                {
                    ColumnName = table.Header,
                    Caption = table.Caption,
                    UniqueColumnName = table.UniqueColumnName,
                    Key = table.TableKey,
                    TreeNodeType = table.NodeType,
                    DataSourceName = dataSource.Name,
                    SchemaInfoCollection = table.Fields.Select(field => field.ToSchemaInfo(dataSource.Name)).Select(column => { column.TableName = column.TableName ?? table.Header; return column; }).ToList()
                }));
            }

            var stored = parameters.Reports.Where(r => r.DashboardItem != null && r.RelationalReport != null)
                .Select(r => new { r.RelationalReport, Name = r.RelationalReport.ReportName, DataSource = r.DashboardItem.DataSource })
                .Concat(parameters.FilterLayouts.Where(l => l.FilterItems != null).SelectMany(l => l.FilterItems).Where(i => i.RelationalReport != null)
                .Select(i => new { i.RelationalReport, Name = i.RelationalReport.ReportName, DataSource = i.DatasourceName ?? i.DataSource }));
            foreach (var item in stored.Where(i => !string.IsNullOrEmpty(i.Name)).ToList())
            {
                if (parameters.RelationalReports.FindReportByName(item.Name) == null)
                {
                    parameters.RelationalReports.Add(item.RelationalReport.ToRelationalReport(item.DataSource));
                }
            }
        }

        private static void WriteDataSources(string folder, DataSourceCollection dataSources)
        {
            for (int i = 0; i < dataSources.Count; i++)
            {
                // The number keeps the data sources in their order when they are read back; the
                // designer finds a widget's data source by "DataSource_<Id>" (UniqueDataSourceName).
                Write(Path.Combine(folder, DataSourceFolder, i.ToString("D3", System.Globalization.CultureInfo.InvariantCulture) + "_DataSource_" + dataSources[i].Id + ".xml"), dataSources[i]);
            }
        }

        private static DataSourceCollection ReadDataSources(string folder)
        {
            var dataSources = new DataSourceCollection();
            dataSources.AddRange(Read<List<DataSource>>(Path.Combine(folder, DataSourceFile)) ?? new List<DataSource>());
            var dataSourceFolder = Path.Combine(folder, DataSourceFolder);
            dataSources.AddRange(ReadFolder<DataSource>(dataSourceFolder));
            return dataSources;
        }

        /// <summary>Reads every file of a package folder, in the order of their names (none when the folder is absent).</summary>
        private static List<T> ReadFolder<T>(string folder)
            where T : class
        {
            return Directory.Exists(folder)
                ? Directory.GetFiles(folder, "*.xml").OrderBy(f => f, StringComparer.Ordinal).Select(Read<T>).ToList()
                : new List<T>();
        }

        /// <summary>Extracts a package file (to the extract folder, or a new temporary one) and returns the folder; a folder is returned as it is.</summary>
        private string Extract()
        {
            var folder = this.path;
            if (File.Exists(this.path))
            {
                folder = this.extractPath ?? Path.Combine(Path.GetTempPath(), "sydx-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(folder);
                using (var archive = ZipFile.OpenRead(this.path))
                {
                    foreach (var entry in archive.Entries)
                    {
                        var target = Path.GetFullPath(Path.Combine(folder, entry.FullName.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar)));
                        if (!target.StartsWith(Path.GetFullPath(folder), StringComparison.Ordinal))
                        {
                            throw new InvalidDataException("The package entry " + entry.FullName + " lies outside the package.");
                        }

                        // A folder entry (such as the designer's empty Resources/Data/) is made as a folder.
                        Directory.CreateDirectory(entry.Name.Length > 0 ? Path.GetDirectoryName(target) : target);
                        if (entry.Name.Length > 0)
                        {
                            entry.ExtractToFile(target, true);
                        }
                    }
                }
            }

            if (!Directory.Exists(folder))
            {
                throw new FileNotFoundException("The dashboard package was not found.", this.path);
            }

            return folder;
        }

        private static string FileName(string name)
        {
            var text = string.IsNullOrEmpty(name) ? "Untitled" : name;
            return new string(text.Select(c => Path.GetInvalidFileNameChars().Contains(c) ? '_' : c).ToArray());
        }

        private static void Write<T>(string file, T value)
        {
            if (value == null)
            {
                return;
            }

            using (var stream = File.Create(file))
            {
                new XmlSerializer(typeof(T)).Serialize(stream, value);
            }
        }

        private static T Read<T>(string file)
            where T : class
        {
            if (!File.Exists(file))
            {
                return null;
            }

            using (var stream = File.OpenRead(file))
            {
                return new XmlSerializer(typeof(T)).Deserialize(stream) as T;
            }
        }

        private static void CopyFolder(string source, string target)
        {
            if (!Directory.Exists(source))
            {
                return;
            }

            Directory.CreateDirectory(target);
            foreach (var file in Directory.GetFiles(source))
            {
                File.Copy(file, Path.Combine(target, Path.GetFileName(file)), true);
            }

            foreach (var sub in Directory.GetDirectories(source))
            {
                CopyFolder(sub, Path.Combine(target, Path.GetFileName(sub)));
            }
        }
    }
}
