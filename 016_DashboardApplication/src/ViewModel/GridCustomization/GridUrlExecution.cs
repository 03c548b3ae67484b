using System;
using Prism.Events;

namespace DashboardApplication.ViewModel.GridCustomization
{
    /// <summary>
    /// Event published when the grid column URL settings window is closed
    /// </summary>
    public class GridUrlExecution : PubSubEvent<GridUrlEventArgs>
    {
    }

    #region EventArgs
    /// <summary>
    /// IsCreated is true only when the URL dialog was confirmed with "OK".
    /// </summary>
    public class GridUrlEventArgs : EventArgs
    {
        public bool IsCreated { get; set; }
    }

    /// <summary>
    /// Event argument model for Grid template column
    /// </summary>
    public class GridTemplateColumnEventArgs : EventArgs
    {
        /// <summary>
        /// Same shape as GridUrlEventArgs: IsCreated reports whether the template column dialog was
        /// confirmed.
        /// </summary>
        public bool IsCreated { get; set; }
    }
    #endregion


}
