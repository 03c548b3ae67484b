using System;
using Prism.Events;

namespace DashboardApplication.ViewModel.GridCustomization
{
    /// <summary>
    /// Event published when the grid sorting window is closed
    /// </summary>
    public class GridSortingExecution : PubSubEvent<GridSortingEventArgs>
    {
    }

    #region EventArgs
    /// <summary>
    /// IsCreated is true only for "OK". Browsed is not set by the sorting dialog's close.
    /// </summary>
    public class GridSortingEventArgs : EventArgs
    {
        public string Browsed { get; set; }
        public bool IsCreated { get; set; }
    }
    #endregion
}
