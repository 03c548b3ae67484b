using System;
using Prism.Events;

namespace DashboardApplication.DataConnection.ViewModel
{
    /// <summary>
    ///     Used to define the ExpressionDeletedEvents event
    /// </summary>
    public class ExpressionDeletedEvents : PubSubEvent<EventArgs>
    {
    }
}
