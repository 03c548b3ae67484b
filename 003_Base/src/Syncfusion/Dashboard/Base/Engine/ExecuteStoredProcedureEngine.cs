using System.Collections.Generic;
using System.Linq;
using Syncfusion.Dashboard.Base.Data;

namespace Syncfusion.Dashboard.Base.Engine
{
    /// <summary>
    /// The statements a data source's stored procedure is run with.
    /// </summary>
    public static class ExecuteStoredProcedureEngine
    {
        /// <summary>
        /// Returns the argument list ("@a = NULL, @b = NULL") that an EXEC of the stored procedure
        /// takes when only the shape of its result is read; no value goes into the statement.
        /// </summary>
        public static string GetStoredProcedureSchemaQuery(IEnumerable<QueryParameters> parameters)
        {
            return string.Join(", ", (parameters ?? Enumerable.Empty<QueryParameters>()).Select(p => (p.Name.StartsWith("@") ? p.Name : "@" + p.Name) + " = NULL"));
        }
    }

    /// <summary>
    /// Tells that the widget an engine serves has changed.
    /// </summary>
    public class EngineChangedEventArgs : System.EventArgs
    {
        public Data.SchemaInfo AddedSchemaInfo { get; set; }

        public string CurrentReportName { get; set; }

        public bool IsAddedSchemaRemovedByError { get; set; }

        public bool IsException { get; set; }

        public bool IsFiltered { get; set; }

        public Report.RelationalReport RelationalReport { get; set; }

        /// <summary>Gets or sets the rows the widget shows (a DataTable).</summary>
        public object ItemsSource { get; set; }

        /// <summary>Gets or sets the element a field was dropped from, when the change is a drop.</summary>
        public object DroppedFieldSource { get; set; }

        /// <summary>
        /// Gets or sets the user's answer when asked to switch the data source to extract mode
        /// after the change. Kept as a number, so that the class loads where WPF is not (the service).
        /// </summary>
        public System.Windows.MessageBoxResult SwitchingResult
        {
            get { return (System.Windows.MessageBoxResult)this.switchingResult; }
            set { this.switchingResult = (int)value; }
        }

        private int switchingResult;
    }
}
