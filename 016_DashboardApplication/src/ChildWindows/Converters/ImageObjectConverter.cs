namespace DashboardApplication.ChildWindows.Converters
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Windows.Data;
    using System.Windows.Media.Imaging;

    /// <summary>
    /// Converter for converting image bytes assigned in authentication UI.
    /// </summary>
    public class ImageObjectConverter : IValueConverter
    {
        /// <summary>
        ///  Convert the image array of bytes to bitmap image.
        /// </summary>
        /// <param name="value"> The value to convert.</param>
        /// <param name="targetType"> The target type.</param>
        /// <param name="parameter"> The parameter.</param>
        /// <param name="culture"> The culture refers to language of the datasource.</param>
        /// <returns> Converted image object.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var imageData = value as byte[];
            // A null or empty array yields no image, so the bound control shows nothing instead of
            // failing to decode.
            if (imageData == null || imageData.Length == 0)
            {
                return null;
            }
            return bitmapimage(imageData);
        }

        /// <summary>
        /// Convert back is not supported.
        /// </summary>
        /// <param name="value">The value to convert back.</param>
        /// <param name="targetType">The target type.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture refers to language of the datasource.</param>
        /// <returns>Never returns.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Bitmaps the image.
        /// </summary>
        /// <param name="imageData">The image data.</param>
        /// <returns>Returns the bitmap image.</returns>
        internal static BitmapImage bitmapimage(byte[] imageData)
        {
            BitmapImage bitmapImage = new BitmapImage();
            // A null array returns an empty, unfrozen BitmapImage instead of null.
            if (imageData != null)
            {
                using (var stream = new MemoryStream(imageData))
                {
                    // The stream is read from the start; a new MemoryStream already sits at zero.
                    stream.Position = 0;
                    bitmapImage.BeginInit();
                    bitmapImage.CreateOptions = BitmapCreateOptions.PreservePixelFormat;
                    // OnLoad decodes every pixel during EndInit, which is what allows the stream
                    // to be disposed when the using block ends.
                    bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                    bitmapImage.UriSource = null;
                    // StreamSource is set inside BeginInit and EndInit, since BitmapImage rejects
                    // source changes after initialisation.
                    bitmapImage.StreamSource = stream;
                    bitmapImage.EndInit();
                }

                // Freezing makes the bitmap read-only so it can be shared across threads; it must
                // come after EndInit.
                bitmapImage.Freeze();
            }

            return bitmapImage;
        }
    }
}
