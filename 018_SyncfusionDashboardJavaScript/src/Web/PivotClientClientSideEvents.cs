/*
 * Holds the client-side event handler names for a PivotClient as designer-visible string
 * properties, one for each of thirteen events. SetValues copies every one of them onto a
 * PivotClientProperties model and hands that same model back.
 */
using System.ComponentModel;
using System.Web.UI.Design;
using System.Web.UI;
using System.ComponentModel.Design;

namespace Syncfusion.Dashboard.JavaScript.Web
{
    using Syncfusion.Dashboard.JavaScript.Base;
    using Syncfusion.Dashboard.JavaScript;
    using Syncfusion.Dashboard.JavaScript.Models;
    /// <summary>
	/// This class provides an event to be handled when the PivotClient event occurs.
    /// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class PivotClientClientSideEvents
	{
		
		/// <summary>
		/// Browsable lists the property in the designer's property grid. NotifyParentProperty tells
		/// the expandable parent object when the value changes, so edits show up under the owning
		/// control's property.
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		public string BeforeServiceInvoke { get; set; }
		
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		public string AfterServiceInvoke { get; set; }
		
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		public string Load { get; set; }
		
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		public string ChartLoad { get; set; }
		
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		public string TreeMapLoad { get; set; }
		
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		public string RenderSuccess { get; set; }
		
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		public string RenderFailure { get; set; }
		
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		public string RenderComplete { get; set; }
		
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		public string Destroy { get; set; }
		
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		public string BeforeExport { get; set; }
		
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		public string SaveReport { get; set; }
		
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		public string LoadReport { get; set; }
		
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		public string FetchReport { get; set; }


		/// <summary>
		/// Copies all thirteen handler strings from the events argument, not from this instance,
		/// onto propModel. The model object is changed in place. Every assignment overwrites the
		/// model's value, so a handler left unset (null) in events also clears any value propModel
		/// already had. The assignments do not depend on each other, so their order does not
		/// matter.
		/// </summary>
		public PivotClientProperties SetValues(PivotClientProperties propModel, PivotClientClientSideEvents events)
        {
            propModel.AfterServiceInvoke = events.AfterServiceInvoke;
            
            propModel.BeforeServiceInvoke = events.BeforeServiceInvoke;
            
            propModel.ChartLoad = events.ChartLoad;
            
            propModel.TreeMapLoad = events.TreeMapLoad;
            
            propModel.RenderComplete = events.RenderComplete;
            
            propModel.RenderSuccess = events.RenderSuccess;
            
            propModel.RenderFailure = events.RenderFailure;
            
            propModel.Load = events.Load;
            
            propModel.Destroy = events.Destroy;
            
            propModel.BeforeExport = events.BeforeExport;
            
            propModel.SaveReport = events.SaveReport;
            
            propModel.LoadReport = events.LoadReport;
            
            propModel.FetchReport = events.FetchReport;
            // The returned object is the same one that was passed in, so callers can chain the
            // call or ignore the return value.
            return propModel;

        }
	}
}
