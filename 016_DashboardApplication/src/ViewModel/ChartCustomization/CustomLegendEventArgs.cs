using System;
namespace DashboardApplication.ViewModel.ChartCustomization
{
    /// <summary>
    /// Payload of CustomLegendEvents. IsCreated is true only when OK closed the dialog.
    /// </summary>
    public class CustomLegendEventArgs : System.EventArgs
    {
        public bool IsCreated { get; set; }
    }
}
