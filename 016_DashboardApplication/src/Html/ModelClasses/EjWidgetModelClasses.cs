using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace DashboardApplication.Html.ModelClasses
{
    /// <summary>
    /// Class Card Settings
    /// </summary>
    /// \n
    /// <SyncfusionProductExpose>Card Settings</SyncfusionProductExpose>
    /// \n
    /// <Description>
    /// Gets or sets the options available in Card Widget.
    /// </Description>
    /// \n
    public class CardInput
    {
        /// <summary>
        /// Gets or sets the Card Input Name
        /// </summary>
        /// \n
        /// <SyncfusionProductExpose></SyncfusionProductExpose>
        /// \n
        /// <Description>
        /// Gets or sets Card Input Name
        /// </Description>
        /// \n
        [JsonProperty(PropertyName = "name")]
        [DefaultValue("")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the Card Input Value
        /// </summary>
        /// \n
        /// <SyncfusionProductExpose></SyncfusionProductExpose>
        /// \n
        /// <Description>
        /// Gets or sets Card Input Value
        /// </Description>
        /// \n
        [JsonProperty(PropertyName = "value")]
        [DefaultValue("")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string Value { get; set; }
        /// <summary>
        /// Gets or sets the Card Input Font Size
        /// </summary>
        /// \n
        /// <SyncfusionProductExpose></SyncfusionProductExpose>
        /// \n
        /// <Description>
        /// Gets or sets the Card Input Font Size
        /// </Description>
        /// \n
        [JsonProperty(PropertyName = "fontSize")]
        [DefaultValue("")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string FontSize { get; set; }
        /// <summary>
        /// Gets or sets the Card Input Color
        /// </summary>
        /// \n
        /// <SyncfusionProductExpose></SyncfusionProductExpose>
        /// \n
        /// <Description>
        /// Gets or sets the Card Input Color
        /// </Description>
        /// \n
        [JsonProperty(PropertyName = "color")]
        [DefaultValue("")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string Color { get; set; }
        /// <summary>
        /// Gets or sets the Card Input Position
        /// </summary>
        /// \n
        /// <SyncfusionProductExpose></SyncfusionProductExpose>
        /// \n
        /// <Description>
        /// Gets or sets the Card Input Position
        /// </Description>
        /// \n
        [JsonProperty(PropertyName = "position")]
        [DefaultValue("")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string Position { get; set; }
        /// <summary>
        /// Gets or sets the Card Input Custom Text
        /// </summary>
        /// \n
        /// <SyncfusionProductExpose></SyncfusionProductExpose>
        /// \n
        /// <Description>
        /// Gets or sets the Card Input Custom Text
        /// </Description>
        /// \n
        [JsonProperty(PropertyName = "customText")]
        [DefaultValue("")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string CustomText { get; set; }
    }

    /// <summary>
    /// Header settings written to JSON as "headerPosition" and "visible". Visible is a non-nullable
    /// bool, so it is always either true or false, and a new instance starts as false.
    /// </summary>
    public class HeaderProperties
    {
        /// <summary>
        /// Gets or sets the Header Position
        /// </summary>
        /// \n
        /// <SyncfusionProductExpose></SyncfusionProductExpose>
        /// \n
        /// <Description>
        /// Gets or sets the Header Position
        /// </Description>
        /// \n
        [JsonProperty(PropertyName = "headerPosition")]
        [DefaultValue("")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string HeaderPosition { get; set; }
        /// <summary>
        /// Gets or sets the Header Visibility
        /// </summary>
        /// \n
        /// <SyncfusionProductExpose></SyncfusionProductExpose>
        /// \n
        /// <Description>
        /// Gets or sets the Header Visibility
        /// </Description>
        /// \n
        [JsonProperty(PropertyName = "visible")]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public bool Visible { get; set; }
    }

    /// <summary>
    /// Class Text Properties
    /// </summary>
    /// \n
    /// <SyncfusionProductExpose>Text Properties</SyncfusionProductExpose>
    /// \n
    /// <Description>
    /// Gets or sets the text options available in Card Widget.
    /// </Description>
    /// \n
    public class TextProperties
    {
        /// <summary>
        /// Gets or sets the Text
        /// </summary>
        /// \n
        /// <SyncfusionProductExpose></SyncfusionProductExpose>
        /// \n
        /// <Description>
        /// Gets or sets the Text
        /// </Description>
        /// \n
        [JsonProperty(PropertyName = "text")]
        [DefaultValue("")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string Text { get; set; }
        /// <summary>
        /// Gets or sets the Text Color
        /// </summary>
        /// \n
        /// <SyncfusionProductExpose></SyncfusionProductExpose>
        /// \n
        /// <Description>
        /// Gets or sets the Text Color
        /// </Description>
        /// \n
        [JsonProperty(PropertyName = "color")]
        [DefaultValue("")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string Color { get; set; }
        /// <summary>
        /// Gets or sets the Text Visibility
        /// </summary>
        /// \n
        /// <SyncfusionProductExpose></SyncfusionProductExpose>
        /// \n
        /// <Description>
        /// Gets or sets the Text Visibility
        /// </Description>
        /// \n
        [JsonProperty(PropertyName = "visible")]
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public bool Visibility { get; set; }
        /// <summary>
        /// Gets or sets the Text Size
        /// </summary>
        /// \n
        /// <SyncfusionProductExpose></SyncfusionProductExpose>
        /// \n
        /// <Description>
        /// Gets or sets the Text Size
        /// </Description>
        /// \n
        [JsonProperty(PropertyName = "size")]
        [DefaultValue("")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string Size { get; set; }

        /// <summary>
        /// Written to JSON as "value", separate from "text", so the widget receives both strings
        /// side by side. Null unless set; the DefaultValue of an empty string does not assign it.
        /// </summary>
        [JsonProperty(PropertyName = "value")]
        [DefaultValue("")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string Value { get; set; }
    }
    /// <summary>
    /// Class Background Type
    /// </summary>
    /// \n
    /// <SyncfusionProductExpose>Background Type</SyncfusionProductExpose>
    /// \n
    /// <Description>
    /// Gets or sets the background options available in Card Widget.
    /// </Description>
    /// \n
    public class BackgroundType
    {
        /// <summary>
        /// Card Background Full Size
        /// </summary>
        /// \n
        /// <SyncfusionProductExpose></SyncfusionProductExpose>
        /// \n
        /// <Description>
        /// Gets or sets the Card Background Full Size
        /// </Description>
        /// \n
        [JsonProperty(PropertyName = "fullbackground")]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string Full { get; set; }

        /// <summary>
        /// Gets or sets the Card Background Image
        /// </summary>
        /// \n
        /// <SyncfusionProductExpose></SyncfusionProductExpose>
        /// \n
        /// <Description>
        /// Gets or sets the Card Background Image
        /// </Description>
        /// \n
        [JsonProperty(PropertyName = "image")]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string Image { get; set; }

        /// <summary>
        /// Gets or sets the Card Background None
        /// </summary>
        /// \n
        /// <SyncfusionProductExpose></SyncfusionProductExpose>
        /// \n
        /// <Description>
        /// Gets or sets the Card Background None
        /// </Description>
        /// \n
        [JsonProperty(PropertyName = "none")]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string None { get; set; }
    }
    /// <summary>
    /// Class Card Size
    /// </summary>
    /// \n
    /// <SyncfusionProductExpose>Card Size</SyncfusionProductExpose>
    /// \n
    /// <Description>
    /// Gets or sets the size options available in Card Widget.
    /// </Description>
    /// \n
    public class CardSize
    {
        /// <summary>
        /// Card Size Width
        /// </summary>
        /// \n
        /// <SyncfusionProductExpose></SyncfusionProductExpose>
        /// \n
        /// <Description>
        /// Gets or sets the Card Size Width
        /// </Description>
        /// \n
        [JsonProperty(PropertyName = "width")]
        [DefaultValue("300px")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string Width { get; set; }
        /// <summary>
        /// Card Size Height
        /// </summary>
        /// \n
        /// <SyncfusionProductExpose></SyncfusionProductExpose>
        /// \n
        /// <Description>
        /// Gets or sets the Card Size Height
        /// </Description>
        /// \n
        [JsonProperty(PropertyName = "height")]
        [DefaultValue("200px")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string Height { get; set; }
    }

    /// <summary>
    /// Class ValueRepresenter Settings
    /// </summary>
    /// \n
    /// <SyncfusionProductExpose>ValueRepresenter Settings</SyncfusionProductExpose>
    /// \n
    /// <Description>Gets or sets the options available in ValueRepresenter Widget.
    /// </Description>
    /// \n
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Representer")]
    public class ValueRepresenter
    {
        /// <summary>
        /// Gets or sets the ValueRepresenter Variation Type
        /// </summary>
        /// \n
        /// <SyncfusionProductExpose></SyncfusionProductExpose>
        /// \n
        /// <Description>Gets or sets ValueRepresenter Variation Type
        /// </Description>
        /// \n
        [JsonProperty(PropertyName = "variationType")]
        [DefaultValue("absolute")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string VariationType { get; set; }
        /// <summary>
        /// Gets or sets the ValueRepresenter Abbreviation Type
        /// </summary>
        /// \n
        /// <SyncfusionProductExpose></SyncfusionProductExpose>
        /// \n
        /// <Description>Gets or sets ValueRepresenter Abbreviation Type
        /// </Description>
        /// \n
        [JsonProperty(PropertyName = "abbreviationType")]
        [DefaultValue("auto")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string AbbreviationType { get; set; }
        /// <summary>
        /// Gets or sets the ValueRepresenter number Type
        /// </summary>
        /// \n
        /// <SyncfusionProductExpose></SyncfusionProductExpose>
        /// \n
        /// <Description>Gets or sets ValueRepresenter number Type
        /// </Description>
        /// \n
        [JsonProperty(PropertyName = "format")]
        [DefaultValue("number")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string Format { get; set; }
        /// <summary>
        /// Gets or sets the number of decimals
        /// </summary>
        /// \n
        /// <SyncfusionProductExpose></SyncfusionProductExpose>
        /// \n
        /// <Description>Gets or sets the number of decimals.
        /// </Description>
        /// \n
        [JsonProperty(PropertyName = "numberOfDecimals")]
        [DefaultValue(6)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string NumberOfDecimals { get; set; }
        /// <summary>
        /// Gets or sets currency Culture
        /// </summary>
        /// \n
        /// <SyncfusionProductExpose></SyncfusionProductExpose>
        /// \n
        /// <Description>Gets or sets currency Culture.
        /// </Description>
        /// \n
        [JsonProperty(PropertyName = "currencyCulture")]
        [DefaultValue("en-US")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string CurrencyCulture { get; set; }
        /// <summary>
        /// Gets or sets negativeValueFormat
        /// </summary>
        /// \n
        /// <SyncfusionProductExpose></SyncfusionProductExpose>
        /// \n
        /// <Description>Gets or sets negativeValueFormat
        /// </Description>
        /// \n
        [JsonProperty(PropertyName = "negativeValueFormat")]
        [DefaultValue("default")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string NegativeValueFormat { get; set; }
        /// <summary>
        /// Gets or sets the prefix 
        /// </summary>
        /// \n
        /// <SyncfusionProductExpose></SyncfusionProductExpose>
        /// \n
        /// <Description>Gets or sets the prefix
        /// </Description>
        /// \n
        [JsonProperty(PropertyName = "prefix")]
        [DefaultValue("")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string Prefix { get; set; }
        /// <summary>
        /// Gets or sets the suffix
        /// </summary>
        /// \n
        /// <SyncfusionProductExpose></SyncfusionProductExpose>
        /// \n
        /// <Description>
        /// Gets or sets the suffix 
        /// </Description>
        /// \n
        [JsonProperty(PropertyName = "suffix")]
        [DefaultValue("")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string Suffix { get; set; }
        /// <summary>
        /// Gets or sets the group separator
        /// </summary>
        /// \n
        /// <SyncfusionProductExpose></SyncfusionProductExpose>
        /// \n
        /// <Description>
        /// Gets or sets the group separator 
        /// </Description>
        /// \n
        [JsonProperty(PropertyName = "groupSeparator")]
        [DefaultValue("")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public Syncfusion.Dashboard.Base.Data.Separators GroupSeparator { get; set; }
        /// <summary>
        /// Gets or sets the decimal separator 
        /// </summary>
        /// \n
        /// <SyncfusionProductExpose></SyncfusionProductExpose>
        /// \n
        /// <Description>
        /// Gets or sets the decimal separator 
        /// </Description>
        /// \n
        [JsonProperty(PropertyName = "decimalSeparator")]
        [DefaultValue("")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public Syncfusion.Dashboard.Base.Data.Separators DecimalSeparator { get; set; }
    }
    /// <summary>
    /// Class BackgroundProperties Settings
    /// </summary>
    /// \n
    /// <SyncfusionProductExpose>BackgroundProperties Settings</SyncfusionProductExpose>
    /// \n
    /// <Description>Gets or sets the options available in BackgroundProperties Widget.
    /// </Description>
    /// \n
    public class BackgroundProperties
    {
        /// <summary>
        /// Gets or sets the Property Type
        /// </summary>
        /// \n
        /// <SyncfusionProductExpose></SyncfusionProductExpose>
        /// \n
        /// <Description>Gets or sets the type of the property that defines the source.
        /// </Description>
        /// \n
        [JsonProperty(PropertyName = "propertyType")]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string PropertyType { get; set; }
        /// <summary>
        /// Gets or sets the Image Source
        /// </summary>
        /// \n
        /// <SyncfusionProductExpose></SyncfusionProductExpose>
        /// \n
        /// <Description>Gets or sets the Image Source.
        /// </Description>
        /// \n
        [JsonProperty(PropertyName = "imageSource")]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string ImageSource { get; set; }
        /// <summary>
        /// Gets or sets the Opacity.
        /// </summary>
        /// \n
        /// <SyncfusionProductExpose></SyncfusionProductExpose>
        /// \n
        /// <Description>Gets or sets the Opacity.
        /// </Description>
        /// \n
        [JsonProperty(PropertyName = "opacity")]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string Opacity { get; set; }
    }

    /// <summary>
    /// Gets or sets the DashboardDatePickerProperties Settings
    /// </summary>
    [Serializable]
    public class EjDashboardDatePickerProperties
    {
        #region Private Members

        /// <summary>
        /// Stored as plain text and never parsed in this class, so the date format is whatever the
        /// browser widget expects. This initializer is what actually gives a new instance its start
        /// date. The DefaultValue attribute on StartDate only describes that value to designers and
        /// serializers and does not assign it.
        /// </summary>
        string _startDate = "01/01/1900";
        /// <summary>
        /// Same rule as the start date. The initializer and the DefaultValue on EndDate hold the
        /// same text, so a new instance reports the default end date. If one of them changes,
        /// change the other as well.
        /// </summary>
        string _endDate = "01/01/2099";
        /// <summary>
        /// Null until something assigns it. Code that reads Ranges must allow for a picker with no
        /// relative ranges.
        /// </summary>
        private RelativeDateRange<string, List<string>> _ranges;
        /// <summary>
        /// No initializer, so a new instance holds null here, not the "single" named in the
        /// DefaultValue on DatePickerType. The attribute does not assign anything.
        /// </summary>
        private string _datePickerType;
        /// <summary>
        /// A bool field with no initializer starts as false, which agrees with the DefaultValue of
        /// false on ShowDropDowns.
        /// </summary>
        private bool _showDropDowns;
        /// <summary>
        /// Starts as false, which agrees with the DefaultValue of false on HighlightAvailableDates.
        /// </summary>
        private bool _highlightAvailableDates;
        /// <summary>
        /// Starts as false, which agrees with the DefaultValue of false on ShowWeekNumbers.
        /// </summary>
        private bool _showWeekNumbers;
        /// <summary>
        /// Explicitly true, so a new picker limits its dates by default. Removing the initializer
        /// would silently flip this to false while the DefaultValue of true on LimitDates stayed
        /// unchanged.
        /// </summary>
        private bool _limitDates = true;
        /// <summary>
        /// Explicitly true, so a new picker shows the custom picker by default. Removing the
        /// initializer would flip this to false while the DefaultValue on ShowCustomDatePicker
        /// stayed true.
        /// </summary>
        private bool _showCustomDatePicker = true;
        /// <summary>
        /// Marks the field for skipping when the class goes through [Serializable]-based
        /// serialization, so after that kind of round trip the locale comes back null. The Locale
        /// property still carries a JsonProperty name, which governs JSON output through its
        /// getter.
        /// </summary>
        [NonSerialized]
        private LocalizationInformation _locale;
        /// <summary>
        /// Internal rather than private, so code elsewhere in the assembly can write the list
        /// directly without going through the DataSource property. Null until assigned.
        /// </summary>
        internal List<string> _dataSource;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Start Date Settings of DashboardDatePicker
        /// </summary>
        [JsonProperty(PropertyName = "startDate")]
        [DefaultValue("01/01/1900")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string StartDate { get { return _startDate; } set { _startDate = value; } }
        /// <summary>
        /// Gets or sets the Value Settings of DashboardDatePicker.
        /// </summary>
        /// \n
        /// <SyncfusionProductExpose>Value Settings of DashboardDatePicker</SyncfusionProductExpose>
        /// \n
        /// <Description>Gets or sets the Value Settings of DashboardDatePicker.
        /// </Description>
        /// \n
        [JsonProperty(PropertyName = "value")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [DefaultValue(null)]
        [Bindable(true)]
        public Selection Value { get; set; }
        /// <summary>
        /// Gets or sets the Width Settings of DashboardDatePicker
        /// </summary>
        /// \n
        /// <SyncfusionProductExpose>Width Settings of DashboardDatePicker</SyncfusionProductExpose>
        /// \n
        /// <Description>Gets or sets the Width Settings of DashboardDatePicker</Description>
        /// \n
        [JsonProperty(PropertyName = "width")]
        [DefaultValue("")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string Width { get; set; }
        /// <summary>
        /// Gets or sets the Height Settings of DashboardDatePicker
        /// </summary>
        /// \n
        /// <SyncfusionProductExpose>Height Settings of DashboardDatePicker</SyncfusionProductExpose>
        /// \n
        /// <Description>Gets or sets the Height Settings of DashboardDatePicker</Description>
        /// \n
        [JsonProperty(PropertyName = "height")]
        [DefaultValue("")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string Height { get; set; }
        /// <summary>
        /// Gets or sets the EndDate Settings of DashboardDatePicker.
        /// </summary>
        /// \n
        /// <SyncfusionProductExpose>EndDate Settings of DashboardDatePicker.
        /// </SyncfusionProductExpose>
        /// \n
        /// <Description>Gets or sets the EndDate Settings of DashboardDatePicker.
        /// </Description>
        /// \n
        [JsonProperty(PropertyName = "endDate")]
        [DefaultValue("01/01/2099")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string EndDate { get { return _endDate; } set { _endDate = value; } }

        /// <summary>
        /// Gets or sets the Ranges Settings of DashboardDatePicker
        /// </summary>
        [JsonProperty(PropertyName = "ranges")]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal RelativeDateRange<string, List<string>> Ranges
        {
            // Newtonsoft.Json includes non-public members that carry JsonProperty, so this
            // internal property still goes out as "ranges" even though outside callers cannot see
            // it.
            get { return _ranges; }
            // The reference is stored as given and no copy is made. Later changes to the passed
            // object show up in this picker too.
            set { _ranges = value; }
        }
        /// <summary>
        /// Gets or sets the DatePickerType Settings of DashboardDatePicker
        /// </summary>
        [JsonProperty(PropertyName = "datePickerType")]
        [DefaultValue("single")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string DatePickerType
        {
            // Returns the raw field, which is null unless set, so JSON output can carry a null
            // "datePickerType".
            get { return _datePickerType; }
            // No check against a set of allowed values. Any text is passed through to the widget
            // unchanged.
            set { _datePickerType = value; }
        }
        /// <summary>
        /// Gets or sets the ShowDropDowns Settings of DashboardDatePicker.
        /// </summary>
        [JsonProperty(PropertyName = "showDropDowns")]
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public bool ShowDropDowns
        {
            // Plain pass-through to the backing field. A property that only forwards to its field
            // does not trigger any refresh.
            get { return _showDropDowns; }
            // Stores the value with no side effects. Nothing here notifies the widget of the
            // change.
            set { _showDropDowns = value; }
        }
        /// <summary>
        /// Gets or sets the HighlightAvailableDates Settings of DashboardDatePicker.
        /// </summary>
        [JsonProperty(PropertyName = "highlightAvailableDates")]
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public bool HighlightAvailableDates
        {
            // Plain pass-through to the backing field, false unless set.
            get { return _highlightAvailableDates; }
            // Stores the value with no side effects.
            set { _highlightAvailableDates = value; }
        }
        /// <summary>
        /// Gets or sets the DateLimit Settings of DashboardDatePicker.
        /// </summary>
        [JsonProperty(PropertyName = "limitDate")]
        [DefaultValue(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public bool LimitDates
        {
            // Returns true for a new instance because of the field initializer, not because of the
            // DefaultValue attribute.
            get { return _limitDates; }
            // Stores the value with no side effects. Setting false removes the default limit.
            set { _limitDates = value; }
        }
        /// <summary>
        /// Gets or sets the ShowCustomDatePicker Settings of DashboardDatePicker.
        /// </summary>
        [JsonProperty(PropertyName = "showCustomDatePicker")]
        [DefaultValue(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public bool ShowCustomDatePicker
        {
            // Returns true for a new instance because of the field initializer.
            get { return _showCustomDatePicker; }
            // Stores the value with no side effects.
            set { _showCustomDatePicker = value; }
        }
        /// <summary>
        /// Gets or sets the ShowWeekNumbers Settings of DashboardDatePicker.
        /// </summary>
        [JsonProperty(PropertyName = "showWeekNumbers")]
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public bool ShowWeekNumbers
        {
            // Plain pass-through to the backing field, false unless set.
            get { return _showWeekNumbers; }
            // Stores the value with no side effects.
            set { _showWeekNumbers = value; }
        }
        /// <summary>
        /// Gets or sets the DataSource of DashboardDatePicker
        /// </summary>
        [JsonProperty(PropertyName = "dataSource")]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal List<string> DataSource
        {
            // Internal but still written as "dataSource", because Newtonsoft.Json includes
            // non-public members marked with JsonProperty. Returns null when nothing has been
            // assigned.
            get { return _dataSource; }
            // Keeps the caller's list reference rather than a copy. It writes the same field that
            // other code in the assembly can set directly through the internal field.
            set { _dataSource = value; }
        }
        /// <summary>
        /// Gets or sets the DashboardDatePicker Localization Settings
        /// </summary>
        [JsonProperty(PropertyName = "locale")]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public LocalizationInformation Locale { get { return _locale; } set { _locale = value; } }
        /// <summary>
        /// Gets or sets the Selected Type value
        /// </summary>
        [JsonProperty(PropertyName = "selected")]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string Selected { get; set; }
        /// <summary>
        /// Gets or sets the Create Type value.
        /// </summary>
        [JsonProperty(PropertyName = "create")]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string Create { get; set; }

        #endregion
    }
}
