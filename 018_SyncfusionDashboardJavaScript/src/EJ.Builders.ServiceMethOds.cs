namespace Syncfusion.Dashboard.JavaScript
{
    using Models;

    /// <summary>
    /// The builder class with fluent interface for <see cref="PivotTreeMapServiceMethodsBuilder"/> class.
    /// </summary>
    public class PivotTreeMapServiceMethodsBuilder
    {
        #region Fields
        /// <summary>
        /// This default instance is always replaced by the constructor argument, so the builder
        /// edits the caller's settings object. If null is passed, the setters throw.
        /// </summary>
        private Models.PivotTreeMapServiceMethods serviceMethodSettings = new Models.PivotTreeMapServiceMethods();
        #endregion
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="PivotTreeMapServiceMethodsBuilder" /> class.
        /// </summary>
        public PivotTreeMapServiceMethodsBuilder(
            Models.PivotTreeMapServiceMethods serviceMethodSettings)
        {
            // Storing the reference, not a copy, is what lets the Initialize and Drilldown values
            // reach the model that the tree map builder attached.
            this.serviceMethodSettings = serviceMethodSettings;
        }

        #endregion
        /// <summary>   
        ///	Specifies the Initialize  definition of pivot treemap service methodsofpivot treemap service method
        /// </summary>
        /// <param name="initialize">The url to populate  treemap in server when it is loaded</param>   
        public PivotTreeMapServiceMethodsBuilder Initialize(string initialize)
        {
            // The value is stored exactly as given, with no check for null or empty. Calling the
            // method again overwrites the previous value.
            serviceMethodSettings.Initialize = initialize;
            return this;
        }
        /// <summary>
        /// Specifies the url to populate pivot treemap in server when drilldown is performed
        /// </summary>
        /// <param name="drilldown">The path to populate pivot treemap in server when drilldown is performed</param>
        public PivotTreeMapServiceMethodsBuilder Drilldown(string drilldown)
        {
            serviceMethodSettings.Drilldown = drilldown;
            return this;
        }

    }
}
