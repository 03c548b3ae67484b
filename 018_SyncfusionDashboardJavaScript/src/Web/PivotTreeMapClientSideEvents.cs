namespace Syncfusion.Dashboard.JavaScript.Web
{
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class PivotTreeMapClientSideEvents
    {
        /// <summary>
        /// Triggers before invoking the partial view rendering service also for postback.
        /// <see cref="PivotTreeMapProperties.BeforeServiceInvoke"/>
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.NotifyParentProperty(true)]
        public string BeforeServiceInvoke { get; set; }

        /// <summary>
        /// Triggers when the request has been successfully accomplished.
        /// <see cref="PivotTreeMapProperties.AfterServiceInvoke"/>
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.NotifyParentProperty(true)]
        public string AfterServiceInvoke { get; set; }

        /// <summary>
        /// Triggers when the drilling process is complete.
        /// <see cref="PivotTreeMapProperties.DrillSuccess"/>
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.NotifyParentProperty(true)]
        public string DrillSuccess { get; set; }

        /// <summary>
        /// Triggers when a partial view of treemap widget loaded.
        /// <see cref="PivotTreeMapProperties.Load"/>
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.NotifyParentProperty(true)]
        public string Load { get; set; }

        /// <summary>
        /// Triggers when a partial view of treemap widget destroyed.
        /// <see cref="PivotTreeMapProperties.Destroy"/>
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.NotifyParentProperty(true)]
        public string Destroy { get; set; }
        /// <summary>
        /// Triggers when a treemap control rendering is completed.
        /// <see cref="PivotTreeMapProperties.RenderComplete"/>
        /// </summary>
        
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.NotifyParentProperty(true)]
        public string RenderComplete { get; set; }
        /// <summary>
        /// Triggers when a widget is successfully rendering.
        /// <see cref="PivotTreeMapProperties.RenderSuccess"/>
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.NotifyParentProperty(true)]
        public string RenderSuccess { get; set; }
        /// <summary>
        /// Triggers while widget creation has failed.
        /// <see cref="PivotTreeMapProperties.RenderFailure"/>
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.NotifyParentProperty(true)]
        public string RenderFailure { get; set; }
        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="propModel">The property model.</param>
        /// <param name="events">The events.</param>
        /// <returns></returns>
        public Models.PivotTreeMapProperties SetValues(Models.PivotTreeMapProperties propModel, PivotTreeMapClientSideEvents events)
        {
            // Every handler is overwritten, including with null, so any event left unset in the
            // source clears the model's value.
            propModel.BeforeServiceInvoke = events.BeforeServiceInvoke;
            propModel.AfterServiceInvoke = events.AfterServiceInvoke;
            propModel.DrillSuccess = events.DrillSuccess;
            propModel.Load = events.Load;
            propModel.Destroy = events.Destroy;
            propModel.RenderComplete = events.RenderComplete;
            propModel.RenderFailure = events.RenderFailure;
            propModel.RenderSuccess = events.RenderSuccess;
            return propModel;
        }
    }
}
