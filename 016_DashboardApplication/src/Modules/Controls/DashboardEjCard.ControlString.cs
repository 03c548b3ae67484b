/*
 * Builds the HTML page that renders a KPI card in an embedded Chromium browser, and reacts to the
 * console messages that page writes back. GenerateControlString wraps CardBodyString in a head of
 * stylesheets and scripts from GetHtmlString, writes the result to a per-control .html file and
 * returns its path. CardBodyString serializes either a sample preview card (when not configured)
 * or the bound CardList plus the current selection into window globals read by the page scripts.
 * Console messages carry item selections, property changes and a minimum size back, each handled
 * on the WPF dispatcher. Selection state lives in SelectedFilterInfo, which
 * ResetInitialSelectionFilter prunes when the data or series column changes.
 */
#pragma warning disable 1591
namespace DashboardApplication.Modules.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Threading;
    using System.Web.Script.Serialization;
    using CustomControls;
    using DataModel;
    using DesignLayout;
    using Html.ModelClasses;

    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Base.Report;
    using Syncfusion.Dashboard.Base.Serialization;
    using Newtonsoft.Json;
    using System.Diagnostics.CodeAnalysis;
    using Syncfusion.Windows.Shared;

    public partial class DashboardEjCard
    {
        /// <summary>
        /// Resets the initial filter information.
        /// </summary>
        /// <param name="report">The report.</param>
        /// <param name="itemsSource">The items source.</param>
        private void ResetInitialSelectionFilter(RelationalReport report,List<string> itemsSource)
        {
            // Only the first calculation is treated as the series column; a null report or one
            // with no calculations clears the format, column and selection.
            if (report != null && report.Calculations.Count > 0)
            {
                var schemaInfoObject = report.Calculations[0];
                // The match on the five type names is exact and case-sensitive, so any other
                // spelling counts as a non-date column.
                var datetest = schemaInfoObject.DataType == "date" || 
                    schemaInfoObject.DataType == "DateTime" ||
                    schemaInfoObject.DataType == "datetime2" ||
                    schemaInfoObject.DataType == "datetimeoffset" ||
                    schemaInfoObject.DataType == "datetime";

                // A selection survives only when one exists, an items source is given and the
                // series column equals the one recorded by the previous call; otherwise it is
                // discarded.
                if (SelectedFilterInfo != null && SelectedFilterInfo.Count > 0 && itemsSource != null && this.SeriesColumn == schemaInfoObject.UniqueColumnName)
                {
                    // For date columns a changed DateTimeFormat means the stored values were
                    // formatted differently, so the whole selection is dropped rather than pruned.
                    if (!datetest || schemaInfoObject.DateTimeFormat == this.CurrentDateFormat)
                    {
                        List<string> removeSelectedItems = new List<string>();
                        // Collects selected values that no longer appear in the items source; null
                        // values are never collected, so they stay. Example: selected {A, B},
                        // items {A, C} removes B and keeps A.
                        this.SelectedFilterInfo.ForEach(row => { if (!itemsSource.Contains(row.Value) && row.Value != null) removeSelectedItems.Add(row.Value); });
                        this.SelectedFilterInfo.RemoveAll(row => removeSelectedItems.Any(i => i == row.Value));
                        // An empty list is normalized to null, so callers test for null rather
                        // than for Count == 0.
                        if (this.SelectedFilterInfo.Count == 0)
                            this.SelectedFilterInfo = null;
                    } else {
                        this.SelectedFilterInfo = null;
                    }
                } else {
                    this.SelectedFilterInfo = null;
                }
                // Recorded after the comparison so the next call compares against this report's
                // column and format.
                this.SeriesColumn = schemaInfoObject.UniqueColumnName;
                this.CurrentDateFormat = schemaInfoObject.DateTimeFormat;
            }
            else
            {
                this.CurrentDateFormat = default(DateTimeFormat); // default value
                this.SeriesColumn = string.Empty;
                this.SelectedFilterInfo = null;
            }
        }

        /// <summary>
        /// Gets or sets the selected filter information
        /// </summary>
        internal List<SelectedFilterValue> SelectedFilterInfo
        {
            // The cast requires the stored dependency property value to be a List of
            // SelectedFilterValue or null.
            get { return (List<SelectedFilterValue>)GetValue(SelectedFilterInfoProperty); }
            set { SetValue(SelectedFilterInfoProperty, value); }
        }

        /// <summary>
        /// Called when the browser writes a console message.
        /// </summary>
        /// <param name="e">contains event data of ConsoleMessageEventArgs</param>
        protected override void OnConsoleMessageChanged(CefSharp.ConsoleMessageEventArgs e)
        {
            base.OnConsoleMessageChanged(e);

            // The 17-character tag "#CardSelectedItem" is followed by one separator and then JSON,
            // hence Substring(18); the length check keeps Substring(0, 17) from throwing on short
            // messages.
            if (e.Message.Length > 17 && e.Message.Substring(0, 17).Contains("#CardSelectedItem"))
            {
                // The work touches dependency properties and the report, so it is queued on the
                // application dispatcher instead of running in the console callback.
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (Action)(() =>
                {
                    var item = e.Message.Substring(18);

                    if (!string.IsNullOrWhiteSpace(item))
                    {
                        ItemSelection selectedItem = new JavaScriptSerializer().Deserialize<ItemSelection>(item);
                        RelationalReport currentReport = CurrentDashboardReport.Reports[Tag.ToString()];
                        // Only a card with exactly one calculation turns a click into a filter;
                        // otherwise the message is ignored.
                        if (currentReport.Calculations.Count() == 1)
                        {
                            // Filter type and column are forced to Include and the calculation's
                            // unique column, whatever the JSON contained.
                            selectedItem.FilterType = FilterType.Include.ToString();
                            selectedItem.ColumnName = currentReport.Calculations[0].UniqueColumnName;
                            List<ItemSelection> finalFilterValues = new List<ItemSelection>() { selectedItem };
                            // The new single-item filter replaces any earlier selection instead of
                            // adding to it.
                            this.SelectedFilterInfo = GetFilterInfo(finalFilterValues, currentReport);
                        }
                    }
                }));
            }
            else if (e.Message.Contains("#CardPropertiesChanged#"))
            {
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (Action)(() =>
                {
                    // The branch only checks that the tag occurs somewhere, but the replace
                    // assumes it is followed by a colon before the JSON payload.
                    string value = e.Message.Replace("#CardPropertiesChanged#:", "");
                    // Deserialization errors are logged and the card properties keep their current
                    // values.
                    try
                    {
                        var properties = new JavaScriptSerializer().Deserialize<CardPropertiesFromJS>(value);
                        ShowIndicatorOnly = properties.ShowIndicator;
                        // A null position from the page leaves the current alignment in place.
                        if (properties.ActualValuePosition != null)
                        {
                            ActualValueAlignment = properties.ActualValuePosition;
                        }
                    }
                    catch (ArgumentNullException ex)
                    {
                        ExceptionLog.WriteExceptionLog(ex);
                    }
                    catch (InvalidOperationException ex)
                    {
                        ExceptionLog.WriteExceptionLog(ex);
                    }
                    catch (ArgumentException ex)
                    {
                        ExceptionLog.WriteExceptionLog(ex);
                    }
                }));
            }
            else if (e.Message.Length > 16 && e.Message.Substring(0, 16).Contains("#DefaultCardSize"))
            {
                // get minimum default card size and store it in minHeight and minWidth property
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (Action)(() =>
                {
                    // Example input "#DefaultCardSize:{height:120px,width:auto}" splits into
                    // "{height:120px" and "width:auto}", giving minHeight "120px" and minWidth
                    // "auto".
                    var minCardSize = e.Message.Replace("#DefaultCardSize:", "").Split(',');
                    // Any other number of parts is ignored and the previous minimum size is kept.
                    if (minCardSize.Length == 2)
                    {
                        this.minHeight = minCardSize[0].Split(':').Last(); //// height:auto/120px
                        var minwidthsize = minCardSize[1].Replace("}", "");
                        this.minWidth = minwidthsize.Split(':').Last();//// width:auto/120px
                    }
                }));
            }    
        }

        /// <summary>
        /// Generate Control Strings
        /// </summary>
        /// <returns>Html file Path</returns>
        public override string GenerateControlString()
        {
            // Scripts are emitted in this order, so jQuery loads before the plugins and helpers
            // that depend on it.
            var keyFiles = new List<string>
            {
                "jquery-1.11.3.min.js",
                "jquery.globalize.min.js",
                "ej.dashboardViewer.web.all.min.js",
                "globalize.cultures.min.js",
                "common.js",
                "cardhelper.js",
                "scrollevents.js",
                "ej.cultures.all.min.js"
            };
            // Each key is a stylesheet file name and each value the folder prefixed to it in the
            // href.
            var csFiles = new Dictionary<string, string>
            {
                { "ej.dashboardViewer.all.min.css", "themes/default-theme/" },
                { "chromium.css", "themes/" }
            };

            string htmlString = string.Empty;
            // If CardBodyString returns null, Append adds nothing and the page has only its head.
            htmlString = GetHtmlString(CardBodyString, keyFiles, csFiles).ToString();

            // One file per control name per application instance, under the instance's Html
            // folder; the MainWindow must be a MainWindow for its InstanceGuid to be read.
            string htmlFile = FileAndDirectoryConstants.RoamingHtmlFolder + "App_" + (Application.Current.MainWindow as MainWindow).InstanceGuid + @"\Html\" + Name + ".html";
            // WriteAllText overwrites the previous page each time the control string is generated.
            File.WriteAllText(htmlFile, htmlString.ToString());

            return htmlFile;
        }

        /// <summary>
        /// Gets the body of the card.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        public string CardBodyString
        {
            get
            {
                // These locals shadow the minHeight and minWidth fields; the base 1366 x 768 size
                // is scaled by the canvas fit factor, so a factor of 0.5 gives 683 x 384 for
                // EnableResponsiveness.
                var minHeight = 768.0;
                var minWidth = 1366.0;
                if (Application.Current.MainWindow != null && (Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignCanvas != null)
                {
                    var transformFactor = (Application.Current.MainWindow as MainWindow).DashboardDesigner.DesignCanvas.FitToScreenTransform;
                    minHeight = minHeight * transformFactor;
                    minWidth = minWidth * transformFactor;
                }
                EjCardProperties cardProperties = new EjCardProperties();
                // The culture name is handed to the page as window.formatCulture for number
                // formatting.
                var cultureInfo = System.Globalization.CultureInfo.CurrentCulture;
                /* For highlighting container */
                var dashboardContainer = ResizingAdorner.FindParent<DashboardControlsContainer>(this);

                // Unconfigured cards render a preview with fixed sample values, Actual 100 against
                // Target 90.
                if (!this.IsConfigured)
                {
                    ShowContainerHeader = false;
                    // A colour's ToString is "#AARRGGBB"; Remove(1, 2) drops the alpha, so
                    // "#FF1E90FF" becomes "#1E90FF".
                    string actualColor = ActualValueForeground.ToString().Remove(1, 2);

                    var actualValueRep = new CardInput(){Name="Actual",Value = "100",FontSize="28",Color = actualColor, Position = ActualValueAlignment};
                    var targetValueRep = new CardInput(){Name="Target",Value="90",FontSize="28"};
                    // Unless a custom header is shown, HeaderText is rewritten to "Actual vs
                    // Target".
                    HeaderText = CustomHeaderVisibility ? HeaderText : actualValueRep.Name + " vs " + targetValueRep.Name;
                    // A non-empty CustomHeaderText takes precedence over HeaderText.
                    var customHeaderRep = new TextProperties() { Text = string.IsNullOrEmpty(CustomHeaderText) ? HeaderText : CustomHeaderText, Visibility = true, Color = HeaderForeground.ToString().Remove(1, 2), Size = "28" };
                    cardProperties.CustomHeader = customHeaderRep;
                    var headerRep = new HeaderProperties() { HeaderPosition = HeaderPosition};
                    cardProperties.Headers = headerRep;
                    // Clearing the subtitle when hidden also makes the subtitle's Visibility false
                    // and removes it from the header text passed to the page.
                    SubtitleText = SubtitleVisibility ? SubtitleText : "";
                    var subTitleRep = new TextProperties() { Text = SubtitleText, Color = SubtitleForeground.ToString().Remove(1, 2), Size = "28",Visibility = !string.IsNullOrEmpty(SubtitleText)};
                    cardProperties.SubTitle = subTitleRep;
                    // This replaces the Headers object set above, adding the Visible flag.
                    cardProperties.Headers = new HeaderProperties() { Visible = ShowHeader, HeaderPosition = HeaderPosition };
                    cardProperties.Actualvalue = actualValueRep;
                    cardProperties.Targetvalue = targetValueRep;
                    cardProperties.Additionalvalue = null;
                    // Invariant culture keeps the decimal point as "." in the JSON regardless of
                    // user locale.
                    cardProperties.Size = new CardSize() { Width = CardWidth.ToString(CultureInfo.InvariantCulture), Height = CardHeight.ToString(CultureInfo.InvariantCulture) };
                    cardProperties.ValueRepresentation=new ValueRepresenter(){CurrencyCulture = Culture,AbbreviationType = AbbreviationType,Format = Format,NumberOfDecimals = NumberOfDecimals,VariationType = VariationType,NegativeValueFormat = _negativeValueFormatting,DecimalSeparator = decimalSeparator,GroupSeparator = groupSeparator,Prefix = _prefix,Suffix  = _suffix}; 
                    cardProperties.CustomVisbility = new Dictionary<string, bool> { { "actualValue", ActualValueVisibility }, { "secondaryValue", SecondaryValueVisibility }, { "primaryValue", PrimaryValueVisibility }, { "indicator", IndicatorVisibility }, { "compactView", EnableCompactView } };
                    cardProperties.PrimaryValuePosition = PrimaryValueAlignment;
                    cardProperties.SecondaryValuePosition = SecondaryValueAlignment;
                    cardProperties.UniformFontSize = IsUniformFontSize;
                    cardProperties.AdditionalValueRepresentation = new ValueRepresenter() { CurrencyCulture = CultureForAdditional, AbbreviationType = AbbreviationTypeForAdditional, Format = FormatForAdditional, NumberOfDecimals = NumberOfDecimalsForAdditional, VariationType = VariationType, NegativeValueFormat = this._negativeValueFormattingForAdditional, Prefix = this._prefixForAdditional, Suffix = this._suffixForAdditional };
                    cardProperties.RangeType = CustomRangeSettings != null ? CustomRangeSettings.RangeType.ToString() : "";
                    if (CardRangeSettings != null && CardRangeSettings.Count > 0)
                    {
                        var tempRangeSettings = new List<cardRangeSettings>();

                        foreach (CardRangeSettings t in CardRangeSettings)
                        {
                            var tempSettings = new cardRangeSettings
                            {
                                RangeColor = Convert.ToString(t.RangeColor),
                                RangeBackGroundColor = (t.RangeBackGroundColor == null) ? (new BrushConverter().ConvertFromString("#FFFFFFFF") as SolidColorBrush).ToString() : Convert.ToString(t.RangeBackGroundColor),
                                RangeIcon = (t.IsChecked && t.RangeIcon != null) ? ("..//Images/" + Convert.ToString(t.RangeIcon)) : null,
                                RangeFrom = Convert.ToString(t.RangeFrom),
                                RangeTo = Convert.ToString(t.RangeTo),
                                RangeValueType = t.RangeValueType,
                                RangeCondition = t.RangeCondition,
                                RangeConditionValue = Convert.ToDouble(t.RangeConditionValue),
                                IsEnabled = t.IsEnabled
                            };
                            tempRangeSettings.Add(tempSettings);
                        }

                        cardProperties.RangeSettings = tempRangeSettings;
                    }
                    cardProperties.ShowIndicatorOnly = ShowIndicatorOnly;
                    cardProperties.IsCustomRange = IsCustomRange;
                    List<EjCardProperties> control = new List<EjCardProperties>();
                    control.Add(cardProperties);
                    // A default card records its preview size as the minimum size sent to the
                    // page.
                    if (this.isDefaultCard)
                    {
                        this.minHeight = cardProperties.Size.Height.ToString(CultureInfo.InvariantCulture);
                        this.minWidth = cardProperties.Size.Width.ToString(CultureInfo.InvariantCulture);
                    }
                    string jsonSerialized = ((JsonConvert.SerializeObject(control)));
                    // Marks the preview as having a target so it renders like a configured card.
                    HasTarget = true; // Preview for Ejcard to show as IsConfigured 
                    if (!String.IsNullOrEmpty(jsonSerialized))
                    {
                        // Runs on document ready: sets the globals, then calls PropertyInjector
                        // and EnableResponsiveness with the scaled height and width; booleans are
                        // lowercased so they read as JavaScript literals.
                        var jsFunction = @" $(function () {window.parameterColumns=" + JsonConvert.SerializeObject(DashboardControlsContainer.UpdateHeaderText(CustomHeaderText + " " + SubtitleText, dashboardContainer, true)) + "; window.formatCulture = '" + cultureInfo.Name + "'; window.CardData=" + jsonSerialized + ";window.HasSeries=" + HasSeriesField.ToString().ToLower(CultureInfo.InvariantCulture) + ";window.isDefault=" + isDefaultCard.ToString().ToLowerInvariant() + ";window.minHeight=" + JsonConvert.SerializeObject(this.minHeight) + ";window,minWidth=" + JsonConvert.SerializeObject(this.minWidth) + ";PropertyInjector('Responsive'," + IsInControlDesign.ToString().ToLowerInvariant() + ");EnableResponsiveness(" + minHeight.ToString(CultureInfo.InvariantCulture) + "," + minWidth.ToString(CultureInfo.InvariantCulture) + ");});";
                        var kpi = new StringBuilder();
                        // The page background follows the theme, white for Light and dark grey
                        // otherwise.
                        kpi.Append("<body class='e-dashboardviewer' style=\"overflow:hidden;-webkit-user-select: none; font-family:Ubuntu;margin:0.5px;background:" + ((Theme == Themes.ControlTheme.Light) ? "#FFFFFF" : "#333333") + ";height:99%;width:99%;\">");
                        kpi.Append(@"<div id='topParent' style='width:100%;height:100%; background-color:transparent;'><table style='width:100%;height:100%;' cellspacing='5' cellpadding:'5'><tr><td>");
                        kpi.Append(@"<div id=""container"" style='vertical-align:middle;background-color:transparent;'/></td></tr><table/></div>");
                        kpi.Append(@"<script type=""text/javascript"" language=""javascript"">");
                        kpi.Append(jsFunction);
                        kpi.Append("</script>");
                        kpi.Append("</body>");
                        return kpi.ToString();
                    }
                }
                else
                {
                    // DataBind runs unless this access was triggered by DataBind itself; the flag
                    // is reset so the next access binds again.
                    if (!fromDataBind)
                        DataBind(this.FinalizedDt, CurrentDashboardReport.Reports[this.Tag.ToString()]);
                    fromDataBind = false;
                    // With no cards the method falls through, sets ShowWidgetInfo and returns
                    // null.
                    if (CardList != null && CardList.Count > 0)
                    {
                        List<ItemSelection> filterinfo = new List<ItemSelection>();
                        if (SelectedFilterInfo != null)
                        {
                            for (int i = 0; i < SelectedFilterInfo.Count; i++)
                            {
                                ItemSelection item = new ItemSelection();

                                // Date filter values take precedence over dimension text; an entry
                                // with neither still adds an empty ItemSelection, so positions
                                // match SelectedFilterInfo.
                                if (SelectedFilterInfo[i].DateFilterInfo != null && SelectedFilterInfo[i].DateFilterInfo.DateFilterList.Count > 0)
                                {
                                    item.SelectedItems = SelectedFilterInfo[i].DateFilterInfo.DateFilterList;
                                }
                                else if (SelectedFilterInfo[i].DimensionFilterInfo != null && SelectedFilterInfo[i].DimensionFilterInfo.Text.Count > 0)
                                {
                                    item.SelectedItems = SelectedFilterInfo[i].DimensionFilterInfo.Text;
                                }
                              
                                filterinfo.Add(item);
                            }
                        }
                        // Unlike the preview, the bound card also sends window.selectedValue; the
                        // ready function is closed later by jsFile so cardSeries can be inserted
                        // in between.
                        var jsFunction = "$(function () { window.parameterColumns=" + JsonConvert.SerializeObject(DashboardControlsContainer.UpdateHeaderText(CustomHeaderText + " " + SubtitleText, dashboardContainer, true)) + "; window.formatCulture = '" + cultureInfo.Name + "'; window.CardData=" + JsonConvert.SerializeObject(CardList,Newtonsoft.Json.Formatting.None) + ";window.HasSeries=" + HasSeriesField.ToString().ToLower(CultureInfo.InvariantCulture) + ";window.selectedValue=" + (JsonConvert.SerializeObject(filterinfo)) + ";window.isDefault = " + isDefaultCard.ToString().ToLowerInvariant() + ";window.minHeight=" + JsonConvert.SerializeObject(this.minHeight) + ";window,minWidth=" + JsonConvert.SerializeObject(this.minWidth) + ";PropertyInjector('Responsive'," + IsInControlDesign.ToString().ToLowerInvariant() + ");";
                        var jsFile = @"EnableResponsiveness(" + minHeight.ToString(CultureInfo.InvariantCulture) + "," + minWidth.ToString(CultureInfo.InvariantCulture) + ");});";
                        var kpi = new StringBuilder();
                        // Several cards get a transparent background; a single card uses the theme
                        // colour.
                        kpi.Append("<body class='e-dashboardviewer' style=\"overflow:hidden;-webkit-user-select:none;font-family:Ubuntu;margin:0px;background:" + ((CardList.Count>1)?"transparent":(Theme == Themes.ControlTheme.Light) ? "#FFFFFF" : "#333333") + ";width:100%;height:100%;\"><div id='topParent' style='width:100%;height:100%;background-color:transparent'>");
                        kpi.Append(@"</div></body>");
                        kpi.Append(@"<script type=""text/javascript"" language=""javascript"">");
                        kpi.Append(jsFunction);
                        // window.cardSeries is the first calculation's unique column, placed
                        // inside single quotes as is.
                        if (CurrentDashboardReport.Reports[this.Tag.ToString()].Calculations.Count > 0)
                        {
                            kpi.Append("window.cardSeries='" + CurrentDashboardReport.Reports[this.Tag.ToString()].Calculations[0].UniqueColumnName + "';");
                        }
                        kpi.Append(jsFile);
                        kpi.Append("</script>");
                        return kpi.ToString();
                    }
                    ShowWidgetInfo = true;
                }
                    // Null means nothing to render: either the preview JSON was empty or no cards
                    // were bound.
                    return null;
            }
        }

        /// <summary>
        /// Provides String for Html contents
        /// </summary>
        /// <param name="bodyString">contains bodyString</param>
        /// <param name="jsFiles">contains jsFiles</param>
        /// <param name="cssFiles">contains cssFiles</param>
        /// <returns>Html contents</returns>
        static StringBuilder GetHtmlString(string bodyString, IEnumerable<string> jsFiles, Dictionary<string, string> cssFiles)
        {
            StringBuilder headAppender = new StringBuilder();
            headAppender.Append("<meta charset=\"utf-8\"/>");
            foreach (var cssFile in cssFiles)
                headAppender.Append(@"<link href=""" + cssFile.Value + cssFile.Key + @""" rel=""stylesheet""></link>");
            foreach (var key in jsFiles)
                headAppender.Append(@"<script src=""scripts/" + key + @""" type=""text/javascript""></script>");
            StringBuilder html = new StringBuilder();
            // This method only closes head and html, so the prefix must open the document and its
            // head.
            html.Append(DashboardEjCard.BeforeHeadHtml);
            html.Append(headAppender);
            html.Append("</head>\n");
            html.Append(bodyString);
            html.Append("</html>");
            return html;
        }

        /// <summary>
        /// Injects Property To Browser
        /// </summary>
        /// <param name="property">property to be injected</param>
        /// <param name="value">injected value</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        internal void InjectPropertyToBrowser(string property, object value)
        {
            try
            {
                // Without a browser the call does nothing.
                if (this.WebBrowser != null)
                {
                    // The value's ToString is inserted unquoted, so callers must pass text that is
                    // already a valid script expression; the property name is wrapped in single
                    // quotes.
                    this.WebBrowser.ExecuteScriptAsync("PropertyInjector('" + property.ToString() + "'," + value + ");");
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and also shown to the user as an error alert.
                ExceptionLog.WriteExceptionLog(ex);
                DashboardApplication.CustomControls.AlertBox.Show(ex, MessageBoxImage.Error);
            }
        }

        /* Expression related methods Changin the AsColumnName to Original Column name for direct exceution in Value representation pane in Query method */

        /// <summary>
        /// RefreshExpressionText
        /// </summary>
        /// <param name="SchemaInfo">pass</param>
        /// <param name="expression">pass</param>
        /// <returns>Original expression</returns>
        internal static string RevampExpressionText(List<SchemaInfo> SchemaInfo, string expression)
        {
            // Works in two passes: captions are swapped for indexed placeholders, then each
            // operator-delimited segment has its placeholder replaced by the column's unique name.
            // Example: caption "Sales" with unique name "s_u" turns "SUM([Sales])+10" into
            // "SUM([s_u])+10".
            Dictionary<string, string> keyValuePairs = new Dictionary<string, string>();
            String updatedExpression = expression;
            String myExpression = string.Empty;
            for (int i = 0; i < SchemaInfo.Count; i++)
            {
                // The placeholder is indexed by the schema position, so each caption gets a
                // distinct name.
                string uniqueName = "Syncfusion_Expression_Unique_Name" + i;
                string caption = SchemaInfo[i].Caption;
                // A weighted average "WGTAVG([caption],[weight])" is rewritten as a SUM over the
                // placeholder; its mapping is added even when the expression does not mention the
                // caption.
                if (SchemaInfo[i].SummaryType == SummaryType.WeightedAverageEquals)
                {
                    updatedExpression = updatedExpression.Replace("WGTAVG([" + caption + "],[" + SchemaInfo[i].WeightColumn + "])", "SUM([" + uniqueName + "])");
                    // Dictionary.Add throws ArgumentException if two schema entries share a
                    // caption.
                    keyValuePairs.Add(caption, uniqueName);

                }
                else if (expression.Contains(caption))
                {
                    keyValuePairs.Add(caption, uniqueName);
                    // Only bracketed occurrences are replaced, although the check above matches
                    // the caption anywhere in the expression.
                    updatedExpression = updatedExpression.Replace("[" + caption + "]", "[" + uniqueName + "]");
                }
            }

            // The capturing groups make Regex.Split keep the operators and commas as separate
            // items, so concatenating the items restores the expression.
            foreach (String s in Regex.Split(updatedExpression, "(\\+)|(-)|(\\*)|(/)|(%)|(,)"))
            {
                string trimmedString = s;
                bool changedFlag = false;
                string returnedString = string.Empty;
                foreach (KeyValuePair<string, string> pair in keyValuePairs)
                {
                    // Segments holding a placeholder are trimmed and mapped back; other segments
                    // are appended unchanged, including their spaces.
                    if (s.Contains(pair.Value))
                    {
                        trimmedString = trimmedString.Trim();
                        changedFlag = true;
                        returnedString = trimmedString.Replace(pair.Value, GetColumnHeaderFromAliasName(pair.Key, SchemaInfo));
                    }
                }
                if (changedFlag)
                {
                    myExpression += returnedString;
                }
                else
                {
                    myExpression += trimmedString;
                }
            }

            return myExpression;
        }

        /// <summary>
        /// RefreshExpressionText
        /// </summary>
        /// <param name="columnName">get column name</param>
        /// <param name="SchemaInfo">pass</param>
        /// <returns>Column Header</returns>
        internal static string GetColumnHeaderFromAliasName(string columnName, List<SchemaInfo> SchemaInfo)
        {
            // The first schema entry whose caption matches wins; with no match the input name is
            // returned unchanged.
            foreach (SchemaInfo s in SchemaInfo)
            {
                if (s.Caption == columnName)
                {
                    columnName = s.UniqueColumnName;
                    break;
                }
            }
            return columnName;
        }

        /// <summary>
        /// Gets or sets the EjCardBindData to get bind data for Ejcard when both queryType are same
        /// </summary>
        public DataTable EjCardBindData
        {
            get
            {
                if (CurrentDashboardReport != null)
                {
                    // A null Tag becomes an empty string, which matches no report name and leads
                    // to null.
                    RelationalReport currentReport = CurrentDashboardReport.Reports.FindReportByName(Convert.ToString(Tag, CultureInfo.InvariantCulture));
                    if (currentReport != null)
                    {
                        // Column, row and calculation elements together define which table columns
                        // belong to the card.
                        var schemaInfos = new List<SchemaInfo>();
                        schemaInfos.AddRange(currentReport.ColumnElements);
                        schemaInfos.AddRange(currentReport.RowElements);
                        schemaInfos.AddRange(currentReport.Calculations);
                        {
                            if (FinalizedDt != null)
                            {
                                // The copy is trimmed so FinalizedDt keeps all its columns.
                                using (DataTable dt = FinalizedDt.Copy())
                                {
                                    // When the counts are equal the copy is returned without
                                    // checking names.
                                    if (schemaInfos.Count == FinalizedDt.Columns.Count)
                                        return dt;
                                    // Enumerating the original's columns while removing from the
                                    // copy avoids changing the collection being iterated; a column
                                    // is removed when no schema entry has its name.
                                    foreach (var column in FinalizedDt.Columns.Cast<DataColumn>().Where(dataColumn => schemaInfos.All(info => info.UniqueColumnName != dataColumn.ColumnName)))
                                        dt.Columns.Remove(column.ColumnName);
                                    return dt;
                                }
                            }
                        }
                    }
                }

                // Null when there is no dashboard report, no report with this tag, or no finalized
                // table.
                return null;
            }
        }

        /// <summary>
        /// Dispose resources
        /// </summary>
        public override sealed void Dispose()
        {
            this.Dispose(true);
            // Suppressing finalization means cleanup happens only through this explicit call.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Frees resource
        /// </summary>
        /// <param name="disposing">flag indicating if managed objects should be disposed</param>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The field is set to null so later reads see no table and a second Dispose does
                // not dispose it again.
                if (FinalizedDt != null)
                {
                    FinalizedDt.Dispose();
                    FinalizedDt = null;
                }

                // The base class is disposed only on the managed path, which is the only path
                // Dispose takes.
                base.Dispose();
            }
        }
    }
}
#pragma warning restore 1591
