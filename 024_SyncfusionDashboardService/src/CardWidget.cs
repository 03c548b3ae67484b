/*
 * Builds the JSON payload for one dashboard card widget. GetData first calls GetCardDataOnDemand
 * for the card values and then adds a serialized ConfigInfo block of layout, format and visibility
 * settings. GetCardDataOnDemand clones the stored report and strips its sparkline column. It
 * queries the values twice through GetProcessedCardData, once filtered and once for defaults, and
 * turns the rows into card entries. It also runs a separate sparkline query, totals DefaultData
 * with GetDefaultValues and records the current filter selection as DynamicData. DashboardItem and
 * DashboardDataProcessor must be assigned before GetData, because every path dereferences them and
 * writes shared state such as cardDefaultValue back into the processor.
 */
using Newtonsoft.Json;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.Widgets;
using Syncfusion.Dashboard.Base.Serialization.Widgets.ComboBox;
using Syncfusion.Dashboard.Base.Serialization.Widgets.DatePicker;
using Syncfusion.Dashboard.Base.Serialization.Widgets.ListBox;
using Syncfusion.Dashboard.Base.Serialization.Widgets.RangeControl;
using Syncfusion.DashboardService.Model;
using Syncfusion.DashboardService.ResourceHandler;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceModel.Web;
using System.Web;
using System.Web.Hosting;
using System.Web.Script.Serialization;
using System.Xml;

namespace Syncfusion.DashboardService
{
    /// <summary>
    /// Represents the card widget
    /// </summary>
    public class CardWidget : IFactory
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CardWidget"/> class.
        /// </summary>
        /// <param name="dashboardService">The dashboardservice instance</param>
        public CardWidget(DashboardService dashboardService)
        {
            // Virtual scrolling is prepared as a first page of 100 entries, Start 1 to End 100.
            // GetCardDataOnDemand switches it on and hands this same object to the data processor
            // only when the report has a calculation.
            VirtualScrollingSettings = new ControlVirtualScrollingSettings();
            VirtualScrollingSettings.CountPerPage = 100;
            VirtualScrollingSettings.Start = 1;
            VirtualScrollingSettings.End = 100;
            // Both values are read once from the service. ReportLocation is the root under which
            // custom range icons are looked up in Resources\Image. The resource wrapper supplies
            // the CardActualText string used as a fallback column name.
            ReportLocation = dashboardService._reportLocation;
            ResourceWrapper = dashboardService._resourceWrapper;
        }

        /// <summary>
        /// Gets or sets the dashboard item instance
        /// </summary>
        public DashboardItem DashboardItem { get; set; }

        /// <summary>
        /// Gets or sets the filterPanelComboBox instance
        /// </summary>
        public FilterPanelComboBox FilterPanelComboBox { get; set; }

        /// <summary>
        /// Gets or sets the filterPanelCheckBox instance
        /// </summary>
        public FilterPanelCheckBox FilterPanelCheckBox { get; set; }

        /// <summary>
        /// Gets or sets the FilterPanelDatePicker instance
        /// </summary>
        public FilterPanelDatePicker FilterPanelDatePicker { get; set; }

        /// <summary>
        /// Gets or sets the FilterPanelSlider instance
        /// </summary>
        public FilterPanelSlider FilterPanelSlider { get; set; }

        /// <summary>
        /// Gets or sets the FilterPanelListbox instance
        /// </summary>
        public FilterPanelListbox FilterPanelListBox { get; set; }

        /// <summary>
        /// Gets or sets the minimum of the low custom range
        /// </summary>
        public double LowCustomMinimum { get; set; }

        /// <summary>
        /// Gets or sets the maximum of the low custom range
        /// </summary>
        public double LowCustomMaximum { get; set; }

        /// <summary>
        /// Gets or sets the minimum of the high custom range
        /// </summary>
        public double HighCustomMinimum { get; set; }

        /// <summary>
        /// Gets or sets the maximum of the high custom range
        /// </summary>
        public double HighCustomMaximum { get; set; }

        public double AverageCustomMinimum { get; set; }

        public double AverageCustomMaximum { get; set; }
        /// <summary>
        /// Gets or sets the minimum percentage of the low range
        /// </summary>
        public string LowPercentMinimum { get; set; }

        /// <summary>
        /// Gets or sets the maximum percentage of the low range
        /// </summary>
        public string LowPercentMaximum { get; set; }

        public string HighPercentMinimum { get; set; }

        /// <summary>
        /// Gets or sets the maximum percentage of the high range
        /// </summary>
        public string HighPercentMaximum { get; set; }

        public string AveragePercentMinimum { get; set; }

        public string AveragePercentMaximum { get; set; }
        /// <summary>
        /// Gets or sets the selected range index of the card
        /// </summary>
        public string RangeSelectedIndex { get; set; }

        /// <summary>
        /// Gets or sets the location of the Report which is executed currently 
        /// </summary>
        private string ReportLocation { get; set; }

        /// <summary>
        /// Gets or sets the virtual scrolling settings for control.
        /// </summary>
        /// <value>The virtual scrolling settings for control.</value>
        public ControlVirtualScrollingSettings VirtualScrollingSettings { get; set; }

        public ControlDrilldownSettings ControlDrilldownSettings { get; set; }

        /// <summary>
        /// Supplies the data engine, dashboard package, serializer and helper methods used on every
        /// data path here. It must be set before GetData. This class also writes into it: its
        /// VirtualScrollingSettings and its cardDefaultValue.
        /// </summary>
        public DashboardDataProcessor DashboardDataProcessor { get; set; }

        /// <summary>
        /// When true, GetData skips the full settings block and serializes a ConfigInfo that
        /// carries only the report name as Id.
        /// </summary>
        public bool IsLoad { get; set; }

        /// <summary>
        /// Gets or sets the custom filter settings for control.
        /// </summary>
        /// <value>The allow filter settings for control.</value>
        public AllowFilterSettings AllowFilterSettings { get; set; }

        /// <summary>
        /// Gets or sets the dashboard resource wrapper
        /// </summary>
        private DashboardResourceWrapper ResourceWrapper { get; set; }

