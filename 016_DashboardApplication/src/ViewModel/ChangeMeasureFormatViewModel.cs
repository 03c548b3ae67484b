/*
 * Lets the user pick a value format, a scaling unit, decimal places, a culture, prefix and suffix
 * text, and custom decimal and grouping symbols, and shows the result as a preview of the fixed
 * sample 123456. Nearly every setter funnels into ApplyFormat, which scales the sample, formats it
 * with a culture, appends a unit letter, swaps in the custom separators and writes PreviewText.
 * The PreviewText setter in turn picks the preview font size. Setters share state and depend on
 * call order: the MeasureFormat setter resets prefix, suffix and separators, and DecimalSymbol and
 * GroupingSymbol record their last accepted values only after ApplyFormat has used the previous
 * ones to undo a clash. Executing MeasureFormatCommand publishes MeasureFormatChangeExecution
 * through the Prism event aggregator, with IsCreated true only for the "OK" parameter.
 */
namespace DashboardApplication.ViewModel
{
    using DashboardApplication.CustomControls.AlertWindows;
    using DashboardApplication.Helpers;
    using DashboardApplication.Localization;
    using Prism.Events;
    using Syncfusion.Dashboard.Base.Data;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Windows;

    /// <summary>
    /// Class for Change Measure format viewmodel.
    /// </summary>
    public class ChangeMeasureFormatViewModel : ViewModelBase
    {
        /// <summary>
        /// _cultureList field.
        /// </summary>
        private IEnumerable<CultureInfo> _cultureList;

        /// <summary>
        /// _measureFormatList field.
        /// </summary>
        private List<string> _measureFormatList;

        /// <summary>
        /// Stored and announced through IsFromKpiFormat; no formatting step in this class reads it.
        /// </summary>
        private bool _isFromKpiFormat;

        /// <summary>
        /// _measureUnit field.
        /// </summary>
        private NumberFormat _measureUnit;

        /// <summary>
        /// _negativeFormatVisibility field.
        /// </summary>
        private Visibility _negativeFormatVisibility;

        /// <summary>
        /// _negativeValueFormat field.
        /// </summary>
        private NegativeValueFormat _negativeValueFormat;

        /// <summary>
        /// _precision field.
        /// </summary>
        private int _precision;

        /// <summary>
        /// _prefix
        /// </summary>
        private string _prefix;

        /// <summary>
        /// Starts true to match the default Number format, for which SetEnablePrefixSuffix also
        /// chooses true.
        /// </summary>
        private bool _enablePrefixSuffix = true;
        /// <summary>
        /// _prefixSuffixVisibility field.
        /// </summary>
        private Visibility _prefixSuffixVisibility;

        /// <summary>
        /// _previewText field.
        /// </summary>
        private string _previewText;

        /// <summary>
        /// _selectedCulture field.
        /// </summary>
        private CultureInfo _selectedCulture;

        /// <summary>
        /// _previousCulture field.
        /// </summary>
        private CultureInfo _previousCulture;

        /// <summary>
        /// _suffix field.
        /// </summary>
        private string _suffix;

        /// <summary>
        /// Event aggregator for publish and subscribe the message
        /// </summary>
        private IEventAggregator _eventAggregator;

        /// <summary>
        /// _measureFormat field.
        /// </summary>
        private DataValueFormat _measureFormat = DataValueFormat.Number;
        /// <summary>
        /// _previewFontSize field.
        /// </summary>
        private int _previewFontSize = 30;

        /// <summary>
        /// decimal symbol.
        /// </summary>
        string decimalSymbol;

        /// <summary>
        ///grouping symbol. 
        /// </summary>
        string groupingSymbol;

        /// <summary>
        /// Set by the MeasureFormat setter: Hidden for Percent and Visible for every other format.
        /// </summary>
        private Visibility separatorVisibility;

        /// <summary>
        /// _enableDecimalGroupingComaprision
        /// </summary>
        private bool _enableDecimalGroupingComaprision = true;

        /// <summary>
        /// old decimal value
        /// </summary>
        string olddecimalvalue;

        /// <summary>
        /// old grouping value
        /// </summary>
        string oldgroupingvalue;

