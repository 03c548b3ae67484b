/*
 * Builds the formula editor's code-completion list and highlighting and works out, from the text
 * around the caret, which word to complete and which argument of a function call to show.
 * GenerateCompletionList fills the completion window with function keywords from an .xshd file,
 * column captions and dashboard parameters, and joins the escaped names from GetModifedRegexString
 * into one alternation for a highlighting rule. FindIntellisenseKeyword and FindReplaceOffset both
 * scan back from the caret to the last separator or bracket: one returns the partial word and the
 * other the segment that a chosen item replaces. UpdateAdorner uses FindFunctionName and
 * FindInnerFunction to find the enclosing call and the comma count inside it, then shows the
 * signature with the current argument in bold. FindFunctionName and FindInnerFunction also store
 * the caret offset in Model.CaretIndex.
 */
using DashboardApplication.CustomControls;
using DashboardApplication.DataConnection.Model;
using DashboardApplication.ViewModel;
using ICSharpCode.AvalonEdit.CodeCompletion;
using ICSharpCode.AvalonEdit.Highlighting;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Serialization;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Xml;

namespace DashboardApplication.DataConnection.ViewModel
{
    public partial class CalculatedFieldViewModel : ViewModelBase
    {
        /// <summary>
        ///  Generates completion list.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1308: Normalize strings to uppercase")]
        public void GenerateCompletionList()
        {
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, the loader does not fetch external DTDs or entities that the file
            // refers to.
            xmlDoc.XmlResolver = null;

            // This load all the keywords in an XML file to an XMLDocument Class.
            var xshdPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "AvalonEditorFiles//FunctionList.xshd");
            // The file is looked up in an AvalonEditorFiles folder beside the executing assembly,
            // so it has to be deployed with it; Load throws if it is missing.
            xmlDoc.Load(xshdPath);
            // The file must have a Keywords element under RuleSet under the root; each child
            // node's inner text is one function name.
            XmlElement nodeRuleSet = xmlDoc.DocumentElement["RuleSet"]["Keywords"];

            // The window is created once and reused, so later calls add to the same CompletionData
            // list.
            if (this.CompletionWindow == null)
            {
                this.CompletionWindow = new CompletionWindow(this.Model.TextArea);
            }

            IList<ICompletionData> completionData = this.CompletionWindow.CompletionList.CompletionData;
            // A new collection is built on every call, so it holds exactly the keywords from this
            // load, in file order.
            this.FunctionCollection = new Collection<string>();
            foreach (XmlLinkedNode nodesRuleSet in nodeRuleSet.ChildNodes)
            {
                // Keyword and MathFunction names are compared lower-cased with the invariant
                // culture, so "Sum" in the file matches "SUM" in MathFunctions.
                MathFunction mathFunction = MathFunctions.FirstOrDefault(i => i.FunctionName.ToLower(CultureInfo.InvariantCulture) == nodesRuleSet.InnerText.ToLower(CultureInfo.InvariantCulture));
                if (mathFunction != null)
                {
                    this.FunctionSignatureGeneration(mathFunction);
                }

                // The description and signature are read from the model after the lookup; when no
                // MathFunction matched, they are passed on unchanged from whatever the model held
                // before.
                completionData.Add(
                new MyCompletionData(
                     nodesRuleSet.InnerText, "Function", this, this.Model.FunctionDescription, this.Model.FunctionSignature));

                this.FunctionCollection.Add(nodesRuleSet.InnerText);
            }

            // The alternation is rebuilt from scratch here; each name added below is escaped and
            // joined with "|".
            this.regexString = string.Empty;
            foreach (var item in this.ColumnSchemaInformation)
            {
                if (!string.IsNullOrEmpty(item.ColumnName))
                {
                    // Columns with an empty ColumnName are skipped, but the text shown and
                    // highlighted is the Caption, not the ColumnName.
                    completionData.Add(new MyCompletionData(item.Caption, item.DataType, this, string.Empty, string.Empty));
                    this.regexString = this.regexString.Length == 0 ? GetModifedRegexString(item.Caption) : this.regexString + "|" + GetModifedRegexString(item.Caption);
                }
            }

