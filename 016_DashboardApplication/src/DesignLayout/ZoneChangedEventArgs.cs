/*
 * Event data carrying the DashboardZone that is current after a zone change.
 */
namespace DashboardApplication.DesignLayout
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    public class ZoneChangedEventArgs : EventArgs
    {
        public DashboardZone CurrentZone
        {
            get;
            set;
        }
    }
}
