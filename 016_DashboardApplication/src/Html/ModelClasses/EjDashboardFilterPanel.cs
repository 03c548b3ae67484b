/*
 * Defines the object graph that Json.NET turns into the filter panel's JSON settings.
 * EjDashboardFilterPanel is the root and holds a size, locale texts, comment settings, a list of
 * widgets, a list of control relations and several plain string values. Each JsonProperty name
 * fixes the JSON key, so renaming a C# property leaves the output unchanged, while editing
 * PropertyName changes the key. DefaultValue and the component-model attributes are metadata only
 * and assign nothing, so every property starts at its type's default unless a caller or the
 * deserializer sets it. The only logic is FilterPanelWidget creating its FilterInfo.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace DashboardApplication.Html.ModelClasses
{
    /// <summary>
    /// Marked Serializable, like every other type in this file, so the whole panel graph, including
    /// its List and string members, can go through runtime serialization.
    /// </summary>
    [Serializable]
    public class EjDashboardFilterPanel
    {
        #region Public Property
        /// <summary>
        /// Null until assigned; under Json.NET's default settings a null Size is still written, as
        /// "size": null, because DefaultValue only matters when the serializer is configured to
        /// honour it.
        /// </summary>
        [JsonProperty(PropertyName = "size")]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public FilterPanelSize Size { get; set; }

        /// <summary>
        /// No LocaleSettings instance is created here, so a caller must assign one for any of those
        /// texts to appear in the JSON.
        /// </summary>
        [JsonProperty(PropertyName = "localeSettings")]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public LocaleSettings LocaleSettings { get; set; }

        /// <summary>
        /// This and the following string properties go into the JSON unchanged as plain strings;
        /// nothing in this file reads or checks their content.
        /// </summary>
        [JsonProperty(PropertyName = "beforeFilterApplied")]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public string BeforeFilterApplied { get; set; }

        [JsonProperty(PropertyName = "beforeFilterPanelOpen")]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public string BeforeFilterPanelOpen { get; set; }

        [JsonProperty(PropertyName = "afterFilterPanelOpen")]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public string AfterFilterPanelOpen { get; set; }

        [JsonProperty(PropertyName = "beforeFilterPanelClose")]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public string BeforeFilterPanelClose { get; set; }

        [JsonProperty(PropertyName = "afterFilterPanelClose")]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public string AfterFilterPanelClose { get; set; }

        [JsonProperty(PropertyName = "beforeWidgetRender")]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public string BeforeWidgetRender { get; set; }

        [JsonProperty(PropertyName = "afterWidgetRender")]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public string AfterWidgetRender { get; set; }

        /// <summary>
        /// DefaultValue(true) does not initialize the property: a new instance has AllowComment
        /// false until something sets it.
        /// </summary>
        [JsonProperty(PropertyName = "allowComment")]
        [DefaultValue(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public bool AllowComment { get; set; }

        /// <summary>
        /// Lower-case C# name, but the key is still "commentSettings"; like the other nested
        /// objects it starts null.
        /// </summary>
        [JsonProperty(PropertyName = "commentSettings")]
        [DefaultValue(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public CommentSettings commentSettings { get; set; }



        /// <summary>
        /// Each FilterPanelWidget becomes one element of the "dataSource" array, in list order; the
        /// list itself starts null, so it must be created before widgets are added.
        /// </summary>
        [JsonProperty(PropertyName = "dataSource")]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public List<FilterPanelWidget> DataSource { get; set; }


        /// <summary>
        /// Written as the "controlRelations" array; each entry pairs one Master string with a list
        /// of strings.
        /// </summary>
        [JsonProperty(PropertyName = "controlRelations")]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public List<ControlRelation> ControlRelations { get; set; }

        #endregion
    }
    /// <summary>
    /// Its two keys are capitalised, unlike every other key in this file, so anything reading this
    /// JSON must match "Master" and "Salves" exactly.
    /// </summary>
    [Serializable]
    public class ControlRelation
    {
        [JsonProperty(PropertyName = "Master")]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public string Master { get; set; }

        /// <summary>
        /// Null and an empty list serialize differently, as null and as [].
        /// </summary>
        [JsonProperty(PropertyName = "Salves")]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public List<String> Salves { get; set; }
    }
    /// <summary>
    /// Pairs a flag with a list of strings, written as "isWidgetCommented" and "widgets".
    /// </summary>
    [Serializable]
    public class CommentSettings
    {
        /// <summary>
        /// Here DefaultValue(false) matches the bool default, so a new instance really does start
        /// with false.
        /// </summary>
        [JsonProperty(PropertyName = "isWidgetCommented")]
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public bool IsWidgetCommented { get; set; }

        [JsonProperty(PropertyName = "widgets")]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public List<String> Widgets { get; set; }
    }

    /// <summary>
    /// The DefaultValue texts are not assigned to the properties; each property is null on a new
    /// instance and is written as null unless set.
    /// </summary>
    [Serializable]
    public class LocaleSettings
    {
        [JsonProperty(PropertyName = "heading")]
        [DefaultValue("FILTERS")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public string Heading { get; set; }

        [JsonProperty(PropertyName = "closeButtonText")]
        [DefaultValue("Close")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public string CloseButtonText { get; set; }

        [JsonProperty(PropertyName = "backButtonText")]
        [DefaultValue("Back")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public string BackButtonText { get; set; }

        [JsonProperty(PropertyName = "clearFilterText")]
        [DefaultValue("CLEAR FILTER")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public string ClearFilterText { get; set; }

        [JsonProperty(PropertyName = "knowMore")]
        [DefaultValue("Know More")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public string KnowMore { get; set; }
        /// <summary>
        /// As with the other texts, the key "reloadButtonText" comes from JsonProperty, not from
        /// the property name.
        /// </summary>
        [JsonProperty(PropertyName = "reloadButtonText")]
        [DefaultValue("Reload")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public string ReloadButtonText { get; set; }
    }

    /// <summary>
    /// Height and Width are strings rather than numbers, so any unit or format text inside them
    /// reaches the JSON unchanged.
    /// </summary>
    [Serializable]
    public class FilterPanelSize
    {
        [JsonProperty(PropertyName = "height")]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public string Height { get; set; }

        [JsonProperty(PropertyName = "width")]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public string Width { get; set; }
    }

    /// <summary>
    /// One element of the dataSource array: an id string plus its FilterInfo object.
    /// </summary>
    [Serializable]
    public class FilterPanelWidget
    {
        [JsonProperty(PropertyName = "filterId")]
        public string FilterId { get; set; }

        /// <summary>
        /// Serialized as a nested "filterInfo" object.
        /// </summary>
        [JsonProperty(PropertyName = "filterInfo")]
        public FilterInfo FilterInfo { get; set; }

        /// <summary>
        /// Creating FilterInfo here gives a widget built in code a non-null FilterInfo to fill. A
        /// deserialized widget whose JSON has no "filterInfo" also keeps this empty instance rather
        /// than null.
        /// </summary>
        public FilterPanelWidget()
        {
            this.FilterInfo = new FilterInfo();
        }
    }

    /// <summary>
    /// Five independent string fields; the class does not relate them, so setting Error leaves Data
    /// and the others as they were.
    /// </summary>
    [Serializable]
    public class FilterInfo
    {

        [JsonProperty(PropertyName = "data")]
        public string Data { get; set; }

        [JsonProperty(PropertyName = "configInfo")]
        public string ConfigInfo { get; set; }

        [JsonProperty(PropertyName = "layout")]
        public string Layout { get; set; }

        [JsonProperty(PropertyName = "dynamicData")]
        public string DynamicData { get; set; }

        [JsonProperty(PropertyName = "error")]
        public string Error { get; set; }
    }


}
