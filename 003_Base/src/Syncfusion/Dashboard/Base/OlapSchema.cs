using System.Collections.Generic;
using System.Linq;
using Microsoft.AnalysisServices.AdomdClient;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Serialization;

namespace Syncfusion.Dashboard.Base
{
    /// <summary>
    /// Finds columns among the tables of a data source, and builds and walks the schema tree of a
    /// cube (its measures, and its dimensions with their hierarchies and levels).
    /// </summary>
    public static class OlapSchema
    {
        /// <summary>Returns the column with the unique name (or, failing that, the caption) among the tables' columns, or null.</summary>
        public static SchemaInfo GetSchemaInfo(string caption, string uniqueColumnName, IEnumerable<SchemaInfo> tables)
        {
            if (tables == null)
            {
                return null;
            }

            var columns = tables.SelectMany(t => t.SchemaInfoCollection ?? new List<SchemaInfo>()).ToList();
            return columns.FirstOrDefault(c => c.UniqueColumnName == uniqueColumnName) ?? columns.FirstOrDefault(c => c.Caption == caption);
        }

        /// <summary>Returns the column named so (by unique name, or failing that by caption) among the tables' columns, or null.</summary>
        public static SchemaInfo GetSchemaInfo(string columnName, IEnumerable<SchemaInfo> tables)
        {
            return GetSchemaInfo(columnName, columnName, tables);
        }

        /// <summary>Returns the column of the tables that a column stored in a package stands for (by its key, then its unique name and caption), or null.</summary>
        public static SchemaInfo GetSchemaInfo(FieldInfo field, IEnumerable<SchemaInfo> tables)
        {
            if (field == null || tables == null)
            {
                return null;
            }

            return tables.SelectMany(t => t.SchemaInfoCollection ?? new List<SchemaInfo>()).FirstOrDefault(c => !string.IsNullOrEmpty(field.Key) && c.Key == field.Key)
                ?? GetSchemaInfo(field.Caption, field.UniqueColumnName, tables);
        }

        /// <summary>
        /// Returns the schema tree of a cube: a Measures folder with the cube's measures, then each
        /// dimension with its hierarchies and their levels. The nodes carry the server's unique names.
        /// </summary>
        public static List<SchemaInfo> FillSchemaNode(CubeDef cube, string dataSourceName)
        {
            var nodes = new List<SchemaInfo>();
            if (cube == null)
            {
                return nodes;
            }

            var measures = Node("Measures", "Measures", "[Measures]", NodeType.Measures, FieldType.Measure, null, dataSourceName);
            foreach (Measure measure in cube.Measures)
            {
                measures.SchemaInfoCollection.Add(Node(measure.Name, measure.Caption, measure.UniqueName, NodeType.Measure, FieldType.Measure, measures, dataSourceName));
            }

            nodes.Add(measures);
            foreach (Dimension dimension in cube.Dimensions)
            {
                var dimensionNode = Node(dimension.Name, dimension.Caption, dimension.UniqueName, NodeType.Dimension, FieldType.Dimension, null, dataSourceName);
                foreach (Hierarchy hierarchy in dimension.Hierarchies)
                {
                    var hierarchyNode = Node(hierarchy.Name, hierarchy.Caption, hierarchy.UniqueName, NodeType.Hierarchy, FieldType.Dimension, dimensionNode, dataSourceName);
                    foreach (Level level in hierarchy.Levels)
                    {
                        hierarchyNode.SchemaInfoCollection.Add(Node(level.Name, level.Caption, level.UniqueName, NodeType.Level, FieldType.Level, hierarchyNode, dataSourceName));
                    }

                    dimensionNode.SchemaInfoCollection.Add(hierarchyNode);
                }

                nodes.Add(dimensionNode);
            }

            return nodes;
        }

        /// <summary>Returns the node of the tree (the nodes and their children) that holds the schema among its children, or null for a top node.</summary>
        public static SchemaInfo GetParent(SchemaInfo schema, List<SchemaInfo> nodes)
        {
            if (schema == null || nodes == null)
            {
                return null;
            }

            foreach (var node in nodes)
            {
                var children = node.SchemaInfoCollection ?? new List<SchemaInfo>();
                if (children.Any(c => c == schema || (c.UniqueColumnName != null && c.UniqueColumnName == schema.UniqueColumnName)))
                {
                    return node;
                }

                var parent = GetParent(schema, children);
                if (parent != null)
                {
                    return parent;
                }
            }

            return null;
        }

        private static SchemaInfo Node(string name, string caption, string uniqueName, NodeType nodeType, FieldType fieldType, SchemaInfo parent, string dataSourceName)
        {
            return new SchemaInfo
            {
                ColumnName = name,
                Caption = caption,
                UniqueColumnName = uniqueName,
                Key = uniqueName,
                ParentKey = parent?.Key,
                Parent = parent,
                DataSourceName = dataSourceName,
                TreeNodeType = nodeType,
                ColumnType = fieldType,
                SchemaInfoCollection = new List<SchemaInfo>()
            };
        }
    }
}
