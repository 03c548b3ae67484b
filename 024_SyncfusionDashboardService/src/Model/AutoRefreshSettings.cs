using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;
using Syncfusion.Dashboard.Base.Serialization.DataSources;

namespace Syncfusion.DashboardService.Model
{
    /// <summary>
    /// to hold the interval settings passed from the client
    /// </summary>
    public class AutoRefreshSettings
    {
        /// <summary>
        /// to hold the tab name
        /// </summary>
        [JsonProperty(PropertyName = "tabName")]
        public string TabName { get; set; }
        
        /// <summary>
        /// to hold the tab index
        /// </summary>
        [JsonProperty(PropertyName = "tabIndex")]
        public int TabIndex { get; set; }

        /// <summary>
        /// to hold the interval collection
        /// </summary>
        [JsonProperty(PropertyName = "intervalSettings")]
        public List<Timer> IntervalSettings { get; internal set; }
        
        /// <summary>
        /// to hold the waiting indicator information
        /// </summary>
        [JsonProperty(PropertyName = "showWaitingIndicator")]
        public bool ShowWaitingIndicator { get; set; }

        /// <summary>
        /// to hold the auto refresh inforamtion whether following widget specific action or dashboard specific action
        /// </summary>
        [JsonProperty(PropertyName = "isWidgetSpecific")]
        public bool IsWidgetSpecific { get; set; }

        /// <summary>
        /// to get and set the track data
        /// </summary>
        [JsonProperty(PropertyName = "trackData")]
        public bool TrackData { get; set; }

        /// <summary>
        /// to get and set the enable auto refresh for the widget
        /// </summary>
        [JsonProperty(PropertyName = "autoRefresh")]
        public bool AutoRefresh { get; set; }

        /// <summary>
        /// to hold the auto refresh information for each widget 
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        [JsonProperty(PropertyName = "widgets")]
        public List<WidgetInterval> Widgets { get; internal set; }

        /// <summary>
        /// to hold the auto refresh information for a specific widget
        /// </summary>
        [JsonProperty(PropertyName = "widget")]
        public List<string> Widget { get; internal set; }
    }

    /// <summary>
    /// To hold the interval settings of a widget
    /// </summary>
    public class WidgetInterval
    {
        /// <summary>
        /// widget name to hold the interval information
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        /// <summary>
        /// interval information of the widget
        /// </summary>
        [JsonProperty(PropertyName = "intervalSettings")]
        public Timer IntervalSettings { get; set; }
    }
}
