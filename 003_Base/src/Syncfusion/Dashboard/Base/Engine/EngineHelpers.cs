using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;

namespace Syncfusion.Dashboard.Base.Engine
{
    /// <summary>
    /// A filter of a pivot report: the field it filters and the expression of kept members.
    /// </summary>
    public class FilterExpression
    {
        public string Name { get; set; }

        public string DimensionName { get; set; }

        public string DimensionHeader { get; set; }

        public string Expression { get; set; }
    }

    /// <summary>One member of a pivot field's filter list.</summary>
    public class FilterItemElement
    {
        public string Key { get; set; }

        public bool IsSelected { get; set; }
    }

    /// <summary>
    /// The members of a pivot field's filter list.
    /// </summary>
    public class FilterItemsCollection : List<FilterItemElement>
    {
        public string Name { get; private set; }

        /// <summary>Gets or sets the property of the rows the members are read from.</summary>
        public PropertyDescriptor FilterProperty { get; set; }

        public void SetName(string name)
        {
            this.Name = name;
        }

        /// <summary>Adds the member unless one with its key is there.</summary>
        public void AddIfUnique(FilterItemElement element, bool isSelected)
        {
            if (!this.Any(i => i.Key == element.Key))
            {
                element.IsSelected = isSelected;
                this.Add(element);
            }
        }
    }

    /// <summary>
    /// Summarises the rows of a table in memory: the rows are grouped by the dimension columns of
    /// <see cref="SchemaInfoCollection"/> and each measure column is summarised by its summary type.
    /// </summary>
    public class SummaryEngine
    {
        public SummaryEngine()
        {
            this.SchemaInfoCollection = new List<SchemaInfo>();
        }

        public List<SchemaInfo> SchemaInfoCollection { get; private set; }

        public ConnectionProviderType ConnectionType { get; set; }

        public DataTable GetSummarizedData(DataTable table, ConnectionProviderType connectionType, bool isQueryMode)
        {
            var columns = this.SchemaInfoCollection.Where(i => table.Columns.Contains(i.UniqueColumnName)).ToList();
            var measures = columns.Where(i => i.ColumnType == FieldType.Measure || i.CustomColumnType == FieldType.Measure).ToList();
            var dimensions = columns.Except(measures).ToList();
            var result = new DataTable { Locale = CultureInfo.InvariantCulture };
            foreach (var dimension in dimensions)
            {
                result.Columns.Add(dimension.UniqueColumnName, table.Columns[dimension.UniqueColumnName].DataType);
            }

            foreach (var measure in measures)
            {
                result.Columns.Add(measure.UniqueColumnName, typeof(double));
            }

            var groups = table.Rows.Cast<DataRow>().GroupBy(r => string.Join("\u0001", dimensions.Select(d => Convert.ToString(r[d.UniqueColumnName], CultureInfo.InvariantCulture))));
            foreach (var group in groups)
            {
                var row = result.NewRow();
                var first = group.First();
                foreach (var dimension in dimensions)
                {
                    row[dimension.UniqueColumnName] = first[dimension.UniqueColumnName];
                }

                foreach (var measure in measures)
                {
                    var values = group.Select(r => r[measure.UniqueColumnName]).Where(v => v != DBNull.Value && v != null).ToList();
                    var value = Summarise(measure.SummaryType, values);
                    row[measure.UniqueColumnName] = value.HasValue ? (object)value.Value : DBNull.Value;
                }

                result.Rows.Add(row);
            }

            return result;
        }

        internal static double? Summarise(SummaryType summaryType, List<object> values)
        {
            if (summaryType == SummaryType.Count)
            {
                return values.Count;
            }

            if (summaryType == SummaryType.DistinctCount)
            {
                return values.Select(v => Convert.ToString(v, CultureInfo.InvariantCulture)).Distinct().Count();
            }

            var numbers = values.Select(v => Convert.ToDouble(v, CultureInfo.InvariantCulture)).ToList();
            if (numbers.Count == 0)
            {
                return null;
            }

            switch (summaryType)
            {
                case SummaryType.Average:
                case SummaryType.Weighted:
                    return numbers.Average();
                case SummaryType.Min:
                    return numbers.Min();
                case SummaryType.Max:
                    return numbers.Max();
                case SummaryType.Variance:
                case SummaryType.StandardDeviation:
                    if (numbers.Count < 2)
                    {
                        return null;
                    }

                    var mean = numbers.Average();
                    var variance = numbers.Sum(n => (n - mean) * (n - mean)) / (numbers.Count - 1);
                    return summaryType == SummaryType.Variance ? variance : Math.Sqrt(variance);
                default:
                    return numbers.Sum();
            }
        }
    }

    /// <summary>
    /// A value held by reference.
    /// </summary>
    public class BoxedValue<T>
    {
        public BoxedValue(T value)
        {
            this.Value = value;
        }

        public T Value { get; set; }
    }

    /// <summary>
    /// The summary a pivot calculation is computed with.
    /// </summary>
    public abstract class SummaryBase
    {
    }

    /// <summary>
    /// Names of date parts.
    /// </summary>
    public static class DateTimeUtility
    {
        /// <summary>Returns the name of the week day numbered from 0 (Sunday).</summary>
        public static string GetDayName(int day)
        {
            return CultureInfo.CurrentCulture.DateTimeFormat.GetDayName((DayOfWeek)(((day % 7) + 7) % 7));
        }

        /// <summary>Returns the name of the quarter, such as "Q2".</summary>
        public static string ServerModeQuarterName(int quarter)
        {
            return "Q" + quarter.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>Returns the name of a month (1 to 12) in the current culture.</summary>
        public static string GetMonthName(int month)
        {
            return System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(month);
        }

        /// <summary>Returns the number (1 to 12) of a month from its abbreviated name in the current culture; 0 when no month has that name.</summary>
        public static int GetMonthNumber(string abbreviatedName)
        {
            var names = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.AbbreviatedMonthNames;
            return Array.FindIndex(names, n => string.Equals(n, abbreviatedName, StringComparison.CurrentCultureIgnoreCase)) + 1;
        }
    }

    /// <summary>
    /// Writes objects to XML text and reads them back.
    /// </summary>
    public static class CommonSerialization
    {
        public static string SerializeObject<T>(T value)
        {
            using (var writer = new StringWriter(CultureInfo.InvariantCulture))
            {
                new XmlSerializer(typeof(T)).Serialize(writer, value);
                return writer.ToString();
            }
        }

        public static T DeserializeObject<T>(string xml)
        {
            using (var reader = new StringReader(xml))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }
    }
}
