/*
 * Holds a date picker widget's settings for Newtonsoft.Json, each property written under the key
 * in its JsonProperty attribute, which here always equals the property name. Row, Page and Column
 * are ints that serialize as 0 when unset. Ranges is one string, not a list, so any set of ranges
 * must already be encoded into a single text value.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Syncfusion.DashboardService.Model
{
    /// <summary>
    /// The settings of a date picker widget sent to the client as its ConfigInfo.
    /// </summary>
    public class DatePickerPropSettings
    {
        [JsonProperty("Id")]
        public string Id { get; set; }

        [JsonProperty("Row")]
        public int Row { get; set; }

        [JsonProperty("Page")]
        public int Page { get; set; }

        [JsonProperty("Column")]
        public int Column { get; set; }

        [JsonProperty("IsRangeDate")]
        public bool IsRangeDate { get; set; }

        [JsonProperty("ColumnName")]
        public string ColumnName { get; set; }

        [JsonProperty("IsMasterFilter")]
        public bool IsMasterFilter { get; set; }

        [JsonProperty("Highlight")]
        public bool Highlight { get; set; }

        [JsonProperty("LimitDate")]
        public bool LimitDate { get; set; }

        [JsonProperty("ShowCustom")]
        public bool ShowCustom { get; set; }

        [JsonProperty("DateFormat")]
        public string DateFormat { get; set; }

        [JsonProperty("Ranges")]
        public string Ranges { get; set; }
    }
}