        /// <summary>
        /// AlertBoxDialogService instance
        /// </summary>
        private IAlertBoxService alertboxService;

        /// <summary>
        /// Regular expression for non-alphanumeric Input
        /// </summary>
        private Regex alphanumericPattern = new Regex("^[^a-zA-Z0-9]+$");

        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeMeasureFormatViewModel"/> class.
        /// </summary>
        /// <param name="eventAggregator">event aggregator value</param>
        public ChangeMeasureFormatViewModel(IEventAggregator eventAggregator)
        {
            // Kept for MeasureFormatExecuted, which publishes the dialog result through it.
            this._eventAggregator = eventAggregator;
            this.CultureList = CultureDetails.Cultures;
            CultureInfo culture = CultureInfo.CurrentCulture;
            // The unit list holds the names of every NumberFormat member in declaration order;
            // Lakhs and Crores are removed in place, after the list is assigned, with no further
            // change notification.
            this.MeasureFormatList = Enum.GetNames(typeof(NumberFormat)).ToList();
            // Tests the thread culture, not SelectedCulture, which is still null here; only the
            // en-IN branches of ApplyFormat scale by lakhs and crores, so the list matches that
            // choice.
            if (culture.Name != "en-IN")
            {
                this.MeasureFormatList.Remove("Lakhs");
                this.MeasureFormatList.Remove("Crores");
            }

            this.MeasureFormatCommand = new RelayCommand(this.MeasureFormatExecuted);
            this.alertboxService = new AlertBoxDialogService();
        }

        /// <summary>
        /// Gets or sets the culture list.
        /// </summary>
        public IEnumerable<CultureInfo> CultureList
        {
            get
            {
                return this._cultureList;
            }

            set
            {
                // This class assigns it only in the constructor.
                this._cultureList = value;
                this.OnPropertyChanged("CultureList");
            }
        }

        /// <summary>
        /// Gets or sets the Measure Format list.
        /// </summary>
        public List<string> MeasureFormatList
        {
            get
            {
                return this._measureFormatList;
            }

            set
            {
                this._measureFormatList = value;
                this.OnPropertyChanged("MeasureFormatList");
            }
        }

        /// <summary>
        /// Gets or sets the EnablePrefixSuffix
        /// </summary>
        public bool EnablePrefixSuffix
        {
            get
            {
                return this._enablePrefixSuffix;
            }

            set
            {
                this._enablePrefixSuffix = value;
                this.OnPropertyChanged("EnablePrefixSuffix");
            }
        }

        /// <summary>
        /// Gets or sets the EnableDecimalGroupingComaprision
        /// </summary>
        public bool EnableDecimalGroupingComaprision
        {
            get
            {
                return this._enableDecimalGroupingComaprision;
            }

            set
            {
                // While false, ApplyFormat skips the identical-symbol alert and revert; the
                // MeasureFormat setter turns it off only around SetSeperatorTexts.
                this._enableDecimalGroupingComaprision = value;
                this.OnPropertyChanged("EnableDecimalGroupingComaprision");
            }
        }

        /// <summary>
        /// Gets or sets the IsFromKpiFormat.
        /// </summary>
        public bool IsFromKpiFormat
        {
            get
            {
                return this._isFromKpiFormat;
            }

            set
            {
                this._isFromKpiFormat = value;
                this.OnPropertyChanged("IsFromKpiFormat");
            }
        }

