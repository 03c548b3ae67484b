// Stand-in for the maker's OLAP helpers (Syncfusion.Olap.Common): report serialization through
// XmlSerializer and the cube tree of a schema.
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Syncfusion.Olap.Data;

namespace Syncfusion.Olap.Common
{
    public enum Providers { AnalysisServices, Mondrian, ActivePivot }
    public enum MetaTreeNodeType { Cube, Dimension, Hierarchy, Level, Measure, MeasureGroup, Kpi, NamedSet }

    public static class Common
    {
        public static string SerializeObject<T>(T value)
        {
            using (var writer = new StringWriter())
            {
                new XmlSerializer(typeof(T)).Serialize(writer, value);
                return writer.ToString();
            }
        }

        public static string SerializeObject(object value)
        {
            using (var writer = new StringWriter())
            {
                new XmlSerializer(value.GetType()).Serialize(writer, value);
                return writer.ToString();
            }
        }

        public static T DeserializeObject<T>(string text)
        {
            using (var reader = new StringReader(text))
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }
    }

    public static class StringExtensions
    {
        /// <summary>True when the text is one of the values.</summary>
        public static bool In(this string text, params string[] values)
        {
            return System.Array.IndexOf(values, text) >= 0;
        }
    }

    public class MetaTreeNode
    {
        public string Name { get; set; }
        public string Caption { get; set; }
        public string UniqueName { get; set; }
        public MetaTreeNodeType NodeType { get; set; }
        public MetaTreeNode ParentNode { get; set; }
        public int LevelDepth { get; set; }
        public bool HasValidChildren { get { return ChildNodes.Count > 0; } }
        public MetaTreeNodeCollection ChildNodes { get; private set; }

        public MetaTreeNode()
        {
            ChildNodes = new MetaTreeNodeCollection(this);
        }
    }

    public class MetaTreeNodeCollection : List<MetaTreeNode>
    {
        private readonly MetaTreeNode owner;

        public MetaTreeNodeCollection(MetaTreeNode owner)
        {
            this.owner = owner;
        }

        public new void Add(MetaTreeNode node)
        {
            node.ParentNode = owner;
            base.Add(node);
        }
    }

    /// <summary>Fills a cube node with the measures, dimensions and named sets of its schema.</summary>
    public static class MetaTreeHelper
    {
        public static void FillMetaTreeNode(MetaTreeNode cube, SchemaCollection<MeasureInfo> measures, bool showMeasureGroups, bool showKpis)
        {
            var group = new MetaTreeNode { NodeType = MetaTreeNodeType.MeasureGroup, Name = "Measures", Caption = "Measures", UniqueName = "[Measures]" };
            foreach (MeasureInfo measure in measures)
                group.ChildNodes.Add(new MetaTreeNode { NodeType = MetaTreeNodeType.Measure, Name = measure.Name, Caption = measure.Caption, UniqueName = measure.UniqueName });
            cube.ChildNodes.Add(group);
        }

        public static void FillMetaTreeNode(MetaTreeNode cube, bool showKpis, SchemaCollection<DimensionInfo> dimensions, SchemaCollection<NamedSetInfo> namedSets)
        {
            foreach (DimensionInfo dimension in dimensions)
            {
                var node = new MetaTreeNode { NodeType = MetaTreeNodeType.Dimension, Name = dimension.Name, Caption = dimension.Caption, UniqueName = dimension.UniqueName };
                foreach (HierarchyInfo hierarchy in dimension.Hierarchies)
                {
                    var hierarchyNode = new MetaTreeNode { NodeType = MetaTreeNodeType.Hierarchy, Name = hierarchy.Name, Caption = hierarchy.Caption, UniqueName = hierarchy.UniqueName, LevelDepth = 1 };
                    foreach (LevelInfo level in hierarchy.Levels)
                        hierarchyNode.ChildNodes.Add(new MetaTreeNode { NodeType = MetaTreeNodeType.Level, Name = level.Name, Caption = level.Caption, UniqueName = level.UniqueName, LevelDepth = 2 });
                    node.ChildNodes.Add(hierarchyNode);
                }
                cube.ChildNodes.Add(node);
            }
            foreach (NamedSetInfo set in namedSets)
                cube.ChildNodes.Add(new MetaTreeNode { NodeType = MetaTreeNodeType.NamedSet, Name = set.Name, Caption = set.Caption, UniqueName = set.UniqueName });
        }
    }
}
