namespace Syncfusion.Dashboard.Serialization.Serialization.Dashboard
{
    /// <summary>
    /// The settings of a dashboard as a whole: which exports it offers, whether the global filter
    /// applies to it and where its resources are kept.
    /// </summary>
    public class DashboardSettingProperties
    {
        public ExportFormats ExportFormats { get; set; } = new ExportFormats();

        public bool IgnoreGlobalFilter { get; set; }

        public string ResourceDataLocation { get; set; }
    }

    /// <summary>The exports a dashboard offers its viewers.</summary>
    public class ExportFormats
    {
        public bool ExcelExport { get; set; }

        public bool ImageExport { get; set; }

        public bool PdfExport { get; set; }
    }
}
