using System;
using System.Reflection;
using System.Windows;

namespace DashboardApplication
{
    /// <summary>
    /// Removes the handlers of a routed event from an element, whoever added them, so that a
    /// disposed widget's browser keeps no references to the widget.
    /// </summary>
    internal static class EventHelper
    {
        private static readonly PropertyInfo EventHandlersStoreProperty = typeof(UIElement).GetProperty("EventHandlersStore", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Removes every handler of the routed event from the element.
        /// </summary>
        public static void RemoveRoutedEventHandlers(UIElement element, RoutedEvent routedEvent)
        {
            if (element == null || routedEvent == null || EventHandlersStoreProperty == null)
            {
                return;
            }

            // The element keeps its routed event handlers in a store that only WPF reads; it is
            // null until a handler was added.
            var store = EventHandlersStoreProperty.GetValue(element, null);
            if (store == null)
            {
                return;
            }

            var getHandlers = store.GetType().GetMethod("GetRoutedEventHandlers", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            var handlers = getHandlers != null ? getHandlers.Invoke(store, new object[] { routedEvent }) as RoutedEventHandlerInfo[] : null;
            if (handlers == null)
            {
                return;
            }

            foreach (var handler in handlers)
            {
                element.RemoveHandler(routedEvent, handler.Handler);
            }
        }
    }
}
