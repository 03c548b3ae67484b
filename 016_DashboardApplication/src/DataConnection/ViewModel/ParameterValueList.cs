namespace DashboardApplication.DataConnection.ViewModel
{
    using Syncfusion.Dashboard.Base.Serialization;

    /// <summary>
    /// The value list of a dynamic parameter as it stands on the data design.
    /// </summary>
    internal static class ParameterValueList
    {
        /// <summary>
        /// The node type of the table that a parameter's value list is designed as.
        /// </summary>
        internal const NodeType DesignType = NodeType.DynamicParameter;
    }
}
