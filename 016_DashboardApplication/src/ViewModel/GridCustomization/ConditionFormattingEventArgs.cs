#region Using Directives
using System;
#endregion

namespace DashboardApplication.ViewModel.GridCustomization
{
    /// <summary>
    /// Custom event arguments for the condition formatting control
    /// </summary>
    public class ConditionFormattingEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the browsed value.
        /// </summary>
        public string Browsed { get; set; }

        /// <summary>
        /// Gets or sets whether the dash board is newly created or not.
        /// </summary>
        public bool IsCreated { get; set; }
    }
}
