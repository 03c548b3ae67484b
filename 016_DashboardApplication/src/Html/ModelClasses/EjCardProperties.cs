using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Syncfusion.Dashboard.Base.Serialization;
using System;
namespace DashboardApplication.Html.ModelClasses
{
    /// <summary>
    /// EjCard Properties
    /// </summary>
    [System.Serializable]
    class EjCardProperties
    {
        /// <summary>
        /// Properties of Dashboard Header text
        /// </summary>
        
    [JsonProperty(PropertyName = "headers")]
    [DefaultValueAttribute(null)]
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    [MergablePropertyAttribute(false)]
    [NotifyParentPropertyAttribute(true)]
    [BindableAttribute(true)]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    public HeaderProperties Headers { get; set; }
         /// <summary>
        /// Used to Position the Card Template. Only for Custom Template
        /// </summary>
        
    [JsonProperty(PropertyName = "selected")]
    [DefaultValueAttribute(null)]
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    [MergablePropertyAttribute(false)]
    [NotifyParentPropertyAttribute(true)]
    [BindableAttribute(true)]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    public string Selected { get; set; }
         /// <summary>
        /// Properties for TargetValue
        /// </summary>
        
    [JsonProperty(PropertyName = "targetValue")]
    [DefaultValueAttribute(null)]
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    [MergablePropertyAttribute(false)]
    [NotifyParentPropertyAttribute(true)]
    [BindableAttribute(true)]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    public CardInput Targetvalue { get; set; }
         /// <summary>
        /// Used to enable IsCustomRange
        /// </summary>
        
    [JsonProperty(PropertyName = "IsCustomRange")]
    [DefaultValueAttribute(false)]
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    [MergablePropertyAttribute(false)]
    [NotifyParentPropertyAttribute(true)]
    [BindableAttribute(true)]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    public bool IsCustomRange { get; set; }
         /// <summary>
        /// Used to enable UniformFontSize
        /// </summary>
        
    [JsonProperty(PropertyName = "UniformFontSize")]
    [DefaultValueAttribute(false)]
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    [MergablePropertyAttribute(false)]
    [NotifyParentPropertyAttribute(true)]
    [BindableAttribute(true)]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    public bool UniformFontSize { get; set; }
         /// <summary>
        /// Used to add sparkline to the Card
        /// </summary>
        
    [JsonProperty(PropertyName = "sparkLine")]
    [DefaultValueAttribute(null)]
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    [MergablePropertyAttribute(false)]
    [NotifyParentPropertyAttribute(true)]
    [BindableAttribute(true)]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    public object SparkLine { get; set; }
         /// <summary>
        /// Properties for ActualValue Options
        /// </summary>
        
    [JsonProperty(PropertyName = "actualValue")]
    [DefaultValueAttribute(null)]
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    [MergablePropertyAttribute(false)]
    [NotifyParentPropertyAttribute(true)]
    [BindableAttribute(true)]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    public CardInput Actualvalue { get; set; }
         /// <summary>
        /// Properties for Additional Value Options
        /// </summary>
        
    [JsonProperty(PropertyName = "additionalValue")]
    [DefaultValueAttribute(null)]
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    [MergablePropertyAttribute(false)]
    [NotifyParentPropertyAttribute(true)]
    [BindableAttribute(true)]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    public CardInput Additionalvalue { get; set; }
         /// <summary>
        /// Used to enable IsApplied
        /// </summary>
        
    [JsonProperty(PropertyName = "IsApplied")]
    [DefaultValueAttribute(false)]
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    [MergablePropertyAttribute(false)]
    [NotifyParentPropertyAttribute(true)]
    [BindableAttribute(true)]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    public bool IsApplied { get; set; }
         /// <summary>
        /// Used to set the visibility of the Card Sections
        /// </summary>
        
    [JsonProperty(PropertyName = "customVisibility")]
    [DefaultValueAttribute(null)]
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    [MergablePropertyAttribute(false)]
    [NotifyParentPropertyAttribute(true)]
    [BindableAttribute(true)]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    public Dictionary<string,bool> CustomVisbility { get; set; }
         /// <summary>
        /// Used to Position the Primary ActualValue. Only for Custom Template
        /// </summary>
        
    [JsonProperty(PropertyName = "primaryValuePosition")]
    [DefaultValueAttribute(null)]
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    [MergablePropertyAttribute(false)]
    [NotifyParentPropertyAttribute(true)]
    [BindableAttribute(true)]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    public string PrimaryValuePosition { get; set; }
        /// <summary>
        /// Used to Position the Default Data of Card Template. Only for Custom Template
        /// </summary>
        