        /// <summary>
        /// Gets or sets the MeasureFormat.
        /// </summary>
        public DataValueFormat MeasureFormat
        {
            get
            {
                return this._measureFormat;
            }

            set
            {
                // None is stored as Number, so the getter never returns None; the steps below read
                // the stored value through the getter.
                this._measureFormat = value == DataValueFormat.None ? DataValueFormat.Number : value;
                // Forcing the unit to Normal runs ApplyFormat through the MeasureUnit setter and
                // leaves the Percent preview unscaled, e.g. "123,456.00%" with two decimals when
                // the thread culture is en-US, until the unit is changed again.
                if (value == DataValueFormat.Percent)
                {
                    this.MeasureUnit = NumberFormat.Normal;
                }

                this.SeparatorVisibility = value == DataValueFormat.Percent ? Visibility.Hidden : Visibility.Visible;
                // Clears Prefix and Suffix and resets NegativeValueFormat on every format change;
                // the two string setters each run ApplyFormat once more.
                this.SetEnablePrefixSuffix(this._measureFormat);
                //Suppressed Errormessage box which is going to show
                //Because here we are going to assign Culture and suprassed errormessage
                this.EnableDecimalGroupingComaprision = false;
                // SetSeperatorTexts assigns DecimalSymbol before GroupingSymbol, so for a moment
                // the new decimal symbol sits next to the old grouping symbol; if those matched,
                // ApplyFormat would report a clash and revert a symbol that was never edited. The
                // flag is restored right after, so later user edits are checked again.
                this.SetSeperatorTexts();
                this.EnableDecimalGroupingComaprision = true;

                // Final pass with the new separators in place, after which the format change is
                // announced.
                this.ApplyFormat(this.MeasureFormat, this.MeasureUnit, this.Precision, this.SelectedCulture);
                this.OnPropertyChanged("MeasureFormat");
            }
        }

        /// <summary>
        /// Setting the seperator texts.
        /// </summary>
        private void SetSeperatorTexts()
        {
            // Copies the selected culture's own separators for the current format into
            // DecimalSymbol and GroupingSymbol. Each assignment goes through that setter's checks
            // and runs ApplyFormat. With no culture selected, both symbols keep their values.
            if (this.SelectedCulture != null)
            {
                switch (this.MeasureFormat)
                {
                    case DataValueFormat.Number:
                        this.DecimalSymbol = this.SelectedCulture.NumberFormat.NumberDecimalSeparator;
                        this.GroupingSymbol=this.SelectedCulture.NumberFormat.NumberGroupSeparator;
                        break;
                    case DataValueFormat.Currency:
                        this.DecimalSymbol = this.SelectedCulture.NumberFormat.CurrencyDecimalSeparator;
                        this.GroupingSymbol= this.SelectedCulture.NumberFormat.CurrencyGroupSeparator;
                        break;
                    case DataValueFormat.Percent:
                        this.DecimalSymbol = this.SelectedCulture.NumberFormat.PercentDecimalSeparator;
                        this.GroupingSymbol=this.SelectedCulture.NumberFormat.PercentGroupSeparator;
                        break;
                    // None never reaches here through MeasureFormat, which stores it as Number;
                    // any other value falls back to the number separators.
                    default :
                        this.DecimalSymbol =this.SelectedCulture.NumberFormat.NumberDecimalSeparator;
                        this.GroupingSymbol=this.SelectedCulture.NumberFormat.NumberGroupSeparator;
                        break;
                }
            }
        }

        /// <summary>
        /// Gets or sets the RelayCommand for measure format.
        /// </summary>
        public RelayCommand MeasureFormatCommand { get; set; }

        /// <summary>
        /// Gets or sets the MeasureUnit.
        /// </summary>
        public NumberFormat MeasureUnit
        {
            get
            {
                return this._measureUnit;
            }

            set
            {
                // Normal has no case in ApplyFormat's scaling or letter switches, so with it the
                // sample stays 123456 and gets no letter.
                this._measureUnit = value;
                this.ApplyFormat(this.MeasureFormat, this.MeasureUnit, this.Precision, this.SelectedCulture);
                this.OnPropertyChanged("MeasureUnit");
            }
        }

        /// <summary>
        /// Gets or sets the NegativeFormatVisibility.
        /// </summary>
        public Visibility NegativeFormatVisibility
        {
            get
            {
                return this._negativeFormatVisibility;
            }

            set
            {
                this._negativeFormatVisibility = value;
                this.OnPropertyChanged("NegativeFormatVisibility");
            }
        }

        /// <summary>
        /// Gets or sets the NegativeValueFormat.
        /// </summary>
        public NegativeValueFormat NegativeValueFormat
        {
            get
            {
                return this._negativeValueFormat;
            }

            set
            {
                // Only stored and announced; ApplyFormat does not read it, so the preview does not
                // change.
                this._negativeValueFormat = value;
                this.OnPropertyChanged("NegativeValueFormat");
            }
        }

