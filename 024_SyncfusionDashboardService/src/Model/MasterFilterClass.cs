/*
 * Holds one master filter: a key, an array of value wrappers, single- or multi-select and
 * date-picker flags, and an include/exclude mode. GetColumnValues and HasColumn both flatten every
 * wrapper's Items, skipping wrappers whose Items is null, and then match on Column.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Syncfusion.DashboardService.Model
{
    /// <summary>
    /// Represents the master filter settings
    /// </summary>
    public class MasterFilterClass
    {
        public string Key { get; set; }

        private MasterFilterValueWrapper[] _value;

        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Multi")]
        public bool MultiSelection { get; set; }

        private string _filter = "Include";

        public bool IsDatePicker { get; set; }

        public MasterFilterValueWrapper[] GetValue()
        {
            return _value;
        }

        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        private List<int> _selectedIndexes;

        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<int> SelectedIndexes
        {
            get { return _selectedIndexes; }
        }

        public string Filter
        {
            get { return _filter; }
            // Null, empty or whitespace input is ignored, so Filter keeps its last value, which
            // starts as "Include".
            set
            {
                if (!string.IsNullOrWhiteSpace(value))
                {
                    _filter = value;
                }
            }
        }

        /// <summary>
        /// Returns null for a null or empty array, but an empty list when items exist and none
        /// match. Example: Items [Region=East, Year=X] and [Region=West] give ["East","West"] for
        /// "Region"; duplicates stay.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<string> GetColumnValues(string columnName)
        {
            if (GetValue() == null || GetValue().Length == 0)
                return null;
            return GetValue().Where(i => i.Items != null).SelectMany(j => j.Items.Where(k => k.Column == columnName)).Select(l => l.Value).ToList();
        }

        /// <summary>
        /// Same flattening as GetColumnValues, but stops at the first Column that equals
        /// columnName.
        /// </summary>
        public bool HasColumn(string columnName)
        {
            if (GetValue() != null && GetValue().Length > 0)
            {
                return (GetValue().Where(i => i.Items != null).SelectMany(j => j.Items).Any(k => k.Column == columnName));
            }
            return false;
        }
    }
}
