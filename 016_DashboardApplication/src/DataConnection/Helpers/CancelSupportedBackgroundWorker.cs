/*
 * Extends BackgroundWorker so running work can be stopped by aborting its thread: OnDoWork records
 * the thread it runs on, Abort aborts that thread, and the abort ends as a cancelled result.
 */
using System.ComponentModel;
using System.Threading;

namespace DashboardApplication.DataConnection.Helpers
{
    public class CancelSupportedBackgroundWorker : BackgroundWorker
    {
        private Thread _backgroundworkerThread;

        public void Abort()
        {
            //Stop the thread only if running (read once: OnDoWork clears the field when it ends)
            Thread backgroundworkerThread = _backgroundworkerThread;
            if (backgroundworkerThread != null)
            {
                //Abort the backgroundthread
                backgroundworkerThread.Abort();
                _backgroundworkerThread = null;
            }
        }

        /// <summary>
        /// ResetAbort keeps the abort from ending the thread, e.Cancel marks the result cancelled,
        /// and the finally block clears the stored thread so a later Abort does nothing.
        /// </summary>
        protected override void OnDoWork(DoWorkEventArgs e)
        {
            _backgroundworkerThread = Thread.CurrentThread;

            try
            {
                base.OnDoWork(e);
            }
            catch (ThreadAbortException)
            {
                e.Cancel = true;
                Thread.ResetAbort();
            }
            finally
            {
                _backgroundworkerThread = null;
            }
        }
    }
}
