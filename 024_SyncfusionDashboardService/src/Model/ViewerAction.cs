/*
 * Records a method, a control, and whether an error occurred.
 */
namespace Syncfusion.DashboardService.Model
{
    public class ViewerAction
    {
        public string Method { get; set; }

        public string Control { get; set; }

        public bool ErrorOccurred { get; set; }
    }
}
