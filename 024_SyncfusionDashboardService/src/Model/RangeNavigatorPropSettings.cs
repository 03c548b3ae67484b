/*
 * Keeps one control's settings, including axis titles, a label format, a type and an interval, as
 * get/set properties over private fields that Newtonsoft.Json maps to the keys in each
 * JsonProperty attribute. Every property except Id and LabelFormat uses
 * DefaultValueHandling.Ignore. Several fields start at values that match their DefaultValue, so an
 * untouched instance leaves those keys out and reading JSON without them keeps the initializer's
 * values.
 */
using System;
using Syncfusion.Dashboard.Base.Serialization.Widgets;
using System.Web.Script.Serialization;
using Newtonsoft.Json;
using System.ComponentModel;
namespace Syncfusion.DashboardService.Model
{
    public class RangeNavigatorPropSettings
    {
        private string _id;
        private int _page;
        private string _labelFormat="";
        private string _xTitle="";
        //Title of x axis
        private string _type = "SplineArea";
        private string _intervalType = "Years";
        //The interval between months,days etc comes under IntervalType.
        private string _yTitle="";
        //Title of y axis
        private int _row;
        private int _column;
        private bool _isMasterFilter=true;
        private bool _isToolTipVisible=true;
        private string _columnName="";
        //Id of the control
        [JsonProperty("Id")]
        public string Id
        {
            get { return this._id; }
            set { this._id = value; }
        }
        /// <summary>
        /// The field starts at 0 against a DefaultValue of 1, so a Page of 1 is omitted while an
        /// untouched instance writes "Page": 0.
        /// </summary>
        [DefaultValueAttribute(1)]
        [JsonProperty("Page", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public int Page
        {
            get { return this._page; }
            set { this._page = value; }
        }
        /// <summary>
        /// Sets no DefaultValueHandling, so with Newtonsoft's defaults it is written every time, as
        /// "LabelFormat": "" for an untouched instance.
        /// </summary>
        [JsonProperty("LabelFormat")]
        public string LabelFormat
        {
            get { return _labelFormat; }
            set { _labelFormat = value; }
        }
        /// <summary>
        /// The key is the lowercase "xTitle". The empty starting string differs from the null type
        /// default, so it is written as "xTitle": "", and yTitle behaves the same.
        /// </summary>
        [JsonProperty("xTitle", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string xTitle
        {
            get { return _xTitle; }
            set { _xTitle = value; }
        }
        [DefaultValueAttribute("SplineArea")]
        [JsonProperty("Type", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }
        [DefaultValueAttribute("Years")]
        [JsonProperty("IntervalType", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string IntervalType
        {
            get { return _intervalType; }
            set { _intervalType = value; }
        }
        [JsonProperty("yTitle", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string yTitle
        {
            get { return _yTitle; }
            set { _yTitle = value; }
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
        /// <summary>
        /// IsMasterFilter and IsToolTipVisible both start true, matching their DefaultValue, so
        /// each appears in the JSON only when set to false.
        /// </summary>
        [DefaultValueAttribute(true)]
        [JsonProperty("IsMasterFilter", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public bool IsMasterFilter
        {
            get { return _isMasterFilter; }
            set { _isMasterFilter = value; }
        }
        [DefaultValueAttribute(true)]
        [JsonProperty("IsToolTipVisible", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public bool IsToolTipVisible
        {
            get { return this._isToolTipVisible; }
            set { this._isToolTipVisible = value; }
        }
        [JsonProperty(("ColumnName"), DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ColumnName
        {
            get { return _columnName; }
            set { _columnName = value; }
        }
   }
}
