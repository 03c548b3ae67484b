/*
 * Filters a tree of SchemaInfo nodes down to the entries whose captions or column names begin
 * with, contain or end with a search text, comparing lower-cased invariant-culture strings.
 * CustomSearchValue is the only non-private method: it clones every top-level item into the shared
 * _newschema list, picks one private filter by the node type of the first item and by the search
 * mode, and lets that filter prune _newschema while it walks the unchanged sourceSchema for
 * indices. A last pass then drops top-level entries left with an empty child list whose caption
 * fails the test, and the pruned list is returned.
 */
namespace DashboardApplication.CustomControls.DataSets
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using Localization;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Serialization;

    public class CustomSearchBox
    {
        /// <summary>
        /// Working result shared by CustomSearchValue and the private filters; each call assigns a
        /// fresh list, so a list returned by an earlier search is not altered by later ones.
        /// </summary>
        List<SchemaInfo> _newschema;

        #region CustomSearchValue - Begins

        /// <summary>
        /// Returns a filtered copy of sourceSchema: text is the search string, searchWise picks
        /// begins, contains or ends matching by equality with the ResourceWrapper strings, and
        /// searchBase picks table-level or deeper filtering. sourceSchema must hold at least one
        /// item because its first element decides the branch; an empty list makes the indexer throw
        /// ArgumentOutOfRangeException. An unrecognised searchWise leaves a Schema or file-type
        /// tree unfiltered, while a Measure list is then matched with EndsWith.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        internal List<SchemaInfo> CustomSearchValue(string text, List<SchemaInfo> sourceSchema, string searchBase, string searchWise)
        {
            var custom = searchWise;
            // The filters below write only through _newschema and read indices and captions from
            // sourceSchema, so each top-level copy starts at the same index as its source.
            _newschema = new List<SchemaInfo>();
            sourceSchema.ForEach(item =>
            {
                _newschema.Add(item.Clone() as SchemaInfo);
            });

            // Only the first item's TreeNodeType is checked, so a mixed list is handled entirely
            // by the branch that item selects: Measure goes to the flat caption filter, Schema to
            // the three-level walk, and every other type to FileTypeTableSearch.
            if (sourceSchema[0].TreeNodeType != NodeType.Schema && sourceSchema[0].TreeNodeType != NodeType.Measure)
            {
                FileTypeTableSearch(text, sourceSchema, searchBase, searchWise);
            }
            else if (sourceSchema[0].TreeNodeType == NodeType.Measure)
            {
                ColumnNameSearch(text, sourceSchema, searchWise);
            }
            else
            {
                // The mode checks are exact ordinal string comparisons against the localized
                // resource texts, so searchWise must be one of those same strings to select a
                // filter.
                if (custom == ResourceWrapper.CustomSearchBoxContains)
                {
                    AllSourceSchemaSearchContainWise(text, sourceSchema, searchBase);
                }

                else if (custom == ResourceWrapper.CustomSearchBoxBegins)
                {
                    AllSourceSchemaSearchBeginsWise(text, sourceSchema, searchBase);
                }

                else if (custom == ResourceWrapper.CustomSearchBoxEnds)
                {
                    AllSourceSchemaSearchEndsWise(text, sourceSchema, searchBase);
                }
            }

            // addtion counts removals so far; each RemoveAt shifts later items left by one, so i -
            // addtion is the current position of the item that started at i. Example: with three
            // items where the first fails, i = 0 removes index 0 and addtion becomes 1, then i = 1
            // reads index 0, which is the original second item.
            var addtion = 0;
            // count is captured once, after the filter has run and before any removal here, so the
            // loop visits exactly the items the filter left.
            for (int count = _newschema.Count, i = 0; i < count; i++)
            {

                // Only entries whose child list exists but is empty are re-tested; an entry with a
                // null SchemaInfoCollection or with remaining children is kept whatever its
                // caption.
                if (_newschema[i - addtion].SchemaInfoCollection != null && _newschema[i - addtion].SchemaInfoCollection.Count == 0)
                {
                    if (custom == ResourceWrapper.CustomSearchBoxBegins)
                    {
                        // Both sides are lower-cased with the invariant culture and compared
                        // ordinally, which makes the test case-insensitive and independent of the
                        // current culture.
                        if (!_newschema[i - addtion].Caption.ToLower(CultureInfo.InvariantCulture).StartsWith(text.ToLower(CultureInfo.InvariantCulture), System.StringComparison.Ordinal))
                        {
                            _newschema.RemoveAt(i - addtion);
                            addtion++;
                        }
                    }
                    else if (custom == ResourceWrapper.CustomSearchBoxContains)
                    {
                        // string.Contains compares ordinally, so after lower-casing this behaves
                        // like the StartsWith and EndsWith tests beside it.
                        if (!_newschema[i - addtion].Caption.ToLower(CultureInfo.InvariantCulture).Contains(text.ToLower(CultureInfo.InvariantCulture)))
                        {
                            _newschema.RemoveAt(i - addtion);
                            addtion++;
                        }
                    }
                    else if (custom == ResourceWrapper.CustomSearchBoxEnds)
                    {
                        if (!_newschema[i - addtion].Caption.ToLower(CultureInfo.InvariantCulture).EndsWith(text.ToLower(CultureInfo.InvariantCulture), System.StringComparison.Ordinal))
                        {
                            _newschema.RemoveAt(i - addtion);
                            addtion++;
                        }
                    }
                }
            }

            // In the Measure branch this is the list built by ColumnNameSearch, which holds
            // sourceSchema's own items rather than clones.
            return _newschema;
        }

        /// <summary>
        /// Begins-with filter for Schema trees. Outside table mode it works three levels down: a
        /// third-level node keeps only its matching children, keeps itself with no children if its
        /// own caption matches, or is removed; a second-level node left childless is then removed
        /// unless its ColumnName matches. In table mode it works one level higher, filtering
        /// second-level children and testing the second-level ColumnName. Each removal in
        /// _newschema is tracked by a counter so later indices still line up with sourceSchema.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        private void AllSourceSchemaSearchBeginsWise(string text, List<SchemaInfo> sourceSchema, string searchBase)
        {
            // sourceSchema is never shortened here, so its counts and indices stay fixed while
            // _newschema shrinks; top-level items are never removed in this method, so
            // _newschema[i] needs no offset.
            for (var i = 0; i < sourceSchema.Count; i++)
            {
                // deleteDimension counts second-level removals in the non-table path and
                // deleteFirstLevel those in the table path; searchBase does not change during a
                // call, so only one of them is used.
                var deleteDimension = 0;
                var deleteFirstLevel = 0;
                for (var j = 0; j < sourceSchema[i].SchemaInfoCollection.Count; j++)
                {

                    if (!searchBase.Equals(ResourceWrapper.CustomSearchBoxTable))
                    {
                        // Reset for each second-level node, because removing a third-level node
                        // only shifts its siblings under the same parent.
                        var deleteSecondLevel = 0;
                        for (var k = 0; k < sourceSchema[i].SchemaInfoCollection[j].SchemaInfoCollection.Count; k++)
                        {
                            var newLists = new List<SchemaInfo>();

                            // Fourth-level children whose caption starts with the text; the lazy
                            // query is enumerated once by the foreach below.
                            var result1 =
                                sourceSchema[i].SchemaInfoCollection[j].SchemaInfoCollection[k].SchemaInfoCollection.Where(l =>
                                    l.Caption.ToLower(CultureInfo.InvariantCulture).StartsWith(text.ToLower(CultureInfo.InvariantCulture), System.StringComparison.Ordinal));

                            foreach (var obj in result1)
                            {
                                newLists.Add(obj);
                            }

                            // No child matched: the third-level node survives with an emptied
                            // child list only if its own caption matches, otherwise it is removed
                            // and deleteSecondLevel keeps later siblings addressable.
                            if (newLists.Count == 0)
                            {
                                if (sourceSchema[i].SchemaInfoCollection[j].SchemaInfoCollection[k].Caption.ToLower(CultureInfo.InvariantCulture).StartsWith(text.ToLower(CultureInfo.InvariantCulture), System.StringComparison.Ordinal))
                                {
                                    _newschema[i].SchemaInfoCollection[j - deleteDimension].SchemaInfoCollection[k - deleteSecondLevel].SchemaInfoCollection.RemoveRange(0, _newschema[i].SchemaInfoCollection[j - deleteDimension].SchemaInfoCollection[k - deleteSecondLevel].SchemaInfoCollection.Count);
                                }
                                else
                                {
                                    _newschema[i].SchemaInfoCollection[j - deleteDimension].SchemaInfoCollection.RemoveAt(k - deleteSecondLevel);
                                    deleteSecondLevel++;
                                }
                            }
                            else
                            {
                                // Replaces the copy's child list with the matching items taken
                                // from sourceSchema, in their original order.
                                _newschema[i].SchemaInfoCollection[j - deleteDimension].SchemaInfoCollection[k - deleteSecondLevel].SchemaInfoCollection = null;
                                _newschema[i].SchemaInfoCollection[j - deleteDimension].SchemaInfoCollection[k - deleteSecondLevel].SchemaInfoCollection = newLists;

                            }
                        }

                        // Tested after all its children are processed: an emptied second-level
                        // node is kept only when its ColumnName, not its Caption, matches.
                        // Example: ColumnName "Sales" with text "sa" keeps it; "Region" removes it
                        // and raises deleteDimension by one.
                        if (_newschema[i].SchemaInfoCollection[j - deleteDimension].SchemaInfoCollection.Count == 0 && !_newschema[i].SchemaInfoCollection[j - deleteDimension].ColumnName.ToLower(CultureInfo.InvariantCulture).StartsWith(text.ToLower(CultureInfo.InvariantCulture), System.StringComparison.Ordinal))
                        {
                            _newschema[i].SchemaInfoCollection.RemoveAt(j - deleteDimension);
                            deleteDimension++;
                        }
                    }
                    else // table
                    {
                        // Table mode: second-level children are filtered directly and the third
                        // level is never visited.
                        var newLists = new List<SchemaInfo>();
                        var result1 =
                            sourceSchema[i].SchemaInfoCollection[j].SchemaInfoCollection.Where(l =>
                                l.Caption.ToLower(CultureInfo.InvariantCulture).StartsWith(text.ToLower(CultureInfo.InvariantCulture), System.StringComparison.Ordinal))
                                    .ToList();
                        foreach (var obj in result1)
                        {
                            newLists.Add(obj);
                        }

                        if (newLists.Count != 0)
                        {
                            _newschema[i].SchemaInfoCollection[j - deleteFirstLevel].SchemaInfoCollection = null;
                            _newschema[i].SchemaInfoCollection[j - deleteFirstLevel].SchemaInfoCollection = newLists;
                        }
                        else
                        {
                            // With no matching child, the second-level node is kept with its
                            // children cleared if its ColumnName matches, or removed otherwise.
                            if (_newschema[i].SchemaInfoCollection[j - deleteFirstLevel].ColumnName.ToLower(CultureInfo.InvariantCulture).StartsWith(text.ToLower(CultureInfo.InvariantCulture), System.StringComparison.Ordinal))
                            {
                                _newschema[i].SchemaInfoCollection[j - deleteFirstLevel].SchemaInfoCollection.RemoveRange(0, _newschema[i].SchemaInfoCollection[j - deleteFirstLevel].SchemaInfoCollection.Count);
                            }
                            else
                            {
                                _newschema[i].SchemaInfoCollection.RemoveAt(j - deleteFirstLevel);
                                deleteFirstLevel++;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Contains counterpart of the begins-with filter, with the same walk, offsets and
        /// keep-or-remove rules; beyond the string test, the only difference is in table mode,
        /// where a child can also match by ColumnName.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        private void AllSourceSchemaSearchContainWise(string text, List<SchemaInfo> sourceSchema, string searchBase)
        {
            for (var i = 0; i < sourceSchema.Count; i++)
            {
                var deleteDimension = 0;
                var deleteFirstLevel = 0;
                for (var j = 0; j < sourceSchema[i].SchemaInfoCollection.Count; j++)
                {
                    if (!searchBase.Equals(ResourceWrapper.CustomSearchBoxTable))
                    {
                        var deleteSecondLevel = 0;
                        for (var k = 0; k < sourceSchema[i].SchemaInfoCollection[j].SchemaInfoCollection.Count; k++)
                        {
                            var newLists = new List<SchemaInfo>();
                            var result1 = sourceSchema[i].SchemaInfoCollection[j].SchemaInfoCollection[k].SchemaInfoCollection.Where(l => l.Caption.ToLower(CultureInfo.InvariantCulture).Contains(text.ToLower(CultureInfo.InvariantCulture)));

                            foreach (var obj in result1)
                            {
                                newLists.Add(obj);
                            }

                            if (newLists.Count == 0)
                            {
                                if (sourceSchema[i].SchemaInfoCollection[j].SchemaInfoCollection[k].Caption.ToLower(CultureInfo.InvariantCulture).Contains(text.ToLower(CultureInfo.InvariantCulture)))
                                {
                                    _newschema[i].SchemaInfoCollection[j - deleteDimension].SchemaInfoCollection[k - deleteSecondLevel].SchemaInfoCollection.RemoveRange(0, _newschema[i].SchemaInfoCollection[j - deleteDimension].SchemaInfoCollection[k - deleteSecondLevel].SchemaInfoCollection.Count);
                                }
                                else
                                {
                                    _newschema[i].SchemaInfoCollection[j - deleteDimension].SchemaInfoCollection.RemoveAt(k - deleteSecondLevel);
                                    deleteSecondLevel++;
                                }

                            }
                            else
                            {
                                _newschema[i].SchemaInfoCollection[j - deleteDimension].SchemaInfoCollection[k - deleteSecondLevel].SchemaInfoCollection = null;
                                _newschema[i].SchemaInfoCollection[j - deleteDimension].SchemaInfoCollection[k - deleteSecondLevel].SchemaInfoCollection = newLists;
                            }
                            
                        }

                        if (_newschema[i].SchemaInfoCollection[j - deleteDimension].SchemaInfoCollection.Count == 0 && !_newschema[i].SchemaInfoCollection[j - deleteDimension].ColumnName.ToLower(CultureInfo.InvariantCulture).Contains(text.ToLower(CultureInfo.InvariantCulture)))
                        {
                            _newschema[i].SchemaInfoCollection.RemoveAt(j - deleteDimension);
                            deleteDimension++;
                        }
                    }
                    else // table
                    {
                        var newLists = new List<SchemaInfo>();
                        // Unlike the begins and ends variants, a child is kept here when either
                        // its Caption or its ColumnName contains the text.
                        var result1 =
                            sourceSchema[i].SchemaInfoCollection[j].SchemaInfoCollection.Where(
                                l => l.Caption.ToLower(CultureInfo.InvariantCulture).Contains(text.ToLower(CultureInfo.InvariantCulture)) ||
                                     l.ColumnName.ToLower(CultureInfo.InvariantCulture).Contains(text.ToLower(CultureInfo.InvariantCulture))).ToList();
                        foreach (var obj in result1)
                        {
                            newLists.Add(obj);
                        }

                        if (newLists.Count != 0)
                        {
                            _newschema[i].SchemaInfoCollection[j - deleteFirstLevel].SchemaInfoCollection = null;
                            _newschema[i].SchemaInfoCollection[j - deleteFirstLevel].SchemaInfoCollection = newLists;
                        }
                        else
                        {
                            if (_newschema[i].SchemaInfoCollection[j - deleteFirstLevel].ColumnName.ToLower(CultureInfo.InvariantCulture).Contains(text.ToLower(CultureInfo.InvariantCulture)))
                            {
                                _newschema[i].SchemaInfoCollection[j - deleteFirstLevel].SchemaInfoCollection.RemoveRange(0, _newschema[i].SchemaInfoCollection[j - deleteFirstLevel].SchemaInfoCollection.Count);
                            }
                            else
                            {
                                _newschema[i].SchemaInfoCollection.RemoveAt(j - deleteFirstLevel);
                                deleteFirstLevel++;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ends-with counterpart of the begins-with filter; the walk, offsets and keep-or-remove
        /// rules are the same, and only the EndsWith test differs.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        private void AllSourceSchemaSearchEndsWise(string text, List<SchemaInfo> sourceSchema, string searchBase)
        {
            for (var i = 0; i < sourceSchema.Count; i++)
            {
                var deleteDimension = 0;
                var deleteFirstLevel = 0;
                for (var j = 0; j < sourceSchema[i].SchemaInfoCollection.Count; j++)
                {

                    if (!searchBase.Equals(ResourceWrapper.CustomSearchBoxTable))
                    {
                        var deleteSecondLevel = 0;
                        for (var k = 0; k < sourceSchema[i].SchemaInfoCollection[j].SchemaInfoCollection.Count; k++)
                        {
                            var newLists = new List<SchemaInfo>();
                            var result1 = sourceSchema[i].SchemaInfoCollection[j].SchemaInfoCollection[k].SchemaInfoCollection.Where(l => l.Caption.ToLower(CultureInfo.InvariantCulture).EndsWith(text.ToLower(CultureInfo.InvariantCulture), System.StringComparison.Ordinal));

                            foreach (var obj in result1)
                            {
                                newLists.Add(obj);
                            }

                            if (newLists.Count == 0)
                            {
                                if (sourceSchema[i].SchemaInfoCollection[j].SchemaInfoCollection[k].Caption.ToLower(CultureInfo.InvariantCulture).EndsWith(text.ToLower(CultureInfo.InvariantCulture), System.StringComparison.Ordinal))
                                {
                                    _newschema[i].SchemaInfoCollection[j - deleteDimension].SchemaInfoCollection[k - deleteSecondLevel].SchemaInfoCollection.RemoveRange(0, _newschema[i].SchemaInfoCollection[j - deleteDimension].SchemaInfoCollection[k - deleteSecondLevel].SchemaInfoCollection.Count);
                                }
                                else
                                {
                                    _newschema[i].SchemaInfoCollection[j - deleteDimension].SchemaInfoCollection.RemoveAt(k - deleteSecondLevel);
                                    deleteSecondLevel++;
                                }

                            }
                            else
                            {
                                _newschema[i].SchemaInfoCollection[j - deleteDimension].SchemaInfoCollection[k - deleteSecondLevel].SchemaInfoCollection = null;
                                _newschema[i].SchemaInfoCollection[j - deleteDimension].SchemaInfoCollection[k - deleteSecondLevel].SchemaInfoCollection = newLists;

                            }
                        }

                        if (_newschema[i].SchemaInfoCollection[j - deleteDimension].SchemaInfoCollection.Count == 0 && !_newschema[i].SchemaInfoCollection[j - deleteDimension].ColumnName.ToLower(CultureInfo.InvariantCulture).EndsWith(text.ToLower(CultureInfo.InvariantCulture), System.StringComparison.Ordinal))
                        {
                            _newschema[i].SchemaInfoCollection.RemoveAt(j - deleteDimension);
                            deleteDimension++;
                        }
                    }
                    else // table
                    {
                        var newLists = new List<SchemaInfo>();
                        // The query is left lazy, and the foreach below enumerates it once before
                        // _newschema is written.
                        var result1 =
                            sourceSchema[i].SchemaInfoCollection[j].SchemaInfoCollection.Where(l =>
                                l.Caption.ToLower(CultureInfo.InvariantCulture)
                                    .EndsWith(text.ToLower(CultureInfo.InvariantCulture), System.StringComparison.Ordinal));
                        foreach (var obj in result1)
                        {
                            newLists.Add(obj);
                        }

                        if (newLists.Count != 0)
                        {
                            _newschema[i].SchemaInfoCollection[j - deleteFirstLevel].SchemaInfoCollection = null;
                            _newschema[i].SchemaInfoCollection[j - deleteFirstLevel].SchemaInfoCollection = newLists;
                        }
                        else
                        {
                            if (
                                _newschema[i].SchemaInfoCollection[j - deleteFirstLevel].ColumnName.ToLower(
                                    CultureInfo.InvariantCulture).EndsWith(text.ToLower(CultureInfo.InvariantCulture), System.StringComparison.Ordinal))
                            {
                                _newschema[i].SchemaInfoCollection[j - deleteFirstLevel].SchemaInfoCollection.RemoveRange(
                                    0,
                                    _newschema[i].SchemaInfoCollection[j - deleteFirstLevel].SchemaInfoCollection.Count);
                            }
                            else
                            {
                                _newschema[i].SchemaInfoCollection.RemoveAt(j - deleteFirstLevel);
                                deleteFirstLevel++;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Flat filter for Measure lists: keeps each top-level item whose caption passes the chosen
        /// test, without looking at children. Any searchWise other than the begins or contains
        /// strings falls through to ends-with. The result replaces _newschema, so the clones made
        /// by CustomSearchValue are dropped and the returned list holds sourceSchema's own items in
        /// their original order.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        private void ColumnNameSearch(string text, List<SchemaInfo> sourceSchema, string searchWise)
        {
            var _hierarchy = new List<SchemaInfo>();
            if (searchWise.Equals(ResourceWrapper.CustomSearchBoxBegins))
            {
                sourceSchema.ForEach(i =>
                {
                    if (i.Caption.ToLower(CultureInfo.InvariantCulture).StartsWith(text.ToLower(CultureInfo.InvariantCulture), System.StringComparison.Ordinal))
                    {
                        _hierarchy.Add(i);
                    }
                });
            }
            else if (searchWise.Equals(ResourceWrapper.CustomSearchBoxContains))
            {
                sourceSchema.ForEach(i =>
                {
                    if (i.Caption.ToLower(CultureInfo.InvariantCulture).Contains(text.ToLower(CultureInfo.InvariantCulture)))
                    {
                        _hierarchy.Add(i);
                    }
                });
            }
            else
            {
                sourceSchema.ForEach(i =>
                {
                    if (i.Caption.ToLower(CultureInfo.InvariantCulture).EndsWith(text.ToLower(CultureInfo.InvariantCulture), System.StringComparison.Ordinal))
                    {
                        _hierarchy.Add(i);
                    }
                });
            }

            // The clone list is emptied before the field is pointed at _hierarchy; later code only
            // sees the new list.
            _newschema.Clear();
            _newschema = _hierarchy;
        }

        /// <summary>
        /// Two-level filter for node types other than Schema and Measure. Outside table mode, each
        /// top-level item's children are tested by caption and the matching ones replace the copy's
        /// children. If none match, or in table mode where children are not tested, the item is
        /// kept when its own caption matches, with its children cleared outside table mode and left
        /// whole in table mode; otherwise it is removed. An unrecognised searchWise leaves every
        /// copy unchanged.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        private void FileTypeTableSearch(string text, List<SchemaInfo> sourceSchema, string searchBase, string searchWise)
        {
            // Counts removed top-level copies so that i - addtion addresses the copy of
            // sourceSchema[i] after earlier removals.
            var addtion = 0;
            var custom = searchWise;
            for (var i = 0; i < sourceSchema.Count; i++)
            {
                var haveMatch = new List<SchemaInfo>();
                // In table mode haveMatch stays empty, so only the top-level caption decides
                // below.
                if (!searchBase.Equals(ResourceWrapper.CustomSearchBoxTable))
                {
                    if (custom == ResourceWrapper.CustomSearchBoxBegins)
                    {
                        var result = sourceSchema[i].SchemaInfoCollection.Where(j => j.Caption.ToLower(CultureInfo.InvariantCulture).StartsWith(text.ToLower(CultureInfo.InvariantCulture), System.StringComparison.Ordinal));
                        foreach (var obj in result)
                        {
                            haveMatch.Add(obj);
                        }
                    }
                    else if (custom == ResourceWrapper.CustomSearchBoxContains)
                    {
                        var result = sourceSchema[i].SchemaInfoCollection.Where(j => j.Caption.ToLower(CultureInfo.InvariantCulture).Contains(text.ToLower(CultureInfo.InvariantCulture)));
                        foreach (var obj in result)
                        {
                            haveMatch.Add(obj);
                        }
                    }
                    else if (custom == ResourceWrapper.CustomSearchBoxEnds)
                    {
                        var result = sourceSchema[i].SchemaInfoCollection.Where(j => j.Caption.ToLower(CultureInfo.InvariantCulture).EndsWith(text.ToLower(CultureInfo.InvariantCulture), System.StringComparison.Ordinal));
                        foreach (var obj in result)
                        {
                            haveMatch.Add(obj);
                        }
                    }
                }

                if (haveMatch.Count == 0)
                {
                    if (custom == ResourceWrapper.CustomSearchBoxBegins)
                    {
                        if (sourceSchema[i].Caption.ToLower(CultureInfo.InvariantCulture).StartsWith(text.ToLower(CultureInfo.InvariantCulture), System.StringComparison.Ordinal))
                        {
                            if (!searchBase.Equals(ResourceWrapper.CustomSearchBoxTable))
                            {
                                // The count comes from sourceSchema[i], so the copy must still
                                // have at least that many children or RemoveRange throws
                                // ArgumentException.
                                _newschema[i - addtion].SchemaInfoCollection.RemoveRange(0, sourceSchema[i].SchemaInfoCollection.Count);
                            }
                        }
                        else
                        {
                            _newschema.RemoveAt(i - addtion);
                            addtion++;
                        }
                    }
                    else if (custom == ResourceWrapper.CustomSearchBoxContains)
                    {
                        if (sourceSchema[i].Caption.ToLower(CultureInfo.InvariantCulture).Contains(text.ToLower(CultureInfo.InvariantCulture)))
                        {
                            if (!searchBase.Equals(ResourceWrapper.CustomSearchBoxTable))
                            {
                                _newschema[i - addtion].SchemaInfoCollection.RemoveRange(0, sourceSchema[i].SchemaInfoCollection.Count);
                            }
                        }
                        else
                        {
                            _newschema.RemoveAt(i - addtion);
                            addtion++;
                        }
                    }
                    else if (custom == ResourceWrapper.CustomSearchBoxEnds)
                    {
                        if (sourceSchema[i].Caption.ToLower(CultureInfo.InvariantCulture).EndsWith(text.ToLower(CultureInfo.InvariantCulture), System.StringComparison.Ordinal))
                        {
                            if (!searchBase.Equals(ResourceWrapper.CustomSearchBoxTable))
                            {
                                _newschema[i - addtion].SchemaInfoCollection.RemoveRange(0, sourceSchema[i].SchemaInfoCollection.Count);
                            }
                        }
                        else
                        {
                            _newschema.RemoveAt(i - addtion);
                            addtion++;
                        }
                    }
                }
                else
                {
                    // At least one child matched: the copy keeps only those children, taken from
                    // sourceSchema, even if its own caption does not match.
                    _newschema[i - addtion].SchemaInfoCollection = null;
                    _newschema[i - addtion].SchemaInfoCollection = haveMatch;
                }
            }
        }



        #endregion

    }
}
