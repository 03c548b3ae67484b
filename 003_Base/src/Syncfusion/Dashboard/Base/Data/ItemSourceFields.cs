namespace Syncfusion.Dashboard.Base.Data
{
    /// <summary>
    /// One item of a list box widget's data source as the page's list box reads it: its key, the
    /// text shown and the value it filters by (names in the page's spelling).
    /// </summary>
    public class ItemSourceFields
    {
        public string id { get; set; }

        public string text { get; set; }

        public string value { get; set; }
    }
}