    [JsonProperty(PropertyName = "cardDefaultData")]
    [DefaultValueAttribute(null)]
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    [MergablePropertyAttribute(false)]
    [NotifyParentPropertyAttribute(true)]
    [BindableAttribute(true)]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    public double cardDefaultData { get; set; }
         /// <summary>
        /// Used to Position the Secondary ActualValue. Only for Custom Template
        /// </summary>
        
    [JsonProperty(PropertyName = "secondaryValuePosition")]
    [DefaultValueAttribute(null)]
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    [MergablePropertyAttribute(false)]
    [NotifyParentPropertyAttribute(true)]
    [BindableAttribute(true)]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    public string SecondaryValuePosition { get; set; }
         /// <summary>
        /// Used to Represent Card Size
        /// </summary>
        
    [JsonProperty(PropertyName = "size")]
    [DefaultValueAttribute(typeof(CardSize))]
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    [MergablePropertyAttribute(false)]
    [NotifyParentPropertyAttribute(true)]
    [BindableAttribute(true)]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    public CardSize Size { get; set; }
         /// <summary>
        /// Used to Represent Value
        /// </summary>
        
    [JsonProperty(PropertyName = "valueRepresentation")]
    [DefaultValueAttribute(typeof(ValueRepresenter))]
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    [MergablePropertyAttribute(false)]
    [NotifyParentPropertyAttribute(true)]
    [BindableAttribute(true)]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    public ValueRepresenter ValueRepresentation { get; set; }
         /// <summary>
        /// Used to Represent Additional Value
        /// </summary>
        
    [JsonProperty(PropertyName = "additionalValueRepresentation")]
    [DefaultValueAttribute(typeof(ValueRepresenter))]
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    [MergablePropertyAttribute(false)]
    [NotifyParentPropertyAttribute(true)]
    [BindableAttribute(true)]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    public ValueRepresenter AdditionalValueRepresentation { get; set; }
         /// <summary>
        /// Text properties for Custom Header
        /// </summary>
        
    [JsonProperty(PropertyName = "customHeader")]
    [DefaultValueAttribute(null)]
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    [MergablePropertyAttribute(false)]
    [NotifyParentPropertyAttribute(true)]
    [BindableAttribute(true)]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    public TextProperties CustomHeader { get; set; }
         /// <summary>
        /// Used to add SubTitle to the card
        /// </summary>
        
    [JsonProperty(PropertyName = "subTitle")]
    [DefaultValueAttribute(null)]
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    [MergablePropertyAttribute(false)]
    [NotifyParentPropertyAttribute(true)]
    [BindableAttribute(true)]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    public TextProperties SubTitle { get; set; }
         /// <summary>
        /// Used to show only the indicator
        /// </summary>
        
    [JsonProperty(PropertyName = "showIndicatorOnly")]
    [DefaultValueAttribute(false)]
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    [MergablePropertyAttribute(false)]
    [NotifyParentPropertyAttribute(true)]
    [BindableAttribute(true)]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    public Object ShowIndicatorOnly { get; set; }
         /// <summary>
        /// Properties for Card Template's Background
        /// </summary>
        
    [JsonProperty(PropertyName = "background")]
    [DefaultValueAttribute(typeof(BackgroundProperties))]
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    [MergablePropertyAttribute(false)]
    [NotifyParentPropertyAttribute(true)]
    [BindableAttribute(true)]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    public BackgroundProperties Background { get; set; }
         /// <summary>
        /// Option for HigherValue is Good/Bad
        /// </summary>
        
    [JsonProperty(PropertyName = "higherValueGood")]
    [DefaultValueAttribute(true)]
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    [MergablePropertyAttribute(false)]
    [NotifyParentPropertyAttribute(true)]
    [BindableAttribute(true)]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    public bool HighValueisGood { get; set; }
         /// <summary>
        /// Variance Type of the Secondary Value
        /// </summary>
        
    [JsonProperty(PropertyName = "secondaryValueType")]
    [DefaultValueAttribute("variance")]
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    [MergablePropertyAttribute(false)]
    [NotifyParentPropertyAttribute(true)]
    [BindableAttribute(true)]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    public string SecondaryValueType { get; set; }

        /// <summary>
        /// Range Options Type
        /// </summary>

