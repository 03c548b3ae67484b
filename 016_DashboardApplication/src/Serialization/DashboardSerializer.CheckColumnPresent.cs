/*
 * Scans a text for "{{:...}}" placeholders and turns each one that names a known schema column
 * into a ParameterColumnItem, grouped by data source in the param list. Each placeholder has its
 * braces removed, may be unwrapped from a summary or date function matched by functionRegex, is
 * resolved to a data source through an optional prefix, and is looked up by caption in that
 * source's schema from rdbDict. Combinations of column type and function that the checks reject
 * are skipped, and an item equal to one already listed is not added twice. The regex, the trim
 * offsets and the last column and column list touched go back to the caller through out and ref
 * parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DashboardApplication.Modules;
using Syncfusion.Dashboard.Base.Serialization;

namespace DashboardApplication.Serialization
{
    using Base = Syncfusion.Dashboard.Base;
    using Data = Syncfusion.Dashboard.Base.Data;

    internal partial class DashboardSerializer
    {
        /// <summary>
        /// Collects the columns referenced in the text that exist in the schema and adds them to the parameter columns of their data source
        /// </summary>
        private static void CheckColumnPresent(List<ParameterColumn> param, Dictionary<string, RelationalConnectionProperties> rdbDict, out System.Text.RegularExpressions.Regex regex, out int startingIndex, out int endIndex, System.Text.RegularExpressions.Regex functionRegex, DesignLayout.DashboardControlsContainer container, ref ParameterColumn column, string text, ref List<ParameterColumnItem> columnList)
        {
            // Lazy ".*?" makes each match stop at the first closing "}}", so two placeholders on
            // one line give two matches instead of one long one.
            regex = new System.Text.RegularExpressions.Regex(@"{{:(.*?)}}");
            // Skips the three characters of the "{{:" opener.
            startingIndex = 3;
            // Five is the total length of "{{:" and "}}", so Substring(3, Length - 5) keeps only
            // the inner text; for "{{:Sales}}" (length 10) this is Substring(3, 5), giving
            // "Sales".
            endIndex = 5;
            var matches = regex.Match(text);
            if (matches.Success)
            {
                while (matches.Success)
                {
                    // Any match whose text contains "UpdatedTime" is passed over whole and only
                    // advanced at the end of the loop.
                    if (!matches.Value.Contains("UpdatedTime"))
                    {
                        // Stays null when the wizard dictionary is empty; a prefix found later can
                        // still set it.
                        string uniqueSourceName = null;
                        if (DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.Count > 0)
                        {
                            // Uses the first dictionary entry whose key equals the container's
                            // data source name; if none matches, FirstOrDefault returns a default
                            // pair whose null Value supplies no id.
                            uniqueSourceName = "DataSource_" + DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(i => i.Key.Equals(container.DataEngine.DataSourceName)).Value?.DataSourceId;
                        }
                        // Defaults used when the placeholder has no function: a plain total with
                        // no date format.
                        var measureType = Base.Engine.SummaryType.Total;
                        var dateFormat = Data.DateTimeFormat.None;
                        // Holds the second column name of a weighted average, filled only in that
                        // case.
                        string tempColumnForWa = null;
                        // For "{{:Sales}}" this gives "Sales".
                        var columnName = matches.Value.Substring(startingIndex, matches.Value.Length - endIndex);
                        var functionMatch = functionRegex.Match(columnName);
                        bool isDateTimeFunction = false;
                        bool isIdentifier = false;
                        if (functionMatch.Success)
                        {
                            // SetDateOrSummaryType fills both measureType and dateFormat from the
                            // function text and returns whether it is a date-time function.
                            isDateTimeFunction = DesignLayout.DashboardControlsContainer.SetDateOrSummaryType(out measureType, out dateFormat, functionMatch.Value);
                            // Keeps only the text after the function match, searched ordinally so
                            // culture rules cannot shift the index.
                            columnName = columnName.Substring(columnName.IndexOf(functionMatch.Value, StringComparison.Ordinal) + functionMatch.Value.Length);
                            if (columnName.Length != 0)
                            {
                                // Removes the last character of what follows the function, so the
                                // argument is left without its closing character; the length check
                                // avoids Substring(0, -1) on an empty remainder.
                                columnName = columnName.Substring(0, columnName.Length - 1);
                            }
                            // A non-date-time function that still set a date format may wrap a
                            // second function, which is looked for in what remains.
                            if (!isDateTimeFunction && dateFormat != Data.DateTimeFormat.None)
                            {
                                var innerFunctionMatch = functionRegex.Match(columnName);
                                Data.DateTimeFormat tempDateFormat = Data.DateTimeFormat.None;
                                // The out argument replaces measureType whenever an inner function
                                // matched, even if the call returns false; the inner date format
                                // goes to a temporary and is discarded, so the outer dateFormat is
                                // kept.
                                if (innerFunctionMatch.Success && DesignLayout.DashboardControlsContainer.SetDateOrSummaryType(
                                       out measureType, out tempDateFormat, innerFunctionMatch.Value))
                                {
                                    // Only an inner Average or Count is stripped from the column
                                    // name; other inner functions leave the text as it is.
                                    if (measureType == Base.Engine.SummaryType.Average ||
                                        measureType == Base.Engine.SummaryType.Count)
                                    {
                                        // Same unwrapping as for the outer function, with Trim so
                                        // spaces after the inner function do not stay in the name.
                                        columnName =
                                            columnName.Substring(
                                                columnName.IndexOf(innerFunctionMatch.Value, StringComparison.Ordinal) +
                                                innerFunctionMatch.Value.Length).Trim();
                                        if (columnName.Length != 0)
                                        {
                                            columnName = columnName.Substring(0, columnName.Length - 1);
                                        }
                                    }
                                }
                            }
                            // A weighted average carries two bracketed columns, the value column
                            // and the weight column.
                            if (measureType == Base.Engine.SummaryType.WeightedAverage)
                            {
                                // Split always yields at least one element; for "[Price],[Qty]" it
                                // gives "[Price" and "Qty]".
                                var wAverage = columnName.Split(new[] { "],[" }, StringSplitOptions.None);
                                if (wAverage.Length != 0)
                                {
                                    // Drops the leading bracket of the first part, so "[Price"
                                    // becomes "Price".
                                    columnName = wAverage[0].Trim().Substring(1);
                                    // With a single part this is the same text as the first part.
                                    tempColumnForWa = wAverage[wAverage.Length - 1].Trim();
                                    if (tempColumnForWa.Length != 0)
                                    {
                                        // Drops the trailing bracket, so "Qty]" becomes "Qty".
                                        tempColumnForWa = tempColumnForWa.Substring(0, tempColumnForWa.Length - 1);
                                    }

                                }
                            }
                        }
                        // Without a data source prefix in the name, the container's own data
                        // source is used.
                        string dataSource = container.DataEngine.DataSourceName;
                        string keyPresent;
                        // A non-null result is taken as the data source name carried in the column
                        // name, which then overrides the container's source and its unique name.
                        if ((keyPresent = DesignLayout.DashboardControlsContainer.CheckIfKeyPresent(columnName)) != null)
                        {
                            dataSource = keyPresent;
                            uniqueSourceName = "DataSource_" +
                                               DataConnection.ViewModel.DataSourceWizardViewModel.RdbDictionary.FirstOrDefault(
                                                   i => i.Key.Equals(dataSource)).Value.DataSourceId;
                        }
                        // Reuses the param entry already holding this data source so its columns
                        // stay together; otherwise a new entry is started.
                        column = param.FirstOrDefault(i => i.DataSource == dataSource) ??
                            new ParameterColumn();
                        // When an existing entry has a list, new items are added to that list in
                        // place.
                        columnList = column.Columns ?? new List<ParameterColumnItem>();
                        // Removes every "source." occurrence so the bare caption is left for the
                        // schema lookup.
                        columnName = columnName.Replace(dataSource + ".", "");
                        // Data sources absent from rdbDict add nothing for this match.
                        if (rdbDict.ContainsKey(dataSource))
                        {
                            List<Data.SchemaInfo> schemaInfos = rdbDict[dataSource].SchemaDetails;
                            // Searches the captions of all schema collections of the source and
                            // takes the first equal one.
                            Data.SchemaInfo schema = schemaInfos.SelectMany(j => j.SchemaInfoCollection).FirstOrDefault(i => i.Caption == columnName);
                            if (schema != null)
                            {
                                switch (schema.ColumnType)
                                {
                                    case Data.FieldType.DateTime:
                                    case Data.FieldType.Date:
                                         // Date columns whose stored type is neither "date" nor
                                         // "DateTime" accept date-time functions only for Maximum
                                         // or Minimum.
                                         if (schema.DataType != "date" && schema.DataType != "DateTime")
                                         {
                                             if (isDateTimeFunction && measureType != Base.Engine.SummaryType.Maximum && measureType != Base.Engine.SummaryType.Minimum)
                                             {
                                                  matches = matches.NextMatch();
                                                  continue;
                                             }
                                             // Such a column stored as "String" also rejects a
                                             // date format set by a non-date-time function.
                                             if (!isDateTimeFunction && schema.DataType == "String" &&
                                                 dateFormat != Data.DateTimeFormat.None)
                                             {
                                                matches = matches.NextMatch();
                                                continue;
                                             }
                                         }
                                         else if (isDateTimeFunction && measureType != Base.Engine.SummaryType.Maximum && measureType != Base.Engine.SummaryType.Minimum &&
                                             measureType != Base.Engine.SummaryType.Count &&
                                             measureType != Base.Engine.SummaryType.Average)
                                         {
                                               // True date columns accept date-time functions only
                                               // with Maximum, Minimum, Count or Average.
                                               matches = matches.NextMatch();
                                               continue;
                                         }
                                         break;
                                    case Data.FieldType.Identifier:
                                    case Data.FieldType.Numeric:
                                          if (measureType == Base.Engine.SummaryType.WeightedAverage)
                                          {
                                              string keyPresent2;
                                              // The weight column may carry its own data source
                                              // prefix; without one it is taken to share the value
                                              // column's source.
                                              if ((keyPresent2 = DesignLayout.DashboardControlsContainer.CheckIfKeyPresent(tempColumnForWa)) != null)
                                              {
                                                  tempColumnForWa = tempColumnForWa.Replace(keyPresent2 + ".", "");
                                              }
                                              else
                                              {
                                                  keyPresent2 = schema.DataSourceName;
                                              }
                                              var schemaWa = schema;
                                              // The pair is kept only when the weight column is
                                              // found in the same schema list and both columns
                                              // come from one data source.
                                              if (schemaInfos.SelectMany(j => j.SchemaInfoCollection).FirstOrDefault(i => i.Caption == tempColumnForWa) !=
                                                  null && keyPresent2 == schemaWa.DataSourceName)
                                              {
                                                  // Joins both names with a fixed separator into one
                                                  // name, so "Price" and "Qty" become
                                                  // "PriceSyncfusion_Expression_Unique_NameQty".
                                                  columnName = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}{2}", columnName, "Syncfusion_Expression_Unique_Name", tempColumnForWa);
                                              }
                                              else
                                              {
                                                  matches = matches.NextMatch();
                                                  continue;
                                              }
                                          }
                                          else if (dateFormat != Data.DateTimeFormat.None)
                                          {
                                              matches = matches.NextMatch();
                                              continue;
                                          }
                                          break;
                                }
                                // Numeric columns accept only the summary types listed here; any
                                // other function skips the match.
                                if (schema.ColumnType == Data.FieldType.Numeric && measureType != Base.Engine.SummaryType.Total &&
                                    measureType != Base.Engine.SummaryType.Maximum && measureType != Base.Engine.SummaryType.Minimum
                                    &&
                                    measureType != Base.Engine.SummaryType.Sum && measureType != Base.Engine.SummaryType.Average &&
                                    measureType != Base.Engine.SummaryType.Count
                                    && measureType != Base.Engine.SummaryType.DistinctCount &&
                                    measureType != Base.Engine.SummaryType.Product
                                    && measureType != Base.Engine.SummaryType.WeightedAverage)
                                {
                                    matches = matches.NextMatch();
                                    continue;
                                }
                                // Individual quarter-year or month-year grouping is rejected on
                                // numeric and identifier columns.
                                if ((schema.ColumnType == Data.FieldType.Numeric || schema.ColumnType == Data.FieldType.Identifier) && (measureType == Base.Engine.SummaryType.IndividualDateQuarterYear || measureType == Base.Engine.SummaryType.IndividualDateMonthAndYear))
                                {
                                    matches = matches.NextMatch();
                                    continue;
                                }
                                // An item is added only if no item has the same name, summary
                                // type, date format and match text.
                                if (columnList.FirstOrDefault(i => i.ColumnName == columnName && 
                                    i.MeasureSummaryType == measureType && i.DateFormat == dateFormat && 
                                    i.MatchText == matches.Value) == null)
                                {
                                    // isIdentifier is never set to true in this method, so the
                                    // column type comes from the schema.
                                    columnList.Add(new ParameterColumnItem
                                    {
                                        MatchText = matches.Value, 
                                        ColumnName = columnName,
                                        ColumnType = isIdentifier ? Data.FieldType.Identifier: schema.ColumnType,
                                        MeasureSummaryType =
                                        measureType,
                                        DateFormat = dateFormat
                                    }.Clone() as ParameterColumnItem);
                                }
                            }
                            else if (columnName == "UpdatedTime")
                            {
                                columnList.Add(new ParameterColumnItem { MatchText = matches.Value, ColumnName = columnName, DateFormat = Syncfusion.Dashboard.Base.Data.DateTimeFormat.Full24Hour}.Clone() as ParameterColumnItem);
                            }
                            else
                            {
                                // Falls back to OlapSchema lookup when no caption matched; if that
                                // finds nothing too, the match adds no item.
                                Data.SchemaInfo schema1 = Base.OlapSchema.GetSchemaInfo(columnName, schemaInfos);
                                if (schema1 != null)
                                {
                                    if (columnList.FirstOrDefault(i => i.ColumnName == columnName && 
                                        i.MeasureSummaryType == measureType && i.DateFormat == dateFormat && 
                                        i.MatchText == matches.Value) == null)
                                    {
                                        columnList.Add(new ParameterColumnItem { MatchText = matches.Value, ColumnName = columnName, ColumnType = isIdentifier ? Data.FieldType.Identifier : schema1.ColumnType, 
                                            MeasureSummaryType =
                                        measureType, DateFormat = dateFormat }.Clone() as ParameterColumnItem);
                                    }    
                                }
                            }

                        }
                        // columnList is never null here because of the earlier fallback, so only
                        // the count matters.
                        if (columnList != null && columnList.Count != 0)
                        {
                            // An entry found in param already has this data source and was updated
                            // through its list, so only a newly created entry is filled in and a
                            // clone of it is added.
                            if (column.DataSource != dataSource)
                            {
                                column.DataSource = dataSource;
                                column.UniqueDataSourceName = uniqueSourceName;
                                column.Columns = columnList;
                                param.Add(column.Clone() as ParameterColumn);
                            }
                        }
                    }
                    // Every path that reaches here moves to the next placeholder; the skip
                    // branches above advance on their own before continue.
                    matches = matches.NextMatch();
                }
            }
        }
    }
}
