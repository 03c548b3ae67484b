/*
 * Stores one control's settings as get/set properties over private fields, for Newtonsoft.Json to
 * map to and from the keys named in each JsonProperty attribute. Every property except Id and
 * DateTimeColumn sets a DefaultValueHandling. IsMasterFilter uses IgnoreAndPopulate and the rest
 * use Ignore, which leaves out any value equal to the given DefaultValue or, lacking one, the
 * type's default. Several fields start at values that differ from their DefaultValue, so what an
 * untouched instance writes depends on each pairing.
 */
using Syncfusion.Dashboard.Base.Serialization.Widgets;
using Newtonsoft.Json;
using System.ComponentModel;

namespace Syncfusion.DashboardService.Model
{
    public class ComboboxPropSettings
    {
        private string _id;
        private int _page;
        /// <summary>
        /// Starts empty, not null. With no DefaultValue the Ignore check compares against null, so
        /// an untouched instance writes "HiddenDateTimeColumns": "".
        /// </summary>
        private string _hiddenDateTimeColumns="";
        private string _dateTimeColumn;
        private int _row;
        private int _column;
        private int _fieldscount;
        private bool _isRelativeDate;
        /// <summary>
        /// The field starts false while its DefaultValue is true. True is omitted on write, and an
        /// absent key reads back as true.
        /// </summary>
        private bool _isMasterFilter;
        private bool _multiSelect;
        private bool _selectFirstItem;
        private bool _showAsListBox;
        /// <summary>
        /// Starts empty, so an untouched instance writes "ColumnName": "" because the Ignore check
        /// compares against null.
        /// </summary>
        private string _columnName="";
        private string _hiddenColumnName;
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
            get { return _page; }
            set { _page = value; }
        }
        /// <summary>
        /// Maps to the plural key "DateTimeColumns" and sets no DefaultValueHandling, so it follows
        /// the serializer's own setting. With Newtonsoft's defaults it is written even while null.
        /// </summary>
        [JsonProperty("DateTimeColumns")]
        public string DateTimeColumn
        {
            get { return _dateTimeColumn; }
            set { _dateTimeColumn = value; }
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
        [JsonProperty("HiddenDateTimeColumns", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string HiddenDateTimeColumns
        {
            get { return _hiddenDateTimeColumns; }
            set { _hiddenDateTimeColumns = value; }
        }

        /// <summary>
        /// The DefaultValue is 1 but the field starts at 0, so a count of 1 is omitted while an
        /// untouched instance writes "Fieldscount": 0.
        /// </summary>
        [DefaultValueAttribute(1)]
        [JsonProperty("Fieldscount", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public int Fieldscount
        {
            get { return _fieldscount; }
            set { _fieldscount = value; }
        }

        /// <summary>
        /// IsRelativeDate, MultiSelect, SelectFirstItem and ShowAsListBox have no DefaultValue, so
        /// each of them is written only when true.
        /// </summary>
        [JsonProperty("IsRelativeDate", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public bool IsRelativeDate
        {
            get { return _isRelativeDate; }
            set { _isRelativeDate = value; }
        }
        [DefaultValueAttribute(true)]
        [JsonProperty("IsMasterFilter", DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        public bool IsMasterFilter
        {
            get { return _isMasterFilter; }
            set { _isMasterFilter = value; }
        }

        [JsonProperty("MultiSelect", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public bool MultiSelect
        {
            get { return _multiSelect; }
            set { _multiSelect = value; }
        }

        [JsonProperty("SelectFirstItem", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public bool SelectFirstItem
        {
            get { return _selectFirstItem; }
            set { _selectFirstItem = value; }
        }

        [JsonProperty("ShowAsListBox", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public bool ShowAsListBox
        {
            get { return _showAsListBox; }
            set { _showAsListBox = value; }
        }

        [JsonProperty(("ColumnName"), DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ColumnName
        {
            get { return _columnName; }
            set { _columnName = value; }
        }
        /// <summary>
        /// A null DefaultValue matches the null starting field, so the key is left out until a name
        /// is assigned.
        /// </summary>
        [DefaultValueAttribute(null)]
        [JsonProperty("HiddenColumnName", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string HiddenColumnName
        {
            get { return this._hiddenColumnName; }
            set { this._hiddenColumnName = value; }
        }
    }
}
