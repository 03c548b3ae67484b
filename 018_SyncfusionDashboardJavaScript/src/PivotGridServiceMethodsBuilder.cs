namespace Syncfusion.Dashboard.JavaScript
{
    /// <summary>
    /// PivotGridServiceMethodsBuilder is a class used to performs server operation for the PivotGrid.
    /// </summary>
    public class PivotGridServiceMethodsBuilder
    {
        /// <summary>
        /// The constructor replaces this default, so the builder only writes to the object it was
        /// given.
        /// </summary>
        private Models.PivotGridServiceMethods serviceMethodSettings = new Models.PivotGridServiceMethods();
        public PivotGridServiceMethodsBuilder(Models.PivotGridServiceMethods serviceMethodSettings)
        {
            this.serviceMethodSettings = serviceMethodSettings;
        }

        /// <summary>
        /// Specifies the service method settings for initialize the PivotGrid.  
        /// </summary>
        /// <param name="initialize">Specify the string value</param>
        /// <returns>PivotGridServiceMethodsBuilder</returns>
        public PivotGridServiceMethodsBuilder Initialize(string initialize)
        {
            // Each value is a service method name, stored as given. Nothing checks that such a
            // method exists.
            this.serviceMethodSettings.Initialize = initialize;
            return this;
        }

        /// <summary>
        /// Specifies the service method settings for performing drill up and down operation in the PivotGrid control.  
        /// </summary>
        /// <param name="drilldown">Specify the string value</param>
        /// <returns>PivotGridServiceMethodsBuilder</returns>
        public PivotGridServiceMethodsBuilder Drilldown(string drilldown)
        {
            this.serviceMethodSettings.Drilldown = drilldown;
            return this;
        }

        /// <summary>
        /// Specifies the settings for performing export the PivotGrid.  
        /// </summary>
        /// <param name="exportPivotGrid">Specify the string value</param>
        /// <returns>PivotGridServiceMethodsBuilder</returns>
        public PivotGridServiceMethodsBuilder Export(string exportPivotGrid)
        {
            // One name is used for export. The export format is not chosen here.
            this.serviceMethodSettings.Export = exportPivotGrid;
            return this;
        }

        /// <summary>
        /// Specifies the settings for performing paging operation.
        /// </summary>
        /// <param name="paging">Specify the string value</param>
        /// <returns>PivotGridServiceMethodsBuilder</returns>
        public PivotGridServiceMethodsBuilder Paging(string paging)
        {
            this.serviceMethodSettings.Paging = paging;
            return this;
        }

        /// <summary>
        /// Specifies the settings for performing fetching members for filtering or drilling members.
        /// </summary>
        /// <param name="fetchMembers">Specify the string value</param>
        /// <returns>PivotGridServiceMethodsBuilder</returns>
        public PivotGridServiceMethodsBuilder FetchMembers(string fetchMembers)
        {
            this.serviceMethodSettings.FetchMembers = fetchMembers;
            return this;
        }

        /// <summary>
        /// Specifies the settings to save and load the PivotGrid state and which are modified. 
        /// </summary>
        /// <param name="nodeStateModified">Specify the string value</param>
        /// <returns>PivotGridServiceMethodsBuilder</returns>
        public PivotGridServiceMethodsBuilder NodeStateModified(string nodeStateModified)
        {
            // As with the other names, a null or empty string is stored without checks.
            this.serviceMethodSettings.NodeStateModified = nodeStateModified;
            return this;
        }

        /// <summary>
        ///  Specifies the settings to performs sorting and filtering of fields in the PivotGrid control. 
        /// </summary>
        /// <param name="nodeDropped">Specify the string value</param>
        /// <returns>PivotGridServiceMethodsBuilder</returns>
        public PivotGridServiceMethodsBuilder NodeDropped(string nodeDropped)
        {
            // The string is stored unchanged for the drop operation.
            this.serviceMethodSettings.NodeDropped = nodeDropped;
            return this;
        }

        /// <summary>
        /// Specifies the settings for performing filtering of fields in the PivotGrid.  
        /// </summary>
        /// <param name="filtering">Specify the string value</param>
        /// <returns>PivotGridServiceMethodsBuilder</returns>
        public PivotGridServiceMethodsBuilder Filtering(string filtering)
        {
            this.serviceMethodSettings.Filtering = filtering;
            return this;
        }

        /// <summary>
        /// Specifies the settings for performing sorting of fields in the PivotGrid.  
        /// </summary>
        /// <param name="sorting">Specify the string value</param>
        /// <returns>PivotGridServiceMethodsBuilder</returns>
        public PivotGridServiceMethodsBuilder Sorting(string sorting)
        {
            this.serviceMethodSettings.Sorting = sorting;
            return this;
        }

        /// <summary>
        /// Specifies the settings for service method to update the latest data to PivotGrid without repainting it. 
        /// </summary>
        /// <param name="deferUpdate">Specify the string value</param>
        /// <returns>PivotGridServiceMethodsBuilder</returns>
        public PivotGridServiceMethodsBuilder DeferUpdate(string deferUpdate)
        {
            // Stored as a method name only. No update is triggered here.
            this.serviceMethodSettings.DeferUpdate = deferUpdate;
            return this;
        }

        /// <summary>
        /// Specifies the settings for addition of calculated fields in the PivotGrid. 
        /// </summary>
        /// <param name="calculatedField">Specify the string value</param>
        /// <returns>PivotGridServiceMethodsBuilder</returns>
        public PivotGridServiceMethodsBuilder CalculatedField(string calculatedField)
        {
            // The name is kept as a plain string, like every other entry in this builder.
            this.serviceMethodSettings.CalculatedField = calculatedField;
            return this;
        }
    }
}
