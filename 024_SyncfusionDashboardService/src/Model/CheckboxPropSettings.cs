/*
 * Holds one control's settings in private fields behind plain get/set properties with no logic of
 * their own, and Newtonsoft.Json maps each property to the key in its JsonProperty attribute.
 * Every property except Id uses DefaultValueHandling.Ignore. Under it, a value equal to its
 * DefaultValue, or to the type's default where none is given, is left out when the object is
 * written.
 */
using Syncfusion.Dashboard.Base.Serialization.Widgets;
using Newtonsoft.Json;
using System.ComponentModel;

namespace Syncfusion.DashboardService.Model
{
    public class CheckboxPropSettings
    {
        private string _id;
        private int _page;
        /// <summary>
        /// Starts as an empty string rather than null. DateTimeColumns has no DefaultValue, so the
        /// Ignore check compares against null, and an untouched instance still writes
        /// "DateTimeColumns": "".
        /// </summary>
        private string _dateTimeColumns="";
        private int _row;
        private int _column;
        /// <summary>
        /// Starts true to match its DefaultValue, so an untouched instance omits the key, and an
        /// absent key on read leaves the field at true.
        /// </summary>
        private bool _isMasterFilter=true;
        private bool _showAsRadioButton;
        private bool _showAll=true;
        private string _columnName="";


        //Id of the control
        [JsonProperty("Id")]
        public string Id
        {
            get { return this._id; }
            set { this._id = value; }
        }
        /// <summary>
        /// The field starts at 0 but the DefaultValue here is 1, so a Page of 1 is omitted on write
        /// while a fresh instance writes "Page": 0.
        /// </summary>
        [DefaultValueAttribute(1)]
        [JsonProperty("Page", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public int Page
        {
            get { return _page; }
            set { _page = value; }
        }
        [JsonProperty("DateTimeColumns", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string DateTimeColumns
        {
            get { return _dateTimeColumns; }
            set { _dateTimeColumns = value; }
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
        /// No DefaultValue is given, so false is the value left out and only true appears in the
        /// JSON.
        /// </summary>
        [JsonProperty("ShowAsRadioButton", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public bool ShowAsRadioButton
        {
            get { return _showAsRadioButton; }
            set { _showAsRadioButton = value; }
        }

        [DefaultValueAttribute(true)]
        [JsonProperty(("ShowAll"), DefaultValueHandling = DefaultValueHandling.Ignore)]
        public bool ShowAll
        {
            get { return _showAll; }
            set { _showAll = value; }
        }

        [JsonProperty(("ColumnName"), DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ColumnName
        {
            get { return _columnName; }
            set { _columnName = value; }
        }
    }
}
