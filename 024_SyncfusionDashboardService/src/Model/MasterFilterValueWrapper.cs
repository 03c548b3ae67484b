using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Syncfusion.DashboardService.Model
{
    /// <summary>
    /// Represents the context to find the selected values for controls.
    /// Example:
    /// 1. Column = "0,2",Value = "Pen",
    /// 2. The index is found by splitting the Column (0,2).
    /// 3. 0 - Row index in the filter panel.
    /// 4. 2 - Column index in the filter panel.
    /// 5. Value - Formatted filter value found.
    /// </summary>
    public class MasterFilterValueWrapper
    {
        #region Members
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        private MasterFiltersValues[] _items;
        #endregion
  
        #region Constructor 

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public MasterFilterValueWrapper(MasterFiltersValues[] items)
        {
            // The array is kept by reference, so changes made through ReplaceColumnNames are seen
            // by whoever passed it in.
            _items = items;
        }
        #endregion Constructor 

        #region Properties

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification = "Reviewed")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public MasterFiltersValues[] Items
        {
            get
            {
                return _items;
            }
        }
        #endregion Properties

        #region Methods       
        public bool HasItems()
        {
            return (Items != null && Items.Length > 0);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public List<string> GetRowValues(int index)
        {
            if (Items != null && Items.Length > 0)
            {
                // Column holds "row,column"; element 0 is the row index, compared as an
                // invariant-culture string. An entry whose Column has no comma-separated part
                // throws here.
                return Items.Where(i => i.Column.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries)[0] == index.ToString(CultureInfo.InvariantCulture)).Select(j => j.Value).ToList();
            }
            else
            {
                // Null, not an empty list, when there are no items; callers must check for null.
                return null;
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public List<string> GetColumnValues(int index)
        {
            if (Items != null && Items.Length > 0)
            {
                // Element 1 is the column index; a Column with only one part, such as "0", throws
                // IndexOutOfRangeException.
                return Items.Where(i => i.Column.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries)[1] == index.ToString(CultureInfo.InvariantCulture)).Select(j => j.Value).ToList();
            }

            return null;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public List<string> GetColumnValues(string columnName)
        {
            if (Items != null && Items.Length > 0)
            {
                // Only the stored Column is upper-cased with spaces removed; columnName is
                // compared as given, so the caller must pass it already normalised.
                return Items.Where(i => i.Column.ToUpperInvariant().Replace(" ", string.Empty) == columnName).Select(j => j.Value).ToList();
            }

            return null;
        }

        public string GetColumnValue(string columnName)
        {
            if (Items != null && Items.Length > 0)
            {
                // Exact match on Column; returns the first match, or an empty string when nothing
                // matches or there are no items.
                return Items.Where(i => i.Column == columnName).Select(j => j.Value).FirstOrDefault() ?? "";
            }
            
            return "";
        }

        /// <summary>
        /// Check whether the items collection has the context with specified column value
        /// Example : 
        /// 1. HasColumn("0,1"), returns true if there is a selection available in 0th row and 1st column.
        /// 2. HasColumn("0,0"), returns true if there is a selection available in 0th row and 0th column.
        /// </summary>
        /// <param name="columnName"></param>
        /// <returns></returns>
        public bool HasColumn(string columnName)
        {
            return Items != null && Items.Length > 0 && Items.Any(i => i.Column == columnName);
        }

        //Replace column names with new name.
        public void ReplaceColumnNames(string column, string newName)
        {
            if (HasColumn(column))
            {
                // Every matching entry is renamed in place, not only the first.
                Items.Where(i => i.Column == column).ToList().ForEach(item => item.Column = newName);
            }
        }

        /// <summary>
        /// Check whether the item collection has the context with specified value
        /// Example : 
        /// 1. HasValue("Pen"), returns true if there is a selection available with value "Pen"
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool HasValue(string value)
        {
            return Items != null && Items.Length > 0 && Items.Any(i => i.Value == value);
        }

        public MasterFilterValueWrapper CloneObject()
        {
            // Copies each entry so renames on the clone leave the original untouched; a null array
            // stays null.
            return new MasterFilterValueWrapper(Items != null ? Items.Select(i=> new MasterFiltersValues {  Column = i.Column, Value = i.Value }).ToArray() : null);
        }

        #endregion Methods
    }
}
