/*
 * Keeps one control's settings as get/set properties over private fields for Newtonsoft.Json,
 * which uses the key in each JsonProperty attribute. Some keys (sliderType, orientation,
 * dateformat, isDate) are lowercase, unlike the rest. Every property except Id and FormattedColumn
 * uses DefaultValueHandling.Ignore, so a value equal to its DefaultValue, or to the type's default
 * if none is given, is omitted on write.
 */
using Newtonsoft.Json;
using System.ComponentModel;

namespace Syncfusion.DashboardService.Model
{
    public class RangeSliderPropSettings
    {
        private string _id;
        private int _page;

        private string _dateTimeColumns;
        private int _row;
        private int _column;
        private string _sliderType = "";
        private string _orientation = "";
        private string _dateformat = "";
        /// <summary>
        /// Starts true like its DefaultValue below, so it is written only when false.
        /// </summary>
        private bool _isMasterFilter=true;
        private bool _isDate;
        private string _columnName="";
        private object _formattedColumn;
        //Id of the control
        [JsonProperty("Id")]
        public string Id
        {
            get { return this._id; }
            set { this._id = value; }
        }
        [DefaultValueAttribute(1)]
        [JsonProperty("Page", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public int Page
        {
            get { return this._page; }
            set { this._page = value; }
        }

        /// <summary>
        /// The null DefaultValue matches the null starting field, so the key is left out until a
        /// string is assigned.
        /// </summary>
        [DefaultValueAttribute(null)]
        [JsonProperty("DateTimeColumns", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string DateTimeColumns
        {
            get { return this._dateTimeColumns; }
            set { this._dateTimeColumns = value; }
        }

        /// <summary>
        /// Starts empty while its DefaultValue is "RANGE", so an untouched instance writes
        /// "sliderType": "" and only "RANGE" is left out. Orientation pairs "" with "HORIZONTAL"
        /// the same way.
        /// </summary>
        [DefaultValueAttribute("RANGE")]
        [JsonProperty(("sliderType"), DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string SliderType
        {
            get { return _sliderType; }
            set { _sliderType = value; }
        }

        [DefaultValueAttribute("HORIZONTAL")]
        [JsonProperty(("orientation"), DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Orientation
        {
            get { return _orientation; }
            set { _orientation = value; }
        }

        /// <summary>
        /// No DefaultValue is given, so the Ignore check compares against null and the starting
        /// empty string is written as "dateformat": "".
        /// </summary>
        [JsonProperty(("dateformat"), DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Dateformat
        {
            get { return _dateformat; }
            set { _dateformat = value; }
        }

        [DefaultValueAttribute(0)]
        [JsonProperty("Row", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public int Row
        {
            get { return _row; }
            set { _row = value; }
        }

        [DefaultValueAttribute(0)]
        [JsonProperty("Column", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public int Column
        {
            get { return _column; }
            set { _column = value; }
        }

        [DefaultValueAttribute(true)]
        [JsonProperty("IsMasterFilter", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public bool IsMasterFilter
        {
            get { return _isMasterFilter; }
            set { _isMasterFilter = value; }
        }
        /// <summary>
        /// The key is the lowercase "isDate". With no DefaultValue, false is omitted.
        /// </summary>
        [JsonProperty("isDate", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public bool IsDate
        {
            get { return _isDate; }
            set { _isDate = value; }
        }
        [JsonProperty(("ColumnName"), DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ColumnName
        {
            get { return _columnName; }
            set { _columnName = value; }
        }

        /// <summary>
        /// Typed as object, so whatever is assigned is serialized by its runtime type. It sets no
        /// DefaultValueHandling and, under Newtonsoft's defaults, is written even when null.
        /// </summary>
        [DefaultValueAttribute(null)]
        [JsonProperty("FormattedColumn")]
        public object FormattedColumn
        {
            get { return _formattedColumn; }
            set { _formattedColumn = value; }
        }
    }
}
