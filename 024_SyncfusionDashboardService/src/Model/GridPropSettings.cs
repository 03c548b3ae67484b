/*
 * Carries a control's settings, made of flags, a layout position and column collections, as
 * get/set properties over private fields that Newtonsoft.Json maps to the keys in each
 * JsonProperty attribute. CODE_ANALYSIS is defined first because SuppressMessageAttribute is
 * conditional on that symbol; without the define those attributes are dropped at compile time.
 * Most members use DefaultValueHandling.Ignore, Page and AllowSorting use IgnoreAndPopulate, and
 * Id, BarTemplate, GridDeltaColumns and GridColumnFormats set none. The collection properties hand
 * out their lists and dictionaries directly, so callers share and change the same instances.
 */
#define CODE_ANALYSIS
using System.Collections.Generic;
using Newtonsoft.Json;
using Syncfusion.Dashboard.Base.Serialization.Widgets;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
namespace Syncfusion.DashboardService.Model
{
    public class GridPropSettings
    {
        private string _id;
        /// <summary>
        /// Starts at 0, not the DefaultValue of 1. An instance built in code without setting Page
        /// writes "Page": 0, and only deserialization fills in 1 for a missing key.
        /// </summary>
        private int _page;
        /// <summary>
        /// Starts null and nothing here allocates it. With the null DefaultValue and Ignore, the
        /// key is omitted until a list is assigned, and an absent key on read leaves it null.
        /// </summary>
        private List<string> _dateTimeColumn;
        //Columns containing a dateTime value
        private int _row;
        private int _column;
        private Dictionary<string, object> _barTemplate;
        /// <summary>
        /// Starts false, so an instance built in code without setting it writes "AllowSorting":
        /// false. Only deserialization fills in true for a missing key.
        /// </summary>
        private bool _allowSorting;
        private bool _allowPaging;
        private bool _allowContenttoFit;
        private bool _allowFiltering;
        private Dictionary<string, object> _gridDeltaColumns;
        private bool _isMasterFilter;
        private List<object> _gridColumnFormats;
        //column formatting
        private Dictionary<string, object> _formattedColumns;
        private List<object> _sortedColumns;
        private List<string> _colorsaturationColumns;
        private bool _isLinked;
        private DashboardLinkModel _controlLinkData;
        private List<string> _hiddenColumns;
        private List<GridColumnProp> _columnList;
        private List<ActionSetting> _actionSettings;
        /// <summary>
        /// Both line flags start true to match their DefaultValue of true. An untouched instance
        /// writes neither key, and a missing key on read keeps true from this initializer.
        /// </summary>
        private bool _showHorizontalLine = true;
        private bool _showVerticalLine = true;
        private bool _allowMultipleSelection;
        //Id of the control
        [JsonProperty("Id")]
        public string Id
        {
            get { return this._id; }
            set { this._id = value; }
        }

