using Newtonsoft.Json;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Syncfusion.Dashboard.Base.Data;

namespace Syncfusion.DashboardService.Model
{
    /// <summary>
    /// Represents the class for maintain the grid settings
    /// </summary>
    public class GridSettings
    {
        /// <summary>
        /// Grid state for one report. The sort and filter parts may be null when absent from the
        /// JSON.
        /// </summary>
        private string _reportName;

        /// <summary>
        /// Gets or sets the name of the report.
        /// </summary>
        /// <value>The name of the report.</value>
        [JsonProperty("reportName")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public string ReportName
        {
            get { return _reportName; }
            set { _reportName = value; }
        }

        /// <summary>
        /// Null unless the JSON includes "sortSettings"; readers must check before use.
        /// </summary>
        private SortSettings _sortSettings;

        /// <summary>
        /// Gets or sets the grid sort settings.
        /// </summary>
        /// <value>The sort settings.</value>
        [JsonProperty("sortSettings")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public SortSettings SortSettings
        {
            get { return _sortSettings; }
            set { _sortSettings = value; }
        }

        /// <summary>
        /// Null unless the JSON includes "filterSettings"; readers must check before use.
        /// </summary>
        private FilterSettings _filterSettings;

        /// <summary>
        /// Gets or sets the grid filter settings.
        /// </summary>
        /// <value>The filter settings.</value>
        [JsonProperty("filterSettings")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public FilterSettings FilterSettings
        {
            get { return _filterSettings; }
            set { _filterSettings = value; }
        }
    }

    /// <summary>
    /// Represents the class for maintain sort settings
    /// </summary>
    public class SortSettings
    {
        /// <summary>
        /// The JSON key is plural ("sortedColumns") while the property name is singular. The list
        /// is null when absent, and its order holds the order in which the columns were sorted.
        /// </summary>
        private List<SortSetting> _sortedColumn;

        /// <summary>
        /// Gets or sets the sorted column.
        /// </summary>
        /// <value>The sorted column.</value>
        [JsonProperty("sortedColumns")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<SortSetting> SortedColumn
        {
            get { return _sortedColumn; }
            set { _sortedColumn = value; }
        }
    }

    /// <summary>
    /// Represents the class for maintain the filter settings
    /// </summary>
    public class FilterSettings
    {
        /// <summary>
        /// The JSON key is "filteredColumns". The list is null when absent.
        /// </summary>
        private List<FilterSetting> _filteredColumn;

        /// <summary>
        /// Gets or sets the filtered column.
        /// </summary>
        /// <value>The filtered column.</value>
        [JsonProperty("filteredColumns")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<FilterSetting> FilteredColumn
        {
            get { return _filteredColumn; }
            set { _filteredColumn = value; }
        }
    }

    /// <summary>
    /// Holds the sort information
    /// </summary>
    public class SortSetting
    {
        /// <summary>
        /// A value type, so its default applies when "direction" is missing from the JSON.
        /// </summary>
        private SortDirection _direction;
        private string _fieldName;

        /// <summary>
        /// Gets or sets the direction.
        /// </summary>
        /// <value>The direction.</value>
        [JsonProperty("direction")]
        public SortDirection Direction
        {
            get { return _direction; }
            set { _direction = value; }
        }

        /// <summary>
        /// Gets or sets the name of the field.
        /// </summary>
        /// <value>The name of the field.</value>
        [JsonProperty("field")]
        public string FieldName
        {
            get { return _fieldName; }
            set { _fieldName = value; }
        }
    }

    /// <summary>
    /// Holds the filter information
    /// </summary>
    public class FilterSetting
    {
        /// <summary>
        /// Operator, value and predicate are free strings, so this model checks none of them.
        /// </summary>
        private string _fieldName;
        /// <summary>
        /// The JSON key is all lower case ("matchcase"); it defaults to false when missing.
        /// </summary>
        private bool _matchCase;
        private string _operator;
        private string _value;
        /// <summary>
        /// Predicate text joining this condition with the others, kept exactly as received.
        /// </summary>
        private string _predicate;

        /// <summary>
        /// Gets or sets the name of the field.
        /// </summary>
        /// <value>The name of the field.</value>
        [JsonProperty("field")]
        public string FieldName
        {
            get { return _fieldName; }
            set { _fieldName = value; }
        }

        /// <summary>
        /// Gets or sets the match case.
        /// </summary>
        /// <value>The match case.</value>
        [JsonProperty("matchcase")]
        public bool MatchCase
        {
            get { return _matchCase; }
            set { _matchCase = value; }
        }

        /// <summary>
        /// Gets or sets the operator.
        /// </summary>
        /// <value>The operator.</value>
        [JsonProperty("operator")]
        public string Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        [JsonProperty("value")]
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// Gets or sets the predicate.
        /// </summary>
        /// <value>The predicate.</value>
        [JsonProperty("predicate")]
        public string Predicate
        {
            get { return _predicate; }
            set { _predicate = value; }
        }
    
    }
}
