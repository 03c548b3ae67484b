namespace Syncfusion.Dashboard.Base.Data
{
    /// <summary>
    /// The content a web data source was read from: the CSV text or the JSON text the address
    /// returned, and which of the two it is.
    /// </summary>
    public class WebResourceInformation
    {
        public string CsvString { get; set; }

        public string JsonData { get; set; }

        public bool IsCsvContent { get; set; }
    }
}
