using Syncfusion.Dashboard.Base.Serialization;

namespace DashboardApplication.Modules.Controls
{
    /// <summary>
    /// A row selected in a widget's page, as the gauge reads it back from its script: the same
    /// record as every other widget's selection.
    /// </summary>
    public class SelectedRowValue : ItemSelection
    {
    }
}
