/*
 * Removes a file's Zone.Identifier alternate stream by passing that stream name to
 * SafeNativeMethods.DeleteFile and returning its result.
 */
using System.Security.Permissions;
using Syncfusion.DashboardService.Model;
namespace Syncfusion.DashboardService.Cors
{
	public sealed class FileUNBlocker
	{
		private FileUNBlocker()
		{ }

		public static bool Unblock(string fileName)
		{
			return SafeNativeMethods.DeleteFile(fileName + ":Zone.Identifier");
		}
	}

}
