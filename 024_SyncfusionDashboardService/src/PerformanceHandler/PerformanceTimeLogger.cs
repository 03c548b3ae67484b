/*
 * Holds a logger whose Start and Stop calls take a method label and have no effect, and a
 * process-wide profile store held in a public static field. FinalizeLog rebuilds that store by
 * merging in a batch of timing entries and ordering them by fixed phrases found in their keys. It
 * changes the store only once the field has already been given a dictionary.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using Syncfusion.DashboardService.Model;
using Syncfusion.Dashboard.Base.Serialization;

namespace Syncfusion.DashboardService.PerformanceHandler
{
    /// <summary>
    /// This Server side method used to log the performance list for each methods. This method should enable 
    /// only in the Debug Mode else disable for release mode
    /// </summary>
    public class PerformanceTimeLogger
    {
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields", Justification = "Reviewed")]
        private static readonly ReaderWriterLockSlim ReadWriteLock = new ReaderWriterLockSlim();
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields", Justification = "Reviewed")]
        private PerformanceTimeLogger logger;
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields", Justification = "Reviewed")]
        private Stopwatch timer = new Stopwatch();
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields", Justification = "Reviewed")]
        private Dictionary<string, Object> logDictionary = new Dictionary<string, Object>();
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields", Justification = "Reviewed")]
        private int cellIndex;

        /// <summary>
        /// Takes a label for the method being timed; the body is empty, so this and Stop can be
        /// called in any order, any number of times, with no effect.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "methodInfo", Justification = "Reviewed")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Reviewed")]
        public void Start(string methodInfo)
        {
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "methodInfo", Justification = "Reviewed")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Reviewed")]
        public void Stop(string methodInfo)
        {
        }
    }

    public sealed class ProfilerValues
    {
        /// <summary>
        /// FinalizeLog replaces this dictionary with a new one rather than editing it in place, so
        /// code holding an earlier reference keeps the old contents.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2211:NonConstantFieldsShouldNotBeVisible", Justification = "Reviewed")]
        public static Dictionary<string, Object> Profiler;

        private ProfilerValues()
        {
        }

        public static void FinalizeLog(Dictionary<string, object> individualLog)
        {
            // If no dictionary has been assigned yet, the call returns at once and the entries in
            // individualLog are dropped.
            if (ProfilerValues.Profiler != null)
            {
                // Entries in individualLog win over older Profiler entries with the same key, so
                // ToDictionary never meets a duplicate key. Each OrderBy/ThenBy puts false before
                // true, so keys matching none of the phrases come first and the listed phrases end
                // up in reverse order. For example, a key with only "Load Dashboard" sorts before
                // one with "Get Widgets (All)", and "GetCountFromMainSource" keys go last. Ties
                // keep their input order, new entries before old.
                ProfilerValues.Profiler = individualLog.Concat(Profiler.Where(x => !individualLog.ContainsKey(x.Key)))
                    .OrderBy(z => z.Key.Contains("GetCountFromMainSource"))
                    .ThenBy(z => z.Key.Contains("GetDataFromMainSource"))
                    .ThenBy(z => z.Key.Contains("Get Widget Data "))
                    .ThenBy(z => z.Key.Contains("Get Widgets (All)"))
                    .ThenBy(z => z.Key.Contains("Master Slave Action"))
                    .ThenBy(z => z.Key.Contains("Load Dashboard"))
                    .ThenBy(z => z.Key.Contains("User Detail"))
                    .ThenBy(z => z.Key.Contains("Dashboard Title"))
                    .ThenBy(z => z.Key.Contains("Deserialize Dashboard (Widget Action)"))
                    .ThenBy(z => z.Key.Contains("Get Dashboard Layout"))
                    .ThenBy(z => z.Key.Contains("Deserialize Dashboard (Layout Action)"))
                    .ToDictionary(y => y.Key, y => y.Value);
            }
        }
    }
}
