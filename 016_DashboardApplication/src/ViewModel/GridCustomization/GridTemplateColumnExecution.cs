/*
 * Prism publish/subscribe event that signals the grid template column editor has finished,
 * carrying GridTemplateColumnEventArgs.
 */
using Prism.Events;

namespace DashboardApplication.ViewModel.GridCustomization
{
    public class GridTemplateColumnExecution:PubSubEvent<GridTemplateColumnEventArgs>
    {
    }
}
