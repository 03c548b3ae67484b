// Stand-in for the maker's OLAP report model (Syncfusion.Olap.Reports): the report and its axis
// items, as plain data written from the calls of part 018.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Syncfusion.Olap.Reports
{
    public enum AxisPosition { Categorical, Series, Slicer, Rows, Columns }
    public enum DrillType { Position, DrillDown, DrillUp }
    public enum FilterAction { Filter }
    public enum SortOrder { None, Ascending, Descending }

    /// <summary>An element placed on an axis: a dimension, measures, a named set, a sort, a top count.</summary>
    [Serializable]
    [XmlInclude(typeof(DimensionElement)), XmlInclude(typeof(MeasureElements)), XmlInclude(typeof(MeasureElement)),
     XmlInclude(typeof(NamedSetElement)), XmlInclude(typeof(SortElement)), XmlInclude(typeof(TopCountElement))]
    public class ReportElement
    {
        public string Name { get; set; }
        [XmlIgnore]
        public string ElementName { get { return Name; } set { Name = value; } }
        public string UniqueName { get; set; }
    }

    [Serializable]
    public class LevelElement : ReportElement
    {
    }

    [Serializable]
    public class HierarchyElement : ReportElement
    {
        public List<LevelElement> LevelElements { get; set; } = new List<LevelElement>();
    }

    [Serializable]
    public class DimensionElement : ReportElement
    {
        public HierarchyElement Hierarchy { get; set; } = new HierarchyElement();
        [XmlIgnore]
        public string HierarchyName { get { return Hierarchy.Name; } set { Hierarchy.Name = value; } }
    }

    [Serializable]
    public class MeasureElement : ReportElement
    {
    }

    [Serializable]
    public class MeasureElements : ReportElement
    {
        public List<MeasureElement> Elements { get; set; } = new List<MeasureElement>();
    }

    [Serializable]
    public class NamedSetElement : ReportElement
    {
    }

    [Serializable]
    public class SortElement : ReportElement
    {
        public SortOrder SortOrder { get; set; }
    }

    [Serializable]
    public class TopCountElement : ReportElement
    {
    }

    /// <summary>An element on an axis, with the members it excludes.</summary>
    [Serializable]
    public class Item
    {
        public ReportElement ElementValue { get; set; }
        public ReportElement ExcludedElementValue { get; set; }
        public AxisPosition Axis { get; set; }
    }

    [Serializable]
    public class Items : List<Item>
    {
        [XmlIgnore]
        public List<Item> List { get { return this; } }
    }

    /// <summary>An OLAP report: what stands on the categorical, series, slicer and filter axes.</summary>
    [Serializable]
    public class OlapReport
    {
        public string Name { get; set; }
        public object Tag { get; set; }
        public bool EnablePaging { get; set; }
        public PagerOptions PagerOptions { get; set; } = new PagerOptions();
        public bool ShowExpanders { get; set; } = true;
        public DrillType DrillType { get; set; }
        public Items CategoricalElements { get; set; } = new Items();
        public Items SeriesElements { get; set; } = new Items();
        public Items SlicerElements { get; set; } = new Items();
        public Items FilterElements { get; set; } = new Items();
    }

    /// <summary>The page of rows and columns a paged report shows.</summary>
    [Serializable]
    public class PagerOptions
    {
        public int RowPageSize { get; set; }
        public int ColumnPageSize { get; set; }
        public int CurrentRowPage { get; set; } = 1;
        public int CurrentColumnPage { get; set; } = 1;
    }

    [Serializable]
    public class OlapReportCollection : List<OlapReport>
    {
    }
}
