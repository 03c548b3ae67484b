using Syncfusion.Dashboard.JavaScript.Base;

using Syncfusion.Dashboard.JavaScript;
using Syncfusion.Dashboard.JavaScript.Models;
using Syncfusion.Dashboard.JavaScript.DataVisualization.Models;
using System;
using System.Web;

using Syncfusion.Dashboard.JavaScript.Olap.Models;
namespace Syncfusion.Dashboard.JavaScript.Olap
{
    /// <summary>
    /// Gauge events
    /// </summary>
	public  class PivotGaugeClientSideEventsBuilder
    {
        
        /// <summary>
        /// Every setter on this builder writes straight into this shared model, so handlers set
        /// here show up on the gauge that owns the model and not on a copy.
        /// </summary>
        PivotGaugeProperties pivotGaugeModel;

        /// <summary>
        /// Initializes a new instance of the EventsBuilder class for PivotGauge.
        /// </summary>
        /// <param name="pivotGaugeProp">Accepts the PivotGaugeProperties</param>
		public PivotGaugeClientSideEventsBuilder(PivotGaugeProperties pivotGaugeProp)
		{
	
            // The reference is kept as given, without a copy. A null model only fails later, at
            // the first setter call.
            pivotGaugeModel = pivotGaugeProp;

		}
        /// <summary>
        /// Allows you to perform some action before invoking a service.
        /// </summary>
        /// <param name="beforeServiceInvoke">Action assigned for BeforeServiceInvoke method</param>
		 public PivotGaugeClientSideEventsBuilder BeforeServiceInvoke(string beforeServiceInvoke)
         {
            pivotGaugeModel.BeforeServiceInvoke = beforeServiceInvoke;
            			return this;
		}

         /// <summary>
         /// Sets the script run after a service call returns. Like every method here it returns
         /// this, so calls can be chained.
         /// </summary>
         public PivotGaugeClientSideEventsBuilder AfterServiceInvoke(string afterServiceInvoke)
         {
            // The value is stored as text naming or holding the client script. Nothing is checked
            // here, and a later call overwrites an earlier one.
            pivotGaugeModel.AfterServiceInvoke = afterServiceInvoke;
            			return this;
		}

        /// <summary>
        /// Occurs when widget is created successfully.
        /// </summary>
        /// <param name="renderSuccess">Action assigned for RenderSuccess method</param>
		public PivotGaugeClientSideEventsBuilder RenderSuccess(string renderSuccess)
        {
            // Only the last value assigned for each event is kept; handlers are replaced, never
            // combined.
            pivotGaugeModel.RenderSuccess = renderSuccess;
		return this;
		}

        /// <summary>
        /// Occurs when all the report contents are completely refreshed.
        /// </summary>
        /// <param name="renderComplete">Action assigned for RenderComplete method</param>
		public PivotGaugeClientSideEventsBuilder RenderComplete(string renderComplete)
        {
            pivotGaugeModel.RenderComplete = renderComplete;
		return this;
		}

        /// <summary>
        /// Occurs when when fetching the report failed.
        /// </summary>
        /// <param name="renderFailure">Action assigned for RenderFailure method</param>
		public PivotGaugeClientSideEventsBuilder RenderFailure(string renderFailure)
        {
            pivotGaugeModel.RenderFailure = renderFailure;
		return this;
		}

        /// <summary>
        /// Occurs when each time a tick drawn.
        /// </summary>
        /// <param name="drawTicks">Action assigned for DrawTicks method</param>
		public PivotGaugeClientSideEventsBuilder DrawTicks(string drawTicks)
        {
            // DrawTicks and the other Draw handlers below are stored on properties that
            // PivotGaugeProperties inherits from CircularGaugeProperties.
            pivotGaugeModel.DrawTicks = drawTicks;
		return this;
		}

        /// <summary>
        /// Occurs when each time a label rendered.
        /// </summary>
        /// <param name="drawLabels">Action assigned for DrawLabels method</param>
		public PivotGaugeClientSideEventsBuilder DrawLabels(string drawLabels)
        {
            pivotGaugeModel.DrawLabels = drawLabels;
		return this;
		}

        /// <summary>
        /// Occurs when each time a pointer cap drawn.
        /// </summary>
        /// <param name="drawPointerCap">Action assigned for DrawPointerCap method</param>
		public PivotGaugeClientSideEventsBuilder DrawPointerCap(string drawPointerCap)
        {
            pivotGaugeModel.DrawPointerCap = drawPointerCap;
		return this;
		}

        /// <summary>
        /// Occurs when each time a range bar drawn.
        /// </summary>
        /// <param name="drawRange">Action assigned for DrawRange method</param>
		public PivotGaugeClientSideEventsBuilder DrawRange(string drawRange)
        {
            pivotGaugeModel.DrawRange = drawRange;
		return this;
		}

        /// <summary>
        /// Occurs when each time the custom label properties are drawn.
        /// </summary>
        /// <param name="drawCustomLabel">Action assigned for DrawCustomLabel method</param>
		public PivotGaugeClientSideEventsBuilder DrawCustomLabel(string drawCustomLabel)
        {
            pivotGaugeModel.DrawCustomLabel = drawCustomLabel;
		return this;
		}

        /// <summary>
        /// Occurs when each time an annotation is occurs.
        /// </summary>
        /// <param name="drawIndicators">Action assigned for DrawIndicators method</param>
		public PivotGaugeClientSideEventsBuilder DrawIndicators(string drawIndicators)
        {
            pivotGaugeModel.DrawIndicators = drawIndicators;
		return this;
		}

        /// <summary>
        /// Occurs when each time the pointer is clicked.
        /// </summary>
        /// <param name="mouseClick">Action assigned for MouseClick method</param>
		public PivotGaugeClientSideEventsBuilder MouseClick(string mouseClick)
        {
            // The mouse handlers are stored the same way. Passing null clears a handler set
            // before.
            pivotGaugeModel.MouseClick = mouseClick;
		return this;
		}

        /// <summary>
        /// Occurs when each time the pointer is moved.
        /// </summary>
        /// <param name="mouseClickMove">Action assigned for MouseClickMove method</param>
		public PivotGaugeClientSideEventsBuilder MouseClickMove(string mouseClickMove)
        {
            pivotGaugeModel.MouseClickMove = mouseClickMove;
		return this;
		}

        /// <summary>
        /// Occurs when each time the pointer is clicked up.
        /// </summary>
        /// <param name="mouseClickUp">Action assigned for MouseClickUp method</param>
		public PivotGaugeClientSideEventsBuilder MouseClickUp(string mouseClickUp)
        {
            pivotGaugeModel.MouseClickUp = mouseClickUp;
		return this;
		}

        /// <summary>
        /// Occurs when widget is destroyed.
        /// </summary>
        /// <param name="destroy">Action assigned for Destroy method</param>
		public PivotGaugeClientSideEventsBuilder Destroy(string destroy)
        {
            // Passing null clears the destroy handler, which leaves the model property at its null
            // default.
            pivotGaugeModel.Destroy = destroy;
		return this;
		}

        /// <summary>
        /// Occurs when widget is created.
        /// </summary>
        /// <param name="load">Action assigned for Load method</param>
		public PivotGaugeClientSideEventsBuilder Load(string load)
        {
            pivotGaugeModel.Load = load;
		return this;
		}

	}
}
