using Syncfusion.Dashboard.JavaScript.Shared;

namespace Syncfusion.Dashboard.JavaScript
{
    public class PivotControl
    {

    }

    /// <summary>
    /// Sets the client side events of the PivotTreeMap.
    /// </summary>
    public class PivotTreeMapClientSideEventsBuilder
    {
        /// <summary>
        /// Holds the caller's properties object by reference, and every setter writes straight into
        /// it. Repeated calls overwrite only the handler they name, and there is nothing to copy
        /// back.
        /// </summary>
        private Models.PivotTreeMapProperties pivotTreeMapModel;

        public PivotTreeMapClientSideEventsBuilder(Syncfusion.Dashboard.JavaScript.Models.PivotTreeMapProperties pivotTreeMapProp)
        {
            this.pivotTreeMapModel = pivotTreeMapProp;
        }
        public PivotTreeMapClientSideEventsBuilder Load(string load)
        {
            // Each handler is stored as the given string, null included, and this is returned so
            // calls can be chained.
            pivotTreeMapModel.Load = load;
            return this;
        }
        /// <summary>
        /// Define callback for TreeMap before service invoke
        /// </summary>
        public PivotTreeMapClientSideEventsBuilder BeforeServiceInvoke(string beforeServiceInvoke)
        {
            pivotTreeMapModel.BeforeServiceInvoke = beforeServiceInvoke;
            return this;
        }

        /// <summary>
        /// Define callback for TreeMap after service invoke
        /// </summary>
        public PivotTreeMapClientSideEventsBuilder AfterServiceInvoke(string afterServiceInvoke)
        {
            pivotTreeMapModel.AfterServiceInvoke = afterServiceInvoke;
            return this;
        }

        /// <summary>
        /// Define callback for Pivot treemap drill success
        /// </summary>
        public PivotTreeMapClientSideEventsBuilder DrillSuccess(string drillSuccess)
        {
            pivotTreeMapModel.DrillSuccess = drillSuccess;
            return this;
        }
        /// <summary>
        /// RenderComplete  callback
        /// </summary>
        public PivotTreeMapClientSideEventsBuilder RenderComplete(string renderComplete)
        {
            pivotTreeMapModel.RenderComplete = renderComplete;
            return this;
        }

        /// <summary>
        /// RenderFailure  callback stores the javascript function, which then to be executed when RenderFailure fails.
        /// </summary>
        public PivotTreeMapClientSideEventsBuilder RenderFailure(string renderFailure)
        {
            pivotTreeMapModel.RenderFailure = renderFailure;
            return this;
        }
        /// <summary>
        /// RenderSuccess on this callback is invoked when the desired operation is succeeded.
        /// </summary>
        public PivotTreeMapClientSideEventsBuilder RenderSuccess(string renderSuccess)
        {
            pivotTreeMapModel.RenderSuccess = renderSuccess;
            return this;
        }

        /// <summary>
        /// Destroy event action name
        /// </summary>
        public PivotTreeMapClientSideEventsBuilder Destroy(string destroy)
        {
            // The destroy handler goes through the same builder as the other events and is stored
            // the same way.
            pivotTreeMapModel.Destroy = destroy;
            return this;
        }


    }
}
