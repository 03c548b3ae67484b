namespace Syncfusion.DashboardDesigner.Security.Model
{
    /// <summary>
    /// The answer to a download: the item's file and the status of the request.
    /// </summary>
    public class ItemResponse
    {
        public bool Status { get; set; }

        public string StatusMessage { get; set; }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        public byte[] FileContent { get; set; }
    }
}
