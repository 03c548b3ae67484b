using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Syncfusion.Dashboard.Base.Serialization
{
    public static partial class DashboardParameters
    {
        /// <summary>
        /// The values a list parameter offers.
        /// </summary>
        public class ValueItem
        {
            public List<string> Value { get; set; } = new List<string>();
        }

        /// <summary>
        /// The choices a parameter bound to a data source offers: each value with the text shown for it.
        /// </summary>
        public class DataSourceValueItem
        {
            public Collection<DisplayValueMember> ValueWithDisplayMember { get; set; } = new Collection<DisplayValueMember>();
        }
    }
}
