using System;
using Prism.Events;

namespace DashboardApplication.ViewModel.GridCustomization
{
    /// <summary>
    /// Event published when the grid delta window is closed
    /// </summary>
    public class GridDeltaExecution : PubSubEvent<GridDeltaEventArgs>
    {
    }

    #region EventArgs
    /// <summary>
    /// IsCreated is true only when the dialog was confirmed with "OK".
    /// </summary>
    public class GridDeltaEventArgs : EventArgs
    {
        public bool IsCreated { get; set; }
    }
    #endregion
}
