using System;
using System.Collections.Generic;

namespace Syncfusion.Dashboard.Linq
{
    /// <summary>
    /// The sequence helpers the designer calls on its collections.
    /// </summary>
    public static class EnumerableExtensions
    {
        /// <summary>Runs <paramref name="action"/> on each item of <paramref name="source"/>, in order.</summary>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (T item in source)
            {
                action(item);
            }
        }
    }
}