        /// <summary>
        /// Method to get the Card widget data
        /// </summary>
        /// <returns>Dictionary of Widget data</returns>
        public Dictionary<string, object> GetData()
        {
            // This initial dictionary is replaced by the one GetCardDataOnDemand returns. That is
            // either the same instance filled with Data, DefaultData and DynamicData, or the
            // processor's not-configured dictionary.
            Dictionary<string, object> outputDictionary = new Dictionary<string, object>();
            var cardControl = DashboardItem as CardItem;
            RelationalReport report = null;
            string path = null;

            // The out parameters overwrite cardControl and report, so the rest of this method
            // works on the cloned report used for the data queries and not on the stored one.
            outputDictionary = this.GetCardDataOnDemand(DashboardItem, outputDictionary, out cardControl, out report);

            // A not-configured result goes back as it is, with no ConfigInfo added.
            if (outputDictionary.ContainsKey("NotConfigured"))
            {
                return outputDictionary;
            }

            // The not-configured paths of GetCardDataOnDemand hand back a null report. Without a
            // report there are no column formats to build ConfigInfo from, so the data already
            // gathered is returned.
            if (report == null)
            {
                return outputDictionary;
            }

            // Parameter columns referenced in the card's display name are collected, plus those in
            // the subtitle when it is shown. Distinct then removes repeats as LabelParameterInfo's
            // equality defines them, so a parameter used in both texts is normally listed once.
            List<LabelParameterInfo> parameterColumns = this.DashboardDataProcessor.GetParameterColumnsForLabel(cardControl.DisplayName, cardControl.DataSource);
            if (cardControl.Properties.ShowSubtitle)
            {
                parameterColumns.AddRange(this.DashboardDataProcessor.GetParameterColumnsForLabel(cardControl.Properties.SubtitleText, cardControl.DataSource));
            }

            parameterColumns = parameterColumns.Distinct().ToList();
            // The report has already lost its sparkline column, so these counts cover only value
            // columns. The additional value is searched only when there are at least two columns,
            // the actual value when there is at least one. Either lookup gives null when no column
            // has that axis type, and the format members below then fall back to the first row
            // element or to fixed defaults.
            SchemaInfo additionalValue = report.ColumnElements.Count > 1 ? report.ColumnElements.Where(i => i.AxisType == AxisType.AdditionalAxis).FirstOrDefault() : null;
            SchemaInfo actualValue = report.ColumnElements.Count != 0 ? report.ColumnElements.Where(i => i.AxisType == AxisType.FactorValue).FirstOrDefault() : null;

            // Icons are resolved only when custom ranges are switched on and at least one range
            // exists. Among those, only checked ranges that name an icon are rewritten.
            if (cardControl.Properties.CustomRangeSettings != null && cardControl.Properties.CustomRangeSettings.CardRangeSettings.Count > 0 && cardControl.Properties.IsCustomRange)
            {
                List<CardRangeSettings> cardRangeSettings = cardControl.Properties.CustomRangeSettings.CardRangeSettings.Where(i => i.RangeIcon != null && i.IsChecked == true).ToList();
                // Both folders are built by string concatenation with backslash separators.
                // ReportLocation is expected without a trailing separator, and BaseDirectory with
                // one.
                string imageFolder = ReportLocation + "\\Resources\\Image\\";
                string attachmentsFolder = AppDomain.CurrentDomain.BaseDirectory + "Attachments\\";

                foreach (var cardRangeSetting in cardRangeSettings)
                {
                    // An icon name that resolves outside the image folder or outside the
                    // Attachments folder, for example one climbing out with "..\", is skipped. Its
                    // RangeIcon is then left as it was and nothing is copied for it.
                    if (!IsPathInsideFolder(imageFolder, imageFolder + cardRangeSetting.RangeIcon) || !IsPathInsideFolder(attachmentsFolder, attachmentsFolder + cardRangeSetting.RangeIcon))
                    {
                        continue;
                    }

                    // Inside a web request the icon is served by URL from the Attachments folder.
                    // In any other context it is read from disk and embedded as a data URI.
                    if (HostingEnvironment.IsHosted && WebOperationContext.Current != null)
                    {
                        string srcFullPathOfImage = ReportLocation + "\\Resources\\Image\\" + cardRangeSetting.RangeIcon;
                        // Spaces are removed only from the copied file name and from the URL, so
                        // "low value.png" becomes "lowvalue.png", while the source path keeps the
                        // original name.
                        string imageName = Path.GetFileName(srcFullPathOfImage).Replace(" ", string.Empty);
                        string fullPathInAttachmentsDirectory = AppDomain.CurrentDomain.BaseDirectory + "Attachments\\" + imageName;
                        Uri uri = WebOperationContext.Current.IncomingRequest.UriTemplateMatch.BaseUri;
                        string baseuri = uri.ToString();
                        // Everything after the last slash of the request's base URI is replaced by
                        // /Attachments/ and the file name. The icon therefore resolves next to the
                        // service endpoint rather than below it.
                        path = baseuri.Substring(0, baseuri.LastIndexOf("/", StringComparison.CurrentCulture)) + "/Attachments/" + imageName;
                        // The copy is made only when no attachment of that name exists yet. The
                        // overwrite flag only matters if the file appears between the check and
                        // the copy.
                        if (!File.Exists(string.Empty + fullPathInAttachmentsDirectory))
                        {
                            File.Copy(string.Empty + srcFullPathOfImage, string.Empty + fullPathInAttachmentsDirectory, true);
                        }
                    }
                    else
                    {
                        // Outside a web request the icon is still copied into Attachments, under
                        // its original name with spaces kept. The image that is inlined, however,
                        // is loaded from the resource folder.
                        path = ReportLocation + "\\Resources\\Image\\" + cardRangeSetting.RangeIcon;
                        string fullPathInAttachmentsDirectory = string.Empty + AppDomain.CurrentDomain.BaseDirectory + "Attachments\\" + cardRangeSetting.RangeIcon;
                        if (!File.Exists(fullPathInAttachmentsDirectory))
                        {
                            File.Copy(string.Empty + path, fullPathInAttachmentsDirectory, true);
                        }
                        using (Image image = Image.FromFile(path))
                        {
                            using (MemoryStream m = new MemoryStream())
                            {
                                // Saving with the image's RawFormat keeps its own encoding. The
                                // bytes are then Base64-encoded after a fixed data URI prefix.
                                image.Save(m, image.RawFormat);
                                byte[] imageBytes = m.ToArray();
                                path = "data:image/png;base64," + Convert.ToBase64String(imageBytes);
                            }
                        }
                    }

                    // The rewritten value replaces the icon name on the card item's own range
                    // settings. Those settings are what ConfigInfo later sends as
                    // cardRangeSettings, and a second call then sees a URL or data URI instead of
                    // a file name.
                    cardRangeSetting.RangeIcon = path;
                }
            }

            // Visibility flags for the card parts. A card with no Version shows the actual,
            // secondary, primary and indicator parts regardless of its Show settings, while
            // compact view always follows its property.
            var allowFilterSettings = new Dictionary<string, bool>();
            var dashboardReport = this.DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(this.DashboardItem.ReportName);
            allowFilterSettings.Add("actualValue", string.IsNullOrEmpty(cardControl.Version) || cardControl.Properties.ShowActualValue);
            allowFilterSettings.Add("secondaryValue", string.IsNullOrEmpty(cardControl.Version) || cardControl.Properties.ShowSecondaryValue);
            allowFilterSettings.Add("primaryValue", string.IsNullOrEmpty(cardControl.Version) || cardControl.Properties.ShowPrimaryValue);
            allowFilterSettings.Add("indicator", string.IsNullOrEmpty(cardControl.Version) || cardControl.Properties.ShowIndicator);
            // These two flags come from the stored report, because the sparkline column has been
            // removed from the cloned report used for data.
            allowFilterSettings.Add("additionalValue", dashboardReport.ColumnElements.Any(i => i.AxisType == AxisType.AdditionalAxis));
            allowFilterSettings.Add("sparkline", dashboardReport.ColumnElements.Any(i => i.AxisType == AxisType.SparklineTooltip));
            allowFilterSettings.Add("compactView", cardControl.Properties.EnableCompactView);

            var cardPropertyDataSettings = new CardPropSettings();
            // The full settings block is built only when the request is not a load. A load request
            // gets only the Id.
            if (!IsLoad)
            {
                // Column names are upper-cased and stripped of spaces and parentheses, so
                // "Sum(Sales Amount)" becomes "SUMSALESAMOUNT". Format members come from the
                // actual value column if present, else the first row element, else "Number",
                // "auto", "default" and 2 decimal places. The additional-value members follow the
                // same order with their own column. cardSettings is dynamic, so every member read
                // below is bound at run time and a misspelt member fails only when this line runs.
                dynamic cardSettings = new
                {
                    ColumnInfo = new
                    {
                        ColumnName = report.ColumnElements.Count != 0 ? report.ColumnElements[0].UniqueColumnName.ToUpperInvariant().Replace(" ", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty) : null,
                        RowName = report.RowElements.Count != 0 ? report.RowElements[0].UniqueColumnName.ToUpperInvariant().Replace(" ", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty) : null,
                        Value = report.Calculations.Count != 0 ? report.Calculations[0].UniqueColumnName.ToUpperInvariant().Replace(" ", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty) : null,
                    },
                    DateTimeColumns = report.Calculations.Count != 0 && report.Calculations[0].DataType == "DateTime" ? report.Calculations[0].UniqueColumnName.ToUpperInvariant().Replace(" ", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty) : null,
                    IsMasterFilter = this.DashboardItem.IsMasterFilter,
                    ParameterColumns = parameterColumns,
                    Row = this.DashboardItem.Row,
                    Column = this.DashboardItem.Column,
                    Page = DashboardDataProcessor.GetPageNumber(this.DashboardItem.Row),
                    RowSpan = this.DashboardItem.RowSpan,
                    ColumnSpan = this.DashboardItem.ColumnSpan,
                    BackgroundType = cardControl.Properties.CardBGProperties?.PropertyType?.ToUpperInvariant() ?? string.Empty,
                    IsApplied = cardControl.Properties.IsApplied,
                    cardRangeSettings = cardControl.Properties.CustomRangeSettings,
                    IsCustomRange = cardControl.Properties.IsCustomRange,
                    UniformFontsize = cardControl.Properties.UniformFontSize,
                    Id = DashboardItem.ReportName,
                    Label = DashboardItem.Label,
                    AbbrevationType = actualValue != null ? actualValue.FormatProperties.Unit.ToString().ToUpperInvariant() : report.RowElements.Count > 0 ? report.RowElements[0].FormatProperties.Unit.ToString().ToUpperInvariant() : "auto",
                    ShowSubtitle = cardControl.Properties.ShowSubtitle,
                    Opacity = cardControl.Properties.CardBGProperties != null ? cardControl.Properties.CardBGProperties.Opacity : "1",
                    SubFontSize = cardControl.Properties.SubtitleTextFontSize,
                    SubColor = cardControl.Properties.SubtitleForeground,
                    SubText = cardControl.Properties.SubtitleText,
                    VariationType = cardControl.Properties.VariationType.ToUpperInvariant(),
                    Image = cardControl.Properties.CardBGProperties != null ? cardControl.Properties.CardBGProperties.ImageSource : string.Empty,
                    CardArrangeMentType = cardControl.Properties.ArrangementType,
                    CardArrangementCount = cardControl.Properties.CardArrangementCount,
                    ShowIndicatorOnly = cardControl.Properties.ShowIndicatorOnly,
                    higherValueGood = cardControl.Properties.HigherValueGood,
                    IsLinked = this.DashboardItem.IsLinked,
                    ControlLinkData = DashboardDataProcessor.GetControlLinkData(this.DashboardItem.IsLinked, this.DashboardItem.DashboardLinks, report.ColumnElements.Concat(report.RowElements).Concat(report.Calculations).ToList()),
                    Format = actualValue != null ? actualValue.Format.ToString() : report.RowElements.Count != 0 ? report.RowElements[0].Format.ToString() : "Number",
                    currencyCulture = DashboardDataProcessor.GetCustomCulture(actualValue != null ? actualValue.Format : report.RowElements.Count != 0 ? report.RowElements[0].Format : 0, actualValue != null ? actualValue.FormatProperties : report.RowElements.Count != 0 ? report.RowElements[0].FormatProperties : null).ToString(),
                    decimalPlaces = actualValue != null && actualValue.FormatProperties != null ? report.ColumnElements.Where(i => i.AxisType == AxisType.FactorValue).FirstOrDefault().FormatProperties.DecimalPoints : 2,
                    NegativeValueFormat = actualValue != null && actualValue.FormatProperties != null ? actualValue.FormatProperties.NegativeValueFormat.ToString().ToUpperInvariant() : "default",
                    Prefix = actualValue != null && actualValue.FormatProperties != null ? actualValue.FormatProperties.Prefix : string.Empty,
                    Suffix = actualValue != null && actualValue.FormatProperties != null ? actualValue.FormatProperties.Suffix : string.Empty,
                    SecondaryValueType = cardControl.Properties.TargetValueType == TargetValueType.Absolute ? "variance" : "target",
                    DecimalSeparator = report.ColumnElements.Count != 0 ? report.ColumnElements[0].FormatProperties.DecimalSeparator : null,
                    GroupSeparator = report.ColumnElements.Count != 0 ? report.ColumnElements[0].FormatProperties.GroupSeparator : null,
                    ActionSetting = this.DashboardDataProcessor.SetActionSettingValue(false),
                    AbbrevationTypeForAdditional = additionalValue != null ? additionalValue.FormatProperties.Unit.ToString().ToUpperInvariant() : "auto",
                    FormatForAdditional = additionalValue != null ? additionalValue.Format.ToString() : report.RowElements.Count != 0 ? report.RowElements[0].Format.ToString() : "Number",
                    currencyCultureForAdditional = DashboardDataProcessor.GetCustomCulture(additionalValue != null ? additionalValue.Format : report.RowElements.Count != 0 ? report.RowElements[0].Format : 0, additionalValue != null ? additionalValue.FormatProperties : report.RowElements.Count != 0 ? report.RowElements[0].FormatProperties : null).ToString(),
                    decimalPlacesForAdditional = additionalValue != null && additionalValue.FormatProperties != null ? additionalValue.FormatProperties.DecimalPoints : 2,
                    NegativeValueFormatForAdditional = additionalValue != null && additionalValue.FormatProperties != null ? additionalValue.FormatProperties.NegativeValueFormat.ToString().ToUpperInvariant() : "default",
                    PrefixForAdditional = additionalValue != null && additionalValue.FormatProperties != null ? additionalValue.FormatProperties.Prefix : string.Empty,
                    SuffixForAdditional = additionalValue != null && additionalValue.FormatProperties != null ? additionalValue.FormatProperties.Suffix : string.Empty,
                    CustomVisibility = allowFilterSettings,
                    PrimaryValueAlignment = string.IsNullOrEmpty(cardControl.Version) || cardControl.Properties.PrimaryValueAlignment == null ? "right" : cardControl.Properties.PrimaryValueAlignment.ToLowerInvariant(),
                    SecondaryValueAlignment = string.IsNullOrEmpty(cardControl.Version) || cardControl.Properties.SecondaryValueAlignment == null ? "right" : cardControl.Properties.SecondaryValueAlignment.ToLowerInvariant()
                };
                // Each member is copied into the typed CardPropSettings. Empty ActionSetting,
                // ParameterColumns and CustomVisibility collections become null, so the
                // NullValueHandling.Ignore setting below leaves them out of the JSON entirely.
                cardPropertyDataSettings.Id = cardSettings.Id;
                cardPropertyDataSettings.ColumnInfo = cardSettings.ColumnInfo;
                cardPropertyDataSettings.Page = cardSettings.Page;
                cardPropertyDataSettings.AbbrevationType = cardSettings.AbbrevationType;
                cardPropertyDataSettings.ActionSetting = cardSettings.ActionSetting.Count > 0 ? cardSettings.ActionSetting : null;
                cardPropertyDataSettings.BackgroundType = cardSettings.BackgroundType;
                cardPropertyDataSettings.CardArrangementCount = cardSettings.CardArrangementCount;
                cardPropertyDataSettings.CardArrangeMentType = cardSettings.CardArrangeMentType;
                cardPropertyDataSettings.Column = cardSettings.Column;
                cardPropertyDataSettings.ColumnSpan = cardSettings.ColumnSpan;
                cardPropertyDataSettings.ControlLinkData = cardSettings.ControlLinkData;
                cardPropertyDataSettings.CurrencyCulture = cardSettings.currencyCulture;
                cardPropertyDataSettings.DateTimeColumns = cardSettings.DateTimeColumns;
                cardPropertyDataSettings.DecimalPlaces = cardSettings.decimalPlaces;
                cardPropertyDataSettings.DecimalSeparator = cardSettings.DecimalSeparator;
                cardPropertyDataSettings.Format = cardSettings.Format;
                cardPropertyDataSettings.GroupSeparator = cardSettings.GroupSeparator;
                cardPropertyDataSettings.HigherValueGood = cardSettings.higherValueGood;
                cardPropertyDataSettings.Id = cardSettings.Id;
                cardPropertyDataSettings.Image = cardSettings.Image;
                cardPropertyDataSettings.IsLinked = cardSettings.IsLinked;
                cardPropertyDataSettings.IsMasterFilter = cardSettings.IsMasterFilter;
                cardPropertyDataSettings.Label = cardSettings.Label;
                cardPropertyDataSettings.NegativeValueFormat = cardSettings.NegativeValueFormat;
                cardPropertyDataSettings.Opacity = cardSettings.Opacity;
                cardPropertyDataSettings.ParameterColumns = cardSettings.ParameterColumns.Count > 0 ? cardSettings.ParameterColumns : null;
                cardPropertyDataSettings.Prefix = cardSettings.Prefix;
                cardPropertyDataSettings.Row = cardSettings.Row;
                cardPropertyDataSettings.RowSpan = cardSettings.RowSpan;
                cardPropertyDataSettings.SecondaryValueType = cardSettings.SecondaryValueType;
                cardPropertyDataSettings.ShowIndicatorOnly = cardSettings.ShowIndicatorOnly;
                cardPropertyDataSettings.ShowSubtitle = cardSettings.ShowSubtitle;
                cardPropertyDataSettings.SubColor = cardSettings.SubColor;
                cardPropertyDataSettings.SubFontSize = cardSettings.SubFontSize;
                cardPropertyDataSettings.SubText = cardSettings.SubText;
                cardPropertyDataSettings.Suffix = cardSettings.Suffix;
                cardPropertyDataSettings.VariationType = cardSettings.VariationType;
                cardPropertyDataSettings.cardRangeSettings = cardSettings.cardRangeSettings;
                cardPropertyDataSettings.IsCustomRange = cardSettings.IsCustomRange;
                cardPropertyDataSettings.IsApplied = cardSettings.IsApplied;
                cardPropertyDataSettings.UniformFontsize = cardSettings.UniformFontsize;
                cardPropertyDataSettings.AbbrevationTypeForAdditional = cardSettings.AbbrevationTypeForAdditional;
                cardPropertyDataSettings.FormatForAdditional = cardSettings.FormatForAdditional;
                cardPropertyDataSettings.currencyCultureForAdditional = cardSettings.currencyCultureForAdditional;
                cardPropertyDataSettings.decimalPlacesForAdditional = cardSettings.decimalPlacesForAdditional;
                cardPropertyDataSettings.NegativeValueFormatForAdditional = cardSettings.NegativeValueFormatForAdditional;
                cardPropertyDataSettings.PrefixForAdditional = cardSettings.PrefixForAdditional;
                cardPropertyDataSettings.SuffixForAdditional = cardSettings.SuffixForAdditional;
                cardPropertyDataSettings.CustomVisibility = cardSettings.CustomVisibility.Count > 0 ? cardSettings.CustomVisibility : null;
                cardPropertyDataSettings.PrimaryValueAlignment = cardSettings.PrimaryValueAlignment;
                cardPropertyDataSettings.SecondaryValueAlignment = cardSettings.SecondaryValueAlignment;
                // ConfigInfo is stored as a compact JSON string inside the dictionary, with no
                // indentation and with null members omitted.
                outputDictionary.Add("ConfigInfo", JsonConvert.SerializeObject(cardPropertyDataSettings, Newtonsoft.Json.Formatting.None, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore }));
            }
            else
            {
                // Only Id is set on load. Other reference members stay null and are dropped, while
                // value-type members keep their defaults.
                cardPropertyDataSettings.Id = DashboardItem.ReportName;
                outputDictionary.Add("ConfigInfo", JsonConvert.SerializeObject(cardPropertyDataSettings, Newtonsoft.Json.Formatting.None, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore }));
            }

            return outputDictionary;
        }

        /// <summary>
        /// Method to update selected values for old reports
        /// </summary>
        /// <param name="report">relational report instance</param> 
        public void UpdateOldReports(RelationalReport report, object dashboardItem)
        {
            // Runs only for a card that has no SelectedFilterValues yet but still carries values
            // in Properties.SelectedValues. VersionCompatibility converts those against the given
            // report into the list form. dashboardItem must be a CardItem.
            var previousItem = dashboardItem as CardItem;
            if ((previousItem.SelectedFilterValues == null || previousItem.SelectedFilterValues.Count == 0) && (previousItem.Properties.SelectedValues != null && previousItem.Properties.SelectedValues.Count > 0))
            {
                // The list is created when absent, so the AddRange below always has a target.
                if (previousItem.SelectedFilterValues == null)
                {
                    previousItem.SelectedFilterValues = new List<SelectedFilterValue>();
                }

                previousItem.SelectedFilterValues.Clear();
                previousItem.SelectedFilterValues.AddRange(VersionCompatibility.UpdateSelectedFilterValues(previousItem, report));
            }
        }

        /// <summary>
        /// Method which used to get the filter panel data of widgets
        /// </summary>
        /// <returns>Returns dictionary</returns>
        public Dictionary<string, object> GetFilterPanelData()
        {
            // The card supplies no filter panel data, and this member of the interface returns
            // null.
            return null;
        }

        /// <summary>
        /// Renames the item's Name and ReportName, and the report passed in, to the name
        /// VersionCompatibility derives from the current Name. report must not be null.
        /// GetCardDataOnDemand calls this on its cloned report before any query.
        /// </summary>
        public void UpdateReportName(RelationalReport report)
        {
            var previousItem = DashboardItem as CardItem;
            string newReportName = VersionCompatibility.UpdateControlName(previousItem.Name);
            previousItem.Name = newReportName;
            previousItem.ReportName = newReportName;
            report.ReportName = newReportName;
        }

        /// <summary>
        /// Method to get the Card widget data
        /// </summary>
        /// <returns>Dictionary of Widget data</returns>
        private Dictionary<string, object> GetCardDataOnDemand(DashboardItem dashboardItem, Dictionary<string, object> dict, out CardItem cardControl, out RelationalReport report)
        {
            // cardControl is taken from this.DashboardItem, not from the dashboardItem parameter.
            // GetData passes the same item, so both refer to one card.
            cardControl = this.DashboardItem as CardItem;
            RelationalReport relationalReport = null;
            string actualValue = string.Empty;
            string additionalValue = string.Empty;
            string secondaryValue = string.Empty;
            string defaultValue = string.Empty;
            string data = string.Empty;
            DataTable dataTables = null;
            DataTable sparklineTable = null;
            // Without a data source, a configured control or a data engine, the processor's
            // not-configured dictionary is returned in place of dict and report is null.
            if (cardControl.DataSource == null || !cardControl.IsControlConfigured || this.DashboardDataProcessor.DataEngine == null)
            {
                report = null;
                return this.DashboardDataProcessor.SetWidgetNotConfigured(dashboardItem);
            }

            RelationalReport dashboardReport = this.DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(this.DashboardItem.ReportName);
            // The stored report is cloned so that removing the sparkline column and changing column
            // types below does not alter the dashboard definition.
            relationalReport = dashboardReport?.Clone() as RelationalReport;
            // The sparkline column feeds only the sparkline, which is queried separately below; it is
            // removed here so it does not split the card values.
            relationalReport?.ColumnElements?.Remove(relationalReport?.ColumnElements.FirstOrDefault(i => i != null && i.AxisType == AxisType.SparklineTooltip));
           
            // The rename runs before the queries, so the lookups by DashboardItem.ReportName in
            // GetProcessedCardData already use the updated name.
            this.UpdateReportName(relationalReport);
            // With no value or row column left, for example when the card's only column was the
            // sparkline, there is nothing to show. A shared data source raises a ServerException,
            // and any other source gets the not-configured result.
            if (relationalReport.ColumnElements.Count == 0 && relationalReport.RowElements.Count == 0)
            {
                report = null;
                if (this.DashboardDataProcessor.HasSharedDataSource)
                {
                    throw new ServerException(Syncfusion.DashboardService.Properties.Resources.ServerError);
                }
                else
                {
                    return this.DashboardDataProcessor.SetWidgetNotConfigured(dashboardItem);
                }
            }

            // Every row and column element is queried as a measure value, both on this clone and
            // on the clone in GetProcessedCardData.
            relationalReport.RowElements.ForEach(i => i.ColumnType = FieldType.MeasureValues);
            relationalReport.ColumnElements.ForEach(i => i.ColumnType = FieldType.MeasureValues);
            List<SchemaInfo> originalReportColumns = new List<SchemaInfo>();
            var aggregations = relationalReport.Calculations;
            // A calculation splits the card into one entry per member, so virtual scrolling is
            // turned on and the server date and time formats are applied to the calculation
            // columns before querying.
            if (relationalReport.Calculations.Count > 0)
            {
                VirtualScrollingSettings.IsVirtualScrolling = true;
                this.DashboardDataProcessor.VirtualScrollingSettings = VirtualScrollingSettings;

                this.DashboardDataProcessor.UpdateServerDateTimeFormat(relationalReport.Calculations);
            }

            // The first query, with isDefault false, feeds the card entries. The second, with
            // isDefault true, feeds the DefaultData totals. The out list from the first call is
            // overwritten by the second.
            var dataTable = this.GetProcessedCardData(dashboardItem, out originalReportColumns, false);
            dataTables = this.GetProcessedCardData(dashboardItem, out originalReportColumns, true);
            // Custom date formatting is applied only to the card table. In the per-member branch
            // the popup reads the formatted text from the column named with a _DisplayValue
            // suffix.
            if (relationalReport.Calculations.Count > 0 && relationalReport.Calculations[0].IsCustomDateApplied)
            {
                dataTable = RelationalEngine.AdvancedCustomDateFormatValues(dataTable, aggregations);
            }

            // Both schemas are taken from the stored report, because the clone has already lost
            // its sparkline column.
            var columnElementschema = dashboardReport?.ColumnElements?.FirstOrDefault(i => i.AxisType == AxisType.SparklineTooltip);
            var rowElementschema = dashboardReport?.ColumnElements?.FirstOrDefault(i => i.AxisType == AxisType.FactorValue);
            // A sparkline needs both a sparkline column for its points and a FactorValue column for
            // its values.
            if (columnElementschema != null && rowElementschema != null)
            {
                List<SchemaInfo> filterColumn = new List<SchemaInfo>();
                // Clones keep the stored schemas unchanged while the value column is sorted
                // descending and the sparkline column's axis type is changed.
                var indexCalSchema = rowElementschema.Clone() as SchemaInfo;
                indexCalSchema.SortDirection = SortDirection.Descending;
                filterColumn.Add(indexCalSchema);
                var rowSchema = columnElementschema.Clone() as SchemaInfo;
                // The sparkline column is queried as a FactorValue, so each axis point comes back as
                // its own row.
                rowSchema.AxisType = AxisType.FactorValue;
                filterColumn.Add(rowSchema);
                // The first calculation is added to the query so that getSparkLineValue can split
                // the sparkline rows per series member.
                if (dashboardReport.Calculations.Count > 0)
                {
                    filterColumn.Add(dashboardReport.Calculations[0]);
                }
                // The sparkline passes the filters the card's value passes (initial, own and master filters).
                sparklineTable = this.DashboardDataProcessor.DataEngine?.GetDataFromMainSource(dashboardReport, filterColumn, this.DashboardDataProcessor.GetFilterColumnsRevamp(this.DashboardDataProcessor.DataEngine, dashboardItem.ReportName));
            }

            List<object> cardData = new List<object>();
            // Column names used to read the rows. Each one falls back to the CardActualText string
            // when its role is missing, so none of them is null even when the value it names is
            // never read.
            var columnElement = relationalReport.ColumnElements.Count == 0 || relationalReport.ColumnElements.Where(i => i.AxisType == AxisType.FactorValue).FirstOrDefault() == null ? ResourceWrapper.ResourceWrapper("CardActualText") : relationalReport.ColumnElements.Where(i => i.AxisType == AxisType.FactorValue).FirstOrDefault().UniqueColumnName;
            var rowElement = relationalReport.RowElements.Count != 0 ? relationalReport.RowElements[0].UniqueColumnName : ResourceWrapper.ResourceWrapper("CardActualText");
            var libraryElement = relationalReport.ColumnElements.Count == 0 || relationalReport.ColumnElements.Where(i => i.AxisType == AxisType.AdditionalAxis).FirstOrDefault() == null ? ResourceWrapper.ResourceWrapper("CardActualText") : relationalReport.ColumnElements.Where(i => i.AxisType == AxisType.AdditionalAxis).FirstOrDefault().UniqueColumnName;
            // Card entries and DefaultData are produced only when a table came back and at least
            // one value or row column exists. Otherwise only DynamicData is added below.
            if (dataTable != null && (relationalReport.ColumnElements.Count > 0 || relationalReport.RowElements.Count > 0))
            {
                // Each card's label: the value's summary and caption (empty with no value).
                var factorValue = relationalReport.ColumnElements.FirstOrDefault(i => i.AxisType == AxisType.FactorValue);
                // For example, a summed Sales column gives the aggregation text returned for Sum
                // followed by the caption "Sales".
                var labelText = factorValue == null ? string.Empty : DashboardDataProcessor.GetAggregationText(factorValue, this.DashboardDataProcessor.DataEngine.ConnectionType, true) + factorValue.Caption;
                // Without a calculation there is a single card read from the first row. A missing
                // role gives an empty string, and an empty cell gives "0".
                if (relationalReport.Calculations.Count == 0)
                {
                    // A DBNull cell prints as an empty string, so a FactorValue column whose first
                    // row is null shows "0". With no rows the value is empty rather than "0".
                    actualValue = relationalReport.ColumnElements.Count > 0 && dataTable.Rows.Count != 0 && relationalReport.ColumnElements.Where(i => i.AxisType == AxisType.FactorValue).FirstOrDefault() != null ? string.IsNullOrEmpty(dataTable.Rows[0][columnElement].ToString()) ? 0.ToString(CultureInfo.InvariantCulture) : dataTable.Rows[0][columnElement].ToString() : string.Empty;
                    secondaryValue = relationalReport.RowElements.Count > 0 && dataTable.Rows.Count != 0 ? string.IsNullOrEmpty(dataTable.Rows[0][rowElement].ToString()) ? 0.ToString(CultureInfo.InvariantCulture) : dataTable.Rows[0][rowElement].ToString() : string.Empty;
                    // The header popup uses the header text and ShowCustomHeader here. The
                    // sparkline entry is null when the stored report has no sparkline column, and
                    // its Data is null when the sparkline query returned no rows.
                    cardData.Add(new
                    {
                        label = new
                        {
                            text = labelText,
                            value = actualValue,
                            valueFontSize = cardControl.Properties.ActualValueTextFontSize,
                            valueColor = string.IsNullOrWhiteSpace(cardControl.Properties.ActualValueForeground) ? string.Empty : cardControl.Properties.ActualValueForeground,
                            ValueAlignment = cardControl.Properties.ActualValueTextAlignment == null ? string.Empty : cardControl.Properties.ActualValueTextAlignment.ToLowerInvariant(),
                            ValuePrefix = string.IsNullOrWhiteSpace(cardControl.Properties.ActualValuePrefix) ? string.Empty : cardControl.Properties.ActualValuePrefix
                        },
                        valueLabel = new
                        {
                            text = (relationalReport.ColumnElements.Count > 0 && relationalReport.ColumnElements.Where(i => i.AxisType == AxisType.AdditionalAxis).FirstOrDefault() != null ? DashboardDataProcessor.GetAggregationText(relationalReport.ColumnElements.Where(i => i.AxisType == AxisType.AdditionalAxis).FirstOrDefault(), this.DashboardDataProcessor.DataEngine.ConnectionType, true) + relationalReport.ColumnElements.Where(i => i.AxisType == AxisType.AdditionalAxis).FirstOrDefault().Caption : string.Empty),
                            value = relationalReport.ColumnElements.Count > 0 && dataTable.Rows.Count != 0 && relationalReport.ColumnElements.Where(i => i.AxisType == AxisType.AdditionalAxis).FirstOrDefault() != null ? string.IsNullOrEmpty(dataTable.Rows[0][libraryElement].ToString()) ? 0.ToString(CultureInfo.InvariantCulture) : dataTable.Rows[0][libraryElement].ToString() : string.Empty,
                            valueFontSize = cardControl.Properties.ActualValueTextFontSize,
                            valueColor = string.IsNullOrWhiteSpace(cardControl.Properties.ActualValueForeground) ? string.Empty : cardControl.Properties.ActualValueForeground,
                            ValueAlignment = cardControl.Properties.AdditionalValueAlignment == null ? string.Empty : cardControl.Properties.AdditionalValueAlignment.ToLowerInvariant()
                        },
                        indicatorLabel = new
                        {
                            text = relationalReport.RowElements.Count > 0 ? DashboardDataProcessor.GetAggregationText(relationalReport.RowElements[0], this.DashboardDataProcessor.DataEngine.ConnectionType, true) + relationalReport.RowElements[0].Caption : string.Empty,
                            value = secondaryValue,
                            labelFontSize = string.IsNullOrWhiteSpace(cardControl.Properties.HeaderTextFontSize) ? string.Empty : cardControl.Properties.HeaderTextFontSize,
                            labelColor = string.IsNullOrWhiteSpace(cardControl.Properties.HeaderForeground) ? string.Empty : cardControl.Properties.HeaderForeground,
                            labelPrefix = string.IsNullOrWhiteSpace(cardControl.Properties.TargetValuePrefix) ? string.Empty : cardControl.Properties.TargetValuePrefix,
                        },
                        popuptext = new
                        {
                            text = cardControl.Properties.HeaderText,
                            color = string.IsNullOrWhiteSpace(cardControl.Properties.HeaderForeground) ? string.Empty : cardControl.Properties.HeaderForeground,
                            showPopUp = cardControl.Properties.ShowCustomHeader,
                            popupFontSize = cardControl.Properties.HeaderTextFontSize,
                        },
                        popup = new
                        {
                            fontSize = cardControl.Properties.HeaderTextFontSize,
                            placement = cardControl.Properties.HeaderTextAlignment != null ? cardControl.Properties.HeaderTextAlignment.ToUpperInvariant() : "left",
                            showPopup = cardControl.Properties.ShowHeader,
                        },
                        sparkline = dashboardReport?.ColumnElements?.FirstOrDefault(i => i.AxisType == AxisType.SparklineTooltip) == null ? null : new Syncfusion.Dashboard.Base.Serialization.SparklineSettings()
                        {
                            Data = sparklineTable != null && sparklineTable.Rows.Count != 0 ? this.getSparkLineValue(string.Empty, sparklineTable, dashboardReport) : null,
                            Type = cardControl.Properties.SparklineSettings.Type,
                            ShowMarker = cardControl.Properties.SparklineSettings.ShowMarker,
                            LowValueColor = cardControl.Properties.SparklineSettings.LowValueColor,
                            HighValueColor = cardControl.Properties.SparklineSettings.HighValueColor,
                            Opacity = cardControl.Properties.SparklineSettings.Opacity,
                            SparklineName = dashboardReport.ColumnElements.Where(i => i.AxisType == AxisType.SparklineTooltip).FirstOrDefault().Caption
                        }
                    });
                }
                else
                {
                    VirtualScrollingSettings.IsVirtualScrolling = true;
                    this.DashboardDataProcessor.VirtualScrollingSettings = VirtualScrollingSettings;
                    // The calculation column identifies each card, and its _DisplayValue companion
                    // carries the custom-formatted date text.
                    string idenifier = aggregations[0].UniqueColumnName;
                    string DateForIndentifier = aggregations[0].UniqueColumnName + "_DisplayValue";
                    foreach (DataRow dataRow in dataTable.Rows)
                    {
                        // Each row gives its own actual, secondary and additional values, with "0"
                        // for empty cells and an empty string when the role is absent.
                        actualValue = factorValue != null ? string.IsNullOrEmpty(dataRow[columnElement].ToString()) ? 0.ToString(CultureInfo.InvariantCulture) : dataRow[columnElement].ToString() : string.Empty;
                        secondaryValue = relationalReport.RowElements.Count > 0 ? string.IsNullOrEmpty(dataRow[rowElement].ToString()) ? 0.ToString(CultureInfo.InvariantCulture) : dataRow[rowElement].ToString() : string.Empty;
                        additionalValue = relationalReport.ColumnElements.Count > 0 && dataTable.Rows.Count != 0 && relationalReport.ColumnElements.Where(i => i.AxisType == AxisType.AdditionalAxis).FirstOrDefault() != null ? string.IsNullOrEmpty(dataRow[libraryElement].ToString()) ? 0.ToString(CultureInfo.InvariantCulture) : dataRow[libraryElement].ToString() : string.Empty;
                        // The popup label shows "(Null)" for a DBNull member and "(Blanks)" for an
                        // empty one, so a row whose member is "" reads "(Blanks)". In this branch
                        // the popup is always shown, and the sparkline keeps only that member's
                        // points.
                        cardData.Add(new
                        {
                            label = new
                            {
                                text = labelText,
                                value = actualValue,
                                valueFontSize = cardControl.Properties.ActualValueTextFontSize,
                                valueColor = string.IsNullOrWhiteSpace(cardControl.Properties.ActualValueForeground) ? string.Empty : cardControl.Properties.ActualValueForeground,
                                ValueAlignment = cardControl.Properties.ActualValueTextAlignment == null ? string.Empty : cardControl.Properties.ActualValueTextAlignment.ToLowerInvariant(),
                                ValuePrefix = string.IsNullOrWhiteSpace(cardControl.Properties.ActualValuePrefix) ? string.Empty : cardControl.Properties.ActualValuePrefix
                            },
                            indicatorLabel = new
                            {
                                text = relationalReport.RowElements.Count > 0 ? DashboardDataProcessor.GetAggregationText(relationalReport.RowElements[0], this.DashboardDataProcessor.DataEngine.ConnectionType, true) + relationalReport.RowElements[0].Caption : string.Empty,
                                value = secondaryValue,
                                labelFontSize = string.IsNullOrWhiteSpace(cardControl.Properties.HeaderTextFontSize) ? string.Empty : cardControl.Properties.HeaderTextFontSize,
                                labelColor = string.IsNullOrWhiteSpace(cardControl.Properties.HeaderForeground) ? string.Empty : cardControl.Properties.HeaderForeground,
                                labelPrefix = string.IsNullOrWhiteSpace(cardControl.Properties.TargetValuePrefix) ? string.Empty : cardControl.Properties.TargetValuePrefix,
                            },
                            valueLabel = new
                            {
                                text = (relationalReport.ColumnElements.Count > 0 && relationalReport.ColumnElements.Where(i => i.AxisType == AxisType.AdditionalAxis).FirstOrDefault() != null ? DashboardDataProcessor.GetAggregationText(relationalReport.ColumnElements.Where(i => i.AxisType == AxisType.AdditionalAxis).FirstOrDefault(), this.DashboardDataProcessor.DataEngine.ConnectionType, true) + relationalReport.ColumnElements.Where(i => i.AxisType == AxisType.AdditionalAxis).FirstOrDefault().Caption : string.Empty),
                                value = additionalValue,
                                valueFontSize = cardControl.Properties.ActualValueTextFontSize,
                                valueColor = string.IsNullOrWhiteSpace(cardControl.Properties.ActualValueForeground) ? string.Empty : cardControl.Properties.ActualValueForeground,
                                ValueAlignment = cardControl.Properties.AdditionalValueAlignment == null ? string.Empty : cardControl.Properties.AdditionalValueAlignment.ToLowerInvariant()
                            },
                            popuptext = new
                            {
                                label = dataRow[idenifier] is DBNull || dataRow[idenifier] == null ? "(Null)" : string.IsNullOrEmpty(dataRow[idenifier].ToString()) ? "(Blanks)" : dataRow[idenifier].ToString(),
                                dateLabel = relationalReport.Calculations.Count > 0 && relationalReport.Calculations[0].IsCustomDateApplied ? dataRow[DateForIndentifier] is DBNull || dataRow[DateForIndentifier] == null ? "(Null)" : string.IsNullOrEmpty(dataRow[DateForIndentifier].ToString()) ? "(Blanks)" : dataRow[DateForIndentifier].ToString() : string.Empty,
                                color = string.IsNullOrWhiteSpace(cardControl.Properties.HeaderForeground) ? string.Empty : cardControl.Properties.HeaderForeground,
                                showPopUp = true,
                                popupFontSize = cardControl.Properties.HeaderTextFontSize,
                            },
                            popup = new
                            {
                                fontSize = cardControl.Properties.HeaderTextFontSize,
                                placement = cardControl.Properties.HeaderTextAlignment != null ? cardControl.Properties.HeaderTextAlignment.ToUpperInvariant() : "left",
                                showPopup = cardControl.Properties.ShowHeader,
                            },
                            sparkline = dashboardReport?.ColumnElements?.FirstOrDefault(i => i.AxisType == AxisType.SparklineTooltip) == null ? null : new Syncfusion.Dashboard.Base.Serialization.SparklineSettings()
                            {
                                Data = sparklineTable != null && sparklineTable.Rows.Count != 0 ? this.getSparkLineValue(dataRow[idenifier].ToString(), sparklineTable, dashboardReport) : null,
                                Type = cardControl.Properties.SparklineSettings.Type,
                                ShowMarker = cardControl.Properties.SparklineSettings.ShowMarker,
                                LowValueColor = cardControl.Properties.SparklineSettings.LowValueColor,
                                HighValueColor = cardControl.Properties.SparklineSettings.HighValueColor,
                                Opacity = cardControl.Properties.SparklineSettings.Opacity,
                                SparklineName = dashboardReport.ColumnElements.Where(i => i.AxisType == AxisType.SparklineTooltip).FirstOrDefault().Caption
                            }
                        });
                    }
                }
                // report is assigned here and again at the end, so the caller receives the clone
                // on every path that gets past the configuration checks.
                report = relationalReport;
                // The FactorValue column, when present, is the value whose total becomes
                // DefaultData.
                var dateTimeDetail = null as SchemaInfo;
                if (relationalReport.ColumnElements.Count > 0)
                {
                    dateTimeDetail = relationalReport.ColumnElements.FirstOrDefault(i => i.AxisType == AxisType.FactorValue);
                }

                // The branches below pick how the default total is found. With a calculation it is
                // aggregated over all default rows by summary type; without one the first default
                // row is read, and 0 is used when there is no row. The first matching branch wins,
                // and a card with none of these shapes gets no DefaultData.
                if (relationalReport.Calculations.Count > 0 && relationalReport.RowElements.Count > 0 && dateTimeDetail != null)
                {
                    data = GetDefaultValues(dataTables, dateTimeDetail.SummaryType, dateTimeDetail.UniqueColumnName);
                    defaultValue = GetDefaultValues(dataTables, relationalReport.RowElements.First().SummaryType, relationalReport.RowElements.First().UniqueColumnName);
                    // With an "absolute" variation type, DefaultData is the value total minus the
                    // row total, for example 120 - 100 = "20". Otherwise it is the value total
                    // itself. The match is case-sensitive on the lower-case word.
                    this.DashboardDataProcessor.cardDefaultValue = cardControl.Properties.VariationType.Contains("absolute") ? (Convert.ToDouble(data) - Convert.ToDouble(defaultValue)).ToString() : data;
                    dict.Add("DefaultData", this.DashboardDataProcessor.Serializer.Serialize(Convert.ToDouble(this.DashboardDataProcessor.cardDefaultValue)));
                }
                else if (relationalReport.Calculations.Count > 0 && dateTimeDetail != null && relationalReport.RowElements.Count == 0)
                {
                    // Calculation with a value column but no row column: DefaultData is the value
                    // column aggregated by its own summary type.
                    this.DashboardDataProcessor.cardDefaultValue = GetDefaultValues(dataTables, dateTimeDetail.SummaryType, dateTimeDetail.UniqueColumnName);
                    dict.Add("DefaultData", this.DashboardDataProcessor.Serializer.Serialize(Convert.ToDouble(this.DashboardDataProcessor.cardDefaultValue)));
                }
                else if (relationalReport.Calculations.Count > 0 && relationalReport.RowElements.Count > 0 && relationalReport.ColumnElements.Count == 0)
                {
                    // Calculation with only row columns: DefaultData is the first row column
                    // aggregated by its summary type.
                    this.DashboardDataProcessor.cardDefaultValue = GetDefaultValues(dataTables, relationalReport.RowElements.First().SummaryType, relationalReport.RowElements.First().UniqueColumnName);
                    dict.Add("DefaultData", this.DashboardDataProcessor.Serializer.Serialize(Convert.ToDouble(this.DashboardDataProcessor.cardDefaultValue)));
                }
                else if (dateTimeDetail != null && relationalReport.RowElements.Count > 0)
                {
                    // Without a calculation the default table is read directly from its first row.
                    // Empty cells or an empty table give "0", so a value of 150 against a target
                    // of 100 gives 50 for an absolute variation.
                    data = relationalReport.ColumnElements.Count > 0 && dataTables.Rows.Count != 0 ? string.IsNullOrEmpty(dataTables.Rows[0][columnElement].ToString()) ? 0.ToString(CultureInfo.InvariantCulture) : dataTables.Rows[0][columnElement].ToString() : 0.ToString(CultureInfo.InvariantCulture);
                    defaultValue = relationalReport.RowElements.Count > 0 && dataTables.Rows.Count != 0 ? string.IsNullOrEmpty(dataTables.Rows[0][rowElement].ToString()) ? 0.ToString(CultureInfo.InvariantCulture) : dataTables.Rows[0][rowElement].ToString() : 0.ToString(CultureInfo.InvariantCulture);
                    this.DashboardDataProcessor.cardDefaultValue = cardControl.Properties.VariationType.Contains("absolute") ? (Convert.ToDouble(data) - Convert.ToDouble(defaultValue)).ToString() : data;
                    dict.Add("DefaultData", this.DashboardDataProcessor.Serializer.Serialize(Convert.ToDouble(this.DashboardDataProcessor.cardDefaultValue)));
                }
                else if (dateTimeDetail != null && relationalReport.RowElements.Count == 0)
                {
                    // A value column without row columns gives its first default cell as
                    // DefaultData, or "0" when the table is empty.
                    data = relationalReport.ColumnElements.Count > 0 && dataTables.Rows.Count != 0 ? string.IsNullOrEmpty(dataTables.Rows[0][columnElement].ToString()) ? 0.ToString(CultureInfo.InvariantCulture) : dataTables.Rows[0][columnElement].ToString() : 0.ToString(CultureInfo.InvariantCulture);
                    this.DashboardDataProcessor.cardDefaultValue = data;
                    dict.Add("DefaultData", this.DashboardDataProcessor.Serializer.Serialize(Convert.ToDouble(this.DashboardDataProcessor.cardDefaultValue)));
                }
                else if (relationalReport.ColumnElements.Count == 0 && relationalReport.RowElements.Count > 0)
                {
                    // Only row columns: the first row column's first default cell becomes
                    // DefaultData.
                    defaultValue = relationalReport.RowElements.Count > 0 && dataTables.Rows.Count != 0 ? string.IsNullOrEmpty(dataTables.Rows[0][rowElement].ToString()) ? 0.ToString(CultureInfo.InvariantCulture) : dataTables.Rows[0][rowElement].ToString() : 0.ToString(CultureInfo.InvariantCulture);
                    this.DashboardDataProcessor.cardDefaultValue = defaultValue;
                    dict.Add("DefaultData", this.DashboardDataProcessor.Serializer.Serialize(Convert.ToDouble(this.DashboardDataProcessor.cardDefaultValue)));
                }
                // Data holds every card entry built above, one entry without a calculation and one
                // per calculation row with it.
                dict.Add("Data", this.DashboardDataProcessor.Serializer.Serialize(cardData));
            }

            // Only the first selected filter's column is reported, upper-cased. The values are
            // sent converted, on clones, so the item keeps its own.
            var selectedValue = string.Empty;
            var selectedFilterValues = dashboardItem.SelectedFilterValues;
            if (dashboardItem.SelectedFilterValues != null && dashboardItem.SelectedFilterValues.Count > 0)
            {
                selectedFilterValues = dashboardItem.SelectedFilterValues.Select(i => i.Clone() as SelectedFilterValue).ToList();
                // Dates in the cloned values are converted using the server date and time formats,
                // leaving the item's own values untouched.
                DashboardDataProcessor.SetCurrentCultureStandardDateFormat(selectedFilterValues, this.DashboardDataProcessor.ServerDateFormat, this.DashboardDataProcessor.ServerTimeFormat);
                selectedValue = selectedFilterValues[0].UniqueColumnName.ToUpperInvariant();
            }

            // DynamicData is always added. With no selection, ColumnName is empty and
            // SelectedValues is the item's own list, which may be null or empty.
            dict.Add("DynamicData", this.DashboardDataProcessor.Serializer.Serialize(new { ColumnName = selectedValue, SelectedValues = selectedFilterValues }));
            report = relationalReport;
            return dict;
        }

        /// <summary>
        /// Both paths are resolved with Path.GetFullPath, and the base folder gets exactly one
        /// trailing separator before a case-insensitive prefix test. For example, base C:\App\Img
        /// accepts C:\App\Img\a.png but rejects C:\App\Img2\a.png, because of the separator.
        /// </summary>
        private static bool IsPathInsideFolder(string baseFolder, string fullPath)
        {
            string root = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(fullPath).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Aggregates one column of the table in memory to match the card's summary type. Null
        /// cells count as zero, so they lower Average and can change Min and Max. Count is the row
        /// count, nulls included. Unknown types fall back to Sum. A table with no rows gives 0.
        /// </summary>
        private static string GetDefaultValues(DataTable dataTable, SummaryType summaryType, string columnName)
        {
            var defaultValue = string.Empty;
            if (dataTable.Rows.Count == 0)
            {
                return 0.ToString(CultureInfo.InvariantCulture);
            }

            switch (summaryType)
            {
                case SummaryType.Sum:
                    defaultValue = dataTable.AsEnumerable().Sum(x => x.IsNull(columnName) ? decimal.Zero : Convert.ToDecimal(x[columnName])).ToString();
                    break;
                case SummaryType.Count:
                    // Count is the row count, so a table with three rows gives "3".
                    defaultValue = dataTable.Rows.Count.ToString();
                    break;
                case SummaryType.DistinctCount:
                    // ToTable with distinct set keeps the distinct values of that one column, so
                    // the values A, B, A give "2".
                    DataView dv = new DataView(dataTable);
                    defaultValue = dv.ToTable(true, columnName).Rows.Count.ToString();
                    break;
                case SummaryType.Average:
                    // Nulls are counted as zero, so the values 10, null and 20 average to 10
                    // rather than 15.
                    defaultValue = dataTable.AsEnumerable().Average(x => x.IsNull(columnName) ? decimal.Zero : Convert.ToDecimal(x[columnName])).ToString();
                    break;
                case SummaryType.Max:
                    defaultValue = dataTable.AsEnumerable().Max(x => x.IsNull(columnName) ? decimal.Zero : Convert.ToDecimal(x[columnName])).ToString();
                    break;
                case SummaryType.Min:
                    defaultValue = dataTable.AsEnumerable().Min(x => x.IsNull(columnName) ? decimal.Zero : Convert.ToDecimal(x[columnName])).ToString();
                    break;
                case SummaryType.Variance:
                    // Variance and standard deviation go through DataTable.Compute, with a filter
                    // expression that excludes null cells, unlike the LINQ cases above.
                    defaultValue = dataTable.Compute("Var(" + columnName + ")", (((columnName) + " Is Not Null"))).ToString();
                    break;
                case SummaryType.StandardDeviation:
                    defaultValue = dataTable.Compute("StDev(" + columnName + ")", (((columnName) + " Is Not Null"))).ToString();
                    break;
                default:
                    defaultValue = dataTable.AsEnumerable().Sum(x => x.IsNull(columnName) ? decimal.Zero : Convert.ToDecimal(x[columnName])).ToString();
                    break;
            }

            return defaultValue;
        }

        private List<object> getSparkLineValue(string seriesValue, DataTable sparklineTable, RelationalReport report)
        {
            // seriesValue is compared as text with the first calculation column. The single-card
            // path passes string.Empty, and when there is no calculation the whole table is used.
            string seriesColumnName = report.Calculations.Count > 0 ? report.Calculations[0].UniqueColumnName : string.Empty;
            // These lookups assume the stored report has both a FactorValue and a sparkline
            // column. The caller queries the sparkline only when both exist.
            string actualValue = report.ColumnElements.Count > 0 ? report.ColumnElements.Where(i => i.AxisType == AxisType.FactorValue).FirstOrDefault().UniqueColumnName : string.Empty;
            string sparklineDataName = report.ColumnElements.Count > 0 ? report.ColumnElements.Where(i => i.AxisType == AxisType.SparklineTooltip).FirstOrDefault().UniqueColumnName : string.Empty;
            if (!string.IsNullOrEmpty(seriesColumnName))
            {
                // A series member with no sparkline rows (its points all outside the value's measure
                // filter) gets no points.
                var seriesRows = sparklineTable.AsEnumerable().Where(row => row[seriesColumnName].ToString() == seriesValue);
                // CopyToDataTable throws on an empty sequence. A member with no matching rows
                // therefore gets an empty clone of the schema and so no points.
                sparklineTable = seriesRows.Any() ? seriesRows.CopyToDataTable() : sparklineTable.Clone();
            }
            List<object> sparkLineData = new List<object>();
            foreach (DataRow row in sparklineTable.Rows)
            {
                // Each point takes its name from the sparkline column and its value from the
                // FactorValue column. A null name becomes empty and a null value 0.
                // Convert.ToInt32 rounds half to even, so 2.5 becomes 2 and 3.5 becomes 4.
                sparkLineData.Add(new { name = row == null ? sparklineTable.Rows[0][sparklineDataName] : row[sparklineDataName] != DBNull.Value ? row[sparklineDataName] : string.Empty, value = Convert.ToInt32(row == null ? sparklineTable.Rows[0][actualValue] : row[actualValue] != DBNull.Value ? row[actualValue] : 0.00) });
            }

            return sparkLineData;
        }

        /// <summary>
        /// The clone gets the same changes as the one in GetCardDataOnDemand. The query goes
        /// through ApplyFilter by report name with the stored report's columns but the sparkline's
        /// axis, so the value sums all the card's rows.
        /// </summary>
        private DataTable GetProcessedCardData(DashboardItem dashboardItem, out List<SchemaInfo> schemaInfo, bool isDefault)
        {
            // The lookup uses the item's current ReportName, which GetCardDataOnDemand has already
            // renamed through UpdateReportName.
            var dashboardReport = this.DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(this.DashboardItem.ReportName);
            RelationalReport report = dashboardReport?.Clone() as RelationalReport;
            report?.ColumnElements?.Remove(report?.ColumnElements.FirstOrDefault(i => i != null && i.AxisType == AxisType.SparklineTooltip));
            report.RowElements.ForEach(i => i.ColumnType = FieldType.MeasureValues);
            report.ColumnElements.ForEach(i => i.ColumnType = FieldType.MeasureValues);

            // sort report row and column elements
            if (report.Calculations.Count > 0 && report.Calculations[0].SortDirection == SortDirection.Descending)
            {
                // A calculation sorted descending puts its value column in ascending order on this
                // clone, or the first row column when no value column exists.
                var dateTimeDetail = report.ColumnElements.Find(i => i.AxisType == AxisType.FactorValue);
                if (dateTimeDetail != null)
                {
                    dateTimeDetail.SortDirection = SortDirection.Ascending;
                }
                else if (report.RowElements.Count > 0)
                {
                    report.RowElements[0].SortDirection = SortDirection.Ascending;
                }
            }

            // The out list holds the clone's calculations, columns and rows in that order, with
            // duplicates removed.
            List<SchemaInfo> originalReportColumns = report.Calculations.Concat(report.ColumnElements).Concat(report.RowElements).Distinct().ToList();
            schemaInfo = originalReportColumns;
            var isServerCacheNeed = true;
            // The query columns are the stored report's columns without the sparkline, followed by
            // its rows, calculations and KPI elements, with duplicates removed.
            List<SchemaInfo> valueColumns = dashboardReport.ColumnElements.Where(i => i.AxisType != AxisType.SparklineTooltip).Concat(dashboardReport.RowElements).Concat(dashboardReport.Calculations).Concat(dashboardReport.KpiElements).Distinct().ToList();
            // isDefault is passed through unchanged, so one call returns the filtered card table
            // and the other the default table. Only the Table of the result is returned.
            return this.DashboardDataProcessor.ApplyFilter(this.DashboardDataProcessor.DataEngine, dashboardItem.ReportName, false, isServerCacheNeed, false, valueColumns, isDefault).Table;
        }

    }
}
