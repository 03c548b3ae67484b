/*
 * Carries one filter on a data source column: the column, its filter type, whether matches are
 * excluded, and the list of values to match.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Syncfusion.DashboardService.Model
{
    /// <summary>
    /// Represents a data source filter
    /// </summary>
    public class DataSourceFilter
    {
        public bool IsExclude { get; set; }

        public string Column { get; set; }

        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        private List<string> _values;

        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public List<string> Values
        {
            get { return _values; }
            set { this._values = value; }
        }

        /// <summary>
        /// Stores the given list itself as Values and hands back that same reference, so later
        /// changes through either one show in both.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<string> GetValue(List<string> dates)
        {
            _values = dates;
            return _values;
        }

        public string FilterType { get; set; }
    }
  
}
