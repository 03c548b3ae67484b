using System;
using System.Drawing;
using Syncfusion.DashboardService.Model;

namespace Syncfusion.DashboardService.Base.Model
{
    /// <summary>
    /// Finds the scaling of the screen the service runs on, which screenshots are sized by.
    /// </summary>
    public class GetDisplaySize
    {
        private const int VerticalResolution = 10;

        private const int DesktopVerticalResolution = 117;

        /// <summary>
        /// The screen's physical height over its logical height; 1 where no screen can be read.
        /// </summary>
        public float CalculateScaling()
        {
            try
            {
                using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
                {
                    IntPtr desktop = graphics.GetHdc();
                    try
                    {
                        int logicalHeight = SafeNativeMethods.GetDeviceCaps(desktop, VerticalResolution);
                        int physicalHeight = SafeNativeMethods.GetDeviceCaps(desktop, DesktopVerticalResolution);
                        return logicalHeight == 0 ? 1f : (float)physicalHeight / logicalHeight;
                    }
                    finally
                    {
                        graphics.ReleaseHdc(desktop);
                    }
                }
            }
            catch (Exception)
            {
                return 1f;
            }
        }
    }
}
