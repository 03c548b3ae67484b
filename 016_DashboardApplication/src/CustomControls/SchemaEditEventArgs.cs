/*
 * Event data that carries one SchemaInfo node to event handlers.
 */
namespace DashboardApplication.CustomControls
{
    #region using directives

    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;
    using Localization;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Serialization;
    using Brushes = System.Windows.Media.Brushes;
    using KeyEventArgs = System.Windows.Input.KeyEventArgs;

    #endregion

    #region SchemaEditEventArgs

    public class SchemaEditEventArgs : EventArgs
    {
        /// <summary>
        /// Settable by both the raiser and handlers; nothing here checks it for null.
        /// </summary>
        public SchemaInfo SchemaInfo { get; set; }
    }

    #endregion

}
