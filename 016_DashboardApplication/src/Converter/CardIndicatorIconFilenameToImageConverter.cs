using System;
using System.Globalization;
using System.IO;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace DashboardApplication.Converter
{
    /// <summary>
    /// Class for converting the Indicatoriconfilename String to System.Windows.Media.Imaging.BitmapImage
    /// </summary>
    public class CardIndicatorIconFilenameToImageConverter : IValueConverter
    {
        #region Methods

        /// <summary>
        /// Convert Indicatoriconfilename to image
        /// </summary>
        /// <param name="value">Source value</param>
        /// <param name="targetType">Target Type value</param>
        /// <param name="parameter">Parameter value</param>
        /// <param name="culture">Current culture</param>
        /// <returns>Return image</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The folder is per instance: the application data folder, then the dashboard
            // constant, then "App_" plus the main window's InstanceGuid, then "\Images\". This
            // needs Application.Current.MainWindow to be a MainWindow; otherwise the cast yields
            // null and reading InstanceGuid throws.
            string filepath = string.Concat(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), FileAndDirectoryConstants.SyncfusionDashboard, "App_", (System.Windows.Application.Current.MainWindow as MainWindow).InstanceGuid, "\\Images\\");
            string filename = value as string;

            // A null or non-string value, or a file that does not exist, gives null, so the image
            // target shows nothing instead of failing.
            if (filename != null && File.Exists(System.IO.Path.Combine(filepath, filename)))
            {
                BitmapImage imagesource = new BitmapImage();
                imagesource.BeginInit();
                // OnLoad reads the whole file during EndInit, so the file is not kept locked after
                // loading.
                imagesource.CacheOption = BitmapCacheOption.OnLoad;
                imagesource.UriSource = new Uri(System.IO.Path.Combine(filepath, filename));
                // The image is decoded at 100 pixels wide, and the height scales to keep the
                // aspect ratio. This keeps the memory for the icon small.
                imagesource.DecodePixelWidth = 100;
                imagesource.EndInit();
                return imagesource;
            }

            return null;
        }

        /// <summary>
        /// Convertback image file name
        /// </summary>
        /// <param name="value">Source value</param>
        /// <param name="targetType">Target Type value</param>
        /// <param name="parameter">Parameter value</param>
        /// <param name="culture">Current culture</param>
        /// <returns>Return image</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
