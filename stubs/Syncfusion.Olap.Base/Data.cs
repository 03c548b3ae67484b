// Stand-in for the maker's OLAP data model (Syncfusion.Olap.Data, .Engine, .DataProvider):
// members, cells, cube schemas and the pivot table of an OLAP query, as plain data.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Syncfusion.Olap.Data
{
    [Serializable]
    public class Member
    {
        public string Name { get; set; }
        public string Caption { get; set; }
        public string UniqueName { get; set; }
        public string LevelUniqueName { get; set; }
        public string ParentCaption { get; set; }
        public string ParentHierarchy { get; set; }
        public string ParentUniqueName { get; set; }
    }

    public class Cell
    {
        public object Value { get; set; }
    }

    public class CellSet
    {
        public List<Cell> Cells { get; set; } = new List<Cell>();
    }

    [Serializable]
    public class PositionInfo
    {
        public List<Member> Members { get; set; } = new List<Member>();
    }

    public class CubeInfo
    {
        public string Name { get; set; }
        public string Caption { get; set; }
    }

    /// <summary>A named schema object of a cube, found by name in its collection.</summary>
    public class SchemaElement
    {
        public string Name { get; set; }
        public string Caption { get; set; }
        public string UniqueName { get; set; }
    }

    public class SchemaCollection<T> : List<T> where T : SchemaElement
    {
        public T FindByName(string name)
        {
            return this.FirstOrDefault(e => e.Name == name);
        }
    }

    public class LevelInfo : SchemaElement
    {
    }

    public class HierarchyInfo : SchemaElement
    {
        public SchemaCollection<LevelInfo> Levels { get; set; } = new SchemaCollection<LevelInfo>();
    }

    public class DimensionInfo : SchemaElement
    {
        public SchemaCollection<HierarchyInfo> Hierarchies { get; set; } = new SchemaCollection<HierarchyInfo>();
    }

    public class MeasureInfo : SchemaElement
    {
    }

    public class NamedSetInfo : SchemaElement
    {
    }

    public class CubeSchema
    {
        public DataProvider.IOlapDataProvider DataProvider { get; set; }
        public SchemaCollection<DimensionInfo> Dimensions { get; set; } = new SchemaCollection<DimensionInfo>();
        public SchemaCollection<MeasureInfo> Measures { get; set; } = new SchemaCollection<MeasureInfo>();
        public SchemaCollection<NamedSetInfo> NamedSets { get; set; } = new SchemaCollection<NamedSetInfo>();

        public HierarchyInfo GetHierarchyByUniqueName(string uniqueName)
        {
            return Dimensions.SelectMany(d => d.Hierarchies).FirstOrDefault(h => h.UniqueName == uniqueName) ?? new HierarchyInfo { UniqueName = uniqueName };
        }
    }
}

namespace Syncfusion.Olap.DataProvider
{
    using Syncfusion.Olap.Common;
    using Syncfusion.Olap.Data;

    public interface IOlapDataProvider
    {
        List<CubeInfo> GetCubes { get; }
        Providers ProviderName { get; }
        string GetAllMemberUniqueName(string cubeName, string hierarchyUniqueName);
    }
}

namespace Syncfusion.Olap.Engine
{
    using Syncfusion.Olap.Data;

    public class KpiInfoCollection : List<object>
    {
    }

    public enum GridLayout { Page, SingleCell, Horizontal, Vertical }
    public enum ExpandableState { None, Expanded, Collapsed }
    public enum PivotCellDescriptorType { RowHeader, ColumnHeader, VerticalHeader, HorizontalHeader, Measure, MeasureHeader, TableMeasureHeader, SummaryHeader, ValueCell, PivotTable, CalculationTop, CalculationTopHeading }

    public class CellRange
    {
        public int Top { get; set; }
        public int Left { get; set; }
        public int Bottom { get; set; }
        public int Right { get; set; }
        public int Height { get { return Bottom - Top + 1; } }
    }

    public class PivotCellDescriptor
    {
        public string CellCaption { get; set; }
        public string UniqueName { get; set; }
        public string FormatString { get; set; }
        public string CellValue { get; set; }
        public CellData CellData { get; set; } = new CellData();
        public PivotCellDescriptorType CellType { get; set; }
        public ExpandableState ExpandableState { get; set; }
        public CellRange Range { get; set; } = new CellRange();
        public object SpanCell { get; set; }
        public object Tag { get; set; }
        public object CellObject { get; set; }
        public int CellIndex { get; set; }
        public string ClassName { get; set; }
        public double DoubleValue { get; set; }
        public bool HasChildren { get; set; }
        public int Level { get; set; }
        public int PivotRowIndex { get; set; }
        public string Value { get; set; }
    }

    /// <summary>The rows, measure and row members a value cell stands for.</summary>
    public class CellData
    {
        public List<string> Rows { get; set; } = new List<string>();
        public List<CellHeaderInfo> RowInfo { get; set; } = new List<CellHeaderInfo>();
        public string Measure { get; set; }
    }

    public class CellHeaderInfo
    {
        public string UniqueName { get; set; }
        public Member Member { get; set; } = new Member();
    }

    /// <summary>A block of table cells.</summary>
    public class GridRangeInfo
    {
        public int Top { get; private set; }
        public int Left { get; private set; }
        public int Bottom { get; private set; }
        public int Right { get; private set; }

        public static GridRangeInfo Cells(int top, int left, int bottom, int right)
        {
            return new GridRangeInfo { Top = top, Left = left, Bottom = bottom, Right = right };
        }
    }

    public class PivotColumnDescriptor
    {
        public List<PivotCellDescriptor> Cells { get; set; } = new List<PivotCellDescriptor>();
    }

    /// <summary>The pivot table of an OLAP query.</summary>
    public class PivotEngine
    {
        public List<PivotColumnDescriptor> TableColumns { get; set; } = new List<PivotColumnDescriptor>();
        public CellRange HeaderSection { get; set; } = new CellRange();
        public CellRange RowHeaderSection { get; set; } = new CellRange();
        public int RowsCount { get; set; }
        public Dictionary<int, object> LevelsHash { get; set; } = new Dictionary<int, object>();

        public KpiInfoCollection GetValidKpis()
        {
            return new KpiInfoCollection();
        }
    }
}
