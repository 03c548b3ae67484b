namespace Syncfusion.Dashboard.JavaScript
{
    using System;
    using System.Collections.Generic;
    using System.Web;

    using Syncfusion.Dashboard.JavaScript.Models;

    #region PivotTreeMapPropertiesBuilder

    /// <summary>
    /// The builder class with fluent interface for <see cref="PivotTreeMap"/>. 
    /// </summary>
    public class PivotTreeMapPropertiesBuilder : IPropertiesBuilder, IHtmlString
    {
        #region Fields

        /// <summary>
        /// Stays null when the parameterless constructor is used, so every fluent method and Render
        /// would throw a NullReferenceException until this field is assigned from outside.
        /// </summary>
        public PivotTreeMap pivotTreeMap;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="PivotTreeMapPropertiesBuilder" /> class.
        /// </summary>
        public PivotTreeMapPropertiesBuilder(PivotTreeMap pivotTreeMap)
        {
            // Copies only the ID and the model reference into a new PivotTreeMap, so the builder
            // shares the caller's model object. Settings made through this builder therefore
            // change that model, and are also seen by anything else that holds it.
            this.pivotTreeMap = new PivotTreeMap(pivotTreeMap.ID, pivotTreeMap.PivotTreeMapModel);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PivotTreeMapPropertiesBuilder" /> class.
        /// </summary>
        public PivotTreeMapPropertiesBuilder()
        {
        }
        #endregion

        #region Fluent API

        /// <summary>
        /// Specifies the pivot treemap url value
        /// </summary>
        /// <param name="url">url of the pivot treemap</param>  

        public PivotTreeMapPropertiesBuilder Url(string url)
        {
            // Each fluent setter writes straight into the shared model and returns this builder so
            // calls can be chained. A later call to the same setter overwrites the earlier value.
            this.pivotTreeMap.PivotTreeMapModel.Url = url;
            return this;
        }

        /// <summary>
        /// Specifies pivot treemap is responsive or not
        /// </summary>
        /// <param name="isResponsive">Specifies responsiveness</param>
        public PivotTreeMapPropertiesBuilder IsResponsive(bool isResponsive)
        {
            this.pivotTreeMap.PivotTreeMapModel.IsResponsive = isResponsive;
            return this;
        }

        /// <summary>   
        ///	Sets the localization string value of the PivotTreeMap.
        /// </summary>
        /// <param name="localization">The value string of the PivotTreeMap.</param>
        public PivotTreeMapPropertiesBuilder Locale(string localization)
        {
            this.pivotTreeMap.PivotTreeMapModel.Locale = localization;
            return this;
        }

        /// <summary>   
        ///	Sets the analysis mode of pivot treemap
        /// </summary>
        /// <param name="analysisMode">The analysis mode of pivot treemap</param>     
        public PivotTreeMapPropertiesBuilder AnalysisMode(PivotAnalysisMode analysisMode)
        {
            pivotTreeMap.PivotTreeMapModel.AnalysisMode = analysisMode;
            return this;
        }

        /// <summary>   
        ///	Sets the operation mode of pivot treemap
        /// </summary>
        /// <param name="operationalMode">The Operational mode of pivot treemap</param>       
        public PivotTreeMapPropertiesBuilder OperationalMode(PivotOperationalMode operationalMode)
        {
            pivotTreeMap.PivotTreeMapModel.OperationalMode = operationalMode;
            return this;
        }

        /// <summary>
        /// Specifies the pivot datasource settings
        /// </summary>
        public PivotTreeMapPropertiesBuilder DataSource(Action<PivotDataSourceBuilder> dataSource)
        {
            // Always replaces any existing data source with a fresh one, even when the delegate is
            // null. Rows, columns, values and filters set earlier are therefore discarded, not
            // merged.
            PivotDataSource jsonDataSource = new Syncfusion.Dashboard.JavaScript.Models.PivotDataSource();
            this.pivotTreeMap.PivotTreeMapModel.DataSource = jsonDataSource;
            PivotDataSourceBuilder pivotDataSourceBuild = new PivotDataSourceBuilder(jsonDataSource);

            // A null delegate leaves the new data source at its defaults, with an empty cube, an
            // empty catalog and empty field lists.
            if (dataSource != null)
            {
                dataSource.Invoke(pivotDataSourceBuild);
            }

            return this;
        }

        /// <summary>
        /// Specifies the pivot treemap service method configuration
        /// </summary>
        public PivotTreeMapPropertiesBuilder ServiceMethodSettings(Action<PivotTreeMapServiceMethodsBuilder> servicemethodsettings)
        {

            // Like DataSource, this replaces the service method settings each time it is called,
            // so the last call wins.
            var serviceMethodSettings = new PivotTreeMapServiceMethods();
            this.pivotTreeMap.PivotTreeMapModel.ServiceMethodSettings = serviceMethodSettings;
            var servicemethod = new PivotTreeMapServiceMethodsBuilder(serviceMethodSettings);

            if (servicemethodsettings != null)
            {
                servicemethodsettings.Invoke(servicemethod);
            }

            return this;
        }

        /// <summary>   
        ///	Sets the custom object for pivot treemap.
        /// </summary>
        /// <param name="customObject">The custom data value shared to client.</param>    
        public PivotTreeMapPropertiesBuilder CustomObject(Dictionary<string, object> customObject)
        {
            pivotTreeMap.PivotTreeMapModel.CustomObject = customObject;
            return this;
        }

        /// <summary>   
        ///	Sets the client side event for pivot treemap.
        /// </summary>
        /// <param name="clientSideEvents">The event to be configured in pivot treemap</param>       
        public PivotTreeMapPropertiesBuilder ClientSideEvents(Action<PivotTreeMapClientSideEventsBuilder> clientSideEvents)
        {

            // Unlike DataSource and ServiceMethodSettings, this builder works on the existing
            // model and creates no new object, so repeated calls add to the events already
            // configured.
            PivotTreeMapClientSideEventsBuilder pivotTreeMapEventsBuilder = new PivotTreeMapClientSideEventsBuilder(this.pivotTreeMap.PivotTreeMapModel);

            if (clientSideEvents != null)
            {
                clientSideEvents.Invoke(pivotTreeMapEventsBuilder);
            }

            return this;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Renders the script element
        /// </summary>
        public void Render()
        {
            // Rendering goes through the wrapped PivotTreeMap, so only the settings applied to its
            // model appear in the output.
            pivotTreeMap.Render();
        }
        #endregion

        #region IHtmlString

        /// <summary>
        /// Returns rendered HTML string specified builder control
        /// </summary>
        /// <returns></returns>
        public string ToHtmlString()
        {
            // Returning the markup through IHtmlString lets Razor write it without HTML encoding.
            return pivotTreeMap.ToHtmlString();
        }
        #endregion
    }
    #endregion
}
