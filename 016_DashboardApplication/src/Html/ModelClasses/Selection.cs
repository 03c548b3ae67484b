using System;
using System.ComponentModel;
using Newtonsoft.Json;

namespace DashboardApplication.Html.ModelClasses
{
    /// <summary>
    /// DateRange Picker Selection
    /// </summary>
    public class Selection
    {
        /// <summary>
        /// Gets or sets Range
        /// </summary>
        [JsonProperty(PropertyName = "range")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [DefaultValue("")]
        [Bindable(true)]
        public string Range { get; set; }

        /// <summary>
        /// Gets or sets Start
        /// </summary>
        [JsonProperty(PropertyName = "start")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [DefaultValue("")]
        [Bindable(true)]
        public string Start { get; set; }

        /// <summary>
        /// Gets or sets End
        /// </summary>
        [JsonProperty(PropertyName = "end")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [DefaultValue("")]
        [Bindable(true)]
        public string End { get; set; }
    }
}
