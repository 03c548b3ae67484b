/*
 * Converts a pivot report between the JSON form sent to the client and a server-side PivotReport
 * object, edits the report's axes when a field is dropped, and writes title and description
 * headers into exported Excel, Word and PDF documents. GetSerializedPivotReport compresses the
 * report's XML and pairs it with per-field properties and projected row, column, calculation and
 * filter lists, while GetPivotReport undoes the compression and deserializes it. AddReportItem
 * first calls RemoveReportItem to take the dropped field off every axis, then adds it to the
 * target axis. The per-field lookup helpers search columns before rows before calculations, so the
 * first match decides the value. One static serializer is shared by every JSON step.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.ComponentModel;
using Syncfusion.Dashboard.JavaScript.Olap;
using Syncfusion.PivotAnalysis.Base;
using Syncfusion.Olap.Common;
using System.Web.Script.Serialization;
using Syncfusion.XlsIO;
using Syncfusion.DocIO.DLS;
using System.Linq;
using Syncfusion.Pdf;
using System.Drawing;
using System.Xml.Serialization;
using Syncfusion.Pdf.Graphics;

namespace Syncfusion.Dashboard.JavaScript
{
    public static class PivotUtils
    {
        /// <summary>
        /// Raises the serializer's length cap to its largest value so that large compressed reports
        /// and long item lists are not rejected during Serialize or Deserialize.
        /// </summary>
        static JavaScriptSerializer serializer = new JavaScriptSerializer() { MaxJsonLength = Int32.MaxValue };
        /// <summary>
        /// Get Serialized PivotReport in string along with its item properties
        /// </summary>
        /// <param name="pivotReport"></param>
        /// <param name="itemProperties"></param>
        /// <returns></returns>
        public static string GetSerializedPivotReport(PivotReport pivotReport, PropertyDescriptorCollection itemProperties, string action)
        {
            // Keys of this dictionary become the property names of the JSON object returned to the
            // client.
            var returnObject = new Dictionary<string, object>();
            // The report is stored as compressed XML text; GetPivotReport is the inverse and
            // expects exactly this form back.
            returnObject.Add("Report", Utils.Compress(Syncfusion.Olap.Common.Common.SerializeObject(pivotReport)));
            // SerializeItemProperties already returns a JSON string, so this value ends up as a
            // string nested inside the outer JSON and must be parsed a second time by the reader.
            returnObject.Add("ItemsProperties", SerializeItemProperties(pivotReport, itemProperties));
            returnObject.Add("PivotRows", GetSerializeItem(pivotReport.PivotRows));
            returnObject.Add("PivotColumns", GetSerializeItem(pivotReport.PivotColumns));
            returnObject.Add("PivotCalculations", GetSerializeItem(pivotReport.PivotCalculations));
            // Only filters whose dimension is not already on the rows, columns or calculations are
            // listed here.
            returnObject.Add("Filters", GetSerializeItem(pivotReport));
            // Constant marker sent with every report produced by this method.
            returnObject.Add("DataModel", "Pivot");
            return serializer.Serialize(returnObject);
        }

        /// <summary>
        /// Projects row or column items into anonymous objects; FieldCaption is filled from
        /// FieldHeader. The result is a deferred query, enumerated only when the serializer walks
        /// it.
        /// </summary>
        static Object GetSerializeItem(List<PivotItem> list)
        {
            return from m in list
                   select new
                   {
                       FieldHeader = m.FieldHeader,
                       FieldMappingName = m.FieldMappingName,
                       FieldCaption = m.FieldHeader,
                       EnableHyperlinks = m.EnableHyperlinks,
                       ShowSubTotal = m.ShowSubTotal
                   };
        }

        /// <summary>
        /// Projects calculations: FieldMappingName comes from FieldName, FieldCaption from
        /// CalculationName, and FieldName from FieldHeader, so the output names differ from the
        /// source property names.
        /// </summary>
        static Object GetSerializeItem(List<PivotComputationInfo> list)
        {
            return from m in list
                   select new
                   {
                       FieldHeader = m.FieldHeader,
                       FieldMappingName = m.FieldName,
                       FieldCaption = m.CalculationName,
                       CalculationType = m.CalculationType,
                       Formula = m.Formula,
                       FieldName = m.FieldHeader
                   };
        }

        /// <summary>
        /// A filter is skipped when its DimensionName equals the caption or header of any row,
        /// column or calculation. For example, a filter on "Country" is left out if a row has
        /// FieldHeader "Country". Expression falls back to DimensionName when Name is null or
        /// empty.
        /// </summary>
        static Object GetSerializeItem(PivotReport pivotReport)
        {
            return from m in pivotReport.Filters
                   where pivotReport.PivotColumns.Where(n => n.FieldCaption == m.DimensionName || n.FieldHeader == m.DimensionName).ToArray().Count() == 0
                   && pivotReport.PivotRows.Where(n => n.FieldCaption == m.DimensionName || n.FieldHeader == m.DimensionName).ToArray().Count() == 0
                   && pivotReport.PivotCalculations.Where(n => n.FieldCaption == m.DimensionName || n.FieldHeader == m.DimensionName).ToArray().Count() == 0
                   select new
                   {
                       Name = m.Name,
                       DimensionName = m.DimensionName,
                       DimensionHeader = m.DimensionHeader,
                       Expression = string.IsNullOrEmpty(m.Name) ? m.DimensionName : m.Name
                   };
        }

        /// <summary>
        /// Serialize PivotReport ItemProperties.
        /// </summary>
        /// <param name="pivotReport"></param>
        /// <param name="itemProperties"></param>
        static string SerializeItemProperties(PivotReport pivotReport, PropertyDescriptorCollection itemProperties)
        {
            // Builds one entry per property descriptor, then appends entries for calculations that
            // have no descriptor; the list is returned as a JSON string.
            List<object> returnList = new List<object>();
            foreach (PropertyDescriptor pd in itemProperties)
            {
                // Calculations are matched by FieldName. When none matches, the entry gets null
                // Name and Template, CalculationType 0, and a SummaryType chosen from the
                // property's type.
                PivotComputationInfo item = pivotReport.PivotCalculations.Where(p => p.FieldName == pd.Name).FirstOrDefault();
                // Each value comes from the helper lookups below. String-typed properties are
                // tagged "PivotItem" and all other types "PivotComputationInfo", whatever axis
                // they sit on.
                returnList.Add(new
                {
                    FieldName = GetPivotTableFieldName(pivotReport, pd.Name),
                    FieldHeader = GetPivotTableFieldHeader(pivotReport, pd.Name),
                    Format = GetPivotTableFormat(pivotReport, pd.Name, pd.PropertyType),
                    Name = item != null ? item.Summary : null,
                    IsSelected = GetPivotTableFieldIsSelected(pivotReport, pd.Name),
                    SummaryType = item != null ? item.SummaryType : GetPivotTableSummaryType(pd.PropertyType),
                    CalculationType = item != null ? item.CalculationType : 0,
                    Template = item != null ? item.Formula : null,
                    TotalHeader = GetPivotTableFieldTotalHeader(pivotReport, pd.Name),
                    showRunTimeGroupingButtonHeader = GetPivotTableAllowGrouping(pivotReport, pd.Name),
                    UniqueName = pd.PropertyType.Name == "String" ? "PivotItem" : "PivotComputationInfo",
                    AlignType = "",
                    ShowSubTotal = GetSubTotalState(pivotReport, pd.Name)
                });
            }
            // Second pass: a calculation whose FieldName matches no descriptor is described from
            // its own values, tagged "PivotComputationInfo", and given no ShowSubTotal entry.
            foreach (PivotComputationInfo item in pivotReport.PivotCalculations)
            {
                bool isExists = false;
                // Checks every descriptor without stopping early; only whether any name matched is
                // used.
                foreach (PropertyDescriptor pd in itemProperties)
                {
                    if (pd.Name == item.FieldName)
                    {
                        isExists = true;
                    }
                }
                if (!isExists)
                {
                    returnList.Add(new
                    {
                        FieldName = item.FieldName,
                        FieldHeader = item.FieldHeader,
                        Format = item.Format,
                        Name = item.Summary,
                        IsSelected = GetPivotTableFieldIsSelected(pivotReport, item.FieldName),
                        SummaryType = item.SummaryType,
                        CalculationType = item.CalculationType,
                        Template = item.Formula,
                        TotalHeader = GetPivotTableFieldTotalHeader(pivotReport, item.FieldName),
                        showRunTimeGroupingButtonHeader = GetPivotTableAllowGrouping(pivotReport, item.FieldName),
                        UniqueName = "PivotComputationInfo",
                        AlignType = ""
                    });
                }
            }
            // The list holds anonymous objects, so the JSON keys are the property names given
            // above.
            return serializer.Serialize(returnList);
        }

        /// <summary>
        /// To get subtotal state for rows and columns 
        /// </summary>
        /// <param name="pivotReport">Pivot Schema.</param>
        /// <param name="fieldName">fieldName to get header.</param>
        static bool GetSubTotalState(PivotReport pivotReport, string fieldName)
        {
            // A column match returns that column's ShowSubTotal. Otherwise the result is false
            // only when a matching row has ShowSubTotal off; a field on no row or column reports
            // true.
            if (pivotReport.PivotColumns.Where(p => p.FieldMappingName == fieldName).FirstOrDefault() != null)
            {
                return pivotReport.PivotColumns.Where(p => p.FieldMappingName == fieldName).FirstOrDefault().ShowSubTotal;
            }
            else
            {
                // Example: a field found on no axis makes the first test true, so the method
                // returns true; a row with ShowSubTotal false falls through to the final false.
                if (pivotReport.PivotRows.Where(p => p.FieldMappingName == fieldName).FirstOrDefault() == null || pivotReport.PivotRows.Where(p => p.FieldMappingName == fieldName).FirstOrDefault().ShowSubTotal == true)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// To get Header for olapitem
        /// </summary>
        /// <param name="pivotReport">Pivot Schema.</param>
        /// <param name="fieldName">fieldName to get header.</param>
        static string GetPivotTableFieldHeader(PivotReport pivotReport, string fieldName)
        {
            // Returns the header of the first match in columns, rows, calculations, then filters;
            // a field found nowhere keeps its own name as the header.
            if (pivotReport.PivotColumns.Where(p => p.FieldMappingName == fieldName).FirstOrDefault() != null)
            {
                return pivotReport.PivotColumns.Where(p => p.FieldMappingName == fieldName).FirstOrDefault().FieldHeader;
            }
            if (pivotReport.PivotRows.Where(p => p.FieldMappingName == fieldName).FirstOrDefault() != null)
            {
                return pivotReport.PivotRows.Where(p => p.FieldMappingName == fieldName).FirstOrDefault().FieldHeader;
            }
            if (pivotReport.PivotCalculations.Where(p => p.FieldName == fieldName).FirstOrDefault() != null)
            {
                return pivotReport.PivotCalculations.Where(p => p.FieldName == fieldName).FirstOrDefault().FieldHeader;
            }
            // Filters are matched by DimensionName and give their DimensionHeader.
            if (pivotReport.Filters.Where(p => p.DimensionName == fieldName).FirstOrDefault() != null)
            {
                return pivotReport.Filters.Where(p => p.DimensionName == fieldName).FirstOrDefault().DimensionHeader;
            }
            return fieldName;
        }
        /// <summary>
        /// To get FieldName for olapitem
        /// </summary>
        /// <param name="pivotReport">Pivot Schema.</param>
        /// <param name="fieldName">fieldName to get header.</param>
        static string GetPivotTableFieldName(PivotReport pivotReport, string fieldName)
        {
            // For a row or column match the returned value equals fieldName, because the match is
            // on FieldMappingName. For a calculation the value is its FieldHeader, and for a
            // filter its DimensionHeader.
            if (pivotReport.PivotColumns.Where(p => p.FieldMappingName == fieldName).FirstOrDefault() != null)
            {
                return pivotReport.PivotColumns.Where(p => p.FieldMappingName == fieldName).FirstOrDefault().FieldMappingName;
            }
            if (pivotReport.PivotRows.Where(p => p.FieldMappingName == fieldName).FirstOrDefault() != null)
            {
                return pivotReport.PivotRows.Where(p => p.FieldMappingName == fieldName).FirstOrDefault().FieldMappingName;
            }
            if (pivotReport.PivotCalculations.Where(p => p.FieldName == fieldName).FirstOrDefault() != null)
            {
                return pivotReport.PivotCalculations.Where(p => p.FieldName == fieldName).FirstOrDefault().FieldHeader;
            }
            if (pivotReport.Filters.Where(p => p.DimensionName == fieldName).FirstOrDefault() != null)
            {
                return pivotReport.Filters.Where(p => p.DimensionName == fieldName).FirstOrDefault().DimensionHeader;
            }
            return fieldName;
        }
        /// <summary>
        /// To get Format for olapitem
        /// </summary>
        /// <param name="pivotReport">Pivot Schema.</param>
        /// <param name="fieldName">fieldName to get header.</param>
        static string GetPivotTableFormat(PivotReport pivotReport, string fieldName, Type fieldType)
        {
            // Returns the Format of the first matching column, row or calculation; filters are not
            // searched here.
            if (pivotReport.PivotColumns.Where(p => p.FieldMappingName == fieldName).FirstOrDefault() != null)
            {
                return pivotReport.PivotColumns.Where(p => p.FieldMappingName == fieldName).FirstOrDefault().Format;
            }
            if (pivotReport.PivotRows.Where(p => p.FieldMappingName == fieldName).FirstOrDefault() != null)
            {
                return pivotReport.PivotRows.Where(p => p.FieldMappingName == fieldName).FirstOrDefault().Format;
            }
            if (pivotReport.PivotCalculations.Where(p => p.FieldName == fieldName).FirstOrDefault() != null)
            {
                return pivotReport.PivotCalculations.Where(p => p.FieldName == fieldName).FirstOrDefault().Format;
            }
            else if (fieldType == typeof(int) || fieldType == typeof(float) || fieldType == typeof(double) || fieldType == typeof(decimal))
            {
                // Default format applied only to int, float, double and decimal fields that sit on
                // no axis; every other unmatched type gets null.
                return "#.##";
            }
            return null;
        }

        /// <summary>
        /// To deside OlapItem will added or not.
        /// </summary>
        static bool GetPivotTableFieldIsSelected(PivotReport pivotReport, string fieldName)
        {
            // True when the field appears on any axis or in the filters; each later search runs
            // only while no earlier one has matched.
            bool isSelected = false;
            if (!isSelected)
            {
                isSelected = pivotReport.PivotColumns.Where(p => p.FieldMappingName == fieldName).FirstOrDefault() != null;
            }
            if (!isSelected)
            {
                isSelected = pivotReport.PivotRows.Where(p => p.FieldMappingName == fieldName).FirstOrDefault() != null;
            }
            if (!isSelected)
            {
                isSelected = pivotReport.PivotCalculations.Where(p => p.FieldName == fieldName).FirstOrDefault() != null;
            }
            if (!isSelected)
            {
                isSelected = pivotReport.Filters.Where(f => f.DimensionName == fieldName).FirstOrDefault() != null;
            }
            return isSelected;
        }

        static Syncfusion.PivotAnalysis.Base.SummaryType GetPivotTableSummaryType(Type type)
        {
            // Default summary for fields that are not calculations: a sum of the matching numeric
            // kind, and Count for any other type, including strings and integer types other than
            // int.
            if (type == typeof(int))
            {
                return Syncfusion.PivotAnalysis.Base.SummaryType.IntTotalSum;
            }
            else if (type == typeof(decimal))
            {
                return Syncfusion.PivotAnalysis.Base.SummaryType.DecimalTotalSum;
            }
            else if (type == typeof(double) || type == typeof(float))
            {
                return Syncfusion.PivotAnalysis.Base.SummaryType.DoubleTotalSum;
            }
            else
            {
                return Syncfusion.PivotAnalysis.Base.SummaryType.Count;
            }
        }

        /// <summary>
        ///  To get TotalHeader value from OlapItem
        /// </summary>
        /// <param name="pivotReport">Pivot Schema.</param>
        /// <param name="fieldName">fieldName to find olapitem</param>     
        static string GetPivotTableFieldTotalHeader(PivotReport pivotReport, string fieldName)
        {
            // Columns and rows give their own TotalHeader; a calculation always gets the literal
            // "Total"; anything else, including filter-only fields, gets fieldName.
            if (pivotReport.PivotColumns.Where(p => p.FieldMappingName == fieldName).FirstOrDefault() != null)
            {
                return pivotReport.PivotColumns.Where(p => p.FieldMappingName == fieldName).FirstOrDefault().TotalHeader;
            }
            if (pivotReport.PivotRows.Where(p => p.FieldMappingName == fieldName).FirstOrDefault() != null)
            {
                return pivotReport.PivotRows.Where(p => p.FieldMappingName == fieldName).FirstOrDefault().TotalHeader;
            }
            if (pivotReport.PivotCalculations.Where(p => p.FieldName == fieldName).FirstOrDefault() != null)
            {
                return "Total";
            }
            return fieldName;
        }

        /// <summary>
        /// To get AllowRunTimeGroupByField value from OlapItem
        /// </summary>
        /// <param name="pivotReport">Pivot Schema.</param>
        /// <param name="fieldName">fieldName to find olapitem</param>     
        static bool GetPivotTableAllowGrouping(PivotReport pivotReport, string fieldName)
        {
            // Columns and rows give their own AllowRunTimeGroupByField. A calculation gives its
            // flag, and a field on none of these axes defaults to true.
            if (pivotReport.PivotColumns.Where(p => p.FieldMappingName == fieldName).FirstOrDefault() != null)
            {
                return pivotReport.PivotColumns.Where(p => p.FieldMappingName == fieldName).FirstOrDefault().AllowRunTimeGroupByField;
            }
            else if (pivotReport.PivotRows.Where(p => p.FieldMappingName == fieldName).FirstOrDefault() != null)
            {
                return pivotReport.PivotRows.Where(p => p.FieldMappingName == fieldName).FirstOrDefault().AllowRunTimeGroupByField;
            }
            else
            {
                if (pivotReport.PivotCalculations.Where(p => p.FieldName == fieldName).FirstOrDefault() == null)
                {
                    return true;
                }
                else if (pivotReport.PivotCalculations.Where(p => p.FieldName == fieldName).FirstOrDefault().AllowRunTimeGroupByField)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Convert PivotReport string to PivotReport object 
        /// </summary>
        /// <param name="report">Compressed PivotReport as string</param>
        public static PivotReport GetPivotReport(string report)
        {
            // Reverses the compression applied in GetSerializedPivotReport.
            string data = Utils.Decompress(report);
            // Drops any text before the first '<' so that deserialization starts at the XML root.
            // The text must contain a '<'; otherwise IndexOf yields -1 and Remove throws
            // ArgumentOutOfRangeException.
            data = data.Remove(0, data.IndexOf('<'));
            return Syncfusion.Olap.Common.Common.DeserializeObject<PivotReport>(data);
        }

        public static void AddReportItem(String args, PivotReport pivotReport)
        {
            // The JSON must carry the keys "droppedFieldCaption", "droppedFieldName" and
            // "dropAxis"; a missing key makes the indexer throw KeyNotFoundException.
            Dictionary<string, object> optionValue = serializer.Deserialize<Dictionary<string, object>>(args);
            // The "as" cast gives null when headerTag is not a JSON object; headerTagColl is read
            // only in the schemaValue branch.
            Dictionary<string, object> headerTagColl = (optionValue["headerTag"]) as Dictionary<string, object>;

            // Removes the field from every axis by its caption first, so after the drop it sits on
            // one axis only. The result is the last removed item, or a plain object when nothing
            // matched.
            object data = RemoveReportItem(optionValue["droppedFieldCaption"].ToString(), pivotReport);

            // An unrecognised dropAxis value adds nothing, so the call then only removes the
            // field.
            switch (optionValue["dropAxis"].ToString())
            {
                case "schemaRow":
                    // When the field came from the filters and its filter had an expression, that
                    // filter is put back, so its selection still applies after the field moves to
                    // rows. A filter with no expression is discarded.
                    if (!(data is PivotItem) && data is FilterExpression && (data as FilterExpression).Expression != null)
                    {
                        pivotReport.Filters.Add(data as FilterExpression);
                    }
                    // A fresh item is built from the dropped names, so settings of any removed row
                    // or column item, such as its format, are not carried over.
                    data = new PivotItem()
                    {
                        FieldMappingName = optionValue["droppedFieldName"].ToString(),
                        FieldHeader = optionValue["droppedFieldCaption"].ToString(),
                        TotalHeader = "Total"
                    };

                    pivotReport.PivotRows.Add(data as PivotItem);
                    break;
                case "schemaColumn":
                    // Same rule as the row case: a filter with an expression is kept when its
                    // field moves to the columns.
                    if (!(data is PivotItem) && data is FilterExpression && (data as FilterExpression).Expression != null)
                    {
                        pivotReport.Filters.Add(data as FilterExpression);
                    }

                    // New column item with the same shape as the row item above.
                    data = new PivotItem()
                    {
                        FieldMappingName = optionValue["droppedFieldName"].ToString(),
                        FieldHeader = optionValue["droppedFieldCaption"].ToString(),
                        TotalHeader = "Total"
                    };

                    pivotReport.PivotColumns.Add(data as PivotItem);
                    break;
                case "schemaValue":
                    // A filter with an expression survives a move to the values axis as well.
                    if (!(data is PivotComputationInfo) && data is FilterExpression && (data as FilterExpression).Expression != null)
                    {
                        pivotReport.Filters.Add(data as FilterExpression);
                    }
                    // The calculation uses the field name for both CalculationName and FieldName,
                    // and the caption for Description and FieldHeader.
                    data = new PivotComputationInfo()
                    {
                        CalculationName = optionValue["droppedFieldName"].ToString(),
                        Description = optionValue["droppedFieldCaption"].ToString(),
                        FieldHeader = optionValue["droppedFieldCaption"].ToString(),
                        FieldName = optionValue["droppedFieldName"].ToString(),
                        Format = headerTagColl["format"] == null ? "" : headerTagColl["format"].ToString(),
                        SummaryType = ((Syncfusion.PivotAnalysis.Base.SummaryType)(headerTagColl["summaryType"])),
                    };

                    // The new calculation goes to the end, after any existing calculations.
                    pivotReport.PivotCalculations.Add(data as PivotComputationInfo);
                    break;

                case "schemaFilter":
                    // Fallback filter with a null expression, used only when the removed item was
                    // not a filter with an expression. Re-dropping a filtered field onto the
                    // filter axis therefore keeps its existing expression.
                    FilterExpression expression = new FilterExpression(optionValue["droppedFieldName"].ToString(), optionValue["droppedFieldCaption"].ToString(),null);
                    if (data is FilterExpression && (data as FilterExpression).Expression != null)
                    {
                        pivotReport.Filters.Add(data as FilterExpression);
                    }
                    else
                    {
                        pivotReport.Filters.Add(expression);
                    }
                    break;
            }
        }

        public static object RemoveReportItem(String fieldName, PivotReport pivotReport)
        {
            // Starts as a plain object so that the caller's type checks all fail when no axis held
            // the field; the return value is never null.
            object itemToRemove = new object();
            //Removing rows on report.
            foreach (PivotItem row in pivotReport.PivotRows)
            {
                // Rows are matched by FieldHeader, which is the caption passed in from
                // AddReportItem.
                if (row.FieldHeader == fieldName)
                {
                    itemToRemove = row;
                    // Replaces the rows with a new list that lacks every item with this header, so
                    // duplicates are removed in one step.
                    pivotReport.PivotRows = pivotReport.PivotRows.Where(
                        (rowitem) =>
                            rowitem.FieldHeader != fieldName
                        ).ToList();
                }
            }

            //Removing columns on report.
            foreach (PivotItem column in pivotReport.PivotColumns)
            {
                // Columns are matched the same way; a later match overwrites itemToRemove, so the
                // value returned is from the last axis searched that held the field.
                if (column.FieldHeader == fieldName)
                {
                    itemToRemove = column;
                    pivotReport.PivotColumns = pivotReport.PivotColumns.Where(
                        (columnItem) =>
                            columnItem.FieldHeader != fieldName
                        ).ToList();
                }
            }

            //Removing measures on report.
            foreach (PivotComputationInfo calculation in pivotReport.PivotCalculations)
            {
                // Calculations are compared by FieldHeader, not by FieldName.
                if (calculation.FieldHeader == fieldName)
                {
                    itemToRemove = calculation;
                    pivotReport.PivotCalculations = pivotReport.PivotCalculations.Where(
                        (calcItem) =>
                            calcItem.FieldHeader != fieldName
                        ).ToList();
                }
            }

            //Removing filters on report.
            foreach (FilterExpression filter in pivotReport.Filters)
            {
                // Filters are searched last and matched by DimensionHeader, so a filter match wins
                // over any earlier match for the returned item.
                if (filter.DimensionHeader == fieldName)
                {
                    itemToRemove = filter;
                    pivotReport.Filters = pivotReport.Filters.Where(
                        (filterItem) =>
                            filterItem.DimensionHeader != fieldName
                        ).ToList();
                }
            }
            return itemToRemove;
        }

        #region Export Helpers
        internal static void ApplyExcelSetting(string title, string description, IWorkbook workbook, int columnLength, int titleRange)
        {
            // Inserts two rows at the top for the title, pushing the exported data down by two
            // rows.
            if (!string.IsNullOrEmpty(title))
            {
                workbook.Worksheets[0].InsertRow(1, 2);
                // With more than five columns the title goes in the given column and is centred;
                // otherwise it goes in column 1. Example: columnLength 8 and titleRange 4 give
                // cell (1,4) centred, while columnLength 3 gives cell (1,1).
                titleRange = columnLength > 5 ? titleRange : 1;
                workbook.Worksheets[0].Range[1, titleRange].Text = title;
                workbook.Worksheets[0].Range[1, titleRange].VerticalAlignment = ExcelVAlign.VAlignCenter;
                if (columnLength > 5)
                {
                    workbook.Worksheets[0].Range[1, titleRange].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                }
                // Title style: bold blue 12-point Segoe UI.
                workbook.Worksheets[0].Range[1, titleRange].CellStyle.Font.FontName = "Segoe UI";
                workbook.Worksheets[0].Range[1, titleRange].CellStyle.Font.Bold = true;
                workbook.Worksheets[0].Range[1, titleRange].CellStyle.Font.Color = ExcelKnownColors.Blue;
                workbook.Worksheets[0].Range[1, titleRange].CellStyle.Font.Size = 12;
            }
            if (!string.IsNullOrEmpty(description))
            {
                // The description gets two more rows, at row 1 when there is no title, or at row 3
                // just below the title's two rows.
                if (string.IsNullOrEmpty(title))
                {
                    workbook.Worksheets[0].InsertRow(1, 2);
                }
                else
                {
                    workbook.Worksheets[0].InsertRow(3, 2);
                }
                // Takes the A1-style address of column 1 in the description's row, such as "A3"
                // when a title exists, and reuses it to reach the same cell.
                var secondRow = workbook.Worksheets[0].Range[string.IsNullOrEmpty(title) ? 1 : 3, 1].AddressLocal;
                workbook.Worksheets[0].Range[secondRow.ToString()].Text = description;
                workbook.Worksheets[0].Range[secondRow.ToString()].VerticalAlignment = ExcelVAlign.VAlignCenter;
                workbook.Worksheets[0].Range[secondRow.ToString()].CellStyle.Font.FontName = "Segoe UI";
                workbook.Worksheets[0].Range[secondRow.ToString()].CellStyle.Font.Bold = true;
                // Description style: bold 10-point Segoe UI with no colour change.
                workbook.Worksheets[0].Range[secondRow.ToString()].CellStyle.Font.Size = 10;
            }
        }

        internal static void ApplyWordSetting(string title, string description, WordDocument document)
        {
            // The title is appended to the first paragraph of the first section, centred, in blue
            // 12-point Segoe UI.
            if (!string.IsNullOrEmpty(title))
            {
                var title1 = document.Sections[0].Paragraphs[0].AppendText(title);
                title1.OwnerParagraph.ParagraphFormat.HorizontalAlignment = HorizontalAlignment.Center;
                title1.CharacterFormat.TextColor = Color.Blue;
                title1.CharacterFormat.Font = new Font("Segoe UI", 12f);
            }
            if (!string.IsNullOrEmpty(description))
            {
                // Position of the first paragraph among the body's child entities, used as the
                // base for inserting the description paragraphs.
                int paraStartIndex = document.LastSection.Body.ChildEntities.IndexOf(document.Sections[0].Paragraphs[0]);
                WParagraph paragraph = new WParagraph(document);
                if (!string.IsNullOrEmpty(title))
                {
                    // With a title, two empty paragraphs are inserted two and three places after
                    // the first paragraph. The description then goes two places down, keeping it
                    // apart from the title; for a first paragraph at index 0 the description lands
                    // in paragraph 2.
                    document.LastSection.Body.ChildEntities.Insert(paraStartIndex + 2, paragraph);
                    WParagraph paragraph1 = new WParagraph(document);
                    document.LastSection.Body.ChildEntities.Insert(paraStartIndex + 3, paragraph1);
                    paraStartIndex += 2;
                }
                // Without a title, paraStartIndex is unchanged and the description goes into the
                // first paragraph itself.
                var title2 = document.Sections[0].Paragraphs[paraStartIndex].AppendText(description);
                title2.OwnerParagraph.ParagraphFormat.HorizontalAlignment = HorizontalAlignment.Left;
                // The description is left-aligned and indented 10 points, in black 10-point Segoe
                // UI.
                title2.OwnerParagraph.ParagraphFormat.LeftIndent = 10f;
                title2.CharacterFormat.TextColor = Color.Black;
                title2.CharacterFormat.Font = new Font("Segoe UI", 10f);
            }
        }

        internal static void AddPDFSetting(string title, string description, PdfDocument pdfDoc)
        {
            // The title font is measured first so that the title can be centred on the first page.
            PdfFont headerFont = new PdfTrueTypeFont(new Font("Segoe UI", 14, FontStyle.Bold), true);
            SizeF textSize = headerFont.MeasureString(title);
            // Horizontal start is half the client width minus half the text width. Example: width
            // 500 and text width 200 give x = 150; the title is drawn at y = 5.
            float pageWidth = (pdfDoc.Pages[0].GetClientSize().Width / 2) - (textSize.Width / 2);
            pdfDoc.Pages[0].Graphics.DrawString(title, headerFont,
                PdfBrushes.DarkBlue, new PointF(pageWidth, 5));
            // The same variable is reused for the smaller 7-point bold font of the description.
            headerFont = new PdfTrueTypeFont(new Font("Segoe UI", 7, FontStyle.Bold), true);
            // The description is drawn at the left edge at y = 30, below the 14-point title.
            pdfDoc.Pages[0].Graphics.DrawString(description, headerFont,
                PdfBrushes.Black, new PointF(0, 30));
        }

        #endregion
    }
}
