/*
 * Builds the data a browser-side OLAP dashboard needs from an OlapDataManager and its current
 * OlapReport: a flat list of cube-tree nodes linked by parent ids, lists of the elements on
 * columns, rows and slicer, measure lists and cube names. Tree building walks the cube schema
 * recursively and uses the instance fields treeNodes and nodeCount to collect nodes and keep their
 * ids distinct. Element lists encode dots in hierarchy names as "<>", and CheckReportItem turns
 * them back to find the report item again. OnExpFiltering keeps label and value filters as
 * dictionaries in the report's Tag, while SetExpanderState and CalculateSingleCell answer yes/no
 * questions about the report layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.Olap.Data;
using Syncfusion.Olap.Reports;
using System.Dynamic;
using System.Data;
using System.Web.Script.Serialization;
using Syncfusion.Olap.DataProvider;
using Syncfusion.Olap.Manager;
using Syncfusion.Olap.Common;
using System.Web;
using System.Text.RegularExpressions;

namespace Syncfusion.Dashboard.JavaScript.Olap
{
    using SortOrder = Syncfusion.Olap.Reports.SortOrder;

    /// <summary>
    /// Holds per-instance state for tree building and element lookups; FindElements or
    /// FindMeasureElements must set DataManager before FindUniqueName reads it.
    /// </summary>
    public class CommonOlap
    {
        /// <summary>
        /// Suffix appended to every tree node id; it grows once per top-level node, on entry to
        /// each GenerateChildTreeNodes call and after each child, and nothing here resets it.
        /// </summary>
        private int nodeCount;
        /// <summary>
        /// Flat output of FindCubeTreeInfo, where children point to parents through parentId
        /// instead of nesting; nothing here clears it, so repeated calls on one instance append to
        /// the same list.
        /// </summary>
        private List<object> treeNodes = new List<object>();
        /// <summary>
        /// Replaced by the argument in FindElements and FindMeasureElements; FindUniqueName reads
        /// the provider and connection string from it.
        /// </summary>
        private OlapDataManager DataManager = new OlapDataManager();

        /// <summary>
        /// Returns true when the report has filter elements and the control is anything other than
        /// "grid". For "grid" it returns true only if a row filter meets a pivot table whose first
        /// column has at most two cells, or a column filter meets a pivot table with at most two
        /// columns; without a PivotEngine neither test passes and the result is false.
        /// </summary>
        internal static bool CalculateSingleCell(OlapDataManager dataManager, string ctrlName)
        {
            if (dataManager.CurrentReport.FilterElements.Count > 0)
            {
                if (ctrlName == "grid")
                {
                    foreach (Item filterItem in dataManager.CurrentReport.FilterElements)
                    {
                        // Example: a row filter with TableColumns[0] holding 2 cells returns true
                        // at once; with 3 cells the loop moves on to the next filter item.
                        if (filterItem.Axis == AxisPosition.Rows && dataManager.PivotEngine != null && dataManager.PivotEngine.TableColumns[0].Cells.Count <= 2)
                            return true;
                        if (filterItem.Axis == AxisPosition.Columns && dataManager.PivotEngine != null && dataManager.PivotEngine.TableColumns.Count <= 2)
                            return true;
                    }
                }
                else
                    return true;
            }
            return false;
        }

        //load the cube tree
        /// <summary>
        /// FindCubeTreeInfo method
        /// </summary>
        public List<dynamic> FindCubeTreeInfo(OlapDataManager DataManager)
        {
            // A null manager gives null. When no cube is selected, the first cube the provider
            // lists becomes current, which changes the manager's state for later calls.
            if (DataManager != null)
            {
                if (DataManager.CurrentCubeName == null)
                    DataManager.CurrentCubeName = DataManager.DataProvider.GetCubes[0].Name;
                // A one-cube collection is built so the helpers can fill measures and dimensions
                // under the cube node, whose children are then read back through index 0.
                MetaTreeNodeCollection metaTreeNodeCollectionObj = new MetaTreeNodeCollection(null);
                MetaTreeNode cube = new MetaTreeNode() { NodeType = MetaTreeNodeType.Cube, Name = DataManager.CurrentCubeName, Caption = DataManager.CurrentCubeName };

                metaTreeNodeCollectionObj.Add(cube);

                // Passing current cube schema
                cubeSchema = DataManager.CurrentCubeSchema;

                // Fill measures info
                MetaTreeHelper.FillMetaTreeNode(cube, cubeSchema.Measures, true, false);

                // Fill dimensions info
                MetaTreeHelper.FillMetaTreeNode(cube, false, cubeSchema.Dimensions, cubeSchema.NamedSets);

                // Cube tree info
                foreach (MetaTreeNode parentNode in metaTreeNodeCollectionObj[0].ChildNodes)
                {
                    // Measure groups are not added themselves: each of their children becomes a
                    // top-level entry with no parentId, so the group level is flattened out of the
                    // client tree.
                    if (parentNode.NodeType == MetaTreeNodeType.MeasureGroup)
                    {
                        // Get inner measure groups
                        for (int i = 0; i < parentNode.ChildNodes.Count; i++)
                        {
                            // The id is UniqueName plus "_" plus the current nodeCount, and the
                            // same string is passed as pUniqueName below so the children's
                            // parentId equals it.
                            treeNodes.Add(new
                            {
                                id = parentNode.ChildNodes[i].UniqueName + "_" + nodeCount,
                                text = parentNode.ChildNodes[i].Caption,
                                hasChild = parentNode.ChildNodes[i].HasValidChildren,
                                imageUrl = GetTreeNodeIcons(parentNode.ChildNodes[i]),
                                UniqueName = parentNode.ChildNodes[i].UniqueName,
                                checkType = FindSelectedItemInOlapReport(parentNode.ChildNodes[i].UniqueName, DataManager)
                            });

                            if (parentNode.ChildNodes[i].ChildNodes.Count > 0)
                            {
                                // Recurse only when children exist; GenerateChildTreeNodes bumps
                                // nodeCount before adding any child, so child ids cannot reuse
                                // this suffix.
                                GenerateChildTreeNodes(parentNode.ChildNodes[i].ChildNodes, parentNode.ChildNodes[i].UniqueName + "_" + nodeCount, DataManager);
                            }
                        }
                    }
                    else
                    {
                        treeNodes.Add(new
                        {
                            id = parentNode.UniqueName + "_" + nodeCount,
                            text = parentNode.Caption,
                            hasChild = parentNode.HasValidChildren,
                            imageUrl = GetTreeNodeIcons(parentNode),
                            UniqueName = parentNode.UniqueName,
                            checkType = FindSelectedItemInOlapReport(parentNode.UniqueName, DataManager)
                        });
                        if (parentNode.ChildNodes.Count > 0)
                        {
                            GenerateChildTreeNodes(parentNode.ChildNodes, parentNode.UniqueName + "_" + nodeCount, DataManager);
                        }
                    }
                    // Advancing once per top-level node gives the next top-level entry a new id
                    // suffix.
                    nodeCount++;
                }
                return treeNodes;
            }
            return null;
        }

        /// <summary>
        /// Reports whether a unique name is already used in the report, checking categorical, then
        /// series, then slicer elements, each from last to first. Measures match any of their
        /// element unique names, dimensions match their hierarchy unique name and named sets their
        /// own unique name; both sides are lower-cased so case is ignored. An empty name returns
        /// false without scanning.
        /// </summary>
        private bool FindSelectedItemInOlapReport(string uniquename, OlapDataManager datamanager)
        {
            int k;
            if (uniquename != "")
            {
                // j picks the collection, 0 categorical, 1 series, 2 slicer; k is that
                // collection's last index, so an empty collection skips the inner loop.
                for (int j = 0; j < 3; j++)
                {
                    if (j == 0)
                        k = datamanager.CurrentReport.CategoricalElements.Count - 1;
                    else if (j == 1)
                        k = datamanager.CurrentReport.SeriesElements.Count - 1;
                    else
                        k = datamanager.CurrentReport.SlicerElements.Count - 1;
                    for (int i = k; i >= 0; i--)
                    {
                        Item item;
                        if (j == 0)
                            item = datamanager.CurrentReport.CategoricalElements[i];
                        else if (j == 1)
                            item = datamanager.CurrentReport.SeriesElements[i];
                        else
                            item = datamanager.CurrentReport.SlicerElements[i];
                        // Items holding any other element type never match.
                        if (item.ElementValue is MeasureElements)
                        {
                            for (int n = 0; n < (item.ElementValue as MeasureElements).Elements.Count; n++)
                            {
                                if ((item.ElementValue as MeasureElements).Elements[n].UniqueName.ToLower() == uniquename.ToLower())
                                {
                                    return true;
                                }
                            }
                        }
                        else if (item.ElementValue is DimensionElement)
                        {
                            if ((item.ElementValue as DimensionElement).Hierarchy.UniqueName.ToLower() == uniquename.ToLower())
                            {
                                return true;
                            }
                        }
                        else if (item.ElementValue is NamedSetElement)
                        {
                            if ((item.ElementValue as NamedSetElement).UniqueName.ToLower() == uniquename.ToLower())
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the caption, not the name, of every cube the provider lists, in the provider's
        /// order.
        /// </summary>
        public List<string> FindCubeNames(OlapDataManager datamanager)
        {
            List<string> ListOfCube = new List<string>();
            foreach (CubeInfo cube in datamanager.DataProvider.GetCubes)
            {
                ListOfCube.Add(cube.Caption);
            }
            return ListOfCube;
        }

        /// <summary>
        /// Finds the report item for a dimension name sent from the client, searching series, then
        /// categorical, then slicer elements and stopping at the first match; returns null when
        /// none match. "&lt;&gt;" becomes "." again because FindUniqueName encodes dots in
        /// hierarchy names that way.
        /// </summary>
        internal Item CheckReportItem(string dimensionName, OlapDataManager dataManager)
        {
            dimensionName = dimensionName.Contains("<>") ? dimensionName.Replace("<>", ".") : dimensionName;
            Item item = null;
            
            foreach (Item mItem  in dataManager.CurrentReport.SeriesElements)
            {
                item = this.GetReportItem(dimensionName, mItem, dataManager.DataProvider.ProviderName);
                if (item != null) break;
            }

            if (item == null)
            {
                foreach (Item cItem in dataManager.CurrentReport.CategoricalElements)
                {
                    item = this.GetReportItem(dimensionName, cItem, dataManager.DataProvider.ProviderName);
                    if (item != null) break;
                }
            }

            if (item == null)
            {
                foreach (Item sItem in dataManager.CurrentReport.SlicerElements)
                {
                    item = this.GetReportItem(dimensionName, sItem, dataManager.DataProvider.ProviderName);
                    if (item != null) break;
                }
                    
            }
            
            return item;
        }

        /// <summary>
        /// Returns the element when it is a dimension item that the client string identifies,
        /// otherwise null; non-dimension items never match.
        /// </summary>
        private Item GetReportItem(string value, Item element, Providers providerName)
        {
            bool isFiltered = false;
            if (element.ElementValue is DimensionElement)
            {
                //Changed for Multi-Level filtering issue            
                if (providerName == Providers.AnalysisServices && !isFiltered)
                {
                    // Splits the hierarchy unique name on "]." and restores the closing bracket on
                    // segments that lost it, so "[Date].[Calendar Year]" becomes "[Date]" and
                    // "[Calendar Year]".
                    string[] levelName = (element.ElementValue as DimensionElement).Hierarchy.UniqueName.Split(new string[] { "]."}, StringSplitOptions.None).Select(s => s.LastIndexOf("]") >= 0 ? s.Trim() : s.Trim()+"]").ToArray();
                    // With two or more segments the value must contain the second segment without
                    // brackets. With exactly one, a value marked CHECKED or FILTERED must contain
                    // that segment, and any other value matches when the text after its first ':'
                    // has the same length as the segment without brackets.
                    if (levelName.Length > 1)
                    {
                        // In the example above, levelName[0] becomes "Calendar Year", so any value
                        // containing that text sets isFiltered.
                        levelName[0] = levelName.Length > 1 ? Regex.Replace(levelName[1], @"[\[\]]", "") : Regex.Replace(levelName[0], @"[\[\]]", "");
                        isFiltered = value.Contains(levelName[0]) ? true : false;
                    }
                    else if (levelName.Length == 1)
                        isFiltered = value.Contains("CHECKED") || value.Contains("FILTERED") ? value.Contains(levelName[0]):  value.Contains(":") && (value.Split(':')[1].Length == Regex.Replace(levelName[0], @"[\[\]]", "").Length) ? true : false;
                }
                // Other providers match when the value contains the hierarchy unique name or
                // "DimensionName.HierarchyName"; any provider also matches when isFiltered was set
                // above, or when the text after the first ':' equals "DimensionName.HierarchyName"
                // exactly.
                if (providerName != Providers.AnalysisServices && (value.Contains((element.ElementValue as DimensionElement).Hierarchy.UniqueName) ||
                value.Contains(element.ElementValue.Name + "." + (element.ElementValue as DimensionElement).Hierarchy.Name)) ||
                (isFiltered) || (value.Contains(":") && value.Split(':')[1].Equals(element.ElementValue.Name + "." + (element.ElementValue as DimensionElement).Hierarchy.Name)))
                    return element;
            }
            return null;
        }

        /// <summary>
        /// Adds every node of a collection, and recursively its descendants, to treeNodes with
        /// parentId set to the id its parent received.
        /// </summary>
        private void GenerateChildTreeNodes(MetaTreeNodeCollection metaTreeNodeCollectionObj, string pUniqueName, OlapDataManager datamanager)
        {
            // Bumped on entry so children never reuse the nodeCount their parent's id ends with.
            nodeCount++;
            bool isCheckedNode = true;
            foreach (MetaTreeNode node in metaTreeNodeCollectionObj)
            {
                // Levels with no unique name get one built from the parent's and their own
                // captions, such as "[Geography_City].DF" for a "City" level under "Geography";
                // the node object itself is modified.
                if (string.IsNullOrEmpty(node.UniqueName) && node.NodeType == MetaTreeNodeType.Level)
                {
                    node.UniqueName = "[" + node.ParentNode.Caption + "_" + node.Caption + "].DF";
                }
                isCheckedNode = FindSelectedItemInOlapReport(node.UniqueName, datamanager);
                // Selected nodes carry checkType true; unselected nodes are emitted without a
                // checkType property, so the client sees it as absent rather than false.
                if (isCheckedNode)
                {
                    treeNodes.Add(new
                    {
                        id = node.UniqueName + "_" + nodeCount,
                        parentId = pUniqueName,
                        text = node.Caption,
                        hasChild = node.HasValidChildren,
                        imageUrl = GetTreeNodeIcons(node),
                        UniqueName = node.UniqueName,
                        checkType = isCheckedNode
                    });
                }
                else
                {
                    treeNodes.Add(new
                    {
                        id = node.UniqueName + "_" + nodeCount,
                        parentId = pUniqueName,
                        text = node.Caption,
                        hasChild = node.HasValidChildren,
                        imageUrl = GetTreeNodeIcons(node),
                        UniqueName = node.UniqueName,
                    });
                }
                if (node.ChildNodes.Count > 0)
                {
                    // The child's parentId is built from the same nodeCount used for this node's
                    // id above, so the two strings stay equal.
                    GenerateChildTreeNodes(node.ChildNodes, node.UniqueName + "_" + nodeCount, datamanager);
                }
                // Advances after each sibling so the next sibling and its subtree get new
                // suffixes.
                nodeCount++;
            }
        }

        /// <summary>
        /// FindElements method
        /// </summary>
        public List<dynamic> FindElements(OlapDataManager DataManager, AxisPosition axis)
        {
            // Stored so FindUniqueName can read the provider and connection string. Columns map to
            // categorical elements, rows to series and slicer to slicer; any other axis gives
            // null.
            this.DataManager = DataManager;
            if (axis == AxisPosition.Columns)
                return FindUniqueName(DataManager.CurrentReport.CategoricalElements, axis);
            if (axis == AxisPosition.Rows)
                return FindUniqueName(DataManager.CurrentReport.SeriesElements, axis);
            if (axis == AxisPosition.Slicer)
                return FindUniqueName(DataManager.CurrentReport.SlicerElements, axis);
            return null;
        }
        /// <summary>
        /// Assigned by FindCubeTreeInfo and by the localized branches below before they read it.
        /// </summary>
        CubeSchema cubeSchema;
        /// <summary>
        /// FindUniqueName method
        /// </summary>
        private List<dynamic> FindUniqueName(Items elements, AxisPosition axis)
        {
            // Turns report items into anonymous objects with name and uniquename, plus member for
            // dimensions. Types are matched by exact runtime type name, so an element whose type
            // name differs produces no entry.
            List<dynamic> result = new List<dynamic>();
            foreach (Item item in elements)
            {

                if (item.ElementValue.GetType().Name == "DimensionElement")
                {
                    // Same bracket-restoring split as in GetReportItem; dots inside the second
                    // segment become "<>", which CheckReportItem turns back into dots.
                    string[] name = (item.ElementValue as DimensionElement).Hierarchy.UniqueName.Split(new string[] { "]." },StringSplitOptions.None).Select(s => s.LastIndexOf("]") >= 0 ? s.Trim() : s.Trim()+"]").ToArray();
                    if (name.Length > 1)
                    {
                        name[1] = name[1].Contains(".") ? name[1].Replace(".", "<>") : name[1];
                    }
                    string measurename = string.Empty;
                    // For Analysis Services uniquename is both segments without brackets joined by
                    // '.', so "[Date].[Calendar Year]" gives "Date.Calendar Year"; other providers
                    // join the dimension and hierarchy element names.
                    if (DataManager.DataProvider.ProviderName == Providers.AnalysisServices)
                        measurename = name.Length > 1 ? (name[0].Replace(@"]", "").Replace(@"[", "") + "." + name[1].Replace(@"]", "").Replace(@"[", "")) : name[0].Replace(@"]", "").Replace(@"[", "");
                    else
                        measurename = item.ElementValue.ElementName + "." + (item.ElementValue as DimensionElement).Hierarchy.ElementName;

                    // Spaces are removed and case lowered so "Locale Identifier = 1036" and
                    // "localeidentifier=1036" are treated alike; a localeidentifier key with any
                    // value other than 1033 takes captions from the cube schema instead of element
                    // names.
                    string LocaleIdentifier = DataManager.ConnectionString.ToLower().Replace(" ", string.Empty);
                    if (LocaleIdentifier.Split(new char[] { ';', '=' }).Contains("localeidentifier") &&
                        !LocaleIdentifier.Split(';').Contains("localeidentifier=1033"))
                    {
                        cubeSchema = DataManager.CurrentCubeSchema;
                        // Only slicer items look up the all-member name; items on other axes get
                        // an empty string.
                        string captionName = axis == AxisPosition.Slicer ? cubeSchema.DataProvider.GetAllMemberUniqueName(DataManager.CurrentCubeName, (item.ElementValue as DimensionElement).Hierarchy.UniqueName) : "";
                        // The name is the hierarchy caption, or the part after its first '.' if it
                        // has one. member is the last '.' segment of the all-member name without
                        // its first and last characters, so "[Product].[Category].[All]" gives
                        // "All"; an empty lookup gives "All" on the slicer and "" elsewhere.
                        result.Add(new { name = cubeSchema.Dimensions.FindByName(item.ElementValue.ElementName).Hierarchies.FindByName((item.ElementValue as DimensionElement).HierarchyName).Caption.Contains(".")
                            ? cubeSchema.Dimensions.FindByName(item.ElementValue.ElementName).Hierarchies.FindByName((item.ElementValue as DimensionElement).HierarchyName).Caption.Split('.')[1] :
                            cubeSchema.Dimensions.FindByName(item.ElementValue.ElementName).Hierarchies.FindByName((item.ElementValue as DimensionElement).HierarchyName).Caption, uniquename = measurename, member = captionName == "" ? axis == AxisPosition.Slicer ? "All" : "" : captionName.Split('.')[captionName.Split('.').Length - 1].Substring(1, captionName.Split('.')[captionName.Split('.').Length - 1].Length - 2)
                        });
                    }
                    else
                    {
                        string captionName = axis == AxisPosition.Slicer ? DataManager.CurrentCubeSchema.DataProvider.GetAllMemberUniqueName(DataManager.CurrentCubeName, (item.ElementValue as DimensionElement).Hierarchy.UniqueName) : "";
                        // Without a localized connection the name is the hierarchy element name
                        // with dots encoded as "<>".
                        result.Add(new
                        {
                            name = (item.ElementValue as DimensionElement).Hierarchy.ElementName.Contains(".") ? (item.ElementValue as DimensionElement).Hierarchy.ElementName.Replace(".","<>") : (item.ElementValue as DimensionElement).Hierarchy.ElementName,
                            uniquename = measurename,
                            member = captionName == "" ? axis == AxisPosition.Slicer ? "All" : "" : captionName.Split('.')[captionName.Split('.').Length - 1].Substring(1, captionName.Split('.')[captionName.Split('.').Length - 1].Length - 2) 
                        });
                    }
                }
                else if (item.ElementValue.GetType().Name == "MeasureElements")
                {
                    // All measures on an axis collapse into one "Measures" entry;
                    // FindMeasureElements lists them individually.
                    result.Add(new { name = "Measures", uniquename = "Measures"});
                }
                else if (item.ElementValue.GetType().Name == "NamedSetElement")
                    result.Add(new { name = item.ElementValue.Name, uniquename = item.ElementValue.Name + "::NAMEDSET"});
            }
            return result;
        }

        /// <summary>
        /// Lists every measure inside MeasureElements items of the given collection as name and
        /// uniquename, skipping other item types. With no element name, the name is the second '.'
        /// segment of the unique name without brackets, so "[Measures].[Sales Amount]" gives "Sales
        /// Amount"; under a localeidentifier other than 1033 that name is looked up in the cube
        /// schema for its caption.
        /// </summary>
        public List<dynamic> FindMeasureElements(OlapDataManager DataManager, Items elements)
        {
            this.DataManager = DataManager;
            List<dynamic> result = new List<dynamic>();
            foreach (Item item in elements)
            {
                if (item.ElementValue is MeasureElements)
                {
                    MeasureElements measureElements = item.ElementValue as MeasureElements;
                    for (int i = 0; i < measureElements.Elements.Count; i++)
                    {
                        // Same locale test as in FindUniqueName, with its two conditions in the
                        // other order.
                        string LocaleIdentifier = this.DataManager.ConnectionString.ToLower().Replace(" ", string.Empty);
                        if (!LocaleIdentifier.Split(';').Contains("localeidentifier=1033") &&
                        LocaleIdentifier.Split(new char[] { ';', '=' }).Contains("localeidentifier"))
                        {
                            cubeSchema = this.DataManager.CurrentCubeSchema;
                            string mName = string.IsNullOrEmpty(measureElements.Elements[i].ElementName) ? measureElements.Elements[i].UniqueName.Split('.')[1].Replace("[", "").Replace("]", "") : measureElements.Elements[i].ElementName;
                            result.Add(new
                            {
                                name = cubeSchema.Measures.FindByName(mName).Caption,
                                uniquename = measureElements.Elements[i].UniqueName
                            });
                        }

                        else
                            result.Add(new { name = string.IsNullOrEmpty(measureElements.Elements[i].ElementName) ? measureElements.Elements[i].UniqueName.Split('.')[1].Replace("[", "").Replace("]", "") : measureElements.Elements[i].ElementName, uniquename = measureElements.Elements[i].UniqueName });
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Maps a node to the CSS class string the client tree shows as its icon; node types not
        /// listed get an empty string.
        /// </summary>
        private string GetTreeNodeIcons(MetaTreeNode metaTreeNode)
        {
            // Order matters: a Level under a MeasureGroup must be tested before the general Level
            // case, and measures get a class built from their depth, such as "level2 e-icon".
            if (metaTreeNode.NodeType == MetaTreeNodeType.Dimension)
                return "dimensionCDB e-icon";
            else if (metaTreeNode.NodeType == MetaTreeNodeType.Level && metaTreeNode.ParentNode.NodeType == MetaTreeNodeType.MeasureGroup)
                return "measureGroupCDB e-icon";
            else if (metaTreeNode.NodeType == MetaTreeNodeType.Level)
                return "folderCDB e-icon";
            else if (metaTreeNode.NodeType == MetaTreeNodeType.Hierarchy)
            {
                // A hierarchy with more than one child is shown as a hierarchy, otherwise as an
                // attribute.
                if (metaTreeNode.ChildNodes.Count > 1)
                    return "hierarchyCDB e-icon";
                else
                    return "attributeCDB e-icon";
            }
            else if (metaTreeNode.NodeType == MetaTreeNodeType.Measure)
                return "level" + metaTreeNode.LevelDepth + " e-icon";
            else if (metaTreeNode.NodeType == MetaTreeNodeType.Kpi)
                return "chartCDB e-icon";
            else if (metaTreeNode.NodeType == MetaTreeNodeType.MeasureGroup)
                return "folderCDB e-icon";
            else if (metaTreeNode.NodeType == MetaTreeNodeType.NamedSet)
                return "namedSetCDB e-icon";
            return string.Empty;
        }

        /// <summary>
        /// Adds, replaces or clears a label or value filter for one level and stores all filters in
        /// olapReport.Tag; the report comes back unchanged when clientParams is empty or no column
        /// or row dimension item matches.
        /// </summary>
        public static OlapReport OnExpFiltering(string action, OlapReport olapReport, string clientParams, OlapDataManager DataManager)
        {
            if (!string.IsNullOrEmpty(clientParams))
            {
                // clientParams is "level--operator--value", with a fourth "--measure" part for
                // value filters; parts [0] and [1] are read before any check, so a string with no
                // "--" throws IndexOutOfRangeException.
                string[] clientParameter = clientParams.Split(new string[] { "--" }, StringSplitOptions.None);
                string levelUniqueName = clientParameter[0], filterType = clientParameter[1];
                // Any action other than "labelfiltering" is stored under ValueFilters.
                string filterKey = action == "labelfiltering" ? "LabelFilters" : "ValueFilters";
                string axis = string.Empty;

                Item item = null;
                // Columns and rows are searched, column items first; slicer items are not
                // considered.
                foreach (Item itemValue in olapReport.CategoricalElements.List.Union(olapReport.SeriesElements.List).Where(m => m.ElementValue is DimensionElement))
                {
                    item = GetReportItem(levelUniqueName, itemValue);
                    if (item != null) break;
                }

                if (item == null) return olapReport;
                // Clears any member exclusions on the matched item.
                item.ExcludedElementValue = null;

                Dictionary<string, dynamic> dictParam = new Dictionary<string, dynamic>();
                List<Dictionary<string, dynamic>> customActions = new List<Dictionary<string, dynamic>>();
                Dictionary<string, List<Dictionary<string, dynamic>>> operationDetails = new Dictionary<string, List<Dictionary<string, dynamic>>>();
                // Tag layout: "LabelFilters" and "ValueFilters" each map to a list of filter
                // dictionaries.
                if (olapReport.Tag == null)
                    operationDetails.Add(filterKey, customActions);
                else
                {
                    var serializer = new JavaScriptSerializer { MaxJsonLength = Int32.MaxValue };
                    // Tag may hold the dictionary itself or its JSON text, which is deserialized
                    // with the largest length JavaScriptSerializer allows.
                    operationDetails = olapReport.Tag is Dictionary<string, List<Dictionary<string, dynamic>>> ? olapReport.Tag as Dictionary<string, List<Dictionary<string, dynamic>>> : serializer.Deserialize<Dictionary<string, List<Dictionary<string, dynamic>>>>(olapReport.Tag.ToString());
                    customActions = operationDetails.ContainsKey(filterKey) ? operationDetails[filterKey] : new List<Dictionary<string, dynamic>>();
                    if (!operationDetails.ContainsKey(filterKey)) operationDetails.Add(filterKey, customActions);
                    // Filters of either kind for this level are dropped, so a level keeps at most
                    // one filter and switching kind replaces the old one. These Where calls build
                    // new lists, which is why the insert below goes through
                    // operationDetails[filterKey] and not customActions.
                    if (operationDetails.ContainsKey("LabelFilters")) operationDetails["LabelFilters"] = operationDetails["LabelFilters"].Where(m => m["LevelUniqueName"].ToString() != levelUniqueName).ToList();
                    if (operationDetails.ContainsKey("ValueFilters")) operationDetails["ValueFilters"] = operationDetails["ValueFilters"].Where(m => m["LevelUniqueName"].ToString() != levelUniqueName).ToList();
                }
                // "Clear Filter" adds nothing, leaving the level with no filter after the removal
                // above.
                if (clientParameter[1] != "Clear Filter")		
                {
                    dictParam.Add("Axis", "COLUMNS");
                    dictParam.Add("HierarchyUniqueName", (item.ElementValue as DimensionElement).Hierarchy.UniqueName);
                    dictParam.Add("LevelUniqueName", levelUniqueName);
                    dictParam.Add("Operator", clientParameter[1]);
                    dictParam.Add("Value", clientParameter[2]);

                    if (action == "valuefiltering")
                    {
                        // Top and bottom filters are recognised by case-sensitive Contains on
                        // "top" and "Bottom".
                        if (clientParameter[1].Contains("top") || clientParameter[1].Contains("Bottom"))
                        {
                            string hierarchyUniqueName = (item.ElementValue as DimensionElement).Hierarchy.UniqueName;
                            var levels = DataManager.CurrentCubeSchema.GetHierarchyByUniqueName(hierarchyUniqueName).Levels;

                            int i = 0;
                            // Finds the level's index in its hierarchy; if the level is absent the
                            // loop ends at Count.
                            for (; i < levels.Count; i++)
                            {
                                if (levels[i].UniqueName == levelUniqueName)
                                {
                                    break;
                                }
                            }
                            
                            string parantuname = string.Empty;
                            // The previous level becomes ParentUniqueName unless the level is
                            // first or the previous level's name equals the hierarchy's unique
                            // name; then the hierarchy's default member is stored instead.
                            // Example: for the third level, the second level's unique name is
                            // stored.
                            if (i > 0 && levels[i - 1].UniqueName != hierarchyUniqueName)
                            {
                                parantuname = levels[i-1].UniqueName;
                            }
                            if (parantuname != "")
                            {
                                dictParam.Add("ParentUniqueName", parantuname);
                            }
                            else
                            {
                                dictParam.Add("MemberUniqueName", hierarchyUniqueName + ".defaultMember");
                            }
                            // Top-count filters end their level path with the default member
                            // instead of the level name.
                            dictParam.Add("LevelDetails", GetLevelDetails(olapReport, levelUniqueName, ref axis, true, hierarchyUniqueName + ".defaultMember"));
                        }
                        else
                            dictParam.Add("LevelDetails", GetLevelDetails(olapReport, levelUniqueName, ref axis, false, ""));
                        dictParam.Add("MeasureUniqueName", clientParameter[3]);
                    }
                    // Newest filter goes first in its list.
                    operationDetails[filterKey].Insert(0, dictParam);
                }

                // Written back even for Clear Filter so the removal above takes effect.
                olapReport.Tag = operationDetails;
            }

            return olapReport;
        }

        /// <summary>
        /// Static counterpart of the instance GetReportItem: a dimension item matches when the
        /// value contains its hierarchy unique name or "DimensionName.HierarchyName", for any
        /// provider.
        /// </summary>
        private static Item GetReportItem(string value, Item element)
        {
            if (element.ElementValue is DimensionElement)
            {
                if (value.Contains((element.ElementValue as DimensionElement).Hierarchy.UniqueName) ||
                    value.Contains(element.ElementValue.Name + "." + (element.ElementValue as DimensionElement).Hierarchy.Name))
                    return element;
            }
            return null;
        }

        /// <summary>
        /// Returns false when the report has filter elements, or when any column or row item is an
        /// ascending or descending sort or a top count; otherwise true. Slicer items are not
        /// checked.
        /// </summary>
        public static bool SetExpanderState(OlapReport currentReport)
        {
            if (currentReport.FilterElements.Count > 0) return false;
            foreach (Item item in currentReport.CategoricalElements)
            {
                if ((item.ElementValue is SortElement && ((((SortElement)item.ElementValue).SortOrder == SortOrder.Descending) ||
                    ((SortElement)item.ElementValue).SortOrder == SortOrder.Ascending)) || (item.ElementValue is TopCountElement))
                    return false;
            }
            foreach (Item item in currentReport.SeriesElements)
            {
                if ((item.ElementValue is SortElement && ((((SortElement)item.ElementValue).SortOrder == SortOrder.Descending) ||
                    ((SortElement)item.ElementValue).SortOrder == SortOrder.Ascending)) || (item.ElementValue is TopCountElement))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Builds a "~~"-joined path of the first-level unique names of dimension items on the axis
        /// holding the matched level, up to that level's hierarchy, then appends the level or
        /// member name. Returns "" when no column or row item matches, and sets axis to "COLUMNS"
        /// or "ROWS".
        /// </summary>
        private static string GetLevelDetails(OlapReport currentReport, string levelUniqueName, ref string axis, bool isTopCountFilter, string memberUniqueName)
        {
            var itemDetails = currentReport.CategoricalElements.List.Union(currentReport.SeriesElements.List).Where(m => m.ElementValue is DimensionElement).Where(m => GetReportItem(levelUniqueName, m) != null).ToList();
            Item item = null;
            if (itemDetails.Count > 0) item = itemDetails[0];
            if (item == null) return "";
            axis = currentReport.CategoricalElements.List.Contains(item) ? "COLUMNS" : "ROWS";
            Items elementDetails = axis == "COLUMNS" ? currentReport.CategoricalElements : currentReport.SeriesElements;
            // Example: columns hold "[Date].[Year].[Year]" and "[Product].[Category].[Category]"
            // and the level is "[Product].[Category].[Category]"; the join is cut at the first
            // "[Product].[Category]", leaving "[Date].[Year].[Year]~~", and the level is appended.
            // A level name with fewer than two '.' parts makes the Split indexing throw.
            return string.Join("~~", elementDetails.List.Where(m => m.ElementValue is DimensionElement)
                .Select(m => (m.ElementValue as DimensionElement).Hierarchy.LevelElements[0].UniqueName).ToArray())
                .Split(new string[] { levelUniqueName.Split('.')[0] + "." + levelUniqueName.Split('.')[1] }, StringSplitOptions.None)[0] + (isTopCountFilter ? memberUniqueName : levelUniqueName);
        }
        /// <summary>
        /// Decompresses the string, drops any text before the first '&lt;' so the XML starts the
        /// string, and deserializes a report collection. Text with no '&lt;' makes IndexOf return
        /// -1, and Remove then throws ArgumentOutOfRangeException.
        /// </summary>
        public OlapReportCollection DeserializedReports(string reports)
        {
            string str = Utils.Decompress(reports);
            str = str.Remove(0, str.IndexOf('<'));
            return Common.DeserializeObject<OlapReportCollection>(str);
        }
    }
}
