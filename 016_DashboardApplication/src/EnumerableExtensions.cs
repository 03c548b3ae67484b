using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DashboardApplication
{
    /// <summary>
    /// Runs an action on each item of any sequence, as <see cref="List{T}.ForEach"/> does for a list,
    /// and copies a sequence into the observable collection that a bound list shows.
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

        /// <summary>A new observable collection holding the items of the sequence, in order.</summary>
        internal static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> source)
        {
            return new ObservableCollection<T>(source);
        }
    }
}
