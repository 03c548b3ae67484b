namespace Syncfusion.Dashboard.Base.Serialization.DataSources
{
    /// <summary>
    /// The refresh interval of a dashboard or widget, as the viewer sends it in its auto refresh
    /// settings; the service only passes it on.
    /// </summary>
    public class Timer
    {
    }
}