            // Excel and CSV connections get no parameter entries at all, neither in the list nor
            // in the highlighting.
            if (this.ConnectionType != Syncfusion.Dashboard.Base.Data.ConnectionProviderType.ExcelAndCSV)
            {
                foreach (var parameter in this.DashboardParameters)
                {
                    switch (parameter.DataType)
                    {
                        case Syncfusion.Dashboard.Base.Serialization.DashboardParameterDataType.Numeric:
                            // Numeric parameters are shown with the type label "Double" instead of
                            // their enum name.
                            completionData.Add(new MyCompletionData(parameter.ParameterName, "Double", this, string.Empty, string.Empty));
                            break;
                        case Syncfusion.Dashboard.Base.Serialization.DashboardParameterDataType.DateTime:
                        case Syncfusion.Dashboard.Base.Serialization.DashboardParameterDataType.Time:
                            // A single-value date parameter with a date range gets two entries,
                            // Name.From and Name.To, and both are highlighted; every other date or
                            // time parameter gets one plain entry.
                            if (parameter.Mode == Syncfusion.Dashboard.Base.Serialization.ParameterMode.SingleValue && parameter.IsEnableDateRange)
                            {
                                completionData.Add(new MyCompletionData(parameter.ParameterName + "." + Syncfusion.Dashboard.Base.Serialization.CustomDateMode.From.ToString(), "DateTime", this, string.Empty, string.Empty));
                                this.regexString = this.regexString.Length == 0 ? GetModifedRegexString(parameter.ParameterName + "." + Syncfusion.Dashboard.Base.Serialization.CustomDateMode.From.ToString()) : this.regexString + "|" + GetModifedRegexString(parameter.ParameterName + "." + Syncfusion.Dashboard.Base.Serialization.CustomDateMode.From.ToString());
                                completionData.Add(new MyCompletionData(parameter.ParameterName + "." + Syncfusion.Dashboard.Base.Serialization.CustomDateMode.To.ToString(), "DateTime", this, string.Empty, string.Empty));
                                this.regexString = this.regexString.Length == 0 ? GetModifedRegexString(parameter.ParameterName + "." + Syncfusion.Dashboard.Base.Serialization.CustomDateMode.To.ToString()) : this.regexString + "|" + GetModifedRegexString(parameter.ParameterName + "." + Syncfusion.Dashboard.Base.Serialization.CustomDateMode.To.ToString());
                            }
                            else
                            {
                                completionData.Add(new MyCompletionData(parameter.ParameterName, "DateTime", this, string.Empty, string.Empty));
                            }

                            break;
                        default:
                            completionData.Add(new MyCompletionData(parameter.ParameterName, parameter.DataType.ToString(), this, string.Empty, string.Empty));
                            break;
                    }

                    // The plain name is highlighted only when the date range is off; a range
                    // parameter is highlighted only through the From and To forms added above, and
                    // in any other mode it is not highlighted.
                    if (!parameter.IsEnableDateRange)
                    {
                        this.regexString = this.regexString.Length == 0 ? GetModifedRegexString(parameter.ParameterName) : this.regexString + "|" + GetModifedRegexString(parameter.ParameterName);
                    }
                }
            }

            //string sorting for proper display
            var sortedCompletionData = completionData.AsEnumerable().OrderBy(i => i.Text).ToList();
            // The list is cleared and refilled in place because it belongs to the completion
            // window; assigning a new list would leave the window showing the old one.
            completionData.Clear();
            foreach (var data in sortedCompletionData)
            {
                completionData.Add(data);
            }

            // No rule is built when there are no column or parameter names, or when the editor has
            // no highlighting definition.
            if (this.regexString.Length != 0 && this.Model.SyntaxHighlighting != null)
            {
                var simpleHighlightingBrush = new SimpleHighlightingBrush((Color)ColorConverter.ConvertFromString("#FF31AA04"));
                HighlightingRule rule = new HighlightingRule();
                rule.Color = new HighlightingColor
                {
                    Foreground = simpleHighlightingBrush
                };
                // The outer \b anchors and the atomic group wrap the whole alternation; each
                // alternative also carries its own \b anchors from GetModifedRegexString.
                rule.Regex = new System.Text.RegularExpressions.Regex(@"\b(?>" + this.regexString + @")\b");

                // The last rule of the main rule set is taken to be the one added by the previous
                // call and is replaced. The rule set must hold at least one rule, or Last throws.
                this.Model.SyntaxHighlighting.MainRuleSet.Rules.Remove(this.Model.SyntaxHighlighting.MainRuleSet.Rules.Last());
                this.Model.SyntaxHighlighting.MainRuleSet.Rules.Add(rule);
            }
        }

