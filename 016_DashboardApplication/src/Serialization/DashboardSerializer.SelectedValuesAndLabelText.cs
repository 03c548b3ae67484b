/*
 * Normalizes selected filter values and converts a WPF rich-text label into the serializable
 * FormattedText model for the dashboard serializer. ValidateSeletedValues clears any dimension or
 * date selection list that contains "(All)", so a select-all choice is stored as an empty list.
 * Three date helpers find the schema column for each selected value. When that column is a
 * Standard-format date, they rewrite the values to "yyyy-MM-dd HH:mm:ss" and set IsStdDateTime;
 * entries they check that do not qualify get it set to false. SerializeLabelText walks a
 * FlowDocument's paragraphs and inlines, copying text, hyperlink metadata and font properties into
 * RichTextRun objects.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Data;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Windows;
using System.Windows.Documents;

namespace DashboardApplication.Serialization
{
    internal partial class DashboardSerializer
    {
        #region Private Methods

        /// <summary>
        /// Checks (All) is in the selectedFilterList.
        /// </summary>
        private static void ValidateSeletedValues(List<SelectedFilterValue> selectedFilterValues)
        {
            // Each entry is handled on its own; entries with a null DimensionFilterInfo and
            // DateFilterInfo are left untouched.
            for (int i = 0; i < selectedFilterValues.Count; i++)
            {
                //Default selection removed after selecting the (Select All) option.
                if (selectedFilterValues[i].DimensionFilterInfo != null && selectedFilterValues[i].DimensionFilterInfo.Text.Count > 0)
                {
                    // The match is exact and case-sensitive, so "(all)" or "All" does not trigger
                    // clearing.
                    if (selectedFilterValues[i].DimensionFilterInfo.Text.Any(j => j == "(All)"))
                    {
                        selectedFilterValues[i].DimensionFilterInfo.Text.Clear();
                        // Skips the date check, so an entry whose dimension text held "(All)"
                        // keeps its date list as it was.
                        continue;
                    }
                }

                // Clearing the date list here stores a date select-all as an empty list, matching
                // the dimension case above.
                if (selectedFilterValues[i].DateFilterInfo != null && selectedFilterValues[i].DateFilterInfo.DateFilterList.Count > 0)
                {
                    if (selectedFilterValues[i].DateFilterInfo.DateFilterList.Any(j => j == "(All)"))
                    {
                        selectedFilterValues[i].DateFilterInfo.DateFilterList.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites the single Value of each selected filter into a fixed invariant format when its
        /// column is a Standard-format date, flagging converted entries with IsStdDateTime.
        /// </summary>
        private static void SetStdDateFormatforCurrentCultureDateFormat(List<SelectedFilterValue> selectedValues, Syncfusion.Dashboard.Base.Report.RelationalReport report)
        {
            if (selectedValues != null && selectedValues.Count > 0 && report != null)
            {
                // Columns, rows and calculations are searched together; measures are excluded, so
                // a value bound to a measure never matches and ends with IsStdDateTime false.
                IEnumerable<SchemaInfo> schemaList = report.ColumnElements.Concat(report.RowElements).Concat(report.Calculations).Where(schema => schema.CustomColumnType != FieldType.Measures);
                // The query is deferred, so Count() and every FirstOrDefault below re-enumerate
                // the three concatenated collections.
                if (schemaList.Count() > 0)
                {
                    for (int i = 0; i < selectedValues.Count; i++)
                    {
                        // Matches on UniqueColumnName; if several schema entries share that name,
                        // only the first is used.
                        SchemaInfo currentChart = schemaList.FirstOrDefault(schema => schema.UniqueColumnName == selectedValues[i].UniqueColumnName);
                        if (currentChart != null)
                        {
                            // The type names are compared case-sensitively, so only these four
                            // spellings count as dates.
                            if (currentChart.DataType == "DateTime" || currentChart.DataType == "datetime" || currentChart.DataType == "date" || currentChart.DataType == "datetimeoffset")
                            {
                                if (currentChart.DateTimeFormat == Syncfusion.Dashboard.Base.Data.DateTimeFormat.Standard)
                                {
                                    // Placeholder and null values are not parsed; they fall
                                    // through and get IsStdDateTime false.
                                    if (selectedValues[i].Value != "(Null)" && selectedValues[i].Value != "(Blanks)" && selectedValues[i].Value != null)
                                    {
                                        // Parsing uses the invariant culture, so input such as
                                        // "MM/dd/yyyy h:mm tt" becomes "yyyy-MM-dd HH:mm:ss"; a
                                        // string the invariant culture cannot read makes
                                        // DateTime.Parse throw FormatException.
                                        selectedValues[i].Value = DateTime.Parse(selectedValues[i].Value, CultureInfo.InvariantCulture).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                                        selectedValues[i].IsStdDateTime = true;
                                        // Skips the reset below so the true flag survives.
                                        continue;
                                    }
                                }
                            }
                        }
                        // Reached for an unmatched column, a non-date type, a non-Standard format,
                        // or a placeholder value.
                        selectedValues[i].IsStdDateTime = false;
                    }
                }
            }
        }

        /// <summary>
        /// Grid variant of the method above: it converts every string in
        /// DateFilterInfo.DateFilterList instead of Value, using the same per-entry column lookup.
        /// </summary>
        private static void SetStdDateFormatforCurrentCultureDateFormatForGrid(List<SelectedFilterValue> selectedValues, Syncfusion.Dashboard.Base.Report.RelationalReport report)
        {
            if (selectedValues != null && selectedValues.Count > 0 && report != null)
            {
                IEnumerable<SchemaInfo> schemaList = report.ColumnElements.Concat(report.RowElements).Concat(report.Calculations).Where(schema => schema.CustomColumnType != FieldType.Measures);
                if (schemaList.Count() > 0)
                {
                    for (int i = 0; i < selectedValues.Count; i++)
                    {
                        SchemaInfo currentChart = schemaList.FirstOrDefault(schema => schema.UniqueColumnName == selectedValues[i].UniqueColumnName);
                        if (currentChart != null)
                        {
                            if (currentChart.DataType == "DateTime" || currentChart.DataType == "datetime" || currentChart.DataType == "date" || currentChart.DataType == "datetimeoffset")
                            {
                                if (currentChart.DateTimeFormat == Syncfusion.Dashboard.Base.Data.DateTimeFormat.Standard)
                                {
                                    // Set before the loop, so an entry whose list holds only
                                    // placeholders, or is empty, is still flagged as standard.
                                    selectedValues[i].IsStdDateTime = true;
                                    // This assumes DateFilterInfo is set for any entry whose
                                    // column is a Standard-format date.
                                    for (int j = 0; j < selectedValues[i].DateFilterInfo.DateFilterList.Count; j++)
                                    {
                                        // "(Null)", "(Blanks)" and null entries are kept verbatim;
                                        // every other string is reformatted in place.
                                        if (selectedValues[i].DateFilterInfo.DateFilterList[j] != "(Null)" && selectedValues[i].DateFilterInfo.DateFilterList[j] != "(Blanks)" && selectedValues[i].DateFilterInfo.DateFilterList[j] != null)
                                        {
                                            selectedValues[i].DateFilterInfo.DateFilterList[j] = DateTime.Parse(selectedValues[i].DateFilterInfo.DateFilterList[j], CultureInfo.InvariantCulture).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                                        }
                                    }
                                    continue;
                                }
                            }
                        }
                        // Reached when no matching date column with Standard format was found for
                        // this entry.
                        selectedValues[i].IsStdDateTime = false;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the two methods above, every entry is judged by the first column element's type
        /// and format alone, not by looking up its own UniqueColumnName.
        /// </summary>
        private static void SetSelectedValuesWithStdDateFormat(List<SelectedFilterValue> selectedValues, Syncfusion.Dashboard.Base.Report.RelationalReport report)
        {
            if (selectedValues != null && selectedValues.Count > 0 && report != null)
            {
                for (int i = 0; i < selectedValues.Count; i++)
                {
                    // Entries without DateFilterInfo, or reports with no column elements, fall
                    // through to IsStdDateTime false.
                    if (selectedValues != null && selectedValues[i].DateFilterInfo != null && report != null && report.ColumnElements.Count > 0)
                    {
                        if (report.ColumnElements[0].DataType == "DateTime" || report.ColumnElements[0].DataType == "datetime" || report.ColumnElements[0].DataType == "date" || report.ColumnElements[0].DataType == "datetimeoffset")
                        {
                            if (report.ColumnElements[0].DateTimeFormat == Syncfusion.Dashboard.Base.Data.DateTimeFormat.Standard)
                            {
                                selectedValues[i].IsStdDateTime = true;
                                for (int j = 0; j < selectedValues[i].DateFilterInfo.DateFilterList.Count; j++)
                                {
                                    // Here the skipped placeholders are "(Null)" and "All" without
                                    // parentheses; "(Blanks)" is passed to DateTime.Parse.
                                    if (selectedValues[i].DateFilterInfo.DateFilterList[j] != "(Null)" && selectedValues[i].DateFilterInfo.DateFilterList[j] != "All")
                                    {
                                        // No culture is passed, so both parsing and the ":" time
                                        // separator in the output follow the current culture.
                                        selectedValues[i].DateFilterInfo.DateFilterList[j] = DateTime.Parse(selectedValues[i].DateFilterInfo.DateFilterList[j]).ToString("yyyy-MM-dd HH:mm:ss");
                                    }
                                }
                                continue;
                            }
                        }
                    }
                    selectedValues[i].IsStdDateTime = false;
                }
            }
        }

        /// <summary>
        /// Builds one serializable paragraph per WPF Paragraph block and one RichTextRun per
        /// top-level inline; a null document yields an empty FormattedText.
        /// </summary>
        private static FormattedText SerializeLabelText(FlowDocument document)
        {
            FormattedText labelContent = new FormattedText();
            // Removes any paragraphs FormattedText starts with, so the result holds only content
            // from the document.
            labelContent.RichTextParagraphs.Clear();
            if (document != null)
            {
                // Blocks that are not Paragraphs, such as lists or tables, are skipped.
                foreach (Block block in document.Blocks)
                {
                    System.Windows.Documents.Paragraph pgph = block as System.Windows.Documents.Paragraph;

                    if (pgph != null)
                    {
                        var richParagraph = new Syncfusion.Dashboard.Base.Serialization.Paragraph();
                        richParagraph.Runs.Clear();
                        foreach (Inline inline in pgph.Inlines)
                        {
                            var richRun = new RichTextRun();
                            // Formatting is read from currentInline, which the branches below may
                            // redirect to a child inline of a hyperlink or span.
                            Inline currentInline = inline;

                            //Hyperlink scenario serialization
                            if (richRun.IsHyperlink = (currentInline as Hyperlink) != null)
                            {
                                // The condition above assigns IsHyperlink and tests it at once,
                                // which also keeps the later branches from running for hyperlinks.
                                Hyperlink richMedatadaLink = currentInline as Hyperlink;
                                //Serialize richmedadata value to hyperlinkpopup.
                                if (!string.IsNullOrEmpty((richMedatadaLink).TargetName))
                                {
                                    // TargetName carries alias, URL, target, color and underline
                                    // flag separated by char 127; any other field count leaves
                                    // HyperlinkData unset, and a flag other than true/false text
                                    // makes Convert.ToBoolean throw.
                                    string[] hyperlinkData = (richMedatadaLink).TargetName.Split((char)127);
                                    if (hyperlinkData.Length == 5)
                                    {
                                        richRun.HyperlinkData = new RichTextHyperlinkModel()
                                        {
                                            Alias = hyperlinkData[0],
                                            NavigateUrl = hyperlinkData[1],
                                            Target = hyperlinkData[2],
                                            Color = hyperlinkData[3],
                                            IsUnderlined = Convert.ToBoolean(hyperlinkData[4])
                                        };
                                    }
                                }

                                // The text range spans all nested inlines, so a hyperlink with
                                // several formatted runs is flattened into one text.
                                TextRange hyperlinkRange = new TextRange(inline.ContentStart, inline.ContentEnd);
                                richRun.Text = hyperlinkRange.Text;

                                //Getting preserved inlines/Actual format value from hyperlink's first inline.
                                if ((richMedatadaLink).Inlines.FirstInline != null)
                                {
                                    // The hyperlink's own properties are not used for formatting;
                                    // the first child inline supplies font, color and size.
                                    currentInline = (richMedatadaLink).Inlines.FirstInline;
                                }
                            }
                            else if (inline is Run && !richRun.IsHyperlink)
                            {
                                Run run = currentInline as Run;
                                richRun.Text = run.Text;
                            }
                            else
                            {
                                // Covers Span-derived inlines such as Bold or Underline; inlines
                                // that are neither Run nor Span keep a null Text.
                                Span underlineTextFormat = inline as Span;
                                if (underlineTextFormat != null && !richRun.IsHyperlink)
                                {
                                    foreach (Inline inlineRun in underlineTextFormat.Inlines)
                                    {
                                        Run underlineRun = inlineRun as Run;
                                        if (underlineRun == null)
                                            continue;
                                        // Each Run overwrites the previous one, so for child runs
                                        // "ab" then "cd" the stored text is "cd" and formatting
                                        // comes from the last run.
                                        richRun.Text = underlineRun.Text;
                                        currentInline = inlineRun;
                                    }
                                }
                            }

                            object fontFamily = currentInline.GetValue(TextElement.FontFamilyProperty);
                            // Unset values leave the run's defaults; the component path string is
                            // also ignored so it is not stored as a family name.
                            if (fontFamily != DependencyProperty.UnsetValue && Convert.ToString(fontFamily, CultureInfo.InvariantCulture) != "/DashboardApplicationcomponent/")
                                richRun.FontFamily = fontFamily.ToString();

                            object fontWeight = currentInline.GetValue(TextElement.FontWeightProperty);
                            if (fontWeight != DependencyProperty.UnsetValue)
                                richRun.Bold = (FontWeight)fontWeight == FontWeights.Bold;

                            object fontStyle = currentInline.GetValue(TextElement.FontStyleProperty);
                            if (fontStyle != DependencyProperty.UnsetValue)
                                richRun.Italic = (FontStyle)fontStyle == FontStyles.Italic;

                            object color = currentInline.GetValue(TextElement.ForegroundProperty);
                            // A brush's ToString gives its text form, such as a "#AARRGGBB" value
                            // for a solid color brush.
                            if (color != null && color != DependencyProperty.UnsetValue)
                                richRun.ForegroundColor = color.ToString();

                            object background = currentInline.GetValue(TextElement.BackgroundProperty);
                            if (background != null && background != DependencyProperty.UnsetValue)
                                richRun.BackgroundColor = background.ToString();

                            object fontSize = currentInline.GetValue(TextElement.FontSizeProperty);
                            if (fontSize != DependencyProperty.UnsetValue)
                                richRun.FontSize = (double)fontSize;

                            if (pgph != null)
                            {
                                TextDecorationCollection txtDecor = inline.TextDecorations;
                                // Underline is read from the outer inline, not currentInline, so
                                // underlining set on a child run inside a span or hyperlink is not
                                // detected here.
                                richRun.Underline = (object)txtDecor != DependencyProperty.UnsetValue && txtDecor != null && txtDecor.Contains(TextDecorations.Underline[0]);
                                // Overwrites the background set above from currentInline's
                                // Background property; when that property is null the stored
                                // BackgroundColor becomes null.
                                richRun.BackgroundColor = currentInline.Background != null && (background == null || background != DependencyProperty.UnsetValue) ? currentInline.Background.ToString() : null;
                            }

                            // Set again for every run; the alignment is stored as the enum name,
                            // for example "Left".
                            richParagraph.TextAlignment = pgph.TextAlignment.ToString();
                            richParagraph.Runs.Add(richRun);
                        }
                        //preserving last empty line height, 
                        if (pgph.Inlines.Count == 0)
                        {
                            // An empty paragraph gets one run with no text but the block's font
                            // size, so its line height survives a round trip.
                            var richrun = new RichTextRun()
                            {
                                FontSize = block.FontSize
                            };
                            richParagraph.Runs.Add(richrun);
                        }
                        labelContent.RichTextParagraphs.Add(richParagraph);
                    }
                }
            }
            return labelContent;
        }

        #endregion
    }
}
