using System.Collections.Generic;
using System.Linq;

namespace Syncfusion.Dashboard.Base.Engine
{
    /// <summary>
    /// The engines of the data sources that widgets can blend: the data sources of the open
    /// dashboard, each with the joins between the data sources (<see cref="RelationalEngine.MultiDataSourceJoinRelations"/>).
    /// </summary>
    public static class BlendingDataEngine
    {
        /// <summary>Gets the engines of the data sources that widgets can blend.</summary>
        public static List<RelationalEngine> BlendingEngines { get; private set; } = new List<RelationalEngine>();

        /// <summary>Takes the engines of the dashboard's data sources as those widgets can blend.</summary>
        public static List<RelationalEngine> GetBlendingEngines(List<RelationalEngine> engines)
        {
            BlendingEngines = (engines ?? new List<RelationalEngine>()).Where(i => i != null).ToList();
            return BlendingEngines;
        }
    }
}