        /// <summary>
        ///   Creates the regex string.
        /// </summary>
        /// <param name="str">The string value.</param>
        /// <returns> The regex string.</returns>
        private static string GetModifedRegexString(string str)
        {
            // Both patterns use the same character class of spaces, punctuation and brackets. The
            // first only tests whether the final character is one of them.
            Regex regexOperatorCheck = new Regex(@"[ ~`!@#$%^&*()-+=|\{}':;.,<>/?\[\]\\]");
            Regex regexOperator = new Regex(@"[ ~`!@#$%^&*()-+=|\{}':;.,<>/?\[\]\\]", RegexOptions.IgnoreCase);
            List<string> replacedString = new List<string>();
            // Backslashes are doubled first and "\" is marked as done, so that the loop below does
            // not escape the added backslashes again.
            str = str.Replace(@"\", @"\\");
            replacedString.Add(@"\");

            // The Match keeps the original input, so NextMatch walks the matches of the string as
            // it was here, not of the escaped string built in the loop.
            Match m = regexOperator.Match(str);

            while (m.Success)
            {
                /* Scenario: Consider the string "A (B)" and we have only one special character '(' inside the string. In this scenario, we have found the 
                 * special character in index 2, but we have used the replace method it replaces the value "(" from the third indexed charater instead of replacing    
                 * "(" . To resolve this issue we are checking the strings which was already replaced, and if it is replaced then we are not processing it further.
                 */
                if (!replacedString.Any(i => i == m.Value))
                {
                    // Replace escapes every occurrence of this character at once, so each distinct
                    // character is handled only once. For "A (B)", the space, '(' and ')' give "A\
                    // \(B\)".
                    str = str.Replace(m.Value, @"\" + m.Value);
                    replacedString.Add(m.Value);
                }

                // The input must not be empty, since the check below reads its last character. A
                // trailing \b is added only after a word-like last character: "Sales" gives
                // "\bSales\b", while "A (B)" gives "\bA\ \(B\)" with no trailing anchor.
                m = m.NextMatch();
            }
            
            /* Code to handle "Source." sting. The word "Source" is treated as a parameter, and the coloring of the editor is dependent upon the regex created.
             * Due to this, if we concatenate "Source." with other measure name, then "Source" alone will be highlighted, such as SourceTest. To avoid this,
             * we have to append "\b" at the end of the regex string for handling this kind of issue. 
             */
            string terminatorCount = regexOperatorCheck.IsMatch(str.ElementAt(str.Length - 1).ToString()) ? string.Empty : @"\b";
            return @"\b" + str + terminatorCount;
        }

        /// <summary>
        ///  Updates the adorner suggestion.
        /// </summary>
        /// <param name="text">The text string.</param>
        /// <param name="isModifyCall">A value indicating whether the modify call.</param>
        public void UpdateAdorner(string text, bool isModifyCall)
        {
            // The text block is filled with inline runs and wrapped in a border only when a
            // signature is found.
            TextBlock adornerTextBlock = new TextBlock();

            // //Get the index of , in the string.
            List<int> commaIndexList = text.Select((b, i) => b.Equals(',') ? i : -1).Where(i => i != -1).ToList();
            // Both lists hold positions in the full text and are shared by FindFunctionName and
            // FindInnerFunction.
            List<int> openIndexList = text.Select((b, i) => b.Equals('(') ? i : -1).Where(i => i != -1).ToList();

            // When this is not a modify call, the text itself is taken as the function name;
            // otherwise the name of the call around the caret is found first.
            if (!isModifyCall)
            {
                this.GetSignature(text);
            }
            else
            {
                this.GetSignature(this.FindFunctionName(text, commaIndexList, openIndexList, this.Model.TextArea.Caret.Offset));
            }

            // The signature is read back from the model after GetSignature has run for the chosen
            // name.
            string signatureInfo = this.Model.FunctionSignature;
            // For a modify call, the text becomes the inner part of the enclosing call, and its
            // commas decide which argument is bold.
            text = !isModifyCall ? text : this.FindInnerFunction(text, commaIndexList, openIndexList, this.Model.TextArea.Caret.Offset);
            // With nothing left to inspect, the method returns at once and any adorner already
            // shown stays as it is.
            if (text.Length == 0)
            {
                return;
            }

            if (!string.IsNullOrEmpty(signatureInfo))
            {
                // Each comma before the caret moves the highlight one argument along, so zero
                // commas bolds the first argument.
                int commaCount = text.Count(i => i == ',');

                // The arguments are the text between the first '(' and the first ')' of the
                // signature, split on commas with their spacing kept.
                string[] splittedArgument = signatureInfo.Substring(signatureInfo.IndexOf('(') + 1, signatureInfo.IndexOf(')') - signatureInfo.IndexOf('(') - 1).Split(',');

                // AND and OR are shown as the full signature without any argument in bold.
                if (splittedArgument.Count() > 0 && text != "AND" && text != "OR")
                {
                    adornerTextBlock.Inlines.Add(signatureInfo.Substring(0, signatureInfo.IndexOf('(')) + "(");

                    for (int index = 0; index < splittedArgument.Length; index++)
                    {
                        if (index != 0)
                        {
                            adornerTextBlock.Inlines.Add(",");
                        }

                        // Example: for the signature "SUM(expr, cond)" and the text "(a, b",
                        // commaCount is 1, so " cond" is bold and the result reads SUM(expr,
                        // cond).
                        if (index == commaCount)
                        {
                            adornerTextBlock.Inlines.Add(new Run(splittedArgument[index]) { FontWeight = FontWeights.Bold });
                        }
                        else
                        {
                            adornerTextBlock.Inlines.Add(splittedArgument[index]);
                        }
                    }

                    adornerTextBlock.Inlines.Add(")");
                }
                else
                {
                    adornerTextBlock.Inlines.Add(signatureInfo);
                }

                adornerTextBlock.Style = Application.Current.FindResource("IntellisenseAdorner") as Style;

                var border = new Border
                    {
                        BorderThickness = new Thickness(1),
                        BorderBrush = (new BrushConverter().ConvertFromString("#FFB3B3B3") as SolidColorBrush)
                    };

                border.Child = adornerTextBlock;
                // An existing adorner is reused by swapping its content, so only one adorner is
                // ever attached to the text area.
                if (this.Adorner != null)
                {
                    this.Adorner._contentPresenter.Content = border;
                    return;
                }

                // The first adorner is attached to the text area's adorner layer and kept in
                // this.Adorner for later updates.
                var layer = AdornerLayer.GetAdornerLayer(this.Model.TextArea);
                this.Adorner = new ContactAdorner(this.Model.TextArea, layer, border, false, AdornerType.LogOnUser);
            }
            else
            {
                // An empty signature hides the adorner and drops it, so the next signature builds
                // a new one.
                if (this.Adorner != null)
                {
                    this.Adorner.Hide();
                    this.Adorner = null;
                }
            }
        }

        /// <summary>
        ///  Finds the replace offset.
        /// </summary>
        /// <param name="text">The text string.</param>
        /// <param name="offset">The offset value.</param>
        /// <returns>Returns the segment.</returns>
        [SuppressMessage("Microsoft.Naming", " CA1702: Compound words should be cased correctly")]
        [SuppressMessage("Microsoft.Naming", " CA1704: Identifiers should be spelled correctly")]
        public static ICSharpCode.AvalonEdit.Document.ISegment FindReplaceOffset(string text, int offset)
        {
            // The result is the segment from a start position up to the caret that a chosen
            // completion item replaces. Position 0 also means "not found", so a separator or
            // bracket at index 0 is treated as absent.
            int startSpecialCharOffset = 0;
            bool isSpecialCharExist = false;
            List<int> specialCharIndexList = text.Select((b, i) => b.Equals(' ') || b.Equals(',') || b.Equals('+') || b.Equals('-') || b.Equals('/') || b.Equals('*') || b.Equals('%') || b.Equals('=') ? i : -1).Where(i => i != -1).ToList();
            // The last separator (space, comma, + - / * % =) before the caret. The following scan
            // for that same character finds this same position, so startSpecialCharOffset ends up
            // equal to it.
            int specialCharOffset = specialCharIndexList.Where(i => i < offset).Count() > 0 ? specialCharIndexList.Where(i => i < offset).OrderByDescending(j => j).First() : 0;

            if (specialCharIndexList.Count > 0 && specialCharOffset != 0)
            {
                char specialCharacter = text.ElementAt(specialCharOffset);
                List<int> openBraceIndexList = text.Select((b, i) => b.Equals(specialCharacter) ? i : -1).Where(i => i != -1).ToList();
                startSpecialCharOffset = openBraceIndexList.Where(i => i < offset).Count() > 0 ? openBraceIndexList.Where(i => i < offset).OrderByDescending(j => j).First() : 0;

                isSpecialCharExist = true;
            }

            // //Get the index of [, ( in the string.
            List<int> openSquareBraceList = text.Select((b, i) => b.Equals('(') ? i : -1).Where(i => i != -1).ToList();
            // Here openSquareBraceList holds the positions of '(' and openFlowerBraceList holds
            // the positions of '['.
            List<int> openFlowerBraceList = text.Select((b, i) => b.Equals('[') ? i : -1).Where(i => i != -1).ToList();

            int startFlowerBraceSequence = openFlowerBraceList.Where(i => i < offset).Count() > 0 ? openFlowerBraceList.Where(i => i < offset).OrderByDescending(j => j).First() : 0;
            int startSquareBraceSequence = openSquareBraceList.Where(i => i < offset).Count() > 0 ? openSquareBraceList.Where(i => i < offset).OrderByDescending(j => j).First() : 0;

            // When a '[' is the later bracket, one is subtracted so that the +1 below lands on the
            // '[' itself and the bracket is replaced too; after a '(' the segment starts just past
            // it.
            int startBraceSequence = startFlowerBraceSequence > startSquareBraceSequence ? startFlowerBraceSequence - 1 : startSquareBraceSequence;
            List<int> index = text.Select((b, i) => b.Equals(' ') ? i : -1).Where(i => i != -1).ToList();
            // The last space before the caret; when it is set, it overrides the bracket-based
            // start in both branches below.
            int startOffset = index.Where(i => i < offset).Count() > 0 ? index.Where(i => i < offset).OrderByDescending(j => j).First() : 0;

            int startCurlyBraceSequence;
            if (!isSpecialCharExist)
            {
                // The nested tests tell a real bracket near the start apart from "none found":
                // with no bracket the start is 0, while a '(' at index 0 or a '[' at index 1 gives
                // start 1.
                if (!openSquareBraceList.Any(i => i < offset) || startBraceSequence != 0)
                {
                    startCurlyBraceSequence = !openFlowerBraceList.Any(i => i < offset) || startBraceSequence != 0 ? (startBraceSequence == 0 ? startBraceSequence : startBraceSequence + 1): startBraceSequence + 1;
                }
                else 
                {
                    startCurlyBraceSequence = startBraceSequence + 1;
                }

                if (startOffset < offset && startOffset != 0)
                {
                   startCurlyBraceSequence =  startOffset + 1;
                }

                // The segment is built from the start, the length up to the caret and the caret
                // offset.
                return new ICSharpCode.AvalonEdit.Document.Segment(startCurlyBraceSequence, offset - startCurlyBraceSequence, offset);
            }

            // With a separator present, the later of the bracket start and the separator decides
            // the start. For "SUM(a+Sal" with the caret at 9, '+' at 5 beats '(' at 3, so the
            // start is 6 and "Sal" is replaced.
            int segmentindex = ((startBraceSequence == 0 && startSpecialCharOffset == 0) ? startBraceSequence : (startBraceSequence > startSpecialCharOffset ? startBraceSequence + 1 : startSpecialCharOffset + 1));

            if (startOffset < offset && startOffset != 0)
            {
                segmentindex = startOffset + 1;
            }

            return new ICSharpCode.AvalonEdit.Document.Segment(segmentindex, offset - segmentindex, offset);
        }

        /// <summary>
        ///  Finds the intellisense keyword.
        /// </summary>
        /// <param name="text">The text string.</param>
        /// <param name="offset">The offset value.</param>
        /// <returns>Returns the intellisense keyword.</returns>
        [SuppressMessage("Microsoft.Naming", " CA1704: Identifiers should be spelled correctly")]
        [SuppressMessage("Microsoft.Performance", " CA1822: Mark members as static")]
        [SuppressMessage("Microsoft.Naming", " CA1702: Compound words should be cased correctly")]
        public static string FindIntellisenseKeyword(string text, int offset)
        {
            List<int> index = text.Select((b, i) => b.Equals(' ') || b.Equals(',') || b.Equals('+') || b.Equals('-') || b.Equals('/') || b.Equals('*') || b.Equals('%') || b.Equals('=') ? i : -1).Where(i => i != -1).ToList();
            // This is the last separator before the caret, with 0 meaning none, so a separator at
            // index 0 is ignored.
            int noSpaceindex = index.Any(i => i < offset) ? index.Where(i => i < offset).OrderByDescending(j => j).First() : 0;
            if (index.Count > 0 && noSpaceindex != 0)
            {
                // From here on, text is only the fragment after the separator, and offset is its
                // length; for "SUM(a+[Sal" with the caret at 10, this gives "[Sal" with offset 4.
                offset = offset - noSpaceindex - 1;
                text = text.Substring(noSpaceindex + 1, offset);
            }

            // An offset of 0 skips the bracket scan, and the whole text is only trimmed.
            if (offset > 0)
            {
                // //Get the index of [, ( in the string.
                List<int> openSquareBraceList = text.Select((b, i) => b.Equals('[') ? i : -1).Where(i => i != -1).ToList();
                List<int> openFlowerBraceList = text.Select((b, i) => b.Equals('(') ? i : -1).Where(i => i != -1).ToList();

                int startflowerBraceSequence = openFlowerBraceList.Where(i => i < offset).Count() > 0 ? openFlowerBraceList.Where(i => i < offset).OrderByDescending(j => j).First() : 0;
                int startsquareBraceSequence = openSquareBraceList.Where(i => i < offset).Count() > 0 ? openSquareBraceList.Where(i => i < offset).OrderByDescending(j => j).First() : 0;

                // Equal positions can only mean that neither bracket occurs before the offset, so
                // the fragment is kept whole; otherwise it starts after the later bracket.
                // "SUM(Sa" with the caret at 6 gives "Sa".
                text = startflowerBraceSequence == startsquareBraceSequence ? text.Substring(0, offset) : startflowerBraceSequence > startsquareBraceSequence ? text.Substring(startflowerBraceSequence + 1, offset - startflowerBraceSequence - 1) : text.Substring(startsquareBraceSequence + 1, offset - startsquareBraceSequence - 1);
            }

            // Leading brackets and spaces are dropped, so "[Sal" becomes "Sal".
            text = text.TrimStart(new char[] { '[', ' ', '(', ')', ']' });

            // A fragment that starts with a single quote yields no keyword.
            return string.IsNullOrEmpty(text) || text.ToCharArray()[0] == '\'' ? string.Empty : text;
        }

        /// <summary>
        ///  Finds the function name.
        /// </summary>
        /// <param name="text">The text string.</param>
        /// <param name="commaIndexList">The comma index.</param>
        /// <param name="openIndexList">The open brace index.</param>
        /// <param name="offset">The offset value.</param>
        /// <returns>Returns the function name.</returns>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Naming", " CA1702: Compound words should be cased correctly")]
        [SuppressMessage("Microsoft.Naming", " CA1704: Identifiers should be spelled correctly")]
        public string FindFunctionName(string text, List<int> commaIndexList, List<int> openIndexList, int offset)
        {
            try
            {
                // The caret offset is stored on the model as a side effect of every call.
                this.Model.CaretIndex = offset;

                //Finds the immediate comma before the current cursor
                int immediateCommaIndex = commaIndexList.Where(i => i < offset).OrderByDescending(j => j).Count() > 0 ? commaIndexList.Where(i => i < offset).OrderByDescending(j => j).First() : 0;

                //Finds the immediate open brace before the comma index
                int immediateOpenBrace = openIndexList.Where(i => i < immediateCommaIndex).OrderByDescending(j => j).Count() > 0 ? openIndexList.Where(i => i < immediateCommaIndex).OrderByDescending(j => j).First() : 0;

                // With no comma before the caret, or no '(' before that comma other than at index
                // 0, the function name is the text before the first '('.
                if (immediateOpenBrace != 0)
                {
                    try
                    {
                        List<int> specialCharIndex = text.Select((b, i) => b.Equals(',') || b.Equals('(') || b.Equals(')') || b.Equals('%') || b.Equals('+') || b.Equals('-') || b.Equals('/') || b.Equals('*') || b.Equals('=') ? i : -1).Where(i => i != -1).ToList();
                        // The returned offset is compared with the comma to decide whether the
                        // comma lies inside the innermost call or after it.
                        int closeBraceOffset = FindCloseParenthesis(text.ToCharArray(), immediateOpenBrace, '(');

                        //Finds the special char offset before the open brace
                        int actualIndex = specialCharIndex.Where(i => i < immediateOpenBrace).OrderByDescending(j => j).Count() > 0 ? specialCharIndex.Where(i => i < immediateOpenBrace).OrderByDescending(j => j).First() : 0;
                        // If the comma falls before that offset, the name is the text from the
                        // last operator or bracket before the '(' up to the '(', with that
                        // character stripped. For "IF(SUM(a,b" this gives "SUM" when the returned
                        // offset is past the comma at 8.
                        if (closeBraceOffset > immediateCommaIndex)
                        {
                            text = text.Substring(actualIndex, immediateOpenBrace - actualIndex);
                            return Regex.Replace(text, "[^0-9a-zA-Z]+", "");
                        }

                        // Otherwise the name is taken as the outermost call. For "ROUND(SUM(x),2",
                        // when FindCloseParenthesis returns 11 for the '(' at 9, the comma at 12
                        // lies after it, so the result is "ROUND".
                        if (openIndexList.Count > 0)
                        {
                            text = text.Substring(0, openIndexList[0]);
                        }

                        return Regex.Replace(text, "[^0-9a-zA-Z]+", "");
                    }
                    catch
                    {
                        return string.Empty;
                    }
                }
                else
                {
                    if (openIndexList.Count > 0)
                    {
                        text = text.Substring(0, openIndexList[0]);
                    }

                    return Regex.Replace(text, "[^0-9a-zA-Z]+", "");
                }
            }
            catch (Exception)
            {
                // Any failure falls back to the whole text with every character that is not a
                // letter or digit removed.
                return Regex.Replace(text, "[^0-9a-zA-Z]+", "");
            }
        }

        /// <summary>
        ///  Finds the inner function.
        /// </summary>
        /// <param name="text">The text string.</param>
        /// <param name="commaIndexList">The comma index.</param>
        /// <param name="openIndexList">The open brace index.</param>
        /// <param name="offset">The offset.</param>
        /// <returns>Returns the function index.</returns>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Naming", " CA1704: Identifiers should be spelled correctly")]
        [SuppressMessage("Microsoft.Naming", " CA1702: Compound words should be cased correctly")]
        public string FindInnerFunction(string text, List<int> commaIndexList, List<int> openIndexList, int offset)
        {
            // Both positions are found the same way as in FindFunctionName, with 0 meaning not
            // found.
            this.Model.CaretIndex = offset;
            int immediateCommaIndex = commaIndexList.Where(i => i < offset).OrderByDescending(j => j).Count() > 0 ? commaIndexList.Where(i => i < offset).OrderByDescending(j => j).First() : 0;
            int immediateOpenBrace = openIndexList.Where(i => i < immediateCommaIndex).OrderByDescending(j => j).Count() > 0 ? openIndexList.Where(i => i < immediateCommaIndex).OrderByDescending(j => j).First() : 0;
            
            try
            {
                // The comma count of the returned text selects the bold argument in UpdateAdorner.
                int closeBraceOffset = FindCloseParenthesis(text.ToCharArray(), immediateOpenBrace, '(');
                // If the comma lies inside the innermost call, the text from its '(' up to the
                // returned offset is returned.
                if (immediateCommaIndex < closeBraceOffset)
                {
                    text = text.Substring(immediateOpenBrace, closeBraceOffset - immediateOpenBrace);
                }
                else
                {
                    // Otherwise every occurrence of the text from that '(' up to the comma is
                    // removed. For "ROUND(SUM(x),2", "(x)" is removed and "ROUND(SUM,2" is
                    // returned with one comma, so the second argument is shown in bold.
                    text = text.Replace(text.Substring(immediateOpenBrace, immediateCommaIndex - immediateOpenBrace), string.Empty);
                }

                return text;
            }
            catch
            {
                // On failure, everything from the '(' to the end of the text is returned.
                text = text.Substring(immediateOpenBrace, text.Length - immediateOpenBrace);
                return text;
            }
        }
    }
}
