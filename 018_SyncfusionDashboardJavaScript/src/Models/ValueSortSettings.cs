namespace Syncfusion.Dashboard.JavaScript.Models
{
    using Shared;
    using Shared.Serializer;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using Web;
    using JavaScript;

    /// <summary>
    /// Unlike the two other classes, this one has no ExpandableObjectConverter, so a property grid
    /// shows it as a single value rather than expanding its members.
    /// </summary>
    public class ValueSortSettings 
    {
        #region Fields

        

        /// <summary>
        /// Both strings start empty rather than null, matching DefaultValue(""), so an untouched
        /// instance serializes the same as one set to the default.
        /// </summary>
        private string headerDelimiters = string.Empty;


        private string headerText = string.Empty;


        /// <summary>
        /// Starts as Ascending to agree with the DefaultValue attribute on SortOrder.
        /// </summary>
        private SortOrder sortOrder = SortOrder.Ascending;

        #endregion
        #region Public Properties

       ///<summary>
       ///Gets or sets a value that denotes header text used in value sorting.Default value for the "HeaderText" is String.Empty.
       ///</summary>
       ///<value>It accepts string.</value>
        /// <seealso cref="ValueSortSettings.HeaderText"/>
       ///<example> 
       /// @{
       ///Html.EJ().Pivot<MyModel>("PivotGrid")
       ///.ClientSideEvents(events=>events.AggregationInfo("Model.onAggregation"))
       ///.Render()
       /// }
       ///
       /// Model:
       /// [HttpPost]
       ///function onAggregation(args) {
       ///var headerSetting = {};
       ///headerSetting.headerText = "Mountain-100 Silver, 44";
       ///headerSetting.headerDelimiters = "|";
       ///headerSetting.sortOrder = ej.PivotAnalysis.SortOrder.Descending;
       ///headerArray.push(headerSetting);
       ///args.valueSortSettings = {         
       ///headerText: "Mountain-100 Silver, 44", 
       ///headerDelimiters: "|",    
       ///sortOrder: 2 
       ///}
       /// </example>
        [JsonProperty("headerText")]
        [Browsable(true)]
        [DefaultValue("")]
        
        public string HeaderText
        {
            get
            {
                return this.headerText;
            }

            set
            {
                this.headerText = value;
            }
        }

        /// <summary>
        ///Gets or sets the header delimiters to sort measures.
        ///</summary>
        /// <value>It accepts string.</value>
        /// <seealso cref="ValueSortSettings.HeaderDelimiters"/>
        /// <example> 
        /// In the following sample shows how to set header delimiter in PivotGrid.
        /// @{
        ///Html.EJ().Pivot<MyModel>("PivotGrid")
        ///.ClientSideEvents(events=>events.AggregationInfo("Model.onAggregation"))
        ///.Render()
        /// }
        ///
        /// Model:
        /// [HttpPost]
        ///function onAggregation(args) {
        /// var headerSetting = {};
        /// headerSetting.headerText = "Mountain-100 Silver, 44";
        /// headerSetting.headerDelimiters = "|";
        /// headerSetting.sortOrder = ej.PivotAnalysis.SortOrder.Descending;
        /// headerArray.push(headerSetting);
        /// args.valueSortSettings = {         
        ///  headerText: "storeData_2010 storeData_Category_Road storeData_Product Name_Mountain-100 Silver, 44|storeData_Value", 
        ///  headerDelimiters: "|",       
        ///  sortOrder: ej.PivotAnalysis.SortOrder.Descending 
        ///}
        ///}
        /// </example>
        [JsonProperty("headerDelimiters")]
        [Browsable(true)]
        [DefaultValue("")]
        
        public string HeaderDelimiters
        {
            get
            {
                return this.headerDelimiters;
            }

            set
            {
                this.headerDelimiters = value;
            }
        }

        /// <summary>
        /// Gets or sets the type of sorting to display the dimensions.Default value for the "SortOrder" is SortOrder.Ascending.
        /// </summary>
        /// <value>
        /// Accepts the enum values of SortOrder
        /// </value>
        /// <example> 
        /// In the following sample shows how to set sort order in PivotGrid.
        /// @{
        ///Html.EJ().Pivot<MyModel>("PivotGrid")
        ///.ClientSideEvents(events=>events.AggregationInfo("Model.onAggregation"))
        ///.Render()
        /// }
        ///
        /// Model:
        /// [HttpPost]
        ///function onAggregation(args) {
        ///var headerSetting = {};
        ///headerSetting.headerText = "Mountain-100 Silver, 44";
        ///headerSetting.headerDelimiters = "|";
        ///headerSetting.sortOrder = ej.PivotAnalysis.SortOrder.Descending;
        ///headerArray.push(headerSetting);
        ///args.valueSortSettings = { 
        ///  sortOrder: ej.PivotAnalysis.SortOrder.Descending,       
        ///  headerText: "storeData_2010 storeData_Category_Road storeData_Product Name_Mountain-100 Silver, 44|storeData_Value", 
        ///  headerDelimiters: "|"      
        ///}
        ///}
        /// </example>
        [JsonProperty("sortOrder")]
        [JsonConverter(typeof(StringEnumConverter))]
        [DefaultValue(SortOrder.Ascending)]
        
        public SortOrder SortOrder
        {
            get
            {
                return this.sortOrder;
            }

            set
            {
                this.sortOrder = value;
            }
        }

        #endregion
    }
}