        /// <summary>
        /// Gets or sets the Precision.
        /// </summary>
        public int Precision
        {
            get
            {
                return this._precision;
            }

            set
            {
                // Becomes the digit count of the N or C pattern, e.g. 2 gives "N2".
                this._precision = value;
                this.ApplyFormat(this.MeasureFormat, this.MeasureUnit, this.Precision, this.SelectedCulture);
                this.OnPropertyChanged("Precision");
            }
        }

        /// <summary>
        /// Gets or sets the Prefix    
        /// </summary>
        public string Prefix
        {
            get
            {
                return this._prefix;
            }

            set
            {
                this._prefix = value;
                this.ApplyFormat(this.MeasureFormat, this.MeasureUnit, this.Precision, this.SelectedCulture);
                this.OnPropertyChanged("Prefix");
            }
        }

        /// <summary>
        /// Gets or sets the PrefixSuffixVisibility
        /// </summary>
        public Visibility PrefixSuffixVisibility
        {
            get
            {
                return this._prefixSuffixVisibility;
            }

            set
            {
                this._prefixSuffixVisibility = value;
                this.OnPropertyChanged("PrefixSuffixVisibility");
            }
        }


        /// <summary>
        /// Gets or sets the PreviewFontSize.
        /// </summary>
        public int PreviewFontSize
        {
            get
            {
                return this._previewFontSize;
            }

            set
            {
                // TextBoxPreviewTextChanged sets this to 20 or 30 whenever PreviewText changes.
                this._previewFontSize = value;
                this.OnPropertyChanged("PreviewFontSize");
            }
        }

        /// <summary>
        /// Gets or sets the PreviewText.
        /// </summary>
        public string PreviewText
        {
            get
            {
                return this._previewText;
            }

            set
            {
                // The font size is recalculated from the new text length after the change is
                // announced.
                this._previewText = value;
                this.OnPropertyChanged("PreviewText");
                this.TextBoxPreviewTextChanged();
            }
        }

        /// <summary>
        /// Gets or sets the SelectedCulture.
        /// </summary>
        public CultureInfo SelectedCulture
        {
            get
            {
                return this._selectedCulture;
            }

            set
            {
                // Order matters: SetSeperatorTexts and ApplyFormat run while _previousCulture
                // still holds the old culture, so ApplyFormat skips its custom-separator and clash
                // logic and shows the new culture's own symbols. Only afterwards does
                // _previousCulture catch up, which enables that logic for later edits. Reselecting
                // the same culture does not skip it.
                this._selectedCulture = value;
                this.SetSeperatorTexts();
                this.ApplyFormat(this.MeasureFormat, this.MeasureUnit, this.Precision, this.SelectedCulture);
                this._previousCulture = value;
                this.OnPropertyChanged("SelectedCulture");
            }
        }

        /// <summary>
        /// Gets or sets the Suffix.
        /// </summary>
        public string Suffix
        {
            get
            {
                return this._suffix;
            }

            set
            {
                this._suffix = value;
                this.ApplyFormat(this.MeasureFormat, this.MeasureUnit, this.Precision, this.SelectedCulture);
                this.OnPropertyChanged("Suffix");
            }
        }

