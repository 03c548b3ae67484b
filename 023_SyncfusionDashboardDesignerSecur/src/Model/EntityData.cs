using System.Collections.Generic;

namespace Syncfusion.DashboardDesigner.Security.Model
{
    /// <summary>
    /// A list of entities as the dashboard server answers it.
    /// </summary>
    public class EntityData<T>
    {
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public List<T> Result { get; set; }
    }
}
