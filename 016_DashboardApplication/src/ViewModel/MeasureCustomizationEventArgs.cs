/*
 * Carries one flag telling subscribers whether the measure dialog was confirmed.
 */
namespace DashboardApplication.ViewModel
{
    /// <summary>
    /// EventArgs Class
    /// </summary>
    public class MeasureCustomizationEventArgs : System.EventArgs
    {
        public bool IsCreated { get; set; }
    }
}
