/*
 * Configuration extension that creates the CORS endpoint behavior and, each time it does so,
 * prepares the process: TLS protocols, display scaling, resource culture, logging context, working
 * folders, and unblocking a bundled executable. It then starts a background thread that removes
 * aged working files at once and again every 24 hours through a timer, so creating the behavior
 * does not wait for the deletion. Failures in the Attachments setup, the unblocking and the
 * cleanup are logged through DashboardServiceBase.ErrorLogger rather than thrown.
 */
using System;
using System.ServiceModel.Configuration;
using System.ServiceModel;
using System.Timers;
using Syncfusion.DashboardService.Base;
using System.IO;
namespace Syncfusion.DashboardService.Cors
{
	public class CorsSupportBehaviorElement : BehaviorExtensionElement
	{
		/// <summary>
		/// Set only by Initial_Cleanup, to the folder whose older subfolders it removes.
		/// </summary>
		private string path;

		public override Type BehaviorType
		{
			get { return typeof (CorsSupportBehavior); }
		}

		protected override object CreateBehavior()
		{
			
            // ServicePointManager settings are process-wide, so these TLS versions apply to every
            // later outgoing connection, not just this service's.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
            var sizeHandler = new Syncfusion.DashboardService.Base.Model.GetDisplaySize();
             Syncfusion.DashboardService.Base.DashboardServiceBase.ScalingFactor= sizeHandler.CalculateScaling();
            Base.Properties.Resources.Culture = System.Threading.Thread.CurrentThread.CurrentUICulture;
            log4net.GlobalContext.Properties["Loggername"] = "dashboardserviceapi";
            // GrantAccess runs only when this call creates the folder; an existing folder keeps
            // its permissions.
            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "Attachments"))
            {
                try
                {
                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "Attachments");
                    DashboardServiceBase.GrantAccess(AppDomain.CurrentDomain.BaseDirectory + "Attachments");
                }
                catch (Exception ex)
                {
                    DashboardServiceBase.ErrorLogger(ex);
                }
            }
            // Only a missing parent path is caught here; other errors, such as access denied,
            // propagate out of CreateBehavior.
            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "TracingLog"))
            {
                try
                {
                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "TracingLog");
                }
                catch (DirectoryNotFoundException ex)
                {
                    DashboardServiceBase.ErrorLogger(ex);
                }
            }
            try
            {
               // The Boolean result is not checked; only an exception reaches the log.
               FileUNBlocker.Unblock(AppDomain.CurrentDomain.BaseDirectory + "phantomjs.exe");
            }
            catch (Exception ex)
            {
                DashboardServiceBase.ErrorLogger(ex);
            }
            // Each call of CreateBehavior starts its own cleanup thread and timer.
            System.Threading.Thread th = new System.Threading.Thread(CleanUp);
            th.Start();
			
			return new CorsSupportBehavior();
		}
		/// <summary>
		/// Deletes by age: DashboardDirectory subfolders created on an earlier calendar day (one
		/// made at 23:59 is removed at 00:01), CloudDashboards subfolders over 24 hours old, and in
		/// Temp and OnlineDashboards subfolders over an hour old and files 30 minutes old or more.
		/// One try covers every step, so an exception skips the remaining steps, including
		/// CreateTempDirectory, until the next run.
		/// </summary>
		private void Initial_Cleanup()
		{
			try
			{
				path = AppDomain.CurrentDomain.BaseDirectory + "\\DashboardDirectory";
				if (Directory.Exists(path))
				{
					DirectoryInfo info = new DirectoryInfo(path);
					foreach (DirectoryInfo d in info.GetDirectories())
					{
						if ((d.CreationTime).Date < (DateTime.Now).Date)
							Directory.Delete(d.FullName, true);
					}
				}
				if (Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\CloudDashboards"))
				{
					DirectoryInfo info = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory + "\\CloudDashboards");
					foreach (DirectoryInfo i in info.GetDirectories())
					{
						DirectoryInfo info2 = new DirectoryInfo(i.FullName);
						DateTime Created = info2.CreationTime;
						if (Created < DateTime.Now.AddDays(-1))
							Directory.Delete(i.FullName, true);
					}
				}
				if (Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\Temp\\"))
				{
					foreach (string dir in Directory.GetDirectories(AppDomain.CurrentDomain.BaseDirectory + "\\Temp\\"))
					{
						DirectoryInfo info = new DirectoryInfo(dir);
						DateTime Created = info.CreationTime;
						if (Created < DateTime.Now.AddHours(-1))
							Directory.Delete(dir, true);
					}
					foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory + "\\Temp\\"))
					{
						FileInfo info = new FileInfo(file);
						DateTime Created = info.CreationTime;
						if (Created <= DateTime.Now.AddMinutes(-30))
							File.Delete(file);
					}
				}
                if (Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "OnlineDashboards"))
                {
                    foreach (string dir in Directory.GetDirectories(AppDomain.CurrentDomain.BaseDirectory + "OnlineDashboards"))
                    {
                        DirectoryInfo info = new DirectoryInfo(dir); 
                        DateTime Created = info.CreationTime;
                        if (Created < DateTime.Now.AddHours(-1))
                            Directory.Delete(dir, true);
                    }
                    foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory + "OnlineDashboards"))
                    {
                        FileInfo info = new FileInfo(file);
                        DateTime Created = info.CreationTime;
                        if (Created <= DateTime.Now.AddMinutes(-30))
                            File.Delete(file);
                    }
                }
                DashboardServiceBase.CreateTempDirectory();
			}
			catch (Exception ex)
			{
				DashboardServiceBase.ErrorLogger(ex);
			}
		}
		private void CleanUp()
		{
			Initial_Cleanup();
			
			// System.Timers.Timer repeats by default, so Initial_Cleanup runs again every 24 hours
			// on a thread-pool thread after this first run.
			Timer _timer = new Timer();
			_timer.Interval = 86400000; //(24 * 60 * 60) * 1000
			_timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);

			_timer.Enabled = true;

		}
		private void timer_Elapsed(object sender, ElapsedEventArgs e)
		{
			Initial_Cleanup();
		}
    }
}
