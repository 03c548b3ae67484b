/*
 * Holds the settings of a card widget in a flat shape that is written to JSON for the client. Each
 * property carries a Newtonsoft.Json JsonProperty attribute that fixes its key when serialized
 * with Json.NET. Because of this, the JSON keys stay as written even if a C# property is renamed.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Syncfusion.DashboardService.Model
{
    /// <summary>
    /// The settings of a card widget sent to the client as its ConfigInfo.
    /// </summary>
    public class CardPropSettings
    {
        /// <summary>
        /// The attributes fix the keys exactly as spelled, including the lower camel case ones and
        /// spellings such as AbbrevationType and CardArrangeMentType. Changing an attribute changes
        /// the JSON the client receives.
        /// </summary>
        [JsonProperty("Id")]
        public string Id { get; set; }

        [JsonProperty("Label")]
        public string Label { get; set; }

        /// <summary>
        /// Properties typed object take their JSON shape from whatever value is assigned, whether a
        /// number, text or a nested object.
        /// </summary>
        [JsonProperty("ColumnInfo")]
        public object ColumnInfo { get; set; }

        [JsonProperty("DateTimeColumns")]
        public string DateTimeColumns { get; set; }

        [JsonProperty("IsMasterFilter")]
        public bool IsMasterFilter { get; set; }

        [JsonProperty("ParameterColumns")]
        public object ParameterColumns { get; set; }

        /// <summary>
        /// Row, Column, Page, RowSpan and ColumnSpan are plain ints, so any that are left unset are
        /// written as 0.
        /// </summary>
        [JsonProperty("Row")]
        public int Row { get; set; }

        [JsonProperty("Column")]
        public int Column { get; set; }

        [JsonProperty("Page")]
        public int Page { get; set; }

        [JsonProperty("RowSpan")]
        public int RowSpan { get; set; }

        [JsonProperty("ColumnSpan")]
        public int ColumnSpan { get; set; }

        [JsonProperty("BackgroundType")]
        public string BackgroundType { get; set; }

        [JsonProperty("IsApplied")]
        public bool IsApplied { get; set; }

        /// <summary>
        /// Unlike its neighbours, this key is lower camel case.
        /// </summary>
        [JsonProperty("cardRangeSettings")]
        public object cardRangeSettings { get; set; }

        [JsonProperty("IsCustomRange")]
        public bool IsCustomRange { get; set; }

        [JsonProperty("UniformFontsize")]
        public object UniformFontsize { get; set; }

        [JsonProperty("AbbrevationType")]
        public string AbbrevationType { get; set; }

        [JsonProperty("ShowSubtitle")]
        public bool ShowSubtitle { get; set; }

        [JsonProperty("Opacity")]
        public object Opacity { get; set; }

        [JsonProperty("SubFontSize")]
        public object SubFontSize { get; set; }

        [JsonProperty("SubColor")]
        public object SubColor { get; set; }

        [JsonProperty("SubText")]
        public string SubText { get; set; }

        [JsonProperty("VariationType")]
        public string VariationType { get; set; }

        [JsonProperty("Image")]
        public object Image { get; set; }

        /// <summary>
        /// Both arrangement values are object-typed, so a count may arrive as a number or as text,
        /// depending on what is assigned.
        /// </summary>
        [JsonProperty("CardArrangeMentType")]
        public object CardArrangeMentType { get; set; }

        [JsonProperty("CardArrangementCount")]
        public object CardArrangementCount { get; set; }

        /// <summary>
        /// Bool flags that are left unset are written as false.
        /// </summary>
        [JsonProperty("ShowIndicatorOnly")]
        public bool ShowIndicatorOnly { get; set; }

        [JsonProperty("HigherValueGood")]
        public bool HigherValueGood { get; set; }

        [JsonProperty("IsLinked")]
        public bool IsLinked { get; set; }

        [JsonProperty("ControlLinkData")]
        public object ControlLinkData { get; set; }

        [JsonProperty("Format")]
        public string Format { get; set; }

        [JsonProperty("CurrencyCulture")]
        public string CurrencyCulture { get; set; }

        [JsonProperty("DecimalPlaces")]
        public object DecimalPlaces { get; set; }

        [JsonProperty("NegativeValueFormat")]
        public string NegativeValueFormat { get; set; }

        [JsonProperty("Prefix")]
        public string Prefix { get; set; }

        [JsonProperty("Suffix")]
        public string Suffix { get; set; }

        [JsonProperty("SecondaryValueType")]
        public string SecondaryValueType { get; set; }

        [JsonProperty("DecimalSeparator")]
        public object DecimalSeparator { get; set; }

        [JsonProperty("GroupSeparator")]
        public object GroupSeparator { get; set; }

        [JsonProperty("ActionSetting")]
        public object ActionSetting { get; set; }

        /// <summary>
        /// The ForAdditional settings form a second set beside Format, CurrencyCulture,
        /// DecimalPlaces, NegativeValueFormat, Prefix and Suffix. In this set, the currency culture
        /// and decimal places keys are lower camel case.
        /// </summary>
        [JsonProperty("AbbrevationTypeForAdditional")]
        public string AbbrevationTypeForAdditional { get; set; }

        [JsonProperty("FormatForAdditional")]
        public string FormatForAdditional { get; set; }

        [JsonProperty("currencyCultureForAdditional")]
        public string currencyCultureForAdditional { get; set; }

        [JsonProperty("decimalPlacesForAdditional")]
        public object decimalPlacesForAdditional { get; set; }

        [JsonProperty("NegativeValueFormatForAdditional")]
        public string NegativeValueFormatForAdditional { get; set; }

        [JsonProperty("PrefixForAdditional")]
        public string PrefixForAdditional { get; set; }

        [JsonProperty("SuffixForAdditional")]
        public string SuffixForAdditional { get; set; }

        [JsonProperty("CustomVisibility")]
        public object CustomVisibility { get; set; }

        [JsonProperty("PrimaryValueAlignment")]
        public string PrimaryValueAlignment { get; set; }

        /// <summary>
        /// SecondaryValueAlignment pairs with PrimaryValueAlignment; both are plain strings, and
        /// nothing here checks their values.
        /// </summary>
        [JsonProperty("SecondaryValueAlignment")]
        public string SecondaryValueAlignment { get; set; }
    }
}
