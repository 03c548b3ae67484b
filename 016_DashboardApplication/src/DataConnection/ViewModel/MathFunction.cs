using System.Collections.Generic;
using System.Xml.Serialization;

namespace DashboardApplication.DataConnection.ViewModel
{
    /// <summary>
    ///     Mathematic function for the calculated fields
    /// </summary>
    public class MathFunction
    {
        /// <summary>
        ///     Gets or sets type of the Function
        /// </summary>
        public FunctionType FunctionType { get; set; }

        /// <summary>
        ///     Gets or sets name of the Function
        /// </summary>
        public string FunctionName { get; set; }

        /// <summary>
        ///     Gets or sets description of the Function
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        ///     Gets or sets ParameterTypes of the Function
        /// </summary>
        public List<string> ParameterTypes { get; set; }

        /// <summary>
        ///     To get Function name
        /// </summary>
        public override string ToString()
        {
            // The completion and function lists show this name as the item's text.
            return FunctionName;
        }
    }
}
