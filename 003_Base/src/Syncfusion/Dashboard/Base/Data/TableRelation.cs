using System.Collections.Generic;
using Syncfusion.Dashboard.Base.Serialization.DataSources;

namespace Syncfusion.Dashboard.Base.Data
{
    /// <summary>
    /// A join between two tables of a data source: the tables and the conditions their rows are matched on.
    /// </summary>
    public class TableRelation
    {
        public List<RelationshipCondtion> RelationshipConditions { get; set; } = new List<RelationshipCondtion>();

        public string JoinRelation { get; set; }

        public string LeftTableUniqueColumnName { get; set; }

        public string RightTableUniqueColumnName { get; set; }
    }
}
