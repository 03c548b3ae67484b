using System;
using System.IO;

namespace Syncfusion.Licensing
{
	/// <summary>
	/// Writes the License Manager's log, LicenseManager.log in the current directory, in the
	/// same entry form as FormMain's error entries.
	/// </summary>
	internal static class Logger
	{
		private const string LogFile = "LicenseManager.log";

		internal static string LogMessageFormat(string message, string operation)
		{
			return "Date Time : " + DateTime.Now.ToString() + "\r\n\r\nOperation : " + operation + "\r\n\r\nDetails : " + message + "\r\n\r\n" + new string('*', 65);
		}

		internal static string LogMessageFormat(string message, string stackTrace, string operation)
		{
			return LogMessageFormat(message + "\r\n\r\nStack Trace : " + stackTrace, operation);
		}

		internal static void LogWriter(string entry)
		{
			if (File.Exists(LogFile))
			{
				File.AppendAllText(LogFile, "\r\n\r\n" + entry);
			}
			else
			{
				File.WriteAllText(LogFile, entry);
			}
		}

		internal static void FileDelete()
		{
			if (File.Exists(LogFile))
			{
				File.Delete(LogFile);
			}
		}
	}
}
