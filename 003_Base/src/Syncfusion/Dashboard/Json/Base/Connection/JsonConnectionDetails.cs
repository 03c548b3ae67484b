namespace Syncfusion.Dashboard.Json.Base.Connection
{
    /// <summary>
    /// Where JSON data is read from: a file, or text that a web data source returned from a URL.
    /// </summary>
    public class JsonConnectionDetails
    {
        public bool IsJsonFile { get; set; }

        /// <summary>Gets or sets the file's path, or the URL the text came from.</summary>
        public string Path { get; set; }

        public string JsonString { get; set; }
    }
}
