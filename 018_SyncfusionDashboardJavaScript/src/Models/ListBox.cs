namespace Syncfusion.Dashboard.JavaScript.Models
{
    using System.Collections.Generic;
    using Newtonsoft.Json;

    /// <summary>
    /// The options a list box widget is drawn with on the page: its items and the fields of an
    /// item they are read from, check boxes and selection, size, and the page's handlers of its
    /// events (each written under the name the page's list box knows it by).
    /// </summary>
    public class ListBoxProperties
    {
        public bool ShowRoundedCorner { get; set; }

        public object DataSource { get; set; }

        [JsonProperty("fields")]
        public ListBoxFields ListBoxFields { get; set; }

        public bool ShowCheckbox { get; set; }

        public bool CheckAll { get; set; }

        public string Width { get; set; }

        public string Height { get; set; }

        public bool AllowMultiSelection { get; set; }

        public string CssClass { get; set; }

        /// <summary>Gets or sets the handler of a selection.</summary>
        [JsonProperty("select")]
        public string Selected { get; set; }

        public string CheckChange { get; set; }

        public List<int> CheckedIndices { get; set; }

        [JsonProperty("selectedIndex")]
        public int SelectedItemIndex { get; set; }

        public string ActionComplete { get; set; }

        public string Create { get; set; }
    }

    /// <summary>The names of the fields of a list box item that hold its id, its value and its text.</summary>
    public class ListBoxFields
    {
        public string Id { get; set; }

        public string Value { get; set; }

        public string Text { get; set; }
    }
}
