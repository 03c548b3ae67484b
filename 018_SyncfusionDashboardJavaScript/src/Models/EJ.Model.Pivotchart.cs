namespace Syncfusion.Dashboard.JavaScript.Models
{
    using Syncfusion.Dashboard.JavaScript.Shared.Serializer;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Web;
    using System.Web.UI;

    #region PivotDataSource
    /// <summary>
    /// ExpandableObjectConverter lets designers expand this nested object in a property grid. The
    /// JsonProperty names define the camel-case keys the client-side widget reads.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PivotDataSource : EJTagHelper
    {
        /// <summary>
        /// Sets and gets the data source for an object. The data source can be a collection
        /// of objects or a new Syncfusion.JavaScript.DataManager object.
        /// </summary>       
        [JsonProperty("data")]
        [DefaultValue("")]
        public string Data { get; set; }

        /// <summary>
        /// Defines the server side data cube.
        /// </summary>
        [JsonProperty("cube")]
        [DefaultValue("")]
        public string Cube { get; set; } = string.Empty;

        /// <summary>
        /// Specifies the Cube catalog name.
        /// </summary>
        [JsonProperty("catalog")]
        [DefaultValue("")]
        public string Catalog { get; set; } = string.Empty;

        /// <summary>
        /// sets and gets the rows
        /// </summary>
        [JsonProperty("rows")]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public List<Field> Rows { get; set; } = new List<Field>();


        /// <summary>
        /// sets and gets the columns
        /// </summary>
        [JsonProperty("columns")]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public List<Field> Columns { get; set; } = new List<Field>();

        /// <summary>
        /// sets and gets the values
        /// </summary>
        [JsonProperty("values")]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public List<Field> Values { get; set; } = new List<Field>();

        /// <summary>
        /// sets and gets the filters
        /// </summary>
        [JsonProperty("filters")]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public List<Field> Filters { get; set; } = new List<Field>();

        /// <summary>
        /// sets and gets the pagination options
        /// </summary>
        [JsonProperty("pagerOptions")]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public PagerOptions PagerOptions { get; set; } = new PagerOptions();

        /// <summary>
        /// Enables and disables Advanced Filter.
        /// </summary>
        [JsonProperty("enableAdvancedFilter")]
        [DefaultValue(false)]
        public bool EnableAdvancedFilter { get; set; } = false;

        /// <summary>
        /// Sets and gets whether the pivot data of excel file has formatted values.
        /// </summary>
        [JsonProperty("isFormattedValues")]
        [DefaultValue(false)]
        public bool IsFormattedValues { get; set; } = false;
    }

    #endregion

    #region PagerOptions

    /// <summary>
    /// Configures the page settings of the pivot grid
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PagerOptions
    {
        /// <summary>
        /// Sets the number of records per page to be displayed in categorical axis
        /// </summary>
        [JsonProperty("categoricalPageSize")]
        [DefaultValue(0)]
        public int CategoricalPageSize { get; set; } = 0;

        /// <summary>
        /// Sets the number of records per page to be displayed in series axis
        /// </summary>
        [JsonProperty("seriesPageSize")]
        [DefaultValue(0)]
        public int SeriesPageSize { get; set; } = 0;

        /// <summary>
        /// Sets the current page to be displayed in categorical axis
        /// </summary>
        [JsonProperty("categoricalCurrentPage")]
        [DefaultValue(0)]
        public int CategoricalCurrentPage { get; set; } = 0;

        /// <summary>
        /// Sets the current page to be displayed in series axis
        /// </summary>
        [JsonProperty("seriesCurrentPage")]
        [DefaultValue(0)]
        public int SeriesCurrentPage { get; set; } = 0;

    }
    #endregion


    #region MeasuresItems

    /// <summary>
    /// Configures the show value as of the PivotChart
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class MeasuresItems : EJTagHelper
    {
        /// <summary>
        /// Gets or Sets the fieldName of the MeasuresItems.
        /// </summary>
        [JsonProperty("fieldName")]
        [DefaultValue("")]
        public string FieldName { get; set; } = "";
    }
    #endregion

    #region Field

    /// <summary>
    /// Configures the row, column, value and filter ;fields of the pivot table.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Field : EJTagHelper
    {
        /// <summary>
        /// Sets or gets the name of the field that is to be bound in to row axis .
        /// </summary>
        [JsonProperty("fieldName")]
        [DefaultValue("")]
        public string FieldName { get; set; } = "";

        /// <summary>
        /// Holds the pivot field caption name.
        /// </summary>
        [JsonProperty("fieldCaption")]
        [DefaultValue("")]
        public string FieldCaption { get; set; } = "";

        /// <summary>
        /// Sets or gets the Is namedset value.
        /// </summary>
        [JsonProperty("isNamedSets")]
        [DefaultValue(false)]
        public bool IsNamedSets { get; set; } = false;

        /// <summary>
        /// Sets or gets the is calculated field.
        /// </summary>
        [JsonProperty("isCalculatedField")]
        [DefaultValue(false)]
        public bool IsCalculatedField { get; set; } = false;

        /// <summary>
        /// sets and gets the Measures
        /// </summary>				
        [JsonProperty("measures")]
        [DefaultValue(null)]
        [Bindable(true)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public List<MeasuresItems> Measures { get; set; } = new List<MeasuresItems>();

        /// <summary>
        /// sets or gets the cell format for the field.
        /// </summary>       
        [JsonProperty("format")]
        [DefaultValue("")]
        public string Format { get; set; } = "";

        /// <summary>
        /// Gets or Sets the showSubTotal of the pivot table.
        /// </summary>
        [JsonProperty("showSubTotal")]
        [DefaultValue(true)]
        public bool ShowSubTotal { get; set; } = true;

        /// <summary>
        /// Sets and gets the format string for the field.
        /// </summary>
        [DefaultValue("")]
        [JsonProperty("formatString")]
        public string FormatString { get; set; } = "";

        /// <summary>
        /// Sets and gets the formula of the calculated field.
        /// </summary>
        [JsonProperty("formula")]
        [DefaultValue("")]
        public string Formula { get; set; } = "";

        /// <summary>
        /// sets and gets the sort order of the field.
        /// </summary>        
        [JsonProperty("sortOrder")]
        [JsonConverter(typeof(StringEnumConverter))]
        [DefaultValue(SortOrder.Ascending)]
        public SortOrder SortOrder { get; set; } = SortOrder.Ascending;

        /// <summary>
        /// sets the goup the field by row, column or value.
        /// </summary>        
        [JsonProperty("axis")]
        [JsonConverter(typeof(StringEnumConverter))]
        [DefaultValue(AxisName.Rows)]
        public AxisName Axis { get; set; } = AxisName.Rows;



        /// <summary>
        /// sets and gets the summary type of the field.
        /// </summary>
        [JsonProperty("summaryType")]
        [JsonConverter(typeof(StringEnumConverter))]
        [DefaultValue(PivotSummaryType.Sum)]
        public PivotSummaryType SummaryType { get; set; } = PivotSummaryType.Sum;

        /// <summary>
        /// filters the pivot table based on the preferences.
        /// </summary>        
        [JsonProperty("filterItems")]
        [Bindable(true)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public FilterItems FilterItems { get; set; }

        /// <summary>
        /// Sets and gets the Advanced Filters.
        /// </summary>
        [JsonProperty("advancedFilter")]
        [Bindable(true)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public List<AdvancedFilter> AdvancedFilter { get; set; }

        /// <summary>
        /// Sets and gets the Drilled Items.
        /// </summary>
        [JsonProperty("drilledItems")]
        [Bindable(true)]
        [DefaultValue(null)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public List<List<string>> DrilledItems { get; set; } = new List<List<string>>();
    }


    #endregion

    #region FilterItems

    /// <summary>
    /// Sets the filter type for the particular field.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class FilterItems
    {
        /// <summary>
        /// Sets and gets the values of the field that are to be filtered.
        /// </summary>
        [JsonProperty("values")]
        [Browsable(false)]
        [DefaultValue(null)]
        public List<string> Values { get; set; } = new List<string>();

        /// <summary>
        /// Sets and gets the type of the filter need to be performed.
        /// </summary>
        [JsonProperty("filterType")]
        [JsonConverter(typeof(StringEnumConverter))]
        [DefaultValue(PivotFilterType.Include)]
        public PivotFilterType FilterType { get; set; }
    }
    #endregion

    #region AdvancedFilter

    /// <summary>
    /// Sets the advanced filter condition for the particular field.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class AdvancedFilter : EJTagHelper
    {
        /// <summary>
        /// These backing fields let the operator getters ignore values that do not match the
        /// current AdvancedFilterType.
        /// </summary>
        private PivotGridValueFilterOptions valueFilterOperator;
        private PivotGridLabelFilterOptions labelFilterOperator;

        /// <summary>
        /// Sets and gets the Name of the AdvancedFilter.
        /// </summary>
        [JsonProperty("name")]
        [DefaultValue(null)]
        public string Name { get; set; } = String.Empty;

        /// <summary>
        /// Sets and gets the MeasureName of the AdvancedFilter.
        /// </summary>
        [JsonProperty("measure")]
        [DefaultValue(null)]
        public string MeasureName { get; set; } = String.Empty;

        /// <summary>
        /// Sets the value-based filtration criteria for a field.
        /// </summary>
        [JsonProperty("valueFilterOperator")]
        [Bindable(false)]
        [JsonConverter(typeof(StringEnumConverter))]
        [DefaultValue(PivotGridValueFilterOptions.None)]
        public PivotGridValueFilterOptions ValueFilterOperator
        {
            // The getter returns the stored operator while the type is ValueFilter, and the enum
            // default otherwise.
            get {
                return AdvancedFilterType == PivotGridAdvancedFilterType.ValueFilter ? valueFilterOperator : default(PivotGridValueFilterOptions);
            }

            set {
                // The assignment is always stored, so the order in which AdvancedFilterType and
                // this property are set, including JSON key order, does not matter.
                valueFilterOperator = value;
            }
        }

        /// <summary>
        /// Sets the label-based filtration criteria for a field.
        /// </summary>
        [JsonProperty("labelFilterOperator")]
        [Bindable(false)]
        [JsonConverter(typeof(StringEnumConverter))]
        [DefaultValue(PivotGridLabelFilterOptions.None)]
        public PivotGridLabelFilterOptions LabelFilterOperator {
            // The getter returns the stored label operator while the type is LabelFilter, and the
            // enum default otherwise.
            get{
                return AdvancedFilterType == PivotGridAdvancedFilterType.LabelFilter ? labelFilterOperator : default(PivotGridLabelFilterOptions);
            }

            set { 
                // The same rule applies here: the value is always stored and is exposed only
                // while AdvancedFilterType is LabelFilter.
                labelFilterOperator = value;
                }
            }   

        /// <summary>
        /// Sets the advanced filter type.
        /// </summary>
        [JsonProperty("advancedFilterType")]
        [JsonConverter(typeof(StringEnumConverter))]
        [Bindable(false)]
        [DefaultValue(PivotGridAdvancedFilterType.None)]
        public PivotGridAdvancedFilterType AdvancedFilterType { get; set; }

        /// <summary>
        /// Sets and gets the values of the field that are to be filtered.
        /// </summary>
        [JsonProperty("values")]
        [Browsable(false)]
        [DefaultValue(null)]
        public List<string> Values { get; set; } = new List<string>();
    }
    #endregion

    #region DrillMembers

    /// <summary>
    /// Sets the filter type for the particular field.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class DrillMembers
    {
        /// <summary>
        /// Sets and gets the values of the field that are to be filtered.
        /// </summary>
        [JsonProperty("values")]
        [Browsable(false)]
        [DefaultValue(null)]
        public DrillValues DrillValues { get; set; } = new DrillValues();
    }
    #endregion

    #region DrillValues

    /// <summary>
    /// Serializable and the type converter match the other nested settings classes, so drill values
    /// can be persisted and edited the same way.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class DrillValues
    {
        /// <summary>
        /// Sets and gets the values of the field that are to be filtered drilled.
        /// </summary>
        [JsonProperty("values")]
        [Browsable(false)]
        [DefaultValue(null)]
        public List<string> Values { get; set; } = new List<string>();
    }
    #endregion
}
