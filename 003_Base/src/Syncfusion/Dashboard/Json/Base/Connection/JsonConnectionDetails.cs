namespace Syncfusion.Dashboard.Json.Base.Connection
{
    /// <summary>
    /// Where JSON data is read from: a file, or text that a web data source returned from a URL.
    /// </summary>
    public class JsonConnectionDetails
    {
        public JsonConnectionType SourceConnectionType { get; set; }

        /// <summary>Gets or sets the file a local JSON source reads.</summary>
        public JsonFileConnectionDetails SourceFileConnectionInfo { get; set; }

        /// <summary>Gets or sets the URL of a web source and the text it returned.</summary>
        public JsonWebConnectionDetails SourceWebConnectionInfo { get; set; }

        public bool IsJsonFile
        {
            get { return this.SourceConnectionType == JsonConnectionType.LocalFile; }
            set { this.SourceConnectionType = value ? JsonConnectionType.LocalFile : JsonConnectionType.WebFile; }
        }

        /// <summary>Gets or sets the file's path, or the URL the text came from.</summary>
        public string Path
        {
            get { return this.IsJsonFile ? this.SourceFileConnectionInfo?.Path : this.SourceWebConnectionInfo?.Url; }
            set
            {
                if (this.IsJsonFile)
                {
                    (this.SourceFileConnectionInfo = this.SourceFileConnectionInfo ?? new JsonFileConnectionDetails()).Path = value;
                }
                else
                {
                    (this.SourceWebConnectionInfo = this.SourceWebConnectionInfo ?? new JsonWebConnectionDetails()).Url = value;
                }
            }
        }

        public string JsonString
        {
            get { return this.SourceWebConnectionInfo?.JsonString; }
            set { (this.SourceWebConnectionInfo = this.SourceWebConnectionInfo ?? new JsonWebConnectionDetails()).JsonString = value; }
        }
    }

    /// <summary>A JSON file on this machine.</summary>
    public class JsonFileConnectionDetails
    {
        public string Path { get; set; }
    }

    /// <summary>JSON fetched from a URL: the URL and the text it returned.</summary>
    public class JsonWebConnectionDetails
    {
        public string Url { get; set; }

        public string JsonString { get; set; }
    }

    /// <summary>Where a JSON source's text comes from.</summary>
    public enum JsonConnectionType
    {
        LocalFile,
        WebFile,
        Web
    }
}