        [JsonProperty(PropertyName = "RangeType")]
        [DefaultValueAttribute(null)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        [MergablePropertyAttribute(false)]
        [NotifyParentPropertyAttribute(true)]
        [BindableAttribute(true)]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public string RangeType { get; set; }

        /// <summary>
        /// Range Settings for Card
        /// </summary>

        [JsonProperty(PropertyName = "RangeSettings")]
        [DefaultValueAttribute(null)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        [MergablePropertyAttribute(false)]
        [NotifyParentPropertyAttribute(true)]
        [BindableAttribute(true)]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public List<cardRangeSettings> RangeSettings { get; set; }
                              
    }

    /// <summary>
    /// Class for Range settings
    /// </summary>
    public class cardRangeSettings
    {
        /// <summary>
        /// Sets the Color for Range
        /// </summary>

        [JsonProperty(PropertyName = "RangeColor")]
        [DefaultValueAttribute(null)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        [MergablePropertyAttribute(false)]
        [NotifyParentPropertyAttribute(true)]
        [BindableAttribute(true)]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public string RangeColor { get; set; }

        /// <summary>
        /// Sets the BackgroundColor for Range
        /// </summary>

        [JsonProperty(PropertyName = "RangeBackGroundColor")]
        [DefaultValueAttribute(null)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        [MergablePropertyAttribute(false)]
        [NotifyParentPropertyAttribute(true)]
        [BindableAttribute(true)]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public string RangeBackGroundColor { get; set; }

        /// <summary>
        /// Range value type
        /// </summary>
        [JsonProperty(PropertyName = "RangeValueType")]
        [DefaultValueAttribute(null)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        [MergablePropertyAttribute(false)]
        [NotifyParentPropertyAttribute(true)]
        [BindableAttribute(true)]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public Syncfusion.Dashboard.Base.Serialization.RangeValueType RangeValueType { get; set; }

        /// <summary>
        /// Range Condition
        /// </summary>
        [JsonProperty(PropertyName = "RangeCondition")]
        [DefaultValueAttribute(null)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        [MergablePropertyAttribute(false)]
        [NotifyParentPropertyAttribute(true)]
        [BindableAttribute(true)]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public Conditions RangeCondition { get; set; }

        /// <summary>
        /// Range Condition Value
        /// </summary>
        [JsonProperty(PropertyName = "RangeConditionValue")]
        [DefaultValueAttribute(null)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        [MergablePropertyAttribute(false)]
        [NotifyParentPropertyAttribute(true)]
        [BindableAttribute(true)]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public double RangeConditionValue { get; set; }

        /// <summary>
        /// Sets the Icon for Range
        /// </summary>
        [JsonProperty(PropertyName = "RangeIcon")]
        [DefaultValueAttribute(null)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        [MergablePropertyAttribute(false)]
        [NotifyParentPropertyAttribute(true)]
        [BindableAttribute(true)]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public string RangeIcon { get; set; }

        /// <summary>
        /// Start bound of the range, held as a string rather than a double like
        /// RangeConditionValue, so it can be null or empty and any numeric use has to parse it
        /// first.
        /// </summary>
        [JsonProperty(PropertyName = "RangeFrom")]
        [DefaultValueAttribute(null)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        [MergablePropertyAttribute(false)]
        [NotifyParentPropertyAttribute(true)]
        [BindableAttribute(true)]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public string RangeFrom { get; set; }

        /// <summary>
        /// End bound paired with RangeFrom, also kept as text under the key "RangeTo", with the
        /// same null or empty cases and the same need to parse before comparing.
        /// </summary>
        [JsonProperty(PropertyName = "RangeTo")]
        [DefaultValueAttribute(null)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        [MergablePropertyAttribute(false)]
        [NotifyParentPropertyAttribute(true)]
        [BindableAttribute(true)]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public string RangeTo { get; set; }
        /// <summary>
        /// Enable/Disable range
        /// </summary>
        [JsonProperty(PropertyName = "IsChecked")]
        [DefaultValueAttribute(false)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        [MergablePropertyAttribute(false)]
        [NotifyParentPropertyAttribute(true)]
        [BindableAttribute(true)]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public bool IsChecked { get; set; }

        /// <summary>
        /// Lable for range
        /// </summary>

        [JsonProperty(PropertyName = "RangeLabel")]
        [DefaultValueAttribute(null)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        [MergablePropertyAttribute(false)]
        [NotifyParentPropertyAttribute(true)]
        [BindableAttribute(true)]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public string RangeLabel { get; set; }

        /// <summary>
        /// Second on/off flag beside IsChecked, bound to the JSON key "IsEnabled". Being a bool, it
        /// reads false whenever the key is absent from the incoming JSON.
        /// </summary>
        [JsonProperty(PropertyName = "IsEnabled")]
        [DefaultValueAttribute(false)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        [MergablePropertyAttribute(false)]
        [NotifyParentPropertyAttribute(true)]
        [BindableAttribute(true)]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public bool IsEnabled { get; set; }

    }
}
