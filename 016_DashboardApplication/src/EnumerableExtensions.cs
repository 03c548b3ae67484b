using System;
using System.Collections;
using System.Collections.Generic;

namespace DashboardApplication
{
    /// <summary>
    /// Runs an action on each item of any sequence, as <see cref="List{T}.ForEach"/> does for a list.
    /// </summary>
    internal static class EnumerableExtensions
    {
        internal static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (T item in source)
            {
                action(item);
            }
        }

        /// <summary>Runs the action on the items of a sequence that holds items of type <typeparamref name="T"/>.</summary>
        internal static void ForEach<T>(this IEnumerable source, Action<T> action)
        {
            foreach (T item in source)
            {
                action(item);
            }
        }
    }
}
