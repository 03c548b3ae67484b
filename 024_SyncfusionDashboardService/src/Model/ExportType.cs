namespace Syncfusion.DashboardService.Model
{
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Specifies the type of export.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1008:EnumsShouldHaveZeroValue", Justification = "Reviewed")]
    public enum ExportType
    {
        /// <summary>
        ///   Export as Excel.
        /// </summary>
        [Description("Excel")]
        Excel = 1,

        /// <summary>
        /// Export as Html.
        /// </summary>
        [Description("Html")]
        Html,

        /// <summary>
        /// Export as PDF.
        /// </summary>
        [Description("PDF")]
        Pdf,

        /// <summary>
        /// Export as Word.
        /// </summary>
        [Description("Word")]
        Word,

        /// <summary>
        /// Export as image
        /// </summary>
        [Description("Image")]
        Image
    }
}