        /// <summary>
        /// Gets or sets the decimal symbol.
        /// </summary>
        public string DecimalSymbol
        {
            get
            {
                return decimalSymbol;
            }

            set
            {
                // Empty text is refused with an alert; decimalSymbol keeps its value and no change
                // notification is raised.
                if (value!=null&&value.Length==0)
                {
                    alertboxService.Show(ResourceWrapper.DecimalSymbolEmpty, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                // The pattern needs at least one character and no ASCII letter or digit anywhere,
                // so "," or "'" pass while "d" or "1," are refused.
                if (!alphanumericPattern.IsMatch(value))
                {
                    alertboxService.Show(ResourceWrapper.DecimalSymbolValidation, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                // olddecimalvalue is updated only after ApplyFormat, so while ApplyFormat runs it
                // still holds the previous accepted symbol and can restore it after a clash.
                decimalSymbol = value;
                this.ApplyFormat(this.MeasureFormat, this.MeasureUnit, this.Precision, this.SelectedCulture);
                this.olddecimalvalue = this.decimalSymbol;
                this.OnPropertyChanged("DecimalSymbol");
            }
        }

        /// <summary>
        /// Gets or sets the groupingSymbol
        /// </summary>
        public string GroupingSymbol
        {
            get
            {
                return groupingSymbol;
            }

            set
            {
                // Any string is stored here; the identical-symbol check in ApplyFormat is the only
                // constraint. As with DecimalSymbol, oldgroupingvalue is updated only after
                // ApplyFormat so that a clash can restore the previous symbol.
                groupingSymbol = value;
                this.ApplyFormat(this.MeasureFormat, this.MeasureUnit, this.Precision, this.SelectedCulture);
                this.oldgroupingvalue = this.groupingSymbol;
                this.OnPropertyChanged("GroupingSymbol");
            }
        }

        /// <summary>
        /// Gets or sets the SeparatorVisibility.
        /// </summary>
        public Visibility SeparatorVisibility
        {
            get
            {
                return this.separatorVisibility;
            }

            set
            {
                this.separatorVisibility = value;
                this.OnPropertyChanged("SeparatorVisibility");
            }
        }

        /// <summary>
        /// Applies the format to the preview text.
        /// </summary>
        /// <param name="format">Format value.</param>
        /// <param name="measureUnit">unit value.</param>
        /// <param name="precisions">precision value.</param>
        /// <param name="culture">Selected culture.</param>
        public void ApplyFormat(DataValueFormat format, NumberFormat measureUnit, int precisions, CultureInfo culture)
        {
            // Builds the preview in stages. It scales the fixed sample by the unit, formats it
            // with an N or C pattern and appends a unit letter, moving a currency symbol if
            // needed. It swaps in the user's separators unless the culture has just changed.
            // Finally it adds prefix and suffix, or a percent sign for Percent, and writes
            // PreviewText. Every call in this class passes the matching properties, but the
            // scaling stage reads the thread culture rather than the culture argument.
            string postFix = string.Empty, pattern = string.Empty, grp = string.Empty, decSep = string.Empty;
            // Fixed sample; every preview shows 123456 after scaling.
            double value = 123456;

            // Starts as the thread culture; only Number and Currency replace it with the culture
            // argument below, so Percent formats with the thread culture.
            CultureInfo selectedCulture = CultureInfo.CurrentCulture;

            double thousand = Math.Pow(10, 3);
            double lakh = Math.Pow(10, 5);
            double million = Math.Pow(10, 6);
            double crore = Math.Pow(10, 7);
            double billion = Math.Pow(10, 9);

            // The thread culture picks the scaling steps: en-IN adds lakh (10^5) and crore (10^7)
            // between thousands and billions.
            if (selectedCulture.Name == "en-IN")
            {

                switch (measureUnit)
                {
                    case NumberFormat.Auto:
                        // For en-IN, 123456 lies in [10^5, 10^6), so Auto gives 1.23456 with "L".
                        // Each test mirrors its range for negative values.
                        if (value >= thousand && value < lakh || value <= -thousand && value > -lakh)
                        {
                            value = value / thousand;
                            postFix = "K";
                        }
                        else if (value >= lakh && value < million || value <= -lakh && value > -million)
                        {
                            value = value / lakh;
                            postFix = "L";
                        }
                        else if (value >= million && value < crore || value <= -million && value > -crore)
                        {
                            value = value / million;
                            postFix = "M";
                        }
                        else if (value >= crore && value < billion || value <= -crore && value > -billion)
                        {
                            value = value / crore;
                            postFix = "C";
                        }
                        else if (value >= billion || value <= -billion)
                        {
                            value = value / billion;
                            postFix = "B";
                        }

                        break;
                    // Fixed units only divide and leave postFix empty, because the letter is
                    // appended later from the unit itself. For 123456, Thousands gives 123.456 and
                    // Crores 0.0123456.
                    case NumberFormat.Thousands:
                        value = value / thousand;
                        break;
                    case NumberFormat.Lakhs:
                        value = value / lakh;
                        break;
                    case NumberFormat.Millions:
                        value = value / million;
                        break;
                    case NumberFormat.Crores:
                        value = value / crore;
                        break;
                    case NumberFormat.Billions:
                        value = value / billion;
                        break;
                }
            }
            else
            {
                switch (measureUnit)
                {
                    case NumberFormat.Auto:
                        // Outside en-IN, Auto steps from thousands straight to millions: 123456
                        // gives 123.456 with "K".
                        if (value >= thousand && value < million || value <= -thousand && value > -million)
                        {
                            value = value / thousand;
                            postFix = "K";
                        }
                        else if (value >= million && value < billion || value <= -million && value > -billion)
                        {
                            value = value / million;
                            postFix = "M";
                        }
                        else if (value >= billion || value <= -billion)
                        {
                            value = value / billion;
                            postFix = "B";
                        }

                        break;
                    // Lakhs and Crores have no case here and leave the value unscaled; the
                    // constructor keeps them out of the unit list under the same culture test.
                    case NumberFormat.Thousands:
                        value = value / thousand;
                        break;
                    case NumberFormat.Millions:
                        value = value / million;
                        break;
                    case NumberFormat.Billions:
                        value = value / billion;
                        break;

                }
            }
            // The pattern letter decides grouping and symbol: N2 on 123.456 in en-US gives
            // "123.46" and C2 gives "$123.46". grp and decSep record the separators the culture
            // inserts, for the replacement step below.
            switch (format)
            {								
                case DataValueFormat.None:
                case DataValueFormat.Number:
                    selectedCulture = culture;
                    pattern = "N" + precisions;
                    grp = selectedCulture != null ? selectedCulture.NumberFormat.NumberGroupSeparator : string.Empty;
                    decSep = selectedCulture != null ? selectedCulture.NumberFormat.NumberDecimalSeparator : string.Empty;
                    break;
                case DataValueFormat.Currency:
                    selectedCulture = culture;
                    pattern = "C" + precisions;
                    grp = selectedCulture != null ? selectedCulture.NumberFormat.CurrencyGroupSeparator : string.Empty;
                    decSep = selectedCulture != null ? selectedCulture.NumberFormat.CurrencyDecimalSeparator : string.Empty;
                    break;
                // The culture argument is not used here; digits and separators come from the
                // thread culture.
                case DataValueFormat.Percent:
                    pattern = "N" + precisions;
                    grp = selectedCulture != null ? selectedCulture.NumberFormat.PercentGroupSeparator : string.Empty;
                    decSep = selectedCulture != null ? selectedCulture.NumberFormat.PercentDecimalSeparator : string.Empty;
                    break;
            }

            // When no culture is selected for Number or Currency, ToString falls back to the
            // current culture, grp and decSep stay empty, and the block below is skipped, so no
            // unit letter is added and no separators are swapped.
            string output = value.ToString(pattern, selectedCulture);

            if (selectedCulture != null)
            {
                // Only a Currency format moves its symbol, and it formats with culture (set above).
                bool moveCurrencySymbol = format == DataValueFormat.Currency && selectedCulture.NumberFormat.CurrencyPositivePattern > 0;
                // Picks the letter set by this culture's name, which for Number and Currency is
                // the culture argument, while the scaling stage looked at the thread culture.
                if (selectedCulture.Name == "en-IN")
                {
                    switch (measureUnit)
                    {
                        case NumberFormat.Auto:
                            // For Currency with CurrencyPositivePattern above zero, the symbol in
                            // the text is replaced by the unit letter and the symbol is moved to
                            // the end. Otherwise the letter is simply appended.
                            if (moveCurrencySymbol)
                            {
                                // Replace swaps every occurrence of the symbol. Example with the
                                // symbol after the number: "123.46 X" becomes "123.46 K" and then
                                // "123.46 KX", where X is the currency symbol.
                                output = output.Replace(selectedCulture.NumberFormat.CurrencySymbol, postFix);

                                output += selectedCulture.NumberFormat.CurrencySymbol;
                            }
                            else
                            {
                                output += postFix;
                            }

                            break;
                        // Fixed units append their own letter whatever the value, e.g. Thousands
                        // turns "123.46" into "123.46K"; currency handling matches the Auto case.
                        case NumberFormat.Thousands:
                            if (moveCurrencySymbol)
                            {
                                output = output.Replace(selectedCulture.NumberFormat.CurrencySymbol, "K");

                                output += selectedCulture.NumberFormat.CurrencySymbol;
                            }
                            else
                            {
                                output += "K";
                            }

                            break;
                        case NumberFormat.Lakhs:
                            if (moveCurrencySymbol)
                            {
                                output = output.Replace(selectedCulture.NumberFormat.CurrencySymbol, "L");

                                output += selectedCulture.NumberFormat.CurrencySymbol;
                            }
                            else
                            {
                                output += "L";
                            }

                            break;
                        case NumberFormat.Millions:
                            if (moveCurrencySymbol)
                            {
                                output = output.Replace(selectedCulture.NumberFormat.CurrencySymbol, "M");

                                output += selectedCulture.NumberFormat.CurrencySymbol;
                            }
                            else
                            {
                                output += "M";
                            }

                            break;
                        case NumberFormat.Crores:
                            if (moveCurrencySymbol)
                            {
                                output = output.Replace(selectedCulture.NumberFormat.CurrencySymbol, "C");

                                output += selectedCulture.NumberFormat.CurrencySymbol;
                            }
                            else
                            {
                                output += "C";
                            }

                            break;
                        case NumberFormat.Billions:
                            if (moveCurrencySymbol)
                            {
                                output = output.Replace(selectedCulture.NumberFormat.CurrencySymbol, "B");

                                output += selectedCulture.NumberFormat.CurrencySymbol;
                            }
                            else
                            {
                                output += "B";
                            }

                            break;
                    }
                }
                else
                {
                    switch (measureUnit)
                    {
                        // Same letter logic as the en-IN branch without lakh and crore; Normal,
                        // Lakhs and Crores get no letter here.
                        case NumberFormat.Auto:
                            if (moveCurrencySymbol)
                            {
                                output = output.Replace(selectedCulture.NumberFormat.CurrencySymbol, postFix);

                                output += selectedCulture.NumberFormat.CurrencySymbol;
                            }
                            else
                            {
                                output += postFix;
                            }

                            break;
                        case NumberFormat.Thousands:
                            if (moveCurrencySymbol)
                            {
                                output = output.Replace(selectedCulture.NumberFormat.CurrencySymbol, "K");

                                output += selectedCulture.NumberFormat.CurrencySymbol;
                            }
                            else
                            {
                                output += "K";
                            }

                            break;
                        case NumberFormat.Millions:
                            if (moveCurrencySymbol)
                            {
                                output = output.Replace(selectedCulture.NumberFormat.CurrencySymbol, "M");

                                output += selectedCulture.NumberFormat.CurrencySymbol;
                            }
                            else
                            {
                                output += "M";
                            }

                            break;
                        case NumberFormat.Billions:
                            if (moveCurrencySymbol)
                            {
                                output = output.Replace(selectedCulture.NumberFormat.CurrencySymbol, "B");

                                output += selectedCulture.NumberFormat.CurrencySymbol;
                            }
                            else
                            {
                                output += "B";
                            }

                            break;
                    }
                }

                // Runs only when the culture argument equals the last culture set through
                // SelectedCulture. Right after a culture change, or before any culture has been
                // set, the culture's own separators are shown and no clash is checked.
                if ((this._previousCulture != null && this._previousCulture.Equals(culture)))
                {
                    // After the alert, the symbol that just changed is restored. If DecimalSymbol
                    // still equals its last accepted value, the grouping symbol was the edit and
                    // is reverted; otherwise the decimal symbol is. The restoring setter re-runs
                    // ApplyFormat, which writes the preview, so this call returns without setting
                    // PreviewText.
                    if (DecimalSymbol.Equals(GroupingSymbol)&&EnableDecimalGroupingComaprision)
                    {
                        alertboxService.Show(ResourceWrapper.SymbolsIdenticalInformation, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        if (this.DecimalSymbol.Equals(this.olddecimalvalue))
                        {
                            this.GroupingSymbol = this.oldgroupingvalue;
                            return;
                        }
                        this.DecimalSymbol = this.olddecimalvalue;
                        return;
                    }

                    // Replacement is needed only when a custom symbol differs from what the
                    // culture inserted.
                    bool check = DecimalSymbol != decSep || grp != GroupingSymbol;

                    if (DecimalSymbol != null && GroupingSymbol != null && check)
                    {
                        // Splitting on the culture's decimal separator isolates the integer part,
                        // whose group separators are swapped before the custom decimal symbol
                        // rejoins the fraction. Split treats each character of decSep as a
                        // separator. Example: en-US, Normal and N2 give "123,456.00"; with
                        // DecimalSymbol "," and GroupingSymbol "." the parts "123,456" and "00"
                        // become "123.456,00".
                        string[] arr = output.Split(decSep.ToCharArray());
                        arr[0] = arr[0].Replace(grp, GroupingSymbol);

                        // With no fraction part, the decimal symbol is still appended when
                        // precision is non-zero; with precision 0 the integer part stands alone.
                        output = arr.Length > 1 ? arr[0] + DecimalSymbol + arr[1] : precisions != 0 ? arr[0] + DecimalSymbol : arr[0];
                    }
                }
            }

            // Percent rebuilds the text from value with the N pattern, so unit letters, custom
            // separators, prefix and suffix do not appear and the number is not multiplied by 100.
            if (format == DataValueFormat.Percent)
            {
                this.PreviewText = value.ToString(pattern, selectedCulture) + "%";
                return;
            }

            // Invariant culture only joins the three strings; a null Prefix or Suffix adds
            // nothing, and both are empty after any format change.
            this.PreviewText = string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}", this.Prefix, output, this.Suffix);
        }

        /// <summary>
        /// TextBox preview text changed.
        /// </summary>
        public void TextBoxPreviewTextChanged()
        {
            // Texts longer than seven characters get size 20, others 30: "123.46K" (7 characters)
            // stays 30, and "123,456.00" (10 characters) drops to 20.
            this.PreviewFontSize = this.PreviewText.Length > 7 ? 20 : 30;
        }

        /// <summary>
        /// Publishing message to Formatbuttoncommand based on user selection
        /// </summary>
        /// <param name="param">Checks whether okay command is invoked</param>
        private void MeasureFormatExecuted(object param)
        {
            // IsCreated is true only when the command parameter equals the string "OK"; a null or
            // any other parameter publishes false, so subscribers receive an event for every
            // execution.
            this._eventAggregator.GetEvent<MeasureFormatChangeExecution>()
                .Publish(new FieldCustomizationEventArgs() { IsCreated = param != null && param.Equals("OK") });
        }
        /// <summary>
        /// Set visibility of prefix and suffix
        /// </summary>
        /// <param name="valueFormat">selected value format</param>
        private void SetEnablePrefixSuffix(DataValueFormat valueFormat)
        {
            // Prefix and suffix are enabled only for Number, None included; Currency and Percent
            // disable them. The resets below run for every format, even one without a case, and
            // each string reset re-runs ApplyFormat.
            switch (valueFormat)
            {
                case DataValueFormat.None:
                case DataValueFormat.Number:
                    this.EnablePrefixSuffix = true;
                    break;
                case DataValueFormat.Currency:
                case DataValueFormat.Percent:
                    this.EnablePrefixSuffix = false;
                    break;
            }
            this.Prefix = string.Empty;
            this.Suffix = string.Empty;
            this.NegativeValueFormat = NegativeValueFormat.HyphenSign;
        }
    }

    /// <summary>
    /// class for Measure Format change execution
    /// </summary>
    public class MeasureFormatChangeExecution : PubSubEvent<FieldCustomizationEventArgs>
    {
    }

    /// <summary>
    /// class for Field Customization EventArgs
    /// </summary>
    public class FieldCustomizationEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets value indicating whether okay command invoked
        /// </summary>
        public bool IsCreated
        {
            // True only when MeasureFormatExecuted received the "OK" parameter.
            set;
            get;
        }
    }
}
