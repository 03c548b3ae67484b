using System;
using Prism.Events;

namespace DashboardApplication.DataConnection.ViewModel
{
    /// <summary>
    ///     Used to define the ExpressionEditedEvents event
    /// </summary>
    public class ExpressionEditedEvents : PubSubEvent<EventArgs>
    {
    }
}
