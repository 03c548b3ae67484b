using System;
using Prism.Events;

namespace DashboardApplication.DataConnection.ViewModel
{
    /// <summary>
    ///     Used to define the ExpressionAddedEvents event
    /// </summary>
    public class ExpressionAddedEvents : PubSubEvent<EventArgs>
    {
    }
}