        /// <summary>
        /// Page is omitted from the JSON when it equals 1. A missing key on read is filled with
        /// 1, so 1 written out comes back as 1.
        /// </summary>
        [DefaultValueAttribute(1)]
        [JsonProperty("Page", DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        public int Page
        {
            get { return _page; }
            set { _page = value; }
        }

        [DefaultValueAttribute(null)]
        [JsonProperty("DateTimeColumns", DefaultValueHandling = DefaultValueHandling.Ignore)]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public List<string> DateTimeColumns
        {
            get { return _dateTimeColumn; }
            set { _dateTimeColumn = value; }
        }

        [DefaultValueAttribute(0)]
        [JsonProperty("Row", DefaultValueHandling = DefaultValueHandling.Ignore)]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public int Row
        {
            get { return _row; }
            set { _row = value; }
        }

        [DefaultValueAttribute(0)]
        [JsonProperty("Column", DefaultValueHandling = DefaultValueHandling.Ignore)]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public int Column
        {
            get { return _column; }
            set { _column = value; }
        }

        /// <summary>
        /// Sets no DefaultValueHandling, so with Newtonsoft's defaults BarTemplate is written even
        /// when null. Its null DefaultValue only matters if the serializer's setting is changed.
        /// </summary>
        [DefaultValueAttribute(null)]
        [JsonProperty("BarTemplate")] 
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public Dictionary<string, object> BarTemplate
        {
            get { return _barTemplate; }
            set { _barTemplate = value; }
        }

        /// <summary>
        /// True is omitted on write. A missing key on read is filled with true, so a grid saved
        /// with sorting on reads back with sorting on.
        /// </summary>
        [DefaultValueAttribute(true)]
        [JsonProperty("AllowSorting", DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        public bool AllowSorting
        {
            get { return _allowSorting; }
            set { _allowSorting = value; }
        }

        /// <summary>
        /// AllowPaging, AllowContenttoFit and AllowFiltering have no DefaultValue, so each key
        /// appears only when its value is true.
        /// </summary>
        [JsonProperty("AllowPaging", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public bool AllowPaging
        {
            get { return _allowPaging; }
            set { _allowPaging = value; }
        }

        [JsonProperty("AllowContenttoFit", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public bool AllowContenttoFit
        {
            get { return _allowContenttoFit; }
            set { _allowContenttoFit = value; }
        }

        [JsonProperty("AllowFiltering", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public bool AllowFiltering
        {
            get { return _allowFiltering; }
            set { _allowFiltering = value; }
        }

        [DefaultValueAttribute(true)]
        [JsonProperty("ShowHorizontalLine", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public bool ShowHorizontalLine
        {
            get { return _showHorizontalLine; }
            set { _showHorizontalLine = value; }
        }

        [DefaultValueAttribute(true)]
        [JsonProperty("ShowVerticalLine", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public bool ShowVerticalLine
        {
            get { return _showVerticalLine; }
            set { _showVerticalLine = value; }
        }

        /// <summary>
        /// Like BarTemplate, GridDeltaColumns sets no DefaultValueHandling and is written as null
        /// under Newtonsoft's defaults until a dictionary is assigned.
        /// </summary>
        [DefaultValueAttribute(null)]
        [JsonProperty("GridDeltaColumns")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public Dictionary<string, object> GridDeltaColumns
        {
            get { return _gridDeltaColumns; }
            set { _gridDeltaColumns = value; }
        }

        /// <summary>
        /// No DefaultValue is given, so false is the value left out here, unlike the IsMasterFilter
        /// of the other settings classes, which defaults to true.
        /// </summary>
        [JsonProperty("IsMasterFilter", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public bool IsMasterFilter
        {
            get { return _isMasterFilter; }
            set { _isMasterFilter = value; }
        }

        /// <summary>
        /// Also lacks a DefaultValueHandling, so the list is written even while null under the
        /// serializer's default settings.
        /// </summary>
        [DefaultValueAttribute(null)]
        [JsonProperty("GridColumnFormats")]
        public List<object> GridColumnFormats
        {
            get { return _gridColumnFormats; }
            set { _gridColumnFormats = value; }
        }

        /// <summary>
        /// Omitted while null. An empty dictionary is not equal to null, so it is written as {}.
        /// </summary>
        [DefaultValueAttribute(null)]
        [JsonProperty("FormattedColumns", DefaultValueHandling = DefaultValueHandling.Ignore)]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public Dictionary<string, object> FormattedColumns
        {
            get { return _formattedColumns; }
            set { _formattedColumns = value; }
        }

        [DefaultValueAttribute(null)]
        [JsonProperty("SortedColumns", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public List<object> SortedColumns
        {
            get { return _sortedColumns; }
            set { _sortedColumns = value; }
        }

        [DefaultValueAttribute(null)]
        [JsonProperty("ColorsaturationColumns", DefaultValueHandling = DefaultValueHandling.Ignore)]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public List<string> ColorsaturationColumns
        {
            get { return _colorsaturationColumns; }
            set { _colorsaturationColumns = value; }
        }

        /// <summary>
        /// No DefaultValue is given, so false is omitted and only true is written.
        /// </summary>
        [JsonProperty("IsLinked", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public bool IsLinked
        {
            get { return _isLinked; }
            set { _isLinked = value; }
        }

        /// <summary>
        /// Omitted while null, and an absent key on read leaves it null.
        /// </summary>
        [DefaultValueAttribute(null)]
        [JsonProperty("ControlLinkData", DefaultValueHandling = DefaultValueHandling.Ignore)]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public DashboardLinkModel ControlLinkData
        {
            get { return _controlLinkData; }
            set { _controlLinkData = value; }
        }

        [DefaultValueAttribute(null)]
        [JsonProperty("HiddenColumns", DefaultValueHandling = DefaultValueHandling.Ignore)]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public List<string> HiddenColumns
        {
            get { return _hiddenColumns; }
            set { _hiddenColumns = value; }
        }

        [DefaultValueAttribute(null)]
        [JsonProperty("ColumnList", DefaultValueHandling = DefaultValueHandling.Ignore)]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public List<GridColumnProp> ColumnList
        {
            get { return _columnList; }
            set { _columnList = value; }
        }

        /// <summary>
        /// Serialized under the singular key "ActionSetting", not the property name, so JSON read
        /// into this class must use that spelling.
        /// </summary>
        [DefaultValueAttribute(null)]
        [JsonProperty("ActionSetting", DefaultValueHandling = DefaultValueHandling.Ignore)]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public List<ActionSetting> ActionSettings
        {
            get { return _actionSettings; }
            set { _actionSettings = value; }
        }

        /// <summary>
        /// No DefaultValue is given, so false is left out and only true reaches the JSON.
        /// </summary>
        [JsonProperty("AllowMultipleSelection", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public bool AllowMultipleSelection
        {
            get { return _allowMultipleSelection; }
            set { _allowMultipleSelection = value; }
        }
    }
}
