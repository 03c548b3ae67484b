using System.Threading;
using DashboardApplication.DataConnection.Helpers;
using Xunit;

namespace DashboardDesigner.Tests
{
    /// <summary>
    /// The worker behind the designer's long loads (a data source's import, the server explorer, the initial filter's
    /// value lists), whose Cancel aborts its thread (CancelSupportedBackgroundWorker.Abort).
    /// </summary>
    public class BackgroundWorkerTests
    {
        [Fact]
        public void AbortAfterTheWorkHasEndedLeavesThePoolThreadThatRanItAlone()
        {
            var worker = new CancelSupportedBackgroundWorker { WorkerSupportsCancellation = true };
            Thread ranOn = null;
            var completed = new ManualResetEventSlim();
            worker.DoWork += (sender, e) => ranOn = Thread.CurrentThread;
            worker.RunWorkerCompleted += (sender, e) => completed.Set();

            worker.RunWorkerAsync();
            Assert.True(completed.Wait(10000));

            // The load has ended; its thread went back to the pool, where other work now runs on it (and the
            // rest of the pool's threads wait, so that the pool hands that work to it).
            var onIt = new ManualResetEventSlim();
            var release = new ManualResetEventSlim();
            var aborted = false;
            for (var i = 0; i < 64; i++)
            {
                ThreadPool.QueueUserWorkItem(state =>
                {
                    try
                    {
                        if (Thread.CurrentThread == ranOn)
                        {
                            onIt.Set();
                        }

                        release.Wait(10000);
                    }
                    catch (ThreadAbortException)
                    {
                        aborted = true;
                        Thread.ResetAbort();
                    }
                });
            }

            Assert.True(onIt.Wait(10000));
            worker.Abort();
            Thread.Sleep(200);
            release.Set();

            Assert.False(aborted);
        }
    }
}
