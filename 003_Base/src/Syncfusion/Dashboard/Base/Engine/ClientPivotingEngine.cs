namespace Syncfusion.Dashboard.Base.Engine
{
    /// <summary>
    /// Pivots rows the designer already holds (its <see cref="ServerPivotingEngine.ItemsSource"/>)
    /// in the same way as <see cref="ServerPivotingEngine"/>: the pivot grid previews its sample
    /// rows with it.
    /// </summary>
    public class ClientPivotingEngine : ServerPivotingEngine
    {
    }
}
