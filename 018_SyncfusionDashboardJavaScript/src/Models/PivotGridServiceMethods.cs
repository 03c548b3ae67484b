namespace Syncfusion.Dashboard.JavaScript.Models
{
    using Shared;
    using Shared.Serializer;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using Web;
    using JavaScript;

    /// <summary>
    /// Holds the names of the server actions the grid calls, one per operation, each sent under its
    /// JSON key.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PivotGridServiceMethods  
    {
        #region Fields

        /// <summary>
        /// Each initial value below must match its property's DefaultValue attribute; changing one
        /// without the other makes the untouched default look like a user setting.
        /// </summary>
        private string initialize = "InitializeGrid";

        
        private string drilldown = "DrillGrid";

        
		/// <summary>
		/// The field is named after the JSON key "exportPivotGrid", while the property is Export;
		/// renaming either must keep the key, since that is what the client reads.
		/// </summary>
		private string exportPivotGrid = "Export";

        
        private string paging = "Paging";

        
        private string fetchMembers = "FetchMembers";

        
        private string nodeStateModified = "NodeStateModified";

        
        private string nodeDropped = "NodeDropped";
		
        private string filtering = "Filtering";

        
		private string sorting = "Sorting";
		
        private string deferUpdate = "DeferUpdate";

        /// <summary>
        /// Declared with the other fields, but its property sits outside the Public Properties
        /// region below.
        /// </summary>
        private string calculatedField = "CalculatedField";
        #endregion


        #region Public Properties

        /// <summary>Gets or sets denotes the client side initializing event of the grid. Default value for the "Initialize" property is="InitializeGrid".</summary>
        /// <value>It accepts JavaScript string value.</value>
        /// <seealso cref="GridServiceMethods.Initialize"/>
        [JsonProperty("initialize")]
        [Browsable(true)]
        [NotifyParentProperty(true)]
        [DefaultValue("InitializeGrid")]
        public string Initialize
        {
            // The setter does no check, so null or an empty string is stored as given and
            // serialized as is.
            get
            {
                return this.initialize;
            }

            set
            {
                this.initialize = value;
            }
        }

        /// <summary>Gets or sets value that indicates the client side drilldown event of the grid. Default value for the "DrillDown" property is="DrillGrid".</summary>
        /// <value>It accepts JavaScript string value.</value>
        /// <seealso cref="GridServiceMethods.DrillDown"/>
        [JsonProperty("drillDown")]
        [Browsable(true)]
        [NotifyParentProperty(true)]
        [DefaultValue("DrillGrid")]
        public string Drilldown
        {
            get
            {
                return this.drilldown;
            }

            set
            {
                this.drilldown = value;
            }
        }

        /// <summary>
        /// Only this property uses the compact accessor form; it behaves the same as the others.
        /// </summary>
        [JsonProperty("exportPivotGrid")]
        [Browsable(true)]
        [NotifyParentProperty(true)]
        [DefaultValue("Export")]
        public string Export
        {
            get { return this.exportPivotGrid; }
            set { this.exportPivotGrid = value; }
        }

        /// <summary>Gets or sets denotes the client side paging event of grid. Default value for the "Paging" property is="Paging".</summary>
        /// <value>It accepts JavaScript string value.</value>
        /// <seealso cref="GridServiceMethods.Paging"/>
        [JsonProperty("paging")]
        [Browsable(true)]
        [NotifyParentProperty(true)]
        [DefaultValue("Paging")]
        public string Paging
        {
            get
            {
                return this.paging;
            }

            set
            {
                this.paging = value;
            }
        }

        /// <summary>Gets or sets denotes the client side fetch members event of the grid. Default value for the "FetchMembers" property is="FetchMembers".</summary>
        /// <value>It accepts JavaScript string value.</value>
        /// <seealso cref="GridServiceMethods.FetchMembers"/>
        [JsonProperty("fetchMembers")]
        [Browsable(true)]
        [NotifyParentProperty(true)]
        [DefaultValue("FetchMembers")]
        public string FetchMembers
        {
            get
            {
                return this.fetchMembers;
            }

            set
            {
                this.fetchMembers = value;
            }
        }

        /// <summary>Gets or sets value that indicates the client side nodestate mofied event of the grid. Default value for the "NodeStateModified" property is="NodeStateModified".</summary>
        /// <value>It accepts JavaScript string value.</value>
        /// <seealso cref="GridServiceMethods.NodeStateModified"/>
        [JsonProperty("nodeStateModified")]
        [Browsable(true)]
        [NotifyParentProperty(true)]
        [DefaultValue("NodeStateModified")]
        public string NodeStateModified
        {
            get
            {
                return this.nodeStateModified;
            }

            set
            {
                this.nodeStateModified = value;
            }
        }
        
        /// <summary>Gets or sets value that indicates the client side node dropped event of the grid. Default value for the "NodeDropped" property is="NodeDropped".</summary>
        /// <value>It accepts JavaScript string value.</value>
        /// <seealso cref="GridServiceMethods.NodeDropped"/>
        [JsonProperty("nodeDropped")]
        [Browsable(true)]
        [NotifyParentProperty(true)]
        [DefaultValue("NodeDropped")]
        public string NodeDropped
        {
            get
            {
                return this.nodeDropped;
            }

            set
            {
                this.nodeDropped = value;
            }
        }

        /// <summary>Gets or sets denotes the filtering event of grid. Default value for the "Filtering" property is="Filtering".</summary>
        /// <value>It accepts JavaScript string value.</value>
        /// <seealso cref="GridServiceMethods.Filtering"/>
        [JsonProperty("filtering")]
        [Browsable(true)]
        [NotifyParentProperty(true)]
        [DefaultValue("Filtering")]
        public string Filtering
        {
            get
            {
                return this.filtering;
            }

            set
            {
                this.filtering = value;
            }
        }

        /// <summary>Gets or sets a value that indicates the data sorting event of grid. Default value for the "Sorting" property is="Sorting".</summary>
        /// <value>It accepts JavaScript string value.</value>
        /// <seealso cref="GridServiceMethods.Sorting"/>
        [JsonProperty("sorting")]
        [Browsable(true)]
        [NotifyParentProperty(true)]
        [DefaultValue("Sorting")]
        public string Sorting
        {
            get
            {
                return this.sorting;
            }

            set
            {
                this.sorting = value;
            }
        }

        /// <summary>Gets or sets value that indicates the deferupdate event of the grid. Default value for the "DeferUpdate" property is="DeferUpdate".</summary>
        /// <value>It accepts JavaScript string value.</value>
        /// <seealso cref="GridServiceMethods.DeferUpdate"/>
        [JsonProperty("deferUpdate")]
        [Browsable(true)]
        [NotifyParentProperty(true)]
        [DefaultValue("DeferUpdate")]
        public string DeferUpdate
        {
            get
            {
                return this.deferUpdate;
            }

            set
            {
                this.deferUpdate = value;
            }
        }

        #endregion

        /// <summary>Gets or sets value that indicates the client calculatedField DialogOpen event of the grid. Default value for the "CalculatedField" property is="CalculatedField".</summary>
        /// <value>It accepts JavaScript string value.</value>
        /// <seealso cref="GridServiceMethods.CalculatedField"/>
        [JsonProperty("calculatedField")]
        [Browsable(true)]
        [NotifyParentProperty(true)]
        [DefaultValue("CalculatedField")]
        public string CalculatedField
        {
            get
            {
                return this.calculatedField;
            }

            set
            {
                this.calculatedField = value;
            }
        }
    }
}
