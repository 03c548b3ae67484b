using Syncfusion.Dashboard.JavaScript.Models;
using System.ComponentModel;

namespace Syncfusion.Dashboard.JavaScript.Web
{
    /// <summary>
    /// The expandable converter lets a designer property grid show these handler names as nested
    /// editable entries.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PivotGridClientSideEvents
    {

        /// <summary>
        /// Triggers before the PivotChart will invoke the service request.
        /// </summary>
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string BeforeServiceInvoke
        {

            // Each property holds the name of a client function, written as a string; no check is
            // made here that the function exists.
            get;
            set;
        }


        /// <summary>
        /// Triggers after the PivotChart has invoked the service request.
        /// </summary>
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string AfterServiceInvoke
        {

            get;
            set;
        }

        /// <summary>
        /// Triggers after the drill completed successfully.
        /// </summary>
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string DrillSuccess
        {

            get;
            set;
        }

        /// <summary>
        /// Triggers on the server during Excel export ading.
        /// </summary>
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string ServerExcelExporting
        {

            get;
            set;
        }

        /// <summary>
        /// Triggers on the server during pdf export ading.
        /// </summary>
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string ServerPDFExporting
        {

            get;
            set;
        }


        /// <summary>
        /// Triggers on the server during CSV export ading.
        /// </summary>
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string ServerCSVExporting
        {

            get;
            set;
        }

        /// <summary>
        /// Triggers on the server during Word export ading.
        /// </summary>
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string ServerWordExporting
        {

            get;
            set;
        }
        /// <summary>
        /// Triggers every time a cell context menu is opened.
        /// </summary>
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string CellContext
        {

            get;
            set;
        }

        /// <summary>
        /// Triggers on single clicking any section of PivotChart cell.
        /// </summary>
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string CellSelection
        {

            get;
            set;
        }

        /// <summary>
        /// Triggers when hyperlinked value cell is clicked.
        /// </summary>
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string ValueCellHyperlinkClick
        {

            get;
            set;
        }

        /// <summary>
        /// Triggers when a hyperlinked row header is clicked.
        /// </summary>
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string RowHeaderHyperlinkClick
        {

            get;
            set;
        }

        /// <summary>
        /// Triggers when a hyperlinked column header is clicked.
        /// </summary>
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string ColumnHeaderHyperlinkClick
        {

            get;
            set;
        }

        /// <summary>
        /// Triggers on clicking a hyperlinked summary cell.
        /// </summary>
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string SummaryCellHyperlinkClick
        {

            get;
            set;
        }

        /// <summary>
        /// Triggers when name of field changes, by help of OLAP metadata.
        /// </summary>
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string ApplyFieldCaption
        {

            get;
            set;
        }

        /// <summary>
        /// Triggers before grid is populated with new data.
        /// </summary>
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string BeforePivotEnginePopulate
        {

            get;
            set;
        }

        /// <summary>
        /// Triggers when grid cell editing has completed.
        /// </summary>
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string CellEdit
        {

            get;
            set;
        }

        /// <summary>
        /// Triggers when a grid cell is double clicked.
        /// </summary>
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string CellDoubleClick
        {

            get;
            set;
        }

        /// <summary>
        /// Triggers when drill through is performed.
        /// </summary>
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string DrillThrough
        {

            get;
            set;
        }


        /// <summary>
        /// Triggers after the PivotChart has been destroyed.
        /// </summary>
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string Destroy
        {

            get;
            set;
        }

        /// <summary>
        /// Triggers after the control has been loaded.
        /// </summary>
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string Load
        {

            get;
            set;
        }

        /// <summary>
        /// Triggers when report is saved.
        /// </summary>
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string SaveReport
        {

            get;
            set;
        }

        /// <summary>
        /// Triggers when report is loaded.
        /// </summary>
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string LoadReport
        {

            get;
            set;
        }

        /// <summary>
        /// Triggers before the PivotChart is rendered successfully.
        /// </summary>
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string RenderComplete
        {

            get;
            set;
        }

        /// <summary>
        /// Triggers when an error occurs while PivotChart is rendered.
        /// </summary>
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string RenderFailure
        {

            get;
            set;
        }

        /// <summary>
        /// Triggers when the PivotChart is rendered successfully.
        /// </summary>
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string RenderSuccess
        {

            get;
            set;
        }

        /// <summary>
        /// Triggers before exporting the grid or chart.
        /// </summary>
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string BeforeExport
        {

            get;
            set;
        }




        /// <summary>
        /// Copies every handler name from events onto propModel and returns the same propModel, so
        /// the result can be used in a chain. The copy overwrites all of these fields, and a
        /// handler name that is null in events clears any value already on propModel. Both
        /// arguments must be non-null.
        /// </summary>
        public PivotGridProperties SetValues(PivotGridProperties propModel, PivotGridClientSideEvents events)
        {
            propModel.BeforeServiceInvoke = events.BeforeServiceInvoke;
            propModel.AfterServiceInvoke = events.AfterServiceInvoke;
            propModel.CellContext = events.CellContext;
            propModel.CellSelection = events.CellSelection;
            propModel.ColumnHeaderHyperlinkClick = events.ColumnHeaderHyperlinkClick;
            propModel.RowHeaderHyperlinkClick = events.RowHeaderHyperlinkClick;
            propModel.SummaryCellHyperlinkClick = events.SummaryCellHyperlinkClick;
            propModel.ValueCellHyperlinkClick = events.ValueCellHyperlinkClick;
            // DrillSuccess and the server export names are copied together with the other client
            // names, so any handling on propModel receives them all alike.
            propModel.DrillSuccess = events.DrillSuccess;
            propModel.DrillThrough = events.DrillThrough;
            propModel.ServerExcelExporting = events.ServerExcelExporting;
            propModel.ServerPDFExporting = events.ServerPDFExporting;
            propModel.ServerWordExporting = events.ServerWordExporting;
            propModel.ServerCSVExporting = events.ServerCSVExporting;
            propModel.ApplyFieldCaption = events.ApplyFieldCaption;
            propModel.BeforePivotEnginePopulate = events.BeforePivotEnginePopulate;
            propModel.CellEdit = events.CellEdit;
            propModel.CellDoubleClick = events.CellDoubleClick;
            propModel.Destroy = events.Destroy;
            propModel.Load = events.Load;
            propModel.SaveReport = events.SaveReport;
            propModel.LoadReport = events.LoadReport;
            propModel.RenderComplete = events.RenderComplete;
            propModel.RenderFailure = events.RenderFailure;
            propModel.RenderSuccess = events.RenderSuccess;
            propModel.BeforeExport = events.BeforeExport;
            return propModel;
        }
    }
}
