/*
 * Carries IsCreated, which tells whether the plot-axis dialog was confirmed.
 */
using System;
namespace DashboardApplication.ViewModel.ChartCustomization
{
    public class PlotAxisEventArgs : System.EventArgs
    {
        public bool IsCreated { get; set; }
    }
}
